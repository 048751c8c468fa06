/*
 * Shows a reward-rate event badge. SetRewardData picks the experience, gold or combined icon from
 * two rates given in tenths, then writes the rate with one decimal and the date text.
 */
using UnityEngine;



public class ZpEvent_NRateReward : MonoBehaviour {

	public GameObject m_objExpEventIcon;
	public GameObject m_objGoldEventIcon;
	public GameObject m_objExp_GoldEventIcon;


	public UILabel				m_EventRate;
	public UILabel				m_EventTime;


	//-------------------------------------------------------------------------
	public void Show() 
	{
		gameObject.SetActive(true);
	}

	//-------------------------------------------------------------------------
	public void Hide() 
	{
		gameObject.SetActive(false);		
	}

	//-------------------------------------------------------------------------
	public void SetRewardData( int iExpRate, int iGoldRate, string date ) 
	{
		float fRate = 0.0f;
		byte  byRewardType = 0;

		// A rate counts only above 10, that is above 1.0x. When both qualify, the combined icon
		// shows the experience rate, so exp 20 and gold 15 shows "2.0".
		if( iExpRate>10 && iGoldRate>10 )
		{
			fRate = (float)iExpRate/10.0f;
			byRewardType = 2;
			
		}
		else if( iExpRate > 10 )
		{
			fRate = (float)iExpRate/10.0f;
			byRewardType = 0;
		}
		else if( iGoldRate > 10 )
		{
			fRate = (float)iGoldRate/10.0f;
			byRewardType = 1;
		}		

		// When neither rate exceeds 10, the type stays 0, so the experience icon appears with
		// "0.0".
		if( byRewardType == 0 )
		{
			m_objExpEventIcon.gameObject.SetActive(true);
			m_objGoldEventIcon.gameObject.SetActive(false);
			m_objExp_GoldEventIcon.gameObject.SetActive(false);
		}
		else if( byRewardType == 1 )
		{
			m_objExpEventIcon.gameObject.SetActive(false);
			m_objGoldEventIcon.gameObject.SetActive(true);
			m_objExp_GoldEventIcon.gameObject.SetActive(false);
		}
		else if( byRewardType == 2 )
		{
			m_objExpEventIcon.gameObject.SetActive(false);
			m_objGoldEventIcon.gameObject.SetActive(false);
			m_objExp_GoldEventIcon.gameObject.SetActive(true);		
		}
		else
		{
			Debug.LogError("event type error!!!");
			return;
		}

		m_EventRate.text = string.Format("{0:F1}", fRate);
		m_EventTime.text = date;

	}
}

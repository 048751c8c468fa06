/*
 * Plays one-shot garage clips on a base model, then returns the model to the GarageStand1 idle.
 * Init must run first to set the model and the starting sequence. PlayAnimation accepts a new clip
 * only while the model idles, and CoroutineAnimation plays that clip for one length before
 * restoring the idle.
 */
using System.Collections;
using UnityEngine;

public class ZpVehicleAnimationDisplay : MonoBehaviour 
{
	protected GameObject m_BaseModel = null;

	public static string m_AnimNormal = "DrivingNormal";

	public static string m_AnimGreeting1 = "Greeting1";
	public static string m_AnimGarageStand1 = "GarageStand1";
	public static string m_AnimChangeParts1 = "ChangeParts1" ;
	public static string m_AnimChangeBody11 = "ChangeBody1" ;
	public static string m_AnimChangeTire1 = "ChangeTire1" ;
	
	public string m_CurrentIdleSequence;
	private float m_CurrentIdleSwitchTime = 0.0f;
	public float m_IdleSwitchTime = 10.0f;
	
	public void Init(GameObject in_BaseModel)
	{
		m_BaseModel = in_BaseModel;
		m_CurrentIdleSequence = m_AnimGarageStand1;
	}
	

	IEnumerator CoroutineAnimation(string InRandomAnim)
	{
		// A missing clip resets the sequence to GarageStand1 and plays nothing.
		if(m_BaseModel.animation[InRandomAnim])
		{
			// The wait equals the clip's length, so the idle resumes after one playthrough; clip
			// speed is not taken into account.
			m_CurrentIdleSwitchTime = m_BaseModel.animation[InRandomAnim].length;
			m_BaseModel.animation.CrossFade(m_CurrentIdleSequence , 0.2f);
			yield return new WaitForSeconds(m_CurrentIdleSwitchTime);

			m_CurrentIdleSequence = m_AnimGarageStand1;
			m_BaseModel.animation.CrossFade(m_CurrentIdleSequence , 0.2f);
		}
		else
		{
			m_CurrentIdleSequence = m_AnimGarageStand1;
		}
	}
	
	/// <summary>
	/// 2012.11.17 테스트용
	/// </summary>
	/// <param name="in_strAni"></param>
	public void PlayAnimation(string in_strAni)
	{
		// Requests are dropped while another one-shot runs, because only DrivingNormal or
		// GarageStand1 count as idle.
		if(m_CurrentIdleSequence.Equals(in_strAni))
			return;	
		else if(m_CurrentIdleSequence.Equals(m_AnimNormal) ||
				m_CurrentIdleSequence.Equals(m_AnimGarageStand1)
		   )
		{
			m_CurrentIdleSequence = in_strAni;
			StopCoroutine("CoroutineAnimation");
			StartCoroutine("CoroutineAnimation", m_CurrentIdleSequence);
		}
	}

}

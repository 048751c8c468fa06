/*
 * Picks the in-game touch control layout in Awake from two saved preferences and destroys the
 * other layouts. It then links the kept layout to the racing item GUI and sets both its control
 * side and the instrument panel side.
 */
using UnityEngine;

public class ZpTouchScreenSetting : MonoBehaviour {

    public ZpGUI_RacingItem m_RacingItem;
	public ZpGUIRightPanel m_InstrumentPanel	;
    public TouchManager[] m_ArrayTouchScreenType;

	// Use this for initialization
	void Awake () {
        int controlType = PlayerPrefs.GetInt("_INGAME_UI_CONTROL_TYPE_", 1); //0일의 상시핸들 , 1: 일시핸들.
        int handlerType = PlayerPrefs.GetInt("_INGAME_UI_CONTROL_HANDER_", 1); //0일의 좌측핸들, 1:우측핸들.

        ZpLog.Normal(ZpLog.E_Category.sjYoon, "controlType : " + controlType + " / handlerType : " + handlerType);

        TouchManager touchManager = null;
        //필요없는 오브젝트 제거
        for( int i = 0; i < m_ArrayTouchScreenType.Length; ++i )
        {
            if (m_ArrayTouchScreenType[i] == null)
                continue;

            // Layouts are indexed by controlType * 2 + handlerType, so control 1 with handler 0
            // keeps index 2. Null slots are skipped, and a null kept slot leaves touchManager
            // null.
            if (i == controlType * 2 + handlerType)
            {
                touchManager = m_ArrayTouchScreenType[i];
            }

            else
            {
                Destroy(m_ArrayTouchScreenType[i].gameObject);
            }
        }

        bool bRight = handlerType == 1 ? true : false;
        // The side is inverted unless controlType is 0: with the defaults of 1 and 1, index 3 is
        // kept and bRight is false, so the panel is switched to left mode.
        bRight = controlType == 0 ? bRight : !bRight;

        SetInstrumentPanel( bRight );

        if(touchManager != null)
        {
            SetRacingItemLink( touchManager );
            SetTouchManagerControlType( touchManager, bRight );
        }
	}

	void SetTouchManagerControlType( TouchManager _touchManager , bool _bRight )
	{
		_touchManager.SetControlType( _bRight ) ;
	}

    void SetRacingItemLink( TouchManager touchManager )
    {
        NGUITools.SetActive(touchManager.gameObject, true);
        m_RacingItem.m_ObjectItemButton = touchManager.m_ObjectItemUse;
        m_RacingItem.m_ButtonConsumeFirst = touchManager.m_ObjectConsume1.GetComponent<ZpItemButtonConsume>();
	}
	
	void SetInstrumentPanel( bool isRight )
	{
		if( isRight == false )		//왼손 핸들러
		{
			m_InstrumentPanel.SetHanderLeftMode();
		}
	}
}

/*
 * Runs the control-options dialog. StartActionWithStart fills in the localized labels. It then
 * reads the stored control type, auto level and manual sensitivity from PlayerPrefs, places the
 * matching yellow bar and checks the matching radio boxes. The OnRadioButton handlers record a
 * pending choice in the m_bUse and m_iSensitivity fields, move the bar and swap the description
 * panels. PressButton_Confirm writes those pending fields to PlayerPrefs and notifies the game
 * objects before closing. Some handlers (UI type, hand, MostHard and Sensor5 to Sensor10) write
 * PlayerPrefs at once rather than waiting for Confirm.
 */
using UnityEngine;

public class ZpControlOptionPopup : ZpPopupDialogBase
{
	public UILabel				m_LabelHanderL;
	public UILabel 				m_LabelHanderR;
	public UILabel 				m_LabelTitleHander;
	
	public UILabel				m_LabelSensorLow;
	public UILabel				m_LabelSensorMedium;
	public UILabel				m_LabelSensorHigh;

	public UILabel				m_LabelEagy;
	public UILabel				m_LabelHard;
	public UILabel				m_LabelSensitiveLow;
	public UILabel				m_LabelSensitiveMedium;
	public UILabel				m_LabelSensitiveHigh;
	
	/// <summary>
	/// Each array is a radio group whose element index equals the stored PlayerPrefs value;
	/// SetCheckBoxIndex maps one to the other.
	/// </summary>
	public UICheckbox[]			m_ArrayCheckBoxLeftOrRight;
	public UICheckbox[]			m_ArrayCheckBoxClassicOrNew;
	public UICheckbox[]			m_ArrayCheckBoxSensor;
	public UICheckbox[]			m_ArrayCheckBoxControlType;
	public UICheckbox[]			m_ArrayCheckBoxSensitivity;
	
	/// <summary>
	/// The yellow bars mark the selected level by sliding along x. The auto bar uses three stops
	/// (-170, 0, 170) and the manual bar uses five stops 85 apart.
	/// </summary>
	public UISprite				m_SpriteAutoModeYellowBar;
	public UISprite				m_SpriteManualModeYellowBar;
	[HideInInspector]public Transform		m_TransformAutoModeYellowBar;
	[HideInInspector]public Transform		m_TransformManualModeYellowBar;
	public GameObject			m_GameObjectAutoSensitive;
	public GameObject			m_GameObjectManualSensitive;
	
	/// <summary>
	/// Slots 0 to 2 hold the auto level descriptions, and slot 3 is shared by manual mode and the
	/// most-hard tip. The handlers index up to [3], so both arrays need at least four entries, and
	/// m_ArrayLabelSensorDesc must run parallel to m_ArraySensorDesc.
	/// </summary>
	public GameObject[]			m_ArraySensorDesc;
	public UILabel[]			m_ArrayLabelSensorDesc;

	public UILabel mLabel_NewMode;
	public UILabel mLabel_ClassicMode;

	/// <summary>
	/// These are the pending mode flags read by PressButton_Confirm. StartActionWithStart sets
	/// exactly one of them when the stored type is 0 or 1, and leaves both false for any other
	/// stored value.
	/// </summary>
	[HideInInspector]public bool				m_bUseAutoMode = false;
	[HideInInspector]public bool				m_bUseManualMode = false;
	/// <summary>
	/// These are the pending levels. Only the radio handlers assign them, and Confirm writes them
	/// back as they stand.
	/// </summary>
	[HideInInspector]public int				m_iSensitivityOfAutoMode = 0;
	[HideInInspector]public int				m_iSensitivityOfManualMode;
	private bool bFirstChage = true;

	void Awake()
	{
		bFirstChage = true;
		Initialize(true);
	}
	
	protected override void StartActionWithStart ()
	{
		base.StartActionWithStart ();
		
		ZpUIHelper.AutoUILabelResize(m_LabelHanderL, ZpGlobalText.Instance.GetString("Option_Control_LeftHand"), true);
		ZpUIHelper.AutoUILabelResize(m_LabelHanderR, ZpGlobalText.Instance.GetString("Option_Control_RightHand"), true);
		
		ZpUIHelper.AutoUILabelResize(m_LabelSensorLow, ZpGlobalText.Instance.GetString("Option_Control_Easy"), true);
		ZpUIHelper.AutoUILabelResize(m_LabelSensorMedium, ZpGlobalText.Instance.GetString("Option_Control_Normal"), true);
		ZpUIHelper.AutoUILabelResize(m_LabelSensorHigh, ZpGlobalText.Instance.GetString("Option_Control_Hard"), true);
		
		ZpUIHelper.AutoUILabelResize(m_LabelSensitiveLow, ZpGlobalText.Instance.GetString("Option_Sensitivity_Low"), true);
		ZpUIHelper.AutoUILabelResize(m_LabelSensitiveMedium, ZpGlobalText.Instance.GetString("Option_Sensitivity_Medium"), true);
		ZpUIHelper.AutoUILabelResize(m_LabelSensitiveHigh, ZpGlobalText.Instance.GetString("Option_Sensitivity_High"), true);


		ZpUIHelper.AutoUILabelResize(mLabel_NewMode, ZpGlobalText.Instance.GetString("Option_Contorl_NewMode"), true);
		ZpUIHelper.AutoUILabelResize(mLabel_ClassicMode, ZpGlobalText.Instance.GetString("Option_Contorl_ClassicMode"), true);

		ZpUIHelper.AutoUILabelResize(m_LabelEagy, ZpGlobalText.Instance.GetString("Option_Menu_Eagy"), true);
		ZpUIHelper.AutoUILabelResize(m_LabelHard, ZpGlobalText.Instance.GetString("Option_Menu_Hard"), true);
		
		ZpUIHelper.AutoUILabelResize(m_LabelTitle, ZpGlobalText.Instance.GetString("Option_Control_Label"), true);
		ZpUIHelper.AutoUILabelResize(m_LabelTitleHander, ZpGlobalText.Instance.GetString("Option_Menu_Handling"), true);
		
		// 위치 값 셋팅 
		if(PlayerPrefs.GetInt("_INGAME_CONTROL_TYPE_", 0) == 0)
		{
			// Auto mode (stored type 0) maps the stored level to the bar's x position: 0 becomes
			// -170, 1 becomes 0 and 2 becomes 170. Any other value, such as a 3 written by
			// OnRadioButtonSensorMostHard, falls back to the centre.
			Vector3	vPosition = m_SpriteAutoModeYellowBar.transform.localPosition;
			int iSensor = PlayerPrefs.GetInt("_POWER_HANDLE_LEVEL_", 0);
			switch(iSensor)
			{
			case 0:
				vPosition.x = -170.0f;
				break;
				
			case 1:
				vPosition.x = 0.0f;
				break;
				
			case 2:
				vPosition.x = 170.0f;
				break;
				
			default:
				vPosition.x = 0.0f;
				break;
			}
			m_SpriteAutoModeYellowBar.transform.localPosition = vPosition;
			
			m_bUseAutoMode = true;
			m_bUseManualMode = false;
		}
		else if(PlayerPrefs.GetInt("_INGAME_CONTROL_TYPE_", 0) == 1)
		{
			// Manual mode maps sensitivity n in 0..4 to x = -170 + 85 * n, so 1 gives -85 and 3
			// gives 85. A missing key defaults to 2, which is the centre.
			Vector3	vPosition = m_SpriteManualModeYellowBar.transform.localPosition;
			int iSensitivity = PlayerPrefs.GetInt("_INGAME_CONTROL_SENSITIVITY_", 2);
			switch(iSensitivity)
			{
			case 0:
				vPosition.x = -170.0f;
				break;
				
			case 1:
				vPosition.x = -85.0f;
				break;
				
			case 2:
				vPosition.x = 0.0f;
				break;
				
			case 3:
				vPosition.x = 85.0f;
				break;
				
			case 4:
				vPosition.x = 170.0f;
				break;
				
			default:
				vPosition.x = 0.0f;
				break;
			}
			m_SpriteManualModeYellowBar.transform.localPosition = vPosition;
			
			m_bUseAutoMode = false;
			m_bUseManualMode = true;
		}
		
		// The fallback defaults here must match the reads above. Sensitivity falls back to 2, the
		// UI type to 1 and the hand to 1, so a first run checks the middle manual box, the second
		// UI-type box and the second hand box.
		SetCheckBoxIndex( m_ArrayCheckBoxControlType, PlayerPrefs.GetInt("_INGAME_CONTROL_TYPE_", 0) );		// [0,1] 0 = AutoMode, 1 = ManualMode
		SetCheckBoxIndex( m_ArrayCheckBoxSensitivity, PlayerPrefs.GetInt("_INGAME_CONTROL_SENSITIVITY_", 2) );	// Desc - ManualMode 에서 사용되는 Sensitivity 담당. [0~4] 0 = 왼쪽 끝 1 = 왼쪽 하나 2= 가운대 3 = 오른쪽 하나 4 = 오른쪽 끝
		SetCheckBoxIndex( m_ArrayCheckBoxSensor, PlayerPrefs.GetInt("_POWER_HANDLE_LEVEL_", 0) );
		SetCheckBoxIndex( m_ArrayCheckBoxClassicOrNew, PlayerPrefs.GetInt("_INGAME_UI_CONTROL_TYPE_", 1) );
		SetCheckBoxIndex( m_ArrayCheckBoxLeftOrRight, PlayerPrefs.GetInt("_INGAME_UI_CONTROL_HANDER_", 1) );
	}
	
	private void OnDestroy()
	{
		base.OnDestroy ();
	}
	
	protected override void Close()
	{
		base.Close ();
	}
	
	/// <summary>
	/// Checks only the element whose index equals selectIndex and unchecks the rest. An index
	/// outside the array leaves every box unchecked.
	/// </summary>
	private void SetCheckBoxIndex( UICheckbox[] checkboxArray, int selectIndex )
	{
		for( int i = 0; i < checkboxArray.Length; i++ )
		{
			checkboxArray[i].isChecked = (i == selectIndex);
		}
	}
	
	/// <summary>
	/// Acts only on a true call, so a false call does nothing. The level is read from the stored
	/// pref, not from the pending m_iSensitivityOfAutoMode.
	/// </summary>
	private void OnRadioButtonAutoMode(bool isCheck)
	{
		if(isCheck)
		{
			m_GameObjectManualSensitive.SetActive(false);
			m_bUseAutoMode = true;
			m_bUseManualMode = false;
			
			// The clamp keeps a stored 3 from OnRadioButtonSensorMostHard inside the three auto
			// description slots. For example, 3 becomes 2, which shows the hard description.
			int iLevelSensor = Mathf.Min(PlayerPrefs.GetInt("_POWER_HANDLE_LEVEL_", 0), 2);
			// Slot 3 is hidden first because manual mode and the most-hard tip leave it visible.
			NGUITools.SetActive(m_ArraySensorDesc[3].gameObject, false);
			NGUITools.SetActive(m_ArraySensorDesc[iLevelSensor].gameObject, true);
			m_ArrayLabelSensorDesc[iLevelSensor].text = ZpGlobalText.Instance.GetString("Option_Control_AutoTip");
			m_GameObjectAutoSensitive.SetActive(true);
		}
	}
	
	private void OnRadioButtonManualMode(bool isCheck)
	{
		if(isCheck)
		{
			m_GameObjectAutoSensitive.SetActive(false);
			m_bUseAutoMode = false;
			m_bUseManualMode = true;
			
			// Hides all three auto descriptions and shows the shared slot 3 with the manual tip.
			NGUITools.SetActive(m_ArraySensorDesc[0].gameObject, false);
			NGUITools.SetActive(m_ArraySensorDesc[1].gameObject, false);
			NGUITools.SetActive(m_ArraySensorDesc[2].gameObject, false);
			NGUITools.SetActive(m_ArraySensorDesc[3].gameObject, true);
			m_ArrayLabelSensorDesc[3].text = ZpGlobalText.Instance.GetString("Option_Control_NONAutoTip");
			m_GameObjectManualSensitive.SetActive(true);
		}
	}

	/// <summary>
	/// Easy, Normal and Hard share one pattern. Each shows description 0, 1 or 2, stores pending
	/// level 0, 1 or 2, and moves the auto bar to -170, 0 or 170, the same mapping
	/// StartActionWithStart uses.
	/// </summary>
	private void OnRadioButtonSensorEasy(bool isCheck)
	{
		if(isCheck)
		{
			NGUITools.SetActive(m_ArraySensorDesc[0].gameObject, true);
			NGUITools.SetActive(m_ArraySensorDesc[1].gameObject, false);
			NGUITools.SetActive(m_ArraySensorDesc[2].gameObject, false);
			NGUITools.SetActive(m_ArraySensorDesc[3].gameObject, false);
			m_ArrayLabelSensorDesc[0].text = ZpGlobalText.Instance.GetString("Option_Control_AutoTip");
			
			m_iSensitivityOfAutoMode = 0;
			
			Vector3	vPosition = m_SpriteAutoModeYellowBar.transform.localPosition;
			vPosition.x = -170.0f;
			m_SpriteAutoModeYellowBar.transform.localPosition = vPosition;
		}
	}

	private void OnRadioButtonSensorNormal(bool isCheck)
	{
		if(isCheck)
		{
			NGUITools.SetActive(m_ArraySensorDesc[0].gameObject, false);
			NGUITools.SetActive(m_ArraySensorDesc[1].gameObject, true);
			NGUITools.SetActive(m_ArraySensorDesc[2].gameObject, false);
			NGUITools.SetActive(m_ArraySensorDesc[3].gameObject, false);
			m_ArrayLabelSensorDesc[1].text = ZpGlobalText.Instance.GetString("Option_Control_AutoTip");
			m_iSensitivityOfAutoMode = 1;

			Vector3	vPosition = m_SpriteAutoModeYellowBar.transform.localPosition;
			vPosition.x = 0.0f;
			m_SpriteAutoModeYellowBar.transform.localPosition = vPosition;
		}
	}

	private void OnRadioButtonSensorHard(bool isCheck)
	{
		if(isCheck)
		{
			NGUITools.SetActive(m_ArraySensorDesc[0].gameObject, false);
			NGUITools.SetActive(m_ArraySensorDesc[1].gameObject, false);
			NGUITools.SetActive(m_ArraySensorDesc[2].gameObject, true);
			NGUITools.SetActive(m_ArraySensorDesc[3].gameObject, false);
			m_ArrayLabelSensorDesc[2].text = ZpGlobalText.Instance.GetString("Option_Control_AutoTip");

			m_iSensitivityOfAutoMode = 2;

			Vector3	vPosition = m_SpriteAutoModeYellowBar.transform.localPosition;
			vPosition.x = 170.0f;
			m_SpriteAutoModeYellowBar.transform.localPosition = vPosition;
		}
	}
	
	/// <summary>
	/// Sensor0 to Sensor4 store pending manual sensitivity n and move the bar to -170 + 85 * n.
	/// They keep the same mapping as StartActionWithStart, so a reopened dialog shows the same
	/// spot.
	/// </summary>
	private void OnRadioButtonSensor0(bool isCheck)
	{
		if(isCheck)
		{
			m_iSensitivityOfManualMode = 0;
			
			Vector3	vPosition = m_SpriteManualModeYellowBar.transform.localPosition;
			vPosition.x = -170.0f;
			m_SpriteManualModeYellowBar.transform.localPosition = vPosition;		
		}
	}
	
	private void OnRadioButtonSensor1(bool isCheck)
	{
		if(isCheck)
		{
			m_iSensitivityOfManualMode = 1;
			
			Vector3	vPosition = m_SpriteManualModeYellowBar.transform.localPosition;
			vPosition.x = -85.0f;
			
			m_SpriteManualModeYellowBar.transform.localPosition = vPosition;
			
		}
	}
	
	private void OnRadioButtonSensor2(bool isCheck)
	{
		if(isCheck)
		{
			m_iSensitivityOfManualMode = 2;
			
			Vector3	vPosition = m_SpriteManualModeYellowBar.transform.localPosition;
			vPosition.x = 0.0f;
			
			m_SpriteManualModeYellowBar.transform.localPosition = vPosition;
		}
	}
	
	private void OnRadioButtonSensor3(bool isCheck)
	{
		if(isCheck)
		{
			m_iSensitivityOfManualMode = 3;
			
			Vector3	vPosition = m_SpriteManualModeYellowBar.transform.localPosition;
			vPosition.x = 85.0f;
			
			m_SpriteManualModeYellowBar.transform.localPosition = vPosition;
		}
	}
	
	private void OnRadioButtonSensor4(bool isCheck)
	{
		if(isCheck)
		{
			m_iSensitivityOfManualMode = 4;
			
			Vector3	vPosition = m_SpriteManualModeYellowBar.transform.localPosition;
			vPosition.x = 170.0f;
			
			m_SpriteManualModeYellowBar.transform.localPosition = vPosition;
		}
	}
	
	/// <summary>
	/// Writes level 3 and dynamic physics straight to PlayerPrefs instead of a pending field. A
	/// later Confirm in auto mode overwrites both with m_iSensitivityOfAutoMode and 0.
	/// </summary>
	private void OnRadioButtonSensorMostHard(bool isCheck)
	{
		if(isCheck)
		{
			NGUITools.SetActive(m_ArraySensorDesc[0].gameObject, false);
			NGUITools.SetActive(m_ArraySensorDesc[1].gameObject, false);
			NGUITools.SetActive(m_ArraySensorDesc[2].gameObject, false);
			NGUITools.SetActive(m_ArraySensorDesc[3].gameObject, true);
			m_ArrayLabelSensorDesc[3].text = ZpGlobalText.Instance.GetString("Option_Control_MostHardTip");
			
			PlayerPrefs.SetInt("_POWER_HANDLE_LEVEL_", 3);
			PlayerPrefs.SetInt("_USE_DYNAMIC_PHYSICS_", 1);
		}
	}
	
	/// <summary>
	/// Sensor5 to Sensor10 write the sensitivity pref at once. They place the bar in steps of 34
	/// across the right half, giving 0, 34, 68, 102, 136 and 170. A later Confirm in manual mode
	/// overwrites the pref with m_iSensitivityOfManualMode.
	/// </summary>
	private void OnRadioButtonSensor5(bool isCheck)
	{
		if(isCheck)
		{
			PlayerPrefs.SetInt("_INGAME_CONTROL_SENSITIVITY_", 5);
			
			Vector3	vPosition = m_SpriteManualModeYellowBar.transform.localPosition;
			vPosition.x = 0.0f;
			
			m_SpriteManualModeYellowBar.transform.localPosition = vPosition;
		}
	}
	
	private void OnRadioButtonSensor6(bool isCheck)
	{
		if(isCheck)
		{
			PlayerPrefs.SetInt("_INGAME_CONTROL_SENSITIVITY_", 6);
			
			Vector3	vPosition = m_SpriteManualModeYellowBar.transform.localPosition;
			vPosition.x = 34.0f;
			
			m_SpriteManualModeYellowBar.transform.localPosition = vPosition;
		}
	}
	
	private void OnRadioButtonSensor7(bool isCheck)
	{
		if(isCheck)
		{
			PlayerPrefs.SetInt("_INGAME_CONTROL_SENSITIVITY_", 7);
			
			Vector3	vPosition = m_SpriteManualModeYellowBar.transform.localPosition;
			vPosition.x = 68.0f;
			
			m_SpriteManualModeYellowBar.transform.localPosition = vPosition;
		}
	}
	
	private void OnRadioButtonSensor8(bool isCheck)
	{
		if(isCheck)
		{
			PlayerPrefs.SetInt("_INGAME_CONTROL_SENSITIVITY_", 8);
			
			Vector3	vPosition = m_SpriteManualModeYellowBar.transform.localPosition;
			vPosition.x = 102.0f;
			
			m_SpriteManualModeYellowBar.transform.localPosition = vPosition;
		}
	}
	
	private void OnRadioButtonSensor9(bool isCheck)
	{
		if(isCheck)
		{
			PlayerPrefs.SetInt("_INGAME_CONTROL_SENSITIVITY_", 9);
			
			Vector3	vPosition = m_SpriteManualModeYellowBar.transform.localPosition;
			vPosition.x = 136.0f;
			
			m_SpriteManualModeYellowBar.transform.localPosition = vPosition;
		}
	}
	
	private void OnRadioButtonSensor10(bool isCheck)
	{
		if(isCheck)
		{
			PlayerPrefs.SetInt("_INGAME_CONTROL_SENSITIVITY_", 10);
			
			Vector3	vPosition = m_SpriteManualModeYellowBar.transform.localPosition;
			vPosition.x = 170.0f;
			
			m_SpriteManualModeYellowBar.transform.localPosition = vPosition;
		}
	}
	
	/// <summary>
	/// The UI type is saved at once as 0 or 1, and StartActionWithStart uses that value as the
	/// checked index of m_ArrayCheckBoxClassicOrNew.
	/// </summary>
	private void OnRadioButtonUITypeA(bool isCheck)
	{
		if(isCheck)
		{
			PlayerPrefs.SetInt("_INGAME_UI_CONTROL_TYPE_", 0);
		}
	}
	
	private void OnRadioButtonUITypeB(bool isCheck)
	{
		if(isCheck)
		{
			PlayerPrefs.SetInt("_INGAME_UI_CONTROL_TYPE_", 1);
		}
	}
	
	/// <summary>
	/// The hand choice is saved at once as 0 or 1 and read back as the checked index of
	/// m_ArrayCheckBoxLeftOrRight.
	/// </summary>
	private void OnRadioButtonHanderL(bool isCheck)
	{
		if(isCheck)
		{
			PlayerPrefs.SetInt("_INGAME_UI_CONTROL_HANDER_", 0);
		}
		
	}
	
	private void OnRadioButtonHanderR(bool isCheck)
	{
		if(isCheck)
		{
			PlayerPrefs.SetInt("_INGAME_UI_CONTROL_HANDER_", 1);
		}
	}
	
	private void ResizeSpriteWidth(UISprite sprite, UILabel label)
	{
		//UI의 서식상 레이블의 중앙과 스프라이트 중앙이 일치하다는 가정하에 좌우 간격조절함.
		Vector2 vSpriteScale = sprite.transform.localScale;
		// The width is the label width plus twice the horizontal gap between the two centres. For
		// example, a label 100 wide whose centre sits 10 from the sprite's centre gives 100 + 20 =
		// 120.
		vSpriteScale.x = GetLabelWidthSize(label) + (System.Math.Abs(label.transform.localPosition.x - sprite.transform.localPosition.x) * 2);
		sprite.transform.localScale = vSpriteScale;
	}

	private float GetLabelWidthSize(UILabel label)
	{
		// The returned width is relativeSize.x scaled by the label's x scale. For example, 2.5 *
		// 40 = 100.
		Vector2 vRelativeSize = label.relativeSize;
		int baseFontSize = label.font.size;
		float newSize = vRelativeSize.x * label.transform.localScale.x;
		return newSize;
	}

	private void PressButton_Close()
	{
		base.PressButton_Close ();
	}
	
	private void PressButton_Confirm()
	{
		// Auto mode saves type 0, physics 0 and the pending level, then pushes that level to the
		// game manager before refreshing the vehicle. Manual mode saves type 1, physics 1 and the
		// pending sensitivity, and only refreshes the vehicle. With neither flag set, nothing is
		// saved, and the dialog closes in every case.
		if( m_bUseAutoMode == true)
		{
			PlayerPrefs.SetInt("_INGAME_CONTROL_TYPE_", 0);
			PlayerPrefs.SetInt("_USE_DYNAMIC_PHYSICS_", 0);
			PlayerPrefs.SetInt("_POWER_HANDLE_LEVEL_", m_iSensitivityOfAutoMode);
			
			// Reads back the value just written, so this passes m_iSensitivityOfAutoMode.
			ZpGameGlobals.m_ScriptGM.SetPowerHandleLevel(PlayerPrefs.GetInt ( "_POWER_HANDLE_LEVEL_" , 0 ));
			ZpGameGlobals.m_ScriptVL.UpdateControlOption();
		}
		else if(m_bUseManualMode == true)
		{
			PlayerPrefs.SetInt("_INGAME_CONTROL_TYPE_", 1);
			PlayerPrefs.SetInt("_USE_DYNAMIC_PHYSICS_", 1);
			PlayerPrefs.SetInt("_INGAME_CONTROL_SENSITIVITY_", m_iSensitivityOfManualMode);
				
			ZpGameGlobals.m_ScriptVL.UpdateControlOption();
		}
		
		base.PressButton_Close ();	
	}
}

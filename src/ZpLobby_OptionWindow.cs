/*
 * Runs the lobby options popup. Awake registers the window for named dialog and network events,
 * builds a map from option type to sub-panel, fills every label with localized text, and places
 * the sensitivity bar from saved control preferences. The tab handlers switch between the game,
 * info and control panels. The control radio handlers write PlayerPrefs keys that Awake and
 * PressButton_ControlTab read back. Logout and unregister each take two steps: a yes/no dialog
 * whose event name routes to LogoutConfirm or UnregisterConfirm, then a result dialog routed to
 * LogoutResult or UnregisterResult, which reset login data, destroy the window and load the title
 * scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZpLobby_OptionWindow : ZpPopupDialogBase
{
	/// <summary>
	/// Type of the sub-panel that is currently open. OPTION_END means none is open, and ClosePopup
	/// checks for that value before it looks up the map.
	/// </summary>
	private OPTION_TYPE m_OptionState = OPTION_TYPE.OPTION_END;
	/// <summary>
	/// Set only by Initialize. Close dereferences it to clear the lobby's OptionWindow, so
	/// Initialize has to run before the window is closed.
	/// </summary>
	private ZpLobby Lobby;
	/// <summary>
	/// The clicked button's position in this window's local space. It is saved when a sub-panel
	/// opens so the close tween returns to the point the open tween started from.
	/// </summary>
	private Vector3 m_vPopupStartPos = Vector3.zero;
	private bool m_LogoutResult = false;
	private bool m_UnregisterResult = false;

	public GameObject m_PopupBG;
	public GameObject m_TweenPopupAlpha;
	public GameObject m_TweenPopupScale;

	public GameObject m_OptionGameTab;
	public GameObject m_OptionInfoTab;
	public GameObject m_OptionControlTab;

	public ZpUICheckbox m_checkBoxGameTab;
	public ZpUICheckbox m_checkBoxInfoTab;
	public ZpUICheckbox m_checkBoxControlTab;

	public OptionGame m_Option_Game;
	public OptionPlayTutorial m_Option_Tutorial;
	public OptionInformation m_Option_Information;
	public OptionProfile m_Option_Profile;
	public OptionRestorePurchases m_Option_RestorePurchases;
	public OptionCostumerCare m_Option_CostumerCare;

	public GameObject[]		m_ArrayControlType;
	public UILabel			m_LabelHanderL;
	public UILabel			m_LabelHanderR;
	public UILabel			m_LabelControlSetup;			
	public UILabel			m_LabelControlSensor;			

	public UILabel			m_LabelEagy;
	public UILabel			m_LabelHard;

	public UILabel[] m_LabelSensor;
	public UILabel[] m_ArrayLabelDrift;
	public UILabel[] m_ArrayLabelItem;

	public UILabel			m_LabelSensorLow;			
	public UILabel			m_LabelSensorMedium;			
	public UILabel			m_LabelSensorHigh;
	public UILabel			m_LabelSensorMostHigh;
	
	public UILabel			m_LabelSensitiveLow;
	public UILabel			m_LabelSensitiveMedium;
	public UILabel			m_LabelSensitiveHigh;
	public UILabel			m_LabelSensitiveInfo;

	public UICheckbox[]		m_ArrayCheckBoxHander;
	public UICheckbox[]		m_ArrayCheckBoxUIType;
	public UICheckbox[]		m_ArrayCheckBoxSensor;
	public UICheckbox[]		m_ArrayCheckBoxControlType;
	public UICheckbox[]		m_ArrayCheckBoxSensitivity;

	/// <summary>
	/// The x position of each yellow bar marks the chosen level. The auto bar uses three stops at
	/// -170, 0 and 170. The manual bar uses five stops from -170 to 170 in steps of 85, plus extra
	/// stops for sensitivities 5 to 10.
	/// </summary>
	public UISprite m_SpriteAutoModeYellowBar;			
	public UISprite m_SpriteManualModeYellowBar;			
	[HideInInspector]
	public Transform m_TransformAutoModeYellowBar = null;
	[HideInInspector]
	public Transform m_TransformManualModeYellowBar = null;
	
	public GameObject m_GameObjectAutoSensitive;	//감도조절
	public GameObject m_GameObjectManualSensitive;	//감도조절

	public GameObject[] m_ArraySensorDesc;
	public UILabel[]	m_ArrayLabelSensorDesc;

	/// <summary>
	/// Only CoroutinePostPressControlTab writes this: 0 on the frame the control tab opens, then
	/// 0.2 from the next frame.
	/// </summary>
	private float m_ControlChangeDuration = 0.0f;

	/// <summary>
	/// Passed by ref into every OptionGame setter, so the game panel may create or replace it. It
	/// is closed when the window closes and when the info or control tab is chosen.
	/// </summary>
	private ZpTweetBox m_TweetBox;
	
	/// <summary>
	/// Set to true for half a second by CoroutineChangeOptionTimer, then back to false.
	/// </summary>
	private bool m_IsWaitChangeState;
	public UILabel	m_LabelCoupon;
	public UILabel	m_LabelLogOut;
	public UILabel	m_Label_Tuto;
	public UILabel	m_Label_Cafe;
	public UILabel	m_Label_Polity;
	
	public UILabel mLabel_NewMode;
	public UILabel mLabel_ClassicMode;	
	
	public GameObject	go_KaKaoLogOutBtn;

	void Awake()
	{
		// Makes the first PressCheck_LowSpec call after Awake apply its value at once. Every later
		// call asks for confirmation first.
		bFirstChage = true;
		NGUITools.SetActive(m_TweenPopupAlpha.gameObject, true);
		
		base.Initialize(true);

		// Each event name registered here matches a method of this class, and the same string is
		// passed as the dialog event in the CreateDialog calls below. If you rename one, rename
		// the others with it.
		ZpEventListener.AddListener ("LogoutConfirm", this);
		ZpEventListener.AddListener ("LogoutResult", this);
		
		ZpEventListener.AddListener ("UnregisterConfirm", this);
		ZpEventListener.AddListener ("UnregisterResult", this);

		ZpEventListener.AddListener("NET_OPTION_CHANGE_FLAG", this);

		ZpEventListener.AddListener(NETEVENT.NET_ACCOUNT_WITHDRAWAL.ToString(), this);

		// 2015.05.20 추가 : 사양낮추기에 대한 팝업띄우고 진행토록 병경함.
		ZpEventListener.AddListener("ChageOption_LowSpec", this);

		// ui text
		ZpUIHelper.AutoUILabelResize(m_LabelTitle, ZpGlobalText.Instance.GetString("Option_Popup_Title"));
		// The map is keyed by each panel's own m_Type, and Dictionary.Add throws if two panels
		// report the same type. PressButton_ShowOption, ClosePopup and Initialize iterate or index
		// this map, and the PressCheck handlers cast its GAME entry to OptionGame.
		m_OptiontList.Add(m_Option_Game.m_Type, m_Option_Game);
		m_OptiontList.Add(m_Option_Tutorial.m_Type, m_Option_Tutorial);
		m_OptiontList.Add(m_Option_Information.m_Type, m_Option_Information);
		m_OptiontList.Add(m_Option_Profile.m_Type, m_Option_Profile);
		m_OptiontList.Add(m_Option_RestorePurchases.m_Type, m_Option_RestorePurchases);
		m_OptiontList.Add(m_Option_CostumerCare.m_Type, m_Option_CostumerCare);

		// The dimmed background stays hidden until PressButton_ShowOption opens a sub-panel.
		NGUITools.SetActive(m_PopupBG, false);

		// Only the three tab checkboxes are null-checked. Every other label used below must be
		// assigned in the scene.
		if(m_checkBoxGameTab != null)
		{
			ZpUIHelper.AutoUILabelResize(m_checkBoxGameTab.nameLabel, ZpGlobalText.Instance.GetString("Option_Menu_Game"));
		}
		if(m_checkBoxInfoTab != null)
		{
			ZpUIHelper.AutoUILabelResize(m_checkBoxInfoTab.nameLabel, ZpGlobalText.Instance.GetString("Option_Menu_Information"));
		}
		if(m_checkBoxControlTab != null)
		{
			ZpUIHelper.AutoUILabelResize(m_checkBoxControlTab.nameLabel, ZpGlobalText.Instance.GetString("Option_Control_Tap")
			);
		}
		
		ZpUIHelper.AutoUILabelResize(m_LabelHanderL, ZpGlobalText.Instance.GetString("Option_Control_LeftHand"));
		ZpUIHelper.AutoUILabelResize(m_LabelHanderR, ZpGlobalText.Instance.GetString("Option_Control_RightHand"));
		ZpUIHelper.AutoUILabelResize(m_LabelControlSetup, ZpGlobalText.Instance.GetString("Option_Control_Label"));	
		ZpUIHelper.AutoUILabelResize(m_LabelControlSensor, ZpGlobalText.Instance.GetString("Option_Control_ControlSence"));	

		ZpUIHelper.AutoUILabelResize(m_LabelSensorLow, ZpGlobalText.Instance.GetString("Option_Control_Easy"));	
		ZpUIHelper.AutoUILabelResize(m_LabelSensorMedium, ZpGlobalText.Instance.GetString("Option_Control_Normal"));	
		ZpUIHelper.AutoUILabelResize(m_LabelSensorHigh, ZpGlobalText.Instance.GetString("Option_Control_Hard"));
		ZpUIHelper.AutoUILabelResize(m_LabelSensorMostHigh, ZpGlobalText.Instance.GetString("Option_Control_MostHard"));
		
		ZpUIHelper.AutoUILabelResize(m_LabelSensitiveLow, ZpGlobalText.Instance.GetString("Option_Sensitivity_Low"));	
		ZpUIHelper.AutoUILabelResize(m_LabelSensitiveMedium, ZpGlobalText.Instance.GetString("Option_Sensitivity_Medium"));	
		ZpUIHelper.AutoUILabelResize(m_LabelSensitiveHigh, ZpGlobalText.Instance.GetString("Option_Sensitivity_High"));
		ZpUIHelper.AutoUILabelResize(m_LabelSensitiveInfo, ZpGlobalText.Instance.GetString("Option_Menu_Handling"));

		m_LabelCoupon.text = string.Empty;
		ZpUIHelper.AutoUILabelResize(m_LabelLogOut, ZpGlobalText.Instance.GetString("PlatformLogout_Title"));
		ZpUIHelper.AutoUILabelResize(m_Label_Tuto, ZpGlobalText.Instance.GetString("Option_Menu_Tutorial"));
		ZpUIHelper.AutoUILabelResize(m_Label_Cafe, ZpGlobalText.Instance.GetString("Option_Menu_Café"));
		ZpUIHelper.AutoUILabelResize(m_Label_Polity, ZpGlobalText.Instance.GetString("Option_Menu_Operational_Policy"));

		ZpUIHelper.AutoUILabelResize(mLabel_NewMode, ZpGlobalText.Instance.GetString("Option_Contorl_NewMode"));
		ZpUIHelper.AutoUILabelResize(mLabel_ClassicMode, ZpGlobalText.Instance.GetString("Option_Contorl_ClassicMode"));

		ZpUIHelper.AutoUILabelResize(m_LabelEagy, ZpGlobalText.Instance.GetString("Option_Menu_Eagy"));
		ZpUIHelper.AutoUILabelResize(m_LabelHard, ZpGlobalText.Instance.GetString("Option_Menu_Hard"));


		// Every label in each array gets the same localized string, so the arrays can hold any
		// number of copies.
		foreach (var label in m_ArrayLabelItem)
		{
			ZpUIHelper.AutoUILabelResize(label, ZpGlobalText.Instance.GetString("Option_Control_Item"));
		}

		foreach (var label in m_ArrayLabelDrift)
		{
			ZpUIHelper.AutoUILabelResize(label, ZpGlobalText.Instance.GetString("Option_Control_Drift"));
		}

		// 컨트롤 초기 세팅
		if ( PlayerPrefs.GetInt("_INGAME_CONTROL_TYPE_",0) == 0 )	//	AUTO
		{
			Vector3 vPos = m_SpriteAutoModeYellowBar.transform.localPosition;
			// Example: a stored level of 2 puts the bar at x = 170. Level 3, which
			// OnRadioButtonSensorMostHard writes, is not in the switch and falls through to the
			// default, x = 0.
			int aLevel = PlayerPrefs.GetInt("_POWER_HANDLE_LEVEL_",0);
			switch ( aLevel )
			{
			case 0: vPos.x = -170.0f; break;
			case 1: vPos.x = 0; break;
			case 2: vPos.x = 170; break;
			default : vPos.x = 0; break;
			}
			m_SpriteAutoModeYellowBar.transform.localPosition = vPos;
			m_GameObjectManualSensitive.SetActive(false);
			
		}
		else if ( PlayerPrefs.GetInt("_INGAME_CONTROL_TYPE_",0) == 1 )	// NoN Auto
		{
			Vector3 vPos = m_SpriteManualModeYellowBar.transform.localPosition;
			// The default of 2 centres the bar at x = 0. Values 5 to 10, written by
			// OnRadioButtonSensor5 through 10, also land on the default x = 0 when the window is
			// rebuilt.
			int aLevel = PlayerPrefs.GetInt("_INGAME_CONTROL_SENSITIVITY_",2);
			switch ( aLevel )
			{
			case 0: vPos.x = -170.0f; break;
			case 1: vPos.x = -85; break;
			case 2: vPos.x = 0; break;
			case 3: vPos.x = 85; break;
			case 4: vPos.x = 170; break;
			default : vPos.x = 0; break;
			}
			m_SpriteManualModeYellowBar.transform.localPosition = vPos;
			m_GameObjectAutoSensitive.SetActive(false);
		}
	}
	bool bFirstChage = true;

	/// <summary>
	/// Opens the game tab whenever the popup starts. The call relies on the default isCheck = true.
	/// </summary>
	protected override void StartActionWithStart()
	{
		base.StartActionWithStart ();
		PressButton_GameTab ();
	}

	private void RefreshCheckbox()
	{
		 m_Option_Game.RefreshCheckbox();
	}

	void OnDestroy()
	{
		base.OnDestroy();
	}

	/// <summary>
	/// Finds the panel to open by a substring match. Both the clicked object's name and each enum
	/// key are lowercased. For example, an object named "Btn_Game" contains "game" and selects
	/// GAME. Every panel that does not match is closed. If several keys match, each one is shown
	/// and m_OptionState ends on the last one in the map's iteration order. If none match, every
	/// panel closes and m_OptionState keeps its old value.
	/// </summary>
	void PressButton_ShowOption(GameObject _InObj)
	{
		string vName = _InObj.name.ToLower();

		foreach(var iT in m_OptiontList)
		{
			string vKey = iT.Key.ToString().ToLower();

			if(vName.Contains(vKey))
			{
				NGUITools.SetActive(m_PopupBG, true);
				iT.Value.Show();
				m_OptionState = iT.Key;

				// The profile panel opens without the tween. The background switched on above is
				// switched off again after the loop.
				if(m_OptionState != OPTION_TYPE.PROFILE)
				{
					// Converts the button's world position into this window's local space so the
					// tween grows from the button.
					m_vPopupStartPos = this.transform.InverseTransformPoint(_InObj.transform.position);
					
					ShowPopupTweenAlphaScale(ref m_TweenPopupAlpha, ref m_TweenPopupScale, m_vPopupStartPos, gameObject, "TweenEnd");
				}
			}
			else
			{
				iT.Value.Close();
			}
		}

		if(m_OptionState == OPTION_TYPE.PROFILE)
		{
			NGUITools.SetActive(m_PopupBG, false);
		}
	}
	
	/// <summary>
	/// The coupon view reports its state through the callback. Only REWARDED does anything beyond
	/// logging: it calls the network's add-reward send.
	/// </summary>
	void PressButton_Cupon()
	{		
		NMUiView.ShowCouponView(viewState => {
			if(viewState == NMUiViewState.OPENED) {
				Debug.Log("Coupon view is opened.");
			} else if(viewState == NMUiViewState.FAILED) {
				Debug.Log("Coupon view is failed.");
			} else if(viewState == NMUiViewState.CLOSED) {
				Debug.Log("Coupon view is closed.");
				
			} else if(viewState == NMUiViewState.REWARDED) {
				Debug.Log("Rewarded.");
				ZpGlobals.Network.SendTcp_AddReward_postToSender();
			}
		});

	}

	/// <summary>
	/// The tweet box is closed before the base close so that it does not stay on screen after the
	/// window is gone.
	/// </summary>
	public override bool PressButton_Close()
	{
		if(m_TweetBox != null)
		{
			m_TweetBox.PressButton_Close();
		}

		return base.PressButton_Close();
	}

	void PressButton_PopupClose()
	{
		// Plays the reverse tween back to m_vPopupStartPos and names ClosePopup as the callback,
		// which hides the background and the open panel.
		ClosePopupTweenAlphaScale(ref m_TweenPopupAlpha, ref m_TweenPopupScale, m_vPopupStartPos, gameObject, "ClosePopup");
	}
	
	protected override void Close()
	{		
		base.Close();
		
		// If Initialize was never called, Lobby is null and this line throws.
		Lobby.OptionWindow = null;
	}

	void ClosePopup()
	{
		NGUITools.SetActive(m_PopupBG, false);

		// The guard avoids indexing the map with OPTION_END, which is never added as a key, when
		// no panel is open.
		if(m_OptiontList.Count > 0 && m_OptionState != OPTION_TYPE.OPTION_END)
			m_OptiontList[m_OptionState].Close();

		m_OptionState = OPTION_TYPE.OPTION_END;

		// Re-enables the window's buttons through the base class once the sub-panel is gone.
		SetButtonEnable(true);
	}

	Dictionary<OPTION_TYPE, Option> m_OptiontList = new Dictionary<OPTION_TYPE, Option>();
	
	/// <summary>
	/// Call this after Awake has filled m_OptiontList. If it runs earlier, no panel is initialized.
	/// </summary>
	public void Initialize(ZpLobby lobby)
	{
		Lobby = lobby;

		foreach(var iT in m_OptiontList)
		{
			iT.Value.Initialize();
		}
	}

	/// <summary>
	/// Each PressCheck handler passes the checkbox state to the game panel along with the shared
	/// tweet box by ref. The cast throws if the GAME entry is not an OptionGame.
	/// </summary>
	void PressCheck_BGM(bool _bChecked)
	{
		((OptionGame)m_OptiontList[OPTION_TYPE.GAME]).SetBGM(_bChecked, ref m_TweetBox);
	}
	
	void PressCheck_SFX(bool _bChecked)
	{
		((OptionGame)m_OptiontList[OPTION_TYPE.GAME]).SetSFX(_bChecked, ref m_TweetBox);
	}

	void PressButton_Posting(bool _bChecked)
	{
		((OptionGame)m_OptiontList[OPTION_TYPE.GAME]).SetPosting(_bChecked, ref m_TweetBox);
	}
	
	void PressButton_SNSLogInOut(bool _bChecked)
	{
		((OptionGame)m_OptiontList[OPTION_TYPE.GAME]).SetSNSLogInOut(_bChecked, ref m_TweetBox);
	}

	/// <summary>
	/// The first call after Awake applies the value directly. Each later call stores the value in
	/// bLowState and opens a yes/no dialog whose event "ChageOption_LowSpec" leads to
	/// ChageOption_LowSpec, which applies the stored value.
	/// </summary>
	void PressCheck_LowSpec(bool _bChecked)
	{
		if (bFirstChage)
		{
			bFirstChage = false;
			((OptionGame)m_OptiontList[OPTION_TYPE.GAME]).SetLowSpec(_bChecked, ref m_TweetBox);
		}
		else
		{
			// 2015.05.20 추가 : 사양낮추기에 대한 팝업띄우고 진행토록 병경함.
			bLowState = _bChecked;
			// This static flag is set before every dialog this class opens, as the logout and
			// unregister handlers do too.
			ZpPopupDialogBase.m_bForceStartClickPos = true;
			
			string _script = string.Format(ZpGlobalText.Instance.GetString("Option_Control_LowSpec"));
			
			ZpGlobals.GlobalGUI.CreateDialog(
				ZpGlobalGUI.DialogType.MessageBoxYesOrNo,
				"ChageOption_LowSpec",
				null,
				_script,
				ZpGlobalText.Instance.GetString("NoticeDialogTitle"));
		}
	}
	// 2015.05.20 추가 : 사양낮추기에 대한 팝업띄우고 진행토록 병경함.
	bool bLowState;
	/// <summary>
	/// Applies the value saved by the last PressCheck_LowSpec call. It is reached through the
	/// registered event name.
	/// </summary>
	private void ChageOption_LowSpec()
	{
		((OptionGame)m_OptiontList[OPTION_TYPE.GAME]).SetLowSpec(bLowState, ref m_TweetBox);
	}

	void PressCheck_ReceiveMessage(bool _bChecked)
	{
		((OptionGame)m_OptiontList[OPTION_TYPE.GAME]).SetReceiveMessage(_bChecked, ref m_TweetBox);

	}

	void PressCheck_ProfileImage(bool _bChecked)
	{
		((OptionGame)m_OptiontList[OPTION_TYPE.GAME]).SetProfileImage(_bChecked, ref m_TweetBox);
	}

	void PressCheck_PushMessage(bool _bChecked)
	{
		((OptionGame)m_OptiontList[OPTION_TYPE.GAME]).SetPushMessage(_bChecked, ref m_TweetBox);
	}
	
	/// <summary>
	/// Only opens the confirmation dialog. Its "LogoutConfirm" event leads to LogoutConfirm, which
	/// does the actual disconnect.
	/// </summary>
	void PressButton_Logout()
	{
		ZpPopupDialogBase.m_bForceStartClickPos = true;
		
		ZpGlobals.GlobalGUI.CreateDialog(
			ZpGlobalGUI.DialogType.MessageBoxYesOrNo,
			"LogoutConfirm",
			null,
			ZpGlobalText.Instance.GetString("PlatformLogout_Message"),
			ZpGlobalText.Instance.GetString("PlatformLogout_Title"));
	}

	/// <summary>
	/// Only opens the confirmation dialog. Its "UnregisterConfirm" event leads to
	/// UnregisterConfirm, which sends the withdrawal request.
	/// </summary>
	void PressButton_Unregister()
	{
		ZpPopupDialogBase.m_bForceStartClickPos = true;
		
		ZpGlobals.GlobalGUI.CreateDialog(
			ZpGlobalGUI.DialogType.MessageBoxYesOrNo,
			"UnregisterConfirm",
			null,
			ZpGlobalText.Instance.GetString("Unregister_Message"),
			ZpGlobalText.Instance.GetString("Unregister_Title"));
	}

	/// <summary>
	/// Shows a fixed notice dialog with no event, so accepting it triggers nothing further in this
	/// class.
	/// </summary>
	void PressButton_ReplayRaceTutorial()
	{
		ZpPopupDialogBase.m_bForceStartClickPos = true;
		
		ZpGlobals.GlobalGUI.CreateDialog(
			ZpGlobalGUI.DialogType.MessageBoxWithoutClose,
			null,
			null,
			"Tutorial is coming you ASAP",
			"Notice");
	}

	void PressButton_ReplayMenuTutorial()
	{
		string address = ZpGlobalURL.Instance.GetURL ("BoongTutorial");
		
		Application.OpenURL(ZpGlobalURL.Instance.GetURL ("BoongTutorial"));
	}

	void PressButton_LinkCafe()
	{
		string address = ZpGlobalURL.Instance.GetURL ("BoongCafe");
		address = "http://community.example/cafe";

		Application.OpenURL(address);
	}

	/// <summary>
	/// The policy address comes from ZpGlobalURL under the given key and opens in the system
	/// browser.
	/// </summary>
	void PressButton_ShowPolicy()
	{
		string address = ZpGlobalURL.Instance.GetURL ("BoongPolicy");
		
		Application.OpenURL(address);
	}

	/// <summary>
	/// Opens the customer support view on its inquiry page. Its state changes arrive in
	/// OnShowCustomerSupportView.
	/// </summary>
	void PressButton_ShowManage()
	{
		NMUiView.ShowCustomerSupportView(NMCustomerSupportPage.Inquiry, OnShowCustomerSupportView);
	}
	
	void PressButton_CopyClipboard()
	{
		// Copies whatever the AppID label shows at that moment. PressButton_SwitchID decides which
		// ID that is.
		ZpSingleton<PlatformManager>.instance.CopyClipboard(m_Option_Information.m_AppID.text);
	}

	/// <summary>
	/// Switches between the platform ID and the player ID. The ID label and the copy caption are
	/// always updated together, so the copy button matches the text it copies.
	/// </summary>
	void PressButton_SwitchID()
	{
		m_Option_Information.m_UseKakaoID = !m_Option_Information.m_UseKakaoID;
		if(m_Option_Information.m_UseKakaoID)
		{
			ZpUIHelper.AutoUILabelResize (m_Option_Information.m_AppID, ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_UserPlatformID);
			ZpUIHelper.AutoUILabelResize (m_Option_Information.m_IdCopy, ZpGlobalText.Instance.GetString("KaKaoID_Copy"));
		}
		else
		{
			ZpUIHelper.AutoUILabelResize (m_Option_Information.m_AppID, ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_UserPlayerID);
			ZpUIHelper.AutoUILabelResize (m_Option_Information.m_IdCopy, ZpGlobalText.Instance.GetString("PlayerID_Copy"));
		}
	}

	/// <summary>
	/// Checkbox groups also call this with false when the tab is unchecked, and those calls are
	/// ignored. The other two tabs are hidden only when the game tab is active in the hierarchy, so
	/// they stay visible while a parent object is inactive.
	/// </summary>
	void PressButton_GameTab(bool isCheck = true)
	{
		if(!isCheck)
			return;

		if(!m_OptionGameTab.activeInHierarchy)
		{
			NGUITools.SetActiveSelf(m_OptionGameTab, true);
			m_Option_Game.RefreshCheckbox();
		}

		if(m_OptionGameTab.activeInHierarchy)
		{
			NGUITools.SetActiveSelf(m_OptionInfoTab, false);
			NGUITools.SetActiveSelf(m_OptionControlTab, false);
		}
	}

	/// <summary>
	/// Runs only when the info tab is not already visible, so clicking it again does not reset the
	/// other tabs or the tweet box.
	/// </summary>
	void PressButton_InfoTab(bool isCheck)
	{
		if(!isCheck)
			return;

		if(!m_OptionInfoTab.activeInHierarchy)
		{
			NGUITools.SetActiveSelf(m_OptionGameTab, false);
			NGUITools.SetActiveSelf(m_OptionInfoTab, true);
			NGUITools.SetActiveSelf(m_OptionControlTab, false);

			if(m_TweetBox != null)
			{
				m_TweetBox.PressButton_Close();
			}
		}
	}

	/// <summary>
	/// Each time this tab opens, the radio groups are synced from PlayerPrefs, using the same
	/// defaults as elsewhere: control type 0, sensitivity 2, handle level 0, UI type 1, hand 1.
	/// </summary>
	void PressButton_ControlTab(bool isCheck)
	{
		if(!isCheck)
			return;
		if(!m_OptionControlTab.activeInHierarchy)
		{
			NGUITools.SetActiveSelf(m_OptionGameTab, false);
			NGUITools.SetActiveSelf(m_OptionInfoTab, false);
			NGUITools.SetActiveSelf(m_OptionControlTab, true);

			SetCheckBoxIndex(m_ArrayCheckBoxControlType, PlayerPrefs.GetInt("_INGAME_CONTROL_TYPE_",0) );
			SetCheckBoxIndex(m_ArrayCheckBoxSensitivity, PlayerPrefs.GetInt("_INGAME_CONTROL_SENSITIVITY_",2) );
			SetCheckBoxIndex(m_ArrayCheckBoxSensor, PlayerPrefs.GetInt("_POWER_HANDLE_LEVEL_",0) );
			SetCheckBoxIndex(m_ArrayCheckBoxUIType, PlayerPrefs.GetInt("_INGAME_UI_CONTROL_TYPE_",1));
			SetCheckBoxIndex(m_ArrayCheckBoxHander, PlayerPrefs.GetInt("_INGAME_UI_CONTROL_HANDER_",1));

			// Stopping by name before starting means only one copy of the coroutine runs, even
			// after fast repeated tab switches.
			StopCoroutine("CoroutinePostPressControlTab");
			StartCoroutine("CoroutinePostPressControlTab");

			if(m_TweetBox != null)
			{
				m_TweetBox.PressButton_Close();
			}
		}
	}

	#region NMGP_API
	
	#region OnShowNoticeView
	/// <summary>
	/// Every OnShow callback in this region has the same shape. It logs the state, and on REWARDED
	/// it also calls the network's add-reward send.
	/// </summary>
	private void OnShowNoticeView(NMUiViewState viewState)
	{				
		Debug.Log("[Callback] OnShowNoticeView : " + viewState);

		if(viewState == NMUiViewState.OPENED) 
		{
			Debug.Log("Notice view is opened.");
		} 
		else if(viewState == NMUiViewState.FAILED) 
		{
			Debug.Log("Notice view is failed.");
		} 
		else if(viewState == NMUiViewState.CLOSED) 
		{
			Debug.Log("Notice view is closed.");
		} 
		else if(viewState == NMUiViewState.REWARDED) 
		{
			Debug.Log("Rewarded.");
			ZpGlobals.Network.SendTcp_AddReward_postToSender();
		}
	}
	#endregion
	
	#region OnShowPromotionView
	private void OnShowPromotionView(NMUiViewState viewState)
	{		
		Debug.Log("[Callback] OnShowPromotionView : " + viewState);
		
		if(viewState == NMUiViewState.OPENED) 
		{
			Debug.Log("Promotion view is opened.");
		} 
		else if(viewState == NMUiViewState.FAILED) 
		{
			Debug.Log("Promotion view is failed.");
		} 
		else if(viewState == NMUiViewState.CLOSED) 
		{
			Debug.Log("Promotion view is closed.");
		} 
		else if(viewState == NMUiViewState.REWARDED) 
		{
			Debug.Log("Rewarded.");
			ZpGlobals.Network.SendTcp_AddReward_postToSender();
		}
	}
	#endregion
	
	#region OnShowAchievementView
	private void OnShowAchievementView(NMUiViewState viewState)
	{
		Debug.Log("[Callback] OnShowAchievementView : " + viewState);
		
		if(viewState == NMUiViewState.OPENED) 
		{
			Debug.Log("Achievement view is opened.");
		} 
		else if(viewState == NMUiViewState.FAILED) 
		{
			Debug.Log("Achievement view is failed.");
		} 
		else if(viewState == NMUiViewState.CLOSED) 
		{
			Debug.Log("Achievement view is closed.");
		} 
		else if(viewState == NMUiViewState.REWARDED) 
		{
			Debug.Log("Rewarded.");
			ZpGlobals.Network.SendTcp_AddReward_postToSender();
		}
	}
	#endregion
	
	#region OnShowCouponView
	private void OnShowCouponView(NMUiViewState viewState)
	{
		Debug.Log("[Callback] OnCreateCouponView : " + viewState);

		if(viewState == NMUiViewState.OPENED) 
		{
			Debug.Log("Coupon view is opened.");
		} 
		else if(viewState == NMUiViewState.FAILED) 
		{
			Debug.Log("Coupon view is failed.");
		} 
		else if(viewState == NMUiViewState.CLOSED) 
		{
			Debug.Log("Coupon view is closed.");
		} 
		else if(viewState == NMUiViewState.REWARDED) 
		{
			Debug.Log("Rewarded.");
			ZpGlobals.Network.SendTcp_AddReward_postToSender();
		}
	}
	#endregion
	
	#region OnShowCustomerSupportView
	private void OnShowCustomerSupportView(NMUiViewState viewState)
	{
		Debug.Log("[Callback] OnShowCustomerSupportView : " + viewState);
		
		if(viewState == NMUiViewState.OPENED) 
		{
			Debug.Log("CustomerSupport view is opened.");
		} 
		else if(viewState == NMUiViewState.FAILED) 
		{
			Debug.Log("CustomerSupport view is failed.");
		} 
		else if(viewState == NMUiViewState.CLOSED) 
		{
			Debug.Log("CustomerSupport view is closed.");
		} 
		else if(viewState == NMUiViewState.REWARDED) 
		{
			Debug.Log("Rewarded.");
			ZpGlobals.Network.SendTcp_AddReward_postToSender();
		}
	}
	#endregion
	
	#region OnShowGameReviewView
	private void OnShowGameReviewView(NMUiViewState viewState)
	{
		Debug.Log("[Callback] OnShowGameReviewView : " + viewState);
		
		if(viewState == NMUiViewState.OPENED)
		{
			Debug.Log("Game review view is opened.");
		} 
		else if(viewState == NMUiViewState.FAILED) 
		{
			Debug.Log("Game review view is failed.");
		} 
		else if(viewState == NMUiViewState.CLOSED) 
		{
			Debug.Log("Game review view is closed.");
		} 
		else if(viewState == NMUiViewState.REWARDED) 
		{
			Debug.Log("Rewarded.");
			ZpGlobals.Network.SendTcp_AddReward_postToSender();
		}
	}
	
	#endregion
	
	#endregion

	/// <summary>
	/// Keeps the duration at 0 for the frame the tab opens and raises it to 0.2 on the next frame.
	/// </summary>
	IEnumerator CoroutinePostPressControlTab()
	{
		m_ControlChangeDuration = 0.0f;
		yield return null;
		m_ControlChangeDuration = 0.2f;
	}

	/// <summary>
	/// Checks only the box at selectIndex and unchecks all the others. An index outside the array,
	/// such as a stored sensitivity past the last box, leaves every box unchecked.
	/// </summary>
	void SetCheckBoxIndex(UICheckbox[] checkboxArray, int selectIndex)
	{
		for(int i = 0; i < checkboxArray.Length; i++)
		{
			checkboxArray[i].isChecked = (i == selectIndex);
		}
	}

	/// <summary>
	/// The stored level is clamped to 2 because auto mode has only three description slots. For
	/// example, MostHard's level 3 gives Min(3, 2) = 2. Slot 3 is hidden, but the slots other than
	/// the chosen one are not hidden here.
	/// </summary>
	void OnRadioButtonAutoMode(bool isCheck)
	{
		if(!isCheck)	return;

		m_GameObjectManualSensitive.SetActive(false);
		
		int vSelectLevel = Mathf.Min (PlayerPrefs.GetInt("_POWER_HANDLE_LEVEL_",0), 2);
		
		NGUITools.SetActive(m_ArraySensorDesc[3].gameObject, false);
		NGUITools.SetActive(m_ArraySensorDesc[vSelectLevel].gameObject, true);
		m_ArrayLabelSensorDesc[vSelectLevel].text = ZpGlobalText.Instance.GetString("Option_Control_AutoTip");
		
		m_GameObjectAutoSensitive.SetActive(true);
		
		// This writes only the mode and physics keys. The handle level stays as it was, so
		// switching modes back and forth does not lose the chosen level.
		PlayerPrefs.SetInt("_INGAME_CONTROL_TYPE_",0);
		// Dynamic physics is 0 for auto mode and 1 for manual mode. MostHard also sets it to 1,
		// while Easy, Normal and Hard set it to 0.
		PlayerPrefs.SetInt("_USE_DYNAMIC_PHYSICS_", 0 );
		
	}

	/// <summary>
	/// Shows only description slot 3, with the manual-mode tip, and switches to the manual
	/// sensitivity group. It writes mode 1 and physics 1.
	/// </summary>
	void OnRadioButtonManualMode(bool isCheck)
	{
		if(!isCheck)	return;

		m_GameObjectAutoSensitive.SetActive(false);

		NGUITools.SetActive(m_ArraySensorDesc[0].gameObject, false);
		NGUITools.SetActive(m_ArraySensorDesc[1].gameObject, false);
		NGUITools.SetActive(m_ArraySensorDesc[2].gameObject, false);
		NGUITools.SetActive(m_ArraySensorDesc[3].gameObject, true);
		m_ArrayLabelSensorDesc[3].text = ZpGlobalText.Instance.GetString("Option_Control_NONAutoTip");
		m_GameObjectManualSensitive.SetActive(true);
		
		PlayerPrefs.SetInt("_INGAME_CONTROL_TYPE_",1);
		PlayerPrefs.SetInt("_USE_DYNAMIC_PHYSICS_", 1 );
		
	}

	/// <summary>
	/// The Easy, Normal and Hard handlers each show their own description slot and hide the other
	/// three. They write handle levels 0, 1 and 2 with physics 0, and move the auto bar to -170, 0
	/// and 170, the same stops Awake uses.
	/// </summary>
	void OnRadioButtonSensorEasy(bool isCheck)
	{
		if(!isCheck)	return;
		
		NGUITools.SetActive(m_ArraySensorDesc[0].gameObject, true);
		NGUITools.SetActive(m_ArraySensorDesc[1].gameObject, false);
		NGUITools.SetActive(m_ArraySensorDesc[2].gameObject, false);
		NGUITools.SetActive(m_ArraySensorDesc[3].gameObject, false);
		
		m_ArrayLabelSensorDesc[0].text = ZpGlobalText.Instance.GetString("Option_Control_AutoTip");
		
		PlayerPrefs.SetInt("_POWER_HANDLE_LEVEL_",0);	
		PlayerPrefs.SetInt("_USE_DYNAMIC_PHYSICS_", 0 );
		
		Vector3 vPos = m_SpriteAutoModeYellowBar.transform.localPosition;
		vPos.x = -170;
		m_SpriteAutoModeYellowBar.transform.localPosition = vPos;
		
	}

	void OnRadioButtonSensorNormal(bool isCheck)
	{
		if(!isCheck)	return;
		
		NGUITools.SetActive(m_ArraySensorDesc[0].gameObject, false);
		NGUITools.SetActive(m_ArraySensorDesc[1].gameObject, true);
		NGUITools.SetActive(m_ArraySensorDesc[2].gameObject, false);
		NGUITools.SetActive(m_ArraySensorDesc[3].gameObject, false);
		m_ArrayLabelSensorDesc[1].text = ZpGlobalText.Instance.GetString("Option_Control_AutoTip");

		PlayerPrefs.SetInt("_POWER_HANDLE_LEVEL_",1);
		PlayerPrefs.SetInt("_USE_DYNAMIC_PHYSICS_", 0 );

		Vector3 vPos = m_SpriteAutoModeYellowBar.transform.localPosition;
		vPos.x = 0;
		m_SpriteAutoModeYellowBar.transform.localPosition = vPos;
	}

	void OnRadioButtonSensorHard(bool isCheck)
	{
		if(!isCheck)	return;
		
		NGUITools.SetActive(m_ArraySensorDesc[0].gameObject, false);
		NGUITools.SetActive(m_ArraySensorDesc[1].gameObject, false);
		NGUITools.SetActive(m_ArraySensorDesc[2].gameObject, true);
		NGUITools.SetActive(m_ArraySensorDesc[3].gameObject, false);
		m_ArrayLabelSensorDesc[2].text = ZpGlobalText.Instance.GetString("Option_Control_AutoTip");

		PlayerPrefs.SetInt("_POWER_HANDLE_LEVEL_",2);
		PlayerPrefs.SetInt("_USE_DYNAMIC_PHYSICS_", 0 );

		Vector3 vPos = m_SpriteAutoModeYellowBar.transform.localPosition;
		vPos.x = 170;
		m_SpriteAutoModeYellowBar.transform.localPosition = vPos;
		
	}
	
	/// <summary>
	/// Writes level 3 with physics 1 and shows slot 3 with its own tip. It does not move the auto
	/// bar. It hides the fourth sensor label and shows all the others.
	/// </summary>
	void OnRadioButtonSensorMostHard(bool isCheck)
	{
		if(!isCheck)	return;
		
		NGUITools.SetActive(m_ArraySensorDesc[0].gameObject, false);
		NGUITools.SetActive(m_ArraySensorDesc[1].gameObject, false);
		NGUITools.SetActive(m_ArraySensorDesc[2].gameObject, false);
		NGUITools.SetActive(m_ArraySensorDesc[3].gameObject, true);
		m_ArrayLabelSensorDesc[3].text = ZpGlobalText.Instance.GetString("Option_Control_MostHardTip");

		PlayerPrefs.SetInt("_POWER_HANDLE_LEVEL_",3);
		PlayerPrefs.SetInt("_USE_DYNAMIC_PHYSICS_", 1 );

		for(int i = 0; i < m_LabelSensor.Length; i++)
		{
			if(i == 3)
			{
				NGUITools.SetActive(m_LabelSensor[i].gameObject, false);
			}
			else
			{
				NGUITools.SetActive(m_LabelSensor[i].gameObject, true);
			}
			
		}


	}

	/// <summary>
	/// OnRadioButtonSensor0 to 4 store sensitivities 0 to 4 and move the manual bar to -170, -85,
	/// 0, 85 and 170, which matches Awake's switch.
	/// </summary>
	void OnRadioButtonSensor0(bool isCheck)
	{
		if(!isCheck)	return;
		PlayerPrefs.SetInt("_INGAME_CONTROL_SENSITIVITY_",0);	

		Vector3 vPos = m_SpriteManualModeYellowBar.transform.localPosition;
		vPos.x = -170;
		m_SpriteManualModeYellowBar.transform.localPosition = vPos;
	
	}
	void OnRadioButtonSensor1(bool isCheck)
	{
		if(!isCheck)	return;
		PlayerPrefs.SetInt("_INGAME_CONTROL_SENSITIVITY_",1);

		Vector3 vPos = m_SpriteManualModeYellowBar.transform.localPosition;
		vPos.x = -85;
		m_SpriteManualModeYellowBar.transform.localPosition = vPos;
	}
	void OnRadioButtonSensor2(bool isCheck)
	{
		if(!isCheck)	return;
		PlayerPrefs.SetInt("_INGAME_CONTROL_SENSITIVITY_",2);	

		Vector3 vPos = m_SpriteManualModeYellowBar.transform.localPosition;
		vPos.x = 0;
		m_SpriteManualModeYellowBar.transform.localPosition = vPos;
	}
	void OnRadioButtonSensor3(bool isCheck)
	{
		if(!isCheck)	return;
		PlayerPrefs.SetInt("_INGAME_CONTROL_SENSITIVITY_",3);	

		Vector3 vPos = m_SpriteManualModeYellowBar.transform.localPosition;
		vPos.x = 85;
		m_SpriteManualModeYellowBar.transform.localPosition = vPos;
	}
	void OnRadioButtonSensor4(bool isCheck)
	{
		if(!isCheck)	return;
		PlayerPrefs.SetInt("_INGAME_CONTROL_SENSITIVITY_",4);
	
		Vector3 vPos = m_SpriteManualModeYellowBar.transform.localPosition;
		vPos.x = 170;
		m_SpriteManualModeYellowBar.transform.localPosition = vPos;
	}
	/// <summary>
	/// OnRadioButtonSensor5 to 10 use a second scale that starts at x = 0 and rises in steps of 34
	/// to 170. For example, 8 gives 3 × 34 = 102.
	/// </summary>
	void OnRadioButtonSensor5(bool isCheck)
	{
		if(!isCheck)	return;
		PlayerPrefs.SetInt("_INGAME_CONTROL_SENSITIVITY_",5);	

		Vector3 vPos = m_SpriteManualModeYellowBar.transform.localPosition;
		vPos.x = 0;
		m_SpriteManualModeYellowBar.transform.localPosition = vPos;
	}
	void OnRadioButtonSensor6(bool isCheck)
	{
		if(!isCheck)	return;
		PlayerPrefs.SetInt("_INGAME_CONTROL_SENSITIVITY_",6);	

		Vector3 vPos = m_SpriteManualModeYellowBar.transform.localPosition;
		vPos.x = 34;
		m_SpriteManualModeYellowBar.transform.localPosition = vPos;
	}
	void OnRadioButtonSensor7(bool isCheck)
	{
		if(!isCheck)	return;
		PlayerPrefs.SetInt("_INGAME_CONTROL_SENSITIVITY_",7);	

		Vector3 vPos = m_SpriteManualModeYellowBar.transform.localPosition;
		vPos.x = 68;
		m_SpriteManualModeYellowBar.transform.localPosition = vPos;
	}
	void OnRadioButtonSensor8(bool isCheck)
	{
		if(!isCheck)	return;
		PlayerPrefs.SetInt("_INGAME_CONTROL_SENSITIVITY_",8);	

		Vector3 vPos = m_SpriteManualModeYellowBar.transform.localPosition;
		vPos.x = 102;
		m_SpriteManualModeYellowBar.transform.localPosition = vPos;
	}
	void OnRadioButtonSensor9(bool isCheck)
	{
		if(!isCheck)	return;
		PlayerPrefs.SetInt("_INGAME_CONTROL_SENSITIVITY_",9);	

		Vector3 vPos = m_SpriteManualModeYellowBar.transform.localPosition;
		vPos.x = 136;
		m_SpriteManualModeYellowBar.transform.localPosition = vPos;
	}
	void OnRadioButtonSensor10(bool isCheck)
	{
		if(!isCheck)	return;
		PlayerPrefs.SetInt("_INGAME_CONTROL_SENSITIVITY_",10);	

		Vector3 vPos = m_SpriteManualModeYellowBar.transform.localPosition;
		vPos.x = 170;
		m_SpriteManualModeYellowBar.transform.localPosition = vPos;
	}
	/// <summary>
	/// UI type 0 and 1 are the two on-screen control layouts. Their labels are the trailing
	/// comments.
	/// </summary>
	void OnRadioButtonUITypeA(bool isCheck)
	{
		if(!isCheck)	return;
		PlayerPrefs.SetInt("_INGAME_UI_CONTROL_TYPE_",0);	//	ZPBOOST
	}

	void OnRadioButtonUITypeB(bool isCheck)
	{
		if(!isCheck)	return;
		PlayerPrefs.SetInt("_INGAME_UI_CONTROL_TYPE_",1);	// Orignal
	}

	/// <summary>
	/// Hand preference: 0 is left and 1 is right. PressButton_ControlTab defaults to 1 when the key
	/// is missing.
	/// </summary>
	void OnRadioButtonHanderL(bool isCheck)
	{
		if(!isCheck)	return;
		PlayerPrefs.SetInt("_INGAME_UI_CONTROL_HANDER_",0);	// L
	}

	void OnRadioButtonHanderR(bool isCheck)
	{
		if(!isCheck)	return;
		PlayerPrefs.SetInt("_INGAME_UI_CONTROL_HANDER_",1);	// R
	}

	/// <summary>
	/// The sprite's x scale becomes the label width plus twice the horizontal distance between the
	/// two centres. Example: a width of 100, label x of 30 and sprite x of 10 give 100 + 2 × 20 =
	/// 140.
	/// </summary>
	void ResizeSpriteWidth(UISprite sprite, UILabel label)
	{
		Vector2 scale = sprite.transform.localScale;
		scale.x = GetLabelWidthSize(label) + (System.Math.Abs(label.transform.localPosition.x - sprite.transform.localPosition.x) * 2f);
		sprite.transform.localScale = scale;
	}

	/// <summary>
	/// The label's width is its relative size scaled by its transform's x scale.
	/// </summary>
	float GetLabelWidthSize(UILabel label)
	{
		Vector2 relativeSize = label.relativeSize;
		int fontSize = label.font.size;
		float width = relativeSize.x * label.transform.localScale.x;
		
		return width;
	}
	
	/// <summary>
	/// Raises m_IsWaitChangeState for 0.5 seconds of scaled time.
	/// </summary>
	IEnumerator CoroutineChangeOptionTimer()
	{
		m_IsWaitChangeState = true;
		yield return new WaitForSeconds(0.5f);
		m_IsWaitChangeState = false;
	}

	#region kakao logout

	/// <summary>
	/// Starts a 2-second waiting circle and then disconnects the platform channel. When the network
	/// is not in use, vConn is true and the disconnect goes ahead without a TCP connection.
	/// </summary>
	void LogoutConfirm()
	{
		if(!ZpGlobals.GlobalGUIIsNull())
		{
			ZpGlobals.GlobalGUI.StartWaitingCircle (C2SPacketEnum.CMD_NONE, 2f);
		}
		
		// If the TCP connection cannot be made, the method returns without disconnecting, and the
		// waiting circle started above is left to its own 2-second timer (offline none is needed).
		bool vConn = !ZpGlobals.UsingNetwork || ZpGlobals.Network.ConnectTCP();
		if(vConn == false)
		{
			return;
		}

		// The callback stops the waiting circle first. Either branch then opens a message dialog,
		// but only the success branch passes "LogoutResult", so a failure never leaves the scene.
		NMSession.GetInstance().DisconnectFromChannel(NMChannel.Kakao, result => 
		{
			
				//DisconnectFromKAKAO 결과.
				Debug.Log("[Callback] OnDisconnectFromKAKAO : " + result);
			
				if(!ZpGlobals.GlobalGUIIsNull())
				{
					ZpGlobals.GlobalGUI.StopWaitingCircle(C2SPacketEnum.CMD_NONE);
				}
			
				// In a GUEST build, the session is reset and the success dialog is shown even if
				// the disconnect result is not a success.
				if(result.IsSuccess() || ZpConst.GUEST) 
				{
					Debug.Log("DisconnectFromKAKAO OK.");
					NMSession.GetInstance().ResetSession();

					ZpGlobals.GlobalGUI.CreateDialog(
						ZpGlobalGUI.DialogType.MessageBox,
						"LogoutResult",
						"LogoutResult",
						ZpGlobalText.Instance.GetString("Logout_Success"));
				}
				else 
				{
					Debug.Log("DisconnectFromKAKAO Failed.");
					ZpGlobals.GlobalGUI.CreateDialog(
						ZpGlobalGUI.DialogType.MessageBox,
						string.Empty,
						string.Empty,
						ZpGlobalText.Instance.GetString("Logout_Failed"),
						ZpGlobalText.Instance.GetString("Logout_Failed_Title"));
				}
			
			
		});
	}


	//로그아웃 클릭후 최종 결과 수신
	void LogoutResult()
	{	
		//LoginSetting
		ZpConst.LogOutInitData();
		
		// Unity defers Destroy until the end of the frame, so the next line still runs and the
		// title scene loads.
		Destroy(this.gameObject);
		ZpGlobals.SceneM.EnterScene(ZpSceneManager.RMScene.TITLE);
	}

	#endregion

	/// <summary>
	/// Sends the withdrawal request only when the network is in use. The server's answer arrives
	/// later as the NET_ACCOUNT_WITHDRAWAL event. With the network off, nothing more happens.
	/// </summary>
	void UnregisterConfirm()
	{
		//전체탈퇴클릭...서버로 보냄 (only when the network is in use)
		if (ZpGlobals.UsingNetwork)
			ZpGlobals.Network.SendTCP_Account_Withdrawal(ZpGlobals.PlayerM.GetUserUID(), ZpGlobals.PlayerM.SocialUser.m_UserInfo.GetUserPlatformID);
		
		//전체 탈퇴 클릭후 결과 대기 필요..
	}
	
	/// <summary>
	/// Both branches stop the waiting circle keyed by the withdrawal packet. Only a true server
	/// result goes on to the platform unregister, and only that call's success opens the
	/// "UnregisterResult" dialog.
	/// </summary>
	void NET_ACCOUNT_WITHDRAWAL(bool bResult)
	{
		if (bResult)
		{
			NMKakao.Unregister(result => {
				Debug.Log("[Callback] OnUnregister : " + result);
				
				if(!ZpGlobals.GlobalGUIIsNull())
				{
					ZpGlobals.GlobalGUI.StopWaitingCircle(C2SPacketEnum.CMD_PacketCSRqWithdrawalAccount);
				}
				
				if(result.IsSuccess()) 
				{
					Debug.Log("Unregister OK.");
					NMSession.GetInstance().ResetSession();
					ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox,
					                                 "UnregisterResult",
					                                 "UnregisterResult",
					                                 ZpGlobalText.Instance.GetString("Unregister_Success"));
				} 
				else 
				{
					Debug.Log("Unregister Failed.");
					ZpGlobals.GlobalGUI.CreateDialog(
						ZpGlobalGUI.DialogType.MessageBox,
						string.Empty,
						string.Empty,
						ZpGlobalText.Instance.GetString("Unregister_Failed"));
				}
			});
		}
		else
		{
			if(!ZpGlobals.GlobalGUIIsNull())
			{
				ZpGlobals.GlobalGUI.StopWaitingCircle(C2SPacketEnum.CMD_PacketCSRqWithdrawalAccount);
			}
			
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox,
			                                 ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None,
			                                 ZpGlobalText.Instance.GetString("Unregister_Failed"),
			                                 string.Empty,
			                                 string.Empty);
		}
	}

	/// <summary>
	/// Syncs a server-side option flag into the local setting and its checkbox. A value is written
	/// only when it differs from the current one. For example, PUSH ON with _isEnable false becomes
	/// OFF and unchecked, while PUSH ON with true changes nothing. Flower and any flag not listed
	/// are ignored.
	/// </summary>
	void NET_OPTION_CHANGE_FLAG(int _optionFlag, bool _isEnable)
	{			
		switch((AldaRo.GameOption)_optionFlag)
		{
		case AldaRo.GameOption.Flower:
			break;
			
		case AldaRo.GameOption.MsgAlarm:		// 할일알림 > 카카오 게임로그 알림(PUSH)
			
			if(ZpSingleton<ZpSettingManager>.instance.PUSH == Setting.ON)
			{
				if(_isEnable == false)
				{
					ZpSingleton<ZpSettingManager>.instance.PUSH = Setting.OFF;
					m_Option_Game.m_Push.isChecked = _isEnable;
				}
			}
			else if(ZpSingleton<ZpSettingManager>.instance.PUSH == Setting.OFF)
			{
				if(_isEnable == true)
				{
					ZpSingleton<ZpSettingManager>.instance.PUSH = Setting.ON;
					m_Option_Game.m_Push.isChecked = _isEnable;;
				}
			}
			
			break;
			
		case AldaRo.GameOption.ViewPicture:		// 프로필 사진보기.((WHO'S CALLING)) > 내용 : 사용자 프로필 이미지 보기 사용 유무
			
			if(ZpSingleton<ZpSettingManager>.instance.PROFILEIMGAE == Setting.ON)
			{
				if(_isEnable == false)
				{
					ZpSingleton<ZpSettingManager>.instance.PROFILEIMGAE = Setting.OFF;
					m_Option_Game.m_ProfileImage.isChecked = _isEnable;
				}
			}
			else if(ZpSingleton<ZpSettingManager>.instance.PROFILEIMGAE == Setting.OFF)
			{
				if(_isEnable == true)
				{
					ZpSingleton<ZpSettingManager>.instance.PROFILEIMGAE = Setting.ON;
					m_Option_Game.m_ProfileImage.isChecked = _isEnable;
				}
			}
			
			break;
			
		case AldaRo.GameOption.KakaoMsg:		// 카카오톡 메세지 허용. ((카카오톡)) > 내용 : 사용자 카카오톡 메시지를 수신할지의 여부.
			
			if(ZpSingleton<ZpSettingManager>.instance.RECEIVEMESSAGE == Setting.ON)
			{
				if(_isEnable == false)
				{
					ZpSingleton<ZpSettingManager>.instance.RECEIVEMESSAGE = Setting.OFF;
					m_Option_Game.m_ReceiveMessage.isChecked = _isEnable;
				}
			}
			else if(ZpSingleton<ZpSettingManager>.instance.RECEIVEMESSAGE == Setting.OFF)
			{
				if(_isEnable == true)
				{
					ZpSingleton<ZpSettingManager>.instance.RECEIVEMESSAGE = Setting.ON;
					m_Option_Game.m_ReceiveMessage.isChecked = _isEnable;
				}
			}
			
			// Logs the player's flag next to the updated local setting so the two can be compared.
			ZpLog.Normal( ZpLog.E_Category.Kakao, "[[ Kakao receive message ]] : " + ZpGlobals.PlayerM.isReceiveMessageKaKaoOption.ToString() );
			ZpLog.Normal( ZpLog.E_Category.Kakao, "[[ Change result kakao receive message setting ]] : " + ZpSingleton<ZpSettingManager>.instance.RECEIVEMESSAGE.ToString() );
			
			break;
			
		}
		
	}
	
	/// <summary>
	/// Runs the same steps as LogoutResult: it resets login data, destroys the window and loads the
	/// title scene after a successful unregister.
	/// </summary>
	void UnregisterResult()
	{	
		//LoginSetting
		ZpConst.LogOutInitData();
		
		Destroy(this.gameObject);
		ZpGlobals.SceneM.EnterScene(ZpSceneManager.RMScene.TITLE);
	}
}

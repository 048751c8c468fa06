/*
 * Drives the in-race heads-up display: Awake subscribes to string-keyed ZpNotificationCenter
 * notifications and ZpEventListener events, and the handlers route each value to the left panel,
 * one of two right panels, a navigation widget, the item buttons, or the race-end animations.
 * Which right panel and navigation widget receive updates depends on the touch-screen and
 * left-hand flags of ZpGameGlobals.m_ScriptGM, and in Awake also on a stored control type. Update
 * advances a small lap-banner state machine, refreshes the missile crosshair and starts the career
 * condition-info coroutine when messages are queued. Career timers, blinking messages and result
 * screens run as coroutines started and stopped by their method names, so those names and the
 * strings passed to StartCoroutine and StopCoroutine must stay identical.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class ZpGUI_RacingItem : MonoBehaviour
{
	/// <summary>
	/// Signature of the per-frame lap banner updater; Start assigns it only in races that show
	/// laps, and Update calls it only when it is not null.
	/// </summary>
	private delegate void CallUpdateLapCountMessage();

	/// <summary>
	/// Prefab names appended to the zpPrefabLoadUtil paths when a result screen or the career
	/// message box is created on demand.
	/// </summary>
	private const string m_ResultPrefabName = "prefabRaceResult";

	private const string m_CareerResultPrefabName = "prefabCareerModeResult";

	private const string m_CareerGrandPrixResultPrefabName = "prefabCareerGrandPrixModeResult";

	private const string m_CareerMessagePrefabName = "prefabCareermodeMessage";

	public GameObject m_LeftPanel;

	public GameObject m_RightPanel;

	/// <summary>
	/// Alternate right panel; Awake deactivates whichever of m_RightPanel and m_RightPanelNew the
	/// stored control type does not use.
	/// </summary>
	public GameObject m_RightPanelNew;

	public GameObject m_LapMessage;

	public GameObject m_AutoDriveMessage;

	public GameObject m_PuzzleGetMessage;

	public GameObject m_PlusBooster;

	public GameObject m_RaceResult;

	public GameObject m_RaceCareerResult;

	public GameObject m_RaceResultRoot;

	public Animation m_AnimGoal;

	public Animation m_AnimGoal1st;

	public Animation m_AnimRaceOver;

	public GameObject m_WinnerEffect;

	public GameObject m_WinnerEffectOneShot;

	public GameObject m_RetireMessage;

	public ZpGUICrossHairs m_CrossHairs;

	public GameObject m_CareerConditionInfo;

	public GameObject m_CareerCountTime;

	private GameObject m_CareerMessage;

	private UISprite m_SpriteLapMessage;

	private UISprite m_SpriteAutoDriveMessage;

	private ZpGUILeftPanel m_LeftPanelScript;

	private ZpGUIRightPanel m_RightPanelScript;

	private ZpGUIRightPanel m_RightPanelScriptNew;

	private UISprite m_SpriteAutoDrive;

	/// <summary>
	/// Set by OnShowRaceOver; the blink and puzzle coroutines read it and, while it is set, only
	/// hide their messages instead of fading them.
	/// </summary>
	private bool m_bRaceOver;

	/// <summary>
	/// Current alpha of the auto-drive message, ramped between 0 and the blink time by
	/// CoroutinBlinkMessage; it is a field, so a restarted blink continues from the last value.
	/// </summary>
	private float m_fAutoDriveMessageShowTime;

	/// <summary>
	/// Current alpha of the puzzle message, ramped up to the blink time and back to 0 by
	/// CoroutinShowPuzzleGetMessage, which resets it to 0 at the end of a pass.
	/// </summary>
	private float m_fPuzzleNotificationShowTime;

	private UISprite m_SpritePuzzleNotification;

	private UILabel m_LabelPuzzleNotification;

	/// <summary>
	/// cur_pos and target are the banner's eased x position and its goal in states 1 to 3; in state
	/// 10 target is used as the y position instead.
	/// </summary>
	private float cur_pos;

	private float target;

	private float targetAlpha;

	private float startTime;

	/// <summary>
	/// Lap banner state read by UpdateLapCountMessage: 0 idle, 1 slide in, 2 hold, 3 slide out, 10
	/// move down while fading in, 11 hold then park off screen.
	/// </summary>
	private int state;

	/// <summary>
	/// Sprite names picked by the lap display methods: index 0 for DoDisplay1Lap, 1 for
	/// DoDisplay2Lap and 2 for DoDisplayFinalLap.
	/// </summary>
	public string[] m_ArrayTextureLap = new string[5]
	{
		"lap1",
		"lap2",
		"finallap",
		"Goal",
		"Goal_1st"
	};

	/// <summary>
	/// Starts true, and OnShowUI and OnHideUI each act only when this flag changes, so repeated
	/// show or hide notifications do nothing.
	/// </summary>
	private bool m_IsHidedUI = true;

	public Camera m_CameraReset;

	public UISprite spr_Reset;

	public UISprite spr_Reset_Text;

	public UISprite spr_ResetTitle;

	public GameObject m_ResetAni;

	public GameObject m_StartCount;

	public string m_StartCountStart;

	public string m_StartCountEnd;

	/// <summary>
	/// Countdown clips indexed by the remaining count in CountDown; m_StartCountStart is played by
	/// OnShowCountDown and m_StartCountEnd after the count reaches 0.
	/// </summary>
	public string[] m_ArrayStartCountAnimation;

	/// <summary>
	/// Default colour of the career timer label; both timer coroutines switch to the career
	/// manager's failed colour at 5 seconds or less.
	/// </summary>
	private readonly Color m_CareerModeTimeColor = new Color(0f, 0.7294118f, 1f);

	private ZpItemButton m_ScriptItemButton;

	public GameObject[] m_ObjectItemButton;

	public ZpItemButtonConsume m_ButtonConsumeFirst;

	public ZpGUIWarning m_Warning;

	public ZpNavigation Navigation;

	public ZpNavigation NavigationLeft;

	public ZpNavigation NavigationRight;

	/// <summary>
	/// Pending career condition messages, each paired with its output flag (true for a timed hold
	/// and fade, false for blinking). Created on the first enqueue; Update starts the display
	/// coroutine whenever it holds items and none is running.
	/// </summary>
	private Queue<KeyValuePair<bool, string>> m_ConditionInfoTextList;

	/// <summary>
	/// True while CoroutineShowCareerConditionInfo runs, which keeps Update from starting another
	/// copy on every frame.
	/// </summary>
	private bool m_bShowConditionInfo;

	/// <summary>
	/// Horizontal distance that puts the lap banner off screen; Start computes it and the slide-out
	/// subtracts it from the target.
	/// </summary>
	private float m_fRapMessageGap;

	private CallUpdateLapCountMessage m_UpdateLapCountMessage;

	private void Awake()
	{
        // Both right panel scripts are cached so later handlers can choose either one by the
        // touch-screen flag.
        m_LeftPanelScript = m_LeftPanel.GetComponent<ZpGUILeftPanel>();
        m_RightPanelScript = m_RightPanel.GetComponent<ZpGUIRightPanel>();
        m_RightPanelScriptNew = m_RightPanelNew.GetComponent<ZpGUIRightPanel>();
        // Control type 1, the default when nothing is stored, keeps the original right panel; 0
        // switches to the new one and deactivates the original. Any other stored value leaves both
        // panels active and m_RightPanelScript on m_RightPanel.
        if (PlayerPrefs.GetInt("_INGAME_UI_CONTROL_TYPE_", 1) == 1)
        {
            m_RightPanelNew.gameObject.SetActive(false);
            m_RightPanelScript = m_RightPanel.GetComponent<ZpGUIRightPanel>();
        }
        else if (PlayerPrefs.GetInt("_INGAME_UI_CONTROL_TYPE_", 1) == 0)
        {
            m_RightPanel.gameObject.SetActive(false);
            m_RightPanelScript = m_RightPanelNew.GetComponent<ZpGUIRightPanel>();
        }
        // Each key subscribed in this method has a matching RemoveObserver call in OnDestroy.
        ZpNotificationCenter.instance.AddObserver(this, OnVehicleNoti, "VEHICLE_NOTIFICATION");
		ZpNotificationCenter.instance.AddObserver(this, OnNumOfPlayer, "UI_SET_NUM_OF_PLAYER");
		ZpNotificationCenter.instance.AddObserver(this, OnSetSpeed, "UI_SET_SPEED");
		// Lap notifications are subscribed only outside sudden-death career races; in sudden death
		// the lap slot instead shows the condition check time, formatted by StringTime, on a
		// background sprite chosen by the control type.
		if (!ZpCareerManager.IsCareerModeGame() || !ZpSingleton<ZpCareerManager>.instance.IsContainCondition(ConditionType.TIME_LIMITED_SUDDENDEATH))
		{
			ZpNotificationCenter.instance.AddObserver(this, OnNumOfLaps, "UI_SET_NUM_OF_LAPS");
			ZpNotificationCenter.instance.AddObserver(this, OnCurLap, "UI_SET_CUR_LAP");
		}
		else if (PlayerPrefs.GetInt("_INGAME_UI_CONTROL_TYPE_", 1) == 1)
        {
            m_RightPanelScript.SetSuddenDeathTime(StringTime(ZpSingleton<ZpCareerManager>.instance.GetConditionCheckTime()));
            m_RightPanelScript.SpriteInstrument.spriteName = "Bg_Info_SuddenDeath";
        }
        else if (PlayerPrefs.GetInt("_INGAME_UI_CONTROL_TYPE_", 1) == 0)
        {
            m_RightPanelScriptNew.SetSuddenDeathTime(StringTime(ZpSingleton<ZpCareerManager>.instance.GetConditionCheckTime()));
            m_RightPanelScriptNew.SpriteInstrument.spriteName = "New_Bg_Info_SuddenDeath";
            // Sets the new panel's lap label x scale to 40 for the sudden-death time text.
            Vector3 localScale = m_RightPanelScriptNew.LapLable.transform.localScale;
            localScale.x = 40f;
            m_RightPanelScriptNew.LapLable.transform.localScale = localScale;
        }
        ZpNotificationCenter.instance.AddObserver(this, OnShowCurLap, "UI_SHOW_CUR_LAP");
		ZpNotificationCenter.instance.AddObserver(this, OnCurLapTime, "UI_SET_CUR_LAPTIME");
		ZpNotificationCenter.instance.AddObserver(this, OnBestLapTime, "UI_SET_BEST_LAPTIME");
		ZpNotificationCenter.instance.AddObserver(this, OnSetTime, "UI_SET_TIME");
		ZpNotificationCenter.instance.AddObserver(this, OnCurRank, "UI_SET_CUR_RANK");
		ZpNotificationCenter.instance.AddObserver(this, OnCount, "UI_SET_COUNT");
		ZpNotificationCenter.instance.AddObserver(this, OnFinalTime, "UI_SET_FINAL_TIME");
		ZpNotificationCenter.instance.AddObserver(this, OnShowRaceOver, "UI_SHOW_RACEOVER");
		ZpNotificationCenter.instance.AddObserver(this, OnShowGoal, "UI_SHOW_GOAL");
		ZpNotificationCenter.instance.AddObserver(this, OnShowWinner, "UI_SHOW_WINNER");
		ZpNotificationCenter.instance.AddObserver(this, OnFillGauge, "FILL_GAUGE");
		ZpNotificationCenter.instance.AddObserver(this, OnFillBoosterGauge, "FILL_BOOSTERGAUGE");
		ZpNotificationCenter.instance.AddObserver(this, OnSetGauge, "SET_GAUGE");
		ZpNotificationCenter.instance.AddObserver(this, OnSetGaugeTemp, "SET_GAUGETEMP");
		ZpNotificationCenter.instance.AddObserver(this, OnSetGauge, "SET_BOOSTLEVELICON");
		ZpNotificationCenter.instance.AddObserver(this, OnDisplayResetFadein, "DISPLAYRESETFADEIN");
		ZpNotificationCenter.instance.AddObserver(this, OnDisplayResetFadeinReverse, "DISPLAYRESETFADEINREVERSE");
		ZpNotificationCenter.instance.AddObserver(this, OnShowAdrenalineEffect, "SHOWADRENALINEEFFECT");
		ZpNotificationCenter.instance.AddObserver(this, OnHideBackAlertIcon, "HIDEBACKALERTICON");
		ZpNotificationCenter.instance.AddObserver(this, OnShowBackAlertIcon, "SHOWBACKALERTICON");
		ZpNotificationCenter.instance.AddObserver(this, OnSetRank, "SET_RANK");
		ZpNotificationCenter.instance.AddObserver(this, OnSetRankTeam, "SET_RANKTEAM");
		ZpNotificationCenter.instance.AddObserver(this, OnSetRetireCount, "UI_SET_RETIRECOUNT");
		ZpNotificationCenter.instance.AddObserver(this, OnShowUI, "UI_SHOW");
		ZpNotificationCenter.instance.AddObserver(this, OnHideUI, "UI_HIDE");
		ZpNotificationCenter.instance.AddObserver(this, OnShowResult, "UI_SHOW_RESULT");
		ZpNotificationCenter.instance.AddObserver(this, OnUseItem, "USED_ITEM");
		ZpNotificationCenter.instance.AddObserver(this, OnShowCountDown, "UI_SHOW_COUNTDOWN");
		ZpNotificationCenter.instance.AddObserver(this, OnShowAutoDriveMessage, "UI_SHOW_AUTO_DRIVE");
		ZpNotificationCenter.instance.AddObserver(this, OnHideAutoDriveMessage, "UI_HIDE_AUTO_DRIVE");
		ZpNotificationCenter.instance.AddObserver(this, OnShowPuzzleNotification, "UI_SHOW_PUZZLE_NOTIFICATION");
		ZpNotificationCenter.instance.AddObserver(this, OnShowPlusBooster, "UI_SHOW_PLUSBOOSTER");
		// The EVENT_ methods of this class carry the same names as these event strings.
		ZpEventListener.AddListener("EVENT_UI_USE_CONSUME_FIRST", this);
		ZpEventListener.AddListener("EVENT_UI_USE_CONSUME_FIRST_BANANA", this);
		ZpEventListener.AddListener("EVENT_UI_SET_CONSUME_FIRST", this);
		ZpEventListener.AddListener("EVENT_UI_WARNING", this);
		ZpEventListener.AddListener("EVENT_UI_CAREER_CONDITIONINFO", this);
		ZpEventListener.AddListener("EVENT_UI_CAREER_CONDITIONINFO_MESSAGE", this);
		ZpEventListener.AddListener("EVENT_UI_CAREER_SUDDENDEATH_TIMECOUNT", this);
		ZpEventListener.AddListener("EVENT_UI_CAREER_TIMECOUNT", this);
		ZpEventListener.AddListener("EVENT_UI_CAREER_CONDITIONINFO_HIDE", this);
		ZpEventListener.AddListener("EVENT_CAREER_SET_CONDITION_GUIDE_TARGET", this);
		// m_IsHidedUI is still true here, so this call returns without touching any widget.
		OnHideUI(null);
		// The condition info label and background start disabled; CoroutineShowCareerConditionInfo
		// enables them when it shows a message.
		UILabel componentInChildren = m_CareerConditionInfo.GetComponentInChildren<UILabel>();
		if (componentInChildren != null)
		{
			componentInChildren.enabled = false;
		}
		UISprite componentInChildren2 = m_CareerConditionInfo.GetComponentInChildren<UISprite>();
		if (componentInChildren2 != null)
		{
			componentInChildren2.enabled = false;
		}
		SetResetSprite(istrue: false);
		NGUITools.SetActiveSelf(m_CareerCountTime, state: false);
		// Touch-screen play uses the left or right navigation widget by handedness, otherwise the
		// central one; the two unused widgets are deactivated and the chosen one starts hidden.
		if ((bool)ZpGameGlobals.m_ScriptGM && ZpGameGlobals.m_ScriptGM.m_bUsingTouchScreenA)
		{
			if (ZpGameGlobals.m_ScriptGM.m_bUsingLeftHand)
			{
				Navigation.gameObject.SetActive(value: false);
				NavigationRight.gameObject.SetActive(value: false);
				NavigationLeft.Show(false);
			}
			else
			{
				Navigation.gameObject.SetActive(value: false);
				NavigationLeft.gameObject.SetActive(value: false);
				NavigationRight.Show(false);
			}
		}
		else
		{
			NavigationLeft.gameObject.SetActive(value: false);
			NavigationRight.gameObject.SetActive(value: false);
			Navigation.Show(false);
		}
	}

	/// <summary>
	/// Removes the observers registered in Awake key by key and drops all of this object's event
	/// listeners in one call.
	/// </summary>
	private void OnDestroy()
	{
		ZpNotificationCenter.instance.RemoveObserver(this, "VEHICLE_NOTIFICATION");
		ZpNotificationCenter.instance.RemoveObserver(this, "UI_SET_NUM_OF_PLAYER");
		ZpNotificationCenter.instance.RemoveObserver(this, "UI_SET_NUM_OF_LAPS");
		ZpNotificationCenter.instance.RemoveObserver(this, "UI_SET_SPEED");
		ZpNotificationCenter.instance.RemoveObserver(this, "UI_SET_CUR_LAP");
		ZpNotificationCenter.instance.RemoveObserver(this, "UI_SHOW_CUR_LAP");
		ZpNotificationCenter.instance.RemoveObserver(this, "UI_SET_CUR_LAPTIME");
		ZpNotificationCenter.instance.RemoveObserver(this, "UI_SET_BEST_LAPTIME");
		ZpNotificationCenter.instance.RemoveObserver(this, "UI_SET_TIME");
		ZpNotificationCenter.instance.RemoveObserver(this, "UI_SET_CUR_RANK");
		ZpNotificationCenter.instance.RemoveObserver(this, "UI_SET_COUNT");
		ZpNotificationCenter.instance.RemoveObserver(this, "UI_SET_FINAL_TIME");
		ZpNotificationCenter.instance.RemoveObserver(this, "UI_SHOW_RACEOVER");
		ZpNotificationCenter.instance.RemoveObserver(this, "UI_SHOW_GOAL");
		ZpNotificationCenter.instance.RemoveObserver(this, "UI_SHOW_WINNER");
		ZpNotificationCenter.instance.RemoveObserver(this, "FILL_GAUGE");
		ZpNotificationCenter.instance.RemoveObserver(this, "FILL_BOOSTERGAUGE");
		ZpNotificationCenter.instance.RemoveObserver(this, "SET_GAUGE");
		ZpNotificationCenter.instance.RemoveObserver(this, "SET_GAUGETEMP");
		ZpNotificationCenter.instance.RemoveObserver(this, "SET_BOOSTLEVELICON");
		ZpNotificationCenter.instance.RemoveObserver(this, "DISPLAYRESETFADEIN");
		ZpNotificationCenter.instance.RemoveObserver(this, "DISPLAYRESETFADEINREVERSE");
		ZpNotificationCenter.instance.RemoveObserver(this, "SHOWADRENALINEEFFECT");
		ZpNotificationCenter.instance.RemoveObserver(this, "HIDEBACKALERTICON");
		ZpNotificationCenter.instance.RemoveObserver(this, "SHOWBACKALERTICON");
		ZpNotificationCenter.instance.RemoveObserver(this, "SET_RANK");
		ZpNotificationCenter.instance.RemoveObserver(this, "SET_RANKTEAM");
		ZpNotificationCenter.instance.RemoveObserver(this, "UI_SET_RETIRECOUNT");
		ZpNotificationCenter.instance.RemoveObserver(this, "UI_SHOW");
		ZpNotificationCenter.instance.RemoveObserver(this, "UI_HIDE");
		ZpNotificationCenter.instance.RemoveObserver(this, "UI_SHOW_RESULT");
		ZpNotificationCenter.instance.RemoveObserver(this, "USED_ITEM");
		ZpNotificationCenter.instance.RemoveObserver(this, "USED_CONSUME_ITEM_FIRST");
		ZpNotificationCenter.instance.RemoveObserver(this, "USED_CONSUME_ITEM_SECOND");
		ZpNotificationCenter.instance.RemoveObserver(this, "UI_SHOW_COUNTDOWN");
		ZpNotificationCenter.instance.RemoveObserver(this, "UI_SHOW_AUTO_DRIVE");
		ZpNotificationCenter.instance.RemoveObserver(this, "UI_HIDE_AUTO_DRIVE");
		ZpNotificationCenter.instance.RemoveObserver(this, "UI_SHOW_PUZZLE_NOTIFICATION");
		ZpNotificationCenter.instance.RemoveObserver(this, "UI_SHOW_PLUSBOOSTER");
		ZpEventListener.RemoveListener(this);
	}

	private void Start()
	{
		state = 0;
		// Uses the larger of the screen width and ZpConst.SCREEN_WIDTH. Example: if that width is
		// 1280 and the banner x scale is 260, the gap is 640 + 130 + 500 = 1270.
		float screenWidth = (((float)Screen.width < ZpConst.SCREEN_WIDTH) ? ZpConst.SCREEN_WIDTH : ((float)Screen.width));
		m_fRapMessageGap = screenWidth / 2f + m_LapMessage.transform.localScale.x / 2f + 500f;
		m_LapMessage.transform.localPosition = new Vector3(m_fRapMessageGap, 0f, 0f);
		m_SpriteLapMessage = m_LapMessage.GetComponent<UISprite>();
		SetScale(m_SpriteLapMessage);
		m_AutoDriveMessage.transform.localPosition = new Vector3(0f, 0f, 0f);
		m_SpriteAutoDriveMessage = m_AutoDriveMessage.GetComponent<UISprite>();
		SetScale(m_SpriteAutoDriveMessage);
		m_SpriteAutoDriveMessage.gameObject.SetActive(value: false);
		m_SpritePuzzleNotification = m_PuzzleGetMessage.GetComponentInChildren<UISprite>();
		m_LabelPuzzleNotification = m_PuzzleGetMessage.GetComponentInChildren<UILabel>();
		m_PuzzleGetMessage.gameObject.SetActive(value: false);
		// Parks the plus-booster sprite two screen widths to the left while it is inactive.
		m_PlusBooster.transform.localPosition = new Vector3((float)Screen.width * -2f, m_PlusBooster.transform.localPosition.y, 0f);
		m_CameraReset.enabled = false;
		ZpUtility.EnableRendererRecursive(m_StartCount, false);
		m_AnimRaceOver.gameObject.SetActive(value: false);
		m_AnimGoal.gameObject.SetActive(value: false);
		m_AnimGoal1st.gameObject.SetActive(value: false);
		m_WinnerEffect.SetActive(value: false);
		m_WinnerEffectOneShot.SetActive(value: false);
		m_PlusBooster.SetActive(value: false);
		// In sudden-death career races m_UpdateLapCountMessage stays null, so Update never runs
		// the banner state machine.
		if (!ZpCareerManager.IsCareerModeGame() || !ZpSingleton<ZpCareerManager>.instance.IsContainCondition(ConditionType.TIME_LIMITED_SUDDENDEATH))
		{
			m_UpdateLapCountMessage = UpdateLapCountMessage;
		}
	}

	private void Update()
	{
		if (m_UpdateLapCountMessage != null)
		{
			m_UpdateLapCountMessage();
		}
		UpdateCrossHair();
		// Starts the condition display only when nothing is showing and messages wait; the
		// coroutine sets m_bShowConditionInfo on its first step, so this check does not start it
		// twice.
		if (!m_bShowConditionInfo && m_ConditionInfoTextList != null && m_ConditionInfoTextList.Count > 0)
		{
			StartCoroutine("CoroutineShowCareerConditionInfo", m_CareerConditionInfo);
		}
	}

	/// <summary>
	/// Advances the lap banner by one frame. The banner eases by a fraction of the remaining
	/// distance each frame rather than by time, so its speed follows the frame rate.
	/// </summary>
	private void UpdateLapCountMessage()
	{
		if (state == 1)
		{
			// Example: from cur_pos 700 toward target 0 the frames give about 467, 311, 207, 138,
			// 92 and so on, dropping below 5 on the thirteenth frame.
			cur_pos += (target - cur_pos) / 3f;
			m_LapMessage.transform.localPosition = new Vector3(cur_pos, 90f, 0f);
			if (cur_pos < 5f)
			{
				// target was 0, so it becomes -m_fRapMessageGap, a point off screen to the left,
				// and the hold timer starts.
				target -= m_fRapMessageGap;
				state = 2;
				startTime = Time.time;
			}
		}
		else if (state == 2)
		{
			float elapsed = Time.time - startTime;
			if (elapsed > 0.7f)
			{
				state = 3;
			}
		}
		else if (state == 3)
		{
			cur_pos += (target - cur_pos) / 10f;
			m_LapMessage.transform.localPosition = new Vector3(cur_pos, 90f, 0f);
			// The banner returns to idle only after cur_pos passes -1240, so the exit target must
			// lie beyond that value.
			if (cur_pos < -1240f)
			{
				state = 0;
			}
		}
		else if (state == 10)
		{
			// Steps scale with Time.deltaTime: 200 units of y and 3 units of alpha per second, so
			// a fade from alpha 0 takes about a third of a second.
			float moveStep = Time.deltaTime * 200f;
			float alphaStep = Time.deltaTime * 3f;
			target -= moveStep;
			targetAlpha += alphaStep;
			// y is clamped at 0, so the banner stops there while the fade finishes.
			if (target < 0f)
			{
				target = 0f;
			}
			if (targetAlpha >= 1f)
			{
				startTime = Time.time;
				state = 11;
				ReSetCurColor(1f);
			}
			else
			{
				m_LapMessage.transform.localPosition = new Vector3(0f, target, 0f);
				ReSetCurColor(targetAlpha);
			}
		}
		else if (state == 11)
		{
			// After a 1.5 second hold the banner is parked at the off-screen gap and the machine
			// goes idle.
			float elapsed = Time.time - startTime;
			if (elapsed > 1.5f)
			{
				state = 0;
				m_LapMessage.transform.localPosition = new Vector3(m_fRapMessageGap, 90f, 0f);
			}
		}
	}

	/// <summary>
	/// Gives the crosshair the local vehicle's missile item, or null once that vehicle has reached
	/// the goal; nothing happens without both a local vehicle and a crosshair.
	/// </summary>
	private void UpdateCrossHair()
	{
		ZpVehicleBase vehicleLOCAL = ZpGameGlobals.GetVehicleLOCAL();
		if ((bool)vehicleLOCAL && (bool)m_CrossHairs)
		{
			m_CrossHairs.UpdateCrossHairs((!vehicleLOCAL.IsGoal()) ? ZpGameGlobals.GetVehicleLOCAL().GetRaceItemType(BMItemType.MISSILE) : null);
		}
	}

	/// <summary>
	/// Handles vehicle events only while the component is enabled and a local vehicle exists.
	/// STATE_ACTIVATED with value 8 loads the result screen for the game mode behind a waiting
	/// circle; the item events use m_ValueINT as the slot index into both the vehicle's race items
	/// and m_ObjectItemButton, so it must be within that array.
	/// </summary>
	public void ProcessVehicleEvent(ZpVehicleEvent InEvent)
	{
		if (!base.enabled || !ZpGameGlobals.GetVehicleLOCAL())
		{
			return;
		}
		ZpItemBase raceItemNum;
		switch (InEvent.m_Type)
		{
		case ZpVehicleEvent.Type.STATE_ACTIVATED:
			if (InEvent.m_ValueINT != 8)
			{
				break;
			}
			if (!ZpGlobals.GlobalGUIIsNull())
			{
				ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_NONE, 2f, 15f, 0f, true, true, null);
			}
			// Unused assets are released before the result prefab is loaded.
			Resources.UnloadUnusedAssets();
			if (ZpGameGlobals.m_ScriptGM.GetGameMode() == SolleNixMode.CAREER)
			{
				if (ZpSingleton<ZpCareerManager>.instance.CurrentPlayCareerInfo.track.IsGameMode(CareerGameMode.GRANDPRIX_ITEM) || ZpSingleton<ZpCareerManager>.instance.CurrentPlayCareerInfo.track.IsGameMode(CareerGameMode.GRANDPRIX_SPEED))
				{
					// Grand prix tracks, item or speed, load their own result prefab and other
					// career tracks load the career result; both go into m_RaceCareerResult and
					// are deactivated at once. Other modes load the standard result into
					// m_RaceResult.
					m_RaceCareerResult = zpPrefabLoadUtil.PrefabLoad(m_RaceResultRoot, zpPrefabLoadUtil.kPathPrefabs + m_CareerGrandPrixResultPrefabName);
				}
				else
				{
					m_RaceCareerResult = zpPrefabLoadUtil.PrefabLoad(m_RaceResultRoot, zpPrefabLoadUtil.kPathPrefabs + m_CareerResultPrefabName);
				}
				NGUITools.SetActiveSelf(m_RaceCareerResult.gameObject, state: false);
			}
			else
			{
				m_RaceResult = zpPrefabLoadUtil.PrefabLoad(m_RaceResultRoot, zpPrefabLoadUtil.kPathPrefabs + m_ResultPrefabName);
			}
			if (!ZpGlobals.GlobalGUIIsNull())
			{
				ZpGlobals.GlobalGUI.StopWaitingCircle(C2SPacketEnum.CMD_NONE, false);
			}
			break;
		case ZpVehicleEvent.Type.ITEM_DETERMINED:
			if (ZpGameGlobals.m_ScriptGM == null || !ZpGameGlobals.m_ScriptGM.NeedRaceItemSystem())
			{
				break;
			}
			raceItemNum = ZpGameGlobals.GetVehicleLOCAL().GetRaceItemNum(InEvent.m_ValueINT);
			if ((bool)raceItemNum)
			{
				// The slot button shows the item's base type, and the ready sound plays only when
				// a sound controller exists.
				m_ScriptItemButton = m_ObjectItemButton[InEvent.m_ValueINT].GetComponent<ZpItemButton>();
				m_ScriptItemButton.SetRaceItem(raceItemNum.m_BaseType);
				if ((bool)ZpGameGlobals.m_ScriptSC)
				{
					ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.ITEM_READY);
				}
			}
			break;
		case ZpVehicleEvent.Type.ITEM_UPGRADED:
			if (!ZpGameGlobals.m_ScriptGM.NeedRaceItemSystem())
			{
				break;
			}
			raceItemNum = ZpGameGlobals.GetVehicleLOCAL().GetRaceItemNum(InEvent.m_ValueINT);
			if ((bool)raceItemNum)
			{
				m_ScriptItemButton = m_ObjectItemButton[InEvent.m_ValueINT].GetComponent<ZpItemButton>();
				m_ScriptItemButton.SetRaceItemUpgrade(raceItemNum.m_BaseType);
				if ((bool)ZpGameGlobals.m_ScriptSC)
				{
					ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.LEVELUP);
				}
			}
			break;
		case ZpVehicleEvent.Type.ITEM_BANANA_UPGRADE_COUNT_CHANGED:
		{
			if (!ZpGameGlobals.m_ScriptGM.NeedRaceItemSystem())
			{
				break;
			}
			raceItemNum = ZpGameGlobals.GetVehicleLOCAL().GetRaceItemNum(InEvent.m_ValueINT);
			if (!raceItemNum)
			{
				break;
			}
			ZpItemBanana zpItemBanana = raceItemNum as ZpItemBanana;
			// Only a banana item with at least one remaining use refreshes the icon count; a count
			// of 0 leaves the icon unchanged.
			if ((bool)zpItemBanana && zpItemBanana.m_CurrentCount >= 1)
			{
				m_ScriptItemButton = m_ObjectItemButton[InEvent.m_ValueINT].GetComponent<ZpItemButton>();
				m_ScriptItemButton.RefreshBananaIcon(zpItemBanana.m_CurrentCount);
			}
			break;
		}
		case ZpVehicleEvent.Type.ITEM_ICON_REFRESH:
			if (ZpGameGlobals.m_ScriptGM.NeedRaceItemSystem())
			{
				m_ScriptItemButton = m_ObjectItemButton[InEvent.m_ValueINT].GetComponent<ZpItemButton>();
				// Clears the icon of the given slot.
				m_ScriptItemButton.DisableIcon();
			}
			break;
		}
	}

	/// <summary>
	/// Unwraps the notification payload, expected to be a ZpVehicleNotify, and forwards its event.
	/// </summary>
	public void OnVehicleNoti(object n)
	{
		ZpVehicleNotify zpVehicleNotify = n as ZpVehicleNotify;
		ProcessVehicleEvent(zpVehicleNotify.m_Event);
	}

	public void OnNumOfPlayer(object n)
	{
		SetNumRacer((int)n);
	}

	public void OnNumOfLaps(object n)
	{
		SetTotalLap((int)n);
	}

	/// <summary>
	/// The notified lap is zero-based and the panel shows it one-based, so 0 displays as lap 1.
	/// </summary>
	public void OnCurLap(object n)
	{
		SetCurrentLap((int)n + 1);
	}

	public void OnCurLapTime(object n)
	{
	}

	public void OnBestLapTime(object n)
	{
	}

	public void OnSetSpeed(object n)
	{
		SetSpeed((float)n);
	}

	/// <summary>
	/// Picks the new right panel when touch-screen controls are in use, otherwise the original one.
	/// </summary>
	public void OnSetTime(object n)
	{
		if ((bool)ZpGameGlobals.m_ScriptGM && ZpGameGlobals.m_ScriptGM.m_bUsingTouchScreenA)
		{
			m_RightPanelScriptNew.SetTime((float)n);
		}
		else
		{
			m_RightPanelScript.SetTime((float)n);
		}
	}

	public void OnCurRank(object n)
	{
		SetCurrentRank((int)n);
	}

	public void OnCount(object n)
	{
		int count = (int)n;
		CountDown(count);
	}

	public void OnFinalTime(object n)
	{
	}

	/// <summary>
	/// True means the local racer retired and shows the retire message; false plays the race-over
	/// animation. Either way m_bRaceOver is set, after which the blink coroutines only hide their
	/// messages.
	/// </summary>
	public void OnShowRaceOver(object n)
	{
		bool retired = (bool)n;
		if (retired)
		{
			DoDisplayRetired();
		}
		else
		{
			DoDisplayRaceover();
		}
		m_bRaceOver = true;
	}

	/// <summary>
	/// Plays the first-place animation, switches the winner emitters to continuous emission and
	/// starts the one-shot burst coroutine.
	/// </summary>
	public void OnShowWinner(object n)
	{
		OnDisPlayWinner();
		if ((bool)m_WinnerEffect)
		{
			m_WinnerEffect.SetActive(value: true);
			ParticleEmitter[] componentsInChildren = m_WinnerEffect.GetComponentsInChildren<ParticleEmitter>();
			foreach (ParticleEmitter particleEmitter in componentsInChildren)
			{
				particleEmitter.emit = true;
			}
		}
		StartCoroutine("CoroutinePaperOneshot");
	}

	/// <summary>
	/// Fires five bursts from the one-shot emitters with a random pause of 0.1 to 2.5 seconds after
	/// each, so the sequence lasts between 0.5 and 12.5 seconds.
	/// </summary>
	private IEnumerator CoroutinePaperOneshot()
	{
		if (!m_WinnerEffectOneShot)
		{
			yield break;
		}
		m_WinnerEffectOneShot.SetActive(value: true);
		ParticleEmitter[] ArrayEmitter = m_WinnerEffectOneShot.GetComponentsInChildren<ParticleEmitter>();
		int ACount = 0;
		while (ACount < 5)
		{
			ParticleEmitter[] componentsInChildren = ArrayEmitter;
			foreach (ParticleEmitter particleEmitter in componentsInChildren)
			{
				particleEmitter.Emit();
			}
			yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 2.5f));
			ACount++;
		}
	}

	public void OnShowGoal(object n)
	{
		DoDisplayGoal();
	}

	/// <summary>
	/// -1 selects the final-lap banner; any other value shows the second-lap banner.
	/// </summary>
	public void OnShowCurLap(object n)
	{
		if ((int)n == -1)
		{
			DoDisplayFinalLap();
		}
		else
		{
			DoDisplay2Lap();
		}
	}

	public void OnFillGauge(object n)
	{
	}

	public void OnFillBoosterGauge(object n)
	{
	}

	public void OnSetGaugeTemp(object n)
	{
	}

	public void OnSetGauge(object n)
	{
	}

	public void OnSetBoostLevelIcon(object n)
	{
	}

	/// <summary>
	/// Acts only while a game is running: the payload is the hold time in seconds for the reset
	/// overlay, and in career mode each reset updates the race reset count condition.
	/// </summary>
	public void OnDisplayResetFadein(object n)
	{
		if (ZpGameGlobals.m_ScriptGM.IsOnGame())
		{
			float fadeInTime = (float)n;
			StopCoroutine("StartResetFadeIn");
			StopCoroutine("StartResetFadeIn");
			// Stopping by name first makes a new reset restart the overlay instead of running
			// alongside an earlier one.
			StartCoroutine("StartResetFadeIn", fadeInTime);
			if (ZpCareerManager.IsCareerModeGame())
			{
				ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.RACE_RESET_COUNT, null, false);
			}
		}
	}

	/// <summary>
	/// Shares the same overlay sequence as OnDisplayResetFadein.
	/// </summary>
	public void OnDisplayResetFadeinReverse(object n)
	{
		OnDisplayResetFadein(n);
	}

	public void OnShowAdrenalineEffect(object n)
	{
	}

	public void OnHideBackAlertIcon(object n)
	{
	}

	public void OnShowBackAlertIcon(object n)
	{
	}

	public void OnHideReduceItemEffect(object n)
	{
	}

	public void OnShowReduceItemEffect(object n)
	{
	}

	public void OnSetRank(object n)
	{
	}

	public void OnSetRankTeam(object n)
	{
	}

	/// <summary>
	/// Passes the integer payload to the retire widget's counter.
	/// </summary>
	public void OnSetRetireCount(object n)
	{
		int value = (int)n;
		ZpRetire retire = m_RetireMessage.GetComponent<ZpRetire>();
		retire.SetCount(value);
	}

	/// <summary>
	/// Acts only when the HUD is hidden. Shows the right panel and navigation widget that match the
	/// control flags, broadcasts InitializeBackAlertUI and, when the mode uses race items,
	/// activates each item button.
	/// </summary>
	public void OnShowUI(object n)
	{
		if (!m_IsHidedUI)
		{
			return;
		}
		m_IsHidedUI = false;
		if (ZpGameGlobals.m_ScriptGM.m_bUsingTouchScreenA)
		{
			m_RightPanelScriptNew.Show();
			if (ZpGameGlobals.m_ScriptGM.m_bUsingLeftHand)
			{
				NavigationLeft.Show(true);
			}
			else
			{
				NavigationRight.Show(true);
			}
		}
		else
		{
			m_RightPanelScript.Show();
			Navigation.Show(true);
		}
		ZpEventListener.Broadcast("InitializeBackAlertUI");
		if (ZpGameGlobals.m_ScriptGM.NeedRaceItemSystem())
		{
			for (int i = 0; i < m_ObjectItemButton.Length; i++)
			{
				m_ObjectItemButton[i].SetActive(value: true);
			}
		}
	}

	/// <summary>
	/// Mirror of OnShowUI that also hides both goal animations and broadcasts ReleaseBackAlertUI;
	/// nothing happens if the HUD is already hidden.
	/// </summary>
	public void OnHideUI(object n)
	{
		if (!m_IsHidedUI)
		{
			m_IsHidedUI = true;
			if (ZpGameGlobals.m_ScriptGM.m_bUsingTouchScreenA)
			{
				m_RightPanelScriptNew.Hide();
				if (ZpGameGlobals.m_ScriptGM.m_bUsingLeftHand)
				{
					NavigationLeft.Show(false);
				}
				else
				{
					NavigationRight.Show(false);
				}
			}
			else
			{
				m_RightPanelScript.Hide();
				Navigation.Show(false);
			}
			m_AnimGoal.gameObject.SetActive(value: false);
			m_AnimGoal1st.gameObject.SetActive(value: false);
			ZpEventListener.Broadcast("ReleaseBackAlertUI");
			if (ZpGameGlobals.m_ScriptGM.NeedRaceItemSystem())
			{
				for (int i = 0; i < m_ObjectItemButton.Length; i++)
				{
					m_ObjectItemButton[i].SetActive(value: false);
				}
			}
		}
	}

	/// <summary>
	/// Hides the retire message, then calls ShowResult on the result object for the mode, which
	/// expects that object to be set, as ProcessVehicleEvent does on STATE_ACTIVATED. The grand
	/// prix test matches the one used when loading, so the same prefab is found again.
	/// </summary>
	public void OnShowResult(object n)
	{
		ZpRetire retire = m_RetireMessage.GetComponent<ZpRetire>();
		if ((bool)retire)
		{
			retire.HideRetire();
		}
		if (ZpGameGlobals.m_ScriptGM.GetGameMode() == SolleNixMode.CAREER)
		{
			if (ZpSingleton<ZpCareerManager>.instance.CurrentPlayCareerInfo.track.IsGameMode(CareerGameMode.GRANDPRIX_ITEM) || ZpSingleton<ZpCareerManager>.instance.CurrentPlayCareerInfo.track.IsGameMode(CareerGameMode.GRANDPRIX_SPEED))
			{
				ZpGUIRaceResult_GrandPrixMode grandPrixResult = m_RaceCareerResult.GetComponent<ZpGUIRaceResult_GrandPrixMode>();
				if ((bool)grandPrixResult)
				{
					grandPrixResult.ShowResult();
				}
			}
			else
			{
				ZpGUIRaceResult_CareerMode careerResult = m_RaceCareerResult.GetComponent<ZpGUIRaceResult_CareerMode>();
				if ((bool)careerResult)
				{
					careerResult.ShowResult();
				}
			}
		}
		else
		{
			ZpGUIRaceResult raceResult = m_RaceResult.GetComponent<ZpGUIRaceResult>();
			if ((bool)raceResult)
			{
				raceResult.ShowResult();
			}
		}
	}

	/// <summary>
	/// Pops the warning for the given slot only when a warning widget is assigned.
	/// </summary>
	public void EVENT_UI_WARNING(int InFromSlot)
	{
		if ((bool)m_Warning)
		{
			m_Warning.PopupWarning(InFromSlot);
		}
	}

	/// <summary>
	/// The first consumable button mirrors the slot buttons: set an item, clear it on use, or
	/// refresh the banana count.
	/// </summary>
	public void EVENT_UI_SET_CONSUME_FIRST(BMItemType InType, bool IsUpgraded)
	{
		m_ButtonConsumeFirst.SetRaceItem(InType, IsUpgraded);
	}

	public void EVENT_UI_USE_CONSUME_FIRST()
	{
		m_ButtonConsumeFirst.DisableIcon();
	}

	public void EVENT_UI_USE_CONSUME_FIRST_BANANA(int InCount)
	{
		m_ButtonConsumeFirst.RefreshBananaIcon(InCount);
	}

	public void OnUseItem(object n)
	{
		ZpItemButton itemButton = m_ObjectItemButton[0].GetComponent<ZpItemButton>();
	}

	public void DoDisplayRaceover()
	{
        m_AnimRaceOver.gameObject.SetActive(value: true);
        m_AnimRaceOver.Play();
    }

	public void DoDisplayRetired()
	{
		ZpRetire retire = m_RetireMessage.GetComponent<ZpRetire>();
		retire.ShowRetired();
	}

	public void DoDisplayGoal()
	{
        m_AnimGoal.gameObject.SetActive(value: true);
        m_AnimGoal.Play();
    }

	public void OnDisPlayWinner()
	{
        m_AnimGoal1st.gameObject.SetActive(value: true);
        m_AnimGoal1st.Play();
    }

	/// <summary>
	/// Restarts the blink with a one-second period. Because the alpha lives in a field, a restart
	/// continues from the current alpha instead of 0.
	/// </summary>
	public void OnShowAutoDriveMessage(object n)
	{
		m_AutoDriveMessage.gameObject.SetActive(value: true);
		StopCoroutine("CoroutinBlinkMessage");
		StartCoroutine("CoroutinBlinkMessage", 1f);
	}

	/// <summary>
	/// Loops until stopped: alpha rises by Time.deltaTime per frame until it reaches fBlinkTime,
	/// then falls to 0, so with fBlinkTime 1 each fade in and each fade out takes about one second.
	/// While m_bRaceOver is set, each frame only hides the message, and only StopCoroutine ends the
	/// loop.
	/// </summary>
	private IEnumerator CoroutinBlinkMessage(float fBlinkTime)
	{
		while (true)
		{
			while (true)
			{
				if (m_bRaceOver)
				{
					m_AutoDriveMessage.gameObject.SetActive(value: false);
					yield return null;
					continue;
				}
				if (!m_bRaceOver)
				{
					if (!(m_fAutoDriveMessageShowTime < fBlinkTime))
					{
						break;
					}
					Color color = m_SpriteAutoDriveMessage.color;
					color.a = m_fAutoDriveMessageShowTime;
					m_SpriteAutoDriveMessage.color = color;
					m_fAutoDriveMessageShowTime += Time.deltaTime;
					yield return new WaitForEndOfFrame();
				}
			}
			// Snaps to the exact bound so the last frame's overshoot does not carry into the next
			// phase.
			m_fAutoDriveMessageShowTime = fBlinkTime;
			while (true)
			{
				if (m_bRaceOver)
				{
					m_AutoDriveMessage.gameObject.SetActive(value: false);
					yield return null;
					continue;
				}
				if (!m_bRaceOver)
				{
					if (!(m_fAutoDriveMessageShowTime > 0f))
					{
						break;
					}
					Color color2 = m_SpriteAutoDriveMessage.color;
					color2.a = m_fAutoDriveMessageShowTime;
					m_SpriteAutoDriveMessage.color = color2;
					m_fAutoDriveMessageShowTime -= Time.deltaTime;
					yield return new WaitForEndOfFrame();
				}
			}
			m_fAutoDriveMessageShowTime = 0f;
		}
	}

	public void OnHideAutoDriveMessage(object n)
	{
		StopCoroutine("CoroutinBlinkMessage");
		m_AutoDriveMessage.gameObject.SetActive(value: false);
	}

	/// <summary>
	/// Shows the payload, as text, in front of a fixed suffix, then runs one fade-in and fade-out
	/// pass of one second each.
	/// </summary>
	public void OnShowPuzzleNotification(object sPuzzleName)
	{
		m_PuzzleGetMessage.gameObject.SetActive(value: true);
		m_LabelPuzzleNotification.text = sPuzzleName + "번 조각을 획득하였습니다";
		StartCoroutine("CoroutinShowPuzzleGetMessage", 1f);
	}

	/// <summary>
	/// One pass: sprite and label alpha rise with elapsed time up to fBlinkTime, fall back to 0,
	/// and then the message is deactivated. If the race ends during a pass, the message is hidden
	/// on every frame and the pass does not finish.
	/// </summary>
	private IEnumerator CoroutinShowPuzzleGetMessage(float fBlinkTime)
	{
		while (true)
		{
			if (m_bRaceOver)
			{
				m_PuzzleGetMessage.gameObject.SetActive(value: false);
				yield return null;
				continue;
			}
			if (!m_bRaceOver)
			{
				if (!(m_fPuzzleNotificationShowTime < fBlinkTime))
				{
					break;
				}
				Color color = m_SpritePuzzleNotification.color;
				color.a = m_fPuzzleNotificationShowTime;
				m_SpritePuzzleNotification.color = color;
				color = m_LabelPuzzleNotification.color;
				color.a = m_fPuzzleNotificationShowTime;
				m_LabelPuzzleNotification.color = color;
				m_fPuzzleNotificationShowTime += Time.deltaTime;
				yield return new WaitForEndOfFrame();
			}
		}
		m_fPuzzleNotificationShowTime = fBlinkTime;
		while (true)
		{
			if (m_bRaceOver)
			{
				m_PuzzleGetMessage.gameObject.SetActive(value: false);
				yield return null;
				continue;
			}
			if (!m_bRaceOver)
			{
				if (!(m_fPuzzleNotificationShowTime > 0f))
				{
					break;
				}
				Color color2 = m_SpritePuzzleNotification.color;
				color2.a = m_fPuzzleNotificationShowTime;
				m_SpritePuzzleNotification.color = color2;
				color2 = m_LabelPuzzleNotification.color;
				color2.a = m_fPuzzleNotificationShowTime;
				m_LabelPuzzleNotification.color = color2;
				m_fPuzzleNotificationShowTime -= Time.deltaTime;
				yield return new WaitForEndOfFrame();
			}
		}
		m_fPuzzleNotificationShowTime = 0f;
		m_PuzzleGetMessage.gameObject.SetActive(value: false);
		yield return null;
	}

	/// <summary>
	/// Payload 0, 1 or 2 adds the green, blue or red suffix to the sprite name; any other value
	/// keeps the plain name. The bstart trigger fires only when an Animator is present.
	/// </summary>
	public void OnShowPlusBooster(object n)
	{
		m_PlusBooster.SetActive(value: true);
		int color = (int)n;
		string boosterSprite = "plus_booster";
		switch (color)
		{
		case 0:
			boosterSprite += "_green";
			break;
		case 1:
			boosterSprite += "_blue";
			break;
		case 2:
			boosterSprite += "_red";
			break;
		}
		m_PlusBooster.GetComponent<UISprite>().spriteName = boosterSprite;
		Animator animator = m_PlusBooster.GetComponent<Animator>();
		if (animator != null)
		{
			animator.SetTrigger("bstart");
		}
	}

	/// <summary>
	/// Each lap display resets the banner to state 1 at cur_pos 700 and sets its scale and sprite.
	/// The transform is placed at x 900, but the first UpdateLapCountMessage frame moves it to the
	/// eased position of about 467.
	/// </summary>
	public void DoDisplay1Lap()
	{
		state = 1;
		cur_pos = 700f;
		target = 0f;
		m_LapMessage.transform.localScale = new Vector3(170f, 130f, 1f);
		m_SpriteLapMessage.spriteName = m_ArrayTextureLap[0];
		SetScale(m_SpriteLapMessage);
		m_LapMessage.transform.localPosition = new Vector3(900f, 90f, 0f);
		ReSetCurColor(1f);
	}

	/// <summary>
	/// Same sequence as DoDisplay1Lap, with the second-lap sprite and a 260 by 130 scale.
	/// </summary>
	public void DoDisplay2Lap()
	{
		state = 1;
		cur_pos = 700f;
		target = 0f;
		m_LapMessage.transform.localScale = new Vector3(260f, 130f, 1f);
		m_SpriteLapMessage.spriteName = m_ArrayTextureLap[1];
		SetScale(m_SpriteLapMessage);
		m_LapMessage.transform.localPosition = new Vector3(900f, 90f, 0f);
		ReSetCurColor(1f);
	}

	/// <summary>
	/// Same sequence with the final-lap sprite and a 350 by 110 scale.
	/// </summary>
	public void DoDisplayFinalLap()
	{
		state = 1;
		cur_pos = 700f;
		target = 0f;
		m_LapMessage.transform.localScale = new Vector3(350f, 110f, 1f);
		m_SpriteLapMessage.spriteName = m_ArrayTextureLap[2];
		m_LapMessage.transform.localPosition = new Vector3(900f, 90f, 0f);
		ReSetCurColor(1f);
	}

	/// <summary>
	/// Forces the banner tint to white and sets only its alpha.
	/// </summary>
	private void ReSetCurColor(float Alpha)
	{
		Color color = m_SpriteLapMessage.color;
		color.r = 1f;
		color.g = 1f;
		color.b = 1f;
		color.a = Alpha;
		m_SpriteLapMessage.color = color;
	}

	public void SetSpeed(float n)
	{
		m_LeftPanelScript.SetSpeed(n);
	}

	public void SetNumRacer(int n)
	{
	}

	/// <summary>
	/// Sends the rank to the navigation widget that matches the control flags, the same one Awake
	/// left active.
	/// </summary>
	public void SetCurrentRank(int n)
	{
		if (ZpGameGlobals.m_ScriptGM.m_bUsingTouchScreenA)
		{
			if (ZpGameGlobals.m_ScriptGM.m_bUsingLeftHand)
			{
				NavigationLeft.SetRank_Self(n);
			}
			else
			{
				NavigationRight.SetRank_Self(n);
			}
		}
		else
		{
			Navigation.SetRank_Self(n);
		}
	}

	public void SetTotalLap(int n)
	{
		if (ZpGameGlobals.m_ScriptGM.m_bUsingTouchScreenA)
		{
			m_RightPanelScriptNew.SetTotalLap(n);
		}
		else
		{
			m_RightPanelScript.SetTotalLap(n);
		}
	}

	public void SetCurrentLap(int n)
	{
		if (ZpGameGlobals.m_ScriptGM.m_bUsingTouchScreenA)
		{
			m_RightPanelScriptNew.SetCurrentLap(n);
		}
		else
		{
			m_RightPanelScript.SetCurrentLap(n);
		}
	}

	public void SetTime(int second)
	{
		if (ZpGameGlobals.m_ScriptGM.m_bUsingTouchScreenA)
		{
			m_RightPanelScriptNew.SetTime(second);
		}
		else
		{
			m_RightPanelScript.SetTime(second);
		}
	}

	private void SetScale(UISprite _UISprite)
	{
	}

	/// <summary>
	/// Makes the countdown renderers visible, jumps to the start clip without crossfade and
	/// broadcasts OnStartCount.
	/// </summary>
	public void OnShowCountDown(object n)
	{
		ZpUtility.EnableRendererRecursive(m_StartCount, true);
		Animation componentInChildren = m_StartCount.GetComponentInChildren<Animation>();
		if ((bool)componentInChildren)
		{
			componentInChildren.CrossFade(m_StartCountStart, 0f);
		}
		ZpEventListener.Broadcast("OnStartCount");
	}

	public void HideCountDown()
	{
		ZpUtility.EnableRendererRecursive(m_StartCount, false);
	}

	/// <summary>
	/// Plays the clip for the remaining count when the array has that index. Count 0 also starts
	/// the end sequence, which destroys m_StartCount when it finishes.
	/// </summary>
	public void CountDown(int InCount)
	{
		if (m_ArrayStartCountAnimation.Length > InCount)
		{
			Animation componentInChildren = m_StartCount.GetComponentInChildren<Animation>();
			if ((bool)componentInChildren)
			{
				componentInChildren.CrossFade(m_ArrayStartCountAnimation[InCount], 0f);
			}
		}
		if (InCount == 0)
		{
			StartCoroutine("CoroutinCountDownEnd", InCount);
		}
	}

	/// <summary>
	/// Enables the reset camera and sprite, sets the sprite alpha to 0, tweens it to opaque over
	/// 0.7 seconds, holds for InFadeTime, tweens back to transparent and waits 0.8 seconds before
	/// disabling both. Example: a 1.5 second payload keeps the overlay up for about 2.3 seconds.
	/// </summary>
	private IEnumerator StartResetFadeIn(float InFadeTime)
	{
		m_CameraReset.enabled = true;
		SetResetSprite(istrue: true);
		Color TempColorAlpha = spr_Reset.color;
		TempColorAlpha.a = 0f;
		spr_Reset.alpha = TempColorAlpha.a;
		TempColorAlpha.a = 1f;
		TweenColor.Begin(spr_Reset.gameObject, 0.7f, TempColorAlpha);
		TempColorAlpha.a = 0f;
		TempColorAlpha.a = 1f;
		yield return new WaitForSeconds(InFadeTime);
		TempColorAlpha.a = 0f;
		TweenColor.Begin(spr_Reset.gameObject, 0.7f, TempColorAlpha);
		yield return new WaitForSeconds(0.8f);
		SetResetSprite(istrue: false);
		m_CameraReset.enabled = false;
	}

	private void ActiveResetAnimation()
	{
	}

	private void SetResetSprite(bool istrue)
	{
		spr_Reset.enabled = istrue;
	}

	/// <summary>
	/// Waits out the clip for InCount, or 0 seconds without an Animation, crossfades to the end
	/// clip over 0.1 seconds, waits for its length, then destroys the countdown object.
	/// </summary>
	private IEnumerator CoroutinCountDownEnd(int InCount)
	{
		float AAnimLength = 0f;
		Animation AAnimation = m_StartCount.GetComponentInChildren<Animation>();
		if ((bool)AAnimation)
		{
			AAnimLength = AAnimation[m_ArrayStartCountAnimation[InCount]].length;
		}
		yield return new WaitForSeconds(AAnimLength);
		if ((bool)AAnimation)
		{
			AAnimation.CrossFade(m_StartCountEnd, 0.1f);
		}
		if ((bool)AAnimation)
		{
			AAnimLength = AAnimation[m_StartCountEnd].length;
		}
		yield return new WaitForSeconds(AAnimLength);
		UnityEngine.Object.Destroy(m_StartCount);
	}

	/// <summary>
	/// Null or empty text is ignored; otherwise the text is queued with its output flag for Update
	/// to show.
	/// </summary>
	private void EVENT_UI_CAREER_CONDITIONINFO(string _strConditionInfo, bool _bNormalOutput)
	{
		if (!string.IsNullOrEmpty(_strConditionInfo))
		{
			if (m_ConditionInfoTextList == null)
			{
				m_ConditionInfoTextList = new Queue<KeyValuePair<bool, string>>();
			}
			m_ConditionInfoTextList.Enqueue(new KeyValuePair<bool, string>(_bNormalOutput, _strConditionInfo));
		}
	}

	/// <summary>
	/// Clears the queue, stops the display coroutine and fades the info panel out over 0.2 seconds.
	/// Clearing the flag lets Update start a fresh run for later messages.
	/// </summary>
	private void EVENT_UI_CAREER_CONDITIONINFO_HIDE()
	{
		m_bShowConditionInfo = false;
		if (m_ConditionInfoTextList != null)
		{
			m_ConditionInfoTextList.Clear();
		}
		StopCoroutine("CoroutineShowCareerConditionInfo");
		TweenAlpha.Begin(m_CareerConditionInfo.gameObject, 0.2f, 0f).method = UITweener.Method.EaseOut;
	}

	/// <summary>
	/// Loads the career message box once and keeps the GameObject of its first UIPanel; a failed
	/// load or a missing panel drops the message. It then clears any pending condition info, queues
	/// this message and shows it in the message box instead of the info panel.
	/// </summary>
	private void EVENT_UI_CAREER_CONDITIONINFO_MESSAGE(string _strConditionInfo, bool _bNormalOutput)
	{
		if (!string.IsNullOrEmpty(_strConditionInfo))
		{
			if (m_CareerMessage == null)
			{
				GameObject messageBox = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathMessageBox + m_CareerMessagePrefabName);
				if (messageBox == null)
				{
					return;
				}
				UIPanel componentInChildren = messageBox.GetComponentInChildren<UIPanel>();
				if (componentInChildren == null)
				{
					return;
				}
				m_CareerMessage = componentInChildren.gameObject;
			}
			EVENT_UI_CAREER_CONDITIONINFO_HIDE();
			EVENT_UI_CAREER_CONDITIONINFO(_strConditionInfo, _bNormalOutput);
			StartCoroutine("CoroutineShowCareerConditionInfo", m_CareerMessage);
		}
	}

	/// <summary>
	/// Drains the queue into one widget, one message at a time, and uses the same routine for the
	/// info panel and for the career message box.
	/// </summary>
	private IEnumerator CoroutineShowCareerConditionInfo(GameObject _objInfo)
	{
		m_bShowConditionInfo = true;
		UILabel conditionLabel = _objInfo.GetComponentInChildren<UILabel>();
		UISprite conditionBG = _objInfo.GetComponentInChildren<UISprite>();
		UIPanel panel = _objInfo.GetComponent<UIPanel>();
		// A widget without a label, sprite or panel discards only the first queued message;
		// clearing the flag lets Update retry with the rest on the next frame.
		if (conditionLabel == null || conditionBG == null || panel == null)
		{
			m_ConditionInfoTextList.Dequeue();
			m_bShowConditionInfo = false;
			yield break;
		}
		// Scale 0 hides the widget so each message can scale in from nothing.
		_objInfo.transform.localScale = Vector3.zero;
		while (m_ConditionInfoTextList.Count > 0)
		{
			KeyValuePair<bool, string> conditionInfo = m_ConditionInfoTextList.Dequeue();
			bool bNormalOutput = conditionInfo.Key;
			string strCondition = conditionInfo.Value;
			// Reads the text's colour tag, falling back to the normal condition colour.
			// Success-coloured text is shown without its tag in the in-game success colour; other
			// text is shown as queued.
			Color color = ZpUtility.ConvertHexToRGBcolor(ZpUtility.GetRGBColorString(strCondition, ZpSingleton<ZpCareerManager>.instance.CODITION_NORMAL_COLOR));
			strCondition = ZpUtility.GetStringAfterRemoveColor(strCondition);
			if (color == ZpSingleton<ZpCareerManager>.instance.CODITION_SUCCESS_COLOR)
			{
				conditionLabel.text = strCondition;
				conditionLabel.color = ZpSingleton<ZpCareerManager>.instance.CODITION_SUCCESS_COLOR_INGAME;
			}
			else
			{
				conditionLabel.text = conditionInfo.Value;
			}
			conditionLabel.enabled = true;
			conditionLabel.alpha = 1f;
			// Background size is the label scale times the printed size, plus padding. Example: a
			// label scale of 20 by 20 and a printed size of 10 by 1 give a background of 280 by
			// 50.
			Vector2 TextSize = conditionLabel.font.CalculatePrintedSize(strCondition, false, UIFont.SymbolStyle.None);
			Vector3 LabelSize = conditionLabel.transform.localScale;
			Vector3 BGSize = conditionBG.transform.localScale;
			BGSize.x = LabelSize.x * TextSize.x + 80f;
			BGSize.y = LabelSize.y * TextSize.y + 30f;
			conditionBG.transform.localScale = BGSize;
			conditionBG.enabled = true;
			TweenScale.Begin(_objInfo.gameObject, 0.2f, Vector3.one).method = UITweener.Method.EaseIn;
			// Normal output holds for 2 seconds, for 1 second once the local vehicle has reached
			// the goal, or for 3 seconds in the career message box. Before the goal, a newly
			// queued message cuts the hold short with a 0.1 second fade.
			if (bNormalOutput)
			{
				bool bGoal = ZpGameGlobals.GetVehicleLOCAL().IsGoal();
				float fTime = 0f;
				float fDuration = ((!bGoal) ? 2f : 1f);
				if (_objInfo == m_CareerMessage)
				{
					fDuration = 3f;
				}
				while (fTime < fDuration)
				{
					fTime += Time.deltaTime;
					yield return null;
					if (!bGoal && m_ConditionInfoTextList.Count > 0)
					{
						TweenAlpha.Begin(_objInfo.gameObject, 0.1f, 0f).method = UITweener.Method.EaseOut;
						break;
					}
				}
				// After a full hold the widget fades over 0.2 seconds; both paths then reset it to
				// scale 0 and panel alpha 1 for the next message.
				if (fTime > fDuration)
				{
					TweenAlpha.Begin(_objInfo.gameObject, 0.2f, 0f).method = UITweener.Method.EaseOut;
				}
				yield return new WaitForSeconds(0.2f);
				_objInfo.transform.localScale = Vector3.zero;
				panel.alpha = 1f;
			}
			else
			{
				// Other output blinks: after 0.4 seconds the widget turns off and on twice in 0.2
				// second steps, stays for 1 second, then fades, about 2.2 seconds per message.
				yield return new WaitForSeconds(0.4f);
				NGUITools.SetActiveSelf(_objInfo.gameObject, state: false);
				yield return new WaitForSeconds(0.2f);
				NGUITools.SetActiveSelf(_objInfo.gameObject, state: true);
				yield return new WaitForSeconds(0.2f);
				NGUITools.SetActiveSelf(_objInfo.gameObject, state: false);
				yield return new WaitForSeconds(0.2f);
				NGUITools.SetActiveSelf(_objInfo.gameObject, state: true);
				yield return new WaitForSeconds(1f);
				TweenAlpha.Begin(_objInfo.gameObject, 0.2f, 0f).method = UITweener.Method.EaseOut;
				yield return new WaitForSeconds(0.2f);
				_objInfo.transform.localScale = Vector3.zero;
				panel.alpha = 1f;
			}
		}
		// With the queue empty the label is disabled and the flag cleared, so Update can start the
		// next run.
		conditionLabel.enabled = false;
		m_bShowConditionInfo = false;
	}

	/// <summary>
	/// Starting restarts the sudden-death timer and stops the condition guide it launches. Stopping
	/// also shrinks the timer to zero after a 0.2 second delay and writes the condition check time
	/// back to the right panel.
	/// </summary>
	private void EVENT_UI_CAREER_SUDDENDEATH_TIMECOUNT(bool _bStart, float _fCountTime)
	{
		if (_bStart)
		{
			StopCoroutine("CoroutineShowCareerModeConditionGuide");
			StopCoroutine("CoroutineCareerModeSuddendDeathTimeCount");
			StartCoroutine("CoroutineCareerModeSuddendDeathTimeCount", _fCountTime);
			return;
		}
		StopCoroutine("CoroutineShowCareerModeConditionGuide");
		StopCoroutine("CoroutineCareerModeSuddendDeathTimeCount");
		TweenScale.Begin(m_CareerCountTime, 0.2f, Vector3.zero).delay = 0.2f;
		if (ZpGameGlobals.m_ScriptGM.m_bUsingTouchScreenA)
		{
			m_RightPanelScriptNew.SetSuddenDeathTime(StringTime(ZpSingleton<ZpCareerManager>.instance.GetConditionCheckTime()));
		}
		else
		{
			m_RightPanelScript.SetSuddenDeathTime(StringTime(ZpSingleton<ZpCareerManager>.instance.GetConditionCheckTime()));
		}
	}

	/// <summary>
	/// Repeating countdown tied to race time. After the condition's start delay the timer object is
	/// activated. Interval n ends when race time reaches n times _fCountTime plus the show-timer
	/// delay; at that point nCount grows, the panel shows a zero time and the condition guide
	/// restarts.
	/// </summary>
	private IEnumerator CoroutineCareerModeSuddendDeathTimeCount(float _fCountTime)
	{
		ZpCareerManager careerMng = ZpSingleton<ZpCareerManager>.instance;
		ZpCareerManager.cCareerConditionData conditionData = careerMng.GetConditionData(ConditionType.TIME_LIMITED_SUDDENDEATH);
		if (conditionData == null)
		{
			yield break;
		}
		yield return new WaitForSeconds(conditionData.GetSetStartCheckDelay);
		NGUITools.SetActiveSelf(m_CareerCountTime, state: true);
		m_CareerCountTime.transform.localScale = Vector3.one;
		UILabel labelTime = m_CareerCountTime.GetComponentInChildren<UILabel>();
		if (labelTime == null)
		{
			yield break;
		}
		labelTime.color = m_CareerModeTimeColor;
		labelTime.enabled = false;
		float fCountTime = _fCountTime;
		float fCountCheck = 0f;
		int nDelay = (int)conditionData.GetSetShowTimerDelay;
		float fDelay = nDelay;
		int nCount = 1;
		ZpGameMaster gm = ZpGameGlobals.m_ScriptGM;
		Transform countTransform = m_CareerCountTime.transform;
		StartCoroutine("CoroutineShowCareerModeConditionGuide");
		while (true)
		{
			// Paused frames only yield; the remaining time is recomputed from the game's race time
			// when play resumes.
			if (!gm.IsPause())
			{
				// The label shows only while the remaining whole seconds are below the show-timer
				// delay, and turns the failed colour at 5 seconds or less.
				if ((int)fCountTime < nDelay)
				{
					labelTime.enabled = true;
					labelTime.text = StringTime(fCountTime);
					if (fCountTime <= 5f)
					{
						labelTime.color = careerMng.CODITION_FAILED_COLOR;
					}
					else
					{
						labelTime.color = m_CareerModeTimeColor;
					}
					// The int casts compare whole seconds, so the beep and the pop to double scale
					// fire once per second change and not on every frame.
					if ((int)fCountCheck != (int)fCountTime)
					{
						fCountCheck = fCountTime;
						if (fCountTime <= 5f)
						{
							ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.RETIRECOUNT);
							countTransform.localScale = Vector3.one * 2f;
							TweenScale.Begin(m_CareerCountTime, 0.5f, Vector3.one);
						}
						else if (countTransform.localScale == Vector3.zero)
						{
							TweenScale.Begin(m_CareerCountTime, 0.2f, Vector3.one);
						}
					}
				}
				else if (countTransform.localScale == Vector3.one)
				{
					TweenScale.Begin(m_CareerCountTime, 0.2f, Vector3.zero);
				}
				yield return null;
				float RaceTime = gm.GetRaceTime();
				// Example: _fCountTime 30, delay 10, nCount 1 and race time 25 give fDelta 30 + 10
				// - 25 = 15, above the delay, so fCountTime stays; at race time 32 fDelta is 8 and
				// becomes the shown time.
				float fDelta = (float)nCount * _fCountTime + fDelay - RaceTime;
				if (fDelta <= fDelay)
				{
					fCountTime = fDelta;
					if (fCountTime < 0f)
					{
						nCount++;
						fCountTime = _fCountTime;
						if (ZpGameGlobals.m_ScriptGM.m_bUsingTouchScreenA)
						{
							m_RightPanelScriptNew.SetSuddenDeathTime(StringTime(0f));
						}
						else
						{
							m_RightPanelScript.SetSuddenDeathTime(StringTime(0f));
						}
						StopCoroutine("CoroutineShowCareerModeConditionGuide");
						StartCoroutine("CoroutineShowCareerModeConditionGuide");
					}
				}
				// Once race time passes the delay, the right panel mirrors fDelta on every frame,
				// even while it is above the label window.
				if (RaceTime > (float)nDelay)
				{
					if (ZpGameGlobals.m_ScriptGM.m_bUsingTouchScreenA)
					{
						m_RightPanelScriptNew.SetSuddenDeathTime(StringTime(fDelta));
					}
					else
					{
						m_RightPanelScript.SetSuddenDeathTime(StringTime(fDelta));
					}
				}
			}
			else
			{
				yield return null;
			}
		}
	}

	/// <summary>
	/// Hides the sudden-death guide, waits 2 seconds, then checks the local vehicle's rank each
	/// frame. Moving from a rank at or below half the vehicle count to one above it shows the
	/// guide, and moving back hides it. Example: with 8 vehicles the threshold is 4, so going from
	/// rank 4 to 5 shows it; since nPrevRank starts at 0, a first rank above 4 shows it at once.
	/// </summary>
	private IEnumerator CoroutineShowCareerModeConditionGuide()
	{
		ZpCareerManager careerMng = ZpSingleton<ZpCareerManager>.instance;
		careerMng.ShowCareerModeConditionGuide(false, careerMng.GetCareerConditionTypeList_SuddenDeath());
		yield return new WaitForSeconds(2f);
		ZpGameMaster gm = ZpGameGlobals.m_ScriptGM;
		ZpVehicleBase localVehicle = ZpGameGlobals.GetVehicleLOCAL();
		int nPrevRank = 0;
		while (true)
		{
			int Rank = localVehicle.m_RankCurrent;
			if (Rank != nPrevRank)
			{
				int nShowRank = gm.CountVehicles() / 2;
				if (nPrevRank <= nShowRank && Rank > nShowRank)
				{
					careerMng.ShowCareerModeConditionGuide(true, careerMng.GetCareerConditionTypeList_SuddenDeath());
				}
				else if (nPrevRank > nShowRank && Rank <= nShowRank)
				{
					careerMng.ShowCareerModeConditionGuide(false, careerMng.GetCareerConditionTypeList_SuddenDeath());
				}
				nPrevRank = Rank;
			}
			yield return new WaitForEndOfFrame();
		}
	}

	/// <summary>
	/// Restarts the plain career countdown for the given condition, or stops it and shrinks the
	/// timer away.
	/// </summary>
	private void EVENT_UI_CAREER_TIMECOUNT(bool _bStart, float _fCountTime, ConditionType _eConditionType)
	{
		if (_bStart)
		{
			StopCoroutine("CoroutineCareerModeTimeCount");
			StartCoroutine("CoroutineCareerModeTimeCount", new ZpParameter(_eConditionType, _fCountTime));
		}
		else
		{
			StopCoroutine("CoroutineCareerModeTimeCount");
			TweenScale.Begin(m_CareerCountTime, 0.2f, Vector3.zero);
		}
	}

	/// <summary>
	/// After the condition's show-timer delay the label counts down from the given time against
	/// race time measured at that moment. From 5 seconds down, each whole-second change beeps and
	/// pops the label; when time runs out it shows a zero time and shrinks away after 0.2 seconds.
	/// </summary>
	private IEnumerator CoroutineCareerModeTimeCount(ZpParameter _param)
	{
		// The ZpParameter holds the condition type at index 0 and the count time at index 1, as
		// packed by EVENT_UI_CAREER_TIMECOUNT.
		ZpCareerManager.cCareerConditionData conditionData = ZpSingleton<ZpCareerManager>.instance.GetConditionData((ConditionType)(int)_param[0]);
		if (conditionData == null)
		{
			yield break;
		}
		yield return new WaitForSeconds(conditionData.GetSetShowTimerDelay);
		float _fCountTime = (float)_param[1];
		NGUITools.SetActiveSelf(m_CareerCountTime, state: true);
		UILabel labelTime = m_CareerCountTime.GetComponentInChildren<UILabel>();
		if (labelTime == null)
		{
			yield break;
		}
		labelTime.enabled = true;
		labelTime.color = m_CareerModeTimeColor;
		TweenScale.Begin(m_CareerCountTime, 0.2f, Vector3.one);
		float fCountTime = _fCountTime;
		float fCountCheck = 0f;
		float fStartTime = ZpGameGlobals.m_ScriptGM.GetRaceTime();
		Transform countTransform = m_CareerCountTime.transform;
		ZpGameMaster gm = ZpGameGlobals.m_ScriptGM;
		while (true)
		{
			labelTime.text = StringTime(fCountTime);
			if ((int)fCountCheck != (int)fCountTime)
			{
				fCountCheck = fCountTime;
				if (fCountTime <= 5f)
				{
					labelTime.color = ZpSingleton<ZpCareerManager>.instance.CODITION_FAILED_COLOR;
					ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.RETIRECOUNT);
					countTransform.localScale = Vector3.one * 2f;
					TweenScale.Begin(m_CareerCountTime, 0.5f, Vector3.one);
				}
			}
			yield return null;
			fCountTime = _fCountTime - (gm.GetRaceTime() - fStartTime);
			if (fCountTime < 0f)
			{
				break;
			}
		}
		labelTime.text = StringTime(0f);
		TweenScale.Begin(m_CareerCountTime, 0.2f, Vector3.zero).delay = 0.2f;
	}

	/// <summary>
	/// Formats seconds as two digits of seconds, a colon and two digits of hundredths; the % 60
	/// drops whole minutes. Example: 61.5 gives wholeSeconds 61, hundredths 50 and seconds 1, shown
	/// as 01:50.
	/// </summary>
	private string StringTime(float time)
	{
		int wholeSeconds = Mathf.FloorToInt(time);
		// Hundredths of a second, taken from the fractional part. Example: 75.437 gives
		// wholeSeconds 75 and hundredths 7543 - 7500 = 43.
		int hundredths = Mathf.FloorToInt(time * 100f) - wholeSeconds * 100;
		int seconds = wholeSeconds % 60;
		int secondsTens = seconds / 10;
		int secondsOnes = seconds % 10;
		int hundredthsTens = hundredths / 10;
		int hundredthsOnes = hundredths % 10;
		StringBuilder stringBuilder = new StringBuilder(ZpUtility.ConvertToString(secondsTens));
		stringBuilder.Append(secondsOnes);
		stringBuilder.Append(":");
		stringBuilder.Append(hundredthsTens);
		stringBuilder.Append(hundredthsOnes);
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Registers the condition info widget as the on-screen target for the sudden-death condition
	/// guide.
	/// </summary>
	private void EVENT_CAREER_SET_CONDITION_GUIDE_TARGET()
	{
		ZpSingleton<ZpCareerManager>.instance.AddCareerModeConditionTarget(ConditionType.TIME_LIMITED_SUDDENDEATH, m_CareerConditionInfo);
	}
}

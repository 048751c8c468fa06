/*
 * Manages the game's shared UI layer. It builds message boxes, toasts, waiting spinners, store,
 * gacha and league popups from prefabs, and runs screen fades, bloom and menu tweens. Awake
 * publishes the instance as ZpGlobals.GlobalGUI and registers it for named events. Most of those
 * names match methods here, such as SendEnergy or InviteJoinConfirm, and the same strings are
 * handed to dialogs as their Yes names. Calls share three pieces of state: the open-popup list
 * used for overlap and close checks, a per-packet count of pending requests that keeps the spinner
 * alive, and the single general and network toasts that each creator replaces. Many flows are
 * coroutines that poll scene, fade and popup state every frame, so the order in which those
 * conditions clear decides when a popup appears.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;


/// <summary>
/// Expects the inspector to assign the fade sprite, fade alpha, collider, bloom and the dialog
/// prefabs. Several methods dereference them without a null check.
/// </summary>
public class ZpGlobalGUI : MonoBehaviour
{
	/// <summary>
	/// Picks the prefab and setup path in the CreateDialog and CreateDialogForNotice overloads.
	/// Each overload handles only some of these values and returns null for the rest.
	/// </summary>
	public enum DialogType
	{
		TweetBox,
		MessageBox,
		MessageBox_Large,
		MessageBoxModaless,
		MessageBoxWithoutClose,
		MessageBoxWithSlot,
		MessageBoxYesOrNo,
		MessageBoxYesOrNo_Large,
		MessageBoxYesOrNo_Invite,
		WaitingCircle,
		WeeklyRankingRewardDialog,
		WeeklyRankingRewardPreviewDialog,
		DailyRewardDialog,
		InduceFirstBuyDialog,
		InduceInviteDialog,
		InduceAdmission,
		AdviseUpgradePopupDialog,
		SmartPopUp,
		Notification,
		MessageBoxStore,
		OfferWithdrawn,
		LeagueChange,
		LeagueTier,
	}

	/// <summary>
	/// Each value is cast to int and passed to the slot message boxes as TitleIconImg, so the
	/// declared order gives those boxes the numbers 0, 1 and 2.
	/// </summary>
	public enum MsgBoxTitleIcon
	{
		None,
		GiftBox,
		MagicBox
	}

	/// <summary>
	/// Maps each hGUIDelegate handle to a static action. A message box then only needs to store the
	/// enum in hComfirmDelegate, and GUI_Comfirm resolves and runs the matching action.
	/// </summary>
	public class ZpGlobalGUIDelegateManager
	{
		public enum hGUIDelegate
		{
			None,
			Comfirm,
			Application_Quit,
			ReturnTo_Title,
			Tutorial_Item,
			OffLineMode,
		}

		public delegate void DialogDelegate();

		/// <summary>
		/// Filled once in the constructor. Nothing in this class adds or removes entries after
		/// that.
		/// </summary>
		private Dictionary<hGUIDelegate, DialogDelegate> DelegatePool = new Dictionary<hGUIDelegate, DialogDelegate>();

		/// <summary>
		/// Registers five of the six handles. Comfirm is the one left out, so passing it to
		/// Comfirm() only logs an error.
		/// </summary>
		public ZpGlobalGUIDelegateManager()
		{
			this.DelegatePool.Add(hGUIDelegate.None, new DialogDelegate(ZpGlobalGUI.ZpGlobalGUIDelegateManager.DialogComfirm_None));
			this.DelegatePool.Add(hGUIDelegate.Application_Quit, new DialogDelegate(ZpGlobalGUI.ZpGlobalGUIDelegateManager.DialogComfirm_Application_Quit));
			this.DelegatePool.Add(hGUIDelegate.ReturnTo_Title, new DialogDelegate(ZpGlobalGUI.ZpGlobalGUIDelegateManager.DialogComfirm_ToTitleScene));
			this.DelegatePool.Add(hGUIDelegate.Tutorial_Item, new DialogDelegate(ZpGlobalGUI.ZpGlobalGUIDelegateManager.DialogComfirm_ToTutorialItem));
			this.DelegatePool.Add(hGUIDelegate.OffLineMode, new DialogDelegate(ZpGlobalGUI.ZpGlobalGUIDelegateManager.DialogComfirm_OffLineMode));
		}

		/// <summary>
		/// Looks up the handle and runs its action synchronously on the caller's thread. An unknown
		/// handle only logs, so the caller gets no exception for a missing mapping.
		/// </summary>
		public void Comfirm(hGUIDelegate hDelegate)
		{
			DialogDelegate dialogDelegate = null;
			if (this.DelegatePool.TryGetValue(hDelegate, out dialogDelegate))
			{
				dialogDelegate();
			}
			else
			{
				ZpLog.Error(ZpLog.E_Category.None, "not find Delegate : " + hDelegate);
			}
		}

		/// <summary>
		/// Turns off win-streak defence and clears the room before asking the scene manager to
		/// enter the RESOLUTION scene. Each step is skipped when its global manager is absent.
		/// </summary>
		public static void DialogComfirm_ToTitleScene()
		{
			if (ZpGlobals.PlayerM)
			{
				ZpGlobals.PlayerM.EnableWinStraitDefence = false;
				ZpGlobals.PlayerM.ClearRoom();
			}
			if (ZpGlobals.SceneM)
			{
				ZpGlobals.SceneM.EnterScene(ZpSceneManager.RMScene.RESOLUTION);
			}
		}

		public static void DialogComfirm_ToTutorialItem()
		{
		}

		public static void DialogComfirm_None()
		{
			ZpLog.Normal(ZpLog.E_Category.None, "DialogComfirm_None");
		}

		/// <summary>
		/// Logs, then asks the PlatformManager singleton to terminate the application.
		/// </summary>
		public static void DialogComfirm_Application_Quit()
		{
			ZpLog.Normal(ZpLog.E_Category.None, "DialogComfirm_Application_Quit");
			ZpSingleton<PlatformManager>.instance.Terminate();
		}

		/// <summary>
		/// Switches to offline mode only when the game-script global exists; otherwise it just
		/// logs.
		/// </summary>
		public static void DialogComfirm_OffLineMode()
		{
			ZpLog.Normal(ZpLog.E_Category.None, "DialogComfirm_OffLineMode");
			if (ZpGameGlobals.m_ScriptGM)
			{
				ZpGameGlobals.m_ScriptGM.OffLineMode();
			}
		}
	}

	private const string kNameAnnounce = "prefabAnnounce";

	private const string kNameTweetBox = "prefabTweetBox";

	private const string kNameMessageBox = "prefabMessageBox";

	private const string kNameMessageBox_AfterUpdateNotice = "prefabMessageBox_AfterUpdateNotice";

	private const string kNameMessageBox_Large = "prefabMessageBox_Large";

	private const string kNameMessageBoxModaless = "prefabMessageBoxModaless";

	private const string kNameMessageBoxWithSlot = "prefabMessageBoxWithSlot";

	private const string kNameMessageBox_SelectItem = "prefabMessageBox_SelectItem";

	private const string kNameMessageBoxYesOrNoWithSlot = "prefabYesorNoMessageBox_WithSlot";

	private const string kNameMessageBoxYesOrNo = "prefabYesorNoMessageBox";

	private const string kNameMessageBoxYesOrNo_Invite = "prefabYesorNoMessageBox_Invite";

	private const string kNameMessageBoxYesOrNo_Large = "prefabYesorNoMessageBox_Large";

	private const string kNameMessageBoxYesOrNo_Store = "prefabYesorNoMessageBox_AppStore";

	private const string kNameMessageBoxYesOrNo_StoreFixed = "prefabYesorNoMessageBox_AppStore_Fixed";

	private const string kNameMessageBoxOfferWithdrawn = "prefabMessageBoxOfferWithdrawn";

	private const string kNameMessageBoxTutorial = "prefabMessageBoxTutorial";

	private const string kNameWaitingCircle = "prefabWaitingCircle";

	private const string kNameChatEmoticon = "prefabChatEmoticon";

	private const string kNameChatting = "prefabChatting";

	private const string kNameProfile = "prefabProfile";

	private const string kNameInputNickName = "prefabInputNickName";

	private const string kNameWeeklyRankingReward = "prefabWeeklyRankingReward";

	private const string kNameWeeklyRankingEvent = "prefabLobbyWeeklyRankingEventDialog";

	private const string kNameSchoolRankingReward = "prefabSchoolRankingReward";

	private const string kNameDailyReward = "prefabDailyRewardDialog";

	private const string kNameInduceFirstBuy = "prefabInduceFirstBuyDialog";

	private const string kNameInduceInvite = "prefabInduceInviteDialog";

	private const string kNameInduceAdmission = "prefabInduceAdmission";

	private const string kNameFriendShipStar = "prefabFriendshpStar";

	private const string kNameStraitWin = "prefabMessageBoxStraitWin";

	private const string kNameAdviseUpgradeDialog = "prefabAdviseUpgradeDialog";

	private const string kNameBuyConfirmPeriodItem = "prefabBuyConfirmPeriodItem";

	private const string kNameMessageBoxConfirmSkillGacha = "prefabMessageBoxExpertSkillGacha";

	private const string kNameVIPGradeChangeNotice = "prefabVIPGradeChangeNotice";

	private const string kNameVIPInfoDialog = "prefabVip_Tip";

	private const string kNameItemGachaInappStorePopup = "prefabItemGachaInappStorePopup";

	private const string kNameItemSpecialStorePopup = "prefabItemSpecialStorePopup";

	private const string kNameItemUpgradePopup = "prefabUpgradePopup";

	private const string kNameSmartPopUp = "prefabSmartPopUp";

	private const string kNameGachaGuidePopUp = "prefabCashGuide";

	private const string kNameFallingStarEffect = "prefabStarEffects";

	private const string kNameCarPartsLevelUpgradeEffect = "prefabCarPartsLevelUpgradeEffect";

	private const string kNameLeagueChange = "prefabLeagueChange";

	private const string kNameLeagueTier = "prefabLeagueTier";

	/// <summary>
	/// Shown only while a fade runs. Both fade coroutines enable it, and only the end of a fade-in
	/// disables it.
	/// </summary>
	public UISprite m_FadeObj;

	/// <summary>
	/// Fade overlay alpha: 1 is fully covered, 0 is clear. IsFadeInEnd reads it.
	/// </summary>
	public WidgetAlpha m_FadeInOut;

	/// <summary>
	/// Input blocker toggled by ActiveCollider and the fades. Fade-out turns it on, the end of a
	/// fade-in turns it off, and IsFadeInEnd requires it to be off.
	/// </summary>
	public Collider m_Collider;

	public MobileBloom m_Bloom;

	/// <summary>
	/// Prefab references assigned in the inspector. The CreateDialog overloads instantiate these
	/// directly, while other dialogs are loaded by path through zpPrefabLoadUtil.
	/// </summary>
	public GameObject mPrefabAnnounce;

	public GameObject mPrefabTweetBox;

	public GameObject mPrefabMessageBox;

	public GameObject mPrefabMessageBox_Large;

	public GameObject mPrefabMessageBoxModaless;

	public GameObject mPrefabMessageBoxWithSlot;

	public GameObject mPrefabMessageBoxYesOrNo;

	public GameObject mPrefabMessageBoxYesOrNo_Invite;

	public GameObject mPrefabMessageBoxYesOrNo_Large;

	public GameObject mPrefabMessageBoxStore;

	public GameObject mPrefabMessageBoxOfferWithdrawn;

	public GameObject mPrefabMessageBoxTutorial;

	public GameObject mPrefabWaitingCircle;

	public UIFont m_fontText;

	private GameObject mChatEmoticon;

	private GameObject mChatting;

	/// <summary>
	/// The one tracked spinner. CoroutineStartWaitingCircle creates it, and DestroyWaitingCircle or
	/// the timeout in CoroutineShowWaitingCircle destroys it and sets the field back to null.
	/// </summary>
	private ZpWaitingCircle mWaitingCircle;

	private GameObject mNotification;

	private ZpLobby_Profile mProfile;

	/// <summary>
	/// Last daily reward dialog created. A new one closes this one first through its close button
	/// handler.
	/// </summary>
	private ZpDailyRewardDialog mDailyReward;

	/// <summary>
	/// Non-null while the gacha store popup exists. ShowItemGachaInappStorePopup reuses it, and the
	/// gacha result steps use it to decide where the result popup is registered.
	/// </summary>
	private ZpItemGachaInappStorePopup mItemGachaInappStorePopup;

	private ZpSpecialStorePopup mSpecialStorePopup;

	private ZpItemGachaInappStore_ItemGachaContents mItemGachaContents;

	/// <summary>
	/// Set while a gacha animation object exists. The gacha coroutines and some achievement notices
	/// poll until it is null again before continuing.
	/// </summary>
	private ZpItemGachaInappStore_Gachya mGachaAnimation;

	/// <summary>
	/// Current play-event success popup. The coroutine waits while it is non-null, so these popups
	/// appear one after another.
	/// </summary>
	private ZpPlayEventSuccessView m_playEventPopup;

	private ZpGlobalGUIDelegateManager DelegateManager;

	/// <summary>
	/// General toast, separate from tweetForNetworkMessage. CreateTweetBox replaces it, and most
	/// dialog creators call CloseTweetBox on it first.
	/// </summary>
	private ZpTweetBox tweet;

	/// <summary>
	/// Toast made through CreateDialog with DialogType.TweetBox. It is kept apart from the general
	/// toast, so the CloseTweetBox calls in other creators do not touch it.
	/// </summary>
	private ZpTweetBox tweetForNetworkMessage;

	/// <summary>
	/// Cached effect instance. ShowCarPartsLevelUpgradeEffect loads a new one only after this one
	/// is destroyed.
	/// </summary>
	private GameObject m_objCarPartsLevelUpgradeEffect;

	public UILabel m_LabelVersion;

	public AnimationCurve m_MenuPositionCurve;

	/// <summary>
	/// Open popups in the order they were added; CloseLastPopup acts on the last entry. Entries can
	/// be destroyed Unity objects, and the exit and close checks count those as closable.
	/// </summary>
	private List<ZpPopupDialogBase> m_PopupDialogList = new List<ZpPopupDialogBase>();

	/// <summary>
	/// Pending request count per packet type; the spinner stays up while any key remains. Example:
	/// two adds for one type give 2, and one remove brings it to 1 without hiding the spinner.
	/// </summary>
	private Dictionary<C2SPacketEnum, int> m_dicWaitingReceivePacket = new Dictionary<C2SPacketEnum, int>();

	private ZpPopupDialogBase m_ExitDialog;

	/// <summary>
	/// Gate for the league-change popup. SetLeagueRankingChangePopup waits while it is true and
	/// then sets it. This class only ever sets it to true, so some other code has to set it to
	/// false before another league-change popup can appear.
	/// </summary>
	public bool IsMultipleScreen;

	/// <summary>
	/// The pending packet types as name strings, one entry per add. RemoveWaitingReceivePacket
	/// removes one matching name per call, and the CMD_MAX path clears the whole list.
	/// </summary>
	public List<string> string_Temp = new List<string>();

	/// <summary>
	/// Set when an invite message is sent and read later by OnSendMessage for the log call, so only
	/// the latest invite's key is kept.
	/// </summary>
	private string m_InviteFriendHashForLog;

	/// <summary>
	/// Arguments of the last ranking-change request, kept so ShowRankingChangePopupView can show a
	/// deferred popup later.
	/// </summary>
	private tagRankingInfo m_prevRankingInfoMine;

	private tagRankingInfo m_changeRankingInfoMine;

	private tagRankingProfileInfo m_rankingInfoTartget;

	/// <summary>
	/// Last league-change packet received. League_ChangeView passes it back into NET_League_Change.
	/// </summary>
	private PacketCSNtChangeLeagueInfo m_ChangeLeagueInfo;

	public ZpItemGachaInappStorePopup ItemGachaInappStorePopup
	{
		get
		{
			return this.mItemGachaInappStorePopup;
		}
	}

	public ZpItemGachaInappStore_ItemGachaContents ItemGachaContents
	{
		get
		{
			return this.mItemGachaContents;
		}
		set
		{
			this.mItemGachaContents = value;
		}
	}

	/// <summary>
	/// Exposes the same field that CreateTweetBox, DestroyTweetBox and CloseTweetBox use, so
	/// assigning here changes which toast those calls act on.
	/// </summary>
	public ZpTweetBox GetSetTweet
	{
		get
		{
			return this.tweet;
		}
		set
		{
			this.tweet = value;
		}
	}

	/// <summary>
	/// RewardEvent sets this to false when it shows a rate event; RewardEventEnd sets it to true.
	/// </summary>
	public bool NRateEventEnd { get; private set; }

	public string RecieveToken { get; set; }

	/// <summary>
	/// Runs before any Start and makes this instance the global GUI. The version label is filled
	/// only when it is assigned in the inspector.
	/// </summary>
	private void Awake()
	{
		ZpGlobals.GlobalGUI = this;
		this.DelegateManager = new ZpGlobalGUIDelegateManager();
		// Most names registered below match a method on this class, such as
		// ConfirmWinStraitDefence or SendEnergy. The friend, energy and invite names are also the
		// Yes and No names handed to dialogs further down.
		ZpEventListener.AddListener("ConfirmWinStraitDefence", this);
		ZpEventListener.AddListener(NETEVENT.NET_ROOM_INVITE_FRIEND.ToString(), this);
		ZpEventListener.AddListener(NETEVENT.NET_ROOM_INVITE_LEAVE_SERVER_RESULT.ToString(), this);
		ZpEventListener.AddListener(NETEVENT.NET_ROOM_INVITE_MOVE_SERVER_RESULT.ToString(), this);
		ZpEventListener.AddListener("InviteJoinConfirm", this);
		ZpEventListener.AddListener("InviteJoinConfirmByChangeServer", this);
		ZpEventListener.AddListener("DeneyJoinConfirm", this);
		ZpEventListener.AddListener("NET_MOVE_ROOM_INFO", this);
		ZpEventListener.AddListener("SendEnergy", this);
		ZpEventListener.AddListener("SendRequestAddFriend", this);
		ZpEventListener.AddListener("SendRemoveFriend", this);
		ZpEventListener.AddListener("SendInviteSocialFriend", this);
		ZpEventListener.AddListener("SendAcceptRequestFriend", this);
		ZpEventListener.AddListener("SendCancelRequestFriend", this);
		ZpEventListener.AddListener("SendRefuseRequestFriend", this);
		ZpEventListener.AddListener("ShowItemSellPopup", this);
		ZpEventListener.AddListener("NET_League_Change", this);
		ZpEventListener.AddListener("ShowLeagueTier", this);
		string versionText = "v" + ZpNetwork.GetVersionString();
		if (this.m_LabelVersion)
		{
			this.m_LabelVersion.text = versionText;
		}
	}

	/// <summary>
	/// Passing true to GetComponentsInChildren includes inactive children, so UIRoots that become
	/// active later are switched to FixedSize scaling too.
	/// </summary>
	private void Start()
	{
		UIRoot[] componentsInChildren = base.GetComponentsInChildren<UIRoot>(true);
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			componentsInChildren[i].scalingStyle = UIRoot.Scaling.FixedSize;
		}
	}

	/// <summary>
	/// Clears the global reference and removes this listener, so later lookups and broadcasts do
	/// not reach a destroyed object.
	/// </summary>
	private void OnDestroy()
	{
		ZpGlobals.GlobalGUI = null;
		this.DelegateManager = null;
		ZpEventListener.RemoveListener(this);
	}

	public void ActiveCollider(bool _bEnable)
	{
		this.m_Collider.enabled = _bEnable;
	}

	/// <summary>
	/// True only after a fade-in has fully finished. CoroutineFadeIn sets alpha to 0 and disables
	/// the collider as its last steps, while a fade-out enables the collider, so the screen reads
	/// false at any point during a fade-out and until the next fade-in ends.
	/// </summary>
	public bool IsFadeInEnd()
	{
		return !this.m_Collider.enabled && this.m_FadeInOut.alpha <= 0f;
	}

	/// <summary>
	/// Unity's string form of StopCoroutine only stops coroutines started with the same string,
	/// which is why the start also uses the name. Only an earlier fade-in is stopped, not a
	/// fade-out.
	/// </summary>
	public void FadeIn(float _fTime)
	{
		base.StopCoroutine("CoroutineFadeIn");
		base.StartCoroutine("CoroutineFadeIn", _fTime);
	}

	public void FadeOut(float _fTime)
	{
		base.StopCoroutine("CoroutineFadeOut");
		base.StartCoroutine("CoroutineFadeOut", _fTime);
	}

	/// <summary>
	/// Ramps alpha from 1 down to 0 over _fTime, using smoothDeltaTime. Example: with _fTime 0.5
	/// and frames of about 0.1, alpha goes 0.8, 0.6 and so on until the elapsed time reaches 0.5. A
	/// _fTime of 0 skips the loop and goes straight to clear.
	/// </summary>
	private IEnumerator CoroutineFadeIn(float _fTime)
	{
		this.m_FadeObj.enabled = true;
		float fDuration = 0f;
		this.m_FadeInOut.alpha = 1f;
		while (fDuration < _fTime)
		{
			fDuration += Time.smoothDeltaTime;
			float fAlpha = 1f - fDuration / _fTime;
			this.m_FadeInOut.alpha = fAlpha;
			yield return new WaitForEndOfFrame();
		}
		// The last loop step can overshoot _fTime and leave alpha below 0, so it is set to exactly
		// 0 here. Releasing the collider and hiding the sprite then lets IsFadeInEnd report true.
		this.m_FadeInOut.alpha = 0f;
		this.m_Collider.enabled = false;
		this.m_FadeObj.enabled = false;
	}

	/// <summary>
	/// Blocks input first, then raises alpha from 0 toward 1. Any value above 0.9 is snapped to 1.
	/// Example: _fTime 1 and 0.92 elapsed give alpha 1 rather than 0.92.
	/// </summary>
	private IEnumerator CoroutineFadeOut(float _fTime)
	{
		this.m_FadeObj.enabled = true;
		this.m_Collider.enabled = true;
		float fDuration = 0f;
		this.m_FadeInOut.alpha = 0f;
		while (fDuration < _fTime)
		{
			fDuration += Time.smoothDeltaTime;
			float fAlpha = fDuration / _fTime;
			if (fAlpha > 0.9f)
			{
				fAlpha = 1f;
			}
			this.m_FadeInOut.alpha = fAlpha;
			yield return new WaitForEndOfFrame();
		}
		// Leaves the overlay opaque with the collider on and the sprite shown; only a later
		// fade-in clears them.
		this.m_FadeInOut.alpha = 1f;
	}

	/// <summary>
	/// DEFAULT turns bloom on only on iPhone with low-spec mode off, and only if the device supports
	/// image effects and render textures. Android and every other platform get it off. FORCE turns
	/// it on without checking device support. With no scene manager it is off.
	/// </summary>
	public void UpdateBloomSetting()
	{
		bool useBloom = false;
		if (ZpGlobals.SceneM != null)
		{
			if (ZpGlobals.SceneM.m_UseBloom == ZpSceneManager.RMSwitch.DEFAULT)
			{
				if (ZpSingleton<ZpSettingManager>.instance.LOWSPEC != Setting.ON)
				{
					if (Application.platform == RuntimePlatform.Android)
					{
						useBloom = false;
					}
					else if (Application.platform == RuntimePlatform.IPhonePlayer)
					{
						useBloom = true;
					}
				}
				if (!SystemInfo.supportsImageEffects || !SystemInfo.supportsRenderTextures)
				{
					useBloom = false;
				}
			}
			else if (ZpGlobals.SceneM.m_UseBloom == ZpSceneManager.RMSwitch.FORCE)
			{
				useBloom = true;
			}
		}
		this.m_Bloom.enabled = useBloom;
	}

	/// <summary>
	/// Loads a new emoticon panel under _Parent on every call, and mChatEmoticon keeps only the
	/// latest one. Only x and y come from _vPos; the prefab's own z is kept. The return is null
	/// when the prefab has no ZpGUIChatRoom.
	/// </summary>
	public ZpGUIChatRoom ActiveChatEmoticon(ZpGUIChatRoom.MODE InMode, GameObject _Parent, bool _bUseShowBtn, Vector2 _vPos, Camera _Cam = null)
	{
		this.mChatEmoticon = zpPrefabLoadUtil.PrefabLoad(_Parent, zpPrefabLoadUtil.kPathPrefabs + "prefabChatEmoticon");
		Vector3 localPosition = this.mChatEmoticon.transform.localPosition;
		this.mChatEmoticon.transform.localPosition = new Vector3(_vPos.x, _vPos.y, localPosition.z);
		ZpGUIChatRoom chatRoom = this.mChatEmoticon.GetComponent<ZpGUIChatRoom>();
		if (chatRoom)
		{
			chatRoom.m_SetCam = _Cam;
			chatRoom.SetChatMode(InMode, _bUseShowBtn);
		}
		return chatRoom;
	}

	public void DeactiveChatEmoticon()
	{
		if (this.mChatEmoticon)
		{
			UnityEngine.Object.Destroy(this.mChatEmoticon);
			this.mChatEmoticon = null;
		}
	}

	/// <summary>
	/// Loads the chat prefab once and reuses it until DeactiveChatting destroys it and clears the
	/// field.
	/// </summary>
	public ZpChattingSystem ActiveChatting()
	{
		if (this.mChatting == null)
		{
			this.mChatting = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPrefabs + "prefabChatting");
		}
		return this.mChatting.GetComponent<ZpChattingSystem>();
	}

	public void DeactiveChatting()
	{
		if (this.mChatting)
		{
			UnityEngine.Object.Destroy(this.mChatting);
			this.mChatting = null;
		}
	}

	public void EnableWaitingCircleCollider()
	{
	}

	/// <summary>
	/// When a scene stack manager exists and allows escape, the call pops one scene.
	/// </summary>
	public void CreateExitDialog()
	{
		if (ZpSceneStackManager.mInst != null)
		{
			if (ZpSceneStackManager.mInst.UseEscape)
			{
				ZpSceneStackManager.mInst.PopScene();
			}
			else if (!this.IsPossibleShowExitPopup() || this.IsExistWaitingReceivePacket())
			{
				return;
			}
		}
		else if (!this.IsPossibleShowExitPopup() || this.IsExistWaitingReceivePacket())
		{
			return;
		}
	}

	/// <summary>
	/// Keeps one general toast: the old one is removed from the popup list and destroyed before the
	/// new one loads. The static m_bForceStartCenter is set before the load; the position variant
	/// below does not set it.
	/// </summary>
	public ZpTweetBox CreateTweetBox(string message, float fLifeTime = 3f)
	{
		if (this.tweet)
		{
			this.RemovePopupList(this.tweet);
			NGUITools.Destroy(this.tweet.gameObject);
			this.tweet = null;
		}
		ZpPopupDialogBase.m_bForceStartCenter = true;
		this.tweet = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathMessageBox + "prefabTweetBox").GetComponent<ZpTweetBox>();
		// InitTweenBox gets the prefab's own tween position, so the toast starts where the prefab
		// places it.
		this.tweet.InitTweenBox(this.tweet.m_TweenScale.transform.localPosition);
		this.tweet.TweetMessage = message;
		this.tweet.Life = fLifeTime;
		return this.tweet;
	}

	/// <summary>
	/// Same replacement rule as CreateTweetBox, but InPos sets the tween start and the center flag
	/// is left as it was.
	/// </summary>
	public ZpTweetBox CreateTweetBoxPosition(string message, Vector3 InPos, float fLifeTime = 3f)
	{
		if (this.tweet)
		{
			this.RemovePopupList(this.tweet);
			NGUITools.Destroy(this.tweet.gameObject);
			this.tweet = null;
		}
		this.tweet = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathMessageBox + "prefabTweetBox").GetComponent<ZpTweetBox>();
		this.tweet.InitTweenBox(InPos);
		this.tweet.TweetMessage = message;
		this.tweet.Life = fLifeTime;
		return this.tweet;
	}

	public ZpLobby_Profile CreateProfileDialog(ZpPlayerManager.ZpSocialUser _Info)
	{
		if (this.mProfile != null)
		{
			NGUITools.Destroy(this.mProfile);
		}
		this.mProfile = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + "prefabProfile").GetComponent<ZpLobby_Profile>();
		if (this.mProfile != null)
		{
			this.mProfile.SetUserProfileInfo(_Info);
		}
		// The broadcast runs even when the profile component is missing, and it reads
		// _Info.m_UserInfo and m_ProfileInfo directly, so both must be non-null. Listeners of
		// UpdateProfileInfo receive, in order: UID, nickname, level, VIP grade, profile index and
		// profile URL.
		ZpEventListener.Broadcast("UpdateProfileInfo", new object[]
		{
			_Info.m_UserInfo.m_UserUID,
			_Info.m_UserInfo.m_NickName,
			_Info.m_UserInfo.m_Level,
			_Info.m_UserInfo.m_VIPInfo.m_VipGrade,
			_Info.m_ProfileInfo.m_ProfileIndex,
			_Info.m_ProfileInfo.m_ProfileURL
		});
		return this.mProfile;
	}

	/// <summary>
	/// Passes _Parms unread to InitVIPinfo and returns the component, which is null when the prefab
	/// lacks it.
	/// </summary>
	public ZpVIP_GradeChangeNoticeDialog CreateVIPGradeChangeDialog(ZpParameter _Parms)
	{
		ZpVIP_GradeChangeNoticeDialog gradeChangeNotice = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + "prefabVIPGradeChangeNotice").GetComponent<ZpVIP_GradeChangeNoticeDialog>();
		if (gradeChangeNotice != null)
		{
			gradeChangeNotice.InitVIPinfo(_Parms);
		}
		return gradeChangeNotice;
	}

	public ZpVIP_InfoDialog CreateVIPInfoDialog(ZpPlayerManager.SocialUserInfo.tagUserVIPInfo _eVIPInfo)
	{
		ZpVIP_InfoDialog vipInfo = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + "prefabVip_Tip").GetComponent<ZpVIP_InfoDialog>();
		if (vipInfo != null)
		{
			vipInfo.SetVIPInfo = _eVIPInfo;
		}
		return vipInfo;
	}

	/// <summary>
	/// Uses the default notice title and body keys from the global text table.
	/// </summary>
	public GameObject CreateAfterUpdateNoticeDialog()
	{
		return this.CreateAfterUpdateNoticeDialog(ZpGlobalText.Instance.GetString("Notice_Title"), ZpGlobalText.Instance.GetString("CommingSoon_Notice1"));
	}

	/// <summary>
	/// Returns the raw GameObject. The title, message and m_HasClose set to true are applied only
	/// when the prefab carries a ZpMessageBox.
	/// </summary>
	public GameObject CreateAfterUpdateNoticeDialog(string _strTitle, string _strMessage)
	{
		GameObject dialog = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathMessageBox + "prefabMessageBox_AfterUpdateNotice");
		if (dialog != null)
		{
			ZpMessageBox messageBox = dialog.GetComponent<ZpMessageBox>();
			if (messageBox != null)
			{
				messageBox.Title = _strTitle;
				messageBox.Message = _strMessage;
				messageBox.m_HasClose = true;
			}
		}
		return dialog;
	}

	/// <summary>
	/// Instantiates the inspector tutorial prefab directly instead of loading it by path. It closes
	/// the general toast first and stores hDelegate as the confirm action.
	/// </summary>
	public GameObject CreateDialogTutorial(ZpGlobalGUIDelegateManager.hGUIDelegate hDelegate, string message, string title = "", string titleIcon = "")
	{
		GameObject dialog = null;
		this.CloseTweetBox();
		dialog = (GameObject)UnityEngine.Object.Instantiate(this.mPrefabMessageBoxTutorial);
		ZpMessageBox messageBox = dialog.GetComponent<ZpMessageBox>();
		messageBox.m_HasClose = false;
		messageBox.hComfirmDelegate = hDelegate;
		messageBox.Message = message;
		messageBox.Title = title;
		return dialog;
	}

	/// <summary>
	/// Builds a dialog whose confirm runs an hGUIDelegate action. Types without a case here, such
	/// as SmartPopUp or OfferWithdrawn, return null, so callers that chain GetComponent on the
	/// result must pass a handled type. TweetBox and WaitingCircle leave the general toast open;
	/// every other type closes it first.
	/// </summary>
	public GameObject CreateDialog(DialogType type, ZpGlobalGUIDelegateManager.hGUIDelegate hDelegate, string message, string title = "", string titleIcon = "")
	{
		GameObject dialog = null;
		if (type != DialogType.TweetBox && type != DialogType.WaitingCircle)
		{
			this.CloseTweetBox();
		}
		switch (type)
		{
		case DialogType.TweetBox:
		{
			// Replaces the network toast, not the general one. The RemovePopupList call keeps it
			// out of m_PopupDialogList, so it does not count toward IsExistPopup or the exit
			// checks.
			if (this.tweetForNetworkMessage)
			{
				this.RemovePopupList(this.tweetForNetworkMessage);
				NGUITools.Destroy(this.tweetForNetworkMessage.gameObject);
				this.tweetForNetworkMessage = null;
			}
			dialog = (GameObject)UnityEngine.Object.Instantiate(this.mPrefabTweetBox);
			this.tweetForNetworkMessage = dialog.GetComponent<ZpTweetBox>();
			this.tweetForNetworkMessage.InitTweenBox(this.tweetForNetworkMessage.m_TweenScale.transform.localPosition);
			this.tweetForNetworkMessage.TweetMessage = message;
			this.tweetForNetworkMessage.m_bAddPopupList = false;
			this.RemovePopupList(this.tweetForNetworkMessage);
			break;
		}
		case DialogType.MessageBox:
		{
			dialog = (GameObject)UnityEngine.Object.Instantiate(this.mPrefabMessageBox);
			ZpMessageBox messageBox = dialog.GetComponent<ZpMessageBox>();
			messageBox.m_HasClose = false;
			messageBox.hComfirmDelegate = hDelegate;
			messageBox.Message = message;
			messageBox.Title = title;
			break;
		}
		case DialogType.MessageBox_Large:
		{
			dialog = (GameObject)UnityEngine.Object.Instantiate(this.mPrefabMessageBox_Large);
			ZpMessageBox messageBox = dialog.GetComponent<ZpMessageBox>();
			messageBox.m_HasClose = false;
			messageBox.hComfirmDelegate = hDelegate;
			messageBox.Message = message;
			messageBox.Title = title;
			// titleIcon names an icon texture for the large box. When LoadIconTexture returns
			// null, the icon object is hidden.
			Texture iconTexture = ZpGlobals.AssetM.LoadIconTexture(titleIcon);
			if (iconTexture == null)
			{
				NGUITools.SetActive(messageBox.TextureTitleIcon.gameObject, false);
			}
			else
			{
				messageBox.TextureTitleIcon.mainTexture = iconTexture;
				NGUITools.SetActive(messageBox.TextureTitleIcon.gameObject, true);
			}
			break;
		}
		// Uses the same prefab and the same m_HasClose setting as MessageBox; only the order of
		// the title and message assignments differs.
		case DialogType.MessageBoxWithoutClose:
		{
			dialog = (GameObject)UnityEngine.Object.Instantiate(this.mPrefabMessageBox);
			ZpMessageBox messageBox = dialog.GetComponent<ZpMessageBox>();
			messageBox.m_HasClose = false;
			messageBox.hComfirmDelegate = hDelegate;
			messageBox.Title = title;
			messageBox.Message = message;
			break;
		}
		case DialogType.MessageBoxYesOrNo:
		{
			dialog = (GameObject)UnityEngine.Object.Instantiate(this.mPrefabMessageBoxYesOrNo);
			ZpMessageBox messageBox = dialog.GetComponent<ZpMessageBox>();
			messageBox.hComfirmDelegate = hDelegate;
			messageBox.Title = title;
			messageBox.Message = message;
			messageBox.m_HasClose = false;
			break;
		}
		case DialogType.MessageBoxYesOrNo_Large:
		{
			dialog = (GameObject)UnityEngine.Object.Instantiate(this.mPrefabMessageBoxYesOrNo_Large);
			ZpMessageBox messageBox = dialog.GetComponent<ZpMessageBox>();
			messageBox.hComfirmDelegate = hDelegate;
			messageBox.Title = title;
			messageBox.Message = message;
			messageBox.m_HasClose = false;
			break;
		}
		case DialogType.WaitingCircle:
		{
			dialog = (GameObject)UnityEngine.Object.Instantiate(this.mPrefabWaitingCircle);
			break;
		}
		case DialogType.AdviseUpgradePopupDialog:
		{
			dialog = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + "prefabAdviseUpgradeDialog");
			break;
		}
		case DialogType.LeagueChange:
		{
			dialog = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + "prefabLeagueChange");
			break;
		}
		case DialogType.LeagueTier:
		{
			// Unlike the other path-loaded types, this prefab is wired as a message box, so it
			// must carry ZpMessageBox or the next assignment throws.
			dialog = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + "prefabLeagueTier");
			ZpMessageBox messageBox = dialog.GetComponent<ZpMessageBox>();
			messageBox.hComfirmDelegate = hDelegate;
			messageBox.Title = title;
			messageBox.Message = message;
			messageBox.m_HasClose = false;
			break;
		}
		}
		return dialog;
	}

	/// <summary>
	/// Builds a dialog whose buttons carry event names instead of delegates. broadcastYes,
	/// broadcastNo and parms are stored on the box. The handlers in this class for such names, such
	/// as SendEnergy, take a ZpParameter. Only TweetBox leaves the general toast open here, and
	/// WaitingCircle has no case, so it returns null.
	/// </summary>
	public GameObject CreateDialog(DialogType type, string broadcastYes, string broadcastNo, string message, string title = "", ZpParameter parms = null)
	{
		GameObject dialog = null;
		if (type != DialogType.TweetBox)
		{
			this.CloseTweetBox();
		}
		switch (type)
		{
		case DialogType.TweetBox:
		{
			if (this.tweetForNetworkMessage)
			{
				this.RemovePopupList(this.tweetForNetworkMessage);
				NGUITools.Destroy(this.tweetForNetworkMessage.gameObject);
				this.tweetForNetworkMessage = null;
			}
			dialog = (GameObject)UnityEngine.Object.Instantiate(this.mPrefabTweetBox);
			this.tweetForNetworkMessage = dialog.GetComponent<ZpTweetBox>();
			this.tweetForNetworkMessage.InitTweenBox(this.tweetForNetworkMessage.m_TweenScale.transform.localPosition);
			this.tweetForNetworkMessage.TweetMessage = message;
			this.tweetForNetworkMessage.m_bAddPopupList = false;
			// A float in slot 0 overrides the toast lifetime; any other type is ignored. Example:
			// new ZpParameter(new object[]{ 5f }) gives 5 seconds, while a boxed int 5 fails the
			// type check and keeps the prefab's lifetime.
			if (parms != null && parms.Length() > 0 && parms[0].GetType() == typeof(float))
			{
				this.tweetForNetworkMessage.Life = (float)parms[0];
			}
			this.RemovePopupList(this.tweetForNetworkMessage);
			break;
		}
		case DialogType.MessageBox:
		{
			dialog = (GameObject)UnityEngine.Object.Instantiate(this.mPrefabMessageBox);
			ZpMessageBox messageBox = dialog.GetComponent<ZpMessageBox>();
			messageBox.hBroadcastYes = broadcastYes;
			messageBox.hBroadcastNo = broadcastNo;
			messageBox.Message = message;
			messageBox.Title = title;
			messageBox.Parameter = parms;
			messageBox.m_HasClose = false;
			break;
		}
		case DialogType.MessageBox_Large:
		{
			dialog = (GameObject)UnityEngine.Object.Instantiate(this.mPrefabMessageBox_Large);
			ZpMessageBox messageBox = dialog.GetComponent<ZpMessageBox>();
			messageBox.hBroadcastYes = broadcastYes;
			messageBox.hBroadcastNo = broadcastNo;
			messageBox.Message = message;
			messageBox.Title = title;
			messageBox.Parameter = parms;
			messageBox.m_HasClose = false;
			// This overload has no icon argument, so the title icon is always hidden.
			NGUITools.SetActive(messageBox.TextureTitleIcon.gameObject, false);
			break;
		}
		// The only overload that handles the modeless prefab; CoroutineDailyMission uses it.
		case DialogType.MessageBoxModaless:
		{
			dialog = (GameObject)UnityEngine.Object.Instantiate(this.mPrefabMessageBoxModaless);
			ZpMessageBox messageBox = dialog.GetComponent<ZpMessageBox>();
			messageBox.hBroadcastYes = broadcastYes;
			messageBox.hBroadcastNo = broadcastNo;
			messageBox.Message = message;
			messageBox.Title = title;
			messageBox.Parameter = parms;
			messageBox.m_HasClose = false;
			break;
		}
		case DialogType.MessageBoxWithoutClose:
		{
			dialog = (GameObject)UnityEngine.Object.Instantiate(this.mPrefabMessageBox);
			ZpMessageBox messageBox = dialog.GetComponent<ZpMessageBox>();
			messageBox.m_HasClose = false;
			messageBox.hBroadcastYes = broadcastYes;
			messageBox.hBroadcastNo = broadcastNo;
			messageBox.Message = message;
			messageBox.Title = title;
			messageBox.Parameter = parms;
			break;
		}
		case DialogType.MessageBoxYesOrNo:
		{
			dialog = (GameObject)UnityEngine.Object.Instantiate(this.mPrefabMessageBoxYesOrNo);
			ZpMessageBox messageBox = dialog.GetComponent<ZpMessageBox>();
			messageBox.hBroadcastYes = broadcastYes;
			messageBox.hBroadcastNo = broadcastNo;
			messageBox.Title = title;
			messageBox.Message = message;
			messageBox.Parameter = parms;
			messageBox.m_HasClose = false;
			break;
		}
		case DialogType.MessageBoxYesOrNo_Large:
		{
			dialog = (GameObject)UnityEngine.Object.Instantiate(this.mPrefabMessageBoxYesOrNo_Large);
			ZpMessageBox messageBox = dialog.GetComponent<ZpMessageBox>();
			messageBox.hBroadcastYes = broadcastYes;
			messageBox.hBroadcastNo = broadcastNo;
			messageBox.Title = title;
			messageBox.Message = message;
			messageBox.Parameter = parms;
			messageBox.m_HasClose = false;
			break;
		}
		// Only this overload handles OfferWithdrawn.
		case DialogType.OfferWithdrawn:
		{
			dialog = (GameObject)UnityEngine.Object.Instantiate(this.mPrefabMessageBoxOfferWithdrawn);
			ZpMessageBox messageBox = dialog.GetComponent<ZpMessageBox>();
			messageBox.hBroadcastYes = broadcastYes;
			messageBox.hBroadcastNo = broadcastNo;
			messageBox.Title = title;
			messageBox.Message = message;
			messageBox.Parameter = parms;
			messageBox.m_HasClose = false;
			break;
		}
		}
		return dialog;
	}

	/// <summary>
	/// Handles only MessageBoxYesOrNo_Invite; any other type still closes the general toast but
	/// returns null. inviteCount goes to InviteCount, and the sender's photo is written into the
	/// box's slot texture by ref.
	/// </summary>
	public GameObject CreateDialog(DialogType type, string broadcastYes, string broadcastNo, string message, string title, float inviteCount, string profileURL, int profileIndex, ZpParameter parms = null)
	{
		GameObject dialog = null;
		if (type != DialogType.TweetBox)
		{
			this.CloseTweetBox();
		}
		if (type == DialogType.MessageBoxYesOrNo_Invite)
		{
			dialog = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathMessageBox + "prefabYesorNoMessageBox_Invite");
			ZpMessageBox messageBox = dialog.GetComponent<ZpMessageBox>();
			messageBox.hBroadcastYes = broadcastYes;
			messageBox.hBroadcastNo = broadcastNo;
			messageBox.Title = title;
			messageBox.Message = message;
			messageBox.InviteCount = inviteCount;
			messageBox.Parameter = parms;
			messageBox.m_HasClose = false;
			ZpGlobals.GlobalGUI.SetProfilePhoto(profileURL, profileIndex, ref messageBox.m_SlotItemImg);
		}
		return dialog;
	}

	/// <summary>
	/// Loads the three induce popups with no further setup; other types return null.
	/// </summary>
	public GameObject CreateDialogForNotice(DialogType _type)
	{
		GameObject dialog = null;
		if (_type != DialogType.TweetBox)
		{
			this.CloseTweetBox();
		}
		switch (_type)
		{
		case DialogType.InduceFirstBuyDialog:
		{
			dialog = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + "prefabInduceFirstBuyDialog");
			break;
		}
		case DialogType.InduceInviteDialog:
		{
			dialog = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + "prefabInduceInviteDialog");
			break;
		}
		case DialogType.InduceAdmission:
		{
			dialog = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + "prefabInduceAdmission");
			break;
		}
		}
		return dialog;
	}

	/// <summary>
	/// Handles the ranking reward, ranking preview, admission and daily reward popups. The ranking
	/// reward passes parms whole to its Initialize.
	/// </summary>
	public GameObject CreateDialogForNotice(DialogType _type, ZpParameter parms)
	{
		GameObject dialog = null;
		if (_type != DialogType.TweetBox)
		{
			this.CloseTweetBox();
		}
		switch (_type)
		{
		case DialogType.WeeklyRankingRewardDialog:
		{
			dialog = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + "prefabWeeklyRankingReward");
			if (dialog)
			{
				dialog.GetComponent<ZpLobby_WeeklyRankingReward>().Initialize(parms);
			}
			break;
		}
		case DialogType.WeeklyRankingRewardPreviewDialog:
		{
			dialog = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + "prefabLobbyWeeklyRankingEventDialog");
			break;
		}
		case DialogType.InduceAdmission:
		{
			zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + "prefabInduceAdmission");
			break;
		}
		case DialogType.DailyRewardDialog:
		{
			if (this.mDailyReward != null)
			{
				this.mDailyReward.PressButton_Close();
			}
			dialog = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + "prefabDailyRewardDialog");
			if (dialog)
			{
				ZpDailyRewardDialog dailyReward = dialog.GetComponent<ZpDailyRewardDialog>();
				// parms is read by position: [0] an int, [1] a byte cast to USER_TYPE, [2] an int
				// array, and an optional [3] exit event name. With three values no exit name is
				// set; with two or fewer InitializeDailyReward is skipped. Slot 1 is unboxed as
				// byte, so a boxed int there throws. parms must not be null.
				if (parms.Length() > 2)
				{
					dailyReward.InitializeDailyReward((int)parms[0], (USER_TYPE)(byte)parms[1], parms[2] as int[]);
				}
				if (parms.Length() > 3)
				{
					dailyReward.hBroadcastExit = (string)parms[3];
				}
				this.mDailyReward = dailyReward;
			}
			break;
		}
		}
		return dialog;
	}

	/// <summary>
	/// Loads first and then closes the general toast. The price goes through AutoUINumberResize,
	/// and the confirm event name goes to hBroadcastYes.
	/// </summary>
	public GameObject CreateDialogStraitWin(int InPrice, string InBroadcastConfirm)
	{
		GameObject dialog = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathMessageBox + "prefabMessageBoxStraitWin");
		this.CloseTweetBox();
		if (dialog)
		{
			ZpMessageBoxStraitWin messageBox = dialog.GetComponent<ZpMessageBoxStraitWin>();
			if (messageBox)
			{
				messageBox.hBroadcastYes = InBroadcastConfirm;
				ZpUIHelper.AutoUINumberResize(messageBox.m_Price, InPrice);
			}
		}
		return dialog;
	}

	public GameObject CreateDialogForFriendshipList()
	{
		this.CloseTweetBox();
		return zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + "prefabFriendshpStar");
	}

	/// <summary>
	/// One flag sets both IsUpdate and m_bUseCloseBtn.
	/// </summary>
	public ZpInputNickName CreateDialogInputNickName(bool _bUseClose)
	{
		this.CloseTweetBox();
		GameObject dialog = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + "prefabInputNickName");
		ZpInputNickName inputNickName = dialog.GetComponent<ZpInputNickName>();
		inputNickName.IsUpdate = _bUseClose;
		if (inputNickName)
		{
			inputNickName.m_bUseCloseBtn = _bUseClose;
		}
		return inputNickName;
	}

	/// <summary>
	/// The slot box variants all set the static m_bForceStartClickPos before loading and differ
	/// only in which fields they fill. This one uses a confirm delegate and no item UID.
	/// </summary>
	public GameObject CreateDialogWithSlot(ZpGlobalGUIDelegateManager.hGUIDelegate hDelegate, MsgBoxTitleIcon _titleIconImg, string _titleMsg, int _itemID, string _mainMsg, bool _pixelPerfect = false, bool _isWeeklyItem = false)
	{
		GameObject dialog = null;
		this.CloseTweetBox();
		ZpPopupDialogBase.m_bForceStartClickPos = true;
		dialog = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathMessageBox + "prefabMessageBoxWithSlot");
		ZpMessageBoxWithSlot messageBox = dialog.GetComponent<ZpMessageBoxWithSlot>();
		messageBox.PixelPerfect = _pixelPerfect;
		messageBox.WeeklyItem = _isWeeklyItem;
		messageBox.hComfirmDelegate = hDelegate;
		messageBox.TitleIconImg = (int)_titleIconImg;
		messageBox.Title = _titleMsg;
		messageBox.ItemID = _itemID;
		messageBox.Message = _mainMsg;
		return dialog;
	}

	/// <summary>
	/// Adds _itemUID. In this signature the message comes before the item ID, the reverse of the
	/// first overload.
	/// </summary>
	public GameObject CreateDialogWithSlot(ZpGlobalGUIDelegateManager.hGUIDelegate hDelegate, MsgBoxTitleIcon _titleIconImg, string _titleMsg, string _mainMsg, int _itemID, long _itemUID, bool _pixelPerfect = false, bool _isWeeklyItem = false)
	{
		GameObject dialog = null;
		this.CloseTweetBox();
		ZpPopupDialogBase.m_bForceStartClickPos = true;
		dialog = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathMessageBox + "prefabMessageBoxWithSlot");
		ZpMessageBoxWithSlot messageBox = dialog.GetComponent<ZpMessageBoxWithSlot>();
		messageBox.PixelPerfect = _pixelPerfect;
		messageBox.WeeklyItem = _isWeeklyItem;
		messageBox.hComfirmDelegate = hDelegate;
		messageBox.TitleIconImg = (int)_titleIconImg;
		messageBox.Title = _titleMsg;
		messageBox.ItemID = _itemID;
		messageBox.ItemUID = _itemUID;
		messageBox.Message = _mainMsg;
		return dialog;
	}

	/// <summary>
	/// Event-name variant with Yes and cancel names and an item UID; no delegate is set.
	/// </summary>
	public GameObject CreateDialogWithSlot(string _broadcastMsg, string _cancelMsg, MsgBoxTitleIcon _titleIconImg, string _titleMsg, string _mainMsg, int _itemID, long _itemUID, bool _pixelPerfect = false, bool _isWeeklyItem = false)
	{
		GameObject dialog = null;
		this.CloseTweetBox();
		ZpPopupDialogBase.m_bForceStartClickPos = true;
		dialog = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathMessageBox + "prefabMessageBoxWithSlot");
		ZpMessageBoxWithSlot messageBox = dialog.GetComponent<ZpMessageBoxWithSlot>();
		messageBox.PixelPerfect = _pixelPerfect;
		messageBox.WeeklyItem = _isWeeklyItem;
		messageBox.hBroadcastYes = _broadcastMsg;
		messageBox.hBroadcastNo = _cancelMsg;
		messageBox.TitleIconImg = (int)_titleIconImg;
		messageBox.Title = _titleMsg;
		messageBox.ItemID = _itemID;
		messageBox.ItemUID = _itemUID;
		messageBox.Message = _mainMsg;
		return dialog;
	}

	/// <summary>
	/// Sets only a Yes name. _showEffect switches the item effect object, which the prefab must
	/// contain.
	/// </summary>
	public GameObject CreateDialogWithSlot(string _broadcastMsg, MsgBoxTitleIcon _titleIconImg, string _titleMsg, int _itemID, string _mainMsg, bool _showEffect = false)
	{
		GameObject dialog = null;
		this.CloseTweetBox();
		ZpPopupDialogBase.m_bForceStartClickPos = true;
		dialog = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathMessageBox + "prefabMessageBoxWithSlot");
		ZpMessageBoxWithSlot messageBox = dialog.GetComponent<ZpMessageBoxWithSlot>();
		messageBox.hBroadcastYes = _broadcastMsg;
		messageBox.TitleIconImg = (int)_titleIconImg;
		messageBox.Title = _titleMsg;
		messageBox.ItemID = _itemID;
		messageBox.Message = _mainMsg;
		NGUITools.SetActive(messageBox.mObj_ItemEffect.gameObject, _showEffect);
		return dialog;
	}

	/// <summary>
	/// Unlike the slot dialogs, this neither closes the toast nor sets the click-position flag; it
	/// hands all three values to Initialize.
	/// </summary>
	public void ConfirmExpertSkillGacha(int AffectID, long itemUID, bool bGacha)
	{
		GameObject dialog = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathMessageBox + "prefabMessageBoxExpertSkillGacha");
		ZpMessageBoxExpertSkillGacha messageBox = dialog.GetComponent<ZpMessageBoxExpertSkillGacha>();
		messageBox.Initialize(AffectID, itemUID, bGacha);
	}

	public GameObject CreateDialogBuyConfirmPeriodItem(int itemSN, bool _bVIP)
	{
		this.CloseTweetBox();
		ZpPopupDialogBase.m_bForceStartClickPos = true;
		GameObject dialog = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathMessageBox + "prefabBuyConfirmPeriodItem");
		if (dialog != null)
		{
			ZpBuyConfirmPeriodItem buyConfirm = dialog.GetComponent<ZpBuyConfirmPeriodItem>();
			buyConfirm.Initialize(itemSN, _bVIP);
		}
		return dialog;
	}

	/// <summary>
	/// Sets only a Yes name; parms is stored on the box with it.
	/// </summary>
	public GameObject CreateDialogYesOrNoWithSlot(string _broadcastMsg, MsgBoxTitleIcon _titleIconImg, string _titleMsg, int _itemID, string _mainMsg, ZpParameter parms = null)
	{
		GameObject dialog = null;
		this.CloseTweetBox();
		ZpPopupDialogBase.m_bForceStartClickPos = true;
		dialog = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathMessageBox + "prefabYesorNoMessageBox_WithSlot");
		ZpMessageBoxWithSlot messageBox = dialog.GetComponent<ZpMessageBoxWithSlot>();
		messageBox.hBroadcastYes = _broadcastMsg;
		messageBox.TitleIconImg = (int)_titleIconImg;
		messageBox.Title = _titleMsg;
		messageBox.ItemID = _itemID;
		messageBox.Message = _mainMsg;
		messageBox.Parameter = parms;
		return dialog;
	}

	public GameObject CreateDialogYesOrNoWithSlot(string _broadcastMsg, string _cancelMsg, MsgBoxTitleIcon _titleIconImg, string _titleMsg, int _itemID, string _mainMsg, ZpParameter parms = null)
	{
		GameObject dialog = null;
		this.CloseTweetBox();
		ZpPopupDialogBase.m_bForceStartClickPos = true;
		dialog = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathMessageBox + "prefabYesorNoMessageBox_WithSlot");
		ZpMessageBoxWithSlot messageBox = dialog.GetComponent<ZpMessageBoxWithSlot>();
		Debug.LogError("_broadcastMsg : " + _broadcastMsg);
		messageBox.hBroadcastYes = _broadcastMsg;
		messageBox.hBroadcastNo = _cancelMsg;
		messageBox.TitleIconImg = (int)_titleIconImg;
		messageBox.Title = _titleMsg;
		messageBox.ItemID = _itemID;
		messageBox.Message = _mainMsg;
		messageBox.Parameter = parms;
		return dialog;
	}

	/// <summary>
	/// The option is cast straight to ZpMessageBox.MessageBoxOption, so the two enums must keep the
	/// same numeric values.
	/// </summary>
	public GameObject CreateDialogSelectItem(string _broadcastMsg, string _cancelMsg, MsgBoxTitleIcon _titleIconImg, string _titleMsg, string _mainMsg, int _itemID, bool _bAutoClose, ZpMessageBoxSelectItem.MessageSelectItemOption _Option, ZpParameter parms = null)
	{
		GameObject dialog = null;
		this.CloseTweetBox();
		ZpPopupDialogBase.m_bForceStartClickPos = true;
		dialog = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathMessageBox + "prefabMessageBox_SelectItem");
		ZpMessageBoxSelectItem messageBox = dialog.GetComponent<ZpMessageBoxSelectItem>();
		messageBox.hBroadcastYes = _broadcastMsg;
		messageBox.hBroadcastNo = _cancelMsg;
		messageBox.TitleIconImg = (int)_titleIconImg;
		messageBox.Title = _titleMsg;
		messageBox.ItemID = _itemID;
		messageBox.Message = _mainMsg;
		messageBox.Parameter = parms;
		messageBox.m_bAutoClose = _bAutoClose;
		messageBox.SetMessageBoxOption((ZpMessageBox.MessageBoxOption)_Option);
		return dialog;
	}

	/// <summary>
	/// Slot box that also shows _itemLv, with a confirm delegate.
	/// </summary>
	public GameObject CreateDialogByMyItemStatus(ZpGlobalGUIDelegateManager.hGUIDelegate hDelegate, MsgBoxTitleIcon _titleIconImg, string _titleMsg, int _itemID, string _mainMsg, int _itemLv)
	{
		GameObject dialog = null;
		this.CloseTweetBox();
		ZpPopupDialogBase.m_bForceStartClickPos = true;
		dialog = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathMessageBox + "prefabMessageBoxWithSlot");
		ZpMessageBoxWithSlot messageBox = dialog.GetComponent<ZpMessageBoxWithSlot>();
		messageBox.hComfirmDelegate = hDelegate;
		messageBox.TitleIconImg = (int)_titleIconImg;
		messageBox.Title = _titleMsg;
		messageBox.ItemID = _itemID;
		messageBox.Message = _mainMsg;
		messageBox.ItemLv = _itemLv;
		return dialog;
	}

	/// <summary>
	/// Event-name variant; _bCastLv is stored as m_bCastLv next to the level.
	/// </summary>
	public GameObject CreateDialogByMyItemStatus(string broadcastMsg, MsgBoxTitleIcon _titleIconImg, string _titleMsg, int _itemID, string _mainMsg, int _itemLv, bool _bCastLv = false)
	{
		GameObject dialog = null;
		this.CloseTweetBox();
		ZpPopupDialogBase.m_bForceStartClickPos = true;
		dialog = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathMessageBox + "prefabMessageBoxWithSlot");
		ZpMessageBoxWithSlot messageBox = dialog.GetComponent<ZpMessageBoxWithSlot>();
		messageBox.hBroadcastYes = broadcastMsg;
		messageBox.TitleIconImg = (int)_titleIconImg;
		messageBox.Title = _titleMsg;
		messageBox.ItemID = _itemID;
		messageBox.Message = _mainMsg;
		messageBox.ItemLv = _itemLv;
		messageBox.m_bCastLv = _bCastLv;
		return dialog;
	}

	/// <summary>
	/// type only decides whether the general toast closes; the store prefab is loaded for every
	/// value.
	/// </summary>
	public GameObject CreateDialogByStore(DialogType type, string broadcastYes, string broadcastNo, string message, string message2, string title, ZpParameter parms = null)
	{
		GameObject dialog = null;
		if (type != DialogType.TweetBox)
		{
			this.CloseTweetBox();
		}
		ZpPopupDialogBase.m_bForceStartClickPos = true;
		dialog = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathMessageBox + "prefabYesorNoMessageBox_AppStore");
		ZpMessageBoxStore messageBox = dialog.GetComponent<ZpMessageBoxStore>();
		messageBox.hBroadcastYes = broadcastYes;
		messageBox.hBroadcastNo = broadcastNo;
		messageBox.Message = message;
		messageBox.Message2 = message2;
		messageBox.Title = title;
		messageBox.Parameter = parms;
		messageBox.m_HasClose = false;
		return dialog;
	}

	/// <summary>
	/// Same as CreateDialogByStore, with a third message line and the fixed-layout store prefab.
	/// </summary>
	public GameObject CreateDialogByStoreFixed(DialogType type, string broadcastYes, string broadcastNo, string message, string message2, string message3, string title, ZpParameter parms = null)
	{
		GameObject dialog = null;
		if (type != DialogType.TweetBox)
		{
			this.CloseTweetBox();
		}
		ZpPopupDialogBase.m_bForceStartClickPos = true;
		dialog = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathMessageBox + "prefabYesorNoMessageBox_AppStore_Fixed");
		ZpMessageBoxStoreFixed messageBox = dialog.GetComponent<ZpMessageBoxStoreFixed>();
		messageBox.hBroadcastYes = broadcastYes;
		messageBox.hBroadcastNo = broadcastNo;
		messageBox.Message = message;
		messageBox.Message2 = message2;
		messageBox.Message3 = message3;
		messageBox.Title = title;
		messageBox.Parameter = parms;
		messageBox.m_HasClose = false;
		return dialog;
	}

	/// <summary>
	/// First broadcasts the destroy events for other boxes and the spinner, then shows a box whose
	/// confirm runs ReturnTo_Title. A camera depth of 99 draws it above cameras with lower depth.
	/// The prefab must contain a Camera, or the depth line throws.
	/// </summary>
	public GameObject ShowReturnToLoginSceneNoticePopup(string _strMessage)
	{
		ZpGlobals.GlobalGUI.DestroyOtherMessageBox();
		GameObject dialog = this.CreateDialog(DialogType.MessageBoxWithoutClose, ZpGlobalGUIDelegateManager.hGUIDelegate.ReturnTo_Title, _strMessage, ZpGlobalText.Instance.GetString("Notice"), string.Empty);
		if (dialog != null)
		{
			dialog.GetComponentInChildren<Camera>().depth = 99f;
		}
		return dialog;
	}

	/// <summary>
	/// Starts a type's count at 1 or increments it, and appends one name to string_Temp on every
	/// call.
	/// </summary>
	private void AddWaitingReceivePacket(C2SPacketEnum _ePacketType)
	{
		if (this.m_dicWaitingReceivePacket.ContainsKey(_ePacketType))
		{
			this.m_dicWaitingReceivePacket[_ePacketType]++;
		}
		else
		{
			this.m_dicWaitingReceivePacket.Add(_ePacketType, 1);
		}
		this.string_Temp.Add(_ePacketType.ToString());
	}

	/// <summary>
	/// CMD_MAX clears all counts and names. For any other type the count drops by one, and the key
	/// is removed once it is at 1 or when _bAllClaer is set. Example: a count of 3 becomes 2 with
	/// _bAllClaer false, and is removed at once with true. Types not present are ignored.
	/// </summary>
	private void RemoveWaitingReceivePacket(C2SPacketEnum _ePacketType, bool _bAllClaer = false)
	{
		if (_ePacketType == C2SPacketEnum.CMD_MAX)
		{
			this.m_dicWaitingReceivePacket.Clear();
			this.string_Temp.Clear();
		}
		else if (this.m_dicWaitingReceivePacket.ContainsKey(_ePacketType))
		{
			if (_bAllClaer || this.m_dicWaitingReceivePacket[_ePacketType] <= 1)
			{
				this.m_dicWaitingReceivePacket.Remove(_ePacketType);
			}
			else
			{
				this.m_dicWaitingReceivePacket[_ePacketType]--;
			}
			this.string_Temp.Remove(_ePacketType.ToString());
		}
	}

	public bool IsExistWaitingReceivePacket(C2SPacketEnum _ePacketType)
	{
		return this.m_dicWaitingReceivePacket.ContainsKey(_ePacketType);
	}

	public bool IsExistWaitingReceivePacket()
	{
		return this.m_dicWaitingReceivePacket.Count > 0;
	}

	/// <summary>
	/// Drops every count, stops the pending start and timeout coroutines, and removes the spinner
	/// one second later; string_Temp is left as it is.
	/// </summary>
	public void ClearWaitingReceivePacket()
	{
		this.m_dicWaitingReceivePacket.Clear();
		base.StopCoroutine("CoroutineStartWaitingCircle");
		base.StopCoroutine("CoroutineShowWaitingCircle");
		base.StartCoroutine("CoroutineDestroyWatingCircle", 1f);
	}

	/// <summary>
	/// Returns false and tracks nothing when networking is off or TCP is not connected. If
	/// something is already pending, the earlier start sequence and spinner are torn down, and the
	/// earlier counts stay. The six values are packed by position: start delay, height,
	/// hide-background flag, timeout, disconnect flag and callback. Example: with the defaults the
	/// spinner rotates after 2 s, and the timeout fires 15 s after that, 17 s after the call.
	/// </summary>
	public bool StartWaitingCircle(C2SPacketEnum _ePacketType, float startSecond = 2f, float waitSecond = 15f, float _fHeightPos = 0f, bool _bHideBG = true, bool afterDisconnect = true, Action callbackEvent = null)
	{
		if (!ZpGlobals.UsingNetwork)
		{
			return false;
		}
		if (!ZpGlobals.Network.IsConnectionTCP)
		{
			return false;
		}
		if (this.IsExistWaitingReceivePacket())
		{
			base.StopCoroutine("CoroutineStartWaitingCircle");
			base.StopCoroutine("CoroutineDestroyWatingCircle");
			this.DestroyWaitingCircle();
		}
		this.AddWaitingReceivePacket(_ePacketType);
		base.StartCoroutine("CoroutineStartWaitingCircle", new ZpParameter(new object[]
		{
			startSecond,
			_fHeightPos,
			_bHideBG,
			waitSecond,
			afterDisconnect,
			callbackEvent
		}));
		return true;
	}

	/// <summary>
	/// Same as StopWaitingCircle, except the spinner is removed InDelay seconds later. While other
	/// packets are still pending, nothing is stopped.
	/// </summary>
	public void StopWaitingCircleDelay(C2SPacketEnum _ePacketType, float InDelay, bool _bAllClaer = false)
	{
		this.RemoveWaitingReceivePacket(_ePacketType, _bAllClaer);
		if (!this.IsExistWaitingReceivePacket())
		{
			base.StopCoroutine("CoroutineStartWaitingCircle");
			base.StopCoroutine("CoroutineShowWaitingCircle");
			base.StartCoroutine("CoroutineDestroyWatingCircle", InDelay);
		}
	}

	/// <summary>
	/// Ends without creating anything if the network reports a disconnection. Otherwise the spinner
	/// object is created at once with the background hidden, and it only rotates and takes the
	/// caller's height and background setting after the start delay. A request stopped within that
	/// delay therefore never shows a rotating circle.
	/// </summary>
	private IEnumerator CoroutineStartWaitingCircle(ZpParameter _param)
	{
		if (ZpGlobals.Network.CheckNetworkDisconnection())
		{
			yield break;
		}
		this.mWaitingCircle = this.CreateDialog(DialogType.WaitingCircle, ZpGlobalGUIDelegateManager.hGUIDelegate.None, string.Empty, string.Empty, string.Empty).GetComponent<ZpWaitingCircle>();
		this.mWaitingCircle.m_bHideBG = true;
		yield return new WaitForSeconds((float)_param[0]);
		// The null check covers a spinner destroyed during the delay; the timeout coroutine still
		// starts in that case.
		if (this.mWaitingCircle != null)
		{
			this.mWaitingCircle.StartCircleRotation();
			this.mWaitingCircle.m_fHeightPos = (float)_param[1];
			this.mWaitingCircle.m_bHideBG = (bool)_param[2];
		}
		// Slots 3 to 5 are repacked as slots 0 to 2 for CoroutineShowWaitingCircle.
		base.StartCoroutine("CoroutineShowWaitingCircle", new ZpParameter(new object[]
		{
			(float)_param[3],
			(bool)_param[4],
			(Action)_param[5]
		}));
	}

	/// <summary>
	/// Waits InDelay seconds, then removes the spinner.
	/// </summary>
	private IEnumerator CoroutineDestroyWatingCircle(float InDelay)
	{
		yield return new WaitForSeconds(InDelay);
		this.DestroyWaitingCircle();
	}

	/// <summary>
	/// With the default CMD_NONE nothing is removed unless CMD_NONE itself was added, so the
	/// spinner goes away only if no packets are pending; CMD_MAX clears all counts. Once the count
	/// map is empty, the start and timeout coroutines are stopped and the spinner is removed at
	/// once.
	/// </summary>
	public void StopWaitingCircle(C2SPacketEnum _ePacketType = C2SPacketEnum.CMD_NONE, bool _bAllClaer = false)
	{
		this.RemoveWaitingReceivePacket(_ePacketType, _bAllClaer);
		if (!this.IsExistWaitingReceivePacket())
		{
			base.StopCoroutine("CoroutineStartWaitingCircle");
			base.StopCoroutine("CoroutineShowWaitingCircle");
			this.DestroyWaitingCircle();
		}
	}

	/// <summary>
	/// When this instance holds no spinner, it broadcasts OnDestroyWaitingCircle to its listeners
	/// instead.
	/// </summary>
	private void DestroyWaitingCircle()
	{
		if (null != this.mWaitingCircle)
		{
			this.mWaitingCircle.Destroy_Self();
			this.mWaitingCircle = null;
		}
		else
		{
			ZpEventListener.Broadcast("OnDestroyWaitingCircle", new object[0]);
		}
	}

	/// <summary>
	/// The price is m_WinStraitBackup times the strait_defence_price_level constant. Example: a
	/// backup of 4 and a constant of 3 give 12. The offer appears only when the player has enough
	/// cash, but the defence flag is cleared whenever there is a streak backup.
	/// </summary>
	public void DialogWinStraitDefence()
	{
		long num = 3L;
		ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("strait_defence_price_level", out num);
		ZpRoomPlayer roomPlayerLocal = ZpGlobals.PlayerM.GetRoomPlayerLocal();
		if (roomPlayerLocal && roomPlayerLocal.m_WinStraitBackup > 0)
		{
			int num2 = roomPlayerLocal.m_WinStraitBackup * (int)num;
			if (ZpItemUtil.CheckEnoughCash(num2, false))
			{
				this.CreateDialogStraitWin(num2, "ConfirmWinStraitDefence");
			}
			ZpGlobals.PlayerM.EnableWinStraitDefence = false;
		}
	}

	/// <summary>
	/// Its name matches both the event registered in Awake and the Yes name given to the strait-win
	/// dialog.
	/// </summary>
	private void ConfirmWinStraitDefence()
	{
		ZpGlobals.Network.SendTCP_WaitingRoom_DefenceWinStrait();
	}

	public void DialogDailyMissionComplete()
	{
		base.StartCoroutine("CoroutineDailyMission");
	}

	/// <summary>
	/// Clears the daily-complete flag at once and waits 2.5 s. It then clears other boxes, shows a
	/// modeless box whose Yes name is SHOW_NEXT_POPUP_DIALOG, and destroys that box 10 s later if
	/// it still exists.
	/// </summary>
	private IEnumerator CoroutineDailyMission()
	{
		if (ZpGlobals.PlayerM)
		{
			ZpGlobals.PlayerM.IsDailyComplete = false;
		}
		yield return new WaitForSeconds(2.5f);
		this.DestroyOtherMessageBox();
		GameObject ADialog = ZpGlobals.GlobalGUI.CreateDialog(DialogType.MessageBoxModaless, "SHOW_NEXT_POPUP_DIALOG", string.Empty, ZpGlobalText.Instance.GetString("DaylyEventMission_Msg"), ZpGlobalText.Instance.GetString("DaylyEventMission_Title"), null);
		yield return new WaitForSeconds(10f);
		if (ADialog)
		{
			NGUITools.Destroy(ADialog);
		}
		yield break;
	}

	/// <summary>
	/// Works only through broadcasts, so it reaches only boxes and spinners listening for these two
	/// events. It does not touch either toast or m_PopupDialogList.
	/// </summary>
	public void DestroyOtherMessageBox()
	{
		ZpEventListener.Broadcast("OnDestroyWaitingCircle", new object[0]);
		ZpEventListener.Broadcast("OnDestroyMessageBox", new object[0]);
	}

	/// <summary>
	/// Destroys the general toast immediately, while CloseTweetBox goes through the box's close
	/// handler.
	/// </summary>
	public void DestroyTweetBox()
	{
		if (this.tweet != null)
		{
			this.RemovePopupList(this.tweet);
			NGUITools.Destroy(this.tweet.gameObject);
			this.tweet = null;
		}
	}

	/// <summary>
	/// Returns whether a network toast existed; the field itself is not cleared here.
	/// </summary>
	public bool CloseNetworkMessageTweetBox()
	{
		if (this.tweetForNetworkMessage != null)
		{
			this.tweetForNetworkMessage.PressButton_Close();
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns true when a general toast existed and its close handler was pressed; the field is
	/// not cleared here.
	/// </summary>
	public bool CloseTweetBox()
	{
		if (this.tweet)
		{
			this.tweet.PressButton_Close();
			return true;
		}
		return false;
	}

	/// <summary>
	/// Timeout path: after parm[0] seconds the spinner is removed, the TCP link is dropped when
	/// parm[1] is true, and the optional callback runs last. StopWaitingCircle stops this coroutine
	/// by name, which is how a reply that arrives in time prevents the disconnect.
	/// </summary>
	private IEnumerator CoroutineShowWaitingCircle(ZpParameter parm)
	{
		yield return new WaitForSeconds((float)parm[0]);
		if (null != this.mWaitingCircle)
		{
			this.mWaitingCircle.Destroy_Self();
			this.mWaitingCircle = null;
		}
		else
		{
			ZpEventListener.Broadcast("OnDestroyWaitingCircle", new object[0]);
		}
		bool isDisconnect = (bool)parm[1];
		if (isDisconnect)
		{
			ZpGlobals.Network.DisconnectTCP(true);
		}
		Action callbackEvent = (Action)parm[2];
		if (callbackEvent != null)
		{
			callbackEvent();
		}
		yield break;
	}

	/// <summary>
	/// Runs the action for a box's hGUIDelegate. It must not be called after OnDestroy, which sets
	/// DelegateManager to null.
	/// </summary>
	public void GUI_Comfirm(ZpGlobalGUIDelegateManager.hGUIDelegate hDelegate)
	{
		this.DelegateManager.Comfirm(hDelegate);
	}

	/// <summary>
	/// Ignores duplicate adds. A newly added popup is checked against the others and moved if its
	/// bounds overlap one of them.
	/// </summary>
	public void AddPopupList(ZpPopupDialogBase _popup)
	{
		if(!this.m_PopupDialogList.Contains(_popup))
		{
			this.m_PopupDialogList.Add(_popup);
			this.CheckOverlapPopup(_popup);
		}
	}

	public void RemovePopupList(ZpPopupDialogBase _popup)
	{
		this.m_PopupDialogList.Remove(_popup);
	}

	/// <summary>
	/// Forgets every popup without closing any of them.
	/// </summary>
	public void ClearPopupList()
	{
		this.m_PopupDialogList.Clear();
	}

	public bool IsExistPopup()
	{
		return this.m_PopupDialogList.Count > 0;
	}

	/// <summary>
	/// True for an empty list, or when every entry is destroyed or reports IsClosePossible.
	/// Example: three entries with one refusing give 2 of 3 and return false.
	/// </summary>
	public bool IsPossibleShowExitPopup()
	{
		if (this.IsExistPopup())
		{
			int closableCount = 0;
			foreach (ZpPopupDialogBase current in this.m_PopupDialogList)
			{
				if (current)
				{
					if (current.IsClosePossible())
					{
						closableCount++;
					}
				}
				else
				{
					closableCount++;
				}
			}
			return this.m_PopupDialogList.Count == closableCount;
		}
		return true;
	}

	/// <summary>
	/// Restores every live popup's alpha and scale tween; destroyed entries are skipped.
	/// </summary>
	public void ShowExistPopup()
	{
		if (this.IsExistPopup())
		{
			foreach (ZpPopupDialogBase current in this.m_PopupDialogList)
			{
				if (current)
				{
					current.RestoreTweenAlphaScale(Vector3.zero);
				}
			}
		}
	}

	/// <summary>
	/// Hides every live popup through its alpha and scale tween; destroyed entries are skipped.
	/// </summary>
	public void HideAllPopup()
	{
		if (this.IsExistPopup())
		{
			foreach (ZpPopupDialogBase current in this.m_PopupDialogList)
			{
				if (current)
				{
					current.HideTweenAlphaScale(Vector3.zero);
				}
			}
		}
	}

	/// <summary>
	/// Acts only on the most recently added entry. A destroyed last entry returns false without
	/// trying earlier ones, and _bForce bypasses IsClosePossible.
	/// </summary>
	public bool CloseLastPopup(bool _bForce = false)
	{
		if (this.IsExistPopup())
		{
			ZpPopupDialogBase zpPopupDialogBase = this.m_PopupDialogList[this.m_PopupDialogList.Count - 1];
			if (zpPopupDialogBase != null)
			{
				if (zpPopupDialogBase.IsClosePossible() || _bForce)
				{
					zpPopupDialogBase.PressButton_Close();
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Returns true only if every entry was closed or was already destroyed. Unlike
	/// IsPossibleShowExitPopup, an empty list gives false. A popup's close also closes the tweet,
	/// which leaves the list at once, so the loop goes over a copy of it.
	/// </summary>
	public bool CloseAllPopup(bool _bForce = false)
	{
		if (this.IsExistPopup())
		{
			int closedCount = 0;
			foreach (ZpPopupDialogBase current in this.m_PopupDialogList.ToArray())
			{
				if (current)
				{
					if (current.IsClosePossible() || _bForce)
					{
						// Uses the ESC close path, while CloseLastPopup uses the button close
						// path.
						current.PressESCkey_Close();
						closedCount++;
					}
				}
				else
				{
					closedCount++;
				}
			}
			return this.m_PopupDialogList.Count == closedCount;
		}
		return false;
	}

	/// <summary>
	/// A popup that has not started returns false and is not moved. On the first overlap found, the
	/// popup is repositioned and the whole check runs again from the top of the list, and that
	/// result is returned. True means no overlap remains.
	/// </summary>
	public bool CheckOverlapPopup(ZpPopupDialogBase _popup)
	{
		if (!_popup.IsStart)
		{
			return false;
		}
		foreach (ZpPopupDialogBase current in this.m_PopupDialogList)
		{
			if (_popup != current && _popup.CheckBoundsOverlap(current.GetBounds()))
			{
				_popup.RepositionPopup(true);
				if (this.CheckOverlapPopup(_popup))
				{
					return true;
				}
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Tweens _Go from _vFrom to _vTo. Showing eases out and hiding eases in, both shaped by
	/// m_MenuPositionCurve. _Recieve and _Function name the object and method notified when the
	/// tween finishes.
	/// </summary>
	public TweenPosition ShowMenu(bool _bShow, GameObject _Go, float _fDuration, float _fDelay, Vector3 _vFrom, Vector3 _vTo, bool _bIgnoreTimeScale = true, GameObject _Recieve = null, string _Function = null)
	{
		TweenPosition tweenPosition = TweenPosition.Begin(_Go, _fDuration, _vTo);
		tweenPosition.method = (_bShow ? UITweener.Method.EaseOut : UITweener.Method.EaseIn);
		tweenPosition.animationCurve = this.m_MenuPositionCurve;
		tweenPosition.from = _vFrom;
		tweenPosition.delay = _fDelay;
		tweenPosition.eventReceiver = _Recieve;
		tweenPosition.callWhenFinished = _Function;
		tweenPosition.ignoreTimeScale = _bIgnoreTimeScale;
		return tweenPosition;
	}

	/// <summary>
	/// Same as the other ShowMenu, but the caller picks the easing method and this class sets no
	/// curve.
	/// </summary>
	public TweenPosition ShowMenu(bool _bShow, GameObject _Go, float _fDuration, float _fDelay, Vector3 _vFrom, Vector3 _vTo, UITweener.Method _Method, bool _bIgnoreTimeScale = true, GameObject _Recieve = null, string _Function = null)
	{
		TweenPosition tweenPosition = TweenPosition.Begin(_Go, _fDuration, _vTo);
		tweenPosition.method = _Method;
		tweenPosition.from = _vFrom;
		tweenPosition.delay = _fDelay;
		tweenPosition.eventReceiver = _Recieve;
		tweenPosition.callWhenFinished = _Function;
		tweenPosition.ignoreTimeScale = _bIgnoreTimeScale;
		return tweenPosition;
	}

	/// <summary>
	/// When _recieve is null, finish notifications go to this object.
	/// </summary>
	public TweenAlpha TweenAlphaAnimation(GameObject _target, float _fTartgetAlpha, float _fDuration, float _fDelay, UITweener.Method _method, GameObject _recieve = null, string _strFunction = null)
	{
		TweenAlpha tweenAlpha = TweenAlpha.Begin(_target, _fDuration, _fTartgetAlpha);
		tweenAlpha.delay = _fDelay;
		tweenAlpha.method = _method;
		tweenAlpha.eventReceiver = ((!(_recieve == null)) ? _recieve : base.gameObject);
		tweenAlpha.callWhenFinished = _strFunction;
		return tweenAlpha;
	}

	/// <summary>
	/// Buckets the level by tens: 0 to 9 green, 10 to 19 cyan, 20 to 29 blue, 30 to 39 violet,
	/// everything else red. Example: level 25 gives 3_blue, and a negative level also falls through
	/// to 5_red.
	/// </summary>
	public string GetSpriteNameLevelT(int _nLevel)
	{
		string result = string.Empty;
		if (0 <= _nLevel && _nLevel < 10)
		{
			result = "1_green";
		}
		else if (10 <= _nLevel && _nLevel < 20)
		{
			result = "2_cyan";
		}
		else if (20 <= _nLevel && _nLevel < 30)
		{
			result = "3_blue";
		}
		else if (30 <= _nLevel && _nLevel < 40)
		{
			result = "4_violet";
		}
		else
		{
			result = "5_red";
		}
		return result;
	}

	/// <summary>
	/// For the web index, one of four built-in icons is chosen at random as the fallback (the int
	/// form of Random.Range excludes 4, giving 0 to 3) and a download starts. If the URL is missing
	/// or the download does not start, the fallback is shown directly. Other indexes are first
	/// clamped up to 0: 5 and above load a league tier icon from the league table, and 0 to 4 load
	/// the matching built-in icon.
	/// </summary>
	public void SetProfilePhoto(string _strPhotoURL, int _nPhotoIndex, ref UITexture _texture)
	{
		if (_nPhotoIndex == ZpConst.USER_PROFILE_WEB_INDEX)
		{
			Texture2D texture2D = ZpGlobals.AssetM.LoadIconTexture(ZpLobby_Profile.IMG_ROOT_PATH + UnityEngine.Random.Range(0, 4));
			if (string.IsNullOrEmpty(_strPhotoURL) || !ZpSingleton<ZpDownloadTextureManager>.instance.StartDownload(_strPhotoURL, _texture, texture2D))
			{
				_texture.mainTexture = texture2D;
			}
		}
		else
		{
			if (_nPhotoIndex < 0)
			{
				_nPhotoIndex = 0;
			}
			if (_nPhotoIndex >= 5)
			{
				string text = ZpLobby_Profile.IMG_League_PATH;
				ZpCSVLeague.tagLeagueSystem systemClassTier = ZpCSVDataPool.Instance.IfLeague.GetSystemClassTier(_nPhotoIndex);
				_texture.mainTexture = ZpGlobals.AssetM.LoadIconTexture(text + ZpCSVDataPool.Instance.IfLeague.GetSystemIconName(systemClassTier.Tclass, systemClassTier.Ttier));
			}
			else
			{
				_texture.mainTexture = ZpGlobals.AssetM.LoadIconTexture(ZpLobby_Profile.IMG_ROOT_PATH + ZpUtility.ConvertToString(_nPhotoIndex));
			}
		}
	}

	/// <summary>
	/// Maps the three base avatar classes to indexes 1, 2 and 3. Any other class uses the web
	/// index, so its photo comes from the URL or the random fallback.
	/// </summary>
	public void SetProfilePhoto(string _strPhotoURL, BMAvatarClass _eCharacterType, ref UITexture _texture)
	{
		int profileImageIndex = 0;
		switch (_eCharacterType)
		{
		case BMAvatarClass.RIO:
			profileImageIndex = 1;
			break;
		case BMAvatarClass.VANILLA:
			profileImageIndex = 2;
			break;
		case BMAvatarClass.TOTO:
			profileImageIndex = 3;
			break;
		default:
			profileImageIndex = ZpConst.USER_PROFILE_WEB_INDEX;
			break;
		}
		this.SetProfilePhoto(_strPhotoURL, profileImageIndex, ref _texture);
	}

	/// <summary>
	/// AI players take their picture from the top character item. One avatar class loads that
	/// item's icon from the item DB under the profile texture path; the other classes go through
	/// the avatar overload with _strThumnail. Human players use their own profile index. A null
	/// texture does nothing.
	/// </summary>
	public void SetPlayerProfilePhoto(BMPlayerType _ePlayerType, int _nCharacterTopID, int _nProfileImgIndex, string _strThumnail, ref UITexture _texture)
	{
		if (_texture != null)
		{
			if (_ePlayerType == BMPlayerType.AI)
			{
				BMAvatarClass avatarType = ZpItemUtil.GetAvatarType(_nCharacterTopID);
				if (avatarType == BMAvatarClass.DISNEY)
				{
					string iconPath = ZpItemUtil.GetTexturePath(TexturePath.PROFILE) + (string)ZpItemDB.Instance.GetItemDB(_nCharacterTopID, KEY_ITEMDB.s_Icon);
					_texture.mainTexture = ZpGlobals.AssetM.LoadIconTexture(iconPath);
				}
				else
				{
					ZpGlobals.GlobalGUI.SetProfilePhoto(_strThumnail, avatarType, ref _texture);
				}
			}
			else
			{
				ZpGlobals.GlobalGUI.SetProfilePhoto(_strThumnail, _nProfileImgIndex, ref _texture);
			}
		}
	}

	/// <summary>
	/// Runs only when online, with a popup dialog manager present and a VIP change pending. It
	/// broadcasts the new grade, then schedules the next queued popup.
	/// </summary>
	public void NoticeVIPGradeChange(VIP_GRADE _eGrade)
	{
		if (ZpGlobals.UsingNetwork && !ZpGlobals.PopUpDialogManagerIsNull() && ZpGlobals.PlayerM.VIPGradeChange != VIPUpgrade.NONE)
		{
			ZpEventListener.Broadcast("VIP_GRADE_CHANGE_NOTICE", new object[]
			{
				_eGrade
			});
			this.ShowNextPopupDialog();
		}
	}

	/// <summary>
	/// Restarting by name keeps a single waiter, so several calls lead to one
	/// SHOW_NEXT_POPUP_DIALOG once the conditions clear.
	/// </summary>
	public void ShowNextPopupDialog()
	{
		base.StopCoroutine("CoroutineShowPopup");
		base.StartCoroutine("CoroutineShowPopup");
	}

	/// <summary>
	/// Polls every frame until all of these hold: the main scene is current, the main-menu tutorial
	/// is done, the task bar (if present) is shown and not in model view, and no popup is open.
	/// </summary>
	private IEnumerator CoroutineShowPopup()
	{
		ZpTaskBar taskBar = ZpTaskBar.TaskBar();
		while (ZpGlobals.SceneM.CurrentScene != ZpSceneManager.RMScene.LOAD_MAIN || !ZpGlobals.PlayerM.IsCompleteTutorialInMainMenu || (taskBar != null && taskBar.IsModelViewMode) || (taskBar != null && !taskBar.IsShowState()) || this.IsExistPopup())
		{
			yield return null;
		}
		ZpGlobals.PopUpDialogManager.SHOW_NEXT_POPUP_DIALOG();
		yield break;
	}

	/// <summary>
	/// Same checks and steps as NoticeVIPGradeChange.
	/// </summary>
	public void VIPGradeChangeNotice(VIP_GRADE _eGrade)
	{
		if (ZpGlobals.UsingNetwork && !ZpGlobals.PopUpDialogManagerIsNull() && ZpGlobals.PlayerM.VIPGradeChange != VIPUpgrade.NONE)
		{
			ZpEventListener.Broadcast("VIP_GRADE_CHANGE_NOTICE", new object[]
			{
				_eGrade
			});
			this.ShowNextPopupDialog();
		}
	}

	/// <summary>
	/// Restarted by name, so a new call drops any walk already in progress.
	/// </summary>
	public void ShowPlayEventSussecePopUp()
	{
		base.StopCoroutine("CoroutineShowPlayEventSussecePopUp");
		base.StartCoroutine("CoroutineShowPlayEventSussecePopUp");
	}

	/// <summary>
	/// Waits for any open success popup to close, then compares every event with every user record.
	/// Each pair with equal type and action, and a condition equal to the user value, shows one
	/// popup and waits until it is gone. Example: two matching pairs give two popups, one after the
	/// other.
	/// </summary>
	private IEnumerator CoroutineShowPlayEventSussecePopUp()
	{
		if (ZpGlobals.PlayerM.PlayEventInfo != null && ZpGlobals.PlayerM.UserPlayEventInfo != null)
		{
			while (this.m_playEventPopup != null)
			{
				yield return null;
			}
			for (int i = 0; i < ZpGlobals.PlayerM.PlayEventInfo.Count; i++)
			{
				for (int j = 0; j < ZpGlobals.PlayerM.UserPlayEventInfo.Count; j++)
				{
					AldaRo.KMGuerrillaEventInfo eventInfo = ZpGlobals.PlayerM.PlayEventInfo[i];
					AldaRo.KMGuerrillaData userEventInfo = ZpGlobals.PlayerM.UserPlayEventInfo[j];
					if (eventInfo.Type == userEventInfo.Type && eventInfo.Action == userEventInfo.Action && eventInfo.Condition == userEventInfo.Value)
					{
						this.m_playEventPopup = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + "prefabPlayEventSuccess").GetComponent<ZpPlayEventSuccessView>();
						if (this.m_playEventPopup != null)
						{
							this.m_playEventPopup.InitView(eventInfo);
						}
						while (this.m_playEventPopup != null)
						{
							yield return null;
						}
					}
				}
			}
		}
		yield break;
	}

	/// <summary>
	/// Calls ShowRankingChangePopup again with the stored arguments, which shows a deferred popup.
	/// </summary>
	public void ShowRankingChangePopupView()
	{
		this.ShowRankingChangePopup(this.m_prevRankingInfoMine, this.m_changeRankingInfoMine, this.m_rankingInfoTartget);
	}

	/// <summary>
	/// PlayerM.ShowRankingChangePopupView works as a deferral flag. If it is false: outside a
	/// waiting room and not in game, the popup starts; in a waiting room in item, speed or their
	/// league modes, the flag is set and the popup waits for a later call; in other modes it shows
	/// now. If it is true, the flag is cleared and the popup starts.
	/// </summary>
	public void ShowRankingChangePopup(tagRankingInfo _prevRankingInfoMine, tagRankingInfo _changeRankingInfoMine, tagRankingProfileInfo _rankingInfoTartget)
	{
		this.m_prevRankingInfoMine = _prevRankingInfoMine;
		this.m_changeRankingInfoMine = _changeRankingInfoMine;
		this.m_rankingInfoTartget = _rankingInfoTartget;
		if (!ZpGlobals.PlayerM.ShowRankingChangePopupView)
		{
			if (ZpGlobals.SceneM.WaitingRoom == null)
			{
				ZpGlobals.PlayerM.ShowRankingChangePopupView = false;
				if (ZpGlobals.Network.GetNetState() != NET_STATE.GAME)
				{
					base.StopCoroutine("CoroutineChangeRankingPopup");
					base.StartCoroutine(this.CoroutineChangeRankingPopup(_prevRankingInfoMine, _changeRankingInfoMine, _rankingInfoTartget));
				}
			}
			if (ZpGlobals.SceneM.WaitingRoom)
			{
				switch (ZpGlobals.SceneM.WaitingRoom.GameMode)
				{
				case SolleNixMode.ITEM:
				case SolleNixMode.SPEED:
				case SolleNixMode.LEAGUE_ITEM:
				case SolleNixMode.LEAGUE_SPEED:
					ZpGlobals.PlayerM.ShowRankingChangePopupView = true;
					break;
				default:
					ZpGlobals.PlayerM.ShowRankingChangePopupView = false;
					base.StopCoroutine("CoroutineChangeRankingPopup");
					base.StartCoroutine(this.CoroutineChangeRankingPopup(_prevRankingInfoMine, _changeRankingInfoMine, _rankingInfoTartget));
					break;
				}
			}
		}
		else
		{
			ZpGlobals.PlayerM.ShowRankingChangePopupView = false;
			base.StopCoroutine("CoroutineChangeRankingPopup");
			base.StartCoroutine(this.CoroutineChangeRankingPopup(_prevRankingInfoMine, _changeRankingInfoMine, _rankingInfoTartget));
		}
	}

	/// <summary>
	/// Waits in order for: the main or waiting-room scene, the end of the fade-in, that scene's own
	/// UI (the waiting room active or the lobby right menu shown), and no open popup. It then loads
	/// and fills the ranking change popup.
	/// </summary>
	private IEnumerator CoroutineChangeRankingPopup(tagRankingInfo prevRankingInfoMine, tagRankingInfo changeRankingInfoMine, tagRankingProfileInfo rankingInfoTartget)
	{
		ZpSceneManager sceneMng = ZpGlobals.SceneM;
		while (sceneMng.CurrentScene != ZpSceneManager.RMScene.LOAD_MAIN && sceneMng.CurrentScene != ZpSceneManager.RMScene.WAITING_ROOM)
		{
			yield return null;
		}
		while (!this.IsFadeInEnd())
		{
			yield return null;
		}
		if (sceneMng.CurrentScene == ZpSceneManager.RMScene.WAITING_ROOM)
		{
			while (!sceneMng.WaitingRoom.IsActive)
			{
				yield return null;
			}
		}
		else if (sceneMng.CurrentScene == ZpSceneManager.RMScene.LOAD_MAIN)
		{
			while (!sceneMng.MainMenuScene.Lobby.m_rightMenu.IsShowState())
			{
				yield return null;
			}
		}
		while (this.IsExistPopup())
		{
			yield return null;
		}
		ZpRanking_ChangeRankingNotice popup = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + "prefabRankingChangePopup").GetComponent<ZpRanking_ChangeRankingNotice>();
		if (popup != null)
		{
			popup.InitializeChangeRankingInfo(prevRankingInfoMine, changeRankingInfoMine, rankingInfoTartget);
		}
		yield break;
	}

	/// <summary>
	/// Returns the component only when it creates the popup; is_gift and the hide callback apply
	/// only then. When a popup already exists, its tab is switched and null is returned. A failed
	/// load returns null, and a prefab without the component is destroyed, which also gives null.
	/// </summary>
	public ZpItemGachaInappStorePopup ShowItemGachaInappStorePopup(ZpItemGachaInappStorePopup.eStoreInappTabMenuType _type, bool is_gift = false, Action _callFunctionWhenHide = null)
	{
		if (this.mItemGachaInappStorePopup == null)
		{
			GameObject popup = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + "prefabItemGachaInappStorePopup");
			if (popup != null)
			{
				this.mItemGachaInappStorePopup = popup.GetComponent<ZpItemGachaInappStorePopup>();
				if (this.mItemGachaInappStorePopup != null)
				{
					this.mItemGachaInappStorePopup.InitializeItemGachaInappStore(_type, is_gift);
					this.mItemGachaInappStorePopup.SetCallFunctionWhenHide = _callFunctionWhenHide;
				}
				else
				{
					UnityEngine.Object.Destroy(popup);
				}
				return this.mItemGachaInappStorePopup;
			}
		}
		else
		{
			this.mItemGachaInappStorePopup.ShowGachaInappStoreTab(_type);
		}
		return null;
	}

	/// <summary>
	/// Same create-or-switch rule as the gacha store popup, always passing false as the second
	/// initializer argument.
	/// </summary>
	public ZpSpecialStorePopup ShowSpecailStorePopup(ZpSpecialStorePopup.eShopTabMenuType _type)
	{
		if (this.mSpecialStorePopup == null)
		{
			GameObject popup = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + "prefabItemSpecialStorePopup");
			if (popup != null)
			{
				this.mSpecialStorePopup = popup.GetComponent<ZpSpecialStorePopup>();
				if (this.mSpecialStorePopup != null)
				{
					this.mSpecialStorePopup.InitializeItemGachaInappStore(_type, false);
				}
				else
				{
					UnityEngine.Object.Destroy(popup);
				}
				return this.mSpecialStorePopup;
			}
		}
		else
		{
			this.mSpecialStorePopup.ShowGachaInappStoreTab(_type);
		}
		return null;
	}

	/// <summary>
	/// Broadcasts the gauge refresh only while the gacha store popup exists.
	/// </summary>
	public void RenewalGachyaGauge()
	{
		if (this.mItemGachaInappStorePopup == null)
		{
			return;
		}
		ZpEventListener.Broadcast("RefreshGachyaGauge", new object[0]);
	}

	/// <summary>
	/// Single-item flow; the coroutine first waits for any running gacha animation.
	/// </summary>
	public void GachaEffectAnimation(int itemID, int itemLV, long item_uid, eGachaType gacha_type)
	{
		base.StartCoroutine(this.CoroutineStartGachaAnimation(itemID, itemLV, item_uid, gacha_type));
	}

	/// <summary>
	/// Multi-item flow, with the same timing as the single one but its own result step.
	/// </summary>
	public void GachaEffectAnimation(AldaRo.KMBuyItemInfo[] _itemInfo, eGachaType gacha_type)
	{
		base.StartCoroutine(this.CoroutineStartTenGachaAnimation(_itemInfo, gacha_type));
	}

	/// <summary>
	/// Turns off both notification types, waits for any earlier animation, then loads a new one.
	/// Each frame it polls GachaAnimationIng until that returns true. Once started, it plays the
	/// sound, turns the input blocker on, waits 2.5 s and closes the animation before showing
	/// results. A skip seen while polling, with OnSkip set and active false, goes straight to
	/// results with InSkip true.
	/// </summary>
	private IEnumerator CoroutineStartGachaAnimation(int itemID, int itemLV, long item_uid, eGachaType gacha_type)
	{
		ZpNotification.SetEnableShowNoti(false);
		ZpRewardNotification.SetEnableShowNoti(false);
		while (this.mGachaAnimation != null)
		{
			yield return null;
		}
		this.StartGachaAnimation();
		// A 0.01 s wait lasts at least one frame, so the loaded animation gets a frame before its
		// component is read.
		yield return new WaitForSeconds(0.01f);
		float gachaTimeOut = 0f;
		bool btimeOut = false;
		bool Playing = false;
		ZpItemGachaInappStore_Gachya gachya = this.mGachaAnimation.GetComponent<ZpItemGachaInappStore_Gachya>();
		while (true)
		{
			if (gachya.OnSkip && !gachya.active)
			{
				this.EndGachaAnimation();
				ZpGlobals.GlobalGUI.ActiveCollider(true);
				base.StartCoroutine(this.CoroutineGachaResult(itemID, itemLV, item_uid, gacha_type, btimeOut, true));
				yield break;
			}
			if (gachaTimeOut >= 5f)
			{
				btimeOut = true;
			}
			Playing = this.GachaAnimationIng(btimeOut);
			if (Playing)
			{
				break;
			}
			// After 5 s of polling the timeout flag is passed on. Example: at 60 fps that is about
			// 300 polls.
			gachaTimeOut += Time.deltaTime;
			yield return null;
		}
		this.GachaSound();
		ZpGlobals.GlobalGUI.ActiveCollider(true);
		yield return new WaitForSeconds(2.5f);
		this.EndGachaAnimation();
		base.StartCoroutine(this.CoroutineGachaResult(itemID, itemLV, item_uid, gacha_type, btimeOut, false));
		yield break;
	}

	/// <summary>
	/// Returns false while the store popup, or an active mailbox, still holds a GachaAnimation
	/// reference. StartGachaAnimation sets those references, so the wait lasts until the holder
	/// clears it, or until timeOut tells each holder to time out and the check falls through. When
	/// nothing blocks, the animation is started with SetStik(1) and true is returned. A main menu
	/// scene must exist for the mailbox check.
	/// </summary>
	public bool GachaAnimationIng(bool timeOut)
	{
		if (this.mItemGachaInappStorePopup != null)
		{
			if (timeOut)
			{
				this.mItemGachaInappStorePopup.TimeoutGachaState();
			}
			else if (this.mItemGachaInappStorePopup.GachaAnimation != null)
			{
				return false;
			}
		}
		if (null != ZpGlobals.SceneM.MainMenuScene.MailBox && ZpGlobals.SceneM.MainMenuScene.MailBox.gameObject.activeSelf)
		{
			if (timeOut)
			{
				ZpGlobals.SceneM.MainMenuScene.MailBox.TimeoutGachaState();
			}
			else if (ZpGlobals.SceneM.MainMenuScene.MailBox.GachaAnimation != null)
			{
				return false;
			}
		}
		if (this.mGachaAnimation != null)
		{
			this.mGachaAnimation.SetStik(1);
			this.mGachaAnimation.StartGachaAni(timeOut);
		}
		return true;
	}

	/// <summary>
	/// Turns reward notices back on and switches the input blocker off. Skill gacha only broadcasts
	/// ConfirmSkillGachaResult with the item ID and UID and creates no popup, so the step below
	/// waits a fixed 1.7 s. Other types load the result popup and register it with the store popup
	/// when that is open. Paint types also apply the paint to the avatar. Last, four garage
	/// category tabs are asked to refresh.
	/// </summary>
	private IEnumerator CoroutineGachaResult(int itemID, int itemLV, long item_uid, eGachaType gacha_type, bool Intimeout, bool InSkip)
	{
		ZpRewardNotification.SetEnableShowNoti(true);
		ZpGlobals.GlobalGUI.ActiveCollider(false);
		ZpGachaResult handle = null;
		string kNamePrefabResultPop = "prefabGachaResult";
		if (gacha_type == eGachaType.SKILL_GACHA)
		{
			ZpEventListener.Broadcast("ConfirmSkillGachaResult", new object[]
			{
				itemID,
				item_uid
			});
		}
		else if (this.mItemGachaInappStorePopup != null)
		{
			GameObject ResultPopup = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + kNamePrefabResultPop);
			handle = ResultPopup.GetComponent<ZpGachaResult>();
			handle.Initialize(itemID, itemLV, gacha_type, Intimeout, InSkip, item_uid);
			this.mItemGachaInappStorePopup.ResultPopup = handle;
		}
		else
		{
			GameObject ResultPopup = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + kNamePrefabResultPop);
			handle = ResultPopup.GetComponent<ZpGachaResult>();
			handle.Initialize(itemID, itemLV, gacha_type, Intimeout, InSkip, item_uid);
		}
		if (gacha_type == eGachaType.PAINT_NORMAL_GACHA || gacha_type == eGachaType.PAINT_HIGH_GACHA)
		{
			ZpSingleton<ZpAvatar>.instance.OnChangePaint(itemID, true, true);
		}
		if (handle != null)
		{
			while (!handle.IsGachaResultEnd())
			{
				yield return null;
			}
		}
		else
		{
			yield return new WaitForSeconds(1.7f);
		}
		ZpEventListener.Broadcast("RefreshGarageInventoryGridItem", new object[]
		{
			new ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB[]
			{
				ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE_BODY,
				ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE_SPOILER,
				ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE_WHEEL,
				ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.CHARACTER
			}
		});
		yield break;
	}

	/// <summary>
	/// Same timing as the single-item flow, but a skip is taken as soon as OnSkip is set, with no
	/// check on active.
	/// </summary>
	private IEnumerator CoroutineStartTenGachaAnimation(AldaRo.KMBuyItemInfo[] _itemInfo, eGachaType gacha_type)
	{
		ZpNotification.SetEnableShowNoti(false);
		ZpRewardNotification.SetEnableShowNoti(false);
		while (this.mGachaAnimation != null)
		{
			yield return null;
		}
		this.StartGachaAnimation();
		yield return new WaitForSeconds(0.01f);
		float gachaTimeOut = 0f;
		bool btimeOut = false;
		bool Playing = false;
		ZpItemGachaInappStore_Gachya gachya = this.mGachaAnimation.GetComponent<ZpItemGachaInappStore_Gachya>();
		while (true)
		{
			if (gachya.OnSkip)
			{
				this.EndGachaAnimation();
				ZpGlobals.GlobalGUI.ActiveCollider(true);
				base.StartCoroutine(this.CoroutineGachaTenResult(_itemInfo, gacha_type, btimeOut, true));
				yield break;
			}
			if (gachaTimeOut >= 5f)
			{
				btimeOut = true;
			}
			Playing = this.GachaAnimationIng(btimeOut);
			if (Playing)
			{
				break;
			}
			gachaTimeOut += Time.deltaTime;
			yield return null;
		}
		this.GachaSound();
		ZpGlobals.GlobalGUI.ActiveCollider(true);
		yield return new WaitForSeconds(2.5f);
		this.EndGachaAnimation();
		base.StartCoroutine(this.CoroutineGachaTenResult(_itemInfo, gacha_type, btimeOut, false));
		yield break;
	}

	/// <summary>
	/// Creates the result popup only while the store popup is open. Otherwise it waits 1.7 s and
	/// goes straight to the garage refresh.
	/// </summary>
	private IEnumerator CoroutineGachaTenResult(AldaRo.KMBuyItemInfo[] _itemInfo, eGachaType gacha_type, bool Intimeout, bool InSkip)
	{
		ZpRewardNotification.SetEnableShowNoti(true);
		ZpGlobals.GlobalGUI.ActiveCollider(false);
		ZpGachaResult handle = null;
		string kNamePrefabResultPop = "prefabGachaResult";
		if (this.mItemGachaInappStorePopup != null)
		{
			GameObject ResultPopup = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + kNamePrefabResultPop);
			handle = ResultPopup.GetComponent<ZpGachaResult>();
			handle.Initialize(_itemInfo, gacha_type, Intimeout, InSkip);
			this.mItemGachaInappStorePopup.ResultPopup = handle;
		}
		if (handle != null)
		{
			while (!handle.IsGachaResultEnd())
			{
				yield return null;
			}
		}
		else
		{
			yield return new WaitForSeconds(1.7f);
		}
		ZpEventListener.Broadcast("RefreshGarageInventoryGridItem", new object[]
		{
			new ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB[]
			{
				ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE_BODY,
				ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE_SPOILER,
				ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE_WHEEL,
				ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.CHARACTER
			}
		});
		yield break;
	}

	/// <summary>
	/// Loads the animation and gives the same reference to the store popup and the mailbox when
	/// they exist; GachaAnimationIng then waits for those holders to drop it. The input blocker is
	/// switched off even if the load fails.
	/// </summary>
	public void StartGachaAnimation()
	{
		string value = "prefabGachya";
		GameObject popup = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + value);
		if (popup != null)
		{
			this.mGachaAnimation = popup.GetComponent<ZpItemGachaInappStore_Gachya>();
			if (this.mGachaAnimation != null && this.mItemGachaInappStorePopup != null)
			{
				this.mItemGachaInappStorePopup.GachaAnimation = this.mGachaAnimation;
			}
			if (null != this.mGachaAnimation && null != ZpGlobals.SceneM.MainMenuScene.MailBox)
			{
				ZpGlobals.SceneM.MainMenuScene.MailBox.GachaAnimation = this.mGachaAnimation;
			}
		}
		ZpGlobals.GlobalGUI.ActiveCollider(false);
	}

	/// <summary>
	/// Requires mGachaAnimation with a ZpPlaySound on it, and plays sound index 0.
	/// </summary>
	public void GachaSound()
	{
		ZpPlaySound playSound = this.mGachaAnimation.GetComponent<ZpPlaySound>();
		playSound.PlaySoundByIndex(0);
	}

	/// <summary>
	/// Setting mGachaAnimation to null releases the coroutines polling for it, and the store
	/// popup's reference is cleared too.
	/// </summary>
	public void EndGachaAnimation()
	{
		if (this.mGachaAnimation)
		{
			this.mGachaAnimation.PressButton_Close();
			this.mGachaAnimation = null;
		}
		if (this.mItemGachaInappStorePopup != null)
		{
			this.mItemGachaInappStorePopup.GachaAnimation = null;
		}
	}

	public ZpUpgradePopUp CreateItemUpgradePopup(AldaRo.KMUserItem _item, bool _bSkillUpgrade)
	{
		ZpUpgradePopUp upgradePopup = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + "prefabUpgradePopup").GetComponent<ZpUpgradePopUp>();
		if (upgradePopup != null)
		{
			upgradePopup.InitializeUpgradeInfo(_item, _bSkillUpgrade);
		}
		return upgradePopup;
	}

	public void ShowAchievmentCompletedNotice(ACHIEVEMENT_TYPE _eType, string _strNotiTitle)
	{
		base.StartCoroutine(this.CoroutineShowAchievmentCompletedNotice(_eType, _strNotiTitle));
	}

	/// <summary>
	/// NONE, character, costume and paint notices wait until no gacha animation is playing, so they
	/// appear after the reveal; other types show at once. The notice is added with a one-element
	/// int array holding 0.
	/// </summary>
	private IEnumerator CoroutineShowAchievmentCompletedNotice(ACHIEVEMENT_TYPE _eType, string _strNotiTitle)
	{
		if (_eType == ACHIEVEMENT_TYPE.NONE || _eType == ACHIEVEMENT_TYPE.CHARACTER || _eType == ACHIEVEMENT_TYPE.COSTUME || _eType == ACHIEVEMENT_TYPE.PAINT)
		{
			while (this.mGachaAnimation != null)
			{
				yield return null;
			}
		}
		ZpRewardNotification.AddNotifiBox(new int[1], _strNotiTitle);
		yield break;
	}

	/// <summary>
	/// A public coroutine that callers start themselves. It yields until the effect's
	/// ZpEffectFallingStar is destroyed; Unity's overloaded null check treats a destroyed component
	/// as null.
	/// </summary>
	public IEnumerator CoroutineStartFallingStarEffect()
	{
		GameObject objFallingEffect = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + "prefabStarEffects");
		if (null != objFallingEffect)
		{
			ZpEffectFallingStar FallingStar = objFallingEffect.GetComponent<ZpEffectFallingStar>();
			while (FallingStar != null)
			{
				yield return null;
			}
		}
		yield break;
	}

	/// <summary>
	/// Returns the live instance if there is one, so repeated calls do not stack effects.
	/// </summary>
	public GameObject ShowCarPartsLevelUpgradeEffect()
	{
		if (this.m_objCarPartsLevelUpgradeEffect == null)
		{
			this.m_objCarPartsLevelUpgradeEffect = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathEffect + "prefabCarPartsLevelUpgradeEffect");
		}
		return this.m_objCarPartsLevelUpgradeEffect;
	}

	/// <summary>
	/// Opens on the garage's selected parts tab when the main menu and my room exist, mapping END
	/// to BODY; otherwise it uses BODY. A first parameter, when present, must be a string and
	/// becomes the close callback name. ShowIsShowItemSellPopup passes this method's name as its
	/// Yes name, with that string in slot 0.
	/// </summary>
	public GameObject ShowItemSellPopup(ZpParameter _param = null)
	{
		GameObject popup = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + "prefabPartsItemSellPopup");
		if (popup != null)
		{
			ZpGarage_PartsItemSellPopup sellPopup = popup.GetComponent<ZpGarage_PartsItemSellPopup>();
			if (sellPopup != null)
			{
				ZpInventory.VEHICLE_PARTS currentSelectedVehiclePartsType = ZpInventory.VEHICLE_PARTS.BODY;
				if (ZpGlobals.SceneM.MainMenuScene != null && ZpGlobals.SceneM.MainMenuScene.MyRoom != null)
				{
					currentSelectedVehiclePartsType = ZpGlobals.SceneM.MainMenuScene.MyRoom.m_bottomMenu.m_garageMng.m_itemTypeCategoryTab.GetCurrentSelectedVehiclePartsType();
					if (currentSelectedVehiclePartsType == ZpInventory.VEHICLE_PARTS.END)
					{
						currentSelectedVehiclePartsType = ZpInventory.VEHICLE_PARTS.BODY;
					}
				}
				sellPopup.InitializePartsItemSellInfo(currentSelectedVehiclePartsType);
				if (_param != null && _param.Length() > 0)
				{
					sellPopup.SetCloseCallFunction((string)_param[0]);
				}
			}
		}
		return popup;
	}

	/// <summary>
	/// After creation, the confirm button's label is replaced with a string from the text table.
	/// </summary>
	public GameObject ShowIsShowItemSellPopup(string _strCancelMessage, string _strItemSellEndCallFunction)
	{
		ZpPopupDialogBase.m_bForceStartClickPos = true;
		GameObject dialog = ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxYesOrNo, "ShowItemSellPopup", _strCancelMessage, ZpGlobals.s_ScriptCSVGlobalText.GetString("Inventory_Scarcity_Contents"), ZpGlobals.s_ScriptCSVGlobalText.GetString("Inventory_Scarcity_Title"), new ZpParameter(new object[]
		{
			_strItemSellEndCallFunction
		}));
		if (dialog != null)
		{
			ZpMessageBox messageBox = dialog.GetComponent<ZpMessageBox>();
			if (messageBox != null)
			{
				messageBox.SetConfirmButtonTitle(ZpGlobals.s_ScriptCSVGlobalText.GetString("Inventory_Scarcity_CarPorts"));
			}
		}
		return dialog;
	}

	/// <summary>
	/// Wraps the single UID in an array for the main overload.
	/// </summary>
	public void ShowSendEnergyConfirmPopup(long _uID, bool _bSocialFriend, bool _bReceiveMessage, bool _bSendAll = false, string _strNickName = "")
	{
		this.ShowSendEnergyConfirmPopup(new long[]
		{
			_uID
		}, _bSocialFriend, _bReceiveMessage, _bSendAll, _strNickName);
	}

	/// <summary>
	/// Title and body depend on _bSendAll. For a single send, the body starts with a confirm line
	/// and, for social friends, adds one of two lines chosen by _bReceiveMessage; string.Format
	/// then inserts _strNickName. Send-all uses a separate body without the name. The UID array
	/// travels to SendEnergy in parms slot 0.
	/// </summary>
	public void ShowSendEnergyConfirmPopup(long[] _arrayUID, bool _bSocialFriend, bool _bReceiveMessage, bool _bSendAll = false, string _strNickName = "")
	{
		string @string = (!_bSendAll) ? ZpGlobals.s_ScriptCSVGlobalText.GetString("Send_Energy_Friend") : ZpGlobals.s_ScriptCSVGlobalText.GetString("Send_Energy_ReplyAll_Title");
		string text = string.Empty;
		if (!_bSendAll)
		{
			text = ZpGlobals.s_ScriptCSVGlobalText.GetString("Friend_Game_confirm01");
			if (_bSocialFriend)
			{
				ZpLog.Normal(ZpLog.E_Category.Kakao, "[[[ Kakao message receive ]]] : " + _bReceiveMessage);
				if (_bReceiveMessage)
				{
					text += ZpGlobals.s_ScriptCSVGlobalText.GetString("Friennd_Kakao_confirm01");
				}
				else
				{
					text += ZpGlobals.s_ScriptCSVGlobalText.GetString("Friennd_Kakao_confirm02");
				}
			}
			text = string.Format(text, _strNickName);
		}
		else
		{
			text = ZpGlobals.s_ScriptCSVGlobalText.GetString("Friend_Game_confirm02");
		}
		this.CreateDialog(DialogType.MessageBoxYesOrNo, "SendEnergy", "CancelSendEnergy", text, @string, new ZpParameter(new object[]
		{
			_arrayUID
		}));
	}

	/// <summary>
	/// Slot 0 must be a long array. A null or empty parameter sends nothing.
	/// </summary>
	private void SendEnergy(ZpParameter _param)
	{
		if (_param != null && _param.Length() > 0)
		{
			ZpGlobals.Network.SendTCP_SendEnergy((long[])_param[0]);
		}
	}

	/// <summary>
	/// First hands the user to the friends dialog, if it exists, then asks for confirmation with
	/// the user UID in slot 0; no cancel name is set.
	/// </summary>
	public void ShowRequestAddFriendPopup(AldaRo.KMSocialProfile _userInfo)
	{
		if (ZpGlobals.SceneM.MainMenuScene.FriendsDialog != null)
		{
			ZpGlobals.SceneM.MainMenuScene.FriendsDialog.SetDeleteFriendContents(_userInfo);
		}
		ZpPopupDialogBase.m_bForceStartClickPos = true;
		ZpGlobals.GlobalGUI.CreateDialog(DialogType.MessageBoxYesOrNo, "SendRequestAddFriend", null, string.Format(ZpGlobalText.Instance.GetString("Friend_Request_confirm01"), _userInfo.name), ZpGlobalText.Instance.GetString("Friend_ApplyList"), new ZpParameter(new object[]
		{
			_userInfo.UserUID
		}));
	}

	/// <summary>
	/// At the friend limit it shows a 2 s toast instead. Otherwise the UID is broadcast as
	/// SetRequestUID before the request, and the request itself is sent only when networking is on.
	/// </summary>
	public void SendRequestAddFriend(ZpParameter _param)
	{
		if (!ZpGlobals.PlayerM.IsMaxCountGameFriends())
		{
			if (_param != null && _param.Length() > 0)
			{
				long friendUid = (long)_param[0];
				ZpEventListener.Broadcast("SetRequestUID", new object[]
				{
					friendUid
				});
				if (ZpGlobals.UsingNetwork)
				{
					ZpGlobals.Network.SendTCP_RequestAddFriend(friendUid);
				}
			}
		}
		else
		{
			ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("Friend_MaxFirend"), 2f);
		}
	}

	/// <summary>
	/// Same confirm pattern as the add request, with the UID in slot 0 for SendRemoveFriend.
	/// </summary>
	public void ShowRemoveFriendPopup(long _uID, string _strNickName)
	{
		ZpPopupDialogBase.m_bForceStartClickPos = true;
		ZpGlobals.GlobalGUI.CreateDialog(DialogType.MessageBoxYesOrNo, "SendRemoveFriend", null, string.Format(ZpGlobalText.Instance.GetString("Friend_Game_confirm03"), _strNickName), ZpGlobalText.Instance.GetString("MyInfo_DeleteFriend"), new ZpParameter(new object[]
		{
			_uID
		}));
	}

	/// <summary>
	/// Same steps as SendRequestAddFriend, without the friend-limit check.
	/// </summary>
	public void SendRemoveFriend(ZpParameter _param)
	{
		if (_param != null && _param.Length() > 0)
		{
			long friendUid = (long)_param[0];
			ZpEventListener.Broadcast("SetRequestUID", new object[]
			{
				friendUid
			});
			if (ZpGlobals.UsingNetwork)
			{
				ZpGlobals.Network.SendTCP_RemoveFriend(friendUid);
			}
		}
	}

	/// <summary>
	/// The whole SocialFriendInfo goes in slot 0.
	/// </summary>
	public void ShowInviteSocialFriendPopup(string _strNickName, ZpPlayerManager.SocialFriendInfo socialFriend)
	{
		ZpPopupDialogBase.m_bForceStartClickPos = true;
		ZpGlobals.GlobalGUI.CreateDialog(DialogType.MessageBoxYesOrNo, "SendInviteSocialFriend", null, string.Format(ZpGlobalText.Instance.GetString("Friend_Invite_confirm"), _strNickName), ZpGlobalText.Instance.GetString("Send_Invite_Title"), new ZpParameter(new object[]
		{
			socialFriend
		}));
	}

	/// <summary>
	/// Stores the friend's hash key for the log, then sends a templated invite message to the
	/// friend's platform ID through ZpUtility, with OnSendMessage as the callback.
	/// </summary>
	private void SendInviteSocialFriend(ZpParameter _param)
	{
		if (_param != null && _param.Length() > 0)
		{
			ZpPlayerManager.SocialFriendInfo socialFriendInfo = (ZpPlayerManager.SocialFriendInfo)_param[0];
			this.m_InviteFriendHashForLog = socialFriendInfo.m_strHashUserKey;
			ZpUtility.SendKakaoMessage(true, socialFriendInfo.m_strPlatformID, "kakao_boong3_invite_game_template_id", new NMKakao.SendMessageDelegate(this.OnSendMessage));
		}
	}

	/// <summary>
	/// A null result is ignored. On success it reports the send to the server, then logs the invite
	/// with the player's level, an avatar item ID and a mastery level. On failure a message box
	/// shows the error text for the result.
	/// </summary>
	private void OnSendMessage(NMResult _result)
	{
		if (_result == null)
		{
			return;
		}
		if (ZpUtility.OnKakaoMessageResult(_result))
		{
			ZpLog.Normal(ZpLog.E_Category.Kakao, "[[[ Kakao receive success]] - send packet invite result");
			ZpGlobals.Network.SendTCP_Invite_Noti_SendMsgResult();
			ZpCSVLevelExpInfo ifLevelExpInfo = ZpGlobals.s_ScriptCSVDataPool.IfLevelExpInfo;
			// The level is calculated from the player's current Exp through the level table.
			int level = ifLevelExpInfo.CalculateLevel(ZpGlobals.PlayerM.Exp);
			int avatarItemId = 0;
			int masteryLevel = 0;
			BMAvatarClass selectOriginalAvatarType = ZpGlobals.s_ScriptInventoryM.getSelectOriginalAvatarType;
			// The three base avatar classes use their default face item. The remaining listed
			// class uses its original avatar item's ID when one is found, and any other class
			// keeps 0.
			switch (selectOriginalAvatarType)
			{
			case BMAvatarClass.RIO:
				avatarItemId = ZpInventory.defaultRioFace;
				break;
			case BMAvatarClass.VANILLA:
				avatarItemId = ZpInventory.defaultVanillaFace;
				break;
			case BMAvatarClass.TOTO:
				avatarItemId = ZpInventory.defaultTotoFace;
				break;
			case BMAvatarClass.DISNEY:
			{
				AldaRo.KMUserItem disneyAvatarItem;
				if (ZpGlobals.s_ScriptInventoryM.GetOriginalAvatarValue(BMAvatarClass.DISNEY, out disneyAvatarItem))
				{
					avatarItemId = disneyAvatarItem.itemId;
				}
				break;
			}
			}
			AldaRo.KMUserItem avatarItem;
			ZpGlobals.s_ScriptInventoryM.GetOriginalAvatarValue(ZpGlobals.s_ScriptInventoryM.getSelectOriginalAvatarType, out avatarItem);
			// The mastery level comes from the avatar's first property entry; with no entries it
			// stays 0.
			if (avatarItem.PropertyInfoArray.Length > 0)
			{
				masteryLevel = (int)avatarItem.PropertyInfoArray[0].MasteryLevel;
			}
			Boong3LogAPI.InviteFriend(ZpRealTime.NowRealTime(), level, avatarItemId, masteryLevel, this.m_InviteFriendHashForLog);
		}
		else
		{
			ZpPopupDialogBase.m_bForceStartClickPos = true;
			ZpGlobals.GlobalGUI.CreateDialog(DialogType.MessageBox, ZpGlobalGUIDelegateManager.hGUIDelegate.None, ZpUtility.GetKakaoSendMsgResultErrorMsg(_result), ZpGlobalText.Instance.GetString("Send_Invite_Title"), string.Empty);
		}
	}

	/// <summary>
	/// Confirm for accepting a request; the UID goes in slot 0 for SendAcceptRequestFriend.
	/// </summary>
	public void ShowAcceptRequestFriendPopup(long _uID, string _strNickName)
	{
		ZpPopupDialogBase.m_bForceStartClickPos = true;
		ZpGlobals.GlobalGUI.CreateDialog(DialogType.MessageBoxYesOrNo, "SendAcceptRequestFriend", null, string.Format(ZpGlobalText.Instance.GetString("Friend_Request_confirm03"), _strNickName), ZpGlobalText.Instance.GetString("Friend_Accept_Request"), new ZpParameter(new object[]
		{
			_uID
		}));
	}

	/// <summary>
	/// Accept and refuse share SendTCP_ResponseFriend, with true here for accept.
	/// </summary>
	private void SendAcceptRequestFriend(ZpParameter _param)
	{
		if (_param != null && _param.Length() > 0)
		{
			long friendUid = (long)_param[0];
			ZpEventListener.Broadcast("SetRequestUID", new object[]
			{
				friendUid
			});
			if (ZpGlobals.UsingNetwork)
			{
				ZpGlobals.Network.SendTCP_ResponseFriend(true, friendUid);
			}
		}
	}

	/// <summary>
	/// Confirm for refusing a request; the UID goes in slot 0.
	/// </summary>
	public void ShowRefuseRequestFriendPopup(long _uID, string _strNickName)
	{
		ZpPopupDialogBase.m_bForceStartClickPos = true;
		ZpGlobals.GlobalGUI.CreateDialog(DialogType.MessageBoxYesOrNo, "SendRefuseRequestFriend", null, string.Format(ZpGlobalText.Instance.GetString("Friend_RequestRefuse2"), _strNickName), ZpGlobalText.Instance.GetString("Friend_Refuse_Request"), new ZpParameter(new object[]
		{
			_uID
		}));
	}

	/// <summary>
	/// Same broadcast-then-send steps, answering the request with false.
	/// </summary>
	private void SendRefuseRequestFriend(ZpParameter _param)
	{
		if (_param != null && _param.Length() > 0)
		{
			long friendUid = (long)_param[0];
			ZpEventListener.Broadcast("SetRequestUID", new object[]
			{
				friendUid
			});
			if (ZpGlobals.UsingNetwork)
			{
				ZpGlobals.Network.SendTCP_ResponseFriend(false, friendUid);
			}
		}
	}

	/// <summary>
	/// Confirm for withdrawing a sent request; the UID goes in slot 0.
	/// </summary>
	public void ShowCancelRequestFriendPopup(long _uID, string _strNickName)
	{
		ZpPopupDialogBase.m_bForceStartClickPos = true;
		ZpGlobals.GlobalGUI.CreateDialog(DialogType.MessageBoxYesOrNo, "SendCancelRequestFriend", null, string.Format(ZpGlobalText.Instance.GetString("Friend_Request_confirm02"), _strNickName), ZpGlobalText.Instance.GetString("Friend_Cancel_Request"), new ZpParameter(new object[]
		{
			_uID
		}));
	}

	/// <summary>
	/// Same broadcast-then-send steps, sending a cancel for the request.
	/// </summary>
	private void SendCancelRequestFriend(ZpParameter _param)
	{
		if (_param != null && _param.Length() > 0)
		{
			long friendUid = (long)_param[0];
			ZpEventListener.Broadcast("SetRequestUID", new object[]
			{
				friendUid
			});
			if (ZpGlobals.UsingNetwork)
			{
				ZpGlobals.Network.SendTCP_CancelRequestFriend(friendUid);
			}
		}
	}

	public void StartLeagueTimer()
	{
		base.StopCoroutine(this.IELeagueTimer());
	}

	public void StopLeagueTimer()
	{
		base.StopCoroutine(this.IELeagueTimer());
		base.StartCoroutine(this.IELeagueTimer());
	}

	/// <summary>
	/// Waits Timer_Minute times 60 seconds, then clears the cached league list. Example: 5 minutes
	/// gives 300 s.
	/// </summary>
	public IEnumerator IELeagueTimer()
	{
		float timer = ZpLeagueDialog.Timer_Minute * 60f;
		yield return new WaitForSeconds(timer);
		ZpLeagueDialog.SetClearDicLeagueHUNDRED();
		Debug.Log("리그 리스트 리셋!");
		yield break;
	}

	/// <summary>
	/// Calls NET_League_Change again with the last stored packet, which shows a deferred league
	/// popup.
	/// </summary>
	public void League_ChangeView()
	{
		this.NET_League_Change(this.m_ChangeLeagueInfo);
	}

	/// <summary>
	/// Same deferral rule as ShowRankingChangePopup, using PlayerM.LeagueChangeView. The popup is
	/// deferred in item, speed and league modes of a waiting room, shown in other modes, and shown
	/// when a deferred flag is already set. Outside a waiting room it also requires a net state
	/// other than GAME.
	/// </summary>
	public void NET_League_Change(PacketCSNtChangeLeagueInfo Info)
	{
		this.m_ChangeLeagueInfo = Info;
		if (!ZpGlobals.PlayerM.LeagueChangeView)
		{
			if (ZpGlobals.SceneM.WaitingRoom == null && ZpGlobals.Network.GetNetState() != NET_STATE.GAME)
			{
				ZpGlobals.PlayerM.LeagueChangeView = false;
				base.StartCoroutine(this.SetLeagueRankingChangePopup(this.m_ChangeLeagueInfo));
			}
			if (ZpGlobals.SceneM.WaitingRoom != null)
			{
				switch (ZpGlobals.SceneM.WaitingRoom.GameMode)
				{
				case SolleNixMode.ITEM:
				case SolleNixMode.SPEED:
				case SolleNixMode.LEAGUE_ITEM:
				case SolleNixMode.LEAGUE_SPEED:
					ZpGlobals.PlayerM.LeagueChangeView = true;
					break;
				default:
					ZpGlobals.PlayerM.LeagueChangeView = false;
					base.StartCoroutine(this.SetLeagueRankingChangePopup(this.m_ChangeLeagueInfo));
					break;
				}
			}
		}
		else
		{
			ZpGlobals.PlayerM.LeagueChangeView = false;
			base.StartCoroutine(this.SetLeagueRankingChangePopup(this.m_ChangeLeagueInfo));
		}
	}

	/// <summary>
	/// Waits for a main menu or a waiting room, then for IsMultipleScreen to be false, and claims
	/// it before creating the popup, so league popups appear one at a time.
	/// </summary>
	private IEnumerator SetLeagueRankingChangePopup(PacketCSNtChangeLeagueInfo info)
	{
		while (ZpGlobals.SceneM.MainMenuScene == null && ZpGlobals.SceneM.WaitingRoom == null)
		{
			yield return null;
		}
		while (this.IsMultipleScreen)
		{
			yield return null;
		}
		this.IsMultipleScreen = true;
		ZpLeagueChangePopup change = this.CreateDialog(DialogType.LeagueChange, ZpGlobalGUIDelegateManager.hGUIDelegate.None, string.Empty, string.Empty, string.Empty).GetComponent<ZpLeagueChangePopup>();
		change.Initialize(new ZpLeagueChangePopup.LeagueChange(info));
		yield break;
	}

	private void ShowLeagueTier()
	{
		base.StartCoroutine(this.SetLeagueTierPopup());
	}

	/// <summary>
	/// Waits for the main menu plus one more frame, then shows the tier dialog.
	/// </summary>
	private IEnumerator SetLeagueTierPopup()
	{
		while (ZpGlobals.SceneM.MainMenuScene == null)
		{
			yield return null;
		}
		yield return null;
		this.CreateDialog(DialogType.LeagueTier, ZpGlobalGUIDelegateManager.hGUIDelegate.None, ZpGlobalText.Instance.GetString("League_ClassInfoText"), ZpGlobalText.Instance.GetString("League_ClassInfoTitleText"), string.Empty);
		yield break;
	}

	/// <summary>
	/// Ignored while another invite is in progress. If the friend is known, their stored profile
	/// image replaces the one in the packet. The invite is then recorded, and the popup coroutine
	/// is started by name so the confirm and deny handlers can stop it.
	/// </summary>
	private void NET_ROOM_INVITE_FRIEND(ZpInviteGameInfo InInviteInfo)
	{
		if (ZpInviteGameInfo.OnInvitingState())
		{
			return;
		}
		ZpPlayerManager.FriendProfileInfo friendInfo = ZpGlobals.PlayerM.GetFriendInfo(InInviteInfo.m_FriendUserUID);
		if (friendInfo != null)
		{
			InInviteInfo.m_ProfileIndex = friendInfo.nProfileImgIndex;
			InInviteInfo.m_ProfileURL = friendInfo.strProfileImgURL;
		}
		ZpInviteGameInfo.SetInviteInfo(InInviteInfo);
		base.StartCoroutine("CoroutinePopupInviteDialog", InInviteInfo);
	}

	/// <summary>
	/// Records the move target and asks the server to release the player; the leave-server result
	/// handler below reads the recorded info.
	/// </summary>
	private void NET_MOVE_ROOM_INFO(ZpInviteGameInfo InInviteInfo)
	{
		ZpInviteGameInfo.SetInviteInfo(InInviteInfo);
		ZpGlobals.Network.SendTCP_Invite_LeaveFrom_Server();
	}

	/// <summary>
	/// On failure or with no stored info, it stops the move-out spinner, shows an error and ends
	/// the inviting state. Otherwise it drops the current TCP link, points the client at the
	/// invite's server, reconnects, and sends the moving ticket and channel. If that connect fails,
	/// only the invite case shows a notice, whose confirm returns to the title.
	/// </summary>
	private void NET_ROOM_INVITE_LEAVE_SERVER_RESULT(bool IsSuccess)
	{
		ZpInviteGameInfo inviteInfo = ZpInviteGameInfo.GetInviteInfo();
		if (!IsSuccess || !inviteInfo)
		{
			ZpGlobals.GlobalGUI.StopWaitingCircle(C2SPacketEnum.CMD_PacketCSRqMoveOutBeforeGameServer, false);
			ZpGlobals.GlobalGUI.CreateDialog(DialogType.MessageBoxWithoutClose, string.Empty, string.Empty, ZpGlobalText.Instance.GetString("InviteServerLeaveFail"), ZpGlobalText.Instance.GetString("InviteTitle"), null);
			ZpInviteGameInfo.EndInvitingState();
		}
		else if (inviteInfo.is_invite)
		{
			ZpGlobals.Network.DisconnectTCP(false);
			ZpGlobals.Network.SetConnectionInfoTCP(inviteInfo.m_ServerIP, inviteInfo.m_ServerPort);
			bool connected = ZpGlobals.Network.ConnectTCP();
			if (connected)
			{
				ZpGlobals.Network.SendTCP_Reconnect_Server(inviteInfo.m_MoveingTicket, inviteInfo.m_ChannelUID, ZpGlobals.PlayerM.Device.GetDeviceInfoForSendPacket());
			}
			else
			{
				ZpGlobals.GlobalGUI.StopWaitingCircle(C2SPacketEnum.CMD_PacketCSRqMoveOutBeforeGameServer, false);
				ZpGlobals.GlobalGUI.CreateDialog(DialogType.MessageBoxWithoutClose, ZpGlobalGUIDelegateManager.hGUIDelegate.ReturnTo_Title, ZpGlobalText.Instance.GetString("InviteServerLeaveFail"), ZpGlobalText.Instance.GetString("Notice"), string.Empty);
			}
		}
		else if (!inviteInfo.is_invite)
		{
			ZpGlobals.Network.DisconnectTCP(false);
			ZpGlobals.Network.SetConnectionInfoTCP(inviteInfo.m_ServerIP, inviteInfo.m_ServerPort);
			bool connected = ZpGlobals.Network.ConnectTCP();
			if (connected)
			{
				ZpGlobals.Network.SendTCP_Reconnect_Server(inviteInfo.m_MoveingTicket, inviteInfo.m_ChannelUID, ZpGlobals.PlayerM.Device.GetDeviceInfoForSendPacket());
			}
		}
	}

	/// <summary>
	/// Always stops the move-in spinner first. A successful invite move ends the inviting state.
	/// Failure or missing info disconnects and offers a return to the title.
	/// </summary>
	private void NET_ROOM_INVITE_MOVE_SERVER_RESULT(bool IsSuccess)
	{
		ZpGlobals.GlobalGUI.StopWaitingCircle(C2SPacketEnum.CMD_PacketCSRqMoveInGameServer, false);
		ZpInviteGameInfo inviteInfo = ZpInviteGameInfo.GetInviteInfo();
		if (IsSuccess && inviteInfo && inviteInfo.is_invite)
		{
			ZpInviteGameInfo.EndInvitingState();
		}
		else if (!IsSuccess || inviteInfo == null)
		{
			ZpGlobals.Network.DisconnectTCP(false);
			ZpGlobals.GlobalGUI.CreateDialog(DialogType.MessageBoxWithoutClose, ZpGlobalGUIDelegateManager.hGUIDelegate.ReturnTo_Title, ZpGlobalText.Instance.GetString("InviteServerLoginFail"), ZpGlobalText.Instance.GetString("Notice"), string.Empty);
		}
	}

	/// <summary>
	/// Packs the friend UID, room ID, channel ID and sender name into the parameter that the Yes
	/// and No handlers read by index. The answer window counts down while the coroutine waits for
	/// the main menu and the end of the fade; if the window runs out, no popup appears. Example: a
	/// 10 s window and 4 s of loading leave 6 s, passed on as InviteCount.
	/// </summary>
	private IEnumerator CoroutinePopupInviteDialog(ZpInviteGameInfo InInviteInfo)
	{
		ZpParameter AParam = new ZpParameter(new object[]
		{
			InInviteInfo.m_FriendUserUID,
			InInviteInfo.m_RoomID,
			InInviteInfo.m_ChannelID,
			InInviteInfo.m_FromUserName
		});
		string AInvokeNameYes = "InviteJoinConfirm";
		string AInvokeNameDeney = "DeneyJoinConfirm";
		float fCount = ZpWaitingRoom_FriendList.GetWaitingTimeInviteFriendTotheWaitingRoom();
		for (ZpMainMenuScene mainMenu = ZpGlobals.SceneM.MainMenuScene; mainMenu == null || !mainMenu.IsCompletedLoadMainMenu() || !this.IsFadeInEnd(); mainMenu = ZpGlobals.SceneM.MainMenuScene)
		{
			yield return null;
			fCount -= Time.deltaTime;
		}
		if (fCount > 0f)
		{
			GameObject InviteDlg = ZpGlobals.GlobalGUI.CreateDialog(DialogType.MessageBoxYesOrNo_Invite, AInvokeNameYes, AInvokeNameDeney, string.Format(ZpGlobalText.Instance.GetString("Room_InviteRequest"), InInviteInfo.m_FromUserName), ZpGlobalText.Instance.GetString("Room_Invite_Title"), fCount, InInviteInfo.m_ProfileURL, InInviteInfo.m_ProfileIndex, AParam);
		}
		yield break;
	}

	/// <summary>
	/// Stops the popup coroutine, then checks the channel's level limit and entry conditions;
	/// either failure sends a refusal. Slot 2 is unboxed as int and narrowed to byte for the
	/// channel type, slot 0 as long and slot 1 as ulong, so those values must be boxed with exactly
	/// those types. Every path ends the inviting state.
	/// </summary>
	private void InviteJoinConfirm(ZpParameter InParam)
	{
		base.StopCoroutine("CoroutinePopupInviteDialog");
		if (!ZpChannelSelect.IsJoinCheckLevelForChannel((KMChannelType)(byte)(int)InParam[2]))
		{
			ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("JoinChannelLimitLevel"), 3f);
			ZpGlobals.Network.SendTCP_WaitingRoom_InviteFriendResponse((long)InParam[0], (ulong)InParam[1], false);
			ZpInviteGameInfo.EndInvitingState();
			return;
		}
		if (!ZpItemUtil.IsChannelEntryConditions((KMChannelType)(byte)(int)InParam[2], "confirmedBuyTickets"))
		{
			ZpGlobals.Network.SendTCP_WaitingRoom_InviteFriendResponse((long)InParam[0], (ulong)InParam[1], false);
			ZpInviteGameInfo.EndInvitingState();
			return;
		}
		ZpGlobals.Network.SendTCP_WaitingRoom_InviteFriendResponse((long)InParam[0], (ulong)InParam[1], true);
		ZpInviteGameInfo.EndInvitingState();
	}

	/// <summary>
	/// Uses the same parameter layout as InviteJoinConfirm and always answers no.
	/// </summary>
	private void DeneyJoinConfirm(ZpParameter InParam)
	{
		base.StopCoroutine("CoroutinePopupInviteDialog");
		ZpGlobals.Network.SendTCP_WaitingRoom_InviteFriendResponse((long)InParam[0], (ulong)InParam[1], false);
		ZpInviteGameInfo.EndInvitingState();
	}

	/// <summary>
	/// Uses up the pending index: the popup is built from it, then PlayerM.SmartPopIndex is reset
	/// to NONE.
	/// </summary>
	public void CreateSmartPopUp()
	{
		eSmartPopUpInfo smartPopIndex = ZpGlobals.PlayerM.SmartPopIndex;
		GameObject popup = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + "prefabSmartPopUp");
		ZpSmartPopUp smartPopup = popup.GetComponent<ZpSmartPopUp>();
		smartPopup.Init(smartPopIndex);
		ZpGlobals.PlayerM.SmartPopIndex = eSmartPopUpInfo.NONE;
	}

	/// <summary>
	/// Loads the guide popup without configuring it.
	/// </summary>
	public void CreateGachaGuidePopUp()
	{
		eSmartPopUpInfo smartPopIndex = ZpGlobals.PlayerM.SmartPopIndex;
		GameObject popup = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + "prefabCashGuide");
	}

	/// <summary>
	/// Keeps printable ASCII (space through tilde) and precomposed Hangul syllables, and drops
	/// everything else, such as control characters, other scripts and the surrogate halves of
	/// emoji. Example: "A\tB😀가" becomes "AB가". A null _str throws.
	/// </summary>
	public string TrimString(string _str, bool _bEmogiOnly = false)
	{
		StringBuilder stringBuilder = new StringBuilder();
		for (int i = 0; i < _str.Length; i++)
		{
			if (_str[i] >= ' ' && _str[i] <= '~')
			{
				stringBuilder.Append(_str[i]);
			}
			else if (_str[i].Equals(' '))
			{
				stringBuilder.Append(_str[i]);
			}
			else if (_bEmogiOnly)
			{
				if (_str[i] >= '가' && _str[i] <= '힣')
				{
					stringBuilder.Append(_str[i]);
				}
			}
			else if (_str[i] >= '가' && _str[i] <= '힣')
			{
				stringBuilder.Append(_str[i]);
			}
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// A SeqID of 0 means no event: the lobby's rate banner is hidden and nothing is stored.
	/// Otherwise the policy is copied into PlayerM.m_EventReward, and endDate is read as DateTime
	/// ticks and formatted to the minute. An experience or gold multiplier above 10 counts as a
	/// rate event; RewardEventEnd restores 10. Example: expMP 20 with goldMP 10 clears
	/// NRateEventEnd and shows the banner with both values.
	/// </summary>
	public void RewardEvent(AldaRo.TD_EVENT_GAME_REWARD_POLICY tdGameRewardPolicy, bool bStart)
	{
		AldaRo.TD_EVENT_GAME_REWARD_POLICY tD_EVENT_GAME_REWARD_POLICY = tdGameRewardPolicy;
		if (tdGameRewardPolicy.SeqID == 0L)
		{
			if (ZpGlobals.SceneM.MainMenuScene != null && ZpGlobals.SceneM.MainMenuScene.Lobby)
			{
				ZpLobby lobby = ZpGlobals.SceneM.MainMenuScene.Lobby;
				lobby.m_NRateRewardEvent.Hide();
			}
			UnityEngine.Debug.Log("No Event");
			return;
		}
		ZpGlobals.PlayerM.m_EventReward.m_SeqID = tD_EVENT_GAME_REWARD_POLICY.SeqID;
		ZpGlobals.PlayerM.m_EventReward.m_TrackID = tD_EVENT_GAME_REWARD_POLICY.trackID;
		ZpGlobals.PlayerM.m_EventReward.m_Mode = (SolleNixMode)tD_EVENT_GAME_REWARD_POLICY.gameMode;
		ZpGlobals.PlayerM.m_EventReward.m_Exp_MP = tD_EVENT_GAME_REWARD_POLICY.expMP;
		ZpGlobals.PlayerM.m_EventReward.m_Point_MP = tD_EVENT_GAME_REWARD_POLICY.pointMP;
		ZpGlobals.PlayerM.m_EventReward.m_Gold_MP = tD_EVENT_GAME_REWARD_POLICY.goldMP;
		ZpGlobals.PlayerM.m_EventReward.m_Magic_MP = tD_EVENT_GAME_REWARD_POLICY.magicBoxMP;
		ZpGlobals.PlayerM.m_EventReward.m_EndDate = tD_EVENT_GAME_REWARD_POLICY.endDate;
		string endDate = new DateTime(tD_EVENT_GAME_REWARD_POLICY.endDate).ToString("yyyy-MM-dd HH:mm");
		int exp_MP = ZpGlobals.PlayerM.m_EventReward.m_Exp_MP;
		int gold_MP = ZpGlobals.PlayerM.m_EventReward.m_Gold_MP;
		bool isRateEvent = false;
		if (ZpGlobals.PlayerM.m_EventReward.m_Exp_MP > 10 || ZpGlobals.PlayerM.m_EventReward.m_Gold_MP > 10)
		{
			isRateEvent = true;
		}
		UnityEngine.Debug.Log("Exp : " + ZpGlobals.PlayerM.m_EventReward.m_Exp_MP);
		UnityEngine.Debug.Log("Gold : " + ZpGlobals.PlayerM.m_EventReward.m_Gold_MP);
		if (isRateEvent)
		{
			this.NRateEventEnd = false;
			if (ZpGlobals.SceneM.MainMenuScene != null && ZpGlobals.SceneM.MainMenuScene.Lobby)
			{
				ZpLobby lobby2 = ZpGlobals.SceneM.MainMenuScene.Lobby;
				lobby2.m_NRateRewardEvent.Show();
				lobby2.m_NRateRewardEvent.SetRewardData(exp_MP, gold_MP, endDate);
			}
		}
	}

	/// <summary>
	/// Resets the stored reward to SeqID 0, both multipliers to 10 and the end date to 0, then
	/// shows the end notice as a network toast through the TweetBox dialog type.
	/// </summary>
	public void RewardEventEnd(long nID)
	{
		this.NRateEventEnd = true;
		ZpGlobals.PlayerM.m_EventReward.m_SeqID = 0L;
		ZpGlobals.PlayerM.m_EventReward.m_Exp_MP = 10;
		ZpGlobals.PlayerM.m_EventReward.m_Gold_MP = 10;
		ZpGlobals.PlayerM.m_EventReward.m_EndDate = 0L;
		ZpGlobals.GlobalGUI.CreateDialog(DialogType.TweetBox, ZpGlobalGUIDelegateManager.hGUIDelegate.None, ZpGlobalText.Instance.GetString("EVENT_ALL_END"), string.Empty, string.Empty);
	}
}

/*
 * Runs the waiting room before a race. It reads the room data held by the player manager, builds
 * the UI for a host or a guest, and then reacts to the named events that Awake registers, many of
 * them network room messages handled by methods with the same names. Start sets the network state,
 * initializes the room, waits out the first ping window and then runs the loader teardown; that
 * teardown slides the panels in and calls EndShowUI, which enables starting. Online, two ping
 * coroutines measure this client's round trip in hundredths of a second and age each slot's last
 * ping to drive the antenna sliders. Leaving hides the panels and loads the main scene, while a
 * game start hides them and enters the loader scene instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AldaRo;
public class ZpWaitingRoom : MonoBehaviour
{
	/// <summary>
	/// FRIEND rooms show the invite list and can get the item or speed manual. NET_ROOM_PUBLIC
	/// switches a room to TOGETHER. NONE remains only when offline room data has neither create
	/// mode.
	/// </summary>
	public enum ROOM_TYPE
	{
		NONE,
		TOGETHER,
		FRIEND
	}

	// 이 enum 객체의 이름은 WaitingRoom의 사운드명들을 참조해서 정해졌습니다.
	private enum SOUND_TYPE
	{
		/// <summary>
		/// Each member is passed through ToString to ZpSoundControlManager.PlaySoundOnShot, so
		/// renaming a member changes the sound key that is played.
		/// </summary>
		Start06,
		JoinGameRoom_Item_01,
		Select_TimeAttack_01,
		AllReady_01,
		Anyone_JoinGameRoom_01,
		Ready_Warning_01,
        JoinGameRoom_Speed_02
	}

	private enum SPRITE_MODE
	{
		WRoom_Title_Item_Personal,
		WRoom_Title_Item_Team,
		WRoom_Title_Item_Quick
	}

	private enum SPRITE_USERLIST
	{
		Multi_Title,
		WRoom_Multi_Title_Team
	}

	/// <summary>
	/// This value is used twice: as the wait in Start before the stand-by popups, and as the offset
	/// added in SetUIPingSlider. The offset makes a 10-hundredths ping still read as a full bar (1
	/// - 0.10 + 0.1 = 1.0).
	/// </summary>
	private const float m_ConstPingDefaultDelay		= 0.1f;
	/// <summary>
	/// SetTimeAttackTrackID and the offline branch of PressButtonStartGame both swap this id for a
	/// concrete track before it reaches a start or change request.
	/// </summary>
	private const int	m_cRandomTrackID			= 89999999;	// RandomTrackID는 랜덤 node사용을위해 맥스값으로 지정

	// GameObjcts
	public UIButton				StartButton;
	/// <summary>
	/// Its checked state is the guest's requested ready state; PressButtonReady and
	/// OnInAppLeave_WaitingRoom read it to choose READY or NOT_READY.
	/// </summary>
	public UICheckbox			ReadyButton;
	public UILabel				NumOfFlower;
	public ZpWaitingRoom_LeftMenuUI	LeftMenuUI;
	public ZpWaitingRoom_FriendList	FriendList;
	public ZpWaitingRoom_PlayerSlotManager	PlayerSlotManager;
	public GameObject			StartBtnEffect;			// 시작 버튼의, 재화가 소진되는 이펙트 오브젝트
	public GameObject			obj_UseEnergyEffect;
	public UILabel				txt_use_energyeffect;
	public ZpWaitingRoom_WarningCountEffect	CountEffect;
	public GameObject 			prefebChangeRanking;

	ZpChattingSystem			m_Chatting;
	/// <summary>
	/// Handed to StartCounter.Start when the server sends NET_ROOM_AUTO_START.
	/// </summary>
	private readonly float		AUTO_START_COUNT= 13f;
	public static readonly int	MAX_PLAYER		= 4;

	// Core
	[HideInInspector] public bool		IsActive					= false;
	/// <summary>
	/// Recomputed from the local player's slot in Initialize and OnRefreshButtons_WaitingRoom; it
	/// decides whether the Start or the Ready button is shown and which auto kick notice is used.
	/// </summary>
	private bool						IsHost						= false;
	private bool						IsInApp						= false;
	/// <summary>
	/// Set once the loader teardown has run or been scheduled, so CoroutineRoomLeave does not start
	/// CoroutineDestroyLoadScene a second time.
	/// </summary>
	private bool 						IsDestroyLoadScene			= false;
	/// <summary>
	/// Last start permission applied by NET_ROOM_START_ENABLE; PressButtonStartGame refuses with a
	/// notice while it is false.
	/// </summary>
	private bool 						IsEnableStart				= false;
	private ROOM_TYPE					RoomType					= ROOM_TYPE.NONE;
	/// <summary>
	/// Friends scoring above the player, collected by CheckChangeRank and copied into
	/// PrevFriendHighScore for the next comparison.
	/// </summary>
	private List<KMAppFriendInfo>		m_HighScoreFriend			= new List<KMAppFriendInfo>();
	/// <summary>
	/// Friend platform ids still waiting to be sent for a score refresh, drained ten at a time by
	/// RepeatRefreshFriendScore.
	/// </summary>
	private Queue<long>					m_RefreshFriendPid			= new Queue<long>();
	/// <summary>
	/// Being static, this survives between waiting room instances. It holds the hour of the last
	/// completed friend score refresh and is first set when the class is first used. Start
	/// refreshes scores only when the current hour differs from it.
	/// </summary>
	private static 	int					m_RefreshFriendScoreHour	= ZpRealTime.NowRealTime().Hour;
	private CCounter					StartCounter				= new CCounter();
	private SolleNixMode				m_GameMode;
	public KMChannelType			m_ChannelType;

	private int							m_PreviStartCounter			= 0;
	/// <summary>
	/// Player count at the last slot or friend list refresh; a change triggers a full slot refresh
	/// and a friend list refresh.
	/// </summary>
	private int							m_PrevPlayerCounter			= 0;

	/// <summary>
	/// Send time of the last client ping, in hundredths of a second since startup; -1 while this
	/// component is disabled.
	/// </summary>
	int									m_LastReceivePingTime		= 0;
	/// <summary>
	/// Last measured round trip in hundredths of a second, as computed by
	/// OnNETClientPing_WaitingRoom.
	/// </summary>
	int									m_PingTimeCurrent			= 0;
	private int							waitingRoomSilver;
	Dictionary<int, float>				m_DicRecentPingTime 		= new Dictionary<int, float> ();	// Key : slotIndex, Value : RecentReceiveTime

	/// <summary>
	/// Duration in seconds shared by the panel slide tweens and the fade before leaving.
	/// </summary>
	private float	m_fDuration = 0.4f;

	public SolleNixMode GameMode
	{
		get
		{
			return m_GameMode;
		}
	}

	// 타이틀바에 표현되는 은화 정도
	public int getWaitingRoomSilver
	{
		get {
			// Returns PlayerM.GameMoneyGold, which TaskUI_Refresh passes to the task bar.
			int nWaitingRoomSilver = ZpGlobals.PlayerM.GameMoneyGold;
			
			return nWaitingRoomSilver;
		}
	}

	#region MonoBehaviour Functions
	/// <summary>
	/// Runs once after Awake. The yields spread the setup over frames: Initialize runs after a
	/// fixed update, and the loader teardown starts only after the short ping window.
	/// </summary>
	private IEnumerator Start()
	{
		ZpRoomData ARoomData = ZpGlobals.PlayerM.GetRoomData();
		if(ARoomData)
		{
			m_GameMode = ARoomData.m_GameMode;
			m_ChannelType = ARoomData.m_ChannelType;
			ZpGlobals.PlayerM.ChannelType = m_ChannelType;
		}

		// Puts the network into ROOM_FRIEND or ROOM_TOGEHTER; the IsNetState check below and
		// NET_ROOM_REFRESH_PLAYERS both depend on that state.
		GotoWaitroomIfInRoom ();

		// Compares the current hour with the static hour of the last refresh. For example, a last
		// refresh at hour 14 and a current hour of 15 gives false and starts a new friend score
		// refresh, while NET_WEEKLY_MY_INFO checks ranks only when this is true.
		m_equalHour		= (ZpRealTime.NowRealTime ().Hour == m_RefreshFriendScoreHour) ? true : false;
		if (!m_equalHour) { 
			RefreshFriendScore ();
		}

		yield return new WaitForFixedUpdate();
		if(ZpGlobals.UsingNetwork)
		{
			// Online, the room kind comes from the net state that GotoWaitroomIfInRoom has just
			// set.
			if(ZpGlobals.Network.IsNetState(NET_STATE.ROOM_FRIEND))	Initialize(ROOM_TYPE.FRIEND);
			else													Initialize(ROOM_TYPE.TOGETHER);
		}
		else
		{
			// Offline, the kind follows the room's create mode; any other create mode leaves NONE,
			// which hides the friend list and gives no item or speed manual.
			ROOM_TYPE type = ROOM_TYPE.NONE;
			if(ARoomData.m_CreateMode == KMCreateMode.WITH_FRIEND)
				type = ROOM_TYPE.FRIEND;
			else if(ARoomData.m_CreateMode == KMCreateMode.WITH_TOGETHER)
				type = ROOM_TYPE.TOGETHER;

			Debug.Log("WaitingRoom type : " + type.ToString());
			Initialize(type);
		}
		
		// 게임 시작하려면 ping 받을때 까지 대기해야함
		yield return new WaitForSeconds (m_ConstPingDefaultDelay);
		// Shows at most one pending stand-by popup per call.
		OnViewGameRoomPopUpStadby ();

		// 씬 로드 시간을 단축 시키기 위하여 다음 룩에 Destroy 시킨다. 중복된 Life Cycle Check에 유의한다.
		// 절대 Initialize 이전에 Destroy 해서는 안된다.
		if(!ZpGlobals.SceneManagerIsNull())
			StartCoroutine("CoroutineDestroyLoadScene");
	}

	/// <summary>
	/// Registers with the scene manager and the event listener before Start runs. Each name matches
	/// a method of this class, and OnDestroy removes all of them in one call.
	/// </summary>
	private void Awake()
	{
		ZpGlobals.SceneM.WaitingRoom = this;

		ZpEventListener.AddListener(NETEVENT.NET_ROOM_REFRESH_PLAYERS		.ToString(), this);
		ZpEventListener.AddListener(NETEVENT.NET_ROOM_START_ENABLE			.ToString(), this);
		ZpEventListener.AddListener(NETEVENT.NET_ROOM_LEAVE					.ToString(), this);

		ZpEventListener.AddListener(NETEVENT.NET_ROOM_PUBLIC				.ToString(), this);
		ZpEventListener.AddListener(NETEVENT.NET_ROOM_AUTO_START			.ToString(), this);
		ZpEventListener.AddListener(NETEVENT.NET_ROOM_CANCEL_AUTO_START		.ToString(), this);
		ZpEventListener.AddListener(NETEVENT.NET_ROOM_WARNING_KICK			.ToString(), this);
		ZpEventListener.AddListener(NETEVENT.NET_ROOM_CANCEL_AUTO_KICK		.ToString(), this);
		ZpEventListener.AddListener(NETEVENT.NET_ROOM_PLAYSOUND_ANYONE_JOIN	.ToString(), this);
		ZpEventListener.AddListener(NETEVENT.NET_ROOM_BROADCAST_PING		.ToString(), this);
		ZpEventListener.AddListener(NETEVENT.NET_ROOM_BROADCAST_CHAT		.ToString(), this);
		ZpEventListener.AddListener(NETEVENT.NET_ROOM_BROADCAST_CHATTING	.ToString(), this);
		ZpEventListener.AddListener(NETEVENT.NET_WEEKLY_MY_INFO				.ToString(), this);
		ZpEventListener.AddListener(NETEVENT.NET_WEEKLY_FRIENDS_SCOUR		.ToString(), this);
		ZpEventListener.AddListener(NETEVENT.NET_ROOM_START_GAME			.ToString(), this);
		ZpEventListener.AddListener(NETEVENT.NET_ROOM_READY_FAILD			.ToString(), this);
		ZpEventListener.AddListener(NETEVENT.NET_ROOM_INVITE_FRIEND			.ToString(), this);
		ZpEventListener.AddListener(E_TutorialEvent.REQUEST_MANUAL_HIGHLIGHT_UILIST.ToString(), this);
		
		ZpEventListener.AddListener("OnRefreshTrackUI_WaitingRoom",				this);
		ZpEventListener.AddListener("OnRefreshMagicItem_WaitingRoom",			this);
		ZpEventListener.AddListener("OnRefreshButtons_WaitingRoom",				this);

		ZpEventListener.AddListener("OnRefreshEnergy",							this);
		ZpEventListener.AddListener("ShowStartEffect_WaitingRoom",				this);
		ZpEventListener.AddListener("OnInAppEnter_WaitingRoom",					this);
		ZpEventListener.AddListener("OnInAppLeave_WaitingRoom",					this);
		ZpEventListener.AddListener("OnNETClientPing_WaitingRoom",				this);
		ZpEventListener.AddListener("OnBroadcastPing_WaitingRoom",				this);

		ZpEventListener.AddListener("OnPlaySoundStartInGame_WaitingRoom",		this);
		ZpEventListener.AddListener("PressButtonGoLobby",						this);
		ZpEventListener.AddListener("SetWaitingRoomGoLobbyButtonEvent",			this);
		ZpEventListener.AddListener("OnExpirationTransmission",					this);
		ZpEventListener.AddListener("confirmedBuyTickets",                      this);

        // League
        ZpEventListener.AddListener("OnSetChangeLeagueTier", this);
        ZpEventListener.AddListener("OnViewGameRoomPopUpStadby", this);

		// The slot and left menu panels are made active here, before Initialize and the teardown
		// coroutine call into them.
		NGUITools.SetActiveSelf(PlayerSlotManager.gameObject, true);
		NGUITools.SetActiveSelf(LeftMenuUI.gameObject, true);
	}

	/// <summary>
	/// Both coroutines are started by name so that StopCoroutine with the same string can halt
	/// them; CoroutinePing restarts CoroutineCheckPing the same way. Offline, no ping runs at all.
	/// </summary>
	private void OnEnable()
	{
		if(ZpGlobals.UsingNetwork)
		{
			StartCoroutine("CoroutinePing");
			StartCoroutine("CoroutineCheckPingResult");
		}
	}

	private void OnDisable()
	{
	}

	private void OnDestroy()
	{
		ZpEventListener.RemoveListener(this);
	}
	#endregion

	#region private functions

	/// <summary>
	/// Sets up buttons, panels, costs, sound and chat for the current room, or leaves at once if
	/// this client was kicked.
	/// </summary>
	private void Initialize(ROOM_TYPE type)
	{
		IsActive = true;
		if(ZpGlobals.UsingNetwork && ZpGlobals.Network.IsUserKick) // 누군가 나를 강퇴하면, PublicRoom으로 움직이는 구조이므로, 강퇴시에는 Lobby로 나가도록 처리한다.
		{
			NET_ROOM_LEAVE(true);
			return;
		}
		RoomType = type;
		
		NGUITools.SetActiveSelf(FriendList.gameObject, true);

		ZpTaskBar.TaskBar().SetWaitingRoomTaskBarForMode(m_GameMode);

		// 호스트 여부 체크
		ZpRoomPlayer localPlayer = ZpGlobals.PlayerM.GetRoomPlayerLocal();
		IsInApp = false;
		// Being host decides between the Start and Ready buttons; the value is recomputed on every
		// OnRefreshButtons_WaitingRoom.
		IsHost = ZpGlobals.PlayerM.IsHostSlot(localPlayer.m_Slot);
		
		LeftMenuUI.Initialize(m_GameMode, IsHost);
		ZpGlobals.PlayerM.LobbyGameChannelView = true;
		// Time attack swaps a random track for a concrete one so the player's record can be
		// synced, and it hides the lobby channel view.
		if(m_GameMode == SolleNixMode.TIMEATTACK)
		{
			SetTimeAttackTrackID();
			ZpGlobals.PlayerM.LobbyGameChannelView = false;
		}

		NGUITools.SetActive(StartButton.gameObject, IsHost);
		if(IsHost)
		{
			ZpRoomData roomData = ZpGlobals.PlayerM.GetRoomData();
			if(roomData)
			{
				// The host's Start button follows the server's stored permission; a guest's Start
				// button is hidden and disabled.
				StartButton.isEnabled = roomData.m_StartEnabled;
			}
		}
		else
		{
			StartButton.isEnabled = false;
		}
		NGUITools.SetActive(ReadyButton.gameObject, !IsHost);
		ReadyButton.isChecked = false;

		SetStoreLock(m_GameMode, false);

		NGUITools.SetActive(StartBtnEffect, false);

		// 친구생성타입일 경우에는 친구 초대창을 활성화 시킨다.
		NGUITools.SetActive(FriendList.gameObject, RoomType == ROOM_TYPE.FRIEND);

		// slot 초기화
		PlayerSlotManager.Initialize();
		
		// friend_list setting		
		if(FriendList && m_PrevPlayerCounter != ZpGlobals.PlayerM.GetCountPlayer())
		{
			// This runs only when the player count has changed since the last refresh.
			// m_PrevPlayerCounter starts at 0, so a first entry with one player always refreshes
			// the list.
			FriendList.RefreshFriendsList(true);
			m_PrevPlayerCounter = ZpGlobals.PlayerM.GetCountPlayer();
		}

		// 채널 입장료 설정
		SetNeedEnergyForChannelType(m_ChannelType);

		// start count
		StartCounter.SetAutoStop(true);
        // The counter is set to stop itself when it runs out, and it stays stopped until the
        // server sends NET_ROOM_AUTO_START.
        StartCounter.Stop();

		SetTimeRecode(ZpGlobals.PlayerM.GetRoomData().m_TrackID);

		// Hides any auto kick countdown left over from an earlier state.
		NET_ROOM_CANCEL_AUTO_KICK();
	
		PlayWaitingRoomBGM();
		// The manual button is visible exactly when the public room button is.
		LeftMenuUI.m_btnShowManual.gameObject.SetActive(NGUITools.GetActive(PlayerSlotManager.m_PublicRoomBtn));

		// 채팅 버튼 활성화
		if( m_GameMode != SolleNixMode.PRACTICE && m_GameMode != SolleNixMode.TIMEATTACK )
		m_Chatting = ZpGlobals.GlobalGUI.ActiveChatting();

		KMUserItem AItem;
		// Uses the first property of the current DISNEY avatar to build a per-property preference
		// key.
		if(ZpGlobals.s_ScriptInventoryM.GetCurrentAvatarValue(BMAvatarClass.DISNEY, out AItem))
		{
			string ASaveKey = "LOCAL_VEHICLE_CHARACTER_PROPERTY_LOCK_" + AItem.PropertyInfoArray[0].PropertyID.ToString();
			int Ret = ZpPlayerPrefs.GetInt(ASaveKey, 0);
			// Only a key that exists and still holds 0 raises the skill lock popup, and writing 1
			// makes it show once per property id. When the key is absent, GetInt returns 0 but
			// HasKey is false, so nothing is raised.
			if(Ret == 0 && ZpPlayerPrefs.HasKey(ASaveKey))
			{
				ZpGlobals.PlayerM.CharacterSkillLockView = true;
				ZpPlayerPrefs.SetInt(ASaveKey, 1);
				ZpPlayerPrefs.Save();
			}
		}
	}

	/// <summary>
	/// Modes not listed here, PRACTICE among them, pass eBGM_NONE to PlayBGM.
	/// </summary>
	public void PlayWaitingRoomBGM()
	{
		eSoundClipKey waitingRoomBGM = eSoundClipKey.eBGM_NONE;

		switch (GameMode)
		{
		case SolleNixMode.ITEM:
		case SolleNixMode.ITEMTEAM:
		case SolleNixMode.LEAGUE_ITEM:
			waitingRoomBGM = eSoundClipKey.eBGMSound_Item_WaitingRoom;
			break;
		case SolleNixMode.SPEED:
		case SolleNixMode.LEAGUE_SPEED:
			waitingRoomBGM = eSoundClipKey.eBGMSound_Speed_WaitingRoom;
			break;
		case SolleNixMode.TIMEATTACK:
			waitingRoomBGM = eSoundClipKey.eBGMSound_TimeAttack_WaitingRoom;
			break;
		}
		ZpOutGame_Sound_Control.PlayBGM (waitingRoomBGM);
	}

	/// <summary>
	/// Shows the channel's entry cost both as the plain count and as the "-N" text of the spend
	/// effect.
	/// </summary>
	private void SetNeedEnergyForChannelType(KMChannelType channel)
	{
		int energy = GetStartNeedEnergyCount(channel, m_GameMode);

		NumOfFlower.text = energy.ToString();
		txt_use_energyeffect.text = '-' + energy.ToString();
	}

	private int GetStartNeedEnergyCount(KMChannelType channel, SolleNixMode mode)
	{
		return ZpItemUtil.GetChannelReqEnergy(channel, mode);
	}

	private void SetTimeRecode(int track_id)
	{
	}

	public void TaskUI_Refresh()
	{
		ZpTaskBar.TaskBar().TakBar_RefreshUIForSilver(getWaitingRoomSilver, false);
	}

	/// <summary>
	/// Maps a player slot to an index in the other-players UI, skipping the local slot; -1 means
	/// the slot is the local one. With local slot 2: slot 1 gives 1, slot 3 gives 2, and slot 2
	/// gives -1.
	/// </summary>
	public static int GetOtherUISlotFromPlayerSlot(int InLocalSlot, int InPlayerSlot)
	{
		return ((InLocalSlot == InPlayerSlot) ? -1 : ((InLocalSlot > InPlayerSlot) ?  InPlayerSlot : (InPlayerSlot - 1)));
	}

	/// <summary>
	/// Fades the "-N" label from opaque to clear over one second while it rises 8 units from the
	/// origin.
	/// </summary>
	private void UseEnergyEffect() {
		int needEnergy = ZpItemUtil.GetChannelReqEnergy (m_ChannelType, m_GameMode);
		obj_UseEnergyEffect.GetComponentInChildren<UILabel> ().text = "-"+needEnergy;

		TweenAlpha.Begin(obj_UseEnergyEffect, 1f, 1f, 0f, UITweener.Style.Once, UITweener.Method.EaseOut);
		TweenPosition.Begin(obj_UseEnergyEffect, 1f, Vector3.zero, new Vector3(0f, 8f, 0f), UITweener.Method.EaseOut);
	}

	#endregion

	#region Event Function

	/// <summary>
	/// Shows the start effect_ waiting room.
	/// </summary>
	public void ShowStartEffect_WaitingRoom()
	{
		// Plays the spend effect and then deducts the entry energy locally. The order matters
		// because the charge-time rule below compares the value after the deduction.
		StartBtnEffect.SetActive(true);
		UseEnergyEffect ();

		int needEnergy = GetStartNeedEnergyCount(m_ChannelType, m_GameMode);
		StartBtnEffect.GetComponentInChildren<UILabel>().text = "-"+needEnergy;

		ParticleEmitter[] emitter = StartBtnEffect.GetComponentsInChildren<ParticleEmitter>();
		foreach (var em in emitter) {
			// Only emitters named "-1" are switched on; any others under the effect are left as
			// they are.
			if (em.name.Equals ("-1")) {
				em.emit = true;
			}
		}

		NET_ROOM_CANCEL_AUTO_KICK ();

		ZpNGUIUtility.TweenScaleImmediate(NumOfFlower.gameObject, 0.5f, NumOfFlower.transform.localScale * 1.35f, NumOfFlower.transform.localScale, UITweener.Method.BounceIn, UITweener.Style.Once);
		
		// For example, if MAX_CHARGE_FLOWER were 5, spending 1 from 5 leaves 4 and restarts the
		// charge timer, while spending 1 from 6 leaves 5 and keeps the old timer.
		ZpGlobals.PlayerM.Energy -= needEnergy;
		if(ZpGlobals.PlayerM.Energy == ZpSingleton<ZpFlowerManager>.instance.MAX_CHARGE_FLOWER - 1) //차오르는 꽃의 갯수보다 하나 작을 때 최대가 차게 되면 충전 타임 갱신
		{
			ZpGlobals.PlayerM.FlowerChargeTime = ZpRealTime.NowRealTime() + TimeSpan.FromSeconds(ZpSingleton<ZpFlowerManager>.instance.FLOWER_CHARGE_MINUTES);
		}
		var flower = ZpGlobals.PlayerM.Energy;
		// The task bar receives CMath.Cfit of the count over the ranges 0..MAX_SLIDER_FLOWER and
		// 0..1, plus the amount spent; this step is skipped when the player manager is gone.
		if(!ZpGlobals.PlayerManagerIsNull())
			ZpTaskBar.TaskBar().TaskBar_RefreshUIForEnergy(CMath.Cfit((float)flower, 0, ZpSingleton<ZpFlowerManager>.instance.MAX_SLIDER_FLOWER, 0, 1),needEnergy);
	}

	/// <summary>
	/// Sets the ready.
	/// </summary>
	/// <param name="state">State.</param>
	/// <param name="consumableItems">Consumable items.</param>
	public void REQ_SetReady(PlayerState state, int[] consumableItems)
	{
		// 최신으로 설정된 소비아이템 정보를 저장해둔다.
		ZpGlobals.PlayerM.ConsumableItemList = consumableItems;

		ZpGlobals.Network.SendTCP_Room_Ready(state, consumableItems);
	}

	/// <summary>
	/// Changes the track.
	/// </summary>
	/// <param name="trackID">Track id.</param>
	public void REQ_ChangeTrack(int trackID)
	{
		// Only the host sends a change, and a missing local player ends the call quietly.
		if (ZpGlobals.PlayerM.GetRoomPlayerLocal() == null)
		{
			return;
		}
		
		int slotLocal = ZpGlobals.PlayerM.GetRoomPlayerLocal().m_Slot;
		if (ZpGlobals.PlayerM.IsHostSlot(slotLocal)) // 방장일때만 요청하도록 바꿈
		{
			// 버튼 잠그자 빨리누르지마라 문제 생김
			PlayerSlotManager.SetButtonEnable(false);
			// The buttons stay locked until OnRefreshTrackUI_WaitingRoom frees the slot buttons
			// and rebuilds the track list.
			if (IsHost)
				LeftMenuUI.m_TrackListManager.SetButtonEnable(false);
			
			if(ZpGlobals.UsingNetwork)
			{
				ZpGlobals.Network.SendTCP_Room_ChangeTrack(trackID, 0);
			}
			else
			{
				// Offline, the choice is applied to both track ids at once and the track UI is
				// refreshed directly, with no server round trip.
				ZpGlobals.PlayerM.GetRoomData().m_TrackID = trackID;
				ZpGlobals.PlayerM.GetRoomData().m_SelectedTrackID = trackID;
				OnRefreshTrackUI_WaitingRoom();
			}
		}
	}

	/// <summary>
	/// Reqs the buy pop.
	/// </summary>
	public void REQ_BuyMagicItem()
	{
		if(ZpGlobals.UsingNetwork)
		{
			ZpGlobals.Network.SendTCP_Room_BuyMagicItem();
		}
		else
		{
			// Offline the draw is made on the spot, as the server's reply tells it: a consumable of
			// the room's kind (a booster in a speed room), paid with the price shown.
			tagMagicItemPriceInfo priceinfo;
			// The price is looked up by how many items have been bought so far; a count with no
			// row falls back to the default price.
			if (!ZpGlobals.s_ScriptCSVDataPool.IfMagicItemPriceInfo.TryGetValue(ZpGlobals.PlayerM.MagicItemCount, out priceinfo))
				priceinfo = ZpGlobals.s_ScriptCSVDataPool.IfMagicItemPriceInfo.DefaultPriceInfo();
			bool speed = m_GameMode == SolleNixMode.SPEED || m_GameMode == SolleNixMode.LEAGUE_SPEED;
			// With integer division, id / 52000000 == 1 holds only for ids from 52000000 to
			// 103999999. Speed rooms keep those ids, and every other room keeps the rest.
			List<int> draws = ZpGlobals.s_ScriptItemDB.GetConsumeItemList().FindAll(id => (id / 52000000 == 1) == speed);
			// Random.Range with int bounds excludes the upper bound, so every index it returns is
			// valid; the filtered list needs at least one id.
			ZpGlobals.PlayerM.SetConsumeItem_RANDOM(draws[UnityEngine.Random.Range(0, draws.Count)], 0);
			ZpGlobals.PlayerM.IncreaseBuyMagicItemCount();
			ZpGlobals.PlayerM.GameMoneyGold -= priceinfo.Price;
			// These broadcasts refresh the task bar money, this room's shop and the item dialog.
			ZpEventListener.Broadcast("TaskBar_RefreshUI", false);
			ZpEventListener.Broadcast("OnRefreshMagicItem_WaitingRoom");
			ZpEventListener.Broadcast("MagicItemDialog_RefreshMagicItem");
		}
	}
	#endregion

	#region UI Event Function

	/// <summary>
	/// Called when the host changes. It re-derives host status and resets the buttons and store
	/// lock, with Start disabled until the server re-enables it.
	/// </summary>
	public void OnRefreshButtons_WaitingRoom()
	{
		// 호스트 여부 체크
		ZpRoomPlayer localPlayer = ZpGlobals.PlayerM.GetRoomPlayerLocal();
		IsHost = ZpGlobals.PlayerM.IsHostSlot(localPlayer.m_Slot);

		NGUITools.SetActive(StartButton.gameObject, IsHost);

		// Host 가 Start 하기 전에는 무조건 못 누르게
		StartButton.isEnabled = false;

		// Ready 는 호스트가 아닌 사람만 나타나게 함
		NGUITools.SetActive(ReadyButton.gameObject, !IsHost);
		ReadyButton.isChecked = false;
		// 상점 잠그기
		SetStoreLock(m_GameMode, false);

		// Host Active 상태 설정
		localPlayer.m_State = PlayerState.NOT_READY;
		if (IsHost)
		{
			IsActive = true;
		}
		else
		{
			if (localPlayer.m_State == PlayerState.READY)
				IsActive = false;
			else if (localPlayer.m_State == PlayerState.NOT_READY)
				IsActive = true;
		}
	}
    
    //방에 변화가 생겼을떄 (들어오거나나갔을때)
    //방장
    //일반유저
	public void OnRefreshTrackUI_WaitingRoom()
	{
		// Slot buttons locked by REQ_ChangeTrack are freed here, except in single modes.
		if (!IsSingleMode())
			PlayerSlotManager.SetButtonEnable(true);

		LeftMenuUI.m_TrackListManager.Initialize(IsHost);

		// With no permission and fewer than two players the button is disabled, and with
		// permission it is enabled; with no permission and two or more players it is left as it
		// was.
		if(!IsEnableStart && ZpGlobals.PlayerM.GetCountPlayer() < 2)
		{
			StartButton.isEnabled = IsEnableStart;
		}
		else
		if(IsEnableStart == true)
		{
			StartButton.isEnabled = IsEnableStart;
		}
	}

	public void OnRefreshMagicItem_WaitingRoom()
	{
		LeftMenuUI.m_ConsumableShop.RefreshMagicItem();
	}

	public void OnPlaySoundStartInGame_WaitingRoom()
	{
		ZpSoundControlManager.PlaySoundOnShot(SOUND_TYPE.Start06.ToString());
	}

	private IEnumerator OnChangePose_VehicleOnly()
	{
		yield return new WaitForEndOfFrame();
		
		yield return new WaitForEndOfFrame();
		ZpSingleton<ZpAvatar>.instance.OnChangePoseVehicleOnly(BMVehiclePartsType.BODY);
	}

	/// <summary>
	/// Runs as the finish callback of the left menu slide started by ShowTweetPosition(true, ...),
	/// so buttons, notices and the start permission switch on only after the panels are in place.
	/// </summary>
	private void EndShowUI()
	{
		if(IsSingleMode())
		{
			if(m_GameMode == SolleNixMode.PRACTICE)
				ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("PracticeMode_Notice"), 3.0f);
			
			SetConsumableShopButtonEnable(false);
			LeftMenuUI.m_TrackListManager.SetButtonEnable(true);

			if (m_GameMode == SolleNixMode.TIMEATTACK)
				LeftMenuUI.m_btnShowManual.isEnabled = true;
		}
		else
			LeftMenuUI.SetButtonEnable(true);
		
		// 여기서 노티 처리
		ZpNotification.SetEnableShowNoti(true);
		ZpRewardNotification.SetEnableShowNoti(true);

		// Offline, starting is always allowed. Online, time attack forces the stored permission to
		// true, while other modes use the server's value.
		if(!ZpGlobals.UsingNetwork)
		{
			NET_ROOM_START_ENABLE(true);
		}
		else
		{
			ZpRoomData roomData = ZpGlobals.PlayerM.GetRoomData();
			if(roomData)
			{
				if (roomData.m_GameMode == SolleNixMode.TIMEATTACK)
				{
					roomData.m_StartEnabled = true;
					NET_ROOM_START_ENABLE(roomData.m_StartEnabled);
				}
				else
				{
					NET_ROOM_START_ENABLE(roomData.m_StartEnabled);
				}
			}
		}

		// GameMode에 따른 소개 초급자 튜토리얼 수행 (END: no manual for this room)
		eTutorial_ManualType eManualType = GetTutorialManualTypeFromGameMode(m_GameMode);
		if (eManualType != eTutorial_ManualType.END)
			ZpGlobals.TutorialSystem.StartTutorial_Manual(eManualType);
	}

	#endregion

	#region private Network Function

	/// <summary>
	/// Any create mode other than WITH_FRIEND counts as a together room; with no room data, the net
	/// state is left unchanged.
	/// </summary>
	private bool GotoWaitroomIfInRoom()
	{
		ZpRoomData roomdata = ZpGlobals.PlayerM.GetRoomData();
		if(roomdata)
		{
			if(roomdata.m_CreateMode == KMCreateMode.WITH_FRIEND)
			{
				if(ZpGlobals.UsingNetwork)
					ZpGlobals.Network.SetNetState(NET_STATE.ROOM_FRIEND);
			}
			else
			{
				if(ZpGlobals.UsingNetwork)
					ZpGlobals.Network.SetNetState(NET_STATE.ROOM_TOGEHTER);
			}
			return true;
		}
		return false;
	}

	#endregion

	#region Coroutine

	/// <summary>
	/// Tears down the loading screen once the room is built: it clears the prefab cache, fades out,
	/// unloads loader assets, fades in, destroys the loader root and then slides the room UI in.
	/// </summary>
	private IEnumerator CoroutineDestroyLoadScene()
	{
		// 기존에 남아있던 캐쉬된 프리팹이 해제되며 load 하는 시간 최소화.
		zpPrefabLoadUtil.ClearCache();
		if(!ZpGlobals.GlobalGUIIsNull())
			ZpGlobals.GlobalGUI.FadeOut(0.3f);
		yield return new WaitForSeconds(0.4f);

		// 사라지기 전에 로딩 때 차지했던 기기의 메모리 확보를 수행 한다.
		if(ZpGlobals.AssetM)
			ZpGlobals.AssetM.UnloadAsset(ZpAssetManager.KIND.LOADER, true);

		// fade in
		if(!ZpGlobals.GlobalGUIIsNull())
		{
			ZpGlobals.GlobalGUI.StopWaitingCircle();
			ZpGlobals.GlobalGUI.FadeIn(0.4f);
		}

		// 로더가 사라지면 Taskbar와 상단 버튼 ui를 숨긴다.
		ZpTaskBar.TaskBar().MoveTaskBar.transform.localPosition = ZpTaskBar.TaskBar().m_HidePos;
		// Parking the slot and menu panels at their hide positions lets ShowTweetPosition slide
		// them in from there.
		PlayerSlotManager.transform.localPosition = PlayerSlotManager.m_HidePos;
		LeftMenuUI.transform.localPosition = LeftMenuUI.m_HidePos;

		if(ZpGlobals.SceneM.m_RootOfLoader)
		{
			// The loader root is destroyed once and its reference is cleared, so a second run
			// skips this step.
			Destroy(ZpGlobals.SceneM.m_RootOfLoader);
			ZpGlobals.SceneM.m_RootOfLoader = null;
		}
		
		// 로더가 사라진 다음 UI를 보여준다.
		yield return new WaitForFixedUpdate();
		
		// Slides the panels in; when the left menu finishes, it calls EndShowUI.
		ShowTweetPosition(true, false);

		// Marks the teardown as done so a later leave does not repeat it.
		IsDestroyLoadScene = true;

		// 게임 모드에 따른 jingle 변환
		yield return new WaitForSeconds(0.2f);
		
		if(m_GameMode != SolleNixMode.TIMEATTACK)
		{
			if(m_GameMode == SolleNixMode.ITEM || m_GameMode == SolleNixMode.LEAGUE_ITEM || m_GameMode == SolleNixMode.ITEMTEAM)
			{
				ZpSoundControlManager.PlaySoundOnShot(SOUND_TYPE.JoinGameRoom_Item_01.ToString());
			}
			else if(m_GameMode == SolleNixMode.SPEED || m_GameMode == SolleNixMode.LEAGUE_SPEED)
			{
				ZpSoundControlManager.PlaySoundOnShot(SOUND_TYPE.JoinGameRoom_Speed_02.ToString());
			}
		}
		else
		{
			// 타임어텍에서 들어왔을때 bgm재생
			ZpOutGame_Sound_Control.PlayEFFECT_SOUND (eSoundClipKey.eBGMSound_Join_TimeAttack_Mode);
		}
		
		// The gacha guide popup appears only while the cash guide is at START.
		if (ZpGlobals.PlayerM.CashGuide == CASHGUIDE.START)
		{
			ZpGlobals.GlobalGUI.CreateGachaGuidePopUp();
		}
	}
		
	/// <summary>
	/// Works out which friends the player has passed since the last check. For example, if friends
	/// A (600) and B (700) were above the player before and the player now has 650, only B remains
	/// above, so A is announced.
	/// </summary>
	private void CheckChangeRank()
	{
		// act 1. 랭킹을 계산한다.
		//		1) 앱 친구 중에 자신의 스코어보다 높을 친구만 추린다.
		//		2) 0스코어보다 높아야한다.
		// act 2. 있으면 랭킹 창을 보여준다.
		// act 3. 보여지는 것에 대한 변경 사항을 처리한다.
		List<KMAppFriendInfo> AppFriendListForTask = new List<KMAppFriendInfo>();
		foreach(KeyValuePair<string, KMAppFriendInfo> pair in ZpGlobals.PlayerM.KMAppFriends) AppFriendListForTask.Add(pair.Value);
		// Sorts ascending by score, so the friends above the player are kept lowest first.
		AppFriendListForTask.Sort((aFriend, bFriend) => (aFriend.score < bFriend.score ? -1 : (aFriend.score == bFriend.score ? 0 : 1)) ) ;
		foreach(KMAppFriendInfo LooseFriend in AppFriendListForTask.FindAll(p => p.score > ZpGlobals.PlayerM.Score))
			m_HighScoreFriend.Add(LooseFriend);

		List<KMAppFriendInfo> NotificationList = new List<KMAppFriendInfo>();
		foreach(KMAppFriendInfo ChangedFriend in ZpGlobals.PlayerM.PrevFriendHighScore)
			if(m_HighScoreFriend.Contains(ChangedFriend) == false) NotificationList.Add(ChangedFriend);

		// 점수가 있는 사람에게만 보여진다.
		if(NotificationList.Count > 0 && ZpGlobals.PlayerM.Score > 0)
		{
			// The ranking popup is created only when some friend was passed and the player's score
			// is above zero.
			GameObject Instance = GameObject.Instantiate(prefebChangeRanking) as GameObject;
			ZpWaitingRoom_RankingChange Script = Instance.GetComponent<ZpWaitingRoom_RankingChange>();
			Script.Initialize(ZpGlobals.PlayerM.Score, NotificationList);
		}
		
		// 변화를 주고 새로운 순위 리스트를 갱신해준다.
		ZpGlobals.PlayerM.PrevFriendHighScore.Clear();
		// The new list of friends above the player replaces the previous one, so the next check
		// compares against this result.
		foreach(KMAppFriendInfo LooseFriend in m_HighScoreFriend) ZpGlobals.PlayerM.PrevFriendHighScore.Add(LooseFriend);
	}

	/// <summary>
	/// Queues every app friend's platform id for a score refresh and sends the first batch. Ids of
	/// 0 are skipped, and long.Parse throws on a non-numeric platformID.
	/// </summary>
	private void RefreshFriendScore()
	{
		m_RefreshFriendPid.Clear();
		foreach(KeyValuePair<string, KMAppFriendInfo> AppFriend in ZpGlobals.PlayerM.KMAppFriends)
		{
			long friendPid = long.Parse(AppFriend.Value.platformID);

			if (friendPid != 0) 
				m_RefreshFriendPid.Enqueue(friendPid);
		}

		RepeatRefreshFriendScore();
	}

	/// <summary>
	/// Sends up to ten queued ids per request; NET_WEEKLY_FRIENDS_SCOUR calls this again for each
	/// following batch. For example, 23 friends are sent as 10, 10 and 3, and an empty queue sends
	/// an empty array.
	/// </summary>
	private void RepeatRefreshFriendScore()
	{
		int count = 10 < m_RefreshFriendPid.Count ? 10 : m_RefreshFriendPid.Count;
		long[] pids = new long[count];

		for (int i = 0; i < count; i++) 
		{
			pids[i] = m_RefreshFriendPid.Dequeue();
		}

		if(ZpGlobals.UsingNetwork)
			ZpGlobals.Network.SendTCP_Weekly_AppFriendsRankScore(pids);
	}


	/// <summary>
	/// Once a second, marks as unreachable any occupied slot with no ping for more than 7.5
	/// seconds.
	/// </summary>
	private IEnumerator CoroutineCheckPingResult()
	{
		List<int> ListEmptySlot = new List<int>();
		
		m_DicRecentPingTime					= new Dictionary<int, float>();
		int Index = 0;
		// Slots 0 to 7 are seeded with the current time, so every slot starts with a full grace
		// period; NET_ROOM_BROADCAST_PING only updates keys in this range.
		while( Index < 8 ){
			// event가 발생되지 않아도 처음 ping은 보여져야한다.
			m_DicRecentPingTime.Add(Index, Time.realtimeSinceStartup);
			Index++;
		}

		while(true)
		{
			yield return new WaitForSeconds(1.0f);

			ListEmptySlot.Clear();
			foreach(int ASlot in m_DicRecentPingTime.Keys)
			{
				ZpRoomPlayer APlayer=  ZpGlobals.PlayerM.GetRoomPlayerFromSlot(ASlot);
				if(APlayer)
				{
					float	APingTime	= m_DicRecentPingTime[ASlot];

					var f = Time.realtimeSinceStartup - APingTime;
					// An occupied slot silent for more than 7.5 seconds is drawn as ping 255,
					// which clamps the bar to 0 and turns it red.
					if(f > 7.50f)
					{
						SetUIPingSlider(ASlot, 255);
					}
				}
				else
				{
					ListEmptySlot.Add(ASlot);
				}
			}
			
			// Empty slots are reset to now, so a player who joins later gets the full 7.5 seconds
			// before being marked.
			foreach(int ASlot in ListEmptySlot)
			{
				if(m_DicRecentPingTime.ContainsKey(ASlot))
				{
					m_DicRecentPingTime[ASlot]	= Time.realtimeSinceStartup;
				}
			}
		}
	}
	
	/// <summary>
	/// Every five seconds, sends a client ping stamped with the current time, after a one-second
	/// start delay.
	/// </summary>
	private IEnumerator CoroutinePing()
	{
		yield return new WaitForSeconds(1.0f);

		while(true)
		{
			if( this.enabled )
			{
				// Times are stored as whole hundredths of a second since startup; for example,
				// 12.345 s becomes 1234.
				m_LastReceivePingTime = (int)(Time.realtimeSinceStartup * 100);
				ZpGlobals.Network.SendTCP_Ping_CLIENT_ROOM(m_LastReceivePingTime);

				StopCoroutine("CoroutineCheckPing");
				// Restarting the timeout with each send makes it cover only the latest ping.
				StartCoroutine("CoroutineCheckPing");
			}
			else
			{
				m_LastReceivePingTime = -1;
			}

			yield return new WaitForSeconds(5.0f);
		}
	}

	/// <summary>
	/// If no reply arrives within one second of accumulated frame time, broadcasts 255 for this
	/// client and ends.
	/// </summary>
	private IEnumerator CoroutineCheckPing()
	{
		float	ATimeAccum = 0.0f;
		while(true)
		{
			ATimeAccum += Time.deltaTime;
			// 잘못된 데이터가 표시되는 것 보다 안보이는게 낫다.
			// 핑의 측정이 일정 시간 받지 못하면 255로 나타낸다.
			if(ATimeAccum > 1f)
			{
				BroadCastPingTime(255);
				
				break;
			}
			yield return new WaitForEndOfFrame();
		}
	}
	
	#endregion

	#region Network Event Call Back Functions

	/// <summary>
	/// Net the client ping_ wating room.
	/// </summary>
	/// <param name="InReceiveTime">In receive time.</param>
	private void OnNETClientPing_WaitingRoom(int InReceiveTime)
	{
		if(this.enabled)
		{
			// Stopping the timeout first keeps a late 255 from replacing the measured value.
			StopCoroutine("CoroutineCheckPing");
			int ANow = (int)(Time.realtimeSinceStartup * 100);
			// The round trip is the reply time minus the send stamp, in hundredths. For example, a
			// send at 1234 and a reply at 1280 gives 46.
			m_PingTimeCurrent = ANow - m_LastReceivePingTime;
			
			BroadCastPingTime(m_PingTimeCurrent);
		}
	}

	/// <summary>
	/// Sends this client's ping to the room; the host also sends made-up pings for AI players.
	/// </summary>
	private void BroadCastPingTime(int InTime)
	{
		ZpRoomData ARoomData	= ZpGlobals.PlayerM.GetRoomData();
		ZpRoomPlayer APlayer	= ZpGlobals.PlayerM.GetRoomPlayerLocal();
		if(ARoomData && APlayer)
		{
			// The value is clamped to 255 so it fits the byte sent to the server.
			InTime = (InTime > 255) ? 255 : InTime;
			ZpGlobals.Network.SendTCP_Room_BroadcastPing((byte)(APlayer.m_Slot), (byte)InTime);

			// Only the host sends pings for slots whose players have a positive AI table id.
			if(ZpGlobals.PlayerM.IsHostSlot(APlayer.m_Slot))
			{
				for(int ASlot = 0; ASlot < 8; ++ASlot)
				{
					ZpRoomPlayer AAIPlayer	= ZpGlobals.PlayerM.GetRoomPlayerFromSlot(ASlot);
					if(AAIPlayer && AAIPlayer.m_AITableID > 0)
					{
						InTime = (InTime > 100) ? 100 : InTime;
						// The value is capped at 100, shifted by -30 to 29, and then clamped to
						// 0..255. For example, 120 is capped to 100 and sent as a value between 70
						// and 129.
						int APingTime = InTime + UnityEngine.Random.Range(-30, 30);
						APingTime = Mathf.Clamp(APingTime, 0, 255);
						StartCoroutine(CoroutineSendAIPing(AAIPlayer.m_Slot, APingTime));
					}
				}
			}
		}
	}

	private IEnumerator CoroutineSendAIPing(int InSlot, int InPingTime)
	{
		// A random delay of up to one second staggers the AI pings.
		yield return new WaitForSeconds(UnityEngine.Random.Range(0.0f, 1.0f));

		ZpGlobals.Network.SendTCP_Room_BroadcastPing((byte)(InSlot), (byte)InPingTime);
	}

	/// <summary>
	/// Turns a ping in hundredths into a bar value of 1 - ping/100 + 0.1, clamped to 0..1. For
	/// example, 50 gives 0.6, and 255 gives -1.45, which is clamped to 0.
	/// </summary>
	private void SetUIPingSlider(int InSlot, int InPingTime)
	{
		float ADefaultPing = 1.0f - InPingTime * 0.01f + m_ConstPingDefaultDelay;
		ADefaultPing = Mathf.Clamp01(ADefaultPing);
		
		ZpRoomData ARoomData = ZpGlobals.PlayerM.GetRoomData();
		ZpRoomPlayer APlayer = ZpGlobals.PlayerM.GetRoomPlayerFromSlot(InSlot);
		if(ARoomData && APlayer)
		{
			if(ARoomData.m_SlotLocal == InSlot)
			{
				SetAnthenaSlider(PlayerSlotManager.SelfSlot.WirelessAntena, PlayerSlotManager.SelfSlot.WirelessAntenaSprite, ADefaultPing);
			}
			else
			{
				int AUISlotIndex = GetOtherUISlotFromPlayerSlot(ARoomData.m_SlotLocal, InSlot);
				// Indexes outside the other-slot array are ignored.
				if(AUISlotIndex > -1
					&& AUISlotIndex < PlayerSlotManager.OtherSlot.Length)
				{
					SetAnthenaSlider(PlayerSlotManager.OtherSlot[AUISlotIndex].WirelessAntena, PlayerSlotManager.OtherSlot[AUISlotIndex].WirelessAntenaSprite, ADefaultPing);
				}
			}
		}
	}

	private void SetAnthenaSlider(UISlider InSlider, UISprite Insprite, float InValue)
	{
		if(InSlider == null) {
			Debug.Break();
		}
		// Values of 0.4 or less turn the antenna red; a ping of exactly 70 gives 0.4 and is
		// already red.
		if(InValue <= 0.4f)
		{
			Insprite.color	= Color.red;
			InSlider.sliderValue = InValue;
		}
		else
		{
			Insprite.color	= Color.white;
			InSlider.sliderValue = InValue;
		}
	}
	#endregion

	#region EventListener Functions

	/// <summary>
	/// Entering the in-app store cancels the auto kick warning and reports IN_STORE; this does
	/// nothing in single modes.
	/// </summary>
	private void OnInAppEnter_WaitingRoom()
	{
		if(IsSingleMode())
			return;

		// 인앱 진입시 오토킥 취소
		NET_ROOM_CANCEL_AUTO_KICK();

		// 인앱에 들어오기만 해도 Ready 상태가 되도록
		if(ZpGlobals.Network && ZpUtility.GetActive(gameObject))
		{
			// The shop's current item choice is sent along with the IN_STORE state.
			int[] consumableItems = LeftMenuUI.m_ConsumableShop.GetConsumableItems();
			REQ_SetReady(PlayerState.IN_STORE, consumableItems);	// 인앱에서는 준비 DB설정
			IsInApp = true;
		}
	}

	private void OnInAppLeave_WaitingRoom()
	{
		if(IsSingleMode())
			return;

		// 인앱 나가면 이전 상태대로
		if(ZpGlobals.Network && ZpUtility.GetActive(gameObject))
		{
			// Leaving the store restores READY or NOT_READY from the Ready checkbox and sets the
			// store lock to match.
			PlayerState state = ReadyButton.isChecked ? PlayerState.READY : PlayerState.NOT_READY;
			int[] consumableItems = LeftMenuUI.m_ConsumableShop.GetConsumableItems();
			REQ_SetReady(state, consumableItems);
			if(state == PlayerState.READY)
				SetStoreLock(m_GameMode, true);
			else
				SetStoreLock(m_GameMode, false);

			IsInApp = false;
		}
	}

	private void StartAutoStartCount()
	{
		// Also resets the last shown counter value to 0 for the new countdown.
		StartCounter.Start(AUTO_START_COUNT);
		m_PreviStartCounter = 0;
	}

	private void StopAutoStartCount()
	{
		StartCounter.Stop();
	}

	private void StartAutoKickCount()
	{
		// The notice text depends on whether this client is host or guest; the countdown effect is
		// shown for both.
		ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobals.s_ScriptCSVGlobalText.GetString(IsHost ? "WaitingRoom_Description_Start_OFF" : "WaitingRoom_Description_Ready_OFF"), 3.0f);
		CountEffect.Show(true);
	}

	/// <summary>
	/// After 1.5 seconds, hides the room UI with "EnterGame" as the finish callback, so the loader
	/// scene is entered instead of the main scene, and closes any popups.
	/// </summary>
	private IEnumerator OnLoadTrack()
	{
		yield return new WaitForSeconds(1.5f);

		ShowTweetPosition(false, true, "EnterGame");

		if(!ZpGlobals.GlobalGUIIsNull())
			ZpGlobals.GlobalGUI.CloseAllPopup();
	}

	private void EnterGame()
	{
		if(ZpGlobals.SceneM)
		{
			ZpGlobals.SceneM.EnterScene(ZpSceneManager.RMScene.LOADER);
		}
	}

	/// <summary>
	/// In practice mode the shop is always disabled and the lock message hidden, whatever isLock
	/// says. In every mode the task bar buttons follow !isLock.
	/// </summary>
	private void SetStoreLock(SolleNixMode gamemode, bool isLock)
	{
		if(gamemode == SolleNixMode.PRACTICE)
		{
			SetConsumableShopButtonEnable(false);
			LeftMenuUI.m_ConsumableShop.SetActiveItemLockMessage(false, gamemode);
		}
		else
		{
			SetConsumableShopButtonEnable(!isLock);
			LeftMenuUI.m_ConsumableShop.SetActiveItemLockMessage(isLock, gamemode);
		}
		ZpTaskBar.TaskBar().SetButtonEnable(!isLock);
	}
	
	private void SetTimeAttackTrackID()
	{
		// 타임어텍이면 자기기록 동기화를 하기 전에 자신의 기록을 알수 있는 ID로 바꾸어준다.
		if(ZpGlobals.UsingNetwork && !ZpGlobals.PlayerManagerIsNull())
		{
			// The room's manual waits until the records asked for here have shown (the slot
			// manager sets it free), whether they come before or after it starts.
			ZpGlobals.TutorialSystem.SetEnableStartManual = false;
			int AID = ZpGlobals.PlayerM.GetRoomData().m_TrackID;
			// An explicit track is simply requested again; the random id is replaced below.
			if(AID != m_cRandomTrackID)
			{
				ZpGlobals.Network.SendTCP_Room_ChangeTrack(AID, 0);
			}
			else
			{
				List<int> AList = LeftMenuUI.m_TrackListManager.Grid.GetRoomTrackList();
				// Requests the first id in the room's track list that is not the random id; if
				// there is no such id, nothing is sent.
				foreach(int i in AList)
				{
					if(i == m_cRandomTrackID)
					{
						continue;
					}
					else
					{
						ZpGlobals.Network.SendTCP_Room_ChangeTrack(i, 0);

						break;
					}
				}
			}
		}
	}
	
	// 버튼의 enable처리
	public void SetWaitingroomButtonEnable(bool _bEnable)
	{
		// Includes inactive children, so colliders switched on later also follow the new setting.
		// The task bar buttons are disabled whether enabling or disabling.
		Collider[] ACollidersArray = gameObject.GetComponentsInChildren<Collider>(true);

		foreach(Collider AColl in ACollidersArray)
		{
			if(AColl != null)
			{
				AColl.enabled = _bEnable;
			}
		}
		ZpTaskBar.TaskBar().SetButtonEnable(false);
	}

	// 상점 버튼 잠그기
	public void SetConsumableShopButtonEnable(bool _bEnable)
	{
		// Toggles every collider under the consumable shop, active or not.
		Collider[] ACollidersArray = LeftMenuUI.m_ConsumableShop.gameObject.GetComponentsInChildren<Collider>(true);
		
		foreach(Collider AColl in ACollidersArray)
		{
			if(AColl != null)
			{
				AColl.enabled = _bEnable;
			}
		}
	}


	// 강제로 왼쪽 메뉴 화면 가리기
	public void HideLeftMenuUI()
	{
		LeftMenuUI.Show(false, m_fDuration, 0);
	}

	/// <summary>
	/// Clearing this both blocks leaving through PressButtonGoLobby and disables every button in
	/// the room.
	/// </summary>
	public void setUIActive(bool isActive)
	{
		IsActive = isActive;
		SetWaitingroomButtonEnable(isActive);
	}

	/// <summary>
	/// Shows an error notice and returns false when the team member rates do not allow a team
	/// start.
	/// </summary>
	private bool IsPossibleStartTeamMode()
	{
		if(!ZpGlobals.PlayerM.IsPossibleStartTeamMode())
		{
			ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobals.s_ScriptCSVGlobalText.GetString("TeamPlay_ErrorMsg_Different_TeamMemberRate"), 3.0f);
			return false;
		}
		return true;
	}

	void NET_WEEKLY_MY_INFO(KMMyPlayerInfo info)
	{
		// Ignored only when this object is inactive and the net state is LOAD_IDLE.
		if(!ZpUtility.GetActive(gameObject) && ZpGlobals.Network.GetNetState() == NET_STATE.LOAD_IDLE) return;

		if (m_equalHour) {
			CheckChangeRank ();
		}
	}

	void NET_WEEKLY_FRIENDS_SCOUR()
	{
		if (!ZpUtility.GetActive (gameObject) && ZpGlobals.Network.GetNetState () == NET_STATE.LOAD_IDLE)
			return;
		
		// Sends the next batch until the queue is empty; then it records the current hour as the
		// last refresh and checks for rank changes.
		if (m_RefreshFriendPid.Count == 0) {
			m_RefreshFriendScoreHour = ZpRealTime.NowRealTime().Hour;
			CheckChangeRank();
		} else {
			RepeatRefreshFriendScore ();
		}
	}

	#endregion EventListener Functions
	#region Network Event Functions

	/// <summary>
	/// Draws the reported ping and resets that slot's silence timer used by
	/// CoroutineCheckPingResult.
	/// </summary>
	private void NET_ROOM_BROADCAST_PING(int InSlot, int InPingTime)
	{
		SetUIPingSlider(InSlot, InPingTime);
		
		if(m_DicRecentPingTime.ContainsKey(InSlot))
		{
			m_DicRecentPingTime[InSlot] = Time.realtimeSinceStartup;
		}
	}

	private void NET_ROOM_BROADCAST_CHAT(int InSlot, int InEmotion)
	{
		ZpRoomData roomData = ZpGlobals.PlayerM.GetRoomData();
		if(roomData && PlayerSlotManager)
		{
			int index = GetOtherUISlotFromPlayerSlot(roomData.m_SlotLocal, InSlot);
			// A negative index means the emoticon came from this client's own slot.
			if(index < 0)
				PlayerSlotManager.ChatEmoticonMine(InEmotion);
			else
				PlayerSlotManager.ChatEmoticon(InEmotion, index);
		}
	}

	private void NET_ROOM_AUTO_START()
	{
		StartAutoStartCount();
	}

	private void NET_ROOM_CANCEL_AUTO_START()
	{
		StopAutoStartCount();
	}

	private void NET_ROOM_WARNING_KICK()
	{
		// Ignored when fewer than two players are in the room.
		if(ZpGlobals.PlayerM.GetCountPlayer() < 2)
			return;
		
		// Only guests hear the warning sound.
		if(!IsHost)
		{
			ZpSoundControlManager.PlaySoundOnShot(SOUND_TYPE.Ready_Warning_01.ToString());
		}
		StartAutoKickCount();
	}

	private void NET_ROOM_CANCEL_AUTO_KICK()
	{
		if(CountEffect != null)
		{
			CountEffect.Show(false);
		}
	}

	/// <summary>
	/// Converts a friend room into a public one: it hides the invite list, shows the left menu and
	/// turns on chat where the mode allows it.
	/// </summary>
	private void NET_ROOM_PUBLIC()
	{
		RoomType = ROOM_TYPE.TOGETHER;

		ZpRoomPlayer localPlayer = ZpGlobals.PlayerM.GetRoomPlayerLocal();

		if (IsHost)
		{
			IsActive = true;
		}
		else
		{
			if (localPlayer.m_State == PlayerState.READY)
				IsActive = false;
			else if (localPlayer.m_State == PlayerState.NOT_READY)
				IsActive = true;
		}

		// 유저 리스트 변환.
		PlayerSlotManager.ChangetoPublicSlot();

		FriendList.Show(false, true);
		LeftMenuUI.Show(true, m_fDuration, m_fDuration);

		ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("Room_Public_Tweet"), 3.0f);

		// 채팅 버튼 활성화
		if( m_GameMode != SolleNixMode.PRACTICE && m_GameMode != SolleNixMode.TIMEATTACK )
		m_Chatting = ZpGlobals.GlobalGUI.ActiveChatting();

		LeftMenuUI.m_btnShowManual.gameObject.SetActive(false);
	}

	/// <summary>
	/// Leaves the room, or on a kick goes straight back to the lobby. Popups and any running manual
	/// are closed first in both cases.
	/// </summary>
	private void NET_ROOM_LEAVE(bool _isKick)
	{
		if(ZpGlobals.GlobalGUI) ZpGlobals.GlobalGUI.CloseAllPopup();

		// 준비과정 중 종료는 튜토리얼 종료
		if(ZpGlobals.TutorialSystem.IsProgressingTutorialManual())
			ZpGlobals.TutorialSystem.HideManual();

		// Without a kick, the call is ignored while IsActive is false, for example while a guest
		// is ready.
		if(!IsActive && !_isKick)
		{
			return;
		}
		
		if(m_Chatting != null)
			m_Chatting.SetDisableChat();

		
		// Restarted by name so that only one leave sequence runs at a time.
		StopCoroutine("CoroutineRoomLeave");
		StartCoroutine("CoroutineRoomLeave");
	}

	private IEnumerator CoroutineRoomLeave()
	{	
		// If the loader teardown has not run yet, it is started here and given three fixed updates
		// before the UI is hidden.
		if(!IsDestroyLoadScene)
		{
			IsDestroyLoadScene = true;

			// main의 DontDestroyLoader가 중복 실행되지 않도록

			StopCoroutine("CoroutineDestroyLoadScene");
			StartCoroutine("CoroutineDestroyLoadScene");
			
			yield return new WaitForFixedUpdate();
			yield return new WaitForFixedUpdate();
			yield return new WaitForFixedUpdate();
		}
		
		// Hiding with no finish callback makes CoroutineLeaveWaitingRoom load the main scene.
		ShowTweetPosition(false, false);
	}

	private void NET_ROOM_REFRESH_PLAYERS(int _nSlot)
	{
		// The change is measured before m_PrevPlayerCounter is updated below, so both refreshes
		// see the same result.
		bool AIsPlayerCountChanged = m_PrevPlayerCounter != ZpGlobals.PlayerM.GetCountPlayer();
		if(ZpGlobals.Network)
		{
			if(ZpGlobals.Network.IsNetState(NET_STATE.REQUEST_GAME_START)
				||ZpGlobals.Network.IsNetState(NET_STATE.ROOM_FRIEND)
				||ZpGlobals.Network.IsNetState(NET_STATE.ROOM_TOGEHTER))
			{
				// A changed count or a negative slot refreshes every slot; otherwise only the
				// given slot is redrawn. Both run only in the game-start or room net states.
				if(AIsPlayerCountChanged || _nSlot < 0)
				{
					PlayerSlotManager.Refresh_PlayerSlot();
					m_PrevPlayerCounter = ZpGlobals.PlayerM.GetCountPlayer();
				}
				else
				{
					PlayerSlotManager.Refresh_PlayerSlot(_nSlot);
				}
			}
		}
		
		if(FriendList && AIsPlayerCountChanged)
		{
			FriendList.RefreshFriendsList(true);
			m_PrevPlayerCounter = ZpGlobals.PlayerM.GetCountPlayer();
		}
	}

	private void NET_ROOM_PLAYSOUND_ANYONE_JOIN()
	{
		if(!IsSingleMode())
		{
			ZpSoundControlManager.PlaySoundOnShot(SOUND_TYPE.Anyone_JoinGameRoom_01.ToString());
		}
	}

	private void NET_ROOM_START_ENABLE(bool inEnable)
	{
		// A refusal is overridden whenever two or more players are present. For example, false
		// with 3 players enables Start, while false with 1 player disables it.
		if(!inEnable && ZpGlobals.PlayerM.GetCountPlayer() >= 2)
		{
			StartButton.isEnabled = IsEnableStart = true;
		}
		else
		{
			StartButton.isEnabled = inEnable;
			IsEnableStart = inEnable;
		}
	}

	/// <summary>
	/// Disables chat and every collider, then waits for OnLoadTrack to hide the UI and enter the
	/// loader scene.
	/// </summary>
	private void NET_ROOM_START_GAME(int InTrackID)
	{
		// 게임 시작한다.
		if(m_Chatting != null)
			m_Chatting.SetDisableChat();

		SetWaitingroomButtonEnable(false);
		StartCoroutine("OnLoadTrack");
	}

	/// <summary>
	/// The server rejected the ready request, so the checkbox, IsActive and the store lock go back
	/// to the not-ready state.
	/// </summary>
	private void NET_ROOM_READY_FAILD()
	{	
		ReadyButton.isChecked = false;
		IsActive = true;
		SetStoreLock(m_GameMode, false);
	}

	//채팅
	private void NET_ROOM_BROADCAST_CHATTING(int slot, string text)
	{
		ZpRoomData roomData = ZpGlobals.PlayerM.GetRoomData();
		if(roomData && PlayerSlotManager)
		{
			int index = GetOtherUISlotFromPlayerSlot(roomData.m_SlotLocal, slot);

			// A negative index means this client spoke: the message goes to chat under its own
			// nick and to balloon 0.
			if(index < 0)
			{
				//내가 말하는 경우.
				ZpRoomPlayer me = ZpGlobals.PlayerM.GetRoomPlayerLocal();
				ZpChattingSystem.ReceiveText(me.m_Nick, text, false);
				PlayerSlotManager.ShowTextBalloon(0, text, true); 

			}
			else{
				//상대방이 말하는 경우.
				ZpRoomPlayer me = ZpGlobals.PlayerM.GetRoomPlayerFromSlot(slot);
				// A message from a slot with no player is dropped.
				if ( me == null) return;
				ZpChattingSystem.ReceiveText(me.m_Nick, text, true);
				PlayerSlotManager.ShowTextBalloon(index, text, false); 

			}
		}
	}

	#endregion

	#region UI Event Functions

	/// <summary>
	/// Checks run in order: team balance, energy for the channel, ticket conditions, then the start
	/// permission; the first failure ends the call.
	/// </summary>
	private void PressButtonStartGame()
	{
		if(!IsPossibleStartTeamMode())
		{
			return;
		}
		
		//게임 시작 누르기 전에 시작 비용이 있는지 확인
		if(!ZpItemUtil.IsCheckEnergyForChannelType(m_ChannelType, m_GameMode, true))
			return;
		
		//전액 결제인지 확인
		if(!ZpItemUtil.IsChannelEntryConditions(m_ChannelType, "confirmedBuyTickets")){
			return;
		}
		
		if(!IsEnableStart)
		{
			ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobals.s_ScriptCSVGlobalText.GetString("WaitingRoom_Description_Ready"), 3.0f);
			return;
		}

		if(ZpGlobals.Network)
		{
			// Online, the UI is locked and an empty consumable list is both sent and stored.
			setUIActive(false);
			
			int[] consumableItems = new int[0];
			ZpGlobals.Network.SendTCP_Room_StartGame(consumableItems);
			ZpGlobals.PlayerM.ConsumableItemList = consumableItems;
		}
		else if(!ZpGlobals.UsingNetwork)
		{
			// Offline, the fixed id replaces only the random track id, after the chosen id has
			// been saved as the selected one; the room then switches to standalone single play.
			int AReqTrackID = 80400001;
			ZpRoomData ARoomData = ZpGlobals.PlayerM.GetRoomData();
			ARoomData.m_SelectedTrackID = ARoomData.m_TrackID;

			Debug.Log("track id : " + ARoomData.m_TrackID);

			if(ARoomData.m_TrackID == m_cRandomTrackID)
			{
				ARoomData.m_TrackID = AReqTrackID;
			}

			ARoomData.m_GameMode = SolleNixMode.STANDALONE;

			ZpGameGlobals.SetMultiPlay(false);
			NET_ROOM_START_GAME(AReqTrackID);
		}
	}

	private void PressButtonReady()
	{
		// 전액 결제인지 확인
		if(!ZpItemUtil.IsChannelEntryConditions(m_ChannelType, "confirmedBuyTickets"))
		{
			ReadyButton.isChecked = false;
			return;
		}
		
		if(ZpGlobals.Network)
		{
			PlayerState state = (PlayerState)(ReadyButton.isChecked ? (int)PlayerState.READY : (int)PlayerState.NOT_READY);
			int[] consumableItems = LeftMenuUI.m_ConsumableShop.GetConsumableItems();
			REQ_SetReady(state, consumableItems);
			
			// Being ready locks the store, clears IsActive (which blocks leaving) and hides the
			// auto kick warning.
			if(state == PlayerState.READY)
			{
				IsActive = false;
				SetStoreLock(m_GameMode, true);

				NET_ROOM_CANCEL_AUTO_KICK();
				
				ZpSoundControlManager.PlaySoundOnShot(SOUND_TYPE.AllReady_01.ToString());
			}
			else
			{
				IsActive = true;
				SetStoreLock(m_GameMode, false);
			}
		}
	}
	
	// 채널 입장료 설정
	private bool CreateTicketBuyPopup()
	{	
		// Returns true when the channel entry conditions are not met.
		if (ZpItemUtil.IsChannelEntryConditions(m_ChannelType, "confirmedBuyTickets"))
		{
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Its name is passed as the callback to IsChannelEntryConditions and registered in Awake; it
	/// sends the ticket purchase for the given channel.
	/// </summary>
	private void confirmedBuyTickets(KMChannelType channel)
	{
		Debug.Log("confirmedBuyTickets");
		ZpGlobals.Network.SendTCP_ChannelTicketBuy(channel);
	}

	//공개방으로 전환 요청
	private void PressButtonPublicRoom()
	{
		if(ZpGlobals.Network)
		{
			ZpGlobals.Network.SendTCP_Room_Public();
		}
	}
	
	private void PressButton_Rent()
	{
		if(!ZpGlobals.GlobalGUIIsNull())
			ZpGlobals.GlobalGUI.CreateAfterUpdateNoticeDialog();
	}
	
	/// <summary>
	/// Shows the friend list.
	/// </summary>
	public void Show_FriendList(GameObject _InObj)
	{
		// A null object closes the list. Otherwise the friends list is requested only when the
		// network is on, the left menu is shown and the friend list is hidden.
		if(_InObj == null) {
			PressButton_CloseFriendList();
		} else {
			if(ZpGlobals.UsingNetwork && LeftMenuUI.IsPossibleActive() && LeftMenuUI.IsShowState() && !FriendList.IsShowState())
			{
				ZpGlobals.Network.SendTCP_GetSocialFriendsList(ZpGlobals.PlayerM.IsSocialFriendsListUpdateEnd, null);
			}
		}
	}
	
	/// <summary>
	/// Presses the button_ close friend list.
	/// </summary>
	private void PressButton_CloseFriendList()
	{
		// Closing the friend list brings the left menu back with the same slide duration.
		FriendList.Show(false, false);
		LeftMenuUI.Show(true, m_fDuration, m_fDuration);
	}
	
	///
	/// 돌아가기 버튼
	///
	public void 	PressButtonGoLobby()
	{
		// GUI에 팝업이 존재하면 모든 팝업을 제거함
		if(ZpGlobals.GlobalGUI != null && ZpGlobals.GlobalGUI.IsExistPopup())
		{
			ZpGlobals.GlobalGUI.CloseAllPopup();
		}
		
		// Leaving is ignored while IsActive is false, and a ready player gets a notice instead of
		// leaving.
		if(IsActive)
		{
			ZpTaskBar.TaskBar().SetButtonEnable(false);
			ZpRoomPlayer player = ZpGlobals.PlayerM.GetRoomPlayerLocal();
			if(player && player.m_State == PlayerState.READY)
			{
				ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("Room_Cannot_Leave_OnReady"), 3.0f);
				return;
			}

			if(ZpGlobals.UsingNetwork)
			{
				ZpGlobals.Network.SendTCP_Room_Leave();
			}
			else
			{
				// Offline, the room data is cleared before leaving because no server reply will
				// arrive.
				ZpGlobals.PlayerM.ClearRoom();
				NET_ROOM_LEAVE(false);
			}
		}
	}
	
	///
	/// Teams the change 버튼
	///
	private void PressButton_TeamChange()
	{
		ZpRoomPlayer player = ZpGlobals.PlayerM.GetRoomPlayerLocal();
		if(player)
		{
			ZpGlobals.Network.SendTCP_Room_TeamChange((byte)(player.m_Slot));
		}
	}
	#endregion UI Event Functions

	#region public Functions

	/// <summary>
	/// Determines whether this instance is show complete.
	/// </summary>
	/// <returns><c>true</c> if this instance is show complete; otherwise, <c>false</c>.</returns>
	public bool IsShowComplete()
	{
		// Unity's Vector3 == compares with a small tolerance, so this turns true once the slot
		// panel has reached its show position.
		return PlayerSlotManager.transform.localPosition == PlayerSlotManager.m_ShowPos;
	}
	
	public void OnApplicationPause(bool _bPause)
	{
		// Passes the pause state to the counter only while it is running.
		if(StartCounter != null && StartCounter.IsRun())
		{
			StartCounter.ApplicationPause(_bPause);
		}
	}

	#endregion public Functions

	#region Update Functions

	private bool m_equalHour = false;

	private void Update()
	{
		// Nothing updates until the global fade-in has ended.
		if(ZpGlobals.GlobalGUI && !ZpGlobals.GlobalGUI.IsFadeInEnd()) return;
		StartCounter.Update(Time.deltaTime);
		int ACounterNumber = (int)StartCounter.GetCounter();
		m_PreviStartCounter = ACounterNumber;
		
		// Escape opens the exit dialog only once the slot panel is fully shown.
		if(Input.GetKeyUp(KeyCode.Escape) && IsShowComplete()) ZpGlobals.GlobalGUI.CreateExitDialog();
	}
	
	/// <summary>
	/// Fades out for the slide duration, then loads the main scene only when asked to.
	/// </summary>
	private IEnumerator CoroutineLeaveWaitingRoom(bool isReturnMain)
	{
		if(!ZpGlobals.GlobalGUIIsNull())
			ZpGlobals.GlobalGUI.FadeOut(m_fDuration);
		yield return new WaitForSeconds(m_fDuration);
		
		if(ZpGlobals.SceneM && isReturnMain)
		{
			ZpGlobals.SceneM.EnterScene(ZpSceneManager.RMScene.LOAD_MAIN);
		}
	}

	/// <summary>
	/// Slides the task bar, slots, chat (except in single modes) and left menu in or out together.
	/// Showing ends in EndShowUI; hiding ends in _strFinished, and when that is null the main scene
	/// is loaded afterwards.
	/// </summary>
	private void ShowTweetPosition(bool _isShow, bool _isEnterGame, string _strFinished = null)
	{
		float duration = 0f;
		ZpTaskBar.TaskBar().Show(_isShow, m_fDuration, duration);
		
		PlayerSlotManager.Show(_isShow, m_fDuration, duration);
		if(m_Chatting != null && !IsSingleMode())
		{
			m_Chatting.Show(_isShow, m_fDuration, duration);
		}


		if(_isShow)
		{
			LeftMenuUI.Show(true, m_fDuration, duration, LeftMenuUI.gameObject, gameObject, "EndShowUI");
		}
		else
		{
			FriendList.Show(false, false);
			LeftMenuUI.Show(false, m_fDuration, duration, LeftMenuUI.gameObject, gameObject, _strFinished);
			StartCoroutine("CoroutineLeaveWaitingRoom", _strFinished == null ? true : false);
		}
	}
	#endregion
	#region Action

	// UI Setting ActionMove
	private void SetWaitingRoomGoLobbyButtonEvent()
	{
		// Points the task bar close button at PressButtonGoLobby.
		ZpTaskBar.TaskBar().SetCloseButtonEvent(gameObject, "PressButtonGoLobby");
	}

	
	#endregion
	#region utility
	private bool IsSingleMode()
	{
		return ZpPlayerManager.IsSingleGameMode(GameMode);
	}
	#endregion

	
	#region test

	void OnRefreshEnergy() {
	}
	#endregion

	/// <summary>
	/// Forwards the expiration event to whichever listener shows the notice popup.
	/// </summary>
	void OnExpirationTransmission(){
		ZpEventListener.Broadcast("OnShowPopupExpirationNotice");
	}
	
	
	#region turtorial
	/// <summary>
	/// GameMode에 따른 튜토리얼 타입을 반환.
	/// </summary>
	/// <returns>eTutorial_ManualType</returns>
	/// <param name="_eGameMode">게임모드.</param>
	private eTutorial_ManualType GetTutorialManualTypeFromGameMode(SolleNixMode _eGameMode)
	{
		eTutorial_ManualType eManualType = eTutorial_ManualType.END;
		
		switch(_eGameMode)
		{
			case SolleNixMode.ITEM:
			case SolleNixMode.LEAGUE_ITEM:
			// Both waiting room manuals must be uncleared, so clearing either one suppresses the
			// item and speed manuals alike.
			if(RoomType == ROOM_TYPE.FRIEND && !ZpGlobals.TutorialSystem.IsClearManual(eTutorial_ManualType.MANUAL_WAITINGROOM_ITEM.ToString())
					&& !ZpGlobals.TutorialSystem.IsClearManual(eTutorial_ManualType.MANUAL_WAITINGROOM_SPEED.ToString())) {	// 방장 & 미수행
						eManualType = eTutorial_ManualType.MANUAL_WAITINGROOM_ITEM;
					}
				break;
			case SolleNixMode.SPEED:
			case SolleNixMode.LEAGUE_SPEED:
			if(RoomType == ROOM_TYPE.FRIEND && !ZpGlobals.TutorialSystem.IsClearManual(eTutorial_ManualType.MANUAL_WAITINGROOM_ITEM.ToString())
					&& !ZpGlobals.TutorialSystem.IsClearManual(eTutorial_ManualType.MANUAL_WAITINGROOM_SPEED.ToString())) {	// 방장 & 미수행
						eManualType = eTutorial_ManualType.MANUAL_WAITINGROOM_SPEED;
					}
				break;
			case SolleNixMode.TIMEATTACK:
				// The time attack manual is chosen whatever the room type or cleared state.
				eManualType = eTutorial_ManualType.MANUAL_WAITINGROOM_TIMEATTACK;
				break;
		}

		return eManualType;
	}

	private void REQUEST_MANUAL_HIGHLIGHT_UILIST(eTutorial_ManualType _eManualType, int _nStep)
	{
		switch(_eManualType)
		{
			case eTutorial_ManualType.MANUAL_WAITINGROOM_ITEM:
			case eTutorial_ManualType.MANUAL_WAITINGROOM_SPEED:
				switch(_nStep)
					{
					case 1:
						// Closes the friend list first so the slot area is visible before it is
						// highlighted.
						Show_FriendList(null);
						ZpGlobals.TutorialSystem.SendManualHighLightUIlist(new GameObject[] {PlayerSlotManager.m_PublicRoomBtn, PlayerSlotManager.m_objEmptySlotRoot, StartButton.gameObject});
						break;
					case 2:
						ZpGlobals.TutorialSystem.SendManualHighLightUIlist(new GameObject[] {LeftMenuUI.m_MyInfo.gameObject, LeftMenuUI.m_objRandomItemRoot, LeftMenuUI.m_TrackListManager.gameObject});
						break;
				}
			break;
			case eTutorial_ManualType.MANUAL_WAITINGROOM_TIMEATTACK:
				switch(_nStep)
				{
				case 1:
					ZpGlobals.TutorialSystem.SendManualHighLightUIlist(new GameObject[] {PlayerSlotManager.m_TimeAttackTop10Btn, PlayerSlotManager.SelfSlot.gameObject, PlayerSlotManager.m_objEmptySlotRoot, StartButton.gameObject});
					break;
				case 2:
					ZpGlobals.TutorialSystem.SendManualHighLightUIlist(new GameObject[] {LeftMenuUI.m_MyInfo.gameObject, LeftMenuUI.m_TimeAttack_UserInfo.gameObject, LeftMenuUI.m_TrackListManager.gameObject});
					break;
				}
				break;
		}
	}


	#endregion
	
	#region League
	
    /// <summary>
    /// Shows at most one popup per call, in priority order: skill lock, league change, ranking
    /// change, play event, win streak defence. Only the skill lock and play event flags are cleared
    /// here.
    /// </summary>
    void OnViewGameRoomPopUpStadby()
	{
		if (ZpGlobals.PlayerM.CharacterSkillLockView)
		{
			ZpGlobals.PlayerM.CharacterSkillLockView = false;
			// The dialog is given this method's own event name, which Awake registers, so the next
			// pending flag can be shown through the same method.
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox, "OnViewGameRoomPopUpStadby", string.Empty, ZpGlobalText.Instance.GetString("Character_SkillLevel_Lock_Desc"), ZpGlobalText.Instance.GetString("Character_SkillLevel_Lock_Title"));
		}
        else if (ZpGlobals.PlayerM.LeagueChangeView)
        {
            ZpGlobals.GlobalGUI.League_ChangeView();
        }
        else if (ZpGlobals.PlayerM.ShowRankingChangePopupView)
        {
            ZpGlobals.GlobalGUI.ShowRankingChangePopupView();
        }
        else if (ZpGlobals.PlayerM.UserPlayEventView)
        {
            ZpGlobals.PlayerM.UserPlayEventView = false;
            ZpGlobals.GlobalGUI.ShowPlayEventSussecePopUp();
        }
        else if (ZpGlobals.PlayerM.EnableWinStraitDefence)
        {
            ZpGlobals.GlobalGUI.DialogWinStraitDefence();
        }
     }		
	#endregion
}

/*
 * Drives one occupied player slot in the waiting room. SetMultiMode switches between the
 * multiplayer pack and the time-attack pack, and the setters fill in the name, photo, state
 * sprite, vehicle icon, team colour and win streak. Each emoticon plays through one named
 * coroutine that fades and scales in, holds, then fades out, while m_bEmoticonActive tracks
 * whether one is showing. The slot number ties the slot to room player data for the kick dialog;
 * the kick collider starts disabled. Setting a time-attack record writes the time into room data,
 * shows it formatted, and keeps equipment info only for positive times, which gates the record
 * button and popup.
 */
using UnityEngine;
using System.Collections;

public class ZpWaitingRoom_PlayerSlot : MonoBehaviour
{
	/// <summary> 슬롯 전체 팩 관련 </summary>
	public GameObject						MultiMode;

	/// <summary> 타임어택 전체 팩 관련 </summary>
	public GameObject						TimeAttackMode;
	/// <summary>
	/// Target of SetEnableTimeAttackRecordCollider, which enables, adds or destroys the collider on
	/// this object.
	/// </summary>
	public GameObject						objTimeAttackModeCollider;

	/// <summary> 유저 이름텍스트 :: 패킷으로 부터 String을 넘겨 받아 Set해줌. </summary>
	public UILabel							LabelName;
	/// <summary> 유저 상태 Sprite :: 색별로 미리 만들어진 스프라이트 중 현재 상태에 맞춰 사용함. </summary>
	public UISprite							SpriteSlotState;
	/// <summary> 사진(Image) :: 카카오에서 얻어온 픽셀 이미지를 UITexture에다 맵핑시켜 사용함. </summary>
	public UITexture						SpritePhoto;
	public UISlider							WirelessAntena;							/// -< 핑표시(통신모드) :: 지속적으로 바뀌는 색을 표시하기 위해 것은 슬라이드 틀.
	public UISprite							WirelessAntenaSprite;					/// -< 핑표시(통신모드) :: 이 스프라이트는 WirelessAntena슬라이드에 끼워 넣는 스프라이트.
	/// <summary> 자동차 이미지 :: 이전 화면에서 선택한 자동차로 리소스매니저를 통하여 이미지 로드해옴. </summary>
	public UITexture						TextureVehicleIcon;
	/// <summary> 연승관련 텍스트 :: 유저 정보(연승)을 가져와 Set해줌. </summary>
	public UILabel							StraitWinText;
	/// <summary> 유저슬롯 상판 Sprite :: 호스트일 시 Green, 호스트가 아닐시 Red로 셋팅. </summary>
	public UISprite							SpriteBG;
	/// <summary> 카카오톡 기본 프로필 없을때 표시될 이미지 </summary>
	private Texture							m_DefaultKakaoImg;
	/// <summary> 이모티콘 :: </summary>
	public UISprite							Emoticon;
	public UISprite							EmoticonArrow;
	public UISprite							EmoticonBG;
	public Transform						m_RootEmoticon;
	public UILabel							mLabel_Signal;					/// -< 신호 텍스트.
	public UILabel							LabelTimeAttackName;
	public UILabel							LabelTimeAttackRecord;
	public UILabel							LabelTimeAttackRecordTime;
	public GameObject						TimeAttackRecordTimeTweenObj;
	public UISprite							SpriteTeam;
	/// <summary>
	/// Set to true when CoroutineEmotion starts showing and to false after its fade-out;
	/// HideEmoticon does nothing while it is false.
	/// </summary>
	private bool							m_bEmoticonActive = false;		
	/// <summary>
	/// Resting scale of the emoticon root. The intro overshoots to 1.5 times this, (1.05, 1.05,
	/// 1.5), then settles back.
	/// </summary>
	private readonly Vector3 m_EmotionLocalScale = new Vector3( 0.7f, 0.7f, 1.0f );
	/// -----------------------------------------------------------------------------------------------------
	//===================================================================================================
	/// 채팅 관련 풍선 조정하는 것.
	//===================================================================================================
	public ZpChatting_TextBalloon			textballoon_;
	/// -----------------------------------------------------------------------------------------------------

	private ZpPlayerManager.SocialEquipInfo	m_TimeAttackEquipInfo;

	//===================================================================================================
	/// 각종 열거형.
	//===================================================================================================
	/// <summary> 와이파이 타입 </summary>
	public enum WirelessType{ Multi_Ping_BG_3G = 0, Multi_Ping_BG_4G, Multi_Ping_BG_LTE }
	/// <summary> 패스안테나 슬라이드에 들어갈 스프라이트. </summary>
	public enum AntenaSprite{ Multi_Ping = 0, Multi_Ping_Yellow, Multi_Ping_Green }
	/// <summary> 슬롯 상판 지정 스프라이트. </summary>
	private enum E_SpriteBG
	{ 
		Multi_Slot_My_Info = 0,				///-< 초록색(방장)
		WRoom_Slot_R_Owner,					///-< 빨강색(방장)
		WRoom_Slot_B_Owner,					///-< 파랑색(방장)
		Multi_Slot_Others_Info,				///-< 빨강색(방장 아님)
		WRoom_Slot_R_Guest,					///-< 빨강색(게스트)
		WRoom_Slot_B_Guest,					///-< 파랑색(게스트)
		listmy_bg,		
		team_red,
		team_blue,	
	}
	/// <summary> 유저의 상태 결정 스프라이트. </summary>
	public enum SlotState{ WB_Text_Chating = 0, Multi_Slot_Ready_Font, Multi_Slot_RoomHost_Font, WB_Text_UseShop }
//===================================================================================================

	void Awake()
	{
		// The texture authored on the photo widget becomes the fallback that SetThumbnail uses.
		m_DefaultKakaoImg = SpritePhoto.mainTexture;

		if (Emoticon) Emoticon.enabled = false;
		if (EmoticonBG) EmoticonBG.enabled = false;
		if (EmoticonArrow) EmoticonArrow.enabled = false;

		if (LabelTimeAttackRecordTime != null && TimeAttackRecordTimeTweenObj != null)
		{
			// The record time starts at zero scale with its label disabled; ShowTweenTimeRecord
			// enables the label and scales it up.
			TimeAttackRecordTimeTweenObj.transform.localScale = Vector3.zero;
			LabelTimeAttackRecordTime.enabled = false;
			TweenScale tweenScale = TimeAttackRecordTimeTweenObj.GetComponent<TweenScale>();
			if (tweenScale != null)			tweenScale.enabled = false;
		}

		// Fills the record caption with the localized best-record text.
		if (LabelTimeAttackName != null)
			ZpUIHelper.AutoUILabelResize(LabelTimeAttackRecord, ZpGlobalText.Instance.GetString("TimeAttack_MyBestRecord"), true);

		if (null != mLabel_Signal)
		{
			ZpUIHelper.AutoUILabelResize(mLabel_Signal, ZpGlobalText.Instance.GetString("WaitingRoom_PlayerSlot_Signal"), true);
		}
		
        // 방장이 누르는 강퇴 표시
        kick_Collider = this.gameObject.GetComponent<BoxCollider>();
        SetKickColliderEnable(false);
	}


	void OnDisable()
	{
		// Hides the emoticon sprites whenever the slot is disabled.
		if(Emoticon) Emoticon.enabled = false;
		if(EmoticonBG) EmoticonBG.enabled = false;
		if(EmoticonArrow) EmoticonArrow.enabled = false;
	}


	//===================================================================================================
	/// Description :: 텍스트 풍선 관련 처리를 하기 위해 WaitingRoom에서 사용하던 UI들 초기화. ZpChatting_TextBalloon Activity말고 사용(이모티콘. 싱글모드에서 사용)
	//===================================================================================================
	public void			SetMultiMode( bool _Multi ){

		// The two packs are mutually exclusive: one is always active and the other inactive.
		NGUITools.SetActive(MultiMode, _Multi);
		NGUITools.SetActive(TimeAttackMode, !_Multi);

		if(LabelName)				NGUITools.SetActive(LabelName.gameObject, _Multi);
		// Entering either mode resets the state sprite to chatting and fills the signal slider to
		// 1.
		if(SpriteSlotState)			SpriteSlotState.spriteName = (SlotState.WB_Text_Chating).ToString();
		if(WirelessAntena)			WirelessAntena.sliderValue = 1;
		NGUITools.SetActive(TextureVehicleIcon.gameObject, _Multi);
	}
	public void			SetWinStrait( int InWinStrait ){

		// Practice and item-team rooms hide the streak whatever the count.
		if(ZpGlobals.PlayerM.GetRoomData().m_GameMode == SolleNixMode.PRACTICE || ZpGlobals.PlayerM.GetRoomData().m_GameMode == SolleNixMode.ITEMTEAM)
		{
			StraitWinText.enabled = false;
			return;
		}
		else
		{
			StraitWinText.enabled = true;
		}

		// A count above zero shows the number followed by a fixed suffix (3 gives "3" plus the
		// suffix); zero or less hides the text.
		if(StraitWinText)			if(InWinStrait > 0) StraitWinText.text = InWinStrait.ToString() + "연승중"; else StraitWinText.enabled = false;
	}
	public string		SetName
	{			
		set{	
					// Names over 8 characters are cut to 8 and given "...", so a 10-character name
					// becomes 11 characters and the label is resized; shorter names are set as
					// they are.
					string str = value;
					if(8 < str.Length)
					{
						str = str.Substring(0, 8);
						str += "...";
						ZpUIHelper.AutoUILabelResize(LabelName, str, false);
					}
					else
						LabelName.text = str;
		// The time-attack name label copies the final multiplayer name text, including any
		// truncation.
		if (LabelTimeAttackName != null)
			ZpUIHelper.AutoUILabelResize(this.LabelTimeAttackName, this.LabelName.text, false);
			}
	}
	/// <summary> 슬롯 사진 설정. </summary>
	public string		SetThumbnail
    {
		set
        {
			// If StartDownload returns false, the default image captured in Awake is shown right
			// away.
			if (!ZpSingleton<ZpDownloadTextureManager>.instance.StartDownload(value, SpritePhoto, m_DefaultKakaoImg))
            {
				SpritePhoto.mainTexture = m_DefaultKakaoImg;
			}
        }
	}
	/// <summary> 슬롯 UI의 상태 설정. </summary>
	public SlotState	SetSlotState{		set{ SpriteSlotState.spriteName = (value).ToString(); SpriteSlotState.MakePixelPerfect();  }}
	/// <summary> 설정된 자동차로 슬롯에 차랑 표시. </summary>
	public void			SetVehicleTexture( int carBodyItemID )
	{
		// The icon path is the item's resource path plus the icon file name read from the item DB.
		string strResPath			= ZpItemUtil.GetItemResourcePath(carBodyItemID);
		string strIconFile			= (string)ZpGlobals.s_ScriptItemDB.GetItemDB(carBodyItemID, KEY_ITEMDB.s_Icon.ToString() );
		
		Texture t			= ZpGlobals.AssetM.LoadIconTexture(strResPath + strIconFile);
		if (t)
		{
			TextureVehicleIcon.mainTexture = t;
		}
		/// 아이콘 로드 실패하면 기본 아이콘 으로 셋팅
		else
		{
			// The fallback reads the default body part's icon name but keeps the resource path of
			// the item that was asked for.
			strIconFile			= (string)ZpGlobals.s_ScriptItemDB.GetItemDB(ZpGlobals.s_ScriptInventoryM.GetDefaultVehicleParts( ZpInventory.VEHICLE_PARTS.BODY), KEY_ITEMDB.s_Icon.ToString() );
			TextureVehicleIcon.mainTexture = ZpGlobals.AssetM.LoadIconTexture(strResPath + strIconFile);
		}
	}
	/// <summary> 팀 컬러 설정. </summary>
	public void SetTeamColor(BMTeamColor color, bool isMySlot)
	{
		// The background always switches to listmy_bg; the team badge is shown for RED and BLUE
		// and hidden for NONE.
		SpriteTeam.gameObject.SetActive(true);
		SpriteBG.spriteName = E_SpriteBG.listmy_bg.ToString();
		switch(color)
		{
		//===================================================================================================
		case BMTeamColor.NONE:
			{
				SpriteTeam.gameObject.SetActive(false);
			}
			break;
		//===================================================================================================
		case BMTeamColor.RED:
			{
				SpriteTeam.spriteName = E_SpriteBG.team_red.ToString();
			}
			break;
		//===================================================================================================
		case BMTeamColor.BLUE:
			{
				SpriteTeam.spriteName = E_SpriteBG.team_blue.ToString();
			}
			break;
		};//--switch(color)
	}
	//===================================================================================================
	/// <summary> 슬롯 번호 설정. </summary>
	public int	m_nSetSlotNum{	get{ return m_nSlotNum;} set{ m_nSlotNum = value;}} private int m_nSlotNum;
	/// <summary> 이모티콘 액티브 상태이면 true. </summary>
	public bool m_bGetSetEmoticonActive{	get{ return m_bEmoticonActive;} 	set{ m_bEmoticonActive = value;}}

	//===================================================================================================
	/// 지정된 코루틴을 이모티콘 출력함수로 재지정 하여 셋팅.
	//===================================================================================================
	public void ShowEmoticon( int _nEmoticon )
	{
		// Stopping by name before starting means only one emoticon sequence runs at a time.
		StopCoroutine("CoroutineEmotion");
		StartCoroutine("CoroutineEmotion", _nEmoticon);
	}
	//===================================================================================================
	/// 이모티콘 보여주는 코루틴.
	//===================================================================================================
	private IEnumerator CoroutineEmotion( int _nEmoticon )
	{
		// If an emoticon is already visible, it is quickly hidden and given 0.1 s before the new
		// one appears.
		if(Emoticon.enabled == true)
		{
			HideEmoticon();
			yield return new WaitForSeconds(0.1f);
		}

		m_bGetSetEmoticonActive = true;

		// An index outside the waiting-room sprite table ends the coroutine before anything is
		// shown.
		if(_nEmoticon < ZpGUIChatRoom.m_ArraySpriteNameWaitroom.Length)
		{
			Emoticon.enabled = true;
			EmoticonArrow.enabled = true;
			EmoticonBG.enabled = true;
			Emoticon.spriteName = ZpGUIChatRoom.m_ArraySpriteNameWaitroom[_nEmoticon];
			Emoticon.MakePixelPerfect();

			TweenAlpha ATween = TweenAlpha.Begin(Emoticon.gameObject, 0.2f, 1.0f);
			ATween.from = 0;
			ATween = TweenAlpha.Begin(EmoticonArrow.gameObject, 0.2f, 1.0f);
			ATween.from = 0;
			ATween = TweenAlpha.Begin(EmoticonBG.gameObject, 0.2f, 1.0f);
			ATween.from = 0;

			TweenScale ATweenScale = TweenScale.Begin(m_RootEmoticon.gameObject, 0.2f, m_EmotionLocalScale * 1.5f);
			ATweenScale.from = Vector3.zero;
			ATweenScale.method = UITweener.Method.EaseIn;
		}
		else yield break;

		// Timeline: 0.2 s fade and overshoot, then a 0.3 s bounce to rest, a 3 s hold, a 0.15 s
		// fade-out, and sprites disabled after 0.5 s; waits total 3.7 s.
		yield return new WaitForSeconds(0.2f);

		// -- emotion in done
		TweenScale ATweenScale2 = TweenScale.Begin(m_RootEmoticon.gameObject, 0.3f, m_EmotionLocalScale);
		ATweenScale2.method = UITweener.Method.BounceIn;

		yield return new WaitForSeconds(3.0f);

		// 보이는 시간 끝났으면 감추기 시작
		TweenAlpha.Begin(Emoticon.gameObject, 0.15f, 0);
		TweenAlpha.Begin(EmoticonArrow.gameObject, 0.15f, 0);
		TweenAlpha.Begin(EmoticonBG.gameObject, 0.15f, 0);

		TweenScale ATweenScale3 = TweenScale.Begin(m_RootEmoticon.gameObject, 0.15f, Vector3.zero);
		ATweenScale3.method = UITweener.Method.EaseOut;
		yield return new WaitForSeconds(0.5f);

		Emoticon.enabled = false;
		EmoticonArrow.enabled = false;
		EmoticonBG.enabled = false;

		m_bGetSetEmoticonActive = false;
	}

	/// <summary> 이모티콘 감추는 함수. </summary>         
	public void			HideEmoticon()
	{
		// Only starts a 0.1 s fade and shrink; the sprites stay enabled and the flag stays set
		// until CoroutineEmotion finishes.
		if(m_bEmoticonActive == false)
			return;

		TweenAlpha ATween = TweenAlpha.Begin(Emoticon.gameObject, 0.1f, 0);
		ATween = TweenAlpha.Begin(EmoticonArrow.gameObject, 0.1f, 0);
		ATween = TweenAlpha.Begin(EmoticonBG.gameObject, 0.1f, 0);

		TweenScale ATweenScale = TweenScale.Begin(m_RootEmoticon.gameObject, 0.1f, Vector3.zero);
		ATweenScale.method = UITweener.Method.EaseOut;
	}
	public void PressButtonUserKick()
	{
		// If no room player is in this slot, no dialog opens.
		ZpRoomPlayer roomPlayer = ZpGlobals.PlayerM.GetRoomPlayerFromSlot(m_nSetSlotNum);

		if(roomPlayer != null)
			UserKickDialog(roomPlayer.m_Slot, roomPlayer.m_Nick);
	}

    public void UserKickDialog( int slot_num, string name )
    {
        // Opens a yes/no dialog tagged "UserKick" with the nick placed in the message; the slot is
        // passed as a byte, so values above 255 wrap.
        ZpPopupDialogBase.m_bForceStartClickPos = true;
        ZpGlobals.GlobalGUI.CreateDialog( ZpGlobalGUI.DialogType.MessageBoxYesOrNo,
                                "UserKick", null,
                                string.Format( ZpGlobalText.Instance.GetString("Chat_Main"), name ),
                                ZpGlobalText.Instance.GetString("Chat_Head"),
                                new ZpParameter((byte)slot_num));
    }

    private BoxCollider kick_Collider;
    public void SetKickColliderEnable(bool _bEnable)
    {
        if( kick_Collider != null )
            kick_Collider.enabled = _bEnable;
    }

	public void SetEnableTimeAttackRecordButton()
	{
		// The clickable area is the collider on TimeAttackMode's parent, enabled only while
		// equipment info is held.
		TimeAttackMode.transform.parent.collider.enabled = !(null == m_TimeAttackEquipInfo);
	}

	public void SetTimeAttackRecordInfo(float _Time, ZpPlayerManager.SocialEquipInfo _EquipInfo)
	{
		// The time-attack pack is shown before the null checks, so it appears even if the method
		// returns early.
		NGUITools.SetActive(MultiMode, false);
		NGUITools.SetActive(TimeAttackMode, true);

		if (null ==				ZpGlobals.PlayerM.GetRoomData()
		   || null ==			LabelTimeAttackName
		   || null ==			LabelTimeAttackRecord)
		{
			return;
		}

		// The time is written to room data at index 0 before it is displayed.
		ZpGlobals.PlayerM.GetRoomData().SetMyTimeAttackRecordTime(0, _Time);

		ZpUIHelper.AutoUILabelResize(LabelTimeAttackRecordTime, RecordTimeToString(_Time), true);

		// Same rule as the empty slot: equipment is kept only for a positive time with non-null
		// info.
		m_TimeAttackEquipInfo = ((0.0f >= _Time || null == _EquipInfo) ? null : _EquipInfo);
		SetEnableTimeAttackRecordButton();
	}

	public void ShowTweenTimeRecord(bool _bShow, float _fDuration)
	{
		// Awake disabled this label, so it is re-enabled on every call, including hide calls.
		LabelTimeAttackRecordTime.enabled = true;

		TweenScale tween = TimeAttackRecordTimeTweenObj.GetComponent<TweenScale>();
		if(tween != null)
		{
			// The existing tween's curve is saved and reapplied after Begin, so the authored curve
			// keeps shaping the scale.
			AnimationCurve curve = tween.animationCurve;
			tween = TweenScale.Begin(TimeAttackRecordTimeTweenObj, _fDuration, (_bShow?Vector3.one : Vector3.zero));
			tween.method = UITweener.Method.EaseIn;
			tween.animationCurve = curve;
		}
		else
		{
			tween = TweenScale.Begin(TimeAttackRecordTimeTweenObj, _fDuration, (_bShow?Vector3.one : Vector3.zero));
			tween.method = UITweener.Method.EaseIn;
		}
	}

	void PressButton_TimeAttackRecord()
	{
		// Like the empty slot's handler, but the popup always receives rank 0.
		if (null == m_TimeAttackEquipInfo)
		{
			return;
		}

		GameObject obj = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + "prefabTimeAttack_UserEquipInfo");
		if (null == obj)
		{
			return;
		}

		ZpWaitingRoom_UserInfo UserPopup = obj.GetComponent<ZpWaitingRoom_UserInfo>();
		if (null == UserPopup)
		{
			return;
		}

		UserPopup.Initialize(m_TimeAttackEquipInfo, 0);
	}

	string RecordTimeToString(float _fTime)
	{
		// Zero or negative times show the dashed placeholder; unlike the empty slot, no label is
		// recoloured.
		if (0.0f >= _fTime)
		{
			return "-- : -- : --";
		}

		return ZpUtility.RecordTimeToString(_fTime);
	}

	public void SetEnableTimeAttackRecordCollider(bool _bEnable)
	{
		if (_bEnable)
		{
			// Enabling turns on an existing collider or, if there is none, has NGUITools add one;
			// disabling destroys the collider, so the next enable adds a new one.
			if (null != objTimeAttackModeCollider && null != objTimeAttackModeCollider.collider)
			{
				objTimeAttackModeCollider.collider.enabled = true;
			}
			else if (null != objTimeAttackModeCollider)
			{
				NGUITools.AddWidgetCollider(objTimeAttackModeCollider, true);
			}
		}
		else
		{
			if (null != objTimeAttackModeCollider)
			{
				Destroy(objTimeAttackModeCollider.collider);
			}
		}
	}
}

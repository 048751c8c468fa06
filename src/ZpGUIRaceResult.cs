/*
 * Drives the post-race results screen: it collects per-player rankings and reward values from race
 * events, then plays them back as a timed animation sequence. Incoming EVENT_RACE_RESULT calls
 * fill the rank slots and record the local player's rank, team and the first-place player, and
 * EVENT_RACE_REWARD stores point, silver and league values. ShowResult runs after that data
 * arrives and takes one of two paths. Time attack shows the record panel and saves the ghost.
 * Other modes show trophies and run CoroutineRewardAction, which counts up each reward in turn and
 * finally leaves for the main scene unless multiplay is still running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ZpGUIRaceResult : ZpGUIRaceResultBase
{
	public Transform m_MovePanel;
	
	public GameObject m_MultiMode;
	public ZpGUIRaceResultTimeAttack m_TimeAttack;
	public ZpGUIRaceResultRankSlot[] Slot;
	public ZpGUIRaceResultDetailPoint DetailPoint;
	public ZpGUIRaceResultTotalPoint TotalPoint;
	public ZpGUIRaceResultParts Parts;
	public GameObject m_sliderBG;
	public GameObject m_stick;
	
	public Transform[] m_Defaulttrans;
	public Transform[] m_Leaguetrans;
	public ZpGUITropy m_Tropy;
	
	public UIButton m_ButtonConfirm;
	public UISprite[] m_ArrayArrow;
	
	/// <summary>
	/// Stays -1 until an EVENT_RACE_RESULT for the local player arrives, and then holds a 1-based
	/// rank, so PlayRankSound falls back to the retire sound when no local result was reported.
	/// </summary>
	private int m_MyRank = -1;
	
	private int m_Point;
	private int m_PointBonus;
	private int m_LeaguePoint;
	private int m_LeaguePointBonus;
	private int m_Silver;
	private int m_SilverBonus;
	private int m_HostSlot;
	private int m_PlayerSlot1st;
	
	private BMTeamColor m_TeamWin = BMTeamColor.NONE;
	private BMTeamColor m_LocalTeam = BMTeamColor.NONE;
	private bool m_MyTeamWin = false;

	/// <summary>
	/// Overwritten by EVENT_RACE_REWARD; the 3 is only the value before any reward event.
	/// </summary>
	private int m_WinStrait = 3;
	
	private bool m_LocalRetireSound = false;
	
	public GameObject ObjExpBonus;
	public GameObject ObjGoldBonus;
	public UILabel[] m_ArrayLabelBonusRate;
	
	private void Awake()
	{
		// The event name passed here is the name of the private NET_ROOM_BROADCAST_CHAT handler
		// below, which relays players' emotes onto their result slots.
		ZpEventListener.AddListener( NETEVENT.NET_ROOM_BROADCAST_CHAT.ToString(), this );
		InitializeBase();
	}
	
	void Start ()
	{
		// Both result panels stay hidden until ShowResult picks the one that matches the mode.
		m_MultiMode.SetActive( false );
		m_TimeAttack.gameObject.SetActive( false );
		
		HideResult();
		
		m_Tropy.InitTropyUI();
		
		ObjExpBonus.SetActive( false );
		ObjGoldBonus.SetActive( false );

		CheckGameMode();
	}
	private void CheckGameMode()
	{
		// League modes show the league label and hide the stick object, and every other mode does
		// the reverse.
		SolleNixMode AMode = ZpGameGlobals.m_ScriptGM.GetGameMode();

		switch( AMode )
		{
		case SolleNixMode.LEAGUE_ITEM:
		case SolleNixMode.LEAGUE_SPEED:
			NGUITools.SetActiveSelf( DetailPoint.LabelLeagueObject.gameObject, true );
			NGUITools.SetActiveSelf( m_stick, false );

			// Moves each default anchor onto its league counterpart, so m_Defaulttrans needs at
			// least as many entries as m_Leaguetrans.
			for (int i=0; i<m_Leaguetrans.Length ; ++i) {
				m_Defaulttrans[i].transform.position = m_Leaguetrans[i].transform.position;
			}
			break;
		default:
			NGUITools.SetActiveSelf( DetailPoint.LabelLeagueObject.gameObject, false );
			NGUITools.SetActiveSelf( m_stick, true );
			break;
		}
	}
	

	
	public override void ShowResult()
	{
		// The podium chat emoticon panel only opens when a global GUI exists and the race is not
		// single mode; it is placed at a fixed offset of 400 units below this object.
		if( ZpGlobals.GlobalGUIIsNull() != true )
		{
			if( ZpGameGlobals.m_ScriptGM.IsSingleMode() != true )
			{
			ZpGlobals.GlobalGUI.ActiveChatEmoticon( ZpGUIChatRoom.MODE.PODIUM,
			                                      gameObject,
			                                      true,
			                                      new Vector2( 0.0f, -400.0f ),
			                                      null );
			}
		}
		gameObject.SetActive( true );
		
		bool timeAttack = ZpGameGlobals.m_ScriptGM.GetGameMode() == SolleNixMode.TIMEATTACK;
		m_MultiMode.gameObject.SetActive( !timeAttack );
		m_TimeAttack.gameObject.SetActive( timeAttack );
		
		// Event bonus badges are only shown outside time attack and while an event reward is
		// active (sequence id above zero).
		if( timeAttack != true && ZpGlobals.PlayerM.m_EventReward.m_SeqID > 0 )
		{
			// Multipliers are stored in tenths, so only values above 10 (x1.0) show a badge; for
			// example m_Exp_MP = 15 gives 15 / 10.0 = 1.5 and the label "x1.5".
			if( ZpGlobals.PlayerM.m_EventReward.m_Exp_MP > 10 )
			{
				ObjExpBonus.SetActive( true );
				float fMultiplyExp = (float)ZpGlobals.PlayerM.m_EventReward.m_Exp_MP / 10.0f;
				m_ArrayLabelBonusRate[0].text = "x" + fMultiplyExp.ToString();
			}
			
			if( ZpGlobals.PlayerM.m_EventReward.m_Gold_MP > 10 )
			{
				ObjGoldBonus.SetActive( true );
				float fMultiplyGold = (float)ZpGlobals.PlayerM.m_EventReward.m_Gold_MP / 10.0f;
				m_ArrayLabelBonusRate[1].text = "x" + fMultiplyGold.ToString();
			}
		}
		
		if( timeAttack == true )
		{
			// Time attack pins the panel's local y to -20, keeping its x and z.
			Vector3 vecMove = m_MovePanel.localPosition;
			m_MovePanel.localPosition = new Vector3( vecMove.x,
			                                        -20.0f,
			                                        vecMove.z );
			
			if( ZpGlobals.PlayerM && ZpGameGlobals.m_ScriptGM.IsGameMode( SolleNixMode.TIMEATTACK ) == true )
			{
				ZpRoomData ARoom = ZpGlobals.PlayerM.GetRoomData();
				if ( ARoom )
				{
					string AName = (string)ZpGlobals.s_ScriptItemDB.GetItemDB( ARoom.m_TrackID,
					                                                        KEY_ITEMDB.s_Name.ToString() );
					float flRecordMyTime;
					float flRecordMyBestTime;
					// The current run time and the best time both come from the room data; the
					// current time also ends the ghost recording below.
					ARoom.GetMyTimeAttackRecordTime( out flRecordMyTime,
					                                out flRecordMyBestTime );
					
					string[] ANameRankList;
					float[] AfltRankList;
					ARoom.GetTimeAttackRecordRankList( out ANameRankList,
					                                  out AfltRankList );
					
					m_TimeAttack.SetResultInfo( AName,
					                           flRecordMyTime,
					                           flRecordMyBestTime,
					                           ANameRankList,
					                           AfltRankList );

					// The ghost is closed with this run's time and then saved, so the recording
					// finishes only when the result is shown.
					ZpGhost.getInstance().endRecording(flRecordMyTime);
					ZpGhost.getInstance().save();
				}
			}
			
			StartCoroutine( "CoroutineTimeAttackResultAction" );
		}
		else
		{
			// 트로피 UI
			SetTropyUI();
			
			// Every bonus and lock animation, the level-up effects and the parts display start
			// hidden; CoroutineRewardAction turns on only the ones that apply.
			DetailPoint.AnimPointBonus.gameObject.SetActive( false );
			DetailPoint.AnimSilverBonus.gameObject.SetActive( false );
			DetailPoint.AnimQuickModePointLocking.gameObject.SetActive( false );
			DetailPoint.AnimQuickModePointBonusLocking.gameObject.SetActive( false );
			DetailPoint.AnimQuickModeExpLocking.gameObject.SetActive( false );
			m_AnimLevelup.gameObject.SetActive( false );
			m_CharAnimLevelup.gameObject.SetActive( false );
			Parts.gameObject.SetActive( false );
			
			InitLevel();

			ShowRewardAction();
		}
	}
	
	private void NET_ROOM_BROADCAST_CHAT( int InSlot,
	                          				 int InEmotion )
	{
		ZpRoomData ARoom = ZpGlobals.PlayerM.GetRoomData();
		// Emotes are dropped while there is no room data or no slot array.
		if( !ARoom || Slot == null )
		{ return; }
		
		ZpGUIRaceResultRankSlot ZpResultRace = null;
		// Matches on the player slot id stored in each rank slot by EVENT_RACE_RESULT, not on rank
		// order; the first match wins, and with no match nothing happens.
		foreach( ZpGUIRaceResultRankSlot ASlot in Slot )
		{
			if( ASlot.Slot == InSlot )
			{
				ZpResultRace = ASlot;
				break;
			}
		}
		
		if( ZpResultRace )
		{
			ZpResultRace.ChatEmotion( InEmotion );
		}
	}
	
	protected override void EVENT_RACE_REWARD( int InSilver, int InSilverBonus, int InPoint, int InPointBonus, int InLeaguePoint,int InLeaguePointBonus,   int InExpDelta, int InOrder, float InRecord, float InRecordClient, int InWinStrait, bool InPropertyIsLock)
	{
		// These values are read later by CoroutineRewardAction, so this event has to arrive before
		// that coroutine reaches the count-up steps.
		m_Silver = InSilver;
		m_SilverBonus = InSilverBonus;
		m_Point = InPoint;
		m_PointBonus = InPointBonus;
		m_WinStrait = InWinStrait;

		// The displayed league point includes the bonus: for example 100 points plus a 20 bonus
		// shows 120, while the bonus alone is counted up separately.
		m_LeaguePoint = InLeaguePoint + InLeaguePointBonus;
		m_LeaguePointBonus = InLeaguePointBonus;

		ZpCSVLeague ALevelLeague = ZpGlobals.s_ScriptCSVDataPool.IfLeague;
		ZpPlayerManager.LeagueInfo ALeagueInfo = ZpGlobals.PlayerM.LeagueInfos;
		SolleNixMode AMode = ZpGameGlobals.m_ScriptGM.GetGameMode ();

		int nClass = ALeagueInfo.GetGameModeClass (AMode);
		int nTier = ALeagueInfo.GetGameModeTier (AMode);

		string strCT;
		string strTier;
		// Class 0 uses its own first-class text and shows no tier; other classes look up text by
		// the KMLeagueClass enum name.
		if( 0 == nClass )
		{
			strCT = ALevelLeague.GetTextIndexData( "League_RaceResultFirstClass" );
			strTier = System.String.Empty;
		}
		else
		{
			strCT = ALevelLeague.GetTextIndexData( ((KMLeagueClass)nClass).ToString() );

			// A tier of 6 or above shows no tier text; for example tier 3 shows "3" followed by
			// the localized tier word.
			if( 6 <= nTier )
			{
				strTier = System.String.Empty;
			}
			else
			{
				strTier = System.String.Format( "{0}{1}", nTier, ZpGlobalText.Instance.GetString("League_Tier") );
			}
		}

		DetailPoint.LabelLeagueCT.text = System.String.Format( "{0} {1}", strCT, strTier );

		DetailPoint.LabelLeaguePoint.text = ZpUIHelper.GetValueToCommaNumber( m_LeaguePoint );

		// The base handler is called only after the league labels are built, with the original
		// unsummed league values.
		base.EVENT_RACE_REWARD( InSilver, InSilverBonus, InPoint, InPointBonus, InLeaguePoint, InLeaguePointBonus, InExpDelta, InOrder, InRecord, InRecordClient, InWinStrait, InPropertyIsLock);
	}
	
	private void EVENT_RACE_RESULT( int InOrder,
	                          		string InName,
	                          		float InRecord,
	                          		bool IsRetired,
	                         		bool IsLocalPlayer,
	                          		int InSlot,
	                          		BMTeamColor InTeam )
	{
		// 가장 빠른 유저가 타는 탈 것
		if( InOrder == 0 )
		{
			m_PlayerSlot1st = InSlot;
			
			foreach( ZpGUIRaceResultRankSlot ASlot in Slot )
			{
				ASlot.isEnable = false;
			}
			
			m_TeamWin = InTeam;
		}
		
		// Ranks beyond the number of slots are ignored, although an order-0 call has already
		// updated the first-place data above.
		if( InOrder >= Slot.Length )
		{ return; }
		
		// UI
		Slot[InOrder].isEnable = true;
		Slot[InOrder].Name.text = InName;
		// Retired players show a localized retired label in place of their formatted record time.
		Slot[InOrder].Point.text = IsRetired ? ZpGlobalText.Instance.GetString( "Ingame_Result_Retired" ) : ZpUtility.RecordTimeToString(InRecord);
		Slot[InOrder].Slot = InSlot;
		m_IsRetired = IsRetired;
		SetUITeamMode( InOrder, InTeam );
		
		// local player
		if( IsLocalPlayer)
		{
			Slot[InOrder].SetLocalLabelColor();
			m_LocalRetireSound = IsRetired;			
			// m_MyRank is 1-based for the sound choice and the Slot[m_MyRank-1] lookup, while
			// m_HostSlot keeps the 0-based order index used for the arrow, trophy and slot tween.
			m_MyRank = InOrder + 1;
			
			m_HostSlot = InOrder;
			
			m_LocalTeam = InTeam;
			m_MyTeamWin = (InTeam == m_TeamWin);
		}
		
		// Picture
		ZpVehicleBase AVehicle = ZpGameGlobals.m_ScriptGM.GetVehicleFromPlayerID( InSlot );
		// The photo is only copied when the vehicle for that slot still exists and a global GUI is
		// present.
		if( AVehicle && ZpGlobals.GlobalGUI != null )
		{
			AVehicle.SetPlayerPhoto( ref Slot[InOrder].Picture );
		}
	}
	
	private void SetUITeamMode( int InOrder,
	                           BMTeamColor InTeamColor )
	{
		if( ZpGameGlobals.m_ScriptGM.IsTeamMode() == false )
		{
			Slot[InOrder].EnableTeamUI( false );
			return;
		}
		
		// In team mode the rank label is hidden and the team UI is shown instead, coloured against
		// the winning team.
		Slot[InOrder].Rank.enabled = false;
		Slot[InOrder].EnableTeamUI( true );
		Slot[InOrder].SetTeamUI( InTeamColor, m_TeamWin );
	}
	
	public void SetTropyUI()
	{
		// The trophy is reset first, so calling this again does not stack state from an earlier
		// call.
		m_Tropy.InitTropyUI();
		
		if( ZpGameGlobals.m_ScriptGM.IsTeamMode() == false )
		{
			m_Tropy.SetTropyUI( m_HostSlot );
			return;
		}
		
		m_Tropy.SetTropyTeamUI( m_MyTeamWin, m_LocalTeam );
	}
	
	protected override void PlayRankSound ()
	{
		// 팀전 여부
		if( ZpGameGlobals.m_ScriptGM.IsTeamMode() == true )
		{
			// 내 팀의 승패 여부
			SOUND_FX team = m_MyTeamWin ? SOUND_FX.SYSV_INGAME_RESULT_1ST
			: SOUND_FX.SYSV_INGAME_RESULT_4TH;
			
			// In team mode only a win or a loss matters: a win plays the first-place voice and a
			// loss plays the fourth-place voice.
			if( ZpGameGlobals.m_ScriptSC )
			{ ZpGameGlobals.m_ScriptSC.PlaySoundFx( team ); }
		}
		else
		{
			// 내 순위에 따른 사운드 판단
			SOUND_FX rank =  m_LocalRetireSound	?	SOUND_FX.SYSV_INGAME_RESULT_RETIRE :
			(m_MyRank == 1) ? SOUND_FX.SYSV_INGAME_RESULT_1ST :
			(m_MyRank == 2) ? SOUND_FX.SYSV_INGAME_RESULT_2ND :
			(m_MyRank == 3) ? SOUND_FX.SYSV_INGAME_RESULT_3RD :
			(m_MyRank == 4) ? SOUND_FX.SYSV_INGAME_RESULT_4TH :
				SOUND_FX.SYSV_INGAME_RESULT_RETIRE;
			
			if( ZpGameGlobals.m_ScriptSC )
			{ ZpGameGlobals.m_ScriptSC.PlaySoundFx( rank ); }
		}
	}
	
	protected override IEnumerator CoroutineRewardAction()
	{
		// Rank animation
		yield return new WaitForSeconds( m_ConstItemInterval );
		
		// The arrow is only lit when the stored order index falls within the arrow array.
		if( (m_HostSlot >= 0) && (m_HostSlot < m_ArrayArrow.Length) )
		{
			m_ArrayArrow[m_HostSlot].enabled = true;
		}
		
		PlayRankSound();
		
		if( ZpGameGlobals.m_ScriptGM.IsTeamMode() == true )
		{
			ZpEventListener.Broadcast( "EVENT_GUI_RESULT_TEAM_WIN", m_TeamWin );
		}
		
		// The parts display shows the first-place player's body, spoiler and wheel, and is skipped
		// if that vehicle can no longer be found.
		ZpVehicleBase AVehicle1st = ZpGameGlobals.m_ScriptGM.GetVehicleFromPlayerID( m_PlayerSlot1st );
		if( AVehicle1st )
		{
			Parts.SetPartsResourcesBody( AVehicle1st.m_ArrayParts[(int)BMVehiclePartsType.BODY] );
			Parts.SetPartsResourcesWing( AVehicle1st.m_ArrayParts[(int)BMVehiclePartsType.SPOILER] );
			Parts.SetPartsResourcesWheel( AVehicle1st.m_ArrayParts[(int)BMVehiclePartsType.WHEEL] );
		}
		
		// 1위 파츠 애니메이션 온
		Parts.gameObject.SetActive( true );
		Vector3 AScaleLocal = Parts.transform.localScale;
		// A short pop: the object scales to 110% over 0.1 s, holds for 0.5 s, then returns to its
		// stored original scale.
		TweenScale ATween = TweenScale.Begin( Parts.gameObject, 0.1f, AScaleLocal * 1.1f ); // 커진 후
		yield return new WaitForSeconds( 0.5f );
		TweenScale.Begin( Parts.gameObject, 0.1f, AScaleLocal ); // 커진 후
		
		yield return new WaitForSeconds( m_ConstItemInterval );
		AScaleLocal = Slot[m_HostSlot].transform.localScale;
		ATween = TweenScale.Begin( Slot[m_HostSlot].gameObject, 0.1f, AScaleLocal * 1.05f );
		yield return new WaitForSeconds( 0.5f );
		TweenScale.Begin( Slot[m_HostSlot].gameObject, 0.1f, AScaleLocal );
		
		// Point animation
		yield return new WaitForSeconds( m_ConstItemInterval );
		ZpEventListener.Broadcast( "EVENT_GUI_RESULT_HELP_RESULT", ZpGUIRaceResultHelp.HELP.RECORD );
		
		// These flags only decide whether the avatar-property badges appear next to the bonuses;
		// they are set if any property of the current avatar has the matching effect code.
		bool bPointBonus = false;
		bool bSilverBonus = false;
		AldaRo.KMUserItem avatarInfo;
		if( ZpGlobals.s_ScriptInventoryM.GetOriginalAvatarValue (ZpGlobals.s_ScriptInventoryM.getCurrentAvatarType, out avatarInfo ) == true ) {
			AldaRo.KMPropertyInfo[] arrayProperty = avatarInfo.PropertyInfoArray;
			for (int i = 0; i < arrayProperty.Length; i++) {
				int AffectType = arrayProperty[i].PropertyID;
				if( AffectType == (int)EffectValueApplyCode.ADD_POINT_RATE ) {
					bPointBonus = true;
				} else if( AffectType == (int)EffectValueApplyCode.ADD_COIN_RATE ) {
					bSilverBonus = true;
				}
			}
		}

		ZpCSVLeague ALevelLeague = ZpGlobals.s_ScriptCSVDataPool.IfLeague;
		SolleNixMode AMode = ZpGameGlobals.m_ScriptGM.GetGameMode();
		switch( AMode )
		{
		case SolleNixMode.LEAGUE_ITEM:
		case SolleNixMode.LEAGUE_SPEED:

			StartCoroutine( CoroutineDigitCount( string.Format( ALevelLeague.GetTextIndexData( "League_RaceResultPointText" ),
			                                                   m_LeaguePointBonus >= 0 ? "+" : string.Empty, ZpUIHelper.GetValueToCommaNumber( (long)m_LeaguePointBonus ) ), DetailPoint.LabelLeaguePointBonus,
			                                                   string.Empty,
			                                                   true ) );

			// A two-digit or larger league bonus (at or beyond ±10) shifts two anchors 14 units
			// left, to make room for the wider text.
			if( m_LeaguePointBonus >= 10 || m_LeaguePointBonus <= -10)
			{
				Vector3 vec = m_Defaulttrans[8].transform.localPosition;
				vec.x -= 14.0f;
				m_Defaulttrans[8].transform.localPosition =vec;

				vec = m_Defaulttrans[9].transform.localPosition;
				vec.x -= 14.0f;
				m_Defaulttrans[9].transform.localPosition =vec;
			}

			yield return new WaitForEndOfFrame();
			
			// Each count-up step is followed by the same pattern: wait a frame, then poll the base
			// class's m_OnRewardAction each frame, so the next step starts only after the flag
			// clears.
			while( m_OnRewardAction )
			{ yield return new WaitForEndOfFrame(); }
			yield return new WaitForSeconds( m_ConstItemInterval );
			break;
		}
		// Quick mode skips the base point and point-bonus count-ups, but the silver and total
		// counts below still run.
		if( ZpGameGlobals.m_ScriptGM.IsQuickMode() )
		{
		}
		else
		{
			StartCoroutine( CoroutineDigitCount( m_Point, DetailPoint.Point, string.Empty, true ) );
			yield return new WaitForEndOfFrame();
			while( m_OnRewardAction )
			{ yield return new WaitForEndOfFrame(); }
			yield return new WaitForSeconds( m_ConstItemInterval );
		}
		
		// VIP means any grade above zero; it adds the VIP badges to the point and silver bonuses.
		bool bVIP = ((int)(ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_VIPInfo.m_VipGrade) > 0);
		if( ZpGameGlobals.m_ScriptGM.IsQuickMode() )
		{
		}
		else if( m_PointBonus > 0 )
		{
			if( bPointBonus ) { DetailPoint.ShowPointBonus(); }
			if( bVIP ) { DetailPoint.ShowVIPPointBonus(); }
			StartCoroutine( CoroutineDigitCount( m_PointBonus, DetailPoint.PointBonus, string.Empty, true ) );
			yield return new WaitForEndOfFrame();
			while( m_OnRewardAction )
			{ yield return new WaitForEndOfFrame(); }
			yield return new WaitForSeconds( m_ConstItemInterval );
		}
		
		// Silver animation
		StartCoroutine( CoroutineDigitCount( m_Silver, DetailPoint.Silver, string.Empty, true ) );
		yield return new WaitForEndOfFrame();
		while( m_OnRewardAction )
		{ yield return new WaitForEndOfFrame(); }
		yield return new WaitForSeconds( m_ConstItemInterval );
		
		if( m_SilverBonus > 0 )
		{
			if( bSilverBonus ) { DetailPoint.ShowSliverBonus(); }
			if( bVIP ) { DetailPoint.ShowVIPSliverBonus(); }
			StartCoroutine( CoroutineDigitCount( m_SilverBonus, DetailPoint.SilverBonus, string.Empty, true ) );
			yield return new WaitForEndOfFrame();
			while( m_OnRewardAction )
			{ yield return new WaitForEndOfFrame(); }
			yield return new WaitForSeconds( m_ConstItemInterval );
		}
		
		if( m_SilverBonus > 0 )
		{
			if( ZpGameGlobals.m_ScriptGM.HavePassiveConsume( ZpConsumeItems.TYPE.RARA_BONUS ) )
			{
			}
		}
		
		// The totals are recomputed here as base plus bonus; for example 300 points plus a 50
		// bonus counts up to 350.
		StartCoroutine( CoroutineDigitCount( m_Point+m_PointBonus, TotalPoint.Point, string.Empty, true ) );
		yield return new WaitForEndOfFrame();
		while( m_OnRewardAction )
		{ yield return new WaitForEndOfFrame(); }
		yield return new WaitForSeconds( m_ConstItemInterval );
		
		StartCoroutine( CoroutineDigitCount( m_Silver+m_SilverBonus, TotalPoint.Silver, string.Empty, true ) );
		yield return new WaitForEndOfFrame();
		while( m_OnRewardAction )
		{ yield return new WaitForEndOfFrame(); }
		yield return new WaitForSeconds( m_ConstItemInterval );
		
		if( ZpGameGlobals.m_ScriptGM.IsQuickMode() )
		{
			ZpEventListener.Broadcast( "EVENT_GUI_RESULT_HELP_RESULT", ZpGUIRaceResultHelp.HELP.POINT );
			
		}
		else
		{
			ZpEventListener.Broadcast( "EVENT_GUI_RESULT_HELP_RESULT", ZpGUIRaceResultHelp.HELP.POINT );

			// Outside quick mode this indexes the local player's slot by rank, so a local
			// EVENT_RACE_RESULT must have set m_MyRank beforehand.
			ZpGUIRaceResultRankSlot mySlot = Slot[m_MyRank-1];
			if (CheckPlayerCharacter()) {
				// The character experience fill runs only when CheckPlayerCharacter passes, and it
				// runs before the account experience fill.
				yield return StartCoroutine( "CoroutineCharExpFillUseSpriteSlider", mySlot );
			}
			yield return new WaitForEndOfFrame();
			while( m_OnRewardAction )
			{ yield return new WaitForEndOfFrame(); }
			yield return new WaitForSeconds( m_ConstItemInterval );
			// Exp animation using sprite slider
			yield return StartCoroutine( "CoroutineExpFillUseSpriteSlider", mySlot );
			yield return new WaitForSeconds( 1.5f );
		}

		// Reached only after every step above has finished; whether the scene changes is decided
		// in PressGoLobbyButton.
		PressGoLobbyButton();
	}
	
	/// <summary>
	/// A shorter sequence than the reward flow: the first-place parts pop, then the time attack
	/// panel runs its own result coroutine to completion.
	/// </summary>
	private IEnumerator CoroutineTimeAttackResultAction()
	{
		// Rank animation
		yield return new WaitForSeconds( m_ConstItemInterval );

		ZpVehicleBase AVehicle1st = ZpGameGlobals.m_ScriptGM.GetVehicleFromPlayerID( m_PlayerSlot1st );
		if( AVehicle1st )
		{
			Parts.SetPartsResourcesBody( AVehicle1st.m_ArrayParts[(int)BMVehiclePartsType.BODY] );
			Parts.SetPartsResourcesWing( AVehicle1st.m_ArrayParts[(int)BMVehiclePartsType.SPOILER] );
			Parts.SetPartsResourcesWheel( AVehicle1st.m_ArrayParts[(int)BMVehiclePartsType.WHEEL] );
		}
		
		// 1위 파츠 애니메이션 온
		Parts.gameObject.SetActive( true );
		Vector3 AScaleLocal = Parts.transform.localScale;
		TweenScale ATween = TweenScale.Begin( Parts.gameObject, 0.1f, AScaleLocal * 1.1f ); // 커진 후
		yield return new WaitForSeconds( 0.5f );
		TweenScale.Begin( Parts.gameObject, 0.1f, AScaleLocal * 1.0f ); // 커진 후
		
		yield return new WaitForSeconds( m_ConstItemInterval );
		yield return StartCoroutine( m_TimeAttack.CoroutineTimeAttackResultAction() );
	}

	private void PressGoLobbyButton()
	{
		// During multiplay the screen stays open, and the main scene is loaded only outside it and
		// only when a scene manager exists.
		if( ZpGameGlobals.OnMultiPlay() )
		{ return; }

		if( ZpGlobals.SceneM )
		{
			ZpGlobals.SceneM.EnterScene( ZpSceneManager.RMScene.LOAD_MAIN );
		}
	}
}

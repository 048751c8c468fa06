/*
 * Builds and drives the stage buttons of a career map. Initialize records each stage's map
 * position from named iTween paths. It then loads one stage prefab per episode for a small window
 * of episodes around the current one, and sets every stage's state from career progress. Stage
 * objects are kept by episode and by stage number, and nearly every public method finds a stage
 * through TryGetStageInfo and passes the call on to ZpCareerMode_StageInfo. Friend profiles arrive
 * in a network reply to the request sent at the end of Initialize; they are attached per stage,
 * then linked, unlinked or folded as the focus moves.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

using AldaRo;

public class ZpCareerMode_StageManager : MonoBehaviour
{
	// path
	private const string strPrefabNameStage = "prefabCareer_Stages";
	private const string strFriendsProfilePrefabName = "prefabCareer_Stage_FriendsProfile";

	// inspecter
	public GameObject[] m_Episod;
	// private value
	private Dictionary<int, Dictionary<int, ZpCareerMode_StageInfo>> m_DicStageInfo = new Dictionary<int, Dictionary<int, ZpCareerMode_StageInfo>>();
	/// <summary>
	/// Episode, then stage number within that episode, then up to three pairs of profile object and
	/// friend user UID. Stays null until the first friends reply arrives, and is cleared on each
	/// later reply.
	/// </summary>
	private Dictionary<int, Dictionary<int, List<KeyValuePair<GameObject, long>>>> m_DicStageFriendsProfile;
	/// <summary>
	/// Keyed by the combined episode-stage index; each value is the last point of that stage's
	/// iTween path.
	/// </summary>
	private Dictionary<int, Vector3> m_DicStagePosition = new Dictionary<int, Vector3>();
	/// <summary>
	/// Stages hidden by the last SetVisibleStage(false, stage, size, horizontal) call, so that the
	/// matching show call affects exactly the same stages.
	/// </summary>
	private List<ZpCareerMode_StageInfo> m_ListVisibleStage = new List<ZpCareerMode_StageInfo>();

	/// <summary>
	/// Combined episode-stage index of the selected friend profile. StageFoldSelectedFriendsProfile
	/// treats only values above 0 as a selection.
	/// </summary>
	private int m_nSelectedFirendProfile;
    /// <summary>
    /// The setter toggles: assigning the value already stored clears it to -1. For example, setting
    /// 5 and then 5 again leaves -1.
    /// </summary>
    public int GetSetSelectedFirendProfile
    {
        get { return m_nSelectedFirendProfile; }
        set
        {
            if (m_nSelectedFirendProfile == value)
            {
                m_nSelectedFirendProfile = -1;
            }
            else
            {
                m_nSelectedFirendProfile = value;
            }
        }
    }
    
	/// <summary>
	/// Each event name matches a method of this class. The network event is needed to receive the
	/// reply to the request that Initialize sends.
	/// </summary>
	void Awake()
	{
		// onEvents without Network
		ZpEventListener.AddListener( "ShowRankAnimation", this );
		ZpEventListener.AddListener( "PlayerMoveStage", this );
		ZpEventListener.AddListener( "PlayerImmediateMoveStage", this );
		ZpEventListener.AddListener( "NextStageLockButtonEnable", this );
		ZpEventListener.AddListener( "StageFoldSelectedFriendsProfile", this );

		// onEvents with Network
		ZpEventListener.AddListener( NETEVENT.NET_CAREER_FRIENDS_STAGE_INFO.ToString(), this );
	}

	/// <summary>
	/// Unregisters this object from ZpEventListener, so a destroyed manager is no longer sent
	/// events.
	/// </summary>
	void OnDestroy()
	{
		ZpEventListener.RemoveListener( this );
	}
	
	/// <summary>
	/// Must run only once per instance, because m_DicStageInfo is never cleared and Dictionary.Add
	/// throws on a repeated episode key. Episodes loaded run from Clamp(current-1, 1, max-1) to
	/// Clamp(current+1, 2, max). With max 5, current 1 loads episodes 1 and 2, current 3 loads
	/// episodes 2 to 4, and current 5 loads episodes 4 and 5.
	/// </summary>
	public void Initialize( int _nCurrentEpisod, int _nCurrentStage )
	{
		ZpCareerManager cm = ZpCareerManager.instance;
		int nMaxEpisod = cm.MaxEpisodCount;
		int nLastOpenEpisod = cm.LastOpenEpisod;
		int nLastOpenStage = cm.LastOpenStage;
		int nCurrentPlayEpisod = cm.CurrentPlayEpisod;
		int nCurrentPlayStage = cm.CurrentPlayStage;
		// Each episode prefab is read as 24 stages, numbered 1 to 24.
		int nMaxStageTallyInEpisod = 24;

        // Despite its name, this is the last episode loaded by the loop further down.
        int minEpisod = Mathf.Clamp( _nCurrentEpisod + 1, 2, nMaxEpisod );
		
		int i;
		int j = 0;

		#region 스테이지 위치 정보 로드
		if( m_DicStagePosition == null )
		{
			m_DicStagePosition = new Dictionary<int, Vector3>();
		}
		else
		{
			m_DicStagePosition.Clear();
		}

		iTweenPath.ChageViewRateToPostion();

		// Positions are gathered for every episode, not only the loaded window. j2 advances only
		// when a path is found, so a missing path name is simply tried again on the next of the 24
		// passes.
		for( int iEpisod = 1; iEpisod <= nMaxEpisod; ++iEpisod )
		{
			int j2 = ZpCareerManager.GetEpisodStageWithIndex( iEpisod, 1 );
			
			for( i = 1 ; i < 25 ; ++i )
			{
				Vector3[] vPath = iTweenPath.GetPath( "stage_"+ j2.ToString() );
				if( vPath != null && vPath.Length - 1 > 0 )
				{
					m_DicStagePosition.Add( j2, vPath[ vPath.Length - 1 ] );
					++j2;
				}
			}
		}
		#endregion

		bool bPrevPlayHiddenStage = cm.IsPrevPlayedHiddenStage();
        bool coll_b = cm.IsPrevPlayedCareerModeGame();
		// j indexes m_Episod, so m_Episod must hold one parent object for each episode in this
		// window, in order.
		for( int iEpisod = Mathf.Clamp( _nCurrentEpisod - 1, 1, nMaxEpisod - 1 ); iEpisod <= minEpisod; ++iEpisod )
		{
			bool bHiddenOpen = cm.IsOpenedHiddenStage( iEpisod );
			bool bFavorOpen = cm.IsPossibleOpenFavorStage( iEpisod );

			Dictionary<int, ZpCareerMode_StageInfo> dic = new Dictionary<int, ZpCareerMode_StageInfo>();
			m_DicStageInfo.Add( iEpisod, dic );

			// 스테이지 프리팹 로드
			ZpCareerMode_StageInfo[] arInfo = zpPrefabLoadUtil.PrefabLoad( m_Episod[ j ], zpPrefabLoadUtil.kPathGridContents + strPrefabNameStage ).GetComponentsInChildren< ZpCareerMode_StageInfo >();

			// Relies on the loaded prefab having at least 24 ZpCareerMode_StageInfo children, in
			// stage order.
			for( int k = 0 ; k < nMaxStageTallyInEpisod ; ++k )
			{
				i = k + 1;
				if( m_Episod != null && m_Episod.Length > j )
				{
					dic.Add( i, arInfo[k] );
					SetStageInfo( arInfo[k], iEpisod, i, _nCurrentEpisod, _nCurrentStage, nLastOpenEpisod, nLastOpenStage, nCurrentPlayEpisod, nCurrentPlayStage, bPrevPlayHiddenStage, bHiddenOpen, bFavorOpen, true );
				}
			}

			++j;
		}

        // Without networking no request is sent, so m_DicStageFriendsProfile stays null and the
        // friend-profile methods do nothing.
        if (ZpGlobals.UsingNetwork)
		    ZpGlobals.Network.SendTCP_CareerModeFriendsInfo();
	}
	
	/// <summary>
	/// Chooses the state arguments for one stage by comparing its episode and stage with progress,
	/// then places the stage at its recorded path position. Branches are checked in order, and the
	/// first match wins.
	/// </summary>
	private void SetStageInfo( ZpCareerMode_StageInfo _StageInfo, int _nEpisod, int _nStage, int _nCurrentEpisod,
	                          int _nCurrentStage, int _nLastOpenEpisod, int _nLastOpenStage, int _nCurrentPlayEpisod, int _nCurrentPlayStage, 
	                          bool _bPrevPlayHidden, bool _bHiddenOpen, bool _bFavorOpen, bool _bImmediatly = false )
	{
		int nEpisodStage = ZpCareerManager.GetEpisodStageWithIndex( _nEpisod, _nStage );
		int nMyRank = ZpCareerManager.instance.GetCareerStageMyRank( _nEpisod, _nStage );
		StageType type = ZpCareerManager.GetStageType( _nStage );

		// The anchor stage is the one played last if a career game was played before; otherwise it
		// is the last opened stage.
		if( ( ZpCareerManager.instance.IsPrevPlayedCareerModeGame() ) ? ( ( _nStage == _nCurrentPlayStage ) && ( _nEpisod == _nCurrentPlayEpisod ) ) :
		    ( ( _nStage == _nLastOpenStage ) && ( _nEpisod == _nLastOpenEpisod ) ) )
		{
			// 열린 에피소드와 같은 에피소드에 직전 스테이지가 히든일 경우에 잠시 잠겨있게 되고,
			// 이를 리프레쉬해 주기 위한 코드
			if( ZpCareerManager.IsFavorStage( _nStage ) )
			{
				_StageInfo.SetStageInfo( nEpisodStage, nMyRank, type, ZpCareerManager.instance.IsPossibleOpenFavorStage( _nEpisod ), true );
				SetForcedVisibleStage( _bFavorOpen, nEpisodStage, _bImmediatly );
			}
			else
			{
				// 그 다음 것은 그냥 오픈
				_StageInfo.SetStageInfo( nEpisodStage, nMyRank, type, true, false );
			}
		}
		else if( _nEpisod > _nCurrentEpisod )
		{
			// 오픈하지 않은 에피소드
			_StageInfo.SetStageInfo( nEpisodStage, nMyRank, type, ZpCareerManager.IsDailyLimitedStage( type ) ? true : false, true);

			// In episodes after the current one, only a FAVOR stage also gets its forced
			// visibility set from _bFavorOpen.
			switch( type )
			{
			case StageType.FAVOR:
				SetForcedVisibleStage( _bFavorOpen, nEpisodStage, _bImmediatly );
				break;
			}
		}
		else if( _nEpisod < _nCurrentEpisod )
		{
			// 이전 에피소드
			_StageInfo.SetStageInfo( nEpisodStage, nMyRank, type, true, true );

			// In earlier episodes a favor stage stays displayed but its button is disabled.
			if( ZpCareerManager.IsFavorStage( type ) )
			{
				_StageInfo.SetEnableStageButton( false );
			}
		}
		else if( ZpCareerManager.IsFavorStage( _nStage ) )
		{
			// 현재 에피소드 히든은 날짜와 직전 스테이지 플레이에 의해 결정됨
			_StageInfo.SetStageInfo( nEpisodStage, nMyRank, type, _bFavorOpen, true );
		}
		else if( _nStage < _nCurrentStage )
		{
			// 현재 에피소드 일반 스테이지
			_StageInfo.SetStageInfo( nEpisodStage, nMyRank, type, true, true );
		}
		else if( _nStage > _nCurrentStage )
		{
			// Later stages of the current episode: BOSS and NORMAL get false, HIDDEN follows
			// _bHiddenOpen, and DAILY_LIMITED gets true. Favor stages never reach this point, and
			// any other type gets no SetStageInfo call here.
			switch( type )
			{
			case StageType.BOSS:
			case StageType.NORMAL:
				_StageInfo.SetStageInfo( nEpisodStage, nMyRank, type, false, true );
				break;
			case StageType.HIDDEN:
				_StageInfo.SetStageInfo( nEpisodStage, nMyRank, type, _bHiddenOpen, true );
				break;
			case StageType.DAILY_LIMITED:
				_StageInfo.SetStageInfo( nEpisodStage, nMyRank, type, true, true );
				break;
			}
		}
		else
		{
			// Reached only for the stage equal to _nCurrentStage in the current episode.
			_StageInfo.SetStageInfo( nEpisodStage, nMyRank, type, true, true );
		}


		Vector3 stagePos;


		// A stage without a recorded path position keeps its prefab position and gets no offset.
		if( m_DicStagePosition != null && m_DicStagePosition.TryGetValue( nEpisodStage, out stagePos ) )
		{
			_StageInfo.SetStagePosition( stagePos );
			
			// 미리 카드 가운데를 지나가도록 조정
			stagePos = _StageInfo.transform.localPosition;
			// Every call lowers y by a further 15, so the offset builds up if the same stage is
			// placed more than once.
			stagePos.y -= 15.0f;
			_StageInfo.transform.localPosition = stagePos;
		}
    }

    /// <summary>
    /// Reuses the loaded stage objects of _nDisableEpisod for _nFocusEpisod and refreshes their
    /// state as that episode. Nothing happens if _nDisableEpisod is not loaded.
    /// </summary>
    public void SetFocusEpisod(int _nFocusEpisod, int _nDisableEpisod)
    {
        Dictionary<int, ZpCareerMode_StageInfo> dicEpisod;
        if (m_DicStageInfo.TryGetValue(_nDisableEpisod, out dicEpisod))
        {
            // Throws if _nFocusEpisod is already a key. For a moment both keys point to the same
            // inner dictionary, until the Remove below.
            m_DicStageInfo.Add(_nFocusEpisod, dicEpisod);
            
			ZpCareerManager cm = ZpCareerManager.instance;
			int nLastOpenEpisod = cm.LastOpenEpisod;
			int nLastOpenStage = cm.LastOpenStage;
			int nCurrentPlayEpisod = cm.CurrentPlayEpisod;
			int nCurrentPlayStage = cm.CurrentPlayStage;
			bool bHiddenOpen = true;
			// The favor stage is treated as openable in every episode except the last.
			bool bFavorOpen = _nFocusEpisod < ZpCareerManager.instance.MaxEpisodCount;

			foreach(ZpCareerMode_StageInfo value in dicEpisod.Values)
			{
				// Last open episode and stage are passed as both the current and the last-open
				// arguments. The stage number comes from each object, so dictionary order does not
				// matter.
				SetStageInfo( value, _nFocusEpisod, value.GetStageNumber(), nLastOpenEpisod, nLastOpenStage, nLastOpenEpisod,
				              nLastOpenStage, nCurrentPlayEpisod, nCurrentPlayStage, true, bHiddenOpen, bFavorOpen, true );
			}

			// Both episode numbers name the same stage objects here, so the disabled episode's
			// profiles are unlinked before the focused episode's are linked.
			SetFocusEpisodFriendsProfile( 0, _nDisableEpisod );
			SetFocusEpisodFriendsProfile( _nFocusEpisod, 0 );

            // Removed only after profile linking, because that lookup still needs the old key to
            // reach the stage objects.
            m_DicStageInfo.Remove(_nDisableEpisod);
        }
    }
    
    /// <summary>
    /// On failure it logs an error and returns false, with a newly constructed instance as the out
    /// value instead of null.
    /// </summary>
    public bool TryGetStageInfo( int _nEpisod, int _nStage, out ZpCareerMode_StageInfo _StageInfo )
	{
		if( m_DicStageInfo != null )
		{
			Dictionary< int, ZpCareerMode_StageInfo > ep;
			if( m_DicStageInfo.TryGetValue( _nEpisod, out ep )
				&& ep != null )
			{
				if( ep.TryGetValue( _nStage, out _StageInfo ) )
				{
					return true;
				}
			}
		}
		
		Debug.LogError( "No exist stage info - " + _nEpisod + _nStage );
		_StageInfo = new ZpCareerMode_StageInfo();
		
		return false;
	}
    /// <summary>
    /// Splits the combined index into episode and stage before the lookup.
    /// </summary>
    public bool TryGetStageInfo( int _nEpisodStage, out ZpCareerMode_StageInfo _StageInfo )
	{
		return TryGetStageInfo( ZpCareerManager.GetEpisodWithIndex( _nEpisodStage ), ZpCareerManager.GetStageWithIndex( _nEpisodStage ), out _StageInfo );
	}

    /// <summary>
    /// Searches upward from the given object through its parents; a missing component makes the
    /// result false.
    /// </summary>
    public bool GetStageInfoFromStageButtonObj( GameObject _Obj, out ZpCareerMode_StageInfo _StageInfo )
    {
        _StageInfo = NGUITools.FindInParents<ZpCareerMode_StageInfo>( _Obj );

        if (_StageInfo)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

	/// <summary>
	/// Retargets the UIButtonMessage of every loaded stage: the lock button when _bLock is true,
	/// otherwise the main stage button, which must exist.
	/// </summary>
	public void SetStageButtonMessage(
		GameObject _Target,
		string _Function,
		bool _bLock )
	{
		if( m_DicStageInfo != null )
		{
			foreach( Dictionary< int, ZpCareerMode_StageInfo > episod in m_DicStageInfo.Values )
			{
				if( episod != null )
				{
					foreach( ZpCareerMode_StageInfo info in episod.Values )
						
					{
						if( info != null )
						{
							UIButtonMessage comp = ( _bLock )
								? ( ( info.m_StageLockBtn != null ) ? info.m_StageLockBtn.GetComponent< UIButtonMessage >() : null )
									: info.m_StageBtn.GetComponent< UIButtonMessage >();
							if( comp != null )
							{
								comp.target = _Target;
								comp.functionName = _Function;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Hiding chooses a range of stages from the stage's position along one axis and hides the
	/// stages in that range. Showing only reverses the last hide. For example, with map size 1000
	/// and episode 2, thresholds are 1500 and 2000, so y 1200 hides episode 1 stage 6 up to episode
	/// 2 stage 25.
	/// </summary>
	public void SetVisibleStage( bool _bVisible, ZpCareerMode_StageInfo _Stage, float _fMapSize, bool _bHorizental )
	{
		if( !_bVisible )
		{
			Vector3 vPos = _Stage.transform.localPosition;
			int iMaxStageTallyInEpisode = 25;
			int iMaxEpisode = ZpCareerManager.instance.MaxEpisodCount;
			int iCurrentEpisode = _Stage.GetEpisodNumber();
			int iStartEpisodStage = 0;
			int iEndEpisodStage = 0;
			int iStage = 0;

			
			float fResult;
			if (_bHorizental) {
				fResult = vPos.x;
			} else {
				fResult = vPos.y;
			}

			// The position is compared with the lower half and the upper half of this episode's
			// span.
			if( fResult < _fMapSize * iCurrentEpisode - _fMapSize * 0.5f )
			{
				// 이전
				iStartEpisodStage =ZpCareerManager.GetEpisodStageWithIndex( Mathf.Max( 1,iCurrentEpisode - 1 ), (iCurrentEpisode == 1) ? 1 : iMaxStageTallyInEpisode / 4 );
				iEndEpisodStage = ZpCareerManager.GetEpisodStageWithIndex( iCurrentEpisode, iMaxStageTallyInEpisode );
			}
			else if( fResult < _fMapSize * iCurrentEpisode )
			{
				// 현재에피소드 하단 36%
				iStartEpisodStage = ZpCareerManager.GetEpisodStageWithIndex( iCurrentEpisode, 1 );
				iEndEpisodStage = ( iCurrentEpisode + 1 > iMaxEpisode )
					? ZpCareerManager.GetEpisodStageWithIndex( iCurrentEpisode, iMaxStageTallyInEpisode )
						: ZpCareerManager.GetEpisodStageWithIndex( iCurrentEpisode + 1, (int)( iMaxStageTallyInEpisode * 0.666666f ) );
			}
			else
			{
				// 현재에피소드 상단 36% 다음
				iStartEpisodStage = ZpCareerManager.GetEpisodStageWithIndex( Mathf.Max( 1,iCurrentEpisode - 1 ), 1 );
				iEndEpisodStage = ZpCareerManager.GetEpisodStageWithIndex( Mathf.Min( ZpCareerManager.instance.MaxEpisodCount, iCurrentEpisode + 1 ), iMaxStageTallyInEpisode );
			}

			iStage = ZpCareerManager.GetStageWithIndex( iStartEpisodStage );
			
			m_ListVisibleStage.Clear();

			// The end index is exclusive. iStage holds the stage number within the episode as i
			// advances.
			for( int i = iStartEpisodStage ; i < iEndEpisodStage ; )
			{
				// Stages 22 to 24 are skipped unless they are daily-limited, hidden, or a favor
				// stage in an episode before the last.
				if( iStage < 22 || ZpCareerManager.IsDailyLimitedStage( iStage ) || ZpCareerManager.IsHiddenStage( iStage )
				    || ( ZpCareerManager.IsFavorStage( ZpCareerManager.GetStageWithIndex( i ) ) && ZpCareerManager.GetEpisodWithIndex( i ) < ZpCareerManager.instance.MaxEpisodCount ) )
				{
					ZpCareerMode_StageInfo info;
				
					if( TryGetStageInfo( i, out info ) )
					{
						info.SetVisibleStage( _bVisible, false );
						m_ListVisibleStage.Add( info );
					}
				}

				++iStage;

				// After stage 24 the walk jumps to stage 1 of the next episode, so stage 25 is
				// never visited.
				if( iStage == iMaxStageTallyInEpisode )
				{
					iStage = 1;
					i = ZpCareerManager.GetEpisodStageWithIndex( ZpCareerManager.GetEpisodWithIndex( i ) + 1, 1 );
				}
				else
				{
					++i;
				}
			}
		}
		else
		{
			// Hides the same stages that were recorded by the last hide call.
			foreach( ZpCareerMode_StageInfo info in m_ListVisibleStage )
			{
				info.SetVisibleStage( _bVisible, false );
			}
		}
	}
	/// <summary>
	/// Does nothing if the combined index has no loaded stage; the same holds for the lookup
	/// methods below.
	/// </summary>
	private void SetForcedVisibleStage( bool _bVisible, int _nEpisodStage, bool _bImmediatly = false )
	{
		ZpCareerMode_StageInfo info;
		if( TryGetStageInfo( _nEpisodStage, out info ) )
		{
			info.SetForcedVisibleStage( _bVisible, _bImmediatly );
		}
	}
	public void SetVisibleStage( bool _bVisible, int _nEpisodStage )
	{
		ZpCareerMode_StageInfo info;

		if( TryGetStageInfo( _nEpisodStage, out info ) )
		{
			info.SetVisibleStage( _bVisible, false );
		}
	}
	/// <summary>
	/// Combines episode and stage into one index and calls the overload above.
	/// </summary>
	public void SetVisibleStage( bool _bVisible, int _nEpisod, int _nStage )
	{
		SetVisibleStage( _bVisible, ZpCareerManager.GetEpisodStageWithIndex( _nEpisod, _nStage ) );
	}
	public void SetEnableStage( bool _bEnable, int _nEpisodStage, bool _bShowAni = false )
	{
		ZpCareerMode_StageInfo info;
		if( TryGetStageInfo( _nEpisodStage, out info ) )
		{
			info.SetEnableStage( _bEnable, _bShowAni, false );
		}
	}
	public void SetEnableStage( bool _bEnable, int _nEpisod, int _nStage, bool _bShowAni = false )
	{
		SetEnableStage( _bEnable, ZpCareerManager.GetEpisodStageWithIndex( _nEpisod, _nStage ), _bShowAni );
	}

	public void SetEnableStageButton( bool _bEnable, int _nEpisodStage )
	{
		ZpCareerMode_StageInfo info;
		if( TryGetStageInfo( _nEpisodStage, out info ) )
		{
			info.SetEnableStageButton( _bEnable );
		}
	}
	public void SetEnableStageButton( bool _bEnable, int _nEpisod, int _nStage )
	{
		SetEnableStageButton( _bEnable, ZpCareerManager.GetEpisodStageWithIndex( _nEpisod, _nStage ) );
	}

	public void OpenStage( int _nEpisodStage )
	{
		ZpCareerMode_StageInfo info;
		if( TryGetStageInfo( _nEpisodStage, out info ) )
		{
			info.OpenStage();
		}
	}
	public void OpenStage( int _nEpisod, int _nStage )
	{
		OpenStage( ZpCareerManager.GetEpisodStageWithIndex( _nEpisod, _nStage ) );
	}
	
	public void ShowRankAnimation( int _nEpisodStage )
	{
		ZpCareerMode_StageInfo info;
		if( TryGetStageInfo( _nEpisodStage, out info ) )
		{
			info.ShowStageRankAnimation();
		}
	}

	/// <summary>
	/// Returns early when there is no player or the player is already at the target. The selected
	/// friend profile is folded before the move starts.
	/// </summary>
	public void PlayerMoveStage( ZpCareerMode_Player _Player, int _nEpisodStage, bool _bForced = false )
	{
		if( _Player == null || ( _Player && _nEpisodStage == _Player.GetCurrentEpisodStage() ) )
			return;

		ZpCareerMode_StageInfo info;
		
		if( TryGetStageInfo( _nEpisodStage, out info ) )
		{
            StageFoldSelectedFriendsProfile();
            
			info.PlayerMoveStage( _Player, _bForced );
		}
	}
	public void PlayerImmediateMoveStage( ZpCareerMode_Player _Player, int _nEpisodStage )
	{
		if( _Player == null || ( _Player && _nEpisodStage == _Player.GetCurrentEpisodStage() ) )
			return;
		
		ZpCareerMode_StageInfo info;
		
		if( TryGetStageInfo( _nEpisodStage, out info ) )
		{
			StageFoldSelectedFriendsProfile();

			info.PlayerImmediateMoveStage( _Player );
		}
	}

	/// <summary>
	/// Enables the lock button of the next stage that can be force-opened, unless that stage is
	/// already the last opened one.
	/// </summary>
	private void NextStageLockButtonEnable()
	{
		int iNextStage = ZpCareerManager.instance.GetEnableFrocedOpenNextEpisodStage();
		if( iNextStage == ZpCareerManager.instance.LastOpenEpisodStage )
			return;

		ZpCareerMode_StageInfo info;
		
		if( TryGetStageInfo( iNextStage, out info ) )
		{
			info.SetEnableStageLockButton( true );
		}
	}

	// Network
	void NET_CAREER_FRIENDS_STAGE_INFO( ZpParameter _param )
	{
		// Expects the first parameter to be a KMCareerFriendStageInfo array; anything else is
		// ignored.
		if( _param == null || _param.Length() < 1 )
			return;

		AldaRo.KMCareerFriendStageInfo[] Info = _param[ 0 ] as KMCareerFriendStageInfo[];
		if( Info == null )
			return;

		int iMaxEpisod = ZpCareerManager.instance.MaxEpisodCount;

		if( m_DicStageFriendsProfile == null )
		{
			m_DicStageFriendsProfile = new Dictionary< int, Dictionary< int, List< KeyValuePair< GameObject, long > > > >();
		}
		else
		{
			m_DicStageFriendsProfile.Clear();
		}

		List< KMCareerFriendStageInfo > ldata;
		Dictionary< int, List< KMCareerFriendStageInfo > > dicTemp = new Dictionary< int, List< KMCareerFriendStageInfo > >();
		int iLastOpenEpisodStage = ZpCareerManager.instance.LastOpenEpisodStage;

		#region 스테이지 별로 분리하고, 스테이지 별 획득 스타 순으로 정렬
		
		// Groups friend records by stageInfo.StageNumber, which is used as the combined
		// episode-stage index below.
		for( int i = 0; i < Info.Length ; ++i )
		{
			KMCareerFriendStageInfo info = Info[ i ];

			if( dicTemp.TryGetValue( info.stageInfo.StageNumber, out ldata ) )
			{
				ldata.Add( info );
			}
			else
			{
				ldata = new List< KMCareerFriendStageInfo >();
				ldata.Add( info );
				dicTemp.Add( info.stageInfo.StageNumber, ldata );
			}
		}

		foreach( List< KMCareerFriendStageInfo > list in dicTemp.Values )
		{
			// Orders by star count, highest first. The comparer never returns 0, so friends with
			// equal counts are ordered arbitrarily.
			list.Sort(
			delegate( KMCareerFriendStageInfo a, KMCareerFriendStageInfo b )
			{
				return ( ZpCareerManager.GetStarRankCountByCompletedList( a.stageInfo.Complete )
				         > 
				         ZpCareerManager.GetStarRankCountByCompletedList( b.stageInfo.Complete )
				         ? -1 : 1 );
			}
			);

			
			// 같은 스테이지의 친구는 최대 3명까지만 남김
			if( list.Count > 3 )
			{
				// Keeps only the top three friends per stage.
				list.RemoveRange( 3, list.Count - 3 );
			}
		}

		#endregion

		ZpCareerMode_StageInfo stageInfo;
		Dictionary< int, List< KeyValuePair< GameObject, long > > > dicTemp2;
		// Stages that are not loaded get no profile objects and no entry.
		foreach( int iEpisodStage in dicTemp.Keys )
		{
			if( TryGetStageInfo( iEpisodStage, out stageInfo ) )
			{
				int iEpisod = ZpCareerManager.GetEpisodWithIndex( iEpisodStage );
				List< KeyValuePair< GameObject, long > > ls = new List< KeyValuePair< GameObject, long > >();

				// 친구프로필을 생성해서 연결함
				foreach( KMCareerFriendStageInfo k in dicTemp[ iEpisodStage ] )
				{
					// Without a profile root the list stays empty, but it is still stored and
					// passed to the stage.
					if( stageInfo.m_FriendsProfileRoot != null )
					{
						GameObject obj = zpPrefabLoadUtil.PrefabLoad( stageInfo.m_FriendsProfileRoot, zpPrefabLoadUtil.kPathGridContents + strFriendsProfilePrefabName );
						ls.Add( new KeyValuePair< GameObject, long >( obj, k.lUserUID ) );
					}
				}

				// 해시테이블에 추가
				if( m_DicStageFriendsProfile.TryGetValue( iEpisod, out dicTemp2 ) )
				{
					dicTemp2.Add( ZpCareerManager.GetStageWithIndex( iEpisodStage ), ls );
				}
				else
				{
					dicTemp2 = new Dictionary<int, List< KeyValuePair< GameObject, long > > >();
					dicTemp2.Add( ZpCareerManager.GetStageWithIndex( iEpisodStage ), ls );
					m_DicStageFriendsProfile.Add( iEpisod, dicTemp2 );
				}

				stageInfo.SetFriendsProfile( ls );
			}
		}
		
		ZpCareerManager cm = ZpCareerManager.instance;
        int iCurrOpenEpisod = cm.LastOpenEpisod;
		// 에피소드에서 접혀있는 프로필에 대한 상태를 리프레쉬
		for( int i = Mathf.Max( iCurrOpenEpisod - 1, 1 ), j = 1; j < i; ++j )
		{
			SetFocusEpisodFriendsProfile( 0, j );
		}
		for( int i = iCurrOpenEpisod + 2; i <= iMaxEpisod; ++i )
		{
			SetFocusEpisodFriendsProfile( 0, i );
		}
	}

	/// <summary>
	/// Links the stored profiles of _nFocusEpisod to its stage objects first, and then unlinks
	/// those of _nDisableEpisod. Does nothing before any profiles exist.
	/// </summary>
	private void SetFocusEpisodFriendsProfile( int _nFocusEpisod, int _nDisableEpisod )
	{
		if( m_DicStageFriendsProfile != null
		   && m_DicStageFriendsProfile.Count > 0 )
		{
			Dictionary< int, List< KeyValuePair< GameObject, long > > > dicTemp;
			if( m_DicStageFriendsProfile.TryGetValue( _nFocusEpisod, out dicTemp ) )
			{
				foreach( int iStageNumber in dicTemp.Keys )
				{
					int iEpisodStage = ZpCareerManager.GetEpisodStageWithIndex( _nFocusEpisod, iStageNumber );
					
					ZpCareerMode_StageInfo stageInfo;
					if( TryGetStageInfo( iEpisodStage, out stageInfo ) )
					{
						stageInfo.LinkFriendsProfileObj( dicTemp[ iStageNumber ] );
					}
				}
			}
			
			if( m_DicStageFriendsProfile.TryGetValue( _nDisableEpisod, out dicTemp ) )
			{
				foreach( int iStageNumber in dicTemp.Keys )
				{
					int iEpisodStage = ZpCareerManager.GetEpisodStageWithIndex( _nDisableEpisod, iStageNumber );
					
					ZpCareerMode_StageInfo stageInfo;
					if( TryGetStageInfo( iEpisodStage, out stageInfo ) )
					{
						stageInfo.UnlinkFriendsProfileObj();
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns stage numbers within the episode, not combined indexes; the array is empty when the
	/// episode has no profiles.
	/// </summary>
	public int[] GetExistFriendsProfileEpisodStageNumber( int _nEpisod )
	{
		List< int > list = new List< int >();
		Dictionary< int, List< KeyValuePair< GameObject, long > > > dicTemp;
		
		if( m_DicStageFriendsProfile != null
		   && m_DicStageFriendsProfile.TryGetValue( _nEpisod, out dicTemp ) )
		{
			foreach( int iStageNumber in dicTemp.Keys )
			{
				list.Add( iStageNumber );
			}
		}
		return list.ToArray();
	}
    
    /// <summary>
    /// Folds every profile group in the given episode; episode numbers below 1 are ignored.
    /// </summary>
    public void StageFoldFriendsProfileInEpisod( int _nEpisod )
    {
        if( m_DicStageInfo != null && m_DicStageInfo.Count > 0 && _nEpisod > 0 )
        {
            Dictionary< int, ZpCareerMode_StageInfo > dic;
            if (m_DicStageInfo.TryGetValue(_nEpisod, out dic)
                && dic != null)
            {
                ZpCareerMode_StageInfo info;
                int[] arStage = GetExistFriendsProfileEpisodStageNumber( _nEpisod );
                for( int i = 0 ; i < arStage.Length ; ++i )
                {
                    if( dic.TryGetValue( arStage[ i ], out info )
                       && info != null )
                    {
                        info.FoldingFriendsProfile( true, false );
                    }
                }
            }
        }
    }
    
    public void StageFoldSelectedFriendsProfile()
    {
        if( m_DicStageInfo != null && m_DicStageInfo.Count > 0 )
        {
            // The selection holds a combined index, so it is split to find the one stage to fold.
            if( GetSetSelectedFirendProfile > 0 )
            {
                int iEpisod = ZpCareerManager.GetEpisodWithIndex( GetSetSelectedFirendProfile );
                int iStage = ZpCareerManager.GetStageWithIndex( GetSetSelectedFirendProfile );

                Dictionary< int, ZpCareerMode_StageInfo > dic;
                if (m_DicStageInfo.TryGetValue(iEpisod, out dic)
                    && dic != null)
                {
                    ZpCareerMode_StageInfo info;
                    int[] arStage = GetExistFriendsProfileEpisodStageNumber( iEpisod );
                    for( int i = 0 ; i < arStage.Length ; ++i )
                    {
                        if( arStage[ i ] == iStage && dic.TryGetValue( arStage[ i ], out info )
                            && info != null )
                        {
                            info.FoldingFriendsProfile( true, false );
                        }
                    }
                }

                // The stored value is above 0 here, so the toggling setter always stores -1.
                GetSetSelectedFirendProfile = -1;
            }
        }
    }

    /// <summary>
    /// Folds profile groups in every loaded episode.
    /// </summary>
    public void AllStageFoldFriendsProfile()
    {
        if( m_DicStageInfo != null )
        {
            Dictionary< int, ZpCareerMode_StageInfo > dic;

            foreach( int iEpisode in m_DicStageInfo.Keys )
            {
                dic = m_DicStageInfo[ iEpisode ];
                
                if( dic != null )
                {
                    ZpCareerMode_StageInfo info;
                    int[] arStage = GetExistFriendsProfileEpisodStageNumber( iEpisode );
                    for( int i = 0 ; i < arStage.Length ; ++i )
                    {
                        if( dic.TryGetValue( arStage[ i ], out info )
                           && info != null )
                        {
                            info.FoldingFriendsProfile( true, false );
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Refreshes one stage's display; unknown indexes only log an error.
    /// </summary>
    public void UpdateStageInfo( int _nEpisodStage )
    {
        ZpCareerMode_StageInfo stage;
        if( TryGetStageInfo( _nEpisodStage, out stage ) )
        {
            stage.UpdateStageInfo();
        }
    }

    /// <summary>
    /// Passes the duration straight to the stage's hidden-stage guide effect.
    /// </summary>
    public void HiddenStageGuideEffect( int _nEpisodStage, float _fDuration )
    {
        ZpCareerMode_StageInfo stage;
        if( TryGetStageInfo( _nEpisodStage, out stage ) )
        {
            stage.HiddenStageGuideEffect( _fDuration );
        }
    }
}

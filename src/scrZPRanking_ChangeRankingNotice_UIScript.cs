/*
 * Defines ranking data structs and a popup that animates the local player passing another player.
 * tagRankingBaseInfo groups reward bands per track, and each track turns its grade list into
 * consecutive rank ranges. The popup first shows the earlier standings through
 * InitializeChangeRankingInfo. A coroutine then swaps in the new rank and points, blinks the
 * arrows, plays particles and moves both panels along named paths. Buttons stay disabled until
 * that coroutine ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using AldaRo;

/// <summary>
/// One reward band: ranks nMinRank to nMaxRank inclusive earn nRewardID; the caller supplies the
/// lower bound from the previous band.
/// </summary>
public struct tagRankingRewardInfo
{
	public int	nMinRank;
	public int 	nMaxRank;
	public int	nRewardID;

	public tagRankingRewardInfo( SocialRankRewardGrade _info, int _nPrevMaxRank )
	{
		nMinRank	= _nPrevMaxRank;
		nMaxRank	= _info.MaxRank;
		nRewardID	= _info.RewardID;
	}
}

public struct tagRankingTrackRewardInfo
{
	public int nTrackID;
	public List<tagRankingRewardInfo>	rewardInfoList;

	public tagRankingTrackRewardInfo( SocialRankReward _info )
	{
		nTrackID = _info.TrackID;
		rewardInfoList = new List<tagRankingRewardInfo>();

		// Bands follow each other in array order: grades with MaxRank 3, 10 and 50 give 1–3, 4–10
		// and 11–50. The later sort reorders bands but does not recompute their lower bounds.
		if( _info != null && _info.listGrade.Length > 0 )
		{
			int nMinRank = 1;
			for( int i = 0; i < _info.listGrade.Length; ++i )
			{
				rewardInfoList.Add( new tagRankingRewardInfo( _info.listGrade[i], nMinRank ) );
				nMinRank = _info.listGrade[i].MaxRank + 1;
			}
	
		}

		rewardInfoList.Sort(Compare);
	}

	/// <summary>
	/// Ascending by nMaxRank; equal maxima compare as 0, and List.Sort is not stable, so their
	/// order is not kept.
	/// </summary>
	public int Compare(tagRankingRewardInfo valueL, tagRankingRewardInfo valueR)
	{
		if( valueL.nMaxRank < valueR.nMaxRank )
		{
			return -1;
		}
		if( valueL.nMaxRank > valueR.nMaxRank )
		{
			return 1;
		}

		return 0;
	}
}

public struct tagRankingBaseInfo
{
 	public long refreshRankingTimeTick;
	/// <summary>
	/// Keyed by TrackID; a null array leaves it empty, and for a repeated TrackID only the first
	/// entry is kept.
	/// </summary>
	public Dictionary<int, tagRankingTrackRewardInfo>	dicTrackRewardInfo;

	public tagRankingBaseInfo( long _refreshTick, SocialRankReward[] _arrayReward )
	{
		refreshRankingTimeTick = _refreshTick;
		dicTrackRewardInfo = new Dictionary<int, tagRankingTrackRewardInfo>();

		if( _arrayReward != null )
		{
			for( int i = 0; i < _arrayReward.Length; ++i )
			{
				if( !dicTrackRewardInfo.ContainsKey( _arrayReward[i].TrackID ) )
				{
					dicTrackRewardInfo.Add( _arrayReward[i].TrackID, new tagRankingTrackRewardInfo( _arrayReward[i] ) );
				}
			}
		}
	}
}

public struct tagRankingInfo
{
	public int WinCount;
	public float rankPoint;
	public int nRanking;

	/// <summary>
	/// All fields default to 0; elsewhere a nonzero rankPoint selects time display over win count.
	/// </summary>
	public tagRankingInfo( int _WinCount = 0, float _rankingPoint = 0, int _nRanking = 0 )
	{
		WinCount = _WinCount;
		rankPoint = _rankingPoint;
		nRanking = _nRanking;
	}
}

public struct tagRankingProfileInfo
{
	public ZpPlayerManager.FriendProfileInfo profileInfo;
	public tagRankingInfo rankingInfo;
	public int nIndex;

	public tagRankingProfileInfo( ZpPlayerManager.FriendProfileInfo _profileInfo, int _WinPoint, float _rankingPoint, int _nRanking, int _nIndex )
	{
		profileInfo	= _profileInfo;
		rankingInfo	= new tagRankingInfo( _WinPoint, _rankingPoint, _nRanking );
		nIndex		= _nIndex;
	}
}

/// <summary>
/// The mine side carries the local user's nickname and photo, the target side those of the other
/// user; the coroutine later rewrites the mine-side rank and points.
/// </summary>
public class ZpRanking_ChangeRankingNotice : ZpPopupDialogBase
{
	public GameObject m_objMoveRootChangeRakingMine;
	public UILabel m_labelRankingMine;
	public UITexture m_textureMine;
	public UILabel m_labelNickNameMine;
	public UILabel m_labelRankingPointMine;

	public UISprite m_spriteUpImg;

	public GameObject m_objRankingMine;
	public GameObject m_objRankingPointMine;

	public GameObject m_objMoveRootChangeRakingTarget;
	public UILabel m_labelRankingTarget;
	public UITexture m_textureTarget;
	public UILabel m_labelNickNameTarget;
	public UILabel m_labelRankingPointTarget;

	public UISprite m_spriteDownImg;

	public ParticleSystem[] m_particle;

	public UITexture m_Charamcter;

	void Awake()
	{
		Initialize( true );

		ZpUIHelper.AutoUILabelResize(m_LabelTitle, ZpGlobals.s_ScriptCSVGlobalText.GetString( "Ranking_Change_Notice_PopupTitle" ) );

		// Stopped at creation so they play only at the end of the rank-change animation.
		foreach( ParticleSystem p in m_particle )
		{
			p.Stop();
		}
	}

	public override bool PressButton_Close()
	{
		// Starts the close tween toward the hide position before broadcasting, and reports the
		// press as handled.
		CloseStartAction( );
		CloseTweenAlphaScale( GetHidePos(), null, null );

		ZpEventListener.Broadcast( "OnViewGameRoomPopUpStadby" );

		return true;
	}

	public void InitializeChangeRankingInfo( tagRankingInfo _prevRankingInfoMine, tagRankingInfo _changeRankingInfoMine, tagRankingProfileInfo _rankingInfoTartget  )
	{
		ZpPlayerManager.ZpSocialUser socialUser = ZpGlobals.PlayerM.SocialUser;

		SetRanking( m_labelRankingTarget, _prevRankingInfoMine.nRanking );
		// Mode comes from the earlier points: nonzero rankPoint shows a time, zero shows the win
		// count. The target uses the same mode so both sides match; the coroutine chooses again
		// from the updated values.
		bool bSpeed = false;
		if( _prevRankingInfoMine.rankPoint != 0.0f )
		{
			bSpeed = true;
		}
		SetRankingPoint( m_labelRankingPointMine, bSpeed ? _prevRankingInfoMine.rankPoint : _prevRankingInfoMine.WinCount, bSpeed );
		SetProfileImg( m_textureMine, socialUser.m_ProfileInfo.m_ProfileURL, socialUser.m_ProfileInfo.m_ProfileIndex );
		SetNickName( m_labelNickNameMine, socialUser.m_UserInfo.m_NickName );

		SetRanking( m_labelRankingMine, _rankingInfoTartget.rankingInfo.nRanking );
		SetRankingPoint( m_labelRankingPointTarget, bSpeed ? _rankingInfoTartget.rankingInfo.rankPoint : _rankingInfoTartget.rankingInfo.WinCount, bSpeed );
		SetProfileImg( m_textureTarget, _rankingInfoTartget.profileInfo.strProfileImgURL, _rankingInfoTartget.profileInfo.nProfileImgIndex );
		SetNickName( m_labelNickNameTarget, _rankingInfoTartget.profileInfo.strNickName );

		// The arrows start hidden and are blinked on only near the end of the animation.
		m_spriteUpImg.enabled = false;
		m_spriteDownImg.enabled = false;

		ChangeRankingAnimation( _changeRankingInfoMine );
	}
	
	void ChangeRankingAnimation( tagRankingInfo _updateMyRankingInfo )
	{
		StartCoroutine("CoroutineChangeRankingAnimation", _updateMyRankingInfo );
	}
	
	IEnumerator CoroutineChangeRankingAnimation( tagRankingInfo _updateMyRankingInfo )
	{
		// Buttons stay off for the whole sequence. The waits after the popup is shown add up to
		// 0.5+0.4+0.2+0.2+0.2+0.5+0.2+0.2+0.2+1.2+0.5 = 4.3 seconds.
		SetButtonEnable( false );

		while( IsShowState() == false )
		{
			yield return null;
		}
		yield return new WaitForSeconds(0.5f);

		// Saved before the squeeze and enlarge tweens so the panels can return to these scales
		// after the path moves.
		Vector3 vTargetRankingScale = m_objMoveRootChangeRakingTarget.transform.localScale;
		Vector3 vMyRankingScale = m_objMoveRootChangeRakingMine.transform.localScale;
		TweenScale.Begin( m_objMoveRootChangeRakingTarget.gameObject, 0.2f, vTargetRankingScale * 0.9f ).method = UITweener.Method.EaseOut;
		TweenScale.Begin( m_objMoveRootChangeRakingMine.gameObject, 0.2f, vMyRankingScale * 1.05f).method = UITweener.Method.EaseIn;
		yield return new WaitForSeconds( 0.4f );

		// Each value shrinks to zero, its text is replaced while invisible, and it bounces back to
		// full size, so the tween hides the change.
		TweenScale.Begin( m_objRankingMine, 0.2f, Vector3.zero );
		yield return new WaitForSeconds( 0.2f );

		SetRanking( m_labelRankingMine, _updateMyRankingInfo.nRanking );
	
		TweenScale.Begin( m_objRankingMine, 0.4f, Vector3.one ).method = UITweener.Method.BounceIn;
	
		yield return new WaitForSeconds( 0.2f );
	
		TweenScale.Begin( m_objRankingPointMine, 0.2f, Vector3.zero  );
		yield return new WaitForSeconds( 0.2f );

		bool bSpeed = false;
		if( _updateMyRankingInfo.rankPoint != 0.0f )
		{
			bSpeed = true;
		}
		SetRankingPoint( m_labelRankingPointMine, bSpeed ? _updateMyRankingInfo.rankPoint : _updateMyRankingInfo.WinCount, bSpeed );
		TweenScale.Begin( m_objRankingPointMine, 0.4f, Vector3.one ).method = UITweener.Method.BounceIn;

		yield return new WaitForSeconds( 0.5f );

		// The arrows blink on, off and on again, 0.2 seconds apart, and stay shown.
		m_spriteUpImg.enabled = true;
		m_spriteDownImg.enabled = true;

		yield return new WaitForSeconds( 0.2f );

		m_spriteUpImg.enabled = false;
		m_spriteDownImg.enabled = false;

		yield return new WaitForSeconds( 0.2f );

		m_spriteUpImg.enabled = true;
		m_spriteDownImg.enabled = true;


		yield return new WaitForSeconds( 0.2f );

		foreach( ParticleSystem p in m_particle )
		{
			p.Play();
		}

		string AResourcePath = "Icon/CareerModeCutScene/";
		m_Charamcter.mainTexture = ZpGlobals.AssetM.LoadIconTexture(AResourcePath + "SceneEP1007");
		NGUITools.SetActive( m_Charamcter.gameObject , true );
				
		float fDuration = 1.0f;

		// Both panels follow named iTween paths for fDuration seconds, ignoring time scale. The
		// wait below adds 0.2 seconds so the moves end before the scales are restored.
		Vector3[] arrayPath = iTweenPath.GetPath("path_ranking_down");
		iTween.MoveTo(m_objMoveRootChangeRakingTarget, iTween.Hash("path", arrayPath, "time",  fDuration,"ignoretimescale",true,"easetype",iTween.EaseType.easeInOutSine,"movetopath",false ) );
		
		arrayPath = iTweenPath.GetPath("path_ranking_up");
		iTween.MoveTo(m_objMoveRootChangeRakingMine, iTween.Hash("path", arrayPath, "time",  fDuration, "ignoretimescale", true, "easetype",iTween.EaseType.easeInOutSine,"movetopath",false ) );
	
		yield return new WaitForSeconds( fDuration + 0.2f );
		TweenScale.Begin( m_objMoveRootChangeRakingTarget.gameObject, 0.4f, vTargetRankingScale).method = UITweener.Method.BounceIn;
		TweenScale.Begin( m_objMoveRootChangeRakingMine.gameObject, 0.4f, vMyRankingScale).method = UITweener.Method.BounceIn;
		yield return new WaitForSeconds( 0.5f );

		SetButtonEnable( true );
	}

	void SetRanking( UILabel _label, int _nRanking )
	{
		ZpUIHelper.AutoUILabelResize(_label, _nRanking.ToString());
	}
	
	void SetRankingPoint( UILabel _label, float _rankingPoint, bool IsSpeed )
	{
		if( IsSpeed )
		{
			// The seconds are added to DateTime's default midnight, and only Minute and Second are
			// formatted. So 83.5 gives 1 and 23, while 3725 gives 2 and 5 because the hour is
			// dropped.
			System.DateTime time;
			time = new System.DateTime();
			time = time.AddSeconds( _rankingPoint );
			string strTimePoint = ZpGlobalText.Instance.GetString(( "Ranking_ChangeNotiveTime"));
			string strPoint = string.Format( strTimePoint, time.Minute, time.Second );

			ZpUIHelper.AutoUILabelResize( _label, strPoint );
		}
		else
		{
			// Win counts are truncated, so 12.9 shows as 12.
			int nWinPoint = (int)_rankingPoint;
			string strWinPoint = ZpGlobalText.Instance.GetString(("Ranking_ChangeNotiveWinCount"));
			string strPoint = string.Format( strWinPoint, nWinPoint );

			ZpUIHelper.AutoUILabelResize( _label, strPoint );
		}
	}

	void SetNickName( UILabel _label, string _strNickName )
	{
		ZpUIHelper.AutoUILabelResize( _label, _strNickName, false );
	}
	
	void SetProfileImg( UITexture _texture, string _strProfileURL, int _nProfileIndex )
	{
		// A ref to the local parameter is passed; nothing happens while the global GUI is absent.
		if( !ZpGlobals.GlobalGUIIsNull() )
			ZpGlobals.GlobalGUI.SetProfilePhoto( _strProfileURL, _nProfileIndex, ref _texture );
	}
}

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AldaRo;

/// <summary>
/// Career mode state: the stage table (cs_Career and the files beside it), the stages the player
/// has opened with the conditions cleared on each, the stage being played, the condition counters
/// of the running career race and the guides and markers that point at them.
/// A stage index is episode * 100 + stage; stages 1 to 20 are normal and 21 to 24 are the boss,
/// favour, hidden and daily limited stages (StageType). Index 100 is the tutorial stage.
/// </summary>
public class ZpCareerManager : ZpSingleton<ZpCareerManager>
{
	const int		TUTORIAL_STAGE_INDEX	= 100;
	const string	CONDITION_GUIDE_PREFAB	= "prefabCareerMode_ConditionGuide";

	public Color CODITION_NORMAL_COLOR			= Color.white;
	public Color CODITION_SUCCESS_COLOR			= new Color(1f, 0.85f, 0.2f);
	public Color CODITION_SUCCESS_COLOR_INGAME	= new Color(1f, 0.85f, 0.2f);
	public Color CODITION_FAILED_COLOR			= Color.red;

	static int	ms_nNewEpisodNoti			= 0;
	static bool	ms_bFavorRequestExistNoti	= false;
	static bool	ms_bCareerRaceEnded			= false;

	/// <summary>
	/// A stage the player has opened, with the conditions cleared on it (one flag per condition
	/// value) and the best rank and record so far.
	/// </summary>
	public class cCareerStageResult
	{
		public int		nEpisodStage;
		public bool[]	arrayCompleted;
		public int		nRank;
		public float	fRecord;

		public cCareerStageResult(KMCareerStageInfo _info)
		{
			nEpisodStage	= _info.StageNumber;
			arrayCompleted	= (_info.Complete != null) ? (bool[])_info.Complete.Clone() : new bool[0];
		}

		/// <summary>
		/// The conditions cleared now join those cleared before: none is lost.
		/// </summary>
		public void AddCompleted(bool[] _arrayCompleted)
		{
			if(_arrayCompleted == null)
				return;
			if(arrayCompleted.Length < _arrayCompleted.Length)
				System.Array.Resize(ref arrayCompleted, _arrayCompleted.Length);
			for(int i = 0; i < _arrayCompleted.Length; ++i)
				arrayCompleted[i] |= _arrayCompleted[i];
		}
	}

	/// <summary>
	/// The counter of one condition of the running race, against the stage's condition values.
	/// </summary>
	public class cCareerConditionData
	{
		public ConditionType	eType;
		public List<int>		listValue;
		public float			fCurrent;
		public bool[]			arrayCompleted;
		public float			fLastCheckTime;

		public float GetSetStartCheckDelay	{ get; set; }
		public float GetSetShowTimerDelay	{ get; set; }

		public cCareerConditionData(CareerStageCondition _condition)
		{
			eType			= _condition.conditionType;
			listValue		= _condition.conditionValue;
			arrayCompleted	= new bool[listValue.Count];
		}
	}

	/// <summary>
	/// The stage opened by the last career race and the one played last.
	/// </summary>
	public class cOpenedStageInfo
	{
		public int nLastPlayedEpisodStage = 0;

		public void ResetValue()
		{
			nLastPlayedEpisodStage = 0;
		}

		public void SetLastPlayedEpisodStage(int _nEpisodStage)
		{
			nLastPlayedEpisodStage = _nEpisodStage;
		}
	}

	/// <summary>
	/// Grand prix points by player slot, summed over the tracks of the stage: the points and the
	/// total record after this track, and as they were before it.
	/// </summary>
	public class cGrandPrixConditionData
	{
		Dictionary<int, KeyValuePair<int, float>> m_dicScore		= new Dictionary<int, KeyValuePair<int, float>>();
		Dictionary<int, KeyValuePair<int, float>> m_dicPrevScore	= null;

		public void Reset()
		{
			m_dicScore.Clear();
			m_dicPrevScore = null;
		}

		/// <summary>
		/// Adds one track's results, slot by slot: the points for the rank (first of n players gets
		/// n) and the record. Each slot's points before the track (none before the first) are kept
		/// as the previous ones.
		/// </summary>
		public void AddTrackScore(Dictionary<int, ZpVehicleBase> _dicVehicles)
		{
			m_dicPrevScore = new Dictionary<int, KeyValuePair<int, float>>();
			foreach(KeyValuePair<int, ZpVehicleBase> pair in _dicVehicles)
			{
				KeyValuePair<int, float> prev;
				m_dicScore.TryGetValue(pair.Key, out prev);
				m_dicPrevScore[pair.Key] = prev;
				int nPoint = Mathf.Max(0, _dicVehicles.Count - pair.Value.m_FinalRank + 1);
				m_dicScore[pair.Key] = new KeyValuePair<int, float>(prev.Key + nPoint, prev.Value + pair.Value.m_FinalRecord);
			}
		}

		/// <summary>
		/// Takes back the points of the track being replayed.
		/// </summary>
		public void RedoAddCurrentScore()
		{
			if(m_dicPrevScore != null)
			{
				m_dicScore = m_dicPrevScore;
				m_dicPrevScore = null;
			}
		}

		public Dictionary<int, KeyValuePair<int, float>> GetScoreResult()		{ return m_dicScore; }
		public Dictionary<int, KeyValuePair<int, float>> GetPrevScoreResult()	{ return m_dicPrevScore; }
	}

	ZpCSVCareer			m_CareerInfo;
	ZpCSVCareerCutScene	m_CareerCutSceneInfo;
	cOpenedStageInfo	m_OpenedStageInfo		= new cOpenedStageInfo();
	cGrandPrixConditionData m_GrandPrixData		= new cGrandPrixConditionData();

	Dictionary<int, cCareerStageResult>				m_dicStageResult	= new Dictionary<int, cCareerStageResult>();
	Dictionary<int, int>							m_dicDailyRemainCount = new Dictionary<int, int>();
	Dictionary<ConditionType, cCareerConditionData>	m_dicCondition		= new Dictionary<ConditionType, cCareerConditionData>();
	Dictionary<ConditionType, List<GameObject>>		m_dicConditionTarget = new Dictionary<ConditionType, List<GameObject>>();
	List<ZpCareerMode_ConditionGuide>				m_listConditionGuide = new List<ZpCareerMode_ConditionGuide>();
	List<ZpHighLightPointObj>						m_listHighLightPointObj = new List<ZpHighLightPointObj>();

	CareerStageInfo	m_CurrentPlayCareerInfo		= null;
	int				m_nCurrentPlayEpisodStage	= 0;
	int				m_nCurrentPlayStagePrevRank	= 0;
	bool			m_bPlayingCareerGame		= false;
	bool			m_bFailedAllCondition		= false;
	bool			m_bPossibleOpenNewStage		= false;
	bool			m_bPossibleOpenNextEpisod	= false;
	int				m_nShowNextEpisodStage		= 0;
	int				m_nLastOpenEpisodStage		= 0;

	public ZpCareerMode	GetSetCareerMode					{ get; set; }
	public bool			IsShowPopupWillUpdateNextEpisod		{ get; set; }
	public bool			IsConditionMinimumDescSetCompleted	{ get; private set; }

	public override void Init()
	{
		// The career's state goes from the map to its race and back.
		DontDestroyOnLoad(gameObject);
		m_CareerInfo			= new ZpCSVCareer();
		m_CareerCutSceneInfo	= new ZpCSVCareerCutScene();
		ZpEventListener.AddListener("PurchaseDailyLimitedStagePlayCount", this);
	}

	void OnDestroy()
	{
		ZpEventListener.RemoveListener(this);
	}

	public ZpCSVCareer			GetCareerInfo				{ get { return m_CareerInfo; } }
	public ZpCSVCareerCutScene	GetCareerCutSceneInfo		{ get { return m_CareerCutSceneInfo; } }
	public cOpenedStageInfo		GetOpenedStageInfo			{ get { return m_OpenedStageInfo; } }
	public cGrandPrixConditionData GetGrandPrixConditionData()	{ return m_GrandPrixData; }
	public int					MaxEpisodCount				{ get { return m_CareerInfo.GetEpisodTotalCount(); } }

#region Stage index
	public static int GetEpisodStageWithIndex(int _nEpisod, int _nStage)	{ return _nEpisod * 100 + _nStage; }
	public static int GetEpisodWithIndex(int _nEpisodStage)					{ return _nEpisodStage / 100; }
	public static int GetStageWithIndex(int _nEpisodStageOrStage)			{ return _nEpisodStageOrStage % 100; }

	/// <summary>
	/// The stage type by stage number (or stage index): 21 to 24 are the special stages.
	/// </summary>
	public static StageType GetStageType(int _nStage)
	{
		int nStage = GetStageWithIndex(_nStage);
		return (nStage >= (int)StageType.BOSS && nStage < (int)StageType.END) ? (StageType)nStage : StageType.NORMAL;
	}

	public static bool IsBossStage(int _nStage)				{ return GetStageType(_nStage) == StageType.BOSS; }
	public static bool IsFavorStage(int _nStage)			{ return GetStageType(_nStage) == StageType.FAVOR; }
	public static bool IsHiddenStage(int _nStage)			{ return GetStageType(_nStage) == StageType.HIDDEN; }
	public static bool IsDailyLimitedStage(int _nStage)		{ return GetStageType(_nStage) == StageType.DAILY_LIMITED; }
	public static bool IsBossStage(StageType _eType)		{ return _eType == StageType.BOSS; }
	public static bool IsFavorStage(StageType _eType)		{ return _eType == StageType.FAVOR; }
	public static bool IsHiddenStage(StageType _eType)		{ return _eType == StageType.HIDDEN; }
	public static bool IsDailyLimitedStage(StageType _eType)	{ return _eType == StageType.DAILY_LIMITED; }

	/// <summary>
	/// The number a normal stage shows on the map: stages are numbered on through the episodes,
	/// 20 to an episode.
	/// </summary>
	public static int GetStageNumberForUI(int _nEpisod, int _nStage)
	{
		return (_nEpisod - 1) * 20 + _nStage;
	}

	public static int GetStarRankCountByCompletedList(bool[] _arrayCompleted)
	{
		int nCount = 0;
		if(_arrayCompleted != null)
		{
			foreach(bool bCompleted in _arrayCompleted)
			{
				if(bCompleted)
					++nCount;
			}
		}
		return nCount;
	}
#endregion

#region Opened stages
	/// <summary>
	/// The stage the player's token stands on: set by the map when the token arrives; until then
	/// the furthest opened stage on the main path (normal and boss stages, then the favour stage).
	/// </summary>
	public int LastOpenEpisodStage
	{
		set { m_nLastOpenEpisodStage = value; }
		get
		{
			if(m_nLastOpenEpisodStage > 0)
				return m_nLastOpenEpisodStage;

			int nLast = 0;
			foreach(int nEpisodStage in m_dicStageResult.Keys)
			{
				StageType eType = GetStageType(nEpisodStage);
				if((eType == StageType.NORMAL || eType == StageType.BOSS) && !IsTutorialStage(nEpisodStage) && nEpisodStage > nLast)
					nLast = nEpisodStage;
			}
			// Past its cleared boss the token stands on the episode's favour stage, whose favours
			// (or pay) open the next episode.
			if(IsBossStage(nLast) && IsPossibleOpenFavorStage(GetEpisodWithIndex(nLast)))
				nLast = GetEpisodStageWithIndex(GetEpisodWithIndex(nLast), (int)StageType.FAVOR);
			return nLast > 0 ? nLast : GetEpisodStageWithIndex(1, 1);
		}
	}
	public int LastOpenEpisod	{ get { return GetEpisodWithIndex(LastOpenEpisodStage); } }
	public int LastOpenStage	{ get { return GetStageWithIndex(LastOpenEpisodStage); } }

	public KMCareerStageInfo GetCreateStageInfo(int _nEpisodStage)
	{
		return new KMCareerStageInfo((short)_nEpisodStage, new bool[m_CareerInfo.GetConditionListCount(_nEpisodStage)]);
	}

	public void AddNewOpenStage(KMCareerStageInfo _stageInfo)
	{
		if(_stageInfo == null)
			return;

		// A stage opened on the map becomes the last opened one when the player's token reaches
		// it (its arrival sets LastOpenEpisodStage).
		m_nLastOpenEpisodStage = LastOpenEpisodStage;
		// A stage already opened keeps what was won on it before.
		cCareerStageResult result;
		if(m_dicStageResult.TryGetValue(_stageInfo.StageNumber, out result))
			result.AddCompleted(_stageInfo.Complete);
		else
			m_dicStageResult[_stageInfo.StageNumber] = new cCareerStageResult(_stageInfo);
	}

	/// <summary>
	/// The stages the server tells: the last opened one is the furthest of them.
	/// </summary>
	public void AddNewOpenStage(KMCareerStageInfo[] _arrayStageInfo)
	{
		if(_arrayStageInfo == null)
			return;

		int nPrevEpisod = LastOpenEpisod;
		foreach(KMCareerStageInfo info in _arrayStageInfo)
			AddNewOpenStage(info);
		m_nLastOpenEpisodStage = 0;
		if(LastOpenEpisod != nPrevEpisod)
			m_bPossibleOpenNextEpisod = false;
	}

	public bool GetCareerStageResult(int _nEpisodStage, out cCareerStageResult _result)
	{
		return m_dicStageResult.TryGetValue(_nEpisodStage, out _result);
	}

	/// <summary>
	/// The stars (conditions cleared) on an opened stage; 0 for a stage not cleared or not opened.
	/// </summary>
	public int GetCareerStageMyRank(int _nEpisodStage)
	{
		cCareerStageResult result;
		return m_dicStageResult.TryGetValue(_nEpisodStage, out result) ? GetStarRankCountByCompletedList(result.arrayCompleted) : 0;
	}

	public int GetCareerStageMyRank(int _nEpisod, int _nStage)
	{
		return GetCareerStageMyRank(GetEpisodStageWithIndex(_nEpisod, _nStage));
	}

	/// <summary>
	/// The stage after the last opened one on the main path, when the last one has been cleared
	/// (or _bForced); otherwise the last opened one. The boss stage follows the last normal stage
	/// of an episode; the next episode opens through the favour stage, not here.
	/// </summary>
	public int GetEnableMoveOpenNextEpisodStage(bool _bForced)
	{
		int nLast = LastOpenEpisodStage;
		if(!_bForced && !IsFavorStage(nLast) && GetCareerStageMyRank(nLast) <= 0)
			return nLast;

		int nNext = GetNextMainPathStage(nLast);
		return nNext > 0 ? nNext : nLast;
	}

	public int GetEnableFrocedOpenNextEpisodStage()
	{
		return GetEnableMoveOpenNextEpisodStage(true);
	}

	int GetNextMainPathStage(int _nEpisodStage)
	{
		// The favour stage leads to the next episode's first stage once that episode can open.
		if(IsFavorStage(_nEpisodStage))
			return IsPossibleOpenNextEpisod() ? GetEpisodStageWithIndex(GetEpisodWithIndex(_nEpisodStage) + 1, 1) : 0;
		if(IsBossStage(_nEpisodStage))
			return 0;

		CareerStageInfo info;
		int nNext = _nEpisodStage + 1;
		if(m_CareerInfo.TryGetCareerInfo(nNext, out info))
			return nNext;

		nNext = GetEpisodStageWithIndex(GetEpisodWithIndex(_nEpisodStage), (int)StageType.BOSS);
		return m_CareerInfo.TryGetCareerInfo(nNext, out info) ? nNext : 0;
	}

	public bool IsPossibleOpenNewStage()		{ return m_bPossibleOpenNewStage; }
	public bool IsPossibleMoveOpenNewStage()	{ return GetEnableMoveOpenNextEpisodStage(false) != LastOpenEpisodStage; }

	public bool IsOpenedHiddenStage(int _nEpisod)
	{
		return m_dicStageResult.ContainsKey(GetEpisodStageWithIndex(_nEpisod, (int)StageType.HIDDEN));
	}

	/// <summary>
	/// The hidden stage of an episode opens once every condition of each normal stage of it has
	/// been cleared.
	/// </summary>
	public bool IsPossibleOpenHiddenStage(int _nEpisod)
	{
		CareerStageInfo info;
		if(!m_CareerInfo.TryGetCareerInfo(GetEpisodStageWithIndex(_nEpisod, (int)StageType.HIDDEN), out info))
			return false;

		bool bAny = false;
		for(int nStage = 1; nStage <= 20; ++nStage)
		{
			int nEpisodStage = GetEpisodStageWithIndex(_nEpisod, nStage);
			if(!m_CareerInfo.TryGetCareerInfo(nEpisodStage, out info))
				continue;
			cCareerStageResult result;
			if(!m_dicStageResult.TryGetValue(nEpisodStage, out result) || GetStarRankCountByCompletedList(result.arrayCompleted) < result.arrayCompleted.Length)
				return false;
			bAny = true;
		}
		return bAny;
	}

	public void SetCareerOpenedHiddenStage(int _nEpisod, bool _bOpened)
	{
		SetCareerOpenedStage(GetEpisodStageWithIndex(_nEpisod, (int)StageType.HIDDEN), _bOpened);
	}

	/// <summary>
	/// The favour stage of an episode opens once its boss stage has been cleared.
	/// </summary>
	public bool IsPossibleOpenFavorStage(int _nEpisod)
	{
		int nFavor = GetEpisodStageWithIndex(_nEpisod, (int)StageType.FAVOR);
		CareerStageInfo info;
		return m_CareerInfo.TryGetCareerInfo(nFavor, out info) && !m_dicStageResult.ContainsKey(nFavor)
			&& GetCareerStageMyRank(GetEpisodStageWithIndex(_nEpisod, (int)StageType.BOSS)) > 0;
	}

	public void SetCareerOpenedFavorStage(int _nEpisod, bool _bOpened)
	{
		SetCareerOpenedStage(GetEpisodStageWithIndex(_nEpisod, (int)StageType.FAVOR), _bOpened);
	}

	void SetCareerOpenedStage(int _nEpisodStage, bool _bOpened)
	{
		if(!_bOpened)
			m_dicStageResult.Remove(_nEpisodStage);
		else if(!m_dicStageResult.ContainsKey(_nEpisodStage))
			AddNewOpenStage(GetCreateStageInfo(_nEpisodStage));
	}

	public void SetPossibleOpenNextEpisod()
	{
		m_bPossibleOpenNextEpisod = true;
	}

	public bool IsPossibleOpenNextEpisod()
	{
		return m_bPossibleOpenNextEpisod && LastOpenEpisod < MaxEpisodCount;
	}

	/// <summary>
	/// Starts the favour notice of the career map for the next episode; false when it cannot open.
	/// </summary>
	public bool FavorCompleteNotice(int _nEpisod)
	{
		if(GetSetCareerMode == null || !IsPossibleOpenNextEpisod())
			return false;

		GetSetCareerMode.FavorCompleteNotice(_nEpisod);
		return true;
	}
#endregion

#region Daily limited stages
	public bool IsPossiblePlayPlayCountLimitedStage(int _nEpisodStage)
	{
		int nRemain;
		return m_dicDailyRemainCount.TryGetValue(_nEpisodStage, out nRemain) && nRemain > 0;
	}

	public string GetPlayCountLimitedStagePlayCountString(int _nEpisodStage)
	{
		int nRemain;
		m_dicDailyRemainCount.TryGetValue(_nEpisodStage, out nRemain);
		return nRemain.ToString();
	}

	/// <summary>
	/// The plays left today on each daily limited stage, as the server counts them.
	/// </summary>
	public void SetPlayCountLimitedStageInfo(KMDailyStageInfo[] _arrayDailyStage)
	{
		if(_arrayDailyStage == null)
			return;

		foreach(KMDailyStageInfo info in _arrayDailyStage)
			m_dicDailyRemainCount[info.StageNumber] = info.RemainCount;
	}

	public void UpdatePlayCountLimitedStageInfo(int _nEpisodStage)
	{
		int nRemain;
		if(m_dicDailyRemainCount.TryGetValue(_nEpisodStage, out nRemain) && nRemain > 0)
			m_dicDailyRemainCount[_nEpisodStage] = nRemain - 1;
	}

	/// <summary>
	/// A daily limited stage with no plays left offers one for gold, at the forced open's price
	/// (CareerGoldOpenPrice); no price, no offer.
	/// </summary>
	public void ShowDailyLimitedStagePlayCountPurchasePopup(int _nEpisodStage)
	{
		long lPrice;
		if(ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("CareerGoldOpenPrice", out lPrice))
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxYesOrNo, "PurchaseDailyLimitedStagePlayCount", string.Empty,
			                                 string.Format(ZpGlobalText.Instance.GetString("Career_Buy_Confim_Text"), lPrice),
			                                 ZpGlobalText.Instance.GetString("CareerMode_HiddenStage_PlayCount_Limited"), new ZpParameter(_nEpisodStage, (int)lPrice));
	}

	/// <summary>
	/// Yes on the offer: bought when the player has the gold, else the not-enough box shows.
	/// </summary>
	void PurchaseDailyLimitedStagePlayCount(ZpParameter _param)
	{
		if(ZpGlobals.UsingNetwork && ZpItemUtil.CheckEnoughCash((int)_param[1], true))
			ZpGlobals.Network.SendTCP_CareerModePurchaseDailyLimitedStagePlayCount((int)_param[0]);
	}
#endregion

#region Play
	public CareerStageInfo CurrentPlayCareerInfo
	{
		get { return m_CurrentPlayCareerInfo; }
		set
		{
			m_CurrentPlayCareerInfo = value;
			if(value != null)
				m_nCurrentPlayEpisodStage = value.stageIndex;
		}
	}
	public int CurrentPlayEpisodStage	{ get { return m_nCurrentPlayEpisodStage; } }
	public int CurrentPlayEpisod		{ get { return GetEpisodWithIndex(m_nCurrentPlayEpisodStage); } }
	public int CurrentPlayStage			{ get { return GetStageWithIndex(m_nCurrentPlayEpisodStage); } }
	public int CurrentPlayStagePrevRank	{ get { return m_nCurrentPlayStagePrevRank; } }

	public static bool IsCareerModeGame()
	{
		return !ZpGlobals.PlayerManagerIsNull() && ZpGlobals.PlayerM.GetGameMode() == SolleNixMode.CAREER;
	}

	public bool IsTutorialStage(int _nEpisodStage)	{ return _nEpisodStage == TUTORIAL_STAGE_INDEX; }
	public bool IsPlayedTutorial()					{ return IsTutorialStage(m_nCurrentPlayEpisodStage); }
	public bool IsPlayingTutorial()					{ return m_bPlayingCareerGame && IsPlayedTutorial(); }

	/// <summary>
	/// The career map opens on a stage: it becomes the current one.
	/// </summary>
	public void StartCareerMode(int _nEpisodStage)
	{
		CareerStageInfo info;
		if(m_CareerInfo.TryGetCareerInfo(_nEpisodStage, out info))
			CurrentPlayCareerInfo = info;
		else
			m_nCurrentPlayEpisodStage = _nEpisodStage;
	}

	/// <summary>
	/// A career race on the stage begins.
	/// </summary>
	public void StartCareerModeGame(int _nEpisodStage)
	{
		StartCareerMode(_nEpisodStage);
		m_nCurrentPlayStagePrevRank	= GetCareerStageMyRank(_nEpisodStage);
		m_bPlayingCareerGame		= true;
		m_bPossibleOpenNewStage		= false;
	}

	/// <summary>
	/// The stage window opened: the next race starts the stage over, a grand prix from its first
	/// track with no points.
	/// </summary>
	public void SetRestartCareermodeGame()
	{
		m_GrandPrixData.Reset();
		if(m_CurrentPlayCareerInfo != null)
			m_CurrentPlayCareerInfo.track.ResetTrackIndex();
	}

	public bool IsPrevPlayedCareerModeGame()	{ return m_OpenedStageInfo.nLastPlayedEpisodStage > 0; }
	public bool IsPrevPlayedHiddenStage()		{ return IsPrevPlayedCareerModeGame() && IsHiddenStage(m_OpenedStageInfo.nLastPlayedEpisodStage); }
	/// <summary>
	/// The race counts as lost (retired) while no condition of it is cleared.
	/// </summary>
	public bool IsRetired()						{ return m_bFailedAllCondition || GetCurrentCareerResultRankAndCompletedCondition().Length == 0; }

	/// <summary>
	/// Keeps the result of the race just run on the current stage: the conditions cleared now join
	/// those cleared before, and the rank and record are kept when better. Clearing the last
	/// opened stage for the first time lets the map open the next one.
	/// </summary>
	public void UpdateCareerResult(float _fRecord)
	{
		int nEpisodStage = m_nCurrentPlayEpisodStage;
		bool[] arrayCompleted = GetCurrentCareerResultCompletedList(false);

		cCareerStageResult result;
		if(!m_dicStageResult.TryGetValue(nEpisodStage, out result))
		{
			result = new cCareerStageResult(new KMCareerStageInfo((short)nEpisodStage, new bool[arrayCompleted.Length]));
			m_dicStageResult.Add(nEpisodStage, result);
		}

		bool bClearedBefore = GetStarRankCountByCompletedList(result.arrayCompleted) > 0;
		result.AddCompleted(arrayCompleted);

		int nRank = GetConditionRank();
		if(nRank > 0 && (result.nRank <= 0 || nRank < result.nRank))
			result.nRank = nRank;
		if(!m_bFailedAllCondition && _fRecord > 0f && (result.fRecord <= 0f || _fRecord < result.fRecord))
			result.fRecord = _fRecord;

		m_bPossibleOpenNewStage = !bClearedBefore && GetStarRankCountByCompletedList(result.arrayCompleted) > 0;
		// A grand prix stage runs grand prix modes on every track.
		CareerGameMode eMode = (m_CurrentPlayCareerInfo != null) ? m_CurrentPlayCareerInfo.track.GetGameMode(0) : CareerGameMode.ITEM;
		if(ZpGameGlobals.m_ScriptGM && (eMode == CareerGameMode.GRANDPRIX_ITEM || eMode == CareerGameMode.GRANDPRIX_SPEED))
			m_GrandPrixData.AddTrackScore(ZpGameGlobals.m_ScriptGM.m_dicVehicles);

		m_OpenedStageInfo.SetLastPlayedEpisodStage(nEpisodStage);
		m_bPlayingCareerGame = false;
		ms_bCareerRaceEnded = true;
	}

	/// <summary>
	/// The map has unloaded the race: the race end values are spent, and the next visit places the
	/// token by the opened stages again. The stage to show next stays until the map shows it.
	/// </summary>
	public void InitValCareerRaceEnd()
	{
		m_nLastOpenEpisodStage	= 0;
		m_bPlayingCareerGame	= false;
		m_bPossibleOpenNewStage	= false;
	}

	/// <summary>
	/// True once after a career race has ended, so the lobby asks the server for the stage results
	/// again.
	/// </summary>
	public static bool UpdateValCareerRaceEnd()
	{
		bool bEnded = ms_bCareerRaceEnded;
		ms_bCareerRaceEnded = false;
		return bEnded;
	}

	public static void RequestCareerStageResultInfo()
	{
		if(ZpGlobals.UsingNetwork)
			ZpGlobals.Network.SendTCP_CareerModeWorldMapStart();
	}

	public void SetShowNextStage(cCareerStageResult _result)
	{
		m_nShowNextEpisodStage = 0;
		if(_result != null && GetStarRankCountByCompletedList(_result.arrayCompleted) > 0)
		{
			int nNext = GetNextMainPathStage(_result.nEpisodStage);
			if(nNext > 0)
				m_nShowNextEpisodStage = nNext;
		}
	}

	/// <summary>
	/// The result's next stage: the stage after the one played, whose window the map opens.
	/// </summary>
	public void SetShowNextEpisodStage()
	{
		m_nShowNextEpisodStage = GetNextMainPathStage(m_nCurrentPlayEpisodStage);
	}

	public void ResetShowNextStage()			{ m_nShowNextEpisodStage = 0; }
	public bool IsPossibleShowNextStage()		{ return m_nShowNextEpisodStage > 0; }

	/// <summary>
	/// Opens the stage window of the stage set by SetShowNextStage on the career map; false when
	/// there is none to show.
	/// </summary>
	public bool ShowNextStage()
	{
		ZpCareerMode_StageInfo stageInfo;
		if(!IsPossibleShowNextStage() || GetSetCareerMode == null || GetSetCareerMode.m_WorldMng == null
		   || !GetSetCareerMode.m_WorldMng.GetStageInfoFromEpisodStageNumber(m_nShowNextEpisodStage, out stageInfo))
			return false;

		ResetShowNextStage();
		// The map's moves that lead here are over: the stage button takes the selection (as the
		// favour stage's window is opened after its effect).
		GetSetCareerMode.m_bPlayStageAnimation = false;
		GetSetCareerMode.SendMessage("PressButton_ShowStageWindow", stageInfo.m_StageBtn.gameObject);
		return true;
	}
#endregion

#region Notices
	public static void SetCareerNewEpisodNoti(int _nEpisod)		{ ms_nNewEpisodNoti = _nEpisod; }
	public static int GetCareerNewEpisod()						{ return ms_nNewEpisodNoti; }
	public static bool IsExistCareerNewEpisodNoti()				{ return ms_nNewEpisodNoti > 0; }
	public static void SetCareerFavorRequestExistNoti(bool _bExist)	{ ms_bFavorRequestExistNoti = _bExist; }
	public static bool IsCareerFavorRequestExistNoti()			{ return ms_bFavorRequestExistNoti; }
#endregion

#region Conditions
	/// <summary>
	/// Builds the counters of the current stage's conditions for a new race.
	/// </summary>
	public void ResetCareerCondition()
	{
		m_dicCondition.Clear();
		m_GrandPrixData.Reset();
		m_bFailedAllCondition = false;
		IsConditionMinimumDescSetCompleted = false;
		if(m_CurrentPlayCareerInfo == null)
			return;

		foreach(CareerStageCondition condition in m_CurrentPlayCareerInfo.conditionList)
		{
			cCareerConditionData data = new cCareerConditionData(condition);
			data.fLastCheckTime = 0f;
			m_dicCondition[condition.conditionType] = data;
		}
		// The race's touch screen shows the first condition's text, which the count waits for.
		ZpEventListener.Broadcast("UpdateCareerModeConditionMinimumDescBeforRaceStart");
	}

	public bool IsContainCondition(ConditionType _eType)
	{
		return m_dicCondition.ContainsKey(_eType);
	}

	public cCareerConditionData GetConditionData(ConditionType _eType)
	{
		cCareerConditionData data;
		m_dicCondition.TryGetValue(_eType, out data);
		return data;
	}

	/// <summary>
	/// The seconds between two eliminations of a timed sudden death stage.
	/// </summary>
	public float GetConditionCheckTime()
	{
		cCareerConditionData data = GetConditionData(ConditionType.TIME_LIMITED_SUDDENDEATH);
		return (data != null && data.listValue.Count > 0) ? data.listValue[0] : 0f;
	}

	/// <summary>
	/// Feeds one race event to the condition of that type, if the stage has it. Counted conditions
	/// add one for each event (a false value counts nothing); RANK, TUTORIAL, TIME_LIMITED and
	/// REMAIN_RANK_IN_SECOND take the rank or record in _value; the sudden death conditions take the
	/// number of vehicles left and drop the last one when their time or lap comes.
	/// </summary>
	public void UpdateConditionData(ConditionType _eType, object _value = null, bool _bRaceEnd = false)
	{
		cCareerConditionData data = GetConditionData(_eType);
		if(data == null || m_bFailedAllCondition)
			return;

		switch(_eType)
		{
		case ConditionType.RANK:
		case ConditionType.TUTORIAL:
			data.fCurrent = System.Convert.ToSingle(_value);
			for(int i = 0; i < data.listValue.Count; ++i)
				data.arrayCompleted[i] = data.fCurrent > 0f && data.fCurrent <= data.listValue[i];
			break;

		case ConditionType.TIME_LIMITED:
			data.fCurrent = System.Convert.ToSingle(_value);
			for(int i = 0; i < data.listValue.Count; ++i)
				data.arrayCompleted[i] = data.fCurrent > 0f && data.fCurrent <= data.listValue[i];
			break;

		case ConditionType.REMAIN_RANK_IN_SECOND:
			UpdateRemainRankCondition(data, System.Convert.ToInt32(_value));
			break;

		case ConditionType.TIME_LIMITED_SUDDENDEATH:
		case ConditionType.LAPCOUNT_LIMITED_SUDDENDEATH:
			UpdateSuddenDeathCondition(data, System.Convert.ToInt32(_value), _bRaceEnd);
			break;

		case ConditionType.GRAND_PRIX:
			break;

		default:
			if(_value is bool && (bool)_value == false)
				break;
			data.fCurrent += 1f;
			bool bCompletedBefore = GetStarRankCountByCompletedList(data.arrayCompleted) > 0;
			for(int i = 0; i < data.listValue.Count; ++i)
				data.arrayCompleted[i] = data.fCurrent >= data.listValue[i];
			// The race's mission list marks a condition when its first value is reached.
			if(!bCompletedBefore && GetStarRankCountByCompletedList(data.arrayCompleted) > 0)
				ZpEventListener.Broadcast("UpdateCareerModeMissionList", _eType, true);
			break;
		}
	}

	/// <summary>
	/// Holding rank listValue[0] or better clears the condition after listValue[1] seconds in a row
	/// (or at once with one value).
	/// </summary>
	void UpdateRemainRankCondition(cCareerConditionData _data, int _nRank)
	{
		float fTime = ZpGameGlobals.m_ScriptGM ? ZpGameGlobals.m_ScriptGM.GetRaceTime() : 0f;
		if(_data.listValue.Count == 0 || _nRank > _data.listValue[0])
		{
			_data.fLastCheckTime = fTime;
			return;
		}
		float fHold = _data.listValue.Count > 1 ? _data.listValue[1] : 0f;
		if(fTime - _data.fLastCheckTime >= fHold)
		{
			for(int i = 0; i < _data.arrayCompleted.Length; ++i)
				_data.arrayCompleted[i] = true;
		}
	}

	/// <summary>
	/// Timed: every GetConditionCheckTime seconds of race time the last vehicle drops out. By lap:
	/// each call with _bCheck (the leader starts a lap) drops the last vehicle. When the local
	/// vehicle is the last, the condition fails; when it is the only one left, it is cleared.
	/// </summary>
	void UpdateSuddenDeathCondition(cCareerConditionData _data, int _nVehicleCount, bool _bCheck)
	{
		if(_nVehicleCount <= 1)
		{
			for(int i = 0; i < _data.arrayCompleted.Length; ++i)
				_data.arrayCompleted[i] = true;
			return;
		}

		if(_data.eType == ConditionType.TIME_LIMITED_SUDDENDEATH)
		{
			float fTime = ZpGameGlobals.m_ScriptGM ? ZpGameGlobals.m_ScriptGM.GetRaceTime() : 0f;
			float fCheck = GetConditionCheckTime();
			if(fCheck <= 0f || fTime - _data.fLastCheckTime < fCheck)
				return;
			_data.fLastCheckTime = fTime;
		}
		else if(!_bCheck)
		{
			return;
		}

		ZpGameMaster gm = ZpGameGlobals.m_ScriptGM;
		if(gm == null)
			return;

		ArrayList rankList;
		gm.TakeCurrentRankList(out rankList);
		ZpVehicleBase last = rankList.Count > 0 ? rankList[rankList.Count - 1] as ZpVehicleBase : null;
		if(last != null && last.IsVehicleLocal())
			ZpEventListener.Broadcast("TimeLimitedSuddenDeathConditionFailed");
		else
			ZpEventListener.Broadcast("RemoveLastRankAI");
	}

	int GetConditionRank()
	{
		cCareerConditionData data = GetConditionData(ConditionType.RANK);
		return data != null ? (int)data.fCurrent : 0;
	}

	public void SetFailedAllCondition()
	{
		foreach(cCareerConditionData data in m_dicCondition.Values)
		{
			for(int i = 0; i < data.arrayCompleted.Length; ++i)
				data.arrayCompleted[i] = false;
			ZpEventListener.Broadcast("UpdateCareerModeMissionList", data.eType, false);
		}
		m_bFailedAllCondition = true;
	}

	/// <summary>
	/// One flag per condition value of the current stage, in the stage's condition order; all
	/// false with _bFailed.
	/// </summary>
	public bool[] GetCurrentCareerResultCompletedList(bool _bFailed)
	{
		List<bool> list = new List<bool>();
		if(m_CurrentPlayCareerInfo != null)
		{
			foreach(CareerStageCondition condition in m_CurrentPlayCareerInfo.conditionList)
			{
				cCareerConditionData data = GetConditionData(condition.conditionType);
				for(int i = 0; i < condition.conditionValue.Count; ++i)
					list.Add(!_bFailed && data != null && data.arrayCompleted[i]);
			}
		}
		return list.ToArray();
	}

	/// <summary>
	/// The condition type of every cleared condition value of the current race, and the rank.
	/// </summary>
	public ConditionType[] GetCurrentCareerResultRankAndCompletedCondition(out int _nRank)
	{
		_nRank = GetConditionRank();
		return GetCurrentCareerResultRankAndCompletedCondition();
	}

	public ConditionType[] GetCurrentCareerResultRankAndCompletedCondition()
	{
		List<ConditionType> list = new List<ConditionType>();
		foreach(cCareerConditionData data in m_dicCondition.Values)
		{
			foreach(bool bCompleted in data.arrayCompleted)
			{
				if(bCompleted)
					list.Add(data.eType);
			}
		}
		return list.ToArray();
	}

	/// <summary>
	/// The value a condition's text shows: its first (easiest) value.
	/// </summary>
	public int GetConditionValueForUseDesc(CareerStageCondition _condition)
	{
		return (_condition != null && _condition.conditionValue.Count > 0) ? _condition.conditionValue[0] : 0;
	}

	/// <summary>
	/// The condition text with its value in place of {0}; the minimum text when _bMinimum.
	/// </summary>
	public static string GetConditionDesc(ConditionType _eType, int _nValue, bool _bMinimum)
	{
		ZpCSVCareer careerInfo = instance.GetCareerInfo;
		string strKey = _bMinimum ? careerInfo.GetConditionMinimumDesc(_eType) : careerInfo.GetConditionDesc(_eType);
		return string.Format(ZpGlobalText.Instance.GetString(strKey), _nValue);
	}

	/// <summary>
	/// The text of a condition of the current stage with its first value.
	/// </summary>
	public string GetConditionResultDesc(ConditionType _eType, bool _bMinimum = false)
	{
		cCareerConditionData data = GetConditionData(_eType);
		int nValue = (data != null && data.listValue.Count > 0) ? data.listValue[0] : 0;
		return GetConditionDesc(_eType, nValue, _bMinimum);
	}

	/// <summary>
	/// Waits for the global text, then marks the minimum condition texts as ready for the race
	/// start.
	/// </summary>
	public IEnumerator CoroutineUpdateConditionMinimumDescBeforRaceStart()
	{
		IsConditionMinimumDescSetCompleted = false;
		yield return null;
		if(m_CurrentPlayCareerInfo != null && m_CurrentPlayCareerInfo.conditionList.Count > 0)
			ZpEventListener.Broadcast("EVENT_UI_CAREER_CONDITIONINFO", GetConditionResultDesc(m_CurrentPlayCareerInfo.conditionList[0].conditionType, true), true);
		IsConditionMinimumDescSetCompleted = true;
	}
#endregion

#region Guides
	List<ConditionType> GetContainConditionList(params ConditionType[] _arrayType)
	{
		List<ConditionType> list = new List<ConditionType>();
		foreach(ConditionType eType in _arrayType)
		{
			if(IsContainCondition(eType))
				list.Add(eType);
		}
		return list;
	}

	public List<ConditionType> GetCareerConditionTypeList_Drift()
	{
		return GetContainConditionList(ConditionType.DRIFTBOOST_COUNT, ConditionType.FIRST_DRIFTBOOST_COUNT, ConditionType.SECOND_DRIFTBOOST_COUNT, ConditionType.THIRD_DRIFTBOOST_COUNT);
	}

	public List<ConditionType> GetCareerConditionTypeList_NitroBooster()
	{
		return GetContainConditionList(ConditionType.NITRO_ITEM_USE_COUNT, ConditionType.FIRST_NITRO_USE_COUNT, ConditionType.SECOND_NITRO_USE_COUNT, ConditionType.THIRD_NITRO_USE_COUNT);
	}

	public List<ConditionType> GetCareerConditionTypeList_ItemUse()
	{
		return GetContainConditionList(ConditionType.ITEM_USE_COUNT, ConditionType.MISSILE_ITEM_USE_COUNT, ConditionType.HAMMER_ITEM_USE_COUNT, ConditionType.ICEBALL_ITEM_USE_COUNT,
		                               ConditionType.TURTLE_ITEM_USE_COUNT, ConditionType.BANANA_ITEM_USE_COUNT, ConditionType.THUNDER_ITEM_USE_COUNT, ConditionType.WARP_ITEM_USE_COUNT,
		                               ConditionType.GUARD_ITEM_USE_COUNT);
	}

	public List<ConditionType> GetCareerConditionTypeList_StartBoost()			{ return GetContainConditionList(ConditionType.START_BOOST_USE_COUNT); }
	public List<ConditionType> GetCareerConditionTypeList_ControlDirection()	{ return GetContainConditionList(ConditionType.CONTROL_DIRECTION_COUNT); }
	public List<ConditionType> GetCareerConditionTypeList_GrandPrix()			{ return GetContainConditionList(ConditionType.GRAND_PRIX); }

	public List<ConditionType> GetCareerConditionTypeList_SuddenDeath()
	{
		return GetContainConditionList(ConditionType.TIME_LIMITED_SUDDENDEATH, ConditionType.LAPCOUNT_LIMITED_SUDDENDEATH);
	}

	/// <summary>
	/// The conditions of the current stage that have a guide text.
	/// </summary>
	public List<ConditionType> GetShowAbleUIGuideConditionType()
	{
		List<ConditionType> list = new List<ConditionType>();
		foreach(ConditionType eType in m_CareerInfo.GetShowAbleUIGuideConditionType())
		{
			if(IsContainCondition(eType))
				list.Add(eType);
		}
		return list;
	}

	public bool IsShowAbleGuideInPlayRace(ConditionType _eType)
	{
		return IsContainCondition(_eType) && m_CareerInfo.IsUseGuide(_eType) && m_CurrentPlayCareerInfo != null && m_CurrentPlayCareerInfo.IsShowAbleGuide();
	}

	/// <summary>
	/// The screen objects that a condition's guide points at (a button, a gauge).
	/// </summary>
	public void AddCareerModeConditionTarget(ConditionType _eType, params GameObject[] _arrayTarget)
	{
		List<GameObject> list;
		if(!m_dicConditionTarget.TryGetValue(_eType, out list))
		{
			list = new List<GameObject>();
			m_dicConditionTarget.Add(_eType, list);
		}
		foreach(GameObject objTarget in _arrayTarget)
		{
			if(!list.Contains(objTarget))
				list.Add(objTarget);
		}
	}

	/// <summary>
	/// Groups the given conditions by the target their guide points at. With _bShowAble only the
	/// conditions that may show a guide in this race; with _bAll also those without a target.
	/// </summary>
	public Dictionary<GameObject, List<ConditionType>> GetCareerModeConditionGuideInfo(List<ConditionType> _listType, bool _bShowAble, bool _bAll)
	{
		Dictionary<GameObject, List<ConditionType>> dic = new Dictionary<GameObject, List<ConditionType>>();
		foreach(ConditionType eType in _listType)
		{
			if(_bShowAble && !IsShowAbleGuideInPlayRace(eType))
				continue;

			List<GameObject> listTarget;
			if(!m_dicConditionTarget.TryGetValue(eType, out listTarget))
				continue;

			foreach(GameObject objTarget in listTarget)
			{
				if(objTarget == null)
					continue;
				List<ConditionType> list;
				if(!dic.TryGetValue(objTarget, out list))
				{
					list = new List<ConditionType>();
					dic.Add(objTarget, list);
				}
				list.Add(eType);
			}
		}
		return dic;
	}

	/// <summary>
	/// Creates a condition guide beside each target, under the given camera.
	/// </summary>
	public void InstantiateCareerModeConditionGuide(Camera _cam, Dictionary<GameObject, List<ConditionType>> _dicGuide)
	{
		foreach(KeyValuePair<GameObject, List<ConditionType>> pair in _dicGuide)
		{
			GameObject objGuide = zpPrefabLoadUtil.PrefabLoad(_cam != null ? _cam.gameObject : null, zpPrefabLoadUtil.kPathPrefabs + CONDITION_GUIDE_PREFAB);
			ZpCareerMode_ConditionGuide guide = objGuide != null ? objGuide.GetComponent<ZpCareerMode_ConditionGuide>() : null;
			if(guide == null)
				continue;

			string strText = pair.Value.Count > 0 ? ZpGlobalText.Instance.GetString(m_CareerInfo.GetGuideText(pair.Value[0])) : string.Empty;
			guide.InitializeConditionGuide(pair.Value, pair.Key, strText);
			m_listConditionGuide.Add(guide);
		}
	}

	/// <summary>
	/// Shows or hides the guides of the given conditions, and returns them.
	/// </summary>
	public List<ZpCareerMode_ConditionGuide> ShowCareerModeConditionGuide(bool _bShow, List<ConditionType> _listType)
	{
		List<ZpCareerMode_ConditionGuide> list = new List<ZpCareerMode_ConditionGuide>();
		m_listConditionGuide.RemoveAll(guide => guide == null);
		foreach(ZpCareerMode_ConditionGuide guide in m_listConditionGuide)
		{
			foreach(ConditionType eType in _listType)
			{
				if(guide.IsSame(eType))
				{
					guide.ShowPopupAnimation(_bShow, false);
					list.Add(guide);
					break;
				}
			}
		}
		return list;
	}

	public void RemoveAllConditionGuide()
	{
		foreach(ZpCareerMode_ConditionGuide guide in m_listConditionGuide)
		{
			if(guide != null)
				Destroy(guide.gameObject);
		}
		m_listConditionGuide.Clear();
		m_dicConditionTarget.Clear();
	}

	/// <summary>
	/// Puts a marker over a track object that a condition of the race is about (a boost zone, an
	/// item box).
	/// </summary>
	public ZpHighLightPointObj LinkHighLightPointObj(ZpHighLightPointObjTarget _target, string _strPrefabName)
	{
		if(_target == null || string.IsNullOrEmpty(_strPrefabName))
			return null;

		GameObject obj = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPrefabs + _strPrefabName);
		ZpHighLightPointObj highLight = obj != null ? obj.GetComponent<ZpHighLightPointObj>() : null;
		if(highLight == null)
			return null;

		highLight.Target = _target.transform;
		m_listHighLightPointObj.Add(highLight);
		return highLight;
	}

	public void HideAllHighLightPointObj()
	{
		foreach(ZpHighLightPointObj highLight in m_listHighLightPointObj)
		{
			if(highLight != null)
				highLight.VisibleAnimation(false, false);
		}
	}

	public void RemoveAllHighLightPointObj()
	{
		foreach(ZpHighLightPointObj highLight in m_listHighLightPointObj)
		{
			if(highLight != null)
				Destroy(highLight.gameObject);
		}
		m_listHighLightPointObj.Clear();
	}
#endregion
}

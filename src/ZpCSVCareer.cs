/*
 * Builds the career mode data from seven CSV tables and answers stage, condition, track and
 * open-condition queries. LoadLocal reads the tables in a fixed order and stops at the first table
 * whose parser fails, without setting m_bLoadComplete. Tracks load first because registerCareer
 * resolves each stage's track cell through m_Track. The condition value, AI and drop tables only
 * attach data to stages already in m and skip rows for unknown stages. CareerTrack keeps a play
 * cursor over a stage's track IDs and game modes, and CareerStageInfo holds each stage's
 * conditions and its drop list sorted in a fixed item order.
 */
using System.Collections.Generic;

public class CareerStageCondition
{
	public ConditionType conditionType;		//! 조건
	/// <summary>
	/// Holds one entry per table row of this condition type for the stage, in row order.
	/// </summary>
	public List<int> conditionValue;		//! 조건별 기준값
	public CareerStageCondition()
	{
		conditionValue = new List<int>();
	}

	public CareerStageCondition(ConditionType _conditionType)
	{
		conditionValue = new List<int>();
		conditionType = _conditionType;
	}
}

public class CareerConditionInfo {
	public ConditionType conditionType;		//! 조건
	public ConditionDataType conditionDataType;//! 데이터타입
	public string desc;						//! 단계별 달성 수치 없을 시 반환하는 조건 텍스트
	public string descMinimum;				//! 단계별 달성 수치 있을시 반환하는 최소 조건 텍스트
	public string guideText;				//! UI 가이드 텍스트
	public bool isUseGuide;					//! UI 가이드 사용 여부

	public CareerConditionInfo(){}
};

public class CareerTrack
{
	public string resourceName;
	public string trackName;
	public int[] trackID;
	public CareerGameMode[] gameMode;
	/// <summary>
	/// Cursor into trackID and gameMode; -1 means not yet set, and the getters move it to 0 on
	/// first use.
	/// </summary>
	int currentPlayTrackIndex;

	public CareerTrack(int nTrack = 0)
	{
		resourceName = string.Empty;
		trackName = string.Empty;
		trackID = null;
		gameMode = null;
		currentPlayTrackIndex = -1;
	}

	/// <summary>
	/// Reads trackID at the given index, or at the cursor when the index is -1; an out-of-range
	/// index or a null array gives 0.
	/// </summary>
	public int GetTrackID(int _nIndex = -1)
	{
		if(currentPlayTrackIndex < 0)
		{
			ResetTrackIndex();
		}
		
		if(_nIndex == -1){	_nIndex = currentPlayTrackIndex;	}

		if(trackID != null && _nIndex < trackID.Length)
		{
			return trackID[_nIndex];
		}
		return 0;
	}

	public int GetNextTrackID()
	{
		// Wraps the cursor to 0 once it has reached the array length, then advances it by one
		// before reading, so from cursor 0 this returns trackID[1].
		currentPlayTrackIndex = currentPlayTrackIndex >= trackID.Length? 0 : currentPlayTrackIndex;
		return GetTrackID(++currentPlayTrackIndex);
	}

	public int GetCurrentTrackIndex()
	{
		return currentPlayTrackIndex;
	}

	public void SetCurrentTrackIndex(int index)
	{
		// The upper bound is the length itself, so the cursor may sit one past the last track.
		currentPlayTrackIndex = UnityEngine.Mathf.Clamp(index, 0, trackID.Length);
	}

	public void ResetTrackIndex()
	{
		SetCurrentTrackIndex(0);
	}

	public int GetTrackLength()
	{
		return trackID.Length;
	}

	public void SetGameMode(int _nGameMode)
	{
		// Splits the number into its decimal digits, most significant first, one mode per digit.
		// With more than one digit each mode is shifted by 10, so 123 gives 11, 12, 13, while a
		// single 5 gives mode 5.
		bool bOver3DigitNumber = _nGameMode.ToString().Length > 1;

		gameMode = new CareerGameMode[_nGameMode.ToString().Length];
		for(int nIndex = 0; nIndex < gameMode.Length; nIndex++)
		{
			int nTemp = (int)System.Math.Pow(10, gameMode.Length - nIndex - 1);
			gameMode[nIndex] = (CareerGameMode)(_nGameMode/nTemp);
			_nGameMode %= nTemp;
			if(bOver3DigitNumber){	gameMode[nIndex] += 10;	}
		}
	}

	/// <summary>
	/// Falls back to CareerGameMode.ITEM when no modes are set or the index is past the end.
	/// </summary>
	public CareerGameMode GetGameMode(int _nIndex = -1)
	{
		if(currentPlayTrackIndex == -1){	currentPlayTrackIndex = 0;	}
		if(_nIndex == -1){	_nIndex = currentPlayTrackIndex;	}

		if(gameMode != null && _nIndex < gameMode.Length)
		{
			return gameMode[_nIndex];
		}
		return CareerGameMode.ITEM;
	}

	public CareerGameMode GetNextGameMode()
	{
		// Unlike GetNextTrackID, this does not advance the cursor; it only wraps it and reads the
		// mode there.
		currentPlayTrackIndex = currentPlayTrackIndex >= trackID.Length? 0 : currentPlayTrackIndex;
		return GetGameMode(currentPlayTrackIndex);
	}

	public bool IsGameMode(CareerGameMode _gameMode)
	{
		// Any out-of-range cursor, including -1, is treated as 0; gameMode must already be set.
		currentPlayTrackIndex = (currentPlayTrackIndex >= trackID.Length || currentPlayTrackIndex < 0)? 0 : currentPlayTrackIndex;
		return gameMode[currentPlayTrackIndex] == _gameMode;
	}
}

public struct tagCareerAI
{
	public int index;
	public int[] aiID;

	/// <summary>
	/// Takes the first AI ID as the boss; returns 0 when the list is null or empty.
	/// </summary>
	public int GetBossCharacterID()
	{
		int bossAI = 0; 
		if( aiID != null &&  aiID.Length > 0)
		{
			bossAI = aiID[0];
		}
		return bossAI;
	}
}

public class CareerStageInfo {
	public int			stageIndex;			//! 에피소드, 스테이지 인덱스
	public StageType	stageType;			//! 스테이지 타입
	public List<CareerStageCondition> conditionList;//! 해당 스테이지 진행 조건-최소 1가지 이상
	public CareerTrack	track;				//! 알파벳 번호에 해당된 트랙ID
	public tagCareerAI	ai;					//! AI ID	
	public int			reqClass;			//! 필요 클래스
	public int			myRank;				//! 자신의 예상 순위
	public int			reqEnergy;			//! 해당 스테이지 진행에 필요한 에너지
	public int			guideShowCount;
	public int			guideShowMaxCount;
	public ItemUIInfo 	rewardItem;			//! 보상 아이템
	public List<ItemUIInfo>	dropItemList;		//! 드롭 아이템 리스트
	public List<int>		puzzleFlagList;		//! 퍼즐 지급 리스트

	/// <summary>
	/// Display order for drop items: GOODS items go last, then higher item class first, then higher
	/// rare flag first, then recipes before non-recipes. Ties compare equal, so List.Sort may
	/// reorder them.
	/// </summary>
	private static System.Comparison<ItemUIInfo> oc_SortConditionKind = delegate(ItemUIInfo _lItem, ItemUIInfo _rItem) 
	{
		int nLItemID = _lItem.itemID, nRItemID = _rItem.itemID;

		if(ZpItemUtil.GetItemType(nLItemID) == ItemType.GOODS)	return ZpItemUtil.GetItemType(nRItemID) == ItemType.GOODS ? 0 : 1;
		if(ZpItemUtil.GetItemType(nRItemID) == ItemType.GOODS)	return-1;

		int nLClass = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(nLItemID, KEY_ITEMDB.i_Class);
		int nRClass = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(nRItemID, KEY_ITEMDB.i_Class);
		if(nLClass > nRClass)	return -1;
		if(nLClass < nRClass)	return 1;

		int nLRare = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(nLItemID, KEY_ITEMDB.i_RareFlag);
		int nRRare = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(nRItemID, KEY_ITEMDB.i_RareFlag);
		if(nLRare > nRRare)	return -1;
		if(nLRare < nRRare)	return 1;
		
		bool bLItemRecipe = ZpItemUtil.IsRecipe(nLItemID);
		bool bRItemRecipe = ZpItemUtil.IsRecipe(nRItemID);
		if(bLItemRecipe && !bRItemRecipe)	return -1;
		if(!bLItemRecipe && bRItemRecipe)	return 1;

		return 0;
	};

	public CareerStageInfo() {
		conditionList = new List<CareerStageCondition>();
		dropItemList = new List<ItemUIInfo>();
		puzzleFlagList = new List<int>();
	}

	public int setEpisodStage {
		set { stageIndex = value; }
	}

	/// <summary>
	/// Table values 0 to 4 map to stage types; any other value falls back to NORMAL.
	/// </summary>
	public int setStageType {
		set {
			switch(value) {
			case 0:	stageType = StageType.NORMAL;  break;
			case 1:	stageType = StageType.BOSS;    break;
			case 2:	stageType = StageType.FAVOR;   break;
			case 3:	stageType = StageType.HIDDEN;  break;
			case 4: stageType = StageType.DAILY_LIMITED;  break;
			default: stageType = StageType.NORMAL;  break;
			}
		}
	}

	public int getEpisod() {
		return ZpCareerManager.GetEpisodWithIndex(this.stageIndex);
	}
	
	public int getStage() {
		return ZpCareerManager.GetStageWithIndex(this.stageIndex);
	}
	
	/// <summary>
	/// Returns the first condition of the given type, or appends a new empty one and returns it, so
	/// a lookup miss grows conditionList by one.
	/// </summary>
	public CareerStageCondition getConditionFromType(ConditionType _Type)
	{
		if(this.conditionList.Count > 0)
		{
			for(int index = 0; index < this.conditionList.Count; index++) 
			{
				// 해당 타입이 있을시 리턴
				if(this.conditionList[index].conditionType == _Type)
				{
					return this.conditionList[index];
				}
				// 해당 타입이 없을시 새로 추가하여 리턴
				if(index + 1 == this.conditionList.Count)
				{
					this.conditionList.Add(new CareerStageCondition(_Type));
					return this.conditionList[this.conditionList.Count-1];
				}
			}
		}
		else
		{
			this.conditionList.Add(new CareerStageCondition(_Type));
			return this.conditionList[this.conditionList.Count-1];
		}
		return null;
	}

	public void SortDropItemList()
	{
		if(dropItemList.Count > 0)
		{
			dropItemList.Sort(oc_SortConditionKind);
		}
	}
	/// <summary>
	/// After SortDropItemList this is the first item in display order; 0 when the stage drops
	/// nothing.
	/// </summary>
	public int GetRepresentativeItemID()
	{
		if(dropItemList.Count > 0)
		{
			return dropItemList[0].itemID;
		}
		return 0;
	}

	public bool IsUseGuide()
	{
		return guideShowMaxCount > 0;
	}

	/// <summary>
	/// True while the guide has been shown fewer times than its maximum; a maximum of 0 turns the
	/// guide off.
	/// </summary>
	public bool IsShowAbleGuide()
	{
		return IsUseGuide() && guideShowCount < guideShowMaxCount;
	}
};

public class ZpCSVCareer : ZpCSVLoadBase<Dictionary<int/*Key*/, CareerStageInfo>>
{
	/// <summary>
	/// Counted while loading cs_Career each time the episode changes between consecutive rows; rows
	/// in episodes 1, 1, 2, 3, 3 give 3.
	/// </summary>
	int m_nEpisodCount;	//! 전체 에피소드 수

	Dictionary<int /*에피소드*/, CareerTrack> m_Track;						//! 에피소드에 의한 트랙이름, 번호, 모드
	Dictionary<int /*에피소드*/, tagCareerEpisodOpenCondion> m_EpisodOpenCondition; //! 커리어 에피소드 오픈 조건 데이터
	Dictionary<ConditionType, CareerConditionInfo> m_ConditionInfo;			//! Condition별 SuccessController 기본 데이터 => 타입, 데이터타입, 단계별달성치인덱스, 기본텍스트, 최소치_텍스트

	public ZpCSVCareer(){}

#region // Stage
	/// <summary>
	/// A stage is added once for every matching drop entry, so it can appear more than once.
	/// </summary>
	public List<int> GetStageIndexListForItemID(int _nItemID)
	{
		List<int> listStageIndex = new List<int>();
		foreach(CareerStageInfo info in m.Values)
		{
			foreach(ItemUIInfo item in info.dropItemList)
			{
				if(_nItemID == item.itemID)
					listStageIndex.Add(info.stageIndex);
			}
		}
		return listStageIndex;
	}

	public int GetEpisodTotalCount()
	{
		return m_nEpisodCount;
	}

	/// <summary>
	/// Sums the values of all conditions rather than counting conditions: two conditions holding 3
	/// and 1 values give 4. Unknown stages give 0.
	/// </summary>
	public int GetConditionListCount(int _nEpisodStage)
	{
		int _nResult = 0;
		CareerStageInfo stageInfo;
		if(TryGetCareerInfo(_nEpisodStage, out stageInfo))
		{
			for(int i = 0; i < stageInfo.conditionList.Count; i++)
			{
				_nResult += stageInfo.conditionList[i].conditionValue.Count;
			}
		}
		return _nResult;
	}

	public bool TryGetCareerInfo(int _nEpisodStage, out CareerStageInfo _stageInfo)
	{
		return m.TryGetValue(_nEpisodStage, out _stageInfo);
	}

	public int GetStageRepresentativeItemID(int _nEpisodStage)
	{
		CareerStageInfo stageInfo;
		if(m.TryGetValue(_nEpisodStage, out stageInfo))
		{
			return stageInfo.GetRepresentativeItemID();
		}
		return 0;
	}
#endregion

#region // Condition
	public string GetConditionDesc(ConditionType _type)
	{
		CareerConditionInfo info;
		if(m_ConditionInfo.TryGetValue(_type, out info))
		{
			return info.desc;
		}

		return string.Empty;
	}

	public string GetConditionMinimumDesc(ConditionType _type)
	{
		CareerConditionInfo info;
		if(m_ConditionInfo.TryGetValue(_type, out info))
		{
			return info.descMinimum;
		}

		return string.Empty;
	}

	public ConditionDataType GetConditionDataType(ConditionType _type)
	{
		CareerConditionInfo info;
		if(m_ConditionInfo.TryGetValue(_type, out info))
		{
			return info.conditionDataType;
		}

		// END marks an unknown condition type.
		return ConditionDataType.END;
	}

	public bool IsUseGuide(ConditionType _type)
	{
		CareerConditionInfo info;
		if(m_ConditionInfo.TryGetValue(_type, out info))
		{
			return info.isUseGuide;
		}

		return false;
	}

	public string GetGuideText(ConditionType _type)
	{
		CareerConditionInfo info;
		if(m_ConditionInfo.TryGetValue(_type, out info))
		{
			return info.guideText;
		}

		return string.Empty;
	}

	/// <summary>
	/// Keeps the types flagged for the guide whose guide text is non-empty, in dictionary
	/// enumeration order.
	/// </summary>
	public List<ConditionType> GetShowAbleUIGuideConditionType()
	{
		List<ConditionType> listShowAbleConditionType = new List<ConditionType>();
		foreach(KeyValuePair<ConditionType, CareerConditionInfo> data in m_ConditionInfo)
		{
			if(data.Value.isUseGuide)
			{
				if(!string.IsNullOrEmpty(data.Value.guideText) || data.Value.guideText.Length > 1)
				{
					listShowAbleConditionType.Add(data.Key);
				}
			}
		}

		return listShowAbleConditionType;
	}
#endregion

#region // Track
	/// <summary>
	/// The track cell lists 1-based positions into the episode's track list as decimal digits. With
	/// tracks [A, B, C], a cell of 31 gives [C, A]. In the multi-digit branch, every digit must be
	/// between 1 and the track count.
	/// </summary>
	private int[] GetTrackID(int _nEpisod, int _nTrackIndex)
	{
		CareerTrack track;
		if(m_Track.TryGetValue(_nEpisod, out track))
		{
			
			int[] nTrackID = new int[_nTrackIndex.ToString().Length];			
			
			if(nTrackID.Length > 1)
			{
				for(int nIndex = 0; nIndex < nTrackID.Length; nIndex++)
				{
					int nTemp = (int)System.Math.Pow(10, nTrackID.Length - nIndex - 1);
					int nTemp2 = _nTrackIndex / nTemp -1;
					_nTrackIndex %= nTemp;
					nTrackID[nIndex] = track.trackID[nTemp2];
				}
				return nTrackID;
			}
			
			// A single digit is clamped: 0 reads the first track, and a digit past the end reads
			// the last.
			_nTrackIndex = UnityEngine.Mathf.Clamp(_nTrackIndex = _nTrackIndex -1, 0, track.trackID.Length-1);

			return new int[]{track.trackID[_nTrackIndex]};
		}
		// An unknown episode gives a single track ID of 0.
		return new int[1];
	}

	public string GetGrandPrixTrackIconName(int _nEpisod)
	{
		CareerTrack track;
		if(m_Track.TryGetValue(_nEpisod, out track))
		{
			return track.resourceName;
		}
		return string.Empty;
	}

	public string GetGrandPrixTrackTitle(int _nEpisod)
	{
		CareerTrack track;
		if(m_Track.TryGetValue(_nEpisod, out track))
		{
			return track.trackName;
		}
		return string.Empty;
	}
#endregion

#region // Open Condition
	public tagCareerEpisodOpenCondion GetEpisodOpenCondition(int _nEpisod)
	{
		if(m_EpisodOpenCondition.ContainsKey(_nEpisod))
		{
			return m_EpisodOpenCondition[_nEpisod];
		}
		// Unknown episodes get a default-initialised condition.
		return new tagCareerEpisodOpenCondion();
	}
#endregion

#region // Load
	/// <summary>
	/// When a table fails, m_bLoadComplete stays false and the next call starts again from the
	/// first table. The episode count is reset first because registerCareer increments it.
	/// </summary>
	protected override void LoadLocal ()
	{
		if(m_bLoadComplete)
			return;

		//--- 전체 에피소드 개수 초기화
		m_nEpisodCount = 0;

		//--- Track Load
		UnityEngine.TextAsset textAsset = ZpLocalResource.GetCSVTextAsset("c_CareerTrack");
		if(!registerTrack("c_CareerTrack", textAsset.text))
			return;
	
		//--- Career Load
		textAsset = ZpLocalResource.GetCSVTextAsset("cs_Career");
		if(!registerCareer("cs_Career", textAsset.text))
			return;

		//--- Condition Load
		textAsset = ZpLocalResource.GetCSVTextAsset("c_CareerCondition");
		if(!registerConditionInfo("c_CareerCondition", textAsset.text))
			return;

		//--- Condition Value Load
		textAsset = ZpLocalResource.GetCSVTextAsset("cs_CareerStageConditionValue");
		if(!registerConditionValue("cs_CareerStageConditionValue", textAsset.text))
			return;

		//--- AI Load
		textAsset = ZpLocalResource.GetCSVTextAsset("c_CareerAI");
		if(!this.registerAI("c_CareerAI", textAsset.text))
			return;

		//--- Open Condition Load
		textAsset = ZpLocalResource.GetCSVTextAsset("cs_CareerOpenCondition");
		if(!this.registerEpisodOpenCondition("cs_CareerOpenCondition", textAsset.text))
			return;

		//--- Drop Item Load
		textAsset = ZpLocalResource.GetCSVTextAsset("cs_CareerDropReward");
		if(!this.registerDropItem("cs_CareerDropReward", textAsset.text))
			return;

		m_bLoadComplete = true;	
	}

	private bool registerTrack(string _strFileName, string _strData)
	{
		ZpCSVParser CSVParser = LoadFileRowCol(_strFileName, _strData);
		if(CSVParser == null) {
			return false;
		}

		m_Track = new Dictionary<int, CareerTrack>();
		CareerTrack data;
		// Each row is episode, track name, resource name, a track count, then that many track IDs.
		for(int i = 1; i < Info_Row; i++) {
			data = new CareerTrack(0);
			int episod = CSVParser.getInt();
			data.trackName = CSVParser.getString();
			data.resourceName = CSVParser.getString();
			int numTrack = CSVParser.getInt();
			data.trackID = new int[numTrack];

			for(int j = 0; j < numTrack; j++) {
				data.trackID[j] = CSVParser.getInt();
			}
			m_Track.Add(episod, data);
		}
		return true;
	}

	private bool registerCareer(string _strFileName, string _strData)
	{
		ZpCSVParser CSVParser = LoadFileRowCol(_strFileName, _strData);
		if(CSVParser == null) {
			return false;
		}
		
		m = new Dictionary<int, CareerStageInfo>();
		
		int nPrevEpisod = 0;
		for (int i = 1; i < Info_Row; i++) {
			CareerStageInfo data = new CareerStageInfo();
			// Column order is stage index, stage type, game mode digits, required class, track
			// cell, required energy, guide maximum. The mode value is held until the track is
			// built.
			data.stageIndex = CSVParser.getInt();
			data.setStageType = CSVParser.getInt();
			
			int _nGameMode = CSVParser.getInt();
			
			data.reqClass = CSVParser.getInt();

			// The episode must be known before the track cell is read, so that GetTrackID looks up
			// that episode's tracks.
			int nEpisod = ZpCareerManager.GetEpisodWithIndex(data.stageIndex);
			
			CareerTrack track = new CareerTrack(0);
			track.trackID = GetTrackID(nEpisod, CSVParser.getInt());
			track.SetGameMode(_nGameMode);
			data.track = track;
			
			data.reqEnergy = CSVParser.getInt();
			data.guideShowMaxCount = CSVParser.getInt();			
		
			// A repeated stage index throws from Dictionary.Add.
			m.Add(data.stageIndex, data);
			
			if(nPrevEpisod != nEpisod)
			{
				m_nEpisodCount++;
				nPrevEpisod = nEpisod;
			}
		}
		
		return true;
	}

	private bool registerConditionInfo(string _strFileName, string _strData)
	{
		ZpCSVParser CSVParser = LoadFileRowCol(_strFileName, _strData);
		if(CSVParser == null) {
			return false;
		}
		
		m_ConditionInfo = new Dictionary<ConditionType, CareerConditionInfo>();
		
		for (int i = 1; i < Info_Row; i++) {
			CareerConditionInfo data = new CareerConditionInfo();
			data.conditionType = (ConditionType)CSVParser.getInt();
			data.desc = CSVParser.getString();
			data.descMinimum = CSVParser.getString();
			data.conditionDataType = (ConditionDataType)CSVParser.getInt();
			// Any nonzero flag turns the guide on.
			data.isUseGuide = CSVParser.getInt() == 0? false : true;
			string guideTextKey = CSVParser.getString();
			// For types without the flag, guideText stays null, so GetGuideText returns null
			// rather than an empty string for them.
			if(data.isUseGuide)
			{
				data.guideText = guideTextKey;
			}
			m_ConditionInfo.Add(data.conditionType, data);
		}

		return true;
	}

	private bool registerConditionValue(string _strFileName, string _strData)
	{
		ZpCSVParser CSVParser = LoadFileRowCol(_strFileName, _strData);
		if(CSVParser == null) {
			return false;
		}
		
		// Set the condition value.
		Dictionary<int/*ConditionType*/, List<int>/*ConditionValue*/> m_dicDataForValue = new Dictionary<int, List<int>>();
		// The starting key is only the first comparison value; if the first row's stage differs,
		// the first pass flushes an empty group.
		int nStageKey = 101;
		int nPrevStageKey = nStageKey;
		// Runs one step past the last row, reading nothing on that step, so the final stage's
		// group is flushed too.
		for (int i = 1; i <= Info_Row; i++) {
			if(i < Info_Row)
				nStageKey = CSVParser.getInt();
			
			// 이전 Stage가 바뀌는 경우
			if(nPrevStageKey != nStageKey || i == Info_Row)
			{
				CareerStageInfo stageInfo;
				// Rows are stage key, condition type, value, grouped by stage. For example, rows
				// (S,1,5), (S,1,7), (T,2,3) give stage S one type-1 condition with values [5, 7]
				// and stage T one type-2 condition with [3].
				if(TryGetCareerInfo(nPrevStageKey, out stageInfo))
				{
					foreach(int t in m_dicDataForValue.Keys)
					{
						CareerStageCondition cond = new CareerStageCondition();
						cond.conditionType = (ConditionType)t;
						cond.conditionValue = m_dicDataForValue[t];
						
						stageInfo.conditionList.Add(cond);
					}
				}
				
				// Clearing removes only the dictionary's entries. The lists already handed to the
				// conditions stay intact, and the next stage gets new lists.
				m_dicDataForValue.Clear();
				nPrevStageKey = nStageKey;
				if(i == Info_Row)
					break;
			}
			
			// Also reached on a stage change, so the row that started the new stage is still read
			// into the new group.
			int nType = CSVParser.getInt();
			List<int> conditionValue;
			if(m_dicDataForValue.TryGetValue(nType, out conditionValue))
			{
				conditionValue.Add(CSVParser.getInt());
			}
			else
			{
				conditionValue = new List<int>();
				conditionValue.Add(CSVParser.getInt());
				m_dicDataForValue.Add(nType, conditionValue);
			}
		}
		
		return true;
	}

	private bool registerAI(string _strFileName, string _strData)
	{
		ZpCSVParser CSVParser = LoadFileRowCol(_strFileName, _strData);
		if(CSVParser == null) {
			return false;
		}

		for (int i = 1; i < Info_Row; i++) {
			tagCareerAI data;
				data = new tagCareerAI();
				data.index = CSVParser.getInt();
				
				// Rows hold seven AI columns. After the listed IDs the unused columns are read and
				// discarded; a count of 4 skips 3.
				int _Col_AICount = CSVParser.getInt();
			data.aiID = new int[_Col_AICount];
				
			for(int j = 0; j < _Col_AICount; j++)
			{
				data.aiID[j] = CSVParser.getInt();
			}
			
			if(_Col_AICount < 7)
			{
				int _Offset = 7 - _Col_AICount;
					
				for(int j = 0; j < _Offset; j++)
					CSVParser.getInt();
				}
					
				CareerStageInfo careerInfo;
				// Rows for stages not in m are parsed and dropped; a later row for the same stage
				// replaces the earlier AI.
				if(TryGetCareerInfo(data.index, out careerInfo))
				{
					careerInfo.ai = data;
				}
		}
		
		return true;
	}

	private bool registerEpisodOpenCondition(string _strFileName, string _strData)
	{
		ZpCSVParser CSVParser = LoadFileRowCol(_strFileName, _strData);
		if(CSVParser == null) {
			return false;
		}

		m_EpisodOpenCondition = new Dictionary<int, tagCareerEpisodOpenCondion>();
		for (int i = 1; i < Info_Row; i++) {
			tagCareerEpisodOpenCondion data;
			data = new tagCareerEpisodOpenCondion();
			int episod = CSVParser.getInt();
			// The second column is read and discarded.
			CSVParser.getString();
			data.nFavorWaitHour = CSVParser.getInt();
			data.nFavorNeedCount = CSVParser.getInt();
			m_EpisodOpenCondition.Add(episod, data);
		}
		return true;
	}

	private bool registerDropItem(string _strFileName, string _strData)
	{
		ZpCSVParser CSVParser = LoadFileRowCol(_strFileName, _strData);
		if(CSVParser == null) {
			return false;
		}

		int nStage = 0;
		bool	 bExist = false;
		CareerStageInfo careerInfo = null;
		for (int i = 1; i < Info_Row; i++) {

			int nStageIndex = CSVParser.getInt();
			int nItemNo = CSVParser.getInt();
			// Columns are stage index, reward item number, a skipped value, puzzle flag.
			CSVParser.getInt();
				int nPuzzleFlag = CSVParser.getInt();

			// Rows are grouped by stage. When the stage changes, the previous stage's drop list is
			// sorted and the new stage is looked up once for all its rows.
			if(nStageIndex != nStage)
			{
					if(careerInfo != null)
						careerInfo.SortDropItemList();

				nStage = nStageIndex;
				bExist = TryGetCareerInfo(nStageIndex, out careerInfo);
				}

				if(bExist)
				{
					// Only the first item of the reward is kept. The puzzle flag is appended for
					// every row of a known stage, whether or not an item was found.
					ItemUIInfo[] item = ZpItemUtil.GetItemUIInfoWithReward(nItemNo);
					if(item != null && item.Length > 0)
						careerInfo.dropItemList.Add(item[0]);
					careerInfo.puzzleFlagList.Add(nPuzzleFlag);
				}
				// 마지막 리스트도 정렬
				if(i == Info_Row - 1 && careerInfo != null)
					careerInfo.SortDropItemList();
			}

		return true;
	}
	// ============================ < Load End > =======================================>
#endregion
}

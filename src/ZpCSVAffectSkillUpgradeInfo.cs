/*
 * Reads the skill upgrade table into per-class arrays of upgrade stats and answers level lookups
 * against them. RegisterData parses each row into a tagSkillUpgradeData, groups consecutive rows
 * by class and sorts each group by level. It then builds one tagSkillUpgradeStats per row into the
 * shared dictionary m. The lookup methods clamp the requested level into the class's array, so
 * they need loading to have filled m first; the int overloads only cast to ItemClass and forward.
 */
using UnityEngine;
using System.Collections.Generic;
public class ZpCSVAffectSkillUpgradeInfo : ZpCSVLoadBase<Dictionary<ItemClass, tagSkillUpgradeStats[]>> 
{	
	public const string SERVER_TICK_DIFF_SKILL	= "SERVER_TICK_DIFF_SKILL";
	public struct tagSkillUpgradeData
	{
		public ItemClass	eItemClass;
		public int			nLevel;
		public float		fAddValue;
		public int			nDeliveryTime;
		public int			nDeliveryPrice;
		public int			nNecessaryElementCount;
		public int			nNecessaryElementID;
	}

	/// <summary>
	/// 스킬 업그레이드 정렬
	/// </summary>
	private System.Comparison<tagSkillUpgradeData> oc_SortSkillData = delegate(tagSkillUpgradeData _lValue, tagSkillUpgradeData _rValue) {
		// Orders rows by ascending nLevel, so index i of a class array holds that class's (i+1)-th
		// lowest level.
		return _lValue.nLevel.CompareTo(_rValue.nLevel);
	};
	
	public ZpCSVAffectSkillUpgradeInfo() {}

	/// <summary> 파싱된 스트링 데이터to구조체 변환, 스킬ID에 따라 데이터 갱신</summary> 
	public tagSkillUpgradeStats GetSkillUpgradeStats(ItemClass _eClass, int _nSkillID, int _nLevel)
	{
		tagSkillUpgradeStats[] statsArr;
		if(_eClass != ItemClass.None && m.TryGetValue(_eClass, out statsArr))
		{
			// Levels are 1-based and clamped: with five entries, level 0 or 1 reads index 0 and
			// level 9 reads index 4.
			int t = Mathf.Clamp(_nLevel - 1, 0, statsArr.Length - 1);
			tagSkillUpgradeStats stats = statsArr[t];
			// SetSkillValue adjusts the fetched entry for the given skill ID before it is
			// returned.
			stats.SetSkillValue(_nSkillID);
			return stats;
		}
		// Returned for ItemClass.None or for a class with no rows.
		return new tagSkillUpgradeStats();
	}

	/// <summary> 파싱된 스트링 데이터to구조체 변환, 스킬ID에 따라 데이터 갱신</summary>
	public tagSkillUpgradeStats GetSkillUpgradeStats(int _nClass, int _nSkillID, int _nLevel)
	{
		return this.GetSkillUpgradeStats((ItemClass)_nClass, _nSkillID, _nLevel);
	}

	public float GetSkillStatsValue(ItemClass _eClass, int _nSkillID, int _nLevel)
	{
		return this.GetSkillUpgradeStats(_eClass, _nSkillID, _nLevel).fUpgradeValue;
	}

	public float GetSkillStatsValue(int _nClass, int _nSkillID, int _nLevel)
	{
		return this.GetSkillUpgradeStats(_nClass, _nSkillID, _nLevel).fUpgradeValue;
	}

	/// <summary>
	/// 스킬 레벨 최대인지 여부 반환 
	/// </summary>
	public bool IsMaxUpgrade(ItemClass _eClass, int _nLevel)
	{
		tagSkillUpgradeStats[] statsArr;
		if(_eClass != ItemClass.None && m.TryGetValue(_eClass, out statsArr))
		{
			int t = Mathf.Clamp(_nLevel - 1, 0, statsArr.Length - 1);
			tagSkillUpgradeStats stats = statsArr[t];
			// Only the clamped entry is checked, so any level above the table's last row is judged
			// by that last row.
			if(stats.nLevel == stats.nLimitLevel)
				return true;
		}
		return false;
	}

	public bool IsMaxUpgrade(int _nClass, int _nLevel)
	{
		return this.IsMaxUpgrade((ItemClass)_nClass, _nLevel);
	}

	// ============================ < Load Begin > =====================================>
	protected override void LoadLocal ()
	{
		if(m_bLoadComplete)		return;
		TextAsset textAsset = ZpLocalResource.GetCSVTextAsset("cs_AffectUpgrade");
		RegisterData("cs_AffectUpgrade", textAsset.text);
	}

	protected override bool RegisterData (string _strFileName, string _strData)
	{
		ZpCSVParser CSVParser = LoadFileRowCol(_strFileName, _strData);
		if(CSVParser == null) {
			return false;
		}

		tagSkillUpgradeData data;
		Dictionary<ItemClass, List<tagSkillUpgradeData>> totalStats = new Dictionary<ItemClass, List<tagSkillUpgradeData>>();
		List<tagSkillUpgradeData> partsStats = null;
		ItemClass eChass = ItemClass.None;
		// Row 0 is skipped. Each later row is read in column order class, level, add value,
		// delivery price, element ID, element count, delivery time, which differs from the
		// struct's field order.
		for (int i = 1; i < this.Info_Row; i ++) {
			data = new tagSkillUpgradeData();
			data.eItemClass				= (ItemClass)CSVParser.getInt();
			data.nLevel					= CSVParser.getInt();
			// The invariant culture makes a period the decimal separator whatever the device
			// locale.
			data.fAddValue				= float.Parse(CSVParser.getString(), System.Globalization.CultureInfo.InvariantCulture);
			data.nDeliveryPrice			= CSVParser.getInt();
			data.nNecessaryElementID	= CSVParser.getInt();
			data.nNecessaryElementCount	= CSVParser.getInt();
			data.nDeliveryTime			= CSVParser.getInt();

			// Rows with ItemClass.None are still read, which keeps the parser in step, but are
			// otherwise dropped.
			if(data.eItemClass != ItemClass.None) {
				// 차량 부품 또는 드라이버 스킬 클래스가 바뀌면 리스트 변경
				if(data.eItemClass != eChass) {
					eChass = data.eItemClass;
					
					// The group just finished is sorted when the next class begins; the final
					// group is sorted when its last row is added.
					if(partsStats != null)	SortSkillUpgradeDataList(ref partsStats);

					partsStats = new List<tagSkillUpgradeData>();
					totalStats.Add(eChass, partsStats);
				}
				if(partsStats != null) {
					partsStats.Add(data);
					// 마지막 데이터도 정렬 
					if(i == Info_Row - 1)	SortSkillUpgradeDataList(ref partsStats);
				}
			}
		}
		
		// 파츠에 따른 컬렉션 제작
		m = new Dictionary<ItemClass, tagSkillUpgradeStats[]>();
		foreach(KeyValuePair<ItemClass, List<tagSkillUpgradeData>> kv in totalStats) {
			List<tagSkillUpgradeData> typeStats = kv.Value;
			tagSkillUpgradeStats[] convertedStats = new tagSkillUpgradeStats[typeStats.Count];
			// The loop below finds the first row, in level order, that needs elements and records
			// its 0-based level index. For example, levels 1 to 5 where level 3 is the first with
			// a nonzero element count give 2; if no row needs elements the index stays 0.
			int currIndex = 0;
			// 시작 포인터 계산
			for (int j = 0; j < typeStats.Count; j ++) {
				tagSkillUpgradeData skill = typeStats[j];
				if(skill.nNecessaryElementCount > 0) {
					currIndex = skill.nLevel - 1;
					break;
				}
			}
			for (int j = 0; j < typeStats.Count; j ++) {
				// Every entry of a class gets the same row count and start index alongside its own
				// row.
				convertedStats[j] = new tagSkillUpgradeStats(typeStats.Count, currIndex, typeStats[j]);
			}
			m.Add(kv.Key, convertedStats);
		}
		
		// Set only after m is rebuilt, so LoadLocal will not parse the table again.
		m_bLoadComplete	= true;

		return true;
	}
	private void SortSkillUpgradeDataList(ref List<tagSkillUpgradeData> _dataList)
	{
		_dataList.Sort(oc_SortSkillData);
	}
	// ============================ < Load End > =======================================>
}

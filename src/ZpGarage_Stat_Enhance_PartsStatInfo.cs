/*
 * Shows a part's current level, speed, accel, turbo and enhance-exp rows, and previews how far
 * they would rise if the selected consumable parts were used. Each row pairs a base slider and
 * label with an enhance slider and label, indexed by E_STAT_TYPE. SetItemInfo must run first: it
 * stores the item and fills the base sliders. SetEnhanceStat then reads those slider values back,
 * stacks the preview on top of them and records the reached level in NextLevel. Every
 * SetEnhanceValue call also starts a pulsing tween on that row's enhance slider.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ZpGarage_Stat_Enhance_PartsStatInfo : MonoBehaviour 
{
	enum		E_STAT_TITLE_TYPE
	{
		eSTAT_LEVEL_TITLE		= 0,
		eSTAT_SPEED_TITLE,
		eSTAT_ACCEL_TITLE,
		eSTAT_TURBO_TITLE,
		eSTAT_ENHANCE_TITLE,
	}

	/// <summary>
	/// The values double as indices into all four slider and label arrays, so each array needs at
	/// least five entries in this order.
	/// </summary>
	public enum E_STAT_TYPE
	{
		eSTAT_LEVEL			= 0,
		eSTAT_SPEED,
		eSTAT_ACCEL,
		eSTAT_TURBO,
		eSTAT_ENHANCE_PER,
	}

	/// <summary>
	/// This is a fixed scale for the speed, accel and turbo bars: a stat value of 40 fills half a
	/// bar.
	/// </summary>
	const	float					STAT_WIDTH_MAX		= 80f;
	const	float					MAX_PERCENT			= 100f;

	public			UILabel[]		mArrLabel_Title;

	public			UILabel			mLabel_MainTitle;
	public			UILabel[]		mArrLabel_Stat;
	public			UILabel[]		mArrLabel_EnhanceStat;
	
	public			UISlider[]		mArrSlider_Stat;
	public			UISlider[]		mArrSlider_EnhanceStat;

			/// <summary>
			/// Holds the level reached by the preview, written inside SetEnhanceStat's loop; it is
			/// 0 until that runs.
			/// </summary>
			int						mn_NextLv;

			AldaRo.KMUserItem	m_ItemInfo;

	public	int		NextLevel { get { return mn_NextLv; } }

	void Awake()
	{
		mn_NextLv				= 0;

		// 리셋
		E_STAT_TYPE[]		arrType			= { E_STAT_TYPE.eSTAT_LEVEL, E_STAT_TYPE.eSTAT_SPEED, E_STAT_TYPE.eSTAT_ACCEL, E_STAT_TYPE.eSTAT_TURBO, E_STAT_TYPE.eSTAT_ENHANCE_PER };
		// Clears every row; with no item stored yet, the coroutines started by SetEnhanceValue
		// stop at once.
		foreach (E_STAT_TYPE eStatType in arrType)
		{
			SetCurrentValue(eStatType, 0f, 0f);
			SetEnhanceValue(eStatType, 0f, 0f);
		}

		// 라벨 세팅
		if (mLabel_MainTitle)
		{
			mLabel_MainTitle.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("Stat_Enhance_Stat_Title");
		}

		// Title strings are picked by index, so mArrLabel_Title may hold at most five labels, in
		// the order of E_STAT_TITLE_TYPE.
		string[] arrStrID = { "Level", "MaxSpeed", "Accel",	"Turbo","RaceResultExp" };
		for (int i = 0; i < mArrLabel_Title.Length; ++i)
		{
			if (mArrLabel_Title[i])
			{
				mArrLabel_Title[i].text = ZpGlobals.s_ScriptCSVGlobalText.GetString(arrStrID[i]);
			}
		}
	}

	public void		SetItemInfo(AldaRo.KMUserItem _ItemInfo)
	{
		m_ItemInfo = _ItemInfo;

		// 옵션 아이템 정보
		SetCurrentValue(E_STAT_TYPE.eSTAT_LEVEL, _ItemInfo.upgradeLevel, GetMaxStat(E_STAT_TYPE.eSTAT_LEVEL));

		// The upgrade list is taken to be ordered speed, accel, turbo and to hold no more than
		// three entries.
		E_STAT_TYPE[] arrType = { E_STAT_TYPE.eSTAT_SPEED, E_STAT_TYPE.eSTAT_ACCEL, E_STAT_TYPE.eSTAT_TURBO };
		List<ItemUpgradeInfo> listItemUpgradeInfo = ZpItemUtil.GetItemUpgradeList(m_ItemInfo.itemUid);
		for (int i = 0; i < listItemUpgradeInfo.Count; i++)
		{
			SetCurrentValue(arrType[i], listItemUpgradeInfo[i].currentStatusValue, STAT_WIDTH_MAX);
		}

		// The exp bar fills toward the need of the next level; when no row exists for that level,
		// the exp row keeps its earlier value.
		tagStatEnhanceInfo nSStatEnhancenfo = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetStatEnhanceInfo((ItemClass)m_ItemInfo.itemClass, m_ItemInfo.upgradeLevel + 1);
		if (nSStatEnhancenfo == null)
			return;

		SetCurrentValue(E_STAT_TYPE.eSTAT_ENHANCE_PER, m_ItemInfo.ExpPoint, nSStatEnhancenfo.NeedExp);
	}

	/// <summary>
	/// The consumed parts' exp is pooled with the item's own exp and spent level by level to find
	/// the reachable level; the leftover fraction becomes the exp preview.
	/// </summary>
	public void		SetEnhanceStat(List<AldaRo.KMUserItem> _ListConsumeItemInfo)
	{
		// Needs SetItemInfo first; without a stored item, nothing is previewed.
		if (m_ItemInfo == null)
			return;

		int nUseTotalExp = 0;

		// 올릴 레벨수와 강화게이지 구하기
		if(_ListConsumeItemInfo != null)
		{
			foreach(AldaRo.KMUserItem item in _ListConsumeItemInfo)
				nUseTotalExp +=(int) ZpGlobals.s_ScriptItemDB.GetItemDB(item.itemId, KEY_ITEMDB.i_PartsExp.ToString());
		}

		// 기본 exp 합산
		nUseTotalExp += m_ItemInfo.ExpPoint;

		int nCurrentLv		= m_ItemInfo.upgradeLevel;
		int nMaxLv			= ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetMaxLevel((ItemClass)m_ItemInfo.itemClass);
		float percent		= 0f;
		int nAddLevel		= 0;
		int nAddPerLv		= 0;
		// Walks the levels from the current one upward: nAddLevel is the exp already spent on
		// level-ups and nAddPerLv is the count of levels gained. Example: level 2, own exp 50,
		// parts worth 150, with 100 needed for level 3, 200 for level 4 and 300 for level 5. At
		// i=2 the rate is 200/100, so 100 is spent and one level is gained; at i=3 the rate is
		// 100/200 = 0.5, which becomes the fraction.
		for(int i=1; i<=nMaxLv; ++i)
		{
			if (i < nCurrentLv)
				continue;

			tagStatEnhanceInfo nSSwimmerGirlAdd_XP_CSV		= ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetStatEnhanceInfo((ItemClass)m_ItemInfo.itemClass, i);
			tagStatEnhanceInfo nNSSwimmerGirlAdd_XP_CSV		= ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetStatEnhanceInfo((ItemClass)m_ItemInfo.itemClass, i < nMaxLv ? i + 1 : i);

			int nCurrentSlierValue = nUseTotalExp - nAddLevel;
			if (nCurrentSlierValue <= 0)
				nCurrentSlierValue = 0;

			float fExpRate = 0f;

			mn_NextLv		= nCurrentLv + nAddPerLv;
			// Keeps the rate at zero when nothing is left and the need is also zero.
			if (nCurrentSlierValue == nNSSwimmerGirlAdd_XP_CSV.NeedExp && nCurrentSlierValue == 0)
				fExpRate = 0f;
			else
				fExpRate = nCurrentSlierValue / (float)nNSSwimmerGirlAdd_XP_CSV.NeedExp;

			if(fExpRate >= 1.0f)
			{
				// 바로 레벨업했제
				nAddLevel += nNSSwimmerGirlAdd_XP_CSV.NeedExp;

				++nAddPerLv;
			}
			else
			{
				// Only the first level not reached records its fraction; later levels leave it
				// alone.
				if (i == mn_NextLv)
				{
					percent = fExpRate;
				}
			}
		}

		// Levels gained are added as whole bar lengths; in the example, 0.5 + 1 gives 1.5.
		percent += nAddPerLv * 1.0f;

		// The base bar already shows the item's own exp (50/100 = 0.5 in the example), so it is
		// taken off to leave only the added part, 1.0.
		float fBaseExp = mArrSlider_Stat[(int)E_STAT_TYPE.eSTAT_ENHANCE_PER].sliderValue;
		if(0.0f < fBaseExp)
		{
			// 기본 exp 지워야제
			percent -= fBaseExp;
		}

		SetEnhanceValue(E_STAT_TYPE.eSTAT_ENHANCE_PER, percent, 0f);

		// When the preview reaches the max level, the level gain is recomputed from mn_NextLv.
		if (nMaxLv <= mn_NextLv)
		{
			nAddPerLv = mn_NextLv - nCurrentLv;
		}

		SetEnhanceValue(E_STAT_TYPE.eSTAT_LEVEL, nAddPerLv, nMaxLv);

		// stat 강화수치 계산
		tagVehicleStatusForUI vehicleStatus;
		// Without a parts-stats entry or any upgrade info, only the exp and level previews are
		// shown.
		if (!ZpGlobals.s_ScriptCSVDataPool.IfUICarPartsStats.TryGetValue(m_ItemInfo.itemId, out vehicleStatus))
		{
			return;
		}

		List<ItemUpgradeInfo> listItemUpgradeInfo = ZpItemUtil.GetItemUpgradeList(m_ItemInfo.itemUid);
		if (listItemUpgradeInfo.Count <= 0)
			return;

		foreach (ItemUpgradeInfo iter in listItemUpgradeInfo)
		{
			E_STAT_TYPE eStatType		= E_STAT_TYPE.eSTAT_LEVEL;
			switch(iter.type)
			{
			case ItemStats.Speed :	eStatType = E_STAT_TYPE.eSTAT_SPEED; break;
			case ItemStats.Accel:	eStatType = E_STAT_TYPE.eSTAT_ACCEL; break;
			case ItemStats.Turbo:	eStatType = E_STAT_TYPE.eSTAT_TURBO; break;
			}

			float fMaxStat		= GetMaxStat(eStatType);
			// The preview gain is the table value at the reached level minus the value at the
			// item's current level.
			float fEnhanceStat	= CalculateEnhanceStat(eStatType, mn_NextLv);

			SetEnhanceValue(eStatType, fEnhanceStat, STAT_WIDTH_MAX);
		}
	}

	/// <summary>
	/// Sets a row's base bar to current over max (0 when max is not positive); for example, level 3
	/// of max 10 gives 0.3. Its label shows level as current and max, stats as the plain number,
	/// and exp as a truncated percent.
	/// </summary>
	void	SetCurrentValue(E_STAT_TYPE eStatType, float fCurrentValue, float fMaxValue)
	{
		float fPercent = 0f;
		string sStatString = string.Empty;

		if (0f < fMaxValue)
		{
			fPercent = fCurrentValue / fMaxValue;
		}

		switch (eStatType)
		{
		case E_STAT_TYPE.eSTAT_LEVEL:
			sStatString = string.Format(ZpGlobals.s_ScriptCSVGlobalText.GetString("Stat_Enhance_Enhance_Stat_Level_Val"), (int)fCurrentValue, (int)fMaxValue);
			break;
		case E_STAT_TYPE.eSTAT_SPEED:
		case E_STAT_TYPE.eSTAT_ACCEL:
		case E_STAT_TYPE.eSTAT_TURBO:
			sStatString = fCurrentValue.ToString();
			break;
		case E_STAT_TYPE.eSTAT_ENHANCE_PER:
			float fExpPercent = fPercent * MAX_PERCENT;
			sStatString = string.Format(ZpGlobals.s_ScriptCSVGlobalText.GetString("Stat_Enhance_Exp_Val"), (int)fExpPercent);
			break;
		}

		mArrSlider_Stat[(int)eStatType].sliderValue = fPercent;
		mArrLabel_Stat[(int)eStatType].text			= sStatString;
	}

	/// <summary>
	/// Places the preview bar on top of the row's base bar, so the base bar must already be set.
	/// For level and stats, the label shows the gain rounded to one decimal, and the bar becomes
	/// gain over max plus the base value, or just the base when max is not positive.
	/// </summary>
	void	SetEnhanceValue(E_STAT_TYPE eStatType, float fEnhanceValue, float fMaxValue)
	{
		float fPercent				= 0f;
		string sStatString			= string.Empty;

		switch (eStatType)
		{
		case E_STAT_TYPE.eSTAT_LEVEL:
		case E_STAT_TYPE.eSTAT_SPEED:
		case E_STAT_TYPE.eSTAT_ACCEL:
		case E_STAT_TYPE.eSTAT_TURBO:
			double RoundNumber		= System.Math.Round(fEnhanceValue, 1);
			sStatString				= string.Format(ZpGlobals.s_ScriptCSVGlobalText.GetString("Stat_Enhance_Enhance_Stat_Val"), RoundNumber);

			float fStatSlider		= mArrSlider_Stat[(int)eStatType].sliderValue;
			if (0f < fMaxValue)
			{
				fPercent			= (fEnhanceValue / fMaxValue) + fStatSlider;
			}
			else
			{
				fPercent			= fStatSlider;
			}

			break;
		case E_STAT_TYPE.eSTAT_ENHANCE_PER:
			// The exp label shows the gain as a truncated percent; the bar, and the value handed
			// to the tween, become the gain plus the base exp bar.
			fPercent				= fEnhanceValue * MAX_PERCENT;
			sStatString = string.Format(ZpGlobals.s_ScriptCSVGlobalText.GetString("Stat_Enhance_Enhance_Exp_Val"), (int)fPercent);

			float fExpSlider		= mArrSlider_Stat[(int)eStatType].sliderValue;
			fPercent				= (fEnhanceValue) + fExpSlider;
			fEnhanceValue			= fPercent;
			break;
		}

		mArrSlider_EnhanceStat[(int)eStatType].sliderValue	= fPercent;
		mArrLabel_EnhanceStat[(int)eStatType].text			= sStatString;

		StartCoroutine(CoroutineEnhanceStatEffect(eStatType, fEnhanceValue));
	}

	/// <summary>
	/// Returns the difference in enhance-table value between the target level and the item's level;
	/// for example, 12 at the target minus 8 now gives 4. A row other than the three stats falls
	/// back to speed.
	/// </summary>
	float	CalculateEnhanceStat(E_STAT_TYPE _eStatType, int _nEnhanceLevel)
	{
		float fEnhanceStat		= 0f;

		ItemStats eStatType		= ItemStats.Speed;
		switch (_eStatType)
		{
		case E_STAT_TYPE.eSTAT_SPEED:
			eStatType = ItemStats.Speed;
			break;
		case E_STAT_TYPE.eSTAT_ACCEL:
			eStatType = ItemStats.Accel;
			break;
		case E_STAT_TYPE.eSTAT_TURBO:
			eStatType = ItemStats.Turbo;
			break;
		}

		float fCurrentStatValue	= ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetEnhanceValue((ItemClass)m_ItemInfo.itemClass, eStatType, m_ItemInfo.upgradeLevel);
		float fEnhanceStatValue	= ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetEnhanceValue((ItemClass)m_ItemInfo.itemClass, eStatType, _nEnhanceLevel);

		fEnhanceStat			= fEnhanceStatValue - fCurrentStatValue;

		return fEnhanceStat;
	}

	/// <summary>
	/// Returns the bar maximum for a row. For level it is the class's max level. For a stat it is
	/// the base value in the item's parts-stats entry plus the class's largest enhancement for that
	/// stat. It is 0 when the item has no entry, and for the exp row.
	/// </summary>
	float	GetMaxStat(E_STAT_TYPE eStatType)
	{
		float fMaxStat = 0f;

		switch (eStatType)
		{
		case E_STAT_TYPE.eSTAT_LEVEL:
			int nMaxLevel	= ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetMaxLevel((ItemClass)m_ItemInfo.itemClass);
			fMaxStat		= (float)nMaxLevel;
			break;
		case E_STAT_TYPE.eSTAT_SPEED:
			tagVehicleStatusForUI vehicleStatus;
			if (!ZpGlobals.s_ScriptCSVDataPool.IfUICarPartsStats.TryGetValue(m_ItemInfo.itemId, out vehicleStatus))
			{
				break;
			}

			fMaxStat			= vehicleStatus.maxSpeed;
			fMaxStat				+= ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetMaxEnhanceStat_ItemClass((ItemClass)m_ItemInfo.itemClass, ItemStats.Speed);
			break;
		case E_STAT_TYPE.eSTAT_ACCEL:
			tagVehicleStatusForUI vehicleAccelStatus;
			if (!ZpGlobals.s_ScriptCSVDataPool.IfUICarPartsStats.TryGetValue(m_ItemInfo.itemId, out vehicleAccelStatus))
			{
				break;
			}

			fMaxStat			= vehicleAccelStatus.maxSpeed;
			fMaxStat				+= ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetMaxEnhanceStat_ItemClass((ItemClass)m_ItemInfo.itemClass, ItemStats.Accel);
			break;
		case E_STAT_TYPE.eSTAT_TURBO:
			tagVehicleStatusForUI vehicleTurboStatus;
			if (!ZpGlobals.s_ScriptCSVDataPool.IfUICarPartsStats.TryGetValue(m_ItemInfo.itemId, out vehicleTurboStatus))
			{
				break;
			}

			fMaxStat			= vehicleTurboStatus.maxSpeed;
			fMaxStat				+= ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetMaxEnhanceStat_ItemClass((ItemClass)m_ItemInfo.itemClass, ItemStats.Turbo);
			break;
		case E_STAT_TYPE.eSTAT_ENHANCE_PER:
			break;
		}

		return fMaxStat;
	}

	IEnumerator		CoroutineEnhanceStatEffect(E_STAT_TYPE _eStatType, float _fEnhanceValue)
	{
		// Ends at once when no item is stored or when the row has no enhance slider.
		if (m_ItemInfo == null)
			yield break;

		UISlider sliderEnhanceStat	= mArrSlider_EnhanceStat[(int)_eStatType];
		if (null == sliderEnhanceStat)
		{
			yield break;
		}

		float fCurrentValue		= 0f;
		float fNextValue		= _fEnhanceValue;
		switch (_eStatType)
		{
		case E_STAT_TYPE.eSTAT_LEVEL:
			float fMaxLevel		= GetMaxStat(_eStatType);
			fNextValue			= (m_ItemInfo.upgradeLevel + _fEnhanceValue) / fMaxLevel;
			break;
		case E_STAT_TYPE.eSTAT_SPEED:
			ItemUpgradeInfo itemUpgradeInfo = ZpItemUtil.GetItemUpgradeInfo(m_ItemInfo.itemUid, ItemStats.Speed);
			fCurrentValue = itemUpgradeInfo.currentStatusValue / STAT_WIDTH_MAX;
			fNextValue = (itemUpgradeInfo.currentStatusValue + _fEnhanceValue)/ STAT_WIDTH_MAX;
			break;
		case E_STAT_TYPE.eSTAT_ACCEL:
			ItemUpgradeInfo itemAccelInfo = ZpItemUtil.GetItemUpgradeInfo(m_ItemInfo.itemUid, ItemStats.Accel);
			fCurrentValue = itemAccelInfo.currentStatusValue / STAT_WIDTH_MAX;
			fNextValue = (itemAccelInfo.currentStatusValue + _fEnhanceValue) / STAT_WIDTH_MAX;
			break;
		case E_STAT_TYPE.eSTAT_TURBO:
			ItemUpgradeInfo itemTurboInfo = ZpItemUtil.GetItemUpgradeInfo(m_ItemInfo.itemUid, ItemStats.Turbo);
			fCurrentValue = itemTurboInfo.currentStatusValue / STAT_WIDTH_MAX;
			fNextValue = (itemTurboInfo.currentStatusValue + _fEnhanceValue) / STAT_WIDTH_MAX;
			break;
		case E_STAT_TYPE.eSTAT_ENHANCE_PER:
			int nNextLv		= m_ItemInfo.upgradeLevel + 1;
			int nMaxLevel	= ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetMaxLevel((ItemClass)m_ItemInfo.itemClass);
			if (nMaxLevel <= nNextLv)
			{
				nNextLv = nMaxLevel;
			}
			tagStatEnhanceInfo nSStatEnhancenfo	= ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetStatEnhanceInfo((ItemClass)m_ItemInfo.itemClass, nNextLv);
			if (nSStatEnhancenfo == null)
				break;

			fCurrentValue	= m_ItemInfo.ExpPoint / nSStatEnhancenfo.NeedExp;

			fNextValue += fCurrentValue;
			break;
		}

		if (1f <= fNextValue)
		{
			fNextValue = 1f;
		}

		// Starts a ping-pong, ease-in-out alpha tween on the enhance slider's object, so the
		// preview bar pulses.
		TweenAlpha tweenAlpah = TweenAlpha.Begin(sliderEnhanceStat.gameObject, 1f, 0f, 1f, UITweener.Style.PingPong, UITweener.Method.EaseInOut);
	}
}

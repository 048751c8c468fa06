/*
 * ExpertSkillInfo collects one affect type's contributions for display. ZpExpertSkillInfo is a
 * sliding panel that gathers affect skills from vehicle parts or a character into m_ListPartsInfo
 * and passes them to ZpExpertSkillPreView.Refresh. It shows itself only when the preview reports
 * at least one active entry. Each Refresh method runs the same order: clear the list, save the
 * active count and hide position, measure a new hide position, refresh the preview, restore the
 * old hide position if the count did not change, then show or hide. Refreshes given an upgraded
 * part ID return the duration of the preview's open-skill effect; otherwise they return 0.
 */
using UnityEngine;
using System.Collections.Generic;
using AldaRo;

/// <summary>
/// Each partsList entry pairs a part or character item id with the skill it adds; setSkillValue
/// holds an equipped set bonus.
/// </summary>
public class ExpertSkillInfo
{
	public int type;
	public string notify;
	public bool isLock;
	public bool isSet;
	public tagAffectInfo sAffectInfo;
	public List<Pair<int, tagSkillInfo>> partsList = new List<Pair<int, tagSkillInfo>>();
	public float setSkillValue;

	/// <summary>
	/// Every field except sAffectInfo is cleared.
	/// </summary>
	public void Reset()
	{
		type = 0;
		setSkillValue = 0.0f;
		notify = string.Empty;
		isLock = false;
		isSet = false;
		partsList.Clear();
	}

	/// <summary>
	/// Example: two parts with fValue 2.5 and 1.5 plus a set value of 3 give 7. An empty list with
	/// no set gives 0.
	/// </summary>
	public float GetTotalSkillValue()
	{
		float retValue = 0.0f;
		foreach(Pair<int, tagSkillInfo> info in partsList)
		{
			retValue += info.Second.fValue;
		}

		retValue += setSkillValue;

		return retValue;
	}
}

public class ZpExpertSkillInfo : ZpMoveMenuUI
{
	private const float DURATION_SPEECH_BUBBLE_ALPHA = 0.8f;
	private const float DELAY_SPEECH_BUBBLE_ALPHA = 3.0f;

	public ZpExpertSkillPreView m_PreViewList;
	private int m_ActiveCount = 0;

	/// <summary>
	/// The key pairs an item id with its skill. A true value marks that skill as locked, and the
	/// preview copies it into isLock.
	/// </summary>
	private Dictionary<Pair<int, KMSkillInfo>, bool> m_ListPartsInfo = new Dictionary<Pair<int, KMSkillInfo>, bool>();

	protected void Awake()
	{
		// The position at Awake becomes the shown position; the hide position is derived from it.
		m_ShowPos = transform.localPosition;
		SetHidePos();
		SetIgnoreTimeScale(false);
	}

	public void ShowSkill(bool _bShow, float _fDuration, float _fDelay)
	{
		if (_bShow) //Show
		{
			// With zero active entries the show is skipped, yet SetButtonEnable still receives
			// true.
			if (m_ActiveCount > 0)
			{
				NGUITools.SetActive(gameObject, _bShow);
				Show(_bShow, _fDuration, _fDelay, gameObject, gameObject, m_strShowFinishedCallFunction );
			}
		}
		else //Hide
		{
			Show(_bShow, _fDuration, _fDelay, null, null, null);
		}

		SetButtonEnable(_bShow);
	}

	public void SetShowHidePosY(float _fY)
	{
		Vector3 vec = transform.localPosition;
		vec.y = _fY;
		m_ShowPos = vec;
		SetHidePos();
	}

	public void SetHidePos()
	{
		m_HidePos = m_ShowPos;

		// The panel is pushed left by its own width plus 20. For example, shown at x 0 with width
		// 300, it hides at x -320.
		m_HidePos.x -= NGUIMath.CalculateRelativeWidgetBounds(transform).size.x + 20;
	}

	void SetActivateSkillInfo()
	{
		ShowSkill(m_ActiveCount > 0, 0.2f, 0.0f);
	}

	public float RefreshOriginalParts(int _nPartsID = 0)
	{
		m_ListPartsInfo.Clear();
		
		Dictionary<ZpInventory.VEHICLE_PARTS, KMUserItem> _Avata = ZpGlobals.s_ScriptInventoryM.getOriginalVehicleValue;
		foreach (KMUserItem info in _Avata.Values)
		{
			if(ZpGlobals.s_ScriptCSVDataPool.IfAffect.IsContainAffectID(info.SkillInfo))
			{
				// Only equipped parts whose skill is a known affect ID are listed, and all of them
				// are unlocked.
				m_ListPartsInfo.Add(new Pair<int, KMSkillInfo>(info.itemId, info.SkillInfo), false);
			}
		}

		KMUserItem CharInfo = new KMUserItem();
		Debug.Log("Original AvartarType : " + ZpGlobals.s_ScriptInventoryM.getSelectOriginalAvatarType);
		// CharInfo is replaced by the out value, so the instance created above is only a
		// placeholder.
		ZpGlobals.s_ScriptInventoryM.GetOriginalAvatarValue(ZpGlobals.s_ScriptInventoryM.getSelectOriginalAvatarType, out CharInfo);

		// The hide position is measured from the bounds before the preview refresh. The previous
		// value is put back when the active count is unchanged.
		int _nActiveCount = m_ActiveCount;
		Vector3 _HidePos = m_HidePos;
		SetHidePos();
		m_ActiveCount = m_PreViewList.Refresh(true, m_ListPartsInfo, false, CharInfo, _nPartsID);
		if (_nActiveCount == m_ActiveCount)
		{
			m_HidePos = _HidePos;
		}

		SetActivateSkillInfo();

		// A nonzero part ID marks an upgraded part. Its open effect plays, and the method returns
		// that effect's duration.
		if (_nPartsID != 0)
		{
			return m_PreViewList.ShowOpenSkillEffect();
		}
		return 0.0f;
	}

	public float RefreshChangeParts(int PartsID, int AffectID, bool _bUpgrade = false)
	{
		// An affect ID not in the affect table hides the panel and returns 0 without touching the
		// list.
		if (ZpGlobals.s_ScriptCSVDataPool.IfAffect.IsContainAffectID(AffectID) == false)
		{
			HideSkill();
			return 0.0f;
		}

		m_ListPartsInfo.Clear();
		// Store mode (true below) makes the preview read the item's three affect ID columns from
		// the item DB. The level-1 skill supplies only the level.
		m_ListPartsInfo.Add(new Pair<int, KMSkillInfo>(PartsID, new KMSkillInfo(AffectID, 1, 0)), false);

		int _nActiveCount = m_ActiveCount;
		Vector3 _HidePos = m_HidePos;
		SetHidePos();
		m_ActiveCount = m_PreViewList.Refresh(false, m_ListPartsInfo, true, null, _bUpgrade ? PartsID : 0);
		if (_nActiveCount == m_ActiveCount)
		{
			m_HidePos = _HidePos;
		}

		SetActivateSkillInfo();

		if (_bUpgrade && m_ActiveCount > 0)
		{
			return m_PreViewList.ShowOpenSkillEffect();
		}

		return 0.0f;
	}

	public float RefreshChangeParts(KMUserItem _ItemInfo, int _nClass, bool _bUpgrade = false)
	{
		if (_ItemInfo.SkillInfo == null || ZpGlobals.s_ScriptCSVDataPool.IfAffect.IsContainAffectID(_ItemInfo.SkillInfo.SkillID) == false)
		{
			HideSkill();
			return 0.0f;
		}

		m_ListPartsInfo.Clear();

		// The entry is locked when the item's skill is not yet open.
		m_ListPartsInfo.Add(new Pair<int, KMSkillInfo>(_ItemInfo.itemId, _ItemInfo.SkillInfo), !_ItemInfo.isOpenSkill);

		int _nActiveCount = m_ActiveCount;
		Vector3 _HidePos = m_HidePos;
		SetHidePos();
		m_ActiveCount = m_PreViewList.Refresh(false, m_ListPartsInfo, false, null, _bUpgrade ? _ItemInfo.itemId : 0);
		if (_nActiveCount == m_ActiveCount)
		{
			m_HidePos = _HidePos;
		}

		SetActivateSkillInfo();

		if (_bUpgrade && m_ActiveCount > 0)
		{
			return m_PreViewList.ShowOpenSkillEffect();
		}

		return 0.0f;
	}

	public float RefreshChangePartsForShop(int PartsID, KMSkillInfo skillInfo, bool _bUpgrade = false)
	{
		if (skillInfo == null || ZpGlobals.s_ScriptCSVDataPool.IfAffect.IsContainAffectID(skillInfo.SkillID) == false)
		{
			HideSkill();
			return 0.0f;
		}

		m_ListPartsInfo.Clear();
		// This uses store mode, like the affect-ID overload, but keeps the caller's skill level.
		m_ListPartsInfo.Add(new Pair<int, KMSkillInfo>(PartsID, skillInfo), false);

		int _nActiveCount = m_ActiveCount;
		Vector3 _HidePos = m_HidePos;
		SetHidePos();
		m_ActiveCount = m_PreViewList.Refresh(false, m_ListPartsInfo, true, null, _bUpgrade ? PartsID : 0);
		if (_nActiveCount == m_ActiveCount)
		{
			m_HidePos = _HidePos;
		}

		SetActivateSkillInfo();

		if (_bUpgrade && m_ActiveCount > 0)
		{
			return m_PreViewList.ShowOpenSkillEffect();
		}

		return 0.0f;
	}

	public void RefreshChangeCharacter(KMUserItem _itemInfo, bool isUpgrade = false)
	{	
		m_ListPartsInfo.Clear();

		int _nActiveCount = m_ActiveCount;
		Vector3 _HidePos = m_HidePos;
		SetHidePos();
		// Only the character is passed, with no parts list; its item id is passed as the upgraded
		// part ID.
		m_ActiveCount = m_PreViewList.Refresh(false, null, false, _itemInfo, _itemInfo.itemId);
		if (_nActiveCount == m_ActiveCount)
		{
			m_HidePos = _HidePos;
		}

		if (m_ActiveCount == 0)
		{
			HideSkill();
		}
		else
		{
			SetActivateSkillInfo();
		}
	}

	public void HideSkill()
	{
		// With the count at zero, SetActivateSkillInfo hides the panel over 0.2 seconds.
		m_ActiveCount = 0;
		SetHidePos();
		SetActivateSkillInfo();
	}
}

/*
 * Draws a row of preview icons, one per affect type, built from character properties, vehicle
 * parts and an equipped set bonus. On its first call, Refresh creates a pool of icon prefabs, one
 * per affect-info key. Each call rebuilds m_mapSkillInfo through RefreshChanceValue, fills the
 * first count icons in dictionary order, hides the rest, and stretches the background.
 * RefreshChanceValue also records the affect type of the upgraded part and whether the last merged
 * affect joined an existing entry. ShowOpenSkillEffect uses both to play the effect on the
 * matching icon.
 */
using UnityEngine;
using System.Collections.Generic;
using AldaRo;

public class ZpExpertSkillPreView : MonoBehaviour
{
	private const string m_PrefabName = "prefabContentsExpertSkillPreView";

	public UISprite m_SpriteSkillBG;
	
	private ZpContentsExpertSkillPreView[] m_contentsList;
	public UIGrid m_grid;

	private Dictionary<int, ExpertSkillInfo> m_mapSkillInfo = new Dictionary<int, ExpertSkillInfo>();

	private int m_nMaxUpgradeAffectType = 0;
	private bool m_bMaxUpgradeDuplication = false;
	
	private void Awake()
	{
		// The grid is lowered by 3 units once, at Awake.
		m_grid.transform.localPosition = new Vector3(m_grid.transform.localPosition.x, m_grid.transform.localPosition.y - 3, m_grid.transform.localPosition.z);
	}

	public int Refresh(bool _bCeckFullSet, Dictionary<Pair<int, KMSkillInfo>, bool> _InfoList, bool is_store, KMUserItem CharItemInfo, int _nPartsID = 0)
	{
		// The pool is built once, sized by the number of affect-info keys. Later calls only reuse
		// it.
		if(m_contentsList == null)
		{
			List<int> _ExpertSkillInfoType	= ZpGlobals.s_ScriptCSVDataPool.IfAffectInfo.GetDataListKeys();
			m_contentsList = new ZpContentsExpertSkillPreView[_ExpertSkillInfoType.Count];

			for(int i = 0; i < m_contentsList.Length; ++i)
			{				
				GameObject prefabObject = zpPrefabLoadUtil.PrefabLoad(
					null, 
					zpPrefabLoadUtil.kPathGridContents + m_PrefabName
					);
				// Prefabs load with no parent and are then attached to the grid, at local z -1
				// with a 0.65 by 0.67 scale.
				prefabObject.transform.parent = m_grid.transform;
				prefabObject.transform.localPosition = new Vector3(0.0f, 0.0f, -1.0f);
				prefabObject.transform.localScale = new Vector3(0.65f, 0.67f, 1.0f);
				m_contentsList[i] = prefabObject.GetComponent<ZpContentsExpertSkillPreView>();
			}
		}

		RefreshChanceValue(_bCeckFullSet, _InfoList, is_store, CharItemInfo, _nPartsID);

		int count = 0;

		foreach (KeyValuePair<int, ExpertSkillInfo> row in m_mapSkillInfo)
		{
			NGUITools.SetActiveSelf(m_contentsList[count].gameObject, true);
			m_contentsList[count++].Refresh(row.Value);
		}
		
		// When count is 0 the loop starts at index 1, so the first icon keeps its earlier active
		// state; the background below is still hidden.
		int loopCount = count == 0 ? 1 : count;
		for (int i = loopCount; i<m_contentsList.Length; ++i)
		{
			NGUITools.SetActiveSelf(m_contentsList[i].gameObject, false);
		}

		m_grid.Reposition();
		
		NGUITools.SetActiveSelf(m_SpriteSkillBG.gameObject, count > 0 ? true : false);
		if (count > 0)
		{
			Vector3 _vecScale = m_SpriteSkillBG.transform.localScale;
			// Background width is 90 for one entry, plus 85 per extra entry plus 2. For example, 3
			// entries give 90 + 170 + 2 = 262.
			float fBgLength = (m_mapSkillInfo.Count > 1) ? (m_mapSkillInfo.Count-1) * 85 + 2 : 0;
			m_SpriteSkillBG.transform.localScale = new Vector3(90 + fBgLength, _vecScale.y, _vecScale.z);
		}

		return count;
	}

	private void RefreshChanceValue(bool _bCeckFullSet, Dictionary<Pair<int, KMSkillInfo>, bool> _InfoList, bool is_store, KMUserItem CharItemInfo, int _nPartsID = 0)
	{
		// The map is rebuilt on each call. The upgrade type and duplication flag are not reset, so
		// they keep their last values when nothing sets them.
		m_mapSkillInfo.Clear();

		//character
		if (CharItemInfo != null)
		{
			foreach (KMPropertyInfo row in CharItemInfo.PropertyInfoArray)
			{
				tagAffect Affect;
				// Property ID 0 is skipped as an empty slot, and IDs not in the affect table are
				// skipped too.
				if (row.PropertyID != 0 && ZpGlobals.s_ScriptCSVDataPool.IfAffect.TryGetAffect(row.PropertyID, out Affect))
				{
					int AffectType = (int)Affect.AffectType;
					ExpertSkillInfo _ExpertSkillInfo;
					if (m_mapSkillInfo.TryGetValue(AffectType, out _ExpertSkillInfo) == false)
					{ 
						_ExpertSkillInfo = new ExpertSkillInfo();
						m_mapSkillInfo.Add(AffectType, _ExpertSkillInfo);

						// The flag describes only the most recent affect merged: false if it
						// created a new type entry, true if it joined an existing one.
						m_bMaxUpgradeDuplication = false;
					}
					else
						m_bMaxUpgradeDuplication = true;

					_ExpertSkillInfo.type = AffectType;
					_ExpertSkillInfo.notify = Affect.Notify;
					_ExpertSkillInfo.isLock = false;
					_ExpertSkillInfo.isSet = false;

					tagSkillInfo skillInfo = new tagSkillInfo();
					skillInfo.SetCharacterSkill(row.PropertyID, row.MasteryLevel);

					// Several properties of the same type add separate entries to one info, and
					// their values add up in GetTotalSkillValue.
					_ExpertSkillInfo.partsList.Add(new Pair<int, tagSkillInfo>(CharItemInfo.itemId, skillInfo));

					tagAffectInfo AfInfo;
					if (ZpGlobals.s_ScriptCSVDataPool.IfAffectInfo.TryGetValue(Affect.AffectType, out AfInfo))
					{
						_ExpertSkillInfo.sAffectInfo = AfInfo;
					}
				}
			}
		}

		//parts
		if (_InfoList != null)
		{
			foreach (KeyValuePair<Pair<int, KMSkillInfo>, bool> row in _InfoList)
			{
				int[] nAffectIDInfo = new int[3];
				
				// Store mode reads up to three affect IDs for the item from the item DB. Otherwise
				// only the owned skill's ID is used, and the zero slots are skipped below.
				if(is_store == true)
				{
					nAffectIDInfo[0] = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(row.Key.First, KEY_ITEMDB.i_AffectID1);
					nAffectIDInfo[1] = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(row.Key.First, KEY_ITEMDB.i_AffectID2);
					nAffectIDInfo[2] = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(row.Key.First, KEY_ITEMDB.i_AffectID3);
				}
				else
				{
					nAffectIDInfo[0] = row.Key.Second.SkillID;
					nAffectIDInfo[1] = 0;
					nAffectIDInfo[2] = 0;
				}

				// The item's class, together with the affect ID and skill level, sets the part
				// skill's strength.
				ItemClass ClassType = (ItemClass)(int)ZpGlobals.s_ScriptItemDB.GetItemDB(row.Key.First, KEY_ITEMDB.i_Class);

				foreach (int nAffectID in nAffectIDInfo)
				{
					tagAffect Affect;
					if (nAffectID != 0 && ZpGlobals.s_ScriptCSVDataPool.IfAffect.TryGetAffect(nAffectID, out Affect))
					{
						int AffectType = (int)Affect.AffectType;
						// If the upgraded part carries several affects, the type of the last one
						// processed is kept.
						if (_nPartsID == row.Key.First)
						{
							m_nMaxUpgradeAffectType = AffectType;
						}

						ExpertSkillInfo _ExpertSkillInfo;
						if (m_mapSkillInfo.TryGetValue(AffectType, out _ExpertSkillInfo) == false)
						{
							_ExpertSkillInfo = new ExpertSkillInfo();
							m_mapSkillInfo.Add(AffectType, _ExpertSkillInfo);

							m_bMaxUpgradeDuplication = false;
						}
						else
							m_bMaxUpgradeDuplication = true;

                        tagSkillUpgradeStats SkillStats = ZpGlobals.s_ScriptCSVDataPool.IfAffectSkillUpgradeInfo.GetSkillUpgradeStats(ClassType, nAffectID, (int)row.Key.Second.SkillLevel);

						_ExpertSkillInfo.type = AffectType;
						_ExpertSkillInfo.notify = Affect.Notify;
						// The caller's dictionary value decides whether this type is shown as
						// locked; the last part merged into a type sets it.
						_ExpertSkillInfo.isLock = row.Value;
						_ExpertSkillInfo.isSet = false;

						tagSkillInfo skillInfo = new tagSkillInfo();
						skillInfo.SetVehiclePartsSkill(nAffectID, row.Key.Second.SkillLevel, ClassType);

						_ExpertSkillInfo.partsList.Add(new Pair<int, tagSkillInfo>(row.Key.First, skillInfo));

						tagAffectInfo AfInfo;
						if (ZpGlobals.s_ScriptCSVDataPool.IfAffectInfo.TryGetValue(Affect.AffectType, out AfInfo))
						{
							_ExpertSkillInfo.sAffectInfo = AfInfo;
						}
					}
				}
			}

			tagSetItemInfo _itemInfo;
			// The set bonus is considered only when the full-set check is requested and a parts
			// list was given.
			if ( _bCeckFullSet == true && ZpGlobals.s_ScriptInventoryM.GetEquipSetItemInfo(out _itemInfo) == true)
			{
				tagAffect Affect;
				if (ZpGlobals.s_ScriptCSVDataPool.IfAffect.TryGetAffect(_itemInfo.affectID, out Affect))
				{
					int AffectType = (int)Affect.AffectType;
					ExpertSkillInfo _ExpertSkillInfo;
					if (m_mapSkillInfo.TryGetValue(AffectType, out _ExpertSkillInfo) == false)
					{
						_ExpertSkillInfo = new ExpertSkillInfo();
						m_mapSkillInfo.Add(AffectType, _ExpertSkillInfo);
					}

					_ExpertSkillInfo.type = AffectType;
					_ExpertSkillInfo.notify = Affect.Notify;
					_ExpertSkillInfo.isLock = false;
					_ExpertSkillInfo.isSet = true;
					// The set value is added on top of the entries' values in GetTotalSkillValue.
					_ExpertSkillInfo.setSkillValue = ZpGlobals.s_ScriptCSVDataPool.IfAffect.GetAffectValue(_itemInfo.affectID);

					// A set entry replaces any part entries already gathered for its type. The
					// body, spoiler and wheel ids then share one skill object.
					_ExpertSkillInfo.partsList.Clear();

					tagSkillInfo skillInfo = new tagSkillInfo();
					skillInfo.SetCharacterSkill(_itemInfo.affectID, 1);

					//body, spoiler, wheel
					_ExpertSkillInfo.partsList.Add(new Pair<int, tagSkillInfo>(ZpGlobals.s_ScriptInventoryM.getCurrentBodyItemID(), skillInfo));
					_ExpertSkillInfo.partsList.Add(new Pair<int, tagSkillInfo>(ZpGlobals.s_ScriptInventoryM.getCurrentSpoilerItemID(), skillInfo));
					_ExpertSkillInfo.partsList.Add(new Pair<int, tagSkillInfo>(ZpGlobals.s_ScriptInventoryM.getCurrentWheelItemID(), skillInfo));

					tagAffectInfo AfInfo;
					if (ZpGlobals.s_ScriptCSVDataPool.IfAffectInfo.TryGetValue(Affect.AffectType, out AfInfo))
					{
						_ExpertSkillInfo.sAffectInfo = AfInfo;
					}
				}
			}
		}
		
	}

	public float ShowOpenSkillEffect()
	{
		// The effect plays on the first active icon whose type matches the recorded upgrade type.
		// Without a ZpPlaySound on this object, it returns 0.
		foreach (ZpContentsExpertSkillPreView contents in m_contentsList)
		{
			if (ZpUtility.GetActive(contents.gameObject) && contents.IsEqual(m_nMaxUpgradeAffectType) == true)
			{
				ZpPlaySound _PlaySound = GetComponent<ZpPlaySound>();
				if(_PlaySound)
				{
					return contents.ShowOpenSkillEffect(m_bMaxUpgradeDuplication, _PlaySound);
				}
				return 0.0f;
			}
		}
		return 0f;
	}

	/// <summary>
	/// 클래스들이 갖고 있는 Skill을 모두 숨긴다.
	/// 외장에 적용 가능한 스킬이 없는 상황에서 사용한다.
	/// </summary>
	public void HideAllSkill()
	{
		// This depends on Refresh having already built the icon pool.
		for (int i = 0; i<m_contentsList.Length; ++i)
		{
			NGUITools.SetActiveSelf(m_contentsList[i].gameObject, false);
		}

		NGUITools.SetActiveSelf(m_SpriteSkillBG.gameObject, false);
	}
}

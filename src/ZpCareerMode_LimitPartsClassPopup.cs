/*
 * Fills a popup comparing the player's car parts with a stage's class limit. It shows every class
 * icon and dims those above the stage's required class. For the body, spoiler and wheel, mapped to
 * slots 0, 1 and 2, it shows each original part's icon, class and rarity, or hides the slot when
 * no part exists. A part whose class is above the limit gets its class tween played.
 */
using UnityEngine;
using AldaRo;

public class ZpCareerMode_LimitPartsClassPopup : ZpPopupDialogBase {

	#region ## Instance ##
	public UILabel m_labelDesc;
	public UILabel m_labelLimitClassTitle;
	public UILabel m_labelMyClass;
	public UILabel m_labelConfirm;

	public UISprite[] m_arraySpriteTotalClass;
	public UISprite[] m_arraySpriteClass;
	public UITexture[] m_arrayTextureEquip;
	public GameObject[] m_arrayDisableClass;
	public GameObject[] m_arrayRare;
	public TweenScale[] m_arrayTweenEffect;
	#endregion

	#region ## unity func ##
	private void Awake() {
		base.Initialize(true);

		ZpUIHelper.AutoUILabelResize(m_LabelTitle, ZpGlobals.s_ScriptCSVGlobalText.GetString("Car_Class_Info_Popup_Title"), true);
		ZpUIHelper.AutoUILabelResize(m_labelDesc, ZpGlobals.s_ScriptCSVGlobalText.GetString("Car_Class_Info_Popup_escription"), true);
		ZpUIHelper.AutoUILabelResize(m_labelLimitClassTitle, ZpGlobals.s_ScriptCSVGlobalText.GetString("Limited_Class"), true);
		ZpUIHelper.AutoUILabelResize(m_labelMyClass, ZpGlobals.s_ScriptCSVGlobalText.GetString("Vip_info_Myclass"), true);
		ZpUIHelper.AutoUILabelResize(m_labelConfirm, ZpGlobals.s_ScriptCSVGlobalText.GetString("Confirm"), true);
	}
	#endregion

	#region ## Initialize ##
	public void InitializeLimitClassPopup(CareerStageInfo _info) {
		for(int i=0; i<m_arraySpriteTotalClass.Length; ++i) {
			// Class icons start at 1: slot i shows ItemClass i+1.
			ZpItemUtil.SetItemClassIcon(ref m_arraySpriteTotalClass[i], (ItemClass)(i+1), false);
		}

		for(int i=0; i<m_arrayDisableClass.Length; ++i) {
			// Slot i stands for class i+2 and is dimmed when that class is above reqClass, e.g.
			// reqClass 3 dims slot 2 onward (classes 4 and up).
			NGUITools.SetActive(m_arrayDisableClass[i], i+2 > _info.reqClass);
		}

		int nCurIndex = 0;

		// 자신의 파츠가 없으면 기본값으로 보여준다.
		KMUserItem kCurSelectParts;
		if(ZpInventory.Instance.GetOriginalVehiclePartsValue(ZpInventory.VEHICLE_PARTS.BODY, out kCurSelectParts)) {
			SetEquipResources(nCurIndex++, kCurSelectParts.itemId, _info.reqClass);
		}
		else {
			// 기본 제공된 장착 값도 없으면 보여주지 않는다
			EmptyEquip(nCurIndex++);
		}

		if(ZpInventory.Instance.GetOriginalVehiclePartsValue(ZpInventory.VEHICLE_PARTS.SPOILER, out kCurSelectParts)) {
			SetEquipResources(nCurIndex++, kCurSelectParts.itemId, _info.reqClass);
		}
		else {
			EmptyEquip(nCurIndex++);
		}

		if(ZpInventory.Instance.GetOriginalVehiclePartsValue(ZpInventory.VEHICLE_PARTS.WHEEL, out kCurSelectParts)) {
			// The last slot uses nCurIndex without incrementing it.
			SetEquipResources(nCurIndex, kCurSelectParts.itemId, _info.reqClass);
		}
		else {
			EmptyEquip(nCurIndex);
		}
	}

	/// <summary>
	/// Car parts take their item resource path and other items the avatar image folder; the item DB
	/// icon name is appended to either.
	/// </summary>
	private void SetEquipResources(int _nIndex, int _nItemID, int _nLimitClass) {
		string strIconPath;
		if(ZpItemUtil.IsCarParts(_nItemID)) {
			strIconPath = ZpItemUtil.GetItemResourcePath(_nItemID);
		}
		else {
			strIconPath = "Icon/AvatarImage/";
		}
		strIconPath += (string)ZpGlobals.s_ScriptItemDB.GetItemDB(_nItemID, KEY_ITEMDB.s_Icon.ToString());

		UITexture spriteEquip = m_arrayTextureEquip[_nIndex];
		if(spriteEquip != null) {
			spriteEquip.mainTexture = ZpGlobals.AssetM.LoadIconTexture(strIconPath);
			// Hides the texture when loading returns nothing.
			if(spriteEquip.mainTexture == null)
				NGUITools.SetActive(spriteEquip.gameObject, false);
		}

		UISprite spriteClass = m_arraySpriteClass[_nIndex];
		if(spriteClass != null) {
			ZpItemUtil.SetItemClassIcon(ref spriteClass, _nItemID, false);

			int nClassValue = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(_nItemID, KEY_ITEMDB.i_Class.ToString());

			// Plays the class tween only when the part's class is above the limit, e.g. class 4
			// against limit 3.
			if(nClassValue > _nLimitClass)
				m_arrayTweenEffect[_nIndex].Play(true);
		}
		ZpItemUtil.SetRareItemIcon(m_arrayRare[_nIndex], _nItemID);
	}

	/// <summary>
	/// Hides all three visuals for a slot with no part; the class tween is not played.
	/// </summary>
	private void EmptyEquip(int _nIndex) {
		NGUITools.SetActive(m_arrayTextureEquip[_nIndex].gameObject, false);
		NGUITools.SetActive(m_arraySpriteClass[_nIndex].gameObject, false);
		NGUITools.SetActive(m_arrayRare[_nIndex], false);
	}
	#endregion
}

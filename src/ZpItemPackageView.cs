/*
 * Shows a package of item icons with a staggered pop-in. Show fills the fixed slot objects in
 * order from the given item IDs and hides the slots left unused. A coroutine then scales each
 * active slot from zero to full size, one after another.
 */
using System.Collections;
using UnityEngine;

public class ZpItemPackageView : ZpPopupDialogBase
{
	public GameObject[]			m_EquipItems;

	void Awake()
	{
		Initialize(true);

		m_LabelTitle.text = ZpGlobalText.Instance.GetString("PackageItem_Title") + " " + ZpGlobalText.Instance.GetString("Item_Title");
	}

	// 세트그룹 안에 있는 아이템 목록을 SetItemView에 리스트로 넘겨 줘서 보여주기 때문에
	// void Show(int[] arrayItemID) 를 virtual에서 overrid 해준다.
	public virtual void Show(int[] _arrayItemID)
	{
		SetPackageItems(_arrayItemID);
	}

	/// <summary>
	/// Each slot is shrunk to zero scale here so the coroutine can grow it. Items that load are
	/// packed toward the front through index, and every slot from index onward is hidden. Example:
	/// three slots and IDs {10, 20}, where 20 has no icon, leave slot 0 showing item 10 and hide
	/// slots 1 and 2.
	/// </summary>
	protected virtual void SetPackageItems(int[] _arrayItemID)
	{
		int index = 0;
		Vector3 _vFrom = new Vector3(0.0f, 0.0f, 0.0f);
		for (int i = 0; i < m_EquipItems.Length; ++i)
		{
			UITexture icon = m_EquipItems[index].GetComponentInChildren<UITexture>();
			UILabel label = m_EquipItems[index].GetComponentInChildren<UILabel>();
			if (icon && label)
			{
				m_EquipItems[i].transform.localScale = _vFrom;
				if (i < _arrayItemID.Length && true == SetItemResources(_arrayItemID[i], icon, label))
				{
					NGUITools.SetActive(m_EquipItems[index], true);
					index++;
				}
			}
		}

		for (; index < m_EquipItems.Length; ++index)
		{
			NGUITools.SetActive(m_EquipItems[index], false);
		}

		StartCoroutine("CoroutineShowItems");
	}

	protected virtual IEnumerator CoroutineShowItems()
	{
		// After the first 0.1 s delay, each active slot starts its tween 0.05 s after the previous
		// one, and inactive slots are skipped with no delay.
		yield return new WaitForSeconds(0.1f);
		Vector3 _vTo = new Vector3(1.0f, 1.0f, 1.0f);

		for (int i = 0; i < m_EquipItems.Length; )
		{
			if (ZpUtility.GetActive(m_EquipItems[i]))
			{
				SetShowItemTween(m_EquipItems[i], _vTo);
				yield return new WaitForSeconds(0.05f);
			}
			++i;
		}
	}

	/// <summary>
	/// Tweens from the object's current scale to _vTo over 0.3 s with ease-in. The object must
	/// carry a TweenScale component.
	/// </summary>
	protected void SetShowItemTween(GameObject _Obj, Vector3 _vTo)
	{
		TweenScale tween = _Obj.GetComponent<TweenScale>();
		tween.from = _Obj.transform.localScale;
		tween.to = _vTo;
		tween.duration = 0.3f;
		tween.method = UITweener.Method.EaseIn;
		tween.Reset();
		tween.Play(true);
	}

	/// <summary>
	/// Builds the path from the item's resource folder plus its icon name in the item DB. Returns
	/// false when no texture loads, and the label is then left unchanged.
	/// </summary>
	protected bool SetItemResources(int _nItemID, UITexture _Texture, UILabel _Label)
	{
		string path = ZpItemUtil.GetItemResourcePath(_nItemID);
		path += (string)ZpGlobals.s_ScriptItemDB.GetItemDB(_nItemID, KEY_ITEMDB.s_Icon.ToString());

		_Texture.mainTexture = ZpGlobals.AssetM.LoadIconTexture(path);

		if (!_Texture.mainTexture)
			return false;

		ZpUIHelper.AutoUILabelResize(_Label, (string)ZpGlobals.s_ScriptItemDB.GetItemDB(_nItemID, KEY_ITEMDB.s_Name.ToString()), true);
		return true;
	}
}

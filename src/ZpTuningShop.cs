/*
 * Owns the paint category and the paint gacha dialog of the tuning shop and switches between them.
 * Awake loads the gacha prefab under Gacha_Parent and parks it at x 800. ShowPaintGachaDialog,
 * received as an event, swaps the category out and the gacha in, or the reverse. Initialize, Clear
 * and Show forward to the paint category.
 */
using System.Collections;
using UnityEngine;

public class ZpTuningShop : MonoBehaviour
{
	#region Define
	private enum E_TUNING_SHOP_CATEGORY
	{
		PAINT,
		COMBINE,
	}
    #endregion

    #region PublicVar
    public ZpTuningShop_Category_PaintShop Category_PaintShop;

	public ZpGachaSystem GachaDialog;
	public GameObject Gacha_Parent;

    private const string kNamePrefabGacha = "PrefabGachaSystem";
	#endregion

	#region PrivateVar
	private E_TUNING_SHOP_CATEGORY CurrentCategory;
    ZpTuningShop_PaintItemInfo m_PaintItemInfo;
	#endregion


	#region Unity
	void Awake()
	{
		ZpEventListener.AddListener("ShowPaintGachaDialog", this);

        if (ZpGlobals.SceneM && ZpGlobals.SceneM.MainMenuScene && ZpGlobals.SceneM.MainMenuScene.GUITuningShop)
        {
            m_PaintItemInfo = ZpGlobals.SceneM.MainMenuScene.GUITuningShop.m_PaintItemInfo;
        }

        GameObject gacha_dlg = zpPrefabLoadUtil.PrefabLoad(Gacha_Parent, zpPrefabLoadUtil.kPathPopPrefabs + kNamePrefabGacha);

        GachaDialog = gacha_dlg.GetComponent<ZpGachaSystem>();

        GachaDialog.transform.localPosition = new Vector3(800.0f, 0.0f, 0.0f);
	}
	#endregion


	

	public void Initialize()
	{
	    NGUITools.SetActive(GachaDialog.gameObject, false);

        Category_PaintShop.Initialize();
    }

    public void Clear()
    {
        Category_PaintShop.Clear();
    }

    public void Show(bool _bShow)
	{
		Category_PaintShop.Show(_bShow);
	}
    
	
	public void ShowPaintGachaDialog(bool _bShow, bool is_normal_gacha)
	{
		// Acts only when the panel being replaced sits exactly at its shown position, so a call
		// made while a panel is still sliding returns without change.
		if (_bShow && Category_PaintShop.transform.localPosition != Category_PaintShop.m_ShowPos)
		{
			return;
		}
		
		if (!_bShow && GachaDialog.transform.localPosition != GachaDialog.m_ShowPos)
		{
			return;
		}
		
		// This collider is turned off again by the category's ShowDialog callback once it slides
		// back in.
		ZpGlobals.GlobalGUI.ActiveCollider(true);
		Category_PaintShop.Show(!_bShow);
		
		if (is_normal_gacha)
		{
			GachaDialog.Show(_bShow, eGachaType.PAINT_NORMAL_GACHA , 0);
		}
		else
		{
			GachaDialog.Show(_bShow, eGachaType.PAINT_HIGH_GACHA , 0);
		}
		
		StartCoroutine("CoroutineInitialize", _bShow);
	}

	/// <summary>
	/// When the gacha closes, this waits 0.4 seconds and refreshes the grid cell of the paint
	/// attached to the original body. In both cases it then broadcasts the sentinel to clear the
	/// grid selection and the item info.
	/// </summary>
	IEnumerator CoroutineInitialize(bool _bShow)
	{
		if (!_bShow)
		{
			yield return new WaitForSeconds(0.4f);
			long bodyItemUID = ZpGlobals.s_ScriptInventoryM.getOriginalBodyItemUID();
			int nItemID = ZpGlobals.s_ScriptInventoryM.GetPaintPartsItemID(bodyItemUID);
			Category_PaintShop.RefreshGridOneItem(nItemID);
		}

        ZpEventListener.Broadcast("OnSelectPaintShopGridItemElement", ZpGUITuningShop.CHECKED_ITTEM_ID_NULL);
	}
}

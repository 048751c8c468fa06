/*
 * Drives the store's package, shout and etc tabs and previews the contents of a selected package
 * on the shared avatar and vehicle model. Selecting a package loads its item ID list, previews the
 * first item, then starts a coroutine that moves to the next item every two seconds; the left and
 * right buttons step the same index by hand and restart that coroutine. Each preview goes through
 * ChangeItem, which swaps the model and picks a camera preset, and then ReFreshUI_ItemInfo, which
 * shows the vehicle or avatar info panel. Switching tabs ends the package preview and either
 * refills or empties the grid owned by StoreManager.
 */
using UnityEngine;

public class ZpStore_StoreManager_EtcCategoryTab : MonoBehaviour
{
	public enum ETC_CATEGORY_TAB
	{
		PACKAGE,
		SHOUT,
		ETC,
		END
	}

	/// <summary>
	/// True while a package is being previewed; it keeps CoroutineChangePackageItem looping and
	/// gates the left and right buttons.
	/// </summary>
	private bool m_bShowPackageItem;

	/// <summary>
	/// Seconds since the last automatic step of the package preview; reaching 2 moves to the next
	/// item.
	/// </summary>
	private float m_fChangTime;

	/// <summary>
	/// Serial number of the selected package; passed as the first argument of ReFreshUI_ItemInfo on
	/// each step so the info panel stays tied to the package.
	/// </summary>
	private int m_nSelectedID = ZpStore.CHECKED_ITTEM_ID_NULL;

	/// <summary>
	/// Index into m_arrayPackageItemID of the item now on the model.
	/// </summary>
	private int m_nCurrentPackageIndex = ZpStore.CHECKED_ITTEM_ID_NULL;

	/// <summary>
	/// Item last applied by ChangeItem; read before the next change to detect that the model is
	/// leaving an avatar item.
	/// </summary>
	private int m_nPrevItemID = ZpStore.CHECKED_ITTEM_ID_NULL;

	private int[] m_arrayPackageItemID;

	public ZpStore_StoreManager StoreManager;

	/// <summary>
	/// Tab currently selected, read through getCurrentCategoryTab.
	/// </summary>
	private ETC_CATEGORY_TAB currentVehiclePartsCategory;

	public GameObject PackageTabMask;

	public GameObject ShoutTabMask;

	public GameObject EtcTabMask;

	public UILabel LabelCommingSoon;

	public UILabel txt_package_tab;

	public UILabel txt_shout_tab;

	public ETC_CATEGORY_TAB getCurrentCategoryTab
	{
		get
		{
			return currentVehiclePartsCategory;
		}
	}

	private void Awake()
	{
		// Subscribes to two named events whose names match private methods below;
		// ResetPackageChangeTime has no other caller in this class.
		ZpEventListener.AddListener("ShowPackageItem", this);
		ZpEventListener.AddListener("ResetPackageChangeTime", this);
		m_bShowPackageItem = false;
		LabelCommingSoon.text = ZpGlobalText.Instance.GetString("Store_EtcList_Description");
		txt_package_tab.text = ZpGlobalText.Instance.GetString("PackageItem_Title");
		txt_shout_tab.text = ZpGlobalText.Instance.GetString("Shout_Title");
	}

	private void OnDestroy()
	{
		ZpEventListener.RemoveListener(this);
	}

	private void OnDisable()
	{
		// Makes sure the camera direct-move flag is off once this panel is hidden.
		ZpCameraManager.m_bSetDirectMove = false;
	}

	public void Show(bool isShow)
	{
		NGUITools.SetActive(base.gameObject, isShow);
		// Initialize runs only when showing, so every reopen starts on the package tab with no
		// selection; hiding leaves the state as it is.
		if (isShow)
		{
			Initialize();
		}
	}

	private void Initialize()
	{
		// Resets to the package tab unconditionally, unlike PressCheckBox_Package, which does
		// nothing when that tab is already selected; the three ID fields return to the null
		// sentinel and the grid is refilled with packages.
		currentVehiclePartsCategory = ETC_CATEGORY_TAB.PACKAGE;
		PackageTabMask.SetActive(false);
		EtcTabMask.SetActive(true);
		ShoutTabMask.SetActive(true);
		m_nSelectedID = ZpStore.CHECKED_ITTEM_ID_NULL;
		m_nCurrentPackageIndex = ZpStore.CHECKED_ITTEM_ID_NULL;
		m_nPrevItemID = ZpStore.CHECKED_ITTEM_ID_NULL;
		StoreManager.RefreshGrid_PackageItem();
		NGUITools.SetActive(LabelCommingSoon.gameObject, false);
	}

	/// <summary>
	/// With _bShow true the package's item list is looked up; if the lookup fails the method
	/// returns with the flag and selection already set and no coroutine started. Otherwise the
	/// first item is previewed, the grid radio marks the package, and the cycling coroutine is
	/// stopped before it is started, so only one instance runs. With false the model goes back to
	/// the vehicle body, the info panel is hidden and cycling stops.
	/// </summary>
	private void ShowPackageItem(bool _bShow, int _nPackageID = -1)
	{
		m_bShowPackageItem = _bShow;
		m_nSelectedID = _nPackageID;
		ZpGlobals.SceneM.MainMenuScene.Store.getsetSelectdItemSN = _nPackageID;
		if (_bShow)
		{
			tagPackageItemInfo _Value;
			if (!ZpGlobals.s_ScriptCSVDataPool.IfShopItemInfo.TryGetPackgeValue(_nPackageID, out _Value))
			{
				return;
			}
			if (_Value != null)
			{
				m_nCurrentPackageIndex = 0;
				StoreManager.Grid.RefreshGridItemElementRadio(_nPackageID);
				m_arrayPackageItemID = _Value.ItemID;
				// Index 0 needs the package's ItemID array to hold at least one entry.
				int nID = m_arrayPackageItemID[m_nCurrentPackageIndex];
				ChangeItem(nID);
				// The second argument is the item ID, not the package; its item type picks the
				// vehicle or avatar panel.
				ReFreshUI_ItemInfo(_nPackageID, nID);
				NGUITools.SetActive(StoreManager.m_ChangeItemViewBtns, true);
				ZpEventListener.Broadcast("ShowChangeItemButton", true);
				StopCoroutine("CoroutineChangePackageItem");
				StartCoroutine("CoroutineChangePackageItem");
			}
		}
		else
		{
			m_nCurrentPackageIndex = ZpStore.CHECKED_ITTEM_ID_NULL;
			StoreManager.Grid.RefreshGridItemElementRadio(ZpStore.CHECKED_ITTEM_ID_NULL);
			ChangeItem(ZpStore.CHECKED_ITTEM_ID_NULL);
			ReFreshUI_ItemInfo(ZpStore.CHECKED_ITTEM_ID_NULL);
			ZpEventListener.Broadcast("ShowChangeItemButton", false);
			StopCoroutine("CoroutineChangePackageItem");
		}
	}

	/// <summary>
	/// Stops cycling and hides the arrow buttons but leaves the model and info panel alone, so the
	/// last previewed item stays on screen.
	/// </summary>
	public void HideChangeItemButton()
	{
		m_nCurrentPackageIndex = -1;
		m_bShowPackageItem = false;
		ZpEventListener.Broadcast("ShowChangeItemButton", false);
		StopCoroutine("CoroutineChangePackageItem");
	}

	/// <summary>
	/// Null sentinel restores the vehicle body, car parts go to ChangeVehicle and anything else
	/// goes to ChangeAvatar. Moving from an avatar item to a car part requests the vehicle camera
	/// first. m_nPrevItemID is updated last, so SetCameraHeight still sees the item shown before
	/// this call.
	/// </summary>
	private void ChangeItem(int _nID, bool _bChangeAni = true)
	{
		bool isCarParts = ZpItemUtil.IsCarParts(_nID);
		if (_nID == ZpStore.CHECKED_ITTEM_ID_NULL)
		{
			ZpSingleton<ZpAvatar>.instance.OnRestoreVehicle(BMVehiclePartsType.BODY, _bChangeAni);
		}
		else if (isCarParts)
		{
			if (ZpItemUtil.IsAvatar(m_nPrevItemID))
			{
				ZpEventListener.Broadcast("OnSendCamera", eModelCameraOption.MainMenu_Store_Vehicle_ShowInfo);
			}
			ZpSingleton<ZpAvatar>.instance.ChangeVehicle(_nID, _bChangeAni, false, false);
		}
		else
		{
			ZpSingleton<ZpAvatar>.instance.ChangeAvatar(_nID, _bChangeAni);
		}
		SetCameraHeight(_nID, isCarParts);
		m_nPrevItemID = _nID;
	}

	/// <summary>
	/// Sends the camera preset for the item: vehicle hide-info for the null sentinel, vehicle
	/// show-info for vehicles, otherwise a preset per avatar class, where TOTO and DISNEY have
	/// their own and every other class shares one. The direct-move flag is raised only when the
	/// previous item was an avatar and is cleared before returning, so it holds just for this
	/// broadcast. Passing END as _AvatarType means the class is looked up from the item.
	/// </summary>
	private void SetCameraHeight(int _nID, bool _bVehicle = true, BMAvatarClass _AvatarType = BMAvatarClass.END)
	{
		if (ZpItemUtil.IsAvatar(m_nPrevItemID))
		{
			ZpCameraManager.m_bSetDirectMove = true;
		}
		if (_nID == ZpStore.CHECKED_ITTEM_ID_NULL)
		{
			ZpEventListener.Broadcast("OnSendCamera", eModelCameraOption.MainMenu_Store_Vehicle_HideInfo);
		}
		else if (_bVehicle)
		{
			ZpEventListener.Broadcast("OnSendCamera", eModelCameraOption.MainMenu_Store_Vehicle_ShowInfo);
		}
		else
		{
			BMAvatarClass bMAvatarClass = ((_AvatarType != BMAvatarClass.END) ? _AvatarType : ZpItemUtil.GetAvatarType(_nID));
			switch (bMAvatarClass)
			{
			case BMAvatarClass.RIO:
			case BMAvatarClass.VANILLA:
			default:
				ZpEventListener.Broadcast("OnSendCamera", eModelCameraOption.MainMenu_Store_Avatar);
				break;
			case BMAvatarClass.TOTO:
				ZpEventListener.Broadcast("OnSendCamera", eModelCameraOption.MainMenu_Store_Avatar_TOTO);
				break;
			case BMAvatarClass.DISNEY:
				ZpEventListener.Broadcast("OnSendCamera", eModelCameraOption.MainMenu_Store_Avatar_DISNEY);
				break;
			}
		}
		ZpCameraManager.m_bSetDirectMove = false;
	}

	/// <summary>
	/// A _SN equal to the null sentinel slides the shared info panel to m_HidePos. Otherwise the
	/// panel is activated and the type of the second argument picks the vehicle or avatar view,
	/// refreshed with both IDs. For other types the panel slides out but the view matching the
	/// current item type tab stays active. Slide time is the scene's m_fDuration less 0.1, so 0.5
	/// gives 0.4.
	/// </summary>
	private void ReFreshUI_ItemInfo(int _SN, int _nPackageID = 0)
	{
		// Returns without changes when the scene manager or main menu scene is missing.
		if (!ZpGlobals.SceneM || !ZpGlobals.SceneM.MainMenuScene)
		{
			return;
		}
		ZpStore store = ZpGlobals.SceneM.MainMenuScene.Store;
		ZpStore_ItemInfo m_ItemInfo = store.m_ItemInfo;
		float durationItem = ZpGlobals.SceneM.MainMenuScene.m_fDuration - 0.1f;
		float hideDelayItem = ZpGlobals.SceneM.MainMenuScene.m_fHideDelay;
		Vector3 localPosition = m_ItemInfo.transform.localPosition;
		if (ZpStore.CHECKED_ITTEM_ID_NULL == _SN)
		{
			ZpGlobals.GlobalGUI.ShowMenu(false, m_ItemInfo.gameObject, durationItem, hideDelayItem, localPosition, m_ItemInfo.m_HidePos);
			return;
		}
		if (!ZpUtility.GetActive(m_ItemInfo.gameObject))
		{
			NGUITools.SetActiveSelf(m_ItemInfo.gameObject, true);
		}
		switch (ZpItemUtil.GetItemType(_nPackageID))
		{
		case ItemType.VEHICLE:
			ZpGlobals.GlobalGUI.ShowMenu(true, m_ItemInfo.gameObject, durationItem, hideDelayItem, localPosition, m_ItemInfo.m_ShowPos);
			m_ItemInfo.AvatarItemInfo.Show(false);
			m_ItemInfo.VehicleItemInfo.Show(true);
			m_ItemInfo.VehicleItemInfo.Refresh(_SN, _nPackageID, false);
			break;
		case ItemType.COSTUME:
			ZpGlobals.GlobalGUI.ShowMenu(true, m_ItemInfo.gameObject, durationItem, hideDelayItem, localPosition, m_ItemInfo.m_ShowPos);
			m_ItemInfo.ShowVehicleInfo(false);
			m_ItemInfo.ShowAvatarInfo(true);
			m_ItemInfo.AvatarItemInfo.Refresh(_SN, _nPackageID, false);
			break;
		default:
			ZpGlobals.GlobalGUI.ShowMenu(false, m_ItemInfo.gameObject, durationItem, hideDelayItem, localPosition, m_ItemInfo.m_HidePos);
			if (StoreManager.ItemTypeCategoryTab.getCurrentItemType == ZpStore_StoreManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE)
			{
				m_ItemInfo.AvatarItemInfo.Show(false);
				m_ItemInfo.VehicleItemInfo.Show(true);
			}
			else
			{
				m_ItemInfo.VehicleItemInfo.Show(false);
				m_ItemInfo.AvatarItemInfo.Show(true);
			}
			break;
		}
	}

	/// <summary>
	/// Loops while m_bShowPackageItem stays true, adding frame time and stepping the index every 2
	/// seconds with wrap-around; with three items the index goes 0, 1, 2, 0. The timer restarts at
	/// 0 on each start, so a button step gives a full 2 seconds before the next automatic one.
	/// </summary>
	private System.Collections.IEnumerator CoroutineChangePackageItem()
	{
		m_fChangTime = 0f;
		while (m_bShowPackageItem)
		{
			m_fChangTime += Time.deltaTime;
			if (m_fChangTime >= 2f)
			{
				m_nCurrentPackageIndex++;
				if (m_nCurrentPackageIndex == m_arrayPackageItemID.Length)
				{
					m_nCurrentPackageIndex = 0;
				}
				int nID = m_arrayPackageItemID[m_nCurrentPackageIndex];
				ChangeItem(nID);
				ReFreshUI_ItemInfo(m_nSelectedID, nID);
				m_fChangTime = 0f;
			}
			yield return new WaitForEndOfFrame();
		}
	}

	/// <summary>
	/// Pushes the next automatic step back a full 2 seconds without changing the item.
	/// </summary>
	private void ResetPackageChangeTime()
	{
		m_fChangTime = 0f;
	}

	/// <summary>
	/// Steps forward with wrap from the last entry to index 0 and restarts the coroutine so its
	/// timer starts over. The sound index is the item's parts type divided by 3 in integer
	/// division, so parts type 7 plays sound 2.
	/// </summary>
	private void PressButton_ChangePackageItemRight()
	{
		if (m_bShowPackageItem)
		{
			StopCoroutine("CoroutineChangePackageItem");
			m_nCurrentPackageIndex++;
			if (m_nCurrentPackageIndex == m_arrayPackageItemID.Length)
			{
				m_nCurrentPackageIndex = 0;
			}
			int packageItemID = m_arrayPackageItemID[m_nCurrentPackageIndex];
			ChangeItem(packageItemID);
			ReFreshUI_ItemInfo(m_nSelectedID, packageItemID);
			ZpPlaySound changeSound = StoreManager.m_ChangeItemViewBtns.GetComponent<ZpPlaySound>();
			changeSound.PlaySoundByIndex((int)ZpItemUtil.GetPartsType(packageItemID) / 3);
			StartCoroutine("CoroutineChangePackageItem");
		}
	}

	/// <summary>
	/// Mirror of the right button: stepping back from index 0 wraps to the last entry, so 0 becomes
	/// 2 for a three-item package.
	/// </summary>
	private void PressButton_ChangePackageItemLeft()
	{
		if (m_bShowPackageItem)
		{
			StopCoroutine("CoroutineChangePackageItem");
			m_nCurrentPackageIndex--;
			if (m_nCurrentPackageIndex < 0)
			{
				m_nCurrentPackageIndex = m_arrayPackageItemID.Length - 1;
			}
			int packageItemID = m_arrayPackageItemID[m_nCurrentPackageIndex];
			ChangeItem(packageItemID);
			ReFreshUI_ItemInfo(m_nSelectedID, packageItemID);
			ZpPlaySound changeSound = StoreManager.m_ChangeItemViewBtns.GetComponent<ZpPlaySound>();
			changeSound.PlaySoundByIndex((int)ZpItemUtil.GetPartsType(packageItemID) / 3);
			StartCoroutine("CoroutineChangePackageItem");
		}
	}

	/// <summary>
	/// Does nothing when the package tab is already selected; otherwise shows the other tabs'
	/// masks, refills the grid with packages, ends any package preview and hides the coming-soon
	/// label.
	/// </summary>
	private void PressCheckBox_Package()
	{
		if (currentVehiclePartsCategory != ETC_CATEGORY_TAB.PACKAGE)
		{
			PackageTabMask.SetActive(false);
			EtcTabMask.SetActive(true);
			ShoutTabMask.SetActive(true);
			currentVehiclePartsCategory = ETC_CATEGORY_TAB.PACKAGE;
			StoreManager.RefreshGrid_PackageItem();
			ShowPackageItem(false);
			ZpEventListener.Broadcast("CloseTweetBox");
			NGUITools.SetActive(LabelCommingSoon.gameObject, false);
		}
	}

	/// <summary>
	/// The shout and etc tabs empty the grid and show the coming-soon label in its place; the
	/// after-update notice dialog opens only when the global GUI exists.
	/// </summary>
	private void PressCheckBox_Shout()
	{
		if (currentVehiclePartsCategory != ETC_CATEGORY_TAB.SHOUT)
		{
			PackageTabMask.SetActive(true);
			EtcTabMask.SetActive(true);
			ShoutTabMask.SetActive(false);
			if (!ZpGlobals.GlobalGUIIsNull())
			{
				ZpGlobals.GlobalGUI.CreateAfterUpdateNoticeDialog();
			}
			currentVehiclePartsCategory = ETC_CATEGORY_TAB.SHOUT;
			StoreManager.Grid.ClearGridItem();
			ShowPackageItem(false);
			ZpEventListener.Broadcast("CloseTweetBox");
			NGUITools.SetActive(LabelCommingSoon.gameObject, true);
		}
	}

	/// <summary>
	/// Same as the shout tab apart from which mask is hidden and which tab is stored.
	/// </summary>
	private void PressCheckBox_Etc()
	{
		if (currentVehiclePartsCategory != ETC_CATEGORY_TAB.ETC)
		{
			PackageTabMask.SetActive(true);
			EtcTabMask.SetActive(false);
			ShoutTabMask.SetActive(true);
			if (!ZpGlobals.GlobalGUIIsNull())
			{
				ZpGlobals.GlobalGUI.CreateAfterUpdateNoticeDialog();
			}
			currentVehiclePartsCategory = ETC_CATEGORY_TAB.ETC;
			StoreManager.Grid.ClearGridItem();
			ShowPackageItem(false);
			ZpEventListener.Broadcast("CloseTweetBox");
			NGUITools.SetActive(LabelCommingSoon.gameObject, true);
		}
	}
}

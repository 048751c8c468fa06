// The start's share of the engine: the store's prefabs, the item gacha and in-app store pop-up with
// its tabs and rows, the gacha's lever and result (see Scenes.cs and PrefabBuilder.cs).
using System;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	private static void RegisterStore()
	{
		Prefab(zpPrefabLoadUtil.kPathPrefabs + "prefabMainMenu(Store)", Store);
		// The display model of each body that the store shows on the vehicle.
		foreach (string part in TableColumn("Table/cs_CarParts", "i_KeyIndex"))
		{
			if (ZpItemUtil.GetPartsType(int.Parse(part)) == ZpInventory.VEHICLE_PARTS.BODY)
			{
				Prefab(s_VehicleDisplayPath + "Bone" + part, VehicleBone);
			}
		}
		Prefab(zpPrefabLoadUtil.kPathGridContents + "prefabStoreManager_Grid_Item", () => StoreRow("prefabStoreManager_Grid_Item", "PressCheckBox_Element"));
		Prefab(zpPrefabLoadUtil.kPathGridContents + "prefabStoreManager_Grid_PackageItem", () => StoreRow("prefabStoreManager_Grid_PackageItem", "PressCheckBox_PackageElement"));
		Prefab(zpPrefabLoadUtil.kPathGridContents + "prefabStoreManager_Grid_VIPItem", () => StoreRow("prefabStoreManager_Grid_VIPItem", "PressCheckBox_Element"));
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "PrefabGachaSystem", GachaSystem);
		Prefab(zpPrefabLoadUtil.kPathMessageBox + "prefabYesorNoMessageBox_WithSlot", () => SlotMessageBox("prefabYesorNoMessageBox_WithSlot"));
		Prefab(zpPrefabLoadUtil.kPathMessageBox + "prefabMessageBoxWithSlot", () => SlotMessageBox("prefabMessageBoxWithSlot"));
		Prefab(zpPrefabLoadUtil.kPathMessageBox + "prefabBuyConfirmPeriodItem", BuyConfirmPeriodItem);
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabMagicBox", MagicBox);
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabItemSpecialStorePopup", SpecialStorePopup);
		Prefab(zpPrefabLoadUtil.kPathGridContents + "PrefabSpecialStore_Premium", SpecialStoreRow);
		Prefab(zpPrefabLoadUtil.kPathMessageBox + "prefabMessageBoxGachaResult", GachaResultBox);
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabItemPackageView", () => ItemView<ZpItemPackageView>("prefabItemPackageView"));
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabSetItemView", () => ItemView<ZpSetItemView>("prefabSetItemView"));
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabItemGachaInappStorePopup", ItemGachaInappStorePopup);
		Prefab(zpPrefabLoadUtil.kPathGridContents + "PrefabContentsItemGacha_GridItem", ItemGachaRow);
		Prefab(zpPrefabLoadUtil.kPathGridContents + "PrefabContentsInappStore_GridItemType2", InappRow);
		Prefab(zpPrefabLoadUtil.kPathGridContents + "PrefabContentsItemGachya_package", () => PrefabBuilder.Build<ZpItemGachaInappStore_InappContentsPackage>("PrefabContentsItemGachya_package"));
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabGachya", GachaLever);
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabGachaResult", GachaResult);
		Prefab(zpPrefabLoadUtil.kPathMessageBox + "prefabYesorNoMessageBox_AppStore", AppStoreMessageBox);
		Prefab(zpPrefabLoadUtil.kPathMessageBox + "prefabYesorNoMessageBox_AppStore_Fixed", AppStoreFixedMessageBox);
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabRecommended", Recommended);
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabInAppStore_Gift", InAppStoreGift);
	}

	// The recommended items that the lobby's pop-up queue shows (ZpPopUpDialogManager's
	// prefebRecommand): the warning, the items' image, a buy button for each of the two items and
	// the close button, which passes on to the queue's next pop-up.
	private static GameObject Recommended()
	{
		GameObject go = PrefabBuilder.Build<ZpRecommended>("prefabRecommended");
		Button("RecommendBuyLeftBtn", go, go, "PressButton_Buy_Left");
		Button("RecommendBuyRightBtn", go, go, "PressButton_Buy_Right");
		Button("RecommendCloseBtn", go, go, "PressButton_Close");
		return go;
	}

	// The store menu: the item type tabs with their sub-tabs (a tap on each, e.g. "AvatarTabBtn
	// OnClick"), the normal, Disney and VIP lists, each a grid in its draggable panel, the info
	// panel of the selected item with its buy buttons, and the shortcuts to the other shops.
	private static GameObject Store()
	{
		ZpStore store = PrefabBuilder.New<ZpStore>("prefabMainMenu(Store)");
		GameObject go = store.gameObject;
		PrefabBuilder.Anchor(go);
		ZpStore_StoreManager manager = Child("StoreManager", go).AddComponent<ZpStore_StoreManager>();
		store.StoreManager = manager;
		store.m_ItemInfo = Child("m_ItemInfo", go).AddComponent<ZpStore_ItemInfo>();
		store.m_ItemInfo.AvatarItemInfo = PrefabBuilder.Fill(Sized(Child("AvatarItemInfo", store.m_ItemInfo.gameObject).AddComponent<ZpStore_AvatarItemInfo>(), 2));
		PrefabBuilder.Fill(store.m_ItemInfo);
		manager.Grid = StoreGrid(manager, "Grid", out manager.DraggablePanel);
		manager.Grid_Disney = StoreGrid(manager, "Grid_Disney", out manager.DraggablePanel_Disney);
		manager.Grid_VIP = StoreGrid(manager, "Grid_VIP", out manager.DraggablePanel_VIP);
		PrefabBuilder.Fill(manager, "GachaDialog");
		PrefabBuilder.Fill(store);

		store.m_ItemInfo.VehicleItemInfo.ButtonBuy.name = "VehicleBuyBtn";
		Tapped(store.m_ItemInfo.VehicleItemInfo.ButtonBuy.gameObject, store.m_ItemInfo.VehicleItemInfo.gameObject, "PressButton_Buy");
		store.m_ItemInfo.AvatarItemInfo.ButtonBuy.name = "AvatarBuyBtn";
		Tapped(store.m_ItemInfo.AvatarItemInfo.ButtonBuy.gameObject, store.m_ItemInfo.AvatarItemInfo.gameObject, "PressButton_Buy");
		ZpStore_StoreManager_ItemTypeCategoryTab tabs = manager.ItemTypeCategoryTab;
		TabButtons(tabs.gameObject, "PressCheckBox_", "Vehicle", "Avatar", "Etc", "VIP", "Bike");
		TabButtons(tabs.VehiclePartsCategoryTab.gameObject, "PressCheckBox_", "Body", "Spoiler", "Wheel", "Paint");
		TabButtons(tabs.AvatarTypeCategoryTab.gameObject, "PressCheckBox_", "Rio", "Vanilla", "Toto");
		TabButtons(tabs.EtcTab.gameObject, "PressCheckBox_", "Package", "Shout");
		// The arrows that turn the shown package's items (the package's change buttons, with
		// their sound).
		manager.m_ChangeItemViewBtns.AddComponent<ZpPlaySound>();
		Button("PackageItemLeftBtn", manager.m_ChangeItemViewBtns, tabs.EtcTab.gameObject, "PressButton_ChangePackageItemLeft");
		Button("PackageItemRightBtn", manager.m_ChangeItemViewBtns, tabs.EtcTab.gameObject, "PressButton_ChangePackageItemRight");
		Tapped(tabs.VIPTab.m_BtnVIPRefresh.gameObject, tabs.VIPTab.gameObject, "PressButton_RefreshVIPItem");
		Button("GoGarageBtn", go, go, "PressButton_GoGarage");
		Button("GoTuningShopBtn", go, go, "PressButton_GoTuningShop");
		return go;
	}

	// A list of the store: the grid (its rows two items wide) in its draggable panel.
	private static ZpStore_StoreManager_Grid StoreGrid(ZpStore_StoreManager manager, string name, out UIDraggablePanel panel)
	{
		panel = Child("DraggablePanel" + name.Substring("Grid".Length), manager.gameObject).AddComponent<UIDraggablePanel>();
		panel.gameObject.AddComponent<UIPanel>();
		GameObject grid = Child(name, panel.gameObject);
		grid.AddComponent<UIGrid>();
		panel.m_Grid = grid.GetComponent<UIGrid>();
		return grid.AddComponent<ZpStore_StoreManager_Grid>();
	}

	// A tab button for each name, "<name>TabBtn", whose tap sends press + name to the tab's script.
	private static void TabButtons(GameObject tab, string press, params string[] names)
	{
		foreach (string name in names)
		{
			PrefabBuilder.Button(Child(name + "TabBtn", tab), tab, press + name);
		}
	}

	// A row of the store's grid: two items, each a check box whose tap selects it (and shows it in
	// the info panel), and the gacha button that a vehicle list starts with.
	private static GameObject StoreRow(string name, string press)
	{
		ZpStore_StoreManager_Grid_Item row = PrefabBuilder.New<ZpStore_StoreManager_Grid_Item>(name);
		row.ItemElementPare = new ZpStore_StoreManager_Grid_Item_Element[2];
		PrefabBuilder.Fill(row);
		foreach (ZpStore_StoreManager_Grid_Item_Element element in row.ItemElementPare)
		{
			element.gameObject.AddComponent<UICheckbox>();
			element.gameObject.AddComponent<ZpPlaySound>();
			PrefabBuilder.Button(element.gameObject, element.gameObject, press);
			Tapped(element.ButtonMagnifier.gameObject, element.gameObject, "PressButton_PackageMagnifier");
		}
		Tapped(row.m_BtnGachapon.gameObject, row.gameObject, "PressButton_Gachapon");
		return row.gameObject;
	}

	// The view of a package's or a set's items: a slot for each of five (its icon and name, which
	// its tween scales in) and the close button; a set's also the marks of the three parts held and
	// of the whole set, and its bonus skill, which its tween scales in.
	private static GameObject ItemView<T>(string name) where T : ZpItemPackageView
	{
		T view = PrefabBuilder.New<T>(name);
		view.m_EquipItems = new GameObject[5];
		ZpSetItemView set = view as ZpSetItemView;
		if (set != null)
		{
			set.CheckingObj = new GameObject[4];
		}
		PrefabBuilder.Fill(view);
		if (set != null)
		{
			set.SetSkillResult.AddComponent<TweenScale>();
		}
		foreach (GameObject slot in view.m_EquipItems)
		{
			slot.AddComponent<TweenScale>();
			Child("Icon", slot).AddComponent<UITexture>();
			Child("Name", slot).AddComponent<UILabel>().font = PrefabBuilder.Font();
		}
		PrefabBuilder.Button(Child("ItemViewCloseBtn", view.m_TweenScale), view.gameObject, "PressButton_Close");
		return view.gameObject;
	}

	// A message box with an item's slot (its icon, name and upgrade dots), and its yes and no
	// buttons.
	private static GameObject SlotMessageBox(string name)
	{
		ZpMessageBoxWithSlot box = PrefabBuilder.Fill(Sized(PrefabBuilder.New<ZpMessageBoxWithSlot>(name), 5));
		Tapped(box.ComfirmButton.gameObject, box.gameObject, "Press_Comfirm");
		Tapped(box.m_SelectItemBtn_2.gameObject, box.gameObject, "Press_Comfirm");
		Tapped(box.CancelButton.gameObject, box.gameObject, "Press_Cancel");
		return box.gameObject;
	}

	// The period item's purchase: a check box for each period with its price (a tap,
	// "m_arrayPriceSlot0 OnClick", picks it), and the confirm button.
	private static GameObject BuyConfirmPeriodItem()
	{
		ZpBuyConfirmPeriodItem box = PrefabBuilder.New<ZpBuyConfirmPeriodItem>("prefabBuyConfirmPeriodItem");
		box.m_arrayPriceSlot = new ZpPeriodPriceSlot[3];
		PrefabBuilder.Fill(box);
		foreach (ZpPeriodPriceSlot slot in box.m_arrayPriceSlot)
		{
			slot.gameObject.AddComponent<BoxCollider>();
			ZpUICheckbox check = slot.gameObject.AddComponent<ZpUICheckbox>();
			check.radioButtonRoot = box.transform;
			check.eventReceiver = slot.gameObject;
			check.functionName = "PressCheckBoxSelectPrice";
		}
		PrefabBuilder.Button(Child("ConfirmBtn", box.m_TweenScale), box.gameObject, "PressButton_Confirm");
		return box.gameObject;
	}

	// The magic box: a box to open one and one to open ten, each with its magic point button
	// ("MagicBoxOnePointBtn OnClick", "MagicBoxTenPointBtn OnClick"), the opening's animation and
	// sound, the results of one and of ten (each with its OK button) and the close button.
	private static GameObject MagicBox()
	{
		ZpMagicBoxNew box = PrefabBuilder.New<ZpMagicBoxNew>("prefabMagicBox");
		box.MagicBoxItems = new ZpMagicBoxItem[2];
		box.popup_result_one = MagicBoxResult(box.gameObject, "popup_result_one", 1);
		box.popup_result_ten = MagicBoxResult(box.gameObject, "popup_result_ten", 10);
		box.ani_magicbox_animation = Child("ani_magicbox_animation", box.gameObject).AddComponent<Animation>();
		box.ani_magicbox_animation.gameObject.AddComponent<ZpPlaySound>();
		MagicBoxInfo(box);
		PrefabBuilder.Fill(box);
		// The box and the pop-ups inside it stay out of the global list, so that a pop-up inside
		// is not moved apart from the box (it cannot move, and its overlap check would not end).
		box.m_bAddPopupList = false;
		box.point_info.m_bAddPopupList = false;
		box.result_info.m_bAddPopupList = false;
		// The pop-ups inside are hidden until a result or a list shows them (their Close hides them).
		foreach (ZpPopupDialogBase inner in new ZpPopupDialogBase[] { box.popup_result_one, box.popup_result_ten, box.point_info, box.result_info })
		{
			inner.gameObject.SetActive(false);
		}
		string[] names = { "MagicBoxOnePointBtn", "MagicBoxTenPointBtn" };
		for (int i = 0; i < box.MagicBoxItems.Length; i++)
		{
			box.MagicBoxItems[i].btn_point.name = names[i];
			Tapped(box.MagicBoxItems[i].btn_point.gameObject, box.MagicBoxItems[i].gameObject, "PressButtonPoint");
		}
		box.btn_close.name = "MagicBoxCloseBtn";
		Button("ManualBtn", box.gameObject, box.gameObject, "PressButton_ShowManual");
		Tapped(box.btn_close.gameObject, box.gameObject, "PressButtonClose");
		return box.gameObject;
	}

	// The magic box's two lists, each opened by its button ("btn_point_info OnClick",
	// "btn_result_info OnClick"): the magic point rows in their draggable panel, and the goods a box
	// may give in their slot.
	private static void MagicBoxInfo(ZpMagicBoxNew box)
	{
		box.point_info = Child("point_info", box.gameObject).AddComponent<ZpMagicBox_PointInfo>();
		box.point_info.m_dragPanel = Child("m_dragPanel", box.point_info.gameObject).AddComponent<UIDraggablePanel>();
		box.point_info.m_dragPanel.gameObject.AddComponent<UIPanel>();
		PrefabBuilder.Fill(box.point_info);
		box.result_info = PrefabBuilder.Fill(Sized(Child("result_info", box.gameObject).AddComponent<ZpMagicBox_ProductList>(), 1));
		box.btn_point_info = Button("btn_point_info", box.gameObject, box.gameObject, "PressButtonPointInfo").GetComponent<UIButton>();
		box.btn_result_info = Button("btn_result_info", box.gameObject, box.gameObject, "PressButtonResultInfo").GetComponent<UIButton>();
	}

	// A result, built apart and then put in the box, so that its slots are its own (not the other
	// result's).
	private static ZpMagicBoxResultPopup MagicBoxResult(GameObject box, string name, int items)
	{
		ZpMagicBoxResultPopup result = PrefabBuilder.New<ZpMagicBoxResultPopup>(name);
		result.result_item_list = new ZpMagicBoxResultItem[items];
		result.m_bAddPopupList = false;
		PrefabBuilder.Fill(result).transform.parent = box.transform;
		PrefabBuilder.Button(Child(name + "_OK", result.m_TweenScale), result.gameObject, "PressButtonConfirm");
		return result;
	}

	// The special store: its premium, character and parts tabs, each with its list of rows, and
	// the close button.
	private static GameObject SpecialStorePopup()
	{
		return TabbedPopup<ZpSpecialStorePopup>("prefabItemSpecialStorePopup", "SpecialStoreCloseBtn", popup =>
		{
			popup.m_tabMenuLeaguePoint = ContentsTab<ZpSpecialStoreTapLeaguePoint>(popup.gameObject, "LeaguePointTab");
			popup.m_tabMenuCharacters = ContentsTab<ZpSpecialStore_TapCharacters>(popup.gameObject, "CharactersTab");
			popup.m_tabMenuCarParts = ContentsTab<ZpSpecialStore_TapCarParts>(popup.gameObject, "CarPartsTab");
			Button("ManualBtn", popup.gameObject, popup.gameObject, "PressButton_ShowManual");
		});
	}

	// A special store row: its prices, and its buy button once the goal is met
	// ("SpecialStoreBuyBtn OnClick").
	private static GameObject SpecialStoreRow()
	{
		ZpSpecialStore_LeaguePoint row = PrefabBuilder.Fill(Sized(PrefabBuilder.New<ZpSpecialStore_LeaguePoint>("PrefabSpecialStore_Premium"), 2));
		row.go_BuyBtn[1].name = "SpecialStoreBuyBtn";
		PrefabBuilder.Button(row.go_BuyBtn[1], row.gameObject, "ItemBuyButten");
		return row.gameObject;
	}

	// The store's gacha: its draw buttons by gold, silver and coupon ("GoldGachaBtn OnClick" ...),
	// the paints' high-grade one, and its cancel button.
	private static GameObject GachaSystem()
	{
		ZpGachaSystem gacha = PrefabBuilder.Fill(PrefabBuilder.New<ZpGachaSystem>("PrefabGachaSystem"));
		UIButton[] buttons = { gacha.btn_gold, gacha.btn_silver, gacha.btn_coupon, gacha.btn_cancel };
		string[] names = { "Gold", "Silver", "Coupon", "Cancel" };
		for (int i = 0; i < buttons.Length; i++)
		{
			buttons[i].name = names[i] + "GachaBtn";
			Tapped(buttons[i].gameObject, gacha.gameObject, i < 3 ? "PressButton" + names[i] + "Gacha" : "PressButtonClose");
		}
		// The paints' high-grade draw, at the gold price ("SilverHighGachaBtn OnClick").
		gacha.btn_silver_high.name = "SilverHighGachaBtn";
		Tapped(gacha.btn_silver_high.gameObject, gacha.gameObject, "PressButtonGoldGacha");
		return gacha.gameObject;
	}

	// The store gacha's result: the item drawn, and the confirm button.
	private static GameObject GachaResultBox()
	{
		ZpMessageBoxGachaResultPop result = PrefabBuilder.Fill(PrefabBuilder.New<ZpMessageBoxGachaResultPop>("prefabMessageBoxGachaResult"));
		PrefabBuilder.Button(Child("GachaResultOKBtn", result.m_TweenScale), result.gameObject, "PressButton_Close");
		return result.gameObject;
	}

	// The item gacha and in-app store: a tab for each goods, each with its list of rows, and the
	// close button.
	private static GameObject ItemGachaInappStorePopup()
	{
		return TabbedPopup<ZpItemGachaInappStorePopup>("prefabItemGachaInappStorePopup", "InappStoreCloseBtn", popup =>
		{
			popup.m_tabMenuItemGacha = ContentsTab<ZpItemGachaInappStoreTabMenu_ItemGacha>(popup.gameObject, "ItemGachaTab");
			popup.m_tabMenuElement = ContentsTab<ZpItemGachaInappStoreTabMenu_Element>(popup.gameObject, "ElementTab");
			popup.m_tabMenuEnergy = ContentsTab<ZpItemGachaInappStoreTabMenu_Energy>(popup.gameObject, "EnergyTab");
			popup.m_tabMenuGameMoney = ContentsTab<ZpItemGachaInappStoreTabMenu_GameMoney>(popup.gameObject, "GameMoneyTab");
			popup.m_tabMenuCash = ContentsTab<ZpItemGachaInappStoreTabMenu_Cash>(popup.gameObject, "CashTab");
			popup.m_tabMenuPackage = ContentsTab<ZpItemGachaInappStoreTabMenu_Package>(popup.gameObject, "PackageTab");
		});
	}

	// A pop-up of tabs: the tabs that addTabs makes, every other reference, and the close button
	// (a tap: "<close> OnClick").
	private static GameObject TabbedPopup<T>(string name, string close, Action<T> addTabs) where T : ZpPopupDialogBase
	{
		T popup = PrefabBuilder.New<T>(name);
		addTabs(popup);
		PrefabBuilder.Fill(popup);
		PrefabBuilder.Button(Child(close, popup.m_TweenScale), popup.gameObject, "PressButton_Close");
		return popup.gameObject;
	}

	// A tab of rows: its check button, and the list controller whose draggable panel (clipped to a
	// row of four cells) lays the rows out on its grid.
	private static T ContentsTab<T>(GameObject parent, string name) where T : ZpUITabMenu_Contents
	{
		T tab = Child(name, parent).AddComponent<T>();
		tab.m_dpeContentsList_Controller = Child("ContentsList", tab.gameObject).AddComponent<ZpContentsListInDraggablePanelEx_Controller>();
		tab.m_dpeContentsList_Controller.m_arrayDpeContents = new ZpContentsListInDraggablePanelEx[1];
		ZpContentsListInDraggablePanelEx list = Child("List", tab.m_dpeContentsList_Controller.gameObject).AddComponent<ZpContentsListInDraggablePanelEx>();
		tab.m_dpeContentsList_Controller.m_arrayDpeContents[0] = list;
		ZpUIDraggablePanelEx panel = Child("DragPanel", list.gameObject).AddComponent<ZpUIDraggablePanelEx_SetPositionEachSize>();
		panel.gameObject.AddComponent<UIPanel>().clipRange = new Vector4(0f, 0f, 1000f, 300f);
		list.m_dragPanelEx = panel;
		panel.m_Grid = Child("Grid", panel.gameObject).AddComponent<UIGrid>();
		panel.m_Grid.arrangement = UIGrid.Arrangement.Horizontal;
		panel.m_Grid.cellWidth = 240f;
		panel.m_Grid.cellHeight = 300f;
		PrefabBuilder.Fill(tab);
		return tab;
	}

	// An item gacha card: a tap on it (or on its purchase button) asks to draw.
	private static GameObject ItemGachaRow()
	{
		ZpItemGachaInappStore_ItemGachaContents row = PrefabBuilder.New<ZpItemGachaInappStore_ItemGachaContents>("PrefabContentsItemGacha_GridItem");
		row.m_BoxCollider = row.gameObject.AddComponent<BoxCollider>();
		row.m_sprClass = new UISprite[2];
		row.mUILbGet = new UILabel[1];
		row.m_gachaGage = GachaGauge(row.gameObject);
		PrefabBuilder.Fill(row);
		PrefabBuilder.Button(row.gameObject, row.gameObject, "PressButton_PurchaseGacha");
		return row.gameObject;
	}

	// The gacha gauge's card: the counts of the three bonus levels (which start at 0), each with the
	// button that draws its bonus.
	private static ZpItemGachaInappStore_GachyaGage GachaGauge(GameObject row)
	{
		ZpItemGachaInappStore_GachyaGage gauge = PrefabBuilder.Fill(Sized(Child("m_gachaGage", row).AddComponent<ZpItemGachaInappStore_GachyaGage>(), 3));
		string[] presses = { "OnPressBonusGachya", "OnPressBonusGachya2", "OnPressBonusGachya3" };
		for (int i = 0; i < 3; i++)
		{
			gauge.m_GageBackNumber[i].text = "0";
			Tapped(gauge.m_BonusButton[i].gameObject, gauge.gameObject, presses[i]);
		}
		return gauge;
	}

	// A goods row of the in-app store: a tap on it buys it; the monthly fixed-price stars' row
	// shows its layout instead, with its own buy button ("CashFixedBuyBtn OnClick").
	private static GameObject InappRow()
	{
		ZpItemGachaInappStore_InappContents row = PrefabBuilder.Build<ZpItemGachaInappStore_InappContents>("PrefabContentsInappStore_GridItemType2").GetComponent<ZpItemGachaInappStore_InappContents>();
		PrefabBuilder.Button(row.gameObject, row.gameObject, "PressButton_Purchase");
		ZpItemGachaInappStore_CashFixed fixedItem = PrefabBuilder.Fill(row.obj_FixedItem.AddComponent<ZpItemGachaInappStore_CashFixed>());
		Button("CashFixedBuyBtn", fixedItem.gameObject, fixedItem.gameObject, "PressButtonBuyFixedItem");
		return row.gameObject;
	}

	// The monthly fixed-price purchase's question: its messages, yes and no, and the button that
	// shows the withdrawal's details.
	private static GameObject AppStoreFixedMessageBox()
	{
		ZpMessageBoxStoreFixed box = PrefabBuilder.Fill(PrefabBuilder.New<ZpMessageBoxStoreFixed>("prefabYesorNoMessageBox_AppStore_Fixed"));
		Tapped(box.ComfirmButton.gameObject, box.gameObject, "Press_Comfirm");
		Tapped(box.CancelButton.gameObject, box.gameObject, "Press_Cancel");
		Button("DetailViewBtn", box.m_TweenScale, box.gameObject, "PressButton_Detailview");
		return box.gameObject;
	}

	// The in-app purchase's question, with its yes and no buttons.
	private static GameObject AppStoreMessageBox()
	{
		ZpMessageBoxStore box = PrefabBuilder.Fill(PrefabBuilder.New<ZpMessageBoxStore>("prefabYesorNoMessageBox_AppStore"));
		Tapped(box.ComfirmButton.gameObject, box.gameObject, "Press_Comfirm");
		Tapped(box.CancelButton.gameObject, box.gameObject, "Press_Cancel");
		return box.gameObject;
	}

	// The gacha machine: its lever, the sound of the draw and the skip button.
	private static GameObject GachaLever()
	{
		ZpItemGachaInappStore_Gachya lever = PrefabBuilder.New<ZpItemGachaInappStore_Gachya>("prefabGachya");
		lever.gameObject.AddComponent<ZpPlaySound>();
		PrefabBuilder.Fill(lever);
		PrefabBuilder.Button(Child("SkipBtn", lever.m_TweenScale), lever.gameObject, "OnPressSkip");
		return lever.gameObject;
	}

	// The draw's result: the ball of one draw, the ten balls of ten draws (a tap on a ball opens
	// it), the OK buttons (the one beside the redraw offer, and the one alone) and the redraw
	// buttons (for stars, for gold).
	private static GameObject GachaResult()
	{
		ZpGachaResult result = PrefabBuilder.Fill(PrefabBuilder.New<ZpGachaResult>("prefabGachaResult"));
		Tapped(result.GachaResultItem.gameObject, result.GachaResultItem.gameObject, "PressButton_Open");
		for (int i = 0; i < 10; i++)
		{
			result.m_ListGachaResultItem.Add(PrefabBuilder.Fill(Child("GachaResultItem" + i, result.gameObject).AddComponent<ZpGachaResultItem>()));
		}
		Tapped(result._OKBtn.gameObject, result.gameObject, "PressButton_Close");
		Tapped(result._OutOKBtn.gameObject, result.gameObject, "PressButton_Close");
		Tapped(result._AgainStarBtn.gameObject, result.gameObject, "PressButton_AgainGachya");
		Tapped(result._AgainGoldBtn.gameObject, result.gameObject, "PressButton_AgainGachya");
		return result.gameObject;
	}

	// The gift store: the star goods to buy for a friend, two to a row of its grid (the row prefab
	// that the grid copies; a tap on a good, "ButtonElement0 OnClick", asks to buy it), and the
	// close button.
	private static GameObject InAppStoreGift()
	{
		ZpInAppStoreGift_Grid_Item row = PrefabBuilder.New<ZpInAppStoreGift_Grid_Item>("prefabInAppStoreGift_Grid_Item");
		row.ButtonElement = new ZpInAppStoreGift_Grid_Item_Element[2];
		PrefabBuilder.Fill(row);
		foreach (ZpInAppStoreGift_Grid_Item_Element element in row.ButtonElement)
		{
			element.gameObject.AddComponent<BoxCollider>();
		}
		ZpInAppStoreGift store = PrefabBuilder.New<ZpInAppStoreGift>("prefabInAppStore_Gift");
		store.GiftStoreManager = Child("GiftStoreManager", store.gameObject).AddComponent<ZpInAppStoreGift_StoreManager>();
		store.GiftStoreManager.Grid = Child("Grid", store.GiftStoreManager.gameObject).AddComponent<ZpInAppStoreGift_Grid>();
		store.GiftStoreManager.Grid.gameObject.AddComponent<UIGrid>();
		store.GiftStoreManager.Grid.prefebInAppStoreGift_Grid_Item = row.gameObject;
		PrefabBuilder.Button(Child("InAppStoreGiftCloseBtn", store.gameObject), store.gameObject, "PressButton_Close");
		return store.gameObject;
	}

	// Gives each array field of the script that is still empty n elements for Fill to make.
	private static T Sized<T>(T script, int n) where T : Component
	{
		foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			if (field.FieldType.IsArray && ((Array)field.GetValue(script)).Length == 0)
			{
				field.SetValue(script, Array.CreateInstance(field.FieldType.GetElementType(), n));
			}
		}
		return script;
	}

	// A button given no UIButton of its own (it holds one already, or its window enables it itself
	// and the menus' switch of all their buttons passes it by): the collider and the message that a
	// tap sends.
	private static GameObject Tapped(GameObject go, GameObject target, string function)
	{
		go.AddComponent<BoxCollider>();
		UIButtonMessage message = go.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = function;
		return go;
	}
}

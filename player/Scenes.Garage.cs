// The start's share of the engine: the garage's and the tuning shop's prefabs (see Scenes.cs and
// PrefabBuilder.cs).
using System;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	private static void RegisterGarage()
	{
		Prefab(zpPrefabLoadUtil.kPathPrefabs + "prefabMainMenu(Garage)", Garage);
		Prefab(zpPrefabLoadUtil.kPathMessageBox + "prefabMessageBox_SelectItem", () => MessageBox<ZpMessageBoxSelectItem>("prefabMessageBox_SelectItem"));
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabPartsEnhancePopup", EnhancePopup);
		Prefab(zpPrefabLoadUtil.kPathGridContents + "prefabEnhance_ConsumeItem", () => TappedRow<ZPGarage_Stat_Enhance_ConsumeGridListItem>("prefabEnhance_ConsumeItem", "PressCheckItem"));
		Prefab(zpPrefabLoadUtil.kPathGridContents + "prefabEnhance_SelectConsumeItem", () => PrefabBuilder.Build<ZpGarage_Stat_Enhance_SelectConsumeItem>("prefabEnhance_SelectConsumeItem"));
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabUpgradePopup", UpgradePopup);
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabPartsItemSellPopup", SellPopup);
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabDisassemblePopup", DisassemblePopup);
		Prefab(zpPrefabLoadUtil.kPathGridContents + "PrefabDisassemble_GridItem", () => TappedRow<ZpGarage_Disassemble_GridListItem>("PrefabDisassemble_GridItem", "PressCheckItem"));
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabDisassembleResultPopup", () =>
		{
			// The disassembly's result: the elements it gave, and its Confirm, which closes it.
			ZpGarage_Disassemble_ResultPopup result = Slots<ZpGarage_Disassemble_ResultPopup>("prefabDisassembleResultPopup", 1).GetComponent<ZpGarage_Disassemble_ResultPopup>();
			Button("DisassembleResultOKBtn", result.m_TweenScale, result.gameObject, "PressButton_Close");
			return result.gameObject;
		});
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabPartsAlchemy", AlchemyPopup);
		Prefab(zpPrefabLoadUtil.kPathGridContents + "PrefabPartsAlchemy_GridItem", () => TappedRow<ZpGarage_PartsAlchemy_GridListItem>("PrefabPartsAlchemy_GridItem", "PressCheckItem"));
		Prefab(zpPrefabLoadUtil.kPathGridContents + "Prefab_IllustratedBook_SerchItem", () => PopupListRow("Prefab_IllustratedBook_SerchItem"));
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabPartsAlchemyResultPopup", () => AnimatedResult<ZpGarage_PartsAlchemy_ResultPopup, ZpGarage_PartsAlchemy_ResultEffect>("prefabPartsAlchemyResultPopup"));
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabPartsEvolution", EvolutionPopup);
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabPartsEvolutionResultPopup", () => AnimatedResult<PartsEvolution_ResultPopup, PartsEvolution_ResultEffect>("prefabPartsEvolutionResultPopup"));
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabAllSynthesisPopup", SynthesisPopup);
		Prefab(zpPrefabLoadUtil.kPathGridContents + "PrefabSynthesis_GridItem", () => TappedRow<ZpGarage_Compose_Element_GridItem>("PrefabSynthesis_GridItem", "PressCheckItem"));
		Prefab(zpPrefabLoadUtil.kPathMessageBox + "prefabMessageComposeResult", () =>
		{
			// The compose's result: the elements made, and its Confirm, which closes it.
			ZpGarage_Composs_Element_Result result = PrefabBuilder.Fill(PrefabBuilder.New<ZpGarage_Composs_Element_Result>("prefabMessageComposeResult"));
			Button("ComposeResultOKBtn", result.m_TweenScale, result.gameObject, "PressButton_Close");
			return result.gameObject;
		});
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabGetRoutePopup", GetRoutePopup);
		Prefab(zpPrefabLoadUtil.kPathPrefabs + "prefabMainMenu(Tuning)", TuningShop);
		Prefab(zpPrefabLoadUtil.kPathGridContents + "prefabTuningShop_PaintItem", PaintRow);
		Prefab(zpPrefabLoadUtil.kPathGridContents + "prefabTuningShop_RecipeItem", RecipeRow);
		Prefab(zpPrefabLoadUtil.kPathGridContents + "prefabTuningShop_Ingredient", () =>
		{
			ZpTuningShop_Making_Grid_IngredientItem row = PrefabBuilder.New<ZpTuningShop_Making_Grid_IngredientItem>("prefabTuningShop_Ingredient");
			row.ItemElementPare = new ZpTuningShop_Making_Grid_IngredientItem_Element[2];
			return PrefabBuilder.Fill(row).gameObject;
		});
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabStarEffects", () => PrefabBuilder.Build<ZpEffectFallingStar>("prefabStarEffects"));
		Prefab(zpPrefabLoadUtil.kPathMessageBox + "prefabMessageBoxExpertSkillGacha", () =>
		{
			ZpMessageBoxExpertSkillGacha box = PrefabBuilder.Fill(PrefabBuilder.New<ZpMessageBoxExpertSkillGacha>("prefabMessageBoxExpertSkillGacha"));
			Button("SkillGachaOKBtn", box.m_TweenScale, box.gameObject, "PressButton_OK");
			return box.gameObject;
		});
		Prefab(zpPrefabLoadUtil.kPathEffect + "prefabMaking_Effect", () => PrefabBuilder.Build<ZpTuningShop_Making_Effect>("prefabMaking_Effect"));
		Prefab(zpPrefabLoadUtil.kPathGridContents + "PrefabPartsItemSell_GridItem", () => TappedRow<ZpGarage_PartsItemSell_GridListItem>("PrefabPartsItemSell_GridItem", "PressCheckItem"));
		Prefab(zpPrefabLoadUtil.kPathGridContents + "PrefabPartsItemSell_SelectedItem", () => TappedRow<ZpGarage_PartsItemSell_SelectedItemInfo>("PrefabPartsItemSell_SelectedItem", "PressButton_Unselected"));
		Prefab(zpPrefabLoadUtil.kPathGridContents + "prefabContentsExpertSkillPreView", () =>
		{
			// A skill of the preview: a tap on its icon ("IconController OnClick") opens its detail.
			ZpContentsExpertSkillPreView row = PrefabBuilder.Fill(PrefabBuilder.New<ZpContentsExpertSkillPreView>("prefabContentsExpertSkillPreView"));
			PrefabBuilder.Button(row.IconController, row.gameObject, "PressButton_IconTouch");
			return row.gameObject;
		});
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabExpertSkillDetail", ExpertSkillDetail);
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabExpertSkillGuide", ExpertSkillGuide);
		Prefab(zpPrefabLoadUtil.kPathGridContents + "prefabContentsExpertSkillGuide", () => TappedRow<ZpContentsExpertSkillGuide>("prefabContentsExpertSkillGuide", "PressButton_TouchIcon"));
		Prefab(zpPrefabLoadUtil.kPathEffect + "prefabCarPartsLevelUpgradeEffect", () => new GameObject("prefabCarPartsLevelUpgradeEffect", typeof(BlankEffect)));
		Prefab(zpPrefabLoadUtil.kPathGridContents + "prefabGarageManager_Grid_Item", () => GridRow<ZpGarage_Grid_Item_Element>("prefabGarageManager_Grid_Item", "PressCheckBox_Element"));
		Prefab(zpPrefabLoadUtil.kPathGridContents + "prefabGarageManager_Grid_MakingItem", () => GridRow<ZpGarage_Grid_Item_MakingElement>("prefabGarageManager_Grid_MakingItem", "PressCheckBox_Element"));
	}

	// The garage: its three menus, the item tabs (each a check box of one group that tells the tab
	// manager of a tap), the grid of items, the buttons of the right menu and the part's info, and
	// the shortcut to the tuning shop.
	private static GameObject Garage()
	{
		ZpGarage garage = PrefabBuilder.Fill(PrefabBuilder.New<ZpGarage>("prefabMainMenu(Garage)"), "m_disassemble", "m_partsAlchemy", "m_StatEnhanceManager");
		GameObject go = garage.gameObject;
		PrefabBuilder.Anchor(go);

		ZpGarage_GarageManager_ItemTypeCategoryTab tabs = garage.m_bottomMenu.m_garageMng.m_itemTypeCategoryTab;
		tabs.ClassArrow = new UISprite[] { Child("ClassArrow0", tabs.gameObject).AddComponent<UISprite>(), Child("ClassArrow1", tabs.gameObject).AddComponent<UISprite>() };
		tabs.LevelArrow = new UISprite[] { Child("LevelArrow0", tabs.gameObject).AddComponent<UISprite>(), Child("LevelArrow1", tabs.gameObject).AddComponent<UISprite>() };
		tabs.LabelArrow = new UILabel[] { Label("LabelArrow0", tabs.gameObject), Label("LabelArrow1", tabs.gameObject) };
		Tab(tabs.m_checkBoxBodyTab, tabs.transform, tabs.gameObject, "PressCheckBox_Vehicle_Body");
		Tab(tabs.m_checkBoxSpoilerTab, tabs.transform, tabs.gameObject, "PressCheckBox_Vehicle_Spoiler");
		Tab(tabs.m_checkBoxWheelTab, tabs.transform, tabs.gameObject, "PressCheckBox_Vehicle_Wheel");
		Tab(tabs.m_checkBoxCharacterTab, tabs.transform, tabs.gameObject, "PressCheckBox_Character");
		Tab(tabs.m_checkBoxRecipeTab, tabs.transform, tabs.gameObject, "PressCheckBox_Recipe");
		Tab(tabs.m_checkBoxElementTab, tabs.transform, tabs.gameObject, "PressCheckBox_Element");
		Tab(tabs.m_checkBoxEvolutionKitsTab, tabs.transform, tabs.gameObject, "PressCheckBox_EvolutionKits");
		// The bike tab is a button: its tap hands its object to the tab manager.
		PrefabBuilder.Button(tabs.m_checkBoxBikeTab.gameObject, tabs.gameObject, "PressCheckBox_Bike");

		ZpGarage_MenuRight right = garage.m_rightMenu;
		right.m_infoRecipe.m_arrayIngredientInfo = new ZpGarage_InfoRecipe_IngredientInfo[4];
		PrefabBuilder.Fill(right.m_infoRecipe);
		PrefabBuilder.Button(right.m_infoRecipe.m_btnMakingGameMoney.gameObject, right.m_infoRecipe.gameObject, "PressButton_Making");
		// The infos' get-route buttons: a recipe's own and its ingredients' (each slot's tap), an
		// element's routes (three, as its handlers) and an evolution kit's (hidden until the info
		// shows an item's routes), and a character's.
		Button("GetRecipeRouteBtn", right.m_infoRecipe.gameObject, right.m_infoRecipe.gameObject, "PressButton_GetRecipe");
		for (int i = 0; i < 4; i++)
		{
			PrefabBuilder.Button(right.m_infoRecipe.m_arrayIngredientInfo[i].gameObject, right.m_infoRecipe.gameObject, "PressButton_GetRecipe" + (i + 1) + "Popup");
		}
		right.m_infoElement.m_arrayObjGetRouteBtn = new GameObject[3];
		right.m_infoElement.m_arrayLabelGetRouteBtn = new UILabel[3];
		PrefabBuilder.Fill(right.m_infoElement);
		for (int i = 0; i < 3; i++)
		{
			PrefabBuilder.Button(right.m_infoElement.m_arrayObjGetRouteBtn[i], right.m_infoElement.gameObject, "PressButton_GetRoute" + (i + 1)).SetActive(false);
		}
		Button("GetCharacterRouteBtn", right.m_infoCharacter.gameObject, right.m_infoCharacter.gameObject, "PressButton_GetCharacterPopup");
		right.m_InfoEvolutionKits.mArr_GetRouteBtn = new GameObject[1];
		right.m_InfoEvolutionKits.mArrLabel_GetRouteBtn = new UILabel[1];
		PrefabBuilder.Fill(right.m_InfoEvolutionKits);
		PrefabBuilder.Button(right.m_InfoEvolutionKits.mArr_GetRouteBtn[0], right.m_InfoEvolutionKits.gameObject, "PressButton_GetRoute1").SetActive(false);
		Button("StatEnhanceBtn", right.gameObject, right.gameObject, "PressButton_StatEnhance");
		Button("SynthesisPartsBtn", right.gameObject, right.gameObject, "PressButton_AllSynthesisPopupPartsPopup");
		Button("DecomposeBtn", right.m_infoVehicle.gameObject, right.m_infoVehicle.gameObject, "PressButtonItemDecompose");
		PrefabBuilder.Button(right.go_btn_disassemble, right.gameObject, "PressButton_DisassemblePopup");
		PrefabBuilder.Button(right.go_btn_PartsAlchemy, right.gameObject, "PressButton_PartsAlchemyPopup");
		PrefabBuilder.Button(right.go_btn_partsItemSell, right.gameObject, "PressButton_PartsItemSell");
		PrefabBuilder.Button(right.go_btn_Synthesis, right.gameObject, "PressButton_AllSynthesisComposePopup");
		Button("GarageManualBtn", right.gameObject, right.gameObject, "PresButton_ShowGarageManual");
		ZpGarage_InfoVehicle_UpgradeInfo upgrade = right.m_infoVehicle.m_upgradeInfo;
		upgrade.gameObject.AddComponent<ZpPlaySound>();
		PrefabBuilder.Button(upgrade.m_btnUpgradePopup.gameObject, upgrade.gameObject, "PressButton_UpgradePopup");
		PrefabBuilder.Button(upgrade.m_btnSkillUpgradePopup.gameObject, upgrade.gameObject, "PressButton_SkillUpgradePopup");
		// Shown while a skill's upgrade runs: completes it at once, for stars.
		PrefabBuilder.Button(upgrade.m_objSkillUpgradingBtn, upgrade.gameObject, "PressButton_SkillUpgradeImmediately");
		Button("UpgradeGameMoneyBtn", upgrade.gameObject, upgrade.gameObject, "PressButton_UpgradeGameMoney");
		Button("UpgradeCashBtn", upgrade.gameObject, upgrade.gameObject, "PressButton_UpgradeCash");
		PrefabBuilder.Button(upgrade.mBtn_PartsEvolution.gameObject, right.m_infoVehicle.gameObject, "PressButton_PartsEvolution");
		PrefabBuilder.Button(right.m_infoVehicle.m_btnSkillGachaFree.gameObject, right.m_infoVehicle.gameObject, "PressButton_SkillGachFree");
		PrefabBuilder.Button(right.m_infoVehicle.m_btnSkillGachaCash.gameObject, right.m_infoVehicle.gameObject, "PressButton_SkillGachaCash");
		PrefabBuilder.Button(right.m_infoVehicle.m_btnSkillGachaCoupon.gameObject, right.m_infoVehicle.gameObject, "PressButton_SkillGachaCoupon");
		Button("GetRouteBtn", right.m_infoVehicle.gameObject, right.m_infoVehicle.gameObject, "PressButton_GetVehiclePartsPopup");
		PrefabBuilder.Button(right.m_infoVehicle.m_btnSetItemInfoPopup.gameObject, right.m_infoVehicle.gameObject, "PressButton_SetItemInfoPopup");
		Button("GoTuningShopBtn", go, go, "PressButton_GoTuningShop");
		// Shown once the info shows a locked property.
		PrefabBuilder.Button(right.m_infoCharacter.m_btnSkillUnlock.gameObject, right.m_infoCharacter.gameObject, "PressButton_CharacterSkillUnlock").SetActive(false);
		return go;
	}

	// A skill's detail: its icon, name and text, the parts that give it (three slots in the
	// lobby's layout, one in the store's and the garage's), its guide button and close button.
	private static GameObject ExpertSkillDetail()
	{
		ZpExpertSkillDetail detail = PrefabBuilder.Fill(Sized(PrefabBuilder.New<ZpExpertSkillDetail>("prefabExpertSkillDetail"), 3));
		Button("SkillGuideBtn", detail.m_TweenScale, detail.gameObject, "PressButton_OpenGuide");
		Button("SkillDetailCloseBtn", detail.m_TweenScale, detail.gameObject, "PressButton_Close");
		return detail.gameObject;
	}

	// The skills' guide: the list of the skills of the detail's kind (a row each, whose tap focuses
	// it), the focused skill's icon, name and text, and the close button.
	private static GameObject ExpertSkillGuide()
	{
		ZpExpertSkillGuide guide = PrefabBuilder.Fill(PrefabBuilder.New<ZpExpertSkillGuide>("prefabExpertSkillGuide"));
		guide.m_ExpertSkillList.gameObject.AddComponent<UIGrid>();
		Button("SkillGuideCloseBtn", guide.m_TweenScale, guide.gameObject, "PressButton_Close");
		return guide.gameObject;
	}

	// The stat enhance pop-up: the part and its stats, the material grid with its tabs and sort
	// buttons, the chosen materials, and the enhance button.
	private static GameObject EnhancePopup()
	{
		ZpGarage_Stat_Enhance_Manager popup = PrefabBuilder.New<ZpGarage_Stat_Enhance_Manager>("prefabPartsEnhancePopup");
		popup.mArrCheckBtn_Tab = new ZpUICheckbox[3];
		popup.mArrCheckBtn_Sort = new ZpUICheckbox[2];
		popup.mArrSpr_SortType = new UISprite[2];
		PrefabBuilder.Fill(popup);
		ZpGarage_Stat_Enhance_PartsStatInfo stats = popup.m_PartsStatInfo;
		int count = System.Enum.GetValues(typeof(ZpGarage_Stat_Enhance_PartsStatInfo.E_STAT_TYPE)).Length;
		stats.mArrLabel_Title = new UILabel[count];
		stats.mArrLabel_Stat = new UILabel[count];
		stats.mArrLabel_EnhanceStat = new UILabel[count];
		stats.mArrSlider_Stat = new UISlider[count];
		stats.mArrSlider_EnhanceStat = new UISlider[count];
		PrefabBuilder.Fill(stats);
		foreach (ZpUICheckbox tab in popup.mArrCheckBtn_Tab)
		{
			tab.radioButtonRoot = popup.transform;
		}
		popup.mArrCheckBtn_Tab[0].isChecked = true;
		PrefabBuilder.Button(popup.mEnhanceButton.gameObject, popup.gameObject, "PressButton_Enhance");
		PrefabBuilder.Button(popup.mEnhanceStarButton.gameObject, popup.gameObject, "PressButton_EnhanceStar");
		Button("EnhanceCloseBtn", popup.m_TweenScale, popup.gameObject, "PressBtn_Close");
		return popup.gameObject;
	}

	// The pop-up that asks how to pay for a skill's upgrade: in game money or in cash.
	private static GameObject UpgradePopup()
	{
		GameObject go = PrefabBuilder.Build<ZpUpgradePopUp>("prefabUpgradePopup");
		Button("PayGameMoneyBtn", go, go, "PressButton_UpgradeGameMoney");
		Button("PayCashBtn", go, go, "PressButton_UpgradeCash");
		return go;
	}

	// The sell pop-up: its controller's part tabs and sort boxes (two groups), the grid of the parts
	// that may be sold, the chosen parts and the sell button.
	private static GameObject SellPopup()
	{
		ZpGarage_PartsItemSellPopup popup = PrefabBuilder.Fill(PrefabBuilder.New<ZpGarage_PartsItemSellPopup>("prefabPartsItemSellPopup"));
		ZpGarage_PartsItemSell_Controller controller = popup.m_partsItemSellController;
		PrefabBuilder.Button(controller.m_btnAllDeselct.gameObject, controller.gameObject, "PressButton_AllDeselect");
		Button("SellCloseBtn", popup.m_TweenScale, popup.gameObject, "PressButton_Close");
		return PartsPopup(popup, controller, controller.m_btnPartsItemSell, "PressButton_PartsItemSell");
	}

	// The disassemble pop-up: as the sell pop-up, with the ten slots of the chosen parts.
	private static GameObject DisassemblePopup()
	{
		ZpGarage_DisassemblePopup popup = PrefabBuilder.Fill(PrefabBuilder.New<ZpGarage_DisassemblePopup>("prefabDisassemblePopup"), "m_resultPopup");
		ZpGarage_Disassemble_Controller controller = popup.m_disassembleController;
		controller.m_selectedList.m_arraySelectedItemInfoList = new ZpGarage_Disassemble_SelectedItemInfo[10];
		controller.m_selectedList.m_nItemListHeight = 100;
		PrefabBuilder.Fill(controller.m_selectedList);
		UnderInfoRoot(controller.m_selectedList.m_arraySelectedItemInfoList);
		Button("ManualBtn", popup.gameObject, popup.gameObject, "PressButton_ShowManual");
		PrefabBuilder.Button(controller.m_btnAllDeselct.gameObject, controller.gameObject, "PressButton_AllDeselect");
		Button("DisassembleCloseBtn", popup.m_TweenScale, popup.gameObject, "PressButton_Close");
		return PartsPopup(popup, controller, controller.m_btnDisassemble, "PressButton_Disassemble");
	}

	// The alchemy pop-up: as the sell pop-up, with the two slots of the chosen parts, the grade list
	// of its grid, and its second button, which pays in stars; its script is a panel, so the
	// pop-up that opens it and closes it by its close button sits beside it.
	private static GameObject AlchemyPopup()
	{
		ZpGarage_PartsAlchemyPopup popup = PrefabBuilder.Fill(PrefabBuilder.New<ZpGarage_PartsAlchemyPopup>("prefabPartsAlchemy"), "m_resultPopup");
		ZpGarage_PartsAlchemy_Controller controller = popup.m_PartsAlchemyController;
		controller.m_selectedList.m_arraySelectedItemInfoList = new ZpGarage_PartsAlchemy_SelectedItemInfo[2];
		PrefabBuilder.Fill(controller.m_selectedList);
		UnderInfoRoot(controller.m_selectedList.m_arraySelectedItemInfoList);
		PrefabBuilder.Button(controller.m_btnPartsAlchemyStar.gameObject, controller.gameObject, "PressButton_PartsAlchemyStar");
		Button("ManualBtn", popup.gameObject, popup.gameObject, "PressButton_ShowManual");
		PrefabBuilder.Button(controller.m_btnAllDeselect.gameObject, controller.gameObject, "PressButton_AllDeselect");
		// The grade list's tap opens or closes its rows.
		PrefabBuilder.Button(controller.m_popupListClassSort.gameObject, controller.m_popupListClassSort.gameObject, "PressButton_ShowList");
		Button("AlchemyCloseBtn", PrefabBuilder.Fill(popup.gameObject.AddComponent<ZpPopupDialogBase>()).m_TweenScale, popup.gameObject, "PressButton_Close");
		return PartsPopup(popup, controller, controller.m_btnPartsAlchemy, "PressButton_PartsAlchemy");
	}

	// A result pop-up whose script sits under the root it shows and moves (its m_root), with its
	// three result slots, its one button (Skip, then Confirm) and its two animators: the pop-up's
	// own, whose clip shows the confirm button, and the effect's, on a child with the relay
	// TEffect, whose clip hides the skip button and then plays the result's effect. A skip moves
	// the effect's clip past its first event and the pop-up's to 0.135 of its clip, still before
	// the confirm.
	private static GameObject AnimatedResult<T, TEffect>(string name) where T : Component where TEffect : Component
	{
		GameObject root = new GameObject(name);
		GameObject popup = Slots<T>("ResultPopup", 3, script =>
		{
			typeof(T).GetField("m_root").SetValue(script, root);
			typeof(T).GetField("m_animationAlchemyRoot").SetValue(script, PlayingAnimator(script.gameObject, 10f, (2f, "ShowConfirmButton")));
			GameObject effect = Child("ResultEffect", script.gameObject);
			typeof(TEffect).GetField("m_resultPopup").SetValue(effect.AddComponent<TEffect>(), script);
			typeof(T).GetField("m_animationAlchemy").SetValue(script, PlayingAnimator(effect, 2f, (1.2f, "HideSkipButton"), (1.3f, "ShowResultEffect")));
		});
		popup.transform.parent = root.transform;
		PrefabBuilder.Button(((UIButton)typeof(T).GetField("m_btnOK").GetValue(popup.GetComponent<T>())).gameObject, popup, "PressButton_Skip");
		return root;
	}

	// An animator on go whose one clip, length seconds long, raises the events (its time, the
	// function it calls on go) as it plays.
	private static Animator PlayingAnimator(GameObject go, float length, params (float time, string function)[] events)
	{
		AnimationClip clip = new AnimationClip { name = go.name, length = length };
		clip.events = Array.ConvertAll(events, e => new AnimationEvent { time = e.time, functionName = e.function });
		Animator animator = go.AddComponent<Animator>();
		animator.runtimeAnimatorController = new RuntimeAnimatorController { animationClips = new[] { clip } };
		return animator;
	}

	// The evolution pop-up: the part, the kits it takes, the part it becomes and the evolve button.
	private static GameObject EvolutionPopup()
	{
		PartsEvolution_Manager popup = PrefabBuilder.Fill(PrefabBuilder.New<PartsEvolution_Manager>("prefabPartsEvolution"));
		PartsEvolution_Controller controller = popup.m_PartsEvolutionController;
		PrefabBuilder.Button(controller.mBtn_PartsEvolution.gameObject, controller.gameObject, "PressButton_PartsEvolution");
		Button("EvolutionCloseBtn", popup.m_TweenScale, popup.gameObject, "PressButton_ClosePartsEvolution");
		return popup.gameObject;
	}

	// The synthesis pop-up: a window for each of its tabs (parts, elements, evolution kits) holding
	// that tab's panel (the parts' with the two slots of the chosen parts), hidden until the tab is
	// shown; the element window lists the elements that can
	// be made, and the chosen one's count and compose button.
	private static GameObject SynthesisPopup()
	{
		prefabAllSynthesisPopup popup = PrefabBuilder.New<prefabAllSynthesisPopup>("prefabAllSynthesisPopup");
		popup.checkBtn = new ZpUICheckbox[3];
		popup.menuWindow = new GameObject[3];
		PrefabBuilder.Fill(popup, "m_resultPopup");
		popup.PartsAlchemy.transform.parent = popup.menuWindow[0].transform;
		popup.PartsAlchemy.m_PartsAlchemyController.m_selectedList.m_arraySelectedItemInfoList = new ZpGarage_PartsAlchemy_SelectedItemInfo[2];
		PrefabBuilder.Fill(popup.PartsAlchemy.m_PartsAlchemyController.m_selectedList);
		UnderInfoRoot(popup.PartsAlchemy.m_PartsAlchemyController.m_selectedList.m_arraySelectedItemInfoList);
		popup.ElementCompose.transform.parent = popup.menuWindow[1].transform;
		popup.EvolutionKitsCompose.transform.parent = popup.menuWindow[2].transform;
		foreach (GameObject window in popup.menuWindow)
		{
			window.SetActive(false);
		}
		ZpGarage_Compose_Element compose = popup.ElementCompose;
		ZpGarage_Compose_Element_GridList list = compose.Compose_Element_Inventory.item_grid_stuff;
		ZpUIDraggablePanelEx listPanel = Child("ListPanel", list.gameObject).AddComponent<ZpUIDraggablePanelEx>();
		listPanel.m_prefebContentsName = "PrefabSynthesis_GridItem";
		list.m_dragPanel = listPanel;
		ZpGarage_Compose_Element_Ingredient ingredient = compose.element_compose;
		PrefabBuilder.Button(ingredient.btnPlusCount.gameObject, ingredient.gameObject, "PressButtonPlusCount");
		PrefabBuilder.Button(ingredient.btnMinusCount.gameObject, ingredient.gameObject, "PressButtonMinusCount");
		PrefabBuilder.Button(ingredient.btnNumberPad.gameObject, ingredient.gameObject, "PressButtonNumpad");
		// The number pad: its digits (each named by its digit, "0".."9"), the max, delete and
		// confirm buttons. The pop-up stays out of the global list, so that the number pad inside
		// is not moved apart from it (it cannot move, and its overlap check would not end).
		popup.m_bAddPopupList = false;
		GameObject numpad = ingredient.obj_Numpad.gameObject;
		for (int digit = 0; digit < 10; digit++)
		{
			Button(digit.ToString(), ingredient.obj_Numpad.m_TweenScale, numpad, "PressButton_Num");
		}
		Button("NumpadMaxBtn", ingredient.obj_Numpad.m_TweenScale, numpad, "PressButton_MaxCount");
		Button("NumpadDelBtn", ingredient.obj_Numpad.m_TweenScale, numpad, "PressButton_Del");
		Button("NumpadConfirmBtn", ingredient.obj_Numpad.m_TweenScale, numpad, "PressButton_Cunfirm");
		PrefabBuilder.Button(ingredient.btnCompose.gameObject, compose.gameObject, "PressButtonCompose");
		Button("SynthesisCloseBtn", popup.m_TweenScale, popup.gameObject, "PressButton_Close");
		return popup.gameObject;
	}

	// The pop-up that tells where an item is got: a set of one, two or three route buttons.
	private static GameObject GetRoutePopup()
	{
		ZpGarage_GetItemRoute popup = PrefabBuilder.Fill(PrefabBuilder.New<ZpGarage_GetItemRoute>("prefabGetRoutePopup"));
		GameObject go = popup.gameObject;
		PrefabBuilder.Button(popup.m_objBtnSet1, go, "PressButton_Set1");
		Button("Set2A", popup.m_objBtnSet2, go, "PressButton_Set2A");
		Button("Set2B", popup.m_objBtnSet2, go, "PressButton_Set2B");
		Button("Set3A", popup.m_objBtnSet3, go, "PressButton_Set3A");
		Button("Set3B", popup.m_objBtnSet3, go, "PressButton_Set3B");
		Button("Set3C", popup.m_objBtnSet3, go, "PressButton_Set3C");
		return go;
	}

	// A parts pop-up's check boxes, each telling the controller of its tap: its part tabs in one
	// group, its sort boxes in another.
	private static readonly string[,] s_PartCheckBoxes =
	{
		{ "m_checkBoxBodyTab", "PressCheckButton_BodyTab" }, { "m_checkBoxSpoilerTab", "PressCheckButton_SpoilerTab" }, { "m_checkBoxWheelTab", "PressCheckButton_WheelTab" },
		{ "m_checkBoxClassSort", "PressCheckButton_SortInClass" }, { "m_checkBoxUpgradeSort", "PressCheckButton_SortInUpgradeLevel" },
	};

	// The rest of a parts pop-up (sell, disassemble, alchemy): the check boxes of its controller
	// under the pop-up's tab and sort roots, and the button that sends function to the controller.
	private static GameObject PartsPopup(Component popup, Component controller, Component button, string function)
	{
		for (int i = 0; i < s_PartCheckBoxes.GetLength(0); i++)
		{
			FieldInfo field = controller.GetType().GetField(s_PartCheckBoxes[i, 0]);
			if (field != null)
			{
				GameObject root = (GameObject)popup.GetType().GetField(i < 3 ? "m_objTabBtnRoot" : "m_objSortBtnRoot").GetValue(popup);
				Tab((ZpUICheckbox)field.GetValue(controller), root.transform, controller.gameObject, s_PartCheckBoxes[i, 1]);
			}
		}
		PrefabBuilder.Button(button.gameObject, controller.gameObject, function);
		return popup.gameObject;
	}

	// The slots of the chosen parts: each one's icon, name, level, class and rare mark sit under its
	// info root, which the slot hides while it holds no part.
	private static void UnderInfoRoot(Component[] slots)
	{
		foreach (Component slot in slots)
		{
			Transform root = ((GameObject)slot.GetType().GetField("m_objItemInfoRoot").GetValue(slot)).transform;
			foreach (string field in new[] { "m_textureItemIcon", "m_labelItemName", "m_labelUpgradeLV", "m_spriteClass", "m_objRare" })
			{
				object widget = slot.GetType().GetField(field).GetValue(slot);
				(widget is GameObject ? ((GameObject)widget).transform : ((Component)widget).transform).parent = root;
			}
		}
	}

	// A pop-up whose arrays (its result slots) each hold count elements, and whose fields set
	// before the fill (if any) are kept.
	private static GameObject Slots<T>(string name, int count, Action<T> before = null) where T : Component
	{
		T script = PrefabBuilder.New<T>(name);
		foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
		{
			if (field.FieldType.IsArray)
			{
				field.SetValue(script, Array.CreateInstance(field.FieldType.GetElementType(), count));
			}
		}
		if (before != null)
		{
			before(script);
		}
		return PrefabBuilder.Fill(script).gameObject;
	}

	// A grid row whose tap sends function to its script.
	private static GameObject TappedRow<T>(string name, string function) where T : Component
	{
		GameObject row = PrefabBuilder.Build<T>(name);
		return PrefabBuilder.Button(row, row, function);
	}

	// The tuning shop: its paint shop (the grid of paints, the MAKE tab's making list with its
	// recipe and ingredient tabs) beside the info of the chosen paint or recipe, which both hold;
	// its tab buttons, the buy button and the shortcuts to the garage and the store.
	private static GameObject TuningShop()
	{
		ZpGUITuningShop shop = PrefabBuilder.New<ZpGUITuningShop>("prefabMainMenu(Tuning)");
		GameObject go = shop.gameObject;
		PrefabBuilder.Anchor(go);
		shop.m_PaintItemInfo = PrefabBuilder.Fill(Child("m_PaintItemInfo", go).AddComponent<ZpTuningShop_PaintItemInfo>());
		PrefabBuilder.Fill(shop, "GachaDialog");
		ZpTuningShop_Category_PaintShop paintShop = shop.m_TuningShopM.Category_PaintShop;
		paintShop.MakingTab.DraggablePanel_Making.gameObject.AddComponent<UIPanel>();
		paintShop.MakingTab.Grid_Making.gameObject.AddComponent<UIGrid>();
		PrefabBuilder.Button(Child("PaintTabBtn", paintShop.gameObject), paintShop.gameObject, "PressCheckBox_Paint");
		PrefabBuilder.Button(Child("MakeTabBtn", paintShop.gameObject), paintShop.gameObject, "PressCheckBox_Make");
		PrefabBuilder.Button(Child("MixTabBtn", paintShop.gameObject), paintShop.gameObject, "PressCheckBox_Mix");
		GameObject making = paintShop.MakingTab.gameObject;
		PrefabBuilder.Button(Child("RecipeTabBtn", making), making, "PressCheckBoxMakingTab");
		PrefabBuilder.Button(Child("IngredientTabBtn", making), making, "PressCheckBoxIngredientTab");
		PrefabBuilder.Button(shop.m_PaintItemInfo.ButtonBuy.gameObject, shop.m_PaintItemInfo.gameObject, "PressButton_BuyPaintItem");
		Button("GoGarageBtn", go, go, "PressButton_GoGarage");
		Button("GoStoreBtn", go, go, "PressButton_GoStore");
		return go;
	}

	// A row of two paints, each a check box whose tap chooses it, and the paint gacha's buttons
	// ("PaintGachaBtn OnClick", the high-grade one "PaintGachaHighBtn OnClick").
	private static GameObject PaintRow()
	{
		ZpTuningShop_PaintItem row = PrefabBuilder.New<ZpTuningShop_PaintItem>("prefabTuningShop_PaintItem");
		row.ItemElementPare = new ZpTuningShop_PaintItemElement[2];
		PrefabBuilder.Fill(row);
		foreach (ZpTuningShop_PaintItemElement element in row.ItemElementPare)
		{
			element.CheckBoxItem = element.gameObject.AddComponent<UICheckbox>();
			element.gameObject.AddComponent<ZpPlaySound>();
			PrefabBuilder.Button(element.gameObject, element.gameObject, "PressCheckBox_Element");
		}
		row.m_BtnGachapon.name = "PaintGachaBtn";
		Tapped(row.m_BtnGachapon.gameObject, row.gameObject, "PressButton_Gachapon_Normal");
		Tapped(Child("PaintGachaHighBtn", row.m_BtnGachapon.transform.parent.gameObject), row.gameObject, "PressButton_Gachapon_High");
		return row.gameObject;
	}

	// A recipe of the making tab: a check box whose tap shows what it makes, with its four
	// ingredients.
	private static GameObject RecipeRow()
	{
		ZpTuningShop_Making_Grid_RecipeItem row = PrefabBuilder.New<ZpTuningShop_Making_Grid_RecipeItem>("prefabTuningShop_RecipeItem");
		row.CheckGridItem = row.gameObject.AddComponent<UICheckbox>();
		row.Ingredient_info_list = new zpTuningShop_IngredientInfo[4];
		PrefabBuilder.Fill(row);
		return PrefabBuilder.Button(row.gameObject, row.gameObject, "PressButtonItem");
	}

	// A check box of the group under root: its tap checks it (and unchecks the others) and sends
	// function to receiver.
	private static void Tab(ZpUICheckbox tab, Transform root, GameObject receiver, string function)
	{
		tab.transform.parent = root;
		tab.radioButtonRoot = root;
		tab.eventReceiver = receiver;
		tab.functionName = function;
	}

	// A grid row: the element script with its check box, whose tap sends function to the element
	// (the tap, not each change of the box: the code checks and unchecks rows itself); the grid that
	// holds the row is the check box's group, so one row is checked at a time.
	private static GameObject GridRow<T>(string name, string function) where T : ZpGeneralContents
	{
		T row = PrefabBuilder.Build<T>(name).GetComponent<T>();
		row.gameObject.AddComponent<ZpPlaySound>();
		ZpUICheckbox check = row.GetComponentsInChildren<ZpUICheckbox>(true)[0];
		PrefabBuilder.Button(check.gameObject, row.gameObject, function);
		check.gameObject.AddComponent<GridRowGroup>();
		return row.gameObject;
	}
}

// A grid row's check box takes the grid that the row is placed under as its group.
public class GridRowGroup : MonoBehaviour
{
	void Start()
	{
		GetComponent<ZpUICheckbox>().radioButtonRoot = transform.parent.parent;
	}
}

// An effect's blank art: it plays for a second, then its object is gone, as an effect prefab's
// particles end and take the object with them.
public class BlankEffect : MonoBehaviour
{
	void Start()
	{
		Destroy(gameObject, 1f);
	}
}

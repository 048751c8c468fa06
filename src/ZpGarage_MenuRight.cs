/*
 * Runs the garage's right-hand panel. It switches between five info sub-panels, shows speed,
 * acceleration and turbo totals as labels and slider bars, and opens the item-route, enhance,
 * disassemble and synthesis popups. Awake subscribes to events whose names match methods of this
 * class. InitializeMenu and RefreshUI pick a sub-panel through GetInfoMenu, release the previous
 * one, then refresh the stat totals; m_eCurrentInfoMenuType records which sub-panel is active.
 * PressButton_StatEnhance keeps the enhance popup in m_StatEnhanceManager so
 * NET_STAT_ENHANCE_RESULT can match the server response to the item shown in that popup.
 */
using UnityEngine;
using System.Collections;
using AldaRo;

public class ZpGarage_MenuRight : ZpMoveMenuUI
{
	/// <summary>
	/// One sub-panel per GarageInfoMenuType value; GetInfoMenu maps each type to one of these five
	/// fields.
	/// </summary>
	public ZpGarage_InfoVehicle m_infoVehicle;
	public ZpGarage_InfoCharacter m_infoCharacter;
	public ZpGarage_InfoRecipe m_infoRecipe;
	public ZpGarage_InfoElement m_infoElement;
	public ZpGarage_InfoEvolutionKits m_InfoEvolutionKits;

	/// <summary>
	/// Reassigned each time the matching popup is created; only the most recent popup is
	/// referenced.
	/// </summary>
	public ZpGarage_DisassemblePopup m_disassemble = null;
	public ZpGarage_PartsAlchemyPopup m_partsAlchemy = null;

	/// <summary>
	/// Null until the first enhance popup is created. NET_STAT_ENHANCE_RESULT stops after removing
	/// consumed items while this is null, and otherwise compares its current item's uid with the
	/// response.
	/// </summary>
	public ZpGarage_Stat_Enhance_Manager m_StatEnhanceManager = null;

	public GameObject m_objTotalStatsRoot;
	public UILabel m_labelStatTitle;
	public UILabel m_labelNameSpeed;
	public UILabel m_labelNameAccel;
	public UILabel m_labelNameTurbo;
	public UILabel m_labelValueSpeed;
	public UILabel m_labelValueAccel;
	public UILabel m_labelValueTurbo;
	public UISlider m_SliderBarSpeed;
	public UISlider m_SliderBarAccel;
	public UISlider m_SliderBarTurbo;

	public GameObject go_btn_PartsAlchemy = null;
	public GameObject go_btn_disassemble = null;
	public GameObject go_btn_partsItemSell = null;
	public GameObject go_btn_Synthesis = null;
	public GameObject go_btn_manual = null;

	/// <summary>
	/// Denominator for every slider bar. Awake replaces it with the configured value times three,
	/// so with a configured 60 the maximum is 180 and a speed of 90 fills half the bar.
	/// </summary>
	private float MAX_STAT = 177.0f;
	/// <summary>
	/// END means no sub-panel; GetInfoMenu returns null for it.
	/// </summary>
	public enum GarageInfoMenuType
	{
		VEHICLE = 0,
		CHARACTER,
		RECIPE,
		ELEMENT,
		EVOLUTION_KITS,
		END
	};

	/// <summary>
	/// Starts at END, so the first InitializeMenu finds no previous panel to release and triggers
	/// no fade.
	/// </summary>
	private GarageInfoMenuType m_eCurrentInfoMenuType = GarageInfoMenuType.END;

	void Awake()
	{
		// 조립품, 가챠 아이템 선물 받을 때 이펙트 표시 이벤트
		ZpEventListener.AddListener("ShowPartsUpgradeEffect", this);

		// 분해, 조합버튼 활성화/비활성화 이벤트
		ZpEventListener.AddListener("SetBtnView_Dis_Syn", this);

		// These subscriptions use the same names as methods below, which they are expected to
		// reach.
		ZpEventListener.AddListener("InitializeMenu", this);
		ZpEventListener.AddListener("EmptyItemInfoUI", this);

		ZpEventListener.AddListener("CallGetVehiclePartsPopup", this);
		ZpEventListener.AddListener("CallGetChracterPopup", this);
		ZpEventListener.AddListener("CallGetRecipeElementPopup", this);

		ZpEventListener.AddListener("CallDisassemblePopup", this);
		ZpEventListener.AddListener("CallComposePopup", this);
		ZpEventListener.AddListener("CallGetRecipePopup", this);
		ZpEventListener.AddListener("CallEnhancePopup", this);

		ZpEventListener.AddListener(NETEVENT.NET_STAT_ENHANCE_RESULT.ToString(), this);


		// The scene position is the shown position. The hidden position moves the panel right by
		// its widget width plus 20 and keeps y and z, so a 300-wide panel hides at x = 320.
		m_ShowPos = this.transform.localPosition;

		Vector2 v2Size = NGUIMath.CalculateRelativeWidgetBounds(this.transform).size;

		m_HidePos = new Vector3(v2Size.x + 20.0f, m_ShowPos.y, m_ShowPos.z);

		SetIgnoreTimeScale(false);

		m_labelStatTitle.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("Parts_Allstats");
		m_labelNameSpeed.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("MaxSpeed");
		m_labelNameAccel.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("Accel");
		m_labelNameTurbo.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("Turbo");

		MAX_STAT = ZpGlobals.s_ScriptCSVDataPool.IfConstFloatInfo.GetValue("VehiclePartsStatMaxValue") * 3.0f;
	}

	/// <summary>
	/// Releases the old panel before initializing the new one, so the outgoing panel's tween
	/// duration still drives the stats fade. The current type is stored before the stats are
	/// refreshed. The uid defaults to 0.
	/// </summary>
	public void	InitializeMenu(GarageInfoMenuType _eType, long _uID = 0)
	{
		ReleaseInfoMenu(_eType);

		GetInfoMenu(_eType).InitializeInfo(_uID);

		m_eCurrentInfoMenuType = _eType;

		RefreshVehicleStat(_eType, _uID);
	}
	
	/// <summary>
	/// Acts only when the type actually changes, and only if a panel was active. The totals block
	/// fades in for vehicle, character and recipe, and fades out for ELEMENT and EVOLUTION_KITS,
	/// timed by the outgoing panel's tween duration.
	/// </summary>
	private void ReleaseInfoMenu(GarageInfoMenuType _eChangeType)
	{
		if(m_eCurrentInfoMenuType != _eChangeType)
		{
			ZpGarage_InfoBase infoMenu = GetInfoMenu(m_eCurrentInfoMenuType);

			if(infoMenu != null)
			{
				infoMenu.ReleaseInfoMenu();

				bool bShow = (_eChangeType != GarageInfoMenuType.ELEMENT) && (_eChangeType != GarageInfoMenuType.EVOLUTION_KITS);

				ShowTotalStatsUI(bShow, infoMenu.GetTweenDuration);
			}
		}
	}


	/// <summary>
	/// Clears the active sub-panel and zeroes all three labels and bars without recomputing any
	/// stats.
	/// </summary>
	public void	EmptyItemInfoUI()
	{
		ZpGarage_InfoBase infoMenu = GetInfoMenu(m_eCurrentInfoMenuType);

		if(infoMenu != null)
		{
			infoMenu.EmptyItemInfoUI();
		}

		m_labelValueSpeed.text = "0";
		m_labelValueAccel.text = "0";
		m_labelValueTurbo.text = "0";
		
		m_SliderBarSpeed.sliderValue = 0.0f;
		m_SliderBarAccel.sliderValue = 0.0f;
		m_SliderBarTurbo.sliderValue = 0.0f;
	}

	/// <summary>
	/// If the type is unchanged, the panel is refreshed in place and the release and fade are
	/// skipped. If the type differs, the full InitializeMenu path runs.
	/// </summary>
	public void RefreshUI(GarageInfoMenuType _eType, long _uID)
	{
		if(m_eCurrentInfoMenuType != _eType)
		{
			InitializeMenu(_eType, _uID);
		}
		else
		{
			ZpGarage_InfoBase infoMenu = GetInfoMenu(_eType);
			
			if(infoMenu != null)
			{
				infoMenu.RefreshInfo(_uID);
			}

			RefreshVehicleStat(_eType, _uID);	// 조립품, 가챠아이템 선물 받을 때 이펙트 표시 때문에 이곳에 위치 시킴
		}
	}

	/// <summary>
	/// For RECIPE the bars show the stats of the recipe's result item; for every other type they
	/// show ZpItemUtil.GetCurrPartsStatus for VEHICLE_PARTS.END. Each slider value is stat /
	/// MAX_STAT, and no clamping is done here.
	/// </summary>
	private void RefreshVehicleStat(GarageInfoMenuType _eType, long _uID)
	{
		if(_eType == GarageInfoMenuType.RECIPE)
		{
			KMProductItem _Info;
			// If the recipe is not found in inventory, the labels and bars keep their previous
			// values.
			if (ZpGlobals.s_ScriptInventoryM.GetRecipeItemInfo(_uID, out _Info) == false) return;

			tagRecipeItemInfo kRecipeItemInfo = ZpGlobals.s_ScriptCSVDataPool.IfRecipeItemInfo.GetRecipeInfoForRecipeID(_Info.ItemID);
			tagVehicleStatusForUI tmpInfo = new tagVehicleStatusForUI();
			ZpItemUtil.GetVehicleStatForUI(kRecipeItemInfo.ResultItemID, 0, ref tmpInfo);

			m_labelValueSpeed.text = ZpUIHelper.GetValueRoundToCommaNumber(tmpInfo.maxSpeed);
			m_labelValueAccel.text = ZpUIHelper.GetValueRoundToCommaNumber(tmpInfo.accel);
			m_labelValueTurbo.text = ZpUIHelper.GetValueRoundToCommaNumber(tmpInfo.turbo);
			
			m_SliderBarSpeed.sliderValue = tmpInfo.maxSpeed / MAX_STAT;
			m_SliderBarAccel.sliderValue = tmpInfo.accel / MAX_STAT;
			m_SliderBarTurbo.sliderValue = tmpInfo.turbo / MAX_STAT;
		}
		else
		{
			tagVehicleStatusForUI tInfo = ZpItemUtil.GetCurrPartsStatus (ZpInventory.VEHICLE_PARTS.END);

			m_labelValueSpeed.text = ZpUIHelper.GetValueRoundToCommaNumber(tInfo.maxSpeed);
			m_labelValueAccel.text = ZpUIHelper.GetValueRoundToCommaNumber(tInfo.accel);
			m_labelValueTurbo.text = ZpUIHelper.GetValueRoundToCommaNumber(tInfo.turbo);

			m_SliderBarSpeed.sliderValue = tInfo.maxSpeed / MAX_STAT;
			m_SliderBarAccel.sliderValue = tInfo.accel / MAX_STAT;
			m_SliderBarTurbo.sliderValue = tInfo.turbo / MAX_STAT;
		}
	}

	/// <summary>
	/// Reports not shown while the vehicle panel's upgrade effect is still running, and defers to
	/// the base state once it has ended.
	/// </summary>
	public override bool IsShowState()
	{
		if(m_infoVehicle.m_upgradeInfo.IsEndUpgradeEffect)
		{
			return base.IsShowState();
		}

		return false;
	}

	private ZpGarage_InfoBase GetInfoMenu(GarageInfoMenuType _eType)
	{
		switch(_eType)
		{
		case GarageInfoMenuType.VEHICLE:	return m_infoVehicle;
		case GarageInfoMenuType.CHARACTER:	return m_infoCharacter;
		case GarageInfoMenuType.RECIPE:		return m_infoRecipe;
		case GarageInfoMenuType.ELEMENT:	return m_infoElement;
		case GarageInfoMenuType.EVOLUTION_KITS: return m_InfoEvolutionKits;
		}

		return null;
	}

	// 조립품, 가챠아이템 선물 받을 때 이펙트 표시
	private void ShowPartsUpgradeEffect()
	{
		// The three value labels pulse in turn, 0, 0.1 and 0.2 seconds apart.
		StartCoroutine(CoroutineShowEffect(0.0f, m_labelValueSpeed.gameObject));
		StartCoroutine(CoroutineShowEffect(0.1f, m_labelValueAccel.gameObject));
		StartCoroutine(CoroutineShowEffect(0.2f, m_labelValueTurbo.gameObject));
	}
	
	/// <summary>
	/// After the delay, the target grows to 1.3 times its current scale over 0.2 s. It waits 0.3 s,
	/// so the grow finishes with a 0.1 s hold, then shrinks back to the scale captured before the
	/// grow.
	/// </summary>
	private IEnumerator CoroutineShowEffect(float _fDelay, GameObject _objTarget)
	{
		yield return new WaitForSeconds(_fDelay);
		
		const float fOffset = 1.3f;
		Vector3 vOriScale = _objTarget.transform.localScale;

		TweenScale.Begin(_objTarget, 0.2f, vOriScale * fOffset).method = UITweener.Method.EaseIn;

		yield return new WaitForSeconds(0.3f);
		
		TweenScale.Begin(_objTarget, 0.2f, vOriScale).method = UITweener.Method.EaseOut;
	}
	// End of 조립품, 가챠아이템 선물 받을 때 이펙트 표시

	// 분해, 조합버튼 활성화/비활성화
	private void SetBtnView_Dis_Syn(bool _disassemble, bool _Synthesis)
	{
		// The sell, alchemy and manual buttons follow the first flag; only the synthesis button
		// follows the second. go_btn_disassemble is not touched here.
		go_btn_partsItemSell.SetActive(_disassemble);
		go_btn_PartsAlchemy.SetActive(_disassemble);
		go_btn_Synthesis.SetActive(_Synthesis);
		go_btn_manual.SetActive(_disassemble);

	}

	//PartsOption.cs 팝업 보여줌.
	public void CallGetVehiclePartsPopup(KMUserItem _itemInfo, int iItemType)
	{
		// Default parts do not open a route popup.
		if(ZpGlobals.s_ScriptInventoryM.IsDefaultVehicleParts(_itemInfo.itemId) == false)
		{
			Debug.Log("--CallGetVehiclePartsPopup Popup--");

			ShowItemGetRoutePopup(_itemInfo, iItemType);
		}
	}


	//Chracter.cs 팝업 보여줌.
	public void CallGetChracterPopup(KMUserItem _itemInfo, int iItemType)
	{
		if(ZpGlobals.s_ScriptInventoryM.IsDefaultAvatar(_itemInfo.itemId) == false)
		{
			Debug.Log("--CallGetChracterPopup--");

			ShowItemGetRoutePopup(_itemInfo, iItemType);
		}		
	}

	//RecipeElementOption.cs 팝업 보여줌.
	public void CallGetRecipeElementPopup(KMProductItem _recipeitemInfo, int iSlotID)
	{
		Debug.Log("--CallGetRecipeElementPopup-- " );

		// Opens the popup only when the recipe has an ingredient in that slot.
		if(IsEmptyRecipeItem(_recipeitemInfo, iSlotID) == false)
		{
			ShowRecipeElementItemGetRoutePopup(_recipeitemInfo, iSlotID);
		}
	}

	//RecipeElementOption.cs 팝업 보여줌.
	public void CallGetRecipePopup(KMProductItem _recipeitemInfo)
	{
		Debug.Log("--CallGetRecipePopup-- " );
		ShowRecipeItemGetRoutePopup(_recipeitemInfo);
	}

	// 분해팝업 
	public void CallDisassemblePopup()
	{
		Debug.Log("--CallDisassemblePopup-- " );

		PressButton_DisassemblePopup();
	}
	//조합 팝업
	public void CallComposePopup()
	{
		Debug.Log("--CallComposePopup-- " );

		PressButton_AllSynthesisComposePopup();
	}

	public void CallEnhancePopup()
	{
		PressButton_StatEnhance();
	}

	/// <summary>
	/// All three route popups load the same prefab and differ only in which Init method of
	/// ZpGarage_GetItemRoute they call.
	/// </summary>
	private void ShowItemGetRoutePopup(KMUserItem _itemInfo, int iItemType)
	{
		// 가져가기 팝업 생성.
		GameObject tmpObj;
		tmpObj = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + "prefabGetRoutePopup");
		tmpObj.GetComponent<ZpGarage_GetItemRoute>().InitItemInfo(_itemInfo, iItemType);
	}

	private void ShowRecipeItemGetRoutePopup(KMProductItem _recipeitemInfo)
	{
		// 가져가기 팝업 생성.
		GameObject tmpObj;
		tmpObj = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + "prefabGetRoutePopup");
		tmpObj.GetComponent<ZpGarage_GetItemRoute>().InitRecipeItemInfo(_recipeitemInfo);
	}

	private void ShowRecipeElementItemGetRoutePopup(KMProductItem _recipeitemInfo, int iSlotID)
	{
		// 가져가기 팝업 생성.
		GameObject tmpObj;
		tmpObj = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + "prefabGetRoutePopup");

		tmpObj.GetComponent<ZpGarage_GetItemRoute>().InitRecipeElementItemInfo(_recipeitemInfo, iSlotID);
	}

	/// <summary>
	/// Slots 1 to 3 check their own ingredient id, and any other slot number, including 0 or 5,
	/// checks IngredientID_4. An ingredient id of 0 or less counts as empty, so the method returns
	/// true.
	/// </summary>
	private bool IsEmptyRecipeItem(KMProductItem _recipeitemInfo, int iSlotID) 
	{
		tagRecipeItemInfo kRecipeItemInfo = ZpGlobals.s_ScriptCSVDataPool.IfRecipeItemInfo.GetRecipeInfoForRecipeID(_recipeitemInfo.ItemID);
		if(iSlotID == 1)
		{
			if(kRecipeItemInfo.IngredientID_1 > 0)
			{
				return false;
			}
		}
		else if(iSlotID == 2)
		{
			if(kRecipeItemInfo.IngredientID_2 > 0)
			{
				return false;
			}
		}
		else if(iSlotID == 3)
		{
			if(kRecipeItemInfo.IngredientID_3 > 0)
			{
				return false;
			}
		}
		else
		{
			if(kRecipeItemInfo.IngredientID_4 > 0)
			{
				return false;
			}
		}

		return true;
	}
	
	/// <summary>
	/// Fades every UIPanel under the totals root to alpha 1 or 0, all with the same duration.
	/// </summary>
	private void ShowTotalStatsUI(bool _bShow, float _fDuration)
	{
		UIPanel [] arrPanel = m_objTotalStatsRoot.GetComponentsInChildren<UIPanel>();

		for(int i = 0; i < arrPanel.Length; ++i)
		{
			TweenAlpha.Begin(arrPanel[i].gameObject, _fDuration, _bShow ? 1.0f : 0.0f);
		}
	}
	
	// 강화 응답패킷
	private void NET_STAT_ENHANCE_RESULT(PacketCSRsItemEnhance _RecvPacket)
	{
		//예외 처리 
		if( null == _RecvPacket 
			) return;
		
		// 인벤토리 값셋팅 
		ZpGlobals.s_ScriptInventoryM.RemoveInventoryItems(_RecvPacket.ConsumeItemUIDLIst);

		// Consumed items have already been removed from inventory, so they stay removed even when
		// no enhance popup exists.
		if( null == m_StatEnhanceManager ) // 예외 처리
		{
			return;
		}
		//++강화후 체크할 강화 대상 아이템 정보 
		KMUserItem itemInfo = m_StatEnhanceManager.CurremtItemInfo;

		// 강화 요청 아이템 정보와 
		// 강화 요청되서 넘어온 아이템 정보가 다를 경우 리턴
		if ( _RecvPacket.EnhanceItemUID != itemInfo.itemUid ) return;
		//비교 아이디
		int iCompareID = itemInfo.itemId;

		// 인벤토리 아이템 아이디 
		long eItemUID  = _RecvPacket.EnhanceItemUID;
		// 강화된 아이템 레벨
		int eItemLevel = _RecvPacket.EnhanceItemLevel;
		// 경험치 값
		int eItemExp   = _RecvPacket.ItemExpPoint;
		
		// 강화된 아이템 정보 갱신 
		ZpGlobals.s_ScriptInventoryM.RES_UpgradeInventoryItemLv     ( eItemUID ,eItemLevel, iCompareID);
		// 강화된 경험치 값 갱신 
		ZpGlobals.s_ScriptInventoryM.RES_UpgradeInventoryItemExpPoint( eItemUID ,eItemExp , iCompareID);


		// 강화 후 초기화 하여 강화 정보를 셋팅
		KMUserItem NetUpgradeInfo;

		// When the upgraded item reaches its class's maximum level the popup is closed. Otherwise
		// the parts-type refresh and the enhance-popup refresh are broadcast.
		if(ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory(_RecvPacket.EnhanceItemUID, out NetUpgradeInfo))
		{
			int iMaxLevel = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetMaxLevel((ItemClass)(NetUpgradeInfo.itemClass));

			// 해당 부속이 강화 최대 레벨일 경우 팝업을 닫아버림.
			if(NetUpgradeInfo.upgradeLevel >= iMaxLevel)
			{
				m_StatEnhanceManager.PressButton_Close();
			}
			// 레벨에 따른 강화 UI 갱신(강화 된 수치에 따라 레벨에 맞춰 팝업도 갱신 됨)
			else
			{
				ZpEventListener.Broadcast ("RefreshUIAfterUpgradeComplted", new object[] { ZpItemUtil.GetPartsType(NetUpgradeInfo.itemId) } );
				ZpEventListener.Broadcast ("RefreshUI_AfterEnhanceCompleted", new object[] { NetUpgradeInfo });
			}
		}

		// 아이템 변경에 따른 우측 메뉴 정보 갱신 
		m_infoVehicle.RefreshInfo(_RecvPacket.EnhanceItemUID);
		// 그리드 아이템 갱신
		ZpGlobals.SceneM.MainMenuScene.MyRoom.m_bottomMenu.m_garageMng.RefreshGridElementItem(_RecvPacket.EnhanceItemUID);

		// Stopping by name first ensures that only one completion effect coroutine runs at a time.
		StopCoroutine("CoroutineEnhanceCompleteEffect");
		StartCoroutine("CoroutineEnhanceCompleteEffect",NetUpgradeInfo);	// 강화 후 수치 이펙트 처리는 여기서


		// Refreshes the inventory grid for the body, spoiler, wheel and character tabs.
		ZpEventListener.Broadcast ("RefreshGarageInventoryGridItem", new object[] { new ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB[] {
			ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE_BODY,
			ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE_SPOILER,
			ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE_WHEEL,
			ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.CHARACTER
			} 
		});
	}

	private IEnumerator CoroutineEnhanceCompleteEffect(KMUserItem EnhanceItem)
	{
		// Turns the global collider on for the length of the effect and off again once the effect
		// object is gone.
		ZpGlobals.GlobalGUI.ActiveCollider(true);

		// 강화 수치 이펙트 처리는 여기서 한다
		int nMaxLevel = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetMaxLevel( (ItemClass)EnhanceItem.itemClass );
		// Maps level / max onto the range 1 to AURORA_MAXCOUNT, truncated to an int. With a max
		// level of 10 and a count of 5, level 3 gives Lerp(1, 5, 0.3) = 2.2, which becomes 2.
		int nUpgradeEffectLevel = (int) Mathf.Lerp( 1, ZpVehicleAurora.AURORA_MAXCOUNT, (float)EnhanceItem.upgradeLevel / nMaxLevel );
		ZpEventListener.Broadcast ("ShowVehicleUpgradeEffect", new object[] { nUpgradeEffectLevel } );
		
		GameObject objEffect = ZpGlobals.GlobalGUI.ShowCarPartsLevelUpgradeEffect();
		
		// Loops each frame until Unity reports the effect object destroyed.
		while(objEffect != null)
		{
			yield return null;
		}

		ZpGlobals.GlobalGUI.ActiveCollider(false);
	}

	private void PressButton_StatEnhance()
	{
		ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB ItemType = ZpGlobals.SceneM.MainMenuScene.MyRoom.m_bottomMenu.m_garageMng.m_itemTypeCategoryTab.getCurrentItemType;

		ZpInventory.VEHICLE_PARTS nVehiclePartsType =  (ZpInventory.VEHICLE_PARTS)( (int)ItemType * 3 );
		KMUserItem Invenitem = m_infoVehicle.CurrentSelectItemInfo;

		// With no selected item, nothing opens.
		if( Invenitem == null )
		{
			return;
		}

		// 강화 중일때 다른 강화팝업을 띄우는 것을 막기 위해 체크
		int iMaxLevel = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetMaxLevel((ItemClass)(Invenitem.itemClass));
		
		// Class 0 and class 8 items (beginner and rental), and items already at max level, get a
		// "cannot upgrade" tweet box instead of a popup.
		if(Invenitem.itemClass == (int)ItemClass.None || Invenitem.itemClass == (int)ItemClass.END || Invenitem.upgradeLevel >= iMaxLevel)
		{
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.TweetBox
			                                 , ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None
			                                 , ZpGlobalText.Instance.GetString("Cannot_Upgrade")
			                                 , string.Empty
			                                 , string.Empty);
			return;
		}

		// 강화 팝업 생성.
		GameObject popupObject;
		popupObject = zpPrefabLoadUtil.PrefabLoad(null,zpPrefabLoadUtil.kPathPopPrefabs + "prefabPartsEnhancePopup");
		if( null == popupObject )
		{
			Debug.LogError(name + "PressButton_StatEnhance\nLoadPrefab is Fail : prefabPartsEnhancePopup ");
			return;
		}
		
		// Stored so the enhance response can be matched against this popup's item.
		m_StatEnhanceManager = popupObject.GetComponent<ZpGarage_Stat_Enhance_Manager>();
		m_StatEnhanceManager.InitEnhanceItemInfo(Invenitem);
	}

	// 분해 팝업을 생성한다.
	private void PressButton_DisassemblePopup()
	{
		GameObject popupObject;
		// The disassemble popup is initialized with the parts type currently selected in the
		// garage category tab; if the component is missing, the popup stays uninitialized.
		popupObject = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + "prefabDisassemblePopup");
		
		m_disassemble = popupObject.GetComponent<ZpGarage_DisassemblePopup>();

		if (m_disassemble != null )
		{
			m_disassemble.InitializeDisassembleInfo(
			                ZpGlobals.SceneM.MainMenuScene.MyRoom.m_bottomMenu.m_garageMng.m_itemTypeCategoryTab.GetCurrentSelectedVehiclePartsType());
		}
	}

	// item 판매를 생성한다. 
	private void PressButton_PartsItemSell()
	{
		// 판매 팝업 생성 팝업.
		ZpGlobals.GlobalGUI.ShowItemSellPopup(null);
	}

	//조합  팝업을 생성한다.
	private void PressButton_PartsAlchemyPopup()
	{
		// 조합  팝업 생성.
		GameObject popupObject;
		popupObject = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + "prefabPartsAlchemy");
		
		m_partsAlchemy = popupObject.GetComponent<ZpGarage_PartsAlchemyPopup>();
		
		if (m_partsAlchemy != null )
		{
			m_partsAlchemy.InitializePartsAlchemyInfo(
				ZpGlobals.SceneM.MainMenuScene.MyRoom.m_bottomMenu.m_garageMng.m_itemTypeCategoryTab.GetCurrentSelectedVehiclePartsType());
		}
	}

	//all 조합 팝업을 생성한다.
	private void PressButton_AllSynthesisComposePopup()
	{
		GameObject popupObject;
		popupObject = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + "prefabAllSynthesisPopup");

		// Only the ingredient and evolution-kit tabs get a window initialized; any other tab loads
		// the popup without an init call.
		ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB eType
			= ZpGlobals.SceneM.MainMenuScene.MyRoom.m_bottomMenu.m_garageMng.m_itemTypeCategoryTab.getCurrentItemType;

		// 재료아이템 선택 화면에서 조합창을 열었을 경우
		if (eType == ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.INGREDIENT)
		{
			popupObject.GetComponent<prefabAllSynthesisPopup>().InitStuffWindow();
		}
		// 요리조각 선택 화면에서 조합창을 열었을 경우
		else if (eType == ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.EVOLUTION_KITS)
		{
			popupObject.GetComponent<prefabAllSynthesisPopup>().InitEvolutionKitsWindow();
		}
	}

	/// <summary>
	/// Parts variant of the synthesis popup: it opens at the parts type selected in the category
	/// tab.
	/// </summary>
	private void PressButton_AllSynthesisPopupPartsPopup()
	{
		GameObject popupObject;
		popupObject = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + "prefabAllSynthesisPopup");
		
		popupObject.GetComponent<prefabAllSynthesisPopup>().SetOpenPartType(ZpGlobals.SceneM.MainMenuScene.MyRoom.m_bottomMenu.m_garageMng.m_itemTypeCategoryTab.GetCurrentSelectedVehiclePartsType());
	}

	// 차고매뉴얼 버튼 생성
	private void PresButton_ShowGarageManual()
	{
		ZpGlobals.TutorialSystem.StartTutorial_Manual(eTutorial_ManualType.MANUAL_GARAGE, true);
	}

	/// <summary>
	/// Supplies the objects to highlight for step 1 of the garage manual. Any other manual type or
	/// step returns null.
	/// </summary>
	public GameObject[] REQUEST_MANUAL_HIGHLIGHT_UILIST( eTutorial_ManualType _eManualType, int _nStep )
	{
		switch( _eManualType )
		{
		case eTutorial_ManualType.MANUAL_GARAGE:
			switch( _nStep )
			{
			case 1:		// UI 설명
				return new GameObject[] { 
					m_infoVehicle.m_objItemInfoRoot,
					m_infoVehicle.m_objUpgradeInfoRoot,
					go_btn_PartsAlchemy.gameObject,
					m_objTotalStatsRoot };
			}
			break;
		}
		return null;
	}
}

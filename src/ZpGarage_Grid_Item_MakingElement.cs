/*
 * Drives one crafting grid cell for a product item, which is either a recipe or an ingredient.
 * Initialize fills either the recipe view (name, class, rare mark, whether it can be made) or the
 * ingredient view (icon, name, count), then syncs the checkbox with the room's selected UID. On
 * recipe cells, holding the press for the configured time opens a decompose dialog. Releasing or
 * dragging first cancels it. A short tap broadcasts either recipe details or a plain selection.
 */
using UnityEngine;
using AldaRo;
using System.Collections;

public class ZpGarage_Grid_Item_MakingElement : ZpGeneralContents
{
	public ZpUICheckbox m_checkBtn;
	public UITexture m_textureItem;
	public UILabel m_labelItemName;
	public UILabel m_labelCount;
	public UISprite m_spriteClass;
	public GameObject m_objRare;
	
	private tagRecipeItemInfo m_recipeInfo;
	private KMProductItem m_itemInfo;
	public KMProductItem getValue { get { return m_itemInfo; } }
	
	// 예외처리용 변수
	private bool m_bPressBtn;
	private bool m_bCheckDecompose;
	private bool m_bMakePossible;
	
	void Awake()
	{
		// Dragging the checkbox (such as scrolling the grid) cancels a pending long press so the
		// decompose dialog does not open mid-scroll.
		UIEventListener.Get (m_checkBtn.gameObject).onDrag += OnDragEvent;
	}
	
	public override void Initialize (ZpParameter _parms) 
	{
		if (_parms == null || _parms.Length() < 1)
		{
			NGUITools.SetActiveSelf(gameObject, false);
			return;
		}
		
		m_itemInfo = _parms[0] as KMProductItem;
		if (m_itemInfo == null)
		{
			NGUITools.SetActiveSelf(gameObject, false);
			return;
		}
		
		// Items that are not PRODUCT skip both refresh paths and only get the checkbox sync below.
		if (ZpItemUtil.GetItemType(m_itemInfo.ItemID) == ItemType.PRODUCT)
		{
			// 레시피인 경우
			if (ZpItemUtil.IsRecipe(m_itemInfo.ItemID))
			{
				RefreshRecipeItem(m_itemInfo);
			}
			// 재료 아이템인 경우
			else
			{
				RefreshIngredientItem(m_itemInfo);
			}
		}
		
		// 체크 박스 활성화 설정
		bool bChecked = m_checkBtn.isChecked;
		// The checkbox follows the room's selected UID. If the state changes, the tween start
		// alpha and sprite alpha are reset to the new state so the mark does not fade from the old
		// value.
		if (ZpGlobals.SceneM.MainMenuScene.MyRoom.SelectdItemUID == m_itemInfo.ItemUID )
		{
			m_checkBtn.isChecked = true;
		}
		else
		{
			m_checkBtn.isChecked = false;
		}
		
		if (bChecked != m_checkBtn.isChecked)
		{
			TweenColor Tcolor = m_checkBtn.checkSprite.GetComponent<TweenColor>();
			if (Tcolor != null)
			{
				Color c = Tcolor.from;
				c.a = (m_checkBtn.isChecked ? 1.0f : 0.0f);
				Tcolor.from = c;
				
				if (m_checkBtn.checkSprite != null)
				{
					m_checkBtn.checkSprite.alpha = c.a;
				}
			}
		}
	}
	
	private void RefreshIngredientItem(KMProductItem _item)
	{
		if (_item == null)
		{
			NGUITools.SetActiveSelf(gameObject, false);
			return;
		}
		
		m_itemInfo = _item;

		ZpItemUtil.SetItemClassIcon(ref m_spriteClass, _item.ItemID, false);
		
		// Ingredients never show the rare mark. It is cleared because this cell may have shown a
		// legendary recipe before.
		NGUITools.SetActive(m_objRare, false);
		
		// 아이템 아이콘 가져오기
		string strPath = ZpItemUtil.GetItemResourcePath(ItemType.PRODUCT);
		string strIconTex = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(_item.ItemID, KEY_ITEMDB.s_Icon.ToString());
		strPath = strPath + strIconTex;

		
		//텍스쳐 설정
		m_textureItem.mainTexture = ZpGlobals.AssetM.LoadIconTexture(strPath);
		
		// 아이템 이름 가져오기
		ZpUIHelper.AutoUILabelResize(m_labelItemName, (string)ZpItemDB.Instance.GetItemDB(_item.ItemID, KEY_ITEMDB.s_Name.ToString()), true);
		
		// 아이템 갯수 설정
		m_labelCount.text = ZpUIHelper.GetValueToCommaNumber(_item.Quantity);
	}
	
	// 레시피 설정하기
	private void RefreshRecipeItem(KMProductItem _recipeItem)
	{
		if (_recipeItem == null)
		{
			NGUITools.SetActiveSelf(gameObject, false);
			return;
		}
		
		m_itemInfo = _recipeItem;
		m_recipeInfo = ZpGlobals.s_ScriptInventoryM.GetRecipeInfoForItemID(m_itemInfo.ItemID);
		if (m_recipeInfo == null)
		{
			NGUITools.SetActiveSelf(gameObject, false);
			return;
		}
		
		// 갯수 비활성화
		NGUITools.SetActiveSelf(m_labelCount.gameObject, false);
		
		// 아이템 아이콘 가져오기
		string strPath = ZpItemUtil.GetItemResourcePath(ItemType.PRODUCT);
		string strIconTex = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(_recipeItem.ItemID, KEY_ITEMDB.s_Icon.ToString());
		strPath = strPath + strIconTex;
		
		//텍스쳐 설정
		m_textureItem.mainTexture = ZpGlobals.AssetM.LoadIconTexture(strPath);
		
		// 아이템 이름 가져오기
		ZpUIHelper.AutoUILabelResize(m_labelItemName, m_recipeInfo.Name, true);
		
		// 재료 갯수 설정
		SetIngredientInfo(m_recipeInfo);
		
		// 등급 표기
		NGUITools.SetActiveSelf(m_spriteClass.gameObject, true);
		m_spriteClass.spriteName = ZpItemUtil.GetItemSpriteClassName(m_recipeInfo.ItemClass, false);
		m_spriteClass.MakePixelPerfect();

		// 전설표시
		ZpItemUtil.SetRareItemIcon(m_objRare, m_recipeInfo.ResultItemID);
	}
	
	// 재료 정보 가져와서 갯수 설정
	private void SetIngredientInfo(tagRecipeItemInfo _recipeInfo)
	{
		// Making is possible only if every one of the four ingredient slots is covered by
		// inventory. For example, holding 5 of a needed 3 but 1 of a needed 2 gives false.
		bool bIngredient1 = ZpGlobals.s_ScriptInventoryM.GetIngredientCountByItemID(_recipeInfo.IngredientID_1) >= _recipeInfo.IngredientCount_1;
		bool bIngredient2 = ZpGlobals.s_ScriptInventoryM.GetIngredientCountByItemID(_recipeInfo.IngredientID_2) >= _recipeInfo.IngredientCount_2;
		bool bIngredient3 = ZpGlobals.s_ScriptInventoryM.GetIngredientCountByItemID(_recipeInfo.IngredientID_3) >= _recipeInfo.IngredientCount_3;
		bool bIngredient4 = ZpGlobals.s_ScriptInventoryM.GetIngredientCountByItemID(_recipeInfo.IngredientID_4) >= _recipeInfo.IngredientCount_4;
		
		if( bIngredient1 && bIngredient2 && bIngredient3 && bIngredient4 )
		{
			m_bMakePossible = true;
		}
		else
		{
			m_bMakePossible = false;
		}
	}
	
	
	// 레시피 분야
	// 눌러서 Pop 떴는지 체크
	private void PopDecompseRecipe()
	{
		// Set before the dialog so that the tap ending this long press is treated as a decompose
		// action and unchecks the box instead of selecting the recipe.
		m_bCheckDecompose = true;
		
		UICamera.selectedObject = m_checkBtn.gameObject;
		
		// 사운드
		ZpPlaySound cardSound = transform.GetComponentInChildren<ZpPlaySound>();
		cardSound.PlaySound();

		// Pop 메세지
		ZpGarage_GarageManager.DecomposeSelectItemUID = m_itemInfo.ItemUID;
		ZpGlobals.GlobalGUI.CreateDialogYesOrNoWithSlot (
			NETEVENT.NET_DECOMPOSE_RECIPE_ITEM.ToString(),
			ZpGlobalGUI.MsgBoxTitleIcon.None,
			ZpGlobalText.Instance.GetString("DecomposeRecipePopupTitle"),
			m_recipeInfo.RecipeItemID,
			ZpGlobalText.Instance.GetString("DecomposeRecipePopupDesc"), null);
	}

	// 눌르고 값 넘기기
	private IEnumerator CoroutinePressItem()
	{
		// Press time accumulates from frame deltas, so the dialog opens on the first frame at or
		// after the configured "UiPopupInitTime" duration.
		float fDuration = ZpGlobals.s_ScriptCSVDataPool.IfConstFloatInfo.GetValue("UiPopupInitTime");
		float fTime = 0;
		
		while (true)
		{
			fTime += Time.deltaTime;
			
			if (fTime >= fDuration)
			{
				Debug.Log("ItemID : " + m_recipeInfo.RecipeItemID);
				Debug.Log("Item Name : " + m_recipeInfo.Name);

				PopDecompseRecipe();
				yield break;
			}
			yield return null;
		}
	}
	
	public void TutorialCheck()
	{
		PressCheckBox_Element ();
	}
	
	// 눌렀을 때 선택 아이템 보여준다.
	private void PressCheckBox_Element()
	{
		// 예외처리
		if (m_bCheckDecompose)
		{
			// After a long-press dialog the tap is swallowed and the box is unchecked. The flag is
			// cleared only when the next press starts in OnPress_Recipe.
			m_checkBtn.isChecked = false;
			return;
		}

		if (m_recipeInfo != null)
		{
			// Recipe cells send the recipe, whether it can be made, and the checkbox state to the
			// making panel. Other product cells raise the same selection event as garage items.
			ZpEventListener.Broadcast( "ShowMakingResultItemInfo", m_itemInfo, m_recipeInfo, m_bMakePossible, m_checkBtn.isChecked );
		}
		else if (m_itemInfo != null)
		{
            long lUserItemUID = m_itemInfo.ItemUID;
            ZpEventListener.Broadcast("OnSelectMyRoomGridItemElement", lUserItemUID, true);
		}
	}
	
	// 눌렀을 때 컨트롤
	private void OnPress_Recipe()
	{
		// Only recipe cells start the long-press timer. Each press clears the decompose flag so a
		// normal tap works again.
		if (m_recipeInfo != null)
		{
			m_bPressBtn = true;
			m_bCheckDecompose = false;
			
			StartCoroutine("CoroutinePressItem");
		}
	}
	
	// 눌렀다 땠을 때
	private void OnOnRelease_Recipe()
	{
		if (m_recipeInfo != null && m_bPressBtn)
		{
			StopCoroutine("CoroutinePressItem");
		}
	}
	
	private void OnDragEvent(GameObject _go, Vector2 _vDelta)
	{
		if (m_bPressBtn)
		{
			OnOnRelease_Recipe();
			m_bPressBtn = false;
		}
	}
}

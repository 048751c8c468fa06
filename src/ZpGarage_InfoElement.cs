/*
 * Shows an ingredient item in the garage info panel: its name, icon, class sprite, a description
 * chosen by element type, and a row of acquisition-route buttons. RefreshInfo looks the id up
 * among ingredient items and passes the result to RefreshUI, which fills the labels and calls
 * SetItemAcquisitionCourse to load a route table for the item kind. That method records the shown
 * course ids in m_arrayCourse. The PressButton_GetRoute handlers pass a 1-based position to
 * ProcessButtonCourse, which reads the array back through GetCourseType and opens the matching
 * screen.
 */
using UnityEngine;

 public class ZpGarage_InfoElement : ZpGarage_InfoBase
{
    #region --- Inspector

    [SerializeField]
    public UILabel m_labelRecipeName;
    [SerializeField]
    public UITexture m_textureElement;
    [SerializeField]
    public UISprite m_spriteElementClass;
    [SerializeField] 
	public UILabel m_labelElementDesc;
    [SerializeField]
    public Transform m_transformGetRouteBtnRoot;
    [SerializeField]
    public GameObject[] m_arrayObjGetRouteBtn;
    [SerializeField]
    public UILabel[] m_arrayLabelGetRouteBtn;
    [SerializeField]
    public UILabel m_labelGetRouteTitle;

	#endregion

    #region --- member

    AldaRo.KMProductItem m_itemInfo;

    /// <summary>
    /// Course ids of the visible route buttons in button order; index i backs button i+1.
    /// </summary>
    int[] m_arrayCourse;

	#endregion

    #region --- Function

    void Awake()
    {
        ReleaseInfoMenu();

		ZpUIHelper.AutoUILabelResize(m_labelGetRouteTitle, ZpGlobals.s_ScriptCSVGlobalText.GetString("GetRoute_Title"), true);
	}
    
    /// <summary>
    /// Clears the texts, hides the icon, class sprite and description, and hides every route
    /// button; m_itemInfo and m_arrayCourse are kept.
    /// </summary>
    public override void EmptyItemInfoUI()
	{
		m_labelRecipeName.text = string.Empty;
		m_labelElementDesc.text = string.Empty;
		NGUITools.SetActive(m_textureElement.gameObject, false);
		NGUITools.SetActive(m_spriteElementClass.gameObject, false);
		NGUITools.SetActive(m_labelElementDesc.gameObject, false);

        EmptyGetRouteUI();
    }
    public override bool InitializeInfo(long _uID = 0)
    {
        if (!base.InitializeInfo(_uID))
        {
            return false;
        }

		RefreshInfo(_uID);


        return true;
  	}

	public override void RefreshInfo(long _uID)
	{
		AldaRo.KMProductItem item = null;
	
        // An id that is not an ingredient item leaves the panel as it was, without calling the
        // base refresh.
        if (!ZpGlobals.s_ScriptInventoryM.GetIngredientItemInfo(_uID, out item))
        {
			return;
		}

		base.RefreshInfo(_uID);

		RefreshUI(item);

    }


   
	protected override void RefreshUI(object _itemInfo)
	{
		AldaRo.KMProductItem info = _itemInfo as AldaRo.KMProductItem;
	
		if(info == null)
		{
			return;
		}
	
		m_itemInfo = info;	

		ZpUIHelper.AutoUILabelResize(m_labelRecipeName, (string)ZpGlobals.s_ScriptItemDB.GetItemDB(m_itemInfo.ItemID, KEY_ITEMDB.s_Name), true);

		NGUITools.SetActive(m_textureElement.gameObject, true);

		m_textureElement.mainTexture = ZpGlobals.AssetM.LoadIconTexture(ZpItemUtil.GetItemResourcePath(m_itemInfo.ItemID) + (string)ZpGlobals.s_ScriptItemDB.GetItemDB(m_itemInfo.ItemID, KEY_ITEMDB.s_Icon.ToString()));

        ZpItemUtil.SetItemClassIcon(ref m_spriteElementClass, m_itemInfo.ItemID, false);
		
		string strElementDesc = string.Empty;
		// The element type from the item DB picks both the route table and the description key. A
		// type that is neither ELEMENT nor COMPOSS hides all route buttons and the description
		// label.
		ELEMENTCOMPOSS_TYPE elementType = (ELEMENTCOMPOSS_TYPE)(int)ZpGlobals.s_ScriptItemDB.GetItemDB(m_itemInfo.ItemID, CS_ELEMENT.i_ElementType.ToString());
		if(elementType == ELEMENTCOMPOSS_TYPE.ELEMENT) // 원소
		{
            SetItemAcquisitionCourse(eAcquisitionItemType.DISASSEMBLE_ELEMENTS);

			strElementDesc = "MakeParts_Element_Select";
		}
		else if(elementType == ELEMENTCOMPOSS_TYPE.COMPOSS) // 화합물
		{
            // For compounds the item class picks the table: S and above, and B, use
            // S_CLASS_ASSEMBLE_ELEMENTS; every other class uses PLAY_ELEMENTS.
            int nClass = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(m_itemInfo.ItemID, KEY_ITEMDB.i_Class);
            if ((ItemClass)nClass >= ItemClass.S)
            {
                SetItemAcquisitionCourse(eAcquisitionItemType.S_CLASS_ASSEMBLE_ELEMENTS);
            }
            else if ((ItemClass)nClass == ItemClass.B)
            {
                SetItemAcquisitionCourse(eAcquisitionItemType.S_CLASS_ASSEMBLE_ELEMENTS);
            }
            else
            {
                SetItemAcquisitionCourse(eAcquisitionItemType.PLAY_ELEMENTS);
            }
            

            strElementDesc = "Upgrade_Element_Select";
		}
		else
		{
            EmptyGetRouteUI();
		}

		if(!string.IsNullOrEmpty(strElementDesc))
		{
			NGUITools.SetActive(m_labelElementDesc.gameObject, true);
			ZpUIHelper.AutoUILabelResize(m_labelElementDesc, ZpGlobals.s_ScriptCSVGlobalText.GetString(strElementDesc), true);
		}
		else
          {
			NGUITools.SetActive(m_labelElementDesc.gameObject, false);
		}
	}

    /// <summary>
    /// Counts the nonzero ids among the first four table entries and shows that many buttons from
    /// the left, taking ids in array order. For example, ids 2, 5, 0, 0 give a count of 2, label
    /// the first two buttons for 2 and 5, and set m_arrayCourse to {2, 5}. With a count of zero
    /// every button is hidden and m_arrayCourse keeps its previous array.
    /// </summary>
    void SetItemAcquisitionCourse(eAcquisitionItemType _eItemType)
    {
        int nCount = 0;
        tagItemAcquisitionCourse tagItemAcquisitionCourse = ZpGlobals.s_ScriptCSVDataPool.IfAcquisitionCourse.GetAcquisitionCourseData(_eItemType);

        if (tagItemAcquisitionCourse.arr_Course[0] != 0)
        {
            ++nCount;
        }
        if (tagItemAcquisitionCourse.arr_Course[1] != 0)
        {
            ++nCount;
        }
        if (tagItemAcquisitionCourse.arr_Course[2] != 0)
        {
            ++nCount;
        }
        if (tagItemAcquisitionCourse.arr_Course[3] != 0)
        {
            ++nCount;
        }

        if (nCount >0)
        {
            m_arrayCourse = new int[nCount];
        }

        for (int i = 0; i < m_arrayObjGetRouteBtn.Length; ++i)
		{
			bool isActive = i < nCount;
			m_arrayObjGetRouteBtn[i].gameObject.SetActive(isActive);

            if (isActive)
            {
				// The label array is indexed with the same i, so it needs at least as many entries
				// as there are visible buttons.
				ZpUIHelper.AutoUILabelResize(m_arrayLabelGetRouteBtn[i], GetCourseString(tagItemAcquisitionCourse.arr_Course[i]), true);
				
                m_arrayCourse[i] = tagItemAcquisitionCourse.arr_Course[i];
            }
        }
    }

    void EmptyGetRouteUI()
    {
        for (int i = 0; i < m_arrayObjGetRouteBtn.Length; ++i)
        {
            m_arrayObjGetRouteBtn[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Maps a course id to its display text. Empty gives the literal "empty", and an id outside the
    /// listed types gives a single space.
    /// </summary>
    string GetCourseString(int courseID)
    {
        string strDesc = " ";

        switch (courseID)
        {
            case (int)ZpGarage_GetItemRoute.CourseType.Empty:
                strDesc = "empty";
                break;
            case (int)ZpGarage_GetItemRoute.CourseType.Gacha:
                strDesc = ZpGlobalText.Instance.GetString("GetRoute_Gacha");
                break;
            case (int)ZpGarage_GetItemRoute.CourseType.Make:
                strDesc = ZpGlobalText.Instance.GetString("GetRoute_Make");
                break;
            case (int)ZpGarage_GetItemRoute.CourseType.Disassemble:
                strDesc = ZpGlobalText.Instance.GetString("GetRoute_Decomposition");
                break;
            case (int)ZpGarage_GetItemRoute.CourseType.Multi:
                strDesc = ZpGlobalText.Instance.GetString("GetRoute_MultiPremium");
                break;
            case (int)ZpGarage_GetItemRoute.CourseType.Single:
                strDesc = ZpGlobalText.Instance.GetString("GetRoute_Single");
                break;
        }

        return strDesc;
    }

    /// <summary>
    /// iCourse is 1-based. A position past the stored count logs an error and returns the enum
    /// value 0. For example, with two stored courses, position 3 fails the check while position 2
    /// returns m_arrayCourse[1].
    /// </summary>
    ZpGarage_GetItemRoute.CourseType GetCourseType(int iCourse)
    {
        if(m_arrayCourse.Length < iCourse)
        {
            Debug.LogError("Over Course count");
            return 0;
        }

        return (ZpGarage_GetItemRoute.CourseType)(m_arrayCourse[iCourse-1]);
    }

    /// <summary>
    /// Each course type opens its own screen: the Element tab of the gacha store, the RECIPE tab of
    /// the garage category menu, the disassemble popup by broadcast, channel select for Multi, or
    /// game mode select for Single. Any other value does nothing.
    /// </summary>
    void ProcessButtonCourse(int iCourse)
    {
        ZpGarage_GetItemRoute.CourseType eCourse = GetCourseType(iCourse);

        switch (eCourse)
        {
            case ZpGarage_GetItemRoute.CourseType.Gacha:
                {
                    ZpItemGachaInappStorePopup pGachaInappStore = ZpGlobals.GlobalGUI.ShowItemGachaInappStorePopup(ZpItemGachaInappStorePopup.eStoreInappTabMenuType.Element, false);
                }
                break;

            case ZpGarage_GetItemRoute.CourseType.Make:
                {
                    ZpGlobals.SceneM.MainMenuScene.MyRoom.m_bottomMenu.m_garageMng.m_itemTypeCategoryTab.ChageTapMenu(ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.RECIPE);
                }
                break;

            case ZpGarage_GetItemRoute.CourseType.Disassemble:
                {
					ZpEventListener.Broadcast("CallDisassemblePopup");
				}break;

            case ZpGarage_GetItemRoute.CourseType.Multi:
                {
                    if(ZpGlobals.SceneM.MainMenuScene != null)
                    {
                        ZpGlobals.SceneM.MainMenuScene.ShowChannelSelect(true);
                    }
                    // Runs even when no main menu scene exists.
                    ZpGlobals.PlayerM.CashGuideInit();
                }
                break;

            case ZpGarage_GetItemRoute.CourseType.Single:
                {
                    if (ZpGlobals.SceneM.MainMenuScene != null)
                    {
                        ZpGlobals.SceneM.MainMenuScene.ShowGameModeSelect(true, false, SolleNixMode.NONE);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Each route handler passes its button's 1-based position.
    /// </summary>
    void PressButton_GetRoute1()
    {
        ProcessButtonCourse(1);
    }

    void PressButton_GetRoute2()
    {
        ProcessButtonCourse(2);
    }

    void PressButton_GetRoute3()
    {
        ProcessButtonCourse(3);
    }

    #endregion

}

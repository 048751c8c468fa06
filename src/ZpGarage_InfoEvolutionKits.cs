/*
 * Shows an evolution kit in the garage info panel: its name, icon, class sprite, a description
 * built from the kit's class and part type, and acquisition-route buttons loaded from the
 * EVOLUTION_KITS table. RefreshInfo fetches the kit from inventory and hands it to RefreshUI,
 * which stores it in m_ItemInfo and fills the panel. The route buttons are loaded the same way as
 * on the ingredient panel and fill m_arrayCourse, while the single route handler always sends
 * Multi to ProcessButtonCourse.
 */
using System;
using UnityEngine;

public class ZpGarage_InfoEvolutionKits : ZpGarage_InfoBase
{
    /// <summary>
    /// Matches the item DB's i_PartsType values for kits; NONE or any unlisted value leaves the
    /// part name in the description empty.
    /// </summary>
    enum E_KITS_TYPE
    {
        NONE = 0,
        BODY = 1,
        SPOILER = 2,
        WHEEL = 3,
    }

    #region --- Inspector

    [SerializeField]
    public ZpUIButton mBtn_EvolutionKits;

    [SerializeField]
    public UILabel mLabel_Name;

    [SerializeField]
    public UILabel mLabel_Desc;

    [SerializeField]
    public UITexture mTex_Icon;

    [SerializeField]
    public UISprite mSpr_Class;

    [SerializeField]
    public UILabel[] mArrLabel_GetRouteBtn;

    [SerializeField]
    public UILabel mLabel_GetRouteTitle;

    [SerializeField]
    public UILabel mLabel_BtnEvolutionKits;

    [SerializeField]
    public GameObject[] mArr_GetRouteBtn;

    [SerializeField]
    public Transform mTrans_GetRouteBtnRoot;

    #endregion

    #region --- member

    private AldaRo.KMProductItem m_ItemInfo;

    /// <summary>
    /// Course ids of the visible route buttons in button order, written by
    /// SetItemAcquisitionCourse.
    /// </summary>
    private int[] m_arrayCourse;

    #endregion

    #region --- Function

    void Awake()
    {
        ReleaseInfoMenu();

        ZpUIHelper.AutoUILabelResize(mLabel_GetRouteTitle, ZpGlobals.s_ScriptCSVGlobalText.GetString("GetRoute_Title"), true);
    }

    /// <summary>
    /// Clears the texts and hides the icon, class sprite, description and all route buttons; the
    /// stored item and course array stay.
    /// </summary>
    public override void EmptyItemInfoUI()
    {       
        mLabel_Name.text = string.Empty;
        mLabel_Desc.text = string.Empty;
        NGUITools.SetActive(mTex_Icon.gameObject, false);
        NGUITools.SetActive(mSpr_Class.gameObject, false);
        NGUITools.SetActive(mLabel_Desc.gameObject, false);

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

        // A uid that is not an evolution kit leaves the panel unchanged and skips the base
        // refresh.
        if (!ZpGlobals.s_ScriptInventoryM.TryGetEvolutionKits(_uID, out item))
        {
            return;
        }

        base.RefreshInfo(_uID);

        RefreshUI(item);
    }

    protected override void RefreshUI(object _itemInfo)
    {
        AldaRo.KMProductItem info = _itemInfo as AldaRo.KMProductItem;

        if (info == null)
        {
            return;
        }

        m_ItemInfo = info;

        ZpUIHelper.AutoUILabelResize(mLabel_Name, (string)ZpGlobals.s_ScriptItemDB.GetItemDB(m_ItemInfo.ItemID, KEY_ITEMDB.s_Name), true);

        // The class enum's name goes straight into the description, so class S prints as S.
        ItemClass eClass = (ItemClass)(int)ZpGlobals.s_ScriptItemDB.GetItemDB(m_ItemInfo.ItemID, KEY_ITEMDB.i_Class);
        E_KITS_TYPE eKitsType = (E_KITS_TYPE)(int)ZpGlobals.s_ScriptItemDB.GetItemDB(m_ItemInfo.ItemID, KEY_ITEMDB.i_PartsType);

        string strPartsName = string.Empty;

        switch (eKitsType)
        {
            case E_KITS_TYPE.BODY:
                {
                    strPartsName = ZpGlobals.s_ScriptCSVGlobalText.GetString("IllustratedBook_SerchSecondCarParts_1");
                } break;
            case E_KITS_TYPE.SPOILER:
                {
                    strPartsName = ZpGlobals.s_ScriptCSVGlobalText.GetString("IllustratedBook_SerchSecondCarParts_2");
                } break;
            case E_KITS_TYPE.WHEEL:
                {
                    strPartsName = ZpGlobals.s_ScriptCSVGlobalText.GetString("IllustratedBook_SerchSecondCarParts_3");
                } break;
        }

        // The description template takes the class name as argument 0 and the part name as
        // argument 1.
        string strTotal = string.Format(ZpGlobals.s_ScriptCSVGlobalText.GetString("Evolution_Kits_Item_Desc"), eClass.ToString(), strPartsName);

        ZpUIHelper.AutoUILabelResize(mLabel_Desc, strTotal, true);

        NGUITools.SetActive(mTex_Icon.gameObject, true);

        mTex_Icon.mainTexture = ZpGlobals.AssetM.LoadIconTexture(ZpItemUtil.GetItemResourcePath(m_ItemInfo.ItemID) + (string)ZpGlobals.s_ScriptItemDB.GetItemDB(m_ItemInfo.ItemID, KEY_ITEMDB.s_Icon.ToString()));

        ZpItemUtil.SetItemClassIcon(ref mSpr_Class, m_ItemInfo.ItemID, false);

        SetItemAcquisitionCourse(eAcquisitionItemType.EVOLUTION_KITS);

        // The upgrade button is always switched to its on sprite once a kit is shown.
        mBtn_EvolutionKits.TransForSpriteAndLabel(true, "button_bg_on");

        ZpUIHelper.AutoUILabelResize(mLabel_BtnEvolutionKits, ZpGlobals.s_ScriptCSVGlobalText.GetString("Evolution_Kits_Upgrade_Btn_Title"), true);
    }

    /// <summary>
    /// Counts the nonzero ids among the first four table entries and shows that many buttons from
    /// the left, copying ids in array order into m_arrayCourse. With a count of zero all buttons
    /// are hidden and the old array stays. For example, ids 3, 0, 0, 0 show only the first button,
    /// labeled for id 3.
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

        if (nCount > 0)
        {
            m_arrayCourse = new int[nCount];
        }

        for (int i = 0; i < mArr_GetRouteBtn.Length; ++i)
        {
            bool isActive = i < (nCount);
            mArr_GetRouteBtn[i].gameObject.SetActive(isActive);

            if (isActive)
            {
                m_arrayCourse[i] = tagItemAcquisitionCourse.arr_Course[i];
                ZpUIHelper.AutoUILabelResize(mArrLabel_GetRouteBtn[i], GetCourseString(tagItemAcquisitionCourse.arr_Course[i]), true);
            }
        }
    }

    void EmptyGetRouteUI()
    {
        for (int i = 0; i < mArr_GetRouteBtn.Length; ++i)
        {
            mArr_GetRouteBtn[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Empty maps to the literal "empty"; ids outside the listed course types map to a single
    /// space.
    /// </summary>
    string GetCourseString(int _nCourseID)
    {
        string strDesc = " ";

        switch (_nCourseID)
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
    /// Only Multi does anything here: it opens channel select when a main menu scene exists and
    /// starts the cash guide either way.
    /// </summary>
    void ProcessButtonCourse(ZpGarage_GetItemRoute.CourseType _eCourseType)
    {
        ZpGarage_GetItemRoute.CourseType eCourse = _eCourseType;
        if (eCourse == ZpGarage_GetItemRoute.CourseType.Multi)
        {
            if (ZpGlobals.SceneM.MainMenuScene != null)
            {
                ZpGlobals.SceneM.MainMenuScene.ShowChannelSelect(true);
            }
            ZpGlobals.PlayerM.CashGuideInit();
        }   
    }

    /// <summary>
    /// Passes Multi directly, so this button's action does not depend on the loaded course table.
    /// </summary>
    void PressButton_GetRoute1()
    {
        ProcessButtonCourse(ZpGarage_GetItemRoute.CourseType.Multi);
    }

    #endregion

}

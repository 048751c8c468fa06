/*
 * Fills one league reward entry: the class icon and name, seven daily reward slots and two weekly
 * reward slots. Initialize reads twelve parameters in a fixed order: nine LeagueRewardInfo
 * entries, then class, tier and an own-entry flag. It loads day and class texts from ZpCSVLeague,
 * writes the day titles and calls SetSprite. SetSprite resolves the display class and tier and
 * fills every texture and label from the stored entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZpLeagueCompensation_List : ZpGeneralContents
{
    #region Label ¼³Á¤¿ë
    /// <summary>
    /// Å¸ÀÌÆ² ¶óº§
    /// </summary>
    public UILabel m_LabeTitle = null;
    /// <summary>
    /// Å¬·¡½º ¶óº§
    /// </summary>
    public UILabel m_LabeClass = null;
    /// <summary>
    /// Å¬·¡½º ÅØ½ºÃÄ
    /// </summary>
    public UITexture m_TextureClass = null;

    /// <summary>
    /// Status
    /// </summary>
    public UILabel[] m_LabelDayTitle = null;
    public UILabel m_LabelWeekTitle = null;

    public UITexture[] m_TextureDay = null;
    public UITexture[] m_TextureWeek = null;

    public UILabel[] m_LabelDay = null;
    public UILabel[] m_LabelWeek = null;

    public GameObject m_MineObj = null;
    #endregion Label ¼³Á¤¿ë

    /// <summary>
    /// Text keys: 0 is the weekly title, 1 is used for the player's own entry and 2 for any other
    /// entry.
    /// </summary>
    readonly string[] m_textGlobal = { "GameMode_League_WeekReward", "Compensation_League_ClassTitle", "Compensation_League_NextClassTitle" };
    private int m_class = 0;
    private int m_tier = 0;
    private bool m_IsMy = false;
    readonly string IMGClass_ROOT_PATH = ZpItemUtil.GetLeagueTexturePath();
    private List<string> m_ListWeekText;
    private List<string> m_ListClassText;

    /// <summary>
    /// Entries 0 to 6 feed the daily slots and entries 7 and 8 feed the weekly slots; Initialize
    /// appends to this list.
    /// </summary>
    private List<ZpLeagueRewardPopup.LeagueRewardInfo> m_info = new List<ZpLeagueRewardPopup.LeagueRewardInfo>();
    /// <summary>
    /// RGB 132, 68, 0, applied to every daily and weekly reward name label.
    /// </summary>
    private Color color = new Color(132/255.0f, 68 /255.0f, 0 /255.0f); // »ö»óÀ» ÀúÀåÇÔ

    private ZpCSVLeague Ifcsv
    {
        get { return ZpCSVDataPool.Instance.IfLeague; }
    }

    private void NGUI_ObjActive(GameObject obj, bool Is)
    {
        NGUITools.SetActiveSelf(obj, Is);
    }

    private void NGUI_LabelResize(UILabel Label, string msg)
    {
        ZpUIHelper.AutoUILabelResize(Label, msg, true);
    }
    // ÆË¾÷ ÃÊ±âÈ­ ÇÔ¼ö (»ó¼Ó)
    public override void Initialize(ZpParameter _parms)
    {
        // Only a null or empty parameter set is rejected here, while the reads below need indices
        // 0 to 11.
        if (_parms == null || _parms.Length() < 1)
        {
            return;
        }

        if (m_info == null)
        {
            return;
        }

        for (int i = 0; i < 9; ++i)
        {
            m_info.Add((ZpLeagueRewardPopup.LeagueRewardInfo)_parms[i]);
        }
        m_class = (int)_parms[9];
        m_tier = (int)_parms[10];
        m_IsMy  = (bool)_parms[11];

        // The week list is fetched once per object and the class list on every call; both are
        // lists that ZpCSVLeague builds once and caches.
        if( m_ListWeekText == null )
        {
            m_ListWeekText = Ifcsv.GetTextIndexDataWeek();
        }
        m_ListClassText = Ifcsv.GetTextIndexDataClass();
        //UI ³Ú¾îÁÖ´Â ÂÊ
        for (int i = 0; i < m_LabelDayTitle.Length; ++i)
        {
            // Offset by one because index 0 of the week list is an empty placeholder, so the first
            // title gets entry 1.
            NGUI_LabelResize(m_LabelDayTitle[i], m_ListWeekText[i+1]);
        }
        NGUI_LabelResize(m_LabelWeekTitle, ZpGlobalText.Instance.GetString(m_textGlobal[0]));

        SetSprite();
    }
    void SetSprite()
    {
        int _class;
        // Class 0 is displayed as class 1, and tier 0 as tier 5.
        if (m_class == 0)
        {
            _class = 1;
        }
        else
        {
            _class = (byte)m_class;
        }
        KMLeagueClass kmclass = (KMLeagueClass)_class;
        int _tier = (m_tier == 0) ? 5 : m_tier;
        
        string StartClass, EndClass;
        // Class 6 and above get no tier suffix after the class name.
        if ((byte)kmclass >= 6 || (byte)kmclass == 0)
        {
            EndClass = string.Empty;
        }
        else
        {
            EndClass = string.Empty + _tier;
        }

        // The icon lookup uses the raw class and tier, not the adjusted ones. Example: class 0 and
        // tier 0 show class 1's text followed by 5, while the icon is searched for class 0, tier
        // 0.
        string Iconname = Ifcsv.GetSystemIconName(m_class, m_tier);
        string txtglobal;
        if (m_IsMy)
        {
            txtglobal = ZpGlobalText.Instance.GetString(m_textGlobal[1]);
        }
        else
        {
            txtglobal = ZpGlobalText.Instance.GetString(m_textGlobal[2]);
        }
        ZpUIHelper.AutoUILabelResize(m_LabeTitle, txtglobal, true);
        // The own-entry marker is shown only when m_IsMy is true.
        NGUITools.SetActiveSelf(m_MineObj, m_IsMy);

        ZpUIHelper.AutoUILabelResize(m_LabeClass, m_ListClassText[_class] + EndClass, true);
        StartClass = string.Format("{0}{1}", IMGClass_ROOT_PATH, Iconname);
        m_TextureClass.mainTexture = ZpGlobals.AssetM.LoadIconTexture(StartClass);


        // There is one daily slot per texture, so m_LabelDay and m_info must each have at least as
        // many entries as m_TextureDay.
        for (int i = 0; i < m_TextureDay.Length; ++i)
        {
            m_TextureDay[i].mainTexture = ZpGlobals.AssetM.LoadIconTexture(m_info[i].Icon);
            NGUI_LabelResize(m_LabelDay[i], m_info[i].Name);
            m_LabelDay[i].color = color;
        }
        m_TextureWeek[0].mainTexture = ZpGlobals.AssetM.LoadIconTexture(m_info[7].Icon);
        NGUI_LabelResize(m_LabelWeek[0], m_info[7].Name);
        m_LabelWeek[0].color = color;
        m_TextureWeek[1].mainTexture = ZpGlobals.AssetM.LoadIconTexture(m_info[8].Icon);
        NGUI_LabelResize(m_LabelWeek[1], m_info[8].Name);
        m_LabelWeek[1].color = color;
    }
}

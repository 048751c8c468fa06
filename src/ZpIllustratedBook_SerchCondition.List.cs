/*
 * Provides a dropdown filter for the illustrated-book search bar and a small friendship-star info
 * popup. InitPopupList builds the option labels and hands them to the base popup. It also stores
 * the owning search-condition component, which the two overrides then call back. Opening a closed
 * dropdown first asks the owner to collapse every dropdown. A pick is passed to the owner so it
 * can rebuild its filters and grid. The info popup downloads one of two images into its texture
 * and destroys itself when closed.
 */
using UnityEngine;
using AldaRo;

public class ZpIllustratedBook_SerchConditionList : ZpPopupList
{
    private ZpIllustratedBook_SerchCondition SerchCondition;

    void Awake()
    {
        base.Awake();
        // Set after base.Awake; InitPopupList later passes this prefab name to the base popup.
        kNameGridItemPrefab = "Prefab_IllustratedBook_SerchItem";
    }

    /// <summary>
    /// condition_Count counts every entry including the leading "all" one. For example, a count of
    /// 4 with key "K_" gives labels ALL, K_1, K_2, K_3. A count of 1 gives only the "all" entry.
    /// </summary>
    public void InitPopupList(ZpIllustratedBook_SerchCondition serch_condition, int _nCondtionType, int _condition_number, int condition_Count, string _strDefaultTextKey)
    {
        string _strALL = ZpGlobalText.Instance.GetString("ALLCondition");
        string[] str_condition = new string[condition_Count];
        for (int i = 0; i < str_condition.Length; ++i)
        {
            if (i == 0)
            {
                str_condition[i] = _strALL;
            }
            else
            {
                str_condition[i] = ZpGlobals.s_ScriptCSVGlobalText.GetString(_strDefaultTextKey + i);
            }
        }

        base.InitPopupList(_nCondtionType, _condition_number, str_condition, kNameGridItemPrefab);

        // Stored only here, so PressButton_ShowList and SelectCondition need InitPopupList to have
        // run first.
        SerchCondition = serch_condition;
    }

    protected override void PressButton_ShowList()
    {
        // Collapses all sibling dropdowns only when this one is about to open, so at most one list
        // is left open.
        if (!is_open)
            SerchCondition.OpenSerchCondition();

        base.PressButton_ShowList();
    }

    public override void SelectCondition(int idx, string txt_condition)
    {
        base.SelectCondition(idx, txt_condition);

        // Runs after the base call, so the owner reads whatever type and index the base recorded
        // for this pick.
        SerchCondition.RefreshCondition(ConditionType, Condition);
    }
}

/// <summary>
/// is_event_page_ must be set before Initialize, because Initialize reads it once to choose the
/// image URL.
/// </summary>
public class ZpFriendShip_Star_Info : MonoBehaviour
{
   public UITexture TextureContent;

    public bool is_event_page_;

    public  void Initialize()
    {
        // Without a download manager instance, no image is requested and the texture keeps its
        // current content.
        if(ZpSingleton<ZpDownloadTextureManager>.instance)
        {
            string url = string.Empty;
            if(is_event_page_)
            {
                url = ZpAssetManager.MakeEventFriendShipInfoImageURL();
            }
            else
            {
                url = ZpAssetManager.MakeFriendShipInfoImageURL();
            }
            
            ZpSingleton<ZpDownloadTextureManager>.instance.StartDownload(url, TextureContent, null);
        }


    }

    void PressButton_Close()
    {
        Destroy(gameObject);
    }
}

/*
 * Illustrated-book popup. Awake initializes the dialog, sets the title and registers this object
 * for the SelectGridItem, HideIllustratedBookItemInfo and ShowIllustratedBook events, each handled
 * by a method of the same name. Each start hides the detail panel and resets the search
 * conditions. Selecting a grid entry marks it and fills the detail panel. Closing clears the
 * player's new-item flag and lobby notice once no grid entry is still new.
 */
using UnityEngine;
using AldaRo;

public class ZpIllustratedBook : ZpPopupDialogBase
{
    public ZpIllustratedBook_ItemInfo ItemInfo;
    public ZpIllustratedBook_SerchCondition IllustratedBookCondition;

    private IllustratedBookItem m_selectedItem = null;

    // Use this for initialization
    void Awake()
    {
        Initialize(true);

        // 탭 메뉴에서 호출
        ZpEventListener.AddListener("SelectGridItem", this);
        ZpEventListener.AddListener("HideIllustratedBookItemInfo", this);

        // 로비 메뉴에서 호출
        ZpEventListener.AddListener("ShowIllustratedBook", this);

        m_LabelTitle.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("IllustratedBook_TaskTitle");
    }

    protected override void StartActionWithStart()
    {
        base.StartActionWithStart();

        HideIllustratedBookItemInfo();
        IllustratedBookCondition.Init();
    }

    void ShowIllustratedBook()
    {
        NGUITools.SetActiveSelf(gameObject, true);
    }

    void HideIllustratedBookItemInfo()
    {
        ItemInfo.gameObject.SetActive(false);
    }

    void SelectGridItem(IllustratedBookItem check_item)
    {
        // Only owned entries still flagged new are reported to the server.
        if (check_item.Is_HadItem && check_item.is_New)
        {
            //뉴 표시 체크 
            ZpGlobals.Network.SendTCP_OpenIllustratedBook(check_item.itemID);
        }

        // Clears the previous entry's flag so only one entry stays selected.
        if (m_selectedItem != null)
        {
            m_selectedItem.is_Selected = false;
        }

        m_selectedItem = check_item;
        ItemInfo.InitItem(check_item.itemID);
        ItemInfo.gameObject.SetActive(true);
    }

    void ClostBtn()
    {
        if (IllustratedBookCondition.GridList.CheckNewItemForItemList() == false)
        {
            ZpGlobals.PlayerM.isIllustratedBookNew = false;
            ZpEventListener.Broadcast("ActiveLobbyMenuNotice", ZpLobby_MenuBottom.eLobbyNoticeMenu.IllustratedBook, false);
        }

        PressButton_Close();
    }
}

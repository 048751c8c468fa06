/*
 * Popup that shows the star reward of a transfer. CreateTransferRewardGoods loads the prefab,
 * stores the star amount and calls Init to fill the star label, while Awake fills the fixed texts.
 * Destroying the popup broadcasts SHOW_NEXT_POPUP_DIALOG.
 */
using UnityEngine;

public class ZpTransferReward_Goods : ZpPopupDialogBase
{
    const string kNamePrefab = "prefabRewardBoong1_Cash";

    public UILabel txt_desc_3;
    public UILabel txt_desc_4;
    public UILabel txt_desc_5;
    public UILabel txt_desc_6;
    public UILabel txt_star;
    public UILabel txt_btn_ok;

    public int reward_star = 0;

    /// <summary>
    /// While this refers to a live popup, further create calls are ignored; Unity's null comparison
    /// treats a destroyed popup as null.
    /// </summary>
    private static ZpTransferReward_Goods handler = null;

    void Awake()
    {
        Initialize(true);

        
        txt_desc_3.text = ZpGlobalText.Instance.GetString("Transfer_Cash_Popup_Text3");
        txt_desc_4.text = ZpGlobalText.Instance.GetString("Transfer_Cash_Popup_Text4");
        txt_desc_5.text = ZpGlobalText.Instance.GetString("Transfer_Cash_Popup_Text5");
        txt_desc_6.text = ZpGlobalText.Instance.GetString("Transfer_Cash_Popup_Text6");
        txt_btn_ok.text = ZpGlobalText.Instance.GetString("Confirm");
    }


    public static void CreateTransferRewardGoods(int star_amount)
    {
        if (handler == null)
        {
            GameObject dlg = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + kNamePrefab);
            handler = dlg.GetComponent<ZpTransferReward_Goods>();
            // The amount is stored before Init because the label text is built from it; for
            // example, 5 formats "Transfer_Popup_Text_Star" with "5".
            handler.reward_star = star_amount;
            handler.Init();
        }
    }

    private void Init()
    {
        txt_star.text = string.Format(ZpGlobalText.Instance.GetString("Transfer_Popup_Text_Star"), reward_star.ToString());
    }


    void OnDestroy()
    {
        ZpEventListener.Broadcast("SHOW_NEXT_POPUP_DIALOG");
    }
}

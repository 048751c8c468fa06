/*
 * Popup for a level-transfer reward. CreateTransferRewardLevel loads the prefab unless a live
 * instance exists, stores the reward id list and calls Init. Init looks up the items of the first
 * reward id and writes each goods item's quantity into the gold or star label according to its
 * goods type. Awake sets the fixed texts, and destruction broadcasts SHOW_NEXT_POPUP_DIALOG.
 */
using UnityEngine;

public class ZpTransferReward_Level : ZpPopupDialogBase
{
    const string kNamePrefab = "prefabRewardBoong1_level";

    public UILabel txt_desc_3;
    public UILabel txt_desc_4;
    public UILabel txt_btn_ok;

    public UILabel txt_star;
    public UILabel txt_gold;

    public int[] reward_id_list;

    private static ZpTransferReward_Level handler = null;

    void Awake()
    {
        Initialize(true);

        txt_desc_3.text = ZpGlobalText.Instance.GetString("Transfer_Level_Popup_Text3");
        txt_desc_4.text = ZpGlobalText.Instance.GetString("Transfer_Level_Popup_Text4");
        txt_btn_ok.text = ZpGlobalText.Instance.GetString("Confirm");
    }


    public static void CreateTransferRewardLevel(int[] reward_id)
    {
        if (handler == null)
        {
            GameObject dlg = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + kNamePrefab);
            handler = dlg.GetComponent<ZpTransferReward_Level>();
            handler.reward_id_list = reward_id;
            handler.Init();
        }

    }

    private void Init()
    {
        // Only the first reward id is read; an empty or null list throws here.
        ItemUIInfo[] item_list = ZpItemUtil.GetItemUIInfoWithReward(reward_id_list[0]);

        // Rewards that are not goods, and goods of other types, leave both labels as the prefab
        // set them; a later item of the same type overwrites the label, e.g. a gold item with
        // quantity 500 formats the gold text with "500".
        foreach (ItemUIInfo info in item_list)
        {
            if (info.rewardType == RewardType.REWARD_GOODS)
            {
                if ((int)ZpItemDB.Instance.GetItemDB(info.itemID, KEY_ITEMDB.i_GoodsType.ToString()) == 2) //골드
                {
                    txt_gold.text = string.Format(ZpGlobalText.Instance.GetString("Transfer_Popup_Text_Gold"), info.quantity.ToString());
                }

                if ((int)ZpItemDB.Instance.GetItemDB(info.itemID, KEY_ITEMDB.i_GoodsType.ToString()) == 3) //별
                {
                    txt_star.text = string.Format(ZpGlobalText.Instance.GetString("Transfer_Popup_Text_Star"), info.quantity.ToString());
                }
            }
        }
    }

    void OnDestroy()
    {
        ZpEventListener.Broadcast("SHOW_NEXT_POPUP_DIALOG");

    }
}

/*
 * Shows the reward for a completed play event, filling the title, subtitle, reward text and icon
 * from the event's reward item and quantity. The confirm handler broadcasts a standby event and
 * then closes the popup.
 */
using UnityEngine;
using AldaRo;

public class ZpPlayEventSuccessView : ZpPopupDialogBase
{

    public UILabel lbl_SubText;
    public UILabel lbl_ItemText;
    public UITexture txt_Item;

    private AldaRo.KMGuerrillaEventInfo infoData;

    protected void Awake()
    {
        base.Initialize(true);
    }
    /// <summary>
    /// 이벤트 성공시..
    /// </summary>
    /// <param name="_infoData">The info data.</param>
    public void InitView(KMGuerrillaEventInfo _infoData)
    {
        // Without event data, the popup destroys itself instead of showing empty text.
        if (_infoData == null)
        {
            Destroy(gameObject);
            return;
        }

        infoData = _infoData;

        SetItemInfo(infoData.RewardItemID, infoData.RewardItemQuantity);
    }

    
    private void SetItemInfo(int rewardItemId, int rewardItemQuantity)
    {
        string strText = string.Empty;
        // Only reward IDs 2 and 3 get reward text and an icon; any other ID leaves the reward
        // label empty, while the title and subtitle are still set.
        switch (rewardItemId)
	    {
		    case 2:	//실버
                strText = string.Format("{0}{1}", rewardItemQuantity, ZpGlobalText.Instance.GetString("GameMoney_TaskTitle"));
                SetIconTextur(GoodsType.GAMEMONEY, rewardItemQuantity);
		        break;
		    case 3:
                strText = string.Format("{0}{1}", rewardItemQuantity, ZpGlobalText.Instance.GetString("Cash_TaskTitle"));
                SetIconTextur(GoodsType.CASH, rewardItemQuantity);
                break;
		    default:
		        break;
	    }

        lbl_ItemText.text = strText;
        m_LabelTitle.text = ZpGlobalText.Instance.GetString("PlayEventCompleteTitle");
        lbl_SubText.text = ZpGlobalText.Instance.GetString("PlayEventCompleteSubText");
    }

    private void SetIconTextur(GoodsType goodtype, int rewardItemQuantity)
    {
        // The icon variant follows the number of digits in the quantity, clamped to 2–4; e.g. 7
        // uses GOODS_SILVER_02, 350 uses GOODS_SILVER_03 and 15000 uses GOODS_SILVER_04.
        int digitCount = rewardItemQuantity.ToString().Length;
        string icon = "Icon/Goods/";

        if (digitCount < 2) {
            digitCount = 2;
        } else if (digitCount > 4) {
            digitCount = 4;
        }

        if (goodtype == GoodsType.GAMEMONEY)
        {
            icon = string.Format("{0}{1}{2:00}", icon, "GOODS_SILVER_", digitCount);
        }
        else if (goodtype == GoodsType.CASH)
        {
            icon = string.Format("{0}{1}{2:00}", icon, "GOODS_CASH_", digitCount);
        }

        txt_Item.mainTexture = ZpGlobals.AssetM.LoadIconTexture(icon);
    }

    private void Press_Comfirm()
    {
        // Sends the standby event with no arguments, then closes through the base dialog.
        ZpEventListener.Broadcast("OnViewGameRoomPopUpStadby", new object[0]);
        
        PressButton_Close();
    }
}

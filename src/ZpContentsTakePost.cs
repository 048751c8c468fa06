/*
 * Fills one mailbox row from a received post and accepts it on request. Awake loads the default
 * icon and blanks the labels, then Initialize stores the post and sets message, sender name,
 * remaining time and item icon. The accept button either asks for confirmation on paint items,
 * refuses when the inventory limit check fails, or sends the accept and a new-mail check to the
 * server. A yes/no dialog answer arrives as the SendAcceptPost event, and SendAcceptPost then
 * drops the listener so later broadcasts send nothing more.
 */
using UnityEngine;

/// <summary>
/// 포스트 인벤토리 UI의 하나의 영역
/// </summary>
public class ZpContentsTakePost : ZpGeneralContents
{
    private const int SELVADOR_UNIQUE_ID = 0;

    public UILabel m_UserName;
    public UILabel m_Message;
    public UILabel m_RemainTime;

    public UITexture m_UserTexture;
	
	Texture2D m_DefaultUserTexture;
    AldaRo.KMPost m_PostInfo;
    public UILabel m_TakeItemText;
	
    public override void Initialize(ZpParameter parms)
    {
        if (parms == null || parms.Length() < 1)
        {
            return;
        }

        // The post is kept for the accept step, which needs its uid, item and quantity.
        m_PostInfo = (AldaRo.KMPost)parms[0];

        SetMessage(m_PostInfo.MessageType, m_PostInfo.info, m_PostInfo.itemID, m_PostInfo.quantity);
        SetNickName(ZpGlobals.PlayerM.GetGameFriendName(m_PostInfo.fromUserUid));
        SetRemainTime(m_PostInfo.tickTime);
        SetButtonTexture(m_PostInfo.itemID, m_PostInfo.quantity);
		// Drops any listener left from an earlier press on this row, such as the SendAcceptPost
		// one added for paint items, so a reused row does not accept the previous post.
		ZpEventListener.RemoveListener(this);
		ZpUIHelper.AutoUILabelResize(m_TakeItemText, ZpGlobalText.Instance.GetString("Receive_MailBox"), true);
    }
    void SetNickName(string nickName)
    {
        // An empty name means no game friend name was found for the sender, so the master name is
        // shown instead; a null name skips both changes.
        if (nickName == string.Empty)
        {
            nickName = ZpGlobalText.Instance.GetString("Post_From_User_Name_Master");
        }

        if (nickName != null && nickName.Length > 10)
        {
            // A 12-character name becomes its first 10 characters plus "...".
            nickName = nickName.Substring(0, 10) + "...";
        }

        ZpUIHelper.AutoUILabelResize(m_UserName, nickName, false);
    }

    void SetProfileImg(string profileImgURL)
    {
        if (false == ZpSingleton<ZpDownloadTextureManager>.instance.StartDownload(profileImgURL, m_UserTexture, m_DefaultUserTexture))
        {
            m_UserTexture.mainTexture = m_DefaultUserTexture;
        }
    }

    /// <summary>
    /// Despite the label, the post tick is treated as an end time: the shown span is that time
    /// minus now, the time left before it.
    /// </summary>
    void SetRemainTime(long deleteTick)
    {
        System.DateTime postTime = new System.DateTime(deleteTick);
		System.TimeSpan remainTime = postTime.Subtract(ZpRealTime.NowRealTime());
        ZpUIHelper.AutoUILabelResize(m_RemainTime, ZpUtility.TickToPastTimeString(remainTime.Ticks), true);
    }

    void SetMessage(byte mType, string message, int itemID, int quantity)
    {
        // Type 1 shows the post text as is; every other type builds its text from the post-string
        // table using the type, item id, quantity and text.
        if (mType == 1)
        {
            message = string.Format("{0}", message);
            ZpUIHelper.AutoUILabelResize(m_Message, message, true);
        }
        else
        {
            tagPostStringInfo printInfo = new tagPostStringInfo();

            string printText = ZpGlobals.s_ScriptCSVDataPool.IfPostString.MakeString(mType, itemID, quantity, message);
            ZpUIHelper.AutoUILabelResize(m_Message, printText, true);
        }
    }

    void SetButtonTexture(int itemId, int quantity)
    {
        // Icon name comes from the item database entry for this id.
        string iconTypeName = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(itemId, KEY_ITEMDB.s_Icon.ToString());
        string spriteName = "PostBox_Post_Btn_ItemSend";

        // 버튼 이미지 결정
        ItemType itemType = ZpItemUtil.GetItemType(itemId);
        // The resource path is taken from the type before ids under 7 are switched to GOODS below,
        // so an empty path still selects the default picture for those ids.
        string texturePath = ZpItemUtil.GetItemResourcePath(itemType);

        // Ids under 7 are treated as goods: the icon name becomes the quantity followed by the
        // goods prefix, so id 3 with quantity 50 gives "50" plus that type's prefix.
        if (itemId < 7)
        {
            iconTypeName = quantity.ToString() + ZpItemUtil.GetGoodsPrefix((KMGoodsType)itemId);
            itemType = ItemType.GOODS;
        }

        if (itemType == ItemType.NONE)
        {
            spriteName = "PostBox_Post_Btn_Delete";
        }

        // 메일 텍스처 불러오기
        if (texturePath == string.Empty)
        {
            m_UserTexture.mainTexture = m_DefaultUserTexture;
        }
        else
        {
            string path = texturePath + iconTypeName;
            if (itemId < 7)
            {
                // Goods use their own icon path rather than the path plus icon name.
                path = ZpItemUtil.GetIconPathWithType((KMGoodsType)itemId);
            }

            m_UserTexture.mainTexture = ZpGlobals.AssetM.LoadIconTexture(path);
        }
        // Full opacity is restored each time, whichever picture was chosen.
        m_UserTexture.alpha = 1.0f;
    }

    /// <summary>
    /// Reached directly for ordinary items, or through the SendAcceptPost event once the paint
    /// confirmation is answered.
    /// </summary>
    void SendAcceptPost()
    {
        ZpGlobals.Network.SendTCP_Post_Accept(m_PostInfo.postUid);
        // The new-mail check is sent straight after the accept, ahead of any reply to it.
        ZpGlobals.Network.SendTCP_Post_NewCheck();
        // Removing the listener stops any further SendAcceptPost broadcast from sending this post
        // again.
        ZpEventListener.RemoveListener(this);
    }

    void PressButton_Accept()
    {
        if (ZpItemUtil.IsPaint(m_PostInfo.itemID))
        {
            // The dialog name SendAcceptPost matches the listener added next, so the answer
            // reaches SendAcceptPost on this row.
            ZpPopupDialogBase.m_bForceStartClickPos = true;
            ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxYesOrNo, "SendAcceptPost", null, ZpGlobalText.Instance.GetString("Paint_Apply_Message"), ZpGlobalText.Instance.GetString("NoticeDialogTitle"), null);
            ZpEventListener.AddListener("SendAcceptPost", this);
        }
        else
        {
            if (CheckInventoryItemMAX())
            {
                long itemMax = 0;
                // If the limit constant is missing, itemMax stays 0 and the message shows 0.
                ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("Item_Inventory_MAX", out itemMax);

                string itemPurchase = ZpGlobalText.Instance.GetString("Item_Purchase_Fail2");
                string value = string.Empty;
                value = string.Format(itemPurchase, (int)itemMax);
                ZpPopupDialogBase.m_bForceStartClickPos = true;
                ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox, string.Empty, string.Empty, value, ZpGlobalText.Instance.GetString("Item_Purchase_Fail"), null);
                // No accept is sent while the limit check fails; the player only sees the message.
                return;
            }
            SendAcceptPost();
        }
    }

    /// <summary>
    /// True means the post must not be accepted now. Only gacha coupons, vehicles and costumes are
    /// checked against the inventory with the post quantity; every other type, including other
    /// coupons and products, returns false.
    /// </summary>
    bool CheckInventoryItemMAX()
    {
        bool retValue = false;

        ItemType iType = ZpItemUtil.GetItemType(m_PostInfo.itemID);
        switch (iType)
        {
            default:
                {
                    retValue = false;
                    break;
                }
            case ItemType.COUPON:
                {
                    string sCouponType = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(m_PostInfo.itemID, KEY_ITEMDB.s_Type.ToString());
                    KMCouponType couponType = ZpUtility.ParsingStringToEnumType<KMCouponType>(sCouponType);

                    if (couponType == KMCouponType.GACHA_CAR_PARTS || couponType == KMCouponType.GACHA_CHARACTER || couponType == KMCouponType.GACHA_TOTAL 
                     || couponType == KMCouponType.GACHA_PARTS_NORMAL || couponType == KMCouponType.GACHA_PARTS_RARE
                     || couponType == KMCouponType.GACHA_CHARACTER_NORMAL || couponType == KMCouponType.GACHA_CHARACTER_RARE )
                    {
                        int nCastCount = 0; // 실제 사용되지는 않는 변수

                        retValue = ZpGlobals.s_ScriptInventoryM.CheckInventoryItemMAX(m_PostInfo.quantity, out nCastCount);
                    }
                    else
                    {
                        retValue = false;
                    }

                    break;
                }
            case ItemType.VEHICLE:
            case ItemType.COSTUME:
                {
                    int nCastCount = 0; // 실제 사용되지는 않는 변수

                    retValue = ZpGlobals.s_ScriptInventoryM.CheckInventoryItemMAX(m_PostInfo.quantity, out nCastCount);
                    break;
                }
            case ItemType.PRODUCT:
                {
                    retValue = false;
                    break;
                }
        }

        return retValue;
    }

    enum E_PostState
    {
        Accept = 1, Item, Delete
    }

	////////////////////////////////////
	///////// unity override ///////////
	////////////////////////////////////
	void Awake()
	{
		string texturePath = ZpItemUtil.GetTexturePath(TexturePath.PROFILE);
		m_DefaultUserTexture = ZpGlobals.AssetM.LoadIconTexture(texturePath + "Icon_Empty");
		
        // Labels and texture stay blank until Initialize fills them, which stays so if Initialize
        // gets no parameters.
        m_UserName.text = string.Empty;
        m_Message.text = string.Empty;
        m_RemainTime.text = string.Empty;

        m_UserTexture.mainTexture = null;
	}
}

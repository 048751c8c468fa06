/*
 * Builds client-to-server TCP requests for the ZpNetwork class and sends them. They cover profile,
 * nickname, shop, gacha, equipment, upgrade, room, magic box, in-app purchase and account actions.
 * Most methods follow the same path: they may start a waiting circle keyed by a C2SPacketEnum
 * command, build the matching request packet from their arguments, then pass that command and
 * packet to SendTCP. Commands that carry no data are sent with a null body. The room create,
 * quick-join, practice, leave and start-game requests also check the shared NET_STATE with
 * IsNetState and set it with SetNetState, so a repeat call is dropped while that state is still
 * set. No method here waits for or reads a reply.
 */
using UnityEngine;

public partial class ZpNetwork : MonoBehaviour
{
    /// <summary>
    /// Sends new profile notice text for the current user. The waiting circle is started without a
    /// null check, so GlobalGUI must exist. The sender's UID is read through
    /// PlayerM.SocialUser.m_UserInfo, so that chain must be populated before this is called.
    /// </summary>
    public void SendTCP_Profile_ChangeMessage(string msg)
    {
        ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqNoticeChange, 2f, 15f, 0f, true, true, null);
        PacketCSRqNoticeChange notice = new PacketCSRqNoticeChange();
        notice.userUID = ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_UserUID;
        notice.ProfileNotice = msg;
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqNoticeChange, notice);
    }

    /// <summary>
    /// Asks for another user's profile by UID. Unlike the profile-change request, the UID here
    /// comes from the caller, not from the global player state.
    /// </summary>
    public void SendTCP_GetUserProfileInfo(long _UID)
    {
        ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqGetUserInfo, 2f, 15f, 0f, true, true, null);
        PacketCSRqGetUserInfo req = new PacketCSRqGetUserInfo(_UID);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqGetUserInfo, req);
    }

    /// <summary>
    /// Registers a nickname, and the packet is built from the string alone. GlobalGUI is used
    /// unguarded, as in the update request below.
    /// </summary>
    public void SendTCP_REQ_RegistNickname(string nickname)
    {
        ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqRegistNickName, 2f, 15f, 0f, true, true, null);
        PacketCSRqRegistNickName info = new PacketCSRqRegistNickName(nickname);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqRegistNickName, info);
    }

    /// <summary>
    /// Updates an existing nickname. The coupon flag defaults to false, so callers that omit it
    /// send a request without a coupon.
    /// </summary>
    public void SendTCP_REQ_UpdateNickname(string nickname, bool _bUseCoupon = false)
    {
        ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqUpdateNickName, 2f, 15f, 0f, true, true, null);
        PacketCSRqUpdateNickName info = new PacketCSRqUpdateNickName(nickname, _bUseCoupon);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqUpdateNickName, info);
    }

    /// <summary>
    /// Buys a time-limited item. The periodType byte passes through unchanged, and the purchase
    /// place enum is cast to int for the packet.
    /// </summary>
    public void SendTCP_Buy_PeriodItem(int itemSN, int itemID, byte periodType, AldaRo.PurchasingPlace place)
    {
        // Before anything is sent, this looks up the item's "s_Description" field in ZpItemDB for
        // the log line, so that lookup runs on every call.
        ZpLog.Warning(ZpLog.E_Category.Period, "[Send] BuyPeriodItem : " + ZpItemDB.Instance.GetItemDB(itemID, "s_Description"));
        ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqBuyPeriodItem, 2f, 15f, 0f, true, true, null);
        PacketCSRqBuyPeriodItem info = new PacketCSRqBuyPeriodItem(itemSN, itemID, periodType, (int) place);
        // Writes the serial number, item id and period type through Debug.LogError, so these
        // values show up in error-level logs on every purchase request.
        Debug.LogError("sn : " + itemSN + "    itemid : " + itemID + " period type : " + periodType);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqBuyPeriodItem, info);
    }

    /// <summary>
    /// Clears the local inventory before requesting a fresh one, with no waiting circle and a null
    /// body. The clear happens even if no reply ever arrives.
    /// </summary>
    public void SendTCP_REQ_UserInventory()
    {
        ZpGlobals.s_ScriptInventoryM.UserInventory_Clear();
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqUserInventory, null);
    }

    /// <summary>
    /// priceType picks the currency. A value of 0 sends the silver packet, 1 sends the gold packet,
    /// and any other value (for example 2) returns without sending anything. Neither branch starts
    /// a waiting circle. The purchase place defaults to enum value 0 and is cast to int.
    /// </summary>
    public void SendTCP_REQ_BuyItem(int sn, int itemID, int priceType, bool isEquip, AldaRo.PurchasingPlace _eBuyPlace = 0)
    {
        if (priceType == 0)
        {
            PacketCSRqBuyItemSilver data = new PacketCSRqBuyItemSilver(sn, itemID, isEquip, (int) _eBuyPlace);
            this.SendTCP(C2SPacketEnum.CMD_PacketCSRqBuyItemSilver, data);
        }
        else if (priceType == 1)
        {
            PacketCSRqBuyItemGold buyItem = new PacketCSRqBuyItemGold(sn, itemID, isEquip, (int) _eBuyPlace);
            this.SendTCP(C2SPacketEnum.CMD_PacketCSRqBuyItemGold, buyItem);
        }
    }

    /// <summary>
    /// Single gacha draw. The coupon flag defaults to false. The waiting circle call is not
    /// null-guarded, unlike the ten-pull request below.
    /// </summary>
    public void SendTCP_REQ_GachaTotal(byte p_billType, bool _bUseCoupon = false)
    {
        ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqTotalGacha, 2f, 15f, 0f, true, true, null);
        PacketCSRqTotalGacha data = new PacketCSRqTotalGacha(p_billType, _bUseCoupon);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqTotalGacha, data);
    }

    /// <summary>
    /// Ten-pull gacha. The GlobalGUIIsNull guard lets this be sent even when no global GUI exists;
    /// in that case only the packet goes out.
    /// </summary>
    public void SendTCP_REQ_TenGachaTotal(byte p_billType)
    {
        if (!ZpGlobals.GlobalGUIIsNull())
        {
            ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqTotalGachaTenPull, 2f, 15f, 0f, true, true, null);
        }
        PacketCSRqTotalGachaTenPull data = new PacketCSRqTotalGachaTenPull(p_billType);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqTotalGachaTenPull, data);
    }

    /// <summary>
    /// Car-parts gacha. It has the same billing-type byte and optional coupon flag as the other
    /// gacha requests, and it uses GlobalGUI without a guard.
    /// </summary>
    public void SendTCP_REQ_GachaCarParts(byte p_billType, bool _bUseCoupon = false)
    {
        ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqGachaCarParts, 2f, 15f, 0f, true, true, null);
        PacketCSRqGachaCarParts data = new PacketCSRqGachaCarParts(p_billType, _bUseCoupon);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqGachaCarParts, data);
    }

    /// <summary>
    /// Character gacha. The waiting circle is guarded, so this request can be issued without a GUI.
    /// </summary>
    public void SendTCP_REQ_GachaCharacter(byte bill_type, bool is_usecoupon = false)
    {
        if (!ZpGlobals.GlobalGUIIsNull())
        {
            ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqGachaCharacter, 2f, 15f, 0f, true, true, null);
        }
        PacketCSRqGachaCharacter data = new PacketCSRqGachaCharacter(bill_type, is_usecoupon);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqGachaCharacter, data);
    }

    /// <summary>
    /// Runs a gacha using a coupon item identified by its item ID, with no billing type involved.
    /// </summary>
    public void SendTCP_REQ_GachaPostCouponItem(int couponItemID)
    {
        ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqGachaByCoupon, 2f, 15f, 0f, true, true, null);
        PacketCSRqGachaByCoupon data = new PacketCSRqGachaByCoupon(couponItemID);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqGachaByCoupon, data);
    }

    /// <summary>
    /// Parts gacha. The billing type here is an int, not a byte as in the other gacha requests, and
    /// it goes into the packet as given.
    /// </summary>
    public void SendTCP_REQ_PartsGacha(int p_billType)
    {
        if (!ZpGlobals.GlobalGUIIsNull())
        {
            ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqGacha, 2f, 15f, 0f, true, true, null);
        }
        PacketCSRqGacha data = new PacketCSRqGacha(p_billType);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqGacha, data);
    }

    /// <summary>
    /// Buys a package by its ID. The waiting circle is optional because of the null guard.
    /// </summary>
    public void SendTCP_REQ_BuyPackageItem(int packageID)
    {
        if (!ZpGlobals.GlobalGUIIsNull())
        {
            ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqBuyPackageItem, 2f, 15f, 0f, true, true, null);
        }
        PacketCSRqBuyPackageItem buyItem = new PacketCSRqBuyPackageItem(packageID);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqBuyPackageItem, buyItem);
    }

    /// <summary>
    /// Sends the gacha-state release command with a null body and no waiting circle.
    /// </summary>
    public void SendTCP_ReleaseGachaState()
    {
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqReleaseGachaState, null);
    }

    /// <summary>
    /// The packet constructor takes the item array before the costume UID, which is the reverse of
    /// this method's parameter order. Any change to either signature must keep that mapping.
    /// </summary>
    public void SendTCP_REQ_ChangeEquipItemList(byte selectCharacter, long currentEquipCostumeUID, long[] aryItemID)
    {
        if (!ZpGlobals.GlobalGUIIsNull())
        {
            ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqEquipItem, 2f, 15f, 0f, true, true, null);
        }
        PacketCSRqEquipItem data = new PacketCSRqEquipItem(selectCharacter, aryItemID, currentEquipCostumeUID);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqEquipItem, data);
    }

    /// <summary>
    /// Equips a single item by UID. The UID is logged under the Cars category before the packet is
    /// built.
    /// </summary>
    public void SendTCP_RqChangeEquipItem(long _itemUID)
    {
        if (!ZpGlobals.GlobalGUIIsNull())
        {
            ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqEquipOneItem, 2f, 15f, 0f, true, true, null);
        }
        ZpLog.Normal(ZpLog.E_Category.Cars, "Send changed item UID - " + _itemUID.ToString());
        PacketCSRqEquipOneItem data = new PacketCSRqEquipOneItem(_itemUID);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqEquipOneItem, data);
    }

    /// <summary>
    /// Sells several items in one request. The whole UID array is handed to the packet as given.
    /// </summary>
    public void SendTCP_RqSellItems(long[] _arrayItemUID)
    {
        if (!ZpGlobals.GlobalGUIIsNull())
        {
            ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqSellItems, 2f, 15f, 0f, true, true, null);
        }
        PacketCSRqSellItems data = new PacketCSRqSellItems(_arrayItemUID);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqSellItems, data);
    }

    /// <summary>
    /// Starts a plain item upgrade with no waiting circle. It builds the same PacketCSRqUpgradeItem
    /// as SendTCP_ItemUpgrade_Item.
    /// </summary>
    public void SendTCP_REQ_UpgradeItem(long upgradeItemUID)
    {
        PacketCSRqUpgradeItem data = new PacketCSRqUpgradeItem(upgradeItemUID);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqUpgradeItem, data);
    }

    /// <summary>
    /// Room ping carrying the caller's time value. There is no GUI call, so it can be sent
    /// repeatedly without touching the interface.
    /// </summary>
    public void SendTCP_Ping_CLIENT_ROOM(int InTime)
    {
        PacketCSRqPing data = new PacketCSRqPing(InTime);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqPing, data);
    }

    /// <summary>
    /// Only proceeds when NET_STATE is not REQUEST_ROOM_FRIEND_ENTER. After sending, it sets that
    /// state, so further create calls are ignored until something else changes the state.
    /// </summary>
    public void SendTCP_Room_Create(SolleNixMode InMode, KMChannelType channel)
    {
        if (!this.IsNetState(NET_STATE.REQUEST_ROOM_FRIEND_ENTER))
        {
            if (!ZpGlobals.GlobalGUIIsNull())
            {
                ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqCreateGameRoom, 2f, 15f, 0f, true, true, null);
            }
            Debug.LogWarning("SendTCP_Room_Create : " + channel.ToString());
            // The mode and channel enums are cast to bytes here. This copies the channel into the
            // packet before the selected menu channel is reset below.
            PacketCSRqCreateGameRoom data = new PacketCSRqCreateGameRoom((byte) InMode, (byte) channel);
            this.SendTCP(C2SPacketEnum.CMD_PacketCSRqCreateGameRoom, data);
            this.SetNetState(NET_STATE.REQUEST_ROOM_FRIEND_ENTER);
            // Clears the main menu's selected channel once the request is out, so the next room
            // request starts from NONE.
            ZpMainMenuScene.m_SeletedChannel = KMChannelType.NONE;
        }
    }

    /// <summary>
    /// The guard is REQUEST_ROOM_TOGETHER_ENTER, a different state from the one used for room
    /// creation. A pending create therefore does not block a quick join, and a pending quick join
    /// does not block a create.
    /// </summary>
    public void SendTCP_Room_QuickJoin(SolleNixMode InMode, KMChannelType channel)
    {
        if (!this.IsNetState(NET_STATE.REQUEST_ROOM_TOGETHER_ENTER))
        {
            if (!ZpGlobals.GlobalGUIIsNull())
            {
                ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqQuickJoinGameRoom, 2f, 15f, 0f, true, true, null);
                // The matching dialog is opened under the same null guard. Its text is looked up
                // by the "Matching_Waiting" key.
                ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.TweetBox, string.Empty, string.Empty, ZpGlobalText.Instance.GetString("Matching_Waiting"), string.Empty, new ZpParameter(new object[] { 100f }));
            }
            Debug.LogWarning("In ChannelType: " + channel.ToString());
            // The third packet argument is an empty int array, so quick join always sends an empty
            // list in that field.
            PacketCSRqQuickJoinGameRoom data = new PacketCSRqQuickJoinGameRoom((byte) InMode, (byte) channel, new int[0]);
            this.SendTCP(C2SPacketEnum.CMD_PacketCSRqQuickJoinGameRoom, data);
            this.SetNetState(NET_STATE.REQUEST_ROOM_TOGETHER_ENTER);
            ZpMainMenuScene.m_SeletedChannel = KMChannelType.NONE;
        }
    }

    /// <summary>
    /// Practice room request, guarded by its own REQUEST_ROOM_PRACTICE_ENTER state. Unlike create
    /// and quick join, it leaves ZpMainMenuScene.m_SeletedChannel untouched.
    /// </summary>
    public void SendTCP_Room_Practice(SolleNixMode InMode)
    {
        if (!this.IsNetState(NET_STATE.REQUEST_ROOM_PRACTICE_ENTER))
        {
            if (!ZpGlobals.GlobalGUIIsNull())
            {
                ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqCreatePracticeGameRoom, 2f, 15f, 0f, true, true, null);
            }
            PacketCSRqCreatePracticeGameRoom data = new PacketCSRqCreatePracticeGameRoom((byte) InMode);
            this.SendTCP(C2SPacketEnum.CMD_PacketCSRqCreatePracticeGameRoom, data);
            this.SetNetState(NET_STATE.REQUEST_ROOM_PRACTICE_ENTER);
        }
    }

    /// <summary>
    /// Leave request with a null body. It is skipped while REQUEST_ROOM_LEAVE is already set, so
    /// repeated leave presses send only one packet.
    /// </summary>
    public void SendTCP_Room_Leave()
    {
        if (!this.IsNetState(NET_STATE.REQUEST_ROOM_LEAVE))
        {
            if (!ZpGlobals.GlobalGUIIsNull())
            {
                ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqLeaveGameRoom, 2f, 15f, 0f, true, true, null);
            }
            this.SendTCP(C2SPacketEnum.CMD_PacketCSRqLeaveGameRoom, null);
            this.SetNetState(NET_STATE.REQUEST_ROOM_LEAVE);
        }
    }

    public void SendTCP_Room_StartGame(int[] consumableItems)
    {
        // Both GAME and REQUEST_GAME_START block the request. This covers a start that is already
        // pending and a game that is already running.
        if (!this.IsNetState(NET_STATE.GAME) && !this.IsNetState(NET_STATE.REQUEST_GAME_START))
        {
            if (!ZpGlobals.GlobalGUIIsNull())
            {
                ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqStartGame, 2f, 15f, 0f, true, true, null);
            }
            PacketCSRqStartGame data = new PacketCSRqStartGame(consumableItems);
            this.SendTCP(C2SPacketEnum.CMD_PacketCSRqStartGame, data);
            // The state is set after the send, so a second call in the same frame sees
            // REQUEST_GAME_START and sends nothing.
            this.SetNetState(NET_STATE.REQUEST_GAME_START);
        }
    }

    /// <summary>
    /// Changes the room's track. reqType defaults to 0 and passes into the packet with the track
    /// ID.
    /// </summary>
    public void SendTCP_Room_ChangeTrack(int trackID, int reqType = 0)
    {
        if (!ZpGlobals.GlobalGUIIsNull())
        {
            ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqChangeTrack, 2f, 15f, 0f, true, true, null);
        }
        PacketCSRqChangeTrack data = new PacketCSRqChangeTrack(trackID, reqType);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqChangeTrack, data);
    }

    /// <summary>
    /// Buys a consumable gacha inside the room. The packet has a null body, and the waiting circle
    /// is guarded.
    /// </summary>
    public void SendTCP_Room_BuyMagicItem()
    {
        if (!ZpGlobals.GlobalGUIIsNull())
        {
            ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqBuyConsumableGacha, 2f, 15f, 0f, true, true, null);
        }
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqBuyConsumableGacha, null);
    }

    /// <summary>
    /// Ready or unready in the room. The player state enum is cast to a byte, and the consumable
    /// list goes in as given, with no waiting circle.
    /// </summary>
    public void SendTCP_Room_Ready(AldaRo.PlayerState state, int[] consumableItems)
    {
        PacketCSRqReadyGameRoom data = new PacketCSRqReadyGameRoom((byte) state, consumableItems);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqReadyGameRoom, data);
    }

    /// <summary>
    /// Sends the room-public command with a null body and no waiting circle.
    /// </summary>
    public void SendTCP_Room_Public()
    {
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqPublicGameRoom, null);
    }

    /// <summary>
    /// Requests a game play ID with a null body. The waiting circle is keyed by the same command.
    /// </summary>
    public void SendTCP_Room_RequestPlayID()
    {
        if (!ZpGlobals.GlobalGUIIsNull())
        {
            ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqGamePlayID, 2f, 15f, 0f, true, true, null);
        }
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqGamePlayID, null);
    }

    /// <summary>
    /// Room chat with an already narrow slot byte and emotion short, sent without any GUI feedback.
    /// </summary>
    public void SendTCP_Room_RequestChat(byte InSlot, short InEmotion)
    {
        PacketCSRqRoomChat data = new PacketCSRqRoomChat(InSlot, InEmotion);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqRoomChat, data);
    }

    /// <summary>
    /// Broadcasts a ping time for a room slot. Both values are bytes, so the ping time is limited
    /// to 0 to 255.
    /// </summary>
    public void SendTCP_Room_BroadcastPing(byte InSlot, byte InPingTime)
    {
        PacketCSRqRoomBroadcastPing data = new PacketCSRqRoomBroadcastPing(InSlot, InPingTime);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqRoomBroadcastPing, data);
    }

    /// <summary>
    /// Sends the same RoomChat packet as SendTCP_Room_RequestChat but takes ints and narrows them.
    /// In the default unchecked context, slot 300 becomes byte 44 and emoticon 70000 becomes short
    /// 4464.
    /// </summary>
    public void SendTCP_Room_BroadcastChat(int InSlot, int InEmoticon)
    {
        PacketCSRqRoomChat data = new PacketCSRqRoomChat((byte) InSlot, (short) InEmoticon);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqRoomChat, data);
    }

    /// <summary>
    /// Asks to change team for the given slot. The waiting circle is guarded.
    /// </summary>
    public void SendTCP_Room_TeamChange(byte InSlot)
    {
        if (!ZpGlobals.GlobalGUIIsNull())
        {
            ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqTeamChange, 2f, 15f, 0f, true, true, null);
        }
        PacketCSRqTeamChange data = new PacketCSRqTeamChange(InSlot);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqTeamChange, data);
    }

    /// <summary>
    /// Resets the magic box open count with a null body and no waiting circle.
    /// </summary>
    public void SendTCP_MagicBox_ResetCount()
    {
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqResetMagicBoxOpenCount, null);
    }

    /// <summary>
    /// Opens a magic box. The three open variants differ only in the command and packet type; each
    /// passes the is_open_more flag through unchanged.
    /// </summary>
    public void SendTCP_MagicBox_Open(bool is_open_more)
    {
        if (!ZpGlobals.GlobalGUIIsNull())
        {
            ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqBuyMagicBox, 2f, 15f, 0f, true, true, null);
        }
        PacketCSRqBuyMagicBox data = new PacketCSRqBuyMagicBox(is_open_more);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqBuyMagicBox, data);
    }

    /// <summary>
    /// Gold-priced magic box open. It uses the same guarded waiting circle as the other variants.
    /// </summary>
    public void SendTCP_MagicBox_Open_ByGold(bool is_open_more)
    {
        if (!ZpGlobals.GlobalGUIIsNull())
        {
            ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqBuyMagicBoxByGold, 2f, 15f, 0f, true, true, null);
        }
        PacketCSRqBuyMagicBoxByGold data = new PacketCSRqBuyMagicBoxByGold(is_open_more);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqBuyMagicBoxByGold, data);
    }

    /// <summary>
    /// Silver-priced magic box open. The flag has the same meaning as in the other two variants.
    /// </summary>
    public void SendTCP_Magicbox_Open_BySilver(bool is_open_more)
    {
        if (!ZpGlobals.GlobalGUIIsNull())
        {
            ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqBuyMagicBoxBySilver, 2f, 15f, 0f, true, true, null);
        }
        PacketCSRqBuyMagicBoxBySilver data = new PacketCSRqBuyMagicBoxBySilver(is_open_more);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqBuyMagicBoxBySilver, data);
    }

    /// <summary>
    /// Upgrades an item paid in silver. The product item describing the purchase is passed to the
    /// packet alongside the UID.
    /// </summary>
    public void SendTCP_REQ_UpgradeItemBySilver(long upgradeItemUID, AldaRo.KMProductItem _item)
    {
        if (!ZpGlobals.GlobalGUIIsNull())
        {
            ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqUpgradeItemBySilver, 2f, 15f, 0f, true, true, null);
        }
        PacketCSRqUpgradeItemBySilver data = new PacketCSRqUpgradeItemBySilver(upgradeItemUID, _item);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqUpgradeItemBySilver, data);
    }

    /// <summary>
    /// Upgrades an item paid in gold. The coupon flag defaults to false and the product item
    /// defaults to null, and both go into the packet as given.
    /// </summary>
    public void SendTCP_REQ_UpgradeItemByGold(long upgradeItemUID, bool _bUseCoupon = false, AldaRo.KMProductItem _item = null)
    {
        if (!ZpGlobals.GlobalGUIIsNull())
        {
            ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqUpgradeItemByGold, 2f, 15f, 0f, true, true, null);
        }
        PacketCSRqUpgradeItemByGold data = new PacketCSRqUpgradeItemByGold(upgradeItemUID, _bUseCoupon, _item);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqUpgradeItemByGold, data);
    }

    /// <summary>
    /// Confirms a finished upgrade for the item UID. The waiting circle is keyed by the confirm
    /// command.
    /// </summary>
    public void SendTCP_REQ_UpgradeItemConfirm(long upgradeItemUID)
    {
        if (!ZpGlobals.GlobalGUIIsNull())
        {
            ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqUpgradeConfirm, 2f, 15f, 0f, true, true, null);
        }
        PacketCSRqUpgradeConfirm data = new PacketCSRqUpgradeConfirm(upgradeItemUID);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqUpgradeConfirm, data);
    }

    /// <summary>
    /// Completes an upgrade immediately for the item UID, using its own command and packet.
    /// </summary>
    public void SendTCP_REQ_UpgradeItemImmediately(long upgradeItemUID)
    {
        if (!ZpGlobals.GlobalGUIIsNull())
        {
            ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqUpgradeItemImmediately, 2f, 15f, 0f, true, true, null);
        }
        PacketCSRqUpgradeItemImmediately data = new PacketCSRqUpgradeItemImmediately(upgradeItemUID);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqUpgradeItemImmediately, data);
    }

    /// <summary>
    /// Parts skill upgrade paid with game money. It maps to the ByGold command and packet and
    /// requires a product item.
    /// </summary>
    public void SendTCP_RqSkillUpgradeUseGameMoney(long _upgradeItemUID, AldaRo.KMProductItem _item)
    {
        if (!ZpGlobals.GlobalGUIIsNull())
        {
            ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqUpgradePartsSkillByGold, 2f, 15f, 0f, true, true, null);
        }
        PacketCSRqUpgradePartsSkillByGold data = new PacketCSRqUpgradePartsSkillByGold(_upgradeItemUID, _item);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqUpgradePartsSkillByGold, data);
    }

    /// <summary>
    /// Parts skill upgrade paid with cash. It maps to the ByStar command and packet, and the
    /// product item may be left null.
    /// </summary>
    public void SendTCP_RqSkillUpgradeUseCash(long _upgradeItemUID, AldaRo.KMProductItem _item = null)
    {
        if (!ZpGlobals.GlobalGUIIsNull())
        {
            ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqUpgradePartsSkillByStar, 2f, 15f, 0f, true, true, null);
        }
        PacketCSRqUpgradePartsSkillByStar data = new PacketCSRqUpgradePartsSkillByStar(_upgradeItemUID, _item);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqUpgradePartsSkillByStar, data);
    }

    /// <summary>
    /// Finishes a parts skill upgrade immediately for the item UID.
    /// </summary>
    public void SendTCP_RqSkillUpgradeImmediately(long _upgradeItemUID)
    {
        if (!ZpGlobals.GlobalGUIIsNull())
        {
            ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqUpgradePartsSkillImmediately, 2f, 15f, 0f, true, true, null);
        }
        PacketCSRqUpgradePartsSkillImmediately data = new PacketCSRqUpgradePartsSkillImmediately(_upgradeItemUID);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqUpgradePartsSkillImmediately, data);
    }

    /// <summary>
    /// Confirms a parts skill upgrade for the item UID.
    /// </summary>
    public void SendTCP_RqSkillUpgradeConfirm(long _upgradeItemUID)
    {
        if (!ZpGlobals.GlobalGUIIsNull())
        {
            ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqUpgradePartsSkillConfirm, 2f, 15f, 0f, true, true, null);
        }
        PacketCSRqUpgradePartsSkillConfirm data = new PacketCSRqUpgradePartsSkillConfirm(_upgradeItemUID);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqUpgradePartsSkillConfirm, data);
    }

    public void SendTCP_REQ_OpenHiddenSkill(long upgradeItemUID, bool _bUseCoupon = false)
    {
        if (!ZpGlobals.GlobalGUIIsNull())
        {
            ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqOpenHiddenSkill, 2f, 15f, 0f, true, true, null);
        }
        // Logs the UID, then logs whether TryGetValueUserInvetory found that UID in the local
        // inventory. This happens before the packet is sent.
        Debug.Log("SendTCP_REQ_OpenHiddenSkill UID : " + upgradeItemUID);
        AldaRo.KMUserItem item = new AldaRo.KMUserItem();
        Debug.Log(ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory(upgradeItemUID, out item));
        // The packet carries only the item UID and the coupon flag.
        PacketCSRqOpenHiddenSkill data = new PacketCSRqOpenHiddenSkill(upgradeItemUID, _bUseCoupon);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqOpenHiddenSkill, data);
    }

    /// <summary>
    /// Unlocks one property, given by propertyID, on the item given by UID. The waiting circle is
    /// guarded.
    /// </summary>
    public void SendTCPPacketCSRqUnLockProperty(long itemUID, int propertyID)
    {
        if (!ZpGlobals.GlobalGUIIsNull())
        {
            ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqUnLockProperty, 2f, 15f, 0f, true, true, null);
        }
        PacketCSRqUnLockProperty data = new PacketCSRqUnLockProperty(itemUID, propertyID);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqUnLockProperty, data);
    }

    /// <summary>
    /// Plain item upgrade without a waiting circle, identical in effect to SendTCP_REQ_UpgradeItem.
    /// </summary>
    public void SendTCP_ItemUpgrade_Item(long upgradeItemUID)
    {
        PacketCSRqUpgradeItem data = new PacketCSRqUpgradeItem(upgradeItemUID);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqUpgradeItem, data);
    }

    /// <summary>
    /// Class upgrade for an item UID, with no GUI feedback.
    /// </summary>
    public void SendTCP_ItemUpgrade_Class(long upgradeItemUID)
    {
        PacketCSRqUpgradeItemClass data = new PacketCSRqUpgradeItemClass(upgradeItemUID);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqUpgradeItemClass, data);
    }

    /// <summary>
    /// Character upgrade. Both the UID and the item ID of the material go into the packet.
    /// </summary>
    public void SendTCP_ItemUpgrade_Character(long upgradeItemUID, int upgradeItemID)
    {
        PacketCSRqUpgradeCharacter data = new PacketCSRqUpgradeCharacter(upgradeItemUID, upgradeItemID);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqUpgradeCharacter, data);
    }

    /// <summary>
    /// In-app purchase request by sale and item ID. Like the other in-app calls, the waiting circle
    /// runs unguarded, so GlobalGUI must exist.
    /// </summary>
    public void SendTCP_InApp_BuyItem(int saleID, int itemID)
    {
        ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqBuyInAppItem, ((float) 2f), ((float) 15f), ((float) 0f), true, true, null);
        PacketCSRqBuyInAppItem data = new PacketCSRqBuyInAppItem(saleID, itemID);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqBuyInAppItem, data);
    }

    /// <summary>
    /// Requests a transaction ID for a sale. It takes a store type byte and a phone number string.
    /// </summary>
    public void SendTCP_InApp_TransactionID(int saleID, byte storeType, string phoneNumber)
    {
        ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqInAppPurchaseTransactionID, ((float) 2f), ((float) 15f), ((float) 0f), true, true, null);
        PacketCSRqInAppPurchaseTransactionID data = new PacketCSRqInAppPurchaseTransactionID(saleID, storeType, phoneNumber);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqInAppPurchaseTransactionID, data);
    }

    /// <summary>
    /// Gift transaction ID request. Its arguments match the self-purchase version, but it uses a
    /// separate gift command.
    /// </summary>
    public void SendTCP_InApp_Gift_TransactionID(int saleID, byte storeType, string phoneNumber)
    {
        ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqInAppGiftPurchaseTransactionID, ((float) 2f), ((float) 15f), ((float) 0f), true, true, null);
        PacketCSRqInAppGiftPurchaseTransactionID data = new PacketCSRqInAppGiftPurchaseTransactionID(saleID, storeType, phoneNumber);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqInAppGiftPurchaseTransactionID, data);
    }

    /// <summary>
    /// Sends a purchase for verification. The buy type enum is cast to a byte, and the billing
    /// purchase array goes in as given.
    /// </summary>
    public void SendTCP_InApp_Verify(AldaRo.BuyType buyType, byte storeType, string phoneNumber, string applicationId, AldaRo.BillingPurchaseData[] billingPurchaseData)
    {
        ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqInAppPurchaseVerify, ((float) 2f), ((float) 15f), ((float) 0f), true, true, null);
        PacketCSRqInAppPurchaseVerify data = new PacketCSRqInAppPurchaseVerify((byte) buyType, storeType, phoneNumber, applicationId, billingPurchaseData);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqInAppPurchaseVerify, data);
    }

    /// <summary>
    /// Gift purchase verification. It adds the recipient UID and the sale ID to the data sent for
    /// verification.
    /// </summary>
    public void SendTCP_InApp_Gift_Verify(long giftUserUID, int saleID, byte storeType, string phoneNumber, string applicationId, AldaRo.BillingPurchaseData[] billingPurchaseData)
    {
        ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqInAppGiftPurchaseVerify, ((float) 2f), ((float) 15f), ((float) 0f), true, true, null);
        PacketCSRqInAppGiftPurchaseVerify data = new PacketCSRqInAppGiftPurchaseVerify(giftUserUID, saleID, storeType, phoneNumber, applicationId, billingPurchaseData);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqInAppGiftPurchaseVerify, data);
    }

    /// <summary>
    /// Asks for in-app item info for a sale ID.
    /// </summary>
    public void SendTCP_InApp_ItemInfo(int saleID)
    {
        ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqInAppItemInfo, ((float) 2f), ((float) 15f), ((float) 0f), true, true, null);
        PacketCSRqInAppItemInfo data = new PacketCSRqInAppItemInfo(saleID);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqInAppItemInfo, data);
    }

    /// <summary>
    /// Confirms billing for an order number and sale ID. It uses the same unguarded waiting circle
    /// as the other in-app requests.
    /// </summary>
    public void SendTCP_InApp_ConfirmBilling(string orderNum, int saleId)
    {
        ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqConfirmBilling, ((float) 2f), ((float) 15f), ((float) 0f), true, true, null);
        PacketCSRqConfirmBilling data = new PacketCSRqConfirmBilling(orderNum, saleId);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqConfirmBilling, data);
    }

    /// <summary>
    /// Account withdrawal. The user UID and a string platform ID come from the caller.
    /// </summary>
    public void SendTCP_Account_Withdrawal(long p_userUID, string p_platformID)
    {
        ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqWithdrawalAccount, 2f, 15f, 0f, true, true, null);
        PacketCSRqWithdrawalAccount data = new PacketCSRqWithdrawalAccount(p_userUID, p_platformID);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqWithdrawalAccount, data);
    }

    /// <summary>
    /// Account restore. The platform ID is a byte here, while withdrawal takes it as a string.
    /// </summary>
    public void SendTCP_Account_Restore(string userID, byte platformID)
    {
        ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqRestoreAccount, 2f, 15f, 0f, true, true, null);
        PacketCSRqRestoreAccount data = new PacketCSRqRestoreAccount(userID, platformID);
        this.SendTCP(C2SPacketEnum.CMD_PacketCSRqRestoreAccount, data);
    }
}

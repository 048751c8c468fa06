/*
 * Builds display text for post messages from templates loaded from the cs_PostString CSV, keyed by
 * message type. MakeString resolves an item name and a count text, overriding them for a few
 * special item IDs. MakePostString then picks which of those fill the template's placeholders,
 * based on the row's message type. RegisterData must fill app first, and MakePostString relies on
 * MakeString having already checked that the key exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ZpCSVPostString : ZpCSVLoadBase<Dictionary<int, tagPostStringInfo>>
{
    public ZpCSVPostString()
    {
    }

    /// <summary>
    /// For an unknown type key, returns the server text when it is non-empty, otherwise a fixed
    /// "Not Enum Type" text. server_msg must not be null, because its Length is read on this path.
    /// </summary>
    public string MakeString(int typekey, int itemID, int quantity, string server_msg)
    {
        string msg = null;
        if (app.ContainsKey(typekey) == false)
        {
            if (server_msg.Length > 0)
            {
                return (server_msg);
            }

            server_msg = string.Format("Not Enum Type");
            return (server_msg);
        }

        // The default name comes from the item database, and the default count is the quantity
        // followed by the "theNumber" global text.
        string strItemName = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(itemID, KEY_ITEMDB.s_Name.ToString());
        string strCount = string.Format("{0}{1}", quantity, ZpGlobals.s_ScriptCSVGlobalText.GetString("theNumber"));
        string token = string.Empty;

        switch (itemID)
        {
            case (int)ITEMLIST.Car_Energy:
            {
				strItemName = ZpGlobals.s_ScriptCSVGlobalText.GetString("Energy_TaskTitle");
                strCount = string.Format("{0}{1}", quantity, ZpGlobals.s_ScriptCSVGlobalText.GetString("theNumber"));
                break;
            }
            // Currency-like items use a comma-grouped amount from ZpUIHelper followed by a Korean
            // object particle instead of the counting word; e.g. quantity 12000 becomes that
            // formatted figure plus "을(를)".
            case (int)ITEMLIST.Car_Currency:
            {
				strItemName = ZpGlobals.s_ScriptCSVGlobalText.GetString("GameMoney_TaskTitle");
                token = ZpUIHelper.GetValueToCommaNumber(quantity);
                strCount = string.Format("{0}을(를)", token);
                break;
            }
            case ((int)ITEMLIST.SpotValue):
            {
				strItemName = ZpGlobals.s_ScriptCSVGlobalText.GetString("Cash_TaskTitle");
                token = ZpUIHelper.GetValueToCommaNumber(quantity);
                strCount = string.Format("{0}을(를)", token);
                break;
            }
            // These cases replace only the name and keep the default count text.
            case ((int)ITEMLIST.MagicBoxPoint):
                {
                strItemName = ZpGlobals.s_ScriptCSVGlobalText.GetString("MagicBox_Point");
                break;
            }
            case ((int)ITEMLIST.Car_Premium):
            {
				strItemName = ZpGlobals.s_ScriptCSVGlobalText.GetString("Premiempoint_TaskTitle");
                token = ZpUIHelper.GetValueToCommaNumber(quantity);
                strCount = string.Format("{0}을(를)", token);
                break;
            }
            case ((int)ITEMLIST.CouponTest):
                {
                strItemName = "임시 쿠폰";
                break;
            }
        }

        msg = MakePostString(typekey, strItemName, strCount, server_msg);

        return (msg);
    }

    /// <summary>
    /// Called only after MakeString has confirmed that typekey is in app; the indexer below throws
    /// for a missing key.
    /// </summary>
    private string MakePostString(int typekey, string itemName, string str_quantity, string server_msg)
    {
        string msg = null;

        tagPostStringInfo refTemp_PostString = app[typekey];

        // The message type decides the placeholders: {0} is the item name for the first group, the
        // count text for the tutorial type, and name then count ({0}, {1}) for the large group.
        // Server text bypasses the template entirely.
        switch (refTemp_PostString.post_type)
        {
            case KMPostMessageType.SERVER_TEXT:
            {
                msg = server_msg;
                break;
            }
            case KMPostMessageType.RETURNUSER_REWARD:
            case KMPostMessageType.PROVIDECOMPLETE_MESSAGE:
            case KMPostMessageType.EVENT_REWARD_MESSAGE:
            case KMPostMessageType.QUIESCENCE_MESSAGE:
            {
                msg = string.Format(refTemp_PostString.text_value, itemName);
                break;
            }
            case KMPostMessageType.TUTORAILREWARD_MESSAGE:
            {
                msg = string.Format(refTemp_PostString.text_value, str_quantity);
                break;
            }
            case KMPostMessageType.ATTENDENT_REWARD:
            case KMPostMessageType.NOTICE_LEVELUP_MESSAGE:
            case KMPostMessageType.CAREER_REWARD_MESSAGE:
            case KMPostMessageType.ACHIEVEMENT_REWARD_MESSAGE:
            case KMPostMessageType.SEASON1USERREWARD_MESSAGE:
            case KMPostMessageType.SOCIALITEMRACERANK_REWARD:
            case KMPostMessageType.CROSSPROMOTION_MESSAGE:
            case KMPostMessageType.CAREER_REWARD_POST_DESC:
            case KMPostMessageType.DAILY_MISSION_REWARD:
            case KMPostMessageType.WEEKLY_MISSION_REWARD:
            case KMPostMessageType.MONTHLY_MISSION_REWARD:
            case KMPostMessageType.ADDITIONAL_DAILY_MISSION_REWARD:
            case KMPostMessageType.ADDITIONAL_WEEKLY_MISSION_REWARD:
            case KMPostMessageType.ADDITIONAL_MONTHLY_MISSION_REWARD:
            case KMPostMessageType.GMCHEATGIVEREWARD:
            case KMPostMessageType.SMARTPOPUPPURCHASE:
            case KMPostMessageType.BOONG2PROVIDEREWARD:
            case KMPostMessageType.REVIEWREWARD:
            case KMPostMessageType.WATERPLAYEVENTREWARD:
            case KMPostMessageType.ADVANCE_REGISTRATION_EVENT:
            case KMPostMessageType.DISCONNECT_REWARD:
            case KMPostMessageType.PEPERO_EVENT_REWARD:
            case KMPostMessageType.FIXED_CHARGE_MESSAGE:
            case KMPostMessageType.LEAGUE_WEEKLY_REWARD:
            case KMPostMessageType.LIMITED_SALE_PACKAGE_MESSAGE:
            case KMPostMessageType.CHARACTER_PACKAGE_MESSAGE:
            case KMPostMessageType.GUERRILLA_EVENT_REWARD:
                {
                    msg = string.Format(refTemp_PostString.text_value, itemName, str_quantity);
                    break;
                }
            // Unlisted types produce their enum name and number, e.g. "NAME:7", instead of a
            // filled template.
            default:
            {
				msg = string.Format("{0}:{1}", refTemp_PostString.post_type.ToString(), (int)refTemp_PostString.post_type);
                break;
            }
        }

		// string.Format turns a null argument into an empty string, so a SERVER_TEXT message with
		// null server text comes back as "" rather than null.
		msg = string.Format("{0}" ,msg );

        return (msg);
    }

    public bool TryGetValue(int type, out tagPostStringInfo info)
    {
        return app.TryGetValue(type, out info);
    }

    //local load for standalone
    protected override void LoadLocal()
    {
        if (m_bIsLoad == true)
            return;

        //local memory file load cs_PostString
        TextAsset asset = ZpLocalResource.GetCSVTextAsset("cs_PostString");

        //데이터가 잘못되거나 문제있으면 이 클래스는 null
        RegisterData("cs_PostString", asset.text);
    }

    //string data 를 register
    protected override bool RegisterData(string _strFileName, string _strData)
    {
        ZpCSVParser refParserRowCol = LoadFileRowCol(_strFileName, _strData);      // 컬럼 단위로 테이블화

        if (null == refParserRowCol)
        {
            return false;
        }

        app = new Dictionary<int, tagPostStringInfo>();

        // Row 0 holds the column names and is skipped.
        for (int i = 1; i < Info_Row; i++)
        {
            tagPostStringInfo refTemp_PostString;
            refTemp_PostString = new tagPostStringInfo();

            refTemp_PostString.postType_num = refParserRowCol.getInt();
            refTemp_PostString.text_key = refParserRowCol.getString();
            refTemp_PostString.text_value = refParserRowCol.getString();
            refTemp_PostString.text_description = refParserRowCol.getString();

            // The numeric column is compared with each enum value cast to byte, and a row that
            // matches no value is dropped. The matched enum's integer becomes the key, so two rows
            // with the same number make Add throw.
            foreach (KMPostMessageType eValue in Enum.GetValues(typeof(KMPostMessageType)))
            {
                if ((byte)eValue == refTemp_PostString.postType_num)
                {
                    refTemp_PostString.post_type = eValue;
                    app.Add((int)eValue, refTemp_PostString);
                    break;
                }
            }
        }

        m_bIsLoad = true;
        return true;
    }
}

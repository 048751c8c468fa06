/*
 * Fills one row of the friend-invite reward list: the invite count it needs, the reward's display
 * name and icon, and a completed marker. Initialize sets the text and the marker at once and loads
 * the icon one frame later through a coroutine. The reward id is resolved through the item
 * utilities, and only the first item of a reward is shown.
 */
using System.Collections;

using UnityEngine;

public class ZpFriendsInviteRewardItem : MonoBehaviour
{
    [SerializeField]
    public UILabel m_labelInviteDesc;

    [SerializeField]
    public UILabel m_LabelRewardQuantity;

    [SerializeField]
    public UITexture m_TextureRewardIcon;

    [SerializeField]
    public GameObject m_CompleteRoot;

    private string[] m_strAnimationName = new string[] { "check_Animation", "check_vibration_Animation" };

    private bool m_IsRewardComplete = false;
    private void Awake()
    {
        // Labels start empty, so a row that is never initialized shows no text.
        m_labelInviteDesc.text = string.Empty;
        m_LabelRewardQuantity.text = string.Empty;
    }

    public void Initialize(int inviteCount, int rewardId, bool isComplete)
    {
        SetInviteCount(inviteCount);
        SetRewardQuantity(rewardId);
        SetComplete(isComplete);
        StartCoroutine(CoroutinePostInitialize(inviteCount, rewardId, isComplete));
        m_IsRewardComplete = isComplete;
    }

    IEnumerator CoroutinePostInitialize(int inviteCount, int rewardId, bool isComplete)
    {
        // The icon is set one frame after Initialize returns.
        yield return null;
        SetRewardIcon(rewardId);
    }

    public void SetComplete(bool isComplete)
    {
        m_CompleteRoot.gameObject.SetActive(isComplete);
        m_IsRewardComplete = isComplete;
    }


    private void SetInviteCount(int inviteTargetCount)
    {
        // The count is prefixed to the localized text, so 5 produces "5" followed by that text.
        string str = string.Format("{0}{1}", inviteTargetCount, ZpGlobals.s_ScriptCSVGlobalText.GetString("Friends_Invite_Count_Desc"));
        ZpUIHelper.AutoUILabelResize(m_labelInviteDesc, str, true);
    }

    private void SetRewardIcon(int rewardId)
    {
        ItemUIInfo[] arrItemUIInfo = ZpItemUtil.GetItemUIInfoWithReward(rewardId);

        // A reward with no items leaves the icon object in whatever state it already had.
        if (arrItemUIInfo != null && arrItemUIInfo.Length > 0)
        {
            string iconName = GetIconName(arrItemUIInfo[0].itemID, arrItemUIInfo[0].quantity);
            string iconPath = GetIconPath(arrItemUIInfo[0].itemID);
            m_TextureRewardIcon.gameObject.SetActive(true);
            m_TextureRewardIcon.mainTexture = ZpGlobals.AssetM.LoadIconTexture(iconPath + iconName);
        }
    }

    private string GetIconName(int itemId, int quantity)
    {
        // Ids below 7 are cast to KMGoodsType and named as quantity plus goods prefix; other ids
        // read their icon name from the item database.
        if (itemId < 7)
        {
            return quantity.ToString() + ZpItemUtil.GetGoodsPrefix((KMGoodsType)itemId);
        }

        return (string)ZpItemDB.Instance.GetItemDB(itemId, KEY_ITEMDB.s_Icon.ToString());
    }
    private string GetIconPath(int itemId)
    {
        ItemType itemType = ZpItemUtil.GetItemType(itemId);
        string iconPath = ZpItemUtil.GetItemResourcePath(itemType);
        return iconPath;
    }
    private void SetRewardQuantity(int rewardId)
    {
        ItemUIInfo[] arrItemUIInfo = ZpItemUtil.GetItemUIInfoWithReward(rewardId);
        if (arrItemUIInfo != null && arrItemUIInfo.Length > 0)
        {
            ItemUIInfo itemUIInfo = arrItemUIInfo[0];

            // The quantity label shows the first item's name field, not a separate number.
            string strQuantity = itemUIInfo.name;

            ZpUIHelper.AutoUILabelResize(m_LabelRewardQuantity, strQuantity, true);
        }
    }
}

/*
 * Shows or hides the Disney store tab. On show it has StoreManager rebuild the Disney grid, which
 * adds TOTO items to the DISNEY ones, and broadcasts the Disney tooltip.
 */
using UnityEngine;

/// <summary>
/// 상점: 디즈니 탭
/// </summary>
public class ZpStore_StoreManager_DisneyCategoryTab : MonoBehaviour
{
    public ZpStore_StoreManager StoreManager;

	public void Show(bool isShow)
    {
        NGUITools.SetActive(gameObject, isShow);

        if (isShow)
            Initialize();
    }

    private void Initialize()
    {
        BMAvatarClass currAvatarType = ZpGlobals.s_ScriptInventoryM.getCurrentAvatarType;
        // Every branch requests DISNEY items whatever the player's class is. Only RIO, TOTO and
        // other types write the log line; DISNEY does not.
        switch (currAvatarType)
        {

            case BMAvatarClass.RIO:
            case BMAvatarClass.TOTO:
            default:
                StoreManager.RefreshGrid_DisneyItem(BMAvatarClass.DISNEY);
                ZpEventListener.Broadcast("Store_Tab_TweetToolTip", ZpStore_StoreManager_TabToolTip.Type.AVATAR_DESNEY);
                ZpLog.Normal(ZpLog.E_Category.None,"void PressCheckBox_Diseny()");
                break;
            case BMAvatarClass.DISNEY:
                StoreManager.RefreshGrid_DisneyItem(BMAvatarClass.DISNEY);
                ZpEventListener.Broadcast("Store_Tab_TweetToolTip", ZpStore_StoreManager_TabToolTip.Type.AVATAR_DESNEY);
                break;
        }
        
    }
}

/*
 * Handles the store tab for choosing a character class (RIO, VANILLA or TOTO) and remembers which
 * one is selected. Selecting a class unmasks that tab, masks the other two and has StoreManager
 * rebuild the general grid with that class's avatar items. Show(true) runs Initialize, which
 * selects the tab that matches the player's current avatar type. Each PressCheckBox method returns
 * early when its class is already selected, so pressing it again causes no refresh.
 */
using UnityEngine;

/// <summary>
/// 상점: 캐릭터 옵션 클래스 카테고리 탭
/// </summary>
public class ZpStore_StoreManager_AvatarTypeCategoryTab : MonoBehaviour
{
    public ZpStore_StoreManager StoreManager;
    public GameObject RioTabMask;
    public GameObject VanillaTabMask;
    public GameObject TotoTabMask;

    /// <summary>
    /// Starts as RIO until Initialize or a press changes it; getCurrentCategoryTab exposes it
    /// read-only.
    /// </summary>
    private BMAvatarClass currentAvatarTypeCategoryTab = BMAvatarClass.RIO;
    public BMAvatarClass getCurrentCategoryTab { get { return currentAvatarTypeCategoryTab; } }

	public void Show(bool isShow)
    {
        NGUITools.SetActive(gameObject, isShow);

        if (isShow)
            Initialize();
    }

    private void PressCheckBox_Rio()
    {
        if (currentAvatarTypeCategoryTab == BMAvatarClass.RIO)
            return;

        // Mask pattern shared by all three handlers: the selected tab's mask is off and the other
        // two are on.
        RioTabMask.SetActive(false);
        VanillaTabMask.SetActive(true);
        TotoTabMask.SetActive(true);

        currentAvatarTypeCategoryTab = BMAvatarClass.RIO;

        StoreManager.RefreshGrid_AvatarItem(BMAvatarClass.RIO);
        // Rio and Vanilla also restore the player model for that class and switch the store
        // camera; the Toto handler does neither.
        ZpSingleton<ZpAvatar>.instance.OnRestorePlayer(BMAvatarClass.RIO, false);
		ZpEventListener.Broadcast("OnSendCamera", eModelCameraOption.MainMenu_Store_Avatar);

        ZpEventListener.Broadcast("CloseTweetBox");

        ZpLog.Normal(ZpLog.E_Category.None,"void PressCheckBox_Rio()");
    }

    private void PressCheckBox_Vanilla()
    {
        if (currentAvatarTypeCategoryTab == BMAvatarClass.VANILLA)
            return;

        RioTabMask.SetActive(true);
        VanillaTabMask.SetActive(false);
        TotoTabMask.SetActive(true);
        
        currentAvatarTypeCategoryTab = BMAvatarClass.VANILLA;

        StoreManager.RefreshGrid_AvatarItem(BMAvatarClass.VANILLA);
        ZpSingleton<ZpAvatar>.instance.OnRestorePlayer(BMAvatarClass.VANILLA, false);
		ZpEventListener.Broadcast("OnSendCamera", eModelCameraOption.MainMenu_Store_Avatar);
        ZpEventListener.Broadcast("Store_Tab_TweetToolTip", ZpStore_StoreManager_TabToolTip.Type.VANILLA);

        ZpEventListener.Broadcast("CloseTweetBox");

        ZpLog.Normal(ZpLog.E_Category.None,"void PressCheckBox_Vanilla()");
    }

    private void PressCheckBox_Toto()
    {
        if (currentAvatarTypeCategoryTab == BMAvatarClass.TOTO)
            return;

       RioTabMask.SetActive(true);
       VanillaTabMask.SetActive(true);
        TotoTabMask.SetActive(false);

		// Only the Toto handler asks the global GUI for the after-update notice dialog, and only
		// when the global GUI exists.
		if (!ZpGlobals.GlobalGUIIsNull())
			ZpGlobals.GlobalGUI.CreateAfterUpdateNoticeDialog();

        currentAvatarTypeCategoryTab = BMAvatarClass.TOTO;

        StoreManager.RefreshGrid_AvatarItem(BMAvatarClass.TOTO);

        ZpEventListener.Broadcast("CloseTweetBox");

        ZpLog.Normal(ZpLog.E_Category.None,"void PressCheckBox_Toto()");
    }

    private void Initialize()
    {
        // Unlike the press handlers, this has no early return, so each Show(true) rebuilds the
        // grid even when the class has not changed.
        BMAvatarClass currAvatarType = ZpGlobals.s_ScriptInventoryM.getCurrentAvatarType;

        // All masks are turned on first so that exactly one is cleared by the matching case.
        RioTabMask.SetActive(true);
        VanillaTabMask.SetActive(true);
        TotoTabMask.SetActive(true);
        switch (currAvatarType)
        {
            case BMAvatarClass.RIO:
            // Any type other than VANILLA or TOTO, DISNEY included, falls back to the RIO tab.
            default:
                RioTabMask.SetActive(false);
                currentAvatarTypeCategoryTab = BMAvatarClass.RIO;
                StoreManager.RefreshGrid_AvatarItem(BMAvatarClass.RIO);
                ZpEventListener.Broadcast("Store_Tab_TweetToolTip", ZpStore_StoreManager_TabToolTip.Type.RIO);
                break;

            case BMAvatarClass.VANILLA:
                VanillaTabMask.SetActive(false);
                currentAvatarTypeCategoryTab = BMAvatarClass.VANILLA;
                StoreManager.RefreshGrid_AvatarItem(BMAvatarClass.VANILLA);
                ZpEventListener.Broadcast("Store_Tab_TweetToolTip", ZpStore_StoreManager_TabToolTip.Type.VANILLA);
                break;

            case BMAvatarClass.TOTO:
                TotoTabMask.SetActive(false);
                currentAvatarTypeCategoryTab = BMAvatarClass.TOTO;
                StoreManager.RefreshGrid_AvatarItem(BMAvatarClass.TOTO);
                ZpEventListener.Broadcast("Store_Tab_TweetToolTip", ZpStore_StoreManager_TabToolTip.Type.TOTO);
                break;
        }
    }
}

/*
 * The special store popup, with three tabs: league point, characters and car parts. Awake
 * initializes the dialog, subscribes to four named events, shows the point, star and gold
 * balances, and resets tab state to Max, meaning no tab is selected.
 * InitializeGachaInappStoreTabMenu switches tabs by recording the previous tab and initializing
 * the new one. The other events refresh balances, highlight UI for the manual, or open the league
 * channel and close the popup.
 */
using UnityEngine;

public class ZpSpecialStorePopup : ZpPopupDialogBase
{
	public enum eShopTabMenuType
	{
		LeaguePoint	= 0,
		Characters,
		CarParts,
		/// <summary>
		/// Max serves both as the tab count and as the "no tab selected" marker.
		/// </summary>
		Max,
	}

	public ZpSpecialStoreTapLeaguePoint m_tabMenuLeaguePoint;
    public ZpSpecialStore_TapCharacters m_tabMenuCharacters;
	public ZpSpecialStore_TapCarParts	m_tabMenuCarParts;
    public UILabel lbl_leaguePoint;
    public UILabel lbl_star;
    public UILabel lbl_gold;
    public GameObject go_tap;
    public GameObject go_price;
	eShopTabMenuType	m_eCurrentTabMenuType = eShopTabMenuType.Max;
	eShopTabMenuType	m_ePrevTabMenuType = eShopTabMenuType.Max;
	
	private void Awake()
	{
		Initialize(true);

		ZpEventListener.AddListener("InitializeGachaInappStoreTabMenu", this);
		ZpEventListener.AddListener("InitializeSpecialStorePoint", this);
        ZpEventListener.AddListener(E_TutorialEvent.REQUEST_MANUAL_HIGHLIGHT_UILIST.ToString(), this);
        ZpEventListener.AddListener("OpenLeagueChannel", this);


        InitializeSpecialStorePoint();

		// Each value from Characters through Max is set as the previous tab so ReleasePrevTabMenu
		// sees it in turn.
		for(int i=(int)eShopTabMenuType.Characters; i<=(int)eShopTabMenuType.Max; i++)
		{
			m_ePrevTabMenuType = (eShopTabMenuType)i;
			ReleasePrevTabMenu();
		}

		// Resetting both fields to Max means the first real tab request is never treated as a
		// repeat.
		m_eCurrentTabMenuType	= eShopTabMenuType.Max;
		m_ePrevTabMenuType		= m_eCurrentTabMenuType;
      
    }

    public void InitializeSpecialStorePoint()
    {
        ZpUIHelper.AutoUILabelResize(lbl_leaguePoint, ZpUtility.ConvertToString(ZpGlobals.PlayerM.PremiumPoint));
        ZpUIHelper.AutoUILabelResize(lbl_star, ZpUtility.ConvertToString(ZpGlobals.PlayerM.CashStar));
        ZpUIHelper.AutoUILabelResize(lbl_gold, ZpUtility.ConvertToString(ZpGlobals.PlayerM.GameMoneyGold));
    }


	public void InitializeItemGachaInappStore(eShopTabMenuType _eType, bool is_gift = false)
	{

		ZpSingleton<ZpInAppManager>.instance.Initialize();


		// The tween target is at full scale while the tab builds its contents, then set back to
		// zero.
		m_TweenScale.transform.localScale = Vector3.one;
		ShowGachaInappStoreTab(_eType);
		m_TweenScale.transform.localScale = Vector3.zero;

	}
	
	public void ShowGachaInappStoreTab(eShopTabMenuType _eType)
	{
		InitializeGachaInappStoreTabMenu(true, (int)_eType);
	}
	
		
	void InitializeGachaInappStoreTabMenu(bool _bCheck, int _nTabType)
	{
		// Because && binds tighter than ||, this returns when _bCheck is false, or when a non-Max
		// tab is already current; a Max request always proceeds. For example, requesting CarParts
		// while CarParts is current returns here.
		if(_bCheck == false || (_nTabType != (int)eShopTabMenuType.Max) && (int)m_eCurrentTabMenuType == _nTabType)  
		{	// 체크 요청을 안했거나 같은 메뉴는 무시.

			return;
		}
		
		// The previous tab is recorded before switching; a Max request matches no case below and
		// initializes nothing.
		m_ePrevTabMenuType		= m_eCurrentTabMenuType;
		m_eCurrentTabMenuType	= (eShopTabMenuType)_nTabType;
		
		ZpGlobals.GlobalGUI.CloseTweetBox();
		
		switch(m_eCurrentTabMenuType)
		{
		case eShopTabMenuType.LeaguePoint:
			m_tabMenuLeaguePoint.InitializeTabMenu();
			break;

        case eShopTabMenuType.Characters:
            m_tabMenuCharacters.InitializeTabMenu();
            break;

		case eShopTabMenuType.CarParts:
			m_tabMenuCarParts.InitializeTabMenu();
			break;
		}
	}
	
	
	/// <summary>
	/// Only the league point tab has a release step; other tabs fall through.
	/// </summary>
	void ReleasePrevTabMenu()
	{
		eShopTabMenuType	prevMenuType = m_ePrevTabMenuType;
		switch(prevMenuType)
		{
		case eShopTabMenuType.LeaguePoint:
			m_tabMenuLeaguePoint.Release();
			break;
		}
	}
    
     
    #region buttons event

    void PressButton_ShowManual()
    {
        ZpGlobals.TutorialSystem.StartTutorial_Manual(eTutorial_ManualType.MANUAL_PREMIUM_STORE);
    }


    #endregion

    /// <summary>
    /// Tutorial event handler: step 1 of the premium store manual highlights the tab and price
    /// objects.
    /// </summary>
    void REQUEST_MANUAL_HIGHLIGHT_UILIST(eTutorial_ManualType _eManualType, int _nStep)
    {
        switch (_eManualType)
        {
            case eTutorial_ManualType.MANUAL_PREMIUM_STORE:
                switch (_nStep)
                {
                    case 1:
                        ZpGlobals.TutorialSystem.SendManualHighLightUIlist(new GameObject[]{go_tap,go_price});
                        break;
                }
                break;
        }
    }

    #region move scene

    void OpenLeagueChannel()
    {
        if (ZpGlobals.SceneM.MainMenuScene != null)
        {
            ZpGlobals.SceneM.MainMenuScene.ShowChannelSelect(true);
        }

        // Resets the cash guide and then closes this popup.
        ZpGlobals.PlayerM.CashGuideInit();
        PressButton_Close();
    }
    #endregion
}

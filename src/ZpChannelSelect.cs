/*
 * Runs the channel-selection popup. A premium toggle chooses between the premium and normal
 * channel, and three join handlers pass the chosen channel and a game mode on to the main menu's
 * game-mode selection after level and entry checks. The toggle lives in static fields, so it
 * carries over to later instances. Owning a gold-channel entry coupon turns it on in Awake unless
 * the player has switched it off. A ticket label shows that coupon count and is refreshed by the
 * setTicketText event.
 */
using UnityEngine;

public class ZpChannelSelect : ZpPopupDialogBase 
{
    public UILabel[] m_LabelTitles;
    public UILabel[] m_LabelTooltip;
    
    string[]  m_globalTitleText = { "PreminumChannel", "GameMode_Normal" , "League_Main2_Item", "League_Main2_Speed" };
    string[]  m_globalTooltipText = {  "Channel_Normal_Tip" , "Channel_LeagueSpeed_Tip" , "Channel_LeagueItem_Tip" };
    
    /// <summary>
    /// Shared by every instance. ForcePreminum is set when the player turns premium off, and
    /// nothing in this class clears it.
    /// </summary>
    static bool IsPremium = true;
    static bool ForcePreminum = false;

	public	UILabel						m_LabelTicket;

#region property 
	public GameObject m_PremiumCheck;
  
#endregion

#region Monobehavior functions  
    void Awake()
    {       
        Initialize(true);  
        ZpEventListener.AddListener("SetChannelSelectGoLobbyButtonEvent", (MonoBehaviour)this);
		ZpEventListener.AddListener("setTicketText", (MonoBehaviour)this);
		ZpEventListener.AddListener(NETEVENT.NET_COUPON_COUNT_UPDATE.ToString(), (MonoBehaviour)this);

        // Tooltip labels are filled by index from m_globalTooltipText, so m_LabelTooltip may hold
        // at most three labels.
        for (int i = 0; i < m_LabelTooltip.Length; ++i)
        {
            ZpUIHelper.AutoUILabelResize(m_LabelTooltip[i], ZpGlobalText.Instance.GetString(m_globalTooltipText[i]));
        }
		ZpUIHelper.AutoUILabelResize(m_LabelTicket, ZpGlobals.PlayerM.GetCouponCount(KMCouponType.ENTER_GOLD_CHANNEL).ToString());

		// A player who turned premium off keeps it off even while holding a coupon.
		if (ZpGlobals.PlayerM.IsHaveCoupon(KMCouponType.ENTER_GOLD_CHANNEL) && ForcePreminum == false)
		{
			IsPremium = true;
		}
    }

    void SetLimitMask()
    {
        if (ZpGlobals.PlayerM.Level >= ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue("JoinSilverChannelLevel"))
        {
        }
        if (ZpGlobals.PlayerM.Level >= ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue("JoinGoldChannelLevel"))
        {
        }
        if (ZpGlobals.PlayerM.Level >= ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue("JoinPKChannelLevel"))
        {
        }
    }

    protected override void StartActionWithStart()
    {
        base.StartActionWithStart();

		// Stops whatever is playing before "Select_Channel" starts.
		ZpSoundControlManager.StopCurrentSound();
		ZpSoundControlManager.PlaySound(false,"Select_Channel");
		ZpSoundControlManager.SetCurrentPlaySound();

        SetLimitMask();

        // The checkmark reflects the static toggle, including a value left by an earlier instance.
        NGUITools.SetActiveSelf(m_PremiumCheck, IsPremium);
    }

	void setTicketText()
	{
		Debug.Log("setTicketText");
		ZpUIHelper.AutoUILabelResize(m_LabelTicket, ZpGlobals.PlayerM.GetCouponCount(KMCouponType.ENTER_GOLD_CHANNEL).ToString());
	}

    protected override void Close()
    {
        base.Close();

        if (ZpGlobals.SceneM && ZpGlobals.SceneM.MainMenuScene)
        {
            ZpGlobals.SceneM.MainMenuScene.ChannelSelect = null;
        }
    }

#endregion

#region 이벤트
    void SetChannelSelectGoLobbyButtonEvent()
    {       
        ZpTaskBar.TaskBar().SetCloseButtonEvent(gameObject, "PressButton_Close");
    }

    public override bool PressButton_Close()
    {
        // Ignored unless the popup is in its shown state; otherwise taskbar buttons are disabled
        // before the main menu hides this popup.
        if (!IsShowState())
        {
            return false;
        }
        ZpTaskBar.TaskBar().SetButtonEnable(false);

        if (ZpGlobals.SceneM && ZpGlobals.SceneM.MainMenuScene)
        {           
            ZpGlobals.SceneM.MainMenuScene.ShowChannelSelect(false);
        }

        return base.PressButton_Close();
    }

    public override void PressESCkey_Close()
    {
        if (!IsShowState())
        {
            return;
        }
        ZpTaskBar.TaskBar().SetButtonEnable(false);

        // Unlike the button path, the base close runs here before the main menu is told to hide
        // the popup.
        base.PressESCkey_Close();

        if (ZpGlobals.SceneM && ZpGlobals.SceneM.MainMenuScene)
        {
            ZpGlobals.SceneM.MainMenuScene.ShowChannelSelect(false); //채널선택 닫고
        }
    }


    public static bool IsJoinCheckLevelForChannel(KMChannelType channel)
    {
        bool isEnable = false;
        // NONE and NORMAL always pass. PREMIUM and PK compare the player's level with their
        // constant, so level 10 against a value of 15 fails. Any other channel fails.
        switch (channel)
        {
            case KMChannelType.NONE:
            case KMChannelType.NORMAL:
                isEnable = true;
                break;
            case KMChannelType.PREMIUM:
                if (ZpGlobals.PlayerM.Level >= ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue("JoinGoldChannelLevel"))
                {
                    isEnable = true;
                }
                break;
            case KMChannelType.PK:
                {
                if (ZpGlobals.PlayerM.Level >= ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue("JoinPKChannelLevel"))
                    {
                        isEnable = true;
                    }
                }
                break;
        }

        return isEnable;
    }

    void OnPremium()
    {
        IsPremium = !IsPremium;
		if (IsPremium == false)
		{
			ForcePreminum = true;
		}

        NGUITools.SetActiveSelf(m_PremiumCheck, IsPremium);
    }
	

    void OnDefaultJoin()
    {
        // The channel comes from the static toggle: premium when checked, otherwise normal.
        KMChannelType channel = (IsPremium == true) ? KMChannelType.PREMIUM : KMChannelType.NORMAL;

        if (IsJoinCheckLevelForChannel(channel) == false)
        {
            Debug.LogError("채널 선택 오류!");
        }

        // SelectGameModeUI reads this static value rather than a parameter.
        ZpMainMenuScene.m_SeletedChannel = channel;
        SelectGameModeUI(SolleNixMode.NONE);
    }

    void OnLeagueItemJoin()
    {
        KMChannelType channel = (IsPremium == true) ? KMChannelType.PREMIUM : KMChannelType.NORMAL;

        if (IsJoinCheckLevelForChannel(channel) == false)
        {
            Debug.LogError("채널 선택 오류!");
        }

        ZpMainMenuScene.m_SeletedChannel = channel;
        SelectGameModeUI(SolleNixMode.LEAGUE_ITEM);
    }

    void OnLeagueSpeedJoin()
    {
        KMChannelType channel = (IsPremium == true) ? KMChannelType.PREMIUM : KMChannelType.NORMAL;

        if (IsJoinCheckLevelForChannel(channel) == false)
        {
            Debug.LogError("채널 선택 오류!");
        }

        ZpMainMenuScene.m_SeletedChannel = channel;
        SelectGameModeUI(SolleNixMode.LEAGUE_SPEED);
    }


    void SelectGameModeUI(SolleNixMode Mode)
    {       
		// On success, the game-mode selection opens for the stored channel and mode. On failure,
		// the stored channel is reset to NONE so that no selection lingers.
		if(ZpItemUtil.IsChannelEntryConditions(ZpMainMenuScene.m_SeletedChannel,"confirmedBuyTickets"))
        {            
            if (ZpGlobals.SceneM && ZpGlobals.SceneM.MainMenuScene)
            {
                ZpGlobals.SceneM.MainMenuScene.ShowGameModeSelectFromChannel(ZpMainMenuScene.m_SeletedChannel, Mode); //게임모드 선택 열고
            }
        }
        else
        {
            Debug.LogError("채널입장 조건검사 소지품 미충분!");
            ZpMainMenuScene.m_SeletedChannel = KMChannelType.NONE;
        }
    }
#endregion
}

/*
 * Drives the league screen for the item and speed league modes. Init picks the mode and, on its
 * first call, stores the player's class and tier plus the next class in m_eMyClass. It then styles
 * the selected tab and calls SetGlobalText, which fills the header labels and restarts the
 * CreateLeagueGrid coroutine. That coroutine fills three draggable panels through the
 * Set...Contents callbacks, and asks the server for the rank list when no rows are cached.
 * Centering a class cell loops back through SetGlobalText to refresh the screen, and switching
 * tabs loops back through Init.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System;

public class ZpGameModeLeague : MonoBehaviour 
{
    protected readonly string		IMGClass_ROOT_PATH		= ZpItemUtil.GetLeagueTexturePath();
	
	//===========================================================================================

	public ZpCSVLeague				ifLeague;

    /// <summary>
    /// Rows for the rank list panel, read by SetLeagueListContents and fetched again from
    /// ZpLeagueDialog each time the List tab is drawn.
    /// </summary>
    private List<ZpParameter>		m_leagueParam;
	/// <summary>
	/// Class cells, built once in CreateLeagueGrid and then reused; each holds a LeagueInfo, an
	/// is-current flag and its index in m_eMyClass.
	/// </summary>
	private List<ZpParameter>		m_classParam;
    /// <summary>
    /// Reward cells, built the first time the Reward tab is drawn and kept afterwards.
    /// </summary>
    private List<ZpParameter>		m_RewardParam;
	/// <summary>
	/// Handle of the running CreateLeagueGrid coroutine, kept so SetGlobalText can stop it before
	/// starting another.
	/// </summary>
	private Coroutine				m_gridRoutine;

	public UISprite[]				m_spriteTabBtn;
	public UILabel[]				m_labelTabBtn;

    private SolleNixMode              m_GameMode;
	private LeagueInfo				m_LeagueInfo;
    /// <summary>
    /// Localization keys, each shown in the m_LabelToGlobals entry with the same index;
    /// SetGlobalText puts the class name before entries 0 and 1 and shows the rest as they are.
    /// </summary>
    private string[]		        m_globalText = { "GameMode_League_Reward",
                                                    "GameMode_Title_LeagueRank",
                                                    "GameMode_League_Start",
                                                    "League_Class_None"};
	private readonly int[]			m_energyCount = new int[2] {0, 0};

	public UIButtonMessage[]		m_UIButtonMsg;
	public ZpUICenterOnChild		m_centerOnChild;
	
	/// <summary>
	/// Index into m_eMyClass[m_GameMode] of the class on show, where 0 is the player's class and 1
	/// the next one; it is set from the centered cell's IsSwitch.
	/// </summary>
	public int						NumDragSwitch;
	public bool						IsDragMove;

    public enum eGameModeLeagueTab 
    { 
        None, 
        Reward,
        List,  
    };

	private eGameModeLeagueTab		m_eLeagueTab;

	public UILabel[]				m_LabelToGlobals;
    public ZpUIDraggablePanelEx     m_DragPanelList;
    public ZpUIDraggablePanelEx     m_DragPanelClass;
	public ZpUIDraggablePanelEx     m_DragPanelReward;

	/// <summary>
	/// For each mode, index 0 holds the player's class and tier, and below class 7 index 1 holds
	/// the next class and tier.
	/// </summary>
	private Dictionary<SolleNixMode, LeagueInfo[]>	m_eMyClass		= new Dictionary<SolleNixMode, LeagueInfo[]>();

    /// <summary>
    /// Class, tier and an extra value that starts at 0; one instance is shared by m_LeagueInfo,
    /// m_eMyClass and the class cells, and a cell's clamping changes it for all of them.
    /// </summary>
    public class LeagueInfo
    {
        public LeagueInfo(int _class, int _tier) 
        { 
            m_class  = _class; 
            m_tier   = _tier;
            m_ext	 = 0;
        }


        //=================================================================================================
		
		private int m_class;
		public int Class
		{
			get { return m_class; }
			set { m_class = value; }
		}
        
		private int m_tier;
		public int Tier
        { 
            get { return m_tier; } 
            set { m_tier = value; } 
        }
        
		private int m_ext;
		public int Ext
        { 
            get { return m_ext; } 
            set { m_ext   = value; } 
        }        
    }  
    
	//===========================================================================================
	
	#region MonoBehaviour
    private void Awake()
    {
        // Dialog setup and the league timer come first; OnDestroy stops the timer again.
        ZpLeagueDialog.Init();
        ZpGlobals.GlobalGUI.StartLeagueTimer();

		ifLeague			= ZpCSVDataPool.Instance.IfLeague;
       
        m_eLeagueTab		= eGameModeLeagueTab.Reward;

        // The buttons call these handlers by name on this object, so renaming a handler breaks its
        // button.
        SetUIButtonMsg(m_UIButtonMsg[0], "OnLeaguePointShop");
		SetUIButtonMsg(m_UIButtonMsg[1], "OnShop");
        SetUIButtonMsg(m_UIButtonMsg[2], "OnGarage");
    }

	private void OnDestroy()
	{
        // Also stops the DragMovingForIndex coroutines, because they were started on this
        // component.
        StopAllCoroutines();
        
        // GlobalGUI may already be gone during teardown, hence the check.
        if ( ZpGlobals.GlobalGUI ) {
			ZpGlobals.GlobalGUI.StopLeagueTimer();
        }
	}
	
	#endregion//MonoBehaviour

	
	/// <summary>
	/// Called when the tab is entered and again on each tab switch; any mode other than the two
	/// league modes falls back to LEAGUE_ITEM.
	/// </summary>
	public void Init(SolleNixMode _mode)
    {
        //--------------------
        // tap 시작할 때 초기화

        NGUITools.SetActive(gameObject, true);

        if( _mode != SolleNixMode.LEAGUE_ITEM &&
            _mode != SolleNixMode.LEAGUE_SPEED ) { _mode = SolleNixMode.LEAGUE_ITEM; }

        m_GameMode = _mode;

        //--------------------
        // 초기 한 번만 초기화

        ZpPlayerManager league_m = ZpGlobals.PlayerM;

        // This block runs only while m_eMyClass is empty, so the class data, the center callback
        // and the title are set up on the first call only, and later calls reuse the stored entry.
        if ( m_eMyClass.Count <= 0 ) {

			m_centerOnChild.onFinished = OnFinish_CenterOnChild;

			if (m_LeagueInfo == null)
			{
				m_LeagueInfo = new LeagueInfo (
				league_m.LeagueInfos.GetGameModeClass (m_GameMode),
				league_m.LeagueInfos.GetGameModeTier (m_GameMode));
			}
			else
			{
				m_LeagueInfo.Class = league_m.LeagueInfos.GetGameModeClass (m_GameMode);
				m_LeagueInfo.Tier = league_m.LeagueInfos.GetGameModeTier (m_GameMode);
			}

			// A zero class or tier is treated as class 1, tier 5.
			m_LeagueInfo.Class = m_LeagueInfo.Class == 0? 1: m_LeagueInfo.Class;
			m_LeagueInfo.Tier = m_LeagueInfo.Tier == 0? 5: m_LeagueInfo.Tier;

			if (!m_eMyClass.ContainsKey(m_GameMode))
			{
				// Class 7 has no next class, so only one entry is stored; otherwise index 1 takes
				// the class and tier of the system profile row after the current one, so row n
				// gives row n + 1.
				if(m_LeagueInfo.Class == 7)
				{
					m_eMyClass.Add(m_GameMode, new LeagueInfo[1]);
					m_eMyClass[m_GameMode][0] = m_LeagueInfo;
				}
				else
				{
				
					m_eMyClass.Add(m_GameMode, new LeagueInfo[2]);
					m_eMyClass[m_GameMode][0] = m_LeagueInfo;
					
					int nextidx = ifLeague.GetSystemProfileIndex (m_eMyClass[m_GameMode][0].Class, 
					                                              m_eMyClass[m_GameMode][0].Tier);
					ZpCSVLeague.tagLeagueSystem nextClassTier = ifLeague.GetSystemClassTier (nextidx + 1);
					
					m_eMyClass[m_GameMode][1] = new LeagueInfo (nextClassTier.Tclass, nextClassTier.Ttier);
				}
			}
                        
            //--------------------

            ZpTaskBar.TaskBar().SetTitleLabelLeagueMode( _mode );
        }

        //--------------------

        switch ( m_eLeagueTab )
        {
        // The active tab gets the On sprite and the (175, 60, 0) label color, and the other tab
        // gets the Off sprite and the (94, 114, 1) color.
        case eGameModeLeagueTab.Reward:
			m_spriteTabBtn[0].spriteName = "Tab_On";
			m_spriteTabBtn[1].spriteName = "Tab_Off";
			m_labelTabBtn[0].color = new Color(175f/255f, 60f/255f, 0f/255f);
			m_labelTabBtn[1].color = new Color(94f/255f, 114f/255f, 1f/255f);
            break;
        case eGameModeLeagueTab.List:
			m_spriteTabBtn[0].spriteName = "Tab_Off";
			m_spriteTabBtn[1].spriteName = "Tab_On";
			m_labelTabBtn[1].color = new Color(175f/255f, 60f/255f, 0f/255f);
			m_labelTabBtn[0].color = new Color(94f/255f, 114f/255f, 1f/255f);
            break;
        }


        //--------------------

        SetGlobalText(NumDragSwitch);
	}

    private void SetUIButtonMsg(UIButtonMessage bm, string _Func)
	{
		bm.target = this.gameObject;
		bm.functionName = _Func;
	}

    /// <summary>
    /// SelectClass must be a valid index into m_eMyClass[m_GameMode], which holds one entry for
    /// class 7 and two for lower classes.
    /// </summary>
    private void SetGlobalText(int SelectClass)
    {
        // 클래스
		ZpPlayerManager league_m		= ZpGlobals.PlayerM;
        int _LClass              = m_eMyClass[m_GameMode][SelectClass].Class == 0? 1: m_eMyClass[m_GameMode][SelectClass].Class;
        int _LTier               = m_eMyClass[m_GameMode][SelectClass].Tier == 0 ? 5 : m_eMyClass[m_GameMode][SelectClass].Tier;

        int[] rewardList         = ifLeague.GetLeagueWeekReward(_LClass, _LTier);
        int rewardIndex          = ifLeague.GetNowRewardID(_LClass, _LTier);

        string[] classText        = ifLeague.GetTextIndexDataClass().ToArray();
        // Entry 0 is overwritten with entry 1, so a class of 0 shows the class 1 name.
        classText[0]              = classText[1];


        // Sets the suffix after the class name: class 0 gets "5", class 6 and above gets none, and
        // lower classes get their tier and a space, so class 3 tier 2 shows classText[3] + "2 "
        // before the localized text.
        string LClass = null;
        if (m_eMyClass[m_GameMode][SelectClass].Class == 0 )
        {
            LClass = "5";
        }
        else if ( m_eMyClass[m_GameMode][SelectClass].Class >= 6)
        {
            LClass = "";
        }
        else 
        {
            LClass = m_eMyClass[m_GameMode][SelectClass].Tier + " ";
        }

        ZpUIHelper.AutoUILabelResize(m_LabelToGlobals[0],
                                     classText[m_eMyClass[m_GameMode][SelectClass].Class] + LClass
                                     +" " +
                                     ZpGlobalText.Instance.GetString(m_globalText[0]),  
                                     true);


        ZpUIHelper.AutoUILabelResize(m_LabelToGlobals[1],
                                     classText[m_eMyClass[m_GameMode][SelectClass].Class] + LClass
                                     + " " +
                                     ZpGlobalText.Instance.GetString(m_globalText[1]), 
                                     true);

        // The remaining keys go out without a class prefix, so m_LabelToGlobals needs at least as
        // many entries as m_globalText.
        for ( int i = 2; i < m_globalText.Length; ++i )
        {
            ZpUIHelper.AutoUILabelResize(m_LabelToGlobals[i],
                                         ZpGlobalText.Instance.GetString(m_globalText[i]), true);
        }

		// Each call replaces the running grid coroutine. Only the tab and class parts that aren't cached
		// yet are rebuilt.
		if (m_gridRoutine != null) { StopCoroutine(m_gridRoutine); }
		m_gridRoutine = StartCoroutine(CreateLeagueGrid(SelectClass));
	}
	
	/// <summary>
	/// Builds only the panels the current tab still needs, and may span several frames while it
	/// waits for a server reply.
	/// </summary>
	private IEnumerator CreateLeagueGrid(int SelectClass)
	{
		ifLeague                        = ZpCSVDataPool.Instance.IfLeague;

        ZpLeagueHelper.eLeagueDialogTab tab = (m_GameMode == SolleNixMode.LEAGUE_ITEM) ?
                                                ZpLeagueHelper.eLeagueDialogTab.LEAGUE_ITEM : ZpLeagueHelper.eLeagueDialogTab.LEAGUE_SPEED;


		// Class cells are added in reverse order, so the next class comes first; with two entries
		// the list is [next, current] and the panel is moved to index 1, the current class.
		if (null == m_classParam)
		{
			int max = 1;
			max = m_eMyClass[m_GameMode].Length - 1;

			m_classParam = new List<ZpParameter>( );
			
			for (int i = max; i >= 0; i-- )
			{
				// The third value becomes the cell's IsSwitch, which OnFinish_CenterOnChild passes
				// back to SetGlobalText.
				m_classParam.Add(new ZpParameter(new object[]{m_eMyClass[m_GameMode][i], (i == 0)? true:false, i }));	
			}

			m_DragPanelClass.Initialize(m_classParam.Count, SetLeagueClassListContents, 0 );
			
			NGUITools.SetActiveSelf(m_LabelToGlobals[3].gameObject, true);
			
			StartCoroutine(m_DragPanelClass.DragMovingForIndex( 1, 0.001f ));
			
		}

		// On the List tab, rank rows are fetched for the selected class and tier, and the server
		// is asked for them when none are cached.
		if ( m_eLeagueTab == eGameModeLeagueTab.List )
		{
			NGUITools.SetActiveSelf(m_DragPanelList.gameObject, true);
            NGUITools.SetActiveSelf( m_DragPanelReward.gameObject, false );

			int _LClass        = m_eMyClass[m_GameMode][SelectClass].Class == 0? 1: m_eMyClass[m_GameMode][SelectClass].Class;
            int _LTier         = m_eMyClass[m_GameMode][SelectClass].Tier == 0 ? 5 : m_eMyClass[m_GameMode][SelectClass].Tier;
            m_leagueParam      = ZpLeagueDialog.GetDragPanel(tab, _LClass, _LTier);

			// Cleared before the request, so the wait below ends only when a new reply arrives.
			ZpLeagueDialog.m_LeagueRankList = null;
            
			
            ZpLeagueDialog.IsNetLock = false;
			if (m_leagueParam.Count <= 0 )
			{
				ZpGlobals.Network.SendTCP_LeagueUserList((byte)tab, (byte)_LClass, (byte)_LTier);
				
				// Polls once per frame until m_LeagueRankList is set, then waits one more frame.
				while( null == ZpLeagueDialog.m_LeagueRankList )
				{
					yield return null;
				}
				yield return null;
			}
			
			string nickname			= ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_NickName;
			int MyCount = 0;
			// count is the 1-based row position, and MyCount ends as the position of the last row
			// whose nickname matches the player's, or 0 if no row does.
			int count = 1;
			if (MyCount <= 0)
			{
				foreach (ZpParameter info_ in m_leagueParam)
				{
					AldaRo.KMListLeagueInfo infos = info_[0] as AldaRo.KMListLeagueInfo;
					if( (infos.NickName == nickname))
					{
						MyCount = count;
					}
					count++;
				}
			}
			
			m_DragPanelList.Initialize( m_leagueParam.Count, SetLeagueListContents, 0 );
            
            if ( m_leagueParam.Count <= 0 )
			{
				// "No More Data"
				NGUITools.SetActiveSelf(m_LabelToGlobals[3].gameObject, true); 
			}
			else
			{
				// "No More Data" Label off;
				NGUITools.SetActiveSelf(m_LabelToGlobals[3].gameObject, false); 
			}
			
			//---------------------------------------
			// 위치를 센터로 옮기기
			
			if (MyCount > 2)
			{
				// The panel scrolls only for rows past the second; a player at row 5 scrolls it to
				// index 4.
				StartCoroutine(m_DragPanelList.DragMovingForIndex(MyCount-1, 0.001f));
			}
			
			// Cleared again so the next request waits for its own reply.
			ZpLeagueDialog.m_LeagueRankList = null;
			
			
		}
        else // tap reward //
        {
			// "No More Data" Label off;
			NGUITools.SetActiveSelf(m_LabelToGlobals[3].gameObject, false); 

            NGUITools.SetActiveSelf(m_DragPanelList.gameObject, false);
            NGUITools.SetActiveSelf(m_DragPanelReward.gameObject, true);
            
			
			// Reward cells are built once in forward order, with index 0 flagged as the player's
			// class, and are not rebuilt when the selected class changes.
			if( m_RewardParam == null)
			{
				m_RewardParam = new List<ZpParameter>( );
				
				int max = 1;
				max = m_eMyClass[m_GameMode].Length - 1;

				for (int i = 0; i <= max; i++ )
				{
					m_RewardParam.Add(new ZpParameter(new object[]{m_eMyClass[m_GameMode][i], (i == 0)? true:false }));	
				}
                
				m_DragPanelReward.Initialize(m_RewardParam.Count, SetRewardListContents, 0 );
			}
		}
	}
	
	/// <summary>
	/// Passes the received rank rows, with their class and tier, on to ZpLeagueDialog.
	/// </summary>
	public static void NetLeagueListInfo(AldaRo.KMListLeagueInfo[] info, int _class, int _tier)
	{
		ZpLeagueDialog.SetLeagueGameModeList(info, _class, _tier);
    }

	private void ReSetDragPanel()
	{
        m_DragPanelList.RemoveAll( );
	}


    /// <summary>
    /// Panel callback that binds the cell for row index to its rank parameters; a cell with no
    /// contents only gets its index.
    /// </summary>
    private void SetLeagueListContents( ZpUIDraggablePanelEx.GridContents _Contents, int index )
	{
		_Contents.index = index;

		if ( _Contents.contents )
		{
            _Contents.contents.Initialize( m_leagueParam[index] );
		}
	}

	/// <summary>
	/// Same binding as the rank list, but for class cells from m_classParam.
	/// </summary>
	private void SetLeagueClassListContents( ZpUIDraggablePanelEx.GridContents _Contents, int index )
	{
		_Contents.index = index;

		if ( _Contents.contents )
		{
			_Contents.contents.Initialize( m_classParam[index] );
		}
	}

    /// <summary>
    /// Same binding again, for reward cells from m_RewardParam.
    /// </summary>
    private void SetRewardListContents( ZpUIDraggablePanelEx.GridContents _Contents, int index )
    {
        _Contents.index = index;

        if ( _Contents.contents )
        {
            _Contents.contents.Initialize( m_RewardParam[index] );
        }
    }


    /// <summary>
    /// Loads the icon of the first UI entry for the reward id and, when a label is given, shows
    /// that entry's name in it.
    /// </summary>
    private void SetRewardTextureAndLabel( int _reward, UITexture _texture, UILabel _label = null )
    {
        ItemUIInfo[] info = ZpItemUtil.GetItemUIInfoWithReward(_reward);
        _texture.mainTexture = ZpGlobals.AssetM.LoadIconTexture(info[0].iconPath);
        if (_label != null) { ZpUIHelper.AutoUILabelResize(_label, info[0].name, true); }
    }

	
	/// <summary>
	/// Runs when the class panel finishes centering; if the centered cell's IsSwitch differs from
	/// the current one, it becomes the selected class and the texts and grid are refreshed, and
	/// otherwise nothing happens.
	/// </summary>
	void OnFinish_CenterOnChild()
	{
		GameObject CenterObject = m_centerOnChild.centeredObject;
		
		if (null == CenterObject) return;
		
		int GetSwitch = CenterObject.GetComponent<ZpGameModeLeagueClass_Contain>().IsSwitch;
		
		if (GetSwitch == NumDragSwitch) return;
		
		NumDragSwitch = GetSwitch;
        SetGlobalText(NumDragSwitch);
	}
    
	/// <summary>
	/// Selecting the tab that is already active does nothing; otherwise Init redraws the tab
	/// styling and the grid.
	/// </summary>
	private void OnListTab()
    {
        if (m_eLeagueTab == eGameModeLeagueTab.List) 
        { 
            return; 
        }

        m_eLeagueTab = eGameModeLeagueTab.List;
        
        Init(m_GameMode);
    }

    private void OnRewardTab()
    {
        if ( m_eLeagueTab == eGameModeLeagueTab.Reward ) 
        { 
            return; 
        }

        m_eLeagueTab = eGameModeLeagueTab.Reward;

        Init(m_GameMode);
    }
	
    private void OnShop()
    {
        ZpGlobals.GlobalGUI.ShowItemGachaInappStorePopup( ZpItemGachaInappStorePopup.eStoreInappTabMenuType.ItemGacha, false, null );
    }

    private void OnLeaguePointShop()
    {
		ZpSpecialStorePopup specialStore = ZpGlobals.GlobalGUI.ShowSpecailStorePopup( ZpSpecialStorePopup.eShopTabMenuType.LeaguePoint );
    }
    
    private void OnGarage()
    {
        // Acts only from the main menu scene: it sets the menu state first, then pushes the garage
        // scene.
        if ( ZpGlobals.SceneM.MainMenuScene != null )
        {
			ZpGlobals.SceneM.MainMenuScene.SetMenuState( ZpMainMenuScene.MENU.MYROOM );
			ZpSceneStackManager.mInst.PushScene( ZpSceneManager.RMScene.MAIN_GARAGE );        }
    }
	
	private void OnLeagueClassInfo()
	{
		// Sends the current mode along as the event argument.
		ZpEventListener.Broadcast("OnShowLeagueCompensation", m_GameMode);
	}
}

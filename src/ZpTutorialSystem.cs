/*
 * Keeps one persistent tutorial coordinator that loads tutorial prefabs on request and tracks
 * which ones are running. Each StartTutorial_ method checks permission (player state, saved
 * completion flags, or the scene manager's SKIP/FORCE switches), destroys an earlier instance of
 * the same kind, makes sure the tutorial sound controller exists, and stores the loaded component
 * in its field. The IsProgressing methods only test those fields. Manuals are shown through a
 * coroutine that SetEnableStartManual can hold back, and their cleared state is saved per user.
 * Two event callbacks finish the in-game tutorial and tear the coordinator down.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZpTutorialSystem : MonoBehaviour
{
	/// <summary>
	/// Set by ZpTutorialSoundController.Awake; a non-null value tells AttachSoundController the
	/// controller already exists.
	/// </summary>
	public static ZpTutorialSoundController s_Sound;

	/// <summary>
	/// Object that receives the sound controller component when it is first needed.
	/// </summary>
	public GameObject m_SoundControllerRoot;
	
	
	/// <summary>
	/// Prefab names, each appended to zpPrefabLoadUtil.kPathTutorial when loading.
	/// </summary>
	private const string kNameTutorialIntro				= "prefabTutorial_INTRO";
	private const string kNameTutorialGachaStore		= "prefabTutorial_GACHASTORE";
	private const string kNameTutorialCOMPOSE           = "prefabTutorial_COMPOSE";
	private const string kNameTutorialGarage			= "prefabTutorial_GARAGE";
	private const string kNameTutorialAchievement		= "prefabTutorial_ACHIEVEMENT";
	private const string kNameTutorialPlay				= "prefabTutorial_PLAY";
	private const string kNameTutorialPAINT				= "prefabTutorial_PAINT";
	private const string kNameTutorialCareerMode		= "prefabTutorial_CAREERMODE";
	private const string kNameTutorialInGame			= "prefabTutorial_INGAME";
	private const string kNameTutorial_Manual_LOBBY           = "prefabTutorial_Manual_LOBBY";
    private const string kNameTutorial_Manual_MAGICBOX              = "prefabTutorial_Manual_MAGICBOX";
    private const string kNameTutorial_Manual_RANKING               = "prefabTutorial_Manual_RANKING";
    private const string kNameTutorial_Manual_ACHIEVEMENT           = "prefabTutorial_Manual_ACHIEVEMENT";
    private const string kNameTutorial_Manual_DAILYMISSION          = "prefabTutorial_Manual_DAILYMISSION";
    private const string kNameTutorial_Manual_GARAGE                = "prefabTutorial_Manual_GARAGE";
    private const string kNameTutorial_Manual_DISASSEMBLE           = "prefabTutorial_Manual_DISASSEMBLE";
    private const string kNameTutorial_Manual_WAITINGROOM_ITEM      = "prefabTutorial_Manual_WAITINGROOM_ITEM";
    private const string kNameTutorial_Manual_WAITINGROOM_SPEED     = "prefabTutorial_Manual_WAITINGROOM_SPEED";
    private const string kNameTutorial_Manual_WAITINGROOM_TIMEATTACK = "prefabTutorial_Manual_WAITINGROOM_TIMEATTACK";
    private const string kNameTutorial_Manual_MANUAL_PREMIUM_STORE	= "prefabTutorial_Manual_PREMIUM_STORE";
    private const string kNameTutorial_BoosterINGAME				= "prefabTutorial_BoosterINGAME";
    public const string GACHATUTORIAL_REWARDITEM_UID                = "GACHATUTORIAL_REWARDITEM_UID";
    
    /// <summary>
    /// One live component per tutorial kind; a non-null field is what the IsProgressing checks read
    /// as running.
    /// </summary>
    private ZpTutorial_INTRO			m_tutorialIntro;
	private ZpTutorial_GARAGE			m_tutorialGarage;
	private ZpTutorial_GACHASTORE		m_tutorialGachaStore;
	private ZpTutorial_ACHIEVEMENT		m_tutorialAchieveMent;
	private ZpTutorial_PLAY				m_tutorialPlay;
	private ZpTutorial_PAINT			m_tutorialPaint;
	private ZpTutorial_CAREERMODE		m_tutorialCareerMode;
	private ZpTutorial_INGAME			m_inGame;
	private ZpTutorial_MANUAL			m_manual;
	
    #region ConstValue - CompleteFlag

	/// <summary>
	/// Keys for completion flags written to Unity's PlayerPrefs by SetCompleteFlag.
	/// </summary>
	private const string COMPLETE_MANUAL_LOBBY	        = "COMPLETE_MANUAL_LOBBY";
	private const string COMPLETE_INGAME_		        = "COMPLETE_INGAME";
    private const string COMPLETE_Booster_INGAME_       = "COMPLETE_Booster_INGAME";

    /// <summary>
    /// Key under which ClearManual stamps the user uid, so saved manual flags count only for that
    /// same user.
    /// </summary>
    private const string TUTORAIL_MANUAL_KEY = "TUTORAIL_MANUAL_";
    private const int CONST_CLEAR_FLAG = 1;
    #endregion

    /// <summary>
    /// Gate for showing manuals; CoroutineShowManual waits frame by frame while it is false.
    /// </summary>
    private bool m_bEnableStartManual = true;
    public bool SetEnableStartManual { set { m_bEnableStartManual = value; } }

    private void Awake()
    {
        ZpGlobals.TutorialSystem = this;

        // These event names match the methods in the Callback region below.
        ZpEventListener.AddListener(E_TutorialEvent.TUTORIAL_INGAME_ALL_COMPLETE.ToString(), this);
        ZpEventListener.AddListener("OnClose_MainMenuTutorialSystem", this);

        // Survives scene loads, so tutorials started in one scene keep running and the global
        // reference stays valid.
        DontDestroyOnLoad(gameObject);
    }

    private void OnDestroy()
    {
        // Unregisters so broadcasts no longer reach this destroyed object.
        ZpEventListener.RemoveListener(this);
    }

    public bool IsProgressingTutorialInMainMenu()
	{
		// Covers the five main-menu tutorials; once a tutorial object is destroyed, Unity's
		// overloaded == makes its field compare equal to null, so the fields are not cleared by
		// hand.
		if( m_tutorialGachaStore != null 
		   || m_tutorialGarage != null 
		   || m_tutorialPaint != null 
		   || m_tutorialPlay != null
		   || m_tutorialCareerMode != null )
		{
			return true;
		}
        return false;
    }
	
    /// <summary>
    /// 커리어 모드 튜토리얼이 진행중인지 아닌지 체크해.주는 함수.
    /// </summary>
    /// <returns></returns>
    public bool IsProgressingTutorialCareerMode()
    {
        if (m_tutorialCareerMode != null)
        {
            return true;
        }
        return false;
    }

    public bool IsProgressingTutorialManual()
	{
		if( m_manual != null )
		{
			return true;
		}
		return false;
	}

    public bool IsProgressingTutorialBoosterInGame()
    {
        // True while the in-game tutorial loaded by StartTutorial_INGAME exists.
        if (m_inGame != null)
        {
            return true;
        }
        return false;
    }


	/// <summary>
	/// 드라이빙스쿨인지 확인하는 함수
	/// </summary>
	/// <returns></returns>
	public bool IsProgressingTutorialPlay()
	{
		if( m_tutorialPlay != null )
		{
			return true;
		}
		return false;
	}
	

	/// <summary>
	/// 페인트튜토리얼인지 확인하는 함수
	/// </summary>
	/// <returns></returns>
	public bool IsProgressingTutorialPaint()
	{
		if( m_tutorialPaint != null )
		{
			return true;
		}
		return false;
	}

    public bool IsProgressingTutorialGacha()
    {
        if (m_tutorialGachaStore != null)
        {
            return true;
        }
        return false;
    }

    #region METHOD - Tutorial ==================================================================================================================


    // 메인메뉴 튜토리얼.
    public void StartTutorial_MainMenu()
    {
        // 메인메뉴 튜토리얼이 순차적으로 진행되지 않고. 강제 종료 될수 있기에, 씬이 변경될때마다 튜토리얼 체크를 하는데.
        // 그렇게 할 경우 튜토리얼 진행중일땐 진행안하도록 예외처리가 되어 있어서. 예외처리를 두개 를 추가함.
        if (StartTutorial_GACHASTORE() || StartTutorial_GARAGE() || StartTutorial_PAINT() || StartTutorial_PLAY() || StartTutorial_CAREERMODE())
        {

        }
        else
        {
            // Reached only when none of the five started; the || chain tried gacha, garage, paint,
            // play and career in that order and stopped at the first that did.
            int nCareer = ZpPlayerPrefs.GetInt(eTutorialInorderProgressType.INORDER_PROGRESS_CAREERMODE.ToString(), 0);
            // A career progress of 1 or more shows the completion dialog once, since the key is
            // deleted right after.
            if( nCareer >= 1 )
            {
				
                ZpGlobals.GlobalGUI.CreateDialogTutorial( ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None
                                                          , ZpGlobals.s_ScriptCSVDataPool.IfTutorialTextInfo.GetText( "INTRO_REWARD" )
                                                          , ZpGlobals.s_ScriptCSVGlobalText.GetString( "TutorialCompleteTitle" )
                                                          , string.Empty );
                ZpPlayerPrefs.DeleteKey(eTutorialInorderProgressType.INORDER_PROGRESS_CAREERMODE.ToString());
            }
        }
    }

    /// <summary>
    /// 가챠상점 튜토리얼 시작하는 함수
    /// </summary>	
    public bool StartTutorial_GACHASTORE( bool _bForced = false)
	{
        // Forcing skips the player check.
        if (ZpGlobals.PlayerM.IsAblePlayTutorial(KMTutorialType.GACHA_TUTORIAL) || _bForced)
        {
            UnityEngine.Debug.Log(string.Format("StartTutorial_GACHASTORE"));
			
            if (_bForced == true)
            {
                // While the switch is FORCE, IsClearManual and IsCompleteFlag report nothing as
                // cleared, so manuals and the in-game tutorial play again too.
                ZpGlobals.SceneM.m_UseTutorial = ZpSceneManager.RMSwitch.FORCE;
            }
			
            if (m_tutorialGachaStore != null)
            {
                // Only one gacha tutorial at a time: the earlier instance is destroyed before the
                // new prefab loads.
                Destroy(m_tutorialGachaStore.gameObject);
            }
			
            // Makes sure the tutorial sound controller exists before the new tutorial loads.
            AttachSoundController();
			
            m_tutorialGachaStore = zpPrefabLoadUtil.PrefabLoad(gameObject, zpPrefabLoadUtil.kPathTutorial + kNameTutorialGachaStore).GetComponent<ZpTutorial_GACHASTORE>();
			
            // Returning true stops the || chain in StartTutorial_MainMenu.
            return true;
        }
		
        return false;
    }
	
    /// <summary>
    /// 차고 튜토리얼 시작하는 함수
    /// </summary>	
    public bool StartTutorial_GARAGE( bool _bForced = false )
	{
        // Same check, force, replace and load steps as the gacha tutorial, for the garage prefab.
        if (ZpGlobals.PlayerM.IsAblePlayTutorial(KMTutorialType.GARAGE_TUTORIAL) || _bForced)
        {
            UnityEngine.Debug.Log(string.Format("StartTutorial_GARAGE"));
			
            if (_bForced == true)
            {
                ZpGlobals.SceneM.m_UseTutorial = ZpSceneManager.RMSwitch.FORCE;
            }
			
            if (m_tutorialGarage != null)
            {
                Destroy(m_tutorialGarage.gameObject);
            }
			
            AttachSoundController();
			
            m_tutorialGarage = zpPrefabLoadUtil.PrefabLoad(gameObject, zpPrefabLoadUtil.kPathTutorial + kNameTutorialGarage).GetComponent<ZpTutorial_GARAGE>();
			
            return true;
        }
		
        return false;
    }


    public bool StartTutorial_ACHIEVEMENT(bool _bForced = false)
    {
        return false;
    }

    /// <summary>
    /// 드라이빙 스쿨 튜토리얼 시작하는 함수
    /// </summary>
    public bool StartTutorial_PLAY( bool _bForced = false)
	{
		// Same pattern for the PLAY prefab; ZpTutorial_ACHIEVEMENT also starts it, unforced, when
		// it is destroyed.
		if (ZpGlobals.PlayerM.IsAblePlayTutorial(KMTutorialType.PLAY_TUTORIAL) || _bForced)
		{
			UnityEngine.Debug.Log(string.Format("StartTutorial_PLAY_TUTORIAL"));
			
			if (_bForced == true)
			{
				ZpGlobals.SceneM.m_UseTutorial = ZpSceneManager.RMSwitch.FORCE;
			}
			
			if (m_tutorialPlay != null)
			{
				Destroy(m_tutorialPlay.gameObject);
			}
			
			AttachSoundController();
			
			m_tutorialPlay = zpPrefabLoadUtil.PrefabLoad(gameObject, zpPrefabLoadUtil.kPathTutorial + kNameTutorialPlay).GetComponent<ZpTutorial_PLAY>();
		    return true;
        }
		
		return false;
	}
	
    /// <summary>
    /// 페인팅 튜토리얼 시작하는 함수.
    /// </summary>
	public bool StartTutorial_PAINT( bool _bForced = false )
	{
		// Same pattern for the paint prefab.
		if (ZpGlobals.PlayerM.IsAblePlayTutorial(KMTutorialType.PAINT_TUTORIAL) || _bForced)
		{
			UnityEngine.Debug.Log(string.Format("StartTutorial_PAINT_TUTORIAL"));
			
			if (_bForced == true)
			{
				ZpGlobals.SceneM.m_UseTutorial = ZpSceneManager.RMSwitch.FORCE;
			}
			
			if (m_tutorialPaint != null)
			{
				Destroy(m_tutorialPaint.gameObject);
			}
			
			AttachSoundController();
			
			m_tutorialPaint = zpPrefabLoadUtil.PrefabLoad(gameObject, zpPrefabLoadUtil.kPathTutorial + kNameTutorialPAINT).GetComponent<ZpTutorial_PAINT>();
			return true;
		}
		
		return false;
	}
	
    /// <summary>
    /// 커리어 모드 튜토리얼 시작하는 함수.
    /// </summary>
	public bool StartTutorial_CAREERMODE( bool _bForced = false )
	{
        // Blocked while any of the five main-menu tutorials is alive, career mode included, so it
        // never runs beside another one.
        if (IsProgressingTutorialInMainMenu() == false )
        {
            if (ZpGlobals.PlayerM.IsAblePlayTutorial(KMTutorialType.CAREER_MODE_TUTORIAL) || _bForced)
            {

                UnityEngine.Debug.Log(string.Format("StartTutorial_CAREERMODE"));

                if (_bForced == true)
                {
                    ZpGlobals.SceneM.m_UseTutorial = ZpSceneManager.RMSwitch.FORCE;
                }

                if (m_tutorialCareerMode != null)
                {
                    Destroy(m_tutorialCareerMode.gameObject);
                }

                AttachSoundController();

                m_tutorialCareerMode = zpPrefabLoadUtil.PrefabLoad(gameObject, zpPrefabLoadUtil.kPathTutorial + kNameTutorialCareerMode).GetComponent<ZpTutorial_CAREERMODE>();

                return true;
            }
        }
		
		return false;
	}	
	
    
	public void StartTutorial_INGAME(SolleNixMode gameMode, bool _bForce = false)
	{
        // Gated by the saved COMPLETE_INGAME flag instead of a player check; forcing here leaves
        // the scene manager's switch unchanged.
        if (!IsCompleteFlag(COMPLETE_INGAME_) || _bForce)
        {
            UnityEngine.Debug.Log("StartTutorial_INGAME");

            if (m_inGame != null)
            {
                Destroy(m_inGame.gameObject);
            }

            AttachSoundController();

            m_inGame = zpPrefabLoadUtil.PrefabLoad(gameObject, zpPrefabLoadUtil.kPathTutorial + kNameTutorialInGame).GetComponent<ZpTutorial_INGAME>();
            // Initialize gets the game mode and force flag only if the loaded prefab carries the
            // component.
            if (m_inGame)
            {
                m_inGame.Initialize(gameMode, _bForce);
            }
        }
	}

    private void AttachSoundController()
    {
        // Adds the controller only once; the new component's Awake fills s_Sound, which later
        // calls then find set.
        if( s_Sound == null )
        {
            m_SoundControllerRoot.AddComponent< ZpTutorialSoundController >();
        }
    }

	/// <summary>
	/// 순차적인 진행 튜토리얼에서. 흰색효과가 강조되어야 할게임오브젝트를 보내는 함수
	/// </summary>
	/// <param name="_arrayHighLightUI">Array high light UI.</param>
	public void SendInorderProgressTutorialHighLightUIlist( params GameObject[] _arrayHighLightUI )
	{
		// Null or empty input sends nothing; the array is wrapped as one object so listeners
		// receive it as a single parameter.
		if( _arrayHighLightUI != null && _arrayHighLightUI.Length > 0  )
		{
			ZpEventListener.Broadcast( E_TutorialEvent.INORDER_PROGRESS_TUTORIAL_HIGHLIGHT_UILIST.ToString(), new ZpParameter( new object[] { _arrayHighLightUI } )  );
		}
	}
	#endregion

	// 매뉴얼 플래그는 스킵 파일에 포함되어 있음
	public bool IsClearManual(string _strManualName)
	{
		// FORCE replays every manual and SKIP treats all as cleared; only otherwise are the saved
		// flags read.
		if( ZpGlobals.SceneM.m_UseTutorial == ZpSceneManager.RMSwitch.FORCE )
		{
			return false;
		}
		if( ZpGlobals.SceneM.m_UseTutorial == ZpSceneManager.RMSwitch.SKIP )
		{
			return true;
		}
        // Both the user stamp and the flag must match; e.g. MANUAL_GARAGE is stored under
        // "_MANUAL_GARAGE_" with value 1.
        return (ZpPlayerPrefs.IsSameSaveUserUID(TUTORAIL_MANUAL_KEY) &&  ZpPlayerPrefs.GetInt("_" + _strManualName + "_", 0) == CONST_CLEAR_FLAG);
	}

	// 매뉴얼 플래그는 스킵 파일에 포함되어 있음
	public void ClearManual(string _strManualName)
	{
        // Stamping the current user first lets IsClearManual accept the flag for this user.
        ZpPlayerPrefs.SetUserUIDWithKey(TUTORAIL_MANUAL_KEY);
       
        ZpPlayerPrefs.SetInt("_" + _strManualName + "_", CONST_CLEAR_FLAG );
	}

	#region Manual
	public void StartTutorial_Manual(eTutorial_ManualType _eManualType, bool _bForced = false)
	{
		// Only one manual at a time, and a manual switch of SKIP suppresses all of them.
		if( ZpGlobals.TutorialSystem.IsProgressingTutorialManual() || ZpGlobals.SceneM.m_UseTutorialManual == ZpSceneManager.RMSwitch.SKIP )
		{
			return;
		}

		string manualName = _eManualType.ToString();

		// Shown when forced, when the manual switch is FORCE, or when not yet cleared; this method
		// never marks a manual cleared.
		if( _bForced || ZpGlobals.SceneM.m_UseTutorialManual == ZpSceneManager.RMSwitch.FORCE || !IsClearManual(manualName) )
		{
			if (m_manual != null)
			{
				Destroy(m_manual.gameObject);
			}

            // A manual loads, then waits while SetEnableStartManual holds it back (the time
            // attack's records being shown, ZpWaitingRoom.SetTimeAttackTrackID).

			StopCoroutine("CoroutineShowManual");
			// Both calls use the name, so StopCoroutine finds an earlier run and only one loader
			// waits at a time.
			StartCoroutine("CoroutineShowManual", _eManualType);
		}
	}

    IEnumerator CoroutineShowManual(eTutorial_ManualType _eManualType)
    {
        string strPrefabName = string.Empty;
        switch (_eManualType)
        {
            case eTutorial_ManualType.MANUAL_LOBBY:
                strPrefabName = kNameTutorial_Manual_LOBBY;
                break;
            case eTutorial_ManualType.MANUAL_LOBBY_MAGICBOX:
                strPrefabName = kNameTutorial_Manual_MAGICBOX;
                break;
            case eTutorial_ManualType.MANUAL_LOBBY_RANKING:
                strPrefabName = kNameTutorial_Manual_RANKING;
                break;
            case eTutorial_ManualType.MANUAL_LOBBY_ACHIEVEMENT:
                strPrefabName = kNameTutorial_Manual_ACHIEVEMENT;
                break;
            case eTutorial_ManualType.MANUAL_LOBBY_DAILYMISSION:
                strPrefabName = kNameTutorial_Manual_DAILYMISSION;
                break;
            case eTutorial_ManualType.MANUAL_GARAGE:
                strPrefabName = kNameTutorial_Manual_GARAGE;
                break;
            case eTutorial_ManualType.MANUAL_DISASSEMBLE:
                strPrefabName = kNameTutorial_Manual_DISASSEMBLE;
                break;
            case eTutorial_ManualType.MANUAL_WAITINGROOM_ITEM:
                strPrefabName = kNameTutorial_Manual_WAITINGROOM_ITEM;
                break;
            case eTutorial_ManualType.MANUAL_WAITINGROOM_SPEED:
                strPrefabName = kNameTutorial_Manual_WAITINGROOM_SPEED;
                break;
            case eTutorial_ManualType.MANUAL_WAITINGROOM_TIMEATTACK:
                strPrefabName = kNameTutorial_Manual_WAITINGROOM_TIMEATTACK;
                break;
            case eTutorial_ManualType.MANUAL_PREMIUM_STORE:
                strPrefabName = kNameTutorial_Manual_MANUAL_PREMIUM_STORE;
                break;
        }

        GameObject manual = zpPrefabLoadUtil.PrefabLoad(gameObject, zpPrefabLoadUtil.kPathTutorial + strPrefabName);
        if (manual != null)
        {
            // Assigned before the wait, so IsProgressingTutorialManual already blocks other
            // manuals while this one is held back.
            m_manual = manual.GetComponent<ZpTutorial_MANUAL>();
            if (m_manual != null)
            {
                while (!m_bEnableStartManual)
                {
                    yield return null;
                }

                Debug.Log("StartTutorial_Manual - " + _eManualType);

                AttachSoundController();

                m_manual.ShowManual(_eManualType);
            }
            else
            {
                Debug.LogError("Failed StartTutorial_Manual - " + _eManualType);

                // A prefab without the manual component is removed, and m_manual stays null so
                // other manuals can start.
                Destroy(manual);
            }
        }
        else
        {
            Debug.LogError("Failed StartTutorial_Manual - " + _eManualType);
        }
    }

    public void HideManual()
    {
        if(m_manual != null)
        {
            // Does nothing when no manual is loaded.
            m_manual.HideManual();
        }
    }

    public void SendManualHighLightUIlist(params GameObject[] _arrayHighLightUI)
    {
        if (_arrayHighLightUI != null && _arrayHighLightUI.Length > 0)
        {
            // Same wrapping as the in-order highlight list, sent on the manual highlight event.
            ZpEventListener.Broadcast(E_TutorialEvent.MANUAL_HIGHLIGHT_UILIST.ToString(), new ZpParameter(new object[] { _arrayHighLightUI }));
        }
    }
    #endregion

    #region Callback
    void TUTORIAL_INGAME_ALL_COMPLETE()
	{

        ZpLog.Normal(ZpLog.E_Category.sjYoon , "Complete InGame Tutorial");

		// Value 1 is what IsCompleteFlag checks, so later StartTutorial_INGAME calls are skipped
		// unless forced or the switch is FORCE.
		SetCompleteFlag( COMPLETE_INGAME_, 1 );
        if (m_inGame != null)
        {
            Destroy(m_inGame.gameObject);
        }
	}

	void OnClose_MainMenuTutorialSystem()
	{
		Destroy( gameObject );

		// Cleared so later callers no longer reach the destroyed coordinator through the global.
		ZpGlobals.TutorialSystem = null;
	}
    #endregion

    #region CompleteFlag
	bool IsCompleteFlag( string key )
	{
		// SKIP counts every flag as complete, FORCE counts none.
		if(ZpGlobals.SceneM.m_UseTutorial == ZpSceneManager.RMSwitch.SKIP)
		{
			return true;
		}
		else if(ZpGlobals.SceneM.m_UseTutorial == ZpSceneManager.RMSwitch.FORCE)
		{
			return false;
		}
		else
		{
			// Read straight from Unity's PlayerPrefs with no user stamp, unlike the manual flags.
			return (PlayerPrefs.GetInt(key, 0) == 1) ? true : false;
		}
	}

	void SetCompleteFlag( string key, int value )
	{
        PlayerPrefs.SetInt(key, value);
	}

	#endregion
}

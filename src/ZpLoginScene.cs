/*
 * Runs the title and login screen as a chain of states: intro animation, platform sign-in, asset
 * patching, client version check, Kakao profile and friends, terms agreement, certification,
 * platform and game-server login, a nickname check, and finally the wait for a title tap before
 * the main scene loads. Most XxxState coroutines set up the UI panels and start a request. They
 * then wait until a callback or a network event handler changes State with SetState, and only then
 * call NextState. Awake registers the handlers by event name and OnDestroy removes them. After
 * game-server login, the network results form their own chain of requests, which ends when
 * NET_MISSION_UPDATE switches to END. The login identity lives in the shared ZpConst and
 * ZpGlobals.PlayerM values that later requests read, and Update animates the progress bar toward
 * whatever target the current stage sets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Linq;
using UnityEngine;
using NorlaNix;
using AldaRo;

/// <summary>
/// State, SetState, NextState, StopState and m_State used below come from the ZpFSMCoroutine base.
/// A coroutine that loops on State only ends after some callback has called SetState, so every
/// waiting state depends on its matching handler being registered.
/// </summary>
public class ZpLoginScene : ZpFSMCoroutine<ZpLoginScene.LoginSceneState>
{
    /// <summary>
    /// Rate, in slider units per second, at which Update moves the progress bar toward
    /// m_targetProgress. At 2.5 an empty bar fills in 0.4 s; PatchState drops it to 1.0 when
    /// patching ends, so the later login stages move at one whole bar per second.
    /// </summary>
    private float m_barSpeed = 2.5f;

    //
    //	ConstParam
    //
    private const Int32 ConstUserNumberPerSend = 50;

    /// <summary>
    /// Declaration order does not drive the flow; each transition is chosen by a SetState call. For
    /// example, a failed profile request goes to Agreement, Agreement leads to SocialLogin, and a
    /// successful Kakao connection returns to SocialProfile.
    /// </summary>
    public enum LoginSceneState
    {
        SelectServerIP = 0,
        Boong,
        PlatformInit,
        AssetInit,
        Patch,
        VersionCheck,
        SocialInit,
        SocialAuth,
        SocialProfile,
        Agreement,
        SocialLogin,
        SocialFriends,
        CertificationToken,
        CertificationCheck,
        PlatformLogin,
        GameLogin,
        WaitTitle,
        CheckNickname,
        NoneNetworkMode,
        END
    }

    //
    //	Instance Variables
    //

    private float m_deltaTime;

    /// <summary>
    /// Value from 0 to 1 that the bar heads toward. Login stages set it in steps: 0.2 for profile,
    /// 0.4 for friends, 0.6 for platform login, 0.8 for game login and 1.0 for game login success.
    /// PatchState feeds it the smoothed download progress instead.
    /// </summary>
    private float m_targetProgress;

    public Agreement m_Agreement;

    public UICheckbox m_AgreementLeft;

    public UICheckbox m_AgreementRight;

    public UIButton m_AgreementButton;

    public GameObject m_Intro;

    public GameObject m_Login;

    public GameObject m_GuestLogin;

    public GameObject m_Progress;

    /// <summary>
    /// Title prompt shown in WaitTitleState; its collider is switched off by PressButton_Title, and
    /// that is the signal WaitTitleState waits for.
    /// </summary>
    public GameObject m_Press;

    public UISlider m_ProgressSlider;

    public GameObject m_ProgressCar;

    public UILabel m_ProgressLabel;

    public UILabel m_BottomLabel;

    public UILabel m_VersionLabel;

    public UILabel m_IsQALabel;

    public UISprite spr_Login_Button;

    public Animation m_BoongAnim;

    /// <summary>
    /// Optional server address box. When address changing is on, BoongState waits until this object
    /// is destroyed.
    /// </summary>
    public UIInput m_ipAddress;

    public UILabel m_lblPatch;

    /// <summary>
    /// Local x positions of the progress car for an empty and a full bar; Update places the car
    /// between them from the slider value.
    /// </summary>
    public float m_MinCar;

    public float m_MaxCar;

    /// <summary>
    /// Set by EVENT_PATCH_CONFIG_SUCCESS; PatchState does not start the patch until it is true.
    /// </summary>
    private bool m_PatchConfigComplete;

    /// <summary>
    /// Number of agreement page loads counted by NET_WEBVIEW_COMPLETE. AgreementState resets it
    /// each time it opens the web view, and the loading spinner is hidden from the first match on.
    /// </summary>
    private int m_WebViewLoadidCount;

    /// <summary>
    /// App friend digests still waiting to be sent; built on the first
    /// NET_LOGIN_USER_SOCIAL_INFO_RESULT and consumed from the front.
    /// </summary>
    private List<KMSocialFriendDigest> friendsList;

    /// <summary>
    /// The batch taken from friendsList for the request currently being sent.
    /// </summary>
    private List<KMSocialFriendDigest> friendsList_temp;

    //
    //	Event Functions
    //
    private static bool m_FirstOneLoginEvent = true;

    private bool m_LoginTest = true;

    /// <summary>
    /// Registers this component for every event it handles before any state runs, hides all login
    /// panels, and prepares the optional server address box. Each registered name matches a handler
    /// method name in this class.
    /// </summary>
    private void Awake()
    {
        ZpLog.Normal(ZpLog.E_Category.None, "Awake ZpLoginScene");

        // network event
        if (ZpGlobals.UsingNetwork == true)
        {
            // The patch, network-result, restore and season names are registered only when
            // ZpGlobals.UsingNetwork is true. The version, market and restore-dialog names below
            // are registered in every mode.
            ZpEventListener.AddListener("EVENT_PATCH_CONFIG_SUCCESS", this);

            ZpEventListener.AddListener(NETEVENT.NET_LOGIN_VERSION_RESULT.ToString(), this);
            ZpEventListener.AddListener(NETEVENT.NET_LOGIN_CERTIFICATION_TOKEN_RESULT.ToString(), this);
            ZpEventListener.AddListener(NETEVENT.NET_LOGIN_CERTIFICATION_RESULT.ToString(), this);
            ZpEventListener.AddListener(NETEVENT.NET_LOGIN_PLATFORM_RESULT.ToString(), this);
            ZpEventListener.AddListener(NETEVENT.NET_ACCOUNT_RESTORE.ToString(), this);
            ZpEventListener.AddListener(NETEVENT.NET_ACCOUNT_RESTORE_RESULT.ToString(), this);
            ZpEventListener.AddListener(NETEVENT.NET_LOGIN_GAMESERVER_RESULT.ToString(), this);
            ZpEventListener.AddListener(NETEVENT.NET_LOGIN_USER_INVENTORY_RESULT.ToString(), this);
            ZpEventListener.AddListener(NETEVENT.NET_LOGIN_USER_INFO_RESULT.ToString(), this);
            ZpEventListener.AddListener(NETEVENT.NET_LOGIN_USER_SOCIAL_INFO_RESULT.ToString(), this);
            ZpEventListener.AddListener(NETEVENT.NET_LOGIN_USER_SOCIAL_APPFRIENDS_INFO_RESULT.ToString(), this);
            ZpEventListener.AddListener(NETEVENT.NET_ACHIEVEMENT_UPDATE.ToString(), this);
            ZpEventListener.AddListener(NETEVENT.NET_MISSION_UPDATE.ToString(), this);
            ZpEventListener.AddListener("InitChannelResult", this);
            ZpEventListener.AddListener("ChannelLoginResult", this);
            ZpEventListener.AddListener("GuestLogin", this);
            ZpEventListener.AddListener("PatchString", this);
            ZpEventListener.AddListener(NETEVENT.NET_LOGIN_REQUEST_INFO_RESULT.ToString(), this);
            ZpEventListener.AddListener(NETEVENT.NET_LOGIN_EVENT_CHECK.ToString(), this);
            ZpEventListener.AddListener(NETEVENT.NET_LOGIN_DATALOAD_FINISH_RESULT.ToString(), this);
            ZpEventListener.AddListener(NETEVENT.NET_LOGIN_FIRSTONE_CHECK_EVENT_RESULT.ToString(), this);
            ZpEventListener.AddListener(NETEVENT.NET_LOGIN_ENTER_GAMESERVER_RESULT.ToString(), this);
            ZpEventListener.AddListener(NETEVENT.NET_WEBVIEW_COMPLETE.ToString(), this);
            ZpEventListener.AddListener("Season1UserPopup", this);
            ZpEventListener.AddListener("ConfimMoveAcountToSeason2", this);
            ZpEventListener.AddListener("NotMoveAcountToSeason2", this);
        }

        ZpEventListener.AddListener("MSG_ONVERSION_NEXT_STATE", this);
        ZpEventListener.AddListener("MSG_ONVERSION_GOTO_MARKET", this);
        ZpEventListener.AddListener("RestoreConfirm", this);
        ZpEventListener.AddListener("RestoreDenied", this);
        ZpEventListener.AddListener("RestoreResult", this);

        NGUITools.SetActive(m_BottomLabel.gameObject, false);
        NGUITools.SetActive(m_Agreement.gameObject, false);
        NGUITools.SetActive(m_Press, false);
        NGUITools.SetActive(m_Login, false);
        NGUITools.SetActive(m_GuestLogin, false);
        NGUITools.SetActive(m_Progress, false);
        SetLoginButtonImage();

        m_targetProgress = 0.0f;

        // The address box is kept only when m_isChange_ipAddress is on, and is then prefilled with
        // the current login address, or left empty if no login connection info exists. Otherwise
        // it is destroyed at once.
        if (m_ipAddress != null)
        {
            if (ZpGlobals.SceneM.m_isChange_ipAddress == true)
            {
                m_ipAddress.gameObject.SetActive(true);
                if (ZpGlobals.Network.m_ConnectionInfo_Login != null)
                    m_ipAddress.defaultText = ZpGlobals.Network.m_ConnectionInfo_Login.m_Address;
                else
                    m_ipAddress.defaultText = string.Empty;
            }
            else
                Destroy(m_ipAddress.gameObject);
        }

        // Gives the asset manager a callback that writes its text into m_lblPatch.
        ZpGlobals.AssetM.SetPatchString = PatchString;
    }

    /// <summary>
    /// Picks the login button sprite by country. The sprite name is "Btn_Touch_" followed by the
    /// enum name of m_Country, so a country member named XX needs a sprite named Btn_Touch_XX in
    /// the atlas. MakePixelPerfect then resizes the widget to that sprite's native size.
    /// </summary>
    private void SetLoginButtonImage()
    {
        string str = "Btn_Touch_";
        str += ZpGlobals.SceneM.m_Country.ToString();

        spr_Login_Button.spriteName = str;
        spr_Login_Button.MakePixelPerfect();
    }

    private void OnDestroy()
    {
        // Undoes the Awake registrations for this component when it is destroyed.
        ZpEventListener.RemoveListener(this);
    }

    // Use this for initialization
    private void Start()
    {
        // FORCE and DEFAULT both turn certification and the Nmsgmid flag on; only SKIP turns them
        // off. CertificationTokenState and CertificationCheckState read isCertificationEnable.
        switch (ZpGlobals.SceneM.m_UseCertification)
        {
            case ZpSceneManager.RMSwitch.FORCE:
                {
                    ZpGlobals.PlayerM.isCertificationEnable = true;
                    ZpGlobals.PlayerM.isNmsgmidEnable = true;
                }
                break;
            case ZpSceneManager.RMSwitch.SKIP:
                {
                    ZpGlobals.PlayerM.isCertificationEnable = false;
                    ZpGlobals.PlayerM.isNmsgmidEnable = false;
                }
                break;
            case ZpSceneManager.RMSwitch.DEFAULT:
                {
                    ZpGlobals.PlayerM.isCertificationEnable = true;
                    ZpGlobals.PlayerM.isNmsgmidEnable = true;
                }
                break;
        }

        NGUITools.SetActiveSelf(m_IsQALabel.gameObject, false);
        NGUITools.SetActiveSelf(m_VersionLabel.gameObject, false);

        // Makes every child of the title prompt blink: alpha runs from 1 down to 0 over one second
        // and back again, repeating, until ENDState disables these tweens.
        foreach (Transform child in m_Press.transform)
        {
            TweenAlpha tween = TweenAlpha.Begin(child.gameObject, 2.0f, 0.0f);
            tween.from = 1.0f;
            tween.style = UITweener.Style.PingPong;
            tween.duration = 1.0f;
        }

        // Entry into the state chain; the flow begins with the intro.
        SetState(LoginSceneState.Boong);
        NextState();

        ZpGlobals.isAccessFirst = true;

        if (ZpGlobals.GlobalGUIIsNull() == false)
            ZpGlobals.GlobalGUI.FadeIn(0.4f);
    }

    //
    //	Coroutine
    //
    private IEnumerator BoongState()
    {
        Debug.Log("BoongState");
        ZpLog.Normal(ZpLog.E_Category.None, "BoongState");

        // Intro state: every panel is hidden while the intro animation plays.
        NGUITools.SetActive(m_BottomLabel.gameObject, false);
        NGUITools.SetActive(m_Agreement.gameObject, false);
        NGUITools.SetActive(m_Intro, false);
        NGUITools.SetActive(m_Press, false);
        NGUITools.SetActive(m_Login, false);
        NGUITools.SetActive(m_GuestLogin, false);
        NGUITools.SetActive(m_Progress, false);

        if (m_BoongAnim)
        {
            m_BoongAnim.Play();
        }
        // Sound cues are timed against the animation. Clip 0 plays at 1.2 s, clip 1 at 3.7 s and
        // clip 2 at 4.2 s after entry, and the state does not move on before those 4.2 s pass. A
        // ZpPlaySound component is expected on this object.
        ZpPlaySound effectSound = gameObject.GetComponent<ZpPlaySound>();

        yield return new WaitForSeconds(1.2f);
        effectSound.PlayAddSoundByIndex(0);
        yield return new WaitForSeconds(2.5f);
        effectSound.PlayAddSoundByIndex(1);
        yield return new WaitForSeconds(0.5f);
        effectSound.PlayAddSoundByIndex(2, true);

        // When the server address can be changed, the flow pauses until OnSubmit_ipadress destroys
        // the input box. Unity's overloaded == then reports the destroyed component as null, which
        // ends the loop.
        if (ZpGlobals.SceneM.m_isChange_ipAddress == true)
        {
            while (m_ipAddress != null)
                yield return null;
        }
        SetState(LoginSceneState.PlatformInit);
        NextState();
    }

    private IEnumerator PlatformInitState()
    {
        Debug.Log("PlatformInitState");
        ZpLog.Normal(ZpLog.E_Category.None, "PlatformInitState");

        NGUITools.SetActive(m_BottomLabel.gameObject, false);
        NGUITools.SetActive(m_Agreement.gameObject, false);
        NGUITools.SetActive(m_Intro, false);
        NGUITools.SetActive(m_Press, false);
        NGUITools.SetActive(m_Login, false);
        NGUITools.SetActive(m_GuestLogin, false);
        NGUITools.SetActive(m_Progress, false);

        // The shared version label is shown from here until PressButton_Title hides it.
        if (ZpGlobals.GlobalGUI.m_LabelVersion != null)
            ZpGlobals.GlobalGUI.m_LabelVersion.gameObject.SetActive(true);

        // The sign-in result arrives in OnSignIn, which moves State to AssetInit on success. On
        // failure the state stays PlatformInit, so this loop keeps waiting while the error dialog
        // offers a return to the title.
        NMSession.GetInstance().SignIn(OnSignIn);

        while (State == LoginSceneState.PlatformInit)
            yield return null;

        NextState();
    }

    private IEnumerator AssetInitState()
    {
        Debug.Log("AssetInitState");
        ZpLog.Normal(ZpLog.E_Category.None, "AssetInitState");

        NGUITools.SetActive(m_BottomLabel.gameObject, false);
        NGUITools.SetActive(m_Agreement.gameObject, false);
        NGUITools.SetActive(m_Intro, false);
        NGUITools.SetActive(m_Press, false);
        NGUITools.SetActive(m_Login, false);
        NGUITools.SetActive(m_GuestLogin, false);
        NGUITools.SetActive(m_Progress, false);

        // There are three outcomes. Patch builds go to Patch. Builds with an asset manager and
        // network but no patch mode turn every feature flag on, point at the QA server and go
        // straight to VersionCheck. Runs without network use go to NoneNetworkMode.
        if (ZpGlobals.AssetM && ZpGlobals.Network)
        {
            ZpGlobals.AssetM.Initialize();
            if (ZpGlobals.AssetM.m_IsPatchMode)
            {
                Debug.Log("BoongState::PatchMode");
                // 패치를 진행해야한다.
                SetState(LoginSceneState.Patch);
            }
            else
            {
                Debug.Log("BoongState::DevMode");
                ZpGlobals.PlayerM.isKakaoLinkEnable = true;
                ZpGlobals.PlayerM.IsFriend_invite_KakaoLink = true;
                ZpGlobals.PlayerM.isInviteEnable = true;
                ZpGlobals.PlayerM.isInviteInfoEnable = true;
                ZpGlobals.PlayerM.isCouponEnable = true;
                ZpGlobals.PlayerM.isPresentEnable = true;
                ZpGlobals.PlayerM.isEnergyEnable = true;
                ZpGlobals.PlayerM.isFirstBuyEnable = true;
                ZpGlobals.PlayerM.isFavorInviteKakaoEnable = true;
                ZpGlobals.PlayerM.isFriendTapFriendKakao = true;
                ZpGlobals.PlayerM.isFriendTapInviteKakao = true;
                ZpGlobals.PlayerM.FriendTapFrist = 0;
                ZpGlobals.PlayerM.isFriendshipStarEnable = true;
                ZpGlobals.PlayerM.isPopupMain = true;
                ZpGlobals.PlayerM.isPopupEvent = true;
                ZpGlobals.PlayerM.isEventNextNotice = true;
                ZpGlobals.AssetM.m_Server = ZpAssetManager.SERVER.QA;
                // The item database instance is read here, as in PatchState, before
                // VersionCheckState waits on its IsEndLoad flag.
                ZpItemDB itemDB = ZpItemDB.Instance;
                // 완전 개발모드
                SetState(LoginSceneState.VersionCheck);
            }
        }
        else if(ZpGlobals.UsingNetwork == false)
        {
            Debug.Log("BoongState::NoneNetworkMode");
            // 네트워크가 없다.
            SetState(LoginSceneState.NoneNetworkMode);
        }

        NextState();
        yield return null;
    }

    private IEnumerator NoneNetworkModeState()
    {
        Debug.Log("NoneNetworkModeState");
        // The text and URL tables are read as the network path reads them (VersionCheckState).
        ZpGlobalText.Instance.Initialize();
        ZpGlobalURL.Instance.Initialize();
        // Fills the player with fixed offline values so the title and main scene can run without a
        // server: the RIO avatar, 100000 gold, 1000 stars, 120 magic points, 5 energy, and a
        // flower charge time of now.
        ZpPlayerManager pm = ZpGlobals.PlayerM;

        ZpInventory inven = ZpGlobals.s_ScriptInventoryM;
        inven.setSelectOriginalAvatarType = BMAvatarClass.RIO;
        inven.setCurrentAvatarType = BMAvatarClass.RIO;
        pm.Level = 1;
        pm.Exp = 10;
        // Level starts at 1 and is recomputed from the 10 exp only when the level table is loaded.
        if (ZpGlobals.s_ScriptCSVDataPool.IfLevelExpInfo != null)
            pm.Level = ZpGlobals.s_ScriptCSVDataPool.IfLevelExpInfo.CalculateLevel(pm.Exp);
        pm.GameMoneyGold = 100000;
        pm.CashStar = 1000;
        pm.MagicPoint = 120;
        pm.PlayCount = 10;
        pm.rioLevel = 1;
        pm.vanillaLevel = 1;
        pm.totoLevel = 1;
        pm.Energy = 5;
        pm.FlowerChargeTime = ZpRealTime.NowRealTime();
        pm.IsFirstBuy = false;

        // Offline mode skips every login stage. CheckNicknameState sees UsingNetwork false and
        // goes on to WaitTitle without showing a nickname dialog.
        SetState(LoginSceneState.CheckNickname);
        NextState();
        yield return null;
    }

    private IEnumerator PatchState()
    {
        Debug.Log("PatchState");
        // Bar speed during patching; it is set to 1.0 when patching ends.
        m_barSpeed = 2.5f;

            
        yield return null;
        // The patch configuration is downloaded first. EVENT_PATCH_CONFIG_SUCCESS sets
        // m_PatchConfigComplete, which releases the wait below.
        if (ZpGlobals.AssetM.m_IsPatchMode == true)
        {
            ZpGlobals.AssetM.DownloadPatchConfig();
        }


        while (!m_PatchConfigComplete)
            yield return null;

        // The slider restarts from empty before StartPatch, so the bar reflects only this
        // download.
        m_ProgressSlider.sliderValue = 0.0f;
        ZpGlobals.AssetM.StartPatch();

        NGUITools.SetActive(m_BottomLabel.gameObject, true);
        NGUITools.SetActive(m_Agreement.gameObject, false);
        NGUITools.SetActive(m_Press, false);
        NGUITools.SetActive(m_Login, false);
        NGUITools.SetActive(m_GuestLogin, false);
        NGUITools.SetActive(m_Progress, true);

        float AProgressPREV = 0.0f;
        // Polls the asset manager once per frame until it reports the patch complete; the loop
        // also ends if the scene manager is gone.
        while (ZpGlobals.SceneManagerIsNull() == false)
        {
            // m_ProgressPercent runs from 0 to 100, so 45 gives 0.45 after clamping. If the real
            // value falls below the previous smoothed value, the smoothed value resets to 0
            // instead of easing down.
            float AProgress = ZpGlobals.AssetM.m_ProgressPercent / 100.0f;
            AProgress = Mathf.Clamp(AProgress, 0.0f, 1.0f);

            if (AProgressPREV > AProgress)
                AProgressPREV = 0.0f;
            else
                AProgressPREV = Mathf.Lerp(AProgressPREV, AProgress, Time.deltaTime * 10.0f);

            m_targetProgress = AProgressPREV;

            m_BottomLabel.text = ZpGlobals.AssetM.m_FileNameCurrent;
            // The label shows the displayed slider value rather than the raw percentage, so text
            // and bar stay in step; a slider value of 0.456 shows "46%".
            m_ProgressLabel.text = (Math.Round(m_ProgressSlider.sliderValue * 100)).ToString() + "%";

            // The intro art is shown while a patch is needed and hidden once the patch is
            // complete.
            if (ZpGlobals.AssetM.m_IsPatchNeed == true)
                NGUITools.SetActive(m_Intro, true);

            if (ZpGlobals.AssetM.m_IsPatchComplete == true)
            {
                NGUITools.SetActive(m_Intro, false);
                break;
            }
            yield return null;
        }

        ZpItemDB itemDB = ZpItemDB.Instance;
        m_barSpeed = 1.0f;
        SetState(LoginSceneState.VersionCheck);
        NextState();
    }

    private IEnumerator VersionCheckState()
    {

        // Waits until the item database finishes loading, then runs the CSV data pool's init
        // function at the current index. The same indexed entry is invoked again from
        // PlatformLoginState, GameLoginState, CheckNicknameState and LoginUserInfoCoroutine.
        while (ZpItemDB.Instance.IsEndLoad == false)
        {
            yield return null;
        }
        ZpGlobals.s_ScriptCSVDataPool.IfInitDataFunctions[ZpGlobals.s_ScriptCSVDataPool.IfInitFuncIndex]();

        ZpLog.Normal(ZpLog.E_Category.None, "VersionCheckState");

        NGUITools.SetActive(m_BottomLabel.gameObject, false);
        NGUITools.SetActive(m_Agreement.gameObject, false);
        NGUITools.SetActive(m_Intro, false);
        NGUITools.SetActive(m_Press, false);
        NGUITools.SetActive(m_Login, false);
        NGUITools.SetActive(m_GuestLogin, false);
        NGUITools.SetActive(m_Progress, false);
        NGUITools.SetActive(m_lblPatch, false);

        m_BottomLabel.text = ZpGlobalText.Instance.GetString("EnterLoginAndGameServer");

        ZpGlobalText.Instance.Initialize();
        ZpGlobalURL.Instance.Initialize();

        // Any earlier TCP connection and UDP traffic are dropped before connecting to the platform
        // server.
        ZpGlobals.Network.DisconnectTCP();

        ZpGlobals.Network.StopUDP();

        // The speed-hack counter in PlayerPrefs counts only when m_CheckSpeedHack is on; otherwise
        // the key is deleted and the count reads as 0. At 2 or more, no version check is sent, and
        // a dialog without a close button quits the application.
        if (ZpGlobals.AssetM.m_CheckSpeedHack == false)
            PlayerPrefs.DeleteKey("__CHECK_SPEED_HACK_COUNT");

        int AHackCount = PlayerPrefs.GetInt("__CHECK_SPEED_HACK_COUNT", 0);

        if (AHackCount < 2)
        {
            // The version request is sent only if the platform connection succeeds. The reply
            // arrives as NET_LOGIN_VERSION_RESULT, which either moves State to SocialInit or shows
            // the market dialog.
            if (ZpGlobals.Network.ConnecToPlatformServer() == true)
            {
                ZpGlobals.Network.SendTCP_ClientVersionCheck();
            }
        }
        else
        {
            ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxWithoutClose, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.Application_Quit, ZpGlobalText.Instance.GetString("HackBlockMessage"), ZpGlobalText.Instance.GetString("Notice"));
        }

        while (State == LoginSceneState.VersionCheck)
            yield return 0;

        NextState();
    }

    //
    //	Event Handler
    //

    /// <summary>
    /// 커뮤니티센터에 로그인(QA버젼) 할때 콜백으로 전달 받는다
    /// </summary>
    /// <param name="result"></param>
    /// <param name="ChannelConnectOptionList"></param>
    private void OnSignIn(NMResult result, List<NMChannelConnectOption> ChannelConnectOptionList)
    {
        Debug.Log("[Callback] OnSignIn : " + result);
        // Success logs the app start and releases PlatformInitState by moving to AssetInit.
        if (result.IsSuccess())
        {
            Debug.Log("SignIn OK.");
            Boong3LogAPI.AppStart(ZpRealTime.NowRealTime(), ZpConst.OS);
            SetState(LoginSceneState.AssetInit);
        }
        else
        {
            Debug.Log("SignIn Failed.");
            // Failure closes other message boxes and shows the result code inside the localized
            // text. The camera depth of 99 draws the dialog above cameras with lower depths.
            ZpGlobals.GlobalGUI.DestroyOtherMessageBox();
            // 로그인에 러에 대한 에러 코드 표시(untact)
            GameObject dialog = ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxWithoutClose, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.ReturnTo_Title,
                                                     string.Format(ZpGlobalText.Instance.GetString("CheckResponsePairEnd"), result.Code), ZpGlobalText.Instance.GetString("Notice"));
            dialog.GetComponentInChildren<Camera>().depth = 99;
        }
    }

    private IEnumerator SocialInitState()
    {
        Debug.Log("SocialInitState");
        ZpLog.Normal(ZpLog.E_Category.None, "SocialInitState");

        NGUITools.SetActive(m_BottomLabel.gameObject, false);
        NGUITools.SetActive(m_Agreement.gameObject, false);
        NGUITools.SetActive(m_Intro, false);
        NGUITools.SetActive(m_Press, false);
        NGUITools.SetActive(m_Login, false);
        NGUITools.SetActive(m_GuestLogin, false);
        NGUITools.SetActive(m_Progress, true);
        NGUITools.SetActive(m_lblPatch, false);

        m_ProgressSlider.sliderValue = 0.0f;
        m_targetProgress = 0.0f;


        m_ProgressLabel.text = ZpGlobalText.Instance.GetString("Login_Checking");

        // Push notifications follow the PUSH setting; the result is only logged and does not hold
        // up the flow.
        NMPush.SetUsePushNotification(Setting.ON == ZpSingleton<ZpSettingManager>.instance.PUSH, (result) =>
        {
            Debug.Log("[Callback] OnSetUsePushNotification : " + result);
            if (result.IsSuccess())
            {
                Debug.Log("SetUsePushNotification OK.");
            }
            else
            {
                Debug.Log("SetUsePushNotification Failed.");
            }
        });

        // State is set to SocialProfile right away, so the wait loop below fails its first check
        // and NextState runs without yielding.
        SetState(LoginSceneState.SocialProfile);

        while (State == LoginSceneState.SocialInit)
            yield return 0;

        NextState();
    }

    private IEnumerator SocialProfileState()
    {
        ZpLog.Normal(ZpLog.E_Category.None, "SocialProfileState");

        NGUITools.SetActive(m_BottomLabel.gameObject, false);
        NGUITools.SetActive(m_Agreement.gameObject, false);
        NGUITools.SetActive(m_Intro, false);
        NGUITools.SetActive(m_Press, false);
        NGUITools.SetActive(m_Login, false);
        NGUITools.SetActive(m_GuestLogin, false);
        NGUITools.SetActive(m_Progress, true);
        NGUITools.SetActive(m_lblPatch, false);

        m_targetProgress = 0.2f;

        m_ProgressLabel.text = ZpGlobalText.Instance.GetString("Login_Profile");
        // The reply goes to OnRequestMyProfile, which picks SocialFriends or Agreement.
        NMKakao.RequestMyProfile(this.OnRequestMyProfile);

        while (State == LoginSceneState.SocialProfile)
            yield return 0;

        NextState();
    }

    private void OnRequestMyProfile(NMResult result, NMKakaoProfile kakaoProfile)
    {
        Debug.Log("[Callback] OnRequestMyProfile : " + result);

        // A successful result still counts as a failure when the session has no game token, which
        // sends the player through the Agreement and Kakao login screens.
        bool bSuccess = result.IsSuccess();
        if (string.IsNullOrEmpty(NMSession.GetInstance().GetGameToken()))
            bSuccess = false;

        if (bSuccess == true)
        {
            Debug.Log("RequestMyProfile OK.");
            Debug.Log("Player ID : " + kakaoProfile.PlayerID);
            Debug.Log("Kakao ID : " + kakaoProfile.KakaoID);
            Debug.Log("Nickname : " + kakaoProfile.Nickname);
            Debug.Log("ProfileImageURL : " + kakaoProfile.ProfileImageURL);
            Debug.Log("hashedUserKey : " + (string.IsNullOrEmpty(kakaoProfile.HashedUserKey) ? "empty" : "set"));
            Debug.Log("MessageBlocked : " + (kakaoProfile.MessageBlocked ? "true" : "false"));
            Debug.Log("SupportedDevice : " + (kakaoProfile.SupportedDevice ? "true" : "false"));

            // The profile is copied into a new social user, into the shared ZpConst identifiers
            // read by PlatformLoginState, and into PlatformManager. ZpConst takes the raw profile
            // values before CheckAndEmptyString runs on the social user's fields.
            ZpPlayerManager.ZpSocialUser socialUser = new ZpPlayerManager.ZpSocialUser();
            socialUser.m_UserInfo.m_UserPlayerID = kakaoProfile.PlayerID;
            socialUser.m_UserInfo.m_UserPlatformID = kakaoProfile.KakaoID;
            socialUser.m_UserInfo.m_NickName = kakaoProfile.Nickname;
            socialUser.m_ProfileInfo.m_ProfileURL = kakaoProfile.ProfileImageURL;

            ZpGlobals.PlayerM.SocialUser = socialUser;

            ZpConst.PLAYER_ID = socialUser.m_UserInfo.m_UserPlayerID;
            ZpConst.SOCIAL_ID = socialUser.m_UserInfo.m_UserPlatformID;
            ZpConst.SOCIAL_TOKEN = kakaoProfile.HashedUserKey;
            Debug.Log("@@@@ PLAYER_ID KaKao : " + ZpConst.PLAYER_ID);

            ZpUtility.CheckAndEmptyString(ref socialUser.m_UserInfo.m_UserPlayerID);
            ZpUtility.CheckAndEmptyString(ref socialUser.m_UserInfo.m_UserPlatformID);
            ZpUtility.CheckAndEmptyString(ref socialUser.m_UserInfo.m_NickName);
            ZpUtility.CheckAndEmptyString(ref socialUser.m_ProfileInfo.m_ProfileURL);

            ZpSingleton<PlatformManager>.instance.m_PlatformID = kakaoProfile.KakaoID;
            ZpSingleton<PlatformManager>.instance.SetPlayerID(kakaoProfile.PlayerID);
            ZpSingleton<PlatformManager>.instance.SetKakaoID(kakaoProfile.KakaoID);

            // The Kakao message option is the inverse of MessageBlocked.
            ZpGlobals.PlayerM.isReceiveMessageKaKaoOption = !kakaoProfile.MessageBlocked;

            SetState(LoginSceneState.SocialFriends);
        }
        else
        {
            Debug.Log("RequestMyProfile Failed.");
            SetState(LoginSceneState.Agreement);
        }
    }

    /// <summary>
    /// 카카오에 로그인 했을때, 콜백으로 리턴된다
    /// </summary>
    /// <param name="result"></param>
    /// <param name="ChannelConnectOptionList"></param>
    private void OnConnectToChannel(NMResult result, List<NMChannelConnectOption> ChannelConnectOptionList)
    {
        Debug.Log("[Callback] OnConnectToChannel : " + result);
        // Same outcomes as a profile request: SocialFriends on success, Agreement on failure.
        if (result.IsSuccess())
        {
            Debug.Log("ConnectToChannel OK.");
            SetState(LoginSceneState.SocialFriends);
        }
        else
        {
            Debug.Log("ConnectToChannel Failed.");
            SetState(LoginSceneState.Agreement);
        }
    }

    private IEnumerator AgreementState()
    {
        ZpLog.Normal(ZpLog.E_Category.None, "AgreementState");

        NGUITools.SetActive(m_BottomLabel.gameObject, false);
        NGUITools.SetActive(m_Agreement.gameObject, true);
        NGUITools.SetActive(m_Intro, false);
        NGUITools.SetActive(m_Press, false);
        NGUITools.SetActive(m_Login, false);
        NGUITools.SetActive(m_GuestLogin, false);
        NGUITools.SetActive(m_Progress, false);
        NGUITools.SetActive(m_lblPatch, false);

        // Both boxes start unchecked each time the state is entered, and the agreement button
        // stays disabled. The flow continues only once both boxes are checked, or when
        // PressButton_Agreement is used.
        m_AgreementLeft.isChecked = false;
        m_AgreementRight.isChecked = false;
        m_AgreementButton.isEnabled = false;

        bool bWarringMessage = false;

        m_targetProgress = 0.0f;

        m_ProgressLabel.text = "Agreement";

        Agreement agreement = gameObject.GetComponentInChildren<Agreement>();
        // The counter is cleared before the web view is created, so NET_WEBVIEW_COMPLETE can hide
        // the spinner shown below once the first agreement page loads.
        m_WebViewLoadidCount = 0;
        agreement.CreateWebView();

        ZpSingleton<PlatformManager>.instance.ShowProgress(ZpConst.SCREEN_WIDTH / 2.0f, ZpConst.SCREEN_HEIGHT / 2.0f);

        while (State == LoginSceneState.Agreement)
        {
            // With both boxes checked the state moves to SocialLogin. The loop ends at its next
            // check, and the web view is destroyed before NextState.
            if (m_AgreementLeft.isChecked == true && m_AgreementRight.isChecked == true)
            {
                ZpSingleton<PlatformManager>.instance.HideProgress();
                SetState(LoginSceneState.SocialLogin);
            }

            // Checking the right box shows a dated toast once. The flag re-arms only after the box
            // is unchecked, so checking it again shows the toast again. The text's placeholders
            // receive the current year, month and day, in that order.
            if (m_AgreementRight.isChecked == true)
            {
                if (bWarringMessage == false)
                {
                    string ADateMessage = ZpGlobalText.Instance.GetString("Agreement_Help_Message");
                    System.DateTime date = ZpRealTime.NowRealTime();
                    ADateMessage = string.Format(ADateMessage, date.Year, date.Month, date.Day);

                    ZpSingleton<PlatformManager>.instance.Toast(ADateMessage);
                    bWarringMessage = true;
                }
            }
            else
            {
                bWarringMessage = false;
            }

            yield return null;
        }
        agreement.DestroyWebView();
        NextState();
    }

    private IEnumerator SocialLoginState()
    {
        ZpLog.Normal(ZpLog.E_Category.None, "SocialLoginState");

        NGUITools.SetActive(m_BottomLabel.gameObject, false);
        NGUITools.SetActive(m_Agreement.gameObject, false);
        NGUITools.SetActive(m_Intro, false);
        NGUITools.SetActive(m_Press, false);
        NGUITools.SetActive(m_Login, true);
        // The guest button shows when m_UseGuest is FORCE, or when it is DEFAULT and the app runs
        // on iPhone or in the Windows or macOS editor. Because && binds tighter than ||, FORCE
        // alone is enough on any platform.
        NGUITools.SetActive(m_GuestLogin, ZpGlobals.SceneM.m_UseGuest == ZpSceneManager.RMSwitch.FORCE || ZpGlobals.SceneM.m_UseGuest == ZpSceneManager.RMSwitch.DEFAULT &&
                (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor));
        NGUITools.SetActive(m_Progress, false);
        NGUITools.SetActive(m_lblPatch, false);

        // The Kakao button is re-enabled on entry, because PressButton_Login disables it while a
        // connection attempt is pending.
        m_Login.GetComponent<UIButton>().isEnabled = true;

        m_ProgressSlider.sliderValue = 0.0f;
        m_targetProgress = 0.0f;
        m_ProgressLabel.text = "Kakao";

        // Left when OnConnectToKAKAO succeeds, which moves to SocialProfile, or when GuestLogin
        // runs, which moves to CertificationToken.
        while (State == LoginSceneState.SocialLogin)
            yield return 0;

        NextState();
    }

    /// <summary>
    /// 로컬유저 정보 리셋
    /// </summary>
    private void ResetPlayerInfo()
    {
        // Clears local player data, but only when a player manager exists; OnRequestFriends and
        // GuestLogin both call it.
        if (ZpGlobals.PlayerManagerIsNull() == false)
        {
            ZpGlobals.PlayerM.PlayerDataReset();
        }
    }

    /// <summary>
    /// 카카오 친구 목록을 요청했을때, 콜백으로 리턴된다
    /// </summary>
    /// <param name="result"></param>
    /// <param name="playedKakaoProfileList"></param>
    /// <param name="unplayedKakaoProfileList"></param>
    private void OnRequestFriends(NMResult result, List<NMKakaoProfile> playedKakaoProfileList, List<NMKakaoProfile> unplayedKakaoProfileList)
    {
        Debug.Log("[Callback] OnRequestFriends : " + result);

        // Player data is reset on every reply, before the success check. The flow then moves to
        // CertificationToken whether or not the friend request succeeded.
        ResetPlayerInfo();

        if (result.IsSuccess())
        {
            Debug.Log("RequestFriends OK.");

            Debug.Log("Played KAKAO Profile List.");
            ZpGlobals.PlayerM.IsSocialFriendsListUpdateEnd = false;
            // Friends who already play go into a fresh AppFriends dictionary keyed by platform ID;
            // Dictionary.Add throws on a duplicate key.
            ZpGlobals.PlayerM.AppFriends = new Dictionary<string, ZpPlayerManager.SocialFriendInfo>();
            foreach (NMKakaoProfile user in playedKakaoProfileList)
            {
                ZpPlayerManager.SocialFriendInfo cFriend = new ZpPlayerManager.SocialFriendInfo();

                cFriend.m_strPlatformID = user.KakaoID;
                cFriend.m_strNickName = user.Nickname;
                cFriend.m_strProfileImgURL = user.ProfileImageURL;
                cFriend.m_bMessageBlock = user.MessageBlocked;

                ZpUtility.CheckAndEmptyString(ref cFriend.m_strPlatformID);
                ZpUtility.CheckAndEmptyString(ref cFriend.m_strNickName);
                ZpUtility.CheckAndEmptyString(ref cFriend.m_strProfileImgURL);

                ZpGlobals.PlayerM.AppFriends.Add(cFriend.m_strPlatformID, cFriend);
            }

            Debug.Log("Unplayed KAKAO Profile List.");
            var ordered = from user in unplayedKakaoProfileList
                          orderby user.Nickname ascending
                          select user;

            ZpGlobals.PlayerM.Friends = new List<ZpPlayerManager.SocialFriendInfo>();
            foreach (NMKakaoProfile user in unplayedKakaoProfileList)
            {
                ZpPlayerManager.SocialFriendInfo cFriend = new ZpPlayerManager.SocialFriendInfo();

                cFriend.m_strPlatformID = user.KakaoID;
                cFriend.m_strNickName = user.Nickname;
                cFriend.m_strProfileImgURL = user.ProfileImageURL;
                cFriend.m_bMessageBlock = user.MessageBlocked;
                cFriend.m_strHashUserKey = user.HashedUserKey;

                ZpUtility.CheckAndEmptyString(ref cFriend.m_strPlatformID);
                ZpUtility.CheckAndEmptyString(ref cFriend.m_strNickName);
                ZpUtility.CheckAndEmptyString(ref cFriend.m_strProfileImgURL);
                ZpUtility.CheckAndEmptyString(ref cFriend.m_strHashUserKey);

                // Unplayed profiles are split by the first character of the platform ID. IDs
                // starting with '-' go to the Friends list. All others, including an empty ID (for
                // which FirstOrDefault gives '\0'), are also added to AppFriends.
                if (cFriend.m_strPlatformID.FirstOrDefault() == '-')
                {
                    ZpGlobals.PlayerM.Friends.Add(cFriend);
                }
                else
                {
                    ZpGlobals.PlayerM.AppFriends.Add(cFriend.m_strPlatformID, cFriend);
                }
            }

        }
        else
        {
            Debug.Log("RequestFriends Failed.");
        }

        SetState(LoginSceneState.CertificationToken);
    }

    private IEnumerator SocialFriendsState()
    {
        ZpLog.Normal(ZpLog.E_Category.None, "SocialFriendsState");

        NGUITools.SetActive(m_BottomLabel.gameObject, false);
        NGUITools.SetActive(m_Agreement.gameObject, false);
        NGUITools.SetActive(m_Intro, false);
        NGUITools.SetActive(m_Press, false);
        NGUITools.SetActive(m_Login, false);
        NGUITools.SetActive(m_GuestLogin, false);
        NGUITools.SetActive(m_Progress, true);
        NGUITools.SetActive(m_lblPatch, false);

        m_targetProgress = 0.4f;
        m_ProgressLabel.text = ZpGlobalText.Instance.GetString("Login_Friends");
        // The reply is handled by OnRequestFriends.
        NMKakao.RequestFriends(this.OnRequestFriends);



        while (State == LoginSceneState.SocialFriends)
            yield return 0;

        NextState();
    }


    //
    //	Coroutine
    //
    private IEnumerator CertificationTokenState()
    {
        NGUITools.SetActive(m_Login, false);
        NGUITools.SetActive(m_GuestLogin, false);

        Debug.Log("CertificationTokenState");

        // Certification runs only when it is enabled and the app is not on iPhone. Otherwise the
        // player is marked certified and the flow goes straight to PlatformLogin, so
        // CertificationCheck is never entered. In the certified path the token reply arrives as
        // NET_LOGIN_CERTIFICATION_TOKEN_RESULT.
        if ((ZpGlobals.PlayerM.isCertificationEnable == true) && (Application.platform != RuntimePlatform.IPhonePlayer))
        {
            if (ZpGlobals.Network)
            {
                ZpGlobals.Network.SendTCP_TokenCertification();
            }
        }
        else
        {
            ZpGlobals.PlayerM.IsCertification = true;
            MSG_ONCERTIFICATION_NEXT_STATE();
        }

        while (State == LoginSceneState.CertificationToken)
            yield return 0;

        NextState();
    }

    private IEnumerator CertificationCheckState()
    {
        Debug.Log("CertificationCheckState");

        // Uses the same condition as CertificationTokenState. On Android the platform's
        // certification string is polled once per frame until it is non-empty.
        if ((ZpGlobals.PlayerM.isCertificationEnable == true) && (Application.platform != RuntimePlatform.IPhonePlayer))
        {
            string certification = string.Empty;
            if (Application.platform == RuntimePlatform.Android)
            {
                while (string.IsNullOrEmpty(certification))
                {
                    certification = ZpSingleton<PlatformManager>.instance.GetCertification();
                    yield return 0;
                }
                Debug.Log("GetCertification:" + (string.IsNullOrEmpty(certification) ? "empty" : "received"));
            }
            if (certification != null)
            {
                // The string is split on '-', and when it has at least two parts only the first is
                // sent; for "abc-xyz" that is "abc". The server's answer arrives as
                // NET_LOGIN_CERTIFICATION_RESULT.
                string[] certifications = certification.Split('-');
                if ((certifications != null) && (certifications.Length > 1) && (ZpGlobals.Network))
                {
                    ZpGlobals.Network.SendTCP_CheckCertification(certifications[0]);
                }
            }
        }
        else
        {
            ZpGlobals.PlayerM.IsCertification = true;
            MSG_ONCERTIFICATION_NEXT_STATE();
        }
        while (State == LoginSceneState.CertificationCheck)
            yield return 0;

        NextState();
    }

    /// <summary>
    /// 값을 Md5 key를 생성한다
    /// </summary>
    private string GetMd5Hash(string input)
    {
        // Hashes the UTF-8 bytes of the input with MD5 and writes each of the 16 digest bytes as
        // two lowercase hex digits, giving a 32-character string; a byte of 10 becomes "0a".
        MD5 md5Hasher = MD5.Create();
        byte[] data = md5Hasher.ComputeHash(Encoding.UTF8.GetBytes(input));

        StringBuilder sBuilder = new StringBuilder();
        for (int i = 0; i < data.Length; i++)
        {
            sBuilder.Append(data[i].ToString("x2"));
        }
        return sBuilder.ToString();
    }

    private IEnumerator PlatformLoginState()
    {
        ZpGlobals.s_ScriptCSVDataPool.IfInitDataFunctions[ZpGlobals.s_ScriptCSVDataPool.IfInitFuncIndex]();
        ZpLog.Normal(ZpLog.E_Category.None, "PlatformLoginState");

        NGUITools.SetActive(m_BottomLabel.gameObject, false);
        NGUITools.SetActive(m_Press, false);
        NGUITools.SetActive(m_GuestLogin, false);
        NGUITools.SetActive(m_Progress, true);
        NGUITools.SetActive(m_lblPatch, false);

        m_targetProgress = 0.6f;

        m_ProgressLabel.text = ZpGlobalText.Instance.GetString("Login_Login");
        ZpGlobals.GlobalGUI.ClearWaitingReceivePacket();

        // Bonus gacha counters, mission data and the achievement list are set back to empty before
        // the login replies arrive.
        ZpGlobals.PlayerM.BonusGachaGagePoint = 0;
        ZpGlobals.PlayerM.BonusGachaPoint1LvCount = 0;
        ZpGlobals.PlayerM.BonusGachaPoint2LvCount = 0;
        ZpGlobals.PlayerM.BonusGachaPoint3LvCount = 0;
        ZpGlobals.PlayerM.MissionInfoArrayData.Clear();
        ZpGlobals.PlayerM.MissionRewardInfoArrayData.Clear();
        ZpAchievementDB.Instance.InitAchievementList();

        if (ZpGlobals.Network)
        {
            // The Kakao-based requests are used on Android and iPhone, or when the scene manager's
            // device setting names one of them. Any other runtime sends a plain platform login
            // with PLAYER_ID as both arguments. Guests send only PLAYER_ID; Kakao accounts send
            // the ACECryptor-encrypted SOCIAL_ID together with PLAYER_ID.
            if (Application.platform == RuntimePlatform.Android ||
             Application.platform == RuntimePlatform.IPhonePlayer ||
             ZpGlobals.SceneM.m_UseDevice == ZpSceneManager.RMDevice.Android ||
             ZpGlobals.SceneM.m_UseDevice == ZpSceneManager.RMDevice.iPhone)
            {
                if (ZpConst.GUEST == true)
                {
                    Debug.Log("SendTCP_LoginKaKaoGuestPlatform : " + ZpConst.PLAYER_ID);
                    ZpGlobals.Network.SendTCP_LoginKaKaoGuestPlatform(ZpConst.PLAYER_ID);
                }
                else
                {
                    Debug.Log("SendTCP_LoginKaKaoPlatform : " + ZpConst.SOCIAL_ID + " : " + ZpConst.PLAYER_ID);
                    ZpGlobals.Network.SendTCP_LoginKaKaoPlatform(ACECryptor.Encrypt(ZpConst.SOCIAL_ID, "YOUR-16-CHAR-KEY"), ZpConst.PLAYER_ID);
                }
            }
            else
            {
                ZpGlobals.Network.SendTCP_LoginPlatform(ZpConst.PLAYER_ID, ZpConst.PLAYER_ID);
            }

            // NET_LOGIN_PLATFORM_RESULT moves to GameLogin on success; a failure changes nothing,
            // and this loop keeps waiting. Without a network object the coroutine ends without
            // calling NextState.
            while (State == LoginSceneState.PlatformLogin)
                yield return 0;

            NextState();
        }

    }

    private IEnumerator GameLoginState()
    {
        ZpGlobals.s_ScriptCSVDataPool.IfInitDataFunctions[ZpGlobals.s_ScriptCSVDataPool.IfInitFuncIndex]();

        ZpLog.Normal(ZpLog.E_Category.None, "GameLoginState");

        NGUITools.SetActive(m_BottomLabel.gameObject, false);
        NGUITools.SetActive(m_Agreement.gameObject, false);
        NGUITools.SetActive(m_Press, false);
        NGUITools.SetActive(m_Login, false);
        NGUITools.SetActive(m_GuestLogin, false);
        NGUITools.SetActive(m_Progress, true);
        NGUITools.SetActive(m_lblPatch, false);

        m_targetProgress = 0.8f;

        m_ProgressLabel.text = ZpGlobalText.Instance.GetString("Login_Authorized");

        // Sends the auth ticket and channel UID from the platform login. This coroutine calls no
        // NextState. Instead, NET_LOGIN_GAMESERVER_RESULT starts a chain of data requests that
        // ends when NET_LOGIN_REQUEST_INFO_RESULT moves to CheckNickname.
        if (ZpGlobals.Network)
        {
            ZpGlobals.Network.SendTCP_LoginGameServer(ZpGlobals.PlayerM.GetAuthTicket(), ZpGlobals.PlayerM.LoginChannelUID);
        }

        while (State == LoginSceneState.GameLogin)
            yield return 0;
    }

    private IEnumerator CheckNicknameState()
    {
        ZpGlobals.s_ScriptCSVDataPool.IfInitDataFunctions[ZpGlobals.s_ScriptCSVDataPool.IfInitFuncIndex]();
        ZpGlobals.s_ScriptCSVDataPool.InitRemainCheck();

        ZpLog.Normal(ZpLog.E_Category.None, "CheckNicknameState");

        NGUITools.SetActive(m_BottomLabel.gameObject, false);
        NGUITools.SetActive(m_Agreement.gameObject, false);
        NGUITools.SetActive(m_Press, false);
        NGUITools.SetActive(m_Login, false);
        NGUITools.SetActive(m_GuestLogin, false);
        NGUITools.SetActive(m_Progress, false);
        NGUITools.SetActive(m_lblPatch, false);

        // Only first logins with network use are asked for a nickname. The dialog's bSetSuccess
        // flag is polled each frame, and nothing else ends the wait.
        if (ZpGlobals.UsingNetwork == true && ZpGlobals.PlayerM.IsFirstLogin == true)
        {
            ZpInputNickName dialog = ZpGlobals.GlobalGUI.CreateDialogInputNickName(false);
            while (dialog.bSetSuccess == false)
            {
                yield return null;
            }
        }
        SetState(LoginSceneState.WaitTitle);
        NextState();
    }

    private IEnumerator WaitTitleState()
    {
        ZpLog.Normal(ZpLog.E_Category.None, "WaitTitleState");
        Boong3LogAPI.LoadingEnd(ZpRealTime.NowRealTime(), ZpConst.OS);


        // With isPopupMain on, the promotion view opens first. When it closes or fails to open,
        // the notice view follows through NM_Notice; a reward reported by the view triggers a
        // reward-post request.
        if (ZpGlobals.PlayerM.isPopupMain)
        {
            NMUiView.ShowPromotionView(1, (viewState) =>
            {
                Debug.Log("[Callback] OnShowPromotionView : " + viewState);

                if (viewState == NMUiViewState.OPENED)
                {
                    Debug.Log("Promotion view is opened.");
                }
                else if (viewState == NMUiViewState.FAILED)
                {
                    Debug.Log("Promotion view is failed.");
                    NM_Notice();
                }
                else if (viewState == NMUiViewState.CLOSED)
                {
                    Debug.Log("Promotion view is closed.");
                    NM_Notice();
                }
                else if (viewState == NMUiViewState.REWARDED)
                {
                    Debug.Log("Rewarded.");
                    ZpGlobals.Network.SendTcp_AddReward_postToSender();
                }
            });
        }

        // One frame passes before the title prompt appears.
        yield return null;

        NGUITools.SetActive(m_BottomLabel.gameObject, false);
        NGUITools.SetActive(m_Agreement.gameObject, false);
        NGUITools.SetActive(m_Press, true);
        NGUITools.SetActive(m_GuestLogin, false);
        NGUITools.SetActive(m_Progress, false);
        NGUITools.SetActive(m_lblPatch, false);

        // Waits for the title tap. PressButton_Title disables the prompt's collider, which ends
        // this loop; a change of State ends it too.
        while (State == LoginSceneState.WaitTitle && m_Press.collider.enabled == true)
        {
            yield return 0;
        }

        // Posts and previous friend high scores are cleared, then the game server is entered. Its
        // reply starts the daily reward, achievement and mission requests, and the mission reply
        // switches to END.
        ZpPostDataManager.RemovePostAll();
        ZpGlobals.PlayerM.PrevFriendHighScore.Clear();
        if (!ZpGlobals.NetworkIsNull())
        {
            ZpGlobals.Network.SendTCP_EnterGameServer();
        }
    }

    private void NM_Notice()
    {
        // Shows notice view 1. Only the REWARDED state does more than log: it sends the same
        // reward-post request as the promotion view.
        NMUiView.ShowNoticeView(1, (viewState) =>
        {
            Debug.Log("[Callback] OnShowNoticeView : " + viewState);

            if (viewState == NMUiViewState.OPENED)
            {
                Debug.Log("Notice view is opened.");
            }
            else if (viewState == NMUiViewState.FAILED)
            {
                Debug.Log("Notice view is failed.");
            }
            else if (viewState == NMUiViewState.CLOSED)
            {
                Debug.Log("Notice view is closed.");
            }
            else if (viewState == NMUiViewState.REWARDED)
            {
                Debug.Log("Rewarded.");
                ZpGlobals.Network.SendTcp_AddReward_postToSender();
            }
        });
    }

    private IEnumerator ENDState()
    {
        ZpLog.Normal(ZpLog.E_Category.None, "ENDState");

        NGUITools.SetActive(m_BottomLabel.gameObject, false);
        NGUITools.SetActive(m_Agreement.gameObject, false);
        NGUITools.SetActive(m_Press, true);
        NGUITools.SetActive(m_GuestLogin, false);
        NGUITools.SetActive(m_Progress, false);
        NGUITools.SetActive(m_lblPatch, false);

        // Stops each blinking prompt child at full alpha and plays a 0.5 s bounce from 1.35 times
        // its current scale back to that scale; a child at scale 1 starts at 1.35.
        foreach (Transform child in m_Press.transform)
        {
            TweenAlpha compAlpha = child.gameObject.GetComponent<TweenAlpha>();
            if (compAlpha)
            {
                compAlpha.alpha = 1.0f;
                compAlpha.enabled = false;
            }

            Vector3 ALocalScale = child.localScale;
            TweenScale ATweenScale = TweenScale.Begin(child.gameObject, 0.5f, ALocalScale);
            ATweenScale.from = ALocalScale * 1.35f;
            ATweenScale.method = UITweener.Method.BounceIn;
        }

        // Sequence: 0.5 s for the bounce, hide the prompt, start a 0.3 s fade-out inside the next
        // 0.5 s wait, then load the main scene.
        yield return new WaitForSeconds(0.5f);
        NGUITools.SetActive(m_Press, false);

        if (ZpGlobals.GlobalGUIIsNull() == false)
            ZpGlobals.GlobalGUI.FadeOut(0.3f);

        yield return new WaitForSeconds(0.5f);

        ZpGlobals.SceneM.EnterScene(ZpSceneManager.RMScene.LOAD_MAIN);

        yield return 0;
    }

    //
    //	Update
    //
    private void Update()
    {
        // Runs only while the progress panel is active. The slider rises by deltaTime × m_barSpeed
        // each frame but never past m_targetProgress: at speed 1.0 and 60 fps it gains about 0.017
        // per frame, while a target below the current value pulls the slider down to it at once.
        if (ZpUtility.GetActive(m_Progress) == true)
        {
            m_ProgressSlider.sliderValue = Mathf.Min(m_targetProgress, m_ProgressSlider.sliderValue + (Time.deltaTime * m_barSpeed));

            float AProgress = m_ProgressSlider.sliderValue;
            Vector3 ALocalPosition = m_ProgressCar.transform.localPosition;

            // The car's x is derived from the slider value, floored at 0.1, and the m_MinCar to
            // m_MaxCar range, so any smaller slider value places the car as if it were 0.1.
            ALocalPosition.x = CMath.Cfit(CMath.Max(AProgress, 0.1f), 0f, 1f, m_MinCar, m_MaxCar);

            m_ProgressCar.transform.localPosition = ALocalPosition;
        }

        // Escape, which Unity also reports for the Android back key, opens the exit dialog in any
        // state.
        if (Input.GetKeyUp(KeyCode.Escape))
            ZpGlobals.GlobalGUI.CreateExitDialog();
    }

    //
    //	General Purpose
    //

    /// <summary>
    /// Agreement 상태이면,픽쳐 터치시 LoginState로 변경된다.
    /// </summary>
    private void PressButton_Agreement()
    {
        // Goes to SocialLogin directly, without the two-checkbox test in AgreementState's loop.
        SetState(LoginSceneState.SocialLogin);
    }

    private void PressButton_Title()
    {
        // Disabling the collider blocks further taps and is also the signal that WaitTitleState
        // waits for; the version label is hidden at the same time. Without network use the tap
        // goes straight to END.
        Collider AC = m_Press.collider;
        AC.enabled = false;

        if (ZpGlobals.GlobalGUI.m_LabelVersion != null)
            ZpGlobals.GlobalGUI.m_LabelVersion.gameObject.SetActive(false);

        if (ZpGlobals.UsingNetwork == false)
        {
            SetState(LoginSceneState.END);
            NextState();
        }
    }

    private void OnConnectToKAKAO(NMResult result, List<NMChannelConnectOption> ChannelConnectOptionList)
    {
        Debug.Log("[Callback] OnConnectToKAKAO : " + result);

        // The spinner from PressButton_Login is hidden on every result. Success repeats the
        // profile request in SocialProfile. Failure re-enables the login button so the player can
        // try again while still in SocialLogin.
        ZpSingleton<PlatformManager>.instance.HideProgress();

        if (result.IsSuccess())
        {
            Debug.Log("ConnectToKAKAO OK.");

            SetState(LoginSceneState.SocialProfile);
        }
        else
        {
            Debug.Log("ConnectToKAKAO Failed.");

            m_Login.GetComponent<UIButton>().isEnabled = true;
        }
    }

    private void PressButton_Login()
    {
        // Disables the button and shows a spinner until OnConnectToKAKAO answers, so the button
        // cannot start a second attempt while one is pending.
        ZpSingleton<PlatformManager>.instance.ShowProgress(ZpConst.SCREEN_WIDTH / 2.0f, ZpConst.SCREEN_HEIGHT / 2.0f);
        m_Login.GetComponent<UIButton>().isEnabled = false;
        NMSession.GetInstance().ConnectToChannel(NMChannel.Kakao, this.OnConnectToKAKAO);
    }

    private void GuestLogin()
    {
        Debug.Log("PressButton_Guest");
        // ZpConst.Load restores any stored guest IDs. A new ID is created only when the stored one
        // is empty: the player ID comes from the session and the social ID from
        // GenerateGuestKakaoID. ZpConst.Save runs once both are set.
        ZpConst.GUEST = true;
        ZpConst.Load();
        Debug.Log("GuestLogin1 : " + ZpConst.GUESTPLAYER_ID);
        Debug.Log("GuestLogin2 : " + ZpConst.GUESTSOCIAL_ID);
        if (string.IsNullOrEmpty(ZpConst.GUESTPLAYER_ID))
        {
            ZpConst.PLAYER_ID = ZpConst.GUESTPLAYER_ID = NMSession.GetInstance().GetPlayerID();
        }
        else
            ZpConst.PLAYER_ID = ZpConst.GUESTPLAYER_ID;

        if (string.IsNullOrEmpty(ZpConst.GUESTSOCIAL_ID))
        {
            ZpConst.SOCIAL_ID = ZpConst.GUESTSOCIAL_ID = ZpUtility.GenerateGuestKakaoID();
        }
        else
        {
            ZpConst.SOCIAL_ID = ZpConst.GUESTSOCIAL_ID;
        }
        ZpConst.SOCIAL_TOKEN = string.Empty;
        Debug.Log("GuestLogin3 : " + ZpConst.GUESTPLAYER_ID);
        Debug.Log("GuestLogin4 : " + ZpConst.GUESTSOCIAL_ID);
        ZpConst.Save();
        // A social user with the guest IDs and an empty nickname and profile URL replaces any
        // earlier one, and Kakao messages are turned off for guests.
        ZpGlobals.PlayerM.SocialUser = new ZpPlayerManager.ZpSocialUser();
        ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_UserPlayerID = ZpConst.GUESTPLAYER_ID;
        ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_UserPlatformID = ZpConst.GUESTSOCIAL_ID;
        ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_NickName = string.Empty;
        ZpGlobals.PlayerM.SocialUser.m_ProfileInfo.m_ProfileURL = string.Empty;

        ZpSingleton<PlatformManager>.instance.m_PlatformID = ZpConst.GUESTSOCIAL_ID;
        ZpSingleton<PlatformManager>.instance.SetPlayerID(ZpConst.GUESTPLAYER_ID);
        ZpSingleton<PlatformManager>.instance.SetKakaoID(ZpConst.GUESTSOCIAL_ID);

        ZpGlobals.PlayerM.isReceiveMessageKaKaoOption = false;

        ResetPlayerInfo();

        // Guests skip profile, friends and agreement and go straight to CertificationToken. On
        // mobile devices PlatformLoginState then sends the guest login, because ZpConst.GUEST is
        // true.
        SetState(LoginSceneState.CertificationToken);
    }

    private void PressButton_Guest()
    {
        // When the warning flag is set, a yes/no dialog asks first, and its yes action is named
        // "GuestLogin" after the method below; otherwise GuestLogin runs at once.
        if (ZpApplicationTxt.guest_warring_window)
        {
            ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxYesOrNo, "GuestLogin", null,
                ZpGlobalText.Instance.GetString("GuestLogIn_Message"), ZpGlobalText.Instance.GetString("GuestLogIn_Title"));
        }
        else
        {
            GuestLogin();
        }
    }

    public void LocalUser()
    {
    }

    public void Friends()
    {
    }

    public void Logout()
    {
    }

    public void Unregister()
    {
    }

    public void SendMessage()
    {
    }

    private void MSG_ONVERSION_GOTO_MARKET()
    {
        // Action of the required-update dialog: it opens the store, and State stays VersionCheck.
        ZpSingleton<PlatformManager>.instance.OpenMarket();
    }

    private void MSG_ONVERSION_NEXT_STATE()
    {
        // These MSG_ON helpers only call SetState; the coroutine waiting in the current state sees
        // the change and calls NextState.
        SetState(LoginSceneState.SocialInit);
    }

    private void MSG_ONCERTIFICATION_TOKEN_NEXT_STATE()
    {
        SetState(LoginSceneState.CertificationCheck);
    }

    private void MSG_ONCERTIFICATION_NEXT_STATE()
    {
        SetState(LoginSceneState.PlatformLogin);
    }

    private void NET_LOGIN_VERSION_RESULT(VersionType InResult)
    {
        // Latest and recommended versions continue to SocialInit. Any other result shows a dialog
        // without a close button whose action opens the market, leaving the flow in VersionCheck.
        if (InResult == VersionType.latest_Version || InResult == VersionType.Recommend_Versoin)
            MSG_ONVERSION_NEXT_STATE();
        else
            ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxWithoutClose, "MSG_ONVERSION_GOTO_MARKET", string.Empty, ZpGlobalText.Instance.GetString("VersionCheckMessageRequired"), ZpGlobalText.Instance.GetString("VersionCheckMessageTitle"));

    }

    private void NET_LOGIN_CERTIFICATION_TOKEN_RESULT(string token)
    {
        Debug.Log("NET_LOGIN_CERTIFICATION_TOKEN_RESULT:" + (string.IsNullOrEmpty(token) ? "empty" : "received"));
        // The token is passed to PlatformManager's certification check and kept on GlobalGUI. The
        // flow then moves to CertificationCheck, which on Android polls PlatformManager for a
        // certification string.
        ZpSingleton<PlatformManager>.instance.CheckCertification(token);
        ZpGlobals.GlobalGUI.RecieveToken = token;
        MSG_ONCERTIFICATION_TOKEN_NEXT_STATE();
    }

    private void NET_LOGIN_CERTIFICATION_RESULT(bool InSuccess)
    {
        // Failure reports app falsification to PlatformManager and shows a dialog that quits the
        // application; State stays CertificationCheck.
        if (InSuccess == true)
            MSG_ONCERTIFICATION_NEXT_STATE();
        else
        {
            ZpSingleton<PlatformManager>.instance.DetectAppFalsification();
            ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxWithoutClose, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.Application_Quit, ZpGlobalText.Instance.GetString("CertificationFail"), ZpGlobalText.Instance.GetString("Notice"));
        }
    }

    private void NET_LOGIN_PLATFORM_RESULT(bool InSuccess)
    {
        // Only success advances; a failed platform login leaves PlatformLoginState waiting.
        if (InSuccess == true)
            SetState(LoginSceneState.GameLogin);
    }

    private void NET_ACCOUNT_RESTORE()
    {
        // Asks whether to restore the account; the yes and no names lead to RestoreConfirm and
        // RestoreDenied.
        ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxYesOrNo, "RestoreConfirm", "RestoreDenied",
            ZpGlobalText.Instance.GetString("Account_Restore_Message"), ZpGlobalText.Instance.GetString("Account_Restore_Title"));
    }

    private void NET_ACCOUNT_RESTORE_RESULT()
    {
        // Both buttons of the success dialog lead to RestoreResult.
        ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox, "RestoreResult", "RestoreResult",
            ZpGlobalText.Instance.GetString("Account_Restore_Success"), ZpGlobalText.Instance.GetString("Account_Restore_Title"));
    }

    private void NET_LOGIN_GAMESERVER_RESULT(bool InSuccess)
    {
        Debug.Log("NET_LOGIN_GAMESERVER_RESULT");

        // On success the bar heads to full and the user-info step starts. StartCoroutine is given
        // the method name as a string, so the string must match LoginUserInfoCoroutine.
        if (InSuccess == true)
        {
            m_targetProgress = 1.0f;
            m_ProgressLabel.text = ZpGlobalText.Instance.GetString("Login_Complete");

            StartCoroutine("LoginUserInfoCoroutine");
        }
    }

    private IEnumerator LoginUserInfoCoroutine()
    {
        // Spreads the work over frames: it yields one frame before and one after the CSV init
        // call, then sends the user-info request.
        yield return null;
        ZpGlobals.s_ScriptCSVDataPool.IfInitDataFunctions[ZpGlobals.s_ScriptCSVDataPool.IfInitFuncIndex]();
        yield return null;
        ZpGlobals.Network.SendTCP_Login_UserInfo();
    }

    private void NET_LOGIN_USER_INFO_RESULT()
    {
        // User info received, so the inventory is requested next.
        ZpGlobals.s_ScriptInventoryM.REQ_UserInventory();
    }

    private void NET_LOGIN_USER_SOCIAL_INFO_RESULT(bool is_first)
    {
        if (ZpGlobals.UsingNetwork == true)
        {
            // The first reply records the user UID for logging and builds friendsList from the
            // AppFriends keys, each encrypted with ACECryptor. If encryption throws for a key, the
            // error is logged, and any key whose result is empty is left out.
            if (is_first == true)
            {
                ZpConst.UID = ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_UserUID.ToString();
                Debug.Log("NET_LOGIN_USER_SOCIAL_INFO_RESULT : " + ZpConst.UID);
                Boong3LogAPI._pcSeq = ZpConst.UID;
                Dictionary<string, ZpPlayerManager.SocialFriendInfo> appfriends = ZpGlobals.PlayerM.AppFriends;

                this.friendsList = new List<KMSocialFriendDigest>();
                this.friendsList_temp = new List<KMSocialFriendDigest>();

                foreach (string platformID in appfriends.Keys)
                {
                    string appfriendID = string.Empty;
                    try
                    {
                        appfriendID = ACECryptor.Encrypt(platformID, "YOUR-16-CHAR-KEY");
                    }
                    catch (Exception e)
                    {
                        Debug.LogError(e.Message);
                        Debug.LogError(e.StackTrace);
                    }
                    if (string.IsNullOrEmpty(appfriendID) == false)
                    {
                        friendsList.Add(new KMSocialFriendDigest(appfriendID));
                    }
                }
            }
            // Each call sends at most ConstUserNumberPerSend friends from the front of
            // friendsList, and a call with is_first false skips the rebuild and continues with
            // what remains. With 120 friends the batches are 50, 50 and 20; the next call finds
            // the list empty and finishes by calling NET_LOGIN_USER_SOCIAL_APPFRIENDS_INFO_RESULT
            // directly.
            if (friendsList.Count < 1)
            {
                ZpLog.Normal(ZpLog.E_Category.None, "NET_LOGIN_DATALOAD_FINISH_RESULT");
                friendsList.Clear();
                friendsList_temp.Clear();
                // 친구가 없으면 이부분을 전달 받지 않고, 즉시 다음으로 넘어간다.
                NET_LOGIN_USER_SOCIAL_APPFRIENDS_INFO_RESULT();
            }
            else
            {
                friendsList_temp.Clear();
                for (int i = 0; i < ConstUserNumberPerSend; ++i)
                {
                    if (friendsList.Count > 0)
                    {
                        friendsList_temp.Add(friendsList[0]);
                        friendsList.RemoveAt(0);
                    }
                    else
                        break;
                }

                int nCount = 0;
                // The request receives new digests that carry only the platform ID, not the
                // objects held in friendsList_temp.
                KMSocialFriendDigest[] tempFriends = new KMSocialFriendDigest[friendsList_temp.Count];
                foreach (KMSocialFriendDigest key in friendsList_temp)
                {
                    tempFriends[nCount++] = new KMSocialFriendDigest(key.platformID);
                }
                ZpGlobals.Network.SendTCP_Login_KakaoAppFriendInfo(tempFriends);
            }
        }
    }

    private void NET_LOGIN_USER_SOCIAL_APPFRIENDS_INFO_RESULT()
    {
        if (m_FirstOneLoginEvent)
        {
            Debug.LogError("NET_LOGIN_USER_SOCIAL_INFO_RESULT : True");
            m_FirstOneLoginEvent = false;
        }

        // The chain continues only on the title scene, or on the UI test scene when the scene
        // manager has a ZpUITest. The broadcast name is one this class registers, and its
        // NET_LOGIN_EVENT_CHECK handler requests the login info.
        if (ZpGlobals.SceneM.CurrentScene == ZpSceneManager.RMScene.TITLE || (ZpGlobals.SceneM.GetComponent<ZpUITest>() != null && ZpGlobals.SceneM.CurrentScene == ZpSceneManager.RMScene.TEST_UI))
            ZpEventListener.Broadcast(NETEVENT.NET_LOGIN_EVENT_CHECK.ToString());
    }

    private void NET_LOGIN_SCHOOL_COMPETITION_INFO_RESULT()
    {
        Debug.Log("NET_LOGIN_SCHOOL_COMPETITION_INFO_RESULT");
        // Sends the same login info request as NET_LOGIN_EVENT_CHECK.
        ZpGlobals.Network.SendTCP_Login_RequestInfo();
    }

    private void NET_LOGIN_REQUEST_INFO_RESULT()
    {
        Debug.Log("NET_LOGIN_REQUEST_INFO_RESULT");
        // Receiving the login info ends the network login: the flow jumps from GameLogin, whose
        // coroutine is still waiting, to CheckNickname.
        SetState(LoginSceneState.CheckNickname);
        NextState();
    }

    private void NET_LOGIN_USER_INVENTORY_RESULT(bool IsFirst)
    {
        Debug.Log("NET_LOGIN_USER_INVENTORY_RESULT : " + IsFirst);
        // The inventory reply leads straight into NET_LOGIN_DATALOAD_FINISH_RESULT, which asks the
        // player manager to send the social info request; IsFirst is only logged.
        NET_LOGIN_DATALOAD_FINISH_RESULT();
    }

    private void Season1UserPopup()
    {
        // Yes and no lead to ConfimMoveAcountToSeason2 and NotMoveAcountToSeason2, which send the
        // player's choice to the server.
        ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxYesOrNo,
          "ConfimMoveAcountToSeason2",
          "NotMoveAcountToSeason2",
          ZpGlobalText.Instance.GetString("MoveAcountSeason2desc"),
          ZpGlobalText.Instance.GetString("MoveAcountSeason2Title"));
    }

    private void ConfimMoveAcountToSeason2()
    {
        Debug.LogError("yes");
        ZpGlobals.Network.SendTCP_MoveToSeason2(true);
    }

    private void NotMoveAcountToSeason2()
    {
        Debug.LogError("no");
        ZpGlobals.Network.SendTCP_MoveToSeason2(false);
    }

    private void NET_LOGIN_EVENT_CHECK()
    {
        ZpGlobals.Network.SendTCP_Login_RequestInfo();
    }

    private void NET_LOGIN_DATALOAD_FINISH_RESULT()
    {
        ZpGlobals.PlayerM.SendLoginUserSocialInfo();
    }

    private void NET_LOGIN_FIRSTONE_CHECK_EVENT_RESULT()
    {
    }

    private void NET_MISSION_UPDATE()
    {
        // The mission list is the last reply after entering the game server; it switches to END,
        // which plays the title-out effect and loads the main scene.
        SetState(LoginSceneState.END);
        NextState();
    }

    private void NET_ACHIEVEMENT_UPDATE()
    {
        // Achievements received, so missions are requested next.
        ZpGlobals.Network.SendTCP_RequestMissionList();
    }

    private void RequestEventDailyReward()
    {
        ZpGlobals.Network.SendTCP_REQ_DailyReward();
    }

    private void NET_LOGIN_ENTER_GAMESERVER_RESULT()
    {
        // After entering the game server, the daily reward and the achievement list are requested;
        // the achievement reply continues the chain.
        RequestEventDailyReward();
        ZpGlobals.Network.SendTCP_RequestAchievementList();
    }

    private void RestoreConfirm()
    {
        // Asks the server to restore the account for this platform ID. The device platform ID is
        // cast to a byte, so it must fit in 0 to 255.
        ZpGlobals.Network.SendTCP_Account_Restore(
            ZpGlobals.PlayerM.SocialUser.m_UserInfo.GetUserPlatformID,
            (byte)ZpGlobals.PlayerM.Device.m_PlatformID);
    }

    private void RestoreDenied()
    {
        // Declining the restore unregisters from Kakao, then restarts the flow at SocialLogin
        // whatever the unregister result is.
        NMKakao.Unregister(delegate (NMResult result)
        {
            Debug.Log("[Callback] OnUnregister : " + result);

            StopState();
            SetState(ZpLoginScene.LoginSceneState.SocialLogin);
            NextState();
        });
    }

    private void RestoreResult()
    {
        // Calls StopState and then NextState, with State unchanged.
        StopState();
        NextState();
    }

    public void EVENT_PATCH_CONFIG_SUCCESS()
    {
        // Releases PatchState's wait for the patch configuration.
        m_PatchConfigComplete = true;
    }

    private void NET_WEBVIEW_COMPLETE(string url, bool result)
    {
        String ALinkDocoment1 = ZpGlobalURL.Instance.GetURL("Agreement1");
        String ALinkDocoment2 = ZpGlobalURL.Instance.GetURL("Agreement2");

        // Counts loads whose URL begins with either agreement URL, compared in lower case, so
        // extra query text after the agreement address still matches; the result flag is not
        // checked.
        if (url.ToLower().StartsWith(ALinkDocoment1.ToLower()) == true
         || url.ToLower().StartsWith(ALinkDocoment2.ToLower()) == true)
        {
            m_WebViewLoadidCount++;
        }

        if (m_WebViewLoadidCount >= 1)
        {
            ZpSingleton<PlatformManager>.instance.HideProgress();
        }
    }

    private void SelectAddress(string ipAddress)
    {
        // Stores the chosen login address and restarts at Boong; m_State is assigned directly
        // rather than through SetState.
        ZpGlobals.Network.m_ConnectionInfo_Login.m_Address = ipAddress;
        m_State = LoginSceneState.Boong;
        NextState();
    }

    private void OnSubmit_ipadress(string _ipadress)
    {
        // An empty submission keeps the current login address. The box is destroyed either way,
        // which ends BoongState's wait.
        if (string.IsNullOrEmpty(_ipadress) == false)
        {
            if (ZpGlobals.Network.m_ConnectionInfo_Login != null)
                ZpGlobals.Network.m_ConnectionInfo_Login.m_Address = _ipadress;
        }
        Destroy(m_ipAddress.gameObject);
    }

    private void PatchString(string str)
    {
        // Callback handed to the asset manager in Awake; it shows the given text in the patch
        // label, which VersionCheckState and later states hide.
        m_lblPatch.text = str;
    }

}

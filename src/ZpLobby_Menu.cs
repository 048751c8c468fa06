/*
 * Slides a lobby menu panel between a shown and a hidden position and keeps its magic-point
 * display current. Awake registers named event handlers, localizes the button labels and sets the
 * hidden position that Show later passes to the global GUI's ShowMenu. Initialize and Show each
 * set the magic box's count-up delay and refresh its points, and several handlers switch the
 * ranking category.
 */
using UnityEngine;


public class ZpLobby_Menu : ZpCategoryBase
{
    #region 선언

    /// <summary>
    /// WEEKLY is 0 and SCHOOL is 1; Initialize resets the category to WEEKLY.
    /// </summary>
    private enum E_LOBBY_RANKING_CATEGORY : int
    {
        WEEKLY = 0,
        SCHOOL,
    }

    private const string kNameAdmission = "PrefabAdmission";
	private const string kNameNewYearEvent = "PrefabNewYearLuckyEvent";
    private E_LOBBY_RANKING_CATEGORY CurrentCategory = E_LOBBY_RANKING_CATEGORY.WEEKLY;

    public ZpLobby_MagicBox MagicBoxManager;
    public UILabel m_LabelGarage;
    public UILabel m_LabelStore;
    public UILabel m_LabelTuning;
    public UILabel m_LabelRanking;
    #endregion 선언

    #region 엔진 호출부

    void Awake()
    {
        base.Awake();

        // Each string matches the name of a handler method below (the enum's ToString gives its
        // member name), so a renamed handler needs its string changed too.
        ZpEventListener.AddListener("OnAdmissionComplate", this);
        ZpEventListener.AddListener("MessageBoxConfirm_Admission_Yes", this);
        ZpEventListener.AddListener("PressCheckBox_School", this);
		ZpEventListener.AddListener(NETEVENT.NET_ACHIEVEMENT_CHECK.ToString(), this);

        // The hidden point is 700 units to the right, and Show hides the panel toward it.
        m_HidePos = new Vector3(700, 0, 0);
		m_LabelGarage.text	= ZpGlobalText.Instance.GetString("Garage_TaskTitle");
		m_LabelStore.text	= ZpGlobalText.Instance.GetString("Store_TaskTitle");
		m_LabelTuning.text	= ZpGlobalText.Instance.GetString("Tuning_TaskTitle");
		m_LabelRanking.text	= ZpGlobalText.Instance.GetString("Ranking_TaskTitle");
        SetIgnoreTimeScale(false);
	}

    public void Initialize()
    {
        // The delay is the wait before the magic box's count-up coroutines start, and Show uses
        // 0.65 instead. The refresh itself sets the labels and the slider at once.
        MagicBoxManager.m_fDelay = 0.3f;
        MagicBoxManager.OnRefreshMagicPoint();
        CurrentCategory = E_LOBBY_RANKING_CATEGORY.WEEKLY;

        CheckNewIcon();
    }

    public void Clear()
    {
    }

    public void Show(bool _bShow)
    {
        // 화면 보여주기
        if (_bShow)
        {
            ZpGlobals.GlobalGUI.ShowMenu(
                true,
                this.gameObject,
                ZpGlobals.SceneM.MainMenuScene.m_fDuration,
                ZpGlobals.SceneM.MainMenuScene.m_fShowDelay,
                transform.localPosition,
                m_ShowPos,
                true,
                ZpGlobals.SceneM.MainMenuScene.gameObject,
                "CloseUpgrade");

            // ShowMenu received the current position by value because Vector3 is a struct, so
            // moving the transform to the hidden point here does not change that call's start
            // argument.
            transform.localPosition = m_HidePos;
            MagicBoxManager.m_fDelay = 0.65f;
            MagicBoxManager.OnRefreshMagicPoint();
        }
        // 화면 숨기기
        else
        {
            ZpGlobals.GlobalGUI.ShowMenu(
                false,
                this.gameObject,
                ZpGlobals.SceneM.MainMenuScene.m_fDuration,
                ZpGlobals.SceneM.MainMenuScene.m_fHideDelay,
                transform.localPosition,
                m_HidePos,
                true,
                null,
                null);

            transform.localPosition = m_ShowPos;
        }
    }
    #endregion 엔진 호출부

    #region 유저 디자인 오브젝트
    void OnAdmissionComplate()
    {
        CheckNewIcon();
        CurrentCategory = E_LOBBY_RANKING_CATEGORY.SCHOOL;
    }

    void CheckNewIcon()
    {
    }

    private void SetUIWidgetAlpha(GameObject target, float alpha)
    {
        // The array includes the target's own widget, and inactive children are skipped by
        // default.
        UIWidget[] widgets = target.GetComponentsInChildren<UIWidget>();
        for ( int i = 0; i < widgets.Length; ++i )
        {
            widgets[i].alpha = alpha;
        }
    }
    #endregion 유저 디자인 오브젝트

    #region 패킷 갱신

    void NET_ACHIEVEMENT_CHECK(bool bSuccess)
    {
        // Only a failed check shows the localized warning box, which has no close button.
        if (bSuccess == false)
        {
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxWithoutClose,
				null,
				null,
				ZpGlobalText.Instance.GetString("Fortune_Warning_Text"), 
				ZpGlobalText.Instance.GetString("Fortune_Warning_Title"));
        }
    }
    #endregion 패킷 갱신

    #region 패킷 보내기

    // 주간 랭킹
    private void PressCheckBox_Weekly()
    {
        CurrentCategory = E_LOBBY_RANKING_CATEGORY.WEEKLY;
    }
    // 소속 학교 랭킹
    private void PressCheckBox_School()
    {
        CurrentCategory = E_LOBBY_RANKING_CATEGORY.SCHOOL;
    }
    // 입학 꾸벅시작
    private void MessageBoxConfirm_Admission_Yes()
    {
    }
    // 랭킹 창 열기
    private void PressButton_Ranking()
    {
        ZpEventListener.Broadcast("OnShowRanking",true, string.Empty);
    }

    private void PressButton_NewYearLuckyEvent()
    {
    }
    #endregion 패킷 보내기
}

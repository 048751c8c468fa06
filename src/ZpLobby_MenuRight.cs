public partial class ZpLobby_MenuRight : ZpMoveMenuUI {
    public enum eLobbyNoticeMenu {
        Event = 0,
        DailyMission = 1,
        END = 2,
    }

    public ZpLobby_WholeNoticeMessageList m_wholeNoticeMessageList;
    public UILabel m_labelNoticeBtn;
    public UILabel m_labelEventBtn;
    public UILabel m_labelDailyMissionBtn;
    public UnityEngine.GameObject obj_event_button;

    /// <summary>
    /// The hidden position sits one widget width plus 20 to the left of x = 0, not of the shown x.
    /// For example, a 300-wide menu shown at x = 40 hides at x = -320, with the same y and z.
    /// </summary>
    private void Awake() {
        ZpEventListener.AddListener("UpdateDailyMissionInfo", this);
        m_ShowPos = transform.localPosition;
        m_HidePos = new UnityEngine.Vector3(-(NGUIMath.CalculateRelativeWidgetBounds(transform).size.x + 20),
                                            m_ShowPos.y, m_ShowPos.z);
        SetIgnoreTimeScale(false);

        // The notice listener is registered only when IsUseNotice allows it.
        if (IsUseNotice()) {
            ZpEventListener.AddListener("ActiveLobbyMenuNotice", this);
        }

        ZpUIHelper.AutoUILabelResize(m_labelNoticeBtn, ZpGlobals.s_ScriptCSVGlobalText.GetString("Notice_Name"), true);
        ZpUIHelper.AutoUILabelResize(m_labelEventBtn, ZpGlobals.s_ScriptCSVGlobalText.GetString("Event_TaskTitle"), true);
        ZpUIHelper.AutoUILabelResize(m_labelDailyMissionBtn, ZpGlobals.s_ScriptCSVGlobalText.GetString("DailyMission_TaskTitle"), true);
    }

    private void Start() {
        // The event button's visibility is read from the player once, at Start.
        obj_event_button.SetActive(ZpGlobals.PlayerM.isLobbyEventButtonEnable);
    }
}

/*
 * Runs the mailbox popup. Showing it waits one frame, then asks each tab for its post count and
 * opens the first tab that has posts, falling back to Energy. Tab presses go through
 * SendReadPostTap and then SetViewDisplay, which releases the previous tab script and initializes
 * the one at the category's index in m_ArrayViewScript, so that array must be ordered Energy,
 * Gold, Item, Star. Network events for bulk acceptance and deletion go to the tab matching
 * m_CurrentViewType. Update separately tracks a vertical mouse drag for an attached gacha
 * animation.
 */
using UnityEngine;
using System.Collections;
using System;

public class ZpPost : ZpPopupDialogBase
{
    /// <summary>
    /// The values double as indexes into m_ArrayViewScript, checkmarks and b_newCheckTap. End marks
    /// "no tab shown" and also sizes b_newCheckTap to four entries.
    /// </summary>
    public enum E_PostCategory
    {
        Energy = 0,
        Gold,
        Item,
        Star,
        End,
    }

    public UILabel m_LabelNoMessage = null;
    public UILabel m_LabelSaveMessage = null;
    public UILabel m_LabelAcceptAll = null;
    public ZpPostTab_Basis[] m_ArrayViewScript = null;
    public GameObject btn_AllAccept = null;

    private ZpPostTab_Basis m_CurrentViewScript = null;
    /// <summary>
    /// End here means no tab is active, which lets SetViewDisplay accept any category on the next
    /// opening.
    /// </summary>
    private E_PostCategory m_CurrentViewType = E_PostCategory.End;
    private Vector3 m_vEnabelLabelScale = Vector3.zero;
    /// <summary>
    /// Stays false from Show until the first frame has passed, and every tab press handler ignores
    /// input while it is false.
    /// </summary>
    private bool m_IsDoneReady = false;

    public GameObject[] checkmarks;
    /// <summary>
    /// Per-tab "new post" flags. SendReadPostTap clears the flag of the tab being left.
    /// </summary>
    private bool[] b_newCheckTap = new bool[(int)E_PostCategory.End];

    private ZpItemGachaInappStore_Gachya m_GachaAnimation = null;
    public ZpItemGachaInappStore_Gachya GachaAnimation
    {
        get { return m_GachaAnimation; }
        set { m_GachaAnimation = value; }
    }

    public bool m_bGachaMoveClick = false;
    public float m_GachaMousePosY = 0;

    #region ================================================================ Call Function

    /// <summary>
    /// Does nothing when the active state already matches. Showing activates the object before
    /// starting the coroutine, because Unity cannot start a coroutine on an inactive object.
    /// </summary>
    public void Show(bool isVisible)
    {
        if (this.gameObject.activeInHierarchy != isVisible)
        {
            if (isVisible)
            {
                m_IsDoneReady = false;
                this.gameObject.SetActive(true);
                StartCoroutine("CoroutineInitialize");
            }
            else
            {
                Release();
            }
        }
    }

    private IEnumerator CoroutineInitialize()
    {
        // Waiting one frame places the readiness flag, the open animation and the tab choice after
        // the activation frame.
        yield return null;

        m_IsDoneReady = true;

        EnableButton();
        ShowTweenAlphaScale(GetStartPosition(), null);
        // Chooses the opening tab, which also initializes its view.
        SetPostCount();
    }

    private void Release()
    {
        if (m_CurrentViewScript != null)
            m_CurrentViewScript.Release();

        // The new-check request is sent only when the network is in use.
        if (ZpGlobals.UsingNetwork)
            ZpGlobals.Network.SendTCP_Post_NewCheck();

        // Without this reset, reopening on the same category would return early from
        // SetViewDisplay and leave that tab uninitialized.
        m_CurrentViewType = E_PostCategory.End;
        this.gameObject.SetActive(false);
    }

    #endregion

    #region ================================================================ Event Handler

    /// <summary>
    /// Each tab handler reacts only to the checked transition and only once ready. Pressing the tab
    /// already shown does nothing, so that tab is not re-initialized. SendReadPostTap runs first
    /// because it needs the category being left, which SetViewDisplay then overwrites.
    /// </summary>
    private void PressCheckButton_EnergyTab(bool isCheck)
    {
        if (isCheck && m_IsDoneReady)
        {
            if (m_CurrentViewType != E_PostCategory.Energy)
            {
                SendReadPostTap(m_CurrentViewType, E_PostCategory.Energy);
                SetViewDisplay(E_PostCategory.Energy);
            }
        }
    }

    private void PressCheckButton_Item(bool isCheck)
    {
        if (isCheck && m_IsDoneReady)
        {
            if (m_CurrentViewType != E_PostCategory.Item)
            {
                SendReadPostTap(m_CurrentViewType, E_PostCategory.Item);
                SetViewDisplay(E_PostCategory.Item);
            }
        }
    }

    private void PressCheckButton_Gold(bool isCheck)
    {
        if (isCheck && m_IsDoneReady)
        {
            if (m_CurrentViewType != E_PostCategory.Gold)
            {
                SendReadPostTap(m_CurrentViewType, E_PostCategory.Gold);
                SetViewDisplay(E_PostCategory.Gold);
            }
        }
    }

    private void PressCheckButton_Star(bool isCheck)
    {
        if (isCheck && m_IsDoneReady)
        {
            if (m_CurrentViewType != E_PostCategory.Star)
            {
                SendReadPostTap(m_CurrentViewType, E_PostCategory.Star);
                SetViewDisplay(E_PostCategory.Star);
            }
        }
    }

    /// <summary>
    /// Delegates to whichever tab is shown. With no tab shown it does nothing.
    /// </summary>
    private void PressButton_AcceptPostAll()
    {
        if (m_CurrentViewScript != null)
            m_CurrentViewScript.AcceptPostAll();
    }

    /// <summary>
    /// Closing goes through Show(false), so Release runs only if the object is still active.
    /// </summary>
    protected override void Close()
    {
        this.Show(false);
    }

    #endregion

    #region ================================================================ Private Function

    /// <summary>
    /// The previous tab script is released before the new one is initialized. The accept-all button
    /// is turned on and then off again for Item and Energy, so only Gold and Star show it. viewType
    /// must be one of the four tab categories, since it is used directly as the array index.
    /// </summary>
    private void SetViewDisplay(E_PostCategory viewType)
    {
        if (m_CurrentViewType == viewType)
            return;

        if (m_CurrentViewScript != null)
            m_CurrentViewScript.Release();
        this.btn_AllAccept.SetActive(true);
        if (viewType == E_PostCategory.Item || viewType == E_PostCategory.Energy)
            this.btn_AllAccept.SetActive(false);
        m_CurrentViewType = viewType;
        m_CurrentViewScript = m_ArrayViewScript[(int)m_CurrentViewType];
        m_CurrentViewScript.Initialize();
    }

    /// <summary>
    /// Clamps the index into the array, so an out-of-range value such as End selects the last
    /// script instead of throwing.
    /// </summary>
    private void SetCheckBoxState(int selectIndex)
    {
        m_ArrayViewScript[Mathf.Clamp(selectIndex, 0, m_ArrayViewScript.Length - 1)].m_checkBtnTab.isChecked = true;
    }

    #endregion

    #region ================================================================ Interface (Init / Update)

    /// <summary>
    /// The handler methods below carry the same names as the events registered here.
    /// </summary>
    private void Awake()
    {
        Initialize(true);

        ZpUIHelper.AutoUILabelResize(m_LabelTitle, ZpGlobalText.Instance.GetString("MailBox_Title"));
        ZpUIHelper.AutoUILabelResize(m_LabelSaveMessage, ZpGlobalText.Instance.GetString("MailBox_Description"));
        ZpUIHelper.AutoUILabelResize(m_LabelNoMessage, ZpGlobalText.Instance.GetString("MailBox_NoMessage"));
        ZpUIHelper.AutoUILabelResize(m_LabelAcceptAll, ZpGlobalText.Instance.GetString("MailBox_AcceptAll"));

        // Starting at End means the first SetViewDisplay call always takes effect.
        m_CurrentViewType = E_PostCategory.End;

        ZpEventListener.AddListener(NETEVENT.NET_POST_ACCEPT_ALL_POST.ToString(), this);
        ZpEventListener.AddListener(NETEVENT.NET_POST_DELETE.ToString(), this);
    }

    /// <summary>
    /// Energy is left alone here, because the Energy tab handles its own bulk acceptance through
    /// NET_POST_ACCEPT_ALL_ENERGY. The fixed indexes 1, 2 and 3 equal the Gold, Item and Star enum
    /// values.
    /// </summary>
    private void NET_POST_ACCEPT_ALL_POST(long[] parms)
    {
        switch (m_CurrentViewType)
        {
            case E_PostCategory.Energy:
                break;
            case E_PostCategory.Gold:
                m_ArrayViewScript[1].GetComponent<ZpPostTab_Rest>().Accept_All_Post(parms);
                break;
            case E_PostCategory.Item:
                m_ArrayViewScript[2].GetComponent<ZpPostTab_Rest>().Accept_All_Post(parms);
                break;
            case E_PostCategory.Star:
                m_ArrayViewScript[3].GetComponent<ZpPostTab_Rest>().Accept_All_Post(parms);
                break;
        }
    }

    /// <summary>
    /// Forwards the deleted post's id only to the tab now shown. From here, a deletion arriving
    /// while another tab is open is not passed to any tab.
    /// </summary>
    private void NET_POST_DELETE(long postUid)
    {
        switch (m_CurrentViewType)
        {
            case E_PostCategory.Energy:
                m_ArrayViewScript[0].GetComponent<ZpPostTab_Energy>().DeletePost(postUid);
                break;
            case E_PostCategory.Gold:
                m_ArrayViewScript[1].GetComponent<ZpPostTab_Rest>().Delete_Post(postUid);
                break;
            case E_PostCategory.Item:
                m_ArrayViewScript[2].GetComponent<ZpPostTab_Rest>().Delete_Post(postUid);
                break;
            case E_PostCategory.Star:
                m_ArrayViewScript[3].GetComponent<ZpPostTab_Rest>().Delete_Post(postUid);
                break;
        }
    }

    /// <summary>
    /// Walks the tab scripts in array order, lets each one fill its count badge, and remembers the
    /// first category that has posts. The Energy tab reads the energy list; the others read the
    /// rest list and filter it by type inside ZpPostTab_Basis.SetPostCount. For example, with no
    /// energy posts and two gold posts, Gold is chosen. With no posts at all, Energy is opened.
    /// </summary>
    private void SetPostCount()
    {
        bool isCount = false;
        E_PostCategory currentViewType = E_PostCategory.End;

        // The loop does not stop at the first match, because every tab still needs its badge
        // updated.
        for (int i = 0; i < m_ArrayViewScript.Length; i++)
        {
            switch (m_ArrayViewScript[i].postType)
            {
                case ZpPostTab_Basis.POSTTYPE.ENERGY:
                    isCount = m_ArrayViewScript[i].SetPostCount(ZpPostDataManager.GetEnergyPostList());
                    if (isCount)
                        if (currentViewType == E_PostCategory.End)
                            currentViewType = E_PostCategory.Energy;
                    break;

                case ZpPostTab_Basis.POSTTYPE.GOLD:
                    isCount = m_ArrayViewScript[i].SetPostCount(ZpPostDataManager.GetRestPostList());
                    if (isCount)
                        if (currentViewType == E_PostCategory.End)
                            currentViewType = E_PostCategory.Gold;
                    break;

                case ZpPostTab_Basis.POSTTYPE.ITEM:
                    isCount = m_ArrayViewScript[i].SetPostCount(ZpPostDataManager.GetRestPostList());
					if (isCount)
						if (currentViewType == E_PostCategory.End)
							currentViewType = E_PostCategory.Item;
                    break;

                case ZpPostTab_Basis.POSTTYPE.STAR:
                    isCount = m_ArrayViewScript[i].SetPostCount(ZpPostDataManager.GetRestPostList());
                    if (isCount)
                        if (currentViewType == E_PostCategory.End)
                            currentViewType = E_PostCategory.Star;
                    break;
            }
        }

        if (currentViewType == E_PostCategory.End)
            currentViewType = E_PostCategory.Energy;

        // Checks the tab's checkbox so the highlighted tab matches the view opened next.
        SetCheckBoxState((int)currentViewType);
        SetViewDisplay(currentViewType);
    }

    /// <summary>
    /// Copies the four new-post flags from the player data and shows each tab's checkmark to match.
    /// End is skipped by the length check.
    /// </summary>
    private void SetNewPostCheck()
    {
        b_newCheckTap[0] = ZpGlobals.PlayerM.PostNew.NewPostState[0];
        b_newCheckTap[1] = ZpGlobals.PlayerM.PostNew.NewPostState[1];
        b_newCheckTap[2] = ZpGlobals.PlayerM.PostNew.NewPostState[2];
        b_newCheckTap[3] = ZpGlobals.PlayerM.PostNew.NewPostState[3];

        foreach (E_PostCategory eCheck in Enum.GetValues(typeof(E_PostCategory)))
        {
            int index = (int)eCheck;

            if (index >= b_newCheckTap.Length)
                continue;

            checkmarks[index].SetActive(b_newCheckTap[index]);
        }
    }

    /// <summary>
    /// Opens the first tab, in enum order, whose new flag is set, or Energy when none is.
    /// </summary>
    private void SetTabPostSelete()
    {
        foreach (E_PostCategory eCheck in Enum.GetValues(typeof(E_PostCategory)))
        {
            int index = (int)eCheck;

            if (index >= b_newCheckTap.Length)
                continue;

            if (b_newCheckTap[index])
            {
                SetCheckBoxState((int)eCheck);
                SetViewDisplay(eCheck);
                return;
            }
        }

		SetCheckBoxState(0);
		SetViewDisplay(E_PostCategory.Energy);
    }

    /// <summary>
    /// Sends the tab packet only when the tab being left still had its new flag, clearing that flag
    /// and its checkmark first. The code sent belongs to the tab being opened: Energy 1, Gold 2,
    /// Star 3, Item 4, which is not the enum order. For example, leaving a flagged Gold tab for
    /// Star sends 3. Leaving an unflagged tab, or End, sends nothing.
    /// </summary>
    private void SendReadPostTap(E_PostCategory eMenu, E_PostCategory eNowMenu)
    {
        byte packetTap = 0;

        if (eMenu == E_PostCategory.End)
            return;

        if (b_newCheckTap[(int)eMenu])
        {
            b_newCheckTap[(int)eMenu] = false;
            checkmarks[(int)eMenu].SetActive(b_newCheckTap[(int)eMenu]);
        }
        else
            return;

        switch (eNowMenu)
        {
            case E_PostCategory.Gold:
                packetTap = 2;
                break;
            case E_PostCategory.Energy:
                packetTap = 1;
                break;
            case E_PostCategory.Star:
                packetTap = 3;
                break;
            case E_PostCategory.Item:
                packetTap = 4;
                break;
            case E_PostCategory.End:
                return;
        }

        if (ZpGlobals.UsingNetwork)
            ZpGlobals.Network.SendTCP_Post_CheckPostBoxTab(packetTap);
    }

    // 뉴표시 체크
    private void ClosePost()
    {
        // Clears the player's new-post notice and broadcasts that change only when both the energy
        // list and the rest list are empty, then closes.
        if (ZpPostDataManager.GetEnergyPostList().Count <= 0 &&
            ZpPostDataManager.GetRestPostList().Count <= 0)
        {
            ZpGlobals.PlayerM.NewPostNoti = false;
            ZpEventListener.Broadcast(NETEVENT.NET_POST_NEW_CHECK.ToString(), false);
        }
        PressButton_Close();
    }

    /// <summary>
    /// Runs only while a gacha animation is attached and not skipped. A press records the pointer's
    /// y. While the button is held, a drag of more than 40 but less than 80 pixels downward sets
    /// stick state 2, a drag past 80 detaches the animation, and anything else keeps state 1. For
    /// example, pressing at y 500 and moving to 450 gives state 2, while moving to 410 detaches the
    /// animation.
    /// </summary>
    private void Update()
    {
        if(this.m_GachaAnimation == null) return;
        if(this.m_GachaAnimation.OnSkip == true) return;

        if (Input.GetMouseButtonDown(0) && !GachaAnimation.m_bGachaMoveClick)
        {
            GachaAnimation.SetStik(1);
            GachaAnimation.m_GachaMousePosY = Input.mousePosition.y;
            m_GachaAnimation.m_bGachaMoveClick = true;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            GachaAnimation.SetStik(1);
            m_GachaAnimation.m_bGachaMoveClick = false;
            m_GachaAnimation.m_GachaMousePosY = 0;
        }

        if (m_GachaAnimation.m_bGachaMoveClick)
        {
            if (m_GachaAnimation.m_GachaMousePosY - 40 > Input.mousePosition.y &&
                Input.mousePosition.y > (m_GachaAnimation.m_GachaMousePosY - 80))
            {
                m_GachaAnimation.SetStik(2);
            }
            else if (m_GachaAnimation.m_GachaMousePosY - 80 > Input.mousePosition.y)
            {
                m_GachaAnimation.m_bGachaMoveClick = false;
                m_GachaAnimation.m_GachaMousePosY = 0;
                // With the field now null, this frame skips the remaining branches, and the next
                // frame returns at the null check.
                m_GachaAnimation = null;
            }
            else
            {
                m_GachaAnimation.SetStik(1);
            }
        }
        else
        {
            m_GachaAnimation.SetStik(1);
            m_GachaAnimation.m_GachaMousePosY = 0;
        }
    }

    /// <summary>
    /// Resets only this popup's own drag flag and detaches the animation. The animation's own drag
    /// fields are left unchanged.
    /// </summary>
    public void TimeoutGachaState()
    {
        m_bGachaMoveClick = false;
        m_GachaAnimation = null;
    }
    #endregion
}

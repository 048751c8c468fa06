/*
 * Emoticon chat popup used in the wait room and on the podium. SetChatMode picks the mode,
 * positions the panel and loads that mode's sprite set into the buttons. A pressed emoticon is
 * sent to the room over TCP while m_Enabled is true, and the panel is then toggled or closed.
 * m_Mode starts as END, so OnEnable does nothing until SetChatMode has run.
 */
using UnityEngine;
using System.Collections;

public class ZpGUIChatRoom : ZpPopupDialogBase
{
    public enum MODE
    {
        WAITROOM,
        PODIUM,
        END
    }

    public UIAtlas m_AtlasWaitroom;
    public UIAtlas m_AtlasResult;
    public UIButton m_ShowChatBtn;

    /// <summary>
    /// Write-only access to the base class camera m_Cam.
    /// </summary>
    public Camera m_SetCam
    {
        set { m_Cam = value; }
    }
    void Awake()
    {
        ZpEventListener.AddListener("EVENT_GUI_PRESS_EMOTICON", this);
        ZpEventListener.AddListener("EVENT_GUI_CHAT_ENABLE", this);

        // m_TweenScale must carry a BoxCollider. It stays disabled until SetChatMode picks a
        // non-podium mode.
        Initialize(true);
        m_SetStartCurrentTransform = true;
        m_Collider = m_TweenScale.GetComponent<BoxCollider>();
        m_Collider.enabled = false;
    }

    void OnEnable()
    {
        // Outside the podium, enabling the object marks the panel open and anchors it to the
        // currently selected UI object.
        if( m_Mode != MODE.PODIUM && m_Mode != MODE.END)
        {
            m_Enabled = true;
            SetPopupStartPosition( UICamera.selectedObject );
        }
    }

    /// <summary>
    /// Toggles the panel open or closed, but only when IsPossibleActive allows it, which blocks
    /// toggles in mid-slide outside the wait room.
    /// </summary>
    void OnClickEnable()
    {
        if (IsPossibleActive() == false)
        {
            return;
        }

        m_Enabled = !m_Enabled;

        if (m_Enabled)
        {
            StartCoroutine("CoroutineShow");
        }
        else
        {
            // m_Enabled is false in this branch, so the target is always the hidden position.
            TweenPosition ATween = TweenPosition.Begin(m_TweenScale, 0.5f, m_Enabled ? m_RootPositionOnShow : m_RootPositionOnHide);
            ATween.method = UITweener.Method.BounceIn;
        }
    }

    #region GUIChatRoom
    /// <summary>
    /// Resets m_Enabled first. Only non-podium modes enable the collider and mark the panel open,
    /// while the podium mode snaps the panel to its hidden position.
    /// </summary>
    public void SetChatMode(MODE InMode, bool _bUseShowBtn = true)
    {
        m_Enabled = false;
        m_Mode = InMode;

        NGUITools.SetActive(m_ShowChatBtn.gameObject, _bUseShowBtn);

        if(InMode != MODE.PODIUM)
        {
            SetPopupStartPosition(UICamera.selectedObject);
            m_Collider.enabled = true;
            m_Enabled = true;
        }
        else
        {
            m_TweenScale.transform.localPosition = m_RootPositionOnHide;
        }


        // Any mode other than WAITROOM, including END, uses the podium set. m_ArrayButton needs at
        // least as many entries as the set has, 12 here, or the loop goes out of range.
        string[] AArraySpriteName = m_Mode == MODE.WAITROOM ? m_ArraySpriteNameWaitroom : m_ArraySpriteNamePodium;
        for (int i = 0; i < AArraySpriteName.Length; ++i)
        {
            m_ArrayButton[i].m_Emoticon.spriteName = AArraySpriteName[i];
            m_ArrayButton[i].m_Emoticon.MakePixelPerfect();
        }
    }

    void EVENT_GUI_PRESS_EMOTICON(int InEmoticonIndex)
    {
        // The chat is sent only with a network connection, an open panel and existing room data,
        // tagged with the local player's slot.
        if (ZpGlobals.Network && m_Enabled)
        {
            ZpRoomData Room = ZpGlobals.PlayerM.GetRoomData();
            if (Room)
                ZpGlobals.Network.SendTCP_Room_BroadcastChat(Room.m_SlotLocal, InEmoticonIndex);
        }

        // On the podium the panel slides shut through OnClickEnable. In the wait room it closes
        // the popup and broadcasts OnClickEnable.
        if (m_Mode == MODE.PODIUM)
        {
            OnClickEnable();
        }
        else
        {
            PressButton_Close();
            ZpEventListener.Broadcast("OnClickEnable");
        }
    }

    void EVENT_GUI_CHAT_ENABLE()
    {
        OnClickEnable();
    }
    #endregion
    #region IEnumerator
    /// <summary>
    /// Two-step show. It first dips 20 units below the current spot in 0.15 seconds, then eases to
    /// the shown position 0.1 seconds later. From (0,-175) that is (0,-195), then (0,110).
    /// </summary>
    IEnumerator CoroutineShow()
    {
        Vector3 ATargetPos = m_TweenScale.transform.localPosition;

        ZpGlobals.GlobalGUI.ShowMenu(
            true,
            m_TweenScale,
            0.15f, 0, ATargetPos,
            new Vector3(ATargetPos.x, ATargetPos.y - 20.0f, ATargetPos.z), true).method = UITweener.Method.Linear;

        yield return new WaitForSeconds(0.1f);

        ZpGlobals.GlobalGUI.ShowMenu(
            true,
            m_TweenScale,
            0.2f, 0, m_TweenScale.transform.localPosition,
            m_RootPositionOnShow, true).method = UITweener.Method.EaseIn;
    }
    #endregion

    public static string[] m_ArraySpriteNameWaitroom =
    {
        "wait_00", "wait_01", "wait_02", "wait_03",
        "wait_04", "wait_05", "wait_06", "wait_07",
        "wait_08", "wait_09", "wait_10", "wait_11",
    };

    public static string[] m_ArraySpriteNamePodium =
    {
        "podium_00", "podium_01", "podium_02", "podium_03",
        "podium_04", "podium_05", "podium_06", "podium_07",
        "podium_08", "podium_09", "podium_10", "podium_11",
    }; 

    /// <summary>
    /// Outside the wait room, toggling is allowed only when the panel rests at its shown or hidden
    /// position. Unity's Vector3 == allows only tiny differences.
    /// </summary>
    public override bool IsPossibleActive()
    {
        if (m_Mode == MODE.WAITROOM) return base.IsPossibleActive();

        if (m_TweenScale)
        {
            Vector3 APos = m_TweenScale.transform.localPosition;
            if (APos == m_RootPositionOnShow || APos == m_RootPositionOnHide) return true;
        }

        return false;
    }

    /// <summary>
    /// Activates the popup and plays the base alpha and scale tween from the given start position.
    /// </summary>
    public void Show(Vector3 _vStartPos)
    {
        NGUITools.SetActive(gameObject, true);

        GameObject ATweenObject = gameObject;
        SetStartCenterPosition(_vStartPos);
        ShowPopupTweenAlphaScale(
            ref ATweenObject, ref m_TweenScale, _vStartPos, null, null);
    }

    /// <summary>
    /// Deactivates the popup and re-enables the button that opened it through the base class.
    /// </summary>
    protected override void Close()
    {
        NGUITools.SetActive(gameObject, false);
        EnableButton();
    }

    /// <summary>
    /// Resting positions for the open and closed panel, read by the tweens and IsPossibleActive.
    /// </summary>
    Vector3 m_RootPositionOnShow = new Vector3(0.0f, 110.0f, 0.0f);
    Vector3 m_RootPositionOnHide = new Vector3(0.0f, -175, 0.0f);

    BoxCollider m_Collider;
    public ZpGUIChatButton[] m_ArrayButton;
    bool m_Enabled;

    MODE m_Mode = MODE.END;
}

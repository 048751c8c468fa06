/*
 * A nickname entry popup, used both for a first registration and for a later change. Awake fills
 * in the localized texts, shows a gray placeholder in the name label and registers this dialog as
 * a listener for "SetNickName". PressButton_Confirm checks the typed name and sends either a
 * register or an update request, depending on IsUpdate. SetNickName then takes the name and a
 * success flag from its parameter. On failure it shakes the dialog; on success it updates the
 * lobby labels and the cached user info, then closes the dialog.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZpInputNickName : ZpPopupDialogBase
{
    public UILabel m_LabelDescription;
    public UILabel m_LabelNickName;
    public UIButton m_ButtonClose;
    public UIButton m_ButtonOK;

    public Animation m_AnimationVibe;

    private bool m_IsUpdate = false;
    public bool IsUpdate
    {
        get { return (m_IsUpdate); }
        set { m_IsUpdate = value; }
    }


    /// <summary>
    /// This property has a setter only. Hiding the close button also moves the OK button to x = 0
    /// while keeping its y and z. Showing the button again does not move the OK button back.
    /// </summary>
    public bool m_bUseCloseBtn
    {
        set
        {
            NGUITools.SetActive(m_ButtonClose.gameObject, value);

            if(value == false)
            {
                Vector3 buttonPos = m_ButtonOK.transform.localPosition;
                m_ButtonOK.transform.localPosition = new Vector3(0f, buttonPos.y, buttonPos.z);
            }
        }
    }

    private string m_strNickName = string.Empty;

    private bool m_bSetSuccess = false;
    public bool bSetSuccess
    {
        set { m_bSetSuccess = value; }
        get { return m_bSetSuccess; }
    }

    private string m_strDefault;

    void Awake()
    {
        Initialize(true);
        SetIsStartCenterPosition(true, true);
        ZpEventListener.AddListener("SetNickName", this);


        m_LabelDescription.text = ZpGlobalText.Instance.GetString("NickName_FirstInput_Description");
        m_strDefault = ZpGlobalText.Instance.GetString("NickName_FirstInput_DefaultText");
        // PressButton_Confirm compares the label against m_strDefault, so confirming while the
        // placeholder is still shown does nothing.
        m_LabelNickName.text = m_strDefault;
        m_LabelNickName.color = Color.gray;

        UILabel localLabel = m_ButtonClose.GetComponentInChildren<UILabel>();
        if (localLabel)
        {
            localLabel.text = ZpGlobalText.Instance.GetString("Popup_Btn_Cancel");
        }

        localLabel = m_ButtonOK.GetComponentInChildren<UILabel>();
        if (localLabel)
        {
            localLabel.text = ZpGlobalText.Instance.GetString("Popup_Btn_OK");
        }

        m_AnimationVibe.Stop();
    }

    void SetNickName(ZpParameter param)
    {
        // The casts expect param[0] to be a string and param[1] to be a bool; any other types
        // throw an InvalidCastException.
        bool isSuccess = (bool)param[1];

        if (isSuccess == false)
        {
            // On failure the name is not stored and the dialog stays open.
            PlayVibrationEffect();
            return;
        }

        // Returning here leaves the dialog open and m_bSetSuccess unchanged.
        if (ZpGlobals.PlayerManagerIsNull())
        {
            return;
        }

        m_strNickName = (string)param[0];

        m_bSetSuccess = true;

        // only mainmenu scene
        if (ZpGlobals.SceneM && ZpGlobals.SceneM.MainMenuScene)
        {
            // The lobby labels are only touched when a scene manager and its main menu scene both
            // exist. The profile label and the success tweet additionally need the Profile to
            // exist.
            ZpUIHelper.AutoUILabelResize(ZpGlobals.SceneM.MainMenuScene.Lobby.m_leftMenu.m_labelNickName, m_strNickName, false);

            if (ZpGlobals.SceneM.MainMenuScene.Lobby.Profile)
            {
                // 닉네임 바뀌었을때 마이페이지 닉네임도 바꾸어 준다
                ZpUIHelper.AutoUILabelResize(ZpGlobals.SceneM.MainMenuScene.Lobby.Profile.m_LabelName, m_strNickName, false);

                ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobals.s_ScriptCSVGlobalText.GetString("NickName_Success_Change"), 3f);
            }
            
        }
        

        // The cached user info is updated even outside the main menu, and then the dialog closes.
        ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_NickName = m_strNickName;

        PressButton_Close();
    }

    void PlayVibrationEffect()
    {
        // Stopping first means repeated failures restart the 0.4 s shake instead of running
        // overlapping coroutines.
        StopCoroutine("CoroutinePlayVibrationEffect");
        StartCoroutine("CoroutinePlayVibrationEffect");
    }

    IEnumerator CoroutinePlayVibrationEffect()
    {
        m_AnimationVibe.Play();
        yield return new WaitForSeconds(0.4f);
        m_AnimationVibe.Stop();
    }

    void PressButton_Confirm()
    {
        if (m_LabelNickName.text == null)
        {
            Debug.Log("input nickname is null.");
            return;
        }

        // A CompareTo result of 0 means the label still holds the unchanged default text.
        if (m_LabelNickName.text.CompareTo(m_strDefault) == 0)
        {
            return;
        }

        // Only names of 2 to 8 characters pass. For example, "A" (1) and a 9-character name are
        // rejected, while an 8-character name is sent.
        if (m_LabelNickName.text.Length <= 1 || m_LabelNickName.text.Length > 8)
        {
            ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.TweetBox,
                                             ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None,
                                             ZpGlobalText.Instance.GetString("NickName_lengthError_Message"),
                                             string.Empty,
                                             string.Empty);
            return;
        }

        // IsUpdate picks the update request, passing false as its second argument. Otherwise the
        // first-time registration request is sent.
        if (IsUpdate)
        {
            ZpGlobals.Network.SendTCP_REQ_UpdateNickname(m_LabelNickName.text, false);
        }
        else
        {//first
            ZpGlobals.Network.SendTCP_REQ_RegistNickname(m_LabelNickName.text);
        }
    }

    /// <summary>
    /// Every close, including a cancel, sets m_bSetSuccess to true before the base class closes the
    /// dialog.
    /// </summary>
    public override bool PressButton_Close()
    {
        if (!ZpGlobals.GlobalGUIIsNull())
        {
            ZpGlobals.GlobalGUI.CloseTweetBox();
        }

        m_bSetSuccess = true;

        return base.PressButton_Close();
    }

    IEnumerator NickNameTrim()
    {      
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Replaces the label text with the GlobalGUI TrimString result, passing false as its flag.
    /// </summary>
    void TextTrim()
    {
        string Result = ZpGlobals.GlobalGUI.TrimString(m_LabelNickName.text, false);
        m_LabelNickName.text = Result;
    }
}

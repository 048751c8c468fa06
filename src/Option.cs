/*
 * Option screens built from serializable option kinds that share Initialize, Show and Close hooks:
 * PopupOption only switches its popup object on and off, while OptionGame ties a set of checkboxes
 * to values held by the ZpSettingManager singleton. OptionGame.Initialize copies each setting into
 * its checkbox and writes the localized caption; RefreshCheckbox copies them again and also moves
 * and re-skins the checkmarks through ChageStateCheck. Each Set method writes one setting when it
 * changes and shows a tooltip in a tweet box that the caller owns and passes by reference. Some
 * Set methods also apply sound, scene or server side effects.
 */
using System;
using System.Text;
using UnityEngine;

/// <summary>
/// The hooks are empty virtuals, so a subclass overrides only the ones it needs.
/// </summary>
[Serializable]
public abstract class Option {
    public OPTION_TYPE m_Type;

    public virtual void Initialize() { }
    public virtual void Show() { }
    public virtual void Close() { }
}

/// <summary>
/// Each hook checks m_Popup first, so an unassigned popup makes all three do nothing; Initialize
/// and Close both leave the popup hidden.
/// </summary>
[Serializable]
public class PopupOption : Option {
    public GameObject m_Popup;
    public UILabel m_LabelButton;
    public UILabel m_LabelTitle;

    public override void Initialize() {
        if (m_Popup) {
            NGUITools.SetActive(m_Popup, false);
        }
    }

    public override void Show() {
        if (m_Popup) {
            NGUITools.SetActive(m_Popup, true);
        }
    }

    public override void Close() {
        if (m_Popup) {
            NGUITools.SetActive(m_Popup, false);
        }
    }
}

/// <summary>
/// Holds one checkbox per setting; any checkbox left unassigned is skipped by Initialize and
/// RefreshCheckbox.
/// </summary>
[Serializable]
public class OptionGame : Option {
    /// <summary>
    /// Values run from 1 to 6, and ChageStateCheck appends the number to "btn_type_0", so BGM gives
    /// "btn_type_01" and PUSH gives "btn_type_06". Posting and SNS log-in have no entry, so their
    /// checkmarks are never moved or re-skinned.
    /// </summary>
    public enum OPIOTNMENU {
        BGM = 1,
        SFX,
        LOWSPEC,
        RECEIVE_MESSAGE,
        MYPIC,
        PUSH
    }

    public UICheckbox m_BGM;
    public UICheckbox m_SFX;
    public UICheckbox m_Posting;
    public UICheckbox m_SNSLogIn;
    public UICheckbox m_LowSpec;
    public UICheckbox m_Push;
    public UICheckbox m_ReceiveMessage;
    public UICheckbox m_ProfileImage;
    /// <summary>
    /// Only the y and z of these world positions are used: ChageStateCheck slides a checkmark to
    /// OnPosition's height when checked and to OffPosition's when not, keeping the checkmark's own
    /// x.
    /// </summary>
    public Transform OnPosition;
    public Transform OffPosition;

    /// <summary>
    /// Sets each checkbox from its setting and writes its localized caption, but doesn't call
    /// ChageStateCheck, so checkmark position and sprites stay as authored until RefreshCheckbox or
    /// a Set method runs.
    /// </summary>
    public override void Initialize() {
        base.Initialize();

        if (m_BGM) {
            m_BGM.isChecked = ZpSingleton<ZpSettingManager>.instance.BGM == Setting.ON;
            // BGM, SFX and low spec find their caption by child name; the other four take the
            // first UILabel found under the checkbox.
            UILabel localLabel = m_BGM.transform.FindChild("Label_BGM").GetComponent<UILabel>();
            if (localLabel) {
                ZpUIHelper.AutoUILabelResize(localLabel, ZpGlobalText.Instance.GetString("Option_Menu_BGM"), true);
            }
        }

        if (m_SFX) {
            m_SFX.isChecked = ZpSingleton<ZpSettingManager>.instance.EFFECT == Setting.ON;
            UILabel localLabel = m_SFX.transform.FindChild("Label_SFX").GetComponent<UILabel>();
            if (localLabel) {
                ZpUIHelper.AutoUILabelResize(localLabel, ZpGlobalText.Instance.GetString("Option_Menu_SFX"), true);
            }
        }

        if (m_LowSpec) {
            m_LowSpec.isChecked = ZpSingleton<ZpSettingManager>.instance.LOWSPEC_TEMP == Setting.ON;
            UILabel localLabel = m_LowSpec.transform.FindChild("Label_LowSpec").GetComponent<UILabel>();
            if (localLabel) {
                ZpUIHelper.AutoUILabelResize(localLabel, ZpGlobalText.Instance.GetString("Option_Menu_Low Spec"), true);
            }
        }

        if (m_Posting) {
            m_Posting.isChecked = ZpSingleton<ZpSettingManager>.instance.POSTING == Setting.ON;
            UILabel localLabel = m_Posting.GetComponentInChildren<UILabel>();
            if (localLabel) {
                ZpUIHelper.AutoUILabelResize(localLabel, ZpGlobalText.Instance.GetString("Option_Menu_Posting"), true);
            }
        }

        if (m_SNSLogIn) {
            m_SNSLogIn.isChecked = ZpSingleton<ZpSettingManager>.instance.SNSLOG == Setting.ON;
            UILabel localLabel = m_SNSLogIn.GetComponentInChildren<UILabel>();
            if (localLabel) {
                ZpUIHelper.AutoUILabelResize(localLabel, ZpGlobalText.Instance.GetString("Option_Menu_SNS Log"), true);
            }
        }

        if (m_ReceiveMessage) {
            // Both the player's option flag and the stored setting are logged, though only the
            // setting decides the checkbox here; SetReceiveMessage uses the flag as well.
            ZpLog.Normal(ZpLog.E_Category.Kakao, "[[ Kakao receive message ]] : " + ZpGlobals.PlayerM.isReceiveMessageKaKaoOption);
            ZpLog.Normal(ZpLog.E_Category.Kakao, "[[ Kakao receive message setting ]] : " + ZpSingleton<ZpSettingManager>.instance.RECEIVEMESSAGE);
            m_ReceiveMessage.isChecked = ZpSingleton<ZpSettingManager>.instance.RECEIVEMESSAGE == Setting.ON;
            UILabel localLabel = m_ReceiveMessage.GetComponentInChildren<UILabel>();
            if (localLabel) {
                ZpUIHelper.AutoUILabelResize(localLabel, ZpGlobalText.Instance.GetString("kakaomessage_opt_out"), true);
            }
        }

        if (m_ProfileImage) {
            m_ProfileImage.isChecked = ZpSingleton<ZpSettingManager>.instance.PROFILEIMGAE == Setting.ON;
            UILabel localLabel = m_ProfileImage.GetComponentInChildren<UILabel>();
            if (localLabel) {
                ZpUIHelper.AutoUILabelResize(localLabel, ZpGlobalText.Instance.GetString("Hide_Profile"), true);
            }
        }

        if (m_Push) {
            m_Push.isChecked = ZpSingleton<ZpSettingManager>.instance.PUSH == Setting.ON;
            UILabel localLabel = m_Push.GetComponentInChildren<UILabel>();
            if (localLabel) {
                ZpUIHelper.AutoUILabelResize(localLabel, ZpGlobalText.Instance.GetString("Device_Push_Message"), true);
            }
        }
    }

    /// <summary>
    /// Same setting-to-checkbox copy as Initialize, plus ChageStateCheck with the state just
    /// written, so each checkmark's position and sprites match it. Posting and SNS log-in only get
    /// isChecked because they have no OPIOTNMENU value.
    /// </summary>
    public void RefreshCheckbox() {
        if (m_BGM) {
            m_BGM.isChecked = ZpSingleton<ZpSettingManager>.instance.BGM == Setting.ON;
            ChageStateCheck(OPIOTNMENU.BGM, m_BGM.isChecked);
        }

        if (m_SFX) {
            m_SFX.isChecked = ZpSingleton<ZpSettingManager>.instance.EFFECT == Setting.ON;
            ChageStateCheck(OPIOTNMENU.SFX, m_SFX.isChecked);
        }

        if (m_LowSpec) {
            m_LowSpec.isChecked = ZpSingleton<ZpSettingManager>.instance.LOWSPEC_TEMP == Setting.ON;
            ChageStateCheck(OPIOTNMENU.LOWSPEC, m_LowSpec.isChecked);
        }

        if (m_Posting) {
            m_Posting.isChecked = ZpSingleton<ZpSettingManager>.instance.POSTING == Setting.ON;
        }

        if (m_SNSLogIn) {
            m_SNSLogIn.isChecked = ZpSingleton<ZpSettingManager>.instance.SNSLOG == Setting.ON;
        }

        if (m_ReceiveMessage) {
            m_ReceiveMessage.isChecked = ZpSingleton<ZpSettingManager>.instance.RECEIVEMESSAGE == Setting.ON;
            ChageStateCheck(OPIOTNMENU.RECEIVE_MESSAGE, m_ReceiveMessage.isChecked);
        }

        if (m_ProfileImage) {
            m_ProfileImage.isChecked = ZpSingleton<ZpSettingManager>.instance.PROFILEIMGAE == Setting.ON;
            ChageStateCheck(OPIOTNMENU.MYPIC, m_ProfileImage.isChecked);
        }

        if (m_Push) {
            m_Push.isChecked = ZpSingleton<ZpSettingManager>.instance.PUSH == Setting.ON;
            ChageStateCheck(OPIOTNMENU.PUSH, m_Push.isChecked);
        }
    }

    /// <summary>
    /// Each Set method starts with the same guard: when the stored value already equals the
    /// requested one it returns at once. Repeating a state therefore shows no tooltip and, here,
    /// doesn't touch the scene or the sound.
    /// </summary>
    public void SetBGM(bool _bChecked, ref ZpTweetBox _TweetBox) {
        if (ZpSingleton<ZpSettingManager>.instance.BGM == (_bChecked ? Setting.ON : Setting.OFF)) {
            return;
        }

        ZpSingleton<ZpSettingManager>.instance.BGM = _bChecked ? Setting.ON : Setting.OFF;
        // The main menu scene is told only when one exists; the sound control is switched either
        // way.
        if (null != ZpGlobals.SceneM.MainMenuScene) {
            ZpGlobals.SceneM.MainMenuScene.ChangeStateBGM(ZpSingleton<ZpSettingManager>.instance.BGM);
        }

        ZpOutGame_Sound_Control.ActiveBGMSound(_bChecked);
        // The tooltip key is built from the state, e.g. unchecking gives "Option_BGM_Off", which
        // GetTooltip turns into text.
        string toolTipText = "Option_BGM_" + (_bChecked ? "On" : "Off");
        showToolTip(toolTipText, ref _TweetBox);

        ChageStateCheck(OPIOTNMENU.BGM, _bChecked);
    }

    public void SetSFX(bool _bChecked, ref ZpTweetBox _TweetBox) {
        if (ZpSingleton<ZpSettingManager>.instance.EFFECT == (_bChecked ? Setting.ON : Setting.OFF)) {
            return;
        }

        ZpSingleton<ZpSettingManager>.instance.EFFECT = _bChecked ? Setting.ON : Setting.OFF;
        ZpOutGame_Sound_Control.ActiveEFFECTSound(_bChecked);
        string toolTipText = "Option_SFX_" + (_bChecked ? "On" : "Off");
        showToolTip(toolTipText, ref _TweetBox);

        ChageStateCheck(OPIOTNMENU.SFX, _bChecked);
    }

    /// <summary>
    /// Posting and SNS log-in only store the value and show a tooltip; no checkmark animation or
    /// network message follows.
    /// </summary>
    public void SetPosting(bool _bChecked, ref ZpTweetBox _TweetBox) {
        if (ZpSingleton<ZpSettingManager>.instance.POSTING == (_bChecked ? Setting.ON : Setting.OFF)) {
            return;
        }

        ZpSingleton<ZpSettingManager>.instance.POSTING = _bChecked ? Setting.ON : Setting.OFF;
        string toolTipText = "Option_Posting_" + (_bChecked ? "On" : "Off");
        showToolTip(toolTipText, ref _TweetBox);
    }

    public void SetSNSLogInOut(bool _bChecked, ref ZpTweetBox _TweetBox) {
        if (ZpSingleton<ZpSettingManager>.instance.SNSLOG == (_bChecked ? Setting.ON : Setting.OFF)) {
            return;
        }

        ZpSingleton<ZpSettingManager>.instance.SNSLOG = _bChecked ? Setting.ON : Setting.OFF;
        string toolTipText = "Option_SNSLog_" + (_bChecked ? "On" : "Off");
        showToolTip(toolTipText, ref _TweetBox);
    }

    public void SetLowSpec(bool _bChecked, ref ZpTweetBox _TweetBox) {
        if (ZpSingleton<ZpSettingManager>.instance.LOWSPEC_TEMP == (_bChecked ? Setting.ON : Setting.OFF)) {
            return;
        }

        ZpSingleton<ZpSettingManager>.instance.LOWSPEC_TEMP = _bChecked ? Setting.ON : Setting.OFF;
        string toolTipText = "Option_LowSpec_" + (_bChecked ? "On" : "Off");
        showToolTip(toolTipText, ref _TweetBox);

        ChageStateCheck(OPIOTNMENU.LOWSPEC, _bChecked);
    }

    public void SetReceiveMessage(bool _bChecked, ref ZpTweetBox _TweetBox) {
        if (ZpSingleton<ZpSettingManager>.instance.RECEIVEMESSAGE == (_bChecked ? Setting.ON : Setting.OFF)) {
            return;
        }

        ZpLog.Normal(ZpLog.E_Category.Kakao, "[[ Kakao receive message ]] : " + ZpGlobals.PlayerM.isReceiveMessageKaKaoOption);
        ZpLog.Normal(ZpLog.E_Category.Kakao, "[[ Kakao receive message setting ]] : " + ZpSingleton<ZpSettingManager>.instance.RECEIVEMESSAGE);
        // Turning the option on is refused when the player's option flag is false and the setting
        // is still OFF. The setting stays OFF, no server message is sent, and the checkbox is
        // negated, which puts a box the user just ticked back to unticked.
        if (!ZpGlobals.PlayerM.isReceiveMessageKaKaoOption &&
           ZpSingleton<ZpSettingManager>.instance.RECEIVEMESSAGE == Setting.OFF &&
           _bChecked) {
            ZpLog.Normal(ZpLog.E_Category.Kakao, "[[ Kakao message can't block ]]");
            if (m_ReceiveMessage != null) {
                m_ReceiveMessage.isChecked = !m_ReceiveMessage.isChecked;
            }

            // This text comes straight from the CSV global text by key rather than through
            // GetTooltip; the tweet box is created or reused just as showToolTip does it.
            string g_strToolTip = ZpGlobals.s_ScriptCSVGlobalText.GetString("KaKaotalk_Able_ReceiveMessage_Block");
            if (_TweetBox == null) {
                _TweetBox = ZpGlobals.GlobalGUI.CreateTweetBox(g_strToolTip, 3f);
            }
            else {
                _TweetBox.TweetMessage = g_strToolTip;
            }

            return;
        }

        ZpSingleton<ZpSettingManager>.instance.RECEIVEMESSAGE = _bChecked ? Setting.ON : Setting.OFF;

        string toolTipText = "Option_KakaoMessage_" + (_bChecked ? "On" : "Off");
        showToolTip(toolTipText, ref _TweetBox);

        ChageStateCheck(OPIOTNMENU.RECEIVE_MESSAGE, _bChecked);
        // The server is told only after a change that was accepted, when the network is in use.
        if (ZpGlobals.UsingNetwork) {
            ZpGlobals.Network.SendTCP_Option_ChangeReq(AldaRo.GameOption.KakaoMsg, _bChecked);
        }
    }

    public void SetProfileImage(bool _bChecked, ref ZpTweetBox _TweetBox) {
        if (ZpSingleton<ZpSettingManager>.instance.PROFILEIMGAE == (_bChecked ? Setting.ON : Setting.OFF)) {
            return;
        }

        ZpSingleton<ZpSettingManager>.instance.PROFILEIMGAE = _bChecked ? Setting.ON : Setting.OFF;
        string toolTipText = "Option_KaKaoProfile_" + (_bChecked ? "On" : "Off");
        showToolTip(toolTipText, ref _TweetBox);

        ChageStateCheck(OPIOTNMENU.MYPIC, _bChecked);

        // The profile image goes through its own SendTCP_ProfileImage call rather than the option
        // change request, and only while the network is in use.
        if (ZpGlobals.UsingNetwork) {
            ZpGlobals.Network.SendTCP_ProfileImage(_bChecked);
        }
    }

    public void SetPushMessage(bool _bChecked, ref ZpTweetBox _TweetBox) {
        if (ZpSingleton<ZpSettingManager>.instance.PUSH == (_bChecked ? Setting.ON : Setting.OFF)) {
            return;
        }

        ZpSingleton<ZpSettingManager>.instance.PUSH = _bChecked ? Setting.ON : Setting.OFF;

        string toolTipText = "Option_PushMessage_" + (_bChecked ? "On" : "Off");
        showToolTip(toolTipText, ref _TweetBox);

        ChageStateCheck(OPIOTNMENU.PUSH, _bChecked);

        // Sent with the MsgAlarm option, only when the network is in use.
        if (ZpGlobals.UsingNetwork) {
            ZpGlobals.Network.SendTCP_Option_ChangeReq(AldaRo.GameOption.MsgAlarm, _bChecked);
        }
    }

    /// <summary>
    /// Creates a tweet box only when the caller has none and stores it back through ref, so later
    /// calls from the same caller replace the message in that one box instead of opening another.
    /// </summary>
    public void showToolTip(string strTooltip, ref ZpTweetBox _TweetBox) {
        if (_TweetBox == null) {
            _TweetBox = ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetTooltip(strTooltip), 3f);
        }
        else {
            _TweetBox.TweetMessage = ZpGlobalText.Instance.GetTooltip(strTooltip);
        }
    }

    /// <summary>
    /// Animates one checkmark and swaps its sprites. For example, SFX checked builds
    /// "btn_type_02_on" for the mark and "btn_type_fg" for the background and slides the mark to
    /// OnPosition's height. Unchecked gives "btn_type_02_off", "btn_type_bg" and OffPosition.
    /// </summary>
    public void ChageStateCheck(OPIOTNMENU _enum, bool _bChecked) {
        UISprite checkMarkSprite, checkMarBGSprite;
        Transform checkmarkTransform = null;
        Vector3 moveCheckmarkPosition;

        var spriteName = new StringBuilder("btn_type_0");
        var bgSpriteName = new StringBuilder("btn_type_");
        spriteName.Append((int)_enum);
        switch (_enum) {
        case OPIOTNMENU.BGM:
            checkmarkTransform = m_BGM.transform;
            break;
        case OPIOTNMENU.SFX:
            checkmarkTransform = m_SFX.transform;
            break;
        case OPIOTNMENU.LOWSPEC:
            checkmarkTransform = m_LowSpec.transform;
            break;
        case OPIOTNMENU.RECEIVE_MESSAGE:
            checkmarkTransform = m_ReceiveMessage.transform;
            break;
        case OPIOTNMENU.MYPIC:
            checkmarkTransform = m_ProfileImage.transform;
            break;
        case OPIOTNMENU.PUSH:
            checkmarkTransform = m_Push.transform;
            break;
        }

        // An enum value outside the six cases leaves the transform null, and the method returns
        // without changing anything.
        if (checkmarkTransform == null) {
            return;
        }

        checkMarkSprite = checkmarkTransform.FindChild("Checkmark").GetComponent<UISprite>();
        checkMarBGSprite = checkmarkTransform.FindChild("Checkmark_Bg").GetComponent<UISprite>();

        // Both child sprites, Checkmark and Checkmark_Bg, are needed; if either has no UISprite an
        // error is logged and nothing changes.
        bool bReturn = checkMarkSprite == null || checkMarBGSprite == null;
        if (bReturn) {
            Debug.LogError(" if( checkmark == null || checkmark_BG == null ) ");
            return;
        }

        if (_bChecked) {
            spriteName.Append("_on");
            bgSpriteName.Append("fg");
            moveCheckmarkPosition = new Vector3(checkMarkSprite.transform.position.x, OnPosition.position.y, OnPosition.position.z);
        }
        else {
            spriteName.Append("_off");
            bgSpriteName.Append("bg");
            moveCheckmarkPosition = new Vector3(checkMarkSprite.transform.position.x, OffPosition.position.y, OffPosition.position.z);
        }

        // The move lasts 0.1 seconds and ignores time scale, so it still plays when the game's
        // time scale is zero. The sprite names below are set at once, while the move is still
        // under way.
        iTween.MoveTo(checkMarkSprite.gameObject, iTween.Hash(
            "position", moveCheckmarkPosition,
            "time", 0.1f,
            "ignoretimescale", true,
            "easetype", iTween.EaseType.easeInOutSine
        ));

        checkMarkSprite.spriteName = spriteName.ToString();
        checkMarBGSprite.spriteName = bgSpriteName.ToString();
    }
}

[Serializable]
public class OptionPlayTutorial : Option {
    public override void Initialize() {
        base.Initialize();
    }

    public void ReplayRaceTutorial() {
    }
}

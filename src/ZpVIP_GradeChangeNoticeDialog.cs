/*
 * Popup that animates the VIP badge stepping grade by grade from the previous grade to the current
 * one, then reveals an upgrade or downgrade message and effect. InitVIPinfo must supply the
 * previous grade before CoroutineStart reads it. If no grade was given, or the grade is unchanged,
 * the popup destroys itself. The OK button stays disabled until the animation ends, and then the
 * player's VIP change flag is cleared. On destroy, an optional event name passed to InitVIPinfo is
 * broadcast.
 */
using UnityEngine;

public class ZpVIP_GradeChangeNoticeDialog : ZpPopupDialogBase
{
    /// <summary>
    /// END marks that no previous grade was supplied, which makes CoroutineStart destroy the popup.
    /// </summary>
    private VIP_GRADE m_nPrevVIPGrade = VIP_GRADE.END;

    /// <summary>
    /// Event broadcast from OnDestroy when it is not empty.
    /// </summary>
    private string m_strCallFunction = string.Empty;

    public UILabel m_LabelMessage;

    public UISprite m_SpriteVIPicon;

    public UILabel m_LabelButton;

    public GameObject m_ObjUpgradeEffect;

    public GameObject m_ObjDowngradeEffect;

    private void Awake()
    {
        base.Initialize(true);
        base.SetIsStartCenterPosition(true, true);
        this.m_LabelButton.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("Popup_Btn_OK");
        // Effects start fully transparent and the upgrade effect's parent at zero scale, so the
        // tweens later can reveal them.
        TweenAlpha.Begin(this.m_ObjUpgradeEffect, 0f, 0f);
        TweenAlpha.Begin(this.m_ObjDowngradeEffect, 0f, 0f);
        this.m_ObjUpgradeEffect.transform.parent.localScale = Vector3.zero;
        this.m_LabelMessage.enabled = false;
    }

    protected override void StartActionWithStart()
    {
        base.StartActionWithStart();
        base.StartCoroutine("CoroutineStart");
    }

    private System.Collections.IEnumerator CoroutineStart()
    {
        VIP_GRADE eCurrentVIP = ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_VIPInfo.m_VipGrade;
        if (this.m_nPrevVIPGrade == eCurrentVIP || this.m_nPrevVIPGrade == VIP_GRADE.END)
        {
            UnityEngine.Object.Destroy(base.gameObject);
        }
        else
        {
            this.SetButtonEnable(false);
            this.LoadVIPtexture(this.m_nPrevVIPGrade);
            Vector3 vTexPos = this.m_SpriteVIPicon.transform.localPosition;
            Vector3 vGapPos = new Vector3(0f, 90f, 0f);
            Vector3 vShowPos = Vector3.zero;
            Vector3 vHidePos = Vector3.zero;
            int nSign = 0;
            // On upgrade, each badge enters from 90 units above and leaves downward. On downgrade
            // the directions are reversed.
            bool bUpgrade = this.m_nPrevVIPGrade < eCurrentVIP;
            if (bUpgrade)
            {
                nSign = 1;
                vShowPos = vTexPos + vGapPos;
                vHidePos = vTexPos - vGapPos;
                this.m_LabelTitle.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("Vip_Gradeup_Popup_Title");
                ZpEventListener.Broadcast("SendRqRefreshVIPShopItemList", new object[0]);
            }
            else
            {
                nSign = -1;
                vShowPos = vTexPos - vGapPos;
                vHidePos = vTexPos + vGapPos;
                this.m_LabelTitle.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("Vip_Gradedown_Popup_Title");
            }
            yield return new WaitForEndOfFrame();
            while (!base.IsPossibleActive())
            {
                yield return null;
            }
            yield return new WaitForSeconds(1f);

            // Walks from the previous grade to the current one. For 2 to 5: badge 2 slides out, 3
            // and 4 slide through, and 5 bounces into the rest position. After that i becomes 6
            // and the loop ends.
            int i = bUpgrade ? Mathf.Min((int)this.m_nPrevVIPGrade, (int)eCurrentVIP) : Mathf.Max((int)this.m_nPrevVIPGrade, (int)eCurrentVIP);
            int nCount = bUpgrade ? Mathf.Max((int)this.m_nPrevVIPGrade, (int)eCurrentVIP) : Mathf.Min((int)this.m_nPrevVIPGrade, (int)eCurrentVIP);
            int nStart = i;
            while (true)
            {
                // Only the first badge starts at the rest position. Later ones are placed at the
                // entry side first.
                if (i != nStart)
                {
                    this.m_SpriteVIPicon.transform.localPosition = vShowPos;
                }
                bool bRunning = i != nCount;
                TweenPosition tweenPos = TweenPosition.Begin(this.m_SpriteVIPicon.gameObject, 0.4f, (i != nCount) ? vHidePos : vTexPos);
                tweenPos.method = (bRunning ? UITweener.Method.Linear : UITweener.Method.BounceIn);
                yield return new WaitForSeconds(0.4f);
                i += nSign;
                if ((bUpgrade && i > nCount) || (!bUpgrade && i < nCount))
                {
                    break;
                }
                this.LoadVIPtexture((VIP_GRADE)i);
            }

            this.m_LabelMessage.enabled = true;
            Vector3 vMessageScale = this.m_LabelMessage.transform.localScale;
            this.m_LabelMessage.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
            // The message pops from a tenth of its size back to its original scale.
            TweenScale.Begin(this.m_LabelMessage.gameObject, 0.4f, vMessageScale).method = UITweener.Method.BounceIn;
            
            if (this.m_nPrevVIPGrade < eCurrentVIP)
            {
                NGUITools.SetActiveSelf(this.m_ObjUpgradeEffect, true);
                TweenAlpha.Begin(this.m_ObjUpgradeEffect, 0.4f, 1f);
                TweenScale.Begin(this.m_ObjUpgradeEffect.transform.parent.gameObject, 0.2f, Vector3.one);
                TweenRotation.Begin(this.m_ObjUpgradeEffect, 2f, Quaternion.Euler(0f, 0f, 180f)).style = UITweener.Style.Loop;
                this.m_LabelMessage.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("Vip_Greadeup_Description");
            }
            else if (this.m_nPrevVIPGrade > eCurrentVIP)
            {
                NGUITools.SetActiveSelf(this.m_ObjDowngradeEffect, true);
                TweenAlpha.Begin(this.m_ObjDowngradeEffect, 0.4f, 1f);
                this.m_LabelMessage.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("Vip_Gradedown_Popup_Description");
            }
            // Keeps the OK button off for 2 seconds so the effects can play.
            yield return new WaitForSeconds(2f);
            this.SetButtonEnable(true);
            ZpGlobals.PlayerM.VIPGradeChange = VIPUpgrade.NONE;
        }
        yield break;
    }

    private void OnDestroy()
    {
        if (this.m_strCallFunction != string.Empty)
        {
            ZpEventListener.Broadcast(this.m_strCallFunction, new object[0]);
        }
    }

    /// <summary>
    /// Parameter 0 is the previous grade as an int and parameter 1 is the event name. Missing
    /// entries keep their defaults.
    /// </summary>
    public void InitVIPinfo(ZpParameter _Parms)
    {
        if (_Parms != null && _Parms.Length() > 0)
        {
            this.m_nPrevVIPGrade = (VIP_GRADE)((int)_Parms[0]);
        }
        if (_Parms != null && _Parms.Length() > 1)
        {
            this.m_strCallFunction = (string)_Parms[1];
        }
    }

    private void LoadVIPtexture(VIP_GRADE _eGrade)
    {
        this.m_SpriteVIPicon.spriteName = ZpItemUtil.GetVIPIconName(_eGrade);
        // Resizes the sprite to the new icon's native size.
        this.m_SpriteVIPicon.MakePixelPerfect();
    }
}

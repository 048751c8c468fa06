/*
 * Shows a countdown number that counts down once per second to 1, with a sound and a scale punch
 * on each tick. Show(true) turns the object on and restarts OnEffectUpdate, and Show(false) stops
 * it and hides the object. The sprite name comes from the COUNT_SPRITE enum, so a count must lie
 * between 1 and 9 to match a defined name.
 */
using System.Collections;
using UnityEngine;

public class ZpGUICountDownNumbers : MonoBehaviour
{
    private int m_MaxCount = 9;
    private int m_Count;
    public UISprite SpriteCount;
    private bool IsUpdate;
    private Vector3 regLocalScale;

    private void Awake()
    {
        NGUITools.SetActive(this.gameObject, false);
        Vector3 localScale = this.SpriteCount.transform.localScale;
        // Saves the sprite's design scale, which the punch on each tick doubles and then returns
        // to.
        this.regLocalScale = new Vector3(localScale.x, localScale.y, localScale.z);
    }

    public void Show(bool isShow, int start_count)
    {
         this.m_Count = start_count;
        Debug.LogError("In Countdown Show(false)");
        if (isShow)
        {
            NGUITools.SetActive(this.gameObject, isShow);
            base.StopCoroutine("OnEffectUpdate");
            base.StartCoroutine("OnEffectUpdate");
        }
        else
        {
            base.StopCoroutine("OnEffectUpdate");
            Debug.LogWarning("Coroutine is false");
            base.gameObject.SetActive(false);
            // IsUpdate is true only while the count loop is running, so the zero-scale tween is
            // started only when a countdown is cut short.
            if (this.IsUpdate)
            {
                TweenScale scale = TweenScale.Begin(base.gameObject, 0.01f, Vector3.zero);
                scale.method = UITweener.Method.EaseIn;
                this.IsUpdate = false;
            }
        }
    }

    /// <summary>
    /// Example: starting at 3, it shows 03, 02 and 01, one second apart. Then the count drops to 0,
    /// the loop ends, m_Count resets to m_MaxCount, and the object shrinks away over 0.2 s.
    /// </summary>
    private System.Collections.IEnumerator OnEffectUpdate()
    {
        this.IsUpdate = true;
        base.transform.localScale = Vector3.zero;
        this.SpriteCount.transform.localScale = Vector3.zero;
        TweenScale scale = TweenScale.Begin(base.gameObject, 0.5f, Vector3.one);
        scale.method = UITweener.Method.BounceIn;
        yield return new WaitForSeconds(0.6f);
        while (this.IsUpdate)
        {
            ZpSoundControlManager.PlaySound(false, "MENU_BTN_PRESS_2");
            ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.UI_SMALL);
            this.SpriteCount.spriteName = ((COUNT_SPRITE) this.m_Count).ToString();
            // Each tick starts at double size and shrinks back to the saved scale over 0.4 s.
            this.SpriteCount.transform.localScale = this.regLocalScale * 2f;
            TweenScale.Begin(this.SpriteCount.gameObject, 0.4f, this.regLocalScale);
            yield return new WaitForSeconds(1f);
            this.m_Count--;
            if (this.m_Count < 1)
            {
                this.IsUpdate = false;
                this.m_Count = this.m_MaxCount;
                this.SpriteCount.transform.localScale = this.regLocalScale;
            }
        }

        TweenScale.Begin(base.gameObject, 0.2f, Vector3.zero).method = UITweener.Method.EaseIn;
        yield return new WaitForSeconds(0.2f);

        NGUITools.SetActive(this.gameObject, true);
    }

    /// <summary>
    /// Write-only. The value is used only when a finished countdown resets m_Count.
    /// </summary>
    public int MaxCount
    {
        set
        {
            this.m_MaxCount = value;
        }
    }

    private enum COUNT_SPRITE
    {
        count_retire01 = 1,
        count_retire02 = 2,
        count_retire03 = 3,
        count_retire04 = 4,
        count_retire05 = 5,
        count_retire06 = 6,
        count_retire07 = 7,
        count_retire08 = 8,
        count_retire09 = 9
    }
}

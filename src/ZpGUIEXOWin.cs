/*
 * When EVENT_GUI_RESULT_EXO_WIN fires, waits 1 s, then shows every child sprite and the reward
 * label with its text. After 3 s it fades every widget out over 0.5 s. One second after the fade
 * starts, the GameObject is destroyed, and OnDestroy removes the listener. Each instance therefore
 * shows the reward at most once.
 */
using System.Collections;
using UnityEngine;

public class ZpGUIEXOWin : MonoBehaviour
{
    public UILabel m_LableRewardEXO;

    private IEnumerator CoroutineSplash()
    {
        yield return new WaitForSeconds(1f);
        UISprite[] ArraySpriteEX = base.gameObject.GetComponentsInChildren<UISprite>();
        foreach (UISprite ASprite in ArraySpriteEX)
        {
            ASprite.enabled = true;
        }

        m_LableRewardEXO.enabled = true;
        m_LableRewardEXO.text = ZpApplicationTxt.exo_win_event_reward.ToString();

        yield return new WaitForSeconds(3f);
        UIWidget[] ArrayWidgetEXO = base.gameObject.GetComponentsInChildren<UIWidget>();
        foreach (UIWidget AWidget in ArrayWidgetEXO)
        {
            TweenAlpha.Begin(AWidget.gameObject, 0.5f, 0f);
        }
        yield return new WaitForSeconds(1f);
        Destroy(base.gameObject);
    }

    private void EVENT_GUI_RESULT_EXO_WIN()
    {
        base.StartCoroutine("CoroutineSplash");
    }

    private void OnDestroy()
    {
        ZpEventListener.RemoveListener(this);
    }

    private void Start()
    {
        ZpEventListener.AddListener("EVENT_GUI_RESULT_EXO_WIN", this);
    }
}

/*
 * On EVENT_GUI_TIMEATTACK_BEST_RECORD, switches on every child sprite and fades the object in. It
 * bounces the scale up from half size, holds for three seconds, then fades out over 0.5 s. The
 * listener is registered in Start and removed in OnDestroy.
 */
using System.Collections;
using UnityEngine;

public class ZpGUIBestRecord : MonoBehaviour
{
    private IEnumerator CoroutineSplash()
    {
        UISprite[] ArraySpriteEX = base.gameObject.GetComponentsInChildren<UISprite>();
        foreach (UISprite ASprite in ArraySpriteEX)
        {
            ASprite.enabled = true;
        }
        TweenAlphas.Begin(base.gameObject, 0.1f, 1f);

        // The target scale is read from the current localScale each time, so the bounce ends at
        // whatever scale the object has then.
        Vector3 AScaleLocal = base.transform.localScale;
        TweenScale ATween = TweenScale.Begin(base.gameObject, 0.5f, AScaleLocal);
        ATween.from = AScaleLocal * 0.5f;
        ATween.method = UITweener.Method.BounceIn;
        yield return new WaitForSeconds(3f);
        TweenAlphas.Begin(base.gameObject, 0.5f, 0f);
    }


    private void EVENT_GUI_TIMEATTACK_BEST_RECORD()
    {
        base.StartCoroutine("CoroutineSplash");
    }

    private void OnDestroy()
    {
        ZpEventListener.RemoveListener(this);
    }

    private void Start()
    {
        ZpEventListener.AddListener("EVENT_GUI_TIMEATTACK_BEST_RECORD", this);
    }
}

using UnityEngine;

/// <summary>
/// Base of the tutorial screens: the small pop, fade and pulse animations their steps use, and the
/// step timings, which a screen may shorten.
/// </summary>
public class ZpGUITutorial_ANIM : MonoBehaviour
{
	protected float m_ConstStepWaitTime = 0.35f;		// a pop-up, and the pause between steps
	protected float m_ConstStepDispearTime = 0.5f;		// a fade-out
	protected float m_ConstScaleAniTime = 0.35f;		// a scale-in
	protected float m_ConstPingPongTime = 0.5f;			// one beat of a pulse

	/// <summary>
	/// Shows the target and lets it grow to its scale from a tenth of it.
	/// </summary>
	protected virtual TweenScale EnablePopupAnimation(GameObject target)
	{
		NGUITools.SetActive(target, true);
		Vector3 localScale = target.transform.localScale;
		TweenScale scale = TweenScale.Begin(target, m_ConstStepWaitTime, localScale);
		scale.method = UITweener.Method.EaseOut;
		scale.from = localScale * 0.1f;
		return scale;
	}

	/// <summary>
	/// Shows the target and fades it in.
	/// </summary>
	protected void EnableFadeInAnimation(GameObject target)
	{
		NGUITools.SetActive(target, true);
		TweenAlpha tween = TweenAlpha.Begin(target, m_ConstStepWaitTime, 1f);
		tween.from = 0f;
	}

	/// <summary>
	/// Fades the target out and hides it when the fade ends.
	/// </summary>
	protected virtual void DisableFadeOutAnimation(GameObject target)
	{
		TweenAlpha tween = TweenAlpha.Begin(target, m_ConstStepDispearTime, 0f);
		tween.onFinished = HideFadedOut;
	}

	void HideFadedOut(UITweener tween)
	{
		NGUITools.SetActive(tween.gameObject, false);
	}

	/// <summary>
	/// Shows the target and scales it in to full size.
	/// </summary>
	protected TweenScale EnableScaleAnimation(GameObject target)
	{
		NGUITools.SetActive(target, true);
		TweenScale tween = TweenScale.Begin(target, m_ConstScaleAniTime, Vector3.one);
		tween.from = Vector3.zero;
		tween.method = UITweener.Method.EaseOut;
		return tween;
	}

	/// <summary>
	/// Pulses the target's scale a tenth above its current scale and back, until disabled.
	/// </summary>
	protected void EnableScalePingPongAnimation(GameObject target)
	{
		NGUITools.SetActive(target, true);
		Vector3 localScale = target.transform.localScale;
		TweenScale tween = TweenScale.Begin(target, m_ConstPingPongTime, localScale * 1.1f);
		tween.from = localScale;
		tween.style = UITweener.Style.PingPong;
	}

	/// <summary>
	/// Stops the pulse; the caller puts the scale back.
	/// </summary>
	protected void DisableScalePingPongAnimation(GameObject target)
	{
		TweenScale tween = target.GetComponent<TweenScale>();
		if (tween != null)
			tween.enabled = false;
	}
}

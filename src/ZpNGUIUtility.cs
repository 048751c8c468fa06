using UnityEngine;

/// <summary>
/// Helpers between screen pixels and the NGUI root's virtual screen.
/// </summary>
public class ZpNGUIUtility
{
	/// <summary>
	/// The factor from screen pixels to the units of an NGUI root of this manual height.
	/// </summary>
	public static float GetScreenToNGUIScreen_MULTI(int manualHeight)
	{
		return (float)manualHeight / Screen.height;
	}

	/// <summary>
	/// Sets the scale to from at once, then tweens it to to.
	/// </summary>
	public static void TweenScaleImmediate(GameObject go, float duration, Vector3 from, Vector3 to, UITweener.Method method, UITweener.Style style)
	{
		go.transform.localScale = from;
		TweenScale tween = TweenScale.Begin(go, duration, to);
		tween.from = from;
		tween.method = method;
		tween.style = style;
	}
}

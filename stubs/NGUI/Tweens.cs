// Stand-in replacing the NGUI toolkit: tweens and springs. Written from the game's callers in src.
// They run on the engine's frame loop: each Update moves the value by Time.deltaTime, and a tween
// that ends calls onFinished and callWhenFinished on eventReceiver.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseIn,
		EaseOut,
		EaseInOut,
		BounceIn,
		BounceOut,
	}

	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	public delegate void OnFinished(UITweener tween);

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public AnimationCurve animationCurve;
	public bool ignoreTimeScale = true;
	public float delay;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	public OnFinished onFinished;

	private float m_factor;
	private float m_amountPerDelta = 1f;
	private float m_startTime = -1f;

	private float amountPerDelta
	{
		get { return (duration > 0f) ? Mathf.Abs(1f / duration) * Mathf.Sign(m_amountPerDelta) : 1000f * Mathf.Sign(m_amountPerDelta); }
	}

	void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		float time = ignoreTimeScale ? Time.realtimeSinceStartup : Time.time;
		if (m_startTime < 0f)
		{
			m_startTime = time + delay;
		}
		if (time < m_startTime)
		{
			return;
		}
		m_factor += amountPerDelta * delta;
		if (style == Style.Loop)
		{
			if (m_factor > 1f)
			{
				m_factor -= Mathf.Floor(m_factor);
			}
		}
		else if (style == Style.PingPong)
		{
			if (m_factor > 1f)
			{
				m_factor = 1f - (m_factor - Mathf.Floor(m_factor));
				m_amountPerDelta = -m_amountPerDelta;
			}
			else if (m_factor < 0f)
			{
				m_factor = -m_factor;
				m_factor -= Mathf.Floor(m_factor);
				m_amountPerDelta = -m_amountPerDelta;
			}
		}
		if (style == Style.Once && (m_factor > 1f || m_factor < 0f))
		{
			m_factor = Mathf.Clamp01(m_factor);
			Sample(m_factor, true);
			enabled = false;
			if (onFinished != null)
			{
				onFinished(this);
			}
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			{
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
			}
			return;
		}
		Sample(m_factor, false);
	}

	void Sample(float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);
		switch (method)
		{
		case Method.EaseIn:
			val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
			break;
		case Method.EaseOut:
			val = Mathf.Sin(0.5f * Mathf.PI * val);
			break;
		case Method.EaseInOut:
			val = val - Mathf.Sin(2f * Mathf.PI * val) / (2f * Mathf.PI);
			break;
		case Method.BounceIn:
			val = 1f - BounceOut(1f - val);
			break;
		case Method.BounceOut:
			val = BounceOut(val);
			break;
		}
		if (animationCurve != null && animationCurve.length > 0)
		{
			val = animationCurve.Evaluate(val);
		}
		OnUpdate(val, isFinished);
	}

	// A ball dropped from 1 that bounces three times, landing at 1.
	static float BounceOut(float t)
	{
		if (t < 1f / 2.75f)
		{
			return 7.5625f * t * t;
		}
		if (t < 2f / 2.75f)
		{
			t -= 1.5f / 2.75f;
			return 7.5625f * t * t + 0.75f;
		}
		if (t < 2.5f / 2.75f)
		{
			t -= 2.25f / 2.75f;
			return 7.5625f * t * t + 0.9375f;
		}
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}

	// Plays forward (from the start) or backward (from the end).
	public void Play(bool forward)
	{
		m_amountPerDelta = forward ? 1f : -1f;
		enabled = true;
	}

	// Back to the start of the direction it plays in, waiting its delay again.
	public void Reset()
	{
		m_factor = (m_amountPerDelta < 0f) ? 1f : 0f;
		m_startTime = -1f;
		Sample(m_factor, false);
	}

	// Takes the timing of another tween, so both move in step.
	public void SetTweenInfo(UITweener tween)
	{
		duration = tween.duration;
		delay = tween.delay;
		method = tween.method;
		style = tween.style;
		m_factor = tween.m_factor;
		m_amountPerDelta = tween.m_amountPerDelta;
		m_startTime = tween.m_startTime;
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	// Begin's last step: a tween of no duration takes its end value at once and stops.
	protected static T EndIfInstant<T>(T comp) where T : UITweener
	{
		if (comp.duration <= 0f)
		{
			comp.OnUpdate(1f, true);
			comp.enabled = false;
		}
		return comp;
	}

	// Starts a tween of type T on the object from its first frame, with no finished callbacks.
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null)
		{
			comp = go.AddComponent<T>();
		}
		comp.m_startTime = -1f;
		comp.m_factor = 0f;
		comp.m_amountPerDelta = 1f;
		comp.duration = duration;
		comp.style = Style.Once;
		comp.animationCurve = null;
		comp.eventReceiver = null;
		comp.callWhenFinished = null;
		comp.onFinished = null;
		comp.enabled = true;
		return comp;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localPosition = from * (1f - factor) + to * factor;
	}

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.from = go.transform.localPosition;
		comp.to = pos;
		return EndIfInstant(comp);
	}

	public static TweenPosition Begin(GameObject go, float duration, Vector3 from, Vector3 to, Method method)
	{
		TweenPosition comp = Begin(go, duration, to);
		comp.from = from;
		comp.method = method;
		return comp;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localScale = from * (1f - factor) + to * factor;
	}

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = Begin<TweenScale>(go, duration);
		comp.from = go.transform.localScale;
		comp.to = scale;
		return EndIfInstant(comp);
	}
}

// Fades the widget on the object, or else its panel.
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	public float alpha
	{
		get
		{
			UIWidget w = GetComponent<UIWidget>();
			if (w != null)
			{
				return w.alpha;
			}
			UIPanel p = GetComponent<UIPanel>();
			return (p != null) ? p.alpha : 1f;
		}
		set
		{
			UIWidget w = GetComponent<UIWidget>();
			if (w != null)
			{
				w.alpha = value;
				return;
			}
			UIPanel p = GetComponent<UIPanel>();
			if (p != null)
			{
				p.alpha = value;
			}
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		alpha = Mathf.Lerp(from, to, factor);
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		comp.from = comp.alpha;
		comp.to = alpha;
		return EndIfInstant(comp);
	}

	public static TweenAlpha Begin(GameObject go, float duration, float from, float to, Style style, Method method)
	{
		TweenAlpha comp = Begin(go, duration, to);
		comp.from = from;
		comp.style = style;
		comp.method = method;
		return comp;
	}
}

// Fades every widget under the object together.
public class TweenAlphas : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		float a = Mathf.Lerp(from, to, factor);
		foreach (UIWidget w in GetComponentsInChildren<UIWidget>(true))
		{
			w.alpha = a;
		}
	}

	public static TweenAlphas Begin(GameObject go, float duration, float alpha)
	{
		TweenAlphas comp = Begin<TweenAlphas>(go, duration);
		UIWidget w = go.GetComponentInChildren<UIWidget>();
		comp.from = (w != null) ? w.alpha : 1f;
		comp.to = alpha;
		return EndIfInstant(comp);
	}

	public static TweenAlphas Begin(GameObject go, float duration, float from, float to, Style style, Method method)
	{
		TweenAlphas comp = Begin(go, duration, to);
		comp.from = from;
		comp.style = style;
		comp.method = method;
		return comp;
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null)
		{
			w.color = Color.Lerp(from, to, factor);
		}
	}

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor comp = Begin<TweenColor>(go, duration);
		UIWidget w = go.GetComponent<UIWidget>();
		comp.from = (w != null) ? w.color : Color.white;
		comp.to = color;
		return EndIfInstant(comp);
	}
}

public class TweenRotation : UITweener
{
	public Quaternion from = Quaternion.identity;
	public Quaternion to = Quaternion.identity;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localRotation = Quaternion.Slerp(from, to, factor);
	}

	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		TweenRotation comp = Begin<TweenRotation>(go, duration);
		comp.from = go.transform.localRotation;
		comp.to = rot;
		return EndIfInstant(comp);
	}
}

// Moves the object from one transform's place, turn and size to another's.
public class TweenTransform : UITweener
{
	public Transform from;
	public Transform to;

	private Vector3 m_pos;
	private Quaternion m_rot;
	private Vector3 m_scale;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		if (to == null)
		{
			return;
		}
		Vector3 pos = (from != null) ? from.position : m_pos;
		Quaternion rot = (from != null) ? from.rotation : m_rot;
		Vector3 scale = (from != null) ? from.localScale : m_scale;
		transform.position = pos * (1f - factor) + to.position * factor;
		transform.rotation = Quaternion.Slerp(rot, to.rotation, factor);
		transform.localScale = scale * (1f - factor) + to.localScale * factor;
	}

	public static TweenTransform Begin(GameObject go, float duration, Transform to)
	{
		return Begin(go, duration, null, to);
	}

	public static TweenTransform Begin(GameObject go, float duration, Transform from, Transform to)
	{
		TweenTransform comp = Begin<TweenTransform>(go, duration);
		comp.m_pos = go.transform.position;
		comp.m_rot = go.transform.rotation;
		comp.m_scale = go.transform.localScale;
		comp.from = from;
		comp.to = to;
		return EndIfInstant(comp);
	}
}

// A tween of a plain number, read through factor.
public class TweenFactor : UITweener
{
	public float from;
	public float to = 1f;
	public float factor;

	protected override void OnUpdate(float val, bool isFinished)
	{
		factor = Mathf.Lerp(from, to, val);
	}

	public static TweenFactor Begin(GameObject go, float duration, float from, float to)
	{
		TweenFactor comp = Begin<TweenFactor>(go, duration);
		comp.from = from;
		comp.to = to;
		comp.factor = from;
		return EndIfInstant(comp);
	}

	public static TweenFactor Begin(GameObject go, float duration, float from, float to, Method method)
	{
		TweenFactor comp = Begin(go, duration, from, to);
		comp.method = method;
		return comp;
	}

	public static TweenFactor Begin(GameObject go, float duration, float from, float to, Method method, Style style)
	{
		TweenFactor comp = Begin(go, duration, from, to, method);
		comp.style = style;
		return comp;
	}
}

// Springs a draggable panel's contents to a place, moving its clip range the other way.
public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	void Update()
	{
		Transform trans = transform;
		Vector3 before = trans.localPosition;
		Vector3 after = NGUIMath.SpringLerp(before, target, strength, Time.deltaTime);
		bool done = (after - target).magnitude < 0.01f;
		if (done)
		{
			after = target;
			enabled = false;
		}
		trans.localPosition = after;
		Vector3 offset = after - before;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
		{
			Vector4 cr = panel.clipRange;
			cr.x -= offset.x;
			cr.y -= offset.y;
			panel.clipRange = cr;
		}
		UIDraggablePanel drag = GetComponent<UIDraggablePanel>();
		if (drag != null)
		{
			drag.UpdateScrollbars();
		}
		if (done && onFinished != null)
		{
			onFinished();
		}
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null)
		{
			sp = go.AddComponent<SpringPanel>();
		}
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength, OnFinished onFinished)
	{
		SpringPanel sp = Begin(go, pos, strength);
		sp.onFinished = onFinished;
		return sp;
	}
}

// Springs an object to a place, in its parent's space or the world's.
public class SpringPosition : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public bool worldSpace;
	public bool ignoreTimeScale;

	void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		Vector3 now = worldSpace ? transform.position : transform.localPosition;
		Vector3 next = NGUIMath.SpringLerp(now, target, strength, delta);
		if ((next - target).magnitude < 0.01f)
		{
			next = target;
			enabled = false;
		}
		if (worldSpace)
		{
			transform.position = next;
		}
		else
		{
			transform.localPosition = next;
		}
	}

	public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPosition sp = go.GetComponent<SpringPosition>();
		if (sp == null)
		{
			sp = go.AddComponent<SpringPosition>();
		}
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}
}

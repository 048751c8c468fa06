// Stand-in for the iTween tweening plug-in (iTween, iTweenPath): MoveTo and RotateBy run on the frame loop and send "oncomplete" when done.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Each call adds a tween component to the target that moves it along "path" (or to "position")
/// or turns it by "x", "y", "z" whole turns over "time" seconds (one second if not given), eased
/// by "easetype". "looptype" loop starts the tween again at each end; otherwise the tween removes
/// itself and sends "oncomplete" with "oncompleteparams" to "oncompletetarget" (the target if not
/// given). "islocal" moves in the parent's space, "ignoretimescale" counts real time.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInOutSine,
	}

	public enum LoopType
	{
		loop,
	}

	Hashtable m_Args;
	Vector3[] m_Path;
	Vector3 m_RotateFrom;
	Vector3 m_RotateBy;
	bool m_Rotate;
	float m_Time = 1.0f;
	float m_Elapsed;
	float m_LastRealtime;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, args);
		tween.m_Path = args["path"] as Vector3[];
		if (tween.m_Path == null)
		{
			Vector3 from = tween.IsLocal ? target.transform.localPosition : target.transform.position;
			tween.m_Path = new Vector3[] { from, (Vector3)args["position"] };
		}
	}

	public static void RotateBy(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, args);
		tween.m_Rotate = true;
		tween.m_RotateFrom = target.transform.localEulerAngles;
		tween.m_RotateBy = new Vector3(Turns(args, "x"), Turns(args, "y"), Turns(args, "z")) * 360.0f;
	}

	static iTween Launch(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.m_Args = args;
		if (args.ContainsKey("time"))
		{
			tween.m_Time = Convert.ToSingle(args["time"]);
		}
		tween.m_LastRealtime = Time.realtimeSinceStartup;
		return tween;
	}

	static float Turns(Hashtable args, string axis)
	{
		return args.ContainsKey(axis) ? Convert.ToSingle(args[axis]) : 0.0f;
	}

	bool IsLocal
	{
		get { return m_Args.ContainsKey("islocal") && (bool)m_Args["islocal"]; }
	}

	void Update()
	{
		float realtime = Time.realtimeSinceStartup;
		bool ignoreTimeScale = m_Args.ContainsKey("ignoretimescale") && (bool)m_Args["ignoretimescale"];
		m_Elapsed += ignoreTimeScale ? realtime - m_LastRealtime : Time.deltaTime;
		m_LastRealtime = realtime;

		bool loop = m_Args.ContainsKey("looptype") && (LoopType)m_Args["looptype"] == LoopType.loop;
		if (loop && m_Time > 0.0f)
		{
			m_Elapsed %= m_Time;
		}
		Apply(m_Time > 0.0f ? Mathf.Clamp01(m_Elapsed / m_Time) : 1.0f);

		if (loop || m_Elapsed < m_Time)
			return;

		Destroy(this);
		if (m_Args.ContainsKey("oncomplete"))
		{
			GameObject completeTarget = m_Args.ContainsKey("oncompletetarget") ? (GameObject)m_Args["oncompletetarget"] : gameObject;
			completeTarget.SendMessage((string)m_Args["oncomplete"], m_Args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
		}
	}

	void Apply(float t)
	{
		if (m_Args.ContainsKey("easetype") && (EaseType)m_Args["easetype"] == EaseType.easeInOutSine)
		{
			t = -0.5f * (Mathf.Cos(Mathf.PI * t) - 1.0f);
		}

		if (m_Rotate)
		{
			transform.localEulerAngles = m_RotateFrom + m_RotateBy * t;
			return;
		}

		// Equal time on each leg of the path.
		float position = t * (m_Path.Length - 1);
		int leg = Mathf.Min((int)position, m_Path.Length - 2);
		Vector3 point = Vector3.Lerp(m_Path[leg], m_Path[leg + 1], position - leg);
		if (IsLocal)
			transform.localPosition = point;
		else
			transform.position = point;
	}
}

/// <summary>
/// A named path that a scene holds (its nodes in world space): while enabled it is found by its
/// name.
/// </summary>
public class iTweenPath : MonoBehaviour
{
	private static readonly System.Collections.Generic.Dictionary<string, iTweenPath> s_paths = new System.Collections.Generic.Dictionary<string, iTweenPath>();

	public string pathName = "";
	public Vector3[] nodes = new Vector3[0];

	void OnEnable()
	{
		s_paths[pathName] = this;
	}

	void OnDisable()
	{
		iTweenPath path;
		if (s_paths.TryGetValue(pathName, out path) && path == this)
			s_paths.Remove(pathName);
	}

	public static Vector3[] GetPath(string requestedName)
	{
		iTweenPath path;
		return s_paths.TryGetValue(requestedName, out path) && path != null ? (Vector3[])path.nodes.Clone() : null;
	}

	public static Vector3[] GetPathReversed(string requestedName)
	{
		Vector3[] nodes = GetPath(requestedName);
		if (nodes != null)
			Array.Reverse(nodes);
		return nodes;
	}

	// Fits the paths to the screen's aspect; the scene's paths are drawn for this screen.
	public static void ChageViewRateToPostion()
	{
	}
}

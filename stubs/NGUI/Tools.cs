// Stand-in replacing the NGUI toolkit: NGUITools, NGUIMath and NGUIDebug, on the engine stand-in's
// object tree. Written from the game's callers in src.
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		if (go != null)
		{
			go.SetActive(state);
		}
	}

	public static void SetActive(Component comp, bool state)
	{
		if (comp != null)
		{
			comp.gameObject.SetActive(state);
		}
	}

	public static void SetActiveSelf(GameObject go, bool state)
	{
		if (go != null)
		{
			go.SetActive(state);
		}
	}

	public static bool GetActive(GameObject go)
	{
		return go != null && go.activeInHierarchy;
	}

	// An integer from min to max, both included.
	public static int RandomRange(int min, int max)
	{
		return (min == max) ? min : Random.Range(min, max + 1);
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null)
		{
			return null;
		}
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null)
			{
				return comp;
			}
		}
		return null;
	}

	// A game object leaves its parent at once, so the tree no longer holds it this frame.
	public static void Destroy(Object obj)
	{
		if (obj == null)
		{
			return;
		}
		GameObject go = obj as GameObject;
		if (go != null)
		{
			go.transform.parent = null;
		}
		Object.Destroy(obj);
	}

	// A copy of the prefab under the parent, at its origin, in its layer.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	// A box collider that covers the object's widgets.
	public static BoxCollider AddWidgetCollider(GameObject go, bool considerInactive)
	{
		if (go == null)
		{
			return null;
		}
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box == null)
		{
			box = go.AddComponent<BoxCollider>();
		}
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(go.transform, go.transform, considerInactive);
		box.center = b.center;
		box.size = new Vector3(b.size.x, b.size.y, 0f);
		return box;
	}

	public static AudioSource PlaySound(AudioClip clip)
	{
		return PlaySound(clip, 1f, 1f);
	}

	// Plays the clip once at the listener (or the main camera).
	public static AudioSource PlaySound(AudioClip clip, float volume, float pitch)
	{
		if (clip == null || volume <= 0.01f)
		{
			return null;
		}
		AudioListener listener = Object.FindObjectOfType<AudioListener>();
		GameObject host = (listener != null) ? listener.gameObject : (Camera.main != null ? Camera.main.gameObject : null);
		if (host == null)
		{
			return null;
		}
		AudioSource source = host.GetComponent<AudioSource>();
		if (source == null)
		{
			source = host.AddComponent<AudioSource>();
		}
		source.pitch = pitch;
		source.PlayOneShot(clip, volume);
		return source;
	}
}

public static class NGUIMath
{
	public static Bounds CalculateRelativeWidgetBounds(Transform trans)
	{
		return CalculateRelativeWidgetBounds(trans, trans, false);
	}

	// The bounds of the widgets under child, in root's space.
	public static Bounds CalculateRelativeWidgetBounds(Transform root, Transform child, bool considerInactive)
	{
		List<Vector3> corners = new List<Vector3>();
		AddWidgetCorners(child, considerInactive, corners);
		for (int i = 0; i < corners.Count; i++)
		{
			corners[i] = root.InverseTransformPoint(corners[i]);
		}
		return Enclose(corners);
	}

	// The bounds of the widgets under first and under last (both may be hidden), in root's space.
	public static Bounds ZpCalculateRelativeWidgetBounds(Transform root, Transform first, Transform last)
	{
		List<Vector3> corners = new List<Vector3>();
		AddWidgetCorners(first, true, corners);
		AddWidgetCorners(last, true, corners);
		for (int i = 0; i < corners.Count; i++)
		{
			corners[i] = root.InverseTransformPoint(corners[i]);
		}
		return Enclose(corners);
	}

	// The bounds of the widgets under trans, in world space.
	public static Bounds CalculateAbsoluteWidgetBounds(Transform trans)
	{
		List<Vector3> corners = new List<Vector3>();
		AddWidgetCorners(trans, false, corners);
		return Enclose(corners);
	}

	static void AddWidgetCorners(Transform trans, bool considerInactive, List<Vector3> corners)
	{
		foreach (UIWidget w in trans.GetComponentsInChildren<UIWidget>(considerInactive))
		{
			Vector3 min, max;
			w.GetLocalCorners(out min, out max);
			Transform t = w.cachedTransform;
			corners.Add(t.TransformPoint(min));
			corners.Add(t.TransformPoint(max));
			corners.Add(t.TransformPoint(new Vector3(min.x, max.y, 0f)));
			corners.Add(t.TransformPoint(new Vector3(max.x, min.y, 0f)));
		}
	}

	static Bounds Enclose(List<Vector3> points)
	{
		if (points.Count == 0)
		{
			return new Bounds(Vector3.zero, Vector3.zero);
		}
		Bounds b = new Bounds(points[0], Vector3.zero);
		foreach (Vector3 p in points)
		{
			b.Encapsulate(p);
		}
		return b;
	}

	// The move that brings the rect inside the area; a rect larger than the area is moved to cover
	// it, and a smaller one to the area's top left.
	public static Vector2 ConstrainRect(Vector2 minRect, Vector2 maxRect, Vector2 minArea, Vector2 maxArea)
	{
		Vector2 offset = Vector2.zero;
		if (maxRect.x - minRect.x > maxArea.x - minArea.x)
		{
			if (minRect.x > minArea.x)
			{
				offset.x = minArea.x - minRect.x;
			}
			else if (maxRect.x < maxArea.x)
			{
				offset.x = maxArea.x - maxRect.x;
			}
		}
		else
		{
			offset.x = minArea.x - minRect.x;
		}
		if (maxRect.y - minRect.y > maxArea.y - minArea.y)
		{
			if (minRect.y > minArea.y)
			{
				offset.y = minArea.y - minRect.y;
			}
			else if (maxRect.y < maxArea.y)
			{
				offset.y = maxArea.y - maxRect.y;
			}
		}
		else
		{
			offset.y = maxArea.y - maxRect.y;
		}
		return offset;
	}

	// Moves from toward to, a step that grows with strength and time.
	public static float SpringLerp(float from, float to, float strength, float deltaTime)
	{
		return Mathf.Lerp(from, to, SpringFactor(strength, deltaTime));
	}

	public static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime)
	{
		return Vector3.Lerp(from, to, SpringFactor(strength, deltaTime));
	}

	// The momentum is the distance still to glide: this frame's share of it is returned and taken
	// off, so the moves add up to the momentum.
	public static Vector2 SpringDampen(ref Vector2 velocity, float strength, float deltaTime)
	{
		Vector2 step = velocity * SpringFactor(strength, deltaTime);
		velocity -= step;
		return step;
	}

	public static Vector3 SpringDampen(ref Vector3 velocity, float strength, float deltaTime)
	{
		Vector3 step = velocity * SpringFactor(strength, deltaTime);
		velocity -= step;
		return step;
	}

	static float SpringFactor(float strength, float deltaTime)
	{
		return 1f - Mathf.Exp(-strength * deltaTime);
	}
}

public static class NGUIDebug
{
	public static void Log(string text)
	{
		Debug.Log(text);
	}
}

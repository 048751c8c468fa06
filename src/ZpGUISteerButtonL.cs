/*
 * Shrinks the left steer button to 90% while it is pressed and restores it on release, driven by
 * "OnLeftPress" events.
 */
using UnityEngine;

public class ZpGUISteerButtonL: MonoBehaviour
{
	Vector3 m_Scale;
	bool m_Pressed;
	
	void OnLeftPress( bool IsPressed )
	{
		ScaleButton(IsPressed);
	}
	
	void ScaleButton(bool IsPressed)
	{
		// Repeats of the same state are ignored so that a stream of press events does not restart
		// the tween.
		if (IsPressed != m_Pressed)
		{
			if(IsPressed)
			{
				TweenScale.Begin(gameObject,0.05f,m_Scale * 0.9f);
			}
			else
			{
				TweenScale.Begin(gameObject,0.1f,m_Scale * 1.0f);
			}
			
			m_Pressed = IsPressed;
		}
	}
	
	void Start ()
	{
		// The original scale is cached so the target is always computed from it, never from an
		// already-shrunk scale.
		m_Scale = transform.localScale;
		ZpEventListener.AddListener("OnLeftPress",this);
	}
	void OnDestroy()
	{
		ZpEventListener.RemoveListener(this);
	}
}

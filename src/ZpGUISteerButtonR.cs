/*
 * Same press feedback as the left button, but for "OnRightPress" events. The pressed scale factor
 * is a public constant here.
 */
using UnityEngine;

public class ZpGUISteerButtonR : MonoBehaviour
{
	/// <summary>
	/// Multiplies the scale cached in Start. With a 1.0 scale, the pressed target is 0.9.
	/// </summary>
	public const float m_ConstScalePressed = 0.9f;

	Vector3 m_Scale;
	bool m_Pressed;
	
	void OnRightPress( bool IsPressed )
	{
		ScaleButton(IsPressed);
	}
	
	void ScaleButton(bool IsPressed)
	{
		// Acts only when the state changes, so repeated press events leave the running tween
		// alone.
		if (IsPressed != m_Pressed)
		{
			if(IsPressed)
			{
				TweenScale.Begin(gameObject,0.05f, m_Scale * m_ConstScalePressed);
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
		m_Scale = transform.localScale;
		
		ZpEventListener.AddListener("OnRightPress",this);
	}

	void OnDestroy()
	{
		ZpEventListener.RemoveListener(this);
	}
}

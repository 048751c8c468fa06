/*
 * Moves this object to y 66 when the shared static flag ms_IsKeyboardSurpport turns true and back
 * to y 0 when it turns false, polling each frame. x and z stay at the values captured in Start.
 * The up tween takes 0.1 seconds, the down tween 0.01.
 */
using UnityEngine;

public class ZpKeyboardSupport : MonoBehaviour 
{
	private bool isPreKeyboard;
	private Vector3 vNewPos;
	
	/// <summary>
	/// Static, so every instance watches the same value.
	/// </summary>
	public static bool ms_IsKeyboardSurpport	= false;
	
	// Use this for initialization
	void Start () 
	{
		isPreKeyboard	= ms_IsKeyboardSurpport;
		vNewPos			= transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(isPreKeyboard != ms_IsKeyboardSurpport)
		{
			if(ms_IsKeyboardSurpport)
			{
				// Target y is absolute, not an offset from the starting y.
				TweenPosition tp = TweenPosition.Begin(this.gameObject, 0.1f, new Vector3(vNewPos.x, 66.0f, vNewPos.z));
				
				isPreKeyboard = ms_IsKeyboardSurpport;
			}
			else
			{
				TweenPosition tp = TweenPosition.Begin(this.gameObject, 0.01f, new Vector3(vNewPos.x, 0.0f, vNewPos.z));
				
				isPreKeyboard = ms_IsKeyboardSurpport;
			}
		}
	}
}

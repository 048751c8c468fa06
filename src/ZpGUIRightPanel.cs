/*
 * Right-side race HUD panel that displays the lap counter as "current/total", the race time, and a
 * sudden-death time string.
 */
using System;
using UnityEngine;

public class ZpGUIRightPanel : ZpGUIMovePanel
{
	public UILabel	LapLable;
	public UILabel	TimeLable;
	public UILabel	LabelSpeed;
	public UISprite	SpriteInstrument;
	
	int curLap,TotalLap;
	// Use this for initialization
	void Start ()
	{
		// Assigned before base.Start so the positions are already set when the base panel runs.
		m_vOutPosition = new Vector2(-Screen.width,-Screen.height);
		m_vInPosition = new Vector2(0, 0);
		base.Start();
	}
	public void SetHanderLeftMode()
	{

	}
	void SetForcePositionX(Transform t, float x)
	{
		t.localPosition = new Vector3(x,t.localPosition.y,t.localPosition.z);
	}

	
	/// <summary>
	/// Both lap setters rewrite the whole label, so they can be called in any order. Before either
	/// is called, the label reads "0/0".
	/// </summary>
	public void SetTotalLap(int n)
	{
		TotalLap = n;
		LapLable.text = String.Format("{0}/{1}",curLap,TotalLap);
	}
	
	public void SetCurrentLap(int n)
	{
		curLap = n;
		LapLable.text = String.Format("{0}/{1}",curLap,TotalLap);
	}
	
	public void SetTime(float time)
	{
		TimeLable.text = ZpUIHelper.StringTime(time);
	}

    /// <summary>
    /// Overwrites the lap text; the next lap setter call puts back the "current/total" format.
    /// </summary>
    public void SetSuddenDeathTime(string _strTime)
    {
        LapLable.text = _strTime;
    }

	
}

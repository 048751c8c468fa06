/*
 * A sliding panel showing the current speed as whole and two-digit fractional parts, written to
 * one of two label pairs depending on the touch-screen setting.
 */
using UnityEngine;

public class ZpGUILeftPanel : ZpGUIMovePanel {

	public UILabel Speed;
	public UILabel SpeedFloat;

	public UILabel SpeedNew;
	public UILabel SpeedNewFloat;

	// Use this for initialization
	void Start ()
	{
		// Set before base.Start, which scales the out position to the screen.
		m_vOutPosition = new Vector2(-Screen.width, -Screen.height);
		m_vInPosition = new Vector2( 128, 90 );

		base.Start();
	}

	public void SetSpeed( float n )
	{
		int nSpeedPoint = (int)n;
		// Example: 12.5 gives 1250 hundredths, so the labels read "12." and "50"; a fraction of 5
		// is padded to "05".
		int nSpeedFloat = (int)(n * 100) % 100;

		if( ZpGameGlobals.m_ScriptGM.m_bUsingTouchScreenA )
		{
			SpeedNew.text = nSpeedPoint.ToString() + ".";

			if( nSpeedFloat < 10 )
				SpeedNewFloat.text = "0" + nSpeedFloat.ToString();
			else
				SpeedNewFloat.text = nSpeedFloat.ToString();
		}
		else
		{
			Speed.text = nSpeedPoint.ToString() + ".";
			
			if( nSpeedFloat < 10 )
				SpeedFloat.text = "0" + nSpeedFloat.ToString();
			else
				SpeedFloat.text = nSpeedFloat.ToString();
		}
	}
	
	public void SetNumRacer(int n)
	{
	}

	public void SetCurrentRank( int n )
	{
	}
}

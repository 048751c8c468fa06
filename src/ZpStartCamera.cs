/*
 * Plays the start-camera clip picked by vehicle count minus one (three vehicles pick index 2) and
 * returns its length, or 0 without a game manager or Animation.
 */
using UnityEngine;


public class ZpStartCamera : MonoBehaviour
{
	public string[] m_ArrayAniamtionName = {"StartReady_Camera 02", "StartReady_Camera 02", "StartReady_Camera 03", "StartReady_Camera 04"};

	public float Play()
	{
		float fPlayTime = 0f;

		if(ZpGameGlobals.m_ScriptGM)
		{
			int nCount = ZpGameGlobals.m_ScriptGM.CountVehicles() - 1;
			
			Animation ACamAni = GetComponent<Animation>();
			if(ACamAni)
			{
				ACamAni.Play( m_ArrayAniamtionName[ nCount ] );
				fPlayTime = ACamAni[ m_ArrayAniamtionName[ nCount ] ].length;
			}
		}
		
		return fPlayTime;
	}


}

/*
 * Dims the attached Light for a while and then restores it. Start stores the light's intensity,
 * and DarkenLight saves the factor and restarts the coroutine. The coroutine lowers intensity by
 * 0.033 about every 0.033 seconds down to intensity times the factor, holds there until InDuration
 * has passed, then raises it back to the stored value.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 부스터 사용으로 인해 게임 화면이 강조 되어야 할 경우 라이트톤을 조절.
[AddComponentMenu("BM-Script/ZpMainLightControl")]
public class ZpMainLightControl : MonoBehaviour 
{
	float	m_Intencity;
	float	m_DarkenPercentForIntencity;

	void Start () 
	{
		// Without a light at Start, the stored intensity stays 0.
		if (gameObject.light)
		{
			m_Intencity = gameObject.light.intensity;	// 원래 Intencity 를 기억해 둔다.
		}
	}

	public void DarkenLight (float InDuration, float InDarkPercent)
	{
		m_DarkenPercentForIntencity = InDarkPercent;
		StopCoroutine("CoroutineDarken");
		StartCoroutine("CoroutineDarken", InDuration);
	}

	IEnumerator CoroutineDarken (float InDuration)
	{
		float TimeSlice = 0.033f;
		float StartTime = Time.realtimeSinceStartup;
		// For example, a stored intensity of 1.2 and a factor of 0.5 give a target of 0.6, reached
		// after about 19 steps. A restart mid-fade begins from the current intensity.
		float TargetIntencity = m_Intencity * m_DarkenPercentForIntencity;
		if (gameObject.light)
		{
			while(true)
			{
				gameObject.light.intensity -= TimeSlice;
				if (gameObject.light.intensity < TargetIntencity)
				{
					gameObject.light.intensity = TargetIntencity;
				}

				if ((Time.realtimeSinceStartup - StartTime) > InDuration)
				{
					break;
				}
				yield return new WaitForSeconds (TimeSlice);
			}

			while(true)
			{
				gameObject.light.intensity += TimeSlice;
				if (gameObject.light.intensity > m_Intencity)
				{
					gameObject.light.intensity = m_Intencity;
					break;
				}

				yield return new WaitForSeconds (TimeSlice);
			}
		}
	}
}

/*
 * Runs a multi-step manual overlay. Awake gathers the child steps and sorts them by m_nStep.
 * ShowManual loads the text table for one manual type, initializes each step that has data, and
 * starts a coroutine. The coroutine fades in the background, runs the steps one after another
 * while waiting for each to complete, fades out, records the manual as cleared, and destroys the
 * object. HideManual ends the manual early with a fade, and NGUI taps reach the current step
 * through OnTouchNextStep.
 */
#region Header
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
#endregion Header

public class ZpTutorial_MANUAL : MonoBehaviour
{
	public Camera m_cam;
	public UIPanel m_panelHighLightUIroot;
	public UISprite m_spriteBG;


	private List<ZpTutorial_Manual_STEP> m_arrayManualStep = new List<ZpTutorial_Manual_STEP>();
	private eTutorial_ManualType m_eManualType	= eTutorial_ManualType.END;
	private ZpTutorial_Manual_STEP m_currentStep	= null;

	void Awake()
	{
		// Passing true includes inactive children, and each one is switched on so its own Awake
		// can run.
		ZpTutorial_Manual_STEP[] arrayStep = GetComponentsInChildren<ZpTutorial_Manual_STEP>(true);
		for(int i = 0; i < arrayStep.Length; i++)
		{
			arrayStep[i].gameObject.SetActive(true);
			m_arrayManualStep.Add(arrayStep[i]);
		}

		// Sorts ascending by m_nStep. The show loop later requires the step at index i to have
		// m_nStep equal to i+1, so steps should be numbered 1..N with no gaps.
		m_arrayManualStep.Sort
			(
				delegate(ZpTutorial_Manual_STEP _lStep, ZpTutorial_Manual_STEP _rStep)
				{
					if(_lStep.m_nStep < _rStep.m_nStep)
						return -1;

					if(_lStep.m_nStep > _rStep.m_nStep)
						return 1;

					return 0;
				}
			);

		m_spriteBG.alpha = 0.0f;
	}

	public void ShowManual(eTutorial_ManualType _eManualType)
	{
		m_eManualType		= _eManualType;
		
		Dictionary<int, Dictionary<eTutorial_Manual_TextType, string>> dicManualData = ZpGlobals.s_ScriptCSVDataPool.IfTutorialTextInfo.GetManualData(m_eManualType);

		// A count mismatch is only logged and the manual still runs; only missing data destroys
		// the object.
		if(	( dicManualData == null ) || ( dicManualData.Count != m_arrayManualStep.Count ) )
		{
			Debug.LogError("Manual data is different - " + _eManualType.ToString() );

			if( dicManualData == null )
			{
				Destroy( this.gameObject );
				return ;
			}
		}

		int			nLastShowIndex		= -1;
		for(int i = 0; i < m_arrayManualStep.Count; i++)
		{
			int nIndex			= m_arrayManualStep[i].m_nStep;
			if( dicManualData.ContainsKey(nIndex) == false )
			{
				continue;
			}
			
			if(m_arrayManualStep[i].InitializeStep(m_eManualType, dicManualData[nIndex] ) == true)
				nLastShowIndex = i;
		}

		// The coroutine starts only if at least one step initialized; otherwise nothing is shown
		// and the background stays at alpha 0.
		if(nLastShowIndex >= 0)
			StartCoroutine("CoroutineShowManual", m_eManualType);
	}

	IEnumerator CoroutineShowManual(eTutorial_ManualType _eManualType)
	{
		m_spriteBG.alpha = 0.0f;
		TweenAlpha.Begin(m_spriteBG.gameObject, 0.2f, 1.0f);
		yield return new WaitForSeconds(0.2f);

		for(int i = 0; i < m_arrayManualStep.Count; i++)
		{
			m_currentStep		= m_arrayManualStep[i];

			// Example: with steps numbered 1, 2, 4, the third entry gets i+1 = 3, ShowTips returns
			// false, and that step is skipped without waiting.
			if(	(m_currentStep != null) && 
				m_currentStep.ShowTips(m_eManualType, i+1) == true)
			{
				while(m_currentStep.IsCompleted == false)
				{
					yield return null;
				}
			}
			
			// 마지막 Step이 아니라면
			if(i < (m_arrayManualStep.Count - 1) )
			{
				// Puts a 0.4 s gap between steps, with none after the last one.
				yield return new WaitForSeconds(0.4f);
			}
		}
		
		TweenAlpha.Begin(m_spriteBG.gameObject, 0.2f, 0.0f);
		
		// 튜토리얼 클리어 체크
		SetClearManual(_eManualType.ToString());

		yield return new WaitForSeconds(0.2f);
		Destroy(this.gameObject);
	}

	public void HideManual()
	{
		// Only restarts the hide coroutine; a running show coroutine ends when Destroy runs after
		// the 0.2 s fade.
		StopCoroutine("CoroutineHideManual");
		StartCoroutine("CoroutineHideManual");
	}

	IEnumerator CoroutineHideManual()
	{
		float fDuration = 0.2f;
		if(m_currentStep != null)
		{
			m_currentStep.ShowHightLightUIlist(false, fDuration);
		}

		TweenAlpha.Begin(m_spriteBG.gameObject, fDuration, 0.0f);

		yield return new WaitForSeconds(fDuration);
		Destroy(this.gameObject);
	}

	void SetClearManual(string _strManualName)
	{
		ZpGlobals.TutorialSystem.ClearManual(_strManualName);
	}
	
	#region Call From NGUI
	void OnTouchNextStep()
	{
		// Taps count only once the current step's last tip has finished its show animation.
		if(	(m_currentStep != null) && 
			m_currentStep.IsShowEnd() == true)
		{
			m_currentStep.SetProgressNextStep();
		}
	}
	#endregion

}

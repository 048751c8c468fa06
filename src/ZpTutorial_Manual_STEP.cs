/*
 * Controls one page of the manual. Awake collects the page's tips. InitializeStep gives each tip
 * its text from a table keyed by the tip's type. ShowTips subscribes to the highlight event and
 * starts a coroutine. That coroutine requests UI objects to highlight, copies the objects it
 * receives into the manual's highlight panel at their on-screen positions, fades them in, and
 * plays the tips. It then waits for the last tip to settle and for SetProgressNextStep, hides
 * everything, destroys the copies, sets IsCompleted, and unsubscribes.
 */
#region Header
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
#endregion Header

public class ZpTutorial_Manual_STEP : MonoBehaviour
{
	public bool IsCompleted
	{
		get { return m_bCompleted; }
	}

	public int m_nStep;
	public ZpTutorial_MANUAL m_manual;

	private List<ZpGUITutorial_Manual_TIP> m_tipList = new List<ZpGUITutorial_Manual_TIP>();
	private bool m_bNextStep		= false;
	private bool m_bCompleted		= false;

	protected List<GameObject> m_highLightUIlist			= new List<GameObject>();

	void Awake()
	{
		// Without the includeInactive flag, only tips active at Awake are collected.
		ZpGUITutorial_Manual_TIP[] arrayTip = GetComponentsInChildren<ZpGUITutorial_Manual_TIP>();
		for(int i = 0; i < arrayTip.Length; i++)
		{
			m_tipList.Add(arrayTip[i]);
		}
	}

	void OnDestroy()
	{
		ZpEventListener.RemoveListener(this);
	}

	bool IsSameStep(int _nStep)
	{
		return (m_nStep == _nStep);
	}

	public bool InitializeStep(eTutorial_ManualType _manual, Dictionary<eTutorial_Manual_TextType, string> _dicManualData)
	{
		if(_dicManualData == null)
		{
			Debug.LogError("Manual step data is different - " + _manual.ToString() + " / Step : " + m_nStep );
			// SetActiveSelf deactivates only this object, while the SetActive below also activates
			// all of its children.
			NGUITools.SetActiveSelf(this.gameObject, false);
			return false;
		}
		NGUITools.SetActive(this.gameObject, true);

		for(int i = 0; i < m_tipList.Count; i++)
		{
			bool bResult = _dicManualData.ContainsKey(m_tipList[i].GetManualType);
			// A tip whose type has no entry in the table is initialized as disabled with an empty
			// string.
			m_tipList[i].InitializeManualTip(bResult, (bResult == true) ? _dicManualData[m_tipList[i].GetManualType] : string.Empty);
		}
		
		return true;
	}
	
	public bool IsShowEnd()
	{
		// A step with no tips reports true, so a tap can advance it at once.
		if(m_tipList != null && m_tipList.Count > 0)
		{
			// GetComponentsInChildren<>(true)를 사용하면 역순으로 작업이 들어감
			ZpGUITutorial_Manual_TIP lastTip = m_tipList[m_tipList.Count-1];
			if(lastTip != null)
			{
				return lastTip.IsShowEnd;
			}
		}

		return true;
	}
	
	public void SetProgressNextStep()
	{
		// Only the first request between ShowTips and completion sets the flag; further taps do
		// nothing.
		if(m_bNextStep == false && m_bCompleted == false)
		{
			m_bNextStep = true;
		}
	}
	
	public bool ShowTips(eTutorial_ManualType _manual, int _nStep)
	{
		if(	IsSameStep(_nStep) == false ||
			NGUITools.GetActive(this.gameObject) == false)
			return false;
		
		// subscribe to an event
		ZpEventListener.AddListener( E_TutorialEvent.MANUAL_HIGHLIGHT_UILIST.ToString(),	this );

		m_bNextStep	= false;
		m_bCompleted= false;
		StartCoroutine("CoroutineShowTips", _manual);
		
		return true;
	}
	
	IEnumerator CoroutineShowTips(eTutorial_ManualType _manual)
	{
		// The last tip gates progress, the same tip that IsShowEnd checks.
		ZpGUITutorial_Manual_TIP tip = (m_tipList.Count > 0) ? m_tipList[m_tipList.Count-1] : null;
		if(m_tipList.Count > 0 && tip == null)
			yield break;

		// Sends the manual type and this step's number so the responder can choose which objects
		// to send back.
		RequestHighLightUIlist(_manual);
		ShowHightLightUIlist(true, 0.2f);

		float fWaitOneShowTip = 0.2f;
		yield return new WaitForSeconds(fWaitOneShowTip);

		for(int i = 0; i < m_tipList.Count; i++)
		{
			m_tipList[i].ShowTipAnimation();
		}
		
		// tip이 설정 위치만큼 백포그라운드로 내려올때까지 대기
		while(tip != null && tip.IsShowEnd == false)
		{
			yield return null;
		}

		// 스탭 종료 메세지를 볼때까지 대기
		while(m_bNextStep == false)
		{
			yield return null;
		}

		float fDuration = 0.0f;
		// Only the last tip's HideTip duration is kept. For example, durations 0.5 then 0.3 leave
		// 0.3 for both the highlight fade and the wait.
		for(int i = 0; i < m_tipList.Count; i++)
		{
			fDuration = m_tipList[i].HideTip();
		}

		ShowHightLightUIlist(false, fDuration);

		yield return new WaitForSeconds(fDuration);

		DestroyHighLightUIlist();

		m_bCompleted = true;
		ZpEventListener.RemoveListener(this);
	}
	
	void RequestHighLightUIlist(eTutorial_ManualType _manual)
	{
		ZpEventListener.Broadcast(E_TutorialEvent.REQUEST_MANUAL_HIGHLIGHT_UILIST.ToString(), _manual, m_nStep);
	}

	void MANUAL_HIGHLIGHT_UILIST(ZpParameter _param)
	{
		if(	_param != null && 
			_param.Length() > 0)
		{
			// Parameter 0 must be a GameObject[]; any other value copies nothing, but the panel is
			// still activated.
			GameObject[] pArrayObj	= _param[0] as GameObject[];
			if(pArrayObj != null)
			{
				for(int i = 0; i < pArrayObj.Length; i++)
				{
					CopyHighLightUI( pArrayObj[i] );
				}
			}

			NGUITools.SetActive(m_manual.m_panelHighLightUIroot.gameObject, true);
			// Starts fully transparent so the later fade-in has a known start.
			m_manual.m_panelHighLightUIroot.SetAlphaRecursive(0.0f, true);
		}
	}

	void CopyHighLightUI(GameObject _highLightUI)
	{
		if(_highLightUI == null)
			return ;

		Vector3 vScreenPos		= Vector3.zero;
		
		// Without a camera on the object itself, the loop climbs to the topmost parent and takes
		// the first camera found in that hierarchy.
		Camera cam					= _highLightUI.camera;
		
		if(cam == null)
		{
			Transform parent		= _highLightUI.transform.parent;
			while(parent != null)
			{
				if(parent.parent == null)
					break;
			
				parent				= parent.parent;
			}
			
			if(parent != null)
				cam					= parent.GetComponentInChildren<Camera>();
		}

		if(cam != null)
		{
			Vector3 vScreen		= cam.WorldToScreenPoint(_highLightUI.transform.position);
			// Converts the source's screen point into world space through the manual's camera,
			// then into the manual's local space. If no camera is found, the copy sits at the
			// local origin.
			vScreenPos				= m_manual.transform.InverseTransformPoint(m_manual.m_cam.ScreenToWorldPoint(vScreen));
		}

		GameObject copyUI			= Instantiate(_highLightUI.gameObject) as GameObject;
		copyUI.transform.parent		= m_manual.m_panelHighLightUIroot.transform;
		copyUI.transform.localPosition= vScreenPos;
		copyUI.transform.localScale	= _highLightUI.transform.localScale;
		copyUI.transform.localEulerAngles= _highLightUI.transform.localEulerAngles;
		
		// The copies are display-only, so their button messages and colliders are disabled and
		// cannot react to touches.
		UIButtonMessage[] buttonMsg	= copyUI.GetComponentsInChildren<UIButtonMessage>();
		if(buttonMsg != null)
		{
			for(int i = 0; i < buttonMsg.Length; i++)
			{
				buttonMsg[i].enabled= false;
			}
		}
		Collider[] arrayCollider	= copyUI.GetComponentsInChildren<Collider>();
		if(arrayCollider != null)
		{
			for(int i = 0; i < arrayCollider.Length; i++)
			{
				Collider col		= arrayCollider[i];
				if(col != null)
					col.enabled		= false;
			}
		}

		m_highLightUIlist.Add(copyUI);

		// 보여지는 순서에 맞게 Depth 재조정
		Vector3 vNewPos				= copyUI.transform.localPosition;
		// Each copy's z is offset by the list count: the first copy gets +1, the second +2, and so
		// on.
		vNewPos.z					+= m_highLightUIlist.Count;
		copyUI.transform.localPosition= vNewPos;
	}

	void DestroyHighLightUIlist()
	{
		if(m_highLightUIlist.Count > 0)
		{
			for(int i = 0; i < m_highLightUIlist.Count; i++)
			{
				Destroy(m_highLightUIlist[i]);
			}
			m_highLightUIlist.Clear();
		}
	}

	public void ShowHightLightUIlist(bool _bShow, float _fDuration)
	{
		// The search also returns a UIPanel on the root itself.
		UIPanel[] panelList				= m_manual.m_panelHighLightUIroot.GetComponentsInChildren<UIPanel>();
		for(int i = 0; i < panelList.Length; i++)
		{
			TweenAlpha tweenAlpha		= TweenAlpha.Begin( panelList[i].gameObject, _fDuration, (_bShow == true) ? 1.0f : 0.0f );
			// Forcing the start value makes each fade run fully from 0 to 1 or from 1 to 0,
			// whatever the current alpha.
			tweenAlpha.from				= (_bShow == true) ? 0.0f : 1.0f;
		}
	}
}

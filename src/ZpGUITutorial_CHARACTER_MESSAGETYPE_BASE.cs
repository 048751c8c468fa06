/*
 * Shared machinery for tutorials that show a character and a typed message, generic over the step
 * type T. A subclass calls StartStepStateCoroutine, which records the step, destroys old highlight
 * copies and broadcasts a request for the step's UI. It then starts a coroutine by name with
 * [text, position index, BG flag]. GameObject arrays delivered to
 * INORDER_PROGRESS_TUTORIAL_HIGHLIGHT_UILIST are cloned under m_highLightUIroot at the same screen
 * spot, with colliders off and taps routed to CallTutorialFunction. CoroutineShowMessageState
 * fades the background, moves the character, types the message, and then enables touch and the
 * copies' colliders.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class ZpGUITutorial_CHARACTER_MESSAGETYPE_BASE<T> : ZpGUITutorial_ANIM
{
	private const float m_ConstSelectWaitTime = 1f;
	private const float m_ConstTouchAnimWait = 1.5f;
	private const float m_ConstStepLongWaitTime = 1.5f;
	/// <summary>
	/// These coroutines are started with the string form of StartCoroutine so that
	/// StopCoroutine(string) can stop them.
	/// </summary>
	protected const string m_strCoroutineShowMessage = "CoroutineShowMessageState";
	protected const string m_strCoroutineCopyPopupHighLightUIlist = "CoroutineCopyPopupHighLightUIlist";
	
	public ZpGUITutorial_MESSAGE m_tutorialMessage;
	public ZpGUITutorial_TOUCH m_touchEffect;
	public Collider m_colliderBG;
	public GameObject m_objBG;
	public GameObject m_objCharacter;
	public Vector3[] m_arrayMessagePos;
	public Vector3[] m_arrayCharacterPos;
	public Camera m_cam;
	public Transform m_highLightUIroot;

	/// <summary>
	/// Set each time any step coroutine is started.
	/// </summary>
	protected T m_eStep = default(T);
	protected eTutorialInorderProgressType m_eTutorialType;
	
	/// <summary>
	/// Holds the clones made by CopyHighLightUI. This component destroys them whenever a step
	/// starts with highlight refresh.
	/// </summary>
	protected List<GameObject> m_highLightUIlist;
	/// <summary>
	/// The step name is appended for text lookups, so prefix "Tut_" with step START looks up
	/// "Tut_START".
	/// </summary>
	protected string m_strMessageKey;
		
	public GameObject SkipObj
	{
		get
		{
			// Logs an error when the link is missing but still returns null.
			if (m_SkipObj == null)
			{
				Debug.LogError("스킵 버튼 링크 깨짐.");
			}
			return m_SkipObj;
		}
		set{m_SkipObj = value;}
	}
	
	public GameObject m_SkipObj;
	
	protected void Awake()
	{
		ZpEventListener.AddListener(E_TutorialEvent.INORDER_PROGRESS_TUTORIAL_HIGHLIGHT_UILIST.ToString(), this);
		
		m_highLightUIlist = new List<GameObject>();
		// The background starts hidden with its collider enabled.
		EnableBG(false);
		SetEnableBGcollider(true);
	}
	
	void OnDestroy()
	{
		ZpEventListener.RemoveListener(this);
	}
	
	public void SetMessageKey(string _strMsgKey)
	{
		m_strMessageKey = _strMsgKey;
	}
	
	protected void SetCharacterPos(Vector3 _vPos)
	{
		m_objCharacter.transform.localPosition = _vPos;
	}

	protected virtual void HideCharacter(int _nStep)
	{
		// The index is clamped into the array, so step 7 with 3 positions uses index 2. With no
		// array, the origin is used.
		Vector3 vTargetCharPos = (m_arrayCharacterPos!=null && m_arrayCharacterPos.Length>0) 
			? m_arrayCharacterPos[Mathf.Clamp(_nStep,0,m_arrayCharacterPos.Length-1)] 
			: Vector3.zero;
		// Shifts left by the character's x scale plus 50, so x 100 with scale 200 gives -150.
		vTargetCharPos.x -= m_objCharacter.transform.localScale.x+50;
		SetCharacterPos(vTargetCharPos);
	}

	protected Vector3 ShowCharacter(int _nStep, bool _bCallMessage = true)
	{
		Vector3 vTargetCharPos = (m_arrayCharacterPos!=null && m_arrayCharacterPos.Length>0) 
			? m_arrayCharacterPos[Mathf.Clamp(_nStep,0,m_arrayCharacterPos.Length-1)] 
			: Vector3.zero;
		
		// A 0.4-second ease-in-out slide. With _bCallMessage true, it calls StartShowMessage on
		// this object when it ends.
		TweenPosition tp = TweenPosition.Begin (m_objCharacter, 0.4f, vTargetCharPos);
		tp.method = UITweener.Method.EaseInOut;
		if(_bCallMessage)
		{
			tp.eventReceiver = gameObject;
			tp.callWhenFinished = "StartShowMessage";
		}
		// Returned so callers can wait until localPosition equals it.
		return vTargetCharPos;
	}

	protected void SetEnableBGcollider(bool _bEnable)
	{
		if(m_colliderBG != null)
		{
			m_colliderBG.enabled = _bEnable;
		}
	}
	protected void EnableBG(bool _bEnable)
	{
		NGUITools.SetActive(m_objBG, _bEnable);
	}
	
	
	
	/// <summary>
	/// Builds the same [text, index, BG] layout that the int overloads use, with any extra values
	/// appended from index 3 on.
	/// </summary>
	protected ZpParameter GetCoroutineParameter(T _step, int _nStep, bool _bEnableBG, object[] _arrayParam = null)
	{
		List<object> param = new List<object>();
		
		param.Add( GetTutorialText(m_strMessageKey+_step.ToString()) );
		param.Add( _nStep );
		param.Add( _bEnableBG );
		if(_arrayParam != null)
		{
			for(int i=0;i<_arrayParam.Length;i++)
			{
				param.Add(_arrayParam[i]);
			}
		}
		return new ZpParameter(param.ToArray());
	}
	
	
	
	
	protected tagTutorialText GetTutorialText(string _strMessageKey)
	{
		return ZpGlobals.s_ScriptCSVDataPool.IfTutorialTextInfo.GetTutorialData(_strMessageKey);
	}
	protected abstract void StartShowMessage();
	protected abstract void StartMessageCoroutine(T _step, bool _bEnableBG = false);
	protected void StartMessageCoroutine(T _step, int _nStep, bool _bEnableBG = false)
	{
		StartStepStateCoroutine(m_strCoroutineShowMessage, _step, _nStep, _bEnableBG);
	}
	protected void StartMessageCoroutine(T _step, ZpParameter _param)
	{
		StartStepStateCoroutine(m_strCoroutineShowMessage, _step, _param);
	}
	
	
	
	
	protected void StartStepStateCoroutine(string _strCoroutine, T _step, int _nStep, bool _bEnableBG = false)
	{
		// Each step starts with only its own highlight copies: the previous ones are destroyed,
		// then the new step's are requested.
		m_eStep = _step;
		
		DestroyHighLightUIlist();
		RequestHighLightUIlist( _step );
		StartStepStateCoroutineWithoutHighLightUI(_strCoroutine, _step, _nStep, _bEnableBG);
	}
	protected void StartStepStateCoroutine(string _strCoroutine, T _step, ZpParameter _param)
	{
		m_eStep = _step;
		
		DestroyHighLightUIlist();
		RequestHighLightUIlist( _step );
		StartStepStateCoroutineWithoutHighLightUI(_strCoroutine, _step, _param);
	}
	
	
	
	
	
	/// <summary>
	/// Skips the highlight refresh, so copies from the previous step stay.
	/// </summary>
	protected void StartStepStateCoroutineWithoutHighLightUI(string _strCoroutine, T _step, int _nStep, bool _bEnableBG = false)
	{
		m_eStep = _step;
		StartCoroutine(_strCoroutine, 
		               new ZpParameter(
			GetTutorialText(m_strMessageKey+_step.ToString()),
			_nStep, _bEnableBG)
		               );
	}
	protected void StartStepStateCoroutineWithoutHighLightUI(string _strCoroutine, T _step, ZpParameter _param)
	{
		m_eStep = _step;
		StartCoroutine(_strCoroutine, _param);
	}
	protected void StopMessageCoroutine()
	{
		StopCoroutine(m_strCoroutineShowMessage);
	}
	IEnumerator CoroutineShowMessageState(ZpParameter _param)
	{
		// Enabled before the parameter check, so an invalid parameter still leaves the collider
		// on.
		SetEnableBGcollider(true);

		if(_param == null || _param.Length() < 3)
		{
			yield break;
		}
		
		tagTutorialText textInfo = (tagTutorialText)_param[0];
		int nStep = (int)_param[1];
		bool nEnableBG = (bool)_param[2];
		
		bool bBGactive = NGUITools.GetActive(m_objBG);
		
		// Fades the background only when the wanted state differs from the current one. For
		// example, flag true with BG inactive fades it in, and matching states do nothing.
		if (nEnableBG == true && bBGactive == false)
		{
			EnableFadeInAnimation(m_objBG.gameObject);
		}
		else if (nEnableBG == false && bBGactive == true)
		{
			DisableFadeOutAnimation(m_objBG.gameObject);
		}
		
		// A message still showing fades out first, and the coroutine waits the disappear time plus
		// 0.1 s before moving the character.
		if( NGUITools.GetActive(m_tutorialMessage.m_objMessageRoot) == true)
		{
			DisableFadeOutAnimation(m_tutorialMessage.m_objMessageRoot);
			yield return new WaitForSeconds(m_ConstStepDispearTime+0.1f);
		}
		
		// Moves without the finish callback so StartShowMessage is not retriggered, then waits
		// until the position matches the target exactly.
		Vector3 vMovePos = ShowCharacter(nStep, false);
		while( vMovePos != m_objCharacter.transform.localPosition )
		{
			yield return null;
		}


		// Uses the same clamped index as the character position.
		Vector3 vPos = (m_arrayMessagePos!=null && m_arrayMessagePos.Length>0) 
			? m_arrayMessagePos[Mathf.Clamp(nStep,0,m_arrayMessagePos.Length-1)] 
			: Vector3.zero;
		
		m_tutorialMessage.SetTutorialMessage( textInfo, vPos );
		EnablePopupAnimation( m_tutorialMessage.m_objMessageRoot );
		
		// Waits one frame after the popup starts before typing begins.
		yield return null;
		
		m_tutorialMessage.StartTyping();
		while(m_tutorialMessage.IsCompleteTyping()==false)
		{
			yield return null;
		}
		
		yield return null;
		// Touch is enabled only after typing completes. The third argument is true when no
		// highlight copies exist.
		m_touchEffect.EnableTouchAni( nStep, true, m_highLightUIlist.Count==0);
		// Copies were created with colliders off and become tappable only here.
		AbleHighLightUIColliderList();
	}
	protected override TweenScale EnablePopupAnimation( GameObject target )
	{
		if (target == null)
		{
			Debug.LogError("EnablePopupAni : target == null");
			return null;
		}
		
		NGUITools.SetActive(target, true);
		Vector3 localScale = target.transform.localScale;
		// Bounces from a tenth of the current scale back to it over m_ConstStepWaitTime, so scale
		// 1 starts at 0.1.
		TweenScale scale = TweenScale.Begin (target.gameObject, m_ConstStepWaitTime, localScale);
		scale.method = UITweener.Method.BounceIn;
		scale.from = localScale * 0.1f;
		return scale;
	}
	protected void RequestHighLightUIlist(T _step)
	{
		// Sends the tutorial type and step. The handler below expects a GameObject array as its
		// first value.
		ZpEventListener.Broadcast(E_TutorialEvent.REQUEST_INORDER_PROGRESS_TUTORIAL_HIGHLIGHT_UILIST.ToString(),
		                          m_eTutorialType,
		                          _step
		                          );	
	}
	protected void INORDER_PROGRESS_TUTORIAL_HIGHLIGHT_UILIST(ZpParameter _param)
	{
		if(_param != null && _param.Length() > 0)
		{
			// A first value that is not a GameObject array becomes null and is ignored by
			// CopyHighLightUIlist.
			CopyHighLightUIlist( _param[0] as GameObject[], 0);
		}
	}
	protected virtual void CopyHighLightUIlist(GameObject[] _arrayHighLightUI, float _fDelay = 0)
	{
		if(_arrayHighLightUI != null)
		{
			StartCoroutine(CoroutineCopyHighLightUIlist(_arrayHighLightUI,_fDelay));
		}
	}
	protected virtual IEnumerator CoroutineCopyHighLightUIlist(GameObject[] _arrayHighLightUI, float _fDelay)
	{
		SetEnableBGcollider(true);
		
		yield return new WaitForSeconds(_fDelay);
		
		for(int i=0;i<_arrayHighLightUI.Length;i++)
		{
			CopyHighLightUI(_arrayHighLightUI[i]);
		}
	}
	protected virtual void CopyHighLightUI(GameObject _highLightUI)
	{
		Vector3 copyPos = Vector3.zero;
		
		// Uses the object's own camera, or else the first Camera found under its topmost ancestor.
		Camera cam = _highLightUI.camera;
		
		if( cam == null)
		{
			Transform parent = _highLightUI.transform.parent;
			// Climbs until it reaches the transform whose parent is null.
			while(parent!=null)
			{
				if(parent.parent==null)
				{
					break;
				}
				parent = parent.parent;
			}
			
			if(parent != null)
			{
				cam = parent.GetComponentInChildren< Camera >();
			}
		}
		
		
		if(cam!=null)
		{
			// The source's world position goes to a screen point through its camera, then back to
			// world through m_cam and into this object's local space. Without a camera, the copy
			// sits at local origin.
			Vector3 pos = cam.WorldToScreenPoint( _highLightUI.transform.position );
			copyPos = transform.InverseTransformPoint( m_cam.ScreenToWorldPoint(pos) );
		}
		
		GameObject copiedUI = Instantiate(_highLightUI.gameObject) as GameObject;
		
		copiedUI.transform.parent = m_highLightUIroot;
		copiedUI.transform.localScale = _highLightUI.transform.localScale;
		copiedUI.transform.localEulerAngles = _highLightUI.transform.localEulerAngles;
		copiedUI.transform.localPosition = copyPos;
		
		// Reuses or adds a UIButtonMessage and points it at CallTutorialFunction on this object.
		UIButtonMessage buttonMessage = copiedUI.GetComponentInChildren< UIButtonMessage >();
		if(buttonMessage == null)
		{
			buttonMessage = copiedUI.AddComponent<UIButtonMessage>();
		}
		buttonMessage.target = gameObject;
		buttonMessage.functionName = "CallTutorialFunction";
		
		// Only the first collider found is disabled, and it stays off until
		// AbleHighLightUIColliderList.
		Collider col = copiedUI.GetComponentInChildren< Collider >();
		if(col != null)
		{
			col.enabled = false;
			
			UIButtonSound sound = copiedUI.GetComponentInChildren< UIButtonSound >();
			if(sound != null)
			{
				sound.enabled = false;
			}
			
			UIButtonColor color = copiedUI.GetComponentInChildren< UIButtonColor >();
			if(color != null)
			{
				// Forces the default colors to opaque white.
				color.defaultColor = new Color(1,1,1,1);
			}
			else
			{
				ZpUIButtonColors zpColor = copiedUI.GetComponentInChildren< ZpUIButtonColors >();
				if(zpColor != null)
				{
					if(zpColor.defaultColor != null)
					{
						Color[] defaultColor = new Color[zpColor.defaultColor.Length];
						for(int i=0;i<zpColor.defaultColor.Length;i++)
						{
							defaultColor[i] = new Color(1,1,1,1);
						}
						zpColor.defaultColor = defaultColor;
					}
				}
			}
			
		}
		
		m_highLightUIlist.Add( copiedUI );
	}
	protected virtual void DestroyHighLightUIlist()
	{
		// Unity defers Destroy to the end of the frame, but the list is cleared at once.
		if(m_highLightUIlist.Count > 0)
		{
			for(int i=0;i<m_highLightUIlist.Count;i++)
			{
				Destroy(m_highLightUIlist[i]);
			}
			m_highLightUIlist.Clear();
		}
	}
	/// <summary>
	/// For each copy, enables the first match found, in order: UIButton, then ZpUIButton, then
	/// Collider.
	/// </summary>
	protected void AbleHighLightUIColliderList()
	{
		if(m_highLightUIlist.Count > 0)
		{
			
			for(int i=0;i<m_highLightUIlist.Count;i++)
			{
				UIButton uiButton = m_highLightUIlist[i].GetComponentInChildren<UIButton>();
				if(uiButton != null)
				{
					uiButton.isEnabled = true;
				}
				else
				{
					ZpUIButton zpUiButton = m_highLightUIlist[i].GetComponentInChildren<ZpUIButton>();
					if(zpUiButton != null)
					{
						zpUiButton.isEnabled = true;
					}
					else
					{
						Collider col = m_highLightUIlist[i].GetComponentInChildren< Collider >();
						if(col != null)
						{
							col.enabled = true;
						}
					}				
				}
			}
		}
	}
	
		
	
	void CallTutorialFunction()
	{
		// Broadcasts the stored step event, such as TUTORIAL_CAREERMODE_START, then clears it
		// before pressing the touch effect.
		ZpEventListener.Broadcast( m_touchEffect.GetTouchMessage() );
		m_touchEffect.SetTouchMessage(string.Empty);
		m_touchEffect.Press_Touch();
	}
	
	/// <summary>
	/// Expects [popup, GameObject array]. It waits until the popup reports it is showing, then
	/// copies each element.
	/// </summary>
	IEnumerator CoroutineCopyPopupHighLightUIlist(ZpParameter _param)
	{
		SetEnableBGcollider(true);
		
		if(_param == null || _param.Length() < 2)
		{
			yield break;
		}
		
		ZpPopupDialogBase popup = _param[0] as ZpPopupDialogBase;
		while(popup == null)
		{
			yield return null;
		}
		
		
		while(popup.IsShowState()==false)
		{
			yield return null;
		}
		
		GameObject[] arrayHighLightUI = _param[1] as GameObject[];
		for(int i=0;i<arrayHighLightUI.Length;i++)
		{
			CopyHighLightUI(arrayHighLightUI[i]);
		}
		
	}
}

/*
 * Animates a panel opening and closing along one axis. Unfolding spreads the active targets from a
 * shared start position to evenly spaced slots, grows the background sprite, fades child UIPanels
 * to full alpha, and keeps the clipping panel's range matching the background each frame. Folding
 * runs the reverse and then deactivates the object. m_bFolding marks an animation in progress, so
 * UnFold ignores calls while it is set. It is cleared when the background scale tween ends
 * (FoldingEnd) or when the fold fade ends (Close).
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZpUIFoldingEffect : MonoBehaviour 
{
	public enum FOLDING_TYPE
	{
		HORIZONTAL,
		VERTICAL,
	};

	[HideInInspector]
	public bool		m_bUnFold	=false;
	
	public UIPanel		m_ClippingPanel;
	
	public UISprite		m_SpriteBG;
	
	public GameObject[] m_FoldingTargets;
	/// <summary>
	/// Only the targets that are active at Start are animated. Inactive ones are left out of the
	/// layout and of the background size.
	/// </summary>
	private List<GameObject> m_foldingTargetList;
	
	public FOLDING_TYPE m_eFoldingType;
	public float		m_fAniDuration;
	
	public float		m_fFoldingDistance;
	
	public float		m_fStartTargetBGScale;
	public float		m_fTargetBGGap;
	
	public bool			m_bStartShow=false;
	
	public  UITweener.Method    m_TargetMoveAniMethod;
	public  UITweener.Method    m_TargetScaleAniMethod;
	
	public  AnimationCurve      m_TargetMoveAnimationCurve=  new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
	// 스크립트의 애니매이션 곡선인스펙터에서 세팅한것이 무시.
	public  AnimationCurve      m_TargetScaleAnimationCurve= new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
	/// <summary>
	/// These are copies of the inspector tween settings taken in Awake. Fold overwrites the public
	/// fields, so UnFold restores them from these copies.
	/// </summary>
	private UITweener.Method    m_MoveAniMethod;
	private UITweener.Method    m_ScaleAniMethod;
	private AnimationCurve      m_MoveAnimationCurve;
	private AnimationCurve      m_ScaleAnimationCurve;
	
	private Vector3     m_vOriBGScale;
	private Vector3     m_vTargetBGScale;
	private Vector3     m_vOriPosition;
	private Vector3[]   m_vTargetPositions;
	
	private Vector3    m_vOriClippingPanelPos;
	
	private Vector4    m_ClippingRange;
	private UIPanel[]  m_Panels;


	private bool m_bFolding=false;

	void Awake()
	{
		m_MoveAniMethod      = m_TargetMoveAniMethod;
		m_ScaleAniMethod     = m_TargetScaleAniMethod;
		m_MoveAnimationCurve = m_TargetMoveAnimationCurve;
		m_ScaleAnimationCurve= m_TargetScaleAnimationCurve;
		m_bUnFold = m_bStartShow;
	}
	void Start () 
	{		

		if(m_FoldingTargets.Length >0)
		{
			m_foldingTargetList= new List<GameObject>();
			// Vector3는 구조체이므로 unity2.6.3 에서 구조체 Get만 하면 복사된다. Direc32 의해 성능차이 아주미미함
			// 아웃핏의 포지션이 리스트와 같으므로 하나만 복사후 계산.
			m_vOriPosition = m_FoldingTargets[0].transform.localPosition;

			for(int i=0;i<m_FoldingTargets.Length;i++)
			{
				GameObject foldingTarget = m_FoldingTargets[i];
				if(NGUITools.GetActive(foldingTarget)==false) continue;
				m_foldingTargetList.Add(foldingTarget);
			}
		}

		if(m_SpriteBG)
		{
			
			m_vTargetBGScale = m_SpriteBG.transform.localScale;
			if(m_eFoldingType == FOLDING_TYPE.HORIZONTAL)
			{
				// The unfolded background length is distance times the target count plus the gap.
				// For example, 40 × 3 + 10 = 130.
				m_vTargetBGScale.x = m_fFoldingDistance * m_foldingTargetList.Count + m_fTargetBGGap;
			}
			else
			{
				m_vTargetBGScale.y = m_fFoldingDistance * m_foldingTargetList.Count + m_fTargetBGGap;
			}
		}

		m_vTargetPositions = new Vector3[m_foldingTargetList.Count];
		if(m_eFoldingType == FOLDING_TYPE.HORIZONTAL)
		{
			// The folded background keeps its other axes and takes m_fStartTargetBGScale on the
			// folding axis.
			m_vOriBGScale = new Vector3(m_fStartTargetBGScale, m_SpriteBG.transform.localScale.y, m_SpriteBG.transform.localScale.z);
			for(int i=0 ; i < m_foldingTargetList.Count ;i++)
			{
				// Target i goes to distance × i along the axis, for example 0, 40 and 80, and
				// keeps its other coordinates.
				Vector3 vPos = new Vector3(m_fFoldingDistance * i, m_foldingTargetList[i].transform.localPosition.y, m_foldingTargetList[i].transform.localPosition.z);
				m_vTargetPositions[i] =vPos;
			}
		}
		else
		{
			m_vOriBGScale = new Vector3(m_SpriteBG.transform.localScale.x, m_fStartTargetBGScale, m_SpriteBG.transform.localScale.z);
			for(int i=0 ; i < m_foldingTargetList.Count ;i++)
			{
				Vector3 vPos = new Vector3(m_foldingTargetList[i].transform.localPosition.x, m_fFoldingDistance * i, m_foldingTargetList[i].transform.localPosition.z);
				m_vTargetPositions[i] = vPos;
			}
		}

		// GetComponentsInChildren also returns a UIPanel on this object itself. All of them start
		// at alpha 0 so nothing shows before the fade.
		m_Panels = gameObject.GetComponentsInChildren<UIPanel>();
		foreach(UIPanel i in m_Panels)
		{
			i.alpha = 0;
		}

		if(m_ClippingPanel!= null)
		{
			m_ClippingRange = m_ClippingPanel.clipRange;
			m_vOriClippingPanelPos = m_ClippingPanel.transform.localPosition;
		}
		m_SpriteBG.transform.localScale = m_vOriBGScale;

		for(int i=0; i < m_foldingTargetList.Count;i++)
		{
			m_foldingTargetList[i].transform.localPosition = m_vOriPosition;
		}


		// Everything has just been collapsed. The object is either hidden or unfolded right away,
		// depending on m_bStartShow.
		if(m_bStartShow == false)
		{
			NGUITools.SetActive(gameObject,m_bStartShow);
		}
		else
		{
			UnFold();
		}
	}

	private void UnFold()
	{
		if(m_bFolding == true)
			return;

		m_bUnFold = true;
		m_bFolding = true;

		NGUITools.SetActive(gameObject,true);

		m_TargetMoveAniMethod = m_MoveAniMethod;
		m_TargetScaleAniMethod = m_ScaleAniMethod;
		m_TargetMoveAnimationCurve = m_MoveAnimationCurve;

		for(int i=0 ;i < m_foldingTargetList.Count ; i++)
		{
			StartTweenPosition(m_foldingTargetList[i],m_fAniDuration,m_vTargetPositions[i]);
		}

		if(m_SpriteBG)
		{
			m_TargetScaleAnimationCurve = m_ScaleAnimationCurve;
						
			// When the background scale tween ends it calls FoldingEnd on this object, which
			// clears m_bFolding.
			StartTweenScale(m_SpriteBG.gameObject,m_fAniDuration,m_vTargetBGScale,gameObject,"FoldingEnd");
		}

		if(m_Panels.Length > 0)
		{
			StartTweenAlpha(m_fAniDuration, 1,null,null);
		}
		
		if(m_ClippingPanel != null)
		{
			// The coroutine is started by name so that Fold can stop it by the same name.
			StartCoroutine("CoroutineSetPanelClippingRange");
		}
	}

	private void Fold()
	{
		m_bUnFold = false;
		m_bFolding=true;

		// Folding always uses EaseIn and a fixed curve, whatever is set in the inspector.
		m_TargetMoveAniMethod = UITweener.Method.EaseIn;
		m_TargetScaleAniMethod = UITweener.Method.EaseIn;
		m_TargetMoveAnimationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
		
		for(int i=0 ;i < m_foldingTargetList.Count ; i++)
		{
			StartTweenPosition(m_foldingTargetList[i],m_fAniDuration,m_vOriPosition);
		}
		
		if(m_SpriteBG)
		{
			m_TargetScaleAnimationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
			
			StartTweenScale(m_SpriteBG.gameObject,m_fAniDuration,m_vOriBGScale,null,null);
		}
		
		if(m_Panels.Length > 0)
		{
			// After fading out, Close restores the clipping panel and deactivates the object.
			StartTweenAlpha(m_fAniDuration, 0,gameObject,"Close");
		}
		StopCoroutine("CoroutineSetPanelClippingRange");
	}

	private void StartTweenScale(GameObject _Target,float _fDuration, Vector3 _vScale, GameObject _Receiver = null , string _Finished = null)
	{
		TweenScale tweenScale = TweenScale.Begin(_Target, _fDuration,_vScale);
		tweenScale.method = m_TargetScaleAniMethod;
		tweenScale.animationCurve = m_TargetScaleAnimationCurve;
		tweenScale.eventReceiver = _Receiver;
		tweenScale.callWhenFinished = _Finished;
	}
	private void StartTweenPosition(GameObject _Target,float _fDuration, Vector3 _vPos)
	{
		TweenPosition tweenPosition = TweenPosition.Begin(_Target, _fDuration,_vPos);
		tweenPosition.method = m_TargetMoveAniMethod;
		tweenPosition.animationCurve = m_TargetMoveAnimationCurve;
	}
	/// <summary>
	/// Every panel fades, but only the last tween gets the receiver, so the finish callback fires
	/// once.
	/// </summary>
	private void StartTweenAlpha(float _fDuration,float _Alpha,GameObject _Receiver=null,string _Finished=null)
	{
		TweenAlpha tweenAlpha = null;
		foreach(UIPanel i in m_Panels)
		{
			tweenAlpha = TweenAlpha.Begin(i.gameObject,_fDuration ,_Alpha);
			tweenAlpha.method = UITweener.Method.EaseIn;
		}
		if(tweenAlpha)
		{
			tweenAlpha.eventReceiver = _Receiver;
			tweenAlpha.callWhenFinished = _Finished;
		}
	}

	public void PressButton_Open()
	{
		if(m_bUnFold)
			Fold();
		else
			UnFold();
	}

	/// <summary>
	/// The draggable panel is reset before the saved clip range and position are restored, so the
	/// next unfold starts from the original view.
	/// </summary>
	void Close()
	{
		if(m_ClippingPanel != null)
		{
			UIDraggablePanel draggablePanel = m_ClippingPanel.GetComponent<UIDraggablePanel>();
			if(draggablePanel != null)
			{
				draggablePanel.ResetPosition();
			}
			m_ClippingPanel.clipRange = m_ClippingRange;
			m_ClippingPanel.transform.localPosition = m_vOriClippingPanelPos;
		}

		m_bFolding=false;
		NGUITools.SetActive(gameObject,false);
	}

	void FoldingEnd()
	{
		m_bFolding=false;
	}

	/// <summary>
	/// Each frame while m_bFolding is set, the saved clip range is copied and its width or height
	/// is replaced with the background's current scale. Once the flag clears, the original range is
	/// restored.
	/// </summary>
	IEnumerator CoroutineSetPanelClippingRange()
	{
		bool bHorizontal = m_eFoldingType == FOLDING_TYPE.HORIZONTAL? true : false;
		Vector4 clippingRange = m_ClippingRange;
		while(m_bFolding)
		{
			if(bHorizontal)
			{
				clippingRange.z = m_SpriteBG.transform.localScale.x;
			}
			else
			{
				clippingRange.w = m_SpriteBG.transform.localScale.y;
			}
			m_ClippingPanel.clipRange = clippingRange;
			yield return new WaitForEndOfFrame();
		}

		m_ClippingPanel.clipRange = m_ClippingRange;
	}
}

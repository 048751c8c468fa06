/*
 * Attaches a highlight marker to a target object and animates it with UITweener tweens. Setting
 * Target reparents the marker under the target, zeroes its scale and plays a scale-in that also
 * starts a ping-pong bob of the root. Markers after the first pass a shared static position tween
 * to SetTweenInfo. Hiding scales the root to zero, then either keeps it hidden or destroys the
 * object through the tween's finish callback.
 */
using UnityEngine;

public class ZpHighLightPointObj : MonoBehaviour
{
	/// <summary>
	/// Shared reference tween: the first marker to start bobbing stores its tween here. It is
	/// cleared when that marker is destroyed, so the next marker to bob becomes the reference.
	/// </summary>
	private static TweenPosition		m_sTweenAni;
	
	private TweenPosition	m_tweenAni;			// 트윈 애니..
	public Transform		m_transformRoot;	// 오브젝트의 루트..
	private Transform		m_target;			// 표시할 오브젝트..
	public Vector3			m_vOriPos;			// root본래 위치..
	public Vector3			m_vTweenPos;		// 트윈할 위치..
	
	private bool			m_bVisible;			// 보이는지..
	
	public Transform Root
	{
		get
		{
			// Falls back to this object's own transform when no separate root is assigned.
			return m_transformRoot == null ? transform : m_transformRoot;
		}
	}
	
	public Transform Target
	{
		get
		{
			return m_target;
		}
		set
		{
			// A null value is ignored, so the marker keeps its current parent.
			if(value != null)
			{
				m_target = value;
				Transform trans = transform;
				trans.parent = m_target;
				trans.localPosition = Vector3.zero;
				trans.localEulerAngles = Vector3.zero;
				trans.localScale = Vector3.one;
				trans.gameObject.layer = m_target.gameObject.layer;
				trans.tag = m_target.tag;

				// Zero scale plus m_bVisible false means the show call below is not skipped by its
				// same-state early return.
				Root.transform.localScale = Vector3.zero;
				
				m_bVisible = false;
				VisibleAnimation(true, false);
			}
		}
	}
	
	void Awake()
	{
		m_vOriPos = Root.localPosition;
		m_vTweenPos = m_vOriPos;
		// The bob runs from the rest position to one unit higher; for example, rest (0, 2, 0)
		// gives a tween target of (0, 3, 0).
		m_vTweenPos.y = m_vOriPos.y + 1f;
		m_bVisible = false;
	}
	
	public void VisibleAnimation(bool _bVisible, bool _bHideEndDestroy)
	{
		// Same state requested: no new tween starts, but a destroy request is still carried out at
		// once.
		if(m_bVisible == _bVisible)
		{
			if(_bHideEndDestroy)
				DestroyObj();
			return;
		}
		
		m_bVisible = _bVisible;
		
		// Showing takes 0.4 s to reach scale 1 with a bounce; hiding takes 0.2 s to reach scale 0
		// with ease-out.
		TweenScale tweenScale = TweenScale.Begin(Root.gameObject, _bVisible ? 0.4f : 0.2f, _bVisible ? Vector3.one : Vector3.zero);
		tweenScale.method = _bVisible ? UITweener.Method.BounceIn : UITweener.Method.EaseOut;
		if(!_bVisible)
		{
			tweenScale.eventReceiver = gameObject;
			tweenScale.callWhenFinished = _bHideEndDestroy ? "DestroyObj" : "HideObj";
		}
		else
		{
			tweenScale.eventReceiver = gameObject;
			tweenScale.callWhenFinished = "TweenVisibleEnd";
			
			// 보이면..트윈..
			TweenPosAni(false);
		}
	}
	
	void TweenVisibleEnd()
	{
		// Guards against a show tween finishing after a later hide request has changed the state.
		if(m_bVisible)
		{
			Root.localScale = Vector3.one;
		}
	}
	
	void HideObj()
	{
		if(m_bVisible == false)
		{
			Root.localScale = Vector3.zero;
		}
	}
	
	void DestroyObj()
	{
		if(m_tweenAni == m_sTweenAni)
			m_sTweenAni = null;
		Destroy(gameObject);
	}
	
	public void ForceHideObj()
	{
		m_bVisible = false;
		
		// Stops a running scale tween so it cannot keep rescaling the root after the forced hide.
		TweenScale tweenScaleNow = Root.GetComponent<TweenScale>();
		if (tweenScaleNow != null)
			tweenScaleNow.enabled = false;
		
		HideObj();
	}
	
	public void TweenPosAni(bool _bForce)
	{
		// An existing position tween on the root is reused unless _bForce is set.
		m_tweenAni = Root.GetComponent<TweenPosition>();
		
		// 강제로 넣어 줄 경우거나.. 트윈이 없을 경우..
		if(_bForce || m_tweenAni == null)
		{
			m_tweenAni = TweenPosition.Begin(Root.gameObject, 0.6f, m_vTweenPos);
			m_tweenAni.from = m_vOriPos;
			m_tweenAni.method = UITweener.Method.EaseInOut;
			m_tweenAni.style = UITweener.Style.PingPong;
		}
		
		// 처음에 기준이 되는 애니..
		if(m_sTweenAni == null)
		{
			m_sTweenAni = m_tweenAni;
		}
		else
		{
			m_tweenAni.SetTweenInfo(m_sTweenAni);
		}
	}
}

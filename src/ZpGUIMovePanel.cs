/*
 * Slides a UI panel between an out and an in position by tweening its ZpUIAnchor margin.
 * Subclasses set both positions before calling Start, which parks the anchor at the out position
 * and scales that position by the screen-to-design ratio. Show and Hide compute the move distance
 * and restart one coroutine driven by a 0.3 second tween.
 */
using UnityEngine;
using System.Collections;

public class ZpGUIMovePanel : MonoBehaviour {

	protected enum ShowState
	{
		SHOW,
		HIDE,
		NONE,
	};

	protected ShowState m_eState;


	protected Vector2 m_vOutPosition;
	protected Vector2 m_vInPosition;

	protected Vector2 m_vMoveDistance;
	private const float m_fDuraton = 0.3f;


	public Vector2 GetSetOutPosition
	{
		get
		{
			return this.m_vOutPosition;
		}
		set
		{
			this.m_vOutPosition = value;
		}
	}

	public Vector2 GetSetInPosition
	{
		get
		{
			return this.m_vInPosition;
		}
		set
		{
			this.m_vInPosition = value;
		}
	}

	// Use this for initialization
	protected void Start ()
	{
		m_eState = ShowState.NONE;
		gameObject.GetComponent<ZpUIAnchor>().margin = m_vOutPosition;
		m_vMoveDistance = new Vector2(0, 0);

		Vector2 vRatio = Vector2.one;
		float fRatio = ZpNGUIUtility.GetScreenToNGUIScreen_MULTI( (int)ZpConst.SCREEN_HEIGHT );

		vRatio.x *= Screen.width / ZpConst.SCREEN_WIDTH * fRatio;
		vRatio.y *= Screen.height / ZpConst.SCREEN_HEIGHT * fRatio;

		m_vOutPosition.x *= vRatio.x;
		m_vOutPosition.y *= vRatio.y;
	}

	public void Show()
	{
		m_eState = ShowState.SHOW;

		m_vMoveDistance.x = m_vInPosition.x - m_vOutPosition.x;
		m_vMoveDistance.y = m_vInPosition.y - m_vOutPosition.y;

		StopCoroutine("CoroutineMoveUI");
		StartCoroutine("CoroutineMoveUI", true);
	}

	public void Hide()
	{
		m_eState = ShowState.HIDE;

		m_vMoveDistance.x = m_vOutPosition.x - m_vInPosition.x;
		m_vMoveDistance.y = m_vOutPosition.y - m_vInPosition.y;

		StopCoroutine("CoroutineMoveUI");
		StartCoroutine("CoroutineMoveUI", false);
	}

	/// <summary>
	/// While the tween runs, margin is the start point plus distance times the factor (0 to 1); the
	/// exact end point is set afterwards. Each restart begins from the stored end points, not the
	/// current margin.
	/// </summary>
	IEnumerator CoroutineMoveUI(bool _bShow)
	{
		TweenFactor tweenFactor = TweenFactor.Begin( this.gameObject, m_fDuraton, 0, 1 );
		tweenFactor.method = (_bShow)? UITweener.Method.EaseInOut : UITweener.Method.EaseOut ;

		Vector2 vPos = (_bShow) ? m_vOutPosition : m_vInPosition;
		ZpUIAnchor anchor = gameObject.GetComponent<ZpUIAnchor>();
		
		while( tweenFactor.enabled )
		{
			anchor.margin = vPos + m_vMoveDistance * tweenFactor.factor;

			yield return null;
		}

		anchor.margin = (_bShow) ? m_vInPosition : m_vOutPosition;
	}
}

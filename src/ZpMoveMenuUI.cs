using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of the panels that slide between a shown and a hidden position. Show moves the target
/// (m_objMove, else this object) with a TweenPosition and calls _Function on _Recieve when the
/// move ends; subclasses pass m_strShowFinishedCallFunction / m_strHideFinishedCallFunction to get
/// ShowEnd / HideEnd. While a panel is busy its buttons are off: the colliders it switches off
/// are kept in the shared m_sColliderList, and EnableButton switches them on again (a panel does
/// so when it is destroyed).
/// </summary>
public class ZpMoveMenuUI : MonoBehaviour
{
	public static List<Collider> m_sColliderList;

	public Vector3 m_ShowPos;
	public Vector3 m_HidePos;
	public GameObject m_objMove;
	public string m_strShowFinishedCallFunction = "ShowEnd";
	public string m_strHideFinishedCallFunction = "HideEnd";

	protected bool m_bIgnoreTimeScale = true;
	protected GameObject m_CurrentPopUp;		// the popup this panel has open
	protected Color m_EnableLabelColor;			// for SetLabelDisableState

	protected GameObject MoveTarget
	{
		get { return m_objMove == null ? gameObject : m_objMove; }
	}

	public void SetIgnoreTimeScale(bool _bIgnoreTimeScale)
	{
		m_bIgnoreTimeScale = _bIgnoreTimeScale;
	}

	public virtual void Show(bool _bShow, float _fDuration, float _fDelay, GameObject _Target = null, GameObject _Recieve = null, string _Function = null)
	{
		GameObject target = (_Target == null) ? MoveTarget : _Target;
		Show(_bShow, _fDuration, _fDelay, target, target.transform.localPosition, UITweener.Method.EaseInOut, _Recieve, _Function);
	}

	/// <summary>
	/// Moves _Target from _vFrom to the shown or hidden position; a target shown while inactive is
	/// activated first, so that it moves in.
	/// </summary>
	public void Show(bool _bShow, float _fDuration, float _fDelay, GameObject _Target, Vector3 _vFrom, UITweener.Method _method, GameObject _Recieve, string _Function)
	{
		m_objMove = _Target;
		if (_bShow && !_Target.activeSelf)
		{
			_Target.SetActive(true);
		}

		TweenPosition tween = TweenPosition.Begin(_Target, _fDuration, _bShow ? m_ShowPos : m_HidePos);
		tween.from = _vFrom;
		tween.delay = _fDelay;
		tween.method = _method;
		tween.ignoreTimeScale = m_bIgnoreTimeScale;
		tween.eventReceiver = _Recieve;
		tween.callWhenFinished = _Function;
	}

	public virtual void Hide(float _fDuration, float _fDelay)
	{
		Show(false, _fDuration, _fDelay);
	}

	/// <summary>
	/// True once the target stands at the shown position.
	/// </summary>
	public virtual bool IsShowState()
	{
		return MoveTarget.transform.localPosition == m_ShowPos;
	}

	public virtual bool IsHideState()
	{
		return MoveTarget.transform.localPosition == m_HidePos;
	}

	/// <summary>
	/// Not while a move is under way.
	/// </summary>
	public virtual bool IsPossibleActive()
	{
		return IsShowState() || IsHideState();
	}

	/// <summary>
	/// Subclasses whose width changes work out m_HidePos again here.
	/// </summary>
	public virtual void UpdateHidePos()
	{
	}

	public virtual void SetButtonEnable(bool _bEnable)
	{
		if (m_sColliderList == null)
			m_sColliderList = new List<Collider>();

		// Enabling takes back only this panel's colliders: those another panel switched off stay
		// listed for its EnableButton.
		Collider[] colliders = MoveTarget.GetComponentsInChildren<Collider>(true);
		for (int i = 0; i < colliders.Length; ++i)
		{
			colliders[i].enabled = _bEnable;
			if (!_bEnable)
				m_sColliderList.Add(colliders[i]);
			else
				m_sColliderList.Remove(colliders[i]);
		}
	}

	/// <summary>
	/// Switches on again the colliders recorded as switched off.
	/// </summary>
	protected void EnableButton()
	{
		if (m_sColliderList == null)
			return;

		for (int i = 0; i < m_sColliderList.Count; ++i)
		{
			if (m_sColliderList[i] != null)
				m_sColliderList[i].enabled = true;
		}
		m_sColliderList.Clear();
	}

	/// <summary>
	/// A tab's label: in m_EnableLabelColor at _vEnableScale while enabled, else in _disableColor
	/// and shrunk by _fDisableScaleRate.
	/// </summary>
	protected void SetLabelDisableState(bool _bEnable, UILabel _label, Color _disableColor, Vector3 _vEnableScale, float _fDisableScaleRate)
	{
		_label.color = _bEnable ? m_EnableLabelColor : _disableColor;
		_label.transform.localScale = _bEnable ? _vEnableScale : _vEnableScale * _fDisableScaleRate;
	}

	protected virtual void ShowEnd()
	{
		SetButtonEnable(true);
	}

	protected virtual void HideEnd()
	{
	}

	protected void OnDestroy()
	{
		EnableButton();
	}
}

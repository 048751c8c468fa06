/*
 * Base for garage info panels that show one item at a time by UID. Subclasses call InitializeInfo,
 * whose return value tells them whether the UID changed and the UI needs rebuilding. Showing or
 * hiding fades every child UIPanel in over a fixed 0.1, and hiding deactivates the object once the
 * last fade ends.
 */
using UnityEngine;

public abstract class ZpGarage_InfoBase : MonoBehaviour
{
	/// <summary>
	/// Starts at long.MinValue so the first InitializeInfo, even with the default UID 0, counts as
	/// a change.
	/// </summary>
	protected long m_itemUID = long.MinValue;
	private const float m_fTweenDuration = 0.1f;
	
	public float GetTweenDuration { get { return m_fTweenDuration; } }

	public GameObject m_objRare;
	
	// 해지할 때 이벤트 정리
	void OnDestroy()
	{
		ZpEventListener.RemoveListener(this);
	}
	
	// 내용 초기화
	public virtual bool InitializeInfo(long _uID = 0)
	{
		NGUITools.SetActiveSelf (gameObject, true);
		VisibleInfoUI (true);

		// Reopening with the same UID only fades the panel back in and returns false, so the
		// subclass can skip rebuilding. After ReleaseInfoMenu the UID is 0, so InitializeInfo(0)
		// also returns false.
		if ( m_itemUID == _uID)
		{
			return false;
		}
		
		m_itemUID = _uID;
		return true;
	}
	
	// 내용 지우기
	public virtual void ReleaseInfoMenu()
	{
		m_itemUID = 0;
		VisibleInfoUI (false);
	}
	
	// 지우지 않고 변경할 경우
	public virtual void RefreshInfo( long _uID )
	{
		VisibleInfoUI (true);
		m_itemUID = _uID;
	}
	
	protected void VisibleInfoUI(bool _bVisible)
	{
		UIPanel[] arrayPanel = gameObject.GetComponentsInChildren< UIPanel >();
		TweenAlpha lastTween = null;
		for (int i = 0; i < arrayPanel.Length; ++i)
		{
			lastTween = TweenAlpha.Begin(arrayPanel[i].gameObject, m_fTweenDuration, (_bVisible ? 1.0f : 0.0f));
		}

		// Only the last child tween gets the callback. All tweens share one duration, so the
		// object is deactivated after the fade-out ends rather than cut off mid-fade.
		if (!_bVisible && lastTween != null)
		{
			lastTween.eventReceiver = gameObject;
			lastTween.callWhenFinished = "DisableInfoUI";
		}
	}
	
	private void DisableInfoUI()
	{
		NGUITools.SetActiveSelf (gameObject, false);
	}
	
	protected void SetRareInfo(int _nItemID)
	{
		ZpItemUtil.SetRareItemIcon(m_objRare, _nItemID);
	}
	
	public abstract void EmptyItemInfoUI();
	protected abstract void RefreshUI (object _itemInfo);
}

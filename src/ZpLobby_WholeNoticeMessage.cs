/*
 * Controls one notice banner in a list. InitailizeNoticeMessage sizes it, and ShowNoticeMessage
 * fades it in while widening its clip. Removal either counts down the remaining life or runs after
 * a delay, then fades the banner, broadcasts so the list repositions, and destroys the object.
 * m_bRemoved stops removal from starting twice, and RefreshNoticeMessage resets the banner for
 * reuse with a shorter life.
 */
using System.Collections;
using UnityEngine;

public class ZpLobby_WholeNoticeMessage : MonoBehaviour
{
	private const float LIFE_TIME = 5f;

	private const float LIFE_REFRESH_TIME = 2f;

	private const float LIFE_DELETE_TIME = 4f;

	private const int MAX_REFRESH_COUNT = 1;

	public UIPanel m_paenl;

	public UISprite m_spriteBG;

	public UILabel m_labelMessage;

	private bool m_bRemoved;

	private float m_fLifeTiem;

	private int m_nRefreshCount;

	public void RefreshNoticeMessage()
	{
		// Clears the removed flag, hides the panel and collapses the clip width to nearly zero so
		// the next show can widen it again. Each refresh counts toward MAX_REFRESH_COUNT.
		m_bRemoved = false;
		m_paenl.alpha = 0f;
		Vector4 clipRange = m_paenl.clipRange;
		clipRange.z = 0.0001f;
		clipRange.w = m_spriteBG.transform.localScale.y + 10f;
		m_paenl.clipRange = clipRange;
		m_fLifeTiem = LIFE_REFRESH_TIME;
		m_nRefreshCount++;
	}

	public void InitailizeNoticeMessage(string _strMessage)
	{
		ZpUIHelper.AutoUILabelResize(m_labelMessage, _strMessage, true);
		Vector3 localScale = m_spriteBG.transform.localScale;
		localScale.x = GetNoticeMessageSize().x + 15f;
		m_spriteBG.transform.localScale = localScale;
		// Refresh runs first, and its 2 s life and count increment are then overwritten, so a new
		// banner starts with 5 s of life and zero refreshes.
		RefreshNoticeMessage();
		m_fLifeTiem = LIFE_TIME;
		m_nRefreshCount = 0;
	}

	public void ShowNoticeMessage(Vector3 _vPos, float _fDelay = 0f)
	{
		StartCoroutine("CoroutineShowNoticeMessage", _fDelay);
	}

	public void StartRemoveCount()
	{
		if (IsAbleRemove())
		{
			StopCoroutine("CoroutineRemoveNoticeMessage");
			StopCoroutine("CoroutineCountRemoveNoticeMessage");
			StartCoroutine("CoroutineCountRemoveNoticeMessage");
		}
	}

	public void RemoveNoticeMessage(float _fDelay)
	{
		if (IsAbleRemove())
		{
			StopCoroutine("CoroutineCountRemoveNoticeMessage");
			StopCoroutine("CoroutineRemoveNoticeMessage");
			StartCoroutine("CoroutineRemoveNoticeMessage", _fDelay);
		}
	}

	public void DisableNoticeMessage()
	{
		StopAllCoroutines();
		TweenAlpha tweenAlpha = TweenAlpha.Begin(base.gameObject, 0.2f, 0f);
		// The banner is destroyed after the 0.2 s fade when less than 4 s of life remain or it has
		// already been refreshed once. A fresh banner with 5 s left is only faded out and kept.
		if (m_fLifeTiem < LIFE_DELETE_TIME || m_nRefreshCount >= MAX_REFRESH_COUNT)
		{
			m_fLifeTiem = 0f;
			tweenAlpha.eventReceiver = base.gameObject;
			tweenAlpha.callWhenFinished = "ImmediatelyRemoveNoticeMessage";
		}
	}

	private void ImmediatelyRemoveNoticeMessage()
	{
		m_bRemoved = true;
		ZpEventListener.Broadcast("RemoveNoticeMessageRepositionList");
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public Vector3 GetNoticeMessageSize()
	{
		return NGUIMath.CalculateRelativeWidgetBounds(base.transform).size;
	}

	public bool IsShow()
	{
		return m_paenl.alpha > 0f;
	}

	private bool IsAbleRemove()
	{
		return !m_bRemoved;
	}

	private IEnumerator CoroutineShowNoticeMessage(float _fDelay)
	{
		yield return new WaitForSeconds(_fDelay);
		float fTime = 0.001f;
		TweenAlpha.Begin(base.gameObject, 0.2f, 1f).method = UITweener.Method.EaseIn;
		Vector4 vClipRange = m_paenl.clipRange;
		Vector3 vScale = m_spriteBG.transform.localScale;
		while (fTime < 0.2f)
		{
			// The clip width grows linearly with elapsed time over 0.2 s, then ends 10 units wider
			// than the background.
			vClipRange.z = vScale.x * (fTime / 0.2f);
			m_paenl.clipRange = vClipRange;
			yield return null;
			fTime += Time.deltaTime;
		}
		vClipRange.z = vScale.x + 10f;
		m_paenl.clipRange = vClipRange;
	}

	private IEnumerator CoroutineCountRemoveNoticeMessage()
	{
		while (m_fLifeTiem > 0f)
		{
			yield return null;
			m_fLifeTiem -= Time.deltaTime;
		}
		if (IsAbleRemove())
		{
			StopCoroutine("CoroutineRemoveNoticeMessage");
			StartCoroutine("CoroutineRemoveNoticeMessage", 0f);
		}
	}

	private IEnumerator CoroutineRemoveNoticeMessage(float _fDelay)
	{
		// Set before the delay so that further remove or countdown requests are ignored while this
		// removal runs.
		m_bRemoved = true;
		yield return new WaitForSeconds(_fDelay);
		TweenAlpha.Begin(base.gameObject, 0.5f, 0f);
		yield return new WaitForSeconds(0.5f);
		ZpEventListener.Broadcast("RemoveNoticeMessageRepositionList");
		UnityEngine.Object.Destroy(base.gameObject);
	}
}

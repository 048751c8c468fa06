/*
 * Displays a career stage entry with an extra sprite animation, a touch hint and a pulsing stage
 * button. Awake rebuilds the sprite animation by inserting an empty sprite at configured
 * positions, then hides both the animation and the touch hint. Start shows the animation three
 * seconds after the base Start finishes. The "SetPlayFavorStageNoticeAni" event sets m_bPlayAni,
 * which Update uses to drive a repeating two-second scale sequence on the stage button; clearing
 * the flag ends the touch-hint coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZpCareerMode_FavorStageInfo : ZpCareerMode_StageInfo {

	public ZpSpriteAnimation m_SpriteAni;
	/// <summary>
	/// Positions in the final frame list where m_strEmptySpriteName is inserted. m_arrayEmptyFrame
	/// gives each inserted frame's rate, and a value of 0 or less means the first original rate.
	/// </summary>
	public int[] m_arrayEmptyIndex;
	public float[] m_arrayEmptyFrame;
	public string m_strEmptySpriteName;

	public GameObject m_objTouchAniRoot;

	bool m_bPlayAni;
	float m_fDeltaTime;
	/// <summary>
	/// Current step of the Update scale sequence, 0 to 7; it resets together with the timer.
	/// </summary>
	int m_nMagicBoxScaleAnimFlag;

	#region ## Unity func. ##
	private void Awake () {
		base.Awake();
		
		ZpEventListener.AddListener("SetPlayFavorStageNoticeAni", this);

		if(m_SpriteAni != null && m_SpriteAni.sprites != null && m_SpriteAni.framerates != null) {

			string[] arraySprites = m_SpriteAni.sprites;
			// nTotalCount is the final sprite count. Each insert grows the list by one, so later
			// positions refer to the list after earlier inserts.
			int nTotalCount = arraySprites.Length + m_arrayEmptyIndex.Length;
			float[] arrayFrame = m_SpriteAni.framerates;

			List<string> listSprites = new List<string>();
			List<float> listFrame = new List<float>();

			for(int i=0; i<arraySprites.Length; i++) {
				listSprites.Add(arraySprites[i]);
				listFrame.Add(arrayFrame[i]);
			}

			for(int i=0; i<m_arrayEmptyIndex.Length; i++) {
				// A position at or beyond nTotalCount is clamped to nTotalCount-1, and the loop
				// index moves to the last entry, so the loop ends after this pass.
				if(m_arrayEmptyIndex[i] >= nTotalCount) {
					m_arrayEmptyIndex[i] = nTotalCount -1;
					i = m_arrayEmptyIndex.Length -1;
				}
				listSprites.Insert(m_arrayEmptyIndex[i], m_strEmptySpriteName);
				listFrame.Insert(m_arrayEmptyIndex[i], m_arrayEmptyFrame[i]>0?m_arrayEmptyFrame[i]:arrayFrame[0]);
			}

			m_SpriteAni.sprites		= listSprites.ToArray();
			m_SpriteAni.framerates	= listFrame.ToArray();
		}

		if(m_SpriteAni != null)
			NGUITools.SetActiveSelf(m_SpriteAni.gameObject, false);

		if(m_objTouchAniRoot != null)
			NGUITools.SetActiveSelf(m_objTouchAniRoot, false);
	}

	/// <summary>
	/// WaitForSeconds uses scaled time, so the three-second delay stretches or pauses with
	/// Time.timeScale.
	/// </summary>
	IEnumerator Start () {
		yield return StartCoroutine(base.Start());

		yield return new WaitForSeconds(3.0f);
		if(m_SpriteAni != null)
			NGUITools.SetActiveSelf(m_SpriteAni.gameObject, true);
	}

	/// <summary>
	/// Shows the touch hint and samples "Touch_Effect_Tutorial_R" from real time each frame, rather
	/// than scaled time. It loops until m_bPlayAni is false, then rewinds and hides the hint.
	/// Nothing happens when m_objTouchAniRoot is unset.
	/// </summary>
	IEnumerator CoroutineWaitTouch () {
		
		Animation touchAnimation = null;
		
		if(m_objTouchAniRoot) {
			NGUITools.SetActive(m_objTouchAniRoot, true);
			touchAnimation = m_objTouchAniRoot.GetComponentInChildren<Animation>();
			float startTime = Time.realtimeSinceStartup;
			
			bool isWiatTouch = true;
			while (isWiatTouch) {
				if(!m_bPlayAni) 
					break;
				
				if(touchAnimation) {
					touchAnimation["Touch_Effect_Tutorial_R"].time = Time.realtimeSinceStartup - startTime;
					touchAnimation.Sample();
				}
				yield return null;
			}
			
			if(touchAnimation) {
				touchAnimation.Rewind();
			}
			
			NGUITools.SetActive(m_objTouchAniRoot, false);
		}
	}

	void SetPlayFavorStageNoticeAni (bool _bPlay) {
		m_bPlayAni = _bPlay;

		// Stopping by name first keeps a single hint loop, and the string form is required because
		// StopCoroutine(string) only stops coroutines started by name.
		StopCoroutine("CoroutineWaitTouch");
		StartCoroutine("CoroutineWaitTouch");
	}

	/// <summary>
	/// Starts a 0.8 s ease-in-out ping-pong scale to 1.2x and returns the duration so callers can
	/// time the next step; a null target returns 0.
	/// </summary>
	public float StartFavorStageTweenEffect (GameObject _Target) {

		if(_Target == null)
			return 0f;

		float fDuration = 0.8f;
		TweenScale tween = TweenScale.Begin(_Target, fDuration, Vector3.one * 1.2f);
		tween.method = global::UITweener.Method.EaseInOut;
		tween.style = UITweener.Style.PingPong;

		return fDuration;
	}

	/// <summary>
	/// Eases back to 1x over 0.2 s and returns 0.2, or 0 for a null target.
	/// </summary>
	public float EndFavorStageTweenEffect (GameObject _Target) {

		if(_Target == null)
			return 0f;

		float fDuration = 0.2f;
		TweenScale tween = TweenScale.Begin(_Target, fDuration, Vector3.one);
		
		return fDuration;
	}
	#endregion


	/// <summary>
	/// While m_bPlayAni is set, the timer drives one tween per threshold: 1.05x at 0.2 s, then 0.9x
	/// at 0.6 s, 1.1x at 0.8 s, 0.95x at 1.0 s, 1.02x at 1.2 s, 0.98x at 1.4 s and 1x at 1.6 s. The
	/// else-if chain fires at most one step per frame. When the flag is cleared, the timer and step
	/// keep their values and resume later.
	/// </summary>
	void Update () {
		if(m_bPlayAni) {

			m_fDeltaTime += Time.deltaTime;

			if(m_fDeltaTime > 0.2f && 0 == m_nMagicBoxScaleAnimFlag) {
				Vector3 scale = new Vector3(1.05f, 1.05f);
				TweenScale.Begin(m_StageBtn.gameObject, 0.4f, scale).method = UITweener.Method.EaseOut;
				++m_nMagicBoxScaleAnimFlag;
			}
			else if(m_fDeltaTime > 0.6f && 1 == m_nMagicBoxScaleAnimFlag) {
				Vector3 scale = new Vector3(0.9f, 0.9f);
				TweenScale.Begin(m_StageBtn.gameObject, 0.2f, scale).method = UITweener.Method.Linear;
				++m_nMagicBoxScaleAnimFlag;
			}
			else if(m_fDeltaTime > 0.8f && 2 == m_nMagicBoxScaleAnimFlag) {
				Vector3 scale = new Vector3(1.1f, 1.1f);
				TweenScale.Begin(m_StageBtn.gameObject, 0.2f, scale).method = UITweener.Method.EaseOut;
				++m_nMagicBoxScaleAnimFlag;
			}
			else if(m_fDeltaTime > 1.0f && 3 == m_nMagicBoxScaleAnimFlag) {
				Vector3 scale = new Vector3(0.95f, 0.95f);
				TweenScale.Begin(m_StageBtn.gameObject, 0.2f, scale).method = UITweener.Method.Linear;
				++m_nMagicBoxScaleAnimFlag;
			}
			else if(m_fDeltaTime > 1.2f && 4 == m_nMagicBoxScaleAnimFlag) {
				Vector3 scale = new Vector3(1.02f, 1.02f);
				TweenScale.Begin(m_StageBtn.gameObject, 0.2f, scale).method = UITweener.Method.EaseOut;
				++m_nMagicBoxScaleAnimFlag;
			}
			else if(m_fDeltaTime > 1.4f && 5 == m_nMagicBoxScaleAnimFlag) {
				Vector3 scale = new Vector3(0.98f, 0.98f);
				TweenScale.Begin(m_StageBtn.gameObject, 0.2f, scale).method = UITweener.Method.Linear;
				++m_nMagicBoxScaleAnimFlag;
			}
			else if(m_fDeltaTime > 1.6f && 6 == m_nMagicBoxScaleAnimFlag) {
				Vector3 scale = new Vector3(1f, 1f);
				TweenScale.Begin(m_StageBtn.gameObject, 0.2f, scale).method = UITweener.Method.EaseOut;
				++m_nMagicBoxScaleAnimFlag;
			}


			// Restarts the sequence; if one long frame jumps past several thresholds, the steps
			// not yet reached are dropped.
			if(m_fDeltaTime > 2f) {
				m_fDeltaTime = 0f;
				m_nMagicBoxScaleAnimFlag = 0;
			}
		}
		
	}
}

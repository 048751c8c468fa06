/*
 * Drives one stage node on the career-mode world map. It sets up the node's button, lock button
 * and label from the stage type, scales the node in or out, plays its rank animation, and keeps a
 * row of friend profile pictures that fold and unfold. Start reads the stage index and type that
 * SetStageInfo stores. PlayerMoveStage walks the player along iTween paths named "stage_" plus
 * each stage index. iTween completion messages set m_bMoveFinished, and the last one runs
 * MoveFinished, which chains into the open effect. Timing passes between coroutines through
 * m_fMoveDuration, and several coroutines are started and stopped by name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZpCareerMode_StageInfo : ZpCullingObj
{
	/// <summary>
	/// Used twice: as the scale of the folded friend-profile root, and as the delay in seconds in
	/// Start before the node pops in.
	/// </summary>
	private const float fFoldSizeRatio = 0.7f;
	
	public Transform m_RankRoot = null;
	public Transform[] m_RankObj = null;
	public ZpUIButton m_StageBtn = null;
	public UIButton m_StageLockBtn = null;
	public UISprite m_SpriteStageBtn = null;
	public UISprite m_SpriteStageLockBtn = null;
	public UILabel m_LabelStageNum = null;
	/// <summary>
	/// Rank set in the inspector; Awake pushes it through the m_nRank setter, and the setter writes
	/// the clamped value back here.
	/// </summary>
	public int m_nTestRank = 0;
	public ZpRankAnimation m_AnimRank = null;
	
	public GameObject m_FriendsProfileRoot = null;

	private StageType m_StageType = StageType.NORMAL;
	private int mRank = 0;
	/// <summary>
	/// Episode and stage are split out of m_nEpisodStage by ZpCareerManager; m_nEpisodStage is the
	/// combined index used for path names and manager lookups.
	/// </summary>
	private int m_nEpisod = 0;
	private int m_nStage = 1;
	private int m_nEpisodStage = 0;
	private bool m_bEnable = true;
	private bool m_bPlayRankAni = false;
	private Vector3 m_vRankGridOriPos = Vector3.zero;
	private Vector3[] m_vRankObjOriPos = null;
	
	/// <summary>
	/// Cleared before each path segment starts and set again by ArriveStage or MoveFinished, which
	/// iTween calls by name when a segment ends; CroutineMoveStage polls it.
	/// </summary>
	private bool m_bMoveFinished = true;
	/// <summary>
	/// Base duration of the camera intro before a move. CoroutineMoveNextStagePath changes it for
	/// the first segment, and CroutineMoveStage restores it afterwards.
	/// </summary>
	private float m_fMoveDuration = 1.0f;
	private float m_fOpenDuration = 0.5f;
	
	public int m_nRank
	{
		get { return mRank; }
		set {
			// Rank is kept in 0..3: setting 5 stores 3, and setting -1 stores 0.
			value = Mathf.Clamp(value, 0, 3);
			mRank = value;
			m_nTestRank = value;
		}
	}
	
	protected void Awake()
	{
		if (m_RankRoot != null)
		{
			// Keeps the layout positions from the prefab, so that RepositionRankObj can place rank
			// icons relative to them; m_RankObj must be assigned whenever m_RankRoot is.
			m_vRankGridOriPos = m_RankRoot.localPosition;
			
			m_vRankObjOriPos = new Vector3[m_RankObj.Length];
			for (int i = 0; i < m_vRankObjOriPos.Length; i++)
			{
				m_vRankObjOriPos[i] = m_RankObj[i].localPosition;
			}
		}

		m_nRank = m_nTestRank;
	}
	
	protected IEnumerator Start()
	{
		// The node starts invisible; it is either shown at once below or popped in after a delay.
		transform.localScale = Vector3.zero;
		
		yield return new WaitForEndOfFrame();

		ZpCareerManager careerMng = ZpSingleton<ZpCareerManager>.instance;
		// This default is replaced in both branches below.
		int nCurrentEpisodStage = 101;
		
		// If a game was played before, the stage last played wins; otherwise the player's saved
		// position is used.
		if (careerMng.IsPrevPlayedCareerModeGame())
		{
			nCurrentEpisodStage = careerMng.CurrentPlayEpisodStage;
		}
		else
		{
			nCurrentEpisodStage = careerMng.GetSetCareerMode.m_Player.GetCurrentEpisodStage();
		}
		
		bool bZeroScale = true;
		bool bVisible = true;

		int nCurrentEpisod = ZpCareerManager.GetEpisodWithIndex(nCurrentEpisodStage);
		
		// Nodes at the edge of a neighbouring episode are shown at full scale straight away with
		// no pop-in. For example, if the current episode is 3, a node in episode 2 with stage 5 is
		// shown at once, and so is a node in episode 4 with stage 12.
		if (nCurrentEpisod - 1 == m_nEpisod)
		{
			if (m_nStage < 10)
			{
				transform.localScale = Vector3.one;
				bVisible = false;
				bZeroScale = false;
			}
		}
		else if (nCurrentEpisod + 1 == m_nEpisod)
		{
			if (m_nStage > 10)
			{
				transform.localScale = Vector3.one;
				bVisible = false;
				bZeroScale = false;
			}
		}
		
		switch(m_StageType)
		{
		case StageType.NORMAL:
			m_SpriteStageBtn.spriteName = "stage_clear";
			if (m_SpriteStageLockBtn != null)
				m_SpriteStageLockBtn.spriteName = "stage_lock";
			m_LabelStageNum.text = ZpCareerManager.GetStageNumberForUI(m_nEpisod, m_nStage).ToString();
			break;
			
		case StageType.BOSS:
			m_SpriteStageBtn.spriteName = "stage_boss";
			if (m_SpriteStageLockBtn != null)
				m_SpriteStageLockBtn.spriteName = "stage_boss_lock";
			m_LabelStageNum.transform.localScale = new Vector3(20, 20, 1);
			Vector3 vPos = m_LabelStageNum.transform.localPosition;
			m_LabelStageNum.transform.localPosition = new Vector3(0, 50, vPos.z);
			ZpUIHelper.AutoUILabelResize(m_LabelStageNum, ZpGlobals.s_ScriptCSVGlobalText.GetString("CareerStageText_Boss"), true);
			break;
			
		case StageType.FAVOR:
			m_SpriteStageBtn.spriteName = "stage_favor";
			if (m_SpriteStageLockBtn != null)
				m_SpriteStageLockBtn.spriteName = "stage_favor_lock";
			NGUITools.SetActiveSelf(m_LabelStageNum.gameObject, false);
			// A favor node in the last episode or beyond (m_nEpisod not below MaxEpisodCount) is
			// hidden at once instead of popping in.
			bVisible = m_nEpisod < careerMng.MaxEpisodCount;
			if (!bVisible)
			{
				SetForcedVisibleStage(false, true);
			}
			break;
			
		case StageType.HIDDEN:
			m_SpriteStageBtn.spriteName = "stage_hidden";
			if (m_SpriteStageLockBtn != null)
				m_SpriteStageLockBtn.spriteName = "stage_hidden_lock";
			NGUITools.SetActiveSelf(m_LabelStageNum.gameObject, false);
			break;
			
		case StageType.DAILY_LIMITED:
			m_SpriteStageBtn.spriteName = "stage_today";
			UpdateStageInfo();
			break;
		}
		
		// The node is scaled to one while colliders are added, so NGUITools.AddWidgetCollider
		// sizes them from the widget bounds at normal scale. It is then set back to zero if it is
		// still waiting to pop in.
		if (bZeroScale)
			transform.localScale = Vector3.one;
		
		NGUITools.AddWidgetCollider(m_StageBtn.gameObject, true);
		if (m_StageLockBtn != null)
			NGUITools.AddWidgetCollider(m_StageLockBtn.gameObject, true);
		
		if (bZeroScale)
			transform.localScale = Vector3.zero;
		
		if (bVisible)
		{
			// Wait before the pop-in animation of SetVisibleStage.
			yield return new WaitForSeconds(fFoldSizeRatio);
			SetVisibleStage(true);
		}
	}
	
	/// <summary>
	/// Splits the combined index, stores the type and rank, and resets the friend-profile flags so
	/// the next link folds the profiles again. Button state is applied only when m_StageBtn is
	/// assigned.
	/// </summary>
	public void SetStageInfo(int _nEpisodStage, int _nRank, StageType _stageType, bool _bEnable, bool _bShowRank = true)
	{
		m_nEpisod = ZpCareerManager.GetEpisodWithIndex(_nEpisodStage);
		m_nStage = ZpCareerManager.GetStageWithIndex(_nEpisodStage);
		m_nEpisodStage = _nEpisodStage;
		m_StageType = _stageType;
		m_nRank = _nRank;
		m_bPressedProfile = false;
		m_bFoldFriendsProfile = false;
		
		if (m_StageBtn)
			SetEnableStage(_bEnable, _bShowRank);
	}
	
	public virtual void UpdateStageInfo()
	{
	}
	
	/// <summary>
	/// Convenience overload that builds the combined index from episode and stage first.
	/// </summary>
	public void SetStageInfo(int _nEpisod, int _nStage, int _nRank, StageType _stageType, bool _bEnable, bool _bShowRank = true)
	{
		SetStageInfo(ZpCareerManager.GetEpisodStageWithIndex(_nEpisod, _nStage), _nRank, _stageType, _bEnable, _bShowRank);
	}
	
	/// <summary>
	/// Switches between the playable button and the lock button, decides whether the lock button
	/// can be pressed, shows or hides the number label, sets the rank display, and removes
	/// sprite-animation effects except on favor stages.
	/// </summary>
	public virtual void SetEnableStage(bool _bEnable, bool _bShowRank = true, bool _bShowAni = false)
	{
		m_bEnable = _bEnable;
		
		if (m_StageBtn)
			NGUITools.SetActiveSelf(m_StageBtn.gameObject, _bEnable);
		
		if (m_StageLockBtn)
		{
			NGUITools.SetActiveSelf(m_StageLockBtn.gameObject, !_bEnable);
			// Hidden and favor stages leave the lock button's enabled state as it was. Boss locks
			// are always pressable. A normal lock is pressable only for the one stage index the
			// manager allows next.
			if (!_bEnable && !ZpCareerManager.IsHiddenStage(m_nStage) && !ZpCareerManager.IsFavorStage(m_nStage))
			{
				if (ZpCareerManager.IsBossStage(m_nStage))
				{
					m_StageLockBtn.isEnabled = true;
				}
				else
				{
					if (ZpSingleton<ZpCareerManager>.instance.LastOpenEpisodStage == 100)
						m_StageLockBtn.isEnabled = 102 == m_nEpisodStage;
					else
						m_StageLockBtn.isEnabled = ZpSingleton<ZpCareerManager>.instance.GetEnableFrocedOpenNextEpisodStage() == m_nEpisodStage;
				}
			}
		}

		if (m_LabelStageNum)
		{
			// Favor and hidden stages never show a number, whatever _bEnable is.
			bool bActive = ZpCareerManager.IsFavorStage(m_nStage) || ZpCareerManager.IsHiddenStage(m_nStage) ? false : _bEnable;
			NGUITools.SetActiveSelf(m_LabelStageNum.gameObject, bActive);
		}
		
		// The player's own stage gets no rank display while enabled.
		bool bPlayerOnStage = m_nEpisod == ZpSingleton<ZpCareerManager>.instance.CurrentPlayEpisod
							  && m_nStage == ZpSingleton<ZpCareerManager>.instance.CurrentPlayStage;

		if (_bEnable)
		{
			if (_bShowRank && !bPlayerOnStage)
			{
				if (_bShowAni)
					ShowStageRankAnimation();
				else if (m_AnimRank != null)
					m_AnimRank.SetRankAniActive(mRank);
			}
		}
		else
		{
			// Locked stages always get the rank animation state set, with no animation played.
			if (m_AnimRank != null)
				m_AnimRank.SetRankAniActive(mRank);
		}
		
		if (!ZpCareerManager.IsFavorStage(m_StageType))
		{
			// The includeInactive argument also finds effects on inactive children, so every one
			// of them is destroyed.
			ZpSpriteAnimation[] arrayEffect = GetComponentsInChildren<ZpSpriteAnimation>(true);
			if (arrayEffect != null)
			{
				for (int i = 0; i < arrayEffect.Length; i++)
					NGUITools.Destroy(arrayEffect[i].gameObject);
			}
		}
	}
	
	public void SetEnableStageLockButton(bool _bEnable)
	{
		if (m_StageLockBtn != null)
			m_StageLockBtn.isEnabled = _bEnable;
	}
	
	public void SetEnableStageButton(bool _bEnable)
	{
		if (m_StageBtn != null)
			m_StageBtn.isEnabled = _bEnable;
	}
	
	public void OpenStage()
	{
		// Started by name so it can be stopped by name. Passing the drag camera makes
		// CoroutineStageOpen run its camera and close animation for hidden and daily-limited
		// stages.
		StartCoroutine("CoroutineStageOpen", ZpSingleton<ZpCareerManager>.instance.GetSetCareerMode.m_DragCam);
	}
	
	public void SetStagePosition(Vector3 _vPos)
	{
		transform.position = _vPos;
	}

	public bool IsEnableStage()
	{
		return m_bEnable;
	}
	
	public int GetStageNumber()
	{
		return m_nStage;
	}
	
	public int GetEpisodNumber()
	{
		return m_nEpisod;
	}
	
	public int GetEpisodStageNumber()
	{
		return m_nEpisodStage;
	}
	
	public void SetVisibleStage(bool _bVisible, bool _bImmediatly = false)
	{
		// A hide request is ignored when m_bVisible is already false. SetForcedVisibleStage skips
		// this check. Both restart the coroutine, so a newer request cancels a pending one.
		if (!_bVisible && !m_bVisible)
			return;

		StopCoroutine("CoroutineVisibleStage");
		StartCoroutine("CoroutineVisibleStage", new ZpParameter(new object[]{_bVisible, _bImmediatly}));
	}
	
	public void SetForcedVisibleStage(bool _bVisible, bool _bImmediatly = false)
	{
		StopCoroutine("CoroutineVisibleStage");
		StartCoroutine("CoroutineVisibleStage", new ZpParameter(new object[]{_bVisible, _bImmediatly}));
	}
	
	private IEnumerator CoroutineVisibleStage(ZpParameter _param)
	{
		// _param holds {visible, immediate}. Showing waits 0.1 s and then bounces the scale to one
		// over 0.5 s. Hiding pops the scale to 1.4 over 0.2 s and then shrinks it to zero over 0.2
		// s. The immediate flag sets the scale directly.
		if ((bool)_param[0])
		{
			if ((bool)_param[1])
			{
				transform.localScale = Vector3.one;
			}
			else
			{
				yield return new WaitForSeconds(0.1f);
				
				TweenScale tweenScale = TweenScale.Begin(gameObject, 0.5f, Vector3.one);
				tweenScale.method = UITweener.Method.BounceIn;
				tweenScale.style = UITweener.Style.Once;
			}
		}
		else
		{
			if ((bool)_param[1])
			{
				transform.localScale = Vector3.zero;
			}
			else
			{
				TweenScale tweenScale = TweenScale.Begin(gameObject, 0.2f, Vector3.one * 1.4f);
				tweenScale.method = UITweener.Method.EaseIn;
				tweenScale.style = UITweener.Style.Once;
				
				yield return new WaitForSeconds(0.2f);
				
				tweenScale = TweenScale.Begin(gameObject, 0.2f, Vector3.zero);
				tweenScale.method = UITweener.Method.EaseOut;
			}
		}
	}
	
	public void ShowStageRankAnimation()
	{
		// m_bPlayRankAni stops a second rank animation from starting while one is playing; favor
		// stages never play one.
		if (!m_bPlayRankAni && !ZpCareerManager.IsFavorStage(m_StageType))
		{
			StartCoroutine("CoroutineShowStageRank");
		}
	}
	
	private IEnumerator CoroutineShowStageRank()
	{
		m_bPlayRankAni = true;
		
		if (m_AnimRank != null)
			yield return m_AnimRank.StartCoroutine("CoroutineShowStageRank", mRank);
		
		m_bPlayRankAni = false;
	}
	
	private void RepositionRankObj()
	{
		// rank icon position
		if (m_RankRoot == null)
			return;

		// Shifts the icon row so that fewer stars stay centred: x' = x - x*0.5*(3-rank). With an
		// original x of 30, rank 3 gives 30, rank 2 gives 15, rank 1 gives 0 and rank 0 gives -15.
		m_RankRoot.localPosition = new Vector3(
			m_vRankGridOriPos.x - (m_vRankGridOriPos.x * 0.5f * (3 - mRank)), m_vRankGridOriPos.y, m_vRankGridOriPos.z);
		
		// Needs at least three icons and three stored positions; the icons are fanned with ±20°
		// for two stars and ±40° for three.
		if (m_RankObj.Length > 2 && m_vRankObjOriPos.Length > 2)
		{
			if (mRank == 1)
			{
				m_RankObj[0].localEulerAngles = Vector3.zero;
				m_RankObj[0].localPosition = Vector3.zero;
			}
			else if (mRank == 2)
			{
				m_RankObj[0].localEulerAngles = new Vector3(0, 0, 20);
				m_RankObj[1].localEulerAngles = new Vector3(0, 0, -20);
				
				m_RankObj[0].localPosition = new Vector3(m_vRankObjOriPos[0].x - 3, -5, m_vRankObjOriPos[0].z);
				m_RankObj[1].localPosition = new Vector3(m_vRankObjOriPos[1].x + 3, -5, m_vRankObjOriPos[1].z);
			}
			else if (mRank == 3)
			{
				m_RankObj[0].localEulerAngles = new Vector3(0, 0, 40);
				m_RankObj[1].localEulerAngles = Vector3.zero;
				m_RankObj[2].localEulerAngles = new Vector3(0, 0, -40);
				
				m_RankObj[0].localPosition = m_vRankObjOriPos[0];
				m_RankObj[1].localPosition = m_vRankObjOriPos[1];
				m_RankObj[2].localPosition = m_vRankObjOriPos[2];
			}
		}
	}
	
	public void PlayerImmediateMoveStage(ZpCareerMode_Player _Player)
	{
		_Player.SetVisiblePlayer(true);
		
		// The end of this stage's own path is where the player stands on it. If there is no such
		// path, nothing changes, not even the player's stage index.
		Vector3[] arrayPath = iTweenPath.GetPath("stage_" + m_nEpisodStage.ToString());
		if (arrayPath != null)
		{
			_Player.transform.position = arrayPath[arrayPath.Length - 1];
			// Zero duration makes the camera jump to the player instead of moving.
			ZpSingleton<ZpCareerManager>.instance.GetSetCareerMode.m_DragCam.SetCamSizeAndMoveCam(_Player.transform.position, 0, 0, false, false);
			_Player.m_nCurrentEpisodStage = m_nEpisodStage;
			ZpSingleton<ZpCareerManager>.instance.LastOpenEpisodStage = m_nEpisodStage;
		}
	}
	
	public void PlayerMoveStage(ZpCareerMode_Player _Player, bool _bForced = false)
	{
		_Player.SetVisiblePlayer(true);
		
		// Task bar buttons are disabled for the walk. Re-enabling them is left to other code.
		ZpTaskBar.TaskBar().SetButtonEnable(false);
		
		StartCoroutine(CroutineMoveStage(_Player, ZpSingleton<ZpCareerManager>.instance.GetSetCareerMode.m_DragCam, _bForced));
	}
	
	private IEnumerator CroutineMoveStage(ZpCareerMode_Player _Player, ZpDraggableCamera _Cam, bool _bForced = false)
	{
		// Moves forward if the target index is higher than the player's; an equal or lower index
		// goes through the reverse branch.
		int nGap = m_nEpisodStage - _Player.GetCurrentEpisodStage();
		bool bReverse = nGap > 0 ? false : true;
		Vector3[] arrayPath = null;
		
		float fFixedDuration = m_fMoveDuration;
		m_fMoveDuration = fFixedDuration;
		
		ZpEventListener.Broadcast("SetStageAnimationFlag", true);
		
		// Dims the node to 0.4 alpha while the player travels; CoroutineStageEnableEffect brings
		// it back to 1.
		TweenAlpha.Begin(m_StageLockBtn != null ? m_StageLockBtn.gameObject : m_StageBtn.gameObject, 0.4f, 0.4f);
		
		int i;
		if (!bReverse)
		{
			// Forward moves start from the stage index the manager reports and run up to this
			// stage inclusive. Each index has its own path, and indices with no path are skipped.
			int nStart = ZpSingleton<ZpCareerManager>.instance.GetEnableMoveOpenNextEpisodStage(_bForced);
			int nEnd = m_nEpisodStage;
			
			for (i = nStart; i <= nEnd; i++)
			{
				arrayPath = iTweenPath.GetPath("stage_" + i.ToString());
				if (arrayPath != null)
				{
					m_bMoveFinished = false;
					
					// StartCoroutine runs CoroutineMoveNextStagePath at once up to its first
					// yield. For the first segment that is after it has changed m_fMoveDuration,
					// so the wait below already uses the changed length.
					StartCoroutine(CoroutineMoveNextStagePath(bReverse, _Player, _Cam, arrayPath, nStart, nEnd, i));
					
					if (i == nStart)
					{
						yield return new WaitForSeconds(m_fMoveDuration);
						m_fMoveDuration = fFixedDuration;
					}

					// Keeps the camera on the player every frame until iTween reports the segment
					// done.
					while (!m_bMoveFinished)
					{
						yield return new WaitForEndOfFrame();
						_Cam.SetCamSizeAndMoveCam(_Player.transform.position, 0, 0, false, false);
					}					
				}
			}
			// The for loop leaves i one past nEnd; stepping back makes it the target stage for the
			// final index update.
			i--;
		}
		else
		{
			int nStart = _Player.GetCurrentEpisodStage();
			// nEnd is one above the target, so the last reversed path (index target+1) is the one
			// that calls MoveFinished.
			int nEnd = m_nEpisodStage + 1;
			
			for (i = nStart; i > m_nEpisodStage; i--)
			{
				// Going back walks each stage's path backwards, from the current index down to one
				// above the target; the loop leaves i equal to the target.
				arrayPath = iTweenPath.GetPathReversed("stage_" + i.ToString());
				if (arrayPath != null)
				{
					m_bMoveFinished = false;
					
					StartCoroutine(CoroutineMoveNextStagePath(bReverse, _Player, _Cam, arrayPath, nStart, nEnd, i));
					
					if (i == nStart)
					{
						yield return new WaitForSeconds(m_fMoveDuration);
						m_fMoveDuration = fFixedDuration;
					}

					while (!m_bMoveFinished)
					{
						yield return new WaitForEndOfFrame();
						_Cam.SetCamSizeAndMoveCam(_Player.transform.position, 0, 0, false, false);
					}
				}
			}
		}
		
		_Cam.SetSpringCamTarget(_Cam.transform.position);
		_Player.StopMoveEffect();

		// arrayPath holds the result of the last lookup, so the player's index is updated only if
		// the final segment's path exists.
		if (arrayPath != null)
			_Player.m_nCurrentEpisodStage = i;
	}
	
	private IEnumerator CoroutineMoveNextStagePath(bool _bReverse, ZpCareerMode_Player _Player, ZpDraggableCamera _Cam, Vector3[] _Path, int _nStart, int _nEnd, int _nPathNum)
	{
		// Only the first segment runs the camera intro, the player turn and the stage pulse; later
		// segments just move.
		if (_nPathNum == _nStart)
		{
			float fHalfDuration = m_fMoveDuration * 0.5f;
			
			Camera cam = _Cam.m_GetCam;
			Vector4 vGap = _Cam.m_GetSetGap;
            
			Vector3 bottomLeft = new Vector3(cam.rect.xMin * Screen.width + vGap.x, cam.rect.yMin * Screen.height + vGap.y, 0);
			Vector3 topRight = new Vector3(cam.rect.xMax * Screen.width - vGap.z, cam.rect.yMax * Screen.height - vGap.w, 0);
			bottomLeft = cam.ScreenToWorldPoint(bottomLeft);
			topRight = cam.ScreenToWorldPoint(topRight);
			
			Vector3 vTartgetPos = _Player.transform.position; vTartgetPos.z = 0;
			Vector3 vCamPos = cam.transform.position; vCamPos.z = 0;
			float fScreenWidth = Mathf.Abs(topRight.x + bottomLeft.x) * 0.05f;
			// The camera intro length comes from the distance ratio. With m_fMoveDuration 1 and
			// fScreenWidth 2, an fDist of 1 gives Lerp(0.5, 1, 0.5) = 0.75 s, and an fDist of 3
			// (above the width) gives 1 + 3 = 4 s.
			float fDist = (Mathf.Abs(vTartgetPos.sqrMagnitude - vCamPos.sqrMagnitude) + ((_Cam.m_fMaxViewCamSize - cam.orthographicSize) * 0.5f)) * 0.05f;
			
			if (fDist > fScreenWidth)
			{
				m_fMoveDuration += fDist;
			}
			else
			{
				m_fMoveDuration = Mathf.Lerp(fHalfDuration, m_fMoveDuration, fDist / fScreenWidth);
			}
			
			// camera view size change and move to start stage position
			ZpEventListener.Broadcast("AddPlayerInWorldMap", _Player.transform.localPosition);
			// Moves the camera to the path start at a zoom halfway between the minimum and maximum
			// view size. The two broadcasts around it add and then remove the player's position on
			// the world map.
			_Cam.SetCamSizeAndMoveCam(_Path[0], _Cam.m_fMinViewCamSize + (_Cam.m_fMaxViewCamSize - _Cam.m_fMinViewCamSize) * 0.5f, m_fMoveDuration, false, false);
			ZpEventListener.Broadcast("RemoveLastAddWorldMap");

			// rotate player
			Quaternion rot = _Player.transform.localRotation;
			float fY = rot.y;
			rot.y = _bReverse ? 180.0f : 0.0f;
			if (rot.y != fY)
			{
				_bReverse = true;
				// The turn starts only after the camera intro ends and lasts half the intro, so
				// the wait below adds that half when the player turns.
				TweenRotation tweenRot = TweenRotation.Begin(_Player.gameObject, fHalfDuration, rot);
				tweenRot.delay = m_fMoveDuration;
			}
	
			yield return new WaitForSeconds(_bReverse ? (m_fMoveDuration + fHalfDuration) : m_fMoveDuration);

			// start stage tween effect
			StartStageTweenEffect(_Player, m_StageLockBtn != null ? m_StageLockBtn.gameObject : m_StageBtn.gameObject);
		}
		
		// calc path time
		// move to next stage
		float fTime = 0.0f;
		for (int i = 1; i < _Path.Length; i++)
		{
			float fDistance = (_Path[i] - _Path[i-1]).magnitude;
			// Walking time is path length divided by 0.15. Points (0,0,0), (0.3,0,0), (0.3,0.15,0)
			// give 0.45 / 0.15 = 3 s.
			fTime += 1.0f * (fDistance / 0.15f);
		}
		
		string strCall = "";
		if (_nPathNum == _nEnd)
			strCall = "MoveFinished";
		else
			strCall = "ArriveStage";

		// oncomplete calls ArriveStage or MoveFinished on this object by name, so those private
		// methods must keep these names. ignoretimescale keeps the walk going when time is scaled.
		iTween.MoveTo(_Player.gameObject, iTween.Hash("path", _Path, "time", fTime,
			                      "ignoretimescale", true, "easetype", iTween.EaseType.easeInOutSine,
		                          "oncomplete", strCall, "oncompletetarget", this.gameObject, "movetopath", false));
	}
	
	private void StartStageTweenEffect(ZpCareerMode_Player _Player, GameObject _Target)
	{
		if (_Target == null)
			return;
		
		float fDuration = 0.8f;
		
		// PingPong keeps the scale pulsing between 1 and 1.2 and the alpha between 0.4 and 1 until
		// another tween on the same object changes its style.
		TweenScale tweenScale = TweenScale.Begin(_Target, fDuration, Vector3.one * 1.2f);
		tweenScale.method = UITweener.Method.EaseInOut;
		tweenScale.style = UITweener.Style.PingPong;
					
		TweenAlpha tweenAlpha = TweenAlpha.Begin(_Target, fDuration, 1.0f);
		tweenAlpha.from = 0.4f;
		tweenAlpha.method = UITweener.Method.EaseInOut;
		tweenAlpha.style = UITweener.Style.PingPong;
		
		if (_Player != null)
			_Player.ShowMoveEffect();
	}
	
	private void ArriveStage()
	{
		m_bMoveFinished = true;
	}

	private void MoveFinished()
	{
		ArriveStage();
		
		// Records this stage as the last opened one before any cut scene, which runs on the career
		// mode object rather than this node.
		ZpSingleton<ZpCareerManager>.instance.LastOpenEpisodStage = m_nEpisodStage;
		if (ZpSingleton<ZpCareerManager>.instance.GetCareerCutSceneInfo.IsEnterStageShow(m_nEpisodStage))
		{
			ZpSingleton<ZpCareerManager>.instance.GetSetCareerMode.StartCoroutine("CoroutineShowCutScene", m_nEpisodStage);
		}
		
		StartCoroutine("CoroutineStageEnableEffect");
	}
	
	private IEnumerator CoroutineStageEnableEffect()
	{
		// Setting Once here ends the ping-pong started by StartStageTweenEffect on the same
		// object; the button is then shrunk to zero before the open effect.
		TweenAlpha tweenAlpha = TweenAlpha.Begin(m_StageLockBtn != null ? m_StageLockBtn.gameObject : m_StageBtn.gameObject, 0.2f, 1);
		tweenAlpha.method = UITweener.Method.Linear;
		tweenAlpha.style = UITweener.Style.Once;
		
		if (m_FriendsProfileRoot != null)
		{
			tweenAlpha = TweenAlpha.Begin(m_FriendsProfileRoot, 0.2f, 1);
			tweenAlpha.method = UITweener.Method.Linear;
			tweenAlpha.style = UITweener.Style.Once;
		}
		
		yield return new WaitForSeconds(0.2f);
		
		TweenScale tweenScale = TweenScale.Begin(m_StageLockBtn != null ? m_StageLockBtn.gameObject : m_StageBtn.gameObject, 0.2f, Vector3.zero);
		tweenScale.method = UITweener.Method.EaseOut;
		tweenScale.style = UITweener.Style.Once;
		
		if (m_FriendsProfileRoot != null)
		{
			tweenScale = TweenScale.Begin(m_FriendsProfileRoot, 0.2f, Vector3.zero);
			tweenScale.method = UITweener.Method.EaseOut;
			tweenScale.style = UITweener.Style.Once;
		}
		
		yield return new WaitForSeconds(0.3f);
		
		// Passing null skips the camera and close animation in CoroutineStageOpen, because this
		// path already closed the lock button.
		yield return StartCoroutine(CoroutineStageOpen(null));
	}
	
	private IEnumerator CoroutineStageOpen(ZpDraggableCamera _Cam)
	{
		// if hidden stage or limited stage close animation
		if (_Cam != null)
		{
			bool bHidden = ZpCareerManager.IsHiddenStage(m_StageType);
			bool bDailyLimited = ZpCareerManager.IsDailyLimitedStage(m_StageType);
			
			if (bHidden || bDailyLimited)
			{
				// Camera move
				_Cam.SetCamSizeAndMoveCam(transform.position, _Cam.m_fMinViewCamSize + (_Cam.m_fMaxViewCamSize - _Cam.m_fMinViewCamSize) * 0.5f, m_fOpenDuration, false, false);
				yield return new WaitForSeconds(m_fOpenDuration);
				
				// open effect
				if (bHidden)
				{
					ZpSingleton<ZpCareerManager>.instance.SetCareerOpenedHiddenStage(m_nEpisod, true);
				}
				
				// A daily-limited node scales its whole object to zero; other nodes shrink only
				// the lock button, or the stage button when there is no lock.
				GameObject TargetTween = bDailyLimited ? gameObject : (m_StageLockBtn != null ? m_StageLockBtn.gameObject : m_StageBtn.gameObject);
				TweenScale tweenScale = TweenScale.Begin(TargetTween, 0.2f, Vector3.zero);
				tweenScale.method = UITweener.Method.EaseOut;
				tweenScale.style = UITweener.Style.Once;
				
				if (m_FriendsProfileRoot != null)
				{
					tweenScale = TweenScale.Begin(m_FriendsProfileRoot, 0.2f, Vector3.zero);
					tweenScale.method = UITweener.Method.EaseOut;
					tweenScale.style = UITweener.Style.Once;
				}
				yield return new WaitForSeconds(0.3f);
				
				if (bDailyLimited)
				{
					// After the node has shrunk, the play count is updated and the subclass hook
					// refreshes the node before it reappears.
					ZpSingleton<ZpCareerManager>.instance.UpdatePlayCountLimitedStageInfo(GetEpisodStageNumber());
					UpdateStageInfo();
				}
			}
		}
		
		if (ZpCareerManager.IsFavorStage(m_StageType))
		{
			ZpSingleton<ZpCareerManager>.instance.SetCareerOpenedFavorStage(m_nEpisod, true);
		}
		
		// A newly opened stage starts with no rank, and SetEnableStage is told not to show one.
		m_nRank = 0;
		m_nTestRank = 0;
		
		SetEnableStage(true, false);
	
		{
			// The node bounces in from zero, and friend profiles come back at folded size.
			TweenScale tweenScale = TweenScale.Begin(gameObject, 0.5f, Vector3.one);
			tweenScale.from = Vector3.zero;
			tweenScale.method = UITweener.Method.BounceIn;
			
			if (m_FriendsProfileRoot != null)
			{
				tweenScale = TweenScale.Begin(m_FriendsProfileRoot, 0.5f, Vector3.one * fFoldSizeRatio);
				tweenScale.from = Vector3.zero;
				tweenScale.method = UITweener.Method.BounceIn;
			}
		}
		
		yield return new WaitForSeconds(1.0f);

		// Stage 1 hands off to EnableDailyLimitedStage for its episode. Other stages clear the
		// animation flag set when the move began and broadcast that the next lock button may be
		// enabled.
		if (GetStageNumber() == 1)
			ZpSingleton<ZpCareerManager>.instance.GetSetCareerMode.EnableDailyLimitedStage(GetEpisodNumber());
		else
		{
			if (_Cam != null && ZpCareerManager.IsDailyLimitedStage(m_StageType))
			{
				_Cam.SetSpringCamEnable(true);
				yield return new WaitForSeconds(m_fOpenDuration);
			}
			
			ZpEventListener.Broadcast("SetStageAnimationFlag", false);
			ZpEventListener.Broadcast("NextStageLockButtonEnable");
		}
	}
	
	private IEnumerator CoroutineEndFavorStageEffect()
	{
		// Restores the stage button's alpha and scale, then clears the animation flag and
		// broadcasts that the next lock button may be enabled.
		TweenAlpha tweenAlpha = TweenAlpha.Begin(m_StageBtn.gameObject, 0.5f, 1);
		tweenAlpha.method = UITweener.Method.Linear;
		tweenAlpha.style = UITweener.Style.Once;
		
		yield return new WaitForSeconds(0.2f);
		
		TweenScale tweenScale = TweenScale.Begin(m_StageBtn.gameObject, 0.5f, Vector3.one);
		tweenScale.method = UITweener.Method.EaseIn;
		tweenScale.style = UITweener.Style.Once;
		
		yield return new WaitForSeconds(0.5f);
		
		ZpEventListener.Broadcast("SetStageAnimationFlag", false);
		ZpEventListener.Broadcast("NextStageLockButtonEnable");
	}
	
	public void HiddenStageGuideEffect(float _fDuration)
	{
		// Stops every coroutine on this node, including moves, visibility changes and open
		// effects, before the guide pulse starts.
		StopAllCoroutines();
		StartCoroutine("CoroutineHiddenStageGuideEffect", _fDuration);
	}
	
	private IEnumerator CoroutineHiddenStageGuideEffect(float _fDuration)
	{
		if (m_StageLockBtn == null)
			yield break;
		
		// Pulses the lock button for _fDuration seconds, then brings it back to full alpha and
		// normal scale with one-shot tweens.
		StartStageTweenEffect(null, m_StageLockBtn.gameObject);
		
		yield return new WaitForSeconds(_fDuration);
		
		TweenAlpha tweenAlpha = TweenAlpha.Begin(m_StageLockBtn.gameObject, 0.5f, 1);
		tweenAlpha.method = UITweener.Method.Linear;
		tweenAlpha.style = UITweener.Style.Once;
		
		yield return new WaitForSeconds(0.2f);
		
		TweenScale tweenScale = TweenScale.Begin(m_StageLockBtn.gameObject, 0.5f, Vector3.one);
		tweenScale.method = UITweener.Method.EaseIn;
		tweenScale.style = UITweener.Style.Once;
	}
	
	////////////////////////////////////////////
	// Friends profile
	////////////////////////////////////////////
	private bool m_bFoldFriendsProfile = false;
	/// <summary>
	/// Set after a long press folds the profiles, so that the click fired on release does not
	/// unfold them again.
	/// </summary>
	private bool m_bPressedProfile = false;
	/// <summary>
	/// Maps each profile object to a friend id. The foreach loops below index a position array in
	/// the dictionary's key order, so the dictionary must not change between those loops.
	/// </summary>
	private Dictionary<GameObject, long> m_FriendsProfileList = null;
	
	public bool IsUnfoldFriendsProfile()
	{
		return !m_bFoldFriendsProfile;
	}
	
	public void SetFriendsProfile(List<KeyValuePair<GameObject, long>> _ProfileObjList)
	{
		// An empty or null list keeps the current profiles unchanged.
		if (_ProfileObjList == null || _ProfileObjList.Count < 1)
			return;
		
		if (m_FriendsProfileList == null)
			m_FriendsProfileList = new Dictionary<GameObject, long>();
		else
			m_FriendsProfileList.Clear();
		
		for (int i = 0; i < _ProfileObjList.Count; i++)
		{
			// Friends with no profile info are deactivated and left out of the map. Objects
			// without a UITexture are left out but stay active.
			ZpPlayerManager.FriendProfileInfo profile = ZpGlobals.PlayerM.GetFriendInfo(_ProfileObjList[i].Value);
			if (profile == null)
			{
				NGUITools.SetActiveSelf(_ProfileObjList[i].Key, false);
				continue;
			}
			
			GameObject goProfile = _ProfileObjList[i].Key;
			UITexture texture = goProfile.GetComponentInChildren<UITexture>();
			if (texture == null)
				continue;
			
			// Dictionary.Add throws if the same GameObject appears twice in the list.
			m_FriendsProfileList.Add(goProfile, profile.uID);
			
			// Only profiles with an image index get a photo and click and press handlers.
			if (profile.nProfileImgIndex >= 0)
			{
				ZpGlobals.GlobalGUI.SetProfilePhoto(profile.strProfileImgURL, profile.nProfileImgIndex, ref texture);
				
				UIButton uiBtn = goProfile.GetComponentInChildren<UIButton>();
				if (uiBtn != null)
				{
					UIEventListener evn = UIEventListener.Get(uiBtn.gameObject);
					evn.onClick += PressButton_FriendsProfile;
					evn.onPress += PressButton_FoldingFriendsProfile;
				}
			}
		}
		
		FoldingFriendsProfile(true, true);
	}
	
	public void LinkFriendsProfileObj(List<KeyValuePair<GameObject, long>> _friendsProfileList)
	{
		if (m_FriendsProfileRoot == null || _friendsProfileList == null || _friendsProfileList.Count < 1)
			return;

		if (m_FriendsProfileList == null)
			m_FriendsProfileList = new Dictionary<GameObject, long>();
		else
			m_FriendsProfileList.Clear();
		
		for (int i = 0; i < _friendsProfileList.Count; i++)
		{
			// Unlike SetFriendsProfile, this keeps the ids as given without looking up friend
			// info, and reparents each object under m_FriendsProfileRoot.
			NGUITools.SetActiveSelf(_friendsProfileList[i].Key, true);
			_friendsProfileList[i].Key.transform.parent = m_FriendsProfileRoot.transform;
			m_FriendsProfileList.Add(_friendsProfileList[i].Key, _friendsProfileList[i].Value);
		}
		
		FoldingFriendsProfile(true, true);
	}
	
	public void UnlinkFriendsProfileObj()
	{
		if (m_FriendsProfileList == null || m_FriendsProfileList.Count < 1)
			return;
		
		foreach (GameObject goKey in m_FriendsProfileList.Keys)
		{
			NGUITools.SetActiveSelf(goKey, false);
		}
		
		if (m_FriendsProfileList != null)
		{
			m_FriendsProfileList.Clear();
		}
		
		FoldingFriendsProfile(true, true);
	}
	
	private const float fFoldRadius = 10;
	private const float fUnfoldRadius = 5;
	
	public void FoldingFriendsProfile(bool _bFold, bool _bImmediately = false)
	{
		// Does nothing if there are no profiles or the fold state already matches the request.
		if (m_FriendsProfileList == null || m_FriendsProfileList.Count < 1 || m_bFoldFriendsProfile == _bFold)
			return;
		
		m_bFoldFriendsProfile = _bFold;
		
		float fDuration = _bImmediately ? 0.0f : 0.2f;
		
		Vector3[] arrayNextPos = new Vector3[m_FriendsProfileList.Count];
		int nCount = 0;

		if (_bFold)
		{
			foreach (GameObject goKey in m_FriendsProfileList.Keys)
			{
				UITexture texture = goKey.GetComponentInChildren<UITexture>();
				if (texture != null && texture.mainTexture != null)
				{
					arrayNextPos[nCount] = goKey.transform.localPosition;
					// Folded profiles sit fFoldRadius apart, centred on zero. With three profiles,
					// x is -10, 0 and 10 and z is -1.5, -1.0 and -0.5. An entry without a loaded
					// texture keeps its slot at Vector3.zero, and the next x is measured from that
					// slot.
					if (nCount == 0)
						arrayNextPos[nCount].x = -(fFoldRadius / 2 * (arrayNextPos.Length - 1));
					else
						arrayNextPos[nCount].x = arrayNextPos[nCount - 1].x + fFoldRadius;
					arrayNextPos[nCount].z = (arrayNextPos.Length - nCount) * -0.5f;
				}
				nCount++;
			}
		}
		else
		{			
			foreach (GameObject goKey in m_FriendsProfileList.Keys)
			{
				UITexture texture = goKey.GetComponentInChildren<UITexture>();
				if (texture != null && texture.mainTexture != null)
				{
					arrayNextPos[nCount] = goKey.transform.localPosition;
					if (nCount == 0)
						arrayNextPos[nCount].x = -((texture.transform.localScale.x * (arrayNextPos.Length - 1) + fUnfoldRadius * (arrayNextPos.Length - 1)) / 2);
					else
						arrayNextPos[nCount].x = arrayNextPos[nCount - 1].x + texture.transform.localScale.x + fUnfoldRadius;
				}
				nCount++;
			}

			Vector3 vUnfoldScenePos = m_FriendsProfileRoot.transform.localPosition;
			// Moves the unfolded row to z -30; FriendsProfileFoldingEnd puts it back to 5 once a
			// fold ends.
			vUnfoldScenePos.z = -30.0f;
			m_FriendsProfileRoot.transform.localPosition = vUnfoldScenePos;
		}
		
		// The root scale is what the press handlers read: exactly one means unfolded, and anything
		// else means folded or still tweening.
		TweenScale tweenRoot = TweenScale.Begin(m_FriendsProfileRoot, fDuration, Vector3.one * (_bFold ? fFoldSizeRatio : 1.0f));
		tweenRoot.method = _bFold ? UITweener.Method.EaseOut : UITweener.Method.EaseIn;
		
		if (_bFold)
		{
			if (!_bImmediately)
			{
				// For an animated fold, the z reset waits for NGUI's finish callback; an immediate
				// fold applies it at once.
				tweenRoot.eventReceiver = gameObject;
				tweenRoot.callWhenFinished = "FriendsProfileFoldingEnd";
			}
			else
			{
				FriendsProfileFoldingEnd();
			}
		}

		nCount = 0;
		foreach (GameObject goKey in m_FriendsProfileList.Keys)
		{
			// Each profile tweens to the slot worked out above, matched by the same key order.
			TweenPosition tweenPos = TweenPosition.Begin(goKey, fDuration, arrayNextPos[nCount++]);
			tweenPos.method = _bFold ? UITweener.Method.EaseOut : UITweener.Method.EaseIn;
		}
	}
	
	private void FriendsProfileFoldingEnd()
	{
		if (m_FriendsProfileRoot != null)
		{
			Vector3 vFoldPos = m_FriendsProfileRoot.transform.localPosition;
			vFoldPos.z = 5.0f;
			m_FriendsProfileRoot.transform.localPosition = vFoldPos;
		}
	}

	IEnumerator CoroutineMoveCamFoldingFriendsProfile()
	{
		float fDuration = 0.4f;
		
		// Centres the camera on this stage and uses the distance to scale the wait before
		// unfolding. Mathf.Lerp clamps its ratio, so the wait stays between 0.05 and 0.2 s.
		Vector3 vTartgetPos = ZpSingleton<ZpCareerManager>.instance.GetSetCareerMode.MoveCamAtSelectedStagePosition(fDuration, transform, true);
		vTartgetPos.z = 0;
		
		ZpCareerMode_DraggableCamera careerCam = ZpSingleton<ZpCareerManager>.instance.GetSetCareerMode.m_DragCam;
        
		Camera cam = careerCam.m_GetCam;
		Vector4 vGap = careerCam.m_GetSetGap;
        
		Vector3 bottomLeft = new Vector3(cam.rect.xMin * Screen.width + vGap.x, cam.rect.yMin * Screen.height + vGap.y, 0);
		Vector3 topRight = new Vector3(cam.rect.xMax * Screen.width - vGap.z, cam.rect.yMax * Screen.height - vGap.w, 0);
		bottomLeft = cam.ScreenToWorldPoint(bottomLeft);
		topRight = cam.ScreenToWorldPoint(topRight);
		
		Vector3 vCamPos = careerCam.transform.position; vCamPos.z = 0;
		float fScreenWidth = Mathf.Abs(topRight.x + bottomLeft.x) * 0.05f;
		float fDist = (Mathf.Abs(vTartgetPos.sqrMagnitude - vCamPos.sqrMagnitude) + ((careerCam.m_fMaxViewCamSize - cam.orthographicSize) * 0.5f)) * 0.04f;
		
		fDuration = Mathf.Lerp(0.05f, fDuration * 0.5f, fDist / fScreenWidth);
		
		// Broadcasts and records this stage index as the selected one before this node's profiles
		// unfold.
		ZpEventListener.Broadcast("StageFoldSelectedFriendsProfile");
		
		ZpSingleton<ZpCareerManager>.instance.GetSetCareerMode.m_WorldMng.m_StageMng.GetSetSelectedFirendProfile = m_nEpisodStage;
		
		yield return new WaitForSeconds(fDuration);
		
		FoldingFriendsProfile(false);
		
		yield return new WaitForSeconds(0.2f);
		
		// The UI camera is turned back on 0.2 s after the unfold tween starts.
		careerCam.SetUICameraEnable(true);
	}
	
	IEnumerator CoroutineUnfoldingFriendsProfile(bool _bPressed)
	{
		float fPressTime = 0;
		
		if (_bPressed)
		{
			float fDuration = 0.3f;
			
			// Holding the button for 0.3 s folds the profiles and marks the press as a long press.
			// Releasing earlier stops this coroutine, so no fold happens.
			while (fPressTime < fDuration)
			{
				yield return null;
				fPressTime += Time.deltaTime;
			}
			
			FoldingFriendsProfile(true);
			m_bPressedProfile = true;
		}
		else
		{
			// The flag is cleared 0.1 s after release, so the click that follows the release still
			// sees a long press.
			while (fPressTime < 0.1f)
			{
				yield return null;
				fPressTime += Time.deltaTime;
			}
			m_bPressedProfile = false;
		}
	}
	
	void PressButton_FriendsProfile(GameObject _obj)
	{
		if (m_FriendsProfileRoot == null)
			return;
		
		// While folded, a click unfolds the profiles unless it ends a long press. While unfolded,
		// a click asks the server for that friend's profile when the network is in use.
		if (m_FriendsProfileRoot.transform.localScale != Vector3.one)
		{
			if (!m_bPressedProfile)
			{
				StartCoroutine("CoroutineMoveCamFoldingFriendsProfile");
			}
		}
		else
		{
			long uID;
			if (ZpGlobals.UsingNetwork && m_FriendsProfileList != null && m_FriendsProfileList.TryGetValue(_obj, out uID))
				ZpGlobals.Network.SendTCP_GetUserProfileInfo(uID);
		}
	}
	
	void PressButton_FoldingFriendsProfile(GameObject _obj, bool _bPress)
	{
		if (m_FriendsProfileRoot == null)
			return;
		
		// A press on an unfolded row starts the long-press timer. A release, or a press while
		// folded, starts the short timer that clears m_bPressedProfile.
		if (_bPress && m_FriendsProfileRoot.transform.localScale == Vector3.one)
		{
			StopCoroutine("CoroutineUnfoldingFriendsProfile");
			StartCoroutine("CoroutineUnfoldingFriendsProfile", true);
		}
		else
		{
			StopCoroutine("CoroutineUnfoldingFriendsProfile");
			StartCoroutine("CoroutineUnfoldingFriendsProfile", false);
		}
	}
}

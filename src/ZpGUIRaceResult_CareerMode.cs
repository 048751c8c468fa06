/*
 * Runs the career-mode race result screen: it lists the stage's missions, then plays a timed
 * sequence that shows the record, marks each mission completed or failed, shows the star rank,
 * fills experience, shows the reward item and finally brings up the Retry, Exit and Next buttons.
 * Awake hides the widgets and reads the current career stage. ShowResult must run after that,
 * because it creates and measures the mission rows the sequence uses, and it ends by calling
 * ShowRewardAction. The flag m_bEndReceiveReward is shared between the sequence and the
 * "EndReceiveCareermodeReward" event handler. m_bEnd is shared by the button handlers, so only one
 * press goes through until it is cleared.
 */
using UnityEngine;
using System;
using System.Collections;


public class ZpGUIRaceResult_CareerMode : ZpGUIRaceResultBase 
{
	/// <summary>
	/// Set true while CoroutineRewardAction reveals the record, missions and rank, and set back to
	/// false before the experience and reward phases.
	/// </summary>
	public static bool IsPlayingCareerResult = false;

	/// <summary>
	/// Read in Awake from the manager's current stage; ShowResult does nothing while this is null.
	/// </summary>
	private CareerStageInfo m_CareerInfo	= null;
	
	public UISprite m_spriteBG				= null;

	public UIDraggablePanel m_MissionDragPanel;
	public UILabel m_LabelTrackName;
	public UILabel m_LebelRecord;
	public ZpRankAnimation m_AnimRank;
	public GameObject m_RewardItemTweenObj;
	public UITexture m_TextureRewardItem;
	public UISprite m_SpriteItemClass;
	public GameObject m_RewardItemTweenTextObj;
	public UILabel m_LabelRewardItem;
	public ZpUIButton m_RetryBtn			= null;
	public ZpUIButton m_ExitBtn				= null;
	public ZpUIButton m_ShowNextStageBtn	= null;

	public UILabel m_LabelRetryBtn			= null;
	public UILabel m_LabelExitBtn			= null;
	public UILabel m_LabelShowNextStageBtn	= null;

	/// <summary>
	/// One row per entry in the stage's conditionList, in the same order; ShowResult fills it.
	/// </summary>
	private ZpCareerMode_StageMission[] m_arrayMission	= null;

	/// <summary>
	/// Set after Retry, Exit or Next is accepted, so later presses return early.
	/// EnableCareerModeResultButton clears it again.
	/// </summary>
	private bool m_bEnd = false;

	/// <summary>
	/// Cleared before the reward choice is requested and set by EndReceiveCareermodeReward; the
	/// reward coroutine polls it every frame.
	/// </summary>
	private bool m_bEndReceiveReward = false;

	/// <summary>
	/// Stays -1 until CoroutineRewardAction gets the rank from the manager. The reward is requested
	/// only when the rank is positive.
	/// </summary>
	private int m_nRank = -1;

	/// <summary>
	/// Index of the last mission row whose bottom fits inside the panel's clip height. Rows up to
	/// this index are revealed one by one with a pause; rows after it make the list scroll.
	/// </summary>
	private int m_nVisibleMissionIndex = 0;
	/// <summary>
	/// Negative y of each row's bottom edge, leaving out its trailing 10-unit gap. Its size is one
	/// more than the row count.
	/// </summary>
	private float[] m_arrayMissionHeight = null;

	private const string m_strRankAniName = "Career_StarRank";
	private const string strNameMission = "prefabCareer_Mission";

	void Awake()
	{
		InitializeBase();
		// Registered so that EndReceiveCareermodeReward ends the reward wait loop in
		// CoroutineRewardAction.
		ZpEventListener.AddListener("EndReceiveCareermodeReward", this);

		NGUITools.SetActiveSelf(m_RewardItemTweenObj, false);
		NGUITools.SetActiveSelf(m_LebelRecord.gameObject, false);
		NGUITools.SetActiveSelf(m_RetryBtn.gameObject, false);
		NGUITools.SetActiveSelf(m_ExitBtn.gameObject, false);
		NGUITools.SetActiveSelf(m_ShowNextStageBtn.gameObject, false);

		m_LabelRewardItem.text = string.Empty;

		ZpUIHelper.AutoUILabelResize(m_LabelRetryBtn,			ZpGlobals.s_ScriptCSVGlobalText.GetString("Stop_Afresh"),		true);
		ZpUIHelper.AutoUILabelResize(m_LabelExitBtn,			ZpGlobals.s_ScriptCSVGlobalText.GetString("Stop_Exit"),			true);
		ZpUIHelper.AutoUILabelResize(m_LabelShowNextStageBtn,	ZpGlobals.s_ScriptCSVGlobalText.GetString("Stop_Next"),			true);

		m_CareerInfo = ZpSingleton<ZpCareerManager>.instance.CurrentPlayCareerInfo;

		// Starts transparent; CoroutineRewardAction fades it in to 1 over 0.4 seconds.
		m_spriteBG.alpha = 0;

		// Only a career tutorial progress value of 2 triggers the tutorial check broadcast.
		int inorderProgress = ZpPlayerPrefs.GetInt(eTutorialInorderProgressType.INORDER_PROGRESS_CAREERMODE.ToString());
		if( inorderProgress == 2 )
		{
			ZpEventListener.Broadcast("TutorialCheck");
		}
	}

	void Start()
	{
		// Removes the drag panel's existing collider. ShowResult adds a new one and sizes it to
		// the clip range.
		if (m_MissionDragPanel != null)
		{
			BoxCollider BCollider = m_MissionDragPanel.GetComponent<BoxCollider>();
			if (BCollider != null)
			{
				Destroy(BCollider);
			}
		}
	}

	public void HideResult()
	{
		NGUITools.SetActive( gameObject, false );
	}

	public override void ShowResult()
	{
		if (m_CareerInfo == null)
		{
			return;
		}

		int[] arrayTrackID = m_CareerInfo.track.trackID;
		// More than one track means a grand prix, which uses the episode's grand prix title; a
		// single track uses its item DB name, cut at the first '[' (for example "Name[x]" becomes
		// "Name").
		if (arrayTrackID.Length > 1)
		{
			ZpUIHelper.AutoUILabelResize(m_LabelTrackName, ZpSingleton<ZpCareerManager>.instance.GetCareerInfo.GetGrandPrixTrackTitle(m_CareerInfo.getEpisod()), true);
		}
		else
		{
			string strTrackTitle = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(arrayTrackID[0], KEY_ITEMDB.s_Name.ToString());
			string[] arrayString = strTrackTitle.Split(new char[] { '[' });
			strTrackTitle = arrayString[0];
			ZpUIHelper.AutoUILabelResize(m_LabelTrackName, strTrackTitle, true);
		}

		float fVisibleRegion = 0f;
		float fOffset = 0f;
		UIPanel panel = null;
		panel =  m_MissionDragPanel.GetComponent<UIPanel>();
		// Clip height of the panel, used to decide which mission rows fit without scrolling.
		float fPanelSize = panel.clipRange.w;

		m_arrayMissionHeight = new float[m_CareerInfo.conditionList.Count + 1];
		m_arrayMission = new ZpCareerMode_StageMission[m_CareerInfo.conditionList.Count];
		// Each row is moved down by the total height of the rows above it. Example with a panel
		// height of 100 and labels 30 high: row 0 gets height -30, fits, index 0, leftover 60; row
		// 1 gets -70, fits, index 1, leftover 20; row 2 gets -110 and does not fit, so row 1's
		// entry is lowered by the leftover to -90.
		for (int i = 0; i < m_CareerInfo.conditionList.Count; ++i)
		{
			ConditionType _conditionType = m_CareerInfo.conditionList[i].conditionType;
			ZpCareerMode_StageMission MissionPrefab = zpPrefabLoadUtil.PrefabLoad(m_MissionDragPanel.gameObject, zpPrefabLoadUtil.kPathGridContents + strNameMission).GetComponent<ZpCareerMode_StageMission>();

			string strDesc = ZpSingleton<ZpCareerManager>.instance.GetConditionResultDesc(_conditionType);
			strDesc = ZpUtility.GetStringAfterRemoveColor(strDesc);

			MissionPrefab.SetMission(_conditionType, strDesc, false);
			Vector3 vPos = MissionPrefab.transform.localPosition;
			MissionPrefab.transform.localPosition = new Vector3(vPos.x, vPos.y - fOffset, vPos.z);
			fOffset += MissionPrefab.m_LabelMission.relativeSize.y * MissionPrefab.m_LabelMission.transform.localScale.y + 10f;
			m_arrayMissionHeight[i] = -fOffset + 10f;
			if (-m_arrayMissionHeight[i] < fPanelSize)
			{
				m_nVisibleMissionIndex = i;
				fVisibleRegion = fPanelSize - fOffset;
			}
			else if (i - 1 == m_nVisibleMissionIndex)
			{
				m_arrayMissionHeight[m_nVisibleMissionIndex] -= fVisibleRegion;
			}
			m_arrayMission[i] = MissionPrefab;
		}

		NGUITools.SetActive(gameObject, true);

		NGUITools.SetActive(m_SpriteItemClass.gameObject, false);

		m_LabelRewardItem.text = "";

		// The collider is first fitted to the child widgets, then its x centre and width are
		// replaced by the clip range's, keeping the measured height.
		BoxCollider BCollider = NGUITools.AddWidgetCollider(m_MissionDragPanel.gameObject, false);
		Vector3 vNewCenter = new Vector3(m_MissionDragPanel.panel.clipRange.x, BCollider.center.y, BCollider.center.z);
		Vector3 vNewSize = new Vector3(m_MissionDragPanel.panel.clipRange.z, BCollider.size.y, BCollider.size.z);
		BCollider.center = vNewCenter;
		BCollider.size = vNewSize;

		InitLevel();

		ZpCareerManager.cCareerStageResult obj = null;
		// The stage result for the episode and stage just played decides whether Next will be
		// offered; ShowRewardAction then starts the reveal sequence.
		ZpSingleton<ZpCareerManager>.instance.GetCareerStageResult(ZpSingleton<ZpCareerManager>.instance.CurrentPlayEpisodStage, out obj);

		ZpSingleton<ZpCareerManager>.instance.SetShowNextStage(obj);
		ShowRewardAction();
	}

	/// <summary>
	/// Stores the retire flag that the reward coroutines read later, and shows either "RETIRED!" or
	/// the formatted race time.
	/// </summary>
	private void EVENT_RACE_RESULT(float InRecord, bool IsRetired)
	{
		m_IsRetired		= IsRetired;
		m_LebelRecord.text = IsRetired ? "RETIRED!" : ZpUIHelper.StringTime(InRecord);
		
	}

	override protected void EVENT_RACE_REWARD(	int InSilver, int InSilverBonus, int InPoint, int InPointBonus, int InLeaguePoint, int InLeaguePointBonus,
											int InExpDelta, int InOrder, float InRecord, float InRecordClient, int InWinStrait, bool InPropertyIsLock)
	{
		base.EVENT_RACE_REWARD(InSilver, InSilverBonus, InPoint, InPointBonus, InLeaguePoint, InLeaguePointBonus,
		                       InExpDelta, InOrder, InRecord, InRecordClient, InWinStrait, InPropertyIsLock);
	}

	/// <summary>
	/// Empty here, so the call in CoroutineRewardAction plays no rank sound on this screen.
	/// </summary>
	protected override void PlayRankSound()
	{
	}

	protected override IEnumerator CoroutineRewardAction()
	{
		IsPlayingCareerResult = true;

		// Returns the completed conditions, expected in the same order as the mission rows, and
		// writes the star rank into m_nRank.
		ConditionType[] arrayCompletedCondition = ZpSingleton<ZpCareerManager>.instance.GetCurrentCareerResultRankAndCompletedCondition(out m_nRank);
		ZpLog.Normal(ZpLog.E_Category.Always, "Career Rank - " + m_nRank.ToString());
		ZpLog.Normal(ZpLog.E_Category.Always, "Career Prev Rank - " + ZpSingleton<ZpCareerManager>.instance.CurrentPlayStagePrevRank.ToString());

		TweenAlpha.Begin(m_spriteBG.gameObject,	0.4f, 	1.0f);

		// Turns off every active child collider, including the mission panel's drag collider,
		// until the buttons are ready.
		SetButtonEnable(false);

		yield return new WaitForSeconds(0.8f);

		if (!ZpSingleton<ZpCareerManager>.instance.IsContainCondition(ConditionType.GRAND_PRIX))
		{
			PlayRankSound();
		}

		NGUITools.SetActive(m_LebelRecord.gameObject, true);
		
		// The record pops in: it scales from 1 to 1.1 times its original scale in 0.2 seconds,
		// then after 0.4 seconds returns to the original scale in 0.1 seconds.
		Vector3 vScale = m_LebelRecord.transform.localScale;
		TweenScale ATween = TweenScale.Begin(m_LebelRecord.gameObject, 0.2f, vScale * 1.1f);
		ATween.from = Vector3.one;

		yield return new WaitForSeconds(0.4f);

		TweenScale.Begin(m_LebelRecord.gameObject, 0.1f, vScale);

		yield return new WaitForSeconds(m_ConstItemInterval);

		// Rows beyond m_nVisibleMissionIndex are revealed without a pause, because they are
		// off-screen until the scroll below.
		for (int i = 0; i < m_arrayMission.Length; ++i)
		{
			ZpCareerMode_StageMission Mission = m_arrayMission[i];
			if (Mission != null
				&& Mission.ConditionType != ConditionType.END)
			{
				m_arrayMission[i].ShowMission(0.4f);
				if (i <= m_nVisibleMissionIndex) 
				{
					yield return new WaitForSeconds(0.15f);
				}
			}
		}

		yield return new WaitForSeconds(0.5f);

		// Read before any scrolling, so it records whether the list was taller than the panel.
		bool bEnableDrag = m_MissionDragPanel.shouldMoveVertically;

		float fTotalMove = 0f;
		int nLastIndex = m_nVisibleMissionIndex;
		int nNext = 0;
		for (int i = 0; i < m_arrayMission.Length; ++i)
		{
			ZpCareerMode_StageMission Mission = m_arrayMission[i];
			if (Mission != null
				&& Mission.ConditionType != ConditionType.END)
			{
				if (i > m_nVisibleMissionIndex)
				{
					// Scrolls by the difference between the last scrolled-to row's stored height
					// and this row's. In the example above, reaching row 2 gives -90 - (-110) =
					// 20.
					float fMoveY = m_arrayMissionHeight[Mathf.Max(0, nLastIndex == i ? nLastIndex - 1 : nLastIndex)] - m_arrayMissionHeight[Mathf.Min(i, m_arrayMissionHeight.Length - 1)];
					yield return StartCoroutine("CoroutineScrollMissionList", fMoveY);
					fTotalMove += fMoveY;
					nLastIndex = i;
				}
				// nNext moves forward only on a match, so each row is compared with the next
				// expected completed condition. A row that does not match plays the failed
				// animation.
				if (arrayCompletedCondition != null
					&& arrayCompletedCondition.Length > nNext
					&& Mission.IsSameConditionType(arrayCompletedCondition[nNext]))
				{
					++nNext;
					yield return Mission.StartCoroutine("CoroutineCompleteAnimation");
				}
				else
				{
					yield return Mission.StartCoroutine("CoroutineFailedAnimation");
				}
			}
		}

		// A retirement counts only when both the race event and the career manager report it.
		bool bRetired = m_IsRetired;

		if(bRetired)
			bRetired = ZpSingleton<ZpCareerManager>.instance.IsRetired();

		// The rank animation is skipped only for a confirmed retirement outside the two grand prix
		// modes.
		if( bRetired == false
			|| ZpGameGlobals.m_ScriptGM.IsGameMode(SolleNixMode.GRANDPRIX_ITEM)
			|| ZpGameGlobals.m_ScriptGM.IsGameMode(SolleNixMode.GRANDPRIX_SPEED) )
		{
			 yield return m_AnimRank.StartCoroutine("CoroutineShowStageRank", m_nRank);
		}

		// Scrolls the list back by the total distance moved, so it ends at the top.
		if (bEnableDrag && fTotalMove > 0f)
		{
			StartCoroutine("CoroutineScrollMissionList", -fTotalMove);
		}

		IsPlayingCareerResult = false;

		yield return new WaitForSeconds(m_ConstItemInterval);

		if (CheckPlayerCharacter())
		{
			yield return StartCoroutine(CoroutineCharExpFillUseSlider(null));
		}
		yield return new WaitForSeconds(m_ConstItemInterval);

		yield return StartCoroutine(CoroutineExpFillUseSlider(null));
		yield return new WaitForEndOfFrame();
		yield return StartCoroutine("CoroutineShowRewardItem");

		// The reward choice is requested only for a finished race with a positive rank. Without a
		// TCP connection nothing is sent, but the loop still waits for the end-of-reward event.
		if( bRetired == false && m_nRank > 0 )
		{
			yield return new WaitForSeconds(0.4f);

			m_bEndReceiveReward = false;
			if(ZpGlobals.Network.IsConnectionTCP == true)
			{
				ZpGlobals.Network.SendTCP_CareerModeRaceRewardChoice();
			}

			while(m_bEndReceiveReward == false)
			{
				yield return null;
			}
		}

		float fDuration = 0.4f;

		NGUITools.SetActiveSelf(m_RetryBtn.gameObject, true);
		TweenScale tween = TweenScale.Begin(m_RetryBtn.gameObject, fDuration, m_RetryBtn.transform.localScale);
		if (tween != null)
		{
			tween.method = UITweener.Method.BounceIn;
			tween.from = Vector3.zero;
		}

		// Retry is offered unless a hidden stage has no plays left or the tutorial was played.
		bool bHiddenStage = ZpCareerManager.IsHiddenStage(m_CareerInfo.stageType);
		bool bPossibleStart = true;
		if (bHiddenStage)
			bPossibleStart = ZpSingleton<ZpCareerManager>.instance.IsPossiblePlayPlayCountLimitedStage(m_CareerInfo.stageIndex);

		bool bTutorial = ZpSingleton<ZpCareerManager>.instance.IsPlayedTutorial();

		if (bTutorial)
			bPossibleStart = false ;

		m_RetryBtn.TransForSpriteAndLabel(bPossibleStart, "button_bg_ok");

		yield return new WaitForSeconds(0.1f);

		NGUITools.SetActiveSelf(m_ExitBtn.gameObject, true);
		tween = TweenScale.Begin(m_ExitBtn.gameObject, fDuration, m_ExitBtn.transform.localScale);
		if (tween != null)
		{
			tween.method = UITweener.Method.BounceIn;
			tween.from = Vector3.zero;
		}

		yield return new WaitForSeconds(0.1f);

		NGUITools.SetActiveSelf(m_ShowNextStageBtn.gameObject, true);
		tween = TweenScale.Begin(m_ShowNextStageBtn.gameObject, fDuration, m_ShowNextStageBtn.transform.localScale);
		if (tween != null)
		{
			tween.method = UITweener.Method.BounceIn;
			tween.from = Vector3.zero;
		}

		bool bPossibleShowNextStage = false;

		// During the tutorial Next is never offered; otherwise the manager decides.
		if (!bTutorial)
			bPossibleShowNextStage = ZpSingleton<ZpCareerManager>.instance.IsPossibleShowNextStage();

		m_ShowNextStageBtn.TransForSpriteAndLabel(bPossibleShowNextStage, "button_bg_on");

		yield return new WaitForSeconds(0.2f);
		SetButtonEnable(true);

		// Set after SetButtonEnable(true), so buttons that cannot be used end up disabled even
		// after all colliders are turned back on.
		m_RetryBtn.isEnabled = bPossibleStart;
		m_ShowNextStageBtn.isEnabled = bPossibleShowNextStage;
	}

	IEnumerator CoroutineScrollMissionList(float _fMoveY)
	{
		// Forward scrolls use a 0.1-second smoothing time and backward scrolls 0.3 seconds. The
		// loop runs until the remaining distance fTotal reaches or passes zero in the direction of
		// the move.
		float fDuration = _fMoveY > 0f ? 0.1f : 0.3f;
		float fSign = _fMoveY > 0f ? 1f : -1f;
		float fTotal = _fMoveY;
		float fMove = 0f;
		float fTemp = 0f;
		Vector3 vMove = Vector3.zero;
		while (fTotal * fSign > 0f)
		{
			fMove = Mathf.SmoothDamp(fMove, _fMoveY, ref fTemp, fDuration, _fMoveY);
			vMove.y = _fMoveY < 0f ? -(fMove + vMove.y) : fMove - vMove.y;
			fTotal -= vMove.y;
			m_MissionDragPanel.MoveRelative(vMove);
			yield return new WaitForEndOfFrame();
		}
		// After scrolling back, the panel's position is reset so it lines up with the top.
		if (fSign < 0f)
		{
			m_MissionDragPanel.ResetPosition();
		}
	}

	IEnumerator CoroutineShowRewardItem()
	{
		yield return new WaitForSeconds(0.2f);
		bool bRetired = m_IsRetired;
		if(bRetired != false)
			bRetired = ZpSingleton<ZpCareerManager>.instance.IsRetired();

		float fDuration = 0.4f;

		if (ZpGlobals.AssetManagerIsNull() == false && ZpGlobals.s_ScriptItemDB != null)
		{
			// Stays true while the reward item is being shown.
			m_OnRewardAction = true;

			Vector3 vMovePos = new Vector3(0, 110, 0);
			// The list holds one entry, the reward item of the stage being played.
			ItemUIInfo[] arrayItem = new ItemUIInfo[1] { ZpSingleton<ZpCareerManager>.instance.CurrentPlayCareerInfo.rewardItem } ;
			if (arrayItem != null)
			{
				for (int i = 0; i < arrayItem.Length; ++i)
				{
					ItemUIInfo rewardItem = arrayItem[i];
					if (rewardItem != null)
					{
						m_TextureRewardItem.mainTexture = ZpGlobals.AssetM.LoadIconTexture(rewardItem.iconPath);
						m_TextureRewardItem.MakePixelPerfect();
						NGUITools.SetActiveSelf(m_RewardItemTweenObj, true);

						// A class number above zero shows the class icon that ShowResult hid.
						int _classNum = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(rewardItem.itemID, KEY_ITEMDB.i_Class.ToString());
						if (_classNum > 0)
						{
							ZpItemUtil.SetItemClassIcon(ref m_SpriteItemClass, rewardItem.itemID);
						}

						if (i == 0)
						{
							TweenScale twTemp = TweenScale.Begin(m_RewardItemTweenObj, fDuration, m_RewardItemTweenObj.transform.localScale);
							twTemp.from = Vector3.zero;
							twTemp.method = UITweener.Method.BounceIn;

							// Goods with a positive quantity count up the number with a silver or
							// star suffix, chosen by whether the goods type is GAMEMONEY. Other
							// goods and non-goods items show the item name instead.
							if (ZpItemUtil.GetItemType(rewardItem.itemID) == ItemType.GOODS)
							{
								yield return new WaitForSeconds(0.1f);

								if (rewardItem.quantity > 0)
								{
									TweenScale.Begin(m_LabelRewardItem.gameObject, 0.1f, m_LabelRewardItem.transform.localScale).from = Vector3.one;
									yield return new WaitForSeconds(0.1f);

									yield return StartCoroutine(CoroutineDigitCount(rewardItem.quantity, m_LabelRewardItem, 
										ZpItemUtil.GetGoodsTypeFromID(rewardItem.itemID) == GoodsType.GAMEMONEY
										? ZpGlobals.s_ScriptCSVGlobalText.GetString("RaceResultSilver")
										: ZpGlobals.s_ScriptCSVGlobalText.GetString("Star")));
								
								}
								else
								{
									ZpUIHelper.AutoUILabelResize(m_LabelRewardItem, rewardItem.name, true);
									twTemp = TweenScale.Begin(m_LabelRewardItem.gameObject, fDuration, m_LabelRewardItem.transform.localScale);
									twTemp.from = Vector3.one;
									twTemp.method = UITweener.Method.BounceIn;
									yield return new WaitForSeconds(fDuration);
								}
							}
							else
							{
								ZpUIHelper.AutoUILabelResize(m_LabelRewardItem, rewardItem.name, true);
								twTemp = TweenScale.Begin(m_RewardItemTweenTextObj, fDuration, m_RewardItemTweenTextObj.transform.localScale);
								twTemp.from = Vector3.zero;
								twTemp.method = UITweener.Method.BounceIn;
								yield return new WaitForSeconds(fDuration);
							}

						}
						else
						{
							// Later items slide in from 110 units above their resting position.
							TweenPosition tw = TweenPosition.Begin(m_RewardItemTweenObj, fDuration, Vector3.zero);
							tw.from = vMovePos;
							tw.method = UITweener.Method.BounceIn;

							tw = TweenPosition.Begin(m_RewardItemTweenTextObj, fDuration, Vector3.zero);
							tw.from = vMovePos;
							tw.method = UITweener.Method.BounceIn;

							yield return new WaitForSeconds(0.5f);

							if (ZpItemUtil.GetItemType(rewardItem.itemID) == ItemType.GOODS)
							{
								yield return new WaitForSeconds(0.1f);

								if (rewardItem.quantity > 0)
								{
									TweenScale.Begin(m_LabelRewardItem.gameObject, 0.1f, m_LabelRewardItem.transform.localScale).from = Vector3.one;
									yield return new WaitForSeconds(0.1f);

									yield return StartCoroutine(CoroutineDigitCount(rewardItem.quantity, m_LabelRewardItem,
										ZpItemUtil.GetGoodsTypeFromID(rewardItem.itemID) == GoodsType.GAMEMONEY
										? ZpGlobals.s_ScriptCSVGlobalText.GetString("RaceResultSilver")
										: ZpGlobals.s_ScriptCSVGlobalText.GetString("Star")));
								}
								else
								{
									ZpUIHelper.AutoUILabelResize(m_LabelRewardItem, rewardItem.name, true);
									TweenScale twTemp = TweenScale.Begin(m_LabelRewardItem.gameObject, fDuration, m_LabelRewardItem.transform.localScale);
									twTemp.from = Vector3.one;
									twTemp.method = UITweener.Method.BounceIn;
									yield return new WaitForSeconds(fDuration);
								}
							}
							else
							{
								ZpUIHelper.AutoUILabelResize(m_LabelRewardItem, rewardItem.name, true);
								yield return new WaitForSeconds(fDuration);
							}
						}
						
						// If another item follows, the current one slides up and out over 0.5
						// seconds.
						if (i + 1 < arrayItem.Length)
						{
							TweenPosition.Begin(m_RewardItemTweenObj,		0.5f, -vMovePos).method = UITweener.Method.EaseOut;
							TweenPosition.Begin(m_RewardItemTweenTextObj,	0.5f, -vMovePos).method = UITweener.Method.EaseOut;
						}

					}
				}
			}

			m_OnRewardAction = false;
		}
	}

	public void SetButtonEnable(bool _bEnable)
	{
		// GetComponentsInChildren without includeInactive only returns active objects, so the
		// buttons, which are inactive when disabling starts, are only affected once they have been
		// shown.
		Collider[] arrayCollider = GetComponentsInChildren<Collider>();
		for (int i = 0; i < arrayCollider.Length; ++i)
		{
			arrayCollider[i].enabled = _bEnable;
		}
	}

	private void EndCareerRace()
	{
		// When the app is about to shut down, the TCP connection is dropped and a quit dialog is
		// shown instead of returning to the world map.
		if (ZpGlobals.SceneM && ZpGlobals.SceneM.m_WillAppShutdown)
		{
			if (ZpGlobals.Network)
			{
				ZpGlobals.Network.DisconnectTCP();
			}

			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxWithoutClose, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.Application_Quit,
												ZpGlobals.SceneM.m_WillAppShutdownMessage, ZpGlobalText.Instance.GetString("Notice"));
		}
		else
		{
            ZpEventListener.Broadcast("NET_CAREER_ENTER_WORLDMAP");
		}
	}

	private void EndReceiveCareermodeReward()
	{
		m_bEndReceiveReward = true;
	}

	private void RetryGameStart()
	{
		ZpEventListener.Broadcast("RetryGameStart");
	}

	/// <summary>
	/// Accepts button presses again and unregisters itself, so it only acts once for each Retry
	/// that registered it.
	/// </summary>
	private void EnableCareerModeResultButton()
	{
		m_bEnd = false;
		ZpEventListener.RemoveListener("EnableCareerModeResultButton", this);
	}

	private void PressButton_Retry()
	{
		if( m_bEnd == true )
			return;

		ZpSingleton<ZpCareerManager>.instance.ResetShowNextStage();

		// Without enough energy, a 3-second message is shown and the retry-play flag is cleared;
		// m_bEnd stays false, so the buttons remain usable.
		if( ZpItemUtil.CheckEnoughEnergy(m_CareerInfo.reqEnergy, false) == true )
		{
			// A daily-limited stage with no plays left opens the purchase popup and returns
			// without setting m_bEnd, so Retry can be pressed again.
			if( ZpCareerManager.IsDailyLimitedStage(m_CareerInfo.stageType)
				&& ZpSingleton<ZpCareerManager>.instance.IsPossiblePlayPlayCountLimitedStage(m_CareerInfo.stageIndex) == false )
			{
				// show popup
				ZpSingleton<ZpCareerManager>.instance.ShowDailyLimitedStagePlayCountPurchasePopup(m_CareerInfo.stageIndex);
				return;
			}

			if( ZpGlobals.UsingNetwork == true )
			{
				// In network play the listener is added before the restart request, so
				// EnableCareerModeResultButton can unlock the buttons again. RetryGameStart is
				// passed as the callback; offline play broadcasts the same event at once.
				ZpEventListener.AddListener("EnableCareerModeResultButton", this);
				ZpGlobals.Network.SendTCP_ReStartCareerGame(m_CareerInfo.stageIndex, RetryGameStart);
			}
			else
			{
				ZpEventListener.Broadcast("RetryGameStart");
			}

			ZpSingleton<ZpCareerManager>.instance.SetRestartCareermodeGame();

			m_bEnd = true;
		}
		else
		{
			if( ZpGlobals.GlobalGUIIsNull() == false )
			{
				ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("TimeAttack_TryAgain_NotEnoughEnergy"), 3f);
			}

			ZpGameGlobals.SetIsRetryPlay(false);
		}
	}

	private void PressButton_Exit()
	{
		if( m_bEnd == true )
			return;

		// Clears any pending next-stage display before returning to the world map.
		ZpSingleton<ZpCareerManager>.instance.ResetShowNextStage();

		EndCareerRace();
		m_bEnd = true;
	}

	private void PressButton_ShowNextStage()
	{
		if( m_bEnd == true )
			return;

		// Marks the next episode stage to be shown, then leaves through the same exit path as
		// Exit.
		ZpSingleton<ZpCareerManager>.instance.SetShowNextEpisodStage();

		EndCareerRace();
		m_bEnd = true;
	}
}

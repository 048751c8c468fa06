/*
 * Runs a popup that presents one career stage (track, missions, rewards, class limit and start
 * button) and then starts the race. SetStageInfo fills every widget and starts a chain of
 * coroutines. The chain reveals the missions, scrolls to each one that lies below the clip area,
 * plays completion and rank animations, and scrolls back. While this runs, m_bPlayAni blocks
 * Show(false) and the window's colliders stay disabled. Starting either sends a network request or
 * calls NET_ROOM_START_GAME directly. That handler builds a local room with the player and AI
 * racers, charges energy on screen, then hides the window with an "EnterGame" callback that loads
 * the race scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZpCareerMode_StageWindow : ZpPopupDialogBase
{
	#region Field Declaration
	/// <summary>
	/// Prefab name appended to zpPrefabLoadUtil.kPathGridContents; one instance is loaded under
	/// m_objMissionsRoot for each stage condition.
	/// </summary>
	private const string strNameMission = "prefabCareer_Mission";
	/// <summary>
	/// Awake registers this clip with the sound manager only if it is not already present, so
	/// reopening the window does not add it twice.
	/// </summary>
	public const string strCompleteRankSound = "Stat_Effect";
	private const int MAX_CONDITION_COUNT = 5;
	/// <summary>
	/// Stays null until SetStageInfo receives a non-null stage. ShowStartEffect,
	/// CreateRoomPlayerInfoWithoutNetwork, PressButton_Start and the class animation read it
	/// afterwards.
	/// </summary>
	private CareerStageInfo m_CareerInfo;

	/// <summary>
	/// Panel that Show slides between m_ShowPos and m_HidePos; its position in the prefab becomes
	/// the show position in Awake.
	/// </summary>
	public GameObject m_MoveUI;
	public UISprite m_BG;

	public UIDraggablePanel	m_MissionDragPanel;
	public GameObject		m_objMissionsRoot;

	public UITexture	m_SpriteTrackImage;
	public UILabel		m_LabelTrackName;
	public GameObject	m_objStartBtn;
	public GameObject	StartBtnEffect;
	public UILabel		m_LabelEnergyCount;
	public UILabel		m_labelImpossibleStartStageInfo;

	public UILabel	m_labelRewardItemTitle;
	public UIGrid	m_gridReward;
	public ZpItemInfoUI m_itemInfoUI;
	/// <summary>
	/// One entry per distinct reward item. Entry 0 is m_itemInfoUI itself and later entries are
	/// clones parented to m_gridReward. All start at zero scale.
	/// </summary>
	private GameObject[] m_arrayRewardItem;
	/// <summary>
	/// Scale of the reward template taken before it is zeroed; CoroutineShowRewardItemList tweens
	/// every reward item back up to it.
	/// </summary>
	private Vector3 m_vOriRewardItemScale;

	public ZpRankAnimation	m_AnimRank;
	public GameObject		Requirement;

	/// <summary>
	/// Rank the career manager reports for this stage; it is handed to m_AnimRank after the mission
	/// animations.
	/// </summary>
	private int m_nRank;
	/// <summary>
	/// Index of the last mission whose label bottom fits inside the clip height. Missions up to it
	/// reveal with a stagger and never scroll; missions after it scroll into view one by one.
	/// </summary>
	private int m_nVisibleMissionIndex;
	private ZpCareerMode_StageMission[] m_arrayMission;
	/// <summary>
	/// Negative vertical offsets of each mission's bottom edge, built in SetStageInfo. The array
	/// has one spare slot beyond the mission count, and that slot is never written.
	/// </summary>
	private float[]	m_arrayMissionHeight;

	public ZpCareerMode_StageWindow_GranFrixMap	GrandFrixMap;

	public GameObject m_objLimitClassRoot;
	public UISprite m_spriteLimiClasstBG;
	public UILabel m_labelLimitClassTitle;
	public GameObject[] m_arrayEnableClass;
	public GameObject[] m_arrayDisableClass;
	/// <summary>
	/// Inspector switch for the class-limit feature: root visibility, disabled-class icons, the
	/// icon bounce animation and the part-class check in PressButton_Start.
	/// </summary>
	public bool	m_bLimitClassUse;

	/// <summary>
	/// True while CoroutineShowMissionAndCompleteMissionAni runs; IsPossibleActive returns false
	/// during that time, so Show(false) is ignored.
	/// </summary>
	private bool	m_bPlayAni;
	#endregion

	#region Monobehaviour Method
	/// <summary>
	/// Subscribes to the network start event and the energy refresh event; the handlers with
	/// matching names appear further down.
	/// </summary>
	void Awake()
	{
		ZpEventListener.AddListener(NETEVENT.NET_ROOM_START_GAME.ToString(), this);
		ZpEventListener.AddListener("OnRefreshEnergy", this);

		ZpUIHelper.AutoUILabelResize(m_labelLimitClassTitle, ZpGlobals.s_ScriptCSVGlobalText.GetString("Limited_Class"));
		ZpUIHelper.AutoUILabelResize(m_labelRewardItemTitle, ZpGlobals.s_ScriptCSVGlobalText.GetString("Career_Reward_Title"));

		NGUITools.SetActiveSelf(m_objLimitClassRoot, m_bLimitClassUse);
		if( m_bLimitClassUse )
		{
			ZpUIHelper.AutoUILabelResize(m_labelLimitClassTitle, ZpGlobals.s_ScriptCSVGlobalText.GetString("Limited_Class"));
			if( m_spriteLimiClasstBG != null )
			{
				// Stretches the class-limit background to the measured width of the whole
				// class-limit root plus 5 units. For example, bounds 120 units wide give an x
				// scale of 125.
				Vector3 vTemp = m_spriteLimiClasstBG.transform.localScale;
				Bounds bound = NGUIMath.CalculateRelativeWidgetBounds(m_objLimitClassRoot.transform);
				vTemp.x = bound.size.x + 5.0f;
				m_spriteLimiClasstBG.transform.localScale = vTemp;
			}
		}

		// Tutorial highlight and start-button events are subscribed only when the career tutorial
		// can play or tutorials are forced on.
		if(	ZpGlobals.PlayerM.IsAblePlayTutorial(KMTutorialType.CAREER_MODE_TUTORIAL) ||
			ZpGlobals.SceneM.m_UseTutorial == ZpSceneManager.RMSwitch.FORCE )
		{
			ZpEventListener.AddListener("REQUEST_INORDER_PROGRESS_TUTORIAL_HIGHLIGHT_UILIST", this);
			ZpEventListener.AddListener("PressButton_Start", this);
		}

		// Records the prefab position as the show position, then parks the panel 700 units down
		// with a transparent background so the first Show can slide and fade it in.
		m_ShowPos = m_MoveUI.transform.localPosition;
		m_HidePos = new Vector3(0, -700, 0);
		m_MoveUI.transform.localPosition = m_HidePos;
		m_BG.alpha = 0;

		if( !ZpSoundControlManager.IsContainsSound(strCompleteRankSound) )
		{
			ZpSoundControlManager.AddSoundClip(ZpSoundControlManager.SOUND_PATH.SOUND_PATH_INGAME, strCompleteRankSound);
		}
	}

	void OnEnable()
	{
		AddPopupList();
	}
	#endregion

	#region Public Method
	/// <summary>
	/// Removes any BoxCollider already on the mission drag panel; SetStageInfo adds a fresh one
	/// sized to the panel's clip range.
	/// </summary>
	protected override void StartActionWithStart()
	{
		base.StartActionWithStart();

		if( m_MissionDragPanel != null )
		{
			BoxCollider boxCollider = m_MissionDragPanel.GetComponent<BoxCollider>();
			if( boxCollider != null )
			{
				Destroy(boxCollider);
			}
		}
	}

	/// <summary>
	/// A null stage returns before any state changes; every later step assumes the stage's track,
	/// condition list and drop list are set.
	/// </summary>
	public void	SetStageInfo(CareerStageInfo _CareerInfo)
	{
		if( _CareerInfo == null ) { return; }

		m_CareerInfo = _CareerInfo;
		ZpSingleton<ZpCareerManager>.instance.SetRestartCareermodeGame();

		// During the career tutorial, a tutorial stage takes its tracks from stage info 100 when
		// that lookup succeeds; otherwise the stage's own track list is used.
		bool bTutorial = ZpGlobals.PlayerM.IsAblePlayTutorial(KMTutorialType.CAREER_MODE_TUTORIAL);
		CareerStageInfo tutorialStageInfo = null;
		if( bTutorial && ZpSingleton<ZpCareerManager>.instance.IsTutorialStage(_CareerInfo.stageIndex) )
		{
			ZpSingleton<ZpCareerManager>.instance.GetCareerInfo.TryGetCareerInfo(100, out tutorialStageInfo);
		}

		int[] arrayTrackID = ( bTutorial && tutorialStageInfo != null ) ? tutorialStageInfo.track.trackID : m_CareerInfo.track.trackID;
		// More than one track ID shows the grand-prix map with the episode's grand-prix title; a
		// single ID shows that track's name and screenshot.
		if( arrayTrackID.Length > 1 )
		{
			GrandFrixMap.gameObject.SetActive(true);
			m_SpriteTrackImage.gameObject.SetActive(false);

			ZpUIHelper.AutoUILabelResize( m_LabelTrackName, ZpSingleton<ZpCareerManager>.instance.GetCareerInfo.GetGrandPrixTrackTitle(m_CareerInfo.getEpisod()) );

			GrandFrixMap.Init(arrayTrackID);
		}
		else
		{
			GrandFrixMap.gameObject.SetActive(false);
			m_SpriteTrackImage.gameObject.SetActive(true);

			string strSceneName = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(arrayTrackID[0], KEY_ITEMDB.s_Name.ToString());
			// Keeps only the text before the first '['. For example "Track[2]" becomes "Track",
			// and a name without '[' is kept whole.
			strSceneName = strSceneName.Split('[')[0];
			ZpUIHelper.AutoUILabelResize(m_LabelTrackName, strSceneName);

			// The icon column of the track's item row is used as a file name under
			// Icon/CareerModeTrack/.
			string	strScreenshotFileName = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(arrayTrackID[0], KEY_ITEMDB.s_Icon.ToString());
			m_SpriteTrackImage.mainTexture = ZpGlobals.AssetM.LoadIconTexture("Icon/CareerModeTrack/" + strScreenshotFileName);
		}

		m_nRank = ZpSingleton<ZpCareerManager>.instance.GetCareerStageMyRank(m_CareerInfo.stageIndex);


		// fBalance is the clip height (clipRange.w). fScrollHeight accumulates row heights so each
		// new row sits below the previous ones.
		float	fScrollHeight	= 0.0f;
		float	fMissionHeight	= 0.0f;
		float	fBalance		= m_MissionDragPanel.panel.clipRange.w;
		float	fMissionMoveUp;
		int		nMissionCount	= _CareerInfo.conditionList.Count;
		m_arrayMissionHeight	= new float[nMissionCount + 1];
		m_arrayMission			= new ZpCareerMode_StageMission[nMissionCount];
		for( int i = 0; i < nMissionCount; ++i )
		{
			ZpCareerMode_StageMission	ResourceMission = zpPrefabLoadUtil.PrefabLoad(m_objMissionsRoot, zpPrefabLoadUtil.kPathGridContents + strNameMission).GetComponent<ZpCareerMode_StageMission>();

			if( i < m_CareerInfo.conditionList.Count )
			{
				int	nValueForUseDesc = ZpSingleton<ZpCareerManager>.instance.GetConditionValueForUseDesc(m_CareerInfo.conditionList[i]);
				ResourceMission.SetMission( m_CareerInfo.conditionList[i].conditionType,
											ZpCareerManager.GetConditionDesc( m_CareerInfo.conditionList[i].conditionType,
																			  nValueForUseDesc,
																			  false),
											true );
			}
			else
			{
				ResourceMission.SetMission( ConditionType.END,
											ZpGlobals.s_ScriptCSVGlobalText.GetString("Career_Mission_Empty"),
											true );
			}

			Vector3	vMissionPos = ResourceMission.transform.localPosition;
			ResourceMission.transform.localPosition = new Vector3( vMissionPos.x,
																   vMissionPos.y - fScrollHeight,
																   vMissionPos.z );

			// Row height is the label's scaled height plus 15 units of spacing.
			fScrollHeight += ResourceMission.m_LabelMission.relativeSize.y * ResourceMission.m_LabelMission.transform.localScale.y + 15.0f;
			// Stores the row's bottom edge, without its trailing spacing, as a negative offset.
			// With 60-unit rows: row 0 gives -60, row 1 gives -135, row 2 gives -210.
			m_arrayMissionHeight[i] = -fScrollHeight + 15.0f;

			// Tracing a clip height of 200 with 60-unit rows: rows 0 and 1 fit, so the visible
			// index becomes 1 and the leftover gap becomes 50. Row 2 does not fit, so the branch
			// below lowers row 1's offset from -135 to -185. The first scroll is then 25 units,
			// and each later scroll equals one row height (75).
			if( -m_arrayMissionHeight[i] < fBalance )
			{
				m_nVisibleMissionIndex = i;
				fMissionHeight = fBalance - fScrollHeight;
			}
			else if( i - 1 == m_nVisibleMissionIndex )
			{
				// Runs only for the first row that does not fit, because its predecessor is the
				// last visible row.
				m_arrayMissionHeight[m_nVisibleMissionIndex] -= fMissionHeight;
			}

			m_arrayMission[i] = ResourceMission;
		}

		if( m_bLimitClassUse )
		{
			for( int i= 0; i < m_arrayDisableClass.Length; ++i )
			{
				// Disabled-class icon i is shown when i + 2 exceeds reqClass. With reqClass 3,
				// icons 0 and 1 are hidden and icon 2 onward is shown.
				NGUITools.SetActive(m_arrayDisableClass[i], i + 2 > m_CareerInfo.reqClass);
			}
		}

		if( m_itemInfoUI != null )
		{
			m_vOriRewardItemScale = m_itemInfoUI.transform.localScale;
			List<ItemUIInfo> listDropItem = _CareerInfo.dropItemList;

			// Disposing same equipment items
			List<ItemUIInfo> listDropItemCopy = new List<ItemUIInfo>(listDropItem);
			// For each entry, removes the next later entry with the same item ID from the copy;
			// List.Remove drops the first entry in the copy that equals it. IDs [5,5,5] leave one
			// entry, and [5,7,5] leave [5,7].
			for( int i = 0; i < listDropItem.Count; ++i )
			{
				int nItem = listDropItem[i].itemID;
				for( int j = i + 1; j < listDropItem.Count; ++j )
				{
					ItemUIInfo iteminfo = listDropItem[j];
					if( nItem == iteminfo.itemID )
					{
						listDropItemCopy.Remove(iteminfo);
						break;
					}
				}
			}

			// With no rewards the template is hidden and the array stays empty, so
			// CoroutineShowRewardItemList exits at once.
			m_arrayRewardItem = new GameObject[listDropItemCopy.Count];
			// if reward item list is empty - close item
			if( listDropItemCopy.Count == 0 )
			{
				NGUITools.SetActiveSelf(m_itemInfoUI.gameObject, false);
			}
			else
			{
				// Create GameObject for each one
				for( int i = 0; i < listDropItemCopy.Count; ++i )
				{
					GameObject objItem = null;
					// Clones copy the template's local position, rotation and parent grid. They
					// are filled only if the clone carries a ZpItemInfoUI, but they enter the
					// array either way.
					if( i > 0 )
					{	// thereafter item copy by instantiate
						objItem = Instantiate(m_itemInfoUI.gameObject) as GameObject;
						ZpItemInfoUI itemInfoUI = objItem.GetComponent<ZpItemInfoUI>();
						if( itemInfoUI != null )
						{
							itemInfoUI.transform.parent = m_gridReward.transform;
							itemInfoUI.transform.localPosition = m_itemInfoUI.transform.localPosition;
							itemInfoUI.transform.localEulerAngles = m_itemInfoUI.transform.localEulerAngles;
							itemInfoUI.transform.localScale = Vector3.zero;

							itemInfoUI.SetItemInfoUI(listDropItemCopy[i]);
						}
					}
					else
					{	// First item don't need instantiate
						objItem = m_itemInfoUI.gameObject;
						objItem.transform.localScale = Vector3.zero;
						m_itemInfoUI.SetItemInfoUI(listDropItemCopy[i]);
					}

					m_arrayRewardItem[i] = objItem;
				}
			}
			// Lets the grid lay out the template and its clones side by side.
			m_gridReward.Reposition();
		}

		// Decides whether the start button is shown. Stage types not listed here leave the button
		// and the info label unchanged.
		switch( _CareerInfo.stageType )
		{
		// Normal stages only hide the info label; the start button keeps its prefab state.
		case StageType.NORMAL:
			{
				m_labelImpossibleStartStageInfo.gameObject.SetActive(false);
			}
			break;

		case StageType.BOSS:
			{
				// A boss stage is startable only if its index is at most LastOpenEpisodStage;
				// otherwise the boss hint text replaces the button.
				bool	bStart = (_CareerInfo.stageIndex <= ZpSingleton<ZpCareerManager>.instance.LastOpenEpisodStage);
				m_objStartBtn.SetActive(bStart);

				m_labelImpossibleStartStageInfo.gameObject.SetActive(!bStart);
				if( !bStart )
				{
					ZpUIHelper.AutoUILabelResize( m_labelImpossibleStartStageInfo,
												  ZpGlobals.s_ScriptCSVGlobalText.GetString("CareerMode_BossStage_StartInfo"));
				}
			}
			break;

		// A hidden stage first needs its episode's hidden stage to be open. When it is open, the
		// play-count limit is checked, and either check can swap the button for an explanatory
		// label.
		case StageType.HIDDEN:
			{
				bool bHidden = ZpSingleton<ZpCareerManager>.instance.IsPossibleOpenHiddenStage(_CareerInfo.getEpisod());
				if( !bHidden )
				{
					m_objStartBtn.SetActive(bHidden);
					m_labelImpossibleStartStageInfo.gameObject.SetActive(!bHidden);

					ZpUIHelper.AutoUILabelResize( m_labelImpossibleStartStageInfo,
												  string.Format( ZpGlobals.s_ScriptCSVGlobalText.GetString("CareerMode_HiddenStage_StartInfo"),
																 _CareerInfo.getEpisod() ));
				}
				else
				{
					// Named as the negation: true means no plays remain for this stage.
					bool bPlayCountLimited = !ZpSingleton<ZpCareerManager>.instance.IsPossiblePlayPlayCountLimitedStage(m_CareerInfo.stageIndex);
					m_objStartBtn.SetActive(!bPlayCountLimited);
					m_labelImpossibleStartStageInfo.gameObject.SetActive(bPlayCountLimited);
					if( bPlayCountLimited )
					{
						ZpUIHelper.AutoUILabelResize( m_labelImpossibleStartStageInfo,
													  ZpGlobals.s_ScriptCSVGlobalText.GetString("CareerMode_HiddenStage_PlayCount_Limited"));
					}
				}
			}
			break;

		// A daily stage is startable once LastOpenEpisod has reached the stage's episode;
		// otherwise the formatted hint names the episode.
		case StageType.DAILY_LIMITED:
			{
				bool	bStart = ZpSingleton<ZpCareerManager>.instance.LastOpenEpisod >= _CareerInfo.getEpisod();
				m_objStartBtn.SetActive(bStart);

				m_labelImpossibleStartStageInfo.gameObject.SetActive(!bStart);
				if( !bStart )
				{
					ZpUIHelper.AutoUILabelResize( m_labelImpossibleStartStageInfo,
												  string.Format( ZpGlobals.s_ScriptCSVGlobalText.GetString("CareerMode_DailyStage_StarInfo"),
																 _CareerInfo.getEpisod() ));
				}
			}
			break;
		}

		m_LabelEnergyCount.text = m_CareerInfo.reqEnergy.ToString( );

		// calculate drag panel bounds
		BoxCollider col		= NGUITools.AddWidgetCollider(m_MissionDragPanel.gameObject, false);
		// Rebuilds the drag collider: the x center and width come from the panel's clip range, and
		// y and z come from the widget bounds AddWidgetCollider measured. Dragging therefore
		// responds across the full clip width.
		Vector3		vCenter	= new Vector3( m_MissionDragPanel.panel.clipRange.x,
										   col.center.y,
										   col.center.z );

		Vector3		vSize	= new Vector3( m_MissionDragPanel.panel.clipRange.z,
										   col.size.y,
										   col.size.z );

		// The animation coroutine is started by name; HideEnd's StopAllCoroutines ends it if the
		// window closes first.
		col.center	= vCenter;
		col.size	= vSize;

		// PlayAnimation
		StartCoroutine("CoroutineShowMissionAndCompleteMissionAni");
	}

	/// <summary>
	/// Runs once per SetStageInfo. It disables the window's colliders, waits until the show tween
	/// completes, and reveals the missions. It then walks the missions, scrolling and playing
	/// completion effects, shows the rank, scrolls back, and finally re-enables input and clears
	/// m_bPlayAni.
	/// </summary>
	IEnumerator CoroutineShowMissionAndCompleteMissionAni()
	{
		m_bPlayAni = true;
		SetButtonEnable(false);

		// Waiting Show UI
		while( !IsShowState() )
		{
			// Polls once per frame until the base class reports the show state.
			yield return new WaitForEndOfFrame();
		}
		// The taskbar is re-enabled as soon as the window is shown, while the window's own
		// colliders stay off until the end.
		ZpTaskBar.TaskBar().SetButtonEnable(true);

		// Every mission starts its 0.4 s reveal, but only the visible ones are spaced 0.15 s
		// apart; rows below the clip appear together and are reached later by scrolling.
		for( int i = 0; i < m_arrayMission.Length; ++i )
		{
			m_arrayMission[i].ShowMission(0.4f);
			if( i <= m_nVisibleMissionIndex )
			{
				yield return new WaitForSeconds(0.15f);
			}
		}

		// Reward items animate in parallel with the rest of this sequence.
		StartCoroutine("CoroutineShowRewardItemList");
		yield return new WaitForSeconds(0.2f);

		if( m_MissionDragPanel == null )
		{
			m_MissionDragPanel = GetComponentInChildren<UIDraggablePanel>();
		}

		if( m_MissionDragPanel == null )
		{
			Debug.LogError("[ZpCareerMode_StageWindow] : Not exist UIDraggablePanel");
			yield break;
		}

		// Read before any scrolling: false means the content fits, so drag components are removed
		// at the end and no scroll-back happens.
		bool	bEnableDrag = m_MissionDragPanel.shouldMoveVertically;
		float	fTotalMove = 0.0f;

		// Completed conditions are matched in mission order. nIndex advances only on a match, so
		// missions [A,B,C] with completed [A,C] play the effect on A and C.
		ConditionType[]	arrayCompletedList = ZpSingleton<ZpCareerManager>.instance.GetCurrentCareerResultRankAndCompletedCondition();
		int				nIndex = 0;

		for( int i = 0; i < m_arrayMission.Length; ++i )
		{
			// Placeholder rows with ConditionType.END neither scroll nor animate.
			if( m_arrayMission[i].ConditionType == ConditionType.END )
			{ continue; }

			// play move animation
			if( i > m_nVisibleMissionIndex )
			{
				// Scroll distance is the gap between the previous and current stored bottom
				// offsets (25, then 75 in the layout example). The total is summed so the list can
				// scroll back by the same amount.
				float	fTemp  = m_arrayMissionHeight[Mathf.Max(0, i - 1)] - m_arrayMissionHeight[Mathf.Min(i, m_arrayMissionHeight.Length - 1)];
				yield return StartCoroutine("CoroutineScrollMissionList", fTemp);
				fTotalMove += fTemp;
			}

			// if not complete rank, skip complete animation
			if( arrayCompletedList != null &&
				arrayCompletedList.Length > nIndex &&
				m_arrayMission[i].IsSameConditionType(arrayCompletedList[nIndex]) )
			{
				// Yielding on the mission's own coroutine waits until its completion effect
				// finishes before the next mission.
				yield return m_arrayMission[i].StartCoroutine("CoroutineCompleteAnimation");
				++nIndex;
			}

			// delay time between each mission ani
			if( i > m_nVisibleMissionIndex )
			{
				// The extra 0.4 s pause applies only to missions that needed scrolling.
				yield return new WaitForSeconds(0.4f);
			}
		}

		if( m_bLimitClassUse )
		{
			// The class icon bounce runs alongside the rank animation.
			StartCoroutine("CoroutineLimitPartsClassFirstAni");
		}

		// Waits for the rank animation; only afterwards does the list scroll back to its starting
		// position.
		yield return m_AnimRank.StartCoroutine("CoroutineShowStageRank", m_nRank);
		if( bEnableDrag && fTotalMove > 0.0f )
		{
			yield return StartCoroutine("CoroutineScrollMissionList", -fTotalMove);
		}

		// disable all drag functions
		if( bEnableDrag == false )
		{
			// When the list cannot scroll, every UIDragPanelContents under Requirement, including
			// inactive ones, is destroyed so touches there no longer drive the panel.
			UIDragPanelContents[] arrayDragContents = Requirement.GetComponentsInChildren<UIDragPanelContents>(true);
			for( int i = 0; i < arrayDragContents.Length; ++i )
			{
				Destroy(arrayDragContents[i]);
			}
		}
		// Restores the window's buttons and the taskbar, then lets Show(false) through again.
		EnableButton();
		ZpTaskBar.TaskBar().SetButtonEnable(true);
		m_bPlayAni = false;
	}

	/// <summary>
	/// Moves the drag panel by _fMoveY in per-frame steps eased with SmoothDamp; forward moves use
	/// a 0.1 s smoothing time and backward moves use 0.3 s.
	/// </summary>
	IEnumerator CoroutineScrollMissionList(float _fMoveY)
	{
		float	fDuration = _fMoveY > 0.0f ? 0.1f : 0.3f;
		float	fSign = _fMoveY > 0.0f ? 1.0f : -1.0f;
		float	fTotal = _fMoveY;
		float	fMove = 0.0f;
		float	fTemp = 0.0f;
		Vector3	vMove = Vector3.zero;

		// fTotal is the distance still to travel; the loop ends once it reaches zero or crosses to
		// the opposite sign of the requested move.
		while( fTotal * fSign > 0.0f )
		{
			fMove = Mathf.SmoothDamp(fMove, _fMoveY, ref fTemp, fDuration, _fMoveY);
			vMove.y = (_fMoveY < 0.0f ? -(fMove + vMove.y) : fMove - vMove.y);
			fTotal -= vMove.y;

			m_MissionDragPanel.MoveRelative(vMove);
			yield return new WaitForEndOfFrame();
		}

		// Only backward scrolls finish with ResetPosition, which returns the panel to its reset
		// position rather than relying on the summed steps.
		if( fSign < 0.0f )
		{
			m_MissionDragPanel.ResetPosition();
		}
	}

	/// <summary>
	/// For each required class index, lifts that enabled-class icon 13 units over 0.1 s. A second
	/// coroutine drops it back with a bounce, and the next icon starts 0.1 s later.
	/// m_arrayEnableClass must hold at least reqClass entries.
	/// </summary>
	IEnumerator CoroutineLimitPartsClassFirstAni()
	{
		float	fTargetY = 13.0f;
		for( int i = 0; i < m_CareerInfo.reqClass; ++i )
		{
			Vector3 vOriPos = m_arrayEnableClass[i].transform.localPosition;
			vOriPos.y += fTargetY;
			TweenPosition.Begin(m_arrayEnableClass[i], 0.1f, vOriPos).method = UITweener.Method.EaseOut;
			vOriPos.y -= fTargetY;

			StartCoroutine(CoroutineLimitPartsClassSecondAni(m_arrayEnableClass[i], vOriPos));
			yield return new WaitForSeconds(0.1f);
		}
	}

	IEnumerator CoroutineLimitPartsClassSecondAni(GameObject _obj, Vector3 _vPos)
	{
		yield return new WaitForSeconds(0.15f);
		TweenPosition tween = TweenPosition.Begin(_obj, 0.4f, _vPos);
		tween.method = UITweener.Method.BounceIn;
	}

	/// <summary>
	/// Grows each reward item from zero to the template's scale with a 0.4 s bounce, starting them
	/// 0.1 s apart.
	/// </summary>
	IEnumerator	CoroutineShowRewardItemList()
	{
		if( m_arrayRewardItem == null || m_arrayRewardItem.Length < 1 )
		{
			yield break;
		}

		for( int i = 0; i < m_arrayRewardItem.Length; ++i )
		{
			TweenScale tween = TweenScale.Begin(m_arrayRewardItem[i].gameObject, 0.4f, m_vOriRewardItemScale);
			tween.method = UITweener.Method.BounceIn;
			yield return new WaitForSeconds(0.1f);
		}
	}

	/// <summary>
	/// Hiding is refused while the animation runs or when the base class disallows it. The slide
	/// defaults to m_MoveUI, and the background fade carries the show or hide finished callback on
	/// this object.
	/// </summary>
	public override void Show(bool _bShow, float _fDuration, float _fDelay, GameObject _Target = null, GameObject _Recieve = null, string _Function = null)
	{
		if( !_bShow && !IsPossibleActive() ) { return; }

		base.Show(_bShow, _fDuration, _fDelay, _Target == null ? m_MoveUI : _Target, _Recieve, _Function);
		PlayTweenAlpha(_bShow, m_BG.gameObject, _fDuration, gameObject, _bShow ? m_strShowFinishedCallFunction : m_strHideFinishedCallFunction);
	}

	/// <summary>
	/// Calls base.Show directly, so it closes even during the reveal animation; the background fade
	/// has no callback, and all other popups are closed too.
	/// </summary>
	public void	CloseDialog(float _fDuration, float _fDelay)
	{
		base.Show(false, _fDuration, _fDelay, m_MoveUI, gameObject, m_strHideFinishedCallFunction);
		PlayTweenAlpha(false, m_BG.gameObject, _fDuration);
		ZpGlobals.GlobalGUI.CloseAllPopup(false);
	}

	public override bool IsPossibleActive()
	{
		if( base.IsPossibleActive() && !m_bPlayAni )
		{
			return true;
		}
		return false;
	}

	protected override void ShowEnd()
	{
		ZpNotification.SetEnableShowNoti(true);
        ZpRewardNotification.SetEnableShowNoti(true);
    }

	/// <summary>
	/// Stops every coroutine on this component before destroying the window so none touch destroyed
	/// widgets.
	/// </summary>
	protected override void HideEnd()
	{
		StopAllCoroutines();
		Destroy(gameObject);
	}

	/// <summary>
	/// Disabling turns off every active child collider and records each one in the shared
	/// ZpMoveMenuUI.m_sColliderList. Enabling clears that list first and then turns the colliders
	/// back on; the taskbar mirrors the same state.
	/// </summary>
	public override void SetButtonEnable(bool _bEnable)
	{
		if ( ZpMoveMenuUI.m_sColliderList == null )
		{
			ZpMoveMenuUI.m_sColliderList = new System.Collections.Generic.List<Collider>();
		}

		if( _bEnable && ZpMoveMenuUI.m_sColliderList.Count > 0 )
		{
			ZpMoveMenuUI.m_sColliderList.Clear();
		}

		Collider[] arrayCol = GetComponentsInChildren<Collider>();
		for( int i = 0; i < arrayCol.Length; ++i )
		{
			arrayCol[i].enabled = _bEnable;

			if( !_bEnable )
			{
				ZpMoveMenuUI.m_sColliderList.Add(arrayCol[i]);
			}
		}

		ZpTaskBar.TaskBar().SetButtonEnable(_bEnable);
	}
	#endregion

	#region Private Method
	/// <summary>
	/// Fades the target to alpha 1 or 0; the receiver and function name are invoked when the tween
	/// finishes.
	/// </summary>
	void PlayTweenAlpha( bool _bShow, GameObject _Target, float _fDuration, GameObject _Recieve = null, string _Function = null)
	{
		TweenAlpha tween = TweenAlpha.Begin(_Target, _fDuration, _bShow ? 1.0f : 0.0f );
		tween.eventReceiver = _Recieve;
		tween.callWhenFinished = _Function;
		tween.Play(true);
	}
	
	/// <summary>
	/// Skips everything when the player manager is missing or energy is zero. Otherwise it plays
	/// the start effect, deducts the stage cost locally and refreshes the taskbar energy display.
	/// </summary>
	void ShowStartEffect()
	{
		if(ZpGlobals.PlayerManagerIsNull()) { return; }

		if( ZpGlobals.PlayerM.Energy > 0 )
		{
			int nStageIndex = ZpCareerManager.GetStageWithIndex(m_CareerInfo.stageIndex);
			// Only particle emitters named "-" plus the cost emit; a stage costing 5 energy
			// triggers the emitter named "-5".
			string strKeyForUseEffect = "-" + m_CareerInfo.reqEnergy.ToString();
			NGUITools.SetActive(StartBtnEffect, true);
			ParticleEmitter[] arrayParticle = StartBtnEffect.GetComponentsInChildren<ParticleEmitter>();
			foreach( ParticleEmitter particle in arrayParticle )
			{
				if( particle.name.Equals(strKeyForUseEffect) )
				{
					particle.emit = true;
				}
			}

			// The deduction can take energy below zero when the current energy is smaller than
			// reqEnergy.
			ZpGlobals.PlayerM.Energy -= m_CareerInfo.reqEnergy;
			int nEnergy = ZpGlobals.PlayerM.Energy;

			if( !ZpGlobals.PlayerManagerIsNull() )
			{
				// The new energy is passed to CMath.Cfit with 0 to MAX_SLIDER_FLOWER and 0 to 1
				// before it reaches the taskbar refresh.
				ZpTaskBar.TaskBar().TaskBar_RefreshUIForEnergy(CMath.Cfit(nEnergy, (0), ZpSingleton<ZpFlowerManager>.instance.MAX_SLIDER_FLOWER, 0, 1), 0);
			}
		}
	}

	/// <summary>
	/// After a 1 s pause, hides the window with "EnterGame" as the finish callback, hides the
	/// taskbar, asks the camera to move, closes popups and fades out over the same 0.4 s.
	/// </summary>
	IEnumerator	CoroutineLoadTrack()
	{
		yield return new WaitForSeconds(1.0f);

		float fDuration = 0.4f;
		Show( false, fDuration, 0.0f, m_MoveUI, gameObject, "EnterGame" );
		ZpTaskBar.TaskBar().Show( false, fDuration, 0.0f );
		ZpEventListener.Broadcast( "MoveCameraForHideUI" );
		if( !ZpGlobals.GlobalGUIIsNull() )
		{
			ZpGlobals.GlobalGUI.CloseAllPopup(false);
			ZpGlobals.GlobalGUI.FadeOut(0.4f);
		}
	}

	/// <summary>
	/// Reached as the hide tween's callback; the loader scene is entered only when a scene manager
	/// exists.
	/// </summary>
	void EnterGame()
	{
		if( ZpGlobals.SceneM )
		{
			ZpGlobals.SceneM.EnterScene(ZpSceneManager.RMScene.LOADER);
		}
	}

	/// <summary>
	/// Builds the race room locally: slot 0 holds the player as host, and AI racers fill the
	/// following slots. Unlike SetStageInfo, stage 100's AI and track are used whenever the career
	/// tutorial is playable, whatever the stage.
	/// </summary>
	void CreateRoomPlayerInfoWithoutNetwork()
	{
		bool bTutorialCareer = ZpGlobals.PlayerM.IsAblePlayTutorial(KMTutorialType.CAREER_MODE_TUTORIAL);
		CareerStageInfo tutorialStageInfo = null;
		if( bTutorialCareer )
		{
			ZpSingleton<ZpCareerManager>.instance.GetCareerInfo.TryGetCareerInfo(100, out tutorialStageInfo);
		}

		int[] arrayAIID = ( bTutorialCareer && tutorialStageInfo != null ) ? tutorialStageInfo.ai.aiID : m_CareerInfo.ai.aiID;

		//  Set Roomdata & playerdata
		ZpGlobals.PlayerM.ClearRoom();

		// The room is rebuilt from scratch after ClearRoom: room ID 1, career mode, start enabled,
		// and the local slot doubles as host.
		ZpRoomData roomData			= new ZpRoomData();
		roomData.m_RoomID			= 1;
		roomData.m_SlotLocal		= 0;
		roomData.m_SlotHost			= roomData.m_SlotLocal;
		roomData.m_GameMode			= SolleNixMode.CAREER;
		roomData.m_TrackID			= bTutorialCareer && tutorialStageInfo != null ? tutorialStageInfo.track.GetTrackID() : m_CareerInfo.track.GetTrackID();
		roomData.m_CreateMode		= KMCreateMode.CAREER;
		roomData.m_StartEnabled		= true;

		ZpGlobals.PlayerM.SetRoomData(roomData);

		ZpItemDB			itemDB				= ZpItemDB.Instance;
		ZpPlayerManager		playerManager		= ZpGlobals.PlayerM;
		ZpInventory			inventoryManager	= ZpGlobals.s_ScriptInventoryM;

		AldaRo.KMPlayerInfo playerInfo		= new AldaRo.KMPlayerInfo();
		playerInfo.slotId						= (byte)roomData.m_SlotLocal;
		// Uses the stored nickname, defaulting to "Player", when the player manager is missing; a
		// null social nickname also falls back to "Player".
		playerInfo.Name							= ZpGlobals.PlayerManagerIsNull() ? ZpPlayerPrefs.GetString("NICKNAME", "Player") : playerManager.SocialUser.m_UserInfo.m_NickName;
		if( playerInfo.Name == null )
		{
			playerInfo.Name				= "Player";
		}
		playerInfo.PlayerState					= 1;

		// Tutorial runs use the costume from the constant table; normal runs use the avatar
		// costume the player has equipped.
		int nCostumeID = bTutorialCareer ? (int)ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue("tutorial_character") : ZpGlobals.s_ScriptInventoryM.GetOriginalAvatarCostumeID();
		int nAvatarType = (int)ZpItemUtil.GetAvatarType(nCostumeID);
		playerInfo.selectAvatar					= nAvatarType;
		playerInfo.avatarCostume				= nCostumeID;

		AldaRo.KMUserItem outRecUserItem = null;
		AldaRo.KMPropertyInfo[] arrayPropertyInfo = null;
		// Normal runs read avatar properties from the owned avatar item and return early if it
		// cannot be found, leaving the room cleared. Tutorial runs build a single property from
		// the costume's first affect ID.
		if( !bTutorialCareer )
		{
			if( ZpGlobals.s_ScriptInventoryM.GetOriginalAvatarValue( ZpItemUtil.GetAvatarType(nCostumeID), out outRecUserItem) == false )
			{
				return;
			}
			arrayPropertyInfo						= outRecUserItem.PropertyInfoArray;
		}
		else
		{
			arrayPropertyInfo						= new AldaRo.KMPropertyInfo[]{ new AldaRo.KMPropertyInfo((int)ZpGlobals.s_ScriptItemDB.GetItemDB(nCostumeID, KEY_ITEMDB.i_AffectID1), 0, 1, false) };
		}
		playerInfo.PropertyInfoArray			= arrayPropertyInfo;

		// Each part lookup overwrites outRecUserItem, so each part's item ID and level must be
		// read right after its own lookup. Any failed lookup returns early; tutorial runs use
		// constant part IDs at level 1, and normal runs use paint 0.
		if( !bTutorialCareer )
		{
			if( ZpGlobals.s_ScriptInventoryM.GetOriginalVehiclePartsValue(ZpInventory.VEHICLE_PARTS.BODY, out outRecUserItem) == false )
			{
				return;
			}
		}
		playerInfo.vehicleBody					= bTutorialCareer ? (int)ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue("tutorial_Parts_Body") : outRecUserItem.itemId;
		playerInfo.vehicleBodyLevel				= (byte)( bTutorialCareer ? 1 : outRecUserItem.upgradeLevel );
		playerInfo.vehiclePaint					= ( bTutorialCareer ? (int)ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue("tutorial_Parts_Paint") : 0 );

		if( !bTutorialCareer )
		{
			if( ZpGlobals.s_ScriptInventoryM.GetOriginalVehiclePartsValue( ZpInventory.VEHICLE_PARTS.SPOILER, out outRecUserItem ) == false )
			{
				return;
			}
		}
		playerInfo.vehicleSpoiler				= bTutorialCareer ? (int)ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue("tutorial_Parts_Spoiler") : outRecUserItem.itemId;
		playerInfo.vehicleSpoilerLevel			= (byte)( bTutorialCareer ? 1 : outRecUserItem.upgradeLevel );
	
		if( !bTutorialCareer )
		{
			if( ZpGlobals.s_ScriptInventoryM.GetOriginalVehiclePartsValue( ZpInventory.VEHICLE_PARTS.WHEEL, out outRecUserItem ) == false )
			{
				return;
			}
		}
		playerInfo.vehicleTire					= bTutorialCareer ? (int)ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue("tutorial_Parts_Wheel") : outRecUserItem.itemId;
		playerInfo.vehicleTireLevel				= (byte)( bTutorialCareer ? 1 : outRecUserItem.upgradeLevel );
	
		playerInfo.aiTableID					= 0;
		playerInfo.iconID						= 0;
		playerInfo.platformID					= string.Empty;
		playerInfo.ProfileImgIndex				= playerManager.SocialUser.m_ProfileInfo.m_ProfileIndex;
		playerInfo.ImageURL						= playerManager.SocialUser.m_ProfileInfo.m_ProfileURL;
		playerInfo.optionViewPicture			= false;
		playerInfo.winningStreak				= 0;
		playerInfo.teamType						= 0;

		// Body, spoiler and wheel stats accumulate into one struct through ref; the totals are
		// cast to byte for the room player.
		tagVehicleStatusForUI vehicleStatus		= new tagVehicleStatusForUI();
		ZpItemUtil.GetVehicleStatForPlay(playerInfo.vehicleBody, playerInfo.vehicleBodyLevel, ref vehicleStatus);
		ZpItemUtil.GetVehicleStatForPlay(playerInfo.vehicleSpoiler, playerInfo.vehicleSpoilerLevel, ref vehicleStatus);
		ZpItemUtil.GetVehicleStatForPlay(playerInfo.vehicleTire, playerInfo.vehicleTireLevel, ref vehicleStatus);

		ZpRoomPlayer LocalPlayer				= ZpRoomPlayer.CreateFrom_SERVER(playerInfo, BMPlayerType.LOCAL);
		LocalPlayer.MaxSpeed					= (byte)vehicleStatus.maxSpeed;
		LocalPlayer.Accel						= (byte)vehicleStatus.accel;
		LocalPlayer.Turbo						= (byte)vehicleStatus.turbo;
		// Tutorial players get their skill list replaced by one level-1 skill per equipped part.
		if( bTutorialCareer )
		{
			LocalPlayer.m_skillInfoValidList.Clear();
			tagSkillInfo skillInfo	= new tagSkillInfo();
			skillInfo.SetVehiclePartsSkill((int)ZpGlobals.s_ScriptItemDB.GetItemDB(playerInfo.vehicleBody, KEY_ITEMDB.i_AffectID1),
											1, ZpItemUtil.GetItemClass(playerInfo.vehicleBody));
			LocalPlayer.m_skillInfoValidList.Add(skillInfo);

			skillInfo				= new tagSkillInfo();
			skillInfo.SetVehiclePartsSkill((int)ZpGlobals.s_ScriptItemDB.GetItemDB(playerInfo.vehicleSpoiler, KEY_ITEMDB.i_AffectID1),
											1, ZpItemUtil.GetItemClass(playerInfo.vehicleSpoiler));
			LocalPlayer.m_skillInfoValidList.Add(skillInfo);

			skillInfo				= new tagSkillInfo();
			skillInfo.SetVehiclePartsSkill((int)ZpGlobals.s_ScriptItemDB.GetItemDB(playerInfo.vehicleTire, KEY_ITEMDB.i_AffectID1),
											1, ZpItemUtil.GetItemClass(playerInfo.vehicleTire));
			LocalPlayer.m_skillInfoValidList.Add(skillInfo);
		}
		playerManager.AddRoomPlayer(LocalPlayer);

		//	Load AI Datas (Personal Datas from DB)
		int nNextSlot = roomData.m_SlotLocal + 1;
		// AI racers take consecutive slots after the local slot; three AI IDs occupy slots 1, 2
		// and 3.
		for( int i = 0; i < arrayAIID.Length; ++i )
		{
			int nAITableID = arrayAIID[i];

			AldaRo.KMPlayerInfo aiInfo		= new AldaRo.KMPlayerInfo();
			aiInfo.slotId						= (byte)( nNextSlot + i );
			aiInfo.aiTableID					= (short)nAITableID;

			aiInfo.Name							= (string)itemDB.GetItemDB(nAITableID, KEY_ITEMDB.s_AIName.ToString());

			aiInfo.PlayerState					= 1;

			// Every AI field comes from the item DB row keyed by the AI table ID, including
			// costume, parts, upgrade levels and paint.
			aiInfo.avatarCostume				= (int)itemDB.GetItemDB(nAITableID, KEY_ITEMDB.i_AICostume.ToString());
			aiInfo.selectAvatar					= (int)ZpItemUtil.GetAvatarType(aiInfo.avatarCostume);

			aiInfo.PropertyInfoArray			= new AldaRo.KMPropertyInfo[]{ new AldaRo.KMPropertyInfo((int)ZpGlobals.s_ScriptItemDB.GetItemDB(aiInfo.avatarCostume, KEY_ITEMDB.i_AffectID1),
																												 0,
																												 (byte)(int)ZpGlobals.s_ScriptItemDB.GetItemDB(aiInfo.aiTableID, KEY_ITEMDB.i_AICharacter_Skill_UpLv),
																												 false) };

			aiInfo.vehicleBody					= (int)itemDB.GetItemDB(nAITableID, KEY_ITEMDB.i_AIBody.ToString());
			aiInfo.vehicleBodyLevel				= (byte)(int)itemDB.GetItemDB(nAITableID, KEY_ITEMDB.i_AIBody_UpLv.ToString());
			aiInfo.vehicleSpoiler				= (int)itemDB.GetItemDB(nAITableID, KEY_ITEMDB.i_AISpolier.ToString());
			aiInfo.vehicleSpoilerLevel			= (byte)(int)itemDB.GetItemDB(nAITableID, KEY_ITEMDB.i_AISpolier_UpLv.ToString());
			aiInfo.vehicleTire					= (int)itemDB.GetItemDB(nAITableID, KEY_ITEMDB.i_AIWheel.ToString());
			aiInfo.vehicleTireLevel				= (byte)(int)itemDB.GetItemDB(nAITableID, KEY_ITEMDB.i_AIWheel_UpLv.ToString());
			aiInfo.vehiclePaint					= (int)itemDB.GetItemDB(nAITableID, KEY_ITEMDB.i_AIPaint.ToString());

			vehicleStatus						= new tagVehicleStatusForUI();
			ZpItemUtil.GetVehicleStatForPlay(aiInfo.vehicleBody, aiInfo.vehicleBodyLevel, ref vehicleStatus);
			ZpItemUtil.GetVehicleStatForPlay(aiInfo.vehicleSpoiler, aiInfo.vehicleSpoilerLevel, ref vehicleStatus);
			ZpItemUtil.GetVehicleStatForPlay(aiInfo.vehicleTire, aiInfo.vehicleTireLevel, ref vehicleStatus);

			aiInfo.iconID						= 0;
			aiInfo.ProfileImgIndex				= ZpItemUtil.GetProfileImageIndex((BMAvatarClass)aiInfo.selectAvatar);
			aiInfo.ImageURL						= ZpItemUtil.GetProfileImageURL(aiInfo.avatarCostume);
			aiInfo.optionViewPicture			= false;
			aiInfo.winningStreak				= 0;
			aiInfo.teamType						= 0;

			ZpRoomPlayer RecPlayer				= ZpRoomPlayer.CreateFrom_SERVER(aiInfo, BMPlayerType.AI);
			RecPlayer.MaxSpeed					= (byte)vehicleStatus.maxSpeed;
			RecPlayer.Accel						= (byte)vehicleStatus.accel;
			RecPlayer.Turbo						= (byte)vehicleStatus.turbo;
			// AI skills are rebuilt with one entry per part, each using the skill level stored in
			// the AI row.
			RecPlayer.m_skillInfoValidList.Clear();
			tagSkillInfo skillInfo	= new tagSkillInfo();
			skillInfo.SetVehiclePartsSkill((int)ZpGlobals.s_ScriptItemDB.GetItemDB(aiInfo.vehicleBody, KEY_ITEMDB.i_AffectID1),
											(int)ZpGlobals.s_ScriptItemDB.GetItemDB(aiInfo.aiTableID, KEY_ITEMDB.i_AIBody_Skill_UpLv),
											ZpItemUtil.GetItemClass(aiInfo.vehicleBody));
			RecPlayer.m_skillInfoValidList.Add(skillInfo);

			skillInfo				= new tagSkillInfo();
			skillInfo.SetVehiclePartsSkill((int)ZpGlobals.s_ScriptItemDB.GetItemDB(aiInfo.vehicleSpoiler, KEY_ITEMDB.i_AffectID1),
											(int)ZpGlobals.s_ScriptItemDB.GetItemDB(aiInfo.aiTableID, KEY_ITEMDB.i_AISpoiler_Skill_UpLv),
											ZpItemUtil.GetItemClass(aiInfo.vehicleSpoiler));
			RecPlayer.m_skillInfoValidList.Add(skillInfo);

			skillInfo				= new tagSkillInfo();
			skillInfo.SetVehiclePartsSkill((int)ZpGlobals.s_ScriptItemDB.GetItemDB(aiInfo.vehicleTire, KEY_ITEMDB.i_AffectID1),
											(int)ZpGlobals.s_ScriptItemDB.GetItemDB(aiInfo.aiTableID, KEY_ITEMDB.i_AIWheel_Skill_UpLv),
											ZpItemUtil.GetItemClass(aiInfo.vehicleTire));
			RecPlayer.m_skillInfoValidList.Add(skillInfo);

			ZpGlobals.PlayerM.AddRoomPlayer(RecPlayer);
		}

		Debug.Log("set room player local : " + ZpGlobals.PlayerM.GetRoomPlayerLocal().m_ArrayVehicleParts[0]);
		// Local room setup ends any pending invite state.
		ZpInviteGameInfo.EndInvitingState();
    }

	void OnRefreshEnergy()
	{
	}

	/// <summary>
	/// True builds the local room, switches to single play, plays the start effect and begins
	/// loading the track; false broadcasts the same close event as the close button.
	/// </summary>
	void NET_ROOM_START_GAME(bool _bStart)
	{
		if (_bStart == true)
		{
			ZpSingleton<ZpCareerManager>.instance.IsShowPopupWillUpdateNextEpisod = false;

			CreateRoomPlayerInfoWithoutNetwork();

			ZpGameGlobals.SetMultiPlay(false);
			ShowStartEffect();

			StartCoroutine("CoroutineLoadTrack");
		}
		else
		{
			ZpEventListener.Broadcast("PressButton_CloseStageWindow");
		}
	}

	/// <summary>
	/// Checks the class limit first, then either requests a race start from the server or starts
	/// locally.
	/// </summary>
	void	PressButton_Start()
	{
		Debug.Log("Use limited class - " + (ZpUtility.ConvertToString(m_bLimitClassUse)));
		if( m_bLimitClassUse )
		{
			AldaRo.KMUserItem vehicleParts;
	
			// Casts 0, 3 and 6 to VEHICLE_PARTS. The first owned part whose class exceeds reqClass
			// opens the class-limit popup and cancels the start.
			for( int i = 0; i < 3; ++i )
			{
				if( ZpGlobals.s_ScriptInventoryM.GetOriginalVehiclePartsValue((ZpInventory.VEHICLE_PARTS)(i*3), out vehicleParts) &&
					m_CareerInfo.reqClass < vehicleParts.itemClass )
				{
					ZpCareerMode_LimitPartsClassPopup	popup = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + "prefabCareerMode_Classlimit").GetComponent<ZpCareerMode_LimitPartsClassPopup>();
					if( popup != null )
					{
						popup.InitializeLimitClassPopup(m_CareerInfo);
					}
					return;
				}
			}
		}

		// request to network
		if( ZpGlobals.UsingNetwork )
		{
			// A daily stage with no plays left opens the purchase popup instead of starting.
			if( m_CareerInfo.stageType == StageType.DAILY_LIMITED )
			{
				if( !ZpSingleton<ZpCareerManager>.instance.IsPossiblePlayPlayCountLimitedStage(m_CareerInfo.stageIndex) )
				{
					ZpSingleton<ZpCareerManager>.instance.ShowDailyLimitedStagePlayCountPurchasePopup(m_CareerInfo.stageIndex);
					return;
				}
			}

			// 임시로 에너지 체크
			if( !ZpItemUtil.CheckEnoughEnergy(m_CareerInfo.reqEnergy, true) )
			{
				return;
			}

			// Buttons stay disabled after the request; the race proceeds once NET_ROOM_START_GAME
			// is invoked.
			ZpGlobals.Network.SendTCP_CareerModeRaceStart(m_CareerInfo.stageIndex);
			SetButtonEnable(false);
		}
		else
		{
			// Without a network, the start handler runs directly and the room is built again
			// afterwards; each build begins with ClearRoom.
			ZpGameGlobals.SetMultiPlay(false);
			NET_ROOM_START_GAME(true);
			CreateRoomPlayerInfoWithoutNetwork();
		}
	}

	/// <summary>
	/// Returns true and broadcasts the close event only when the base class allows closing;
	/// otherwise nothing changes.
	/// </summary>
	public override bool PressButton_Close()
	{
		if( IsClosePossible() )
		{
			CloseStartAction();
			ZpEventListener.Broadcast("PressButton_CloseStageWindow");
			return true;
		}
		return false;
	}

	/// <summary>
	/// Before closing, copies the enclosing dialog's start position into m_vStartPos. Unlike
	/// PressButton_Close, it broadcasts no close event.
	/// </summary>
	public override void	PressESCkey_Close()
	{
		if( IsClosePossible() )
		{
			// parent popup
			Transform popup = Root.transform.parent;
			if( popup )
			{
				ZpPopupDialogBase dialog = NGUITools.FindInParents<ZpPopupDialogBase>(popup.gameObject);
				if( dialog )
				{
					m_vStartPos = dialog.GetStartPosition();
				}
			}
			CloseStartAction();
		}
	}

	/// <summary>
	/// Only the FINISH step of the career-mode tutorial reacts, by sending the start button for
	/// highlighting; other types and steps are ignored.
	/// </summary>
	void REQUEST_INORDER_PROGRESS_TUTORIAL_HIGHLIGHT_UILIST( eTutorialInorderProgressType _eTutorialType, object _step )
	{
		switch(_eTutorialType)
		{
		case eTutorialInorderProgressType.INORDER_PROGRESS_CAREERMODE:
			{
				ZpTutorial_CAREERMODE.E_Step step = (ZpTutorial_CAREERMODE.E_Step)_step;
				switch( step )
				{
				case ZpTutorial_CAREERMODE.E_Step.FINISH:
					{
						ZpGlobals.TutorialSystem.SendInorderProgressTutorialHighLightUIlist( new GameObject[] { m_objStartBtn } );
					}
					break;
				}
			}
			break;
		}
	}
	#endregion
}

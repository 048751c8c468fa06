/*
 * In-race pause popup. Awake localizes the labels and pauses sound. StartActionWithStart lays out
 * the menu by mode, and in tutorials or hidden stages with no plays left it switches the retry and
 * exit buttons through TransForSpriteAndLabel. Close, retry and exit resume sound and broadcast
 * OnPause false only after the base close succeeds; retry and exit then mark the race as retired
 * and incomplete and end it.
 */
using UnityEngine;

public class ZpPauseGamePopup : ZpPopupDialogBase
{
	public Transform			m_PauseMenuRoot;
	
	public ZpUIButton m_btnRetry;
	public ZpUIButton m_btnExit;
	
	public UILabel m_LabelContinue;
	public UILabel m_LabelRetryRace;
	public UILabel m_LabelExitRace;
	public UILabel m_LabelControlOption;

	public ZpCareerMode_MissionList	m_MissionList;

	void Awake()
	{
		base.Initialize( true );

		m_LabelTitle			.text = ZpGlobals.s_ScriptCSVGlobalText.GetString( "Stop_Title" );
		m_LabelContinue			.text = ZpGlobals.s_ScriptCSVGlobalText.GetString( "Stop_Continue");
		m_LabelRetryRace		.text = ZpGlobals.s_ScriptCSVGlobalText.GetString( "Stop_Afresh" );
		m_LabelExitRace			.text = ZpGlobals.s_ScriptCSVGlobalText.GetString( "Stop_Exit" );
		m_LabelControlOption	.text = ZpGlobals.s_ScriptCSVGlobalText.GetString( "Stop_ControlOption" );

		ZpGameGlobals.m_ScriptSC.PauseSound( true );
	}

	protected override void StartActionWithStart()
	{
		base.StartActionWithStart();

		if( ZpCareerManager.IsCareerModeGame() )
		{
			Vector3 ALocalPosition = m_PauseMenuRoot.localPosition;
			// Career games place the menu at x -320 and fill the mission list; other modes center
			// the menu at zero and hide the condition list.
			ALocalPosition.x = -320.0f;
			m_PauseMenuRoot.localPosition = ALocalPosition;

			m_MissionList.InitMissionList();

			if(ZpSingleton<ZpCareerManager>.instance.IsPlayingTutorial() == true)
			{
				m_btnRetry.TransForSpriteAndLabel(false, "button_bg_ok");
				m_btnExit.TransForSpriteAndLabel(false, "button_bg_ok");
			}
			
			// A hidden stage with no plays left for the current episode stage also has its retry
			// button switched.
			if( ZpCareerManager.IsHiddenStage(ZpSingleton<ZpCareerManager>.instance.CurrentPlayStage) &&
				!ZpSingleton<ZpCareerManager>.instance.IsPossiblePlayPlayCountLimitedStage(ZpSingleton<ZpCareerManager>.instance.CurrentPlayEpisodStage))
			{
				m_btnRetry.TransForSpriteAndLabel(false, "button_bg_ok");
			}
		}
		else
		{
			m_PauseMenuRoot.localPosition = Vector3.zero;

			NGUITools.SetActiveSelf(m_MissionList.m_ConditionListRoot, false);
		}
	}

	public override Vector3 GetStartPositionFromSelectedObj(GameObject _SelectedObj)
	{
		Vector3 AResult = Vector3.zero;

		// Maps the selected object through its own UI camera into screen space, then through m_Cam
		// into this popup's local space; returns zero when no UICamera with a camera is found
		// among its parents.
		UICamera aCam = NGUITools.FindInParents<UICamera>( _SelectedObj );
		
		if( aCam != null && aCam.cachedCamera != null )
		{
			Vector3 AScreenPos = aCam.cachedCamera.WorldToScreenPoint( _SelectedObj.transform.position );
			AResult = transform.InverseTransformPoint( m_Cam.ScreenToWorldPoint( AScreenPos ) );
		}

		return AResult;
	}

	protected override void ShowEndAction()
	{
		if(ZpGameGlobals.m_ScriptGM != null && ZpGameGlobals.m_ScriptGM.IsGameMode(SolleNixMode.CAREER) == true)
		{
			ShowCareerModeConditionList();
		}
	}

	void ShowCareerModeConditionList()
	{
		m_MissionList.ShowCareerModeConditionList();
	}

	public override bool PressButton_Close()
	{
		if(base.PressButton_Close())
		{
			ZpGameGlobals.m_ScriptSC.PauseSound( false );
			ZpEventListener.Broadcast( "OnPause", false );
		}
		// Always returns false, whether or not the base close succeeded.
		return false;
	}

	void PressButton_RetryRace()
	{
		// Checks for one unit of energy first; if there is not enough, it shows a 3 second message
		// when the global GUI exists, clears the retry flag, and keeps the popup open.
		if( ZpItemUtil.CheckEnoughEnergy( 1 , false ) == false )
		{
			if( ZpGlobals.GlobalGUIIsNull() == false )
			{
				ZpGlobals.GlobalGUI.CreateTweetBox( ZpGlobalText.Instance.GetString("TimeAttack_TryAgain_NotEnoughEnergy") , 3.0f );
			}
			ZpGameGlobals.SetIsRetryPlay( false );
			return;
		}

		if( ZpCareerManager.IsCareerModeGame() == true )
		{
			CareerStageInfo _nowCareerStageData = ZpSingleton<ZpCareerManager>.instance.CurrentPlayCareerInfo;
			if( _nowCareerStageData != null )
			{
				// A daily-limited stage with no plays left opens the purchase popup instead of
				// retrying; during a tutorial, retry does nothing.
				if( ZpCareerManager.IsDailyLimitedStage( _nowCareerStageData.stageType ) &&
					!ZpSingleton<ZpCareerManager>.instance.IsPossiblePlayPlayCountLimitedStage( _nowCareerStageData.stageIndex ) )
				{
					ZpSingleton<ZpCareerManager>.instance.ShowDailyLimitedStagePlayCountPurchasePopup( _nowCareerStageData.stageIndex );
					return;
				}
			}
				
			if( ZpSingleton<ZpCareerManager>.instance.IsPlayingTutorial() == true )
			{
				return;
			}
		}

		if( base.PressButton_Close() )
		{
			ZpGameGlobals.m_ScriptSC.PauseSound( false );
			ZpEventListener.Broadcast( "OnPause", false );
			if( ZpCareerManager.IsCareerModeGame() == true )
			{
				ZpSingleton<ZpCareerManager>.instance.SetRestartCareermodeGame();
			}
			// The retry, incomplete and retired flags are all set before EndRace is called.
			ZpGameGlobals.SetIsRetryPlay( true );
			ZpGameGlobals.m_ScriptGM.SetIsNotCompletedRace( true );
			ZpGameGlobals.m_ScriptGM.SetRetired( true );
			ZpGameGlobals.m_ScriptGM.EndRace();
		}
	}

	void PressButton_ExitRace()
	{
		// Exit is blocked only during a career tutorial.
		if( ZpCareerManager.IsCareerModeGame() == true &&
			ZpSingleton<ZpCareerManager>.instance.IsPlayingTutorial() == true )
		{
			return;
		}

		if( base.PressButton_Close() )
		{
			ZpGameGlobals.m_ScriptSC.PauseSound( false );
			ZpEventListener.Broadcast( "OnPause", false );
			ZpGameGlobals.SetIsRetryPlay( false );
			ZpGameGlobals.m_ScriptGM.SetIsNotCompletedRace( true );
			ZpGameGlobals.m_ScriptGM.SetRetired( true );
			ZpGameGlobals.m_ScriptGM.EndRace();
		}
	}

	void PressButton_ControlOption()
	{
		// Set before the control option prefab is loaded with no parent; this popup is not closed
		// here.
		m_bForceStartCenter = true;
		GameObject AObject = zpPrefabLoadUtil.PrefabLoad( null , zpPrefabLoadUtil.kPathPopPrefabs + "prefabControl_Option" );
	}
}

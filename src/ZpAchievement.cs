/*
 * Builds the achievement popup. Each time it starts, it reloads achievements from ZpAchievementDB,
 * drops entries of type NONE, wraps the rest as ZpParameter items and hands their count to a
 * draggable panel, which fills rows through SetAchievementContents. It also shows a
 * completed/total counter, clears the player's new-achievement flag and turns off the lobby menu
 * notice. Tutorial events registered in Awake go to methods of the same names, which highlight
 * parts of the first rows or close the popup.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ZpAchievement : ZpPopupDialogBase
{
	const string m_PrefabItemName		= "prefabAchievement_List";
    //-------------------------------------------------------------------------------------------------

	public	UILabel						m_LabelCompleted;
	public	UILabel						m_LabelCompletedTxt;
	public	ZpUIDraggablePanelEx		m_DragPanel = null;

	// 튜토리얼
	public	GameObject					m_objRemainTimeRoot;


    //-------------------------------------------------------------------------------------------------
    public List<ZpParameter> AchievementList
    {
        get { return m_AchievementList; }
    }

    List<ZpParameter> m_AchievementList = new List<ZpParameter>();
	
	//-------------------------------------------------------------------------------------------------
	
	List<int>			TutorialActiveList = new List<int>();

	void Awake()
	{
		Initialize(true);

		// Each event string registered here matches the name of a method below.
		ZpEventListener.AddListener(E_TutorialEvent.REQUEST_MANUAL_HIGHLIGHT_UILIST.ToString(), (MonoBehaviour)this);

		ZpEventListener.AddListener("TUTORIAL_ACHIEVENMENT_MOVERELATIVE", (MonoBehaviour)this);
		ZpEventListener.AddListener("TuTORIAL_ACHIEVEMENT_UI_CLOSE", (MonoBehaviour)this);


		// Text 설정
		if (m_LabelTitle)			// 업적
		{
			m_LabelTitle.text		= ZpGlobalText.Instance.GetString("Achievement_TaskTitle");
		}
		
		if (m_LabelCompletedTxt)	// 완료
		{
			ZpUIHelper.AutoUILabelResize(m_LabelCompletedTxt, ZpGlobalText.Instance.GetString("Achievement_Complete"));
		}
	}

	protected override void StartActionWithStart()
	{
		base.StartActionWithStart();

		// The list is rebuilt on every start, so achievements that changed while the popup was
		// hidden are picked up.
		Initialize();
	}

    protected override void ShowEndAction()
    {
        ZpGlobals.TutorialSystem.StartTutorial_Manual(eTutorial_ManualType.MANUAL_LOBBY_ACHIEVEMENT);
    }

    public void Initialize()
    {
        // Cleared first so that repeated starts don't append duplicate rows.
        m_AchievementList.Clear();
		ZpOutGame_Sound_Control.PlayEFFECT_SOUND(eSoundClipKey.eBGMSound_Open_Achivement);
        List<AchievementInfo> cachedList = ZpAchievementDB.Instance.getAchivementList();
		foreach (AchievementInfo info in cachedList)
		{
			if (info.type != ACHIEVEMENT_TYPE.NONE)
			{
				ZpParameter param = new ZpParameter(info);
				m_AchievementList.Add(param);
			}
		}

		// The counter uses the DB's own completed and total counts, not the filtered list; with 3
		// of 10 done, the label reads 3 / 10.
		int completed = ZpAchievementDB.Instance.getCompletedCount();
		int total = ZpAchievementDB.Instance.getTotalCount();
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		sb.Append(completed.ToString());
		sb.Append(" / ");
		sb.Append(total.ToString());
		ZpUIHelper.AutoUILabelResize(m_LabelCompleted, sb.ToString());
        
		// The panel gets the row count and the callback, and SetAchievementContents uses each
		// index it receives to read m_AchievementList, so indices must stay below this count.
		m_DragPanel.Initialize(m_AchievementList.Count, SetAchievementContents);
		ZpGlobals.PlayerM.isAchivementNew = false;
		ZpEventListener.Broadcast("ActiveLobbyMenuNotice", ZpLobby_MenuBottom.eLobbyNoticeMenu.Achivement, false);
    }

	void SetAchievementContents(ZpUIDraggablePanelEx.GridContents _Contents , int index)
	{
		_Contents.index = index;
		// A grid cell without a contents component keeps only its index.
		if (_Contents.contents)
		{
			_Contents.contents.Initialize(m_AchievementList[index]);
		}
	}

	protected override void Close()
	{
		base.Close();

		if (ZpGlobals.SceneM && ZpGlobals.SceneM.MainMenuScene)
		{
			// Clears the lobby's reference so that it no longer points at the closed popup.
			ZpGlobals.SceneM.MainMenuScene.Lobby.Achievement = null;
		}
	}

	// ======================================================================================================================================
	// 튜토리얼
	// ======================================================================================================================================

	//-----------------------------------------------------------------------
	// ☞ ALL (튜토리얼 None)
	void PressButton_ShowManual()
	{
		ZpGlobals.TutorialSystem.StartTutorial_Manual(eTutorial_ManualType.MANUAL_LOBBY_ACHIEVEMENT, true);
	}

	/// <summary>
	/// Only step 1 of the lobby achievement manual is handled; any other manual type or step does
	/// nothing.
	/// </summary>
	void REQUEST_MANUAL_HIGHLIGHT_UILIST(eTutorial_ManualType _eManualType, int _nStep)
	{
		switch (_eManualType)
		{
		case eTutorial_ManualType.MANUAL_LOBBY_ACHIEVEMENT:
		{
			switch (_nStep)
			{
			case 1:
			{
				// ☞  1. 이벤트, 업적, 점수 랭킹, 업적 디자인이 올바르게 보입니까? (필수)
				GameObject objTitle = null;		// 업적 제목
				GameObject objCondition = null; // 업적 짧은 설명
				GameObject objReward = null;	// 업적 보상

				int nDragIndex = 0;

				// Focuses the panel on index 0, then takes the title from row 0, the short
				// description from row 1 and the reward root from row 2. A row that is missing or
				// is not a ZpAchievementItem leaves its slot null.
				m_DragPanel.SetFocus(ref nDragIndex);
				ZpUIDraggablePanelEx.GridContents contents = m_DragPanel.GetGridItem(0);
				if (contents != null && contents.contents != null)
				{
					ZpAchievementItem item = contents.contents as ZpAchievementItem;
					if (item != null)
					{
						objTitle = item.m_LabelTitle.gameObject;
					}
				}

				contents = m_DragPanel.GetGridItem(1);
				if (contents != null && contents.contents != null)
				{
					ZpAchievementItem item = contents.contents as ZpAchievementItem;
					if (item != null)
					{
						objCondition = item.m_LabelConditionDesc.gameObject;
					}
				}

				contents = m_DragPanel.GetGridItem(2);
				if (contents != null && contents.contents != null)
				{
					ZpAchievementItem item = contents.contents as ZpAchievementItem;
					if (item != null)
					{
						objReward = item.m_objRewardRoot;
					}
				}

				//------------------------------------------
				// Create신청
				ZpGlobals.TutorialSystem.SendManualHighLightUIlist(new GameObject[]{ m_objRemainTimeRoot, objTitle, objCondition, objReward});
			}
			break;
			}
		}
		break;
		}
	}

	void TuTORIAL_ACHIEVEMENT_UI_CLOSE()
	{
		PressButton_Close();
	}

	void TUTORIAL_ACHIEVENMENT_MOVERELATIVE(float fDuration)
	{

	}
}

using UnityEngine;
using AldaRo;

/// <summary>
/// The career map's menus: the panels shown and hidden together (m_ArrayMenu), their buttons, and
/// the windows opened over the map (stage window, cutscene, favour window, forced open popup).
/// </summary>
public class ZpCareerMode_MenuUI : MonoBehaviour
{
	public ZpMoveMenuUI[]				m_ArrayMenu		= new ZpMoveMenuUI[0];
	public ZpCareerMode_CutScene		CutScene		= null;

	/// <summary>
	/// The stage window open over the map: each stage fills a fresh one from its prefab, which its
	/// hide destroys.
	/// </summary>
	public ZpCareerMode_StageWindow		StageWindow				{ get; private set; }

	public ZpCareerMode_FavorDialog		FavorWindow				{ get; set; }
	public ZpPopupDialogBase			ForcedOpenStagePopup	{ get; private set; }

	/// <summary>
	/// The task bar's back button on the map: leaves the career map for the lobby, through the
	/// server when there is one (its reply raises NET_CAREER_LEAVE_LOBBY).
	/// </summary>
	void PressButton_GoLobby()
	{
		if(ZpGlobals.UsingNetwork)
			ZpGlobals.Network.SendTCP_LeaveCareerMode();
		else
			ZpEventListener.Broadcast(NETEVENT.NET_CAREER_LEAVE_LOBBY.ToString());
	}

	public void ShowUI(bool _bShow, float _fDuration, float _fDelay = 0f)
	{
		foreach(ZpMoveMenuUI menu in m_ArrayMenu)
		{
			if(menu != null)
				menu.Show(_bShow, _fDuration, _fDelay);
		}
	}

	public void SetButtonsEnable(bool _bEnable)
	{
		foreach(UIButton button in GetComponentsInChildren<UIButton>())
			button.isEnabled = _bEnable;
		foreach(ZpUIButton button in GetComponentsInChildren<ZpUIButton>())
			button.isEnabled = _bEnable;
	}

	/// <summary>
	/// True while no window is open over the map.
	/// </summary>
	public bool IsPossibleClose()
	{
		return ForcedOpenStagePopup == null && FavorWindow == null && (StageWindow == null || !StageWindow.IsShowState());
	}

	/// <summary>
	/// Opens the stage window on a stage, or closes it; false when there is no window or no stage
	/// to show.
	/// </summary>
	public bool ShowStageWindow(bool _bShow, float _fDuration, float _fDelay = 0f, CareerStageInfo _CareerInfo = null)
	{
		if(_bShow && _CareerInfo != null)
		{
			GameObject objWindow = zpPrefabLoadUtil.PrefabLoad(gameObject, zpPrefabLoadUtil.kPathPopPrefabs + "prefabCareer_StageWindow");
			StageWindow = objWindow != null ? objWindow.GetComponent<ZpCareerMode_StageWindow>() : null;
		}
		if(StageWindow == null || (_bShow && _CareerInfo == null))
			return false;

		if(_bShow)
			StageWindow.SetStageInfo(_CareerInfo);
		StageWindow.Show(_bShow, _fDuration, _fDelay);
		return true;
	}

	public bool ShowCutScene(int _nEpisodStage, eCareerCutSceneType _eType)
	{
		return CutScene != null && CutScene.ShowCutScene(_nEpisodStage, _eType);
	}

	public void ShowFavorWindow(KMCareerFriendProfileInfo[] _arrayProfileInfo, long _lRemainTime)
	{
		GameObject objWindow = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + "prefabCareerMode_FavorDialog");
		FavorWindow = objWindow != null ? objWindow.GetComponent<ZpCareerMode_FavorDialog>() : null;
		if(FavorWindow != null)
			FavorWindow.InitializeAcceptListList(_arrayProfileInfo, _lRemainTime);
	}

	/// <summary>
	/// Asks whether to open the next stage for the price; the answer goes to the career map as
	/// SendOpenNextStage or CancelOpenNextStage.
	/// </summary>
	public void ShowForcedOpenStagePopup(int _nPrice, bool _bShowCenter)
	{
		GameObject objPopup = ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxYesOrNo, "SendOpenNextStage", "CancelOpenNextStage",
		                                                       string.Format(ZpGlobalText.Instance.GetString("Career_Buy_Confim_Text"), _nPrice),
		                                                       ZpGlobalText.Instance.GetString("Notice"));
		ForcedOpenStagePopup = objPopup != null ? objPopup.GetComponent<ZpPopupDialogBase>() : null;
	}

	public void CloseForcedOpenStagePopup()
	{
		if(ForcedOpenStagePopup != null)
			ForcedOpenStagePopup.PressButton_Close();
		ForcedOpenStagePopup = null;
	}

	/// <summary>
	/// The notice that the next episode opens soon; it is gone after _fLifeTime seconds.
	/// </summary>
	public GameObject ShowPopupWillUpdateNextEpisod(float _fLifeTime)
	{
		ZpTweetBox tweetBox = ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("Next_Episode_Unlock_WatingTime"), _fLifeTime);
		return tweetBox != null ? tweetBox.gameObject : null;
	}
}

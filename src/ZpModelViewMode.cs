/*
 * Enters and leaves a model-view mode by sliding the title bar and the bottom, right and left
 * menus between two stored positions, under a screen fade, with alpha tweens and avatar swaps.
 * SetMoveObject must run first to register each object's two positions. Show then toggles the mode
 * by starting CoroutineModelView, which moves the objects and chains into CoroutineFadeIn.
 * m_ListMoveObj records which objects moved on entry so that only those move back on exit, and
 * m_bRunCoroutine stays true from the start of a toggle until the fade-in ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZpModelViewMode : MonoBehaviour
{
	/** 지속 시간 */
	private const float m_fDuration = 0.4f;

	/** 타이틀 바 오브젝트 */
	private GameObject	m_TaskBar		= null;

	/// <summary>
	/// The requested mode. Each Show call flips it, and CoroutineFadeIn reads it again to choose
	/// the entry or the exit cleanup.
	/// </summary>
	private bool m_bShow				= false;
	/// <summary>
	/// Set at the start of CoroutineModelView and cleared only at the end of CoroutineFadeIn, so
	/// IsPossibleChangeMenu refuses while a toggle runs.
	/// </summary>
	private bool m_bRunCoroutine		= false;
	
	private bool m_isRestore			= false;		//갔다온 배틀단말로 복귀이동인지 판단
	
	private ZpPlayerManager.ZpSocialUser m_SocialInfo;//ModelView대상 상대방 장비정보 등

	/** 다른 오브젝트들의 정보를 담고 있는 컨테이너 */
	private Dictionary<GameObject, Vector3[]> m_MapMoveTotalObjPos	= new Dictionary<GameObject, Vector3[]>();

	/// <summary>
	/// Holds the objects that sat at index 0 on entry and were moved. CoroutineFadeIn clears it
	/// after exit, which makes IsShow false.
	/// </summary>
	private Dictionary<GameObject, Vector3[]> m_ListMoveObj			= new Dictionary<GameObject, Vector3[]>();

	private GameObject[] m_arrayFadeInOutObj;

	// Destroy From Observer
	void OnDestroy()
	{
		ZpEventListener.RemoveListener(this);
	}

	/**
	 * @brief 각 Object의 시작지점과 끝나는 시점을 Setting
	 * @param _InTaskBar	: Main Input Manager에서 사용하는 상단바 객체
	 * @param _arrayTaskBarPos	: TaskBar의 시작 지점과 끝나는 시점
	 * @param _arrayBottomMenuPos	: Bottom Menu의 시작 지점과 끝나는 시점
	 * @param _arrayRightMenuPos	: RIght Menu의 시작 지점과 끝나는 시점
	 		 _arrayLeftMenuPos	: Left Menu의 시작 지점과 끝나는 시점 
	*/
	public void SetMoveObject(GameObject _InTaskBar, GameObject _bottomMenu, GameObject _rightMenu, GameObject _leftMenu,
							  Vector3[] _arrayTaskBarPos, Vector3[] _arrayBottomMenuPos, Vector3[] _arrayRightMenuPos, Vector3[] _arrayLeftMenuPos,
							  GameObject[] _arrayFadeInOutObj = null)
	{
		m_TaskBar			= _InTaskBar;

		// 리스트 초기화
		m_ListMoveObj.Clear();

		// 받아온 것을 바탕으로 Object, Start지점, End지점 기반 설정
		m_MapMoveTotalObjPos.Clear();

		// An object is added only if it exists and has at least two positions: index 0 is its
		// normal spot and index 1 its model-view spot. Dictionary.Add throws if the same object is
		// passed twice.
		if (m_TaskBar != null && _arrayTaskBarPos != null && _arrayTaskBarPos.Length > 1)
		{
			m_MapMoveTotalObjPos.Add(m_TaskBar, new Vector3[]{_arrayTaskBarPos[0], _arrayTaskBarPos[1]});
		}

		if (_bottomMenu != null && _arrayBottomMenuPos != null && _arrayBottomMenuPos.Length > 1)
		{
			m_MapMoveTotalObjPos.Add(_bottomMenu, new Vector3[]{_arrayBottomMenuPos[0], _arrayBottomMenuPos[1]});
		}

		if (_rightMenu != null && _arrayRightMenuPos != null && _arrayRightMenuPos.Length > 1)
		{
			m_MapMoveTotalObjPos.Add(_rightMenu, new Vector3[]{_arrayRightMenuPos[0], _arrayRightMenuPos[1]});
		}

		if (_leftMenu != null && _arrayLeftMenuPos != null && _arrayLeftMenuPos.Length > 1)
		{
			m_MapMoveTotalObjPos.Add(_leftMenu, new Vector3[]{_arrayLeftMenuPos[0], _arrayLeftMenuPos[1]});
		}

		m_arrayFadeInOutObj = _arrayFadeInOutObj;

		m_bShow = false;
	}

	/**
	 * @brief 메뉴 변환이 가능한지 체크
	 */
	public bool IsPossibleChangeMenu()
	{
		// Indexing by the title bar throws if it was never registered. The result is true only
		// when no toggle runs and the bar rests at one of its two positions, so a bar still
		// tweening blocks menu changes.
		foreach(Vector3 value in m_MapMoveTotalObjPos[m_TaskBar])
		{
			if (m_bRunCoroutine == false && m_TaskBar.transform.localPosition == value)
			{
				return true;
			}
		}
		return false;
	}

	public bool IsShow()
	{
		if (m_ListMoveObj.Count > 0)
			return true;
		return false;
	}

	public void setRestore(bool isRestore)
	{
		m_isRestore = isRestore;
	}

	public void setSocialInfo(ZpPlayerManager.ZpSocialUser socialUser)
	{
		m_SocialInfo = socialUser;
	}

	public void Show()
	{
		// Every call flips the mode, so the close button wired below calls this same method to
		// leave model view.
		m_bShow = !m_bShow;

		StartCoroutine("CoroutineModelView", m_bShow);
	}

	IEnumerator CoroutineModelView(bool _InShow)
	{
		ZpGlobalGUI globalGUI = ZpGlobals.GlobalGUI;
		if (globalGUI == null) yield break;

		m_bRunCoroutine = true;

		if (ZpGlobals.GlobalGUIIsNull() == false)
		{
			ZpGlobals.GlobalGUI.FadeOut(m_fDuration);
		}

		// On exit the title bar first tweens to its index 1 spot. After 0.5 s the task bar's menu
		// type and the camera state are reset, and then the other menus return.
		if (_InShow == false)
		{
			//TaskBar	가라로 위로 올리고 내리는 효과
			globalGUI.ShowMenu(_InShow, m_TaskBar, m_fDuration, 0f, m_TaskBar.transform.localPosition, m_MapMoveTotalObjPos[m_TaskBar][1], true);
		
			yield return new WaitForSeconds(0.5f);
			ZpTaskBar.TaskBar().SetReplacingForMenuType(ZpMainMenuScene.MENU.NULL);

			ZpEventListener.Broadcast("OnResetCameraState");
		}
		else
		{
			// GUI에 각 Object의 값을 세팅 (Show)
			m_ListMoveObj.Clear();
		}

		// Entry moves objects in the full map from index 0 to index 1, while exit moves only the
		// recorded objects from index 1 back to index 0. Objects that are destroyed or not at the
		// source spot are skipped. For example, a right menu registered as {a, b} and sitting at a
		// tweens to b and is recorded, and on exit it tweens from b back to a.
		int		nIndex1	= _InShow == true ? 0 : 1;
		int		nIndex2	= _InShow == true ? 1 : 0;
		Dictionary<GameObject, Vector3[]>	moveList = _InShow == true ? m_MapMoveTotalObjPos : m_ListMoveObj;
		foreach(KeyValuePair<GameObject, Vector3[]> obj in moveList)
		{
			GameObject	objKey = obj.Key;
			if (objKey && objKey.transform.localPosition == obj.Value[nIndex1])
			{
				globalGUI.ShowMenu(!_InShow, objKey, m_fDuration, 0f, objKey.transform.localPosition, obj.Value[nIndex2], true);
				if (_InShow == true)
				{
					m_ListMoveObj.Add(objKey, obj.Value);
				}
			}
		}

		if (m_arrayFadeInOutObj != null)
		{
			for (int i = 0; i < m_arrayFadeInOutObj.Length; ++i)
			{
				// Fade objects go to alpha 0 on entry and back to 1 on exit.
				ZpGlobals.GlobalGUI.TweenAlphaAnimation(m_arrayFadeInOutObj[i], _InShow == true ? 0f : 1f, m_fDuration, 0f, UITweener.Method.Linear);
			}
		}

		// 기다림.
		if (_InShow == true)
		{
			yield return new WaitForSeconds(0.5f);

			// It counts as the player's own room when no other user was set and the main menu is
			// in the lobby or garage, or when the set user's UID equals the local player's.
			bool	bMyRoom	=	(m_SocialInfo == null && (ZpGlobals.SceneM.MainMenuScene.IsInLobby() || ZpGlobals.SceneM.MainMenuScene.IsInGarage())) 
								|| (m_SocialInfo != null && m_SocialInfo.m_UserInfo.m_UserUID == ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_UserUID);
			ZpTaskBar.TaskBar().SetModelViewMode(bMyRoom);
			ZpTaskBar.TaskBar().SetCloseButtonEvent(gameObject, "Show");

			ZpSingleton<ZpAvatar>.instance.SetCharactorAnimation(false);

			// Once the other menus have left, the title bar comes back to its index 0 spot in
			// model-view form.
			globalGUI.ShowMenu(_InShow, m_TaskBar, m_fDuration, 0f, m_TaskBar.transform.localPosition, m_MapMoveTotalObjPos[m_TaskBar][0], true);

			if (m_SocialInfo != null)
			{
				ZpSingleton<ZpAvatar>.instance.ChangeAvatar(m_SocialInfo.m_EquipInfo.m_CharacterID, false);
				ZpSingleton<ZpAvatar>.instance.ChangeVehicle(m_SocialInfo.m_EquipInfo.m_CarBodyItemID, false, false, false);
				ZpSingleton<ZpAvatar>.instance.ChangeVehicle(m_SocialInfo.m_EquipInfo.m_CarSpoilerItemID, false, false, false);
				ZpSingleton<ZpAvatar>.instance.ChangeVehicle(m_SocialInfo.m_EquipInfo.m_CarWheelItemID, false, false, false);
				int paintId = m_SocialInfo.m_EquipInfo.m_PaintID;
				// A paint ID below 1 falls back to the body item's default paint from the item DB.
				if (paintId < 1) 
				{
					int bodyId = m_SocialInfo.m_EquipInfo.m_CarBodyItemID;
					paintId = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(bodyId, DEFAULTVEHICLE.i_DefaultPaint.ToString());
				}
				ZpSingleton<ZpAvatar>.instance.OnChangePaint(paintId, false, false);
				ZpSingleton<ZpAvatar>.instance.SetLobbyModelViewTarget();
			}

			ZpEventListener.Broadcast("OnSendCamera", eModelCameraOption.MainMenu_ModelView);
		}
		else
		{
			// Restore reinstates the local avatar and all four vehicle parts, clears the main
			// menu's restore flag and drops the stored user.
			if (m_isRestore)
			{
				int avatarID	= ZpInventory.Instance.GetOriginalAvatarID();
				BMAvatarClass avatarType	= ZpItemUtil.GetAvatarType(avatarID);
				ZpSingleton<ZpAvatar>.instance.OnRestorePlayer(avatarType, false);
				ZpSingleton<ZpAvatar>.instance.OnRestoreVehicle(BMVehiclePartsType.BODY, false);
				ZpSingleton<ZpAvatar>.instance.OnRestoreVehicle(BMVehiclePartsType.SPOILER, false);
				ZpSingleton<ZpAvatar>.instance.OnRestoreVehicle(BMVehiclePartsType.WHEEL, false);
				ZpSingleton<ZpAvatar>.instance.OnRestoreVehicle(BMVehiclePartsType.PAINT, false);

				ZpGlobals.SceneM.MainMenuScene.setModelViewRestore(false);
				ZpSingleton<ZpAvatar>.instance.SetLobbyModelViewTarget();
				m_SocialInfo = null;
			}
			ZpGlobals.SceneM.MainMenuScene.setSocialInfoForModelView(null);
			ZpTaskBar.TaskBar().Show(true, 0.3f, 0f);
		}
		
		StartCoroutine("CoroutineFadeIn", m_fDuration);
	}

	IEnumerator	CoroutineFadeIn(float _fTime)
	{
		if (ZpGlobals.GlobalGUIIsNull() == false)
		{
			ZpGlobals.GlobalGUI.FadeIn(_fTime);
		}
		// The fade time is split into two halves. With 0.4 s, pending popups reappear after 0.2 s
		// on exit, and the running flag clears after 0.4 s.
		_fTime /= 2;
		yield return new WaitForSeconds(_fTime);

		if (m_bShow == false)
		{
			// Popup창
			ZpGlobals.GlobalGUI.ShowExistPopup();
		}

		yield return new WaitForSeconds(_fTime);
		m_bRunCoroutine = false;
		// After exit the moved list empties and the task bar leaves model-view mode. After entry
		// the lobby's right menu is released.
		if (m_bShow == false)
		{
			// 리스트 초기화
			m_ListMoveObj.Clear();
			ZpTaskBar.TaskBar().IsModelViewMode = false;
			if (ZpGlobals.SceneM.MainMenuScene != null && ZpGlobals.SceneM.MainMenuScene.IsInLobby())
				ZpEventListener.Broadcast("RefreshWholeNoticeMessageList");
		}
		else
		{
			if(ZpGlobals.SceneM.MainMenuScene != null && ZpGlobals.SceneM.MainMenuScene.IsInLobby())
				ZpGlobals.SceneM.MainMenuScene.Lobby.m_rightMenu.ReleaseMenu();
		}
	}
}

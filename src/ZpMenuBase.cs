using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class ZpMenuBase : MonoBehaviour
{
	#region Menu Base Variable
	[HideInInspector]
	public ZpMainMenuScene MainMenuScene;
	#endregion

	protected bool	m_bChangeScene;

	protected string m_strModelViewCallFunction;

	#region unity callback
	protected void Awake()
	{
		// Each event name matches a method below of the same name. Every menu registers, so all
		// menus receive these events.
		ZpEventListener.AddListener(NETEVENT.NET_ROOM_ENTER_FRIEND.ToString(), this);
		ZpEventListener.AddListener(NETEVENT.NET_ROOM_ENTER_TOGETHER.ToString(), this);
		ZpEventListener.AddListener("SetModelViewTarget", this);
		ZpEventListener.AddListener("EnterCareerMode", this);
	}

	void OnDestroy()
	{
		ZpEventListener.RemoveListener(this);
	}

	#endregion

	public void SetEnableSideButton(bool _bEnable)
	{
	}

	/// <summary>
	/// 메뉴 변환이 가능한지 체크
	/// </summary>
	public bool IsChangeScene()
	{
		// CoroutineEnterScene sets this, and nothing in this class clears it.
		return m_bChangeScene;;
	}

	/// <summary>
	/// 열려있는 모든 팝업을 닫음
	/// </summary>
	protected virtual bool HideAllDialog()
	{
		if (ZpGlobals.GlobalGUI != null)
		{
			return ZpGlobals.GlobalGUI.CloseAllPopup(false); 
		}

		
		return false;
	}

	/// <summary>
	/// 메뉴가 사라지면서 Animation되는 부분 정의
	/// </summary>
	/// <param name="_fDuration">애니메이션 시간</param>
	protected virtual void HideMenuForEnterScene(float _fDuration)
	{
	}

	// 씬을 바꾸기 전 애니메이션 하는 부분
	IEnumerator CoroutineEnterScene(ZpSceneManager.RMScene _Scene)
	{
		// 씬 변환 중 Touch 제한
		m_bChangeScene = true;

		ZpTaskBar taskBar = ZpTaskBar.TaskBar();
		// Dialogs are closed and the menu hidden only after the task bar reports it is shown.
		while (taskBar.IsShowState() == false)
		{
			yield return null;
		}

		// 모든 Dialog는 Scene Out 이벤트 시 닫히게 함
		if (HideAllDialog() == true)
		{
			// dialog close Animation 재생시간
			yield return new WaitForSeconds(0.3f);
		}

		// The same duration drives the hide animation and the wait below, so the scene changes
		// only after the menus finish sliding out.
		float	fDuration = ZpGlobals.SceneM.MainMenuScene.m_fFadeDuration;
		HideMenuForEnterScene(fDuration);

		// menu close Animation 재생시간
		yield return new WaitForSeconds(fDuration);

		// The scene manager may be gone by the time the wait ends.
		if (ZpGlobals.SceneManagerIsNull() == false)
		{
			ZpGlobals.SceneM.EnterScene(_Scene);
		}
	}

	/// <summary>
	/// 다른 플레이어로 부터 방 입장 결과 패킷을 받았을 때 콜백
	/// 모든 메뉴에 다 날아가기 때문에, Active일 때만 Scene 변환하도록 만듦.
	/// </summary>
	protected void NET_ROOM_ENTER_FRIEND()
	{
		if (NGUITools.GetActive(gameObject))
		{
			StartCoroutine("CoroutineEnterScene", ZpSceneManager.RMScene.WAITING_ROOM);
		}
	}

	/// <summary>
	/// 다른 플레이어로 부터 방 입장 결과 패킷을 받았을 때 콜백
	/// 모든 메뉴에 다 날아가기 때문에, Active일 때만 Scene 변환하도록 만듦.
	/// </summary>
	protected void NET_ROOM_ENTER_TOGETHER()
	{
		if (NGUITools.GetActive(gameObject))
		{
			StartCoroutine("CoroutineEnterScene", ZpSceneManager.RMScene.WAITING_ROOM);
		}
	}
	protected void SetModelViewTarget()
	{
		if (NGUITools.GetActive(gameObject))
		{
			// Replays the last name recorded by CoroutineSetModelViewTarget, and only on the
			// active menu.
			ZpEventListener.Broadcast(m_strModelViewCallFunction);
		}
	}
	protected IEnumerator CoroutineSetModelViewTarget(string _CallFunction)
	{
		// Broadcasts one frame late, then records the name so SetModelViewTarget can send it again
		// later.
		yield return new WaitForEndOfFrame();
		ZpEventListener.Broadcast(_CallFunction);
		m_strModelViewCallFunction = _CallFunction;
	}

	/// <summary>
	/// Active일 때만 커리어 모드 Scene으로 변환함.
	/// </summary>
	protected void EnterCareerMode()
	{
		if (NGUITools.GetActive(gameObject))
		{
			StartCoroutine("CoroutineEnterScene", ZpSceneManager.RMScene.CAREER_MODE);
		}
	}
}

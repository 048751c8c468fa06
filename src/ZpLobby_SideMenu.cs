/*
 * Runs the lobby side menu. It keeps a show position and a hide position 300 units to the left for
 * its ZpMoveMenuUI base, and shows notice badges for the event and daily mission buttons plus an
 * illustrated-book marker. On start it waits until the menu is shown, then turns each badge on
 * from saved per-user flags. Badges animate in with a bounce and a blink. The button handlers open
 * the event notice dialog or broadcast a request to show daily missions.
 */
using System.Collections;
using UnityEngine;

public class ZpLobby_SideMenu : ZpMoveMenuUI
{
	/// <summary>
	/// Values index the notice flag arrays in Start and map to badges in GetNoticeObj; END has no
	/// badge.
	/// </summary>
	public enum eLobbySideMenu
	{
		Event,
		DailyMission,
		END
	}

	public UILabel[] m_BtnLabels;

	public GameObject m_objEvent;

	public GameObject m_objDailyMission;

	public GameObject obj_illustratedbook;

	private void Awake()
	{
		m_ShowPos = base.transform.localPosition;
		m_HidePos = new Vector3(-300f, 0f, 0f);
		SetIgnoreTimeScale(false);
		NGUITools.SetActive(m_objEvent, false);
		NGUITools.SetActive(m_objDailyMission, false);
		ZpEventListener.AddListener("ActiveIllustratedBookNew", this);
	}

	private void OnEnable()
	{
		// The notice listener is used only when both badge objects exist. It is added on enable
		// and removed on disable so the registrations stay paired.
		if (IsUseNotice())
		{
			ZpEventListener.AddListener("ActiveLobbySideMenuNotice", this);
		}
	}

	private void OnDisable()
	{
		if (IsUseNotice())
		{
			ZpEventListener.RemoveListener("ActiveLobbySideMenuNotice", this);
		}
	}

	private IEnumerator Start()
	{
		if (IsUseNotice())
		{
			while (!IsShowState())
			{
				yield return null;
			}
			int[] nFlags = new int[2]
			{
				PlayerPrefs.GetInt("_DAILY_EVENT_NEW_CHECK", 0),
				PlayerPrefs.GetInt("_NEW_MISSION_CHECK", 0)
			};
			bool[] arrayNotiPossible = new bool[2]
			{
				ZpPlayerPrefs.IsSameSaveUserUID("_DAILY_EVENT_NEW_CHECK"),
				ZpPlayerPrefs.IsSameSaveUserUID("_NEW_MISSION_CHECK")
			};
			for (int i = 0; i < 2; i++)
			{
				if (i < nFlags.Length)
				{
					// A badge turns on only when its flag equals 1 and was saved for the current
					// user UID. A flag of 1 saved under another user leaves the badge off.
					ActiveLobbySideMenuNotice((eLobbySideMenu)i, (arrayNotiPossible[i] ? ((nFlags[i] == 1) ? 1 : 0) : 0) != 0);
				}
			}
		}
	}

	private bool IsUseNotice()
	{
		return m_objEvent != null && m_objDailyMission != null;
	}

	public void SetLabelString(string[] _ArrayTextKey)
	{
		if (m_BtnLabels != null)
		{
			for (int i = 0; i < _ArrayTextKey.Length; i++)
			{
				if (m_BtnLabels.Length > i && m_BtnLabels[i] != null)
				{
					m_BtnLabels[i].text = ZpGlobalText.Instance.GetString(_ArrayTextKey[i]);
				}
			}
		}
	}

	private void ActiveLobbySideMenuNotice(eLobbySideMenu _type, bool _bEnable)
	{
		// Any badge update also hides the illustrated-book marker.
		if (obj_illustratedbook != null)
		{
			obj_illustratedbook.SetActive(false);
		}
		GameObject noticeObj = GetNoticeObj(_type);
		if (noticeObj == null)
		{
			return;
		}
		if (_bEnable)
		{
			StartCoroutine("CoroutineNoticeEffect", noticeObj);
		}
		else
		{
			NGUITools.SetActive(noticeObj, false);
		}
	}

	private GameObject GetNoticeObj(eLobbySideMenu _type)
	{
		switch (_type)
		{
		case eLobbySideMenu.Event:
			return m_objEvent;
		case eLobbySideMenu.DailyMission:
			return m_objDailyMission;
		default:
			return null;
		}
	}

	private IEnumerator CoroutineNoticeEffect(GameObject _Go)
	{
		if (_Go == null)
		{
			yield break;
		}
		while (!IsShowState())
		{
			yield return new WaitForEndOfFrame();
		}
		// A hidden badge pops in with a 0.4 s bounce from zero scale, while one already shown
		// waits 0.3 s instead. Both then blink their alpha 0, 1, 0, 1 with 0.15 s between steps,
		// ending fully visible.
		if (!NGUITools.GetActive(_Go))
		{
			NGUITools.SetActive(_Go, true);
			TweenScale scale = TweenScale.Begin(_Go, 0.4f, Vector3.one);
			scale.from = Vector3.zero;
			scale.method = UITweener.Method.BounceIn;
			yield return new WaitForSeconds(0.5f);
		}
		else
		{
			yield return new WaitForSeconds(0.3f);
		}
		float fDelay = 0.15f;
		SetNoticeSpriteEffect(_Go, 0f);
		yield return new WaitForSeconds(fDelay);
		SetNoticeSpriteEffect(_Go, 1f);
		yield return new WaitForSeconds(fDelay);
		SetNoticeSpriteEffect(_Go, 0f);
		yield return new WaitForSeconds(fDelay);
		SetNoticeSpriteEffect(_Go, 1f);
	}

	private void SetNoticeSpriteEffect(GameObject _Go, float _fAlpha, string _Function = null)
	{
		if (_Go != null)
		{
			TweenAlpha tweenAlpha = TweenAlpha.Begin(_Go, 0.1f, _fAlpha);
			tweenAlpha.eventReceiver = base.gameObject;
			tweenAlpha.callWhenFinished = _Function;
		}
	}

	private void PressButton_Event()
	{
		if (!ZpGlobals.PlayerM.IsCompleteTutorialInMainMenu)
		{
			return;
		}
		if (!ZpGlobals.GlobalGUIIsNull())
		{
			ZpGlobals.GlobalGUI.CreateAfterUpdateNoticeDialog();
		}
	}

	private void PressButton_DailyMission()
	{
		ZpEventListener.Broadcast("OnShowDailyMission");
	}

	private void ActiveIllustratedBookNew()
	{
		if (obj_illustratedbook != null)
		{
			obj_illustratedbook.SetActive(ZpGlobals.PlayerM.isIllustratedBookNew);
		}
	}
}

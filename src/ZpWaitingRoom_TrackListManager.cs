/*
 * Shows the waiting room's track choice in one of two modes. A host gets the track grid with its
 * buttons enabled and can scroll it with the left and right buttons. A guest gets a single track
 * item, loaded from a prefab on first use, that shows the room's selected track as a selected,
 * unclickable entry, with its map name copied to TrackLabel.
 */
using UnityEngine;

public class ZpWaitingRoom_TrackListManager : MonoBehaviour
{
	public ZpWaitingRoom_GridTrackList Grid;
	public GameObject m_GuestParent;
	private ZpWaitingRoom_GridTrackListItem PanelGuestTrack;
	public UILabel TrackLabel;
	public UILabel m_labelTrackTitle;
	public GameObject aryHostTrackAcc;

	private void Awake()
	{
		ZpUIHelper.AutoUILabelResize( 
			m_labelTrackTitle, 
			ZpGlobals.s_ScriptCSVGlobalText.GetString( "WaitingRoom_Track_Title" ), 
			true );
	}

	/// <summary>
	/// 초기화
	/// </summary>
	/// <param name='isHost'>
	/// This 방장 여부
	/// </param>
	public void Initialize(bool isHost)
	{
		NGUITools.SetActive(gameObject, true);

		if (isHost)
		{
			NGUITools.SetActive(m_GuestParent, false);
			NGUITools.SetActive(Grid.gameObject, true);

			Grid.Initialize();
			SetButtonEnable(true);
		}
		else
		{
			NGUITools.SetActive(Grid.gameObject, false);
			NGUITools.SetActive(m_GuestParent, true);

			// The guest item is created once and reused on later calls.
			if (PanelGuestTrack == null)
			{
				PanelGuestTrack = zpPrefabLoadUtil.PrefabLoad( m_GuestParent, zpPrefabLoadUtil.kPathGridContents + Grid.m_strGridTrackListItemName ).GetComponent<ZpWaitingRoom_GridTrackListItem>();
			}

			//! $Log(인터넷 끊김 버그) 프리팹 로드 실패시 에러처리.
			if( PanelGuestTrack == null )
			{
				return ;
			}

			NGUITools.SetActive(PanelGuestTrack.gameObject, true);
			int trackID = ZpGlobals.PlayerM.GetRoomData().m_SelectedTrackID;

			PanelGuestTrack.Initialize(trackID);
			PanelGuestTrack.IsSelect = true;
			if( PanelGuestTrack.m_checkBox != null )
			{
				// Disabling the checkbox collider means the guest cannot click the shown track.
				Collider cd = PanelGuestTrack.m_checkBox.GetComponent<Collider>();
				if( cd != null )
				{
					cd.enabled = false;
				}
			}

			if (TrackLabel != null)
			{
				TrackLabel.text = PanelGuestTrack.MapName;
			}
		}
	}

	/// <summary>
	/// 버튼 활성화한다.
	/// </summary>
	public void SetButtonEnable( bool _bEnable )
	{
		// Passing true includes inactive children, so colliders under hidden objects are switched
		// too.
		Collider[] arrayCollider = gameObject.GetComponentsInChildren<Collider>(true);
		foreach( Collider collider in arrayCollider )
		{
			collider.enabled = _bEnable;
		}
	}

	#region BUTTON

	private void PressButton_Left()
	{
		// Ignored while a drag is already running, so presses do not stack drag coroutines; left
		// moves toward hdEast and right toward hdWest.
		if (Grid.IsDragMove == false)
		{
			StartCoroutine(Grid.DragMove(HorizonDir.hdEast));
		}
	}

	private void PressButton_Right()
	{
		if (Grid.IsDragMove == false)
		{
			StartCoroutine(Grid.DragMove(HorizonDir.hdWest));
		}
	}

	#endregion
}

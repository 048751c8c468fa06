/*
 * Shows a portrait marker with a distance label for each rival near the player in the race. Awake
 * registers the event handlers, hides every marker and works out the screen scale and the track's
 * distance mode. InitializeBackAlertUI pairs PlayerList index i with rival slot m_ListOtherSlot[i]
 * and colours each frame. Each frame, Update places each enabled marker horizontally from the
 * rival's screen position and refreshes its distance text on a per-rival timer. It shows the
 * marker only while the distance is inside a configured range.
 */
using UnityEngine;
using System.Collections.Generic;

//////////////////////////////////////////////////////////////////////////

public class ZpGUI_BackAlert : MonoBehaviour
{
	/// <summary>
	/// Holds the per-rival label refresh timer, stored at the same index as that rival in
	/// m_ListOtherSlot.
	/// </summary>
	public class BackAlertInfo
	{
		public float	delay_time;		// 딜레이 타임
		public bool		is_delay_time;	// 딜레이 타임 체크
	}

	/// <summary>
	/// Awake reads PlayerList[0], so at least one item must be assigned.
	/// </summary>
	public ZpGUI_BackAlertItem[] PlayerList;
	private List<BackAlertInfo> backalert_list;

	private const float		picture_halfsize = 50.0f;
	
	// ------------------------------------------

	private int				m_SelfSlot;

	private float			m_fNewScreenW_half;
	private float			m_fDelayTimeForBackAlertDistance;
	private int				m_iTempDistance;
	private float			    m_iClosestDistance;
	private int				m_iClosestVehicleIndex;
	private float			m_fPictureSize;
	private float			m_fRatio;
	private int				m_iCurrentTrackID;
	private bool			m_bOnBackAlertExceptionTrack;
	/// <summary>
	/// Holds the other players' slots in ascending order with the own slot skipped. Its index is
	/// the PlayerList index.
	/// </summary>
	private List<int>			m_ListOtherSlot = new List<int>();              // Other Player index list

	////////////////////////////////////////////////////////////////////////////////////////////////

	void Awake()
	{
		// Each event name matches the private handler method of the same name below.
		ZpEventListener.AddListener("EVENT_SET_PLAYER_PICTURE", this);
		ZpEventListener.AddListener("InitializeBackAlertUI", this);
		ZpEventListener.AddListener("ReleaseBackAlertUI", this);
		ZpEventListener.AddListener("RemoveBackAlertUI", this);

		for (int i = 0; i < PlayerList.Length; i++)
		{
			PlayerList[i].gameObject.SetActive(false);
		}

		backalert_list = new List<BackAlertInfo>();
		// When the screen is taller relative to its width than 9:16 (a ratio above 0.5625), the
		// layout scales by height; otherwise it scales by width.
		float aspec = (float)Screen.height / (float)Screen.width;
		
		if(aspec > 0.5625)
			m_fRatio = Screen.height/ZpConst.SCREEN_HEIGHT;
		else
			m_fRatio = Screen.width/ZpConst.SCREEN_WIDTH;
		
		// This half picture width keeps the marker inside the horizontal bounds used in Update.
		m_fPictureSize = transform.localScale.x * PlayerList[0].tex_picture.transform.localScale.x / 2;
		
		if (ZpGameGlobals.m_ScriptGM)
		{
			m_iCurrentTrackID = ZpGameGlobals.m_ScriptGM.GetCurrentTrackID();
		}

		// These two track IDs switch distance measurement to GetDistanceAtExceptionTrack.
		if(m_iCurrentTrackID == 80500001 || m_iCurrentTrackID == 80500003)
		{
			m_bOnBackAlertExceptionTrack = true;
		}
	}

	private void InitializeBackAlertUI()
	{
		// For example, 4 vehicles with own slot 1 give m_ListOtherSlot = [0, 2, 3] and three
		// timers. PlayerList items 3 and up are hidden because nTotalSlot - 1 <= i.
		int nTotalSlot = ZpGameGlobals.m_ScriptGM.CountVehicles();
		
		m_SelfSlot =  ZpGameGlobals.m_ScriptVL.m_PlayerSlot;
		for (int i = 0; i < nTotalSlot; i++)
		{
			if (i == m_SelfSlot)
			{
				continue;
			}

			// Other Player index & 거리값 관련 List 객체 채우기
			m_ListOtherSlot.Add(i);
			backalert_list.Add(new BackAlertInfo());
		}
		
		if (ZpGlobals.PlayerM != null)
		{
			for (int i = 0; i < PlayerList.Length; i++)
			{
				if(nTotalSlot - 1 <= i)
				{
					PlayerList[i].gameObject.SetActive(false);
					continue;
				}
				
				if (i >= PlayerList.Length)
				{
					continue;
				}

				int nOtherSlot = m_ListOtherSlot[i];
				ZpRoomPlayer scriptRoomPlayerOther = ZpGlobals.PlayerM.GetRoomPlayerFromSlot(nOtherSlot);
				if(scriptRoomPlayerOther)
				{
					int itemIDString = scriptRoomPlayerOther.m_ArrayVehicleParts[0];
					int paintIndex = scriptRoomPlayerOther.m_ArrayVehicleParts[3];
					Color bodyColor = ZpNavigation.UTIL_GetPaintColorByItemID(itemIDString, paintIndex);
					
					Color frameColor;
					// In team mode the frame shows the rival's team colour; otherwise it is
					// yellow.
					if(ZpGameGlobals.m_ScriptGM && ZpGameGlobals.m_ScriptGM.IsTeamMode())
					{
						frameColor = (scriptRoomPlayerOther.m_Team == BMTeamColor.RED) ? Color.red : Color.blue;
						PlayerList[i].SetColor(frameColor);
					}
					else
					{
						frameColor = Color.yellow;
						PlayerList[i].SetColor(frameColor);
					}
				}
			}
		}

		m_fDelayTimeForBackAlertDistance = 0;
		m_iClosestDistance = 10000.0f;
		m_iClosestVehicleIndex = 0;
	}

	private void ReleaseBackAlertUI()
	{
		Destroy(gameObject);
	}

	private void RemoveBackAlertUI(int _nSlot)
	{
		// The slot is clamped to 0..3. Disabling the component matters as well as hiding it,
		// because Update skips disabled items and would otherwise reactivate the marker.
		ZpGUI_BackAlertItem UI = GetOtherFromSlot(Mathf.Clamp(_nSlot, 0, 3));
		if (UI != null)
		{
			UI.enabled = false;
			UI.gameObject.SetActive(false);
		}
	}

	private void EVENT_SET_PLAYER_PICTURE(ZpVehicleBase _vehicleInfo)
	{
		if (_vehicleInfo != null)
		{
			ZpGUI_BackAlertItem UI = GetOtherFromSlot(_vehicleInfo.m_PlayerSlot);
			if (UI != null)
			{
				_vehicleInfo.SetPlayerPhoto(ref UI.tex_picture);	
			}
		}
	}

	/// <summary>
	/// Returns the PlayerList item at the slot's position in m_ListOtherSlot, or null when the slot
	/// is the own slot or was never added.
	/// </summary>
	private ZpGUI_BackAlertItem GetOtherFromSlot(int InSlot)
	{
		int List_start = 0;
		foreach (int slot in m_ListOtherSlot)
		{
			if (slot == InSlot)
			{
				return PlayerList[List_start];
			}
			List_start++;
		}
		return null;
	}
	//----------------------------------------------------

	private void Update()
	{
		if(ZpGameGlobals.m_ScriptGM == null)
			return;
		
		ZpVehicleBase vehicleMine = ZpGameGlobals.m_ScriptGM.GetVehicleFromPlayerID(m_SelfSlot);
		if (vehicleMine == null)
		{
			return;
		}

		Vector2 vecScreenPos = ZpGameGlobals.m_ScriptCamera.WorldToScreenPoint(vehicleMine.transform.localPosition);
		//////////////////////////////////////////////////////////////////////////

		m_iClosestDistance = 10000.0f;
		m_iClosestVehicleIndex = 0;

		m_fDelayTimeForBackAlertDistance += Time.deltaTime;

		// The loop stops at whichever of the two lists is shorter.
		for (int i = 0; i < m_ListOtherSlot.Count; i++)
		{
			if (i > PlayerList.Length - 1)
			{
				break;
			}
			if (PlayerList[i].enabled == false)
				continue;

			int slot = m_ListOtherSlot[i];
			ZpVehicleBase vehicleEnemy = ZpGameGlobals.m_ScriptGM.GetVehicleFromPlayerID(slot);
			if(!vehicleEnemy)
				continue;

			#region BackAlert position calculation

			Vector3 vecScreenPosEnemy = ZpGameGlobals.m_ScriptCamera.WorldToScreenPoint(vehicleEnemy.transform.localPosition);
			float screenW_half = Screen.width / 2;
			m_fNewScreenW_half = screenW_half * 0.6f / m_fRatio;
			// The marker sits at 0.7 times the rival's offset from the screen centre, mirrored
			// when the rival is behind the camera (z < 0). It is clamped so the picture stays
			// within the scaled half-width. For example, with width 1280 and ratio 1 the bound is
			// 384; x 1200 gives 392, and since 392 + 50 > 384 it becomes 334.
			float fPosition = (vecScreenPosEnemy.x - screenW_half) * 0.7f;
			if (vecScreenPosEnemy.z < 0.0f)
				fPosition = -fPosition;
			if(fPosition + (-m_fPictureSize) < (-m_fNewScreenW_half))
			{
				fPosition = -m_fNewScreenW_half + m_fPictureSize;
			}
			else if(fPosition + m_fPictureSize > m_fNewScreenW_half)
			{
				fPosition = m_fNewScreenW_half - m_fPictureSize;
			}

			Vector3 vOldPosition = PlayerList[i].transform.localPosition;
			vOldPosition.x = fPosition;
			// Depth comes from rank: with 3 items, rank 1 gives z = -20 and rank 3 gives 0.
			vOldPosition.z = (PlayerList.Length - vehicleEnemy.m_RankCurrent) * -10.0f;	
			PlayerList[i].transform.localPosition = vOldPosition;

			int fDistance = 0;
			if (m_bOnBackAlertExceptionTrack)
			{
				fDistance = (int)ZpGameGlobals.m_ScriptGM.GetDistanceAtExceptionTrack(false, vehicleMine, vehicleEnemy);
				// The exception-track distance is negated before use.
				fDistance = -fDistance;
			}
			else
			{
				fDistance = (int)(vehicleMine.m_CurrentDistance - vehicleEnemy.m_CurrentDistance);
			}

			// Each rival has its own refresh timer in backalert_list, reset on its own refresh.
			backalert_list[i].delay_time += Time.deltaTime;

			// Each rival's label refreshes at most once per two fixed timesteps. It picks one of
			// three colour tags for distances up to 15, up to 30, and beyond.
			if(backalert_list[i].delay_time >= Time.fixedDeltaTime * 2)
			{
				if (fDistance <= 15)
				{
					PlayerList[i].DistanceLable.text = string.Format("[ff3232]{0}m", fDistance);
				}
				else if (fDistance <= 30)
				{
					PlayerList[i].DistanceLable.text = string.Format("[3232ff]{0}m", fDistance);
				}
				else
				{
					PlayerList[i].DistanceLable.text = string.Format("[32ff32]{0}m", fDistance);
				}
				backalert_list[i].delay_time = 0;
			}

			// The marker shows only for distances above 0.5 and below the configured
			// BackAlertEnableDistance. Since fDistance is an int, that means at least 1.
			if (fDistance < ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue("BackAlertEnableDistance") && fDistance > 0.5f)
			{
				PlayerList[i].gameObject.SetActive(true);
			}
			else
			{
				PlayerList[i].gameObject.SetActive(false);
			}

			#endregion
		}
	}
}

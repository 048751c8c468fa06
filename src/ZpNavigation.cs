/*
 * Drives the race navigation strip, where markers for other racers and a ghost slide left or right
 * of the local marker by road distance. Show(true) runs Initilize, which pairs each other player
 * slot with a marker, enables and colours those markers, and then restarts
 * CoroutineUpdateNavigation. Each frame that coroutine turns distances into ratios of ±150 units,
 * stacks out-of-range racers past the ends, and places the goal marker. The handlers registered in
 * Start find markers through GetOtherFromSlot, which relies on list index i of m_ListOtherSlot
 * matching array index i of m_ArrayOtherObject. RemoveAI keeps that pairing by removing the entry
 * from both.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZpNavigation : MonoBehaviour
{
	//-------------------- Public 변수 --------------------
	public ZpGUIMovePanel					m_MoveRoot;
	public ZpNavigationItem_Self			m_SelfObject;
	public ZpNavigationItem_Other[]			m_ArrayOtherObject;
	public ZpNavigationItem_Other			m_GhostObject;
	
	public Transform						m_TransformGoal;
	public UISprite							m_SpriteGoal;

	//------------------- Private 변수 -------------------
	private float							m_UpdateAccumTime;
	/// <summary>
	/// With an interval of 0 the accumulator check never skips a frame.
	/// </summary>
	private const float						m_ConstUpdateInterval	= 0.0f;
	/// <summary>
	/// Road distance shown on each side of the local marker. Racers farther away can be stacked at
	/// the ends, and the goal sprite is hidden beyond it.
	/// </summary>
	private const float						m_ConstNaviRangeHalf		= 150.0f;

	/// <summary>
	/// When true, rank and distance come from the exception-track calculations instead of road
	/// distance, and marker z follows x.
	/// </summary>
	private bool							m_bOnNavigationExceptionTrack;
	private int								m_iCurrentTrackID;
	
	void Awake()
	{
		Vector2 AScale				= Vector2.one;
			
		float AScreenRatio 			= ZpNGUIUtility.GetScreenToNGUIScreen_MULTI((int)ZpConst.SCREEN_HEIGHT);
		AScale.x					*= (Screen.width / ZpConst.SCREEN_WIDTH) * AScreenRatio;
		AScale.y					*= (Screen.height / ZpConst.SCREEN_HEIGHT) * AScreenRatio;

		
		// The out position is one screen height below, scaled by the vertical factor, so Hide
		// slides the panel off the bottom.
		m_MoveRoot.GetSetOutPosition = new Vector2(0, -Screen.height) * AScale.y;
		m_MoveRoot.GetSetInPosition	= new Vector2(0, 0);

		if(ZpGameGlobals.m_ScriptGM)
		{
			m_iCurrentTrackID = ZpGameGlobals.m_ScriptGM.GetCurrentTrackID();
		}
	}

	void Start()
	{
		ZpEventListener.AddListener("EVENT_DEMAGED_FROM_RACEITEM", this);
		ZpEventListener.AddListener("EVENT_SET_PLAYER_PICTURE", this);
		
		ZpEventListener.AddListener("EVENT_UI_DEFENCE_SUCCESS", this);
		ZpEventListener.AddListener("RemoveAI", this);
	}
	
	void OnDestroy()
	{
		ZpEventListener.RemoveListener(this);
	}
	
	void SetColor_Self(Color color)
	{
		m_SelfObject.SetColor(color);
	}
	
	private int m_iMyRank = 1;
	public void SetRank_Self(int rank)
	{
		// Rank is recomputed from marker x positions: 1 plus the number of other markers to the
		// right. For example, two of three others further right gives rank 3. The loop runs
		// m_ListOtherSlot.Count times over m_ArrayOtherObject.
		if(m_bOnNavigationExceptionTrack)	{
			Vector3 AMyPos = m_SelfObject.transform.localPosition;
			m_iMyRank = 1;
			for(int i = 0; i < m_ListOtherSlot.Count; i ++)	{
				if(m_ArrayOtherObject[i].transform.localPosition.x > AMyPos.x) {
					m_iMyRank ++;
				}
			}
			m_SelfObject.SetRank(m_iMyRank);
		}
		else	{
			m_SelfObject.SetRank(rank);
		}
	}
	
	void SetPos_Other(int index, Vector3 pos)
	{
		// Only the upper bound is checked.
		if(index >= m_ArrayOtherObject.Length)
			return;
		
		m_ArrayOtherObject[index].SetPos(pos);
	}
	
	void SetColor_Other(int index, Color color)
	{
		if(index >= m_ArrayOtherObject.Length)
			return;
		
		m_ArrayOtherObject[index].SetColor(color);
	}
	
	int m_SelfSlot				= -1;
	List<int> m_ListOtherSlot	= new List<int>();
	private Color BlueTeamColor = new Color(0, 150, 255);
	
	public static Color UTIL_GetPaintColorByItemID(int bodyID, int paintID)
	{
		//--- 페인트 정보가 존재하지 않는 경우인 듯....
		if(paintID == 0) {
			// A paint ID of 0 is replaced with the body's default paint from the item database.
			paintID = (int)ZpItemDB.Instance.GetItemDB(bodyID, DEFAULTVEHICLE.i_DefaultPaint.ToString());
		}
		
		Color AColor = ZpFactory.GetColor(paintID);
		return AColor;
	}
	
	void RemoveAI(int InPlayerSlot)
	{
		ZpNavigationItem_Other ANaviItem		= GetOtherFromSlot(InPlayerSlot);
		if (ANaviItem)
		{
			ANaviItem.SetRemoveAI();
			// Builds an array one shorter and copies every marker except the removed one, in
			// order. This keeps index i aligned with m_ListOtherSlot after the slot is removed
			// below. The removed marker animates and then destroys itself.
			ZpNavigationItem_Other[] ANewArray	= m_ArrayOtherObject;
			m_ArrayOtherObject	= new ZpNavigationItem_Other[ANewArray.Length - 1];

			int i				= 0;
			foreach (ZpNavigationItem_Other IObject in ANewArray)
			{
				if (IObject.Equals(ANaviItem))
					continue;

				m_ArrayOtherObject[i++]	= IObject;
			}

			m_ListOtherSlot.Remove(InPlayerSlot);
		}
	}
	
	void EVENT_UI_DEFENCE_SUCCESS(int InPlayerSlot)
	{
		ZpNavigationItem_Other ANaviItem		= GetOtherFromSlot(InPlayerSlot);
		if (ANaviItem)
		{
			ANaviItem.SetDefneceSuccess();
		}
	}

	void EVENT_DEMAGED_FROM_RACEITEM(int InPlayerSlot)
	{
		ZpNavigationItem_Other ANaviItem		= GetOtherFromSlot(InPlayerSlot);
		if (ANaviItem)
		{
			ANaviItem.SetDemaged();
		}
	}

	void EVENT_SET_PLAYER_PICTURE(ZpVehicleBase _vehicleInfo)
	{
		if(_vehicleInfo != null)
		{
			UITexture ANaviImage = null;
			if(_vehicleInfo.m_PlayerType == BMPlayerType.LOCAL) {
				ANaviImage = m_SelfObject.Picture;
			}
			else
			{
				ZpNavigationItem_Other ANaviItem = GetOtherFromSlot(_vehicleInfo.m_PlayerSlot);
				if(ANaviItem != null) {
					ANaviImage = ANaviItem.Picture;
				}
			}
			
			if(ANaviImage != null) {
				// The chosen marker texture goes by ref to the vehicle, which sets the photo on
				// it.
				_vehicleInfo.SetPlayerPhoto(ref ANaviImage);
			}
		}
	}	

	void Initilize()
	{
		int ACountPlayers							= ZpGameGlobals.m_ScriptGM.CountVehicles();
		m_SelfSlot									= ZpGameGlobals.m_ScriptVL.m_PlayerSlot;
		// Other slots are 0 to count-1 except the player's own slot, in ascending order. For
		// example, 4 vehicles with self at slot 2 gives [0,1,3], paired with markers 0, 1 and 2.
		m_ListOtherSlot.Clear();

		for (int i = 0; i < ACountPlayers; ++i)
		{
			if (i == m_SelfSlot)
				continue;
			m_ListOtherSlot.Add(i);
		}
		
		// Every marker sprite is disabled first and then re-enabled only for markers paired with a
		// slot, so spare markers stay hidden.
		foreach (ZpNavigationItem_Other IItem in m_ArrayOtherObject)
		{
			UISprite[] ASprites			= IItem.gameObject.GetComponentsInChildren<UISprite>();
			foreach (UISprite ISprite in ASprites)
				ISprite.enabled			= false;
		}
		
		foreach (int IPlayer in m_ListOtherSlot)
		{
			ZpNavigationItem_Other AItem	= GetOtherFromSlot(IPlayer);
			if (AItem != null)
			{
				UISprite[] ASprites			= AItem.gameObject.GetComponentsInChildren<UISprite>();
				foreach (UISprite ISprite in ASprites)
					ISprite.enabled			= true;
			}
		}

		if (ZpGlobals.PlayerM != null)
		{
			ZpRoomPlayer AInfo	= ZpGlobals.PlayerM.GetRoomPlayerFromSlot(m_SelfSlot);
			if (AInfo)
			{
				int ABodyID					= AInfo.m_ArrayVehicleParts[0];
				int APaintID				= AInfo.m_ArrayVehicleParts[3];
				
				Color AColor				= UTIL_GetPaintColorByItemID(ABodyID, APaintID);
                
                // Team mode uses red or the blue team colour. Otherwise self is yellow (255,200,0)
                // and others are white.
                if (ZpGameGlobals.m_ScriptGM && ZpGameGlobals.m_ScriptGM.IsTeamMode()) {
                    Color TeamColor	= (AInfo.m_Team == BMTeamColor.RED) ? (Color.red) : (BlueTeamColor);
										SetColor_Self(TeamColor);
                } else {
                    Color AMyColor = new Color(255.0f/255.0f, 200.0f/255.0f, 0.0f/255.0f, 1.0f);
                    SetColor_Self(AMyColor);						
                }
			}

			Vector3 APos				= m_SelfObject.transform.localPosition;
			// For example, 5 other markers put self at z -60, more negative than the z of
			// -(count-rank) the update loop gives the others.
			APos.z						= -10.0f * (m_ArrayOtherObject.Length + 1);
			m_SelfObject.transform.localPosition	= APos;

		}

		if (ZpGlobals.PlayerM != null)
		{
			for (int i = 0; i < m_ArrayOtherObject.Length; ++i)
			{
				ZpNavigationItem_Other APlayer		= m_ArrayOtherObject[i];
				// With ACountPlayers vehicles there are ACountPlayers-1 other racers, so markers
				// at that index or beyond are deactivated.
				if (ACountPlayers - 1 <= i)
				{
					APlayer.gameObject.SetActive(false);
				}
				else
				{
					if (i >= m_ListOtherSlot.Count)
						continue;

					int IPlayer						= m_ListOtherSlot[i];
					ZpRoomPlayer AInfo				= ZpGlobals.PlayerM.GetRoomPlayerFromSlot(IPlayer);
					if (AInfo)
					{
						int ABodyID					= AInfo.m_ArrayVehicleParts[0];
						int APaintID				= AInfo.m_ArrayVehicleParts[3];
						
						Color AColor				= UTIL_GetPaintColorByItemID(ABodyID, APaintID);
                        
                        if (ZpGameGlobals.m_ScriptGM && ZpGameGlobals.m_ScriptGM.IsTeamMode()) {
                            Color TeamColor			= (AInfo.m_Team == BMTeamColor.RED) ? (Color.red) : (BlueTeamColor);
											SetColor_Other(i, TeamColor );	// AColor 임시로 블루팀을 구분하기 위하여 칼라값을 셋팅
											APlayer.Frame.color	= TeamColor;
                        } else {
                            Color AOtherColor = Color.white;
                            SetColor_Other(i, AOtherColor);                        
                        }
					}
				}
			}
		}
		
		//Ghost On/Off
		if (ZpGameGlobals.m_ScriptGM.hasGhostPlayer())
		{
			m_GhostObject.gameObject.SetActive(true);
		}
		else
		{
			m_GhostObject.gameObject.SetActive(false);
		}
	}

	ZpNavigationItem_Other GetOtherFromSlot(int InSlot)
	{
		int i						= 0;
		foreach (int ISlot in m_ListOtherSlot)
		{
			if (ISlot == InSlot)
			{
				return m_ArrayOtherObject[i];
			}
			++i;
		}

		return null;
	}
	
	List<ZpVehicleBase> m_ListRangeAhead	= new List<ZpVehicleBase>();
	List<ZpVehicleBase> m_ListRangeBehind	= new List<ZpVehicleBase>();
	IEnumerator CoroutineUpdateNavigation()
	{
		while (true)
		{
			m_UpdateAccumTime					+= Time.deltaTime;
			// Time builds up between passes and is reset to 0 at the end of each full pass.
			if (m_UpdateAccumTime < m_ConstUpdateInterval)
			{
				yield return new WaitForEndOfFrame();
				continue;
			}
			
			if (ZpGameGlobals.m_ScriptGM == null)
			{
				yield return new WaitForEndOfFrame();
				continue;
			}
			
			if (!ZpGameGlobals.m_ScriptGM.IsOnGame())
			{
				yield return new WaitForEndOfFrame();
				continue;
			}
			
			ZpVehicleBase AMyVehicle			= ZpGameGlobals.m_ScriptGM.GetVehicleFromPlayerID(m_SelfSlot);
			if (AMyVehicle)
			{
				m_ListRangeAhead.Clear();
				m_ListRangeBehind.Clear();

				int ACountPlayer				= ZpGameGlobals.m_ScriptGM.CountVehicles();
				float ACurrentDistance			= AMyVehicle.m_CurrentDistance;
				// Here i is both the index into m_ListOtherSlot and the marker index.
				for (int i = 0; i < m_ListOtherSlot.Count; ++i)
				{
					int ASlotID					= m_ListOtherSlot[i];
					ZpVehicleBase AOtherVehicle	= ZpGameGlobals.m_ScriptGM.GetVehicleFromPlayerID(ASlotID);
					if (!AOtherVehicle)
						continue;

					float fLocalToOtherDist		= 0f;

					if (m_bOnNavigationExceptionTrack)
					{
						fLocalToOtherDist		= ZpGameGlobals.m_ScriptGM.GetDistanceAtExceptionTrack(false, AMyVehicle, AOtherVehicle);
					}
					else
					{
						fLocalToOtherDist		= ZpGameGlobals.m_ScriptGM.GetDistanceByRoadDistance(false, AMyVehicle, AOtherVehicle);
					}

			        // Racers are moved to the end stacks only when the PlayerPrefs control type is
			        // 1, which is also the default when unset. Otherwise distances are clamped
			        // onto the strip.
			        if (Mathf.Abs(fLocalToOtherDist) > m_ConstNaviRangeHalf && PlayerPrefs.GetInt("_INGAME_UI_CONTROL_TYPE_", 1) == 1)
			        {
			        	if ( fLocalToOtherDist < 0f )
			        	{
				            m_ListRangeBehind.Add(AOtherVehicle);
						}
						else
						{
				            m_ListRangeAhead.Add(AOtherVehicle);
						}
			        }
			        else
			        {
						// The distance is clamped to [-150,150] and turned into a ratio in [-1,1].
						// For example, -60 gives -0.4, which SetDistance aims at x -90.
						fLocalToOtherDist			= Mathf.Max(-150, Mathf.Min(fLocalToOtherDist, m_ConstNaviRangeHalf));
						float ARatio				= fLocalToOtherDist / m_ConstNaviRangeHalf;
						if (i >= m_ArrayOtherObject.Length)
							continue;
						ZpNavigationItem_Other otherNavi	= m_ArrayOtherObject[i];
						if (i < m_ArrayOtherObject.Length)
						{
							otherNavi.SetDistance(ARatio);
						}
						// Depth is count minus rank. For example, 6 vehicles with a racer at rank
						// 1 gives z -5 and ColorBox depth 7, so leaders get the highest depth.
						int nDepth				= (ACountPlayer - AOtherVehicle.m_RankCurrent);
						Vector3 vPos			= otherNavi.transform.localPosition;
						if(m_bOnNavigationExceptionTrack)	{
							vPos.z				= -0.1f*vPos.x;
						}
						else	{
							vPos.z				= -1.0f*nDepth;
						}
						otherNavi.transform.localPosition = vPos;
						
						otherNavi.ColorBox.depth	= 2+nDepth;
					}
				}

			    if (ZpGameGlobals.m_ScriptGM.hasGhostPlayer())
			    {
			        ZpVehicleBase ghostVehicle	= ZpGameGlobals.m_ScriptGM.GetGhostVehicle();
			        // The ghost moves only while inside the range, and otherwise keeps its last
			        // position.
			        float ADistance				= ghostVehicle.m_CurrentDistance - ACurrentDistance;
					if (Mathf.Abs(ADistance) < m_ConstNaviRangeHalf)
					{
						ADistance				= Mathf.Max(-150, Mathf.Min(ADistance, m_ConstNaviRangeHalf));
						float ARatio			= ADistance / m_ConstNaviRangeHalf;
						m_GhostObject.SetDistance(ARatio);
					}
			    }

				// Deal with the vehicles either in front of or behind out of navigation range
				foreach (ZpVehicleBase AVehicle in m_ListRangeAhead)
				{
					ZpNavigationItem_Other AOtherNavi	= GetOtherFromSlot(AVehicle.m_PlayerSlot);
					if (AOtherNavi != null)
					{
						// Racers out of range ahead get ratios above 1. For example, two ahead at
						// ranks 1 and 2 give 1.25 and 1.125, so the leader sits furthest right
						// (target x about 281 and 253).
						float ADistance			= 1.0f + (m_ListRangeAhead.Count - AVehicle.m_RankCurrent + 1) * 0.125f;
						AOtherNavi.SetDistance(ADistance);

						int nDepth				= (ACountPlayer - AVehicle.m_RankCurrent);
						Vector3 vPos			= AOtherNavi.transform.localPosition;
						vPos.z					= -1.0f*nDepth;
						AOtherNavi.transform.localPosition = vPos;
						
						AOtherNavi.ColorBox.depth = 2+nDepth;
					}
				}

				foreach (ZpVehicleBase AVehicle in m_ListRangeBehind)
				{
					ZpNavigationItem_Other AOtherNavi	= GetOtherFromSlot(AVehicle.m_PlayerSlot);
					if (AOtherNavi != null)
					{
						// Racers behind get negative ratios. For example, with 6 vehicles and two
						// behind at ranks 5 and 6, rank 6 gives -(1+(2-0+1)*0.125) = -1.375 and
						// rank 5 gives -1.25, so last place sits furthest left.
						float ADistance			= 1.0f + (m_ListRangeBehind.Count - (ACountPlayer - AVehicle.m_RankCurrent) + 1) * 0.125f;
						AOtherNavi.SetDistance(-ADistance);

						int nDepth				= (ACountPlayer - AVehicle.m_RankCurrent);
						Vector3 vPos			= AOtherNavi.transform.localPosition;
						vPos.z					= -1.0f*nDepth;
						AOtherNavi.transform.localPosition = vPos;
						
						AOtherNavi.ColorBox.depth = 2+nDepth;
					}
				}
				
				// Handling Goal Point
				if (AMyVehicle.m_DistanceToGoal < float.MaxValue)
				{
					float ARemainDistance		= AMyVehicle.m_DistanceToGoal;
					m_SpriteGoal.alpha			= ((ARemainDistance > m_ConstNaviRangeHalf) ? 0.0f : 1.0f);
					// The goal is visible only within 150 units and is placed at
					// remaining/150×225. For example, 75 remaining gives x 112.5.
					float ARemainPos			= ARemainDistance / m_ConstNaviRangeHalf * 225.0f;
					m_TransformGoal.localPosition = new Vector3(ARemainPos, 15.0f, -100.0f);
				}
				
			}

			m_UpdateAccumTime					= 0;
			yield return new WaitForEndOfFrame();
		}
	}
	
	public void Show(bool _bShow)
	{
		if (_bShow)
		{
			Initilize();
			m_MoveRoot.Show();

			// Stopping before starting keeps a single update loop across repeated Show(true)
			// calls.
			StopCoroutine("CoroutineUpdateNavigation");
			StartCoroutine("CoroutineUpdateNavigation");
		}
		else
		{
			m_MoveRoot.Hide();

			StopCoroutine("CoroutineUpdateNavigation");
		}
	}
}

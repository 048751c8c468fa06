/*
 * Builds and serves waypoint chains for the track's roads. CreateWayPointList makes seven waypoint
 * lists per road ID, one per SET, from child marker objects matched to road planes by name. Start
 * links each list into an m_Next/m_Prev chain and groups consecutive points per plane into
 * WPInfoPerPPlane entries, marking road 0 planes where another road's points begin as shortcuts.
 * At run time GetForwardPosition asks GetWayPointPerSegAndCalculateGoShortcut which plane info a
 * vehicle follows, rolling a shortcut choice once per vehicle and keeping it per vehicle. It then
 * walks the chain to a point a given distance ahead.
 */
using UnityEngine;
using System.Collections.Generic;


public class ZpWayPointManager : MonoBehaviour
{

	public bool m_RandomWayPointSelection = true;
	
	/// <summary>
	/// Keyed by road ID; each value holds S_MAX lists, indexed by (int)SET, of waypoints in chain
	/// order.
	/// </summary>
	public System.Collections.Generic.Dictionary<int, List<List<WayPoint>>> m_dicWayPointList = new System.Collections.Generic.Dictionary<int, List<List<WayPoint>>>();
	
	/// <summary>
	/// Same keys and SET index; each dictionary maps a road plane to the info for the run of
	/// waypoints on it, filled in Start.
	/// </summary>
	public System.Collections.Generic.Dictionary<int, List<System.Collections.Generic.Dictionary<ZpRoadPlane, WPInfoPerPPlane>>> m_dicSegWayPointList = new System.Collections.Generic.Dictionary<int, List<System.Collections.Generic.Dictionary<ZpRoadPlane, WPInfoPerPPlane>>>();
	
	/// <summary>
	/// Per vehicle: First is the shortcut road's plane info to follow, and Second is the main
	/// road's info for the plane after the current one. EndEnterInShortcutRoad sets the entry to
	/// null.
	/// </summary>
	System.Collections.Generic.Dictionary<ZpVehicleBase, Pair<WPInfoPerPPlane, WPInfoPerPPlane> > m_dicTargetShortcutWPInfo = new System.Collections.Generic.Dictionary<ZpVehicleBase, Pair<WPInfoPerPPlane, WPInfoPerPPlane> >();
	
	public ZpTrackObjectPool m_PrefabTPool ;
	public ZpTrackObjectPool m_TrackObjPool ;
	public bool m_ShowPathGeometryOnPlay = false;
	public Material m_Material ;
	
	
	public Color[] m_ArrayGizmoColor = new Color[7]; 
	
	[System.Serializable]
	public class WayPoint
	{
		/// <summary>
		/// Once set, GetPosition returns the position cached before the primitive was destroyed.
		/// </summary>
		public bool isDeletedGameObject;
		public WayPoint(Vector3 InPoint, ZpRoadPlane InCurrent, ZpRoadPlane InNext, GameObject InPrimitive, SET InSet, bool InIsRoadStartWP)
		{
			isDeletedGameObject = false;
			// m_WayPoint is a step point taken from the road planes, not the marker position.
			// Chain walks use GetPosition, while the shortcut distance in GetForwardPosition uses
			// m_WayPoint.
			m_WayPoint = InPoint;
			m_CurrentSeg = InCurrent;
			m_NextSeg = InNext;
			m_Primitive = InPrimitive;
			m_Set = InSet;
			m_IsRoadStartWP = InIsRoadStartWP;
			
		}
	
		public GameObject GetPrimitive() {return m_Primitive;}
		public void SetPrimitiveActive(bool active)
		{	
			if(m_Primitive != null)
				m_Primitive.active = active;	
		}
		
		public void DeleteLinkedGameObject(){
			isDeletedGameObject = true;
			// The position is copied before DestroyImmediate, because the transform cannot be read
			// after destruction.
			new_position.x = this.m_Primitive.transform.position.x;
			new_position.y = this.m_Primitive.transform.position.y;
			new_position.z = this.m_Primitive.transform.position.z;
			 
			MonoBehaviour.DestroyImmediate(this.m_Primitive);
			m_Primitive = null;
	
		}
		
		public Vector3 new_position = new Vector3();
		
		public Vector3 GetPosition() {
			if(isDeletedGameObject){
				return new_position;
			}
			
			// Needs m_Primitive to be non-null unless DeleteLinkedGameObject was called.
			return m_Primitive.transform.position;	
		}
		
		public Vector3 m_WayPoint;
		
		/// <summary>
		/// True for the first point of each per-plane group built in CreateWayPointList; the later
		/// points of the group are false.
		/// </summary>
		public bool m_IsRoadStartWP;
		
		public SET m_Set ;
		
		public float m_Distance;
		public float m_DistanceSum ;
		
		/// <summary>
		/// Both links are set in Start and may stay null at the ends of an open road.
		/// </summary>
		public WayPoint m_Next ;
		public WayPoint m_Prev ;

		public ZpRoadPlane m_CurrentSeg ;
		public ZpRoadPlane m_NextSeg ;

		public GameObject m_Primitive ;
	}
	
	public class WPInfoPerPPlane
	{
		/// <summary>
		/// m_First is the first point on the plane, m_Number counts the consecutive points sharing
		/// that plane, and m_NextSeg is the plane the run leads into.
		/// </summary>
		public WPInfoPerPPlane(WayPoint InFirst, ZpRoadPlane InNextSeg, int InNumber)
		{ m_First = InFirst; m_Number = InNumber; m_NextSeg = InNextSeg; }
		
		public bool IsExistShortcutSeg()
		{
			// A shortcut plane is set only in Start, and only for road 0 planes where another
			// road's points begin.
			return (m_ShortcutSeg != null) ? true : false;	
		}
		
		public int m_Number ;
		
		public ZpRoadPlane m_NextSeg;
		public ZpRoadPlane m_ShortcutSeg;
		
		public WayPoint m_First;
	}
	
	public enum SET
	{
		S_0 = 0,
		S_1,
		S_2,
		S_3,
		S_4,
		S_5,
		S_6,
		/// <summary>
		/// S_MAX is the number of sets (7) and sizes every per-road list.
		/// </summary>
		S_MAX,
	};
	
	public enum GIZMO_DRAW
	{
		ALL = 0 ,
		CURRENT,
		NONE,
	};

	private GIZMO_DRAW m_ModeDraw = GIZMO_DRAW.NONE ;
	
	[HideInInspector]
	public SET m_CurrentSetFromTool;
	
	
	void Awake()
	{
		// Registered in Awake so other scripts can reach it before any Start runs.
		ZpGameGlobals.m_ScriptWPM = this;
		
		if(m_PrefabTPool)
		{
			// Works with its own instance of the pool prefab, not the prefab itself.
			m_TrackObjPool = Instantiate(m_PrefabTPool) as ZpTrackObjectPool; 
			
		}
	}

	void Start()
	{
		// The lists are built first because the loop below strips the marker children; their
		// transforms still supply positions afterwards.
		CreateWayPointList();
		
		if(!m_ShowPathGeometryOnPlay)
		{
			Transform[] targetArray = GetComponentsInChildren< Transform >() ;
			
			foreach(Transform child in targetArray)
			{
				if(child != this.transform)
				{
					// Each child is passed to SetActiveSelf with false and loses its collider,
					// renderer and mesh filter, but the objects themselves remain.
					ZpUtility.SetActiveSelf(child.gameObject, false) ;
					DestroyComponentOnPlay(child.gameObject) ;
				}
			}
		}
		
		
		// First pass: link each point's neighbours and compute its m_Distance.
		foreach(int key in m_dicWayPointList.Keys)
		{
			for(int i = 0 ; i < (int)SET.S_MAX ; ++i)
			{
				List< WayPoint > InWayPointList = GetWayPointList(key, (SET)i) ;
				
				
				for(int index = 0 ; index < InWayPointList.Count ; ++index)
				{
					WayPoint InPoint = InWayPointList[index] ;
					
					Vector3 InPosition = InPoint.GetPosition();
					
					
					float InDistanceCurSeg = InPoint.m_CurrentSeg.GetDistance(InPosition, 0) ;
					float InDistanceNextSeg = (InPoint.m_NextSeg != null) ? InPoint.m_NextSeg.GetDistance(InPosition, 0) : 0 ;
					
					float InTotalDistance = InDistanceCurSeg + InDistanceNextSeg ;
				
				   // Last point: on road 0 it wraps to the first point only if the road is closed.
				   // On other roads it links to the first point in any road's list whose current
				   // plane is this point's next plane.
				   if((index + 1) == InWayPointList.Count)
					{
						if(key == 0 )
						{
							if(InPoint.m_CurrentSeg.m_Parent.m_ClosedRoad)
							{
								InPoint.m_Next = InWayPointList[0] ;	
							}
						}
						else
						{
							foreach(int key2 in m_dicWayPointList.Keys)
							{
								InPoint.m_Next = GetWayPointInPlane(key2, (SET)i, InPoint.m_NextSeg); 	
								if(InPoint.m_Next != null) break ;
							}
						}
					}
					else
					{
						InPoint.m_Next = InWayPointList[index + 1] ;
					}
					
					// First point: the same rule in reverse, using the plane before this point's
					// current plane on non-zero roads.
					if(index == 0)
					{
						if(key == 0 )
						{
							if(InPoint.m_CurrentSeg.m_Parent.m_ClosedRoad)
								InPoint.m_Prev = InWayPointList[InWayPointList.Count - 1];
						} 
						else
						{
							foreach(int key2 in m_dicWayPointList.Keys)
							{
								InPoint.m_Prev = GetWayPointInPlane(key2, (SET)i, InPoint.m_CurrentSeg.m_PrevRoad); 	
								if(InPoint.m_Prev != null) break ;
							}
						}
					}
					else
					{
						InPoint.m_Prev = InWayPointList[index - 1];
					}
					
					// Share of the plane length from the distance ratio; for example, distances 3
					// and 1 on a plane of length 20 give 20 * 3 / 4 = 15.
					InPoint.m_Distance = InPoint.m_CurrentSeg.m_SegLength * (InDistanceCurSeg / InTotalDistance) ;
				}
			}
		}
		
		
		// Second pass: group consecutive points by m_CurrentSeg into one WPInfoPerPPlane per
		// plane.
		foreach(int key in m_dicWayPointList.Keys)
		{
			for(int i = 0 ; i < (int)SET.S_MAX ; ++i)
			{
				List< WayPoint > InWayPointList = GetWayPointList(key, (SET)i) ;
				
				if(InWayPointList == null || InWayPointList.Count < 1) continue ;
				
				Dictionary< ZpRoadPlane, WPInfoPerPPlane > InDic = GetWayPointDirctionaryPerSeg(key, (SET)i) ;
				
				int Num = 0 ;
				WayPoint InCachePoint = null ;
				ZpRoadPlane InCacheKey = null;
				
				WPInfoPerPPlane InInfo = null ;
				for(int index = 0 ; index < InWayPointList.Count ; ++index)
				{
					
					WayPoint InPoint = InWayPointList[index] ;
					
					// A plane change closes the previous run: its info gets the run's first point,
					// its count and this new plane as the next plane.
					if(InCacheKey != InPoint.m_CurrentSeg)
					{
						if(InCachePoint != null && InCacheKey != null)
						{
						
							InInfo = new WPInfoPerPPlane(InCachePoint, InPoint.m_CurrentSeg, Num);
							// Only road 0 gets shortcut marks. If another road has a point whose
							// current plane is this run's plane, that point's next plane becomes
							// m_ShortcutSeg.
							if(key == 0)
							{
								foreach(int key2 in m_dicWayPointList.Keys)
								{
									if(key == key2)
									{
										continue;
									}
									
									WayPoint InTarget = GetWayPointInPlane(key2, (SET)i, InCachePoint.m_CurrentSeg); 
									
									if(InTarget != null)
									{
										InInfo.m_ShortcutSeg = InTarget.m_NextSeg;
										break ;
									}
								}
							}
							
							// Dictionary.Add throws if the same plane forms two separate runs in
							// one list.
							InDic.Add(InCacheKey, InInfo);						
						}
						
						InCachePoint = InPoint;
						InCacheKey = InPoint.m_CurrentSeg ;
						// Example: planes A, A, B, B, B give A → (first A point, next B, 2) here,
						// and B is closed after the loop with count 3.
						Num = 0 ;
					}
					
					Num++;
				}	
				
				// The last run has no following point. Road 0 wraps its next plane to the first
				// point's plane; other roads use the last point's m_NextSeg.
				InInfo = new WPInfoPerPPlane(InCachePoint, (key == 0) ? InWayPointList[0].m_CurrentSeg : InWayPointList[InWayPointList.Count - 1].m_NextSeg, Num);
				
				if(key == 0)
				{
					foreach(int key2 in m_dicWayPointList.Keys)
					{
						if(key == key2)
						{
							continue;
						}
						
						WayPoint InTarget = GetWayPointInPlane(key2, (SET)i, InCachePoint.m_CurrentSeg); 
						
						if(InTarget != null)
						{
							InInfo.m_ShortcutSeg = InTarget.m_NextSeg;
							break ;
						}
					}
				}
				
				InDic.Add(InCacheKey, InInfo);	
			
			}
	
		}
	}
	
	void DestroyComponentOnPlay(GameObject InTarget)
	{                                                              
		Collider InCollider = InTarget.GetComponent< Collider >() ;
		if(InCollider)
		{                               
			// Destroy is deferred to the end of the frame; only these three component types are
			// removed.
			Destroy(InCollider) ;        
		}                                      
		
		Renderer InRenderer = InTarget.GetComponent< Renderer >() ;
		if(InRenderer)
		{
			Destroy(InRenderer) ;
		}
		
		MeshFilter InMeshFilter = InTarget.GetComponent< MeshFilter >() ;
		if(InMeshFilter)
		{
			Destroy(InMeshFilter) ;
		}
	}
	
	public void CreateWayPointList(bool _bForceSet = false)
	{
		// The build runs once: a non-empty dictionary skips everything, even with _bForceSet.
		if(m_dicWayPointList.Count == 0)
		{
			List< ZpRoadInfo > Roads = null ;
			
			// Roads come from the global track manager when it is set, otherwise from a scene
			// search.
			if(ZpGameGlobals.m_ScriptTrackM != null)
				Roads = ZpGameGlobals.m_ScriptTrackM.m_Roads ;	
			else
			{
				ZpTrackSystem InTrackS = FindObjectOfType(typeof(ZpTrackSystem)) as ZpTrackSystem ;
				
				if(InTrackS != null)
				{
					Roads = InTrackS.m_Roads ;	
				}
			}
		
			if (Roads != null)
			{	
				for (int uRoadCount = 0; uRoadCount < Roads.Count; ++uRoadCount) 
			   	{
					int nRoadNum = Roads[uRoadCount].m_RoadID ;
				
					// A repeated road ID gets its entries only once.
					if(m_dicWayPointList.ContainsKey(nRoadNum) == false)
					{
						List< List< WayPoint > > Value = new List< List< WayPoint > >() ;
						for(int i = 0 ; i < (int)SET.S_MAX ; ++i)
						{
							Value.Add(new List< WayPoint >()) ;
						}
					
						m_dicWayPointList.Add(nRoadNum, Value) ;
						
						
						
						List< Dictionary< ZpRoadPlane, WPInfoPerPPlane > > Data = new List< Dictionary< ZpRoadPlane, WPInfoPerPPlane > >() ;
						for(int i = 0 ; i < (int)SET.S_MAX ; ++i)
						{
							Data.Add(new Dictionary<ZpRoadPlane, WPInfoPerPPlane>());
						}
						
						m_dicSegWayPointList.Add(nRoadNum, Data) ;
						
					}
				}
				
				// In edit mode the lists stay empty unless _bForceSet is true.
				if(Application.isPlaying || _bForceSet == true)
				{
					for (int uRoadCount = 0; uRoadCount < Roads.Count; ++uRoadCount)
					{
						ZpRoadInfo Info = Roads[uRoadCount] ;
						
						ZpRoadPlane First = Info.m_RoadPlanes[0] ;
						// Second is the plane after the road's last plane and marks the end of
						// this road's walk.
						ZpRoadPlane Second = Info.m_RoadPlanes[Info.m_RoadPlanes.Length - 1].m_NextRoad ;
						
						ZpRoadPlane loop_object = First ;
						int InID = loop_object.m_Parent.m_RoadID ;
						for(int setIndex = 0 ; setIndex < (int)SET.S_MAX ; ++setIndex)
						{
							List< WayPoint > targetList = GetWayPointList(InID, (SET)setIndex) ;
							
							// A set that already has points is skipped, so a repeat call never
							// duplicates them.
							if(targetList.Count > 0 ) continue ;
							
							// The marker parent is found by a name containing, for example,
							// "WP_Road_3_S_2", falling back to "S_2". Its children are consumed in
							// hierarchy order.
							GameObject parent_object = ZpUtility.FindGameObjectByContainedKeywordRecursive(gameObject, GetWayPointObjectName(InID, (SET)setIndex)) ;
							
							if(parent_object == null )
							{
								parent_object = ZpUtility.FindGameObjectByContainedKeywordRecursive(gameObject, GetWayPointObjectName((SET)setIndex)) ;
							}
							
							List< GameObject > process_list = null ; 
							if(parent_object != null )
							{
								process_list = new List<GameObject>() ;
								foreach(Transform child in parent_object.transform)
								{
									process_list.Add(child.gameObject);
								}
								
								for(int i = 0 ; i < process_list.Count ; i++ )
								{
									if(loop_object == null ) continue ;		
									
									
									ZpRoadPlane next_object = loop_object.m_NextRoad ;
									
									GameObject target_object = process_list[i] ;
									
									// Road 0 points sit at the start of the next plane, or at the
									// current plane's last step when there is none. Points on
									// other roads sit at the start of loop_object but belong to
									// its previous plane, so their groups are keyed by the plane
									// they leave from.
									if(InID == 0) 
										targetList.Add(new WayPoint((next_object!=null)?next_object.m_StepVector[0]:loop_object.m_StepVector[loop_object.m_StepVector.Count - 1], loop_object, next_object, target_object, (SET)setIndex, true)) ;
									else
										targetList.Add(new WayPoint(loop_object.m_StepVector[0], loop_object.m_PrevRoad, loop_object, target_object, (SET)setIndex, true)) ;
									
									for(int j = i + 1 ; j < process_list.Count ; j++)
									{
										GameObject target_node = process_list[j] ;
										
										// Grouping depends on names: following children whose name
										// contains the plane name join the group, and i skips past
										// them. The first mismatch starts the next plane.
										if(target_node.name.Contains(InID == 0 ? loop_object.name : loop_object.m_PrevRoad.name))
										{
											if(InID == 0)
												targetList.Add(new WayPoint((next_object!=null)?next_object.m_StepVector[0]:loop_object.m_StepVector[loop_object.m_StepVector.Count - 1], loop_object, next_object, target_node, (SET)setIndex, false)) ;
											else
												targetList.Add(new WayPoint(loop_object.m_StepVector[0], loop_object.m_PrevRoad, loop_object, target_node, (SET)setIndex, false)) ;
											
											i=j;
										}
										else break ;
									} 

									// Reaching the plane after the road's end stops this set's
									// walk. Non-zero roads first add one more group, leading into
									// Second, from the next child if any remain.
									if(next_object == Second)
									{
										if(InID != 0 && i < process_list.Count - 1)
										{
											target_object = process_list[++i] ;
											targetList.Add(new WayPoint(next_object.m_StepVector[0], loop_object, next_object, target_object, (SET)setIndex, true)) ;
											
											for(int j = i + 1 ; j < process_list.Count ; j++)
											{
												GameObject target_node = process_list[j] ;
										
												if(target_node.name.Contains(loop_object.name))
												{
													targetList.Add(new WayPoint(next_object.m_StepVector[0], loop_object, next_object, target_node, (SET)setIndex, false)) ;
													
													i=j;
												}
												else break ;
											}
											
											loop_object = First ;
										}
										else
										{
											loop_object = (next_object != null) ? next_object  : First ;
										}	
										break ;
									}
									
									// Advance to the next plane, wrapping to First when the chain
									// ends.
									loop_object = (next_object != null) ? next_object  : First ;
								}
							}
						}	
					}
				}	
			}
		}
		
	}
	
	public List< WayPoint > GetWayPointList(int InRoadNum, SET InSet)
	{
		List< WayPoint > InResult = null ;
		
		List< List< WayPoint > > InValue = null ;
		if(m_dicWayPointList.TryGetValue(InRoadNum, out InValue))
		{
			if((int)InSet < InValue.Count)
				InResult = InValue[(int)InSet] ;
		}
		
		// A missing road or set index triggers a build and a retry; the retry relies on the build
		// adding this road ID.
		if(InResult == null)	
		{
			CreateWayPointList() ;	
			InResult = GetWayPointList(InRoadNum, InSet) ;
		}
		
		return InResult ;
	}
	
	
	WayPoint GetWayPointInPlane(int InRoadNum, SET InSet, ZpRoadPlane InContainPlane)
	{
		// Linear search that returns the first point whose current plane matches; returns null for
		// a null plane or no match.
		if(InContainPlane != null)
		{
			List< WayPoint > InValue = GetWayPointList(InRoadNum, InSet) ;
			
			if(InValue != null)
			{
				for(int i = 0 ; i < InValue.Count ; ++i)
				{
					WayPoint InTarget = InValue[i] ;
					
					if(InTarget != null)
					{
						if(InTarget.m_CurrentSeg == InContainPlane) 
							return InTarget ;
					}
				}
			}
		}
		
		return null ;
	}
	
	public System.Collections.Generic.Dictionary<ZpRoadPlane, WPInfoPerPPlane> GetWayPointDirctionaryPerSeg(int InRoadNum, SET InSet)
	{
		System.Collections.Generic.Dictionary<ZpRoadPlane, WPInfoPerPPlane> InResult = null ;
		
		
		List< System.Collections.Generic.Dictionary<ZpRoadPlane, WPInfoPerPPlane> > InValue = null ;
		if(m_dicSegWayPointList.TryGetValue(InRoadNum, out InValue))
		{
			if((int)InSet < InValue.Count)
				InResult = InValue[(int)InSet] ;
		}
		
		if(InResult == null)	
		{
			CreateWayPointList() ;	
			InResult = GetWayPointDirctionaryPerSeg(InRoadNum, InSet) ;
		}
		
		return InResult ;
	}
	
	public void EndEnterInShortcutRoad(ZpVehicleBase InVehicle)
	{
		if(InVehicle != null)
		{
			// Clears the stored pair and both flags, so the next shortcut plane rolls again.
			if(m_dicTargetShortcutWPInfo.ContainsKey(InVehicle))
			    m_dicTargetShortcutWPInfo[InVehicle] = null ;
			
			InVehicle.m_IsEnterShortcutRoad=false;
			InVehicle.m_IsCalculatedEnterShortcutRoad = false;	
		}
	}
	
	public WPInfoPerPPlane GetWayPointPerSegAndCalculateGoShortcut(ZpVehicleBase InVehicle, int InRoadNum, SET InSet, Vector3 InCurrentPos, float InGoShortcutRatio, ZpRoadPlane InCurrentSeg)
	{	
		// Returns the plane info to follow from InCurrentSeg: the normal info, or the shortcut
		// road's info once the vehicle has chosen the shortcut.
		if(InCurrentSeg != null)
		{
			
				System.Collections.Generic.Dictionary<ZpRoadPlane, WPInfoPerPPlane> InDic = GetWayPointDirctionaryPerSeg(InRoadNum, InSet) ;
				
				WPInfoPerPPlane InResult = null ;
				if(InDic.TryGetValue(InCurrentSeg,out InResult))
				{
				
					bool InCheck = InResult.IsExistShortcutSeg() ;
					
					if(InCheck == true) 
					{
						
						// The roll happens once until EndEnterInShortcutRoad resets it. While
						// m_OnItemEffectPaint is set, the vehicle neither rolls nor takes the
						// shortcut.
						if(InVehicle.m_IsCalculatedEnterShortcutRoad == false && InVehicle.m_OnItemEffectPaint == false)
						{
							InVehicle.m_IsEnterShortcutRoad = ZpUtility.RandomPercent(InGoShortcutRatio) ;
							InVehicle.m_IsCalculatedEnterShortcutRoad = true ;
						}
					
			
						if(InVehicle.m_IsEnterShortcutRoad == true && InVehicle.m_OnItemEffectPaint == false)
						{
							Pair<WPInfoPerPPlane, WPInfoPerPPlane> InResultMain = null ;
							
							m_dicTargetShortcutWPInfo.TryGetValue(InVehicle, out InResultMain) ;
							
							// A new pair is built when none is stored or when the stored one
							// belongs to a different SET.
							if(InResultMain == null ||
							(InResultMain != null && InSet != InResultMain.First.m_First.m_Set))
							{
								System.Collections.Generic.Dictionary<ZpRoadPlane, WPInfoPerPPlane> InDic2 = GetWayPointDirctionaryPerSeg(InResult.m_ShortcutSeg.m_Parent.m_RoadID, InSet) ;
								
								WPInfoPerPPlane InResult2 = null ;
								
								// Non-zero roads key their groups by the plane they leave from, so
								// the current plane is tried first, then the shortcut plane
								// itself.
								bool InCheck2 = InDic2.TryGetValue(InCurrentSeg,out InResult2) ;
								
								if(InCheck2 == false)
								{
									InCheck2 = InDic2.TryGetValue(InResult.m_ShortcutSeg,out InResult2) ;
								}
								else
								{
									InResult2.m_ShortcutSeg = InResult.m_ShortcutSeg ;
								}
								
								if(InCheck2 == true )
								{
									InResultMain = new Pair<WPInfoPerPPlane, WPInfoPerPPlane>(InResult2, null) ;
									
									WPInfoPerPPlane InResult3 = null ;
									// Second holds the main road's info for the plane after the
									// current one.
									if(InDic.TryGetValue(InCurrentSeg.m_NextRoad,out InResult3))
									{
										InResultMain.Second = InResult3 ;
									}
									
									if(m_dicTargetShortcutWPInfo.ContainsKey(InVehicle) == false)
									{
										m_dicTargetShortcutWPInfo.Add(InVehicle, InResultMain);	
									}
									else
									{
								    	m_dicTargetShortcutWPInfo[InVehicle] = InResultMain ;
									}
									
									// The shortcut info is cached; later calls with the same SET
									// return it through the branch below.
									return InResultMain.First ;	
									
								}
							}
							else
								if(InResultMain != null && InResultMain.First != null )
							{
								return InResultMain.First ;	
							}
						}
					}
					else
						if(InVehicle.m_IsEnterShortcutRoad == true)
					{
						// On a plane without a shortcut, a vehicle still flagged as on the
						// shortcut is cleared first. A later call on road 0 then resets the whole
						// state through EndEnterInShortcutRoad.
						InVehicle.m_IsEnterShortcutRoad = false ;
					}
					else
						if(InVehicle.m_IsCalculatedEnterShortcutRoad == true && InCurrentSeg.m_Parent.m_RoadID == 0 ) 
					{
						EndEnterInShortcutRoad(InVehicle) ;
					}
					
					// Also reached on a shortcut plane when no shortcut info is taken, so the main
					// road info is returned.
					return InResult ;
				}
		}
		
		
		// Returns null when InCurrentSeg is null or has no info for this road and set.
		return null ;
	}
	
	
	
	public bool GetForwardPosition(ZpVehicleBase InVehicle, float InGoShortcutRatio, float InForward, ZpRoadPlane InCurrentSeg, SET InSet, Vector3 InCurrentPos, out Vector3 OutPosition, out Vector3 OutNormal)
	{
		
		// InCurrentSeg must not be null here, unlike in the lookup it calls.
		int RoadNum = InCurrentSeg.m_Parent.m_RoadID;
		bool ComputeResult = false;
		
		
		float InDistCurSeg, InDistNextSeg, InTotalDist;
		Vector3 ResultPosition = Vector3.zero;
		Vector3 ResultNormal = new Vector3(0,1,0) ;
		
		WPInfoPerPPlane InInfo = GetWayPointPerSegAndCalculateGoShortcut(InVehicle, RoadNum, InSet, InCurrentPos, InGoShortcutRatio, InCurrentSeg);
		
		
		if(InInfo != null)
		{
			InDistCurSeg = Mathf.Abs(InCurrentSeg.GetDistance(InCurrentPos, 0));
			
			if(InVehicle.m_IsEnterShortcutRoad == true)
			{
				// A followed next plane that differs from the geometric next plane means shortcut
				// info. The distance is then measured to the first point lying on that plane,
				// found by walking m_Next, which must reach one.
				if(InInfo.m_NextSeg != InCurrentSeg.m_NextRoad)
				{
					WayPoint InTarget = InInfo.m_First ;
					
					while(InTarget.m_CurrentSeg != InInfo.m_NextSeg)
					{
						InTarget = InTarget.m_Next ;
					}
					
					InDistNextSeg = (InTarget.m_WayPoint - InCurrentPos).magnitude ;
				}
				else
				{
					InDistNextSeg = Mathf.Abs(InInfo.m_NextSeg.GetDistance(InCurrentPos, 0));
				}
			}
			else
			{
				InDistNextSeg = Mathf.Abs(InInfo.m_NextSeg.GetDistance(InCurrentPos, 0));
			}
            
			
			InTotalDist = (InDistCurSeg + InDistNextSeg);
			
			float InDistSum = 0f ;
			WayPoint InPoint = InInfo.m_First ;
			// Target distance along the chain; for example, distances 6 and 2 on a length-40 plane
			// with InForward 10 give 40 * 0.75 + 10 = 40.
			float InDistance = InCurrentSeg.m_SegLength * (InDistCurSeg / InTotalDist) + InForward;
			
			// At most 100 segments are walked from m_First, summing each point's distance from its
			// previous point. A first point without m_Prev adds zero.
			for(int x=0;x<100;x++)
			{
				Vector3 last_position = (InPoint.m_Prev!=null)?InPoint.m_Prev.GetPosition():InPoint.GetPosition() ;
				InDistSum += (Vector3.Distance(InPoint.GetPosition(), last_position));
					
				if(InDistSum > InDistance)
				{
					Vector3 InVecWay = InPoint.GetPosition() - last_position ;
						
					// Backs off by the overshoot; for example, a 5-unit segment with a sum of 42
					// against a target of 40 places the result 3 units past last_position.
					ResultPosition = last_position + InVecWay.normalized * (InVecWay.magnitude - (InDistSum - InDistance)) ;
	
					
					// The normal comes from the track manager for the vehicle, not from the
					// waypoints, so ZpGameGlobals.m_ScriptTrackM must be set.
					ResultNormal = ZpGameGlobals.m_ScriptTrackM.GetUpVector(InVehicle.gameObject);
						
					ComputeResult = true;
					break;
				}
				else
				{
					if(InPoint.m_Next != null)
					{
						InPoint = InPoint.m_Next ;
					}else 
					{
						break ;
					}
				}
			}
			
		}
		
		// With no hit, the output is position zero, an up normal and false.
		OutNormal = ResultNormal.normalized;
		OutPosition = ResultPosition;
		
		return ComputeResult ;
	
	}
	
	public void ShowAllWayPointSet()
	{
		// Activates every marker across all roads and sets, and records the draw mode.
		foreach(int Key in m_dicWayPointList.Keys)
		{
			for(int i = 0 ; i < (int)SET.S_MAX ; ++i)
			{
				List< WayPoint > InList = GetWayPointList(Key, (SET)i) ;
				
				foreach(WayPoint Point in InList)
				{
					Point.SetPrimitiveActive(true) ;
				}
			}
		}
		
		m_ModeDraw = GIZMO_DRAW.ALL ;
	}
	
	public void HideAllWayPointSet()
	{
		foreach(int Key in m_dicWayPointList.Keys)
		{
			for(int i = 0 ; i < (int)SET.S_MAX ; ++i)
			{
				List< WayPoint > InList = GetWayPointList(Key, (SET)i) ;
				
				foreach(WayPoint Point in InList)
				{
					Point.SetPrimitiveActive(false) ;
				}
			}
		}
		
		m_ModeDraw = GIZMO_DRAW.NONE ;
	}
	
	public void HideAllWayPointSetExceptCurrent()
	{
		foreach(int Key in m_dicWayPointList.Keys)
		{
			for(int i = 0 ; i < (int)SET.S_MAX ; ++i)
			{
				// Only the set chosen in the tool keeps its markers active.
				if(i != (int)m_CurrentSetFromTool)
				{
					List< WayPoint > InList = GetWayPointList(Key, (SET)i) ;
				
					foreach(WayPoint Point in InList)
					{
						Point.SetPrimitiveActive(false) ;
					}
				}
				else
				{
					List< WayPoint > InList = GetWayPointList(Key, (SET)i) ;
				
					foreach(WayPoint Point in InList)
					{
						Point.SetPrimitiveActive(true) ;
					}	
				}
			}
		}
		
		
		m_ModeDraw = GIZMO_DRAW.CURRENT ;
		
	}
	
	public string GetWayPointObjectName(int _nRoadID, SET _eSet)
	{
		// Enums format as their names; for example, road 3 and S_2 give "WP_Road_3_S_2".
		return string.Format("WP_Road_{0}_{1}", _nRoadID, _eSet) ;
	}
	
	public string GetWayPointObjectName(SET _eSet)
	{
		// The set's name alone, used as the fallback parent name.
		return System.Convert.ToString(_eSet) ;
	}

	
	
	
	
}

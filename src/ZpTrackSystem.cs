/*
 * Tracks registered moving objects along a set of roads each frame and answers per-object
 * questions about distance, laps, segment and positions ahead or behind. MakeTrackData gathers
 * child ZpRoadInfo components whose own build succeeds, puts a main road at index 0 and numbers
 * roads by list position. Awake initializes them and publishes this instance in
 * ZpGameGlobals.m_ScriptTrackM; Start derives lap thresholds from the main road. Queries taking a
 * GameObject use the dictionary indexer, which throws for an object never added; only GetLapCount
 * checks first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ZpTrackSystem : MonoBehaviour
{
    /// <summary>
    /// GetMainRoadInfo reads m_Roads[0] directly, and MakeTrackData inserts main roads at this
    /// index.
    /// </summary>
    public const int MAINROAD_INDEX = 0;

    public int m_CheckSegmentCount;

    public int m_CheckStepCount;

    public float m_LapDisatnce;

    public float m_AccDistance;

    public int m_LapCounting;

    public float m_TrackVersion = 0.56f;

    public List<ZpRoadInfo> m_Roads = new List<ZpRoadInfo>();

    /// <summary>
    /// Keyed by the GetInstanceID of each target GameObject.
    /// </summary>
    public Dictionary<int, ZpMovingTarget> m_Targets = new Dictionary<int, ZpMovingTarget>();

    public float m_ResetTimeAfterNotFound = 5f;

    public float m_RoadRaycastDistance = 3f;

    /// <summary>
    /// A value of -1 makes Start set it to half the main road's segment count, with integer
    /// division: 25 segments give 12.
    /// </summary>
    public int m_MinNumOfRoadPlanesForOneLap = -1;

    /// <summary>
    /// Start always overwrites this with 80% of the main road's segment count, rounded down: 25
    /// segments give 20.
    /// </summary>
    public int m_LapCountChangeDiff = -1;

    /// <summary>
    /// Registers a target with zero progress and distance and position -1; Update then searches for
    /// it while its m_Initialized is false. Adding the same GameObject twice throws, since
    /// Dictionary.Add rejects a duplicate key.
    /// </summary>
    public void AddMovingTarget(GameObject movingTarget)
    {
        int instanceID = movingTarget.GetInstanceID();
        ZpMovingTarget zpMovingTarget = new ZpMovingTarget();
        zpMovingTarget.m_Target = movingTarget;
        zpMovingTarget.m_Progress = 0;
        zpMovingTarget.m_CurPos = -1;
        zpMovingTarget.m_AccDistance = 0f;
        this.m_Targets.Add(instanceID, zpMovingTarget);
    }

    public void RemoveMovingTarget(GameObject movingTarget)
    {
        // Unknown objects are ignored.
        if (this.m_Targets.ContainsKey(movingTarget.GetInstanceID()))
        {
            this.m_Targets.Remove(movingTarget.GetInstanceID());
        }
    }

    /// <summary>
    /// Initializes only the roads already held in m_Roads; the list is not rebuilt here.
    /// </summary>
    private void Awake()
    {
        ZpGameGlobals.m_ScriptTrackM = this;
        this.m_LapDisatnce = 0f;
        foreach (ZpRoadInfo current in this.m_Roads)
        {
            current.Initialize();
        }
    }

    /// <summary>
    /// Needs at least one road in m_Roads, since GetMainRoadInfo indexes element 0.
    /// </summary>
    private void Start()
    {
        if (this.m_MinNumOfRoadPlanesForOneLap == -1)
        {
            this.m_MinNumOfRoadPlanesForOneLap = this.GetMainRoadInfo().m_NumOfSegs / 2;
        }
        this.m_LapDisatnce = this.GetMainRoadInfo().m_TotalLength;
        this.m_LapCountChangeDiff = this.GetMainRoadInfo().m_NumOfSegs * 8 / 10;
    }

    private void OnDestroy()
    {
        ZpGameGlobals.m_ScriptTrackM = null;
    }

    /// <summary>
    /// Appends to m_Roads without clearing it, so ClearTrackData should run before a rebuild to
    /// avoid duplicates. Roads whose MakeTrackData returns false are left out, and each main road
    /// goes to the front, so with several the last one found ends at index 0.
    /// </summary>
    public void MakeTrackData()
    {
        ZpLog.Normal(ZpLog.E_Category.None, new object[]
        {
            "==============MakeTrackData================"
        });
        ZpRoadInfo[] componentsInChildren = base.GetComponentsInChildren<ZpRoadInfo>();
        for (int i = 0; i < componentsInChildren.Length; i++)
        {
            ZpRoadInfo zpRoadInfo = componentsInChildren[i];
            zpRoadInfo.m_TrackSystem = this;
            if (zpRoadInfo.MakeTrackData())
            {
                if (zpRoadInfo.m_MainRoad)
                {
                    this.m_Roads.Insert(0, zpRoadInfo);
                }
                else
                {
                    this.m_Roads.Add(zpRoadInfo);
                }
            }
        }
        // Numbers roads by final list position so m_RoadID matches the index used by
        // MAINROAD_INDEX.
        for (int j = 0; j < this.m_Roads.Count; j++)
        {
            this.m_Roads[j].m_RoadID = j;
        }
    }

    /// <summary>
    /// Runs the post step on every child ZpRoadInfo, including any that MakeTrackData left out of
    /// m_Roads.
    /// </summary>
    public void MakeTrackPostData()
    {
        ZpLog.Normal(ZpLog.E_Category.None, new object[]
        {
            "==============MakeTrackPostData================"
        });
        ZpRoadInfo[] componentsInChildren = base.GetComponentsInChildren<ZpRoadInfo>();
        for (int i = 0; i < componentsInChildren.Length; i++)
        {
            ZpRoadInfo zpRoadInfo = componentsInChildren[i];
            zpRoadInfo.MakeTrackPostData();
        }
    }

    /// <summary>
    /// Clears each child road's data and empties m_Roads so MakeTrackData can fill it again.
    /// </summary>
    public void ClearTrackData()
    {
        ZpRoadInfo[] componentsInChildren = base.GetComponentsInChildren<ZpRoadInfo>();
        for (int i = 0; i < componentsInChildren.Length; i++)
        {
            ZpRoadInfo zpRoadInfo = componentsInChildren[i];
            zpRoadInfo.ClearTrackData();
        }
        this.m_Roads.Clear();
    }

    private void Update()
    {
        foreach (ZpMovingTarget current in this.m_Targets.Values)
        {
            // A target not yet placed is searched from the first road plane of each road in order,
            // stopping at the first road that finds it.
            if (!current.m_Initialized)
            {
                foreach (ZpRoadInfo current2 in this.m_Roads)
                {
                    if (current2.m_RoadPlanes[0].FindTarget(current, true))
                    {
                        current.m_Initialized = true;
                        break;
                    }
                }
            }
            else
            {
                // A target lost on the previous pass is traced only every tenth frame: the count
                // climbs from 1 to 9 with the frame skipped, and at 10 it resets and tracing runs.
                if (!current.m_Found)
                {
                    current.m_NotFoundCount++;
                    if (current.m_NotFoundCount < 10)
                    {
                        continue;
                    }
                    current.m_NotFoundCount = 0;
                }
                // m_Found is cleared before tracing so it reports only this frame's result; the
                // per-target check counts restart too.
                current.m_Found = false;
                current.m_CheckSegmentCount = 0;
                current.m_CheckStepCount = 0;
                ZpRoadInfo roadInfo = this.GetRoadInfo(current.GetRoadNumber());
                if (roadInfo != null)
                {
                    roadInfo.TraceTarget(current);
                }
                // Only after the current road fails are the others tried, skipping the current
                // road and stopping at the first that traces the target.
                if (!current.m_Found)
                {
                    foreach (ZpRoadInfo current3 in this.m_Roads)
                    {
                        if (current3.m_RoadID != current.GetRoadNumber() && current3.TraceTarget(current))
                        {
                            break;
                        }
                    }
                }
                // m_NotFoundTime is only reset here, not advanced.
                if (current.m_Found)
                {
                    current.m_NotFoundCount = 0;
                    current.m_NotFoundTime = 0f;
                }
            }
        }
    }

    /// <summary>
    /// Linear search by m_RoadID; returns null for an unknown ID, and callers that index the result
    /// then throw.
    /// </summary>
    private ZpRoadInfo GetRoadInfo(int _nRoadID)
    {
        foreach (ZpRoadInfo current in this.m_Roads)
        {
            if (current.m_RoadID == _nRoadID)
            {
                return current;
            }
        }
        return null;
    }

    /// <summary>
    /// Adds whole laps to the in-lap distance: with m_AccDistance 120, m_RealLapCount 2, m_DeltaLap
    /// 0 and a main road length of 1000, the result is 2120.
    /// </summary>
    public float GetDistanceFromStart(GameObject movingTarget)
    {
        ZpMovingTarget zpMovingTarget = this.m_Targets[movingTarget.GetInstanceID()];
        return zpMovingTarget.m_AccDistance + (float)(zpMovingTarget.m_RealLapCount + zpMovingTarget.m_DeltaLap) * this.GetMainRoadInfo().m_TotalLength;
    }

    public float GetDistanceFromStartOnOneLap(GameObject movingTarget)
    {
        ZpMovingTarget zpMovingTarget = this.m_Targets[movingTarget.GetInstanceID()];
        return zpMovingTarget.m_AccDistance;
    }

    public Vector3 GetRoadForwardVector(GameObject movingTarget)
    {
        ZpMovingTarget zpMovingTarget = this.m_Targets[movingTarget.GetInstanceID()];
        return zpMovingTarget.m_RoadForwardVector;
    }

    public Vector3 GetRoadForwardVectorNext(GameObject movingTarget)
    {
        ZpMovingTarget zpMovingTarget = this.m_Targets[movingTarget.GetInstanceID()];
        return zpMovingTarget.m_RoadForwardVectorNext;
    }

    /// <summary>
    /// Segment numbers are 1-based, so segment 1 maps to m_RoadPlanes[0]; the per-segment queries
    /// below use the same offset.
    /// </summary>
    public Vector3 GetCurrentResetPoint(GameObject movingTarget, out Quaternion OutTargetRotation)
    {
        ZpMovingTarget zpMovingTarget = this.m_Targets[movingTarget.GetInstanceID()];
        ZpRoadInfo roadInfo = this.GetRoadInfo(zpMovingTarget.GetRoadNumber());
        return roadInfo.m_RoadPlanes[zpMovingTarget.GetSegNumber() - 1].GetResetPoint(zpMovingTarget, out OutTargetRotation);
    }

    /// <summary>
    /// Returns 0 for an unregistered object instead of throwing.
    /// </summary>
    public int GetLapCount(GameObject movingTarget)
    {
        if (this.m_Targets.ContainsKey(movingTarget.GetInstanceID()))
        {
            return this.m_Targets[movingTarget.GetInstanceID()].m_LapCount;
        }
        return 0;
    }

    public void SetLapCount(GameObject movingTarget, int InCount)
    {
        this.m_Targets[movingTarget.GetInstanceID()].m_LapCount = InCount;
    }

    public float GetLapDistance()
    {
        return this.GetMainRoadInfo().m_TotalLength;
    }

    public int GetSegmentNumber(GameObject movingTarget)
    {
        ZpMovingTarget zpMovingTarget = this.m_Targets[movingTarget.GetInstanceID()];
        return zpMovingTarget.GetSegNumber();
    }

    public Vector3 GetForwardPositionRaw(GameObject movingTarget, float InForwardInMeter, out Vector3 OutNormal)
    {
        ZpMovingTarget zpMovingTarget = this.m_Targets[movingTarget.GetInstanceID()];
        ZpRoadInfo roadInfo = this.GetRoadInfo(zpMovingTarget.GetRoadNumber());
        return roadInfo.m_RoadPlanes[zpMovingTarget.GetSegNumber() - 1].GetForwardPositionRaw(zpMovingTarget, InForwardInMeter, out OutNormal);
    }

    public Vector3 GetForwardPosition(GameObject movingTarget, float InForwardInMeter, out Vector3 OutNormal)
    {
        ZpMovingTarget zpMovingTarget = this.m_Targets[movingTarget.GetInstanceID()];
        ZpRoadInfo roadInfo = this.GetRoadInfo(zpMovingTarget.GetRoadNumber());
        return roadInfo.m_RoadPlanes[zpMovingTarget.GetSegNumber() - 1].GetForwardPosition(zpMovingTarget, InForwardInMeter, out OutNormal);
    }

    public bool GetForwardPosition(GameObject movingTarget, float InForwardInMeter, out Vector3 OutPosition, out Vector3 OutNormal, out Vector3 OutForward)
    {
        ZpMovingTarget zpMovingTarget = this.m_Targets[movingTarget.GetInstanceID()];
        ZpRoadInfo roadInfo = this.GetRoadInfo(zpMovingTarget.GetRoadNumber());
        return roadInfo.m_RoadPlanes[zpMovingTarget.GetSegNumber() - 1].GetForwardPosition(zpMovingTarget, InForwardInMeter, out OutPosition, out OutNormal, out OutForward);
    }

    /// <summary>
    /// The normal produced by the road plane is discarded; only the position is returned.
    /// </summary>
    public Vector3 GetBackwardPosition(GameObject movingTarget, float InBackwardInMeter)
    {
        ZpMovingTarget zpMovingTarget = this.m_Targets[movingTarget.GetInstanceID()];
        Vector3 zero = Vector3.zero;
        ZpRoadInfo roadInfo = this.GetRoadInfo(zpMovingTarget.GetRoadNumber());
        return roadInfo.m_RoadPlanes[zpMovingTarget.GetSegNumber() - 1].GetBackwardPosition(zpMovingTarget, InBackwardInMeter, out zero);
    }

    public ZpRoadPlane GetCurrentSeg(GameObject movingTarget)
    {
        ZpMovingTarget zpMovingTarget = this.m_Targets[movingTarget.GetInstanceID()];
        // Road number 255 is treated as no road and gives null without a lookup.
        if (zpMovingTarget.GetRoadNumber() == 255)
        {
            return null;
        }
        ZpRoadInfo roadInfo = this.GetRoadInfo(zpMovingTarget.GetRoadNumber());
        return roadInfo.m_RoadPlanes[zpMovingTarget.GetSegNumber() - 1];
    }

    public Vector3 GetUpVector(GameObject movingTarget)
    {
        ZpMovingTarget zpMovingTarget = this.m_Targets[movingTarget.GetInstanceID()];
        ZpRoadInfo roadInfo = this.GetRoadInfo(zpMovingTarget.GetRoadNumber());
        return roadInfo.m_RoadPlanes[zpMovingTarget.GetSegNumber() - 1].GetUpVector(zpMovingTarget);
    }

    /// <summary>
    /// Equal to the target's m_Found; the null test never sees an unknown object because the
    /// indexer throws first.
    /// </summary>
    public bool IsFindTargetOnRoad(GameObject movingTarget)
    {
        bool result = true;
        ZpMovingTarget zpMovingTarget = this.m_Targets[movingTarget.GetInstanceID()];
        return zpMovingTarget != null && zpMovingTarget.m_Found == result;
    }

    public List<eRoadProperty> GetRoadProperty(GameObject movingTarget)
    {
        ZpMovingTarget zpMovingTarget = this.m_Targets[movingTarget.GetInstanceID()];
        return zpMovingTarget.m_RoadPropertyList;
    }

    public bool RoadPropertyContains(GameObject movingTarget, eRoadProperty property)
    {
        ZpMovingTarget zpMovingTarget = this.m_Targets[movingTarget.GetInstanceID()];
        return zpMovingTarget.m_RoadPropertyList.Contains(property);
    }

    /// <summary>
    /// Moves the object's transform InBackwardInMeter back along the road, then lets each road's
    /// first plane update the target's tracking through MoveBackward, stopping at the first that
    /// returns true.
    /// </summary>
    public void MoveBackwardPosition(GameObject movingTarget, float InBackwardInMeter)
    {
        ZpMovingTarget zpMovingTarget = this.m_Targets[movingTarget.GetInstanceID()];
        movingTarget.transform.position = this.GetBackwardPosition(movingTarget, InBackwardInMeter);
        foreach (ZpRoadInfo current in this.m_Roads)
        {
            if (current.m_RoadPlanes[0].MoveBackward(zpMovingTarget, false))
            {
                break;
            }
        }
    }

    public int GetRoadLayer(GameObject movingTarget)
    {
        ZpMovingTarget zpMovingTarget = this.m_Targets[movingTarget.GetInstanceID()];
        return zpMovingTarget.m_Layer;
    }

    /// <summary>
    /// A road plane's own positive distance overrides m_RoadRaycastDistance; a null or destroyed
    /// plane, or a value of 0 or less, falls back to it.
    /// </summary>
    public float GetRoadRaycastDistance(ZpRoadPlane InRoad)
    {
        if (InRoad && InRoad.m_RoadRaycastDistance > 0f)
        {
            return InRoad.m_RoadRaycastDistance;
        }
        return this.m_RoadRaycastDistance;
    }

    /// <summary>
    /// Throws when m_Roads is empty.
    /// </summary>
    public ZpRoadInfo GetMainRoadInfo()
    {
        return this.m_Roads[0];
    }
}

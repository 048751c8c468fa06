/*
 * Builds, for each step of a road mesh, a closed volume bounded by six planes and tests whether a
 * point lies inside a given step. Each volume is the strip between two cross-section rows, pushed
 * down by m_Depth and up by m_Height along the normals. MakeTrackData computes the planes from
 * this mesh and the next road's mesh, appends each plane's normal and distance to two flat lists,
 * and fills the per-face lists in m_Planes. Start rebuilds m_Planes from the flat lists when the
 * data was already made. CheckItOnTheStep reads m_Planes, and ClearTrackData resets everything so
 * MakeTrackData can run again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ZpRoadSidePlane : MonoBehaviour
{
    public ZpRoadInfo m_Parent;

    public ZpRoadPlane m_RoadPlane;

    /// <summary>
    /// Axis-aligned bounds of every mesh vertex and of its two extruded points, one pushed down by
    /// m_Depth and one raised by m_Height along the vertex normal.
    /// </summary>
    public Vector3 m_Min;

    public Vector3 m_Max;

    /// <summary>
    /// Plane distances and normals in build order, six per step, so entry 6*step+face holds that
    /// face of that step; Start relies on this order when it rebuilds m_Planes with j % 6.
    /// </summary>
    public List<float> m_ArrayDistance;

    public List<Vector3> m_ArrayNormal;

    public bool m_Initialized;

    public List<ZpRoadSidePlane.Triangle> m_ListStepTriangle = new List<ZpRoadSidePlane.Triangle>();

    public int m_SegNum = -1;

    /// <summary>
    /// Vertices in one cross-section row of the mesh; each step spans one row and the next.
    /// </summary>
    public int m_NumberOfSplit = 2;

    public float m_Height = 5f;

    public float m_Depth = 1f;

    /// <summary>
    /// One list per face index 0 to 5, each holding one plane per step; being a private array of
    /// lists, it is not kept by Unity serialization, so Start or MakeTrackData recreates it.
    /// </summary>
    private List<Plane>[] m_Planes = new List<Plane>[6];

    public List<eRoadProperty> m_PropertyList = new List<eRoadProperty>();

    private void Awake()
    {
        // Empties the triangle list before Start so MakeTrackData does not append to entries
        // already held.
        this.m_ListStepTriangle.Clear();
    }

    private void Start()
    {
        // Logs the object and pauses the editor with Debug.Break when the track data was never
        // made; MakeTrackData below still runs and builds it.
        if (!this.m_Initialized)
        {
            ZpLog.Error(ZpLog.E_Category.None, new object[]
            {
                "Not Initialized:" + base.gameObject.name
            });
            ZpLog.Error(ZpLog.E_Category.None, new object[]
            {
                base.gameObject
            });
            Debug.Break();
        }
        if (this.m_Initialized)
        {
            // Only the flat lists are stored, so the per-face lists are recreated and refilled in
            // build order.
            for (int i = 0; i < 6; i++)
            {
                this.m_Planes[i] = new List<Plane>();
            }
            for (int j = 0; j < this.m_ArrayDistance.Count; j++)
            {
                this.m_Planes[j % 6].Add(new Plane(this.m_ArrayNormal[j], this.m_ArrayDistance[j]));
            }
        }
        // Returns at once when m_Initialized is already true, so on the rebuilt path this does
        // nothing.
        this.MakeTrackData();
    }

    /// <summary>
    /// Builds the step planes once and is skipped while m_Initialized is true, so ClearTrackData
    /// must run before a rebuild. A missing mesh filter, mesh, next road or next road's mesh filter
    /// ends the build early with m_Initialized set and no planes, leaving m_Min and m_Max at their
    /// start values.
    /// </summary>
    public void MakeTrackData()
    {
        if (!this.m_Initialized)
        {
            for (int i = 0; i < 6; i++)
            {
                this.m_Planes[i] = new List<Plane>();
            }
            // Starts the bounds at the largest and smallest float so the first vertex replaces
            // them.
            this.m_Min = new Vector3(3.40282347E+38f, 3.40282347E+38f, 3.40282347E+38f);
            this.m_Max = new Vector3(-3.40282347E+38f, -3.40282347E+38f, -3.40282347E+38f);
            MeshFilter meshFilter = base.GetComponent<MeshFilter>();
            Mesh mesh;
            if (meshFilter != null)
            {
                mesh = meshFilter.sharedMesh;
            }
            else
            {
                this.m_Initialized = true;
                return;
            }
            if (mesh == null)
            {
                this.m_Initialized = true;
                return;
            }
            Mesh nextMesh = null;
            if (this.m_RoadPlane.m_NextRoad != null)
            {
                MeshFilter nextMeshFilter = this.m_RoadPlane.m_NextRoad.GetComponent<MeshFilter>();
                if (nextMeshFilter != null)
                {
                    nextMesh = nextMeshFilter.sharedMesh;
                }
                else
                {
                    this.m_Initialized = true;
                    return;
                }
            }
            else
            {
                this.m_Initialized = true;
                return;
            }
            // Gives the number of steps. The triangle array holds 6 indices per quad, and
            // m_NumberOfSplit must be at least 2. For example, 60 indices with a split of 2 gives
            // 10 quads and 10 steps, and stepVertexCount = 11 * 2 = 22 vertices.
            int stepCount = Mathf.Max(1, mesh.triangles.Length / 6 / (this.m_NumberOfSplit - 1));
            int stepVertexCount = (stepCount + 1) * this.m_NumberOfSplit;
            // Grows the bounds by each vertex and both extruded points; Min and Max are each
            // applied twice so the low and the high point are both taken in.
            for (int i = 0; i < mesh.vertexCount; i++)
            {
                Vector3 vertex = mesh.vertices[i];
                Vector3 vertexNormal = mesh.normals[i];
                Vector3 lowPoint = vertex - vertexNormal * this.m_Depth;
                Vector3 highPoint = vertex + vertexNormal * this.m_Height;
                for (int j = 0; j < 3; j++)
                {
                    float f = vertex[j];
                    this.m_Min[j] = Mathf.Min(new float[]
                    {
                        this.m_Min[j],
                        f,
                        lowPoint[j]
                    });
                    this.m_Min[j] = Mathf.Min(new float[]
                    {
                        this.m_Min[j],
                        f,
                        highPoint[j]
                    });
                    this.m_Max[j] = Mathf.Max(new float[]
                    {
                        this.m_Max[j],
                        f,
                        lowPoint[j]
                    });
                    this.m_Max[j] = Mathf.Max(new float[]
                    {
                        this.m_Max[j],
                        f,
                        highPoint[j]
                    });
                }
            }
            // Visits the first vertex of every row but the last, giving stepCount passes: with a
            // split of 2 and stepCount 10, i runs 0, 2, ..., 18, and the largest index read, i +
            // 2*split - 1, is 21, the last of 22 vertices. In a pass, i and i+split-1 are the
            // first and last vertices of the start row, and i+split and i+2*split-1 those of the
            // end row.
            for (int i = 0; i < stepVertexCount - this.m_NumberOfSplit; i += this.m_NumberOfSplit)
            {
                int segmentNumber = i / this.m_NumberOfSplit;
                // Start and end normals come from m_RoadPlane.CalculateNormalByStep for positions
                // segmentNumber and segmentNumber+1 of stepCount, between this mesh's first normal
                // and the next mesh's first normal, or this mesh's last normal when the next mesh
                // is null.
                Vector3 normalStart = this.m_RoadPlane.CalculateNormalByStep(mesh.normals[0], (!(nextMesh != null)) ? mesh.normals[mesh.normals.Length - 1] : nextMesh.normals[0], segmentNumber, stepCount);
                Vector3 normalEnd = this.m_RoadPlane.CalculateNormalByStep(mesh.normals[0], (!(nextMesh != null)) ? mesh.normals[mesh.normals.Length - 1] : nextMesh.normals[0], segmentNumber + 1, stepCount);

                // Face 0 passes through the end row. Unity takes a three-point plane's normal from
                // the winding of the points and GetSide is true on that side, so swapping any two
                // points flips which side CheckItOnTheStep accepts.
                Plane topWall = new Plane(mesh.vertices[i + this.m_NumberOfSplit] + normalEnd * this.m_Height,
                                          mesh.vertices[i + this.m_NumberOfSplit * 2 - 1] - normalEnd * this.m_Depth,
                                          mesh.vertices[i + this.m_NumberOfSplit] - normalEnd * this.m_Depth);
                this.m_ArrayDistance.Add(topWall.distance);
                this.m_ArrayNormal.Add(topWall.normal);
                this.m_Planes[0].Add(topWall);

                // Face 1 passes through the start row.
                Plane leftWall = new Plane(mesh.vertices[i] - normalStart * this.m_Depth,
                                           mesh.vertices[i + this.m_NumberOfSplit - 1] - normalStart * this.m_Depth,
                                           mesh.vertices[i] + normalStart * this.m_Height);
                this.m_ArrayDistance.Add(leftWall.distance);
                this.m_ArrayNormal.Add(leftWall.normal);
                this.m_Planes[1].Add(leftWall);

                // Face 2 runs along the first vertex of each row, from the start row to the end
                // row.
                Plane backWall1 = new Plane(mesh.vertices[i] - normalStart * this.m_Depth,
                                            mesh.vertices[i] + normalStart * this.m_Height,
                                            mesh.vertices[i + this.m_NumberOfSplit] - normalEnd * this.m_Depth);
                this.m_ArrayDistance.Add(backWall1.distance);
                this.m_ArrayNormal.Add(backWall1.normal);
                this.m_Planes[2].Add(backWall1);

                // Face 3 runs along the last vertex of each row.
                Plane rightWall = new Plane(mesh.vertices[i + this.m_NumberOfSplit - 1] - normalStart * this.m_Depth,
                                            mesh.vertices[i + this.m_NumberOfSplit * 2 - 1] - normalEnd * this.m_Depth,
                                            mesh.vertices[i + this.m_NumberOfSplit - 1] + normalStart * this.m_Height);
                this.m_ArrayDistance.Add(rightWall.distance);
                this.m_ArrayNormal.Add(rightWall.normal);
                this.m_Planes[3].Add(rightWall);

                // Face 4 is the lower face, through the points pushed down by m_Depth.
                Plane backWall2 = new Plane(mesh.vertices[i] - normalStart * this.m_Depth,
                                            mesh.vertices[i + this.m_NumberOfSplit] - normalEnd * this.m_Depth,
                                            mesh.vertices[i + this.m_NumberOfSplit - 1] - normalStart * this.m_Depth);
                this.m_ArrayDistance.Add(backWall2.distance);
                this.m_ArrayNormal.Add(backWall2.normal);
                this.m_Planes[4].Add(backWall2);

                // Face 5 is the upper face, through the points raised by m_Height.
                Plane bottomWall = new Plane(mesh.vertices[i + this.m_NumberOfSplit - 1] + normalStart * this.m_Height,
                                            mesh.vertices[i + this.m_NumberOfSplit] + normalEnd * this.m_Height,
                                            mesh.vertices[i] + normalStart * this.m_Height);
                this.m_ArrayDistance.Add(bottomWall.distance);
                this.m_ArrayNormal.Add(bottomWall.normal);
                this.m_Planes[5].Add(bottomWall);

                // When the parent road's m_IsShowStep is set, keeps the same three points used for
                // each of the six planes, in face order.
                if (this.m_Parent.m_IsShowStep)
                {
                    this.m_ListStepTriangle.Add(new ZpRoadSidePlane.Triangle(
                        mesh.vertices[i + this.m_NumberOfSplit] + normalEnd * this.m_Height,
                        mesh.vertices[i + this.m_NumberOfSplit * 2 - 1] - normalEnd * this.m_Depth,
                        mesh.vertices[i + this.m_NumberOfSplit] - normalEnd * this.m_Depth));

                    this.m_ListStepTriangle.Add(new ZpRoadSidePlane.Triangle(
                        mesh.vertices[i] - normalStart * this.m_Depth,
                        mesh.vertices[i + this.m_NumberOfSplit - 1] - normalStart * this.m_Depth,
                        mesh.vertices[i] + normalStart * this.m_Height));

                    this.m_ListStepTriangle.Add(new ZpRoadSidePlane.Triangle(
                        mesh.vertices[i] - normalStart * this.m_Depth,
                        mesh.vertices[i] + normalStart * this.m_Height,
                        mesh.vertices[i + this.m_NumberOfSplit] - normalEnd * this.m_Depth));

                    this.m_ListStepTriangle.Add(new ZpRoadSidePlane.Triangle(
                        mesh.vertices[i + this.m_NumberOfSplit - 1] - normalStart * this.m_Depth,
                        mesh.vertices[i + this.m_NumberOfSplit * 2 - 1] - normalEnd * this.m_Depth,
                        mesh.vertices[i + this.m_NumberOfSplit - 1] + normalStart * this.m_Height));

                    this.m_ListStepTriangle.Add(new ZpRoadSidePlane.Triangle(
                        mesh.vertices[i] - normalStart * this.m_Depth,
                        mesh.vertices[i + this.m_NumberOfSplit] - normalEnd * this.m_Depth,
                        mesh.vertices[i + this.m_NumberOfSplit - 1] - normalStart * this.m_Depth));
                    this.m_ListStepTriangle.Add(new ZpRoadSidePlane.Triangle(
                        mesh.vertices[i + this.m_NumberOfSplit - 1] + normalStart * this.m_Height,
                        mesh.vertices[i + this.m_NumberOfSplit] + normalEnd * this.m_Height,
                        mesh.vertices[i] + normalStart * this.m_Height));
                }
            }
            // Fills m_PropertyList from the road plane; CheckItOnTheStep hands this list back for
            // any point found inside a step.
            if (null != this.m_RoadPlane)
                this.m_RoadPlane.SetRoadProperty(ref this.m_PropertyList);

            this.m_Initialized = true;
        }
    }

    /// <summary>
    /// Resets the bounds to zero rather than to the extreme start values, which MakeTrackData sets
    /// again; clearing m_Initialized lets the next MakeTrackData build.
    /// </summary>
    public void ClearTrackData()
    {
        if (this.m_Planes == null)
        {
            this.m_Planes = new List<Plane>[6];
        }
        for (int i = 0; i < 6; i++)
        {
            if (this.m_Planes[i] != null)
            {
                this.m_Planes[i].Clear();
            }
        }
        this.m_ArrayDistance.Clear();
        this.m_ArrayNormal.Clear();
        this.m_ListStepTriangle.Clear();
        this.m_Min = Vector3.zero;
        this.m_Max = Vector3.zero;
        this.m_Initialized = false;
    }

    /// <summary>
    /// Returns true and the shared property list when pos is on the positive side of all six planes
    /// of step pID, and false with a null list at the first plane that fails. A face list holding
    /// pID or fewer planes is skipped, so with 10 steps pID 10 passes every check and returns true,
    /// as does any pID when no planes were built.
    /// </summary>
    public bool CheckItOnTheStep(int pID, Vector3 pos, ref List<eRoadProperty> propertyList)
    {
        for (int i = 0; i < 6; i++)
        {
            if (this.m_Planes[i].Count > pID)
            {
                if (!this.m_Planes[i][pID].GetSide(pos))
                {
                    propertyList = null;
                    return false;
                }
            }
        }
        propertyList = this.m_PropertyList;
        return true;
    }

    /// <summary>
    /// Holds the three corner points of one step face as built in MakeTrackData.
    /// </summary>
    [Serializable]
    public class Triangle : UnityEngine.Object
    {
        public Vector3 p0;

        public Vector3 p1;

        public Vector3 p2;

        public Triangle(Vector3 InPoint0, Vector3 InPoint1, Vector3 InPoint2)
        {
            this.p0 = InPoint0;
            this.p1 = InPoint1;
            this.p2 = InPoint2;
        }
    }
}

/*
 * Builds a display vehicle and gathers existing item IDs for each part category. Start sizes the
 * parts array from BMVehiclePartsType.END and sets only the body slot. It then has ZpFactory
 * create the vehicle. Last, it scans fixed ID ranges in ZpItemDB and keeps the IDs found in five
 * lists, one per category.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZpViewer : MonoBehaviour
{
    private enum SELECTION
    {
        BODY,
        WHEEL,
        WING,
        PAINT,
        COSTUME,
        NONE
    };

    private const float m_ConstButtonWidth = 120.0f;
    private const float m_ConstButtonHeight = 35.0f;

    private GameObject m_Vehicle;
    private GameObject m_Avatar;
    private int[] m_ArrayParts;

    private List<int> m_ListIDBody = new List<int>();
    private List<int> m_ListIDWheel = new List<int>();
    private List<int> m_ListIDWing = new List<int>();
    private List<int> m_ListIDPaint = new List<int>();
    private List<int> m_ListIDCostume = new List<int>();

    private SELECTION m_Selection = SELECTION.NONE;

    void Start()
    {
        // Every other slot stays 0, the default for a new int array.
        m_ArrayParts = new int[(int)BMVehiclePartsType.END];
        m_ArrayParts[(int)BMVehiclePartsType.BODY] = 20000000;   

        // Runs before the ID lists are filled, so it depends only on m_ArrayParts.
        CreateVehicle();

        CollectBodyID();
        CollectWheelID();
        CollectWingID();
        CollectPaintID();
        CollectCostumeID();
    }

    void CollectBodyID()
    {
        // Clearing first keeps repeated calls from adding duplicate entries.
        m_ListIDBody.Clear();

        // Probes every 100th ID, so 20000000 up to 20099900 is 1000 lookups. It keeps, in
        // ascending order, only the IDs that ZpItemDB contains.
        for (int ID = 20000000; ID < 20100000; ID += 100)
        {
            if (ZpItemDB.Instance.Contains(ID))
            {
                m_ListIDBody.Add(ID);
            }
        }
    }

    void CollectWheelID()
    {
        m_ListIDWheel.Clear();

        for (int ID = 20600000; ID < 20700000; ID += 100)
        {
            if (ZpItemDB.Instance.Contains(ID))
            {
                m_ListIDWheel.Add(ID);
            }
        }
    }

    void CollectWingID()
    {
        m_ListIDWing.Clear();

        for (int ID = 20300000; ID < 20400000; ID += 100)
        {
            if (ZpItemDB.Instance.Contains(ID))
            {
                m_ListIDWing.Add(ID);
            }
        }
    }

    void CollectPaintID()
    {
        m_ListIDPaint.Clear();

        for (int ID = 20900000; ID < 21000000; ID += 100)
        {
            if (ZpItemDB.Instance.Contains(ID))
            {
                m_ListIDPaint.Add(ID);
            }
        }
    }

    void CollectCostumeID()
    {
        m_ListIDCostume.Clear();

        // This range is three times as wide, so it takes 3000 lookups.
        for (int ID = 10100000; ID < 10400000; ID += 100)
        {
            if (ZpItemDB.Instance.Contains(ID))
            {
                m_ListIDCostume.Add(ID);
            }
        }
    }

    void CreateVehicle()
    {
        // Any previous vehicle is destroyed before rebuilding. Destroy is deferred to the end of
        // the frame, so the old object briefly exists beside the new one.
        if (m_Vehicle)
        {
            Destroy(m_Vehicle);
        }

        m_Vehicle = ZpFactory.CreateVehicle(m_ArrayParts, BMPlayerType.DISPLAY, false, 1);
        m_Vehicle.transform.position = Vector3.zero;
    }
}

using UnityEngine;

/// <summary>
/// A vehicle event addressed to one vehicle's GameObject. It goes out through the notification
/// center as "VEHICLE_NOTIFICATION"; every observer gets it and keeps only the ones for its own
/// vehicle.
/// </summary>
public class ZpVehicleNotify
{
	public GameObject		m_GameObject;
	public ZpVehicleEvent	m_Event;

	/// <summary>
	/// The first value goes to m_ValueINT or m_ValueFLT and the second to m_ValueINT1 or
	/// m_ValueFLT1, by their type.
	/// </summary>
	public static void SendNotify(ZpVehicleEvent.Type InType, GameObject InObject)
	{
		Send(InObject, ZpVehicleEvent.Create(InType));
	}

	public static void SendNotify(ZpVehicleEvent.Type InType, GameObject InObject, int InValue)
	{
		ZpVehicleEvent AEvent = ZpVehicleEvent.Create(InType);
		AEvent.m_ValueINT = InValue;
		Send(InObject, AEvent);
	}

	public static void SendNotify(ZpVehicleEvent.Type InType, GameObject InObject, float InValue)
	{
		ZpVehicleEvent AEvent = ZpVehicleEvent.Create(InType);
		AEvent.m_ValueFLT = InValue;
		Send(InObject, AEvent);
	}

	public static void SendNotify(ZpVehicleEvent.Type InType, GameObject InObject, int InValue, int InValue1)
	{
		ZpVehicleEvent AEvent = ZpVehicleEvent.Create(InType);
		AEvent.m_ValueINT = InValue;
		AEvent.m_ValueINT1 = InValue1;
		Send(InObject, AEvent);
	}

	public static void SendNotify(ZpVehicleEvent.Type InType, GameObject InObject, float InValue, float InValue1)
	{
		ZpVehicleEvent AEvent = ZpVehicleEvent.Create(InType);
		AEvent.m_ValueFLT = InValue;
		AEvent.m_ValueFLT1 = InValue1;
		Send(InObject, AEvent);
	}

	public static void SendNotify(ZpVehicleEvent.Type InType, GameObject InObject, float InValue, int InValue1)
	{
		ZpVehicleEvent AEvent = ZpVehicleEvent.Create(InType);
		AEvent.m_ValueFLT = InValue;
		AEvent.m_ValueINT1 = InValue1;
		Send(InObject, AEvent);
	}

	static void Send(GameObject InObject, ZpVehicleEvent InEvent)
	{
		ZpVehicleNotify ANotify = new ZpVehicleNotify();
		ANotify.m_GameObject = InObject;
		ANotify.m_Event = InEvent;
		ZpNotificationCenter.instance.PostNotification("VEHICLE_NOTIFICATION", ANotify);
	}
}

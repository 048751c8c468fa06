/*
 * Collects GameObjects as receivers and broadcasts vehicle events to them through Unity's
 * SendMessage to the method named in s_EventFunctionName. Receivers without that method are
 * skipped without an error. The INT and collide helpers build an event, store their value in
 * m_ValueINT (a collision kind is cast to int), and send it through the event overload.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZpVehicleEventHandler
{
	// constants
	private const string s_EventFunctionName = @"ProcessVehicleEvent";
	
	// variables
	private List<GameObject> m_ListDest;
	
	// functions
	public ZpVehicleEventHandler()
	{
		m_ListDest = new List<GameObject>();
	}

	public void Register(GameObject InAdd)
	{
		// Duplicates are rejected, so each registered object receives an event once per send.
		if (!m_ListDest.Contains(InAdd))
			m_ListDest.Add(InAdd);
	}

	public void Unregister(GameObject InDelete)
	{
		if (m_ListDest.Contains(InDelete))
			m_ListDest.Remove(InDelete);
	}

	public void SendEventMessage(ZpVehicleEvent InEvent)
	{
		// The check uses enum order, so any type declared between REVERSED_ON and REVERSED_OFF is
		// also logged.
		if (InEvent.m_Type >= ZpVehicleEvent.Type.REVERSED_ON && InEvent.m_Type <= ZpVehicleEvent.Type.REVERSED_OFF) {
			ZpLog.Normal (ZpLog.E_Category.None, InEvent.m_Type.ToString ());
		}
		foreach(GameObject AObject in m_ListDest)
		{
            // Unity's null check also skips objects that were destroyed without being
            // unregistered.
            if (AObject != null) { 
			    AObject.SendMessage(s_EventFunctionName, InEvent, SendMessageOptions.DontRequireReceiver);
            }
		}
	}

	public void SendEventMessage(ZpVehicleEvent.Type InType)
	{
		foreach(GameObject AObject in m_ListDest)
		{
            if (AObject != null) { 
			    // A new event is created for each receiver.
			    AObject.SendMessage(s_EventFunctionName, ZpVehicleEvent.Create(InType), SendMessageOptions.DontRequireReceiver);
            }
		}
	}

	public void SetEventMessageINT(ZpVehicleEvent.Type InType, int InValueINT)
	{
		ZpVehicleEvent AEvent = ZpVehicleEvent.Create(InType);
		AEvent.m_ValueINT = InValueINT;
		
		SendEventMessage(AEvent);
	}
	
	public void SetEventMessageCollide(CollisionEvent InType)
	{
		ZpVehicleEvent AEvent = ZpVehicleEvent.Create(ZpVehicleEvent.Type.COLLIDE);
		AEvent.m_ValueINT = (int) InType;
		
		SendEventMessage(AEvent);
	}
}

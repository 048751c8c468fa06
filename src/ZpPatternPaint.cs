/*
 * Applies a timed paint effect to a target vehicle through a LATENCY, ACTIVATE, DISAPEAR sequence
 * of coroutines chosen by state name. Start hides the object, registers it as the vehicle's paint
 * and begins LATENCY, which waits zero seconds. ACTIVATE posts the paint event. When the target is
 * not the local vehicle, it shows the object, attaches it and plays its animation for the paint
 * time; for the local vehicle it keeps the object hidden for that time. DISAPEAR posts the end
 * event, clears the vehicle's reference, detaches and destroys the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZpPatternPaint : ZpPatternItemBase
{
	// state of pattern
	public enum State
	{
		LATENCY,
		ACTIVATE,
		DISAPEAR,
		DISAPEAR2,
	}
	private State m_eState;
	private State m_StateStart;

	// time of paint affection
	public float m_PaintTime = 5f;

	// time to wait until activate
	public const float m_LatencyTime = 0f;

	// reference to upgraded version
	public bool m_Upgrade;

	/// <summary>
	/// Holds the layers saved when the object is moved to the hide layer, so RestoreLayerWithBackup
	/// can show it again.
	/// </summary>
	private List<ZpUtility.LayerBackup> m_ListLayerBackup = new List<ZpUtility.LayerBackup>();

    public static void Spawn(GameObject InPrefab, ZpVehicleBase InFromVehicle, ZpVehicleBase InTargetVehicle, float InLifeTime)
	{
		// InPrefab and InTargetVehicle must be non-null, and the prefab must carry a
		// ZpPatternPaint component, because none of them is checked before use.
		GameObject NewPatternGB = (GameObject)GameObject.Instantiate(InPrefab, InTargetVehicle.transform.position, InTargetVehicle.transform.rotation);
		ZpPatternPaint NewPattern = NewPatternGB.GetComponent<ZpPatternPaint>();
		NewPattern.m_ItemType = BMItemType.PAINT;
		// No LifeTime
		if (NewPattern.m_Upgrade == true)
			NewPattern.m_PaintTime = ZpItemPaint.ms_ItemDefault.m_PaintTimeUpgrade;
		else
			NewPattern.m_PaintTime = ZpItemPaint.ms_ItemDefault.m_PaintTime;
		NewPattern.FromVehicle = InFromVehicle;
		NewPattern.TargetVehicle = InTargetVehicle;
	}

	private void NextState()
	{
		System.Type c = this.GetType();
		string MethodName = m_eState.ToString() + "_STATE";
		System.Reflection.MethodInfo mi = c.GetMethod(MethodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
		StartCoroutine((IEnumerator)mi.Invoke(this, null));
	}

	public void SetNextState(State InNext)
	{
		m_eState = InNext;
	}

	void Start()
	{
		ZpUtility.ChangeLayerWithBackupAll(this.gameObject, ZpGameGlobals.m_LayerHide, ref m_ListLayerBackup);

		// Owner Item Paint
		if (TargetVehicle != null)
		{
			// DISAPEAR_STATE clears this reference again.
			TargetVehicle.m_ListItemAffectedPaint = this;
		}

		SetNextState(State.LATENCY);
		NextState();
	}

	// Cleanup
	public override void OnStop()
	{
		// This prevents a second DISAPEAR_STATE from starting when OnStop arrives during cleanup.
		if (m_eState == State.DISAPEAR)
			return;

		SetNextState(State.DISAPEAR);
		NextState();
	}
	
	IEnumerator LATENCY_STATE()
	{
		yield return new WaitForSeconds(m_LatencyTime);
		
		SetNextState(State.ACTIVATE);
		NextState();
	}
	
	IEnumerator ACTIVATE_STATE()
	{
		if (TargetVehicle != null)
		{
			if (m_Upgrade == true)
			{
				ZpVehicleNotify Noti = new ZpVehicleNotify();
				Noti.m_GameObject = TargetVehicle.gameObject;
				Noti.m_Event = ZpVehicleEvent.Create(ZpVehicleEvent.Type.ITEM_PAINT_PAINT_UPGRADE);
				ZpNotificationCenter.instance.PostNotification("VEHICLE_NOTIFICATION", Noti);
			}
			else
			{
				ZpVehicleNotify Noti = new ZpVehicleNotify();
				Noti.m_GameObject = TargetVehicle.gameObject;
				Noti.m_Event = ZpVehicleEvent.Create(ZpVehicleEvent.Type.ITEM_PAINT_PAINT);
				ZpNotificationCenter.instance.PostNotification("VEHICLE_NOTIFICATION", Noti);
			}
			
			// 게스트인 경우  카트에 붙이고
			if (TargetVehicle.IsVehicleLocal() == false)
			{
				// Only the client whose vehicle threw the paint reports the successful hit.
				if (FromVehicle.IsVehicleLocal())
					SendSuccedMessage(BMItemType.PAINT, TargetVehicle);
				
				ZpUtility.RestoreLayerWithBackup(this.gameObject, ref m_ListLayerBackup);
				
				gameObject.animation.Play();
				
				float StartTime = Time.realtimeSinceStartup;
				AttachTargetVehicle(gameObject);
				// This waits in real time, while the local branch below uses WaitForSeconds, which
				// follows Time.timeScale.
				while (Time.realtimeSinceStartup - StartTime < m_PaintTime)
				{
					yield return new WaitForFixedUpdate();
				}
			}
			else
			{
				ZpUtility.ChangeLayerWithBackupAll(this.gameObject, ZpGameGlobals.m_LayerHide, ref m_ListLayerBackup);
				yield return new WaitForSeconds(m_PaintTime);
			}
		}
		
		// This is also reached directly when TargetVehicle is null, so cleanup runs without any
		// paint event being posted.
		SetNextState(State.DISAPEAR);
		NextState();
	}
	
	IEnumerator DISAPEAR_STATE()
	{		
		if (TargetVehicle != null)
		{
			ZpVehicleNotify Noti = new ZpVehicleNotify();
			Noti.m_GameObject = TargetVehicle.gameObject;
			Noti.m_Event = ZpVehicleEvent.Create(ZpVehicleEvent.Type.ITEM_PAINT_CAMERA_PAINT_END);
			ZpNotificationCenter.instance.PostNotification("VEHICLE_NOTIFICATION", Noti);
			TargetVehicle.m_ListItemAffectedPaint = null;
		}
		DetachTargetVehicle(gameObject );
		
		Destroy(this.gameObject);
		yield break;
	}
}

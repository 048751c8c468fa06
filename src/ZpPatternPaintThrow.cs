/*
 * Animates a thrown paint item leaving its thrower and then hands control to the owning item.
 * Throw spawns it at the thrower. THROW_STATE plays the throw clip attached to the thrower for the
 * clip's length. LATENCY_STATE hides it and waits the given latency before sending "Paint" to the
 * owner, and DISAPEAR_STATE destroys it. States are chained by name, so each State value needs a
 * matching private *_STATE coroutine.
 */
using UnityEngine;
using System.Collections;

public class ZpPatternPaintThrow : ZpPatternItemBase
{
	// state of pattern
	public enum State
	{
		THROW,
		LATENCY,
		DISAPEAR,
	}
	private State m_eState;

	// time to wait after item explosion
	float m_LatencyTime;
	
	// animation name played while throw
	public string m_AnimThrow = "ItemFlyF1";

	public static void Throw(GameObject InPrefab, ZpItemBase InOwner, ZpVehicleBase InFromVehicle, float InLatency)
	{
		GameObject NewPatternGB = (GameObject)GameObject.Instantiate(InPrefab, InFromVehicle.transform.position, InFromVehicle.transform.rotation);
		ZpPatternPaintThrow NewPattern = NewPatternGB.GetComponent<ZpPatternPaintThrow>();
		if (NewPattern)
		{
			NewPattern.m_ItemType = BMItemType.PAINT;
			NewPattern.m_Owner = InOwner;
			NewPattern.FromVehicle = InFromVehicle;
			NewPattern.m_LatencyTime = InLatency;
		}
		else
		{
			// A prefab without the component is discarded, but the warning below is still
			// broadcast.
			GameObject.Destroy(NewPatternGB);
		}

		if (InFromVehicle.IsVehicleLocal() == false)
		{
			// A remote thrower triggers a UI warning that carries their player slot.
			ZpEventListener.Broadcast("EVENT_UI_WARNING", new object[]{InFromVehicle.m_PlayerSlot});
		}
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
		SetNextState(State.THROW);
		NextState();
	}


	IEnumerator THROW_STATE()
	{
		float StartTime = Time.realtimeSinceStartup;
		
		float AnimTime = animation[m_AnimThrow].length;
		gameObject.animation.CrossFade(m_AnimThrow);
		
		AttachFromVehicle(gameObject);
		
		while (m_eState == State.THROW)
		{
			// This is measured in real time against the clip length, so a 1.5 s clip keeps the
			// object attached for about 1.5 s.
			if (Time.realtimeSinceStartup - StartTime > AnimTime)
			{
				SetNextState(State.LATENCY);
				break;
			}
			yield return new WaitForFixedUpdate();
		}
		
		DetachFromVehicle(gameObject);

		NextState();
	}


	IEnumerator LATENCY_STATE()
	{
		ZpUtility.EnableRendererRecursive(gameObject, false);
		yield return new WaitForSeconds(m_LatencyTime);
		
		// target
		if (m_Owner != null)
			m_Owner.SendMessage("Paint", SendMessageOptions.DontRequireReceiver);
		
		SetNextState(State.DISAPEAR);
		NextState();
	}
	
	IEnumerator DISAPEAR_STATE()
	{		
		Destroy(this.gameObject);
		yield break;
	}
}

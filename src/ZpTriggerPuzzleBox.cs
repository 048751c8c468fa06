/*
 * Works as a single-use puzzle pickup for the local vehicle. On enter or stay during ON_GAME, an
 * active box clears its flag and sends a pickup request over the network when one exists. It then
 * hides its child mesh renderers and runs the base enter handling. Contacts from non-local
 * vehicles leave the box active. Nothing in this class sets the flag back to true, and
 * GetTriggerActive exposes it.
 */
using UnityEngine;

public class ZpTriggerPuzzleBox : ZpTrigger
{ 
	private bool m_TriggerActive = true;
		
	void Start ()
	{
		Animation AInChild = GetComponentInChildren<Animation>();
		if(AInChild)
		{
			AInChild.animation.Play();	
		}
	}
	
	void Update () {
		
	}
	
	/// <summary>
	/// Stores the flag and switches off every MeshRenderer under this object.
	/// </summary>
	void Enable(bool InEnable)
	{
		m_TriggerActive = InEnable;
		
		MeshRenderer[] AnimalMeshRenderer = GetComponentsInChildren<MeshRenderer>();		
		for(int i = 0;i < AnimalMeshRenderer.Length;++i)
		{
			AnimalMeshRenderer[i].enabled = false;
		}		
	}
	
	public bool GetTriggerActive()
	{
		return m_TriggerActive;	
	}
	
	public void OnTriggerEnter( Collider InColliider )
	{	
		if(m_TriggerActive == false)			// Activate 실행중인데 다시 Activate 방지.....
			return;
		
		if(!ZpGameGlobals.m_ScriptGM.IsGameState(ZpGameMaster.GameState.ON_GAME))
			return;
		
		ZpVehicleBase AVehicleScript = ZpGameGlobals.GetVehicleScript( InColliider.attachedRigidbody.gameObject );
		if(!AVehicleScript)
			return;
		
		if(!AVehicleScript.IsVehicleLocal())
		{
			return;
		}
		// The flag is cleared before the network call, so a stay callback in the same contact
		// cannot send a second pickup.
		m_TriggerActive = false;
		
		//퍼즐 박스 Pickup
		if(ZpGlobals.Network)
		{
			ZpGlobals.Network.SendTCP_PickUpPuzzleItem();
		}
		
		Enable(false);
		
		base.OnTriggerEnter(InColliider);
	}

	public void OnTriggerStay( Collider InColliider )
	{
		if(m_TriggerActive == false)			// Activate 실행중인데 다시 Activate 방지.....
			return;
		
		if(!ZpGameGlobals.m_ScriptGM.IsGameState(ZpGameMaster.GameState.ON_GAME))
			return;
		
		ZpVehicleBase AVehicleScript = ZpGameGlobals.GetVehicleScript( InColliider.attachedRigidbody.gameObject );
		if(!AVehicleScript)
			return;
		
		if(!AVehicleScript.IsVehicleLocal())
		{
			return;
		}
		m_TriggerActive = false;
		
		//퍼즐 박스 Pickup
		if(ZpGlobals.Network)
		{
			ZpGlobals.Network.SendTCP_PickUpPuzzleItem();
		}
		
		Enable(false);
		
		// Stay reuses the base enter handling, so either path gives the same base behaviour.
		base.OnTriggerEnter(InColliider);
	}
}

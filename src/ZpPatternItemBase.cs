/*
 * Shared base for item effect components. It holds the item type, the priority, the owning item,
 * the vehicle that used the item and the vehicle it targets, plus optional effect emitters and
 * objects that Start switches off. Subclasses use the attach and detach helpers to parent effects
 * to either vehicle. They call SendSuccedMessage to post a success notification and a UI splash
 * for the hit vehicle's slot. When m_IsNeedInput is true, Update polls the local vehicle's reduce
 * flag and, once set, updates the reduce counters and calls the overridable OnReduceEffect hook.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZpPatternItemBase : MonoBehaviour 
{
    /// <summary>
    /// END marks an item type that has not been assigned.
    /// </summary>
    public BMItemType m_ItemType = BMItemType.END;
    /// <summary>
    /// Subclasses may overwrite this; the banana sets it to 1 in Start.
    /// </summary>
    public int m_Priority = 0;
    public bool m_IsNeedInput = false;

	/// <summary>
	/// Both arrays are switched together by SetOptionalEffectState and SetOptionalEffectEmitState;
	/// an empty array does nothing.
	/// </summary>
	public ParticleEmitter [] m_ArrayOptionalEffect;
    public GameObject[] m_ArrayOptionalObject;

    protected ZpItemBase m_Owner;

	/// <summary>
	/// Written only by InputUpdate when a reduce request arrives.
	/// </summary>
	protected float m_CurrentReduceTime = 0.0f;
	protected int   m_CurrentReduceKeyUp = 0;
    protected bool  m_IsInterrupt;
    /// <summary>
    /// Set through SetIsItemDeffence, which ZpEventListener can call by name.
    /// </summary>
    protected bool  m_IsDefence;

	private ZpVehicleBase	m_TargetVehicle;
	private ZpVehicleBase	m_FromVehicle;

	public ZpVehicleBase TargetVehicle 
	{
		get { return m_TargetVehicle; }
		set { m_TargetVehicle = value; }
	}
	
	public ZpVehicleBase FromVehicle
	{
		get
		{
			return m_FromVehicle;
		}
		set
		{
			m_FromVehicle = value;
		}
	}

	protected virtual void Start ()
	{
		SetOptionalEffectState(false);
	}

    /// <summary>
    /// Toggles every optional emitter and object, restarting child particles with the Shuriken
    /// helper.
    /// </summary>
    protected void SetOptionalEffectState(bool InState)
	{
        foreach (ParticleEmitter ParticleEmit in m_ArrayOptionalEffect)
        {
            ZpUtility.SetActiveSelf(ParticleEmit.gameObject, InState);
        }

        foreach( GameObject AniObject in m_ArrayOptionalObject)
	    {
            AniObject.SetActive(InState);
            ZpUtility.ShurikenEmitChildren(AniObject, true);
	    }
	}
    /// <summary>
    /// Same as SetOptionalEffectState except that child particles are restarted with EmitChildren.
    /// </summary>
    protected void SetOptionalEffectEmitState(bool InState)
    {
        foreach (ParticleEmitter ParticleEmit in m_ArrayOptionalEffect)
        {
            ZpUtility.SetActiveSelf(ParticleEmit.gameObject, InState);
        }

        foreach (GameObject AniObject in m_ArrayOptionalObject)
        {
            AniObject.SetActive(InState);
            ZpUtility.EmitChildren(AniObject, true);
        }
    }

    public virtual void OnStop()
    {

    }

    public virtual void Update () 
    {
        if (m_IsNeedInput == true)
        {
            InputUpdate();
        }
	}

    private void InputUpdate()
    {
        // Reacts only when the targeted vehicle is the local player's.
        if (m_TargetVehicle && m_TargetVehicle.IsVehicleLocal())
        {
            if (ZpGameGlobals.GetVehicleLOCAL().m_ItemAffectedReduceTime)
            {
                // Counts one step per request but is capped at m_MaxReduceKeyCount + 30; with a
                // maximum of 10 it stays at 40.
                m_CurrentReduceKeyUp ++;

                if (m_CurrentReduceKeyUp > m_Owner.m_MaxReduceKeyCount + 30)
                {
                    m_CurrentReduceKeyUp = m_Owner.m_MaxReduceKeyCount + 30;
                }

                // Each request resets both timers to the same fixed values.
                m_Owner.m_MaxReduceTime = 3.0f;
                m_CurrentReduceTime = 5.0f;
                ReduceEffect();
                // Clearing the flag ensures each request is handled only once.
                ZpGameGlobals.GetVehicleLOCAL().m_ItemAffectedReduceTime = false;
            }
        }
    }

    /// <summary>
    /// Public entry point to the subclass hook OnReduceEffect.
    /// </summary>
    public void ReduceEffect()
    {
        OnReduceEffect();
    }

    protected virtual void OnReduceEffect() 
    { 
    }
	
	/// <summary>
	/// Snaps the object to the target's pose before parenting it, so it follows with zero local
	/// offset. Does nothing if either the object or the target is missing.
	/// </summary>
	protected void AttachTargetVehicle(GameObject InAttachObject)
	{
		if (InAttachObject && TargetVehicle)
		{
			InAttachObject.transform.position = TargetVehicle.transform.position;
			InAttachObject.transform.rotation = TargetVehicle.transform.rotation;
			InAttachObject.transform.parent = TargetVehicle.transform;
		}
	}
	
	protected void DetachTargetVehicle(GameObject InAttachObject)
	{
		if (InAttachObject)
		{
			InAttachObject.transform.parent = null;
		}
	}
	
	/// <summary>
	/// Puts an avatar that a turtle freed back under the target vehicle's avatar root: scale reset
	/// first, then the local pose zeroed so it sits exactly on the root.
	/// </summary>
	protected void ReattachAvatar(Transform InAvatar)
	{
		InAvatar.localScale = new Vector3(1f, 1f, 1f);
		InAvatar.parent = TargetVehicle.m_ObjectAvatarRoot.transform;
		InAvatar.localPosition = Vector3.zero;
		InAvatar.localRotation = Quaternion.identity;
		ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_ANI_DRIVE_TURTLE_END, TargetVehicle.m_GameObj);
	}
	
	protected void AttachFromVehicle(GameObject InAttachObject)
	{
		if (InAttachObject && FromVehicle)
		{
			InAttachObject.transform.position = FromVehicle.transform.position;
			InAttachObject.transform.rotation = FromVehicle.transform.rotation;
			InAttachObject.transform.parent = FromVehicle.transform;
		}	
	}

    protected void SelectAttachFromVehicle(GameObject InAttachObject, string InName, bool Inparent)
    {
        // Looks up a child by name under the thrower's m_BodyRoot and copies its pose. Parenting
        // happens only when Inparent is true.
        if (InAttachObject && FromVehicle)
        {
			Transform TargetTransform = ZpUtility.FindGameObjectByNameRecursive(
			                                                                    FromVehicle.m_BodyRoot.gameObject, InName).transform;
            InAttachObject.transform.position = TargetTransform.position;
            InAttachObject.transform.rotation = TargetTransform.rotation;

            if (Inparent)
            {
                InAttachObject.transform.parent = TargetTransform.transform;
            }
        }
    }

	protected void DetachFromVehicle(GameObject InAttachObject)
	{
		if (InAttachObject)
		{
			InAttachObject.transform.parent = null;
		}	
	}

    /// <summary>
    /// Posts a global success notification, then, if a target is given, broadcasts its player slot
    /// as a one-element list with the owner's upgraded flag.
    /// </summary>
    protected void SendSuccedMessage(BMItemType InType, ZpVehicleBase InTargetVehicle)
    {
        ZpNotificationCenter.instance.PostNotification("SUCCESS_ITEM_MESSAGE", InType);

        if (InTargetVehicle)
        {
            List<int> PlayerSlots = new List<int>();

            PlayerSlots.Add(InTargetVehicle.m_PlayerSlot);
            ZpEventListener.Broadcast("EVENT_UI_SPLASH_ATTACK_TARGET",
                PlayerSlots, InType,  m_Owner ? m_Owner.m_Upgraded : false);
        }
    }
    
    protected void SetIsItemDeffence(bool InIsDefence)
    {
        m_IsDefence = InIsDefence;
    }
}

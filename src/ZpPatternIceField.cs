/*
 * Places an ice zone on the track that freezes vehicles entering its capture sphere. Spawn
 * instantiates it facing into the surface normal, attaches a ZpTrackObject marked as an item, and
 * stores the source vehicle, lifetime, upgrade flag, field ID and buildup value. Start sizes the
 * sphere collider and lifts the object along the normal, then starts the name-matched state
 * coroutines. ACTIVATE waits out the lifetime in scaled time. DISAPEAR hides the ice, shrinks the
 * projector, ends capture halfway through m_DispearTime, removes the track object from the pool
 * and destroys the field. OnTriggerEnter sends the freeze event to qualifying vehicles and credits
 * the source vehicle.
 */
using System.Collections;
using UnityEngine;

public class ZpPatternIceField : ZpPatternItemBase
{
    public enum State
    {
        ACTIVATE = 0,

        DISAPEAR = 1
    }

    public GameObject          m_IceObject                 = null;
    public ParticleEmitter     m_Effect                    = null;
    public float               m_HeightProject             = 8.0f;
    /// <summary>
    /// Start applies this as the sphere collider radius that defines the capture zone.
    /// </summary>
    public float               m_CaptureRadius             = 3.0f;

    private State               m_eState;
    private Vector3             m_Normal;
    /// <summary>
    /// Infinity applies only when Spawn did not run. Spawn always replaces it when the component is
    /// found.
    /// </summary>
    private float               m_LifeTime                  = Mathf.Infinity;
    /// <summary>
    /// Length of the fade in unscaled seconds. Capture stays on for its first half, so 0.5 s with
    /// the default value.
    /// </summary>
    private float               m_DispearTime               = 1.0f;
    /// <summary>
    /// OnTriggerEnter captures vehicles only while this flag is true.
    /// </summary>
    private bool                m_IsCaptureState;
    private bool                m_Upgrade;
    /// <summary>
    /// Copied onto each captured vehicle's m_ItemAffectedIceFieldID.
    /// </summary>
    public int                m_FieldID;
    /// <summary>
    /// Sent with the collide event and with the multiplayer use message.
    /// </summary>
    private float               m_buildupvalue;

    // Factory function
    public static void Spawn
    (
        GameObject InPrefab                     ,
        ZpVehicleBase InFromVehicle             ,
        Vector3 InPosition                      ,
        Vector3 InNormal                        ,
        float InLifeTime                        ,
        bool InUpgrade,
        int fid,
        float buildupvalue
    )
    {
        GameObject v_Copy   = Instantiate(InPrefab, InPosition, Quaternion.identity) as GameObject;
        ZpPatternIceField   v_Pattern   = v_Copy.GetComponent<ZpPatternIceField>();
        // Points forward into the surface. For example, normal (0,1,0) makes the object look
        // straight down.
        v_Copy.transform.LookAt( v_Copy.transform.position - InNormal );

        // TrackObject automatic add component.
        ZpTrackObject v_TrackObj = v_Copy.AddComponent<ZpTrackObject>();
        if( v_TrackObj != null )
        {
            v_TrackObj.m_IsItem                 = true;
            v_TrackObj.m_OffsetVehicleWidth     = 0.1f;
        }

        // When the prefab lacks this component, the copy still exists with its track object, but
        // none of these fields are set.
        if ( v_Pattern != null )
        {
            v_Pattern.m_ItemType    = BMItemType.ICEBALL;
            v_Pattern.FromVehicle   = InFromVehicle;
            v_Pattern.m_LifeTime    = InLifeTime;
            v_Pattern.m_Normal      = InNormal;
            v_Pattern.m_Upgrade     = InUpgrade;
            v_Pattern.m_FieldID     = fid;
            v_Pattern.m_buildupvalue = buildupvalue;
        }
    }

    private void NextState()
    {
        string MethodName   = m_eState.ToString() + "_STATE";
        System.Reflection.MethodInfo Method = GetType().GetMethod( MethodName, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static );
        StartCoroutine( (IEnumerator)Method.Invoke( this , null ) );
    }

    public void SetNextState( State InNext )
    {
        m_eState    = InNext;
    }

	private void Start ()
    {
        SphereCollider  Col = gameObject.GetComponent<SphereCollider>();
        if( Col != null )
        {
            Col.radius  = m_CaptureRadius;
        }

        // The object is raised a fixed 16.5 units whatever the normal's length. For example,
        // normal (0,2,0) moves it 16.5 units up.
        transform.position = transform.position + m_Normal.normalized * 16.5f;

        SetNextState( State.ACTIVATE );
        NextState();
	}

    private IEnumerator ACTIVATE_STATE()
    {
        // Uses scaled Time.time, unlike the unscaled fade in DISAPEAR_STATE.
        float   StartTime   = Time.time;
        m_IsCaptureState    = true;

        if( ( FromVehicle != null ) && ( FromVehicle.IsVehicleLocal() == true ) && ( ZpGameGlobals.m_ScriptSC != null ) )
        {
            ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.ICEBALL_BOMB);
        }

        while( m_eState == State.ACTIVATE )
        {
            if( Time.time - StartTime > m_LifeTime )
            {
                SetNextState( State.DISAPEAR );
                break;
            }

            yield return new WaitForFixedUpdate();
        }

        NextState();
    }

    private IEnumerator DISAPEAR_STATE()
    {
        // With the default m_DispearTime of 1.0, each 0.02 s step shrinks the projector by 0.2. A
        // size of 2.0 drops below 0.5 after eight steps, and then the reference is dropped so
        // shrinking stops.
        float       TimeSlice       = 0.02f;
        float       StartTime       = Time.realtimeSinceStartup;

        ParticleEmitter[] ArrayEmitter    = GetComponentsInChildren<ParticleEmitter>();
        ZpUtility.EmitParticleArray( ArrayEmitter , false );

        Projector   AProjector      = gameObject.GetComponent<Projector>();

        // Capture is switched back on at the start of the fade, so vehicles entering early in the
        // fade are still frozen.
        m_IsCaptureState            = true;

        if( m_IceObject != null )
        {
            Renderer[ ] ArrayRenderer   = m_IceObject.GetComponentsInChildren<Renderer>();
            foreach( Renderer ARenderer in ArrayRenderer )
            {
                ARenderer.enabled   = false;
            }
        }

        if( m_Effect != null )
        {
            m_Effect.emit    = false;
        }

        while( m_eState == State.DISAPEAR )
        {
            if( AProjector != null )
            {
                AProjector.orthoGraphicSize -= m_DispearTime * TimeSlice * 10.0f;
                if( AProjector.orthoGraphicSize < 0.5f )
                {
                    AProjector  = null;
                }
            }

            if( Time.realtimeSinceStartup - StartTime > m_DispearTime / 2.0f )
            {
                m_IsCaptureState    = false;
            }

            if( Time.realtimeSinceStartup - StartTime > m_DispearTime )
            {
                break;
            }

            yield return new WaitForSeconds( TimeSlice );
        }

        // Uses the pool from the global manager when one exists, otherwise searches the scene for
        // a ZpTrackObjectPool.
        ZpTrackObjectPool trackObjPool = ZpGameGlobals.m_ScriptWPM != null ? ZpGameGlobals.m_ScriptWPM.m_TrackObjPool : FindObjectOfType(typeof(ZpTrackObjectPool)) as ZpTrackObjectPool;
        if( trackObjPool != null )
            trackObjPool.RemoveTrackObject( gameObject.GetComponent<ZpTrackObject>() );

        Destroy( gameObject );
    }

    private void OnTriggerEnter( Collider InOther )
    {
        // Only colliders with an attached rigidbody can be captured, and the vehicle script is
        // looked up on that rigidbody's object.
        if( InOther.attachedRigidbody == null )
        {
            return;
        }

        ZpVehicleBase       Vehicle = ZpGameGlobals.GetVehicleScript( InOther.attachedRigidbody.gameObject );
        if( Vehicle == null )
        {
            return;
        }

        bool        IsItemDefence   = Vehicle.IsGuardItem();

        if( IsItemDefence == true )
        {
            ZpVehicleNotify.SendNotify( ZpVehicleEvent.Type.ITEM_HIT_DEFENSE_EFFECT , Vehicle.m_GameObj );
        }

        // Capture needs a locally simulated vehicle with physics enabled and no guard item, while
        // the field is in its capture window.
        bool    OnPhysicsEnable     = ( InOther.attachedRigidbody != null )
                                    && ( Vehicle.IsLocalSimulate() )
                                    && !Vehicle.m_OnPhysicsDisable
                                    && !IsItemDefence
                                    && m_IsCaptureState
                                    ;
        if( OnPhysicsEnable == true )
        {
            Vehicle.m_ItemAffectedIceFieldID   = m_FieldID;

            // Listening for "SetIsItemDeffence" only around the notify limits it to events raised
            // while the collide event is handled. m_IsDefence is read right after.
            ZpEventListener.AddListener("SetIsItemDeffence", this);
            // An upgraded field sends the ice-ball collide event instead of the ice-field one.
            ZpVehicleNotify.SendNotify( m_Upgrade ? ZpVehicleEvent.Type.ITEM_ICE_BALL_COLLIDE : ZpVehicleEvent.Type.ITEM_ICE_FIELD_COLLIDE , Vehicle.gameObject , m_buildupvalue );
            ZpEventListener.RemoveListener("SetIsItemDeffence", this);

            // In multiplayer, the use is broadcast with the captured vehicle's slot in both slot
            // positions.
            if (ZpGameGlobals.OnMultiPlay())
                ZpEventListener.Broadcast("SendTCP_UseItem", 3, Vehicle.m_PlayerSlot, Vehicle.m_PlayerSlot, m_Upgrade, m_buildupvalue);

            // The source vehicle is credited only when the hit was not defended. The success
            // message goes to a local source, and the success animation plays when the source is
            // simulated locally.
            if ( !m_IsDefence && FromVehicle != null )
            {
                if ( FromVehicle.IsVehicleLocal() == true )
                {
                    SendSuccedMessage( BMItemType.ICEBALL , Vehicle );
                }

                if ( FromVehicle.IsLocalSimulate() == true )
                {
                    ZpVehicleNotify.SendNotify( ZpVehicleEvent.Type.ITEM_ANI_RESULT_SUCCESS1 , FromVehicle.m_GameObj );
                }
            }
        }
    }
}

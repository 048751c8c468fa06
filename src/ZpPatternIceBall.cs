/*
 * Runs a launched ball that rolls along road surfaces for a set lifetime, then bursts, reports
 * where it came down, and removes itself. Launch instantiates the prefab and fills in its
 * velocity, lifetime, source vehicle and owner item, and Start later applies these to the
 * rigidbody. States run as coroutines found by name: NextState starts the method named after
 * m_eState, and each state sets the next state before calling NextState. FixedUpdate,
 * OnCollisionExit and the trigger delegates share m_LastGroundNormal and m_RoadParticle, which
 * keep the ball pressed to the track and the road dust following it.
 */
using System.Collections;
using UnityEngine;

public class ZpPatternIceBall : ZpPatternItemBase
{
    public enum State
    {
        ACTIVATE = 0,

        DISAPEAR = 1
    }

    public GameObject   m_PrefabExplsion;
    public GameObject   m_PrefabRoadParticle;
    public float        m_EffectLifeTime            = 2.0f;
    public AudioSource  m_SoundCollide;

    /// <summary>
    /// NextState builds a method name from this value, so each enum member needs a private instance
    /// method called NAME_STATE.
    /// </summary>
    private State               m_eState;
    private Vector3             m_InitialVelocityPerSec;
    /// <summary>
    /// Launch sets this and Start applies it to the rigidbody, so Launch's values must be in place
    /// before Start runs on the next frame.
    /// </summary>
    private Vector3             m_InitialVelocity;
    private float               m_LifeTime;
    private GameObject          m_RoadParticle;
    /// <summary>
    /// Ground raycasts point along the negation of this normal. It starts as the source vehicle's
    /// up vector and is refreshed from road hits in FixedUpdate and from contacts in
    /// OnCollisionExit.
    /// </summary>
    private Vector3             m_LastGroundNormal;
    private ZpTargetVolume      m_EffectTarget;

    /// <summary>
    /// Creates the ball and fills in its fields without returning anything. If the prefab has no
    /// ZpPatternIceBall component, the copy is destroyed and nothing is launched.
    /// </summary>
    public static void Launch
    (
        GameObject      InPrefab        ,
        Vector3         InPosition      ,
        Quaternion      InRotation      ,
        Vector3         InVelocityDirection     ,
        ZpVehicleBase   InFromVehicle   ,
        float           InLifeTime      ,
        ZpItemBase      InOwner
    )
    {
        GameObject  Copy    = Instantiate( InPrefab , InPosition , InRotation ) as GameObject;
        ZpPatternIceBall   Pattern  = Copy.GetComponent<ZpPatternIceBall>();
        if( Pattern == null )
        {
            Destroy( Copy );
            return;
        }

        Pattern.m_ItemType          = BMItemType.ICEBALL;
        Pattern.m_InitialVelocity   = InVelocityDirection;
        Pattern.m_LifeTime          = InLifeTime;
        Pattern.FromVehicle         = InFromVehicle;
        Pattern.m_Owner             = InOwner;
    }

    /// <summary>
    /// Example: ACTIVATE becomes "ACTIVATE_STATE", which is found by reflection and started as a
    /// coroutine. Renaming a state without renaming its method breaks this link.
    /// </summary>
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

	/// <summary>
	/// Stops the warning sound on every destroy, because DISAPEAR_STATE only stops it when the
	/// source vehicle is local.
	/// </summary>
	private void OnDestroy ()
    {
        if (ZpGameGlobals.m_ScriptSC)
        {
            ZpGameGlobals.m_ScriptSC.StopSoundFx(SOUND_FX.ICEBALL_UP_WARNING);
        }
	}

	private void Start ()
    {
        // Lifting the cap keeps the spin of 10 around the right axis, set below, from being
        // clamped by the default limit.
        rigidbody.maxAngularVelocity    = float.PositiveInfinity;
        rigidbody.velocity              = m_InitialVelocity;
        rigidbody.angularVelocity       = transform.right * 10.0f;

        if( FromVehicle != null )
        {
            m_LastGroundNormal  = FromVehicle.transform.up;
        }

        // The dust is a separate object that starts with emission off. The trigger delegates move
        // it to the ball and switch emission on or off.
        m_RoadParticle  = Instantiate( m_PrefabRoadParticle , transform.position , transform.rotation ) as GameObject;
        if( m_RoadParticle != null )
        {
            ZpUtility.EmitChildren( m_RoadParticle , false );
        }

        // A ZpTargetVolume must exist among the children, because its trigger callbacks are routed
        // to the three delegates below.
        m_EffectTarget  = gameObject.GetComponentInChildren<ZpTargetVolume>();
        m_EffectTarget.m_TriggerEnter   = DelegateEffectTriggerEnter;
        m_EffectTarget.m_TriggerStay    = DelegateEffectTriggerStay;
        m_EffectTarget.m_TriggerExit    = DelegateEffectTriggerExit;

        SetNextState( State.ACTIVATE );
        NextState();
	}

    private IEnumerator ACTIVATE_STATE()
    {
        // Real time is used, so the lifetime is measured in unscaled seconds and ignores
        // Time.timeScale.
        float   StartTime   = Time.realtimeSinceStartup;

        // The loop ends when the lifetime expires or when SetNextState changes the state from
        // outside. In both cases the explosion plays and whichever state is now set is started.
        while( m_eState == State.ACTIVATE )
        {
            if( Time.realtimeSinceStartup - StartTime > m_LifeTime )
            {
                SetNextState( State.DISAPEAR );
                break;
            }

            yield return new WaitForFixedUpdate();
        }

        // explosion effect
        GameObject  Explosion   = Instantiate( m_PrefabExplsion , transform.position , transform.rotation ) as GameObject;
        ParticleEmitter[]  ArrayEmitter    = Explosion.GetComponentsInChildren<ParticleEmitter>();
        foreach( ParticleEmitter AEmitter in ArrayEmitter )
        {
            AEmitter.Emit();
        }

        NextState();
    }

    private IEnumerator DISAPEAR_STATE()
    {
        if (( FromVehicle != null ) && ( FromVehicle.IsVehicleLocal() ) && ( ZpGameGlobals.m_ScriptSC != null ))
        {
            ZpGameGlobals.m_ScriptSC.StopSoundFx(SOUND_FX.ICEBALL_UP_WARNING);
            ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.ICEBALL_BREAK);
        }

        ZpNotificationCenter.instance.PostNotification("HIDEBACKALERTICON" , null );

        // check ground land
        if( m_Owner != null )
        {
            RaycastHit  HitData = new RaycastHit();

            // Builds a bitmask from the two layer numbers. For example, layers 8 and 9 give 256 |
            // 512 = 768.
            LayerMask   LayerMask   = ( 1 << ZpGameGlobals.m_LayerRoad )
                                    | ( 1 << ZpGameGlobals.m_LayerRoadSide )
                                    ;

            // The ray has unlimited length toward the last known ground. The owner is told about
            // the landing only when the ray actually hits road or roadside.
            bool        IsHitted    = Physics.Raycast( transform.position , -m_LastGroundNormal , out HitData , Mathf.Infinity , LayerMask );
            if( IsHitted == true )
            {
                m_Owner.SendMessage("HitGround", new ZpItemIceBall.DropInfo(HitData.point, HitData.normal, true), SendMessageOptions.DontRequireReceiver);
            }
        }

        // Emission stops here so no dust is produced while the hidden ball waits to be destroyed.
        if (m_RoadParticle != null)
        {
            ZpUtility.EmitChildren(m_RoadParticle, false);
        }

        // Only the renderers are hidden. The object lives on for m_EffectLifeTime before it and
        // the dust object are destroyed.
        ZpUtility.EnableRendererRecursive( gameObject , false );
        yield return new WaitForSeconds( m_EffectLifeTime );

        if( m_RoadParticle != null )
        {
            Destroy( m_RoadParticle );
        }
        Destroy( gameObject );
    }

    /// <summary>
    /// When the velocity has a component along the ground normal, that component is removed, the
    /// speed is kept, and a small push toward the surface is added. Example: normal (0,1,0) and
    /// velocity (3,4,0) give a projection of (0,4,0) with dot 16 &gt; 0. The tangent (3,0,0) scaled
    /// to speed 5 becomes (5,0,0), and subtracting normal*0.02*10 gives (5,-0.2,0).
    /// </summary>
    private void FixedUpdate()
    {
        RaycastHit  TrackHit    = new RaycastHit();

        LayerMask   LayerMask   = ( 1 << ZpGameGlobals.m_LayerRoad )
                                | ( 1 << ZpGameGlobals.m_LayerRoadSide )
                                ;

        bool        IsHitted    = Physics.Raycast( transform.position , -m_LastGroundNormal , out TrackHit , Mathf.Infinity , LayerMask );
        if( IsHitted == true )
        {
            m_LastGroundNormal  = TrackHit.normal;

            Vector3   Upward          = Vector3.Project( rigidbody.velocity , m_LastGroundNormal );
            if( Vector3.Dot( Upward , rigidbody.velocity ) > 0.0f )
            {
                Upward              = rigidbody.velocity - Upward;

                rigidbody.velocity  = Upward.normalized * rigidbody.velocity.magnitude
                                    - m_LastGroundNormal * Time.fixedDeltaTime * 10.0f
                                    ;
            }
        }
    }

    private void OnCollisionEnter( Collision InCollisionInfo )
    {
        // Collisions with anything that has no vehicle script are ignored.
        ZpVehicleBase Vehicle   = ZpGameGlobals.GetVehicleScript( InCollisionInfo.gameObject );
        if( Vehicle == null )
        {
            return;
        }

        bool    IsItemDefence   = Vehicle.IsGuardItem();
        if( IsItemDefence == true )
        {
            ZpVehicleNotify.SendNotify( ZpVehicleEvent.Type.ITEM_HIT_DEFENSE_EFFECT , Vehicle.m_GameObj );
        }

        // The freeze event is sent only to a vehicle that is simulated locally, has physics
        // enabled and holds no guard item.
        bool    OnPhysicsDisable    = Vehicle.m_OnPhysicsDisable
                                    || IsItemDefence
                                    || !Vehicle.IsLocalSimulate()
                                    ;
        if( OnPhysicsDisable == false )
        {
            ZpVehicleNotify.SendNotify( ZpVehicleEvent.Type.ITEM_ICE_BALL_COLLIDE , InCollisionInfo.gameObject );
        }
    }

    private void OnCollisionExit( Collision InCollisionInfo )
    {
        // Leaving a road or roadside surface records its contact normal, so the downward ray keeps
        // following the last surface while the ball is airborne.
        if( ( InCollisionInfo.gameObject.layer == ZpGameGlobals.m_LayerRoad )
        ||  ( InCollisionInfo.gameObject.layer == ZpGameGlobals.m_LayerRoadSide )
        )
        {
            if( InCollisionInfo.contacts.Length > 0 )
            {
                m_LastGroundNormal  = InCollisionInfo.contacts[ 0 ].normal;
            }
        }
    }

    /// <summary>
    /// While the ball is active and inside road or roadside, the dust is moved to the ball and its
    /// emission is switched on.
    /// </summary>
    private void DelegateEffectTriggerEnter( Collider InCollider )
    {
        if( ( InCollider.gameObject.layer == ZpGameGlobals.m_LayerRoad )
        ||  ( InCollider.gameObject.layer == ZpGameGlobals.m_LayerRoadSide )
        )
        {
            if( ( m_eState == State.ACTIVATE ) && ( m_RoadParticle != null ) )
            {
                m_RoadParticle.transform.position   = gameObject.transform.position;
                ZpUtility.EmitChildren( m_RoadParticle , true );
            }
        }
    }

    /// <summary>
    /// Repeats the enter handling on each stay event, so the dust keeps following the rolling ball.
    /// </summary>
    private void DelegateEffectTriggerStay( Collider InCollider )
    {
        if( ( InCollider.gameObject.layer == ZpGameGlobals.m_LayerRoad )
        ||  ( InCollider.gameObject.layer == ZpGameGlobals.m_LayerRoadSide )
        )
        {
            if( ( m_eState == State.ACTIVATE ) && ( m_RoadParticle != null ) )
            {
                m_RoadParticle.transform.position   = gameObject.transform.position;
                ZpUtility.EmitChildren( m_RoadParticle , true );
            }
        }
    }

    /// <summary>
    /// Leaving road or roadside stops the dust, whatever the current state is.
    /// </summary>
    private void DelegateEffectTriggerExit( Collider InCollider )
    {
        if( ( InCollider.gameObject.layer == ZpGameGlobals.m_LayerRoad )
        ||  ( InCollider.gameObject.layer == ZpGameGlobals.m_LayerRoadSide )
        )
        {
            if( m_RoadParticle != null )
            {
                ZpUtility.EmitChildren( m_RoadParticle , false );
            }
        }
    }
}

/*
 * Encases a target vehicle in an ice block for a time, carrying the vehicle along with the block,
 * and then releases it. Spawn instantiates the prefab with a velocity, the target, and a lifetime
 * lengthened by buildupvalue percent. Start registers the pattern on the target and enters
 * ACTIVATE through the name-based coroutine dispatch in NextState. ACTIVATE turns off the
 * vehicle's physics and pins it to the block on each physics step until the lifetime, a reset
 * volume or the loss of the target ends the freeze. DISAPEAR then restores physics, zeroes the
 * vehicle's motion, unregisters the pattern and destroys the block.
 */
using System.Collections;
using UnityEngine;

public class ZpPatternIceCube : ZpPatternItemBase
{
    public enum State
    {
        ACTIVATE = 0,

        DISAPEAR = 1
    }

    private const float        m_RespawnUpOffset       = 0.5f;
    public GameObject          m_PrefabExplsion;

    private State               m_eState;
    private float               m_LifeTime;
    private Vector3             m_InitialVelocity;

    // StopSetNow
    public override void OnStop()
    {
        SetNextState( State.DISAPEAR );
        NextState();
    }

    // Factory function
    public static void Spawn
    (
        GameObject      InPrefab                ,
        Vector3         InPosition              ,
        Quaternion      InRotation              ,
        Vector3         InVelocity              ,
        ZpVehicleBase   InTargetVehicle         ,
        float           InLifeTime              ,
        float           buildupvalue
    )
    {
        if( ( InPrefab == null ) || ( InTargetVehicle == null ) )
        {
            return;
        }

        GameObject      Copy    = Instantiate( InPrefab , InPosition , InRotation ) as GameObject;
        ZpPatternIceCube   Pattern = Copy.GetComponent<ZpPatternIceCube>();
        if( Pattern == null )
        {
            Destroy( Copy );
            return;
        }

        Pattern.m_ItemType          = BMItemType.ICEBALL;
        Pattern.m_InitialVelocity   = InVelocity;
        Pattern.TargetVehicle       = InTargetVehicle;
        // buildupvalue is a percentage of extra time. Example: 3 s with a buildupvalue of 20 gives
        // 3 + 3*0.2 = 3.6 s.
        Pattern.m_LifeTime          = InLifeTime + ( InLifeTime * ( buildupvalue * 0.01f ) );
        Pattern.m_Owner             = ZpItemIceBall.ms_ItemDefault;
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

	private void Start()
    {
        // In tool mode the block ignores gravity, keeps its height, and has its box collider
        // switched off.
        if( GlobalsPlayTool.bToolState )
        {
            rigidbody.useGravity    = false;
            rigidbody.constraints =  RigidbodyConstraints.FreezePositionY;
            BoxCollider col = GetComponent<BoxCollider>();
            col.enabled = false;
        }

        if( TargetVehicle != null )
        {
            // The pattern currently affecting the target is stopped before this one is registered.
            // RemovePattern in DISAPEAR_STATE undoes the registration.
            TargetVehicle.StopNowAffectedPattern();
            TargetVehicle.AddPattern( this );
        }

        rigidbody.velocity  = m_InitialVelocity;

        SetNextState( State.ACTIVATE );
        NextState();
    }

    private IEnumerator ACTIVATE_STATE()
    {
        float   StartTime   = Time.realtimeSinceStartup;

        if( TargetVehicle != null )
        {
            // Vehicle physics is off for the whole freeze, so the loop below can move the vehicle
            // by writing its position directly.
            TargetVehicle.EnablePhysics( false );
        }

        if( ( TargetVehicle != null ) && ( TargetVehicle.IsVehicleLocal() == true ) )
        {
            ZpVehicleNotify.SendNotify( ZpVehicleEvent.Type.ITEM_ANI_ICE_FREEZE , ZpGameGlobals.GetVehicleLOCAL_OBJECT() );
        }

        if( m_IsNeedInput && ( TargetVehicle != null ) && ( TargetVehicle.IsVehicleLocal() == true ) )
        {
            // Posting 1 here and 0 in DISAPEAR_STATE brackets the freeze for the local player, but
            // only when m_IsNeedInput is set.
            ZpNotificationCenter.instance.PostNotification( "REDUCE_ITEM_EFFECT_ICE" , 1 );
        }

        while( m_eState == State.ACTIVATE )
        {
            if( TargetVehicle != null )
            {
                TargetVehicle.transform.position    = transform.position;
            }

            LayerMask   LayerMask   = ( 1 << ZpGameGlobals.m_LayerReset )
                                    ;

            // A reset volume within radius 1 of the block restarts the vehicle's reset coroutine
            // and ends the freeze. Stopping the coroutine first keeps two copies from running.
            bool        IsReset     = Physics.CheckSphere( transform.position , 1.0f , LayerMask );
            if( IsReset == true )
            {
                if( TargetVehicle != null )
                {
                    TargetVehicle.StopCoroutine( "CoroutineReset" );
                    TargetVehicle.StartCoroutine( "CoroutineReset" , false );
                    SetNextState( State.DISAPEAR );
                    break;
                }
            }

            // m_CurrentReduceTime is read on every step, so reductions made during the freeze take
            // effect at once. Example: 3.6 s with 1.0 s of reduction ends after 2.6 s.
            if( Time.realtimeSinceStartup - StartTime > m_LifeTime - m_CurrentReduceTime )
            {
                SetNextState( State.DISAPEAR );
                break;
            }

            if( TargetVehicle == null )
            {
                SetNextState( State.DISAPEAR );
                break;
            }

            yield return new WaitForFixedUpdate();
        }

        // improve smooth collision solver
        Collider    ACollider   = GetComponent<Collider>();
        if( ACollider != null )
        {
            ACollider.isTrigger = true;
        }
        // One physics step runs with the block as a trigger before the vehicle's root rotation is
        // reset and the burst plays.
        yield return new WaitForFixedUpdate();

        if( TargetVehicle != null )
        {
            TargetVehicle.m_MainRoot.transform.localRotation    = Quaternion.identity;
        }

        // explosion effect
        GameObject  Explosion   = Instantiate( m_PrefabExplsion , transform.position , transform.rotation ) as GameObject;
        ParticleEmitter[]  ArrayEmitter    = Explosion.GetComponentsInChildren<ParticleEmitter>();
        foreach( ParticleEmitter AEmitter in ArrayEmitter )
        {
            AEmitter.Emit();
        }

        if( ( TargetVehicle != null ) && ( TargetVehicle.IsLocalSimulate() == true ) )
        {
            ZpVehicleNotify.SendNotify( ZpVehicleEvent.Type.ITEM_ANI_ICE_SHIVER , ZpGameGlobals.GetVehicleLOCAL_OBJECT() );
        }

        if (( TargetVehicle != null ) && ( TargetVehicle.IsVehicleLocal() == true ) && ( ZpGameGlobals.m_ScriptSC != null ))
        {
            ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.ICEBALL_BREAK);
        }
        NextState();
    }

    private IEnumerator DISAPEAR_STATE()
    {
        // Waits one physics step before physics is re-enabled on the vehicle.
        yield return new WaitForFixedUpdate();

        if( TargetVehicle != null )
        {
            TargetVehicle.EnablePhysics( true );
            Rigidbody               RBody   = TargetVehicle.gameObject.GetComponent<Rigidbody>();
            // The vehicle's motion is zeroed so it restarts from rest instead of keeping its
            // velocity from before the freeze.
            RBody.velocity          = Vector3.zero;
            RBody.angularVelocity   = Vector3.zero;

            if( TargetVehicle.IsVehicleLocal() == true )
            {
                ZpNotificationCenter.instance.PostNotification( "REDUCE_ITEM_EFFECT_ICE" , 0 );
            }

            // Clears the ice field ID that ZpPatternIceField sets on capture and records when the
            // vehicle was last affected.
            TargetVehicle.m_ItemAffectedIceFieldID  = 0;
            TargetVehicle.m_ItemLastTimeAffected    = Time.time;
            TargetVehicle.RemovePattern( this );
        }

        Destroy( gameObject );
    }

    private void OnCollisionEnter( Collision InCollisionInfo )
    {
        // The crash sound plays only for fence, vehicle or track-object layers, and only when the
        // frozen vehicle is local.
        if( ( InCollisionInfo.gameObject.layer == ZpGameGlobals.m_LayerFence )
        ||  ( InCollisionInfo.gameObject.layer == ZpGameGlobals.m_LayerVehicle )
        ||  ( InCollisionInfo.gameObject.layer == ZpGameGlobals.m_LayerTrackObject )
        )
        {
            if (( TargetVehicle != null ) && ( TargetVehicle.IsVehicleLocal() == true ) && ( ZpGameGlobals.m_ScriptSC != null ))
            {
                ZpGameGlobals.m_ScriptSC.PlaySoundFxCheck(SOUND_FX.ICEBALL_UP_CRASH);
            }
        }
    }
}

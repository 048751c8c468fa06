/*
 * Exit warp gate. Spawn creates it at a given position and rotation, tags it as a WARP item and
 * sets its lifetime. LATENCY spawns a separate particle effect above the gate and waits
 * m_LatencyTime. ACTIVATE plays the opening animation and then idles for the lifetime, and
 * DISAPEAR plays the closing animation before destroying the effect and the gate. Vehicles
 * entering the trigger fire a one-shot particle burst, and vehicles leaving it have m_OnWarp
 * cleared.
 */
using UnityEngine;
using System.Collections;

public class ZpPatternWarpGateOut : ZpPatternItemBase
{
    public enum State
    {
        LATENCY,
        ACTIVATE,
        DISAPEAR,
    }

    public float	m_LatencyTime = 0.5f;
    /// <summary>
    /// Distance along the gate's up axis for the spawn effect, so 1.5 places it 1.5 units above the
    /// pivot.
    /// </summary>
    public float    m_SpawnEffectOffset = 1.5f;
    public string	m_AnimSpawn = "WarpOpen";
    public string	m_AnimIdle = "idle0";
    public string	m_AnimDispear = "WarpClose";

    State m_eState;
    public Animation m_AnimComponent;
    public GameObject m_PrefabSpawnEffect;
    public ParticleEmitter[] m_ArrayEffects;
    /// <summary>
    /// Instantiated without a parent, so it is not a child of the gate and DISAPEAR has to destroy
    /// it explicitly.
    /// </summary>
    GameObject m_SpawnEffect = null;
    float m_LifeTime;
    
    //----------------------------------------------------------------
    public static void Spawn(GameObject InPrefab, ZpVehicleBase InFromVehicle, Vector3 InPosition, Quaternion InRotation, float InLifeTime)
    {
		GameObject GO = (GameObject)MonoBehaviour.Instantiate(InPrefab, InPosition, InRotation);
		ZpPatternWarpGateOut Script = GO.GetComponent<ZpPatternWarpGateOut>();
		if(Script)
        {
			Script.m_ItemType = BMItemType.WARP;
            Script.m_LifeTime = InLifeTime;
        }
    }
    
    //----------------------------------------------------------------
    void NextState()
    {
        string MethodName = m_eState.ToString() + "_STATE";
        System.Reflection.MethodInfo Info = GetType().GetMethod(MethodName,
            System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        StartCoroutine((IEnumerator)Info.Invoke(this, null));
    }

    public void SetNextState(State InNext)
    {
        m_eState = InNext;
    }

    //----------------------------------------------------------------
    void Start()
    {
        SetNextState(State.LATENCY);
        NextState();
    }

    IEnumerator LATENCY_STATE()
    {
        m_SpawnEffect = (GameObject)MonoBehaviour.Instantiate(m_PrefabSpawnEffect,
            transform.position + transform.up*m_SpawnEffectOffset, transform.rotation);
        // Calls Emit once on every legacy ParticleEmitter under the effect, giving a single burst
        // rather than continuous emission.
        if (m_SpawnEffect)
        {
            ParticleEmitter[] ArrayEmitter = m_SpawnEffect.GetComponentsInChildren<ParticleEmitter>();
            foreach (ParticleEmitter AEmitter in ArrayEmitter)
            {
                AEmitter.Emit();
            }   
        }

        float StartTime = Time.realtimeSinceStartup;
        while (State.LATENCY == m_eState)
        {
            if (Time.realtimeSinceStartup - StartTime > m_LatencyTime)
            {
                SetNextState(State.ACTIVATE);
                break;
            }
            yield return new WaitForFixedUpdate();
        }
        NextState();
    }

    IEnumerator ACTIVATE_STATE()
    {
        // The clip length is read before cross-fading so the wait matches the opening animation.
        // The lifetime timer only starts after it, so the gate stays open for the clip length plus
        // m_LifeTime.
        float AnimTime = m_AnimComponent[m_AnimSpawn].length;
        m_AnimComponent.CrossFade(m_AnimSpawn);
        yield return new WaitForSeconds(AnimTime);
        m_AnimComponent.CrossFade(m_AnimIdle);

        float StartTime = Time.realtimeSinceStartup;
        while (State.ACTIVATE == m_eState)
        {
            if (Time.realtimeSinceStartup - StartTime > m_LifeTime)
            {
                SetNextState(State.DISAPEAR);
                break;
            }
            yield return new WaitForFixedUpdate();
        }
        NextState();
    }

    IEnumerator DISAPEAR_STATE()
    {
        // Waits out the closing clip so the gate is destroyed only after it has visibly closed.
        float AnimTime = m_AnimComponent[m_AnimDispear].length;
        m_AnimComponent.CrossFade(m_AnimDispear);
        yield return new WaitForSeconds(AnimTime);

		if(m_SpawnEffect)
			Destroy(m_SpawnEffect);

        Destroy(gameObject);
    }
    
    void OnTriggerEnter(Collider InOther)
    {
        // Only colliders with an attached rigidbody on the vehicle layer count, and anything else
        // entering the trigger is ignored.
        if (InOther.attachedRigidbody != null && InOther.attachedRigidbody.gameObject.layer == ZpGameGlobals.m_LayerVehicle)
        {
            ZpUtility.EmitOneshotParticleArray(m_ArrayEffects);
            return;
        }
    }
    void OnTriggerExit(Collider InOther)
    {
        if (InOther.attachedRigidbody != null && InOther.attachedRigidbody.gameObject.layer == ZpGameGlobals.m_LayerVehicle)
        {
            // Clears m_OnWarp on the vehicle that leaves, and skips a rigidbody that has no
            // vehicle script.
            ZpVehicleBase ScriptVehicle = ZpGameGlobals.GetVehicleScript(InOther.attachedRigidbody.gameObject);
            if (ScriptVehicle != null)
            {
                ScriptVehicle.m_OnWarp = false;
            }
        }
    }
}

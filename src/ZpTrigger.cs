/*
 * Base trigger component that plays configured feedback (renderer, legacy particle emitter,
 * animation, audio, child particles) when a collider or rigidbody touches it. Each physics message
 * checks m_Timing; if it matches, the message cancels any running effect and restarts the
 * PlayEffects coroutine by name. Trigger messages first pass TriggerProcess, which can limit them
 * to the local player. Subclasses share one static table, m_dicCollision, keyed by vehicle and
 * then by m_TriggerType. AddTrigger and RemoveTrigger use it to tell when a vehicle has left the
 * last overlapping trigger of a type.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("BM-Script/@Trigger/ZpTrigger")]
public class ZpTrigger : ZpHighLightPointObjTarget
{
    /// <summary>
    /// When true, TriggerProcess accepts only colliders whose attached rigidbody is the local
    /// player's. Collision messages are not filtered by it.
    /// </summary>
    public bool              m_OnlyLocal           = false;
    /// <summary>
    /// Selects the PlayEffects branch: true shows and plays everything for m_PlayTime seconds and
    /// then stops it, false fires one-shot effects.
    /// </summary>
    public bool              m_Loop                = false;
    /// <summary>
    /// Read only by the looped branch of PlayEffects and measured in real seconds.
    /// </summary>
    public float             m_PlayTime            = 0;
    public float             m_EffectDelay         = 0.0f;
    /// <summary>
    /// Start overwrites this with ON_TRIGGER_ENTER, so any value set before Start runs is replaced.
    /// </summary>
    public ZpTrigger.EffectTiming m_Timing;
    public Renderer          m_Renderer            = null;
    public Animation         m_Animation           = null;
    public AudioSource       m_SourceAudio         = null;
    public ParticleEmitter   m_Particle            = null;
    public GameObject        m_ParticlesAsChildren = null;
    /// <summary>
    /// ActivateTargetArray skips null entries, but the array itself must be assigned before that
    /// call.
    /// </summary>
    public GameObject[]      m_ArrayActiveTarget   = null;
    /// <summary>
    /// Subclasses set this in Awake; it is the inner key of m_dicCollision. If it is never set it
    /// keeps the enum default, TRIGGER_AUDIOREVERB.
    /// </summary>
    protected ZpTrigger.TriggerType m_TriggerType;
    /// <summary>
    /// Static, so one table is shared by every trigger instance. It maps vehicle to trigger type to
    /// the triggers of that type the vehicle is currently inside, which lets overlapping zones of
    /// one type be counted.
    /// </summary>
    protected static Dictionary<ZpVehicleBase, Dictionary<ZpTrigger.TriggerType, List<ZpTrigger>>> m_dicCollision;

    public enum TriggerType
    {
        TRIGGER_AUDIOREVERB,
        TRIGGER_AUDIODRIVE,
        TRIGGER_BOXCRASH,
        TRIGGER_CAMERASHAKE,
        TRIGGER_ITEMBOX,
        TRIGGER_JUMP,
        TRIGGER_JUMPFORCE,
        TRIGGER_JUMPTARGET,
        TRIGGER_POTAL,
        TRIGGER_RANDOMSPEEDUP,
        TRIGGER_ROCK,
        TRIGGER_SLOWDOWN,
        TRIGGER_SLOWDOWNINSTANT,
        TRIGGER_BUMPY_AND_SLOWDOW_AREA,
        TRIGGER_SPEEDUP,
        TRIGGER_LIMITS_MAXSPEED,
        TRIGGER_FORCE_MAXSPEED,
        NONE
    }

    public enum EffectTiming
    {
        ON_TRIGGER_ENTER,
        ON_TRIGGER_EXIT,
        ON_COLLIDE_ENTER,
        ON_COLLIDE_EXIT,
        ALL
    }

    private void Start()
    {
        this.m_Timing = EffectTiming.ON_TRIGGER_ENTER;
        // Falls back to an AudioSource on this object; the mute state then follows the effect
        // setting as it stands at Start, not later changes.
        if (this.m_SourceAudio == null)
        {
            this.m_SourceAudio = base.GetComponent<AudioSource>();
        }
        if (this.m_SourceAudio != null)
        {
            if (ZpSingleton<ZpSettingManager>.instance.EFFECT == Setting.OFF)
            {
                this.m_SourceAudio.mute = true;
            }
            else
            {
                this.m_SourceAudio.mute = false;
            }
        }
        if (m_dicCollision == null)
        {
            // Created once here; IsContainVehicle also creates it lazily if a subclass adds
            // triggers first.
            m_dicCollision = new Dictionary<ZpVehicleBase, Dictionary<TriggerType, List<ZpTrigger>>>();
        }
    }

    public void ActivateTargetArray(bool InActive)
    {
        foreach (GameObject target in this.m_ArrayActiveTarget)
        {
            if (target != null)
            {
                target.SetActive(InActive);
            }
        }
    }

    public void CancelEffect()
    {
        // Stopping by name only affects coroutines started by name, which every call in this class
        // uses.
        base.StopCoroutine("PlayEffects");
        if (this.m_Renderer != null)
        {
            this.m_Renderer.enabled = false;
        }
        if (this.m_Particle != null)
        {
            this.m_Particle.emit = false;
        }
        if (this.m_Animation != null)
        {
            this.m_Animation.Stop();
        }
        if (this.m_SourceAudio != null)
        {
            this.m_SourceAudio.Stop();
        }
    }

    public void OnTriggerEnter(Collider InOther)
    {
        if (!this.TriggerProcess(InOther))
        {
            return;
        }
        if ((this.m_Timing == EffectTiming.ON_TRIGGER_ENTER) || (this.m_Timing == EffectTiming.ALL))
        {
            // Cancelling before restarting makes a repeated enter start over from the delay,
            // rather than leave two coroutines driving the same components.
            this.CancelEffect();
            base.StartCoroutine("PlayEffects");
        }
    }

    public void OnTriggerExit(Collider InOther)
    {
        if (!this.TriggerProcess(InOther))
        {
            return;
        }
        if ((this.m_Timing == EffectTiming.ON_TRIGGER_EXIT) || (this.m_Timing == EffectTiming.ALL))
        {
            this.CancelEffect();
            base.StartCoroutine("PlayEffects");
        }
    }

    /// <summary>
    /// Collision messages skip TriggerProcess, so m_OnlyLocal does not restrict them.
    /// </summary>
    public void OnCollisionEnter(Collision InCollisionInfo)
    {
        if ((this.m_Timing == EffectTiming.ON_COLLIDE_ENTER) || (this.m_Timing == EffectTiming.ALL))
        {
            this.CancelEffect();
            base.StartCoroutine("PlayEffects");
        }
    }

    public void OnCollisionExit(Collision InCollisionInfo)
    {
        if ((this.m_Timing == EffectTiming.ON_COLLIDE_EXIT) || (this.m_Timing == EffectTiming.ALL))
        {
            this.CancelEffect();
            base.StartCoroutine("PlayEffects");
        }
    }

    private IEnumerator PlayEffects()
    {
        // With no positive delay, effects begin in the same frame as the triggering message.
        if (this.m_EffectDelay > 0.0f)
        {
            yield return new WaitForSeconds(m_EffectDelay);
        }
        if (this.m_Loop)
        {
            if (this.m_Renderer != null)
            {
                this.m_Renderer.enabled = true;
            }
            if (this.m_Particle != null)
            {
                this.m_Particle.emit = true;
            }
            if (this.m_Animation != null)
            {
                this.m_Animation.Play();
            }
            if (this.m_SourceAudio != null)
            {
                this.m_SourceAudio.volume = ZpGameGlobals.m_SoundVolmn_EFF;
                this.m_SourceAudio.Play();
            }
            if (this.m_ParticlesAsChildren != null)
            {
                ZpUtility.EmitChildren(this.m_ParticlesAsChildren, true);
            }
            // realtimeSinceStartup ignores Time.timeScale, and the elapsed time is tested once per
            // fixed step. With m_PlayTime 2, effects stop on the first fixed step after 2 real
            // seconds. With 0 they still last one fixed step, because the test is strictly greater
            // than.
            float StartTime = Time.realtimeSinceStartup;
            while (true)
            {
                if ((Time.realtimeSinceStartup - StartTime) > this.m_PlayTime)
                {
                    break;
                }
                yield return new WaitForFixedUpdate();
            }
            if (this.m_Renderer != null)
            {
                this.m_Renderer.enabled = false;
            }
            if (this.m_Particle != null)
            {
                this.m_Particle.emit = false;
            }
            if (this.m_Animation != null)
            {
                this.m_Animation.Stop();
            }
            if (this.m_SourceAudio != null)
            {
                this.m_SourceAudio.Stop();
            }
            if (this.m_ParticlesAsChildren != null)
            {
                ZpUtility.EmitChildren(this.m_ParticlesAsChildren, false);
            }
        }
        else
        {
            // One-shot branch: a single particle burst and sound, with no timed shutdown of
            // either.
            if (this.m_Particle != null)
            {
                this.m_Particle.Emit();
            }
            if (this.m_SourceAudio != null)
            {
                this.m_SourceAudio.volume = ZpGameGlobals.m_SoundVolmn_EFF;
                this.m_SourceAudio.Play();
            }
            if (this.m_Animation != null)
            {
                // The renderer is shown only for as long as the animation plays, polled each fixed
                // step, and is then hidden with the animation disabled.
                if (this.m_Renderer != null)
                {
                    this.m_Renderer.enabled = true;
                }
                this.m_Animation.enabled = true;
                this.m_Animation.Play();
                while (true)
                {
                    if (this.m_Animation.isPlaying == false)
                    {
                        break;
                    }
                    yield return new WaitForFixedUpdate();
                }
                if (this.m_Renderer != null)
                {
                    this.m_Renderer.enabled = false;
                }
                this.m_Animation.Stop();
                this.m_Animation.enabled = false;
            }
            if (this.m_ParticlesAsChildren != null)
            {
                ZpUtility.EmitOneShotChildren(this.m_ParticlesAsChildren);
            }
        }
        yield return 0;
    }

    public ZpTrigger.TriggerType GetTriggerType()
    {
        return this.m_TriggerType;
    }

    private bool IsContainVehicle(ZpVehicleBase _Vehicle)
    {
        // Creates the table when it is null and reports false, so AddTrigger always has a table to
        // write into.
        if (m_dicCollision != null)
        {
            return m_dicCollision.ContainsKey(_Vehicle);
        }
        m_dicCollision = new Dictionary<ZpVehicleBase, Dictionary<ZpTrigger.TriggerType, List<ZpTrigger>>>();
        return false;
    }

    private bool IsContainTrigger(ZpVehicleBase _Vehicle, ZpTrigger _Trigger)
    {
        // Requires the vehicle key to exist, because the indexer throws otherwise; AddTrigger
        // calls this only after IsContainVehicle returns true. A stored null is replaced with an
        // empty inner map.
        if (m_dicCollision[_Vehicle] != null)
        {
            return m_dicCollision[_Vehicle].ContainsKey(_Trigger.GetTriggerType());
        }
        m_dicCollision[_Vehicle] = new Dictionary<ZpTrigger.TriggerType, List<ZpTrigger>>();
        return false;
    }

    /// <summary>
    /// Appends without checking for duplicates, so a second add before any remove lists the trigger
    /// twice and needs two removes.
    /// </summary>
    protected void AddTrigger(ZpVehicleBase _Vehicle, ZpTrigger _Trigger)
    {
        if (this.IsContainVehicle(_Vehicle))
        {
            if (this.IsContainTrigger(_Vehicle, _Trigger))
            {
                m_dicCollision[_Vehicle][_Trigger.GetTriggerType()].Add(_Trigger);
            }
            else
            {
                List<ZpTrigger> list = new List<ZpTrigger>();
                list.Add(_Trigger);
                m_dicCollision[_Vehicle].Add(_Trigger.GetTriggerType(), list);
            }
        }
        else
        {
            Dictionary<ZpTrigger.TriggerType, List<ZpTrigger>> dictionary = new Dictionary<ZpTrigger.TriggerType, List<ZpTrigger>>();
            List<ZpTrigger> list = new List<ZpTrigger>();
            list.Add(_Trigger);
            dictionary.Add(_Trigger.GetTriggerType(), list);
            m_dicCollision.Add(_Vehicle, dictionary);
        }
    }

    private bool TryGetTrigger(ZpVehicleBase _Vehicle, out Dictionary<ZpTrigger.TriggerType, List<ZpTrigger>> _Trigger)
    {
        return m_dicCollision.TryGetValue(_Vehicle, out _Trigger);
    }

    private bool TryGetTriggerList(ZpVehicleBase _Vehicle, ZpTrigger _Trigger, out List<ZpTrigger> _TriggerList)
    {
        if (m_dicCollision == null)
        {
            _TriggerList = null;
            return false;
        }
        Dictionary<ZpTrigger.TriggerType, List<ZpTrigger>> dictionary = null;
        if (this.TryGetTrigger(_Vehicle, out dictionary))
        {
            return dictionary.TryGetValue(_Trigger.GetTriggerType(), out _TriggerList);
        }
        _TriggerList = null;
        return false;
    }

    /// <summary>
    /// Returns true only when this removal empties the list. Example: inside zones A and B, list
    /// [A,B]; removing A leaves [B] and returns false; removing B leaves [] and returns true. The
    /// empty list stays in the table and is reused by the next add.
    /// </summary>
    protected bool RemoveTrigger(ZpVehicleBase _Vehicle, ZpTrigger _Trigger)
    {
        List<ZpTrigger> list = null;
        if (this.TryGetTriggerList(_Vehicle, _Trigger, out list))
        {
            foreach (ZpTrigger r in list)
            {
                if (r == _Trigger)
                {
                    // Changing the list inside the foreach is tolerated only because the loop
                    // exits right after, by return or break.
                    list.Remove(_Trigger);
                    if (list.Count == 0)
                    {
                        return true;
                    }
                    break;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Always passes when m_OnlyLocal is false. Otherwise the collider needs an attached rigidbody
    /// belonging to the local player.
    /// </summary>
    public bool TriggerProcess(Collider InOther)
    {
        bool passes = true;
        if (this.m_OnlyLocal)
        {
            passes = (InOther.attachedRigidbody != null) && ZpGameGlobals.IsLocalPlayerGameObject(InOther.attachedRigidbody.gameObject);
            return passes;
        }
        return passes;
    }
}

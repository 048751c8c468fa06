/*
 * A breakable box: the first rigidbody on the vehicle layer to enter plays a crash sound and
 * spawns particle effects at the box. Spawned emitters inherit the vehicle's velocity. The box
 * then hides its collider and renderers. After m_SpawnDelay seconds it reappears only if m_Loop is
 * set, so a non-looping box stays gone. None of the base class effect playback or trigger counting
 * is used.
 */
using System.Collections;
using UnityEngine;

[AddComponentMenu("BM-Script/@Trigger/ZpBoxCrash")]
public class ZpTriggerBoxCrash : ZpTrigger
{
    public ParticleEmitter m_Effect;
    public GameObject      m_EffectObject;
    public AudioClip       m_ClipCrashSound;
    private AudioSource    m_SourceCrashSound;
    public float m_SpawnDelay  = 5.0f;
    public float m_VolumeCrash = 1.0f;

    private void Start()
    {
        if (m_ClipCrashSound != null)
        {
            // The source is created only when a clip is assigned; with no clip the crash is
            // silent.
            this.m_SourceCrashSound             = base.gameObject.AddComponent<AudioSource>();
            this.m_SourceCrashSound.loop        = false;
            this.m_SourceCrashSound.playOnAwake = false;
            this.m_SourceCrashSound.clip        = this.m_ClipCrashSound;
            // Only the initial volume; every play overwrites it with the global effect volume.
            this.m_SourceCrashSound.volume      = this.m_VolumeCrash;
            this.m_SourceCrashSound.bypassEffects = true;

            // Distance rolloff runs between 10 and 25 units, with Doppler shift turned off.
            this.m_SourceCrashSound.maxDistance = 25.0f;
			this.m_SourceCrashSound.minDistance = 10.0f;
            this.m_SourceCrashSound.dopplerLevel = 0;
        }
    }

    /// <summary>
    /// Returning IEnumerator makes Unity run this message as a coroutine, which lets it wait out
    /// the respawn delay.
    /// </summary>
    private IEnumerator OnTriggerEnter(Collider InCollision)
    {
        if (InCollision.gameObject.layer == ZpGameGlobals.m_LayerVehicle)
        {
            if (this.m_SourceCrashSound != null)
            {
                this.m_SourceCrashSound.volume = ZpGameGlobals.m_SoundVolmn_EFF;
                this.m_SourceCrashSound.Play();
            }
            if (this.m_Effect)
            {
                ParticleEmitter SpawnedEffect = (ParticleEmitter)Instantiate(this.m_Effect, transform.position, transform.rotation);
                if (InCollision.attachedRigidbody != null)
                {
                    SpawnedEffect.worldVelocity = InCollision.attachedRigidbody.velocity;
                }
            }
            if (this.m_EffectObject)
            {
                GameObject SpawnedEffectObject = (GameObject)Instantiate(this.m_EffectObject, transform.position, transform.rotation);
                ParticleEmitter[] ArrayEmitter = SpawnedEffectObject.GetComponentsInChildren<ParticleEmitter>();
                foreach (ParticleEmitter AEmitter in ArrayEmitter)
                {
                    // Unlike the single emitter above, this branch reads the rigidbody's velocity
                    // without a null check, so the entering collider needs an attached rigidbody.
                    AEmitter.worldVelocity = InCollision.attachedRigidbody.velocity;
                }
            }
            Collider BoxCollider = base.gameObject.GetComponent<Collider>();
            // Turning the collider off first stops further enters from replaying the crash until
            // respawn.
            BoxCollider.enabled = false;
            ZpUtility.EnableRendererRecursive(base.gameObject, false);
            yield return new WaitForSeconds(this.m_SpawnDelay);
            if (this.m_Loop)
            {
                BoxCollider.enabled = true;
                ZpUtility.EnableRendererRecursive(base.gameObject, true);
            }
        }
        yield break;
    }
}

/*
 * While the local player's rigidbody stays in this trigger, the script camera's AudioReverbFilter
 * is switched on with m_ReverbeType. On exit the filter is switched off and reset to Off. The
 * enabled checks make each change happen once rather than every physics step.
 */
using UnityEngine;

public class ZpTriggerAudioReverb : MonoBehaviour
{
    public AudioReverbPreset m_ReverbeType;

    private void Start()
    {
    }

    private void OnTriggerExit(Collider InOther)
    {
        if (ZpGameGlobals.IsLocalPlayerGameObject(InOther.attachedRigidbody.gameObject))
        {
            AudioReverbFilter component = ZpGameGlobals.m_ScriptCamera.GetComponent<AudioReverbFilter>();
            if (component && component.enabled)
            {
                component.enabled = false;
                component.reverbPreset = AudioReverbPreset.Off;
            }
        }
    }

    private void OnTriggerStay(Collider InOther)
    {
        if (ZpGameGlobals.IsLocalPlayerGameObject(InOther.attachedRigidbody.gameObject))
        {
            AudioReverbFilter component = ZpGameGlobals.m_ScriptCamera.GetComponent<AudioReverbFilter>();
            // The preset is applied only when switching the filter on, so another zone's preset
            // that is already active is kept until that zone is left.
            if (component && !component.enabled)
            {
                component.reverbPreset = this.m_ReverbeType;
                component.enabled = true;
            }
        }
    }
}

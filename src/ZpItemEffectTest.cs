/*
 * Replays effects on three lists of GameObjects so they can be checked by hand. Mesh objects play
 * their Animation, particle objects emit once through the legacy ParticleEmitter, and custom
 * objects receive a "Play" message. When m_AutoEnable is set, every Renderer under each object,
 * children included, is enabled first so hidden parts become visible.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZpItemEffectTest : MonoBehaviour
{
    public List<GameObject> m_Mesh;

    public List<GameObject> m_Particle;

    public List<GameObject> m_Custom;

    public bool m_AutoEnable = true;

    public KeyCode m_TestKey = KeyCode.Alpha1;

    public void Play()
    {
        foreach (GameObject item in m_Mesh)
        {
            if (m_AutoEnable && item != null)
            {
                Renderer[] componentsInChildren = item.GetComponentsInChildren<Renderer>();
                foreach (Renderer renderer in componentsInChildren)
                {
                    renderer.enabled = true;
                }
            }
            // The Animation is looked up on the object itself, not on its children.
            Animation component = item.GetComponent<Animation>();
            if ((bool)component)
            {
                component.Play();
            }
        }
        foreach (GameObject item2 in m_Particle)
        {
            if (m_AutoEnable && item2 != null)
            {
                Renderer[] componentsInChildren = item2.GetComponentsInChildren<Renderer>();
                foreach (Renderer renderer2 in componentsInChildren)
                {
                    renderer2.enabled = true;
                }
            }
            // Emit triggers a single burst from the legacy emitter on the object itself.
            ParticleEmitter component2 = item2.GetComponent<ParticleEmitter>();
            if ((bool)component2)
            {
                component2.Emit();
            }
        }
        foreach (GameObject item3 in m_Custom)
        {
            if (m_AutoEnable && item3 != null)
            {
                Renderer[] componentsInChildren = item3.GetComponentsInChildren<Renderer>();
                foreach (Renderer renderer3 in componentsInChildren)
                {
                    renderer3.enabled = true;
                }
            }
            if ((bool)item3)
            {
                // DontRequireReceiver lets objects without a Play method be skipped without an
                // error.
                item3.SendMessage("Play", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}

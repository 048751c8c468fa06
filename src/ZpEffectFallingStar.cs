/*
 * Logs a warning and destroys its own game object one second after it wakes.
 */
using UnityEngine;

public class ZpEffectFallingStar : MonoBehaviour
{
    void Awake()
    {
        Invoke("DestroyEffect", 1.0f);
    }

    // Use this for deinitialization
    void DestroyEffect()
    {
        Debug.LogWarning("ZpEffectFallingStar::DestroyEffect()");
        Destroy(gameObject);
    }
}

/*
 * A MonoBehaviour with only an empty parameterless constructor.
 */
using UnityEngine;

public class ZpUIGridBoxBase : MonoBehaviour
{
    public ZpUIGridBoxBase()
    {
    }
}

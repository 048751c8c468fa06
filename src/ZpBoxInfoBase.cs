/*
 * Empty MonoBehaviour base class with no members beyond an empty constructor.
 */
using UnityEngine;

public class ZpBoxInfoBase : MonoBehaviour
{
    public ZpBoxInfoBase()
    {

    }
}

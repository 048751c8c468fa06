/*
 * Base for components that subclasses set up through Initialize with optional parameters.
 */
using UnityEngine;

public abstract class ZpGeneralContents : MonoBehaviour
{
    protected int m_nIndex;

    public abstract void Initialize(ZpParameter parms = null);
}

/*
 * Keeps a category panel's placed position as its shown spot and x 800 as hidden.
 */
using UnityEngine;

public class ZpCategoryBase : ZpMoveMenuUI 
{
    protected void Awake()
    {
        m_ShowPos = transform.localPosition;
        m_HidePos = new Vector3(800, 0, 0);
    }

    void OnDestroy()
    {
        base.OnDestroy();
    }
}

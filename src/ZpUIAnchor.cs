using UnityEngine;

/// <summary>
/// UIAnchor with a margin: the anchored object stands at the margin, so moving the margin slides
/// it (ZpGUIMovePanel does).
/// </summary>
public class ZpUIAnchor : UIAnchor
{
    public Vector2 margin;

    void Update()
    {
        Vector3 vPos = transform.localPosition;
        vPos.x = margin.x;
        vPos.y = margin.y;
        transform.localPosition = vPos;
    }
}

/*
 * A moving decoration that also swaps its texture to match its direction of travel. For balloons,
 * a first path segment that heads downward starts with the reverse texture, while other types
 * always start with the normal one. When a reversed run turns back, MoveReversed loads the
 * opposite texture before the base class runs the reversed path.
 */
using UnityEngine;

public class ZpCareerMode_WorldMapMoveRotateObj : ZpCareerMode_WorldMapMoveObj
{
    public UITexture m_TextureMoveObj = null;
    public string m_strTextureName;
    public string m_strTextureNameReverse;

    private bool m_bStartReverse = false;

    // Use this for initialization
    private void Awake()
    {
        // This Awake hides the base one, so the base must be called here for the object to start
        // transparent.
        base.Awake();
    }

    public override void StartMove(int _nPathNumber, float _fDuration, bool _bReverse)
    {
        m_fDuration = _fDuration;

        if (m_Type < eMapObjType.MOVE_FIXED) // 중간까지의 값은 이동시키는 오브젝트들로 취급
        {
            m_nPathNumber = _nPathNumber;
            m_strPathName = GetFixPathName(_nPathNumber);
            if (GetLocalPath())
            {
                m_bStartReverse = false;
                if (m_Type == eMapObjType.BALLOON) // 풍선은 방향 애니메이션으로 처리현재 구름만.
                {
                    // For example points (0,0) then (10,-5) give a negative normalized y, so the
                    // reverse texture is chosen.
                    if (Vector3.Normalize(m_arrayPathPos[1] - m_arrayPathPos[0]).y >= 0.0f)
                        m_bStartReverse = false;
                    else
                        m_bStartReverse = true;
                }
                if (!ZpGlobals.AssetManagerIsNull())
                {
                    m_TextureMoveObj.mainTexture = ZpGlobals.AssetM.LoadIconTexture("Icon/CareerModeMap/MoveObject/" + (m_bStartReverse ? m_strTextureNameReverse : m_strTextureName));
                    m_TextureMoveObj.MakePixelPerfect();
                }
                Show(true);
                MoveTo(_bReverse);
            }
        }
    }

    protected override void MoveReversed()
    {
        if (!ZpGlobals.AssetManagerIsNull())
        {
            // Picks the texture opposite to the starting one, because the object now travels the
            // other way.
            m_TextureMoveObj.mainTexture = ZpGlobals.AssetM.LoadIconTexture("Icon/CareerModeMap/MoveObject/" + (m_bStartReverse ? m_strTextureName : m_strTextureNameReverse));
            m_TextureMoveObj.MakePixelPerfect();
        }
        base.MoveReversed();
    }
}

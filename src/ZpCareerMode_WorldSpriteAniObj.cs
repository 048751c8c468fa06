/*
 * A world-map object that plays a ZpSpriteAnimation instead of following a path. StartMove shows
 * it and resets the animation, and looping follows visibility. A single-sprite animation is padded
 * once with a "sprite_empty" entry and a matching frame rate.
 */
using UnityEngine;

public class ZpCareerMode_WorldSpriteAniObj : ZpCareerMode_WorldMapMoveObj
{
    public    ZpSpriteAnimation m_SpriteAni;
    public    float             m_fEmptyFrame; // m_SpriteAni.sprites[m_SpriteAni.sprites.Length - 1]에 해당하는 프레임

    void Awake()
    {
        base.Awake();
        if (m_SpriteAni != null)
        {
            // Looping stays off until Show(true) turns it on.
            m_SpriteAni.loop = false;
        }
    }

    public override void StartMove(int _nPathNumber, float _fDuration, bool _bReverse)
    {
        Show(true);
        MoveTo(_bReverse);

        // After padding, the array has two entries, so this branch runs only on the first
        // StartMove.
        if (m_SpriteAni != null && m_SpriteAni.sprites != null && m_SpriteAni.sprites.Length == 1)
        {
            // sprites와 framerate를 수정
            string[] ArraySprites = new string[m_SpriteAni.sprites.Length + 1];
            m_SpriteAni.sprites.CopyTo(ArraySprites, 0);
            ArraySprites[ArraySprites.Length - 1] = "sprite_empty";
            m_SpriteAni.sprites = ArraySprites;

            if (m_SpriteAni.framerates != null && m_SpriteAni.framerates.Length == 1)
            {
                float[] ArrayFrameRate = new float[m_SpriteAni.framerates.Length + 1];
                m_SpriteAni.framerates.CopyTo(ArrayFrameRate, 0);
                // A zero m_fEmptyFrame falls back to the first frame rate.
                float fLastFrameRate = (m_fEmptyFrame != 0) ? m_fEmptyFrame : ArrayFrameRate[0];
                ArrayFrameRate[ArrayFrameRate.Length - 1] = fLastFrameRate;
                m_SpriteAni.framerates = ArrayFrameRate;
            }
        }
    }

    protected override void MoveTo(bool _bReverse)
    {
        // The direction flag is not used; only the animation is reset.
        if (m_SpriteAni != null)
        {
            m_SpriteAni.Reset();
        }
    }

    public override void Show(bool _bVisible)
    {
        base.Show(_bVisible);
        if (m_SpriteAni != null)
        {
            m_SpriteAni.loop = _bVisible;
        }
    }
}

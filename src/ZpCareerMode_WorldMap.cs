/*
 * Shows one map image: Initialize reads only the first parameter, and only when it is a string, as
 * an image name under Icon/CareerModeMap/, then sizes the widget to the loaded texture, and
 * GetMapSize reports that texture's width and height in pixels.
 */
using UnityEngine;

public class ZpCareerMode_WorldMap : ZpGeneralContents
{
    public UITexture m_TextureMap = null;

    /// <summary>
    /// 파라미터
    /// [0] 맵 이미지 URL(스트링)
    /// </summary>
    /// <param name="parms"></param>
    public override void Initialize(ZpParameter parms)
    {
        if (parms == null) return;
        for (int i = 0; i < parms.Length(); i++)
        {
            if (i == 0 && parms[i].GetType() == typeof(string))
            {
                string strMap = (string)parms[i];
                // Without an asset manager the texture is left as it was.
                if (!ZpGlobals.AssetManagerIsNull())
                {
                    m_TextureMap.mainTexture = ZpGlobals.AssetM.LoadIconTexture("Icon/CareerModeMap/" + strMap);
                    m_TextureMap.MakePixelPerfect();
                }
            }
        }

    }

    /// <summary>
    /// 맵의 픽셀단위 크기를 얻는다.
    /// </summary>
    /// <returns></returns>
    public Vector2 GetMapSize()
    {
        return new Vector2(m_TextureMap.mainTexture.width, m_TextureMap.mainTexture.height);
    }
}

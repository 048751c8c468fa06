/*
 * Holds one rival marker's portrait texture, frame sprite and distance label. SetColor tints the
 * frame and does nothing when no frame is assigned.
 */
using UnityEngine;


//////////////////////////////////////////////////////////////////////////

public class ZpGUI_BackAlertItem : MonoBehaviour
{
    public UnityEngine.GameObject   obj;
	public UITexture				tex_picture;	// Player Picture
    public UISprite                 Frame;          // Player Picture Frame
    public UILabel                  DistanceLable;  // Player 거리 Label

    public void SetTexture(Texture2D tex)
    {
        tex_picture.mainTexture = tex;
    }

    public void SetColor(Color InColor)
    {
        if(Frame == null)
            return;
        Frame.color = InColor;
    }
}

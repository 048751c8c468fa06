/*
 * Tints a sliced sprite pale blue on start and on release, and warm peach while pressed, switching
 * colours in NGUI's OnPress callback.
 */
using UnityEngine;

public class ZpChangeBgColor : MonoBehaviour {

    public UISlicedSprite uislicesprite;
    public bool m_isNumber;
    void Start()
    {
        // Dividing by 255 turns 0–255 channel values into Color's 0–1 range.
        uislicesprite.color = new Color(200.0f / 255.0f, 220.0f / 255.0f, 250.0f / 255.0f, 255.0f / 255.0f);
    }

    void OnPress(bool istrue)
    {
        if (istrue)
        {
            uislicesprite.color = new Color(250.0f / 255.0f, 230.0f / 255.0f, 200.0f / 255.0f, 255.0f / 255.0f);
        }
        else
        {
            uislicesprite.color = new Color(200.0f / 255.0f, 220.0f / 255.0f, 250.0f / 255.0f, 255.0f / 255.0f);
        }
    }
    public void OnPressCenter(bool istrue)
    {

    }
}

/*
 * Emoticon button in the chat popup. A click broadcasts EVENT_GUI_PRESS_EMOTICON with the button's
 * GameObject name as the index, and press and release toggle the pressed sprite.
 */
using UnityEngine;

public class ZpGUIChatButton : MonoBehaviour 
{
    public UISprite m_Emoticon;

    public UISprite m_Normal;
    public UISprite m_Pressed;


    void OnClick()
    {
        // The GameObject name must be a plain integer, or int.Parse throws FormatException.
        ZpEventListener.Broadcast("EVENT_GUI_PRESS_EMOTICON", int.Parse(name));
    }


    void OnPressed()
    {
        m_Pressed.enabled = true;
    }

    void OnReleased()
    {
        m_Pressed.enabled = false;
    }
}

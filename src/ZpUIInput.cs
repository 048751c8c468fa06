/*
 * Blinks the caret of the UIInput on the same object and shows placeholder text. Start caches the
 * UIInput's caret, label and UpdateLabel method. Each Update toggles the caret between "|" and
 * empty every half second of real time, pushes it to the UIInput and redraws the label through the
 * cached delegate. OnSelect records focus and copies it into ZpKeyboardSupport.
 */
using UnityEngine;

#region ZpUIInput
public class ZpUIInput : MonoBehaviour
{
    private bool isClip;

    private float StarTime;
	
    public ZpUIInput.UpdateLabel _UpdateLabel;

    public string _caratChar = "|";

    private UILabel label;

    public string DefaultText;

    private bool m_fisrtTime = true;

    private bool m_Selected = false;
	
    void Start()
    {
        _caratChar = gameObject.GetComponent<UIInput>().caratChar;

        _UpdateLabel = new ZpUIInput.UpdateLabel(GetComponent<UIInput>().UpdateLabel);
        
        label = GetComponent<UIInput>().label;

        m_fisrtTime = true;
    }

    void Update()
    {
        OncaratChar();
    }

    void OncaratChar()
    {
        if (!m_Selected)
        {
            // DefaultText is written once, on the first frame without focus. If the field has
            // focus from the start, it is written on the first frame after focus is lost.
            if (m_fisrtTime)
            {
                GetComponent<UIInput>().text = DefaultText;
            }
            m_fisrtTime = false;
        }

        // StarTime starts at 0, so the first frame toggles at once. Because realtimeSinceStartup
        // is used, the caret keeps blinking while timeScale is 0.
        if (Time.realtimeSinceStartup - StarTime > 0f)
        {
            if (isClip)
            {                
                _caratChar = "|";
                StarTime = Time.realtimeSinceStartup + 0.5f;
                gameObject.GetComponent<UIInput>().caratChar = _caratChar;
                
                isClip = false;
            }
            else
            {
                _caratChar = string.Empty;
                StarTime = Time.realtimeSinceStartup + 0.5f;
                gameObject.GetComponent<UIInput>().caratChar = _caratChar;

                isClip = true;
            }
        }

        if (label != null)
        {
            _UpdateLabel();
        }
    }

    void OnSelect(bool isSelected)
    {
        m_Selected = isSelected;
        ZpKeyboardSupport.ms_IsKeyboardSurpport = isSelected;
    }
	
    public delegate void UpdateLabel();
}
#endregion

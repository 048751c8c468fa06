/*
 * Shows a tutorial message box. SetTutorialMessage places it, sizes the background to the label's
 * printed text and starts a typing coroutine that waits until StartTyping is called. Typing then
 * starts a skip check and builds the display text. It ends by setting the label from
 * ZpUIHelper.GetTypedText and setting the flag that IsCompleteTyping reports.
 */
using System.Collections;
using UnityEngine;

public class ZpGUITutorial_MESSAGE : MonoBehaviour
{
    public GameObject m_objMessageRoot;
    public UILabel m_labelMessage;
    public UISprite m_spriteMessageBG;
    public float m_fAdditionWidth;
    public float m_fAdditionHeight;
    private bool m_bStartTyping;
    /// <summary>
    /// Set when typing ends or on any key press; once it is true, the typing loop stops early.
    /// </summary>
    private bool m_bCompleteTyping;
    private void Awake()
    {
        m_labelMessage.text = string.Empty;
        EnableTutorialMessage(false);
    }
    public bool IsCompleteTyping()
    {
        return m_bCompleteTyping;
    }
    public void StartTyping()
    {
        m_bStartTyping = true;
    }
    public void EnableTutorialMessage(bool isActive)
    {
        NGUITools.SetActive(gameObject, isActive);
    }
    public void SetTutorialMessage(tagTutorialText _textInfo, Vector3 _vPos)
    {
        EnableTutorialMessage(true);
        m_objMessageRoot.transform.localPosition = _vPos;
        m_labelMessage.text = _textInfo.text;
        // The text is replaced with the label's processed text, so the measured size and the typed
        // characters come from the same string.
        _textInfo.text = m_labelMessage.processedText;
        Vector2 printPixelSize = m_labelMessage.font.CalculatePrintedSize(_textInfo.text, m_labelMessage.supportEncoding, m_labelMessage.symbolStyle);
        Vector3 messageScale = m_labelMessage.transform.localScale;
        // Example: a printed size of 100 by 20, a label scale of 24 on both axes and additions of
        // 40 and 30 give a background scale of (2440, 510, 1).
        Vector3 backGroundPictureScale = new Vector3(printPixelSize.x * messageScale.x + m_fAdditionWidth, printPixelSize.y * messageScale.y + m_fAdditionHeight, 1);
        m_spriteMessageBG.transform.localScale = backGroundPictureScale;
        m_labelMessage.text = string.Empty;
        m_bCompleteTyping = false;
        m_bStartTyping = false;
        // Stops any earlier typing and skip check, so a new message restarts from the flags just
        // reset.
        StopAllCoroutines();
        StartCoroutine("CoroutineTutorialMsgTyping", _textInfo);
    }
    private IEnumerator CoroutineTutorialMsgTyping(tagTutorialText _textInfo)
    {
        while (m_bStartTyping == false)
        {
            yield return null;
        }
		StartCoroutine ("CoroutineTutorialMsgTypingSkipCheck");
        m_labelMessage.text = string.Empty;
        string textDisplay = string.Empty;
        bool isFindEnter = false;
        for (int i = 0; i < _textInfo.text.Length; i++)
        {
            if (m_bCompleteTyping == true)
            {
                break;
            }
            char textOfWord = _textInfo.text[i];
            // A backslash is dropped and the next character is replaced by a line break: the
            // characters a, b, backslash, n, c become "ab", a newline, then "c".
            if (textOfWord == '\\')
            {
                isFindEnter = true;
                continue;
            }
            if (isFindEnter == true)
            {
                isFindEnter = false;
                textDisplay += "\n";
            }
            else
            {
                textDisplay += textOfWord;
            }
            m_labelMessage.text = textDisplay;
        }
		m_labelMessage.text = ZpUIHelper.GetTypedText(_textInfo.text);
        m_bCompleteTyping = true;
        m_bStartTyping = false;
    }
	private IEnumerator CoroutineTutorialMsgTypingSkipCheck()
	{
		while (m_bCompleteTyping == false)
		{
			if (Input.anyKey)
			{
				m_bCompleteTyping = true;
				break;
			}
			
			yield return null;
		}
	}
}

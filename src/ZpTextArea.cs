/*
 * Chat text list that sends the standard Add path to ZpChattingSystem.InputText. AddText instead
 * adds to the base list directly and reports how many lines the new text took.
 */
using UnityEngine;

public class ZpTextArea : UITextList
{
    private const float kMinScrollSize = 0.2f;
    private const float kMinusScrollSize = 0.03f;

    public UIScrollBar scroll_Bar;

    private float scroll_Value_;        
    private float scroll_size_;         
    
    public int ViewMaxLine
    {
        get
        {
            // For example, maxHeight 200 with a label scale y of 20 gives 10 lines; a maxHeight of
            // 0 or less means no limit, reported as 100000.
            int max_line = maxHeight > 0 ? Mathf.FloorToInt(maxHeight / textLabel.cachedTransform.localScale.y) : 100000;
            return max_line;
        }
    }
    public float lineHeight { get { return (textLabel != null) ? textLabel.font.size + textLabel.font.verticalSpacing : 20f; } }           // 1行の高さ

    public override void Awake()
    {
        base.Awake();
    }

    public override void Add(string text, bool updateVisible)
    {
        ZpChattingSystem.InputText(text);
    }

    public int AddText(string text, bool is_ )
    {
        base.Add(text, is_);

        // Reads the last paragraph, which is assumed to be the one base.Add just appended.
        return mParagraphs[mParagraphs.Count - 1].lines.Length;
    }
}

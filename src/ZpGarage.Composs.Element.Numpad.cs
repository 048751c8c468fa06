/*
 * A number-pad popup for picking a compose count. Digits are appended to a string, parsed, and
 * clamped to the smaller of the caller's maximum and 999, and the result is shown in txt_number.
 * Confirm broadcasts the count. Init must run before any button press, because it sets the maximum
 * and the starting string that the digit and delete handlers build on.
 */
using UnityEngine;

public class ZpGarage_Compose_Numpad : ZpPopupDialogBase 
{
    const int MAX_COUNT = 999;
    public UILabel txt_number;
    public UILabel txt_max;
    
    string str_current_num;
    int current_number;

    int max_compose_count;

    void Awake()
    {
        base.Initialize( true );
        ZpUIHelper.AutoUILabelResize(txt_max, ZpGlobals.s_ScriptCSVGlobalText.GetString( "MAX_COUNT" ), true );
    }

    public void Init(int current_count, int max_compose_count_, Vector3 _vStartPos )
    {
        max_compose_count = max_compose_count_;
        current_number = current_count;
        str_current_num = ZpUtility.ConvertToString(current_number);
        ZpUIHelper.AutoUINumberResize(txt_number, current_number);
        ShowPopup( _vStartPos );
    }

    /// <summary>
    /// The popup is only deactivated, not destroyed, so Init can show it again later with new
    /// values.
    /// </summary>
    override protected void Close()
    {
        NGUITools.SetActive(this.gameObject, false);
        EnableButton();
    }
    
    /// <summary>
    /// Clamps to the caller's maximum first and then to MAX_COUNT. For example, with a maximum of
    /// 1200, an input of 1500 becomes 1200 and then 999. It then rewrites the digit string from the
    /// clamped value.
    /// </summary>
    void SetNumber(int _nNumber)
    {
        int nNumber = _nNumber;
        if (nNumber > max_compose_count )
        {
            nNumber = max_compose_count;
        }
        
        if ( nNumber > MAX_COUNT )
        {
            nNumber = MAX_COUNT;
        }

        current_number = nNumber;
        str_current_num = ZpUtility.ConvertToString(current_number);
        ZpUIHelper.AutoUINumberResize(txt_number, current_number);
    }

    /// <summary>
    /// The pressed button's GameObject name is used as the digit. For example, "12" plus "3" parses
    /// to 123; with a maximum of 50, SetNumber stores 50 and resets the string to "50", so the next
    /// digit builds on "50".
    /// </summary>
    void PressButton_Num(GameObject obj)
    {
        str_current_num = str_current_num + obj.name;
        int mayBeNum = 0;
        if(int.TryParse(str_current_num, out mayBeNum))
        {
            SetNumber(mayBeNum);
        }    
    }

    void PressButton_MaxCount()
    {
        SetNumber(max_compose_count);
    }

    /// <summary>
    /// When one character is left it becomes "0" rather than empty, so TryParse still receives a
    /// digit. For example, "45" becomes "4", and "4" becomes "0". Shortening can only lower the
    /// value, so this path writes current_number directly through TryParse without going through
    /// SetNumber's clamp.
    /// </summary>
    void PressButton_Del()
    {
        if (str_current_num.Length == 1)
        {
            str_current_num = "0";
        }
        else
        {
            str_current_num = str_current_num.Remove(str_current_num.Length - 1);
        }      

        if(int.TryParse(str_current_num, out current_number))
        {
            ZpUIHelper.AutoUINumberResize(txt_number, current_number);
        }

    }

    /// <summary>
    /// Sends the current count under the "SetComposeCountForNumpad" event name. It does not close
    /// the popup itself.
    /// </summary>
    void PressButton_Cunfirm()
    {
        ZpEventListener.Broadcast("SetComposeCountForNumpad", current_number);
    }
}

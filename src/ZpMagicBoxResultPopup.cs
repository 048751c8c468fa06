/*
 * Popup that shows the rewards of one magic box open. Init plays the show tween and then fills
 * each result cell from the id array, blanking the cells past its end.
 */
using UnityEngine;


//============================================================================
/// <summary>
/// ZpMagicBoxResultPopup 뽑기 결과 팝업창
/// </summary>
//============================================================================
public class ZpMagicBoxResultPopup : ZpPopupDialogBase
{
    public UILabel txt_btn_ok;
    public ZpMagicBoxResultItem[] result_item_list;

    #region MONOBEHAVIOR_FUNC

    private void Awake()
    {
        base.Initialize( true );

        SetText();        
    }

    #endregion MONOBEHAVIOR_FUNC

    private void SetText()
    {
        m_LabelTitle.text = ZpGlobalText.Instance.GetString("MagicBoxResultTitle");

        txt_btn_ok.text = ZpGlobalText.Instance.GetString("Confirm");
    }

    #region PUBLIC_FUNC
    

    public void Init(int[] result_items)
    {
        ShowTweenAlphaScale( Vector3.zero );
        
        SetResultItems(result_items);
    }

    private void SetResultItems(int[] result_items)
    {
        // The loop runs over the cells, not the ids. One id in a ten-cell popup fills cell 0 and
        // calls Init(0) on the other nine, and ids beyond the cell count are not shown.
        for (int count = 0; count < result_item_list.Length; count++ )
        {
            if (result_items.Length > count)
            {
                result_item_list[count].Init(result_items[count]);
            }
            else
            {
                //데이터가 없이 비우도록 한다.
                result_item_list[count].Init(0);
            }
        }
    }

    #endregion PUBLIC_FUNC

    #region PRIVATE_FUNC_BUTTON
    private void PressButtonConfirm()
    {
        PressButton_Close();
    }

    protected override void Close()
    {
    }

    #endregion PRIVATE_FUNC_BUTTON
}

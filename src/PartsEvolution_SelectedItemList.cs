/*
 * Holds the three evolution slots and sends the request. SendPacket_PartsEvolution opens a yes/no
 * dialog that carries the selected part's UID and shows the gold cost. Confirming broadcasts
 * ConfirmPartsEvolution, which this object listens for, and the UID is then sent to the server.
 */
using UnityEngine;
using System.Collections.Generic;
using AldaRo;

public class PartsEvolution_SelectedItemList : MonoBehaviour
{
    public const int MAX_SELECTED_COUNT = 2;

    public PartsEvolution_SelectedItemInfo m_SelectedItemInfo;
    public PartsEvolution_SelectedKitsItemInfo m_KitsItemInfo;
    public PartsEvolution_SelectedItemInfo m_ResultItemInfo;
    
    private ZpTweetBox m_TweetMessage = null;

    void Awake()
    {
        ZpEventListener.AddListener("ConfirmPartsEvolution", this);
        if (null == m_SelectedItemInfo)
            Debug.LogError("PartsAlchemy selected list count different");
    }

    void OnDestroy()
    {
        ZpEventListener.RemoveListener(this);
    }

    #region Item List

    /// <summary>
    /// Closes the tweet box if one is open.
    /// </summary>
    public void ReleaseSelectedItemList()
    {
        if (null != m_TweetMessage)
            m_TweetMessage.PressButton_Close();
    }

    #endregion

    #region Packet

    public void SendPacket_PartsEvolution()
    {
        string strMessage = ZpGlobals.s_ScriptCSVGlobalText.GetString("Evolution_Compose");

        // Set before the dialog is created, so the popup starts from the click position.
        ZpPopupDialogBase.m_bForceStartClickPos = true;

        // The dialog's confirm event name matches the listener registered in Awake, and the
        // parameter carries the part's UID.
        GameObject uiResult = ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxYesOrNo, "ConfirmPartsEvolution", null, strMessage, ZpGlobals.s_ScriptCSVGlobalText.GetString("Evolution_Title"), new ZpParameter(m_SelectedItemInfo.ItemInfo.itemUid));
        ZpMessageBox uiMessageBox = uiResult.GetComponent<ZpMessageBox>();
        if (uiMessageBox != null)
        {
            tagPartsEvolutionInfo evolutionInfo = ZpGlobals.s_ScriptCSVDataPool.IfPartsEvolutionInfo.GetPartsEvolutionInfo_PartsID(m_SelectedItemInfo.ItemInfo.itemId);
            // Without a table row, the dialog shows no price.
            if (evolutionInfo != null)
            {
                ZpPrice EvolutionPrice = new ZpPrice(KMGoodsType.GAMEMONEY, evolutionInfo.Cost);
                uiMessageBox.SetMessageBoxOption(new ZpMessageBox.MessageBoxOption(
                       false,
                       true,
                       false,
                       false,
                       true,
                       null,
                       null,
                       null,
                       ZpUtility.ConvertToString(ZpMessageBox.ICON_NAME.icon_gold_up),
                       null,
                       ZpUtility.ConvertToString(EvolutionPrice.Value)
                   ));
            }
        }
    }

    void ConfirmPartsEvolution(ZpParameter _param)
    {
        // The first parameter is the UID packed by SendPacket_PartsEvolution.
        ZpGlobals.Network.SendTCP_PartsEvolutionCompose((long)_param[0]);
    }
    #endregion
}

/*
 * Fills a notice popup with localized title, confirm-button and tutorial-message text, then shows
 * the local room player's character and three vehicle parts in the popup's equipment slots.
 */
using UnityEngine;

/// <summary>
/// 인게임 튜토리얼 이전에 팝업을 1회 이상 보여줌으로서 부품변경 Step으로 튜토리얼이 진행되어야 함 
/// </summary>
public class ZpTutorial_InGamePartsChangePopup : ZpPopupDialogBase
{
	public UILabel m_labelMessage;

	public UILabel m_labelConfirmButton;
	
	public ZpLobby_ProfileEquipment[] m_arrayEquipItems;
	
	void Awake()
	{
		base.Initialize(true);
		
		ZpUIHelper.AutoUILabelResize(m_LabelTitle, ZpGlobals.s_ScriptCSVGlobalText.GetString("Tutorial_Notice_Title"));
		ZpUIHelper.AutoUILabelResize(m_labelConfirmButton, ZpGlobals.s_ScriptCSVGlobalText.GetString("Confirm"));
		
		m_labelMessage.text = ZpGlobals.s_ScriptCSVDataPool.IfTutorialTextInfo.GetText("CAREERMODE_Tutorial_Stage");
		
		ZpRoomPlayer playerLocal		= ZpGlobals.PlayerM.GetRoomPlayerLocal();
		// Slot order is character, then vehicle parts 0 to 2; the loop index is also cast to
		// EquipmentType, so m_arrayEquipItems must be ordered like that enum.
		int[] battleEquip				= { playerLocal.m_CharacterTopID, playerLocal.m_ArrayVehicleParts[0], playerLocal.m_ArrayVehicleParts[1], playerLocal.m_ArrayVehicleParts[2] };
		int[] battleEquipLevel			= { playerLocal.m_PropertyInfoList[0].MasteryLevel, playerLocal.m_LevelBody, playerLocal.m_LevelSpoiler, playerLocal.m_LevelWheel };	

		int type = 0, battleItemID = 0, battleItemLevel = 0;

		for ( int i = 0; i < m_arrayEquipItems.Length; i++ )
		{
			if ( i < battleEquip.Length && i < battleEquipLevel.Length )
			{
				type				= battleEquip[i];
				battleItemID		= battleEquipLevel[i];
				battleItemLevel		= battleEquipLevel[i];
			}
			else
			{
				// Slots past the fourth get type -1 and ID 0.
				type				= -1;
				battleItemID		= 0;
			}
			
			m_arrayEquipItems[i].SetOtherUserEquipInfo((ZpLobby_ProfileEquipment.EquipmentType)i, type, battleItemID, battleItemLevel);
		}
	}
}

/*
 * Fills one sub-item slot of the character package popup, using only the first entry of the
 * package row's reward list.
 */
using UnityEngine;

using System.Collections.Generic;


public class ZpCharacterPackageSubItem : MonoBehaviour {
	public UILabel			lbl_text;
	public UITexture		tex_icon;
	
	public void InitInfo( tagCharacterPackageInfo _info )
	{
		List< tagRewardInfo > asList = null;
		ZpGlobals.s_ScriptCSVDataPool.IfReward.TryGetValue(_info.i_LRewardID01, out asList);
		if( asList[0].m_eType == RewardType.REWARD_ITEM )
		{
			tagItemsInfo item;
			ZpGlobals.s_ScriptCSVDataPool.IfItems.TryGetValue(asList[0].m_nTargetID, out item);
		}
		else if (asList[0].m_eType == RewardType.REWARD_GOODS)
		{
			// A goods reward takes its label and icon path from the first UI info built from the
			// reward's m_nId. A failed icon load keeps the current texture.
			ItemUIInfo[] itemInfo = ZpItemUtil.GetItemUIInfoWithReward(asList[0].m_nId);
			lbl_text.text = itemInfo[0].name;
			
			string strPath = itemInfo[0].iconPath;
			
			Texture2D tex_iconAvatar = ZpGlobals.AssetM.LoadIconTexture(strPath);
			
			if (tex_iconAvatar != null)
			{
				tex_icon.mainTexture = (Texture)tex_iconAvatar;
			}
		}
	}
}

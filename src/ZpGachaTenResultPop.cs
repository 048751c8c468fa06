/*
 * Fills the ten-draw result popup's slots from the item array the server sends for a multi-draw.
 * Initialize hides every slot first, then shows and fills one slot per returned item. Closing
 * broadcasts CancelGachaPurchase, which the gacha dialog listens for to reset its animation flag,
 * refresh prices and coupons, and re-enable its buttons.
 */
using System.Collections.Generic;

public class ZpGachaTenResultPop : ZpPopupDialogBase
{
	public UILabel	txt_btn_confirm;

	public List<ZpMagicBoxResultItem>	m_ListResultItem;

	public ZpGachaTenResultPop()
	{}

	// Use this for initialization
	void Awake()
	{
		Initialize();

		// 배경이 버튼 및 상점 위에 놓이기에 배경만 살짝 깊이 수정함
		SetIsStartCenterPosition( true );

		m_LabelTitle.text = ZpGlobalText.Instance.GetString("GachaResultPopTitle");

		txt_btn_confirm.text = ZpGlobalText.Instance.GetString( "Confirm" );
	}

	public void Initialize( AldaRo.KMBuyItemInfo[] _itemInfo, eGachaType gacha_type )
	{
		// Every slot is hidden first so that slots left over from a larger earlier result do not
		// stay visible.
		int iSlotSize = m_ListResultItem.Count;

		for( int i=0; i<iSlotSize; ++i)
		{
			m_ListResultItem[i].gameObject.SetActive( false );
		}

		int iLevel				= 0;
		int iItemInfoArraySize	= _itemInfo.Length;
		// With 12 slots and 7 items, slots 0 to 6 are filled and the loop breaks at slot 7,
		// leaving slots 7 to 11 hidden.
		for( int iSlot = 0; iSlot < iSlotSize; ++iSlot )
		{
			if( iItemInfoArraySize <= iSlot ) // 10개보다 적게 반환될 경우 남은 슬롯 표시할 필요없음
			{
				break;
			}

			m_ListResultItem[iSlot].gameObject.SetActive( true );

			iLevel = _itemInfo[iSlot].upgradeLevel;

			ItemType eType = ZpItemUtil.GetItemType( _itemInfo[iSlot].itemID );
			// Costume items show the first property's mastery level instead of the upgrade level,
			// but only when a property array with at least one entry exists.
			if( eType == ItemType.COSTUME && _itemInfo[iSlot].PropertyInfoArray != null && _itemInfo[iSlot].PropertyInfoArray.Length > 0 )
			{
				iLevel = _itemInfo[iSlot].PropertyInfoArray[0].MasteryLevel;
			}

			m_ListResultItem[iSlot].SetItemInfo( _itemInfo[iSlot].itemID, iLevel, gacha_type );
		}
	}

	public override bool PressButton_Close()
	{
		// Both broadcasts go out before the base close, so the gacha dialog resets even when the
		// base close returns false.
		ZpEventListener.Broadcast( "ShowGachaSaleInfo" );
		ZpEventListener.Broadcast( "CancelGachaPurchase", new ZpParameter() );

		if( base.PressButton_Close() )
		{
			ZpGlobals.GlobalGUI.CloseTweetBox();
			return true;
		}

		return false;
	}
}

/*
 * A selectable price row showing a day count, a currency icon and a price. When its check box
 * turns on, it broadcasts "OnSelectPeriodPriceSlot" with the stored period type and price value.
 */
using UnityEngine;

public class ZpPeriodPriceSlot : MonoBehaviour
{
	const string m_ConstNameGoldIcon = "Icon_gold";

	
	public UILabel m_LabelDay;			// 일수
	public UILabel m_LabelPrice;		// 값
	public UISprite m_SpriteGoodsIcon;	// 종류에 따른 아이콘 이미지
	ZpPrice m_Price;
	byte	m_PeriodType;

	public void Initialize( int day, ZpPrice price, byte periodType ) {
		m_Price = price;
		m_PeriodType = periodType;

		
		SetDay( day );
		SetGoodsIcon( price.GetPriceType() );
		SetPrice( price.Value );
	}

	void SetDay( int day ) {
		m_LabelDay.text = string.Format( ZpGlobalText.Instance.GetString("Day") , day );
	}

	void SetGoodsIcon( KMGoodsType priceType ) {

		switch( priceType )
		{
		case KMGoodsType.CASH: 
			m_SpriteGoodsIcon.spriteName = m_ConstNameGoldIcon;
			break;				
			
		// Only CASH sets the gold icon; other price types keep whatever sprite is already
		// assigned.
		default:	// 현재 이벤트에서는 이벤트의 골드만 사용한다.
			break;
		}
	}

	void SetPrice( int price ) {
		ZpUIHelper.AutoUINumberResize( m_LabelPrice , price );
	}

	void PressCheckBoxSelectPrice( bool isCheck ) {

		// Unchecking broadcasts nothing, so only a selection is reported.
		if( !isCheck ) {
			return;
		}

		ZpEventListener.Broadcast( "OnSelectPeriodPriceSlot" , (object) m_PeriodType , (object) m_Price.Value );
	}
}

/*
 * Shop value objects: a sellable item, a package of items, and a small tag struct that both use to
 * carry Sale, New and Hot markers with a discount rate. Adding a tag replaces any earlier tag of
 * the same type and also overwrites DiscountRate with that tag's rate. IsHaveTag treats a positive
 * DiscountRate as a SALE tag even when no SALE entry exists. tagShopItemInfo also defines the sort
 * order for listing items, built on those tag checks plus item class, price and SN.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class tagShopItemInfo : IComparable<tagShopItemInfo>
{
	public int							SN;							//판매시 식별할 때 사용될 OrderNo;
	public int							ItemID;						//여기서는 파츠가 아니라 아이템을 의미
	public List<tagGoodsTagInfo>		GoodsTagInfoList;			//(Sale, New, Hot)
	public float						DiscountRate;				//상점력 = 할인율
	public int							SpecialType;				//Deprecated.
	public string						SpecialTypeDescription;		//Deprecated.
	public int							GetMagicPoint;				//Deprecated.
	public int							UpgradedLv;					//상품에 대한 레벨.
	public int							Count;						//상품의 갯수 4XSpark Bundle...
	public int							PackageID;					//Deprecated.
	public int							isShow;						//상점 진열 여부.
	public bool							IsPeriodFlag;				//Deprecated.
	public ZpPrice						PeriodPrice_Day1;			//Deprecated.
	public ZpPrice						PeriodPrice_Day2;			//Deprecated.
	public ZpPrice						PeriodPrice_Day3;			//Deprecated.
    public ZpPrice						Price;						//상품의 가격.

	public tagShopItemInfo()
	{
		GoodsTagInfoList	= new List<tagGoodsTagInfo>();
        Price			    = new ZpPrice();
        PeriodPrice_Day1    = new ZpPrice();
        PeriodPrice_Day2    = new ZpPrice();
        PeriodPrice_Day3    = new ZpPrice();
    }

	/// <summary>
	/// Makes a copy whose tag list and four prices are new objects, so changing the copy's list or
	/// prices leaves the source alone. Tag entries are structs and so are copied by value.
	/// </summary>
	public tagShopItemInfo( tagShopItemInfo _info )
	{
		SN						= _info.SN;
		ItemID					= _info.ItemID;
		GoodsTagInfoList		= new List< tagGoodsTagInfo >( _info.GoodsTagInfoList );
		DiscountRate			= _info.DiscountRate;
		SpecialType				= _info.SpecialType;
		SpecialTypeDescription	= _info.SpecialTypeDescription;
		GetMagicPoint			= _info.GetMagicPoint;
		UpgradedLv				= _info.UpgradedLv;
		Count					= _info.Count;
		PackageID				= _info.PackageID;
		isShow					= _info.isShow;
		IsPeriodFlag			= _info.IsPeriodFlag;
		Price					= new ZpPrice( _info.Price.GetPriceType(), _info.Price.Value );
		PeriodPrice_Day1		= new ZpPrice( _info.PeriodPrice_Day1.GetPriceType(), _info.PeriodPrice_Day1.Value );
		PeriodPrice_Day2		= new ZpPrice( _info.PeriodPrice_Day2.GetPriceType(), _info.PeriodPrice_Day2.Value );
		PeriodPrice_Day3		= new ZpPrice( _info.PeriodPrice_Day3.GetPriceType(), _info.PeriodPrice_Day3.Value );
	}

	/// <summary>
	/// SALE counts as present when DiscountRate is above zero, even with no SALE entry in the list.
	/// </summary>
	public bool IsHaveTag(eGoodsTagType _type)
	{
		if( GoodsTagInfoList != null )
		{
			for( int i = 0; i < GoodsTagInfoList.Count; ++i )
			{
				if( GoodsTagInfoList[i].tagType == _type )
				{
					return true;
				}
			}
		}

		if( _type == eGoodsTagType.SALE &&
            DiscountRate > 0.0f ) 
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// NONE tags are ignored. Any entry of the same type is removed by struct equality before the
	/// new one is appended, and DiscountRate takes the new tag's rate whatever its type. Adding
	/// SALE at 20 and then NEW at 0 leaves DiscountRate at 0, while IsHaveTag(SALE) stays true
	/// through the list.
	/// </summary>
	public void AddGoodsTagInfo(tagGoodsTagInfo _tagInfo)
	{
		if( _tagInfo.tagType == eGoodsTagType.NONE )
		{
			return;
		}

		tagGoodsTagInfo oldTagInfo = GetGoodsTagInfo( _tagInfo.tagType );

        GoodsTagInfoList.Remove(oldTagInfo);
        GoodsTagInfoList.Add(_tagInfo);
        DiscountRate = _tagInfo.fDCRate;

	}

	public void AddGoodsTagInfo( tagGoodsTagInfo[] _arrayTagInfo )
	{
		for( int i = 0; i < _arrayTagInfo.Length; ++i )
		{
			AddGoodsTagInfo( _arrayTagInfo[i] );
		}
	}

	/// <summary>
	/// With no match it returns a default struct instead of signalling that the tag is absent.
	/// </summary>
	public tagGoodsTagInfo GetGoodsTagInfo(eGoodsTagType _type)
	{
		if( GoodsTagInfoList != null )
		{
			for( int i = 0; i < GoodsTagInfoList.Count; ++i )
			{
				if( GoodsTagInfoList[i].tagType == _type )
				{
					return GoodsTagInfoList[i];
				}
			}
		}

		return new tagGoodsTagInfo();
	}

	/// <summary>
	/// Discount Rate를 반환합니다.
	/// 할인율(0~100)=(%비율/100)%으로 표현됩니다.
	/// </summary>
	/// <returns></returns>
	public float GetSaleRate()
	{
		return DiscountRate;
	}

	/// <summary>
	/// Uses float arithmetic and truncates toward zero: a value of 999 at rate 15 gives 999 * 0.85
	/// = 849.15, stored as 849. The price type is kept.
	/// </summary>
	public ZpPrice GetDiscountPrice( ZpPrice _price )
	{
		return new ZpPrice( _price.GetPriceType(), (int)(_price.Value * ((100 - GetSaleRate()) / 100)) );
	}

	/// <summary>
	/// Sort order: a null target sorts before this item. SALE items come first, then NEW items,
	/// then higher i_Class, then lower exchanged game-money price, then ascending SN. Each step
	/// that differs returns at once, so an item lacking SALE always sorts after one that has it.
	/// </summary>
	public int CompareTo(tagShopItemInfo target)
	{
		if (target == null)
		{
			return 1;
		}

		//Sale 제품군이 앞으로
		if (IsHaveTag(eGoodsTagType.SALE) &&
			!target.IsHaveTag(eGoodsTagType.SALE))
		{
			return -1;
		}
		else if (IsHaveTag(eGoodsTagType.SALE) == target.IsHaveTag(eGoodsTagType.SALE))
		{
			////NEW 제품군이
			if (IsHaveTag(eGoodsTagType.NEW) &&
				!target.IsHaveTag(eGoodsTagType.NEW))
			{
				return -1;
			}
			else if (IsHaveTag(eGoodsTagType.NEW) == target.IsHaveTag(eGoodsTagType.NEW))
			{
				// Class and price are looked up on every comparison, so sorting a long list
				// repeats these item database queries.
				int thisClass = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(ItemID, KEY_ITEMDB.i_Class.ToString());
				int targetClass = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(target.ItemID, KEY_ITEMDB.i_Class.ToString());

				int thisPrice = Price.GetExchangeGameMoneyValue(false);
				int targetPrice = target.Price.GetExchangeGameMoneyValue(false);

				//AD
				if (thisClass > targetClass)
				{
					return -1;
				}
				else if (thisClass == targetClass)
				{
					//이하는 가격 순.
					if (thisPrice < targetPrice)
					{
						return -1;
					}
					else if (thisPrice == targetPrice)
					{
						return SN.CompareTo(target.SN);
					}
					else
					{
						return 1;
					}

				}
				else
				{
					return 1;
				}

			}
			//나머지는
			else
			{
				return 1;
			}
		}
		//다른건 뒤로
		else
		{
			return 1;
		}
	}
}

/// <summary>
/// Same tag and discount handling as tagShopItemInfo, without a copy constructor or sort order; the
/// constructor does not allocate ItemID.
/// </summary>
public class tagPackageItemInfo
{
	public int							PackageID;						//패키지 ID
    public string                       Name;                           //패키지 명칭
    public string                       Description;                    //패키지 상세 설명
    public string                       Icon;                           //패키지 아이콘 이미지
	public int							ItemCount;						//포함되어져있는 아이템 갯수
	public int[]						ItemID;							//포함되어져있는 아이템 아이디 배열
	public ZpPrice						Price;							//가격

	public List<tagGoodsTagInfo>		GoodsTagInfoList;				//(Sale, New, Hot)
	public float						DiscountRate;					//할인율

	public tagPackageItemInfo()
	{
		Price	              = new ZpPrice();
		GoodsTagInfoList	  = new List<tagGoodsTagInfo>();
	}

	public bool IsHaveTag(eGoodsTagType _type)
	{
		if( GoodsTagInfoList != null )
		{
			for( int i = 0; i < GoodsTagInfoList.Count; ++i )
			{
				if( GoodsTagInfoList[i].tagType == _type )
				{
					return true;
				}
			}
		}

		if( _type == eGoodsTagType.SALE && DiscountRate > 0.0f ) 
		{
			return true;
		}

		return false;
	}

	public void AddGoodsTagInfo( tagGoodsTagInfo _tagInfo )
	{
		if( _tagInfo.tagType == eGoodsTagType.NONE )
		{
			return;
		}

		tagGoodsTagInfo oldTagInfo = GetGoodsTagInfo( _tagInfo.tagType );

        GoodsTagInfoList.Remove(oldTagInfo);
        GoodsTagInfoList.Add(_tagInfo);
        // As in tagShopItemInfo, the last added tag's rate replaces DiscountRate.
        DiscountRate = _tagInfo.fDCRate;
	}

	public void AddGoodsTagInfo( tagGoodsTagInfo[] _arrayTagInfo )
	{
		for( int i = 0; i < _arrayTagInfo.Length; ++i )
		{
			AddGoodsTagInfo( _arrayTagInfo[i] );
		}
	}

	public tagGoodsTagInfo GetGoodsTagInfo(eGoodsTagType _type)
	{
		if( GoodsTagInfoList != null )
		{
			for( int i = 0; i < GoodsTagInfoList.Count; ++i )
			{
				if( GoodsTagInfoList[i].tagType == _type )
				{
					return GoodsTagInfoList[i];
				}
			}
		}

		return new tagGoodsTagInfo();
	}

	/// <summary>
	/// Discount Rate를 반환합니다.
	/// 할인율(0~100)=(%비율/100)%으로 표현됩니다.
	/// </summary>
	/// <returns></returns>
	public float GetSaleRate()
	{
		return DiscountRate;
	}

	public ZpPrice GetDiscountPrice( ZpPrice _price )
	{
		return new ZpPrice( _price.GetPriceType(), (int)(_price.Value * ((100 - GetSaleRate()) / 100)) );
	}
}

	public struct tagGoodsTagInfo
	{
		public eGoodsTagType				tagType;
		public float						fDCRate;

		/// <summary>
		/// Leaves the type as NONE, which AddGoodsTagInfo skips, until SetGoodsTagType assigns one.
		/// </summary>
		public tagGoodsTagInfo(float _fDCRate)
		{
			tagType		= eGoodsTagType.NONE;
			fDCRate		= _fDCRate;
		}

		public tagGoodsTagInfo( eGoodsTagType _type, float _fDCRate = 0.0f )
		{
			tagType		= _type;
			fDCRate		= _fDCRate;
		}

		/// <summary>
		/// Case-sensitive: only lowercase 's', 'n' and 'h' are recognized, and anything else gives
		/// NONE.
		/// </summary>
		public void SetGoodsTagType( char _tag )
		{
			if( _tag.Equals( 's' ) )
			{
				tagType		= eGoodsTagType.SALE;
			}
			else if( _tag.Equals( 'n' ) )
			{
				tagType		= eGoodsTagType.NEW;
			}
			else if( _tag.Equals( 'h' ) )
			{
				tagType		= eGoodsTagType.HOT;
			}
			else
			{
				tagType		= eGoodsTagType.NONE;
			}
		}

		public void SetGoodsTagType( string _strTag )
		{
			// Lowercasing first makes "S" and "s" both give SALE, unlike the char overload; a null
			// string throws NullReferenceException here.
			string strTag	= _strTag.ToLower();

			if( strTag.Equals( "s" ) )
			{
				tagType		= eGoodsTagType.SALE;
			}
			else if( strTag.Equals( "n" ) )
			{
				tagType		= eGoodsTagType.NEW;
			}
			else if( strTag.Equals( "h" ) )
			{
				tagType		= eGoodsTagType.HOT;
			}
			else
			{
				tagType		= eGoodsTagType.NONE;
			}
		}
	}

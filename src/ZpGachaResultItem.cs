/*
 * Runs one ball-opening reveal inside the gacha result popup. SetItemInfo stores the item, reads
 * its class and rare flag from the item database and dresses the closed ball for that class. It
 * then either waits for a tap or, when skipping, reveals at once. Both reveal paths set _bOpen
 * first and _Close last, after name, icon and class are filled in, and the popup polls those two
 * flags.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class ZpGachaResultItem : MonoBehaviour
{
	public GameObject _InitBall;
	public GameObject _OpenBall;
	public GameObject _Item;
	public GameObject _ItemRareMark;
	public GameObject _RareMark;
	public GameObject _MarkBoard;
	
	public UITexture tex_icon;
	public UILabel txt_name;
	public UILabel txt_item_level;
	public UISprite spr_Class;

	public ZpPlaySound openSound;
	
	// 볼 색상
	public UISprite	_InitBallClassSprite;
	public UISprite	_OpenBallClassSprite;
	
	public UISprite _MarkBoardSprite;
	
	// 볼 연출
	public GameObject _SClassGrow;
	public GameObject _SSClassGrow;
	public GameObject _SSSClassGrow;
	
	
	public bool _bOpen = false;		// 오픈을 시작하나
	public bool _Close = false;		// 오픈이 종료되나
	private int _ItemID;		// 확인할 아이템ID
	private int _ItemLV;		// 오픈할 아이템 Lv
	
	private eGachaType _gacha_type;
	
	/// <summary>
	/// Stays 0 (None) for every item type except VEHICLE and PRODUCT; it drives ball sprites, glow,
	/// mark board and open sound.
	/// </summary>
	private int _ClassNum;			// 클래스 변수
	private int _RareNum;			// 희귀 변수
	
	private void Awake()
	{
		_bOpen = false;
		_Close = false;
		
		_InitBall.SetActive(false);
		_OpenBall.SetActive(false);
		_Item.SetActive(false);
		_ItemRareMark.SetActive(false);
		_RareMark.SetActive(false);
		_MarkBoard.SetActive(false);
		
		_SClassGrow.SetActive(false);
		_SSClassGrow.SetActive(false);
		_SSSClassGrow.SetActive(false);
	}
	
	/// <summary>
	/// Fills only icon and name from the first UI info entry; a reward_id of 0 or less shows the
	/// empty texture and a blank name.
	/// </summary>
	public void Init(int reward_id)
	{
		Debug.LogError("Reward_ID : " + reward_id);

		if( reward_id > 0 )
		{
			ItemUIInfo []UIInfo = ZpItemUtil.GetItemUIInfoWithReward( reward_id );

			ItemUIInfo info = UIInfo[0];

			tex_icon.mainTexture = ZpGlobals.AssetM.LoadIconTexture( info.iconPath );

			txt_name.text = info.name;
		}
		else
		{
			tex_icon.mainTexture = ZpItemUtil.LoadEmptyItemTexture();
			txt_name.text = string.Empty;
		}
	}
	
	// 오픈 연출을 시작
	public bool SetStartGachaResult()
	{
		// The coroutine sets _bOpen before its first wait, so even a repeated call in the same
		// frame is refused.
		if(_bOpen)
		{
			return false;
		}
		
		StartCoroutine("CoroutineStartGachaResult");
		return true;
	}
	
	// 오픈 연출을 만들지 말고 건넘
	public void SkipGachaResult()
	{
		// Marks the item open immediately and hides both balls, so later taps and start calls are
		// ignored; the item appears after a 0.04-second delay.
		_bOpen = true;
		
		_InitBall.SetActive(false);
		_OpenBall.SetActive(false);
		
		_RareMark.SetActive(false);
		
		StartCoroutine("CoroutineSkipGachaResult");
	}
	
	private IEnumerator CoroutineSkipGachaResult()
	{
		// 플레이 사운드 ?
		SetPlaySound(true);
		yield return new WaitForSeconds(0.04f);
		
		_Item.SetActive(true);
		SetItemNameNDesc(_ItemID, _gacha_type);
		SetItemIcon(_ItemID, _gacha_type);
		SetItemClass(_ItemID, _ItemLV, _gacha_type);
		
		_Close = true;
	}
	
	private IEnumerator CoroutineStartGachaResult()
	{
		// 플레이 사운드 ?
		SetPlaySound(false);
		_bOpen = true;
		
		_InitBall.SetActive(false);
		_OpenBall.SetActive(true);
		_RareMark.SetActive(false);
		
		yield return new WaitForSeconds(0.45f);
		
		_Item.SetActive(true);
		SetItemNameNDesc(_ItemID, _gacha_type);
		SetItemIcon(_ItemID, _gacha_type);
		SetItemClass(_ItemID, _ItemLV, _gacha_type);
		
		_Close = true;
	}
	
	//판타지 아이템 리빌딩에서 이펙트 제거한다.
	private void SetPlaySound(bool skip)
	{
		// Classes up to S play sound 0, and only when not skipping; SS and above play sound 1
		// either way. An unlisted class only logs an error.
		if( openSound != null)
		{
			switch ( (ItemClass)_ClassNum )
			{
				case ItemClass.None:    // 노클래스일 경우 'B'등급과 같음.
				case ItemClass.B:
				case ItemClass.A:
				case ItemClass.S:
					// 'S' 이하는 연출없이 사운드만 재생하자.
					if(skip == false)
					{
						openSound.PlaySoundByIndex(0);
					}
					break;
				case ItemClass.SS:
				case ItemClass.SSP:
				case ItemClass.SSS:
				case ItemClass.TSSS:
					openSound.PlaySoundByIndex(1);
					break;
				default:
					Debug.LogError("사운드 오류");
					break;
			}
		}
	}
	
	/// <summary>
	/// _ItemID must be stored before SetItemClassNum, which reads the field for the item type. The
	/// mark board shows for classes whose value exceeds B, the rare mark when the flag is 1.
	/// </summary>
	public void SetItemInfo(int InitemID, int InitemLV, eGachaType Ingacha_type, bool InSkip)
	{		
		_ItemID = InitemID;
		_ItemLV = InitemLV;
		_gacha_type = Ingacha_type;
		
		SetItemClassNum(_ItemID);
		
		SetBallClassSprite();
		SetBallEffect();
		
		if(_ClassNum > (int)ItemClass.B)
		{	
			_MarkBoard.SetActive(true);
		}
		
		if(_RareNum == 1)
		{	
			_ItemRareMark.SetActive(true);
		}
		
		_InitBall.SetActive(true);
		
		if(InSkip)
		{
			SkipGachaResult();
		}
	}
	
	private void SetItemClass(int itemID, int itemLV, eGachaType gacha_type)
	{
		// Paint gachas hide the class icon and level label; other types fill them from id and
		// level.
		switch (gacha_type)
		{
		case eGachaType.PAINT_NORMAL_GACHA:
		case eGachaType.PAINT_HIGH_GACHA:
			{
				spr_Class.gameObject.SetActive(false);
				txt_item_level.gameObject.SetActive(false);
			}
			break;
			
		default:
			{
				ZpItemUtil.SetItemClassIcon(ref spr_Class, itemID, false);
				ZpItemUtil.SetLabelForLevelInfo(ref txt_item_level, itemLV);
			}
			break;
		}
	}
	
	private void SetItemClassNum(int itemID)
	{
		// VEHICLE and PRODUCT items with a class of 0 or less are shown as B; other types keep 0.
		_ClassNum = 0;	// 초기화
		_RareNum = 0;
		_RareNum = (int)ZpItemDB.Instance.GetItemDB( itemID, KEY_ITEMDB.i_RareFlag.ToString() );
		
		ItemType itemType = ZpItemUtil.GetItemType(_ItemID);
		switch(itemType)
		{
		case ItemType.VEHICLE : // 탈것
		case ItemType.PRODUCT : // 생산시설
		{
			_ClassNum = (int)ZpItemDB.Instance.GetItemDB( itemID, KEY_ITEMDB.i_Class );
			
			if( _ClassNum <= 0 )
				_ClassNum = (int)ItemClass.B;
			break;
		}
		}
	}
	
	private void SetItemNameNDesc(int itemID, eGachaType gacha_type)
	{
		// Only the name label is written. TOTAL and paint gachas read the database name,
		// SKILL_GACHA the affect name; any other type gets an empty name.
		ItemType itemType = ZpItemUtil.GetItemType(itemID);
		if(gacha_type == eGachaType.SKILL_GACHA)
		{
			itemType = ItemType.PARTS_SKILL;
		}
		
		string	itemName = string.Empty;
		string	itemDesc = string.Empty;
		switch(gacha_type)
		{
		case eGachaType.TOTAL_GACHA:
		case eGachaType.PAINT_NORMAL_GACHA:
		case eGachaType.PAINT_HIGH_GACHA:
			itemName = (string)ZpItemDB.Instance.GetItemDB( itemID, KEY_ITEMDB.s_Name.ToString() );
			
			itemDesc = ZpGlobalText.Instance.GetString( "GachaResultPopDesc" );
			break;
			
		case eGachaType.SKILL_GACHA:
			{
				string itemValueName = ZpGlobals.s_ScriptCSVDataPool.IfAffect.GetAffectItemNameForID(itemID);
				string itemValueNoti = itemValueName + ZpGlobals.s_ScriptCSVDataPool.IfAffect.GetAffectValueNotiForID( itemID );
				
				itemName = itemValueName;
				// [34B4FE]
				itemDesc = "[34B4FE]" + itemValueNoti + "[-] " + ZpGlobalText.Instance.GetString( "SKillGachaComplate" );				
			}
			break;
		}
		
		ZpUIHelper.AutoUILabelResize(txt_name, itemName, true);
	}
	
	private void SetItemIcon(int itemID, eGachaType gacha_type)
	{
		// The path is the type's resource folder, with SKILL_GACHA forced to PARTS_SKILL, plus an
		// icon name: the database icon for TOTAL and paint, the affect type's big icon for skills,
		// nothing otherwise.
		ItemType itemType = ZpItemUtil.GetItemType(itemID);
		if(gacha_type == eGachaType.SKILL_GACHA)
		{
			itemType = ItemType.PARTS_SKILL;
		}
		
		string iconPath = ZpItemUtil.GetItemResourcePath(itemType);
		string iconName = string.Empty;
		switch(gacha_type)
		{
		case eGachaType.TOTAL_GACHA:
		case eGachaType.PAINT_NORMAL_GACHA:
		case eGachaType.PAINT_HIGH_GACHA:
			iconName = (string)ZpItemDB.Instance.GetItemDB( itemID, KEY_ITEMDB.s_Icon.ToString() );
			break;
			
		case eGachaType.SKILL_GACHA:
			{
				int affectType = (int)ZpGlobals.s_ScriptCSVDataPool.IfAffect.GetAffectTypeFromAffectID( itemID );
				iconName = ZpGlobals.s_ScriptCSVDataPool.IfAffectInfo.GetBigIconNameForAffectType(affectType);
			}
			break;
		}
		
		iconPath += iconName;
		
		tex_icon.mainTexture = 	ZpGlobals.AssetM.LoadIconTexture(iconPath);
	}

	private void SetBallClassSprite()
	{
		// Sprite names are a base plus a class suffix: an SS item gets OpenBall_Bottom_ss on both
		// balls and eff_board_ss on the board. None, B and A share the _rare board; unlisted
		// classes leave sprites unchanged.
		string initBallNormalName = "OpenBall_Bottom";
		string markBallNormalName = "eff_board";
		
		switch ( (ItemClass)_ClassNum )
		{
		case ItemClass.None:    // 노클래스일 경우 'B'등급과 같음.
		case ItemClass.B:
			// 이미지는 하이라이트에서 클래스 사용하던 이미지 그대로 사용한다.
			_InitBallClassSprite.spriteName = initBallNormalName + "_b";
			_OpenBallClassSprite.spriteName = initBallNormalName + "_b";
			_MarkBoardSprite.spriteName = markBallNormalName + "_rare";
			break;
		case ItemClass.A:
			_InitBallClassSprite.spriteName = initBallNormalName + "_a";
			_OpenBallClassSprite.spriteName = initBallNormalName + "_a";
			_MarkBoardSprite.spriteName = markBallNormalName + "_rare";
			break;
		case ItemClass.S:
			_InitBallClassSprite.spriteName = initBallNormalName + "_s";
			_OpenBallClassSprite.spriteName = initBallNormalName + "_s";
			_MarkBoardSprite.spriteName = markBallNormalName + "_s";
			break;
		case ItemClass.SS:
			_InitBallClassSprite.spriteName = initBallNormalName + "_ss";
			_OpenBallClassSprite.spriteName = initBallNormalName + "_ss";
			_MarkBoardSprite.spriteName = markBallNormalName + "_ss";
			break;
		case ItemClass.SSP:
		case ItemClass.SSS:
		case ItemClass.TSSS:
			_InitBallClassSprite.spriteName = initBallNormalName + "_sss";
			_OpenBallClassSprite.spriteName = initBallNormalName + "_sss";
			_MarkBoardSprite.spriteName = markBallNormalName + "_sss";
			break;
		}		
	}
	
	// 볼 이펙트
	private void SetBallEffect()
	{
		// Turns on exactly one glow for S, SS or the SSS group; None, B and A change nothing.
		switch ( (ItemClass)_ClassNum )
		{
		case ItemClass.None:    // 노클래스일 경우 'B'등급과 같음.
		case ItemClass.B:
		case ItemClass.A:
			// 연출 이펙트는 사용하지 않는다.
			break;
		case ItemClass.S:
			_SClassGrow.SetActive(true);
			_SSClassGrow.SetActive(false);
			_SSSClassGrow.SetActive(false);
			break;
		case ItemClass.SS:
			_SClassGrow.SetActive(false);
			_SSClassGrow.SetActive(true);
			_SSSClassGrow.SetActive(false);
			break;
		case ItemClass.SSP:
		case ItemClass.SSS:
		case ItemClass.TSSS:
			_SClassGrow.SetActive(false);
			_SSClassGrow.SetActive(false);
			_SSSClassGrow.SetActive(true);
			break;
		}	
	}
	
	private void PressButton_Open()
	{
		// Taps count only while the closed ball is visible; both reveal paths hide it.
		if(_InitBall.activeSelf == true)
		{
			SetStartGachaResult();
		}
	}
}

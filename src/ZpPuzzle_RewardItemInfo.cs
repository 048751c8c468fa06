/*
 * Fills a reward display from one item id: the name and icon come from the item DB, the attribute
 * icon from the item's first affect id, and the rare marker is set by a utility. The icon path is
 * the item type's resource folder joined with the icon file name.
 */
using UnityEngine;

// 보상 정보 
public class ZpPuzzle_RewardItemInfo : MonoBehaviour 
{
    public UITexture mTex_Icon;
    public UITexture mTex_AffectType;
    public GameObject mObj_RareIcon;
    public UILabel mLabel_ItemName;

    // 초기화, 아이템 텍스쳐
    public void SetRewardItemInfo( int _nItemID )
    {
        mLabel_ItemName.text = ( string )ZpGlobals.s_ScriptItemDB.GetItemDB( _nItemID, KEY_ITEMDB.s_Name.ToString() );

        // 캐릭터 속성 타입
        int nType = ( int )ZpItemDB.Instance.GetItemDB( _nItemID, KEY_ITEMDB.i_AffectID1.ToString() );
        mTex_AffectType.mainTexture = ZpItemUtil.GetCharacterPropertyTypeIcon(nType);

        // 레어 아이템 아이콘
        ZpItemUtil.SetRareItemIcon(mObj_RareIcon, _nItemID);

        ItemType nItemType = ZpItemUtil.GetItemType( _nItemID );
        string strPath = ZpItemUtil.GetItemResourcePath( nItemType );
        string strIconName = ( string )ZpGlobals.s_ScriptItemDB.GetItemDB( _nItemID, KEY_ITEMDB.s_Icon.ToString() );
        string strAllPath = strPath + strIconName;
        mTex_Icon.mainTexture = ZpGlobals.AssetM.LoadIconTexture( strAllPath );
    }

}

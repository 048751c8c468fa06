/*
 * Shows one puzzle piece: its icon, tinted by whether the player owns it, and the owned count.
 * SetPieceInfo must run first, because it stores the piece index and the list of stage indices
 * that drop it. The button handler later packs these into a tooltip info object and broadcasts
 * "SelectPiece", which the tooltip dialog consumes.
 */
using UnityEngine;
using System.Collections.Generic;

// II. 조각 정보
public class ZpPuzzle_PieceInfo : MonoBehaviour
{
    public UITexture    mTex_Piece;
    public UILabel      mLabel_PossessionNum;
    public Color        mColor_Cover;

    int mn_PuzzleIndex = 0;
    List<int> mList_StateIndex = new List<int>();

    // 퍼즐 정보 입력
    // ~= list<item>의 caption 부분
    public void SetPieceInfo(int _nPuzzleIndex)
    {
        mn_PuzzleIndex = _nPuzzleIndex;
        bool IsPossession = ZpGlobals.s_ScriptInventoryM.IsContainProductItem(_nPuzzleIndex);
        // The quantity is read from the product item found by this UID; if no product info comes
        // back, the count stays 0 and the label is hidden.
        long productUID = ZpGlobals.s_ScriptInventoryM.GetProductItemUIDForItemID(_nPuzzleIndex);
        AldaRo.KMProductItem pInfo = ZpGlobals.s_ScriptInventoryM.GetProductItemInfo(_nPuzzleIndex, productUID);

        int PossessionNum = 0;
        if (pInfo != null)
            PossessionNum = pInfo.Quantity;

        SetPieceTexture( _nPuzzleIndex, IsPossession );
        SetPossessionNum( PossessionNum );
        // Kept for the tooltip, which lists where the piece can be obtained.
        mList_StateIndex = ZpSingleton<ZpCareerManager>.instance.GetCareerInfo.GetStageIndexListForItemID(_nPuzzleIndex);
    }

    // 퍼즐 텍스쳐
    void SetPieceTexture( int _nPuzzleIndex, bool _bIsPossession )
    {
        // The resource folder depends on the item type, and the icon file name comes from the item
        // DB; the two are joined directly, so the path must end with its separator.
        ItemType nType = ZpItemUtil.GetItemType( _nPuzzleIndex );
        string strPath = ZpItemUtil.GetItemResourcePath( nType );
        string strIconName = ( string )ZpGlobals.s_ScriptItemDB.GetItemDB( _nPuzzleIndex, KEY_ITEMDB.s_Icon.ToString() );
        mTex_Piece.mainTexture = ZpGlobals.AssetM.LoadIconTexture( strPath + strIconName );

        // 소유 여부에 따라서 보여지는 정도가 달라집니다.
        if( !_bIsPossession )
            mTex_Piece.color = mColor_Cover;
        else
            mTex_Piece.color = Color.white;
    }

    // 소유 갯수
    void SetPossessionNum( int _nPossessionNum )
    {
        // Zero or negative counts hide the label; a count of 3 shows "3".
        if( _nPossessionNum <= 0 )
        {
            NGUITools.SetActive(mLabel_PossessionNum.gameObject, false);
        }
        else
        {
            mLabel_PossessionNum.text = _nPossessionNum.ToString();
            NGUITools.SetActive(mLabel_PossessionNum.gameObject, true);
        }
    }

	// 버튼 누르면 조각 정보 툴팁이 나옵니다.
    void PressButton_PieceInfo( GameObject _objBtn )
    {
        // The tooltip is placed from the piece's local position plus the texture scale, and the
        // button object lets the tooltip start its animation from it.
        tagPuzzlePieceToolTipUIInfo PieceUIInfo;
        PieceUIInfo = new tagPuzzlePieceToolTipUIInfo();

        // 툴팁 UI 정보 만들기.
        PieceUIInfo.ListStageIndex = mList_StateIndex;
        PieceUIInfo.PuzzleIndex = mn_PuzzleIndex;
        PieceUIInfo.TexSize = mTex_Piece.transform.localScale;

        Transform trsPiece = this.gameObject.transform;
        PieceUIInfo.PiecePos = trsPiece.localPosition;
        PieceUIInfo.PuzzleButtonObj = _objBtn;

        // 툴팁UI
        ZpEventListener.Broadcast("SelectPiece", PieceUIInfo);
    }

}

/*
 * Small popup that lists where a puzzle piece can be obtained, placed at the pressed piece.
 * SetToolTip receives the info built by the piece view, moves the popup, builds the text from the
 * stage index list, and sets the start position from the pressed button if the popup is hidden.
 * Closing recomputes the start position from the same button before the base close runs.
 */
using UnityEngine;
using System.Collections.Generic;

// III. 퍼즐 조각 툴팁
public class ZpPuzzle_PieceToolTip : ZpPopupDialogBase
{
    public UILabel mLabel_ToolTip;

	tagPuzzlePieceToolTipUIInfo m_ToolTipUIInfo;

	public tagPuzzlePieceToolTipUIInfo ToolTipUIInfo
	{
		get
		{
			return m_ToolTipUIInfo;
		}
	}

	void Awake()
	{
		// Short open and close times of 0.1 seconds each; these are set before Initialize runs.
		m_fDuration = 0.1f;
		m_fCloseDuration = 0.1f;
		
		Initialize( true );
		
		m_LabelTitle.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("GetRoute_Title");
	}
    
	// 툴팁 셋팅
    public void SetToolTip( tagPuzzlePieceToolTipUIInfo _toolTipUIInfo )
    {
		m_ToolTipUIInfo = _toolTipUIInfo;
        m_objSelected = _toolTipUIInfo.PuzzleButtonObj;
        SetToolTipPos( _toolTipUIInfo.PiecePos, _toolTipUIInfo.TexSize );
        SetPieceInfo( _toolTipUIInfo.ListStageIndex );

        if( IsHideState() )
            SetPopupStartPosition( m_objSelected );
    }

    // 툴팁을 조각이 있는 위치로 이동
    void SetToolTipPos( Vector3 _vPiecePos, Vector2 _vSize )
    {
		// Offsets the popup to the piece's corner by half its size: a piece at (100, 50, 0) with
		// size (40, 60) gives (120, 80, 0).
		Vector2 vHalfSize = new Vector2( _vSize.x / 2.0f, _vSize.y / 2.0f );
		Vector3 newPos = new Vector3( _vPiecePos.x + vHalfSize.x, _vPiecePos.y + vHalfSize.y, _vPiecePos.z );

        m_objMove.transform.localPosition = newPos;
        // Start, show and hide positions are all set to the same point.
        m_vStartPos = newPos;
		m_ShowPos = newPos;
		m_HidePos = newPos;
    }

	// 조각 정보 입력
    void SetPieceInfo( List<int> _ListStateIndex )
    {
        string strToolTip = string.Empty;

        string strEpisode = ZpGlobals.s_ScriptCSVGlobalText.GetString( "Career_Epsiod_Title" );
        string strStage = string.Empty;

        string strDrop = string.Empty;

        bool IsHitHidden = false;
        bool IsHitBoss = false;
        // Each stage index is split into an episode and a stage to build one entry; hidden and
        // boss text is added at most once each, via the IsHit flags.
        foreach ( int iData in _ListStateIndex )
		{
            int nCurEpisod = ZpCareerManager.GetEpisodWithIndex(iData);
            int nCurStage = ZpCareerManager.GetStageWithIndex(iData);

            int nStageNumber = ZpCareerManager.GetStageNumberForUI(nCurEpisod, nCurStage);

            if (ZpCareerManager.IsHiddenStage(nCurStage) && IsHitHidden == false)
            {
                strStage += ZpGlobals.s_ScriptCSVGlobalText.GetString("CareerStageText_Hidden");
                strStage += " " + ZpGlobals.s_ScriptCSVGlobalText.GetString("ItemGetPosition_2");
                IsHitHidden = true;
            }
            else if (ZpCareerManager.IsBossStage(nCurStage) && IsHitBoss == false)
            {
                strStage += ZpGlobals.s_ScriptCSVGlobalText.GetString("CareerStageText_Boss");
                strStage += " " + ZpGlobals.s_ScriptCSVGlobalText.GetString("ItemGetPosition_2");
                IsHitBoss = true;
            }
            else if (!ZpCareerManager.IsBossStage(nCurStage) || !ZpCareerManager.IsHiddenStage(nCurStage))
            {
                strDrop = string.Format(ZpGlobals.s_ScriptCSVGlobalText.GetString("Career_Puzzle_Drop_Info"), nCurEpisod, nStageNumber);
                strStage += strDrop;
            }

			strStage += ", ";
		}

		// Removes the trailing ", " added after every entry, so "A, B, " becomes "A, B"; with an
		// empty list the index is -2 and nothing is cut.
		int nCutIndex = strStage.Length - 2;
		if( nCutIndex >= 0 )
			strStage = strStage.Substring( 0, nCutIndex );

        strToolTip = strEpisode + " " + strStage;
        ZpUIHelper.AutoUILabelResize(mLabel_ToolTip, strToolTip, true);
    }

	// 닫기 버튼 눌림 이벤트
	public override bool PressButton_Close()
	{
		// Restores the start position from the pressed button, since SetToolTipPos overwrote it
		// with the popup's own position.
		m_vStartPos = GetStartPositionFromSelectedObj( m_objSelected );
		return base.PressButton_Close();
	}
}

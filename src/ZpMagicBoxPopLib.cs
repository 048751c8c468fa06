/*
 * Two info popups for the magic box screen plus the row component one of them uses.
 * ZpMagicBox_PointInfo builds its rows on the first ShowPopup, one per magic point table entry: it
 * reuses the template row for the first entry and clones it for the rest under the grid. It resets
 * the scroll on every show, and closing hides it and stops drag momentum. ZpMagicBox_ProductList
 * fills its name and icon slots once in Awake from the goods list table and the item database.
 * Each popup keeps a flag so its contents are built only once.
 */
using UnityEngine;

using System.Collections.Generic;

//============================================================================
/// <summary>
/// ZpMagicBoxPopLib 매직박스에서 사용되어지는 팝업창
/// </summary>
//============================================================================
/// <summary>
/// 마력 포인트에 대한 정보
/// </summary>
public class ZpMagicBox_PointInfo : ZpPopupDialogBase
{
	#region INSPECTOR_VARIABLE

	public UIDraggablePanel	m_dragPanel;
	public UIGrid			m_grid;
	public ZpMagicBox_PointInfo_Contents	m_magicPointInfoContents;

	#endregion INSPECTOR_VARIABLE

	private bool	m_bInit = false;
	
	private void Awake()
	{
		base.Initialize( true );
	}

	private void InitializeMagicPointInfo()
	{
		// Rows are built only once; later shows reuse them.
		if( m_bInit )
		{
			return;
		}

		m_LabelTitle.text = ZpGlobalText.Instance.GetString("MagicBox_InfoTitle");

		List<tagMagicPointInfo> magicPointInfoList = ZpGlobals.s_ScriptCSVDataPool.IfMagicPointInfo.GetMagicPointInfoList();
		
		// A missing or empty list returns without setting m_bInit, so the next ShowPopup tries
		// again.
		if( magicPointInfoList == null || magicPointInfoList.Count < 1 )
		{
			return;
		}

		for( int i=0; i<magicPointInfoList.Count; ++i )
		{
			ZpMagicBox_PointInfo_Contents magicPointContents;
			
			// The first entry reuses the scene template, so the row count equals the entry count:
			// three entries give the template plus two clones.
			if( i == 0 )
			{
				magicPointContents = m_magicPointInfoContents;
			}
			else
			{
				magicPointContents = ((GameObject)Object.Instantiate( m_magicPointInfoContents.gameObject )).GetComponent<ZpMagicBox_PointInfo_Contents>();
			}
			
			if( magicPointContents != null )
			{
				// Reparenting and then resetting the local transform puts each clone under the
				// grid at a neutral pose, ready for Reposition.
				magicPointContents.transform.parent = m_grid.transform;
				magicPointContents.transform.localPosition = Vector3.zero;
				magicPointContents.transform.localEulerAngles = Vector3.zero;
				magicPointContents.transform.localScale = Vector3.one;

				tagMagicPointInfo magicPointInfo = magicPointInfoList[i];

				magicPointContents.m_spriteIcon.spriteName = magicPointInfo.strImgName;

				ZpUIHelper.AutoUILabelResize( magicPointContents.m_labelMagicPoint, magicPointInfo.nMagicPoint.ToString(), true );
				ZpUIHelper.AutoUILabelResize( magicPointContents.m_labelDesc, magicPointInfo.strDesc, true );
			}
		}
		
		this.m_grid.Reposition();

		m_dragPanel.GetComponent<UIPanel>().onChange = null; // 재조정에 대한 델리게이트. 이미 실행됐으므로 onChange 는 날려버림.

		m_bInit = true;
	}

	protected override void Close()
	{
		NGUITools.SetActive( this.gameObject, false );

		EnableButton();

		if( m_dragPanel != null )
		{
			// Stops any remaining drag momentum so the list does not keep scrolling when it opens
			// again.
			m_dragPanel.currentMomentum = Vector3.zero;
		}
	}

	public override void ShowPopup( Vector3 _vStartPos )
	{
		base.ShowPopup( _vStartPos );

		InitializeMagicPointInfo();

		if( m_dragPanel != null )
		{
			m_dragPanel.ResetPositionAndDragAmount();
		}
	}
}

/// <summary>
/// 마력 포인트에 대한 정보 내용
/// </summary>
public class ZpMagicBox_PointInfo_Contents : MonoBehaviour
{
	#region INSPECTOR_VARIABLE

	public UISprite	m_spriteIcon;				// 마력 포인트 아이콘
	public UILabel	m_labelMagicPoint;			// 마력 포인트
	public UILabel	m_labelDesc;				// 설명

	#endregion INSPECTOR_VARIABLE
}

/// <summary>
/// 뽑기 결과 정보
/// </summary>
public class ZpMagicBox_ProductList : ZpPopupDialogBase
{
	#region INSPECTOR_VARIABLE

	public UILabel[]	SlotLabel;
	public UITexture[]	SlotTexture;

	#endregion INSPECTOR_VARIABLE

	private bool		m_bLoaded = false;

	private void Awake()
	{
		base.Initialize( true );

		m_LabelTitle.text = ZpGlobalText.Instance.GetString("MagicBox_ProductList");

		Initialize();
	}

	protected override void Close()
	{
		NGUITools.SetActive( this.gameObject, false );

		EnableButton();
	}

	private void Initialize()
	{
		if( m_bLoaded )
		{
			return;
		}

		int	   id    = 0;
        string name  = string.Empty;
        string path  = string.Empty;
        string file  = string.Empty;

		// Runs over Info_Row - 1 entries: an Info_Row of 9 gives indices 0 to 7. It stops early
		// once the texture slots run out.
		for( int i=0; i<ZpGlobals.s_ScriptCSVDataPool.IfMagicBoxGoodsListInfo.Info_Row-1; ++i )
		{
			if( SlotTexture.Length <= i )
			{
				break;
			}

			id   = 0;
            name = string.Empty;
            path = string.Empty;
            file = string.Empty;
			
			// A missing index returns before m_bLoaded is set, leaving the later slots empty.
			// Awake is the only caller.
			if( !ZpGlobals.s_ScriptCSVDataPool.IfMagicBoxGoodsListInfo.TryGetValue( i, out id ) )
			{
				return;
			}
			Debug.LogError("ItemID : " + id);

            name = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(id, KEY_ITEMDB.s_Name.ToString());
			SlotLabel[i].text = name;

            // The icon path is the item's resource folder followed by its icon file name from the
            // item database.
            path = ZpItemUtil.GetItemResourcePath( id );
            file = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(id, KEY_ITEMDB.s_Icon.ToString());
            path += file;
            SlotTexture[i].mainTexture = ZpGlobals.AssetM.LoadIconTexture( path );
		}

		m_bLoaded = true;
	}
}

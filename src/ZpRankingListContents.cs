/*
 * Fills one ranking-list row from a KMRankList entry given to Initialize: rank or medal, nickname,
 * level, points, VIP icon and profile photo. The row is highlighted when the entry's rank equals
 * the second parameter. The entry is kept in m_rankInfo so its rank can be read back and its UID
 * rewritten. Pressing the row registers for "UpdateProfileInfo" and requests that user's profile;
 * the handler redraws only the fields that changed, then unregisters itself.
 */
using UnityEngine;

using AldaRo;

public class ZpRankingListContents : ZpGeneralContents
{
	public UILabel		m_LabelRank;
	public UILabel		m_LabelID;
	public UILabel		m_LabelLevel;
	public UILabel		m_LabelPointValue;
	public UILabel		m_LabelPointValueTitle;

	public UITexture	m_TextureProfile;

	public UISprite		spr_VIP_icon;

	public UISprite		m_SpriteRankBG;
	public UISprite		m_SpriteClass;
	public UISprite		m_SpriteBG;
	public UISprite		m_SpriteMyRank;

	public UISprite		m_SpriteRankBoundary;

	/// <summary>
	/// Null until Initialize succeeds; the accessors and the profile handler read and update this
	/// entry in place.
	/// </summary>
	AldaRo.KMRankList		m_rankInfo;

	// <コンストラクタ>
	public ZpRankingListContents( ) : base( )
	{
	}

	/// <summary>
	/// Write-only despite its name; before Initialize stores an entry, the assigned value is
	/// dropped.
	/// </summary>
	public long GetSetUID
	{
		set
		{
			if(m_rankInfo != null)
				m_rankInfo.userUID = value;
		}
	}
	
	public int GetRank
	{
		get{ return ((m_rankInfo != null) == true) ? (m_rankInfo.Ranking) : (0); }
	}

	// <Awake>
	// <説明>
	// ・インスタンス化すると強制的に起動される
	void Awake()
	{
		ZpUIHelper.AutoUILabelResize(m_LabelPointValueTitle, ZpGlobals.s_ScriptCSVGlobalText.GetString("Ranking_PointTap"));
	}

	public override void Initialize( ZpParameter parms  )
	{
		// Slot 0 must hold a KMRankList, or the row is left untouched; slot 1 holds the rank to
		// highlight.
		if( parms == null || parms.Length( ) < 1 )
			return;

		KMRankList rankInfo = parms[0] as KMRankList;

		if(rankInfo == null)
			return;

		m_rankInfo = rankInfo;

		m_SpriteBG.spriteName = "listboxbg02";

		int nJustUser = (int)parms[1];

		// Rank 0 means no score: a dash and the no-score text replace the numbers.
		if( rankInfo.Ranking == 0 )
		{
			m_LabelRank.text = " - ";
			ZpUIHelper.AutoUILabelResize(m_LabelPointValue, ZpGlobals.s_ScriptCSVGlobalText.GetString("RankPoint_NoScore"));
			
		}
		else
		{
			ZpUIHelper.AutoUILabelResize( m_LabelRank, rankInfo.Ranking.ToString() );
			ZpUIHelper.AutoUILabelResize( m_LabelPointValue, rankInfo.Point.ToString() );
		}

		// Highlighting is by rank, not by user: with slot 1 = 7, only the row ranked 7 gets the
		// my-rank sprite and highlight colors.
		NGUITools.SetActive( m_SpriteMyRank.gameObject, ( nJustUser == rankInfo.Ranking ) ? true : false );

		VIP_GRADE eVIP		= (VIP_GRADE)rankInfo.VIPGrade;
		int iLevel			= rankInfo.UserLevel;
		SetNickName( rankInfo.NickName );
		// Colors are reset before the conditional highlight so a second Initialize on the same row
		// does not keep an earlier highlight.
		Color colorLabel = new Color(255, 255, 255);
		m_LabelID.color = colorLabel;
		m_LabelPointValue.color = colorLabel;
		if( nJustUser == rankInfo.Ranking )
		{
			m_LabelID.color = new Color(225, 185, 0);
			m_LabelPointValue.color = new Color(225, 185, 0);
		}

		SetProfileImg( rankInfo.ProfileImgURL, rankInfo.ProfileImgIndex );
		SetVIP( eVIP );
		SetLevel( iLevel );
		
		// Ranks 1 to 3 swap the number for a medal sprite and hide the boundary. Every other rank,
		// 0 included, shows the number and shows the boundary only on the highlighted row.
		switch( m_rankInfo.Ranking )
		{
		case 1:		//1등
			m_SpriteRankBG.spriteName = "Ranking_Icon_1st";
			NGUITools.SetActive( m_LabelRank.gameObject , false );
			NGUITools.SetActive( m_SpriteRankBoundary.gameObject, false );
			break;
		case 2:		//2등
			m_SpriteRankBG.spriteName = "Ranking_Icon_2nd";
			NGUITools.SetActive( m_LabelRank.gameObject, false );
			NGUITools.SetActive( m_SpriteRankBoundary.gameObject, false );
			break;
		case 3:		//3등
			m_SpriteRankBG.spriteName = "Ranking_Icon_3rd";
			NGUITools.SetActive( m_LabelRank.gameObject, false );
			NGUITools.SetActive( m_SpriteRankBoundary.gameObject, false );
			break;

		default:
			m_SpriteRankBG.spriteName = "Ranking_Bg_List_A";
			NGUITools.SetActive( m_LabelRank.gameObject, true );
			NGUITools.SetActive( m_SpriteRankBoundary.gameObject, (nJustUser == rankInfo.Ranking) ? true : false );
			break;
		}
	}

	void SetNickName( string nickName )
	{
		ZpUIHelper.AutoUILabelResize( m_LabelID, nickName, false );
	}

	void SetLevel( int level )
	{
		ZpItemUtil.SetLabelForLevelInfo(ref m_LabelLevel, level);

		if( !ZpGlobals.GlobalGUIIsNull( ) )
		m_SpriteClass.spriteName = "icon_userlevel_" + ZpGlobals.GlobalGUI.GetSpriteNameLevelT( level );
	}

	void SetProfileImg( string profileURL, int profileIndex )
	{
		if( !ZpGlobals.GlobalGUIIsNull( ) )
			ZpGlobals.GlobalGUI.SetProfilePhoto( profileURL, profileIndex, ref m_TextureProfile );
	}

	void SetVIP( VIP_GRADE _eVIP )
	{
		if( spr_VIP_icon != null )
		{
			// Takes the row's layer so it renders with the row; a grade whose sprite gives no
			// texture hides the icon.
			spr_VIP_icon.gameObject.layer = gameObject.layer;
			spr_VIP_icon.spriteName = ZpItemUtil.GetVIPIconName( _eVIP );
			if ( spr_VIP_icon.mainTexture == null )
			{
				spr_VIP_icon.gameObject.SetActive( false );
			}
			else
			{
				spr_VIP_icon.gameObject.SetActive( true );
				spr_VIP_icon.MakePixelPerfect();
			}
		}
	}

	void	UpdateProfileInfo	( long _uID, string _strName, int _nLevel, VIP_GRADE _eVIP, int _nImgIndex, string _strImgURL )
	{
		// Level and VIP grade are compared after a byte cast because the entry stores them as
		// bytes.
		if( m_rankInfo.userUID == _uID )
		{
			if(m_rankInfo.UserLevel != (byte)_nLevel)
			{
				m_rankInfo.UserLevel = (byte)_nLevel;
				SetLevel( _nLevel );
			}

			if(m_rankInfo.NickName != _strName)
			{
				m_rankInfo.NickName = _strName;
				SetNickName( _strName );
			}

			if( (m_rankInfo.ProfileImgIndex != _nImgIndex) || (m_rankInfo.ProfileImgURL != _strImgURL) )
			{
				m_rankInfo.ProfileImgIndex = _nImgIndex;
				m_rankInfo.ProfileImgURL = _strImgURL;

				SetProfileImg( m_rankInfo.ProfileImgURL, m_rankInfo.ProfileImgIndex );
			}

			if( m_rankInfo.VIPGrade != (byte)_eVIP )
			{
				m_rankInfo.VIPGrade = (byte)_eVIP;
				SetVIP( _eVIP );
			}
		}

		// Removed whether or not the UID matched, so one press is answered at most once here.
		ZpEventListener.RemoveListener( "UpdateProfileInfo", this );
	}

	void PressButton_UserInfo()
	{	
		if( ZpGlobals.UsingNetwork )
		{
			// UID 0 sends nothing; the listener is added before sending so it is in place when the
			// response is broadcast.
			if(m_rankInfo.userUID != 0)
			{
				ZpEventListener.AddListener("UpdateProfileInfo", this);
				ZpGlobals.Network.SendTCP_GetUserProfileInfo(m_rankInfo.userUID);
			}
		}
	}
}

/*
 * A mail tab that shows the posts from ZpPostDataManager.GetRestPostList and keeps them in step
 * with server replies. Initialize shows the tab and loads the list, and Release empties it and
 * hides the tab. AcceptPostAll sends one accept-all request for the tab's postType. The reply and
 * delete handlers remove posts by uid only while the tab's GameObject is active in the hierarchy,
 * so replies that reach a hidden tab leave its list alone.
 */
using UnityEngine;

public class ZpPostTab_Rest : ZpPostTab_Basis
{
	public override void Initialize()
	{
		// Total Post List
		ZpLog.Normal( ZpLog.E_Category.sjYoon, "Rest Init" );

		base.gameObject.SetActive( true );

		// Èú´ö Çü½Ä: No.026 ¿ìÆí¹ÞÀº´ñ º°Ç¥±¸ºÐ( 2014. 9.30) 
		SetPostList( ZpPostDataManager.GetRestPostList() );
		SetPostCount( m_contentsList.Count );
	}

	public override void Release()
	{
		m_contentsList.Clear();

		// Èú´ö Çü½Ä: No.031 °³º° ¸®½ºÆ® ¹Ì¼öÀÌÀü ( 2014.10.27)
		m_DragPanelEx.RemoveAll();

		base.gameObject.SetActive( false );
	}

	// (Ä«Å×°í¸®) ¸ðµÎ ¹Þ±â ¹öÆ°
	public override void AcceptPostAll()
	{
		// Nothing is sent for an empty list. ITEM sends no request at all, and any postType other
		// than GOLD, STAR or ITEM uses the generic accept-all request.
		if( m_contentsList.Count > 0 )
		{
			switch( postType )
			{
				case POSTTYPE.GOLD:				ZpGlobals.Network.SendTCP_Post_AcceptAllPostType( C2SPacketEnum.CMD_PacketCSRqAcceptAllGameMoney ); 	break;
				case POSTTYPE.STAR:				ZpGlobals.Network.SendTCP_Post_AcceptAllPostType( C2SPacketEnum.CMD_PacketCSRqAcceptAllCash ); 			break;
				case POSTTYPE.ITEM:												break;// ÀÚµ¿È¹µæ: ¸ðµÎ ¹ÞÁö ¾Ê½À´Ï´Ù.
				default:						ZpGlobals.Network.SendTCP_Post_AcceptAllPostRest();						break;
			}
		}
	}

	private void NET_POST_ACCEPT_ALL_POST( ZpParameter parms )
	{
		if( this.gameObject.activeInHierarchy == true )
		{
			// parms[0] holds the accepted goods and parms[1] the accepted items. Each is removed
			// by postUid, and the grid is refreshed once after both loops rather than once per
			// post.
			AldaRo.KMUserPostGoods[] kUserPostGoods = (AldaRo.KMUserPostGoods[])parms[0];
			foreach( AldaRo.KMUserPostGoods userGoods in kUserPostGoods )
			{
				// Æ÷½ºÆ® »èÁ¦
				RemovePost(userGoods.postUid, false);
			}
			
			AldaRo.KMUserPostItem[] kUserPostItem = (AldaRo.KMUserPostItem[])parms[1];
			foreach( AldaRo.KMUserPostItem userItem in kUserPostItem )
			{
				// Æ÷½ºÆ® »èÁ¦
				RemovePost(userItem.postUid, false);
			}

			// »ó´Ü ¸®½ºÆ® °»½Å
			RefreshGridPanel();
		}
	}

	private void NET_POST_DELETE( long postUid )
	{
		if( this.gameObject.activeInHierarchy == true )
		{
			RemovePost(postUid, true);
		}
	}


	/////////////////////////////////////////////////////////////////////////////

	public void Accept_All_Post( long[] parms )
	{
		if( this.gameObject.activeInHierarchy == true )
		{
			int Total = 0;
			for(int i = 0; i < parms.Length; i++)
			{
				// Uids that are not in the list are skipped and add nothing to Total. Example:
				// posts of quantity 100 and 50 plus one unknown uid give a Total of 150, shown as
				// one summary message for GOLD or STAR; other types show no message.
				AldaRo.KMPost post = FindPost(parms[i]);
				if(post == null) continue;

				Total += post.quantity;

				RemovePost(parms[i], false);
			}

			if(Total > 0)
			{
				switch( postType )
				{
					case POSTTYPE.GOLD:		ZpGlobals.PlayerM.ViewPostGetMessageAll(2, Total);	break;
					case POSTTYPE.STAR:		ZpGlobals.PlayerM.ViewPostGetMessageAll(3, Total);	break;
				}
			}

			// »ó´Ü ¸®½ºÆ® °»½Å
			RefreshGridPanel();
		}
	}

	public void Delete_Post( long postUid )
	{
		if( this.gameObject.activeInHierarchy == true )
		{
			RemovePost(postUid, true);
		}
	}


	/////////////////////////////////////////////////////////////////////////////

	private void Awake()
	{
		// Sets the tab label from postType; any other type keeps its existing label.
		switch( postType )
		{
		case POSTTYPE.GOLD:
			// ÀüÃ¼
			ZpUIHelper.AutoUILabelResize(m_checkBtnTab.nameLabel, ZpGlobalText.Instance.GetString("DailyRewardGold"), true);
			break;
		case POSTTYPE.ITEM:
			// ¾ÆÀÌÅÛ
			ZpUIHelper.AutoUILabelResize(m_checkBtnTab.nameLabel, ZpGlobalText.Instance.GetString("WaitingRoom_ITEM_Title"), true);
			break;
		case POSTTYPE.STAR:
			// ÀÌº¥Æ®
			ZpUIHelper.AutoUILabelResize(m_checkBtnTab.nameLabel, ZpGlobalText.Instance.GetString("Cash_TaskTitle"), true);
			break;
		}
	}

	private void OnDestroy()
	{
		// Removes this object's event registration when it is destroyed.
		ZpEventListener.RemoveListener( this );
	}


}

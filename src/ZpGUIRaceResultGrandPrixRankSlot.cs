/*
 * Drives one row of the grand prix ranking on the race result screen: avatar, nickname, time,
 * points and rank change. Start sets every widget under m_objTweenAlphaRoot to alpha 0. The
 * Set*Picture methods load the avatar while keeping it transparent, and ShowAnimation later fades
 * the row in. RankAnimation then shows the new rank number and an up, down or same marker from
 * m_Rank and m_NewRank, which callers must set beforehand.
 */
using UnityEngine;

public class ZpGUIRaceResultGrandPrixRankSlot : MonoBehaviour 
{
	private const string	m_RankSpriteName = "Txt_number";
	
	public GameObject m_objTweenAlphaRoot;
	
	public UITexture 		m_Thumbnails;
	public UILabel			m_Nicknames;
	public UILabel			m_Times;
	public UILabel			m_Points;
	public UISprite 		m_RankUps;
	public UISprite 		m_RankDowns;
	public UISprite 		m_RankSames;
	public UISprite			mSprite_RankNum;
	
	public bool				mb_PlayerUser;
	public int				m_Rank;
	public int				m_nPoint;
	public float			m_fRecord;
	public int				m_NewRank;
	
	void Awake()
	{
		// The thumbnail object stays inactive until ShowAnimation turns it on.
		NGUITools.SetActiveSelf(m_Thumbnails.gameObject, false);
	}
	
	void Start()
	{
		//==========================================================================
		// 에니매이션에서 사용 할수 없는 언노운 글씨들을 미리 설정한다.
		//==========================================================================
		UILabel[] labels = m_objTweenAlphaRoot.GetComponentsInChildren<UILabel>(true);
		for (int i=0; i<labels.Length; ++i)
		{
			labels[i].alpha = 0f;
		}
		
		UISprite[] sprites = m_objTweenAlphaRoot.GetComponentsInChildren<UISprite>(true);
		for (int i=0; i<sprites.Length; ++i)
		{
			sprites[i].alpha = 0f;
		}
		
		UITexture[] textures = m_objTweenAlphaRoot.GetComponentsInChildren<UITexture>(true);
		for (int i=0; i<textures.Length; ++i)
		{
			textures[i].alpha = 0f;
		}
		
		// The rank markers are zeroed separately, which also covers them if they sit outside
		// m_objTweenAlphaRoot.
		m_RankUps.alpha = 0f;
		m_RankDowns.alpha = 0f;
		m_RankSames.alpha = 0f;
		mSprite_RankNum.alpha = 0f;
	}
	
	public void SetPlayerPicture(int thumbnailIndex, string InImageURL)
	{
		// Index 4 is downloaded from InImageURL. Values of 5 and above are treated as a league
		// tier whose icon comes from the league table. Lower values build a stock photo path, e.g.
		// 2 gives icon_photo_02 under the profile folder.
		if( thumbnailIndex == 4 )
		{
			ZpSingleton<ZpDownloadTextureManager>.instance.StartDownload(InImageURL, m_Thumbnails, null);
		}
		else if( thumbnailIndex >= 5 )
		{
			string PathProfile = ZpItemUtil.GetTexturePath(TexturePath.PROFILE);		
			ZpCSVLeague.tagLeagueSystem SystemInfo = ZpCSVDataPool.Instance.IfLeague.GetSystemClassTier(thumbnailIndex);
			m_Thumbnails.mainTexture = ZpGlobals.AssetM.LoadIconTexture(PathProfile+ZpCSVDataPool.Instance.IfLeague.GetSystemIconName(SystemInfo.Tclass, SystemInfo.Ttier));
		}
		else
		{
			string pathprofile = ZpItemUtil.GetTexturePath(TexturePath.PROFILE)+"icon_photo_0" + thumbnailIndex.ToString();
			
			Texture2D texprofile = ZpGlobals.AssetM.LoadIconTexture(pathprofile);
			// A missing texture keeps whatever was shown before.
			if (texprofile != null)
			{
				m_Thumbnails.mainTexture = texprofile;
			}
		}
		
		// Kept transparent so the picture only appears with the fade-in.
		m_Thumbnails.alpha = 0f;
	}
	
	public void SetAIPicture(int index)
	{
		ZpRoomPlayer kRoomPlayer = ZpGlobals.PlayerM.GetRoomPlayerFromSlot(index);
		
		string pathProfile = string.Empty;
		
		// Avatars of class DISNEY use the icon of the character's top item; all others use the
		// numbered profile image.
		if (kRoomPlayer.m_AvatarClass != BMAvatarClass.DISNEY)
		{
			pathProfile = ZpLobby_Profile.IMG_ROOT_PATH + kRoomPlayer.m_ProfileImgIndex.ToString();
		}
		else
		{
			pathProfile = ZpItemUtil.GetTexturePath(TexturePath.PROFILE) + (string)ZpItemDB.Instance.GetItemDB(kRoomPlayer.m_CharacterTopID, KEY_ITEMDB.s_Icon);
		}
		
		Texture2D texThumbnail = ZpGlobals.AssetM.LoadIconTexture(pathProfile);
		if (texThumbnail)
		{
			m_Thumbnails.mainTexture = texThumbnail;
		}
		
		m_Thumbnails.alpha = 0f;
	}
	
	public void SetUIWidgetDepth(int _nDepth)
	{
		// Sprites get the given depth, textures one more and labels two more. For example, 10
		// gives 10, 11 and 12, so labels draw over textures and textures over sprites.
		int nDepth = _nDepth;
		
		UISprite[] sprites = GetComponentsInChildren<UISprite>(true);
		for (int i=0; i<sprites.Length; ++i)
		{
			sprites[i].depth = nDepth;
		}
		
		nDepth++;
		
		UITexture[] textures = GetComponentsInChildren<UITexture>(true);
		for (int i=0; i<textures.Length; ++i)
		{
			textures[i].depth = nDepth;
		}
		
		nDepth++;
		
		UILabel[] labels = GetComponentsInChildren<UILabel>(true);
		for (int i=0; i<labels.Length; ++i)
		{
			labels[i].depth = nDepth;
		}
	}
	
	public void ShowAnimation()
	{
		NGUITools.SetActiveSelf(m_Thumbnails.gameObject, true);
		
		// Without the true flag only active children are found, so widgets inactive at this point
		// get no fade.
		UILabel[] labels = m_objTweenAlphaRoot.GetComponentsInChildren<UILabel>();
		for (int i=0; i<labels.Length; ++i)
		{
			TweenAlpha fade = TweenAlpha.Begin(labels[i].gameObject, 0.5f, 1f);
			fade.from = 0f;
			fade.method = UITweener.Method.EaseInOut;
		}
		
		UISprite[] sprites = m_objTweenAlphaRoot.GetComponentsInChildren<UISprite>();
		for (int i=0; i<sprites.Length; ++i)
		{
			TweenAlpha fade = TweenAlpha.Begin(sprites[i].gameObject, 0.5f, 1f);
			fade.from = 0f;
			fade.method = UITweener.Method.EaseInOut;
		}
		
		UITexture[] textures = m_objTweenAlphaRoot.GetComponentsInChildren<UITexture>();
		for (int i=0; i<textures.Length; ++i)
		{
			TweenAlpha fade = TweenAlpha.Begin(textures[i].gameObject, 0.5f, 1f);
			fade.from = 0f;
			fade.method = UITweener.Method.EaseInOut;
		}
		
		// The rank markers are reset here; RankAnimation is what reveals them.
		m_RankUps.alpha = 0f;
		m_RankDowns.alpha = 0f;
		m_RankSames.alpha = 0f;
		mSprite_RankNum.alpha = 0f;
	}
	
	public void RankAnimation()
	{
		mSprite_RankNum.spriteName = m_RankSpriteName + m_NewRank.ToString();
		mSprite_RankNum.MakePixelPerfect();
		
		// No from value is set, so the number fades up from its current alpha.
		TweenAlpha RankNumAlpha = TweenAlpha.Begin(mSprite_RankNum.gameObject, 0.5f, 1f);
		RankNumAlpha.method = UITweener.Method.EaseInOut;
		
		// Equal ranks show the same marker. A lower new rank, e.g. 5 to 2, shows the up marker,
		// and a higher one shows the down marker.
		if (m_Rank == m_NewRank)
		{
			TweenAlpha RankAlpha = TweenAlpha.Begin(m_RankSames.gameObject, 0.5f, 1f);
			RankAlpha.from = 0f;
			RankAlpha.method = UITweener.Method.EaseInOut;
		}
		else if (m_Rank > m_NewRank)
		{
			TweenAlpha RankAlpha = TweenAlpha.Begin(m_RankUps.gameObject, 0.5f, 1f);
			RankAlpha.from = 0f;
			RankAlpha.method = UITweener.Method.EaseInOut;
		}
		else
		{
			TweenAlpha RankAlpha = TweenAlpha.Begin(m_RankDowns.gameObject, 0.5f, 1f);
			RankAlpha.from = 0f;
			RankAlpha.method = UITweener.Method.EaseInOut;
		}
	}
}

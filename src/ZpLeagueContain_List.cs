/*
 * Fills one row of a league ranking list from a KMListLeagueInfo and an optional rank. Initialize
 * stores the profile and then updates only the widgets that are assigned: rank icon or rank
 * number, name, rating, level, photo and car icon. Last, it marks the row if it belongs to the
 * current user. OnTargetProfile broadcasts the stored user's UID.
 */
using UnityEngine;

public class ZpLeagueContain_List : ZpGeneralContents
{
    /// <summary>
    /// Value n equals rank n because NONE occupies 0, so CheckRanker can cast a rank straight to
    /// its sprite name.
    /// </summary>
    private enum eRankingIconName
    {
        NONE,
        Ranking_Icon_1st,
        Ranking_Icon_2nd,
        Ranking_Icon_3rd,
        END
    };

    public UILabel m_LabelRank;

    public UILabel m_LabelLevel;

    public UILabel m_LabelName;
    
    public UILabel m_LabelPoint;

    public UITexture m_TexturePhoto;
    public UITexture m_TextureCar;

    public UISprite m_SpriteRanker;
    //ÇÇ³ÌÅ²¶§ ½ºÇÁ¸®Æ®º¯°æÇÔ¼ö ¸¸µé¾úÀ½
    public GameObject m_spriteMine;
    /// <summary>
    /// Kept so OnTargetProfile can report this row's UID later.
    /// </summary>
    private AldaRo.KMListLeagueInfo m_profileInfo;

    private ZpPlayerManager.SocialUserInfo IfUserInfo
    {
        get { return ZpGlobals.PlayerM.SocialUser.m_UserInfo; }
    }

    private void NGUI_ObjActive(GameObject obj, bool Is)
    {
        NGUITools.SetActiveSelf(obj, Is);
    }

    private void NGUI_LabelResize(UILabel Label, string msg)
    {
        ZpUIHelper.AutoUILabelResize(Label, msg, true);
    }

    public override void Initialize(ZpParameter _NetParms)
    {
        if (_NetParms == null || _NetParms.Length() < 1)
        {
            return;
        }
        AldaRo.KMListLeagueInfo profileInfo = (AldaRo.KMListLeagueInfo)_NetParms[0];
        if (profileInfo == null)
        {
            return;
        }
        m_profileInfo = profileInfo;




        //Åëºñ »çÁø°ú °°Àº UI¿¡ Çª½Ã¿¡¼­ ¹ÞÀº
        //ÇƼ»çÁø°ú Çàµ¿Æ®·¹ÀÌ³Ê ÆÄ¶ó¹ÌÅÍ ¹ÞÀ»¼ö ÀÖ°ÔÇÔ
        int RankingIndexValue = 0;
        // The rank is optional; without a second parameter it stays 0, which shows the plain rank
        // label.
        if (_NetParms.Parameter.Length >= 2)
        {
            RankingIndexValue = (int)_NetParms[1];
        }

        if (m_SpriteRanker != null)
        {
            SetRankSprite(CheckRanker(RankingIndexValue));
        }
        if (m_LabelName != null)
        {
            NGUI_LabelResize(m_LabelName, profileInfo.NickName);
        }
        if (m_LabelPoint != null)
        {
            // The n0 format adds group separators and no decimals, so 12345 becomes 12,345 in a
            // culture that uses commas.
            NGUI_LabelResize(m_LabelPoint, string.Format("{0:n0}", profileInfo.RatingPoint));
        }
        if (m_LabelRank != null)
        {
            NGUI_LabelResize(m_LabelRank, string.Format("{0}{1}", RankingIndexValue, string.Empty));
        }
        if (m_LabelLevel != null)
        {
            NGUI_LabelResize(m_LabelLevel, "Lv." + profileInfo.Level);
        }

        if (m_TexturePhoto != null)
        {
            ZpGlobals.GlobalGUI.SetProfilePhoto(profileInfo.ProfileImageURL, profileInfo.ProfileIndex, ref m_TexturePhoto);
        }


        if (m_TextureCar != null)
        {
            SetUserEquipStatInfo(profileInfo.EquipInfo);
        }
        SetMineRanking(profileInfo.UserUID);
    }

    private void SetMineRanking(long UID)
    {
        // A match shows the own-row marker and disables the row's BoxCollider so it stops
        // receiving NGUI touch input; the row must carry a BoxCollider.
        if (IfUserInfo.m_UserUID == UID)
        {
            NGUI_ObjActive(m_spriteMine, true);
            GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            NGUI_ObjActive(m_spriteMine, false);
        }
    }

    private void OnTargetProfile()
    {
        ZpEventListener.Broadcast("OnTargetInfo",m_profileInfo.UserUID);
    }

    void SetRankSprite( string ImageName )
    {
        bool OnlyRank = true;

        // An empty name means no medal, so the rank label shows instead of the sprite; otherwise
        // the sprite shows and the label hides.
        if( ImageName == string.Empty )
        {
            OnlyRank = true;
        }
        else
        {
            OnlyRank = false;
            m_SpriteRanker.spriteName = ImageName;
        }

        NGUI_ObjActive(m_SpriteRanker.gameObject, !OnlyRank);
        NGUI_ObjActive(m_LabelRank.gameObject, OnlyRank);
    }

    string CheckRanker( int RankCount )
    {
        string ImgName;

        // Ranks 1 to 3 become sprite names, so 2 gives Ranking_Icon_2nd; 0, negative ranks and 4
        // or above give an empty string.
        if (RankCount <= 3 && RankCount > 0)
        {
            ImgName = ((eRankingIconName)RankCount).ToString();
        }
        else
        {
            ImgName = string.Empty;
        }

        return ImgName;
    }

    /// <summary>
    /// À¯ÀúÀÇ Àå¹®Á¤º¸¸¦ Ãâ·Â
    /// </summary>
    /// <param name="_EquiInfo"></param>
    public void SetUserEquipStatInfo(AldaRo.KMSocialEquipInfo _EquiInfo = null)
    {
        int bodyItemID = _EquiInfo.CarBodyItemID;

        string path;
        // Car part IDs use the fixed vehicle icon folder and other items use their item resource
        // path; the item DB's icon name is appended either way.
        if (ZpItemUtil.IsCarParts(bodyItemID))
        {
            path = "Icon/Vehicle/";
        }
        else
        {
            path = ZpItemUtil.GetItemResourcePath(bodyItemID);
        }

        path += (string)ZpGlobals.s_ScriptItemDB.GetItemDB(bodyItemID, KEY_ITEMDB.s_Icon.ToString());
        if (m_TextureCar != null)
        {
            m_TextureCar.mainTexture = ZpGlobals.AssetM.LoadIconTexture(path);
            // If no texture loads, the car icon object is hidden rather than left showing an empty
            // texture.
            if (m_TextureCar.mainTexture == null)
            {
                NGUITools.SetActive(m_TextureCar.gameObject, false);
            }
        }
    }
}

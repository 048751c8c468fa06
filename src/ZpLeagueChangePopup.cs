/*
 * Shows the result of a league class or tier change. Initialize stores the LeagueChange and writes
 * the changed class and tier into the player manager for the item or speed mode. After that, for
 * profile indices of 5 or more, it derives a new profile index from GetMaxClass and GetMaxTier and
 * sends it with the encrypted profile URL. It then fills the title and message labels, the two
 * class icons and the promotion or demotion effect. Destroying the popup clears the global
 * multiple-screen flag.
 */
using UnityEngine;

public class ZpLeagueChangePopup : ZpLeagueHelper
{
    public UILabel m_LabelChangetitle = null;

    public UILabel m_LabelChangeText = null;

    public UITexture[] m_Sprite = null;

    public Animator[] m_Ani = null;

    public GameObject m_UpEffect = null;

    LeagueChange m_Info = null;

    void Awake()
    {
    }
    void OnDestroy()
    {
        // OnDestroy runs however the object is removed, so the flag is cleared even without
        // PressButtonClose.
        ZpGlobals.GlobalGUI.IsMultipleScreen = false;
    }
    // NGUI UI Á¦ÀÚ¸® °ó¶Ú ´Þ¸®´Â ÇÔ¼ö //////////////////////////////////
    private void NGUI_ObjActive(GameObject obj, bool Is)
    {
        NGUITools.SetActiveSelf(obj, Is);
    }

    private void NGUI_LabelResize(UILabel Label, string msg)
    {
        ZpUIHelper.AutoUILabelResize(Label, msg, true);
    }
    // NGUI UI Á¦ÀÚ¸® °ó¶Ú ´Þ¸®´Â ÇÔ¼ö //////////////////////////////////

    public void Initialize(LeagueChange Info)
    {
        m_Info = Info;

        // Only the item and speed modes update the player's stored class and tier; any other mode
        // is logged and the popup still draws.
        SolleNixMode Gmode = (SolleNixMode)m_Info.GameMode;
        switch (Gmode)
        {
            case SolleNixMode.LEAGUE_ITEM:
                 IfPlayerM.LItemClass = m_Info.OClass;
                 IfPlayerM.LItemTier = m_Info.OTier;
                break;
            case SolleNixMode.LEAGUE_SPEED:
                IfPlayerM.LSpeedClass = m_Info.OClass;
                IfPlayerM.LSpeedTier = m_Info.OTier;
                break;
            default:
                Debug.LogError("LeagueChange GameMode ERROR!!!");
                break;
        }
        // ÇÁ·ÎÇÊ »çÁø Á¤º¸¸¦ °»½ÅÇÑ´Ù.
        if (IfSocialEquipInfo.m_ProfileInfo.m_ProfileIndex >= 5)
        {
            int pl_profileIndex = Ifcsv.GetSystemProfileIndex(IfPlayerM.GetMaxClass(), IfPlayerM.GetMaxTier());
            IfSocialEquipInfo.m_ProfileInfo.m_ProfileIndex = pl_profileIndex;

            string plURL_Encoded = ZpGlobals.PlayerM.SocialUser.m_ProfileInfo.m_ProfileURL;
            // A missing URL is sent as an empty string. Otherwise it is encrypted with ACECryptor,
            // and an empty result also falls back to an empty string.
            if (string.IsNullOrEmpty(plURL_Encoded))
            {
                plURL_Encoded = string.Empty;
            }
            else
            {
                plURL_Encoded = NorlaNix.ACECryptor.Encrypt(plURL_Encoded, "0123456789abcdef");
                if (string.IsNullOrEmpty(plURL_Encoded))
                {
                    plURL_Encoded = string.Empty;
                }
            }

            ZpGlobals.Network.SendTCP_Profile_ChangeImg(IfSocialEquipInfo.m_ProfileInfo.m_ProfileIndex, plURL_Encoded);
            // Broadcast right after the profile change request is sent.
            ZpEventListener.Broadcast("LeagueChangePhoto");
        }
        SetLabel();
        SetSprite();
        SetEffect();
    }

    void SetLabel()
    {
        // ³»¿ë
        string ktextgloalgText;
        // A promotion uses the Preferment01 title and shows the extra Preferment02 message; a
        // demotion uses Preferment03 and hides that label.
        if (m_Info.IsUpDown)
        {
            ktextgloalgText = "League_Preferment01";
            NGUI_LabelResize(m_LabelChangeText, Ifcsv.GetTextIndexData("League_Preferment02"));
        }
        else
        {
            ktextgloalgText = "League_Preferment03";
        }
        NGUI_ObjActive(m_LabelChangeText.gameObject, m_Info.IsUpDown);

        string textGameMode;
        // Game mode 7 selects the item text; every other value selects the speed text.
        if (m_Info.GameMode == 7)
        {
            textGameMode = Ifcsv.GetTextIndexData("League_Main2_Item");
        }
        else
        {
            textGameMode = Ifcsv.GetTextIndexData("League_Main2_Speed");
        }

        string textTier;
        // Class 6 and above show no tier. Lower classes show the tier number followed by a fixed
        // suffix, so tier 3 gives 3 plus that suffix.
        if(m_Info.OClass >= 6)
        {
            textTier = string.Empty;
        }
        else
        {
            textTier = m_Info.OTier + "티어";
        }
        

        // The title template receives the mode text, class name and tier text as format arguments
        // 0, 1 and 2.
        NGUI_LabelResize(m_LabelChangetitle, string.Format(Ifcsv.GetTextIndexData(ktextgloalgText), textGameMode, Ifcsv.GetTextIndexData(((KMLeagueClass)(byte)m_Info.OClass).ToString()), textTier));
    }

    void SetSprite()
    {
        // m_Sprite[0] shows LClass/LTier, filled from the packet's current class, and m_Sprite[1]
        // shows OClass/OTier, filled from its change class.
        KMLeagueClass Oclass = (KMLeagueClass)m_Info.LClass;
        int Otier = m_Info.LTier;
        KMLeagueClass Cclass = (KMLeagueClass)m_Info.OClass;
        int Ctier = m_Info.OTier;
        SetSpriteClass(m_Sprite[0], Oclass, Otier);
        SetSpriteClass(m_Sprite[1], Cclass, Ctier);
    }

    void SetEffect()
    {
        // m_UpEffect and m_Ani[0] are shown only for a promotion, and m_Ani[1] only for a
        // demotion.
        NGUI_ObjActive(m_UpEffect, m_Info.IsUpDown);

        if(m_Info.IsUpDown)
        {
            NGUI_ObjActive(m_Ani[0].gameObject, m_Info.IsUpDown);
            NGUI_ObjActive(m_Ani[1].gameObject, !m_Info.IsUpDown);
        }
        else
        {
            NGUI_ObjActive(m_Ani[0].gameObject, m_Info.IsUpDown);
            NGUI_ObjActive(m_Ani[1].gameObject, !m_Info.IsUpDown);
        }
    }

    void SetSpriteClass(UITexture tex,KMLeagueClass classs, int tier)
    {
        // The icon path is IMGClass_ROOT_PATH plus the CSV icon name, which is ERROR for an
        // unknown class and tier.
        string imgName = string.Format("{0}{1}", IMGClass_ROOT_PATH, Ifcsv.GetSystemIconName((byte)classs, tier));
        tex.mainTexture = ZpGlobals.AssetM.LoadIconTexture(imgName);
    }

    void PressButtonClose()
    {
        // The standby broadcast goes out before the popup closes.
        ZpEventListener.Broadcast("OnViewGameRoomPopUpStadby");
        PressButton_Close();
    }

    /// <summary>
    /// Copies the change packet's fields; the parameterless constructor leaves them for the caller
    /// to fill.
    /// </summary>
    public class LeagueChange
    {
        public int GameMode;
        public int LClass;
        public int LTier;
        public int OClass;
        public int OTier;
        public bool IsUpDown;
        public LeagueChange() { }
        public LeagueChange(PacketCSNtChangeLeagueInfo Info)
        {
            GameMode = Info.GameMode;
            LClass = Info.CurrentClass;
            LTier = Info.CurrentTier;
            OClass = Info.ChangeClass;
            OTier = Info.ChangeTier;
            IsUpDown = Info.IsUpRank;
        }
    };
}

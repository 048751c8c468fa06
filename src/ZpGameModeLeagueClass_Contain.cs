/*
 * Fills one cell of the league class panel from a ZpParameter that holds a LeagueInfo, an
 * is-current flag and an index. The cell shows the class name with its tier, the point range for
 * that class and tier, a lock text and the class icon. The player's own class gets a light
 * animation and every other class is locked. The index is kept in IsSwitch so the owning screen
 * can read it once the cell is centered.
 */
using UnityEngine;

public class ZpGameModeLeagueClass_Contain : ZpGeneralContents 
{
    private ZpPlayerManager.SocialUserInfo   IfUserInfo { get { return ZpGlobals.PlayerM.SocialUser.m_UserInfo; } }
	
	//===========================================================================================
	
    protected readonly string		IMGClass_ROOT_PATH		= ZpItemUtil.GetLeagueTexturePath();

	private ZpGameModeLeague.LeagueInfo				m_LeagueInfo;

	private string[] m_textGlobal = { "GameMode_LeagueClass_NextClassReady", 
	 										"GameMode_LeagueClass_NoneClass"};

	public UILabel				m_LabelLockLabel;
    public UILabel              m_LabelETCLabel;
	public UILabel              m_LabelETCLabel_;
	
	public UILabel				m_LabelClassName;
	public UILabel				m_LabelRangeLeaguePoint;

	public GameObject			m_Lock;
	
	public UITexture 			m_TextureClass;
	public Animator				m_particle;

	private bool				IsMine	 = false;
	public int					IsSwitch = 0;
	
	//===========================================================================================
    // public //

    private void OnDisable()
    {
        // Disabling the cell destroys its object, so a hidden cell is never reused.
        Destroy(this.gameObject);
    }

	public override void Initialize( ZpParameter _NetParms )
    {
        // Null or empty parameters are ignored; otherwise entries 0 to 2 must be a LeagueInfo, a
        // bool and an int.
        if (_NetParms == null || _NetParms.Length() < 1)
        {
            return;
        }

		ZpCSVLeague	ifLeague						= ZpCSVDataPool.Instance.IfLeague;
		
		ZpGameModeLeague.LeagueInfo m_CellInfo = (ZpGameModeLeague.LeagueInfo)_NetParms[0];
		IsMine = (bool)_NetParms[1];
		IsSwitch = (int)_NetParms[2];

		if (m_CellInfo == null) return;
		
		m_LeagueInfo = m_CellInfo;

        // Clamps the shared LeagueInfo object itself, so the screen's stored entry sees the change
        // too.
        m_LeagueInfo.Class = m_LeagueInfo.Class < 1 ? 1 : m_LeagueInfo.Class;
        m_LeagueInfo.Tier  = m_LeagueInfo.Tier <= 0  ? 5 : m_LeagueInfo.Tier;

		string[] classText       = ifLeague.GetTextIndexDataClass().ToArray();
		
		string LClass = string.Empty;
		
		if (m_LeagueInfo.Class < 1)
		{
			LClass = "5";
		}
		else if ( m_LeagueInfo.Class >= 6)
		{
			LClass = string.Empty;
		}
		else 
		{
			LClass = m_LeagueInfo.Tier + " ";
		}

		int nowS = ifLeague.GetExpNowClassTier(m_LeagueInfo.Class, m_LeagueInfo.Tier);
		// The upper bound is one below the next threshold, so 1000 and 1500 give "1000 ~ 1499";
		// class 7 and above shows only its lower bound.
		int nextS = ifLeague.GetExpNextClassTier(m_LeagueInfo.Class, m_LeagueInfo.Tier) - 1;

		string LabelToString = ""; 
		if ( m_LeagueInfo.Class >= 7)
		{
			LabelToString = nowS.ToString();
		}
		else
		{
			LabelToString = nowS + " ~ " + nextS;
		}

		ZpUIHelper.AutoUILabelResize(m_LabelRangeLeaguePoint, LabelToString, true);

        bool IsActiveLockLabel = ifLeague.GetLeagueClassActive(m_CellInfo.Class, m_CellInfo.Tier);
        NGUITools.SetActiveSelf( m_LabelLockLabel.gameObject, IsActiveLockLabel );

        if ( IsActiveLockLabel )
        {
            ZpUIHelper.AutoUILabelResize( m_LabelLockLabel,
                                          ZpGlobalText.Instance.GetString( m_textGlobal[0] ), true );
        }
        
		NGUITools.SetActiveSelf(m_LabelClassName.gameObject, true);
		NGUITools.SetActiveSelf(m_LabelRangeLeaguePoint.gameObject, true);
		NGUITools.SetActiveSelf(m_TextureClass.gameObject, true);
        
		NGUITools.SetActiveSelf(m_LabelETCLabel.gameObject, false);
		NGUITools.SetActiveSelf(m_LabelETCLabel_.gameObject, false);
		
		ZpUIHelper.AutoUILabelResize(m_LabelClassName,
									 classText[m_LeagueInfo.Class] + LClass,
									 true);
	
		string Path = string.Format("{0}{1}", IMGClass_ROOT_PATH, ifLeague.GetSystemIconName(m_CellInfo.Class, m_CellInfo.Tier));
		
		SetRewardTextureAndLabel(Path, m_TextureClass );

		// Only the player's own class plays the light animation and hides the lock.
		if (IsMine)
		{
			m_particle.Play("bg_League_Light");
			NGUITools.SetActiveSelf(m_Lock.gameObject, false);
		}
		else
		{
			NGUITools.SetActiveSelf(m_Lock.gameObject, true);
            m_particle.gameObject.SetActive(false);
		}

		
		
    }


    private void SetRewardTextureAndLabel( string _reward, UITexture _texture )
    {
        _texture.mainTexture = ZpGlobals.AssetM.LoadIconTexture(_reward);
    }
	
}

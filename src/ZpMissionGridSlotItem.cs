/*
 * Holds three UI components. ZpMissionGridSlotItem fills one mission slot from a server mission
 * and its CSV row, showing progress, the reward and a completed mark that the mission dialog
 * counts. ZpContentsExpertSkillGuide shows one skill icon in a guide and uses a broadcast event to
 * keep the focus mark only on entries whose skill type was touched. ZpContentsExpertSkillPreView
 * shows a skill's icon, total chance and lock state, forwards icon touches as a broadcast, and
 * plays a timed unlock effect.
 */
using UnityEngine;

public class ZpMissionGridSlotItem : MonoBehaviour
{
    public UILabel mLabel_MissionName;
    public UILabel mLabel_Condition;

    public UILabel mLabel_RewardItemQuantity;
    public UILabel mLabel_RewardItemName;

    public UILabel mLabel_ConditionCount;

    public UITexture mTex_RewardItem;

    public UISprite mSprite_MissionType;
    public UISprite mSprite_Completed;

    public GameObject mObj_RewardRoot;

    /// <summary>
    /// Set once the current value reaches the condition and never reset afterwards.
    /// </summary>
    bool MissionComplete = false;


    //////////////////////////////////////////////////////////////////////////

    public bool MissionCompleted
    {
        get { return MissionComplete; }
    }


    //////////////////////////////////////////////////////////////////////////

    public void    InitDailyMission( AldaRo.KMMissionInfo _NetMissionInfo)
    {
        // A null mission leaves the slot as it was loaded from the prefab.
        if ( null == _NetMissionInfo )
        {
            return;
        }

        tagMissionInfo kMissionInfo = ZpGlobals.s_ScriptCSVDataPool.IfMissionInfo.GetMissionInfo( _NetMissionInfo.MissionID );

        // A mission missing from the CSV table removes this slot's object, and Unity applies
        // Destroy at the end of the frame.
        if( false == kMissionInfo.IsValidValue() )
        {
            Destroy( this.gameObject );
            return;
        }

        mLabel_MissionName.text = kMissionInfo.strMissionName;
        // The mission description is used as a format string with the condition count inserted
        // into its first placeholder.
        mLabel_Condition.text = string.Format( kMissionInfo.strMissionDesc ,kMissionInfo.nCondition );

        SetMissionCondition( _NetMissionInfo.CurrentValue, kMissionInfo.nCondition );
        SetRewardItem( kMissionInfo.nRewardID );
        SetMissionCompleted( _NetMissionInfo.CurrentValue, kMissionInfo.nCondition );
    }

    //////////////////////////////////////////////////////////////////////////

    void    SetMissionCondition( int _nCurrentCondition, int nTotalCondition )
    {
        // Builds the "current/total" counter text, e.g. 3 of 5 gives "3/5".
        System.Text.StringBuilder tempStrBuilder = new System.Text.StringBuilder();
        tempStrBuilder.Append(_nCurrentCondition);
        tempStrBuilder.Append("/");
        tempStrBuilder.Append(nTotalCondition);

        ZpUIHelper.AutoUILabelResize(mLabel_ConditionCount, tempStrBuilder.ToString(), true);
    }

    //////////////////////////////////////////////////////////////////////////

    void    SetRewardItem( int nRewardItemID )
    {
        ItemUIInfo[] arrItemUIInfo = ZpItemUtil.GetItemUIInfoWithReward(nRewardItemID);
        if (arrItemUIInfo == null)
        {
            return;
        }

        // Goods rewards show a comma-formatted quantity, and any other reward type shows the item
        // name; only one of the two labels is active.
        if (arrItemUIInfo[0].rewardType == RewardType.REWARD_GOODS)
        {
            NGUITools.SetActive(mLabel_RewardItemQuantity.gameObject, true);
            NGUITools.SetActive(mLabel_RewardItemName.gameObject, false);
            mLabel_RewardItemQuantity.text = ZpUIHelper.GetValueToCommaNumber(arrItemUIInfo[0].quantity);
        }
        else
        {
            NGUITools.SetActive(mLabel_RewardItemName.gameObject, true);
            NGUITools.SetActive(mLabel_RewardItemQuantity.gameObject, false);
            ZpUIHelper.AutoUILabelResize(mLabel_RewardItemName, arrItemUIInfo[0].name, true);
        }

        mTex_RewardItem.mainTexture = ZpGlobals.AssetM.LoadIconTexture(arrItemUIInfo[0].iconPath);
    }

    //////////////////////////////////////////////////////////////////////////

    void    SetMissionCompleted( int _nCurrentCondition, int nTotalCondition )
    {
        // A mission is complete when the current value is at least the condition, e.g. 5/5 and 6/5
        // both count.
        if( _nCurrentCondition < nTotalCondition)
        {
            return;
        }

        NGUITools.SetActive(mSprite_Completed.gameObject, true);
        MissionComplete = true;
    }
}

public class ZpContentsExpertSkillGuide : MonoBehaviour
{
   

    public GameObject SpriteFocus;
    public UITexture TextureIcon;
    public UILabel LabelName;

    public UISprite spr_text_bg;

    private int m_SkillType;

    void Awake()
    {
        // The entry listens for the focus event from Awake until OnDestroy removes it.
        ZpEventListener.AddListener("OnFocusCheck_ExpertSkillGuide", this);
    }

    void OnDestroy ()
    {
        ZpEventListener.RemoveListener(this);
    }

    public void Initialize(int type)
    {
        m_SkillType = type;

        // If the affect type is not in the CSV table, the name label keeps its text while the icon
        // is still looked up from sInfo.
        tagAffectInfo sInfo = new tagAffectInfo();
        if (ZpGlobals.s_ScriptCSVDataPool.IfAffectInfo.TryGetValue(type, out sInfo))
        {
            LabelName.text = sInfo.Name;
        }

        SetBackGroundSpriteColor(type);
        SetTexture(sInfo.IconName_big, ref TextureIcon);
    }

    void SetBackGroundSpriteColor(int AffectType)
    {
        // Affect types below 15 get the blue background and 15 and above get the red one, the same
        // rule the preview uses.
        if (AffectType < 15)
            spr_text_bg.spriteName = "Attribute_Bg_IconText_Blue";
        else
            spr_text_bg.spriteName = "Attribute_Bg_IconText_Red";
    }

    void SetTexture(string _strIcon, ref UITexture texture)
    {
        string AffectIcon = "Icon/ExpertSkill/" + _strIcon;
        Texture2D icon = ZpGlobals.AssetM.LoadIconTexture(AffectIcon);
        if (icon)
            texture.mainTexture = icon;
    }

    void OnFocusCheck_ExpertSkillGuide(int type)
    {
        // Every guide entry receives the broadcast, so only entries whose type matches the touched
        // one show the focus mark.
        NGUITools.SetActive(SpriteFocus, (m_SkillType == type));
    }

    void PressButton_TouchIcon()
    {
        ZpEventListener.Broadcast("OnFocusCheck_ExpertSkillGuide", m_SkillType);
    }
}

public class ZpContentsExpertSkillPreView : MonoBehaviour
{
    public GameObject ChanceController;
    public GameObject IconController;
    
    public UITexture TextureIcon;
    public UISprite SpriteChanceBG;
    public UILabel LabelChacne;
    public GameObject LockImage;

    // EffectText
    public ParticleEmitter m_OpenSkillParticle;

    ExpertSkillInfo m_ExpertInfo;

    void Awake()
    {
        m_OpenSkillParticle.emit = false;
    }

    public void Refresh(ExpertSkillInfo info)
    {
        m_ExpertInfo = info;

        // The lock image follows the info's lock flag, while the chance controller is always
        // turned on and the icon returns to its local origin.
        NGUITools.SetActive(LockImage, m_ExpertInfo.isLock);

        NGUITools.SetActive(ChanceController, true);

        LabelChacne.text = info.GetTotalSkillValue().ToString() + info.notify;
        IconController.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

        SetBackGroundSpriteColor(info.type);

        SetTexture(info.sAffectInfo.IconName_big, ref TextureIcon);
    }

    void SetBackGroundSpriteColor(int AffectType)
    {
        if (AffectType < 15)
            SpriteChanceBG.spriteName = "Attribute_Bg_IconText_Blue";
        else
            SpriteChanceBG.spriteName = "Attribute_Bg_IconText_Red";
    }

    void SetTexture(string _strIcon, ref UITexture texture)
    {
        string AffectIcon = "Icon/ExpertSkill/" + _strIcon;
        Texture2D icon = ZpGlobals.AssetM.LoadIconTexture(AffectIcon);
        if (icon)
            texture.mainTexture = icon;
    }

    void PressButton_IconTouch()
    {
        // Touching the icon broadcasts the whole skill info and closes the global tweet box when
        // the global GUI exists.
        ZpEventListener.Broadcast("OnShowExpertSkillGuide", m_ExpertInfo);

        if (!ZpGlobals.GlobalGUIIsNull())
            ZpGlobals.GlobalGUI.CloseTweetBox();
    }

    public bool IsEqual(int _nType)
    {
        if (m_ExpertInfo.type == _nType)
            return true;

        return false;
    }


	/// <summary>
	/// Returns 1.5 seconds to callers. The coroutine's waits add up to 0.7 seconds before a final
	/// 0.5-second tween, 1.2 seconds in all.
	/// </summary>
	public float ShowOpenSkillEffect(bool _bDuplication, ZpPlaySound _Sound)
	{
		StartCoroutine(CoroutineShowOpenSkillEffect(_bDuplication, _Sound));

		return 1.5f;
	}

	System.Collections.IEnumerator CoroutineShowOpenSkillEffect(bool _bDuplication, ZpPlaySound _Sound)
	{
		var vOriScale = transform.localScale;

		if (_bDuplication == false)
		{
			// A new skill starts from zero scale and pops in, while a duplicate keeps its current
			// scale.
			transform.localScale = Vector3.zero;
		}


		yield return new WaitForSeconds(0.1f);


		// Particles emit for 0.4 seconds, and sound index 0 plays at their start when a sound is
		// given.
		m_OpenSkillParticle.emit = true;
		if (_Sound)
			_Sound.PlaySoundByIndex(0);


		yield return new WaitForSeconds(0.4f);
		m_OpenSkillParticle.emit = false;


		// Grows to 1.3 times the scale saved at the start over 0.2 seconds, then bounces back to
		// that scale over 0.5 seconds.
		TweenScale tween = TweenScale.Begin(gameObject, 0.2f, vOriScale * 1.3f);
		tween.method = UITweener.Method.EaseIn;


		yield return new WaitForSeconds(0.2f);


		tween = TweenScale.Begin(gameObject, 0.5f, vOriScale);
		tween.method = UITweener.Method.BounceIn;
	}
}

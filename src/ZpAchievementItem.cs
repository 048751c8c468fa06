/*
 * Fills one achievement row of a list. Initialize passes the AchievementInfo from its first
 * parameter to RefreshItem, which shows one star widget, the progress percentage and slider, and
 * the first reward's icon with either its quantity or its name. It also sets the completion mark
 * and fills in the title and a description formatted with the goal. When destroyed, the row
 * removes itself from ZpEventListener.
 */
using UnityEngine;

public class ZpAchievementItem : ZpGeneralContents 
{
    AchievementInfo m_Info; // 업적에 대한 정보

    public ZpAchievementStarCount[] m_StarCount;                //업적 갯수
    public UILabel m_LabelTitle;                                // 타이틀(이름)
    public UILabel m_LabelConditionDesc;                        //업적 진행
    public UILabel m_LabelObtainNum;                            //업적 얻은 숫자
    public UILabel m_LabelReward;                               // 보상 갯수
    public UILabel  m_LabelRewardText;                          // 보상 이름
    public UITexture m_RewardTexture;                           // 보상 텍스쳐
    public UISprite m_SprAchievComplete;    // 업적 완료 텍스처

    public UISlider m_SliderBar;                                // 슬라이더 바

    public GameObject m_objRewardRoot = null;

    public UISprite         m_ClassIcon;                        // 업적(아이템) Class
    public GameObject       m_objRareIcon;                      // 업적(아이템) Rare    

	void Awake()
	{

	}
	void OnDestroy()
	{
		ZpEventListener.RemoveListener(this);
	}
    
    public override void Initialize(ZpParameter parms)
    {
        // Null or empty parameters leave the row as it was.
        if (parms == null || parms.Length() < 1)
            return;

        AchievementInfo info = (AchievementInfo)parms[0];
        RefreshItem(info);
    }
	
	public void RefreshItem(AchievementInfo info)
	{
        NGUITools.SetActive(this.gameObject, true);
        m_Info          = info;

        ACHIEVEMENT_GRADE nextGrade       = m_Info.getNextGrade();
        tagAchievementGradeInfo nextGradeInfo = m_Info.getGradeInfo(nextGrade);
        // Progress, reward and title below all come from the grade already completed
        // (completedGrade cast to the enum).
        tagAchievementGradeInfo curGradeInfo = m_Info.getGradeInfo((ACHIEVEMENT_GRADE)m_Info.completedGrade);

        // max is the number of grade entries for this achievement and selects the star widget, so
        // it must be at least 1 and m_StarCount needs at least max entries.
        int max = ZpAchievementDB.Instance.getAchievementInfoCount(m_Info.index);
        
        //업적 별
        for (int i = 0; i < m_StarCount.Length; i++)
        {
            m_StarCount[i].gameObject.SetActive(false);
        }
        // Only the widget at index max-1 stays visible; an achievement with three grades shows
        // m_StarCount[2].
        m_StarCount[max - 1].gameObject.SetActive(true);

        // The ratio is clamped to 0..1; value 45 against goal 60 gives 0.75, shown as "75%"
        // because the cast truncates.
        float progressValue = Mathf.Clamp((float)m_Info.value / (float)curGradeInfo.goal, 0f, 1f);
        ZpUIHelper.AutoUILabelResize(m_LabelObtainNum, ((int)(progressValue * 100.0f)).ToString() + "%", true);
        m_SliderBar.sliderValue = progressValue;

        ItemUIInfo[] rewardItems = ZpItemUtil.GetItemUIInfoWithReward(curGradeInfo.rewardId);
        // Both reward labels are re-enabled first, since a previous refresh of this row may have
        // hidden one of them.
        m_LabelReward.gameObject.SetActive(true);
        m_LabelRewardText.gameObject.SetActive(true);
        //보상아이템
        if (rewardItems != null && rewardItems.Length > 0)
        {
            ItemUIInfo rewardItem = rewardItems[0];
            m_RewardTexture.mainTexture = ZpGlobals.AssetM.LoadIconTexture(rewardItem.iconPath);
            ZpUIHelper.AutoUINumberResize(m_LabelReward, rewardItem.quantity);
            // The name replaces the number when an item reward has more than one unit or when
            // ZpUtility.IsNumberLetter rejects the name; otherwise only the quantity label stays.
            if((rewardItem.rewardType == RewardType.REWARD_ITEM && rewardItem.quantity > 1 )|| !ZpUtility.IsNumberLetter(rewardItem.name))
            {
                ZpUIHelper.AutoUILabelResize(m_LabelRewardText, rewardItem.name, true);
                m_LabelReward.gameObject.SetActive(false);
            }  
            else
            {
                m_LabelRewardText.gameObject.SetActive(false);
            }

            ZpItemUtil.SetItemClassIcon(ref m_ClassIcon, rewardItem.itemID, false);
            ZpItemUtil.SetRareItemIcon(m_objRareIcon, rewardItem.itemID);
        }

        //업적 진행도
        if (info.isAllCompleted)
        {
            // A fully completed achievement lights every star of its widget and shows the
            // completion sprite.
            m_StarCount[max -1].SetStarOnMax();
            NGUITools.SetActive(m_SprAchievComplete.gameObject, true);
            NGUITools.SetActive(m_RewardTexture.gameObject, true);
        }
        else
        {
            // Otherwise the number of lit stars equals completedGrade.
            m_StarCount[max - 1].SetStarOn(m_Info.completedGrade);
            NGUITools.SetActive(m_SprAchievComplete.gameObject, false);
            NGUITools.SetActive(m_RewardTexture.gameObject, true);
        }
           
        //업적 title, condition
        ZpUIHelper.AutoUILabelResize(m_LabelTitle, curGradeInfo.title, true); //업적 타이틀
        string desc = m_Info.desc;
        // The description is a format string whose {0} receives the goal as formatted by
        // GetValueToCommaNumber.
        desc = string.Format(desc, ZpUIHelper.GetValueToCommaNumber(curGradeInfo.goal));
        ZpUIHelper.AutoUILabelResize(m_LabelConditionDesc, desc, true); //업적 설명 ( ~처지죽이기) 
    }
}

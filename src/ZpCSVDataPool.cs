/*
 * Holds one instance of every CSV-backed game data table, loads them in five fixed groups, and
 * exposes each table through a read-only property. Instance creates a single shared object on
 * first use. Its constructor only builds the ordered array of group loaders, so no table exists
 * until a loader runs. Loading can run all at once through InitAllData, or step by step: a caller
 * reads IfInitFuncIndex to get the next slot, invokes that entry of IfInitDataFunctions, and later
 * calls InitRemainCheck to run the groups the counter has not yet passed. Every table property
 * returns null until the group that creates that table has run.
 */
using UnityEngine;

/// <summary>
/// Instances come only through Instance, because the constructor is private.
/// </summary>
public class ZpCSVDataPool
{
	//--------------------------------------------------------------------------
	// Singleton
	//--------------------------------------------------------------------------
	private static ZpCSVDataPool instance;

	//--------------------------------------------------------------------------
	// Loading
	//--------------------------------------------------------------------------
	public delegate void InitDataFunction();
	/// <summary>
	/// Ordered group loaders. IfInitFuncIndex and InitRemainCheck count through this array by
	/// index, so reordering the constructor's list changes which tables are ready after each step.
	/// </summary>
	private InitDataFunction[] InitDataFunctions;
	
	/// <summary>
	/// Next group slot for step-by-step loading. It advances only when IfInitFuncIndex is read,
	/// never when a loader runs, and InitAllData leaves it untouched.
	/// </summary>
	private int	InitFuncIndex = 0;
	
	/// <summary>
	/// Exposes the array itself, so callers can invoke a group directly; doing so does not move
	/// InitFuncIndex.
	/// </summary>
	public InitDataFunction[]	IfInitDataFunctions { get { return InitDataFunctions; } }
	/// <summary>
	/// Reading this property has a side effect: it returns the current counter clamped to the array
	/// bounds and then increments the counter. Trace: reads return 0, 1, 2, 3, 4, and then 4 again
	/// on every later read while the counter keeps growing to 5, 6 and beyond. A slot that is read
	/// but never invoked still counts as passed, so InitRemainCheck will not run it.
	/// </summary>
	public int					IfInitFuncIndex		{ get { return Mathf.Clamp( InitFuncIndex++, 0, InitDataFunctions.Length-1 ); } }

	//--------------------------------------------------------------------------
	// Instance Data
	//--------------------------------------------------------------------------
	private ZpCSVItemsInfo					Items;
	/// <summary>
	/// The pool assigns each table field in this block in exactly one of the five group loaders. A
	/// field stays null until its loader runs, and a second run replaces it with a fresh instance.
	/// </summary>
	private ZpCSVRewardInfo					Reward;
	private ZpCSVAffect						Affect;
	private ZpCSVAffectInfo					AffectInfo;
	private ZpCSVAffectSkillExpInfo			AffectSkillExpInfo;
	private ZpCSVAffectSkillUpgradeInfo		AffectSkillUpgradeInfo;
	private ZpCSVSetItemInfo				SetItemInfo;
	private ZpCSVCarPartsGachaInfo			CarPartsGachaInfo;
	private ZpCSVMagicBoxGoodsListInfo		MagicBoxGoodsListInfo;
	private ZpCSVMagicPointInfo				MagicPointInfo;
	private ZpCSVDailyRewardInfo			DailyRewardInfo;
	private ZpCSVRankingInfo				RankingRewardInfo;
	private ZpCSVPaintGachaChanceInfo		PaintGachaChanceInfo;
	private ZpCSVFriendInviteRewardInfo		FriendInviteRewardInfo;
	private ZpCSVLevelExpInfo				LevelExpInfo;
	private ZpCSVShopItemInfo				ShopItemInfo;
	private ZpCSVItemSellPrice				ItemSellPriceInfo;
	private ZpCSVItemRecipeInfo				RecipeItemInfo;
	private ZpCSVMagicBoxItemInfo			MagicBoxInfo;
	private ZpCSVMagicItemPriceInfo			MagicItemPriceInfo;
	private ZpCSVStatEnhanceInfo			StatEnhanceInfo;
	private ZpCSVPartsUpgradePriceInfo		PartsUpgradePriceInfo;
	private ZpCSVGameplayTipInfo			GameplayTipInfo;
	private ZpCSVInAppStoreInfo				InAppStoreInfo;
	private ZpCSVConstValueInfo				ConstValueInfo;
	private ZpCSVConstFloatInfo				ConstFloatInfo;
	private ZpCSVSchoolInfo					SchoolInfo;
	private ZpCSVRecommendShop				RecommendShopInfo;
	private ZpCSVReturnEventRewardInfo		ReturnEventRewardInfo;
	private ZpCSVTutorialTextInfo			TutorialTextInfo;
	private ZpCSVCarPartsUIStats			UICarPartsStats;
	private ZpCSVSlangInfo					SlangInfo;
	private ZpCSVWheelRadiusInfo			WheelRadiusInfo;
	private ZpCSVAffectGachaInfo			AffectGachaInfo;
	private ZpCSVRaceResultGachaInfo		RaceResultGachaInfo;
	private ZpCSVVIPInfo					VIPGradeInfo;
	private ZpCSVGachaInfo					GachaInfo;
	private ZpCSVTrackBonus					TrackBonus;
	private ZpCSVWholeNoticeMessageInfo		WholeNoticeMessageInfo;			
	private ZpCSVSmartPopInfo				SmartPopInfo;
	private ZpCSVSystemGuideInfo			SystemGuideInfo;
	private ZpCSVElementComposeInfo			ElementComposeInfo;
	private ZpCSVMissionInfo				MissionInfo;
	private ZpCSVMissionAllClearRewardInfo	MissionAllClearRewardInfo;
	private ZpCSVAcquisitionCourse			AcquisitionCourse;
	private ZpCSVPostString					PostString;
	private ZpCSVPartsAlchemyInfo			PartsAlchemyInfo;
	private ZpCSVPuzzleInfo					PuzzleInfo;
	private ZpCSVPuzzleRewardInfo			PuzzleRewardInfo;
	private ZpCSVRandomBoxPlayer			RandomBoxPlayerInfo;
	private ZpCSVRandomBoxItemList			RandomBoxItemList;
	private ZpCSVRandomBoxEtc				RandomBoxEtc;
	private ZpCSVSkillValues				SkillValues;
	public	ZpCSVPartsEvolution				PartsEvolutionInfo;
	private ZpCSVLeague						League;
	private ZpCSVCharacterPackageInfo		CharacterPackageInfo;
	private ZpCSVCharacterEventSetTimerInfo CSVCharacterEventSetTimerInfo;
	private ZpCSVInAppShop_PackageItem		InAppShopPackageItemInfo;
	private ZpCSVMonthFee					MonthFreeInfo;
	private ZpCSVPlayEvent					CSVPlayEvent;
	private ZpCSVSpecialStore				CSVSpecialStore;

	//--------------------------------------------------------------------------
	// Initialize
	//--------------------------------------------------------------------------
	private ZpCSVDataPool()
	{		
		//각각의 InitDataFunction이 실행될 때마다, ProgressBar가 증가합니다.
		InitDataFunctions = new InitDataFunction[]{
		InitDataFunction_1,
		InitDataFunction_2,
		InitDataFunction_3,
		InitDataFunction_4,
		InitDataFunction_5,
		};
	}

	/// <summary>
	/// Creates the pool on first access and returns the same object afterwards. Creation loads no
	/// tables, so callers must still run a loading path before using the table properties.
	/// </summary>
	public static ZpCSVDataPool Instance
	{
		get
		{
			if ( instance == null )
			{
				instance = new ZpCSVDataPool();
			}
			
			return instance;
		}
	}

	//--------------------------------------------------------------------------
	//
	//                                Loader Area
	//
	//--------------------------------------------------------------------------
	public void InitAllData()
	{
		// Runs every group in array order regardless of InitFuncIndex, so calling it after some
		// stepwise loads rebuilds those tables a second time.
		for(int i=0 ; i<InitDataFunctions.Length ; i++)
		{
			InitDataFunctions[i]();
		}
	}

	public void InitRemainCheck()
	{
		// Starts at the first slot IfInitFuncIndex has not yet handed out. Example: after three
		// reads the counter is 3, so slots 3 and 4 (the fourth and fifth groups) run here. After
		// five or more reads the loop body never runs.
		for(int i=InitFuncIndex ; i<InitDataFunctions.Length ; i++)
		{
			InitDataFunctions[i]();
		}
	}

	//--------------------------------------------------------------------------
	private void InitDataFunction_1()
	{
		// The first group logs the start marker and the last group logs the end marker, so the
		// pair brackets a full load only when the groups run in array order.
		Debug.Log("########## Start load CSV table ##########");
		
		// Tables in each group are constructed one after another in listed order. If any
		// constructor throws, the later fields in that group stay unassigned, the exception leaves
		// the loop in InitAllData or InitRemainCheck, and the end-of-load log is never written.
		Items					= new ZpCSVItemsInfo();
		ConstFloatInfo			= new ZpCSVConstFloatInfo();
		StatEnhanceInfo			= new ZpCSVStatEnhanceInfo();
		PartsUpgradePriceInfo	= new ZpCSVPartsUpgradePriceInfo();
		LevelExpInfo			= new ZpCSVLevelExpInfo();
		SetItemInfo				= new ZpCSVSetItemInfo();			// 세트 아이템 관련(업적, 튜닝)
		Affect					= new ZpCSVAffect();
		AffectInfo				= new ZpCSVAffectInfo();
		AffectSkillExpInfo		= new ZpCSVAffectSkillExpInfo();
		AffectSkillUpgradeInfo	= new ZpCSVAffectSkillUpgradeInfo();
		RecipeItemInfo			= new ZpCSVItemRecipeInfo();
		TrackBonus				= new ZpCSVTrackBonus();
		RandomBoxPlayerInfo		= new ZpCSVRandomBoxPlayer();
		RandomBoxItemList		= new ZpCSVRandomBoxItemList();
		RandomBoxEtc			= new ZpCSVRandomBoxEtc();
		SkillValues				= new ZpCSVSkillValues();
		
	}

	/// <summary>
	/// Like every group, this method only assigns fields, so running it twice discards the
	/// instances it created before.
	/// </summary>
	private void InitDataFunction_2()
	{
		DailyRewardInfo			= new ZpCSVDailyRewardInfo();
		FriendInviteRewardInfo	= new ZpCSVFriendInviteRewardInfo();
		MagicBoxGoodsListInfo	= new ZpCSVMagicBoxGoodsListInfo();
		MagicPointInfo			= new ZpCSVMagicPointInfo();
		ConstValueInfo			= new ZpCSVConstValueInfo();
		RecommendShopInfo		= new ZpCSVRecommendShop();
		ReturnEventRewardInfo	= new ZpCSVReturnEventRewardInfo();
		GameplayTipInfo			= new ZpCSVGameplayTipInfo();
		InAppStoreInfo			= new ZpCSVInAppStoreInfo();
		InAppShopPackageItemInfo= new ZpCSVInAppShop_PackageItem();
		TutorialTextInfo		= new ZpCSVTutorialTextInfo();
	}

	private void InitDataFunction_3()
	{
		UICarPartsStats			= new ZpCSVCarPartsUIStats();
		CarPartsGachaInfo		= new ZpCSVCarPartsGachaInfo();
		PaintGachaChanceInfo	= new ZpCSVPaintGachaChanceInfo();
		RankingRewardInfo		= new ZpCSVRankingInfo();
		WheelRadiusInfo			= new ZpCSVWheelRadiusInfo();
		Reward					= new ZpCSVRewardInfo();
		WholeNoticeMessageInfo	= new ZpCSVWholeNoticeMessageInfo();
		MonthFreeInfo			= new ZpCSVMonthFee();
		PostString				= new ZpCSVPostString();
		CSVPlayEvent			= new ZpCSVPlayEvent();
		CSVSpecialStore			= new ZpCSVSpecialStore();

	}

	private void InitDataFunction_4()
	{
		ShopItemInfo			= new ZpCSVShopItemInfo();
		ItemSellPriceInfo		= new ZpCSVItemSellPrice();	
		AffectGachaInfo			= new ZpCSVAffectGachaInfo();
		RaceResultGachaInfo		= new ZpCSVRaceResultGachaInfo();
		MagicBoxInfo			= new ZpCSVMagicBoxItemInfo();
		MagicItemPriceInfo		= new ZpCSVMagicItemPriceInfo();
		VIPGradeInfo			= new ZpCSVVIPInfo();
		PartsAlchemyInfo		= new ZpCSVPartsAlchemyInfo();
		League					= new ZpCSVLeague();

		ZpAchievementDB achievementDB = ZpGlobals.s_AchievementDB;
	}

	/// <summary>
	/// This group sits in the final slot, so IfInitFuncIndex keeps returning its index once the
	/// counter reaches or passes 4. A caller that loops on that value would run this group
	/// repeatedly.
	/// </summary>
	private void InitDataFunction_5()
	{
		SlangInfo					= new ZpCSVSlangInfo();
		GachaInfo					= new ZpCSVGachaInfo();
		SmartPopInfo				= new ZpCSVSmartPopInfo();
		SchoolInfo					= new ZpCSVSchoolInfo();
		SystemGuideInfo             = new ZpCSVSystemGuideInfo();
		ElementComposeInfo          = new ZpCSVElementComposeInfo();
		MissionInfo					= new ZpCSVMissionInfo();
		MissionAllClearRewardInfo	= new ZpCSVMissionAllClearRewardInfo();
		AcquisitionCourse			= new ZpCSVAcquisitionCourse();
		PuzzleInfo					= new ZpCSVPuzzleInfo();
		PuzzleRewardInfo			= new ZpCSVPuzzleRewardInfo();
		PartsEvolutionInfo			= new ZpCSVPartsEvolution();
		CharacterPackageInfo		= new ZpCSVCharacterPackageInfo();
		CSVCharacterEventSetTimerInfo=new ZpCSVCharacterEventSetTimerInfo();
		Debug.Log("########## End load CSV table ##########");
	}
	
		
	//--------------------------------------------------------------------------
	// Instance Data Loader
	//--------------------------------------------------------------------------
	public ZpCSVItemsInfo					IfItems					{ get { return Items; } }
	/// <summary>
	/// Accessors return the stored reference without loading anything, so each yields null if read
	/// before its group has run. For example, IfReward is null until InitDataFunction_3 has
	/// executed.
	/// </summary>
	public ZpCSVRewardInfo					IfReward				{ get { return Reward; } }		
	public ZpCSVAffect						IfAffect				{ get { return Affect; } }
	public ZpCSVAffectInfo					IfAffectInfo			{ get { return AffectInfo; } }
	public ZpCSVAffectSkillExpInfo			IfAffectSkillExpInfo	{ get { return AffectSkillExpInfo; } }
	public ZpCSVAffectSkillUpgradeInfo		IfAffectSkillUpgradeInfo { get { return AffectSkillUpgradeInfo; } }
	public ZpCSVSetItemInfo					IfSetItemInfo			{ get { return SetItemInfo; } }
	public ZpCSVCarPartsGachaInfo			IfCarPartsGachaInfo		{ get { return CarPartsGachaInfo; } }
	public ZpCSVMagicBoxGoodsListInfo		IfMagicBoxGoodsListInfo	{ get { return MagicBoxGoodsListInfo; } }
	public ZpCSVMagicPointInfo				IfMagicPointInfo		{ get { return MagicPointInfo; } }
	public ZpCSVDailyRewardInfo				IfDailyRewardInfo		{ get { return DailyRewardInfo; } }
	public ZpCSVRankingInfo					IfRankingRewardInfo		{ get { return RankingRewardInfo; } }
	public ZpCSVPaintGachaChanceInfo		IfPaintGachaChanceInfo	{ get { return PaintGachaChanceInfo; } }
	public ZpCSVFriendInviteRewardInfo		IfFriendInviteRewardInfo{ get { return FriendInviteRewardInfo; } }
	public ZpCSVLevelExpInfo				IfLevelExpInfo			{ get { return LevelExpInfo; } }
	public ZpCSVShopItemInfo				IfShopItemInfo			{ get { return ShopItemInfo; } }
	public ZpCSVItemSellPrice				IfItemSellPriceInfo		{ get { return ItemSellPriceInfo; } }
	public ZpCSVItemRecipeInfo				IfRecipeItemInfo		{ get { return RecipeItemInfo; } }
	public ZpCSVMagicBoxItemInfo			IfMagicBoxInfo			{ get { return MagicBoxInfo; } }
	public ZpCSVMagicItemPriceInfo			IfMagicItemPriceInfo	{ get { return MagicItemPriceInfo; } }
	public ZpCSVStatEnhanceInfo				IfStatEnhancenfo		{ get { return StatEnhanceInfo; } }
	public ZpCSVPartsUpgradePriceInfo		IfPartsUpgradePriceInfo	{ get { return PartsUpgradePriceInfo; } }
	public ZpCSVGameplayTipInfo				IfGameplayTipInfo		{ get { return GameplayTipInfo; } }
	public ZpCSVInAppStoreInfo				IfInAppStoreInfo		{ get { return InAppStoreInfo; } }
	public ZpCSVConstValueInfo				IfConstValueInfo		{ get { return ConstValueInfo; } }
	public ZpCSVConstFloatInfo				IfConstFloatInfo		{ get { return ConstFloatInfo; } }
	public ZpCSVSchoolInfo					IfSchoolInfo			{ get { return SchoolInfo; } }
	public ZpCSVRecommendShop				IfRecommendShopInfo		{ get { return RecommendShopInfo; } }
	public ZpCSVReturnEventRewardInfo		IfReturnEventRewardInfo	{ get { return ReturnEventRewardInfo; } }
	public ZpCSVTutorialTextInfo			IfTutorialTextInfo		{ get { return TutorialTextInfo; } }
	public ZpCSVCarPartsUIStats				IfUICarPartsStats		{ get { return UICarPartsStats; } }
	public ZpCSVSlangInfo					IfSlangInfo				{ get { return SlangInfo; } }
	public ZpCSVWheelRadiusInfo				IfWheelRadiusInfo		{ get { return WheelRadiusInfo; } }
	public ZpCSVAffectGachaInfo				IfAffectGachaInfo		{ get { return AffectGachaInfo; } }
	public ZpCSVRaceResultGachaInfo			IfRaceResultGachaInfo	{ get { return RaceResultGachaInfo; } }
	public ZpCSVVIPInfo						IfVIPGradeInfo			{ get { return VIPGradeInfo; } }
	public ZpCSVGachaInfo					IfGachaInfo				{ get { return GachaInfo; } }
	public ZpCSVTrackBonus					IfTrackBonus			{ get { return TrackBonus; } }
	public ZpCSVWholeNoticeMessageInfo		IfWholeNoticeMessageInfo{ get { return WholeNoticeMessageInfo; } }
	public ZpCSVSmartPopInfo				ISmartPopInfo			{ get { return SmartPopInfo; } }
	public ZpCSVSystemGuideInfo				IfSystemGuideInfo		{ get { return SystemGuideInfo; } }
	public ZpCSVElementComposeInfo			IfElementComposeInfo	{ get { return ElementComposeInfo; } }
	public ZpCSVMissionInfo					IfMissionInfo			{ get { return MissionInfo; } }
	public ZpCSVMissionAllClearRewardInfo	IfMissionAllClearRewardInfo		{ get { return MissionAllClearRewardInfo; } }
	public ZpCSVAcquisitionCourse			IfAcquisitionCourse		{ get { return AcquisitionCourse; } }
	public ZpCSVPostString					IfPostString			{ get { return PostString; } }
	public ZpCSVPartsAlchemyInfo			IfPartsAlchemyInfo		{ get { return PartsAlchemyInfo; } }
	public ZpCSVPuzzleInfo					IfPuzzleInfo			{ get { return PuzzleInfo; } }
	public ZpCSVPuzzleRewardInfo			IfPuzzleRewardInfo		{ get { return PuzzleRewardInfo; } }
	public ZpCSVRandomBoxPlayer				IfRandomBoxPlayer		{ get { return RandomBoxPlayerInfo; } }
	public ZpCSVRandomBoxItemList			IfRandomBoxItemList		{ get { return RandomBoxItemList; } }
	public ZpCSVRandomBoxEtc				IfRandomBoxEtc			{ get { return RandomBoxEtc; } }
	public ZpCSVSkillValues					IfSkillValues			{ get { return SkillValues; } }
	/// <summary>
	/// Returns the same object as the public PartsEvolutionInfo field, which callers can also reach
	/// directly.
	/// </summary>
	public ZpCSVPartsEvolution				IfPartsEvolutionInfo	{ get { return PartsEvolutionInfo; } }
	public ZpCSVLeague						IfLeague				{ get { return League; } }
	public ZpCSVCharacterPackageInfo		ICharacterPackageInfo	{ get { return CharacterPackageInfo; } }
	public ZpCSVCharacterEventSetTimerInfo	ICSVCharacterEventSetTimerInfo { get { return CSVCharacterEventSetTimerInfo; } }
	public ZpCSVInAppShop_PackageItem		IfInAppShopPackageItemInfo { get{ return InAppShopPackageItemInfo; } }
	public ZpCSVMonthFee					IfMonthFreeInfo			{ get { return MonthFreeInfo; } }
	public ZpCSVPlayEvent					IfCSVPlayEvent				{ get { return CSVPlayEvent; } }
	public ZpCSVSpecialStore				IfCSVSpecialStore		{ get { return CSVSpecialStore; } }

}

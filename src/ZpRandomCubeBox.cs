/*
 * Picks the next race item for the local vehicle or an AI vehicle from weighted tables loaded from
 * the CSV data pool. The constructor loads tier rows for each field size, four-by-fourteen weight
 * tables and two distance thresholds. Initiaize must then run to expand each weight row into a
 * 100-slot lookup array of item indices. At pick time the field size and rank choose a tier 0 to
 * 3, the local player's gap to a neighbour also chooses one of three distance bands, and a roll of
 * 0 to 99 indexes the lookup.
 */
using UnityEngine;

public class ZpRandomCubeBox {

	//점유율 최대 값
	const int m_ConstDefine100 = 100;
	//next 4,3,2,1 드래곤 러쉬 테스트
	const int m_ConstUserNumberForDragonRush = 4;
	//next 4,3,2,1 드래곤 러쉬 확률 (m_ConstUserNumberForDragonRush 하위 등수만 적용, % 값  1~99)
	const int m_ConstPercentForDragonRush = 0;

	/// <summary>
	/// Rows 0 to 3 are the TOP, HIGH, MID and LOW tiers and columns 0 to 13 are item indices; each
	/// cell is how many of the 100 lookup slots that item gets. The plain, _1 and _2 sets feed the
	/// near, middle and far distance bands in GetItemChance.
	/// </summary>
	int[,] m_ArrayChanceMulti;
	int[,] m_ArrayChanceMulti_1;
	int[,] m_ArrayChanceMulti_2;
	
	/// <summary>
	/// Same layout as the Multi tables, used instead of them when the game manager reports team
	/// mode at Initiaize time.
	/// </summary>
	int[,] m_ArrayChanceTeam;
	int[,] m_ArrayChanceTeam_1;
	int[,] m_ArrayChanceTeam_2;
	
	/// <summary>
	/// AI weight tables, solo and team; AI picks use a single set with no distance bands.
	/// </summary>
	int[,] m_ArrayChanceAI;
	int[,] m_ArrayChanceAITeam;
	
	/// <summary>
	/// Entry k of m_ItemChanceLevelN is the tier, 0 to 3, given to rank k+1 when N vehicles race.
	/// </summary>
	int[] m_ItemChanceLevel1;
	int[] m_ItemChanceLevel2;
	int[] m_ItemChanceLevel3;
	int[] m_ItemChanceLevel4;
	int[] m_ItemChanceLevel5;
	int[] m_ItemChanceLevel6;
	int[] m_ItemChanceLevel7;
	int[] m_ItemChanceLevel8;

	/// <summary>
	/// Lookup arrays filled by Initiaize; a roll r in 0..99 yields item index m_Chance*[r], so each
	/// slot is one percent. The suffixes match the weight-table sets.
	/// </summary>
	int[] m_Chance0 = new int[m_ConstDefine100];
	int[] m_Chance1 = new int[m_ConstDefine100];
	int[] m_Chance2 = new int[m_ConstDefine100];
	int[] m_Chance3 = new int[m_ConstDefine100];
	
	int[] m_Chance0_1 = new int[m_ConstDefine100];
	int[] m_Chance1_1 = new int[m_ConstDefine100];
	int[] m_Chance2_1 = new int[m_ConstDefine100];
	int[] m_Chance3_1 = new int[m_ConstDefine100];
	
	int[] m_Chance0_2 = new int[m_ConstDefine100];
	int[] m_Chance1_2 = new int[m_ConstDefine100];
	int[] m_Chance2_2 = new int[m_ConstDefine100];
	int[] m_Chance3_2 = new int[m_ConstDefine100];
	
	int[] m_ChanceAI0 = new int[m_ConstDefine100];
	int[] m_ChanceAI1 = new int[m_ConstDefine100];
	int[] m_ChanceAI2 = new int[m_ConstDefine100];
	int[] m_ChanceAI3 = new int[m_ConstDefine100];
	
	/// <summary>
	/// Band thresholds for the gap to the neighbouring car, compared in GetItemChance.
	/// </summary>
	float FirstDistance;
	float SecondDistance;

	int m_iCurrentTrackID;
	/// <summary>
	/// Set when the track ID is one of the two IDs checked in the constructor; switches
	/// CheckItemDistance to the exception-track distance query.
	/// </summary>
	bool m_bOnExceptionTrack;

	/// <summary>
	/// One-shot override for the local player's next random pick; END means none is pending.
	/// </summary>
	BMItemType m_NextItemForLocal = BMItemType.END;

	#region CONSTRUCTOR
	/// <summary>
	/// The setters are independent of each other, but all must finish before Initiaize reads the
	/// tables. Without a game manager m_iCurrentTrackID stays 0, so the exception flag stays false.
	/// </summary>
	public ZpRandomCubeBox()
	{
		m_ItemChanceLevel1 = new int[1];
		m_ItemChanceLevel2 = new int[2];
		m_ItemChanceLevel3 = new int[3];
		m_ItemChanceLevel4 = new int[4];
		m_ItemChanceLevel5 = new int[5];
		m_ItemChanceLevel6 = new int[6];
		m_ItemChanceLevel7 = new int[7];
		m_ItemChanceLevel8 = new int[8];
		
		m_ArrayChanceMulti = new int[4, 14];
		m_ArrayChanceMulti_1 = new int[4, 14];
		m_ArrayChanceMulti_2 = new int[4, 14];
		m_ArrayChanceTeam = new int[4, 14];
		m_ArrayChanceTeam_1 = new int[4, 14];
		m_ArrayChanceTeam_2 = new int[4, 14];
		m_ArrayChanceAI = new int[4, 14];
		m_ArrayChanceAITeam = new int[4, 14];
		
		SetItemChanceLevel();
		SetItemPlayList();
		SetItemPlayList_1();
		SetItemPlayList_2();
		SetItemAIList();
		SetItemEtc();
		
		if( ZpGameGlobals.m_ScriptGM )
		{
			m_iCurrentTrackID = ZpGameGlobals.m_ScriptGM.GetCurrentTrackID();
		}

		if( m_iCurrentTrackID == 80500001 ||
			m_iCurrentTrackID == 80500003 )
		{
			m_bOnExceptionTrack = true;
		}
	}	

	/// <summary>
	/// Kept until the next DetermineItem call that reaches the roll, which uses it in place of the
	/// roll and then clears it; AI picks ignore it.
	/// </summary>
	public void SetNextItemBoxLocal( BMItemType InType )
	{
		m_NextItemForLocal = InType;
	}

	#endregion


	#region SETTER METHOD
	/// <summary>
	/// The CSV row for field size N is 1-based; subtracting 1 gives the 0-based tier index used by
	/// the picks. Example: a row 1,2,4 for three vehicles stores 0,1,3, so third place draws from
	/// the LOW tier. Each row must hold at least N values or the indexing throws.
	/// </summary>
	public void SetItemChanceLevel()
	{
		int i = 0;	//for문 카운트
		System.Collections.Generic.List<int> Templist = null;
		
		i = m_ItemChanceLevel1.Length;
		Templist = ZpGlobals.s_ScriptCSVDataPool.IfRandomBoxPlayer.GetRandomBoxPlayer(1);
		for(int j = 0 ; j < i ; j++)
		{
			m_ItemChanceLevel1[j] = (Templist[j]-1);
		}
		
		i = m_ItemChanceLevel2.Length;
		Templist = ZpGlobals.s_ScriptCSVDataPool.IfRandomBoxPlayer.GetRandomBoxPlayer(2);
		for(int j = 0 ; j < i ; j++)
		{
			m_ItemChanceLevel2[j] = (Templist[j]-1);
		}
		
		i = m_ItemChanceLevel3.Length;
		Templist = ZpGlobals.s_ScriptCSVDataPool.IfRandomBoxPlayer.GetRandomBoxPlayer(3);
		for(int j = 0 ; j < i ; j++)
		{
			m_ItemChanceLevel3[j] = (Templist[j]-1);
		}
		
		i = m_ItemChanceLevel4.Length;
		Templist = ZpGlobals.s_ScriptCSVDataPool.IfRandomBoxPlayer.GetRandomBoxPlayer(4);
		for(int j = 0 ; j < i ; j++)
		{
			m_ItemChanceLevel4[j] = (Templist[j]-1);
		}
		
		i = m_ItemChanceLevel5.Length;
		Templist = ZpGlobals.s_ScriptCSVDataPool.IfRandomBoxPlayer.GetRandomBoxPlayer(5);
		for(int j = 0 ; j < i ; j++)
		{
			m_ItemChanceLevel5[j] = (Templist[j]-1);
		}
		
		i = m_ItemChanceLevel6.Length;
		Templist = ZpGlobals.s_ScriptCSVDataPool.IfRandomBoxPlayer.GetRandomBoxPlayer(6);
		for(int j = 0 ; j < i ; j++)
		{
			m_ItemChanceLevel6[j] = (Templist[j]-1);
		}
		
		i = m_ItemChanceLevel7.Length;
		Templist = ZpGlobals.s_ScriptCSVDataPool.IfRandomBoxPlayer.GetRandomBoxPlayer(7);
		for(int j = 0 ; j < i ; j++)
		{
			m_ItemChanceLevel7[j] = (Templist[j]-1);
		}
		
		i = m_ItemChanceLevel8.Length;
		Templist = ZpGlobals.s_ScriptCSVDataPool.IfRandomBoxPlayer.GetRandomBoxPlayer(8);
		for(int j = 0 ; j < i ; j++)
		{
			m_ItemChanceLevel8[j] = (Templist[j]-1);
		}
	}

	/// <summary>
	/// Copies the first 14 values of each named CSV list into one table row, so each list needs at
	/// least 14 entries. The row order TOP, HIGH, MID, LOW fixes what tier indices 0 to 3 mean.
	/// </summary>
	public void SetItemPlayList()
	{
		System.Collections.Generic.List<int> Templist = null;
		
		// 0
		Templist = ZpGlobals.s_ScriptCSVDataPool.IfRandomBoxItemList.GetRandomBoxItemList("Multi_TOP");
		for(int i = 0 ; i < 14 ; i ++)
		{
			m_ArrayChanceMulti[0,i] = Templist[i];
		}
		
		// 1
		Templist = ZpGlobals.s_ScriptCSVDataPool.IfRandomBoxItemList.GetRandomBoxItemList("Multi_HIGH");
		for(int i = 0 ; i < 14 ; i ++)
		{
			m_ArrayChanceMulti[1,i] = Templist[i];
		}
		
		// 2
		Templist = ZpGlobals.s_ScriptCSVDataPool.IfRandomBoxItemList.GetRandomBoxItemList("Multi_MID");
		for(int i = 0 ; i < 14 ; i ++)
		{
			m_ArrayChanceMulti[2,i] = Templist[i];
		}
		
		// 3
		Templist = ZpGlobals.s_ScriptCSVDataPool.IfRandomBoxItemList.GetRandomBoxItemList("Multi_LOW");
		for(int i = 0 ; i < 14 ; i ++)
		{
			m_ArrayChanceMulti[3,i] = Templist[i];
		}
		
		//0.1.2.3 Multi Team
		
		// 0
		Templist = ZpGlobals.s_ScriptCSVDataPool.IfRandomBoxItemList.GetRandomBoxItemList("MultiTeam_TOP");
		for(int i = 0 ; i < 14 ; i ++)
		{
			m_ArrayChanceTeam[0,i] = Templist[i];
		}
		
		// 1
		Templist = ZpGlobals.s_ScriptCSVDataPool.IfRandomBoxItemList.GetRandomBoxItemList("MultiTeam_HIGH");
		for(int i = 0 ; i < 14 ; i ++)
		{
			m_ArrayChanceTeam[1,i] = Templist[i];
		}
		
		// 2
		Templist = ZpGlobals.s_ScriptCSVDataPool.IfRandomBoxItemList.GetRandomBoxItemList("MultiTeam_MID");
		for(int i = 0 ; i < 14 ; i ++)
		{
			m_ArrayChanceTeam[2,i] = Templist[i];
		}
		
		// 3
		Templist = ZpGlobals.s_ScriptCSVDataPool.IfRandomBoxItemList.GetRandomBoxItemList("MultiTeam_LOW");
		for(int i = 0 ; i < 14 ; i ++)
		{
			m_ArrayChanceTeam[3,i] = Templist[i];
		}
	}

	/// <summary>
	/// Same as SetItemPlayList, but for the middle distance band, read from the ID1 lists.
	/// </summary>
	public void SetItemPlayList_1()
	{
		System.Collections.Generic.List<int> Templist = null;
		
		// 0
		Templist = ZpGlobals.s_ScriptCSVDataPool.IfRandomBoxItemList.GetRandomBoxItemList("Multi_TOP_ID1");
		for(int i = 0 ; i < 14 ; i ++)
		{
			m_ArrayChanceMulti_1[0,i] = Templist[i];
		}
		
		// 1
		Templist = ZpGlobals.s_ScriptCSVDataPool.IfRandomBoxItemList.GetRandomBoxItemList("Multi_HIGH_ID1");
		for(int i = 0 ; i < 14 ; i ++)
		{
			m_ArrayChanceMulti_1[1,i] = Templist[i];
		}
		
		// 2
		Templist = ZpGlobals.s_ScriptCSVDataPool.IfRandomBoxItemList.GetRandomBoxItemList("Multi_MID_ID1");
		for(int i = 0 ; i < 14 ; i ++)
		{
			m_ArrayChanceMulti_1[2,i] = Templist[i];
		}
		
		// 3
		Templist = ZpGlobals.s_ScriptCSVDataPool.IfRandomBoxItemList.GetRandomBoxItemList("Multi_LOW_ID1");
		for(int i = 0 ; i < 14 ; i ++)
		{
			m_ArrayChanceMulti_1[3,i] = Templist[i];
		}
		
		//0.1.2.3 Multi Team
		
		// 0
		Templist = ZpGlobals.s_ScriptCSVDataPool.IfRandomBoxItemList.GetRandomBoxItemList("MultiTeam_TOP_ID1");
		for(int i = 0 ; i < 14 ; i ++)
		{
			m_ArrayChanceTeam_1[0,i] = Templist[i];
		}
		
		// 1
		Templist = ZpGlobals.s_ScriptCSVDataPool.IfRandomBoxItemList.GetRandomBoxItemList("MultiTeam_HIGH_ID1");
		for(int i = 0 ; i < 14 ; i ++)
		{
			m_ArrayChanceTeam_1[1,i] = Templist[i];
		}
		
		// 2
		Templist = ZpGlobals.s_ScriptCSVDataPool.IfRandomBoxItemList.GetRandomBoxItemList("MultiTeam_MID_ID1");
		for(int i = 0 ; i < 14 ; i ++)
		{
			m_ArrayChanceTeam_1[2,i] = Templist[i];
		}
		
		// 3
		Templist = ZpGlobals.s_ScriptCSVDataPool.IfRandomBoxItemList.GetRandomBoxItemList("MultiTeam_LOW_ID1");
		for(int i = 0 ; i < 14 ; i ++)
		{
			m_ArrayChanceTeam_1[3,i] = Templist[i];
		}
	}

	/// <summary>
	/// Same again for the far distance band, read from the ID2 lists.
	/// </summary>
	public void SetItemPlayList_2()
	{
		System.Collections.Generic.List<int> Templist = null;
		
		// 0
		Templist = ZpGlobals.s_ScriptCSVDataPool.IfRandomBoxItemList.GetRandomBoxItemList("Multi_TOP_ID2");
		for(int i = 0 ; i < 14 ; i ++)
		{
			m_ArrayChanceMulti_2[0,i] = Templist[i];
		}
		
		// 1
		Templist = ZpGlobals.s_ScriptCSVDataPool.IfRandomBoxItemList.GetRandomBoxItemList("Multi_HIGH_ID2");
		for(int i = 0 ; i < 14 ; i ++)
		{
			m_ArrayChanceMulti_2[1,i] = Templist[i];
		}
		
		// 2
		Templist = ZpGlobals.s_ScriptCSVDataPool.IfRandomBoxItemList.GetRandomBoxItemList("Multi_MID_ID2");
		for(int i = 0 ; i < 14 ; i ++)
		{
			m_ArrayChanceMulti_2[2,i] = Templist[i];
		}
		
		// 3
		Templist = ZpGlobals.s_ScriptCSVDataPool.IfRandomBoxItemList.GetRandomBoxItemList("Multi_LOW_ID2");
		for(int i = 0 ; i < 14 ; i ++)
		{
			m_ArrayChanceMulti_2[3,i] = Templist[i];
		}
		
		//0.1.2.3 Multi Team
		
		// 0
		Templist = ZpGlobals.s_ScriptCSVDataPool.IfRandomBoxItemList.GetRandomBoxItemList("MultiTeam_TOP_ID2");
		for(int i = 0 ; i < 14 ; i ++)
		{
			m_ArrayChanceTeam_2[0,i] = Templist[i];
		}
		
		// 1
		Templist = ZpGlobals.s_ScriptCSVDataPool.IfRandomBoxItemList.GetRandomBoxItemList("MultiTeam_HIGH_ID2");
		for(int i = 0 ; i < 14 ; i ++)
		{
			m_ArrayChanceTeam_2[1,i] = Templist[i];
		}
		
		// 2
		Templist = ZpGlobals.s_ScriptCSVDataPool.IfRandomBoxItemList.GetRandomBoxItemList("MultiTeam_MID_ID2");
		for(int i = 0 ; i < 14 ; i ++)
		{
			m_ArrayChanceTeam_2[2,i] = Templist[i];
		}
		
		// 3
		Templist = ZpGlobals.s_ScriptCSVDataPool.IfRandomBoxItemList.GetRandomBoxItemList("MultiTeam_LOW_ID2");
		for(int i = 0 ; i < 14 ; i ++)
		{
			m_ArrayChanceTeam_2[3,i] = Templist[i];
		}
	}

	/// <summary>
	/// AI rows come from the AI and AITeam lists; there is only one set because AI picks ignore
	/// distance.
	/// </summary>
	public void SetItemAIList()
	{
		System.Collections.Generic.List<int> Templist = null;
		
		// 0
		Templist = ZpGlobals.s_ScriptCSVDataPool.IfRandomBoxItemList.GetRandomBoxItemList("AI_TOP");
		for(int i = 0 ; i < 14 ; i ++)
		{
			m_ArrayChanceAI[0,i] = Templist[i];
		}
		
		// 1
		Templist = ZpGlobals.s_ScriptCSVDataPool.IfRandomBoxItemList.GetRandomBoxItemList("AI_HIGH");
		for(int i = 0 ; i < 14 ; i ++)
		{
			m_ArrayChanceAI[1,i] = Templist[i];
		}
		
		// 2
		Templist = ZpGlobals.s_ScriptCSVDataPool.IfRandomBoxItemList.GetRandomBoxItemList("AI_MID");
		for(int i = 0 ; i < 14 ; i ++)
		{
			m_ArrayChanceAI[2,i] = Templist[i];
		}
		
		// 3
		Templist = ZpGlobals.s_ScriptCSVDataPool.IfRandomBoxItemList.GetRandomBoxItemList("AI_LOW");
		for(int i = 0 ; i < 14 ; i ++)
		{
			m_ArrayChanceAI[3,i] = Templist[i];
		}
		
		//0.1.2.3 AI Team
		
		// 0
		Templist = ZpGlobals.s_ScriptCSVDataPool.IfRandomBoxItemList.GetRandomBoxItemList("AITeam_TOP");
		for(int i = 0 ; i < 14 ; i ++)
		{
			m_ArrayChanceAITeam[0,i] = Templist[i];
		}
		
		// 1
		Templist = ZpGlobals.s_ScriptCSVDataPool.IfRandomBoxItemList.GetRandomBoxItemList("AITeam_HIGH");
		for(int i = 0 ; i < 14 ; i ++)
		{
			m_ArrayChanceAITeam[1,i] = Templist[i];
		}
		
		// 2
		Templist = ZpGlobals.s_ScriptCSVDataPool.IfRandomBoxItemList.GetRandomBoxItemList("AITeam_MID");
		for(int i = 0 ; i < 14 ; i ++)
		{
			m_ArrayChanceAITeam[2,i] = Templist[i];
		}
		
		// 3
		Templist = ZpGlobals.s_ScriptCSVDataPool.IfRandomBoxItemList.GetRandomBoxItemList("AITeam_LOW");
		for(int i = 0 ; i < 14 ; i ++)
		{
			m_ArrayChanceAITeam[3,i] = Templist[i];
		}
	}

	/// <summary>
	/// The middle band in GetItemChance is reachable only when FirstDistance is below
	/// SecondDistance.
	/// </summary>
	public void SetItemEtc()
	{
		FirstDistance = ZpGlobals.s_ScriptCSVDataPool.IfRandomBoxEtc.GetRandomBoxDistance(1);
		SecondDistance = ZpGlobals.s_ScriptCSVDataPool.IfRandomBoxEtc.GetRandomBoxDistance(2);
	}
	#endregion

	#region INITIALIZE METHOD

	// 아이템 나누기 초기화를 할 메소드.
	public void Initiaize()
	{
		// Requires ZpGameGlobals.m_ScriptGM to be set, since each Init method calls IsTeamMode on
		// it. Solo or team tables are fixed at this call, so it must run again if the mode
		// changes.
		InitPlayerChance();
		InitPlayerChance_1();
		InitPlayerChance_2();
		InitAIChance();
	}
	
	/// <summary>
	/// Each tier row is expanded into its lookup array: item index i is written into weight[i]
	/// consecutive slots, starting where the previous item ended. Example: weights 30, 70 and then
	/// zeros give slots 0-29 = 0 and 30-99 = 1. A row sum above 100 runs past the array and throws;
	/// slots past a smaller sum keep their earlier contents, which are zero on the first run.
	/// </summary>
	public void InitPlayerChance()
	{
		int j = 0;
		int kj = 0;
		
		for(int i = 0 ; i<14 ; i++)
		{
			kj = 0;
			if(!ZpGameGlobals.m_ScriptGM.IsTeamMode())
			{
				kj = m_ArrayChanceMulti[0,i];
			}
			else
			{
				kj = m_ArrayChanceTeam[0,i];
			}
			for(int j1 = 0 ; j1 < kj ; j1 ++ )
			{
				m_Chance0[j] = i;
				j++;
			}
		}
		
		// j restarts at 0 so that each tier fills its own array from slot 0.
		j=0;
		for(int i = 0 ; i<14 ; i++)
		{
			kj = 0;
			if(!ZpGameGlobals.m_ScriptGM.IsTeamMode())
			{
				kj = m_ArrayChanceMulti[1,i];
			}
			else
			{
				kj = m_ArrayChanceTeam[1,i];
			}
			for(int j1 = 0 ; j1 < kj ; j1 ++ )
			{
				m_Chance1[j] = i;
				j++;
			}
		}
		
		j=0;
		for(int i = 0 ; i<14 ; i++)
		{
			kj = 0;
			if(!ZpGameGlobals.m_ScriptGM.IsTeamMode())
			{
				kj = m_ArrayChanceMulti[2,i];
			}
			else
			{
				kj = m_ArrayChanceTeam[2,i];
			}
			for(int j1 = 0 ; j1 < kj ; j1 ++ )
			{
				m_Chance2[j] = i;
				j++;
			}
		}
		
		j=0;
		for(int i = 0 ; i<14 ; i++)
		{
			kj = 0;
			if(!ZpGameGlobals.m_ScriptGM.IsTeamMode())
			{
				kj = m_ArrayChanceMulti[3,i];
			}
			else
			{
				kj = m_ArrayChanceTeam[3,i];
			}
			for(int j1 = 0 ; j1 < kj ; j1 ++ )
			{
				m_Chance3[j] = i;
				j++;
			}
		}
	}
	
	/// <summary>
	/// Same expansion for the middle-band arrays.
	/// </summary>
	public void InitPlayerChance_1()
	{
		int j = 0;
		int kj = 0;
		
		for(int i = 0 ; i<14 ; i++)
		{
			kj = 0;
			if(!ZpGameGlobals.m_ScriptGM.IsTeamMode())
			{
				kj = m_ArrayChanceMulti_1[0,i];
			}
			else
			{
				kj = m_ArrayChanceTeam_1[0,i];
			}
			for(int j1 = 0 ; j1 < kj ; j1 ++ )
			{
				m_Chance0_1[j] = i;
				j++;
			}
		}
		
		j=0;
		for(int i = 0 ; i<14 ; i++)
		{
			kj = 0;
			if(!ZpGameGlobals.m_ScriptGM.IsTeamMode())
			{
				kj = m_ArrayChanceMulti_1[1,i];
			}
			else
			{
				kj = m_ArrayChanceTeam_1[1,i];
			}
			for(int j1 = 0 ; j1 < kj ; j1 ++ )
			{
				m_Chance1_1[j] = i;
				j++;
			}
		}
		
		j=0;
		for(int i = 0 ; i<14 ; i++)
		{
			kj = 0;
			if(!ZpGameGlobals.m_ScriptGM.IsTeamMode())
			{
				kj = m_ArrayChanceMulti_1[2,i];
			}
			else
			{
				kj = m_ArrayChanceTeam_1[2,i];
			}
			for(int j1 = 0 ; j1 < kj ; j1 ++ )
			{
				m_Chance2_1[j] = i;
				j++;
			}
		}
		
		j=0;
		for(int i = 0 ; i<14 ; i++)
		{
			kj = 0;
			if(!ZpGameGlobals.m_ScriptGM.IsTeamMode())
			{
				kj = m_ArrayChanceMulti_1[3,i];
			}
			else
			{
				kj = m_ArrayChanceTeam_1[3,i];
			}
			for(int j1 = 0 ; j1 < kj ; j1 ++ )
			{
				m_Chance3_1[j] = i;
				j++;
			}
		}
	}
	
	/// <summary>
	/// Same expansion for the far-band arrays.
	/// </summary>
	public void InitPlayerChance_2()
	{
		int j = 0;
		int kj = 0;
		
		for(int i = 0 ; i<14 ; i++)
		{
			kj = 0;
			if(!ZpGameGlobals.m_ScriptGM.IsTeamMode())
			{
				kj = m_ArrayChanceMulti_2[0,i];
			}
			else
			{
				kj = m_ArrayChanceTeam_2[0,i];
			}
			for(int j1 = 0 ; j1 < kj ; j1 ++ )
			{
				m_Chance0_2[j] = i;
				j++;
			}
		}
		
		j=0;
		for(int i = 0 ; i<14 ; i++)
		{
			kj = 0;
			if(!ZpGameGlobals.m_ScriptGM.IsTeamMode())
			{
				kj = m_ArrayChanceMulti_2[1,i];
			}
			else
			{
				kj = m_ArrayChanceTeam_2[1,i];
			}
			for(int j1 = 0 ; j1 < kj ; j1 ++ )
			{
				m_Chance1_2[j] = i;
				j++;
			}
		}
		
		j=0;
		for(int i = 0 ; i<14 ; i++)
		{
			kj = 0;
			if(!ZpGameGlobals.m_ScriptGM.IsTeamMode())
			{
				kj = m_ArrayChanceMulti_2[2,i];
			}
			else
			{
				kj = m_ArrayChanceTeam_2[2,i];
			}
			for(int j1 = 0 ; j1 < kj ; j1 ++ )
			{
				m_Chance2_2[j] = i;
				j++;
			}
		}
		
		j=0;
		for(int i = 0 ; i<14 ; i++)
		{
			kj = 0;
			if(!ZpGameGlobals.m_ScriptGM.IsTeamMode())
			{
				kj = m_ArrayChanceMulti_2[3,i];
			}
			else
			{
				kj = m_ArrayChanceTeam_2[3,i];
			}
			for(int j1 = 0 ; j1 < kj ; j1 ++ )
			{
				m_Chance3_2[j] = i;
				j++;
			}
		}
	}

	/// <summary>
	/// Same expansion into the AI lookup arrays, using the AITeam rows in team mode.
	/// </summary>
	public void InitAIChance()
	{
		int j = 0;
		int kj = 0;
		
		//AI
		//AI Normal
		j = 0;
		for(int i = 0 ; i<14 ; i++)
		{
			kj = 0;
			if(!ZpGameGlobals.m_ScriptGM.IsTeamMode())
			{
				kj = m_ArrayChanceAI[0,i];
			}
			else
			{
				kj = m_ArrayChanceAITeam[0,i];
			}
			for(int j1 = 0 ; j1 < kj ; j1 ++ )
			{
				m_ChanceAI0[j] = i;
				j++;
			}
		}
		
		j=0;
		for(int i = 0 ; i<14 ; i++)
		{
			kj = 0;
			if(!ZpGameGlobals.m_ScriptGM.IsTeamMode())
			{
				kj = m_ArrayChanceAI[1,i];
			}
			else
			{
				kj = m_ArrayChanceAITeam[1,i];
			}
			for(int j1 = 0 ; j1 < kj ; j1 ++ )
			{
				m_ChanceAI1[j] = i;
				j++;
			}
		}
		
		j=0;
		for(int i = 0 ; i<14 ; i++)
		{
			kj = 0;
			if(!ZpGameGlobals.m_ScriptGM.IsTeamMode())
			{
				kj = m_ArrayChanceAI[2,i];
			}
			else
			{
				kj = m_ArrayChanceAITeam[2,i];
			}
			for(int j1 = 0 ; j1 < kj ; j1 ++ )
			{
				m_ChanceAI2[j] = i;
				j++;
			}
		}
		
		j=0;
		for(int i = 0 ; i<14 ; i++)
		{
			kj = 0;
			if(!ZpGameGlobals.m_ScriptGM.IsTeamMode())
			{
				kj = m_ArrayChanceAI[3,i];
			}
			else
			{
				kj = m_ArrayChanceAITeam[3,i];
			}
			for(int j1 = 0 ; j1 < kj ; j1 ++ )
			{
				m_ChanceAI3[j] = i;
				j++;
			}
		}			
	}
	
	#endregion

	#region OTHER METHOD

	public void DetermineItemAI( ZpVehicleBase InVehicle, BMItemType InItemType )
	{
		// Nothing happens while the vehicle already holds an item. A concrete InItemType is
		// granted as it is; END asks for a random pick by tier.
		if( InVehicle.CheckRaceItemNull() == false )
		{
			return;
		}

		int Count = 6;
 
		Count = ZpGameGlobals.m_ScriptGM.CountVehicles();

		if( InItemType != BMItemType.END )
		{
			InVehicle.AddRaceingItemDelayed( InItemType );
			return;
		}
		
		int[] Level = null;
		
		// CountVehicles must return 1 to 8, since there is one tier row for each field size.
		if( Count == 1 )
		{
			Level = m_ItemChanceLevel1;
		}
		else if( Count == 2 )
		{
			Level = m_ItemChanceLevel2;
		}
		else if( Count == 3 )
		{
			Level = m_ItemChanceLevel3;
		}
		else if( Count == 4 )
		{
			Level = m_ItemChanceLevel4;
		}
		else if( Count == 5 )
		{
			Level = m_ItemChanceLevel5;
		}
		else if( Count == 6 )
		{
			Level = m_ItemChanceLevel6;
		}
		else if( Count == 7 )
		{
			Level = m_ItemChanceLevel7;
		}
		else if( Count == 8 )
		{
			Level = m_ItemChanceLevel8;
		}
		
		int vehicleRank = InVehicle.m_RankCurrent;
		// Rank is 1-based, so rank-1 indexes the row, and the clamp keeps out-of-range ranks on
		// the first or last entry. Example: with 4 vehicles, rank 4 gives index 3 of
		// m_ItemChanceLevel4.
		int RankCheck = Level[Mathf.Clamp((vehicleRank-1),0,Count-1)];

		// distance betryween front and back 
		CheckItemDistance( vehicleRank, Count, InVehicle );
		
		// The AI pick depends only on the tier, which must be 0 to 3.
		int[] ListToDetermine = null;
		
		if( RankCheck == 0 )
		{
			ListToDetermine = m_ChanceAI0;
		}
		else if( RankCheck == 1 )
		{
			ListToDetermine = m_ChanceAI1;
		}
		else if( RankCheck == 2 )
		{
			ListToDetermine = m_ChanceAI2;
		}
		else if( RankCheck == 3 )
		{
			ListToDetermine = m_ChanceAI3;
		}
		
		// Unity's integer Random.Range excludes the upper bound, so Percent runs 0 to 99 and each
		// lookup slot carries one percent.
		int Percent = Random.Range( 0,m_ConstDefine100 );
		
		// The stored item index is cast straight to BMItemType, so the column order in the weight
		// tables must match the enum order.
		BMItemType ItemTypeDetermined = (BMItemType)ListToDetermine[Percent];
		
		InVehicle.AddRaceingItemDelayed( ItemTypeDetermined );
	}

	// 아이템 확률 정하는 함수
	public void DetermineItem(BMItemType InItemType)
	{
		// Local-player counterpart of DetermineItemAI that also picks a distance band. When the
		// scene manager's overwrite flag is set, the local vehicle's overlap processing runs
		// before the held-item check, so that check sees its result.
		if( ZpGlobals.SceneM )
		{
			if( ZpGlobals.SceneM.m_isRandomBoxOverWrite )
			{
				ZpGameGlobals.GetVehicleLOCAL().RacingItemOverlapProcess();
			}
		}

		if( ZpGameGlobals.GetVehicleLOCAL().CheckRaceItemNull() == false )
		{
			return;
		}

		int count = ZpGameGlobals.m_ScriptGM.CountVehicles();
		
		// A concrete InItemType is granted directly and leaves any pending override untouched.
		if( InItemType != BMItemType.END )
		{
			ZpGameGlobals.GetVehicleLOCAL().AddRaceingItemDelayed( InItemType );
			return;
		}
		
		int[] level = null;
		
		if( count == 1 )
		{
			level = m_ItemChanceLevel1;
		}
		else if( count == 2 )
		{
			level = m_ItemChanceLevel2;
		}
		else if( count == 3 )
		{
			level = m_ItemChanceLevel3;
		}
		else if( count == 4 )
		{
			level = m_ItemChanceLevel4;
		}
		else if( count == 5 )
		{
			level = m_ItemChanceLevel5;
		}
		else if( count == 6 )
		{
			level = m_ItemChanceLevel6;
		}
		else if( count == 7 )
		{
			level = m_ItemChanceLevel7;
		}
		else if( count == 8 )
		{
			level = m_ItemChanceLevel8;
		}
		
		int vehicleRank = ZpGameGlobals.GetVehicleLOCAL().m_RankCurrent;
		int rankCheck = level[Mathf.Clamp((vehicleRank-1),0,count-1)];

		// The gap is to the car ahead, or to second place when leading. A result of 0 means no
		// comparison was possible, and it falls in the near band whenever FirstDistance is not
		// negative.
		float distance = CheckItemDistance( vehicleRank, count, ZpGameGlobals.GetVehicleLOCAL() );

		//파트3의 최종 처리 끝판왕함수 GetItemChance발동!!

		int[] listToDetermine = GetItemChance( rankCheck , distance);
		
		BMItemType itemTypeDetermined;
		
		// The override beats the roll and is cleared right after, so it applies to exactly one
		// pick.
		if( m_NextItemForLocal == BMItemType.END )
		{
			int percent = Random.Range( 0, m_ConstDefine100);
			itemTypeDetermined = (BMItemType)listToDetermine[percent];
		}
		else
		{
			itemTypeDetermined = m_NextItemForLocal;

			m_NextItemForLocal = BMItemType.END;
		}
				
		ZpGameGlobals.GetVehicleLOCAL().AddRaceingItemDelayed( itemTypeDetermined );
	}

	/// <summary>
	/// The leader is measured against second place; any other rank is measured against the car one
	/// place ahead. Returns 0 when there is no game manager, when the count is below 1 for rank 1,
	/// or when no vehicle holds the compared rank.
	/// </summary>
	public float CheckItemDistance( int InRank, int InCount, 
									ZpVehicleBase InVehicle )
	{
		if( ZpGameGlobals.m_ScriptGM == null )
		{
			return 0.0f ; 
		}
		
		ZpVehicleBase frontVehicle = null;
		
		if( InRank == 1 )
		{
			if( InCount < InRank )
			{
				// In case that it is the number one in solo racing.
				return 0.0f ; 
			}
			
			// distance distradcting 2nd place from 1st place
			frontVehicle = ZpGameGlobals.m_ScriptGM.GetVehicleFromCurrentRank(InRank + 1);
		}
		else
		{	// Distance distracting (current) vehicle from previous vehicle
			frontVehicle = ZpGameGlobals.m_ScriptGM.GetVehicleFromCurrentRank(InRank - 1);
		}
		
		if( frontVehicle == null )
		{
			return 0.0f;
		}
		
		float distance = 0.0f;

		// The two tracks flagged in the constructor use a separate distance query; all other
		// tracks measure along the road.
		if( m_bOnExceptionTrack )
		{
			distance = ZpGameGlobals.m_ScriptGM.GetDistanceAtExceptionTrack( true, InVehicle, frontVehicle );
		}
		else
		{
			distance = ZpGameGlobals.m_ScriptGM.GetDistanceByRoadDistance( true, InVehicle, frontVehicle );
		}
		
		return distance;
	}

	// 아이템 확률 처리 3.
	public int[] GetItemChance(int InIndex, float InDistance)
	{
		// Chooses the lookup array by distance band and then by tier. Example with FirstDistance
		// 50 and SecondDistance 150: 50 picks the plain set, 100 the _1 set and 150 the _2 set. A
		// tier outside 0 to 3 returns null.
		int[] level = null;
		
		if( InDistance <= FirstDistance )
		{
			if( InIndex == 0 )
			{
				level = m_Chance0;
			}
			else if( InIndex == 1 )
			{
				level = m_Chance1;
			}
			else if( InIndex == 2 )
			{
				level = m_Chance2;
			}
			else if( InIndex == 3 )
			{
				level = m_Chance3;
			}
		}
		else if( InDistance >= FirstDistance && InDistance < SecondDistance )
		{
			if( InIndex == 0 )
			{
				level = m_Chance0_1;
			}
			else if( InIndex == 1 )
			{
				level = m_Chance1_1;
			}
			else if( InIndex == 2 )
			{
				level = m_Chance2_1;
			}
			else if( InIndex == 3 )
			{
				level = m_Chance3_1;
			}
		}
		else if( InDistance >= SecondDistance )
		{
			if( InIndex == 0 )
			{
				level = m_Chance0_2;
			}
			else if( InIndex == 1 )
			{
				level = m_Chance1_2;
			}
			else if( InIndex == 2 )
			{
				level = m_Chance2_2;
			}
			else if( InIndex == 3 )
			{
				level = m_Chance3_2;
			}
		}
		
		return level;
	}
	
	#endregion
}

/// <summary>
/// Holds two consumable item slots for a race, each as a table ID, an item type and an upgrade flag
/// read from ZpItemDB. Create is the only way to build one, since the constructor is private. It
/// looks up the type only for IDs above zero, leaves END for the rest, and stores both IDs exactly
/// as passed in.
/// </summary>
public class ZpConsumeItemsRace
{
	public int	m_ConsumeID_0;
	public int	m_ConsumeID_1;
	public bool	m_Upgraded_0;
	public bool m_Upgraded_1;
	public BMItemType m_Item_0;
	public BMItemType m_Item_1;

	private ZpConsumeItemsRace()
	{
		m_ConsumeID_0	= 0;
		m_ConsumeID_0	= 1;
		m_Upgraded_0	= false;
		m_Upgraded_1	= false;
		
		m_Item_0		= BMItemType.END;
		m_Item_1		= BMItemType.END;
	}
	
	/// <summary>
	/// Reads the item-type string for the ID from the item DB and parses it into BMItemType. A
	/// parse failure is logged and returns END, so callers see END both for an empty slot and for
	/// an unreadable type.
	/// </summary>
	private static BMItemType	GetTypeFromTableID( int InID )
	{
		string	s_type	= (string)ZpItemDB.Instance.GetItemDB( InID, KEY_ITEMDB.s_ItemType.ToString() );
		
		BMItemType	an_type = BMItemType.END;
		
		try
		{
			an_type	= ZpUtility.ParsingStringToEnumType<BMItemType>( s_type );
		}
		catch( System.Exception _e )
		{
			an_type	= BMItemType.END;
			
			UnityEngine.Debug.LogError( _e.Message );
			UnityEngine.Debug.LogError( _e.StackTrace );				
		}
		
		return	an_type;
	}
	
	/// <summary>
	/// Any nonzero flag counts as upgraded, so a stored 2 gives true just as 1 does.
	/// </summary>
	private static bool				IsUpgradedFromTableID( int InID )
	{
		int	i_upgraded	= (int)ZpItemDB.Instance.GetItemDB( InID, KEY_ITEMDB.i_UpgradeFlag.ToString() );
		
		return	i_upgraded == 0 ? false : true;
	}
	
	public static ZpConsumeItemsRace	Create( int InFirstID, int InSedondID )
	{
		BMItemType	anType_0	= InFirstID > 0 ? GetTypeFromTableID( InFirstID ) : BMItemType.END;
		BMItemType	anType_1	= InSedondID > 0 ? GetTypeFromTableID( InSedondID ) : BMItemType.END;
		
		bool		abUpgraded_0	= IsUpgradedFromTableID( InFirstID );
		bool		abUpgraded_1	= IsUpgradedFromTableID( InSedondID );
		
		ZpConsumeItemsRace	aRace	= new ZpConsumeItemsRace();
		aRace.m_Item_0		= anType_0;
		aRace.m_Item_1		= anType_1;
		aRace.m_Upgraded_0	= abUpgraded_0;
		aRace.m_Upgraded_1	= abUpgraded_1;
		aRace.m_ConsumeID_0	= InFirstID;
		aRace.m_ConsumeID_1	= InSedondID;
		
		return	aRace;
	}
}

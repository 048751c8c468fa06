using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The item database: every table in the Table folder (car parts, default vehicles, costumes,
/// default characters, goods, elements, tracks ...) read into one map from item ID to the item's
/// columns. The first column of a table is the item ID, and the tables that share an ID add their
/// columns to the same item. A column's name is its KEY_ITEMDB name, and its prefix gives the
/// value's type: i_ an int, f_ a float, any other a string. A column an item does not have reads
/// as the empty value of its type (0, 0.0f or ""), so that "i_Index above 0" tells an item that
/// has one.
/// </summary>
public class ZpItemDB
{
	private const string TablePath = "Table";

	private static ZpItemDB instance;

	private Dictionary<int, Dictionary<string, object>>	m_dicItem	= new Dictionary<int, Dictionary<string, object>>();
	private List<int>									m_listID	= new List<int>();
	private bool										m_IsEndLoad	= false;

	private ZpItemDB()
	{
		UnityEngine.Object[] tables;
		if (ZpGlobals.AssetM)
		{
			tables = ZpGlobals.AssetM.LoadGameTables(TablePath);
		}
		else
		{
			tables = Resources.LoadAll(TablePath, typeof(TextAsset));
		}

		foreach (UnityEngine.Object table in tables)
		{
			TextAsset asset = table as TextAsset;
			ReadTable(asset.name, asset.text, m_dicItem, m_listID);
		}

		m_IsEndLoad = true;
	}

	/// <summary>
	/// Created, and every table read, on first access.
	/// </summary>
	public static ZpItemDB Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new ZpItemDB();
			}
			return instance;
		}
	}

	public bool IsEndLoad
	{
		get { return m_IsEndLoad; }
	}

	public object GetItemDB(int _nItemID, KEY_ITEMDB _eKey)
	{
		return GetItemDB(_nItemID, _eKey.ToString());
	}

	public object GetItemDB(int _nItemID, string _strKey)
	{
		Dictionary<string, object> columns;
		object value;
		if (m_dicItem.TryGetValue(_nItemID, out columns) && columns.TryGetValue(_strKey, out value))
		{
			return value;
		}
		return EmptyValue(_strKey);
	}

	public bool Contains(int _nItemID)
	{
		return m_dicItem.ContainsKey(_nItemID);
	}

	public bool Contains(int _nItemID, string _strKey)
	{
		Dictionary<string, object> columns;
		return m_dicItem.TryGetValue(_nItemID, out columns) && columns.ContainsKey(_strKey);
	}

	/// <summary>
	/// Vehicle items that are not paints, in the order they were read.
	/// </summary>
	public List<int> GetCarPartsList()
	{
		List<int> list = new List<int>();
		foreach (int nItemID in m_listID)
		{
			if (IsVehicleTypeForItemID(nItemID) && ZpItemUtil.IsPaint(nItemID) == false)
				list.Add(nItemID);
		}
		return list;
	}

	/// <summary>
	/// Paints, in the order they were read.
	/// </summary>
	public List<int> GetPaintList()
	{
		List<int> list = new List<int>();
		foreach (int nItemID in m_listID)
		{
			if (IsVehicleTypeForItemID(nItemID) && ZpItemUtil.IsPaint(nItemID))
				list.Add(nItemID);
		}
		return list;
	}

	/// <summary>
	/// Costumes, in the order they were read.
	/// </summary>
	public List<int> GetCharacterList()
	{
		List<int> list = new List<int>();
		foreach (int nItemID in m_listID)
		{
			if (ZpItemUtil.GetItemType(nItemID) == ItemType.COSTUME)
				list.Add(nItemID);
		}
		return list;
	}

	/// <summary>
	/// The tracks that the track table shows (i_show 1), in the order they were read.
	/// </summary>
	public List<int> GetShownTrackList()
	{
		return m_listID.FindAll(nItemID => (int)GetItemDB(nItemID, CS_TRACK.i_show.ToString()) == 1);
	}

	/// <summary>
	/// The race's consumables (the items with an s_ItemType), in the order they were read.
	/// </summary>
	public List<int> GetConsumeItemList()
	{
		return m_listID.FindAll(nItemID => Contains(nItemID, KEY_ITEMDB.s_ItemType.ToString()));
	}

	public static bool IsVehicleTypeForItemID(int _nItemID)
	{
		return ZpItemUtil.GetItemType(_nItemID) == ItemType.VEHICLE;
	}

	/// <summary>
	/// The value a column reads as where a row does not have it: by the name's prefix, 0 for i_,
	/// 0.0f for f_, else "".
	/// </summary>
	public static object EmptyValue(string _strKey)
	{
		if (_strKey.StartsWith("i_"))
			return 0;
		if (_strKey.StartsWith("f_"))
			return 0.0f;
		return string.Empty;
	}

	/// <summary>
	/// Reads one table into _dicRows by the int key in its first column; a row whose key is there
	/// already adds its columns to it. New keys are appended to _listKey. Each value is read by
	/// its column's prefix (an empty i_ or f_ cell is 0), so a cell that is not a number throws
	/// FormatException.
	/// </summary>
	public static void ReadTable(string _strName, string _strText, Dictionary<int, Dictionary<string, object>> _dicRows, List<int> _listKey)
	{
		ZpCSVParser parser = new ZpCSVParser(_strName);
		parser.readTextString(_strText);

		int nRow = 0;
		int nCol = 0;
		if (parser.getFileRowCol(ref nRow, ref nCol) == false)
			return;

		string[] arrColumn = new string[nCol];
		for (int col = 0; col < nCol; ++col)
		{
			arrColumn[col] = parser.getString();
		}

		for (int row = 1; row < nRow; ++row)
		{
			int nKey = parser.getInt();

			Dictionary<string, object> columns;
			if (_dicRows.TryGetValue(nKey, out columns) == false)
			{
				columns = new Dictionary<string, object>();
				_dicRows.Add(nKey, columns);
				_listKey.Add(nKey);
			}
			columns[arrColumn[0]] = nKey;

			for (int col = 1; col < nCol; ++col)
			{
				string strColumn = arrColumn[col];
				if (strColumn.StartsWith("i_"))
					columns[strColumn] = parser.getInt();
				else if (strColumn.StartsWith("f_"))
					columns[strColumn] = parser.getFloat();
				else
					columns[strColumn] = parser.getString();
			}
		}
	}
}

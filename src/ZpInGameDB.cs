using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The race's tuning tables, one CSV file for each INGAME_DBTABLE name (c_ControlSensitivity,
/// c_SlipSensitivity ...). Each is read as the item tables are: rows by the int key in the first
/// column, values typed by the column name's prefix, and a missing row or column reads as the
/// empty value of its type.
/// </summary>
public class ZpInGameDB
{
	private static ZpInGameDB instance;

	private Dictionary<int, Dictionary<string, object>>[] m_arrTable;

	private ZpInGameDB()
	{
		m_arrTable = new Dictionary<int, Dictionary<string, object>>[(int)INGAME_DBTABLE.END];

		for (INGAME_DBTABLE eTable = 0; eTable < INGAME_DBTABLE.END; ++eTable)
		{
			m_arrTable[(int)eTable] = new Dictionary<int, Dictionary<string, object>>();

			TextAsset csv = ZpLocalResource.GetCSVTextAsset(eTable.ToString());
			ZpItemDB.ReadTable(eTable.ToString(), csv.text, m_arrTable[(int)eTable], new List<int>());
		}
	}

	/// <summary>
	/// Created, and every table read, on first access.
	/// </summary>
	public static ZpInGameDB Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new ZpInGameDB();
			}
			return instance;
		}
	}

	public object GetInGameDB(INGAME_DBTABLE _eTable, int _nKey, string _strColumn)
	{
		Dictionary<string, object> columns;
		object value;
		if (m_arrTable[(int)_eTable].TryGetValue(_nKey, out columns) && columns.TryGetValue(_strColumn, out value))
		{
			return value;
		}
		return ZpItemDB.EmptyValue(_strColumn);
	}
}

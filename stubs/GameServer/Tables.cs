// Stand-in for the game's server: the client's own tables (the CSV files under src/Resources that
// its loaders read), read by their column names, for the prices and results that the stand-in
// answers with.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace GameServer
{
	public static class Tables
	{
		/// <summary>The rows of the table (e.g. "CSV/cs_Shopiteminfo"), each by its column names.</summary>
		public static List<Dictionary<string, string>> Rows(string table)
		{
			string[] lines = File.ReadAllLines(Path.Combine(EngineHost.ResourcesPath, table + ".csv"));
			string[] columns = lines[0].Split(',');
			List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
			for (int line = 1; line < lines.Length; ++line)
			{
				if (lines[line].Length == 0)
					continue;
				string[] values = lines[line].Split(',');
				Dictionary<string, string> row = new Dictionary<string, string>();
				for (int column = 0; column < columns.Length && column < values.Length; ++column)
					row[columns[column]] = values[column];
				rows.Add(row);
			}
			return rows;
		}

		/// <summary>The first row whose column holds the value, or null.</summary>
		public static Dictionary<string, string> Row(string table, string column, object value)
		{
			string text = System.Convert.ToString(value, CultureInfo.InvariantCulture);
			return Rows(table).Find(row => row.ContainsKey(column) && row[column] == text);
		}

		/// <summary>The row's number in the column; 0 for no row or an empty cell.</summary>
		public static int Int(Dictionary<string, string> row, string column)
		{
			string value;
			return row != null && row.TryGetValue(column, out value) && value.Length > 0 ? (int)double.Parse(value, CultureInfo.InvariantCulture) : 0;
		}
	}
}

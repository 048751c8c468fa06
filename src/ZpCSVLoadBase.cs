/// <summary>
/// Base of the data tables. The constructor loads the table through LoadLocal: each table finds its
/// text with ZpLocalResource and reads it in RegisterData (or in Register methods of its own), row
/// by row from the parser that LoadFileRowCol returns.
/// </summary>
public abstract class ZpCSVLoadBase<T>
{
	/// <summary>
	/// Rows of the file read last, header row included, and its column count.
	/// </summary>
	public int	Info_Row;
	public int	Info_Col;

	/// <summary>
	/// The table's data. Tables name it app, app_, m, m_Data or Data; the others are this field.
	/// </summary>
	protected T app;
	protected T app_	{ get { return app; } set { app = value; } }
	protected T m		{ get { return app; } set { app = value; } }
	protected T m_Data	{ get { return app; } set { app = value; } }
	protected T Data	{ get { return app; } set { app = value; } }

	/// <summary>
	/// Set by a table once its rows are in. Tables name it in several ways; all are this flag.
	/// </summary>
	protected bool isLoaded;
	protected bool isLoad			{ get { return isLoaded; } set { isLoaded = value; } }
	protected bool bLoaded			{ get { return isLoaded; } set { isLoaded = value; } }
	protected bool m_bIsLoad		{ get { return isLoaded; } set { isLoaded = value; } }
	protected bool m_bComplate		{ get { return isLoaded; } set { isLoaded = value; } }
	protected bool m_bLoadComplete	{ get { return isLoaded; } set { isLoaded = value; } }
	protected bool isInit			{ get { return isLoaded; } set { isLoaded = value; } }
	protected bool m_bInit			{ get { return isLoaded; } set { isLoaded = value; } }

	protected ZpCSVLoadBase()
	{
		LoadLocal();
	}

	protected abstract void LoadLocal();

	/// <summary>
	/// Reads one file's text into the table. Tables that read several files write their own
	/// Register methods instead.
	/// </summary>
	protected virtual bool RegisterData(string _strFileName, string _strData)
	{
		return false;
	}

	/// <summary>
	/// Reads the text, sets Info_Row and Info_Col, and returns the parser standing on the first
	/// data row. Null when the text holds no row.
	/// </summary>
	protected ZpCSVParser LoadFileRowCol(string _strFileName, string _strData)
	{
		ZpCSVParser parser = new ZpCSVParser(_strFileName);
		parser.readTextString(_strData);

		if (parser.getFileRowCol(ref Info_Row, ref Info_Col) == false)
		{
			return null;
		}

		// The header row holds the column names.
		for (int col = 0; col < Info_Col; ++col)
		{
			parser.getString();
		}
		return parser;
	}
}

using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Reads the text of one CSV table as a stream of tokens in which every cell is followed by its
/// separator: "," after a cell inside a row and a line end after a row's last cell. A table reads a
/// cell with getTok and drops its separator with a second getTok, or calls getInt, getString or
/// getFloat, which read a cell and drop its separator in one call. A cell in double quotes may hold
/// commas, line ends and doubled quotes. Blank lines hold no row.
/// </summary>
public class ZpCSVParser
{
	private string			m_strFileName;
	private List<string>	m_listTok		= new List<string>();
	private int				m_nTokIndex		= 0;
	private int				m_nRow			= 0;
	private int				m_nCol			= 0;

	public ZpCSVParser(string _strFileName)
	{
		m_strFileName = _strFileName;
	}

	public void readTextString(string _strText)
	{
		m_listTok.Clear();
		m_nTokIndex		= 0;
		m_nRow			= 0;
		m_nCol			= 0;

		StringBuilder	sbCell		= new StringBuilder();
		bool			bQuoted		= false;
		bool			bRowText	= false;
		int				nRowCells	= 0;

		for (int i = 0; i < _strText.Length; ++i)
		{
			char ch = _strText[i];

			if (bQuoted)
			{
				if (ch != '"')
				{
					sbCell.Append(ch);
				}
				else if (i + 1 < _strText.Length && _strText[i + 1] == '"')
				{
					sbCell.Append('"');
					++i;
				}
				else
				{
					bQuoted = false;
				}
				continue;
			}

			switch (ch)
			{
			case '"':
				bQuoted		= true;
				bRowText	= true;
				break;
			case ',':
				m_listTok.Add(sbCell.ToString());
				m_listTok.Add(",");
				sbCell.Length	= 0;
				bRowText		= true;
				++nRowCells;
				break;
			case '\r':
				break;
			case '\n':
				EndRow(sbCell, ref bRowText, ref nRowCells);
				break;
			default:
				sbCell.Append(ch);
				bRowText = true;
				break;
			}
		}

		EndRow(sbCell, ref bRowText, ref nRowCells);
	}

	private void EndRow(StringBuilder _sbCell, ref bool _bRowText, ref int _nRowCells)
	{
		if (_bRowText)
		{
			m_listTok.Add(_sbCell.ToString());
			m_listTok.Add("\n");
			++_nRowCells;

			// The header row gives the column count.
			if (m_nRow == 0)
			{
				m_nCol = _nRowCells;
			}
			++m_nRow;
		}

		_sbCell.Length	= 0;
		_bRowText		= false;
		_nRowCells		= 0;
	}

	/// <summary>
	/// Gives the row count, header row included, and the header row's column count. False when the
	/// text holds no row.
	/// </summary>
	public bool getFileRowCol(ref int _nRow, ref int _nCol)
	{
		_nRow = m_nRow;
		_nCol = m_nCol;

		if (m_nRow == 0)
		{
			Debug.LogError("ZpCSVParser: no rows in " + m_strFileName);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Skips _nSkip tokens and returns the next one. Past the last token it returns an empty
	/// string.
	/// </summary>
	public string getTok(int _nSkip)
	{
		m_nTokIndex += _nSkip;

		if (m_nTokIndex >= m_listTok.Count)
		{
			return string.Empty;
		}
		return m_listTok[m_nTokIndex++];
	}

	public string getString()
	{
		string strCell = getTok(0);
		getTok(0);
		return strCell;
	}

	/// <summary>
	/// An empty cell reads as 0. Other text that is not a number throws FormatException.
	/// </summary>
	public int getInt()
	{
		string strCell = getString();
		return strCell.Length == 0 ? 0 : int.Parse(strCell);
	}

	/// <summary>
	/// An empty cell reads as 0.
	/// </summary>
	public float getFloat()
	{
		string strCell = getString();
		return strCell.Length == 0 ? 0.0f : float.Parse(strCell, System.Globalization.CultureInfo.InvariantCulture);
	}
}

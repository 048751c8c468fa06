using System.Text;

/// <summary>
/// Slang words kept in a ZpSlangNode character tree. Filter covers every slang word in a text with
/// '*', one for each character, so the text keeps its length.
/// </summary>
public class ZpSlangFilter
{
	ZpSlangNode		m_Root = new ZpSlangNode();

	public void AddSlang(string _strSlang)
	{
		if (string.IsNullOrEmpty(_strSlang))
			return;

		ZpSlangNode node = m_Root;
		foreach (char ch in _strSlang)
		{
			node = node.AddChild(ch);
		}
		node.IsLeafNode = true;
	}

	/// <summary>
	/// At each position the longest slang word that starts there is covered, and the search goes on
	/// after it.
	/// </summary>
	public string Filter(string _strText)
	{
		if (string.IsNullOrEmpty(_strText))
			return _strText;

		StringBuilder sbText = new StringBuilder(_strText);
		int nPos = 0;
		while (nPos < _strText.Length)
		{
			int nEnd = -1;
			ZpSlangNode node = m_Root;
			for (int i = nPos; i < _strText.Length; ++i)
			{
				node = node.FindChild(_strText[i]);
				if (node == null)
					break;
				if (node.IsLeafNode)
					nEnd = i;
			}

			if (nEnd < 0)
			{
				++nPos;
				continue;
			}

			for (int i = nPos; i <= nEnd; ++i)
			{
				sbText[i] = '*';
			}
			nPos = nEnd + 1;
		}
		return sbText.ToString();
	}
}

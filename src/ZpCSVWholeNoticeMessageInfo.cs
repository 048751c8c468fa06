using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Message templates of the whole-server notices, keyed by ANNOUNCE_TYPE. A template takes the
/// nickname as {0}, the item or track name as {1} and, for time attack, the rank as {2}.
/// </summary>
public class ZpCSVWholeNoticeMessageInfo : ZpCSVLoadBase<Dictionary<ANNOUNCE_TYPE, string>>
{
	public ZpCSVWholeNoticeMessageInfo() { }

	/// <summary>
	/// Null for a type with no row.
	/// </summary>
	public string GetWholeNoticeMessage(ANNOUNCE_TYPE _eType)
	{
		string strMessage = null;
		app.TryGetValue(_eType, out strMessage);
		return strMessage;
	}

	protected override void LoadLocal()
	{
		if (isLoaded)
			return;

		TextAsset csv = ZpLocalResource.GetCSVTextAsset("c_WholeNoticeMessage");
		RegisterData("c_WholeNoticeMessage", csv.text);
	}

	protected override bool RegisterData(string _strFileName, string _strData)
	{
		ZpCSVParser parser = LoadFileRowCol(_strFileName, _strData);

		if (parser == null)
			return false;

		app = new Dictionary<ANNOUNCE_TYPE, string>();

		for (int i = 1; i < Info_Row; ++i)
		{
			ANNOUNCE_TYPE eType	= (ANNOUNCE_TYPE)parser.getInt();
			string strMessage	= parser.getString();

			// A repeated type throws ArgumentException.
			app.Add(eType, strMessage);
		}

		isLoaded = true;
		return true;
	}
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Wheel size of each car body: front and rear radius, the ratio that scales both, and the width.
/// </summary>
public class ZpCSVWheelRadiusInfo : ZpCSVLoadBase<Dictionary<int, tagWheelRadiusInfo>>
{
	public ZpCSVWheelRadiusInfo() { }

	/// <summary>
	/// A body with no row gives a zeroed info.
	/// </summary>
	public tagWheelRadiusInfo TryGetData(int _nBodyId)
	{
		tagWheelRadiusInfo info;
		app.TryGetValue(_nBodyId, out info);
		return info;
	}

	protected override void LoadLocal()
	{
		if (isLoaded)
			return;

		TextAsset csv = ZpLocalResource.GetCSVTextAsset("c_WheelRadius");
		RegisterData("c_WheelRadius", csv.text);
	}

	protected override bool RegisterData(string _strFileName, string _strData)
	{
		ZpCSVParser parser = LoadFileRowCol(_strFileName, _strData);

		if (parser == null)
			return false;

		app = new Dictionary<int, tagWheelRadiusInfo>();

		for (int i = 1; i < Info_Row; ++i)
		{
			tagWheelRadiusInfo info = new tagWheelRadiusInfo();
			info.m_BodyId	= parser.getInt();
			info.m_RadiusF	= parser.getFloat();
			info.m_RadiusR	= parser.getFloat();
			info.m_Ratio	= parser.getFloat();
			info.m_Width	= parser.getFloat();

			// A repeated body throws ArgumentException.
			app.Add(info.m_BodyId, info);
		}

		isLoaded = true;
		return true;
	}
}

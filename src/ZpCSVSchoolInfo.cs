/*
 * Builds school lookup tables from one CSV and answers queries for pickers and display.
 * RegisterData fills three structures from each row: a flat clan-code map, a city to region to
 * clan tree held in Data, and a level-code-to-name map. The query methods decode a school's
 * areaCode by position: the first digit is the level, the next two the city and the next three the
 * region. Those numbers are used as keys into the tree and the level map, so the queries depend on
 * areaCode agreeing with the level, city and region columns of the same row.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ZpCSVSchoolInfo : ZpCSVLoadBase<Dictionary<int, tagCityInfo>>
{
	/// <summary>
	/// Keyed by clan code over all schools, regardless of city or region.
	/// </summary>
	Dictionary<int, tagClanInfo> m_clandata;
	Dictionary<int, string>      m_leveldata;



	public bool TryGetValue(int city, out tagCityInfo cityinfo)
	{
		return Data.TryGetValue(city, out cityinfo);
	}

	/// <summary>
	/// 클랜 코드로 학교이름 검색
	/// </summary>
	/// <param name="clanCode"></param>
	/// <returns></returns>
	public string GetSchoolName(int clanCode)
	{
		// Code 0 returns localized text without any table lookup; other codes go through the
		// indexer and throw KeyNotFoundException if absent.
		if(clanCode == 0)return ZpGlobalText.Instance.GetString("School_NoName");

		string name = m_clandata[clanCode].schoolName;

		//if length is over 10, clip 10 and token'...'.
		if(10 < name.Length)
		{
			name  = name.Substring(0,10);
			name += "...";
		}

		return name;
	}

	public bool TryGetValue(int clanCode, out tagClanInfo claninfo)
	{
		return m_clandata.TryGetValue(clanCode, out claninfo);
	}

	public int getSchoolTotalCount()
	{
		return m_clandata.Count;
	}

	public int getSchoolRegionCount(int clanCode)
	{
		int count = 0;
		//foreach through entire list
		foreach(KeyValuePair<int, tagClanInfo> clan in m_clandata)
		{
			// Compares the full areaCode, so this counts the schools sharing level, city and
			// region with the given one, including that school itself.
			if(clan.Value.areaCode == m_clandata[clanCode].areaCode)count++;
		}
		return count;
	}

	public tagSchoolDisplayInfo GetSchoolDisplayInfo(int clanCode)
	{
		tagSchoolDisplayInfo	displayInfo		= new tagSchoolDisplayInfo();
		tagClanInfo				info	= m_clandata[clanCode];
		tagCityInfo				city	= new tagCityInfo();
		tagRegionInfo			region	= new tagRegionInfo();

		string strTmp;
		int	   level;
		int	   cityCode;
		int	   regionCode;

		// For areaCode 312045 the string splits into level 3, city 12 and region 45; a code with
		// fewer than six digits makes Substring throw ArgumentOutOfRangeException.
		tagClanInfo claninfo = m_clandata[clanCode];
		strTmp		= claninfo.areaCode.ToString();
		level		= int.Parse(strTmp.Substring(0, 1));
		cityCode	= int.Parse(strTmp.Substring(1, 2));
		regionCode	= int.Parse(strTmp.Substring(3, 3));

		if(TryGetValue(cityCode, out city))
			city.regionMap.TryGetValue(regionCode, out region);

		displayInfo.clanCode	= clanCode;
		// The level digit must exist as a levelCode key, or the indexer throws.
		displayInfo.levelName	= m_leveldata[level];
		displayInfo.cityName	= city.cityName;
		displayInfo.regionName	= region.regionName;
		displayInfo.schoolName	= info.schoolName;

		return displayInfo;
	}

	/// <summary>
	/// Decodes city and region the same way as GetSchoolDisplayInfo but skips the level digit, then
	/// returns the code stored on the region found in the tree.
	/// </summary>
	public int GetRegionCodeByClanCode(int clanCode)
	{
		tagCityInfo   city   = new tagCityInfo();
		tagRegionInfo region = new tagRegionInfo();

		string strTmp;
		int	   cityCode;
		int	   regionCode;

		tagClanInfo claninfo = m_clandata[clanCode];
		strTmp        = claninfo.areaCode.ToString();
		cityCode      = int.Parse(strTmp.Substring(1,2));
		regionCode    = int.Parse(strTmp.Substring(3,3));

		if(TryGetValue(cityCode, out city))
			city.regionMap.TryGetValue(regionCode, out region);

		return region.regionCode;
	}

	public int GetAreaCodeByClanCode(int clanCode)
	{
		return m_clandata[clanCode].areaCode;
	}

	public List<tagCityInfo> GetCityInfoList()
	{
		List<tagCityInfo> cityInfos = new List<tagCityInfo>();

		foreach(KeyValuePair<int, tagCityInfo> value in Data)
		{
			cityInfos.Add(value.Value);
		}

		cityInfos.Sort(delegate(tagCityInfo a, tagCityInfo b)
		{
			// Only the first character of each name is compared, so names with the same first
			// character count as equal, and because List.Sort is unstable their order is
			// unspecified. An empty name throws IndexOutOfRangeException.
			return a.cityName[0] < b.cityName[0] ? -1 : (a.cityName[0] == b.cityName[0] ? 0 : 1);
		});

		return cityInfos;
	}

	public List<tagRegionInfo> GetRegionInfoList(int city)
	{
		List<tagRegionInfo>	regionInfos  = new List<tagRegionInfo>();
		tagCityInfo			cinfo = new tagCityInfo();

		if(TryGetValue(city, out cinfo))
		{
			foreach(KeyValuePair<int, tagRegionInfo> value in cinfo.regionMap)
			{
				regionInfos.Add(value.Value);
			}

			regionInfos.Sort(delegate(tagRegionInfo a, tagRegionInfo b)
			{
				return a.regionName[0] < b.regionName[0] ? -1 : (a.regionName[0] == b.regionName[0] ? 0 : 1);
			});

		}

		return regionInfos;
	}

	/// <summary>
	/// Returns an empty list when the city or the region is unknown.
	/// </summary>
	public List<tagClanInfo> GetClanInfoList(int city, int region, int schoollevel)
	{
		List<tagClanInfo>	clanInfos       = new List<tagClanInfo>();
		tagCityInfo			cinfo     = new tagCityInfo();
		tagRegionInfo		rinfo     = new tagRegionInfo();

		if(TryGetValue(city, out cinfo))
		{
			if( cinfo.regionMap.TryGetValue(region, out rinfo) )
			{
				foreach( KeyValuePair<int, tagClanInfo> value in rinfo.clanMap )
				{
					// Integer division keeps the leading digit of a six-digit areaCode: 312045 /
					// 100000 = 3.
					if( value.Value.areaCode/100000 == schoollevel )
					{
						clanInfos.Add(value.Value);
					}
				}

				clanInfos.Sort(delegate(tagClanInfo a, tagClanInfo b)
				{
					return a.schoolName[0] < b.schoolName[0] ? -1 : (a.schoolName[0] == b.schoolName[0] ? 0 : 1);
				});
			}
		}

		return clanInfos;
	}

	/// <summary>
	/// Order follows dictionary enumeration; no sort is applied.
	/// </summary>
	public List<tagLevelInfo> GetLevelInfoList()
	{
		List<tagLevelInfo> levelInfos = new List<tagLevelInfo>();

		foreach(KeyValuePair<int, string> value in m_leveldata)
		{
			tagLevelInfo levelInfo = new tagLevelInfo();

			levelInfo.levelCode = value.Key;
			levelInfo.levelName = value.Value;

			levelInfos.Add(levelInfo);
		}
		return levelInfos;
	}

	protected override void LoadLocal()
	{
		if(isInit == true) {
			return;
		}

		TextAsset	csv		= ZpLocalResource.GetCSVTextAsset("c_SchoolNameTable"); 	/* 파일이름 */
		RegisterData("c_SchoolNameTable", csv.text );

	}

	protected override bool RegisterData(string _strFileName, string _strData)
	{
		ZpCSVParser cParser = LoadFileRowCol( _strFileName, _strData );
		if(cParser == null)
			return false;

		m_clandata	= new Dictionary<int, tagClanInfo>();
		Data		= new Dictionary<int, tagCityInfo>();
		m_leveldata = new Dictionary<int, string>();

		//값을 삽입한다.
		for(int nRow = 1; nRow < Info_Row; ++nRow)
		{
			tagClanInfo clanInfo;
			clanInfo = new tagClanInfo();

			//clan
			int clanCode		= int.Parse(cParser.getTok(0));
			// Each stored token is followed by one discarded getTok(0) read, so every column read
			// must keep this pairing.
			cParser.getTok(0);
			int areaCode		= int.Parse(cParser.getTok(0));
			cParser.getTok(0);
			int levelCode		= int.Parse(cParser.getTok(0));
			cParser.getTok(0);
			string levelName	= cParser.getTok(0);
			cParser.getTok(0);
			int cityCode		= int.Parse(cParser.getTok(0));
			cParser.getTok(0);
			string cityName		= cParser.getTok(0);
			cParser.getTok(0);
			int regionCode		= int.Parse(cParser.getTok(0));
			cParser.getTok(0);
			string regionName	= cParser.getTok(0);
			cParser.getTok(0);
			string schoolName	= cParser.getTok(0);
			cParser.getTok(0);


			//대충 210-0219학교
			clanInfo.clanCode		= clanCode;
			clanInfo.areaCode		= areaCode;
			// The m_clandata.Add that follows throws ArgumentException if a clan code repeats
			// anywhere in the file.
			clanInfo.schoolName		= schoolName;
			//store in the whole list.
			m_clandata.Add(clanCode, clanInfo);

			//then fix the citylist.
			//city check
			tagCityInfo cinfo;
			cinfo				= new tagCityInfo();
			cinfo.cityCode		= cityCode;
			cinfo.cityName		= cityName;
			cinfo.regionMap		= new Dictionary<int, tagRegionInfo>();
			// The fresh city object is used only for the first row of a city. Later rows fetch the
			// stored object, so the first row's city name is kept and later names are ignored.
			if(Data.ContainsKey(cityCode))
			{
				Data.TryGetValue(cityCode, out cinfo);
			}
			else 
			{
				Data.Add(cityCode, cinfo);
			}


			//region check
			tagRegionInfo rinfo;
			rinfo               = new tagRegionInfo();
			rinfo.regionCode    = regionCode;
			rinfo.regionName    = regionName;
			rinfo.clanMap		= new Dictionary<int, tagClanInfo>();
			// The same rule applies one level down: the first row of a region in a city fixes its
			// name, and later rows add schools to that stored clanMap.
			if(cinfo.regionMap.ContainsKey(regionCode))
			{
				cinfo.regionMap.TryGetValue(regionCode, out rinfo);
			}
			else 
			{
				cinfo.regionMap.Add(regionCode, rinfo);
			}

			//region > clanmap에 clan에 해당되는 학교(detailed info))를 담아준다.
			rinfo.clanMap.Add(clanCode, clanInfo);


			//level check
			if(!m_leveldata.ContainsKey(levelCode))
			{
				// The first name seen for each level code is kept.
				m_leveldata.Add(levelCode, levelName);
			}
		}

		isInit = true;
		return true;
	}
}

/*
 * Loads the car parts gacha table into m keyed by serial and offers filtered views and a weighted
 * random draw over it. The filters scan every entry and keep those matching the parts type and,
 * optionally, the bill type. GetRandomItem draws from the matching list, using each entry's Rate
 * as its weight.
 */
using UnityEngine;
using System.Collections.Generic;
public class ZpCSVCarPartsGachaInfo : ZpCSVLoadBase<Dictionary<int/*Serial*/, tagCarPartsGachaInfo>> 
{
	public ZpCSVCarPartsGachaInfo(){}

	public bool GetCarPartsGachaInfo(int serial, out tagCarPartsGachaInfo info)
	{
		return m.TryGetValue(serial, out info);
	}

	public List<tagCarPartsGachaInfo> GetListWithPartsType(int type)
	{
		List<tagCarPartsGachaInfo> infoList = new List<tagCarPartsGachaInfo>();
		foreach(KeyValuePair<int, tagCarPartsGachaInfo> info in m)
		{
			// m[info.Key] is the same entry as info.Value; each filter is a linear pass whose
			// result order follows dictionary enumeration.
			if(m[info.Key].PartsType == type)
			{
				infoList.Add(m[info.Key]);
			}
		}
		return infoList;
	}

	public List<int> GetListWithPartsTypeID(int type)
	{
		List<int> itemIDList = new List<int>();
		foreach(KeyValuePair<int, tagCarPartsGachaInfo> info in m)
		{
			if(m[info.Key].PartsType == type)
			{
				itemIDList.Add(m[info.Key].ItemID);
			}
		}
		return itemIDList;
	}

	public List<tagCarPartsGachaInfo> GetListWithPartsAndBillType(int partsType, int billType)
	{
		List<tagCarPartsGachaInfo> infoList = new List<tagCarPartsGachaInfo>();
		foreach(KeyValuePair<int, tagCarPartsGachaInfo> info in m)
		{
			if(m[info.Key].PartsType == partsType
			&& m[info.Key].BillType == billType)
			{
				infoList.Add(m[info.Key]);
			}
		}
		return infoList;
	}

	public tagCarPartsGachaInfo GetRandomItem(int partsType, int billType)
	{
		List<tagCarPartsGachaInfo> itemList = GetListWithPartsAndBillType(partsType, billType);
		// Reseeds the shared UnityEngine.Random state from the current real-time ticks on every
		// draw.
		Random.seed = (int)ZpRealTime.NowRealTime().Ticks;
		int rNum = Random.Range(0, 10000);
		// Rates act as weights out of 10000: with rates 5000, 3000 and 2000, a draw of 6500 passes
		// the first (leaving 1500) and lands on the second. A draw left over when the rates sum
		// below 10000 keeps this last item, and the matching list must not be empty.
		tagCarPartsGachaInfo item = itemList[itemList.Count-1]; // init with last item
		foreach(tagCarPartsGachaInfo info in itemList)
		{
			if(rNum < info.Rate)
			{
				item = info;
				break;
			}
			rNum -= info.Rate;
		}
		return item;
	}

	// ============================ < Load Begin > =====================================>	
	protected override void LoadLocal ()
	{
		if(m_bLoadComplete)
			return;

		//--- Text File	
		TextAsset textAsset = ZpLocalResource.GetCSVTextAsset("cs_CarPartsGacha");
		RegisterData("cs_CarPartsGacha", textAsset.text);
	}

	protected override bool RegisterData (string _strFileName, string _strData)
	{
		ZpCSVParser CSVParser = LoadFileRowCol(_strFileName, _strData);
		if(CSVParser == null) {
			return false;
		}
		
		m = new Dictionary<int, tagCarPartsGachaInfo>();
		
		for (int i = 1; i < Info_Row; i ++) {
			tagCarPartsGachaInfo data = new tagCarPartsGachaInfo();
			
			// Each value is followed by a discarded getTok(0) call, and these pairs must stay in
			// step with the column layout serial, item, parts type, bill type, rate, extra rate,
			// on/off flag.
			data.Serial			= int.Parse(CSVParser.getTok(0));
			CSVParser.getTok(0);
			data.ItemID			= int.Parse(CSVParser.getTok(0));
			CSVParser.getTok(0);
			data.PartsType		= int.Parse(CSVParser.getTok(0));
			CSVParser.getTok(0);
			data.BillType		= int.Parse(CSVParser.getTok(0));
			CSVParser.getTok(0);
			data.Rate			= int.Parse(CSVParser.getTok(0));
			CSVParser.getTok(0);
			data.ExtraRate		= int.Parse(CSVParser.getTok(0));
			CSVParser.getTok(0);
			data.OnOffFlag		= int.Parse(CSVParser.getTok(0));
			CSVParser.getTok(0);

			// A repeated serial throws from Dictionary.Add.
			m.Add(data.Serial, data);
		}	
		
		m_bLoadComplete = true;		
		
		return true;
	}
	// ============================ < Load End > =======================================>	
}

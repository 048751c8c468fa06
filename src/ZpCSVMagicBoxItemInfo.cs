/*
 * Loads magic box reward rows from cs_Magicboxiteminfo keyed by serial, and draws a random serial
 * weighted by each row's Rate1.
 */
using UnityEngine;
using System.Collections.Generic;


[SerializeField]
public class tagMagicBoxItemInfo
{
	public int			m_nSerial;
	public int			m_nRewardId;
	public int			Rate1;
	public int			Rate2;
	public int			Rate3;

	public tagMagicBoxItemInfo()
	{
		m_nSerial = 0;
		m_nRewardId = 0;
	}
};

public class ZpCSVMagicBoxItemInfo : ZpCSVLoadBase<Dictionary<int, tagMagicBoxItemInfo>>
{
	public ZpCSVMagicBoxItemInfo()	{	}

	public bool GetMagicBoxItem(int _serial, out tagMagicBoxItemInfo _outList)
	{
		return app.TryGetValue(_serial, out _outList);
	}

	protected override void LoadLocal()                                         // 로컬의 데이터 초기화 수행
	{
		if(isLoad == true)		return;
		
		TextAsset asset = ZpLocalResource.GetCSVTextAsset("cs_Magicboxiteminfo");

		RegisterData("cs_Magicboxiteminfo", asset.text);
	}

	public int GetRandomMagicBoxItemSerial()
	{	//값을 가져온다~~!
		// Weights come from Rate1 only. Each row's Rate1 is subtracted in turn from a roll in
		// 0..9999 until the roll falls below one of them. With rates 5000, 3000, 2000, a roll of
		// 6500 becomes 1500 and picks the second row. Rolls past the total fall back to the last
		// row, and an empty table fails on index −1.
		List<tagMagicBoxItemInfo> magicBoxItemList = new List<tagMagicBoxItemInfo>(app.Values);
		
		// Reseeding from the current tick count on every call resets Unity's shared random state.
		Random.seed = (int)ZpRealTime.NowRealTime().Ticks;
		int rand = Random.Range(0, 10000);
		//결과값으로 돌려줄 int 값~~!
		int outSerial = magicBoxItemList[magicBoxItemList.Count - 1].m_nSerial;
		foreach (tagMagicBoxItemInfo item in magicBoxItemList)
		{
			if (rand < item.Rate1)
			{
				outSerial = item.m_nSerial;
					break;
			}
			else
				rand -= item.Rate1;
		}
		
		return  outSerial;
	}
	
	protected override bool RegisterData(string _strFileName, string _strData)    // CSV파일로 부터 데이터를 입력(파일을 로드 하지 않고 데이터만 입력함)
	{
		ZpCSVParser csvParserLocal = LoadFileRowCol(_strFileName, _strData);
		if(csvParserLocal == null)
		{
			return false;
		}

		app = new Dictionary<int, tagMagicBoxItemInfo>();
		for (int i=1; i<Info_Row; ++i)
		{
			tagMagicBoxItemInfo info = new tagMagicBoxItemInfo();

			info.m_nSerial = csvParserLocal.getInt();
			info.m_nRewardId = csvParserLocal.getInt();
			info.Rate1 = int.Parse(csvParserLocal.getTok(0));
			csvParserLocal.getTok(0);
			info.Rate2 = int.Parse(csvParserLocal.getTok(0));
			csvParserLocal.getTok(0);
			info.Rate3 = int.Parse(csvParserLocal.getTok(0));
			csvParserLocal.getTok(0);

			app.Add (info.m_nSerial, info);
		}

		isLoad = true;

		return true;
	}
}

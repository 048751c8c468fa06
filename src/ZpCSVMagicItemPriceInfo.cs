/*
 * Loads price and sale-rate rows from cs_Magicboxitem_Pricesalerate keyed by Count, and keeps the
 * last row read as a default.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ZpCSVMagicItemPriceInfo : ZpCSVLoadBase<Dictionary<int, tagMagicItemPriceInfo>>
{
	private tagMagicItemPriceInfo defaultValue;
	public ZpCSVMagicItemPriceInfo() 	{	}

	public tagMagicItemPriceInfo DefaultPriceInfo() { return defaultValue; }

	public bool TryGetValue(int key, out tagMagicItemPriceInfo outMagicItemPriceInfo)
	{
		// Returns false when no row has that Count.
		return app.TryGetValue(key, out outMagicItemPriceInfo);
	} 

	protected override void LoadLocal()                                         // 로컬의 데이터 초기화 수행
	{
		if (isLoad == true)
			return;

		TextAsset asset = ZpLocalResource.GetCSVTextAsset("cs_Magicboxitem_Pricesalerate");

		RegisterData("cs_Magicboxitem_Pricesalerate", asset.text);
	}

	protected override bool RegisterData(string _strFileName, string _strData)    // CSV파일로 부터 데이터를 입력(파일을 로드 하지 않고 데이터만 입력함)
	{
		ZpCSVParser csvParserLocal = LoadFileRowCol(_strFileName, _strData);
		if (csvParserLocal == null)
		{
			return false;
		}

		app = new Dictionary<int, tagMagicItemPriceInfo>();

		tagMagicItemPriceInfo info = new tagMagicItemPriceInfo();
		for (int i = 1; i < Info_Row; ++i)
		{
			info = new tagMagicItemPriceInfo();

			// Each value is followed by a discarded token, and a repeated Count makes Add throw.
			info.Count = int.Parse(csvParserLocal.getTok(0) as string);
			csvParserLocal.getTok(0);
			info.Price = int.Parse(csvParserLocal.getTok(0) as string);
			csvParserLocal.getTok(0);
			info.SaleRate = int.Parse(csvParserLocal.getTok(0) as string);
			csvParserLocal.getTok(0);

			app.Add(info.Count, info);
		}

        // The last row loaded becomes the default. With no data rows, it is the empty instance
        // made before the loop.
        defaultValue = info;
		isLoad = true;

		return true;
	}
}

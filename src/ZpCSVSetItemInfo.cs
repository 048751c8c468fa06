using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 카트 아이템 각 parts 별 아이템 id
/// </summary>
public class ZpCSVSetItemInfo : ZpCSVLoadBase<Dictionary< int , tagSetItemInfo >>
{
	/// <summary>
	/// Set 아이템을 구성하는 기본 part의 갯수 (Body, Wheel, Spoiler) = 3
	/// </summary>
	private const int SET_COUNT = 3;

	public bool TryGetValue(int setId, out tagSetItemInfo outList)
	{
		return Data.TryGetValue(setId, out outList);
	}

	/// <summary>
	/// BodyType이 All-in-one Type 인지를 확인 한다.
	/// </summary>
	/// <param name="SetID"></param>
	/// <returns></returns>
	public bool IsAllInOneParts(int SetID)
	{
		// Unknown set IDs return false rather than throwing.
		if( Data.ContainsKey(SetID) )
		{
			if( Data[SetID].SetType == (int)eSETITEM_TYPE.ALL_IN_ONE )
			{
				return true;
			}
		}

		return false;
	}

	protected override void LoadLocal()
	{
		if(isInit == true) {
			return;
		}

		TextAsset csv = ZpLocalResource.GetCSVTextAsset("cs_CarPartsSetItem");
		RegisterData("cs_CarPartsSetItem", csv.text);
	}

	protected override bool RegisterData(string _strFileName, string _strData)
	{
		ZpCSVParser cParser = LoadFileRowCol(_strFileName, _strData);
		if (cParser == null)
		{
			return false;
		}


		Data = new Dictionary<int, tagSetItemInfo>();

		//값을 삽입한다.
		for (int nRow = 1; nRow < Info_Row; ++nRow)
		{
			tagSetItemInfo tmpList = new tagSetItemInfo();

			// Columns are SetID, SetType, Body, Spoiler, Wheel, display part, affected part.
			// Spoiler comes before Wheel in the sheet.
			tmpList.SetID = cParser.getInt(); //기본 Body 아이템 Id

			// 셋트아임팅 내의 파츠 종류는 (Body, Wheel, Spoiler)
			// 각각은 몸체, 꼬리길이, 무게중심 부분을 결정 짓는 부분이다.
			//
			// All-In-One 배틀셋트아이템(바디타입) 인지 체크용 
			tmpList.SetType = cParser.getInt();    //eSETITEM_TYPE 참조.

			//기본 몸체(Default Body) 아이템 id
			tmpList.BodyID = cParser.getInt();

			//기본 꼬리(Tail Length) 아이템 id
			tmpList.SpoilerID = cParser.getInt();

			//기본 무게 중심(Balance of Center of gravity ) 아이템 id
			tmpList.WheelID = cParser.getInt();

			//렌더링될 파츠
			tmpList.displayPartsID = cParser.getInt();

			//영향을 받는 파츠
			tmpList.affectID = cParser.getInt();

			// A repeated SetID throws ArgumentException and stops the load before isInit is set.
			Data.Add(tmpList.SetID, tmpList);
		}

		isInit = true;
		return true;
	}
}

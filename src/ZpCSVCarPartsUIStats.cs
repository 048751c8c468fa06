/*
 * Holds speed, acceleration and turbo figures for UI display and loads them per ID from a CSV
 * table into m. The + operator sums two sets component by component into a new instance. This lets
 * callers total several parts' figures without changing either operand.
 */
using UnityEngine;
using System.Collections.Generic;

[SerializeField]
public class tagVehicleStatusForUI
{
	public float maxSpeed;		// 최대 속도
	public float accel;			// 평소 가속력
	public float turbo;			// 터보의 최대 가속력

	public tagVehicleStatusForUI()
	{
		this.maxSpeed	= this.accel	= this.turbo	= 0f;
	}

	public tagVehicleStatusForUI(float _fSpeed, float _fAccel, float _fTurbo)
	{
		this.maxSpeed	= _fSpeed;
		this.accel		= _fAccel;
		this.turbo		= _fTurbo;
	}

	public static tagVehicleStatusForUI operator+ (tagVehicleStatusForUI _value1, tagVehicleStatusForUI _value2)
	{
		return new tagVehicleStatusForUI(
				_value1.maxSpeed	+ _value2.maxSpeed,
				_value1.accel		+ _value2.accel,
				_value1.turbo		+ _value2.turbo);
	}
}

public class ZpCSVCarPartsUIStats : ZpCSVLoadBase<Dictionary<int/*ID*/, tagVehicleStatusForUI>> {
	public ZpCSVCarPartsUIStats(){}

	public bool TryGetValue(int ID, out tagVehicleStatusForUI affect)
	{
		return m.TryGetValue(ID, out affect);
	}

	// ============================ < Load Begin > =====================================>	
	protected override void LoadLocal ()
	{
		if(m_bLoadComplete)
			return;

		//--- Text File	
		TextAsset textAsset = ZpLocalResource.GetCSVTextAsset("c_CarPartsUIStats");
		RegisterData("c_CarPartsUIStats", textAsset.text);
	}

	protected override bool RegisterData (string _strFileName, string _strData)
	{
		ZpCSVParser CSVParser = LoadFileRowCol(_strFileName, _strData);
		if(CSVParser == null) {
			return false;
		}
		
		m = new Dictionary<int, tagVehicleStatusForUI>();
		
		for (int i = 1; i < Info_Row; i ++) {
			// Each row is ID, max speed, accel, turbo. Every read is followed by a discarded
			// getTok(0) call that keeps the parser aligned.
			int ID = int.Parse(CSVParser.getTok(0)); CSVParser.getTok(0);
			tagVehicleStatusForUI data = new tagVehicleStatusForUI();
			// The invariant culture makes a period the decimal separator whatever the device
			// locale.
			data.maxSpeed = float.Parse(CSVParser.getTok(0), System.Globalization.CultureInfo.InvariantCulture); CSVParser.getTok(0);
			data.accel = float.Parse(CSVParser.getTok(0), System.Globalization.CultureInfo.InvariantCulture); CSVParser.getTok(0);
			data.turbo = float.Parse(CSVParser.getTok(0), System.Globalization.CultureInfo.InvariantCulture); CSVParser.getTok(0);

			// A repeated ID throws from Dictionary.Add.
			m.Add(ID, data);
		}	
		
		m_bLoadComplete = true;		
		
		return true;
	}
	// ============================ < Load End > =======================================>	
}

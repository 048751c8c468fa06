/*
 * Shrinks the size of every child LODGroup by LOWSPEC when the low-spec setting is on or ForceLOD
 * is set, and reapplies this whenever ForceLOD is toggled.
 */
using UnityEngine;

public class ZpObjectLOD : MonoBehaviour {
	public float LOWSPEC=2f;
	public bool ForceLOD;
	bool Init=false;
	// Use this for initialization
	void Start () {
		Init = ForceLOD;
		InitLOD();
	}
	
	// Update is called once per frame
	void Update () {
		if(Init!=ForceLOD)
		{
			Init=ForceLOD;
			InitLOD();
		}
	}
	public void InitLOD()
	{
		if((ZpSingleton<ZpSettingManager>.instance &&ZpSingleton<ZpSettingManager>.instance.LOWSPEC==Setting.ON) ||ForceLOD)
		{
			LODGroup[] LODGROUPS = base.gameObject.GetComponentsInChildren<LODGroup>();
			foreach(LODGroup Temp in LODGROUPS)
			{
				// Divides the current size, so each applying call compounds: with LOWSPEC 2, two
				// calls leave a quarter of the original size.
				Temp.size/=LOWSPEC;
			}
		}
	}
}

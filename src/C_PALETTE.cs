/// <summary>
/// Members count from 0, so the main channels are 1–4, the sub channels 5–8, and END is 10.
/// </summary>
public enum C_PALETTE
{
	i_Index, 
	i_MainR, 
	i_MainG, 
	i_MainB, 
	i_MainA, 
	i_SubR, 
	i_SubG, 
	i_SubB, 
	i_SubA, 
	f_SubPower, 
	END
}

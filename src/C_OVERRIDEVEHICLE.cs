/// <summary>
/// Members run from 0, so the nine i_Override members take 1 through 9 and END is 10.
/// </summary>
public enum C_OVERRIDEVEHICLE
{
	i_Index, 
	i_OverrideHandle, 
	i_OverrideChair, 
	i_OverrideSpoiler, 
	i_OverrideMuffler, 
	i_OverrideSuspension, 
	i_OverrideWheel, 
	i_OverrideEngine, 
	i_OverridePaint, 
	i_OverrideSuspensionBase, 
	END
}

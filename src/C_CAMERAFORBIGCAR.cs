/// <summary>
/// Numbered from 0: i_CarBodyID is 0, f_AdditionalHeight is 1, and END is 2.
/// </summary>
public enum C_CAMERAFORBIGCAR
{
	i_CarBodyID, 
	f_AdditionalHeight, 
	END
}

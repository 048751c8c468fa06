/// <summary>
/// Members run from 0, so END equals 4, the count of members before it.
/// </summary>
public enum CS_ELEMENTDROPINFO
{
	drop_id, 
	min, 
	max, 
	chance, 
	END
}

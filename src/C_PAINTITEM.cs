/// <summary>
/// Numbered from 0: i_PaintID is 0, s_MaterialName is 1, and END is 2.
/// </summary>
public enum C_PAINTITEM
{
	i_PaintID, 
	s_MaterialName, 
	END
}

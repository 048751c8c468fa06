/// <summary>
/// Three result codes with implicit values: SUCCESS 0, ERROR 1, NO_DATA 2.
/// </summary>
public enum ClientSocketCodes
{
	SUCCESS,
	ERROR,
	NO_DATA
}

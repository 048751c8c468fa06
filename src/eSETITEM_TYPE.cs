/// <summary>
/// Set types of cs_CarPartsSetItem's SetType column. 1 is the all-in-one set, whose body stands
/// for the whole car, as the callers that compare SetType with 1 read it.
/// </summary>
public enum eSETITEM_TYPE
{
	ALL_IN_ONE = 1,
}

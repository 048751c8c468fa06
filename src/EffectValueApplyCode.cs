/// <summary>
/// Avatar property IDs that raise a race's rewards; the race result shows the point or coin
/// bonus badge for each. They start at 1, since a property ID of 0 is no property.
/// </summary>
public enum EffectValueApplyCode
{
	ADD_POINT_RATE = 1,
	ADD_COIN_RATE = 2,
}

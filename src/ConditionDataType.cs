/// <summary>
/// INTEGER, at 0, is the sole data kind; END is 1, the count before it.
/// </summary>
public enum ConditionDataType
{
	INTEGER,
	END
}

//------------
//차량 스탯 계산 정의
//------------

public static class InAppCategory
{
    /// <summary>
    /// These are int constants rather than an enum, so any int is accepted where they are used, and
    /// their values are copied into calling code when it is compiled.
    /// </summary>
    public const int NONE = 0;
    public const int ENERGY = 1;
    public const int GAMEMONEY = 2;
	public const int CASH = 3;
    public const int SMARTPOPUP = 4;
    public const int ELEMENT = 5;
    public const int EVOLUTION = 6;
    public const int MONTHLY_PACKAGE = 7;
    public const int CHARACTER_PACKAGE = 8;
}

public enum ItemStats
{
    Speed = 0,
    Accel,
    Turbo,
    Handling,
}

/// <summary>
/// A struct, so assigning or passing it copies all four fields.
/// </summary>
public struct ItemUpgradeInfo
{
    public ItemStats type;
    public float value;
    public float currentStatusValue;
    public float nextStatusValue;
}
public enum E_PARTS_TYPE
{
    ePARTS_TYPE_BODY = 1,
    ePARTS_TYPE_SPOILERS = 2,
    ePARTS_TYPE_WHEEL = 3
}

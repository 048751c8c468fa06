/// <summary>
/// Two enums give a guerrilla event's action and PvP type; zero means NONE.
/// </summary>
public class KMGuerrillaEvent
{
    public enum Action
    {
        NONE = 0,

        PLAY = 1,
        FIRST_CLASS = 2
    }

    public enum Type
    {
        NONE = 0,

        PVP_SPEED = 1,
        PVP_ITEM = 2,
        PVP_ALL = 3
    }
}

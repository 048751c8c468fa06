/// <summary>
/// Move steps for ZpWaitingRoom_GridTrackList.DragMove: a positive step goes to the previous track
/// and a negative one to the next.
/// </summary>
public static class HorizonDir
{
	public const int hdEast = 1;
	public const int hdWest = -1;
}

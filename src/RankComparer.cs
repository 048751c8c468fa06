using System.Collections;

/// <summary>
/// Orders ZpVehicleBase objects by race position: vehicles that have a final rank come first, by
/// that rank; the rest follow by lap, then by distance driven on the lap, the furthest first.
/// </summary>
public class RankComparer : IComparer
{
	public int Compare(object x, object y)
	{
		ZpVehicleBase a = (ZpVehicleBase)x;
		ZpVehicleBase b = (ZpVehicleBase)y;

		if(a.m_FinalRank != b.m_FinalRank)
			return a.m_FinalRank.CompareTo(b.m_FinalRank);

		if(a.m_CurrentLap != b.m_CurrentLap)
			return b.m_CurrentLap.CompareTo(a.m_CurrentLap);

		return b.m_CurrentDistance.CompareTo(a.m_CurrentDistance);
	}
}

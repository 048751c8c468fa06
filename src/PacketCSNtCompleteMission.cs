/// <summary>
/// Names one completed mission by a schedule byte, a goal ID and a mission ID. These go on the wire
/// as 9 bytes in a fixed order: one byte, then two little-endian 32-bit ints.
/// </summary>
public class PacketCSNtCompleteMission {
	public byte ScheduleID;
	public int GoalID;
	public int MissionID;

	public PacketCSNtCompleteMission() {
	}
	public PacketCSNtCompleteMission( byte p_ScheduleID, int p_GoalID, int p_MissionID ) {
		ScheduleID = p_ScheduleID;
		GoalID = p_GoalID;
		MissionID = p_MissionID;
	}
	public PacketCSNtCompleteMission( PacketCSNtCompleteMission p_PacketCSNtCompleteMission ) {
		ScheduleID = p_PacketCSNtCompleteMission.ScheduleID;
		GoalID = p_PacketCSNtCompleteMission.GoalID;
		MissionID = p_PacketCSNtCompleteMission.MissionID;
	}

	public object Clone() {
		return MemberwiseClone();
	}

	public void StreamEncoding( System.IO.BinaryWriter output ) {
		output.Write( ScheduleID );
		output.Write( GoalID );
		output.Write( MissionID );
	}
	/// <summary>
	/// Reads must follow StreamEncoding's order exactly; swapping the two int reads would silently
	/// exchange GoalID and MissionID.
	/// </summary>
	public void StreamDecoding( System.IO.BinaryReader src ) {
		ScheduleID = src.ReadByte();
		GoalID = src.ReadInt32();
		MissionID = src.ReadInt32();
	}
}

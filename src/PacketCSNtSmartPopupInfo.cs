/// <summary>
/// Carries one popup index as a single byte, written and read with no other framing. The copy
/// constructor and Clone both give an equal, independent copy.
/// </summary>
public class PacketCSNtSmartPopupInfo {
	public byte SmartPopupIndex; // 0~5(하나만 열림)

	public PacketCSNtSmartPopupInfo() {
	}
	public PacketCSNtSmartPopupInfo( byte p_SmartPopupIndex ) {
		SmartPopupIndex = p_SmartPopupIndex;
	}
	public PacketCSNtSmartPopupInfo( PacketCSNtSmartPopupInfo p_PacketCSNtSmartPopupInfo ) {
		SmartPopupIndex = p_PacketCSNtSmartPopupInfo.SmartPopupIndex;
	}

	public object Clone() {
		return MemberwiseClone();
	}

	public void StreamEncoding( System.IO.BinaryWriter output ) {
		output.Write( SmartPopupIndex ); // 0~5(하나만 열림)
	}
	public void StreamDecoding( System.IO.BinaryReader src ) {
		SmartPopupIndex = src.ReadByte(); // 0~5(하나만 열림)
	}
}

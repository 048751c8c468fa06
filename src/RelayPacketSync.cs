/*
 * Carries one vehicle state snapshot, packed into 60 bytes and then compressed with CLZF2. The
 * full constructor keeps time, position and distance as 4-byte floats and stores most other floats
 * as hundredths in 2-byte shorts. It keeps only the compressed bytes for StreamEncoding.
 * StreamDecoding reverses the steps: it reads the length-prefixed bytes, decompresses them and
 * reads back in the same order. The constructor doesn't set the public fields; only StreamDecoding
 * fills them.
 */
using System.IO;

public class RelayPacketSync
{
	public float m_Time;
	public float m_PositionX;
	public float m_PositionY;
	public float m_PositionZ;
	public float m_RotationX;	// 소수 둘 째자리 까지, -327.68 ~ 327.67
	public float m_RotationY;
	public float m_RotationZ;
	public float m_RotationW;
	public float m_VelocityX;
	public float m_VelocityY;
	public float m_VelocityZ;
	public float m_AccelationX;
	public float m_AccelationY;
	public float m_AccelationZ;
	public float m_AngularVelX;
	public float m_AngularVelY;
	public float m_AngularVelZ;
	public float m_SendRate;
	public short m_AnimVehicleID;
	public short m_AnimCharacterID;
	public byte m_CurrentLap;
	public float m_CurrentDistance;
	public float m_CurrentSteer;	// 소수 둘 째자리 까지, -327.68 ~ 327.67
	public short m_DriftAngle;
	public bool m_OnBoostState;
	public bool m_OnSlipStream;
	public bool m_OnDriftAction;

	/// <summary>
	/// Holds the packed state before compression; m_ArrayBufferCompressed is what goes on the wire.
	/// </summary>
	private byte[] m_ArrayBuffer;
	private byte[] m_ArrayBufferCompressed;

	public RelayPacketSync()
	{
	}

	public RelayPacketSync(float p_Time, float p_PositionX, float p_PositionY, float p_PositionZ, float p_RotationX, float p_RotationY, float p_RotationZ, float p_RotationW, float p_VelocityX, float p_VelocityY, float p_VelocityZ, float p_AccelationX, float p_AccelationY, float p_AccelationZ, float p_AngularVelX, float p_AngularVelY, float p_AngularVelZ, float p_SendRate, short p_AnimVehicleID, short p_AnimCharacterID, byte p_CurrentLap, float p_CurrentDistance, float p_CurrentSteer, short p_DriftAngle, bool p_OnBoostState, bool p_OnSlipStream, bool p_OnDriftAction)
	{
		MemoryStream strm = new MemoryStream();
		BinaryWriter bw = new BinaryWriter(strm);

		bw.Write(p_Time);
		bw.Write(p_PositionX); bw.Write(p_PositionY); bw.Write(p_PositionZ);
		// These values pass through ToShortFromFloat and keep two decimals at most, so 1.257 comes
		// back as 1.25.
		bw.Write(ToShortFromFloat(p_RotationX)); bw.Write(ToShortFromFloat(p_RotationY)); bw.Write(ToShortFromFloat(p_RotationZ)); bw.Write(ToShortFromFloat(p_RotationW));
		bw.Write(ToShortFromFloat(p_VelocityX)); bw.Write(ToShortFromFloat(p_VelocityY)); bw.Write(ToShortFromFloat(p_VelocityZ));
		bw.Write(ToShortFromFloat(p_AccelationX)); bw.Write(ToShortFromFloat(p_AccelationY)); bw.Write(ToShortFromFloat(p_AccelationZ));
		bw.Write(ToShortFromFloat(p_AngularVelX)); bw.Write(ToShortFromFloat(p_AngularVelY)); bw.Write(ToShortFromFloat(p_AngularVelZ));
		bw.Write(ToShortFromFloat(p_SendRate));
		bw.Write(p_AnimVehicleID); bw.Write(p_AnimCharacterID);
		bw.Write(p_CurrentLap);
		// m_DriftAngle is written as a plain short without scaling, unlike m_CurrentSteer beside
		// it.
		bw.Write(p_CurrentDistance); bw.Write(ToShortFromFloat(p_CurrentSteer)); bw.Write(p_DriftAngle);
		bw.Write(p_OnBoostState); bw.Write(p_OnSlipStream); bw.Write(p_OnDriftAction);
		// GetBuffer returns the stream's whole internal array, which can be longer than the 60
		// bytes written. StreamDecoding reads only the fixed fields, so any bytes after them are
		// not read.
		m_ArrayBuffer = strm.GetBuffer();

		m_ArrayBufferCompressed = CLZF2.Compress(m_ArrayBuffer);
	}

	public void StreamEncoding(BinaryWriter output)
	{
		// Needs m_ArrayBufferCompressed, set by the full constructor or by StreamDecoding. Writes
		// an Int32 byte count, then the bytes themselves.
		output.Write(m_ArrayBufferCompressed.Length);
		output.Write(m_ArrayBufferCompressed);
	}

	public void StreamDecoding(BinaryReader src)
	{
		int len = src.ReadInt32();
		m_ArrayBufferCompressed = src.ReadBytes(len);
		m_ArrayBuffer = CLZF2.Decompress(m_ArrayBufferCompressed);

		MemoryStream strm = new MemoryStream(m_ArrayBuffer);
		BinaryReader br = new BinaryReader(strm);

		// The read order must match the constructor's write order exactly; one field out of place
		// shifts every later value.
		m_Time = br.ReadSingle();
		m_PositionX = br.ReadSingle(); m_PositionY = br.ReadSingle(); m_PositionZ = br.ReadSingle();
		m_RotationX = ToFloatFromShort(br.ReadInt16()); m_RotationY = ToFloatFromShort(br.ReadInt16()); m_RotationZ = ToFloatFromShort(br.ReadInt16()); m_RotationW = ToFloatFromShort(br.ReadInt16());
		m_VelocityX = ToFloatFromShort(br.ReadInt16()); m_VelocityY = ToFloatFromShort(br.ReadInt16()); m_VelocityZ = ToFloatFromShort(br.ReadInt16());
		m_AccelationX = ToFloatFromShort(br.ReadInt16()); m_AccelationY = ToFloatFromShort(br.ReadInt16()); m_AccelationZ = ToFloatFromShort(br.ReadInt16());
		m_AngularVelX = ToFloatFromShort(br.ReadInt16()); m_AngularVelY = ToFloatFromShort(br.ReadInt16()); m_AngularVelZ = ToFloatFromShort(br.ReadInt16());
		m_SendRate = ToFloatFromShort(br.ReadInt16());
		m_AnimVehicleID = br.ReadInt16(); m_AnimCharacterID = br.ReadInt16();
		m_CurrentLap = br.ReadByte();
		m_CurrentDistance = br.ReadSingle(); m_CurrentSteer = ToFloatFromShort(br.ReadInt16()); m_DriftAngle = br.ReadInt16();
		m_OnBoostState = br.ReadBoolean(); m_OnSlipStream = br.ReadBoolean(); m_OnDriftAction = br.ReadBoolean();
	}

	// 소수 둘 째자리 까지만 사용되므로, 억지 범위 -327.68 ~ 327.67 (mod 100)
	private short ToShortFromFloat(float InFloat)
	{
		// Scales by 100, clamps to the short range and truncates toward zero. So 1.257 gives 125,
		// 400 gives 40000 clamped to 32767, and -0.019 gives -1.
		float PreValue = 0.0f;
		PreValue = InFloat * 100.0f;

		if (PreValue > 32767.0f) return 32767;
		else if (PreValue < -32768.0f) return -32768;
		else return (short)PreValue;
	}
	private float ToFloatFromShort(short InShort)
	{
		// Divides by 100 to undo ToShortFromFloat, so 125 becomes 1.25 and 32767 becomes 327.67.
		return InShort / 100.0f;
	}
}

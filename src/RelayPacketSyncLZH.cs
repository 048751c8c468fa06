/*
 * Serialises a snapshot of motion and state values (time, position, rotation, velocity,
 * acceleration, angular velocity, lap, distance, steer, drift and three flags) into a byte buffer,
 * compresses it with CLZF2, and writes it as a length-prefixed block. StreamDecoding reverses that
 * path and fills the public fields. The argument constructor and StreamEncoding form the sending
 * side, while the empty constructor and StreamDecoding form the receiving side. Both sides share
 * the two private buffers and depend on one fixed field order.
 */
using System.IO;

public class RelayPacketSyncLZH
{
	public float	m_Time;

	public float	m_PositionX;
	public float	m_PositionY;
	public float	m_PositionZ;

	public float	m_RotationX;
	public float	m_RotationY;
	public float	m_RotationZ;
	public float	m_RotationW;

	public float	m_VelocityX;
	public float	m_VelocityY;
	public float	m_VelocityZ;

	public float	m_AccelationX;
	public float	m_AccelationY;
	public float	m_AccelationZ;

	public float	m_AngularVelX;
	public float	m_AngularVelY;
	public float	m_AngularVelZ;

	public float	m_SendRate;

	public short	m_AnimVehicleID;
	public short	m_AnimCharacterID;

	public byte		m_CurrentLap;
	public float	m_CurrentDistance;

	public float	m_CurrentSteer;
	public short	m_DriftAngle;

	public bool		m_OnBoostState;
	public bool		m_OnSlipStream;
	public bool		m_OnDriftAction;
	
	/// <summary>
	/// Uncompressed field bytes, built by the argument constructor or produced by decompression in
	/// StreamDecoding.
	/// </summary>
	private	byte[]	m_ArrayBuffer;
	/// <summary>
	/// Compressed block that StreamEncoding writes; it must be set by the argument constructor or a
	/// prior StreamDecoding before encoding.
	/// </summary>
	private	byte[]	m_ArrayBufferCompressed;

	public RelayPacketSyncLZH()
	{
	}

	/// <summary>
	/// The public fields are not assigned here; they keep their defaults and are filled only by
	/// StreamDecoding.
	/// </summary>
	public RelayPacketSyncLZH( float p_Time,
				float p_PositionX, float p_PositionY, float p_PositionZ,
				float p_RotationX, float p_RotationY, float p_RotationZ, float p_RotationW,
				float p_VelocityX, float p_VelocityY, float p_VelocityZ,
				float p_AccelationX, float p_AccelationY, float p_AccelationZ,
				float p_AngularVelX, float p_AngularVelY, float p_AngularVelZ,
				float p_SendRate, short p_AnimVehicleID, short p_AnimCharacterID,
				byte p_CurrentLap, float p_CurrentDistance, float p_CurrentSteer, short p_DriftAngle, bool p_OnBoostState, bool p_OnSlipStream, bool p_OnDriftAction )
	{
		MemoryStream	MemoryStreamObj = new MemoryStream();
		BinaryWriter	BinaryReaderObj = new BinaryWriter( MemoryStreamObj );

		// BinaryWriter writes little-endian, with one byte per bool: 18 floats (72 bytes), two
		// shorts (4), a byte (1), two floats (8), a short (2) and three bools (3) make 90 bytes.
		BinaryReaderObj.Write(p_Time);

		BinaryReaderObj.Write(p_PositionX);
		BinaryReaderObj.Write(p_PositionY);
		BinaryReaderObj.Write(p_PositionZ);

		BinaryReaderObj.Write(p_RotationX);
		BinaryReaderObj.Write(p_RotationY);
		BinaryReaderObj.Write(p_RotationZ);
		BinaryReaderObj.Write(p_RotationW);

		BinaryReaderObj.Write(p_VelocityX);
		BinaryReaderObj.Write(p_VelocityY);
		BinaryReaderObj.Write(p_VelocityZ);

		BinaryReaderObj.Write(p_AccelationX);
		BinaryReaderObj.Write(p_AccelationY);
		BinaryReaderObj.Write(p_AccelationZ);
		
		BinaryReaderObj.Write(p_AngularVelX);
		BinaryReaderObj.Write(p_AngularVelY);
		BinaryReaderObj.Write(p_AngularVelZ);
		
		BinaryReaderObj.Write(p_SendRate);
		
		BinaryReaderObj.Write(p_AnimVehicleID);
		BinaryReaderObj.Write(p_AnimCharacterID);

		BinaryReaderObj.Write(p_CurrentLap);
		BinaryReaderObj.Write(p_CurrentDistance);
		
		BinaryReaderObj.Write(p_CurrentSteer);
		BinaryReaderObj.Write(p_DriftAngle);
		
		BinaryReaderObj.Write(p_OnBoostState);
		BinaryReaderObj.Write(p_OnSlipStream);
		BinaryReaderObj.Write(p_OnDriftAction);

		// GetBuffer hands back the stream's internal array, which can be longer than the 90 bytes
		// written; the whole array is compressed, and decoding reads only the fields, so any tail
		// is ignored.
		m_ArrayBuffer = MemoryStreamObj.GetBuffer();
		m_ArrayBufferCompressed = CLZF2.Compress(m_ArrayBuffer);
	}

	/// <summary>
	/// The wire form is an Int32 byte count followed by the compressed bytes; StreamDecoding
	/// consumes them in that order.
	/// </summary>
	public void	StreamEncoding(BinaryWriter output)
	{
		output.Write( m_ArrayBufferCompressed.Length );
		output.Write( m_ArrayBufferCompressed );
	}
	
	public void		StreamDecoding( BinaryReader src )
	{
		int	iSize = src.ReadInt32();

		// Rejects a negative count, and on a seekable stream a count larger than what remains; for
		// example, with 20 bytes left and iSize 30 it throws before reading. Non-seekable streams
		// get only the sign check.
		if( iSize < 0 || ( src.BaseStream.CanSeek && iSize > src.BaseStream.Length - src.BaseStream.Position ) )
			throw new EndOfStreamException();
		
		// ReadBytes can return fewer than iSize bytes if the stream ends early.
		m_ArrayBufferCompressed = src.ReadBytes( iSize );
		
		m_ArrayBuffer = CLZF2.Decompress(m_ArrayBufferCompressed);

		// Fields are read in exactly the constructor's write order; changing one side without the
		// other shifts every later field.
		MemoryStream	MemoryStreamObj = new MemoryStream( m_ArrayBuffer );
		BinaryReader	BinaryReaderObj = new BinaryReader( MemoryStreamObj );
	
		m_Time					= BinaryReaderObj.ReadSingle();
		
		m_PositionX				= BinaryReaderObj.ReadSingle();
		m_PositionY				= BinaryReaderObj.ReadSingle();
		m_PositionZ				= BinaryReaderObj.ReadSingle();
		
		m_RotationX				= BinaryReaderObj.ReadSingle();
		m_RotationY				= BinaryReaderObj.ReadSingle();
		m_RotationZ				= BinaryReaderObj.ReadSingle();
		m_RotationW				= BinaryReaderObj.ReadSingle();
		
		m_VelocityX				= BinaryReaderObj.ReadSingle();
		m_VelocityY				= BinaryReaderObj.ReadSingle();
		m_VelocityZ				= BinaryReaderObj.ReadSingle();
		
		m_AccelationX			= BinaryReaderObj.ReadSingle();
		m_AccelationY			= BinaryReaderObj.ReadSingle();
		m_AccelationZ			= BinaryReaderObj.ReadSingle();

		m_AngularVelX			= BinaryReaderObj.ReadSingle();
		m_AngularVelY			= BinaryReaderObj.ReadSingle();
		m_AngularVelZ			= BinaryReaderObj.ReadSingle();
		
		m_SendRate				= BinaryReaderObj.ReadSingle();
		
		m_AnimVehicleID			= BinaryReaderObj.ReadInt16();
		m_AnimCharacterID		= BinaryReaderObj.ReadInt16();

		// The lap is one byte at offset 76, so the distance starts at offset 77; its width must
		// match the write side.
		m_CurrentLap			= BinaryReaderObj.ReadByte();
		m_CurrentDistance		= BinaryReaderObj.ReadSingle();

		m_CurrentSteer			= BinaryReaderObj.ReadSingle();
		m_DriftAngle			= BinaryReaderObj.ReadInt16();

		m_OnBoostState			= BinaryReaderObj.ReadBoolean();
		m_OnSlipStream			= BinaryReaderObj.ReadBoolean();
		m_OnDriftAction			= BinaryReaderObj.ReadBoolean();
	}
}

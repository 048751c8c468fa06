/// <summary>
/// Carries a star amount, a list of reward IDs and a first-login flag. The array goes on the wire
/// as a 32-bit count followed by that many ints, so a message with two rewards takes 4 + 4 + 2×4 +
/// 1 = 17 bytes. Decoding checks the count through ReadLength before it allocates a fresh array.
/// </summary>
public class PacketCSNtMoveRewardInfo {
	public int StarAmount;
	public int[] RewardIDArray;
	public bool IsFirstLoginReward;

	public PacketCSNtMoveRewardInfo() {
	}
	public PacketCSNtMoveRewardInfo( int p_StarAmount, int[] p_RewardIDArray, bool p_IsFirstLoginReward ) {
		StarAmount = p_StarAmount;
		// Copies element by element, so later changes to the caller's array don't reach this
		// packet; a null argument throws on .Length.
		RewardIDArray = new int[ p_RewardIDArray.Length ];
		for ( int i = 0; i < p_RewardIDArray.Length; ++i ) {
			RewardIDArray[ i ] = p_RewardIDArray[ i ];
		}
		IsFirstLoginReward = p_IsFirstLoginReward;
	}
	public PacketCSNtMoveRewardInfo( PacketCSNtMoveRewardInfo p_PacketCSNtMoveRewardInfo ) {
		StarAmount = p_PacketCSNtMoveRewardInfo.StarAmount;
		RewardIDArray = new int[ p_PacketCSNtMoveRewardInfo.RewardIDArray.Length ];
		for ( int i = 0; i < p_PacketCSNtMoveRewardInfo.RewardIDArray.Length; ++i ) {
			RewardIDArray[ i ] = p_PacketCSNtMoveRewardInfo.RewardIDArray[ i ];
		}
		IsFirstLoginReward = p_PacketCSNtMoveRewardInfo.IsFirstLoginReward;
	}

	/// <summary>
	/// MemberwiseClone is shallow: unlike the copy constructor, it leaves the clone sharing
	/// RewardIDArray with this instance.
	/// </summary>
	public object Clone() {
		return MemberwiseClone();
	}

	public void StreamEncoding( System.IO.BinaryWriter output ) {
		output.Write( StarAmount );
		output.Write( RewardIDArray.Length ); // int[]
		for ( int i = 0; i < RewardIDArray.Length; ++i ) {
			output.Write( RewardIDArray[ i ] );
		}
		output.Write( IsFirstLoginReward );
	}
	public void StreamDecoding( System.IO.BinaryReader src ) {
		StarAmount = src.ReadInt32();
		int RewardIDArray_Length = ReadLength( src, sizeof( int ) ); // int[]
		RewardIDArray = new int[ RewardIDArray_Length ];
		for ( int i = 0; i < RewardIDArray.Length; ++i ) {
			RewardIDArray[ i ] = src.ReadInt32();
		}
		IsFirstLoginReward = src.ReadBoolean();
	}

	private static int ReadLength( System.IO.BinaryReader src, int elementSize ) {
		int length = src.ReadInt32();
		System.IO.Stream stream = src.BaseStream;
		// Rejects negative counts and, on seekable streams, counts larger than the remaining bytes
		// divided by elementSize. For example, with 10 bytes left and 4-byte ints, 10 / 4 = 2, so
		// a count of 3 is refused.
		if ( length < 0 || ( stream.CanSeek && length > ( stream.Length - stream.Position ) / elementSize ) ) {
			throw new System.IO.InvalidDataException();
		}
		return length;
	}
}

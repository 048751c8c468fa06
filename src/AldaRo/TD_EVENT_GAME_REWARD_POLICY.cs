/*
 * A fixed-layout 25-byte record that copies itself and round-trips through a binary stream. Each
 * field goes out through the BinaryWriter overload that matches its declared type: 8-byte SeqID,
 * 4-byte trackID, five single bytes, then 8-byte endDate. StreamDecoding reads the same widths in
 * the same order, and nothing in the stream marks field boundaries.
 */
using System.IO;
using UnityEngine;

namespace AldaRo
{
//========================================================================================
// TD_EVENT_GAME_REWARD_POLICY
//========================================================================================
public class TD_EVENT_GAME_REWARD_POLICY
{
	public long		SeqID					;
	public int		trackID					;
	/// <summary>
	/// These five byte fields hold only 0 to 255, and each is written as exactly one byte. Widening
	/// any of them changes the record size and the position of endDate.
	/// </summary>
	public byte		gameMode				;
	public byte		expMP					;
	public byte		pointMP					;
	public byte		goldMP					;
	public byte		magicBoxMP				;
	public long		endDate					;

	public TD_EVENT_GAME_REWARD_POLICY()
	{
	}

	public TD_EVENT_GAME_REWARD_POLICY(TD_EVENT_GAME_REWARD_POLICY p_TD_EVENT_GAME_REWARD_POLICY)
	{
		// Every field is a value type, so the copy is independent of its source. A null argument
		// throws.
		SeqID						= p_TD_EVENT_GAME_REWARD_POLICY.SeqID					;
		trackID						= p_TD_EVENT_GAME_REWARD_POLICY.trackID					;
		gameMode					= p_TD_EVENT_GAME_REWARD_POLICY.gameMode				;
		expMP						= p_TD_EVENT_GAME_REWARD_POLICY.expMP					;
		pointMP						= p_TD_EVENT_GAME_REWARD_POLICY.pointMP					;
		goldMP						= p_TD_EVENT_GAME_REWARD_POLICY.goldMP					;
		magicBoxMP					= p_TD_EVENT_GAME_REWARD_POLICY.magicBoxMP				;
		endDate						= p_TD_EVENT_GAME_REWARD_POLICY.endDate					;
	}

	public TD_EVENT_GAME_REWARD_POLICY(	long p_SeqID, int p_trackID, byte p_gameMode, byte p_expMP, byte p_pointMP, byte p_goldMP, byte p_magicBoxMP, long p_endDate)
	{
		SeqID						= p_SeqID					;
		trackID						= p_trackID					;
		gameMode					= p_gameMode				;
		expMP						= p_expMP					;
		pointMP						= p_pointMP					;
		goldMP						= p_goldMP					;
		magicBoxMP					= p_magicBoxMP				;
		endDate						= p_endDate					;
	}

//----------------------------------------------------------------------------------------
// Clone.
//----------------------------------------------------------------------------------------
	public object Clone()
	{
		// No reference fields, so the clone shares nothing with the original.
		return this.MemberwiseClone();
	}
//----------------------------------------------------------------------------------------
// StreamEncoding.
//----------------------------------------------------------------------------------------
public void StreamEncoding(BinaryWriter output)
{
	// The overload is chosen by each field's static type: long gives 8 bytes, int gives 4, byte
	// gives 1. Total 8 + 4 + 5 + 8 = 25 bytes.
	output.Write( SeqID					);
	output.Write( trackID				);
	output.Write( gameMode				);
	output.Write( expMP					);
	output.Write( pointMP				);
	output.Write( goldMP				);
	output.Write( magicBoxMP			);
	output.Write( endDate				);
}

//----------------------------------------------------------------------------------------
// StreamDecoding.
//----------------------------------------------------------------------------------------
public void StreamDecoding(BinaryReader src)
{
	// The Read calls must match the widths written above. A stream shorter than 25 bytes throws
	// EndOfStreamException partway through.
	SeqID						= src.ReadInt64					();
	trackID						= src.ReadInt32					();
	gameMode					= src.ReadByte					();
	expMP						= src.ReadByte					();
	pointMP						= src.ReadByte					();
	goldMP						= src.ReadByte					();
	magicBoxMP					= src.ReadByte					();
	endDate						= src.ReadInt64					();
    }
    }
}

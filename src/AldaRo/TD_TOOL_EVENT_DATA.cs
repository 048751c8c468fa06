/*
 * A record holding two strings that copies itself and serializes to a binary stream. It writes a
 * fixed 21-byte header first: 8-byte SeqID, 8-byte nStartTicks, 1-byte nState and 4-byte nCmdType.
 * Then come strJsonData and Comment, each as an Int32 UTF-8 byte count followed by the bytes. The
 * string contents are carried as text and not parsed here. Decoding checks each count through
 * ReadLength before allocating, and encoding swaps null strings for empty ones on the object
 * itself.
 */
using System.IO;
using System.Text;
using UnityEngine;

namespace AldaRo
{
//========================================================================================
// TD_TOOL_EVENT_DATA
//========================================================================================
public class TD_TOOL_EVENT_DATA
{
	public long		SeqID					;
	public long		nStartTicks				;
	public byte		nState					;
	public int		nCmdType				;
	public string	strJsonData				;
	public string	Comment					;

	public TD_TOOL_EVENT_DATA()
	{
	}

	public TD_TOOL_EVENT_DATA(TD_TOOL_EVENT_DATA p_TD_TOOL_EVENT_DATA)
	{
		// The strings are shared by reference, which is harmless because strings are immutable.
		SeqID						= p_TD_TOOL_EVENT_DATA.SeqID					;
		nStartTicks					= p_TD_TOOL_EVENT_DATA.nStartTicks				;
		nState						= p_TD_TOOL_EVENT_DATA.nState					;
		nCmdType					= p_TD_TOOL_EVENT_DATA.nCmdType					;
		strJsonData					= p_TD_TOOL_EVENT_DATA.strJsonData				;
		Comment						= p_TD_TOOL_EVENT_DATA.Comment					;
	}

	public TD_TOOL_EVENT_DATA(	long p_SeqID, long p_nStartTicks, byte p_nState, int p_nCmdType, string p_strJsonData, string p_Comment)
	{
		SeqID						= p_SeqID					;
		nStartTicks					= p_nStartTicks				;
		nState						= p_nState					;
		nCmdType					= p_nCmdType				;
		strJsonData					= p_strJsonData				;
		Comment						= p_Comment					;
	}

//----------------------------------------------------------------------------------------
// Clone.
//----------------------------------------------------------------------------------------
	public object Clone()
	{
		// Also shares the two strings. Every other field is a value type, so the clone behaves as
		// independent.
		return this.MemberwiseClone();
	}
//----------------------------------------------------------------------------------------
// StreamEncoding.
//----------------------------------------------------------------------------------------
public void StreamEncoding(BinaryWriter output)
{
	// Header first, in this fixed order. Decoding depends on these exact widths to find where the
	// first length prefix starts.
	output.Write( SeqID					);
	output.Write( nStartTicks			);
	output.Write( nState				);
	output.Write( nCmdType				);
	// After encoding, a null strJsonData or Comment on this object becomes empty, so null does not
	// survive a round trip.
	if ( strJsonData == null )	strJsonData = string.Empty;
	var strJsonData_CharArray		 = System.Text.Encoding.UTF8.GetBytes(strJsonData);
	// The count is of UTF-8 bytes, not characters. The text "ab" writes 2 and then 2 bytes. A
	// multi-byte character adds more than one to the count.
	output.Write( strJsonData_CharArray.Length );
	output.Write( strJsonData_CharArray );
	if ( Comment == null )	Comment = string.Empty;
	var Comment_CharArray		 = System.Text.Encoding.UTF8.GetBytes(Comment);
	output.Write( Comment_CharArray.Length );
	output.Write( Comment_CharArray );
}

//----------------------------------------------------------------------------------------
// StreamDecoding.
//----------------------------------------------------------------------------------------
public void StreamDecoding(BinaryReader src)
{
	SeqID						= src.ReadInt64					();
	nStartTicks					= src.ReadInt64					();
	nState						= src.ReadByte					();
	nCmdType					= src.ReadInt32					();
	// A negative count, or on a seekable stream one larger than the bytes left, throws
	// InvalidDataException before any allocation.
	var strJsonData_Length		 = ReadLength(src);
	var strJsonData_CharArray = new byte[strJsonData_Length];
	src.Read( strJsonData_CharArray, 0, strJsonData_Length );
	strJsonData					= System.Text.Encoding.UTF8.GetString( strJsonData_CharArray );
	var Comment_Length		 = ReadLength(src);
	var Comment_CharArray = new byte[Comment_Length];
	src.Read( Comment_CharArray, 0, Comment_Length );
	Comment					= System.Text.Encoding.UTF8.GetString( Comment_CharArray );
    }

/// <summary>
/// Example: Length 50 and Position 30 leave 20 bytes, so a count of 20 passes and 21 throws. For a
/// stream that can't seek, only the negative check applies.
/// </summary>
private static int ReadLength(BinaryReader src)
{
	int length = src.ReadInt32();
	if ( length < 0 || ( src.BaseStream.CanSeek && length > src.BaseStream.Length - src.BaseStream.Position ) )
		throw new InvalidDataException();
	return length;
}
    }
}

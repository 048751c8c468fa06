/*
 * Carries the outcome of opening a magic box: a status code, the ids of the reward items and a
 * current magic point value. The id array goes on the wire as a 4-byte count followed by that many
 * 4-byte ids. For three ids, encoding writes 2 + 4 + 12 + 4 = 22 bytes.
 */
using System.IO;


/// <summary>
/// 마법상자 뽑기
/// </summary>
public class PacketCSRsBuyMagicBox
{
    public short retCode;
    public int[] _rewardItemID;
    public int currentMagicPoint;


	public PacketCSRsBuyMagicBox()
	{
	}

    public PacketCSRsBuyMagicBox(short p_retCode , int[] p__rewardItemID , int p_currentMagicPoint)
	{
		retCode          = p_retCode;
		// Copies the ids into a new array so later edits to the caller's array do not show up
		// here. A null argument throws when its Length is read.
		_rewardItemID    = new int[p__rewardItemID.Length];
		for(int i=0; i<p__rewardItemID.Length; i++)
		{
			_rewardItemID[i] = p__rewardItemID[i];
		}
		currentMagicPoint = p_currentMagicPoint;
	}

	public PacketCSRsBuyMagicBox(PacketCSRsBuyMagicBox p_PacketCSRsBuyMagicBox)
	{
		retCode = p_PacketCSRsBuyMagicBox.retCode;
		_rewardItemID = new int[p_PacketCSRsBuyMagicBox._rewardItemID.Length];
		for(int i=0; i<p_PacketCSRsBuyMagicBox._rewardItemID.Length; i++)
		{
			_rewardItemID[i] = p_PacketCSRsBuyMagicBox._rewardItemID[i];
		}
		currentMagicPoint = p_PacketCSRsBuyMagicBox.currentMagicPoint;
	}


    /// <summary>
    /// The clone is shallow and shares the same id array with this packet.
    /// </summary>
    public object Clone()
    {
        return this.MemberwiseClone();
    }


	/// <summary>
	/// 인코딩하는 함수
	/// </summary>
	/// <param name="output">출력스트림</param>
	public void StreamEncoding(BinaryWriter output)
	{
		output.Write(retCode);

		// The array must be non-null here, and the parameterless constructor leaves it null. The
		// length prefix lets the decoder size its array.
		output.Write(_rewardItemID.Length);
		for(int i=0; i<_rewardItemID.Length; i++)
		{
			output.Write(_rewardItemID[i]);
		}
		output.Write(currentMagicPoint);
	}

	/// <summary>
	/// 디코딩하는 함수
	/// </summary>
	/// <param name="src">입력스트림</param>
	public void StreamDecoding(BinaryReader src)
	{
		retCode = src.ReadInt16();

		// The count is taken as read: a negative value makes the allocation throw, and a count
		// past the end of the data ends in an end-of-stream exception.
		int _rewardItemID_COUNT = src.ReadInt32();
		_rewardItemID = new int[_rewardItemID_COUNT];
		for(int i=0; i<_rewardItemID.Length; i++)
		{
			_rewardItemID[i] = src.ReadInt32();
		}
		currentMagicPoint = src.ReadInt32();
	}

}

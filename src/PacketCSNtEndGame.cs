/*
 * Holds end-of-game reward and rating figures plus two arrays of per-entry records, and converts
 * them to and from a binary stream. The layout is fixed: six 32-bit reward values, then a
 * count-prefixed run of property records, the play count, a one-byte streak, two 32-bit rating
 * values, and finally a count-prefixed run of result records. No field names appear in the stream,
 * so StreamEncoding and StreamDecoding must keep exactly this order. The copy constructors
 * deep-copy both arrays element by element, while Clone shares them.
 */
using System.Collections.Generic;
using System.IO;

public class PacketCSNtEndGame{
	public int rewardGold;
    public int rewardBonusGold;
    public int rewardRankScore;
	public int rewardBonusRankScore;
	public int rewardLevelBonusRankScore;
    public int rewardExp;
	/// <summary>
	/// Written as a 32-bit element count followed by each element's own encoding. Decoding always
	/// produces a new array, which is empty when the count is zero.
	/// </summary>
	public AldaRo.KMPropertyInfo[] propertyInfo;
	public int playCount;
	/// <summary>
	/// Travels as one byte, so values are limited to 0 to 255.
	/// </summary>
	public byte winningStreak;
	public int UpdateEloPoint;
	public int CurrEloPoint;
	public AldaRo.SolleNixResult[] gameResults;

	public PacketCSNtEndGame()
	{
	}

	/// <summary>
	/// Both arrays are rebuilt through each element type's copy constructor, so later changes to
	/// the caller's arrays or their elements do not reach this packet. Both arrays must be
	/// non-null, because their Length is read.
	/// </summary>
	public PacketCSNtEndGame(int p_rewardGold, int p_rewardBonusGold, int p_rewardRankScore, int p_rewardBonusRankScore, int p_rewardLevelBonusRankScore, int p_rewardExp, AldaRo.KMPropertyInfo[] p_propertyInfo, int p_playCount, byte p_winningStreak, int p_UpdateEloPoint, int p_CurrEloPoint, AldaRo.SolleNixResult[] p_gameResults)
	{
		rewardGold = p_rewardGold;
        rewardBonusGold = p_rewardBonusGold;
        rewardRankScore = p_rewardRankScore;
		rewardBonusRankScore = p_rewardBonusRankScore;
		rewardLevelBonusRankScore = p_rewardLevelBonusRankScore;
        rewardExp = p_rewardExp;
		propertyInfo = new AldaRo.KMPropertyInfo[p_propertyInfo.Length];
		for(int iArrIdx=0; iArrIdx<p_propertyInfo.Length; iArrIdx++){
			propertyInfo[iArrIdx] = new AldaRo.KMPropertyInfo(p_propertyInfo[iArrIdx]);
		}
		playCount = p_playCount;
		winningStreak = p_winningStreak;
		UpdateEloPoint = p_UpdateEloPoint;
		CurrEloPoint = p_CurrEloPoint;
		gameResults = new AldaRo.SolleNixResult[p_gameResults.Length];
		for(int iArrIdx=0; iArrIdx<p_gameResults.Length; iArrIdx++){
			gameResults[iArrIdx] = new AldaRo.SolleNixResult(p_gameResults[iArrIdx]);
		}
	}

	public PacketCSNtEndGame(PacketCSNtEndGame p_PacketCSNtEndGame)
	{
        rewardGold = p_PacketCSNtEndGame.rewardGold;
        rewardBonusGold = p_PacketCSNtEndGame.rewardBonusGold;
        rewardRankScore = p_PacketCSNtEndGame.rewardRankScore;
		rewardBonusRankScore = p_PacketCSNtEndGame.rewardBonusRankScore;
		rewardLevelBonusRankScore = p_PacketCSNtEndGame.rewardLevelBonusRankScore;
        rewardExp = p_PacketCSNtEndGame.rewardExp;
		propertyInfo = new AldaRo.KMPropertyInfo[p_PacketCSNtEndGame.propertyInfo.Length];
		for(int iArrIdx=0; iArrIdx<p_PacketCSNtEndGame.propertyInfo.Length; iArrIdx++){
			propertyInfo[iArrIdx] = new AldaRo.KMPropertyInfo(p_PacketCSNtEndGame.propertyInfo[iArrIdx]);
		}
		playCount = p_PacketCSNtEndGame.playCount;
		winningStreak = p_PacketCSNtEndGame.winningStreak;
		UpdateEloPoint = p_PacketCSNtEndGame.UpdateEloPoint;
		CurrEloPoint = p_PacketCSNtEndGame.CurrEloPoint;
		gameResults = new AldaRo.SolleNixResult[p_PacketCSNtEndGame.gameResults.Length];
		for(int iArrIdx=0; iArrIdx<p_PacketCSNtEndGame.gameResults.Length; iArrIdx++){
			gameResults[iArrIdx] = new AldaRo.SolleNixResult(p_PacketCSNtEndGame.gameResults[iArrIdx]);
		}
	}

	/// <summary>
	/// MemberwiseClone copies only the top level, so the clone and the original share the same
	/// propertyInfo and gameResults arrays and the same elements.
	/// </summary>
	public object Clone()
	{
		return this.MemberwiseClone();
	}
	
    public void StreamEncoding(BinaryWriter output)
    {
		output.Write(rewardGold);
        output.Write(rewardBonusGold);
        output.Write(rewardRankScore);
		output.Write(rewardBonusRankScore);
		output.Write(rewardLevelBonusRankScore);
        output.Write(rewardExp);
		// The count prefix is the array length, which tells the decoder how many element encodings
		// follow. For example, two entries are written as the value 2 followed by two back-to-back
		// records.
		output.Write(propertyInfo.Length);
		for(int iArrIdx=0; iArrIdx<propertyInfo.Length; iArrIdx++){
			// A null slot is replaced in place with a default-constructed element, so the written
			// count still matches the records that follow. This changes the packet's own array as
			// a side effect.
			if (propertyInfo[iArrIdx] == null) { propertyInfo[iArrIdx] = new AldaRo.KMPropertyInfo(); }
			propertyInfo[iArrIdx].StreamEncoding(output);
		}
		output.Write(playCount);
		output.Write(winningStreak);
		output.Write(UpdateEloPoint);
		output.Write(CurrEloPoint);
		output.Write(gameResults.Length);
		for(int iArrIdx=0; iArrIdx<gameResults.Length; iArrIdx++){
			if (gameResults[iArrIdx] == null) { gameResults[iArrIdx] = new AldaRo.SolleNixResult(); }
			gameResults[iArrIdx].StreamEncoding(output);
		}
    }

    public void StreamDecoding(BinaryReader src)
    {
        rewardGold = src.ReadInt32();
        rewardBonusGold = src.ReadInt32();
        rewardRankScore = src.ReadInt32();
		rewardBonusRankScore = src.ReadInt32();
		rewardLevelBonusRankScore = src.ReadInt32();
        rewardExp = src.ReadInt32();
		// The count must be read before the elements it governs. A negative value cannot come from
		// StreamEncoding, so it is rejected as end of stream before any element is read.
		int lenPropertyInfo = src.ReadInt32();
		if (lenPropertyInfo < 0) { throw new EndOfStreamException(); }
		// Elements are decoded one after another, each consuming its own bytes from src. The list
		// is then turned into a fresh array that replaces the field.
		List<AldaRo.KMPropertyInfo> listPropertyInfo = new List<AldaRo.KMPropertyInfo>();
		for(int iArrIdx=0; iArrIdx<lenPropertyInfo; iArrIdx++){
			AldaRo.KMPropertyInfo info = new AldaRo.KMPropertyInfo();
			info.StreamDecoding(src);
			listPropertyInfo.Add(info);
		}
		propertyInfo = listPropertyInfo.ToArray();
		playCount = src.ReadInt32();
		winningStreak = src.ReadByte();
		UpdateEloPoint = src.ReadInt32();
		CurrEloPoint = src.ReadInt32();
		// Uses the same count-then-elements scheme as propertyInfo. It is read after the two
		// rating values to mirror the order in StreamEncoding.
		int lenGameResults = src.ReadInt32();
		if (lenGameResults < 0) { throw new EndOfStreamException(); }
		List<AldaRo.SolleNixResult> listGameResults = new List<AldaRo.SolleNixResult>();
		for(int iArrIdx=0; iArrIdx<lenGameResults; iArrIdx++){
			AldaRo.SolleNixResult result = new AldaRo.SolleNixResult();
			result.StreamDecoding(src);
			listGameResults.Add(result);
		}
		gameResults = listGameResults.ToArray();
    }
}

/*
 * Writes and reads one verified purchase as a length-prefixed UTF-8 transaction ID followed by a
 * four-byte bonus count.
 */
using System.IO;
using System.Text;

namespace AldaRo
{
	/// <summary>
	/// A purchase that the server verified: its transaction ID and the bonus points it earned.
	/// </summary>
	public class KMBillingData
	{
		public string transactionID;
		public int BonusPoint;

		public KMBillingData()
		{
		}

		public KMBillingData(KMBillingData p_KMBillingData)
		{
			this.transactionID = p_KMBillingData.transactionID;
			this.BonusPoint = p_KMBillingData.BonusPoint;
		}

		/// <summary>
		/// A null transactionID becomes an empty string on this instance before writing. ID "t1"
		/// with BonusPoint 5 takes 4 + 2 + 4 = 10 bytes.
		/// </summary>
		public void StreamEncoding(BinaryWriter output)
		{
			if (transactionID == null) transactionID = string.Empty;
			byte[] BuftransactionID = Encoding.UTF8.GetBytes(transactionID);
			output.Write(BuftransactionID.Length);
			output.Write(BuftransactionID);
			output.Write(BonusPoint);
		}

		private static int ReadLength(BinaryReader src)
		{
			int length = src.ReadInt32();
			if (length < 0 || (src.BaseStream.CanSeek && length > src.BaseStream.Length - src.BaseStream.Position))
				throw new EndOfStreamException();
			return length;
		}

		/// <summary>
		/// Reads the ID through the guarded ReadLength, then BonusPoint as a plain Int32 with no
		/// range check, so negative values pass through.
		/// </summary>
		public void StreamDecoding(BinaryReader src)
		{
			int BuftransactionIDLength = ReadLength(src);
			byte[] BuftransactionID = new byte[BuftransactionIDLength];
			src.Read(BuftransactionID, 0, BuftransactionIDLength);
			transactionID = Encoding.UTF8.GetString(BuftransactionID);
			BonusPoint = src.ReadInt32();
		}
	}
}

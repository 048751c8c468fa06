/*
 * Carries the five strings of one store purchase and writes or reads them as length-prefixed UTF-8
 * in a fixed order. StreamEncoding and StreamDecoding must list the fields in the same order,
 * because nothing on the wire names a field. ReadLength checks each count before a buffer of that
 * size is allocated.
 */
using System.IO;
using System.Text;

namespace AldaRo
{
	/// <summary>
	/// One store purchase as the verify request sends it to the server: five strings, each an Int32
	/// UTF-8 byte count and the bytes. The platform fills those it has and leaves the others empty.
	/// </summary>
	public class BillingPurchaseData
	{
		public string transactionID;
		public string purchaseData;
		public string signature;
		public string receipt;
		public string marketTID;

		public BillingPurchaseData()
		{
		}

		public BillingPurchaseData(string p_transactionID, string p_purchaseData, string p_signature, string p_receipt, string p_marketTID)
		{
			this.transactionID = p_transactionID;
			this.purchaseData = p_purchaseData;
			this.signature = p_signature;
			this.receipt = p_receipt;
			this.marketTID = p_marketTID;
		}

		/// <summary>
		/// Copies the five references; strings are immutable, so the copy never shares changeable
		/// state with its source.
		/// </summary>
		public BillingPurchaseData(BillingPurchaseData p_BillingPurchaseData)
		{
			this.transactionID = p_BillingPurchaseData.transactionID;
			this.purchaseData = p_BillingPurchaseData.purchaseData;
			this.signature = p_BillingPurchaseData.signature;
			this.receipt = p_BillingPurchaseData.receipt;
			this.marketTID = p_BillingPurchaseData.marketTID;
		}

		/// <summary>
		/// Writes transactionID, purchaseData, signature, receipt and marketTID in that order. A
		/// null field is replaced by an empty string on this object itself, so encoding changes the
		/// instance. Example: receipt "ab" goes out as the Int32 2 (four little-endian bytes) and
		/// then the bytes 61 62, six bytes in all.
		/// </summary>
		public void StreamEncoding(BinaryWriter output)
		{
			if (transactionID == null) transactionID = string.Empty;
			byte[] BuftransactionID = Encoding.UTF8.GetBytes(transactionID);
			output.Write(BuftransactionID.Length);
			output.Write(BuftransactionID);
			if (purchaseData == null) purchaseData = string.Empty;
			byte[] BufpurchaseData = Encoding.UTF8.GetBytes(purchaseData);
			output.Write(BufpurchaseData.Length);
			output.Write(BufpurchaseData);
			if (signature == null) signature = string.Empty;
			byte[] Bufsignature = Encoding.UTF8.GetBytes(signature);
			output.Write(Bufsignature.Length);
			output.Write(Bufsignature);
			if (receipt == null) receipt = string.Empty;
			byte[] Bufreceipt = Encoding.UTF8.GetBytes(receipt);
			output.Write(Bufreceipt.Length);
			output.Write(Bufreceipt);
			if (marketTID == null) marketTID = string.Empty;
			byte[] BufmarketTID = Encoding.UTF8.GetBytes(marketTID);
			output.Write(BufmarketTID.Length);
			output.Write(BufmarketTID);
		}

		/// <summary>
		/// Reads a byte count and rejects a negative one. On a seekable stream it also rejects a
		/// count larger than the bytes left: with Length 20 and Position 8 after the count, 12
		/// bytes remain, so 12 passes and 13 throws EndOfStreamException.
		/// </summary>
		private static int ReadLength(BinaryReader src)
		{
			int length = src.ReadInt32();
			if (length < 0 || (src.BaseStream.CanSeek && length > src.BaseStream.Length - src.BaseStream.Position))
				throw new EndOfStreamException();
			return length;
		}

		/// <summary>
		/// Reads the fields back in the order StreamEncoding wrote them; a field written as an
		/// empty string arrives with count 0 and decodes to an empty string, not null.
		/// </summary>
		public void StreamDecoding(BinaryReader src)
		{
			int BuftransactionIDLength = ReadLength(src);
			byte[] BuftransactionID = new byte[BuftransactionIDLength];
			src.Read(BuftransactionID, 0, BuftransactionIDLength);
			transactionID = Encoding.UTF8.GetString(BuftransactionID);
			int BufpurchaseDataLength = ReadLength(src);
			byte[] BufpurchaseData = new byte[BufpurchaseDataLength];
			src.Read(BufpurchaseData, 0, BufpurchaseDataLength);
			purchaseData = Encoding.UTF8.GetString(BufpurchaseData);
			int BufsignatureLength = ReadLength(src);
			byte[] Bufsignature = new byte[BufsignatureLength];
			src.Read(Bufsignature, 0, BufsignatureLength);
			signature = Encoding.UTF8.GetString(Bufsignature);
			int BufreceiptLength = ReadLength(src);
			byte[] Bufreceipt = new byte[BufreceiptLength];
			src.Read(Bufreceipt, 0, BufreceiptLength);
			receipt = Encoding.UTF8.GetString(Bufreceipt);
			int BufmarketTIDLength = ReadLength(src);
			byte[] BufmarketTID = new byte[BufmarketTIDLength];
			src.Read(BufmarketTID, 0, BufmarketTIDLength);
			marketTID = Encoding.UTF8.GetString(BufmarketTID);
		}
	}
}

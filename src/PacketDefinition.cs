/// <summary>
/// Defines binary messages, each able to write its fields to a BinaryWriter and read them back from
/// a BinaryReader in the same fixed order and widths, so StreamEncoding and StreamDecoding of a
/// class must always be changed together. Arrays travel as an Int32 element count followed by the
/// elements. Classes with arrays validate that count through their own private ReadArrayCount
/// before allocating. Nested item records encode and decode themselves through their own
/// StreamEncoding and StreamDecoding, sharing the caller's stream position. Constructors that take
/// arrays rebuild them element by element, while Clone returns a memberwise copy that shares the
/// same array instances.
/// </summary>
public class  PacketCSRsCompleteDecomposeTutorial
{
	/// <summary>
	/// Written first, as a 4-byte Int32, so the decoder reads it with ReadInt32 before any array
	/// count.
	/// </summary>
	public int retCode;
	/// <summary>
	/// Each entry occupies 8 bytes on the wire, which is why decoding passes 8 as the minimum
	/// element size.
	/// </summary>
	public long[] DecomposeItemUIDArray;
	public AldaRo.KMProductItem[] kResultElementItem;
	public  PacketCSRsCompleteDecomposeTutorial(){}

	/// <summary>
	/// Reading .Length on a null array argument throws NullReferenceException, so both arrays must
	/// be non-null, although either may be empty.
	/// </summary>
	public  PacketCSRsCompleteDecomposeTutorial(int p_retCode,long[] p_DecomposeItemUIDArray,AldaRo.KMProductItem[] p_kResultElementItem)
{
		retCode=p_retCode;
		// Copying the long values one by one gives this packet its own array, so later writes to
		// the caller's array do not show up here.
		DecomposeItemUIDArray = new long[p_DecomposeItemUIDArray.Length];
		for(int i=0;i<p_DecomposeItemUIDArray.Length;++i)
		{
			DecomposeItemUIDArray[i]= p_DecomposeItemUIDArray[i];
		}
		// Each element is rebuilt through the KMProductItem constructor that takes an existing
		// item, rather than storing the caller's references.
		kResultElementItem = new AldaRo.KMProductItem[p_kResultElementItem.Length];
		for(int i=0;i<p_kResultElementItem.Length;++i)
		{
			kResultElementItem[i]= new AldaRo.KMProductItem(p_kResultElementItem[i]);
		}
	}
	/// <summary>
	/// Follows the same steps as the constructor above, so the source packet's two arrays must not
	/// be null.
	/// </summary>
	public  PacketCSRsCompleteDecomposeTutorial(PacketCSRsCompleteDecomposeTutorial p_PacketCSRsCompleteDecomposeTutorial)
{
		retCode=p_PacketCSRsCompleteDecomposeTutorial.retCode;
		DecomposeItemUIDArray = new long[p_PacketCSRsCompleteDecomposeTutorial.DecomposeItemUIDArray.Length];
		for(int i=0;i<p_PacketCSRsCompleteDecomposeTutorial.DecomposeItemUIDArray.Length;++i)
		{
			DecomposeItemUIDArray[i]= p_PacketCSRsCompleteDecomposeTutorial.DecomposeItemUIDArray[i];
		}
		kResultElementItem = new AldaRo.KMProductItem[p_PacketCSRsCompleteDecomposeTutorial.kResultElementItem.Length];
		for(int i=0;i<p_PacketCSRsCompleteDecomposeTutorial.kResultElementItem.Length;++i)
		{
			kResultElementItem[i]= new AldaRo.KMProductItem(p_PacketCSRsCompleteDecomposeTutorial.kResultElementItem[i]);
		}
	}
	/// <summary>
	/// MemberwiseClone copies only the field values, so the clone and this instance refer to the
	/// same arrays and the same item objects; use the copy constructor when separate arrays are
	/// needed.
	/// </summary>
	public object Clone () {
		return this.MemberwiseClone ();
	}
	/// <summary>
	/// Layout: retCode (4 bytes), UID count (4), count × 8 bytes of UIDs, item count (4), then each
	/// item's own encoding. For example, two UIDs and no items give 4 + 4 + 16 + 4 = 28 bytes.
	/// </summary>
	public void StreamEncoding(System.IO.BinaryWriter output)
	{
		output.Write (retCode);
		output.Write(DecomposeItemUIDArray.Length);
		for (int i=0;i<DecomposeItemUIDArray.Length;++i) {
			output.Write (DecomposeItemUIDArray[i]);
		}
		output.Write(kResultElementItem.Length);
		for (int i=0;i<kResultElementItem.Length;++i) {
			// A null slot is replaced in place with a default item, so one record is written for
			// every counted element and the decoder reads back exactly Length records; this also
			// changes the packet's own array.
			if(kResultElementItem[i]==null)
				kResultElementItem[i]=new AldaRo.KMProductItem();
			kResultElementItem[i].StreamEncoding(output);
		}
	}


	/// <summary>
	/// Reads the Int32 count and throws EndOfStreamException if it is negative or if, on a seekable
	/// stream, count × minElementSize exceeds the bytes left. The cast to long stops the product
	/// from overflowing: 300,000,000 × 8 is 2.4 billion, beyond Int32 range. For example, a count
	/// of 10 with size 8 and 50 bytes left gives 80 &gt; 50, which throws before any array is
	/// allocated. A non-seekable stream gets only the negative check.
	/// </summary>
	private static int ReadArrayCount(System.IO.BinaryReader src, int minElementSize)
	{
		int count = src.ReadInt32();
		System.IO.Stream stream = src.BaseStream;
		if (count < 0 || (stream.CanSeek && (long)count * minElementSize > stream.Length - stream.Position))
			throw new System.IO.EndOfStreamException();
		return count;
	}

	/// <summary>
	/// Reads the fields in exactly the order StreamEncoding writes them, replacing the current
	/// arrays with new ones.
	/// </summary>
	public void StreamDecoding(System.IO.BinaryReader src)
	{
		retCode = src.ReadInt32();
		// 8 matches the width of each ReadInt64 below.
		int DecomposeItemUIDArrayCount = ReadArrayCount(src, 8);
		DecomposeItemUIDArray = new long[ DecomposeItemUIDArrayCount];
		for(int i=0;i<DecomposeItemUIDArray.Length;++i)
		{
			DecomposeItemUIDArray[i] = src.ReadInt64();
		}
		// With a minimum of 1 byte per element, the check rejects only counts larger than the
		// number of bytes left.
		int kResultElementItemCount = ReadArrayCount(src, 1);
		kResultElementItem = new AldaRo.KMProductItem[ kResultElementItemCount];
		for(int i=0;i<kResultElementItem.Length;++i)
		{
			// Each element starts as a default instance and is then filled by its own
			// StreamDecoding, which moves the shared reader forward.
			kResultElementItem[i] = new AldaRo.KMProductItem();
			kResultElementItem[i].StreamDecoding(src);
		}
	}
}
		


/// <summary>
/// A request with no fields. Encoding writes nothing and decoding reads nothing, so its body is
/// empty.
/// </summary>
public class  PacketCSRqCompleteMakePartsTutorial
{
	
	public  PacketCSRqCompleteMakePartsTutorial(){}

	public  PacketCSRqCompleteMakePartsTutorial(PacketCSRqCompleteMakePartsTutorial p_PacketCSRqCompleteMakePartsTutorial)
{
	}
	public object Clone () {
		return this.MemberwiseClone ();
	}
	public void StreamEncoding(System.IO.BinaryWriter output)
	{
	}


	public void StreamDecoding(System.IO.BinaryReader src)
	{
	}
}
		


/// <summary>
/// A response carrying a return code, an array of consumed items and one produced item.
/// </summary>
public class  PacketCSRsCompleteMakePartsTutorial
{
	public int retCode;
	public AldaRo.KMProductItem[] consumedItems;
	public AldaRo.KMUserItem producedItem;
	public  PacketCSRsCompleteMakePartsTutorial(){}

	public  PacketCSRsCompleteMakePartsTutorial(int p_retCode,AldaRo.KMProductItem[] p_consumedItems,AldaRo.KMUserItem p_producedItem)
{
		retCode=p_retCode;
		consumedItems = new AldaRo.KMProductItem[p_consumedItems.Length];
		for(int i=0;i<p_consumedItems.Length;++i)
		{
			consumedItems[i]= new AldaRo.KMProductItem(p_consumedItems[i]);
		}
		// p_producedItem is passed straight to the KMUserItem constructor that takes an item;
		// p_consumedItems must be non-null because its Length is read.
		producedItem = new AldaRo.KMUserItem(p_producedItem);
	}
	public  PacketCSRsCompleteMakePartsTutorial(PacketCSRsCompleteMakePartsTutorial p_PacketCSRsCompleteMakePartsTutorial)
{
		retCode=p_PacketCSRsCompleteMakePartsTutorial.retCode;
		consumedItems = new AldaRo.KMProductItem[p_PacketCSRsCompleteMakePartsTutorial.consumedItems.Length];
		for(int i=0;i<p_PacketCSRsCompleteMakePartsTutorial.consumedItems.Length;++i)
		{
			consumedItems[i]= new AldaRo.KMProductItem(p_PacketCSRsCompleteMakePartsTutorial.consumedItems[i]);
		}
		producedItem = new AldaRo.KMUserItem(p_PacketCSRsCompleteMakePartsTutorial.producedItem);
	}
	public object Clone () {
		// Shares consumedItems and producedItem with the original, as with every Clone here.
		return this.MemberwiseClone ();
	}
	/// <summary>
	/// Layout: retCode (4), consumed count (4), each consumed item's encoding, then exactly one
	/// KMUserItem encoding with no count in front of it.
	/// </summary>
	public void StreamEncoding(System.IO.BinaryWriter output)
	{
		output.Write (retCode);
		output.Write(consumedItems.Length);
		for (int i=0;i<consumedItems.Length;++i) {
			if(consumedItems[i]==null)
				consumedItems[i]=new AldaRo.KMProductItem();
			consumedItems[i].StreamEncoding(output);
		}
		// A null producedItem is replaced with a default one, because the decoder always reads one
		// KMUserItem after the array.
		if(producedItem==null)
			producedItem=new AldaRo.KMUserItem();
		producedItem.StreamEncoding(output);
	}


	private static int ReadArrayCount(System.IO.BinaryReader src, int minElementSize)
	{
		int count = src.ReadInt32();
		System.IO.Stream stream = src.BaseStream;
		if (count < 0 || (stream.CanSeek && (long)count * minElementSize > stream.Length - stream.Position))
			throw new System.IO.EndOfStreamException();
		return count;
	}

	public void StreamDecoding(System.IO.BinaryReader src)
	{
		retCode = src.ReadInt32();
		// 1 is the minimum size per element, so a count is rejected only if it exceeds the bytes
		// left.
		int consumedItemsCount = ReadArrayCount(src, 1);
		consumedItems = new AldaRo.KMProductItem[ consumedItemsCount];
		for(int i=0;i<consumedItems.Length;++i)
		{
			consumedItems[i] = new AldaRo.KMProductItem();
			consumedItems[i].StreamDecoding(src);
		}
		// Read unconditionally after the array, mirroring the single record that StreamEncoding
		// always writes.
		producedItem = new AldaRo.KMUserItem();
		producedItem.StreamDecoding(src);
	}
}
		


/// <summary>
/// A notification carrying only a count-prefixed array of user items.
/// </summary>
public class  PacketCSNtAddInventory
{
	public AldaRo.KMUserItem[] AddItemArray;
	public  PacketCSNtAddInventory(){}

	public  PacketCSNtAddInventory(AldaRo.KMUserItem[] p_AddItemArray)
{
		AddItemArray = new AldaRo.KMUserItem[p_AddItemArray.Length];
		for(int i=0;i<p_AddItemArray.Length;++i)
		{
			AddItemArray[i]= new AldaRo.KMUserItem(p_AddItemArray[i]);
		}
	}
	public  PacketCSNtAddInventory(PacketCSNtAddInventory p_PacketCSNtAddInventory)
{
		AddItemArray = new AldaRo.KMUserItem[p_PacketCSNtAddInventory.AddItemArray.Length];
		for(int i=0;i<p_PacketCSNtAddInventory.AddItemArray.Length;++i)
		{
			AddItemArray[i]= new AldaRo.KMUserItem(p_PacketCSNtAddInventory.AddItemArray[i]);
		}
	}
	public object Clone () {
		return this.MemberwiseClone ();
	}
	public void StreamEncoding(System.IO.BinaryWriter output)
	{
		// An empty array still writes its 4-byte count of zero, so the decoder sees a zero-length
		// array rather than running past the end of the message.
		output.Write(AddItemArray.Length);
		for (int i=0;i<AddItemArray.Length;++i) {
			if(AddItemArray[i]==null)
				AddItemArray[i]=new AldaRo.KMUserItem();
			AddItemArray[i].StreamEncoding(output);
		}
	}


	private static int ReadArrayCount(System.IO.BinaryReader src, int minElementSize)
	{
		int count = src.ReadInt32();
		System.IO.Stream stream = src.BaseStream;
		if (count < 0 || (stream.CanSeek && (long)count * minElementSize > stream.Length - stream.Position))
			throw new System.IO.EndOfStreamException();
		return count;
	}

	public void StreamDecoding(System.IO.BinaryReader src)
	{
		// Unlike the classes above, there is no retCode to read first: the count is the first
		// Int32 in the body.
		int AddItemArrayCount = ReadArrayCount(src, 1);
		AddItemArray = new AldaRo.KMUserItem[ AddItemArrayCount];
		for(int i=0;i<AddItemArray.Length;++i)
		{
			AddItemArray[i] = new AldaRo.KMUserItem();
			AddItemArray[i].StreamDecoding(src);
		}
	}
}
		


/// <summary>
/// A notification with two count-prefixed arrays, always written and read with AddItems first and
/// modifyItemsInfo second.
/// </summary>
public class  PacketCSNtGainItem
{
	public AldaRo.KMUserItem[] AddItems;
	public AldaRo.KMModifyItemInfo[] modifyItemsInfo;
	public  PacketCSNtGainItem(){}

	/// <summary>
	/// Both arrays must be non-null; each element is rebuilt through its type's constructor that
	/// takes an existing instance.
	/// </summary>
	public  PacketCSNtGainItem(AldaRo.KMUserItem[] p_AddItems,AldaRo.KMModifyItemInfo[] p_modifyItemsInfo)
{
		AddItems = new AldaRo.KMUserItem[p_AddItems.Length];
		for(int i=0;i<p_AddItems.Length;++i)
		{
			AddItems[i]= new AldaRo.KMUserItem(p_AddItems[i]);
		}
		modifyItemsInfo = new AldaRo.KMModifyItemInfo[p_modifyItemsInfo.Length];
		for(int i=0;i<p_modifyItemsInfo.Length;++i)
		{
			modifyItemsInfo[i]= new AldaRo.KMModifyItemInfo(p_modifyItemsInfo[i]);
		}
	}
	public  PacketCSNtGainItem(PacketCSNtGainItem p_PacketCSNtGainItem)
{
		AddItems = new AldaRo.KMUserItem[p_PacketCSNtGainItem.AddItems.Length];
		for(int i=0;i<p_PacketCSNtGainItem.AddItems.Length;++i)
		{
			AddItems[i]= new AldaRo.KMUserItem(p_PacketCSNtGainItem.AddItems[i]);
		}
		modifyItemsInfo = new AldaRo.KMModifyItemInfo[p_PacketCSNtGainItem.modifyItemsInfo.Length];
		for(int i=0;i<p_PacketCSNtGainItem.modifyItemsInfo.Length;++i)
		{
			modifyItemsInfo[i]= new AldaRo.KMModifyItemInfo(p_PacketCSNtGainItem.modifyItemsInfo[i]);
		}
	}
	public object Clone () {
		return this.MemberwiseClone ();
	}
	public void StreamEncoding(System.IO.BinaryWriter output)
	{
		output.Write(AddItems.Length);
		for (int i=0;i<AddItems.Length;++i) {
			if(AddItems[i]==null)
				AddItems[i]=new AldaRo.KMUserItem();
			AddItems[i].StreamEncoding(output);
		}
		// The second count follows directly after the last AddItems record, with no separator, so
		// each element's encoding must consume exactly what it wrote.
		output.Write(modifyItemsInfo.Length);
		for (int i=0;i<modifyItemsInfo.Length;++i) {
			if(modifyItemsInfo[i]==null)
				modifyItemsInfo[i]=new AldaRo.KMModifyItemInfo();
			modifyItemsInfo[i].StreamEncoding(output);
		}
	}


	private static int ReadArrayCount(System.IO.BinaryReader src, int minElementSize)
	{
		int count = src.ReadInt32();
		System.IO.Stream stream = src.BaseStream;
		if (count < 0 || (stream.CanSeek && (long)count * minElementSize > stream.Length - stream.Position))
			throw new System.IO.EndOfStreamException();
		return count;
	}

	public void StreamDecoding(System.IO.BinaryReader src)
	{
		int AddItemsCount = ReadArrayCount(src, 1);
		AddItems = new AldaRo.KMUserItem[ AddItemsCount];
		for(int i=0;i<AddItems.Length;++i)
		{
			AddItems[i] = new AldaRo.KMUserItem();
			AddItems[i].StreamDecoding(src);
		}
		// Checked against the bytes left after all AddItems records have been read.
		int modifyItemsInfoCount = ReadArrayCount(src, 1);
		modifyItemsInfo = new AldaRo.KMModifyItemInfo[ modifyItemsInfoCount];
		for(int i=0;i<modifyItemsInfo.Length;++i)
		{
			modifyItemsInfo[i] = new AldaRo.KMModifyItemInfo();
			modifyItemsInfo[i].StreamDecoding(src);
		}
	}
}
		


/// <summary>
/// A notification with a return code followed by two arrays of user items.
/// </summary>
public class  PacketCSNtChangeInventoryInfo
{
	public int retCode;
	public AldaRo.KMUserItem[] AddItems;
	public AldaRo.KMUserItem[] DelItems;
	public  PacketCSNtChangeInventoryInfo(){}

	public  PacketCSNtChangeInventoryInfo(int p_retCode,AldaRo.KMUserItem[] p_AddItems,AldaRo.KMUserItem[] p_DelItems)
{
		retCode=p_retCode;
		AddItems = new AldaRo.KMUserItem[p_AddItems.Length];
		for(int i=0;i<p_AddItems.Length;++i)
		{
			AddItems[i]= new AldaRo.KMUserItem(p_AddItems[i]);
		}
		DelItems = new AldaRo.KMUserItem[p_DelItems.Length];
		for(int i=0;i<p_DelItems.Length;++i)
		{
			DelItems[i]= new AldaRo.KMUserItem(p_DelItems[i]);
		}
	}
	public  PacketCSNtChangeInventoryInfo(PacketCSNtChangeInventoryInfo p_PacketCSNtChangeInventoryInfo)
{
		retCode=p_PacketCSNtChangeInventoryInfo.retCode;
		AddItems = new AldaRo.KMUserItem[p_PacketCSNtChangeInventoryInfo.AddItems.Length];
		for(int i=0;i<p_PacketCSNtChangeInventoryInfo.AddItems.Length;++i)
		{
			AddItems[i]= new AldaRo.KMUserItem(p_PacketCSNtChangeInventoryInfo.AddItems[i]);
		}
		DelItems = new AldaRo.KMUserItem[p_PacketCSNtChangeInventoryInfo.DelItems.Length];
		for(int i=0;i<p_PacketCSNtChangeInventoryInfo.DelItems.Length;++i)
		{
			DelItems[i]= new AldaRo.KMUserItem(p_PacketCSNtChangeInventoryInfo.DelItems[i]);
		}
	}
	public object Clone () {
		return this.MemberwiseClone ();
	}
	/// <summary>
	/// Layout: retCode (4), AddItems count (4), each added item's encoding, DelItems count (4),
	/// then each deleted item's encoding.
	/// </summary>
	public void StreamEncoding(System.IO.BinaryWriter output)
	{
		output.Write (retCode);
		output.Write(AddItems.Length);
		for (int i=0;i<AddItems.Length;++i) {
			if(AddItems[i]==null)
				AddItems[i]=new AldaRo.KMUserItem();
			AddItems[i].StreamEncoding(output);
		}
		output.Write(DelItems.Length);
		for (int i=0;i<DelItems.Length;++i) {
			if(DelItems[i]==null)
				DelItems[i]=new AldaRo.KMUserItem();
			DelItems[i].StreamEncoding(output);
		}
	}


	private static int ReadArrayCount(System.IO.BinaryReader src, int minElementSize)
	{
		int count = src.ReadInt32();
		System.IO.Stream stream = src.BaseStream;
		if (count < 0 || (stream.CanSeek && (long)count * minElementSize > stream.Length - stream.Position))
			throw new System.IO.EndOfStreamException();
		return count;
	}

	public void StreamDecoding(System.IO.BinaryReader src)
	{
		retCode = src.ReadInt32();
		int AddItemsCount = ReadArrayCount(src, 1);
		AddItems = new AldaRo.KMUserItem[ AddItemsCount];
		for(int i=0;i<AddItems.Length;++i)
		{
			AddItems[i] = new AldaRo.KMUserItem();
			AddItems[i].StreamDecoding(src);
		}
		// The DelItems count is read only after every AddItems record has been decoded, so a short
		// AddItems record would shift this read.
		int DelItemsCount = ReadArrayCount(src, 1);
		DelItems = new AldaRo.KMUserItem[ DelItemsCount];
		for(int i=0;i<DelItems.Length;++i)
		{
			DelItems[i] = new AldaRo.KMUserItem();
			DelItems[i].StreamDecoding(src);
		}
	}
}
		


/// <summary>
/// A request carrying a count-prefixed array of social friend digest records.
/// </summary>
public class  PacketCSRqKakaoAppFriendInfo
{
	public AldaRo.KMSocialFriendDigest[] appFriendInfo;
	public  PacketCSRqKakaoAppFriendInfo(){}

	public  PacketCSRqKakaoAppFriendInfo(AldaRo.KMSocialFriendDigest[] p_appFriendInfo)
{
		appFriendInfo = new AldaRo.KMSocialFriendDigest[p_appFriendInfo.Length];
		for(int i=0;i<p_appFriendInfo.Length;++i)
		{
			appFriendInfo[i]= new AldaRo.KMSocialFriendDigest(p_appFriendInfo[i]);
		}
	}
	public  PacketCSRqKakaoAppFriendInfo(PacketCSRqKakaoAppFriendInfo p_PacketCSRqKakaoAppFriendInfo)
{
		appFriendInfo = new AldaRo.KMSocialFriendDigest[p_PacketCSRqKakaoAppFriendInfo.appFriendInfo.Length];
		for(int i=0;i<p_PacketCSRqKakaoAppFriendInfo.appFriendInfo.Length;++i)
		{
			appFriendInfo[i]= new AldaRo.KMSocialFriendDigest(p_PacketCSRqKakaoAppFriendInfo.appFriendInfo[i]);
		}
	}
	public object Clone () {
		return this.MemberwiseClone ();
	}
	public void StreamEncoding(System.IO.BinaryWriter output)
	{
		output.Write(appFriendInfo.Length);
		for (int i=0;i<appFriendInfo.Length;++i) {
			// A null entry is encoded as a default digest, so the count on the wire always equals
			// appFriendInfo.Length.
			if(appFriendInfo[i]==null)
				appFriendInfo[i]=new AldaRo.KMSocialFriendDigest();
			appFriendInfo[i].StreamEncoding(output);
		}
	}


	private static int ReadArrayCount(System.IO.BinaryReader src, int minElementSize)
	{
		int count = src.ReadInt32();
		System.IO.Stream stream = src.BaseStream;
		if (count < 0 || (stream.CanSeek && (long)count * minElementSize > stream.Length - stream.Position))
			throw new System.IO.EndOfStreamException();
		return count;
	}

	public void StreamDecoding(System.IO.BinaryReader src)
	{
		// A negative count throws EndOfStreamException before any array is created.
		int appFriendInfoCount = ReadArrayCount(src, 1);
		appFriendInfo = new AldaRo.KMSocialFriendDigest[ appFriendInfoCount];
		for(int i=0;i<appFriendInfo.Length;++i)
		{
			appFriendInfo[i] = new AldaRo.KMSocialFriendDigest();
			appFriendInfo[i].StreamDecoding(src);
		}
	}
}
		


public class  PacketCSRsKakaoAppFriendInfo
{
	/// <summary>
	/// This retCode is a 2-byte Int16, unlike the 4-byte Int32 retCode in several other messages
	/// here, so encoder and decoder must both keep the 2-byte width.
	/// </summary>
	public short retCode;
	public  PacketCSRsKakaoAppFriendInfo(){}

	public  PacketCSRsKakaoAppFriendInfo(short p_retCode)
{
		retCode=p_retCode;
	}
	public  PacketCSRsKakaoAppFriendInfo(PacketCSRsKakaoAppFriendInfo p_PacketCSRsKakaoAppFriendInfo)
{
		retCode=p_PacketCSRsKakaoAppFriendInfo.retCode;
	}
	public object Clone () {
		return this.MemberwiseClone ();
	}
	public void StreamEncoding(System.IO.BinaryWriter output)
	{
		output.Write (retCode);
	}


	public void StreamDecoding(System.IO.BinaryReader src)
	{
		// ReadInt16 matches the 2 bytes that Write(short) produces.
		retCode = src.ReadInt16();
	}
}
		


public class  PacketCSNtSendRetrunRewardPostToFlowerSender
{
	/// <summary>
	/// Written and read as a single 8-byte Int64, so the body is always 8 bytes.
	/// </summary>
	public System.Int64 userUID;
	public  PacketCSNtSendRetrunRewardPostToFlowerSender(){}

	public  PacketCSNtSendRetrunRewardPostToFlowerSender(System.Int64 p_userUID)
{
		userUID=p_userUID;
	}
	public  PacketCSNtSendRetrunRewardPostToFlowerSender(PacketCSNtSendRetrunRewardPostToFlowerSender p_PacketCSNtSendRetrunRewardPostToFlowerSender)
{
		userUID=p_PacketCSNtSendRetrunRewardPostToFlowerSender.userUID;
	}
	public object Clone () {
		return this.MemberwiseClone ();
	}
	public void StreamEncoding(System.IO.BinaryWriter output)
	{
		output.Write (userUID);
	}


	public void StreamDecoding(System.IO.BinaryReader src)
	{
		userUID = src.ReadInt64();
	}
}
		


public class  PacketCSRqCreateGameRoom
{
	/// <summary>
	/// Each byte field takes exactly one byte on the wire, so this request's body is 2 bytes:
	/// gameMode, then ChannelType.
	/// </summary>
	public byte gameMode;
	public byte ChannelType;
	public  PacketCSRqCreateGameRoom(){}

	public  PacketCSRqCreateGameRoom(byte p_gameMode,byte p_ChannelType)
{
		gameMode=p_gameMode;
		this.ChannelType=p_ChannelType;
	}
	public  PacketCSRqCreateGameRoom(PacketCSRqCreateGameRoom p_PacketCSRqCreateGameRoom)
{
		gameMode=p_PacketCSRqCreateGameRoom.gameMode;
		this.ChannelType=p_PacketCSRqCreateGameRoom.ChannelType;
	}
	public object Clone () {
		return this.MemberwiseClone ();
	}
	public void StreamEncoding(System.IO.BinaryWriter output)
	{
		output.Write (gameMode);
		output.Write (this.ChannelType);
	}


	public void StreamDecoding(System.IO.BinaryReader src)
	{
		// The order gameMode then ChannelType must match StreamEncoding, because both fields are
		// plain bytes and a swap would not raise an error.
		gameMode = src.ReadByte();
		this.ChannelType =src.ReadByte();
	}
}
		


public class  PacketCSRsCreateGameRoom
{
	/// <summary>
	/// A 4-byte Int32 return code is the whole body.
	/// </summary>
	public int retCode;
	public  PacketCSRsCreateGameRoom(){}

	public  PacketCSRsCreateGameRoom(int p_retCode)
{
		retCode=p_retCode;
	}
	public  PacketCSRsCreateGameRoom(PacketCSRsCreateGameRoom p_PacketCSRsCreateGameRoom)
{
		retCode=p_PacketCSRsCreateGameRoom.retCode;
	}
	public object Clone () {
		return this.MemberwiseClone ();
	}
	public void StreamEncoding(System.IO.BinaryWriter output)
	{
		output.Write (retCode);
	}


	public void StreamDecoding(System.IO.BinaryReader src)
	{
		retCode = src.ReadInt32();
	}
}
		


public class  PacketCSRqJoinGameRoom
{
	/// <summary>
	/// Layout: gameServerId (2 bytes), channelId (4), roomId (8), for a fixed body of 14 bytes.
	/// </summary>
	public ushort gameServerId;
	public int channelId;
	public System.UInt64 roomId;
	public  PacketCSRqJoinGameRoom(){}

	public  PacketCSRqJoinGameRoom(ushort p_gameServerId,int p_channelId,System.UInt64 p_roomId)
{
		gameServerId=p_gameServerId;
		channelId=p_channelId;
		roomId=p_roomId;
	}
	public  PacketCSRqJoinGameRoom(PacketCSRqJoinGameRoom p_PacketCSRqJoinGameRoom)
{
		gameServerId=p_PacketCSRqJoinGameRoom.gameServerId;
		channelId=p_PacketCSRqJoinGameRoom.channelId;
		roomId=p_PacketCSRqJoinGameRoom.roomId;
	}
	public object Clone () {
		return this.MemberwiseClone ();
	}
	public void StreamEncoding(System.IO.BinaryWriter output)
	{
		output.Write (gameServerId);
		output.Write (channelId);
		output.Write (roomId);
	}


	public void StreamDecoding(System.IO.BinaryReader src)
	{
		// Each read width matches the declared field type: UInt16, Int32, then UInt64.
		gameServerId = src.ReadUInt16();
		channelId = src.ReadInt32();
		roomId = src.ReadUInt64();
	}
}
		


public class  PacketCSRsJoinGameRoom
{
	/// <summary>
	/// A 2-byte Int16 return code is the whole body.
	/// </summary>
	public short retCode;
	public  PacketCSRsJoinGameRoom(){}

	public  PacketCSRsJoinGameRoom(short p_retCode)
{
		retCode=p_retCode;
	}
	public  PacketCSRsJoinGameRoom(PacketCSRsJoinGameRoom p_PacketCSRsJoinGameRoom)
{
		retCode=p_PacketCSRsJoinGameRoom.retCode;
	}
	public object Clone () {
		return this.MemberwiseClone ();
	}
	public void StreamEncoding(System.IO.BinaryWriter output)
	{
		output.Write (retCode);
	}


	public void StreamDecoding(System.IO.BinaryReader src)
	{
		retCode = src.ReadInt16();
	}
}
		


/// <summary>
/// A request with two single-byte fields followed by a count-prefixed array of Int32 values.
/// </summary>
public class  PacketCSRqQuickJoinGameRoom
{
	public byte gameMode;
	public byte ChannelType;
	public int[] consumableItems;
	public  PacketCSRqQuickJoinGameRoom(){}

	/// <summary>
	/// p_consumableItems must be non-null. Its values are copied into a new array, so later changes
	/// to the caller's array do not reach this packet.
	/// </summary>
	public  PacketCSRqQuickJoinGameRoom(byte p_gameMode,byte p_ChannelType,int[] p_consumableItems)
{
		gameMode=p_gameMode;
		this.ChannelType=p_ChannelType;
		consumableItems = new int[p_consumableItems.Length];
		for(int i=0;i<p_consumableItems.Length;++i)
		{
			consumableItems[i]= p_consumableItems[i];
		}
	}
	public  PacketCSRqQuickJoinGameRoom(PacketCSRqQuickJoinGameRoom p_PacketCSRqQuickJoinGameRoom)
{
		gameMode=p_PacketCSRqQuickJoinGameRoom.gameMode;
		this.ChannelType=p_PacketCSRqQuickJoinGameRoom.ChannelType;
		consumableItems = new int[p_PacketCSRqQuickJoinGameRoom.consumableItems.Length];
		for(int i=0;i<p_PacketCSRqQuickJoinGameRoom.consumableItems.Length;++i)
		{
			consumableItems[i]= p_PacketCSRqQuickJoinGameRoom.consumableItems[i];
		}
	}
	public object Clone () {
		return this.MemberwiseClone ();
	}
	/// <summary>
	/// Layout: gameMode (1), ChannelType (1), count (4), then 4 bytes per entry. For example, three
	/// entries give 1 + 1 + 4 + 12 = 18 bytes.
	/// </summary>
	public void StreamEncoding(System.IO.BinaryWriter output)
	{
		output.Write (gameMode);
		output.Write (this.ChannelType);
		output.Write(consumableItems.Length);
		for (int i=0;i<consumableItems.Length;++i) {
			output.Write (consumableItems[i]);
		}
	}


	private static int ReadArrayCount(System.IO.BinaryReader src, int minElementSize)
	{
		int count = src.ReadInt32();
		System.IO.Stream stream = src.BaseStream;
		if (count < 0 || (stream.CanSeek && (long)count * minElementSize > stream.Length - stream.Position))
			throw new System.IO.EndOfStreamException();
		return count;
	}

	public void StreamDecoding(System.IO.BinaryReader src)
	{
		gameMode = src.ReadByte();
		this.ChannelType =src.ReadByte();
		// 4 matches the width of each ReadInt32 below. For example, a count of 5 needs at least 20
		// bytes left on a seekable stream.
		int consumableItemsCount = ReadArrayCount(src, 4);
		consumableItems = new int[ consumableItemsCount];
		for(int i=0;i<consumableItems.Length;++i)
		{
			consumableItems[i] = src.ReadInt32();
		}
	}
}
		


public class  PacketCSRsQuickJoinGameRoom
{
	/// <summary>
	/// A 4-byte Int32 return code is the whole body, read back with ReadInt32.
	/// </summary>
	public int retCode;
	public  PacketCSRsQuickJoinGameRoom(){}

	public  PacketCSRsQuickJoinGameRoom(int p_retCode)
{
		retCode=p_retCode;
	}
	public  PacketCSRsQuickJoinGameRoom(PacketCSRsQuickJoinGameRoom p_PacketCSRsQuickJoinGameRoom)
{
		retCode=p_PacketCSRsQuickJoinGameRoom.retCode;
	}
	public object Clone () {
		return this.MemberwiseClone ();
	}
	public void StreamEncoding(System.IO.BinaryWriter output)
	{
		output.Write (retCode);
	}


	public void StreamDecoding(System.IO.BinaryReader src)
	{
		retCode = src.ReadInt32();
	}
}
		


/// <summary>
/// A request with no fields, whose encoding and decoding write and read nothing.
/// </summary>
public class  PacketCSRqLeaveGameRoom
{
	
	public  PacketCSRqLeaveGameRoom(){}

	public  PacketCSRqLeaveGameRoom(PacketCSRqLeaveGameRoom p_PacketCSRqLeaveGameRoom)
{
	}
	public object Clone () {
		return this.MemberwiseClone ();
	}
	public void StreamEncoding(System.IO.BinaryWriter output)
	{
	}


	public void StreamDecoding(System.IO.BinaryReader src)
	{
	}
}
		


public class  PacketCSRsLeaveGameRoom
{
	/// <summary>
	/// A 2-byte Int16 return code is the whole body.
	/// </summary>
	public short retCode;
	public  PacketCSRsLeaveGameRoom(){}

	public  PacketCSRsLeaveGameRoom(short p_retCode)
{
		retCode=p_retCode;
	}
	public  PacketCSRsLeaveGameRoom(PacketCSRsLeaveGameRoom p_PacketCSRsLeaveGameRoom)
{
		retCode=p_PacketCSRsLeaveGameRoom.retCode;
	}
	public object Clone () {
		return this.MemberwiseClone ();
	}
	public void StreamEncoding(System.IO.BinaryWriter output)
	{
		output.Write (retCode);
	}


	public void StreamDecoding(System.IO.BinaryReader src)
	{
		retCode = src.ReadInt16();
	}
}
		


/// <summary>
/// A request with no fields and an empty body.
/// </summary>
public class  PacketCSRqReturnLobby
{
	
	public  PacketCSRqReturnLobby(){}

	public  PacketCSRqReturnLobby(PacketCSRqReturnLobby p_PacketCSRqReturnLobby)
{
	}
	public object Clone () {
		return this.MemberwiseClone ();
	}
	public void StreamEncoding(System.IO.BinaryWriter output)
	{
	}


	public void StreamDecoding(System.IO.BinaryReader src)
	{
	}
}
		


/// <summary>
/// A response with no fields and an empty body, so decoding leaves the reader's position unchanged.
/// </summary>
public class  PacketCSRsReturnLobby
{
	
	public  PacketCSRsReturnLobby(){}

	public  PacketCSRsReturnLobby(PacketCSRsReturnLobby p_PacketCSRsReturnLobby)
{
	}
	public object Clone () {
		return this.MemberwiseClone ();
	}
	public void StreamEncoding(System.IO.BinaryWriter output)
	{
	}


	public void StreamDecoding(System.IO.BinaryReader src)
	{
	}
}

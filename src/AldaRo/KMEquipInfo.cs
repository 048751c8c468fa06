using System.IO;

namespace AldaRo
{
	/// <summary>
	/// An item whose equip state the equip reply reports.
	/// The client reads no field of it, so its body is empty on the wire.
	/// </summary>
	public class KMEquipInfo
	{
		public KMEquipInfo()
		{
		}

		public KMEquipInfo(KMEquipInfo p_KMEquipInfo)
		{
		}

		public void StreamEncoding(BinaryWriter output)
		{
		}

		public void StreamDecoding(BinaryReader src)
		{
		}
	}
}

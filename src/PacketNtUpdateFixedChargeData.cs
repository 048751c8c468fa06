/// <summary>
/// Wraps one nested charge data object that serializes itself. Encoding substitutes a default
/// instance for null, and decoding builds a new instance before reading into it.
/// </summary>
public class PacketNtUpdateFixedChargeData
{
	public AldaRo.KMFixedChargeData fixedChargeData;
	
	public	PacketNtUpdateFixedChargeData()
	{
	}

	public	PacketNtUpdateFixedChargeData( AldaRo.KMFixedChargeData p_fixedChargeData )
	{
		// A new nested instance is built from the argument instead of storing the argument itself.
		fixedChargeData = new AldaRo.KMFixedChargeData(p_fixedChargeData);
	}

	public	PacketNtUpdateFixedChargeData( PacketNtUpdateFixedChargeData p_PacketNtUpdateFixedChargeData )
	{
		fixedChargeData = new AldaRo.KMFixedChargeData(p_PacketNtUpdateFixedChargeData.fixedChargeData);
	}
	
	public object	Clone()
	{
		return MemberwiseClone();
	}

	public void	StreamEncoding( System.IO.BinaryWriter output )
	{
		if ( fixedChargeData == null )
			fixedChargeData = new AldaRo.KMFixedChargeData();
		fixedChargeData.StreamEncoding(output);
	}
	
	public void	StreamDecoding( System.IO.BinaryReader src )
	{
		fixedChargeData = new AldaRo.KMFixedChargeData();
		fixedChargeData.StreamDecoding(src);
	}
}

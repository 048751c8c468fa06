/// <summary>
/// Carries one float delay. BinaryWriter writes it as 4 bytes and ReadSingle reads it back, so both
/// sides must agree on a 32-bit float.
/// </summary>
public class PacketCSNtResume
{
	public float	DelayTime;
	
	public	PacketCSNtResume()
	{
	}

	public	PacketCSNtResume( float p_DelayTime )
	{
		DelayTime = p_DelayTime;
	}

	public	PacketCSNtResume( PacketCSNtResume p_PacketCSNtResume )
	{
		DelayTime = p_PacketCSNtResume.DelayTime;
	}
	
	public object	Clone()
	{
		return MemberwiseClone();
	}

	public void	StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write( DelayTime );
	}
	
	public void	StreamDecoding( System.IO.BinaryReader src )
	{
		DelayTime = src.ReadSingle();
	}
}

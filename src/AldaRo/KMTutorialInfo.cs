/*
 * Records a tutorial type and whether it can progress, and copies and serializes them as two
 * bytes: the type byte, then the flag.
 */
namespace AldaRo
{

public class KMTutorialInfo  {
	public byte		   TutorialType;
	public bool		   IsProgressable;
	
	public KMTutorialInfo( )
	{
	}
	
	public KMTutorialInfo(
			 byte		  p_TutorialType,
			 bool		  p_IsProgressable)
	{
		TutorialType = p_TutorialType;
		IsProgressable = p_IsProgressable;
	}
	
	public KMTutorialInfo(KMTutorialInfo p_KMTutorialInfo)
	{
		TutorialType = p_KMTutorialInfo.TutorialType;
		IsProgressable = p_KMTutorialInfo.IsProgressable;
	}
	
	public object Clone()
	{
		return MemberwiseClone();
	}
	
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write((byte)TutorialType);
		output.Write((bool)IsProgressable);
	}
	
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		// Reads in the same order as encoding, and any non-zero flag byte reads back as true.
		TutorialType = (byte)src.ReadByte();
		IsProgressable = (bool)src.ReadBoolean();
	}
	
};

}

/*
 * Records a post box tab and whether it has a new post, and copies and serializes both as two
 * single bytes, the tab first and the flag second.
 */
namespace AldaRo
{

public class KMPostBoxFlag  {
	public byte		   PostBoxTab;
	public bool		   IsNewPost;
	
	public KMPostBoxFlag( )
	{
	}
	
	public KMPostBoxFlag(
			 byte		  p_PostBoxTab,
			 bool		  p_IsNewPost)
	{
		this.PostBoxTab = p_PostBoxTab;
		IsNewPost = p_IsNewPost;
	}
	
	public KMPostBoxFlag(KMPostBoxFlag p_KMPostBoxFlag)
	{
		this.PostBoxTab = p_KMPostBoxFlag.PostBoxTab;
		IsNewPost = p_KMPostBoxFlag.IsNewPost;
	}
	
	public object Clone()
	{
		return MemberwiseClone();
	}
	
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write((byte)this.PostBoxTab);
		output.Write((bool)IsNewPost);
	}
	
	/// <summary>
	/// A second byte of any non-zero value decodes as true.
	/// </summary>
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		this.PostBoxTab = (byte)src.ReadByte();
		IsNewPost = (bool)src.ReadBoolean();
	}
	
};

}

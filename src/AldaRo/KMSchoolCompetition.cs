using System.IO;

namespace AldaRo
{
	/// <summary>
	/// The school (clan) the player belongs to in the school competition.
	/// </summary>
	public class KMSchoolCompetition
	{
		public int clanCode;

		public KMSchoolCompetition()
		{
		}

		public KMSchoolCompetition(KMSchoolCompetition p_KMSchoolCompetition)
		{
			this.clanCode = p_KMSchoolCompetition.clanCode;
		}

		public void StreamEncoding(BinaryWriter output)
		{
			output.Write(clanCode);
		}

		public void StreamDecoding(BinaryReader src)
		{
			clanCode = src.ReadInt32();
		}
	}
}

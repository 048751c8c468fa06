/*
 * A reply made of an Int16 return code followed by an AldaRo.KMSchoolCompetition, whose own
 * encoding forms the rest of the body. Encoding replaces a null competition with a default
 * instance, and decoding allocates a fresh instance to read into. The constructors copy the
 * competition through its copy constructor, while Clone shares it.
 */
using UnityEngine;
using System.IO;

public class PacketCSRsSchoolAdmission
{
    public short retCode;
    public AldaRo.KMSchoolCompetition schoolCompetitionInfo;

    public PacketCSRsSchoolAdmission() { }
    public PacketCSRsSchoolAdmission(short p_retCode, AldaRo.KMSchoolCompetition p_schoolCompetitionInfo)
    {
        this.retCode = p_retCode;
        this.schoolCompetitionInfo = new AldaRo.KMSchoolCompetition(p_schoolCompetitionInfo);
    }
    public PacketCSRsSchoolAdmission(PacketCSRsSchoolAdmission p_PacketCSRsSchoolAdmission)
    {
        this.retCode = p_PacketCSRsSchoolAdmission.retCode;
        this.schoolCompetitionInfo = new AldaRo.KMSchoolCompetition(p_PacketCSRsSchoolAdmission.schoolCompetitionInfo);
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(this.retCode);

        // Writing a default instance keeps a competition body present after the code, and the null
        // field is replaced on this object.
        if (null == this.schoolCompetitionInfo)
        {
            this.schoolCompetitionInfo = new AldaRo.KMSchoolCompetition();
        }
        this.schoolCompetitionInfo.StreamEncoding(output);
    }
    public void StreamDecoding(BinaryReader src)
    {
        this.retCode = src.ReadInt16();

        this.schoolCompetitionInfo = new AldaRo.KMSchoolCompetition();
        this.schoolCompetitionInfo.StreamDecoding(src);
    }
}

/*
 * Wraps one AldaRo.KMSchoolCompetition and hands the whole body to its StreamEncoding and
 * StreamDecoding. Encoding replaces a null value on this object with a default instance, and
 * decoding builds a new instance before reading into it.
 */
using UnityEngine;
using System.IO;

public class PacketCSRsSchoolCompetitionInfo
{
    public AldaRo.KMSchoolCompetition schoolCompetitionInfo;

    public PacketCSRsSchoolCompetitionInfo() { }
    public PacketCSRsSchoolCompetitionInfo(AldaRo.KMSchoolCompetition p_schoolCompetitionInfo)
    {
        // The copy is made through KMSchoolCompetition's copy constructor, so this packet doesn't
        // share the caller's object; Clone, by contrast, shares it.
        this.schoolCompetitionInfo = new AldaRo.KMSchoolCompetition(p_schoolCompetitionInfo);
    }
    public PacketCSRsSchoolCompetitionInfo(PacketCSRsSchoolCompetitionInfo p_PacketCSRsSchoolCompetitionInfo)
    {
        this.schoolCompetitionInfo = new AldaRo.KMSchoolCompetition(p_PacketCSRsSchoolCompetitionInfo.schoolCompetitionInfo);
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        if (null == this.schoolCompetitionInfo)
        {
            this.schoolCompetitionInfo = new AldaRo.KMSchoolCompetition();
        }
        this.schoolCompetitionInfo.StreamEncoding(output);
    }
    public void StreamDecoding(BinaryReader src)
    {
        this.schoolCompetitionInfo = new AldaRo.KMSchoolCompetition();
        this.schoolCompetitionInfo.StreamDecoding(src);
    }
}

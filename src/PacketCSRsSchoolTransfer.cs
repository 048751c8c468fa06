/*
 * A reply of an Int16 return code followed by an AldaRo.KMSchoolCompetition, which encodes and
 * decodes itself after the code. A null competition is replaced on this object with a default
 * instance before writing, and decoding builds a new instance to read into. The constructors copy
 * through KMSchoolCompetition's copy constructor, while Clone shares the reference.
 */
using UnityEngine;
using System.IO;

public class PacketCSRsSchoolTransfer
{
    public short retCode;
    public AldaRo.KMSchoolCompetition schoolCompetitionInfo;

    public PacketCSRsSchoolTransfer() { }
    public PacketCSRsSchoolTransfer(short p_retCode, AldaRo.KMSchoolCompetition p_schoolCompetitionInfo)
    {
        this.retCode = p_retCode;
        this.schoolCompetitionInfo = new AldaRo.KMSchoolCompetition(p_schoolCompetitionInfo);
    }
    public PacketCSRsSchoolTransfer(PacketCSRsSchoolTransfer p_PacketCSRsSchoolTransfer)
    {
        this.retCode = p_PacketCSRsSchoolTransfer.retCode;
        this.schoolCompetitionInfo = new AldaRo.KMSchoolCompetition(p_PacketCSRsSchoolTransfer.schoolCompetitionInfo);
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(this.retCode);

        // Substituting a default instance ensures a competition body follows the code in the
        // stream.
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

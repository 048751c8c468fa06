/*
 * Carries two 4-byte integers, trackId then requestType, so the message is always 8 bytes.
 * StreamDecoding must read them in that order to match StreamEncoding.
 */
using System;
using System.IO;

public class PacketCSRqChangeTrack
{	
	public Int32 trackId;
	/// <summary>
	/// Sent as a plain integer; no value of it is checked here.
	/// </summary>
	public Int32 requestType;

	public PacketCSRqChangeTrack() {}
	public PacketCSRqChangeTrack(Int32 p_trackId, Int32 p_requestType)
	{
		trackId = p_trackId;
		requestType = p_requestType;
	}

	public PacketCSRqChangeTrack(PacketCSRqChangeTrack p_PacketCSRqChangeTrack)
	{
		trackId = p_PacketCSRqChangeTrack.trackId;
		requestType = p_PacketCSRqChangeTrack.requestType;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

	
	public void StreamEncoding(BinaryWriter output)
	{
		output.Write(trackId);
		output.Write(requestType);
	}
	public void StreamDecoding(BinaryReader src)
	{
		trackId = src.ReadInt32();
		requestType = src.ReadInt32();
	}
}

/*
 * Holds a relay host string and a UDP port. The string goes out as a 4-byte UTF-8 byte count
 * followed by those bytes, then the port as a 4-byte integer. Decoding reads the same three parts
 * in the same order.
 */
using System;
using System.IO;
using System.Text; 

public class PacketCSNtRelayServerInfo
{	
	public String relayServerIp;
	public Int32 relayServerUdpPort;

	public PacketCSNtRelayServerInfo() {}
	public PacketCSNtRelayServerInfo(String p_relayServerIp, Int32 p_relayServerUdpPort)
	{
		relayServerIp = p_relayServerIp;
		relayServerUdpPort = p_relayServerUdpPort;
	}

	public PacketCSNtRelayServerInfo(PacketCSNtRelayServerInfo p_PacketCSNtRelayServerInfo)
	{
		relayServerIp = p_PacketCSNtRelayServerInfo.relayServerIp;
		relayServerUdpPort = p_PacketCSNtRelayServerInfo.relayServerUdpPort;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

	
	public void StreamEncoding(BinaryWriter output)
	{
		// A null host is sent as an empty string: the prefix is 0, no bytes follow, and the field
		// stays empty afterwards.
		if (relayServerIp == null) relayServerIp = string.Empty;
		byte[] isRelayServerIpByte = Encoding.UTF8.GetBytes(relayServerIp);
		// The prefix counts encoded bytes, not characters, so "é" writes 2.
		output.Write(isRelayServerIpByte.Length);
		output.Write(isRelayServerIpByte);
		output.Write(relayServerUdpPort);
	}
	public void StreamDecoding(BinaryReader src)
	{
		Int32 isRelayServerIpByteLength = ReadLength(src, 1);
		byte[] relayServerIpBytes = new Byte[isRelayServerIpByteLength];
		src.Read(relayServerIpBytes, 0, isRelayServerIpByteLength);
		relayServerIp = Encoding.UTF8.GetString(relayServerIpBytes);
		relayServerUdpPort = src.ReadInt32();
	}

	private static Int32 ReadLength(BinaryReader src, long elementSize)
	{
		Int32 length = src.ReadInt32();
		Stream stream = src.BaseStream;
		// Rejects a negative count. On a seekable stream it also rejects a count above the bytes
		// left divided by elementSize; with 10 bytes left and size 1, at most 10 is allowed.
		if (length < 0 || (stream.CanSeek && length > (stream.Length - stream.Position) / elementSize))
			throw new EndOfStreamException();
		return length;
	}
}

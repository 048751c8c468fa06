/*
 * Turns the three relay packet types into byte arrays and back, with RelayPacketCoder choosing the
 * type by command number: 1 is the header, 2 the ping and 3 the sync. Each encoder runs the
 * packet's own StreamEncoding into a fresh MemoryStream. Each decoder runs StreamDecoding over a
 * read-only stream on the given buffer. The byte layout therefore lives entirely in the packet
 * classes. An unknown command yields null in both directions.
 */
namespace NorlaNix
{
	using System.IO;


	/// <summary>
	/// relay packet body encoder
	/// </summary>
	public sealed class RelayPacketEncoder
	{
		public static byte[] EncodeRelayPacketHeader(RelayPacketHeader pktBody)
		{
			byte[] encoded;
			using( MemoryStream stream = new MemoryStream() )
			{
				BinaryWriter output = new BinaryWriter(stream);
				pktBody.StreamEncoding(output);
				// Flushes before ToArray so nothing still held by the writer is left out of the
				// returned copy.
				output.Flush();
				encoded = stream.ToArray();
			}
			return encoded;
		}

		public static byte[] EncodeRelayPacketPing(RelayPacketPing pktBody)
		{
			byte[] encoded;
			using( MemoryStream stream = new MemoryStream() )
			{
				BinaryWriter output = new BinaryWriter(stream);
				pktBody.StreamEncoding(output);
				output.Flush();
				encoded = stream.ToArray();
			}
			return encoded;
		}

		public static byte[] EncodeRelayPacketSync(RelayPacketSync pktBody)
		{
			byte[] encoded;
			using( MemoryStream stream = new MemoryStream() )
			{
				BinaryWriter output = new BinaryWriter(stream);
				pktBody.StreamEncoding(output);
				output.Flush();
				encoded = stream.ToArray();
			}
			return encoded;
		}
	}


	/// <summary>
	/// relay packet body decoder
	/// </summary>
	public sealed class RelayPacketDecoder
	{
		public static RelayPacketHeader DecodeRelayPacketHeader(byte[] bodyBuffer)
		{
			RelayPacketHeader packet = new RelayPacketHeader();
			// Reads from the start of the buffer: trailing bytes are ignored, and a buffer that is
			// too short makes BinaryReader throw EndOfStreamException.
			using( Stream stream = new MemoryStream(bodyBuffer, 0, bodyBuffer.Length, false) )
			{
				BinaryReader src = new BinaryReader(stream);
				packet.StreamDecoding(src);
			}
			return packet;
		}

		public static RelayPacketPing DecodeRelayPacketPing(byte[] bodyBuffer)
		{
			RelayPacketPing packet = new RelayPacketPing();
			using( Stream stream = new MemoryStream(bodyBuffer, 0, bodyBuffer.Length, false) )
			{
				BinaryReader src = new BinaryReader(stream);
				packet.StreamDecoding(src);
			}
			return packet;
		}

		public static RelayPacketSync DecodeRelayPacketSync(byte[] bodyBuffer)
		{
			RelayPacketSync packet = new RelayPacketSync();
			using( Stream stream = new MemoryStream(bodyBuffer, 0, bodyBuffer.Length, false) )
			{
				BinaryReader src = new BinaryReader(stream);
				packet.StreamDecoding(src);
			}
			return packet;
		}
	}


	/// <summary>
	/// relay packet coder : dispatch by packet command
	/// </summary>
	public sealed class RelayPacketCoder
	{
		public static byte[] Encode(int cmd, object packetClass)
		{
			switch( cmd )
			{
			case 1:
				// Each cast throws InvalidCastException when packetClass is not the type its
				// command number names.
				return RelayPacketEncoder.EncodeRelayPacketHeader((RelayPacketHeader)packetClass);
			case 2:
				return RelayPacketEncoder.EncodeRelayPacketPing((RelayPacketPing)packetClass);
			case 3:
				return RelayPacketEncoder.EncodeRelayPacketSync((RelayPacketSync)packetClass);
			default:
				return null;
			}
		}

		public static object Decode(int cmd, byte[] bodyBuffer)
		{
			switch( cmd )
			{
			case 1:
				return RelayPacketDecoder.DecodeRelayPacketHeader(bodyBuffer);
			case 2:
				return RelayPacketDecoder.DecodeRelayPacketPing(bodyBuffer);
			case 3:
				return RelayPacketDecoder.DecodeRelayPacketSync(bodyBuffer);
			default:
				return null;
			}
		}
	}
}

// Stand-in for the game's server (a game's server is not rebuilt): it listens on 127.0.0.1 and
// answers each request of the client with its reply packet (Responder.cs), framed both ways as the
// client's TCPClientSocket frames them, with the game's own C2SPacketCoder, C2SPacketHeader, CRC and
// cipher. It logs each request and reply code to standard output. The player it answers about
// starts as the data file Player.json beside it gives it (PlayerData.cs) and is kept for the run,
// shared by the connections (PlayerRun.cs). The same port number on UDP is the race's relay: it
// answers the client's relay ping.
//
// Start: dotnet run --project stubs/GameServer [-- port [data files...]]   (port 9000 when none is
// given; each data file named after the port lays its sections over Player.json's, see PlayerData)
//
// The client finds it through the files the patch step reads, in stubs/GameServer/Patch/: that
// folder stands for ZpAssetManager's asset root (the start points the URL field at it as a file:
// URL). Config/_config_iPhone.txt names 127.0.0.1 and port 9000; Resources/KR/Live/Common/ holds
// _application.txt and the other text files the step reads; Resources/KR/Live/iPhone/_version.txt
// the asset versions.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AldaRo;
using NorlaNix;

namespace GameServer
{
	public static class Program
	{
		public const int DEFAULT_PORT = 9000;

		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : DEFAULT_PORT;
			new Server(port, args.Skip(1).ToArray()).Start();
			Console.WriteLine("GameServer stand-in listening on 127.0.0.1:" + port);
			Thread.Sleep(Timeout.Infinite);
		}
	}

	/// <summary>
	/// Accepts the client's connections (the login step and the game server are both this one) and
	/// serves each on its own thread until it closes, all about the one player of the run.
	/// </summary>
	public sealed class Server
	{
		private readonly int m_port;
		private readonly PlayerRun m_player;
		private TcpListener m_listener;
		private UdpClient m_relay;
		private readonly List<TcpClient> m_clients = new List<TcpClient>();

		public Server(int port, params string[] overlays)
		{
			m_port = port;
			m_player = new PlayerRun(new PlayerData(PlayerData.DefaultPath, overlays));
		}

		public void Start()
		{
			m_listener = new TcpListener(IPAddress.Loopback, m_port);
			m_listener.Start();
			m_relay = new UdpClient(new IPEndPoint(IPAddress.Loopback, m_port));
			new Thread(AcceptLoop) { IsBackground = true }.Start();
			new Thread(RelayLoop) { IsBackground = true }.Start();
		}

		public void Stop()
		{
			m_listener.Stop();
			m_relay.Close();
			lock (m_clients)
			{
				foreach (TcpClient client in m_clients)
					client.Close();
				m_clients.Clear();
			}
		}

		private void AcceptLoop()
		{
			try
			{
				while (true)
				{
					TcpClient client = m_listener.AcceptTcpClient();
					lock (m_clients)
						m_clients.Add(client);
					new Thread(() => Serve(client)) { IsBackground = true }.Start();
				}
			}
			catch (Exception)
			{
				// Stop() closed the listener.
			}
		}

		// A relay ping (UDPRelaySocket's 10-byte header, then its body) goes back to its sender.
		private void RelayLoop()
		{
			try
			{
				while (true)
				{
					IPEndPoint sender = null;
					byte[] datagram = m_relay.Receive(ref sender);
					if (datagram.Length > 10 && RelayPacketDecoder.DecodeRelayPacketHeader(datagram).packetCode == (int)RelayPacketEnum.CMD_RelayPacketPing)
						m_relay.Send(datagram, datagram.Length, sender);
				}
			}
			catch (Exception)
			{
				// Stop() closed the relay.
			}
		}

		private void Serve(TcpClient client)
		{
			Responder responder = new Responder(m_port, m_player);
			try
			{
				NetworkStream stream = client.GetStream();
				while (true)
				{
					byte[] headerBuffer = new byte[C2SPacketHeader.LENGTH];
					stream.ReadExactly(headerBuffer);
					C2SPacketHeader header = C2SPacketDecoder.DecodeC2SPacketHeader(headerBuffer);
					byte[] body = new byte[header.mBodySize];
					stream.ReadExactly(body);

					object request = header.mBodySize > 0 ? DecodeBody(header, body) : null;
					foreach (KeyValuePair<int, object> reply in responder.Answer(header.mCode, request))
					{
						byte[] packet = EncodePacket(reply.Key, reply.Value);
						stream.Write(packet, 0, packet.Length);
					}
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("connection closed: " + e.Message);
			}
			client.Close();
		}

		// As TCPClientSocket.Receive: CRC check, then decryption, then the coder.
		private static object DecodeBody(C2SPacketHeader header, byte[] body)
		{
			if (PacketConstant.IsDataCRC(header.mOption))
			{
				uint crc = 0;
				CRCChecker.INSTANCE.GetCRC(body, body.Length, ref crc);
				if (crc != header.mCRC)
					throw new InvalidDataException("Incorrect CRC Data cmd " + header.mCode);
			}
			if (PacketConstant.IsEncrypt(header.mOption))
				Encryptor.INSTANCE.Decrypt(ref body, body.Length);
			return C2SPacketCoder.Decode(header.mCode, body);
		}

		// As TCPClientSocket.Send: the coder, encryption where the packet's encoder asks for it, CRC,
		// then the header in front.
		private static byte[] EncodePacket(int code, object body)
		{
			ushort option = PacketConstant.PACKET_CRYPT_OPTION;
			byte[] encodedBody = new byte[0];
			uint crc = 0;
			if (body == null)
			{
				option = PacketConstant.PACKET_OPTION_NONE;
			}
			else
			{
				bool isCrypt;
				encodedBody = C2SPacketCoder.Encode(code, body, out isCrypt);
				if (isCrypt)
					Encryptor.INSTANCE.Encrypt(ref encodedBody, encodedBody.Length);
				else
					option = (ushort)(option & ~PacketConstant.PACKET_OPTION_ENCRYPTION);
				CRCChecker.INSTANCE.GetCRC(encodedBody, encodedBody.Length, ref crc);
			}

			bool isCryptHeader;
			byte[] header = C2SPacketEncoder.EncodeC2SPacketHeader(new C2SPacketHeader(code, option, crc, encodedBody.Length), out isCryptHeader);
			byte[] packet = new byte[header.Length + encodedBody.Length];
			header.CopyTo(packet, 0);
			encodedBody.CopyTo(packet, header.Length);
			return packet;
		}
	}
}

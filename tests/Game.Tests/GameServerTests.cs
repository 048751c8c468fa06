using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using NorlaNix;
using Xunit;

namespace Game.Tests
{
	// The stand-in for the game's server alone, in-process on a free port: the game's own
	// TCPClientSocket sends a request and decodes what comes back.
	public class GameServerTests
	{
		// Sends one request and gathers the decoded packets until the one with code `last`.
		private static Dictionary<C2SPacketEnum, object> Exchange(C2SPacketEnum code, object body, C2SPacketEnum last, out int port)
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();

			GameServer.Server server = new GameServer.Server(port);
			server.Start();
			TCPClientSocket socket = new TCPClientSocket();
			Dictionary<C2SPacketEnum, object> received = new Dictionary<C2SPacketEnum, object>();
			try
			{
				Assert.True(socket.Connect("127.0.0.1", port));
				Assert.True(socket.Send((int)code, body));
				Stopwatch watch = Stopwatch.StartNew();
				while (!received.ContainsKey(last) && watch.ElapsedMilliseconds < 5000)
				{
					socket.ReceiveBuffer();
					int replyCode = 0;
					object reply = null;
					if (socket.Receive(ref replyCode, ref reply) == 0)
						received[(C2SPacketEnum)replyCode] = reply;
					else
						Thread.Sleep(10);
				}
			}
			finally
			{
				socket.Disconnect();
				server.Stop();
			}
			Assert.True(received.ContainsKey(last));
			return received;
		}

		[Fact]
		public void RequestGetsItsReplyWithSuccessAndTheEchoedField()
		{
			int port;
			Dictionary<C2SPacketEnum, object> received = Exchange(C2SPacketEnum.CMD_PacketCSRqRegistNickName, new PacketCSRqRegistNickName("Racer"), C2SPacketEnum.CMD_PacketCSRsRegistNickName, out port);

			PacketCSRsRegistNickName reply = (PacketCSRsRegistNickName)received[C2SPacketEnum.CMD_PacketCSRsRegistNickName];
			Assert.Equal((short)ClientErrorMessage.ERROR_NORMAL, reply.retCode);
			Assert.Equal("Racer", reply.NickName);
		}

		[Fact]
		public void GameServerInfoNamesTheServerItself()
		{
			// The reply is encrypted, so the cipher and CRC are passed both ways.
			int port;
			Dictionary<C2SPacketEnum, object> received = Exchange(C2SPacketEnum.CMD_PacketCSRqGameServerInfo, null, C2SPacketEnum.CMD_PacketCSRsGameServerInfo, out port);

			PacketCSRsGameServerInfo reply = (PacketCSRsGameServerInfo)received[C2SPacketEnum.CMD_PacketCSRsGameServerInfo];
			Assert.Equal((short)ClientErrorMessage.ERROR_NORMAL, reply.retCode);
			Assert.Equal("127.0.0.1", reply.gameServerIp);
			Assert.Equal(port, reply.gameServerPort);
		}

		[Fact]
		public void InventoryHoldsTheDefaultVehicleAndCharacterEquipped()
		{
			int port;
			Dictionary<C2SPacketEnum, object> received = Exchange(C2SPacketEnum.CMD_PacketCSRqUserInventory, null, C2SPacketEnum.CMD_PacketCSRsUserInventory, out port);

			PacketCSNtUserGeneralItem page = (PacketCSNtUserGeneralItem)received[C2SPacketEnum.CMD_PacketCSNtUserGeneralItem];
			Assert.True(page.IsEnd);
			// The first rows of cs_DefaultVehicle.csv (body 20000000) and cs_DefaultCharacter.csv.
			Assert.Contains(page.items, item => item.itemId == 20000000 && item.isEquip);
			Assert.Contains(page.items, item => item.itemId == 10199000 && item.isEquip);
			Assert.Equal((short)ClientErrorMessage.ERROR_NORMAL, ((PacketCSRsUserInventory)received[C2SPacketEnum.CMD_PacketCSRsUserInventory]).retCode);
		}
	}
}

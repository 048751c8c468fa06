using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using AldaRo;
using NorlaNix;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The loopback server of the reply dispatcher tests: the game's ZpNetwork, with its scene and
    // player managers and a screen (TScreen) that hears the events, connected to a listener here
    // that sends it replies framed as the game's server frames them.
    public abstract class LoopbackServerTests<TScreen> : IDisposable where TScreen : MonoBehaviour
    {
        readonly List<TcpListener> m_Listeners = new List<TcpListener>();
        Socket m_Server;
        protected readonly ZpNetwork m_Network;
        protected readonly TScreen m_Heard;

        protected LoopbackServerTests()
        {
            EngineHost.Reset();
            new GameObject("SceneManager").AddComponent<ZpSceneManager>().m_UseNetwork = ZpSceneManager.RMSwitch.DEFAULT;
            new GameObject("PlayerManager").AddComponent<ZpPlayerManager>();
            m_Network = new GameObject("Network").AddComponent<ZpNetwork>();
            m_Heard = new GameObject("Screen").AddComponent<TScreen>();
            foreach (MethodInfo m in typeof(TScreen).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                ZpEventListener.AddListener(m.Name, m_Heard);

            int port = Listen();
            m_Network.SetConnectionInfoTCP("127.0.0.1", port);
            Assert.True(m_Network.ConnectTCP());
            m_Server = m_Listeners[0].AcceptSocket();
        }

        public void Dispose()
        {
            m_Network.DisconnectTCP();
            m_Network.StopUDP();
            m_Server?.Close();
            foreach (TcpListener listener in m_Listeners)
                listener.Stop();
        }

        // Opens another listener and gives its port.
        protected int Listen()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            m_Listeners.Add(listener);
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        // Closes the current connection and takes the game's next one on the InListener-th listener.
        protected void Accept(int InListener)
        {
            m_Server.Close();
            m_Server = m_Listeners[InListener].AcceptSocket();
        }

        protected void Reply(C2SPacketEnum InCode, object InPacket)
        {
            bool isCrypt;
            // A packet with no fields has no body.
            byte[] body = C2SPacketCoder.Encode((int)InCode, InPacket, out isCrypt) ?? new byte[0];
            uint crc = 0;
            CRCChecker.INSTANCE.GetCRC(body, body.Length, ref crc);
            byte[] header = C2SPacketEncoder.EncodeC2SPacketHeader(
                new C2SPacketHeader((int)InCode, PacketConstant.PACKET_OPTION_DATA_CRC, crc, body.Length), out isCrypt);
            m_Server.Send(header);
            m_Server.Send(body);
        }

        // The code of the next request the game sent; its body is left unread.
        protected C2SPacketEnum ReadRequest()
        {
            byte[] code = new byte[4];
            m_Server.ReceiveTimeout = 2000;
            int read = 0;
            while (read < code.Length)
                read += m_Server.Receive(code, read, code.Length - read, SocketFlags.None);
            return (C2SPacketEnum)BitConverter.ToInt32(code, 0);
        }

        // Runs frames until the replies have been read and handled.
        protected void PumpUntil(Func<bool> InDone)
        {
            for (int i = 0; i < 300 && !InDone(); i++)
            {
                Thread.Sleep(5);
                EngineHost.Frame();
            }
            Assert.True(InDone());
        }
    }
}

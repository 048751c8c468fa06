/*
 * Checks TCPClientSocket's framing over a real loopback connection. OverLoopback hands each test a
 * connected client and the socket the listener accepted. The server side reads raw bytes with
 * ReadExactly and decodes header and body by hand, or sends frames built by Frame back to the
 * client. The client side is polled with WaitForBytes before Receive is called. The tests cover
 * login packets sent with the crypt option and a CRC over the ciphertext, a partial frame giving
 * NO_DATA until it is complete, a changed body byte giving ERROR, and frames queued behind an
 * unread one coming out in order.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using NorlaNix;
using Xunit;

namespace Game.Tests
{
    // The client's TCP frames over a loopback socket: TCPClientSocket on one end, the test's own
    // listener on the other.
    public class ProtocolTests
    {
        // Runs the test with a TCPClientSocket connected to a loopback listener, and the socket the
        // listener accepted.
        private static void OverLoopback(Action<TCPClientSocket, Socket> test)
        {
            // Port 0 lets the OS pick a free port, which is read back from LocalEndpoint when
            // connecting.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var client = new TCPClientSocket();
            try
            {
                Assert.True(client.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port));
                // AcceptSocket blocks, so it comes after Connect has returned true and the
                // connection is already queued; the other order would hang this single thread.
                using (Socket server = listener.AcceptSocket())
                {
                    // With a timeout, a ReadExactly that is owed more bytes than the client sent
                    // throws instead of blocking the test forever.
                    server.ReceiveTimeout = 5000;
                    test(client, server);
                }
            }
            finally
            {
                // Runs even when an assertion inside the test throws; the accepted socket is
                // already closed by its using block.
                client.Disconnect();
                listener.Stop();
            }
        }

        /// <summary>
        /// A single Receive may return fewer bytes than asked for, so this loops, advancing the
        /// offset, until count bytes are in.
        /// </summary>
        private static byte[] ReadExactly(Socket socket, int count)
        {
            byte[] data = new byte[count];
            for (int got = 0; got < count; )
                got += socket.Receive(data, got, count - got, SocketFlags.None);
            return data;
        }

        /// <summary>
        /// Polls up to 500 times at 10 ms, about five seconds, stopping as soon as ReceiveBuffer
        /// returns true; it asserts nothing, so the following Receive decides the outcome.
        /// </summary>
        private static void WaitForBytes(TCPClientSocket client)
        {
            for (int i = 0; i < 500 && !client.ReceiveBuffer(); i++)
                Thread.Sleep(10);
        }

        /// <summary>
        /// Zeroes the outputs, passes them by ref to the client and casts its int result to
        /// ClientSocketCodes.
        /// </summary>
        private static ClientSocketCodes Receive(TCPClientSocket client, out int code, out object body)
        {
            code = 0;
            body = null;
            return (ClientSocketCodes)client.Receive(ref code, ref body);
        }

        /// <summary>
        /// Builds a frame as the server sends it: body, a CRC over the whole body, and a header
        /// flagged PACKET_OPTION_DATA_CRC, concatenated. The body is not passed through Encryptor,
        /// whatever isCrypt reports.
        /// </summary>
        private static byte[] Frame(int code, object packet)
        {
            bool isCrypt;
            byte[] body = C2SPacketCoder.Encode(code, packet, out isCrypt);
            uint crc = 0;
            CRCChecker.INSTANCE.GetCRC(body, body.Length, ref crc);
            bool headerCrypt;
            byte[] header = C2SPacketEncoder.EncodeC2SPacketHeader(
                new C2SPacketHeader(code, AldaRo.PacketConstant.PACKET_OPTION_DATA_CRC, crc, body.Length), out headerCrypt);
            byte[] frame = new byte[header.Length + body.Length];
            header.CopyTo(frame, 0);
            body.CopyTo(frame, header.Length);
            return frame;
        }

        [Fact]
        public void EncryptedLoginCrossesTheSocketAndDecodesOnBothEnds()
        {
            OverLoopback((client, server) =>
            {
                int code = (int)C2SPacketEnum.CMD_PacketCSRqLoginKakao;
                Assert.True(client.Send(code, new PacketCSRqLoginKakao("kakao-7", "player-42")));

                byte[] headerBytes = ReadExactly(server, C2SPacketHeader.LENGTH);
                C2SPacketHeader header = C2SPacketDecoder.DecodeC2SPacketHeader(headerBytes);
                // Compares against the literal wire code rather than the enum, so a renumbered
                // enum fails here.
                Assert.Equal(14, header.mCode);
                Assert.Equal(AldaRo.PacketConstant.PACKET_CRYPT_OPTION, header.mOption);
                byte[] body = ReadExactly(server, header.mBodySize);

                // The CRC covers the body as sent, that is after the cipher.
                uint crc = 0;
                CRCChecker.INSTANCE.GetCRC(body, body.Length, ref crc);
                Assert.Equal(header.mCRC, crc);
                // Nothing left over shows that mBodySize matched exactly what the client wrote.
                Assert.Equal(0, server.Available);

                byte[] plain = (byte[])body.Clone();
                Encryptor.INSTANCE.Decrypt(ref plain, plain.Length);
                // Confirms the cipher actually changed the bytes that crossed the socket.
                Assert.NotEqual(plain, body);
                var sent = (PacketCSRqLoginKakao)C2SPacketCoder.Decode(header.mCode, plain);
                Assert.Equal("kakao-7", sent.kakaoID);
                Assert.Equal("player-42", sent.playerID);

                // The same frame sent back goes through the client's receive path.
                server.Send(headerBytes);
                server.Send(body);
                WaitForBytes(client);
                object received;
                Assert.Equal(ClientSocketCodes.SUCCESS, Receive(client, out code, out received));
                Assert.Equal((int)C2SPacketEnum.CMD_PacketCSRqLoginKakao, code);
                Assert.Equal("player-42", ((PacketCSRqLoginKakao)received).playerID);
            });
        }

        [Fact]
        public void PasswordAndTokenLoginsAreSentEncrypted()
        {
            OverLoopback((client, server) =>
            {
                Assert.True(client.Send((int)C2SPacketEnum.CMD_PacketCSRqLoginZipi, new PacketCSRqLoginZipi("alice", "secret")));
                Assert.True(client.Send((int)C2SPacketEnum.CMD_PacketCSRqLoginPW, new PacketCSRqLoginPW("alice", "token-9")));
                // The frames arrive in send order; i picks which packet type and field to expect.
                for (int i = 0; i < 2; i++)
                {
                    C2SPacketHeader header = C2SPacketDecoder.DecodeC2SPacketHeader(ReadExactly(server, C2SPacketHeader.LENGTH));
                    Assert.Equal(AldaRo.PacketConstant.PACKET_CRYPT_OPTION, header.mOption);
                    byte[] body = ReadExactly(server, header.mBodySize);
                    Encryptor.INSTANCE.Decrypt(ref body, body.Length);
                    object sent = C2SPacketCoder.Decode(header.mCode, body);
                    Assert.Equal(i == 0 ? "secret" : "token-9", i == 0 ? ((PacketCSRqLoginZipi)sent).password : ((PacketCSRqLoginPW)sent).Token);
                }
            });
        }

        [Fact]
        public void TornFrameWaitsForItsRestAndACorruptFrameIsRejected()
        {
            OverLoopback((client, server) =>
            {
                int pingCode = (int)C2SPacketEnum.CMD_PacketCSRqPing;
                byte[] frame = Frame(pingCode, new PacketCSRqPing(1234));
                int code;
                object body;

                // Header and half the body: nothing comes out, and the bytes are kept.
                int cut = C2SPacketHeader.LENGTH + 2;
                server.Send(frame, 0, cut, SocketFlags.None);
                WaitForBytes(client);
                Assert.Equal(ClientSocketCodes.NO_DATA, Receive(client, out code, out body));

                server.Send(frame, cut, frame.Length - cut, SocketFlags.None);
                WaitForBytes(client);
                Assert.Equal(ClientSocketCodes.SUCCESS, Receive(client, out code, out body));
                Assert.Equal(pingCode, code);
                Assert.Equal(1234, ((PacketCSRqPing)body).time);

                // One body byte changed on the way: the CRC no longer matches.
                frame[C2SPacketHeader.LENGTH] ^= 0x5A;
                server.Send(frame);
                WaitForBytes(client);
                Assert.Equal(ClientSocketCodes.ERROR, Receive(client, out code, out body));
                Assert.Null(body);
            });
        }

        [Fact]
        public void BytesArrivingBehindAnUnreadFrameAreKeptAfterIt()
        {
            OverLoopback((client, server) =>
            {
                int pingCode = (int)C2SPacketEnum.CMD_PacketCSRqPing;
                byte[] first = Frame(pingCode, new PacketCSRqPing(1));
                byte[] second = Frame(pingCode, new PacketCSRqPing(2));
                byte[] both = new byte[first.Length + second.Length];
                first.CopyTo(both, 0);
                second.CopyTo(both, first.Length);
                int code;
                object body;

                // One frame is read, the second stays unread when the third arrives.
                server.Send(both);
                WaitForBytes(client);
                Assert.Equal(ClientSocketCodes.SUCCESS, Receive(client, out code, out body));
                Assert.Equal(1, ((PacketCSRqPing)body).time);
                server.Send(Frame(pingCode, new PacketCSRqPing(3)));
                WaitForBytes(client);
                Assert.Equal(ClientSocketCodes.SUCCESS, Receive(client, out code, out body));
                Assert.Equal(2, ((PacketCSRqPing)body).time);
                Assert.Equal(ClientSocketCodes.SUCCESS, Receive(client, out code, out body));
                Assert.Equal(3, ((PacketCSRqPing)body).time);
            });
        }
    }
}

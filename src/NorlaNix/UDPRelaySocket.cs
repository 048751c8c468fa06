/*
 * Sends and receives game packets over one non-blocking UDP socket to a single relay server
 * endpoint. Start creates and binds the socket and records the caller's slot id and room number.
 * SendTo encodes an optional body and a header with RelayPacketCoder, places them back to back in
 * a 4096-byte buffer and sends them as one datagram. ReceiveFrom polls for one datagram, splits a
 * 10-byte header from the body and decodes both. Stop closes the socket; SendTo and ReceiveFrom
 * called without an open socket log the problem and report failure.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace NorlaNix
{
    // UDPRelay Server와의 통신을 위한 UDP Socket 통신 class
    public sealed class UDPRelaySocket
    {
        private const int mPacketBufferSize = 4096; // 송수신 버퍼 사이즈
        
        private Socket mSocket = null; // UDP socket
        private IPEndPoint mPeerAddress = null; // Remote UDP Relay Server 주소
        
        private byte[] mSendPacketBuffer; // 송신용 버퍼
        private byte[] mRecvPacketBuffer; // 수신용 버퍼
        
        private byte m_fromSlotId; // Client User의 slot id
        private int mRoomNum; // RoomNum
		
        public UDPRelaySocket():base()
        {
            mSocket = null;
            mPeerAddress = null;
            
            mSendPacketBuffer = new byte[mPacketBufferSize]; // 송신용 버퍼
            mRecvPacketBuffer = new byte[mPacketBufferSize]; // 수신용 버퍼
            Init();
        }
        
        //송수신 버퍼 및 fromSlotId 초기화
        private void Init()
        {
            mSendPacketBuffer.Initialize(); // 송신용 버퍼
            mRecvPacketBuffer.Initialize(); // 수신용 버퍼
            m_fromSlotId = 0; // Client User의 slot id
            mRoomNum = 0;
        }
        
        //rely서버와 연결 소켓 생성
        //소켓을 non-blocking 형태로 설정 하고, bind 까지 처리 
        public bool Start(string relayServerIP, int relayServerPort, int bindPort, byte playerSlotId, int roomNum)
        {
            try
            {
				// Calling Start again closes the previous socket first, so one instance holds at
				// most one socket.
				if(mSocket != null)
                {
                    Stop();
                }
				
                mSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
				mPeerAddress = new IPEndPoint(IPAddress.Parse(relayServerIP), relayServerPort);
				IPEndPoint localEndPoint = new IPEndPoint(IPAddress.Any, bindPort);
				
                mSocket.Bind(localEndPoint);
                // Non-blocking mode makes ReceiveFrom return at once with WouldBlock when nothing
                // is queued, which ReceiveFrom reports as 2.
                mSocket.Blocking = false; // socket을 non-blocking 형태로 변경
				Init();
				
				m_fromSlotId = playerSlotId;
				mRoomNum = roomNum;
				
				return true;
            }
			catch(Exception e)
			{
				ClientErrorLogger.PrintLog("UDPRelaySocket.Start() exception : " + e.Message);
				// Closes any socket made before the failure but does not return, so control falls
				// through to the second attempt.
				if(mSocket != null)
				{
					mSocket.Close();
					mSocket = null;
					mPeerAddress = null;
				}
			}
			try
			{
				mSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
				mPeerAddress = new IPEndPoint(IPAddress.Parse(relayServerIP), relayServerPort);
				// The retry binds three ports higher, for example 5003 when 5000 failed, and keeps
				// the same relay endpoint, slot and room.
				IPEndPoint localEndPoint = new IPEndPoint(IPAddress.Any, bindPort + 3);
				
				mSocket.Bind(localEndPoint);
				mSocket.Blocking = false; // socket을 non-blocking 형태로 변경
				Init();
				
				m_fromSlotId = playerSlotId;
				mRoomNum = roomNum;
			}
			catch(Exception e)
			{
				ClientErrorLogger.PrintLog("UDPRelaySocket.Start() exception Again : " + e.Message);
				if(mSocket != null)
				{
					mSocket.Close();
					mSocket = null;
					mPeerAddress = null;
				}
				// Both attempts failed, so the object is left with no socket, as after Stop.
				return false;
			}
			return true;
		}
        
        //소켓 초기화
        public void Stop()
        {
			if(mSocket != null)
            {
                mSocket.Close();
                mSocket = null;
            }
			mPeerAddress = null;
            Init();
        }
        
		//보낼 데이타 인코딩
		public bool SendTo(int pktCode, byte toSlotId, object pktBody)
        {
            return SendTo(pktCode, toSlotId, m_fromSlotId, pktBody);
        }
        
        //내부데이타 인코딩 후 udp 보내기
        public bool SendTo(int pktCode, byte toSlotId, byte fromSlotId, object pktBody)
        {
            int bodySize = 0;
            int headerSize = 0;
            byte[] bodyPacket = null;
            byte[] headerPacket = null;

            try
            {
                if(mSocket == null)
                {
                    ClientErrorLogger.PrintLog("UDPRelaySocket.SendTo() : socket closed");
                    return false;
                }
                
                //body 영역의 데이타 인코딩, 외부 데이타를 바이트 배열로 변경
                if(pktBody == null)
                {
                    // A null body sends a header-only datagram whose header declares a body size
                    // of 0.
                    bodySize = 0;
                }
                else
                {
                    bodyPacket = RelayPacketCoder.Encode(pktCode, pktBody);
                    if(bodyPacket == null)
                    {
                        ClientErrorLogger.PrintLog("UDPRelaySocket.SendTo() : failed to encode body packet");
                        return false;
                    }
                    bodySize = bodyPacket.Length;
                }
				
                //encode header (RelayPacketHeader 를 배열로 변경)
                RelayPacketHeader header = new RelayPacketHeader(fromSlotId, toSlotId, pktCode, bodySize);
              	// The header's size field holds the encoded body length, which ReceiveFrom later
              	// uses to cut the body out of the datagram.
              	headerPacket = RelayPacketCoder.Encode(1, header);

                headerSize = headerPacket.Length;
                
                //패킷 길이 체크
                int packetSize = headerSize + bodySize;
                // If the header encodes to 10 bytes, a 4090-byte body makes 4100, which exceeds
                // the 4096-byte buffer, so nothing is sent and the method returns false.
                if(packetSize > mSendPacketBuffer.Length)
                {
                    ClientErrorLogger.PrintLog("UDPRelaySocket.SendTo() : packet size가 큼 " + packetSize);
                    return false;
                }
                
				//udp 프로토콜로 데이타 보내기
                mSendPacketBuffer.Initialize();
                // The header goes first and the body directly after it at offset headerSize,
                // matching the receiver's split after 10 bytes.
                headerPacket.CopyTo(mSendPacketBuffer, 0);
                if(bodySize > 0)
                {
                    bodyPacket.CopyTo(mSendPacketBuffer, headerSize);
                }
                
                // Only the first packetSize bytes are sent, so bytes left in the buffer from an
                // earlier, larger packet never go out.
                mSocket.SendTo(mSendPacketBuffer, 0, packetSize, SocketFlags.None, mPeerAddress);
			}
            catch(Exception e)
            {
                ClientErrorLogger.PrintLog("UDPRelaySocket.SendTo() exception : " + e.Message);
                return false;
            }
            
            return true;
        }
        
		//receive from
        // return : 1=error, 2=no data, 0=ok
        public byte ReceiveFrom(ref int pktCode, ref object pktBody, ref byte fromSlotId)
        {
            try
            {
                if(mSocket == null)
                {
                    ClientErrorLogger.PrintLog("UDPRelaySocket.ReceiveFrom() : socket closed");
                    return 1;
                }
                
                // receive data
                IPEndPoint recvEndPoint = new IPEndPoint(IPAddress.Any, 0);
                EndPoint whatever = (EndPoint)recvEndPoint;
                mRecvPacketBuffer.Initialize();
                // Each call takes one datagram; on the non-blocking socket with nothing queued it
                // throws SocketException with WouldBlock, which is handled below.
                int packetSize = mSocket.ReceiveFrom(mRecvPacketBuffer, 0, mRecvPacketBuffer.Length, SocketFlags.None, ref whatever);
                // The first 10 bytes are always read as the header, so a datagram must be at least
                // 10 bytes long to be accepted.
                if(packetSize < 10)
                {
                    ClientErrorLogger.PrintLog("UDPRelaySocket.ReceiveFrom() : not enough received packet size " + packetSize);
                    return 1;
                }
                
                // decode header
				byte[] headerData = new byte[10];
                Array.Copy(mRecvPacketBuffer, 0, headerData, 0, 10);
                RelayPacketHeader header = RelayPacketDecoder.DecodeRelayPacketHeader(headerData);
				// The size comes from the received header, and a negative value or one over 4096
				// is rejected before the body buffer is allocated.
				if(header.bodySize < 0 || header.bodySize > mRecvPacketBuffer.Length)
                {
                    ClientErrorLogger.PrintLog("UDPRelaySocket.ReceiveFrom() : invalid body packet size " + header.bodySize);
                    return 1;
                }
								
				// A header-only packet returns its code with a null body; fromSlotId is not
				// assigned on this path.
				if(header.bodySize == 0)
                {
                    pktCode = header.packetCode;
                    pktBody = null;
                    return 0;
                }
				
				// decode body
                byte[] bodyData = new byte[header.bodySize];
                // The body starts right after the 10-byte header. A size that passes the check
                // above but runs past the buffer end makes Array.Copy throw, which the general
                // catch turns into 1.
                Array.Copy(mRecvPacketBuffer, 10, bodyData, 0, header.bodySize);
                
                // Decode chooses the body type from the packet code, and a null result is treated
                // as an error.
                object body = RelayPacketCoder.Decode(header.packetCode, bodyData);
                if(body == null)
                {
                    ClientErrorLogger.PrintLog("UDPRelaySocket.ReceiveFrom() : failed to decode body packet");
                    return 1;
                }
                
                // get recv data
                pktCode = header.packetCode;
                pktBody = body;
                fromSlotId = header.fromSlotId;
            }
            catch(System.Net.Sockets.SocketException e)
            {
                // no data in non-blocking socket
                if(e.SocketErrorCode == SocketError.WouldBlock)
                {
                    return 2; //no data
                }
                // Every socket error other than WouldBlock is logged and reported as 1.
                ClientErrorLogger.PrintLog("UDPRelaySocket.ReceiveFrom() exception : " + e.Message);
                return 1;
            }
			catch(Exception e)
            {
                ClientErrorLogger.PrintLog("UDPRelaySocket.ReceiveFrom() exception : " + e.Message);
                return 1;
            }
            
            return 0;
        }
    }
}

/*
 * Frames and exchanges packets with a TCP server over a non-blocking socket. Connect opens the
 * socket and resets both buffers. Send encodes a body, optionally encrypts it and adds a CRC, puts
 * an encoded header in front, appends the frame to a send queue and pushes as much of the queue as
 * the socket accepts. Incoming data is read in two steps: ReceiveBuffer, called each game-loop
 * update, appends available bytes to an accumulation buffer, and Receive then takes one
 * header-plus-body frame out of it at a time, checking the CRC before decrypting. Disconnect
 * closes the socket, fires DelegateOnDisconnect and resets the buffers.
 */
namespace NorlaNix
{
	using System;
	using System.Net;
	using System.Net.Sockets;
	using System.Threading;
	
	
	/// <summary>
	/// Socket Class
	/// </summary>
	public sealed class TCPClientSocket
	{
		#region DATA
		// def const
		private const int SEND_BUFFER_SIZE	= 32768;
		/// <summary>
		/// The accumulation buffer is allocated at twice this, 65536 bytes, while each socket read
		/// in ReceiveBuffer takes at most 32768 bytes.
		/// </summary>
		private const int RECV_BUFFER_SIZE	= 32768;

		// Receive() results
		private const byte OK					= 0;
		/// <summary>
		/// Receive status codes: OK means pktCode and pktBody were filled, NOINVALIDDATAINQUEUE
		/// means the frame was rejected or failed to decode, OKNODATA means fewer bytes than a full
		/// frame are buffered and nothing was consumed.
		/// </summary>
		private const byte NOINVALIDDATAINQUEUE	= 1;
		private const byte OKNODATA				= 2;

		private Socket m_socket;
		
		
		/// <summary>
		/// Send queue: bytes between OUT and IN are encoded frames the socket has not yet accepted;
		/// new frames are appended at IN, and both indices drop to 0 only once they meet.
		/// </summary>
		private byte[]		mSendPacketBuffer	= null;
		private int			mSendPacketINIndex	= 0;
		private int			mSendPacketOUTIndex = 0;


		// read buffer(using ReceiveBuffer function)
		private byte[]	m_recvedBuffer;
		/// <summary>
		/// m_recvedBufferSize counts unread bytes starting at m_readBufferOffset; Receive advances
		/// the offset and shrinks the size as it consumes frames.
		/// </summary>
		private int		m_recvedBufferSize;
		private int		m_readBufferOffset;
		
		// delegate funcitons
		public OnDisconnectDelegate DelegateOnDisconnect;
		
		// Debug : to track error position
		private int m_prevPacketCode;
		/// <summary>
		/// Code and body length of the last successfully returned packet, printed only in error
		/// logs.
		/// </summary>
		private int m_prevPacketBodyLength;
		
		
		#endregion
		
		#region FUNCTION
		// constructor, destructor
		public TCPClientSocket()
		{
			m_socket = null;

			mSendPacketBuffer	= new byte[SEND_BUFFER_SIZE];
			m_recvedBuffer		= new byte[RECV_BUFFER_SIZE * 2];

			Init();
		}
		
		public Socket NetSocket { get { return m_socket; } }
		
		public bool NetSocketIsConnected { get { return m_socket.Connected; } }

		private void Init()
		{
			mSendPacketBuffer.Initialize();

			mSendPacketINIndex	= 0;
			mSendPacketOUTIndex = 0;

			Array.Clear(m_recvedBuffer, 0, m_recvedBuffer.Length);
			m_recvedBufferSize = 0;
			m_readBufferOffset = 0;
		}
		
		///<summary>
		/// Connect To TCP Server
		///</summary>
		public bool Connect(string serverIP, int serverPort)
		{
			try
			{
				// Any previous socket is closed first, so calling Connect again replaces the
				// connection.
				if( m_socket != null )
				{
					m_socket.Close();
					m_socket = null;
				}
				
				m_socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
				m_socket.Connect( new IPEndPoint( IPAddress.Parse(serverIP), serverPort ) );
				// Blocking is turned off only after the connect succeeds, so Connect itself waits
				// for the connection while later Send and Receive calls return at once.
				m_socket.Blocking = false;
				
				// Init discards queued and buffered bytes left from an earlier connection.
				Init();
			}
			catch( Exception e )
			{
				// On failure the socket is closed and m_socket stays null, so Send and
				// ReceiveBuffer refuse to run until Connect succeeds.
				if( m_socket != null )
				{
					m_socket.Close();
					m_socket = null;
				}
				
				ClientErrorLogger.PrintLog("TCPClientSocket.Connect() exception : " + e.Message );
				return false;
			}
			
			return true;
		}
		
		
		/// <summary>
		/// Disconnect from server
		/// close network socket connection
		/// </summary>
		public void Disconnect()
		{
			if( m_socket == null )
				return;
			
			try
			{
				// the Shutdown() operation doesn't actually close the connection -- just one direction of the connection
				// Close() operation does a full close but doesn't wait for responses to pending operations -- you can go the second mile for more graceful close behavior
				m_socket.Shutdown(SocketShutdown.Both);
			}
			catch(Exception e)
			{
				ClientErrorLogger.PrintLog("TCPClientSocket.Connect() exception : " + e.Message );
			}
			
			// Close runs even when Shutdown threw.
			m_socket.Close();
			m_socket = null;
			
			// callback
			OnDisconnect();
			
			// The callback fires after m_socket is set to null, so a handler sees NetSocket as
			// null; buffers are reset afterwards.
			Init();
		}


		// for NetworkSyncComponent's DelegateOnDisconnect
		private void OnDisconnect()
		{
			if( DelegateOnDisconnect != null )
			{
				DelegateOnDisconnect();
			}
		}
		
		
		/// <summary>
		/// Data Send Method
		/// send body packet, body packet header
		/// </summary>
		public bool Send(int pktCode, object pktBody)
		{
			int bodyLength = 0;
			int headerLength = 0;
			byte[] encodedBody = null;
			byte[] encondedHeader = null;
			bool bSecurity = false;
			uint crc = 0;
			
			// Starts from PACKET_CRYPT_OPTION; below, the encryption and CRC bits are cleared
			// whenever that step is skipped, so the option sent in the header matches what was
			// applied to the body.
			ushort packetOption = AldaRo.PacketConstant.PACKET_CRYPT_OPTION;
			
			try
			{
				if( m_socket == null )
				{
					ClientErrorLogger.PrintLog("TCPClientSocket.Send() : socket closed");
					return false;
				}
				if( pktBody == null )
				{
					// A null body becomes a header-only frame with no options and a zero CRC.
					bodyLength = 0;
					packetOption = AldaRo.PacketConstant.PACKET_OPTION_NONE;
				}
				else
				{
					// body encode
					encodedBody = C2SPacketCoder.Encode(pktCode, pktBody, out bSecurity);
					if( encodedBody == null )
					{
						ClientErrorLogger.PrintLog("TCPClientSocket.Send() : failed to encode body packet");
						return false;
					}
					bodyLength = encodedBody.Length;
					

					// crypt body
					if( bSecurity && AldaRo.PacketConstant.IsEncrypt(packetOption) )
					{
						// Encryption needs both the coder's bSecurity flag and the encryption bit
						// in the options.
						if( !Encryptor.INSTANCE.Encrypt( ref encodedBody, bodyLength ) )
						{
							throw new InvalidOperationException("Encrypt Fail !!! pkt " + pktCode);
						}
					}
					else
					{
						packetOption = (ushort)( packetOption & ~AldaRo.PacketConstant.PACKET_OPTION_ENCRYPTION );
					}
					

					// make crc option
					if( AldaRo.PacketConstant.IsDataCRC(packetOption) )
					{
						// The CRC is taken over the body after encryption, which is why Receive
						// checks it before decrypting.
						if( !CRCChecker.INSTANCE.GetCRC( encodedBody, bodyLength, ref crc ) )
						{
							throw new InvalidOperationException("Make CRC FAil protocol " + (C2SPacketEnum)pktCode);
						}	
					}
					else
					{
						packetOption = (ushort)( packetOption & ~AldaRo.PacketConstant.PACKET_OPTION_DATA_CRC );
					}
				}
				
				// body header encode
				bool bSecurityHeader = false;
				// The header carries code, final option, CRC and body length; Receive reads
				// mBodySize from it to know how many body bytes follow.
				encondedHeader = C2SPacketEncoder.EncodeC2SPacketHeader(new C2SPacketHeader(pktCode, packetOption, crc, bodyLength), out bSecurityHeader);
				headerLength = encondedHeader.Length;
				

				// a finally, data buffer make
				int pktLength = headerLength + bodyLength;
				byte[] pktBuffer = new byte[pktLength];
				encondedHeader.CopyTo(pktBuffer, 0);
				if( bodyLength > 0 )
					encodedBody.CopyTo(pktBuffer, headerLength);
				
				// Ensure the buffer size is sufficient.
				if( mSendPacketBuffer.Length - mSendPacketINIndex < pktBuffer.Length )
				{
					ClientErrorLogger.PrintLog("TCPClientSocket.Send() : not enough send packet buffer");
					return false;
				}
				pktBuffer.CopyTo( mSendPacketBuffer, mSendPacketINIndex );
				mSendPacketINIndex += pktBuffer.Length;
				
				
				// send buffer to server
				int realSendSize = m_socket.Send(mSendPacketBuffer, mSendPacketOUTIndex, mSendPacketINIndex - mSendPacketOUTIndex, SocketFlags.None);
				if( realSendSize > 0 )
				{
					mSendPacketOUTIndex += realSendSize;

					// The indices go back to 0 only when everything queued has been sent.
					if( mSendPacketINIndex == mSendPacketOUTIndex )
					{
						mSendPacketINIndex = 0;
						mSendPacketOUTIndex = 0;
					}
				}
			}
				catch(Exception e)
			{
				ClientErrorLogger.PrintLog("TCPClientSocket.Send() exception : " + e.Message);
				return false;
			}
			
			return true;
		}
		
		public void CheckRecvBuffer()
		{
			// Once every buffered byte is consumed, the offset goes back to 0, so the next
			// ReceiveBuffer writes from the start of the buffer.
			if( m_recvedBufferSize == 0 )
			{
				Array.Clear(m_recvedBuffer, 0, m_recvedBuffer.Length);
				m_recvedBufferSize = 0;
				m_readBufferOffset = 0;
			}
		}
		
		
		/// <summary>
		/// Data Receive Method
		/// LIB USAGE: call this function each update time on game loop
		/// </summary>
		public bool ReceiveBuffer()
		{
			try
			{
				// With nothing available, it returns false without calling Receive on the socket.
				if( m_socket == null || m_socket.Available == 0 )
				{
					return false;
				}
				
				byte[] recvBuffer = new byte [SEND_BUFFER_SIZE];
				int realRecvBufferSize = m_socket.Receive(recvBuffer);
				
				// New bytes are appended directly after the unread ones, at offset plus size.
				Buffer.BlockCopy( recvBuffer, 0, m_recvedBuffer, m_readBufferOffset + m_recvedBufferSize, realRecvBufferSize );
				m_recvedBufferSize += realRecvBufferSize;
			}
			catch( SocketException ec )
			{
				// A SocketException with error code 10035 returns false without being logged;
				// other codes are logged.
				if( ec.ErrorCode != 10035 )
					ClientErrorLogger.PrintLog("TCPClientSocket.ReceiveBuffer() SocketException : " + ec.Message );
				return false;
			}
			catch(Exception e)
			{
				ClientErrorLogger.PrintLog("TCPClientSocket.ReceiveBuffer() exception : " + e.Message + System.Threading.Thread.CurrentThread.ManagedThreadId);
				return false;
			}
			
			return true;
		}
		
		
		/// <summary>
		/// Packet Receive Method
		/// use after ReciveBuffer()
		/// </summary>
		public byte Receive(ref int pktCode, ref object pktBody)
		{
			// With fewer bytes than a header, the unread bytes are moved to index 0 and nothing is
			// consumed, so a later ReceiveBuffer can complete the frame.
			if( m_recvedBufferSize < C2SPacketHeader.LENGTH )
			{
				// re push back
				byte[] unreadBuffer = new byte [m_recvedBufferSize];

				Buffer.BlockCopy( m_recvedBuffer, m_readBufferOffset, unreadBuffer, 0, m_recvedBufferSize );

				Array.Clear(m_recvedBuffer, 0, m_recvedBuffer.Length);
				Buffer.BlockCopy( unreadBuffer, 0, m_recvedBuffer, 0, m_recvedBufferSize );
				m_readBufferOffset = 0;
				
				return OKNODATA;
			}
			
			byte[] headerBuffer = null;
			byte[] bodyBuffer = null;
			try
			{
				// packet header read
				headerBuffer = new byte[C2SPacketHeader.LENGTH];
				Buffer.BlockCopy( m_recvedBuffer, m_readBufferOffset, headerBuffer, 0, C2SPacketHeader.LENGTH );
				// The header is consumed provisionally; the incomplete-body branch below gives its
				// bytes back.
				m_readBufferOffset += C2SPacketHeader.LENGTH;
				m_recvedBufferSize -= C2SPacketHeader.LENGTH;

				C2SPacketHeader header = C2SPacketDecoder.DecodeC2SPacketHeader(headerBuffer);
				// 32768 equals RECV_BUFFER_SIZE; a negative or larger size rejects the frame.
				if( header.mBodySize < 0 || header.mBodySize > 32768 )
				{
					ClientErrorLogger.PrintLog("TCPClientSocket.Receive() : invalid body packet size = " + header.mBodySize + ", packetCode = " + header.mCode + ", prevPacketCode = " + m_prevPacketCode + ", prevPacketBodyLength = " + m_prevPacketBodyLength);
					return NOINVALIDDATAINQUEUE;
				}


				if( header.mBodySize == 0 )
				{
					// A header-only frame returns a null body.
					pktCode = header.mCode;
					pktBody = null;

					m_prevPacketCode = pktCode;
					m_prevPacketBodyLength = 0;
					CheckRecvBuffer();

					return OK;
				}
				else if( m_recvedBufferSize < header.mBodySize )
				{
					// The body has not fully arrived, so offset and size are rolled back by the
					// header length and the unread bytes are compacted to index 0. Example: with
					// an H-byte header, 10 body bytes buffered and mBodySize 20, the size is back
					// at H+10 from offset 0 and OKNODATA is returned.
					m_readBufferOffset -= C2SPacketHeader.LENGTH;
					m_recvedBufferSize += C2SPacketHeader.LENGTH;

					byte[] unreadBuffer = new byte [m_recvedBufferSize];
					Buffer.BlockCopy( m_recvedBuffer, m_readBufferOffset, unreadBuffer, 0, m_recvedBufferSize );
					Array.Clear(m_recvedBuffer, 0, m_recvedBuffer.Length);
					Buffer.BlockCopy( unreadBuffer, 0, m_recvedBuffer, 0, m_recvedBufferSize );
					m_readBufferOffset = 0;

					return OKNODATA;
				}
				
				// packet body read
				bodyBuffer = new byte [header.mBodySize];
				Buffer.BlockCopy( m_recvedBuffer, m_readBufferOffset, bodyBuffer, 0, header.mBodySize );
				m_readBufferOffset += header.mBodySize;
				m_recvedBufferSize -= header.mBodySize;
				

				// packet decrypt && CRC option check
				ushort option = header.mOption;
				
				// crc check
				if( AldaRo.PacketConstant.IsDataCRC(option) )
				{
					uint crcFlag = 0;
					if( !CRCChecker.INSTANCE.GetCRC( bodyBuffer, bodyBuffer.Length, ref crcFlag ) )
					{
						throw new InvalidOperationException("Decode CRC Function Error cmd " + header.mCode);
					}
					if( header.mCRC != crcFlag )
					{
						throw new InvalidOperationException("Incorrect CRC Data cmd " + header.mCode);
					}
	            }
			
				// Decryption runs only when the sender left the encryption bit set in the header
				// option.
				if( AldaRo.PacketConstant.IsEncrypt( option ) && !Encryptor.INSTANCE.Decrypt(ref bodyBuffer, bodyBuffer.Length) )
				{
					throw new InvalidOperationException("Decode Decrypt Fail Error cmd " + header.mCode);
				}


				object body = C2SPacketCoder.Decode(header.mCode, bodyBuffer);
				if( body == null )
				{
					ClientErrorLogger.PrintLog("TCPClientSocket.Receive() : failed to decode body packet");
					ClientErrorLogger.PrintLog("TCPClientSocket.Receive() : Error!!  prevPacketCode = " + m_prevPacketCode + ", prevPacketBodyLength = " + m_prevPacketBodyLength);
					return NOINVALIDDATAINQUEUE;
				}
				
				pktCode = header.mCode;
				pktBody = body;
			}
			catch(Exception e)
			{
				ClientErrorLogger.PrintLog("TCPClientSocket.Receive() exception : " + e.Message);
				ClientErrorLogger.PrintLog("TCPClientSocket.Receive() : Error!!  prevPacketCode = " + m_prevPacketCode + ", prevPacketBodyLength = " + m_prevPacketBodyLength);
				return NOINVALIDDATAINQUEUE;
			}

			// The trackers are updated only for frames that decoded successfully.
			m_prevPacketCode = pktCode;
			m_prevPacketBodyLength = bodyBuffer.Length;

			CheckRecvBuffer();

			return OK;
		}
		#endregion
		
		#region DELEGATE
		public delegate void OnDisconnectDelegate();
		#endregion
	}
	
}

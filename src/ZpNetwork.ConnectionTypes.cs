/*
 * Declares the nested types ZpNetwork uses to describe its socket connections: a socket error kind
 * enumeration, a static table pairing each client request packet with the reply packet it expects
 * and two wait times, and holder classes for a TCP and a UDP relay connection. Each holder bundles
 * a socket object, its connection info and a flag. Each also defines an implicit bool conversion
 * so callers can test an instance for existence.
 */
using NorlaNix;
using UnityEngine;

public partial class ZpNetwork : MonoBehaviour
{
	public enum SOCKET_ERROR_TYPE
	{
		NORMAL = 0,
		ERROR_RECV = 1,
		ERROR_SEND = 2,
		END = 3,
	}

	
	private class DefineResponseCheck
	{
		/// <summary>
		/// One table row, a request, its expected reply and two wait times; the constructor's
		/// InTimeWaitDefault argument is stored in m_TimeWaitMessage.
		/// </summary>
		public struct WaitResponseData
		{
			public C2SPacketEnum m_Send;

			public C2SPacketEnum m_Receive;

			public float m_TimeWaitMessage;

			public float m_TimeWaitDisconnect;

			public WaitResponseData(C2SPacketEnum InSend, C2SPacketEnum InReceive, float InTimeWaitDefault, float InTimeWaitDisconnect)
			{
				this.m_Send = InSend;
				this.m_Receive = InReceive;
				this.m_TimeWaitMessage = InTimeWaitDefault;
				this.m_TimeWaitDisconnect = InTimeWaitDisconnect;
			}
		}

		/// <summary>
		/// Replies need not be unique: quick join and create room both expect
		/// CMD_PacketCSRsGameRoomInfo. In every row the disconnect wait exceeds the message wait,
		/// e.g. 5 and 25, or 5 and 10 for the option change.
		/// </summary>
		public static readonly WaitResponseData[] ms_ArrayCheckData = new WaitResponseData[]
		{
			new WaitResponseData(C2SPacketEnum.CMD_PacketCSRqUpgradeCharacter, C2SPacketEnum.CMD_PacketCSRsUpgradeCharacter, 5f, 25f),
			new WaitResponseData(C2SPacketEnum.CMD_PacketCSRqBuyItemSilver, C2SPacketEnum.CMD_PacketCSRsBuyItemSilver, 5f, 25f),
			new WaitResponseData(C2SPacketEnum.CMD_PacketCSRqUpgradeItem, C2SPacketEnum.CMD_PacketCSRsUpgradeItem, 5f, 25f),
			new WaitResponseData(C2SPacketEnum.CMD_PacketCSRqQuickJoinGameRoom, C2SPacketEnum.CMD_PacketCSRsGameRoomInfo, 5f, 25f),
			new WaitResponseData(C2SPacketEnum.CMD_PacketCSRqBuyConsumableGacha, C2SPacketEnum.CMD_PacketCSRsBuyConsumableGacha, 2f, 25f),
			new WaitResponseData(C2SPacketEnum.CMD_PacketCSRqLeaveGameRoom, C2SPacketEnum.CMD_PacketCSRsLeaveGameRoom, 5f, 25f),
			new WaitResponseData(C2SPacketEnum.CMD_PacketCSRqCreateGameRoom, C2SPacketEnum.CMD_PacketCSRsGameRoomInfo, 5f, 25f),
			new WaitResponseData(C2SPacketEnum.CMD_PacketCSRqCompleteTutorial, C2SPacketEnum.CMD_PacketCSRsCompleteTutorial, 5f, 25f),
			new WaitResponseData(C2SPacketEnum.CMD_PacketCSRqBuyConsumableGacha, C2SPacketEnum.CMD_PacketCSRsBuyConsumableGacha, 5f, 25f),
			new WaitResponseData(C2SPacketEnum.CMD_PacketCSRqChangeOption, C2SPacketEnum.CMD_PacketCSRsChangeOption, 5f, 10f),
			new WaitResponseData(C2SPacketEnum.CMD_PacketCSRqMoveOutBeforeGameServer, C2SPacketEnum.CMD_PacketCSRsMoveOutBeforeGameServer, 5f, 25f),
			new WaitResponseData(C2SPacketEnum.CMD_PacketCSRqMoveInGameServer, C2SPacketEnum.CMD_PacketCSRsMoveInGameserver, 5f, 25f)
		};
	}

	
	private partial class ConnectionInfoUDP
	{
		/// <summary>
		/// Copies address, both ports, player ID and room number as given, without checks.
		/// </summary>
		public ConnectionInfoUDP(string InAddress, int InPortBind, int InPortServer, int InPlayerID, int InRoomNO)
		{
			this.m_Address = InAddress;
			this.m_PortBind = InPortBind;
			this.m_PortServer = InPortServer;
			this.m_PlayerID = InPlayerID;
			this.m_RoomNO = InRoomNO;
		}

		/// <summary>
		/// True for any non-null instance, so it tests existence only.
		/// </summary>
		public static implicit operator bool(ZpNetwork.ConnectionInfoUDP IsExist)
		{
			return IsExist != null;
		}
	}

	
	private class ConnectionTCP
	{
		/// <summary>
		/// new bool() is false, so a fresh holder starts unconnected.
		/// </summary>
		public bool m_Connected = new bool();

		public TCPClientSocket m_SocketObject;

		public ZpNetwork.ConnectionInfoTCP m_Info;

		/// <summary>
		/// True whenever the instance exists, even while m_Connected is false; read the flag for
		/// socket state.
		/// </summary>
		public static implicit operator bool(ZpNetwork.ConnectionTCP IsExist)
		{
			return IsExist != null;
		}
	}

	
	private class ConnectionUDP
	{
		/// <summary>
		/// Starts false, the default that new bool() yields.
		/// </summary>
		public bool m_Started = new bool();

		public UDPRelaySocket m_SocketObject;

		public ZpNetwork.ConnectionInfoUDP m_Info;

		/// <summary>
		/// Same existence test as the TCP holder: non-null means true regardless of m_Started.
		/// </summary>
		public static implicit operator bool(ZpNetwork.ConnectionUDP IsExist)
		{
			return IsExist != null;
		}
	}
}

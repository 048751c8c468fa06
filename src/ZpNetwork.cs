/*
 * Manages the client's network links as a Unity component: one TCP connection to a login/platform
 * or game server, and one UDP relay socket. Update polls TCP and FixedUpdate polls UDP, and each
 * decoded packet goes to ProcessPacketTCP or ProcessPacketUDP. Outgoing TCP packets go through
 * SendTCP. It records the last attempted and sent codes and, for codes listed in the
 * response-check table, starts a coroutine that waits for the paired reply. A matching reply ends
 * the wait; a timeout or socket error shows a return-to-login notice, disconnects TCP and stops
 * UDP. Connection info must be set before connecting: Awake copies the login endpoint, and
 * ConnecToGameServer replaces it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class ZpNetwork : MonoBehaviour {
  public const string m_ConstEncriptAceKey = "0123456789abcdef";

  /// <summary>
  /// Login endpoint set from outside. With networking on, Awake copies its address and port, so it
  /// must already be assigned by then.
  /// </summary>
  public ConnectionInfoTCP m_ConnectionInfo_Login;

  /// <summary>
  /// Changed only through SetNetState, which also moves the old value into m_NetStatePREV.
  /// </summary>
  private NET_STATE m_NetState;
  private NET_STATE m_NetStatePREV;
  private bool m_isUserKick;

  private ConnectionInfoTCP m_ConnectionInfo_TCP;
  private ConnectionInfoUDP m_ConnectionInfo_UDP;
  private ConnectionTCP m_ConnectionTCP;
  private ConnectionUDP m_ConnectionUDP;

  /// <summary>
  /// Last non-ping code SendTCP tried to send. A successful send resets it to CMD_NONE, so any
  /// other value means that attempt failed; the disconnect notice then shows it negated.
  /// </summary>
  [HideInInspector] public C2SPacketEnum m_TryRecentPacketSend = C2SPacketEnum.CMD_NONE;
  /// <summary>
  /// Last non-ping code handed to the socket, whether or not the send succeeded.
  /// </summary>
  [HideInInspector] public C2SPacketEnum m_RecentPacketSend = C2SPacketEnum.CMD_NONE;
  [HideInInspector] public C2SPacketEnum m_RecentPacketReceive = C2SPacketEnum.CMD_NONE;
  [HideInInspector] public ClientErrorMessage m_RecentNetError = ClientErrorMessage.SUCCESS;

  public string m_ProfileURLAddress;

  /// <summary>
  /// Local IP recorded on a successful TCP connect and cleared on every DisconnectTCP.
  /// CheckNetworkDisconnection compares against it; empty means there is nothing to compare.
  /// </summary>
  private string m_strLocalIPAddress;
  /// <summary>
  /// Notice popup handle; while it is non-null, the disconnect paths that check it open no second
  /// popup.
  /// </summary>
  private GameObject m_objDisconnectionPopup = null;

  /// <summary>
  /// Number of wait dialogs the current response check has shown; together with elapsed time it
  /// decides when to give up.
  /// </summary>
  private int m_TweetNumber = 0;
  /// <summary>
  /// Set when the response check starts a waiting circle while a PlatformManager exists, so that
  /// only that case is undone later.
  /// </summary>
  private bool m_OnWaitDialog = false;

  /// <summary>
  /// Sent code whose reply is awaited, or CMD_NONE. While it is set, sends start no new check, so
  /// at most one check is pending.
  /// </summary>
  private C2SPacketEnum m_CheckPacketRecent = C2SPacketEnum.CMD_NONE;
  private int FromSlot;
  private int CountPacket;
  /// <summary>
  /// Keyed by the sent code. Built from DefineResponseCheck.ms_ArrayCheckData, and the first entry
  /// for each send code wins.
  /// </summary>
  private Dictionary<C2SPacketEnum, DefineResponseCheck.WaitResponseData> m_DictionaryResponseCheck = new Dictionary<C2SPacketEnum, DefineResponseCheck.WaitResponseData>();

  public ConnectionInfoTCP ConnectionInfo_TCP {
    get { return m_ConnectionInfo_TCP; }
  }

  public bool IsConnectionTCP {
    // False until ConnectTCP or RecreateTCPSocket has created a connection object.
    get { return m_ConnectionTCP != null ? m_ConnectionTCP.m_Connected : false; }
  }

  public static string GetVersionString() {
    // Joins the three parts with dots, e.g. season 3, required 12, recommended 5 gives "3.12.5".
    return GetVersion_SEASON() + "." + GetVersion_REQUIRED() + "." + GetVersion_RECOMMENDED();
  }

  public static short GetVersion_SEASON() {
    // An iOS player always gets the iOS value; on other platforms the iOS value is chosen when the
    // scene manager's m_UseDevice is iPhone, otherwise the Android one. The next two getters
    // choose the same way.
    return (Application.platform == RuntimePlatform.IPhonePlayer) ? KMCommonString.ClientVersionSeason_IOS : (ZpGlobals.SceneM.m_UseDevice == ZpSceneManager.RMDevice.iPhone) ? KMCommonString.ClientVersionSeason_IOS : KMCommonString.ClientVersionSeason_Android;
  }

  public static short GetVersion_REQUIRED() {
    return (Application.platform == RuntimePlatform.IPhonePlayer) ? KMCommonString.ClientVersionRequired_IOS : (ZpGlobals.SceneM.m_UseDevice == ZpSceneManager.RMDevice.iPhone) ? KMCommonString.ClientVersionRequired_IOS : KMCommonString.ClientVersionRequired_Android;
  }

  public static short GetVersion_RECOMMENDED() {
    return (Application.platform == RuntimePlatform.IPhonePlayer) ? KMCommonString.ClientVersionRecommended_IOS : (ZpGlobals.SceneM.m_UseDevice == ZpSceneManager.RMDevice.iPhone) ? KMCommonString.ClientVersionRecommended_IOS : KMCommonString.ClientVersionRecommended_Android;
  }

  void Awake() {
    // With networking off, only the response table is filled: no global Network reference, no
    // listeners and no TCP info.
    if (!ZpGlobals.UsingNetwork) {
      RegisterResponseCheck();
      return;
    }
    ZpGlobals.Network = this;
    m_NetState = NET_STATE.END;

    ZpEventListener.AddListener("SendTCP_UseItem", this);
    ZpEventListener.AddListener("SendTCP_UseItemWarp", this);
    ZpEventListener.AddListener("SendTCP_UseItemIcefield", this);
    ZpEventListener.AddListener("SendTCP_UseItemDragon", this);
    ZpEventListener.AddListener("SendTCP_UseItemWarpMoveTo", this);
    ZpEventListener.AddListener("SendTCP_UseItemBallon", this);
    ZpEventListener.AddListener("SendTCP_DefenceSuccess", this);
    ZpEventListener.AddListener("OnNETErrorDisconeected", this);

    // A new info object is built from the login endpoint's values instead of sharing that object.
    m_ConnectionInfo_TCP = new ConnectionInfoTCP();
    m_ConnectionInfo_TCP.m_Address = m_ConnectionInfo_Login.m_Address;
    m_ConnectionInfo_TCP.m_Port = m_ConnectionInfo_Login.m_Port;

    RegisterResponseCheck();
  }

  void Start() {

  }

  void OnDestroy() {
    ZpGlobals.Network = null;
    ZpEventListener.RemoveListener(this);
  }

  void FixedUpdate() {
    ReceiveUDP();
  }

  void Update() {
    ReceiveTCP();
  }

  public void SetNetState(NET_STATE InState) {
    // The previous state is overwritten on every call, so setting the same state twice makes both
    // values equal.
    m_NetStatePREV = m_NetState;
    m_NetState = InState;
  }

  public NET_STATE GetNetState() {
    return m_NetState;
  }

  public NET_STATE GetNetPrevState() {
    return m_NetStatePREV;
  }

  public bool IsNetState(NET_STATE InState) {
    return (m_NetState == InState) ? true : false;
  }

  public bool IsUserKick {
    get { return m_isUserKick; }
    set { m_isUserKick = value; }
  }

  public void SetConnectionInfoTCP(string InAddress, int InPort) {
    // Replaces the info object instead of changing it. An existing connection keeps pointing at
    // the old object until RecreateTCPSocket runs.
    m_ConnectionInfo_TCP = new ConnectionInfoTCP();
    m_ConnectionInfo_TCP.m_Address = InAddress;
    m_ConnectionInfo_TCP.m_Port = InPort;
  }

  public void SetConnectionInfoTCP_Login(string InAddress, int InPort) {
    m_ConnectionInfo_Login = new ConnectionInfoTCP();
    m_ConnectionInfo_Login.m_Address = InAddress;
    m_ConnectionInfo_Login.m_Port = InPort;
  }

  public void SetConnectionInfo_ProfileServer(string profileServer) {
    m_ProfileURLAddress = profileServer;
  }

  public void DisconnectTCP(bool IsError = false) {
    // Acts only on a live connection. The flag is cleared and the disconnect delegate is removed
    // before Disconnect. An error disconnect broadcasts OnNETErrorDisconeected, which this
    // component also listens for.
    if (m_ConnectionTCP != null && m_ConnectionTCP.m_Connected) {
      m_ConnectionTCP.m_Connected = false;
      m_ConnectionTCP.m_SocketObject.DelegateOnDisconnect = null;
      m_ConnectionTCP.m_SocketObject.Disconnect();

      if (IsError) {
        ZpGlobals.GlobalGUI.StopWaitingCircle(C2SPacketEnum.CMD_MAX, false);
        ZpEventListener.Broadcast("OnNETErrorDisconeected");
      }
    }

    // Runs on every call, even when nothing was connected.
    ZpEventListener.Broadcast("StopWaitForRankingAPI");
    m_strLocalIPAddress = string.Empty;
  }

  /// <summary>
  /// Always throws away the old connection and builds a new socket from the current
  /// m_ConnectionInfo_TCP. Returns false when networking is off or the connect fails.
  /// </summary>
  public bool ConnectTCP() {
    if (!ZpGlobals.UsingNetwork) return false;

    RecreateTCPSocket();

    bool Result = false;

    if (m_ConnectionTCP != null && m_ConnectionTCP.m_Connected == false) {
      Result = m_ConnectionTCP.m_SocketObject.Connect(m_ConnectionTCP.m_Info.m_Address, m_ConnectionTCP.m_Info.m_Port);
      m_ConnectionTCP.m_Connected = Result;
      if (Result) {
        m_strLocalIPAddress = ZpUtility.GetLocalIPAddress();
      }
    }

    return Result;
  }

  private void RecreateTCPSocket() {
    // Passes false, so replacing the socket never sets off the error broadcast.
    DisconnectTCP(false);

    m_ConnectionTCP = new ConnectionTCP();
    m_ConnectionTCP.m_SocketObject = new NorlaNix.TCPClientSocket();
    m_ConnectionTCP.m_Info = m_ConnectionInfo_TCP;
    m_ConnectionTCP.m_Connected = false;
  }

  /// <summary>
  /// ReceiveBuffer reads pending data, and the loop pulls out every packet Receive can decode until
  /// a non-SUCCESS code. ERROR disconnects through the error path; any other code just ends this
  /// frame's loop.
  /// </summary>
  private void ReceiveTCP() {
    if (m_ConnectionTCP == null || m_ConnectionTCP.m_Connected == false) return;

    int TempServerCode = 0;
    object TempBody = null;
    bool BufferLeft;
    ClientSocketCodes HR = ClientSocketCodes.SUCCESS;

    BufferLeft = m_ConnectionTCP.m_SocketObject.ReceiveBuffer();

    while (BufferLeft == true) {
      HR = (ClientSocketCodes)m_ConnectionTCP.m_SocketObject.Receive(ref TempServerCode, ref TempBody);

      if (HR == ClientSocketCodes.SUCCESS) {
        if (ZpLog.m_Inst != null && ZpLog.m_Inst.m_ForceConsoleLog) {
          ZpLog.Normal(ZpLog.E_Category.Packet, "ReceiveTCP() -> " + (C2SPacketEnum)TempServerCode);
        }

        // Checked before dispatch so that a handler sending another registered packet finds
        // m_CheckPacketRecent already cleared and can start its own check.
        OnCheckResponse_RECEIVE((C2SPacketEnum)TempServerCode);
        ProcessPacketTCP(TempServerCode, TempBody);
      } else {
        if (HR == ClientSocketCodes.ERROR) {
          Debug.Log("====================== receive ");
          DisconnectTCP(true);
        }

        break;
      }
    }
  }

  private void SendTCP(C2SPacketEnum InCode, object InBody) {
    // Pings are left out of tracking so they never overwrite the codes shown in the disconnect
    // notice.
    if (InCode != C2SPacketEnum.CMD_PacketCSRqPing && InCode != C2SPacketEnum.CMD_PacketCSRsPing) {
      m_TryRecentPacketSend = InCode;
    }

    // While not connected, the packet is only logged. If a game-mode script exists, it is handed
    // to ZpDummyGameServer instead.
    if (m_ConnectionTCP == null || m_ConnectionTCP.m_Connected == false) {
      ZpLog.Normal(ZpLog.E_Category.Packet, "m_ConnectionTCP DisConnected:" + InCode);
      if (ZpGameGlobals.m_ScriptGM != null) {
        ZpSingleton<ZpDummyGameServer>.instance.OnReceivePacket(InCode, InBody);
      }
      return;
    }

    bool Result = m_ConnectionTCP.m_SocketObject.Send((int)InCode, InBody);

    if (InCode != C2SPacketEnum.CMD_PacketCSRqPing && InCode != C2SPacketEnum.CMD_PacketCSRsPing) {
      if (Result) {
        m_TryRecentPacketSend = C2SPacketEnum.CMD_NONE;
      }
      m_RecentPacketSend = InCode;
    }

    // A failed send disconnects with the error broadcast, which shows the notice. The packet still
    // goes to the dummy server when a game-mode script exists. Only a successful send starts a
    // response check.
    if (!Result) {
      Debug.Log("====================== send ");
      DisconnectTCP(true);
      ZpLog.Error(ZpLog.E_Category.Packet, "SendTCP() -> Error! InCode:" + InCode + "  InBody:" + InBody);

      if (ZpGameGlobals.m_ScriptGM != null) {
        ZpSingleton<ZpDummyGameServer>.instance.OnReceivePacket(InCode, InBody);
      }
    } else {
      OnCheckResponse_SEND(InCode);
      if (InCode != C2SPacketEnum.CMD_PacketCSRqPing && InCode != C2SPacketEnum.CMD_PacketCSRsPing) {
        if (ZpLog.m_Inst != null && ZpLog.m_Inst.m_ForceConsoleLog) {
          ZpLog.Normal(ZpLog.E_Category.Packet, "SendTCP() -> " + InCode);
        }
      }
    }
  }

  /// <summary>
  /// The player ID is narrowed to a byte in StartUDP, so values above 255 wrap.
  /// </summary>
  private void SetConnectionInfoUDP(string InAddress, int InPortServer, int InPlayerID, int InRoomNO) {
    m_ConnectionInfo_UDP = new ConnectionInfoUDP();
    m_ConnectionInfo_UDP.m_Address = InAddress;
    m_ConnectionInfo_UDP.m_PortBind = 0;
    m_ConnectionInfo_UDP.m_PortServer = InPortServer;
    m_ConnectionInfo_UDP.m_PlayerID = InPlayerID;
    m_ConnectionInfo_UDP.m_RoomNO = InRoomNO;
  }

  public void StopUDP() {
    // Only a started socket is stopped; the ping coroutine is stopped by name along with it.
    if (m_ConnectionUDP != null && m_ConnectionUDP.m_Started) {
      m_ConnectionUDP.m_Started = false;
      m_ConnectionUDP.m_SocketObject.Stop();

      StopCoroutine("CoroutineUDPPing");
    }
  }

  /// <summary>
  /// SetConnectionInfoUDP must run first; with null info it returns false without starting. The
  /// ping coroutine starts only on success.
  /// </summary>
  public bool StartUDP() {
    if (!ZpGlobals.UsingNetwork) return false;

    RecreateUDPSocket();

    bool Result = false;

    if (m_ConnectionInfo_UDP != null && m_ConnectionUDP != null && m_ConnectionUDP.m_Started == false) {
      Result = m_ConnectionUDP.m_SocketObject.Start(m_ConnectionUDP.m_Info.m_Address,
                                                    m_ConnectionUDP.m_Info.m_PortServer,
                                                    m_ConnectionUDP.m_Info.m_PortBind,
                                                    (byte)m_ConnectionUDP.m_Info.m_PlayerID,
                                                    m_ConnectionUDP.m_Info.m_RoomNO);
      m_ConnectionUDP.m_Started = Result;

      if (Result) {
        StartCoroutine("CoroutineUDPPing");
      }
    }

    return Result;
  }

  private void DelegateDisconnectedUDP() {
    // Reads m_ConnectionUDP directly, so it must not be null when called.
    if (m_ConnectionUDP.m_Started == true) {
      StopUDP();
    }
  }

  private void RecreateUDPSocket() {
    StopUDP();

    m_ConnectionUDP = new ConnectionUDP();
    m_ConnectionUDP.m_SocketObject = new NorlaNix.UDPRelaySocket();
    m_ConnectionUDP.m_Info = m_ConnectionInfo_UDP;
    m_ConnectionUDP.m_Started = false;
  }

  /// <summary>
  /// Drains every pending datagram in each physics step. 255 is only an initial value that
  /// ReceiveFrom fills in.
  /// </summary>
  private void ReceiveUDP() {
    if (m_ConnectionUDP == null || m_ConnectionUDP.m_Started == false) return;

    int TempServerCode = 0;
    object TempBody = null;
    byte TempFromID = 255;

    while (true) {
      ClientSocketCodes HR = (ClientSocketCodes)m_ConnectionUDP.m_SocketObject.ReceiveFrom(ref TempServerCode, ref TempBody, ref TempFromID);

      if (HR == ClientSocketCodes.SUCCESS) {
        ProcessPacketUDP(TempServerCode, TempBody, TempFromID);
      } else {
        if (HR == ClientSocketCodes.ERROR) {
          StopUDP();
        }

        break;
      }
    }
  }

  private void SendUDP(RelayPacketEnum InCode, object InBody, int InTargetID, int InFromID) {
    if (m_ConnectionUDP == null || m_ConnectionUDP.m_Started == false)
      return;

    // Target and sender IDs are truncated to bytes.
    m_ConnectionUDP.m_SocketObject.SendTo((int)InCode, (byte)InTargetID, (byte)InFromID, InBody);
  }

  private void SendUDPPing(RelayPacketEnum InCode, object InBody, int InTargetID) {
    if (m_ConnectionUDP == null || m_ConnectionUDP.m_Started == false)
      return;

    // Same as SendUDP but passes no sender ID.
    m_ConnectionUDP.m_SocketObject.SendTo((int)InCode, (byte)InTargetID, InBody);
  }

  private void RegisterResponseCheck() {
    // Runs in Awake on both paths, so response checks work even with networking off.
    foreach (DefineResponseCheck.WaitResponseData AData in DefineResponseCheck.ms_ArrayCheckData) {
      AddResponseCheckPair(AData);
    }
  }

  IEnumerator CoroutineCheckSocketError() {
    // Sends a TCP ping every 25 seconds unless a game-mode script is present.
    while (true) {
      if (!ZpGameGlobals.m_ScriptGM) {
        SendTCP_Ping();
      }
      yield return new WaitForSeconds(25.0f);
    }
  }

  public void OnNETErrorDisconeected() {
    // Does nothing during multiplay.
    if (ZpGameGlobals.OnMultiPlay()) {
      return;
    }

    StopCoroutineReponseCheck();

    m_CheckPacketRecent = C2SPacketEnum.CMD_NONE;
    ZpGlobals.GlobalGUI.DestroyOtherMessageBox();

    // A failed attempt wins and is shown negated: a failed send of code 42 shows -42, while a
    // successful last send of 42 shows 42.
    int NetCheckPoint = 0;
    if (m_TryRecentPacketSend != C2SPacketEnum.CMD_NONE) {
      NetCheckPoint = -(int)m_TryRecentPacketSend;
    } else {
      NetCheckPoint = (int)m_RecentPacketSend;
    }

    if (ZpGameGlobals.m_ScriptGM != null) {
      ZpGameGlobals.m_ScriptGM.CheckResponsePairEnd();
    } else if (m_objDisconnectionPopup == null) {
      m_objDisconnectionPopup = ZpGlobals.GlobalGUI.ShowReturnToLoginSceneNoticePopup(string.Format(ZpGlobalText.Instance.GetString("CheckResponsePairEnd"), NetCheckPoint));
    }

    ZpGlobals.GlobalGUI.ActiveCollider(false);
    // Passes false so the disconnect does not broadcast this event again.
    ZpGlobals.Network.DisconnectTCP(false);
    ZpGlobals.Network.StopUDP();
  }

  public bool ConnecToPlatformServer() {
    // Copies into the current TCP info object instead of replacing it. On failure it shows a
    // dialog without a close button whose action quits the application.
    m_ConnectionInfo_TCP.m_Address = m_ConnectionInfo_Login.m_Address;
    m_ConnectionInfo_TCP.m_Port = m_ConnectionInfo_Login.m_Port;

    bool IsSuccess = ZpGlobals.Network.ConnectTCP();
    if (!IsSuccess) {
      ZpGlobals.GlobalGUI.DestroyOtherMessageBox();
      ZpLog.Error(ZpLog.E_Category.None, "[ERROR]Platform Server - Connect fail - " + m_ConnectionInfo_TCP.m_Address + " " + m_ConnectionInfo_TCP.m_Port);
      ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxWithoutClose,
                                       ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.Application_Quit,
                                       ZpGlobalText.Instance.GetString("ConnectFailPlatform"),
                                       ZpGlobalText.Instance.GetString("Notice"),
                                       string.Empty);
    }

    return IsSuccess;
  }

  public bool ConnecToGameServer(string InAddress, int InPort) {
    // The old connection is dropped before the info is replaced; success broadcasts
    // NET_LOGIN_PLATFORM_RESULT with true.
    DisconnectTCP(false);

    SetConnectionInfoTCP(InAddress, InPort);
    bool IsSuccess = ConnectTCP();
    if (IsSuccess) {
      ZpEventListener.Broadcast(NETEVENT.NET_LOGIN_PLATFORM_RESULT.ToString(), IsSuccess);
    } else {
      ZpLog.Error(ZpLog.E_Category.None, "[ERROR]CMD_PacketCSNtGameServerInfo - Connect fail - " + InAddress + " " + InPort);
      ZpGlobals.GlobalGUI.DestroyOtherMessageBox();
      ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxWithoutClose,
                                       ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.Application_Quit,
                                       ZpGlobalText.Instance.GetString("ConnectFaileGame"),
                                       ZpGlobalText.Instance.GetString("Notice"),
                                       string.Empty);
    }

    return IsSuccess;
  }

  private void AddResponseCheckPair(DefineResponseCheck.WaitResponseData InAddData) {
    // Duplicate send codes are ignored.
    if (!m_DictionaryResponseCheck.ContainsKey(InAddData.m_Send)) {
      m_DictionaryResponseCheck.Add(InAddData.m_Send, InAddData);
    }
  }

  private void StopCoroutineReponseCheck() {
    // The waiting circle is reset only if the response check set m_OnWaitDialog.
    StopCoroutine("CoroutineResponseCheck");
    if (ZpSingleton<PlatformManager>.instance && m_OnWaitDialog) {
      m_OnWaitDialog = false;
      if (!ZpGlobals.GlobalGUIIsNull()) {
        ZpGlobals.GlobalGUI.StopWaitingCircle(C2SPacketEnum.CMD_MAX, false);
      }
    }
  }

  public void OnCheckResponse_SEND(C2SPacketEnum InSendPacket) {
    // With networking on, no check starts while disconnected or while another reply is pending.
    // With it off, only the table lookup decides, and m_ConnectionTCP is not touched. Codes not in
    // the table start nothing.
    if (ZpGlobals.UsingNetwork) {
      if (m_ConnectionTCP.m_Connected == false || m_CheckPacketRecent != C2SPacketEnum.CMD_NONE)
        return;
    }

    DefineResponseCheck.WaitResponseData ACheckData;

    if (m_DictionaryResponseCheck.TryGetValue(InSendPacket, out ACheckData)) {
      StopCoroutineReponseCheck();

      StartCoroutine("CoroutineResponseCheck", ACheckData);
      m_CheckPacketRecent = InSendPacket;
    }
  }

  public void OnCheckResponse_RECEIVE(C2SPacketEnum InReceivePacket) {
    bool CheckPair;

    DefineResponseCheck.WaitResponseData ACheckData;
    // With nothing pending, or a pending code not in the table, any received packet clears the
    // state. Otherwise only the configured reply does, and other packets leave the wait running.
    if (m_DictionaryResponseCheck.TryGetValue(m_CheckPacketRecent, out ACheckData)) {
      CheckPair = (ACheckData.m_Receive == InReceivePacket) ? true : false;
    } else {
      CheckPair = true;
    }

    if (CheckPair) {
      m_CheckPacketRecent = C2SPacketEnum.CMD_NONE;
      StopCoroutineReponseCheck();
    }
  }

  /// <summary>
  /// Waits m_TimeWaitMessage first. ATimeAccumulateTwit starts at 5, so the first dialog shows as
  /// soon as one frame's delta is added, and later ones roughly every 5 seconds.
  /// </summary>
  private IEnumerator CoroutineResponseCheck(DefineResponseCheck.WaitResponseData InResponseData) {
    float ATimeAccumulate = 0.0f;
    float ATimeAccumulateTwit = 5.0f;
    m_TweetNumber = 0;
    yield return new WaitForSeconds(InResponseData.m_TimeWaitMessage);

    while (true) {
      if (ATimeAccumulateTwit > 5.0f) {
        Debug.LogWarning("<< Packet response check >> : " + InResponseData.m_Send);
        if (!ZpGlobals.GlobalGUIIsNull()) {
          ZpGlobals.GlobalGUI.StartWaitingCircle(InResponseData.m_Send, 2f, 15f, 0f, true, true, null);
        }
        ZpGlobals.GlobalGUI.DestroyOtherMessageBox();
        ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.TweetBox,
                                         ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None,
                                         ZpGlobalText.Instance.GetString("CheckResponseWait"),
                                         string.Empty,
                                         string.Empty);

        ATimeAccumulateTwit = 0.0f;
        ++m_TweetNumber;

        if (ZpSingleton<PlatformManager>.instance && m_OnWaitDialog == false) {
          m_OnWaitDialog = true;
          if (!ZpGlobals.GlobalGUIIsNull()) {
            ZpGlobals.GlobalGUI.StartWaitingCircle(InResponseData.m_Send, 2f, 15f, 0f, true, true, null);
          }
        }
      }

      if (ZpGlobals.UsingNetwork) {
        // Gives up on disconnect, or once elapsed loop time passes m_TimeWaitDisconnect and more
        // than 12 dialogs were shown. The 13th dialog comes about 60 seconds in, so with
        // m_TimeWaitDisconnect at 30 the dialog count decides. With networking off, the loop ends
        // only through StopCoroutine.
        bool AConditionReturnToTitle = (m_ConnectionTCP.m_Connected == false || (ATimeAccumulate > InResponseData.m_TimeWaitDisconnect && m_TweetNumber > 12)) ? true : false;
        if (AConditionReturnToTitle) {
          break;
        }
      }

      ATimeAccumulate += Time.deltaTime;
      ATimeAccumulateTwit += Time.deltaTime;
      yield return new WaitForEndOfFrame();
    }

    if (ZpSingleton<PlatformManager>.instance && m_OnWaitDialog) {
      m_OnWaitDialog = false;

      if (!ZpGlobals.GlobalGUIIsNull()) {
        ZpGlobals.GlobalGUI.StopWaitingCircle(InResponseData.m_Send, true);
      }
    }

    if (ZpGameGlobals.m_ScriptGM != null) {
      ZpGameGlobals.m_ScriptGM.CheckResponsePairEnd();
    } else if (m_objDisconnectionPopup == null) {
      ZpGlobals.GlobalGUI.ShowReturnToLoginSceneNoticePopup(string.Format(ZpGlobalText.Instance.GetString("CheckResponsePairEnd"), (int)m_CheckPacketRecent));
    }

    ZpGlobals.GlobalGUI.ActiveCollider(false);
    m_CheckPacketRecent = C2SPacketEnum.CMD_NONE;
    ZpGlobals.Network.DisconnectTCP(false);
    ZpGlobals.Network.StopUDP();

    Debug.LogWarning(">> Packet response check end << : " + InResponseData.m_Send);
  }

  private IEnumerator CoroutineUDPPing() {
    // Pings only while m_NetState lies between LOBBY_WAIT and MATCHING inclusive, by enum order;
    // the coroutine keeps running in other states.
    float ConstPingInterval = 10f;

    while (true) {
      if (m_NetState >= NET_STATE.LOBBY_WAIT && m_NetState <= NET_STATE.MATCHING) {
        SendUDP_Game_Ping();
      }

      yield return new WaitForSeconds(ConstPingInterval);
    }
  }

  private IEnumerator CoroutineWaitRelayInfo() {
    // After 10 seconds it clears the room, reports the join failure and stops the waiting circles.
    yield return new WaitForSeconds(10f);
    ZpGlobals.PlayerM.ClearRoom();
    ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxWithoutClose,
                                     string.Empty,
                                     string.Empty,
                                     ZpGlobalText.Instance.GetString("JoinRoomEnterFail"),
                                     ZpGlobalText.Instance.GetString("InviteTitle"),
                                     null);
    ZpGlobals.GlobalGUI.StopWaitingCircle(C2SPacketEnum.CMD_MAX, false);
  }

  //current network state check
  public bool CheckNetworkDisconnection() {
    // Returns true when the local IP differs from the one recorded at connect. The popup opens
    // only in the three listed scenes; then the stored IP is cleared, so later calls return false
    // until the next connect. In other scenes the IP is kept, so the check repeats on each call.
    bool IsNetworkState = false;

    if (!string.IsNullOrEmpty(m_strLocalIPAddress)) {
      IsNetworkState = (m_strLocalIPAddress.CompareTo(ZpUtility.GetLocalIPAddress()) == 0) ? false : true;
      if (IsNetworkState && m_objDisconnectionPopup == null && !ZpGlobals.SceneManagerIsNull()) {
        if (ZpGlobals.SceneM.m_SceneCurrent == ZpSceneManager.RMScene.LOAD_MAIN ||
            ZpGlobals.SceneM.m_SceneCurrent == ZpSceneManager.RMScene.CAREER_MODE ||
            ZpGlobals.SceneM.m_SceneCurrent == ZpSceneManager.RMScene.WAITING_ROOM) {
          //Popup (Re-connect or ExitGame)
          m_objDisconnectionPopup = ZpGlobals.GlobalGUI.ShowReturnToLoginSceneNoticePopup(ZpGlobals.s_ScriptCSVGlobalText.GetString("Network_Disconnection_Message"));
          m_strLocalIPAddress = string.Empty;
        }
      }
    }

    return IsNetworkState;
  }
}

/*
 * Turns incoming in-game server packets into game-state changes and sends the client's outgoing
 * TCP requests. TCP notifications arrive in ProcessGamePacketTCP, keyed by C2SPacketEnum, and
 * change state held in ZpGameGlobals and ZpGlobals: the race manager, the room and player data,
 * inventory, saved prefs and UI events. UDP relay packets go through ProcessPacketUDP, which only
 * acts on position and state sync for remote vehicles. The SendTCP_* methods mostly wrap their
 * arguments in a request packet and hand it to SendTCP; some first reset cached state or start a
 * waiting indicator, which a later response is expected to stop.
 */
using System;
using System.Collections.Generic;
using AldaRo;
using UnityEngine;


public partial class ZpNetwork : MonoBehaviour
{
  /// <summary>
  /// Copies the five fields the post item shares with KMUserItem into a new user item. Every other
  /// KMUserItem field keeps its default value.
  /// </summary>
  private AldaRo.KMUserItem ConvertPostItemToUserItem(AldaRo.KMUserPostItem postItem)
  {
    return new AldaRo.KMUserItem
    {
      itemUid = postItem.itemUid,
      itemId = postItem.itemId,
      isEquip = postItem.isEquip,
      upgradeLevel = postItem.upgradeLevel,
      itemClass = postItem.itemClass
    };
  }

  /// <summary>
  /// The body is cast with 'as' to the packet class matching the code, so the code and body must
  /// agree. A 'return' inside a case leaves the whole method, while 'break' ends only that case;
  /// both end handling of this packet.
  /// </summary>
  void ProcessGamePacketTCP(C2SPacketEnum InPacketCode, object InPacketBody)
  {
    switch (InPacketCode)
    {
      case C2SPacketEnum.CMD_PacketCSNtAllLoadDone:
        // Without a race manager the track never finished loading. The client drops the TCP
        // connection and shows a dialog with no close button whose handler returns to the title
        // screen.
        if (ZpGameGlobals.m_ScriptGM)
        {
          ZpGameGlobals.m_ScriptGM.StopPacketLoadDone();

          // 레이스 로드 완료
          ZpGameGlobals.m_ScriptGM.m_OnWaitLoadDone = false;
        }
        else
        {
          DisconnectTCP(false);

          ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxWithoutClose,
            ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.ReturnTo_Title,
            ZpGlobalText.Instance.GetString("GameStartFailOnLoadTrack"), ZpGlobalText.Instance.GetString("Notice"), string.Empty);
        }
        break;
      case C2SPacketEnum.CMD_PacketCSRqStartCountdown:
        // Countdown packets that arrive with no race manager are ignored and get no reply.
        if (ZpGameGlobals.m_ScriptGM == null)
          return;

        // Clears the wait flag before replying, so the race manager stops waiting for the
        // countdown at the moment the response goes out.
        ZpGameGlobals.m_ScriptGM.m_OnWaitCountDown = false;

        // 카운트 다운 완료
        SendTCP(C2SPacketEnum.CMD_PacketCSRsStartCountdown, null);

        DateTime locTime = ZpRealTime.NowRealTime();
        int _charTopID = ZpGlobals.PlayerM.GetRoomPlayerLocal().m_CharacterTopID;
        // Mastery level defaults to 0 when the local player has no property entries; otherwise it
        // is taken from the first entry.
        int _charMasteryLevel = 0;
        if (ZpGlobals.PlayerM.GetRoomPlayerLocal().m_PropertyInfoList.Count != 0)
          _charMasteryLevel = ZpGlobals.PlayerM.GetRoomPlayerLocal().m_PropertyInfoList[0].MasteryLevel;

        // Reports the race start to the analytics log using local player and room data. The
        // vehicle parts array is passed as elements 0, 2 and then 1.
        Boong3LogAPI.GameStart(locTime
          , _charTopID, _charMasteryLevel
          , ZpGlobals.PlayerM.GetRoomPlayerLocal().m_ArrayVehicleParts[0]
          , ZpGlobals.PlayerM.GetRoomPlayerLocal().m_ArrayVehicleParts[2]
          , ZpGlobals.PlayerM.GetRoomPlayerLocal().m_ArrayVehicleParts[1]
          , ZpGlobals.PlayerM.GetRoomPlayerLocal().m_LevelBody
          , ZpGlobals.PlayerM.GetRoomPlayerLocal().m_LevelWheel
          , ZpGlobals.PlayerM.GetRoomPlayerLocal().m_LevelSpoiler
          , ZpGlobals.PlayerM.GetRoomPlayerLocal().m_GachaItemID
          , (byte)ZpGlobals.PlayerM.GetRoomData().m_ChannelType
          , (int)ZpGlobals.PlayerM.GetRoomData().m_GameMode
          , ZpGlobals.PlayerM.GetRoomData().m_TrackID);

        break;

      case C2SPacketEnum.CMD_PacketCSNtStartRetireCountdown:
        if (ZpGameGlobals.m_ScriptGM)
        {
          ZpGameGlobals.m_ScriptGM.StartRetireCount();
        }
        break;

      case C2SPacketEnum.CMD_PacketCSRsMultiLapTime:
        // A lap time for the local player's slot raises the player event, plus a gold-lap UI event
        // when the server marks this as the first arrival on that lap. Lap times for any other
        // slot raise the AI event.
        PacketCSRsMultiLapTime p = InPacketBody as PacketCSRsMultiLapTime;

        if (ZpGameGlobals.m_ScriptVL)
        {
          if (ZpGameGlobals.m_ScriptVL.m_PlayerSlot == p.slotID)
          {
            ZpEventListener.Broadcast("OnNETReveiveLapTime", (int)p.slotID, (int)p.lapCount);
            if (true == p.isFirstArrive)
            {
              ZpEventListener.Broadcast("EVENT_UI_LAP_GOLD", (int)p.lapCount);
            }
          }
          else
          {
            ZpEventListener.Broadcast("OnNETReveiveLapTimeAI", (int)p.slotID, (int)p.lapCount);
          }
        }
        break;

      case C2SPacketEnum.CMD_PacketCSNtEndGame:
        PacketCSNtEndGame packetGame = InPacketBody as PacketCSNtEndGame;
        // Each result is matched to a vehicle by slot. A retired vehicle keeps its earlier
        // m_FinalRecord, because the race time is only copied when retire is false; the rank is
        // set in both cases.
        foreach (SolleNixResult gameResult in packetGame.gameResults)
        {
          ZpVehicleBase vehicle = ZpGameGlobals.m_ScriptGM.GetVehicleFromPlayerID((int)gameResult.slotId);
          if (vehicle)
          {
            if (true != gameResult.retire)
            {
              vehicle.m_FinalRecord = gameResult.raceTime;
            }

            vehicle.m_FinalRank = gameResult.rank;

            // Rewards, the win streak and the retired flag belong only to the local vehicle, even
            // though the packet's reward fields are shared by every result.
            if (vehicle.IsVehicleLocal())
            {
              vehicle.m_RewardGold = packetGame.rewardGold;
              vehicle.m_RewardGoldBonus = packetGame.rewardBonusGold;
              vehicle.m_RewardPoint = packetGame.rewardRankScore;
              vehicle.m_RewardPointBonus = packetGame.rewardBonusRankScore;
              vehicle.m_RewardExp = packetGame.rewardExp;
              vehicle.m_RewardLeaguePoint = packetGame.CurrEloPoint;
              vehicle.m_RewardLeaguePointBonus = packetGame.UpdateEloPoint;
              vehicle.m_WinStrait = packetGame.winningStreak;
              ZpGameGlobals.m_ScriptGM.SetRetired(gameResult.retire);

              // Entries in the local player's property list are replaced by packet entries with
              // the same PropertyID. Local entries with no match are kept, and packet entries with
              // no local match are dropped. The reward display values are then read from the
              // packet's first property entry.
              if (packetGame.propertyInfo != null && packetGame.propertyInfo.Length > 0)
              {
                // LocalPlayer의 캐릭터 정보 갱신 2016.02.15
                for (int i = 0; i < ZpGlobals.PlayerM.GetRoomPlayerLocal().m_PropertyInfoList.Count; ++i)
                {
                  for (int j = 0; j < packetGame.propertyInfo.Length; j++)
                  {
                    if (ZpGlobals.PlayerM.GetRoomPlayerLocal().m_PropertyInfoList[i].PropertyID == packetGame.propertyInfo[j].PropertyID)
                    {
                      ZpGlobals.PlayerM.GetRoomPlayerLocal().m_PropertyInfoList[i] = packetGame.propertyInfo[j];
                    }
                  }
                }

                // 정보를 받아둔다 2016.02.15
                vehicle.m_RewardCharLevel = packetGame.propertyInfo[0].MasteryLevel;
                vehicle.m_RewardCharExp = packetGame.propertyInfo[0].MasteryExp;
                vehicle.m_CharPropertyLock = packetGame.propertyInfo[0].IsLock;
              }
            }
          }
        }

        if (ZpGlobals.PlayerM)
        {
          ZpGlobals.PlayerM.PlayCount = packetGame.playCount;
          ZpRoomPlayer local = ZpGlobals.PlayerM.GetRoomPlayerLocal();
          if (local)
          {
            // The old streak is saved before it is overwritten so a broken streak can be detected.
            // For example, a backup of 3 and a new streak of 0 turns on the streak-defence flag; a
            // new streak of 1 or more leaves the flag untouched.
            local.m_WinStraitBackup = local.m_WinStrait;
            local.m_WinStrait = packetGame.winningStreak;
            ZpGlobals.PlayerM.WinStrait = packetGame.winningStreak;
            if (local.m_WinStraitBackup > 0 && local.m_WinStrait < 1)
            {
              ZpGlobals.PlayerM.EnableWinStraitDefence = true;
            }
          }
        }

        // The race ends only after every vehicle's record and reward fields have been filled, and
        // AI players are removed afterwards.
        ZpGameGlobals.m_ScriptGM.EndRace();
        ZpGlobals.PlayerM.DeleteAIplayer();
        break;
      case C2SPacketEnum.CMD_PacketCSNtUpdatePropertyInfo:
        PacketCSNtUpdatePropertyInfo packetUpdatePropertyInfo = InPacketBody as PacketCSNtUpdatePropertyInfo;

        UnityEngine.Debug.LogError("CMD_PacketCSNtUpdatePropertyInfo : " + packetUpdatePropertyInfo.PropertyInfoArray[0].MasteryLevel
          + "__" + packetUpdatePropertyInfo.PropertyInfoArray[0].MasteryExp);

        // 경험치 갱신
        AldaRo.KMUserItem userCharacter = null;
        // If the character's item UID is not in the user inventory, the experience update is
        // skipped entirely.
        if (ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory(packetUpdatePropertyInfo.ItemUID, out userCharacter) == false)
          break;

        ZpGlobals.s_ScriptInventoryM.ChangeCharacterSkillExp(packetUpdatePropertyInfo.ItemUID, packetUpdatePropertyInfo.PropertyInfoArray);

        // Reads the lock flag from the inventory entry fetched above. Example: a PropertyID of 7
        // gives the key LOCAL_VEHICLE_CHARACTER_PROPERTY_LOCK_7. A missing key is created with 0,
        // and an existing key holding a non-zero value is left as it is.
        if (userCharacter.PropertyInfoArray[0].IsLock)
        {
          string key = "LOCAL_VEHICLE_CHARACTER_PROPERTY_LOCK_" + userCharacter.PropertyInfoArray[0].PropertyID.ToString();
          bool isKeyExist = ZpPlayerPrefs.HasKey(key);
          if (isKeyExist)
          {
            int lockValue = ZpPlayerPrefs.GetInt(key, 0);
            if (lockValue == 0)
            {
              ZpPlayerPrefs.SetInt(key, 0);
            }
          }
          else
          {
            ZpPlayerPrefs.SetInt(key, 0);
          }

          // Writes the pref change to storage right away instead of waiting for a later save.
          ZpPlayerPrefs.Save();
        }
        break;

      case C2SPacketEnum.CMD_PacketCSSnGoalinUser:
        PacketCSSnGoalinUser packetGoalInUser = InPacketBody as PacketCSSnGoalinUser;
        if (ZpGameGlobals.m_ScriptGM)
        {
          // The goal is applied for the slot given by the server, whether that slot is local,
          // remote or AI.
          ZpGameGlobals.m_ScriptGM.GoalFromServer(packetGoalInUser.slotId);
        }
        break;

      case C2SPacketEnum.CMD_PacketCSRsReturnLobby:
        // Room data is cleared and the net state set to LOBBY before the main scene loads, so the
        // lobby starts without the old room.
        ZpGlobals.PlayerM.ClearRoom();
        SetNetState(NET_STATE.LOBBY);
        if (ZpGlobals.SceneM)
          ZpGlobals.SceneM.EnterScene(ZpSceneManager.RMScene.LOAD_MAIN);
        break;

      case C2SPacketEnum.CMD_PacketCSNtLeaveRoomPlayerInGame:
        PacketCSNtLeaveRoomPlayerInGame packetLeaveRoom = InPacketBody as PacketCSNtLeaveRoomPlayerInGame;
        // A player who leaves mid-race has their room entry switched to AI first. Only a non-host
        // slot seen by the local host then turns that slot's remote-controlled vehicle into an AI
        // driver.
        int slot = packetLeaveRoom.slotID;

        ZpRoomData roomData = ZpGlobals.PlayerM.GetRoomData();
        ZpRoomPlayer roomPlayer = ZpGlobals.PlayerM.GetRoomPlayerFromSlot(slot);

        if (roomPlayer != null)// destroyed?
        {
          // 먼저 AIPlayer로 바꿔준다
          roomPlayer.ChangeAIPlayer();
        }

        // Host는 나가면서 바로 전환되므로 이부분을 거치치 않는다.
        if (roomData.m_SlotHost == slot)
        {
          return;
        }

        // 호스트가 아니면 컨트롤을 하지 않는다.
        if (roomData.IsLocalHost() == false)
          return;

        if (ZpGameGlobals.m_ScriptGM == null)
          return;


        ZpVehicleBase vehicleBase2 = ZpGameGlobals.m_ScriptGM.GetVehicleFromPlayerID(slot);

        // Only remote-controller vehicles are converted; any other vehicle type found for the slot
        // is left unchanged.
        if (vehicleBase2 is ZpVehicleRemoteController)
        {
          ((ZpVehicleRemoteController)(vehicleBase2)).ChangeAI();
        }

        break;

      case C2SPacketEnum.CMD_PacketCSNtChangeMasterInGame:

        PacketCSNtChangeMasterInGame packetChangeMasterInGame = InPacketBody as PacketCSNtChangeMasterInGame;

        ZpRoomData roomData2 = ZpGlobals.PlayerM.GetRoomData();

        // The new host slot is stored before the local-host check, so every client records the
        // change. Only the client that is now host goes on to take control of AI players.
        roomData2.m_SlotHost = packetChangeMasterInGame.slotId;

        if (roomData2.IsLocalHost() == false)
          return;

        int nPlayers = ZpGlobals.PlayerM.GetCountPlayer();
        // Walks slot indices from 0 up to the player count minus one. Each player with an AI table
        // ID above 0 becomes an AI player, and its remote-controller vehicle is switched to AI
        // control when a race manager exists.
        for (int i = 0; i < nPlayers; ++i)
        {
          ZpRoomPlayer roomPlayer2 = ZpGlobals.PlayerM.GetRoomPlayerFromSlot(i);
          if (roomPlayer2 != null)
          {
            if (roomPlayer2.m_AITableID > 0)
            {
              roomPlayer2.ChangeAIPlayer();

              if (ZpGameGlobals.m_ScriptGM == null)
                continue;

              ZpVehicleBase vehicleBase = ZpGameGlobals.m_ScriptGM.GetVehicleFromPlayerID(i);

              if (vehicleBase is ZpVehicleRemoteController)
              {
                ((ZpVehicleRemoteController)(vehicleBase)).ChangeAI();
              }
            }
          }
        }
        break;


      case C2SPacketEnum.CMD_PacketS2CResPickUpPuzzleItem:
        PacketS2CResPickUpPuzzleItem packetPickUpPieceItem = InPacketBody as PacketS2CResPickUpPuzzleItem;

        Debug.Log("CMD_PacketS2CResPickUpPuzzleItem:" + packetPickUpPieceItem.PuzzlePieceID + " : " + packetPickUpPieceItem.retCode);

        // An error return code ends handling here, so the piece ID is neither saved nor announced.
        if (!CheckAndHandleErrorMessage((int)packetPickUpPieceItem.retCode))
          return;

        // Stores the picked-up piece ID in prefs. The career race-end and retry paths below reset
        // this value to 0.
        ZpPlayerPrefs.SetInt("PickUpPuzzleNum", packetPickUpPieceItem.PuzzlePieceID);
        // The item's name is sent to both the notification centre and the event listener, so
        // either kind of UI listener can show the puzzle notice.
        ZpNotificationCenter.instance.PostNotification("UI_SHOW_PUZZLE_NOTIFICATION", ZpGlobals.s_ScriptItemDB.GetItemDB(packetPickUpPieceItem.PuzzlePieceID, "s_Name"));
        ZpEventListener.Broadcast("EVENT_GUI_UPDATE_PUZZLE_NOTIFICATION", ZpGlobals.s_ScriptItemDB.GetItemDB(packetPickUpPieceItem.PuzzlePieceID, "s_Name"));
        break;

      case C2SPacketEnum.CMD_PacketCSRsDefenseSuccess:
        PacketCSRsDefenseSuccess packetDefenseSucess = InPacketBody as PacketCSRsDefenseSuccess;

        if (ZpGameGlobals.m_ScriptGM)
        {
          ZpVehicleBase vehicle = ZpGameGlobals.m_ScriptGM.GetVehicleFromPlayerID((int)packetDefenseSucess.slotId);
          if (vehicle)
          {
            // The defence effect and UI event are raised only for vehicles that are not simulated
            // locally.
            if (true != vehicle.IsLocalSimulate())
            {
              ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_DEFENSE_EFFECT, vehicle.m_GameObj);
              ZpEventListener.Broadcast("EVENT_UI_DEFENCE_SUCCESS", vehicle.m_PlayerSlot);
            }
          }
        }
        break;

      case C2SPacketEnum.CMD_PacketUseItem:
        PacketUseItem packetUseItem = InPacketBody as PacketUseItem;

        ZpLog.Normal(ZpLog.E_Category.CharSkill, "CharacterSkill AddPercent");
        ZpLog.Normal(ZpLog.E_Category.CharSkill, "From : " + packetUseItem.m_From + "       To : " + packetUseItem.m_To);
        ZpLog.Normal(ZpLog.E_Category.CharSkill, "Percent : " + packetUseItem.AddPercentValue);

        // The item-use data is handed straight to Process_DoUseItem, along with the
        // server-supplied bonus percentage and the source and target slots.
        Process_DoUseItem(packetUseItem.m_ItemType, packetUseItem.m_Upgraded, packetUseItem.AddPercentValue, packetUseItem.m_From, packetUseItem.m_To);
        break;

      case C2SPacketEnum.CMD_PacketUseDragon:
        PacketUseDragon packetDragon = InPacketBody as PacketUseDragon;
        Process_DoUseDragon(packetDragon.m_From);
        break;

      case C2SPacketEnum.CMD_PacketWarpMoveTo:
        PacketWarpMoveTo packetWarpMoveTo = InPacketBody as PacketWarpMoveTo;
        // The packet stores vectors as separate floats, and they are rebuilt here. Quaternions are
        // built in x, y, z, w order to match the packet's field order.
        Process_DoWarpMoveTo(packetWarpMoveTo.m_From
          , new Vector3(packetWarpMoveTo.m_PositionX, packetWarpMoveTo.m_PositionY, packetWarpMoveTo.m_PositionZ)
          , new Quaternion(packetWarpMoveTo.m_RotationX, packetWarpMoveTo.m_RotationY, packetWarpMoveTo.m_RotationZ, packetWarpMoveTo.m_RotationW)
          , new Vector3(packetWarpMoveTo.m_VelocityX, packetWarpMoveTo.m_VelocityY, packetWarpMoveTo.m_VelocityZ));
        break;

      case C2SPacketEnum.CMD_PacketUseWarp:
        PacketUseWarp packetUseWarp = InPacketBody as PacketUseWarp;

        // Sends the warp's entry pose, exit pose, exit distance and bonus percentage, all taken
        // from the packet, to the warp handler.
        Process_DoUseWarp(packetUseWarp.m_ItemType, packetUseWarp.m_Upgraded, packetUseWarp.m_From
          , new Vector3(packetUseWarp.m_PositionInX, packetUseWarp.m_PositionInY, packetUseWarp.m_PositionInZ)
          , new Quaternion(packetUseWarp.m_RotationInX, packetUseWarp.m_RotationInY, packetUseWarp.m_RotationInZ, packetUseWarp.m_RotationInW)
          , new Vector3(packetUseWarp.m_PositionExitX, packetUseWarp.m_PositionExitY, packetUseWarp.m_PositionExitZ)
          , new Quaternion(packetUseWarp.m_RotationExitX, packetUseWarp.m_RotationExitY, packetUseWarp.m_RotationExitZ, packetUseWarp.m_RotationExitW)
          , packetUseWarp.m_DistanceExit, packetUseWarp.AddPercentValue
          );
        break;

      case C2SPacketEnum.CMD_PacketSpawnIcefiled:
        PacketSpawnIcefiled packetSpawnIcefield = InPacketBody as PacketSpawnIcefiled;
        Process_DoSpawnIceField(packetSpawnIcefield.m_Upgraded, packetSpawnIcefield.m_From
          , new Vector3(packetSpawnIcefield.m_PositionX, packetSpawnIcefield.m_PositionY, packetSpawnIcefield.m_PositionZ)
          , new Vector3(packetSpawnIcefield.m_NormalX, packetSpawnIcefield.m_NormalY, packetSpawnIcefield.m_NormalZ), packetSpawnIcefield.AddPercentValue);
        break;

      case C2SPacketEnum.CMD_PacketUseBalloon:
        PacketUseBalloon packetUseBalloon = InPacketBody as PacketUseBalloon;
        Process_DoUseBallon(packetUseBalloon.m_Upgraded, packetUseBalloon.AddPercentValue, packetUseBalloon.m_From, packetUseBalloon.PercentValue);
        break;

      case C2SPacketEnum.CMD_PacketCSNtTimeAttackEndGame:
        PacketCSNtTimeAttackEndGame packetTimeAttackEndGame = InPacketBody as PacketCSNtTimeAttackEndGame;

        ZpRoomData roomdata = ZpGlobals.PlayerM.GetRoomData();

        // 목록 갱신하자
        List<string> nicknameList = new List<string>();
        List<float> recodeList = new List<float>();

        KMTimeAttackResult[] timeAttackResultList = packetTimeAttackEndGame.ResultArray;
        // Fills exactly four rows and pads missing results with an empty name and a 0 record. For
        // example, a result array of length 2 gives names [n0, n1, "", ""] and records [r0, r1, 0,
        // 0]. A null array gives four padded rows.
        for (int i = 0; i < 4; ++i)
        {
          if (timeAttackResultList != null && timeAttackResultList.Length > i)
          {
            nicknameList.Add(timeAttackResultList[i].NickName);
            recodeList.Add(timeAttackResultList[i].RaceRecordTime);
          }
          else
          {
            nicknameList.Add(string.Empty);
            recodeList.Add(0.0f);
          }
        }

        // myrecodeTime 추가 후 갱신하자
        float myRecodTime = 0.0f;
        // Reads the stored time-attack record, passing the same variable for both out parameters.
        // It is then stored again together with row 0's record.
        roomdata.GetMyTimeAttackRecordTime(out myRecodTime, out myRecodTime);
        roomdata.SetMyTimeAttackRecordTime(recodeList[0], myRecodTime);		// 내 기록(best record) 갱신

        // 나는 없애고 새 리스트 만들자
        nicknameList.Remove(nicknameList[0]);
        recodeList.Remove(recodeList[0]);

        roomdata.SetTimeAttackRecordRankList(nicknameList.ToArray(), recodeList.ToArray());	// 상위 랭커 기록 정보 갱신

        if (ZpGameGlobals.m_ScriptGM)
        {
          // A time-attack finish is always recorded as not retired before the race ends.
          ZpGameGlobals.m_ScriptGM.SetRetired(false);
          ZpGameGlobals.m_ScriptGM.EndRace();
        }
        break;


      case C2SPacketEnum.CMD_PacketCSRsCareerRaceEnd:

        // Stops the waiting indicator opened for the career race-end request before the result is
        // checked, so an error response also removes it.
        if (!ZpGlobals.GlobalGUIIsNull())
          ZpGlobals.GlobalGUI.StopWaitingCircle(C2SPacketEnum.CMD_PacketCSRqCareerRaceEnd, false);

        PacketCSRsCareerRaceEnd packetCareerRaceEnd = InPacketBody as PacketCSRsCareerRaceEnd;

        // On an error code the TCP connection is closed and no rewards are applied.
        if (!CheckAndHandleErrorMessage((int)packetCareerRaceEnd.retCode))
        {
          ZpGlobals.Network.DisconnectTCP(true);
          return;
        }

        ZpVehicleBase vehicleBase3 = ZpGameGlobals.GetVehicleLOCAL();
        if (vehicleBase3)
        {
          vehicleBase3.m_RewardGold = packetCareerRaceEnd.RewardGameMoney;
          vehicleBase3.m_RewardExp = packetCareerRaceEnd.Exp;
        }

        // Reward
        ZpLog.Normal(ZpLog.E_Category.Careeer, "Career result reward gamemoney - " + packetCareerRaceEnd.RewardGameMoney);

        ItemUIInfo itemUiInfo = new ItemUIInfo();
        itemUiInfo.rewardType = RewardType.REWARD_GOODS;
        // The reward item ID and its label depend on whether any game money was awarded. With
        // money, the label is the amount followed by the localized money title. Without money, it
        // is the item database name of the other ID.
        itemUiInfo.itemID = packetCareerRaceEnd.RewardGameMoney > 0 ? 32000100 : 31000000;
        itemUiInfo.name = packetCareerRaceEnd.RewardGameMoney > 0 ? packetCareerRaceEnd.RewardGameMoney + " " + ZpGlobals.s_ScriptCSVGlobalText.GetString("GameMoney_TaskTitle")
          : (string)ZpGlobals.s_ScriptItemDB.GetItemDB(itemUiInfo.itemID, KEY_ITEMDB.s_Name);
        itemUiInfo.quantity = packetCareerRaceEnd.RewardGameMoney;
        string str_name3 = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(itemUiInfo.itemID, KEY_ITEMDB.s_Icon);
        itemUiInfo.iconPath = ZpItemUtil.GetItemResourcePath(ItemType.GOODS) + str_name3;
        // The reward info and newly opened stages are stored on the career manager before the
        // event is broadcast, so listeners can read them when they receive it.
        ZpSingleton<ZpCareerManager>.instance.CurrentPlayCareerInfo.rewardItem = itemUiInfo;
        ZpSingleton<ZpCareerManager>.instance.AddNewOpenStage(packetCareerRaceEnd.openStageInfo);
        ZpEventListener.Broadcast(NETEVENT.NET_CAREER_RECEIVE_REWARDINFO.ToString());
        ZpPlayerPrefs.SetInt("PickUpPuzzleNum", 0);

        // Character mastery results are copied only when a local vehicle exists and the packet
        // carries at least one property entry; only the first entry is used.
        if (vehicleBase3 && packetCareerRaceEnd.propertyInfo != null && packetCareerRaceEnd.propertyInfo.Length > 0)
        {
          vehicleBase3.m_RewardCharLevel = packetCareerRaceEnd.propertyInfo[0].MasteryLevel;
          vehicleBase3.m_RewardCharExp = packetCareerRaceEnd.propertyInfo[0].MasteryExp;
          vehicleBase3.m_CharPropertyLock = packetCareerRaceEnd.propertyInfo[0].IsLock;
        }
        break;

      case C2SPacketEnum.CMD_PacketCSRsCareerReRaceStart:
        PacketCSRsCareerReRaceStart packetCareerReRaceStart = InPacketBody as PacketCSRsCareerReRaceStart;
        // On an error code, a short notice appears if the current career stage needs more energy
        // than the player has. The result screen's buttons are re-enabled in either case so the
        // player can choose again.
        if (!CheckAndHandleErrorMessage((int)packetCareerReRaceStart.retCode))
        {
          if (!ZpItemUtil.CheckEnoughEnergy(ZpSingleton<ZpCareerManager>.instance.CurrentPlayCareerInfo.reqEnergy, false))
          {
            //에너지 부족
            if (!ZpGlobals.GlobalGUIIsNull())
            {
              ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("TimeAttack_TryAgain_NotEnoughEnergy"), 3f);
            }
          }

          ZpEventListener.Broadcast("EnableCareerModeResultButton");
        }
        else
        {
          //AI 모드 다시하기로 변경
          ZpPlayerPrefs.SetInt("PickUpPuzzleNum", 0);
          // On success the saved puzzle piece is reset and a retry of the race starts.
          ZpEventListener.Broadcast("RetryGameStart");
        }

        break;
    }
  }

  void ProcessPacketUDP(Int32 InPacketCode, object InPacketBody, Int32 InFromSlot)
  {
    // UDP packets are ignored whenever there is no race manager.
    if (ZpGameGlobals.m_ScriptGM == null)
      return;

    RelayPacketEnum Packet = (RelayPacketEnum)InPacketCode;
    switch (Packet)
    {
      case RelayPacketEnum.CMD_RelayPacketSync:

        RelayPacketSync p = InPacketBody as RelayPacketSync;

        if (p != null)
        {

          // CountPacket and FromSlot are updated for every non-null sync packet, even when no
          // vehicle matches the sending slot.
          CountPacket += 1;
          FromSlot = InFromSlot;

          // Splits the packet into two parts. The state struct holds animation IDs, lap, distance,
          // steering, drift and boost flags. The sync struct holds time, send rate and the motion
          // vectors.
          ZpVehicleSync.StateData inState;
          inState.m_AnimVehicleID = p.m_AnimVehicleID;
          inState.m_AnimCharacterID = p.m_AnimCharacterID;
          inState.m_CurrentLap = p.m_CurrentLap;
          inState.m_CurrentDistance = p.m_CurrentDistance;
          inState.m_CurrentSteer = p.m_CurrentSteer;
          inState.m_DriftAngle = p.m_DriftAngle;
          inState.m_OnBoostState = p.m_OnBoostState;
          inState.m_OnSlipStream = p.m_OnSlipStream;
          inState.m_OnDriftAction = p.m_OnDriftAction;


          ZpVehicleSync.SyncData inData = default(ZpVehicleSync.SyncData);
          inData.m_Time = p.m_Time;
          inData.m_SendRate = p.m_SendRate;
          inData.m_Position.x = p.m_PositionX;
          inData.m_Position.y = p.m_PositionY;
          inData.m_Position.z = p.m_PositionZ;
          inData.m_Rotation.x = p.m_RotationX;
          inData.m_Rotation.y = p.m_RotationY;
          inData.m_Rotation.z = p.m_RotationZ;
          inData.m_Rotation.w = p.m_RotationW;
          inData.m_Velocity.x = p.m_VelocityX;
          inData.m_Velocity.y = p.m_VelocityY;
          inData.m_Velocity.z = p.m_VelocityZ;
          inData.m_Accelation.x = p.m_AccelationX;
          inData.m_Accelation.y = p.m_AccelationY;
          inData.m_Accelation.z = p.m_AccelationZ;
          inData.m_AngularVel.x = p.m_AngularVelX;
          inData.m_AngularVel.y = p.m_AngularVelY;
          inData.m_AngularVel.z = p.m_AngularVelZ;

          ZpVehicleBase vehicleBase = ZpGameGlobals.m_ScriptGM.GetVehicleFromPlayerID(InFromSlot);
          if (vehicleBase)
          {
            // Sync data is applied only to vehicles not simulated on this client, so a client
            // never overwrites its own vehicles with relayed data.
            if (!vehicleBase.IsLocalSimulate())
            {
              ZpVehicleSync vehicleSync = vehicleBase.GetComponent<ZpVehicleSync>();
              if (vehicleSync)
              {
                TestScript.Sync_Receive_Count++;
                TestScript.accumulate_Receive_Count++;

                // The transform data is applied before the state data.
                vehicleSync.OnReceiveTransform(inData);
                vehicleSync.OnReceiveState(inState);
              }
            }
          }
        }
        break;
    }
  }

  #region  TCP Packet Sender

  /// <summary>
  /// Sends the Rs ping packet, while SendTCP_Ping_CLIENT sends the Rq ping packet; both carry 0.
  /// </summary>
  public void SendTCP_Ping()
  {
    PacketCSRsPing packetSend = new PacketCSRsPing(0);
    SendTCP(C2SPacketEnum.CMD_PacketCSRsPing, packetSend);
  }

  public void SendTCP_Ping_CLIENT()
  {
    PacketCSRqPing packetSend = new PacketCSRqPing(0);
    SendTCP(C2SPacketEnum.CMD_PacketCSRqPing, packetSend);
  }

  public void SendTCP_ClientVersionCheck()
  {
    // Platform 처리
    PlatformType pt = PlatformType.Dev;
    // Chooses the platform from the runtime first. When neither mobile runtime is detected, it
    // falls back to the device chosen on the scene manager.
    if (Application.platform == RuntimePlatform.IPhonePlayer) { pt = PlatformType.IOS; }
    if (Application.platform == RuntimePlatform.Android) { pt = PlatformType.ANDROID; }
    if( pt == PlatformType.Dev && ZpGlobals.SceneM.m_UseDevice == ZpSceneManager.RMDevice.iPhone) { pt = PlatformType.IOS; }
    if( pt == PlatformType.Dev && ZpGlobals.SceneM.m_UseDevice == ZpSceneManager.RMDevice.Android) { pt = PlatformType.ANDROID; }

    // 예외적으로 Native가 아닐 경우 Dev로 처리
    if( pt != PlatformType.IOS && ZpGlobals.PlayerM.isCertificationEnable == false )
      pt = PlatformType.Dev;

    // 예외적으로 플랫폼이 Android가 아닐경우 꺼준다.
    if( pt != PlatformType.ANDROID )
      ZpGlobals.PlayerM.isCertificationEnable = false;

    ZpLog.Normal(ZpLog.E_Category.Always, "## Client Version : " + GetVersionString() );

    // The platform byte is sent with three version values from the version getters: season,
    // required and recommended.
    PacketCSRqClientVersionCheck packetSend = new PacketCSRqClientVersionCheck(
      (byte)pt,
      GetVersion_SEASON(),
      GetVersion_REQUIRED(),
      GetVersion_RECOMMENDED());
    SendTCP(C2SPacketEnum.CMD_PacketCSRqClientVersionCheck, packetSend);
  }

  public void SendTCP_LoginPlatform(String InID, String InPassword)
  {
    PacketCSRqLoginZipi packetSend = new PacketCSRqLoginZipi(InID,InPassword);
    SendTCP(C2SPacketEnum.CMD_PacketCSRqLoginZipi, packetSend);
  }

  /// <summary>
  /// 플랫폼 로그인
  /// </summary>
  /// <param name="kakaoID"></param>
  /// <param name="playerID"></param>
  public void SendTCP_LoginKaKaoPlatform(string kakaoID, string playerID)
  {
    PacketCSRqLoginKakao packetSend = new PacketCSRqLoginKakao( kakaoID, playerID );
    SendTCP(C2SPacketEnum.CMD_PacketCSRqLoginKakao, packetSend);
  }

  public void SendTCP_LoginKaKaoGuestPlatform(string playerID)
  {
    PacketCSRqLoginKakaoGuest packetSend = new PacketCSRqLoginKakaoGuest(playerID);
    SendTCP(C2SPacketEnum.CMD_PacketCSRqLoginKakaoGuest, packetSend);
  }


  /// <summary>
  /// Login LoginServer Ticket
  /// </summary>
  public void SendTCP_LoginGameServerInfo()
  {
    // Sends a request with no body; the server's reply carries the data.
    SendTCP(C2SPacketEnum.CMD_PacketCSRqGameServerInfo, null);
  }

  /// <summary>
  /// Server State Check
  /// </summary>
  /// <param name="_authTicket"></param>
  public void SendTCP_LoginPossibleLoginGameServerInfo(long _authTicket)
  {
    PacketC2SReqPossibleLoginGameServerInfo req = new PacketC2SReqPossibleLoginGameServerInfo(_authTicket);
    SendTCP(C2SPacketEnum.CMD_PacketC2SReqPossibleLoginGameServerInfo, req);
  }

  /// <summary>
  /// 로그인 서버 실제 정보 요구
  /// </summary>
  public void SendTCP_RequestGameServerInfo_REAL()
  {
    SendTCP(C2SPacketEnum.CMD_PacketCSRqLoginGameServerInfo, null);
  }


  /// <summary>
  /// Login GameServer Ticket
  /// </summary>
  /// <param name="InTicket"></param>
  /// <param name="LoginChannelUID"></param>
  public void SendTCP_LoginGameServer(Int64 InTicket, UInt32 LoginChannelUID)
  {
    PacketCSRqLoginGameServer req = new PacketCSRqLoginGameServer(InTicket, LoginChannelUID);
    SendTCP(C2SPacketEnum.CMD_PacketCSRqLoginGameServer, req);
  }

  public void SendTCP_ReLoginGameServer(Int64 InUID, UInt32 LoginChannelUID)
  {
    PacketCSRqReLoginGameServer req = new PacketCSRqReLoginGameServer(InUID, LoginChannelUID);
    SendTCP(C2SPacketEnum.CMD_PacketCSRqReLoginGameServer, req);
  }

  /// <summary>
  /// Login UserInfo
  /// </summary>
  public void SendTCP_Login_UserInfo()
  {
    SendTCP(C2SPacketEnum.CMD_PacketCSRqUserInfo, null);
  }

  /// <summary>
  /// Login Social Info
  /// </summary>
  public void SendTCP_Login_UserSocialInfo(AldaRo.KMDeviceInfo deviceInfo,string _strProfileURL)
  {
    PacketCSRqUserSocialInfo req = new PacketCSRqUserSocialInfo(deviceInfo, _strProfileURL);
    SendTCP(C2SPacketEnum.CMD_PacketCSRqUserSocialInfo, req);
  }

  /// <summary>
  /// Login SchoolCompetitionInfo
  /// </summary>
  public void SendTCP_Login_SchoolCompetitionInfo()
  {
    SendTCP(C2SPacketEnum.CMD_PacketCSRqSchoolCompetitionInfo, null);
  }

  /// <summary>
  /// Login RequestInfo
  /// </summary>
  public void SendTCP_Login_RequestInfo()
  {
    SendTCP(C2SPacketEnum.CMD_PacketCSRqRequestInfo, null);
  }

  public void SendTCP_Login_KakaoAppFriendInfo(AldaRo.KMSocialFriendDigest[] Appdigests)
  {
    if( !ZpGlobals.PlayerManagerIsNull() )
    {
      // Clears the cached friend list and ranking info before the new friend list is requested, so
      // the reply fills fresh containers.
      ZpGlobals.PlayerM.ReleaseTotalFriendsList();
      ZpGlobals.PlayerM.RankingBaseInfo = new tagRankingBaseInfo();			// 2017.10.31 초기화 할 수 있도록
    }
    
    PacketCSRqKakaoAppFriendInfo req = new PacketCSRqKakaoAppFriendInfo(Appdigests);
    SendTCP(C2SPacketEnum.CMD_PacketCSRqKakaoAppFriendInfo, req);
  }

  /// <summary>
  /// Login EnterGameServer
  /// </summary>
  public void SendTCP_EnterGameServer()
  {
    SendTCP(C2SPacketEnum.CMD_PacketCSRqEnterGameServer, null);
  }

  public void SendTCP_Login_AuthChannel(String userID, String token)
  {
    PacketCSRqLoginPW p = new PacketCSRqLoginPW();
    p.userID = userID;
    p.Token = token;

    SendTCP(C2SPacketEnum.CMD_PacketCSRqLoginPW, p);
  }

  /// <summary>
  /// Move to season2
  /// </summary>
  /// <param name="is_move_acount"></param>
  public void SendTCP_MoveToSeason2(bool is_move_acount)
  {
    if (ZpGlobals.GlobalGUIIsNull() == false)
    {
      // The waiting indicator starts only when the global GUI exists. The request is sent either
      // way.
      ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqMoveToSeason2, 2f, 15f, 0f, true, true, null);
    }

    PacketCSRqMoveToSeason2 move_to_season2 = new PacketCSRqMoveToSeason2(is_move_acount);
    SendTCP(C2SPacketEnum.CMD_PacketCSRqMoveToSeason2, move_to_season2);
  }


  public void SendTCP_Profile_ChangeImg(int index, string imageUrl)
  {
    // Starts the waiting indicator without checking that the global GUI exists, unlike the season
    // move request.
    ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_PacketCSRqProfileImgChange, 2f, 15f, 0.0f, true, true, null);

    // index 조정 5 이상이 리그 티어 이미지
    if (index >= 5)
    {
      ZpPlayerManager p = ZpGlobals.PlayerM;
      // Example: an index of 5 or more is replaced with the system profile index for the player's
      // highest league class and tier. Indexes 0 to 4 are sent unchanged.
      index = ZpCSVDataPool.Instance.IfLeague.GetSystemProfileIndex(p.LeagueInfos.GetMaxClass(), p.LeagueInfos.GetMaxTier());
    }

    PacketCSRqProfileImgChange packet = new PacketCSRqProfileImgChange();
    packet.ProfileIndex = index;
    // When the index equals the default-image type it is compared with here, the URL is cleared,
    // so no custom image address is sent for that choice.
    if (index == (int)ZpLobby_Profile.PROFILE_DEFAULT_IMG_TYPE.KAKAO)
    {
      imageUrl = string.Empty;
    }
    packet.ProfileURL = imageUrl;
    packet.userUID = ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_UserUID;

    SendTCP(C2SPacketEnum.CMD_PacketCSRqProfileImgChange, packet);
  }

  #endregion
}

#pragma warning disable 0219, 1591

using UnityEngine;
using System.IO;

public sealed partial class C2SPacketEncoder
{
    /// <summary>
    /// Returns exactly the bytes StreamEncoding writes. No packet id, length prefix or header is
    /// added here, so any framing has to come from whoever calls this. isCrypt is false.
    /// </summary>
    public static byte[] EncodePacketCSNtWarningGameRoom(PacketCSNtWarningGameRoom pktBody, out bool isCrypt)
    {
        // The using disposes the stream only after ToArray has already copied its contents, so the
        // returned array stays valid once the method exits.
        using (MemoryStream ms = new MemoryStream())
        {
            // The writer has no using of its own. The stream it wraps is released by the outer
            // using, and nothing else holds the writer after the method returns.
            BinaryWriter writer = new BinaryWriter(ms);
            // The packet alone decides field order and widths. BinaryWriter writes little-endian,
            // so if the packet writes an int of 258, the bytes 02 01 00 00 appear in that order.
            pktBody.StreamEncoding(writer);
            // Pushes anything the writer still holds into the MemoryStream before the contents are
            // read. Without it, a buffered tail could be missing from the returned array.
            writer.Flush();

            // Assigned after encoding. If StreamEncoding throws, the exception leaves the method
            // before isCrypt is set, which C# allows for an out parameter on an exceptional exit.
            // The using still disposes the stream.
            isCrypt = false;

            // ToArray copies from offset 0 up to Length, whatever the Position is, so no rewind is
            // needed. A packet that writes nothing yields a zero-length array, not null.
            return ms.ToArray();
        }
    }

    /// <summary>
    /// Same pipeline as the encoder above, with the flag false. The result is whatever
    /// PacketCSNtUserKick.StreamEncoding emits, byte for byte.
    /// </summary>
    public static byte[] EncodePacketCSNtUserKick(PacketCSNtUserKick pktBody, out bool isCrypt)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    /// <summary>
    /// Flag false. A new MemoryStream per call means two packets encoded back to back never share a
    /// buffer.
    /// </summary>
    public static byte[] EncodePacketCSNtEnableReview(PacketCSNtEnableReview pktBody, out bool isCrypt)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    /// <summary>
    /// Flag false. The returned array is a fresh copy, so the caller may keep or modify it without
    /// affecting any later encode.
    /// </summary>
    public static byte[] EncodePacketCSNtGameReview(PacketCSNtGameReview pktBody, out bool isCrypt)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    /// <summary>
    /// Flag false. The output length is the sum of what StreamEncoding writes: a bool followed by a
    /// long, for example, gives 1 + 8 = 9 bytes.
    /// </summary>
    public static byte[] EncodePacketCSNtRoomUserState(PacketCSNtRoomUserState pktBody, out bool isCrypt)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    /// <summary>
    /// Flag false, as it is for the matching Rs encoder that follows.
    /// </summary>
    public static byte[] EncodePacketCSRqTeamChange(PacketCSRqTeamChange pktBody, out bool isCrypt)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    /// <summary>
    /// Encoded identically to its Rq counterpart above, and its flag is also false.
    /// </summary>
    public static byte[] EncodePacketCSRsTeamChange(PacketCSRsTeamChange pktBody, out bool isCrypt)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    /// <summary>
    /// Flag false. If the packet writes a string, BinaryWriter prefixes it with its UTF-8 byte
    /// count in 7-bit groups: "abc" becomes 03 61 62 63, four bytes in total.
    /// </summary>
    public static byte[] EncodePacketCSRqCreatePracticeGameRoom(PacketCSRqCreatePracticeGameRoom pktBody, out bool isCrypt)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    /// <summary>
    /// Takes the mixed-case PacketCsRs type exactly as declared. The body is the same pipeline,
    /// with the flag false.
    /// </summary>
    public static byte[] EncodePacketCsRsCreatePracticeGameRoom(PacketCsRsCreatePracticeGameRoom pktBody, out bool isCrypt)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    /// <summary>
    /// Flag false.
    /// </summary>
    public static byte[] EncodePacketCSNtLeaveRoomPlayerInGame(PacketCSNtLeaveRoomPlayerInGame pktBody, out bool isCrypt)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    /// <summary>
    /// Flag false.
    /// </summary>
    public static byte[] EncodePacketCSNtChangeMasterInGame(PacketCSNtChangeMasterInGame pktBody, out bool isCrypt)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    /// <summary>
    /// Flag false. This request, its response and the two unregister encoders below all report
    /// false.
    /// </summary>
    public static byte[] EncodePacketCSRqMatchingRegist(PacketCSRqMatchingRegist pktBody, out bool isCrypt)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    /// <summary>
    /// Flag false, same as the request encoder above.
    /// </summary>
    public static byte[] EncodePacketCSRsMatchingRegist(PacketCSRsMatchingRegist pktBody, out bool isCrypt)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    /// <summary>
    /// Flag false.
    /// </summary>
    public static byte[] EncodePacketCSRqMatchingUnregist(PacketCSRqMatchingUnregist pktBody, out bool isCrypt)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    /// <summary>
    /// Flag false, closing the group of four encoders that all report false.
    /// </summary>
    public static byte[] EncodePacketCSRsMatchingUnregist(PacketCSRsMatchingUnregist pktBody, out bool isCrypt)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    /// <summary>
    /// The Cn variant reports false, unlike the Sn variant that follows it.
    /// </summary>
    public static byte[] EncodePacketCSCnInviteFriendInGameRoom(PacketCSCnInviteFriendInGameRoom pktBody, out bool isCrypt)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    /// <summary>
    /// This is the first encoder in the file that sets the flag true.
    /// </summary>
    public static byte[] EncodePacketCSSnInviteFriendInGameRoom(PacketCSSnInviteFriendInGameRoom pktBody, out bool isCrypt)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            // Constant true. The method does not change the bytes because of the flag, so it
            // produces the same kind of output as a false encoder. Whatever the flag selects
            // happens outside this method.
            isCrypt = true;

            return ms.ToArray();
        }
    }

    /// <summary>
    /// Flag false. Its response encoder below reports false as well.
    /// </summary>
    public static byte[] EncodePacketCSRqKakaoInviteFriend(PacketCSRqKakaoInviteFriend pktBody, out bool isCrypt)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    /// <summary>
    /// Flag false.
    /// </summary>
    public static byte[] EncodePacketCSRsKakaoInviteFriend(PacketCSRsKakaoInviteFriend pktBody, out bool isCrypt)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    /// <summary>
    /// Flag false for both this request and the response encoder that follows.
    /// </summary>
    public static byte[] EncodePacketCSRqNotifySeason1Friend(PacketCSRqNotifySeason1Friend pktBody, out bool isCrypt)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    /// <summary>
    /// Flag false.
    /// </summary>
    public static byte[] EncodePacketCSRsNotifySeason1Friend(PacketCSRsNotifySeason1Friend pktBody, out bool isCrypt)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    /// <summary>
    /// Flag false.
    /// </summary>
    public static byte[] EncodePacketCSNtLoadDone(PacketCSNtLoadDone pktBody, out bool isCrypt)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    /// <summary>
    /// Flag false.
    /// </summary>
    public static byte[] EncodePacketCSNtAllLoadDone(PacketCSNtAllLoadDone pktBody, out bool isCrypt)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    /// <summary>
    /// Flag false. If the packet writes a float, BinaryWriter emits its four IEEE 754 bytes in
    /// little-endian order.
    /// </summary>
    public static byte[] EncodePacketCSNtWaitCountdown(PacketCSNtWaitCountdown pktBody, out bool isCrypt)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    /// <summary>
    /// Flag false for both this request and the response encoder below it.
    /// </summary>
    public static byte[] EncodePacketCSRqStartCountdown(PacketCSRqStartCountdown pktBody, out bool isCrypt)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    /// <summary>
    /// Flag false.
    /// </summary>
    public static byte[] EncodePacketCSRsStartCountdown(PacketCSRsStartCountdown pktBody, out bool isCrypt)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    /// <summary>
    /// The request is flagged true, while the matching Rs encoder directly below returns false, so
    /// the two sides of this pair are treated differently by whoever reads the flag.
    /// </summary>
    public static byte[] EncodePacketCSRqMultiLapTime(PacketCSRqMultiLapTime pktBody, out bool isCrypt)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            // This is the only Rq-named encoder in the file that sets true. Changing it alters how
            // the caller treats the bytes, not the bytes themselves.
            isCrypt = true;

            return ms.ToArray();
        }
    }

    /// <summary>
    /// Flag false, even though the request encoder above sets true.
    /// </summary>
    public static byte[] EncodePacketCSRsMultiLapTime(PacketCSRsMultiLapTime pktBody, out bool isCrypt)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    /// <summary>
    /// Flag false.
    /// </summary>
    public static byte[] EncodePacketCSNtStartRetireCountdown(PacketCSNtStartRetireCountdown pktBody, out bool isCrypt)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    /// <summary>
    /// Flag false, as it is for the time-attack variant below.
    /// </summary>
    public static byte[] EncodePacketCSNtEndGame(PacketCSNtEndGame pktBody, out bool isCrypt)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    /// <summary>
    /// Flag false.
    /// </summary>
    public static byte[] EncodePacketCSNtTimeAttackEndGame(PacketCSNtTimeAttackEndGame pktBody, out bool isCrypt)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    /// <summary>
    /// Flag false.
    /// </summary>
    public static byte[] EncodePacketCSNtRewardDisplay(PacketCSNtRewardDisplay pktBody, out bool isCrypt)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    /// <summary>
    /// Flag false.
    /// </summary>
    public static byte[] EncodePacketCSNtRewardDone(PacketCSNtRewardDone pktBody, out bool isCrypt)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    /// <summary>
    /// Flag false.
    /// </summary>
    public static byte[] EncodePacketCSNtExitRace(PacketCSNtExitRace pktBody, out bool isCrypt)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    /// <summary>
    /// Flag false. If the packet writes a short, it takes two bytes, so a value of 1 is written as
    /// 01 00.
    /// </summary>
    public static byte[] EncodePacketCSNtMoveWaitRoom(PacketCSNtMoveWaitRoom pktBody, out bool isCrypt)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    /// <summary>
    /// Flag false for both this request and its response below.
    /// </summary>
    public static byte[] EncodePacketCSRqEnterWaitRoom(PacketCSRqEnterWaitRoom pktBody, out bool isCrypt)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    /// <summary>
    /// Flag false.
    /// </summary>
    public static byte[] EncodePacketCSRsEnterWaitRoom(PacketCSRsEnterWaitRoom pktBody, out bool isCrypt)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    /// <summary>
    /// Flag false. A long identifier written through BinaryWriter always takes eight bytes,
    /// whatever its value.
    /// </summary>
    public static byte[] EncodePacketCSRqGamePlayID(PacketCSRqGamePlayID pktBody, out bool isCrypt)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    /// <summary>
    /// Flag false.
    /// </summary>
    public static byte[] EncodePacketCSRsGamePlayID(PacketCSRsGamePlayID pktBody, out bool isCrypt)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    /// <summary>
    /// Flag false for both this request and its response below.
    /// </summary>
    public static byte[] EncodePacketCSRqDefenseSuccess(PacketCSRqDefenseSuccess pktBody, out bool isCrypt)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    /// <summary>
    /// Flag false.
    /// </summary>
    public static byte[] EncodePacketCSRsDefenseSuccess(PacketCSRsDefenseSuccess pktBody, out bool isCrypt)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    //---------------------------------------- icefiled

    public static byte[] EncodePacketSpawnIcefiled(PacketSpawnIcefiled pktBody, out bool isCrypt)
    {
        // From here through the balloon encoder, the icefiled, warp, dragon, item and balloon
        // packets set the flag true. The ticket and puzzle encoders between them, and the equip
        // encoders after, set it false.
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            // Constant true, whatever the packet's contents.
            isCrypt = true;

            return ms.ToArray();
        }
    }

    //--------------------------------------- warp & dragon

    public static byte[] EncodePacketUseWarp(PacketUseWarp pktBody, out bool isCrypt)
    {
        // Flag true. The output is still the raw StreamEncoding bytes.
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = true;

            return ms.ToArray();
        }
    }

    /// <summary>
    /// Flag true, same as the warp encoder above.
    /// </summary>
    public static byte[] EncodePacketWarpMoveTo(PacketWarpMoveTo pktBody, out bool isCrypt)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = true;

            return ms.ToArray();
        }
    }

    /// <summary>
    /// Flag true.
    /// </summary>
    public static byte[] EncodePacketUseDragon(PacketUseDragon pktBody, out bool isCrypt)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = true;

            return ms.ToArray();
        }
    }

    //---------------------------------------- useitem

    public static byte[] EncodePacketUseItem(PacketUseItem pktBody, out bool isCrypt)
    {
        // Flag true.
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            // True like the warp and dragon encoders above. The WinningStreak encoders that follow
            // go back to false.
            isCrypt = true;

            return ms.ToArray();
        }
    }

    //------------------------------------ WinningStreak
    public static byte[] EncodePacketCSRqWinningStreakGuardTicket(PacketCSRqWinningStreakGuardTicket pktBody, out bool isCrypt)
    {
        // Flag false for both this request and its response below.
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    public static byte[] EncodePacketCSRsWinningStreakGuardTicket(PacketCSRsWinningStreakGuardTicket pktBody, out bool isCrypt)
    {
        // Flag false.
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    //------------------------------------ Puzzle
    public static byte[] EncodePacketC2SReqPickUpPuzzleItem(PacketC2SReqPickUpPuzzleItem pktBody, out bool isCrypt)
    {
        // Keeps the C2SReq and S2CRes names as declared. Both encoders run the same pipeline with
        // the flag false.
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    public static byte[] EncodePacketS2CResPickUpPuzzleItem(PacketS2CResPickUpPuzzleItem pktBody, out bool isCrypt)
    {
        // Flag false.
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    //------------------------------------- Balloon
    public static byte[] EncodePacketUseBalloon(PacketUseBalloon pktBody, out bool isCrypt)
    {
        // Flag true. This is the last encoder in the file to set it, and every encoder after this
        // one reports false.
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = true;

            return ms.ToArray();
        }
    }

    //------------------------------------ ElementEquip
    public static byte[] EncodePacketCSRqEquipItem(PacketCSRqEquipItem pktBody, out bool isCrypt)
    {
        // Flag false for both this request and its response below.
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    public static byte[] EncodePacketCSRsEquipItem(PacketCSRsEquipItem pktBody, out bool isCrypt)
    {
        // Flag false.
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    //------------------------------------ ElementEquip NT 
    public static byte[] EncodePacketCSNtModifyElementItemStatus(PacketCSNtModifyElementItemStatus pktBody, out bool isCrypt)
    {
        // Flag false. If the packet writes a byte, it takes exactly one byte with no prefix.
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    //------------------------------------ RecipeEquip NT 
    public static byte[] EncodePacketCSNtModifyRecipeItemStatus(PacketCSNtModifyRecipeItemStatus pktBody, out bool isCrypt)
    {
        // Flag false, the same as the element status encoder above.
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    //------------------------------------ Decompose
    public static byte[] EncodePacketCSRqDecomposeItem(PacketCSRqDecomposeItem pktBody, out bool isCrypt)
    {
        // Flag false. The decomposed-result encoders that follow also report false.
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    //------------------------------------ Decompose CarParts Item
    public static byte[] EncodePacketCSRsDecomposedCarPartsItem(PacketCSRsDecomposedCarPartsItem pktBody, out bool isCrypt)
    {
        // Flag false.
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    //------------------------------------ Decompose Recipe Item
    public static byte[] EncodePacketCSRsDecomposedRecipeItem(PacketCSRsDecomposedRecipeItem pktBody, out bool isCrypt)
    {
        // Flag false.
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

		public static byte[] EncodePacketCSRsDecomposedItem(PacketCSRsDecomposedItem pktBody, out bool isCrypt)
		{
			// Flag false. The body is the same pipeline as every other encoder here.
			using (MemoryStream ms = new MemoryStream())
			{
				BinaryWriter writer = new BinaryWriter(ms);
				pktBody.StreamEncoding(writer);
				writer.Flush();

				isCrypt = false;

				return ms.ToArray();
			}
		}

    //------------------------------------ Element Compose
    public static byte[] EncodePacketCSRqElementCompose(PacketCSRqElementCompose pktBody, out bool isCrypt)
    {
        // Flag false for both this request and its response below.
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    public static byte[] EncodePacketCSRsElementCompose(PacketCSRsElementCompose pktBody, out bool isCrypt)
    {
        // Flag false.
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    //------------------------------------ Element Pang Equip
    public static byte[] EncodePacketCSRqEquipOneItem(PacketCSRqEquipOneItem pktBody, out bool isCrypt)
    {
        // Flag false for both this request and its response below.
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    public static byte[] EncodePacketCSRsEquipOneItem(PacketCSRsEquipOneItem pktBody, out bool isCrypt)
    {
        // Flag false.
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    //------------------------------------ Enhance
    public static byte[] EncodePacketCSRqItemEnhance(PacketCSRqItemEnhance pktBody, out bool isCrypt)
    {
        // Flag false for both this request and its response below.
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    public static byte[] EncodePacketCSRsItemEnhance(PacketCSRsItemEnhance pktBody, out bool isCrypt)
    {
        // Flag false.
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    //------------------------------------ Evolution
    public static byte[] EncodePacketCSRqItemCompose(PacketCSRqItemCompose pktBody, out bool isCrypt)
    {
        // Flag false for both this request and its response below.
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    public static byte[] EncodePacketCSRsItemCompose(PacketCSRsItemCompose pktBody, out bool isCrypt)
    {
        // Flag false.
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }

    public static byte[] EncodePacketCSRqItemEvolution(PacketCSRqItemEvolution pktBody, out bool isCrypt)
    {
        // The last encoder in the file. Its flag is false, like the rest of the enhance, compose
        // and evolution group.
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter writer = new BinaryWriter(ms);
            pktBody.StreamEncoding(writer);
            writer.Flush();

            isCrypt = false;

            return ms.ToArray();
        }
    }
}

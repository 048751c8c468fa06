/*
 * Holds one mutable static field, ROOM_PLAYER_MAX, which starts at four.
 */
using UnityEngine;

public class SolleNixRoomUserCount
{
    public static int ROOM_PLAYER_MAX = 4;
}

/*
 * Holds one static PlayerInformation.playerLists object, created when the class is first used and
 * reachable anywhere as myInfo.
 */
using UnityEngine;

public class PlayerInfo
{
    public static PlayerInformation.playerLists myInfo = new PlayerInformation.playerLists();

    public PlayerInfo()
    {
    }
}

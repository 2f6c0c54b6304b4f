/*
 * NGUI drag-and-drop item with private helpers. They read the main player's permission at index 9
 * of its guild position row, get a player id from this object's name, test whether a position is
 * outside 1 to 3, and compare groups, which returns false for every group id.
 */
using UnityEngine;
using Shark;

//拖动官衔
[AddComponentMenu("NGUI/Examples/Drag and Drop Item (Example)")]
public class GuildGroupMemDrag : UIDragDropItem
{
    GameObject mLastOnPressGroup;
    void Update()
    {

    }

    private bool GetAppointMemberPower()
    {
        long guid = Singleton<ObjManager>.Instance.MainPlayer.GUID;
        int PositionInGuild = GameManager.gameManager.GuildManager.GetPositionInGuild(guid);
        // The permission row is found by the main player's guild position, and entry 9 of its
        // PermissionList is returned.
        return DataInstance<Tab_GuildPermission>.Instance.GetDataById(PositionInGuild).PermissionList[9];
    }

    private long GetPlayerGuid(string name)
    {
        long playerid = 0;
        // The id comes from this object's own name: the text before the first '(' is parsed, so
        // "12345(Clone)" gives 12345. long.Parse throws if that text is not a number.
        string[] temp = gameObject.name.Split('(');
        if (temp[0] != null)
        {
            playerid = long.Parse(temp[0]);
        }

        return playerid;
    }

    private bool PlayerCantBeAppoint(long playerid)
    {
        int position = GameManager.gameManager.GuildManager.GetPositionInGuild(playerid);
        // Positions 1, 2 and 3 return false; every other position returns true.
        if (position >= 1 && position <= 3)
            return false;
        else
        {
            return true;
        }
    }

    private bool IsTheSameGroup(int joinGroupId)
    {
        return false;
    }
}

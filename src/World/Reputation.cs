using Games.GlobeDefine;
using Games.LogicObj;

/// <summary>
/// How a character stands toward the main player: the main player and its own camp (force) are
/// friends; another player is an enemy when the server marks it so (wild enemy or in the main
/// player's PK list), else a friend; an NPC of another camp is an enemy, one without a camp neutral.
/// </summary>
public static class Reputation
{
    public static CharacterDefine.REPUTATION_TYPE GetObjReputionType(Obj_Character obj)
    {
        Obj_MainPlayer mainPlayer = Singleton<ObjManager>.Instance.MainPlayer;
        if (null == obj || null == mainPlayer || obj == mainPlayer)
        {
            return CharacterDefine.REPUTATION_TYPE.REPUTATION_FRIEND;
        }
        Obj_OtherPlayer otherPlayer = obj as Obj_OtherPlayer;
        if (null != otherPlayer)
        {
            if (otherPlayer.IsWildEnemyForMainPlayer || otherPlayer.IsInMainPlayerPKList)
            {
                return CharacterDefine.REPUTATION_TYPE.REPUTATION_ENEMY;
            }
            return CharacterDefine.REPUTATION_TYPE.REPUTATION_FRIEND;
        }
        if (obj.BaseAttr.Force < 0)
        {
            return CharacterDefine.REPUTATION_TYPE.REPUTATION_NEUTRAL;
        }
        if (obj.BaseAttr.Force == mainPlayer.BaseAttr.Force)
        {
            return CharacterDefine.REPUTATION_TYPE.REPUTATION_FRIEND;
        }
        return CharacterDefine.REPUTATION_TYPE.REPUTATION_ENEMY;
    }

    public static bool IsEnemy(Obj_Character obj)
    {
        return GetObjReputionType(obj) == CharacterDefine.REPUTATION_TYPE.REPUTATION_ENEMY;
    }

    public static bool IsFriend(Obj_Character obj)
    {
        return GetObjReputionType(obj) == CharacterDefine.REPUTATION_TYPE.REPUTATION_FRIEND;
    }

    public static bool IsNeutral(Obj_Character obj)
    {
        return GetObjReputionType(obj) == CharacterDefine.REPUTATION_TYPE.REPUTATION_NEUTRAL;
    }

    //其他玩家名字颜色: 敌人红色, 队友绿色, 其他黄色
    public static GameDefine_Globe.ENameBoardType GetOtherPlayerNameBoardType(Obj_OtherPlayer obj)
    {
        if (IsEnemy(obj))
        {
            return GameDefine_Globe.ENameBoardType.NAMEBOARD_RED;
        }
        Obj_MainPlayer mainPlayer = Singleton<ObjManager>.Instance.MainPlayer;
        if (null != mainPlayer && obj.TeamId >= 0 && obj.TeamId == mainPlayer.TeamId)
        {
            return GameDefine_Globe.ENameBoardType.NAMEBOARD_GREEN;
        }
        return GameDefine_Globe.ENameBoardType.NAMEBOARD_YELLOW;
    }

    //名字描边颜色(十六进制)
    public static string GetOtherPlayerOutLineColor(Obj_OtherPlayer obj)
    {
        return IsEnemy(obj) ? "5A0000" : "000000";
    }
}

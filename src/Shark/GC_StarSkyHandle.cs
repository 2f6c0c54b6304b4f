/*
 * Handles star-sky server replies. Level-up replies write the yang and yin levels into the
 * player's star-sky data and fire an update event after each one. Skill replies store or upgrade
 * an owned skill, and scheme-change replies only fire an event. The money-tree and yin-skill-bag
 * handlers do nothing with their messages. Every handler with a body casts the message first and
 * returns silently when the cast fails.
 */
using UnityEngine;
using Lidgren.Network;
using Games.GlobeDefine;
using Games;

namespace Shark
{
    /// <summary>
    /// 升级回调
    /// </summary>
    public class GC_StarSkyLevelUp_Ret_Handle
    {
        public static void Execute(object msg, NetConnection conn)
        {
            var ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_StarSkyLevelUp_Ret;
            if (ret == null)
                return;

            var starSkyData = GameManager.gameManager.PlayerDataPool.StarSkyData;

            // Each level is written just before its own update event, so a listener for the yang
            // index sees the new yang level but may still see the old yin level.
            starSkyData.YangLevel = ret.YangLevel;
            CEventManager.Instance.FireEvent<int>(EEventType.ET_SS_Update, (int)StarSkyData.eTypeIndex.Yang);

            starSkyData.YinLevel = ret.YinLevel;
            CEventManager.Instance.FireEvent<int>(EEventType.ET_SS_Update, (int)StarSkyData.eTypeIndex.Yin);

        }

    }

    public class GC_StarSkyMoneyTree_Ret_Handle
    {
        public static void Execute(object msg, NetConnection conn)
        {
        }

    }



    public class GC_StarSkyYinSKillBag_Ret_Handle
    {
        public static void Execute(object msg, NetConnection conn)
        {
        }

    }


    public class GC_StarSkySkill_Ret_Handle
    {
        public static void Execute(object msg, NetConnection conn)
        {
            var ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_StarSkySkill_Ret;
            if (ret == null)
                return;

            // A Ret of -1 ends the handler with no change; any other value is used as the skill's
            // new level.
            if (-1 == ret.Ret)
                return;

            {
                // cnt is the index of the first empty slot (a negative id marks an empty one), or -1
                // if every slot is used; the new skill goes into slot cnt.
                int cnt = -1;
                for (int i = 0; i < GameManager.gameManager.PlayerDataPool.OwnSkillInfo.Length; i++)
                {
                    // The cnt < 0 test keeps only the first empty slot, so ids [5, -1, -1] give
                    // cnt = 1.
                    if (cnt < 0 && GameManager.gameManager.PlayerDataPool.OwnSkillInfo[i].SkillId < 0)
                        cnt = i;

                    // A slot already holding this skill id gets its level overwritten, fires the
                    // change event, refreshes red points and returns. YinSkillLevel is therefore
                    // updated only on the new-skill path below.
                    if (GameManager.gameManager.PlayerDataPool.OwnSkillInfo[i].SkillId == ret.SkillId)
                    {
                        GameManager.gameManager.PlayerDataPool.OwnSkillInfo[i].SkillLevel = ret.Ret;

                        CEventManager.Instance.FireEvent<int, int>((EEventType)EUIEvent.SkillInfoChange, ret.SkillId, ret.Ret);
                        GameManager.gameManager.UpAndRedPointManager.CheckUpAndRedPointData();
                        return;
                    }
                }

                {
                    OwnSkillData own = new OwnSkillData();
                    own.SkillId = ret.SkillId;
                    own.SkillLevel = ret.Ret;

                    // The new skill goes to the first empty slot; if every slot is used it is
                    // not stored.
                    if (cnt >= 0)
                        GameManager.gameManager.PlayerDataPool.OwnSkillInfo[cnt] = own;

                    CEventManager.Instance.FireEvent<int, int>((EEventType)EUIEvent.SkillInfoChange, ret.SkillId, ret.Ret);
                    GameManager.gameManager.UpAndRedPointManager.CheckUpAndRedPointData();

                    // YinSkillLevel is copied after the event and the red-point check, so
                    // listeners to that event still see the previous value.
                    GameManager.gameManager.PlayerDataPool.StarSkyData.YinSkillLevel = ret.YinSkillLevel;

                }
            }

        }

    }


    /// <summary>
    /// 更换方案回调
    /// </summary>
    public class GC_StarSkyFangAn_Ret_Handle
    {
        public static void Execute(object msg, NetConnection conn)
        {
            var ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_StarSkyFangAn_Ret;
            if (ret == null)
                return;

            CEventManager.Instance.FireEvent(EEventType.ET_SS_FangAn_Ret);

        }

    }
}

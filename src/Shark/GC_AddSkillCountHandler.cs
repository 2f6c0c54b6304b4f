/*
 * Applies a server message that updates one owned skill's count, then fires the star-soul
 * skill-info-change UI event so listeners can refresh.
 */
using UnityEngine;
using Games.LogicObj;
using Games.Events;
using Games.GlobeDefine;
using Games;
using Games.Item;

namespace Shark
{
    /// <summary>
    /// 技能添加
    /// </summary>
    public class GC_AddSkillCountHandler
    {
        public static void Execute(object msg, Lidgren.Network.NetConnection conn)
        {
            var rsp = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_AddSkillCount;
            if (rsp == null)
                return;

            // Scans the owned skill slots for the matching id and stops at the first match; if no
            // slot matches, nothing is stored, but the event below still fires.
            for (int i = 0; i < GameManager.gameManager.PlayerDataPool.OwnSkillInfo.Length; i++)
            {
                if (GameManager.gameManager.PlayerDataPool.OwnSkillInfo[i].SkillId == rsp.SkillId)
                {
                    GameManager.gameManager.PlayerDataPool.OwnSkillInfo[i].SkillCount = rsp.SkillCount;
                    break;
                }
            }

            CEventManager.Instance.FireEvent((EEventType)EUIEvent.StarSoul_SkillInfoChange);
        }
    }
}

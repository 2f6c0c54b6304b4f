/*
 * Shows a triggered passive skill's name over the main player and may play its sound. The skill is
 * looked up in the passive-skill table, and the board type comes from that row. Star-soul boards
 * go to the star-soul object instead of the player.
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
    /// 反正是显示头顶的
    /// </summary>
    public class GC_TriggerPassiveSkillHandler
    {
        public static void Execute(object msg, Lidgren.Network.NetConnection conn)
        {
            var rsp = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_TriggerPassiveSkill;
            if (rsp == null)
                return;

            var player = ObjManager.Instance.MainPlayer;
            if (player == null)
                return;

            var data = DataInstance<Tab_PassiveSkillBase>.Instance.GetDataById(rsp.SkillId);
            if (data == null)
                return;

            GameDefine_Globe.DAMAGEBOARD_TYPE damageType = GameDefine_Globe.DAMAGEBOARD_TYPE.DMG_TRIGGER_ELEME_SKILL;

            // A DamageBoardID of zero or less keeps the default element-skill board type.
            if (data.DamageBoardID > 0)
                damageType = (GameDefine_Globe.DAMAGEBOARD_TYPE)data.DamageBoardID;

            if (damageType == GameDefine_Globe.DAMAGEBOARD_TYPE.DMG_TRIGGER_STARSOUL_SKILL)
            {
                // Without a star-soul object the name is dropped, but the sound below can still
                // play.
                if (player.StarSoulObj != null)
                    player.StarSoulObj.ShowDamageBoard(data.Name);
            }
            else
                player.ShowDamageBoard_SkillName(damageType, data.Name);

            if (data.SoundId > 0)
                GameManager.gameManager.SoundManager.PlaySoundEffect(data.SoundId, 1.0f);

        }
    }
}

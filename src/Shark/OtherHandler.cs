/*
 * Handlers for skill-related server messages: forced skill finish, dash, charge end, progress bar
 * start, finish and stop, skill list refresh, facing direction, temporary and passive skills, and
 * the end of an artifact copy scene. They also include a position sync that moves a marker sphere.
 * Each Execute casts msg with `as` and usually returns quietly when the cast or a lookup fails.
 * Most handlers find the character by id through ObjManager and skip it when it is missing or has
 * no SkillCore. Outside the singletons they write to, the only state kept between calls is
 * GC_SYNC_POS_Handler's static sphere.
 */
using System;
using Lidgren.Network;
using Shark;
using UnityEngine;
using Games.LogicObj;
using Games;
using Games.GlobeDefine;
using Games.Events;
namespace Shark
{
    /// <summary>
    /// GC_Skill_Finish，技能强制结束
    /// </summary>
    public class GC_Skill_FinishHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_Skill_Finish ret = msg as GC_DispatchEventList.GC_Skill_Finish;

            if (null == ret)
                return;

            Obj_Character obj_character = ObjManager.GetInstance().FindObjCharacterInScene(ret.ObjId);
            if (null == obj_character)
                return;

            SkillCore skillcore = obj_character.SkillCore;
            if (null == skillcore)
                return;

            //不是被打断，就是被结束，这个消息就是盖棺定论，有了它，解除一些未知的状态仅仅是我们的自我保护
            if (ret.FininshType == 0)
            {
                // FininshType 0 ends the skill normally.
                skillcore.SkillFinish();
            }
            // FininshType 1 interrupts the current skill. Any other value does nothing.
            if (ret.FininshType == 1)
            {
                skillcore.BreakCurSkill();
            }
        }
    }

    /// <summary>
    /// 冲刺技能
    /// </summary>
    public class GC_Dash_Skill_Handler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_Dash_Skill ret = msg as GC_Dash_Skill;

            if (null == ret)
                return;

            int objid = ret.ObjId;//播动画的物体

            Obj_Character obj_character = ObjManager.GetInstance().FindObjCharacterInScene(objid);
            if (null == obj_character)
                return;

            if (null == obj_character.SkillCore)
                return;

            // DashDuration arrives in milliseconds and the float cast before dividing keeps the
            // fraction, for example 1500 becomes 1.5 seconds.
            obj_character.PlayDashSkill(ret.TargetId, ((float)ret.DashDuration) / 1000, ret.StopRange);
        }
    }
    /// <summary>
    /// 蓄力技能，蓄力结束
    /// </summary>
    public class GC_Charge_Over_Handler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_Charge_Over ret = msg as GC_DispatchEventList.GC_Charge_Over;

            if (null == ret)
                return;

            int objid = ret.ObjId;//播动画的物体
            int animid = ret.AnimId;

            Obj_Character obj_character = ObjManager.GetInstance().FindObjCharacterInScene(objid);
            if (null == obj_character)
                return;

            // A SkillCore is required even though only AnimLogic is used below.
            if (null == obj_character.SkillCore)
                return;

            obj_character.AnimLogic.Play(animid);
        }
    }

    /// <summary>
    /// 技能进度条 GCSkillProgressbarHandler 
    /// </summary>
    public class GCSkillProgressbarHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_Skill_Progress_Bar ret = msg as GC_DispatchEventList.GC_Skill_Progress_Bar;

            if (null == ret)
            {
                return;
            }

            Obj_Character character = ObjManager.GetInstance().FindObjCharacterInScene(ret.ObjId);
            if (!character)
            {
                return;
            }

            // Only the main player gets a progress bar. Messages for any other character are
            // ignored.
            if (character is Obj_MainPlayer)
            {
                Tab_SkillEx data = DataInstance<Tab_SkillEx>.Instance.GetDataById(ret.SkillId);
                if (null == data)
                {
                    return;
                }

                Obj_MainPlayer player = character as Obj_MainPlayer;

                Tab_ProgressBase skillProgressBarText = DataInstance<Tab_ProgressBase>.Instance.GetDataById(ret.ProgressId);
                // Both the skill row and the progress row must exist. IsSkillProgressing is set
                // before the events fire, so listeners already see the flag.
                if (player && null != skillProgressBarText)
                {
                    player.IsSkillProgressing = true;
                    CEventManager.Instance.FireEvent(EEventType.START_SKILL_PROGRESSBAR);
                    // Duration, text and icon from the Tab_ProgressBase row are passed to the UI
                    // in that order.
                    CEventManager.Instance.FireEvent<int, string, string>(EEventType.UI_OPENSKILLBAR, skillProgressBarText.Duration, skillProgressBarText.Text, skillProgressBarText.Icon);
                    // An AnimationID of -1 means the bar plays no animation.
                    if (skillProgressBarText.AnimationID != -1)
                    {
                        player.AnimLogic.Play(skillProgressBarText.AnimationID);//每个条播放特定动画
                    }
                }
            }
        }
    }

    /// <summary>
    /// 技能进度条结束 GCProgressbarFinishHandler 
    /// </summary>
    public class GC_ProgressbarFinishHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_SkillProgressBarFinish ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_SkillProgressBarFinish;

            if (null == ret)
            {
                return;
            }

            // Without a main player the finish event is not fired.
            if (null == ObjManager.Instance.MainPlayer)
                return;

            CEventManager.Instance.FireEvent(EEventType.FINISH_SKILL_PROGRESSBAR);
        }
    }

    public class GC_SYNC_POS_Handler
    {
        /// <summary>
        /// Created on the first message and then reused for every later one. This handler never
        /// destroys it.
        /// </summary>
        private static GameObject s_PosSphere;

        public static void Execute(object msg, NetConnection conn)
        {
            GC_SYNC_POS ret = msg as GC_SYNC_POS;

            if (null == ret)
                return;
            if (null == s_PosSphere)
                s_PosSphere = GameObject.CreatePrimitive(PrimitiveType.Sphere);
            // The height is fixed at 40. Only X and Z come from the message.
            s_PosSphere.transform.position = new Vector3(ret.posX, 40, ret.posZ);
        }
    }

    public class GC_StopProgressSkillHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_StopProgressSkill ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_StopProgressSkill;

            if (null == ret)
            {
                return;
            }

            if (null == ObjManager.Instance.MainPlayer)
                return;
            // Breaks the group points action first. It then fires start followed at once by
            // finish, so the bar is opened and closed straight away.
            GameManager.gameManager.SceneLogic.GroupPointsManager.OnBreak();
            CEventManager.Instance.FireEvent(EEventType.START_SKILL_PROGRESSBAR);
            CEventManager.Instance.FireEvent(EEventType.FINISH_SKILL_PROGRESSBAR); // 技能进度条可以隐藏
        }
    }

    public class GCRefreshSkillListHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_RefreshSkillList ret = msg as GC_DispatchEventList.GC_RefreshSkillList;
            if (null != ret)
            {
                PlayerData data = GameManager.gameManager.PlayerDataPool;
                // Cleared before refilling. Entries are then written by index, so skill i of the
                // message lands in OwnSkillInfo slot i.
                data.CleanUpOwnSkillInfo();
                for (int ii = 0; ii < ret.OwnSkills.Count; ++ii)
                {
                    data.OwnSkillInfo[ii].SkillId = ret.OwnSkills[ii].ExId;
                    data.OwnSkillInfo[ii].SkillLevel = ret.OwnSkills[ii].Level;
                    data.OwnSkillInfo[ii].SkillCount = ret.OwnSkills[ii].Count;
                    // The auto-combat priority defaults to 0 and becomes 1 only when the skill id
                    // appears in MenPaiSkills. The loop stops at the first match.
                    data.OwnSkillInfo[ii].PriorityAutoCombat = 0;
                    for (int jj = 0; jj < GameManager.gameManager.PlayerDataPool.MenPaiSkills.Count; ++jj)
                    {
                        if (GameManager.gameManager.PlayerDataPool.MenPaiSkills[jj] == data.OwnSkillInfo[ii].SkillId)
                        {
                            data.OwnSkillInfo[ii].PriorityAutoCombat = 1;
                            break;
                        }
                    }
                }
            }
        }
    }

    public class GC_Change_FaceDir_Handler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_ChangeFaceDir ret = msg as GC_DispatchEventList.GC_ChangeFaceDir;

            Obj_Character obj_character = ObjManager.GetInstance().FindObjCharacterInScene(ret.ObjId);
            if (null == obj_character)
                return;

            // The server's facing value is turned into a local rotation by DirServerToClient.
            obj_character.ObjTransform.localRotation = ixlavo.hotfix.Utils.DirServerToClient(ret.faceDir);
        }
    }

    /// <summary>
    /// 给玩家添加临时技能
    /// </summary>
    public class GC_AddTmpSkillHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_AddTmpSkill ret = msg as GC_DispatchEventList.GC_AddTmpSkill;

            if (null == ret)
                return;

            Obj_MainPlayer player = ObjManager.Instance.MainPlayer;
            if (null == player)
                return;

            player.AddTmpSkill(ret.SkillExId);

            // The event fires after the skill is added, so listeners see the new list.
            CEventManager.Instance.FireEvent(EEventType.GAINTEMPSKILL);
        }
    }

    /// <summary>
    /// 删除临时技能
    /// </summary>
    public class GC_DeleteTmpSkillHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_DeleteTmpSkill ret = msg as GC_DispatchEventList.GC_DeleteTmpSkill;

            if (null == ret)
                return;

            Obj_MainPlayer player = ObjManager.Instance.MainPlayer;
            if (null == player)
                return;

            player.DeleteTmpSkill(ret.SkillExId);

            // Fires after the removal, so listeners see the updated list.
            CEventManager.Instance.FireEvent(EEventType.LOSTTEMPSKILL);
        }
    }

    /// <summary>
    /// 添加新的被动技能
    /// </summary>
    public class GC_AddNewPassiveSkillHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_AddNewPassiveSkill ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_AddNewPassiveSkill;

            if (null == ret)
            {
                return;
            }

            PlayerData data = GameManager.gameManager.PlayerDataPool;
            // Ids already in the list are skipped, so this handler never adds the same passive
            // skill twice.
            if (!data.PassiveSkillList.Contains(ret.SkillId))
            {
                data.PassiveSkillList.Add(ret.SkillId);
            }
        }
    }

    /// <summary>
    /// 玩家开始宗门神兽副本时会调用此协议
    /// 客户端暂时无需处理
    /// </summary>
    public class GC_StartArtifactCopySceneHandler
    {
        /// <summary>
        /// Empty body: the message is accepted and nothing is done with it.
        /// </summary>
        public static void Execute(object msg, NetConnection conn)
        {
        }
    }

    /// <summary>
    /// 玩家结束宗门神兽副本时会调用此协议
    /// </summary>
    public class GC_ArtifactCopySceneEndHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_ArtifactCopySceneEnd ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_ArtifactCopySceneEnd;

            if (null == ret)
            {
                return;
            }
            // The artifact ids are set only when Win is both sent and true. The end message is
            // queued in every case.
            if (ret.WinSpecified && ret.Win)
            {
                GameManager.gameManager.PlayerDataPool.ArtifactData.GetNewArtifactId = ret.ArtifactId;
                GameManager.gameManager.PlayerDataPool.ArtifactData.ShowArtifactId = ret.ArtifactId;
            }

            GameManager.gameManager.PlayerDataPool.CopySceneEndData.PushCopySceneEndMsg(ret);
        }
    }
}

/*
 * Handles the server's reply to a skill use, both for the main player and for other characters
 * seen in the scene. Failure types 1 to 7 clear the main player's pending skill request, show a
 * tip and stop there. Type 0 from a player sender makes the main player walk toward the target so
 * the skill can be sent again. Every other value plays the skill on the sender's SkillCore and
 * adds extras from the Tab_SkillEx row: a big-skill screen effect, star soul and XingHun attacks,
 * and a skill tip in chat and UI.
 */
using System;
using Lidgren.Network;
using Games.LogicObj;
using Games.GlobeDefine;

namespace Shark
{
    public class GC_RET_USE_SKILLHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_RET_USE_SKILL ret = msg as GC_RET_USE_SKILL;

            if (null == ret)
                return;

            // The main player is required even when another character sent the skill, since the
            // failure branches and type 0 write to it.
            Obj_MainPlayer player = ObjManager.Instance.MainPlayer;
            if (null == player)
                return;

            // Each of types 1 to 7 resets RequestSkill to -1 and shows its own tip id.
            if (ret.skillfailType == 1)
            {
                player.RequestSkill = -1f;
                MessageTipManager.ShowTips(12115);
            }
            else if (ret.skillfailType == 2)
            {
                player.RequestSkill = -1f;
                MessageTipManager.ShowTips(12116);
            }
            else if (ret.skillfailType == 3)
            {
                player.RequestSkill = -1f;
                MessageTipManager.ShowTips(12117);
            }
            else if (ret.skillfailType == 4)
            {
                player.RequestSkill = -1f;
                MessageTipManager.ShowTips(12118);
            }
            else if (ret.skillfailType == 5) //在运功时不能使用技能，除了调息技能
            {
                player.RequestSkill = -1f;
                MessageTipManager.ShowTips(8601);
            }
            else if (ret.skillfailType == 6) //不在雷冥塔队伍中，不能释放技能
            {
                player.RequestSkill = -1f;
                MessageTipManager.ShowTips(12129);
            }
            else if (ret.skillfailType == 7) //仙魂技能用完
            {
                player.RequestSkill = -1f;
                MessageTipManager.ShowTips(12135);
            }

            // Single exit for all handled failures, placed after the chain so the success path
            // below never sees them.
            if (ret.skillfailType >= 1 && ret.skillfailType <= 7)
                return;

            int skillid = ret.skillId;
            int sender = ret.senderId;
            int target = ret.TargetId;

            // The sender is looked up in the scene. A missing sender, a missing SkillCore or a
            // missing table row drops the message quietly.
            Obj_Character obj_character = ObjManager.GetInstance().FindObjCharacterInScene(sender);

            if (null == obj_character)
                return;

            if (null == obj_character.SkillCore)
                return;

            Tab_SkillEx tableData = DataInstance<Tab_SkillEx>.Instance.GetDataById(skillid);
            if (null == tableData)
                return;

            // Type 0 takes effect only when the sender is a player. For other senders the message
            // does nothing further.
            if (ret.skillfailType == 0)
            {
                if (obj_character.ObjType == Games.GlobeDefine.GameDefine_Globe.OBJ_TYPE.OBJ_TYPE_PLAYER)
                {
                    Obj_Character targetobj = ObjManager.GetInstance().FindObjCharacterInScene(target);

                    // Moves only when the target is still in the scene and the main player is
                    // allowed to move.
                    if (targetobj && player.IsCanOperate_Move())
                    {
                        player.RequestSkill = -1f;
                        //赋值当前技能ID，B线程当按下技能时，会循环调用RequestMoveTo进行朝向目标对象的移动，
                        //有时会RequestStopMove,此时如果玩家再按下技能楼，会重置此时的RequestSkill状态
                        //移动到攻击点发送技能时，如果当前状态不是RequestSkill，则不会发送
                        //因此在这个地方赋值当前技能ID进入B线程移动消息发送流程
                        player.CurUseSkillId = skillid;
                        // The stop distance is Radius minus 0.5 and never below 1.0: a radius of 3
                        // gives 2.5, and 1.2 gives 1.0.
                        player.RequestMoveTo(targetobj.Position, Math.Max(tableData.Radius - 0.5f,1.0f), true, false, targetobj.rootObj);
                    }
                }
            }
            else
            {
                // Any nonzero fail type other than 1 to 7 reaches this branch and
                // plays the skill.
                if (obj_character.ObjType == Games.GlobeDefine.GameDefine_Globe.OBJ_TYPE.OBJ_TYPE_PLAYER)
                {
                    // For player senders, auto combat is told which skill was used before the
                    // skill itself plays.
                    player.OnAutoCombatUseSkill(skillid);
                }

                // UseSkill runs for every kind of sender. Only the extras around it depend on the
                // player type.
                obj_character.SkillCore.UseSkill(skillid, sender, target, ret.skillname);

                //使用大招，屏幕上显示大招
                if (obj_character.ObjType == Games.GlobeDefine.GameDefine_Globe.OBJ_TYPE.OBJ_TYPE_PLAYER)
                {
                    // Skips the screen effect when the texture name is empty or contains "Nil" or
                    // "nil".
                    if (tableData != null && !String.IsNullOrEmpty(tableData.BigSkillTex) && !tableData.BigSkillTex.Contains("Nil") && !tableData.BigSkillTex.Contains("nil"))
                    {
                        if (BigSkillEffectLogic.Instance != null)
                        {
                            BigSkillEffectLogic.Instance.ActiceEffect(tableData);
                        }
                    }
                }

                ////////////////////星魂动作////////////////////////
                if (!(skillid >= 300100 && skillid < 300110))
                {
                    // Skill ids 300100 through 300109 skip the star soul attack. Every other skill
                    // plays it at the target when the sender has a StarSoulObj.
                    if (obj_character.StarSoulObj != null)
                    {
                        obj_character.StarSoulObj.PlayAttack(ret.TargetId);
                    }

                }
                if (tableData.IsXingHunSkill) //仙魂动作
                {
                    // The XingHun attack needs an Obj_OtherPlayer sender. Any other character type
                    // skips it even when the skill is flagged.
                    Obj_OtherPlayer otherPlayer = obj_character as Obj_OtherPlayer;
                    if (otherPlayer != null)
                    {
                        if (otherPlayer.XingHunObj != null)
                        {
                            otherPlayer.XingHunObj.PlayAttack(2);
                        }
                    }
                }

                if (tableData.SkillTipId > 0)
                {
                    // Builds the dictionary key "#{id}" from SkillTipId and posts the text to
                    // public chat, labelled with the string from key 1672014.
                    string skillTipText = StrDictionary.GetClientDictionaryString("#{" + tableData.SkillTipId + "}");
                    GameManager.gameManager.ChatManager.AddLocalChat(EChannalType.ECT_Public, skillTipText, StrDictionary.GetClientDictionaryString("#{1672014}"), null);
                    // The lambda captures skillTipText. The middle message event fires only from
                    // UI 175's load callback, whatever bSync holds.
                    UIManager.ShowUI(175, (bool bSync, object[] vParams) =>
                    {
                        CEventManager.Instance.FireEvent<int, string>(EEventType.UI_UPDATE_MIDDLEMSG_TEXT, 1, skillTipText);
                    });
                }
            }
        }
    }
}

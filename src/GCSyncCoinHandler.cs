/*
 * Applies a server sync message for the player's currencies and point balances to the client's
 * money store and related data, then notifies the rest of the client. Each balance in the message
 * has its own Specified flag. Only flagged balances are touched, in a fixed order, so one message
 * can update any subset of them. For each one, the old value is saved, the new value stored, that
 * balance's events fired, and a gain tip and chat line shown when the balance rose. A final
 * up-and-red-point check runs for every accepted message.
 */
using Shark;
using static PlayerData;
using ProtoBuf;
using Games.GlobeDefine;
using Games.LogicObj;
using UnityEngine;
using Games.Item;
using Utils = ixlavo.hotfix.Utils;


public class GCSyncCoinHandler
{
    /// <summary>
    /// Each balance block below takes the same steps: save the old value in money_Old, store the
    /// message value, fire that balance's events, then compute the gain as the value read back
    /// minus money_Old. For example, old 100 and new 150 give a gain of 50 and a tip. New 80 gives
    /// -20 and no tip, and a repeated 100 gives 0 and no tip.
    /// </summary>
    public static void Execute(object msg, Lidgren.Network.NetConnection conn)
    {
        GC_DispatchEventList.GC_Sync_Coin gC_Sync_Coin = msg as GC_DispatchEventList.GC_Sync_Coin;
        // A null message, or one of another type, returns before any state changes, so the final
        // red-point check does not run either.
        if (gC_Sync_Coin == null)
        {
            return;
        }

        // Fetched once before all blocks. When it is null, gain tips still appear, but the
        // matching chat lines are skipped and the bind money block does not call OnSkillChange.
        Obj_MainPlayer mainPlayer = ObjManager.Instance.MainPlayer;
        // Shared money store written by the SetMoney calls below. Each block fires its events
        // after SetMoney, so a listener that reads this store sees the new balance.
        PlayerData.MONEY money = GameManager.gameManager.PlayerDataPool.Money;
        // Reused by the balance blocks and overwritten at the top of each, so no block compares
        // against another block's old value. The card score and PK value blocks leave it as it
        // was.
        long money_Old = 0;
        //BindYuanBao
        if (gC_Sync_Coin.m_BindYuanBaoSpecified)
        {
            money_Old = money.GetMoney_BindYuanBao();
            money.SetMoney(MONEYTYPE.MONEY_BIND_YUANBAO, gC_Sync_Coin.m_BindYuanBao);
            CEventManager.Instance.FireEvent(EEventType.ON_SYNC_BIND_YUAN_BAO);
            CEventManager.Instance.FireEvent<int>(EEventType.MONEY_UPDATE, 21);
            // The gain comes from the value read back after SetMoney, not from the message field,
            // so the tip reflects what the store now holds. m_IsNoTip suppresses both the tip and
            // the chat line, but never the store update or the events.
            if (money.GetMoney_BindYuanBao() - money_Old > 0 && !gC_Sync_Coin.m_IsNoTip)
            {
                MessageTipManager.ShowMoneyTips(Utils.GetMoneyName(MONEYTYPE.MONEY_BIND_YUANBAO), Utils.GetMoneyIcon(MONEYTYPE.MONEY_BIND_YUANBAO), 7, money.GetMoney_BindYuanBao() - money_Old);
                // The chat entry carries the same gain as the tip and is added only when a main
                // player exists.
                if (mainPlayer != null)
                {
                    GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.MONEY, MONEYTYPE.MONEY_BIND_YUANBAO, money.GetMoney_BindYuanBao() - money_Old, null);
                }
            }
        }
        //YuanBao
        if (gC_Sync_Coin.m_YuanBaoSpecified)
        {
            // Same steps as bind yuanbao; only the events fired differ.
            money_Old = money.GetMoney_YuanBao();
            money.SetMoney(MONEYTYPE.MONEY_YUANBAO, gC_Sync_Coin.m_YuanBao);
            CEventManager.Instance.FireEvent(EEventType.ON_SYNC_YUAN_BAO);
            CEventManager.Instance.FireEvent<int>(EEventType.MONEY_UPDATE, 1);
            // Yuanbao, money and bind money also fire CHECK_UPANDRED_NEW, in addition to their own
            // sync events.
            CEventManager.Instance.FireEvent(EEventType.CHECK_UPANDRED_NEW);
            if (money.GetMoney_YuanBao() - money_Old > 0 && !gC_Sync_Coin.m_IsNoTip)
            {
                MessageTipManager.ShowMoneyTips(Utils.GetMoneyName(MONEYTYPE.MONEY_YUANBAO), Utils.GetMoneyIcon(MONEYTYPE.MONEY_YUANBAO), 7, money.GetMoney_YuanBao() - money_Old);
                if (mainPlayer != null)
                {
                    GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.MONEY, MONEYTYPE.MONEY_YUANBAO, money.GetMoney_YuanBao() - money_Old, null);
                }
            }
        }
        //Money
        if (gC_Sync_Coin.m_MoneySpecified)
        {
            money_Old = money.GetMoney_Money();
            money.SetMoney(MONEYTYPE.MONEY_MONEY, gC_Sync_Coin.m_Money);
            CEventManager.Instance.FireEvent(EEventType.ON_SYNC_MONEY);
            // INGOT_UPDATE gets the raw message value, while ON_MONEY_ADD below gets the value
            // read back from the store. Both carry the new balance, not the gain.
            CEventManager.Instance.FireEvent<long>(EEventType.INGOT_UPDATE, gC_Sync_Coin.m_Money);
            CEventManager.Instance.FireEvent<int>(EEventType.MONEY_UPDATE, 0);
            CEventManager.Instance.FireEvent<long>(EEventType.ON_MONEY_ADD, money.GetMoney_Money());
            CEventManager.Instance.FireEvent<int>(EEventType.UP_GUIDE, 2);
            CEventManager.Instance.FireEvent(EEventType.CHECK_UPANDRED_NEW);
            if (money.GetMoney_Money() - money_Old > 0 && !gC_Sync_Coin.m_IsNoTip)
            {
                MessageTipManager.ShowMoneyTips(Utils.GetMoneyName(MONEYTYPE.MONEY_MONEY), Utils.GetMoneyIcon(MONEYTYPE.MONEY_MONEY), 7, money.GetMoney_Money() - money_Old);
                if (mainPlayer != null)
                {
                    GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.MONEY, MONEYTYPE.MONEY_MONEY, money.GetMoney_Money() - money_Old, null);
                }
            }
        }
        //BindMoney
        if (gC_Sync_Coin.m_BindMoneySpecified)
        {
            // Bind money fires more events than any other block, all after SetMoney, and then
            // calls OnSkillChange before the gain check.
            money_Old = money.GetMoney_BindMoney();
            money.SetMoney(MONEYTYPE.MONEY_BIND_MONEY, gC_Sync_Coin.m_BindMoney);
            CEventManager.Instance.FireEvent(EEventType.ON_SYNC_BIND_MONEY);
            // The three int events below each carry the new bind money total, not the change, so
            // their listeners receive the balance itself.
            CEventManager.Instance.FireEvent<int>(EEventType.ON_BIND_MONEY_UPDATE, money.GetMoney_BindMoney());
            CEventManager.Instance.FireEvent<int>(EEventType.OPEN_SALE_RESULT_DIALOG, money.GetMoney_BindMoney());
            CEventManager.Instance.FireEvent<int>(EEventType.ON_SYNC_BIND_MONEY_NOFITY, money.GetMoney_BindMoney());
            CEventManager.Instance.FireEvent(EEventType.ON_UPDATE_NEW_MAIL);
            CEventManager.Instance.FireEvent<int>(EEventType.MONEY_UPDATE, 2);
            CEventManager.Instance.FireEvent(EEventType.H5Married_RunNativeFunction);

            CEventManager.Instance.FireEvent(EEventType.CHECK_UPANDRED_NEW);
            if (mainPlayer != null)
            {
                // Runs on every bind money sync, even when the balance fell or stayed the same,
                // and before the tip check.
                mainPlayer.OnSkillChange();
            }
            if (money.GetMoney_BindMoney() - money_Old > 0 && !gC_Sync_Coin.m_IsNoTip)
            {
                MessageTipManager.ShowMoneyTips(Utils.GetMoneyName(MONEYTYPE.MONEY_BIND_MONEY), Utils.GetMoneyIcon(MONEYTYPE.MONEY_BIND_MONEY), 7, money.GetMoney_BindMoney() - money_Old);
                if (mainPlayer != null)
                {
                    GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.MONEY, MONEYTYPE.MONEY_BIND_MONEY, money.GetMoney_BindMoney() - money_Old, null);
                }
            }
        }
        //Sense
        if (gC_Sync_Coin.m_SenseSpecified)
        {
            // ON_SYNC_SENSE fires before the gain check, and ON_SENSE_UPDATE fires after the tip
            // step, so the two events reach their listeners at different points in the block.
            money_Old = money.GetMoney_Sense();
            money.SetMoney(MONEYTYPE.MONEY_SENSE, gC_Sync_Coin.m_Sense);
            CEventManager.Instance.FireEvent(EEventType.ON_SYNC_SENSE);
            if (money.GetMoney_Sense() - money_Old > 0 && !gC_Sync_Coin.m_IsNoTip)
            {
                MessageTipManager.ShowMoneyTips(Utils.GetMoneyName(MONEYTYPE.MONEY_SENSE), Utils.GetMoneyIcon(MONEYTYPE.MONEY_SENSE), 7, money.GetMoney_Sense() - money_Old);
                if (mainPlayer != null)
                {
                    GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.MONEY, MONEYTYPE.MONEY_SENSE, money.GetMoney_Sense() - money_Old, null);
                }
            }
            CEventManager.Instance.FireEvent(EEventType.ON_SENSE_UPDATE);
        }
        //Vitality
        if (gC_Sync_Coin.m_VitalitySpecified)
        {
            // No event fires before the tip here. ON_VITALITY_CHANGE and ON_VITALITY_MASK both
            // come after the tip step.
            money_Old = money.GetMoney_Vitality();
            money.SetMoney(MONEYTYPE.MONEY_VITALITY, gC_Sync_Coin.m_Vitality);
            if (money.GetMoney_Vitality() - money_Old > 0 && !gC_Sync_Coin.m_IsNoTip)
            {
                MessageTipManager.ShowMoneyTips(Utils.GetMoneyName(MONEYTYPE.MONEY_VITALITY), Utils.GetMoneyIcon(MONEYTYPE.MONEY_VITALITY), 7, money.GetMoney_Vitality() - money_Old);
                if (mainPlayer != null)
                {
                    GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.MONEY, MONEYTYPE.MONEY_VITALITY, money.GetMoney_Vitality() - money_Old, null);
                }
            }
            CEventManager.Instance.FireEvent(EEventType.ON_VITALITY_CHANGE);
            CEventManager.Instance.FireEvent(EEventType.ON_VITALITY_MASK);
        }

        //CardScore
        if (gC_Sync_Coin.m_CardScoreSpecified)
        {
            // Card score does not go through the money store. The new score and the no-tip flag
            // are passed to CardGameData, no tip or chat line is shown here for it, and money_Old
            // keeps whatever value the previous block left.
            GameManager.gameManager.PlayerDataPool.CardGameData.UpdateCardScore(gC_Sync_Coin.m_CardScore, gC_Sync_Coin.m_IsNoTip);
        }

        //Arena
        if (gC_Sync_Coin.m_ArenaSpecified)
        {
            money_Old = money.GetMoney_Arena();
            // Arena fires no event of its own. Only the store, the tip and the chat line change,
            // plus the final red-point check.
            money.SetMoney(MONEYTYPE.MONEY_ARENA, gC_Sync_Coin.m_Arena);

            if (money.GetMoney_Arena() - money_Old > 0 && !gC_Sync_Coin.m_IsNoTip)
            {
                MessageTipManager.ShowMoneyTips(Utils.GetMoneyName(MONEYTYPE.MONEY_ARENA), Utils.GetMoneyIcon(MONEYTYPE.MONEY_ARENA), 7, money.GetMoney_Arena() - money_Old);
                if (mainPlayer != null)
                {
                    GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.MONEY, MONEYTYPE.MONEY_ARENA, money.GetMoney_Arena() - money_Old, null);
                }
            }
        }
        //PvpMoney
        if (gC_Sync_Coin.m_PvpMoneySpecified)
        {
            // The old value is read through GetMoney_Pvp, while the store is written under
            // MONEY_JING_JI_CHANG, and the gain compares those two reads.
            money_Old = money.GetMoney_Pvp();
            // BattleScore is set from the message before the store, so PvP contest data and the
            // store both receive m_PvpMoney. ON_PVP_UPDATE also carries the message value.
            GameManager.gameManager.PlayerDataPool.PvPContestData.BattleScore = gC_Sync_Coin.m_PvpMoney;
            money.SetMoney(MONEYTYPE.MONEY_JING_JI_CHANG, gC_Sync_Coin.m_PvpMoney);

            CEventManager.Instance.FireEvent<int>(EEventType.ON_PVP_UPDATE, gC_Sync_Coin.m_PvpMoney);

            // The gain is computed once, so the tip and the chat line use the same number without
            // reading the store again.
            long tempMony = money.GetMoney_Pvp() - money_Old;
            if (tempMony > 0 && !gC_Sync_Coin.m_IsNoTip)
            {
                MessageTipManager.ShowMoneyTips(Utils.GetMoneyName(MONEYTYPE.MONEY_JING_JI_CHANG), Utils.GetMoneyIcon(MONEYTYPE.MONEY_JING_JI_CHANG), 7, tempMony);
                if (mainPlayer != null)
                {
                    GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.MONEY, MONEYTYPE.MONEY_JING_JI_CHANG, tempMony, null);
                }
            }
        }
        //Chivalrous
        if (gC_Sync_Coin.m_ChivalrousSpecified)
        {
            money_Old = money.GetMoney_Chivalrous();
            money.SetMoney(MONEYTYPE.MONEY_CHIVALROUS, gC_Sync_Coin.m_Chivalrous);
            // This block fires ON_ARENA_UPDATE; the Arena block above fires no event.
            CEventManager.Instance.FireEvent(EEventType.ON_ARENA_UPDATE);
            CEventManager.Instance.FireEvent<int>(EEventType.MONEY_UPDATE, 20);
            if (money.GetMoney_Chivalrous() - money_Old > 0 && !gC_Sync_Coin.m_IsNoTip)
            {
                MessageTipManager.ShowMoneyTips(Utils.GetMoneyName(MONEYTYPE.MONEY_CHIVALROUS), Utils.GetMoneyIcon(MONEYTYPE.MONEY_CHIVALROUS), 7, money.GetMoney_Chivalrous() - money_Old);
                if (mainPlayer != null)
                {
                    GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.MONEY, MONEYTYPE.MONEY_CHIVALROUS, money.GetMoney_Chivalrous() - money_Old, null);
                }
            }
        }
        //TeamMoney
        if (gC_Sync_Coin.m_TeamMoneySpecified)
        {
            money_Old = money.GetMoney_TeamMoney();
            money.SetMoney(MONEYTYPE.MONEY_TEAM_MONEY, gC_Sync_Coin.m_TeamMoney);
            CEventManager.Instance.FireEvent(EEventType.ON_TEAM_MONEY_UPDATE);
            if (money.GetMoney_TeamMoney() - money_Old > 0 && !gC_Sync_Coin.m_IsNoTip)
            {
                MessageTipManager.ShowMoneyTips(Utils.GetMoneyName(MONEYTYPE.MONEY_TEAM_MONEY), Utils.GetMoneyIcon(MONEYTYPE.MONEY_TEAM_MONEY), 7, money.GetMoney_TeamMoney() - money_Old);
                if (mainPlayer != null)
                {
                    GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.MONEY, MONEYTYPE.MONEY_TEAM_MONEY, money.GetMoney_TeamMoney() - money_Old, null);
                }
            }
        }
        // The PK value is kept in the player data pool, outside the money store, and never
        // produces a tip, even when it rises.
        if (gC_Sync_Coin.m_PkValueSpecified)
        {
            GameManager.gameManager.PlayerDataPool.PkValue = gC_Sync_Coin.m_PkValue;
            // A positive value queues the PKState function event, but the add is skipped only when
            // PKState is already in the manager's current list. A value of zero or below fires
            // ON_RED_NAME_REMOVE instead.
            if (GameManager.gameManager.PlayerDataPool.PkValue > 0)
            {
                if (!GameManager.gameManager.FuncEventManager.IsContainsCurList((int)FuncEventType.PKState))
                {
                    GameManager.gameManager.FuncEventManager.AddCacheEventQueue((int)FuncEventType.PKState, null);
                }
            }
            else
            {
                //移除pk状态
                CEventManager.Instance.FireEvent(EEventType.ON_RED_NAME_REMOVE);
            }
            // Fired for every PK sync, positive or not, after the add or remove step.
            CEventManager.Instance.FireEvent(EEventType.ON_RED_NAME_UPDATE);
        }
        //PetPoint
        if (gC_Sync_Coin.m_PetPointSpecified)
        {
            // Pet point takes the common steps; its sync event fires before the gain check.
            money_Old = money.GetMoney_PetPoint();
            money.SetMoney(MONEYTYPE.MONEY_PET_POINT, gC_Sync_Coin.m_PetPoint);
            //添加event，更新UI信息
            CEventManager.Instance.FireEvent(EEventType.ON_SYNC_PET_POINT);
            if (money.GetMoney_PetPoint() - money_Old > 0 && !gC_Sync_Coin.m_IsNoTip)
            {
                MessageTipManager.ShowMoneyTips(Utils.GetMoneyName(MONEYTYPE.MONEY_PET_POINT), Utils.GetMoneyIcon(MONEYTYPE.MONEY_PET_POINT), 7, money.GetMoney_PetPoint() - money_Old);
                if (mainPlayer != null)
                {
                    GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.MONEY, MONEYTYPE.MONEY_PET_POINT, money.GetMoney_PetPoint() - money_Old, null);
                }
            }
        }
        //GuildMoney
        if (gC_Sync_Coin.m_GuildMoneySpecified)
        {
            money_Old = money.GetMoney_GuildContribution();
            // The message field is m_GuildMoney, but it is stored and read under the guild
            // contribution type, and the tip uses that type's name and icon.
            money.SetMoney(MONEYTYPE.MONEY_GUILD_CONTRIBUT, gC_Sync_Coin.m_GuildMoney);
            CEventManager.Instance.FireEvent(EEventType.ON_GUILD_MONEY_UPDATE);
            if (money.GetMoney_GuildContribution() - money_Old > 0 && !gC_Sync_Coin.m_IsNoTip)
            {
                MessageTipManager.ShowMoneyTips(Utils.GetMoneyName(MONEYTYPE.MONEY_GUILD_CONTRIBUT), Utils.GetMoneyIcon(MONEYTYPE.MONEY_GUILD_CONTRIBUT), 7, money.GetMoney_GuildContribution() - money_Old);
                if (mainPlayer != null)
                {
                    GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.MONEY, MONEYTYPE.MONEY_GUILD_CONTRIBUT, money.GetMoney_GuildContribution() - money_Old, null);
                }
            }
        }
        //RuneSpar
        if (gC_Sync_Coin.m_RuneSparSpecified)
        {
            // Rune spar and rune exp each fire one update event before the gain check and
            // otherwise take the common steps.
            money_Old = money.GetMoney_RuneSpar();
            money.SetMoney(MONEYTYPE.MONEY_RUNE_SPAR, gC_Sync_Coin.m_RuneSpar);
            CEventManager.Instance.FireEvent(EEventType.ON_RUNE_SPAR_UPDATE);
            if (money.GetMoney_RuneSpar() - money_Old > 0 && !gC_Sync_Coin.m_IsNoTip)
            {
                MessageTipManager.ShowMoneyTips(Utils.GetMoneyName(MONEYTYPE.MONEY_RUNE_SPAR), Utils.GetMoneyIcon(MONEYTYPE.MONEY_RUNE_SPAR), 7, money.GetMoney_RuneSpar() - money_Old);
                if (mainPlayer != null)
                {
                    GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.MONEY, MONEYTYPE.MONEY_RUNE_SPAR, money.GetMoney_RuneSpar() - money_Old, null);
                }
            }
        }
        //RuneExp
        if (gC_Sync_Coin.m_RuneExpSpecified)
        {
            money_Old = money.GetMoney_RuneExp();
            money.SetMoney(MONEYTYPE.MONEY_RUNE_EXP, gC_Sync_Coin.m_RuneExp);
            CEventManager.Instance.FireEvent(EEventType.ON_RUNE_EXP_UPDATE);
            if (money.GetMoney_RuneExp() - money_Old > 0 && !gC_Sync_Coin.m_IsNoTip)
            {
                MessageTipManager.ShowMoneyTips(Utils.GetMoneyName(MONEYTYPE.MONEY_RUNE_EXP), Utils.GetMoneyIcon(MONEYTYPE.MONEY_RUNE_EXP), 7, money.GetMoney_RuneExp() - money_Old);
                if (mainPlayer != null)
                {
                    GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.MONEY, MONEYTYPE.MONEY_RUNE_EXP, money.GetMoney_RuneExp() - money_Old, null);
                }
            }
        }
        //JuHunExp
        if (gC_Sync_Coin.m_JuHunExpSpecified)
        {
            money_Old = money.GetMoney_JuHunExp();
            money.SetMoney(MONEYTYPE.MONEY_JUHUN_EXP, gC_Sync_Coin.m_JuHunExp);
            // Fired before the gain check. This block does more work after the tip than the other
            // point blocks.
            CEventManager.Instance.FireEvent(EEventType.ON_Sync_Point);
            if (money.GetMoney_JuHunExp() - money_Old > 0 && !gC_Sync_Coin.m_IsNoTip)
            {
                MessageTipManager.ShowMoneyTips(Utils.GetMoneyName(MONEYTYPE.MONEY_JUHUN_EXP), Utils.GetMoneyIcon(MONEYTYPE.MONEY_JUHUN_EXP), 7, money.GetMoney_JuHunExp() - money_Old);
                if (mainPlayer != null)
                {
                    GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.MONEY, MONEYTYPE.MONEY_JUHUN_EXP, money.GetMoney_JuHunExp() - money_Old, null);
                }
            }

            // After the tip this block fires GJTalentTreeSyncQuality and runs the red-point check
            // itself. A message carrying this balance therefore runs the check twice: here and
            // again at the end.
            CEventManager.Instance.FireEvent(EEventType.GJTalentTreeSyncQuality);
            GameManager.gameManager.UpAndRedPointManager.CheckUpAndRedPointData();
        }
        //CopySceneScore
        if (gC_Sync_Coin.m_CopySceneScoreSpecified)
        {
            // Stored under COPY_SCENE_SCORE, which has no MONEY_ prefix, using the usual steps.
            money_Old = money.GetMoney_CopySceneScore();
            money.SetMoney(MONEYTYPE.COPY_SCENE_SCORE, gC_Sync_Coin.m_CopySceneScore);
            CEventManager.Instance.FireEvent(EEventType.COPY_SCENE_SCORE_UPDATE);
            if (money.GetMoney_CopySceneScore() - money_Old > 0 && !gC_Sync_Coin.m_IsNoTip)
            {
                MessageTipManager.ShowMoneyTips(Utils.GetMoneyName(MONEYTYPE.COPY_SCENE_SCORE), Utils.GetMoneyIcon(MONEYTYPE.COPY_SCENE_SCORE), 7, money.GetMoney_CopySceneScore() - money_Old);
                if (mainPlayer != null)
                {
                    GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.MONEY, MONEYTYPE.COPY_SCENE_SCORE, money.GetMoney_CopySceneScore() - money_Old, null);
                }
            }
        }
        //JuHunStone
        if (gC_Sync_Coin.m_JuHunStoneSpecified)
        {
            // Stone and spar each fire their own sync event before the gain check and otherwise
            // take the common steps.
            money_Old = money.GetMoney_JuHunStone();
            money.SetMoney(MONEYTYPE.MONEY_JUHUN_STONE, gC_Sync_Coin.m_JuHunStone);
            CEventManager.Instance.FireEvent(EEventType.ON_Sync_YouHun);
            if (money.GetMoney_JuHunStone() - money_Old > 0 && !gC_Sync_Coin.m_IsNoTip)
            {
                MessageTipManager.ShowMoneyTips(Utils.GetMoneyName(MONEYTYPE.MONEY_JUHUN_STONE), Utils.GetMoneyIcon(MONEYTYPE.MONEY_JUHUN_STONE), 7, money.GetMoney_JuHunStone() - money_Old);
                if (mainPlayer != null)
                {
                    GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.MONEY, MONEYTYPE.MONEY_JUHUN_STONE, money.GetMoney_JuHunStone() - money_Old, null);
                }
            }
        }
        //JuHunSpar
        if (gC_Sync_Coin.m_JuHunSparSpecified)
        {
            money_Old = money.GetMoney_JuHunSpar();
            money.SetMoney(MONEYTYPE.MONEY_JUHUN_SPAR, gC_Sync_Coin.m_JuHunSpar);
            CEventManager.Instance.FireEvent(EEventType.ON_Sync_HunXue);
            if (money.GetMoney_JuHunSpar() - money_Old > 0 && !gC_Sync_Coin.m_IsNoTip)
            {
                MessageTipManager.ShowMoneyTips(Utils.GetMoneyName(MONEYTYPE.MONEY_JUHUN_SPAR), Utils.GetMoneyIcon(MONEYTYPE.MONEY_JUHUN_SPAR), 7, money.GetMoney_JuHunSpar() - money_Old);
                if (mainPlayer != null)
                {
                    GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.MONEY, MONEYTYPE.MONEY_JUHUN_SPAR, money.GetMoney_JuHunSpar() - money_Old, null);
                }
            }
        }

        //世界杯积分
        if (gC_Sync_Coin.m_WorldCupPointSpecified)
        {
            // No event fires for this balance; only the store, the tip and the chat line change.
            money_Old = money.GetMoney_WorldCupPoint();
            money.SetMoney(MONEYTYPE.MONEY_WORLD_CUP_POINT, gC_Sync_Coin.m_WorldCupPoint);
            // temp_growPoint is declared in each later block's own scope, so the same name holds a
            // different balance's gain in each block.
            long temp_growPoint = money.GetMoney_WorldCupPoint() - money_Old;
            if (temp_growPoint > 0 && !gC_Sync_Coin.m_IsNoTip)
            {
                MessageTipManager.ShowMoneyTips(Utils.GetMoneyName(MONEYTYPE.MONEY_WORLD_CUP_POINT), Utils.GetMoneyIcon(MONEYTYPE.MONEY_WORLD_CUP_POINT), 7, temp_growPoint);
                if (mainPlayer != null)
                {
                    GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.MONEY, MONEYTYPE.MONEY_WORLD_CUP_POINT, temp_growPoint, null);
                }
            }
        }

        //灵工点
        if (gC_Sync_Coin.m_LingGongPointSpecified)
        {
            money_Old = money.GetMoney_LingGong();
            money.SetMoney(MONEYTYPE.MONEY_LINGGONG, gC_Sync_Coin.m_LingGongPoint);
            // REFRESH_MONEY_PANEL names the changed type, so its listener can tell which balance
            // moved. The LingYu block below sends the same event with its own type, and also fires
            // ON_SYNC_LING_GONG_POINT.
            CEventManager.Instance.FireEvent<MONEYTYPE>(EEventType.REFRESH_MONEY_PANEL, MONEYTYPE.MONEY_LINGGONG);
            CEventManager.Instance.FireEvent(EEventType.ON_SYNC_LING_GONG_POINT);
            long temp_growPoint = money.GetMoney_LingGong() - money_Old;
            if (temp_growPoint > 0 && !gC_Sync_Coin.m_IsNoTip)
            {
                MessageTipManager.ShowMoneyTips(Utils.GetMoneyName(MONEYTYPE.MONEY_LINGGONG), Utils.GetMoneyIcon(MONEYTYPE.MONEY_LINGGONG), 7, temp_growPoint);
                if (mainPlayer != null)
                {
                    GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.MONEY, MONEYTYPE.MONEY_LINGGONG, temp_growPoint, null);
                }
            }
        }

        //灵羽点
        if (gC_Sync_Coin.m_LingYuPointSpecified)
        {
            money_Old = money.GetMoney_LingYu();
            money.SetMoney(MONEYTYPE.MONEY_LINGYU, gC_Sync_Coin.m_LingYuPoint);
            CEventManager.Instance.FireEvent<MONEYTYPE>(EEventType.REFRESH_MONEY_PANEL, MONEYTYPE.MONEY_LINGYU);
            CEventManager.Instance.FireEvent(EEventType.ON_SYNC_LING_GONG_POINT);
            long temp_growPoint = money.GetMoney_LingYu() - money_Old;
            if (temp_growPoint > 0 && !gC_Sync_Coin.m_IsNoTip)
            {
                MessageTipManager.ShowMoneyTips(Utils.GetMoneyName(MONEYTYPE.MONEY_LINGYU), Utils.GetMoneyIcon(MONEYTYPE.MONEY_LINGYU), 7, temp_growPoint);
                if (mainPlayer != null)
                {
                    GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.MONEY, MONEYTYPE.MONEY_LINGYU, temp_growPoint, null);
                }
            }
        }

        //灵宝点-紫
        if (gC_Sync_Coin.m_LingBaoPointPurpleSpecified)
        {
            // The four ling bao colour blocks fire the same two events. A message carrying several
            // colours fires that pair once per colour, up to four times in one call.
            money_Old = money.GetMoney_LingBaoPointPurple();
            money.SetMoney(MONEYTYPE.MONEY_LINGBAO_PURPLE, gC_Sync_Coin.m_LingBaoPointPurple);
            CEventManager.Instance.FireEvent(EEventType.ON_LING_BAO_EXTRACT_REFRESH_MONEY);
            CEventManager.Instance.FireEvent(EEventType.ON_SYNC_LING_GONG_POINT_TO_LING_BAO);
            long temp_growPoint = money.GetMoney_LingBaoPointPurple() - money_Old;
            if (temp_growPoint > 0 && !gC_Sync_Coin.m_IsNoTip)
            {
                MessageTipManager.ShowMoneyTips(Utils.GetMoneyName(MONEYTYPE.MONEY_LINGBAO_PURPLE), Utils.GetMoneyIcon(MONEYTYPE.MONEY_LINGBAO_PURPLE), 7, temp_growPoint);
                if (mainPlayer != null)
                {
                    GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.MONEY, MONEYTYPE.MONEY_LINGBAO_PURPLE, temp_growPoint, null);
                }
            }
        }

        //灵宝点-橙
        if (gC_Sync_Coin.m_LingBaoPointOrangeSpecified)
        {
            money_Old = money.GetMoney_LingBaoPointOrange();
            money.SetMoney(MONEYTYPE.MONEY_LINGBAO_ORANGE, gC_Sync_Coin.m_LingBaoPointOrange);
            CEventManager.Instance.FireEvent(EEventType.ON_LING_BAO_EXTRACT_REFRESH_MONEY);
            CEventManager.Instance.FireEvent(EEventType.ON_SYNC_LING_GONG_POINT_TO_LING_BAO);
            long temp_growPoint = money.GetMoney_LingBaoPointOrange() - money_Old;
            if (temp_growPoint > 0 && !gC_Sync_Coin.m_IsNoTip)
            {
                MessageTipManager.ShowMoneyTips(Utils.GetMoneyName(MONEYTYPE.MONEY_LINGBAO_ORANGE), Utils.GetMoneyIcon(MONEYTYPE.MONEY_LINGBAO_ORANGE), 7, temp_growPoint);
                if (mainPlayer != null)
                {
                    GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.MONEY, MONEYTYPE.MONEY_LINGBAO_ORANGE, temp_growPoint, null);
                }
            }
        }

        //灵宝点-红
        if (gC_Sync_Coin.m_LingBaoPointRedSpecified)
        {
            money_Old = money.GetMoney_LingBaoPointRed();
            money.SetMoney(MONEYTYPE.MONEY_LINGBAO_RED, gC_Sync_Coin.m_LingBaoPointRed);
            CEventManager.Instance.FireEvent(EEventType.ON_LING_BAO_EXTRACT_REFRESH_MONEY);
            CEventManager.Instance.FireEvent(EEventType.ON_SYNC_LING_GONG_POINT_TO_LING_BAO);
            long temp_growPoint = money.GetMoney_LingBaoPointRed() - money_Old;
            if (temp_growPoint > 0 && !gC_Sync_Coin.m_IsNoTip)
            {
                MessageTipManager.ShowMoneyTips(Utils.GetMoneyName(MONEYTYPE.MONEY_LINGBAO_RED), Utils.GetMoneyIcon(MONEYTYPE.MONEY_LINGBAO_RED), 7, temp_growPoint);
                if (mainPlayer != null)
                {
                    GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.MONEY, MONEYTYPE.MONEY_LINGBAO_RED, temp_growPoint, null);
                }
            }
        }

        //灵宝点-金
        if (gC_Sync_Coin.m_LingBaoPointGoldSpecified)
        {
            money_Old = money.GetMoney_LingBaoPointGold();
            money.SetMoney(MONEYTYPE.MONEY_LINGBAO_GOLD, gC_Sync_Coin.m_LingBaoPointGold);
            CEventManager.Instance.FireEvent(EEventType.ON_LING_BAO_EXTRACT_REFRESH_MONEY);
            CEventManager.Instance.FireEvent(EEventType.ON_SYNC_LING_GONG_POINT_TO_LING_BAO);
            long temp_growPoint = money.GetMoney_LingBaoPointGold() - money_Old;
            if (temp_growPoint > 0 && !gC_Sync_Coin.m_IsNoTip)
            {
                MessageTipManager.ShowMoneyTips(Utils.GetMoneyName(MONEYTYPE.MONEY_LINGBAO_GOLD), Utils.GetMoneyIcon(MONEYTYPE.MONEY_LINGBAO_GOLD), 7, temp_growPoint);
                if (mainPlayer != null)
                {
                    GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.MONEY, MONEYTYPE.MONEY_LINGBAO_GOLD, temp_growPoint, null);
                }
            }
        }

        //姻缘积分
        if (gC_Sync_Coin.m_JieYuanPointSpecified)
        {
            money_Old = money.GetMoney_JieYuanPoint();
            money.SetMoney(MONEYTYPE.MONEY_JIEYUAN_POINT, gC_Sync_Coin.m_JieYuanPoint);
            // Fired before the gain check, so its listeners run even when the tip is suppressed or
            // the balance fell.
            CEventManager.Instance.FireEvent(EEventType.JIEYUAN_POINT_VALUE_CHANGE);
            long temp_growPoint = money.GetMoney_JieYuanPoint() - money_Old;
            if (temp_growPoint > 0 && !gC_Sync_Coin.m_IsNoTip)
            {
                MessageTipManager.ShowMoneyTips(Utils.GetMoneyName(MONEYTYPE.MONEY_JIEYUAN_POINT), Utils.GetMoneyIcon(MONEYTYPE.MONEY_JIEYUAN_POINT), 7, temp_growPoint);
                if (mainPlayer != null)
                {
                    GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.MONEY, MONEYTYPE.MONEY_JIEYUAN_POINT, temp_growPoint, null);
                }
            }
        }
        //特质积分
        if (gC_Sync_Coin.m_TeZhiPointSpecified)
        {
            // Te zhi points live in XingHunData rather than the money store, so the old and new
            // values are read from its TeZhiPoint property around UpdateTeZhiPoint. The tip still
            // uses the MONEY_TEZHI_POINT name and icon.
            money_Old = GameManager.gameManager.PlayerDataPool.XingHunData.TeZhiPoint;
            GameManager.gameManager.PlayerDataPool.XingHunData.UpdateTeZhiPoint(gC_Sync_Coin.m_TeZhiPoint);
            long temp_growPoint = GameManager.gameManager.PlayerDataPool.XingHunData.TeZhiPoint - money_Old;
            if (temp_growPoint > 0 && !gC_Sync_Coin.m_IsNoTip)
            {
                MessageTipManager.ShowMoneyTips(Utils.GetMoneyName(MONEYTYPE.MONEY_TEZHI_POINT), Utils.GetMoneyIcon(MONEYTYPE.MONEY_TEZHI_POINT), 7, temp_growPoint);
                if (mainPlayer != null)
                {
                    GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.MONEY, MONEYTYPE.MONEY_TEZHI_POINT, temp_growPoint, null);
                }
            }
        }
        //专精积分
        if (gC_Sync_Coin.m_ZhuanJingPointSpecified)
        {
            // Same pattern as te zhi, through ZhuanJingPoint and UpdateZhuanJingPoint, with the
            // MONEY_ZHUANJING_POINT name and icon for the tip.
            money_Old = GameManager.gameManager.PlayerDataPool.XingHunData.ZhuanJingPoint;
            GameManager.gameManager.PlayerDataPool.XingHunData.UpdateZhuanJingPoint(gC_Sync_Coin.m_ZhuanJingPoint);
            long temp_growPoint = GameManager.gameManager.PlayerDataPool.XingHunData.ZhuanJingPoint - money_Old;
            if (temp_growPoint > 0 && !gC_Sync_Coin.m_IsNoTip)
            {
                MessageTipManager.ShowMoneyTips(Utils.GetMoneyName(MONEYTYPE.MONEY_ZHUANJING_POINT), Utils.GetMoneyIcon(MONEYTYPE.MONEY_ZHUANJING_POINT), 7, temp_growPoint);
                if (mainPlayer != null)
                {
                    GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.MONEY, MONEYTYPE.MONEY_ZHUANJING_POINT, temp_growPoint, null);
                }
            }
        }

        //MONEYTYPE.MONEY_GONGCHENG_POINT
        if (gC_Sync_Coin.m_GongChengPointSpecified)
        {
            money_Old = money.GetMoney_GongChengPoint();
            money.SetMoney(MONEYTYPE.MONEY_GONGCHENG_POINT, gC_Sync_Coin.m_GongChengPoint);
            // Each of the last three blocks passes its own number with MONEY_UPDATE, as several
            // earlier blocks do.
            CEventManager.Instance.FireEvent<int>(EEventType.MONEY_UPDATE, 37);
            long temp_growPoint = money.GetMoney_GongChengPoint() - money_Old;
            if (temp_growPoint > 0 && !gC_Sync_Coin.m_IsNoTip)
            {
                MessageTipManager.ShowMoneyTips(Utils.GetMoneyName(MONEYTYPE.MONEY_GONGCHENG_POINT), Utils.GetMoneyIcon(MONEYTYPE.MONEY_GONGCHENG_POINT), 7, temp_growPoint);
                if (mainPlayer != null)
                {
                    GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.MONEY, MONEYTYPE.MONEY_GONGCHENG_POINT, temp_growPoint, null);
                }
            }
        }

        //MONEYTYPE.MONEY_CHIJI_POINT
        if (gC_Sync_Coin.m_ChiJiPointSpecified)
        {
            money_Old = money.GetMoney_ChiJiPoint();
            money.SetMoney(MONEYTYPE.MONEY_CHIJI_POINT, gC_Sync_Coin.m_ChiJiPoint);
            CEventManager.Instance.FireEvent<int>(EEventType.MONEY_UPDATE, 38);
            long temp_growPoint = money.GetMoney_ChiJiPoint() - money_Old;
            if (temp_growPoint > 0 && !gC_Sync_Coin.m_IsNoTip)
            {
                MessageTipManager.ShowMoneyTips(Utils.GetMoneyName(MONEYTYPE.MONEY_CHIJI_POINT), Utils.GetMoneyIcon(MONEYTYPE.MONEY_CHIJI_POINT), 7, temp_growPoint);
                if (mainPlayer != null)
                {
                    GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.MONEY, MONEYTYPE.MONEY_CHIJI_POINT, temp_growPoint, null);
                }
            }
        }

        //MONEYTYPE.MONEY_YILUOZHANJING_POINT
        if (gC_Sync_Coin.YiLuoZhanJingPointSpecified)
        {
            // This field has no m_ prefix, unlike the others, so its flag and value come from
            // YiLuoZhanJingPointSpecified and YiLuoZhanJingPoint.
            money_Old = money.GetMoney_YiLuoZhanJingPoint();
            money.SetMoney(MONEYTYPE.MONEY_YILUOZHANJING_POINT, gC_Sync_Coin.YiLuoZhanJingPoint);
            CEventManager.Instance.FireEvent<int>(EEventType.MONEY_UPDATE, 39);
            long temp_growPoint = money.GetMoney_YiLuoZhanJingPoint() - money_Old;
            if (temp_growPoint > 0 && !gC_Sync_Coin.m_IsNoTip)
            {
                MessageTipManager.ShowMoneyTips(Utils.GetMoneyName(MONEYTYPE.MONEY_YILUOZHANJING_POINT), Utils.GetMoneyIcon(MONEYTYPE.MONEY_YILUOZHANJING_POINT), 7, temp_growPoint);
                if (mainPlayer != null)
                {
                    GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.MONEY, MONEYTYPE.MONEY_YILUOZHANJING_POINT, temp_growPoint, null);
                }
            }
        }
        // Runs once for every accepted message, even one with no flag set. It comes after all
        // balance blocks, so it sees every updated value.
        GameManager.gameManager.UpAndRedPointManager.CheckUpAndRedPointData();
        return;
    }
}

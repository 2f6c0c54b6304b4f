/*
 * Applies a world level-seal update. Every message stores the seal level Id and sets Seal. An
 * EndTime of -1 turns Seal back off, removes impact 11101 and refreshes the seal red point. Any
 * other EndTime records the seal end and start times and the activity id in ServerCfg, then fires
 * refresh events. It adds impact 11101 when the table row exists, the player is below its
 * LevelLimit, is at least level 110 and lacks the impact.
 */
using System;
using System.Collections.Generic;
using Shark;
using Games.ImpactModle;


public class GC_LevelSeal_Handler
{
    public static void Execute(object msg, Lidgren.Network.NetConnection conn)
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_LevelSeal gC_LevelSeal;
        if ((gC_LevelSeal = (msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_LevelSeal)) == null)
            return;

        GameManager.gameManager.PlayerDataPool.WorldSealLevel = gC_LevelSeal.Id;
        GameManager.gameManager.PlayerDataPool.Seal = true;

        if (gC_LevelSeal.EndTime == -1)
        {
            GameManager.gameManager.PlayerDataPool.Seal = false;

            List<ClientImpactInfo> lst = GameManager.gameManager.PlayerDataPool.ClientImpactInfo;
            for (int i = 0; i < lst.Count; i++)
            {
                if (lst[i].ImpactId == 11101)
                {
                    lst.RemoveAt(i);
                    // This icon event fires once for each matching entry that is removed.
                    CEventManager.Instance.FireEvent(EEventType.UpdateMySelfImpactIcon);
                }

            }
            CEventManager.Instance.FireEvent(EEventType.RefreshSealRedPoint);
        }
        else
        {
            // Multiplying by 10000 converts milliseconds to DateTime ticks, so an EndTime of 2,000
            // becomes 20,000,000 ticks, which is 2 s. The raw value is also kept in SealEndlong.
            GameManager.gameManager.ServerCfg.SealEnd = new DateTime(gC_LevelSeal.EndTime * 10000);

            GameManager.gameManager.ServerCfg.SealEndlong = gC_LevelSeal.EndTime;

            // SealStart comes from the local clock, not from ServerTimeHelper.
            GameManager.gameManager.ServerCfg.SealStart = System.DateTime.Now;

            GameManager.gameManager.ServerCfg.SealActivityBaseId = 1014;

            CEventManager.Instance.FireEvent(EEventType.FuBenUpdateTime);

            CEventManager.Instance.FireEvent(EEventType.RefreshSealRedPoint);

            Tab_LevelSealBase tab_LevelSealBase = DataInstance<Tab_LevelSealBase>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.WorldSealLevel);
            if (tab_LevelSealBase == null)
            {
                return;
            }

            int data = tab_LevelSealBase.LevelLimit;

            // A player at or above LevelLimit returns here, and so does one whose table row is
            // missing (checked above). In both cases the impact is not added and
            // UpdateMySelfBuffIcon does not fire.
            if (GameManager.gameManager.PlayerDataPool.AttrData.Level >= data)
            {
                return;
            }

            List<ClientImpactInfo> lst = GameManager.gameManager.PlayerDataPool.ClientImpactInfo;
            bool hasImpact = false;
            for (int i = 0; i < lst.Count; i++)
            {
                if (lst[i].ImpactId == 11101)
                {
                    hasImpact = true;
                    break;
                }
            }
            if (!hasImpact && GameManager.gameManager.PlayerDataPool.AttrData.Level >= 110)
            {
                // The duration is EndTime minus the current server time, so an end 60,000 ahead of
                // CurServerTime gives a duration of 60,000.
                ClientImpactInfo lst2 = new ClientImpactInfo(11101, -1, ServerTimeHelper.CurServerTime, gC_LevelSeal.EndTime - ServerTimeHelper.CurServerTime, -1, new List<int>());
                lst.Add(lst2);
            }
            CEventManager.Instance.FireEvent(EEventType.UpdateMySelfBuffIcon);
        }
    }
}

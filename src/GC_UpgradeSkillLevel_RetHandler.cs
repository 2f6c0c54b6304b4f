/*
 * Handles two upgrade results that both write into the pooled OwnSkillInfo array. An existing
 * entry's level is updated in place; otherwise the result goes into a free slot, and refresh
 * events fire afterwards. The skill handler treats any negative id as free and Ret −1 as no
 * change. The shen tong handler treats only an id of exactly −1 as free.
 */
using UnityEngine;
using Lidgren.Network;
using ManagerDef;
using Shark;

public class GC_UpgradeSkillLevel_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        Shark.GC_DispatchEventList.GC_UpgradeSkillLevel_Ret Msg = msg as Shark.GC_DispatchEventList.GC_UpgradeSkillLevel_Ret;
        if (Msg == null)
        {
            return;
        }
        // Ret carries the new level, and −1 ends the handler before the array is touched or any
        // event fires.
        if (Msg.Ret == -1)
        {
            return;
        }
        // InvaildIdx is the index of the first empty slot (a negative id marks an empty one), or
        // -1 if every slot is used; the new skill goes into that slot.
        int InvaildIdx = -1;
        for (int i = 0; i < GameManager.gameManager.PlayerDataPool.OwnSkillInfo.Length; i++)
        {
            if (InvaildIdx < 0 && GameManager.gameManager.PlayerDataPool.OwnSkillInfo[i].SkillId < 0)
            {
                InvaildIdx = i;
            }
            // The free-slot check runs before the match check, so a free slot ahead of the skill
            // is recorded, but a match still wins and returns early.
            if (GameManager.gameManager.PlayerDataPool.OwnSkillInfo[i].SkillId == Msg.SkillId)
            {
                GameManager.gameManager.PlayerDataPool.OwnSkillInfo[i].SkillLevel = Msg.Ret;
                CEventManager.Instance.FireEvent(EEventType.UPDATE_SKILL_DETAIL, Msg.SkillId);
                GameManager.gameManager.UpAndRedPointManager.CheckUpAndRedPointData();
                return;
            }
        }
        OwnSkillData skillData = new OwnSkillData();
        skillData.SkillId = Msg.SkillId;
        skillData.SkillLevel = Msg.Ret;
        // If no slot is free, the new skill is not stored, yet the events below still fire.
        if (InvaildIdx >= 0)
            GameManager.gameManager.PlayerDataPool.OwnSkillInfo[InvaildIdx] = skillData;

        // Finds the first star-sky row whose SkllExId equals the skill id and fires the success
        // event with that row's key; no match fires nothing here.
        foreach (int keyId in Shark.DataInstance<Tab_StarSkySkillBase>.Instance.GetData().Keys)
        {
            Tab_StarSkySkillBase tmpTab = Shark.DataInstance<Tab_StarSkySkillBase>.Instance.GetDataById(keyId);
            if (Msg.SkillId == tmpTab.SkllExId)
            {
                CEventManager.Instance.FireEvent(EEventType.STAR_SKILL_UP_SUCCESS, keyId);
                break;
            }
        }

        CEventManager.Instance.FireEvent(EEventType.UPDATE_SKILL_DETAIL, Msg.SkillId);
        GameManager.gameManager.UpAndRedPointManager.CheckUpAndRedPointData();
        UnityEngine.Debug.Log("GC_UpgradeSkillLevel_RetHandlerGC_UpgradeSkillLevel_RetHandler" + Msg.SkillId);

    }
}


public class GC_UpgradeShenTongLevel_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        Shark.GC_DispatchEventList.GC_UpgradeShenTongLevel_Ret Msg = msg as Shark.GC_DispatchEventList.GC_UpgradeShenTongLevel_Ret;
        if (Msg == null)
        {
            return;
        }

        
        bool bReplaced = false;
        OwnSkillData[] arrOwnSkillInfo = GameManager.gameManager.PlayerDataPool.OwnSkillInfo;
        // An existing entry is updated first; only if none matches does the second loop take the
        // first slot whose id is exactly −1.
        for (int i = 0; i < arrOwnSkillInfo.Length; ++i)
        {
            if (arrOwnSkillInfo[i].SkillId == Msg.ShenTongId)
            {
                arrOwnSkillInfo[i].SkillLevel = Msg.Ret;
                bReplaced = true;
                break;
            }
        }
        // If neither loop finds a slot, nothing is stored, but all four events below still fire.
        if( !bReplaced )
        {
            for (int i = 0; i < arrOwnSkillInfo.Length; ++i)
            {
                if (arrOwnSkillInfo[i].SkillId == -1)
                {
                    arrOwnSkillInfo[i].SkillId = Msg.ShenTongId;
                    arrOwnSkillInfo[i].SkillLevel = Msg.Ret;
                    break;
                }
            }
        }

        CEventManager.Instance.FireEvent(EEventType.UPDATE_SKILL_DETAIL_SHENTONG, Msg.ShenTongId);
        GameManager.gameManager.UpAndRedPointManager.CheckUpAndRedPointData();

        CEventManager.Instance.FireEvent(EEventType.CHANGE_CUR_SHENTONG);
        CEventManager.Instance.FireEvent(EEventType.UPDATE_PLAYER_SHENTONGINFO);
    }
}

/*
 * Applies a HuLing result according to its OptType. Create and level replace one ghost unit and
 * announce its component, while add-exp and init refill all ghost data. Every path, including an
 * unmatched OptType, ends by firing HuLingChange and rechecking the equip red point.
 */
using Lidgren.Network;
using Shark;
using UnityEngine;
using Games.GlobeDefine;

public class GC_EquipGhost_Ret_Handler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_EquipGhost_Ret re = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_EquipGhost_Ret;
        if(re == null)
        {
            return;
        } 
        switch (re.OptType)
        {
            // UpdetEquipGhost receives the single unit from the message, and the event passes that
            // unit's Component so listeners know which component changed.
            case (int)HuLingState.Create:  //创造
                GameManager.gameManager.PlayerDataPool.EquipGhostData.UpdetEquipGhost(re.GhostUnit);
                CEventManager.Instance.FireEvent<int>(EEventType.HuLingCreate, re.GhostUnit.Component);
                break;
            case (int)HuLingState.Level:
                GameManager.gameManager.SoundManager.PlaySoundEffect(21026, 10);
                GameManager.gameManager.PlayerDataPool.EquipGhostData.UpdetEquipGhost(re.GhostUnit);
                CEventManager.Instance.FireEvent<int>(EEventType.HuLingLevel, re.GhostUnit.Component);
                break;
            case (int)HuLingState.AddExp:
                // Both levels are read before FillEquipGhostData so they can be compared
                // afterwards; reading them after the fill would make both comparisons equal.
                int levelGong = GameManager.gameManager.PlayerDataPool.EquipGhostData.HuLingGongLevel;
                int levelYu = GameManager.gameManager.PlayerDataPool.EquipGhostData.HuLingYuLevel;
                GameManager.gameManager.PlayerDataPool.EquipGhostData.FillEquipGhostData(re);
                GameManager.gameManager.SoundManager.PlaySoundEffect(21026, 10);
			    // Each level is compared on its own, so one message can fire OnGhostLevelUp twice:
			    // for example, Gong going from 3 to 4 and Yu from 5 to 6 fires true, then false.
			    if(levelGong != GameManager.gameManager.PlayerDataPool.EquipGhostData.HuLingGongLevel)
                    CEventManager.Instance.FireEvent<bool>(EEventType.OnGhostLevelUp , true );
				if(levelYu != GameManager.gameManager.PlayerDataPool.EquipGhostData.HuLingYuLevel)
					CEventManager.Instance.FireEvent<bool>(EEventType.OnGhostLevelUp , false );
                break;
            case (int)HuLingState.Init:
                GameManager.gameManager.PlayerDataPool.EquipGhostData.FillEquipGhostData(re);
                break;
        }
        CEventManager.Instance.FireEvent( EEventType.HuLingChange );
        GameManager.gameManager.UpAndRedPointManager.CheckEquipRedPoint();
    }
}

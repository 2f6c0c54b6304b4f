/*
 * Applies a ZhuanJing operation result by Type, either replacing one unit or clearing all
 * ZhuanJing data. XingHun_Update fires afterwards, even for an unrecognised Type.
 */
using Lidgren.Network;
using Shark;
using System;
using GC_SearchFriend_Ret = Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

public class GC_ZhuanJingOpt_Ret_Handler
{
    private const int TypeReplaceZhuanJing = 0;
    private const int TypeClearZhuanJingData = 1;
    /// <summary>
    /// Bit index in the auto-combat preference flags that controls automatic ZhuanJing.
    /// </summary>
    private const int AutoZhuanJingBit = 6;

    public static void Execute(object msg, NetConnection conn)
    {
        GC_SearchFriend_Ret.GC_ZhuanJingOpt_Ret vMsg = msg as GC_SearchFriend_Ret.GC_ZhuanJingOpt_Ret;
        if (vMsg == null)
            return;
        switch (vMsg.Type)
        {
            case TypeReplaceZhuanJing:
                    // The unit is replaced first, then the event carries the unit to listeners.
                    GameManager.gameManager.PlayerDataPool.XingHunData.UpdateZhuanJingUnit(vMsg.ZhuanJingUnit);
                    CEventManager.Instance.FireEvent(EEventType.XingJiangEquipSucc, vMsg.ZhuanJingUnit);
            break;
            case TypeClearZhuanJingData:
            // Clearing empties the list in place, then notifies listeners and shows a tip.
            GameManager.gameManager.PlayerDataPool.XingHunData.ZhuanJingList.Clear();
            CEventManager.Instance.FireEvent(EEventType.ResetZhuanJingData);
            // The tip is given only by its numeric string Id.
            MessageTipManager.ShowTips(1662498);
                    //关闭转精保存开关数据
                    if (BitOperator.GetBitFlag(PlayerPreferenceData.AutoCombatSkillUseDrug, AutoZhuanJingBit))
                        GameManager.gameManager.GameSettingManager.SetAutoCombatSet(AutoZhuanJingBit, false);
                    break;
        }
        // Fires after the switch, whichever branch ran or if none did.
        CEventManager.Instance.FireEvent(EEventType.XingHun_Update);
    }
}

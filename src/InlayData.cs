/*
 * Keeps the local copy of which diamond id sits in each slot of each equip point, and each slot's
 * CuiLian level, and updates it from reply messages. The reply handlers write into m_Data by equip
 * point and slot index, show a tip picked by the result code, fire a CEventManager event for
 * listeners, and some also refresh red points. The check methods map each equipped item to an
 * index of m_Data through AdjustEquipPoint and fire UI_TopTaskBar_IsShowRedCircle with the
 * outcome. Diamond levels are read as consecutive table ids, so the next level after id n is n+1.
 * m_Data and QCDataDict stay null until CleanUp creates them.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Shark;
using Games.Item;
using System.Text;

public class InlayData
{
    public const Int32 DEFAULT_COMPOUND_1STLVL_DIAMOND_ID = 109000001;
    /// <summary>
    /// One entry per equip point, indexed by the value AdjustEquipPoint returns or by the reply's
    /// equipPoint. In each entry, SlotArray holds a diamond id per slot, with 0 for an empty slot.
    /// CuiLianArray holds a CuiLian level for the same slot index.
    /// </summary>
    public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipInlayUnit> m_Data;
    /// <summary>
    /// CleanUp resets this to -1.
    /// </summary>
    public int CurrentItemId;//目前预览的物品id
    public int SelectedEquipIndex
    {
        get;
        set;
    }

    public int SelectedSlotIndex
    {
        get;
        set;
    }

    /// <summary>
    /// Positions used as keys of QCDataDict.
    /// </summary>
    public enum eQCDataIndex
    {
        DiamonId = 0,
        SourceType = 1,
        EquipPoint = 2,
        SlotIndex = 3
    }


    public bool IsGoToQuickCompound
    {
        get;
        set;
    }
    public bool IsGoToShopFromNormalCompound
    {
        get;
        set;
    }
    public bool IsGoToShopFromQuickCompound
    {
        get;
        set;
    }



    public Dictionary<eQCDataIndex, int> QCDataDict
    {
        get;
        set;
    }

    public bool PropsCompoundNoMoreWarningFlag { get; set; }

    /// <summary>
    /// Sets both selection indexes to -1; CleanUp calls this last.
    /// </summary>
    public void ClearSelections()
    {
        SelectedEquipIndex = -1;
        SelectedSlotIndex = -1;
    }

    public int GetTattooLevel()
    {
        return GameManager.gameManager.PlayerDataPool.TattoolLvl;
    }

    /// <summary>
    /// Relies on the next level having the next id. For example, id 100 looks up row 101. The
    /// result is null when no such row exists.
    /// </summary>
    public Shark.Tab_DiamondBase GetLevelUpDiamondDataByCurrId(int diamondId)
    {
        return Shark.DataInstance<Shark.Tab_DiamondBase>.Instance.GetDataById(diamondId + 1);
    }

   
    //通用
    public void CleanUp()
    {
        m_Data = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipInlayUnit>();

        IsGoToQuickCompound = false;
        IsGoToShopFromNormalCompound = false;
        IsGoToShopFromQuickCompound = false;

        CurrentItemId = -1;

        PropsCompoundNoMoreWarningFlag = false;

        QCDataDict = new Dictionary<eQCDataIndex, Int32>();

        ClearSelections();
    }

    /// <summary>
    /// Indexes m_Data by the raw Component, not by AdjustEquipPoint, and skips Component 10. Tip
    /// 1624 is shown at most once, as soon as any slot holds a non-zero diamond id.
    /// </summary>
    public void CheckEquipAndUnEquipForInlayTips(CItem equipInfo)
    {
        if (equipInfo.GetEquipAttrTab.Component != 10)//非天赋
        {
            List<Int32> slotList = m_Data[equipInfo.GetEquipAttrTab.Component].SlotArray;
            for (Int32 i = 0; i < slotList.Count; ++i)
            {
                if (slotList[i] != 0)
                {
                    MessageTipManager.ShowTips(1624);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// m_Data is updated only on result 0, posit 1 and an equip point from 0 to 15. The event fires
    /// for every result, so listeners must check vMsg.result themselves.
    /// </summary>
    public void QuickCompound(GC_DispatchEventList.GC_DiamondQuickCompound_Ret vMsg)
    {
        if (vMsg.result == 0) //快捷合成成功
        {
            if (vMsg.posit == 1 &&
                              vMsg.equipPoint > -1 && vMsg.equipPoint < 16)
            {
                m_Data[vMsg.equipPoint].SlotArray[vMsg.slotIndex] = vMsg.targetDiamondId;
            }
        }

        CEventManager.Instance.FireEvent<GC_DispatchEventList.GC_DiamondQuickCompound_Ret>(EEventType.GAME_OBJECT_DIAMOND_QuickCompound, vMsg);
        
    }

    public void NormalCompound(GC_DispatchEventList.GC_DiamondNormalCompound_Ret vMsg)
    {
        // The result code is used directly as the index into this table of tip ids.
        Int32[] diamondNormalCompoundInfoList = {1524, 1510, 1511, 1512, 1522, 1528, 1526, 1527, 1529};

        // Result 0 shows no tip here, because the check starts above 0, and codes at or past the
        // table length show nothing.
        if (vMsg.result > 0 && vMsg.result < diamondNormalCompoundInfoList.Length)
        {
            MessageTipManager.ShowTips(diamondNormalCompoundInfoList[vMsg.result]);
        }

        if (vMsg.result == 0)
        {            
            // Unlike QuickCompound, the event fires only on success.
            CEventManager.Instance.FireEvent<GC_DispatchEventList.GC_DiamondNormalCompound_Ret>(EEventType.GAME_OBJECT_DIAMOND_NormalCompound, vMsg);
        }
        
    }

    public void Inlay(GC_DispatchEventList.GC_DiamondInlay_Ret vMsg)
    {
        Int32[] diamondInlayInfoList = {1610, 1611, 1612, 1613, 1614, 1615, 1616, 1617};

        // Here result 0 also has a tip, the first entry, so success shows a message as well.
        if (vMsg.result >= 0 && vMsg.result < diamondInlayInfoList.Length)
        {
            MessageTipManager.ShowTips(diamondInlayInfoList[vMsg.result]);
        }

        if (vMsg.result == 0) //镶嵌成功
        {            
            m_Data[vMsg.equipPoint].SlotArray[vMsg.slotIndex] = vMsg.diamondId;

            // The CuiLian level is copied only when the message carries one and the array is long
            // enough for this slot index.
            if (vMsg.cuilianLevelSpecified && null != m_Data[vMsg.equipPoint].CuiLianArray && vMsg.slotIndex < m_Data[vMsg.equipPoint].CuiLianArray.Count)//自动锻炼
            {
                m_Data[vMsg.equipPoint].CuiLianArray[vMsg.slotIndex] = vMsg.cuilianLevel;
            }

            CEventManager.Instance.FireEvent<GC_DispatchEventList.GC_DiamondInlay_Ret>(EEventType.GAME_OBJECT_DIAMOND_Inlay, vMsg);

            // Red points are refreshed only after the event, and only if the manager exists.
            if (GameManager.gameManager.UpAndRedPointManager != null)
            {
                GameManager.gameManager.UpAndRedPointManager.CheckEquipRedPoint();
                GameManager.gameManager.UpAndRedPointManager.CheckDiamondCuiLianRedPoint();
            }
        }
    }

    public void TakeOff(GC_DispatchEventList.GC_DiamondTakeOff_Ret vMsg)
    {
        Int32[] diamondTakeOffInfoList = { 1622, /*暂留位*/1614, 1615, 1619, 1617, 1620, 1621 };


        // Only codes inside the table show a tip. For example, result 3 shows the fourth entry,
        // and 7 or more show nothing.
        if (vMsg.result >= 0 && vMsg.result < diamondTakeOffInfoList.Length)
        {
            if (vMsg.result == 0)
            {
                // On success the tip takes the removed item's name as an argument. This needs a
                // Tab_CommonItem row for vMsg.diamondId.
                Tab_CommonItem ciData = DataInstance<Tab_CommonItem>.Instance.GetDataById(vMsg.diamondId);
                MessageTipManager.ShowTips(diamondTakeOffInfoList[vMsg.result], ciData.Name);
            }
            else
            {
                MessageTipManager.ShowTips(diamondTakeOffInfoList[vMsg.result]);
            }

        }

        if (vMsg.result == 0)
        {            
            // Clears the slot to 0, the empty marker the check methods test for. The CuiLian level
            // of that slot is reset too, when the array covers it.
            m_Data[vMsg.equipPoint].SlotArray[vMsg.slotIndex] = 0;
            
            if (null != m_Data[vMsg.equipPoint].CuiLianArray && vMsg.slotIndex < m_Data[vMsg.equipPoint].CuiLianArray.Count)
            {
                m_Data[vMsg.equipPoint].CuiLianArray[vMsg.slotIndex] = 0;
            }

           
            // Two events fire for the same removal, so listeners of either type are notified.
            CEventManager.Instance.FireEvent<GC_DispatchEventList.GC_DiamondTakeOff_Ret>(EEventType.GAME_OBJECT_DIAMOND_TakeOff, vMsg);

            CEventManager.Instance.FireEvent<GC_DispatchEventList.GC_DiamondTakeOff_Ret>(EEventType.GAME_OBJECT_DIAMOND_TakeOff_RH, vMsg);

            if (GameManager.gameManager.UpAndRedPointManager != null)
            {
                GameManager.gameManager.UpAndRedPointManager.CheckEquipRedPoint();
                GameManager.gameManager.UpAndRedPointManager.CheckDiamondCuiLianRedPoint();
            }
        }
    }

    /// <summary>
    /// Writes the new level with no result or bounds check, then notifies listeners and refreshes
    /// only the CuiLian red point.
    /// </summary>
    public void CuiLian(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_DiamondCuiLian_Ret vMsg) {
        m_Data[vMsg.EquipPoint].CuiLianArray[vMsg.SlotIndex] = vMsg.Level;

        CEventManager.Instance.FireEvent<GC_DispatchEventList.GC_SearchFriend_Ret.GC_DiamondCuiLian_Ret>(EEventType.GAME_OBJECT_GC_DiamondCuiLian_Ret, vMsg);

        if (GameManager.gameManager.UpAndRedPointManager != null)
        {
            GameManager.gameManager.UpAndRedPointManager.CheckDiamondCuiLianRedPoint();
        }
    }


    /// <summary>
    /// The CuiLian level of the slot is cleared only when DiamondGuid is -1. The event carries no
    /// payload, so listeners must read the state themselves.
    /// </summary>
    public void ChaiJie(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_DiamondChaiJie_Ret vMsg) {

        if (vMsg.DiamondGuid == -1) {
            m_Data[vMsg.EquipPoint].CuiLianArray[vMsg.SlotIndex] = 0;
        }

        CEventManager.Instance.FireEvent(EEventType.GAME_OBJECT_GC_DiamondChaiJie_Ret);

        if (GameManager.gameManager.UpAndRedPointManager != null)
        {
            GameManager.gameManager.UpAndRedPointManager.CheckDiamondCuiLianRedPoint();
        }
    }

    /// <summary>
    /// Returns its argument unchanged, so callers compare against the requested type itself.
    /// </summary>
    public int AdjustDiamondType(int diamondMountType)
    {
        return diamondMountType;
    }


    /// <summary>
    /// 是否能镶嵌此种类型的真钻
    /// </summary>
    public bool IsBagHasThisTypeDiamond(Int32 diamondMountType)
    {
        Tab_DiamondBase diamondData = null;
        int adjustedDiamondMountType;
        foreach (CItem item in GameManager.gameManager.PlayerDataPool.BackPack.ItemList)
        {

            if (item.IsDiamond())
            {
                diamondData = Shark.DataInstance<Shark.Tab_DiamondBase>.Instance.GetDataById(item.ItemId);


                if (null != diamondData)
                {
                    if (diamondData.MountType == diamondMountType)//直接判断是否在确定插槽位置内
                    {
                        adjustedDiamondMountType = AdjustDiamondType(diamondMountType);

                        if (diamondData.SetType == adjustedDiamondMountType)
                        {
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Walks upward from curDiamondId+1 while table rows exist, then steps back to the last
    /// existing id. It then searches downward for the highest id above curDiamondId that the
    /// backpack holds. For example, with rows 101 to 103 and current id 100, it checks 103, then
    /// 102, then 101. If row curDiamondId+1 is missing, the second loop never runs.
    /// moreHighDiamondId stays -1 whenever the result is false.
    /// </summary>
    public bool IsHasMoreHighLvlToReplace(int curDiamondId, out int moreHighDiamondId)
    {
        Int32 tempDiamondId = curDiamondId + 1;
        //Search the highest lvl diamond id
        moreHighDiamondId = -1;
        while (true)
        {
            if (null == Shark.DataInstance<Shark.Tab_DiamondBase>.Instance.GetDataById(tempDiamondId))
            {
                --tempDiamondId;
                break;
            }
            else
            {
                ++tempDiamondId;
            }
        }
        while (tempDiamondId > curDiamondId)
        {
            if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(tempDiamondId) > 0)
            {
                moreHighDiamondId = tempDiamondId;

                return true;
            }
            else
            {
                --tempDiamondId;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns false when the equip point has no Tab_DiamondSet row. Slot index 3 depends only on
    /// VIP level 5 or more. Whose VIP level counts depends on IsOtherTips, on whether the item is
    /// the player's own, and then on vShowItem or nVipLvl_Other. Every other slot compares the
    /// item's JieLvl with the unlock level listed for that slot index.
    /// </summary>
    public static bool IsSlotUnLock(CItem vEquipItem, int nEquipPoint, int nSlotIndex, ShowItem vShowItem = null, Int32 nVipLvl_Other = 0)
    {
        Tab_DiamondSet dataForTherSlot = DataInstance<Tab_DiamondSet>.Instance.GetDataById(nEquipPoint);

        if (null == dataForTherSlot)
        {
            return false;
        }

        if (3 == nSlotIndex)
        {
            if (false == GameManager.gameManager.OtherPlayerData.IsOtherTips)
            {
                return GameManager.gameManager.PlayerDataPool.VipLvl >= 5;
            }
            else
            {
                if (vEquipItem.IsMyEquip())
                {
                    return GameManager.gameManager.PlayerDataPool.VipLvl >= 5;
                }
                else if (vShowItem != null)
                {
                    return vShowItem.VipLvl >= 5;
                }
                else
                {
                    return nVipLvl_Other >= 5;
                }
            }
        }

        return (vEquipItem.GetEquipAttrTab.JieLvl >= dataForTherSlot.UnlockGodWordLevelList[nSlotIndex]);
    }

    
    //是否有足够的钻石升级下一级的真钻
    public bool IsEnoughDiamondForLevelUp(Shark.Tab_DiamondBase nextLvlData, int equipPoint, int slotIndex)
    {
        return false;
    }

    /// <summary>
    /// Returns false without firing any event when the CUI_LIAN function bit is off. Otherwise it
    /// walks every unlocked, filled slot of every equipped item, skipping adjusted point 10 and
    /// points with no Tab_DiamondSet row. At the first slot whose next CuiLian level can be paid
    /// from the backpack, it fires the red-circle event with true and returns. If none is found, it
    /// fires the event with false.
    /// </summary>
    public bool CheckCuiLianRedPoint()
    {
        if (false == Shark.BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)FunctionOpen.CUI_LIAN))
        {
            return false;
        }

        Games.Item.CItemContainer c = GameManager.gameManager.PlayerDataPool.EquipPack;
        Int32 tempAdjustedEquipPoint;

        Shark.Tab_DiamondBase diamondData;
        Shark.Tab_DiamondCuiLian cuiLianData;

        for (int j = 0; j < c.ItemList.Count; j++)
        {
            tempAdjustedEquipPoint = AdjustEquipPoint(c.ItemList[j]);
            if (10 != tempAdjustedEquipPoint && null != DataInstance<Tab_DiamondSet>.Instance.GetDataById(tempAdjustedEquipPoint))//10 为 头饰
            {
                for (int i = 0; i < m_Data[tempAdjustedEquipPoint].SlotArray.Count; ++i)
                {//依次判断每个装备及其每个插槽

                    if (IsSlotUnLock(c.ItemList[j], tempAdjustedEquipPoint, i))
                    {
                        int diamondId = m_Data[tempAdjustedEquipPoint].SlotArray[i];

                        if (0 != diamondId)
                        {
                            diamondData = Shark.DataInstance<Shark.Tab_DiamondBase>.Instance.GetDataById(diamondId);

                            if (null != diamondData)
                            {
                                Int32 currDiamondLvl = diamondData.DiamondLevel;
                                // CuiLianArray is read at the same slot index as SlotArray, so
                                // both lists need at least as many entries as the slots walked.
                                Int32 currCuiLianLvl = m_Data[tempAdjustedEquipPoint].CuiLianArray[i];

                                // Level 0 uses CuiLian row 1 as the next step. Higher levels need
                                // the current row to exist and then read row level+1.
                                if (currCuiLianLvl == 0)
                                {
                                    cuiLianData = DataInstance<Tab_DiamondCuiLian>.Instance.GetDataById(1);

                                    if (null != cuiLianData)
                                    {
                                        Int32 needItemId = cuiLianData.ItemID;

                                        // The required count is chosen by diamond level. For
                                        // example, diamond level 3 reads DiamondLevelList[2], so
                                        // the list needs an entry for every diamond level used.
                                        Int32 needItemNum = cuiLianData.DiamondLevelList[currDiamondLvl - 1];
                                        if (needItemId >= 0 && needItemNum >= 0)
                                        {
                                            Int32 itemNum = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(needItemId);
                                            if (needItemNum <= itemNum)
                                            {
                                                CEventManager.Instance.FireEvent<System.Boolean>(EEventType.UI_TopTaskBar_IsShowRedCircle, true);
                                                return true;
                                            }
                                        }
                                    }
                                }
                                else if (null != DataInstance<Tab_DiamondCuiLian>.Instance.GetDataById(currCuiLianLvl))//下一级的锻炼信息
                                {
                                    cuiLianData = DataInstance<Tab_DiamondCuiLian>.Instance.GetDataById(currCuiLianLvl + 1);

                                    if (null != cuiLianData)
                                    {
                                        Int32 needItemNum = cuiLianData.DiamondLevelList[currDiamondLvl - 1];

                                        if (needItemNum >= 0)
                                        {
                                            Int32 needItemId = cuiLianData.ItemID;

                                            Int32 itemNum = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(needItemId);

                                            if (needItemNum <= itemNum)
                                            {
                                                CEventManager.Instance.FireEvent<System.Boolean>(EEventType.UI_TopTaskBar_IsShowRedCircle, true);
                                                return true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    
                }
            }
        }

        CEventManager.Instance.FireEvent<System.Boolean>(EEventType.UI_TopTaskBar_IsShowRedCircle, false);
        return false;
    }

    /// <summary>
    /// Returns false without firing anything when the HE_CHENG function bit is off. For each
    /// unlocked slot, a red point is due when the slot is empty and the bag holds a diamond of the
    /// slot's type. It is also due when a filled slot could take a higher level of the same chain
    /// from the bag, or when IsEnoughDiamondForLevelUp accepts the next level.
    /// </summary>
    public bool CheckShowHints()
    {
        if (false == Shark.BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)FunctionOpen.HE_CHENG))
        {
            return false;
        }

        Games.Item.CItemContainer c = GameManager.gameManager.PlayerDataPool.EquipPack;
        Int32 tempAdjustedEquipPoint;

        Shark.Tab_DiamondSet dataForTherSlot = null;

        bool bFlag = false;
        for (int j = 0; j < c.ItemList.Count; j++)
        {
            tempAdjustedEquipPoint = AdjustEquipPoint(c.ItemList[j]);

            if (10 != tempAdjustedEquipPoint)//10 为头饰，无真钻
            {

                dataForTherSlot = Shark.DataInstance<Shark.Tab_DiamondSet>.Instance.GetDataById(tempAdjustedEquipPoint);

                if (null != dataForTherSlot)
                {

                    for (int i = 0; i < m_Data[tempAdjustedEquipPoint].SlotArray.Count; ++i)
                    {
                        if (IsSlotUnLock(c.ItemList[j], tempAdjustedEquipPoint, i))
                        {//依次判断每个装备及其每个插槽

                            int diamondId = m_Data[tempAdjustedEquipPoint].SlotArray[i];

                            // 孔位没有 但背包中有
                            if (0 == diamondId)
                            {
                                // SlotTypeList is indexed by the same slot index, so it needs an
                                // entry for every slot in SlotArray.
                                if (IsBagHasThisTypeDiamond(dataForTherSlot.SlotTypeList[i]))
                                {
                                    bFlag = true;
                                    CEventManager.Instance.FireEvent<System.Boolean>(EEventType.UI_TopTaskBar_IsShowRedCircle, true);
                                    // Jumping to Lalb leaves both loops at the first hit.
                                    goto Lalb;
                                }
                                continue;
                            }

                            Int32 outCompoundNeedLevel = 0;

                            //是否能被更高一级的宝石替代
                            if (IsHasMoreHighLvlToReplace(diamondId,out outCompoundNeedLevel))
                            {
                                bFlag = true;
                                CEventManager.Instance.FireEvent<System.Boolean>(EEventType.UI_TopTaskBar_IsShowRedCircle, true);
                                goto Lalb;
                            }
                            else
                            {
                                Shark.Tab_DiamondBase nextLvlData = GetLevelUpDiamondDataByCurrId(diamondId);

                                if (null != nextLvlData)
                                {
                                    if (IsEnoughDiamondForLevelUp(nextLvlData, tempAdjustedEquipPoint, i))
                                    {
                                        bFlag = true;
                                        CEventManager.Instance.FireEvent<System.Boolean>(EEventType.UI_TopTaskBar_IsShowRedCircle, true);
                                        goto Lalb;
                                    }
                                }
                            }
                        }

                    }
                }//if (null != dataForTherSlot)
            }
        }

    // On every path past the function check, the final state is passed to AddOrDelDiamondRedPoint.
    // The false event fires only when nothing was found, because the true event already fired at
    // the jump.
    Lalb:

        if (false == bFlag)
        {
            CEventManager.Instance.FireEvent<System.Boolean>(EEventType.UI_TopTaskBar_IsShowRedCircle, false);
        }
        
        GameManager.gameManager.UpAndRedPointManager.AddOrDelDiamondRedPoint(bFlag);
        return bFlag;
    }

    /// <summary>
    /// Walks downward from tgtDiamondId-1 while rows exist and returns the lowest id of the
    /// consecutive run. For example, with rows 101 to 105 and target 103, it checks 102 and 101,
    /// misses 100, and returns 101. If row tgtDiamondId-1 is missing, it returns tgtDiamondId
    /// itself.
    /// </summary>
    public int Get1stLvlDiamondId(int tgtDiamondId)
    {
        int tmpId = tgtDiamondId - 1;
        while (true)
        {
            if (null == Shark.DataInstance<Shark.Tab_DiamondBase>.Instance.GetDataById(tmpId))
            {
                tmpId += 1;
                break;
            }
            else
            {
                tmpId -= 1;
            }
        }
        return tmpId;
    }

    /// <summary>
    /// Like QuickCompound, this writes only for equip points 0 to 15 and fires the event whatever
    /// the message holds.
    /// </summary>
    public void DiamondLevelUp(GC_DispatchEventList.GC_SearchFriend_Ret.GC_DiamondLevelUp_Ret vMsg)
    {
        if (vMsg.equipPoint > -1 && vMsg.equipPoint < 16)
        {
            m_Data[vMsg.equipPoint].SlotArray[vMsg.slotIndex] = vMsg.curDiamondId;
        }

        CEventManager.Instance.FireEvent<GC_DispatchEventList.GC_SearchFriend_Ret.GC_DiamondLevelUp_Ret>(EEventType.GAME_OBJECT_GC_DiamondLevelUp_Ret, vMsg);
    }

    /// <summary>
    /// Shows the line and sets its UILabel text. The property name comes from the client dictionary
    /// key built from nPropertyId. It is followed by a plus sign and the value formatted for that
    /// property type, with both parts wrapped in NGUI color tags. The optional "New" child is shown
    /// or hidden to match bIsNew.
    /// </summary>
    public void InitOnePropertyLine(Transform vTransform, Int32 nPropertyId, Int32 nValue, bool bIsNew)
    {
        vTransform.gameObject.SetActive(true);

        UILabel labelProperty = vTransform.GetComponent<UILabel>();

        StringBuilder sb = new StringBuilder();
        string propertyDesc = sb.Append("#{").Append(nPropertyId).Append("}").ToString();
        propertyDesc = StrDictionary.GetClientDictionaryString(propertyDesc);
        // Empties the builder so it can be reused for the label text.
        sb.Remove(0,sb.Length);
        sb.Append("[43596B]").Append(propertyDesc).Append("[-]").Append("[1851A6]").Append("+").Append(UIManager.GetAttrValueTxt(nValue, (EPropertyType)nPropertyId)).Append("[-]");

        Transform newFlag = vTransform.Find("New");

        if (bIsNew)
        {
            if (null != newFlag)
            {
                newFlag.gameObject.SetActive(true);
            }
        }
        else
        {
            if (null != newFlag)
            {
                newFlag.gameObject.SetActive(false);
            }
        }

        labelProperty.text = sb.ToString();

        sb = null;
    }

    /// <summary>
    /// Counts attribute ids that are not -1, since -1 marks an unused position. A null row gives 0.
    /// </summary>
    public int GetPropertyCount(Shark.Tab_DiamondBase vDiamondBase)
    {
        if (null == vDiamondBase)
        {
            return 0;
        }

        Int32 minPropertyCount = vDiamondBase.AttributeIDList.Count;

        int propertyCount = 0;
        for (int i = 0; i < minPropertyCount; ++i)
        {
            if (-1 != vDiamondBase.AttributeIDList[i])
            {
                propertyCount++;
            }
        }

        return propertyCount;
    }

    /// <summary>
    /// A null item maps to 0. Components 8 and 9 are offset by the item's ring index from the equip
    /// pack, so more than one ring-type item can have its own m_Data entry. Every other component
    /// is used as is.
    /// </summary>
    public Int32 AdjustEquipPoint(CItem vEquip)
    {
        if (null == vEquip)
        {
            return 0;
        }

        return (vEquip.GetEquipAttrTab.Component == 8 || vEquip.GetEquipAttrTab.Component == 9) ? (vEquip.GetEquipAttrTab.Component + GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipRingIdx(vEquip)) : (vEquip.GetEquipAttrTab.Component);
    }

    /// <summary>
    /// These three only forward the same message type under different event types; they change no
    /// stored state.
    /// </summary>
    public void MenPiao_Compound(GC_DispatchEventList.GC_SearchFriend_Ret.GC_NewCompound_Ret vMsg)
    {
        CEventManager.Instance.FireEvent< GC_DispatchEventList.GC_SearchFriend_Ret.GC_NewCompound_Ret>(EEventType.GAME_OBJECT_GC_NewCompound_Ret, vMsg);
    }

    public void Diamond_Compound(GC_DispatchEventList.GC_SearchFriend_Ret.GC_NewCompound_Ret vMsg)
    {
        CEventManager.Instance.FireEvent<GC_DispatchEventList.GC_SearchFriend_Ret.GC_NewCompound_Ret>(EEventType.GAME_OBJECT_DIAMOND_NormalCompound, vMsg);
    }

    public void PeiShi_Compound(GC_DispatchEventList.GC_SearchFriend_Ret.GC_NewCompound_Ret vMsg)
    {
        CEventManager.Instance.FireEvent<GC_DispatchEventList.GC_SearchFriend_Ret.GC_NewCompound_Ret>(EEventType.UI_PeiShi_ChengGong, vMsg);
    }

    //是否达到某种类型宝石的可以镶嵌的最大等级
    //比如igramine最大等级为5，则IGRAMINE-5 实体宝石已为最大等级
    public static bool IsDiamondMaxLevel(Shark.Tab_DiamondBase vDiamondBase)
    {
        if (null == vDiamondBase)
        {
            return false;
        }

        Shark.Tab_DiamondBase tabNextSynFumo = Shark.DataInstance<Shark.Tab_DiamondBase>.Instance.GetDataById(vDiamondBase.Id + 1);
        if (null != vDiamondBase)
        {
            if (null == tabNextSynFumo || false == tabNextSynFumo.IsOpen)
            {
                return true;
            }
        }

        return false;
    }
}

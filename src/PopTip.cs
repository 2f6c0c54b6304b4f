/*
 * Opens and closes the game's pop-up tip panels through one lazily created PopTip object. Most
 * public ToPop methods first store the tipped item, control or message on
 * GameManager.gameManager.PlayerDataPool, then pack layout values into a List<object> and pass it
 * to UIManager.ShowUI together with a private callback. When the panel is ready, the callback
 * looks it up with UIManager.GetUIByUIInfo, gets its script through
 * ComponetFactory.Inst.CheckAndCreateComponent, and calls Init with the list entries cast back in
 * the order they were added. Opening the item tip closes the equipment tip, and the reverse.
 * Static helpers classify auction items, count the days between two YYYYMMDD integers, and map
 * quality or level numbers to display values.
 */
using UnityEngine;
using System.Collections.Generic;
using Games.Item;
using Shark;
using Games.GlobeDefine;
using Games.LogicObj;
using Games;
using System;
using GC_SearchFriend_Ret = Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

//-----------------------------------------------------------------------
// PopTips involve all kinds of Tips during the game . 
// Star tip , Equip tip , Draw Attention tip ....
//------------------------------------------------------------------------
public class PopTip
{
    #region Instance

    // instance
    private static PopTip m_Instance = null;
    /// <summary>
    /// Creates the single PopTip on first read and returns that same object afterwards. The class
    /// has no other fields, so all shared state lives on GameManager rather than here.
    /// </summary>
    public static PopTip Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new PopTip();
            }
            return m_Instance;
        }
    }
    #endregion Instance

    /// <summary>
    /// Entry point for the player's own item. It records the clicked control and the item on
    /// PlayerDataPool and clears IsOtherTips, then picks a panel from the item's CommonItem and
    /// EquipAttr table rows. The parameter lists built later hold only layout and warehouse values,
    /// not the item, so the item reaches the panel only through the PlayerDataPool fields set here.
    /// Default indices of -1 are forwarded unchanged.
    /// </summary>
    public void ToPopItemTips(CItem item_pop, UIItemCtrl vItemCtrl, Vector3 pos = default(Vector3), bool nIsRight = true, bool bIsShowGetPath = false, bool bIsShowButton = true, int nWarehouseIndex = -1, int GuildWarehouseIndex = -1, bool IsStrengthenNextLevel = false, int TreasureWarehouseIndex = -1)
    {
        GameManager.gameManager.PlayerDataPool.ItemCtrl = vItemCtrl;
        GameManager.gameManager.PlayerDataPool.SetTipItemNoPop(item_pop);
        GameManager.gameManager.OtherPlayerData.IsOtherTips = false;
        Tab_CommonItem item_t = item_pop.GetCommonItemTab;
        Tab_EquipAttr equip_t = item_pop.GetEquipAttrTab;
        ToPopItemMsgBox(item_t, equip_t, pos, nIsRight, bIsShowGetPath, bIsShowButton, nWarehouseIndex, GuildWarehouseIndex, IsStrengthenNextLevel, TreasureWarehouseIndex);
    }

    //点击版本
    public void ToPopRuneItemTips(CItem item_pop, UIItemCtrl vItemCtrl = null, Vector3 pos = default(Vector3), bool bIsRight = true)
    {
        // Unlike ToPopItemTips, this leaves OtherPlayerData.IsOtherTips as it was. vItemCtrl
        // defaults to null and is stored as given.
        GameManager.gameManager.PlayerDataPool.ItemCtrl = vItemCtrl;
        GameManager.gameManager.PlayerDataPool.SetTipItemNoPop(item_pop);
        // Position first, then side. OnShowTipRuneTip reads them back as TipParam[0] and
        // TipParam[1].
        List<object> TipParam = new List<object>();
        TipParam.Add(pos);
        TipParam.Add(bIsRight);
        UIManager.ShowUI(EUI.TipRuneItem, OnShowTipRuneTip, TipParam);
    }

    /// <summary>
    /// Called when the rune tip panel has loaded. param[0] is the list built by ToPopRuneItemTips,
    /// and its two entries become InitItem's position and side. The work is skipped only when the
    /// panel or its script can't be obtained; bSuccess is not read.
    /// </summary>
    private void OnShowTipRuneTip(bool bSuccess, params object[] param)
    {
        UnityEngine.GameObject tipRuneItem = UIManager.GetUIByUIInfo(EUI.TipRuneItem);
        if (tipRuneItem != null)
        {
            TipRuneItem script = ComponetFactory.Inst.CheckAndCreateComponent<TipRuneItem>(tipRuneItem, true);
            if (script != null)
            {
                // A wrong order or type in the list makes the (Vector3) or (bool) unboxing throw
                // InvalidCastException.
                List<object> TipParam = param[0] as List<object>;
                script.InitItem((Vector3)TipParam[0], (bool)TipParam[1]);
            }
        }
    }

    /// <summary>
    /// 弹出碎片Tip
    /// </summary>
    /// <param name="item_pop"></param>
    /// <param name="pos"></param>
    /// <param name="bIsRight"></param>
    public void ToPopSuiCongTips(CItem item_pop, Vector3 pos = new Vector3(), bool bIsRight = true)
    {
        // Stores the item but, unlike ToPopRuneItemTips, leaves ItemCtrl untouched, so the last
        // stored control stays in place.
        GameManager.gameManager.PlayerDataPool.SetTipItemNoPop(item_pop);
        List<object> TipParam = new List<object>();
        TipParam.Add(pos);
        TipParam.Add(bIsRight);
        UIManager.ShowUI(EUI.TipSuiCong, OnShowTipSuiCongTip, TipParam);
    }

    /// <summary>
    /// Same shape as OnShowTipRuneTip, for the SuiCong panel. Entries 0 and 1 of ToPopSuiCongTips'
    /// list are the position and side.
    /// </summary>
    private void OnShowTipSuiCongTip(bool bSuccess, params object[] param)
    {
        UnityEngine.GameObject TipSuiCong = UIManager.GetUIByUIInfo(EUI.TipSuiCong);
        if (TipSuiCong != null)
        {
            TipSuiCong script = ComponetFactory.Inst.CheckAndCreateComponent<TipSuiCong>(TipSuiCong, true);
            if (script != null)
            {
                List<object> TipParam = param[0] as List<object>;
                script.InitItem((Vector3)TipParam[0], (bool)TipParam[1]);
            }
        }
    }

    /// <summary>
    /// 弹出玩家物品详情菜单
    /// </summary>
    /// <param name="item_pop"></param>
    public void ToPopOtherItemTips(ShowItem item_pop, UnityEngine.Vector3 pos = default(UnityEngine.Vector3), bool nIsRight = true, bool bIsShowGetPath = false)
    {
        // Equip takes priority: a ShowItem that has both Equip and ShenShouItem set gets the
        // normal item or equipment tip. A ShowItem with neither opens nothing.
        if (item_pop.Equip != null)
        {
            // ToPopItemTips and ToPopNewStarSoulEquipTip reset IsOtherTips to false, so the flag
            // follows whichever of these methods ran last. The ShowItem is kept both as OtherEquip
            // and through SetOtherTipEquip.
            GameManager.gameManager.OtherPlayerData.IsOtherTips = true;
            GameManager.gameManager.PlayerDataPool.TipItem = item_pop.Equip;
            GameManager.gameManager.PlayerDataPool.OtherEquip = item_pop;
            GameManager.gameManager.PlayerDataPool.SetOtherTipEquip(item_pop);
            Tab_CommonItem item_t = item_pop.Equip.GetCommonItemTab;
            Tab_EquipAttr equip_t = item_pop.Equip.GetEquipAttrTab;
            // Passes fixed values: buttons shown, no warehouse, guild warehouse or treasure
            // warehouse index (-1), and no next-level strengthening.
            ToPopItemMsgBox(item_t, equip_t, pos, nIsRight, bIsShowGetPath, true, -1, -1, false, -1);
        }
        else if (item_pop.ShenShouItem != null)
        {
            // The beast item goes through PlayerDataPool.TipShenShouEquipItem because
            // ToPopShenShouEquipTip takes no item argument. The call then sets buttons off, not
            // equipped, and unit id -1.
            GameManager.gameManager.PlayerDataPool.TipShenShouEquipItem = item_pop.ShenShouItem;
            ToPopShenShouEquipTip(pos, nIsRight, false, false, -1);
        }
   
    }

    /// <summary>
    /// 弹出获取途径
    /// </summary>
    /// <param name="nItemId"></param>
    /// <param name="pos"></param>
    public void ToPopGetPathTip(int nId, int nItemId = -1, UnityEngine.Vector3 pos = default(UnityEngine.Vector3), bool bIsRight = true)
    {
        // Packs id, item id, position and side in the order OpenIUOnCall_GetPath casts them back:
        // two ints, then a Vector3, then a bool.
        List<object> lstParam = new List<object>();
        lstParam.Add(nId);
        lstParam.Add(nItemId);
        lstParam.Add(pos);
        lstParam.Add(bIsRight);
    }
    //打开获取途径界面回调
    private void OpenIUOnCall_GetPath(bool bSucc, params object[] param)
    {
        // Returns quietly if the get-path panel or its PopTipGetPath script is unavailable.
        UnityEngine.GameObject go = UIManager.GetUIByUIInfo(EUI.PopTipGetPath);
        if (go == null)
        {
            return;
        }
        PopTipGetPath script = ComponetFactory.Inst.CheckAndCreateComponent<PopTipGetPath>(go, true);
        if (script == null)
        {
            return;
        }

        // param[0] must be the four-entry list. Any other order or type fails when the entries are
        // unboxed.
        List<object> lstParam = param[0] as List<object>;
        script.Init((int)lstParam[0], (int)lstParam[1], (Vector3)lstParam[2], (bool)lstParam[3]);

    }

    /// <summary>
    /// 弹出文本提示菜单
    /// </summary>
    /// <param name="msg"></param>
    /// <param name="nIsRight"></param>
    /// <param name="pos"></param>
    public void ToPopStrMsgTips(string msg, UnityEngine.Vector3 pos = default(UnityEngine.Vector3), bool nIsRight = true)
    {
        // The text is stored only in PlayerDataPool.StrMsgToPop. ToPopStrMsgBox receives msg but
        // passes only position and side to ShowPopStrMsgUI, so this field is the one place the
        // message is kept.
        GameManager.gameManager.PlayerDataPool.StrMsgBoxPos = pos;
        GameManager.gameManager.PlayerDataPool.StrMsgToPop = msg;
        ToPopStrMsgBox(msg, pos, nIsRight);
    }

    /// <summary>
    /// 弹出图谱提示菜单
    /// </summary>
    /// <param name="starPictureId"></param>
    /// <param name="nIsRight"></param>
    /// <param name="pos"></param>
    public void ToPopStarPictureTips(int starPictureId, UnityEngine.Vector3 pos = default(UnityEngine.Vector3), bool nIsRight = true)
    {
        // As with the text tip, the picture id is kept only on PlayerDataPool.
        // ShowPopStarPictureUI receives just position and side.
        GameManager.gameManager.PlayerDataPool.StarPictureBoxPos = pos;
        GameManager.gameManager.PlayerDataPool.StarPictureIdToPop = starPictureId;
        ToPopStarPictureBox(starPictureId, pos, nIsRight);
    }

    /// <summary>
    /// 弹出手工具预览信息
    /// </summary>
    /// <param name="nIsRight"></param>
    /// <param name="pos"></param>
    public void ToPopEquipHandMadeTips(int equipid, bool haveStr, int LockType, UnityEngine.Vector3 pos = default(UnityEngine.Vector3), bool nIsRight = true)
    {
    }

    /// <summary>
    /// 弹出帮派成员职业选项
    /// </summary>
    /// <param name="guildMember"></param>
    /// <param name="pos"></param>
    public void ToPopGuildCreatorTip(GuildMemberUnit guildMember, UnityEngine.Vector3 pos)
    {
        // guildMember and pos become param[0] and param[1] of ShowGuildCreatorTip, which casts
        // them in that order.
        UIManager.ShowUI(EUI.GuildCreatorTip, ShowGuildCreatorTip, guildMember, pos);
    }

    /// <summary>
    /// 弹出打造强化预览信息
    /// </summary>
    /// <param name="nIsRight"></param>
    /// <param name="pos"></param>
    public void ToPopEquipHandMadeStrTips(int equipid, bool haveStr, int LockType, UnityEngine.Vector3 pos = default(UnityEngine.Vector3), bool nIsRight = true)
    {
    }

    /// <summary>
    /// 弹出手工具缺少的物品
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="pos"></param>
    public void ToPopHandMadeLostItemTips(int itemId, UnityEngine.Vector3 pos = default(UnityEngine.Vector3))
    {
        // The id and position are stored on PlayerDataPool before ShowHandMadeLostItem is called
        // with the same values.
        GameManager.gameManager.PlayerDataPool.HandMadeLostItemId = itemId;
        GameManager.gameManager.PlayerDataPool.HandMadeLostItemPos = pos;
        ShowHandMadeLostItem(itemId, pos);
    }

    /// <summary>
    /// The five skill tip methods all open the same TipStarSoulSkill panel. They differ only in
    /// which static TipStarSoulSkill handler runs on load and in the arguments passed to it.
    /// </summary>
    public void ToPopStarSoulSkillTips(int nId, bool bIsRight, UnityEngine.Vector3 pos, GameObject go)
    {
        UIManager.ShowUI(EUI.TipStarSoulSkill, TipStarSoulSkill.OnOpenStarSoulSkillTip, nId, bIsRight, pos, go);
    }

    /// <summary>
    /// Only this variant passes SkillId, placed between nId and bIsRight, so its handler receives
    /// one more argument than the other four.
    /// </summary>
    public void ToPopBloddSkillTips(int nId, int SkillId, bool bIsRight, UnityEngine.Vector3 pos, GameObject go)
    {
        UIManager.ShowUI(EUI.TipStarSoulSkill, TipStarSoulSkill.OnOpenBloodSkillTip, nId, SkillId, bIsRight, pos, go);
    }

    public void ToPopNormalBloodSkilLTips(int nId, bool bIsRight, UnityEngine.Vector3 pos, GameObject go)
    {
        UIManager.ShowUI(EUI.TipStarSoulSkill, TipStarSoulSkill.OnOpenBloodNoSkillTip, nId, bIsRight, pos, go);
    }

    public void ToPopNormalPassiveSkillTips(int nId, bool bIsRight, UnityEngine.Vector3 pos, GameObject go)
    {
        UIManager.ShowUI(EUI.TipStarSoulSkill, TipStarSoulSkill.OnOpenNormalPassiceSkill, nId, bIsRight, pos, go);
    }

    public void ToPopShenShouPassiveSkillTips(int nId, bool bIsRight, UnityEngine.Vector3 pos, GameObject go)
    {
        UIManager.ShowUI(EUI.TipStarSoulSkill, TipStarSoulSkill.OnOpenShenShouSkill, nId, bIsRight, pos, go);
    }

    /// <summary>
    /// Routes to a panel by item class. The id test uses integer division: for example 35001234 /
    /// 10000000 gives 3. Every id in the same ten-million block is compared with ClassItem_JuHun,
    /// and a match opens the JuHun tip without GetItemType running.
    /// </summary>
    private void ToPopItemMsgBox(Tab_CommonItem itemT, Tab_EquipAttr equipT, Vector3 pos, bool nIsRight, bool bIsShowGetPath, bool bIsShowButton, int nWarehouseIndex, int GuildWarehouseIndex, bool IsStrengthenNextLevel, int TreasureWarehouseIndex)
    {
        if (itemT.Id / 10000000 == (int)EClass.ClassItem_JuHun)
        {
            ShowPopJuHunItemUI(pos, nIsRight);
            return;
        }
        // ItemBox opens the item panel, while EquipmentBox and LegendEquipBox share the equipment
        // panel. bIsShowGetPath goes only to the item panel, and IsStrengthenNextLevel only to the
        // equipment panel.
        PopType pop_type = GetItemType(itemT, equipT);
        if (pop_type == PopType.ItemBox)
        {
            ShowPopItemUI(pos, nIsRight, bIsShowGetPath, bIsShowButton, nWarehouseIndex, GuildWarehouseIndex, TreasureWarehouseIndex);
        }
        else if (pop_type == PopType.EquipmentBox)
        {
            ShowPopEquipUI(pos, nIsRight, bIsShowButton, nWarehouseIndex, GuildWarehouseIndex, IsStrengthenNextLevel, TreasureWarehouseIndex);
        }
        else if (pop_type == PopType.LegendEquipBox)
        {
            ShowPopEquipUI(pos, nIsRight, bIsShowButton, nWarehouseIndex, GuildWarehouseIndex, IsStrengthenNextLevel, TreasureWarehouseIndex);
        }
        else if ((pop_type == PopType.Invalid) || (pop_type == PopType.None))
        {
            // None comes from a null CommonItem row, and Invalid from an item whose class is
            // ClassItem_Normal. Both open nothing.
            Debug.LogWarning("PopTip.ToPopMsgBox pop_type is Invalid or None .");
            return;
        }
        else
        {
            // Reached only if GetItemType returns a PopType other than the four handled above; its
            // shown branches never do.
            Debug.LogError("UIBagCtrl : PopType is NoType ! Error .");
        }
    }

    /// <summary>
    /// 弹出文本信息窗口
    /// </summary>
    /// <param name="msg"></param>
    /// <param name="pos"></param>
    /// <param name="nIsRight"></param>
    private void ToPopStrMsgBox(string msg, Vector3 pos, bool nIsRight)
    {
        ShowPopStrMsgUI(pos, nIsRight);
    }

    /// <summary>
    /// 弹出图谱提示菜单
    /// </summary>
    /// <param name="starPictureId"></param>
    /// <param name="pos"></param>
    /// <param name="nIsRight"></param>
    private void ToPopStarPictureBox(int starPictureId, Vector3 pos, bool nIsRight)
    {
        ShowPopStarPictureUI(pos, nIsRight);
    }

    /// <summary>
    /// Classifies by CommonItem.ClassID. Any class other than Equip or Normal gives ItemBox. Equip
    /// gives LegendEquipBox when the EquipAttr component is WeaponDriver or WeaponBody, and
    /// EquipmentBox otherwise. Normal falls through to the last branch and gives Invalid. For
    /// example, an Equip row whose component is WeaponBody yields LegendEquipBox, and a null itemT
    /// returns None before any class check.
    /// </summary>
    public PopType GetItemType(Tab_CommonItem itemT, Tab_EquipAttr equipT)
    {
        if (itemT == null)
        {
            Debug.LogWarning("UIBagCtrl : No Item .");
            return PopType.None;
        }
        if ((itemT.ClassID != (int)EClass.ClassItem_Equip) && (itemT.ClassID != (int)EClass.ClassItem_Normal))
        {
            // just unreal Item
            return PopType.ItemBox;
        }
        else if (itemT.ClassID == (int)EClass.ClassItem_Equip)
        {
            // equipment and legend equipment
            if (equipT == null)
            {
                Debug.LogError("UIBagCtrl : Tab_EquipAttr is Empty ." + itemT.Id.ToString());
            }
            if ((equipT.Component == (int)EquipComponentType.WeaponDriver) ||
                (equipT.Component == (int)EquipComponentType.WeaponBody))
            {
                // 武器驱动器 武器本体
                return PopType.LegendEquipBox;
            }
            else
            {
                return PopType.EquipmentBox;
            }
        }
        else
        {
            Debug.LogError("UIBagCtrl : ItemType is Error .");
            return PopType.Invalid;
        }
    }

    /// <summary>
    /// Seven entries in the order OnShowPopItemUI casts them: position, side, get-path flag, button
    /// flag, then the warehouse, guild warehouse and treasure warehouse indices.
    /// </summary>
    private void ShowPopItemUI(Vector3 pos, bool nIsRight, bool bIsGetPath, bool bIsShowButton, int nWarehouseIndex, int GuildWarehouseIndex, int TreasureWarehouse)
    {
        List<object> lstParam = new List<object>();
        lstParam.Add(pos);
        lstParam.Add(nIsRight);
        lstParam.Add(bIsGetPath);
        lstParam.Add(bIsShowButton);
        lstParam.Add(nWarehouseIndex);
        lstParam.Add(GuildWarehouseIndex);
        lstParam.Add(TreasureWarehouse);
        UIManager.ShowUI(EUI.TipItem, OnShowPopItemUI, lstParam);
    }
    /// <summary>
    /// Returns at once when loading failed. Otherwise it initializes the item panel from the
    /// seven-entry list and then closes any open TipEquip panel, so the item and equipment tips are
    /// not shown together.
    /// </summary>
    public void OnShowPopItemUI(bool bSuccess, params object[] param)
    {
        if (!bSuccess)
        {
            return;
        }
        UnityEngine.GameObject TipItem = UIManager.GetUIByUIInfo(EUI.TipItem);
        if (TipItem != null)
        {
            PopTipItem script = ComponetFactory.Inst.CheckAndCreateComponent<PopTipItem>(TipItem, true);
            if (script != null)
            {
                List<object> lstParam = param[0] as List<object>;
                script.Init((Vector3)lstParam[0], (bool)lstParam[1], (bool)lstParam[2], (bool)lstParam[3],
                    (int)lstParam[4], (int)lstParam[5], (int)lstParam[6]);
            }
        }
        // Uses GetComponent rather than CheckAndCreateComponent, so a TipEquip panel without a
        // TipEquip script is left open.
        GameObject TipEquipPanel = UIManager.GetUIByUIInfo(EUI.TipEquip);
        if (TipEquipPanel != null)
        {
            TipEquip tempTip = TipEquipPanel.GetComponent<TipEquip>();
            if (tempTip != null)
            {
                tempTip.ClosePopEquipUI();
            }
        }
    }

    /// <summary>
    /// Counterpart of OnShowPopItemUI. It fills the PopTipEquip panel from ShowPopEquipUI's list
    /// (position, side, button flag, warehouse index, guild warehouse index, next-level flag,
    /// treasure warehouse index) and then closes the TipItem panel.
    /// </summary>
    public void OnShowPopEquipUI(bool bSuccess, params object[] param)
    {
        if (!bSuccess)
        {
            return;
        }
        List<object> lstParam = param[0] as List<object>;
        UnityEngine.GameObject TipEquip = UIManager.GetUIByUIInfo(EUI.PopTipEquip);
        if (TipEquip != null)
        {
            TipEquip script = ComponetFactory.Inst.CheckAndCreateComponent<TipEquip>(TipEquip, true);
            if (script != null)
            {
                script.Init((Vector3)lstParam[0], (bool)lstParam[1], (bool)lstParam[2], (int)lstParam[3],
                    (int)lstParam[4], (bool)lstParam[5], (int)lstParam[6]);
            }
        }
        // The TipEquip variable is reused here to hold the item panel, whose PopTipItem script is
        // told to close.
        TipEquip = UIManager.GetUIByUIInfo(EUI.TipItem);
        if (TipEquip != null)
        {
            PopTipItem script = ComponetFactory.Inst.CheckAndCreateComponent<PopTipItem>(TipEquip, true);
            if (script != null)
            {
                script.ClosePopItemUI();
            }
        }
    }

    private void ShowPopJuHunItemUI(Vector3 pos, bool nIsRight)
    {
        // pos and nIsRight are passed directly instead of in a list, so OnShowPopJuHunItemUI reads
        // them as param[0] and param[1], not from a nested list.
        UIManager.ShowUI(EUI.TipJuHunItem, OnShowPopJuHunItemUI, pos, nIsRight);
    }

    public void OnShowPopJuHunItemUI(bool bSuccess, params object[] param)
    {
        if (!bSuccess)
        {
            return;
        }
        UnityEngine.GameObject TipJuHunItem = UIManager.GetUIByUIInfo(EUI.TipJuHunItem);
        if (TipJuHunItem != null)
        {
            TipJuHunItem script = ComponetFactory.Inst.CheckAndCreateComponent<TipJuHunItem>(TipJuHunItem, true);
            if (script != null)
            {
                // Casts param[0] and param[1] directly, matching the two loose arguments
                // ShowPopJuHunItemUI gives ShowUI.
                script.InitItem((Vector3)param[0], (bool)param[1]);
            }
        }
    }

    private void ShowPopStrMsgUI(Vector3 pos, bool nIsRight)
    {
        // Uses the ShowUI overload that returns a bool and takes no callback. The panel is then
        // positioned in the same call, and a false result leaves it untouched.
        if (!UIManager.ShowUI(EUI.PopTipStrMsg))
        {
            return;
        }
        UnityEngine.GameObject strMsg = UIManager.GetUIByUIInfo(EUI.PopTipStrMsg);
        if (strMsg == null)
        {
            return;
        }
        // localPosition is set first, and then the PopStrMsg script's UpdatePosition is called.
        strMsg.transform.localPosition = pos;
        PopStrMsg script = ComponetFactory.Inst.CheckAndCreateComponent<PopStrMsg>(strMsg, true);
        script.UpdatePosition();
    }

    private void ShowPopStarPictureUI(Vector3 pos, bool nIsRight)
    {
        if (!UIManager.ShowUI(EUI.PopTipStarPicture))
        {
            return;
        }
        UnityEngine.GameObject go = UIManager.GetUIByUIInfo(EUI.PopTipStarPicture);
        if (go == null)
        {
            return;
        }
        // A panel that is already active keeps its current position: the new pos and
        // UpdatePosition are both skipped.
        if (go.activeSelf)
        {
            // if opend , return reopen .
            return;
        }
        go.transform.localPosition = pos;
        // Unlike the text tip above, this uses GetComponent, so the panel must already carry a
        // PopTipStarPicture script.
        PopTipStarPicture script = go.GetComponent<PopTipStarPicture>();
        script.UpdatePosition();
    }

    private void ShowPopEquipUI(Vector3 pos, bool nIsRight, bool bIsShowButton, int nWarehouseIndex, int GuildWarehouseIndex, bool IsStrengthenLevelNext, int TreasureWarehouseIndex)
    {
        // Seven entries in the order OnShowPopEquipUI casts them. Note that the next-level flag
        // sits at index 5, between the guild and treasure warehouse indices.
        List<object> lstParam = new List<object>();
        lstParam.Add(pos);
        lstParam.Add(nIsRight);
        lstParam.Add(bIsShowButton);
        lstParam.Add(nWarehouseIndex);
        lstParam.Add(GuildWarehouseIndex);
        lstParam.Add(IsStrengthenLevelNext);
        lstParam.Add(TreasureWarehouseIndex);
        UIManager.ShowUI(EUI.PopTipEquip, OnShowPopEquipUI, lstParam);
    }

    /// <summary>
    /// Opens the detail panel with a callback that calls UpdatePosition(true) once the panel is
    /// loaded. The overload that takes a Vector3 sets localPosition instead and never calls
    /// UpdatePosition.
    /// </summary>
    public void ShowPopPlayerDetailUI()
    {
        // 1.  Ui show .
        UIManager.ShowUI(EUI.PopTipPlayerDetail, OpenUIOnCall_PlayerDetial);
    }
    //打开玩家详情懒加载界面
    void OpenUIOnCall_PlayerDetial(bool bSync, object[] vParam)
    {
        // bSync and vParam are not read; only whether the panel can be found decides if
        // UpdatePosition runs.
        UnityEngine.GameObject strMsg = UIManager.GetUIByUIInfo(EUI.PopTipPlayerDetail);
        if (strMsg == null)
        {
            return;
        }
        PlayerDetailLogic script = ComponetFactory.Inst.CheckAndCreateComponent<PlayerDetailLogic>(strMsg, true);
        script.UpdatePosition(true);
    }

    //带参数的有上下之分
    public void ShowPopPlayerDetailUI(Vector3 pos)
    {
        // Returns early when ShowUI reports failure or the panel can't be found. Otherwise only
        // the panel's local position changes.
        if (!UIManager.ShowUI(EUI.PopTipPlayerDetail))
        {
            return;
        }
        UnityEngine.GameObject strMsg = UIManager.GetUIByUIInfo(EUI.PopTipPlayerDetail);
        if (strMsg == null)
        {
            return;
        }
        strMsg.transform.localPosition = pos;
    }

    #region 帮派菜单
    public void ShowPopGuildMemberUI(UnityEngine.Vector3 pos, bool nIsRight, GC_SearchFriend_Ret.SMDGuildMember guildmember)
    {
        // The lambda captures pos, nIsRight and guildmember, so nothing is packed into a parameter
        // list. On load it first fires Click_GuildMember with the member, then positions the panel
        // and calls UpdatePosition with the side flag.
        UIManager.ShowUI(EUI.GuildMemberPopTip, (bool bSync, object[] vParams) =>
        {
            CEventManager.Instance.FireEvent<GC_SearchFriend_Ret.SMDGuildMember>(EEventType.Click_GuildMember, guildmember);
            UnityEngine.GameObject strMsg = UIManager.GetUIByUIInfo(EUI.GuildMemberPopTip);
            // If the panel can't be found, the event has already fired but no positioning happens.
            if (strMsg == null)
            {
                return;
            }
            strMsg.transform.localPosition = pos;
            GuildMemberPopTip script = ComponetFactory.Inst.CheckAndCreateComponent<GuildMemberPopTip>(strMsg, true);
            script.UpdatePosition(nIsRight);
            return;

        });

    }
    //传递参数这样做避免界面加载时与抛事件时出现时序问题
    void SetClickGuildMeberEvent(GC_SearchFriend_Ret.SMDGuildMember guildmember)
    {
        CEventManager.Instance.FireEvent<GC_SearchFriend_Ret.SMDGuildMember>(EEventType.Click_GuildMember, guildmember);
    }
    void SetClickGuildGroupMemberEvent(bool mSync, object[] mPram)
    {
        // mPram[0] is the guildMember that ShowPopGuildGroupMemberUI passes to ShowUI. A value of
        // any other type throws InvalidCastException here.
        GC_SearchFriend_Ret.SMDGuildMember guildMebmer = (GC_SearchFriend_Ret.SMDGuildMember)mPram[0];

        CEventManager.Instance.FireEvent<GC_SearchFriend_Ret.SMDGuildMember>(EEventType.Click_GuildGroupMember, guildMebmer);
    }
    public void ShowPopGuildGroupMemberUI(UnityEngine.Vector3 pos, bool nIsRight, GC_SearchFriend_Ret.SMDGuildMember guildMember)
    {
        // The event fires from the load callback, while the panel is positioned here after ShowUI
        // returns true. A false result skips positioning.
        if (!UIManager.ShowUI(EUI.GuildGroupMemTip, SetClickGuildGroupMemberEvent, guildMember))
        {
            return;
        }
        UnityEngine.GameObject strMsg = UIManager.GetUIByUIInfo(EUI.GuildGroupMemTip);
        if (strMsg == null)
        {
            return;
        }
        strMsg.transform.localPosition = pos;
        GuildGroupMemTip script = ComponetFactory.Inst.CheckAndCreateComponent<GuildGroupMemTip>(strMsg, true);

    }
        #endregion

    /// <summary>
    /// 关闭物品装备详情菜单和Tips
    /// </summary>
    public void ClosePopEquipUI()
    {
        // Closes nothing if the TipEquip panel is absent or lacks a TipEquip script; otherwise the
        // script does the closing.
        UnityEngine.GameObject TipEquip = UIManager.GetUIByUIInfo(EUI.TipEquip);
        if (TipEquip == null) { return; }

        TipEquip popTipEquip = TipEquip.GetComponent<TipEquip>();
        if (popTipEquip == null) { return; }

        popTipEquip.ClosePopEquipUI();
    }

    public void ClosePopItemUI()
    {
        UnityEngine.GameObject TipItemPanel = UIManager.GetUIByUIInfo(EUI.TipItem);
        if (TipItemPanel == null)
        {
            return;
        }
        // Goes through CheckAndCreateComponent like the open callbacks, whereas ClosePopEquipUI
        // and ClosePopStarPictureUI use GetComponent and stop when it returns null.
        PopTipItem popTipItem = ComponetFactory.Inst.CheckAndCreateComponent<PopTipItem>(TipItemPanel, true);
        if (popTipItem == null) { return; }
        popTipItem.ClosePopItemUI();
    }
    /// <summary>
    /// 关闭precaution菜单
    /// </summary>
    public void ClosePopStrMsgUI()
    {
        UnityEngine.GameObject Tab = UIManager.GetUIByUIInfo(EUI.PopTipStrMsg);
        if (Tab == null)
        {
            return;
        }
        // Same lookup as ShowPopStrMsgUI. The null check on the script gives the same result as no
        // panel: nothing is closed.
        PopStrMsg script = ComponetFactory.Inst.CheckAndCreateComponent<PopStrMsg>(Tab, true);
        if (script == null)
        {
            return;
        }
        script.ClosePopStrMsgUI();
    }
    /// <summary>
    /// 关闭图谱提示菜单
    /// </summary>
    public void ClosePopStarPictureUI()
    {
        UnityEngine.GameObject Tab = UIManager.GetUIByUIInfo(EUI.PopTipStarPicture);
        if (Tab == null)
        {
            return;
        }
        // GetComponent, as in ShowPopStarPictureUI, so only a panel already carrying
        // PopTipStarPicture is closed.
        PopTipStarPicture script = Tab.GetComponent<PopTipStarPicture>();
        if (script == null)
        {
            return;
        }
        script.ClosePopStarPictureUI();
    }

    private void ShowHandMadePreLook(bool mSync, object[] mPram)
    {
    }

    private void ShowGuildCreatorTip(bool bSuccess, object[] param)
    {
        if (!bSuccess)
        {
            return;
        }
        UnityEngine.GameObject tipGuildCreator = UIManager.GetUIByUIInfo(EUI.GuildCreatorTip);
        if (tipGuildCreator == null)
        {
            return;
        }
        // The panel is positioned from param[1] before Init. Then the member from param[0] is
        // handed to Init and UpdatePosition(true) runs, matching the two arguments
        // ToPopGuildCreatorTip gives ShowUI.
        tipGuildCreator.transform.localPosition = (Vector3)param[1];
        GuildCretorTip script = ComponetFactory.Inst.CheckAndCreateComponent<GuildCretorTip>(tipGuildCreator, true);
        if (script == null)
        {
            return;
        }
        script.Init((GuildMemberUnit)param[0]);
        script.UpdatePosition(true);
    }

    private void ShowHandMadeStrPreLook(bool mSync, object[] mPram)
    {
    }



    private void ShowHandMadeLostItem(int itemId, UnityEngine.Vector3 pos)
    {
    }

    #region 拍卖系统使用
    /// <summary>
    /// 拍卖栏使用 显示ShowItemBtn
    /// </summary>
    /// <param name="vItem"></param>
    /// <param name="eType"></param>
    public void ToPopAuctionItemTip(object vItem, EAuctionItemType eType)
    {
        // Stores the raw item, its broad auction type, and a control value of -1 on
        // PlayerDataPool, and the chosen EAuctionItemType on AuctionManager. It then asks
        // AuctionManager for a recommended price by item id. vItem must match eType: BenYuan
        // expects SMDBenYuanItemUnit, Normal a CItem, and JieYuan SMDJieYuanItemUnit. An `as` cast
        // to the wrong type yields null, and reading its id then throws NullReferenceException.
        // Any other eType requests no price.
        GameManager.gameManager.PlayerDataPool.TipAuctionItem = vItem;
        GameManager.gameManager.PlayerDataPool.AuctionItemType = (int)GetAuctionItemType(vItem, eType);
        // -1 here, where ToPopAuctionItemTipBtSate stores the auction item's State instead.
        GameManager.gameManager.PlayerDataPool.AuctionUIControl = -1;
        GameManager.gameManager.AuctionManager.TipAuctionItemType = eType;
        if (eType == EAuctionItemType.EAuctionItemType_BenYuan)
        {
            GC_SearchFriend_Ret.SMDBenYuanItemUnit Item = vItem as GC_SearchFriend_Ret.SMDBenYuanItemUnit;
            GameManager.gameManager.AuctionManager.GetItemRecommendPrice(Item.Id);
        }
        else if (eType == EAuctionItemType.EAuctionItemType_Normal)
        {
            Games.Item.CItem Item = vItem as Games.Item.CItem;
            GameManager.gameManager.AuctionManager.GetItemRecommendPrice(Item.ItemId);
        }
        else if (eType == EAuctionItemType.EAuctionItemType_JieYuan)
        {
            GC_SearchFriend_Ret.SMDJieYuanItemUnit Item = vItem as GC_SearchFriend_Ret.SMDJieYuanItemUnit;
            GameManager.gameManager.AuctionManager.GetItemRecommendPrice(Item.Id);
        }
    }
    /// <summary>
    /// 拍卖栏使用 显示按状态隐藏ShowItemBtn
    /// </summary>
    /// <param name="vItem"></param>
    /// <param name="eType"></param>
    public void ToPopAuctionItemTipBtSate(object vItem, Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionItem vAuctionItem, EAuctionItemType eType)
    {
        GameManager.gameManager.PlayerDataPool.TipAuctionItem = vItem;
        GameManager.gameManager.PlayerDataPool.AuctionItemType = (int)GetAuctionItemType(vItem, eType);
        // The only difference from ToPopAuctionItemTip is that AuctionUIControl takes
        // vAuctionItem.State instead of -1, so vAuctionItem must not be null.
        GameManager.gameManager.PlayerDataPool.AuctionUIControl = vAuctionItem.State;
        GameManager.gameManager.AuctionManager.TipAuctionItemType = eType;
        if (eType == EAuctionItemType.EAuctionItemType_BenYuan)
        {
            GC_SearchFriend_Ret.SMDBenYuanItemUnit Item = vItem as GC_SearchFriend_Ret.SMDBenYuanItemUnit;
            GameManager.gameManager.AuctionManager.GetItemRecommendPrice(Item.Id);
        }
        else if (eType == EAuctionItemType.EAuctionItemType_Normal)
        {
            Games.Item.CItem Item = vItem as Games.Item.CItem;
            GameManager.gameManager.AuctionManager.GetItemRecommendPrice(Item.ItemId);
        }
        else if (eType == EAuctionItemType.EAuctionItemType_JieYuan)
        {
            GC_SearchFriend_Ret.SMDJieYuanItemUnit Item = vItem as GC_SearchFriend_Ret.SMDJieYuanItemUnit;
            GameManager.gameManager.AuctionManager.GetItemRecommendPrice(Item.Id);
        }
    }

    public static GameDefine_Globe.EAuctionItemType GetAuctionItemType(object vAcutionItem, EAuctionItemType eType)
    {

        // BenYuan and JieYuan always count as Equip. Normal is Equip or Item depending on
        // CItem.IsEquipMent(), and any other eType is Item.
        if (eType == EAuctionItemType.EAuctionItemType_BenYuan)
        {
            return GameDefine_Globe.EAuctionItemType.EAuctionItemType_Equip;
        }
        else if (eType == EAuctionItemType.EAuctionItemType_JieYuan)
        {
            return GameDefine_Globe.EAuctionItemType.EAuctionItemType_Equip;
        }
        else if (eType == EAuctionItemType.EAuctionItemType_Normal)
        {
            // For Normal the object must be a CItem, because the `as` result is used without a
            // null check.
            if ((vAcutionItem as CItem).IsEquipMent())
            {
                return GameDefine_Globe.EAuctionItemType.EAuctionItemType_Equip;
            }
            else
            {
                return GameDefine_Globe.EAuctionItemType.EAuctionItemType_Item;
            }
        }
        else
        {
            return GameDefine_Globe.EAuctionItemType.EAuctionItemType_Item;
        }
    }

    public static GameDefine_Globe.EAuctionItemType GetAuctionItemType(Tab_CommonItem itemT, Tab_EquipAttr equipT, CItem pop_item)
    {

        // The result depends only on pop_item.IsEquipMent(); itemT and equipT are not read, so
        // pop_item must not be null.
        if (pop_item.IsEquipMent())
        {
            return GameDefine_Globe.EAuctionItemType.EAuctionItemType_Equip;
        }
        else
        {
            return GameDefine_Globe.EAuctionItemType.EAuctionItemType_Item;
        }
    }

    #region 竞拍
    /// <summary>
    /// 计算竞拍得失事件
    /// </summary>
    /// <param name="nNowTime"></param>
    /// <param name="nBuyTime"></param>
    /// <returns></returns>
    public static int GetDealCD(int nNowTime, int nBuyTime)
    {
        // Each int is read as YYYYMMDD: /10000 gives the year, %10000/100 the month (the two
        // middle digits), and the last two digits give the day. A month or day outside the
        // calendar makes the DateTime constructor throw ArgumentOutOfRangeException.
        int NowY = nNowTime / 10000;
        int NowM = nNowTime % 10000 / 100;
        int NowD = nNowTime % 10000 % 100;
        DateTime Now = new DateTime(NowY, NowM, NowD);
        int BuyY = nBuyTime / 10000;
        int BuyM = nBuyTime % 10000 / 100;
        int BuyD = nBuyTime % 10000 % 100;
        DateTime BuyT = new DateTime(BuyY, BuyM, BuyD);

        TimeSpan ts1 = new TimeSpan(Now.Ticks);
        TimeSpan ts2 = new TimeSpan(BuyT.Ticks);
        // Duration makes the span non-negative, so swapping nNowTime and nBuyTime gives the same
        // count. Both dates fall at midnight, so Days is the exact whole-day difference.
        TimeSpan ts = ts1.Subtract(ts2).Duration();

        return ts.Days;
    }
    /// <summary>
    /// 获取拍卖背景
    /// </summary>
    /// <param name="nQuality"></param>
    /// <returns></returns>
    public static string GetQualityBg(int nQuality)
    {
        string strName = string.Empty;
        // Qualities 0 through 6 build a name from nQuality - 1; for example, quality 3 gives
        // "tipicon_02". Any other quality returns string.Empty.
        if (nQuality >= 0 && nQuality < 7)
        {
            strName = "tipicon_0" + (nQuality - 1);
        }
        return strName;
    }
    #endregion

    #endregion

    #region 天女物品系统
    public void ToPopBenYuanItemTip( Vector3 pos, bool bIsRight ,bool bIsGetPath)
    {
        // No item is passed; only position, side and get-path flag are packed, in the order
        // OnShowTipBenYuanItem casts them back.
        List<object> TipParam = new List<object>();
        TipParam.Add(pos);
        TipParam.Add(bIsRight);
        TipParam.Add(bIsGetPath);
        UIManager.ShowUI(EUI.TipBenYuanItem, OnShowTipBenYuanItem, TipParam);
    }
    private void OnShowTipBenYuanItem(bool bSuccess, params object[] param)
    {
        // Unlike the TeZhi and JieYuan item callbacks, this one returns when loading failed.
        if (!bSuccess) { return; }
        List<object> lst = param[0] as List<object>;
        UnityEngine.GameObject TipBenYuanItem = UIManager.GetUIByUIInfo(EUI.TipBenYuanItem);
        if (TipBenYuanItem != null)
        {
            TipBenYuanItem script = ComponetFactory.Inst.CheckAndCreateComponent<TipBenYuanItem>(TipBenYuanItem, true);
            if (script != null)
            {
                script.Init((Vector3)lst[0], (bool)lst[1], (bool)lst[2]);
            }
        }
    }
    #endregion

    #region 星帐物品系统
    public void ToPopXingZhangItemTip(Vector3 pos, bool bIsRight, bool bIsGetPath)
    {
        // Same three entries as the BenYuan item tip, read back by OnShowTipXingZhangItem as
        // position, side and get-path flag.
        List<object> TipParam = new List<object>();
        TipParam.Add(pos);
        TipParam.Add(bIsRight);
        TipParam.Add(bIsGetPath);
        UIManager.ShowUI(EUI.TipXingZhangItem, OnShowTipXingZhangItem, TipParam);
    }
    private void OnShowTipXingZhangItem(bool bSuccess, params object[] param)
    {
        if (!bSuccess) { return; }
        List<object> lst = param[0] as List<object>;
        // The local is named TipBenYuanItem but holds the XingZhang panel and gets a
        // TipXingZhangItem script.
        UnityEngine.GameObject TipBenYuanItem = UIManager.GetUIByUIInfo(EUI.TipXingZhangItem);
        if (TipBenYuanItem != null)
        {
            TipXingZhangItem script = ComponetFactory.Inst.CheckAndCreateComponent<TipXingZhangItem>(TipBenYuanItem, true);
            if (script != null)
            {
                script.Init((Vector3)lst[0], (bool)lst[1], (bool)lst[2]);
            }
        }
    }
    #endregion

    #region 特质物品系统
    public void ToPopTeZhiItemTip(int nItemId, Vector3 pos, bool bIsRight)
    {
        // Unlike the BenYuan and XingZhang tips, the item id travels in the list, first, ahead of
        // position and side.
        List<object> TipParam = new List<object>();
        TipParam.Add(nItemId);
        TipParam.Add(pos);
        TipParam.Add(bIsRight);
        UIManager.ShowUI(EUI.TipTeZhiItem, OnShowTipTeZhiItem, TipParam);
    }
    private void OnShowTipTeZhiItem(bool bSuccess, params object[] param)
    {
        List<object> lst = param[0] as List<object>;
        UnityEngine.GameObject TipTeZhiItem = UIManager.GetUIByUIInfo(EUI.TipTeZhiItem);
        if (TipTeZhiItem != null)
        {
            TipTeZhiItem script = ComponetFactory.Inst.CheckAndCreateComponent<TipTeZhiItem>(TipTeZhiItem, true);
            if (script != null)
            {
                // The int, Vector3 and bool are unboxed from TipParam[0], [1] and [2], the order
                // ToPopTeZhiItemTip added them.
                script.Init((int)lst[0], (Vector3)lst[1], (bool)lst[2]);
            }
        }
    }
    public void ToPopNewStarSoulEquipTip(CItem vItem, UIItemCtrl vCtrl, Vector3 pos, bool bIsRight, bool bIsShowBtn, int OtherXingHunLvl, List<XingHunData.TeZhiAttr> mTeZhiAttrList, int nAllTeZhiStrengthLvl)
    {
        // Sets the same three shared fields as ToPopItemTips, and also passes the CItem itself as
        // the first list entry. After it come position, side, button flag, OtherXingHunLvl, the
        // TeZhi attribute list and nAllTeZhiStrengthLvl.
        GameManager.gameManager.PlayerDataPool.ItemCtrl = vCtrl;
        GameManager.gameManager.PlayerDataPool.SetTipItemNoPop(vItem);
        GameManager.gameManager.OtherPlayerData.IsOtherTips = false;
        List<object> TipParam = new List<object>();
        TipParam.Add(vItem);
        TipParam.Add(pos);
        TipParam.Add(bIsRight);
        TipParam.Add(bIsShowBtn);
        TipParam.Add(OtherXingHunLvl);
        TipParam.Add(mTeZhiAttrList);
        TipParam.Add(nAllTeZhiStrengthLvl);
        UIManager.ShowUI(EUI.TipNewStarSoul, OnShowTipNewStarSoulEquip, TipParam);
    }
    private void OnShowTipNewStarSoulEquip(bool bSuccess, params object[] param)
    {
        List<object> TipParam = param[0] as List<object>;
        // Returns when param[0] is not a List<object> (the `as` cast gives null) or holds fewer
        // than four entries.
        if (TipParam == null) { return; }
        if (TipParam.Count < 4) { return; }

        UnityEngine.GameObject TipEquipPanel = UIManager.GetUIByUIInfo(EUI.TipNewStarSoul);
        if (TipEquipPanel != null)
        {
            TipNewStarSoulEquip script = ComponetFactory.Inst.CheckAndCreateComponent<TipNewStarSoulEquip>(TipEquipPanel, true);
            if (script != null)
            {
                // TipParam[0] is read with `as`, so a value that isn't a CItem arrives as null.
                // The other six entries are cast directly and throw on a wrong type.
                script.Init(TipParam[0] as CItem, (Vector3)TipParam[1], (bool)TipParam[2],
                            (bool)TipParam[3], (int)TipParam[4], (List<XingHunData.TeZhiAttr>)TipParam[5], (int)TipParam[6]);
            }
        }
    }

    public void ToPopTeZhiEquipTip(int nItemId, Vector3 pos, bool bIsRight, bool bIsShowBtn)
    {
        // Item id, position, side and button flag, in the order OnShowTipTeZhiEquip reads them.
        List<object> TipParam = new List<object>();
        TipParam.Add(nItemId);
        TipParam.Add(pos);
        TipParam.Add(bIsRight);
        TipParam.Add(bIsShowBtn);
        UIManager.ShowUI(EUI.TipTeZhiEquip, OnShowTipTeZhiEquip, TipParam);
    }
    private void OnShowTipTeZhiEquip(bool bSuccess, params object[] param)
    {
        List<object> TipParam = param[0] as List<object>;
        UnityEngine.GameObject TipEquipPanel = UIManager.GetUIByUIInfo(EUI.TipTeZhiEquip);
        if (TipEquipPanel != null)
        {
            TipTeZhiEquip script = ComponetFactory.Inst.CheckAndCreateComponent<TipTeZhiEquip>(TipEquipPanel, true);
            if (script != null)
            {
                script.Init((int)TipParam[0], (Vector3)TipParam[1], (bool)TipParam[2], (bool)TipParam[3]);
            }
        }
    }
    #endregion

    #region 羁绊物品系统
    public void ToPopJieYuanItemTip(int nItemId, Vector3 pos, bool bIsRight, bool bIsShowBtn)
    {
        // Same four-entry layout as the TeZhi equipment tip, read back by OnShowTipJieYuanItem.
        List<object> TipParam = new List<object>();
        TipParam.Add(nItemId);
        TipParam.Add(pos);
        TipParam.Add(bIsRight);
        TipParam.Add(bIsShowBtn);
        UIManager.ShowUI(EUI.TipJieYuanItem, OnShowTipJieYuanItem, TipParam);
    }
    private void OnShowTipJieYuanItem(bool bSuccess, params object[] param)
    {
        List<object> TipParam = param[0] as List<object>;
        UnityEngine.GameObject TipJieYuanItem = UIManager.GetUIByUIInfo(EUI.TipJieYuanItem);
        if (TipJieYuanItem != null)
        {
            TipJieYuanItem script = ComponetFactory.Inst.CheckAndCreateComponent<TipJieYuanItem>(TipJieYuanItem, true);
            if (script != null)
            {
                script.Init((int)TipParam[0], (Vector3)TipParam[1], (bool)TipParam[2], (bool)TipParam[3]);
            }
        }
    }
    /// <summary>
    /// With the defaults this opens on the right with no buttons; the list layout matches
    /// ToPopJieYuanItemTip.
    /// </summary>
    public void ToPopJieYuanEquipTip(int nItemId, Vector3 pos, bool bIsRight = true, bool bIsShowBtn = false)
    {
        List<object> TipParam = new List<object>();
        TipParam.Add(nItemId);
        TipParam.Add(pos);
        TipParam.Add(bIsRight);
        TipParam.Add(bIsShowBtn);
        UIManager.ShowUI(EUI.TipJieYuanEquip, OnShowTipJieYuanEquip, TipParam);
    }
    private void OnShowTipJieYuanEquip(bool bSuccess, params object[] param)
    {
        if (!bSuccess) { return; }
        List<object> TipParam = param[0] as List<object>;
        UnityEngine.GameObject TipEquipPanel = UIManager.GetUIByUIInfo(EUI.TipJieYuanEquip);
        if (TipEquipPanel != null)
        {
            TipJieYuanEquip script = ComponetFactory.Inst.CheckAndCreateComponent<TipJieYuanEquip>(TipEquipPanel, true);
            if (script != null)
            {
                script.Init((int)TipParam[0], (Vector3)TipParam[1], (bool)TipParam[2], (bool)TipParam[3]);
            }
        }
    }
    #endregion

    #region 本源物品系统
    public void ToPopBenYuanEquipTip(Vector3 pos, bool bIsRight, bool bIsShowBtn)
    {
        // Position, side and button flag only. Any item data has to be on PlayerDataPool already,
        // since none is passed.
        List<object> TipParam = new List<object>();
        TipParam.Add(pos);
        TipParam.Add(bIsRight);
        TipParam.Add(bIsShowBtn);
        UIManager.ShowUI(EUI.TipBenYuanEquip, OnShowTipBenYuanEquip, TipParam);
    }
    private void OnShowTipBenYuanEquip(bool bSuccess, params object[] param)
    {
        if (!bSuccess) { return; }
        List<object> TipParam = param[0] as List<object>;
        UnityEngine.GameObject TipEquipPanel = UIManager.GetUIByUIInfo(EUI.TipBenYuanEquip);
        if (TipEquipPanel != null)
        {
            TipBenYuanEquip script = ComponetFactory.Inst.CheckAndCreateComponent<TipBenYuanEquip>(TipEquipPanel, true);
            if (script != null)
            {
                script.Init((Vector3)TipParam[0], (bool)TipParam[1], (bool)TipParam[2]);
            }
        }
    }
    #endregion

    #region 星帐器物品系统
    public void ToPopXingZhangEquipTip(Vector3 pos, bool bIsRight, bool bIsShowBtn)
    {
        // Same three-entry layout as ToPopBenYuanEquipTip, read back by OnShowTipXingZhangEquip.
        List<object> TipParam = new List<object>();
        TipParam.Add(pos);
        TipParam.Add(bIsRight);
        TipParam.Add(bIsShowBtn);
        UIManager.ShowUI(EUI.TipXingZhangEquip, OnShowTipXingZhangEquip, TipParam);
    }
    private void OnShowTipXingZhangEquip(bool bSuccess, params object[] param)
    {
        if (!bSuccess) { return; }
        List<object> TipParam = param[0] as List<object>;
        UnityEngine.GameObject TipXingZhangEquip = UIManager.GetUIByUIInfo(EUI.TipXingZhangEquip);
        if (TipXingZhangEquip != null)
        {
            TipXingZhangEquip script = ComponetFactory.Inst.CheckAndCreateComponent<TipXingZhangEquip>(TipXingZhangEquip, true);
            if (script != null)
            {
                script.Init((Vector3)TipParam[0], (bool)TipParam[1], (bool)TipParam[2]);
            }
        }
    }

    #endregion

    #region 神兽物品
    /// <summary>
    /// 装备Tips
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="bIsRight"></param>
    /// <param name="bIsShowButton"></param>
    /// <param name="bIsEquiped"></param>
    /// <param name="nUnitId">需要脱下的神兽id</param>
    public void ToPopShenShouEquipTip(Vector3 pos, bool bIsRight, bool bIsShowButton, bool bIsEquiped, int nUnitId)
    {
        // Five entries in the order OnShowTipPetEquip casts them. The list carries no item;
        // ToPopOtherItemTips stores one in PlayerDataPool.TipShenShouEquipItem before calling
        // here.
        List<object> TipParam = new List<object>();
        TipParam.Add(pos);
        TipParam.Add(bIsRight);
        TipParam.Add(bIsShowButton);
        TipParam.Add(bIsEquiped);
        TipParam.Add(nUnitId);
        // The beast equipment tip uses the EUI.TipPetEquip panel and its TipPetEquip script.
        UIManager.ShowUI(EUI.TipPetEquip, OnShowTipPetEquip, TipParam);
    }
    private void OnShowTipPetEquip(bool bSuccess, params object[] param)
    {
        if (!bSuccess) { return; }
        List<object> TipParam = param[0] as List<object>;
        UnityEngine.GameObject TipPetPanel = UIManager.GetUIByUIInfo(EUI.TipPetEquip);
        if (TipPetPanel != null)
        {
            TipPetEquip script = ComponetFactory.Inst.CheckAndCreateComponent<TipPetEquip>(TipPetPanel, true);
            if (script != null)
            {
                script.Init((Vector3)TipParam[0], (bool)TipParam[1], (bool)TipParam[2], (bool)TipParam[3], (int)TipParam[4]);
            }
        }
    }

    /// <summary>
    /// bIsShowGetPath defaults to true here, whereas ToPopItemTips defaults it to false.
    /// </summary>
    public void ToPopShenShouItemTip(Vector3 pos, bool bIsRight, bool bIsShowGetPath = true)
    {
        List<object> TipParam = new List<object>();
        TipParam.Add(pos);
        TipParam.Add(bIsRight);
        TipParam.Add(bIsShowGetPath);
        UIManager.ShowUI(EUI.TipShenShouItem, OnShowShenShouItemTip, TipParam);
    }
    private void OnShowShenShouItemTip(bool bSuccess, params object[] param)
    {
        if (!bSuccess) { return; }
        List<object> TipParam = param[0] as List<object>;
        UnityEngine.GameObject TipShenShouItem = UIManager.GetUIByUIInfo(EUI.TipShenShouItem);
        if (TipShenShouItem != null)
        {
            TipShenShouItem script = ComponetFactory.Inst.CheckAndCreateComponent<TipShenShouItem>(TipShenShouItem, true);
            if (script != null)
            {
                script.Init((Vector3)TipParam[0], (bool)TipParam[1], (bool)TipParam[2]);
            }
        }
    }


    public void ToPopShengLingSkillItemTip(Vector3 pos, bool bIsRight, bool bIsLock, Tab_ShengLingSkill vData)
    {
        List<object> TipParam = new List<object>();
        TipParam.Add(pos);
        TipParam.Add(bIsRight);
        TipParam.Add(bIsLock);
        // The table row goes last; OnShowShengLingSkillItemTip casts index 3 back to
        // Shark.Tab_ShengLingSkill.
        TipParam.Add(vData);
        UIManager.ShowUI(EUI.TipShengLingSkillItem, OnShowShengLingSkillItemTip, TipParam);
    }
    private void OnShowShengLingSkillItemTip(bool bSuccess, params object[] param)
    {
        if (!bSuccess) { return; }

        List<object> TipParam = param[0] as List<object>;
        UnityEngine.GameObject TipShenShouItem = UIManager.GetUIByUIInfo(EUI.TipShengLingSkillItem);
        if (TipShenShouItem != null)
        {
            TipShengLingSkillItem script = ComponetFactory.Inst.CheckAndCreateComponent<TipShengLingSkillItem>(TipShenShouItem, true);
            if (script != null)
            {
                script.Init((Vector3)TipParam[0], (bool)TipParam[1], (bool)TipParam[2], (Shark.Tab_ShengLingSkill)TipParam[3]);
            }
        }
    }

    #endregion

    #region 神器装备物品系统

    public void ToPopShenQiEquipTip(CItem item_pop, Vector3 pos, bool bIsRight, int nLevel)
    {
        // Stores the item with SetTipItemNoPop but leaves ItemCtrl and IsOtherTips alone. nLevel
        // travels as the third list entry.
        GameManager.gameManager.PlayerDataPool.SetTipItemNoPop(item_pop);
        List<object> TipParam = new List<object>();
        TipParam.Add(pos);
        TipParam.Add(bIsRight);
        TipParam.Add(nLevel);
        UIManager.ShowUI(EUI.TipShenQi, OnShowShenQiEquipTip, TipParam);
    }
    private void OnShowShenQiEquipTip(bool bSuccess, params object[] param)
    {
        if (!bSuccess) { return; }
        List<object> TipParam = param[0] as List<object>;
        UnityEngine.GameObject TipEquipPanel = UIManager.GetUIByUIInfo(EUI.TipShenQi);
        if (TipEquipPanel != null)
        {
            TipShenQi script = ComponetFactory.Inst.CheckAndCreateComponent<TipShenQi>(TipEquipPanel, true);
            if (script != null)
            {
                // Position, side and level come back as TipParam[0], [1] and [2], matching
                // ToPopShenQiEquipTip.
                script.Init((Vector3)TipParam[0], (bool)TipParam[1], (int)TipParam[2]);
            }
        }
    }

    /// <summary>
    /// Buckets a level into quality 1 to 6. Levels 1-10 give 1, then each band of five (11-15,
    /// 16-20, 21-25, 26-30) adds one, and 31-33 give 6. For example, level 18 gives 3.
    /// </summary>
    public static int GetShenQiQuality(int nLevel)
    {
        switch (nLevel)
        {
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
                {
                    return 1;
                }
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
                {
                    return 2;
                }
            case 16:
            case 17:
            case 18:
            case 19:
            case 20:
                {
                    return 3;
                }
            case 21:
            case 22:
            case 23:
            case 24:
            case 25:
                {
                    return 4;
                }
            case 26:
            case 27:
            case 28:
            case 29:
            case 30:
                {
                    return 5;
                }
            case 31:
            case 32:
            case 33:
                {
                    return 6;
                }
            default :
                {
                    // Any level outside 1-33, including 0, negatives and 34 upward, returns -1.
                    return -1;
                }
        }
    }

    #endregion

}

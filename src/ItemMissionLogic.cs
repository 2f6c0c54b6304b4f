/*
 * Lets the player pick a backpack item to hand in for a mission and then submits it. Submit events
 * carry the mission plus either an exact item id or a class and subclass. The matching items are
 * cloned into a table of item widgets, and the first one becomes the selected ItemCtrl in the
 * shared PlayerDataPool. The submit button sends the selected item's guid with that mission and
 * closes UI 85. Submit listeners live only while the panel is enabled, and IsAuctionTip is set on
 * start and cleared on disable.
 */
using System;
using System.Collections.Generic;
using Games.Item;
using Shark;
using UnityEngine;


public class ItemMissionLogic : ComponentBase
{
    /// <summary>
    /// Set by whichever submit event filled the list; submit does nothing while it is null.
    /// </summary>
    private MissionUnit m_MissionUnit = null;
    
    public GameObject itemContainer;
    public GameObject submitButton;
    public GameObject closeButton;
    public GameObject item;

    public override void Awake()
    {
        var list    = GetAttrList().m_lstGameObj;
        itemContainer = list[0];
        submitButton = list[1];
        closeButton = list[2];
        item = list[3];

        HandleOnEnable(rootObj.name);
        Start();
        CEventManager.Instance.RegisterEvent<string>(EEventType.UIEvent_ComponentOnEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UIEvent_ComponentOnDisable, HandleOnDisable);
    }

    private void Start()
    {
        UIEventListener.Get(submitButton).onClick = OnSubmitClick;
        UIEventListener.Get(closeButton.gameObject).onClick = OnCloseClick;
        // Cleared again in HandleOnDisable.
        GameManager.gameManager.PlayerDataPool.IsAuctionTip = true;
        CameraEffectManager.instance.HideBoxBlur();
    }

    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        // Every tip and pop-up is closed whenever this panel becomes enabled.
        UIManager.CloseAllTipUI();
        UIManager.Instance().CloseAllPopUI();
        CEventManager.Instance.RegisterEvent<MissionUnit, int, int>(EEventType.SubmitMission_byClass, InitItemMissionByClass);
        CEventManager.Instance.RegisterEvent<MissionUnit, int>(EEventType.SubmitMission_byId, InitItemMissionById);
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent<MissionUnit, int, int>(EEventType.SubmitMission_byClass, InitItemMissionByClass);
        CEventManager.Instance.UnRegisterEvent<MissionUnit, int>(EEventType.SubmitMission_byId, InitItemMissionById);
        GameManager.gameManager.PlayerDataPool.IsAuctionTip = false;
    }

    /// <summary>
    /// 根据提交物品的id来设定tips界面的物品信息
    /// </summary>
    /// <param name="nItemId">提交物品的id</param>
    public void InitItemMissionById(MissionUnit unit, int nItemId)
    {
        m_MissionUnit = unit;
        // Items are matched only by exact ItemId, and null backpack slots are skipped. Every
        // matching entry gets its own widget.
        List<CItem> list      = GameManager.gameManager.PlayerDataPool.BackPack.GetList();
        var         itemBoList = new List<CItem>();
        for (int i = 0; i < list.Count; i++)
        {
            var backPackItem = list[i];
            if (backPackItem == null)
                continue;
            if (backPackItem.ItemId == nItemId)
            {
                itemBoList.Add(backPackItem);
            }
        }

        InitItemsByCount(itemContainer, item, itemBoList.Count, "item");
        // Cleared before filling, so the first item placed below becomes the default selection.
        // With no matches it stays null, and submit does nothing.
        GameManager.gameManager.PlayerDataPool.ItemCtrl = null;
        for (int i = 0; i < itemBoList.Count; i++)
        {
            var itemBo = itemBoList[i];
            if (itemBo == null)
                continue;
            // Child i lines up with itemBoList[i] because InitItemsByCount has just made exactly
            // Count children.
            var itemGo = itemContainer.transform.GetChild(i).gameObject;
            itemGo.SetActive(true);
            var itemCtrl = CheckAndAddComp<UIItemCtrl>(itemGo, true);
            itemCtrl.ChangeItem(itemBo);
            // 初始化默认选择第一个装备
            if (GameManager.gameManager.PlayerDataPool.ItemCtrl == null)
            {
                GameManager.gameManager.PlayerDataPool.ItemCtrl = itemCtrl;
                GameManager.gameManager.PlayerDataPool.ItemCtrl.SetSelect(true);
            }
        }
    }

    public void InitItemMissionByClass(MissionUnit unit, int nClassId, int nSubClassId)
    {
        m_MissionUnit = unit;
        List<CItem> list      = GameManager.gameManager.PlayerDataPool.BackPack.GetList();
        var         itemBoList = new List<CItem>();
        for (int i = 0; i < list.Count; i++)
        {
            var item = list[i];
            if (item == null)
                continue;

            // Only equipment that is not currently equipped is offered.
            if (item.IsEquipMent() && !item.IsPlayerEquiped())
            {
                var commonItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(item.ItemId);
                // Digits of the item id give the class checked below. For example, id 1208053
                // gives 1208053 % 100000 = 8053, then / 1000 = 8, so that item is skipped.
                var equipClass = (item.ItemId % 100000) / 1000;

                if (equipClass == 8 || equipClass == 9 || equipClass == 10 || equipClass == 2)
                {
                    // 装备类型是双刀双矛双弓时，不再显示
                    continue;
                }
                if (commonItem == null)
                    continue;

                // 符合条件的物品阶级和种类收集到物品类别中
                if ((item.ItemId % 1000) / 10 == nClassId)
                {
                    if (item.ItemId % 10 == nSubClassId)
                    {
                        itemBoList.Add(item);
                    }
                }
            }
        }

        // Here item is the template field, since the loop's local of the same name is out of
        // scope.
        InitItemsByCount(itemContainer, item, itemBoList.Count, "item");
        GameManager.gameManager.PlayerDataPool.ItemCtrl = null;
        for (int i = 0; i < itemBoList.Count; i++)
        {
            var itemBo = itemBoList[i];
            if (itemBo == null)
                continue;
            Tab_CommonItem  commomItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(itemBo.ItemId);
            if (commomItem == null)
                continue;
            var itemGo = itemContainer.transform.GetChild(i).gameObject;

            itemGo.SetActive(true);
            var itemCtrl = CheckAndAddComp<UIItemCtrl>(itemGo, true);
            itemCtrl.ChangeItem(itemBo);
            // 初始化默认选择第一个装备
            if (GameManager.gameManager.PlayerDataPool.ItemCtrl == null)
            {
                GameManager.gameManager.PlayerDataPool.ItemCtrl = itemCtrl;
                GameManager.gameManager.PlayerDataPool.ItemCtrl.SetSelect(true);
            }
        }
    }


    /// <summary>
    /// Brings the container to exactly count children. It first clones child until there are
    /// enough, naming each by its index (going from 2 to 4 adds item_2 and item_3). It then
    /// destroys extras from the end (going from 5 to 3 removes indices 4 and 3). DestroyImmediate
    /// updates childCount at once, so callers can index the children right after. Finally, the
    /// UITable is repositioned.
    /// </summary>
    private void InitItemsByCount(GameObject container, GameObject child, int count, string name, UIEventListener.VoidDelegate clickDelegate = null)
    {
        while (container.transform.childCount < count)
        {
            var newItem = NGUITools.AddChild(container, child, true);
            newItem.gameObject.name = name + "_" + (container.transform.childCount - 1);
            UIEventListener.Get(newItem).onClick = clickDelegate;
        }

        for (int i = container.transform.childCount; i > count; i--)
        {
            UnityEngine.Object.DestroyImmediate(container.transform.GetChild(i - 1).gameObject);
        }
        container.GetComponent<UITable>().Reposition();
    }


    /// <summary>
    /// 提交按钮单击后的效果
    /// </summary>
    private void OnSubmitClick(GameObject go)
    {
        // Uses whichever widget is in the shared ItemCtrl at click time. That is the default first
        // item unless it has been replaced since.
        if (m_MissionUnit != null && GameManager.gameManager.PlayerDataPool.ItemCtrl != null)
        {
            var itemGuid = GameManager.gameManager.PlayerDataPool.ItemCtrl.Item.ItemGuid;
            GameManager.gameManager.MissionManager.Mission_Submit(m_MissionUnit.MissionId, null, itemGuid, false);
            UIManager.CloseUI(85);
        }
    }

    /// <summary>
    /// 关闭按钮单击后的效果
    /// </summary>
    public void OnCloseClick(GameObject go)
    {
        UIManager.CloseUI(85);
    }

    public override void Dispose()
    {
	    // Runs the disable steps first, so the submit listeners are removed even if no disable
	    // event arrived.
	    HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIEvent_ComponentOnEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIEvent_ComponentOnDisable, HandleOnDisable);
    }

}

/*
 * Builds the VIP push-settings tab: five fixed switches plus a generated list of activity rows.
 * Awake fetches widgets and calls OnEnable itself, which redraws everything and subscribes to
 * OnPushSetChange, so every later change rebuilds both parts. All switch clicks go through one
 * handler that identifies the button by reference and flips its setting in GameSettingManager.
 * OnDisable, also called from Dispose, calls SendPushSet and drops the subscription.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Shark;

public class VipSetLogic : ComponentBase
{
    #region 属性

    private UISprite m_ActivityBgIcon;
    private UIGrid m_ActivityGrid;
    private GameObject m_VipSetItemObj;

    private GameObject m_GuaJiPanel;
    private GameObject m_MianDaRaoBtn;
    private GameObject m_BossBtn;
    private GameObject m_FriendBtn;
    private GameObject m_GuaJiStartBtn;
    private GameObject m_GuaJiNotEnoughBtn;

    /// <summary>
    /// The numeric values are the push indices given to GameSettingManager, so they must match its
    /// indexing.
    /// </summary>
    private enum EPushID
    {
        ID_Friend = 4,
        ID_WorldBoss = 9,
        ID_GuaJiStart = 10,
        ID_ShiLiWanYan = 11,
        ID_ZhenLingTa = 12,
        ID_ShiLiFangShouZhan = 13,
        ID_ShiLiZhan = 14,
        ID_YanJiShouKuai = 15,
        ID_ZhenXinHua = 16,
        ID_GuaJiEnd = 17
    }

    #endregion

    #region 加载

    private void InitInspector()
    {
        // All five switches share GuaJiBtnOnClick, which tells them apart by comparing the clicked
        // object against these fields.
        var childs = rootObj.GetComponent<AttributeList>().m_lstGameObj;
        m_ActivityBgIcon = childs[0].GetComponent<UISprite>();
        m_ActivityGrid = childs[1].GetComponent<UIGrid>();
        m_VipSetItemObj = childs[2];

        m_GuaJiPanel = childs[3];
        m_MianDaRaoBtn = childs[4];
        UIEventListener.Get(m_MianDaRaoBtn).onClick = GuaJiBtnOnClick;

        m_BossBtn = childs[5];
        UIEventListener.Get(m_BossBtn).onClick = GuaJiBtnOnClick;

        m_FriendBtn = childs[6];
        UIEventListener.Get(m_FriendBtn).onClick = GuaJiBtnOnClick;

        m_GuaJiStartBtn = childs[7];
        UIEventListener.Get(m_GuaJiStartBtn).onClick = GuaJiBtnOnClick;

        m_GuaJiNotEnoughBtn = childs[8];
        UIEventListener.Get(m_GuaJiNotEnoughBtn).onClick = GuaJiBtnOnClick;
    }

    #endregion

    public override void Awake()
    {
        InitInspector();
        OnEnable();
    }

    private void OnEnable()
    {
        UpdatePushItem();
        CEventManager.Instance.RegisterEvent(EEventType.OnPushSetChange, UpdatePushItem);
    }

    private void OnDisable()
    {
        GameManager.gameManager.GameSettingManager.SendPushSet();
        CEventManager.Instance.UnRegisterEvent(EEventType.OnPushSetChange, UpdatePushItem);
    }


    #region 销毁

    public override void Dispose()
    {
        OnDisable();
        m_ActivityBgIcon = null;
        m_ActivityGrid = null;
        m_VipSetItemObj = null;
        m_GuaJiPanel = null;
        m_MianDaRaoBtn = null;
        m_BossBtn = null;
        m_FriendBtn = null;
        m_GuaJiStartBtn = null;
        m_GuaJiNotEnoughBtn = null;
    }

    #endregion

    /// <summary>
    /// Keeps every activity whose TunSongIndex is not -1, sorts by ascending SortWeight, then
    /// rebuilds the grid from the template. The background grows by 47 per row, so 3 rows give 82 +
    /// 141 + 4 = 227. If no activity qualifies, the old rows and height remain and only Reposition
    /// runs.
    /// </summary>
    private void InitActivityList()
    {
        var list = new List<Tab_ActivityBase>();

        var itr = DataInstance<Tab_ActivityBase>.Instance.GetData().GetEnumerator();

        while (itr.MoveNext())
        {
            var data = itr.Current.Value;
            if (data.TunSongIndex != -1)
            {
                list.Add(data);
            }
        }

        var compare = new ActivityCompare();
        list.Sort(compare);
        if (list.Count > 0)
        {
            m_ActivityBgIcon.height = 82 + list.Count * 47 + 4;

            NGUITools.DestroyChildren(m_ActivityGrid.transform);
            for (var i = 0; i < list.Count; i++)
            {
                var itemObj = NGUITools.AddChild(m_ActivityGrid.gameObject, m_VipSetItemObj, true);
                // Each row gets its own VipSetItem, and its position in the sorted list sets the
                // stripe.
                var item = this.CheckAndAddComp<VipSetItem>(itemObj, true);
                item.InitActivity(i, list[i]);
            }
        }
        m_ActivityGrid.Reposition();
    }

    /// <summary>
    /// Because this handles OnPushSetChange, any push change redraws the switches and recreates
    /// every activity row.
    /// </summary>
    private void UpdatePushItem()
    {
        InitGuaJi();
        InitActivityList();
    }


    private void InitGuaJi()
    {
        var vIsOpen = false;

        // The first switch reads IsNoPush, while the others read IsPush for their enum index.
        vIsOpen = GameManager.gameManager.GameSettingManager.IsNoPush();
        UpdateSwitchItem(m_MianDaRaoBtn, vIsOpen);

        vIsOpen = GameManager.gameManager.GameSettingManager.IsPush((int) EPushID.ID_WorldBoss);
        UpdateSwitchItem(m_BossBtn, vIsOpen);

        vIsOpen = GameManager.gameManager.GameSettingManager.IsPush((int) EPushID.ID_Friend);
        UpdateSwitchItem(m_FriendBtn, vIsOpen);

        vIsOpen = GameManager.gameManager.GameSettingManager.IsPush((int) EPushID.ID_GuaJiStart);
        UpdateSwitchItem(m_GuaJiStartBtn, vIsOpen);

        vIsOpen = GameManager.gameManager.GameSettingManager.IsPush((int) EPushID.ID_GuaJiEnd);
        UpdateSwitchItem(m_GuaJiNotEnoughBtn, vIsOpen);
    }

    private void UpdateSwitchItem(GameObject vSwitch, bool bIsOpen)
    {
        // Child 0 is the switch's on indicator; the switch object itself stays active.
        vSwitch.transform.GetChild(0).gameObject.SetActive(bIsOpen);
    }

    public void GuaJiBtnOnClick(GameObject vObj)
    {
        // Below VIP level 1, only a tip appears. Otherwise the clicked switch's current state is
        // read, its indicator is set to the opposite and that opposite is stored. The first switch
        // stores through SetNoPush with arguments 0 and 800; the others use SetCommonPushSet.
        if (GameManager.gameManager.PlayerDataPool.VipLvl < 1)
        {
            MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662266));
            return;
        }
        var vIsOpen = false;
        if (vObj == m_MianDaRaoBtn)

        {
            vIsOpen = GameManager.gameManager.GameSettingManager.IsNoPush();
            UpdateSwitchItem(m_MianDaRaoBtn, !vIsOpen);
            GameManager.gameManager.GameSettingManager.SetNoPush(!vIsOpen, 0, 800);
        }
        else if (vObj == m_BossBtn)
        {
            vIsOpen = GameManager.gameManager.GameSettingManager.IsPush((int) EPushID.ID_WorldBoss);
            UpdateSwitchItem(m_BossBtn, !vIsOpen);
            GameManager.gameManager.GameSettingManager.SetCommonPushSet((int) EPushID.ID_WorldBoss, !vIsOpen);
        }
        else if (vObj == m_FriendBtn)
        {
            vIsOpen = GameManager.gameManager.GameSettingManager.IsPush((int) EPushID.ID_Friend);
            UpdateSwitchItem(m_FriendBtn, !vIsOpen);
            GameManager.gameManager.GameSettingManager.SetCommonPushSet((int) EPushID.ID_Friend, !vIsOpen);
        }
        else if (vObj == m_GuaJiStartBtn)
        {
            vIsOpen = GameManager.gameManager.GameSettingManager.IsPush((int) EPushID.ID_GuaJiStart);
            UpdateSwitchItem(m_GuaJiStartBtn, !vIsOpen);
            GameManager.gameManager.GameSettingManager.SetCommonPushSet((int) EPushID.ID_GuaJiStart, !vIsOpen);
        }
        else if (vObj == m_GuaJiNotEnoughBtn)
        {
            vIsOpen = GameManager.gameManager.GameSettingManager.IsPush((int) EPushID.ID_GuaJiEnd);
            UpdateSwitchItem(m_GuaJiNotEnoughBtn, !vIsOpen);
            GameManager.gameManager.GameSettingManager.SetCommonPushSet((int) EPushID.ID_GuaJiEnd, !vIsOpen);
        }
    }

    private class ActivityCompare : IComparer<Tab_ActivityBase>
    {
        #region IComparer<Tab_ActivityBase> 成员

        public int Compare(Tab_ActivityBase x, Tab_ActivityBase y)
        {
            // Subtraction yields ascending SortWeight order: weights 5 and 2 return 3, so the
            // second activity comes first.
            return x.SortWeight - y.SortWeight;
        }

        #endregion
    }
}

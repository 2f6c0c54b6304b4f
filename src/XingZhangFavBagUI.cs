/*
 * Fills a fixed grid of item slots with the favourite-bag items for one season and component,
 * taken from the shared XingZhangData on the player data pool. Awake wires the close button and
 * subscribes InitContent to the change-component event while this panel's root is the active
 * dynamic component. The remove event and Dispose drop that subscription. XingZhangFavUI fires the
 * event with its current season and component from the callback that shows this panel, and every
 * firing rebuilds all slots from scratch.
 */
using System.Collections.Generic;
using UnityEngine;
using Shark;
using GC_SearchFriend_Ret = Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

public class XingZhangFavBagUI : ComponentBase
{
    //==========CONST==========
    private UIScrollView m_ScrollView;
    private UIGrid m_Grid;
    private GameObject m_ItemPrefab;

    /// <summary>
    /// Slot count for every rebuild, set only in InitAttr; slots are created whether or not items
    /// exist for them.
    /// </summary>
    private int TOTAL_COUNT;
    //==========CONST END==========

    //==========数据部分==========
    private XingZhangData XingZhangData
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool.XingZhangData;
        }
    }

    //===========数据部分结束==========

    //初始化参数
    private void InitAttr()
    {
        // With 48 slots, items past index 47 are never shown, and any slot past the item count is
        // created empty.
        TOTAL_COUNT = 48;
    }

    //初始化界面
    private void InitInspector()
    {
        AttributeList attrList = GetAttrList();
        List<GameObject> lstObj = attrList.m_lstGameObj;
        List<UIButton> lstButton = attrList.m_lstUIButton;
        List<UILabel> lstLabel = attrList.m_lstLabel;

        // Indices follow the order of the attribute list configured on the object, so reordering
        // that list breaks these lookups.
        m_ScrollView = lstObj[0].GetComponent<UIScrollView>();
        m_Grid = lstObj[1].GetComponent<UIGrid>();
        m_ItemPrefab = lstObj[2];

        lstButton[0].onClick.Add(new EventDelegate(OnCloseBtnClick));
    }

    //显示界面
    public override void Awake()
    {
        InitAttr();
        InitInspector();

        // Called directly with its own root name so the content event is subscribed as soon as the
        // panel wakes, not only after a later add event.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.AddDynamicComponent, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.RemoveDynamicComponent, HandleOnDisable);
    }

    //加载界面
    private void HandleOnEnable(string str)
    {
        // Add and remove events carry a component name, and any name that does not match this
        // panel is ignored.
        if (!IsEqualObjName(str)) return;
        CEventManager.Instance.RegisterEvent<int, int>(EEventType.ChangeXingZhangFavBagComponent, InitContent);
    }

    //卸载界面
    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str)) return;
        CEventManager.Instance.UnRegisterEvent<int, int>(EEventType.ChangeXingZhangFavBagComponent, InitContent);
    }

    //销毁界面
    public override void Dispose()
    {
        // Runs the disable path first so InitContent is unsubscribed before the add and remove
        // handlers themselves are removed.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.AddDynamicComponent, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.RemoveDynamicComponent, HandleOnDisable);
    }

    //填充Item内容
    private void InitContent(int nSeasonId, int nComponent)
    {
        // Old slots must go first, or each event would append another 48 children to the grid.
        NGUITools.DestroyChildren(m_Grid.transform);

        // 装备列表
        List<GC_SearchFriend_Ret.SMDXingZhangItemUnit> m_EquipList = new List<GC_SearchFriend_Ret.SMDXingZhangItemUnit>();
        // Copied into a local list so the loop indexes a stable collection owned by this call.
        m_EquipList.AddRange(XingZhangData.GetXingZhangFavBagListBySeasonAndComponent(nSeasonId, nComponent));

        int nCount = m_EquipList.Count;

        // Example: with 5 items, slots 0 to 4 get data and a click handler, and slots 5 to 47 are
        // cleared with ChangeItem(null).
        for (int i = 0; i < TOTAL_COUNT; ++i)
        {
            GameObject go = NGUITools.AddChild(m_Grid.gameObject, m_ItemPrefab);
            XingZhangItemCtrl itemCtrl = CheckAndAddComp<XingZhangItemCtrl>(go);
            if (i < nCount)
            {
                if (itemCtrl != null)
                {
                    var data = m_EquipList[i];
                    // A null entry leaves its slot created but with no click handler and no item
                    // set.
                    if (data != null)
                    {
                        // Only filled slots get a click handler, so empty slots do nothing when
                        // pressed.
                        itemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(itemCtrl.OnBtnOnClick));
                        itemCtrl.ChangeItem(data);
                        itemCtrl.IsShowBtn(true);
                    }
                }
            }
            else
            {
                if (itemCtrl != null)
                {
                    itemCtrl.ChangeItem(null);
                }
            }
        }

        // Children were just added, so the grid is laid out again and the scroll view returns to
        // its start.
        m_Grid.Reposition();
        m_ScrollView.ResetPosition();
    }

    //关闭按钮
    public void OnCloseBtnClick()
    {
        UIManager.CloseUI(UIInfo.XingZhangFavBagUI);
    }
}

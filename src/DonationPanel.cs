/*
 * Shows a grid of the backpack equipment that can be donated to the guild warehouse and pops an
 * item tip when a cell is clicked. Each time the panel is shown, InitEquipList rebuilds the grid
 * from the backpack. An equipment refresh event for one item removes that cell and slides the
 * cells after it back into place. The grid always holds at least 24 cells, with empty cells
 * filling the space after the items.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Shark;

public class DonationPanel : ComponentBase
{
    UIScrollView ScrollView;
    UIGrid Grid;
    GameObject ItemCtrl;
    UILabel m_Label1;
    UILabel m_Label2;

    public override void Awake()
    {
        InitInspector();
        // Awake runs while the panel is already visible, so the per-show listeners and the first
        // fill are started here directly.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_UI_SHOW_EVENT, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_UI_HIDE_EVENT, HandleOnDisable);
    }

    void InitInspector()
    {
        AttributeList _l = GetAttrList();
        List<GameObject> _goList = _l.m_lstGameObj;
        List<UILabel> _uiLabelList = _l.m_lstLabel;
        List<UIButton> _uiBtnlst = _l.m_lstUIButton;
        ScrollView = _goList[0].GetComponent<UIScrollView>();
        Grid = _goList[1].GetComponent<UIGrid>();
        ItemCtrl = _goList[2];
        m_Label1 = _uiLabelList[0];
        m_Label2 = _uiLabelList[1];
        // Only the close button is wired here. Grid cells get their click handler in
        // InitEquipList.
        _uiBtnlst[0].onClick.Add(new EventDelegate(OnClickClose));
    }

    public void HandleOnEnable(string str)
    {
        if (IsEqualObjName(str))
        {
            // ET_EQUIP_REFRESH updates one cell, while ET_REFRESH_PARTY_EQUIPLIST rebuilds the
            // whole grid.
            CEventManager.Instance.RegisterEvent<Int64>(EEventType.ET_EQUIP_REFRESH, UpdateEquipList);
            CEventManager.Instance.RegisterEvent(EEventType.ET_REFRESH_PARTY_EQUIPLIST, InitEquipList);
            InitEquipList();
            m_Label1.text = DataInstance<Tab_StrDictionary>.Instance.GetDataById(3291).StrDictionary;
            m_Label2.text = DataInstance<Tab_StrDictionary>.Instance.GetDataById(3292).StrDictionary;
        }
    }

    public void HandleOnDisable(string str)
    {
        if (IsEqualObjName(str))
        {
            CEventManager.Instance.UnRegisterEvent<Int64>(EEventType.ET_EQUIP_REFRESH, UpdateEquipList);
            CEventManager.Instance.UnRegisterEvent(EEventType.ET_REFRESH_PARTY_EQUIPLIST, InitEquipList);
        }
    }

    void UpdateEquipList(Int64 EquipGuid)
    {
        // A negative guid is ignored and leaves the grid unchanged.
        if (EquipGuid < 0)
        {
            return;
        }
        // vLast carries the position of the cell just processed. Each following cell takes that
        // position and passes its own old one on, so the cells shift back one place in order.
        Vector3 vLast = Vector3.zero;
        bool _MoveItemFlag = false;
        for (int i = 0; i < Grid.GetChildList().Count; i++)
        {
            // Children whose UIItemCtrl comes back null are skipped entirely.
            UIItemCtrl _item = CheckAndAddComp<UIItemCtrl>(Grid.GetChild(i).gameObject);
            if (_item != null)
            {
                if (_item.Item == null)
                {
                    //移动占位
                    if (_MoveItemFlag)
                    {
                        Vector3 LocalPos = new Vector3(Grid.GetChild(i).transform.localPosition.x, Grid.GetChild(i).transform.localPosition.y, Grid.GetChild(i).transform.localPosition.z);
                        // Empty cells after the removed item also shift, but their nIndex is left
                        // unchanged.
                        Grid.GetChild(i).transform.localPosition = vLast;
                        vLast = LocalPos;
                    }
                }//设置装备
                else if (_item.Item.ItemGuid == EquipGuid)
                {
                    _MoveItemFlag = true;
                    // This remembers where the removed cell sat so the next cell can take its
                    // place. The new ItemCtrl instance is appended to the grid and is not
                    // initialised with an item.
                    vLast = _item.rootObj.transform.localPosition;
                    //删掉Grid里对应的ItemCtrl，重新生成
                    GameObject.Destroy(_item.rootObj);
                    GameObject _itemCtrl = NGUITools.AddChild(Grid.gameObject, ItemCtrl);
                    GuildWarehouseItem _warehouseItem = CheckAndAddComp<GuildWarehouseItem>(_itemCtrl);
                }//后面控件位移
                else if (_MoveItemFlag)
                {
                    Vector3 LocalPos = new Vector3(Grid.GetChild(i).transform.localPosition.x,
                        Grid.GetChild(i).transform.localPosition.y, Grid.GetChild(i).transform.localPosition.z);
                    Grid.GetChild(i).transform.localPosition = vLast;
                    // Filled cells after the removed item shift back one place and have their
                    // index lowered by one. This keeps nIndex%6 in ItemOnClick in line with the
                    // cell's new column.
                    CheckAndAddComp<GuildWarehouseItem>(Grid.GetChild(i).gameObject).nIndex--;
                    vLast = LocalPos;
                }
            }
        }
    }

    public void InitEquipList()
    {
        // This counter gives each filled cell its index, 0, 1, 2 and so on. After the loop it
        // equals the number of equipment items listed.
        int _nLast = 0;//填装备最后一个空格位置的下一个
        NGUITools.DestroyChildren(Grid.transform);
        //装备排在先前面
        for (int j = 0; j < GameManager.gameManager.PlayerDataPool.BackPack.ItemList.Count; j++)
        {
            // An item is listed only if all of these hold: it is equipment, it is not bound, its
            // equip component is below 8, its quality is at least 3, and its StartCount is at
            // least 1.
            if (GameManager.gameManager.PlayerDataPool.BackPack.ItemList[j].IsEquipMent() && 
                !GameManager.gameManager.PlayerDataPool.BackPack.ItemList[j].BindFlag && GameManager.gameManager.PlayerDataPool.BackPack.ItemList[j].GetEquipAttrTab.Component < 8 &&
                GameManager.gameManager.PlayerDataPool.BackPack.ItemList[j].GetCommonItemTab.Quality >= 3 &&
                GameManager.gameManager.PlayerDataPool.BackPack.ItemList[j].StartCount >= 1)
            {
                GameObject _itemCtrl = NGUITools.AddChild(Grid.gameObject, ItemCtrl);
                GuildWarehouseItem _warehouseItem = CheckAndAddComp<GuildWarehouseItem>(_itemCtrl);
                int index = _nLast++;
                _warehouseItem.Init(GameManager.gameManager.PlayerDataPool.BackPack.ItemList[j],index);
                UIEventListener.Get(_itemCtrl).onClick = ItemOnClick;
            }
        }

        // Pads the grid to 24 cells (4 rows of 6). For example, with 3 items this adds 21 empty
        // cells and sets _nLast to 24, so the next block adds nothing.
        for (int i = _nLast; i < 4 * 6; i++)
        {
            GameObject _itemCtrl = NGUITools.AddChild(Grid.gameObject, ItemCtrl);
            GuildWarehouseItem _warehouseItem = CheckAndAddComp<GuildWarehouseItem>(_itemCtrl);
            GuildWarehouseItem _warehouseItem1 = CheckAndAddComp<GuildWarehouseItem>(_itemCtrl);
            _nLast = 4*6;
        }
        if (_nLast > 24)
        {
            // Runs only with more than 24 items. With 27 items it adds 6 - 27%6 = 3 empty cells,
            // for 30 in all. With 30 items 30%6 is 0, so it adds a full row of 6.
            for (int i = 0; i < 6 - (_nLast % 6); i++)
            {
                GameObject _itemCtrl = NGUITools.AddChild(Grid.gameObject, ItemCtrl);
                GuildWarehouseItem _warehouseItem = CheckAndAddComp<GuildWarehouseItem>(_itemCtrl);
            }
        }
        Grid.Reposition();
    }

    public void ItemOnClick(GameObject vObj)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        GuildWarehouseItem _warehouseItem = CheckAndAddComp<GuildWarehouseItem>(vObj);
        // Converts the cell's world position into the local space of the first UIRoot. It then
        // moves to the cell's top-left corner; for example, a 100×80 cell moves x by -50 and y by
        // +40.
        Vector3 v3 = UIRoot.list[0].transform.InverseTransformPoint(_warehouseItem.rootTransform.position);
        v3.x -= _warehouseItem.rootObj.GetComponent<UIWidget>().width / 2;
        v3.y += _warehouseItem.rootObj.GetComponent<UIWidget>().height / 2;
		// The clicked cell's item control is stored on the player data for the tip to use.
		GameManager.gameManager.PlayerDataPool.ItemCtrl = _warehouseItem.m_ItemCtrl;
        // Cells in columns 0 to 2 pass true and columns 3 to 5 pass false to the tip call, based
        // on the cell's position in its row of 6. Guild warehouse index 0 gives the tip its donate
        // button.
        if(_warehouseItem.nIndex%6<3)
            PopTip.Instance.ToPopItemTips(_warehouseItem.vItem, _warehouseItem.m_ItemCtrl, v3, true, false, true, -1, 0);
        else
            PopTip.Instance.ToPopItemTips(_warehouseItem.vItem, _warehouseItem.m_ItemCtrl, v3, false, false, true, -1, 0);
    }

    public void OnClickClose()
    {
        // Clears the player-data flag IsGetEquipByGuildWarehouse before closing UI 227.
        GameManager.gameManager.PlayerDataPool.IsGetEquipByGuildWarehouse = false;
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        UIManager.CloseUI(227,true,false,null);
    }

    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_UI_SHOW_EVENT, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_UI_HIDE_EVENT, HandleOnDisable);
    }
}

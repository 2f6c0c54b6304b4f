/*
 * Shows a treasure warehouse panel with two halves: a grid of stored items and a scrollable list
 * of past warehouse records. Awake wires the child objects and buttons, then registers
 * enable/disable handlers that add or remove the data events only when the event names this
 * panel's root. The records arrive through InitRecord, which rebuilds the item grid first, so both
 * halves are redrawn together. Each record line embeds NGUI url tags that RecordOnClick parses
 * back into an index into TreasureRecordList, which is why the latest record list is kept in a
 * field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Shark;
using Games.GlobeDefine;
using Games.LogicObj;
using System.Runtime.InteropServices;
using Games.Item;
using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

public class ItemTreasureWarehousePanel : ComponentBase
{
    public UIScrollView m_RecordScrollView;
    public UITable m_RecordTable;
    public UIScrollView m_ItemScrollView;
    public UIGrid m_ItemGrid;
    public GameObject m_TreasureWarehouseItem;//物品
    public GameObject m_TreasureWarehouseRecord;//记录内容
    public GameObject m_CutSprite;//记录分割线
    public GameObject m_RedPoint; //红点是否显示
    public GameObject m_NoRecord; //记录
    public GameObject m_DownBtn;


    /// <summary>
    /// NGUI BBCode color tags; each colored span in a record line is closed by the "[-]" pop tag
    /// (ColorEnd).
    /// </summary>
    const string Green = "[007C14FF]";
    const string ColorEnd = "[-]";
    const string Gray = "[43596BFF]";
    const string ItemColor = "[1851A6FF]";
    /// <summary>
    /// Last list passed to InitRecord; RecordOnClick and SortItemList read it, so it must stay in
    /// the same order the url indexes were built from.
    /// </summary>
    List<SMDTreasureRecord> TreasureRecordList = new List<SMDTreasureRecord>();

    public override void Awake()
    {
        // The attribute list order is fixed: indexes 0 to 9 must match the assignments below, or
        // the wrong component types are fetched.
        List<GameObject> Items = GetAttrList().m_lstGameObj;
        this.m_RecordScrollView = Items[0].GetComponent<UIScrollView>();
        this.m_RecordTable = Items[1].GetComponent<UITable>();
        this.m_ItemScrollView = Items[2].GetComponent<UIScrollView>();
        this.m_ItemGrid = Items[3].GetComponent<UIGrid>();
        this.m_TreasureWarehouseItem = Items[4];
        this.m_TreasureWarehouseRecord = Items[5];
        this.m_CutSprite = Items[6];
        this.m_RedPoint = Items[7];
        this.m_NoRecord = Items[8];
        this.m_DownBtn = Items[9];

        UIEventListener.Get(m_DownBtn.transform.Find("AllGetBtn").gameObject).onClick = OnClickAllGetItem;
        UIEventListener.Get(m_DownBtn.transform.Find("SortBtn").gameObject).onClick = SortItemList;


        // Run the enable path once directly, since the panel may already be active before the
        // enable event is registered.
        HandleOnEnable(this.rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ITEMTREASUREWAREHOUSEPANEL_ONENABLE, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ITEMTREASUREWAREHOUSEPANEL_ONDISABLE, HandleOnDisable);
    }

    public void HandleOnEnable(string str)
    {
        // Enable and disable events are broadcast with an object name; only the event that names
        // this panel's root object is acted on.
        if (false == IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent<List<SMDTreasureRecord>>(EEventType.InitTreasureWarehouse, InitRecord);
        CEventManager.Instance.RegisterEvent(EEventType.UpdateRedPoint, UpdateRedPoint);
        UpdateRedPoint();
        InitItem();

    }

    public void HandleOnDisable(string str)
    {

        if (false == IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent<List<SMDTreasureRecord>>(EEventType.InitTreasureWarehouse, InitRecord);
        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateRedPoint, UpdateRedPoint);

    }

    public override void Dispose()
    {
        // Drop the data events through the same name check, then remove the enable and disable
        // handlers themselves.
        HandleOnDisable(this.rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ITEMTREASUREWAREHOUSEPANEL_ONENABLE, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ITEMTREASUREWAREHOUSEPANEL_ONDISABLE, HandleOnDisable);
    }

    public void InitItem()
    {
        // Cells are rebuilt from scratch on each call, so the grid always mirrors the list at call
        // time.
        List<CItem> ItemList = GameManager.gameManager.PlayerDataPool.TreasureWarehouseData.GetItemList();

        NGUITools.DestroyChildren(m_ItemGrid.transform);

        for (int i = 0; i < ItemList.Count; i++)
        {
            GameObject c_Cell = NGUITools.AddChild(m_ItemGrid.gameObject, m_TreasureWarehouseItem, true);
            TreasureItem c_Item = CheckAndAddComp<TreasureItem>(c_Cell, true, null);
            c_Cell.SetActive(true);
            // The loop index is stored as the cell's Index, which onItemOnClick uses to choose the
            // tooltip side.
            c_Item.Init(ItemList[i], i);
            UIEventListener.Get(c_Cell.transform.Find("ItemCtrl").gameObject).onClick = onItemOnClick;
        }
        //测试宝物仓库Item上限
        for (int i = ItemList.Count; i < 100; i++)
        {
            // Pads the grid to 100 cells; these extra cells get a TreasureItem but are neither
            // initialized nor activated here.
            GameObject c_Cell = NGUITools.AddChild(m_ItemGrid.gameObject, m_TreasureWarehouseItem, true);
            TreasureItem c_Item = CheckAndAddComp<TreasureItem>(c_Cell, true, null);
        }
        m_ItemGrid.Reposition();
        //清理一下 记录面板
        NGUITools.DestroyChildren(m_RecordTable.transform);
    }

    /// <summary>
    /// Records are rebuilt in full: the InitItem call also empties the record table before new rows
    /// are added.
    /// </summary>
    public void InitRecord(List<SMDTreasureRecord> vTreasureRecordList)
    {   
        InitItem();
        this.TreasureRecordList = vTreasureRecordList;
        // Walks the list backwards, so the last record is added first; i stays the list index and
        // is written into each url so clicks can find the source record.
        for (int i = vTreasureRecordList.Count - 1; i >= 0; i--)
        {
            GameObject c_Cell = NGUITools.AddChild(m_RecordTable.gameObject, m_TreasureWarehouseRecord, true);
            TreasureWarehouseRecord c_Item = CheckAndAddComp<TreasureWarehouseRecord>(c_Cell, true, null);
            string c_ParamStr = "";
            // Picks the action text by record type; types 0 and 1 share one string, 2 and 3 share
            // another, and any other type leaves the text empty.
            switch (vTreasureRecordList[i].RecordTpye)
            {
                case 0:
                    c_ParamStr = StrDictionary.GetClientDictionaryString("#{1669176}");
                    break;
                case 1:
                    c_ParamStr = StrDictionary.GetClientDictionaryString("#{1669176}");
                    break;
                case 2:
                case 3:
                    c_ParamStr = StrDictionary.GetClientDictionaryString("#{1669177}");
                    break;
                case 4:

                    c_ParamStr = StrDictionary.GetClientDictionaryString("#{72012}");
                    break;
                case 5:
                    c_ParamStr = StrDictionary.GetClientDictionaryString("#{72013}");
                    break;
            }
            string c_ItemRecord = GetTreasureWarehouseRecordUrl(vTreasureRecordList[i],i);

            // Builds two lines: the gray time, such as "03-15 14:20:05 ", then the green role
            // name, the gray action text and the item links in ItemColor.
            c_Item.Init(Gray+ LongToData(vTreasureRecordList[i].OptTime).ToString("MM-dd HH:mm:ss ") + "[-]\n" + Green + GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.RoleName + "[-]" + Gray + c_ParamStr + "[-]" + ItemColor + c_ItemRecord);
            UIEventListener.Get(c_Cell).onClick = RecordOnClick;
            // A separator is added after every record except index 0, which is added last, so
            // separators only fall between records.
            if (i != 0)
            {
                GameObject c_Line = NGUITools.AddChild(m_RecordTable.gameObject, m_CutSprite, true);
                c_Line.SetActive(true);
            }
        }
        // Separators have no UILabel and are skipped; each label row gets a BoxCollider the size
        // of its text so a tap anywhere on it reaches RecordOnClick.
        for (int i = 0; i < m_RecordTable.GetChildList().Count; i++)
        {
           UILabel c_Label = m_RecordTable.GetChildList()[i].GetComponent<UILabel>();
           if (c_Label != null)
           {
               c_Label.multiLine = c_Label.multiLine;
               BoxCollider c_Collider = c_Label.gameObject.GetComponent<BoxCollider>();
               if (null == c_Collider)
               {
                   c_Collider = c_Label.gameObject.AddComponent<BoxCollider>();
               }
               // The fixed x of 198 and the negative half height offset the box from the label's
               // origin so it covers the text below it.
               Vector3 c_BoxCenter = new Vector3(198f, -c_Label.localSize.y / 2f);
               Vector3 c_BoxSize = c_Label.localSize;
               c_Collider.center = c_BoxCenter;
               c_Collider.size = c_BoxSize;
           }
        }
        m_RecordTable.Reposition();
        // The empty-record hint follows the list count, shown only for an empty list.
        if (vTreasureRecordList.Count == 0)
        {
            m_NoRecord.SetActive(true);
        }
        else
        {             
            m_NoRecord.SetActive(false);
        }
    }

    public void onItemOnClick(GameObject vObj)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        // vObj is the "ItemCtrl" child, so the TreasureItem is read from its parent cell.
        TreasureItem c_Item = CheckAndAddComp<TreasureItem>(vObj.transform.parent.gameObject, true, null);
        Vector3 c_Vec = c_Item.rootTransform.localPosition;
        // Indexes 0, 5, 10 and so on take the first branch: the tip moves 80 further right and the
        // fourth argument is true; index 7 gives 7 % 5 = 2 and the other branch.
        if (c_Item.Index % 5 < 1)
        {
            c_Vec.x = c_Vec.x + vObj.GetComponent<UIWidget>().width / 2 + 80;
            c_Vec.y = c_Vec.y + vObj.GetComponent<UIWidget>().height / 2 + 85;
            PopTip.Instance.ToPopItemTips(c_Item.c_Item, CheckAndAddComp<UIItemCtrl>(vObj, true, null), c_Vec, true, false, true, -1, -1, false, 1);
        }
        else
        {
            c_Vec.x = c_Vec.x + vObj.GetComponent<UIWidget>().width / 2 ;
            c_Vec.y = c_Vec.y + vObj.GetComponent<UIWidget>().height / 2 + 85;
            PopTip.Instance.ToPopItemTips(c_Item.c_Item, CheckAndAddComp<UIItemCtrl>(vObj, true, null), c_Vec, false, false, true, -1, -1, false, 1);
        }
    }

    DateTime LongToData(Int64 lTimes)
    {
        // Reads the value as milliseconds since 0001-01-01; the start is already Local, so
        // ToLocalTime does not shift it, and 1000 gives 0001-01-01 00:00:01.
        DateTime time = new System.DateTime(1, 1, 1, 0, 0, 0, System.DateTimeKind.Local);
        return time.AddMilliseconds(lTimes).ToLocalTime();
    }

    String GetTreasureWarehouseRecordUrl(SMDTreasureRecord vTreasureRecord,int nIndex)
    {
        string c_Url = "";
        for (int i = 0; i < vTreasureRecord.ItemId.Count; i++)
        {
           Tab_CommonItem c_CommonItem =  DataInstance<Tab_CommonItem>.Instance.GetDataById(vTreasureRecord.ItemId[i]);
           if (c_CommonItem != null)
           {
               if (c_CommonItem.ClassID == 4)
               {
                   c_Url += "[url=" + 1 + "_" + nIndex.ToString() + "_" + i.ToString() +  "]" + "[" + c_CommonItem.Name + "]" + "[/url]";
               }
               else
               {
                   c_Url += "[url=" + 2 + "_" + nIndex.ToString() + "_" + i.ToString() +  "]" + "[" + c_CommonItem.Name +"]" + "[/url]";
               }
           }
        }
        return c_Url;
    }

    public void SetUpNGUIText(UILabel nLabel)
    {
        if (nLabel == null)
        {
            return;
        }
        // Copies the label's settings into the shared NGUIText state, then turns on color-tag
        // parsing and widens the rect to 1000000 so lines are not wrapped.
        nLabel.UpdateNGUIText();
        NGUIText.encoding = true;
        NGUIText.symbolStyle = NGUIText.SymbolStyle.Colored;
        NGUIText.rectWidth = 1000000;
    }

    void RecordOnClick(GameObject vObj)
    {
        Vector3 c_TouchVec = UICamera.lastWorldPosition;
        // Only a tap on a url span gives a value, for example "1_3_0"; taps on plain text do
        // nothing.
        string c_Url = vObj.GetComponent<UILabel>().GetUrlAtPosition(c_TouchVec);
        if (!string.IsNullOrEmpty(c_Url))
        {
            string[] c_Split = c_Url.Split('_');
            if (c_Split.Length >= 3)
            {
                if (int.Parse(c_Split[0]) == 1)
                {
                    int c_Index = int.Parse(c_Split[1]);
                    int c_IndexItem = int.Parse(c_Split[2]);
                    // Both indexes are bounds-checked against the current TreasureRecordList
                    // before use; the item index is checked against ItemId even though this branch
                    // reads EquipItem.
                    if (c_Index < TreasureRecordList.Count && c_Index >= 0 && c_IndexItem < TreasureRecordList[c_Index].ItemId.Count && c_IndexItem >= 0)
                    {
                        // Prefix 1 builds the tip item from the record's full EquipItem data.
                        CItem c_CommItem = new CItem(TreasureRecordList[c_Index].EquipItem[c_IndexItem]);
                        GameManager.gameManager.PlayerDataPool.ItemCtrl = null;
                        Vector3 c_CenterV = Vector3.zero;
                        // Finds the clicked link in the label again by rebuilding its exact tag
                        // text, then converts its position into the space of the first UIRoot; if
                        // it is not found, the tip opens at zero.
                        if (ChatTool.GetUrlPositionInLabel(vObj.GetComponent<UILabel>(), "[url=" + 1 + "_" + c_Index.ToString() + "_" + c_IndexItem.ToString() + "]" + "[" + c_CommItem.GetCommonItemTab.Name + "]" + "[/url]", out c_CenterV))
                        {
                            c_CenterV = UIRoot.list[0].transform.InverseTransformPoint(vObj.GetComponent<UILabel>().cachedTransform.TransformPoint(c_CenterV));
                        }
                        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
                        PopTip.Instance.ToPopItemTips(c_CommItem, null, c_CenterV, true, false, true, -1, -1, false, -1);
                    }
                }
                else if (int.Parse(c_Split[0]) == 2)
                {
                    int c_Index = int.Parse(c_Split[1]);
                    int c_IndexItem = int.Parse(c_Split[2]);
                    if (c_Index < TreasureRecordList.Count && c_Index >= 0 && c_IndexItem < TreasureRecordList[c_Index].ItemId.Count && c_IndexItem >= 0)
                    {
                        // Prefix 2 only has an item id, so the tip item is created empty with just
                        // ItemId set.
                        CItem c_CommItem = new CItem();
                        c_CommItem.ItemId = TreasureRecordList[c_Index].ItemId[c_IndexItem];
                        Vector3 c_CenterV = Vector3.zero;
                        if (ChatTool.GetUrlPositionInLabel(vObj.GetComponent<UILabel>(), "[url=" + 2 + "_" + c_Index.ToString() + "_" + c_IndexItem.ToString() + "]" + "[" + c_CommItem.GetCommonItemTab.Name + "]" + "[/url]", out c_CenterV))
                        {
                            c_CenterV = UIRoot.list[0].transform.InverseTransformPoint(vObj.GetComponent<UILabel>().cachedTransform.TransformPoint(c_CenterV));
                        }
                        GameManager.gameManager.PlayerDataPool.ItemCtrl = null;
                        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
                        PopTip.Instance.ToPopItemTips(c_CommItem, null, c_CenterV, true, false, true, -1, -1, false, -1);
                    }
                }
            }
        }
    }

    public void SortItemList(GameObject vObj)
    {
        List<CItem> c_ListItem = GameManager.gameManager.PlayerDataPool.TreasureWarehouseData.m_WarehouseList.GetList();
        // With an empty warehouse, a message is shown and nothing is sorted or redrawn.
        if (c_ListItem.Count == 0)
        {
            MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{7907}"));
            return;
        }
        GameManager.gameManager.PlayerDataPool.TreasureWarehouseData.IsSort = true;
        ItemTool.ItemSort(c_ListItem);
        // Redraws the panel with the stored records, which also rebuilds the item grid from the
        // sorted list.
        InitRecord(this.TreasureRecordList);
    }

    public void OnClickAllGetItem(GameObject vObj)
    {
        if (GameManager.gameManager.PlayerDataPool.TreasureWarehouseData.m_WarehouseList.GetList().Count == 0)
        {
            MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{7907}"));
            return;
        }

        // Type 2 asks the server to take items out of the warehouse; the panel is not changed here
        // and waits for later events.
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_OutTreasureWarehouse_Ask c_Msg = new CG_OutTreasureWarehouse_Ask();
        c_Msg.Type = 2;
        Shark.NetworkSystem.Instance.SendMessage(c_Msg);
    }
    
    public void UpdateRedPoint()
    {
       // The red point is shown when the warehouse list holds at least one item.
       if(GameManager.gameManager.PlayerDataPool.TreasureWarehouseData.m_WarehouseList.GetList().Count >= 1)
       {
           m_RedPoint.SetActive(true);
       }
       else
       { 
           m_RedPoint.SetActive(false);
       }
    }
}

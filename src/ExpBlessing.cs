/*
 * Drives a panel that raises the player's blessing level either by spending one of three bag items
 * or by spending pooled blessing exp at one of three ratios, and animates the result. Awake
 * registers three event handlers. Init then reads the level's Tab_LevelSealAttr row and fills the
 * labels, InitClick binds the AttributeList buttons, and OnEnable refreshes attributes, item
 * counts and red dots. The start buttons only send a CG_RequestLevelSealLevelUp; the panel changes
 * later, when the BlessingUpdatePanel event reaches UpdatePanel, which starts the UpdateExp
 * coroutine to move the progress bar and, on a level-up, redraw attributes and play effects. State
 * shared between these steps lives in fields: vData and vOldData hold table rows, isExp and
 * m_isExpBlessing record which kind of request was sent last, and m_ExpRatio, m_cost and m_GetExp
 * hold the chosen ratio and its figures for Tips.
 */
using Games.Item;
using Shark;
using System;
using System.Collections;
using UnityEngine;
using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

/// <summary>
/// Blessing level 1000 acts as the cap: UpdateAttr, Init and the tab handlers switch to a max-level
/// layout there, RedBtn hides both red dots, and UpdateAttr reads row 1000 for any level at or
/// above it.
/// </summary>
public class ExpBlessing : ComponentBase
{
    GameObject m_ExpBlessing;           // 经验祝福选项
    GameObject m_ItemBlessing;          // 道具祝福选项
    GameObject m_Exp;                   // 祝福度
    GameObject m_Combat;                // 战斗力
    GameObject m_Attr;                  // 祝福属性
    /// <summary>
    /// Selected ratio option, 1 to 3, parsed from the clicked button's name; Init resets it to 1,
    /// and OnExpBeginBtnClick sends it minus one as CostType.
    /// </summary>
    int m_ExpRatio;                     // 祝福经验加成比例
    /// <summary>
    /// Row for the current level; UpdatePanel reloads it only on a level-up, and both the progress
    /// bar and RedBtn divide by or compare against its Exp.
    /// </summary>
    Tab_LevelSealAttr vData;            // 表格数据
    /// <summary>
    /// Row for the level before the last level-up, used by UpdateExp as the bar's maximum while the
    /// bar fills to full.
    /// </summary>
    Tab_LevelSealAttr vOldData;         // 升级前数据
    /// <summary>
    /// True after an exp request and false after an item request; Tips shows a message only when it
    /// is true.
    /// </summary>
    bool isExp;                         // 升级的道具类型
    AttributeList m_attrlist;
    /// <summary>
    /// Set by OnExpRatioBtnClick: 0 for ratio 1, and the rounded-up cost for ratios 2 and 3.
    /// </summary>
    long m_cost;                        // 消耗祝福点数
    /// <summary>
    /// NGUI color tag placed before a zero item count in UpdateItem.
    /// </summary>
    string ItemRedColor;                // 物品数量红色
    string ItemNumColor;                // 物品数量白色
    /// <summary>
    /// Pooled BlessingExp times 1.5, rounded by Convert.ToInt64; recomputed in Init and UpdatePanel
    /// and divided by the server rate to give the cost shown on option 2.
    /// </summary>
    long m_OneHalfValue;                // 培养学识1.5倍时的祝福点数
    long m_DoubleValue;                 // 培养学识2倍时的祝福点数
    /// <summary>
    /// Set only for ratios 2 and 3; ratio 1 leaves the previous value, which Tips does not read for
    /// that ratio.
    /// </summary>
    long m_GetExp;                      // 获得经验
    /// <summary>
    /// Read by UpdatePanel: when true, the pooled exp is treated as spent and zeroed locally.
    /// </summary>
    bool m_isExpBlessing;               // 是经验培养还是道具培养

    public override void Awake()
    {
        // UpdatePanel and RedBtn read vData and m_attrlist, so these handlers rely on Init having
        // run before any of these events arrive.
        CEventManager.Instance.RegisterEvent<long, bool, int>(EEventType.BlessingUpdatePanel, UpdatePanel);
        CEventManager.Instance.RegisterEvent(EEventType.BlessingTips, Tips);
        CEventManager.Instance.RegisterEvent(EEventType.BlessingExpUpdate, RedBtn);
        // Init must come before InitClick and OnEnable, since both use m_attrlist and the child
        // objects that Init looks up.
        Init();
        InitClick();
        // Called directly so the panel is refreshed once at the end of setup.
        OnEnable();
    }

    void OnEnable()
    {
        // False means the attribute rows are redrawn without the per-row level-up effect.
        UpdateAttr(false);
        UpdateItem();
        // RedBtn sets red dots 3 and 4, and TickRed reads them, so this order matters.
        RedBtn();
        TickRed();
    }

    void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent<long, bool, int>(EEventType.BlessingUpdatePanel, UpdatePanel);
        CEventManager.Instance.UnRegisterEvent(EEventType.BlessingTips, Tips);
        CEventManager.Instance.UnRegisterEvent(EEventType.BlessingExpUpdate, RedBtn);
    }

    //---------------------------------------------
    public override void Dispose()
    {
        // The three event handlers are removed before the fields they read are nulled below.
        OnDisable();
        // These are the same three item slot buttons, named 0 to 2, that Init attached click
        // delegates to.
        for (int i = 0; i < 3; i++)
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(m_ItemBlessing.transform.Find(i.ToString()).GetComponent<UIButton>());
        m_ExpBlessing = null;
        m_ItemBlessing = null;
        m_Exp = null;
        m_Combat = null;
        m_Attr = null;
        vData = null;
        vOldData = null;
        m_attrlist = null;
        ItemRedColor = "";
        ItemNumColor = "";
        ItemCtrl = null;
    }

    /// <summary> 更新属性名称和对应值
    /// 
    /// </summary>
    void UpdateAttr(bool isLevel)
    {
        //当前祝福等级为0时
        if (GameManager.gameManager.PlayerDataPool.BlessingLevel == 0)
        {
            // At level 0 the row-1 values are shown as the current values, and the next-value
            // columns (children 2 and 3) are hidden.
            Tab_LevelSealAttr data = DataInstance<Tab_LevelSealAttr>.Instance.GetDataById(1);
            if (data == null) return;

            for (int i = 0; i < data.AttrIdList.Count; i++)
            {
                var go = m_Attr.transform.Find(i.ToString()).gameObject;
                // Slot objects under m_Attr are found by index name; an attribute id of -1 hides
                // that slot.
                if (data.AttrIdList[i] == -1) {
                    go.SetActive(false);
                    continue;
                }
                go.transform.GetChild(0).GetComponent<UILabel>().text = UITool.GetFormatAttrName(data.AttrIdList[i]);
                go.transform.GetChild(1).GetComponent<UILabel>().text = data.AttrValueList[i].ToString();
                // Slot 3 is formatted by its property type instead of as the raw number, so its
                // value text is overwritten here.
                if (i == 3) go.transform.GetChild(1).GetComponent<UILabel>().text = UIManager.GetAttrValueTxt(data.AttrValueList[i], (EPropertyType)data.AttrIdList[i]);
                go.transform.GetChild(2).gameObject.SetActive(false);
                go.transform.GetChild(3).gameObject.SetActive(false);
            }
        }
        //当前祝福等级不值1000时
        else if (GameManager.gameManager.PlayerDataPool.BlessingLevel < 1000)
        {
            // Levels 1 to 999 show the current row and the next one side by side; a missing row
            // for either stops the redraw before any slot changes.
            Tab_LevelSealAttr data = DataInstance<Tab_LevelSealAttr>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.BlessingLevel);
            Tab_LevelSealAttr nextData = DataInstance<Tab_LevelSealAttr>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.BlessingLevel + 1);
            if (data == null) return;
            if (nextData == null) return;

            for (int i = 0; i < data.AttrIdList.Count; i++)
            {
                var go = m_Attr.transform.Find(i.ToString()).gameObject;
                if (data.AttrIdList[i] == -1)
                {
                    go.SetActive(false);
                    continue;
                }
                go.transform.GetChild(0).GetComponent<UILabel>().text = UITool.GetFormatAttrName(data.AttrIdList[i]);
                go.transform.GetChild(1).GetComponent<UILabel>().text = data.AttrValueList[i].ToString();
                go.transform.GetChild(2).GetComponent<UILabel>().text = nextData.AttrValueList[i].ToString();
                if (i == 3)
                {
                    go.transform.GetChild(1).GetComponent<UILabel>().text = UIManager.GetAttrValueTxt(data.AttrValueList[i], (EPropertyType)data.AttrIdList[i]);
                    go.transform.GetChild(2).GetComponent<UILabel>().text = UIManager.GetAttrValueTxt(nextData.AttrValueList[i], (EPropertyType)nextData.AttrIdList[i]);
                }
                go.transform.GetChild(2).gameObject.SetActive(true);
                go.transform.GetChild(3).gameObject.SetActive(true);
                // Only a level-up redraw from UpdateExp passes isLevel true, which plays the
                // attribute-rise effect in each visible slot.
                if (isLevel) EffectManager.Instance.CreateEffect("UIEffect/BG_ui_huoyuedu_shuxingtisheng_01", go.transform.Find("Effect").gameObject, 0, "BG_ui_huoyuedu_shuxingtisheng_01", 1000);
            }
        }
        //当前祝福等级达到1000时
        else
        {
            // At level 1000 or above, row 1000 is read and the next-value columns are hidden,
            // since there is no next level to show.
            Tab_LevelSealAttr data = DataInstance<Tab_LevelSealAttr>.Instance.GetDataById(1000);
            if (data == null) return;

            for (int i = 0; i < data.AttrIdList.Count; i++)
            {
                var go = m_Attr.transform.Find(i.ToString()).gameObject;
                if (data.AttrIdList[i] == -1)
                {
                    go.SetActive(false);
                    continue;
                }
                go.transform.GetChild(0).GetComponent<UILabel>().text = UITool.GetFormatAttrName(data.AttrIdList[i]);
                go.transform.GetChild(1).GetComponent<UILabel>().text = data.AttrValueList[i].ToString();
                if (i == 3)
                    go.transform.GetChild(1).GetComponent<UILabel>().text = UIManager.GetAttrValueTxt(data.AttrValueList[i], (EPropertyType)data.AttrIdList[i]);

                go.transform.GetChild(2).gameObject.SetActive(false);
                go.transform.GetChild(3).gameObject.SetActive(false);
            }
        }
        // Exactly level 1000 turns objects 9 and 11 off and 10 and 12 on, the same max-level
        // layout that Init and the tab handlers set.
        if (GameManager.gameManager.PlayerDataPool.BlessingLevel == 1000)
        {
            m_attrlist.m_lstGameObj[9].SetActive(false);
            m_attrlist.m_lstGameObj[10].SetActive(true);
            m_attrlist.m_lstGameObj[11].SetActive(false);
            m_attrlist.m_lstGameObj[12].SetActive(true);
        }
    }

    /// <summary> 更新物品UI
    /// 
    /// </summary>
    void UpdateItem()
    {
        // The three slots show three consecutive item data ids, 103000710 to 103000712, the same
        // ids that OnItemBeginBtnClick and RedBtn check.
        int dataid = 103000710;
        for (int i = 0; i < 3; i++)
        {
            var go = m_ItemBlessing.transform.Find(i.ToString()).gameObject;
            // Each refresh hands a fresh CItem carrying the bag count to the slot's UIItemCtrl.
            CItem item = new CItem();
            item.ItemId = dataid;
            item.ItemCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(dataid);
            var itemCtrl = CheckAndAddComp<UIItemCtrl>(go);
            itemCtrl.ChangeItem(item);

            int itemNum = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(dataid);
            // A zero count gets the red color prefix and any other count the white one; for
            // example, 0 shows red and 3 shows white.
            if (itemNum == 0)
                go.transform.Find("ItemCountTxt").GetComponent<UILabel>().text = ItemRedColor + itemNum.ToString();
            else
                go.transform.Find("ItemCountTxt").GetComponent<UILabel>().text = ItemNumColor + itemNum.ToString();

            dataid += 1;
        }
    }

    /// <summary> 绑定button回调
    /// 
    /// </summary>
    void InitClick()
    {
        //道具培养或经验培养按钮
        UIEventListener.Get(m_attrlist.m_lstUIButton[0].gameObject).onClick = OnItemBeginBtnClick;
        // Assigning onClick replaces any delegate already on the listener, so running InitClick
        // again rebinds the buttons rather than stacking handlers.
        UIEventListener.Get(m_attrlist.m_lstUIButton[1].gameObject).onClick = OnExpBeginBtnClick;

        //经验祝福比例按钮
        for (int i = 0; i < 6; i++)
        {
            // Buttons 2 to 7 all go to OnExpRatioBtnClick, which tells them apart by GameObject
            // name, so each name must parse as an int and match a child of m_ExpBlessing that has
            // a Select object.
            UIEventListener.Get(m_attrlist.m_lstUIButton[i + 2].gameObject).onClick = OnExpRatioBtnClick;
        }

        //切换到道具培养或经验培养按钮
        UIEventListener.Get(m_attrlist.m_lstUIButton[8].gameObject).onClick = OnItemBlessingClick;
        UIEventListener.Get(m_attrlist.m_lstUIButton[9].gameObject).onClick = OnExpBlessingClick;

        //提示按钮
        UIEventListener.Get(m_attrlist.m_lstUIButton[10].gameObject).onClick = OnHelpBtnClick;

        //关闭按钮
        UIEventListener.Get(m_attrlist.m_lstUIButton[11].gameObject).onClick = OnCloseBtnClick;
    }

    /// <summary> 初始化
    /// 
    /// </summary>
    void Init()
    {
        // The panel starts on the item side: m_isExpBlessing is false, and the item objects are
        // shown while the exp objects are hidden below.
        m_isExpBlessing = false;
        ItemRedColor = "[FF0A0AFF]";
        ItemNumColor = "[FFFFFFFF]";

        // Level 0 has no row of its own and reads row 1, as UpdateAttr and GetPower do.
        vData = DataInstance<Tab_LevelSealAttr>.Instance.GetDataById(Math.Max(GameManager.gameManager.PlayerDataPool.BlessingLevel, 1));
        // A missing row stops Init here, before m_attrlist and the child objects are looked up.
        if (vData == null) return;

        // Example: BlessingExp 1000 gives 1500 and 2000; Convert.ToInt64 rounds the float product
        // to the nearest whole number.
        m_OneHalfValue = Convert.ToInt64(GameManager.gameManager.PlayerDataPool.BlessingExp * 1.5f);
        m_DoubleValue = Convert.ToInt64(GameManager.gameManager.PlayerDataPool.BlessingExp * 2f);

        m_attrlist = rootTransform.GetComponent<AttributeList>();
        // Objects 5 to 8 form pairs that the two tab handlers flip; this is the item-side state,
        // the same one OnItemBlessingClick sets.
        m_attrlist.m_lstGameObj[6].SetActive(true);
        m_attrlist.m_lstGameObj[5].SetActive(false);
        m_attrlist.m_lstGameObj[8].SetActive(false);
        m_attrlist.m_lstGameObj[7].SetActive(true);

        m_Exp = rootTransform.Find("BlessingExp").gameObject;
        m_ExpBlessing = rootTransform.Find("Blessing/ExpBlessing").gameObject;
        m_ItemBlessing = rootTransform.Find("Blessing/ItemBlessing").gameObject;
        m_Attr = rootTransform.Find("BlessingAttr").gameObject;
        m_Combat = rootTransform.Find("Combat").gameObject;

        m_ExpBlessing.SetActive(false);
        m_ItemBlessing.SetActive(true);

        m_Exp.transform.Find("Label").GetComponent<UILabel>().text = "Lv." + GameManager.gameManager.PlayerDataPool.BlessingLevel.ToString();
        m_Exp.transform.Find("ExpInfo/ExpValue").GetComponent<UILabel>().text = ShowExp(GameManager.gameManager.PlayerDataPool.BlessingExp);
        // The bar shows exp inside the current level (curBlessingExp) against the row's Exp, while
        // ExpValue shows the separate pooled BlessingExp.
        m_Exp.transform.Find("ExpInfo/ExpLabel").GetComponent<UILabel>().text = string.Format("{0}/{1}", ShowExp(GameManager.gameManager.PlayerDataPool.curBlessingExp), ShowExp(vData.Exp));
        // Example: curBlessingExp 300 and a row Exp of 1200 give a bar value of 0.25.
        m_Exp.transform.Find("ExpInfo").GetComponent<UIProgressBar>().value = (float)GameManager.gameManager.PlayerDataPool.curBlessingExp / (float)vData.Exp;

        m_ExpBlessing.transform.Find("1/Label").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{16500}") + StrDictionary.GetClientDictionaryString("#{16501}");
        m_ExpBlessing.transform.Find("2/Label").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{16502}");
        m_ExpBlessing.transform.Find("3/Label").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{16504}");

        // The shown cost is the boosted amount divided by the server rate, rounded up and at least
        // 1, with the rate floored at 1 so the division never uses 0; for example, 1500 with rate
        // 400 is 3.75, shown as 4.
        m_ExpBlessing.transform.Find("2/value").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{16503}", Math.Max((int)Math.Ceiling((double)m_OneHalfValue / (double)Math.Max(GameManager.gameManager.ServerCfg.LevelSealOneHalfRate, 1)), 1));
        m_ExpBlessing.transform.Find("3/value").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{16505}", Math.Max((int)Math.Ceiling((double)m_DoubleValue / (double)Math.Max(GameManager.gameManager.ServerCfg.LevelSealDoubleRate, 1)), 1));
        // With no pooled exp, the minimum of 1 above would still show 1, so both costs are
        // overwritten with 0.
        if (GameManager.gameManager.PlayerDataPool.BlessingExp == 0)
        {
            m_ExpBlessing.transform.Find("2/value").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{16503}", 0);
            m_ExpBlessing.transform.Find("3/value").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{16505}", 0);
        }

        // GetPower is given the raw level and maps level 0 to row 1 itself.
        rootTransform.Find("Combat/Label").GetComponent<UILabel>().text = GetPower(GameManager.gameManager.PlayerDataPool.BlessingLevel).ToString();

        // Instantiates the prefab held in object 0 under Scale/Effect each time Init runs.
        NGUITools.AddChild(rootTransform.Find("Scale/Effect").gameObject, m_attrlist.m_lstGameObj[0], true);
        m_attrlist.m_lstGameObj[1].SetActive(true);

        // Clears all three ratio highlights and then selects option 1, the option whose cost
        // OnExpRatioBtnClick sets to 0.
        for (int i = 1; i < 4; i++)
        {
            m_ExpBlessing.transform.Find(i.ToString() + "/Select").gameObject.SetActive(false);
        }

        m_ExpBlessing.transform.Find("1/Select").gameObject.SetActive(true);
        m_ExpRatio = 1;

        if (GameManager.gameManager.PlayerDataPool.BlessingLevel == 1000)
        {
            m_attrlist.m_lstGameObj[9].SetActive(false);
            m_attrlist.m_lstGameObj[10].SetActive(true);
            m_attrlist.m_lstGameObj[11].SetActive(false);
            m_attrlist.m_lstGameObj[12].SetActive(true);
        }
        else
        {
            m_attrlist.m_lstGameObj[9].SetActive(true);
            m_attrlist.m_lstGameObj[10].SetActive(false);
            m_attrlist.m_lstGameObj[11].SetActive(true);
            m_attrlist.m_lstGameObj[12].SetActive(false);
        }

        // The prefab in object 2 is added under object 1 only while object 1 has no children, so a
        // second Init does not stack copies.
        if (m_attrlist.m_lstGameObj[1].transform.childCount == 0)
        {
            NGUITools.AddChild(m_attrlist.m_lstGameObj[1], m_attrlist.m_lstGameObj[2], true);
        }

        //初始化物品ui信息
        for (int i = 0; i < 3; i++)
        {
            // Ensures each of the three slots has a UIItemCtrl and adds its BtnOnClick to the
            // slot's root UIButton; ItemCtrl ends up holding slot 2's controller.
            CheckAndAddComp<UIItemCtrl>(m_ItemBlessing.transform.Find(i.ToString()).gameObject);
            ItemCtrl = CheckAndAddComp<UIItemCtrl>(m_ItemBlessing.transform.Find(i.ToString()).gameObject);
            ItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(ItemCtrl.BtnOnClick));
        }
    }
    /// <summary>
    /// Holds the last slot controller set in Init; Dispose clears it.
    /// </summary>
    UIItemCtrl ItemCtrl;

    /// <summary> 道具培养界面
    /// 
    /// </summary>
    /// <param name="go"></param>
    public void OnItemBlessingClick(GameObject go)
    {
        // Shows the item panel and sets objects 5 to 8 to the item-side state; OnExpBlessingClick
        // is its mirror.
        m_ItemBlessing.gameObject.SetActive(true);
        m_ExpBlessing.gameObject.SetActive(false);
        m_attrlist.m_lstGameObj[6].SetActive(true);
        m_attrlist.m_lstGameObj[5].SetActive(false);
        m_attrlist.m_lstGameObj[8].SetActive(false);
        m_attrlist.m_lstGameObj[7].SetActive(true);

        // Only the max level forces objects 9 to 12 here; below it they keep the state Init set.
        if (GameManager.gameManager.PlayerDataPool.BlessingLevel == 1000)
        {
            m_attrlist.m_lstGameObj[9].SetActive(false);
            m_attrlist.m_lstGameObj[10].SetActive(true);
            m_attrlist.m_lstGameObj[11].SetActive(false);
            m_attrlist.m_lstGameObj[12].SetActive(true);
        }
    }

    /// <summary> 经验培养界面
    /// 
    /// </summary>
    /// <param name="go"></param>
    public void OnExpBlessingClick(GameObject go)
    {
        // Mirror of OnItemBlessingClick for the exp panel; TickRed calls it when red dot 4 is on.
        m_ItemBlessing.SetActive(false);
        m_ExpBlessing.SetActive(true);
        m_attrlist.m_lstGameObj[5].SetActive(true);
        m_attrlist.m_lstGameObj[6].SetActive(false);
        m_attrlist.m_lstGameObj[7].SetActive(false);
        m_attrlist.m_lstGameObj[8].SetActive(true);

        if (GameManager.gameManager.PlayerDataPool.BlessingLevel == 1000)
        {
            m_attrlist.m_lstGameObj[9].SetActive(false);
            m_attrlist.m_lstGameObj[10].SetActive(true);
            m_attrlist.m_lstGameObj[11].SetActive(false);
            m_attrlist.m_lstGameObj[12].SetActive(true);
        }
    }

    /// <summary> 道具开始按钮
    /// 
    /// </summary>
    /// <param name="go"></param>
    public void OnItemBeginBtnClick(GameObject go)
    {
        // Allowed when any of the three item ids has a count above 0; the request carries only the
        // type, not which item.
        if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(103000710) > 0 || GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(103000711) > 0 || GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(103000712) > 0)
        {
            //发送协议
            var systemReq = new CG_RequestLevelSealLevelUp();
            systemReq.Type = (int)LevelSealType.LVL_UP_DAO;
            Shark.NetworkSystem.Instance.SendMessage(systemReq);

            // Clearing both flags keeps Tips silent and stops the next UpdatePanel from zeroing
            // the pooled exp.
            isExp = false;
            m_isExpBlessing = false;
        }
        else
            MessageTipManager.ShowTips(2108);
    }

    /// <summary> 经验培养比例按钮
    /// 
    /// </summary>
    /// <param name="go"></param>
    public void OnExpRatioBtnClick(GameObject go)
    {
        // Only options 1 to 3 have Select objects to clear; the clicked option's highlight is
        // turned on next.
        for (int i = 1; i < 4; i++)
        {
            m_ExpBlessing.transform.Find(i.ToString() + "/Select").gameObject.SetActive(false);
        }

        m_ExpBlessing.transform.Find(go.name + "/Select").gameObject.SetActive(true);
        // int.Parse throws if the button's name is not a number.
        m_ExpRatio = int.Parse(go.name);

        // Ratio 1 costs nothing, while ratios 2 and 3 use the same rounding as the labels.
        // Example: m_DoubleValue 2000 with LevelSealDoubleRate 600 gives 3.33, so m_cost is 4, and
        // BlessingExp 1000 gives m_GetExp 2000.
        switch (m_ExpRatio)
        {
            case 1:
                m_cost = 0;
                break;
            case 2:
                m_cost = Math.Max((int)Math.Ceiling((double)m_OneHalfValue / Math.Max(GameManager.gameManager.ServerCfg.LevelSealOneHalfRate, 1)), 1);
                m_GetExp = Convert.ToInt64(GameManager.gameManager.PlayerDataPool.BlessingExp * 1.5f);
                break;
            case 3:
                m_cost = Math.Max((int)Math.Ceiling((double)m_DoubleValue / Math.Max(GameManager.gameManager.ServerCfg.LevelSealDoubleRate, 1)), 1);
                m_GetExp = Convert.ToInt64(GameManager.gameManager.PlayerDataPool.BlessingExp * 2f);
                break;
        }
    }

    /// <summary> 经验开始按钮
    /// 
    /// </summary>
    /// <param name="go"></param>
    public void OnExpBeginBtnClick(GameObject go)
    {
        // Shows a tip and stops when the pool is empty, before any flag changes.
        if (GameManager.gameManager.PlayerDataPool.BlessingExp == 0)
        {
            MessageTipManager.ShowTips(16526);
            return;
        }
        //发送协议
        var systemReq = new CG_RequestLevelSealLevelUp();
        systemReq.Type = (int)LevelSealType.LVL_UP_YUAN;
        // Maps ratios 1, 2 and 3 to CostType 0, 1 and 2.
        systemReq.CostType = m_ExpRatio - 1;
        Shark.NetworkSystem.Instance.SendMessage(systemReq);

        // Setting both flags makes the next BlessingTips event show the cost message and the next
        // UpdatePanel zero the pooled exp.
        isExp = true;
        m_isExpBlessing = true;
    }

    /// <summary> 关闭按钮
    /// 
    /// </summary>
    /// <param name="go"></param>
    public void OnCloseBtnClick(GameObject go)
    {
        UIManager.CloseUI((int)EUIType.LevelSealUI);
    }

    /// <summary> 祝福提示
    /// 
    /// </summary>
    /// <param name="go"></param>
    public void OnHelpBtnClick(GameObject go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{16507}"),
                StrDictionary.GetClientDictionaryString("#{16506}"),
                NGUIText.Alignment.Left);
    }

    /// <summary> 更新经验面板
    /// 
    /// </summary>
    /// <param name="Exp"></param>
    /// <param name="islevel"></param>
    /// <param name="oldlevel"></param>
    public void UpdatePanel(long Exp, bool islevel, int oldlevel)
    {
        // Item counts and red dots are refreshed first, using vData as it was before any level
        // change below.
        RedBtn();
        UpdateItem();
        // After an exp request the whole pool is treated as spent: the label shows 0 and
        // BlessingExp is cleared locally.
        if (m_isExpBlessing)
        {
            m_Exp.transform.Find("ExpInfo/ExpValue").GetComponent<UILabel>().text = ShowExp(0);
            GameManager.gameManager.PlayerDataPool.BlessingExp = 0;
        }

        // The animation starts from where the bar currently stands, not from a recomputed value.
        float curExp = m_Exp.transform.Find("ExpInfo").GetComponent<UIProgressBar>().value;
        // Target fraction within the same level; for example, Exp 800 against a row Exp of 1000
        // gives 0.8.
        float Exp2 = (float)Exp / (float)vData.Exp;

        if (islevel)
        {
            // On a level-up both rows are reloaded; if either is missing, the method returns
            // before the bar, level label, power and cost labels are updated.
            vOldData = DataInstance<Tab_LevelSealAttr>.Instance.GetDataById(oldlevel);
            vData = DataInstance<Tab_LevelSealAttr>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.BlessingLevel);
            if (vOldData == null) return;
            if (vData == null) return;

            Exp2 = (float)Exp / (float)vData.Exp;
            // Passing 1 as the target tells UpdateExp to fill the bar to full against the old
            // level's maximum, then refill from 0 to Exp2 against the new row.
            StartCoroutineManager.inst.StartCoroutine(UpdateExp(curExp, 1, Exp2, GameManager.gameManager.PlayerDataPool.curBlessingExp));
        }
        else
        {
            // With no level change the bar moves from the current fraction to Exp2, and there is
            // no second phase.
            StartCoroutineManager.inst.StartCoroutine(UpdateExp(curExp, Exp2, 0, GameManager.gameManager.PlayerDataPool.curBlessingExp));
        }

        m_Exp.transform.Find("Label").GetComponent<UILabel>().text = "Lv." + GameManager.gameManager.PlayerDataPool.BlessingLevel.ToString();
        rootTransform.Find("Combat/Label").GetComponent<UILabel>().text = GetPower(GameManager.gameManager.PlayerDataPool.BlessingLevel).ToString();

        // Costs are recomputed from the pool as it now stands, which is 0 after an exp request, so
        // both labels then show 0.
        m_OneHalfValue = Convert.ToInt64(GameManager.gameManager.PlayerDataPool.BlessingExp * 1.5f);
        m_DoubleValue = Convert.ToInt64(GameManager.gameManager.PlayerDataPool.BlessingExp * 2f);

        m_ExpBlessing.transform.Find("2/value").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{16503}", Math.Max((int)Math.Ceiling((double)m_OneHalfValue / (double)Math.Max(GameManager.gameManager.ServerCfg.LevelSealOneHalfRate, 1)), 1));
        m_ExpBlessing.transform.Find("3/value").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{16505}", Math.Max((int)Math.Ceiling((double)m_DoubleValue / (double)Math.Max(GameManager.gameManager.ServerCfg.LevelSealDoubleRate, 1)), 1));
        if (GameManager.gameManager.PlayerDataPool.BlessingExp == 0)
        {
            m_ExpBlessing.transform.Find("2/value").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{16503}", 0);
            m_ExpBlessing.transform.Find("3/value").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{16505}", 0);
        }
    }

    /// <summary> 检测升级后经验大于现有经验时，进度条缓慢移动
    /// 
    /// </summary>
    /// <param name="curExp"></param>
    /// <param name="Exp"></param>
    /// <param name="Exp2"></param>
    /// <returns></returns>
    IEnumerator UpdateExp(float curExp, float Exp, float Exp2, long expValue)
    {
        // Moves the bar in steps of 0.1 every 0.02 seconds from curExp until it reaches Exp; the
        // label shows the final expValue during every step.
        float exp = curExp;
        long maxExp;

        while (exp < Exp)
        {
            maxExp = 0;
            // An Exp of exactly 1 marks the level-up call from UpdatePanel, so this phase uses the
            // old level's maximum.
            if (Exp == 1)
                maxExp = vOldData.Exp;
            else
                maxExp = vData.Exp;

            yield return new WaitForSeconds(0.02f);
            m_Exp.transform.Find("ExpInfo").GetComponent<UIProgressBar>().value = exp;
            m_Exp.transform.Find("ExpInfo/ExpLabel").GetComponent<UILabel>().text = string.Format("{0}/{1}", ShowExp(expValue), ShowExp(maxExp));
            m_attrlist.m_lstGameObj[1].SetActive(true);
            exp += 0.1f;
        }

        // After a level-up, once the bar is full, the attribute rows are redrawn with effects and
        // the bar restarts from 0 toward Exp2; for example, Exp2 0.35 gives the steps 0, 0.1, 0.2
        // and 0.3.
        if (Exp == 1)
        {
            UpdateAttr(true);
            PlayLevelUpEffect();
            exp = 0f;
            while (exp < Exp2)
            {
                maxExp = vData.Exp;
                yield return new WaitForSeconds(0.02f);
                m_Exp.transform.Find("ExpInfo").GetComponent<UIProgressBar>().value = exp;
                m_Exp.transform.Find("ExpInfo/ExpLabel").GetComponent<UILabel>().text = string.Format("{0}/{1}", ShowExp(expValue), ShowExp(maxExp));
                m_attrlist.m_lstGameObj[1].SetActive(true);
                exp += 0.1f;
            }
        }
        else
        {
            // Without a level change only the values are redrawn, with no effect.
            UpdateAttr(false);
        }
    }

    /// <summary> 获取当前等级战力
    /// 
    /// </summary>
    /// <param name="nId"></param>
    /// <returns></returns>
    int GetPower(int nId)
    {
        var fattrtotal = 0.0f;

        // Ids that are multiples of 10000, including 0, move to the next id, so level 0 reads row
        // 1.
        if (nId % 10000 == 0)
            nId += 1;

        var tab = DataInstance<Tab_LevelSealAttr>.Instance.GetDataById(nId);
        if (tab == null)
            return 0;

        // Power is the sum of Ratio times value over the row's attributes, and ids with no
        // Tab_AttrPowerBase row add nothing; for example, ratios 0.5 and 2 with values 100 and 30
        // give 50 + 60 = 110.
        for (int i = 0; i < tab.AttrIdList.Count; i++)
        {
            var tpb = DataInstance<Tab_AttrPowerBase>.Instance.GetDataById(tab.AttrIdList[i]);
            if (tpb != null) fattrtotal += tpb.Ratio * tab.AttrValueList[i];
        }
        // Convert.ToInt32 rounds the float total to the nearest integer instead of truncating it.
        return Convert.ToInt32(fattrtotal);
    }

    /// <summary> 开始按钮提示
    /// 
    /// </summary>
    public void Tips()
    {
        // Runs on the BlessingTips event and stays silent after an item request; ratio 1 shows a
        // message without figures, while ratios 2 and 3 show m_cost and m_GetExp.
        if (isExp)
        {
            if (m_ExpRatio == 1)
                MessageTipManager.ShowTips(16525);
            else
                MessageTipManager.ShowTips(16508, m_cost, m_GetExp);
        }
    }

    /// <summary> 升级记录特效
    /// 
    /// </summary>
    public void PlayLevelUpEffect()
    {
        //声音
        GameManager.gameManager.SoundManager.PlaySoundEffect(22022);
        //经验文字
        EffectManager.Instance.CreateEffect("UIEffect/BG_ui_jingyanzhufu_02", rootTransform.Find("Scale/Effect").gameObject, 0, "BG_FirstEffect", 5000);
        //经验条
        EffectManager.Instance.CreateEffect("UIEffect/BG_UI_SB_jindutiao_02", m_Exp.transform.Find("ExpInfo").gameObject, 0, "BG_FirstEffect", 3000);
    }

    /// <summary> 经验值显示
    /// 
    /// </summary>
    /// <param name="Exp"></param>
    /// <returns></returns>
    string ShowExp(long Exp)
    {
        // Below 10000 the number is shown as is; larger values are divided by 10000, 100000000 or
        // 1000000000000 and shown with two truncated decimals and a dictionary suffix.
        int wan = 10000;
        int yi = 100000000;
        long wanyi = 1000000000000;

        // Example: 123456 gives 123456 / 10000 = 12 and (123456 % 10000) / 100 = 34, so 12.34 plus
        // the suffix; 120500 gives 12.05 because D2 pads, and 1999999 gives 199.99 without
        // rounding up.
        if (Exp < wan)
            return Exp.ToString();
        else if (Exp < yi)
            return string.Format("{0}.{1:D2}{2}", Exp / wan, (Exp % wan) / (wan / 100), StrDictionary.GetClientDictionaryString("#{1669005}"));
        else if (Exp < wanyi)
            return string.Format("{0}.{1:D2}{2}", Exp / yi, (Exp % yi) / (yi / 100), StrDictionary.GetClientDictionaryString("#{1669006}"));
        else
            return string.Format("{0}.{1:D2}{2}", Exp / wanyi, (Exp % wanyi) / (wanyi / 100), StrDictionary.GetClientDictionaryString("#{1669007}"));
    }

    /// <summary> 红点提示
    /// 
    /// </summary>
    void RedBtn()
    {
        int dataid = 103000710;
        // Below the cap, red dot 3 means at least one of the three items is in the bag, and red
        // dot 4 means pooled exp plus the exp inside the level reaches the row's Exp; for example,
        // 700 plus 400 against 1000 turns dot 4 on.
        if (GameManager.gameManager.PlayerDataPool.BlessingLevel < 1000)
        {
            bool flag = false;
            for (int i = 0; i < 3; i++)
            {
                if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(dataid) > 0)
                {
                    flag = true;
                }
                dataid += 1;
            }
            if (flag)
            {
                m_attrlist.m_lstGameObj[3].SetActive(true);
            }
            else
                m_attrlist.m_lstGameObj[3].SetActive(false);

            if (GameManager.gameManager.PlayerDataPool.BlessingExp + GameManager.gameManager.PlayerDataPool.curBlessingExp >= vData.Exp)
            {
                m_attrlist.m_lstGameObj[4].SetActive(true);
            }
            else
                m_attrlist.m_lstGameObj[4].SetActive(false);
        }
        else
        {
            // At the cap both red dots are hidden.
            m_attrlist.m_lstGameObj[3].SetActive(false);
            m_attrlist.m_lstGameObj[4].SetActive(false);
        }
    }

    void TickRed()
    {
        // Picks the opening tab from the red dots; the item check runs second, so the item panel
        // wins when both are on, and with neither on the panel stays as Init left it. rootObj only
        // fills the GameObject parameter, which both handlers ignore.
        if (m_attrlist.m_lstGameObj[4].activeSelf)
        {
            OnExpBlessingClick(rootObj);
        }
        if (m_attrlist.m_lstGameObj[3].activeSelf)
        {
            OnItemBlessingClick(rootObj);
        }
    }
}

/*
 * Drives a two-part panel: a left list of parent buttons built from Tab_ItemCompoundType rows with
 * Page 9, each with a ChildList of buttons built from Tab_ItemCompoundBase rows whose Type / 100
 * is 9, and a right side showing the selected record's target, material counts and success-rate
 * text. Selecting a child sets m_CurId, and InitComposePanel reads that record, counts the JieYuan
 * material and the backpack item, and keeps the material guids that OnComposeBtnClick sends in a
 * compound request. The selected id goes through the UI cache so a reopen reselects it, and a
 * success event refreshes counts and replays the effect. Init must follow Awake, which wires the
 * widgets Init uses.
 */
using System.Collections.Generic;
using UnityEngine;
using Shark;
using System;
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Item;

public class JieYuanCompoundPanel : ComponentBase
{
    #region 控件、常数、变量
    private UITable m_JieYuanComposeList;                   // 左侧列表Table，根据动态数据填充左侧所有按钮，然后使用Table
    private UIScrollView m_ScrollView;
    private JieYuanItemCtrl m_TargetItemCtrl;               // 目标结缘图标和底板
    private JieYuanItemCtrl m_MaterialItemCtrl;             // 材料结缘图标和底板
    private GameObject m_JieYuanComposeItemPrefab;          // 左侧每项prefab，如果不够可以复制后使用
    private GameObject m_ComposeBtn;                        // 合成按钮
    private GameObject m_EffectPrefab;                      // 用于显示成功之后的特效
    private Transform m_EffectParent;                      // 特效挂接节点
    private UIItemCtrl m_ComposeItemCtrl;                   // 右侧合成时需要的道具
    private UILabel m_TargetName;                           // 目标按钮名称
    private UILabel m_MaterialCountLabel;                   // 合成时候需要的材料的数量
    private UILabel m_RateLabel;                            // 成功率

    private int m_CurId;                                     // 当前的合成ID，-1表示面板关闭时或者无任何选项为选中时候的ID

    /// <summary>
    /// Set from m_CurId in InitComposePanel, so it holds the Tab_ItemCompoundBase record id, which
    /// is what CanCompoundJieYuan and the compound request receive.
    /// </summary>
    private int m_TargetId;                                 // 合成之后的目标召唤兽id
    private int m_MaterialNeedCount;                        // 需要的次召唤兽的数目，成功合成同时会扣除这些材料
    private bool m_IsInited = false;
    /// <summary>
    /// Starts true and becomes false after a child click or a second click on the same parent;
    /// while true, InitLeftPanel may auto-select the cached id.
    /// </summary>
    private bool isFold;

    /// <summary>
    /// Filled only when the owned count reaches m_MaterialNeedCount, null otherwise;
    /// OnComposeBtnClick sends nothing unless its count equals m_MaterialNeedCount.
    /// </summary>
    private List<long> m_MaterialUnits = null;              //玩家拥有的合成所需要的召唤兽，不一定是最终发送的

    private GameObject m_Effect;                           // 动态加载的特效
    private GameObject m_LastClickGo;                      // 上一次点击的大类按钮
    private UIButton m_LastClickButton;                    // 上一次点击的东西的Uibutton控件
    /// <summary>
    /// Index 0 gets the material's Tab_JieYuanBase name and index 1 the required item's name, both
    /// set in InitComposePanel and passed as format arguments to the help text.
    /// </summary>
    private string[] m_HelpParms;                          // 帮助信息的参数
    #endregion


    /// <summary>
    /// Looked up on each access rather than cached in a field.
    /// </summary>
    private JieYuanData JieYuanData
    {
        get { return GameManager.gameManager.PlayerDataPool.JieYuanData; }
    }

    #region 界面基本函数

    /// <summary>
    /// The order matters: InitAttr sets m_CurId and m_HelpParms and InitInspector binds the widgets
    /// before HandleOnEnable reads them.
    /// </summary>
    public override void Awake()
    {
        InitAttr();
        InitInspector();
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.SwitchControlPanelActiveTrue, HandleOnEnable);           // 打开
        CEventManager.Instance.RegisterEvent<string>(EEventType.SwitchControlPanelActiveFalse, HandleOnDisable);     // 关闭
    }

    /// <summary>
    /// 初始化面板基本属性，运行时
    /// </summary>
    private void InitAttr()
    {
        m_CurId = -1;
        isFold = true;
        m_HelpParms = new string[] { string.Empty, string.Empty };
    }

    /// <summary>
    /// 初始化面板显示元素属性，linspector上半部分
    /// </summary>
    private void InitInspector()
    {
        // Every widget below is taken by position, so the AttributeList on the root must keep
        // lstObj indices 0 to 9, labels 0 to 2 and buttons 0 to 1 in this order.
        AttributeList atrList = rootObj.GetComponent<AttributeList>();
        List<GameObject> lstObj = atrList.m_lstGameObj;
        List<UILabel> lstLabel = atrList.m_lstLabel;
        List<UIButton> lstBtn = atrList.m_lstUIButton;

        m_JieYuanComposeList = lstObj[0].GetComponent<UITable>();
        m_ScrollView = lstObj[1].GetComponent<UIScrollView>();
        m_TargetItemCtrl = CheckAndAddComp<JieYuanItemCtrl>(lstObj[2]);
        // Each JieYuan item control is wired to handle its own click.
        m_TargetItemCtrl.SetBtnOnClick(m_TargetItemCtrl);
        m_MaterialItemCtrl = CheckAndAddComp<JieYuanItemCtrl>(lstObj[3]);
        m_MaterialItemCtrl.SetBtnOnClick(m_MaterialItemCtrl);
        m_JieYuanComposeItemPrefab = lstObj[4];
        m_ComposeBtn = lstObj[5];
        m_EffectPrefab = lstObj[6];                      // 打磨、合成、升阶都通过这个显示
        m_EffectParent = lstObj[7].transform;             // 打磨、合成、升阶都通过这个显示

        m_ComposeItemCtrl = CheckAndAddComp<UIItemCtrl>(lstObj[8]);
        // 把介绍也弹出去，而不是合成
        m_ComposeItemCtrl.SetQualityEffect(lstObj[9]);      // 道具品质特效底板
        // Clearing first drops any handlers already on the button, so only the item control's
        // BtnOnClick runs.
        m_ComposeItemCtrl.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_ComposeItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_ComposeItemCtrl.BtnOnClick));

        m_TargetName = lstLabel[0];
        m_MaterialCountLabel = lstLabel[1];
        m_RateLabel = lstLabel[2];

        // Button 0 sends the compound request and button 1 opens the help text; their order in the
        // AttributeList decides which is which.
        lstBtn[0].onClick.Add(new EventDelegate(OnComposeBtnClick));
        lstBtn[1].onClick.Add(new EventDelegate(OnHelpBtnClick));
    }

    /// <summary>
    /// 点击大按钮，选中
    /// </summary>
    /// <param name="str"></param>
    void HandleOnEnable(string str)
    {
        // The switch events carry a panel name; only the panel whose root object matches reacts.
        if (!IsEqualObjName(str))
            return;

        // A value that is a multiple of ten is decoded as id = value / 10 - 1, e.g. 9020 gives
        // 901, and that id is kept only if its record exists and its Type / 100 is 9.
        int cachedata = UIManager.GetCacheUIInfo();
        if (cachedata % 10 == 0)        // 从结缘分解跳过来的
        {
            int id = cachedata / 10 - 1;
            var data = DataInstance<Tab_ItemCompoundBase>.Instance.GetDataById(id);
            if (data != null && (data.Type / 100) == 9)  // 9表示结缘的分解
            {
                m_CurId = id;
            }
        }

        // With no usable id the right side shows its empty state; otherwise the left list is
        // searched for the id and it is selected as if clicked.
        if (m_CurId < 0)
        {
            InitComposePanel();
        }
        else
        {
            InitLeftPanel();
        }

        // Encoded as id * 10 + 10 so the stored value is a multiple of ten, which the check above
        // relies on: id 901 becomes 9020. When m_CurId is not positive, 10 is stored, which
        // decodes to id 0.
        UIManager.AddCacheUIInfo(m_CurId > 0 ? (m_CurId * 10 + 10) : 10);           // 将最后点击的ID缓存起来，下次打开时候使用

        // Registered on each enable and removed in HandleOnDisable, so success events are handled
        // only while the panel is open.
        CEventManager.Instance.RegisterEvent(EEventType.JieYuanCompoundSuccess, OnComposeSuccess);  // 注册合成成功消息
    }

    /// <summary>
    /// 关闭界面事件
    /// </summary>
    /// <param name="str"></param>
    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        // m_Effect exists only after Init has run, hence the null check.
        if (m_Effect != null)
        {
            m_Effect.SetActive(false);
        }

        CEventManager.Instance.UnRegisterEvent(EEventType.JieYuanCompoundSuccess, OnComposeSuccess);  // 反注册合成成功消息
    }
    #endregion

    #region 合成面板控制

    /// <summary>
    /// 点击大面板
    /// </summary>
    public void Init()
    {
        // The list, its clones and the effect instance are created once; later calls only reapply
        // the selection through CheckSelectItem.
        if (!m_IsInited)
        {
            m_IsInited = true;
            InitPanel();
            m_Effect = GameObject.Instantiate(m_EffectPrefab, m_EffectParent);

            m_Effect.SetActive(false);

            // Passing true includes renderers on inactive children, so every part of the hidden
            // effect gets the sorting layer.
            Renderer[] listRenderer = m_Effect.GetComponentsInChildren<Renderer>(true);
            foreach (var v in listRenderer)
             {
                 v.sortingLayerName = "TYPE_STORY";
             }
        }

        CheckSelectItem();
    }

    /// <summary>
    /// 初始化面板左侧
    /// </summary>
    public void InitPanel()
    {

        // jType counts parent buttons placed so far and doubles as the index of the table child to
        // reuse.
        int jType = 0;
        var itypeEnum = DataInstance<Tab_ItemCompoundType>.Instance.GetData().GetEnumerator();
        while (itypeEnum.MoveNext())
        {
            if (itypeEnum.Current.Value.Page==9)                // 9表示是结缘页盘内容
            {
                GameObject rootGo = null;
                // Existing table children are reused in order and the prefab is cloned only when
                // they run out; surplus existing children are left as they are.
                if (jType < m_JieYuanComposeList.transform.childCount)
                {
                    rootGo = m_JieYuanComposeList.transform.GetChild(jType).gameObject;
                }
                else
                {
                    rootGo = GameObject.Instantiate(m_JieYuanComposeItemPrefab, m_JieYuanComposeList.transform);       // 复制按钮
                }
                ResetComposeParent(rootGo.transform, itypeEnum.Current.Value);
                // Naming the parent by its Tab_ItemCompoundType key lets the second loop find it
                // with Find(Type.ToString()), so a compound record appears only if its Type equals
                // a Page 9 type key.
                rootGo.name = itypeEnum.Current.Key.ToString();
                jType++;
            }
        }
        itypeEnum.Dispose();
        // Holds the Type of the previous matching record, so the first record of each Type reuses
        // the ChildList's template child and later ones clone it.
        int LastCompoundType = -1;
        var data = DataInstance<Tab_ItemCompoundBase>.Instance.GetData().GetEnumerator();
        while (data.MoveNext())
        {
            if ((data.Current.Value.Type / 100) == 9)           // 9表示结缘的分解
            {
                Transform compoundParentTrans = m_JieYuanComposeList.transform.Find(data.Current.Value.Type.ToString());

                // Records whose Type has no parent button are skipped.
                if (compoundParentTrans == null)
                {
                    continue;
                }

                Transform childTrans = compoundParentTrans.Find("ChildList");
                if (childTrans != null)
                {
                    // bNew is true only when the Type differs from the previous matching record,
                    // so records sharing a Type must be adjacent in enumeration for each to get
                    // its own button.
                    ResetComposeItem(childTrans, data.Current.Value, LastCompoundType != data.Current.Value.Type);
                }

                LastCompoundType = data.Current.Value.Type;           // 记录本次的类型号
            }
        }
        data.Dispose();

        // Table and scroll view are laid out again once all buttons exist, since new buttons
        // change the content size.
        m_JieYuanComposeList.Reposition();
        m_ScrollView.ResetPosition();
    }

    /// <summary>
    /// 合成父按钮内容
    /// </summary>
    /// <param name="trans"></param>
    /// <param name="data"></param>
    private void ResetComposeParent(Transform trans, Tab_ItemCompoundType data)
    {
        if (data == null)
            return;

        Transform childTrans = trans.Find("Name");
        if (childTrans != null)
        {
            UIManager.SetLabel(childTrans.GetComponent<UILabel>(), data.Name);
        }

        childTrans = trans.Find("ChildList");
        if (childTrans != null)
        {
            // Each parent starts collapsed.
            childTrans.gameObject.SetActive(false);
        }

        UIButton btn = trans.GetComponent<UIButton>();              // 玩家点击大类按钮
        if (btn != null)
        {
            btn.onClick.Clear();
            // UIEventListener passes the clicked GameObject to the handler; assigning with =
            // replaces any earlier handler instead of stacking another.
            UIEventListener.Get(btn.gameObject).onClick = OnComposeParentBtnClick;
        }
    }

    /// <summary>
    /// 合成按钮内容
    /// </summary>
    /// <param name="list"></param>
    /// <param name="data"></param>
    private void ResetComposeItem(Transform list, Tab_ItemCompoundBase data, bool bNew)
    {
        if (data == null)
            return;

        GameObject rootGo = null;

        if (bNew)           // 如果该按钮组是全新的，则直接使用其中第一个按钮即可
        {
            rootGo = list.GetChild(0).gameObject;
        }
        else
        {
            // A clone copies child 0 with its current name and label, both overwritten below.
            rootGo = GameObject.Instantiate(list.GetChild(0).gameObject, list);
        }
        
        // The name carries the compound record id that OnComposeItemBtnClick and InitLeftPanel
        // parse back.
        rootGo.name = data.ID.ToString();

        Transform childTrans = rootGo.transform.Find("Name");
        if (childTrans != null)
        {
            UIManager.SetLabel(childTrans.GetComponent<UILabel>(), data.Name);
        }

        UIButton btn = rootGo.GetComponent<UIButton>();
        if (btn != null)
        {
            btn.onClick.Clear();
            UIEventListener.Get(btn.gameObject).onClick = OnComposeItemBtnClick;
        }
    }

    /// <summary>
    /// 设置所有父按钮的显示状态，并且返回选中的父按钮
    /// </summary>
    /// <param name="go"></param>
    private int SetAllParentChildFalse( GameObject go)
    {
        // Returns the index of go among the table's children, or 0 when go is not one of them.
        int jItem = 0;
        for (int i = 0; i < m_JieYuanComposeList.transform.childCount; i++)
        {
            Transform trans = m_JieYuanComposeList.transform.GetChild(i);
            if (trans != null)
            {
                SetComposeParentActive(trans, false);

                if (trans.gameObject== go)
                {
                    jItem = i;
                }            
            }
        }
        return jItem;
    }

    /// <summary>
    /// 设置子项目，否则选中的时候会有子项名称显示的问题
    /// </summary>
    /// <param name="trans"></param>
    private void SetComposeParentActive(Transform trans,bool bActive)
    {
        Transform childTrans = trans.Find("ChildList");
        if (childTrans != null)
        {
            childTrans.gameObject.SetActive(bActive);
            if (bActive)
            {
                // The ChildList was hidden, so its grid is laid out again when shown.
                UIGrid grid = childTrans.GetComponent<UIGrid>();
                if (grid != null)
                {
                    grid.Reposition();
                }
            }
        }
        childTrans = trans.Find("HeightLight");
        if (childTrans != null)
        {
            childTrans.gameObject.SetActive(bActive);
        }
        childTrans = trans.Find("Arrow");           // 展开和折叠
        if (childTrans != null)
        {
            // Flipped vertically when expanded, unflipped when collapsed.
            childTrans.GetComponent<UISprite>().flip = bActive?UIBasicSprite.Flip.Vertically:UIBasicSprite.Flip.Nothing;
        }     
    }

    /// <summary>
    /// 设置物品控制台的显示和隐藏
    /// </summary>
    /// <param name="trans"></param>
    private void SetItemCtrlActive(Transform trans, bool bActive)
    {
        // Active and Lock are set oppositely, so when both exist exactly one of them shows.
        Transform tr = trans.Find("Active");
        if ( tr!=null)
        {
            tr.gameObject.SetActive(bActive);
        }
        tr = trans.Find("Lock");
        if (tr != null)
        {
            tr.gameObject.SetActive(!bActive);
        }
    }

    /// <summary>
    /// 选择其中的一个合成进行隐藏
    /// </summary>
    private void InitComposePanel()
    {
        if (m_CurId < 0)
        {
            m_TargetItemCtrl.rootObj.SetActive(false);
            SetItemCtrlActive(m_MaterialItemCtrl.rootTransform.parent, false);
            SetItemCtrlActive(m_ComposeItemCtrl.rootObj.transform.parent, false);
            m_ComposeBtn.gameObject.SetActive(false);
            UIManager.SetLabel(m_RateLabel, StrDictionary.GetClientDictionaryString("#{1663010}"));     // 目前合成成功率95%
            return;
        }
        // Controls are switched on before the record lookup, so an unknown m_CurId leaves them
        // visible with their previous contents.
        m_TargetItemCtrl.rootObj.SetActive(true);
        SetItemCtrlActive(m_MaterialItemCtrl.rootTransform.parent,true);
        SetItemCtrlActive(m_ComposeItemCtrl.rootObj.transform.parent, true);
        m_ComposeBtn.gameObject.SetActive(true);


        var data = DataInstance<Tab_ItemCompoundBase>.Instance.GetDataById(m_CurId);
        if (data == null)
            return;

        if (data.RequireIDList != null && data.RequireIDList.Count > 0)
        {
            if (data.CompoundID >0)
            {
                m_TargetItemCtrl.ChangeItem(data.CompoundID, true, false);         // 些什么召唤兽
                UIManager.SetLabel(m_TargetName, data.Name);
            }

            // 先设置缺省值
            bool bRound1OK = false;
            bool bRound2OK = false;
            // Only the first two entries are read: index 0 is a JieYuan material counted in
            // JieYuanData, index 1 a backpack item; a negative id is skipped and leaves its flag
            // false.
            for (int jIter = 0; jIter < data.RequireIDList.Count; jIter++)
            {
                if (jIter < 2)
                {
                    int id = data.RequireIDList[jIter];
                    if (id >= 0)
                    {
                        if (jIter == 0)
                        {
                            m_MaterialItemCtrl.rootObj.name = id.ToString();          // 所需要的次召唤兽
                            m_MaterialNeedCount = data.RequireNumList[jIter];


                            int itemcount = this.JieYuanData.GetJieYuanItemCountById(id);
                            // Needing 3 with 2 owned shows [ff0000]2[-]/3 and clears
                            // m_MaterialUnits; with 3 owned it shows [ffffff]3[-]/3 and fetches 3
                            // guids.
                            if (itemcount < m_MaterialNeedCount)                        // 需要的东西不足，默认设置红色
                            {
                                String showcount = string.Format("[ff0000]{0}[-]/{1}", itemcount, data.RequireNumList[jIter]);
                                m_MaterialCountLabel.text = showcount;                    // 材料不足，无法合成
                                m_MaterialUnits = null;                                   // 没有收集到合成所需要的材料
                                bRound1OK = false;                                        // 条件未满足
                            }
                            else
                            {
                                String showcount = string.Format("[ffffff]{0}[-]/{1}", itemcount, data.RequireNumList[jIter]);
                                m_MaterialCountLabel.text = showcount;
                                m_MaterialUnits = this.JieYuanData.GetJieYuanCompoundMaterialsGuidById(id, m_MaterialNeedCount);      // 获得guid
                                bRound1OK = true;                                         // 条件满足
                            }
                            m_TargetId = m_CurId;               // 通过m_CurId来更改合成目标
                            m_MaterialItemCtrl.ChangeItem(id, true, false);   // 需要的召唤兽

                            var jieYuanDataDic = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(id);
                            if (jieYuanDataDic != null)
                            {
                                m_HelpParms[0] = jieYuanDataDic.Name;
                            }                                               
                        }
                        else if (jIter == 1)
                        {
                            m_ComposeItemCtrl.rootObj.name = id.ToString();          // 需要道具的类型
                            CItem item = new CItem();
                            item.ItemId = id;
                            item.ItemCount = data.RequireNumList[jIter];
                            m_ComposeItemCtrl.ChangeItem(item);
                            m_HelpParms[1] = item.GetName();

                            // The item count comes from the backpack by data id, unlike the
                            // material count above.
                            int i = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(id);
                            if (i < data.RequireNumList[jIter])
                            {
                                string s = string.Format("[ff0000]{0}[-]/{1}", i, data.RequireNumList[jIter]);
                                m_ComposeItemCtrl.SetCountLabel(s);
                                bRound2OK = false;                             // 条件不满足
                            }
                            else
                            {
                                String s = string.Format("[ffffff]{0}[-]/{1}", i, data.RequireNumList[jIter]);
                                m_ComposeItemCtrl.SetCountLabel(s);
                                bRound2OK = true;                              // 条件满足
                            }
                        }
                    }                                       
                }
            }

            // Both entries must be satisfied; a record with fewer than two entries keeps one flag
            // false and gets the other text.
            if (bRound2OK&&bRound1OK)
            {
                UIManager.SetLabel(m_RateLabel, StrDictionary.GetClientDictionaryString("#{1663011}"));     // 目前合成成功率100%
            }
            else
            {
                UIManager.SetLabel(m_RateLabel, StrDictionary.GetClientDictionaryString("#{1663010}"));     // 目前合成成功率95%
            }
        }
    }


    /// <summary>
    /// 初始化左侧内容
    /// </summary>
    private void InitLeftPanel()
    {
        // Runs only with a selected id and, through isFold, only before the user has picked a
        // child in the list.
        if (m_CurId < 0)
            return;

        for (int i = 0; i < m_JieYuanComposeList.transform.childCount; i++)
        {
            Transform trans = m_JieYuanComposeList.transform.GetChild(i);
            // Only active parent buttons are searched.
            if (trans.gameObject.activeSelf)
            {
                Transform childTrans = trans.Find("ChildList");             // 获取子节点
                if (childTrans != null)
                {
                    for (int j = 0; j < childTrans.childCount; j++)
                    {
                        Transform child = childTrans.GetChild(j);           // 获取孙节点
                        int id = -1;
                        if (int.TryParse(child.name, out id) && id == m_CurId && isFold)
                        {
                            // Calling the parent handler then the child handler expands the group
                            // and fills the right side as a user selection does.
                            OnComposeParentBtnClick(trans.gameObject);
                            OnComposeItemBtnClick(child.gameObject);

                            return;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 检查祖传页面是否选中了某个道具
    /// </summary>
    private void CheckSelectItem()
    {
        // CurrentItemId is used as a parent button index; it is reset to -1 after use, so the
        // selection is applied once.
        if (this.JieYuanData.CurrentItemId != -1 && this.JieYuanData.CurrentItemId < m_JieYuanComposeList.transform.childCount)
        {
            Transform selectTrans = m_JieYuanComposeList.transform.GetChild(this.JieYuanData.CurrentItemId);
            if (selectTrans != null)
            {
                GameObject selectGo = selectTrans.gameObject;
                this.OnComposeParentBtnClick(selectGo);
                Transform childTrans = selectGo.transform.Find("ChildList");
                if (childTrans != null && childTrans.childCount > 0)
                {
                    // The first child of that parent is selected.
                    this.OnComposeItemBtnClick(childTrans.GetChild(0).gameObject);
                }
                this.JieYuanData.CurrentItemId = -1;
            }
        }
    }

    /// <summary>
    /// 左侧大按钮点击事件，点击之后显示该大按钮下面的细节按钮
    /// </summary>
    /// <param name="go"></param>
    public void OnComposeParentBtnClick(GameObject go)
    {
        // All groups are collapsed first; a first click on go then expands it, while a second
        // click on the same go leaves it collapsed and clears m_LastClickGo, so clicks toggle.
        int selectItem = SetAllParentChildFalse(go);           // 设置其他项目为关闭状态

        if (m_LastClickGo != go)                              // 再次点击主按钮，不展开子按扭
        {
            SetComposeParentActive(go.transform, true);
        }
        else
        {
            isFold = false;
        }

        m_JieYuanComposeList.Reposition();

        // 将相对位置调整为当前浏览父按钮
        UIManager.SetScrollViewOffset(m_ScrollView, selectItem*62, true);
        
        if (m_LastClickGo == go)
        {
            m_LastClickGo = null;       // 再次点击主按钮
        }
        else
        {
            m_LastClickGo = go;         // 首次点击主按钮
        }
        
        // Keeps the content inside the scroll view bounds after the new offset and layout.
        m_ScrollView.RestrictWithinBounds(true);
    }

    /// <summary>
    /// 左侧子按钮点击事件
    /// </summary>
    /// <param name="go"></param>
    public void OnComposeItemBtnClick(GameObject go)
    {
        int id = -1;

        if (!int.TryParse(go.name, out id)) 
        {
            return;
        }

        var data = DataInstance<Tab_ItemCompoundBase>.Instance.GetDataById(id);
        if (data == null)
        {
            return;
        }

        // The previous selection is re-enabled and the clicked button disabled, so the disabled
        // button marks the current choice.
        if (m_LastClickButton != null)
        {
            m_LastClickButton.isEnabled = true;
        }

        UIButton btn = go.GetComponent<UIButton>();

        if (btn != null)
        {
            btn.isEnabled = false;
            m_LastClickButton = btn;
        }

        m_CurId = id;
        // Clearing isFold stops a later InitLeftPanel from replacing the user's choice.
        isFold = false;
        InitComposePanel();

        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
    }

    /// <summary>
    /// 点击合成按钮
    /// </summary>

    public void OnComposeBtnClick()
    {
        if (m_CurId < 0)
        {
            return;
        }

        // m_MaterialUnits is null whenever materials were short at the last refresh, and its count
        // must equal the required count.
        if (m_MaterialUnits == null || m_MaterialUnits.Count != m_MaterialNeedCount)
        {
            MessageTipManager.ShowTips(25550);          // 材料不足
            return;
        }

        // No request is sent when CanCompoundJieYuan returns false for this record id.
        if (this.JieYuanData.CanCompoundJieYuan(m_TargetId, true))      // 合成召唤兽上限限制
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_JieYuanCompound_Ask ask = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_JieYuanCompound_Ask();

            // The request carries the material guids chosen at the last refresh and the record id.
            ask.GuidList.AddRange(m_MaterialUnits);
            ask.TargetId = m_TargetId;

            NetworkSystem.Instance.SendMessage(ask);
        }
    }

    /// <summary>
    /// 弹出合成帮助提示
    /// </summary>
    public void OnHelpBtnClick()
    {
        // Help needs a selection because its parameters are filled by InitComposePanel.
        if (m_CurId < 0)
            return;

        string title = StrDictionary.GetClientDictionaryString("#{1554}");
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{25552}", m_HelpParms[0], m_HelpParms[1]), title, NGUIText.Alignment.Left);

    }

    //////////////////////////////////////////////////////////////////////////
    //一下是与服务端的交互
    /// <summary>
    /// 合成成功的反馈
    /// </summary>
    private void OnComposeSuccess()
    {
        // Refreshing recounts the material and the item, so the labels, rate text and
        // m_MaterialUnits match the player's current holdings.
        InitComposePanel();
        // Deactivating before activating restarts the effect even if it was still active from a
        // previous success.
        m_Effect.SetActive(false);
        m_Effect.SetActive(true);

        GameManager.gameManager.SoundManager.PlaySoundEffect(22032, 1f);
    }
    #endregion

    public override void Dispose()
    {
        // Calling HandleOnDisable with this panel's own name hides the effect and removes the
        // success handler before the switch handlers are removed.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.SwitchControlPanelActiveTrue, HandleOnEnable);           // 打开
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.SwitchControlPanelActiveFalse, HandleOnDisable);     // 关闭
    }

}

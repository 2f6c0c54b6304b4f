/*
 * Shows a season (星座) favourite-equipment screen: a clickable season list on the left, and on the
 * right seven component slots, add buttons and summed base and legend attributes. Awake builds the
 * season list from XingZhangData.SeasonData and auto-selects the first entry. OnItemClick stores
 * CurrSeasonId and CurrSeasonData, then ShowRightInfo redraws the add buttons, the equipped slots
 * and the attributes in that order. Add buttons open XingZhangFavBagUI and fire it the season and
 * component, while the attribute-type buttons send a change request to the server. Server replies
 * arrive as XingZhangFav and XingZhangChangeAttrType events, subscribed only while this component
 * is enabled, and redraw the right side when they concern the current season.
 */
using System.Collections.Generic;
using UnityEngine;
using Shark;
using GC_SearchFriend_Ret = Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

public class XingZhangFavUI : ComponentBase
{
    //==========CONST==========
    private UIScrollView m_ScrollView;
    private UIGrid m_Grid;
    private GameObject m_SeasonPrefab;

    /// <summary>
    /// One slot controller per equipment component, sized from the enum's Hide value plus one.
    /// ShowEquipList maps the components Mask through Hide to indices 0 through 6.
    /// </summary>
    private XingZhangItemCtrl[] m_Equip;

    private GameObject m_NoBaseGo;
    private GameObject m_NoLegendGo;
    private GameObject m_BaseHighlightGo;
    private GameObject m_LegendHighlightGo;
    private GameObject m_BaseCheckGo;
    private GameObject m_LegendCheckGo;
    private GameObject m_BaseAttrGo;
    private GameObject m_LegendAttrGo;

    /// <summary>
    /// ShowAddButton treats button i as component i + 1, and each button's GameObject name is
    /// parsed as that component number on click.
    /// </summary>
    private UIButton[] m_AddButton;

    private UILabel m_Info;
    private UILabel m_NoBaseInfo;
    private UILabel m_NoLegendInfo;

    private UILabel[] m_BaseAttrName;
    private UILabel[] m_BaseAttrValue;
    private UILabel m_LegendAttrName;
    private UILabel m_LegendAttrValue;
    //==========CONST END==========

    //==========数据部分==========
    private XingZhangData XingZhangData
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool.XingZhangData;
        }
    }

    /// <summary>
    /// Stays -1 until a season is clicked. Reply events are compared against it to decide whether
    /// to redraw.
    /// </summary>
    private int CurrSeasonId;
    /// <summary>
    /// Holds the number parsed from the pressed add button and is read later by the bag UI's show
    /// callback.
    /// </summary>
    private int CurrSelectComponent;
    /// <summary>
    /// These flags become true only when ShowEquipAttr finds at least one attribute of that kind.
    /// They gate the switch buttons so no request is sent for a side with nothing to show.
    /// </summary>
    private bool m_CanClickBaseCheck;
    private bool m_CanClickLegendCheck;
    /// <summary>
    /// Set only in OnItemClick. ShowEquipAttr reads its EquipList and AttrType.
    /// </summary>
    private GC_SearchFriend_Ret.SMDXingZhangSeasonEquipData CurrSeasonData;
    private List<GC_SearchFriend_Ret.SMDXingZhangItemUnit> m_EquipList;
    /// <summary>
    /// Map attribute id to summed value, cleared and rebuilt on every ShowEquipAttr.
    /// </summary>
    private Dictionary<int, long> m_BaseAttrDic;
    private Dictionary<int, long> m_LegendAttrDic;
    //===========数据部分结束==========

    //初始化参数
    private void InitAttr()
    {
        m_Equip = new XingZhangItemCtrl[(byte)(EXingZhangComponent.Hide + 1)];
        m_EquipList = new List<GC_SearchFriend_Ret.SMDXingZhangItemUnit>();
        m_AddButton = new UIButton[(byte)(EXingZhangComponent.Hide + 1)];
        // Only three base rows exist, so at most three distinct base attribute ids can be
        // displayed.
        m_BaseAttrName = new UILabel[3];
        m_BaseAttrValue = new UILabel[3];

        // -1 marks that nothing is selected yet.
        CurrSeasonId = -1;
        CurrSelectComponent = -1;
        m_BaseAttrDic = new Dictionary<int, long>();
        m_LegendAttrDic = new Dictionary<int, long>();
    }

    //初始化界面
    private void InitInspector()
    {
        AttributeList attrList = GetAttrList();
        List<GameObject> lstObj = attrList.m_lstGameObj;
        List<UILabel> lstLabel = attrList.m_lstLabel;
        List<UISprite> lstSprite = attrList.m_lstSprite;
        List<UIButton> lstButton = attrList.m_lstUIButton;

        m_ScrollView = lstObj[0].GetComponent<UIScrollView>();
        m_Grid = lstObj[1].GetComponent<UIGrid>();
        m_SeasonPrefab = lstObj[2];

        for (int i = 0; i < m_Equip.Length; i++)
        {
            // First gets or adds the controller on the slot object, then does the same on that
            // controller's rootObj and keeps the second one. Clicks are wired on the rootObj's
            // UIButton.
            m_Equip[i] = CheckAndAddComp<XingZhangItemCtrl>(lstObj[3 + i]);
            m_Equip[i] = CheckAndAddComp<XingZhangItemCtrl>(m_Equip[i].rootObj);
            m_Equip[i].rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_Equip[i].OnBtnOnClick));
        }

        // The GameObjects after the slot objects sit at fixed indices 10 to 17. Labels 3 to 5 are
        // base names, 6 to 8 base values, and 9 and 10 the single legend row.
        m_NoBaseGo = lstObj[10];
        m_NoLegendGo = lstObj[11];
        m_BaseHighlightGo = lstObj[12];
        m_LegendHighlightGo = lstObj[13];
        m_BaseCheckGo = lstObj[14];
        m_LegendCheckGo = lstObj[15];
        m_BaseAttrGo = lstObj[16];
        m_LegendAttrGo = lstObj[17];

        m_Info = lstLabel[0];
        m_NoBaseInfo = lstLabel[1];
        m_NoLegendInfo = lstLabel[2];

        for (int i = 0; i < m_BaseAttrName.Length; i++)
        {
            m_BaseAttrName[i] = lstLabel[3 + i];
        }

        for (int i = 0; i < m_BaseAttrValue.Length; i++)
        {
            m_BaseAttrValue[i] = lstLabel[6 + i];
        }

        m_LegendAttrName = lstLabel[9];
        m_LegendAttrValue = lstLabel[10];

        lstButton[0].onClick.Add(new EventDelegate(OnCloseBtnClick));

        // Add buttons are lstButton 1 to 7. Assigning onClick with = replaces any listener already
        // on that object, and the handler receives the button's GameObject.
        for (int i = 0; i < 7; i++)
        {
            m_AddButton[i] = lstButton[1 + i];

            UIEventListener.Get(lstButton[1 + i].gameObject).onClick = OnAddBtnClick;
        }

        // Buttons 8 and 9 switch the season's attribute type between base and legend.
        lstButton[8].onClick.Add(new EventDelegate(OnChangeBaseAttrTypeBtnClick));
        lstButton[9].onClick.Add(new EventDelegate(OnChangeLegendAttrTypeBtnClick));
    }

    //显示界面
    public override void Awake()
    {
        InitAttr();
        InitInspector();

        Init();
        // Needs m_Grid, the prefab and the right-side widgets from InitInspector, because
        // selecting the first season draws the right panel immediately.
        InitSeasonList();

        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.AddDynamicComponent, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.RemoveDynamicComponent, HandleOnDisable);
    }

    //加载界面
    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str)) return;
        CEventManager.Instance.RegisterEvent<int>(EEventType.XingZhangFav, OnFavOrUnFavSuccess);
        CEventManager.Instance.RegisterEvent<int>(EEventType.XingZhangChangeAttrType, OnChangeAttrTypeSuccess);
    }

    //卸载界面
    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str)) return;
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.XingZhangFav, OnFavOrUnFavSuccess);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.XingZhangChangeAttrType, OnChangeAttrTypeSuccess);
    }

    //销毁界面
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.AddDynamicComponent, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.RemoveDynamicComponent, HandleOnDisable);
    }

    private void Init()
    {
    }

    //初始化星座列表
    private void InitSeasonList()
    {
        List<GC_SearchFriend_Ret.SMDXingZhangSeasonEquipData> seasonData = new List<GC_SearchFriend_Ret.SMDXingZhangSeasonEquipData>();
        // Copied so the loop works on its own list rather than the data pool's collection.
        seasonData.AddRange(XingZhangData.SeasonData);

        for (int i = 0; i < seasonData.Count; i++)
        {
            GC_SearchFriend_Ret.SMDXingZhangSeasonEquipData sData = seasonData[i];

            // Null entries and seasons without a table row are skipped, so the grid can hold fewer
            // entries than SeasonData.
            if (sData != null)
            {
                // 星座表
                int nSeasonId = sData.SeasonId;
                Tab_XingZhangSeasonBase Tab_XingZhangSeasonBase =
                DataInstance<Tab_XingZhangSeasonBase>.Instance.GetDataById(nSeasonId);

                if (Tab_XingZhangSeasonBase != null)
                {
                    GameObject go = NGUITools.AddChild(m_Grid.gameObject, m_SeasonPrefab);
                    // The season id is stored as the object name. OnItemClick parses it back, so
                    // renaming the object breaks selection.
                    go.name = nSeasonId.ToString();
                    // The prefab must contain a child named SeasonName with a UILabel, or Find
                    // returns null here.
                    go.transform.Find("SeasonName").GetComponent<UILabel>().text = Tab_XingZhangSeasonBase.Tag;

                    UIEventListener.Get(go).onClick = OnItemClick;
                }
            }
        }

        // Auto-selects the first entry, which sets CurrSeasonId and draws the right side. With no
        // seasons nothing is selected and CurrSeasonId stays -1.
        if (m_Grid.transform.childCount > 0)
        {
            GameObject go = m_Grid.transform.GetChild(0).gameObject;
            OnItemClick(go);
        }

        m_Grid.Reposition();
        m_ScrollView.ResetPosition();
    }

    //选中高亮
    private void Highlight(GameObject go)
    {
        //低于第一层
        for (int i = 0; i < m_Grid.transform.childCount; ++i)
        {
            // Every entry is first reset to the unselected background, then only the clicked one
            // is switched on. Each entry needs UnActivityBg and ActivityBg children.
            Transform transform = m_Grid.GetChild(i);
            if (transform != null)
            {
                transform.Find("UnActivityBg").gameObject.SetActive(true);
                transform.Find("ActivityBg").gameObject.SetActive(false);
            }
        }

        //设置为选中状态
        if (go != null)
        {
            go.transform.Find("UnActivityBg").gameObject.SetActive(false);
            go.transform.Find("ActivityBg").gameObject.SetActive(true);
        }
    }

    //显示右边界面
    private void ShowRightInfo(int nSeasonId)
    {
        // Add buttons are drawn first, then the slots, which refill m_EquipList, then the
        // attributes, which read CurrSeasonData.
        ShowAddButton(nSeasonId);
        ShowEquipList(nSeasonId);
        ShowEquipAttr(nSeasonId);
    }

    //显示添加按钮
    private void ShowAddButton(int nSeasonId)
    {
        // Example: i = 0 checks component 1. Its button is shown only if the bag holds an item for
        // that season and component and the season does not already have one equipped there.
        for (int i = 0; i < m_AddButton.Length; ++i)
        {
            m_AddButton[i].gameObject.SetActive(false);

            // 背包有的，而且对应X星座没有的装备才显示添加按钮
            int nComponent = i + 1;
            if (XingZhangData.CheckItemInBagBySeasonAndComponent(nSeasonId, nComponent))
            {
                if (!XingZhangData.CheckItemInSeasonEquipBySeasonAndComponent(nSeasonId, nComponent))
                {
                    m_AddButton[i].gameObject.SetActive(true);
                }
            }
        }
    }

    //显示右边属性
    private void ShowEquipAttr(int nSeasonId)
    {
        // Without season data or an equip list this returns before InitAttrData, so the previous
        // attribute display stays as it was.
        if (CurrSeasonData == null) return;
        var equipList = CurrSeasonData.EquipList;
        if (equipList == null) return;

        // Hides every marker and clears both click flags before anything is decided.
        InitAttrData();

        // An empty equip list shows both "none" markers and leaves both switch buttons inert.
        if (equipList.Count == 0)
        {
            m_NoBaseGo.SetActive(true);
            m_NoLegendGo.SetActive(true);
            return;
        }

        for (int i = 0; i < m_BaseAttrName.Length; ++i)
        {
            m_BaseAttrName[i].gameObject.SetActive(false);
            m_BaseAttrValue[i].gameObject.SetActive(false);
        }

        m_LegendAttrName.gameObject.SetActive(false);
        m_LegendAttrValue.gameObject.SetActive(false);
        m_BaseAttrDic.Clear();
        m_LegendAttrDic.Clear();

        // Each equipped item needs rows in the item, season and legend tables. If any is missing,
        // that item adds nothing to either sum.
        for (int i = 0; i < equipList.Count; ++i)
        {
            GC_SearchFriend_Ret.SMDXingZhangItemUnit equipData = equipList[i];
            if (equipData != null)
            {
                Tab_XingZhangItemBase Tab_XingZhangItemBase =
                    DataInstance<Tab_XingZhangItemBase>.Instance.GetDataById(equipData.Id);
                if (Tab_XingZhangItemBase != null)
                {
                    Tab_XingZhangSeasonBase Tab_XingZhangSeasonBase =
                        DataInstance<Tab_XingZhangSeasonBase>.Instance.GetDataById(equipData.SeasonId);

                    if (Tab_XingZhangSeasonBase != null)
                    {
                        Tab_XingZhangLegendBase Tab_XingZhangLegendBase =
                            DataInstance<Tab_XingZhangLegendBase>.Instance.GetDataById(equipData.Id);
                        if (Tab_XingZhangLegendBase != null)
                        {
                            // 基础属性
                            for (int nBaseCount = 0; nBaseCount < Tab_XingZhangItemBase.BaseAttrIdList.Count; ++nBaseCount)
                            {
                                int nIVBaseId = Tab_XingZhangItemBase.BaseAttrIdList[nBaseCount];
                                int nIVBase = Tab_XingZhangItemBase.BaseAttrValueList[nBaseCount];

                                // Negative ids are skipped. The ratio comes from the same index of
                                // the season's AttrRatioList.
                                if (nIVBaseId >= 0)
                                {
                                    int nIVRatio = Tab_XingZhangSeasonBase.AttrRatioList[nBaseCount];

                                    if (nIVRatio >= 0)
                                    {
                                        // The ratio is in ten-thousandths and the cast truncates.
                                        // Example: base 123 with ratio 5000 gives 123 * 5000 /
                                        // 10000 = 61.5, stored as 61.
                                        int nValue = (int)(nIVBase * nIVRatio / 10000.0f);

                                        // Several items with the same attribute id add into one
                                        // entry.
                                        if (!m_BaseAttrDic.ContainsKey(nIVBaseId))
                                        {
                                            m_BaseAttrDic.Add(nIVBaseId, nValue);
                                        }
                                        else
                                        {
                                            m_BaseAttrDic[nIVBaseId] += nValue;
                                        }
                                    }
                                }
                            }

                            // 传奇属性
                            {
                                // The legend lists are indexed by season id minus one, so season 1
                                // reads index 0. The legend table is looked up by item id.
                                int nIVLegendId = Tab_XingZhangLegendBase.LegendAttrIdList[equipData.SeasonId - 1];
                                int nIVLegend = Tab_XingZhangLegendBase.LegendAttrValueList[equipData.SeasonId - 1];

                                if (nIVLegendId >= 0)
                                {
                                    int nValue = nIVLegend;

                                    if (!m_LegendAttrDic.ContainsKey(nIVLegendId))
                                    {
                                        m_LegendAttrDic.Add(nIVLegendId, nValue);
                                    }
                                    else
                                    {
                                        m_LegendAttrDic[nIVLegendId] += nValue;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        if (m_BaseAttrDic.Count > 0)
        {
            m_BaseAttrGo.SetActive(true);
            m_CanClickBaseCheck = true;

            int nCount = 0;
            // Each distinct base id takes the next of the three label rows, in dictionary
            // enumeration order.
            foreach (var item in m_BaseAttrDic)
            {
                m_BaseAttrName[nCount].gameObject.SetActive(true);
                m_BaseAttrValue[nCount].gameObject.SetActive(true);

                m_BaseAttrName[nCount].text = StrDictionary.GetSimpleString(item.Key);
                m_BaseAttrValue[nCount].text = UIManager.GetAttrValueTxt(item.Value, (EPropertyType)item.Key);

                ++nCount;
            }
        }
        else
        {
            m_NoBaseGo.SetActive(true);
        }

        if (m_LegendAttrDic.Count > 0)
        {
            m_LegendAttrGo.SetActive(true);
            m_CanClickLegendCheck = true;

            // There is only one legend label pair, so with several legend ids each entry
            // overwrites the previous one and the last enumerated is shown.
            foreach (var item in m_LegendAttrDic)
            {
                m_LegendAttrName.gameObject.SetActive(true);
                m_LegendAttrValue.gameObject.SetActive(true);

                m_LegendAttrName.text = StrDictionary.GetSimpleString(item.Key);
                m_LegendAttrValue.text = UIManager.GetAttrValueTxt(item.Value, (EPropertyType)item.Key);
            }
        }
        else
        {
            m_NoLegendGo.SetActive(true);
        }


        //客户端默认基础属性,玩家选择了传奇属性传服务器才算
        if (CurrSeasonData.AttrType == (byte)EXingZhangAttrType.Base)
        {
            // If AttrType is neither value, both highlight and check markers stay off as
            // InitAttrData left them.
            m_BaseHighlightGo.SetActive(true);
            m_BaseCheckGo.SetActive(true);
            m_LegendHighlightGo.SetActive(false);
            m_LegendCheckGo.SetActive(false);
        }
        else if (CurrSeasonData.AttrType == (byte)EXingZhangAttrType.Legend)
        {
            m_BaseHighlightGo.SetActive(false);
            m_BaseCheckGo.SetActive(false);
            m_LegendHighlightGo.SetActive(true);
            m_LegendCheckGo.SetActive(true);
        }
    }

    //显示右边星座套装列表
    private void ShowEquipList(int nSeasonId)
    {
        // A non-positive id returns before anything is refreshed, so the slots keep their previous
        // state.
        if (nSeasonId <= 0) return;

        GetEquitList(nSeasonId);

        if (m_Equip == null) return;

        // All slots are hidden first so that components with nothing equipped stay hidden.
        for (int i = 0; i < m_Equip.Length; i++)
        {
            m_Equip[i].rootObj.SetActive(false);
        }

        for (int i = 0; i < m_EquipList.Count; ++i)
        {
            GC_SearchFriend_Ret.SMDXingZhangItemUnit equipData = m_EquipList[i];
            if (equipData != null)
            {
                Tab_XingZhangItemBase Tab_XingZhangItemBase =
                    DataInstance<Tab_XingZhangItemBase>.Instance.GetDataById(equipData.Id);
                // A missing table row or an out-of-range component returns from the whole method,
                // so items after it in the list stay hidden.
                if (Tab_XingZhangItemBase == null) return;
                if (Tab_XingZhangItemBase.Component < (byte)EXingZhangComponent.Mask || Tab_XingZhangItemBase.Component > (byte)EXingZhangComponent.Hide) return;

                XingZhangItemCtrl itemCtrl = null;

                // Maps the item's component to its fixed slot index.
                switch ((EXingZhangComponent)Tab_XingZhangItemBase.Component)
                {
                    case EXingZhangComponent.Mask:
                        itemCtrl = m_Equip[0];
                        break;
                    case EXingZhangComponent.Earrings:
                        itemCtrl = m_Equip[1];
                        break;
                    case EXingZhangComponent.Armband:
                        itemCtrl = m_Equip[2];
                        break;
                    case EXingZhangComponent.Neckband:
                        itemCtrl = m_Equip[3];
                        break;
                    case EXingZhangComponent.Ring:
                        itemCtrl = m_Equip[4];
                        break;
                    case EXingZhangComponent.Gaiter:
                        itemCtrl = m_Equip[5];
                        break;
                    case EXingZhangComponent.Hide:
                        itemCtrl = m_Equip[6];
                        break;
                }

                if (itemCtrl != null)
                {
                    itemCtrl.rootObj.SetActive(true);
                    itemCtrl.IsShowBtn(true);
                    itemCtrl.ChangeItem(equipData);
                }
            }
        }
    }

    //获取星座套装列表
    private void GetEquitList(int nSeasonId)
    {
        // Cleared and refilled on every call. A season with no data leaves the list empty, so
        // every slot stays hidden.
        m_EquipList.Clear();

        GC_SearchFriend_Ret.SMDXingZhangSeasonEquipData data = XingZhangData.GetSeasonDataBySeasonId(nSeasonId);
        if (data != null)
        {
            m_EquipList.AddRange(data.EquipList);
        }
    }

    //初始化副属性数据
    private void InitAttrData()
    {
        // Resets both attribute sides to hidden and locks both switch buttons. ShowEquipAttr then
        // turns back on only what applies.
        m_NoBaseGo.SetActive(false);
        m_BaseHighlightGo.SetActive(false);
        m_BaseCheckGo.SetActive(false);
        m_BaseAttrGo.SetActive(false);

        m_NoLegendGo.SetActive(false);
        m_LegendHighlightGo.SetActive(false);
        m_LegendCheckGo.SetActive(false);
        m_LegendAttrGo.SetActive(false);

        m_CanClickBaseCheck = false;
        m_CanClickLegendCheck = false;
    }

    //装备穿戴卸下回包
    private void OnFavOrUnFavSuccess(int nSeasonId)
    {
        // Replies for seasons other than the one on screen are ignored.
        if (nSeasonId != CurrSeasonId) return;
        ShowRightInfo(nSeasonId);
    }

    //装备属性变化回包
    private void OnChangeAttrTypeSuccess(int nSeasonId)
    {
        if (nSeasonId != CurrSeasonId) return;
        ShowRightInfo(nSeasonId);
    }

    //关闭界面
    public void OnCloseBtnClick()
    {
        UIManager.CloseUI(UIInfo.XingZhangFavUI);
    }

    //点击列表刷新对应星座收藏圣装列表数据
    public void OnItemClick(GameObject go)
    {
        int nSeasonId = -1;

        // A name that is not a number leaves the selection and the display unchanged.
        if (int.TryParse(go.name, out nSeasonId))
        {
            CurrSeasonId = nSeasonId;
            CurrSeasonData = XingZhangData.GetSeasonDataBySeasonId(nSeasonId);

            Highlight(go);
            ShowRightInfo(nSeasonId);
        }
    }

    //添加按键，打开部位收藏圣装列表
	public void OnAddBtnClick(GameObject go)
	{
        int nComponent = -1;

        if (int.TryParse(go.name, out nComponent))
        {
            CurrSelectComponent = nComponent;
            // The event is fired from the show callback so the bag panel, which subscribes in its
            // Awake, gets the season and component. The lambda reads both fields at the moment the
            // callback runs.
            UIManager.ShowUI(UIInfo.XingZhangFavBagUI, (bSuccess, bObj) =>
            {
                CEventManager.Instance.FireEvent(EEventType.ChangeXingZhangFavBagComponent, CurrSeasonId, CurrSelectComponent);
            });
        }
	}

    //更改星座基础属性
    public void OnChangeBaseAttrTypeBtnClick()
    {
        // The markers switch at once, before any reply. The reply event then redraws from
        // CurrSeasonData.AttrType.
        if (!m_CanClickBaseCheck) return;

        m_BaseHighlightGo.SetActive(true);
        m_BaseCheckGo.SetActive(true);
        m_LegendHighlightGo.SetActive(false);
        m_LegendCheckGo.SetActive(false);

        GC_SearchFriend_Ret.CG_XingZhangChangeSeasonAttrType_Ask changeSeasonAttrMsg = new GC_SearchFriend_Ret.CG_XingZhangChangeSeasonAttrType_Ask();
        changeSeasonAttrMsg.SeasonId = CurrSeasonId;
        changeSeasonAttrMsg.AttrType = (byte)EXingZhangAttrType.Base;
        NetworkSystem.Instance.SendMessage(changeSeasonAttrMsg);
    }

    //更改星座传奇属性
    public void OnChangeLegendAttrTypeBtnClick()
    {
        // Same as the base switch, but requests the legend type. It is allowed only after
        // ShowEquipAttr has found a legend attribute.
        if (!m_CanClickLegendCheck) return;

        m_BaseHighlightGo.SetActive(false);
        m_BaseCheckGo.SetActive(false);
        m_LegendHighlightGo.SetActive(true);
        m_LegendCheckGo.SetActive(true);

        GC_SearchFriend_Ret.CG_XingZhangChangeSeasonAttrType_Ask changeSeasonAttrMsg = new GC_SearchFriend_Ret.CG_XingZhangChangeSeasonAttrType_Ask();
        changeSeasonAttrMsg.SeasonId = CurrSeasonId;
        changeSeasonAttrMsg.AttrType = (byte)EXingZhangAttrType.Legend;
        NetworkSystem.Instance.SendMessage(changeSeasonAttrMsg);
    }
}

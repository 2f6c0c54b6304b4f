/*
 * Runs a two-part compose screen. The left list holds categories, which are Tab_ItemCompoundType
 * rows on page 4, and each category opens into entries, which are Tab_ItemCompoundBase rows whose
 * Type/100 is 4. The right panel shows the selected entry's cost, its two inputs, the predicted
 * target level and the target's attributes. Awake binds widgets by fixed index, builds the list
 * once and listens for show and hide events. Showing the UI subscribes item, money and
 * compose-result events, and each of them redraws the right panel through InitComposePanel. CurId
 * is the shared selection, and it is kept between openings through UIManager's cached UI info.
 */
using UnityEngine;
using Shark;
using Games.Item;
using Games.GlobeDefine;

internal class JuHunComposeUILogic : ComponentBase
{
    private GameObject JuHunComposeItemPrefab;
    private UITable JuHunComposeList;
    private UIScrollView ScrollView;
    private UIItemCtrl TargetItemCtrl;
    private UIItemCtrl GoldItemCtrl;
    /// <summary>
    /// Two input slots, bound from list indices 5 and 6; slot i shows RequireIDList[i] of the
    /// selected entry.
    /// </summary>
    private UIItemCtrl[] ComposeItemCtrl;
    private UILabel TargetName;
    private UILabel TargetLevel;
    /// <summary>
    /// Three attribute labels, bound from list indices 9 to 11; label i shows AttrIDList[i] of the
    /// target's Tab_JuHunAttr row.
    /// </summary>
    private UILabel[] JuHunAttr;
    private UILabel RateLabel;
    private UILabel NeedLevel;
    private GameObject AttrBg1;
    private GameObject AttrBg2;
    private UILabel Desc;
    private GameObject ComposeBtn;
    private GameObject ProComposeBtn;
    private GameObject ShengLingComposeBtn;
    private Transform EffectParent;
    private GameObject EffectPrefab;
    /// <summary>
    /// Single instance of EffectPrefab made in Awake; OnCompose turns it off and on again to replay
    /// it.
    /// </summary>
    private GameObject Effect;

    //============= 界面使用的数据 =================
    private int CurId;
    /// <summary>
    /// Entry button disabled to mark the current selection; it is re-enabled when another entry is
    /// picked.
    /// </summary>
    private UIButton LastClickButton;
    /// <summary>
    /// Category that is open now, or null after a second click on the same category closes it.
    /// </summary>
    private GameObject LastClickGo;

    /// <summary>
    /// Read from the player data pool on every access, so each redraw uses the current counts and
    /// levels.
    /// </summary>
    private JuHunData JuHunData
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool.JuHunData;
        }
    }

    /// <summary>
    /// Order matters: SetAttributes fills the fields that Init and the effect setup use, so it must
    /// run first.
    /// </summary>
    public override void Awake()
    {
        CurId = -1;

        SetAttributes();

        Init();

        Effect = GameObject.Instantiate(EffectPrefab, EffectParent) as GameObject;
        Effect.SetActive(false);
        // Passing true also reaches renderers on inactive children, so the whole effect draws on
        // the TYPE_POP sorting layer.
        foreach (var renderer in Effect.GetComponentsInChildren<Renderer>(true))
        {
            renderer.sortingLayerName = "TYPE_POP";
        }
        // Desc stays hidden until InitComposePanel picks compose type 2 for a selected entry.
        Desc.gameObject.SetActive(false);

        // Called directly with the root's own name, so the first opening gets set up here and
        // later openings through UI_Show_JuHunComposeUI.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_Show_JuHunComposeUI, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_Hide_JuHunComposeUI, HandleOnDisable);
    }

    private void SetAttributes()
    {
        // Each widget is taken by its position in AttributeList.m_lstGameObj (0 to 21), so
        // reordering that list in the prefab breaks this binding.
        AttributeList tAttributeList = rootObj.GetComponent<AttributeList>();

        JuHunComposeItemPrefab = tAttributeList.m_lstGameObj[0];
        JuHunComposeList = tAttributeList.m_lstGameObj[1].GetComponent<UITable>();
        ScrollView = tAttributeList.m_lstGameObj[2].GetComponent<UIScrollView>();
        TargetItemCtrl = CheckAndAddComp<UIItemCtrl>(tAttributeList.m_lstGameObj[3]);
        GoldItemCtrl = CheckAndAddComp<UIItemCtrl>(tAttributeList.m_lstGameObj[4]);
        ComposeItemCtrl = new UIItemCtrl[2];
        for (int i = 0; i < ComposeItemCtrl.Length; i++)
        {
            ComposeItemCtrl[i] = CheckAndAddComp<UIItemCtrl>(tAttributeList.m_lstGameObj[5 + i]);
        }
        TargetName = tAttributeList.m_lstGameObj[7].GetComponent<UILabel>();
        TargetLevel = tAttributeList.m_lstGameObj[8].GetComponent<UILabel>();
        JuHunAttr = new UILabel[3];
        for (int i = 0; i < JuHunAttr.Length; i++)
        {
            JuHunAttr[i] = tAttributeList.m_lstGameObj[9 + i].GetComponent<UILabel>();
        }
        RateLabel = tAttributeList.m_lstGameObj[12].GetComponent<UILabel>();
        NeedLevel = tAttributeList.m_lstGameObj[13].GetComponent<UILabel>();
        AttrBg1 = tAttributeList.m_lstGameObj[14];
        AttrBg2 = tAttributeList.m_lstGameObj[15];
        ComposeBtn = tAttributeList.m_lstGameObj[16];
        ProComposeBtn = tAttributeList.m_lstGameObj[17];
        EffectParent = tAttributeList.m_lstGameObj[18].transform;
        EffectPrefab = tAttributeList.m_lstGameObj[19];
        ShengLingComposeBtn = tAttributeList.m_lstGameObj[20];
        Desc = tAttributeList.m_lstGameObj[21].GetComponent<UILabel>();

        // All three compose buttons share one handler; InitComposePanel decides which one is
        // visible for the selected entry.
        ComposeBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(OnComposeBtnClick));
        ProComposeBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(OnComposeBtnClick));
        ShengLingComposeBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(OnComposeBtnClick));
    }

    //打开界面时 初始化数据
    private void HandleOnEnable(string str)
    {
        // Show and hide events carry a UI name, and names that do not match this root are ignored.
        if (!IsEqualObjName(str))
        {
            return;
        }

        //上次退出时界面为法宝 则用上一次的id
        int v = UIManager.GetCacheUIInfo();
        // The cached value stores the selection as id*10+3. For example, 40123 gives 40123 % 10 =
        // 3 and id 4012, and that id is kept only if its row exists and its Type/100 is 4.
        if (v % 10 == 3)
        {
            int id = v / 10;
            Tab_ItemCompoundBase data = DataInstance<Tab_ItemCompoundBase>.Instance.GetDataById(id);
            if (data != null && (data.Type / 100) == 4)
            {
                CurId = id;
            }
        }

        // With no selection only the empty right panel is drawn. Otherwise InitLeftPanel opens the
        // matching category and repeats the clicks, which also redraws the panel.
        if (CurId < 0)
        {
            InitComposePanel();
        }
        else
        {
            InitLeftPanel();
        }

        //订阅物品变化的消息
        CEventManager.Instance.RegisterEvent(EEventType.PLAYER_ITEM_ADD, InitComposePanel);

        CEventManager.Instance.RegisterEvent(EEventType.UI_JuHunCompose_Ret, OnCompose);
        CEventManager.Instance.RegisterEvent(EEventType.PLAYER_MONEY_ADD, InitComposePanel);
        CEventManager.Instance.RegisterEvent(EEventType.PLAYER_MONEY_DEC, InitComposePanel);

        // Saves the selection for the next opening, for example CurId 4012 is stored as 40123; the
        // plain value 3 decodes to id 0 on the next read.
        UIManager.AddCacheUIInfo(CurId > 0 ? (CurId * 10 + 3) : 3);
    }

    //关闭界面时 清除缓存数据
    //为什么不用UI_Destroy_Equip_Tip事件，因为这个ui是非去激活方式关闭的
    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        CEventManager.Instance.UnRegisterEvent(EEventType.PLAYER_ITEM_ADD, InitComposePanel);

        CEventManager.Instance.UnRegisterEvent(EEventType.UI_JuHunCompose_Ret, OnCompose);
        CEventManager.Instance.UnRegisterEvent(EEventType.PLAYER_MONEY_ADD, InitComposePanel);
        CEventManager.Instance.UnRegisterEvent(EEventType.PLAYER_MONEY_DEC, InitComposePanel);

        // The effect is hidden so it does not show again, left over, when the UI reopens.
        Effect.SetActive(false);
    }

    /// <summary>
    /// Every category is collapsed first, then the clicked one is opened only if it was not already
    /// open, so a second click on the same category closes it.
    /// </summary>
    public void OnJuHunComposeParentBtnClick(GameObject go)
    {
        int id = this.SetAllParentChildFalse(go);
        if (go != LastClickGo)     //上一次按钮不相同
        {
            SetComposeParentActive(go.transform, true);
        }

        JuHunComposeList.Reposition();
        // The scroll offset is the category's child index times 62, so the third category (index
        // 2) scrolls to 124.
        UIManager.SetScrollViewOffset(ScrollView, id * 62, true);

        if (LastClickGo == go)  //上一次按钮相同
        {
            LastClickGo = null;
        }
        else
        {
            LastClickGo = go;
        }

        ScrollView.RestrictWithinBounds(true);
    }

    /// <summary>
    /// Entry objects are named after their Tab_ItemCompoundBase id in ResetJuHunComposeItem, so the
    /// name is parsed back into the id here.
    /// </summary>
    public void OnJuHunComposeItemBtnClick(GameObject go)
    {
        int id = -1;
        if (!int.TryParse(go.name, out id))
        {
            return;
        }

        Tab_ItemCompoundBase data = DataInstance<Tab_ItemCompoundBase>.Instance.GetDataById(id);
        if (data == null)
        {
            return;
        }

        // The selected button stays disabled as the selection marker, and the one before it is
        // made clickable again.
        if (LastClickButton != null)
        {
            LastClickButton.isEnabled = true;
        }
        UIButton tempButton = go.GetComponent<UIButton>();
        if (tempButton != null)
        {
            tempButton.isEnabled = false;
            LastClickButton = tempButton;
        }

        CurId = id;
        InitComposePanel();
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
    }

    /// <summary>
    /// Sends the compose request only when something is selected and JuHunData.CanComposeJuHun
    /// agrees; the reply arrives as UI_JuHunCompose_Ret and is handled in OnCompose.
    /// </summary>
    public void OnComposeBtnClick()
    {
        if (CurId < 0)
        {
            return;
        }

        if (!JuHunData.CanComposeJuHun(CurId))
        {
            return;
        }

        GC_DispatchEventList.GC_SearchFriend_Ret.CG_ComposeJuHun_Ask pak = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ComposeJuHun_Ask();
        pak.TargetId = CurId;
        NetworkSystem.Instance.SendMessage(pak);
    }

    //合成
    private void OnCompose()
    {
        // Redraws first so the counts shown after the server reply are current.
        InitComposePanel();
        // Turning the effect off before turning it on restarts it even while an earlier play is
        // still active.
        Effect.SetActive(false);
        Effect.SetActive(true);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22032);
    }

    //初始化页面框架
    private void Init()
    {
        // Children already under the table are reused by index, and the prefab is instantiated
        // only when there are more page-4 categories than children.
        int index = 0;
        foreach (var _data in DataInstance<Tab_ItemCompoundType>.Instance.GetData())
        {
            if (_data.Value.Page != 4)  //法宝合成界面
            {
                continue;
            }

            GameObject go = null;
            if (index < JuHunComposeList.transform.childCount)
            {
                go = JuHunComposeList.transform.GetChild(index).gameObject;
            }
            else
            {
                go = GameObject.Instantiate(JuHunComposeItemPrefab, JuHunComposeList.transform) as GameObject;
            }

            ResetJuHunComposeParent(go.transform, _data.Value);
            // The category object is named after its key, so the loop below can find it with
            // Type.ToString().
            go.name = _data.Key.ToString();
            index++;
        }

        // Holds the previous row's Type. When the Type changes, the first entry under ChildList is
        // reused, and further rows of the same Type clone it. Rows of one Type are therefore
        // expected to come one after another in GetData.
        int type = -1;
        foreach (var _data in DataInstance<Tab_ItemCompoundBase>.Instance.GetData())
        {
            if (_data.Value.Type / 100 != 4)    //大类类型不是法宝合成界面 过滤掉
            {
                continue;
            }

            // Rows whose Type has no matching category object are skipped.
            Transform go = JuHunComposeList.transform.Find(_data.Value.Type.ToString());
            if (go == null)
            {
                continue;
            }

            Transform ttrans = go.Find("ChildList");
            if (ttrans != null)
            {
                ResetJuHunComposeItem(ttrans, _data.Value, type != _data.Value.Type);
            }

            type = _data.Value.Type;
        }

        // Repositioned and scrolled back to the top once all categories and entries exist.
        JuHunComposeList.Reposition();
        ScrollView.ResetPosition();
    }

    //设置法宝大类
    private void ResetJuHunComposeParent(Transform trans, Tab_ItemCompoundType data)
    {
        if (data == null)
        {
            return;
        }

        Transform nameTrans = trans.Find("Name");
        if (nameTrans != null)
        {
            // Categories start collapsed because ChildList is hidden below.
            UIManager.SetLabel(nameTrans.GetComponent<UILabel>(), data.Name);
        }

        nameTrans = trans.Find("ChildList");
        if (nameTrans != null)
        {
            nameTrans.gameObject.SetActive(false);
        }

        UIButton btn = trans.GetComponent<UIButton>();
        if (btn != null)
        {
            // The NGUI onClick list is cleared, and UIEventListener is used so the handler
            // receives the clicked GameObject.
            btn.onClick.Clear();
            UIEventListener.Get(btn.gameObject).onClick = this.OnJuHunComposeParentBtnClick;
        }
    }

    //设置法宝子项
    private void ResetJuHunComposeItem(Transform list, Tab_ItemCompoundBase data,bool bNew)
    {
        if (data == null)
        {
            return;
        }

        // An entry is created only when the compound's target has both a Tab_JuHunAttr row and a
        // Tab_CommonItem row; otherwise that row gets no entry in the list.
        Tab_JuHunAttr jdata = DataInstance<Tab_JuHunAttr>.Instance.GetDataById(data.CompoundID);
        if (jdata == null)
        {
            return;
        }

        Tab_CommonItem cidata = DataInstance<Tab_CommonItem>.Instance.GetDataById(jdata.ID);
        if (cidata == null)
        {
            return;
        }

        GameObject go = null;
        // When bNew is true the template child at index 0 is renamed and reused; otherwise a copy
        // of it is added to the list.
        if (bNew)
        {
            go = list.GetChild(0).gameObject;
        }
        else
        {
            go = GameObject.Instantiate(list.GetChild(0).gameObject, list) as GameObject;
        }

        go.name = data.ID.ToString();
        Transform nameTrans = go.transform.Find("Name");
        if (nameTrans != null)
        {
            UIManager.SetLabel(nameTrans.GetComponent<UILabel>(), cidata.Name);
        }

        UIButton btn = go.GetComponent<UIButton>();
        if (btn != null)
        {
            btn.onClick.Clear();
            UIEventListener.Get(btn.gameObject).onClick = this.OnJuHunComposeItemBtnClick;
        }
    }

    /// <summary>
    /// Closes every category and returns the child index of go, or 0 if go is not one of them.
    /// </summary>
    private int SetAllParentChildFalse(GameObject go)
    {
        int id = 0;
        for (int i = 0; i < JuHunComposeList.transform.childCount; i++)
        {
            Transform trans = JuHunComposeList.transform.GetChild(i);
            if (trans != null)
            {
                SetComposeParentActive(trans, false);
                if (trans.gameObject == go)
                {
                    id = i;
                }
            }
        }
        return id;
    }

    //设置法宝大类的子列表显示状态
    private void SetComposeParentActive(Transform trans, bool bActive)
    {
        Transform nameTrans = trans.Find("ChildList");
        if (nameTrans != null)
        {
            nameTrans.gameObject.SetActive(bActive);
            if (bActive)
            {
                UIGrid grid = nameTrans.GetComponent<UIGrid>();
                if (grid != null)
                {
                    grid.Reposition();
                }
            }
        }

        nameTrans = trans.Find("HeightLight");
        if (nameTrans != null)
        {
            nameTrans.gameObject.SetActive(bActive);
        }

        nameTrans = trans.Find("Arrow");
        if (nameTrans != null)
        {
            // The arrow is flipped vertically while its category is open.
            nameTrans.GetComponent<UISprite>().flip = bActive ? UIBasicSprite.Flip.Vertically : UIBasicSprite.Flip.Nothing;
        }
    }

    /// <summary>
    /// Searches only active categories. For the first entry whose name matches CurId, it repeats
    /// the user's category click and then the entry click.
    /// </summary>
    private void InitLeftPanel()
    {
        if (CurId < 0)
        {
            return;
        }

        //寻找大类
        for (int i = 0; i < JuHunComposeList.transform.childCount; i++)
        {
            Transform trans = JuHunComposeList.transform.GetChild(i);
            if (!trans.gameObject.activeSelf)
            {
                continue;
            }

            Transform ctrans = trans.Find("ChildList");
            if (ctrans == null)
            {
                continue;
            }

            for (int j = 0; j < ctrans.childCount; j++)
            {
                Transform ttrans = ctrans.GetChild(j);
                int id = -1;
                if (!int.TryParse(ttrans.name, out id))
                {
                    continue;
                }
                if (id != CurId)
                {
                    continue;
                }

                OnJuHunComposeParentBtnClick(trans.gameObject);
                OnJuHunComposeItemBtnClick(ttrans.gameObject);
                return;
            }
        }
    }

    //初始化右侧界面
    private void InitComposePanel()
    {
        // Empty state: the target is hidden, the cost and input slots show their Lock child, and
        // the rate label shows a default dictionary string.
        if (CurId < 0)
        {
            TargetItemCtrl.rootObj.SetActive(false);
            SetItemCtrlActive(GoldItemCtrl.rootTransform.parent, false);
            for (int i = 0; i < ComposeItemCtrl.Length; i++)
            {
                SetItemCtrlActive(ComposeItemCtrl[i].rootTransform.parent, false);
            }
            ComposeBtn.gameObject.SetActive(false);

            UIManager.SetLabel(RateLabel, StrDictionary.GetClientDictionaryString("#{1663011}"));

            for (int i = 0; i < JuHunAttr.Length; i++)
            {
                JuHunAttr[i].gameObject.SetActive(false);
            }

            NeedLevel.gameObject.SetActive(false);
            AttrBg1.SetActive(false);
            AttrBg2.SetActive(false);
            return;
        }

        TargetItemCtrl.rootObj.SetActive(true);
        NeedLevel.gameObject.SetActive(true);
        SetItemCtrlActive(GoldItemCtrl.rootTransform.parent, true);
        for (int i = 0; i < ComposeItemCtrl.Length; i++)
        {
            SetItemCtrlActive(ComposeItemCtrl[i].rootTransform.parent, true);
        }
        ComposeBtn.gameObject.SetActive(true);
        //法宝数据
        Tab_ItemCompoundBase tdata = DataInstance<Tab_ItemCompoundBase>.Instance.GetDataById(CurId);
        if (tdata == null)
        {
            return;
        }

        //GoldItemCtrl
        CItem item = GoldItemCtrl.Item;
        if (item == null)
        {
            item = new CItem();
        }
        item.CleanUp();
        // Sets which currency icon appears in the cost slot.
        if (tdata.CostType == 24)//银币
        {
            item.ItemId = 160000038;
        }
        else//铜钱
        {
            item.ItemId = 160000039;
        }
        GoldItemCtrl.ChangeItem(item);

        string strNum = "";
        long haveGold = GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(tdata.CostType);
        // A shortfall turns the owned amount red. For example, owning 800 against a cost of 1000
        // shows 800 in colour, then /1000.
        if (haveGold < tdata.CostValue)
        {
            strNum = ChatTool.SetTextColor(ColorManager.UINeedGoldColor[1], haveGold.ToString());
        }
        else
        {
            strNum = haveGold.ToString();
        }

        GoldItemCtrl.SetCountLabel(strNum + "/" + tdata.CostValue);

        //算出经验
        int resultExp = 0;
        // The loop stops at whichever is smaller: the two slots or the length of RequireIDList.
        for (int i = 0; i < ComposeItemCtrl.Length; i++)
        {
            if (i >= tdata.RequireIDList.Count)
            {
                break;
            }

            int itemId = tdata.RequireIDList[i];
            // A negative required id locks that slot.
            if (itemId < 0)
            {
                SetItemCtrlActive(ComposeItemCtrl[i].rootTransform.parent, false);
            }
            else
            {
                // The input is shown as the owned unit with the highest level; ItemCount carries
                // the level, and it is 1 when none is owned.
                Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit juHunItem = JuHunData.GetHighestLevelJuHunUnit(itemId);

                item = ComposeItemCtrl[i].Item;
                if (item == null)
                {
                    item = new CItem();
                }
                item.CleanUp();

                //背包里没有设置个1级别
                item.ItemId = tdata.RequireIDList[i];
                item.ItemCount = juHunItem != null ? juHunItem.Level : 1;
                ComposeItemCtrl[i].ChangeItem(item);

                if (juHunItem != null)
                {
                    // The predicted experience adds up the compose experience of the highest-level
                    // unit of each input, and slots with no owned unit add nothing.
                    resultExp += JuHunData.GetJuHunComposeExp(juHunItem.Id, juHunItem.Level);
                }

                int count = JuHunData.GetJuHunCount(itemId);

                // The slot's count label compares the owned count with RequireNumList[i], using
                // the same red-on-shortfall rule as the cost.
                if (count < tdata.RequireNumList[i])
                {
                    strNum = ChatTool.SetTextColor(ColorManager.UINeedGoldColor[1], count.ToString());
                }
                else
                {
                    strNum = count.ToString();
                }

                ComposeItemCtrl[i].SetCountLabel(strNum + "/" + tdata.RequireNumList[i]);

                Transform nameTrans = ComposeItemCtrl[i].rootTransform.Find("Name");
                if (nameTrans != null)
                {
                    UILabel label = nameTrans.GetComponent<UILabel>();
                    UIManager.SetLabel(label, item.GetName());
                    UIManager.SetLabelColorByQuality(label, item.GetQuality());
                }

                nameTrans = ComposeItemCtrl[i].rootTransform.Find("Level");
                if (nameTrans != null)
                {
                    UIManager.SetLabel(nameTrans.GetComponent<UILabel>(),
                        "Lv" + (juHunItem != null ? juHunItem.Level : 1));
                }
            }
        }

        //通过经验算出等级
        int resultLevel = JuHunData.GetJuHunLevelByExp(tdata.CompoundID, resultExp);

        //目标法宝
        Tab_CommonItem cidata = DataInstance<Tab_CommonItem>.Instance.GetDataById(tdata.CompoundID);
        if (cidata != null)
        {
            UIManager.SetLabel(TargetName, cidata.Name);
            UIManager.SetLabel(TargetLevel, "Lv" + resultLevel);
            UIManager.SetLabelColorByQuality(TargetName, cidata.Quality);
        }

        item = TargetItemCtrl.Item;
        if (item == null)
        {
            item = new CItem();
        }
        item.CleanUp();
        item.ItemId = tdata.CompoundID;
        // The target slot's count shows the predicted level.
        item.ItemCount = resultLevel;

        TargetItemCtrl.ChangeItem(item);
        TargetItemCtrl.SetShowGetWay(false);

        //法宝属性
        int composeType = 0;
        Tab_JuHunAttr temp = DataInstance<Tab_JuHunAttr>.Instance.GetDataById(tdata.CompoundID);
        if (temp != null)
        {
            int show = 0;
            for (int i = 0; i < temp.AttrIDList.Count; i++)
            {
                // Attributes past the three labels are not shown.
                if (i >= JuHunAttr.Length)
                {
                    break;
                }

                if (temp.AttrIDList[i] < 0)
                {
                    JuHunAttr[i].gameObject.SetActive(false);
                }
                else
                {
                    JuHunAttr[i].gameObject.SetActive(true);
                    string str = ChatTool.SetTextColor("[E3D589FF]", StrDictionary.GetClientDictionaryString("#{" + temp.AttrIDList[i] + "}"));

                    // The value is base + inc*(L-1) + range*L*(L-1)/2 for level L. For example,
                    // base 100, inc 10, range 2 and L 3 give 100 + 20 + 6 = 126; the int cast
                    // drops any fraction.
                    str = str + " " + ChatTool.SetTextColor("[00c200]", UIManager.GetAttrValueStringIncOrDel((int)(temp.AttrValueList[i] + temp.AttrValueIncList[i] * (resultLevel - 1) + temp.AttrValueIncRangeList[i] * resultLevel * (resultLevel - 1) / 2f), (EPropertyType)temp.AttrIDList[i]));
                    UIManager.SetLabel(JuHunAttr[i], str);
                    show++;
                }
            }
            // Fewer than three shown attributes use AttrBg1, and three or more use AttrBg2.
            AttrBg1.SetActive(show < 3);
            AttrBg2.SetActive(show >= 3);

            // Target Type 2 or 5 selects ProComposeBtn, Type 6 or 7 selects ShengLingComposeBtn
            // with Desc shown, and any other Type, or no attribute row, keeps ComposeBtn.
            if (temp.Type == 5 || temp.Type == 2)
            {
                composeType = 1;
            }
            else if (temp.Type == 6 || temp.Type == 7)
            {
                composeType = 2;
            }
        }

        // Rate/100 is integer division, so a Rate of 7550 shows as 75%.
        UIManager.SetLabel(RateLabel, StrDictionary.GetClientDictionaryString("#{1667063}") + tdata.Rate/100 + "%");
        UIManager.SetLabel(NeedLevel, tdata.LevelVisible + StrDictionary.GetClientDictionaryString("#{1669144}"));

        ComposeBtn.SetActive(composeType == 0);
        ProComposeBtn.SetActive(composeType == 1);
        ShengLingComposeBtn.SetActive(composeType == 2);
        Desc.gameObject.SetActive(composeType == 2);

        if (composeType == 2)
        {
            UIManager.SetLabel(Desc, StrDictionary.GetClientDictionaryString("#{85015}"));
        }
    }

    /// <summary>
    /// Under a slot's parent, the Active and Lock children are switched to opposite states.
    /// </summary>
    private void SetItemCtrlActive(Transform trans, bool bActive)
    {
        Transform aTrans = trans.Find("Active");
        if (aTrans != null)
        {
            aTrans.gameObject.SetActive(bActive);
        }

        aTrans = trans.Find("Lock");
        if (aTrans != null)
        {
            aTrans.gameObject.SetActive(!bActive);
        }
    }

    public override void Dispose()
    {
        // Runs the same cleanup as hiding, then removes the show and hide listeners added in
        // Awake.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_Show_JuHunComposeUI, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_Hide_JuHunComposeUI, HandleOnDisable);
    }
}

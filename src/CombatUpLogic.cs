/*
 * Shows a panel that compares the player's combat value with a target from a rate table. A left
 * column of tabs, one per CombatUpType value, switches the content of a scrolling grid on the
 * right. Awake fills the inspector references, builds the tabs, sets the combat numbers and rating
 * badge, then picks the first tab from the cached UI info. Every tab switch goes through
 * SwitctCombatUpPanel, which sets the title sprite and rebuilds m_ItemGrid. The rows come either
 * from AnalyzeLogic entries or from strengthen tables filtered by ID range and function-open bits.
 * The hide and tab-switch handlers are registered only while the window named like rootObj is
 * open, and Dispose removes every registration it made.
 */
using System.Collections.Generic;
using UnityEngine;
using Shark;
using Games.GlobeDefine;

/// <summary>
/// The component's state is the set of references read from the root's AttributeList by position,
/// plus two lists that hold analyze rows between their creation and their sorting into the grid.
/// </summary>
public class CombatUpLogic : ComponentBase
{
    /// <summary>
    /// Left column: the scroll view, the grid of tab items, and the tab prefab that UpdateLeftList
    /// clones once per CombatUpType value.
    /// </summary>
    private UIScrollView m_LeftScrollView;
    private UIGrid m_LeftGrid;
    private GameObject m_CombatUpItemObj;

    /// <summary>
    /// Right column: the title sprite, the parent of the rating badges (one child is switched on by
    /// index), the two combat number grids, and the item grid that is emptied and refilled on every
    /// tab switch.
    /// </summary>
    private UISprite m_TitleIcon;
    private GameObject m_ParentRate;
    private UIGrid m_MyCombat;
    private UIGrid m_TargetCombat;
    private UIScrollView m_ItemSrcollView;
    private UIGrid m_ItemGrid;

    /// <summary>
    /// Row prefabs. m_AnalyzeItemObj is cloned with Instantiate and parented only after sorting.
    /// The other three go straight into the grid through NGUITools.AddChild.
    /// </summary>
    private GameObject m_AnalyzeItemObj;
    private GameObject m_NeedResourceItemObj;
    private GameObject m_NeedEquipItem;
    private GameObject m_NeedMoneyItem;

    /// <summary>
    /// Analyze rows are split by their logic's IsFull flag. Both lists must exist before
    /// InitCombatUp clears them, and InitInspector creates them on first use.
    /// </summary>
    private List<GameObject> vNotDoneList = null;
    private List<GameObject> vDoneList = null;

    /// <summary>
    /// Every slot index read from m_lstGameObj and m_lstUIButton must match the order set on the
    /// prefab's AttributeList. A list shorter than the highest index read throws when indexed.
    /// </summary>
    private void InitInspector()
    {
        if (vNotDoneList == null)
        {
            vNotDoneList = new List<GameObject>();
        }
        if (vDoneList == null)
        {
            vDoneList = new List<GameObject>();
        }
        AttributeList comp = rootObj.GetComponent<AttributeList>();
        List<GameObject> lstGameObj = comp.m_lstGameObj;
        m_LeftScrollView = lstGameObj[0].GetComponent<UIScrollView>();
        m_LeftGrid = lstGameObj[1].GetComponent<UIGrid>();
        m_CombatUpItemObj = lstGameObj[2];

        m_TitleIcon = lstGameObj[3].GetComponent<UISprite>();
        m_ParentRate = lstGameObj[4];
        m_MyCombat = lstGameObj[5].GetComponent<UIGrid>();
        m_TargetCombat = lstGameObj[6].GetComponent<UIGrid>();
        m_ItemSrcollView = lstGameObj[7].GetComponent<UIScrollView>();
        m_ItemGrid = lstGameObj[8].GetComponent<UIGrid>();

        m_AnalyzeItemObj = lstGameObj[9];
        AnalyzeItem analyze = CheckAndAddComp<AnalyzeItem>(m_AnalyzeItemObj);

        m_NeedResourceItemObj = lstGameObj[10];
        m_NeedEquipItem = lstGameObj[11];
        m_NeedMoneyItem = lstGameObj[12];




        // Button 0 closes the window and button 1 opens the rank window. Dispose later strips the
        // click handlers from every button in this same list.
        List<UIButton> lstButton = comp.m_lstUIButton;
        lstButton[0].onClick.Add(new EventDelegate(CloseUIBtnOnClick));
        lstButton[1].onClick.Add(new EventDelegate(OpenRankUI));
    }

    /// <summary>
    /// The order of these calls matters. InitInspector must fill the references and lists before
    /// UpdateLeftList builds the tabs, and the tabs must exist before Start selects one by child
    /// index. HandleOnEnable is called with the root's own name, so the switch and hide handlers
    /// are live on the first open and not only after an open-window event.
    /// </summary>
    public override void Awake()
    {
        InitInspector();
        UpdateLeftList();
        InitCombatPower();
        HandleOnEnable(rootObj.name);
        Start();
        // These two window events stay registered until Dispose. They turn the per-open
        // registrations on and off by comparing the event's window name with this root.
        CEventManager.Instance.RegisterEvent<string>(EEventType.EET_C_Win_OpenUI, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.EET_C_Win_CloseUI, HandleOnDisable);
    }
    /// <summary>
    /// Chooses the starting tab and also marks the matching left tab as selected. Child i of the
    /// left grid was built with InitItem(i), so the same number serves as both the tab type and the
    /// child index.
    /// </summary>
    private void Start()
    {
        // The cast binds before the modulo. A cached value of 23 gives index 3, which opens tab 3
        // and selects left child 3. C# % keeps the sign of the dividend, so only a negative cached
        // value reaches the else branch, which selects child 0 and opens the CombatUp tab.
        int nIndex = (int)UIManager.GetCacheUIInfo() % 10;
        if (nIndex >= 0)
        {
            SwitctCombatUpPanel(nIndex);
            // This guard only rules out an empty grid, so nIndex must also be below the number of
            // tabs UpdateLeftList created.
            if (m_LeftGrid.transform.childCount > 0)
            {
                CombatUpItem item = CheckAndAddComp<CombatUpItem>(m_LeftGrid.transform.GetChild(nIndex).gameObject);
                item.SetSelectTrue();
            }
        }
        else
        {
            if (m_LeftGrid.transform.childCount > 0)
            {
                CombatUpItem item = CheckAndAddComp<CombatUpItem>(m_LeftGrid.transform.GetChild(0).gameObject);
                item.SetSelectTrue();
            }
            SwitctCombatUpPanel((int)CombatUpType.CombatUp);
        }
    }

    /// <summary>
    /// Runs for every window-open event. Only an event that names this root registers the two
    /// handlers, so other windows opening leave them untouched.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.RegisterEvent(EEventType.EET_Set_NewHide, SetCombatUpAllFalse);
        CEventManager.Instance.RegisterEvent<int>(EEventType.EET_SwitchCombatUpPanel, SwitctCombatUpPanel);
    }

    /// <summary>
    /// Undoes exactly the registrations made in HandleOnEnable when this window closes. Dispose
    /// also calls it directly with the root's name.
    /// </summary>
    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.UnRegisterEvent(EEventType.EET_Set_NewHide, SetCombatUpAllFalse);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.EET_SwitchCombatUpPanel, SwitctCombatUpPanel);
    }

    /// <summary>
    /// Answers EET_Set_NewHide by clearing the selected state on every left tab.
    /// </summary>
    private void SetCombatUpAllFalse()
    {
        for (int i = 0; i < m_LeftGrid.transform.childCount; i++)
        {
            CombatUpItem item = CheckAndAddComp<CombatUpItem>(m_LeftGrid.transform.GetChild(i).gameObject);
            item.SetSelectFalse();
        }
    }

    /// <summary>
    /// Each case sets the title sprite and rebuilds m_ItemGrid from scratch. An index that matches
    /// no case leaves the title and grid as they were. This is reached from Start and, while the
    /// window is open, from the EET_SwitchCombatUpPanel event.
    /// </summary>
    private void SwitctCombatUpPanel(int nIndex)
    {
        switch (nIndex)
        {
            case (int)CombatUpType.CombatUp:
                m_TitleIcon.spriteName = "Combat_01";
                InitCombatUp();
                break;
            case (int)CombatUpType.UplevelEquip:
                m_TitleIcon.spriteName = "Combat_04";
                InitNeedEquip();
                break;
            case (int)CombatUpType.UpLevelExp:
                m_TitleIcon.spriteName = "Combat_03";
                InitNeedExp();
                break; 
            case (int)CombatUpType.UpGoldSilve:
                m_TitleIcon.spriteName = "Combat_02";
                InitNeedMoney();
                break;
            case (int)CombatUpType.LessResource:
                m_TitleIcon.spriteName = "Combat_05";
                
                InitResource();
                break;
        }
    }

    /// <summary>
    /// Adds one tab per CombatUpType value from 0 up to but not including Max, passing the loop
    /// index so that child i and tab type i line up. Nothing is cleared first, so a second call
    /// appends a second set of tabs.
    /// </summary>
    public void UpdateLeftList()
    {
        for (int i = 0; i < (int)CombatUpType.Max; i++)
        {
            GameObject obj = NGUITools.AddChild(m_LeftGrid.gameObject, m_CombatUpItemObj);
            CombatUpItem upItem = CheckAndAddComp<CombatUpItem>(obj);
            upItem.InitItem(i);
        }
    }

    /// <summary>
    /// Shows the player's combat value, then scans Tab_StrengthenRate rows in the dictionary's
    /// enumeration order. The first row whose Level is at least the player's level becomes the
    /// target row.
    /// </summary>
    private void InitCombatPower()
    {
        Tab_StrengthenRate sNextConfig = null;
        int level = GameManager.gameManager.PlayerDataPool.AttrData.Level;
        long myCombatValue = GameManager.gameManager.PlayerDataPool.AttrData.CombatValue;
        UITool.SetCombat((int)myCombatValue, m_MyCombat);
        var dic = DataInstance<Tab_StrengthenRate>.Instance.GetData();
        var iter = dic.GetEnumerator();
        while (iter.MoveNext())
        {
            Tab_StrengthenRate ss = iter.Current.Value;
            if (ss.Level >= level)
            {
                sNextConfig = ss;
                break;
            }
        }

        // When no row reaches the player's level, neither the target number nor any rating badge
        // is set.
        if (sNextConfig != null)
        {
            UITool.SetCombat(sNextConfig.RateList[0], m_TargetCombat);

            // rank becomes the first RateList index whose rate the player's value meets. With
            // rates 9000, 6000, 3000, a value of 7000 fails 9000 and meets 6000, giving rank 1. A
            // value of 2000 meets none and leaves rank at -1.
            int rank = -1;
            for (int i = 0; i < sNextConfig.RateList.Count; i++)
            {
                int rate = sNextConfig.RateList[i];
                if (myCombatValue >= rate)
                {
                    rank = i;
                    break;
                }
            }

            //超出模版数量时特殊处理
            if (rank == -1)
            {
                // Child 6 of m_ParentRate covers the case where no rate is met, so the badge
                // parent needs at least seven children.
                m_ParentRate.transform.GetChild(6).gameObject.SetActive(true);
                return;
            }
            // Only the chosen badge is switched on and none is switched off here. This works
            // because InitCombatPower runs once, from Awake.
            m_ParentRate.transform.GetChild(rank).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Builds the CombatUp tab. Each Init call below adds at most one analyze row, except
    /// InitShenBeng, which can add two. Rows not yet full are sorted and attached to the grid
    /// before the full ones, so unfinished entries come first in child order.
    /// </summary>
    private void InitCombatUp()
    {
        // Clearing the lists and destroying the old children keeps repeated switches to this tab
        // from stacking rows.
        vNotDoneList.Clear();
        vDoneList.Clear();
        NGUITools.DestroyChildren(m_ItemGrid.transform);

        //先判断检查功能是否已经开放
        InitChiBang();        //6
        InitZuoJi();          //8
        InitSuiCong();        //7
        InitQiangHua();        
        InitShenQi();         //17
        InitShenWen();        //11
        InitBaoShi();         //10
        InitTitle();          //5
        InitShenBeng();       //9
        InitSkill();          //16
        if (vNotDoneList.Count > 0)
        {
            // The order of the Init calls only sets the order before sorting. List.Sort is not
            // stable, so rows with equal SortLevel may come out in either order.
            vNotDoneList.Sort(Compare);
            for (int i = 0; i < vNotDoneList.Count; ++i)
            {
                GameObject o = vNotDoneList[i];
                Transform t = o.transform;
                // Assigning parent keeps the world transform, so position, rotation, scale and
                // layer are reset to local defaults here. Reposition then places each row.
                t.parent = m_ItemGrid.transform;
                t.localPosition = Vector3.zero;
                t.localRotation = Quaternion.identity;
                t.localScale = Vector3.one;
                o.layer = m_ItemGrid.gameObject.layer;
            }
        }
               

        // Full rows are sorted by the same rule and appended after all unfinished rows.
        if (vDoneList.Count > 0)
        {
            vDoneList.Sort(Compare);
            for (int i = 0; i < vDoneList.Count; ++i)
            {
                GameObject o = vDoneList[i];
                Transform t = o.transform;
                t.parent = m_ItemGrid.transform;
                t.localPosition = Vector3.zero;
                t.localRotation = Quaternion.identity;
                t.localScale = Vector3.one;
                o.layer = m_ItemGrid.gameObject.layer;
            }
        }

        // Lays out the newly parented children and scrolls the view back to its start.
        m_ItemGrid.Reposition();
        m_ItemSrcollView.ResetPosition();
    }

    /// <summary>
    /// Orders rows by ascending SortLevel of their logic's current strengthen data, using plain
    /// subtraction. SortLevel 3 against 7 returns -4, so the first row sorts earlier.
    /// </summary>
    public int Compare(GameObject x, GameObject y)
    {
        AnalyzeItem ax = CheckAndAddComp<AnalyzeItem>(x);
        AnalyzeItem ay = CheckAndAddComp<AnalyzeItem>(y);
        return ax.AnalyzeLogic.CurStrengthenBaseData.SortLevel - ay.AnalyzeLogic.CurStrengthenBaseData.SortLevel;
    }

    /// <summary>
    /// Gated on the player's level reaching 105 rather than on a function-open bit. Otherwise it
    /// follows the shared pattern with logic id 1.
    /// </summary>
    private void InitEquip()
    {
        if (GameManager.gameManager.PlayerDataPool.AttrData.Level < 105)
        {
            return;
        }
        GameObject obj = Object.Instantiate(m_AnalyzeItemObj) as GameObject;
        int id = 1;
        AnalyzeLogic logic = GameManager.gameManager.AnalyzeManager.TryGetLogic((EAnalyzeLogiceId)id);
        if (logic != null)
        {
            AnalyzeItem analyzeItem = CheckAndAddComp<AnalyzeItem>(obj);
            analyzeItem.InitItem(logic);
            if (analyzeItem.AnalyzeLogic.IsFull)
            {
                vDoneList.Add(obj);
            }
            else
            {
                vNotDoneList.Add(obj);
            }
        }
    }

    /// <summary>
    /// Shared analyze-row pattern, gated on function-open bit 32 and using logic id 2.
    /// </summary>
    private void InitSort()
    {
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, 32))
        {
            return;
        }
        GameObject obj = Object.Instantiate(m_AnalyzeItemObj) as GameObject;
        int id = 2;
        AnalyzeLogic logic = GameManager.gameManager.AnalyzeManager.TryGetLogic((EAnalyzeLogiceId)id);
        if (logic != null)
        {
            AnalyzeItem analyzeItem = CheckAndAddComp<AnalyzeItem>(obj);
            analyzeItem.InitItem(logic);
            if (analyzeItem.AnalyzeLogic.IsFull)
            {
                vDoneList.Add(obj);
            }
            else
            {
                vNotDoneList.Add(obj);
            }
        }
    }

    /// <summary>
    /// 在CombatUpType.CombatUp界面中进行初始化强化数据
    /// </summary>
    private void InitQiangHua()
    {
        // Every analyze-row builder has this shape: return when its function-open bit is clear,
        // clone the template, fetch the logic by id, and file the clone in vDoneList when IsFull
        // is set, otherwise in vNotDoneList.
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, 31))
        {
            return;
        }
        GameObject obj = Object.Instantiate(m_AnalyzeItemObj) as GameObject;
        int id = 4;
        AnalyzeLogic logic = GameManager.gameManager.AnalyzeManager.TryGetLogic((EAnalyzeLogiceId)id);
        if (logic != null)
        {
            AnalyzeItem analyzeItem = CheckAndAddComp<AnalyzeItem>(obj);
            analyzeItem.InitItem(logic);
            if (analyzeItem.AnalyzeLogic.IsFull)
            {
                vDoneList.Add(obj);
            }
            else
            {
                vNotDoneList.Add(obj);
            }
        }
    }

    /// <summary>
    /// 初始化洗练数据
    /// </summary>
    private void InitXiLian()
    {
        // Shared pattern with function-open bit 27 and logic id 3.
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, 27))
        {
            return;
        }
        GameObject obj = Object.Instantiate(m_AnalyzeItemObj) as GameObject;
        int id = 3;
        AnalyzeLogic logic = GameManager.gameManager.AnalyzeManager.TryGetLogic((EAnalyzeLogiceId)id);
        if (logic != null)
        {
            AnalyzeItem analyzeItem = CheckAndAddComp<AnalyzeItem>(obj);
            analyzeItem.InitItem(logic);
            if (analyzeItem.AnalyzeLogic.IsFull)
            {
                vDoneList.Add(obj);
            }
            else
            {
                vNotDoneList.Add(obj);
            }
        }
    }

    /// <summary>
    /// 在CombatUpType.CombatUp界面中进行初始化称号数据
    /// </summary>
    private void InitTitle()
    {
        // Gated on function-open bit 69, using logic id 5.
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, 69))
        {
            return;
        }
        GameObject obj = Object.Instantiate(m_AnalyzeItemObj) as GameObject;
        int id = 5;
        AnalyzeLogic logic = GameManager.gameManager.AnalyzeManager.TryGetLogic((EAnalyzeLogiceId)id);
        if (logic != null)
        {
            AnalyzeItem analyzeItem = CheckAndAddComp<AnalyzeItem>(obj);
            analyzeItem.InitItem(logic);
            if (analyzeItem.AnalyzeLogic.IsFull)
            {
                vDoneList.Add(obj);
            }
            else
            {
                vNotDoneList.Add(obj);
            }
        }
    }

    /// <summary>
    ///在CombatUpType.CombatUp界面中进行初始化翅膀数据
    /// </summary>
    private void InitChiBang()
    {
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, 10))
        {
            return;
        }
        GameObject obj = Object.Instantiate(m_AnalyzeItemObj) as GameObject;
        AnalyzeLogic logic = GameManager.gameManager.AnalyzeManager.TryGetLogic((EAnalyzeLogiceId)EAnalyzeLogiceId.CombatUpTypeWing);
        if (logic != null)
        {
            AnalyzeItem analyzeItem = CheckAndAddComp<AnalyzeItem>(obj);
            analyzeItem.InitItem(logic);
            if (analyzeItem.AnalyzeLogic.IsFull)
            {
                vDoneList.Add(obj);
            }
            else
            {
                vNotDoneList.Add(obj);
            }
        }
    }

    /// <summary>
    /// 在CombatUpType.CombatUp界面中进行初始化随从数据
    /// </summary>
    private void InitSuiCong()
    {
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, 1))
        {
            return;
        }
        GameObject obj = Object.Instantiate(m_AnalyzeItemObj) as GameObject;
        AnalyzeLogic logic = GameManager.gameManager.AnalyzeManager.TryGetLogic((EAnalyzeLogiceId)EAnalyzeLogiceId.CombatUpTypeSuiCong);
        if (logic != null)
        {
            AnalyzeItem analyzeItem = CheckAndAddComp<AnalyzeItem>(obj);
            analyzeItem.InitItem(logic);
            if (analyzeItem.AnalyzeLogic.IsFull)
            {
                vDoneList.Add(obj);
            }
            else
            {
                vNotDoneList.Add(obj);
            }
        }
    }

    /// <summary>
    /// 在CombatUpType.CombatUp界面中进行初始化坐骑数据
    /// </summary>
    private void InitZuoJi()
    {
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, 17))
        {
            return;
        }
        GameObject obj = Object.Instantiate(m_AnalyzeItemObj) as GameObject;

        AnalyzeLogic logic = GameManager.gameManager.AnalyzeManager.TryGetLogic((EAnalyzeLogiceId)EAnalyzeLogiceId.CombatUpTypeMount);
        if (logic != null)
        {
            AnalyzeItem analyzeItem = CheckAndAddComp<AnalyzeItem>(obj);
            analyzeItem.InitItem(logic);
            if (analyzeItem.AnalyzeLogic.IsFull)
            {
                vDoneList.Add(obj);
            }
            else
            {
                vNotDoneList.Add(obj);
            }
        }
    }

    /// <summary>
    /// 在CombatUpType.CombatUp界面中进行初始化神胄数据
    /// </summary>
    private void InitShenBeng()
    {
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, 67))
        {
            return;
        }
        GameObject obj = Object.Instantiate(m_AnalyzeItemObj) as GameObject;
        AnalyzeLogic logic = GameManager.gameManager.AnalyzeManager.TryGetLogic((EAnalyzeLogiceId)EAnalyzeLogiceId.CombatUpTypeShenBeng);
        if (logic != null)
        {
            AnalyzeItem analyzeItem = CheckAndAddComp<AnalyzeItem>(obj);
            analyzeItem.InitItem(logic);
            if (analyzeItem.AnalyzeLogic.IsFull)
            {
                vDoneList.Add(obj);
            }
            else
            {
                vNotDoneList.Add(obj);
            }
        }

        //神兵shenbin和神胄shenbeng共用一个入口
        GameObject objBin = Object.Instantiate(m_AnalyzeItemObj) as GameObject;
        // A second row from the ShenCuiAndBin logic is added under the same function-open bit 67,
        // so this builder can put two rows into the lists.
        AnalyzeLogic logicBin = GameManager.gameManager.AnalyzeManager.TryGetLogic((EAnalyzeLogiceId)EAnalyzeLogiceId.CombatUpTypeShenCuiAndBin);
        if (logicBin != null)
        {
            AnalyzeItem analyzeItem = CheckAndAddComp<AnalyzeItem>(objBin);
            analyzeItem.InitItem(logicBin);
            if (analyzeItem.AnalyzeLogic.IsFull)
            {
                vDoneList.Add(objBin);
            }
            else
            {
                vNotDoneList.Add(objBin);
            }
        }
    }

    /// <summary>
    /// 在CombatUpType.CombatUp界面中进行初始化宝石数据
    /// </summary>
    private void InitBaoShi()
    {
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, 30))
        {
            return;
        }
        GameObject obj = Object.Instantiate(m_AnalyzeItemObj) as GameObject;
        AnalyzeLogic logic = GameManager.gameManager.AnalyzeManager.TryGetLogic((EAnalyzeLogiceId)EAnalyzeLogiceId.CombatUpTypeBaoShi);
        if (logic != null)
        {
            AnalyzeItem analyzeItem = CheckAndAddComp<AnalyzeItem>(obj);
            analyzeItem.InitItem(logic);
            if (analyzeItem.AnalyzeLogic.IsFull)
            {
                vDoneList.Add(obj);
            }
            else
            {
                vNotDoneList.Add(obj);
            }
        }
    }

    /// <summary>
    /// 在CombatUpType.CombatUp界面中进行初始化神纹数据
    /// </summary>
    private void InitShenWen()
    {
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, 136))
        {
            return;
        }
        GameObject obj = Object.Instantiate(m_AnalyzeItemObj) as GameObject;
        AnalyzeLogic logic = GameManager.gameManager.AnalyzeManager.TryGetLogic((EAnalyzeLogiceId)EAnalyzeLogiceId.CombatUpTypePatterns);
        if (logic != null)
        {
            AnalyzeItem analyzeItem = CheckAndAddComp<AnalyzeItem>(obj);
            analyzeItem.InitItem(logic);
            if (analyzeItem.AnalyzeLogic.IsFull)
            {
                vDoneList.Add(obj);
            }
            else
            {
                vNotDoneList.Add(obj);
            }
        }
    }

    /// <summary>
    /// 在CombatUpType.CombatUp界面中进行初始化技能数据
    /// </summary>
    private void InitSkill()
    {
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, 0))
        {
            return;
        }
        GameObject obj = Object.Instantiate(m_AnalyzeItemObj) as GameObject;

        AnalyzeLogic logic = GameManager.gameManager.AnalyzeManager.TryGetLogic((EAnalyzeLogiceId)EAnalyzeLogiceId.CombatUpTypeSkill);
        if (logic != null)
        {
            AnalyzeItem analyzeItem = CheckAndAddComp<AnalyzeItem>(obj);
            analyzeItem.InitItem(logic);
            if (analyzeItem.AnalyzeLogic.IsFull)
            {
                vDoneList.Add(obj);
            }
            else
            {
                vNotDoneList.Add(obj);
            }
        }
    }

    /// <summary>
    /// 在CombatUpType.CombatUp界面中进行初始化神器数据
    /// </summary>
    private void InitShenQi()
    {
        // No function-open bit is checked here, so this row is attempted on every CombatUp rebuild
        // and appears whenever the lookup returns a logic.
        GameObject obj = Object.Instantiate(m_AnalyzeItemObj) as GameObject;
        AnalyzeLogic logic = GameManager.gameManager.AnalyzeManager.TryGetLogic((EAnalyzeLogiceId)EAnalyzeLogiceId.CombatUpTypeWeapon);
        if (logic != null)
        {
            AnalyzeItem analyzeItem = CheckAndAddComp<AnalyzeItem>(obj);
            analyzeItem.InitItem(logic);
            if (analyzeItem.AnalyzeLogic.IsFull)
            {
                vDoneList.Add(obj);
            }
            else
            {
                vNotDoneList.Add(obj);
            }
        }
    }

    /// <summary>
    /// 在CombatUpType.UpLevelExp界面中初始化经验数据
    /// </summary>
    private void InitNeedExp()
    {
        // Keeps Tab_StrengthenNeedEquipOrExp rows with ID 101 through 104 in enumeration order.
        // Each is shown with the m_NeedEquipItem prefab and a NeedEquipItem component.
        NGUITools.DestroyChildren(m_ItemGrid.transform);
        List<Tab_StrengthenNeedEquipOrExp> expList = new List<Tab_StrengthenNeedEquipOrExp>();
        var iter = DataInstance<Tab_StrengthenNeedEquipOrExp>.Instance.GetData().GetEnumerator();

        while (iter.MoveNext())
        {
            Tab_StrengthenNeedEquipOrExp exp = iter.Current.Value;
            if (exp.ID > 100 && exp.ID < 105)
            {
                expList.Add(exp);
            }
        }
        iter.Dispose();

        // When no row matches, the grid is left empty and is neither repositioned nor scrolled.
        if (expList.Count > 0)
        {
            for (int i = 0; i < expList.Count; i++)
            {
                GameObject injectExpItem = NGUITools.AddChild(m_ItemGrid.gameObject, m_NeedEquipItem);
                NeedEquipItem expItem = CheckAndAddComp<NeedEquipItem>(injectExpItem);
                expItem.InitItem(expList[i]);
            }
            m_ItemGrid.Reposition();
            m_ItemSrcollView.ResetPosition();
        }
    }

    /// <summary>
    /// 在CombatUpType.UplevelEquip界面中初始化强化装备数据
    /// </summary>
    private void InitNeedEquip()
    {
        // Takes IDs 1 through 6 from the same table as InitNeedExp, but sorts them by SortId
        // before display.
        NGUITools.DestroyChildren(m_ItemGrid.transform);
        List<Tab_StrengthenNeedEquipOrExp> needEquipList = new List<Tab_StrengthenNeedEquipOrExp>();
        var iter = DataInstance<Tab_StrengthenNeedEquipOrExp>.Instance.GetData().GetEnumerator();

        while (iter.MoveNext())
        {
            Tab_StrengthenNeedEquipOrExp data = iter.Current.Value;
            if (data.ID > 0 && data.ID < 7)
            {
                needEquipList.Add(data);
            }
        }
        iter.Dispose();
        EquipSortCompare equipSort = new EquipSortCompare();
        needEquipList.Sort(equipSort);
        if (needEquipList.Count > 0)
        {
            for (int i = 0; i < needEquipList.Count; i++)
            {
                GameObject needEquipItem = NGUITools.AddChild(m_ItemGrid.gameObject, m_NeedEquipItem);
                NeedEquipItem equip = CheckAndAddComp<NeedEquipItem>(needEquipItem);
                equip.InitItem(needEquipList[i]);
            }
            m_ItemGrid.Reposition();
            m_ItemSrcollView.ResetPosition();
        }
    }

    /// <summary>
    /// Ascending order by SortId through subtraction. SortId 2 against 5 gives -3, placing the
    /// first row earlier.
    /// </summary>
    private class EquipSortCompare : IComparer<Tab_StrengthenNeedEquipOrExp>
    {
        #region IComparer<TData> Members

        public int Compare(Tab_StrengthenNeedEquipOrExp x, Tab_StrengthenNeedEquipOrExp y)
        {
            return x.SortId - y.SortId;
        }

        #endregion
    }


    /// <summary>
    /// 在CombatUpType.UpGoldSilve界面中初始化钱币数据
    /// </summary>
    public void InitNeedMoney()
    {
        // Keeps Tab_StrengthenNeedResource rows with ID 101 through 109 whose FuncBaseID bit is
        // set in FunctionOpen, or whose FuncBaseID is -1.
        NGUITools.DestroyChildren(m_ItemGrid.transform);
        var iter = DataInstance<Tab_StrengthenNeedResource>.Instance.GetData().GetEnumerator();
        List<Tab_StrengthenNeedResource> resourceList = new List<Tab_StrengthenNeedResource>();
        while (iter.MoveNext())
        {
            Tab_StrengthenNeedResource sri = iter.Current.Value;
            if (sri.ID > 100 && sri.ID < 110 )
            {
                if (BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, sri.FuncBaseID) || sri.FuncBaseID == -1)
                {
                    resourceList.Add(sri);
                }
            }
        }
        iter.Dispose();
        if (resourceList.Count > 0)
        {
            NGUITools.DestroyChildren(m_ItemGrid.transform);
            for (int i = 0; i < resourceList.Count; i++)
            {
                // Money rows pair the m_NeedMoneyItem prefab with a NeedResourceItem component.
                GameObject resourceItem = NGUITools.AddChild(m_ItemGrid.gameObject, m_NeedMoneyItem);
                NeedResourceItem item = CheckAndAddComp<NeedResourceItem>(resourceItem);
                item.InitItem(resourceList[i]);
            }
            m_ItemGrid.Reposition();
            m_ItemSrcollView.ResetPosition();
        }
    }

    /// <summary>
    /// 在CombatUpType.LessResource界面中初始化材料数据
    /// </summary>
    private void InitResource()
    {
        // Uses IDs 1 through 26 of the same resource table with the same open-function filter.
        // Rows pair the m_NeedResourceItemObj prefab with a NeedExpItem component.
        NGUITools.DestroyChildren(m_ItemGrid.transform);
        var iter = DataInstance<Tab_StrengthenNeedResource>.Instance.GetData().GetEnumerator();
        List<Tab_StrengthenNeedResource> resourceList = new List<Tab_StrengthenNeedResource>();
        while (iter.MoveNext())
        {
            Tab_StrengthenNeedResource sri = iter.Current.Value;
            if (sri.ID > 0 && sri.ID < 27)
            {                
                // Checking -1 first means the || short-circuits, so GetBitFlag is not called for
                // ungated rows.
                if (sri.FuncBaseID == -1 || BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, sri.FuncBaseID))
                {
                    resourceList.Add(sri);
                }
            }
        }
        iter.Dispose();
        if (resourceList.Count > 0)
        {
            NGUITools.DestroyChildren(m_ItemGrid.transform);
            for (int i = 0; i < resourceList.Count; i++)
            {
                GameObject resourceItem = NGUITools.AddChild(m_ItemGrid.gameObject, m_NeedResourceItemObj);
                NeedExpItem item = CheckAndAddComp<NeedExpItem>(resourceItem);
                item.InitItem(resourceList[i]);
            }
            m_ItemGrid.Reposition();
            m_ItemSrcollView.ResetPosition();
        }
    }

    /// <summary>
    /// Returns without opening anything when Utils.IsInOtherWorld(true) is true. Otherwise it asks
    /// UIManager to show UI 134.
    /// </summary>
    public void OpenRankUI()
    {
        if (ixlavo.hotfix.Utils.IsInOtherWorld(true))
        {
            return;
        }
        UIManager.ShowUI(134);
    }

    /// <summary>
    /// Plays the click sound and closes UI 264. When the main player is dead, it then shows UI 75,
    /// whose callback closes the main UI and every tip UI.
    /// </summary>
    public void CloseUIBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22002);
        UIManager.CloseUI(264);
        if (Singleton<ObjManager>.Instance.MainPlayer.IsDie())
        {
            UIManager.ShowUI(75, delegate
            {
                UIManager.CloseMainUI();
                UIManager.CloseAllTipUI();
            });
        }
    }

    /// <summary>
    /// HandleOnDisable runs first with the root's own name, so the per-open handlers are removed
    /// even when no close event arrived. Then the two window events and every button's click
    /// handlers are removed before the references are cleared.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.EET_C_Win_OpenUI, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.EET_C_Win_CloseUI, HandleOnDisable);
        List<UIButton> lstButton = rootObj.GetComponent<AttributeList>().m_lstUIButton;
        for (int i = 0; i < lstButton.Count; i++)
        {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(lstButton[i]);
        }
        m_LeftScrollView = null;
        m_LeftGrid = null;
        m_CombatUpItemObj = null;


        m_TitleIcon = null;
        m_ParentRate = null;
        m_MyCombat = null;
        m_TargetCombat = null;
        m_ItemSrcollView = null;
        m_ItemGrid = null;
        m_AnalyzeItemObj = null;
        m_NeedResourceItemObj = null;
        m_NeedEquipItem  = null;
        m_NeedMoneyItem =  null;
    }
}

/*
 * Drives the talent window, which has three category tabs on the left, a grid of talent slots per
 * category in the center and a detail pane on the right. Awake binds widgets from the
 * AttributeList by fixed index and wires the click handlers. It then calls OnEnable and Start, and
 * Start selects the first tab, fills its grid and selects its first slot. CurType (category) and
 * CurId (talent id) are the shared selection state. Each slot object is renamed to its talent's
 * id, so a click reads CurId from the object's name. Level-up and reset requests go out as network
 * messages, and the panels are redrawn when the TianFuLevelUp or TianFuReset event arrives.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Shark;
using Games.GlobeDefine;
using Games.LogicObj;

public class TianFuUILogic : ComponentBase
{
#region 变量

    /// <summary>
    /// Entry i shows the points of category i+1.
    /// </summary>
    UILabel[] TypePointLabel = new UILabel[3];
    Transform LeftList;
    UIScrollView ScrollView;
    GameObject[] SkillPanel;
    GameObject[] TianFuTitle;
    /// <summary>
    /// Slot transforms ordered by table Position, so index k holds the slot for Position k+1.
    /// </summary>
    Transform[] AttackSkillList;
    Transform[] DefenceSkillList;
    Transform[] NormalSkillList;
    
    UILabel Desc;
    GrayUISprite Icon;
    UILabel ShowName;
    UILabel Level;
    UILabel[] UnLockLabel;
    UILabel UnLockDesc;
    GameObject MaxLevelPanel;
    UILabel MaxDesc;
    GameObject CurLevelPanel;
    UILabel CurDesc;
    UILabel NextDesc;
    GameObject MaxLevel;
    UILabel Point;
    UIButton LevelUpBtn;
    UILabel LevelUpLabel;
    GameObject RedPoint;
    
    GameObject ResetPanel;
    UIItemCtrl ResetItem;
    UILabel ResetDesc;

    GameObject LevelUpEffectPrefab;
    Transform LevelUpEffectRoot;
    GameObject LevelUpEffect;
    /// <summary>
    /// 1 picks the attack list, 2 the defence list, and any other value the normal list. SkillPanel
    /// and TianFuTitle are indexed with CurType-1, so drawing the center needs a value from 1 to 3.
    /// </summary>
    int CurType = -1;
    /// <summary>
    /// Tab_TianFuBase id of the selected slot, parsed from the slot's name.
    /// </summary>
    int CurId = -1;

    AttributeList m_attrlist;

    /// <summary>
    /// Read again on every access, so it always reflects the current player data pool.
    /// </summary>
    TianFuData TianFuData { get { return GameManager.gameManager.PlayerDataPool.TianFuData; } }
    Obj_MainPlayer vMainPlayer { get { return Singleton<ObjManager>.Instance.MainPlayer; } }
#endregion

#region Mono

    /// <summary>
    /// InitBind must run first, because the click wiring needs the bound lists and the
    /// instantiation needs the prefab and root. OnEnable and Start are called directly so the
    /// events are registered and the first tab is drawn as soon as Awake returns.
    /// </summary>
    public override void Awake()
    {
        InitBind();

        InitClickInfo();

        LevelUpEffect = GameObject.Instantiate(LevelUpEffectPrefab, LevelUpEffectRoot) as GameObject;

        OnEnable();
        Start();
    }

    public override void Dispose()
    {
        // Runs before the references are dropped, so the events are unregistered and LevelUpEffect
        // is hidden while it is still set.
        OnDisable();

        TypePointLabel = null;
        LeftList = null;
        ScrollView = null;
        SkillPanel = null;
        TianFuTitle = null;
        Desc = null;
        Icon = null;
        ShowName = null;
        Level = null;
        UnLockLabel = null;
        UnLockDesc = null;
        MaxLevelPanel = null;
        MaxDesc = null;
        CurLevelPanel = null;
        CurDesc = null;
        NextDesc = null;
        MaxLevel = null;
        Point = null;
        LevelUpBtn = null;
        LevelUpLabel = null;
        RedPoint = null;
        ResetPanel = null;
        ResetItem = null;
        ResetDesc = null;
        LevelUpEffectPrefab = null;
        LevelUpEffectRoot = null;
        AttackSkillList = null;
        DefenceSkillList = null;
        NormalSkillList = null;
    }

    void Start()
    {
        UIManager.SetLabel(Desc, StrDictionary.GetClientDictionaryString("#{4100}"));
        InitLeftPanel();
        // The first LeftList child is the default tab, and its name must parse as a category
        // number.
        OnTypeBtnClick(LeftList.GetChild(0).gameObject);
    }

    public void OnEnable()
    {
        // Both handlers redraw the panels. The level-up handler receives the id of the talent that
        // rose.
        CEventManager.Instance.RegisterEvent<int>(EEventType.TianFuLevelUp, OnTianFuLevelUp);
        CEventManager.Instance.RegisterEvent(EEventType.TianFuReset, OnResetTianFu);
    }

    public void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.TianFuLevelUp, OnTianFuLevelUp);
        CEventManager.Instance.UnRegisterEvent(EEventType.TianFuReset, OnResetTianFu);
        LevelUpEffect.SetActive(false);
    }


    /// <summary>
    /// The m_lstGameObj indices 0–32 form a fixed layout, so reordering that list breaks every
    /// binding after the moved entry. The skill lists are built last because they read SkillPanel.
    /// </summary>
    void InitBind()
    {
        m_attrlist = rootObj.GetComponent<AttributeList>();
        TypePointLabel = new UILabel[3];
        TypePointLabel[0] = m_attrlist.m_lstGameObj[0].GetComponent<UILabel>();
        TypePointLabel[1] = m_attrlist.m_lstGameObj[1].GetComponent<UILabel>();
        TypePointLabel[2] = m_attrlist.m_lstGameObj[2].GetComponent<UILabel>();
        LeftList = m_attrlist.m_lstGameObj[3].transform;
        ScrollView = m_attrlist.m_lstGameObj[4].GetComponent<UIScrollView>();
        SkillPanel = new GameObject[3];
        SkillPanel[0] = m_attrlist.m_lstGameObj[5];
        SkillPanel[1] = m_attrlist.m_lstGameObj[6];
        SkillPanel[2] = m_attrlist.m_lstGameObj[7];
        TianFuTitle = new GameObject[3];
        TianFuTitle[0] = m_attrlist.m_lstGameObj[8];
        TianFuTitle[1] = m_attrlist.m_lstGameObj[9];
        TianFuTitle[2] = m_attrlist.m_lstGameObj[10];
        Desc = m_attrlist.m_lstGameObj[11].GetComponent<UILabel>();
        Icon = m_attrlist.m_lstGameObj[12].GetComponent<GrayUISprite>();
        ShowName = m_attrlist.m_lstGameObj[13].GetComponent<UILabel>();
        Level = m_attrlist.m_lstGameObj[14].GetComponent<UILabel>();
        UnLockLabel = new UILabel[2];
        UnLockLabel[0] = m_attrlist.m_lstGameObj[15].GetComponent<UILabel>();
        UnLockLabel[1] = m_attrlist.m_lstGameObj[16].GetComponent<UILabel>();
        UnLockDesc = m_attrlist.m_lstGameObj[17].GetComponent<UILabel>();
        MaxLevelPanel = m_attrlist.m_lstGameObj[18];
        MaxDesc = m_attrlist.m_lstGameObj[19].GetComponent<UILabel>();
        CurLevelPanel = m_attrlist.m_lstGameObj[20];
        CurDesc = m_attrlist.m_lstGameObj[21].GetComponent<UILabel>();
        NextDesc = m_attrlist.m_lstGameObj[22].GetComponent<UILabel>();
        MaxLevel = m_attrlist.m_lstGameObj[23];
        Point = m_attrlist.m_lstGameObj[24].GetComponent<UILabel>();
        LevelUpBtn = m_attrlist.m_lstGameObj[25].GetComponent<UIButton>();
        LevelUpLabel = m_attrlist.m_lstGameObj[26].GetComponent<UILabel>();
        RedPoint = m_attrlist.m_lstGameObj[27];
        ResetPanel = m_attrlist.m_lstGameObj[28];
        ResetItem = CheckAndAddComp<UIItemCtrl>(m_attrlist.m_lstGameObj[29]);
        ResetDesc = m_attrlist.m_lstGameObj[30].GetComponent<UILabel>();
        LevelUpEffectPrefab = m_attrlist.m_lstGameObj[31];
        LevelUpEffectRoot = m_attrlist.m_lstGameObj[32].transform;
        AttackSkillList = SetSkillList(SkillPanel[0].transform);
        DefenceSkillList = SetSkillList(SkillPanel[1].transform);
        NormalSkillList = SetSkillList(SkillPanel[2].transform);
    }

    /// <summary>
    /// First pass sizes the array by counting every grandchild (rows times slots). The second pass
    /// stores each slot at its name read as a 1-based position, so array order follows the names
    /// rather than the hierarchy. For example, rows holding "1","2" and "3" give a 3-slot array
    /// with "3" at index 2. Names that don't parse are skipped, and their index stays null.
    /// </summary>
    Transform[] SetSkillList(Transform panel)
    {
        int nCount = 0;
        for (int i = 0; i < panel.childCount; i++)
        {
            nCount += panel.GetChild(i).childCount;
        }

        Transform[] list = new Transform[nCount];
        for (int i = 0; i < panel.childCount; i++)
        {
            Transform objLine = panel.GetChild(i);
            for (int j = 0; j < objLine.childCount; j++)
            {
                int idx = -1;
                Transform t = objLine.GetChild(j);
                if (int.TryParse(t.name, out idx))
                {
                    list[idx - 1] = t;
                }
            }
        }
        return list;
    }

    void OnTianFuLevelUp(int nId)
    {
        InitLeftPanel();
        // Passing false keeps the scroll position while the grid is redrawn.
        InitCenterPanel(false);
        InitRightPanel();

        Transform[] t = GetTransformArray();
        Shark.Tab_TianFuBase vTianFuBase = DataInstance<Tab_TianFuBase>.Instance.GetDataById(nId);
        if (vTianFuBase != null)
        {
            // Places the effect on the slot matching the talent's Position. Turning it off and
            // then on re-enables it, so it replays even while already visible.
            int nPos = vTianFuBase.Position - 1;
            if (nPos >= 0 && nPos < t.Length)
            {
                LevelUpEffect.transform.position = t[nPos].position;
                LevelUpEffect.SetActive(false);
                LevelUpEffect.SetActive(true);
            }
        }
    }

    void OnResetTianFu()
    {
        // Redraws all panels with the server's post-reset data, after a message tip.
        MessageTipManager.ShowTips(4110);
        InitLeftPanel();
        InitCenterPanel(false);
        InitRightPanel();
    }

    /// <summary>
    /// The tab's name is its category number. All tab buttons are re-enabled and unhighlighted
    /// first, then the chosen tab is disabled so it can't be clicked again, and its highlight is
    /// shown.
    /// </summary>
    public void OnTypeBtnClick(GameObject go)
    {
        int nIndex = -1;
        if (int.TryParse(go.name, out nIndex) == false)
        {
            return;
        }

        if (nIndex < 0)
        {
            return;
        }

        LevelUpEffect.SetActive(false);
        CurType = nIndex;
        ClearAllButton();

        UIButton btn = go.GetComponent<UIButton>();
        if (btn != null)
        {
            btn.isEnabled = false;
        }

        Transform root = go.transform.Find("HeightLight");
        if (root != null)
        {
            root.gameObject.SetActive(true);
        }

        // Resets the scroll and redraws the grid, which renames the slots to talent ids. The first
        // slot is then selected through the same path as a user click.
        InitCenterPanel(true);
        Transform[] t = GetTransformArray();
        if (t != null)
        {
            OnSkillBtnClick(t[0].gameObject);
        }
    }

    public void InitClickInfo()
    {
        // The first three LeftList children are taken as the tabs.
        for (int i = 0; i < 3; i++)
        {
            UIEventListener.Get(LeftList.GetChild(i).gameObject).onClick = OnTypeBtnClick;
        }

        for (int i = 0; i < AttackSkillList.Length; i++)
        {
            UIEventListener.Get(AttackSkillList[i].gameObject).onClick = OnSkillBtnClick;
            UIEventListener.Get(DefenceSkillList[i].gameObject).onClick = OnSkillBtnClick;
        }

        for (int i = 0; i < NormalSkillList.Length; i++)
        {
            UIEventListener.Get(NormalSkillList[i].gameObject).onClick = OnSkillBtnClick;
        }

        UIEventListener.Get(LevelUpBtn.gameObject).onClick = OnLevelUpBtnClick;

        // Close and Cancel share one handler that only hides the reset dialog. Only OK sends the
        // request.
        UIEventListener.Get(ResetPanel.transform.Find("Bg/CloseBtn").gameObject).onClick = OnCloseResetPanelBtnClick;
        UIEventListener.Get(ResetPanel.transform.Find("Bg/OKBtn").gameObject).onClick = OnResetBtnClick;
        UIEventListener.Get(ResetPanel.transform.Find("Bg/CancleBtn").gameObject).onClick = OnCloseResetPanelBtnClick;
        UIEventListener.Get(rootTransform.Find("CenterPanel/ResetBtn").gameObject).onClick = OnOpenResetPanelBtnClick;

    }

    /// <summary>
    /// The slot's name was set to its talent id by InitCenterPanel. Selection markers are cleared
    /// across the current category before this slot's marker is shown.
    /// </summary>
    public void OnSkillBtnClick(GameObject go)
    {
        int nIndex = -1;
        if (int.TryParse(go.name, out nIndex) == false)
        {
            return;
        }

        if (nIndex < 0)
        {
            return;
        }

        CurId = nIndex;
        ClearAllSelectPanel();

        Transform root = go.transform.Find("Select");
        if (root != null)
        {
            root.gameObject.SetActive(true);
        }
        InitRightPanel();
    }

    public void OnLevelUpBtnClick(GameObject go)
    {
        // No request is sent unless CanLevelUp passes. The window updates only when the
        // TianFuLevelUp event returns.
        if (TianFuData.CanLevelUp(CurId, true) == false)
        {
            return;
        }
        
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_LevelUpTianFu_Ask vSend = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_LevelUpTianFu_Ask();
        vSend.Id = CurId;
        Shark.NetworkSystem.Instance.SendMessage(vSend);
    }

    public void OnOpenResetPanelBtnClick(GameObject go)
    {
        ShowResetPanel();
    }

    /// <summary>
    /// Sends the reset and closes the dialog. The redraw waits for the TianFuReset event.
    /// </summary>
    public void OnResetBtnClick(GameObject go)
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_ResetTianFu_Ask vSend = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ResetTianFu_Ask();
        Shark.NetworkSystem.Instance.SendMessage(vSend);
        ResetPanel.SetActive(false);
    }

    public void OnCloseResetPanelBtnClick(GameObject go)
    {
        ResetPanel.SetActive(false);
    }


    void InitLeftPanel()
    {
        for (int i = 0; i < TypePointLabel.Length; i++)
        {
            // Categories are numbered 1 to 3 in TianFuData, so i+1 is used.
            UIManager.SetLabel(TypePointLabel[i], string.Format("({0})", TianFuData.GetTypePoint(i+1)));
        }
    }

    /// <summary>
    /// Returns without drawing while no main player exists. Shows only the current category's panel
    /// and title, then fills slots from every talent row that matches CurType and is either
    /// sect-neutral (MenPai 0 or less) or the player's MenPai. Rows whose Position falls outside
    /// the slot array are skipped.
    /// </summary>
    void InitCenterPanel(bool NeedResetPosition = false)
    {
        if (vMainPlayer == null)
        {
            return ;
        }

        ClearAllCenterPanel();
        SkillPanel[CurType - 1].SetActive(true);
        TianFuTitle[CurType - 1].SetActive(true);
        if (NeedResetPosition)
        {
            ScrollView.ResetPosition();
        }
        
        Transform[] t = GetTransformArray();

        if (t == null)
        {
            return;
        }
        Transform childT = null;
        
        int nMenpai = vMainPlayer.MenPai;
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDTianFuUnit vUnit = null;
        int nCount = 0;
        foreach (var pair in DataInstance<Shark.Tab_TianFuBase>.Instance.GetData())
        {
            if (pair.Value.MenPai > 0 && pair.Value.MenPai != nMenpai)
            {
                continue;
            }

            if (pair.Value.Type != CurType)
            {
                continue;
            }

            int nIdx = pair.Value.Position - 1;
            if (nIdx < 0 || nIdx >= t.Length)
            {
                continue;
            }

            Transform tTarget = t[nIdx];
            // Renaming the slot to the talent id is how OnSkillBtnClick and OnTianFuLevelUp map a
            // slot back to its talent.
            tTarget.name = pair.Key.ToString();
            tTarget.gameObject.SetActive(true);
            vUnit = TianFuData.GetTianFuUnit(pair.Key);
            // A talent with no unit in TianFuData is unlearned. Its icon is grayed and its level
            // reads 0/Max.
            bool isNotStudy = vUnit == null;

            childT = tTarget.Find("Icon");
            if (childT != null)
            {
                GrayUISprite childSprite = childT.GetComponent<GrayUISprite>();
                if (childSprite != null)
                {
                    UIManager.SetSprite(childSprite, pair.Value.Icon);
                    if (isNotStudy)
                    {
                        childSprite.SetGray();
                    }
                    else
                    {
                        childSprite.ClearGray();
                    }
                }
            }

            childT = tTarget.Find("Level");
            if (childT != null)
            {
                int nLevel = isNotStudy == true ? 0 : vUnit.Level;
                UIManager.SetLabel(childT.GetComponent<UILabel>(), nLevel + "/" + pair.Value.MaxLevel);
            }

            childT = tTarget.Find("Add");
            if (childT != null)
            {
                // The Add marker appears only where CanLevelUp passes without prompting.
                childT.gameObject.SetActive(TianFuData.CanLevelUp(pair.Key, false));
            }
            
            nCount++;
        }        
        // Slots from index nCount onward are hidden. With 5 talents placed in an 8-slot category,
        // indices 5–7 hide.
        for (int i = nCount; i < t.Length; i++)
        {
            t[i].gameObject.SetActive(false);
        }        

        ResetCenterList();
    }

    void ResetCenterList()
    {
        GameObject go = GetCurPanel();
        if (go == null)
        {
            return;
        }
        Transform t = go.transform.Find("Left");
        if (t != null)
        {
            ResetList(t);
        }
        t = go.transform.Find("Right");
        if (t != null)
        {
            ResetList(t);
        }
    }

    /// <summary>
    /// Every active child gets its Arrow shown, and then the last active child's Arrow is hidden.
    /// With active children A, B and C, arrows show on A and B only, which links consecutive slots
    /// without a trailing arrow.
    /// </summary>
    void ResetList(Transform t)
    {
        Transform arrow = null;
        for (int i = 0; i < t.childCount; i++)
        {
            Transform temp = t.GetChild(i);
            if (temp.gameObject.activeSelf)
            {
                Transform ArrowT = temp.Find("Arrow");
                if (ArrowT != null)
                {
                    ArrowT.gameObject.SetActive(true);
                }
                arrow = temp;
            }
        }
        if (arrow != null)
        {
            Transform ArrowT = arrow.Find("Arrow");
            if (ArrowT != null)
            {
                ArrowT.gameObject.SetActive(false);
            }
        }
    }

    void InitRightPanel()
    {
        Shark.Tab_TianFuBase vData = DataInstance<Tab_TianFuBase>.Instance.GetDataById(CurId);
        if (vData == null)
        {
            return;
        }

        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDTianFuUnit vUnit = TianFuData.GetTianFuUnit(CurId);
        // True means the talent is unlearned. This flag chooses the gray icon, the color tag on
        // the level text and which description panel shows.
        bool IsShow = vUnit == null;
        UIManager.SetSprite(Icon, vData.Icon);
        if (IsShow)
        {
            Icon.SetGray();
        }
        else
        {
            Icon.ClearGray();
        }
        UIManager.SetLabel(ShowName, vData.Name);
        UIManager.SetLabel(Level, ChatTool.SetTextColor(IsShow ? "[c51c3cff]" : "[007c14ff]", (IsShow ? 0 : vUnit.Level) + "/" + vData.MaxLevel));
        // Unlock rule type 1 compares the points of the category given in UnLockIdList with
        // UnLockValueList. Any other positive type names a prerequisite talent id and its required
        // level. Types of 0 or less hide the label. Each color tag depends on whether that
        // requirement is met.
        for (int i = 0; i < vData.UnLockTypeList.Count; i++)
        {
            int vType = vData.UnLockTypeList[i];
            UnLockLabel[i].gameObject.SetActive(vType > 0);
            if (vType > 0)
            {
                if (vType == 1)
                {
                    int nStrId = vData.UnLockIdList[i] == 1 ? 4101 : 4102;
                    UIManager.SetLabel(UnLockDesc, StrDictionary.GetClientDictionaryString("#{"+nStrId+"}"));
                    int nTypePoint = TianFuData.GetTypePoint(vData.UnLockIdList[i]);
                    string str = ChatTool.SetTextColor(nTypePoint >= vData.UnLockValueList[i] ? "[007c14ff]" : "[c51c3cff]",nTypePoint+"/"+vData.UnLockValueList[i]);
                    UIManager.SetLabel(UnLockLabel[i], str);
                }
                else
                { 
                    Shark.Tab_TianFuBase tt = DataInstance<Shark.Tab_TianFuBase>.Instance.GetDataById(vData.UnLockIdList[i]);
                    if (tt != null)
                    {
                        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDTianFuUnit tUnit = TianFuData.GetTianFuUnit(tt.ID);
                        int nLevel = tUnit == null ? 0 : tUnit.Level;
                        string str = ChatTool.SetTextColor(nLevel >= vData.UnLockValueList[i] ? "[007c14ff]" : "[c51c3cff]", tt.Name + " " + nLevel + "/" + vData.UnLockValueList[i]);
                        UIManager.SetLabel(UnLockLabel[i], str);
                    }
                }
            }
        }

        // Never true for an unlearned talent. An unlearned talent shows its max-level description,
        // and a learned one shows its current level.
        bool isMaxLevel = !IsShow && vUnit.Level >= vData.MaxLevel;
        MaxLevelPanel.SetActive(IsShow);
        CurLevelPanel.SetActive(!IsShow);
        List<float> list = new List<float>();
        // Only positive DescParamList entries are kept as format arguments.
        for (int i = 0; i < vData.DescParamList.Count; i++)
        {
            if (vData.DescParamList[i] > 0)
            {
                list.Add(vData.DescParamList[i]);
            }
        }

        if (IsShow)
        {
            string str = GetDescString(vData.MaxLevel, vData.StrDescId, list);
            UIManager.SetLabel(MaxDesc, ChatTool.SetTextColor(ColorManager.UITextColor[0], str));
        }
        else
        {
            string str = GetDescString(vUnit.Level, vData.StrDescId, list);
            UIManager.SetLabel(CurDesc, ChatTool.SetTextColor(ColorManager.UITextColor[0], str));
        }

        NextDesc.gameObject.SetActive(!isMaxLevel);
        MaxLevel.SetActive(isMaxLevel);

        if (!isMaxLevel)
        {
            // Next level is current+1, or 1 when unlearned.
            int nLevel = vUnit != null ? vUnit.Level + 1 : 1;
            string str = GetDescString(nLevel, vData.StrDescId, list);
            UIManager.SetLabel(NextDesc, ChatTool.SetTextColor(ColorManager.UITextColor[0], str));
        }

        RedPoint.SetActive(TianFuData.CanLevelUp(CurId, false));
        UIManager.SetLabel(LevelUpLabel, isMaxLevel ? StrDictionary.GetClientDictionaryString("#{1672058}") : StrDictionary.GetClientDictionaryString("#{1672059}"));
        
        InitPoint();
    }

    /// <summary>
    /// Each parameter is multiplied by the level before formatting. Params [2.5, 10] at level 3
    /// give "7.5" and "30". With no params, the plain string is returned.
    /// </summary>
    string GetDescString(int nLevel , int nStrId , List<float> list)
    {
        string[] value = null;
        if (list != null && list.Count > 0)
        {
            value = new string[list.Count];
            for (int i = 0; i < list.Count; i++)
            {
                value[i] = (list[i] * nLevel).ToString();
            }
        }

        if (value == null)
        {
            return StrDictionary.GetClientDictionaryString("#{" + nStrId + "}");
        }
        else
        {
            return StrDictionary.GetClientDictionaryString("#{" + nStrId + "}", value);
        }
    }

    
    void InitPoint()
    {
        // The color tag depends on whether unused points remain.
        string str = ChatTool.SetTextColor(TianFuData.UnusePoint > 0 ? ColorManager.UITextColor[1] : "[c51c3cff]", TianFuData.UnusePoint.ToString());
        UIManager.SetLabel(Point, str);
    }

    void ClearAllCenterPanel()
    {
        for (int i = 0; i < SkillPanel.Length; i++)
        {
            SkillPanel[i].SetActive(false);
            TianFuTitle[i].SetActive(false);
        }
    }

    /// <summary>
    /// Clears the Select markers only in the current category's slots.
    /// </summary>
    void ClearAllSelectPanel()
    {
        Transform[] t = GetTransformArray();

        if (t == null)
        {
            return;
        }

        Transform root = null;
        for (int i = 0; i < t.Length; i++)
        {
            root = t[i].Find("Select");
            if (root != null)
            {
                root.gameObject.SetActive(false);
            }
        }
    }

    void ClearAllButton()
    {
        for (int i = 0; i < LeftList.childCount; i++)
        {
            Transform t = LeftList.GetChild(i);
            UIButton btn = t.GetComponent<UIButton>();
            if (btn != null)
            {
                btn.isEnabled = true;
            }

            Transform root = t.Find("HeightLight");
            if (root != null)
            {
                root.gameObject.SetActive(false);
            }
        }
    }

    Transform[] GetTransformArray()
    {
        Transform[] t = null;
        if (CurType == 1)
        {
            t = AttackSkillList;
        }
        else if (CurType == 2)
        {
            t = DefenceSkillList;
        }
        else
        {
            t = NormalSkillList;
        }

        return t;
    }

    GameObject GetCurPanel()
    {
        GameObject go = null;
        if (CurType == 1)
        {
            go = SkillPanel[0];
        }
        else if (CurType == 2)
        {
            go = SkillPanel[1];
        }
        else
        {
            go = SkillPanel[2];
        }

        return go;
    }

    /// <summary>
    /// Stops silently if item 103000188 has no table row, and shows tip 4109 if no talent has been
    /// learned. With none of the item in the backpack, it offers a purchase through an OK/Cancel
    /// box whose OK runs ResetBtnClick, and a negative cost aborts. Otherwise it opens the dialog
    /// showing the owned count against 1 needed.
    /// </summary>
    void ShowResetPanel() 
    {
        Shark.Tab_CommonItem vItem = DataInstance<Shark.Tab_CommonItem>.Instance.GetDataById(103000188);
        if (vItem == null)
        {
            return;
        }

        if (TianFuData.TianFuList.Count <= 0)
        {
            MessageTipManager.ShowTips(4109);
            return;
        }

        int nCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(103000188);
        
        if (nCount <= 0)
        {
            int nCost = ShopHelper.GetItemMoneyCost(103000188, 1);
            if (nCost < 0)
            {
                return;
            }
            MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{4104}" , vItem.Name , nCost), null, ResetBtnClick);
            return; 
        }

        // 显示UI
        ResetPanel.SetActive(true);
        // Reuses the item object already held by ResetItem when there is one, clearing it before
        // setting the id.
        Games.Item.CItem vItemData = ResetItem.Item;
        if (vItemData == null)
        {
            vItemData = new Games.Item.CItem();
        }

        vItemData.CleanUp();
        vItemData.ItemId = 103000188;

        ResetItem.ChangeItem(vItemData);
        ResetItem.SetCountLabel(nCount + "/" + 1);
        UIManager.SetLabel(ResetDesc, StrDictionary.GetClientDictionaryString("#{4103}", vItem.Name));
    }

    /// <summary>
    /// Static so it can be passed as the message-box callback. When YuanBao is below the item's
    /// cost, it opens UI 281 instead. Otherwise it sends the reset request directly, without the
    /// dialog.
    /// </summary>
    public static void ResetBtnClick()
    {
        int nCost = ShopHelper.GetItemMoneyCost(103000188, 1);
        if (GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao() < nCost)
        {
            UIManager.ShowUI(281);
            return;
        }
 
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_ResetTianFu_Ask vSend = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ResetTianFu_Ask();
        Shark.NetworkSystem.Instance.SendMessage(vSend);
    }
#endregion
}

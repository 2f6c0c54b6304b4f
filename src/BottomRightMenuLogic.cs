/*
 * Drives the bottom-right slide-out function menu. Awake loads the menu table sorted by SortId,
 * precomputes a 6x6 grid of slot positions and builds one item per table row. The open button
 * flips m_bIsOpen and plays the menu's position and alpha tweens. When the player is not flying,
 * it also moves the skill panel and fires long-press events. CommonUpdateMenuList binds the
 * unlocked rows to the first slots and hides the rest, and it runs again whenever
 * UpdateBottomRightMenu is fired.
 */
using UnityEngine;
using System.Collections.Generic;
using Shark;

public class BottomRightMenuLogic : ComponentBase
{
    private TweenPosition m_SkillTp;
    private TweenAlpha m_SkillTa;
    private TweenPosition m_MenuTp;
    private TweenAlpha m_MenuTa;
    /// <summary>
    /// True while the menu is shown. Each open or close path sets it before playing the tweens, and
    /// IsOpen exposes it read-only.
    /// </summary>
    private bool m_bIsOpen = false;
    private UIGrid m_MenuGrid;
    private GameObject m_MenuItemObj;
    private List<Vector3> m_MenuPosList = new List<Vector3>();
    /// <summary>
    /// Slot position per cell: row i gives y = -63*i and column j gives x = -56*(5-j). Column 5
    /// therefore sits at x 0, and row 0 at y 0.
    /// </summary>
    private Vector3[,] m_MenuPosArr = new Vector3[6, 6];
    /// <summary>
    /// Fill order: item n goes to the cell holding n. Items 0-5 run down column 5, 6-10 run
    /// leftward along row 5, 11-15 run down column 4, and so on, wrapping nested L shapes around
    /// the bottom-right corner until item 35 lands at [0,0].
    /// </summary>
    private int[,] m_PosIndexArr = new int[, ]{
        { 35, 32, 27, 20, 11, 0 },
        { 34, 33, 28, 21, 12, 1 },
        { 31, 30, 29, 22, 13, 2 },
        { 26, 25, 24, 23, 14, 3 },
        { 19, 18, 17, 16, 15, 4 },
        { 10, 9,  8,  7,  6,  5 }
    };
    /// <summary>
    /// Cell [i,j] takes raw list index (5-j)*6 + i. For example, [0,0] holds 30, the raw entry with
    /// i 5 and j 0, giving (-280, 0).
    /// </summary>
    private int[,] m_OriginIndexArr = new int[, ]{
        { 30, 24, 18, 12,  6,  0 },
        { 31, 25, 19, 13,  7,  1 },
        { 32, 26, 20, 14,  8,  2 },
        { 33, 27, 21, 15,  9,  3 },
        { 34, 28, 22, 16, 10,  4 },
        { 35, 29, 23, 17, 11,  5 }
    };
    private List<Tab_BottomRightMenu> m_MenuDataList;
    public bool IsOpen { get { return m_bIsOpen; } }

    private static BottomRightMenuLogic m_Instance;
    public static BottomRightMenuLogic Instance
    {
        get
        {
            if (m_Instance != null) return m_Instance;
            else return null;
        }
        set { m_Instance = value; }
    }
    private void InitInspector()
    {
        var lst = GetAttrList().m_lstGameObj;
        m_SkillTp = lst[0].GetComponent<TweenPosition>();
        m_MenuTp = lst[2].GetComponent<TweenPosition>();
        m_MenuTa = lst[3].GetComponent<TweenAlpha>();
        m_MenuGrid = lst[4].GetComponent<UIGrid>();
        m_MenuItemObj = lst[5];
    }

    /// <summary>
    /// Order matters here. The sorted data and slot positions must exist before Start builds items.
    /// Calling HandleOnEnable with this object's own name registers the menu events at once, rather
    /// than waiting for a matching OnOpenUI.
    /// </summary>
    public override void Awake()
    {
        InitInspector();
        m_Instance = this;
        m_MenuDataList = new List<Tab_BottomRightMenu>();
        foreach (var tab in DataInstance<Tab_BottomRightMenu>.Instance.GetData())
        {
            m_MenuDataList.Add(tab.Value);
        }
        m_MenuDataList.Sort((left, right) => { return left.SortId - right.SortId; });
        InitMenuPosArr();
        HandleOnEnable(this.rootObj.name);
        Start();
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnOpenUI, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnCloseUI, HandleOnDisable);
    }

    void Start()
    {
        CommonUpdateMenuList();
    }

    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str)) return;
        CEventManager.Instance.RegisterEvent(EEventType.WingSkillClick, BottomRightBtnOnClick);
        CEventManager.Instance.RegisterEvent(EEventType.UpdateBottomRightMenu, CommonUpdateMenuList);
        CEventManager.Instance.RegisterEvent(EEventType.CloseBottomRightMenu, CloseBottomRightMenuByFly);
    }

    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str)) return;
        CEventManager.Instance.UnRegisterEvent(EEventType.WingSkillClick, BottomRightBtnOnClick);
        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateBottomRightMenu, CommonUpdateMenuList);
        CEventManager.Instance.UnRegisterEvent(EEventType.CloseBottomRightMenu, CloseBottomRightMenuByFly);
    }

    public override void Dispose()
    {
        HandleOnDisable(this.rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnOpenUI, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnCloseUI, HandleOnDisable);
    }

    /// <summary>
    /// Closes the menu without touching the skill tween and fires OnHandleLongPress with true. When
    /// the menu is already closed it does nothing, so a repeated event fires nothing more.
    /// </summary>
    private void CloseBottomRightMenuByFly()
    {
        if (m_bIsOpen)
        {
            m_bIsOpen = false;
            m_MenuTp.ResetToBeginning();
            m_MenuTp.transform.localPosition = new Vector3(400, 0, 0);
            m_MenuTa.PlayReverse();
            CEventManager.Instance.FireEvent<bool>(EEventType.OnHandleLongPress, true);
        }
    }

    // 打开菜单UI按钮点击事件
    private void BottomRightBtnOnClick()
    {
        // While flying, only the menu tweens run and the name-hide events fire. On foot, the skill
        // tween plays reverse on open and forward on close, and OnHandleLongPress with false
        // follows either toggle.
        if (Singleton<ObjManager>.Instance.MainPlayer.IsFlying)
        {
            if (m_bIsOpen)
            {
                m_bIsOpen = false;
                CEventManager.Instance.FireEvent(EEventType.WingSkillClickClosePVPNameHideRpcPlayerName);
                m_MenuTp.ResetToBeginning();
                // Closing resets the position tween and snaps the menu to x 400 rather than
                // animating back, while the alpha tween fades it out.
                m_MenuTp.transform.localPosition = new Vector3(400, 0, 0);
                m_MenuTa.PlayReverse();
            }
            else
            {
                m_bIsOpen = true;
                CEventManager.Instance.FireEvent(EEventType.WingSkillClickOpenPVPNameHideRpcPlayerName);
                m_MenuTp.PlayForward();
                m_MenuTa.PlayForward();
                // IsFirstTimeRequest is cleared before the achievement request, so only the first
                // open sends it.
                if (GameManager.gameManager.PlayerDataPool.HonorData.IsFirstTimeRequest)
                {
                    GameManager.gameManager.PlayerDataPool.HonorData.IsFirstTimeRequest = false;
                    GameManager.gameManager.PlayerDataPool.HonorData.RequestAchievementList();
                }
            }
        }
        else
        {
            if (m_bIsOpen)
            {
                m_bIsOpen = false;
                m_SkillTp.PlayForward();                
                m_MenuTp.ResetToBeginning();
                m_MenuTp.transform.localPosition = new Vector3(400, 0, 0);
                m_MenuTa.PlayReverse();
            }
            else
            {
                m_bIsOpen = true;
                m_SkillTp.PlayReverse();                
                m_MenuTp.PlayForward();
                m_MenuTa.PlayForward();
                if (GameManager.gameManager.PlayerDataPool.HonorData.IsFirstTimeRequest)
                {
                    GameManager.gameManager.PlayerDataPool.HonorData.IsFirstTimeRequest = false;
                    GameManager.gameManager.PlayerDataPool.HonorData.RequestAchievementList();
                }
            }
            //触发长按技能
            CEventManager.Instance.FireEvent<bool>(EEventType.OnHandleLongPress, false );
        }
    }

    public void OnTweenEnd_Skill()
    {
        if (!m_bIsOpen)
        {
            CEventManager.Instance.FireEvent<bool>(EEventType.OnHandleLongPress, true);
        }
    }

    /// <summary>
    /// Builds the 36 raw positions, each step left being 56 units and each step down 63, then
    /// reorders them into m_MenuPosArr. Positions are appended, so a second call grows
    /// m_MenuPosList while leaving its first 36 entries, the only ones read, unchanged.
    /// </summary>
    public void InitMenuPosArr()
    {
        for (int i = 0; i < 6; i++)
        {
            for (int j = 0; j < 6; j++)
            {
                Vector3 pos = new Vector3(-56 * i, -63 * j, 0);
                m_MenuPosList.Add(pos);
            }
        }

        for (int i = 0; i < 6; i++)
        {
            for (int j = 0; j < 6; j++)
            {
                int index = m_OriginIndexArr[i, j];
                Vector3 pos = m_MenuPosList[index];
                m_MenuPosArr[i, j] = pos;
            }
        }
    }

    /// <summary>
    /// Finds the cell holding nIndex and returns its position. For example, 7 sits at [5,3], giving
    /// (-112, -315). Any index outside 0-35 matches no cell and returns Vector3.zero, the same spot
    /// as item 0.
    /// </summary>
    private Vector3 GetMenuPos(int nIndex)
    {
        for (int i = 0; i < 6; i++)
        {
            for (int j = 0; j < 6; j++)
            {
                if (m_PosIndexArr[i, j] == nIndex)
                {
                    return m_MenuPosArr[i, j];
                }
            }
        }
        return Vector3.zero;
    }

    private void CommonUpdateMenuList()
    {
        // Items are created only while the grid is empty, one per table row whether unlocked or
        // not, and they keep their slot positions on later refreshes.
        if (m_MenuGrid.transform.childCount == 0)
        {
            for (int i = 0; i < m_MenuDataList.Count; i++)
            {
                GameObject obj = NGUITools.AddChild(m_MenuGrid.gameObject, m_MenuItemObj);
                obj.transform.localPosition = GetMenuPos(i);
            }
        }

        List<Tab_BottomRightMenu> lst = new List<Tab_BottomRightMenu>();
        byte[] byData = GameManager.gameManager.PlayerDataPool.FunctionOpen;
        for (int i = 0; i < m_MenuDataList.Count; ++i)
        {
            var menuData = m_MenuDataList[i];
            // A row is shown if its FunctionBaseID bit is set in the player's FunctionOpen bytes,
            // or if its FunctionBaseID is -1.
            if (BitOperator.GetBitFlag(byData, menuData.FunctionBaseID) || menuData.FunctionBaseID == -1)
            {
                lst.Add(m_MenuDataList[i]);
            }
        }

        int nND = lst.Count;
        // Unlocked rows pack into the first children in SortId order, so locked rows leave no gap.
        // With 10 children and 7 unlocked rows, children 0-6 are rebound and children 7-9 are
        // hidden.
        for (int i = 0; i < m_MenuGrid.transform.childCount;i++ )
        {
            GameObject obj = m_MenuGrid.transform.GetChild(i).gameObject;
            if (i < nND)
            {
                obj.SetActive(true);
                var skillLogic = CheckAndAddComp<FunctionMenuItem>(obj);
                skillLogic.InitItem(lst[i], i);
            }
            else
            {
                obj.SetActive(false);
            }
        }
    }
}

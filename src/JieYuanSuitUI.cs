/*
 * Builds and runs a suit panel. On Awake it binds its widgets from the attribute list, creates one
 * clickable row for each suit table entry, and selects the first row it creates. Clicking a row
 * switches selection from the previous row to the new one. It then refreshes the attribute tip,
 * the ten component slots and the combat power for that suit id. Player progress is read from the
 * shared player data pool on every refresh.
 */
using System.Collections.Generic;
using Shark;
using UnityEngine;

public class JieYuanSuitUI : ComponentBase
{
    UIScrollView m_ScrollView;
    UIScrollView m_AttrScrollView;
    UIGrid m_Grid;
    JieYuanSuitAttrTip m_SuitAttrTip;
    GameObject m_SuitUnit;
    GameObject[] m_LockGo;
    GameObject[] m_HighlightGo;
    JieYuanItemCtrl[] m_ItemCtrls;

    UILabel m_CombatPowerLabel;

    /// <summary>
    /// Holds the suit id of the selected row, or -1 until the first click, and is used as a key
    /// into m_UnitList.
    /// </summary>
    int m_LastIndex;
    /// <summary>
    /// Maps each suit id to its row and is filled by InitSuitList.
    /// </summary>
    Dictionary<int, JieYuanSuitUnit> m_UnitList;

    private JieYuanData JieYuanData
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool.JieYuanData;
        }
    }

    /// <summary>
    /// InitVariables must run first because the binding loops take their sizes from the arrays.
    /// InitSuitList needs the grid, the template and the tip already bound, since it clicks the
    /// first row.
    /// </summary>
    public override void Awake()
    {
        InitVariables();
        InitInspector();
        InitSuitList();
    }

    private void InitVariables()
    {
        // There are ten slots, one for each component value from 1 to 10 (see ShowSuitInfo).
        m_LockGo = new GameObject[10];
        m_HighlightGo = new GameObject[10];
        m_ItemCtrls = new JieYuanItemCtrl[10];

        m_LastIndex = -1;
        m_UnitList = new Dictionary<int, JieYuanSuitUnit>();
    }

    private void InitInspector()
    {
        AttributeList attrList = GetAttrList();
        List<GameObject> goList = attrList.m_lstGameObj;
        List<UILabel> labelList = attrList.m_lstLabel;
        List<UIButton> btnList = attrList.m_lstUIButton;

        // The object list is read in a fixed order: 0 scroll view, 1 attribute scroll view, 2
        // grid, 3 tip, 4 row template, 5-14 lock markers, 15-24 highlights, 25-34 item controls.
        // The inspector list must match this order.
        int goIdx = 0;

        m_ScrollView = goList[goIdx++].GetComponent<UIScrollView>();
        m_AttrScrollView = goList[goIdx++].GetComponent<UIScrollView>();
        m_Grid = goList[goIdx++].GetComponent<UIGrid>();
        m_SuitAttrTip = CheckAndAddComp<JieYuanSuitAttrTip>(goList[goIdx++]);
        m_SuitUnit = goList[goIdx];
        for (int i = 0; i < m_LockGo.Length; i++)
        {
            // The pre-increment steps past the template at index 4, so the first lock marker is
            // read from index 5.
            m_LockGo[i] = goList[++goIdx];
        }

        for (int i = 0; i < m_HighlightGo.Length; i++)
        {
            m_HighlightGo[i] = goList[++goIdx];
        }

        for (int i = 0; i < m_ItemCtrls.Length; i++)
        {
            m_ItemCtrls[i] = CheckAndAddComp<JieYuanItemCtrl>(goList[++goIdx]);
            m_ItemCtrls[i].SetBtnOnClick(m_ItemCtrls[i]);
        }

        m_CombatPowerLabel = labelList[0];

        btnList[0].onClick.Add(new EventDelegate(OnCloseBtnClick));
        btnList[1].onClick.Add(new EventDelegate(OnGetJieYuanBtnClick));
    }

    private void InitSuitList()
    {
        bool bFirst = true;

        var listData = new List<KeyValuePair<int, Tab_JieYuanSuitInfo>>();
        foreach (var item in DataInstance<Tab_JieYuanSuitInfo>.Instance.GetData())
        {
            listData.Add(item);
        }

        // Rows are built from the last table entry to the first, so the first row created and
        // selected comes from the final entry.
        for (int i = listData.Count - 1; i >= 0; i--)
        {
            GameObject go = NGUITools.AddChild(m_Grid.gameObject, m_SuitUnit);
            var data = listData[i];

            // The suit id is stored as the object name, and OnItemClick parses it back.
            go.name = data.Key.ToString();
            JieYuanSuitUnit unit = CheckAndAddComp<JieYuanSuitUnit>(go);

            if (unit != null)
            {
                int equipCount = this.JieYuanData.GetSuitEquipCount(data.Key);
                // The required count is twice ActiveCount, so ActiveCount 3 shows as x/6.
                int suitCount = data.Value.ActiveCount * 2;
                int quality = data.Value.Quailty;
                unit.SetJieYuanSuitUnit(data.Value.Name, equipCount, suitCount, quality);

                m_UnitList.Add(data.Key, unit);
                UIEventListener.Get(go).onClick = OnItemClick;

                // Only the first row created is auto-selected, which fills the panel before any
                // user click.
                if (bFirst)
                {
                    OnItemClick(go);
                    bFirst = false;
                }
            }
        }

        // Layout is redone once after all rows are added.
        m_Grid.Reposition();
        m_ScrollView.ResetPosition();
    }

    private void ShowSuitPanel(int nId)
    {
        m_SuitAttrTip.InitSuitAttr(nId, true);

        ShowSuitInfo(nId);
        ShowCombatPower(nId);

        m_AttrScrollView.ResetPosition();
    }

    private void ShowCombatPower(int nId)
    {
        m_CombatPowerLabel.text = this.JieYuanData.GetCombatPowerBySuit(nId).ToString();
    }

    private void ShowSuitInfo(int nId)
    {
        // Every slot is reset to locked, hidden and unhighlighted, so nothing from the previously
        // shown suit lingers.
        for (int i = 0; i < m_LockGo.Length; i++)
        {
            m_LockGo[i].SetActive(true);
            m_ItemCtrls[i].rootObj.SetActive(false);
            m_HighlightGo[i].SetActive(false);
        }

        var suitEquips = new List<int>();
        // The whole base table is scanned for entries whose SuitId matches.
        foreach (var item in DataInstance<Tab_JieYuanBase>.Instance.GetData())
        {
            if (item.Value.SuitId == nId)
            {
                suitEquips.Add(item.Key);
            }
        }

        for (int i = 0; i < suitEquips.Count; i++)
        {
            var tab = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(suitEquips[i]);
            if (tab == null)
            {
                continue;
            }

            int component = tab.Component;
            // Components 1 to 10 map to slots 0 to 9, so component 3 fills slot 2. Other values
            // are skipped. If two entries share a component, the later one overwrites the slot.
            if (component <= 0 || component >= 11)
            {
                continue;
            }

            int index = component - 1;
            if (index < 0 || index >= m_LockGo.Length)
            {
                continue;
            }

            m_LockGo[index].SetActive(false);
            m_ItemCtrls[index].rootObj.SetActive(true);
            m_ItemCtrls[index].ChangeItem(suitEquips[i], false, false);
            // The slot is highlighted when the player's equip data finds this item.
            m_HighlightGo[index].SetActive(this.JieYuanData.FindEquipItemById(suitEquips[i]));
        }
    }

    public void OnItemClick(GameObject go)
    {
        int nId = -1;
        // Objects whose names are not integers are ignored.
        if (int.TryParse(go.name, out nId))
        {
            // The previous row is toggled off first. Clicking the same row again toggles it off
            // and back on, so it stays selected.
            if (m_LastIndex >= 0)
            {
                m_UnitList[m_LastIndex].SetClickState();
            }

            m_UnitList[nId].SetClickState();

            m_LastIndex = nId;
            ShowSuitPanel(nId);
        }
    }

    public void OnCloseBtnClick()
    {
        UIManager.CloseUI(UIInfo.JieYuanSuitAttrTipsUI);
    }

    public void OnGetJieYuanBtnClick()
    {
        UIManager.CloseUI(UIInfo.JieYuanSuitAttrTipsUI);

        // The callback adds the cache entry without checking bSuccess.
        UIManager.ShowUI(UIInfo.RaidEntrance, (bSuccess, vParam) =>
        {
            UIManager.AddCacheUIInfo(CacheUIType.CTU_OpenRaid);
        });
    }
}

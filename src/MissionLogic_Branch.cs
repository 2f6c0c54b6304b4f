/*
 * Builds the branch-mission tab from two NGUI grids. One lists accepted main and branch-optional
 * missions, the other those that can still be accepted, each sorted by state and then by the
 * manager's branch order. UpdateCurrentMissionLogic gathers both lists and picks the selection: a
 * requested id, the kept current unit, or a first entry. It then rebuilds the rows, pushes the
 * selection to the info panel, and scrolls or resets the accepted list. Rows are reused and
 * trimmed to the list length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEditor;
using Shark;

public class MissionLogic_Branch : MissionLogic_Base
{
    public MissionLogic m_MissionLogic = null;
    /// <summary>
    /// Which list automatic selection prefers: true for accepted, false for acceptable; forced to
    /// false whenever no mission is accepted.
    /// </summary>
    private bool m_bSelectAccpet = true;
    /// <summary>
    /// Mission id requested by a click, or -1 when the selection is made automatically.
    /// </summary>
    private int m_nSelectMissionId = -1;

    public GameObject m_BranchItem = null;
    public UIGrid m_AcceptList = null;
    public UIGrid m_UnAcceptList = null;
    public GameObject m_EmptyAccept = null;
    public GameObject m_EmptyUnAccept = null;

    //每种任务最大数目
    private const int MAX_MISSION_COUNT_IN_TYPE = 10;

    //选择任务的标志
    public bool m_bAutoSelect = false;    //自动选择

    public Vector3 m_LocalPos;

    public override void Awake()
    {
        base.Awake();

        // Slots are read by index from the root's AttributeList, so its order must be info panel,
        // row template, accepted grid, unaccepted grid, then the two empty markers.
        List<GameObject> objs = rootTransform.GetComponent<AttributeList>().m_lstGameObj;
        m_MissionInfos = CheckAndAddComp<MissionLogic_Infos>(objs[0]);
        m_BranchItem = objs[1];
        m_AcceptList = objs[2].GetComponent<UIGrid>();
        m_UnAcceptList = objs[3].GetComponent<UIGrid>();
        m_EmptyAccept = objs[4];
        m_EmptyUnAccept = objs[5];

        m_LocalPos = m_AcceptList.transform.parent.localPosition;
    }

    public override void Dispose()
    {
        base.Dispose();

        m_MissionLogic = null;
        m_BranchItem = null;
        m_AcceptList = null;
        m_UnAcceptList = null;
        m_EmptyAccept = null;
        m_EmptyUnAccept = null;
    }

    public override void UpdateCurrentMissionLogic(EMissionTabState eMissionTabState, int nMissionId, bool bAccept)
    {
        base.UpdateCurrentMissionLogic(eMissionTabState, nMissionId, bAccept);

        bool bResetScrollView = false;
        List<MissionUnit> AcceptedMissionList = GetAcceptedMissionDict();
        List<MissionUnit> UnAcceptMissionList = GetUnAcceptMissionDict();

        //排序（状态 -> 品质 -> 名称 -> ID）
        MissionBranchCompare comparer = new MissionBranchCompare();
        AcceptedMissionList.Sort(comparer);
        UnAcceptMissionList.Sort(comparer);

        //自动选择
        if(nMissionId == -1 && bAccept)
        {
            m_nSelectMissionId = -1;
        }
        else
        {
            m_nSelectMissionId = nMissionId;
            m_bSelectAccpet = bAccept;

            m_bAutoSelect = false;
        }
        if (m_CurrentMissionUnit != null)  //当身上携带m_CurrentMissionUnit, 则不进行手动选择
        {
            // The current unit counts as gone only when its id is in neither list; then the scroll
            // view is reset and a new unit is chosen.
            bool bDataChange = !IsConatinsMission(AcceptedMissionList, m_CurrentMissionUnit) &&
                               !IsConatinsMission(UnAcceptMissionList, m_CurrentMissionUnit);
            if (bDataChange)
            {
                bResetScrollView = true;
            }
            
            // Under auto-selection the first accepted mission is re-picked on every refresh,
            // falling back to the first acceptable one; with both lists empty the current unit
            // stays null.
            if (m_bAutoSelect || bDataChange)
            {
                m_CurrentMissionUnit = null;

                if (AcceptedMissionList.Count > 0)
                {
                    m_CurrentMissionUnit = AcceptedMissionList[0];
                    m_bAutoSelect = true;
                }
                else if (UnAcceptMissionList.Count > 0)
                {
                    m_CurrentMissionUnit = UnAcceptMissionList[0];
                    m_bAutoSelect = true;
                }
            }
        }
        //--以上自动选择

        if (m_bSelectAccpet == true && AcceptedMissionList.Count == 0)
            m_bSelectAccpet = false;


        //已接任务
        m_EmptyAccept.SetActive(AcceptedMissionList.Count == 0);
        // Accepted rows are built first, so when nothing is selected yet and accepted is
        // preferred, its first row wins before the unaccepted list is visited.
        InitBranchItems(AcceptedMissionList, m_AcceptList, true);

        //未接任务
        m_EmptyUnAccept.SetActive(UnAcceptMissionList.Count == 0);
        InitBranchItems(UnAcceptMissionList, m_UnAcceptList, false);

        UpdateMissionInfos();

        // A clicked mission scrolls the accepted list to its row; a refresh only resets the scroll
        // when the previous unit disappeared.
        if (nMissionId != -1)
        {
            MoveScrollView();
        }
        else
        {
            if (bResetScrollView)
                ResetScrollView();
        }
    }

    public void ClearSelect()
    {
        ClearSelect(m_AcceptList);
        ClearSelect(m_UnAcceptList);
    }

    private void ClearSelect(UIGrid vGrid)
    {
        for (int i = 0; i < vGrid.transform.childCount; ++i)
        {
            Transform trans = vGrid.transform.GetChild(i);
            if (trans == false)
                continue;

            BranchItem branchItem = CheckAndAddComp<BranchItem>(trans.gameObject);
            if (branchItem != null)
                branchItem.SetSelect(false);
        }
    }

    private void InitBranchItems(List<MissionUnit> vList, UIGrid vGrid, bool bAccept)
    {
        InitItemsByCount(vGrid.gameObject, m_BranchItem, vList.Count);

        for (int i = 0; i < vList.Count; ++i)
        {
            MissionUnit Unit = vList[i];
            Transform recordNodeTrans = vGrid.gameObject.transform.GetChild(i);
            if (recordNodeTrans == false)
                continue;

            BranchItem Item = CheckAndAddComp<BranchItem>(recordNodeTrans.gameObject);
            if (Item != null)
                Item.Init(this, Unit, i);

            //选择满足点击后的选择任务列表的要求，比如选择了领悟箭术任务
            if (m_nSelectMissionId != -1)
            {
                // With a requested id only the matching row is selected, and SetCurrentMission
                // replaces the current unit with that row's unit.
                if (m_nSelectMissionId == Unit.MissionId)
                {
                    SetCurrentMission(Unit);
                    Item.SetSelect(true);
                }
            }
            //智能选择列表
            else
            { 
                // With no current unit, the first row of the preferred list is taken; after that
                // only a row with the same id can match. With a current unit, its row is
                // highlighted and the list's own unit object becomes current.
                if ((bAccept == m_bSelectAccpet && m_CurrentMissionUnit == null) ||
                    (m_CurrentMissionUnit != null && m_CurrentMissionUnit.MissionId == Unit.MissionId))
                {
                    SetCurrentMission(Unit);
                    Item.SetSelect(true);
                }
            }
        }

        vGrid.Reposition();
    }

    //按任务数量 更新任务列表 类型container 节点child 节点个数
    private void InitItemsByCount(GameObject container, GameObject child, int count)
    {
        while (container.transform.childCount < count)
        {
            GameObject go = NGUITools.AddChild(container, child);
            CheckAndAddComp<BranchItem>(go);
            go.transform.localScale = Vector3.one;
        }

        // Surplus rows are removed from the end with DestroyImmediate, which takes them out of the
        // hierarchy at once, so the later Reposition in the same frame sees only count rows.
        for (int i = container.transform.childCount; i > count; i--)
        {
            GameObject.DestroyImmediate(container.transform.GetChild(i - 1).gameObject);
        }
    }

    //获取主线支线已接任务
    private List<MissionUnit> GetAcceptedMissionDict()
    {
        List<MissionUnit> vList = new List<MissionUnit>();
        // Keeps main missions plus optional ones whose SubId marks them as branch; ids missing
        // from the mission table are skipped.
        foreach (MissionUnit it in GameManager.gameManager.MissionManager.Missions.MissionDict.Values)
        {
            if (it == null)
                continue;

            Tab_MissionBase missionInfo = DataInstance<Tab_MissionBase>.Instance.GetDataById(it.MissionId);
            if(missionInfo == null)
                continue;

            //主线任务
            if (missionInfo.MissionType == (int)MISSION_TYPE.MISSION_TYPE_MAIN)
            {
                vList.Add(it);
            }
                //支线任务
            else if (missionInfo.MissionType == (int)MISSION_TYPE.MISSION_TYPE_OPTIONAL &&
                     missionInfo.SubId == (int)OPTIONAL_MISSION_TYPE.OPTIONAL_MISSION_BRANCH)     
            {
                vList.Add(it);
            }
        }

        return vList;
    }
    //获取主线支线未接任务
    private List<MissionUnit> GetUnAcceptMissionDict()
    {
        List<MissionUnit> vList = new List<MissionUnit>();

        // Main-type and branch optional missions are queried, at most MAX_MISSION_COUNT_IN_TYPE per
        // type. They are wrapped in new MissionUnits that are not tracked by the manager.
        List<int> Ids = new List<int>(GameManager.gameManager.MissionManager.MissionCache.GetMissionCanAccept((int)MISSION_TYPE.MISSION_TYPE_MAIN, MAX_MISSION_COUNT_IN_TYPE));
        Ids.AddRange(GameManager.gameManager.MissionManager.MissionCache.GetMissionCanAccept((int)MISSION_TYPE.MISSION_TYPE_OPTIONAL, MAX_MISSION_COUNT_IN_TYPE));
        foreach (int nId in Ids)
        {
            Tab_MissionBase missionInfo = DataInstance<Tab_MissionBase>.Instance.GetDataById(nId);
            if(missionInfo == null)
                continue;

            if (missionInfo.MissionType == (int)MISSION_TYPE.MISSION_TYPE_OPTIONAL &&
                missionInfo.SubId != (int)OPTIONAL_MISSION_TYPE.OPTIONAL_MISSION_BRANCH)
                continue;

            // Each acceptable id gets a fresh MissionUnit, so selection across refreshes is
            // matched by MissionId.
            MissionUnit Unit = new MissionUnit(nId);

            vList.Add(Unit);
        }

        return vList;
    }

    private void MoveScrollView()
    {
        if (m_CurrentMissionUnit == null)
            return;

        UIPanel panel = m_AcceptList.transform.parent.GetComponent<UIPanel>();
        if (!panel)
            return;

        //计算选择的任务在列表中的位置
        int nChildCount = m_AcceptList.transform.childCount;
        // Searches the accepted grid only; if the selected mission is not there the view is left
        // unchanged.
        int nSelectOrder = -1;
        for (int i = 0; i < nChildCount; i++)
        {
            BranchItem acceptBranchItem = CheckAndAddComp<BranchItem>(m_AcceptList.transform.GetChild(i).gameObject);

            if (acceptBranchItem != null && m_CurrentMissionUnit != null &&
                m_CurrentMissionUnit.MissionId == acceptBranchItem.MissionId)
            {
                nSelectOrder = i;
                break;
            }

        }

        // Scrolls only when the selected row's bottom edge reaches the panel height. With
        // cellHeight 100, height 400 and 10 rows: row 7 gives 800 >= 400 with 3 rows left, so the
        // offset is 10*100-400 = 600 and the list shows to its end. Row 4 leaves 6 rows, so the
        // offset is 4*100 = 400 and the row sits at the top.
        if ((nSelectOrder + 1) * m_AcceptList.cellHeight >= panel.height && nSelectOrder != -1)
        {
            if (nChildCount - nSelectOrder <= 4)
            {
                panel.transform.localPosition = m_LocalPos + new Vector3(0, nChildCount * m_AcceptList.cellHeight - panel.height, 0);
                panel.clipOffset = new Vector2(0, -(nChildCount * m_AcceptList.cellHeight - panel.height));
            }
            else
            {
                panel.transform.localPosition = m_LocalPos + new Vector3(0, nSelectOrder * m_AcceptList.cellHeight, 0);
                panel.clipOffset = new Vector2(0, -nSelectOrder * m_AcceptList.cellHeight);
            }
        }
    }

    private void ResetScrollView()
    {
        // Returns the panel to its Awake position with zero clip offset, then lets the
        // UIScrollView, if present, snap back to its start.
        UIPanel panel = m_AcceptList.transform.parent.GetComponent<UIPanel>();
        if (panel)
        {
            panel.transform.localPosition = m_LocalPos;
            panel.clipOffset = new Vector2(0, 0);

            UIScrollView scroll = panel.GetComponent<UIScrollView>();
            if (scroll)
            {
                scroll.ResetPosition();
            }
        }
    }

    private bool IsConatinsMission(List<MissionUnit> vList, MissionUnit vMissionUnit)
    {
        if (vMissionUnit == null)
            return false;

        for (int i = 0; i < vList.Count; ++i)
        {
            if (vList[i] == null)
                continue;

            if (vList[i].MissionId == vMissionUnit.MissionId)
                return true;
        }

        return false;
    }
    //任务排序（状态 -> 品质 -> 名称 -> ID）
    class MissionBranchCompare : IComparer<MissionUnit>
    {
        public int Compare(MissionUnit unitLeft, MissionUnit unitRight)
        {
            if (unitLeft == null || unitRight == null)
                return 0;

            // Higher State values sort first, since right minus left is positive when the right
            // state is larger. Equal states fall back to the manager's branch order. A null on
            // either side compares as equal.
            if (unitRight.State != unitLeft.State)
                return unitRight.State - unitLeft.State;

            return MissionManager.GetMissionBranchSort(unitLeft.MissionId, unitRight.MissionId);
        }
    }
}

/*
 * Builds the season reward list by cloning one SessionTargetItem row from a template into the grid
 * for each Tab_Ladder record, highest ID first. The refresh-time label is set from LadderUtils.
 * Rows are built once from Start, and each OnEnableLogic event for this root then only re-lays out
 * the grid and resets the scroll view.
 */
using Games.GlobeDefine;
using Shark;
using System;
using System.Collections.Generic;
using ixlavo.hotfix;
using UnityEngine;

/// <summary>
/// 赛季奖励界面
/// </summary>
public class SeasonTargetUILogic : ComponentBase
{
    private UIScrollView m_ItemScrollView;

    private UIGrid m_ItemGrid;

    private GameObject m_SessionTargetItemObj;

    private UILabel m_TimitLimit;


    private void InitInspector()
    {
        // Fixed indices 0 to 3 in the AttributeList hold the scroll view, the grid, the row
        // template and the time label.
        AttributeList vTAttributeList = this.rootObj.GetComponent<AttributeList>();
        List<GameObject> gameObjs = vTAttributeList.m_lstGameObj;
        this.m_ItemScrollView = gameObjs[0].GetComponent<UIScrollView>();
        this.m_ItemGrid = gameObjs[1].GetComponent<UIGrid>();
        this.m_SessionTargetItemObj = gameObjs[2];
        this.m_TimitLimit = gameObjs[3].GetComponent<UILabel>();
    }

    /// <summary>
    /// 启用脚本
    /// </summary>
    public override void Awake()
    {
        InitInspector();
        OnEnable(this.rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnEnableLogic, OnEnable);
        // Start runs right after the registration, so the rows are built when the panel is
        // created.
        this.Start();
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    private void Start()
    {
        InitTimeLimit();
        InitSessionAward();
    }

    void OnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        this.UpdatePosition();
    }

    public override void Dispose()
    {
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnEnableLogic, OnEnable);
    }

    /// <summary>
    /// 初始化赛季目标界面
    /// </summary>
    public void InitSessionAward()
    {
        List<Tab_Ladder> vDataList = GetLadddrList();
        // An empty table adds no rows and skips the layout calls.
        if (vDataList.Count > 0)
        {
            for (int i = 0, length = vDataList.Count; i < length; i++)
            {
                // Each call adds new children, so a second call would put a second set of rows
                // under the grid.
                GameObject vGameObject = NGUITools.AddChild(this.m_ItemGrid.gameObject, this.m_SessionTargetItemObj);
                SessionTargetItem rSessionTargetItemClass = this.CheckAndAddComp<SessionTargetItem>(vGameObject);
                // A row's position i decides its rank band inside SessionTargetItem, so the sort
                // order sets which record gets which band.
                rSessionTargetItemClass.InitItem(vDataList[i],i);
            }
            this.m_ItemGrid.Reposition();
            this.m_ItemScrollView.ResetPosition();
        }
    }

    private List<Tab_Ladder> GetLadddrList()
    {
        List<Tab_Ladder> vDataList = new List<Tab_Ladder>();
        Dictionary<int, Tab_Ladder> vDataDic = DataInstance<Tab_Ladder>.Instance.GetData();
        foreach (KeyValuePair<int, Tab_Ladder> kvp in vDataDic)
        {
            vDataList.Add(kvp.Value);
        }
        // Sorting is descending by ID: IDs 1, 2, 3 come out as 3, 2, 1, so the highest ID becomes
        // index 0.
        vDataList.Sort(delegate(Tab_Ladder left, Tab_Ladder right)
               { return right.ID - left.ID; });
        return vDataList;
    }

    /// <summary>
    /// 初始化限时奖励时间
    /// </summary>
    public void InitTimeLimit()
    {
        m_TimitLimit.text = LadderUtils.GetRefreshTime();
    }

    public void UpdatePosition()
    {
        m_ItemGrid.Reposition();
        m_ItemScrollView.ResetPosition();
    }
}

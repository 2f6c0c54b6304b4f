/*
 * Shows one tower stage's title, its fixed stage-clear rewards and the boss rewards for the
 * current big tower. Awake resolves widgets from the attribute list by index, then subscribes to
 * container-switch events. HandleOnEnable and HandleOnDisable act only when the event carries this
 * panel's root object name, and they add or remove the UpdateInfo listener for
 * ET_UpdateTowerStageInfo. UpdateInfo fills the widgets through TowerPanel's static helpers and
 * stores the big tower id and its tower data in fields. Dispose undoes both layers of
 * subscription.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

using Games.Item;
using Games.GlobeDefine;
using Shark;

public class TowerStagePanel : ComponentBase
{
    public UILabel m_titleLabel;
	public UILabel m_bossRewardTipsLabel;
    public UILabel m_bossLevelRewardTitleLabel;

	public UIScrollView     m_bossRewardScrollView;
    public UIGrid           m_bossRewardGrid;

    public UIScrollView     m_levelRewardScrollView;
    public UIGrid           m_levelRewardGrid;

    public GameObject       m_bossRewardContainer;

    public GameObject       m_prfbRwardItem;

    int m_curBigTowerId = 0;
    List<int> m_towerData = null;

    #region 重载函数
    public override void Awake()
    {
        SetAttributes();

        // Subscribes to stage updates at once, so updates are received before any switch event
        // names this panel.
        HandleOnEnable(rootObj.name);

        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_SwitchSecondContainer, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_SwitchToMainContainer, HandleOnDisable);
    }

    #endregion

    #region

    void SetAttributes()
    {
        // Indices 0 to 8 must match the order of objects in the attribute list; a reordered list
        // gives null components or the wrong widgets.
        AttributeList attrList = GetAttrList();

        m_titleLabel = attrList.m_lstGameObj[0].GetComponent<UILabel>();
		m_bossRewardTipsLabel = attrList.m_lstGameObj[1].GetComponent<UILabel>();
        m_bossLevelRewardTitleLabel = attrList.m_lstGameObj[2].GetComponent<UILabel>();


        m_bossRewardScrollView = attrList.m_lstGameObj[3].GetComponent<UIScrollView>();
        m_bossRewardGrid = attrList.m_lstGameObj[4].GetComponent<UIGrid>();


        m_levelRewardScrollView = attrList.m_lstGameObj[5].GetComponent<UIScrollView>();
        m_levelRewardGrid = attrList.m_lstGameObj[6].GetComponent<UIGrid>();


        m_bossRewardContainer = attrList.m_lstGameObj[7];

        m_prfbRwardItem = attrList.m_lstGameObj[8];
        UIItemCtrl uiItemCtrl = CheckAndAddComp<UIItemCtrl>(m_prfbRwardItem.transform.Find("Item").gameObject);
        uiItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(uiItemCtrl.BtnOnClick));
    }

    void UpdateInfo(int nTowerId)
    {
        Tab_CopySceneTower info = DataInstance<Tab_CopySceneTower>.Instance.GetDataById(nTowerId);
        if (info == null)
        {
            Debug.LogError("TowerStagePanel inexist towerId=" + nTowerId);
            return;
        }

        // The title is the tower name followed directly by the stage name, with no separator.
        m_titleLabel.text =new StringBuilder().Append(info.TowerName).Append(info.Name).ToString();

        int[] arrRewardId = new[] { 161000999, 160000029 };
        // Counts pair with the ids by index: the first reward always shows a count of 1, and the
        // second shows the stage's StageClearRuneExp.
        int[] arrRewardCount = new[] { 1, info.StageClearRuneExp };
        TowerPanel.FillReward(true, m_prfbRwardItem, arrRewardId, arrRewardCount, false, m_levelRewardGrid, m_levelRewardScrollView);

        m_curBigTowerId = TowerPanel.GetBigTowerId();
        // Ids above 1008 are clamped and flagged: 1010 becomes 1008 with isGotoNext true, while
        // 1005 stays as it is with false.
        bool isGotoNext = m_curBigTowerId > 1008;
        if (isGotoNext)
        {
            m_curBigTowerId = 1008;
        }

        m_towerData = TowerPanel.GetTowerData(m_curBigTowerId, isGotoNext);

        TowerPanel.InitBossRewardInfo(true, m_curBigTowerId, m_towerData, m_bossRewardContainer, m_bossRewardTipsLabel, m_bossLevelRewardTitleLabel, m_prfbRwardItem, m_bossRewardGrid, m_bossRewardScrollView);
    }

    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        CEventManager.Instance.RegisterEvent<int>(EEventType.ET_UpdateTowerStageInfo, UpdateInfo);
    }

    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        CEventManager.Instance.UnRegisterEvent<int>(EEventType.ET_UpdateTowerStageInfo, UpdateInfo);
    }

    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);

        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_SwitchSecondContainer, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_SwitchToMainContainer, HandleOnDisable);
    }
    #endregion
}

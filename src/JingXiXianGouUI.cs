/*
 * Builds a list panel from PlayerDataPool.JingXiXianGouData. On Awake it binds the widgets from
 * the inspector lists, then runs CheckJingXiXianGouBtn before RefreshJingXiXianGou. The check
 * fires ET_JingXiXianGouBtn with false and shows tip 3124 when no entry is still on offer. The
 * refresh clones m_JingXiXianGouUnit into the grid for each entry whose mission flag is unset and
 * whose DelTime is still ahead of server time, and hands each clone its data unit. Closing goes
 * through OnClickCloseBtn.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Shark;

public class JingXiXianGouUI : ComponentBase
{

    //UI注册
    private UIScrollView m_ScrollView;
    private UIGrid m_Grid;
    private GameObject m_JingXiXianGouUnit;

    // Use this for initialization
    public override void Awake()
    {
        InitInspector();
        Start();
    }

    private void InitInspector()
    {
        // The indexes below depend on the order of the inspector lists: game object 0 is the
        // scroll view, 1 the grid, 2 the row template, and button 0 closes the panel.
        List<GameObject> lstGameObj = GetAttrList().m_lstGameObj;
        List<UIButton> lstUIButton = GetAttrList().m_lstUIButton;
        m_ScrollView = lstGameObj[0].GetComponent<UIScrollView>();
        m_Grid = lstGameObj[1].GetComponent<UIGrid>();
        m_JingXiXianGouUnit = lstGameObj[2];
        lstUIButton[0].onClick.Add(new EventDelegate(OnClickCloseBtn));
    }

    private void Start()
    {
        CheckJingXiXianGouBtn();
        RefreshJingXiXianGou();
    }

    private void RefreshJingXiXianGou()
    {
        if(GameManager.gameManager.PlayerDataPool.JingXiXianGouData != null)
        {
            // Old rows are destroyed first so that a second refresh does not stack a new set of
            // rows on top of the old ones.
            if (m_Grid.gameObject.transform.childCount > 0)
            {
                NGUITools.DestroyChildren(m_Grid.gameObject.transform);
            }

            List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJingXiXianGouUnit> listData = GameManager.gameManager.PlayerDataPool.JingXiXianGouData;
            for (int i = 0; i < listData.Count; i++)
            {
                var SMDJingXiXianGou = listData[i] as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJingXiXianGouUnit;
                var tab_JingXiXianGou = Shark.DataInstance<Shark.Tab_JingXiXianGouBase>.Instance.GetDataById(SMDJingXiXianGou.Id);

                // An entry whose Id has no table row is skipped here, and CheckJingXiXianGouBtn
                // leaves it uncounted too.
                if (tab_JingXiXianGou != null)
                {
                    //判断FlagId是否存在
                    var exsited = GameManager.gameManager.MissionManager.Missions.GetMissionFlagById((EMissionFlagId)tab_JingXiXianGou.FlagId);
                    //判断结束时间是否已过
                    var isAlreadyOutTime = SMDJingXiXianGou.DelTime < ServerTimeHelper.CurServerTime;
                    // This is the exact inverse of the test in CheckJingXiXianGouBtn. A row is
                    // built for each entry with a table row that the check does not count as
                    // finished.
                    if (!exsited && !isAlreadyOutTime)
                    {
                        var tempGo = NGUITools.AddChild(m_Grid.gameObject, m_JingXiXianGouUnit);
                        var comp = CheckAndAddComp<JingXiXianGouUnit>(tempGo);
                        if (comp != null)
                        {
                            comp.SetJingXiXianGouUnit(listData[i]);
                        }
                    }

                }
            }
            // The grid is laid out only after all rows exist, and then the scroll view is reset so
            // it fits the new content.
            m_Grid.Reposition();
            m_ScrollView.ResetPosition();
        }
    }

    /// <summary>
    /// 检查界面中要显示的物品按钮
    /// </summary>
    private void CheckJingXiXianGouBtn()
    {
        List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJingXiXianGouUnit> listData = GameManager.gameManager.PlayerDataPool.JingXiXianGouData;
        if (listData != null && listData.Count > 0)
        {
            int counter = 0;
            for (int i = 0; i < listData.Count; i++)
            {
                var SMDJingXiXianGou = listData[i] as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJingXiXianGouUnit;
                var tab_JingXiXianGou = Shark.DataInstance<Shark.Tab_JingXiXianGouBase>.Instance.GetDataById(SMDJingXiXianGou.Id);

                if (tab_JingXiXianGou != null)
                {
                    //判断FlagId是否存在
                    var exsited = GameManager.gameManager.MissionManager.Missions.GetMissionFlagById((EMissionFlagId)tab_JingXiXianGou.FlagId);
                    //判断结束时间是否已过
                    var isAlreadyOutTime = SMDJingXiXianGou.DelTime < ServerTimeHelper.CurServerTime;
                    if (exsited || isAlreadyOutTime)
                    {
                        counter++;
                    }
                }
            }
            // The event and the tip fire only when every entry was counted. Example: with three
            // entries, one missing its table row and two expired, counter ends at 2, not 3, so
            // nothing fires.
            if (counter == listData.Count)
            {
                CEventManager.Instance.FireEvent<bool>(EEventType.ET_JingXiXianGouBtn, false);
                MessageTipManager.ShowTips(3124);
            }
        }
        else
        {
            // A null or empty list is treated the same as a list where every entry is finished.
            CEventManager.Instance.FireEvent<bool>(EEventType.ET_JingXiXianGouBtn, false);
            MessageTipManager.ShowTips(3124);
        }
    }

    #region 按钮事件

    /// <summary>
    /// 关闭按钮
    /// </summary>
    public void OnClickCloseBtn()
    {
        UIManager.CloseUI(UIInfo.JingXiXianGouUI);
        // Besides closing the panel, this tells other listeners through
        // ET_JingXiXianGouBtnUrlActive with false.
        CEventManager.Instance.FireEvent<bool>(EEventType.ET_JingXiXianGouBtnUrlActive, false);
    }
    #endregion


}

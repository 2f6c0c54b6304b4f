/*
 * Fills one required-equipment row from a Tab_StrengthenNeedEquipOrExp record and opens a matching
 * screen when its button is clicked. InitItem wires the row's widgets from the AttributeList, then
 * sets the name, the icon, an optional progress count and a description. The click handler first
 * checks through CheckFunc that the record's function is open, then picks a UI by LogicID. Both
 * steps read m_Data, so InitItem must run before a click is handled.
 */
using Games.Item;
using Shark;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 所需装备
/// </summary>
public class NeedEquipItem : ComponentBase
{
    private UILabel m_NameLabel;

    private UIItemCtrl m_ItemCtrl;

    private GameObject m_Title1;

    private UILabel m_Describe0;

    private UILabel m_Describe1;

    private Tab_StrengthenNeedEquipOrExp m_Data;

    private void InitInspector()
    {
        // Widgets come from fixed AttributeList slots: 0 name, 1 item icon, 2 title, 3 progress
        // label and 4 description. The prefab must keep this order.
        AttributeList attr = rootObj.GetComponent<AttributeList>();
        List<GameObject> list = attr.m_lstGameObj;

        m_NameLabel = list[0].GetComponent<UILabel>();

        m_ItemCtrl = CheckAndAddComp<UIItemCtrl>(list[1]);
        m_Title1 = list[2];
        m_Describe0 = list[3].GetComponent<UILabel>();
        m_Describe1 = list[4].GetComponent<UILabel>();

        EventDelegate.Add(attr.m_lstUIButton[0].onClick, ItemBtnOnClick);
    }

    public void InitItem(Tab_StrengthenNeedEquipOrExp vData)
    {
        // Inspector lookup runs on every InitItem; the click handler is added only once per row.
        InitInspector();

        m_Data = vData;

        m_NameLabel.text = m_Data.Name;

        CItem item = new CItem();
        item.ItemId = m_Data.Icon;
        m_ItemCtrl.ChangeItem(item);

        if (m_Data.LogicID == 2 || m_Data.LogicID == 5 || m_Data.LogicID == 7 || m_Data.LogicID == 8)
        {
            m_Title1.SetActive(true);
            
            Tab_ActivityBase activityBase = DataInstance<Tab_ActivityBase>.Instance.GetDataById(m_Data.ActivityID);
            // If the activity row is missing, the progress label keeps its previous text.
            if (activityBase != null)
            {
                // The mission counter is taken modulo 100 before display, so a stored 1203 shows
                // as 3 against the activity's Rounds.
                int currentNum = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)activityBase.JoinCountId) % 100;
                m_Describe0.text = currentNum + "/" + activityBase.Rounds;
            }
        }
        else
        {
            m_Title1.SetActive(false);
        }


        // The [1851a6] prefix is an NGUI colour tag, and the dictionary key is built as #{StrID}.
        m_Describe1.text = "[1851a6]" + StrDictionary.GetClientDictionaryString("#{" + m_Data.StrID + "}");
    }

    /// <summary>
    /// 未获得所需装备时
    /// </summary>
    public void ItemBtnOnClick()
    {
        if (!CheckFunc(m_Data.FuncBaseID))
            return;

        // The LogicIDs routed here differ from the ones that show progress in InitItem: 10 opens
        // this screen, while 5 has its own branch. An ID with no branch does nothing after the
        // function check.
        if (m_Data.LogicID == 2 || m_Data.LogicID == 7 || m_Data.LogicID == 8 || m_Data.LogicID == 10)
        {
            UIManager.ShowUI(142, delegate (bool bSyn, object[] vParam)
            {
                CEventManager.Instance.FireEvent(EEventType.TeamCopy_CreateMyTeam, m_Data.ActivityID);
            });
        }
        else if(m_Data.LogicID == 5)
        {
            UIManager.ShowUI(231);
        }
        else if (m_Data.LogicID == 1)
        {
            UIManager.ShowUI(253);
        }
        else if (m_Data.LogicID == 3)
        {
            UIManager.ShowUI(250);
        }
        else if(m_Data.LogicID == 4)
        {
            UIManager.ShowUI(250, delegate (bool bSync, object[] vParm)
            {
                UIManager.AddCacheUIInfo(3);
            });
        }
        else if(m_Data.LogicID == 6)
        {
            UIManager.ShowUI(211, delegate (bool bSync, object[] vParam)
            {
                CEventManager.Instance.FireEvent(EEventType.BH_EnterUIByTab, 2);
            });
        }
        else if(m_Data.LogicID == 9)
        {
            UIManager.ShowUI(232);
        }

    }

    /// <summary>
    /// 判断功能是否开启，如果未开启，飘字提示
    /// </summary>
    /// <param name="nFuncId"></param>
    /// <returns></returns>
    private bool CheckFunc(int nFuncId)
    {
        // A value of -1 means there is no function gate, and an ID missing from the function table
        // also passes. Only a known function whose open bit is unset is refused, with a tip naming
        // it.
        if (nFuncId != -1)
        {
            Tab_FunctionBase data = DataInstance<Tab_FunctionBase>.Instance.GetDataById(nFuncId);
            if (data != null)
            {
                if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, nFuncId))
                {
                    MessageTipManager.ShowTips(data.FunctionName + StrDictionary.GetSimpleString(1662124));
                    return false;
                }
            }
        }
        return true;
    }
}

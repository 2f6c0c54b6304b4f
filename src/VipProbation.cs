/*
 * Shows a scrollable list of text lines for VIP probation and lets the player activate it or close
 * the window. Awake takes the scroll view, grid and label template from the attribute list and
 * wires both buttons. It then calls HandleOnEnable with the root object's name, which runs Init
 * only when that name matches. Init rebuilds the grid from a range of dictionary strings.
 * Activation sends a network message and then closes the window through the UI manager.
 */
using System.Collections.Generic;
using Games.GlobeDefine;
using Games.Item;
using Shark;
using UnityEngine;
using System;

public class VipProbation : ComponentBase
{
    public UIScrollView m_ScrollView;

    public UIGrid m_Grid;

    public GameObject m_LabelObj;

    public override void Awake()
    {
        AttributeList lst = GetAttrList();
        List<GameObject> objArray = lst.m_lstGameObj;
        // The attribute list order is fixed: index 0 is the scroll view, 1 the grid and 2 the
        // label template, so reordering the prefab list breaks these lookups.
        m_ScrollView = objArray[0].GetComponent<UIScrollView>();
        m_Grid = objArray[1].GetComponent<UIGrid>();
        m_LabelObj = objArray[2];
        // Clearing before adding means a repeated Awake leaves one handler per button instead of
        // stacking duplicates.
        lst.m_lstUIButton[0].onClick.Clear();
        lst.m_lstUIButton[0].onClick.Add(new EventDelegate(this.OnClickClose));
        lst.m_lstUIButton[1].onClick.Clear();
        lst.m_lstUIButton[1].onClick.Add(new EventDelegate(this.OnClickActive));
        this.HandleOnEnable(rootObj.name);
    }

    public void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        this.Init();
    }

    public void Init()
    {
        UIManager.CloseUI(EUIWindow.GuildBreakOff, true, false, null, new object[0]);
        // Old rows are destroyed first so each Init starts from an empty grid rather than
        // appending.
        NGUITools.DestroyChildren(m_Grid.transform);
        Tab_VIPPower dataById = DataInstance<Tab_VIPPower>.Instance.GetDataById(1);
        // The range is inclusive at both ends: StartStrID 10 and EndStrID 12 produce three rows.
        for (int i = dataById.StartStrID; i <= dataById.EndStrID; i++)
        {
            string clientDictionaryString = StrDictionary.GetClientDictionaryString("#{" + i + "}", new object[0]);
            GameObject go = NGUITools.AddChild(m_Grid.gameObject, m_LabelObj, true);
            go.SetActive(true);
            // A "|" splits an entry between the main label and Label2, and only the first two
            // parts are shown, so "A|B|C" displays "A" and "B"; without a "|", Label2 is blanked.
            if (clientDictionaryString.Contains("|"))
            {
                string[] strArray = clientDictionaryString.Split(new char[] { '|' });
                go.GetComponent<UILabel>().text = strArray[0];
                go.transform.Find("Label2").GetComponent<UILabel>().text = strArray[1];
            }
            else
            {
                go.GetComponent<UILabel>().text = clientDictionaryString;
                go.transform.Find("Label2").GetComponent<UILabel>().text = string.Empty;
            }
        }
        // Repositioning comes before ResetPosition so the scroll view measures the laid-out grid.
        m_Grid.Reposition();
        m_ScrollView.ResetPosition();
    }

    public void OnClickActive()
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_VipProbation cG_VipProbation = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_VipProbation();
        NetworkSystem.Instance.SendMessage(cG_VipProbation);
        this.OnClickClose();
    }

    public void OnClickClose()
    {
        UIManager.CloseUI(EUIWindow.VipProbation, true, false, null, new object[0]);
    }

    public override void Dispose()
    {
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.EnableUI, new MyEventHandler<string>(HandleOnEnable));
    }
}

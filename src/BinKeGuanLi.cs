/*
 * Manages wedding guests. It lists pending applicants from MarryApplyList, each with two buttons,
 * and shows how many guest places are left. Every button sends a CG_BinKeGuanLi_Ask whose Type
 * selects the action and whose Guid names the applicant, or is -1 for the two panel-wide buttons.
 * While the panel is open, a Marry_Flush event rebuilds the list. The add button asks the server
 * to raise the guest limit, first through an option box unless IsHunLiAdd is already set.
 */
using UnityEngine;
using Shark;

public class BinKeGuanLi : ComponentBase
{
    public UIGrid m_Grid;
    public UIScrollView m_ScrollView;
    public GameObject m_Tag;
    public UILabel m_NumLabel;
    public GameObject m_AddBtn;
    public GameObject m_CloseBtn;
    public GameObject m_DownBtn_1;
    public GameObject m_DownBtn_2;

    public override void Awake()
    {
        // Fields are bound by position, so the prefab's attribute list must keep this order.
        var list = GetAttrList().m_lstGameObj;

        m_Grid = list[0].GetComponent<UIGrid>();
        m_ScrollView = list[1].GetComponent<UIScrollView>();
        m_Tag = list[2];
        m_NumLabel = list[3].GetComponent<UILabel>();
        m_AddBtn = list[4];
        m_CloseBtn = list[5];
        m_DownBtn_1 = list[6];
        m_DownBtn_2 = list[7];

        UIEventListener.Get(m_AddBtn).onClick = OnClickAddBtn;
        UIEventListener.Get(m_CloseBtn).onClick = OnClickClose;
        UIEventListener.Get(m_DownBtn_1).onClick = OnClickBtn_1;
        UIEventListener.Get(m_DownBtn_2).onClick = OnClickBtn_2;
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnUIPanelOpen, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnUIPanelClose, HandleOnDisable);
    }

    public void HandleOnEnable(string vStr)
    {
        if (!IsEqualObjName(vStr))
        {
            return;
        }
        InitPanel();
        // Subscribed on each open and removed on close or in Dispose, so Marry_Flush refreshes the
        // list only while the panel is open.
        CEventManager.Instance.RegisterEvent(EEventType.Marry_Flush, InitPanel);
    }
    public void HandleOnDisable(string vStr)
    {
        if (!IsEqualObjName(vStr))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent(EEventType.Marry_Flush, InitPanel);
    }
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnUIPanelOpen, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnUIPanelClose, HandleOnDisable);
    }

    public void InitPanel()
    {
        // Rebuilds from scratch: old rows are destroyed, then one clone per applicant is added,
        // named by that applicant's guid.
        NGUITools.DestroyChildren(m_Grid.transform);
        for (int i = 0; i < GameManager.gameManager.PlayerDataPool.MarryApplyList.Count; i++)
        {
            GameObject g = NGUITools.AddChild(m_Grid.gameObject, m_Tag, true);
            g.name = GameManager.gameManager.PlayerDataPool.MarryApplyList[i].Guid.ToString();
            g.SetActive(true);
            g.transform.Find("Name").GetComponent<UILabel>().text = GameManager.gameManager.PlayerDataPool.MarryApplyList[i].Name;
            // Btn_1 sends Type 3 and Btn_2 sends Type 2, both for this row's guid.
            UIEventListener.Get(g.transform.Find("Btn_1").gameObject).onClick = OnClickFlase;
            UIEventListener.Get(g.transform.Find("Btn_2").gameObject).onClick = OnClickTrue;
        }
        m_Grid.Reposition();
        // Places left are the limit minus the current guest count, so a limit of 20 with 7 guests
        // shows "13".
        m_NumLabel.text = (GameManager.gameManager.PlayerDataPool.HunLiPeopleMaxNum - GameManager.gameManager.PlayerDataPool.MarryBinKeList.Count).ToString();
    }

    public void OnClickClose(GameObject m_Go)
    {
        UIManager.CloseUI(404, true, false, null);
    }

    public void OnClickTrue(GameObject m_GO)
    {
        // The button is a child of its row, and the row's name is the applicant guid that
        // long.Parse reads back.
        m_GO = m_GO.transform.parent.gameObject;
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_BinKeGuanLi_Ask msg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_BinKeGuanLi_Ask();
        msg.Guid = long.Parse(m_GO.name);
        msg.Type = 2;
        NetworkSystem.Instance.SendMessage(msg);
    }

    /// <summary>
    /// Same request as OnClickTrue for the row's guid, with Type 3.
    /// </summary>
    public void OnClickFlase(GameObject m_GO)
    {
        m_GO = m_GO.transform.parent.gameObject;
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_BinKeGuanLi_Ask msg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_BinKeGuanLi_Ask();
        msg.Guid = long.Parse(m_GO.name);
        msg.Type = 3;
        NetworkSystem.Instance.SendMessage(msg);
    }

    public void OnClickBtn_1(GameObject m_Go)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_BinKeGuanLi_Ask msg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_BinKeGuanLi_Ask();
        // Guid -1 with Type 4 names no single applicant; OnClickBtn_2 sends the same form with
        // Type 1.
        msg.Guid = -1;
        msg.Type = 4;
        NetworkSystem.Instance.SendMessage(msg);
    }

    public void OnClickBtn_2(GameObject m_Go)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_BinKeGuanLi_Ask msg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_BinKeGuanLi_Ask();
        msg.Guid = -1;
        msg.Type = 1;
        NetworkSystem.Instance.SendMessage(msg);
    }

    public void OnClickAddBtn(GameObject m_Go)
    {
        // At a limit of 50 or more a tip is shown and nothing is sent.
        if (GameManager.gameManager.PlayerDataPool.HunLiPeopleMaxNum >= 50)
        {
            MessageTipManager.ShowTips(34513);
            return;
        }
        if (GameManager.gameManager.PlayerDataPool.IsHunLiAdd)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_AddWeddingMaxNum_Ask msg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_AddWeddingMaxNum_Ask();
            NetworkSystem.Instance.SendMessage(msg);
        }
        else
        {
            // The box text is dictionary entry 34579 formatted with the value 5.
            string contentText = StrDictionary.GetClientDictionaryString("#{34579}", 5);
            string optionText = StrDictionary.GetClientDictionaryString("#{34580}");
            MessageBoxLogic.OpenOptionOkCancelBox(contentText, null, SrueOpen, null, optionText, NGUIText.Alignment.Left, -1, -1, null, null, true);
        }
    }

    public void SrueOpen(System.Object param)
    {
        // The box hands back its option state as a bool. When it is true, later presses of the add
        // button send at once without the box. The request is sent either way.
        GameManager.gameManager.PlayerDataPool.IsHunLiAdd = (bool)param;
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_AddWeddingMaxNum_Ask msg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_AddWeddingMaxNum_Ask();
        NetworkSystem.Instance.SendMessage(msg);
    }
}

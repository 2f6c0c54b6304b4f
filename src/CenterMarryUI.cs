/*
 * Drives the in-wedding overlay: an experience bar that fills toward 3344, four action buttons,
 * and a red point for pending guest applications. InItPanel sets which buttons show. It reruns on
 * every experience update and every ExitWeddingByServer event. Both of those events are subscribed
 * in HandleOnEnable and removed in HandleOnDisable.
 */
using UnityEngine;
using Shark;

public class CenterMarryUI : ComponentBase
{
    public UIProgressBar UIProgressBar;
    public UILabel m_ExpLabel;
    public GameObject[] Btn_List;
    public UIGrid m_Grid;
    public GameObject m_RedPoint;

    public override void Awake()
    {
        // Holds the four action buttons, bound below in attribute-list order.
        Btn_List = new GameObject[4];
        var list = GetAttrList().m_lstGameObj;

        UIProgressBar = list[0].GetComponent<UIProgressBar>();
        m_ExpLabel = list[1].GetComponent<UILabel>();
        Btn_List[0] = list[2];
        Btn_List[1] = list[3];
        Btn_List[2] = list[4];
        Btn_List[3] = list[5];
        m_Grid = list[6].GetComponent<UIGrid>();
        m_RedPoint = list[7];

        UIEventListener.Get(Btn_List[0].transform.Find("bg").gameObject).onClick = OnClickBaiTang;
        UIEventListener.Get(Btn_List[1].transform.Find("bg").gameObject).onClick = OnClickWuNv;
        UIEventListener.Get(Btn_List[2].transform.Find("bg").gameObject).onClick = OnClickShop;
        UIEventListener.Get(Btn_List[3].transform.Find("bg").gameObject).onClick = OnClickBinKeGuanLi;
        HandleOnEnable(rootObj.name);
		// Starts the bar at 0/3344, which also runs InItPanel once.
		UpdateExp(0);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnUIPanelOpen, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnUIPanelClose, HandleOnDisable);
    }

    public void HandleOnEnable(string vStr)
    {
        if (!IsEqualObjName(vStr))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent<int>(EEventType.Marry_ExpFlush, UpdateExp);
        CEventManager.Instance.RegisterEvent(EEventType.ExitWeddingByServer, UpdateBinkeGuanLiRedPoint);
    }
    public void HandleOnDisable(string vStr)
    {
        if (!IsEqualObjName(vStr))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.Marry_ExpFlush, UpdateExp);
        CEventManager.Instance.UnRegisterEvent(EEventType.ExitWeddingByServer, UpdateBinkeGuanLiRedPoint);
    }

    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnUIPanelOpen, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnUIPanelClose, HandleOnDisable);
    }

    public void InItPanel()
    {
        // The full set shows only when the current wedding is the player's own and HunLiId is not
        // -1. Otherwise only the shop button (Btn_List[2]) stays visible. Without the -1 check,
        // two ids both at -1 would count as the player's own wedding.
        if (GameManager.gameManager.PlayerDataPool.HunLiId == GameManager.gameManager.PlayerDataPool.MyHunLiId && GameManager.gameManager.PlayerDataPool.HunLiId != -1)
        {
            Btn_List[0].SetActive(true);
            Btn_List[1].SetActive(true);
            Btn_List[2].SetActive(true);
            Btn_List[3].SetActive(true);
        }
        else
        {
            Btn_List[0].SetActive(false);
            Btn_List[1].SetActive(false);
            Btn_List[2].SetActive(true);
            Btn_List[3].SetActive(false);
        }
        // Re-lays out the grid after the visibility changes.
        m_Grid.Reposition();
    }

    public void OnClickBaiTang(GameObject m_Go)
    {
        // Sends the request only when the current wedding id matches the player's own; unlike
        // InItPanel, there is no -1 check here.
        if (GameManager.gameManager.PlayerDataPool.HunLiId == GameManager.gameManager.PlayerDataPool.MyHunLiId)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_BaiTang_Ask msg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_BaiTang_Ask();
            NetworkSystem.Instance.SendMessage(msg);
        }
    }

    public void OnClickWuNv(GameObject m_Go)
    {
        UIManager.ShowUI(403, null);
    }

    public void OnClickShop(GameObject m_Go)
    {
        ShopHelper.OpenShopBuyItemById(103050002, null, 0);
    }

    public void OnClickBinKeGuanLi(GameObject m_Go)
    {
        if (GameManager.gameManager.PlayerDataPool.HunLiId == GameManager.gameManager.PlayerDataPool.MyHunLiId)
        {
            UIManager.ShowUI(404, null);
        }
    }

    public void UpdateBinkeGuanLiRedPoint()
    {
        // A null or empty applicant list hides the point. Either way the button layout is then
        // recomputed.
        if (GameManager.gameManager.PlayerDataPool.MarryApplyList != null && GameManager.gameManager.PlayerDataPool.MarryApplyList.Count > 0)
        {
            m_RedPoint.SetActive(true);
        }
        else
        {
            m_RedPoint.SetActive(false);
        }
        InItPanel();
    }

    public void UpdateExp(int value)
    {
		// Only the upper end is clamped: 1672 gives 0.5 and "1672/3344", while 5000 gives 1.0 and
		// "3344/3344".
		if(value > 3344) {
			value = 3344;
		}
        UIProgressBar.value = (float)value / 3344f;
        m_ExpLabel.text = value.ToString() + "/" + 3344.ToString();
        InItPanel();
    }
}

/*
 * Shows every Tab_PoseBase row as an icon in horizontally scrolled pages, with one dot per page.
 * Awake reads the widgets and builds pages and dots once from the table count. Each time this UI
 * is enabled, Refresh fills the pages and the component subscribes to OnPoseUpdate until the
 * matching disable or Dispose. Update turns the panel's scroll offset into a page index to light
 * the matching dot, and ShowTip stores a pose id that OnLinkClick uses to open its achievement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shark;
using UnityEngine;
using Object = UnityEngine.Object;
using ixlavo.hotfix;

public class PoseUILogic : ComponentBase
{
    // 每页显示Icon数量
    public int m_IconCountPerPage = 12;
    public GameObject m_Page;
    public GameObject m_Container;
    public UIPanel m_Panel;

    public GameObject m_PagePoint;
    public GameObject m_PointContainer;
    // 状态提示
    public GameObject m_PoseTip;
    public UISprite m_TipPoseIcon;
    public  UILabel m_TipNameLabel;
    public  UILabel m_TipDescLabel;

    private List<PosePage> m_PageList = new List<PosePage>();
    private List<UIToggle> m_PointList = new List<UIToggle>();
    private int m_nCurrentPage = 0;

    /// <summary>
    /// Id from the last ShowTip call, or -1 until then. It is stored even when the table row is
    /// missing.
    /// </summary>
    private int m_nCurrentLockPoseId = -1;
    // Use this for initialization
    public override void Awake()
    {
        AttributeList attrList = GetAttrList();
        m_PageList = new List<PosePage>();
        m_PointList = new List<UIToggle>();
        m_Page = attrList.m_lstGameObj[0];
        m_Container = attrList.m_lstGameObj[1];
        m_Panel = attrList.m_lstGameObj[2].GetComponent<UIPanel>();
        m_PagePoint = attrList.m_lstGameObj[3];
        m_PointContainer = attrList.m_lstGameObj[4];

        m_PoseTip = attrList.m_lstGameObj[5];
        m_TipPoseIcon = attrList.m_lstGameObj[6].GetComponent<UISprite>();
        m_TipNameLabel = attrList.m_lstLabel[0];
        m_TipDescLabel = attrList.m_lstLabel[1];
        // InitComponents runs before the enable and disable subscriptions, so the pages exist
        // before the first Refresh.
        InitComponents();

        CEventManager.Instance.RegisterEvent<string>(EEventType.OnUIEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnUIDisable, HandleOnDisable);

    }

    public override void Dispose()
    {
        // Passing this object's own name makes HandleOnDisable unsubscribe OnPoseUpdate.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnUIEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnUIDisable, HandleOnDisable);
    }

    private void HandleOnEnable(string str)
    {
        // Enable and disable events for other UIs are ignored through the IsEqualObjName check.
        if (!IsEqualObjName(str))
        {
            return;
        }

        Refresh();
        // Subscribed on each enable and removed on each disable, so pose updates reach the pages
        // between those two events.
        CEventManager.Instance.RegisterEvent(EEventType.OnPoseUpdate, UpdatePose);
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent(EEventType.OnPoseUpdate, UpdatePose);
    }

    public void Refresh()
    {
        InitPoseItems();
        m_PoseTip.SetActive(false);
    }

	public override void Update ()
    {
        // 当前页改变，调整页数显示
        int page = 0;
	    // The page is minus the panel's x offset divided by its width, truncated toward zero. An
	    // offset of -1000 with width 400 gives 2.5, so page 2, and a small positive offset gives
	    // 0.
	    page = (int) (-(m_Panel.transform.localPosition.x/m_Panel.width));
        if (page != m_nCurrentPage)
        {
            m_nCurrentPage = page;
            OnPageChange();
        }
	}

    public void OnClose()
    {
        rootObj.SetActive(false);
    }

    private void InitComponents()
    {
        Dictionary<int, Tab_PoseBase> tabPoseBase = DataInstance<Tab_PoseBase>.Instance.GetData();
        // Example: 25 poses at 12 per page gives 3 pages with 1 item on the last. 24 poses gives 2
        // pages, and the zero remainder becomes a full last page of 12.
        int pageCount = Mathf.CeilToInt((float)tabPoseBase.Count/m_IconCountPerPage);
        int pageLeftItemCount = tabPoseBase.Count % m_IconCountPerPage;
        if (pageLeftItemCount == 0)
        {
            pageLeftItemCount = m_IconCountPerPage;
        }
        // 添加页数指示点
        for (int i =0; i < pageCount; ++i)
        {
            GameObject point = NGUITools.AddChild(m_PointContainer, m_PagePoint);
            point.SetActive(true);
            m_PointList.Add(point.GetComponent<UIToggle>());
        }

        // 添加页
        for (int i= 0; i < pageCount; ++i)
        {
            GameObject pageObj = NGUITools.AddChild(m_Container, m_Page);
            pageObj.SetActive(true);
            var page = CheckAndAddComp<PosePage>(pageObj);
            // Only the last page gets the remainder count.
            if (i == pageCount-1)
            {
                page.Init(this, pageLeftItemCount);
            }
            else
            {
                page.Init(this, m_IconCountPerPage);
            }
            
            m_PageList.Add(page);
        }
    }

    /// <summary>
    /// Fills items in the dictionary's enumeration order, so index 13 goes to page 1, slot 1. The
    /// table must not have grown since InitComponents, because a larger count would index past
    /// m_PageList.
    /// </summary>
    public void InitPoseItems()
    {
        Dictionary<int, Tab_PoseBase>.ValueCollection.Enumerator tabEnum = DataInstance<Tab_PoseBase>.Instance.GetData().Values.GetEnumerator();
        int index = 0;
        while (tabEnum.MoveNext())
        {
            Tab_PoseBase data = tabEnum.Current;
            int pageIndex = index/m_IconCountPerPage;
            int indexInPage = index%m_IconCountPerPage;
            m_PageList[pageIndex].SetItem(indexInPage, data);
            index++;
        }
        SetPage(0);
    }

    void UpdatePose()
    {
        for (int i = 0; i < m_PageList.Count; ++i)
        {
            m_PageList[i].UpdatePose();
        }
    }

    public void OnClick(GameObject go)
    {
        PoseItem item = CheckAndAddComp<PoseItem>(go);
        if (item == null)
        {
            return;
        }

        item.OnItemClick();
    }

    public void OnPageChange()
    {
        SetPage(m_nCurrentPage);
    }

    /// <summary>
    /// Out-of-range indices, including any page past the last dot, are ignored.
    /// </summary>
    private void SetPage(int nIndex)
    {
        if (nIndex < 0 || nIndex >= m_PointList.Count)
        {
            return;
        }
        m_PointList[nIndex].Set(true);
    }

    public void OnLinkClick()
    {
        if (m_nCurrentLockPoseId == -1)
        {
            return;
        }
        Tab_PoseBase data = DataInstance<Tab_PoseBase>.Instance.GetDataById(m_nCurrentLockPoseId);
        if (data == null)
        {
            return;

        }
        // Only poses with an AchievementID other than -1 open UI 16. Its callback passes the first
        // returned object as an int, or -1 when none is returned.
        if (data.AchievementID == -1)
        {
            return;
        }
        UIManager.ShowUI(16, (bSuccess, objs) =>
        {
            CEventManager.Instance.FireEvent<int>(EEventType.OnAchievementDetailOpen, (objs == null || objs.Length == 0) ? -1 : (int)objs[0]);
            
        }, data.AchievementID);
        m_PoseTip.SetActive(false);

    }

    public void ShowTip(Vector3 vPos, int nId)
    {
        m_nCurrentLockPoseId = nId;
        Tab_PoseBase data = DataInstance<Tab_PoseBase>.Instance.GetDataById(nId);
        if (data == null)
        {
            return;
        }
        m_PoseTip.transform.position = vPos;
        m_PoseTip.SetActive(true);
        // 设置tip的内容
        m_TipPoseIcon.spriteName = data.IconPath;
        m_TipNameLabel.text = data.Name;

        // The doubled braces in the format produce a literal "#{" and "}", so UnlockID 5 becomes
        // "#{5}", the key passed to GetClientDictionaryString.
        string sDestWord = string.Format("#{{{0}}}", data.UnlockID);
        m_TipDescLabel.text = StrDictionary.GetClientDictionaryString(sDestWord);
    }

    public void CloseTip()
    {
        m_PoseTip.SetActive(false);
    }
}

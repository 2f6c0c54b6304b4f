/*
 * Builds the hall list of trial-boss copy scenes and keeps its scroll arrows and attempt counter
 * current. Awake binds widgets from the prefab's AttributeList and fills the grid with one
 * BossCopySceneItem per Tab_ShiLianBoss row. It then scrolls to the player's last unlocked entry,
 * sets the shop red point and subscribes to UI enable/disable broadcasts. Those broadcasts add or
 * remove the scroll-lock, team and activity-reset listeners, but only when they name this root
 * object. Each frame, Update shows or hides the left and right arrows from the scroll view's x
 * position. The remaining-attempts label is rebuilt from a packed mission value.
 */
using System.Collections.Generic;
using UnityEngine;
using Shark;
using ixlavo.hotfix;

public class BossCopyScene : ComponentBase
{
    private UIGrid m_CopySceneGrid;
    private UIScrollView m_CopySceneScrollView;
    private GameObject m_CopySceneTypeObj;    // 副本类型预制对象
    private GameObject m_ShopObj;
    private GameObject m_CloseObj;

    private GameObject LeftBtn;
    private GameObject RightBtn;
    private GameObject HelpBtn;
    private GameObject m_ShopRedPoint;
    private UILabel m_CountLabel;
    private UILabel m_CountLable;

    /// <summary>
    /// Scroll-view x bounds: RightMinSize (-7) is the start position that LeftBtnOnclick snaps to,
    /// and LeftMaxSize (-1554) is the far end that RightBtnOnclick snaps to. Update compares the
    /// live x against both.
    /// </summary>
    private int LeftMaxSize = -1554;
    private int RightMinSize = -7;
    /// <summary>
    /// Daily attempt cap. It is both the minuend of the remaining count and the denominator shown
    /// in the label.
    /// </summary>
    private int TotalCount = 3;
    private Tab_ShiLianBoss vBossInfo= null;
    /// <summary>
    /// Restores the declared defaults, so a reused instance starts from the same bounds and with no
    /// boss selected. InitInspector calls it first.
    /// </summary>
    private void InitVariables()
    {
        LeftMaxSize = -1554;
        RightMinSize = -7;
        TotalCount = 3;
        vBossInfo = null;
    }
    private void InitInspector()
    {
        InitVariables();

        // Widget indices below must match the order of the lists on the prefab's AttributeList.
        // Shifting one entry misbinds every later field.
        AttributeList attrList = rootTransform.GetComponent<AttributeList>();

        // GameObject
        List<GameObject> objs = attrList.m_lstGameObj;
        m_CopySceneGrid = objs[0].GetComponent<UIGrid>();
        m_CopySceneScrollView = objs[1].GetComponent<UIScrollView>();
        m_CopySceneTypeObj = objs[2];
        m_ShopObj = objs[3];
        m_CloseObj = objs[4];
        LeftBtn = objs[5];
        RightBtn = objs[6];
        HelpBtn = objs[7];
        m_ShopRedPoint = objs[8];

        //Label
        List<UILabel> lables = attrList.m_lstLabel;
        m_CountLabel = lables[0];
        m_CountLable = lables[1];

        // Button
        List<UIButton> btns = attrList.m_lstUIButton;
        // Five buttons are wired here: close, left arrow, right arrow, help and shop, in list
        // order.
        btns[0].onClick.Add(new EventDelegate(CloseBtn1));
        btns[1].onClick.Add(new EventDelegate(LeftBtnOnclick));
        btns[2].onClick.Add(new EventDelegate(RightBtnOnclick));
        btns[3].onClick.Add(new EventDelegate(OnClickHelp));
        btns[4].onClick.Add(new EventDelegate(OpenShopBtn));

    }
    public override void Dispose()
    {
        // Calling the disable handler with its own name first drops the per-enable listeners. The
        // enable/disable subscriptions themselves are removed afterwards, so no handler remains
        // bound to this disposed component.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnGetUIEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnGetUIDisable, HandleOnDisable);

        var attrList = rootObj.GetComponent<AttributeList>();
        for (int i = 0; i < 4; i++)
        {
            Utils.RemoveButtonOnClickEnvent(attrList.m_lstUIButton[i]);
        }

        m_CopySceneGrid = null;
        m_CopySceneScrollView = null;
        m_CopySceneTypeObj = null;
        m_ShopObj = null;
        m_CloseObj = null;
        LeftBtn = null;
        RightBtn = null;
        HelpBtn = null;
        m_ShopRedPoint = null;
        m_CountLabel = null;
        m_CountLable = null;
    }

    public override void Awake()
    {
        InitInspector();
        InitCopySceneInfo();
        InitRedPoint();
        // The per-enable listeners are registered directly here because the enable broadcast is
        // only subscribed on the following lines.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnGetUIEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnGetUIDisable, HandleOnDisable);
    }
    public override void Update()
    {
        // After Dispose the scroll view is null and the frame update does nothing.
        if (m_CopySceneScrollView == null)
            return;
        // Example: x = 0 is at or past -7, so only the right arrow shows. x = -1600 is at or past
        // -1554, so only the left arrow shows. x = -800 lies between the bounds and shows both.
        if (m_CopySceneScrollView.transform.localPosition.x >= RightMinSize)
        {
            LeftBtn.SetActive(false);
            RightBtn.SetActive(true);
            return;
        }
        if (m_CopySceneScrollView.transform.localPosition.x <= LeftMaxSize)
        {
            LeftBtn.SetActive(true);
            RightBtn.SetActive(false);
            return;
        }
        LeftBtn.SetActive(true);
        RightBtn.SetActive(true);
    }
    private void HandleOnEnable(string str)
    {
        // Enable/disable events carry a UI name. Any other UI's name is ignored, so other windows
        // do not toggle these listeners.
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.RegisterEvent<bool>(EEventType.CopySceneScrollViewEnable, SetScrollViewEnable);
        CEventManager.Instance.RegisterEvent(EEventType.OnGetShowTeamInfo, ShowTeamInfo);
        CEventManager.Instance.RegisterEvent(EEventType.OnGetShowTeamPlatform, ShowTeamPlatform);
        CEventManager.Instance.RegisterEvent(EEventType.OnGetResetActivity, UpdateActivityNum);
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.CopySceneScrollViewEnable, SetScrollViewEnable);
        CEventManager.Instance.UnRegisterEvent(EEventType.OnGetShowTeamInfo, ShowTeamInfo);
        CEventManager.Instance.UnRegisterEvent(EEventType.OnGetShowTeamPlatform, ShowTeamPlatform);
        CEventManager.Instance.UnRegisterEvent(EEventType.OnGetResetActivity, UpdateActivityNum);
    }

    public void InitRedPoint()
    {
        if (GameManager.gameManager.UpAndRedPointManager.CheckCopySceneShop())
            m_ShopRedPoint.SetActive(true);
        else
            m_ShopRedPoint.SetActive(false);
    }

    /// <summary>
    /// Jumps to the start. The clip offset is always the negated position (x = -7 gives offset 7),
    /// so the clipped window moves opposite the panel and the same content stays visible inside it.
    /// </summary>
    public void LeftBtnOnclick()
    {
        LeftBtn.SetActive(false);
        RightBtn.SetActive(true);
        m_CopySceneScrollView.transform.localPosition = new Vector3(RightMinSize, 0, 0);
        m_CopySceneScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(-RightMinSize, 0);
    }
    public void RightBtnOnclick()
    {
        LeftBtn.SetActive(true);
        RightBtn.SetActive(false);
        m_CopySceneScrollView.transform.localPosition = new Vector3(LeftMaxSize, 0, 0);
        m_CopySceneScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(-LeftMaxSize, 0);
    }
    public void SignTypeBtnOnClick(GameObject nObj)
    {

    }
    //打开游戏邀请界面
    public void ShowTeamPlatform()
    {
        UIManager.ShowUI(UIInfo.TeamRoot, TeamRootUILogic.ShowPlatformUI);
    }
    public void ShowTeamInfo()
    {
        UIManager.ShowUI(UIInfo.TeamRoot);
    }
    private void InitCopySceneInfo()
    {
        // Existing children are removed first, so repeated calls do not duplicate entries.
        NGUITools.DestroyChildren(m_CopySceneGrid.transform);
        var copySceneList = GetCopySceneList();
        // The loop leaves copySceneLast at the index of the last entry in list order whose
        // LevelLimit is at most the player level. It stays 0 if none qualify or the list is empty.
        int level = GameManager.gameManager.PlayerDataPool.AttrData.Level;
        int copySceneLast = 0;
        if (copySceneList.Count > 0)
        {
            for (int i = 0; i < copySceneList.Count; i++)
            {
                if (level >= copySceneList[i].LevelLimit)
                {
                    copySceneLast = i;
                }
                var obj = NGUITools.AddChild(m_CopySceneGrid.gameObject, m_CopySceneTypeObj);
                CheckAndAddComp<BossCopySceneItem>(obj);
                ComponetFactory.Inst.GetComponent<BossCopySceneItem>(obj).InitItem(copySceneList[i], copySceneList[i].ID);
            }
        }
        // Example with 10 entries: a last unlocked index of 0 or 1 scrolls to the start, and 7 or
        // more (Count - 3) scrolls to the end. Index 4 sets the clip offset to 3 × 220 = 660 and
        // the x position to -660. An empty list also lands at the start.
        if (copySceneLast <= 1)
            LeftBtnOnclick();
        else if (copySceneLast >= copySceneList.Count -3)
            RightBtnOnclick();
        else
        {
            m_CopySceneScrollView.GetComponent<UIPanel>().clipOffset = new Vector2((copySceneLast-1) * 220, 0);
            m_CopySceneScrollView.gameObject.transform.localPosition = new Vector3(-(copySceneLast - 1) * 220, 0);
        }
        UpdateActivityNum();
    }

    public void UpdateActivityNum()
    {
        if (m_CountLabel == null)
            return;
        // The mission value packs two numbers. Division by 1000 gives the refresh id, and the
        // remainder is the attempts used. Example: 1002 gives id 1 and 2 used. If CheckRefreshTime
        // still returns 1, the remaining count is 3 - 2 = 1. If it returns another id, the stored
        // count is stale and 0 used is assumed.
        int dataId = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_Boss_Copy_ID) / 1000;
        int freetimes;
        //判断配置有没有修改（时间）
        if (TimeCheckHelp.CheckRefreshTime(dataId, ERefreshType.ERT_EveryDayFiveTime) == dataId)
        {
            freetimes = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_Boss_Copy_ID) % 1000;
        }
        else
        {
            freetimes = 0;
        }

        // Used counts above the cap would give a negative remainder, so it is clamped to 0.
        int residue = TotalCount - freetimes;
        if (residue < 0)
        {
            residue = 0;
        }
        string colorstring = "";
        // An NGUI colour tag is prefixed to the number only when no attempts remain.
        if (residue <= 0)
        {
            colorstring = "[ff0a0a]";
        }
        m_CountLabel.text = Utils.GetClientDictionaryString_WithNameSex("#{97001}", colorstring + residue, TotalCount);
    }

    public void OnClickHelp()
    {
        // Dictionary text holds the two characters backslash-n, which are turned into real line
        // breaks before display.
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{8564}").Replace("\\n","\n"), StrDictionary.GetClientDictionaryString("#{8567}"), NGUIText.Alignment.Left);
    }

    /// <summary>
    /// Reached through the CopySceneScrollViewEnable event, or directly from OpenShopBtn. False
    /// locks the hall while a popup is over it. True unlocks it. Every grid child, and the shop,
    /// close, arrow and help objects, must carry a Collider.
    /// </summary>
    private void SetScrollViewEnable(bool bEnable)
    {
        if (m_CopySceneScrollView == null)
            return;

        m_CopySceneScrollView.enabled = bEnable;
        for (int i = 0; i < m_CopySceneGrid.GetChildList().Count; i++)
        {
            m_CopySceneGrid.GetChildList()[i].GetComponent<Collider>().enabled = bEnable;
        }
        m_ShopObj.GetComponent<Collider>().enabled = bEnable;
        m_CloseObj.GetComponent<Collider>().enabled = bEnable;
        LeftBtn.GetComponent<Collider>().enabled = bEnable;
        RightBtn.GetComponent<Collider>().enabled = bEnable;
        HelpBtn.GetComponent<Collider>().enabled = bEnable;
    }

    public void CloseBtn1()
    {
        UIManager.CloseUI(UIInfo.CopySceneHallUI);
        // 播放音效
        GameManager.gameManager.SoundManager.PlaySoundEffect(22002, 1);
    }

    public void OpenShopBtn()
    {
        // 播放音效
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);

        // The shop-visit flag is set in the player data pool, and the red point is hidden here
        // without re-running the shop check.
        GameManager.gameManager.PlayerDataPool.IsGotoCopySceneShops = true;
        m_ShopRedPoint.SetActive(false);

        // 禁止点击
        SetScrollViewEnable(false);
        // The hall was locked just above, before the shop UI opens over it.
        UIManager.ShowUI(UIInfo.CopySceneShopUI);
    }

    /// <summary>
    /// 获取副本活动指定班列表
    /// </summary>
    /// <returns></returns>
    private List<Tab_ShiLianBoss> GetCopySceneList()
    {
        // Rows are copied in whatever order the table enumerates them. The scroll positioning in
        // InitCopySceneInfo treats that order as list position.
        List<Tab_ShiLianBoss> list = new List<Tab_ShiLianBoss>();
        foreach (var kvp in DataInstance<Tab_ShiLianBoss>.Instance.GetData())
        {
            Tab_ShiLianBoss item = kvp.Value;
            list.Add(item);
        }
        return list;
    }
}

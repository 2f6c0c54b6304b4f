/*
 * Shows the player's FuLiDaTing entries as a grid of FuLiDaTingUnit rows, with a toggle between a
 * bind-YuanBao mode and a free mode. Awake binds the inspector references and clears both check
 * marks. It then subscribes to data updates and replays the last saved toggle choice, which
 * performs the first build. Each toggle handler rebuilds the grid through SetContent and writes
 * the choice back to the shared player data, so reopening the panel restores it. While the panel
 * is enabled, SetContent also reruns on every GE_UPDATE_FULIDATING_DATA event.
 */
using System;
using System.Collections.Generic;
using Games.GlobeDefine;
using Games.Item;
using Shark;
using UnityEngine;

public class FuLiDaTingPanel : ComponentBase                     // 福利大厅
{
    public override void Awake()
    {
        this.InitInspector();
        // Both check marks must start hidden. The toggle handlers only act when their own check is
        // not yet active, so Start's replayed click would otherwise do nothing and the grid would
        // stay empty.
        this.m_BindYuanBaoGo.transform.Find("Check").gameObject.SetActive(false);
        this.m_FreeGo.transform.Find("Check").gameObject.SetActive(false);
        // Called directly because the hotfix enable event for this object may already have fired
        // before these listeners existed. IsEqualObjName passes here because it is given this
        // panel's own root name.
        this.HandleOnEnable(base.rootObj.name);
        this.Start();
        CEventManager.Instance.RegisterEvent<string>(EEventType.GE_HOTFIX_UI_ENABLE, new MyEventHandler<string>(this.HandleOnEnable));
        CEventManager.Instance.RegisterEvent<string>(EEventType.GE_HOTFIX_UI_DISABLE, new MyEventHandler<string>(this.HandleOnDisable));
    }

    /// <summary>
    /// The list indices must match the order set in the AttributeList on the prefab. Grid, unit
    /// prefab and the two toggle roots come from objects 0 to 3. Buttons 0 to 3 are close, help,
    /// bind-YuanBao and free.
    /// </summary>
    private void InitInspector()
    {
        AttributeList attrList = this.GetAttrList();
        List<GameObject> m_lstGameObj = attrList.m_lstGameObj;
        List<UIButton> m_lstUIButton = attrList.m_lstUIButton;
        this.m_Grid = m_lstGameObj[0].GetComponent<UIGrid>();
        this.m_FuLiDaTingUnitPrefab = m_lstGameObj[1];
        this.m_BindYuanBaoGo = m_lstGameObj[2];
        this.m_FreeGo = m_lstGameObj[3];
        m_lstUIButton[0].onClick.Add(new EventDelegate(new EventDelegate.Callback(this.OnCloseBtnClick)));
        m_lstUIButton[1].onClick.Add(new EventDelegate(new EventDelegate.Callback(this.OnHelpBtnClick)));
        m_lstUIButton[2].onClick.Add(new EventDelegate(new EventDelegate.Callback(this.OnClickBindYuanBaoTake)));
        m_lstUIButton[3].onClick.Add(new EventDelegate(new EventDelegate.Callback(this.OnClickFreeTake)));
    }

    /// <summary>
    /// Replays the last saved choice through the click handlers, so the selection and the first
    /// build go through the same path as a user click. Any value other than BindYuanBao falls back
    /// to free mode.
    /// </summary>
    private void Start()
    {
        if (this.FuLiDaTingData.LastSelect == FuLiDaTingData.LastSelectType.BindYuanBao)
        {
            this.OnClickBindYuanBaoTake();
        }
        else
        {
            this.OnClickFreeTake();
        }
    }

    /// <summary>
    /// Events carry an object name. Only the one naming this panel's root switches the data-update
    /// subscription on.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (!base.IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent(EEventType.GE_UPDATE_FULIDATING_DATA, new MyEventHandler(this.SetContent));
    }

    private void HandleOnDisable(string str)
    {
        if (!base.IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent(EEventType.GE_UPDATE_FULIDATING_DATA, new MyEventHandler(this.SetContent));
    }

    /// <summary>
    /// Runs the disable path with its own name so the data-update subscription is removed along
    /// with the two hotfix listeners.
    /// </summary>
    public override void Dispose()
    {
        this.HandleOnDisable(base.rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.GE_HOTFIX_UI_ENABLE, new MyEventHandler<string>(this.HandleOnEnable));
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.GE_HOTFIX_UI_DISABLE, new MyEventHandler<string>(this.HandleOnDisable));
    }

    /// <summary>
    /// Destroys every existing row, then adds them in two passes. The first pass adds entries whose
    /// mission flag is not set, and the second adds those whose flag is set, so unclaimed rows come
    /// first. For example, with entries A(set), B(unset), C(unset) the order becomes B, C, A. An
    /// empty list leaves the grid empty.
    /// </summary>
    private void SetContent()
    {
        int count = this.FuLiDaTingData.FuLiDataList.Count;
        List<Tab_FuLiDaTing> fuLiDataList = this.FuLiDaTingData.FuLiDataList;
        NGUITools.DestroyChildren(this.m_Grid.transform);
        for (int i = 0; i < count; i++)
        {
            Tab_FuLiDaTing tab_FuLiDaTing = fuLiDataList[i];
            if (!GameManager.gameManager.MissionManager.Missions.GetMissionFlagById((EMissionFlagId)tab_FuLiDaTing.MFId))
            {
                GameObject unitObject = NGUITools.AddChild(this.m_Grid.gameObject, this.m_FuLiDaTingUnitPrefab, true);
                FuLiDaTingUnit fuLiDaTingUnit = base.CheckAndAddComp<FuLiDaTingUnit>(unitObject, true, null);
                // Every row gets the current mode, so b_IsBindYuanBaoTake must be set before this
                // method runs.
                fuLiDaTingUnit.SetContent(tab_FuLiDaTing, this.b_IsBindYuanBaoTake);
            }
        }
        for (int j = 0; j < count; j++)
        {
            Tab_FuLiDaTing tab_FuLiDaTing = fuLiDataList[j];
            if (GameManager.gameManager.MissionManager.Missions.GetMissionFlagById((EMissionFlagId)tab_FuLiDaTing.MFId))
            {
                GameObject unitObject = NGUITools.AddChild(this.m_Grid.gameObject, this.m_FuLiDaTingUnitPrefab, true);
                FuLiDaTingUnit fuLiDaTingUnit = base.CheckAndAddComp<FuLiDaTingUnit>(unitObject, true, null);
                fuLiDaTingUnit.SetContent(tab_FuLiDaTing, this.b_IsBindYuanBaoTake);
            }
        }
        // Reposition lays out the newly added children in the grid.
        this.m_Grid.Reposition();
    }

    public void OnCloseBtnClick()
    {
        UIManager.CloseUI(387, true, false, null, new object[0]);
    }

    public void OnHelpBtnClick()
    {
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{59001}", new object[0]).Replace("\\n", "\n"), StrDictionary.GetClientDictionaryString("#{59000}", new object[0]), NGUIText.Alignment.Left);
    }

    public void OnClickBindYuanBaoTake()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        // The guard makes a second click on the already selected option do nothing except play the
        // sound, with no rebuild.
        if (!this.m_BindYuanBaoGo.transform.Find("Check").gameObject.activeSelf)
        {
            this.m_BindYuanBaoGo.transform.Find("Check").gameObject.SetActive(true);
            this.m_FreeGo.transform.Find("Check").gameObject.SetActive(false);
            // The flag is set before SetContent because the rows read it while they are being
            // built.
            this.b_IsBindYuanBaoTake = true;
            this.SetContent();
            // Saved in PlayerDataPool, which lives outside this panel, so Start can restore it
            // next time.
            this.FuLiDaTingData.LastSelect = FuLiDaTingData.LastSelectType.BindYuanBao;
        }
    }

    public void OnClickFreeTake()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        if (!this.m_FreeGo.transform.Find("Check").gameObject.activeSelf)
        {
            this.m_BindYuanBaoGo.transform.Find("Check").gameObject.SetActive(false);
            this.m_FreeGo.transform.Find("Check").gameObject.SetActive(true);
            this.b_IsBindYuanBaoTake = false;
            this.SetContent();
            this.FuLiDaTingData.LastSelect = FuLiDaTingData.LastSelectType.Free;
        }
    }

    /// <summary>
    /// Reads through to the global player data on each access, so the panel and its event handlers
    /// always see the same instance.
    /// </summary>
    private FuLiDaTingData FuLiDaTingData
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool.FuLiDaTing;
        }
    }

    private UIGrid m_Grid;

    private GameObject m_FuLiDaTingUnitPrefab;

    private GameObject m_BindYuanBaoGo;

    private GameObject m_FreeGo;

    /// <summary>
    /// True in bind-YuanBao mode and false in free mode. Passed to every row on each rebuild.
    /// </summary>
    private bool b_IsBindYuanBaoTake;
}

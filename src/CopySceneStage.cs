/*
 * Chooses which single stage panel to show for the player's current copy scene. Awake finds each
 * panel under the root, attaches its logic component, then listens for part open and close
 * notices. When a notice names this root, the update events are hooked up and the panel choice is
 * made at once. UpdateCopySceneStage hides the panels through CloseAllPanel and turns one back on,
 * picked from the copy scene ID, the scene class ID and the copy scene table row. SetJuHunPanel
 * forces the JuHun panel on, and Dispose removes both the update listeners and the part listeners.
 */
using UnityEngine;
using Shark;
using System.Linq;
public class CopySceneStage : ComponentBase {
    private MoneyCopySceneStageUILogic MoneyCopyScenePanel;
    private GameObject ExpCopyScenePanel;
    private GameObject BrawlCopyScenePanel;
    private ArtifactCopySceneStateUILogic ArtifactCopyScenePanel;
    private GameObject MoNengFeiXuPanel;
    private GameObject XiLianFuBenPanel;
    private GuildDefenceBattleLogic GuildDefenePanel;
    private GuildBattlePointUILogic GuildBattlePanel;
    private GameObject TowerStagePanel;
    private GameObject PrisonStagePanel;
    private JuHunSceneStageLogic JuHunStagePanel;
    private GameObject HuanTianShenDianPanel;
    private GameObject SealCopyScenePanel;
    private GameObject ShenWangYouLeChangPanel;

    public override void Awake()
    {
        InitAttr();
        // Called with the root's own name so the update listeners are hooked and the panel is
        // chosen straight away, without waiting for an OpenUIWithPart notice.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OpenUIWithPart, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.CloseUIWithPart, HandleOnDisable);
    }

    private void InitAttr()
    {
        // Each Find must succeed, because a missing child makes .gameObject throw. Panels driven
        // later through rootObj, OnEnable or SetRootObjActive are kept as their logic component;
        // the rest are kept as GameObjects.
        MoneyCopyScenePanel = CheckAndAddComp<MoneyCopySceneStageUILogic>(rootTransform.Find("MoneyCopyScenePanel").gameObject, true);
        ExpCopyScenePanel = rootTransform.Find("ExpCopyScenePanel").gameObject;
        CheckAndAddComp<ExpCopySceneStageUILogic>(ExpCopyScenePanel, true);
        BrawlCopyScenePanel = rootTransform.Find("BrawlCopyScenePanel").gameObject;
        CheckAndAddComp<BrawlCopySceneStageUILogic>(BrawlCopyScenePanel, true);
        ArtifactCopyScenePanel = CheckAndAddComp<ArtifactCopySceneStateUILogic>(rootTransform.Find("ArtifactCopyScenePanel").gameObject, true); ;
        MoNengFeiXuPanel = rootTransform.Find("MoNengFeiXuStagePanel").gameObject;
        XiLianFuBenPanel = rootTransform.Find("XiLianFuBenPanel").gameObject;
        GuildDefenePanel = CheckAndAddComp<GuildDefenceBattleLogic>(rootTransform.Find("GuildDefenceBattle").gameObject, true);
        GuildBattlePanel = CheckAndAddComp<GuildBattlePointUILogic>(rootTransform.Find("GuildBattlePanel").gameObject, true);
        TowerStagePanel = rootTransform.Find("TowerStagePanel").gameObject;
        // Looked up under the root's parent, so this panel is a sibling of the root rather than a
        // child.
        PrisonStagePanel = rootTransform.parent.Find("PrisonStagePanel").gameObject;
        JuHunStagePanel = CheckAndAddComp<JuHunSceneStageLogic>(rootTransform.Find("JuHunStagePanel").gameObject, true);
        HuanTianShenDianPanel = rootTransform.Find("HuanTianShenDianStagePanel").gameObject;
        SealCopyScenePanel = rootTransform.Find("SealCopyScenePanel").gameObject;
        CheckAndAddComp<SealCopySceneStageUILogic>(SealCopyScenePanel, true);
        ShenWangYouLeChangPanel = rootTransform.Find("ShenWangYouLeChang").gameObject;
        CheckAndAddComp<ShenWangYouLeChangStagePanel>(ShenWangYouLeChangPanel, true);

        CheckAndAddComp<XiLianFuBenStageUILogic>(XiLianFuBenPanel, true); ;
        CheckAndAddComp<MoNengFeixuStageUILogic>(MoNengFeiXuPanel, true);
        CheckAndAddComp<HuanTianShenDianUILogic>(HuanTianShenDianPanel, true);
        CheckAndAddComp<TowerStagePanel>(this.TowerStagePanel, true);
    }

    private void HandleOnEnable(string str)
    {
        // Open and close notices are broadcast for any UI part; only the one naming this root goes
        // on.
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent(EEventType.UpdateCopySceneStage, UpdateCopySceneStage);
        CEventManager.Instance.RegisterEvent(EEventType.UpdateJuHunPanel, SetJuHunPanel);
        // Refreshes right after subscribing so the shown panel matches the current scene.
        UpdateCopySceneStage();
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateCopySceneStage, UpdateCopySceneStage);
        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateJuHunPanel, SetJuHunPanel);
    }

    private void UpdateCopySceneStage()
    {
        // Every refresh starts from the panels hidden by CloseAllPanel, so at most one of them is
        // on when this returns.
        CloseAllPanel();
        int copyScendId = GameManager.gameManager.PlayerDataPool.CopySceneId;
        int classId = GameManager.gameManager.PlayerDataPool.CurSceneClassId;
        Tab_CopySceneLimit tabCopySceneLimit = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(copyScendId);
        // Checks run in a fixed order and the first match wins: the type 9 table check, then copy
        // scene 958, then class 101, then class 100, then the ID chain below. A missing table row
        // just skips this first check.
        if (tabCopySceneLimit != null && tabCopySceneLimit.CopySceneType == 9)
        {
            ExpCopyScenePanel.SetActive(true);
            return;
        }

        if(copyScendId == 958)
        {
            JuHunStagePanel.rootObj.SetActive(true);
            JuHunStagePanel.OnEnable();
            return;
        }
        //gvg竞技点玩法
        if (classId == 101)
        {
            GuildBattlePanel.rootObj.SetActive(true);
            GuildBattlePanel.OnEnable();
            return;
        }
        //gvg 守卫战玩法
        if (classId == 100)
        {
            // Class 100 takes the screen only while the guild defence battle is open; otherwise
            // control falls through to the copy scene ID chain.
            if (GameManager.gameManager.GuildManager.GuildDefenceBattle.IsOpen)
            {
                GuildDefenePanel.rootObj.SetActive(true);
                GuildDefenePanel.OnEnable();
                return;
            }
        }

        if(copyScendId == 702)
        {
            // 重置为经验副本显示
            ExpCopyScenePanel.SetActive(true);
        }
        else if(copyScendId == 60)
        {
            BrawlCopyScenePanel.SetActive(true);
        }
        else if (copyScendId == DataInstance<Tab_ArtifactBase>.Instance.GetData().First().Value.CopySceneID)
        {
            ArtifactCopyScenePanel.SetRootObjActive(true);
        }
        else if (copyScendId == 703)
        {
            MoNengFeiXuPanel.SetActive(true);
        }
        else if (copyScendId == 300)
        {
            XiLianFuBenPanel.SetActive(true);
        }
        else if (copyScendId == 100)
        {
            TowerStagePanel.SetActive(true);
        }
        else if(classId >= 160 && classId <= 170)
        {
        }
        else if (copyScendId == 11014)
        {
            // Reached only when the class ID is outside 160 to 170 inclusive, since that range
            // ends the chain with the panels left hidden. Scene IDs tested earlier still win, e.g.
            // class 165 with copy scene 60 still shows the brawl panel.
            SealCopyScenePanel.SetActive(true);
        }
        else if (copyScendId == 1210)
        {
            ShenWangYouLeChangPanel.SetActive(true);
        }
        else
        {   
            //金币副本玩法
            MoneyCopyScenePanel.rootObj.SetActive(true);
            // Fallback for any scene not matched above: the money panel is shown and its OnEnable
            // is called by hand to refresh it.
            MoneyCopyScenePanel.OnEnable();
        }
    }

    private void SetJuHunPanel()
    {
        // Unlike the JuHun branch of UpdateCopySceneStage, this path calls InitName instead of
        // OnEnable.
        CloseAllPanel();
        JuHunStagePanel.rootObj.SetActive(true);
        JuHunStagePanel.InitName();    
    }

    /// <summary>
    /// PrisonStagePanel is not hidden here, so once shown it stays
    /// visible across scene updates.
    /// </summary>
    void CloseAllPanel()
    {
        MoneyCopyScenePanel.rootObj.SetActive(false);
        ExpCopyScenePanel.SetActive(false);
        BrawlCopyScenePanel.SetActive(false);
        ArtifactCopyScenePanel.SetRootObjActive(false);
        MoNengFeiXuPanel.SetActive(false);
        GuildDefenePanel.rootObj.SetActive(false);
        XiLianFuBenPanel.SetActive(false);
        GuildBattlePanel.rootObj.SetActive(false);
        TowerStagePanel.SetActive(false);
        JuHunStagePanel.rootObj.SetActive(false);
        HuanTianShenDianPanel.SetActive(false);
        SealCopyScenePanel.SetActive(false);
        ShenWangYouLeChangPanel.SetActive(false);
    }

    public override void Dispose()
    {
        // Reuses the close handler with the root's own name to drop the update listeners before
        // the part listeners themselves are removed.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OpenUIWithPart, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.CloseUIWithPart, HandleOnDisable);
    }
}

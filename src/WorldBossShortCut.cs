/*
 * Hosts five stage panels taken from AttributeList slots 0 to 4 and activates one of them for the
 * current scene class. Awake builds the panels and calls OnEnable, which runs Init: all panels are
 * hidden, one is chosen by scene id and activated, then CloseCameraMask is fired. SelectWorldBoss
 * and SetMoXiangYaTimeLabel forward to whichever panel's root is active, while ClearEffect hides
 * the effect on every panel that has one.
 */
using UnityEngine;
using Shark;

public class WorldBossShortCut : ComponentBase
{
    public WorldBossStageUILogic        WorldBossPanel;
    public MoXiangYaStageUILogic        MoXiangYaPanel;
    public YiLuoZhanJingStageUILogic    YiLuoZhanJingPanel;
    public ShenShiKuangMaiStageUILogic  ShenShiKuangMaiPanel;
    private QianFaMoKuStageUILogic  QianFaMoKuPanel;
	public override void Awake()
	{
        AttributeList attrList = rootObj.GetComponent<AttributeList>();
        WorldBossPanel = CheckAndAddComp<WorldBossStageUILogic>(attrList.m_lstGameObj[0]);
        MoXiangYaPanel = CheckAndAddComp<MoXiangYaStageUILogic>(attrList.m_lstGameObj[1]);
        YiLuoZhanJingPanel = CheckAndAddComp<YiLuoZhanJingStageUILogic>(attrList.m_lstGameObj[2]);
        ShenShiKuangMaiPanel = CheckAndAddComp<ShenShiKuangMaiStageUILogic>(attrList.m_lstGameObj[3]);
        QianFaMoKuPanel = CheckAndAddComp<QianFaMoKuStageUILogic>(attrList.m_lstGameObj[4]);

        OnEnable();

	}
    public override void Dispose()
    {
        WorldBossPanel = null;
        MoXiangYaPanel = null;
        YiLuoZhanJingPanel = null;
        ShenShiKuangMaiPanel = null;
        QianFaMoKuPanel = null;

    }
    public void OnEnable()
    {
        Init();
    }
    
    private void Init()
    {
        // ClearAllPanel also calls WorldBossPanel.OnDisable, which empties that panel's
        // countdown-label list before it may be rebuilt.
        ClearAllPanel();
        int nScene=GameManager.gameManager.PlayerDataPool.CurSceneClassId;
        // The checks run in this order, so a scene that matches several tests gets the first
        // matching panel; a scene that matches none falls to the world boss panel.
        if (IsShowMoXiangYaStage(nScene))
        {
            MoXiangYaPanel.SetRootObjActive(true);
        }
        else if (IsYiLuoZhanJing(nScene))
        {
            // The root is activated before OnEnable because the panel's Init returns early while
            // its root is inactive.
            YiLuoZhanJingPanel.rootObj.SetActive(true);
            YiLuoZhanJingPanel.OnEnable();
        }
        else if (ixlavo.hotfix.Utils.IsInShenShiKuangMai(nScene))
        {
            ShenShiKuangMaiPanel.rootObj.SetActive(true);
            ShenShiKuangMaiPanel.OnEnable();
        }
        else if (nScene == 601)
        {
            QianFaMoKuPanel.rootObj.SetActive(true);
        }
        else
        {
            // Same ordering applies here: WorldBossStageUILogic.Init returns at once while its
            // root is inactive.
            WorldBossPanel.rootObj.SetActive(true);
            WorldBossPanel.OnEnable();    
        }
        // WorldBossStageUILogic registers its Init on this event, so the world boss list is built
        // again after the switch.
        CEventManager.Instance.FireEvent(EEventType.CloseCameraMask);
    }

    private bool IsShowMoXiangYaStage(int nScene)
    {
        if (ixlavo.hotfix.Utils.IsInMoXiangYa(nScene))
        {
            return true;
        }
        if (nScene == 115)
        {
            return true;
        }
        if (nScene == 118)
        {
            return true;
        }
        return false;
    }

    private bool IsYiLuoZhanJing(int nScene)
    {
        if (nScene == 500)
        {
            return true;
        }
        if (nScene == 501)
        {
            return true;
        }
        if (nScene == 502)
        {
            return true;
        }        
        return false;
    }

    public void SelectWorldBoss(int nWorldBossId)
    {
        // Only the active panel receives the highlight; when the YiLuoZhanJing or ShenShiKuangMai
        // panel is shown, the call does nothing.
        if (MoXiangYaPanel.rootObj.activeSelf == true)
        {
            MoXiangYaPanel.SetEffect(nWorldBossId);
        }
        else if (WorldBossPanel.rootObj.activeSelf == true)
        {
            WorldBossPanel.SetEffect(nWorldBossId);                       
        }
        else if (QianFaMoKuPanel.rootObj.activeSelf == true)
        {
            QianFaMoKuPanel.SetEffect();
        }
    }

    private void ClearAllPanel()
    {
        WorldBossPanel.rootObj.SetActive(false);
        WorldBossPanel.OnDisable();
        MoXiangYaPanel.rootObj.SetActive(false);
        YiLuoZhanJingPanel.rootObj.SetActive(false);
        QianFaMoKuPanel.rootObj.SetActive(false);
        ShenShiKuangMaiPanel.rootObj.SetActive(false);

    }

    public void ClearEffect()
    {
        // Unlike SelectWorldBoss, this hides the effect on all three panels that have one,
        // whichever is active; the null checks cover calls made after Dispose.
        if (WorldBossPanel != null)
        {
          WorldBossPanel.EffectRoot.gameObject.SetActive(false);
        }
        if (MoXiangYaPanel != null)
        {
            MoXiangYaPanel.EffectRoot.gameObject.SetActive(false);
        }

        if (QianFaMoKuPanel != null)
        {
            QianFaMoKuPanel.EffectRoot.gameObject.SetActive(false);
        }
       
    }

    public void SetMoXiangYaTimeLabel(long lTime)
    {
        // Only the three panels listed take a leave time; when the world boss or QianFaMoKu panel
        // is active, lTime is dropped.
        if (MoXiangYaPanel.rootObj.activeSelf == true)
        {               
            MoXiangYaPanel.InitLeaveTime(lTime);        
        }
        else if (YiLuoZhanJingPanel.rootObj.activeSelf == true)
        {               
            YiLuoZhanJingPanel.InitLeaveTime(lTime);                
        }
        else if (ShenShiKuangMaiPanel.rootObj.activeSelf == true)
        {
            ShenShiKuangMaiPanel.InitLeaveTime(lTime);
        }
    }
   
}

/*
 * Drives a dungeon stage panel that shows a point progress bar, a countdown to the dungeon's end
 * and the world bosses of the current scene. Awake binds widgets by index, builds one effect under
 * EffectRoot and subscribes to scene-point and world-boss events. Enable and disable notifications
 * for this panel drop those handlers or subscribe them again. Init rebuilds the boss rows, the bar
 * and the end-time panel. Update ticks the end-time label and the respawn labels that
 * ResetBossUnit records in m_TimeDic. Clicking a row sends its boss id, read from the row's name,
 * to the boss data.
 */
using System.Collections.Generic;
using System.Linq;
using Shark;
using UnityEngine;

/// <summary>
/// 魔象牙副本阶段界面
/// </summary>
public class MoXiangYaStageUILogic : ComponentBase
{
    public UIProgressBar Bar;
    public UILabel ValueLabel;
    public GameObject TimePanel;
    public UILabel TimeLabel;
    public Transform EffectRoot;
    public GameObject EffectPrefab;
    public UIGrid List;
    public GameObject BossUnit;
    public UIScrollView ScrollView;

    /// <summary>
    /// Dungeon end time, compared with ServerTimeHelper.CurServerTime; -1 means no end time has
    /// been set, and ResetTimeLabel does nothing while it is negative.
    /// </summary>
    private long EndTime = -1;
    int Count;
    /// <summary>
    /// Maps a world boss id to the respawn label in that boss's row. ResetBossUnit fills it for
    /// dead bosses, each Init clears it, and UpdateCountDownTime reads it every frame.
    /// </summary>
    private Dictionary<int, UILabel> m_TimeDic = new Dictionary<int, UILabel>();

    /// <summary>
    /// Local scale and position given to EffectRoot when SetEffect moves it under a boss row.
    /// </summary>
    private Vector3 Scale = new Vector3(0.88f, 0.5f, 1);  //3D缩放值
    private Vector3 Position = new Vector3(0, 13f, 0);    //3D位置

    /// <summary>
    /// Shared world boss state from the player data pool, fetched again on every access.
    /// </summary>
    private WorldBossData BossData
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool.WorldBossData;
        }
    }

    public override void Awake()
    {
        // Widget slots are read by fixed indexes 0 to 8, so the AttributeList order on the prefab
        // must match these lines.
        AttributeList nAttr = rootObj.GetComponent<AttributeList>();
        Bar = nAttr.m_lstGameObj[0].GetComponent<UIProgressBar>();
        ValueLabel = nAttr.m_lstGameObj[1].GetComponent<UILabel>();
        TimePanel = nAttr.m_lstGameObj[2];
        TimeLabel = nAttr.m_lstGameObj[3].GetComponent<UILabel>();
        EffectRoot = nAttr.m_lstGameObj[4].transform;
        EffectPrefab = nAttr.m_lstGameObj[5];
        List = nAttr.m_lstGameObj[6].GetComponent<UIGrid>();
        BossUnit = nAttr.m_lstGameObj[7];
        ScrollView = nAttr.m_lstGameObj[8].GetComponent<UIScrollView>();

        // Only one effect instance is made for the panel's lifetime; SetEffect moves its root
        // rather than creating more.
        GameObject Effect = GameObject.Instantiate<GameObject>(EffectPrefab, EffectRoot);
        Effect.transform.localPosition = Vector3.zero;
        Effect.transform.localRotation = Quaternion.identity;
        Effect.transform.localScale = Vector3.one;

        // Kept hidden until SetEffect finds a boss row to attach it to.
        EffectRoot.gameObject.SetActive(false);

        m_TimeDic = new Dictionary<int, UILabel>();
        Scale = new Vector3(0.88f, 0.5f, 1);
        Position = new Vector3(0, 13f, 0);

        CEventManager.Instance.RegisterEvent(EEventType.ScenePointRefresh, InitScenePoint);
        CEventManager.Instance.RegisterEvent<int>(EEventType.WorldBossInfoChange, ResetBossInfo);
        CEventManager.Instance.RegisterEvent(EEventType.DomainWorldBossListUpdate, Init);
        CEventManager.Instance.RegisterEvent<int>(EEventType.WorldBossStateChanged, OnRefreshWorldBoss);

        // HandleOnEnable unregisters and re-registers the same four handlers before it calls Init,
        // so the registrations just above are not doubled.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnEnableComplete, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnDisableComplete, HandleOnDisable);
    }

    public override void Dispose()
    {
        // Drops the four data handlers before the enable and disable listeners themselves are
        // removed.
        HandleOnDisable(rootObj.name);

        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnEnableComplete, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnDisableComplete, HandleOnDisable);

        Bar = null;
        ValueLabel = null;
        TimePanel = null;
        TimeLabel = null;
        EffectRoot = null;
        EffectPrefab = null;
        List = null;
        BossUnit = null;
        ScrollView = null;
        EffectRoot = null;
        m_TimeDic = null;
    }

    public void HandleOnEnable(string str)
    {
        // Notifications whose name fails IsEqualObjName are ignored.
        if(!IsEqualObjName(str))
        {
            return;
        }
        // Unregistering first stops repeated enables from stacking duplicate handlers.
        HandleOnDisable(str);
        CEventManager.Instance.RegisterEvent(EEventType.ScenePointRefresh, InitScenePoint);
        CEventManager.Instance.RegisterEvent<int>(EEventType.WorldBossInfoChange, ResetBossInfo);
        CEventManager.Instance.RegisterEvent(EEventType.DomainWorldBossListUpdate, Init);
        CEventManager.Instance.RegisterEvent<int>(EEventType.WorldBossStateChanged, OnRefreshWorldBoss);
        Init();
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent(EEventType.ScenePointRefresh, InitScenePoint);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.WorldBossInfoChange, ResetBossInfo);
        CEventManager.Instance.UnRegisterEvent(EEventType.DomainWorldBossListUpdate, Init);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.WorldBossStateChanged, OnRefreshWorldBoss);
    }

    public override void Update()
    {
        // Skips all timer work while the panel is hidden.
        if (!rootObj.activeSelf)
        {
            return;
        }
        UpdateCountDownTime();
        ResetTimeLabel();
    }

    public void OnGotoWorldBossBtnClick(GameObject go)
    {
        // The listener sits on the row's Container child, so the parent is the row, which
        // InitBossList named after the boss id. A row whose name does not parse as a number is
        // ignored.
        go = go.transform.parent.gameObject;
        int nWorldBossId = -1;
        if (!int.TryParse(go.name, out nWorldBossId))
        {
            return;
        }
        BossData.RequestGotoWorldBoss(nWorldBossId);
    }
    public void SetEffect(int nWorldBossId)
    {
        // Rows are named after boss ids, so the lookup uses the id string. An id with no row
        // leaves the effect where it was.
        Transform Item = List.transform.Find(nWorldBossId.ToString());
        if(Item == null)
        {
            return;
        }

        EffectRoot.gameObject.SetActive(true);
        // After reparenting, the effect moves with its row in the grid, and Position and Scale
        // apply in that row's local space.
        EffectRoot.parent = Item;
        EffectRoot.localPosition = Position;
        EffectRoot.localScale = Scale;
    }

    public void Init()
    {
        if (!rootObj.activeSelf)
        {
            return;
        }
        // Clearing first stops labels from an earlier boss list being ticked; ResetBossUnit adds
        // back the bosses that are currently dead.
        m_TimeDic.Clear();
        InitBossList();
        InitScenePoint();

        // Applies the stored end time again, so the countdown panel keeps its state through a
        // rebuild.
        InitLeaveTime(EndTime);
    }
    private void InitScenePoint()
    {
        if (!rootObj.activeSelf)
        {
            return;
        }

        //无限挑战将积分作为怪物剩余量
        Count = GameManager.gameManager.PlayerDataPool.ScenePoint;
        // The bar counts down as points rise. ScenePoint 30 gives v = 70, progress 0.7 and the
        // label "70/100"; ScenePoint 120 is clamped to 0.
        var v = Mathf.Max(0, 100 - GameManager.gameManager.PlayerDataPool.ScenePoint);
        float progress = v / 100.0f;

        UIManager.SetLabel(ValueLabel, v.ToString() + "/100");
        Bar.Set(progress);
    }

    private void InitBossList()
    {
        // Every boss table entry for the player's current scene class; the loop below keeps only
        // Type 0 entries.
        IEnumerable<KeyValuePair<int, Tab_WorldBoss>> vBosss = DataInstance<Tab_WorldBoss>.Instance.GetData().Where(x => x.Value.SceneID == GameManager.gameManager.PlayerDataPool.CurSceneClassId);

        int count = 0;
        foreach (var item in vBosss)
        {
            if (item.Value.Type == 0)
            {
                GameObject vGo = null;
                // Existing grid children are reused by position, and only missing ones are made
                // from BossUnit. With 5 children and 3 Type 0 bosses, children 0 to 2 are refilled
                // and children 3 and 4 are hidden by the loop below.
                if (count < List.transform.childCount)
                {
                    vGo = List.transform.GetChild(count).gameObject;
                }
                if (vGo == null)
                {
                    vGo = GameObject.Instantiate<GameObject>(BossUnit, List.transform);
                }
                count++; 
                // Naming the row after the boss id lets clicks, SetEffect and ResetBossInfo find
                // it again.
                vGo.name = item.Key.ToString();
                vGo.SetActive(true);
                ResetBossUnit(vGo.transform, item.Value);
            }
        }
        for (int i = count; i < List.transform.childCount; i++)
        {
            List.transform.GetChild(i).gameObject.SetActive(false);
        }

        // Lays out the active rows, then sends the scroll view back to its start.
        List.Reposition();
        ScrollView.ResetPosition();
    }

    private void ResetBossUnit(Transform trans, Tab_WorldBoss vWorldBoss)
    {
        // The boss's Param is used as a role attribute id. If that attribute row is missing,
        // nothing in the unit is updated, not even its click handler.
        Tab_RoleBaseAttr vAttr = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(vWorldBoss.Param);
        if (vAttr == null)
        {
            return;
        }

        bool vDie = BossData.IsBossDie(vWorldBoss.Id);
        bool vIsInMo = ixlavo.hotfix.Utils.IsInMoXiangYa(GameManager.gameManager.PlayerDataPool.CurSceneClassId);

        //BOSS等级
        var vChild = trans.Find("Level");
        if (vChild != null)
        {
            UIManager.SetLabel(vChild.GetComponent<UILabel>(), "Lv." + vAttr.Level);
        }
        //Boss挑战按钮
        vChild = trans.Find("Container");
        if (vChild != null)
        {
            UIEventListener.Get(vChild.gameObject).onClick = OnGotoWorldBossBtnClick;
        }
        //BOSS名称
        vChild = trans.Find("Name");
        if (vChild != null)
        {
            UIManager.SetLabel(vChild.GetComponent<UILabel>(), vAttr.Name);
        }
        //BOSS刷新时间
        vChild = trans.Find("Time");
        if (vChild != null)
        {
            // The respawn countdown shows only for a dead boss in a scene that IsInMoXiangYa
            // accepts; elsewhere a dead boss shows Die instead. For each pair of flags, at most
            // one of Time, Die and Alive is active.
            vChild.gameObject.SetActive(vDie && vIsInMo);
            if (vDie && vIsInMo)
            {
                UILabel vLabel = vChild.GetComponent<UILabel>();
                if(vLabel != null)
                {
                    long t = BossData.GetBossRespawnTime(vWorldBoss.Id);
                    UIManager.SetLabel(vLabel, UITool.GetLeftTimeString(t));
                    // Recording the label here is what makes UpdateCountDownTime tick it each
                    // frame.
                    m_TimeDic[vWorldBoss.Id] = vLabel;
                }
            }
        }
        //已死亡状态
        vChild = trans.Find("Die");
        if (vChild != null)
        {
            vChild.gameObject.SetActive(vDie && !vIsInMo);
        }
        //未死亡状态
        vChild = trans.Find("Alive");
        if (vChild != null)
        {
            vChild.gameObject.SetActive(!vDie);
        }
    }

    void UpdateCountDownTime()
    {
        // Outside those scenes no Time label is shown, so there is nothing to count down.
        if (false == ixlavo.hotfix.Utils.IsInMoXiangYa(GameManager.gameManager.PlayerDataPool.CurSceneClassId))
        {
            return;
        }
        System.Collections.Generic.List<int> vExpired = null;
        Dictionary<int, UILabel>.Enumerator it = m_TimeDic.GetEnumerator();
        while (it.MoveNext())
        {
            // Labels hidden by an earlier reset are skipped, so a boss that is back stops being
            // ticked even though its entry stays in the map.
            if (it.Current.Value.gameObject.activeSelf)
            {
                long t = BossData.GetBossRespawnTime(it.Current.Key);
                // A respawn time already behind server time means the boss's row is out of date.
                // Rows are refreshed after the loop, not inside it, so ResetBossUnit's writes to
                // m_TimeDic stay outside the enumeration.
                if (t < ServerTimeHelper.CurServerTime)
                {
                    if (vExpired == null)
                    {
                        vExpired = new System.Collections.Generic.List<int>();
                    }
                    vExpired.Add(it.Current.Key);
                }
                else
                {
                    UIManager.SetLabel(it.Current.Value, UITool.GetLeftTimeString(t));
                }
            }
        }
        it.Dispose();
        if (vExpired != null)
        {
            for (int i = 0; i < vExpired.Count; i++)
            {
                UILabel vLabel = m_TimeDic[vExpired[i]];
                Tab_WorldBoss pWorldBoss = DataInstance<Tab_WorldBoss>.Instance.GetDataById(vExpired[i]);
                if (pWorldBoss != null)
                {
                    // The Time label's parent is the boss row, so the whole row is redrawn with
                    // the boss's current state.
                    ResetBossUnit(vLabel.transform.parent, pWorldBoss);
                }
            }
        }
    }

    private void OnRefreshWorldBoss(int nId)
    {
        // Any change to a boss's state rebuilds the whole list, whatever the id.
        Init();
    }

    private void ResetBossInfo(int nId)
    {
        if (!rootObj.activeSelf)
        {
            return;
        }
        // Redraws only this boss's row, and only when the boss belongs to the current scene; rows
        // are matched by parsing their names as ids.
        Tab_WorldBoss vWorld = DataInstance<Tab_WorldBoss>.Instance.GetDataById(nId);
        if (vWorld == null)
        {
            return;
        }
        int vSceneId = GameManager.gameManager.PlayerDataPool.CurSceneClassId;
        if (vWorld.SceneID != vSceneId)
        {
            return;
        }

        int vId = -1;
        for (int i = 0; i < List.transform.childCount; i++)
        {
            Transform vTrans = List.transform.GetChild(i);
            if (int.TryParse(vTrans.name, out vId))
            {
                if (vId == nId)
                {
                    ResetBossUnit(vTrans, vWorld);
                    return;
                }
            }
        }
    }
    /// <summary>
    /// 副本剩余时间
    /// </summary>
    /// <param name="lTime"></param>
    public void InitLeaveTime(long lTime)
    {
        EndTime = lTime;
        if (EndTime > ServerTimeHelper.CurServerTime)
        {
            TimePanel.SetActive(true);
            // Remaining time is shown rounded up and never below 1. A difference of 2500 gives
            // 2500 / 1000 + 1 = 3, and a difference of 1 to 999 gives 1.
            UIManager.SetLabel(TimeLabel, StrDictionary.GetClientDictionaryString("#{46007}", Mathf.Max(1, (EndTime - ServerTimeHelper.CurServerTime) / 1000 + 1)));

        }
        else
        {
            TimePanel.SetActive(false);
        }
    }
    void ResetTimeLabel()
    {
        // Keeps ticking once an end time is set, even after that time has passed. Then Mathf.Max
        // holds the value at 1; for example, a difference of -5000 gives -4, which is shown as 1.
        if (EndTime < 0)
        {
            return;
        }
        UIManager.SetLabel(TimeLabel, StrDictionary.GetClientDictionaryString("#{46007}", Mathf.Max(1, (EndTime - ServerTimeHelper.CurServerTime) / 1000 + 1)));

    }
}

/*
 * Lists the world bosses of the current scene as reusable rows in a scrolling grid. Each row shows
 * a level, a name, and either an alive marker or a respawn countdown. Init sizes the clip panel
 * for one of two layouts and calls InitBossList, which names every row after its boss id. Clicks,
 * the highlight effect, single-row refreshes and the countdown loop all use that name to find a
 * boss again. Update drives UpdateCountDownTime over the labels collected in m_lstTime, and three
 * events registered in Awake trigger a full or single-row rebuild.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Shark;

public class WorldBossStageUILogic : ComponentBase
{
    public GameObject Desc;
    public UIGrid List;
    public GameObject BossUnit;

    public UIPanel Panel;
    public UIScrollView ScrollView;
    public UIWidget Widget;


    public Transform EffectRoot;
    public GameObject EffectPrefab;
    /// <summary>
    /// These give the clip height and scroll view y for the home layout; the World pair below is
    /// the other layout, and ListOffsetY shifts the grid's top.
    /// </summary>
    private float HomeSizeY = 200;
    private float HomeOffsetY = 15;

    private float WorldSizeY = 230;
    private float WorldOffsetY = 0;

    private float ListOffsetY = 30;
    /// <summary>
    /// Holds the time labels of dead bosses that are still counting down; ResetBossUnit fills it
    /// and UpdateCountDownTime prunes it.
    /// </summary>
    private List<UILabel> m_lstTime=new List<UILabel>();

    private WorldBossData BossData
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool.WorldBossData;
        }
    }

    /// <summary>
    /// Local scale and position given to EffectRoot when it is moved onto a boss row.
    /// </summary>
    private Vector3 Scale = new Vector3(0.88f, 0.5f, 1);
    private Vector3 Position = new Vector3(0f, 13, 0); 
	public override void Awake()
	{     
        AttributeList attrList = rootObj.GetComponent<AttributeList>();
        Desc = attrList.m_lstGameObj[0];
        List = attrList.m_lstGameObj[1].GetComponent<UIGrid>();
        BossUnit = attrList.m_lstGameObj[2];
        Panel = attrList.m_lstGameObj[3].GetComponent<UIPanel>();
        ScrollView = attrList.m_lstGameObj[4].GetComponent<UIScrollView>();
        Widget = attrList.m_lstGameObj[5].GetComponent<UIWidget>();

        EffectRoot = attrList.m_lstGameObj[6].transform;
        EffectPrefab = attrList.m_lstGameObj[7];

        // One copy of the effect prefab is placed under EffectRoot; SetEffect later moves
        // EffectRoot itself, so the copy moves with it.
        GameObject newEffect=GameObject.Instantiate(EffectPrefab,EffectRoot) as GameObject;
        newEffect.transform.localPosition=Vector3.zero;
        newEffect.transform.localRotation = Quaternion.identity;
        newEffect.transform.localScale = Vector3.one;

        EffectRoot.gameObject.SetActive(false);

        HomeSizeY = 200;
        HomeOffsetY = 15;
        WorldSizeY = 230;
        WorldOffsetY = 0;
        ListOffsetY = 30;

        m_lstTime=new List<UILabel>();
		Scale = new Vector3 (0.88f, 0.5f, 1);

        Position = new Vector3(0f, 13, 0);   
        
        CEventManager.Instance.RegisterEvent<int>(EEventType.ResetBossInfo, ResetBossInfo);
        // WorldBossShortCut fires CloseCameraMask after switching panels, which reruns Init here.
        CEventManager.Instance.RegisterEvent(EEventType.CloseCameraMask, Init);
        CEventManager.Instance.RegisterEvent<int>(EEventType.OnRefreshWorldBoss, OnRefreshWorldBoss);
        OnEnable();
    }

	public override void Dispose()
	{     
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.ResetBossInfo, ResetBossInfo);
        CEventManager.Instance.UnRegisterEvent(EEventType.CloseCameraMask, Init);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.OnRefreshWorldBoss, OnRefreshWorldBoss);
        // OnDisable runs while m_lstTime still exists, before it is nulled below.
        OnDisable();

        Desc = null;
        List = null;
        BossUnit = null;

        Panel = null;
        ScrollView = null;
        Widget = null;

        EffectRoot=null;
        EffectPrefab=null;
        EffectRoot=null;
        m_lstTime=null;
    }
    public void OnEnable()
    {
        Init();      
    }

    public void OnDisable()
    {

        m_lstTime.Clear();
    }

    public override void Update()
    {
        if (rootObj.activeSelf == false)
        {
            return;
        }
        UpdateCountDownTime();
    }

    public void OnGotoWorldBossBtnClick(GameObject go)
    {
        // The click handler sits on the row's Container child, so the row, which is named after
        // the boss id, is its parent.
        go = go.transform.parent.gameObject;

        int nWorldBossId = -1;
        if (int.TryParse(go.name, out nWorldBossId) == false)
        {
            return;
        }
        BossData.RequestGotoWorldBoss(nWorldBossId);
    }

    public void SetEffect(int nWorldBossId)
    {
        // Rows are found by name, so this only works after InitBossList has named them; an id with
        // no row leaves the effect as it is.
        Transform trans = List.transform.Find(nWorldBossId.ToString());
        if (trans == null)
        {
            return; 
        }

        EffectRoot.gameObject.SetActive(true);
        // EffectRoot is reparented rather than copied, so only one row carries the highlight at a
        // time.
        EffectRoot.parent = trans;
        EffectRoot.localPosition = Position;
        EffectRoot.localScale = Scale;
     
    }

    private void OnRefreshWorldBoss(int nSceneId)
    {
        Init();
    }

    public void Init()
    {
        // Does nothing while hidden, so callers must activate the root first.
        if (rootObj.activeSelf == false)
        {
            return;
        }
        int nScene = GameManager.gameManager.PlayerDataPool.CurSceneClassId;
        bool bHome = false;
        Tab_SceneClass vSceneClass = DataInstance<Tab_SceneClass>.Instance.GetDataById(nScene);
        // Scene class Type 6 selects the home layout, except for scene 114, which keeps the world
        // layout.
        if (vSceneClass != null && vSceneClass.Type == 6 && nScene != 114)
        {
            bHome = true;
        }
        Panel.clipOffset = Vector2.zero;

        Vector4 vRight = Panel.baseClipRegion;
        // Only the clip height changes: 200 for home and 230 otherwise.
        vRight.w = bHome ? HomeSizeY : WorldSizeY;
        Panel.baseClipRegion = vRight;

        Vector3 vDark = ScrollView.transform.localPosition;
        vDark.y = bHome ? HomeOffsetY : WorldOffsetY;

        ScrollView.transform.localPosition = vDark;

        // The widget height stays at WorldSizeY in both layouts.
        Widget.height =(int) WorldSizeY;
        Widget.transform.localPosition = vDark;

        vDark = List.transform.localPosition;        
        // The grid top sits half the clip height down, less half of ListOffsetY: 200/2 - 30/2 = 85
        // at home, and 230/2 - 15 = 100 elsewhere.
        vDark.y = (bHome ? HomeSizeY : WorldSizeY) / 2 - ListOffsetY / 2;        
        List.transform.localPosition = vDark;
        Desc.SetActive(bHome);
        InitBossList(nScene);
    }

    private void InitBossList(int sceneId)
    {
        // The countdown list is rebuilt from scratch, because ResetBossUnit re-adds the labels of
        // bosses that are still dead.
        m_lstTime.Clear();
        int i = 0;
        foreach (KeyValuePair<int, Tab_WorldBoss> item in DataInstance<Tab_WorldBoss>.Instance.GetData())
        {            
            // Only bosses of this scene with Type 0 get a row.
            if (item.Value.SceneID != sceneId)
            {
                continue;
            }

            if (item.Value.Type != 0)
            {
                continue;
            }

            GameObject go = null;
            // Existing rows are reused by index, and new ones are cloned from BossUnit only when
            // the grid runs out; this method destroys no rows, and it hides the unused ones after
            // the loop.
            if (i < List.transform.childCount)
            {
                go = List.transform.GetChild(i).gameObject;
            }

            if (go == null)
            {
                go = GameObject.Instantiate(BossUnit, List.transform) as GameObject;
            }

            ++i;

            // The row name carries the boss id that every later lookup parses back.
            go.name = item.Key.ToString();
            go.SetActive(true);
            ResetBossUnit(go.transform, item.Value);
        }
        for (int j = i; j < List.transform.childCount; ++j)
        {
            List.transform.GetChild(j).gameObject.SetActive(false);
        }
        // Reposition re-lays the grid after rows were shown or hidden, and ResetPosition scrolls
        // back to the start.
        List.Reposition();
        ScrollView.ResetPosition();
    }

    private void ResetBossUnit(Transform trans, Tab_WorldBoss vWorldBoss)
    {
        // Param is looked up as a role base attribute; without one, the row is left untouched.
        Tab_RoleBaseAttr vRoleBaseAttr = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(vWorldBoss.Param);
        if (vRoleBaseAttr == null)
        {
            return;
        }

        bool bDie = BossData.IsBossDie(vWorldBoss.Id);
        // Each child is optional, and a missing one is simply skipped.
        Transform childTrans = trans.Find("Level");
        if (childTrans != null)
        {
            UIManager.SetLabel(childTrans.GetComponent<UILabel>(), "Lv." + vRoleBaseAttr.Level);
        }

        childTrans = trans.Find("Container");
        if (childTrans != null)
        {
            // Assigning onClick replaces any earlier handler, so rebuilding a row adds no
            // duplicate listener.
            UIEventListener.Get(childTrans.gameObject).onClick = OnGotoWorldBossBtnClick;
        }

        childTrans = trans.Find("Name");
        if (childTrans != null)
        {
            UIManager.SetLabel(childTrans.GetComponent<UILabel>(), vRoleBaseAttr.Name);
        }

        childTrans = trans.Find("Time");
        if (childTrans != null)
        {
            childTrans.gameObject.SetActive(bDie);
            if (bDie)
            {
                UILabel lbTime = childTrans.GetComponent<UILabel>();
                if (lbTime != null)
                {
                    // Integer division by 100 picks the class group: Class 612 gives 6, which
                    // shows a fixed text instead of a countdown and is not added to m_lstTime.
                    if(vWorldBoss.Class/100==6)
                    {
                        UIManager.SetLabel(lbTime, StrDictionary.GetClientDictionaryString("#{11184}"));
                    }
                    else
                    {
                        long lLeftTime = BossData.GetBossRespawnTime(vWorldBoss.Id);
                        UIManager.SetLabel(lbTime, UITool.GetLeftTimeString(lLeftTime));
                        // Contains keeps a label listed once when the same row is reset again.
                        if (m_lstTime.Contains(lbTime) == false)
                        {
                            m_lstTime.Add(lbTime);
                        }
                    }
                } 
            }
        }

        childTrans = trans.Find("Alive");
        if (childTrans != null)
        {
            childTrans.gameObject.SetActive(!bDie);
        }
    }

    private void UpdateCountDownTime()
    {
        // Walks backwards so that RemoveAt does not skip the next entry.
        for (int i = m_lstTime.Count - 1; i >= 0; --i)
        {
            UILabel lbTime = m_lstTime[i];
            // Hidden labels, and labels whose row name is not a non-negative id, leave the list.
            if (lbTime.gameObject.activeSelf == false)
            {
                m_lstTime.RemoveAt(i);
                continue;
            }

            // The Time label is a direct child of its row, so the parent's name is the boss id.
            Transform trans = lbTime.transform.parent;
            int nId = -1;
            if (int.TryParse(trans.name, out nId)==false )
            {
                m_lstTime.RemoveAt(i);
                continue;
            }

            if (nId < 0)
            {
                m_lstTime.RemoveAt(i);
                continue;
            }
            long lLeftTime = BossData.GetBossRespawnTime(nId);
            // Once the value from GetBossRespawnTime falls below server time, the row is rebuilt
            // from its table entry and the label leaves the list.
            if (lLeftTime < ServerTimeHelper.CurServerTime)
            {
                Tab_WorldBoss vWorldBoss = DataInstance<Tab_WorldBoss>.Instance.GetDataById(nId);
                if (vWorldBoss != null)
                {
                    ResetBossUnit(trans, vWorldBoss);
                }
                m_lstTime.RemoveAt(i);
                continue;
            }
            UIManager.SetLabel(lbTime, UITool.GetLeftTimeString(lLeftTime));
        }
    }

    /// <summary>
    /// Refreshes a single row for a boss id; it is ignored while the panel is hidden or when the
    /// boss belongs to another scene.
    /// </summary>
    private void ResetBossInfo(int nId)
    {
        if (rootObj.activeSelf == false)
        {
            return;
        }
        Tab_WorldBoss vWorldBoss = DataInstance<Tab_WorldBoss>.Instance.GetDataById(nId);
        if (vWorldBoss == null)
        {
            return;
        }
        int nSceneId = GameManager.gameManager.PlayerDataPool.CurSceneClassId;
        if (vWorldBoss.SceneID != nSceneId)
        {
            return;
        }
        int nBossId = -1;
        // Rows are matched by parsing their names; rows with non-numeric names are skipped, and
        // only the first match is reset.
        for (int i = 0; i < List.transform.childCount; ++i)
        {
            Transform childTrans = List.transform.GetChild(i);
            if (int.TryParse(childTrans.name, out nBossId) == false)
            {
                continue;
            }

            if (nBossId != nId)
            {
                continue;
            }
            ResetBossUnit(childTrans, vWorldBoss);
            return;
        }
    }
}

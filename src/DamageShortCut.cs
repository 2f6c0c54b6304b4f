/*
 * Shows the damage standings for one world boss: the main player's own rank and damage, and then a
 * top five list, a no damage notice, a death panel with a respawn countdown, or a departure panel.
 * Awake binds the widgets and listens for refresh events, but nothing is drawn until Init stores a
 * boss ID. UpdatePanel rebuilds the whole view from the player data pool. Update keeps the
 * countdown ticking and calls Init again once the respawn time passes. Clicking a rank row targets
 * that player if they are in the scene.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Shark;
using Games.LogicObj;
using ixlavo.hotfix;

//世界boss伤害排名面板
public class DamageShortCut : ComponentBase
{
    public GameObject DamageRankPanel;          //伤害总览面板
    public Transform[] RankeList;               //排名表
    public GameObject[] AwardSp;                //排名标识
    public UILabel UserName;                    //自己的名字
    public UILabel UserDamage;                  //自己造成的伤害
    public UILabel UserIndex;                   //自己的排名
    public UISprite UserIndexSp;                //自己排名的图片更换
    public GameObject RewardIcon;               //击杀标识
    public GameObject DiePanel;                 //面板状态：boss死亡
    public UILabel RefreshTime;                 //刷新时间
    public GameObject NoDamagePanel;            //无伤害追踪
    public bool isDie;                          //是否死亡
    public GameObject DisappearPanel;           // boss退出面板

    /// <summary>
    /// Stays -1 until Init; ResetPanle acts only when it is above 0, and UpdateDieLabel only when
    /// it is 0 or more.
    /// </summary>
    private int WorldBossId = -1;               //boss世界ID
    private string FirstSp = "MS_Dm_05";    //排行榜第一名图片名
    private string NormalSp = "MS_Dm_04";   //排行榜其他名次图片名

    private WorldBossData BossData
    {
        get { return GameManager.gameManager.PlayerDataPool.WorldBossData; }
    }

    private Obj_MainPlayer vMainPlayer
    {
        get { return Singleton<ObjManager>.Instance.MainPlayer; }
    }

    #region 初始化
    public override void Awake()
    {
        // Widgets come from fixed AttributeList slots: 0 is the rank panel, 1 to 5 the rank rows,
        // 6 to 10 their award marks, and 11 to 19 the player and state widgets, so the list needs
        // at least 20 entries.
        AttributeList ObjList = rootObj.GetComponent<AttributeList>();
        DamageRankPanel = ObjList.m_lstGameObj[0];
        RankeList = new Transform[5];
        RankeList[0] = ObjList.m_lstGameObj[1].transform;
        // The rows share one click handler, which tells them apart by parsing the row GameObject's
        // name as a number.
        UIEventListener.Get(RankeList[0].gameObject).onClick = OnRankUnitBtnClick;
        RankeList[1] = ObjList.m_lstGameObj[2].transform;
        UIEventListener.Get(RankeList[1].gameObject).onClick = OnRankUnitBtnClick;
        RankeList[2] = ObjList.m_lstGameObj[3].transform;
        UIEventListener.Get(RankeList[2].gameObject).onClick = OnRankUnitBtnClick;
        RankeList[3] = ObjList.m_lstGameObj[4].transform;
        UIEventListener.Get(RankeList[3].gameObject).onClick = OnRankUnitBtnClick;
        RankeList[4] = ObjList.m_lstGameObj[5].transform;
        UIEventListener.Get(RankeList[4].gameObject).onClick = OnRankUnitBtnClick;
        AwardSp = new GameObject[5];
        AwardSp[0] = ObjList.m_lstGameObj[6];
        AwardSp[1] = ObjList.m_lstGameObj[7];
        AwardSp[2] = ObjList.m_lstGameObj[8];
        AwardSp[3] = ObjList.m_lstGameObj[9];
        AwardSp[4] = ObjList.m_lstGameObj[10];
        UserName = ObjList.m_lstGameObj[11].GetComponent<UILabel>();
        UserDamage = ObjList.m_lstGameObj[12].GetComponent<UILabel>();
        UserIndex = ObjList.m_lstGameObj[13].GetComponent<UILabel>();
        UserIndexSp = ObjList.m_lstGameObj[14].GetComponent<UISprite>();
        RewardIcon = ObjList.m_lstGameObj[15];
        DiePanel = ObjList.m_lstGameObj[16];
        RefreshTime = ObjList.m_lstGameObj[17].GetComponent<UILabel>();
        NoDamagePanel = ObjList.m_lstGameObj[18];
        DisappearPanel = ObjList.m_lstGameObj[19];

        FirstSp = "MS_Dm_05";
        NormalSp = "MS_Dm_04";

        CEventManager.Instance.RegisterEvent<bool>(EEventType.Event_ShowWorldBossReward, CloseRewardIcon);
        CEventManager.Instance.RegisterEvent<int>(EEventType.RefreshWorldBossUICallBackEvent, OnRefreshWorldBoss);
        // The boss die event shares the refresh handler; both redraw the current boss whatever int
        // they carry.
        CEventManager.Instance.RegisterEvent<int>(EEventType.EEvent_YaYunCheBossDie, OnRefreshWorldBoss);
        // WorldBossId is still -1 here, so this refresh draws nothing.
        OnEnable();
    }


    public override void Dispose()
    {
        // Listeners are removed first, before the widget references are cleared.
        OnDisable();

        DamageRankPanel = null;
        RankeList = null;
        AwardSp = null;
        UserName = null;
        UserDamage = null;
        UserIndex = null;
        UserIndexSp = null;
        RewardIcon = null;
        DiePanel = null;
        RefreshTime = null;
        NoDamagePanel = null;
        DisappearPanel = null;
        FirstSp = null;
        NormalSp = null;
    }

    public void OnEnable()
    {
        ResetPanle();
    }
    private void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.Event_ShowWorldBossReward, CloseRewardIcon);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.RefreshWorldBossUICallBackEvent, OnRefreshWorldBoss);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.EEvent_YaYunCheBossDie, OnRefreshWorldBoss);
    }


    public override void Update()
    {
        UpdateDieLabel();
    }

    public void Init(int nWorldBossId)
    {
        WorldBossId = nWorldBossId;
        UpdatePanel(WorldBossId);
    }

    #endregion
    #region 玩家点击事件

    //点击查看排名前五名玩家信息
    public void OnRankUnitBtnClick(GameObject go)
    {
        int index = -1;
        if (!Int32.TryParse(go.name, out index))
        {
            return;
        }

        // A negative object ID means no player is recorded at that damage index.
        int nObjID = BossData.GetDamageIndexObjId(WorldBossId, index);
        if (nObjID < 0)
        {
            return;
        }

        // Clicking your own row does nothing.
        if (nObjID == vMainPlayer.ServerID)
        {
            return;
        }
        //死亡/不存在/不显示
        Obj_Character vObj = Singleton<ObjManager>.Instance.FindObjCharacterInScene(nObjID);
        if (vObj == null)
        {
            return;
        }

        vMainPlayer.OnSelectTarget(vObj);
    }
    #endregion

    #region 数据接口
    public void UpdatePanel(int nWorldBossId)
    {
        // Ignores refresh requests for any boss other than the one set by Init.
        if (WorldBossId != nWorldBossId)
        {
            return;
        }
        if (vMainPlayer == null)
        {
            return;
        }

        Tab_WorldBoss bossData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(nWorldBossId);
        //玩家名字
        UIManager.SetLabel(UserName, vMainPlayer.BaseAttr.RoleName);
        //当前排名
        int nIndex = BossData.GetMainPlayerIndex(nWorldBossId);
        // Rank 0 uses the first place sprite and hides the number. Other ranks show index plus
        // one, e.g. 2 shows "3", and a negative index shows "-".
        UIManager.SetSprite(UserIndexSp, nIndex == 0 ? FirstSp : NormalSp);
        UserIndex.gameObject.SetActive(nIndex != 0);
        UIManager.SetLabel(UserIndex, nIndex < 0 ? "-" : (nIndex + 1).ToString());
        //造成伤害数
        UIManager.SetLabel(UserDamage, Utils.GetDamageString(BossData.GetMainPlayerDamage(nWorldBossId)));



        // The four state panels are hidden first, so at most one of them is turned back on below.
        ClearAllPanel();
        isDie = BossData.IsBossDie(nWorldBossId);
        if (isDie)
        {
            // Integer division picks the class group, e.g. Class 705 gives 7; groups 6, 7 and 11
            // show the departure panel instead of a respawn countdown.
            if (bossData.Class / 100 == 6 || bossData.Class / 100 == 7 || bossData.Class/100 == 11)
            {
                DisappearPanel.SetActive(true);
                return;
            } 
            DiePanel.SetActive(true);
           
            // Sets the countdown once here; UpdateDieLabel then refreshes it every frame while the
            // die panel is active.
            UIManager.SetLabel(RefreshTime, UITool.GetLeftTimeString(BossData.GetBossRespawnTime(nWorldBossId)));
            return;
        }
        //非死亡
        List<GC_DispatchEventList.GC_SearchFriend_Ret.WorldBossDamageUnit> DamageList = BossData.GetDamageList(nWorldBossId);
        if (DamageList == null || DamageList.Count <= 0)
        {
            NoDamagePanel.SetActive(true);
            return;
        }
        DamageRankPanel.SetActive(true);
        //显示排名
        for (int i = 0; i < DamageList.Count; i++)
        {
            // Only five rows exist, so entries past the fifth are not shown.
            if (i >= RankeList.Length)
            {
                break;
            }
            RankeList[i].gameObject.SetActive(true);
            Transform Child = RankeList[i].Find("Name");
            if (Child != null)
            {
                UIManager.SetLabel(Child.GetComponent<UILabel>(), DamageList[i].UserName);
            }
            Child = RankeList[i].Find("Damage");
            if (Child != null)
            {
                UIManager.SetLabel(Child.GetComponent<UILabel>(), Utils.GetDamageString(DamageList[i].Damage));
            }

            // The award mark shows on the top row, or on every shown row when the boss's class
            // group is 6.
            bool shouJi = (i == 0 || (bossData != null && bossData.Class/100 == 6));
            AwardSp[i].SetActive(shouJi);
        }
        // Rows beyond the list length are hidden, e.g. 3 entries leave rows 3 and 4 off.
        for (int i = DamageList.Count; i < RankeList.Length; i++)
        {
            RankeList[i].gameObject.SetActive(false);
            AwardSp[i].SetActive(false);
        }
    }

    public void ResetPanle()
    {
        if (WorldBossId > 0)
        {
            UpdatePanel(WorldBossId);
        }
    }

    //boss死亡以后，倒计时刷新
    private void UpdateDieLabel()
    {
        if (WorldBossId < 0)
        {
            return;
        }
        if (!isDie)
        {
            return;
        }
        if (!DiePanel.gameObject.activeSelf)
        {
            return;
        }
        long time = BossData.GetBossRespawnTime(WorldBossId);
        UIManager.SetLabel(RefreshTime, UITool.GetLeftTimeString(time));
        // Once the respawn time is reached, Init redraws the panel, and isDie is read again from
        // the data pool.
        if (time <= ServerTimeHelper.CurServerTime)
        {
            Init(WorldBossId);
        }
    }

    //隐藏所有状态面板
    private void ClearAllPanel()
    {
        DamageRankPanel.SetActive(false);
        DiePanel.SetActive(false);
        NoDamagePanel.SetActive(false);
        DisappearPanel.SetActive(false);
    }
    //关闭击杀BOss的图片按钮
    private void CloseRewardIcon(bool bShow)
    {
        // Visibility follows the flag, so true shows the icon.
        RewardIcon.SetActive(bShow);
    }

    //世界boss伤害排名更新
    private void OnRefreshWorldBoss(int nSceneId)
    {
        // The scene ID argument is not used.
        Init(WorldBossId);
    }

    #endregion
}

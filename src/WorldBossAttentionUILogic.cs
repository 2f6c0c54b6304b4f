/*
 * Shows world boss notices one at a time from the queue WorldBossData.ShowAttentionList, drawing
 * the head entry's boss picture and name with level in Init whenever ET_WorldBossAttentionChange
 * fires. Closing removes the head and draws the next entry, or fires ET_CLOSE_ATTENTION once the
 * queue is empty; going reads the head id, requests travel to that boss, then empties the whole
 * queue.
 */
using UnityEngine;


/// <summary>
/// 世界boss的提示逻辑
/// </summary>
class WorldBossAttentionUILogic : ComponentBase
{
    public UITexture HeadIcon;//首领头像
    public UILabel NameLabel;//昵称

    /// <summary>
    /// Read from the player data pool on every access rather than cached.
    /// </summary>
    private WorldBossData BossData
    { get { return GameManager.gameManager.PlayerDataPool.WorldBossData; } }

    public override void Awake()
    {
        AttributeList tAtt = this.rootObj.GetComponent<AttributeList>();
        HeadIcon = tAtt.m_lstGameObj[0].GetComponent<UITexture>();
        NameLabel = tAtt.m_lstGameObj[1].GetComponent<UILabel>();
        // Clearing the click lists first keeps a repeated Awake from adding each handler twice.
        tAtt.m_lstUIButton[0].onClick.Clear();
        tAtt.m_lstUIButton[1].onClick.Clear();
        EventDelegate.Add(tAtt.m_lstUIButton[0].onClick, OnGotoBtnClick);
        EventDelegate.Add(tAtt.m_lstUIButton[1].onClick, OnCloseBtnClick);
        this.OnEnable();
    }

    public override void Dispose()
    {
        this.OnDisable();
        HeadIcon = null;
        NameLabel = null;
    }

    void OnEnable()
    {
        CEventManager.Instance.RegisterEvent(EEventType.ET_WorldBossAttentionChange,
            Init);
    }

    void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_WorldBossAttentionChange,
            Init);
    }

    /// <summary>
    /// 点击关闭
    /// </summary>
    public void OnCloseBtnClick()
    {
        BossData.ShowAttentionList.Dequeue();
        if (BossData.ShowAttentionList.Count > 0)
        {
            Init();
            return;
        }
        CEventManager.Instance.FireEvent(EEventType.ET_CLOSE_ATTENTION);
    }

    /// <summary>
    /// 点击前往
    /// </summary>
    public void OnGotoBtnClick()
    {
        int nId = BossData.ShowAttentionList.Peek();
        // The id is read before this call dequeues it, since the call may already draw the next
        // entry.
        OnCloseBtnClick();
        BossData.RequestGotoWorldBoss(nId, null);
        BossData.ShowAttentionList.Clear();
        CEventManager.Instance.FireEvent(EEventType.ET_CLOSE_ATTENTION);

    }

    /// <summary>
    /// 初始化
    /// </summary>
    void Init()
    {
        if (BossData == null)
        {
            CEventManager.Instance.FireEvent(EEventType.ET_CLOSE_ATTENTION);
            return;
        }
        if (BossData.ShowAttentionList.Count <= 0)
        {
            CEventManager.Instance.FireEvent(EEventType.ET_CLOSE_ATTENTION);
            return;
        }
        int nId = BossData.ShowAttentionList.Peek();
        Shark.Tab_WorldBoss tabBoss = Shark.DataInstance<Shark.Tab_WorldBoss>.Instance.GetDataById(nId);
        if (tabBoss == null)
        {
            // A missing boss or role row returns without firing close, leaving the previous
            // picture and name on screen.
            return;
        }

        //Boss角色图片
        Shark.Tab_RoleBaseAttr tableItem = Shark.DataInstance<Shark.Tab_RoleBaseAttr>.Instance.GetDataById(tabBoss.Param);
        if (tableItem == null)
        {
            return;
        }

        Shark.Tab_CharModel dataById = Shark.DataInstance<Shark.Tab_CharModel>.Instance.GetDataById(tableItem.CharModelID);

        // The picture load is skipped when HeadPic is empty or contains "Nil"; the name label is
        // still updated.
        if (dataById != null && !string.IsNullOrEmpty(dataById.HeadPic) && !dataById.HeadPic.Contains("Nil"))
        {
            var taskLoader = new TexutrueLoadTask().CreateOne("Texture/BossIcon/" + dataById.HeadPic, HeadIcon);
            GameManager.gameManager.ABManager.AddLoadTask(taskLoader);
        }
        UIManager.SetLabel(NameLabel, tableItem.Name + "Lv." + tableItem.Level);
    }
}

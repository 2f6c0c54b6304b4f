/*
 * Runs a world-boss panel. It renders the boss model through a FakeObject camera into a texture
 * and fills two rows of drop items from a Tab_WorldBoss row. It asks the server for boss stats and
 * writes them in when the reply event arrives. A coroutine checks every frame whether a weekly
 * window is open and switches between an effect and a kill sprite. Awake runs Init, InitPanel,
 * UpdateBossModel and OnEnable in that order, because later steps use the widgets and the iterator
 * that Init creates. Dispose undoes the event registration and the coroutine before it drops its
 * references.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Games.GlobeDefine;
using Games.LogicObj;
using Shark;
using DataCenter;
using Games.Item;
using Games.FakeObject;
using ixlavo.hotfix;

public class QianFaMoKu : ComponentBase
{
    private GameObject m_RankDrop;
    private GameObject m_DropPanel;
    private GameObject m_Bossattr;
    private GameObject m_BossInfoPanel;
    private GameObject m_Effect;

    private UILabel m_BossName;
    private UILabel m_BossLevel;

    private AttributeList m_attrlist;

    /// <summary>
    /// Activity table row; ActivityTime reads its open and end time lists.
    /// </summary>
    private Tab_ActivityBase m_Data;
    private FakeObject FakeObj;

    private UITexture FakeObjTexture;

    private WorldBossData BossData
    {
        get { return GameManager.gameManager.PlayerDataPool.WorldBossData; }
    }

    private QianFaMoKuData QianFaData
    {
        get { return GameManager.gameManager.PlayerDataPool.QianFaMoKuData; }
    }

    public override void Awake()
    {
        Init();
        InitPanel();
        UpdateBossModel();
        OnEnable();
    }

    public override void Dispose()
    {
        OnDisable();
        if (FakeObj != null)
            FakeObj.HideFakeObj(true);
        // Clears handlers on the drop slots (8) and rank slots (3) that Init wired to each
        // UIItemCtrl's click.
        for(int i=0;i<5;i++)
        {
            Utils.RemoveButtonOnClickEnvent(m_attrlist.m_lstUIButton[i]);
        }
        for (int i = 0; i < 8; i++)
        {
            Utils.RemoveButtonOnClickEnvent(m_DropPanel.transform.GetChild(i).GetComponent<UIButton>());
        }
        for (int i = 0; i < 3; i++)
        {
            Utils.RemoveButtonOnClickEnvent(m_RankDrop.transform.GetChild(i).GetComponent<UIButton>());
        }
        m_RankDrop = null;
        m_DropPanel = null;
        m_Bossattr = null;
        m_BossInfoPanel = null;
        m_Effect = null;
        m_BossName = null;
        m_BossLevel = null;
        m_attrlist = null;
        m_Data = null;
        FakeObj = null;
        FakeObjTexture = null;
        m_BossData = null;
        Tips = null;
        vScript = null;
        m_enum = null;
        KillSprite = null;
    }

    public override void Update()
    {
        if (FakeObj != null)
        {
            // Advances the boss model every frame while this panel updates.
            FakeObj.Update();
        }
    }

    private void OnEnable()
    {
        // Registers the reply handler before sending the request, so a fast reply is not missed.
        CEventManager.Instance.RegisterEvent<GC_DispatchEventList.GC_SearchFriend_Ret.GC_GetGongChengBossInfo_Ret>((EEventType)EEventType.GETGONGCHENGBOSSINFO_UI_ACTIVE, UpdateBossAttr);
        NetworkSystem.Instance.SendMessage(new GC_DispatchEventList.GC_SearchFriend_Ret.CG_GetGongChengBossInfo_Ask());
        // m_enum is the single iterator built in Init, so OnDisable can stop the same coroutine
        // that is started here.
        StartCoroutineManager.inst.StartCoroutine(m_enum);
    }

    private void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent<GC_DispatchEventList.GC_SearchFriend_Ret.GC_GetGongChengBossInfo_Ret>((EEventType)EEventType.GETGONGCHENGBOSSINFO_UI_ACTIVE, UpdateBossAttr);
        StartCoroutineManager.inst.StopCoroutine(m_enum);
    }

    public void ShowModel()
    {
        if (FakeObj != null)
        {
            FakeObj.ShowFakeObj();
        }
    }

    void UpdateBossModel()
    {
        Tab_RoleBaseAttr bossAttr = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(970037);
        if (null == bossAttr)
        {
            return;
        }
        if (null == FakeObj)
        {
            FakeObj = new FakeObject();
        }
        // Reloads the model only when none is loaded or the loaded one has a different model id.
        // Reopening the panel reuses an existing matching model.
        if (null == FakeObj.FakeObjectById || FakeObj.FakeObjectById.Id != bossAttr.CharModelID)
        {
            FakeObj.initFakeObject(bossAttr.CharModelID, GameManager.gameManager.ActiveScene.FakeObjTrans, GameDefine_Globe.EFakeObjType.EFOT_PERFAB, -1, -1, -1, -1, -1, -1, -1, EFakeObjActivityAvatarType.EFOAAT_WORLD_BOSS_MODEL);
        }
        m_BossName.text = bossAttr.Name;
    }

    void UpdateBossAttr(GC_DispatchEventList.GC_SearchFriend_Ret.GC_GetGongChengBossInfo_Ret vMsg)
    {
        // Each of the first five children of m_Bossattr holds its value label as its own first
        // child, in the order HP, attack, defence, hit, miss.
        m_Bossattr.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = vMsg.Hp.ToString();
        m_Bossattr.transform.GetChild(1).GetChild(0).GetComponent<UILabel>().text = vMsg.Attack.ToString();
        m_Bossattr.transform.GetChild(2).GetChild(0).GetComponent<UILabel>().text = vMsg.Defence.ToString();
        m_Bossattr.transform.GetChild(3).GetChild(0).GetComponent<UILabel>().text = vMsg.Hit.ToString();
        m_Bossattr.transform.GetChild(4).GetChild(0).GetComponent<UILabel>().text = vMsg.Miss.ToString();
        // The "[i]" prefix is NGUI's italic markup for the level text.
        m_BossLevel.text = "[i]Lv."+ vMsg.Level.ToString();
    }

    void Init()
    {
        m_attrlist = rootTransform.GetComponent<AttributeList>();
        m_DropPanel = m_attrlist.m_lstGameObj[0];
        m_RankDrop = m_attrlist.m_lstGameObj[1];
        m_BossInfoPanel = m_attrlist.m_lstGameObj[2];
        m_Bossattr = m_attrlist.m_lstGameObj[3];
        m_Effect = m_attrlist.m_lstGameObj[4];
        m_BossName = m_attrlist.m_lstLabel[0];
        m_BossLevel = m_attrlist.m_lstLabel[1];
        Tips = m_attrlist.m_lstLabel[2];
        // The tips label shows the time description of the same activity row that InitPanel loads
        // into m_Data.
        Tips.text = DataInstance<Tab_ActivityBase>.Instance.GetDataById(11).TimeDesc;
        FakeObjTexture = m_attrlist.m_lstTexture[0];
        // The panel texture shows whatever the fake-object camera renders, which is how the boss
        // model appears here.
        FakeObjTexture.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;


        m_attrlist.m_lstUIButton[0].onClick.Add(new EventDelegate(OnHelpBtnClick));
        m_attrlist.m_lstUIButton[1].onClick.Add(new EventDelegate(OnEnterBtnClick));
        m_attrlist.m_lstUIButton[2].onClick.Add(new EventDelegate(OnBossDataBtnClick));
        // Buttons 3 and 4 both hide the boss info panel.
        m_attrlist.m_lstUIButton[3].onClick.Add(new EventDelegate(OnCloseBtnClick));
        m_attrlist.m_lstUIButton[4].onClick.Add(new EventDelegate(OnCloseBtnClick));
        m_attrlist.m_lstUIButton[5].onClick.Add(new EventDelegate(OnShopBtnClick));


        for (int i = 0; i < 8; i++)
        {
            // Wraps each drop slot in a UIItemCtrl, routes its button to the item's own click
            // handler and shares the effect template from object slot 5.
            vScript = this.CheckAndAddComp<UIItemCtrl>(m_DropPanel.transform.GetChild(i).gameObject, true);
            vScript.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(vScript.BtnOnClick));
            vScript.SetQualityEffect(m_attrlist.m_lstGameObj[5]);
        }

        for (int i = 0; i < 3; i++)
        {
            vScript = this.CheckAndAddComp<UIItemCtrl>(m_RankDrop.transform.GetChild(i).gameObject, true);
            vScript.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(vScript.BtnOnClick));
            vScript.SetQualityEffect(m_attrlist.m_lstGameObj[5]);
        }

        KillSprite = m_attrlist.m_lstGameObj[6];
        m_enum = TimeTick();
    }

    void InitPanel()
    {
        m_Data = DataInstance<Tab_ActivityBase>.Instance.GetDataById(11);
        if (m_Data == null)
            return;

        // On either early return, the drop slots keep whatever Init left in them.
        m_BossData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(1000);
        if (null == m_BossData)
        {
            return;
        }

        for (int i = 0; i < 8; i++)
        {
            vScript = this.CheckAndAddComp<UIItemCtrl>(m_DropPanel.transform.GetChild(i).gameObject, true);
            CItem data = new CItem();
            // Fills the eight drop slots from ShowItemIDList and the three rank slots from
            // SureDropItemIDList by position. Each list must have at least that many entries.
            data.ItemId = m_BossData.ShowItemIDList[i];
            vScript.ChangeItem(data);
            vScript.m_ShowGetPath = false;
        }

        for (int i = 0; i < 3; i++)
        {
            vScript = this.CheckAndAddComp<UIItemCtrl>(m_RankDrop.transform.GetChild(i).gameObject, true);
            CItem data = new CItem();
            data.ItemId = m_BossData.SureDropItemIDList[i];
            vScript.ChangeItem(data);
            vScript.m_ShowGetPath = false;
        }
    }

    Tab_WorldBoss m_BossData;

    UILabel Tips;
    /// <summary>
    /// Scratch reference reused by every slot loop; it holds only the last slot touched.
    /// </summary>
    UIItemCtrl vScript;

    GameObject KillSprite;

    /// <summary>
    /// Kept as a field so that Start and Stop receive the same iterator instance.
    /// </summary>
    IEnumerator m_enum;
    IEnumerator TimeTick()
    {
        while (true)
        {
            // Inside an open window, the effect shows unless the activity type reports the end, in
            // which case the kill sprite shows instead. Outside every window, both are hidden.
            if (ActivityTime())
            {
                if (QianFaData.ActivityType != GongChengActivityType.EGONGCHENG_ACTIVITY_END)
                {
                    m_Effect.SetActive(true);
                    KillSprite.SetActive(false);
                }
                else
                {
                    m_Effect.SetActive(false);
                    KillSprite.SetActive(true);
                }
            }
            else
            {
                KillSprite.SetActive(false);
                m_Effect.SetActive(false);
            }
            // Resumes on the next frame. The loop never exits by itself and runs until OnDisable
            // stops it.
            yield return 0;
        }
    }

    bool ActivityTime()
    {
        bool IsRight = false;

        // Checks five weekly window slots. A start entry of -1 marks an unused slot. The result is
        // true when any used slot passes both the begin and the end check, and later slots cannot
        // turn it back to false.
        for (int i = 0; i < 5; i++)
        {
            if (m_Data.OpenTimeList[i] != -1)
            {
                if (TimeCheckHelp.Instance.IsTrigger_BeginTime(ETimeType.EEveryWeek, m_Data.OpenTimeList[i]) &&
                    TimeCheckHelp.Instance.IsTrigger_EndTime(ETimeType.EEveryWeek, m_Data.EndTimeList[i]))
                {
                    IsRight = true;
                }
            }
        }

        return IsRight;
    }

    void OnShopBtnClick()
    {
        UIManager.ShowUI(18, (bool bSync, object[] vParam) =>
        {
            // Once the shop UI is open, fires an event that switches its currency tab to
            // EctInvest.
            CEventManager.Instance.FireEvent<int, int>(EEventType.UI_ACTIVE_CURRENCYTYPE_EVENT, (int)ECurrencyUIActiveType.UPDATE_TAG, (int)eCurrenType.EctInvest);
        });
    }


    void OnHelpBtnClick()
    {
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{14312}"), StrDictionary.GetClientDictionaryString("#{14311}"), NGUIText.Alignment.Left);
    }

    void OnEnterBtnClick()
    {
        //检查等级
        if (Singleton<ObjManager>.Instance.MainPlayer.BaseAttr.Level < (int)ESecretUnlockLevel.ESUT_QIANDAMOKU)
        {
            MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{8548}", ""));
            return;
        }

        // Requests entry to the boss using the same id that InitPanel uses for the Tab_WorldBoss
        // row, then closes the hosting UI.
        BossData.RequestGotoWorldBoss(1000);
        UIManager.CloseUI(385, true);
    }

    void OnBossDataBtnClick()
    {
        m_BossInfoPanel.SetActive(true);
    }

    void OnCloseBtnClick()
    {
        m_BossInfoPanel.SetActive(false);
    }
}

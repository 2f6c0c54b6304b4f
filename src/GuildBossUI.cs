/*
 * Drives a guild boss panel. It binds widgets from the attribute lists by index, then fills
 * labels, the food item slot, a reward grid and a rendered boss model from player data and config
 * tables. Button clicks become sound effects, network messages or path-finding. Awake creates the
 * FakeObject before InitInspector and Start, because Start may initialise it and Update ticks it
 * every frame. Enable and disable events, filtered by the root object's name, add or remove the
 * backpack, donation and show handlers, which refresh parts of the panel from the same player data
 * pool that Start reads.
 */
using UnityEngine;
using System.Collections.Generic;
using Games.Item;
using Games.FakeObject;
using Shark;

public class GuildBossUI : ComponentBase
{
    #region UIController
    //=====================================================================
    UILabel m_BossCountLabel;
    UILabel m_FoodCountLabel1;
    UILabel m_FoodCountLabel2;
    UILabel m_TimeLabel;
    UILabel m_BottomLabel;
    UILabel m_BossName;

    UIItemCtrl m_FoodItemCtrl;

    UIGrid m_BossRewardGrid;

    GameObject m_BossReward;
    GameObject m_BossRewardUnit;
    GameObject m_DonationAlert;
    GameObject m_BackToSceneBtn;

    UISprite DonateBtnSprite;
    UITexture m_BossShowTex;
    GameObject m_ItemTitle;
    GameObject m_Effect;

    /// <summary>
    /// Order matters here: m_BossShow must exist before Start checks FakeObjectById, and
    /// InitInspector must bind the widgets before Start writes to them. HandleOnEnable is called
    /// with the root object's own name so the three refresh handlers are registered at once,
    /// without waiting for an enable event.
    /// </summary>
    public override void Awake()
    {
        m_BossShow = new FakeObject();
        InitInspector();
        HandleOnEnable(rootObj.name);
        Start();
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnGuildBossEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnGuildBossDisable, HandleOnDisable);
    }
    /// <summary>
    /// Binds fields by fixed positions in the attribute lists, so reordering those lists rebinds
    /// widgets or throws an out-of-range error. The lists need at least six labels, eight game
    /// objects, one sprite, one texture and six buttons.
    /// </summary>
    private void InitInspector()
    {
        AttributeList tList = GetAttrList();
        List<GameObject> tObjList = tList.m_lstGameObj;
        List<UILabel> tLabelList = tList.m_lstLabel;
        List<UISprite> tSpriteList = tList.m_lstSprite;
        List<UITexture> tTextureList = tList.m_lstTexture;
        List<UIButton> tButtonList = tList.m_lstUIButton;

        m_BossCountLabel = tLabelList[0];
        m_FoodCountLabel1 = tLabelList[1];
        m_FoodCountLabel2 = tLabelList[2];
        m_TimeLabel = tLabelList[3];
        m_BottomLabel = tLabelList[4];
        m_BossName = tLabelList[5];

        // The effect and title objects are shared by the food slot and by every reward unit that
        // Start creates.
        m_Effect = tObjList[6];
        m_ItemTitle = tObjList[7];

        m_FoodItemCtrl = this.CheckAndAddComp<UIItemCtrl>(tObjList[0], true);
        m_FoodItemCtrl.SetQualityEffect(m_Effect);
        m_FoodItemCtrl.SetItemTitle(m_ItemTitle);

        // Clearing first leaves the food slot's button with only the item control's own click
        // handler.
        m_FoodItemCtrl.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_FoodItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_FoodItemCtrl.BtnOnClick));
        m_BossRewardGrid = tObjList[1].GetComponent<UIGrid>();

        m_BossReward = tObjList[2];
        m_BossRewardUnit = tObjList[3];

        m_DonationAlert = tObjList[4];
        m_BackToSceneBtn = tObjList[5];

        DonateBtnSprite = tSpriteList[0];
        m_BossShowTex = tTextureList[0];

        tButtonList[0].onClick.Add(new EventDelegate(OnClickCloseBtn));
        tButtonList[1].onClick.Add(new EventDelegate(OnClickRewardBtn));
        tButtonList[2].onClick.Add(new EventDelegate(OnClickBackToSence));
        tButtonList[3].onClick.Add(new EventDelegate(OnClickStartBtn));
        tButtonList[4].onClick.Add(new EventDelegate(OnClickDonateBtn));
        tButtonList[5].onClick.Add(new EventDelegate(OnClickRewardCloseBtn));

    }
    /// <summary>
    /// Fills the whole panel once from player data and tables. Reward units are added to the grid
    /// each time this runs, and no existing children are removed first.
    /// </summary>
    void Start()
    {
        GuildBossIndex = GameManager.gameManager.PlayerDataPool.GuildBossId;

        // The count is shown against a fixed maximum of 5, e.g. "3/5".
        m_BossCountLabel.text = GameManager.gameManager.PlayerDataPool.GuildBossCount + "/" + 5;
        m_FoodCountLabel1.text = GameManager.gameManager.PlayerDataPool.GuildBossItemCount.ToString();

        Tab_ActivityBase tabActivity = DataInstance<Tab_ActivityBase>.Instance.GetDataById(43);

        if (null != tabActivity)
        {
            string timeStr = StrDictionary.GetClientDictionaryString("#{1663076}");

            // Each non-negative open time contributes its day part (value / 10000) as a day name
            // from GetWeekChinese, with "、" after every entry but the last. For example, entries
            // 31930 and 51930 give the day-3 name, "、", then the day-5 name.
            for (int i = 0; i < tabActivity.OpenTimeList.Count; i++)
            {
                if (tabActivity.OpenTimeList[i] >= 0)
                {
                            if (i != tabActivity.OpenTimeList.Count-1)
                            {
                                timeStr += GetWeekChinese(tabActivity.OpenTimeList[i] / 10000) + "、";
                            }
                            else
                            {
                                timeStr += GetWeekChinese(tabActivity.OpenTimeList[i] / 10000);
                            }
                }
            }

            // Only the first open and end entries give the time range. Each entry is read as a
            // weekday times 10000 plus hour times 100 plus minute, so 31930 reads as day 3 at
            // 19:30. The minute is always shown as two digits.
            m_TimeLabel.text = timeStr + (tabActivity.OpenTimeList[0] % 10000) / 100 + ":" + ((tabActivity.OpenTimeList[0] % 10000) % 100).ToString("D2") + "-" + (tabActivity.EndTimeList[0] % 10000) / 100 + ":" + ((tabActivity.EndTimeList[0] % 10000) % 100).ToString("D2");
        }

        m_BottomLabel.text = StrDictionary.GetClientDictionaryString("#{57010}");

        CItem tItem = new CItem();
        tItem.ItemId = 105600001;
        // The slot count comes from the backpack, not from GuildBossItemCount, which label 1
        // shows.
        tItem.ItemCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(tItem.ItemId);

        m_FoodItemCtrl.m_IsShowNum = true;
        m_FoodItemCtrl.ChangeItem(tItem);

        // The donate button uses the sprite ending in 0 when the player holds none of the item,
        // and the one ending in 1 otherwise. The UIButton's normalSprite is set as well, so the
        // button keeps that sprite when its state changes.
        if (tItem.ItemCount == 0)
        {
            DonateBtnSprite.spriteName = "1_public_btne_0";

            if (DonateBtnSprite.GetComponent<UIButton>() != null)
            {
                DonateBtnSprite.GetComponent<UIButton>().normalSprite = "1_public_btne_0";
            }
        }
        else
        {
            DonateBtnSprite.spriteName = "1_public_btne_1";

            if (DonateBtnSprite.GetComponent<UIButton>() != null)
            {
                DonateBtnSprite.GetComponent<UIButton>().normalSprite = "1_public_btne_1";
            }
        }

        // The alert appears at 20 or more items, the same threshold CheckGuildDonationAlert uses.
        if (tItem.ItemCount < 20)
        {
            m_DonationAlert.SetActive(false);
        }
        else
        {
            m_DonationAlert.SetActive(true);
        }
        // The back button is shown only in state 2, the same state OnClickBackToSence requires.
        if (GameManager.gameManager.PlayerDataPool.GuildBossState == 2)
        {
            m_BackToSceneBtn.SetActive(true);
        }
        else
        {
            m_BackToSceneBtn.SetActive(false);
        }
        // Levels are grouped in tens to pick the config row. Levels 1 to 10 give row 1 and 11 to
        // 20 give row 2; level 15 gives 14 / 10 + 1 = 2. Level 0 gives -1 / 10 + 1 = 1, because
        // integer division truncates toward zero.
        Tab_GuildBoss tGuildBoss = DataInstance<Tab_GuildBoss>.Instance.GetDataById((GameManager.gameManager.PlayerDataPool.GuildBossLevel - 1)/10 + 1);

        if (null != tGuildBoss)
        {
            // The cost is FirstExpend while the count is 0 and OpenExpend after that. State 3
            // overrides both with "1".
            string expend = GameManager.gameManager.PlayerDataPool.GuildBossCount == 0 ? tGuildBoss.FirstExpend.ToString() : tGuildBoss.OpenExpend.ToString();

            if (GameManager.gameManager.PlayerDataPool.GuildBossState == 3)
            {
                expend = "1";
            }

            m_FoodCountLabel2.text = expend;

            // Ids of zero or below are skipped. Each positive id clones m_BossRewardUnit under the
            // grid and shows the item with its mask and combat widget hidden.
            for (int i = 0; i < tGuildBoss.ShowItemIDList.Count; i++)
            {
                if (tGuildBoss.ShowItemIDList[i] > 0)
                {
                    GameObject tBossReward = NGUITools.AddChild(m_BossRewardGrid.gameObject, m_BossRewardUnit);

                    UIItemCtrl t = this.CheckAndAddComp<UIItemCtrl>(tBossReward, true);
                    t.SetItemTitle(m_ItemTitle);
                    t.SetQualityEffect(m_Effect);
                    t.SetDefaultButtonClick();

                    CItem bItem = new CItem();
                    bItem.ItemId = tGuildBoss.ShowItemIDList[i];
                    t.ChangeItem(bItem);
                    t.m_Mask.SetActive(false);

                    t.m_Combat.gameObject.SetActive(false);
                }
            }

            // GuildBossIndex is used directly as a list index, so a value outside RoleBaseIDList
            // throws.
            int bossId = tGuildBoss.RoleBaseIDList[GuildBossIndex];

            Tab_RoleBaseAttr tRoleBase = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(bossId);

            if (null != tRoleBase)
            {
                m_BossName.text = tRoleBase.Name + " LV." + GameManager.gameManager.PlayerDataPool.GuildBossLevel;

                Tab_CharModel tEnv = DataInstance<Tab_CharModel>.Instance.GetDataById(tRoleBase.CharModelID);

                if (null != tEnv)
                {
                    // The model is rebuilt only when none exists or its fake object id differs.
                    // After a rebuild, the texture is pointed at the render target of the scene's
                    // FakeObjRoot camera.
                    if (m_BossShow.FakeObjectById == null || m_BossShow.FakeObjectById.Id != tEnv.FakeObjId)
                    {
                        m_BossShow.initFakeObject(tEnv.FakeObjId, GameManager.gameManager.ActiveScene.FakeObjTrans, Games.GlobeDefine.GameDefine_Globe.EFakeObjType.Normal,
                            activityAvatarType: Games.GlobeDefine.EFakeObjActivityAvatarType.GuildBoss);

                        m_BossShowTex.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;
                    }
                }
            }
        }
    }
    /// <summary>
    /// HandleOnDisable is called with the panel's own name so the three refresh handlers are
    /// removed before the enable and disable listeners themselves are dropped.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnGuildBossDisable, HandleOnDisable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnGuildBossEnable, HandleOnEnable);
    }
    /// <summary>
    /// Ticks the boss model every frame. The null check covers frames before Awake has created it.
    /// </summary>
    public override void Update()
    {
        if (null != m_BossShow)
        {
            m_BossShow.Update();
        }
    }
    /// <summary>
    /// Enable and disable events carry an object name. The method returns early when IsEqualObjName
    /// rejects that name, so events meant for other panels don't change this panel's subscriptions.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent(EEventType.BackPack_AddItem, UpdateItem);
        CEventManager.Instance.RegisterEvent(EEventType.GuildBossDonation, UpdateDonate);
        CEventManager.Instance.RegisterEvent(EEventType.GuildBossShow, UpdateStore);
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent(EEventType.BackPack_AddItem, UpdateItem);
        CEventManager.Instance.UnRegisterEvent(EEventType.GuildBossDonation, UpdateDonate);
        CEventManager.Instance.UnRegisterEvent(EEventType.GuildBossShow, UpdateStore);
    }
    /// <summary>
    /// Refreshes the donated count label, then the backpack-driven part of the panel.
    /// </summary>
    public void UpdateDonate()
    {
        m_FoodCountLabel1.text = GameManager.gameManager.PlayerDataPool.GuildBossItemCount.ToString();

        UpdateItem();
    }
    /// <summary>
    /// Repeats Start's food slot, donate button and alert logic with a fresh backpack count. It
    /// then fires the left-menu and donation-alert events so their listeners can refresh too.
    /// </summary>
    public void UpdateItem()
    {
        CItem tItem = new CItem();
        tItem.ItemId = 105600001;
        tItem.ItemCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(tItem.ItemId);

        m_FoodItemCtrl.m_IsShowNum = true;
        m_FoodItemCtrl.ChangeItem(tItem);

        if (tItem.ItemCount == 0)
        {
            DonateBtnSprite.spriteName = "1_public_btne_0";

            if (DonateBtnSprite.GetComponent<UIButton>() != null)
            {
                DonateBtnSprite.GetComponent<UIButton>().normalSprite = "1_public_btne_0";
            }
        }
        else
        {
            DonateBtnSprite.spriteName = "1_public_btne_1";

            if (DonateBtnSprite.GetComponent<UIButton>() != null)
            {
                DonateBtnSprite.GetComponent<UIButton>().normalSprite = "1_public_btne_1";
            }
        }

        if (tItem.ItemCount < 20)
        {
            m_DonationAlert.SetActive(false);
        }
        else
        {
            m_DonationAlert.SetActive(true);
        }
        CEventManager.Instance.FireEvent(EEventType.LeftMenu_GuildBoss);
        CEventManager.Instance.FireEvent(EEventType.GuildBoss_DonationAlert);
    }
    /// <summary>
    /// Refreshes both count labels and always shows the back button, without checking
    /// GuildBossState as Start does.
    /// </summary>
    public void UpdateStore()
    {
        m_BossCountLabel.text = GameManager.gameManager.PlayerDataPool.GuildBossCount.ToString() + "/" + 5;
        m_FoodCountLabel1.text = GameManager.gameManager.PlayerDataPool.GuildBossItemCount.ToString();

        if (!m_BackToSceneBtn.activeSelf)
        {
            m_BackToSceneBtn.SetActive(true);
        }
    }
    public void OnClickCloseBtn()
    {
        UIManager.CloseUI(270);
    }
    public void OnClickRewardBtn()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        UIAnimationUtil.AddPopUIAnimation(2, m_BossReward);

        m_BossReward.SetActive(true);
    }
    public void OnClickRewardCloseBtn()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        m_BossReward.SetActive(false);
    }
    /// <summary>
    /// Sends the whole backpack count of the item, read at click time, in a single donation
    /// message.
    /// </summary>
    public void OnClickDonateBtn()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021);
        GC_DispatchEventList.CG_DonateGuildBossItem msg = new GC_DispatchEventList.CG_DonateGuildBossItem();
        msg.ItemId = 105600001;
        msg.ItemCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(msg.ItemId);
        NetworkSystem.Instance.SendMessage(msg);
    }
    public void OnClickStartBtn()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021);
        GC_DispatchEventList.CG_StartGuildBoss msg = new GC_DispatchEventList.CG_StartGuildBoss();
        NetworkSystem.Instance.SendMessage(msg);
    }

    /// <summary>
    /// Does nothing unless the state is 2. It then builds an auto-search target from activity 43's
    /// NPC scene and position, with scene-change type 3 and the guild scene instance id. After
    /// starting the path, it closes UIs 270 and 100 if they are open.
    /// </summary>
    public void OnClickBackToSence()
    {
        if (GameManager.gameManager.PlayerDataPool.GuildBossState != 2)
        {
            return;
        }
        Tab_ActivityBase tabData = DataInstance<Tab_ActivityBase>.Instance.GetDataById(43);

        if (null != tabData)
        {
            AutoSearchPoint tActive = new AutoSearchPoint(tabData.TargetNpcSceneID, tabData.TargetNpcPosX, tabData.TargetNpcPosZ);
            tActive.ChangeSenceType = 3;
            tActive.ChangeBindId = GameManager.gameManager.PlayerDataPool.GuildSceneInstId;

            GameManager.gameManager.AutoSearch.BuildPath(tActive, true, true, 2f, AutoPathCallBack);

            if (UIManager.GetUIByUIInfo(270))
            {
                UIManager.CloseUI(270);
            }
            if (UIManager.GetUIByUIInfo(100))
            {
                UIManager.CloseUI(100);
            }
        }
    }
    /// <summary>
    /// Passed to BuildPath; when it is invoked, the main player switches to auto combat.
    /// </summary>
    private void AutoPathCallBack(params object[] param)
    {
        Singleton<ObjManager>.Instance.MainPlayer.EnterAutoCombat();
    }
    /// <summary>
    /// Static, so other code can check the alert without an open panel. It returns true at 20 or
    /// more of the item in the backpack.
    /// </summary>
    public static bool CheckGuildDonationAlert()
    {
        bool isShow = false;

        CItem tItem = new CItem();
        tItem.ItemId = 105600001;
        tItem.ItemCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(tItem.ItemId);

        if (tItem.ItemCount >= 20)
        {
            isShow = true;
        }
        return isShow;
    }

    /// <summary>
    /// Values 2 to 7 map to their own dictionary strings. A value of 1, or any value not listed,
    /// falls to the default string.
    /// </summary>
    private string GetWeekChinese(int week)
    {
        switch (week)
        {
            case 2:
                return StrDictionary.GetClientDictionaryString("#{1663078}"); 
            case 3:
                return StrDictionary.GetClientDictionaryString("#{1663079}"); 
            case 4:
                return StrDictionary.GetClientDictionaryString("#{1663080}"); 
            case 5:
                return StrDictionary.GetClientDictionaryString("#{1663081}"); 
            case 6:
                return StrDictionary.GetClientDictionaryString("#{1663082}"); 
            case 7:
                return StrDictionary.GetClientDictionaryString("#{1663083}"); 
            case 1:
            default:
                return StrDictionary.GetClientDictionaryString("#{1663077}"); 
        }
     }
    #endregion
    #region UIControllerData
    //=====================================================================
    /// <summary>
    /// 假对象
    /// </summary>
    public FakeObject m_BossShow;
    /// <summary>
    /// Set from player data in Start and used only as an index into the boss config's
    /// RoleBaseIDList.
    /// </summary>
    private int GuildBossIndex;
    #endregion
}

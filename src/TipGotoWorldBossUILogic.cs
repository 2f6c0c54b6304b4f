/*
 * Drives the panel that asks whether to enter a world boss scene, filled either from a position
 * record or from a boss id plus an OK callback, each delivered as an event that the static show
 * methods fire and the handlers registered in OnEnable receive. Both paths store a record in vData
 * and call ShowEnterCopyScenePanel, which reads the boss row, shows the entry item with owned and
 * needed counts and any shortfall price, and redraws whenever the item list changes. OK either
 * hands the boss id to the stored callback or runs GotoBossScene, which checks level, VIP and
 * money before leaving, possibly after a confirmation box.
 */
using UnityEngine;
using Games.Item;
using Shark;
using Games.Mission;

class TipGotoWorldBossUILogic : ComponentBase
{
    /// <summary>
    /// Filled in Awake from AttributeList game object slots 0 through 6 in the order declared here,
    /// so the prefab's slot order must match.
    /// </summary>
    public UILabel CSDesc;
    public UILabel CSNeedItemDesc;
    public UIItemCtrl CSItemCtrl;
    public UILabel CSNeedMoneyDesc;
    public UILabel PointDesc;
    public UISprite PointIcon;
    public UILabel PointValue;
    /// <summary>
    /// Receives the boss id when OK is pressed on a panel opened through OnShowUIWithDel, replacing
    /// the normal scene-entry path.
    /// </summary>
    public delegate void OnOkBtnClick(int nId);

    /// <summary>
    /// Null until a show event arrives, which makes item-change refreshes before that do nothing.
    /// </summary>
    WorldBossData.PositionData vData;
    /// <summary>
    /// Set only by InitPanelWithDel and cleared by InitPanel; when non-null, OK calls it instead of
    /// GotoBossScene.
    /// </summary>
    OnOkBtnClick Del;

    public override void Awake()
    {
        AttributeList tAtt = this.rootObj.GetComponent<AttributeList>();
        CSDesc = tAtt.m_lstGameObj[0].GetComponent<UILabel>();
        CSNeedItemDesc = tAtt.m_lstGameObj[1].GetComponent<UILabel>();
        CSItemCtrl = CheckAndAddComp<UIItemCtrl>(tAtt.m_lstGameObj[2]);
        CSNeedMoneyDesc = tAtt.m_lstGameObj[3].GetComponent<UILabel>();
        PointDesc = tAtt.m_lstGameObj[4].GetComponent<UILabel>();
        PointIcon = tAtt.m_lstGameObj[5].GetComponent<UISprite>();
        PointValue = tAtt.m_lstGameObj[6].GetComponent<UILabel>();
        EventDelegate.Add(tAtt.m_lstUIButton[0].onClick, OnEnterCopySceneBtnClick);
        EventDelegate.Add(tAtt.m_lstUIButton[1].onClick, OnCloseEnterCopySceneBtnClick);
        // Handlers are registered here and removed in Dispose through OnDisable, so each Awake
        // needs a matching Dispose or CEventManager keeps calling into this object.
        this.OnEnable();
    }

    public override void Dispose()
    {
        // Unregisters first so no event handler runs against the widgets nulled below.
        this.OnDisable();
        CSDesc = null;
        CSNeedItemDesc = null;
        CSItemCtrl = null;
        CSNeedMoneyDesc = null;
        PointDesc = null;
        PointIcon = null;
        PointValue = null;
    }

    void OnEnable()
    {
        // The item-list handler lets the owned count and shortfall price refresh while the panel
        // is open.
        CEventManager.Instance.RegisterEvent(EEventType.ET_ItemListChange,
            OnItemChange);
        CEventManager.Instance.RegisterEvent<WorldBossData.PositionData>(EEventType.ET_ShowUI_WorldBoss,
            InitPanel);
        CEventManager.Instance.RegisterEvent<int, OnOkBtnClick>(EEventType.ET_ShowUI_WorldBossWithDel,
            InitPanelWithDel);
    }

    void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_ItemListChange,
            OnItemChange);
        CEventManager.Instance.UnRegisterEvent<WorldBossData.PositionData>(EEventType.ET_ShowUI_WorldBoss,
            InitPanel);
        CEventManager.Instance.UnRegisterEvent<int, OnOkBtnClick>(EEventType.ET_ShowUI_WorldBossWithDel,
            InitPanelWithDel);
    }

    void InitPanel(WorldBossData.PositionData data)
    {
        // Clearing Del sends OK down the normal GotoBossScene path for this record.
        vData = data;
        Del = null;
        ShowEnterCopyScenePanel();
    }

    /// <summary>
    /// Only IntParam of the new position record is set, which is all ShowEnterCopyScenePanel needs.
    /// Del stays set until a plain position record reopens the panel, so OK takes the callback path until then.
    /// </summary>
    void InitPanelWithDel(int nId, OnOkBtnClick del)
    {
        vData = new WorldBossData.PositionData();
        vData.IntParam = nId;
        Del = del;
        ShowEnterCopyScenePanel();
    }

    void OnItemChange()
    {
        ShowEnterCopyScenePanel();
    }

    void ShowEnterCopyScenePanel()
    {
        if (vData == null)
        {
            return;
        }
        // The boss row is looked up on every refresh; a missing row leaves the panel showing what
        // it last showed.
        Tab_WorldBoss tabBoss = DataInstance<Tab_WorldBoss>.Instance.GetDataById(vData.IntParam);
        if (tabBoss == null)
        {
            return;
        }
        // Integer division takes the hundreds part of Class as the type code, e.g. Class 405 gives
        // 4 and 1102 gives 11; the code picks the text keys here and the cost rule in
        // GetEnterCostNum.
        int nType = tabBoss.Class / 100;
        Tab_CommonItem tabItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(tabBoss.CostItemID);

        //根据需要消耗道具的不同显示不同的信息
        if (tabItem != null)
        {
            // Type codes other than 3, 4, 7, 9 and 11 leave CSDesc with its previous text.
            if (nType == 3)
            {
                UIManager.SetLabel(CSDesc, StrDictionary.GetClientDictionaryString("#{11171}"));
            }
            else if (nType == 4)
            {
                UIManager.SetLabel(CSDesc, StrDictionary.GetClientDictionaryString("#{46002}"));
            }
            else if (nType == 7)
            {
                UIManager.SetLabel(CSDesc, StrDictionary.GetClientDictionaryString("#{46205}"));
            }
            else if (nType == 9)
            {
                UIManager.SetLabel(CSDesc, StrDictionary.GetClientDictionaryString("#{46316}"));
            }
            else if (nType == 11)
            {
                UIManager.SetLabel(CSDesc, StrDictionary.GetClientDictionaryString("#{4715}"));
            }

            // The CItem already in the slot is reused when present; its count is zeroed because
            // owned/needed is written to the count label separately below.
            CItem tItem = CSItemCtrl.Item;
            if (tItem == null)
            {
                tItem = new CItem();
            }
            tItem.ItemId = tabBoss.CostItemID;
            tItem.ItemCount = 0;
            CSItemCtrl.ChangeItem(tItem);
            CSItemCtrl.SetDefaultButtonClick();

            //根据已挑战次数分别处理
            int nOwnNum = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(tabBoss.CostItemID);
            // The needed count can rise with today's entries, so the shortfall is judged against
            // the current price rather than the table's base CostNum.
            int nItemNum = GetEnterCostNum(nType, tabBoss.CostNum);
            string strOwnNum = null;
            // On a shortfall the owned count is coloured and the money text shows MoneyCost times
            // the missing items, e.g. owning 1 of 3 with MoneyCost 50 shows 100; types 4, 7, 9 and
            // 11 have their own keys and every other type, 3 included, uses the default one.
            if (nOwnNum < nItemNum)
            {
                GameManager.gameManager.SoundManager.PlaySoundEffect(ESoundList.ESL_Touch);
                strOwnNum = ChatTool.SetTextColor(ColorManager.UINeedGoldColor[1], nOwnNum.ToString());
                int nNeedCount = nItemNum - nOwnNum;
                CSNeedMoneyDesc.gameObject.SetActive(true);
                if (nType == 4)
                {
                    UIManager.SetLabel(CSNeedMoneyDesc, StrDictionary.GetClientDictionaryString("#{46004}", tabBoss.MoneyCost * nNeedCount));
                }
                else if (nType == 7)
                {
                    UIManager.SetLabel(CSNeedMoneyDesc, StrDictionary.GetClientDictionaryString("#{46206}", tabBoss.MoneyCost * nNeedCount));
                }
                else if (nType == 9)
                {
                    UIManager.SetLabel(CSNeedMoneyDesc, StrDictionary.GetClientDictionaryString("#{46317}", tabBoss.MoneyCost * nNeedCount));
                }
                else if (nType == 11)
                {
                    UIManager.SetLabel(CSNeedMoneyDesc, StrDictionary.GetClientDictionaryString("#{4700}", tabBoss.MoneyCost * nNeedCount));
                }
                else
                {
                    UIManager.SetLabel(CSNeedMoneyDesc, StrDictionary.GetClientDictionaryString("#{11164}", tabBoss.MoneyCost * nNeedCount));
                }

            }
            else
            {
                strOwnNum = nOwnNum.ToString();
                CSNeedMoneyDesc.gameObject.SetActive(false);
            }
            // Shown as owned/needed, e.g. "1/3", with the owned part coloured when short.
            CSItemCtrl.SetCountLabel(strOwnNum + "/" + nItemNum);
            UIManager.SetLabel(CSNeedItemDesc, StrDictionary.GetClientDictionaryString("#{46003}", tabItem.Name, nItemNum));
        }

        // Shown only when a money type of 0 or above and a positive amount are both set; this runs
        // even when the boss has no cost item row.
        if (tabBoss.GetMoneyType >= 0 && tabBoss.GetMoneyValue > 0)
        {
            PointDesc.gameObject.SetActive(true);
            UIManager.SetLabel(PointDesc, StrDictionary.GetClientDictionaryString("#{46328}"));

            UIManager.SetSprite(PointIcon, ixlavo.hotfix.Utils.GetMoneyIcon((MONEYTYPE)tabBoss.GetMoneyType));
            UIManager.SetLabel(PointValue, tabBoss.GetMoneyValue.ToString());
        }
        else
        {
            PointDesc.gameObject.SetActive(false);
        }

    }

    public void OnEnterCopySceneBtnClick()
    {
        // With a callback the panel only reports the boss id and closes; no level, VIP or money
        // checks run.
        if (Del != null)
        {
            Del(vData.IntParam);
            UIManager.CloseUI(UIInfo.TipGotoWorldBossWin);
            return;
        }

        GameManager.gameManager.SoundManager.PlaySoundEffect(ESoundList.ESL_Touch);
        GotoBossScene();
    }

    public void OnCloseEnterCopySceneBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(ESoundList.ESL_Touch);
        UIManager.CloseUI(UIInfo.TipGotoWorldBossWin);
    }

    void GotoBossScene()
    {
        // The row is read again so the checks use current table and player data.
        Tab_WorldBoss tabBoss = DataInstance<Tab_WorldBoss>.Instance.GetDataById(vData.IntParam);
        if (tabBoss == null)
        {
            return;
        }

        Tab_SceneClass tabSceneClass = DataInstance<Tab_SceneClass>.Instance.GetDataById(tabBoss.SceneID);
        if (tabSceneClass != null)
        {
            // Entry is refused while the player's level is below LevelLimit; a missing scene row
            // skips this check.
            if (tabSceneClass.LevelLimit > GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level)
            {
                MessageTipManager.ShowTips(GameConst.StringInfo11002, tabSceneClass.LevelLimit);
                return;
            }
        }

        int nType = tabBoss.Class / 100;

        int nOwnNum = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(tabBoss.CostItemID);

        // The same cost as the panel shows.
        int nItemNum = GetEnterCostNum(nType, tabBoss.CostNum);

        int nVipLvl = GameManager.gameManager.PlayerDataPool.VipLvl;

        if (nOwnNum < nItemNum)//需要钱
        {
            // For type 3 only, lacking items while below VIPLimit opens the recharge tip with the
            // required VIP level and closes this panel before any money check.
            if (tabBoss.Class / 100 == 3 && nVipLvl < tabBoss.VIPLimit)
            {
                GameManager.gameManager.SoundManager.PlaySoundEffect(ESoundList.ESL_Touch);
                UIManager.ShowUI(UIInfo.TipRecharge, TipRecharge.OnOpenUI, StrDictionary.GetClientDictionaryString("#{11175}"), tabBoss.VIPLimit);
                UIManager.CloseUI(UIInfo.TipGotoWorldBossWin);
                return;
            }
            PlayerData.MONEY tMoney = GameManager.gameManager.PlayerDataPool.Money;

            int nNeedCount = nItemNum - nOwnNum;
            // Diamond and game money are summed against MoneyCost times the missing items; e.g. 40
            // + 50 = 90 falls short of 2 × 50 = 100, so the recharge tip opens.
            if (tMoney.GetMoneyByType((int)MONEYTYPE.MONEY_DIAMOND) + tMoney.GetMoneyByType((int)MONEYTYPE.MONEY_GAMEMONEY) < tabBoss.MoneyCost * nNeedCount)
            {
                UIManager.ShowUI(UIInfo.TipRecharge, null);
                UIManager.CloseUI(UIInfo.TipGotoWorldBossWin);
                return;
            }
        }

        //是否需要弹确认框
        Tab_SceneClass scn = DataInstance<Tab_SceneClass>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.CurSceneClassId);
        // A confirmation box appears only when the current scene has an exit text and IsNeedNotick
        // allows it for this scene and VIP level; its OK passes vData to ExitSceneGotoBoss.
        if (scn != null && scn.ExitTextID > 0)
        {
            if (WorldBossData.IsNeedNotick(scn.SceneID,nVipLvl))
            {
                MessageBoxLogic.OpenOKCancelBox(
                         StrDictionary.GetClientDictionaryString("#{" + scn.ExitTextID + "}"),
                         null, (_param) => WorldBossData.ExitSceneGotoBoss(_param),
                         null, vData, null,
                         NGUIText.Alignment.Left, -1, -1,
                         StrDictionary.GetClientDictionaryString("#{1672020}"), StrDictionary.GetClientDictionaryString("#{1672002}")
                         );
                return;
            }
        }

        // Reached when no confirmation box is needed.
        WorldBossData.ExitSceneGotoBoss(vData);
    }


    /// <summary>
    /// The cost in items for entering a boss of type nType. For types 4, 7, 9 and 11 it grows with
    /// today's entry count and is looked up in Tab_PackageUnlock at a per-type base plus the count,
    /// for example 2000 + 3 gives 2003 for type 4. If no row exists, nCostNum is used.
    /// </summary>
    int GetEnterCostNum(int nType, int nCostNum)
    {
        // Types other than 4, 7, 9 and 11 return nCostNum unchanged.
        int nItemNum = nCostNum;
        if (nType == 4)
        {
            int nCount = GameManager.gameManager.PlayerDataPool.WorldBossData.GetCount(EMissionDataId.EMD_WB_BOW_BOSS_DAILY_ENTER_COUNT);
            Tab_PackageUnlock tUnlock = DataInstance<Tab_PackageUnlock>.Instance.GetDataById(2000 + nCount);
            if (tUnlock != null)
            {
                nItemNum = tUnlock.ItemNum;
            }
        }
        else if (nType == 7)
        {
            int nCount = GameManager.gameManager.PlayerDataPool.WorldBossData.GetCount(EMissionDataId.EMD_WB_GATHIA_BOSS_DAILY_ENTER_COUNT);
            Tab_PackageUnlock tUnlock = DataInstance<Tab_PackageUnlock>.Instance.GetDataById(4000 + nCount);
            if (tUnlock != null)
            {
                nItemNum = tUnlock.ItemNum;
            }
        }
        else if (nType == 9)
        {
            int nCount = GameManager.gameManager.PlayerDataPool.WorldBossData.GetCount(EMissionDataId.EMD_WB_WENDAO_BOSS_DAILY_ENTER_COUNT);
            Tab_PackageUnlock tUnlock = DataInstance<Tab_PackageUnlock>.Instance.GetDataById(5000 + nCount);
            if (tUnlock != null)
            {
                nItemNum = tUnlock.ItemNum;
            }
        }
        else if (nType == 11)
        {
            int nCount = GameManager.gameManager.PlayerDataPool.WorldBossData.GetCount(EMissionDataId.EMD_WB_CAMPSITE_BOSS_DAILY_ENTER_COUNT);
            Tab_PackageUnlock tUnlock = DataInstance<Tab_PackageUnlock>.Instance.GetDataById(7000 + nCount);
            if (tUnlock != null)
            {
                nItemNum = tUnlock.ItemNum;
            }
        }
        return nItemNum;
    }

    public static void OnShowUI(bool bSucc, object[] param)
    {
        // A first element that is not a PositionData arrives as null through the as cast, and
        // InitPanel then stores null so later refreshes draw nothing.
        CEventManager.Instance.FireEvent(EEventType.ET_ShowUI_WorldBoss, param[0] as WorldBossData.PositionData);
    }

    /// <summary>
    /// 带委托的打开世界boss界面
    /// </summary>
    public static void OnShowUIWithDel(bool bSucc, object[] param)
    {
        // The first element is unboxed as the boss id, so anything but a boxed int throws here;
        // the second is the callback.
        CEventManager.Instance.FireEvent(EEventType.ET_ShowUI_WorldBossWithDel, (int)param[0], param[1] as OnOkBtnClick);
    }

}

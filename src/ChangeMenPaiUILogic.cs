/*
 * Lets the player pick a new menpai and request the change. OnShowUI fires ET_MENPAI_OPEN with an
 * item guid. Init, subscribed from Awake, stores that guid, builds the left list of candidate
 * menpai and selects its first entry. Selecting an entry shows its card model through a FakeObject
 * rendered to FakeTexture, sets CurId and rebuilds the condition list on the right. The change
 * button re-checks the same condition table. Only when every condition passes does it send
 * CG_ChangeMenPai_Ask with the stored guid and close the UI.
 */
using System;
using System.Collections.Generic;
using Games.Item;
using Shark;
using UnityEngine;

public class ChangeMenPaiUILogic : ComponentBase
{
    public GameObject MenPaiUnit;
    public UIGrid MenPaiList;
    public UIScrollView ScrollView;

    public GameObject ConditionUnit;
    public UIGrid ConditionList;

    public UITexture FakeTexture;
    private Games.FakeObject.FakeObject FakeObj;

    /// <summary>
    /// Holds a Tab_ChangeJobBase id of the form MenPai + ChangeJobLevel, as written into each list
    /// entry's name. It stays -1 until an entry is selected.
    /// </summary>
    private int CurId = -1;
    /// <summary>
    /// Guid of the backpack item that opened the panel; it is sent with the change request.
    /// </summary>
    private long ItemGuid = -1;
    
    #region UI Base
    public override void Awake()
    {
        InitAttr();
        FakeObj = new Games.FakeObject.FakeObject();
        // InitAttr must run first because it assigns FakeTexture. The texture then shows whatever
        // the scene's fake-object camera renders.
        FakeTexture.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;
        OnEnable();
    }

    public override void Dispose()
    {
        OnDisable();
        OnDestroy();

        MenPaiUnit = null;
        MenPaiList = null;
        ScrollView = null;

        ConditionUnit = null;
        ConditionList = null;

        FakeTexture = null;
    }

    public override void Update()
    {
        // Drives the displayed model each frame.
        if (FakeObj != null)
        {
            FakeObj.Update();
        }
    }
    #endregion

    #region Btn Method
    private void InitAttr()
    {
        AttributeList attrList = rootObj.GetComponent<AttributeList>();
        MenPaiUnit = attrList.m_lstGameObj[0];
        MenPaiList = attrList.m_lstGameObj[1].GetComponent<UIGrid>();
        ScrollView = attrList.m_lstGameObj[2].GetComponent<UIScrollView>();

        ConditionUnit = attrList.m_lstGameObj[3];
        ConditionList = attrList.m_lstGameObj[4].GetComponent<UIGrid>();
        FakeTexture = attrList.m_lstGameObj[5].GetComponent<UITexture>();

        // Order in m_lstUIButton: 0 is change, 1 is help, 2 is close.
        EventDelegate.Add(attrList.m_lstUIButton[0].onClick, new EventDelegate.Callback(OnChangeBtnClick));
        EventDelegate.Add(attrList.m_lstUIButton[1].onClick, new EventDelegate.Callback(OnHelpBtnClick));
        EventDelegate.Add(attrList.m_lstUIButton[2].onClick, new EventDelegate.Callback(OnCloseBtnClick));
    }

    private void OnEnable()
    {
        CEventManager.Instance.RegisterEvent<long>(EEventType.ET_MENPAI_OPEN, Init);
    }

    private void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent<long>(EEventType.ET_MENPAI_OPEN, Init);
    }

    private void OnDestroy()
    {
        FakeObj.HideFakeObj(true);
    }
    #endregion

    #region Click Btn Method
    /// <summary>
    /// The entry's name carries its Tab_ChangeJobBase id, set in InitLeftList. A name that does not
    /// parse, or that has no table row, leaves the current selection unchanged.
    /// </summary>
    public void OnMenPaiUnitBtnClick(GameObject go)
    {
        int nId = -1;
        if (!Int32.TryParse(go.name, out nId))
        {
            return;
        }

        Tab_ChangeJobBase tabChangeJobData = DataInstance<Tab_ChangeJobBase>.Instance.GetDataById(nId);
        if (tabChangeJobData == null)
        {
            return;
        }

        // The disabled button marks the selection: every entry is re-enabled first, then only the
        // clicked one is disabled.
        ClearAllBtn();
        UIButton button = go.GetComponent<UIButton>();
        if (button != null)
        {
            button.isEnabled = false;
        }
        InitFakeObj(tabChangeJobData.CardFakeObjId);
        // CurId must be set before InitRightPanel, which reads it to decide the partner condition.
        CurId = nId;
        InitRightPanel();
    }

    public void OnChangeBtnClick()
    {
        // Nothing is selected yet.
        if (CurId < 0)
        {
            return;
        }

        Tab_ChangeJobBase tabChangeJobData = DataInstance<Tab_ChangeJobBase>.Instance.GetDataById(CurId);
        if (tabChangeJobData == null)
        {
            return;
        }

        bool bEnable = true;
        Dictionary<int, Tab_ChangeMenPaiCondition>.Enumerator enumerator = DataInstance<Tab_ChangeMenPaiCondition>.Instance.GetData().GetEnumerator();
        // Conditions are checked in dictionary order, and the loop stops at the first failure, so
        // at most one tip is shown.
        while (enumerator.MoveNext())
        {
            switch ((EChangeMenPaiConditionType)enumerator.Current.Value.Type)
            {
                case EChangeMenPaiConditionType.ECMPCT_LEVEL:
                    bEnable = GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level >= enumerator.Current.Value.Param;
                    if (!bEnable)
                    {
                        MessageTipManager.ShowTips(48007);
                    }
                    
                    break;
                case EChangeMenPaiConditionType.ECMPCT_MAP:
                    bEnable = GameManager.gameManager.PlayerDataPool.CurSceneClassId == enumerator.Current.Value.Param;
                    if (!bEnable)
                    {
                        MessageTipManager.ShowTips(48008);
                    }

                    break;
                case EChangeMenPaiConditionType.ECMPCT_BACKPACK:
                    bEnable = GameManager.gameManager.PlayerDataPool.BackPack.GetCanContainerSize() >= enumerator.Current.Value.Param;
                    if (!bEnable)
                    {
                        MessageTipManager.ShowTips(48009);
                    }

                    break;
                case EChangeMenPaiConditionType.ECMPCT_HAS_PARTNER:
                    // When the function flag is off or the change keeps the same sex, bEnable is
                    // left unchanged. It is true at this point, because any earlier false would
                    // have ended the loop, so the condition passes.
                    if (BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int) EGatewayFunctionFlags.EGFT_NOHUSBANDOPENFLAG) &&
                        isChangeSex(CurId / 10 * 10))
                    {
                        bEnable = GameManager.gameManager.PlayerDataPool.PartnerGuid <= 0;
                    }

                    if (!bEnable)
                    {
                        MessageTipManager.ShowTips(34610);
                    }

                    break;
            }

            if (!bEnable)
            {
                break;
            }
        }
        enumerator.Dispose();

        if (!bEnable)
        {
            return;
        }

        GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangeMenPai_Ask cc = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangeMenPai_Ask();
        // Integer division drops the last digit: CurId 203 becomes 200. That is the MenPai part of
        // an id built as MenPai + ChangeJobLevel, provided MenPai is a multiple of 10 and the
        // level is below 10.
        cc.MenPai = CurId / 10 * 10;
        cc.ItemGuid = ItemGuid;
        NetworkSystem.Instance.SendMessage(cc);
        UIManager.CloseUI(UIInfo.ChangeMenPaiUI);
    }

    public void OnHelpBtnClick()
    {
        string strTitle = StrDictionary.GetClientDictionaryString("#{48005}");
        string strContent = StrDictionary.GetClientDictionaryString("#{48004}");
        HelpTipsUI.OpenWaitBox(strTitle, strContent, NGUIText.Alignment.Left);
    }

    public void OnCloseBtnClick()
    {
        UIManager.CloseUI(UIInfo.ChangeMenPaiUI);
    }

    /// <summary>
    /// Compares the Sex of the role base behind the player's current menpai with the Sex behind
    /// nTargetMenPai. Any missing table row gives false.
    /// </summary>
    private bool isChangeSex(int nTargetMenPai)
    {
        int nMenPai = Singleton<ObjManager>.Instance.MainPlayer.MenPai;
        Tab_OccupationBase tabData0 = DataInstance<Tab_OccupationBase>.Instance.GetDataById(nMenPai);
        if (tabData0 == null)
        {
            return false;
        }

        Tab_RoleBaseAttr tabRoleData0 = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(tabData0.RoleBaseId);
        if (tabRoleData0 == null)
        {
            return false;
        }

        int nSex = tabRoleData0.Sex;

        Tab_OccupationBase tabData1 = DataInstance<Tab_OccupationBase>.Instance.GetDataById(nTargetMenPai);
        if (tabData1 != null)
        {
            Tab_RoleBaseAttr tabRoleData1 = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(tabData1.RoleBaseId);
            if (tabRoleData1 != null && nSex != tabRoleData1.Sex)
            {
                return true;
            }
        }

        return false;
    }
    #endregion

    #region Init Method
    /// <summary>
    /// Re-enables every child of the grid, hidden ones included.
    /// </summary>
    private void ClearAllBtn()
    {
        for (int i = 0; i < MenPaiList.transform.childCount; ++i)
        {
            UIButton btn = MenPaiList.transform.GetChild(i).GetComponent<UIButton>();
            if (btn != null)
            {
                btn.isEnabled = true;
            }
        }
    }

    private void Init(long lGuid)
    {
        // The guid is stored before the lookup, so it is kept even when the item is not found and
        // the panel is not filled.
        ItemGuid = lGuid;
        CItem curItem = GameManager.gameManager.PlayerDataPool.BackPack.GetItemByGuid(lGuid);
        if (curItem == null)
        {
            return;
        }

        Tab_CommonItem tabItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(curItem.ItemId);
        if (tabItem == null)
        {
            return;
        }

        int nTargetMenPai = -1;
        // With use logic 38 and a positive UseParam, that parameter is the only menpai listed.
        // Otherwise -1 lets InitLeftList list every menpai except the current one.
        if (tabItem.UseLogicId == 38 && tabItem.UseParam > 0)
        {
            nTargetMenPai = tabItem.UseParam;
        }
        InitLeftList(nTargetMenPai);
        // Selects the first entry; InitLeftList fills children in order from index 0.
        OnMenPaiUnitBtnClick(MenPaiList.transform.GetChild(0).gameObject);
    }

    /// <summary>
    /// Walks Tab_CreatePlayer, skipping the player's own menpai and, when nMenPai is positive,
    /// every other menpai too. Each remaining menpai whose MenPai + ChangeJobLevel id exists in
    /// Tab_ChangeJobBase gets a list entry.
    /// </summary>
    private void InitLeftList(int nMenPai)
    {
        int nCurNums = 0;
        int nCurMenPai = GameManager.gameManager.PlayerDataPool.AttrData.MenPai;
        int nCurChgLvl = GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.ChangeJobLevel;
        Dictionary<int, Tab_CreatePlayer>.Enumerator enumerator = DataInstance<Tab_CreatePlayer>.Instance.GetData().GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (enumerator.Current.Value.MenPai == nCurMenPai)
            {
                continue;
            }

            if (nMenPai > 0 && nMenPai != enumerator.Current.Value.MenPai)
            {
                continue;
            }

            // For MenPai 200 and ChangeJobLevel 3, the job id is 203.
            int nId = enumerator.Current.Value.MenPai + nCurChgLvl;
            Tab_ChangeJobBase tabJob = DataInstance<Tab_ChangeJobBase>.Instance.GetDataById(nId);
            if (tabJob == null)
            {
                continue;
            }

            GameObject go = null;
            // Existing children are reused in order, and a new one is cloned from MenPaiUnit only
            // when the grid runs out. Children past nCurNums are hidden after the loop.
            if (nCurNums < MenPaiList.transform.childCount)
            {
                go = MenPaiList.transform.GetChild(nCurNums).gameObject;
            }

            if (go == null)
            {
                go = UnityEngine.Object.Instantiate(MenPaiUnit, MenPaiList.transform);
            }

            nCurNums += 1;
            go.SetActive(true);
            go.name = nId.ToString();

            Transform trans = go.transform.Find("Icon");
            if (trans != null)
            {
                UIManager.SetSprite(trans.GetComponent<UISprite>(), "mp_" + enumerator.Current.Value.MenPai);
            }

            trans = go.transform.Find("Name");
            if (trans != null)
            {
                UIManager.SetLabel(trans.GetComponent<UILabel>(), tabJob.MenPaiName);
            }

            // Assigning onClick replaces any earlier handler, so a reused entry does not gather
            // duplicate callbacks.
            UIEventListener.Get(go).onClick = OnMenPaiUnitBtnClick;
        }
        enumerator.Dispose();

        for (int i = nCurNums; i < MenPaiList.transform.childCount; ++i)
        {
            MenPaiList.transform.GetChild(i).gameObject.SetActive(false);
        }

        // Lays out the grid after the entries change, then moves the scroll view back to its
        // start.
        MenPaiList.Reposition();
        ScrollView.ResetPosition();
    }

    private void InitRightPanel()
    {
        int nCurNum = 0;
        Dictionary<int, Tab_ChangeMenPaiCondition>.Enumerator enumerator = DataInstance<Tab_ChangeMenPaiCondition>.Instance.GetData().GetEnumerator();
        while (enumerator.MoveNext())
        {
            // The partner row is shown only when the function flag is on and the selected menpai
            // changes the player's sex. The other condition types are always listed.
            if (enumerator.Current.Value.Type == (int) EChangeMenPaiConditionType.ECMPCT_HAS_PARTNER &&
                (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int) EGatewayFunctionFlags.EGFT_NOHUSBANDOPENFLAG) ||
                !isChangeSex(CurId / 10 * 10)))
            {
                continue;
            }

            GameObject go = null;
            if (nCurNum < ConditionList.transform.childCount)
            {
                go = ConditionList.transform.GetChild(nCurNum).gameObject;
            }

            if (go == null)
            {
                go = UnityEngine.Object.Instantiate(ConditionUnit, ConditionList.transform);
            }

            go.SetActive(true);
            // Condition rows are named by their table key.
            go.name = enumerator.Current.Key.ToString();

            ResetCondition(go.transform, enumerator.Current.Value);

            nCurNum += 1;
        }
        enumerator.Dispose();

        for (int i = nCurNum; i < ConditionList.transform.childCount; ++i)
        {
            ConditionList.transform.GetChild(i).gameObject.SetActive(false);
        }

        ConditionList.Reposition();
    }

    /// <summary>
    /// Fills one condition row. It builds the description text and decides whether the player meets
    /// the condition. Then it shows either the Right or the Wrong child and sets the Desc label.
    /// </summary>
    private void ResetCondition(Transform trans, Tab_ChangeMenPaiCondition data)
    {
        string strDesc = "";
        bool bSatisfy = false;
        EChangeMenPaiConditionType type = (EChangeMenPaiConditionType) data.Type;
        switch (type)
        {
            case EChangeMenPaiConditionType.ECMPCT_LEVEL:
                // A positive level goes through string 1672035 with a formatted level, while a
                // level of 0 or less uses 1672036 instead. Either result is then wrapped by 48001.
                strDesc = data.Param > 0 ? StrDictionary.GetClientDictionaryString("#{1672035}", ixlavo.hotfix.Utils.GetLvlString(data.Param, true)) : StrDictionary.GetClientDictionaryString("#{1672036}");
                strDesc = StrDictionary.GetClientDictionaryString("#{48001}", strDesc);
                bSatisfy = GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level >= data.Param;
                break;
            case EChangeMenPaiConditionType.ECMPCT_MAP:
                Tab_SceneClass tabData = DataInstance<Tab_SceneClass>.Instance.GetDataById(data.Param);
                // With no scene row, the description stays empty and the row shows as not met.
                if (tabData != null)
                {
                    strDesc = StrDictionary.GetClientDictionaryString("#{48002}", tabData.Name);
                    bSatisfy = GameManager.gameManager.PlayerDataPool.CurSceneClassId == data.Param;
                }

                break;
            case EChangeMenPaiConditionType.ECMPCT_BACKPACK:
                strDesc = StrDictionary.GetClientDictionaryString("#{48003}", data.Param);
                bSatisfy = GameManager.gameManager.PlayerDataPool.BackPack.GetCanContainerSize() >= data.Param;
                break;
            case EChangeMenPaiConditionType.ECMPCT_HAS_PARTNER:
                strDesc = StrDictionary.GetClientDictionaryString("#{34605}", data.Param);
                // The row is met when the player has no partner or the change keeps the same sex,
                // matching the check in OnChangeBtnClick.
                bSatisfy = GameManager.gameManager.PlayerDataPool.PartnerGuid <= 0 || isChangeSex(CurId / 10 * 10) == false;
                break;
        }

        Transform tr = trans.Find("Right");
        if (tr != null)
        {
            tr.gameObject.SetActive(bSatisfy);
        }

        tr = trans.Find("Wrong");
        if (tr != null)
        {
            tr.gameObject.SetActive(!bSatisfy);
        }

        tr = trans.Find("Desc");
        if (tr != null)
        {
            UIManager.SetLabel(tr.GetComponent<UILabel>(), strDesc);
        }
    }

    private void InitFakeObj(int nId)
    {
        // Only the model id, parent transform, body type and player avatar type are set; the
        // remaining slots are passed as -1.
        FakeObj.initFakeObject(nId,
            GameManager.gameManager.ActiveScene.FakeObjTrans,
            Games.GlobeDefine.GameDefine_Globe.EFakeObjType.EFOT_BODY,
            -1,
            -1,
            -1,
            -1,
            -1,
            -1,
            -1,
            Games.GlobeDefine.EFakeObjActivityAvatarType.EFOAA_PLAYER);
    }

    public static void OnShowUI(bool bSucc, object[] param)
    {
        // param[0] must hold a boxed long; the unboxing cast throws for any other type.
        CEventManager.Instance.FireEvent(EEventType.ET_MENPAI_OPEN, (long)param[0]);
    }
    #endregion
}

/*
 * Shows the rewards of a copy-scene mop-up and lets the player run it again. Awake binds the
 * widgets by AttributeList index and subscribes to UI enable and disable notices, and those
 * notices add or remove the handler for the MopUpCopyScene server reply. InitAfterMopUpUI combines
 * that reply with table and mission data. It fills the reward grid and cost labels and sets
 * m_bCanMopUp and m_bCanJoin. GoOnBtnClick later reads those flags, m_CopySceneData, m_nLevelLimit
 * and m_BossNum to pick which CG_MopUpCopyScene_Ask to send or which tip to show, so a reply must
 * have been handled first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Shark;
using Games.Item;

public class MopUpUILogic : ComponentBase
{
    UIScrollView m_MopUpScrollView;
    UIGrid m_MopUpGrid;
    private GameObject m_MopUpItemObj;
    private GameObject m_HaveCountPanel;
    private GameObject m_NoHaveCountPanel;
    private UILabel m_Exp;
    private UILabel m_Money;
    private UILabel m_CurLabel;
    private UILabel m_CostLabel;
    private UIItemCtrl m_CostItem;
    /// <summary>
    /// Both flags start false and are set only by InitAfterMopUpUI; GoOnBtnClick sends a request
    /// only when both are true.
    /// </summary>
    bool m_bCanMopUp = false;
    bool m_bCanJoin = false;

    /// <summary>
    /// Stays null until a reply with a known copy scene id arrives; GoOnBtnClick does nothing while
    /// it is null.
    /// </summary>
    Tab_CopySceneLimit m_CopySceneData;
    private int m_nLevelLimit;
    /// <summary>
    /// Overwritten only when a reply carries a positive BossNum, so a later reply without one keeps
    /// the previous count.
    /// </summary>
    private int m_BossNum;
    /// <summary>
    /// BossConst is the money charged per boss not covered by score, and ScoreCost is the score
    /// shown per covered boss. A cost at or above MaxCostNum switches to the no-count panel.
    /// </summary>
    private const int BossConst = 40;
    private const int ScoreCost = 400;
    private const int MaxCostNum = 9999;

    /// <summary>
    /// UI_EnableFinished carries an object name, and only the notice for this panel's root
    /// registers the reply handler. Replies are therefore handled only while this panel is enabled.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        CEventManager.Instance.RegisterEvent<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_MopUpCopyScene_Ret>(EEventType.MopUpCopyScene, InitAfterMopUpUI);
    }

    private void HandleOnDisable(string str) 
    { 
        if (!IsEqualObjName(str))
        {
            return;
        }

        CEventManager.Instance.UnRegisterEvent<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_MopUpCopyScene_Ret>(EEventType.MopUpCopyScene, InitAfterMopUpUI);
    }

    public override void Awake()
    {
        InitInspector();
        // Registers the reply handler at once, without waiting for an enable notice.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_EnableFinished, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_DisableFinish, HandleOnDisable);
    }

    public override void Dispose()
    {
        // Removes the reply handler even if no disable notice arrived before disposal.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_EnableFinished, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_DisableFinish, HandleOnDisable);

        // Removes the click handlers that InitInspector added to the same button list.
        List<UIButton> vBtnList = rootObj.GetComponent<AttributeList>().m_lstUIButton;
        for (int i = 0; i < vBtnList.Count; ++i)
        {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(vBtnList[i]);
        }

        m_MopUpScrollView = null;
        m_MopUpGrid = null;
        m_MopUpItemObj = null;
        m_Exp = null;
        m_Money = null;
        m_CurLabel = null;
        m_CostLabel = null;
        m_CostItem = null;
        m_HaveCountPanel = null;
        m_NoHaveCountPanel = null;
    }

    /// <summary>
    /// The indexes must match the prefab's AttributeList order: 0–9 of m_lstGameObj and 0–1 of
    /// m_lstUIButton. Reordering the prefab lists breaks these lookups.
    /// </summary>
    void InitInspector()
    {
        AttributeList atr = rootObj.GetComponent<AttributeList>();
        List<GameObject> objList = atr.m_lstGameObj;
        m_MopUpScrollView = objList[0].GetComponent<UIScrollView>();
        m_MopUpGrid = objList[1].GetComponent<UIGrid>();
        m_MopUpItemObj = objList[2];
        m_Exp = objList[3].GetComponent<UILabel>();
        m_Money = objList[4].GetComponent<UILabel>();
        m_CurLabel = objList[5].GetComponent<UILabel>();
        m_CostLabel = objList[6].GetComponent<UILabel>();
        m_CostItem = CheckAndAddComp<UIItemCtrl>(objList[7]);
        m_HaveCountPanel = objList[8];
        m_NoHaveCountPanel = objList[9];

        List<UIButton> buttonList = atr.m_lstUIButton;
        buttonList[0].onClick.Add(new EventDelegate(CloseBtnOnClick));
        buttonList[1].onClick.Add(new EventDelegate(GoOnBtnClick));
    }

    private void InitAfterMopUpUI(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_MopUpCopyScene_Ret vMsg)
    {
        // An unknown copy scene id stores null here and skips all UI work, which leaves
        // GoOnBtnClick inert.
        Tab_CopySceneLimit vCopyScene = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(vMsg.CopySceneId);
        m_CopySceneData = vCopyScene;
        m_nLevelLimit = vMsg.LevelLimit;

        if (vCopyScene != null)
        {
            Tab_ActivityBase vData = DataInstance<Tab_ActivityBase>.Instance.GetDataById(vCopyScene.ActivityID);
            

            if (vData != null)
            {
                Tab_MopUpBase tem = DataInstance<Tab_MopUpBase>.Instance.GetDataById(vData.MopUpID);

                CItem item = new CItem();
                item.ItemId = tem.ItemID;
                m_CostItem.ChangeItem(item);

                m_CostItem.m_ShowGetPath = false;

                // Mission values pack a day stamp and a counter as day*100+count. If value/100
                // differs from the day CheckRefreshTime returns, the counter is stale and
                // CountMaxList[0] applies. Otherwise value%100 picks the entry: for example, 20503
                // on day 205 uses CountMaxList[3].
                int nRefreshVal = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)vData.MopUpMDID);
                int nCurDay = TimeCheckHelp.CheckRefreshTime(nRefreshVal, ERefreshType.Everyday);
                int nCostNum = 0;
                if(nRefreshVal/100 != nCurDay)
                {
                    nCostNum = tem.CountMaxList[0];
                    m_CostLabel.text = "" + nCostNum;
                }
                else
                {
                    nCostNum = tem.CountMaxList[nRefreshVal % 100];
                    m_CostLabel.text = "" + nCostNum;
                }
                
                if(nCostNum >= MaxCostNum)
                {
                    m_HaveCountPanel.SetActive(false);
                    m_NoHaveCountPanel.SetActive(true);
                }
                else
                {
                    m_HaveCountPanel.SetActive(true);
                    m_NoHaveCountPanel.SetActive(false);
                }

                // m_bCanMopUp is true only when the backpack holds at least nCostNum of the cost
                // item. The label shows the held count either way.
                int nCurItem = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(tem.ItemID);

                if (nCurItem < nCostNum)
                {
                    m_bCanMopUp = false;

                    m_CurLabel.color = ixlavo.hotfix.Utils.GetColorByString("FFFFFF");
                }
                else
                {
                    m_bCanMopUp = true;
                }

                m_CurLabel.text = nCurItem.ToString();
            }
            
            // Both counters use the same day*100+count packing: one holds today's entries and the
            // other holds bought extra attempts.
            int hMissionCopyScene = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)m_CopySceneData.MDId);
            int hMissionTime = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)m_CopySceneData.BuyAttendTimesMDID);
            int curDay = TimeCheckHelp.CheckRefreshTime(hMissionCopyScene / 100, ERefreshType.Everyday);

            // 日常可进条件
            if (hMissionCopyScene / 100 != curDay)
            {
                m_bCanJoin = true;
            }
            else if (vData == null)
            {
                m_bCanJoin = false;
            }
            else if(hMissionTime / 100 !=  curDay)
            {
                // vData is dereferenced here only after the activity lookup above succeeded.
                if (vData.Rounds - hMissionCopyScene % 100 != 0)
                {
                    m_bCanJoin = true;
                }
                else
                {
                    m_bCanJoin = false;
                }
            }
            else
            {
                // For example, Rounds 3, bought 20501 and entries 20504 on day 205 give 3+1-4=0,
                // so joining is refused. With 20502 entries the result is 2 and joining is
                // allowed.
                if (vData.Rounds + hMissionTime % 100 - hMissionCopyScene % 100 != 0)
                {
                    m_bCanJoin = true;
                }
                else
                {
                    m_bCanJoin = false;
                }
            }

            // Removes the previous reply's reward widgets before the grid is rebuilt.
            NGUITools.DestroyChildren(m_MopUpGrid.transform);

            // Copies the reply lists so the merge below can rebuild them without modifying the
            // message.
            List<int> copyItemID = new List<int>();
            copyItemID.AddRange(vMsg.ItemID);

            List<int> copyItemNum = new List<int>();
            copyItemNum.AddRange(vMsg.ItemNum);

            if(vMsg.CopySceneId != 958)
            {
                // Merges repeated ids by summing their counts. For example, ItemID {5,7,5} with
                // ItemNum {1,2,3} becomes {5,7} with {4,2}.
                if(vMsg.CopySceneId == 300)
                {
                    copyItemID.Clear();
                    copyItemNum.Clear();

                    for(int i = 0; i < vMsg.ItemID.Count; i++)
                    {
                        bool bIsRepeat = false;

                        for(int j = 0; j < copyItemID.Count; j++)
                        {
                            if(vMsg.ItemID[i] == copyItemID[j])
                            {
                                bIsRepeat = true;

                                copyItemNum[j] += vMsg.ItemNum[i];
                            }
                        }

                        if(!bIsRepeat)
                        {
                            copyItemID.Add(vMsg.ItemID[i]);
                            copyItemNum.Add(vMsg.ItemNum[i]);
                        }
                    }
                }

                for (int i = 0; i < copyItemID.Count; ++i)
                {	
                    GameObject gift = NGUITools.AddChild(m_MopUpGrid.gameObject, m_MopUpItemObj);

                    // An EIC_MiJi item still gets a grid child cloned from the template, but no
                    // UIItemCtrl is attached or filled.
                    if (Games.Item.ItemTool.GetItemClass(copyItemID[i]) != EItemClass.EIC_MiJi)
                    {
                        UIItemCtrl uiItem = CheckAndAddComp<UIItemCtrl>(gift);

                        CItem itemInfo = new CItem();
                        itemInfo.ItemId = copyItemID[i];
                        itemInfo.ItemCount = copyItemNum[i];

                        uiItem.ChangeItem(itemInfo);
                        uiItem.m_ShowGetPath = false;
                        uiItem.m_IsShowNum = true;
                    }
                }

                // Each BenYuan entry gets its own slot, with the buttons, the count text and the
                // get-path hidden.
                for (int i = 0; i < vMsg.BenYuanList.Count; i++)
                {
                    GameObject gift = NGUITools.AddChild(m_MopUpGrid.gameObject, m_MopUpItemObj);
                    BenYuanItemCtrl benyuanItem = CheckAndAddComp<BenYuanItemCtrl>(gift);
                    benyuanItem.rootObj.SetActive(true);
                    benyuanItem.IsShowBtn(false);
                    benyuanItem.ChangeItem(vMsg.BenYuanList[i]);
                    benyuanItem.IsShowBtn(false);

                    benyuanItem.rootTransform.Find("ItemCountTxt").GetComponent<UILabel>().text = "";
                    benyuanItem.SetGetPath(false);
                }
            }
            else
            {
                // Shows at most 10 rewards, ordered by quality from 5 down to 1. Items with no
                // table row or a quality outside 1–5 never appear. For example, 12 items of
                // quality 5 show only the first 10.
                int count = 0;
                for (int j = 5; j >= 1; j--)
                {
                    for (int i = 0; i < copyItemID.Count; ++i)
                    {
                        if (count < 10)
                        {
                            Tab_CommonItem itemTable = DataInstance<Tab_CommonItem>.Instance.GetDataById(copyItemID[i]);
                            if (itemTable != null && itemTable.Quality == j)
                            {
                                count++;

                                GameObject gift = NGUITools.AddChild(m_MopUpGrid.gameObject, m_MopUpItemObj);
                                UIItemCtrl uiItem = CheckAndAddComp<UIItemCtrl>(gift);

                                CItem itemInfo = new CItem();
                                itemInfo.ItemId = copyItemID[i];
                                itemInfo.ItemCount = copyItemNum[i];

                                uiItem.ChangeItem(itemInfo);
                                uiItem.m_ShowGetPath = false;
                                uiItem.m_IsShowNum = true;
                            }
                        }
                    }
                }
            }

            // The exp label is hidden when the reply carries no exp.
            if (vMsg.Exp > 0)
            {
                m_Exp.gameObject.SetActive(true);
                m_Exp.text = ixlavo.hotfix.Utils.GetExpString(vMsg.Exp);
            }
            else
            {
                m_Exp.gameObject.SetActive(false);
                m_Exp.text = string.Empty;
            }

            if (vMsg.MoneyNUm > 0)
            {
                m_Money.text = string.Empty;
            }
            else
            {
                m_Money.text = string.Empty;
            }

            // BossNum counts only when the field was sent and is positive; otherwise m_BossNum
            // keeps its earlier value.
            if(vMsg.BossNumSpecified)
            {
                if(vMsg.BossNum > 0)
                {
                    m_BossNum = vMsg.BossNum;
                }
            }
            
            // Repositioning must follow the child changes above, or the new slots overlap at the
            // template position.
            m_MopUpGrid.Reposition();
            m_MopUpScrollView.ResetPosition();
        }
    }

    /// <summary>
    /// Checks the item cost before the join limit. When both pass, it sends one of three request
    /// types by copy scene id and closes the panel.
    /// </summary>
    public void GoOnBtnClick()
    { 
        if(m_CopySceneData != null)
        {
            if(m_bCanJoin && m_bCanMopUp)
            {
                // 无背包直接发协议
                if(m_CopySceneData.Id == 1101 || m_CopySceneData.Id == 1131)
                {
                    Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_MopUpCopyScene_Ask askMsg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_MopUpCopyScene_Ask();
                    askMsg.CopySceneId = m_CopySceneData.Id;
                    askMsg.Type = (int)EAttendFromType.CST_TrainNewRobot;
                    NetworkSystem.Instance.SendMessage(askMsg);
                }
                else if(m_CopySceneData.Id == 958)
                {
                    string textStr = InitMopUpTxt();

                    // With bosses pending, the request waits for a confirm dialog whose OK runs
                    // ReMopUpByGuDi. With none, it is sent at once with MoneyAdd equal to 0.
                    if(m_BossNum != 0)
                    {
                        MessageBoxLogic.OpenOKCancelBox(textStr, null, ReMopUpByGuDi);
                    }
                    else
                    {
                        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_MopUpCopyScene_Ask askMsg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_MopUpCopyScene_Ask();

                        askMsg.Type = (int)EAttendFromType.CST_ByScore;
                        askMsg.CopySceneId = m_CopySceneData.Id;

                        askMsg.MoneyAdd = m_BossNum;
                        NetworkSystem.Instance.SendMessage(askMsg);
                    }

                }
                else
                {
                    Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_MopUpCopyScene_Ask askMsg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_MopUpCopyScene_Ask();
                    askMsg.Type = (int)EAttendFromType.AFT_KeepOn;
                    askMsg.CopySceneId = m_CopySceneData.Id;
                    askMsg.Level = m_nLevelLimit;
                    NetworkSystem.Instance.SendMessage(askMsg);
                }

                // Runs for every branch above, so the 958 dialog path also closes the panel before
                // OK is pressed.
                CloseBtnOnClick();
            }
            else
            {
                // A shortage of the cost item takes priority over the join limit when choosing the
                // tip.
                if (!m_bCanMopUp)
                {
                    MessageTipManager.ShowTips(24012);
                }
                else if (!m_bCanJoin)
                {
                    // When a VIP limit row exists, opens UI 228. Once it is shown, fires
                    // RefreshAttendTimesMopUpUI with the current copy scene row, then closes this
                    // panel.
                    Tab_VIPLimit vipData = DataInstance<Tab_VIPLimit>.Instance.GetDataById(m_CopySceneData.VIPLimitID);
                    if (vipData == null)
                    {
                        MessageTipManager.ShowTips(24034);
                    }
                    else
                    {
                        // 跳到购买扫荡节面
                        UIManager.ShowUI(228, (vbSync, vUIPrams) =>
                        {
                            // 刷新购买次数界面
                            CEventManager.Instance.FireEvent(EEventType.RefreshAttendTimesMopUpUI, m_CopySceneData);
                        });

                        CloseBtnOnClick();                    
                    }

                }
            }
        }
    }
        
    /// <summary>
    /// Splits m_BossNum between score and money. Each 400 of the EMDI_Body_Common mission value
    /// covers one boss, and the rest cost BossConst each. For example, 5 bosses with score 1300:
    /// 1300/400=3 are covered and shown as 1200, and 2 remain and are shown as 80.
    /// </summary>
    public string InitMopUpTxt()
    {
        int nCurReqBoss = m_BossNum;
        int copySceneScore = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_Body_Common);
        int vUseScore = copySceneScore / 400;

        if(nCurReqBoss <= vUseScore)
        {
            vUseScore = nCurReqBoss;
            nCurReqBoss = 0;
        }
        else
        {
            nCurReqBoss = nCurReqBoss - vUseScore;
        }

        string strMopUp = StrDictionary.GetClientDictionaryString("#{24051}", m_BossNum);
        // Starts null, and C# string concatenation treats null as empty, so with nothing to pay
        // only strMopUp is returned. The bracketed hex codes are NGUI colour tags.
        string strBossM = null;

        if (vUseScore > 0)
        {
            strBossM = strBossM + "[007c14]" + (vUseScore * ScoreCost).ToString() + StrDictionary.GetSimpleString(1662035);
        }
        if (nCurReqBoss > 0)
        {
            if (vUseScore > 0)
            {
                strBossM = strBossM + "[43596b]和[007c14]" + (nCurReqBoss * BossConst).ToString() + StrDictionary.GetSimpleString(1662037);
            }
            else
            {
                strBossM = strBossM + "[007c14]" + (nCurReqBoss * BossConst).ToString() + StrDictionary.GetSimpleString(1662037);
            }
        }

        return strMopUp + strBossM;
    }

    /// <summary>
    /// Repeats the split from InitMopUpTxt without text. It returns true when the YuanBao balance
    /// covers the remaining bosses times BossConst. For example, 2 remaining bosses need 80.
    /// </summary>
    public bool JugleMopUp()
    {
        int nCurReqBoss = m_BossNum;
        int vMoneyNum = GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao();
        int copySceneScore = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_Body_Common);
        int vUseScore = copySceneScore / 400;
        
        if(nCurReqBoss <= vUseScore)
        {
            nCurReqBoss = 0;
        }
        else
        {
            nCurReqBoss = nCurReqBoss - vUseScore;
        }

        if(vMoneyNum < nCurReqBoss * BossConst)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Runs as the dialog's OK callback. It sends the full m_BossNum as MoneyAdd when JugleMopUp
    /// passes, and shows a tip otherwise.
    /// </summary>
    public void ReMopUpByGuDi()
    {
        if(JugleMopUp())
        {
            Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_MopUpCopyScene_Ask askMsg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_MopUpCopyScene_Ask();

            askMsg.Type = (int)EAttendFromType.CST_ByScore;
            askMsg.CopySceneId = m_CopySceneData.Id;
            askMsg.MoneyAdd = m_BossNum;
            NetworkSystem.Instance.SendMessage(askMsg);
        }
        else
        {
            MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662038));
        }
    }

    public void CloseBtnOnClick()
    {
        UIManager.CloseUI(229);
    }
}

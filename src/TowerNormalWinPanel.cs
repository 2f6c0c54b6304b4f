/*
 * Plays the tower win result in stages that hand off to one another. Init stores the reward ids,
 * reads the tower number and starts the count-up. When Update finishes counting, it starts
 * StartShowFuWenIcon, which adds reward cells and quality effects one by one and then calls
 * CheckLastBossLevel. That either plays the clear tween first or goes straight to ShowBtns, which
 * starts the parent's countdown and reveals the buttons. m_bIsLastBossLevel and tower 101 decide
 * whether only exit is offered, which label shows the countdown and whether a timeout returns or
 * continues.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Games.GlobeDefine;
using Games.Mission;
using Shark;
using Games.LogicObj;
using Games.Item;

public class TowerNormalWinPanel : CopyEndBasePanel
{
    public UILabel m_itemValueLabel = null;      //没有fuwen ID的奖励替换奖励
    public UIGrid m_effectGrid = null;
    public UIGrid m_grid = null;
    public GameObject m_prfbRewardTableItem = null;
    public UILabel m_returnBtnLabel = null;
    public UILabel m_continueBtnLabel = null;
    public UILabel m_jingHuaLabel = null;
    public GameObject m_exitBtn = null;
    public GameObject m_continueBtn = null;
    public GameObject m_tongGuanObj = null;     //通关奖励
    public TweenScale m_tongGuanTweenScale = null;
    public UIScrollView m_effectScrollView = null;
    public UIScrollView m_shenWenScrollView = null;
    // 通关方案一 未到终点 塔层
    public GameObject m_NormalObj = null;
    // 通关方案一 层数
    public UILabel m_floorNameLabel = null;
    private long m_jingHuaSum;
    private int m_jingHuaCouter;
    private bool m_bIsOnShowJingHuaCount;
    /// <summary>
    /// Reward ids from the message; StartShowFuWenIcon reads this list, so Init must have run with
    /// a non-null list first.
    /// </summary>
    private List<int> m_rewardItemId;
    private List<int> m_rewardItemCount;
    /// <summary>
    /// Tower number read from mission data at Init; used by the last-section check and the tower
    /// 101 checks.
    /// </summary>
    private int m_nTowerId;
    /// <summary>
    /// Effect names for item quality 3, 4 and 5, in that order; ClosePanel removes these groups as
    /// well.
    /// </summary>
    private string[] m_arrEffectName;
    private bool m_bIsLastBossLevel;    //是否当前塔层最后一个层节

    /// <summary>
    /// Called from Awake; it must run before anything reads m_arrEffectName.
    /// </summary>
    void InitVariables()
    {
        m_bIsOnShowJingHuaCount = false;
        m_arrEffectName = new string[] { "BG_fuwen_zi_01", "BG_fuwen_cheng_01", "BG_fuwen_hong_01" };
    }

    /// <summary>
    /// SetAttributes must run before the SetActive calls, because it replaces the serialized
    /// references with the ones from the attribute list.
    /// </summary>
    public override void Awake()
    {
        InitVariables();
        SetAttributes();

        m_itemValueLabel.gameObject.SetActive(false);
        m_exitBtn.SetActive(false);
        m_continueBtn.SetActive(false);
    }

    /// <summary>
    /// Entries 0 to 14 fill the fields in the order below; 15 is the continue button and 16 the
    /// return button.
    /// </summary>
    void SetAttributes()
    {
        AttributeList attrList = GetAttrList();

        m_itemValueLabel = attrList.m_lstGameObj[0].GetComponent<UILabel>();
        m_effectGrid = attrList.m_lstGameObj[1].GetComponent<UIGrid>();
        m_grid = attrList.m_lstGameObj[2].GetComponent<UIGrid>();
        m_prfbRewardTableItem = attrList.m_lstGameObj[3];
        m_returnBtnLabel = attrList.m_lstGameObj[4].GetComponent<UILabel>();
        m_continueBtnLabel = attrList.m_lstGameObj[5].GetComponent<UILabel>();
        m_jingHuaLabel = attrList.m_lstGameObj[6].GetComponent<UILabel>();
        m_exitBtn = attrList.m_lstGameObj[7];
        m_continueBtn = attrList.m_lstGameObj[8];
        m_tongGuanObj = attrList.m_lstGameObj[9];
        m_tongGuanTweenScale = attrList.m_lstGameObj[10].GetComponent<TweenScale>();
        m_effectScrollView = attrList.m_lstGameObj[11].GetComponent<UIScrollView>();
        m_shenWenScrollView = attrList.m_lstGameObj[12].GetComponent<UIScrollView>();


        m_NormalObj = attrList.m_lstGameObj[13];
        m_floorNameLabel = attrList.m_lstGameObj[14].GetComponent<UILabel>();

        attrList.m_lstGameObj[15].GetComponent<UIButton>().onClick.Add(new EventDelegate(ContinueChallengeBtnOnClick));
        attrList.m_lstGameObj[16].GetComponent<UIButton>().onClick.Add(new EventDelegate(ReturnBtnOnClick));
    }

    public override void Init( PveCopyEndUI parent,object vObjMsg)
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_CopySceneEnd vMsg = vObjMsg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_CopySceneEnd;
        if (vMsg == null)
        {
            return;
        }

        m_parent = parent;
        m_rewardItemId = vMsg.RewardItemId;
        m_rewardItemCount = vMsg.RewardItemCount;
        // Unlike the lose panel, this pushes the unlock check on every win.
        GameManager.gameManager.PlayerDataPool.CopySceneEndData.PushCheckUnLockFuWen();
        m_nTowerId = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_TowerNumber);
        // True when the tower number ends in 08, e.g. 308 gives true and 310 gives false.
        m_bIsLastBossLevel = m_nTowerId % 100 == 8 ? true : false;
        StartShowJingHuaCount(vMsg.Exp);
        m_NormalObj.SetActive(true);
    }

    /// <summary>
    /// Adds 3% of the total per frame, about 34 frames in all. Once the count finishes it shows the
    /// exact total and starts the reward reveal, so the reveal waits for the count. A total of 33
    /// or less adds 1 per frame.
    /// </summary>
    public override void Update()
    {
        if (m_bIsOnShowJingHuaCount)
        {
            if (m_jingHuaCouter < m_jingHuaSum)
            {
                m_jingHuaCouter += System.Math.Max(1, (int)(m_jingHuaSum * 0.03f));
                m_jingHuaLabel.text = m_jingHuaCouter.ToString();
            }
            else
            {
                m_jingHuaLabel.text = m_jingHuaSum.ToString();
                m_bIsOnShowJingHuaCount = false;
                // Because the coroutine starts here, the reward reveal and every later stage wait
                // for the count to finish.
                AddAndProcessCoroutine(StartShowFuWenIcon());
            }
        }
    }

    void StartShowJingHuaCount(long nSum)
    {
        m_jingHuaSum = nSum;
        m_jingHuaCouter = 0;
        m_bIsOnShowJingHuaCount = true;
    }

    /// <summary>
    /// Entries not found in the item table are skipped without any wait. The last-section check
    /// runs at the final list entry, whether or not it is found in the table.
    /// </summary>
    IEnumerator StartShowFuWenIcon()
    {
        GameObject item_go = null;
        CItem cItem = null;
        TowerRewardTableItem m_TowerRewardTableItem = null;
        if ( m_rewardItemId.Count > 0)
        {
            m_itemValueLabel.gameObject.SetActive(false);
            m_grid.gameObject.SetActive(true);
            // Empty object used as the template for effect anchors in m_effectGrid, so each shown
            // reward gets a matching anchor. The template itself is destroyed after the loop, and
            // the clones stay.
            GameObject prfbObj = new GameObject();
            for (int i = 0; i < m_rewardItemId.Count; i++)
            {
                Tab_CommonItem itemInfo = DataInstance<Tab_CommonItem>.Instance.GetDataById(m_rewardItemId[i]);
                if (itemInfo != null)
                {
                    item_go = NGUITools.AddChild(m_grid.gameObject, m_prfbRewardTableItem,true);
                    GameObject effectItemGo = NGUITools.AddChild(m_effectGrid.gameObject, prfbObj,true);
                    m_TowerRewardTableItem = this.CheckAndAddComp<TowerRewardTableItem>(item_go, true, null);
                    cItem = new CItem();
                    cItem.ItemId = m_rewardItemId[i];
                    cItem.ItemShowGetPath = false;
                    m_TowerRewardTableItem.m_itemCtrl.ChangeItem(cItem);
                    m_TowerRewardTableItem.m_itemCtrl.SetShowGetWay(false);
                    // Ids whose quotient by 10000000 is 16 (160000000 to 169999999) lose their
                    // quality frame and the button's background sprite.
                    if (m_rewardItemId[i] / 10000000 == 16)
                    {
                        m_TowerRewardTableItem.m_itemCtrl.m_QualityIcon.gameObject.SetActive(false);
                        m_TowerRewardTableItem.m_itemCtrl.m_Button.gameObject.GetComponent<UISprite>().spriteName = "";
                    }
                    m_grid.Reposition();
                    m_effectGrid.Reposition();
                    GameObject onceMarkPoint = item_go.transform.Find("OnceEffectPoint").gameObject;
                    //创建物品背后的光
                    EffectManager.Instance.CreateEffect("UIEffect/BG_UI_baoxiang_01", onceMarkPoint.gameObject, 0, "BG_UI_baoxiang_01", 5000, null);
                    GameManager.gameManager.SoundManager.PlaySoundEffect(21043);
                    string strEffectName = string.Empty;
                    // Quality 3, 4 and 5 map to the three effect names; any other quality gets
                    // only the backing light.
                    if (itemInfo.Quality == 3)
                    {
                        strEffectName = m_arrEffectName[0];
                    }
                    else if (itemInfo.Quality == 4)
                    {
                        strEffectName = m_arrEffectName[1];
                    }
                    else if (itemInfo.Quality == 5)
                    {
                        strEffectName = m_arrEffectName[2];
                    }

                    if (!string.IsNullOrEmpty(strEffectName))
                    {
                        EffectManager.Instance.CreateEffect("UIEffect/" + strEffectName, effectItemGo.gameObject, 0, strEffectName, -1, null);
                    }

                    // The next stage starts here, before this cell's 0.2 second wait, so its own
                    // delay overlaps that wait.
                    if (i == m_rewardItemId.Count - 1)
                    {
                        CheckLastBossLevel();
                    }
                    yield return new WaitForSeconds(0.2f);
                }
                else if (i == m_rewardItemId.Count - 1)
                {
                    CheckLastBossLevel();
                }
            }
            Destroy(prfbObj);
        }
        else
        {
            // With no rewards, shows the fallback text, hides the grid and moves straight on to
            // the next stage.
            m_itemValueLabel.gameObject.SetActive(true);
            m_itemValueLabel.text = StrDictionary.GetClientDictionaryString("#{12113}");
            m_grid.gameObject.SetActive(false);
            CheckLastBossLevel();
        }
    }

    /// <summary>
    /// On the last section, the clear tween plays first and its finish callback starts ShowBtns;
    /// otherwise the buttons come directly.
    /// </summary>
    void CheckLastBossLevel()
    {
        if (m_bIsLastBossLevel)
        {
            AddAndProcessCoroutine(ShowTongGuan());
        }
        else
        {
            AddAndProcessCoroutine(ShowBtns());
        }
    }

    IEnumerator ShowTongGuan()
    {
        yield return new WaitForSeconds(0.1f);
        m_tongGuanObj.SetActive(true);
        // Resetting makes the tween replay from its start values every time.
        m_tongGuanTweenScale.ResetToBeginning();
        m_tongGuanTweenScale.SetOnFinished(TongGuanTweenFinish);
        m_tongGuanTweenScale.PlayForward();
    }

    void TongGuanTweenFinish()
    {
        AddAndProcessCoroutine(ShowBtns());
    }

    IEnumerator ShowBtns()
    {
        // The countdown starts only here, after the reveal, so its timeout can fire only once the
        // buttons are on screen.
        yield return new WaitForSeconds(0.3f);
        if (m_parent != null)
            m_parent.StartCountDown();
        m_exitBtn.SetActive(true);
        // On the last section or tower 101, only exit is offered. It moves 68 units right, and the
        // shift is added to its current position.
        if (m_bIsLastBossLevel || m_nTowerId == 101)
        {
            m_exitBtn.transform.localPosition += new Vector3(68, 0, 0);
            m_continueBtn.SetActive(false);
        }
        else
        {
            m_continueBtn.SetActive(true);
        }
        
    }

    public void ReturnBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021);
        ObjManager.Instance.MainPlayer.QuitCopyScene();
        ClosePanel();
    }

    public void ContinueChallengeBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021);
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestTower vNewMsg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestTower();
        // Sends tower id 999, then fires the new-user step event after closing.
        vNewMsg.TowerId = 999;
        Shark.NetworkSystem.Instance.SendMessage(vNewMsg);
        ClosePanel();
        CEventManager.Instance.FireEvent(EEventType.EET_NEW_USER_STEP);
    }

    void ClosePanel()
    {
        // Removes the backing lights and all three quality effect groups by name before closing
        // the parent.
        EffectManager.Instance.RemoveByGroupName("BG_UI_baoxiang_01");
        for (int i = 0; i < m_arrEffectName.Length; i++)
        {
            EffectManager.Instance.RemoveByGroupName(m_arrEffectName[i]);
        }
        if (m_parent != null)
            m_parent.ClosePanel();
    }

    /// <summary>
    /// Unlike ReturnBtnOnClick, this removes the UpdateTime_Story timer, and it neither plays a
    /// sound nor removes effects.
    /// </summary>
    public void ExitBtnOnCilck()
    {
        RemoveTimer("UpdateTime_Story");
        ObjManager.Instance.MainPlayer.QuitCopyScene();
        if (m_parent != null)
            m_parent.ClosePanel();
    }

    /// <summary>
    /// The countdown text goes on the button that CountDownEnd will trigger: return when only exit
    /// is offered, continue otherwise.
    /// </summary>
    public override void UpdateReturnBtnCountDownTxt(int counter)
    {
        StringBuilder strBuilder = new StringBuilder();
        if (m_bIsLastBossLevel || m_nTowerId == 101)
        {
            strBuilder.Append(StrDictionary.GetClientDictionaryString("#{1667056}")).Append("(").Append(counter).Append(")");
        }
        else
        {
            strBuilder.Append(StrDictionary.GetClientDictionaryString("#{1667057}")).Append("(").Append(counter).Append(")");
        }

        if (m_bIsLastBossLevel || m_nTowerId == 101)
        {
            m_returnBtnLabel.text = strBuilder.ToString();
        }
        else
        {
            m_continueBtnLabel.text = strBuilder.ToString();
        }
        strBuilder = null;
    }

    /// <summary>
    /// A timeout takes the same branch that chose the label and the buttons shown.
    /// </summary>
    public override void CountDownEnd()
    {
        if (m_bIsLastBossLevel || m_nTowerId == 101)
        {
            ReturnBtnOnClick();
        }
        else
        {
            ContinueChallengeBtnOnClick();
        }
    }

    /// <summary>
    /// Resets every field to its default, and m_arrEffectName becomes null as well, so ClosePanel
    /// must not run after this.
    /// </summary>
    public override void Dispose()
    {
        m_itemValueLabel = null;      //没有fuwen ID的奖励替换奖励
        m_effectGrid = null;
        m_grid = null;
        m_prfbRewardTableItem = null;
        m_returnBtnLabel = null;
        m_continueBtnLabel = null;
        m_jingHuaLabel = null;
        m_exitBtn = null;
        m_continueBtn = null;
        m_tongGuanObj = null;     //通关奖励
        m_tongGuanTweenScale = null;
        m_effectScrollView = null;
        m_shenWenScrollView = null;
        m_NormalObj = null;
        m_floorNameLabel = null;
        m_jingHuaSum = 0;
        m_jingHuaCouter = 0;
        m_bIsOnShowJingHuaCount = false;
        m_rewardItemId = null;
        m_rewardItemCount = null;
        m_nTowerId = 0;
        m_arrEffectName = null;
        m_bIsLastBossLevel = false;    //是否当前塔层最后一个层节
    }
}

/*
 * Drives the entry panel for the level-seal instance: daily attempts, the button's cost, reward
 * previews, a countdown to the seal's end, and the enter request. Awake binds widgets and creates
 * the countdown iterator before OnEnable fills the panel and starts it. The countdown's start
 * values are read on its first step, so InitEnterPanel must run before the coroutine starts. Both
 * the stored mission value and the selected table row are shared across the panel. That mission
 * value packs a day stamp in value / 100 and attempts used in value % 100. The row picked in
 * InitEnterPanel or OnSceneBtnClick decides the rewards shown and the instance Btn3OnClick asks
 * the server for.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Games.Item;
using Shark;
using UnityEngine;
using Games.GlobeDefine;
using Games.LogicObj;
using ixlavo.hotfix;

public class LevelSealCopySceneEnterPanelLogic : EnterModelPanelLogic
{
    /// <summary>
    /// Set by Btn3OnClick to true when at least one daily attempt remains.
    /// </summary>
    private bool m_bIsEnougth; //判断今天剩余次数
    private bool m_bCanJoin;

    //奖励列表
    private UIGrid m_Grid1;
    private UIGrid m_Grid2;

    private DateTime m_OldTime;
    private DateTime m_NowTime;
    private UILabel m_time;
    private TimeSpan m_SealTime;
    /// <summary>
    /// Price shown on the enter button, taken from CostValueList at the index of attempts already
    /// used. It is only assigned when the cost is shown, so otherwise it keeps its earlier value.
    /// </summary>
    private int m_cost;

    /// <summary>
    /// Row id in Tab_LevelSealCopyScene, built as WorldSealLevel * 100 + 1 or + 2. For example,
    /// seal level 3 gives 301 or 302.
    /// </summary>
    private int m_LevelSealCSId;

    private Tab_LevelSealCopyScene LevelSealCS;

    private AttributeList m_attrlist;

    /// <summary>
    /// Countdown iterator created once in InitBind. It is started in OnEnable and stopped in
    /// OnCloseBtnClick using this same instance.
    /// </summary>
    System.Collections.IEnumerator m_enu;

    public override void Awake()
    {
        InitBind();
        OnEnable();
    }

    /// <summary>
    /// Detaches click handlers from the first five bound buttons and from every reward item still
    /// under the grids, then drops the references.
    /// </summary>
    public override void Dispose()
    {
        for (int i = 0; i < 5; i++) ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(this.m_attrlist.m_lstUIButton[i]);
        for (int i = 0; i < m_Grid1.transform.childCount; i++)
        {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(m_Grid1.transform.GetChild(i).GetComponent<UIButton>());
        }
        for (int i = 0; i < m_Grid2.transform.childCount; i++)
        {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(m_Grid2.transform.GetChild(i).GetComponent<UIButton>());
        }

        m_Grid1 = null;
        m_Grid2 = null;
        m_time = null;
        LevelSealCS = null;
        m_attrlist = null;
        m_enu = null;
    }

    /// <summary>
    /// Activity row 1014 configures the base panel. If that row is missing, the panel is neither
    /// filled nor counting down.
    /// </summary>
    void OnEnable()
    {
        Tab_ActivityBase data = DataInstance<Tab_ActivityBase>.Instance.GetDataById(1014);
        if (data == null)
        {
            return;
        }
        InitEnterPanel(data, false, false);
        StartCoroutineManager.inst.StartCoroutine(m_enu);
    }

    void OnDisable()
    {
    }

    /// <summary>
    /// Maps AttributeList entries to base-class widgets by index, so the prefab order must match.
    /// Buttons 1 and 2 use UIEventListener so that OnSceneBtnClick receives the clicked object,
    /// whose name selects the variant.
    /// </summary>
    void InitBind()
    {
        m_attrlist = this.rootTransform.GetComponent<AttributeList>();
        this.m_CopySceneName = m_attrlist.m_lstGameObj[0].GetComponent<UILabel>();
        this.m_TimeLimit = m_attrlist.m_lstGameObj[1].GetComponent<UILabel>();
        this.m_CountLimit = m_attrlist.m_lstGameObj[2].GetComponent<UILabel>();
        this.m_BuyAddBtn = m_attrlist.m_lstGameObj[3];
        this.m_TypeLimit = m_attrlist.m_lstGameObj[4].GetComponent<UILabel>();
        this.m_LevelLimit = m_attrlist.m_lstGameObj[5].GetComponent<UILabel>();
        this.m_CopySceneDesc = m_attrlist.m_lstGameObj[6].GetComponent<UILabel>();
        this.m_MenPiaoCtrl = CheckAndAddComp<UIItemCtrl>(m_attrlist.m_lstGameObj[7], true);
        this.m_MenPiaoCost = m_attrlist.m_lstGameObj[8].GetComponent<UILabel>();
        this.m_CDObj = m_attrlist.m_lstGameObj[9];
        this.m_CopySceneScrollView = m_attrlist.m_lstGameObj[11].GetComponent<UIScrollView>();
        this.m_CopySceneGrid = m_attrlist.m_lstGameObj[12].GetComponent<UIGrid>();
        this.m_CopySceneGiftItemObj = m_attrlist.m_lstGameObj[13];
        this.m_MopUpLimitItemObj = m_attrlist.m_lstGameObj[16];
        this.m_Btn3 = m_attrlist.m_lstGameObj[19];
        
        UIEventListener.Get(m_attrlist.m_lstUIButton[1].gameObject).onClick = OnSceneBtnClick;
        UIEventListener.Get(m_attrlist.m_lstUIButton[2].gameObject).onClick = OnSceneBtnClick;
        m_attrlist.m_lstUIButton[0].onClick.Add(new EventDelegate(this.OnCloseBtnClick));
        m_attrlist.m_lstUIButton[3].onClick.Add(new EventDelegate(this.OnHelpBtnClick));
        m_attrlist.m_lstUIButton[4].onClick.Add(new EventDelegate(this.Btn3OnClick));
        m_enu = UpdateTime(this.rootTransform.Find("Tips/Time/Time").GetComponent<UILabel>());
    }

    /// <summary>
    /// Attempt counting: if CheckRefreshTime returns a different day than the stored stamp, the
    /// count is shown as full and DataId becomes 0. Otherwise remaining = AttendTimes - used. For
    /// example, with AttendTimes 3 and a stored value of 1234501, the label reads 2/3 and the
    /// second entry of CostValueList is the price.
    /// </summary>
    public override void InitEnterPanel(Tab_ActivityBase vData, bool bIsCanBuyCount = false, bool bIsNeedMenPiao = false)
    {
        m_bIsEnougth = false;
        m_bCanJoin = false;
        base.InitEnterPanel(vData,bIsCanBuyCount,bIsNeedMenPiao);
        m_Grid1 = rootTransform.Find("Item/1").GetComponent<UIGrid>();
        m_Grid2 = rootTransform.Find("Item/2").GetComponent<UIGrid>();
        NGUITools.DestroyChildren(m_Grid1.transform);

        // Starts on the first variant. A player below the seal's LevelLimit gets the second
        // variant (+1). UpdateScene marks variants ending in 1 as selected.
        m_LevelSealCSId = GameManager.gameManager.PlayerDataPool.WorldSealLevel * 100 + 1;
        m_Btn3.SetActive(true);
        LevelSealCS = DataInstance<Tab_LevelSealCopyScene>.Instance.GetDataById(m_LevelSealCSId);
        if (LevelSealCS == null)
        {
            return;
        }
        m_CopySceneData = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(LevelSealCS.CopySceneId);
        if (m_CopySceneData == null)
        {
            return;
        }

        Tab_LevelSealBase Data = DataInstance<Tab_LevelSealBase>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.WorldSealLevel);
        if (Data == null)
        {
            return;
        }
        int lvl = Data.LevelLimit;
        if (GameManager.gameManager.PlayerDataPool.AttrData.Level < lvl)
        {
            m_LevelSealCSId += 1;
            UpdateScene(m_LevelSealCSId);
        }
        else
        {
            UpdateScene(m_LevelSealCSId);
        }
        this.rootTransform.Find("SealInfo/chuanshuo/Label").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{16516}", ixlavo.hotfix.Utils.GetLvlString(lvl, true));
        // The two labels show the level band for each variant. For example, a LevelLimit of 100
        // gives 100 for one and 50-99 for the other.
        this.rootTransform.Find("SealInfo/shishi/Label").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{16516}", ixlavo.hotfix.Utils.GetLvlString(lvl - 50, true) + "-" + ixlavo.hotfix.Utils.GetLvlString(lvl - 1, true));

        int DataId = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)m_CopySceneData.MDId);
        int str = TimeCheckHelp.CheckRefreshTime(DataId / 100, ERefreshType.Daily);
        if (DataId / 100 != str)
        {
            m_CountLimit.text = m_CopySceneData.AttendTimes + "/" + m_CopySceneData.AttendTimes;
            DataId = 0;
        }
        else
        {
            m_CountLimit.text = m_CopySceneData.AttendTimes - DataId % 100 + "/" + m_CopySceneData.AttendTimes;
        }

        // With all three attempts unused, the button shows its free text with the cost hidden and
        // the label centred. Otherwise it shows the cost from the selected row and raises the
        // label by 8.
        if (m_CopySceneData.AttendTimes - DataId % 100 == 3)
        {
            m_Btn3.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1669008}");
            m_Btn3.transform.Find("Cost").localScale = Vector3.zero;
            m_Btn3.transform.GetChild(0).localPosition = new Vector3(0, 0);
        }
        else
        {
            m_Btn3.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1669009}");
            m_Btn3.transform.Find("Cost").localScale = Vector3.one;
            m_cost = DataInstance<Tab_LevelSealCopyScene>.Instance.GetDataById(m_LevelSealCSId).CostValueList[DataId % 100];
            m_Btn3.transform.Find("Cost/Label").GetComponent<UILabel>().text = m_cost.ToString();
            m_Btn3.transform.GetChild(0).localPosition = new Vector3(0, 8);
        }

        // Applied after the block above and overrides it once three attempts are used: different
        // text, a red count and the cost hidden again.
        if (DataId % 100 == 3)
        {
            m_Btn3.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1669010}");
            m_CountLimit.gameObject.GetComponent<UILabel>().color = Color.red;
            m_Btn3.transform.Find("Cost").localScale = Vector3.zero;
            m_Btn3.transform.GetChild(0).localPosition = new Vector3(0, 0);
        }


        m_OldTime = GameManager.gameManager.ServerCfg.SealEnd;
        
        // Treats CurServerTime as milliseconds and scales it to ticks at 10,000 per millisecond.
        m_NowTime = new DateTime(ServerTimeHelper.CurServerTime*TimeSpan.TicksPerMillisecond);
    }

    /// <summary>
    /// Reads the two times once on its first step. After that it subtracts one second per wait
    /// instead of rereading the server clock. For example, 1 day 2:03:04 left passes 1, 2, 3, 4 to
    /// the format string. When the span reaches zero the loop ends and the label keeps its last
    /// text.
    /// </summary>
    IEnumerator UpdateTime(UILabel label)
    {
        m_SealTime = (m_OldTime - m_NowTime);
        while (m_SealTime.Ticks > 0)
        {
            string str = StrDictionary.GetClientDictionaryString("#{1669011}", m_SealTime.Days, m_SealTime.Hours, m_SealTime.Minutes, m_SealTime.Seconds);
            label.text = str;
            yield return new WaitForSeconds(1f);
            m_SealTime = m_SealTime.Subtract(TimeSpan.FromSeconds(1));
        }
    }
    public override void Btn3OnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);

        base.Btn3OnClick();

        // Repeats InitEnterPanel's daily reset so that the remaining count is current at click
        // time.
        int playerdata = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)m_CopySceneData.MDId);
        if (playerdata / 100 != TimeCheckHelp.CheckRefreshTime(playerdata / 100, ERefreshType.Daily))
        {
            playerdata = 0;
        }
        if (m_CopySceneData.AttendTimes - playerdata % 100 == 0)
        {
            m_bIsEnougth = false;
        }
        else
        {
            m_bIsEnougth = true;
        }

        Tab_SceneClass SceneClassData = DataInstance<Tab_SceneClass>.Instance.GetDataById(GameManager.gameManager.RunningScene);
        if (null == SceneClassData)
            return;

        // 等级限制
        if (m_CopySceneData.MinLvl > GameManager.gameManager.PlayerDataPool.AttrData.Level
        || m_CopySceneData.MaxLvl < GameManager.gameManager.PlayerDataPool.AttrData.Level)
        {
            MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{8548}", ""));
            return;
        }

        // 优先判断
        if (!SceneClassData.CanEnterCopyScene)
        {
            MessageTipManager.ShowTips(8562, StrDictionary.GetClientDictionaryString("#{1669012}"));           
            return;
        }

        if (SceneClassData.Type == (int)ESceneType.EST_PVP || SceneClassData.SceneID == 101)
        {
            MessageTipManager.ShowTips(24021);
            return;
        }

        // 1. 判断该副本是否CD中
        if (GameManager.gameManager.IsCopySceneCD(m_CopySceneData.Id, true))
        {
            return;
        }
        if (m_CopySceneData != null && !m_bIsEnougth)
        {
            MessageTipManager.ShowTips(16522);
            return;
        }
        {
            // Blocks entry only when neither currency 21 nor currency 1 alone covers m_cost and
            // their sum does not either. It then also opens UI 281.
            if (GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(21) < m_cost && GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(1) < m_cost && GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(21) + GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(1) < m_cost)
            {
                MessageTipManager.ShowTips(3103);
                UIManager.ShowUI(281);
                return;
            }
        }
        {
            // Requests the instance of the row currently selected, which may have been changed by
            // OnSceneBtnClick after the panel opened.
            Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestGoToCopyScene sendMsg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestGoToCopyScene();
            sendMsg.CopySceneId = LevelSealCS.CopySceneId;
            NetworkSystem.Instance.SendMessage(sendMsg);
        }
    }

    /// <summary>
    /// The clicked object's name must parse as an integer, or int.Parse throws. "0" selects variant
    /// +1 and any other number selects +2. For example, at seal level 3, "0" gives 301 and "1"
    /// gives 302.
    /// </summary>
    public void OnSceneBtnClick(GameObject go)
    {
        m_LevelSealCSId = GameManager.gameManager.PlayerDataPool.WorldSealLevel * 100;
        if (int.Parse(go.name) == 0)
        {
            m_LevelSealCSId += 1;
        }
        else
        {
            m_LevelSealCSId += 2;
        }
        UpdateScene(m_LevelSealCSId);
    }

    public void UpdateScene(int id)
    {
        LevelSealCS = DataInstance<Tab_LevelSealCopyScene>.Instance.GetDataById(id);
        if (LevelSealCS == null)
        {
            return;
        }
        Tab_CopySceneLimit copySceneData = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(LevelSealCS.CopySceneId);
        // A missing limit row keeps the previous m_CopySceneData, so the checks in Btn3OnClick
        // still use the old instance's limits.
        if (copySceneData != null)
        {
            m_CopySceneData = copySceneData;
        }
        NGUITools.DestroyChildren(m_Grid1.transform);
        NGUITools.DestroyChildren(m_Grid2.transform);
        // Entries of -1 are skipped. The grid is chosen by list index, not by the number of items
        // placed, so indices 0 to 5 go to the first grid even when some are skipped, and later
        // indices go to the second.
        for (int i = 0; i < LevelSealCS.ShowItemList.Count; i++)
        {
            if (LevelSealCS.ShowItemList[i] != -1)
            {
                GameObject item;
                if (i < 6)
                {
                    item = NGUITools.AddChild(m_Grid1.gameObject, m_CopySceneGiftItemObj);
                }
                else
                {
                    item = NGUITools.AddChild(m_Grid2.gameObject, m_CopySceneGiftItemObj);
                }

                item.SetActive(true);
                UIItemCtrl CopySceneGiftItem = CheckAndAddComp<UIItemCtrl>(item, true);
                item.GetComponent<UIButton>().onClick.Add(new EventDelegate(CopySceneGiftItem.BtnOnClick));
                CopySceneGiftItem.SetQualityEffect(m_attrlist.m_lstGameObj[20]);
                CopySceneGiftItem.SetItemTitle(m_attrlist.m_lstGameObj[21]);
                CItem cItem = new CItem();
                cItem.ItemId = LevelSealCS.ShowItemList[i];
                CopySceneGiftItem.ChangeItem(cItem);

                CopySceneGiftItem.m_ShowGetPath = false;
            }
        }
        m_Grid1.Reposition();
        m_Grid2.Reposition();

        if(LevelSealCS.ID%10 == 1)
        {
            rootTransform.Find("SealInfo/chuanshuo/select").localScale = Vector3.one;
            rootTransform.Find("SealInfo/shishi/select").localScale = Vector3.zero;
        }
        else
        {
            rootTransform.Find("SealInfo/chuanshuo/select").localScale = Vector3.zero;
            rootTransform.Find("SealInfo/shishi/select").localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Stops the countdown before closing UI 424. Only this path stops it.
    /// </summary>
    public void OnCloseBtnClick()
    {
        StartCoroutineManager.inst.StopCoroutine(m_enu);
        UIManager.CloseUI(424);
    }

      /// <summary>
      /// Plays the click sound, then opens a help box whose two texts come from the client string
      /// dictionary.
      /// </summary>
      public void OnHelpBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{16510}"), StrDictionary.GetClientDictionaryString("#{16509}"));
    }
}

/*
 * Drives a daily recharge reward panel with three tiers whose recharge thresholds sit in the value
 * array. Awake binds widgets from the AttributeList, subscribes to mission-data updates while this
 * object is enabled, picks a starting tier and builds the task list. Selecting a tier highlights
 * its tab, shows the recharge, claim or claimed state and fills the reward grid from the award
 * tables. EMDI_CashGot supplies the recharged amount, and bits of EMDI_GetReward decide whether a
 * reached tier shows the claim button or the claimed marker. Claims are sent as network requests,
 * and the panel redraws through RefreshBtn when mission data changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Games.Item;
using Shark;

public class DailyRechargeLogic : ComponentBase
{

        private UIGrid m_RewardGrid;                           //奖励物列表的
        private GameObject m_RewardObj;     //领奖励的物体

        private GameObject m_LeftSelect;                 //等级left选择的UI
        private GameObject m_LeftNoSelect;               //left非选择的UI
        private GameObject m_MidSelect;                    //mid选择的UI
        private GameObject m_MidNoSelect;             //mid非选择的UI
        private GameObject m_RightSelect;               //right选择的UI
        private GameObject m_RightNoSelect;           //right非选择的UI

        private UIGrid m_TargetGrid;                          //任务列表
        private GameObject m_TargetObj;               //任务单项实例

        private GameObject m_RechargeBtn;           //充值按钮
        private GameObject m_LingQuBtn;                 //领取按钮
        /// <summary>
        /// Shown in place of both buttons once the selected tier is reached and its EMDI_GetReward
        /// bit is set.
        /// </summary>
        private GameObject m_YiLingQu;                

        private GameObject m_LeftRed;                    //分三档
        private GameObject m_MidRed;
        private GameObject m_RightRed;

        /// <summary>
        /// Thresholds per tier, indexed by SelectIndex 1 to 3; the tier loops and checks all run
        /// from 1 to 3, so slot 0 is never read by them.
        /// </summary>
        private int[] value = new int[4]{0, 60, 300, 680};
        /// <summary>
        /// Stays -1 until InitFirstEnter runs; LingQuBtnOnClick and InitBtn return early for any
        /// value outside 1 to 3.
        /// </summary>
        private int SelectIndex = -1;  

        private UILabel m_TimeLable;                  //剩余时间

        private UIItemCtrl m_ItemCtrl;

	/// <summary>
	/// Binds widgets by fixed positions in the AttributeList lists, so the prefab's list order must
	/// match these indexes. The reward template in slot 1 gets its onClick cleared before
	/// BtnOnClick is added, so only that handler stays attached. Button slots 4, 5 and 6 map to the
	/// right, mid and left tabs in that order.
	/// </summary>
	private void InitInspector ()
	{
		AttributeList list = this.rootTransform.GetComponent<AttributeList>();
		var lstGameObj =  list.m_lstGameObj;
                m_ItemCtrl = CheckAndAddComp<UIItemCtrl>(lstGameObj[1], true);
                m_ItemCtrl.SetQualityEffect(lstGameObj[16]);
                m_ItemCtrl.SetItemTitle(lstGameObj[17]);
                m_ItemCtrl.rootObj.GetComponent<UIButton>().onClick.Clear();
                m_ItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_ItemCtrl.BtnOnClick));


                m_RewardGrid = lstGameObj[0].GetComponent<UIGrid>();
                m_RewardObj = lstGameObj[1];

                m_LeftSelect = lstGameObj[2];
                m_LeftNoSelect = lstGameObj[3];
                m_MidSelect = lstGameObj[4];
                m_MidNoSelect = lstGameObj[5];
                m_RightSelect = lstGameObj[6];
                m_RightNoSelect = lstGameObj[7];

                m_TargetGrid = lstGameObj[8].GetComponent<UIGrid>();
                m_TargetObj = lstGameObj[9];

                m_RechargeBtn = lstGameObj[10];
                m_LingQuBtn = lstGameObj[11];
                m_YiLingQu = lstGameObj[12];

                m_LeftRed = lstGameObj[13];
                m_MidRed = lstGameObj[14];
                m_RightRed = lstGameObj[15];

                var lstLable = list.m_lstLabel;
                m_TimeLable = lstLable[0];

                var lstUIButton = list.m_lstUIButton;

		lstUIButton[0].onClick.Add (new EventDelegate (OnCloseBtn));
                lstUIButton[1].onClick.Add (new EventDelegate (RechargeOnClickBtn));
		lstUIButton[2].onClick.Add (new EventDelegate (LingQuBtnOnClick));
		lstUIButton[3].onClick.Add (new EventDelegate (OnClickHelp));
		lstUIButton[4].onClick.Add (new EventDelegate (RightOnClick));
		lstUIButton[5].onClick.Add (new EventDelegate (MidOnClick));
		lstUIButton[6].onClick.Add (new EventDelegate (LeftOnClick));

	}


	/// <summary>
	/// InitInspector must come first because every later step reads the bound fields.
	/// HandleOnEnable is called directly with this object's own name so the mission-data
	/// subscription exists from the start, without waiting for an enable event; InitFirstEnter then
	/// selects a tier and builds the task list.
	/// </summary>
	public override void Awake ()
	{
		InitInspector ();
		HandleOnEnable (this.rootObj.name);
		CEventManager.Instance.RegisterEvent<string> (EEventType.OnEnableGameObject, HandleOnEnable);
		CEventManager.Instance.RegisterEvent<string> (EEventType.OnDisableGameObject, HandleOnDisable);

                InitFirstEnter();
                
	}

	/// <summary>
	/// Reverses Awake: drops the mission-data subscription and both enable and disable
	/// subscriptions.
	/// </summary>
	public override void Dispose ()
	{
		HandleOnDisable (this.rootObj.name);
		CEventManager.Instance.UnRegisterEvent<string> (EEventType.OnEnableGameObject, HandleOnEnable);
		CEventManager.Instance.UnRegisterEvent<string> (EEventType.OnDisableGameObject, HandleOnDisable);
	}

        /// <summary>
        /// The countdown label is rewritten on every Update call.
        /// </summary>
        public override void Update()
        {
            CountDown();
        }

        //倒计时
        public void CountDown()
        {
            DateTime endTime = GameManager.gameManager.ServerCfg.DailyRechargeEnd;
            // Multiplying by 10000 turns a millisecond count into DateTime ticks of 100 ns,
            // counted from DateTime.MinValue.
            DateTime nowtime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
            if (nowtime < endTime)
            {
                TimeSpan ts = endTime - nowtime;

                // With less than one whole day left the day part is dropped, so 5 h 3 min 9 s
                // shows only hours, minutes and seconds.
                if (ts.Days > 0)
                {
                    m_TimeLable.text = "[FFF1A5FF]活动剩余时间：[06FF06FF]" + ts.Days + "天" + ts.Hours + "时" + ts.Minutes + "分" + ts.Seconds + "秒";
                }
                else
                {
                    m_TimeLable.text = "[FFF1A5FF]活动剩余时间：[06FF06FF]" + ts.Hours + "时" + ts.Minutes + "分" + ts.Seconds + "秒";
                }
            }
            else
            {
                m_TimeLable.text = "[FFF1A5FF]未在活动期间";
            }
        }

	/// <summary>
	/// Enable events carry a GameObject name; only this panel's own name subscribes RefreshBtn to
	/// mission-data updates, so refreshes run only while the panel is active.
	/// </summary>
	private void HandleOnEnable (string str)
	{
		if (!IsEqualObjName (str))
			return;
		CEventManager.Instance.RegisterEvent (EEventType.OnMissionDataUpdate, RefreshBtn);
	}

	/// <summary>
	/// Mirror of HandleOnEnable; Dispose also calls it to drop the subscription.
	/// </summary>
	private void HandleOnDisable (string str)
	{
		if (!IsEqualObjName (str))
			return;
		CEventManager.Instance.UnRegisterEvent (EEventType.OnMissionDataUpdate, RefreshBtn);
            
	}


        /// <summary>
        /// InitFirstIndex returns 1, 2 or 3 in every case, so exactly one tab handler runs; that
        /// handler sets SelectIndex again, updates the buttons and fills the reward grid.
        /// </summary>
        public void InitFirstEnter()
        {
            SelectIndex = InitFirstIndex();
            if (SelectIndex == 1)
            {
                LeftOnClick();
            }
            else if (SelectIndex == 2)
            {
                MidOnClick();
            }
            else if (SelectIndex == 3)
            {
                RightOnClick();
            }

            InitTargetInfo();
        }


        //确定第一次进入界面时的默认选项
        public int InitFirstIndex()
        {
            // Walks tiers left to right while the recharged amount reaches each threshold, lights
            // the red dot of every reached tier whose EMDI_GetReward bit is clear, and returns the
            // leftmost such tier, or 3 when there is none. Example: 350 recharged with bit 1 set
            // and bit 2 clear lights only the mid dot and returns 2, and the loop stops at tier 3
            // because 350 < 680.
            int result = 3;

            //1068的md数值为本次充值的金额  直接取 
            int rechargeValue = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_CashGot);
            //红点提示 重新计算
            m_LeftRed.SetActive(false);
            m_MidRed.SetActive(false);
            m_RightRed.SetActive(false);
            for (int i = 1; i <= 3; i++)
            {
                // Thresholds rise from left to right, so the first unreached tier ends the loop.
                if (rechargeValue < value[i])
                {
                    break;
                }

                bool isComplete = false;
                //获取对应档次的那位是不是1
                if (GetTreasureRecord(i, (int)(EMissionDataId.EMDI_GetReward)))
                {          //没有领奖
                    isComplete = true;
                }

                //红点标记完成的
                if (i == 1 && isComplete)
                {
                    // Every reached tier with a clear bit gets its dot, but result keeps the first
                    // one found because it is only replaced while still 3.
                    m_LeftRed.SetActive(true);
                    //获取左边因为i从左边开始
                    if (result == 3)
                    {
                        result = i;
                    }
                }
                else if (i == 2 && isComplete)
                {
                    m_MidRed.SetActive(true);
                    if (result == 3)
                    {
                        result = i;
                    }
                }
                else if (i == 3 && isComplete)
                {
                    m_RightRed.SetActive(true);
                    if (result == 3)
                    {
                        result = i;
                    }
                }
 
            }

            return result;
        }

        //根据数值刷新显示的数据
        public void UpdateShopInfo()
        {
            // Does nothing before InitInspector has bound the grid. Otherwise calls InitItem(-1)
            // on the DailyRechargeItem of each task row that InitTargetInfo created.
            if (m_TargetGrid == null) 
                return;
            for (int i = 0; i < m_TargetGrid.GetChildList().Count; i++)
            {
                DailyRechargeItem dailyItem = m_TargetGrid.GetChildList()[i].GetComponent<DailyRechargeItem>();
                dailyItem.InitItem(-1);
            }
       }


      public void CloseAllBtn()
      {
          // Resets all three tabs to their unselected look before a tab handler turns its own one
          // on.
          m_LeftSelect.SetActive(false);
          m_LeftNoSelect.SetActive(true);

          m_MidSelect.SetActive(false);
          m_MidNoSelect.SetActive(true);

          m_RightSelect.SetActive(false);
          m_RightNoSelect.SetActive(true);
      }


      /// <summary>
      /// Each tab handler follows the same order: reset the tabs, highlight its own, store
      /// SelectIndex, refresh the action button, then rebuild rewards for its threshold; Mid and
      /// Right differ only in index.
      /// </summary>
      public void LeftOnClick()
      {
          CloseAllBtn();

          m_LeftSelect.SetActive(true);
          m_LeftNoSelect.SetActive(false);

          SelectIndex = 1;
          InitBtn(SelectIndex);
          InitAwardInfo(1, value[1]);
      }

      public void MidOnClick()
      {
          CloseAllBtn();
          m_MidSelect.SetActive(true);
          m_MidNoSelect.SetActive(false);

          SelectIndex = 2;
          InitBtn(SelectIndex);
          InitAwardInfo(2, value[2]);
      }

      public void RightOnClick()
      {
          CloseAllBtn();
          m_RightSelect.SetActive(true);
          m_RightNoSelect.SetActive(false);

          SelectIndex = 3;
          InitBtn(SelectIndex);
          InitAwardInfo(3, value[3]);
      }

      
      //根据点击刷新的数据
      public void InitAwardInfo(int Index, int value)
      {

          //获取世界等级领奖需要的参数
          int worldLevel = GameManager.gameManager.ServerCfg.DailyRechargeWorldLvl;
          //获取对应的xianyushenghuiaward
          Tab_XianYuShengHuiAward data = GetBonusStage(10, 1, worldLevel, value);
          // Inside this method value is the parameter, the tier threshold, not the field.
          // GetBonusStage picks the award row with XianYuId 10, ParmSec 1 and Parm equal to that
          // threshold for the current world level. If that row or its Tab_BonusByStage row is
          // missing, the method returns and the rewards shown before stay in the grid.
          if (data == null) 
          { 
              return;
          }

          Tab_BonusByStage table = DataInstance<Tab_BonusByStage>.Instance.GetDataById(data.AwardIdex);
          if (table == null) 
          { 
              return;
          }
          //先删除在添加
          NGUITools.DestroyChildren(m_RewardGrid.transform);
          // Old reward icons are destroyed first so switching tiers does not stack items.
          // ItemIDList and ItemNumList are read at the same index, and an id of -1 leaves that
          // slot out.
          for (int i = 0; i < table.ItemIDList.Count; i++)
          {
              if (table.ItemIDList[i] != -1)
              {
                  // Each icon is a clone of the reward template and gets the same quality effect,
                  // title and click-handler setup that InitInspector gives the template.
                  GameObject go = NGUITools.AddChild(this.m_RewardGrid.gameObject, this.m_RewardObj, true);
                  UIItemCtrl itemCtrl = CheckAndAddComp<UIItemCtrl>(go, true);
                  var lstGameObj = rootTransform.GetComponent<AttributeList>().m_lstGameObj;
                  itemCtrl.SetQualityEffect(lstGameObj[16]);
                  itemCtrl.SetItemTitle(lstGameObj[17]);
                  itemCtrl.rootObj.GetComponent<UIButton>().onClick.Clear();
                  itemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(itemCtrl.BtnOnClick));

                  CItem cItem = new CItem();
                  cItem.ItemId = table.ItemIDList[i];
                  cItem.ItemCount = table.ItemNumList[i];
                  cItem.BindFlag = true;
                  itemCtrl.ChangeItem(cItem);
                  itemCtrl.m_ShowGetPath = false;
              }

          }

          // Lays out the new children once all of them are added.
          this.m_RewardGrid.Reposition();




      }

      public void OnClickHelp()
      {
          string tempContent = StrDictionary.GetClientDictionaryString("#{151001}");
          // Dictionary text stores line breaks as a backslash followed by n; Replace turns them
          // into real newlines before the help box shows the text.
          HelpTipsUI.OpenWaitBox(tempContent.Replace("\\n", "\n"), StrDictionary.GetClientDictionaryString("#{151000}"), NGUIText.Alignment.Left);
      }

      //点击领取
      public void LingQuBtnOnClick()
      {
          // Nothing is sent until a tier is selected. The request names only the tier; this method
          // does not change the panel, which redraws when OnMissionDataUpdate calls RefreshBtn.
          if (SelectIndex < 1 || SelectIndex > 3) 
          {
              return;
          }

          Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_DailyRechargeAward_Ask sendMessage = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_DailyRechargeAward_Ask();
          sendMessage.AwardIndex = SelectIndex;
          Shark.NetworkSystem.Instance.SendMessage(sendMessage);

      }


      //领取返回
      public void RefreshBtn()
      {
          // A null red dot means InitInspector has not bound the widgets yet. InitFirstIndex is
          // called only for its red-dot updates; its return value is dropped so the tab the user
          // chose stays selected.
          if (m_LeftRed == null) 
          {
              return;
          }

          InitFirstIndex();
          UpdateShopInfo();
          InitBtn(SelectIndex);
      }

      //刷新领取按钮的表现形式
      public void InitBtn(int Index)
      {
          // Chooses one of three button states for a tier. Example with threshold 300: 299
          // recharged shows the recharge button; 300 with the tier's EMDI_GetReward bit set shows
          // the claimed marker; 300 with the bit clear shows the claim button.
          if (Index < 1 || Index > 3)
          {
              return;
          } 

          //充值大于边界值
          if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_CashGot) >= value[Index])
          {
              //已经领过了  值为1   //领过了的第几位是1
              if (!GetTreasureRecord(Index, (int)(EMissionDataId.EMDI_GetReward)))
              {
                  m_YiLingQu.SetActive(true);
                  m_RechargeBtn.SetActive(false);
                  m_LingQuBtn.SetActive(false);
              }
              else
              {
                  m_YiLingQu.SetActive(false);
                  m_RechargeBtn.SetActive(false);
                  m_LingQuBtn.SetActive(true);
              }
          }
          else
          {
              m_YiLingQu.SetActive(false);
              m_RechargeBtn.SetActive(true);
              m_LingQuBtn.SetActive(false);
          }

           
      }

      //判断存储到的位置是不是1  领没领过
      public bool GetTreasureRecord(int Index, int Md)
      {
          // Returns true when bit Index of the mission data Md is clear. Example: data 2 (binary
          // 10) gives false for Index 1 and true for Index 2; the tier code only tests bits 1 to
          // 3.
          if ((GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)Md) & (1 << Index)) == 0) 
          {
              return true;
          }
          return false;
      }

	/// <summary>
	/// Opens the VIP operating UI and, once it is shown, fires OnShowLabel with the argument 3.
	/// </summary>
	public void RechargeOnClickBtn ()
	{
		// 此活动先加政策为立刻跳转到充值界面
                UIManager.ShowUI(UIInfo.ActOperatingVipUI, (bSync, vParam) =>
                {
                    CEventManager.Instance.FireEvent(EEventType.OnShowLabel, 3);
                });
	}

        //获取任务
        public void InitTargetInfo()
        {
            //删除实例化出来的实例
            NGUITools.DestroyChildren(m_TargetGrid.transform);
            // The list is rebuilt from scratch on each call. Rows come in the table's dictionary
            // enumeration order, and only rows with Type 2 become task entries, each initialised
            // with its row ID.
            List<Tab_DailyRecharge> lstData = GetCopySceneList();
            if (lstData.Count > 0)
            {
                for (int i = 0; i < lstData.Count; i++)
                {
                        if (lstData[i].Type == 2)
                        {
                            GameObject go = NGUITools.AddChild(this.m_TargetGrid.gameObject, this.m_TargetObj, true);
                            var dailyItem = CheckAndAddComp<DailyRechargeItem>(go, true);
                            dailyItem.FirstInit(lstData[i].ID);
                        }


                }
            }

         

            this.m_TargetGrid.Reposition();
        }

        public void OnCloseBtn()
        {
            UIManager.CloseUI(UIInfo.DailyRechargeUI);
        }


        /// <summary>
        /// Scans all award rows in table order, skipping rows whose ParmSec or XianYuId differ and,
        /// when IndexParam is positive, whose Parm differs. Of the rest it keeps the last one whose
        /// LevelLimit is within WorldLevel and stops at the first one above it, so matching rows
        /// are expected in rising LevelLimit order. Example: LevelLimits 0, 50 and 100 with
        /// WorldLevel 70 return the 50 row; the result is null if the first match already exceeds
        /// WorldLevel.
        /// </summary>
        public Tab_XianYuShengHuiAward GetBonusStage(int XianYuId, int AwardIndex, int WorldLevel, int IndexParam = -1)
        {
            Tab_XianYuShengHuiAward ret = null;
            List<Tab_XianYuShengHuiAward> bonusStages = GetAwardList();
            for (int i = 0; i < bonusStages.Count; i++)
            {
                if (IndexParam > 0 && IndexParam != bonusStages[i].Parm)
                    continue;
                if (bonusStages[i].ParmSec != AwardIndex)
                    continue;
                if (bonusStages[i].XianYuId != XianYuId)
                    continue;
                //比较等级是否达到要求
                if (WorldLevel < bonusStages[i].LevelLimit)
                    break;
                ret = bonusStages[i];
            }
            return ret;
        }


        /// <summary>
        /// Copies the table's values into a new list in dictionary enumeration order;
        /// GetCopySceneList does the same for Tab_DailyRecharge.
        /// </summary>
        private List<Tab_XianYuShengHuiAward> GetAwardList()
        {
            List<Tab_XianYuShengHuiAward> Infos = new List<Tab_XianYuShengHuiAward>();

            Dictionary<int, Tab_XianYuShengHuiAward>.Enumerator iter = DataInstance<Tab_XianYuShengHuiAward>.Instance.GetData().GetEnumerator();
            while (iter.MoveNext())
            {
                Tab_XianYuShengHuiAward job = iter.Current.Value;
                Infos.Add(job);
            }
            return Infos;
        }

        private List<Tab_DailyRecharge> GetCopySceneList()
        {
            List<Tab_DailyRecharge> Infos = new List<Tab_DailyRecharge>();
            Dictionary<int, Tab_DailyRecharge>.Enumerator iter = DataInstance<Tab_DailyRecharge>.Instance.GetData().GetEnumerator();
            while (iter.MoveNext())
            {
                Tab_DailyRecharge job = iter.Current.Value;
                Infos.Add(job);
            }
            return Infos;
        }


}

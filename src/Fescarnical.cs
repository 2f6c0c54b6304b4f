/*
 * Builds a festival carnival panel with a score strip on top and a mission list below. Awake binds
 * widgets and subscribes two events while this object is enabled, then InitInfo fills both parts.
 * The top part comes from Tab_FestivalCarnivalMission rows and shows the current score as text and
 * progress; the bottom part lists Tab_FestivalCarnivalReward rows of one world-level band.
 * OnSetFesCarnivalButtomInfo rebuilds the bottom list, and OnInitFesCarnivalAward makes the reward
 * items in the top grid refresh themselves.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Games.Mission;
using Shark;

public class Fescarnical : ComponentBase
{

        private UIGrid m_RewardGuid;                           //奖励物列表的
        private GameObject m_RewardObj;     //领奖励的物体

        private UIScrollView m_MissionList;         //滚动窗口
        private UIGrid m_MissionItemGrid;     //任务列表
        private GameObject m_MissionItemObj;  //任务单独的实例化

        public UIProgressBar UIProgressBar;      //进度条

        private UILabel m_Jifen;                      //数据显示
        private UILabel m_RemainTime;               //剩余时间

      

	/// <summary>
	/// Widgets come by position from the AttributeList; the public UIProgressBar field is
	/// overwritten here from slot 5.
	/// </summary>
	private void InitInspector ()
	{
		AttributeList list = this.rootTransform.GetComponent<AttributeList>();
		var lstGameObj =  list.m_lstGameObj;
                m_RewardGuid = lstGameObj[0].GetComponent<UIGrid>();
                m_RewardObj = lstGameObj[1];

                m_MissionList = lstGameObj[2].GetComponent<UIScrollView>();
                m_MissionItemGrid = lstGameObj[3].GetComponent<UIGrid>();
                m_MissionItemObj = lstGameObj[4];

                UIProgressBar = lstGameObj[5].GetComponent<UIProgressBar>();
                

                var lstLable = list.m_lstLabel;

                m_Jifen = lstLable[0];
                m_RemainTime = lstLable[1];

               
	}


	/// <summary>
	/// Events carry a GameObject name; only this object's own name adds or removes the two refresh
	/// handlers.
	/// </summary>
	private void HandleOnEnable (string str)
	{
		if (!IsEqualObjName (str))
			return;
		CEventManager.Instance.RegisterEvent (EEventType.OnSetFesCarnivalButtomInfo, InitButtomInfo);
		CEventManager.Instance.RegisterEvent (EEventType.OnInitFesCarnivalAward, UpdateShopInfo);
	}

	private void HandleOnDisable (string str)
	{
		if (!IsEqualObjName (str))
			return;
		CEventManager.Instance.UnRegisterEvent (EEventType.OnSetFesCarnivalButtomInfo, InitButtomInfo);
		CEventManager.Instance.UnRegisterEvent (EEventType.OnInitFesCarnivalAward, UpdateShopInfo);
            
	}


        //倒计时
        public void CountDown()
        {
            // Returns before InitInspector binds the label. Server milliseconds times 10000 give
            // DateTime ticks, and days appear only when at least one whole day remains.
            if (m_RemainTime == null)
            {
                return;
            }

            DateTime endTime = GameManager.gameManager.ServerCfg.FesCarnivalEndTime;
            DateTime nowtime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
            if (nowtime < endTime)
            {
                TimeSpan ts = endTime - nowtime;

                if (ts.Days != 0)
                {
                    m_RemainTime.text = ts.Days + StrDictionary.GetClientDictionaryString("#{1671002}")
                        + ts.Hours + StrDictionary.GetClientDictionaryString("#{1667025}")
                        + ts.Minutes + StrDictionary.GetClientDictionaryString("#{1667026}")
                        + ts.Seconds + StrDictionary.GetClientDictionaryString("#{1667105}");
                }
                else
                {
                    m_RemainTime.text = ts.Hours + StrDictionary.GetClientDictionaryString("#{1667025}")
                        + ts.Minutes + StrDictionary.GetClientDictionaryString("#{1667026}")
                        + ts.Seconds + StrDictionary.GetClientDictionaryString("#{1667105}");
                }


            }
            else
            {

                m_RemainTime.text = StrDictionary.GetClientDictionaryString("#{1671001}");
            }
        }


	/// <summary>
	/// InitInspector runs first because InitInfo and the handlers read the bound widgets.
	/// HandleOnEnable is called directly so both handlers are subscribed without waiting for an
	/// enable event.
	/// </summary>
	public override void Awake ()
	{
		InitInspector ();
		HandleOnEnable (this.rootObj.name);
		CEventManager.Instance.RegisterEvent<string> (EEventType.OnEnableGameObject, HandleOnEnable);
		CEventManager.Instance.RegisterEvent<string> (EEventType.OnDisableGameObject, HandleOnDisable);
		InitInfo ();
	}

	public override void Dispose ()
	{
		HandleOnDisable (this.rootObj.name);
		CEventManager.Instance.UnRegisterEvent<string> (EEventType.OnEnableGameObject, HandleOnEnable);
		CEventManager.Instance.UnRegisterEvent<string> (EEventType.OnDisableGameObject, HandleOnDisable);
	}


        public void UpdateShopInfo()
        {
            // Asks each reward item in the top grid to refresh itself; children with no
            // FescarnicalRewardItem from ComponetFactory are skipped, and nothing happens before
            // the grid is bound.
            if (m_RewardGuid == null) 
                return;
            for (int i = 0; i < m_RewardGuid.GetChildList().Count; i++)
            {
                FescarnicalRewardItem item = ComponetFactory.Inst.GetComponent<FescarnicalRewardItem>(m_RewardGuid.GetChildList()[i].gameObject, null);
                if(item != null)
                {
                    item.UpdateShopInfo();
                }

            }
        }
        


        //初始化上方界面
        public void InitTopRewardList()
        {
            // The last row in table order supplies the maximum score. Example: a score of 150 with
            // a last ScoreLimit of 600 shows 150/600 and sets the bar to 0.25.
            List<Tab_FestivalCarnivalMission> List = GetAwardList();
            if (List.Count > 0)
            {
                Tab_FestivalCarnivalMission temp = List[List.Count - 1];
                int total = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_FesCarCurValue);
                m_Jifen.text = total.ToString() + "/" + temp.ScoreLimit.ToString();
                this.UIProgressBar.value =((float)total)/((float)temp.ScoreLimit);

            }
            

             // Adds one reward item per mission row, in table order, to the top grid; existing
             // children are not removed here.
             for(int i = 0 ; i < List.Count ; i++)
             {

                GameObject go = NGUITools.AddChild(this.m_RewardGuid.gameObject, this.m_RewardObj, true);
                FescarnicalRewardItem item = CheckAndAddComp<FescarnicalRewardItem>(go, true);
                item.InitInfo(List[i]);
                this.m_RewardGuid.Reposition();
             }

             this.m_RewardGuid.Reposition();

        }


        //刷新底下界面
        public void InitButtomInfo()
        {
            // Skips the rebuild until the grid is bound; otherwise all mission entries are
            // destroyed and created again.
            if (m_MissionItemGrid == null) 
                return;

            //删除实例化出来的实例
            NGUITools.DestroyChildren(m_MissionItemGrid.transform);

            Tab_XianYuShengHuiBase redGemActivity = DataInstance<Tab_XianYuShengHuiBase>.Instance.GetDataById(16);

			if(redGemActivity == null)
	                return;
	
	        //默认设置为此时世界等级条件 先不要写死！
	        int worldLevel = -1;

	        // The mission data named by row 16's StartWordLevelMd is the progress value that picks
	        // the band.
	        int passChapter = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)redGemActivity.StartWordLevelMd);
	
	
	        //根据当前章节获取世界等级条件
	        foreach (Tab_FestivalCarnivalReward table in DataInstance<Tab_FestivalCarnivalReward>.Instance.GetData().Values)
	        {
	            // worldLevel becomes the last WorldLimit not above that progress, stopping at the
	            // first larger one, so rows are expected in rising WorldLimit order. Example:
	            // WorldLimits 0, 30 and 60 with progress 45 give 30; if even the first row is
	            // larger, worldLevel stays -1.
	            if (table.WorldLimit > passChapter)
	            {
	                break;
	            }
	  
	            worldLevel = table.WorldLimit;
	        }

	
		    List<Tab_FestivalCarnivalReward> lstdata = GetAwardList2();

		    //先显示达成并领取
		    for(int i = 0 ; i < lstdata.Count ; i++)
		    {
		        if (lstdata[i].WorldLimit != worldLevel)
		           continue;

		        int Value = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)lstdata[i].MDId);
		
		        // First pass lists band missions whose tracked value has reached CountLimit; a
		        // value of -1 is held back for the last pass.
		        if(Value != -1 && Value >= lstdata[i].CountLimit)
		        {
		            GameObject go = NGUITools.AddChild(this.m_MissionItemGrid.gameObject, this.m_MissionItemObj, true);
		            FescarnicalItem item = CheckAndAddComp<FescarnicalItem>(go, true);
		            item.InitInfo(lstdata[i]);
		            this.m_MissionItemGrid.Reposition();
		        }
		
		    }

		    //再显示未达成的
		    for(int i = 0 ; i < lstdata.Count ; i++)
		    {
		        if (lstdata[i].WorldLimit != worldLevel)
		           continue;

		         int Value = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)lstdata[i].MDId);
		
		
		        // Second pass lists band missions that are tracked but still below CountLimit.
		        if(Value != -1 &&  Value < lstdata[i].CountLimit)
		        {
		            GameObject go = NGUITools.AddChild(this.m_MissionItemGrid.gameObject, this.m_MissionItemObj, true);
		            FescarnicalItem item = CheckAndAddComp<FescarnicalItem>(go, true);
		            item.InitInfo(lstdata[i]);
		            this.m_MissionItemGrid.Reposition();
		        }
		
		    }

		
		    //最后未完成
		    for(int i = 0 ; i < lstdata.Count ; i++)
		    {
		        if (lstdata[i].WorldLimit != worldLevel)
		           continue;

		        // Last pass lists rows whose mission data is -1. Together the three tests put each
		        // band row into one group, ordered reached, not reached, then -1.
		        if(GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)lstdata[i].MDId) == -1)
		        {
		            GameObject go = NGUITools.AddChild(this.m_MissionItemGrid.gameObject, this.m_MissionItemObj, true);
		            FescarnicalItem item = CheckAndAddComp<FescarnicalItem>(go, true);
		            item.InitInfo(lstdata[i]);
		            this.m_MissionItemGrid.Reposition();
		        }
		
		    }
	
	
	      this.m_MissionItemGrid.Reposition();
	
	      // Scrolls the list back to its start after the rebuild.
	      this.m_MissionList.ResetPosition();

        }

        /// <summary>
        /// Fills the top part first, then the bottom; in this class only Awake calls it.
        /// </summary>
        public void InitInfo()
        {

            
            InitTopRewardList();

            InitButtomInfo();
        }


        //获取任务
        private List<Tab_FestivalCarnivalMission> GetAwardList()
        {
            List<Tab_FestivalCarnivalMission> Infos = new List<Tab_FestivalCarnivalMission>();

            Dictionary<int, Tab_FestivalCarnivalMission>.Enumerator iter = DataInstance<Tab_FestivalCarnivalMission>.Instance.GetData().GetEnumerator();
            while (iter.MoveNext())
            {
                Tab_FestivalCarnivalMission job = iter.Current.Value;
                Infos.Add(job);
            }
            return Infos;
        }


        //获取任务
        private List<Tab_FestivalCarnivalReward> GetAwardList2()
        {
            List<Tab_FestivalCarnivalReward> Infos = new List<Tab_FestivalCarnivalReward>();

            Dictionary<int, Tab_FestivalCarnivalReward>.Enumerator iter = DataInstance<Tab_FestivalCarnivalReward>.Instance.GetData().GetEnumerator();
            while (iter.MoveNext())
            {
                Tab_FestivalCarnivalReward job = iter.Current.Value;
                Infos.Add(job);
            }
            return Infos;
        }

	
}

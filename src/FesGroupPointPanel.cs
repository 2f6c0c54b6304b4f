/*
 * Drives a festival event panel that shows the event's date range, a countdown to its end, a
 * used/limit count, themed text and icons, and either a travel button or a countdown to the next
 * refresh. Awake wires the prefab references and then fills everything once. After that,
 * FixedUpdate calls CountDown on every physics step, and CountDown calls InitInfo, so the whole
 * panel is rebuilt on each step, including its table lookups and refresh list. The travel button
 * opens another UI and, once that UI has loaded, fires an event that carries the player onward.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Shark;

public class FesGroupPointPanel : ComponentBase {

    private GameObject GoToMapBtn = null;                   //前往铜钱刷新地图按钮
    private UILabel m_DayInfo = null;                       //活动时间
    private UILabel m_Dic = null;                           //文本显示
    private UILabel m_TimeLable = null;                     //倒计时显示
    private UILabel MonsterCD = null;                       //铜钱刷新倒计时
    private UILabel m_Count = null;                         //次数
    private UISprite m_Icon = null;                         //ICON图标
    private UISprite m_BgIcon = null;                       //背景ICON图标
    private UISprite m_DicInfo = null;                      //标题名称图标

	/// <summary>
	/// Rebuilt from the table on every InitInfo call, then scanned in list order to find the next
	/// refresh time.
	/// </summary>
	private List<Tab_FestivalGroupPoint> m_MonsterList;     //时间列表信息
 
    void FixedUpdate()
    {
        CountDown();//倒计时
    }

    /// <summary>
    /// 初始化面板
    /// </summary>
    void InitInspector()
    {
        // References are taken by fixed position from the AttributeList on the root. The prefab
        // must therefore hold at least one GameObject, three sprites, five labels and one button
        // in this order; reordering them in the prefab swaps what each field shows.
        AttributeList vInspectorCache = rootTransform.GetComponent<AttributeList>();
        List<GameObject> vGameObj = vInspectorCache.m_lstGameObj;
        GoToMapBtn = vGameObj[0];

        List<UISprite> vSprites = vInspectorCache.m_lstSprite;
        m_Icon = vSprites[0];
        m_BgIcon = vSprites[1];
        m_DicInfo = vSprites[2];
        
        List<UILabel> vLables = vInspectorCache.m_lstLabel;
        m_DayInfo = vLables[0];
        m_Dic = vLables[1];
        m_TimeLable = vLables[2];
        MonsterCD = vLables[3];
        m_Count = vLables[4];

        List<UIButton> vButton = vInspectorCache.m_lstUIButton;
        // The handler is added without clearing the list first, so this method runs only once per
        // instance, from Awake.
        vButton[0].onClick.Add(new EventDelegate(OnClickEchange));
    }


    public override void Awake()
    {
        // InitInspector has to run first, because InitInfo writes to the labels and sprites that
        // it assigns.
        InitInspector();
        InitInfo();
    }

        /// <summary>
        /// 刷新面板倒计时
        /// </summary>
    public void CountDown()
    {
        // CurServerTime is multiplied by 10000, which turns milliseconds into DateTime ticks of
        // 100 ns, so the server clock can be compared directly with the configured end time.
        DateTime vEndTime = GameManager.gameManager.ServerCfg.FesGroupPointEndTime;
        DateTime timeNow = new DateTime(ServerTimeHelper.CurServerTime * 10000);

        if(timeNow < vEndTime)
        {
            TimeSpan vTimeRecord = vEndTime - timeNow;
            // Days appear only when non-zero. For example, 1 day 2 h 3 min 4 s shows all four
            // parts, while 0 days 5 h 6 min 7 s starts at the hours.
            if (vTimeRecord.Days != 0)
            {
                m_TimeLable.text = vTimeRecord.Days + StrDictionary.GetClientDictionaryString("#{1671002}") + vTimeRecord.Hours + StrDictionary.GetClientDictionaryString("#{1667025}") + vTimeRecord.Minutes + StrDictionary.GetClientDictionaryString("#{1667026}") + vTimeRecord.Seconds + StrDictionary.GetClientDictionaryString("#{1667105}");
            }
            else
            {
                m_TimeLable.text = vTimeRecord.Hours + StrDictionary.GetClientDictionaryString("#{1667025}") + vTimeRecord.Minutes + StrDictionary.GetClientDictionaryString("#{1667026}") + vTimeRecord.Seconds + StrDictionary.GetClientDictionaryString("#{1667105}");
            }
        }
        else
        {
            // At or after the end time the label switches to a fixed text.
            m_TimeLable.text = StrDictionary.GetClientDictionaryString("#{1671001}");
        }
        // Refreshing the rest of the panel here makes it follow server data on every FixedUpdate,
        // not just at Awake.
        InitInfo();
    }
        /// <summary>
        /// 功能开启屏蔽
        /// </summary>
        /// <returns></returns>
    private bool CheckFunctionOpen()
    {
        // Reads this feature's bit from the player's open-function flags. When the bit is clear,
        // the locked tip from the function table row is shown if that row exists, and false is
        // returned.
        bool bSucess = BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EFunctionOpen.EOpen_FesGroupPointButton);
        if(!bSucess)
        {
            Tab_FunctionBase vMtable = DataInstance<Tab_FunctionBase>.Instance.GetDataById((int)EFunctionOpen.EOpen_FesGroupPointButton);
            if (vMtable != null)
            {
                MessageTipManager.ShowTips(vMtable.LockedTipsID);
            }
        }
        return bSucess;
    }
    /// <summary>
    /// 前往铜钱刷新
    /// </summary>
    public void OnClickEchange()
    {
        // Returns at once if the UI looked up by info 32 is present.
        if(UIManager.GetUIByUIInfo(32) != null)
        {
            return;
        }
        // The event is fired from the show callback, so it goes out only after UI_HuoDongQueShi
        // has been shown.
        UIManager.ShowUI((int)EUIID.UI_HuoDongQueShi, delegate (bool bSync, object[] vParam)
        {
                CEventManager.Instance.FireEvent(EEventType.GoToFesGroupPoint );
        }); 
    }
    /// <summary>
    /// 次数设置
    /// </summary>
    public void SetCountLimit()
    {
        // The mission value packs two numbers: the quotient by 1000000 is the used count, and the
        // remainder is compared with the current refresh value from CheckRefreshTime.
        int NumId = 1000000;
        EMissionDataId Mid = (EMissionDataId)694;
        int m_GroupPointCount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(Mid);//剩余采购次数(任务)

        int rTototalCount = m_GroupPointCount % NumId;//剩余次数

        int vTime =  TimeCheckHelp.CheckRefreshTime(0 , ERefreshType.ERefreshFesGroupPoint);
        int vCountYet = 0;

        Tab_ClientConfig vCon = DataInstance<Tab_ClientConfig>.Instance.GetDataById(3000);
        if (vCon != null)
        {
            // A remainder that differs from the refresh value means the stored count belongs to
            // another period, so the full Param is available. Example: with Param 5 and value
            // 3000123, a refresh value of 123 gives 5 - 3 = 2 left, while a refresh value of 124
            // gives 5 left.
            if(rTototalCount != vTime)
            {
                vCountYet = vCon.Param;
            }
            else
            { 
                vCountYet = vCon.Param - m_GroupPointCount/NumId;
            }
        }
        
        // The label shows used/limit, that is, Param minus what is left; with 2 left of 5 it reads
        // 3/5. When nothing is left the text takes the first color tag, otherwise the second.
        if (vCountYet <= 0)
        {
            m_Count.text = "[FF3E3E]" + (vCon.Param-(vCountYet)).ToString() + "/" + vCon.Param.ToString();
        }
        else
        {
            m_Count.text = "[ECECECFF]" + (vCon.Param - (vCountYet)).ToString() + "/" + vCon.Param.ToString();
        }
    }
        /// <summary>
        /// 小红点
        /// </summary>
    public void SetLingQu()
    {
        
    }

        /// <summary>
        /// 获取铜钱刷新时间
        /// </summary>
        private List<Tab_FestivalGroupPoint> GetAwardList()
        {
            // Copies every row of the table in the order the table enumerates them, with no
            // sorting, so the next-refresh search depends on that order.
            List<Tab_FestivalGroupPoint> vList = new List<Tab_FestivalGroupPoint>();
            foreach (var item in DataInstance<Tab_FestivalGroupPoint>.Instance.GetData())
            {
                Tab_FestivalGroupPoint data = item.Value;
                vList.Add(data);
            }
            return vList;
        }

        public void InitLimit()
        {
            int NumId = 1000000;
            EMissionDataId Mid = (EMissionDataId)694;
            int m_GroupPointCount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(Mid);//剩余采购次数(任务)
            int rTototalCount = m_GroupPointCount % NumId;//剩余次数

            int vTime = TimeCheckHelp.CheckRefreshTime(0, ERefreshType.ERefreshFesGroupPoint);
        }
        /// <summary>
        /// 初始化数据
        /// </summary>
    public void InitInfo()
    {
        SetCountLimit();
        m_MonsterList = GetAwardList();//刷新列表
        ServerConfig vConfig = GameManager.gameManager.ServerCfg;
            //活动时间Id
        Tab_FestivalDic vTable  = DataInstance<Tab_FestivalDic>.Instance.GetDataById(vConfig.FesGroupTAId);
            
        // When the festival row of the base table is missing, the method stops here. By then the
        // count has been set, but the dates, icons and refresh countdown have not been touched.
        if(DataInstance<Tab_XianYuShengHuiBase>.Instance.GetDataById((int)EXianYuShengHuiType.EXianYuShengHuiType_FESTIVAL) == null)
        {
            return;
        }

        DateTime vEndTime = GameManager.gameManager.ServerCfg.FesGroupPointEndTime;
        DateTime vStartTime = GameManager.gameManager.ServerCfg.FesGroupPointStartTime;

        // The end date shown is one day before FesGroupPointEndTime, so an end on the 10th is
        // displayed as the 9th.
        m_DayInfo.text = StrDictionary.GetClientDictionaryString("#{170041}", vStartTime.Month, vStartTime.Day, vEndTime.AddDays(-1).Month, vEndTime.AddDays(-1).Day);

        if (vTable != null )
        {
            // Only index 0 to 3 fills the text and icons, each from the list entry at that
            // index.
            if(vConfig.FesGroupIndex >= 0 && vConfig.FesGroupIndex <= 3)
            {
                // Each list entry is wrapped as #{id} to form the dictionary key.
                m_Dic.text = StrDictionary.GetClientDictionaryString("#{"+vTable.StrDicList[vConfig.FesGroupIndex].ToString() + "}");
                m_BgIcon.spriteName = vTable.BigIconList[vConfig.FesGroupIndex];
                m_Icon.spriteName = vTable.SmallIconList[vConfig.FesGroupIndex];
                m_DicInfo.spriteName = vTable.DicList[vConfig.FesGroupIndex];
            }
        }
            

        DateTime vTimeNow = new DateTime(ServerTimeHelper.CurServerTime * 10000);
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDFesGroupPointInfo> pInfo = GameManager.gameManager.PlayerDataPool.GetFesGroupPoint();

        // Travel is offered only when at least one entry reports GroupPointNum above zero. With no
        // entries, or with all entries at zero, the refresh countdown is shown instead.
        if (pInfo == null || pInfo.Count <= 0  )
        {
            // Each switch happens only when the element to show is not already active, so the
            // per-tick calls don't keep toggling objects.
            if (!MonsterCD.gameObject.activeSelf)
            {
                GoToMapBtn.SetActive(false);
                MonsterCD.gameObject.SetActive(true);
            }
        }
        else
        {
            bool nViewState = false;
            for (int i = 0; i < pInfo.Count; i++)
            {
                if (pInfo[i].GroupPointNum > 0)
                {
                    nViewState = true;
                }
            }
            if (nViewState)
            {
                if (!GoToMapBtn.activeSelf)
                {
                    GoToMapBtn.SetActive(true);
                    MonsterCD.gameObject.SetActive(false);
                }
            }
            else 
            {
                if (!MonsterCD.gameObject.activeSelf)
                {
                    GoToMapBtn.SetActive(false);
                    MonsterCD.gameObject.SetActive(true);
                }
            }
        }

		// The next refresh is searched for only while the countdown is visible.
		if(MonsterCD.gameObject.activeSelf)	
		{		
			if(m_MonsterList != null)
			{
				Tab_FestivalGroupPoint vTmp = null;
				int index;
				for (index = 0; index < m_MonsterList.Count; index++)
				{
					// Each entry's ActivityTime counts minutes after the start time, and the first
					// entry in list order that lies in the future is taken.
					DateTime mons = vStartTime.AddMinutes(m_MonsterList[index].ActivityTime);
					if (mons > vTimeNow)
					{
						vTmp = m_MonsterList[index];
						break;
					}
				}
				if (vTmp == null)
				{
					// When no future entry exists, the label gets a fixed text and the method
					// ends.
					MonsterCD.text = StrDictionary.GetClientDictionaryString("#{161019}");
					return;
				}
				// Example: with 1 day 2 h 5 min left, TotalHours is 26, so the text shows 26
				// hours, 5 minutes and the seconds.
				TimeSpan vTimeSpan = vStartTime.AddMinutes(vTmp.ActivityTime) - vTimeNow;
				// The hours part is left out when under one hour; whole days are counted as hours.
				if ((int)vTimeSpan.TotalHours != 0)
				{
					MonsterCD.text = StrDictionary.GetClientDictionaryString("#{1671022}") + (int)vTimeSpan.TotalHours + StrDictionary.GetClientDictionaryString("#{1667025}") + vTimeSpan.Minutes + StrDictionary.GetClientDictionaryString("#{1667026}") + vTimeSpan.Seconds + StrDictionary.GetClientDictionaryString("#{1667105}");
				}
				else
				{
					MonsterCD.text = StrDictionary.GetClientDictionaryString("#{1671022}") + vTimeSpan.Minutes + StrDictionary.GetClientDictionaryString("#{1667026}") + vTimeSpan.Seconds + StrDictionary.GetClientDictionaryString("#{1667105}");
				}
			}
		}
    }



}

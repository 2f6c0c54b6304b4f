/*
 * Shows a time-limited experience bonus event: a countdown to ExpAddEndTime, the event's day range
 * and the description from Tab_XianYuShengHuiBase row 17, plus one button. Awake binds three
 * labels and the button from the AttributeList and fills the fixed texts once, and FixedUpdate
 * refreshes the countdown. The button checks the join limits of Tab_ActivityBase row 41; if they
 * pass, it opens the boss list UI and then fires OnReShowExpAddAct with that ID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Games.Item;
using Shark;

public class ExpAddActLogic : ComponentBase
{
	private UILabel m_TimeLable;
    private UILabel m_DayInfo;
    private UILabel m_Dic;

	/// <summary>
	/// Labels and the button are taken by position from the AttributeList, so its order must be
	/// time, day range, then description.
	/// </summary>
	private void InitInspector ()
	{
		AttributeList list = this.rootTransform.GetComponent<AttributeList>();
		var lstLable =  list.m_lstLabel;
        
                m_TimeLable = lstLable[0];

                m_DayInfo = lstLable[1];

                m_Dic = lstLable[2];

                var lstUIButton = list.m_lstUIButton;

                lstUIButton[0].onClick.Add(new EventDelegate(OnClickEchange));

	}

        //地址为0才领取 
        public bool GetTreasureRecord(int Index)
        {
            //地址格式   0	0	0	0	1(拒绝)	0(领取)  
            if ((GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_ExpAddState) & (1 << Index)) == 0)
            {
                // True when bit Index of EMDI_ExpAddState is clear; for example, a state of 2
                // gives false for Index 1 and true for Index 0.
                return true;
            }
            return false;
        }

	private void FixedUpdate ()
	{
                CountDown();
	}

        public override void Awake()
        {
            InitInspector();
            InitInfo();
        }

    //倒计时
    public void CountDown()
    {
        DateTime endTime = GameManager.gameManager.ServerCfg.ExpAddEndTime;

        // Server milliseconds times 10000 give DateTime ticks. The day part appears only when at
        // least one whole day remains, and each unit's suffix comes from the client dictionary.
        DateTime nowtime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
        if (nowtime < endTime)
        {
            TimeSpan ts = endTime - nowtime;

            if (ts.Days != 0)
            {
                m_TimeLable.text = ts.Days + StrDictionary.GetClientDictionaryString("#{1671002}")
                    + ts.Hours + StrDictionary.GetClientDictionaryString("#{1667025}")
                    + ts.Minutes + StrDictionary.GetClientDictionaryString("#{1667026}")
                    + ts.Seconds + StrDictionary.GetClientDictionaryString("#{1667105}");
            }
            else
            {
                m_TimeLable.text = ts.Hours + StrDictionary.GetClientDictionaryString("#{1667025}")
                    + ts.Minutes + StrDictionary.GetClientDictionaryString("#{1667026}")
                    + ts.Seconds + StrDictionary.GetClientDictionaryString("#{1667105}");
            }


        }
        else
        {

            m_TimeLable.text = StrDictionary.GetClientDictionaryString("#{1671001}");
        }
    }

    /// <summary>
    /// Tests function-open bit 84 in the player data; when it is off, shows the locked tip of
    /// Tab_FunctionBase row 84 if that row exists, and returns false.
    /// </summary>
    private bool CheckFunctionOpen()
    {
        bool result = BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, 84);
        if (!result) {
            Tab_FunctionBase table = DataInstance<Tab_FunctionBase>.Instance.GetDataById(84);
            if (table != null)
            {
                MessageTipManager.ShowTips(table.LockedTipsID);
            }
        }
        return result;
    } 

    public bool ActivityLimit(Tab_ActivityBase vData)
    {

        // JoinLimitType 0 compares the player level, 1 the realm AdvancedData ID, and 2 the
        // change-job level against JoinLimit. On failure a tip is shown and false is returned; any
        // other type passes. Example: type 0 with JoinLimit 40 blocks a level 39 player.
        int limitType = vData.JoinLimitType;
        switch (limitType)
        {
            case 0:
                {
                    //有等级限制
                    if (GameManager.gameManager.PlayerDataPool.AttrData.Level < vData.JoinLimit)
                    {
                        MessageTipManager.ShowTips(vData.JoinLimit + StrDictionary.GetClientDictionaryString("#{1671023}"));
                        return false;
                    }

                    break;
                }
            case 1:
                {
                    //境界限制
                    bool isLimit = GameManager.gameManager.PlayerDataPool.RealmData.AdvancedData.ID >= vData.JoinLimit;
                    // The realm tip names the Tab_AdvancedBase row whose ID equals JoinLimit.
                    Tab_AdvancedBase realmData = DataInstance<Tab_AdvancedBase>.Instance.GetDataById(vData.JoinLimit);
                    if (!isLimit)
                    {
                        MessageTipManager.ShowTips(realmData.Name + StrDictionary.GetClientDictionaryString("#{1671025}"));
                        return false;
                    }

                    break;
                }
            case 2:
                {
                    //转职限制
                    if (GameManager.gameManager.PlayerDataPool.ProcessingChangeJobLevel < vData.JoinLimit)
                    {
                        MessageTipManager.ShowTips(vData.JoinLimit + StrDictionary.GetClientDictionaryString("#{1671024}"));
                        return false;
                    }

                    break;
                }

        }

        return true;

    }


        public void OnClickEchange()
        {
            // A missing row 41 or a failed join check stops here. The callback captures ID, so the
            // event fires only after ActBossListUI is shown.
            Tab_ActivityBase data = DataInstance<Tab_ActivityBase>.Instance.GetDataById(41);
	    if(data == null)
		return;

            if (!ActivityLimit(data))
                return;

            int ID = 41;
            UIManager.ShowUI(UIInfo.ActBossListUI, (bSync, vParam) =>
            {
                CEventManager.Instance.FireEvent(EEventType.OnReShowExpAddAct, ID);
            });
        }

        public void SetLingQu()
        {   
        }



    
        public void InitInfo()
        {


            Tab_XianYuShengHuiBase redGemActivity = DataInstance<Tab_XianYuShengHuiBase>.Instance.GetDataById(17);
            if (redGemActivity == null)
            {
                return;
            }

            // The description key is built by wrapping the row's DicId in the #{...} form the
            // dictionary uses.
            m_Dic.text =StrDictionary.GetClientDictionaryString("#{" + redGemActivity.DicId.ToString() + "}");

            DateTime endTime = GameManager.gameManager.ServerCfg.ExpAddEndTime;

            // Shifted back one day, so the end day shown is the day before ExpAddEndTime.
            endTime = endTime.AddDays(-1);


            DateTime startime = GameManager.gameManager.ServerCfg.ExpAddStartTime;



            m_DayInfo.text = StrDictionary.GetClientDictionaryString("#{170041}", startime.Month, startime.Day, endTime.Month, endTime.Day);

        }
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


	
}

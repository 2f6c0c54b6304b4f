/*
 * Drives a festival monster activity panel. Awake queues a coroutine that binds widgets from the
 * root AttributeList, fills the activity icons and the spawn status, then loads the monster table
 * and builds the reward icons. After that, Update calls CountDown every frame, which writes the
 * time left until FestivalMonsterEnd and re-runs InitDic, so the icons and the choice between the
 * go-to-map button and the next-spawn label follow the server's boss list live. Until m_TimeLable
 * is bound, CountDown does nothing. The InitDic call inside the coroutine runs while m_MonsterList
 * is still null, so its spawn countdown waits for the next frame.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Shark;
using Games.Item;
using ixlavo.hotfix;

public class FestivalMonster : ComponentBase
{
    void InitVariables()
    {
		m_MonsterList = null;
		vInfo = null;
		Index = -1;
    }
	// Use this for initialization
    public override void Awake()
    {

        // The setup runs as a coroutine, so until it completes the widget fields are still null.
        // CountDown's guard on m_TimeLable keeps Update from touching them first.
        AddAndProcessCoroutine(DoCourtime());
    }

    public IEnumerator DoCourtime()
    {
		// Order matters: InitDic and InitReward both write to widgets that InitInspector binds.
		InitInspector();
		InitDic();
		InitReward();
		yield return null;
    }

	public Tab_XianYuShengHuiAward vInfo;

	private UIGrid m_RewardGrid;
	private GameObject m_RewardObj;

	UILabel m_Dic;
	UILabel m_DayInfo;
	UILabel m_TimeLable;
	UILabel MonsterCD;
	UISprite m_Icon;
	UISprite m_DicInfo;
	List<Tab_FestivalMonster> m_MonsterList;
	UIItemCtrl m_RewardIcon;
	int Index;
	GameObject GoToMapBtn;
	void InitInspector()
	{
		InitVariables();

		AttributeList list = this.rootTransform.GetComponent<AttributeList>();
		List<GameObject> vGoList = list.m_lstGameObj;
		
		// Slots 3 and 4 of the AttributeList's object list are the quality effect and title
		// objects. InitReward hands the same two objects to each cloned reward icon.
		m_RewardIcon = this.CheckAndAddComp<UIItemCtrl>(vGoList[1]);
		m_RewardIcon.SetQualityEffect(vGoList[3]);
		m_RewardIcon.SetItemTitle(vGoList[4]);
		
		// The click list is cleared before the icon's own handler is added, so a second bind does
		// not stack a second handler.
		m_RewardIcon.rootObj.GetComponent<UIButton>().onClick.Clear();
		m_RewardIcon.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_RewardIcon.BtnOnClick));
		m_RewardGrid = vGoList[0].GetComponent<UIGrid>();
		m_RewardObj = vGoList[1];
		GoToMapBtn = vGoList[2];
		List<UILabel> vLabelList = list.m_lstLabel;
		m_Icon = list.m_lstSprite[0];
		m_DicInfo = list.m_lstSprite[1];

		m_Dic = vLabelList[0];
		m_DayInfo = vLabelList[1];
		m_TimeLable = vLabelList[2];
		MonsterCD = vLabelList[3];

		list.m_lstUIButton[0].onClick.Add(new EventDelegate(OnClickEchange));
	}

    public override void Dispose()
    {
		AttributeList list = this.rootObj.GetComponent<AttributeList>();
		// With max fixed at 1, only button 0 is cleared. That is the one InitInspector wires to
		// OnClickEchange.
		for (int i = 0, max = 1;i < max; ++i) { Utils.RemoveButtonOnClickEnvent(list.m_lstUIButton[i]); }
		m_RewardGrid = null;
		m_RewardObj = null;
		GoToMapBtn = null;
		Index = -1;
		vInfo = null;
		m_Dic = null;
		m_DayInfo = null;
		m_TimeLable = null;
		MonsterCD = null;
		m_Icon = null;
		m_DicInfo = null;
		m_MonsterList = null;
		m_RewardIcon = null;
    }
    /// <summary>
    /// Reads a mission data integer as a bit set and returns true when bit Index is clear. Example:
    /// a record of 5 (binary 101) gives true for Index 1 and false for Index 2. A C# int shift uses
    /// only the low five bits of the count, so Index 32 tests bit 0 again.
    /// </summary>
    public bool GetTreasureRecord(int Index)
    {
        int Reward = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_FESTIVAL_MONSTER_RECORD);
        if ((Reward & (1 << Index)) == 0)
        {
            return true;
        }
        return false;
    }
	public override void Update()
	{
		CountDown();
	}
	public void CountDown()
	{
		if (m_TimeLable == null)
		{
			return;
		}
		DateTime dateTime = GameManager.gameManager.ServerCfg.FestivalMonsterEnd;
		DateTime dateTime2 = GameManager.gameManager.ServerCfg.FestivalMonsterStart;
		// The tick constructor counts 100 ns units from DateTime's zero point, so multiplying by
		// 10000 reads CurServerTime as milliseconds.
		DateTime dateTime3 = new DateTime(ServerTimeHelper.CurServerTime * 10000);
	
		if (dateTime3 < dateTime)
		{
			TimeSpan timeSpan = dateTime - dateTime3;
			// The day part appears only when the span reaches a full day. Example: 1 d 3 h 5 m 9 s
			// gives four number/label pairs, while 3 h 5 m 9 s gives three.
			if (timeSpan.Days != 0)
			{
				m_TimeLable.text = (string.Concat(new object[]
				{
					timeSpan.Days,
					StrDictionary.GetClientDictionaryString("#{1671002}"),
					timeSpan.Hours,
					StrDictionary.GetClientDictionaryString("#{1667025}"),
					timeSpan.Minutes,
					StrDictionary.GetClientDictionaryString("#{1667026}"),
					timeSpan.Seconds,
					StrDictionary.GetClientDictionaryString("#{1667105}")
				}));
			}
			else
			{
				m_TimeLable.text = (string.Concat(new object[]
				{
					timeSpan.Hours,
					StrDictionary.GetClientDictionaryString("#{1667025}"),
					timeSpan.Minutes,
					StrDictionary.GetClientDictionaryString("#{1667026}"),
					timeSpan.Seconds,
					StrDictionary.GetClientDictionaryString("#{1667105}")
				}));
			}
		}
		else
		{
			m_TimeLable.text = (StrDictionary.GetClientDictionaryString("#{1671001}"));
		}
		// Runs every frame, so the icons and the button/countdown toggle follow server data
		// without any event.
		InitDic();
	}

	public void InitDic()
	{
		ServerConfig cfg = GameManager.gameManager.ServerCfg;
		Tab_FestivalDic dicinfo = DataInstance<Tab_FestivalDic>.Instance.GetDataById(cfg.ActivityIdBoss);
		if (dicinfo == null)
		{
			// With no dictionary row for ActivityIdBoss, both sprites are hidden.
			m_Icon.gameObject.SetActive(false);
			m_DicInfo.gameObject.SetActive(false);
		}
		else
		{
			if (dicinfo.ActivityIcon != null)
			{
				m_Icon.spriteName = dicinfo.ActivityIcon;
				m_Icon.gameObject.SetActive(true);
			}
			else
			{
				m_Icon.gameObject.SetActive(false);
			}
			if (dicinfo.ActivityDic != null)
			{
				m_DicInfo.spriteName = dicinfo.ActivityDic;
				m_DicInfo.gameObject.SetActive(true);
			}
			else
			{
				m_DicInfo.gameObject.SetActive(false);
			}
		}

		DateTime dateTime = GameManager.gameManager.ServerCfg.FestivalMonsterEnd;
		DateTime dateTime2 = GameManager.gameManager.ServerCfg.FestivalMonsterStart;
		DateTime dateTimeNow = new DateTime(ServerTimeHelper.CurServerTime * 10000);

		List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDSceneBossInfo> vSceneBoss = GameManager.gameManager.PlayerDataPool.GetSceneBoss();
		// With no boss info, the next-spawn countdown is shown instead of the map button. The swap
		// is written only when the label is not already active.
		if (vSceneBoss == null || vSceneBoss.Count <= 0)
		{
			if (!MonsterCD.gameObject.activeSelf)
			{
				GoToMapBtn.SetActive(false);
				MonsterCD.gameObject.SetActive(true);
			}
		}
		else
		{
			bool IsKilled = false;
			// A single boss with BossNum above zero is enough to show the go-to-map button.
			for (int i = 0; i < vSceneBoss.Count; i++)
			{
				if (vSceneBoss[i].BossNum > 0)
				{
					IsKilled = true;
				}
			}

			if (IsKilled)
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

		if (MonsterCD.gameObject.activeSelf)
		{
			// m_MonsterList is null until InitReward runs, which covers the InitDic call made
			// during setup.
			if (m_MonsterList == null)
			{
				return;
			}
			Tab_FestivalMonster info = null;
			// Takes the first entry, in list order, whose start plus ActivityTime minutes is still
			// ahead. Example: start 10:00, ActivityTimes 60 and 120, now 11:30 gives the 120
			// entry, due at 12:00, a 30 minute wait.
			for (int i = 0; i < m_MonsterList.Count; i++)
			{
				if (dateTime2.AddMinutes(m_MonsterList[i].ActivityTime) > dateTimeNow)
				{
					info = m_MonsterList[i];
					break;
				}
			}

			if (info == null)
			{
				// Every spawn time has passed, so a fixed text replaces the countdown.
				MonsterCD.text = (StrDictionary.GetClientDictionaryString("#{1671021}"));
				return;
			}

			TimeSpan timeSpan = dateTime2.AddMinutes(info.ActivityTime) - dateTimeNow;
			// Total hours are shown, so a wait of a day or more counts its days as hours. Example: 1 day
			// 2 h shows as 26 h.
			if ((int)timeSpan.TotalHours != 0)
			{
				MonsterCD.text = (StrDictionary.GetClientDictionaryString("#{1671022}") +
					(int)timeSpan.TotalHours + StrDictionary.GetClientDictionaryString("#{1667025}") +
					timeSpan.Minutes + StrDictionary.GetClientDictionaryString("#{1667026}") +
					timeSpan.Seconds + StrDictionary.GetClientDictionaryString("#{1667105}"));
			}
			else
			{
				MonsterCD.text = (StrDictionary.GetClientDictionaryString("#{1671022}") +
					timeSpan.Minutes + StrDictionary.GetClientDictionaryString("#{1667026}") +
					timeSpan.Seconds + StrDictionary.GetClientDictionaryString("#{1667105}"));
			}

		}
	}
	public void OnClickEchange()
	{
        // Does nothing while the world level gift UI is open.
        if (UIManager.GetUIByUIInfo(EUIType.EUIT_WORLD_LEVEL_GIFT) != null)
        {
            return;
        }
        UIManager.ShowUI(EUIType.EUIT_FESTIVAL_OTHER, (_bSync, _vParam) =>
        {
            // Fires in the ShowUI callback, so the event comes after the festival UI is available.
            CEventManager.Instance.FireEvent(EEventType.ET_UpdateWorldLevelLoginGift);
        }, new object[0]);

	}

    public void SetLingQu()
    {
    }

	public void InitReward()
	{
		// Loaded first so that InitDic's spawn countdown has data on later frames, even when the
		// base row lookup below returns early.
		m_MonsterList = GetAwardList();
		Tab_XianYuShengHuiBase dicinfo = DataInstance<Tab_XianYuShengHuiBase>.Instance.GetDataById(6);
		if (dicinfo == null)
		{
			return;
		}
		m_Dic.text = StrDictionary.GetClientDictionaryString("#{" + dicinfo.DicId + "}");
		// The end date shown is one day before FestivalMonsterEnd. Example: an end of 10 March
		// 00:00 displays 9 March.
		DateTime endTime = GameManager.gameManager.ServerCfg.FestivalMonsterEnd.AddDays(-1);
		DateTime startTime = GameManager.gameManager.ServerCfg.FestivalMonsterStart;
		m_DayInfo.text = StrDictionary.GetClientDictionaryString("#{170041}", startTime.Month, startTime.Day, endTime.Month, endTime.Day);

		// The base row's StartId selects which award row supplies the item list. This local hides
		// the Index field.
		int Index = dicinfo.StartId;
		Tab_XianYuShengHuiAward Info = DataInstance<Tab_XianYuShengHuiAward>.Instance.GetDataById(Index);

		for (int i = 0; i < Info.ShowItemList.Count; i++ )
		{
			// Item ids of zero or below get no icon.
			if (Info.ShowItemList[i] <= 0)
			{

			}
			else
			{
				// Each reward is a clone of the template reward object, parented under the grid.
				GameObject item = NGUITools.AddChild(m_RewardGrid.gameObject, m_RewardObj, true);
				UIItemCtrl icon = this.CheckAndAddComp<UIItemCtrl>(item);

				// The AttributeList here is the panel's own, not the clone's, so every icon shares
				// the panel's quality effect and title objects.
				AttributeList itemlist = this.rootTransform.GetComponent<AttributeList>();
				List<GameObject> vGoList = itemlist.m_lstGameObj;
				icon.SetQualityEffect(vGoList[3]);
				icon.SetItemTitle(vGoList[4]);
				icon.rootObj.GetComponent<UIButton>().onClick.Clear();
				icon.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(icon.BtnOnClick));
				CItem m_Item = new CItem();
				m_Item.ItemShowGetPath = false;
				m_Item.ItemId = Info.ShowItemList[i];
				icon.ChangeItem(m_Item);
				icon.m_ShowGetPath = false;
			}
			// Reposition runs once per loop pass, including for skipped ids.
			m_RewardGrid.Reposition();

		}
	}

	/// <summary>
	/// Copies every table row in the dictionary's enumeration order. InitDic relies on that order
	/// when it looks for the next spawn.
	/// </summary>
	List<Tab_FestivalMonster> GetAwardList()
	{
		List<Tab_FestivalMonster> tempList = new List<Tab_FestivalMonster>();

		foreach (KeyValuePair<int, Tab_FestivalMonster> current in DataInstance<Tab_FestivalMonster>.Instance.GetData())
		{
			Tab_FestivalMonster information = current.Value;
			tempList.Add(information);
		}
		return tempList;
	}
}

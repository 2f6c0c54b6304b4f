/*
 * Renders one day cell of the daily sign-in grid. Init fills the day number, VIP label, reward
 * icon and count from a Tab_SignInReward row. It then chooses which of the OK, retroactive and
 * signed markers to show by comparing the cell index with counters from mission data. Clicks on
 * the markers' OnClickMask children send a CG_RewardType message, the retroactive one only after a
 * confirmation box.
 */
using Games.GlobeDefine;
using Games.Item;
using Games.LogicObj;
using Shark;
using UnityEngine;

public class DailySignItem : ComponentBase
{
	public UILabel m_DayLabel;
	public UILabel m_VipLabel;
	public UIItemCtrl m_ItemCtrl;
	public GameObject m_OK;
	public GameObject m_Retroactive;
	public GameObject m_Sign;
	public GameObject m_Effect;

	/// <summary>
	/// Set by Init and read by OnClickItem, so Init must run before the icon can be clicked.
	/// </summary>
	private Shark.Tab_SignInReward vCurTab;

	public GameObject m_EffectObj;

	public GameObject m_Effect1;

	public override void Awake()
	{
	}

	public override void Dispose()
	{
		m_DayLabel = null;
		m_VipLabel = null;
		m_ItemCtrl = null;
		m_OK = null;
		m_Retroactive = null;
		m_Sign = null;
		m_Effect = null;
		vCurTab = null;
		m_EffectObj = null;
	}

	/// <summary>
	/// nDay arrives zero-based and becomes one-based after the handlers are bound, so nDay - 1
	/// below is the cell index. All widget fields must already be assigned, since each is
	/// dereferenced without a check.
	/// </summary>
	public void Init(int nDay, Shark.Tab_SignInReward vTab)
	{
		UIEventListener.Get(m_OK.transform.Find("OnClickMask").gameObject).onClick = OnClickSign;
		UIEventListener.Get(m_Retroactive.transform.Find("OnClickMask").gameObject).onClick = OnClickRetroactive;
		nDay++;
		vCurTab = vTab;

		m_DayLabel.text = StrDictionary.GetClientDictionaryString("#{1663089}") + nDay + StrDictionary.GetClientDictionaryString("#{1662467}");
		// The label is only hidden here; its text is still built below.
		if (vTab.VipTime <= 1 || vTab.VipLvl <= 0)
			m_VipLabel.gameObject.SetActive(false);

		// VipTime 2 to 10 selects a suffix; any other value leaves sNum empty, so the label reads
		// V, the level and the closing string only.
		string sNum = "";
		switch (vTab.VipTime)
		{
			case 2:
				sNum = StrDictionary.GetClientDictionaryString("#{1669244}");
				break;
			case 3:
				sNum = StrDictionary.GetClientDictionaryString("#{1663079}");
				break;
			case 4:
				sNum = StrDictionary.GetClientDictionaryString("#{1663080}");
				break;
			case 5:
				sNum = StrDictionary.GetClientDictionaryString("#{1663081}");
				break;
			case 6:
				sNum = StrDictionary.GetClientDictionaryString("#{1663082}");
				break;
			case 7:
				sNum = StrDictionary.GetClientDictionaryString("#{1669044}");
				break;
			case 8:
				sNum = StrDictionary.GetClientDictionaryString("#{1669045}");
				break;
			case 9:
				sNum = StrDictionary.GetClientDictionaryString("#{1669046}");
				break;
			case 10:
				sNum = StrDictionary.GetClientDictionaryString("#{1669047}");
				break;
		}

		m_VipLabel.text = "V" + vTab.VipLvl + sNum + StrDictionary.GetClientDictionaryString("#{1669245}");

		CItem item = new CItem();
		item.ItemId = vTab.ItemID;

		m_ItemCtrl.SetQualityEffect(m_Effect1);
		m_ItemCtrl.ChangeItem(item);
		m_ItemCtrl.m_ShowGetPath = false;

		UIEventListener.Get(m_ItemCtrl.rootObj).onClick = OnClickItem;
		// Counts above 1 are shortened by integer division: 250000 shows 25 with the 10000 suffix,
		// and 150000000 shows 1 with the 100000000 suffix. Counts of 1 or less hide the label.
		if (vTab.ItemNum > 1)
		{
			int num = vTab.ItemNum;
			string strNum = num.ToString();
			if (num / 100000000 > 0)
			{
				num = num / 100000000;
				strNum = num.ToString() + StrDictionary.GetClientDictionaryString("#{1669006}");
			}
			else if (num / 10000 > 0)
			{
				num = num / 10000;
				strNum = num.ToString() + StrDictionary.GetClientDictionaryString("#{1669005}");
			}

			m_ItemCtrl.rootTransform.Find("ItemNum").GetComponent<UILabel>().text = strNum;
		}
		else
			m_ItemCtrl.rootTransform.Find("ItemNum").gameObject.SetActive(false);

		// FLAG holds a refresh stamp above its last two digits and the days signed this cycle in
		// them. A stamp that CheckRefreshTime returns unchanged counts as current, meaning already
		// signed in this period.
		int nTime = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDID_SIGNINREWARD_FLAG);
		int nTempTime = TimeCheckHelp.CheckRefreshTime(nTime / 100, ERefreshType.ERT_Day);
		// A month counter that is a multiple of 30 with a current stamp means the cycle was just
		// completed, so every cell is marked signed and the effect is hidden.
		if (((GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDID_SIGNINREWARD_COUNT_MONTH)) % 30 == 0) && nTime / 100 == nTempTime)
		{
			m_Effect.SetActive(false);
			m_OK.SetActive(false);
			m_Retroactive.SetActive(false);
			m_Sign.SetActive(true);
		}
		else if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDID_SIGNINREWARD_FLAG) % 100 > nDay - 1)
		{
			m_OK.SetActive(false);
			m_Retroactive.SetActive(false);
			m_Sign.SetActive(true);
		}
		else if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDID_SIGNINREWARD_FLAG) % 100 == nDay - 1)
		{
			if (nTime / 100 != nTempTime)  
			{
				m_Effect.SetActive(true);
				m_OK.SetActive(true);
				m_Retroactive.SetActive(false);
				m_Sign.SetActive(false);
            }
			else
			{
				if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDID_SIGNINREWARD_COUNT) % 100 < 3)
				{
					m_OK.SetActive(false);
					m_Retroactive.SetActive(true);
					m_Sign.SetActive(false);
				}
				else
				{
					m_OK.SetActive(false);
					m_Retroactive.SetActive(false);
					m_Sign.SetActive(false);
				}
			}
		}
		else if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDID_SIGNINREWARD_FLAG) % 100 == nDay)
		{
			if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDID_SIGNINREWARD_COUNT) % 100 < 3)
			{
				m_OK.SetActive(false);
				m_Retroactive.SetActive(true);
				m_Sign.SetActive(false);
			}
			else
			{
				m_OK.SetActive(false);
				m_Retroactive.SetActive(false);
				m_Sign.SetActive(false);
			}
		}
		else
		{
			m_OK.SetActive(false);
			m_Retroactive.SetActive(false);
			m_Sign.SetActive(false);
		}
	}

	/// <summary>
	/// The tip is placed at the widget in the first UIRoot's local space, shifted by half its size.
	/// For example, a 100 by 80 widget shifts it by 50 and 40.
	/// </summary>
	public void OnClickItem(GameObject go)
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003);

		CItem item = new CItem();
		item.ItemId = vCurTab.ItemID;
		Vector3 pos = UIRoot.list[0].transform.InverseTransformPoint(go.transform.position);
		pos.x += go.GetComponent<UIWidget>().width / 2;
		pos.y += go.GetComponent<UIWidget>().height / 2;
		PopTip.Instance.ToPopItemTips(item, null, pos, true);
	}

	/// <summary>
	/// nParam1 1 here and 0 in Retroactive is what tells the two requests apart. The markers are
	/// updated by the panel's SetSignOK, not here.
	/// </summary>
	public void OnClickSign(GameObject go)
	{
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_RewardType vNetData = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RewardType();
        
        vNetData.Type = 1;
        vNetData.nParam1 = 1;
        NetworkSystem.Instance.SendMessage(vNetData);
	}

	/// <summary>
	/// Only asks for confirmation; Retroactive, passed as the confirm callback, sends the request.
	/// </summary>
	public void OnClickRetroactive(GameObject go)
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
		MessageBoxLogic.OpenOKBox(StrDictionary.GetClientDictionaryString("#{8712}"), null, Retroactive, NGUIText.Alignment.Center, StrDictionary.GetClientDictionaryString("#{1662072}"));
	}

    private void Retroactive()
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_RewardType vNetData = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RewardType();
        vNetData.Type = 1;
        vNetData.nParam1 = 0;
        NetworkSystem.Instance.SendMessage(vNetData);
    }
}

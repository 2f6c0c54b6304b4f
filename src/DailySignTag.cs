/*
 * Shows one cumulative sign-in reward on the right-hand grid. Init fills the icon, shortened
 * count, item name and day threshold from a Tab_SignTotalReward row and sets the opened marker.
 * The panel calls SetOpen once the reward is granted, and the icon click shows an item tip built
 * from the stored row.
 */
using Games.GlobeDefine;
using Games.Item;
using Shark;
using UnityEngine;

public class DailySignTag : ComponentBase
{
	public UILabel m_DayLabel;
	public UILabel m_ItemLabel;
	public GameObject m_Opened;
	public UIItemCtrl m_ItemCtrl;

	private Shark.Tab_SignTotalReward vCurTab;

	public GameObject m_Effect;

	public override void Awake()
	{
	}

	public void Init(Shark.Tab_SignTotalReward vTab)
	{
		vCurTab = vTab;

		CItem item = new CItem();
		item.ItemId = vTab.ItemID;

		m_ItemCtrl.SetQualityEffect(m_Effect);
		m_ItemCtrl.ChangeItem(item);
		m_ItemCtrl.m_ShowGetPath = false;
		UIEventListener.Get(m_ItemCtrl.rootObj).onClick = OnClickItem;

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

		Shark.Tab_CommonItem tab = Shark.DataInstance<Shark.Tab_CommonItem>.Instance.GetDataById(vTab.ItemID);
		// If no item row is found, the name label keeps its previous text.
		if (tab != null)
		{
			m_ItemLabel.text = tab.Name;
		}

		// The day threshold is the last two digits of the row ID; for example, 107 shows 7.
		m_DayLabel.text = (vCurTab.ID % 100) + StrDictionary.GetClientDictionaryString("#{1669246}");

		int nTime = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDID_SIGNINREWARD_FLAG);
		int nTempTime = TimeCheckHelp.CheckRefreshTime(nTime / 100, ERefreshType.ERT_Day);
		// Right after a full cycle, every tag is shown opened. Otherwise the marker follows the
		// bit at the row's Index in the FLAG_MONTH value.
		if ((GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDID_SIGNINREWARD_COUNT_MONTH) % 30) == 0 &&
			nTime / 100 == nTempTime)
		{
			m_Opened.SetActive(true);
			return;
		}
		if (BitOperator.GetBitFlag(GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDID_SIGNINREWARD_FLAG_MONTH), vCurTab.Index))
		{
			m_Opened.SetActive(true);
		}
		else
		{
			m_Opened.SetActive(false);
		}
	}

	public void SetOpen()
	{
		m_Opened.SetActive(true);
	}

	public void OnClickItem(GameObject go)
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003);

		CItem item = new CItem();
		item.ItemId = vCurTab.ItemID;
		// Placed like the daily cell's tip, but false is passed as the last argument.
		Vector3 pos = UIRoot.list[0].transform.InverseTransformPoint(go.transform.position);
		pos.x += go.GetComponent<UIWidget>().width / 2;
		pos.y += go.GetComponent<UIWidget>().height / 2;
		PopTip.Instance.ToPopItemTips(item, null, pos, false);
	}
}

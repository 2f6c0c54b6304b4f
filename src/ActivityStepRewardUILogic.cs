/*
 * Builds a step-reward popup. It picks one group of Tab_ActivityPoint rows from a mission counter,
 * fills one reward slot in a grid for each row, and shows the group's level range. Awake wires the
 * inspector references first, then runs InitPanel through Start; InitPanel gets its sorted rows
 * from GetActivityGiftData and its range text from GetLevelStep.
 */
using System.Collections.Generic;
using Shark;
using UnityEngine;
using Games.Item;
using Games.LogicObj;

public class ActivityStepRewardUILogic : ComponentBase
{
    UILabel m_LevelLabel;
    UIGrid m_RewardGird;
    GameObject m_Effect;
    GameObject m_ItemTitle;

    /// <summary>
    /// References are taken by index from the attribute list: objects 0 to 3 are the level label,
    /// reward grid, quality effect and item title. Buttons 0 and 1 both close the window.
    /// </summary>
    void InitInspector()
    {
        var attrList = GetAttrList();
        List<GameObject> ObjList = attrList.m_lstGameObj;
        List<UIButton> uiButtons = attrList.m_lstUIButton;

        m_LevelLabel = ObjList[0].GetComponent<UILabel>();
        m_RewardGird = ObjList[1].GetComponent<UIGrid>();
        m_Effect = ObjList[2];
        m_ItemTitle = ObjList[3];

        uiButtons[0].onClick.Add(new EventDelegate(CloseUIBtnOnClick));
        uiButtons[1].onClick.Add(new EventDelegate(CloseUIBtnOnClick));
    }

    public override void Awake()
    {
        // InitInspector must run before Start, because InitPanel reads the grid and the label that
        // it assigns.
        InitInspector();
        Start();
    }

    void Start()
    {
        InitPanel();
    }

    public void InitPanel()
    {
        List<Tab_ActivityPoint> dataList = GetActivityGiftData();
        for (int i = 0; i < dataList.Count; i++)
        {
            // Slot i is grid child i. Inside the slot, child 0 holds the item icon and child 1 the
            // points label, so the grid needs at least as many children as there are rows.
            Transform rewardTransform = m_RewardGird.transform.GetChild(i);

            CItem item = new CItem();
            item.ItemId = dataList[i].RewardID;
            item.ItemCount = dataList[i].RewardCount;
            item.ItemShowGetPath = false;

            UIItemCtrl itemUICtrl = CheckAndAddComp<UIItemCtrl>(rewardTransform.GetChild(0).gameObject);
            itemUICtrl.SetQualityEffect(m_Effect);
            itemUICtrl.SetItemTitle(m_ItemTitle);            
            itemUICtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(itemUICtrl.BtnOnClick));
            itemUICtrl.ChangeItem(item);
            itemUICtrl.m_ShowGetPath = false;
            itemUICtrl.SetShowGetWay(false);

            // The number is (i+1)*20, so the sorted rows read 20, 40, 60 and so on, each followed
            // by a dictionary suffix.
            rewardTransform.GetChild(1).GetComponent<UILabel>().text = "[1851a6]" +(i+1) * 20+ StrDictionary.GetClientDictionaryString("#{1669132}");
        }

        // The range comes from the first row only, which is the row with the lowest RewardPoint
        // after sorting.
        m_LevelLabel.text = GetLevelStep(dataList[0].MinLevel)+"[1c2832]-"+GetLevelStep(dataList[0].MaxLevel);
    }

    private string GetLevelStep(int nLevel)
    {
        string strLevelRange = "";
        // Levels above 370 show a dictionary prefix plus the amount over 370, so 385 shows 15. A
        // level of exactly 370 takes the else branch and prints 370 with a suffix.
        if (nLevel>370)
        {
            strLevelRange += "[1c2832]"+StrDictionary.GetClientDictionaryString("#{1671017}")+"[1851a6]" + (nLevel - 370)+"[-]";
        }
        else
        {
            strLevelRange += "[1851a6]" + nLevel + StrDictionary.GetClientDictionaryString("#{1669133}");
        }
        return strLevelRange;
    }
    private List<Tab_ActivityPoint> GetActivityGiftData()
    {
        List<Tab_ActivityPoint> dataList = new List<Tab_ActivityPoint>();
        // The group is the mission counter plus one, capped at 3: a counter of 0 gives group 1,
        // and a counter of 5 gives 3.
        int groupId = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMD_GroupLevelRewardBeginCount) + 1;
        if (groupId >= 3)
        {
            groupId = 3;
        }
        foreach (var value in DataInstance<Tab_ActivityPoint>.Instance.GetData())
        {
            var tabInfo = value.Value;
            // Integer division keeps every row whose ID divided by ten equals the group, for
            // example IDs 20 to 29 for group 2.
            if (tabInfo.ID / 10 == groupId)
            {
                dataList.Add(tabInfo);
            }
        }
        // Ascending RewardPoint order makes slot order follow point order.
        dataList.Sort((left,right) => { return left.RewardPoint - right.RewardPoint; });
        return dataList;
    }


    public void CloseUIBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        UIManager.CloseUI(378);
    }	
}

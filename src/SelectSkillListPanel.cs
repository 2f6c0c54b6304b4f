/*
 * Lists the passive skills the player owns and lets one be picked for a bag slot. `Init` records
 * the slot, clears any rows from an earlier call and builds one row per owned skill, ordered by
 * skill level from highest to lowest. A row click sends the slot together with that row's skill
 * id. The take-off button sends the same request with only the slot. Each row's name holds its
 * skill id, and both the click handler and the cleanup pass depend on that.
 */
using System.Collections.Generic;
using UnityEngine;
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Item;
using Shark;
using System.Linq;

public class SelectSkillListPanel : ComponentBase
{
   
    UIScrollView m_SkillView = null;
    UIGrid m_SkillGrid = null;
    
    GameObject m_TakeOff = null;
    GameObject m_SkillItem = null;
    GameObject m_CloseBtn = null;
    /// <summary>
    /// Slot id saved by Init and read by both request handlers, so Init must run before either
    /// button is used.
    /// </summary>
    int BagIndex;
    public override void Awake()
    {
        var temp = GetAttrList();
       
        m_SkillView = temp.m_lstGameObj[0].GetComponent<UIScrollView>();
        m_SkillGrid = temp.m_lstGameObj[1].GetComponent<UIGrid>();
       
        m_TakeOff = temp.m_lstGameObj[2];
        m_SkillItem = temp.m_lstGameObj[3];
        m_CloseBtn = temp.m_lstGameObj[4];
        m_TakeOff.GetComponent<UIButton>().onClick.Add(new EventDelegate(OnTakeOffBtnClick));
        m_CloseBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(OnCloseBtnClick));
    }

    /// <summary>
    /// Bagid is stored so both the equip request and the clear request go to the same slot. Each
    /// call removes the rows left from the previous call (named by skill id) before instantiating
    /// new ones.
    /// </summary>
    public void Init(int Bagid)
    {
        BagIndex = Bagid;
        // Only children whose names parse as integers are destroyed, which are the rows built
        // below. The template row and any non-numeric children stay in the grid.
        for (int c = m_SkillGrid.transform.childCount - 1; c >= 0; c--)
        {
            GameObject OldItemObj = m_SkillGrid.transform.GetChild(c).gameObject;
            int OldSkillId;
            if (OldItemObj != m_SkillItem && int.TryParse(OldItemObj.name, out OldSkillId))
            {
                GameObject.Destroy(OldItemObj);
            }
        }
        var SkillIdSetData = DataInstance<Tab_StarSkyPassiveSkill>.Instance;
        var Skillidenum = SkillIdSetData.GetData().GetEnumerator();
        // Pairs of (owned level, skill id). A list is used rather than a dictionary because
        // several skills can share a level.
        List<KeyValuePair<int, int>> dic = new List<KeyValuePair<int, int>>();
        while (Skillidenum.MoveNext())
        {
            Tab_StarSkyPassiveSkill TempSkill = Skillidenum.Current.Value;
            // Linear search through the owned skills. It stops at the first matching id, so each
            // table entry adds at most one pair.
            for(int i = 0;i < GameManager.gameManager.PlayerDataPool.OwnSkillInfo.Length; i++)
            {
                if(GameManager.gameManager.PlayerDataPool.OwnSkillInfo[i].SkillId == TempSkill.PassiveSkillId)
                {
                    dic.Add(new KeyValuePair<int, int>(GameManager.gameManager.PlayerDataPool.OwnSkillInfo[i].SkillLevel, TempSkill.PassiveSkillId));
                    break;
                }    
                
            }
        }
        Skillidenum.Dispose();
        // Sorts by level, highest first. For example, levels 3, 7 and 7 come out as 7, 7, 3.
        // OrderByDescending is stable, so equal levels keep their table order.
        var dicOrder = dic.OrderByDescending(objdic => {
            return objdic.Key;
        });
        foreach (KeyValuePair<int,int> k  in dicOrder)
        {
            Tab_PassiveSkillBase TempSkillInfo = DataInstance<Tab_PassiveSkillBase>.Instance.GetDataById(k.Value);
            // Skills that have no base-table entry get no row.
            if (TempSkillInfo == null)
            {
                continue;
            }
            GameObject NewItemObj = GameObject.Instantiate(m_SkillItem,m_SkillGrid.transform);
            UIManager.SetSprite(NewItemObj.transform.Find("Skill/Icon").GetComponent<UISprite>(), TempSkillInfo.Icon);
            NewItemObj.transform.Find("Des/0").GetComponent<UILabel>().text = TempSkillInfo.Name;
            NewItemObj.transform.Find("Des/2").GetComponent<UILabel>().text = k.Key.ToString();
            // The row's name is set to the skill id. OnSkillClick parses it back, and the next
            // Init uses it to find rows to destroy.
            NewItemObj.name = TempSkillInfo.ID.ToString();
            UIEventListener.Get(NewItemObj).onClick = OnSkillClick;
        }

    }

    private void OnSkillClick(GameObject go)
    {
        int SkillId = 0;
        if (go == null)
        {
            return;
        }
        // Clicks on objects whose names are not numeric are ignored, so nothing is sent.
        if (!int.TryParse(go.name, out SkillId))
        {
            return;
        }
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_StarSkyYinSKillBag_Ask MSG = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_StarSkyYinSKillBag_Ask();
        MSG.BagId = BagIndex;
        MSG.SkillId = SkillId;
        NetworkSystem.Instance.SendMessage(MSG);
    }

    void OnCloseBtnClick()
    {
        rootObj.SetActive(false);
    }

    void OnTakeOffBtnClick()
    {
        // Sends the same message type as a row click but sets only BagId, leaving SkillId at its
        // default.
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_StarSkyYinSKillBag_Ask MSG = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_StarSkyYinSKillBag_Ask();
        MSG.BagId = BagIndex;
        NetworkSystem.Instance.SendMessage(MSG);
    }
}

/*
 * Shows how the player's total equipment strengthen level compares with the resonance tiers in
 * Tab_EquipSlotResonance, filling an old-tier panel and a new-tier panel, and closes the frame
 * when its button is clicked. Awake takes the three objects from the attribute list, records the
 * original label and panel positions, fills the panels once for the root object's name, and then
 * subscribes HandleOnEnable to OnEnableShow. Dispose removes that subscription. HandleOnEnable
 * adds up the per-slot levels, picks the next and previous tier rows, and chooses one of three
 * layouts: no tier reached, every tier reached, or between two tiers.
 */
using UnityEngine;
using System.Collections.Generic;
using Shark;

/// <summary>
/// 装备强度来源
/// </summary>
public class EquipSource : ComponentBase
{
    public GameObject m_OldAttrInfo;
    public GameObject m_NewAttrInfo;

    public GameObject m_CloseBtn;

    /// <summary>
    /// Read in Awake before any layout runs. The first-tier layout moves RealLabel and the new
    /// panel to fixed spots, and the other two layouts put them back from these saved values.
    /// </summary>
    private Vector3 m_OldRealLabelPos;
    private Vector3 m_NewAttrInfoPos;

    public  override  void Awake()
    {
        // The list order is fixed: index 0 is the old-tier panel, 1 the new-tier panel and 2 the
        // close button. A list with fewer entries throws here.
        List<GameObject> Temp = GetAttrList().m_lstGameObj;
        m_OldAttrInfo = Temp[0];
        m_NewAttrInfo = Temp[1];
        m_CloseBtn = Temp[2];
        m_OldRealLabelPos = m_OldAttrInfo.transform.Find("RealLabel").localPosition;
        m_NewAttrInfoPos = m_NewAttrInfo.transform.localPosition;

       
        UIEventListener.Get(m_CloseBtn).onClick = CloseUI;
        // Fills the panels right away, because the OnEnableShow handler is only registered on the
        // next line.
        HandleOnEnable(rootObj.name);

        CEventManager.Instance.RegisterEvent<string>(EEventType.OnEnableShow, HandleOnEnable);   
    }

    public override void Dispose()
    {
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnEnableShow, HandleOnEnable);        
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void HandleOnEnable(string vStr)
    {
        // Events carry an object name. A call whose name IsEqualObjName rejects leaves the panels
        // untouched.
        if (!IsEqualObjName(vStr))
        {
            return;
        }
       
        // Total of every slot's strengthen level; for example, levels 10, 12 and 8 give 30.
        int sum = 0;

        for (int i = 0; i < GameManager.gameManager.PlayerDataPool.EquipStrengthenLvl.Count; ++i)
        {
            sum += GameManager.gameManager.PlayerDataPool.EquipStrengthenLvl[i];
        }

        Dictionary<int, Tab_EquipSlotResonance> TabDic= DataInstance<Tab_EquipSlotResonance>.Instance.GetData();
        Tab_EquipSlotResonance CurTab=null;
        if (TabDic == null)
        {
            return;
        }
        // Walks the rows in the dictionary's enumeration order and stops at the first row whose
        // MinLevel exceeds the total, so CurTab becomes the next tier to reach. If no row exceeds
        // it, CurTab stays on the last row enumerated. For example, MinLevels 20, 40 and 60 with a
        // total of 30 stop on the 40 row.
        foreach (var kv in TabDic)
        {
            CurTab = kv.Value;
            if (CurTab != null && sum < CurTab.MinLevel)
            {
                break;
            }
        }
        // Null only when the table is empty or the last row enumerated is null.
        if (CurTab == null)
        {
            return;
        }
        // The tier already reached is looked up as the row whose ID is one below the next tier's.
        // A null result means no tier has been reached yet.
        Tab_EquipSlotResonance OldTab = DataInstance<Tab_EquipSlotResonance>.Instance.GetDataById(CurTab.ID - 1);

        // A total at or above the last row's MinLevel means every tier is reached, so that row
        // becomes the current tier and there is no next one.
        if (sum >= CurTab.MinLevel)//说明已经达成
        {
            OldTab = CurTab;
            CurTab = null;
        }
            
        // No tier reached: the old panel shows only the total, and the new panel lists the first
        // tier's attributes and its required level.
        if(OldTab==null && CurTab!=null)
        {
            m_OldAttrInfo.transform.Find("TopLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2154}");
            for (int i = 0; i < CurTab.AttrIDList.Count; ++i)
            {
                if (CurTab.AttrIDList[i] == -1)
                {
                    continue;
                }
                // The value and attribute ID are packed into one integer as value times 100 plus
                // ID; for example, value 35 and ID 7 give 3507.
                string num = UIManager.GetAttrValueTxtByAttrAndValue(CurTab.AttrValueList[i] * 100 + CurTab.AttrIDList[i]);


                string name = DataInstance<Tab_StrDictionary>.Instance.GetDataById(CurTab.AttrIDList[i]).StrDictionary;
                m_NewAttrInfo.transform.Find("Attr" + (i +1).ToString()).GetComponent<UILabel>().text = name + "+" + num;
                m_NewAttrInfo.transform.Find("Attr" + (i + 1).ToString()).gameObject.SetActive(true);

                // Hides the matching old-panel slot so nothing from a previous layout stays
                // visible.
                m_OldAttrInfo.transform.Find("Attr" + (i + 1).ToString()).gameObject.SetActive(false);
            }
            m_OldAttrInfo.transform.Find("RealLabel").GetComponent<UILabel>().text =StrDictionary.GetClientDictionaryString("#{2153}",sum.ToString());   
            // Moves the label and panel to fixed positions for this layout. The other two branches
            // restore the positions saved in Awake.
            m_OldAttrInfo.transform.Find("RealLabel").localPosition = new Vector3(-109f, 54f, 0);
            m_NewAttrInfo.transform.localPosition = new Vector3(-216f, -179, 0f);
            m_NewAttrInfo.transform.Find("TipLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2155}");
            m_NewAttrInfo.transform.Find("TopLabel").gameObject.SetActive(true);
            m_NewAttrInfo.transform.Find("TopLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2156}", CurTab.MinLevel);
            return;

        }
        else if (OldTab != null && CurTab == null)
        {
            // All tiers reached: the old panel lists the top tier's attributes, and the new
            // panel's attribute slots and top label are hidden.
            m_OldAttrInfo.transform.Find("TopLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2156}", OldTab.MinLevel);

            for (int i = 0; i < OldTab.AttrIDList.Count; ++i)
            {
                if (OldTab.AttrIDList[i] == -1)
                {
                    continue;
                }
                string num = UIManager.GetAttrValueTxtByAttrAndValue(OldTab.AttrValueList[i] * 100 + OldTab.AttrIDList[i]);


                string name = DataInstance<Tab_StrDictionary>.Instance.GetDataById(OldTab.AttrIDList[i]).StrDictionary;
                m_OldAttrInfo.transform.Find("Attr" + (i + 1).ToString()).GetComponent<UILabel>().text = name + "+" + num;
                m_OldAttrInfo.transform.Find("Attr" + (i + 1).ToString()).gameObject.SetActive(true);

                m_NewAttrInfo.transform.Find("Attr" + (i + 1).ToString()).gameObject.SetActive(false);
            }
            m_OldAttrInfo.transform.Find("RealLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2153}", sum.ToString());
            m_OldAttrInfo.transform.Find("RealLabel").localPosition = m_OldRealLabelPos;
            m_NewAttrInfo.transform.localPosition = m_NewAttrInfoPos;

            m_NewAttrInfo.transform.Find("TipLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2157}");
            m_NewAttrInfo.transform.Find("TopLabel").gameObject.SetActive(false);
        }
        else
        {
            // Between tiers: both rows exist, so slot by slot the old panel lists the reached tier
            // and the new panel lists the next one.
            m_OldAttrInfo.transform.Find("TopLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2156}", OldTab.MinLevel);

            // Skips an index when the old ID is -1 and reads CurTab's lists at the same index, so
            // CurTab's lists need at least as many entries as OldTab's.
            for (int i = 0; i < OldTab.AttrIDList.Count; ++i)
            {
                if (OldTab.AttrIDList[i] == -1)
                {
                    continue;
                }
                string oldnum = UIManager.GetAttrValueTxtByAttrAndValue(OldTab.AttrValueList[i] * 100 + OldTab.AttrIDList[i]);
                string oldname = DataInstance<Tab_StrDictionary>.Instance.GetDataById(OldTab.AttrIDList[i]).StrDictionary;
                string Newname = DataInstance<Tab_StrDictionary>.Instance.GetDataById(CurTab.AttrIDList[i]).StrDictionary;
                string Newnum = UIManager.GetAttrValueTxtByAttrAndValue(CurTab.AttrValueList[i] * 100 + CurTab.AttrIDList[i]);

                m_OldAttrInfo.transform.Find("Attr" + (i + 1).ToString()).GetComponent<UILabel>().text = oldname + "+" + oldnum;
                m_OldAttrInfo.transform.Find("Attr" + (i + 1).ToString()).gameObject.SetActive(true);
                m_NewAttrInfo.transform.Find("Attr" + (i + 1).ToString()).GetComponent<UILabel>().text = Newname + "+" + Newnum;
                m_NewAttrInfo.transform.Find("Attr" + (i + 1).ToString()).gameObject.SetActive(true);
            }
            m_OldAttrInfo.transform.Find("RealLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2153}", sum.ToString());
            m_OldAttrInfo.transform.Find("RealLabel").localPosition = m_OldRealLabelPos;
            m_NewAttrInfo.transform.localPosition = m_NewAttrInfoPos;

            m_NewAttrInfo.transform.Find("TipLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2155}");
            m_NewAttrInfo.transform.Find("TopLabel").gameObject.SetActive(true);
            m_NewAttrInfo.transform.Find("TopLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2156}", CurTab.MinLevel);

        }
       
        


    }
    /// <summary>
    /// Closes the strengthen source frame; the clicked object is not used.
    /// </summary>
    public void CloseUI(GameObject m_Go)
    {
        UIManager.CloseUI(UIInfo.EquipStrengthenSourceFrm);
    }
    
    
}

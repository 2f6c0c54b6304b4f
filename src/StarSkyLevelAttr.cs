/*
 * Compares the attributes of the player's current ten-level tier with those of the next tier. On
 * the first run and on each matching UI-enabled event, the level is rounded down to a multiple of
 * ten, and the rows for that multiple and the next one are looked up. Which rows exist chooses one
 * of three layouts: first tier (only the next tier is shown), last tier (only the current one is
 * shown), or both side by side. Awake registers the event handler and Dispose removes it.
 */
using UnityEngine;
using Shark;

public class StarSkyLevelAttr : ComponentBase 
{
    public GameObject m_OldAttrInfo;
    public GameObject m_NewAttrInfo;
    public GameObject m_CloseBtn;
    public override void Awake()
    {
        var temp = GetAttrList();
        var TempList = temp.m_lstGameObj;
        m_OldAttrInfo = TempList[0];
        m_NewAttrInfo = TempList[1];
        m_CloseBtn = TempList[2];
        UIEventListener.Get(m_CloseBtn).onClick = CloseUI;
        // Fills the panel at once using the root object's own name, then listens for later enable
        // events so it refreshes each time it is shown again.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_ALREADY_ENABLED, HandleOnEnable);
    }
    public override void Dispose()
    {
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_ALREADY_ENABLED, HandleOnEnable);
    }
    public void HandleOnEnable(string vStr)
    {
        // Events raised for other UI objects are ignored.
        if (!IsEqualObjName(vStr))
        {
            return;
        }
       
        int TempLevel = GameManager.gameManager.PlayerDataPool.StarSkyData.YinSkillLevel;
        //10级一个判断节点   
        int itemp = TempLevel / 10 * 10;
        Tab_StarSkySkillAddAttr AttrUpgradeTabNext = DataInstance<Tab_StarSkySkillAddAttr>.Instance.GetDataById(itemp + 10);
        Tab_StarSkySkillAddAttr AttrUpgradeTab = DataInstance<Tab_StarSkySkillAddAttr>.Instance.GetDataById(itemp);
        // When neither row exists, the method returns and the labels keep whatever they showed
        // before.
        if (AttrUpgradeTabNext == null && AttrUpgradeTab == null )//最高级了
        {
            return;
        }
        else if(AttrUpgradeTab == null && AttrUpgradeTabNext!= null)//首级
        {
            m_OldAttrInfo.transform.Find("TopLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2154}");
            // Attribute slots map to child labels Attr1, Attr2 and so on. Slots whose id is -1 are
            // skipped and their labels are left untouched.
            for(int i = 0; i < AttrUpgradeTabNext.AttrIdList.Count; ++i)
            {
                if (AttrUpgradeTabNext.AttrIdList[i] != -1)
                {
                    // Packs value and id into one integer for the formatter. For example, value 5
                    // with attribute id 12 gives 5*100+12 = 512.
                    string TempValueStr = UIManager.GetAttrValueTxtByAttrAndValue(AttrUpgradeTabNext.AttrValueList[i] * 100 + AttrUpgradeTabNext.AttrIdList[i]);
                    string TempName = DataInstance<Tab_StrDictionary>.Instance.GetDataById(AttrUpgradeTabNext.AttrIdList[i]).StrDictionary;
                    m_NewAttrInfo.transform.Find("Attr" + (i + 1).ToString()).GetComponent<UILabel>().text = TempName + "+" + TempValueStr ;
                    m_OldAttrInfo.transform.Find("Attr" + (i + 1).ToString()).gameObject.SetActive(false);
                }
            }
            m_OldAttrInfo.transform.Find("RealLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2153}",TempLevel.ToString());
            // Fixed local positions are applied only in this branch. The other branches do not
            // move these objects.
            m_OldAttrInfo.transform.Find("RealLabel").localPosition = new Vector3(-109, 54, 0);
            m_NewAttrInfo.transform.localPosition = new Vector3(26,-211, 0);
            m_NewAttrInfo.transform.Find("TipLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2155}");
            m_NewAttrInfo.transform.Find("TopLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2156}",AttrUpgradeTabNext.Id);
        }
        else if (AttrUpgradeTabNext == null && AttrUpgradeTab != null)//末级
        {
            // Last tier: the current tier's attributes are shown and the matching labels in the
            // next-tier column are hidden.
            m_OldAttrInfo.transform.Find("TopLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2156}",AttrUpgradeTab.Id);
            for (int i = 0; i < AttrUpgradeTab.AttrIdList.Count; ++i)
            {
                if (AttrUpgradeTab.AttrIdList[i] != -1)
                {
                    string TempValueStr = UIManager.GetAttrValueTxtByAttrAndValue(AttrUpgradeTab.AttrValueList[i] * 100 + AttrUpgradeTab.AttrIdList[i]);
                    string TempName = DataInstance<Tab_StrDictionary>.Instance.GetDataById(AttrUpgradeTab.AttrIdList[i]).StrDictionary;
                    m_OldAttrInfo.transform.Find("Attr" + (i + 1).ToString()).gameObject.SetActive(true);
                    m_OldAttrInfo.transform.Find("Attr" + (i + 1).ToString()).GetComponent<UILabel>().text = TempName + "+" + TempValueStr;
                    m_NewAttrInfo.transform.Find("Attr" + (i + 1).ToString()).gameObject.SetActive(false);
                }
            }
           
            m_OldAttrInfo.transform.Find("RealLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2153}", TempLevel.ToString());
            m_NewAttrInfo.transform.Find("TipLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2157}");
            // TopLabel is deactivated here, and no branch in this method turns it back on.
            m_NewAttrInfo.transform.Find("TopLabel").gameObject.SetActive(false);
        }
        else 
        {
            m_OldAttrInfo.transform.Find("TopLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2156}",AttrUpgradeTab.Id);
            for (int i = 0; i < AttrUpgradeTab.AttrIdList.Count; ++i)
            {
                if(AttrUpgradeTab.AttrIdList[i] != -1)
                {
                    string TempValueStr = UIManager.GetAttrValueTxtByAttrAndValue(AttrUpgradeTab.AttrValueList[i] * 100 + AttrUpgradeTab.AttrIdList[i]);
                    string TempName = DataInstance<Tab_StrDictionary>.Instance.GetDataById(AttrUpgradeTab.AttrIdList[i]).StrDictionary;
                    // Indexes the next tier's lists with the current tier's index, so those lists
                    // must be at least as long as the current ones. The name variable and the
                    // value variable are both placed so the label reads as name followed by value.
                    string TempValueStrNext = DataInstance<Tab_StrDictionary>.Instance.GetDataById(AttrUpgradeTabNext.AttrIdList[i]).StrDictionary;
                    string TempNameNext = UIManager.GetAttrValueTxtByAttrAndValue(AttrUpgradeTabNext.AttrValueList[i] * 100 + AttrUpgradeTabNext.AttrIdList[i]);
                    m_OldAttrInfo.transform.Find("Attr" + (i + 1).ToString()).gameObject.SetActive(true);
                    m_OldAttrInfo.transform.Find("Attr" + (i + 1).ToString()).GetComponent<UILabel>().text = TempName + "+" + TempValueStr;
                    // Each slot is shown twice: current tier on the old side, next tier on the new
                    // side.
                    m_NewAttrInfo.transform.Find("Attr" + (i + 1).ToString()).GetComponent<UILabel>().text = TempValueStrNext + "+" + TempNameNext;
                }
                
            }
            m_OldAttrInfo.transform.Find("RealLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2153}", TempLevel.ToString());
            m_NewAttrInfo.transform.Find("TipLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2155}");
            m_NewAttrInfo.transform.Find("TopLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2156}", AttrUpgradeTabNext.Id);
        }
      



    }
    public void CloseUI(GameObject m_Go)
    {
        UIManager.CloseUI(465);
    }
}

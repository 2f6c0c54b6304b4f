/*
 * Shows a popup that compares the player's current slot-resonance tier with the next tier. On
 * Awake it binds the two attribute panels and the close button, then sums the strengthen levels of
 * the equipped items. It looks up the tier that sum falls in and fills the panels in one of three
 * layouts: no tier reached yet, top tier reached, or a reached tier with a next one.
 */
using UnityEngine;
using Vector3 = UnityEngine.Vector3;
using Shark;

public class JieYuanLevelUpSource : ComponentBase
{
    /// <summary>
    /// Panel for the tier already reached and, below, the panel for the next tier; both stay null
    /// until InitInspector assigns them.
    /// </summary>
    GameObject m_OldAttrInfo = null;
    GameObject m_NewAttrInfo = null;
    /// <summary>
    /// Reads the shared pool on every access, so the sums use whatever data the pool holds when
    /// HandleOnEnable runs.
    /// </summary>
    JieYuanData JieYuanData
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool.JieYuanData;
        }
    }
    public override void Awake()
    {
        // InitInspector must run first, because HandleOnEnable writes through the panel fields it
        // sets.
        InitInspector();
        HandleOnEnable(rootObj.name);
    }

    private void InitInspector()
    {
        // Expects at least two GameObjects (old panel, then new panel) and at least one button,
        // the close button; shorter lists throw on indexing.
        var AttrInfo = GetAttrList();
        var attrList = AttrInfo.m_lstGameObj;
        var btnList = AttrInfo.m_lstUIButton;
        m_OldAttrInfo = attrList[0];
        m_NewAttrInfo = attrList[1];
        btnList[0].onClick.Add(new EventDelegate(CloseUI));
    }

    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        // Despite its name this is a sum. Example: equipped items whose base rows have Component 1
        // and 3, with StrengthenLevel[0]=4 and [2]=6, give 10. Null items and ids without a base
        // row add nothing.
        int minLevel = 0;
        for (int i = 0; i < this.JieYuanData.EquipList.Count; i++)
        {
            var item = this.JieYuanData.EquipList[i];
            if (item != null)
            {
                var data = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(item.Id);
                if (data != null)
                    minLevel += this.JieYuanData.StrengthenLevel[data.Component - 1];
            }
        }

        var JieYuanSlotResonanceData = DataInstance<Tab_JieYuanSlotResonance>.Instance.GetData();
        Tab_JieYuanSlotResonance pCurTempResonanceData = null;
        if (JieYuanSlotResonanceData != null)
        {
            // Stops at the first row whose MinLevel exceeds the sum. With MinLevel 10, 20, 30 and
            // sum 15 it stops on the 20 row. With sum 35 it never breaks and keeps the last row,
            // so the result depends on the table enumerating in ascending MinLevel.
            foreach (var data in JieYuanSlotResonanceData.Values)
            {
                pCurTempResonanceData = data;
                if (pCurTempResonanceData != null && minLevel < pCurTempResonanceData.MinLevel)
                {
                    break;
                }
            }
        }

        if (pCurTempResonanceData == null)
        {
            return;
        }

        // The previous tier is fetched by ID-1, so tier IDs are taken as consecutive; a null
        // result means the sum is below the first tier.
        Tab_JieYuanSlotResonance m_OldData = DataInstance<Tab_JieYuanSlotResonance>.Instance
            .GetDataById(pCurTempResonanceData.ID - 1); // 当前达到的洗练属性
        Tab_JieYuanSlotResonance m_NewData = pCurTempResonanceData; // 下一级洗练属性
        // Only true when the loop ran to the end without breaking, i.e. the sum reached the last
        // row's threshold.
        if (minLevel >= pCurTempResonanceData.MinLevel)
        {
            m_OldData = pCurTempResonanceData; // 已达到最高洗练属性
            m_NewData = null;
        }

        if (m_OldData == null) // 界面第一个洗练属性
        {
            m_OldAttrInfo.transform.Find("TopLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2154}");
            // Attribute slots are labels named Attr1, Attr2, and so on, matched by position; ids
            // of -1 mark empty slots and leave their labels untouched.
            for (int i = 0; i < m_NewData.AttrIDList.Count; i++)
            {
                if (m_NewData.AttrIDList[i] != -1)
                {
                    // Packs value and attribute id into one int: a value of 5 with id 3 gives
                    // 5*100+3 = 503.
                    string strAttrValue = UIManager.GetAttrValueTxtByAttrAndValue((int)(m_NewData.AttrValueList[i] * 100 + m_NewData.AttrIDList[i]));
                    string strAttr = DataInstance<Tab_StrDictionary>.Instance.GetDataById(m_NewData.AttrIDList[i]).StrDictionary;
                    m_NewAttrInfo.transform.Find("Attr" + (i + 1)).GetComponent<UILabel>().text = strAttr + "+" + strAttrValue;
                    m_OldAttrInfo.transform.Find("Attr" + (i + 1)).gameObject.SetActive(false);
                }
            }
            m_OldAttrInfo.transform.Find("RealLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2153}", minLevel.ToString());
            // With no reached tier, the layout is shifted by hard-coded offsets to close the gap
            // left by the hidden rows.
            m_OldAttrInfo.transform.Find("RealLabel").localPosition = new Vector3(-109f, 54f, 0f);
            m_NewAttrInfo.transform.localPosition = new Vector3(-216f, -76f, 0f);
            m_NewAttrInfo.transform.Find("TipLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2155}");
            m_NewAttrInfo.transform.Find("TopLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2156}", m_NewData.MinLevel);
        }
        else if (m_NewData == null) // 界面出最高的洗练属性
        {
            m_OldAttrInfo.transform.Find("TopLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2156}", m_OldData.MinLevel);
            for (int i = 0; i < m_OldData.AttrIDList.Count; i++)
            {
                if (m_OldData.AttrIDList[i] != -1)
                {
                    string strAttrValue = UIManager.GetAttrValueTxtByAttrAndValue((int)(m_OldData.AttrValueList[i] * 100 + m_OldData.AttrIDList[i]));
                    string strAttr = DataInstance<Tab_StrDictionary>.Instance.GetDataById(m_OldData.AttrIDList[i]).StrDictionary;
                    m_OldAttrInfo.transform.Find("Attr" + (i + 1)).GetComponent<UILabel>().text = strAttr + "+" + strAttrValue;
                    m_NewAttrInfo.transform.Find("Attr" + (i + 1)).gameObject.SetActive(false);
                }
            }
            m_OldAttrInfo.transform.Find("RealLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2153}", minLevel.ToString());
            m_NewAttrInfo.transform.Find("TipLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2157}");
            m_NewAttrInfo.transform.Find("TipLabel").localPosition = new Vector3(-109f, -12f, 0f);
            m_NewAttrInfo.transform.localPosition = new Vector3(-216f, -56f, 0f);
            // There is no next threshold to show, so the new panel's heading is hidden.
            m_NewAttrInfo.transform.Find("TopLabel").gameObject.SetActive(false);
        }
        else
        {
            m_OldAttrInfo.transform.Find("TopLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2156}", m_OldData.MinLevel);
            // Walks the old tier's slots and reads the new tier's lists at the same index, so both
            // rows must have matching slot counts.
            for (int i = 0; i < m_OldData.AttrIDList.Count; i++)
            {
                if (m_OldData.AttrIDList[i] != -1)
                {
                    string strOldAttrValue = UIManager.GetAttrValueTxtByAttrAndValue((int)(m_OldData.AttrValueList[i] * 100 + m_OldData.AttrIDList[i]));
                    string oldAttr = DataInstance<Tab_StrDictionary>.Instance.GetDataById(m_OldData.AttrIDList[i]).StrDictionary;
                    string newAttr = DataInstance<Tab_StrDictionary>.Instance.GetDataById(m_NewData.AttrIDList[i]).StrDictionary;
                    string strNewAttrValue = UIManager.GetAttrValueTxtByAttrAndValue((int)(m_NewData.AttrValueList[i] * 100 + m_OldData.AttrIDList[i]));
                    m_OldAttrInfo.transform.Find("Attr" + (i + 1)).GetComponent<UILabel>().text = oldAttr + "+" + strOldAttrValue;
                    m_NewAttrInfo.transform.Find("Attr" + (i + 1)).GetComponent<UILabel>().text = newAttr + "+" + strNewAttrValue;
                }
            }
            m_OldAttrInfo.transform.Find("RealLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2153}", minLevel.ToString());
            m_NewAttrInfo.transform.Find("TipLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2155}");
            m_NewAttrInfo.transform.Find("TopLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2156}", m_NewData.MinLevel);
        }
    }

    /// <summary>
    /// Closes the window through UIManager; this is bound to the first button in InitInspector.
    /// </summary>
    public void CloseUI()
    {
        UIManager.CloseUI(421, true, false, null);
    }
}

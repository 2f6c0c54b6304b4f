/*
 * Drives a two-panel view that compares the player's reached inlay tier with the next one. Awake
 * takes the old panel, new panel and close button from the attribute list, caches two layout
 * positions, fills the view once and subscribes HandleOnEnable to Event_DiamondEffectOnEnable,
 * which Dispose unsubscribes. HandleOnEnable sums the strengthen levels of the inlay entries,
 * picks the reached and next tiers from the Tab_DiamondAttribute table by MinLevel, and writes
 * attribute rows, headings and tip text into both panels. Which rows and labels show depends on
 * whether the player is below the first tier, at the last tier, or between two tiers.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoBuf;
using Shark;

public class DiamondAttribute : ComponentBase
{
    public GameObject m_OldAttrInfo = null;
    public GameObject m_NewAttrInfo = null;
    public GameObject m_CloseBtn = null;
    /// <summary>
    /// Scene position of the old panel's RealLabel; the below-first-tier case moves that label, and
    /// each refresh puts it back from here.
    /// </summary>
    private Vector3 m_RealLabelPos = Vector3.zero;
    /// <summary>
    /// Scene position of the new panel, kept for the same reason: the below-first-tier case moves
    /// the panel and every later refresh restores it.
    /// </summary>
    private Vector3 m_NewAttrPos = Vector3.zero;

    public override void Awake()
    {
        // The list order is fixed: index 0 is the old panel, 1 the new panel, 2 the close button.
        List<GameObject> lst = GetAttrList().m_lstGameObj;
        m_OldAttrInfo = lst[0];
        m_NewAttrInfo = lst[1];
        m_CloseBtn = lst[2];

        UIEventListener.Get(m_CloseBtn).onClick = CloseUI;

        // Both positions are captured before the first HandleOnEnable call below, since that call
        // may already move these objects.
        m_RealLabelPos = m_OldAttrInfo.transform.Find("RealLabel").localPosition;
        m_NewAttrPos = m_NewAttrInfo.transform.localPosition;
        // Fills the view once on creation; later refreshes arrive through the event registered
        // next.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.Event_DiamondEffectOnEnable, HandleOnEnable);
    }

    public override void Dispose()
    {
        // Removes the subscription made in Awake so the event stops reaching this component after
        // disposal.
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.Event_DiamondEffectOnEnable, HandleOnEnable);
    }

    /// <summary>
    /// Refreshes both panels only when the event's string passes IsEqualObjName; any other string
    /// is ignored.
    /// </summary>
    public void HandleOnEnable(string vStr)
    {
        if (false == IsEqualObjName(vStr))
            return;

        // Entries with no strengthen level set add 0. Example: levels 3, unset and 5 give a total
        // of 8.
        int totalInlayLvl = 0;
        for (int i = 0; i < GameManager.gameManager.PlayerDataPool.InlayData.m_Data.Count; i++)
            totalInlayLvl += GameManager.gameManager.PlayerDataPool.InlayData.m_Data[i].StrengthenLvlSpecified ? GameManager.gameManager.PlayerDataPool.InlayData.m_Data[i].StrengthenLvl : 0;

        var gemInfo = DataInstance<Tab_DiamondAttribute>.Instance;
        var gemInfoDic = gemInfo.GetData();
        Tab_DiamondAttribute nextGemInfo = null;
        if (null != gemInfoDic)
        {
            // Leaves nextGemInfo on the first entry, in enumeration order, whose MinLevel is above
            // the total, or on the last entry if none is. Example: MinLevels 10, 20, 30 with a
            // total of 15 stop on the 20 entry; a total of 35 runs through to the 30 entry.
            var itr = gemInfoDic.GetEnumerator();
            while (itr.MoveNext())
            {
                nextGemInfo = itr.Current.Value as Tab_DiamondAttribute;
                if (null != nextGemInfo)
                {
                    if (totalInlayLvl < nextGemInfo.MinLevel)
                        break;
                }
            }

            // Also reached when the last enumerated value is not a Tab_DiamondAttribute.
            if (null == nextGemInfo)
                return;

            // Looks up the entry whose ID is one less; if that yields null, the below-first-tier
            // branch applies.
            Tab_DiamondAttribute currentGemInfo = gemInfo.GetDataById(nextGemInfo.ID - 1);
            // A total at or above the MinLevel of the entry the scan ended on means the scan never
            // stopped, so that last entry is the reached tier and there is no next one.
            if (totalInlayLvl >= nextGemInfo.MinLevel)
            {
                currentGemInfo = nextGemInfo;
                nextGemInfo = null;
            }
            // Undoes the moves and hiding done by earlier refreshes, so each branch starts from
            // the scene layout.
            m_OldAttrInfo.transform.Find("RealLabel").localPosition = m_RealLabelPos;
            m_NewAttrInfo.transform.localPosition = m_NewAttrPos;
            m_NewAttrInfo.transform.Find("TopLabel").gameObject.SetActive(true);
            // Below the first tier: only the next tier's attributes are listed, in the new panel,
            // and the old panel's matching rows are hidden.
            if (null == currentGemInfo && null != nextGemInfo)
            {
                m_OldAttrInfo.transform.Find("TopLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2154}");
                for (int i = 0; i < nextGemInfo.AttrIDList.Count; i++)
                {
                    if (nextGemInfo.AttrIDList[i] != (-1))
                    {
                        // Value and attribute ID are packed as value * 100 + ID, so value 5 with
                        // ID 3 gives 503. Slots with ID -1 are skipped, and row names follow the
                        // index plus one, Attr1 for index 0.
                        string attr = UIManager.GetAttrValueTxtByAttrAndValue(nextGemInfo.AttrValueList[i] * 100 + nextGemInfo.AttrIDList[i]);
                        string attrType = DataInstance<Tab_StrDictionary>.Instance.GetDataById(nextGemInfo.AttrIDList[i]).StrDictionary;
                        m_NewAttrInfo.transform.Find("Attr" + (i + 1).ToString()).gameObject.SetActive(true);
                        m_NewAttrInfo.transform.Find("Attr" + (i + 1).ToString()).GetComponent<UILabel>().text = attrType + "+" + attr;
                        m_OldAttrInfo.transform.Find("Attr" + (i + 1).ToString()).gameObject.SetActive(false);
                    }
                }
                m_OldAttrInfo.transform.Find("RealLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2153}", totalInlayLvl.ToString());
                // Fixed positions used only in this case; the next refresh restores the cached
                // ones.
                m_OldAttrInfo.transform.Find("RealLabel").localPosition = new Vector3(-109.0f, 54.0f, 0.0f);
                m_NewAttrInfo.transform.localPosition = new Vector3(26.0f, -211.0f, 0.0f);
                m_NewAttrInfo.transform.Find("TipLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2155}");
                m_NewAttrInfo.transform.Find("TopLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2156}", nextGemInfo.MinLevel);
            }
            else if (null != currentGemInfo && null == nextGemInfo)
            {
                // Last tier reached: current attributes go in the old panel, and the new panel's
                // rows and its TopLabel are hidden.
                m_OldAttrInfo.transform.Find("TopLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2156}", currentGemInfo.MinLevel);
                for (int i = 0; i < currentGemInfo.AttrIDList.Count; i++)
                {
                    if (currentGemInfo.AttrIDList[i] != (-1))
                    {
                        string attr = UIManager.GetAttrValueTxtByAttrAndValue(currentGemInfo.AttrValueList[i] * 100 + currentGemInfo.AttrIDList[i]);
                        string attrType = DataInstance<Tab_StrDictionary>.Instance.GetDataById(currentGemInfo.AttrIDList[i]).StrDictionary;
                        m_OldAttrInfo.transform.Find("Attr" + (i + 1).ToString()).gameObject.SetActive(true);
                        m_OldAttrInfo.transform.Find("Attr" + (i + 1).ToString()).GetComponent<UILabel>().text = attrType + "+" + attr;
                        m_NewAttrInfo.transform.Find("Attr" + (i + 1).ToString()).gameObject.SetActive(false);
                    }
                }

                m_OldAttrInfo.transform.Find("RealLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2153}", totalInlayLvl.ToString());
                m_NewAttrInfo.transform.Find("TipLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2157}");
                m_NewAttrInfo.transform.Find("TopLabel").gameObject.SetActive(false);
            }
            else
            {
                // Both tiers are non-null here, since nextGemInfo is only cleared after
                // currentGemInfo is set, so both panels list their rows side by side.
                m_OldAttrInfo.transform.Find("TopLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2156}", currentGemInfo.MinLevel);
                for (int i = 0; i < currentGemInfo.AttrIDList.Count; i++)
                {
                    if (currentGemInfo.AttrIDList[i] != (-1))
                    {
                        string oldAttr = UIManager.GetAttrValueTxtByAttrAndValue(currentGemInfo.AttrValueList[i] * 100 + currentGemInfo.AttrIDList[i]);
                        string oldAttrType = DataInstance<Tab_StrDictionary>.Instance.GetDataById(currentGemInfo.AttrIDList[i]).StrDictionary;
                        // nextGemInfo's lists are read with currentGemInfo's indices, so each row
                        // pairs the same slot of both tiers, and a -1 in the current tier skips
                        // updating that pair.
                        string newAttrType = DataInstance<Tab_StrDictionary>.Instance.GetDataById(nextGemInfo.AttrIDList[i]).StrDictionary;
                        string newAttr = UIManager.GetAttrValueTxtByAttrAndValue(nextGemInfo.AttrValueList[i] * 100 + nextGemInfo.AttrIDList[i]);
                        m_OldAttrInfo.transform.Find("Attr" + (i + 1).ToString()).gameObject.SetActive(true);
                        m_NewAttrInfo.transform.Find("Attr" + (i + 1).ToString()).gameObject.SetActive(true);
                        m_OldAttrInfo.transform.Find("Attr" + (i + 1).ToString()).GetComponent<UILabel>().text = oldAttrType + "+" + oldAttr;
                        m_NewAttrInfo.transform.Find("Attr" + (i + 1).ToString()).GetComponent<UILabel>().text = newAttrType + "+" + newAttr;
                    }
                }
                m_OldAttrInfo.transform.Find("RealLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2153}", totalInlayLvl.ToString());
                m_NewAttrInfo.transform.Find("TipLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2155}");
                m_NewAttrInfo.transform.Find("TopLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2156}", nextGemInfo.MinLevel);
            }
        }
    }

    public void CloseUI(GameObject m_Go)
    {
        // Close-button handler wired in Awake; closes the DiamondAttrInfo window through
        // UIManager.
        UIManager.CloseUI(UIInfo.DiamondAttrInfo, true, false, null);
    }
}

/*
 * Fills a tooltip's five attribute rows from a list of attribute entries, adds up their combat
 * power and moves a separator line below the rows it shows. Awake reads the rows and the line from
 * the AttributeList on the root, so InitTeZhiAttr works only after Awake; Dispose drops those
 * references.
 */
using UnityEngine;
using System.Collections.Generic;
using Shark;
using Games.GlobeDefine;

public class NewTeZhiAttrTip : ComponentBase
{
    /// <summary>
    /// Row slots come from m_lstGameObj indices 0 to 4, so entries after the fifth are not shown.
    /// </summary>
    List<GameObject> m_AttrList;
    GameObject m_Line;
    public int BaseAttrHeight { get; set; }
    public float BaseCombatPower { get; set; }
    void InitInspector()
    {
        AttributeList script = rootTransform.GetComponent<AttributeList>();
        if (script == null)
        {
            Debug.LogError(rootObj.name + "缺失 AttributeList");
            return;
        }
        m_AttrList = new List<GameObject>();
        m_AttrList.Add(script.m_lstGameObj[0]);
        m_AttrList.Add(script.m_lstGameObj[1]);
        m_AttrList.Add(script.m_lstGameObj[2]);
        m_AttrList.Add(script.m_lstGameObj[3]);
        m_AttrList.Add(script.m_lstGameObj[4]);

        m_Line = script.m_lstGameObj[5];
    }
    public override void Awake()
    {
        InitInspector();
    }
    public override void Dispose()
    {
        m_AttrList = null;
        m_Line = null;
    }
    public void InitTeZhiAttr(List<XingHunData.TeZhiAttr> vList)
    {
        BaseCombatPower = 0;
        // Height starts at 40 and grows by 25 for each shown row, so three entries put the line at
        // y = -115.
        BaseAttrHeight = 40;
        for (int i = 0; i < m_AttrList.Count; i++)
        {
            GameObject obj = m_AttrList[i];
            if (i < vList.Count)
            {
                obj.SetActive(true);
                BaseAttrHeight += 25;
                UILabel attrName = obj.transform.Find("AttrName").GetComponent<UILabel>();
                UILabel attrValue = obj.transform.Find("AttrValue").GetComponent<UILabel>();
                int attrId = vList[i].AttrId;
                int attrVale = vList[i].AttrValue;

                attrName.text = StrDictionary.GetClientDictionaryString("#{" + attrId + "}") + ":";
                attrValue.text = "[10FF00FF]+" + UIManager.GetAttrValueTxt(attrVale, (EPropertyType)attrId);
                // Only the entries that get a row add to the combat power.
                BaseCombatPower += MyUtility.CalcCombatPowerByAdd(attrVale, attrId);
            }
            else
            {
                obj.SetActive(false);
            }
        }
        m_Line.transform.localPosition = new Vector3(0, -BaseAttrHeight);
    }
    public void CloseLine()
    {
        m_Line.SetActive(false);
    }
}

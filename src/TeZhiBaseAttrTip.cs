/*
 * Fills up to three base attribute rows of a trait tooltip and tracks the resulting height and
 * combat power. InitTeZhiBaseAttr resets both totals, lets SetBaseAttr add 25 per shown row, then
 * moves the divider line below them; callers read BaseAttrHeight and BaseCombatPower afterwards.
 */
using UnityEngine;
using System.Collections.Generic;
using Shark;

public class TeZhiBaseAttrTip : ComponentBase
{
    //基础信息
    private List<GameObject> m_AttrList;
    private GameObject m_Line;

    /// <summary>
    /// Starts at 40 and grows by 25 per visible attribute: three rows give 115.
    /// </summary>
    public int BaseAttrHeight { get; set; }
    public float BaseCombatPower { get; set; }


    void InitInspector()
    {
        AttributeList attrController = rootTransform.GetComponent<AttributeList>();
        if (attrController == null)
        {
            Debug.LogError(rootObj.name + "缺失 AttributeList");
            return;
        }
        m_AttrList = new List<GameObject>();
        m_AttrList.Add(attrController.m_lstGameObj[0]);
        m_AttrList.Add(attrController.m_lstGameObj[1]);
        m_AttrList.Add(attrController.m_lstGameObj[2]);
        m_Line = attrController.m_lstGameObj[3];
    }

    public override void Awake()
    {
        InitInspector();
    }

    public void InitTeZhiBaseAttr(Tab_XingHunItemBase vData, bool bIsCompare)
    {
        BaseCombatPower = 0;
        BaseAttrHeight = 40;
        SetBaseAttr(vData, bIsCompare);
        // The line sits at -BaseAttrHeight, so with three rows it lands at y = -115.
        m_Line.transform.localPosition = new Vector3(0, -BaseAttrHeight, 0);
    }

    public void SetBaseAttr(Tab_XingHunItemBase vData, bool bIsCompare)
    {
        int nLevel = 0;
        // The strengthen level for the item's component is clamped to MaxLevel and built into the
        // key Component * 1000 + level, so component 2 at level 5 gives 2005; with no strengthen
        // data level 0 is used.
        GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiStrengthenData mData = GameManager.gameManager.PlayerDataPool.XingHunData.GetTeZhiStrengthenDataByComponent(vData.Component);
        if(mData != null)
        {
            nLevel = mData.Level;
            if(nLevel > vData.MaxLevel)
            {
                nLevel = vData.MaxLevel;
            }
        }

        Tab_XingHunTeZhiLevelUp nData = DataInstance<Tab_XingHunTeZhiLevelUp>.Instance.GetDataById(vData.Component * 1000 + nLevel);
        if (nData == null)
        {
            // Without a level-up row nothing is updated, leaving height 40 and power 0.
            return;
        }

        for (int i = 0; i < m_AttrList.Count; i++)
        {
            GameObject rootObj = m_AttrList[i];
            int AttributeID = vData.AttrIdList[i];
            int AttributeValue = vData.AttrValueList[i];
            int AddAttributeValue = nData.AttrValueList[i];

            UILabel m_AttributeName = rootObj.transform.Find("AttrName").GetComponent<UILabel>();
            UILabel m_AttributeValue = rootObj.transform.Find("AttrValue").GetComponent<UILabel>();
            UILabel m_AddValue = rootObj.transform.Find("AddValue").GetComponent<UILabel>();

            // Attribute ID -1 marks an unused slot and hides its row.
            if (AttributeID != -1)
            {
                rootObj.gameObject.SetActive(true);
                BaseAttrHeight += 25;

                m_AttributeName.text = StrDictionary.GetClientDictionaryString("#{" + AttributeID + "}");
                m_AttributeValue.text = ": +" + UIManager.GetAttrValueTxt(AttributeValue, (EPropertyType)AttributeID);
                BaseCombatPower += MyUtility.CalcCombatPowerByAdd(AttributeValue, AttributeID);

                m_AddValue.text = string.Empty;
                // The bonus text appears only outside compare mode and when the component has a
                // strengthen level above zero; it starts with an NGUI color tag.
                if (!bIsCompare && mData != null && nLevel > 0)
                {
                    m_AddValue.text = "[00C200]" + StrDictionary.GetSimpleString(1662179) + UIManager.GetAttrValueTxt(AddAttributeValue, (EPropertyType)AttributeID) + ")";
                }
            }
            else
            {
                rootObj.gameObject.SetActive(false);
            }
        }
    }
}

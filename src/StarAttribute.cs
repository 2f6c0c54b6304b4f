/*
 * Fills a star-attribute popup with the tier the player has reached and the next tier to aim for.
 * HandleOnEnable sums the star counts of every item in the equip pack and walks the
 * Tab_StarAttribute rows to find the next tier. It takes the row whose ID is one lower as the
 * current tier, then lays out the old panel for the current tier and the new panel for the next
 * one. There are three layouts: no tier reached, between two tiers, and every tier reached. Awake
 * binds the panels, stores their starting positions, fills once and subscribes to
 * UI_StarAttributeOnEnable for later refreshes; Dispose removes that subscription.
 */
using UnityEngine;
using System.Collections.Generic;
using Shark;

public class StarAttribute : ComponentBase
{
    public GameObject m_OldAttrInfo;
    public GameObject m_NewAttrInfo;
    public GameObject m_CloseBtn;
    /// <summary>
    /// Starting positions are saved in Awake; each fill restores them, because the layout branches
    /// move these objects to fixed coordinates.
    /// </summary>
    private Vector3 m_NewAttrInfoPos;
    private Vector3 m_RealLabelPos;

    public override void Awake()
    {
        AttributeList attrList = this.GetAttrList();
        List<GameObject> lstGameObjects = attrList.m_lstGameObj;

        m_OldAttrInfo = lstGameObjects[0];
        m_NewAttrInfo = lstGameObjects[1];
        m_CloseBtn = lstGameObjects[2];
        m_NewAttrInfoPos = m_NewAttrInfo.transform.localPosition;
        m_RealLabelPos = m_OldAttrInfo.transform.Find("RealLabel").localPosition;

        UIEventListener.Get(m_CloseBtn).onClick = CloseUI;

        // Passing this root's own name makes the name check pass, so the popup is filled once at
        // creation even before any event arrives.
        HandleOnEnable(this.rootObj.name);

        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_StarAttributeOnEnable, HandleOnEnable);
    }

    public override void Dispose()
    {
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_StarAttributeOnEnable, HandleOnEnable);
    }

    /// <summary>
    /// 当OnEnable的时候会通知该函数，做一下赋值
    /// 首先查看玩家装备的神器总的的星星数，判断是不是符合某些属性的附加，如果符合就直接做相应的添加
    /// </summary>
    public void HandleOnEnable(string vStr)
    {
        // The event carries a root object name, and instances whose root does not match ignore it.
        if (!IsEqualObjName(vStr))
            return;
        int sum = 0;
        // The StartCount of every equipped item is added up, e.g. items with 2, 3 and 0 stars give
        // a sum of 5.
        for (int i = 0; i < GameManager.gameManager.PlayerDataPool.EquipPack.ItemList.Count; i++)
        {
            sum += GameManager.gameManager.PlayerDataPool.EquipPack.ItemList[i].StartCount;
        }
        Dictionary<int, Tab_StarAttribute> dict = DataInstance<Tab_StarAttribute>.Instance.GetData();
        Tab_StarAttribute item = null;
        if (dict != null)
        {
            // Rows are visited in the dictionary's enumeration order, and the loop stops at the
            // first row whose StarNum exceeds the sum. When that order is ascending, item is
            // therefore the next tier; if no row exceeds the sum, item is the last row visited.
            // With tiers of 10, 20 and 30 stars under IDs 1 to 3, a sum of 25 stops at ID 3.
            foreach (var enumItem in dict)
            {
                item = enumItem.Value;
                if (null != item)
                {
                    if (sum < item.StarNum)
                    {
                        break;
                    }
                }
            }
            // An empty table leaves item null, and nothing is shown.
            if (item == null) return;

            // The current tier is looked up by ID minus one, so tier IDs are expected to be
            // consecutive. In the example above this is ID 2 with 20 stars; a null result is
            // handled below as no tier reached yet.
            Tab_StarAttribute middle = DataInstance<Tab_StarAttribute>.Instance.GetDataById(item.ID - 1);

            // At or above the last tier's StarNum every tier is reached, so that tier becomes the
            // current one and there is no next tier.
            if (sum >= item.StarNum)
            {
                middle = item;
                item = null;
            }
            // Positions and the new panel's headings are reset first, since an earlier fill may
            // have moved or hidden them.
            m_NewAttrInfo.transform.localPosition = m_NewAttrInfoPos;
            m_OldAttrInfo.transform.Find("RealLabel").localPosition = m_RealLabelPos;
            m_NewAttrInfo.transform.Find("TopLabel").gameObject.SetActive(true);
            m_NewAttrInfo.transform.Find("EffectLabel").gameObject.SetActive(true);

            // No tier reached: the old panel shows only its heading and the star total, and the
            // new panel lists the first tier's attributes.
            if (middle == null && item != null)
            {
                m_OldAttrInfo.transform.Find("TopLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2190}");
                for (int i = 0; i < item.AttrIDList.Count; i++)
                {
                    //表示此属性不显示 
                    if (item.AttrIDList[i] == -1)
                    {
                        // Attributes go into slots named Attr1, Attr2 and so on; an ID of -1 hides
                        // that slot on both panels.
                        m_OldAttrInfo.transform.Find("Attr" + (i + 1).ToString()).gameObject.SetActive(false);
                        m_NewAttrInfo.transform.Find("Attr" + (i + 1).ToString()).gameObject.SetActive(false);
                    }
                    else
                    {
                        // Value and attribute ID are packed into one number as value times 100
                        // plus ID, e.g. value 50 with ID 3 gives 5003.
                        string attrValue = UIManager.GetAttrValueTxtByAttrAndValue(item.AttrValueList[i] * 100 + item.AttrIDList[i]);
                        string attrStr = DataInstance<Tab_StrDictionary>.Instance.GetDataById(item.AttrIDList[i]).StrDictionary;
                        m_NewAttrInfo.transform.Find("Attr" + (i + 1).ToString()).GetComponent<UILabel>().text = attrStr + "+" + attrValue;
                        m_NewAttrInfo.transform.Find("Attr" + (i + 1).ToString()).gameObject.SetActive(true);
                        m_OldAttrInfo.transform.Find("Attr" + (i + 1).ToString()).gameObject.SetActive(false);
                    }
                }
                m_OldAttrInfo.transform.Find("RealLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2191}", sum.ToString());
                m_OldAttrInfo.transform.Find("RealLabel").localPosition = new Vector3(-109, 54, 0);

                m_NewAttrInfo.transform.localPosition = new Vector3(127, -140, 0);
                m_NewAttrInfo.transform.Find("TipLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2192}");
                m_NewAttrInfo.transform.Find("TopLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2193}", item.StarNum);
                m_NewAttrInfo.transform.Find("EffectLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2195}");
            }
            else if (middle != null && item == null)
            {
                // Every tier reached: the old panel shows the top tier, while the new panel hides
                // its headings and moves up to show only a tip text.
                m_OldAttrInfo.transform.Find("TopLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2193}", middle.StarNum);
                for (int i = 0; i < middle.AttrIDList.Count; i++)
                {
                    //表示此属性不显示 
                    if (middle.AttrIDList[i] == -1)
                    {
                        m_OldAttrInfo.transform.Find("Attr" + (i + 1).ToString()).gameObject.SetActive(false);
                        m_NewAttrInfo.transform.Find("Attr" + (i + 1).ToString()).gameObject.SetActive(false);
                    }
                    else
                    {
                        string attrValue = UIManager.GetAttrValueTxtByAttrAndValue(middle.AttrValueList[i] * 100 + middle.AttrIDList[i]);
                        string attrStr = DataInstance<Tab_StrDictionary>.Instance.GetDataById(middle.AttrIDList[i]).StrDictionary;
                        m_OldAttrInfo.transform.Find("Attr" + (i + 1).ToString()).GetComponent<UILabel>().text = attrStr + "+" + attrValue;
                        m_OldAttrInfo.transform.Find("Attr" + (i + 1).ToString()).gameObject.SetActive(true);
                        m_NewAttrInfo.transform.Find("Attr" + (i + 1).ToString()).gameObject.SetActive(false);
                    }
                }
                m_OldAttrInfo.transform.Find("RealLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2191}", sum.ToString());
                m_NewAttrInfo.transform.Find("TipLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2194}");
                m_NewAttrInfo.transform.Find("TopLabel").gameObject.SetActive(false);
                m_NewAttrInfo.transform.Find("EffectLabel").gameObject.SetActive(false);
                m_NewAttrInfo.transform.localPosition = new Vector3(-109, -15);
            }
            else
            {
                // Between tiers, the only remaining case, since item is cleared only after middle
                // has been set: both panels list attributes side by side.
                m_OldAttrInfo.transform.Find("TopLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2193}", middle.StarNum);
                for (int i = 0; i < middle.AttrIDList.Count; i++)
                {
                    //表示此属性不显示 
                    if (middle.AttrIDList[i] == -1)
                    {
                        m_NewAttrInfo.transform.Find("Attr" + (i + 1).ToString()).gameObject.SetActive(false);
                        m_OldAttrInfo.transform.Find("Attr" + (i + 1).ToString()).gameObject.SetActive(false);
                    }
                    else
                    {
                        string attrValue1 = UIManager.GetAttrValueTxtByAttrAndValue(middle.AttrValueList[i] * 100 + middle.AttrIDList[i]);
                        string attrStr1 = DataInstance<Tab_StrDictionary>.Instance.GetDataById(middle.AttrIDList[i]).StrDictionary;
                        // The next tier's lists are read with the current tier's index, so both
                        // rows need their attributes in the same slot order and at least as many
                        // entries.
                        string attrStr2 = DataInstance<Tab_StrDictionary>.Instance.GetDataById(item.AttrIDList[i]).StrDictionary;
                        string attrValue2 = UIManager.GetAttrValueTxtByAttrAndValue(item.AttrValueList[i] * 100 + item.AttrIDList[i]);
                        m_OldAttrInfo.transform.Find("Attr" + (i + 1).ToString()).GetComponent<UILabel>().text = attrStr1 + "+" + attrValue1;
                        m_NewAttrInfo.transform.Find("Attr" + (i + 1).ToString()).GetComponent<UILabel>().text = attrStr2 + "+" + attrValue2;
                        m_OldAttrInfo.transform.Find("Attr" + (i + 1).ToString()).gameObject.SetActive(true);
                        m_NewAttrInfo.transform.Find("Attr" + (i + 1).ToString()).gameObject.SetActive(true);

                    }

                }
                m_OldAttrInfo.transform.Find("RealLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2191}", sum.ToString());
                m_NewAttrInfo.transform.Find("TipLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2192}");
                m_NewAttrInfo.transform.Find("TopLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2193}", item.StarNum);
                //经过计算小于4阶的时候
                if (middle.StarNum < 4)
                {
                    // E.g. a current tier of 3 stars uses this plain text, while tiers of 10 and
                    // 20 stars pass both numbers into the second text.
                    m_NewAttrInfo.transform.Find("EffectLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2195}");
                }
                else
                {
                    m_NewAttrInfo.transform.Find("EffectLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{2196}", new object[2] { middle.StarNum, item.StarNum });
                }
            }

        }


    }

    public void CloseUI(GameObject m_go)
    {
        // Bound to the close button in Awake.
        UIManager.CloseUI(263);
    }

}

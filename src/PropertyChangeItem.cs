/*
 * Shows one floating line for a change in a player attribute or in experience. Awake finds a plus
 * row and a minus row by child path, and Init or Init_Exp then shows one of the rows with a sign,
 * a localized name and a value. RecycleGameObj hands the item back to its owning
 * PropertyChangeLogic when one is set.
 */
using UnityEngine;

using System;
using Shark;

public class PropertyChangeItem : ComponentBase
{
    public UILabel m_plusSymbolLabel;
    public UILabel m_plusNameLabel;
    public UILabel m_plusValueLabel;

    public UILabel m_minusSymbolLabel;
    public UILabel m_minusNameLabel;
    public UILabel m_minusValueLabel;

    public GameObject m_plusObj;
    public GameObject m_minusObj;

    public bool m_bIsMoving;

    public int Index { get; set; }

    public PropertyChangeLogic Logic;

    public override void Awake()
    {
        // The child paths are fixed: if a Plus or Minus child is missing under the root, Find
        // returns null and the GetComponent call on it throws.
        m_plusSymbolLabel = rootTransform.Find("Plus/SymbolLabel").GetComponent<UILabel>();
        m_plusNameLabel = rootTransform.Find("Plus/NameLabel").GetComponent<UILabel>();
        m_plusValueLabel = rootTransform.Find("Plus/ValueLabel").GetComponent<UILabel>();

        m_minusSymbolLabel = rootTransform.Find("Minus/SymbolLabel").GetComponent<UILabel>();
        m_minusNameLabel = rootTransform.Find("Minus/NameLabel").GetComponent<UILabel>();
        m_minusValueLabel = rootTransform.Find("Minus/ValueLabel").GetComponent<UILabel>();

        m_plusObj = rootTransform.Find("Plus").gameObject;
        m_minusObj = rootTransform.Find("Minus").gameObject;

        m_bIsMoving = false;
    }

    public override void Dispose()
    {
        m_plusSymbolLabel = null;
        m_plusNameLabel = null;
        m_plusValueLabel = null;

        m_minusSymbolLabel = null;
        m_minusNameLabel = null;
        m_minusValueLabel = null;

        m_plusObj = null;
        m_minusObj = null;
    }

    /// <summary>
    /// int型属性初始化
    /// </summary>
    /// <param name="nPropertyId"></param> 属性ID
    /// <param name="nValue"></param> 属性值
    public void Init(int nPropertyId, long nValue)
    {
        // Strictly positive values use the plus row, while zero and negative values use the minus
        // row. Reputation swaps the signs, so a reputation gain shows "-" and a loss shows "+".
        if (nValue > 0)
        {
            m_plusObj.SetActive(true);
            m_minusObj.SetActive(false);

            m_plusSymbolLabel.text = "+";
            if (nPropertyId == (int)EPropertyType.Reputation)
            {
                m_plusSymbolLabel.text = "-";
            }

            m_plusNameLabel.text = StrDictionary.GetClientDictionaryString("#{" + nPropertyId + "}");
            // Both rows show the absolute value, so only the symbol label carries the sign; for
            // example, -30 shows "-" with 30, or "+" with 30 for reputation.
            m_plusValueLabel.text = UIManager.GetAttrValueTxt(Math.Abs(nValue), (EPropertyType)nPropertyId);
            // The value label is placed the name label's width plus 5 units to the right of the
            // name's local position; a name at x 10 that is 60 wide puts the value at x 75.
            m_plusValueLabel.transform.localPosition = m_plusNameLabel.transform.localPosition + new Vector3((float)(m_plusNameLabel.width + 5), 0);
        }
        else
        {
            m_plusObj.SetActive(false);
            m_minusObj.SetActive(true);

            m_minusSymbolLabel.text = "-";
            if (nPropertyId == (int)EPropertyType.Reputation)
            {
                m_minusSymbolLabel.text = "+";
            }

            m_minusNameLabel.text = StrDictionary.GetClientDictionaryString("#{" + nPropertyId + "}");
            m_minusValueLabel.text = UIManager.GetAttrValueTxt(Math.Abs(nValue), (EPropertyType)nPropertyId);
            m_minusValueLabel.transform.localPosition = m_minusNameLabel.transform.localPosition + new Vector3((float)(m_minusNameLabel.width + 5), 0);
        }
    }

    /// <summary>
    /// 经验初始化
    /// </summary>
    /// <param name="nExp"></param>
    public void Init_Exp(long nExp)
    {
        m_plusObj.SetActive(true);
        m_minusObj.SetActive(false);

        m_plusSymbolLabel.text = string.Empty;
        m_plusNameLabel.text = StrDictionary.GetSimpleString(1662305);
        m_plusValueLabel.text = nExp.ToString();

        // An experience rate above 1 appends the bonus as a percentage: a rate of 2 gives "
        // (+100%)", with N0 rounding it to a whole number.
        if (GameManager.Instance.PlayerDataPool.ExpRate > 1)
        {
            m_plusValueLabel.text += string.Format(" (+{0:N0}%)", (GameManager.Instance.PlayerDataPool.ExpRate - 1) * 100);
        }
    }

    public void RecycleGameObj()
    {
        // When no Logic is set, the call does nothing and the item is not recycled.
        if (Logic != null)
        {
            Logic.RecycleItem(this);
        }
    }
}

/*
 * Shows one suit row: its name in the quality color, an owned/required count, and a selection
 * state made of two backgrounds that each SetClickState call flips.
 */
using UnityEngine;

public class JieYuanSuitUnit : ComponentBase
{
    UILabel m_NameLabel;
    UILabel m_SuitCountLabel;
    GameObject m_UnActiveBg;
    GameObject m_ActiveBg;

    /// <summary>
    /// Starts false and is only flipped. The parent pairs each select with a later deselect to keep
    /// it correct.
    /// </summary>
    bool bSelectState = false;

    public override void Awake()
    {
        InitInspector();
    }

    private void InitInspector()
    {
        AttributeList attrList = GetAttrList();
        var goList = attrList.m_lstGameObj;
        var labelList = attrList.m_lstLabel;

        m_NameLabel = labelList[0];
        m_SuitCountLabel = labelList[1];
        m_UnActiveBg = goList[0];
        m_ActiveBg = goList[1];
    }

    public void SetJieYuanSuitUnit(string suitName, int equipCount, int suitCount, int quality)
    {
        m_NameLabel.text = suitName;
        // Quality is used directly as an index into ItemQualityColor.
        UIManager.SetLabelColor(m_NameLabel, ColorManager.ItemQualityColor[quality]);
        // The count gets one color tag once equipCount reaches suitCount (6/6) and the other below
        // it (5/6).
        if (equipCount >= suitCount)
        {
            m_SuitCountLabel.text = "[0D7E1FFF]" + equipCount + "/" + suitCount + "[-]";
        }
        else
        {
            m_SuitCountLabel.text = "[1851A6FF]" + equipCount + "/" + suitCount + "[-]";
        }
    }

    public void SetClickState()
    {
        bSelectState = !bSelectState;
        m_ActiveBg.SetActive(bSelectState);
        m_UnActiveBg.SetActive(!bSelectState);
    }
}

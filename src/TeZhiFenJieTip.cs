/*
 * Shows one number in the first label of its AttributeList, set through InitFenJie; Dispose drops
 * the label reference.
 */
using UnityEngine;
using Shark;

public class TeZhiFenJieTip : ComponentBase
{
    private UILabel m_FenJieLabel;
    
    public int BaseAttrHeight { get; set; }

    public override void Awake()
    {
        AttributeList attrController = rootTransform.GetComponent<AttributeList>();
        m_FenJieLabel = attrController.m_lstLabel[0];
    }

    public override void Dispose()
    {
        m_FenJieLabel = null;
    }

    public void InitFenJie(int nValue)
    {
        m_FenJieLabel.text = nValue.ToString();
    }
}

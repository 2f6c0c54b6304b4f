/*
 * Exposes the first attribute-list label as the tip label, bound in Awake.
 */
using UnityEngine;


public class PvPRewardTipsTableItem : ComponentBase
{
    //提示label
    public UILabel m_tipsLabel;

    public override void Awake()
    {
        m_tipsLabel = GetAttrList().m_lstLabel[0];
    }

}

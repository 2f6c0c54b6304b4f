/*
 * Shows one number from a Tab_JieYuanBase or Tab_XingZhangItemBase record in a label, with an
 * optional divider line and a fixed height.
 */
using UnityEngine;
using Games.LogicObj;
using System.Collections.Generic;
using Games.GlobeDefine;
using Shark;

public class JieYuanFenJieTip : ComponentBase
{
    private UILabel m_FenJie;
    private GameObject m_Line;

    /// <summary>
    /// Stays 0 until an InitFenJie overload sets it to 60.
    /// </summary>
    public int BaseAttrHeight
    {
        get;
        set;
    }

    public override void Awake()
    {
        AttributeList listAtr = this.GetAttrList();
        List<GameObject> lstObj = listAtr.m_lstGameObj;
        List<UILabel> lstLabel = listAtr.m_lstLabel;

        m_FenJie = lstLabel[0];
        m_Line = lstObj[0];
    }

    public void InitFenJie(Tab_JieYuanBase vData)
    {
        BaseAttrHeight = 60;
        m_FenJie.text = vData.Decompose.ToString();//结缘分解
    }
    public void InitFenJie(Tab_XingZhangItemBase vData)
    {
        BaseAttrHeight = 60;
        m_FenJie.text = vData.Exp.ToString();//结缘分解
    }

    public void CloseLine()
    {
        m_Line.SetActive(false);
    }
}

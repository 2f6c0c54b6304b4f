/*
 * Fills one equipment tip widget with an item and replays its entry animation. InitInspector binds
 * the widget's parts from fixed attribute-list slots. Init, called once per shown tip, sets the
 * icon, the name and the quality color, then restarts every position and alpha tween on the two
 * tween roots.
 */
using System.Collections.Generic;
using UnityEngine;
using Games.Item;


public class EquipTipItem : ComponentBase 
{
    GameObject m_TweenPositionRoot;

    GameObject m_TweenAlphaRoot;

    UIItemCtrl m_ItemCtrl;

    UILabel m_NameLabel;

    private void InitInspector()
    {
        AttributeList com = GetAttrList();
        List<GameObject> gos = com.m_lstGameObj;
        List<UILabel> labs = com.m_lstLabel;
        m_TweenPositionRoot = gos[0];
        m_TweenAlphaRoot = gos[1];
        m_ItemCtrl = CheckAndAddComp<UIItemCtrl>(gos[2]);
        m_ItemCtrl.SetQualityEffect(gos[3]);
        m_ItemCtrl.SetItemTitle(gos[4]);
        m_NameLabel = labs[0];
    }
    public override void Awake()
    {
        InitInspector();
    }

    public void Init(CItem vItem)
    {
        m_ItemCtrl.ChangeItem(vItem);
        m_NameLabel.text = vItem.GetName();
        // The quality value indexes ColorManager.ItemQualityColor directly, so it must lie within
        // that table's range.
        UIManager.SetLabelColor(m_NameLabel, ColorManager.ItemQualityColor[vItem.GetQuality()]);
        TweenPosition[] arrPos = m_TweenPositionRoot.GetComponents<TweenPosition>();
        for (int i = 0; i < arrPos.Length; ++i)
        {
            // Calling ResetToBeginning before PlayForward makes a reused widget replay from the
            // start instead of staying at its end state.
            arrPos[i].ResetToBeginning();
            arrPos[i].PlayForward();
        }

        TweenAlpha[] arrAlpha = m_TweenAlphaRoot.GetComponents<TweenAlpha>();
        for (int i = 0; i < arrAlpha.Length; ++i)
        {
            arrAlpha[i].ResetToBeginning();
            arrAlpha[i].PlayForward();
        }

    }

}

/*
 * Drives one special tip widget for its three-second lifetime. Init places the widget in a slot
 * and sets its text, and ReInit restarts the timer and the fade for new text without moving it.
 * Once more than 3 seconds have passed, Update hands the widget back to the owning
 * SpecialMessageTips through RecycleItem.
 */
using System;
using System.Linq;
using UnityEngine;
using Games.GlobeDefine;


public class SpecialTipItem : ComponentBase
{
    public ESpecialMessageTipType TipType
    {
        get;
        set;
    }

    public int Index
    {
        get;
        set;
    }

    public UILabel m_SpecialLabel;

    public UISprite m_BgIcon;

    public TweenPosition m_TweenPosition;

    public TweenAlpha m_TweenAlpha;

    /// <summary>
    /// Set by SpecialMessageTips when the widget is pooled; RecycleItem calls back through it.
    /// </summary>
    public SpecialMessageTips m_Logic;

    bool m_bIsInit = false;

    float m_TotalTime;

    public override void Awake()
    {
        m_SpecialLabel = rootTransform.Find("BgIcon/Label").GetComponent<UILabel>();
        m_BgIcon = rootTransform.Find("BgIcon").GetComponent<UISprite>();
        m_TweenPosition = rootObj.GetComponent<TweenPosition>();
        m_TweenAlpha = rootObj.GetComponent<TweenAlpha>();
    }

    public override void Dispose()
    {
        m_SpecialLabel = null;
        m_BgIcon = null;
        m_TweenPosition = null;
        m_TweenAlpha = null;
        m_Logic = null;
    }

    public override void Update()
    {
        if (m_bIsInit)
        {
            m_TotalTime += Time.deltaTime;
            if (m_TotalTime > 3.0f)
            { 
                RecycleItem();
            }
        }
    }

    /// <summary>
    /// vParams arrives as the single string from SpecialMessageTips.ShowTip wrapped in an array,
    /// hence vParams[0].
    /// </summary>
    public void Init(int nIndex, ESpecialMessageTipType eType, params object[] vParams)
    {
        Index = nIndex;
        TipType = eType;
        m_TotalTime = 0;
        m_BgIcon.alpha = 0;
        m_TweenAlpha.ResetToBeginning();
        m_TweenAlpha.PlayForward();
        if (!m_bIsInit)
        {
            m_TweenPosition.from = Vector3.zero;
            // Slots stack upward 35 units apart: index 0 ends at y 105, index 1 at 70 and index 2
            // at 35.
            m_TweenPosition.to = new Vector3(0, (3 - nIndex) * 35, 0);
            m_TweenPosition.ResetToBeginning();
            m_TweenPosition.PlayForward();
        }

        switch (eType)
        {
            case ESpecialMessageTipType.SPECIAL:
                m_SpecialLabel.text = vParams[0].ToString();
                break;
        }

        m_bIsInit = true;
    }

    public void ReInit(ESpecialMessageTipType eType, string vParams)
    {
        m_TotalTime = 0;
        m_BgIcon.alpha = 0;
        m_TweenAlpha.ResetToBeginning();
        m_TweenAlpha.PlayForward();
        switch (eType)
        {
            case ESpecialMessageTipType.SPECIAL:
                m_SpecialLabel.text = vParams;
                break;
        }
    }

    public void RecycleItem()
    {
        // Clearing m_bIsInit stops Update from counting, and resetting the type and the position
        // leaves the widget ready for its next Init.
        m_bIsInit = false;
        m_BgIcon.alpha = 0;
        TipType = ESpecialMessageTipType.NORMAL;
        rootTransform.localPosition = Vector3.zero;
        m_Logic.RecycleItem(this);
    }

}

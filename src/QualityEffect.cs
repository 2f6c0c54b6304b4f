/*
 * Shows at most one quality frame on an item slot and an optional JieYuan symbol, setting each
 * sprite's NGUI depth to the caller's value so it draws at the slot's layer. The frames are
 * orange, red and gold, plus red and gold TaiGu variants. Awake binds the five frames and the
 * symbol sprite by fixed list index. The star-count overload of SetQualityEffect toggles only the
 * three plain frames, while the rmb overload first hides all five through ClearEffect. The symbol
 * is shown and hidden on its own and is untouched by either overload or by ClearEffect.
 */
using UnityEngine;
using System.Collections.Generic;

public class QualityEffect : ComponentBase
{
    GameObject m_Orange;
    GameObject m_Red;
    GameObject m_Gold;
    GameObject m_TaiGuRed;
    GameObject m_TaiGuGold;
    UISprite m_JieYuanSymbol;

    // Use this for initialization
    void InitInspector()
    {
        // The attribute list must hold at least five GameObjects in the order orange, red, gold,
        // TaiGu red, TaiGu gold, and at least one sprite for the symbol; fewer entries throw when
        // indexed.
        AttributeList attrList = this.GetAttrList();
        List<GameObject> lstGameObjects = attrList.m_lstGameObj;
        List<UISprite> lstSprite = attrList.m_lstSprite;

        m_Orange = lstGameObjects[0];
        m_Red = lstGameObjects[1];
        m_Gold = lstGameObjects[2];
        m_TaiGuRed = lstGameObjects[3];
        m_TaiGuGold = lstGameObjects[4];
        m_JieYuanSymbol = lstSprite[0];

    }

    public override void Awake()
    {
        InitInspector();
    }


    /// <summary>
    /// 若nQuality = 4表示橙色的，也即Orange
    /// 若nQuality = 5表示红色的，也即Red
    /// 若nQuality = 6表示金色的，也即Gold
    /// </summary>
    public void SetQualityEffect(int nQuality, int nStarCount,int nDepth)
    {
        // A quality other than orange, red or gold leaves all frames as they were, and the TaiGu
        // frames are never changed by this overload.
        if (nQuality == (int)ItemQuality.ORANGE)
        {
            m_Orange.GetComponentInChildren<UISprite>().depth = nDepth;
            m_Orange.SetActive(true);
            m_Red.SetActive(false);
            m_Gold.SetActive(false);
        }
        else if (nQuality == (int)ItemQuality.RED)
        {
            // The red frame carries its sprite on the frame object itself, while the orange and
            // gold frames look theirs up among their children.
            m_Red.GetComponent<UISprite>().depth = nDepth;
            m_Orange.SetActive(false);
            m_Red.SetActive(true);
            m_Gold.SetActive(false);
        }
        else if (nQuality == (int)ItemQuality.GOLD)
        {
            m_Gold.GetComponentInChildren<UISprite>().depth = nDepth;
            m_Orange.SetActive(false);
            m_Red.SetActive(false);
            m_Gold.SetActive(true);
        }
    }

    /// <summary>
    /// 若nQuality = 4表示橙色的，也即Orange
    /// 若nQuality = 5表示红色的，也即Red
    /// 若nQuality = 6表示金色的，也即Gold
    /// </summary>
    public void SetQualityEffect(int quality, bool rmb, int nDepth)
    {
        // Everything is hidden first so at most one frame ends up active for the given quality;
        // the frames' sprites are then looked up among inactive children.
        ClearEffect();
        // TaiGu frames exist only for red and gold, so with rmb set any other quality leaves every
        // frame hidden.
        if (rmb)
        {
            if (quality == (int)ItemQuality.RED)
            {
                m_TaiGuRed.GetComponent<UISprite>().depth = nDepth;
                m_TaiGuRed.SetActive(true);
            }
            else if (quality == (int)ItemQuality.GOLD)
            {
                m_TaiGuGold.GetComponent<UISprite>().depth = nDepth;
                m_TaiGuGold.SetActive(true);
            }
        }
        else
        {
            if (quality == (int)ItemQuality.ORANGE)
            {
                m_Orange.GetComponentInChildren<UISprite>(true).depth = nDepth;
                m_Orange.SetActive(true);
            }
            else if (quality == (int)ItemQuality.RED)
            {
                m_Red.GetComponent<UISprite>().depth = nDepth;
                m_Red.SetActive(true);
            }
            else if (quality == (int)ItemQuality.GOLD)
            {
                m_Gold.GetComponentInChildren<UISprite>(true).depth = nDepth;
                m_Gold.SetActive(true);
            }
            else
                m_Gold.GetComponentInChildren<UISprite>(true).depth = nDepth;
        }
    }

    public void ClearJieYuanSymbol()
    {
        m_JieYuanSymbol.gameObject.SetActive(false);
    }
 
    public void SetJieYuanSymbol(int nType,int nDepth)
    {
        m_JieYuanSymbol.gameObject.SetActive(true);
        m_JieYuanSymbol.depth = nDepth;
        // Types 0 to 2 pick the matching numbered sprite, e.g. type 1 gives JieYuanSymbol_01; any
        // other type hides the symbol again right after it was shown, keeping the new depth.
        switch ( nType )
        {
            case 0:
                m_JieYuanSymbol.spriteName = "JieYuanSymbol_00";
                break;
            case 1:
                m_JieYuanSymbol.spriteName = "JieYuanSymbol_01";
                break;
            case 2:
                m_JieYuanSymbol.spriteName = "JieYuanSymbol_02";
                break;
            default:
                m_JieYuanSymbol.gameObject.SetActive(false);
                break;
        }
    }
    /// <summary>
    /// 清除品质效果
    /// </summary>
    public void ClearEffect()
    {
        // The JieYuan symbol keeps its current visibility.
        m_Orange.SetActive(false);
        m_Red.SetActive(false);
        m_Gold.SetActive(false);
        m_TaiGuRed.SetActive(false);
        m_TaiGuGold.SetActive(false);
    }
}

/*
 * Shows one selectable JieYuan unit row. Awake binds the labels and objects by position.
 * SetJieYuanLevelUpUnit fills the name, quality color and strengthen level from the base and
 * level-up tables and the shared JieYuanData. The other methods later toggle the selection
 * background, the red point and the level text.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Shark;

public class JieYuanLevelUpUnit : ComponentBase
{
    UILabel m_NameLabel = null;
    UILabel m_LevelLabel = null;
    JieYuanItemCtrl m_ItemCtrl = null;

    GameObject m_UnActiveBg = null;
    GameObject m_ActiveBg = null;
    GameObject m_RedPointGo = null;

    bool bSelectState = false;
    /// <summary>
    /// Stored before the table lookups, so CurUnit still returns this unit when a later check ends
    /// the setup early.
    /// </summary>
    GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit m_Unit = null;
    public GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit CurUnit
    {
        get
        {
            return m_Unit;
        }
    }

    JieYuanData JieYuanData
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool.JieYuanData;
        }
    }

    public override void Awake()
    {
        InitInspector();
    }

    /// <summary>
    /// Labels 0 and 1 are name and level. Object 0 hosts the item control, and objects 1 to 3 are
    /// the inactive background, the active background and the red point.
    /// </summary>
    void InitInspector()
    {
        AttributeList mAttrList = GetAttrList();

        List<GameObject> objList = mAttrList.m_lstGameObj;
        List<UILabel> labelList = mAttrList.m_lstLabel;

        m_NameLabel = labelList[0];
        m_LevelLabel = labelList[1];
        m_ItemCtrl = CheckAndAddComp<JieYuanItemCtrl>(objList[0]);

        m_UnActiveBg = objList[1];
        m_ActiveBg = objList[2];
        m_RedPointGo = objList[3];
    }

    /// <summary>
    /// 设置选择界面
    /// </summary>
    public void SetJieYuanLevelUpUnit(GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit vUnit)
    {
        if (vUnit == null)
            return;

        m_Unit = vUnit;

        Tab_JieYuanBase mJieYuanBase = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(vUnit.Id);
        if (mJieYuanBase == null)
            return;

        if (mJieYuanBase.Quality == 1)
        {
            m_NameLabel.text = "[43596b]" + mJieYuanBase.Name;
        }
        else
        {
            m_NameLabel.text = mJieYuanBase.Name;
            UIManager.SetLabelColor(m_NameLabel, ColorManager.ItemQualityColor[mJieYuanBase.Quality]);
        }

        // 获取解援部件强化等级
        int mComponent = mJieYuanBase.Component;
        if (mComponent < (int)EJieYuanComponent.XinBi || mComponent >= (int)EJieYuanComponent.Max)
            return;
        // Component value c reads StrengthenLevel[c - 1], so component 3 reads index 2.
        int mIndex = mComponent - 1;
        if (mIndex < 0 || mIndex >= JieYuanData.StrengthenLevel.Count)
            return;

        int mNowLevel = JieYuanData.StrengthenLevel[mIndex];
        // Level-up rows are keyed component * 1000 + level. For component 3 at level 5, row 3005
        // must exist or the label and item are left unchanged. Row 3006 then decides between the
        // number and the max-level dictionary text.
        if (DataInstance<Tab_JieYuanLevelUp>.Instance.GetDataById(mComponent * 1000 + mNowLevel) == null)
            return;
        if (DataInstance<Tab_JieYuanLevelUp>.Instance.GetDataById(mComponent * 1000 + mNowLevel + 1) != null)
        {
            m_LevelLabel.text = string.Format("[1851A6FF]{0}[-]", mNowLevel);
        }
        else
        {
            m_LevelLabel.text = StrDictionary.GetClientDictionaryString("#{1663028}");
        }

        m_ItemCtrl.ChangeItem(vUnit, true, false);
    }

    public void SetClickState()
    {
        bSelectState = !bSelectState;
        m_ActiveBg.SetActive(bSelectState);
        m_UnActiveBg.SetActive(!bSelectState);
    }

    public void SetRedPoint(bool bShow)
    {
        m_RedPointGo.SetActive(bShow);
    }

    /// <summary>
    /// The number is written first and replaced by the max-level dictionary text when bIsMax is
    /// true, the same display SetJieYuanLevelUpUnit gives.
    /// </summary>
    public void RefreshLevelLabel(int nLevel, bool bIsMax = false)
    {
        m_LevelLabel.text = string.Format("[1851A6FF]{0}[-]", nLevel);
        if (bIsMax)
        {
            m_LevelLabel.text = StrDictionary.GetClientDictionaryString("#{1663028}");
        }
    }
}

/*
 * Strengthening panel for one XingHun item. It shows the item's name, a TeZhiItemCtrl slot with
 * the strengthen level, up to three attribute rows with current value and next-level gain, and the
 * point cost. Awake binds the widgets and listens for panel enable and disable. On enable the
 * panel subscribes to the open event (InitTeZhiQiangHua) and the level-up event (OnTeZhiLevelUp),
 * and on disable it unsubscribes. The strengthen level belongs to the item's Component, and the
 * level-up table is keyed by Component * 1000 + level. UpdateAttr sets m_CurData, which UpdateCost
 * then reads, so they run in that order.
 */
using Shark;
using System;
using System.Collections.Generic;
using UnityEngine;

public class TeZhiQiangHuaUI : ComponentBase
{
    private UILabel m_TeZhiName;
    private TeZhiItemCtrl m_TeZhiItemCtrl;
    private List<UILabel> m_AttrNameList;
    private List<UILabel> m_AttrValueList;
    private List<GameObject> m_ArrowList;
    private List<UILabel> m_NextValueList;
    private List<GameObject> m_EffectRootList;
    private UILabel m_CostLabel;
    private GameObject m_LevelUpBtn;
    private GameObject m_FullLevelObj;
    private GameObject m_CostObj;
    private GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem m_TeZhiItem;
    private Tab_XingHunItemBase m_Data;
    /// <summary>
    /// Level-up row for the current level. It is null when the table has no such row.
    /// </summary>
    private Tab_XingHunTeZhiLevelUp m_CurData;
    private int m_QiangHuaLvl;
    /// <summary>
    /// Written only by UpdateCost, and it gates LevelUpBtnOnClick. It stays false until a cost has
    /// been computed.
    /// </summary>
    private bool m_bIsEnough;
    /// <summary>
    /// Kept so Dispose can remove every button handler.
    /// </summary>
    private AttributeList attrilist;

    /// <summary>
    /// Binds by fixed index. The i-th entries of the name, value, arrow, next-value and effect
    /// lists make up attribute row i. Labels are [0] name, [1-3] names, [4-6] values, [7-9] next
    /// values and [10] cost. Objects are [0] slot, [1] level-up button, [2] full-level mark, [3]
    /// cost group, [4-6] arrows and [7-9] effect roots. Buttons are [0] level up and [1] close.
    /// </summary>
    private void InitInspector()
    {
        attrilist = rootTransform.GetComponent<AttributeList>();
        if (attrilist == null)
        {
            Debug.LogError(rootObj.name + "缺失 AttributeList");
            return;
        }
        List<GameObject> gameobjlist = attrilist.m_lstGameObj;
        List<UILabel> labellist = attrilist.m_lstLabel;

        m_TeZhiName = labellist[0];
        m_TeZhiItemCtrl = CheckAndAddComp<TeZhiItemCtrl>(gameobjlist[0]);

        m_AttrNameList = new List<UILabel>();
        m_AttrNameList.Add(labellist[1]);
        m_AttrNameList.Add(labellist[2]);
        m_AttrNameList.Add(labellist[3]);

        m_AttrValueList = new List<UILabel>();
        m_AttrValueList.Add(labellist[4]);
        m_AttrValueList.Add(labellist[5]);
        m_AttrValueList.Add(labellist[6]);

        m_ArrowList = new List<GameObject>();
        m_ArrowList.Add(gameobjlist[4]);
        m_ArrowList.Add(gameobjlist[5]);
        m_ArrowList.Add(gameobjlist[6]);

        m_NextValueList = new List<UILabel>();
        m_NextValueList.Add(labellist[7]);
        m_NextValueList.Add(labellist[8]);
        m_NextValueList.Add(labellist[9]);

        m_EffectRootList = new List<GameObject>();
        m_EffectRootList.Add(gameobjlist[7]);
        m_EffectRootList.Add(gameobjlist[8]);
        m_EffectRootList.Add(gameobjlist[9]);

        m_CostLabel = labellist[10];
        m_LevelUpBtn = gameobjlist[1];
        m_FullLevelObj = gameobjlist[2];
        m_CostObj = gameobjlist[3];

        ixlavo.hotfix.Utils.RegistButtonOnClickEnvent(attrilist.m_lstUIButton[0], new EventDelegate.Callback(LevelUpBtnOnClick));
        ixlavo.hotfix.Utils.RegistButtonOnClickEnvent(attrilist.m_lstUIButton[1], new EventDelegate.Callback(CloseUIBtnOnClick));
    }
    /// <summary>
    /// Calls HandleOnEnable with the panel's own name, which subscribes the data events at once as
    /// if this panel's enable event had arrived.
    /// </summary>
    public override void Awake()
    {
        InitInspector();
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.EUNITY_EVENT_GAME_PANEL_ONENABLE, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.EUNITY_EVENT_GAME_PANEL_ONDISABLE, HandleOnDisable);
    }
    /// <summary>
    /// Panel events are broadcast for every panel, so names that IsEqualObjName rejects are
    /// ignored.
    /// </summary>
    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.RegisterEvent<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem>(EEventType.EFTEN_XINGHUN_NOTIFY_QIANGHUA, InitTeZhiQiangHua);
        CEventManager.Instance.RegisterEvent<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiStrengthenData>(EEventType.EFTEN_XINGHUN_NOTIFY_LEVELUP, OnTeZhiLevelUp);
    }

    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.UnRegisterEvent<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem>(EEventType.EFTEN_XINGHUN_NOTIFY_QIANGHUA, InitTeZhiQiangHua);
        CEventManager.Instance.UnRegisterEvent<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiStrengthenData>(EEventType.EFTEN_XINGHUN_NOTIFY_LEVELUP, OnTeZhiLevelUp);
    }
    /// <summary>
    /// Unsubscribes the data events first, then the panel events, then removes the handlers from
    /// every bound button.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.EUNITY_EVENT_GAME_PANEL_ONENABLE, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.EUNITY_EVENT_GAME_PANEL_ONDISABLE, HandleOnDisable);

        m_TeZhiName = null;
        m_TeZhiItemCtrl = null;

        m_AttrNameList = null;
        m_AttrValueList = null;
        m_ArrowList = null;
        m_NextValueList = null;
        m_EffectRootList = null;

        m_CostLabel = null;
        m_LevelUpBtn = null;
        m_FullLevelObj = null;
        m_CostObj = null;

        for (int i = 0; i < attrilist.m_lstUIButton.Count; i++)
        {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(attrilist.m_lstUIButton[i]);
        }
    }

    /// <summary>
    /// Returns at once if the widgets were never bound. The level defaults to 0 when XingHunData
    /// has no strengthen data for the item's Component. The slot is filled by id only, so it shows
    /// no instance markers.
    /// </summary>
    private void InitTeZhiQiangHua(GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem vItem)
    {
        if (null == m_TeZhiName)
        {
            return;
        }
        m_TeZhiItem = vItem;
        m_Data = DataInstance<Tab_XingHunItemBase>.Instance.GetDataById(vItem.Id);
        if (null == m_Data)
        {
            return;
        }
        m_TeZhiName.text = m_Data.Name;
        m_TeZhiItemCtrl.ChangeItem(m_Data.Id, false, false);
        m_QiangHuaLvl = 0;
        GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiStrengthenData strengthenData = GameManager.gameManager.PlayerDataPool.XingHunData.GetTeZhiStrengthenDataByComponent(m_Data.Component);
        if (null != strengthenData)
        {
            m_QiangHuaLvl = strengthenData.Level;
        }
        m_TeZhiItemCtrl.SetLevelLabel("Lv." + m_QiangHuaLvl);
        UpdateAttr();
        UpdateCost();
    }

    /// <summary>
    /// Takes the new level from the event and redraws the rows and cost. It then plays the effect
    /// on all three effect roots, including those of hidden rows.
    /// </summary>
    private void OnTeZhiLevelUp(GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiStrengthenData vStrengthData)
    {
        if (null == m_TeZhiItemCtrl)
        {
            return;
        }
        m_QiangHuaLvl = vStrengthData.Level;
        m_TeZhiItemCtrl.SetLevelLabel("Lv." + m_QiangHuaLvl);
        UpdateAttr();
        UpdateCost();

        for (int i = 0; i < m_EffectRootList.Count; i++)
        {
            EffectManager.Instance.CreateEffect("UIEffect/BG_ui_huoyuedu_shuxingtisheng_01", m_EffectRootList[i], 0, "BG_ui_huoyuedu_shuxingtisheng_01", 1000);
        }
        
    }


    /// <summary>
    /// Component 3 at level 5 reads row 3005 for now and row 3006 for next. A missing current row
    /// returns with every widget unchanged and leaves m_CurData null. Both buttons are hidden first
    /// so that exactly one state shows afterwards.
    /// </summary>
    public void UpdateAttr()
    {
        //下面代码是显示升级前后对比的变化
        m_CurData = DataInstance<Tab_XingHunTeZhiLevelUp>.Instance.GetDataById(m_Data.Component * 1000 + m_QiangHuaLvl);
        if (null == m_CurData)
        {
            return;
        }
        Tab_XingHunTeZhiLevelUp newData = DataInstance<Tab_XingHunTeZhiLevelUp>.Instance.GetDataById(m_Data.Component * 1000 + m_QiangHuaLvl + 1);
        m_LevelUpBtn.SetActive(false);
        m_FullLevelObj.SetActive(false);

        // At MaxLevel the panel shows the full-level mark and plain values with no arrow or next
        // value.
        if (m_QiangHuaLvl >= m_Data.MaxLevel)
        {
            //已满级
            m_CostObj.SetActive(false);
            m_FullLevelObj.SetActive(true);
            for (int i = 0; i < m_CurData.AttrIdList.Count; i++)
            {
                int attrId = m_CurData.AttrIdList[i];
                int attrValue = m_CurData.AttrValueList[i];
                // An id of -1 marks an empty row, and only its name label is hidden.
                if (attrId != -1)
                {
                    m_AttrNameList[i].gameObject.SetActive(true);
                    m_AttrNameList[i].text = UITool.GetFormatAttrName(attrId) + ":";
                    m_AttrValueList[i].text = UIManager.GetAttrValueTxt(attrValue, (EPropertyType)attrId, 0);
                    m_ArrowList[i].SetActive(false);
                    m_NextValueList[i].text = string.Empty;
                }
                else
                {
                    m_AttrNameList[i].gameObject.SetActive(false);
                }
            }
            return;
        }
        m_CostObj.SetActive(true);
        m_LevelUpBtn.SetActive(true);
        // Below MaxLevel the next-level row is read without a null check, so the table needs a row
        // for every level up to MaxLevel.
        for (int i = 0; i < m_CurData.AttrIdList.Count; i++)
        {
            int attrId = m_CurData.AttrIdList[i];
            int attrValue = m_CurData.AttrValueList[i];
            if(m_QiangHuaLvl == 0)
            {
                //0级特殊处理
                attrValue = m_CurData.AttrValueList[i];
            }
            int newAttrValue = newData.AttrValueList[i];
            if (attrId != -1)
            {
                m_AttrNameList[i].gameObject.SetActive(true);
                m_AttrNameList[i].gameObject.SetActive(true);
                m_AttrNameList[i].text = UITool.GetFormatAttrName(attrId) + ":";
                m_AttrValueList[i].text = UIManager.GetAttrValueTxt(attrValue, (EPropertyType)attrId, 0);
                m_ArrowList[i].SetActive(true);
                // Shows the gain instead of the new total. A current value of 100 and a next value
                // of 150 give "+" followed by the formatted 50.
                m_NextValueList[i].text = "+" + UIManager.GetAttrValueTxt(newAttrValue - attrValue, (EPropertyType)attrId, 0);
            }
            else
            {
                m_AttrNameList[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Compares the row's cost with the player's points and writes "points/cost". When points are
    /// short, say 30 against 50, the points part uses a different color tag. It also runs at full
    /// level, where the cost group is hidden.
    /// </summary>
    private void UpdateCost()
    {
        if (null != m_CurData)
        {
            if (m_CurData.MoneyCost <= GameManager.gameManager.PlayerDataPool.XingHunData.TeZhiPoint)
            {
                m_bIsEnough = true;
                m_CostLabel.text = "[1851A6]" + GameManager.gameManager.PlayerDataPool.XingHunData.TeZhiPoint + "/" + m_CurData.MoneyCost;
            }
            else
            {
                m_bIsEnough = false;
                m_CostLabel.text = "[ff0000]" + GameManager.gameManager.PlayerDataPool.XingHunData.TeZhiPoint + "[1851A6]/" + m_CurData.MoneyCost;
            }
        }
    }

    /// <summary>
    /// With too few points a message tip shows and no request is sent. Otherwise strengthening is
    /// requested by Guid, and the redraw comes back through OnTeZhiLevelUp.
    /// </summary>
    public void LevelUpBtnOnClick()
    {
        if (!m_bIsEnough)
        {
            MessageTipManager.ShowTips(1662483);
            return;
        }

        GameManager.gameManager.PlayerDataPool.XingHunData.TeZhiStrengthen(m_TeZhiItem.Guid);
    }

    public void CloseUIBtnOnClick()
    {
        UIManager.CloseUI(430);
    }
}

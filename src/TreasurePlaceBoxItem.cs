/*
 * Drives one treasure box on the current layer: its box model, connecting line, gift frame, up to
 * two reward items and a status label. InitItem hides every state object and then shows one of
 * three states. The state comes from comparing the accumulated score with the box's target and
 * from testing its claim bits in the current layer's mission flag word. Clicking the box opens the
 * reward pop-up and hands it the award row through the TipsTreasusrePlace event, but only for a
 * reached, unclaimed box. UpdateItem replays InitItem with the stored row.
 */
using System.Collections.Generic;
using UnityEngine;
using Shark;
using Games.LogicObj;
using Games.Item;

public class TreasurePlaceBoxItem:ComponentBase
{
    private GameObject m_Box_Normal;       //可以开的宝箱模型
    private GameObject m_Box_NoOpen;      //不能开的宝箱模型
    private GameObject m_Box_Done;       //开启了的宝箱
    private GameObject m_DoneIcon;       //开启后的对钩
    private GameObject m_GiftBg_Open;    //奖励物品可选的背景框
    private GameObject m_GiftBg_NoOpen;  //奖励物品不可选的背景框
    private UIGrid m_GiftGrid;
    private GameObject m_OrObj;      //奖励中的或
    private UILabel m_MissionLimit;      //任务达成提示

    private GameObject m_OpenLine;       //开启的连线
    private GameObject m_NoOpenLine;     //未开启的连线
    private GameObject m_DoneEffect;     //点亮后的特效

    private Tab_CangBaoHuiAward m_Data;
    private bool m_bIsDouble = false;

    public override void Awake()
    {
        InitAttrbutes();
    }

    private void InitAttrbutes()
    {
        // Attribute list slots: 0 to 2 are the box models, 3 the tick, 4 and 5 the gift frames, 6
        // the gift grid, 7 the "or" marker, 8 the label, 9 and 10 the lines, 11 the effect
        // template and 12 the click area.
        List<GameObject> vObjs = rootTransform.GetComponent<AttributeList>().m_lstGameObj;
        m_Box_Normal = vObjs[0];
        m_Box_NoOpen = vObjs[1];
        m_Box_Done = vObjs[2];
        m_DoneIcon = vObjs[3];
        m_GiftBg_Open = vObjs[4];
        m_GiftBg_NoOpen = vObjs[5];
        m_GiftGrid = vObjs[6].GetComponent<UIGrid>();
        m_OrObj = vObjs[7];
        m_MissionLimit = vObjs[8].GetComponent<UILabel>();
        m_OpenLine = vObjs[9];
        m_NoOpenLine = vObjs[10];
        m_DoneEffect = vObjs[11];
        vObjs[12].GetComponent<UIButton>().onClick.Add(new EventDelegate(ItemBtnOnClick));
    }

    //初始化
    public void InitItem(Tab_CangBaoHuiAward vData)
    {
        m_Data = vData;                                 //宝箱数据  
        m_Box_Normal.SetActive(false);              //主箱子可以开启状态
        m_Box_Done.SetActive(false);                //已开启
        m_Box_NoOpen.SetActive(false);              //不能开启状态
        m_DoneIcon.SetActive(false);
        m_GiftBg_Open.SetActive(false);
        m_GiftBg_NoOpen.SetActive(false);
        m_OpenLine.SetActive(false);
        m_NoOpenLine.SetActive(false);

        // Adds one copy of the effect template under the openable box. After that the box has two
        // children, so later InitItem calls add no more.
        if (m_Box_Normal.transform.childCount == 1)
        {
            NGUITools.AddChild(m_Box_Normal, m_DoneEffect);
        }

        // The three states are exclusive: reached and claimed, reached and unclaimed, or not
        // reached. Every state object was switched off above, so only one set shows.
        if (IsPointEnough())        //已达成
        {
            if (IsHaveGot())        //已领取
            {                
                m_GiftBg_Open.SetActive(true);
                m_Box_Done.SetActive(true);
                m_DoneIcon.SetActive(true);
                m_OpenLine.SetActive(true);
                m_MissionLimit.text = string.Empty;
            }
            else
            {
                m_GiftBg_Open.SetActive(true);
                m_Box_Normal.SetActive(true);
                m_OpenLine.SetActive(true);
                m_MissionLimit.text = StrDictionary.GetSimpleString(1662053);
            }
        }
        else//未达成
        {
            m_GiftBg_NoOpen.SetActive(true);
            m_NoOpenLine.SetActive(true);
            m_Box_NoOpen.SetActive(true);
            m_MissionLimit.text = StrDictionary.GetSimpleString(1662054) + m_Data.TargetPoint + StrDictionary.GetSimpleString(1662055);
        }

        //显示奖品
        Tab_BonusByStage TabBonus = DataInstance<Tab_BonusByStage>.Instance.GetDataById(m_Data.BounuID);
        // ItemIDList and ItemNumList are read at indexes 0 and 1, so each needs at least two
        // entries; an id of -1 marks an empty slot.
        if (TabBonus != null)
        {
            //单个奖励的时候，把或关闭
            if (TabBonus.ItemIDList[1] == -1)
            {
                m_OrObj.SetActive(false);
            }
            else
            {
                m_OrObj.SetActive(true);
            }

            //显示奖励道具
            for (int i = 0; i < 2; i++)
            {
                int vBid = TabBonus.ItemIDList[i];
                int vBcount = TabBonus.ItemNumList[i];
                //判断是否有道具
                if (vBid != -1)
                {
                    CItem vItem = new CItem();
                    vItem.ItemId = vBid;
                    vItem.ItemCount = vBcount;
                    vItem.BindFlag = true;
                    // Grid child i shows reward i. An empty slot is hidden instead, and Reposition
                    // then closes the gap.
                    UIItemCtrl vItemCtrl = CheckAndAddComp<UIItemCtrl>(m_GiftGrid.transform.GetChild(i).gameObject);
                    vItemCtrl.ChangeItem(vItem);
                    vItemCtrl.SetShowGetWay(false);
                    vItemCtrl.m_ShowGetPath = false;
                }
                else
                {
                    m_GiftGrid.transform.GetChild(i).gameObject.SetActive(false);
                }
            }

            m_GiftGrid.Reposition();
        }
    }

    public void UpdateItem()
    {
        // Does nothing until InitItem has stored a row.
        if (m_Data != null)
        {
            InitItem(m_Data);
        }
    }

    private bool IsPointEnough()
    {
        bool vBResult = false;
        // The box is reached when the CangbaohuiJiFen mission value is at least the target, e.g.
        // 120 points against a target of 100.
        int vBoxPoint = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.CangbaohuiJiFen);
        if (vBoxPoint >= m_Data.TargetPoint)
        {
            vBResult = true;
        }
        return vBResult;
    }

    private bool IsHaveGot()
    {
        // A box counts as claimed when either of its two adjacent bits, GetIndex or GetIndex + 1,
        // is set.
        bool TowGet = GetTreasureRecord(m_Data.GetIndex);
        bool ThreeGet = GetTreasureRecord(m_Data.GetIndex + 1);
        return TowGet | ThreeGet;
    }

    /// <summary>
    /// 获取宝箱掉落标记
    /// </summary>
    public bool GetTreasureRecord(int Index)
    {
        // Reads the current layer, maps it to that layer's flag word and tests bit Index. For
        // example, flag 5 (binary 101) with Index 2 gives 5 & 4 = 4, so true, while Index 1 gives
        // 0, so false.
        int Layer = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.ActCang);
        int vBoxFlag = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(GetLayerState(Layer));
        int resuletFlag = 0x00;
        resuletFlag = vBoxFlag & (1 << Index);
        if (resuletFlag == 0x00)
        {
            return false;
        }
        return true;
    }

    //获取当前层的宝箱掉落情况
    public EMissionDataId GetLayerState(int nLayer)
    {
        // Layers outside 0 to 3 keep the DiKey default.
        EMissionDataId m_KeyId = EMissionDataId.DiKey;
        switch (nLayer)
        {
            //0-西荒，1-大漠，2-南疆，3-瀚海            
            case 0:
            {
                m_KeyId = EMissionDataId.CangHuiQuU;
            }
            break;
            case 1:
            {
                m_KeyId = EMissionDataId.CangHuiM;
            }
            break;
            case 2:
            {
                m_KeyId = EMissionDataId.CangHuiNan;
            }
            break;
            case 3:
            {
                m_KeyId = EMissionDataId.CangHuiHanhai;
            }
            break;
        }
        return m_KeyId;
    }

    public void ItemBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        // A box that is not reached shows a tip with its target score, and a claimed box does
        // nothing. Only a reached, unclaimed box opens the pop-up, and the row is fired to it from
        // the open callback once the window is shown.
        if (IsPointEnough())
        {
            if (IsHaveGot())
            {
                return;
            }
            else
            {
                //弹出一个小窗口，显示物品信息
                UIManager.ShowUI(EUIID.TreasurePlaceGetBox, (bSync, vParam) =>
                {
                    //传数据过去
                    CEventManager.Instance.FireEvent<Tab_CangBaoHuiAward>(EEventType.TipsTreasusrePlace, m_Data);
                });
            }
        }
        else
        {
            MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{160012}", m_Data.TargetPoint));
        }
    }

    public override void Dispose()
    {
        // Clears the click handler that InitAttrbutes added to slot 12; the gift item buttons are
        // wired by the panel.
        rootTransform.GetComponent<AttributeList>().m_lstGameObj[12].GetComponent<UIButton>().onClick.Clear();
        m_Box_Normal = null;
        m_Box_NoOpen = null;
        m_Box_Done = null;
        m_DoneIcon = null;
        m_GiftBg_Open = null;
        m_GiftBg_NoOpen = null;
        m_GiftGrid = null;
        m_OrObj = null;
        m_MissionLimit = null;
        m_OpenLine = null;
        m_NoOpenLine = null;
        m_DoneEffect = null;
    }
}

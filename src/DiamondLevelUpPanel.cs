/*
 * Shows a gem upgrade panel. The left side holds the current gem and its attributes; unless the
 * gem is at max level, the right side holds the next gem (id + 1), its attributes and the cost.
 * The upgrade button checks the slot and the money, then sends a level-up request. The server
 * reply arrives as an event; when it matches this panel's equip point and slot, SetDiamondInfo
 * redraws with the new id and an effect plays. The reply listener is registered on enable and
 * removed on disable or Dispose.
 */
using UnityEngine;
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Item;
using Shark;
using System.Text;
using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

public class DiamondLevelUpPanel : ComponentBase
{
    //左边部分
    public UIItemCtrl m_leftItemCtrl;
    public UIGrid m_leftGrid;

    //满级部分
    public GameObject m_fullLevelContainer;

    //未满级部分
    public GameObject m_notFullLevelContainer;

    //右边部分
    public UIItemCtrl m_rightItemCtrl;
    public UIGrid m_rightGrid;
    public UISprite m_goldIcon;
    public UILabel m_goldNumLabel;
    public GameObject m_moneyContainer;
    public GameObject m_levelUpBtn;

    /// <summary>
    /// Current gem row; its MoneyConsume is the upgrade cost.
    /// </summary>
    private Tab_DiamondBase m_leftDiamondBase;
    /// <summary>
    /// Next-level row; it is null at max level, which makes the upgrade click do nothing.
    /// </summary>
    private Tab_DiamondBase m_rightDiamondBase;

    public CItem m_equipInfo;                               //当前镶嵌石所在装备的info(viewMainPanel   传过来的)

    /// <summary>
    /// Slot index on the equipment; used in the unlock check, in the request, and to filter server
    /// replies.
    /// </summary>
    public int SlotIndex { get; set; }

    public int DiamondId { get; set; }

    public override void Awake()
    {
        SetAttributes();
        // Called with the root's own name so the reply listener is registered at creation, through
        // the same path later enable events take.
        HandleOnEnable(this.rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.EVENT_EnableUI, this.HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.EVENT_DisableUI, this.HandleOnDisable);
    }

    private void SetAttributes()
    {
        // Reads the AttributeList in fixed order, indices 0 to 10; index 10 is used only to hook
        // up the close button.
        AttributeList attList = this.rootObj.GetComponent<AttributeList>();
        this.m_leftItemCtrl = CheckAndAddComp<UIItemCtrl>(attList.m_lstGameObj[0]);
        this.m_leftGrid = attList.m_lstGameObj[1].GetComponent<UIGrid>();
        this.m_fullLevelContainer = attList.m_lstGameObj[2];
        this.m_notFullLevelContainer = attList.m_lstGameObj[3];
        this.m_rightItemCtrl = CheckAndAddComp<UIItemCtrl>(attList.m_lstGameObj[4]);
        this.m_rightGrid = attList.m_lstGameObj[5].GetComponent<UIGrid>();
        this.m_goldIcon = attList.m_lstGameObj[6].GetComponent<UISprite>();
        this.m_goldNumLabel = attList.m_lstGameObj[7].GetComponent<UILabel>();
        this.m_moneyContainer = attList.m_lstGameObj[8];
        this.m_levelUpBtn = attList.m_lstGameObj[9];
        attList.m_lstGameObj[10].GetComponent<UIButton>().onClick.Add(new EventDelegate(this.CloseBtnOnClick));
        this.m_levelUpBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(this.LevelUpBtnOnClick));
    }


    public void Init(CItem vEquip, int nEquipPoint, int nSlotIndex, int nCurDiamondId)
    {
        // The equipment is kept for the unlock check and for computing the equip point when
        // sending requests and matching replies.
        m_equipInfo = vEquip;
        SlotIndex = nSlotIndex;
        SetDiamondInfo(nCurDiamondId);
    }

    private void SetDiamondInfo(int nCurDiamondId)
    {
        // DiamondId is set before the table lookup, so it holds the new id even when the row is
        // missing and the method returns early.
        DiamondId = nCurDiamondId;
        Tab_DiamondBase diamondBase = DataInstance<Tab_DiamondBase>.Instance.GetDataById(nCurDiamondId);
        if (diamondBase == null)
            return;
        m_leftDiamondBase = diamondBase;
        CItem itemInfo = new CItem();
        itemInfo.ItemId = nCurDiamondId;
        this.m_leftItemCtrl.ChangeItem(itemInfo);
        this.m_leftItemCtrl.SetShowGetWay(false);

        InitGridProperty(this.m_leftGrid, diamondBase, false);

        //判断是否为最大级别  最大级别则  显示满级界面  否则显示不满级界面
        if (InlayData.IsDiamondMaxLevel(diamondBase))
        {
            this.m_fullLevelContainer.SetActive(true);
            this.m_notFullLevelContainer.SetActive(false);
            this.m_moneyContainer.SetActive(false);
            this.m_levelUpBtn.SetActive(false);
            m_rightDiamondBase = null;
        }
        else
        {
            //未满级部分
            this.m_fullLevelContainer.SetActive(false);
            this.m_notFullLevelContainer.SetActive(true);
            this.m_levelUpBtn.SetActive(true);
            this.m_moneyContainer.SetActive(true);
            // The cost shown is the current gem's MoneyConsume, not the next level's.
            this.m_goldNumLabel.text = m_leftDiamondBase.MoneyConsume.ToString();

            // The next level is the next row id, so gem 30105 upgrades to 30106.
            diamondBase = DataInstance<Tab_DiamondBase>.Instance.GetDataById(nCurDiamondId + 1);

            if (diamondBase == null)
                return;
            m_rightDiamondBase = diamondBase;
            InitGridProperty(this.m_rightGrid, diamondBase, true);

            // The colour shows whether the YuanBao balance reaches the cost; the same comparison
            // gates the upgrade click.
            UIManager.SetLabelColorByEnough(this.m_goldNumLabel, GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao() >= this.m_leftDiamondBase.MoneyConsume);
            itemInfo = new CItem();
            itemInfo.ItemId = nCurDiamondId + 1;
            this.m_rightItemCtrl.ChangeItem(itemInfo);
            this.m_rightItemCtrl.SetShowGetWay(false);
        }
    }

    private void InitGridProperty(UIGrid vGrid, Tab_DiamondBase vDiamondBase, bool bIsRight)
    {
        //隐藏之前的内容
        int nChildCount = vGrid.transform.childCount;
        // Children from an earlier call are hidden first, so attributes the new gem lacks
        // disappear.
        for (int i = 0; i < nChildCount; i++)
        {
            vGrid.transform.GetChild(i).gameObject.SetActive(false);
        }

        bool bIsNewProperty = false;//记录属性是否为右边独有的属性，只将右边独有的属性标红（需求变更2015/9/26）
        Tab_DiamondBase leftDiamondBase = null;
        // For the right grid, the previous row (Id - 1) serves as the comparison, so only
        // attributes new to the next level are flagged.
        if (bIsRight)
            leftDiamondBase = DataInstance<Tab_DiamondBase>.Instance.GetDataById(vDiamondBase.Id - 1);
        //显示属性列表
        for (int i = 0; i < vDiamondBase.AttributeIDList.Count; i++)
        {
            if (vDiamondBase.AttributeIDList[i] != -1)
            {
                if (bIsRight)
                    bIsNewProperty = !IsExistInLeftGrid(vDiamondBase.AttributeIDList[i], leftDiamondBase);
                // Attribute i fills grid child i, so the grid needs as many children as the
                // attribute list has entries; -1 entries leave their child hidden.
                GameManager.gameManager.PlayerDataPool.InlayData.InitOnePropertyLine(vGrid.GetChild(i), vDiamondBase.AttributeIDList[i], vDiamondBase.AttributeValueList[i], bIsNewProperty);
            }
        }
    }

    /// <summary>
    /// 右边的镶嵌石属性在左边镶嵌石属性中是否存在
    /// </summary>
    /// <param name="nRightPropertyId"></param>
    /// <param name="vLeftDiamondBase"></param>
    /// <returns></returns>
    private bool IsExistInLeftGrid(int nRightPropertyId, Tab_DiamondBase vLeftDiamondBase)
    {
        // Linear search over the left gem's attributes, ignoring -1 entries.
        for (int i = 0; i < vLeftDiamondBase.AttributeIDList.Count; i++)
        {
            if (vLeftDiamondBase.AttributeIDList[i] != -1 && nRightPropertyId == vLeftDiamondBase.AttributeIDList[i])
                return true;
        }
        return false;
    }



    public void CloseBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        // The panel is deactivated only after the close animation calls back.
        UIAnimationUtil.CommonCloseUI(this.rootObj, new EventDelegate.Callback(this.OnCloseFinished));
    }

    private void OnCloseFinished()
    {
        this.rootObj.SetActive(false);
    }

    /// <summary>
    /// Checks run in order: nothing happens at max level, tip 1611 shows if the slot is locked, and
    /// tip 3103 shows if YuanBao is below the cost. Only then is the request sent. The display does
    /// not change here; it updates when the reply event arrives.
    /// </summary>
    public void LevelUpBtnOnClick()
    {
        if (m_rightDiamondBase == null)
            return;
        bool bSlotUnLocked = InlayData.IsSlotUnLock(m_equipInfo, m_equipInfo.GetEquipAttrTab.Component, SlotIndex);
        if (!bSlotUnLocked)
        {
            MessageTipManager.ShowTips(1611);
            return;
        }
        if (GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao() < m_leftDiamondBase.MoneyConsume)
        {
            MessageTipManager.ShowTips(3103);

            return;
        }
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_DiamondLevelUp_Ask rightDiamond = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_DiamondLevelUp_Ask();
        rightDiamond.curDiamondId = DiamondId;
        // The equip point is derived from the stored equipment, the same way the reply is matched.
        rightDiamond.equipPoint = GameManager.gameManager.PlayerDataPool.InlayData.AdjustEquipPoint(m_equipInfo);
        rightDiamond.slotIndex = SlotIndex;
        Shark.NetworkSystem.Instance.SendMessage(rightDiamond);
    }

    //更新镶嵌石的升级（服务器返回）
    private void UpdateDiamondLevelUp(GC_DispatchEventList.GC_SearchFriend_Ret.GC_DiamondLevelUp_Ret vMsg)
    {
        // Replies for other equip points or other slots are ignored.
        if (vMsg.equipPoint == GameManager.gameManager.PlayerDataPool.InlayData.AdjustEquipPoint(m_equipInfo) && vMsg.slotIndex == this.SlotIndex)
        {
            // The new id becomes the left gem, and its next level becomes the right.
            SetDiamondInfo(vMsg.curDiamondId);
            //播放特效
            string strEffectName = "BG_UI_baoshi_fang_sao_up";
            StringBuilder sb = new StringBuilder();
            sb.Append("UIEffect/").Append(strEffectName);
            // The effect is loaded from "UIEffect/" plus the name and attached to the right item.
            EffectManager.Instance.CreateEffect(sb.ToString(), this.m_rightItemCtrl.rootObj, 0, strEffectName, 2000);
            GameManager.gameManager.SoundManager.PlaySoundEffect(22037);
            sb = null;
        }
    }

    private void SetMoney()
    {
    }

    private void HandleOnEnable(string str)
    {
        // The name check limits handling to enable events for this panel's root.
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.RegisterEvent<GC_DiamondLevelUp_Ret>(EEventType.SCE_DIAMONDLEVELUP, UpdateDiamondLevelUp);
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.UnRegisterEvent<GC_DiamondLevelUp_Ret>(EEventType.SCE_DIAMONDLEVELUP, UpdateDiamondLevelUp);
    }

    public override void Dispose()
    {
        // Removes the reply listener first, then the enable and disable listeners registered in
        // Awake.
        HandleOnDisable(this.rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.EVENT_EnableUI, this.HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.EVENT_DisableUI, this.HandleOnDisable);
    }
}

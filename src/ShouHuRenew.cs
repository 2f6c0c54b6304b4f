/*
 * A renewal window for one item: it shows the item and two renewal prices from its ShouHu table
 * row, with one button for each currency. The item arrives through the ShouHuRenew event, which is
 * subscribed only while the window has focus; gaining focus also closes the equipment option and
 * bag windows. Init stores the item, and both renew buttons later send its id with a flag that
 * selects the currency.
 */
using UnityEngine;
using System.Collections.Generic;
using Shark;
using Games.Item;
using Games.GlobeDefine;

public class ShouHuRenew : ComponentBase
{
    public UIItemCtrl m_ItemCtrl;
    public UILabel m_YuanBaoLabel;
    public UILabel m_BindYuanBaoLabel;
    public GameObject m_Effect;
    public GameObject m_Icon1;
    public GameObject m_Icon2;
    public GameObject m_BtnInfo;
    public GameObject m_CloseBtn; 
    private CItem m_Item;
	public override void Awake()
	{
		// The attribute list must hold at least eight game objects in this order.
		List<GameObject> obj = GetAttrList().m_lstGameObj;
		m_ItemCtrl = CheckAndAddComp<UIItemCtrl>(obj[0]);	// 道具
		m_YuanBaoLabel = obj[1].GetComponent<UILabel>();
        m_BindYuanBaoLabel = obj[2].GetComponent<UILabel>();
		m_Effect = obj[3];
        m_Icon1 = obj[4];
        m_Icon2 = obj[5];
		m_BtnInfo = obj[6];
        m_CloseBtn = obj[7];
        // The click targets are the Bg children under named button nodes, not the button nodes
        // themselves.
        UIEventListener.Get(m_BtnInfo.transform.Find("BindYuanBaoBtn/Bg").gameObject).onClick = OnClickBindYuanBaoRenew;
        UIEventListener.Get(m_BtnInfo.transform.Find("YuanBaoBtn/Bg").gameObject).onClick = OnClickYuanBaoRenew;
        UIEventListener.Get(m_CloseBtn).onClick = OnClickClose;

		
		// Runs the focus handler once on creation, so the window subscribes to ShouHuRenew at
		// once.
		HandleOnEnable(rootObj.name);
		CEventManager.Instance.RegisterEvent<string>(EEventType.OnWindowFocus, HandleOnEnable);
		CEventManager.Instance.RegisterEvent<string>(EEventType.LostFocus, HandleOnDisable);
	}
	public void HandleOnEnable(string str)
	{
		if(!IsEqualObjName(str))
			return;
		UIManager.CloseUI(UIInfo.EquipFunctionOptUI);
        UIManager.CloseUI(UIInfo.BagUI);
        // Each time this window gains focus, it clears the guild-warehouse flag in the shared
        // player data pool.
        GameManager.gameManager.PlayerDataPool.IsGetEquipByGuildWarehouse = false;
        CEventManager.Instance.RegisterEvent<CItem>(EEventType.ShouHuRenew, Init);
    }
	public void HandleOnDisable(string str)
	{
		if(!IsEqualObjName(str))
			return;
		CEventManager.Instance.UnRegisterEvent<CItem>(EEventType.ShouHuRenew, Init);
    }
	public override void Dispose()
	{
		HandleOnDisable(rootObj.name);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnWindowFocus, HandleOnEnable);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.LostFocus, HandleOnDisable);
	}
    
    public void Init(CItem vCItem)
    {
        // The item is stored before the table lookup, so the renew buttons send this id even when
        // no row exists.
        m_Item = vCItem;
        Tab_ShouHuBase Base = DataInstance<Tab_ShouHuBase>.Instance.GetDataById(vCItem.ItemId);
        if (Base != null)
        {
            m_ItemCtrl.ChangeItem(vCItem);
        }
        // A new effect is created on each Init call.
        SetEffect();
        //如果是黑旗幡和白旗幡,则加载特殊的icon
        if (vCItem.ItemId == 110010043 || vCItem.ItemId == 110010053)
        {
            // Two specific item ids turn on the first icon and every other item turns on the
            // second, so exactly one icon is active afterwards.
            m_Icon1.SetActive(true);
            m_Icon2.SetActive(false);
        }
        else
        {
            m_Icon1.SetActive(false);
            m_Icon2.SetActive(true);
        }
        // Without a row, the price labels and buttons stay as an earlier call left them.
        if (Base == null)
        {
            return;
        }
        m_YuanBaoLabel.text = Base.RenewNeedYuanBao.ToString();
        m_BindYuanBaoLabel.text = Base.RenewNeedBindYuanBao.ToString();
        // A negative price hides that currency's button.
        if (Base.RenewNeedYuanBao < 0)
        {
            m_BtnInfo.transform.Find("YuanBaoBtn").gameObject.SetActive(false);
        }
        if (Base.RenewNeedBindYuanBao < 0)
        {
            m_BtnInfo.transform.Find("BindYuanBaoBtn").gameObject.SetActive(false);
        }
        // Repositions the grid so the buttons that are still shown close up any gap.
        m_BtnInfo.GetComponent<UIGrid>().Reposition();
    }
    /// <summary>
    /// Sends the renewal request with IsYuanBao true; m_Item must already be set by Init.
    /// </summary>
    public void OnClickYuanBaoRenew(GameObject m_Go)
    {
        #region 续费元宝道具收购支持发送
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_RenewShouHu_Ask msg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RenewShouHu_Ask();
        msg.ItemId = m_Item.ItemId;
        msg.IsYuanBao = true;
        NetworkSystem.Instance.SendMessage(msg);

        #endregion

    }
    /// <summary>
    /// Same request as the other button, but with IsYuanBao false.
    /// </summary>
    public void OnClickBindYuanBaoRenew(GameObject m_Go)
    {
        #region 续费绑定元宝支持发送
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_RenewShouHu_Ask msg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RenewShouHu_Ask();
        msg.ItemId = m_Item.ItemId;
        msg.IsYuanBao = false;
        NetworkSystem.Instance.SendMessage(msg);
        #endregion
    }
    public void OnClickClose(GameObject m_Go)
    {
        UIManager.CloseUI(UIInfo.ShouHuRenew);
    }
    public void SetEffect()
    {
        EffectManager.Instance.CreateEffect("UIEffect/UI_xunbao_01_TIP3_01", m_Effect, 0, "BG_FirstEffect");
    }
}

/*
 * Builds and refreshes a festival shop panel. Awake binds widgets from the AttributeList, builds
 * one shop cell per entry in PlayerDataPool.SpringFestivalShopInfo from the m_ShopObj template
 * when table row 23 exists, and subscribes to panel enable and disable events that carry an object
 * name. When the name matches this panel, enabling registers UpdateShopInfo for the shop-info
 * reply and rebuilds the grid, while disabling removes that handler. UpdateShopInfo and InitShop
 * both rewrite the two currency labels from the player's money, and CountDown writes the time left
 * until ServerCfg.SpringFestivalShopEndTime.
 */
using Shark;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 仙雨盛会购物
/// </summary>
public class SpringFestivalShopLogic : ComponentBase
{
    /// <summary>
    /// 商店格子
    /// </summary>
    private UIGrid m_ShopGrid;
    /// <summary>
    /// 商店滚动条
    /// </summary>
    private UIScrollView m_ShopScrollView;
    /// <summary>
    /// 商店物品对象
    /// </summary>
    private GameObject m_ShopObj;

    /// <summary>
    /// 绑定元宝数量
    /// </summary>
    private UILabel m_BindYuanBaoNum;
    /// <summary>
    /// 云宝数量
    /// </summary>
    private UILabel m_YunBaoNum;

    /// <summary>
    /// 限时活动剩余时间
    /// </summary>
    private UILabel m_TimeLable;

    /// <summary>
    /// 仙雨盛会活动信息
    /// </summary>
    public Tab_XianYuShengHuiAward vInfo;

    private int Index = -1;

    #region InitVariables
    void InitVariables()
    {
        // 选中物品的下标（服务器）
        Index = -1;
    }
    #endregion

    #region Event Register
    /// <summary>
    /// Panel events are broadcast with a name, and only the one equal to this object's name is
    /// handled. The shop is rebuilt on each enable so the cells match the current
    /// SpringFestivalShopInfo list.
    /// </summary>
    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        CEventManager.Instance.RegisterEvent(EEventType.SC_REQUEST_SPRING_FESTIVAL_SHOP_INFO, UpdateShopInfo);
        InitShop();
    }

    /// <summary>
    /// Removes only the shop-info handler; the enable and disable subscriptions stay until Dispose.
    /// </summary>
    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.UnRegisterEvent(EEventType.SC_REQUEST_SPRING_FESTIVAL_SHOP_INFO, UpdateShopInfo);
    }
    #endregion

    public override void Update()
    {
    }

    #region InitInspector
    void InitInspector()
    {
        // Slots are fixed: objects 0 to 2 are the grid, scroll view and cell template; labels 0 to
        // 2 are the two currency counts and the timer; button 0 opens help.
        AttributeList s_AttributeList = rootTransform.GetComponent<AttributeList>();
        // GameObjects
        List<GameObject> listGameObj = s_AttributeList.m_lstGameObj;
        m_ShopGrid = listGameObj[0].GetComponent<UIGrid>();
        m_ShopScrollView = listGameObj[1].GetComponent<UIScrollView>();
        m_ShopObj = listGameObj[2];

        // UILabel
        List<UILabel> listLabel = s_AttributeList.m_lstLabel;
        m_BindYuanBaoNum = listLabel[0];
        m_YunBaoNum = listLabel[1];
        m_TimeLable = listLabel[2];

        s_AttributeList.m_lstUIButton[0].onClick.Add(new EventDelegate(OnClickHelp));
    }
    #endregion

    public void UpdateShopInfo()
    {            
        // Returns before any work once Dispose has cleared the grid, so a late shop-info event
        // does nothing.
        if (m_ShopGrid == null)
            return;

        // 设置绑定元宝数量
        m_BindYuanBaoNum.text = GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType((int)EMoneyType.BindYuanBao).ToString();
        // 设置云宝数量
        m_YunBaoNum.text = GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType((int)EMoneyType.Yunbao).ToString();

        // Each cell reruns OnEcharge; children for which the factory returns no
        // SpringFestivalShopItem are skipped.
        for (int i = 0; i < m_ShopGrid.GetChildList().Count; i++)
        {
            var item = ComponetFactory.Inst.GetComponent<SpringFestivalShopItem>(m_ShopGrid.GetChildList()[i].gameObject);
            if (item != null)
            {
                item.OnEcharge();
            }
        }
    }

    public void CountDown()
    {
        if (m_TimeLable == null)
            return;

        DateTime edt = GameManager.gameManager.ServerCfg.SpringFestivalShopEndTime;

        // Server milliseconds times 10000 gives DateTime ticks of 100 ns. Days appear only when at
        // least one full day remains, and a fixed text replaces the timer once the end is reached.
        DateTime serDt = new DateTime(ServerTimeHelper.CurServerTime * 10000);

        if (serDt < edt)
        {
            TimeSpan ts = edt - serDt;

            if (ts.Days != 0)
            {
                m_TimeLable.text = ts.Days + StrDictionary.GetClientDictionaryString("#{1671002}") + ts.Hours + StrDictionary.GetClientDictionaryString("#{1667025}") + ts.Minutes + StrDictionary.GetClientDictionaryString("#{1667026}") + ts.Seconds + StrDictionary.GetClientDictionaryString("#{1667105}");
            }
            else
            {
                m_TimeLable.text = ts.Hours + StrDictionary.GetClientDictionaryString("#{1667025}") + ts.Minutes + StrDictionary.GetClientDictionaryString("#{1667026}") + ts.Seconds + StrDictionary.GetClientDictionaryString("#{1667105}");
            }
        }
        else
        {
            m_TimeLable.text = StrDictionary.GetClientDictionaryString("#{1671001}");
        }
    }

    #region Dispose & Awake
    public override void Dispose()
    {
        // Unregisters the shop-info handler through the same name check before dropping the enable
        // and disable subscriptions.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_SPRING_FESTIVAL_PANEL_ENABLE, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_SPRING_FESTIVAL_PANEL_DISABLE, HandleOnDisable);

        m_ShopGrid = null;
        m_ShopScrollView = null;
        m_ShopObj = null;
        m_TimeLable = null;
    }

    public override void Awake()
    {
        InitVariables();
        InitInspector();
        // InitShop runs here and again through HandleOnEnable, which also registers the shop-info
        // handler; InitVariables and InitInspector must come first so the labels and template
        // exist.
        InitShop();

        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_SPRING_FESTIVAL_PANEL_ENABLE, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_SPRING_FESTIVAL_PANEL_DISABLE, HandleOnDisable);
    }
    #endregion

    /// <summary>
    /// 点击兑换
    /// </summary>
    public void OnClickEchange()
    {

        
    }

    /// <summary>
    /// 领取奖励获得更多次数
    /// </summary>
    public void SetLingQu()
    {

    }

    /// <summary>
    /// 点击帮助
    /// </summary>
    public void OnClickHelp()
    {
        // Literal backslash-n sequences in the dictionary text become real line breaks.
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{153101}").Replace("\\n", "\n"), StrDictionary.GetClientDictionaryString("#{153100}"), NGUIText.Alignment.Left);

    }

    /// <summary>
    /// 初始化格子
    /// </summary>
    public void InitShop()
    {
        ServerConfig _ServerConfig = GameManager.gameManager.ServerCfg;
        List<GC_DispatchEventList.GC_SearchFriend_Ret.FestivalShopItemInfo> data = GameManager.gameManager.PlayerDataPool.SpringFestivalShopInfo;

        // Without this table row nothing is built, and the grid keeps whatever children it already
        // had.
        Tab_XianYuShengHuiBase tab = DataInstance<Tab_XianYuShengHuiBase>.Instance.GetDataById(23);
        if (tab == null)
            return;

        // 设置绑定元宝数量
        m_BindYuanBaoNum.text = GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType((int)EMoneyType.BindYuanBao).ToString();
        // 设置云宝数量
        m_YunBaoNum.text = GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType((int)EMoneyType.Yunbao).ToString();

        // 先清空下格子
        NGUITools.DestroyChildren(m_ShopGrid.transform);

        // Old cells were destroyed above, so the grid holds exactly one new cell per server entry,
        // each filled by InitItem with its own entry.
        for (int i = 0; i < data.Count; i++)
        {
            GameObject child = NGUITools.AddChild(m_ShopGrid.gameObject, m_ShopObj, true);
            SpringFestivalShopItem shopItem = this.CheckAndAddComp<SpringFestivalShopItem>(child);
            shopItem.InitItem(data[i]);
        }

        // Reposition lays out the new cells, and ResetPosition scrolls the view back to its start.
        m_ShopGrid.Reposition();
        m_ShopScrollView.ResetPosition();

    }
}

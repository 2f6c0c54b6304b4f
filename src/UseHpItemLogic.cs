/*
 * Runs a quick-use button for one item, fixed by data id in InitAttr, together with a buy panel
 * and a cooldown overlay. Init, OnAddItem and UpdateCount read the item's count from the backpack
 * and decide whether the use panel or the buy panel shows. Update redraws the cooldown every frame
 * from CCoolDownData. A click shows a message, opens the shop or uses one item. Data subscriptions
 * are added and removed on the UE_ON_ENABLE and UE_ON_DISABLE events for this root's name.
 */
using System.Collections.Generic;
using UnityEngine;
using Games.Item;
using Shark;


public class UseHpItemLogic : ComponentBase
{

    private UILabel m_ItemCount;
    private UISprite m_CooldownSprite;
    private GameObject m_ShadowIcon;
    private GameObject m_UsePanel;
    private GameObject m_BuyPanel;
    private int m_nHpDragItemId;
    /// <summary>
    /// The item's table row; its CooldownId is the key for every cooldown query.
    /// </summary>
    Tab_CommonItem vComItem;
    /// <summary>
    /// The last count read from the backpack; BtnOnClick and UpdateItemCD rely on it instead of
    /// reading the backpack again.
    /// </summary>
    int m_Count;

    int m_Duration;
    long m_LeftTime;
    long m_ElapsedTime;
    /// <summary>
    /// True while the item's cooldown is running; UpdateItemCD sets it every frame and BtnOnClick
    /// reads it to block use.
    /// </summary>
    bool m_IsCD;
    private CItemContainer BackPack
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool.BackPack;
        }
    }

    private CCoolDownData CoolDownData
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool.CoolDownData;
        }
    }

    void InitAttr()
    {
        m_nHpDragItemId = 102000001;
    }

    void InitInspector()
    {
        AttributeList com = GetAttrList();
        List<GameObject> gos = com.m_lstGameObj;
        List<UILabel> labs = com.m_lstLabel;
        List<UISprite> sps = com.m_lstSprite;
        List<UIButton> btns = com.m_lstUIButton;
        m_ItemCount = labs[0];
        m_CooldownSprite = sps[0];
        m_ShadowIcon = gos[0];
        m_UsePanel = gos[1];
        m_BuyPanel = gos[2];
        btns[0].onClick.Add(new EventDelegate(BtnOnClick));
    }

    public override void Awake()
    {
        InitAttr();
        InitInspector();
        vComItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(m_nHpDragItemId);
        m_Count = 0;
        // Subscribes to the item, consume and scene events at once by passing the root's own name,
        // then keeps listening for enable and disable events of that name.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UE_ON_ENABLE, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UE_ON_DISABLE, HandleOnDisable); 
    }

    public override void Update()
    {
        UpdateItemCD();
    }

    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str)) return;
        // Each enable re-reads the count and redraws the panels before subscribing again.
        Init();
        vComItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(m_nHpDragItemId);
        CEventManager.Instance.RegisterEvent<List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem>, List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDComItem>>(EEventType.AWARD_ITEM_EQUIP, OnAddItem);
        CEventManager.Instance.RegisterEvent<long, int>(EEventType.CONSUMED_ITEM_COMMON, UpdateCount);
        CEventManager.Instance.RegisterEvent(EEventType.SELECTED_SCENE, Init);
    }
    private void HandleOnDisable(string str)
    {

        if (!IsEqualObjName(str)) return;
        CEventManager.Instance.UnRegisterEvent<List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem>, List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDComItem>>(EEventType.AWARD_ITEM_EQUIP, OnAddItem);
        CEventManager.Instance.UnRegisterEvent<long, int>(EEventType.CONSUMED_ITEM_COMMON, UpdateCount);
        CEventManager.Instance.UnRegisterEvent(EEventType.SELECTED_SCENE, Init);
    }

    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UE_ON_ENABLE, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UE_ON_DISABLE, HandleOnDisable); 
    }

    void Init()
    {
        m_Count = BackPack.GetItemCountByDataId(m_nHpDragItemId);
        UIManager.SetLabel(m_ItemCount, m_Count.ToString());

        int nId = GameManager.gameManager.RunningScene;

        var cur_scene = DataInstance<Tab_SceneClass>.Instance.GetDataById(nId);
        // A missing scene row does not block use. Only a row with CanUseMedicine false does, and
        // then the buy panel shows, as it does with zero items.
        if(m_Count <= 0 || (cur_scene != null && !cur_scene.CanUseMedicine))
        {
            m_UsePanel.SetActive(false);
            m_BuyPanel.SetActive(true);
            m_CooldownSprite.gameObject.SetActive(false);
            m_ShadowIcon.gameObject.SetActive(true);
        }
        else
        {
            m_UsePanel.SetActive(true);
            m_BuyPanel.SetActive(false);
            m_CooldownSprite.gameObject.SetActive(false);
            m_ShadowIcon.gameObject.SetActive(false); 
        }
    }

    /// <summary>
    /// Acts only while the cooldown sprite is visible, so a call every frame outside cooldown
    /// changes nothing; it restores full fill before hiding the sprite.
    /// </summary>
    private void ClearItemCD()
    {
        if (m_CooldownSprite == null) return;
        if (m_CooldownSprite.gameObject.activeSelf)
        {
            m_CooldownSprite.fillAmount = 1;
            m_CooldownSprite.gameObject.SetActive(false);
            m_IsCD = false;
            m_LeftTime = 0;
            m_Duration = 0;
        }
    }

    private void UpdateItemCD()
    {
        // WhetherOutCd returning false means the cooldown is still running.
        m_IsCD = !CoolDownData.WhetherOutCd(vComItem.CooldownId);
        if (!m_IsCD)
        {
            ClearItemCD();
            return;
        }

        if (!m_CooldownSprite.gameObject.activeSelf)
        {
            m_CooldownSprite.gameObject.SetActive(true);
        }

        // During cooldown with no items left or no table row, the buy panel replaces the use panel
        // and the overlay is cleared.
        if (m_Count <= 0 || vComItem == null)
        {
            m_UsePanel.SetActive(false);
            m_BuyPanel.SetActive(true);
            ClearItemCD();
            return;
        }

        if (!m_UsePanel.activeSelf)
        {
            m_UsePanel.SetActive(true);
            m_BuyPanel.SetActive(false);
        }

        m_LeftTime = CoolDownData.GetCdTimeLeft(vComItem.CooldownId);
        m_ElapsedTime = CoolDownData.GetCdTimeElapsed(vComItem.CooldownId);
        m_Duration = CoolDownData.GetCdTime(vComItem.CooldownId);
        // The fill is the remaining share of the cooldown: 1500 left of 3000 gives 0.5, and
        // negative results are clamped to 0.
        float CdPercent = (float)m_LeftTime / m_Duration;
        if (CdPercent < 0) CdPercent = 0;
        m_CooldownSprite.fillAmount = CdPercent;
        // When the remaining time reaches zero, the overlay is cleared on the same frame.
        if (m_LeftTime <= 0)
        {
            ClearItemCD(); 
        }
    }


    /// <summary>
    /// Checks run in this order. A scene that forbids medicine shows message 12018, no items opens
    /// the shop, and full HP shows message 1710. Otherwise one item is used, if the item is not
    /// cooling and the backpack still holds it.
    /// </summary>
    public void BtnOnClick()
    {
        int nId = GameManager.gameManager.RunningScene;
        var cur_scene = DataInstance<Tab_SceneClass>.Instance.GetDataById(nId);
        if (cur_scene != null && !cur_scene.CanUseMedicine)
        {
            MessageTipManager.ShowTips(12018);
            return;
        }
        if (m_Count <= 0)
        {
            ShopHelper.OpenShopBuyItemById(m_nHpDragItemId);
            return;
        }

        if (GameManager.gameManager.PlayerDataPool.AttrData.CurHp ==
            GameManager.gameManager.PlayerDataPool.AttrData.MaxHP)
        {
            MessageTipManager.ShowTips(1710);
            return;
        }
        if (!m_IsCD && m_Count > 0)
        {
            CItem item = BackPack.GetItemByItemId(m_nHpDragItemId);
            if (item != null)
            {
                ObjManager.GetInstance().MainPlayer.
                     UseItem(item, 1);
            }
        }
    }

    void OnAddItem(List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem> lstEquip, List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDComItem> lstComItem) {
        m_Count = BackPack.GetItemCountByDataId(m_nHpDragItemId);
        UIManager.SetLabel(m_ItemCount, m_Count.ToString());
        int nId = GameManager.gameManager.RunningScene;
        // Unlike Init, this tests the scene's ResName against PVP_01 instead of CanUseMedicine, so
        // in that scene the buy panel is always shown here.
        if (DataInstance<Tab_SceneClass>.Instance.GetDataById(nId).ResName != "PVP_01" && m_Count > 0)
        {
            if (!m_UsePanel.activeSelf)
            {
                m_UsePanel.SetActive(true);
                m_BuyPanel.SetActive(false);
            }

            if (m_ShadowIcon.gameObject.activeSelf)
            {
                m_ShadowIcon.gameObject.SetActive(false);
            }
        }
        else
        {
            m_UsePanel.SetActive(false);
            m_BuyPanel.SetActive(true);
        }
    }

    public void UpdateCount(long item_guid, int delCount = 0)
    {
        m_Count = BackPack.GetItemCountByDataId(m_nHpDragItemId);
        UIManager.SetLabel(m_ItemCount, m_Count.ToString());

        int nId = GameManager.gameManager.RunningScene;
        // In the PVP_01 scene this branch is skipped whatever the count, so the else branch shows
        // the use panel if it is hidden.
        if (DataInstance<Tab_SceneClass>.Instance.GetDataById(nId).ResName != "PVP_01" && m_Count <= 0)
        {
            m_UsePanel.SetActive(false);
            m_BuyPanel.SetActive(true);
            if (!m_ShadowIcon.gameObject.activeSelf)
            {
                m_ShadowIcon.gameObject.SetActive(true);
            }
        }
        else if (!m_UsePanel.activeSelf)
        {
            m_UsePanel.SetActive(true);
            m_BuyPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Opens the shop for the same item id that the rest of the class uses.
    /// </summary>
    public void BuyHpBtnOnClick()
    {
        ShopHelper.OpenShopBuyItemById(m_nHpDragItemId);
    }
}

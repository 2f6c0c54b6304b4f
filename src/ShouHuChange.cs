/*
 * Offers purchase entries for the Ying and Ren items the player does not yet hold. Init scans the
 * backpack and equipment pack for unexpired items with the listed ids. If both kinds are found,
 * the window closes; otherwise each missing kind gets two entries, cloned from the tag template
 * and tied to a shop id. While the root is enabled, ET_BuySouHu shows a result tip and reruns
 * Init, so the window closes once both kinds are held.
 */
using System.Collections.Generic;
using Games.GlobeDefine;
using UnityEngine;

public class ShouHuChange : ComponentBase
{
    public UIGrid m_Grid;
    public GameObject m_Tag;
    public GameObject m_CloseBtn;

    /// <summary>
    /// Either of the two ids counts as owned for its kind, but the entries built below use only the
    /// first id of each kind.
    /// </summary>
    private const int YingItemID_1 = 110010043;
    private const int YingItemID_2 = 110010053;
    private const int RenItemID_1 = 110010063;
    private const int RenItemID_2 = 110010073;
    /// <summary>
    /// Shop ids 1 and 2 go to the AddYing entries and 3 and 4 to the AddRen entries; the first of
    /// each pair is the bound item.
    /// </summary>
    private const int ShopId_1 = 6000008;
    private const int ShopId_2 = 1000014;
    private const int ShopId_3 = 6000009;
    private const int ShopId_4 = 1000015;

    /// <summary>
    /// Reset and recomputed by every Init call.
    /// </summary>
    private bool bFlag_Ying = false;
    private bool bFlag_Ren = false;

    public override void Awake()
    {
        List<GameObject> m_GoList = GetAttrList().m_lstGameObj;
        m_Grid = m_GoList[0].GetComponent<UIGrid>();
        m_Tag = m_GoList[1];
        m_CloseBtn = m_GoList[2];

        UIEventListener.Get(m_CloseBtn).onClick = OnClickClose;

        // Init runs before the listeners are registered, so the window can close itself during
        // Awake when both kinds are already owned.
        Init();

       
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_UI_ON_ENABLE, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_UI_ON_DISABLE, HandleOnDisable);
    }

    public void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        CEventManager.Instance.RegisterEvent<bool>(EEventType.ET_BuySouHu, UpdateInit);
    }

    public void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.ET_BuySouHu, UpdateInit);
    }

    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_UI_ON_ENABLE, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_UI_ON_DISABLE, HandleOnDisable);
    }


    /// <summary>
    /// Tip 9503 is shown when the flag is true and 11325 otherwise; in both cases the grid is
    /// rebuilt from the current packs.
    /// </summary>
    private void UpdateInit(bool bFlag)
    {
        if (bFlag)
        {
            MessageTipManager.ShowTips(9503);
        }
        else
        {
            MessageTipManager.ShowTips(11325);
        }
        Init();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        bFlag_Ying = false;
        bFlag_Ren = false;
        int count = 0;
        // The grid is emptied before the scan, so a rebuild never stacks new entries on old ones.
        NGUITools.DestroyChildren(m_Grid.transform);
        // A kind counts as owned if one matching item turns up in either the backpack or the
        // equipment pack.
        for (int j = 0; j < GameManager.gameManager.PlayerDataPool.BackPack.ItemList.Count; j++)
        {
            if (HaveRenShouHu(GameManager.gameManager.PlayerDataPool.BackPack.ItemList[j]))
            {
                bFlag_Ren = true;
            }
            if (HaveYingShouHu(GameManager.gameManager.PlayerDataPool.BackPack.ItemList[j]))
            {
                bFlag_Ying = true;
            }
        }
        for (int j = 0; j < GameManager.gameManager.PlayerDataPool.EquipPack.ItemList.Count; j++)
        {
            if (HaveRenShouHu(GameManager.gameManager.PlayerDataPool.EquipPack.ItemList[j]))
            {
                bFlag_Ren = true;
            }
            if (HaveYingShouHu(GameManager.gameManager.PlayerDataPool.EquipPack.ItemList[j]))
            {
                bFlag_Ying = true;
            }
        }
        // Example: with only a Ren item owned, bFlag_Ren is true and bFlag_Ying is false, so only
        // AddYing runs and the grid gets two entries. With neither kind owned, it gets four.
        if (bFlag_Ren && bFlag_Ying)
        {
            OnClickClose(null);
            return;
        }

        if (!bFlag_Ying)
        {
            AddYing();
            count = count + 2;
        }
        if (!bFlag_Ren)
        {
            AddRen();
            count = count + 2;
        }

        m_Grid.Reposition();
    }

    private bool HaveYingShouHu(Games.Item.CItem vItem)
    {
        // An item counts only while its ActiveTime is at or after the current server time; an
        // exactly equal time still counts.
        if (vItem.ActiveTime >= ServerTimeHelper.CurServerTime)
        {
            if (vItem.ItemId == YingItemID_1 || vItem.ItemId == YingItemID_2)
            {
                return true;
            }
        }
        return false;
    }

    private bool HaveRenShouHu(Games.Item.CItem vItem)
    {
        if (vItem.ActiveTime >= ServerTimeHelper.CurServerTime)
        {
            if (vItem.ItemId == RenItemID_1 || vItem.ItemId == RenItemID_2)
            {
                return true;
            }
        }
        return false;
    }

    // 关闭
    public void OnClickClose(GameObject m_go)
    {
        UIManager.CloseUI(UIInfo.ShouHuChange);
    }

    /// <summary>
    /// Both entries show YingItemID_1 and differ only in BindFlag and shop id. Each ActiveTime is
    /// set a fixed span past the current server time, and ProcessInit(null) finishes setting up the
    /// tag.
    /// </summary>
    public void AddYing()
    {
        GameObject temp = NGUITools.AddChild(m_Grid.gameObject, m_Tag);        //充能购买假道具
        ShouHuChangeTag Ying = CheckAndAddComp<ShouHuChangeTag>(temp);
        Games.Item.CItem YingData = new Games.Item.CItem();
        YingData.ItemId = YingItemID_1;
        YingData.BindFlag = true;
        YingData.ActiveTime = ServerTimeHelper.CurServerTime + 2592100000;
        Ying.Init(YingData, ShopId_1);
        Ying.ProcessInit(null);

        GameObject temp2 = NGUITools.AddChild(m_Grid.gameObject, m_Tag);        //充能购买假道具
        ShouHuChangeTag Ying2 = CheckAndAddComp<ShouHuChangeTag>(temp2);
        Games.Item.CItem YingData2 = new Games.Item.CItem();
        YingData2.ItemId = YingItemID_1;
        YingData2.BindFlag = false;
        YingData2.ActiveTime = ServerTimeHelper.CurServerTime + 2592100000;
        Ying2.Init(YingData2, ShopId_2);
        Ying2.ProcessInit(null);
    }
    /// <summary>
    /// Mirrors AddYing, using the Ren id, shop ids 3 and 4, and a smaller fixed span added to
    /// ActiveTime.
    /// </summary>
    public void AddRen()
    {
        GameObject temp = NGUITools.AddChild(m_Grid.gameObject, m_Tag);        //充能购买假道具
        ShouHuChangeTag Ren = CheckAndAddComp<ShouHuChangeTag>(temp);
        Games.Item.CItem RenData = new Games.Item.CItem();
        RenData.ItemId = RenItemID_1;
        RenData.BindFlag = true;
        RenData.ActiveTime = ServerTimeHelper.CurServerTime + 864010000L;
        Ren.Init(RenData, ShopId_3);
        Ren.ProcessInit(null);

        GameObject temp2 = NGUITools.AddChild(m_Grid.gameObject, m_Tag);        //充能购买假道具
        ShouHuChangeTag Ren2 = CheckAndAddComp<ShouHuChangeTag>(temp2);
        Games.Item.CItem RenData2 = new Games.Item.CItem();
        RenData2.ItemId = RenItemID_1;
        RenData2.BindFlag = false;
        RenData2.ActiveTime = ServerTimeHelper.CurServerTime + 864010000L;
        Ren2.Init(RenData2, ShopId_4);
        Ren2.ProcessInit(null);
    }
}

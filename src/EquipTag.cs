/*
 * Drives one equipment entry in a strengthen list. Init binds the child objects from the attribute
 * list, shows the item's name, icon and its slot's strengthen level, and may select the entry
 * itself. Clicking the entry fires events that carry the item, its slot type and its level.
 * UpdateRedPoint toggles a marker based on the slot's next strengthen row and the player's money.
 * Init must run first, because every other method reads the objects and values it stores.
 */
using Games.Item;
using UnityEngine;
using System.Collections.Generic;
using Shark;

public class EquipTag : ComponentBase
{
    public UILabel EquipName;           //名称
    public UILabel StrengthenLevel;     //强化等级
    public UIItemCtrl CItemCtrl;   //物品

    public GameObject ActivityBg;       //选中 背景
    public GameObject InacitvityBg;     //未选中 背景
    public GameObject CancelEquipTips;  //如果信息框打开 那么打开只有的面板 则设置 CancelEquipTips.SetActive(false);
    public GameObject RedPoint;         //强化红点
    public GameObject m_MySelf;

    int nStrengthenlevel;               //强化等级
    public int nEquipType;                //装备类型
    public int nEquip;
    public int nEquipLevel;              //装备等级

    /// <summary>
    /// The item this entry shows. Init sets it, and clicks, the tip popup and the red point check
    /// all pass it on or read it.
    /// </summary>
    CItem vItemCtrl;
    public int nIndex;
  
    /// <summary>
    /// 初始化按钮
    /// </summary>
    /// <param name="vItem"></param>
    /// <param name="nMark"> 标记</param>
    public void Init(CItem vItem, int nMark,bool IsClick,int Index)
    {
        // Fixed order: 0 name, 1 level, 2 item icon, 3 and 4 selected and unselected backgrounds,
        // 5 tip cancel object, 6 red point, 7 click target, 8 quality effect handed to the icon
        // control.
        List<GameObject> tempList = GetAttrList().m_lstGameObj;
        EquipName = tempList[0].GetComponent<UILabel>();                      //设置名称
        StrengthenLevel = tempList[1].GetComponent<UILabel>();                //设置强化等级
        CItemCtrl = CheckAndAddComp<UIItemCtrl>(tempList[2]);  //设置物品
        CItemCtrl.SetQualityEffect(tempList[8]);
        ActivityBg = tempList[3];
        InacitvityBg = tempList[4];
        CancelEquipTips = tempList[5];
        RedPoint = tempList[6];
        m_MySelf = tempList[7];
        UIEventListener.Get(m_MySelf).onClick = OnTagClick;

        nIndex = Index;
        Tab_CommonItem pCommonItemTab = DataInstance<Tab_CommonItem>.Instance.GetDataById(vItem.ItemId);

        // With no item row, the entry logs the ID and stops before the name, level, icon and
        // stored item are set.
        if (pCommonItemTab == null)
        {
            Debug.LogError("ItemId" + vItem.ItemId);
            return;
        }

        EquipName.text = pCommonItemTab.Name.ToString(); 
        // The slot type returned for the item's GUID is used as an index into EquipStrengthenLvl,
        // so it must be a valid index into that list.
        nEquipType =GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipComponetByGuId(vItem.ItemGuid);  //获取装备类型
        PlayerData PD = GameManager.gameManager.PlayerDataPool;
        nEquipLevel = PD.EquipStrengthenLvl[nEquipType];
        StrengthenLevel.text =nEquipLevel.ToString();
        nEquip = nMark;

        CItemCtrl.ChangeItem(vItem);                          //更新装备的头像

       
        vItemCtrl = vItem;

        // Selects this entry automatically when IsClick is true and the pending slot either
        // matches its type or is -1. The pending value is then reset to -1.
        if ((GameManager.gameManager.PlayerDataPool.CurXiLianStrengthenEquip == nEquipType || GameManager.gameManager.PlayerDataPool.CurXiLianStrengthenEquip == -1) && IsClick)
        {
            OnTagClick(null);
            GameManager.gameManager.PlayerDataPool.CurXiLianStrengthenEquip = -1;
        }

        UpdateRedPoint();

    }

    public void UpdateRedPoint()
    {
        // The row ID is slot type times 1000 plus the slot's current level; for example, type 3 at
        // level 12 reads row 3012. If no row exists, the marker is hidden.
        Tab_EquipSlotStrengthen CurTab = DataInstance<Tab_EquipSlotStrengthen>.Instance.GetDataById(nEquipType * 1000 + GameManager.gameManager.PlayerDataPool.EquipStrengthenLvl[nEquipType]);

        if (CurTab != null)
        {
            // Items of quality below 5 are checked against LowEquipNeedLevel and all others
            // against HighEquipNeedLevel. The item's JieLvl must reach that value before money is
            // checked.
            if (vItemCtrl.GetCommonItemTab.Quality < 5)
            {
                if (CurTab.LowEquipNeedLevel > vItemCtrl.GetEquipAttrTab.JieLvl)
                {
                    RedPoint.SetActive(false);
                    return;
                }
                else
                {
                    long SelfMoney = GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(CurTab.MoneyType);
                    // Money must cover both the row's cost and a floor equal to the larger of
                    // 1000000 and (level - 50) * 20000. For example, level 120 needs 1400000, and
                    // level 80 needs 1000000.
                    if (SelfMoney >= CurTab.MoneyNum && SelfMoney >= Mathf.Max(1000000, (GameManager.gameManager.PlayerDataPool.AttrData.Level - 50) * 20000))
                    {
                        RedPoint.SetActive(true);
                        return;
                    }
                    else
                    {
                        RedPoint.SetActive(false);
                        return;
                    }
                }
            }
            else
            {
                if (CurTab.HighEquipNeedLevel > vItemCtrl.GetEquipAttrTab.JieLvl)
                {
                    RedPoint.SetActive(false);
                    return;
                }
                else
                {
                    long SelfMoney = GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(CurTab.MoneyType);
                    if (SelfMoney >= CurTab.MoneyNum && SelfMoney >= Mathf.Max(1000000, (GameManager.gameManager.PlayerDataPool.AttrData.Level - 50) * 20000))
                    {
                        RedPoint.SetActive(true);
                        return;
                    }
                    else
                    {
                        RedPoint.SetActive(false);
                        return;
                    }
                }
            }
        }
        else
        {
            RedPoint.SetActive(false);
        }
    }

    /// <summary>
    /// 设置选中的按钮
    /// </summary>
    public void SetActiveBtn()
    {
        ActivityBg.SetActive(true);
        InacitvityBg.SetActive(false);
    }

    /// <summary>
    /// 设置不选中的按钮
    /// </summary>
    public void SetInActiveBtn()
    {
        ActivityBg.SetActive(false);
        InacitvityBg.SetActive(true);
    }


    /// <summary>
    /// 按钮的功能
    /// </summary>
    /// <param name="m_Go"></param>
    public void OnTagClick(GameObject m_Go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
        // Fires four events in this order: the item, the slot type with its level, the slot type
        // alone, then one with no arguments. The clicked object is ignored, which is why Init can
        // pass null.
        CEventManager.Instance.FireEvent<CItem>(EEventType.ClickEquipIconButton, vItemCtrl);
        CEventManager.Instance.FireEvent<int,int>(EEventType.ClickEquipButton,nEquipType,nEquipLevel);
        CEventManager.Instance.FireEvent<int>(EEventType.ClickOtherEquipIconButton, nEquipType);
        CEventManager.Instance.FireEvent(EEventType.EquipClearRsp);
    }
    public void OnClickItemIcon(GameObject go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
        // Converts the icon's world position into the first UIRoot's local space, then offsets it
        // by half the sprite's width and height, plus 3.5 on y, to place the tip.
        Vector3 ShowPos = UIRoot.list[0].transform.InverseTransformPoint(go.transform.position);
        ShowPos.x = ShowPos.x + go.GetComponent<UISprite>().width / 2;
        ShowPos.y = ShowPos.y + go.GetComponent<UISprite>().height / 2+3.5f;

        PopTip.Instance.ToPopItemTips(vItemCtrl, null, ShowPos, true);
        // Stays shown while the tip is open. OnCancelEquipTips closes the tip and hides this
        // object again.
        CancelEquipTips.SetActive(true);
    }

    public void OnCancelEquipTips()
    {
        PopTip.Instance.ClosePopItemUI();
        CancelEquipTips.SetActive(false);
    }
}

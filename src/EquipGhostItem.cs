/*
 * Drives one row of a list of equipment slots. Each row is bound to a slot number
 * (m_EquipComponent) and shows one of four things: the equipped item with its level text, an
 * empty-slot hint, an openable mark or a locked hint, along with a red-point badge and a selection
 * icon. Awake wires the inspector objects. Then one of the InitEquipGhostItem overloads or
 * UpdateItem fills the row and sets m_Type, which ItemBtnOnClick later switches on. State is read
 * from GameManager's PlayerDataPool, level text comes from Tab_EquipFuLingLevelUp rows, and clicks
 * and selections are broadcast through CEventManager.
 */
using Games.GlobeDefine;
using Games.Item;
using Shark;
using UnityEngine;

public class EquipGhostItem: ComponentBase
{
    private UIItemCtrl m_ItemCtrl;
    private UILabel m_ItemName;
    private UILabel m_ParamLabel;
    private GameObject m_RedPoint;
    private GameObject m_NoOpen;
    private GameObject m_CanOpen;
    private GameObject m_SelectIcon;
    /// <summary>
    /// Row state chosen by the last init or update call; ItemBtnOnClick branches on it to decide
    /// between a tip, a network request or nothing.
    /// </summary>
    private EEquipGhostStateType m_Type;
    private CItem m_EquipItem;
    /// <summary>
    /// Set only in the locked (E_NoOpen) branch of InitEquipGhostItem(int) and never cleared
    /// elsewhere, so it can still hold a row from an earlier locked state; ItemBtnOnClick checks it
    /// for null before use.
    /// </summary>
    private Tab_JuLingCSbase m_CopyScene;
    /// <summary>
    /// Stays -1 until an init or update method binds a slot. Component exposes it, and every table
    /// id and data check in this class is keyed on it.
    /// </summary>
    private int m_EquipComponent = -1;

    public int Component
    {
        get { return this.m_EquipComponent; }
    }

    public override void Awake()
    {
        this.InitInspector();
    }


    private void InitInspector()
    {
        // Relies on fixed positions in m_lstGameObj: 0 item control, 1 name label, 2 param label,
        // 3 red point, 4 locked mark, 5 openable mark, 6 selection icon, 7 quality effect, 8
        // title. Reordering the prefab's list breaks this mapping.
        var list = this.rootObj.GetComponent<AttributeList>();
        var objList = list.m_lstGameObj;
        this.m_ItemCtrl = this.CheckAndAddComp<UIItemCtrl>(objList[0]);
        this.m_ItemCtrl.SetQualityEffect(objList[7]);
        this.m_ItemCtrl.SetItemTitle(objList[8]);
        // The item icon's own button gets NoneBtnOnClick, while the row's first button in
        // m_lstUIButton gets ItemBtnOnClick below.
        this.m_ItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_ItemCtrl.NoneBtnOnClick));
        this.m_ItemName = objList[1].GetComponent<UILabel>();
        this.m_ParamLabel = objList[2].GetComponent<UILabel>();
        this.m_RedPoint = objList[3];
        this.m_NoOpen = objList[4];
        this.m_CanOpen = objList[5];
        this.m_SelectIcon = objList[6];
        var uiButtons = list.m_lstUIButton;
        uiButtons[0].onClick.Add(new EventDelegate(this.ItemBtnOnClick));
    }

    /// <summary>
    /// Binds the row to a given item. The slot comes from the item's equipment attribute table, and
    /// m_Type becomes E_EquipItem without consulting the ghost data.
    /// </summary>
    public void InitEquipGhostItem(CItem vItem)
    {
        this.m_EquipItem = vItem;
        this.m_EquipComponent = vItem.GetEquipAttrTab.Component;
        this.m_Type = EEquipGhostStateType.E_EquipItem;
        this.m_NoOpen.SetActive(false);
        this.m_CanOpen.SetActive(false);

        this.m_ItemCtrl.ChangeItem(this.m_EquipItem);
        this.m_ItemName.text = this.m_EquipItem.GetCommonItemTab.Name;
        int tCurLevel = GameManager.gameManager.PlayerDataPool.EquipGhostData.GetGhostLevelByComponent(this.m_EquipComponent);
        // A negative level or a missing table row returns early. This leaves m_ParamLabel with its
        // previous text and skips UpdateRedPoint.
        if (tCurLevel < 0)
        {
            return;
        }
        // Level table id packs the slot and the level: for example, slot 3 at level 12 gives 3 *
        // 10000 + 12 = 30012.
        int tConfigId = this.m_EquipComponent * 10000 + tCurLevel;
        Tab_EquipFuLingLevelUp tTable = DataInstance<Tab_EquipFuLingLevelUp>.Instance.GetDataById(tConfigId);
        if (tTable == null)
        {
            return;
        }
        this.m_ParamLabel.text = this.GetLevelString(tTable);

        this.UpdateRedPoint();
    }

    /// <summary>
    /// Builds a color tag, then the step name for Step 1 to 9, then a second tag with "LV" and
    /// ShowLevel. For example, Step 2 with ShowLevel 5 yields the tag, the step-2 string, two
    /// spaces, the second tag and "LV5". Any other Step adds no name.
    /// </summary>
    public string GetLevelString(Tab_EquipFuLingLevelUp vData)
    {
        string tString = "[43596b]";
        switch (vData.Step)
        {
            case 1:
                tString += StrDictionary.GetSimpleString(1662091);
                break;
            case 2:
                tString += StrDictionary.GetSimpleString(1662092);
                break;
            case 3:
                tString += StrDictionary.GetSimpleString(1662093);
                break;
            case 4:
                tString += StrDictionary.GetSimpleString(1662094);
                break;
            case 5:
                tString += StrDictionary.GetSimpleString(1662095);
                break;
            case 6:
                tString += StrDictionary.GetSimpleString(1662096);
                break;
            case 7:
                tString += StrDictionary.GetSimpleString(1662097);
                break;
            case 8:
                tString += StrDictionary.GetSimpleString(1662098);
                break;
            case 9:
                tString += StrDictionary.GetSimpleString(1662099);
                break;
        }

        tString += "  [1851a6]LV" + vData.ShowLevel;
        return tString;
    }

    /// <summary>
    /// Binds the row by slot number and picks one of four states. If IsHaveGhost is true, the state
    /// is E_NoEquip without equipment or E_EquipItem with it. Otherwise it is E_NoHaveButCanOpen
    /// when the level-1 entry is unlocked, or E_NoOpen when it is not.
    /// </summary>
    public void InitEquipGhostItem(int nComponent)
    {
        this.m_EquipItem = null;
        this.m_EquipComponent = nComponent;
        this.m_NoOpen.SetActive(false);
        this.m_CanOpen.SetActive(false);
        // Clears the icon first, so only the equipped branch ends up showing an item.
        this.m_ItemCtrl.ChangeItem(null);
        CItem tEquip = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipedItemByComponent(this.m_EquipComponent);
        if(GameManager.gameManager.PlayerDataPool.EquipGhostData.IsHaveGhost(this.m_EquipComponent))
        {
            if(tEquip == null)
            {
                this.m_Type = EEquipGhostStateType.E_NoEquip;
                this.m_ItemName.text = this.GetGhostName(this.m_EquipComponent);
                this.m_ParamLabel.text = StrDictionary.GetSimpleString(1662403);
                if (this.m_RedPoint.activeSelf)
                {
                    this.m_RedPoint.SetActive(false);
                }
            }
            else
            {
                this.m_EquipItem = tEquip;
                this.m_Type = EEquipGhostStateType.E_EquipItem;
                this.m_ItemCtrl.ChangeItem(this.m_EquipItem);
                this.m_ItemName.text = this.m_EquipItem.GetCommonItemTab.Name;

                int tCurLevel = GameManager.gameManager.PlayerDataPool.EquipGhostData.GetGhostLevelByComponent(this.m_EquipComponent);
                if (tCurLevel < 0)
                {
                    return;
                }
                int tConfigId = this.m_EquipComponent * 10000 + tCurLevel;
                Tab_EquipFuLingLevelUp tTable = DataInstance<Tab_EquipFuLingLevelUp>.Instance.GetDataById(tConfigId);
                if (tTable == null)
                {
                    return;
                }
                this.m_ParamLabel.text = this.GetLevelString(tTable);
            }
        }
        else
        {
            // With IsHaveGhost false, the level-1 entry decides the state (slot 3 gives id 30001).
            // If that entry is missing, the method returns before m_Type is assigned, so the row
            // keeps its previous state.
            int tConfigId = this.m_EquipComponent * 10000 + 1;
            Tab_EquipFuLingLevelUp tTable = DataInstance<Tab_EquipFuLingLevelUp>.Instance.GetDataById(tConfigId);
            if (tTable == null)
            {
                return;
            }

            if(EquipGhostData.IsUnLockFuLingLevel(tTable))
            {
                this.m_Type = EEquipGhostStateType.E_NoHaveButCanOpen;
                this.m_CanOpen.SetActive(true);
                if(tEquip == null)
                {
                    this.m_ItemName.text = this.GetGhostName(this.m_EquipComponent);
                }
                else
                {
                    this.m_ItemName.text = tEquip.GetCommonItemTab.Name;
                }

                this.m_ParamLabel.text = StrDictionary.GetSimpleString(1662404);
                if (!this.m_RedPoint.activeSelf)
                {
                    this.m_RedPoint.SetActive(true);
                }
            }
            else
            {
                this.m_Type = EEquipGhostStateType.E_NoOpen;
                this.m_NoOpen.SetActive(true);
                this.m_ItemName.text = this.GetGhostName(this.m_EquipComponent);

                // The locked hint comes from the Tab_JuLingCSbase row named by UnlockId. Its
                // LimitDesc is shown here and reused in the click tip.
                Tab_JuLingCSbase tTableCopy = DataInstance<Tab_JuLingCSbase>.Instance.GetDataById(tTable.UnlockId);
                if (tTableCopy == null)
                {
                    return;
                }
                this.m_CopyScene = tTableCopy;
                this.m_ParamLabel.text = "[C51F40]" + tTableCopy.LimitDesc;
                if (this.m_RedPoint.activeSelf)
                {
                    this.m_RedPoint.SetActive(false);
                }
            }
        }
        // UpdateRedPoint sets m_RedPoint from the data checks, replacing the values set in the
        // branches above. Those branch values remain only when an early return skips this call.
        this.UpdateRedPoint();
    }

    /// <summary>
    /// Refreshes the row after equipment changes. Unlike InitEquipGhostItem(int), it does not check
    /// IsHaveGhost or the unlock table, so it only ever produces E_NoEquip or E_EquipItem.
    /// </summary>
    public void UpdateItem(int nComponent)
    {
        this.m_NoOpen.SetActive(false);
        this.m_CanOpen.SetActive(false);
        this.m_EquipComponent = nComponent;

        CItem tEquip = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipedItemByComponent(this.m_EquipComponent);
        // An empty slot clears m_EquipItem and the icon shown in m_ItemCtrl.
        if (tEquip == null)
        {
            this.m_Type = EEquipGhostStateType.E_NoEquip;
            this.m_EquipItem = null;
            this.m_ItemCtrl.ChangeItem(null);
            this.m_ItemName.text = this.GetGhostName(this.m_EquipComponent);
            this.m_ParamLabel.text = StrDictionary.GetSimpleString(1662403);
            if (this.m_RedPoint.activeSelf)
            {
                this.m_RedPoint.SetActive(false);
            }
        }
        else
        {
            this.m_EquipItem = tEquip;
            this.m_Type = EEquipGhostStateType.E_EquipItem;
            this.m_ItemCtrl.ChangeItem(tEquip);
            this.m_ItemName.text = this.m_EquipItem.GetCommonItemTab.Name;
            // m_Type is set to E_EquipItem on this path, so a row that was E_NoEquip takes the
            // equipped click behaviour after equipping.
            int tCurLevel = GameManager.gameManager.PlayerDataPool.EquipGhostData.GetGhostLevelByComponent(this.m_EquipComponent);
            if(tCurLevel < 0)
            {
                return;
            }
            int tConfigId = this.m_EquipComponent * 10000 + tCurLevel;
            Tab_EquipFuLingLevelUp tTable = DataInstance<Tab_EquipFuLingLevelUp>.Instance.GetDataById(tConfigId);
            if (tTable == null)
            {
                return;
            }
            this.m_ParamLabel.text = this.GetLevelString(tTable);

            // Reached only when the level entry exists. The select event fires before this row
            // turns on its own icon.
            CEventManager.Instance.FireEvent(EEventType.OnEquipGhostItemSelect);
            this.SetSelectTrue();
        }
        this.UpdateRedPoint();
    }

    /// <summary>
    /// Appends a per-slot string for the eight listed components to a common prefix string; any
    /// other component returns the prefix alone.
    /// </summary>
    private string GetGhostName(int nComponent)
    {
        string tString = StrDictionary.GetSimpleString(1662405);
        switch (nComponent)
        {
            case (int)EEquipComponent.E_EQUIP_COMPONENT_HELMET:
                tString += StrDictionary.GetSimpleString(1662406);
                break;
            case (int)EEquipComponent.E_EQUIP_COMPONENT_CLOTH:
                tString += StrDictionary.GetSimpleString(1662407);
                break;
            case (int)EEquipComponent.E_EQUIP_COMPONENT_LIANSHEN:
                tString += StrDictionary.GetSimpleString(1662408);
                break;
            case (int)EEquipComponent.E_EQUIP_COMPONENT_CALVES:
                tString += StrDictionary.GetSimpleString(1662409);
                break;
            case (int)EEquipComponent.E_EQUIP_COMPONENT_SHOES:
                tString += StrDictionary.GetSimpleString(1662410);
                break;
            case (int)EEquipComponent.E_EQUIP_COMPONENT_NECKLACE:
                tString += StrDictionary.GetSimpleString(1662411);
                break;
            case (int)EEquipComponent.E_EQUIP_COMPONENT_AMULET:
                tString += StrDictionary.GetSimpleString(1662412);
                break;
            case (int)EEquipComponent.E_EQUIP_COMPONENT_RING:
                tString += StrDictionary.GetSimpleString(1662413);
                break;
        }

        return tString;
    }

    /// <summary>
    /// Both select setters call SetActive on m_SelectIcon only when its current state differs from
    /// the target.
    /// </summary>
    public void SetSelectFalse()
    {
        if(this.m_SelectIcon.activeSelf)
        {
            this.m_SelectIcon.SetActive(false);
        }
    }

    public void SetSelectTrue()
    {
        if (!this.m_SelectIcon.activeSelf)
        {
            this.m_SelectIcon.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the red point when the slot can be opened or levelled up. If this row is currently
    /// selected, it also broadcasts G_NewEquipGhostState with the level-up flag.
    /// </summary>
    public void UpdateRedPoint()
    {
        bool tOpen = EquipGhostData.CheckEquipGhostCanOpen(this.m_EquipComponent);
        bool tLevelUp = EquipGhostData.CheckFuLingLevelUp(this.m_EquipComponent);
        this.m_RedPoint.SetActive(tOpen || tLevelUp);
        if (this.m_SelectIcon.activeSelf)
        {
            CEventManager.Instance.FireEvent(EEventType.G_NewEquipGhostState, tLevelUp);
        }
    }

    public bool IsRedPoint()
    {
        return this.m_RedPoint.activeSelf;
    }

    /// <summary>
    /// Plays a click sound and acts by m_Type: E_NoOpen shows a tip (only if m_CopyScene is set),
    /// E_NoHaveButCanOpen sends an open request, E_NoEquip shows a tip, and E_EquipItem does
    /// nothing. It then runs the same event sequence as FirstClick.
    /// </summary>
    public void ItemBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        // The message is built on every click but sent only in the openable case.
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_EquipGhost_Ask tMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_EquipGhost_Ask();
        switch (this.m_Type)
        {
            case EEquipGhostStateType.E_NoOpen:
                {
                    if(this.m_CopyScene != null)
                    {
                        MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662414) + this.m_CopyScene.LimitDesc);
                    }
                }
                break;
            case EEquipGhostStateType.E_NoHaveButCanOpen:
                {
                    // Requests the open with OptType 0 and the slot number as Param.
                    tMsg.OptType = 0;
                    tMsg.Param = this.m_EquipComponent;
                    NetworkSystem.Instance.SendMessage(tMsg);
                }
                break;
            case EEquipGhostStateType.E_NoEquip:
                {
                    MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662415));
                }
                break;
            case EEquipGhostStateType.E_EquipItem:
                {

                }
                break;
        }
        CEventManager.Instance.FireEvent(EEventType.OnEquipGhostItemClick, this.m_EquipComponent);
        CEventManager.Instance.FireEvent(EEventType.OnEquipGhostItemSelect);
        bool tOpen = EquipGhostData.CheckEquipGhostCanOpen(this.m_EquipComponent);
        bool tLevelUp = EquipGhostData.CheckFuLingLevelUp(this.m_EquipComponent);
        // When the slot can be opened, the state event carries false even if a level-up is also
        // available; otherwise it carries the level-up result.
        if(!tOpen)
        {
            CEventManager.Instance.FireEvent(EEventType.G_NewEquipGhostState, tLevelUp);
        }
        else
        {
            CEventManager.Instance.FireEvent(EEventType.G_NewEquipGhostState, false);
        }
        this.SetSelectTrue();
    }

    /// <summary>
    /// Runs the same click, select and state events as ItemBtnOnClick, then selects the row, but
    /// plays no sound and sends no request or tip.
    /// </summary>
    public void FirstClick()
    {
        CEventManager.Instance.FireEvent(EEventType.OnEquipGhostItemClick, this.m_EquipComponent);
        CEventManager.Instance.FireEvent(EEventType.OnEquipGhostItemSelect);
        bool tOpen = EquipGhostData.CheckEquipGhostCanOpen(this.m_EquipComponent);
        bool tLevelUp = EquipGhostData.CheckFuLingLevelUp(this.m_EquipComponent);
        if (!tOpen)
        {
            CEventManager.Instance.FireEvent(EEventType.G_NewEquipGhostState, tLevelUp);
        }
        else
        {
            CEventManager.Instance.FireEvent(EEventType.G_NewEquipGhostState, false);
        }
        this.SetSelectTrue();
    }

    /// <summary>
    /// Fires only the select event and shows the icon, without the click or state events.
    /// </summary>
    public void SetSelect()
    {
        CEventManager.Instance.FireEvent(EEventType.OnEquipGhostItemSelect);
        this.SetSelectTrue();
    }
}

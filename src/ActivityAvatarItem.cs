/*
 * Builds and drives one entry in the avatar list. Awake binds the widgets by index from the
 * AttributeList on the root. InitItem stores one table row and shows its name, its lock or open
 * state and a marker if it is the avatar now shown. The lock state compares the row's UnLockLevel
 * with the player's ActivityAvatarLevel, read fresh from the player data pool on each call and
 * never written here. A click deselects every item through an event, reselects this item, then
 * fires a second event carrying this item's root object so the panel can switch its preview.
 */
using System.Collections.Generic;
using Shark;
using UnityEngine;
public class ActivityAvatarItem : ComponentBase
{
    private GameObject m_SelectIcon;

    private UILabel m_AvatarName;

    private UILabel m_LockObj;

    private GameObject m_Show;

    private GameObject m_OpenObj;

    /// <summary>
    /// Row set by InitItem; it stays null until then, so UpdateItem, SetSelectFalse and the
    /// AvatarData getter need InitItem to have run first.
    /// </summary>
    private Tab_ActivityShowBase m_Data;

    private bool m_bIsSelect;

    public Tab_ActivityShowBase AvatarData
    {
        get
        {
            return this.m_Data;
        }
    }

    public override void Awake()
    {
        this.InitInspector();
    }

    /// <summary>
    /// The indices follow the fixed order of the prefab's AttributeList: 0 select icon, 1 name
    /// label, 2 lock label, 3 show marker, 4 open marker; button 0 is the item itself. Reordering
    /// the prefab list breaks these lookups.
    /// </summary>
    private void InitInspector()
    {
        AttributeList component = this.rootTransform.GetComponent<AttributeList>();
        List<GameObject> lstGameObj = component.m_lstGameObj;
        this.m_SelectIcon = lstGameObj[0];
        this.m_AvatarName = lstGameObj[1].GetComponent<UILabel>();
        this.m_LockObj = lstGameObj[2].GetComponent<UILabel>();
        this.m_Show = lstGameObj[3];
        this.m_OpenObj = lstGameObj[4];
        component.m_lstUIButton[0].onClick.Add(new EventDelegate(new EventDelegate.Callback(this.ItemBtnOnClick)));
    }

    /// <summary>
    /// Resets selection, so an item rebuilt by the panel always starts unselected until the panel
    /// selects it.
    /// </summary>
    public void InitItem(Tab_ActivityShowBase vData)
    {
        this.m_bIsSelect = false;
        this.m_Data = vData;
        this.m_AvatarName.text = this.m_Data.Name;
        ActivityAvatarData activityAvatarData = GameManager.gameManager.PlayerDataPool.ActivityAvatarData;
        this.m_SelectIcon.SetActive(false);
        // Equal levels count as unlocked. For example, UnLockLevel 5 at avatar level 3 shows
        // "LV.5" plus the dictionary text and hides the open marker, while at level 5 the open
        // marker shows.
        if (this.m_Data.UnLockLevel > activityAvatarData.ActivityAvatarLevel)
        {
            this.m_LockObj.text = "LV." + this.m_Data.UnLockLevel + StrDictionary.GetSimpleString(1662046);
            this.m_LockObj.gameObject.SetActive(true);
            this.m_OpenObj.SetActive(false);
        }
        else
        {
            this.m_LockObj.gameObject.SetActive(false);
            this.m_OpenObj.SetActive(true);
        }
        if (activityAvatarData.CurActiveActivityAvatarId == this.m_Data.ID)
        {
            this.m_Show.SetActive(true);
        }
        else
        {
            this.m_Show.SetActive(false);
        }
    }

    /// <summary>
    /// Refreshes lock and show state after a level or model change and keeps the current selection
    /// as it is.
    /// </summary>
    public void UpdateItem()
    {
        ActivityAvatarData activityAvatarData = GameManager.gameManager.PlayerDataPool.ActivityAvatarData;
        if (this.m_Data.UnLockLevel > activityAvatarData.ActivityAvatarLevel)
        {
            this.m_LockObj.text = "LV." + this.m_Data.UnLockLevel + StrDictionary.GetSimpleString(1662046);
            this.m_OpenObj.SetActive(false);
        }
        else
        {
            this.m_LockObj.gameObject.SetActive(false);
            this.m_OpenObj.SetActive(true);
        }
        if (activityAvatarData.CurActiveActivityAvatarId == this.m_Data.ID)
        {
            this.m_Show.SetActive(true);
            return;
        }
        this.m_Show.SetActive(false);
    }

    public void SetSelectTrue()
    {
        this.m_bIsSelect = true;
        this.m_SelectIcon.SetActive(true);
    }

    /// <summary>
    /// Besides clearing the highlight, this reapplies the lock or open visibility from the current
    /// avatar level.
    /// </summary>
    public void SetSelectFalse()
    {
        this.m_bIsSelect = false;
        this.m_SelectIcon.SetActive(false);
        ActivityAvatarData activityAvatarData = GameManager.gameManager.PlayerDataPool.ActivityAvatarData;
        if (this.m_Data.UnLockLevel > activityAvatarData.ActivityAvatarLevel)
        {
            this.m_LockObj.gameObject.SetActive(true);
            this.m_OpenObj.SetActive(false);
            return;
        }
        this.m_LockObj.gameObject.SetActive(false);
        this.m_OpenObj.SetActive(true);
    }

    /// <summary>
    /// Order matters: the SelectTrue event makes the panel deselect every item, this one included,
    /// so SetSelectTrue must come after it or no item would stay highlighted; the click event then
    /// lets the panel update its preview and buttons.
    /// </summary>
    public void ItemBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021);
        ActivityAvatarData activityAvatarData = GameManager.gameManager.PlayerDataPool.ActivityAvatarData;
        CEventManager.Instance.FireEvent(EEventType.ActivityAvatarBtnSelectTrue);
        this.SetSelectTrue();
        CEventManager.Instance.FireEvent<GameObject>(EEventType.ActivityAvatarBtnOnClick, this.rootObj);
    }
}

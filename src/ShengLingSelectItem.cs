/*
 * Shows one selectable scene-type entry. InitItem writes the type name into a label and checks the
 * type's unlock conditions, turning the name red when one is unmet. A click plays a sound, then
 * either shows a lock tip or fires OnShenLingSelectType with the row. The click handler reads the
 * row and lock flag stored by InitItem, so before InitItem runs a click only plays the sound.
 */
using UnityEngine;
using ixlavo.hotfix;

public class ShengLingSelectItem : ComponentBase
{
    private UILabel m_SelectName;

    private Shark.Tab_ShengLingCopySceneType m_Data;

    /// <summary>
    /// True when an unlock condition of the current row is unmet; recomputed from false on every
    /// InitItem.
    /// </summary>
    private bool m_IsLock;

    private void InitInspector()
    {
        // Slot 0 of the attribute list must be the name label; the button is taken from the root
        // object itself.
        var infoList = GetAttrList().m_lstGameObj;

        m_SelectName = infoList[0].GetComponent<UILabel>();

        EventDelegate.Add(rootObj.GetComponent<UIButton>().onClick, ItemBtnOnClick);
    }

    public override void Dispose()
    {
        Utils.RemoveButtonOnClickEnvent(rootObj.GetComponent<UIButton>());
    }

    public override void Awake()
    {
        InitInspector();
    }

    #region 1.初始化界面

    /// <summary>
    /// Called again on every init, so InitInspector runs here even after Awake; the click handler
    /// is added to the button only once.
    /// </summary>
    public void InitItem(Shark.Tab_ShengLingCopySceneType vData)
    {
        InitInspector();
        m_Data = vData;
        m_SelectName.text = vData.TypeName;
        // The default color is set before the lock check, so a reused entry that was locked loses
        // its red color.
        m_SelectName.color = Utils.GetColorByString("1c2832");

        m_IsLock = false;
        // UnLockTypeList and UnLockParamList are read in parallel by index. Type 1 compares player
        // level, type 2 compares the total equip level, and other types never lock. E.g. types [1,
        // 2] with params [30, 5] lock a level 25 player at the first entry.
        for (int i = 0; i < vData.UnLockTypeList.Count; i++)
        {
            var vLockType = vData.UnLockTypeList[i];
            var vLockValue = vData.UnLockParamList[i];
            // -1 marks an unused condition slot.
            if (vLockType == -1)
            {
                continue;
            }
            switch (vLockType)
            {
                case 1:
                    if (GameManager.gameManager.PlayerDataPool.AttrData.Level < vLockValue)
                    {
                        m_IsLock = true;
                    }

                    break;
                case 2:
                    if (GameManager.gameManager.PlayerDataPool.PetData.GetAllShengLingEquipLvl() < vLockValue)
                    {
                        m_IsLock = true;
                    }

                    break;
            }
            // One unmet condition is enough, so the rest are skipped.
            if (m_IsLock)
            {
                break;
            }
        }

        if (m_IsLock)
        {
            m_SelectName.color = Utils.GetColorByString("ff0a0a");
        }
    }

    #endregion

    #region 2.事件处理

    public void ItemBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);

        if (m_Data == null)
        {
            return;
        }

        if (m_IsLock)
        {
            // The tip text is the row's LockStrId dictionary entry, formatted with the first
            // unlock parameter.
            MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{" + m_Data.LockStrId + "}", m_Data.UnLockParamList[0]));
            return;
        }

        // Unlocked entries hand the whole row to whatever listens for the selection event.
        CEventManager.Instance.FireEvent(EEventType.OnShenLingSelectType, m_Data);
    }

    #endregion
}

/*
 * Shows one equipment entry in a list: its icon, name, a status text and a selection marker. Awake
 * wires the child objects by fixed index, InitItem binds the item, and a click broadcasts that
 * item to other listeners.
 */
using System.Collections.Generic;

using Games.Item;
using UnityEngine;


public class EquipZhuHunItem:ComponentBase
{
    private UIItemCtrl m_EquipItem;

    private UILabel m_EquipName;
    private UILabel m_ParamLabel;

    private GameObject m_SelectIcon;

    private CItem m_Item;

    public long EquipGuid
    {
        get
        {
            if (m_Item!=null)
            {
                return m_Item.ItemGuid;
            }
            // -1 means no item is bound yet.
            return -1;
        }
    }

    public override void Awake()
    {
        InitInspector();
    }

    private void InitInspector()
    {
        AttributeList mList = rootObj.GetComponent<AttributeList>();
        List<GameObject> mGameObjectList = mList.m_lstGameObj;

        // The AttributeList must hold at least six objects (indexes 0–5) and one button, or these
        // lookups throw.
        m_EquipItem = CheckAndAddComp<UIItemCtrl>(mGameObjectList[0]);
        //特效
        m_EquipItem.SetQualityEffect(mGameObjectList[4]);
        m_EquipItem.SetItemTitle(mGameObjectList[5]);
        m_EquipItem.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_EquipItem.NoneBtnOnClick));
        m_EquipName = mGameObjectList[1].GetComponent<UILabel>();
        m_ParamLabel = mGameObjectList[2].GetComponent<UILabel>();
        m_SelectIcon = mGameObjectList[3];

        UIButton eComItemBtn = mList.m_lstUIButton[0];
        // The whole row's click comes from this button; the icon's own button gets NoneBtnOnClick
        // instead.
        eComItemBtn.onClick.Add(new EventDelegate(ItemBtnOnClick));

    }

    /// <summary>
    /// 初始化item
    /// </summary>
    public void InitItem(CItem vEquip)
    {
        // A null item is ignored, so any item bound earlier stays in place.
        if (vEquip == null)
        {
            Debug.LogError(" equip is null hrere");
            return;
        }

        m_Item = vEquip;

        m_EquipItem.ChangeItem(vEquip);
        //名字
        m_EquipName.text = vEquip.GetName();
        //各种等级
        if (vEquip.GetEquipAttrTab.JieLvl < 7)
        {
            // Below tier 7 this text is always used. At tier 7 or above, both levels at 15 get the
            // next text, and anything else gets the last one (tier 8 with levels 15 and 14, for
            // example).
            m_ParamLabel.text = StrDictionary.GetSimpleString(1662442);
        }
        else
        {
            if (vEquip.ShenBingLevel ==15 && vEquip.BaoShiLevel == 15)
            {
                m_ParamLabel.text = StrDictionary.GetSimpleString(1662443);
            }
            else
            {
                m_ParamLabel.text = StrDictionary.GetSimpleString(1662444);
            }
        }
    }

    /// <summary>
    /// 设置为选择
    /// </summary>
    public void SetSelectTrue()
    {
        m_SelectIcon.SetActive(true);
    }

    /// <summary>
    /// 取消选择
    /// </summary>
    public void SetSelectFalse()
    {
        m_SelectIcon.SetActive(false);
    }

    /// <summary>
    /// 点击
    /// </summary>
    public void ItemBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);

        // With no item bound, a click only plays the sound.
        if (m_Item!=null)
        {
            //先把之前的取消勾选
            CEventManager.Instance.FireEvent(EEventType.CloseIsSelect);

            // The event is fired before this marker is set, so if this entry also reacts to
            // CloseIsSelect, its own marker is not cleared afterward.
            SetSelectTrue();

            //通知外面这个装备被点击了
            CEventManager.Instance.FireEvent(EEventType.EquipZhuHunItemClick, m_Item);
        }
       
        
    }
}

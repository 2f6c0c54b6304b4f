/*
 * Drives a confirmation panel for breaking down one piece of equipment, in a normal mode and a
 * costlier high mode chosen by a toggle. SetAttributes wires the child widgets once from the
 * AttributeList. While the panel's root is enabled it listens for an item event, and InitData
 * stores that equipment and rebuilds the reward grid through InitUI. InitUI fills the grid with
 * one real material slot followed by star-rated placeholder slots, and FakeItemOnClick opens a
 * positioned tip for a placeholder. OkBtnOnClick reads the mode that InitUI last set, checks
 * currency and bag space, and sends the decompose request for the stored equipment.
 */
using System;
using UnityEngine;

public class EquipDecomposePanel : ComponentBase
{
    /// <summary>
    /// Grid that holds the reward slots; InitUI destroys and refills its children on every rebuild.
    /// </summary>
    private UIGrid m_grid;
    /// <summary>
    /// Template cloned once per slot by InitUI; each clone is expected to have "Item" and
    /// "FakeItem" children.
    /// </summary>
    private GameObject m_prfbItem;
    private UILabel m_contentLabel;
    private UIToggle m_toggleBtn;
    private UILabel m_rightBtnTxt;
    private GameObject m_moneyContainer;
    private UILabel m_moneyLabel;
    private GameObject m_tipsContainer;
    private UILabel m_itemNameLabel;
    private UILabel m_itemDescLabel;
    /// <summary>
    /// Mode last drawn by InitUI. OkBtnOnClick takes the cost and the required bag space from this
    /// flag, so it always matches what the player saw.
    /// </summary>
    private bool m_bIsHightDecompose;
    /// <summary>
    /// Set by InitData before InitUI runs, because InitUI reads its ItemId. FakeItemOnClick and
    /// OkBtnOnClick also read it.
    /// </summary>
    private Games.Item.CItem m_equipItem;
    /// <summary>
    /// Effect prefab cloned under every placeholder slot and once into the tip's item frame.
    /// </summary>
    private GameObject m_prfbQualityEffect;

    public override void Awake()
    {
        SetAttributes();
        // Calls the enable handler with this panel's own root name so its name check passes. The
        // item event subscription is then active from the start, not only after the first enable
        // event.
        HandleOnEnable(((UnityEngine.Object)rootObj).name);
        // These events carry an object name; both handlers ignore any name other than this panel's
        // root.
        CEventManager.Instance.RegisterEvent<string>((EEventType)1311, new MyEventHandler<string>(HandleOnEnable));
        CEventManager.Instance.RegisterEvent<string>((EEventType)1312, new MyEventHandler<string>(HandleOnDisable));
    }

    private void SetAttributes()
    {
        // Indices 0 to 15 are fixed slots, so the order of the prefab's list must match these
        // assignments.
        AttributeList attrList = GetAttrList();
        m_grid = attrList.m_lstGameObj[0].GetComponent<UIGrid>();
        m_prfbItem = attrList.m_lstGameObj[1];
        // Attaches an item control to the template object and routes its button to BtnOnClick.
        UIItemCtrl itemCtrl = this.CheckAndAddComp<UIItemCtrl>(m_prfbItem.gameObject, true, (GameObject)null);
        itemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(itemCtrl.BtnOnClick)));
        m_contentLabel = attrList.m_lstGameObj[2].GetComponent<UILabel>();
        m_toggleBtn = attrList.m_lstGameObj[3].GetComponent<UIToggle>();
        m_rightBtnTxt = attrList.m_lstGameObj[4].GetComponent<UILabel>();
        m_moneyContainer = attrList.m_lstGameObj[5];
        m_moneyLabel = attrList.m_lstGameObj[6].GetComponent<UILabel>();
        m_tipsContainer = attrList.m_lstGameObj[7];
        m_itemNameLabel = attrList.m_lstGameObj[8].GetComponent<UILabel>();
        m_itemDescLabel = attrList.m_lstGameObj[9].GetComponent<UILabel>();
        m_toggleBtn.onChange.Add(new EventDelegate(new EventDelegate.Callback(OnToggleChange)));
        // Slots 10 and 11 both act as cancel and close the panel.
        attrList.m_lstGameObj[10].GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(CancleBtnOnClick)));
        attrList.m_lstGameObj[11].GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(CancleBtnOnClick)));
        attrList.m_lstGameObj[12].GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(OkBtnOnClick)));
        attrList.m_lstGameObj[13].GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(TipsMaskOnClick)));
        m_prfbQualityEffect = attrList.m_lstGameObj[14];
        itemCtrl.SetQualityEffect(m_prfbQualityEffect);
        itemCtrl.SetItemTitle(attrList.m_lstGameObj[15]);
        // The tip popup gets one quality effect, added here once and reused for every placeholder
        // tip.
        GameObject itemFrame = ((Component)m_tipsContainer.transform.Find("Container/PopBoxBg/AbovePanelShows/ItemFrame")).gameObject;
        GameObject effectObj = NGUITools.AddChild(itemFrame, m_prfbQualityEffect, true);
        QualityEffect qualityEffect = this.CheckAndAddComp<QualityEffect>(effectObj, true, (GameObject)null);
        UISprite itemIcon = ((Component)itemFrame.transform.Find("ItemIcon")).GetComponent<UISprite>();
        effectObj.transform.localPosition = ((Component)itemIcon).transform.localPosition;
        // Placed at the icon's position and drawn 3 depth levels above it so it renders on top of
        // the icon.
        qualityEffect.SetQualityEffect(5, false, ((UIWidget)itemIcon).depth + 3);
    }

    public void InitData(Games.Item.CItem vEquipItem)
    {
        // Reached through the item event that HandleOnEnable subscribes while the panel is shown.
        m_equipItem = vEquipItem;
        // Rebuilds with the current toggle state, so the panel keeps whichever mode was last
        // chosen.
        InitUI(m_toggleBtn.value);
    }

    public void OnToggleChange()
    {
        // Switching to high mode below VIP level 7 shows tip 1550 and turns the toggle back off
        // without rebuilding the grid.
        if (m_toggleBtn.value && GameManager.gameManager.PlayerDataPool.VipLvl < 7)
        {
            MessageTipManager.ShowTips(1550, new object[0]);
            m_toggleBtn.value = false;
            return;
        }
        ((Behaviour)((Component)m_toggleBtn).gameObject.transform.Find("Sprite").GetComponent<UISprite>()).enabled = m_toggleBtn.value;
        InitUI(m_toggleBtn.value);
    }

    private void InitUI(bool bIsHight)
    {
        // Old slots are destroyed first so that switching modes does not stack new slots on top of
        // old ones.
        NGUITools.DestroyChildren(((Component)m_grid).transform);
        m_bIsHightDecompose = bIsHight;
        // The first entry is the item id for the real material slot; each later entry is a star
        // count for one placeholder slot. Normal mode gives 1 material plus placeholders of 3 and
        // 2 stars. High mode gives 1 material plus placeholders of 3, 3 and 2 stars.
        int[] normalItems = new int[] { 103000501, 3, 2 };
        int[] hightItems = new int[] { 103000501, 3, 3, 2 };
        int[] items;
        GameObject itemObj, fakeItem, starObj;
        Games.Item.CItem materialItem;
        Shark.Tab_CommonItem commonItem;
        if (bIsHight)
        {
            items = hightItems;
            ((Component)m_rightBtnTxt).transform.localPosition = new Vector3(0f, 9f);
            m_moneyContainer.transform.localPosition = new Vector3(-17f, -12f);
            m_moneyContainer.SetActive(true);
            // Row 22's Param is the high-mode price; OkBtnOnClick checks the same row before
            // sending.
            Shark.Tab_ClientConfig clientConfig = Shark.DataInstance<Shark.Tab_ClientConfig>.Instance.GetDataById(22);
            // If the row is missing, the money label keeps whatever text it had before.
            if (clientConfig != null)
            {
                m_moneyLabel.text = clientConfig.Param.ToString();
                // Counts as affordable when the balance is at least Param. For example, Param 100
                // with a balance of 100 takes the first colour, and a balance of 99 takes the
                // second.
                if (!(GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao() < clientConfig.Param))
                {
                    UIManager.SetLabelColor(m_moneyLabel, "[" + StrDictionary.GetClientDictionaryString("#{3732}", new object[0]) + "]");
                }
                else
                {
                    UIManager.SetLabelColor(m_moneyLabel, "[" + StrDictionary.GetClientDictionaryString("#{3712}", new object[0]) + "]");
                }
            }
        }
        else
        {
            ((Component)m_rightBtnTxt).transform.localPosition = new Vector3(0f, 0f);
            m_moneyContainer.SetActive(false);
            items = normalItems;
        }

        for (int index = 0; index < items.Length; index++)
        {
            itemObj = NGUITools.AddChild(((Component)m_grid).gameObject, m_prfbItem, true);
            itemObj.SetActive(true);
            ((UnityEngine.Object)itemObj).name = items[index].ToString();
            // Only slot 0 shows a real item; every other slot shows the placeholder.
            if (index == 0)
            {
                UIItemCtrl uiItemCtrl = this.CheckAndAddComp<UIItemCtrl>(((Component)itemObj.transform.Find("Item")).gameObject, true, (GameObject)null);
                ((Component)itemObj.transform.Find("FakeItem")).gameObject.SetActive(false);
                uiItemCtrl.rootObj.SetActive(true);
                materialItem = new Games.Item.CItem();
                materialItem.ItemId = items[index];
                // The needed count comes from the equipment's own table row, not the material's.
                // If that row is missing, ItemCount is not set here.
                commonItem = Shark.DataInstance<Shark.Tab_CommonItem>.Instance.GetDataById(m_equipItem.ItemId);
                if (commonItem != null)
                {
                    materialItem.ItemCount = (int)EquipCompoundPanel.GetMatialNeedCount(commonItem);
                }
                materialItem.ItemShowGetPath = false;
                uiItemCtrl.ChangeItem(materialItem);
                uiItemCtrl.SetShowGetWay(false);
            }
            else
            {
                ((Component)itemObj.transform.Find("Item")).gameObject.SetActive(false);
                fakeItem = ((Component)itemObj.transform.Find("FakeItem")).gameObject;
                // Each placeholder gets its own effect clone, drawn 3 depth levels above its
                // sprite.
                GameObject effectObj = NGUITools.AddChild(fakeItem, m_prfbQualityEffect, true);
                QualityEffect qualityEffect = this.CheckAndAddComp<QualityEffect>(effectObj, true, (GameObject)null);
                UISprite sprite = ((Component)fakeItem.transform.Find("Sprite")).GetComponent<UISprite>();
                qualityEffect.SetQualityEffect(5, false, ((UIWidget)sprite).depth + 3);
                UIEventListener.Get(fakeItem).onClick = new UIEventListener.VoidDelegate(FakeItemOnClick);
                fakeItem.SetActive(true);
                starObj = ((Component)fakeItem.transform.Find("Star")).gameObject;
                // Turns on the first N children of Star, where N is the entry value. Star needs at
                // least as many children as the largest entry, which is 3 here.
                for (int starIndex = 0; starIndex < items[index]; starIndex++)
                {
                    ((Component)starObj.transform.GetChild(starIndex)).gameObject.SetActive(true);
                }
            }
        }

        // Called after all slots are added so the grid lays out the final set.
        m_grid.Reposition();
    }

    private void FakeItemOnClick(GameObject vGo)
    {
        // vGo is the FakeItem, and its parent is the slot named in InitUI. For example, a parent
        // named "3" gives 3 stars.
        int starCount = int.Parse(((UnityEngine.Object)((Component)vGo.transform.parent).gameObject).name);
        GameObject starObj = ((Component)m_tipsContainer.transform.Find("Container/PopBoxBg/AbovePanelShows/ItemFrame/Star")).gameObject;
        // Every star child is set explicitly, including the ones turned off, because the same tip
        // is reused across clicks with different star counts.
        for (int index = 0; index < starObj.transform.childCount; index++)
        {
            if (index < starCount)
            {
                ((Component)starObj.transform.GetChild(index)).gameObject.SetActive(true);
            }
            else
            {
                ((Component)starObj.transform.GetChild(index)).gameObject.SetActive(false);
            }
        }
        // Converts the clicked item's world position into the first UIRoot's local space. The tip
        // is then placed 216 units right and 35 up from that point.
        Vector3 localPos = ((Component)UIRoot.list[0]).transform.InverseTransformPoint(vGo.transform.position);
        m_tipsContainer.transform.localPosition = localPos + new Vector3(216f, 35f);
        m_itemNameLabel.text = StrDictionary.GetClientDictionaryString("#{1553}", new object[0]);
        // Maps MenPai to a dictionary key offset. For example, MenPai 20 gives index 1 and the key
        // "#{1667107}".
        int menPaiIndex = Singleton<ObjManager>.Instance.MainPlayer.MenPai / 10 - 1;
        // The description is formatted with that looked-up string, the star count and the
        // equipment's JieLvl.
        m_itemDescLabel.text = StrDictionary.GetClientDictionaryString("#{1552}", new object[]{ StrDictionary.GetClientDictionaryString("#{" + (1667106 + menPaiIndex) + "}", new object[0]), starCount, m_equipItem.GetEquipAttrTab.JieLvl });
        UIAnimationUtil.AddPopUIAnimation(2, m_tipsContainer);
    }

    private void HightInit()
    {
        m_bIsHightDecompose = true;
    }

    public void CancleBtnOnClick()
    {
        UIManager.CloseUI(455, true, false, null, new object[0]);
    }

    private void OnCloseCallBack()
    {
        rootObj.SetActive(false);
    }

    public void OkBtnOnClick()
    {
        // The panel is closed first, so every failure tip below appears after it has already
        // closed.
        UIManager.CloseUI(455, true, false, null, new object[0]);
        // Number of free bag slots the request needs. It equals the count of placeholder slots
        // InitUI shows for the mode.
        int num = 0;
        if (m_bIsHightDecompose)
        {
            Shark.Tab_ClientConfig clientConfig = Shark.DataInstance<Shark.Tab_ClientConfig>.Instance.GetDataById(22);
            if (clientConfig == null)
            {
                // A missing config row aborts without any tip.
                return;
            }
            if (GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao() < clientConfig.Param)
            {
                MessageTipManager.ShowTips(1549, new object[0]);
                return;
            }
            num = 3;
        }
        else
        {
            num = 2;
        }
        // For example, high mode with only 2 free slots shows tip 11624 and sends nothing.
        if (GameManager.gameManager.PlayerDataPool.BackPack.GetCanContainerSize() < num)
        {
            MessageTipManager.ShowTips(11624, new object[0]);
            return;
        }
        // The request carries only the equipment's guid and the mode flag.
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_EquipDecompose_Ask ask = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_EquipDecompose_Ask();
        ask.EquipGuid = m_equipItem.ItemGuid;
        ask.IsHight = m_bIsHightDecompose;
        Shark.NetworkSystem.Instance.SendMessage(ask);
    }

    public void TipsMaskOnClick()
    {
        // Plays the close animation; the container is deactivated only after it finishes.
        UIAnimationUtil.CommonCloseUI(m_tipsContainer, new EventDelegate.Callback(OnCloseFinished));
    }

    private void OnCloseFinished()
    {
        m_tipsContainer.SetActive(false);
    }

    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        // Refreshes the content text each time the panel is shown.
        m_contentLabel.text = StrDictionary.GetClientDictionaryString("#{1551}", new object[0]);
        // Starts receiving equipment through InitData while the panel is visible.
        CEventManager.Instance.RegisterEvent<Games.Item.CItem>((EEventType)1305, new MyEventHandler<Games.Item.CItem>(InitData));
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        // Stops item updates while the panel is hidden.
        CEventManager.Instance.UnRegisterEvent<Games.Item.CItem>((EEventType)1305, new MyEventHandler<Games.Item.CItem>(InitData));
    }

    public override void Dispose()
    {
        // Drops the item subscription and both name-event subscriptions added in Awake.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>((EEventType)1311, new MyEventHandler<string>(HandleOnEnable));
        CEventManager.Instance.UnRegisterEvent<string>((EEventType)1312, new MyEventHandler<string>(HandleOnDisable));
    }
}

/*
 * Shows a message box with a title and text given by the caller, plus a list of card names colored
 * by quality, and offers to send the player to the card shop. Init must run before any button is
 * used, because the OK path reads the star picture info and the card list that Init stores. Mask,
 * cancel, close and OK all go through the same animated close. That close ends by deactivating the
 * root object rather than destroying it, so the box is reused and Init rebuilds its rows each
 * time.
 */
using System.Collections.Generic;
using UnityEngine;

using Shark;

public class CardShortageMessageBox : ComponentBase
{
    public UILabel m_titleLabel;
    public UILabel m_contentLabel;

    public UIScrollView m_scrollView;
    public GameObject m_prfbCardName;
    public UIGrid m_grid;

    private ListStarPictureInfo m_lspi;
    private List<ListCardInfo> m_cardList;

    public override void Awake()
    {
        SetAttributes();
    }

    private void SetAttributes()
    {
        // Fields and handlers are bound by position in the attribute list, so the prefab's list
        // must keep this order: 0 title, 1 content, 2 scroll view, 3 row prefab, 4 grid, 5 mask, 6
        // OK, 7 cancel, 8 close.
        AttributeList attrList = GetAttrList();
        m_titleLabel = attrList.m_lstGameObj[0].GetComponent<UILabel>();
        m_contentLabel = attrList.m_lstGameObj[1].GetComponent<UILabel>();
        m_scrollView = attrList.m_lstGameObj[2].GetComponent<UIScrollView>();
        m_prfbCardName = attrList.m_lstGameObj[3];
        m_grid = attrList.m_lstGameObj[4].GetComponent<UIGrid>();

        attrList.m_lstGameObj[5].GetComponent<UIButton>().onClick.Add(new EventDelegate(MaskLayerOnClick));

        attrList.m_lstGameObj[6].GetComponent<UIButton>().onClick.Add(new EventDelegate(OkBtnOnClick));
        attrList.m_lstGameObj[7].GetComponent<UIButton>().onClick.Add(new EventDelegate(CancleBtnOnClick));
        attrList.m_lstGameObj[8].GetComponent<UIButton>().onClick.Add(new EventDelegate(CloseBtnOnClick));
    }

    public void Init(ListStarPictureInfo lspi, string title, string content, List<ListCardInfo> list)
    {
        m_lspi = lspi;

        m_cardList = list;

        m_titleLabel.text = title;
        m_contentLabel.text = content;

        //清空格子
        NGUITools.DestroyChildren(m_grid.transform);
        //初始化格子
        if (list != null)
        {
            // Old rows are destroyed first so that reopening the box never stacks rows from an
            // earlier call; a null list leaves the grid empty.
            int id;
            CardNameTableItem cti;
            GameObject go;
            Tab_CardBase tCardBase;
            for (int i = 0; i < list.Count; i++)
            {
                id = list[i].Id;

                go = NGUITools.AddChild(m_grid.gameObject, m_prfbCardName);
                cti = CheckAndAddComp<CardNameTableItem>(go);

                if (cti != null)
                {
                    // Each row's name and quality color come from the card table record for that
                    // id, and a row is filled only when its prefab copy yields a
                    // CardNameTableItem.
                    tCardBase = DataInstance<Tab_CardBase>.Instance.GetDataById(id);
                    cti.m_nameLabel.text = tCardBase.CardName;
                    UIManager.SetLabelColorByQuality(cti.m_nameLabel, tCardBase.Quality);
                }
            }
        }

        // Reposition is flagged for the grid's next update rather than done here, and the scroll
        // view is then reset to its start.
        m_grid.repositionNow = true;
        m_scrollView.ResetPosition();
    }

    public void GoToCardShopBtnOnClick()
    {
        // With no cards nothing is fired, but the OK handler has already started closing the box.
        if (m_cardList == null || m_cardList.Count <= 0)
            return;

        int id = m_cardList[0].Id;
        CEventManager.Instance.FireEvent(EEventType.UIReq_EmblemCommonExchangePanel);
        CEventManager.Instance.FireEvent<int>(EEventType.UI_CardShop_TabOnClick, 2);
        OnShowShopPanel();
    }

    private void OnShowShopPanel()
    {
        // These flags record that the shop was reached from the star picture tab and for which
        // star picture, so m_lspi must already have been set by Init.
        GameManager.gameManager.PlayerDataPool.CardGameData.GoToCardShopType = CardGameData.eGoToCardShopType.FromStarPictureTab;
        GameManager.gameManager.PlayerDataPool.CardGameData.ShouldOpenPanel = true;
        GameManager.gameManager.PlayerDataPool.CardGameData.OpenPanelForStarPictureId = m_lspi.m_starPictureId;
    }

    public void OkBtnOnClick()
    {
        // The close animation is started first, and the shop is requested after it.
        CloseBtnOnClick();

        GoToCardShopBtnOnClick();
    }

    public void CancleBtnOnClick()
    {
        CloseBtnOnClick();
    }

    public void CloseBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        UIAnimationUtil.CommonCloseUI(rootObj, OnCloseFinished);
    }

    void OnCloseFinished()
    {
        rootObj.SetActive(false);
    }

    public void MaskLayerOnClick()
    {
        CloseBtnOnClick();
    }

    public override void Dispose()
    {
        m_titleLabel = null;
        m_contentLabel = null;
        m_scrollView = null;
        m_prfbCardName = null;
        m_grid = null;
    }
}

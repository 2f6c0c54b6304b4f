/*
 * Shows one card's detail popup, owned by CardGamePanel, which supplies the parent panel and card
 * entry through Init. Each button first runs CloseBtnOnClick, which hides the shared mask, unmasks
 * the other cards and animates this popup closed. It then opens the compound dialog, the break
 * dialog or the card tips panel.
 */
using Shark;
using UnityEngine;
using Games.GlobeDefine;


public class CardDetailInfoPanel : ComponentBase {

    private CardGamePanel m_parentPanel;
    private CardTableItem m_cti;
    private int m_score = -1;

    public override void Awake() {
        SetAttributes();
    }

    private void SetAttributes() {
        var attrListTemp = GetAttrList();
        UnityEngine.GameObject CloseTabButton = attrListTemp.m_lstGameObj[0];

        attrListTemp.m_lstGameObj[1].GetComponent<UIButton>().onClick.Add(new EventDelegate(this.CompoundBtnOnClick));
        attrListTemp.m_lstGameObj[2].GetComponent<UIButton>().onClick.Add(new EventDelegate(this.BreakBtnOnClick));
        attrListTemp.m_lstGameObj[3].GetComponent<UIButton>().onClick.Add(new EventDelegate(this.ShowCardTipsPanel));

        CloseTabButton.GetComponent<UIButton>().onClick.Add(new EventDelegate(this.CloseBtnOnClick));
        // Dragging over the close button also closes the popup.
        CloseTabButton.GetComponent<UIEventTrigger>().onDragOver.Add(new EventDelegate(this.CloseBtnOnClick));
    }

    private void Init(int cardId) {
    }

    /// <summary>
    /// 初始化整个面板
    /// </summary>
    /// <param name="cti">卡牌类，包含id和数量</param>
    public void Init(CardGamePanel parentPanel, CardTableItem cti) {
        m_parentPanel = parentPanel;
        m_cti = cti;
    }

    /// <summary>
    /// 关闭卡牌详细界面
    /// </summary>
    public void GoBack() {
        this.rootObj.SetActive(false);
    }

    /// <summary>
    /// 跳转到卡牌商店界面
    /// </summary>
    public void ToCardShopBtnOnClick() {
        CloseBtnOnClick();

        int cardId = m_cti.lci.Id;
        // Records the origin of the shop visit before firing the shop init event, so the shop can
        // read it when it opens.
        GameManager.gameManager.PlayerDataPool.CardGameData.GoToCardShopType = CardGameData.eGoToCardShopType.FromCardTab;
        CEventManager.Instance.FireEvent<int>(EEventType.CARD_SHOP_INIT, 2);
    }

    /// <summary>
    /// 跳转到卡牌图鉴界面
    /// </summary>
    public void ShowCardTipsPanel() {
        CloseBtnOnClick();
        m_parentPanel.ShowCardTipsPanel(m_cti.lci.Id, -1);
    }

    /// <summary>
    /// 显示卡牌碎片界面
    /// </summary>
    public void BreakBtnOnClick() {
        // Breaking needs at least one copy; otherwise only a failure sound and tip are shown and
        // the popup stays open.
        if (m_cti.lci.Count > 0) {
            CloseBtnOnClick();
            GameManager.gameManager.SoundManager.PlaySoundEffect(ESoundType.COMMON_CLICK_2);
            var breakDialog = this.CheckAndAddComp<SingleKindBreakDialog>(m_parentPanel.m_singleKindCardBreakPanel, true, null);
            UIAnimationUtil.AddPopUIAnimation(2, breakDialog.rootObj);
            breakDialog.Init(m_parentPanel, m_cti);

        } else
        {
            GameManager.gameManager.SoundManager.PlaySoundEffect(ESoundType.COMMON_CLICK_FAILED);
            MessageTipManager.ShowTips(ETipStringType.TIP_CARD_NUM_ZERO);
        }
    }

    /// <summary>
    /// 显示卡牌合成界面
    /// </summary>
    public void CompoundBtnOnClick() {
        // Order matters: the compound dialog's Init turns the shared mask back on after closing
        // has turned it off. Reversing the two calls would leave the mask hidden behind the open
        // dialog.
        CloseBtnOnClick();
        ShowCompoundDlg(m_parentPanel, m_cti.lci.Id);
    }

    /// <summary>
    /// Static, so other panels can open the compound dialog for any card id without a detail popup.
    /// </summary>
    public static void ShowCompoundDlg(CardGamePanel cardGamePanel, int nCardId)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(ESoundType.COMMON_CLICK_2);
        cardGamePanel.m_CardCompoundPanel.Init(cardGamePanel, nCardId);
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    public void CloseBtnOnClick() {
        m_parentPanel.m_cardWholeMask.SetActive(false);
        m_parentPanel.MaskOtherCard(m_cti, false);
        GameManager.gameManager.SoundManager.PlaySoundEffect(ESoundType.COMMON_CLICK_2);
        UIAnimationUtil.CommonCloseUI(rootObj, OnCloseFinish);
    }

    public void OnCloseFinish() {
        this.rootObj.SetActive(false);
    }

    public override void Dispose() {
    }
}

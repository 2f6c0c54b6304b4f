/*
 * Runs the dialog for combining card shards into copies of one card. Init, called with a card id,
 * loads the card row, the player's card count and shard score, and computes the upper bound for
 * the amount. The CurrentValue setter is the single path by which buttons, long presses and the
 * on-screen keyboard change the amount: it clamps the amount, recomputes the cost and refreshes
 * the labels. Keyboard events are subscribed only while the panel is shown, keyed by the root
 * object's name, and confirming sends one compound request to the server.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Games.GlobeDefine;
using UnityEngine;
using Shark;

public class CardCompoundDialog : ComponentBase
{
    public UILabel m_numLable;
    public GameObject m_minusBtn;
    public GameObject m_keyBoardConter;
    public GameObject m_plusBtn;
    public GameObject m_keyBoardPrfb;
    public UILabel m_scoreConsumeLabel;
    public UILabel m_scoreOwnedLabel;
    public BoxCollider m_confirmBoxCollider;
    public GameObject m_confirmEnableBtn;
    public GameObject m_confirmDisableBtn;
    public UILabel m_cardNameLabel;
    public UISprite m_cardFrame;
    public UITexture m_cardTex;
    public UILabel m_cardNumLabel;

    public Tab_CardBase m_cardBase;
    private string m_numInput;
    private ShopKeyBoardUI m_keyBoard;
    private CardGameData.eCardQuanlity m_quanlity;
    private BoxCollider m_keyBoardBoxCollider;
    public CardGamePanel m_parentPanel;
    private int m_scoreOwnedNum = 0;
    private int m_scoreConsumeNum = 0;
    private int m_cardId;

    public override void Awake()
    {
        SetAttributes();
        HandleOnEnable(this.rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.SHOW_CARD_COMPOUND_PANEL, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.CLOSE_CARD_COMPOUND_PANEL, HandleOnDisable);
    }

    /// <summary>
    /// Binds widgets by position in the attribute list, so the list order in the prefab must match
    /// these indices. Minus and plus get both a click handler for single taps and a
    /// RepeatPressEventTrigger, fed by UIEventTrigger press and release, for held presses.
    /// </summary>
    private void SetAttributes()
    {
        AttributeList attrListTemp = GetAttrList();

        m_numLable = attrListTemp.m_lstGameObj[0].GetComponent<UILabel>();
        m_minusBtn = attrListTemp.m_lstGameObj[1];
        m_keyBoardConter = attrListTemp.m_lstGameObj[2];
        m_plusBtn = attrListTemp.m_lstGameObj[3];
        m_keyBoardPrfb = attrListTemp.m_lstGameObj[4];
        m_scoreConsumeLabel = attrListTemp.m_lstGameObj[5].GetComponent<UILabel>();
        m_scoreOwnedLabel = attrListTemp.m_lstGameObj[6].GetComponent<UILabel>();
        m_confirmBoxCollider = attrListTemp.m_lstGameObj[7].GetComponent<BoxCollider>();
        m_confirmEnableBtn = attrListTemp.m_lstGameObj[8];
        m_confirmDisableBtn = attrListTemp.m_lstGameObj[9];
        m_cardNameLabel =  attrListTemp.m_lstGameObj[10].GetComponent<UILabel>();
        m_cardFrame =  attrListTemp.m_lstGameObj[11].GetComponent<UISprite>();
        m_cardTex =  attrListTemp.m_lstGameObj[12].GetComponent<UITexture>();
        m_cardNumLabel = attrListTemp.m_lstGameObj[13].GetComponent<UILabel>();
        attrListTemp.m_lstGameObj[14].GetComponent<UIButton>().onClick.Add(new EventDelegate(MaxBtnOnclick));
        attrListTemp.m_lstGameObj[15].GetComponent<UIButton>().onClick.Add(new EventDelegate(CloseBtnOnClick));
        attrListTemp.m_lstGameObj[16].GetComponent<UIButton>().onClick.Add(new EventDelegate(ConfirmCompoundBtnOnClick));
        RepeatPressEventTrigger trigger = m_minusBtn.AddComponent<RepeatPressEventTrigger>();
        trigger.onPress.AddListener(CompoundMinusBtnOnPress);
        UIEventTrigger eventTrigger = m_minusBtn.GetComponent<UIEventTrigger>();
        eventTrigger.onPress.Add(new EventDelegate(trigger.OnPointerDown));
        eventTrigger.onRelease.Add(new EventDelegate(trigger.OnPointerUp));
        m_minusBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(MinusBtnOnClick));

        trigger = m_plusBtn.AddComponent<RepeatPressEventTrigger>();
        trigger.onPress.AddListener(CompoundPlusBtnOnPress);
        eventTrigger = m_plusBtn.GetComponent<UIEventTrigger>();
        eventTrigger.onPress.Add(new EventDelegate(trigger.OnPointerDown));
        eventTrigger.onRelease.Add(new EventDelegate(trigger.OnPointerUp));
        m_plusBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(PlusBtnOnClick));
    }

    public int CardId
    {
        get { return m_cardId; }
        set { m_cardId = value; }
    }

    public int CardCount
    {
        get;
        set;
    }

    /// <summary>
    /// The setter also refreshes the cost label, whose color depends on CurrentValue and
    /// ScoreOwned, so both should be current before assigning.
    /// </summary>
    public int ScoreConsume
    {
        get { return m_scoreConsumeNum; }
        set
        {
            m_scoreConsumeNum = value;
            SetScoreConsumeCount(m_scoreConsumeNum);
        }
    }

    public int ScoreOwned
    {
        get { return m_scoreOwnedNum; }
        set {
            m_scoreOwnedNum = value;
            m_scoreOwnedLabel.text = m_scoreOwnedNum.ToString();
        }
    }

    #region Bargain number

    private int m_currentValue;
    /// <summary>
    /// Clamps to the range 0 to MaxValue and shows the max tip when the request is too high. Cost
    /// is amount times CompoundId; for example, an amount of 3 with CompoundId 50 gives
    /// ScoreConsume 150. m_currentValue is stored before ScoreConsume is set, because the color
    /// check reads CurrentValue.
    /// </summary>
    public int CurrentValue
    {
        get { return m_currentValue; }
        set
        {
            m_currentValue = value;
            if (m_currentValue < 0)
            {
                m_currentValue = 0;
            }
            if (m_currentValue > MaxValue)
            {
                m_currentValue = MaxValue;
                MessageTipManager.ShowTips(ETipStringType.TIP_CAR_AMOUNT_MAX);
            }
            var infoTemp = DataInstance<Tab_CardBase>.Instance.GetDataById(m_cardId);
            StringBuilder consumeTemp = new StringBuilder();
            ScoreConsume = m_currentValue * infoTemp.CompoundId;
            consumeTemp.Remove(0, consumeTemp.Length);
            consumeTemp.Append(m_currentValue);
            m_numLable.text = consumeTemp.ToString();
        }
    }

    private int m_maxValue;
    /// <summary>
    /// Set by Init to the most copies the player can afford without passing 99 cards. It is raised
    /// to 1 when that bound is 0, so the selector never shows an empty range.
    /// </summary>
    public int MaxValue
    {
        get { return m_maxValue; }
        set { m_maxValue = value; }
    }

    private int m_trueMaxValue;
    /// <summary>
    /// Keeps the bound before the raise to 1, so a value of 0 here means nothing can actually be
    /// made.
    /// </summary>
    public int TrueMaxValue
    {
        get { return m_trueMaxValue; }
        set { m_trueMaxValue = value; }
    }


    public void MinusBtnOnClick()
    {
        CurrentValue -= 1;
    }

    public void PlusBtnOnClick()
    {
        CurrentValue += 1;
    }

    /// <summary>
    /// Pressing again while already at the limit only repeats the limit tip.
    /// </summary>
    public void MaxBtnOnclick()
    {
        if (CurrentValue != MaxValue)
        {
            CurrentValue = MaxValue;
        }
        else
        {
            MessageTipManager.ShowTips(ETipStringType.TIP_CAR_AMOUNT_MAX);
            return;
        }
    }

    public void CompoundMinusBtnOnPress()
    {
        CurrentValue -= 1;
    }

    public void CompoundPlusBtnOnPress()
    {
        CurrentValue += 1;
    }

    #endregion

    public void CloseBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(ESoundType.COMMON_CLICK_2);
        UIAnimationUtil.CommonCloseUI(rootObj, OnCloseFinished);
    }

    private void OnCloseFinished()
    {
        m_cardTex.mainTexture = null;
        rootObj.SetActive(false);
        m_parentPanel.m_cardWholeMask.gameObject.SetActive(false);
    }

    /// <summary>
    /// The dialog starts closing before validation, so every outcome, including a rejected one,
    /// dismisses it. The byte cast holds because, once CardCount is below 99, MaxValue is at most
    /// 99 minus the count, or 1.
    /// </summary>
    public void ConfirmCompoundBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(ESoundType.COMMON_CLICK_2);
        CloseBtnOnClick();
        if (CurrentValue <= 0)
        {
            return;
        }
        if (CardCount >= 99)
        {
            MessageTipManager.ShowTips(ETipStringType.TIP_MAX_NUMBER);
            return;
        }
        // Rechecked here because MaxValue can be 1 even when the player owns fewer shards than one
        // copy costs.
        if (ScoreOwned < m_cardBase.CompoundId * CurrentValue)
        {
            MessageTipManager.ShowTips(ETipStringType.TIP_CARD_SHARD_NOT_ENOUGH);
            return;
        }
        var net = new GC_DispatchEventList.CG_Card_Break_Ask();
        net.isCardCompound = true;
        net.cardsId.Add(CardId);
        net.cardsAmount = new byte[1];
        net.cardsAmount[0] = (byte) CurrentValue;
        NetworkSystem.Instance.SendMessage(net);
    }

    //手机键盘输入
    public void InputOnChange()
    {
    }


    //点击某个区域，弹出键盘
    public void OnClickChangeLabel(GameObject vGo1)
    {
        // The keyboard is created once and kept until submit destroys it, so repeated taps on the
        // number label do not stack keyboards.
        if (m_keyBoard == null)
        {
            GameObject tmp = NGUITools.AddChild(m_keyBoardConter, m_keyBoardPrfb, true);
            m_keyBoard = this.CheckAndAddComp<ShopKeyBoardUI>(tmp, true, null);
            m_keyBoard.keyBoardType = EKeyBoardType.BuyKeyBoard;

            Transform sprBgTran = tmp.transform.Find("SpriteBg");
            if (sprBgTran != null)
            {
                m_keyBoardBoxCollider = sprBgTran.GetComponent<BoxCollider>();
                if (m_keyBoardBoxCollider != null)
                {
                    // Repositions the keyboard background's collider within the instantiated
                    // prefab.
                    m_keyBoardBoxCollider.center = new Vector3(386, -84, 0);
                }
            }
        }
    }

    /// <summary>
    /// Appends the pressed digit to the typed text and parses it; a null m_numInput concatenates as
    /// empty, so the first key alone becomes the value. The text is then reset to the clamped
    /// value, so with MaxValue 5, typing 1 then 2 gives 12, clamped to 5, and the next digit
    /// appends to "5".
    /// </summary>
    public void GetBuyKeyBoardNum(int clickedKeyNum, EKeyBoardType keyBoardType)
    {
        if (keyBoardType != EKeyBoardType.BuyKeyBoard)
        {
            return;
        }
        int tempNum = Int32.Parse(m_numInput + clickedKeyNum);
        CurrentValue = tempNum;
        m_numInput = CurrentValue.ToString();
    }

    public void BuyKeyBoardSubmit(EKeyBoardType keyBoardType)
    {
        if (keyBoardType != EKeyBoardType.BuyKeyBoard)
        {
            return;
        }
        if (m_keyBoard != null)
        {
            NGUITools.Destroy(m_keyBoard.rootObj);
            m_keyBoard = null;
        }
        m_numInput = null;
    }

    /// <summary>
    /// Removes the last digit by integer division of the shown amount: 23 becomes 2. A single digit
    /// gives 0, which becomes 1 with the typed text cleared, so the next key starts a fresh number.
    /// The typed text is only resynced when typing has started.
    /// </summary>
    public void BuyKeyBoardBack(EKeyBoardType keyBoardType)
    {
        if (keyBoardType != EKeyBoardType.BuyKeyBoard)
        {
            return;
        }
        int curNum = Int32.Parse(m_numLable.text);
        int tempNum = curNum/10;
        if (tempNum == 0)
        {
            CurrentValue = 1;
            m_numInput = null;
        }
        else
        {
            CurrentValue = tempNum;
        }
        if (m_numInput != null)
        {
            m_numInput = CurrentValue.ToString();
        }
    }

    /// <summary>
    /// The amount is shown in dark text when the owned score covers it, otherwise in red. This uses
    /// NGUI inline color codes.
    /// </summary>
    private void SetScoreConsumeCount(int nCount)
    {
        if (m_cardBase.CompoundId * CurrentValue <= ScoreOwned)
        {
            m_scoreConsumeLabel.text = "[2F1603]" + nCount;
        }
        else
        {
            m_scoreConsumeLabel.text = "[960000]" + nCount;
        }
    }

    /// <summary>
    /// For example, with a score of 250 and CompoundId 50, the bound is 5. With 97 cards already
    /// owned, 5 + 97 exceeds 99, so the bound becomes 2. The texture is cleared before the
    /// asynchronous load so the previous card's image is not shown meanwhile. CurrentValue is set
    /// after m_cardBase and the bound, since its setter depends on both.
    /// </summary>
    public void Init(CardGamePanel cardGamePanel, int nCardId)
    {
        var cardCount = GameManager.gameManager.PlayerDataPool.CardGameData.GetCardCount(nCardId);
        m_cardBase = DataInstance<Tab_CardBase>.Instance.GetDataById(nCardId);
        CardId = nCardId;
        CardCount = cardCount;
        m_cardNameLabel.text = m_cardBase.CardName;
        m_cardNumLabel.text = "X" + cardCount;
        ScoreOwned = GameManager.gameManager.PlayerDataPool.Money.GetMoney_CardScore();
        MaxValue = ScoreOwned/m_cardBase.CompoundId;
        if (MaxValue + cardCount > 99)
        {
            MaxValue = 99 - cardCount;
        }
        TrueMaxValue = MaxValue;
        if (MaxValue == 0)
        {
            MaxValue = 1;
        }
        m_cardFrame.spriteName = CardGameData.m_quanlityResName[m_cardBase.Quality];
        m_parentPanel = cardGamePanel;
        cardGamePanel.m_cardWholeMask.gameObject.SetActive(true);
        var cardPathTemp = new StringBuilder();
        cardPathTemp.Append("Texture/CardGame/Card/").Append(m_cardBase.CardImage);
        m_cardTex.mainTexture = null;
        GameManager.gameManager.ABManager.AddLoadTask(new TexutrueLoadTask().CreateOne(cardPathTemp.ToString(), this.m_cardTex));

        m_numInput = null;
        CurrentValue = 1;
        SetScoreConsumeCount(ScoreConsume);
    }

    /// <summary>
    /// Each instance reacts only to show and close events carrying its own root object's name.
    /// Awake calls this directly with that name, so keyboard input is active from creation.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        UIEventListener.Get(m_numLable.gameObject).onClick = OnClickChangeLabel;

        CEventManager.Instance.RegisterEvent<int, EKeyBoardType>(EEventType.CLICK_KEYBOARD_NUM, GetBuyKeyBoardNum);
        CEventManager.Instance.RegisterEvent<EKeyBoardType>(EEventType.KEY_BOARD_BACKUP, BuyKeyBoardBack);
        CEventManager.Instance.RegisterEvent<EKeyBoardType>(EEventType.KEY_BOARD_SUBMIT, BuyKeyBoardSubmit);
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent<int, EKeyBoardType>(EEventType.CLICK_KEYBOARD_NUM, GetBuyKeyBoardNum);
        CEventManager.Instance.UnRegisterEvent<EKeyBoardType>(EEventType.KEY_BOARD_BACKUP, BuyKeyBoardBack);
        CEventManager.Instance.UnRegisterEvent<EKeyBoardType>(EEventType.KEY_BOARD_SUBMIT, BuyKeyBoardSubmit);
    }

    /// <summary>
    /// Unregisters keyboard events and the show and close subscriptions so the event manager no
    /// longer calls into this instance.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(this.rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.SHOW_CARD_COMPOUND_PANEL, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.CLOSE_CARD_COMPOUND_PANEL, HandleOnDisable);
        m_numLable = null;
        m_minusBtn = null;
        m_keyBoardConter = null;
        m_plusBtn = null;
        m_keyBoardPrfb = null;
        m_scoreConsumeLabel = null;
        m_scoreOwnedLabel = null;
        m_confirmBoxCollider = null;
        m_confirmEnableBtn = null;
        m_confirmDisableBtn = null;
        m_cardNameLabel = null;
        m_cardFrame = null;
        m_cardTex = null;
        m_cardNumLabel = null;
    }
}

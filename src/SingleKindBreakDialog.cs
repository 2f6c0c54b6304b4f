/*
 * Runs a dialog where the player picks how many copies of one card to break down, then sends that
 * request to the server. The count is set with minus and plus buttons, which also step repeatedly
 * while held, a max button, or a pop-up digit keyboard. Every change goes through the CurrentValue
 * setter, which clamps the count and redraws the score and count labels. Init must run before any
 * count change, because the setter reads MaxValue and the table row for the card id. Two small
 * components follow: a row of attribute labels, and a level tab that toggles its selected look.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SingleKindBreakDialog : ComponentBase
{
    public UILabel m_numLable;
    public GameObject m_minusBtn;

    public GameObject m_keyBoardConter;
    public GameObject m_plusBtn;
    public UILabel m_cardNameLabel;

    public UISprite m_cardFrame;
    public UITexture m_cardTex;

    public UILabel m_cardNumLabel;
    public UILabel m_scoreLabel;

    public GameObject m_keyBoardPrfb;
    string m_numInput;
    ShopKeyBoardUI m_keyBoard;

    private CardGameData.eCardQuanlity m_quanlity;

    private UnityEngine.BoxCollider m_keyBoardBoxCollider;

    public CardGamePanel m_parentPanel;

    private int m_currentValue;
    private int m_maxValue;
    private int m_cardId;

    /// <summary>
    /// SetAttributes must run first, because HandleOnEnable hooks a click onto m_numLable, which is
    /// only assigned there.
    /// </summary>
    public override void Awake()
    {
        SetAttributes();

        HandleOnEnable(this.rootObj.name);
    }

    /// <summary>
    /// Widgets are bound by their fixed position in the attribute list, so indices 0 to 12 must
    /// match the prefab's order; slots 10 to 12 only get click handlers attached.
    /// </summary>
    private void SetAttributes()
    {
        var attributeList = GetAttrList();
        this.m_numLable = attributeList.m_lstGameObj[0].GetComponent<UILabel>();

        this.m_minusBtn = attributeList.m_lstGameObj[1];

        this.m_keyBoardConter = attributeList.m_lstGameObj[2];
        this.m_plusBtn = attributeList.m_lstGameObj[3];
        this.m_cardNameLabel = attributeList.m_lstGameObj[4].GetComponent<UILabel>();
        this.m_cardFrame = attributeList.m_lstGameObj[5].GetComponent<UISprite>();

        this.m_cardTex = attributeList.m_lstGameObj[6].GetComponent<UITexture>();
        this.m_cardNumLabel = attributeList.m_lstGameObj[7].GetComponent<UILabel>();

        this.m_scoreLabel = attributeList.m_lstGameObj[8].GetComponent<UILabel>();
        this.m_keyBoardPrfb = attributeList.m_lstGameObj[9];

        attributeList.m_lstGameObj[10].GetComponent<UIButton>().onClick.Add(new EventDelegate(MaxBtnOnclick));
        attributeList.m_lstGameObj[11].GetComponent<UIButton>().onClick.Add(new EventDelegate(CloseBtnOnClick));
        attributeList.m_lstGameObj[12].GetComponent<UIButton>().onClick.Add(new EventDelegate(ConfirmBreakBtnOnClick));

        // Press and release from the UIEventTrigger are forwarded to a RepeatPressEventTrigger,
        // whose onPress calls MinusBtnOnPress; the button's click handler also steps the value by
        // one.
        RepeatPressEventTrigger repeat = m_minusBtn.AddComponent<RepeatPressEventTrigger>();

        repeat.onPress.AddListener(new UnityEngine.Events.UnityAction(MinusBtnOnPress));
        UIEventTrigger uiMinusEvnTri = m_minusBtn.GetComponent<UIEventTrigger>();
        uiMinusEvnTri.onPress.Add(new EventDelegate(repeat.OnPointerDown));
        uiMinusEvnTri.onRelease.Add(new EventDelegate(repeat.OnPointerUp));
        m_minusBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(this.MinusBtnOnClick));

        if (repeat == null)
        {
            UnityEngine.Debug.LogError(" m_plusBtn is null here");
        }
        repeat = m_plusBtn.AddComponent<RepeatPressEventTrigger>();
        repeat.onPress.AddListener(new UnityEngine.Events.UnityAction(PlusBtnOnPress));
        UIEventTrigger uiAddEvnTri = m_plusBtn.GetComponent<UIEventTrigger>();
        uiAddEvnTri.onPress.Add(new EventDelegate(repeat.OnPointerDown));
        uiAddEvnTri.onRelease.Add(new EventDelegate(repeat.OnPointerUp));
        m_plusBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(this.PlusBtnOnClick));
    }


    public void Init(CardGamePanel cardGamePanel, CardTableItem vCti)
    {
        // CardId and MaxValue must be set before CurrentValue = 1 below, since the setter clamps
        // against MaxValue and looks up the row for m_cardId; with a count of 0 the value clamps
        // to 0 and tip 11330 is shown.
        CardId = vCti.lci.Id;

        MaxValue = vCti.lci.Count;

        Quanlity = vCti.lci.Quanlity;

        m_parentPanel = cardGamePanel;
        Shark.Tab_CardBase tab = Shark.DataInstance<Shark.Tab_CardBase>.Instance.GetDataById(vCti.lci.Id);
        m_cardNameLabel.text = tab.CardName;

        m_cardNumLabel.text = "X" + vCti.lci.Count;

        // The frame is looked up again by path here, replacing the sprite bound from slot 5 in
        // SetAttributes.
        m_cardFrame = rootTransform.Find("Card/QuanlityFrame").GetComponent<UISprite>();
        m_cardFrame.spriteName = CardGameData.m_quanlityResName[tab.Quality];
        // The parent's mask stays visible while this dialog is open; OnCloseFinished hides it
        // again.
        m_parentPanel.m_cardWholeMask.gameObject.SetActive(true);

        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("Texture/CardGame/Card/").Append(tab.CardImage);

        // Clearing the texture before queuing the asynchronous load keeps the previous card's
        // image from showing while the new one loads.
        this.m_cardTex.mainTexture=null;
        TexutrueLoadTask loadTask= (TexutrueLoadTask)(new TexutrueLoadTask().CreateOne(sb.ToString(), m_cardTex));
        GameManager.gameManager.ABManager.AddLoadTask(loadTask);
        CurrentValue = 1;
    }

    public int CardId
    {
        get { return m_cardId; }
        set { m_cardId = value; }
    }


    public CardGameData.eCardQuanlity Quanlity
    {
        get { return m_quanlity; }
        set { m_quanlity = value; }
    }
    /// <summary>
    /// The setter clamps to the range 0..MaxValue and shows tip 11330 when the value goes above the
    /// maximum. It then sets the score to DecomposeId times the count; for example, with
    /// DecomposeId 5 and MaxValue 3, setting 4 stores 3 and shows the prefix followed by 15.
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
                MessageTipManager.ShowTips(11330, new object[] { });
            }
            Shark.Tab_CardBase tab = Shark.DataInstance<Shark.Tab_CardBase>.Instance.GetDataById(m_cardId);

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(StrDictionary.GetClientDictionaryString("#{1667008}")).Append(tab.DecomposeId * m_currentValue);

            this.m_scoreLabel.text = sb.ToString();
            // The builder is emptied so the same instance can build the count label's text.
            sb.Remove(0, sb.Length);

            sb.Append(m_currentValue);
            this.m_numLable.text = sb.ToString();

        }
    }

    public int MaxValue
    {
        get { return m_maxValue; }
        set { m_maxValue = value; }
    }

    public void MinusBtnOnClick()
    {
        CurrentValue--;
    }

    public void PlusBtnOnClick()
    {
        CurrentValue++;
    }

    /// <summary>
    /// Pressing max when already at the maximum only shows the tip; otherwise it jumps straight to
    /// MaxValue.
    /// </summary>
    public void MaxBtnOnclick()
    {
        if (CurrentValue != MaxValue)
        {
            CurrentValue = MaxValue;
        }
        else
        {
            MessageTipManager.ShowTips(11330, new object[] { });
        }
    }

    //button事件
    public void MinusBtnOnPress()
    {
        CurrentValue--;
    }

    //button事件
    public void PlusBtnOnPress()
    {
        CurrentValue++;
    }


    //点击关闭按钮
    public void CloseBtnOnClick()
    {
        //点击后要原先界面的 ui事件响应，去除 mask
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        // OnCloseFinished is passed as the callback, so cleanup runs when the close call invokes
        // it, not here.
        UIAnimationUtil.CommonCloseUI(this.rootObj, new EventDelegate.Callback(OnCloseFinished));
    }

    /// <summary>
    /// Calls BuyKeyBoardSubmit to destroy any open keyboard and clear pending input, then hides the
    /// dialog and the parent's mask.
    /// </summary>
    private void OnCloseFinished()
    {
        m_cardTex.mainTexture = null;
        BuyKeyBoardSubmit(Games.GlobeDefine.EKeyBoardType.BuyConfirmKeyBoard);
        rootObj.SetActive(false);
        this.m_parentPanel.m_cardWholeMask.gameObject.SetActive(false);
    }
    /// <summary>
    /// The request carries the card id and the amount as a single byte; the explicit cast keeps
    /// only the low 8 bits of CurrentValue.
    /// </summary>
    public void ConfirmBreakBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);

        CloseBtnOnClick();
        Shark.GC_DispatchEventList.CG_Card_Break_Ask cgAsk = new Shark.GC_DispatchEventList.CG_Card_Break_Ask();
        cgAsk.isCardCompound = false;
        cgAsk.cardsId.Add(this.CardId);
        cgAsk.cardsAmount = new byte[] { (byte)this.CurrentValue };

        Shark.NetworkSystem.Instance.SendMessage(cgAsk);
    }


    /// <summary>
    /// 输入框改变
    /// </summary>
    public void InputOnChange()
    {

    }
    //从自定义数量输入框返回的事件
    public void OnClickChangeLabel(GameObject vGo1)
    {
        // The keyboard is created on the first tap of the number label and stays until
        // BuyKeyBoardSubmit destroys it; while it exists, further taps do nothing.
        if (m_keyBoard == null)
        {
            GameObject go = NGUITools.AddChild(this.m_keyBoardConter, this.m_keyBoardPrfb);
            m_keyBoard = this.CheckAndAddComp<ShopKeyBoardUI>(go);
            // Setting this type lets the handlers below accept its events, since each one returns
            // early for any other keyboard type.
            m_keyBoard.keyBoardType = Games.GlobeDefine.EKeyBoardType.BuyConfirmKeyBoard;

            Transform tran = go.transform.Find("SpriteBg");
            if (tran != null)
            {
                m_keyBoardBoxCollider = tran.GetComponent<BoxCollider>();
                if (m_keyBoardBoxCollider != null)
                {
                    m_keyBoardBoxCollider.center = new Vector3(386f, -84f, 0f);
                }
            }
        }
    }
    #region  数字键盘按下时往输入框中写入输入的数值

    /// <summary>
    /// Appends the pressed digit to the pending input and parses the result; on the first key
    /// m_numInput is null, so "" plus 3 gives 3. Example: pending "1", key 2, MaxValue 8: "12"
    /// parses to 12, clamps to 8, and the pending input becomes "8".
    /// </summary>
    public void GetBuyKeyBoardNum(int clickedKeyNum, Games.GlobeDefine.EKeyBoardType keyBoardType)
    {
        if (keyBoardType != Games.GlobeDefine.EKeyBoardType.BuyConfirmKeyBoard)
        {
            return;
        }

        int number = Int32.Parse(m_numInput + clickedKeyNum);

        CurrentValue = number;
        m_numInput = CurrentValue.ToString();                                    //此时的输入转变为CurrentValue
    }
    //数字键盘提交
    public void BuyKeyBoardSubmit(Games.GlobeDefine.EKeyBoardType keyBoardType)
    {
        if (keyBoardType != Games.GlobeDefine.EKeyBoardType.BuyConfirmKeyBoard)
        {
            return;
        }
        if (m_keyBoard != null)
        {
            NGUITools.Destroy(m_keyBoard.rootObj);
            m_keyBoard = null;
        }
        m_numInput = null;                                                       //把输入框变为空
    }
    /// <summary>
    /// Removes the last digit by integer division of the displayed count, not the pending string;
    /// 123 becomes 12, while 7 gives 0, which sets the count to 1 and ends the pending input.
    /// </summary>
    public void BuyKeyBoardBack(Games.GlobeDefine.EKeyBoardType keyBoardType)
    {
        if (keyBoardType != Games.GlobeDefine.EKeyBoardType.BuyConfirmKeyBoard)
        {
            return;
        }
        int inputValue = Int32.Parse(m_numLable.text);
        int number = inputValue / 10;
        if (number == 0)
        {
            CurrentValue = 1;
            m_numInput = null;                                                    //把输入行变为空
        }
        else
        {
            CurrentValue = number;
        }
        // The pending input is resynced only while a typing session is in progress; a null input
        // stays null.
        if (m_numInput != null)
        {
            m_numInput = CurrentValue.ToString();                               //此时的输入变为CurrentValue
        }
    }

    #endregion

    #region PrivateMethod

    /// <summary>
    /// Hooks the label tap that opens the keyboard and subscribes to three keyboard events;
    /// HandleOnDisable, called from Dispose, must unsubscribe the same three handlers.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        UIEventListener.Get(this.m_numLable.gameObject).onClick = this.OnClickChangeLabel;  //调出数字键盘
        CEventManager.Instance.RegisterEvent<int,Games.GlobeDefine.EKeyBoardType>(EEventType.KeyBoardNumKeyDown, GetBuyKeyBoardNum);
        CEventManager.Instance.RegisterEvent<Games.GlobeDefine.EKeyBoardType>(EEventType.KeyBoardBack, BuyKeyBoardBack);
        CEventManager.Instance.RegisterEvent<Games.GlobeDefine.EKeyBoardType>(EEventType.KeyBoardSubmit, BuyKeyBoardSubmit);
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        CEventManager.Instance.UnRegisterEvent<int,Games.GlobeDefine.EKeyBoardType>(EEventType.KeyBoardNumKeyDown, GetBuyKeyBoardNum);
        CEventManager.Instance.UnRegisterEvent<Games.GlobeDefine.EKeyBoardType>(EEventType.KeyBoardBack, BuyKeyBoardBack);
        CEventManager.Instance.UnRegisterEvent<Games.GlobeDefine.EKeyBoardType>(EEventType.KeyBoardSubmit, BuyKeyBoardSubmit);
    }

    #endregion
    /// <summary>
    /// Keyboard events are unregistered before the widget references are dropped.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(this.rootObj.name);

        this.m_numLable = null;
        this.m_minusBtn = null;
        this.m_keyBoardConter = null;
        this.m_cardNameLabel = null;

        this.m_cardFrame = null;
        this.m_cardTex = null;

        this.m_cardNumLabel = null;
        this.m_scoreLabel = null;

        this.m_keyBoardPrfb = null;
    }
}


/// <summary>
/// 每行显示一个属性
/// </summary>
public class ChangeJobAttrItem : ComponentBase
{
    public UILabel m_AttrName;
    public UILabel m_OldAttr;
    public UILabel m_NewAttr;

    /// <summary>
    /// Labels are bound by list index on each call, and slot 2 may be null for rows without a new
    /// value. The name text comes from the key "#{id}", so 1234 gives "#{1234}". Unity's object
    /// truth test skips any missing label, and a null nNewValue leaves the new-value label
    /// unchanged.
    /// </summary>
    public void Init(int nAttrId, string nOldValue, string nNewValue = null)
    {
        List<GameObject> list = GetAttrList().m_lstGameObj;
        m_AttrName = list[0].GetComponent<UILabel>();
        m_OldAttr = list[1].GetComponent<UILabel>();
        if (list[2] == null)
        {
            m_NewAttr = null;
        }
        else
        {
            m_NewAttr = list[2].GetComponent<UILabel>();
        }

        var key = "#{" + nAttrId + "}";
        if (m_AttrName)
        {
            m_AttrName.text = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex(key);
        }
        if (m_OldAttr)
        {
            m_OldAttr.text = nOldValue;
        }
        if (m_NewAttr && nNewValue != null)
        {
            m_NewAttr.text = nNewValue;
        }
    }

}
/// <summary>
/// Awake binds the selected and unselected objects by index; SetSelect always shows exactly one of
/// the two. Init only stores the level.
/// </summary>
public class ChangeJobLevelTab : ComponentBase
{
    public int Level { get; set; }
    public UnityEngine.GameObject m_Select;
    public UnityEngine.GameObject m_UnSelect;

    public override void Awake()
    {
        var list = GetAttrList().m_lstGameObj;
        m_Select = list[0];
        m_UnSelect = list[1];
    }

    public void Init(int nLevel)
    {
        Level = nLevel;
    }

    public void SetSelect(bool bSelect)
    {
        m_Select.SetActive(bSelect);
        m_UnSelect.SetActive(!bSelect);
    }
}

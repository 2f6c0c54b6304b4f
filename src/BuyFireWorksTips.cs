/*
 * Dialog for choosing how many of one fixed item to buy. It shows item ShowItemId with its name
 * and tips and keeps a count that changes through the minus and plus buttons, a keyboard popup or
 * the UpdateFireWoksTipsNum event. The cost shown is client config 2300's Param times the count,
 * colored by whether the player's YuanBao covers it. Confirm fires BuyFireWorksNumUpdate with the
 * count, opens UI 281 when money is short, and closes UI 342. The count listener follows the root
 * object's enable and disable through name-filtered Mono events.
 */
using Games.Item;
using Shark;
using UnityEngine;

public class BuyFireWorksTips : ComponentBase
{
    /// <summary>
    /// Current count. AddNum and SubNum keep it within 1..MAX_NUM, while UpdateValue stores
    /// whatever it is given.
    /// </summary>
    private int m_Num = 1;
    private int MAX_NUM = 99;
    private int COSTNUM = 10;
    /// <summary>
    /// Item shown in the dialog; its table entry supplies the name and tips text.
    /// </summary>
    private int ShowItemId = 160000044; 

    private UIItemCtrl m_ShowItem;
    private KeyBoardUI m_KeyBoard;
    private UILabel m_BuyNum;
    private UILabel m_CostNum;
    private UILabel m_Info;
    private UILabel m_LevelLimit;
    private UILabel m_ComName;
    private int Flag = 0;
    private void InitInspector()
    {
        var att = rootTransform.GetComponent<AttributeList>();
        var lstObj = att.m_lstGameObj;
        m_ShowItem = CheckAndAddComp<UIItemCtrl>(lstObj[0]);
        m_ShowItem.SetQualityEffect(lstObj[2]);
        m_ShowItem.SetItemTitle(lstObj[3]);
        m_ShowItem.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_ShowItem.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(() =>
        {
            m_ShowItem.BtnOnClick();
        }));
        m_KeyBoard = CheckAndAddComp<KeyBoardUI>(lstObj[1]);
        var lstLabel = att.m_lstLabel;
        m_BuyNum = lstLabel[0];
        m_CostNum = lstLabel[1];
        m_Info = lstLabel[2];
        m_LevelLimit = lstLabel[3];
        m_ComName = lstLabel[4];
        var lstButton = att.m_lstUIButton;
        lstButton[0].onClick.Add(new EventDelegate(this.CancelBtnOnClick));
        lstButton[1].onClick.Add(new EventDelegate(this.SubNum));
        lstButton[2].onClick.Add(new EventDelegate(this.AddNum));
        lstButton[3].onClick.Add(new EventDelegate(this.OnItemCountBtnClick));
        lstButton[4].onClick.Add(new EventDelegate(this.ConfirmBtnOnClick));

    }



    /// <summary>
    /// Mono_OnEnable is raised for any object, so the name check keeps only this dialog's root.
    /// Without it, other objects would register the count listener.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str)) return;
        CEventManager.Instance.RegisterEvent<int>(EEventType.UpdateFireWoksTipsNum, UpdateValue);
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str)) return;
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.UpdateFireWoksTipsNum, UpdateValue);
    }


    /// <summary>
    /// InitInspector has to run first because UpdateValue and the Init methods use the bound labels
    /// and item control. The direct HandleOnEnable call registers the count listener for the first
    /// showing.
    /// </summary>
    public override void Awake()
    {
        InitInspector();

        HandleOnEnable(rootObj.name);

        CEventManager.Instance.RegisterEvent<string>(EEventType.Mono_OnEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.Mono_OnDisable, HandleOnDisable);
        InitFireItem();
        InitComInfo();
        UpdateValue(1);
    }

    /// <summary>
    /// Removes the count listener and both Mono listeners, so a disposed dialog receives no more
    /// events.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);

        CEventManager.Instance.UnRegisterEvent<string>(EEventType.Mono_OnEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.Mono_OnDisable, HandleOnDisable);
    }

    public void InitComInfo()
    {
        var comInfo = DataInstance<Tab_CommonItem>.Instance.GetDataById(ShowItemId);
        if (comInfo == null)
        {
            return;
        }
        m_LevelLimit.text = StrDictionary.GetClientDictionaryString("#{1671031}");
        m_ComName.text = comInfo.Name;
        UIManager.SetLabel(m_Info, GetPopItemSummaryContent(comInfo));
        

    }
    /// <summary>
    /// Converts table tips into label text: one color tag is swapped for another, and both "#r" and
    /// the two-character sequence backslash-n become real newlines. Example: "a#rb" becomes "a",
    /// newline, "b".
    /// </summary>
    private string GetPopItemSummaryContent(Tab_CommonItem select_item)
    {
        return select_item.Tips.Replace("[43596b]", "[C4C4C4]").Replace("#r", "\n").Replace("\\n", "\n");
    }
    public void UpdateValue(int Num)
    {
        // Events can arrive before InitInspector has bound the labels; in that case the value is
        // dropped, not stored.
        if(m_BuyNum == null)
        {
            return;
        }
        m_Num = Num;
        UpdateNum();

    }
    public void InitFireItem()
    {
        CItem temp = new CItem();
        temp.ItemShowGetPath = false;
        temp.ItemId = ShowItemId;
        m_ShowItem.ChangeItem(temp);
        m_ShowItem.m_ShowGetPath = false;
    }

    public void AddNum()
    {
        if (m_Num >= MAX_NUM)
        {
            return;
        }
        m_Num++;
        UpdateNum();

    }
    public void UpdateNum()
    {
        // The count label is updated even when config 2300 is missing; only the cost label is then
        // left unchanged.
        var taxINfo = DataInstance<Tab_ClientConfig>.Instance.GetDataById(2300);
        m_BuyNum.text = m_Num.ToString();
        if(taxINfo == null)
        {
            return;
        }
        // Example: Param 10 and count 3 give a cost of 30, shown in the first color when the
        // player has at least 30 YuanBao and in the second otherwise.
        if(GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao() >= taxINfo.Param * m_Num)
        {
            m_CostNum.text = "[E3D589FF]" + (taxINfo.Param * m_Num).ToString();
        }
        else
        {
            m_CostNum.text = "[FF0A0AFF]" + (taxINfo.Param * m_Num).ToString();
        }
    }

    public void SubNum()
    {
        if (m_Num <= 1)
        {
            return;
        }
        m_Num--;
        UpdateNum();
    }

    public void ConfirmBtnOnClick()
    {
        var taxINfo = DataInstance<Tab_ClientConfig>.Instance.GetDataById(2300);
        if(taxINfo == null)
        {
            return;
        }
        // The count is sent before the money check, so listeners receive it even when UI 281 is
        // opened for lack of money.
        CEventManager.Instance.FireEvent<int>(EEventType.BuyFireWorksNumUpdate, m_Num);
        if (GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao() < taxINfo.Param * m_Num)
        {
            UIManager.ShowUI(281);
        }
        UIManager.CloseUI(342);
    }

    public void OnItemCountBtnClick()
    {
        if (!m_KeyBoard.rootObj.activeSelf)
        {
            m_KeyBoard.rootObj.SetActive(true);
            // Same bounds as MAX_NUM and the lower limit in SubNum.
            m_KeyBoard.SetMaxMinNum(99,1);
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        }
    }

    public void CancelBtnOnClick()
    {
        UIManager.CloseUI(342);
    }

}

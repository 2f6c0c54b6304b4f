/*
 * A quantity popup for one item stack, shown as UI 80, that asks how many to use, delete,
 * decompose, split or sell. OpenPopBatchUsedUI asks UIManager to show the UI. OnPopBatchUsedOpen
 * then re-fires the item, callback and type as OnPopBatchUsed, which reaches Init through the
 * registration made in Awake. Init sets the range, the default count, the texts and the stored
 * callback. The count changes through add and subtract buttons that wrap at the range ends and can
 * also repeat while held. The confirm button reads the count back from the label, passes it to the
 * callback and closes UI 80.
 */
using Games.GlobeDefine;
using Games.Item;
using UnityEngine;
using UnityEngine.Events;

public class PopBatchUsed : ComponentBase
{
    public enum BatchTipType
    {
        Use,
        Delete,
        Decompose,
        Split,
        Sell
    }

    /// <summary>
    /// Callback receiving the item, the chosen count and a flag; every call made here passes false
    /// as bConfirmed.
    /// </summary>
    public delegate void OnPopBatchBtnClick(CItem vItem, int nCount, bool bConfirmed);
    
    public KeyBoardUI m_KeyBoard = null;
    public UILabel m_TitleLabel = null;
    public UILabel m_NumInput = null;
    public UILabel m_ItemName = null;
    public UIItemCtrl m_ItemCtrl = null;
    public UILabel m_DescLabel = null;

    /// <summary>
    /// Cached count. The UseNum getter overwrites it from the label text, and UpdateLabel shows it.
    /// </summary>
    private int m_UseNum;
    /// <summary>
    /// Range set by Init. OnItemCountBtnClick also hands it to the keypad.
    /// </summary>
    private int m_MaxNum;
    private int m_MinNum;

    private Games.Item.CItem m_Item = null;

    private OnPopBatchBtnClick m_DelegateClick = null;

    public int UseNum
    {
        get 
        {
            // The getter re-parses the label, so the text on screen, not the field, decides the
            // count that is used.
            m_UseNum = int.Parse(m_NumInput.text);
            return m_UseNum;
        }

        set
        {
            // Out-of-range values wrap instead of clamping. With range 1..5, adding past 5 gives
            // 1, and subtracting below 1 gives 5.
            m_UseNum = value;
            if (m_UseNum > m_MaxNum)
            {
                m_UseNum = m_MinNum;
            }

            if (m_UseNum < m_MinNum)
            {
                m_UseNum = m_MaxNum;
            }

            UpdateLabel();
        }
    }

    public override void Awake()
    {
        AttributeList attr = rootObj.GetComponent<AttributeList>();

        // The keypad lives on child 0 and is added there if that object lacks one.
        m_KeyBoard = CheckAndAddComp<KeyBoardUI>(attr.m_lstGameObj[0]);

        m_TitleLabel = attr.m_lstGameObj[1].GetComponent<UILabel>();
        m_NumInput = attr.m_lstGameObj[2].GetComponent<UILabel>();
        m_ItemName = attr.m_lstGameObj[3].GetComponent<UILabel>();
        m_ItemCtrl = CheckAndAddComp<UIItemCtrl>(attr.m_lstGameObj[4]);
        m_DescLabel = attr.m_lstGameObj[5].GetComponent<UILabel>();

        // Click handlers assigned on the prefab are cleared, so only the delegates added below
        // run.
        for (int i = 0; i < attr.m_lstUIButton.Count; i++)
        {
            UIButton btn = attr.m_lstUIButton[i];
            if (null != btn)
            {
                btn.onClick.Clear();
            }
        }

        EventDelegate.Add(attr.m_lstUIButton[0].onClick, UseItemBtnOnClick);        //btn use item

        GameObject addBtn = attr.m_lstUIButton[1].gameObject;                       //btn add
        EventDelegate.Add(attr.m_lstUIButton[1].onClick, AddBtnOnClick);
        // A RepeatPressEventTrigger is added next to the normal click. It also calls AddBtnOnClick
        // from its onPress, and it receives NGUI press and release through the added
        // UIEventTrigger's pointer-down and pointer-up forwarding. The subtract button below is
        // wired the same way.
        var AddRepeatPressComp = addBtn.AddComponent<RepeatPressEventTrigger>();
        AddRepeatPressComp.onPress.AddListener(AddBtnOnClick);
        var uiAddIt = addBtn.AddComponent<UIEventTrigger>();
        EventDelegate.Add(uiAddIt.onPress, AddRepeatPressComp.OnPointerDown);
        EventDelegate.Add(uiAddIt.onRelease, AddRepeatPressComp.OnPointerUp);

        GameObject subBtn = attr.m_lstUIButton[2].gameObject;                       //btn sub
        EventDelegate.Add(attr.m_lstUIButton[2].onClick, SubBtnOnClick);
        var SubRepeatPressComp = subBtn.AddComponent<RepeatPressEventTrigger>();
        SubRepeatPressComp.onPress.AddListener(SubBtnOnClick);
        var uiSubIt = subBtn.AddComponent<UIEventTrigger>();
        EventDelegate.Add(uiSubIt.onPress, SubRepeatPressComp.OnPointerDown);
        EventDelegate.Add(uiSubIt.onRelease, SubRepeatPressComp.OnPointerUp);

        EventDelegate.Add(attr.m_lstUIButton[3].onClick, OnItemCountBtnClick);     //btn item count
        EventDelegate.Add(attr.m_lstUIButton[4].onClick, OnCloseBtnClick);
        // Init runs when OnPopBatchUsed is fired with an item, callback and type. Dispose removes
        // this registration.
        CEventManager.Instance.RegisterEvent<Games.Item.CItem, OnPopBatchBtnClick, BatchTipType>(EEventType.OnPopBatchUsed, Init);
    }

    public override void Dispose()
    {
        CEventManager.Instance.UnRegisterEvent<Games.Item.CItem, OnPopBatchBtnClick, BatchTipType>(EEventType.OnPopBatchUsed, Init);
        m_KeyBoard = null;
        m_TitleLabel = null;
        m_NumInput = null;
        m_ItemName = null;
        m_ItemCtrl = null;
        m_DescLabel = null;
    }

    public void Init(Games.Item.CItem vItem, OnPopBatchBtnClick vClick, BatchTipType vType)
    {
        m_Item = vItem;
        m_MaxNum = m_Item.ItemCount;
        if (vType == BatchTipType.Split)
        {
            // Split must leave some in the original stack, so a stack of 10 allows at most 9.
            m_MaxNum = m_Item.ItemCount - 1;
        }
        m_MinNum = 1;
        // The default count is the full allowed amount. Item id 103500001 and the Split type start
        // at 1 instead.
        m_UseNum = m_MaxNum;
        if (vItem.ItemId == 103500001)
        {
            m_UseNum = 1;
        }
        if (vType == BatchTipType.Split)
        {
            m_UseNum = m_MinNum;
        }
        m_ItemCtrl.ChangeItem(m_Item);
        UIManager.SetLabel(m_ItemName, m_Item.GetName());
        // UpdateLabel writes m_UseNum directly, so this initial value skips the wrapping setter.
        UpdateLabel();
        m_DelegateClick = vClick;

        ResetDescLabel(vType);
        ResetTitleLabel(vType);
    }

    public void UseItemBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        if (m_DelegateClick != null)
        {
            m_DelegateClick(m_Item, this.UseNum, false);
        }
        ClosePopBatchUsedUI();
    }

    public void OnItemCountBtnClick()
    {
        // Opens the keypad only if it is hidden, and hands it this popup's range so keypad input
        // is clamped to the same bounds.
        if (!m_KeyBoard.rootObj.activeSelf)
        {
            m_KeyBoard.rootObj.SetActive(true);
            m_KeyBoard.SetMaxMinNum(m_MaxNum, m_MinNum);
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        }
    }

    public void AddBtnOnClick()
    {
        // The increment reads the label through the getter, adds one and passes through the
        // wrapping setter.
        UseNum++;
    }

    public void SubBtnOnClick()
    {
        UseNum--;
    }

    private void UpdateLabel()
    {
        UIManager.SetLabel(m_NumInput, 
           m_UseNum.ToString());
    }

    /// <summary>
    /// Each tip type maps to its own dictionary string, and any other value falls back to the Use
    /// text. ResetTitleLabel follows the same pattern for the title.
    /// </summary>
    private void ResetDescLabel(BatchTipType type)
    {
        string Desc = null;
        switch (type)
        {
            case BatchTipType.Use:
                Desc = StrDictionary.GetClientDictionaryString("#{1672030}");
                break;
            case BatchTipType.Delete:
                Desc = StrDictionary.GetClientDictionaryString("#{1672031}");
                break;
            case BatchTipType.Decompose:
                Desc = StrDictionary.GetClientDictionaryString("#{1672032}");
                break;
            case BatchTipType.Split:
                Desc = StrDictionary.GetClientDictionaryString("#{1672033}");
                break;
            case BatchTipType.Sell:
                Desc = StrDictionary.GetClientDictionaryString("#{1672034}");
                break;
            default:
                Desc = StrDictionary.GetClientDictionaryString("#{1672030}");
                break;
        }
        UIManager.SetLabel(m_DescLabel, Desc);
    }

    private void ResetTitleLabel(BatchTipType type)
    {
        string Title = null;
        switch (type)
        {
            case BatchTipType.Use:
                Title = StrDictionary.GetClientDictionaryString("#{1672050}");
                break;
            case BatchTipType.Delete:
                Title = StrDictionary.GetClientDictionaryString("#{1672051}");
                break;
            case BatchTipType.Decompose:
                Title = StrDictionary.GetClientDictionaryString("#{1672052}");
                break;
            case BatchTipType.Split:
                Title = StrDictionary.GetClientDictionaryString("#{1672053}");
                break;
            case BatchTipType.Sell:
                Title = StrDictionary.GetClientDictionaryString("#{1672054}");
                break;
            default:
                Title = StrDictionary.GetClientDictionaryString("#{1672050}");
                break;
        }
        UIManager.SetLabel(m_TitleLabel, Title);
    }

    public void OnCloseBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        ClosePopBatchUsedUI();
    }

    private void ClosePopBatchUsedUI()
    {
        // Closes the same UI id that OpenPopBatchUsedUI shows.
        UIManager.CloseUI(80);
    }

    /// <summary>
    /// Show callback for UI 80. It does nothing if showing failed. Its params are the item,
    /// callback and type given to ShowUI, re-broadcast so the popup's Init receives them.
    /// </summary>
    public static void OnPopBatchUsedOpen(bool bSuccess, params object[] param)
    {
        if (!bSuccess)
            return;
        if (param.Length < 2)
            return;

        CItem vItem = param[0] as CItem;
        OnPopBatchBtnClick vClick = param[1] as OnPopBatchBtnClick;
        BatchTipType vType = (BatchTipType)param[2];

        CEventManager.Instance.FireEvent(EEventType.OnPopBatchUsed, vItem, vClick, vType);
    }

    public static void OpenPopBatchUsedUI(Games.Item.CItem vItem, OnPopBatchBtnClick click, BatchTipType type)
    {
        UIManager.ShowUI(80, OnPopBatchUsedOpen, vItem, click, type);
    }
}

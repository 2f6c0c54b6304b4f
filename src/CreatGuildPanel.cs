/*
 * Runs the create-guild dialog: it shows the creation cost, checks the typed guild name and
 * description on the client, and sends a create request to the server. Awake reads the widgets
 * from the attribute lists, fills the cost, balance and default texts, and subscribes to panel
 * show and hide broadcasts. While the panel is shown it also listens for the server's create
 * result and for money updates. OnClickCreateBtn trims the name, runs CanCreate's checks in a
 * fixed order, and sends CG_CreateGuild only if every check passes. OnClickGuildResult then either
 * shows an error tip or closes the dialogs on success.
 */
using Shark;
using System.Collections.Generic;
using UnityEngine;
using ixlavo.hotfix;

public class CreatGuildPanel : ComponentBase
{
    UILabel m_GuildName;
    UILabel m_GuildDesc;

    UIInput NameInput;
    UIInput GuildDescInput;
    GameObject m_CreateCost;
    GameObject m_HaveMoney;
    long mHaveMoney;
    /// <summary>
    /// Creation cost taken from row 0 of Tab_GuildBase; it stays 0 if that row is missing.
    /// </summary>
    long mNeedMoneyNum;
    /// <summary>
    /// Currency of the cost; SetHaveMoney uses it to pick which balance to read and which icon to
    /// show.
    /// </summary>
    int mNeedMoneyType;
    bool mHaveEnoughMoney;

    string NameTrueString;

    public override void Awake()
    {
        // This default applies only when Tab_GuildBase row 0 is missing, because Start runs
        // SetCreateNeedMoney first and that overwrites the value from the table.
        mNeedMoneyType = (int)MONEYTYPE.MONEY_PARTYMONEY;
        InitInspector();
        // Called directly because the panel is already showing when Awake runs, so the show
        // broadcast that would normally attach the per-show listeners has already happened.
        HandleOnEnable(rootObj.name);
        Start();
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_UI_SHOW_EVENT, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_UI_HIDE_EVENT, HandleOnDisable);
    }

    private void InitInspector()
    {
        AttributeList _l = GetAttrList();
        List<GameObject> _goList = _l.m_lstGameObj;
        List<UIButton> _uiBtnlst = _l.m_lstUIButton;
        List<UILabel> _uiLabelList = _l.m_lstLabel;
        // The slots are read by position, so these indexes must match the order of the widgets in
        // the panel's attribute lists.
        m_GuildName = _uiLabelList[0];
        m_GuildDesc = _uiLabelList[1];
        NameInput = _goList[0].GetComponent<UIInput>();
        GuildDescInput = _goList[1].GetComponent<UIInput>();
        m_CreateCost = _goList[2];
        m_HaveMoney = _goList[3];
        _uiBtnlst[0].onClick.Add(new EventDelegate(this.OnClickCreateBtn));
        _uiBtnlst[1].onClick.Add(new EventDelegate(this.OnClickCancleBtn));
    }

    private void HandleOnEnable(string str)
    {
        if (IsEqualObjName(str))
        {
            // These two listeners are added on every show of this panel and removed on every hide.
            // Show and hide broadcasts carry a panel name, and IsEqualObjName filters out the ones
            // meant for other panels.
            CEventManager.Instance.RegisterEvent<int>(EEventType.ET_RECIVE_GUILD_RESULT, OnClickGuildResult);
            CEventManager.Instance.RegisterEvent<int>(EEventType.ET_RECIVE_MONEY_TYPE, SetHaveMoney);
        }
    }

    private void HandleOnDisable(string str)
    {
        if (IsEqualObjName(str))
        {
            CEventManager.Instance.UnRegisterEvent<int>(EEventType.ET_RECIVE_GUILD_RESULT, OnClickGuildResult);
            CEventManager.Instance.UnRegisterEvent<int>(EEventType.ET_RECIVE_MONEY_TYPE, SetHaveMoney);
        }
    }

    private void Start()
    {
        // Order matters: SetCreateNeedMoney sets mNeedMoneyNum and mNeedMoneyType before
        // SetHaveMoney compares the balance against them.
        SetCreateNeedMoney();
        SetHaveMoney(mNeedMoneyType);
        SetExplainLabel();
    }

    private void SetExplainLabel()
    {
        m_GuildName.text = StrDictionary.GetClientDictionaryString("#{3228}");
        m_GuildDesc.text = StrDictionary.GetClientDictionaryString("#{520007}");
        // The description input starts out holding the default description text.
        GuildDescInput.value = m_GuildDesc.text;
    }

    private bool isNumberic(string message, out int result)
    {
        // Stays -1 whenever parsing fails. A false return therefore means the text is not a plain
        // int, as int.Parse accepts it.
        result = -1;
        try
        {
            // A name such as "12345" parses and returns true, and CanCreate rejects it. A name
            // such as "a123" throws and returns false, so it passes this check.
            result = int.Parse(message);
            return true;
        }
        catch
        {
            return false;
        }
    }

    private bool CheckGuildNameCount()
    {
        bool isNameRight = false;
        int nStr = NameInput.value.Length;
        // Counts UTF-16 chars, 2 to 5 inclusive. "ab" passes and "abcdef" (6) fails. An emoji
        // written as a surrogate pair counts as 2.
        if (nStr >= 2 && nStr <= 5)
            isNameRight = true;
        return isNameRight;
    }

    private bool CheckGuildNameNull()
    {
        // Rejects an empty name, and also a name still equal to the dictionary entry #{3228} that
        // SetExplainLabel put into the name label.
        if (string.IsNullOrEmpty(NameInput.value) || NameInput.value == StrDictionary.GetClientDictionaryString("#{3228}"))
        {
            return false;
        }
        else
            return true;
    }

    private bool CheckGuildDescNull()
    {
        if (string.IsNullOrEmpty(GuildDescInput.value) || GuildDescInput.value == StrDictionary.GetClientDictionaryString("#{3229}"))
        {
            return false;
        }
        else
            return true;
    }

    void SetCreateNeedMoney()
    {
        // Only the row with id 0 is used for the cost.
        Tab_GuildBase temp = (Tab_GuildBase)DataInstance<Tab_GuildBase>.Instance.GetDataById(0);
        if (temp != null)
        {
            mNeedMoneyNum = temp.CostMoney;
            mNeedMoneyType = temp.CostType;
            // Looks up the cost label and icon by child name under m_CreateCost, so these child
            // names must exist in the prefab.
            m_CreateCost.transform.Find("CreateCostNum").GetComponent<UILabel>().text = ixlavo.hotfix.Utils.GetBigValueString(mNeedMoneyNum);
            m_CreateCost.transform.Find("MoneyIcon").GetComponent<UISprite>().spriteName = ixlavo.hotfix.Utils.GetMoneyIcon((MONEYTYPE)mNeedMoneyType);
        }
    }

    void SetHaveMoney(int moneytype1)
    {
        PlayerData.MONEY money = GameManager.gameManager.PlayerDataPool.Money;//玩家的不同货币
        // Reads the balance of whichever currency is passed in. This same method handles the
        // ET_RECIVE_MONEY_TYPE event, so it also refreshes the display when money changes.
        mHaveMoney = money.GetMoneyByType(moneytype1);
        m_HaveMoney.transform.Find("MoneyIcon").GetComponent<UISprite>().spriteName = ixlavo.hotfix.Utils.GetMoneyIcon((MONEYTYPE)moneytype1);
        // For example, a balance of 500 against a cost of 300 shows in the first colour and sets
        // mHaveEnoughMoney true. A balance of 200 shows in the second colour and sets it false.
        if (mHaveMoney >= mNeedMoneyNum)
        {
            // NGUI reads a leading [rrggbb] tag as the text colour for the rest of the label.
            m_HaveMoney.transform.Find("HaveMoneyNum").GetComponent<UILabel>().text = "[09ac20]" + ixlavo.hotfix.Utils.GetBigValueString(mHaveMoney);
            mHaveEnoughMoney = true;
        }
        else
        {
            m_HaveMoney.transform.Find("HaveMoneyNum").GetComponent<UILabel>().text = "[960000]" + ixlavo.hotfix.Utils.GetBigValueString(mHaveMoney);
            mHaveEnoughMoney = false;
        }
    }

    public void OnClickCancleBtn()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        UIManager.CloseUI(99, true, false, null);
    }

    /// <summary>
    /// Returns true as soon as one char falls outside the ranges that isEmojiCharacter accepts. An
    /// empty string returns false.
    /// </summary>
    public bool containsEmoji(string source)
    {
        int len = source.Length;
        for (int i = 0; i < len; i++)
        {
            char codePoint = source[i];
            if (!isEmojiCharacter(codePoint))
            { //如果不能匹配,则该字符是Emoji表情
                return true;
            }
        }
        return false;
    }

    private bool isEmojiCharacter(char codePoint)
    {
        switch (codePoint)
        {

            case '\0':
            case '\t':
            case '\n':
            case '\r':
                return true;
            default:
                // Accepts space through U+D7FF and U+E000 through U+FFFD. The surrogate halves
                // U+D800 to U+DFFF are left out, so any character stored as a surrogate pair, such
                // as most emoji, is refused.
                if (codePoint >= ' ' && codePoint <= (char)55295)
                    return true;
                if (codePoint >= '\ue000' && codePoint <= '\ufffd')
                    return true;
                if (codePoint >= 0x10000 && codePoint <= 0x10FFFF)
                    return true;
                break;

        }
        return false;
    }

    /// <summary>
    /// Takes two arguments that the body never reads. It runs the same checks and sends the same
    /// message as OnClickCreateBtn, but without the name trimming and the sounds.
    /// </summary>
    public void OnclickMoneyTypeButton(int mType, int baseMoneyType)
    {
        if (CanCreate() == false)
        {
            return;
        }
        Shark.GC_DispatchEventList.CG_CreateGuild _msgCG_CreateGuild = new Shark.GC_DispatchEventList.CG_CreateGuild();
        // The request takes its text from the two labels, not from the input fields that CanCreate
        // checks.
        _msgCG_CreateGuild.GuildName = m_GuildName.text;
        _msgCG_CreateGuild.GuildDesc = m_GuildDesc.text;
        NetworkSystem.Instance.SendMessage(_msgCG_CreateGuild);
    }

    /// <summary>
    /// 帮派名字、帮派宗旨
    /// </summary>
    private bool CanCreate()
    {
        // Each check shows its own tip and stops at the first failure. Because the length check
        // comes first, an empty name gets tip 3225 rather than the empty-name tip 3226.
        if (!CheckGuildNameCount())
        {
            MessageTipManager.ShowTips(3225);
            return false;
        }
        int result;
        // Refuses names made only of an integer. This uses the same tip as a wrong length.
        if(isNumberic(NameInput.value,out result))
        {
            MessageTipManager.ShowTips(3225);
            return false;
        }
        if (!CheckGuildNameNull())
        {
            MessageTipManager.ShowTips(3226);
            return false;
        }
        // A name containing a refused char is wiped from both the input and the label, so the
        // player has to type it again.
        if (containsEmoji(NameInput.value))
        {
            NameInput.value = null;
            m_GuildName.text = null;
            CEventManager.Instance.FireEvent(EEventType.ET_CLIENT_SHOWTIP, StrDictionary.GetClientDictionaryString("#{1663058}"));
            return false;
        }
        if (!CheckGuildDescNull())
        {
            MessageTipManager.ShowTips(3227);
            return false;
        }
        // The blocked-word checks run last, on the name first and then on the description.
        if (UITool.HaveShieldStr(NameInput.value))
        {
            MessageTipManager.ShowTips(11304);
            return false;
        }
        if (UITool.HaveShieldStr(GuildDescInput.value))
        {
            MessageTipManager.ShowTips(11315);
            return false;
        }
        return true;
    }

    public void OnClickCreateBtn()
    {
        // Must run before CanCreate so that the length and numeric checks see the trimmed name.
        GetTrueName();
        if (!CanCreate())
        {
            GameManager.gameManager.SoundManager.PlaySoundEffect(22021);
            return;
        }
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        Shark.GC_DispatchEventList.CG_CreateGuild _msgCG_CreateGuild = new Shark.GC_DispatchEventList.CG_CreateGuild();
        _msgCG_CreateGuild.GuildName = m_GuildName.text;
        _msgCG_CreateGuild.GuildDesc = m_GuildDesc.text;
        NetworkSystem.Instance.SendMessage(_msgCG_CreateGuild);
    }

    private void GetTrueName()
    {
        // Removes spaces, line feeds, carriage returns and tabs. For example, "a b" becomes "ab",
        // which is 2 chars and passes the length check.
        NameInput.value = NameInput.value.Replace(" ", "");
        NameInput.value = NameInput.value.Replace("\n", "");
        NameInput.value = NameInput.value.Replace("\r", "");
        NameInput.value = NameInput.value.Replace("\t", "");
    }

    public void OnClickCloseBtn()
    {
        UIManager.CloseUI(99, true, false, null);
    }

    public void OnClickAddMoneyBtn()
    {
        UIManager.ShowUI(23, null);
    }

    void OnClickGuildResult(int resultype)
    {
        // Maps each known server result code to its tip. Codes not listed here do nothing.
        if (resultype == (int)ixlavo.hotfix.ERRORTYPE.RET_NAME_TO_SHORT)
            MessageTipManager.ShowTips(3116);
        else if (resultype == (int)ixlavo.hotfix.ERRORTYPE.RET_GUILD_NAME_REPEATE)
            MessageTipManager.ShowTips(3201);
        else if (resultype == (int)ixlavo.hotfix.ERRORTYPE.RET_NAME_INVALID)
            MessageTipManager.ShowTips(3237);
        else if (resultype == (int)ixlavo.hotfix.ERRORTYPE.RET_CREATE_GUILD_NEED_VIP_LEVEL)
            MessageTipManager.ShowTips(3240);
        else if (resultype == (int)ixlavo.hotfix.ERRORTYPE.ERR_SUCCESS)
        {
            MessageTipManager.ShowTips(3230);
            // On success it closes UI 99, the same id the cancel button closes, and UI 98, then
            // opens UI 100. Finally it asks the server to resend the player's base attributes.
            UIManager.CloseUI(99, false, false, null);
            UIManager.CloseUI(98, false, false, null);
            UIManager.ShowUI(100, null);
            Shark.GC_DispatchEventList.CG_GetNewBaseAttr _msgCG_GetNewBaseAttr = new Shark.GC_DispatchEventList.CG_GetNewBaseAttr();
            NetworkSystem.Instance.SendMessage(_msgCG_GetNewBaseAttr);
        }
    }

    /// <summary>
    /// Strips line feeds as the player types, so the single-line name never holds one, even before
    /// GetTrueName runs.
    /// </summary>
    public void OnNameInputValueChange()
    {
        if (NameInput.value.Contains("\n"))
        {
            NameInput.value = NameInput.value.Replace("\n", "");
        }
    }

    public void OnDesInputValueChange()
    {
        if (GuildDescInput.value.Contains("\n"))
        {
            GuildDescInput.value = GuildDescInput.value.Replace("\n", "");
        }
    }

    public override void Dispose()
    {
        // Removes the per-show listeners first, then the show and hide subscriptions made in
        // Awake.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_UI_SHOW_EVENT, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_UI_HIDE_EVENT, HandleOnDisable);
    }

}

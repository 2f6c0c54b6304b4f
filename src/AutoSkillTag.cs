/*
 * Drives one skill tab in an auto-skill panel: it shows the skill's icon, name and cooldown,
 * whether its shortcut slot is open, and a bottom caption for slot 5 and higher. Awake pulls its
 * widgets from the attribute list, hooks the tab click and listens for enable/disable events
 * carrying an object name. Init must run after Awake, because it writes into those widgets. Init
 * calls HaveLockIcon, which sets nStrId as a side effect, and only then reads nStrId for the
 * open-condition text. A click fires SET_TAG_SKILL with the slot index and skill id stored by
 * Init.
 */
using UnityEngine;
using Shark;
using System.Collections.Generic;

class AutoSkillTag : ComponentBase
{
    public GameObject Activity = null;
    public GameObject UnAcitvity = null;
    public GameObject SkillIconInfo = null;
    public GameObject SkillLabelInfo = null;
    public UILabel DownLabel = null;

    private int SkillUsedSymbolNum;
    private List<int> m_OwnUsedSkills = new List<int>();
    private List<int> m_OwnLearnSkills = new List<int>();
    /// <summary>
    /// Table id of the locked-tip string, written by HaveLockIcon and read right after it in Init.
    /// </summary>
    private int nStrId;
    private int nIndex;
    private int nSkillId;

    public override void Awake()
    {
        // The attribute list needs at least five entries, since index 4 is read for DownLabel.
        var list = GetAttrList().m_lstGameObj;

        Activity    = list[0];
        UnAcitvity  = list[1];
        SkillIconInfo = list[2];
        SkillLabelInfo = list[3];
        DownLabel = list[4].GetComponent<UILabel>();

        // The click handler sits on UnAcitvity's grandparent, not on UnAcitvity itself.
        UIEventListener.Get(UnAcitvity.transform.parent.parent.gameObject).onClick = OnClickTag;

        // Runs once with this tab's own root name before listening, so the first state is applied
        // before any event arrives.
        HandleOnEnable(rootObj.name);

        CEventManager.Instance.RegisterEvent<string>(EEventType.AUTOSKILL_ENABLE, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.AUTOSKILL_DISABLE, HandleOnDisable);
    }

    public void HandleOnEnable(string vStr)
    {
        IsEqualObjName(vStr);
    }

    /// <summary>
    /// Mirrors Awake: applies the disable path for its own name, then drops both event
    /// subscriptions.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);

        CEventManager.Instance.UnRegisterEvent<string>(EEventType.AUTOSKILL_ENABLE, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.AUTOSKILL_DISABLE, HandleOnDisable);
    }
    public void HandleOnDisable(string vStr)
    {
        IsEqualObjName(vStr);
        return;
    }

    /// <summary>
    /// The caption is set before the table lookup, so it is updated even when no Tab_SkillEx row
    /// exists for SkillId.
    /// </summary>
    public void Init(int SkillId, int index)
    {
        nSkillId = SkillId;
        nIndex = index;
        Tab_SkillEx item = DataInstance<Tab_SkillEx>.Instance.GetDataById(SkillId);
        if (index == 5)
        {
            DownLabel.text = StrDictionary.GetClientDictionaryString("#{3433}");
        }
        else if(index>5)
        {
            DownLabel.text = StrDictionary.GetClientDictionaryString("#{3432}");
        }
        else
        {
            DownLabel.text = "";
        }

        // Without a skill row, the icon, name and labels keep their earlier contents.
        if (item == null)
        {
            return;
        }

        Tab_CoolDownTime TimeItem = DataInstance<Tab_CoolDownTime>.Instance.GetDataById(item.CDTimeId);

        bool isLock = HaveLockIcon(index);
        
        SkillIconInfo.transform.Find("Icon").GetComponent<UISprite>().spriteName = item.Icon;
        // Skill ids ending in 1 use a suffixed sprite, e.g. 10011 % 10 == 1 gives item.Icon +
        // "_00".
        if (SkillId % 10 == 1)
        {
                SkillIconInfo.transform.Find("Icon").GetComponent<UISprite>().spriteName = item.Icon + "_00";
        }
        
        // The lock icon and open-condition text show only when the slot's function bit is clear;
        // the cooldown labels show only when it is set.
        SkillIconInfo.transform.Find("IconLock").gameObject.SetActive(!isLock);


        SkillLabelInfo.transform.Find("SkillOpenLabel").gameObject.SetActive(!isLock);
        SkillLabelInfo.transform.Find("SkillCDLabel").gameObject.SetActive(isLock);
        SkillLabelInfo.transform.Find("Label1").gameObject.SetActive(isLock);
        var sym = DataInstance<Tab_StrDictionary>.Instance.GetDataById(nStrId);
        SkillLabelInfo.transform.Find("SkillOpenLabel").GetComponent<UILabel>().text =sym.StrDictionary;
        // Integer division drops the remainder, so a CDTime of 2500 displays as "2".
        SkillLabelInfo.transform.Find("SkillCDLabel").GetComponent<UILabel>().text = (TimeItem.CDTime / 1000).ToString() + StrDictionary.GetClientDictionaryString("#{1662058}");
        SkillLabelInfo.transform.Find("SkillName").GetComponent<UILabel>().text = item.Name;

    }

    /// <summary>
    /// Reads the stored value for the selected role 0 to 3; any other role number yields 0.
    /// </summary>
    private int GetUsedSkillValueSymbolByMenPai()
    {
        int symbol = 0;
        switch (GameManager.gameManager.SelectRoleNum)
        {
            case 0: symbol = PlayerPreferenceData.UsedSkillValueSymbolJL; break;
            case 1: symbol = PlayerPreferenceData.UsedSkillValueSymbolLX; break;
            case 2: symbol = PlayerPreferenceData.UsedSkillValueSymbolQM; break;
            case 3: symbol = PlayerPreferenceData.UsedSkillValueSymbolQL; break;
        }

        return symbol;
    }

    /// <summary>
    /// Returns the function-open bit for shortcut slots 1 to 5 and records that slot's locked-tip
    /// id. Any other index returns true and leaves nStrId unchanged.
    /// </summary>
    bool HaveLockIcon(int i)
    {


        
        byte[] m_FuncOpenData = GameManager.gameManager.PlayerDataPool.FunctionOpen;

        bool haveOPen = true;
        Tab_FunctionBase item=null;
        // Slot 1 maps to kSkillFunction4, slot 2 to kSkillFunction, slot 3 to kSkillFunction2,
        // slot 4 to kSkillFunction3 and slot 5 to kSkillFunction5.
        switch (i)
        {
            case 1:
                haveOPen = BitOperator.GetBitFlag(m_FuncOpenData, (int)EShortCutFunctions.kSkillFunction4);
                item = DataInstance<Tab_FunctionBase>.Instance.GetDataById((int)EShortCutFunctions.kSkillFunction4);
                if (item !=null)
                {
                    nStrId = item.LockedTipsID;    
                }
                
                break;
            case 2:
                haveOPen = BitOperator.GetBitFlag(m_FuncOpenData, (int)EShortCutFunctions.kSkillFunction);
                item = DataInstance<Tab_FunctionBase>.Instance.GetDataById((int)EShortCutFunctions.kSkillFunction);
                if (item != null)
                {
                    nStrId = item.LockedTipsID;
                }
                break;
            case 3:
                haveOPen = BitOperator.GetBitFlag(m_FuncOpenData, (int)EShortCutFunctions.kSkillFunction2);
                item = DataInstance<Tab_FunctionBase>.Instance.GetDataById((int)EShortCutFunctions.kSkillFunction2);
                if (item != null)
                {
                    nStrId = item.LockedTipsID;
                }
                break;
            case 4:
                haveOPen = BitOperator.GetBitFlag(m_FuncOpenData, (int)EShortCutFunctions.kSkillFunction3);
                item = DataInstance<Tab_FunctionBase>.Instance.GetDataById((int)EShortCutFunctions.kSkillFunction3);
                if (item != null)
                {
                    nStrId = item.LockedTipsID;
                }
                break;
            case 5:
                haveOPen = BitOperator.GetBitFlag(m_FuncOpenData, (int)EShortCutFunctions.kSkillFunction5);
                item = DataInstance<Tab_FunctionBase>.Instance.GetDataById((int)EShortCutFunctions.kSkillFunction5);
                if (item != null)
                {
                    nStrId = item.LockedTipsID;
                }
                break;
        }
        return haveOPen;
    }

    /// <summary>
    /// Shows the active visual and hides the inactive one; SetUnActive does the reverse.
    /// </summary>
    public void SetActive()
    {
        Activity.SetActive(true);
        UnAcitvity.SetActive(false);
    }


    public void SetUnActive()
    {
        Activity.SetActive(false);
        UnAcitvity.SetActive(true);
    }

    public void OnClickTag(GameObject vObj)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        // Sends the values stored by Init, so a click before Init sends zeros.
        CEventManager.Instance.FireEvent<int, int>(EEventType.SET_TAG_SKILL, nIndex,nSkillId); 
    }
}

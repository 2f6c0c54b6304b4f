/*
 * Shows the crafting details for a table row chosen by the player's MenPai: skill name,
 * description and icon, the craft item for the current TattoolLvl, and current versus required
 * vitality. The make button sends a make request only when vitality covers the requirement,
 * otherwise it raises a system message. While the root object is enabled the panel listens for the
 * finish event and refreshes the vitality display. Subscriptions follow the shared
 * OnEnable_Start/OnDisable_Start broadcasts, filtered by root object name, and Dispose removes
 * them all.
 */
using UnityEngine;
using Games.Item;
using Shark;

public class BookPanel : TattoSubPanelBase {

    public UIItemCtrl m_ItemCtrl;
    public GameObject m_Content;
    public UILabel m_Label;
    public UILabel m_SkillName;
    public UILabel m_SkillDesc;
    public UISprite m_SkillIcon;
    public UILabel m_ItemName;
    public UILabel m_ItemDesc;
    public UILabel m_CurrentVitality;
    public UILabel m_NeedVitality;

    /// <summary>
    /// Set once in InitBookPanel; stays null when the table has no row for the MenPai, which makes
    /// NeedVitality return -1 and leaves every label untouched.
    /// </summary>
    Tab_GodWordCharm m_GodWordCharm;

    /// <summary>
    /// Runs directly from Awake and again for every OnEnable_Start broadcast; IsEqualObjName keeps
    /// broadcasts for other objects from adding the refresh handler.
    /// </summary>
    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str)) return;
        CEventManager.Instance.RegisterEvent(EEventType.OnMsg_Hot_FinishMakeGodWordCharm, UpdateGodWordCharm);
    }
    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str)) return;
        CEventManager.Instance.UnRegisterEvent(EEventType.OnMsg_Hot_FinishMakeGodWordCharm, UpdateGodWordCharm);
    }

    /// <summary>
    /// Subscribes for its own root first, fills the panel through Start, then listens for later
    /// enable and disable broadcasts; Dispose reverses these three steps.
    /// </summary>
    public override void Awake()
    {
        HandleOnEnable(rootObj.name);
        Start();
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnEnable_Start, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnDisable_Start, HandleOnDisable);
    }

    void Start()
    {
        InitBookPanel();
    }

    public void MakeBtnOnClick()
    {
        // With no table row NeedVitality gives -1, which any non-negative balance passes.
        if (GameManager.gameManager.PlayerDataPool.Money.GetMoney_Vitality() >= NeedVitality())
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_MakeGodWordCharm value = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_MakeGodWordCharm();
            // Nothing changes locally here; the vitality labels refresh only when the finish event
            // registered in HandleOnEnable fires.
            NetworkSystem.Instance.SendMessage(value);
        }
        else
        {
            CEventManager.Instance.FireEvent<string>(EEventType.OnUI_SystemInform, StrDictionary.GetClientDictionaryString("#{2505}"));
        }
    }

    void InitBookPanel()
    {
        m_GodWordCharm = DataInstance<Tab_GodWordCharm>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.AttrData.MenPai);
        // TattoolLvl is 1-based, so level 1 reads CraftItemList[0]; level 0 or a level past the
        // list end skips the item widgets.
        int nLevelIndex = GameManager.gameManager.PlayerDataPool.TattoolLvl - 1;
        if (m_GodWordCharm == null) return;

        m_SkillName.text = m_GodWordCharm.Name;

        // Doubled braces escape in string.Format, so StrDictionryID 123 becomes the key "#{123}".
        string strDictionrary = string.Format("#{{{0}}}", m_GodWordCharm.StrDictionryID);
        m_SkillDesc.text = StrDictionary.GetClientDictionaryString(strDictionrary);

        m_SkillIcon.spriteName = m_GodWordCharm.Icon;
        if (nLevelIndex >= 0 && nLevelIndex < m_GodWordCharm.CraftItemList.Count)
        {
            Tab_CommonItem item = DataInstance<Tab_CommonItem>.Instance.GetDataById(m_GodWordCharm.CraftItemList[nLevelIndex]);
            if (item != null)
            {
                m_ItemName.text = item.Name;
                m_ItemDesc.text = item.Tips;
                CItem citem = new CItem();
                citem.ItemId = item.Id;
                m_ItemCtrl.ChangeItem(citem);
            }
        }

        m_CurrentVitality.text = GameManager.gameManager.PlayerDataPool.Money.GetMoney_Vitality().ToString();
        m_NeedVitality.text = NeedVitality().ToString();

        // With a need of 50 and a balance of 30, the need label turns red.
        m_CurrentVitality.color = Color.black;
        if (NeedVitality() > GameManager.gameManager.PlayerDataPool.Money.GetMoney_Vitality())
        {
            m_NeedVitality.color = Color.red;
        }
    }

    /// <summary>
    /// Plays a sound and rewrites only the current vitality and its colour; skill and item widgets
    /// are not reloaded.
    /// </summary>
    void UpdateGodWordCharm()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(21022, 1.0f);
        m_CurrentVitality.text = GameManager.gameManager.PlayerDataPool.Money.GetMoney_Vitality().ToString();
        m_CurrentVitality.color = Color.black;
        if (NeedVitality() > GameManager.gameManager.PlayerDataPool.Money.GetMoney_Vitality())
        {
            m_NeedVitality.color = Color.red;
        }
    }

    /// <summary>
    /// Returns the row's CraftReq, or -1 when no row was found.
    /// </summary>
    int NeedVitality()
    {
        if (m_GodWordCharm == null) return -1;
        return m_GodWordCharm.CraftReq;
    }

    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnEnable_Start, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnDisable_Start, HandleOnDisable);
    }
}

/*
 * Shows up to four currency balances in a strip of UI slots and keeps them current. A caller picks
 * the currencies through InitBtn, which stores them by slot index, hides slots given the -1
 * sentinel, sets each icon and writes the first balance. The handlers registered in OnEnable then
 * map each change event to one or more currencies and redraw the slot holding each, reading the
 * amount again from the player data pool. Awake must run before InitBtn so the label and sprite
 * lists line up with m_lstItem by index. Clicks on a slot go through OnClickAdd to the panel for
 * that currency.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIMoneyOpt : MonoBehaviour
{
    /// <summary>
    /// Slot roots assigned in the inspector; index i here matches index i in the label, sprite and
    /// currency lists, and Awake expects each slot to have a first child that holds the icon
    /// sprite.
    /// </summary>
    public List<GameObject> m_lstItem;
    /// <summary>
    /// Currency shown in each slot, filled by InitBtn with exactly four entries where
    /// (Shark.MONEYTYPE)(-1) marks an unused slot; it is empty until InitBtn runs, so refreshes
    /// before then draw nothing.
    /// </summary>
    List<Shark.MONEYTYPE> m_lstMoneyType = new List<Shark.MONEYTYPE>();
    List<UILabel> m_lstLbl = new List<UILabel>();
    List<UISprite> m_lstSprite = new List<UISprite>();

    void Awake()
    {
        // Caches one label and one sprite per slot so later updates can index them directly; the
        // label may sit anywhere under the slot, while the sprite is searched only under its first
        // child.
        for (int i = 0; i < m_lstItem.Count; i++)
        {
            m_lstLbl.Add(m_lstItem[i].GetComponentInChildren<UILabel>());
            m_lstSprite.Add(m_lstItem[i].transform.GetChild(0).GetComponentInChildren<UISprite>());
        }
    }

    void OnEnable()
    {
        // Redraws any currencies already chosen before subscribing; on the first enable the
        // currency list may still be empty, in which case this does nothing and InitBtn does the
        // first draw.
        RefreshAll();

        // Each handler rereads one or more currencies from the pool rather than using event data;
        // a currency that is not in any slot is ignored by SetMoneyCount.
        CEventManager.Instance.RegisterEvent(EEventType.BindMondyChange, new MyEventHandler(SetBindMoney));
        CEventManager.Instance.RegisterEvent(EEventType.MoneyChange, new MyEventHandler(SetMoney));
        CEventManager.Instance.RegisterEvent(EEventType.YuanBaoChange, new MyEventHandler(SetYuanBao));
        CEventManager.Instance.RegisterEvent(EEventType.SenseChange, new MyEventHandler(SetSense));
        CEventManager.Instance.RegisterEvent(EEventType.PetPoint, new MyEventHandler(SetPetPoint));
        CEventManager.Instance.RegisterEvent(EEventType.GuildGongXian, new MyEventHandler(SetGuildContribution));
        CEventManager.Instance.RegisterEvent(EEventType.VitValueChange, new MyEventHandler(SetVitality));
        CEventManager.Instance.RegisterEvent(EEventType.ChivalrousChange, new MyEventHandler(SetChivalrous));
        CEventManager.Instance.RegisterEvent<int>(EEventType.CardMony, new MyEventHandler<int>(SetCard));
        CEventManager.Instance.RegisterEvent<int>(EEventType.UpdatePvpRankMoney, new MyEventHandler<int>(SetPvpMoney));
        CEventManager.Instance.RegisterEvent(EEventType.TeamMoneyChange, new MyEventHandler(SetTeamMoney));
        CEventManager.Instance.RegisterEvent(EEventType.BindYuanBaoChange, new MyEventHandler(SetBindYuanBao));
        CEventManager.Instance.RegisterEvent(EEventType.ExpMonyChange, new MyEventHandler(SetJuHunExp));
        CEventManager.Instance.RegisterEvent(EEventType.UpdateUnionCopySceneScore, new MyEventHandler(SetCopySceneScore));
        CEventManager.Instance.RegisterEvent(EEventType.JuHunMonyChange, new MyEventHandler(SetJuHunStone));
        CEventManager.Instance.RegisterEvent(EEventType.SparMonyChange, new MyEventHandler(SetJuHunSpar));
        CEventManager.Instance.RegisterEvent(EEventType.OnUpdateFuLingMoney, new MyEventHandler(UpdateFuLingMoney));
        CEventManager.Instance.RegisterEvent(EEventType.OnUpdateLingBaoPoint, new MyEventHandler(UpdateLingBaoPoint));
        CEventManager.Instance.RegisterEvent(EEventType.UpdateJieYuanPoint, new MyEventHandler(UpdateJieYuanPoint));
    }

    void OnDisable()
    {
        // Mirrors every registration in OnEnable, in a different order, pairing each event with
        // the same handler method so a disabled strip stops receiving updates.
        CEventManager.Instance.UnRegisterEvent(EEventType.BindMondyChange, new MyEventHandler(SetBindMoney));
        CEventManager.Instance.UnRegisterEvent(EEventType.MoneyChange, new MyEventHandler(SetMoney));
        CEventManager.Instance.UnRegisterEvent(EEventType.YuanBaoChange, new MyEventHandler(SetYuanBao));
        CEventManager.Instance.UnRegisterEvent(EEventType.SenseChange, new MyEventHandler(SetSense));
        CEventManager.Instance.UnRegisterEvent(EEventType.PetPoint, new MyEventHandler(SetPetPoint));
        CEventManager.Instance.UnRegisterEvent(EEventType.GuildGongXian, new MyEventHandler(SetGuildContribution));
        CEventManager.Instance.UnRegisterEvent(EEventType.VitValueChange, new MyEventHandler(SetVitality));
        CEventManager.Instance.UnRegisterEvent(EEventType.ChivalrousChange, new MyEventHandler(SetChivalrous));
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.CardMony, new MyEventHandler<int>(SetCard));
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.UpdatePvpRankMoney, new MyEventHandler<int>(SetPvpMoney));
        CEventManager.Instance.UnRegisterEvent(EEventType.TeamMoneyChange, new MyEventHandler(SetTeamMoney));
        CEventManager.Instance.UnRegisterEvent(EEventType.BindYuanBaoChange, new MyEventHandler(SetBindYuanBao));
        CEventManager.Instance.UnRegisterEvent(EEventType.ExpMonyChange, new MyEventHandler(SetJuHunExp));
        CEventManager.Instance.UnRegisterEvent(EEventType.JuHunMonyChange, new MyEventHandler(SetJuHunStone));
        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateUnionCopySceneScore, new MyEventHandler(SetCopySceneScore));
        CEventManager.Instance.UnRegisterEvent(EEventType.SparMonyChange, new MyEventHandler(SetJuHunSpar));
        CEventManager.Instance.UnRegisterEvent(EEventType.OnUpdateFuLingMoney, new MyEventHandler(UpdateFuLingMoney));
        CEventManager.Instance.UnRegisterEvent(EEventType.OnUpdateLingBaoPoint, new MyEventHandler(UpdateLingBaoPoint));
        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateJieYuanPoint, new MyEventHandler(UpdateJieYuanPoint));
    }

    void SetBindMoney()
    {
        SetMoneyCount(Shark.MONEYTYPE.MONEY_BIND);
    }

    void SetMoney()
    {
        SetMoneyCount(Shark.MONEYTYPE.MONEY);
    }

    void SetYuanBao()
    {
        SetMoneyCount(Shark.MONEYTYPE.YUANBAO);
    }

    void SetBindYuanBao()
    {
        SetMoneyCount(Shark.MONEYTYPE.BINDYUANBAO);
    }

    void SetSense()
    {
        SetMoneyCount(Shark.MONEYTYPE.SENSE);
    }

    void SetPetPoint()
    {
        // The PetPoint event refreshes the JUNGONG currency slot.
        SetMoneyCount(Shark.MONEYTYPE.JUNGONG);
    }

    void SetGuildContribution()
    {
        SetMoneyCount(Shark.MONEYTYPE.GUILD_CONTRIBUTION);
    }

    void SetVitality()
    {
        SetMoneyCount(Shark.MONEYTYPE.VITALITY);
    }

    void SetChivalrous()
    {
        SetMoneyCount(Shark.MONEYTYPE.CHIVALROUS);
    }

    /// <summary>
    /// The event's int value is ignored; the balance is reread from the pool like in the
    /// parameterless handlers.
    /// </summary>
    void SetCard(int cardMoney)
    {
        SetMoneyCount(Shark.MONEYTYPE.CARD);
    }

    void SetPvpMoney(int pvpMoney)
    {
        SetMoneyCount(Shark.MONEYTYPE.JIFEN);
    }

    void SetTeamMoney()
    {
        SetMoneyCount(Shark.MONEYTYPE.TEAM_COEFF);
    }

    void SetJuHunExp()
    {
        SetMoneyCount(Shark.MONEYTYPE.BATTLE_EXP);
    }

    void SetCopySceneScore()
    {
        SetMoneyCount(Shark.MONEYTYPE.COPYSCENE_POINT);
    }

    void SetJuHunStone()
    {
        SetMoneyCount(Shark.MONEYTYPE.BATTLE_STONE);
    }

    void SetJuHunSpar()
    {
        SetMoneyCount(Shark.MONEYTYPE.BATTLE_SPAR);
    }

    void UpdateFuLingMoney()
    {
        // One event refreshes two currencies; each is redrawn only if some slot shows it.
        SetMoneyCount(Shark.MONEYTYPE.FUCHEN_WUSUO);
        SetMoneyCount(Shark.MONEYTYPE.FUCHEN_CANHUI);
    }

    void UpdateLingBaoPoint()
    {
        // One event refreshes four currencies; any that no slot shows are skipped.
        SetMoneyCount(Shark.MONEYTYPE.LINGBAO_GONGGONG);
        SetMoneyCount(Shark.MONEYTYPE.LINGBAO_GUILD);
        SetMoneyCount(Shark.MONEYTYPE.LINGBAO_EVIL);
        SetMoneyCount(Shark.MONEYTYPE.LINGBAO_ONE_TO_ONE);
    }

    void UpdateJieYuanPoint()
    {
        SetMoneyCount(Shark.MONEYTYPE.JIEYUAN_POINT);
    }

    /// <summary>
    /// Optional arguments default to -1, so a call with two currencies leaves slots 2 and 3 hidden.
    /// The list always gets four entries whatever the slot count; slots past index 3 return early
    /// in SetMoneyInfo and are left untouched rather than hidden.
    /// </summary>
    public void InitBtn(Shark.MONEYTYPE eMoney1, Shark.MONEYTYPE eMoney2 = (Shark.MONEYTYPE)(-1),
        Shark.MONEYTYPE eMoney3 = (Shark.MONEYTYPE)(-1), Shark.MONEYTYPE eMoney4 = (Shark.MONEYTYPE)(-1))
    {
        m_lstMoneyType.Clear();
        m_lstMoneyType.Add(eMoney1);
        m_lstMoneyType.Add(eMoney2);
        m_lstMoneyType.Add(eMoney3);
        m_lstMoneyType.Add(eMoney4);

        for (int i = 0; i < m_lstItem.Count; i++)
        {
            SetMoneyInfo(i);
        }
    }

    public void RefreshAll()
    {
        // Redraws the amount in every slot that has a currency; icons and visibility stay as
        // InitBtn set them.
        for (int i = 0; i < m_lstMoneyType.Count; i++)
        {
            if(m_lstMoneyType[i] != (Shark.MONEYTYPE)(-1))
            {
                SetMoneyCount(i, m_lstMoneyType[i]);
            }
        }
    }

    void SetMoneyCount(Shark.MONEYTYPE eMoney)
    {
        // Redraws only the first slot showing the given currency and then stops, so if InitBtn was
        // given the same type twice, the later slot keeps its old text until RefreshAll.
        for (int i = 0; i < m_lstMoneyType.Count; i++)
        {
            if (m_lstMoneyType[i] == eMoney)
            {
                SetMoneyCount(i, eMoney);
                return;
            }
        }
    }

    void SetMoneyCount(int nIdx, Shark.MONEYTYPE eMoney)
    {
        // Guards indexes past the cached labels, such as the fourth currency entry when the strip
        // has only three slots.
        if (nIdx < 0 || nIdx >= m_lstLbl.Count)
        {
            return;
        }

        // The amount is formatted by magnitude using integer division, so fractions are dropped
        // and the first branch whose divisor the value reaches wins.
        long nCount = GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType((int)eMoney);

        if (nCount / 10000000000000000 > 0)
        {
            // Example: 30,000,000,000,000,000 divided by 10^16 gives 3, shown with this tier's
            // suffix string.
            nCount = nCount / 10000000000000000;
            m_lstLbl[nIdx].text = nCount.ToString() + StrDictionary.GetClientDictionaryString("#{1663030}");
        }
        else if (nCount / 1000000000000 > 0)
        {
            // Example: 5,400,000,000,000 divided by 10^12 gives 5, since the remainder is dropped.
            nCount = nCount / 1000000000000;
            m_lstLbl[nIdx].text = nCount.ToString() + StrDictionary.GetClientDictionaryString("#{1663031}");
        }
        else if (nCount / 100000000 > 0)
        {
            // Values from 10^8 up to just below 10^12 are divided by 10^8; 250,000,000 shows as 2.
            nCount = nCount / 100000000;
            m_lstLbl[nIdx].text = nCount.ToString() + StrDictionary.GetClientDictionaryString("#{1663032}");
        }
        else if (nCount / 1000000 > 0)
        {
            // This tier starts at 1,000,000 but divides by 10,000, so 2,345,678 shows as 234 with
            // its suffix.
            nCount = nCount / 10000;
            m_lstLbl[nIdx].text = nCount.ToString() + StrDictionary.GetClientDictionaryString("#{1663033}");
        }
        else
        {
            // Values under 1,000,000 print unchanged, including zero and negative amounts, because
            // every quotient above comes out 0 or less.
            m_lstLbl[nIdx].text = nCount.ToString();
        }
    }

    void SetMoneyInfo(int nIdx)
    {
        // Sets up one slot: hides it when its currency is -1, otherwise writes the amount and
        // swaps the icon. Nothing in this class calls SetActive(true), so a slot hidden once stays
        // hidden across later InitBtn calls.
        if (nIdx < 0 || nIdx >= m_lstMoneyType.Count)
        {
            return;
        }
        Shark.MONEYTYPE eMoney = m_lstMoneyType[nIdx];
        if (eMoney == (Shark.MONEYTYPE)(-1))
        {
            m_lstItem[nIdx].SetActive(false);
            return;
        }
        SetMoneyCount(nIdx, eMoney);

        string stSpriteName = ixlavo.hotfix.Utils.GetMoneyIcon(eMoney);
        // A null or empty icon name leaves the sprite from the prefab or from an earlier InitBtn
        // in place.
        if (!string.IsNullOrEmpty(stSpriteName))
        {
            m_lstSprite[nIdx].spriteName = stSpriteName;
        }
    }

    public void OnClickAdd(GameObject obj)
    {
        // Finds the currency by comparing the clicked object with each slot root; an object that
        // is not a slot root does nothing.
        for (int i = 0; i < m_lstItem.Count; i++)
        {
            if (obj == m_lstItem[i])
            {
                ClickAddMoney(m_lstMoneyType[i]);
                
            }
        }
    }

    void ClickAddMoney(Shark.MONEYTYPE eMoney)
    {
        // Only bound money and money open a panel; other currencies fall through to the default
        // and do nothing.
        switch (eMoney)
        {
            case Shark.MONEYTYPE.MONEY_BIND:
                OnAddBindMoneyBtnClick();
                break;
            case Shark.MONEYTYPE.MONEY:
                OnAddMoneyBtnClick();
                break;
            case Shark.MONEYTYPE.YUANBAO:
                OnAddYuanBaoBtnClick();
                break;
            default:
                break;
        }
    }

    void OnAddBindMoneyBtnClick()
    {
        // Each top-up panel closes the other when opened, so the two are not shown together.
        UIManager.ShowUI(UIInfo.UseBindMoneyPanel);
        UIManager.CloseUI(UIInfo.UseSilverPanel);
    }

    void OnAddMoneyBtnClick()
    {
        UIManager.ShowUI(UIInfo.UseSilverPanel);
        UIManager.CloseUI(UIInfo.UseBindMoneyPanel);
    }

    void OnAddYuanBaoBtnClick()
    {
        return;
    }
}

/*
 * Shows the player's currency and point balances in labels and keeps them current while this
 * component's root object is enabled. Awake fills the labels once and listens for enable and
 * disable events that carry an object name. Enabling refreshes every label through Init and
 * subscribes one setter per player-data event; disabling removes those same subscriptions. Every
 * setter goes through SetMoneyByType, which reads the balance from the player data pool and writes
 * it to the matching label. Dispose runs the disable path and then drops the two name-event
 * handlers.
 */
using UnityEngine;
using Shark;

class GoldItem : ComponentBase
{
    public UILabel BindMoney;  //金

    public UILabel Money;      //银

    public UILabel YuanBao;    //元宝

    public UILabel Sense;      //灵力

    public UILabel PetPoint;   //宠物点数

    public UILabel GuildContribution;  //公会贡献点

    public UILabel PvpMoney;


    public override void Awake()
    {
        // Runs the enable path with the root object's own name, so labels can be filled and
        // subscribed at creation without waiting for an ET_EnableComponent event, provided that
        // name passes IsEqualObjName.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_EnableComponent, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_DisableComponent, HandleOnDisable);
    }

    void HandleOnEnable(string str)
    {
        // Enable and disable events carry an object name; this check makes the component ignore
        // any event whose name fails IsEqualObjName.
        if (!IsEqualObjName(str))
        {
            return;
        }
        
        // Init runs before subscribing, so the labels show current values even if no change event
        // ever arrives.
        Init();
        
        // Each RegisterEvent here is paired with an UnRegisterEvent in HandleOnDisable. Adding a
        // currency needs both lines, plus a call in Init and a case in SetMoneyByType.
        CEventManager.Instance.RegisterEvent(EEventType.ET_PLAYERDATA_BINDMONEY, SetBindMoney);
        CEventManager.Instance.RegisterEvent(EEventType.ET_PLAYERDATA_MONEY, SetMoney);
        CEventManager.Instance.RegisterEvent(EEventType.ET_PLAYERDATA_YUANBAO, SetYuanBao);
        CEventManager.Instance.RegisterEvent(EEventType.ET_Sense, SetSense);
        CEventManager.Instance.RegisterEvent(EEventType.ET_GuildPetExploit, SetPetPoint);
        CEventManager.Instance.RegisterEvent(EEventType.ET_GuildContribution, SetGuildContribution);
        CEventManager.Instance.RegisterEvent(EEventType.ET_PLAYERDATA_PVPMONEY, SetPvpMoney);
    }

    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        CEventManager.Instance.UnRegisterEvent(EEventType.ET_PLAYERDATA_BINDMONEY, SetBindMoney);
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_PLAYERDATA_MONEY, SetMoney);
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_PLAYERDATA_YUANBAO, SetYuanBao);
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_Sense, SetSense);
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_GuildPetExploit, SetPetPoint);
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_GuildContribution, SetGuildContribution);
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_PLAYERDATA_PVPMONEY, SetPvpMoney);
    }

    public void OnAddBindMoneyBtnClick()
    {
        // Opens the bound-money frame and closes the money frame, so these two buttons never leave
        // both frames open together.
        UIManager.ShowUI(UIInfo.AddBindMoneyFrame);
        UIManager.CloseUI(UIInfo.AddMoneyFrame);
    }

    public void OnAddMoneyBtnClick()
    {
        UIManager.ShowUI(UIInfo.AddMoneyFrame);
        UIManager.CloseUI(UIInfo.AddBindMoneyFrame);
    }

    public void OnAddYuanBaoBtnClick()
    {
        
    }



    void Init()
    {
        SetBindMoney();
        SetMoney();
        SetYuanBao();
        SetSense();
        SetPetPoint();
        SetGuildContribution();
        SetPvpMoney();
    }

    void SetBindMoney()
    {
        SetMoneyByType(MONEYTYPE.MONEY_BINDMONEY);
    }

    void SetMoney()
    {
        SetMoneyByType(MONEYTYPE.MONEY_MONEY);
    }

    void SetYuanBao()
    {
        SetMoneyByType(MONEYTYPE.MONEY_YUANBAO);
    }

    void SetSense()
    {
        SetMoneyByType(MONEYTYPE.MONEY_SENSE);
    }

    void SetPetPoint()
    {
        SetMoneyByType(MONEYTYPE.MONEY_PETEPOINT);
    }

    void SetGuildContribution()
    {
        SetMoneyByType(MONEYTYPE.MONEY_GUILD);
    }

    void SetPvpMoney()
    {
        SetMoneyByType(MONEYTYPE.MONEY_PVPMONEY);
    }

    void SetMoneyByType(MONEYTYPE nType)
    {
        // The enum is cast to int as the lookup key, and the long result is printed with plain
        // ToString, with no grouping: 1234567 shows as "1234567".
        long money = GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType((int)nType);
        // A MONEYTYPE with no case here updates no label. The null checks let a prefab leave some
        // labels unassigned.
        switch (nType)
        {
            case MONEYTYPE.MONEY_BINDMONEY:
                if (BindMoney != null)
                {
                    UIManager.SetLabel(BindMoney, money.ToString());
                }
                break;
            case MONEYTYPE.MONEY_MONEY:
                if (Money != null)
                {
                    UIManager.SetLabel(Money, money.ToString());
                }
                break;
            case MONEYTYPE.MONEY_YUANBAO:
                if (YuanBao != null)
                {
                    UIManager.SetLabel(YuanBao, money.ToString());
                }
                break;
            case MONEYTYPE.MONEY_SENSE:
                if (Sense != null)
                {
                    UIManager.SetLabel(Sense, money.ToString());
                }
                break;
            case MONEYTYPE.MONEY_PETEPOINT:
                if (PetPoint != null)
                {
                    UIManager.SetLabel(PetPoint, money.ToString());
                }
                break;
            case MONEYTYPE.MONEY_GUILD:
                if (GuildContribution != null)
                {
                    UIManager.SetLabel(GuildContribution, money.ToString());
                }
                break;
            case MONEYTYPE.MONEY_PVPMONEY:
                if (PvpMoney != null)
                {
                    UIManager.SetLabel(PvpMoney, money.ToString());
                }
                break;
        }
    }

    public override void Dispose()
    {
        // The disable path runs first, so the per-currency handlers are removed even if no
        // ET_DisableComponent event arrived, provided the name passes the same check.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_EnableComponent, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_DisableComponent, HandleOnDisable);
    }
}

/*
 * Drives one row of the panel. SetJingXiXianGouUnit fills the labels and the item icon from the
 * table row for a data unit. It also starts a countdown that Update lowers each frame and
 * FormatTime prints as hours, minutes and seconds. The buy button compares the player's
 * GetMoney_YuanBao with the stored price: it either opens RechargeRemind or sends
 * CG_BuyJingXiXianGou_Ask with the row's Id. A matching ET_BuyJingXiXianGouSuccess reply swaps the
 * buy button for the bought marker and stops the countdown. Expiry and purchase both rerun
 * CheckJingXiXianGouBtn.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Shark;

public class JingXiXianGouUnit : ComponentBase
{
    //UI注册
    private UILabel m_ItemName;
    private UILabel m_OriginPrice;
    private UILabel m_CurrPrice;
    private UILabel m_Discount;
    private UILabel m_Duration;
    private GameObject m_BuyBtn;
    private GameObject m_AlreadBuy;

    //注册物品显示
    private UIItemCtrl m_ItemCtrl;

    //变量注册
    private int m_Id;
    private int m_price;
    /// <summary>
    /// Seconds left before this row's entry ends; only meaningful while IsActiveTime is true.
    /// </summary>
    private double m_DelTime;
    /// <summary>
    /// Gates the per-frame countdown in Update; set by SetJingXiXianGouUnit, cleared on expiry or
    /// purchase.
    /// </summary>
    private bool IsActiveTime;
    #region Unity回调函数

    private void InitInspector()
    {
        List<GameObject> lstGameObj = GetAttrList().m_lstGameObj;
        List<UILabel> lstLabel = GetAttrList().m_lstLabel;
        List<UIButton> lstUIButton = GetAttrList().m_lstUIButton;

        // Label indexes 0 to 4 and game object indexes 0 to 4 must match the inspector list order
        // used below.
        m_ItemName = lstLabel[0];
        m_OriginPrice = lstLabel[1];
        m_CurrPrice = lstLabel[2];
        m_Discount = lstLabel[3];
        m_Duration = lstLabel[4];
        m_BuyBtn = lstGameObj[0];
        m_AlreadBuy = lstGameObj[1];
        m_ItemCtrl = CheckAndAddComp<UIItemCtrl>(lstGameObj[2]);
        m_ItemCtrl.SetQualityEffect(lstGameObj[3]);
        m_ItemCtrl.SetItemTitle(lstGameObj[4]);

        UIButton btn = m_ItemCtrl.rootObj.GetComponent<UIButton>();
        // The click list is cleared before adding BtnOnClick so the item icon ends up with that
        // single handler.
        btn.onClick.Clear();
        btn.onClick.Add(new EventDelegate(m_ItemCtrl.BtnOnClick));

        lstUIButton[0].onClick.Add(new EventDelegate(OnBuyItemClick));

    }

    public override void Awake()
    {
        InitInspector();
        // The purchase listener is registered at once for this object, and the two broadcast
        // events re-register or drop it later for any name that IsEqualObjName accepts.
        HandleOnEnable(rootObj.name); 
        CEventManager.Instance.RegisterEvent<String>(EEventType.ET_AddEventDelegateOnEnableById, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<String>(EEventType.ET_AddEventDelegateOnDisableById, HandleOnDisable);

    }

    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        // Every live row receives the success event, so OnBuySuccess filters the reply by Id.
        CEventManager.Instance.RegisterEvent<int>(EEventType.ET_BuyJingXiXianGouSuccess, OnBuySuccess);
    }


    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.ET_BuyJingXiXianGouSuccess, OnBuySuccess);
    }

    public override void Dispose()
    {
        // Drops the purchase listener and both broadcast listeners that Awake registered.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<String>(EEventType.ET_AddEventDelegateOnEnableById, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<String>(EEventType.ET_AddEventDelegateOnDisableById, HandleOnDisable);
    }

    public override void Update()
    {
        if (IsActiveTime)
        {
            m_DelTime -= Time.deltaTime;
            // When the time runs out the label is not rewritten, so it keeps the last value
            // FormatTime produced.
            if (m_DelTime >= 0)
            {
                FormatTime();
            }
            else
            {
                IsActiveTime = false;
                // An expired row can be the last entry on offer, so the entry button state is
                // checked again.
                CheckJingXiXianGouBtn();
            }
        }
    }

    #endregion

    #region UI界面数据填充
    public void SetJingXiXianGouUnit(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJingXiXianGouUnit dataUnit )
    {
        var tab_JingXiXianGou = Shark.DataInstance<Shark.Tab_JingXiXianGouBase>.Instance.GetDataById(dataUnit.Id);
        if (tab_JingXiXianGou != null)
        {
            // The control's existing item is reused when present; a new CItem is created only the
            // first time.
            Games.Item.CItem tempItem = m_ItemCtrl.Item;
            if (tempItem == null)
                tempItem = new Games.Item.CItem();
            tempItem.ItemId = tab_JingXiXianGou.RewardItemId;
            tempItem.ItemCount = tab_JingXiXianGou.RewardCount;
            tempItem.BindFlag = true;
            m_ItemCtrl.ChangeItem(tempItem);

            m_ItemName.text = tab_JingXiXianGou.RewardName;
            m_OriginPrice.text = tab_JingXiXianGou.OriginPrice.ToString();
            m_CurrPrice.text = tab_JingXiXianGou.Price.ToString();
            m_Discount.text = ConvertNumToWord(tab_JingXiXianGou.Discount);
            // Reset on every fill so a reused row shows the buy button again rather than a
            // previous bought marker.
            m_BuyBtn.SetActive(true);
            m_AlreadBuy.SetActive(false);
            m_Id = dataUnit.Id;
            m_price = tab_JingXiXianGou.Price;
            // The difference is divided by 1000 so that it counts down in the same unit as
            // Time.deltaTime in Update.
            m_DelTime = (dataUnit.DelTime - ServerTimeHelper.CurServerTime)/1000;
            IsActiveTime = true;
        }

    }
    #endregion

    #region 按钮事件

    /// <summary>
    /// 购买物品
    /// </summary>
    public void OnBuyItemClick()
    {

        // With too little currency the recharge panel opens and no request is sent. Nothing
        // changes locally until the server replies through OnBuySuccess.
        if (GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao() < m_price)
        {
            UIManager.ShowUI(UIInfo.RechargeRemind);
            return;
        }
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_BuyJingXiXianGou_Ask req = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_BuyJingXiXianGou_Ask();
        req.Id = m_Id;
        NetworkSystem.Instance.SendMessage(req);
    }


    #endregion

    #region 回包处理
    public void OnBuySuccess(int nId)
    {
        if (nId == m_Id)
        {
            // The entry button is rechecked before the row itself is marked as bought.
            CheckJingXiXianGouBtn();
            if (m_BuyBtn != null)
            {
                m_BuyBtn.SetActive(false);
            }
            if (m_AlreadBuy != null)
            {
                m_AlreadBuy.SetActive(true);
            }
            IsActiveTime = false;
            // The countdown stops and the label is fixed at zero rather than left at its last
            // value.
            m_Duration.text = "00:00:00";
        }
    }
    #endregion

    #region 其他函数
    /// <summary>
    /// 倒计时
    /// </summary>
    public void FormatTime()
    {
        // Fractions are cut off by the int cast. Example: 3725.6 gives totalSec 3725, tempSec 62,
        // hour 1, min 2, sec 5, so the label shows 01:02:05. Hours above 99 print all their
        // digits.
        long totalSec = (int)m_DelTime;
        int tempSec = (int)totalSec / 60;
        int hour = tempSec / 60;
        int min = tempSec % 60;
        int sec = (int)totalSec % 60;
        m_Duration.text = String.Format("{0}:{1}:{2}",(hour > 9)? hour.ToString():("0"+hour), (min > 9) ? min.ToString() : ("0" + min), (sec > 9) ? sec.ToString() : ("0" + sec));
    }

    /// <summary>
    /// 检查界面中要显示的物品按钮
    /// </summary>
    private void CheckJingXiXianGouBtn()
    {
        List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJingXiXianGouUnit> listData = GameManager.gameManager.PlayerDataPool.JingXiXianGouData;
        if (listData != null && listData.Count > 0)
        {
            int counter = 0;
            for (int i = 0; i < listData.Count; i++)
            {
                var SMDJingXiXianGou = listData[i] as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJingXiXianGouUnit;
                var tab_JingXiXianGou = Shark.DataInstance<Shark.Tab_JingXiXianGouBase>.Instance.GetDataById(SMDJingXiXianGou.Id);

                if (tab_JingXiXianGou != null)
                {
                    //判断FlagId是否存在
                    var exsited = GameManager.gameManager.MissionManager.Missions.GetMissionFlagById((EMissionFlagId)tab_JingXiXianGou.FlagId);
                    //判断结束时间是否已过
                    var isAlreadyOutTime = SMDJingXiXianGou.DelTime < ServerTimeHelper.CurServerTime;
                    if (exsited || isAlreadyOutTime)
                    {
                        counter++;
                    }
                }
            }
            // Unlike the panel's version of this check, this one shows no tip. It fires the event
            // only when every entry is counted as bought or expired, or when the list is null or
            // empty.
            if (counter == listData.Count)
            {
                CEventManager.Instance.FireEvent<bool>(EEventType.ET_JingXiXianGouBtn, false);
                return;
            }
        }
        else
        {
            CEventManager.Instance.FireEvent<bool>(EEventType.ET_JingXiXianGouBtn, false);
        }
    }
    /// <summary>
    /// 将数字转换为文字
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    private string ConvertNumToWord(int num)
    {
        string word = "";
        // Only discounts 1 to 9 have a dictionary key; any other value returns the initial empty
        // string, which then goes into the discount label.
        switch (num)
        {
            case 1:
                word = StrDictionary.GetClientDictionaryString("#{1663001}");
                break;
            case 2:
                word = StrDictionary.GetClientDictionaryString("#{1663002}");
                break;
            case 3:
                word = StrDictionary.GetClientDictionaryString("#{1663003}");
                break;
            case 4:
                word = StrDictionary.GetClientDictionaryString("#{1663004}");
                break;
            case 5:
                word = StrDictionary.GetClientDictionaryString("#{1663005}");
                break;
            case 6:
                word = StrDictionary.GetClientDictionaryString("#{1663006}");
                break;
            case 7:
                word = StrDictionary.GetClientDictionaryString("#{1663007}");
                break;
            case 8:
                word = StrDictionary.GetClientDictionaryString("#{1663008}");
                break;
            case 9:
                word = StrDictionary.GetClientDictionaryString("#{1663009}");
                break;
        }
        return word;
    }
    #endregion
}

/*
 * Fills and drives a popup for buying extra entries to a copy scene. The widgets stay empty until
 * a BuyCopysceneCount_Ret event delivers a Tab_CopySceneLimit row. InitBuyCopySceneCountUI then
 * binds the widgets, reads the player's VIP rank and the VIPLimit row, and lays out the current
 * and next-rank allowances and the cost text. The listener for that event is live only while this
 * panel is enabled: the global UI enable and disable events toggle it, filtered on the root
 * object's name. The buy button uses the row and the remaining-count field stored by the last
 * fill, so it has nothing to send before the first event.
 */
using UnityEngine;
using Shark;
using ixlavo.hotfix;

public class TipBuyCopySceneCountLogic : ComponentBase
{

    #region Inspector
    private UILabel m_CostLabel;
    private GameObject m_NoVipObj;
    private GameObject m_VipObj;
    private UILabel m_CurVipLabel;
    private GameObject m_CurObj;
    private UILabel m_CurLabel;
    private GameObject m_FullVipObj;
    private GameObject m_NextVipIcon;
    private UILabel m_NextVipLabel;
    private UILabel m_NextLabel;
    private GameObject m_BuyBtn;
    private UILabel m_BtnLabel;
    private UISprite m_BgIcon;
    private int m_BgHeight;
    private GameObject m_MaxVipCount;
    private Tab_CopySceneLimit m_CopySceneData;
    private int nResidue;
    private void InitInspector()
    {
        var list = rootTransform.Find("MainPanel").GetComponent<AttributeList>();
        var objs = list.m_lstGameObj;
        m_CostLabel = objs[0].GetComponent<UILabel>();
        m_NoVipObj = objs[1];
        m_VipObj = objs[2];
        m_CurVipLabel = objs[3].GetComponent<UILabel>();
        m_CurObj = objs[4];
        m_CurLabel = objs[5].GetComponent<UILabel>();
        m_FullVipObj = objs[6];
        m_NextVipIcon = objs[7];
        m_NextVipLabel = objs[8].GetComponent<UILabel>();
        m_NextLabel = objs[9].GetComponent<UILabel>();
        m_BuyBtn = objs[10];
        m_BtnLabel = objs[11].GetComponent<UILabel>();
        m_BgIcon = objs[12].GetComponent<UISprite>();
        // Captures the prefab's background height only on the first fill, before the no-VIP layout
        // overwrites it with 370, so later VIP layouts can restore the original height.
        if (m_BgHeight == 0) m_BgHeight = m_BgIcon.height;
        m_MaxVipCount = objs[13];
        // Button 0 closes the popup and button 1 tries to buy; since InitInspector runs on every
        // fill, these registration calls are made again each time the data event arrives.
        var btn = list.m_lstUIButton;
        Utils.RegistButtonOnClickEnvent(btn[0], CloseBtnOnClick);
        Utils.RegistButtonOnClickEnvent(btn[1], BuyBtnOnClcik);
    }
    #endregion

    #region Event
    public override void Awake()
    {
        // Passing the panel's own name satisfies the name check, so the data listener is
        // registered immediately rather than only on a later UIEnable event.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UIEvent_UIEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UIEvent_UIDisable, HandleOnDisable);
    }

    public override void Dispose()
    {
        // Mirrors Awake: the data listener is removed directly, then the global enable and disable
        // hooks.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIEvent_UIEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIEvent_UIDisable, HandleOnDisable);
    }

    private void HandleOnEnable(string str)
    {
        // UIEnable and UIDisable are raised with a panel name; only a name matching this root
        // toggles the data listener.
        if (!IsEqualObjName(str)) return;
        CEventManager.Instance.RegisterEvent<Tab_CopySceneLimit>(EEventType.BuyCopysceneCount_Ret, InitBuyCopySceneCountUI);
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str)) return;
        CEventManager.Instance.UnRegisterEvent<Tab_CopySceneLimit>(EEventType.BuyCopysceneCount_Ret, InitBuyCopySceneCountUI);
    }
    #endregion

    #region UI Method

    private void InitBuyCopySceneCountUI(Tab_CopySceneLimit vCopySceneData)
    {
        // Widgets are looked up on each fill, so every reference is set before the layout below
        // touches it.
        InitInspector();
        m_CopySceneData = vCopySceneData;

        int nCurVipLevel = GameManager.gameManager.PlayerDataPool.VipLvl;
        var data = Tab_VIPLimit.GetDataById(m_CopySceneData.VIPLimitID);
        // Without a VIPLimit row nothing below runs and the widgets keep whatever they showed
        // before.
        if (data != null)
        {
            // The next rank's widgets show unless a branch below finds no higher rank.
            m_NextVipIcon.SetActive(true);
            m_NextVipLabel.gameObject.SetActive(true);
            m_NextLabel.gameObject.SetActive(true);
            // Rank 0 or below gets a preview layout with no buy button, telling the player which
            // rank first grants purchases.
            if (nCurVipLevel <= 0)
            {
                // Moves the whole panel down 86 units for this shorter layout; the VIP branch puts
                // it back at the origin.
                rootTransform.localPosition = new Vector3(0, -86f, 0);
                m_NoVipObj.SetActive(true);
                m_VipObj.SetActive(false);
                m_CurVipLabel.gameObject.SetActive(false);
                m_CurObj.SetActive(false);
                m_BuyBtn.SetActive(false);
                m_BgIcon.height = 370;

                m_CurLabel.text = StrDictionary.GetSimpleString(1662042);
                m_FullVipObj.SetActive(false);
                int nNextVipLimit = 0;
                // Picks the first rank whose allowance is positive, e.g. VIPList {0,0,2,...} gives
                // 2; if no entry is positive, index 0 is shown.
                for (int i = 0; i < data.VIPList.Count; ++i)
                {
                    if (data.VIPList[i] > 0)
                    {
                        nNextVipLimit = i;
                        break;
                    }
                }
                m_NextVipLabel.text = nNextVipLimit.ToString();
                m_NextLabel.text = StrDictionary.GetSimpleString(1662043) + data.VIPList[nNextVipLimit] + StrDictionary.GetSimpleString(1662044);

                m_CostLabel.text = StrDictionary.GetClientDictionaryString("#{24005}", "VIP" + nNextVipLimit);
            }
            else
            {
                rootTransform.localPosition = Vector3.zero;
                m_BuyBtn.SetActive(true);
                m_BgIcon.height = m_BgHeight;
                m_BtnLabel.text = StrDictionary.GetClientDictionaryString("#{1662045}");
                //vip所需增加的次数已经足够购买 或者 次数没满 就隐藏下一个进度
                int n = data.VIPList.Count - 1;
                int vipShowNext = 0;
                // n is the highest rank index in the list; a player exactly at that rank has no
                // next rank, so the else branch hides those widgets.
                if (nCurVipLevel != n)
                {
                    // The entry at index 9 is the comparison value; when the current rank already
                    // grants that many purchases, the next-rank widgets are hidden and the full
                    // marker shown.
                    int vipTopRefreshTimes = data.VIPList[9];
                    int curRefreshTimes = data.VIPList[nCurVipLevel];
                    if (curRefreshTimes == vipTopRefreshTimes)
                    {
                        m_FullVipObj.SetActive(true);
                        m_NextVipIcon.SetActive(false);
                        m_NextVipLabel.gameObject.SetActive(false);
                        m_NextLabel.gameObject.SetActive(false);

                        m_NextLabel.text = StrDictionary.GetSimpleString(1662043) +
                        vipTopRefreshTimes + StrDictionary.GetSimpleString(1662044);
                    }
                    else
                    {
                        // Scans from one rank below the current one for the first rank granting
                        // more than the current allowance; e.g. rank 3 with VIPList
                        // {0,1,1,2,2,4,...} stops at index 5. If none is found, vipShowNext stays
                        // 0.
                        for (int i = nCurVipLevel - 1; i < data.VIPList.Count; i++)
                        {
                            if (data.VIPList[i] > curRefreshTimes)
                            {
                                vipShowNext = i;
                                break;
                            }
                        }
                        m_FullVipObj.SetActive(false);
                        m_NextVipLabel.text = vipShowNext.ToString();
                        m_NextLabel.text = StrDictionary.GetSimpleString(1662043) +
                        data.VIPList[vipShowNext] + StrDictionary.GetSimpleString(1662044);
                    }
                }
                else
                {
                    m_FullVipObj.SetActive(true);
                    m_NextVipLabel.gameObject.SetActive(false);
                    m_NextLabel.gameObject.SetActive(false);
                    m_NextVipIcon.SetActive(false);
                }


                m_NoVipObj.SetActive(false);
                m_VipObj.SetActive(true);
                m_CurVipLabel.gameObject.SetActive(true);

                m_CurVipLabel.text = nCurVipLevel.ToString();
                m_CurObj.SetActive(true);

                // This mission data value keeps a refresh stamp in value/100 and the purchases
                // already made in its last two digits.
                int nBuyTimesMDTime = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)vCopySceneData.BuyAttendTimesMDID);

                int nBuyCut = TimeCheckHelp.CheckRefreshTime(nBuyTimesMDTime);

                int nTemp = 0;
                //重置 次数为0
                if (nBuyTimesMDTime / 100 != nBuyCut)
                {
                    // The stamp differs from what CheckRefreshTime returns, so the stored count
                    // belongs to an earlier period and counts as zero purchases.
                    nTemp = 0;
                }
                else
                {
                    nTemp = nBuyTimesMDTime % 100;
                }
                // Remaining purchases at this rank; e.g. allowance 5 with 2 used gives 3, shown as
                // 3/5. BuyBtnOnClcik checks this field.
                nResidue = data.VIPList[nCurVipLevel] - nTemp;

                if (nResidue > 0)
                {
                    m_CurLabel.text = StrDictionary.GetSimpleString(1662043)
                        + nResidue + "/"
                        + data.VIPList[nCurVipLevel]
                        + StrDictionary.GetSimpleString(1662044);
                }
                else
                {
                    // A zero or negative remainder inserts an NGUI color tag before the slash, so
                    // the text from the slash on is drawn in another color.
                    m_CurLabel.text = StrDictionary.GetSimpleString(1662043)
                    + nResidue
                    + "[1851a6]/"
                    + data.VIPList[nCurVipLevel]
                    + StrDictionary.GetSimpleString(1662044);
                }
                // While purchases remain, the price comes from the cost row's CountMaxList indexed
                // by purchases already made, so the first purchase reads entry 0 and the third
                // reads entry 2.
                if (nTemp != data.VIPList[nCurVipLevel])
                {
                    var costData = Tab_MopUpBase.GetDataById(vCopySceneData.BuyCostID);
                    if (costData != null)
                    {
                        m_CostLabel.text = StrDictionary.GetClientDictionaryString("#{24006}"
                            , costData.CountMaxList[nTemp]
                            , m_CopySceneData.Name);
                    }
                }
                else
                {
                    // Out of purchases: below the top rank, the text names the next rank unless
                    // the full marker is showing; otherwise the fixed message is used.
                    if (nCurVipLevel != data.VIPList.Count - 1)
                    {
                        if (m_FullVipObj.activeSelf == false)
                        {
                            m_CostLabel.text = StrDictionary.GetClientDictionaryString("#{24005}"
                                , "VIP" + vipShowNext);
                        }
                        else
                        {
                            m_CostLabel.text = StrDictionary.GetClientDictionaryString("#{24035}");
                        }
                    }
                    else
                    {
                        m_CostLabel.text = StrDictionary.GetClientDictionaryString("#{24035}");
                    }

                }
            }
        }
    }
    #endregion

    #region Event Method
    public void BuyBtnOnClcik()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(Sound.Effect.ui_click_01);
        // m_CopySceneData stays null until the first data event, so a click before then only plays
        // the sound.
        if (m_CopySceneData != null)
        {
            // The rank is read live here, not taken from the last fill.
            if (GameManager.gameManager.PlayerDataPool.VipLvl <= 0)
            {
                CloseBtnOnClick();
                return;
            }

            // Sends the purchase request for the stored scene id unless the remainder from the
            // last fill is exactly zero, in which case tip 24017 is shown.
            if (nResidue != 0)
            {
                var vMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_BuyCopySceneCout_Ask();
                vMsg.CopySceneId = m_CopySceneData.Id;
                NetworkSystem.Instance.SendMessage(vMsg);
            }
            else
            {
                MessageTipManager.ShowTips(24017);
            }
        }
    }

    public void CloseBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(Sound.Effect.ui_close);
        UIManager.CloseUI(UIInfo.TipBuyCountUI);
    }

    #endregion

}

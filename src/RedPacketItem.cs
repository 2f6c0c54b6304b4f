/*
 * Renders one festival red packet row from a Tab_SpringFestivalRedPacket entry and handles its
 * buttons. InitReward with Init true binds widgets, records the upgrade price and may start a
 * button effect. Every InitReward call then fills the background, score, description, date and
 * reward icon grid, and by default calls SetLingQu to choose the visible buttons. Claim state
 * comes from bit AwardIdex of two mission data words, read through GetTreasureRecord. A score in a
 * third slot decides whether any buttons appear. Switching between the normal (Parm 1) and high
 * (Parm 2) row of the same award goes through GetInfoByType and re-renders with InitReward without
 * rebinding. Exchange and upgrade send time-limited activity 23 requests with ReqType 1 and 2.
 */
using System;
using System.Collections.Generic;

using Games.LogicObj;
using Games.GlobeDefine;
using Games.Item;
using Games.Chat;
using Shark;
using ixlavo.hotfix;
using UnityEngine;


public class RedPacketItem : ComponentBase{
    private UIGrid m_RewardGrid = null;
    private GameObject m_RewardObj = null;

    private GameObject m_LingQuBtn = null;
    private GameObject m_ConfigBtn = null;
    private GameObject m_LevelUpBtn = null;
    private GameObject m_YiLingQu = null;
    private GameObject m_ScoreInfo = null;
    private GameObject m_BtnList = null;
    private GameObject[] m_EffList = null;
    private GameObject m_LingQuBtnEff = null;
    private GameObject m_LingQuEff = null;

    private UILabel m_DataInfo = null;
    private UILabel m_ScoreNum = null;
    private UIItemCtrl m_RewardIcon = null;
    private UILabel m_Dic = null;
    private UISprite m_RedBg = null;

    public Tab_SpringFestivalRedPacket vInfo = null;

    // Index into the AttributeList's sprite list; the red background is its only sprite.
    private enum Sprite
    {
        RedBG = 0,
    }

    void InitVariables()
    {
        vInfo = null;
    }

    public override void Awake()
    {
        InitVariables();
    }

    /// <summary>
    /// Returns true when bit Index of mission data md is clear and false when it is set. For data
    /// 0b0101, Index 1 gives true and Index 2 gives false; callers negate it to ask whether the bit
    /// is set. The shift is done as an int, so only Index 0 to 30 tests exactly one bit.
    /// </summary>
    public bool GetTreasureRecord(int Index, int md)
    {
        long MubiaoInfo = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)md);

        if ((MubiaoInfo & (1 << Index)) == 0)
        {
            return true;
        }

        return false;
    }

    private void InitInspector()
    {
        // Widgets are bound by enum index into the AttributeList lists. m_EffList gets four fixed
        // slots, Eff1 to Eff4.
        AttributeList vAttrList = this.rootTransform.GetComponent<AttributeList>();
        m_EffList = new GameObject[4];

        List<GameObject> vObjList = vAttrList.m_lstGameObj;
        m_RewardIcon = this.CheckAndAddComp<UIItemCtrl>(vObjList[(int)RedBagItemObject.Icon]);
        m_RewardIcon.SetQualityEffect(vObjList[(int)RedBagItemObject.Effect1]);
        m_RewardIcon.SetItemTitle(vObjList[(int)RedBagItemObject.Effect2]);
        m_RewardIcon.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_RewardIcon.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_RewardIcon.BtnOnClick));

        m_RewardGrid = vObjList[(int)RedBagItemObject.Grid].GetComponent<UIGrid>();
        // The Icon object itself becomes the template cloned for every reward icon in the grid.
        m_RewardObj = vObjList[(int)RedBagItemObject.Icon];

        m_LingQuBtn = vObjList[(int)RedBagItemObject.LingQu];
        m_ConfigBtn = vObjList[(int)RedBagItemObject.Config];
        m_LevelUpBtn = vObjList[(int)RedBagItemObject.LevelUp];
        m_YiLingQu = vObjList[(int)RedBagItemObject.YiLingQu];
        m_ScoreInfo = vObjList[(int)RedBagItemObject.ScoreInfo];
        m_BtnList = vObjList[(int)RedBagItemObject.BtnList];

        m_EffList[0] = vObjList[(int)RedBagItemObject.Eff1];
        m_EffList[1] = vObjList[(int)RedBagItemObject.Eff2];
        m_EffList[2] = vObjList[(int)RedBagItemObject.Eff3];
        m_EffList[3] = vObjList[(int)RedBagItemObject.Eff4];

        m_LingQuBtnEff = vObjList[(int)RedBagItemObject.LingQuEff];
        m_LingQuEff = vObjList[(int)RedBagItemObject.LingQuEffParent];

        List<UISprite> vUISpriteList = vAttrList.m_lstSprite;
        m_RedBg = vUISpriteList[(int)Sprite.RedBG];
        
        List<UILabel> vUILabelList = vAttrList.m_lstLabel;
        m_DataInfo = vUILabelList[(int)RedBagItemLabel.Data];
        m_ScoreNum = vUILabelList[(int)RedBagItemLabel.Score];
        m_Dic = vUILabelList[(int)RedBagItemLabel.Dic];

        List<UIButton> vUIButtonList = vAttrList.m_lstUIButton;

        // InitReward calls this only when Init is true. The handlers are added alongside any
        // already on these buttons, not in place of them.
        vUIButtonList[(int)EDocumentButton.LingQuHigh].onClick.Add(new EventDelegate(OnClickHighRed));
        vUIButtonList[(int)EDocumentButton.Cancel].onClick.Add(new EventDelegate(OnClickCancelBtn));
        vUIButtonList[(int)EDocumentButton.ConfigRed].onClick.Add(new EventDelegate(OnClickConfig));
        vUIButtonList[(int)EDocumentButton.Echange].onClick.Add(new EventDelegate(OnClickEchange));
    }

    public override void Dispose()
    {
        // Removes click handlers from the AttributeList's first button before clearing some of the
        // widget references.
        var tmpAb = rootObj.GetComponent<AttributeList>();
        for (int i = 0; i < 1; i++)
        {
            Utils.RemoveButtonOnClickEnvent(tmpAb.m_lstUIButton[i]);
        }

        m_RewardIcon = null;
        m_RewardGrid = null;
        m_RewardObj = null;

        m_LingQuBtn = null;

        m_Dic = null;
    }

    public void ChangeRedBg()
    {
        // Parm 1 (the normal row) gets one sprite; any other Parm, such as the high row's 2, gets
        // the other.
        if (vInfo.Parm == 1)
        {
            m_RedBg.spriteName = "Sp_zhong";
        }
        else
        {
            m_RedBg.spriteName = "Sp_zhongHigh";
        }

    }

    public void OnClickEchange()
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask Ask = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask();
        Ask.TimeLimitActivityId = 23;
        Ask.ReqType = 1;
        // SelectIndex carries the shown row's AwardIdex; ReqType 1 separates this request from the
        // upgrade in OnClickLevelUp.
        Ask.SelectIndex = vInfo.AwardIdex;

        NetworkSystem.Instance.SendMessage(Ask);

    }

    /// <summary>
    /// OK callback of the box opened by OnClickConfig; param is not read. MoneyCount is the
    /// LevelConsum captured at init, and it is checked against the player's YuanBao before ReqType
    /// 2 is sent.
    /// </summary>
    public void OnClickLevelUp(System.Object param)
    {
        if (GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao() < MoneyCount)
        {
            MessageTipManager.ShowTips(1662038); //元宝不足
            return;
        }
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask Ask = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask();
        Ask.TimeLimitActivityId = 23;
        Ask.ReqType = 2;
        Ask.SelectIndex = vInfo.AwardIdex;

        NetworkSystem.Instance.SendMessage(Ask);
    }
    public void OnClickConfig()
    {
        // Formats dictionary entry 153002 with MoneyCount and routes OK to OnClickLevelUp. The
        // sound plays as soon as the box opens, before any choice.
        MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{153002}", MoneyCount), null, OnClickLevelUp, null, null, null, NGUIText.Alignment.Left, -1, -1, StrDictionary.GetClientDictionaryString("#{1663016}"), StrDictionary.GetClientDictionaryString("#{1663017}"));
        GameManager.gameManager.SoundManager.PlaySoundEffect(EUISoundFile.s1000105, 1f);
    }
    public void OnClickHighRed()
    {
        // Asks for the Parm 2 row of the same AwardIdex and LevelLimit.
        Tab_SpringFestivalRedPacket vHighInfo = GetInfoByType(2);
        // GetInfoByType can return null, so a missing row returns before GetTime is read.
        if (null == vHighInfo)
        {
            return;
        }
        // CurServerTime times 10000 is used as DateTime ticks, so one unit of server time is
        // treated as a millisecond.
        System.DateTime vHighTime = GetDateTimeByLong(vHighInfo.GetTime);

        // Before the high row's time, tip 153001 shows and the display stays as it is.
        if (new System.DateTime(ServerTimeHelper.CurServerTime * 10000) < vHighTime)
        {
            MessageTipManager.ShowTips(153001);
            return;
        }

        if (null != vHighInfo)
        {
            // Re-renders with the high row without rebinding and without SetLingQu, then shows
            // only the confirm button.
            InitReward(vHighInfo, false,false);

            m_ConfigBtn.SetActive(true);
            m_LingQuBtn.SetActive(false);
            m_LevelUpBtn.SetActive(false);
        }
    }

    public void OnClickCancelBtn()
    {
        // Goes back to the Parm 1 row and lets InitReward run SetLingQu, which restores the normal
        // button layout. A null row makes InitReward return without drawing.
        Tab_SpringFestivalRedPacket vHighInfo = GetInfoByType(1);
        InitReward(vHighInfo, false,true);

    }

    public void PlayLevelUpEff()
    {
        // One effect per reward icon now in the grid, each on the matching m_EffList slot; the
        // list holds four slots.
        for (int i = 0; i < this.m_RewardGrid.transform.childCount; i++)
        {
            EffectManager.Instance.CreateEffect("UIEffect/BG_ui_jierihongbao_02", m_EffList[i], 0, "BG_UI_qiyuan_01");
        }
    }

    public void PlayLingQuEff()
    {
        EffectManager.Instance.CreateEffect("UIEffect/BG_ui_jierihongbao_01", m_LingQuEff, 0, "BG_UI_qiyuan_01");
    }

    public Tab_SpringFestivalRedPacket GetInfoByType(int Type)
    {
        Tab_SpringFestivalRedPacket vHighInfo = null;

        // When bit AwardIdex of the 1k data is set, Type is forced to 2, so a caller asking for 1
        // still gets the high row.
        if (!GetTreasureRecord(vInfo.AwardIdex, (int)EMissionDataId.MDID_XianYuHongBao1k))
        {
            Type = 2;
        }

        // Scans the whole table. If several rows match AwardIdex, LevelLimit and Parm, the last
        // one enumerated is returned; if none match, the result is null.
        foreach (Tab_SpringFestivalRedPacket item in DataInstance<Tab_SpringFestivalRedPacket>.Instance.GetData().Values)
        {
            if (item.AwardIdex == vInfo.AwardIdex && item.LevelLimit == vInfo.LevelLimit && item.Parm == Type)
            {
                vHighInfo = item;
            }
        }

        return vHighInfo;
    }

    public static DateTime GetDateTimeByLong(long nTime)
    {
        // Reads a packed YYYYMMDDhhmm number by dividing by 10^8, 10^6, 10^4 and 10^2 and keeping
        // the last two digits each time. Seconds are always 0, and out-of-range parts make the
        // DateTime constructor throw.
        int nYear = (int)(nTime / 100000000);
        int nMonth = (int)(nTime / 1000000 % 100);
        int nDay = (int)(nTime / 10000 % 100);
        int nHour = (int)(nTime / 100 % 100);
        int nMinute = (int)(nTime % 100);

        return new System.DateTime(nYear, nMonth, nDay, nHour, nMinute, 0);
    }

    public void SetLingQu()
    {
        // Every state object is hidden first, so only the branch below turns pieces back on.
        m_LingQuBtn.SetActive(false);
        m_LevelUpBtn.SetActive(false);
        m_ConfigBtn.SetActive(false);
        m_YiLingQu.SetActive(false);
        m_ScoreInfo.SetActive(false);
        m_BtnList.SetActive(false);

        // bLingQu is true when bit AwardIdex is set in the 1k data, bYiLingQu when it is set in
        // the 2k data.
        bool bLingQu = !GetTreasureRecord(vInfo.AwardIdex, (int)EMissionDataId.MDID_XianYuHongBao1k);
        bool bYiLingQu = !GetTreasureRecord(vInfo.AwardIdex, (int)EMissionDataId.MDID_XianYuHongBao2k);

        int LingQuScore;
        long Score = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)(EMissionDataId.MDID_XianYuJiaZu));
        // A score below ParmSec shows only the score info; reaching ParmSec shows the button list
        // instead.
        if (Score < vInfo.ParmSec)
        {
           LingQuScore = 0;
        }
        else{
           LingQuScore = 1;
        }

        DateTime vHighTime = GetDateTimeByLong(vInfo.GetTime);

        if (LingQuScore == 0)
        {
            m_ScoreInfo.SetActive(true);
        }
        else
        {
            m_BtnList.SetActive(true);

                // With the 2k bit set only the claimed marker shows. Otherwise the claim button
                // shows, and the level-up button appears only while the 1k bit is clear.
                if (bYiLingQu)
                {
                    m_YiLingQu.SetActive(true);
                }
                else
                {
                    m_LingQuBtn.SetActive(true);

                     m_LevelUpBtn.SetActive(!bLingQu);

                }
            
        }

    }

    /// <summary>
    /// Upgrade price, set from LevelConsum only on the Init pass and used by OnClickConfig and
    /// OnClickLevelUp.
    /// </summary>
    private int MoneyCount = 0;
    /// <summary>
    /// Init true binds widgets and belongs to the first call; OnClickHighRed and OnClickCancelBtn
    /// pass false. bNormal false skips SetLingQu so the caller sets the buttons itself.
    /// </summary>
    public void InitReward(Tab_SpringFestivalRedPacket vReward, bool Init = false, bool bNormal = true )
    {
        if (Init)
        {
            InitInspector();
            MoneyCount = vReward.LevelConsum;
            DateTime vHighTime = GetDateTimeByLong(vReward.GetTime);

            // The claim button effect is created only at init, and only if the packet's time has
            // already arrived.
            if (new System.DateTime(ServerTimeHelper.CurServerTime * 10000) >= vHighTime)
            {
                EffectManager.Instance.CreateEffect("UIEffect/BG_UI_richangrnewulingqu_anniu_01", m_LingQuBtnEff, 0, "BG_UI_qiyuan_01");
            }
        }
        if (null == vReward)
        {
            return;
        }
        // vInfo is replaced by the shown row, so later button handlers act on whichever version is
        // on screen.
        vInfo = vReward;
        ChangeRedBg();
        m_ScoreNum.text = vReward.ParmSec.ToString();
        m_Dic.text = vReward.Name;
        // The date label is year-MM-dd, with month and day padded to two digits; hour and minute
        // are left out.
        m_DataInfo.text = (vReward.GetTime / 100000000).ToString() + "-" + ((vReward.GetTime / 1000000) % 100 > 9 ? "" : "0") + ((vReward.GetTime / 1000000) % 100).ToString() + "-" + ((vReward.GetTime / 10000) % 100 > 9 ? "" : "0") + ((vReward.GetTime / 10000) % 100).ToString();

        // Old icons are destroyed before rebuilding. Ids of 0 or less are skipped, and
        // ShowItemNumList is indexed in step with ShowItemList.
        NGUITools.DestroyChildren(m_RewardGrid.transform);
        for (int i = 0; i < vReward.ShowItemList.Count; i++)
        {
            if (vReward.ShowItemList[i] > 0)
            {
                // Each icon is a clone of m_RewardObj, given the row's Effect1 and Effect2
                // objects, its own click handler and a bound item with its count.
                GameObject obj = NGUITools.AddChild(m_RewardGrid.gameObject, m_RewardObj,true);
                UIItemCtrl m_CoumItemCtrl = this.CheckAndAddComp<UIItemCtrl>(obj);
                List<GameObject> vObjList = rootTransform.GetComponent<AttributeList>().m_lstGameObj;
                m_CoumItemCtrl.SetQualityEffect(vObjList[(int)RedBagItemObject.Effect1]);
                m_CoumItemCtrl.SetItemTitle(vObjList[(int)RedBagItemObject.Effect2]);
                m_CoumItemCtrl.rootObj.GetComponent<UIButton>().onClick.Clear();
                m_CoumItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_CoumItemCtrl.BtnOnClick));
                CItem citem = new CItem();
                citem.ItemShowGetPath = false;
                citem.ItemId = vReward.ShowItemList[i];
                citem.BindFlag = true;
                citem.ItemCount = vReward.ShowItemNumList[i];
                m_CoumItemCtrl.ChangeItem(citem);
                m_CoumItemCtrl.m_ShowGetPath = false;
            }
            m_RewardGrid.Reposition();
        }

        if (bNormal)
        {
            SetLingQu();
        }

    }

    List<Tab_XianYuShengHuiAward> GetAwardList()
    {
        // Copies every row value of Tab_XianYuShengHuiAward into a new list, in the table's
        // enumeration order.
        List<Tab_XianYuShengHuiAward> vList = new List<Tab_XianYuShengHuiAward>();

        foreach (var AwardItem in Shark.DataInstance<Shark.Tab_XianYuShengHuiAward>.Instance.GetData())
        {
            Tab_XianYuShengHuiAward vData = AwardItem.Value;
            vList.Add(vData);
        }
        return vList;
    }
}

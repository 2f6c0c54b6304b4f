/*
 * Runs a two-column upgrade panel: the left column follows the HuLingGong level and the right the
 * HuLingYu level. Each column shows the level plus two attributes for the current level and, when
 * a next-level row exists, for the next level. Rows come from Tab_HuLingBase, keyed by a
 * per-column base plus the level. Each column's affordability flag is set from its own currency.
 * Awake binds widgets, registers for UpdateFuLing and OnHuLingLevelUp, and draws the panel. The
 * upgrade buttons send a request only when their flag allows it, each level-up event redraws one
 * column and plays its effects, and Dispose unregisters the events and unhooks the buttons.
 */
using UnityEngine;
using System.Collections.Generic;
using ixlavo.hotfix;

public class TipHuLing : ComponentBase
{
    //左边灵宫三个属性
    private UILabel[] m_LeftNames;
    /// <summary>
    /// These arrays, like the name labels, each have three slots. Slot 0 shows the level, and slots
    /// 1 and 2 show entries 0 and 1 of the row's AttrIdList and AttrValueList.
    /// </summary>
    private UILabel[] m_LeftCurAttrs;
    private UILabel[] m_LeftNextAttrs;
    private GameObject[] m_LeftArrows;
    private GameObject[] m_LeftEffectRoots;
    //灵宫特效
    private GameObject m_LingGongEffectRoot;
    //左边升级消耗
    private UILabel m_LeftCost;
    //左边升级按钮
    private GameObject m_LeftLevelUpBtn;
    //左边满级
    private GameObject m_LeftFullLevel;
    //灵宫银币数值
    private UILabel m_LingGongMoney;

    
    //右边灵御三个属性
    private UILabel[] m_RightNames;
    private UILabel[] m_RightCurAttrs;
    private UILabel[] m_RightNextAttrs;
    private GameObject[] m_RightArrows;
    private GameObject[] m_RightEffectRoots;
    //灵御特效
    private GameObject m_LingYuEffectRoot;
    //右边升级消耗
    private UILabel m_RightCost;
    //右边升级按钮
    private GameObject m_RightLevelUpBtn;
    //右边满级
    private GameObject m_RightFullLevel;
    //灵御银币数值
    private UILabel m_LingYuMoney;
    //左列是否可以点击升级
    private bool m_bLeft;
    //右列是否可以点击升级
    private bool m_bRight; 

	/// <summary>
	/// Binds 40 objects by fixed index. Indices 0 to 19 form the left column, and 20 to 39 form the
	/// right column in the same layout. Buttons 0, 1 and 2 become left upgrade, right upgrade and
	/// close. The prefab's list order must match.
	/// </summary>
	private void InitInspector()
	{
        AttributeList items = this.rootTransform.GetComponent<AttributeList>();
        List<GameObject> obj = items.m_lstGameObj;

        m_LeftNames = new UILabel[3] { obj[0].GetComponent<UILabel>(), obj[1].GetComponent<UILabel>(), obj[2].GetComponent<UILabel>() };
        m_LeftCurAttrs = new UILabel[3] { obj[3].GetComponent<UILabel>(), obj[4].GetComponent<UILabel>(), obj[5].GetComponent<UILabel>() };
        m_LeftNextAttrs = new UILabel[3] { obj[6].GetComponent<UILabel>(), obj[7].GetComponent<UILabel>(), obj[8].GetComponent<UILabel>() };
        m_LeftArrows = new GameObject[3] { obj[9], obj[10], obj[11] };
        m_LeftEffectRoots = new GameObject[3] { obj[12], obj[13], obj[14] };
        m_LingGongEffectRoot = obj[15];
        m_LeftCost = obj[16].GetComponent<UILabel>();
        m_LingGongMoney = obj[17].GetComponent<UILabel>();
        m_LeftLevelUpBtn = obj[18];
        m_LeftFullLevel = obj[19];

        m_RightNames = new UILabel[3] { obj[20].GetComponent<UILabel>(), obj[21].GetComponent<UILabel>(), obj[22].GetComponent<UILabel>() };
        m_RightCurAttrs = new UILabel[3] { obj[23].GetComponent<UILabel>(), obj[24].GetComponent<UILabel>(), obj[25].GetComponent<UILabel>() };
        m_RightNextAttrs = new UILabel[3] { obj[26].GetComponent<UILabel>(), obj[27].GetComponent<UILabel>(), obj[28].GetComponent<UILabel>() };
        m_RightArrows = new GameObject[3] { obj[29], obj[30], obj[31] };
        m_RightEffectRoots = new GameObject[3] { obj[32], obj[33], obj[34] };
        m_LingYuEffectRoot = obj[35];
        m_RightCost = obj[36].GetComponent<UILabel>();
        m_LingYuMoney = obj[37].GetComponent<UILabel>();
        m_RightLevelUpBtn = obj[38];
        m_RightFullLevel = obj[39];

        items.m_lstUIButton[0].onClick.Add(new EventDelegate(this.LingGongBtnOnClick));
        items.m_lstUIButton[1].onClick.Add(new EventDelegate(this.LingYuBtnOnClick));
        items.m_lstUIButton[2].onClick.Add(new EventDelegate(this.CloseUIBtnOnClick));
	}

    /// <summary>
    /// Awake calls OnEnable and Start itself, so handlers are registered and the panel is drawn as
    /// soon as widgets are bound. InitInspector must come first because both draws write to those
    /// widgets.
    /// </summary>
    public override void Awake()
    {
        InitInspector();
        OnEnable();
        Start();
    }

    private void Start()
    {
        InitHuLingPanel();
    }

    private void OnEnable()
    {
        // UpdateFuLing refreshes only the currency labels and affordability flags. Attribute text
        // changes only through OnHuLingLevelUp or the initial draw.
        CEventManager.Instance.RegisterEvent(EEventType.UpdateFuLing, new MyEventHandler(UpdateFuLingMoney));
        CEventManager.Instance.RegisterEvent<bool>(EEventType.OnHuLingLevelUp, OnHuLingLevelUp);
    }

    private void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateFuLing, new MyEventHandler(UpdateFuLingMoney));
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.OnHuLingLevelUp, OnHuLingLevelUp);
    }

    //初始化界面
    private void InitHuLingPanel()
    {
        // The attribute pass and the money pass are independent. Only the money pass sets m_bLeft
        // and m_bRight, so the buttons refuse until it has run.
        UpdateLeftAttr();
        UpdateRightAttr();
        UpdateFuLingMoney();
    }

    //更新符灵数值
    private void UpdateFuLingMoney()
    {
        UpdateLeftMoney();
        UpdateRightMoney();
    }

    //更新灵宫属性
    private void UpdateLeftAttr()
    {
        // Left rows use ID 10000 + level: level 5 reads row 10005 and checks 10006. A missing next
        // row is treated as max level. A missing current row makes the method return with the
        // column unchanged.
        int curLevel = GameManager.gameManager.PlayerDataPool.EquipGhostData.HuLingGongLevel;
        int id = 10000 + curLevel;

        Shark.Tab_HuLingBase curData = Shark.DataInstance<Shark.Tab_HuLingBase>.Instance.GetDataById(id);

        if (curData == null)
        {
            return;
        }

        bool bIsMaxLevel = false;
        //没有下一级就是满级了
        Shark.Tab_HuLingBase nextData = Shark.DataInstance<Shark.Tab_HuLingBase>.Instance.GetDataById((id + 1));
        if (nextData == null)
        {
            bIsMaxLevel = true;
        }
        //设置当前等级和属性
        for (int i = 0; i < m_LeftCurAttrs.Length; i++)
        {
            // Slots 1 and 2 read entry i-1 of the row's lists, so each row needs at least two
            // attribute entries.
            if (i == 0)
            {
                m_LeftNames[i].text = StrDictionary.GetSimpleString(1662430);
                m_LeftCurAttrs[i].text = curLevel.ToString();
            }
            else
            {
                m_LeftNames[i].text = StrDictionary.GetClientDictionaryString("#{" + curData.AttrIdList[i-1] + "}");
                m_LeftCurAttrs[i].text = UIManager.GetAttrValueTxt(curData.AttrValueList[i-1], (Shark.EPropertyType)curData.AttrIdList[i-1], 0);
            }
        }

        //如果满级则显示已满级
        if (bIsMaxLevel)
        {
            // At max level, the arrows and next-level labels are hidden and the upgrade button is
            // swapped for the full-level marker. The other branch only writes text and does not
            // set these objects active.
            for (int i = 0; i < m_LeftArrows.Length; i++)
            {
                m_LeftArrows[i].SetActive(false);
            }
            for (int i = 0; i < m_LeftNextAttrs.Length; i++)
            {
                m_LeftNextAttrs[i].gameObject.SetActive(false);
            }

            m_LeftLevelUpBtn.SetActive(false);
            m_LeftFullLevel.SetActive(true);
        }
        else
        {
            for (int i = 0; i < m_LeftNextAttrs.Length; i++)
            {
                if (i == 0)
                {
                    // The next level is shown as current + 1, matching the row ID + 1 that was
                    // looked up.
                    m_LeftNextAttrs[i].text = (curLevel+1).ToString();
                }
                else
                {
                    m_LeftNextAttrs[i].text = UIManager.GetAttrValueTxt(nextData.AttrValueList[i - 1], (Shark.EPropertyType)nextData.AttrIdList[i - 1], 0);
                }
            }
        }
    }

    private void UpdateLeftMoney()
    {
        // Shows the owned amount through GetBigValueString and the cost stored on the current
        // level's row. The flag is true when owned >= cost, so 500 owned against a cost of 500
        // allows the click. The cost label uses one colour when affordable and another when not. A
        // missing row leaves the flag at its last value.
        long lingGongMoney = GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType((int)EMoneyType.HuLingGong);
        int curLevel = GameManager.gameManager.PlayerDataPool.EquipGhostData.HuLingGongLevel;
        int id = 10000 + curLevel;
        Shark.Tab_HuLingBase tabData = Shark.DataInstance<Shark.Tab_HuLingBase>.Instance.GetDataById(id);

        if (tabData == null)
        {
            return;
        }
        //改当前玩家持有银币
        m_LingGongMoney.text = Utils.GetBigValueString(lingGongMoney);
        m_LeftCost.text = tabData.MoneyNum.ToString();

        if (lingGongMoney >= tabData.MoneyNum)
        {
            m_bLeft = true;
            m_LeftCost.color = Utils.GetColorByString("1851a6");
        }
        else
        {
            m_bLeft = false;
            m_LeftCost.color = Utils.GetColorByString("C51F40");
        }
    }

    //更新灵御属性
    private void UpdateRightAttr()
    {
        // Mirrors UpdateLeftAttr for the right column, using row IDs 20000 + level, so level 5
        // reads 20005 and checks 20006.
        int curLevel = GameManager.gameManager.PlayerDataPool.EquipGhostData.HuLingYuLevel;
        int id = 20000 + curLevel;

        Shark.Tab_HuLingBase curData = Shark.DataInstance<Shark.Tab_HuLingBase>.Instance.GetDataById(id);

        if (curData == null)
        {
            return;
        }

        bool bIsMaxLevel = false;
        //没有下一级就是满级了
        Shark.Tab_HuLingBase nextData = Shark.DataInstance<Shark.Tab_HuLingBase>.Instance.GetDataById((id + 1));
        if (nextData == null)
        {
            bIsMaxLevel = true;
        }
        //设置当前等级和属性
        for (int i = 0; i < m_RightCurAttrs.Length; i++)
        {
            if (i == 0)
            {
                m_RightNames[i].text = StrDictionary.GetSimpleString(1662430);
                m_RightCurAttrs[i].text = curLevel.ToString();
            }
            else
            {
                m_RightNames[i].text = StrDictionary.GetClientDictionaryString("#{" + curData.AttrIdList[i - 1] + "}");
                m_RightCurAttrs[i].text = UIManager.GetAttrValueTxt(curData.AttrValueList[i - 1], (Shark.EPropertyType)curData.AttrIdList[i - 1], 0);
            }
        }

        //如果满级则显示已满级
        if (bIsMaxLevel)
        {
            for (int i = 0; i < m_RightArrows.Length; i++)
            {
                m_RightArrows[i].SetActive(false);
            }
            for (int i = 0; i < m_RightNextAttrs.Length; i++)
            {
                m_RightNextAttrs[i].gameObject.SetActive(false);
            }

            m_RightLevelUpBtn.SetActive(false);
            m_RightFullLevel.SetActive(true);
        }
        else
        {
            for (int i = 0; i < m_RightNextAttrs.Length; i++)
            {
                if (i == 0)
                {
                    m_RightNextAttrs[i].text = (curLevel + 1).ToString();
                }
                else
                {
                    m_RightNextAttrs[i].text = UIManager.GetAttrValueTxt(nextData.AttrValueList[i - 1], (Shark.EPropertyType)nextData.AttrIdList[i - 1], 0);
                }
            }
        }
    }

    //更新灵御银币
    private void UpdateRightMoney()
    {
        // Mirrors UpdateLeftMoney with the HuLingYu currency and the 20000-based row, and sets
        // m_bRight.
        long lingYuMoney = GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType((int)EMoneyType.HuLingYu);
        int curLevel = GameManager.gameManager.PlayerDataPool.EquipGhostData.HuLingYuLevel;
        int id = 20000 + curLevel;

        Shark.Tab_HuLingBase tabData = Shark.DataInstance<Shark.Tab_HuLingBase>.Instance.GetDataById(id);
        if (tabData == null)
        {
            return;
        }
        //改当前玩家持有银币
        m_LingYuMoney.text = Utils.GetBigValueString(lingYuMoney);
        m_RightCost.text = tabData.MoneyNum.ToString();

        if (lingYuMoney >= tabData.MoneyNum)
        {
            m_bRight = true;
            m_RightCost.color = Utils.GetColorByString("1851a6");
        }
        else
        {
            m_bRight = false;
            m_RightCost.color = Utils.GetColorByString("C51F40");
        }
    }

    //有灵宫或者灵御升级了
    private void OnHuLingLevelUp(bool bIsLingGong)
    {
        // true redraws and animates only the left column, and false only the right. Money and
        // affordability are not refreshed here; that is left to UpdateFuLing.
        if (bIsLingGong == true)
        {
            UpdateLeftAttr();
            PlayLeftEffect();
            return;
        }
        UpdateRightAttr();
        PlayRightEffect();
    }

    private void PlayLeftEffect()
    {
        // Plays one effect on each of the three attribute roots, then a column-wide effect on the
        // column's own root.
        for (int i = 0; i < m_LeftEffectRoots.Length; i++)
        {
            EffectManager.Instance.CreateEffect("UIEffect/BG_ui_huoyuedu_shuxingtisheng_01", m_LeftEffectRoots[i], 0, "BG_ui_huoyuedu_shuxingtisheng_01", 1000, null);
        }

        EffectManager.Instance.CreateEffect("UIEffect/BG_ui_huling_04", m_LingGongEffectRoot, 0, "BG_ui_huling_04", 1000, null);
    }

    private void PlayRightEffect()
    {
        // Same as PlayLeftEffect, but on the right roots, with its own column effect.
        for (int i = 0; i < m_RightEffectRoots.Length; i++)
        {
            EffectManager.Instance.CreateEffect("UIEffect/BG_ui_huoyuedu_shuxingtisheng_01", m_RightEffectRoots[i], 0, "BG_ui_huoyuedu_shuxingtisheng_01", 1000, null);
        }

        EffectManager.Instance.CreateEffect("UIEffect/BG_ui_huling_05", m_LingYuEffectRoot, 0, "BG_ui_huling_05", 1000, null);
    }

    //灵宫点击
    public void LingGongBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);

        // The request is only sent while m_bLeft is true; otherwise a tip is shown. Both buttons
        // send OptType 2, and Param 1 here versus 2 in LingYuBtnOnClick is what tells the two
        // requests apart.
        if (m_bLeft)
        {
            //如果消耗得起 就发送请求
            Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_EquipGhost_Ask ask = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_EquipGhost_Ask();
            ask.OptType = 2;
            ask.Param = 1;
            Shark.NetworkSystem.Instance.SendMessage(ask);
        }
        else
        {
            MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662419));
        }
    }

    //灵御点击
    public void LingYuBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);

        // Follows the same rule as LingGongBtnOnClick, gated by m_bRight, with Param 2 and its own
        // refusal tip.
        if (m_bRight)
        {
            //如果消耗得起 就发送请求
            Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_EquipGhost_Ask ask = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_EquipGhost_Ask();
            ask.OptType = 2;
            ask.Param = 2;
            Shark.NetworkSystem.Instance.SendMessage(ask);
        }
        else
        {
            MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662420));
        }
    }

    public void CloseUIBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);

        // Closes the panel through UIManager.CloseUI.
        UIManager.CloseUI(EUIID.UI_Hu_Ling);
    }

    public override void Dispose()                                
    {
        // Unregisters both event handlers before releasing the widgets, so a later event cannot
        // write to the cleared fields.
        OnDisable();

        m_LeftNames = null;
        m_LeftCurAttrs = null;
        m_LeftNextAttrs = null;
        m_LeftArrows = null;
        m_LeftEffectRoots = null;
        m_LingGongEffectRoot = null;
        m_LeftCost = null;
        m_LingGongMoney = null;
        m_LeftLevelUpBtn = null;
        m_LeftFullLevel = null;

        m_RightNames = null;
        m_RightCurAttrs = null;
        m_RightNextAttrs = null;
        m_RightArrows = null;
        m_RightEffectRoots = null;
        m_LingYuEffectRoot = null;
        m_RightCost = null;
        m_LingYuMoney = null;
        m_RightLevelUpBtn = null;
        m_RightFullLevel = null;


        // The AttributeList is fetched again because it is not kept in a field. Click handlers are
        // then removed from every listed button, including the close button.
        AttributeList items = this.rootTransform.GetComponent<AttributeList>();
        List<UIButton> btns = items.m_lstUIButton;

        for (int i = 0; i < btns.Count; i++)
        {
            Utils.RemoveButtonOnClickEnvent(btns[i]);
        }
    }
}

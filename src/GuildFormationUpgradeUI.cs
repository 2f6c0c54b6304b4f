/*
 * Runs the guild formation upgrade popup, which has a list of formation rows, a detail panel for
 * the selected row and an upgrade request. Awake binds the widgets, builds the rows from the
 * player data pool's GuildFormationList and listens for object add and remove notices, which
 * register or drop the formation events for this popup. Selecting a row calls ShowFormation, which
 * reads two config tables: the type row with ID index*1000, and the level row with ID
 * index*1000+level. It fills in the description, levels, bonus percentages, cost and red dots.
 * UpgradeBtnOnClick sends the upgrade request and keeps the row in m_itemForUpgrade, so
 * ShowFormationUpgrade can refresh that row's label when the reply event arrives. Formation
 * numbers start at 1: entry i of GuildFormationList is the level of formation i, and row k of
 * m_FormationUnitList shows formation k+1.
 */
using UnityEngine;
using System.Collections.Generic;
using Shark;

/// <summary>
/// 阵型提升弹窗
/// </summary>
public class GuildFormationUpgradeUI : ComponentBase
{
    private UILabel m_DescTitleLabel;                    // 描述名
    private UILabel m_DescDetailLabel;                   // 描述详情
    private UILabel m_currentLabel;                      // 当前加成
    private UILabel m_currentValue;                      // 当前值
    private UILabel m_levelCurrentValue;                 // 等级当前值
    private UILabel m_levelAfterValue;                   // 等级升级后值
    private UILabel m_upgradeLabel;                      // 提升加成
    private UILabel m_upgradeCurrentValue;               // 提升当前加成
    private UILabel m_upgradeAfterValue;                 // 提升后加成
    private UILabel m_CoinOneLabel;                      // 金币数量1
    private UILabel m_CoinTwoLabel;                      // 金币数量2
    private UILabel m_UpgradeBtnLabel;                   // 提升按钮文本

    private UISprite m_DescIcon;                         // 描述图标
    private UISprite m_levelArrowSprite;                 // 等级箭头
    private UISprite m_upgradeArrowSprite;               // 提升箭头
    private UISprite m_CoinOneSprite;                    // 金币图标1
    private UISprite m_CoinTwoSprite;                    // 金币图标2
    private UISprite m_UpgradeBtnSprite;                 // 提升按钮图标
    private UISprite m_UpgradeBtnAlert;                  // 提升按钮红点提示
    private UISprite m_UpgradeBtnManjiSprite;            //提升按钮满级文本图

    private UIGrid m_FormationGrid;                      // 阵容Grid
    private GameObject m_PrefFormationListMember;        // 阵容列表

    /// <summary>
    /// Set to true before a row is selected from code, so that selection plays no click sound; any
    /// later click plays it.
    /// </summary>
    private bool IsFirst;                               //第一次打开时

    private List<GuildFormationUnit> m_FormationUnitList;       // 阵容列表
    private GuildFormationUnit m_currentSelectItem;      // 选择对象
    /// <summary>
    /// Set only by UpgradeBtnOnClick; ShowFormationUpgrade changes this row's level label only once
    /// it is non-null.
    /// </summary>
    private GuildFormationUnit m_itemForUpgrade;         // 用于提升的对象

    /// <summary>
    /// Local copy of GuildFormationList, filled again from the data pool before each use; entry i
    /// holds the level of formation i.
    /// </summary>
    private List<int> m_FormationList;                        // 阵容列表
    /// <summary>
    /// Formation number shown in the detail panel; it stays 0 until the first ShowFormation, and
    /// UpgradeBtnOnClick does nothing while it is below 1.
    /// </summary>
    private int m_CurIndex = 0;         // 选择对象

    /// <summary>
    /// 初始化变量
    /// </summary>
    private void InitVariables()
    {
        IsFirst = true;
        m_FormationUnitList = new List<GuildFormationUnit>();
        m_FormationList = new List<int>();
    }

    /// <summary>
    /// 初始化物件
    /// </summary>
    private void InitInspector()
    {
        // Widgets are found by position in the attribute lists, so these indices must match the
        // order in which the prefab lists them.
        AttributeList attrlist = this.GetAttrList();
        List<GameObject> gList = attrlist.m_lstGameObj;
        List<UILabel> labelList = attrlist.m_lstLabel;
        List<UISprite> sList = attrlist.m_lstSprite;
        List<UITexture> texList = attrlist.m_lstTexture;
        List<UIButton> btnList = attrlist.m_lstUIButton;

        m_FormationGrid = gList[0].GetComponent<UIGrid>();
        m_PrefFormationListMember = gList[1];
        m_DescIcon = sList[0];
        m_levelArrowSprite = sList[1];
        m_upgradeArrowSprite = sList[2];
        m_CoinOneSprite = sList[3];
        m_CoinTwoSprite = sList[4];
        m_UpgradeBtnSprite = sList[5];
        m_UpgradeBtnAlert = sList[6];
        m_UpgradeBtnManjiSprite = sList[7];

        m_DescTitleLabel = labelList[0];
        m_DescDetailLabel = labelList[1];
        m_currentLabel = labelList[2];
        m_currentValue = labelList[3];
        m_levelCurrentValue = labelList[4];
        m_levelAfterValue = labelList[5];
        m_upgradeLabel = labelList[6];
        m_upgradeCurrentValue = labelList[7];
        m_upgradeAfterValue = labelList[8];
        m_CoinOneLabel = labelList[9];
        m_CoinTwoLabel = labelList[10];
        m_UpgradeBtnLabel = labelList[11];

        // Button 0 closes the popup and button 1 sends the upgrade; IntroduceBtnOnClick is not
        // bound here.
        btnList[0].onClick.Add(new EventDelegate(CloseBtnOnClick));
        btnList[1].onClick.Add(new EventDelegate(UpgradeBtnOnClick));
    }

    public override void Awake()
    {
        InitVariables();
        InitInspector();

        // The rows and the first selection are built before any event handler is registered.
        UpdateFormation();
        // Calls the enable handler directly with the root object's name, so the formation events
        // are registered now if IsEqualObjName accepts that name.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OE_AddObject, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OE_DelObject, HandleOnDisable);
    }

    private void HandleOnEnable(string str)
    {
        // Add and remove notices carry an object name; notices for other objects are ignored.
        if (!IsEqualObjName(str)) return;
        CEventManager.Instance.RegisterEvent<int>(EEventType.ET_OpenGuildFormaitonUpgrade, ShowFormationUpgrade);
        CEventManager.Instance.RegisterEvent(EEventType.ET_UpdateGuildFormation, UpdateFormation);
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str)) return;
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.ET_OpenGuildFormaitonUpgrade, ShowFormationUpgrade);
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_UpdateGuildFormation, UpdateFormation);
    }

    public override void Dispose()
    {
        // Drops the formation events first, then the add and remove listeners that would register
        // them again.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OE_AddObject, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OE_DelObject, HandleOnDisable);
    }

    // 从服务器更新所有阵型数据
    public void UpdateFormation()
    {
        //初始化
        int selectIndex = m_currentSelectItem != null ? m_currentSelectItem.FormationIndex : 1;
        // The old rows are about to be destroyed, so the selection is cleared after its formation
        // number has been saved in selectIndex.
        m_currentSelectItem = null;
        m_FormationUnitList.Clear();
        if (m_FormationGrid.transform.childCount != 0)
        {
            NGUITools.DestroyChildren(m_FormationGrid.transform);
        }
        m_FormationList.Clear();
        // Entry 0 of the list never gets a row.
        m_FormationList.AddRange(GameManager.gameManager.PlayerDataPool.GuildFormationList);

        // Builds one row per formation from 1 upward; for example, a list of four entries gives
        // rows for formations 1 to 3. If selectIndex no longer has a row, nothing is selected and
        // the detail panel keeps its previous values.
        for (int i = 1; i < m_FormationList.Count; i++)
        {
            GameObject member = NGUITools.AddChild(m_FormationGrid.gameObject, m_PrefFormationListMember, true);
            GuildFormationUnit item = this.CheckAndAddComp<GuildFormationUnit>(member);

            item.SetFormationList(m_FormationList[i], i);


            // Every row shares one click handler, which works out the clicked row from the
            // GameObject it is given.
            UIEventListener.Get(member).onClick = MailListMemberOnClick;
            m_FormationUnitList.Add(item);

            // Selects formation 1 when nothing was selected yet, otherwise the new row of the
            // player's current choice, so a refresh keeps it.
            if (i == selectIndex)
            {
                IsFirst = true;
                MailListMemberOnClick(member);
            }
        }
        // The grid is laid out once, after all rows exist.
        m_FormationGrid.transform.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// 邮件列表选择函数
    /// </summary>
    /// <param name="go"></param>
    private void MailListMemberOnClick(GameObject go)
    {
        // Plays the click sound only when the selection did not come from UpdateFormation.
        if (!IsFirst)
        {
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
        }
        IsFirst = false;

        // Clears the highlight on the previous row before the new row is highlighted.
        if (m_currentSelectItem != null)
        {
            m_currentSelectItem.SetSelect(false);
            m_currentSelectItem.SetUnSelect(true);
        }

        if (go != null)
        {
            GuildFormationUnit item = this.CheckAndAddComp<GuildFormationUnit>(go);
            if (item != null)
            {
                // The new selection is stored before ShowFormation, because ShowFormation reads
                // m_currentSelectItem for the level label and the red dot on the upgrade button.
                m_currentSelectItem = item;
                item.SetSelect(true);
                item.SetUnSelect(false);

                //刷新阵容的回调事件
                ShowFormation(item.FormationIndex);
            }
        }
    }

    // 显示阵型的升级详细显示
    public void ShowFormationUpgrade(int index)
    {
        // Expects a row to be selected, since m_currentSelectItem is read without a null check. If
        // the upgraded formation is the one on screen, the whole panel is redrawn; otherwise only
        // the saved row and the red dots are updated.
        if (m_currentSelectItem.FormationIndex == index)
        {
            ShowFormation(index);
            return;
        }

        m_FormationList.Clear();
        m_FormationList.AddRange(GameManager.gameManager.PlayerDataPool.GuildFormationList);

        Tab_GuildFormationTypeNew gftype_n = DataInstance<Tab_GuildFormationTypeNew>.Instance.GetDataById(index * 1000);
        if (gftype_n == null)
        {
            NGUIDebug.Log("表Tab_GuildFormationTypeNew中的ID为" + (index * 1000) + "的字段缺失");
            return;
        }
        if (m_itemForUpgrade != null)
        {
            // Below the formation's level limit, the row shows the required level and a dictionary
            // text; at or above it, the row shows a dictionary label and the current level.
            if (Singleton<ObjManager>.Instance.MainPlayer.BaseAttr.Level < gftype_n.LevelLimit)
            {
                m_itemForUpgrade.SetLevelLabel(ixlavo.hotfix.Utils.GetLvlString(gftype_n.LevelLimit) + StrDictionary.GetClientDictionaryString("#{1663085}"), ixlavo.hotfix.Utils.GetColorByString("C51C3C"));
            }
            else
            {
                m_itemForUpgrade.SetLevelLabel(StrDictionary.GetClientDictionaryString("#{1663086}") + " " + m_FormationList[index], ixlavo.hotfix.Utils.GetColorByString("1851A6"));
            }
            for (int i = 0; i < m_FormationUnitList.Count; i++)
            {
                // Row i shows formation i+1, so it is checked with the level in entry i+1.
                m_FormationUnitList[i].SetAlert(CheckGuildFormationAlertByIndex(m_FormationList[i + 1], i + 1));
            }
        }
    }

    // 从服务器返回更新某个阵型数据
    public void ShowFormation(int index)
    {
        // Saved for UpgradeBtnOnClick and for the next-level lookup below.
        m_CurIndex = index;
        m_FormationList.Clear();
        m_FormationList.AddRange(GameManager.gameManager.PlayerDataPool.GuildFormationList);
        Tab_GuildFormationTypeNew gftype_n = DataInstance<Tab_GuildFormationTypeNew>.Instance.GetDataById(index * 1000);
        Tab_GuildFormationBase gfbase = DataInstance<Tab_GuildFormationBase>.Instance.GetDataById(index * 1000 + m_FormationList[index]);
        if (gftype_n == null)
        {
            NGUIDebug.Log("表Tab_GuildFormationTypeNew中的ID为" + (index * 1000) + "的字段缺失");
            return;
        }
        if (gfbase == null)
        {
            NGUIDebug.Log("表Tab_GuildFormationBase中的ID为" + (index * 1000 + m_FormationList[index]) + "的字段缺失");
            return;
        }
        if (m_currentSelectItem != null)
        {
            if (Singleton<ObjManager>.Instance.MainPlayer.BaseAttr.Level < gftype_n.LevelLimit)
            {
                m_currentSelectItem.SetLevelLabel(ixlavo.hotfix.Utils.GetLvlString(gftype_n.LevelLimit) + StrDictionary.GetClientDictionaryString("#{1663085}"), ixlavo.hotfix.Utils.GetColorByString("C51C3C"));
            }
            else
            {
                m_currentSelectItem.SetLevelLabel(StrDictionary.GetClientDictionaryString("#{1663086}") + " " + m_FormationList[index], ixlavo.hotfix.Utils.GetColorByString("1851A6"));
            }
        }
        // Red dots are refreshed on every row, not only on the selected one.
        for (int i = 0; i < m_FormationUnitList.Count; i++)
        {
            m_FormationUnitList[i].SetAlert(CheckGuildFormationAlertByIndex(m_FormationList[i + 1], i + 1));
        }

        // 描述相关
        string str = "";
        // Turns a numeric dictionary ID into the key form "#{id}"; for example, 123 gives
        // "#{123}", because the doubled braces are format escapes.
        str = string.Format("#{{{0}}}", gftype_n.FormationDesc);
        m_DescIcon.spriteName = gftype_n.Icon;
        m_DescTitleLabel.text = gftype_n.Name;
        m_DescDetailLabel.text = StrDictionary.GetClientDictionaryString(str);

        // 当前等级相关
        m_levelCurrentValue.text = m_FormationList[index].ToString();
        m_levelCurrentValue.color = ixlavo.hotfix.Utils.GetColorByString("1851A6");

        // 当前玩家战斗力加成相关
        str = string.Format("#{{{0}}}", gfbase.CurrID);
        m_currentLabel.text = StrDictionary.GetClientDictionaryString(str);
        str = string.Format("#{{{0}}}", gfbase.DictID);
        m_upgradeLabel.text = StrDictionary.GetClientDictionaryString(str);
        // Shows the player's own value of the attribute that this level row boosts, read through
        // GetAttrByType.
        m_currentValue.text = GetAttrByType((EPropertyType)gfbase.AttrType).ToString();
        m_currentValue.color = ixlavo.hotfix.Utils.GetColorByString("1851A6");
        // PersonAttr is stored in hundredths of a percent; for example, 250 is shown as "2.5%".
        m_upgradeCurrentValue.text = string.Format("{0}%", gfbase.PersonAttr / 100f);
        m_upgradeCurrentValue.color = ixlavo.hotfix.Utils.GetColorByString("1851A6");

        // Whether a row exists for level+1 decides between showing the upgrade path and showing
        // the max-level sprite.
        Tab_GuildFormationBase gfbase_next = DataInstance<Tab_GuildFormationBase>.Instance.GetDataById(m_CurIndex * 1000 + m_FormationList[m_CurIndex] + 1);
        if (gfbase_next != null)
        {
            m_levelAfterValue.text = (m_FormationList[index] + 1).ToString();
            m_levelAfterValue.color = ixlavo.hotfix.Utils.GetColorByString("007C14");
            m_upgradeAfterValue.text = string.Format("{0}%", gfbase_next.PersonAttr / 100f);
            m_upgradeAfterValue.color = ixlavo.hotfix.Utils.GetColorByString("007C14");
            m_levelArrowSprite.gameObject.SetActive(true);
            m_upgradeArrowSprite.gameObject.SetActive(true);
            m_UpgradeBtnSprite.gameObject.SetActive(true);
            m_UpgradeBtnLabel.text = StrDictionary.GetClientDictionaryString("#{1663087}");
            m_UpgradeBtnLabel.color = ixlavo.hotfix.Utils.GetColorByString("1C2832");
            // The red dot on the upgrade button copies the selected row's alert state, which was
            // set by the loop above.
            m_UpgradeBtnAlert.gameObject.SetActive(m_currentSelectItem.GetAlertState());
            m_UpgradeBtnManjiSprite.gameObject.SetActive(false);
        }
        else
        {
            // At max level the after-values are blanked, the arrows and upgrade button are hidden,
            // and the max-level sprite is shown instead.
            m_levelAfterValue.text = "";
            m_upgradeAfterValue.text = "";
            m_levelArrowSprite.gameObject.SetActive(false);
            m_upgradeArrowSprite.gameObject.SetActive(false);
            m_UpgradeBtnSprite.gameObject.SetActive(false);
            m_UpgradeBtnManjiSprite.gameObject.SetActive(true);
        }

        // 升级花费相关
        for (int i = 0; i < gfbase.CostTypeList.Count; i++)
        {
            if (gfbase.CostTypeList[i] != -1)
            {
                m_CoinTwoSprite.spriteName = ixlavo.hotfix.Utils.GetMoneyIcon((MONEYTYPE)gfbase.CostTypeList[i]);
                m_CoinTwoLabel.text = SetCostCoinColor(gfbase.CostMoneyList[i]);
                break;
            }
        }
        // The first coin widget uses the same icon as the cost, but its label shows the player's
        // RM_bandiamond balance.
        m_CoinOneSprite.spriteName = m_CoinTwoSprite.spriteName;
        SetMoneyCount(m_CoinOneLabel, MONEYTYPE.RM_bandiamond);
        CEventManager.Instance.FireEvent(EEventType.ET_UpdateBandiamond);
    }

    // 判断现有金币来显示要不要变红
    private string SetCostCoinColor(int cost)
    {
        // The affordability check uses the RM_bandiamond balance. It returns the cost with an NGUI
        // colour tag in front; for example, a cost of 500 with a balance of 300 gives
        // "[960000FF]500".
        if (GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType((int)MONEYTYPE.RM_bandiamond) < cost)
        {
            return "[960000FF]" + cost;
        }
        else
        {
            return "[1851A6FF]" + cost;
        }
    }

    // 升级按钮回调
    public void UpgradeBtnOnClick()
    {
        // Nothing has been shown yet, so there is no formation to upgrade.
        if (m_CurIndex < 1) return;
        Tab_GuildFormationTypeNew gftyp = DataInstance<Tab_GuildFormationTypeNew>.Instance.GetDataById(m_CurIndex * 1000);
        if (gftyp != null)
        {
            // Under the level limit, a tip is shown and no request is sent.
            if (Singleton<ObjManager>.Instance.MainPlayer.BaseAttr.Level < gftyp.LevelLimit)
            {
                MessageTipManager.ShowTips((int)Shark.Tip.Tip_Guild_26);
                return;
            }

            GC_DispatchEventList.CG_UpgradePlayerFormation upgrade = new GC_DispatchEventList.CG_UpgradePlayerFormation();
            upgrade.GuildId = GameManager.gameManager.PlayerDataPool.GuildId;
            upgrade.FormationIndex = m_CurIndex;
            // The row is saved before sending, so the reply handler ShowFormationUpgrade can
            // update that row even if the selection has changed since.
            m_itemForUpgrade = m_currentSelectItem;
            NetworkSystem.Instance.SendMessage(upgrade);
        }
        else
        {
            NGUIDebug.Log("表Tab_GuildFormationTypeNew中的ID为" + (m_CurIndex * 1000) + "的字段缺失");
        }
    }

    // 阵型介绍按钮回调
    public void IntroduceBtnOnClick()
    {
        // Opens a help box with a title and body taken from the client dictionary, centred.
        HelpTipsUI.OpenWaitBox(ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{3522}"), StrDictionary.GetClientDictionaryString("#{3521}"), NGUIText.Alignment.Center);
    }

    // 关闭按钮回调
    public void CloseBtnOnClick()
    {
        UIManager.CloseUI(UIInfo.GuildFormationUpgradeUI);
    }

    /// <summary>
    /// 设置金钱数量
    /// </summary>
    private void SetMoneyCount(UILabel label, MONEYTYPE eMoney)
    {
        // Shortens large balances with a suffix from the dictionary. Because integer division
        // truncates, 12,345,678 falls in the 1,000,000 branch and becomes 1234 plus suffix
        // 1663033, while 987,654 is shown unchanged. Zero and negative balances take the last
        // branch and are shown as they are.
        long nCount = GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType((int)eMoney);
        if (nCount / 10000000000000000 > 0)
        {
            nCount /= 10000000000000000;
            label.text = nCount.ToString() + StrDictionary.GetClientDictionaryString("#{1663030}");
        }
        else if (nCount / 1000000000000 > 0)
        {
            nCount /= 1000000000000;
            label.text = nCount.ToString() + StrDictionary.GetClientDictionaryString("#{1663031}");
        }
        else if (nCount / 100000000 > 0)
        {
            nCount /= 100000000;
            label.text = nCount.ToString() + StrDictionary.GetClientDictionaryString("#{1663032}");
        }
        else
        {
            // Values from 1,000,000 to 99,999,999 are shown in units of 10,000.
            if (nCount / 1000000 > 0)
            {
                nCount /= 10000;
                label.text = nCount.ToString() + StrDictionary.GetClientDictionaryString("#{1663033}");
            }
            else
            {
                label.text = nCount.ToString();
            }
        }
    }

    /// <summary>
    /// 刷新某个属性的值
    /// </summary>
    /// <param name="Type"></param>
    public int GetAttrByType(EPropertyType Type)
    {
        // Types the switch does not list return 0.
        int TempValue = 0;

        switch (Type)
        {
            case EPropertyType.PT_MaxHp:
                TempValue = GameManager.gameManager.PlayerDataPool.AttrData.BaseMaxHp;
                break;
            case EPropertyType.PT_Attack:
                // For attack, MenPai 10 and 40 read PAttack and MenPai 20 and 30 read MAttack; any
                // other MenPai leaves 0.
                if (GameManager.gameManager.PlayerDataPool.AttrData.MenPai == 10 || GameManager.gameManager.PlayerDataPool.AttrData.MenPai == 40)
                {
                    TempValue = GameManager.gameManager.PlayerDataPool.AttrData.PAttack;
                }
                if (GameManager.gameManager.PlayerDataPool.AttrData.MenPai == 20 || GameManager.gameManager.PlayerDataPool.AttrData.MenPai == 30)
                {
                    TempValue = GameManager.gameManager.PlayerDataPool.AttrData.MAttack;
                }
                break;
            case EPropertyType.PT_Defence:
                TempValue = GameManager.gameManager.PlayerDataPool.AttrData.BasePMDefence;
                break;
            case EPropertyType.PT_Hit:
                TempValue = GameManager.gameManager.PlayerDataPool.AttrData.BaseHit;
                break;
            case EPropertyType.PT_Dodge:
                TempValue = GameManager.gameManager.PlayerDataPool.AttrData.BaseMiss;
                break;
            case EPropertyType.PT_DisposAttack:
                TempValue = GameManager.gameManager.PlayerDataPool.AttrData.ElemAttack;
                break;
            case EPropertyType.PT_DisposDefence:
                TempValue = GameManager.gameManager.PlayerDataPool.AttrData.ElemDefence;
                break;
        }
        return TempValue;
    }
    /// <summary>
    /// 检查帮派阵法是否有提升的红点
    /// </summary>
    public static bool CheckGuildFormationAlert()
    {
        // Returns true if the player is in a guild and at least one formation from 1 upward passes
        // every check: its current and next level rows exist, its type row exists, the player
        // meets its level limit, and each cost entry is affordable.
        bool check = false;
        if (GameManager.gameManager.PlayerDataPool.GuildId > 0)
        {
            List<int> list = GameManager.gameManager.PlayerDataPool.GuildFormationList;
            int curLevel = GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level;
            if (list != null && list.Count > 1)
            {
                // The loop does not stop at the first formation that passes; it checks all of them
                // and returns the result at the end.
                for (int i = 1; i < list.Count; i++)
                {
                    // 先拿到此属性当前的level
                    Tab_GuildFormationBase gfbase_cur = DataInstance<Tab_GuildFormationBase>.Instance.GetDataById(i * 1000 + list[i]);
                    if (gfbase_cur != null)
                    {
                        // 再拿到此属性的level+1的数据，为空就返回了，因为已是最高级了， 反之就下一步
                        Tab_GuildFormationBase gfbase_next = DataInstance<Tab_GuildFormationBase>.Instance.GetDataById(i * 1000 + (list[i] + 1));
                        if (gfbase_next != null)
                        {
                            // 根据GuildFormationType表中的等级限制来判定， 如果角色等级都不够的话返回了， 反之就下一步
                            Tab_GuildFormationTypeNew gftype_n = DataInstance<Tab_GuildFormationTypeNew>.Instance.GetDataById(i * 1000);
                            if (gftype_n != null)
                            {
                                if (curLevel >= gftype_n.LevelLimit)
                                {
                                    // 判断金钱是否足够
                                    for (int j = 0; j < gfbase_cur.CostTypeList.Count; j++)
                                    {
                                        // 只要有一种货币不够就返回
                                        if (GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(gfbase_cur.CostTypeList[j]) < gfbase_cur.CostMoneyList[j])
                                        {
                                            break;
                                        }
                                        // 到达最后一个， 说明都足够， 至此， 只需要有一个阵型可以提升， 就有红点提示， 所以返回true
                                        if (j == gfbase_cur.CostTypeList.Count - 1)
                                        {
                                            check = true;
                                        }
                                    }
                                }
                            }

                        }
                    }
                }
            }
        }
        return check;
    }
    /// <summary>
    /// 判断某个阵术是否有需要提升的红点
    /// </summary>
    /// <param name="level"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    public static bool CheckGuildFormationAlertByIndex(int level, int index)
    {
        // Applies the same test as CheckGuildFormationAlert to one formation and returns on the
        // first full pass. For example, index 3 at level 2 reads type row 3000 and level rows 3002
        // and 3003.
        Tab_GuildFormationTypeNew gftype_n = DataInstance<Tab_GuildFormationTypeNew>.Instance.GetDataById(index * 1000);
        if (gftype_n != null)
        {
            Tab_GuildFormationBase gfbase = DataInstance<Tab_GuildFormationBase>.Instance.GetDataById(index * 1000 + level);
            if (gfbase != null)
            {
                Tab_GuildFormationBase gfbase_next = DataInstance<Tab_GuildFormationBase>.Instance.GetDataById(index * 1000 + (level + 1));
                if (gfbase_next != null)
                {
                    if (GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level >= gftype_n.LevelLimit)
                    {
                        // If CostTypeList is empty the loop never runs, and the method returns
                        // false.
                        for (int j = 0; j < gfbase.CostTypeList.Count; j++)
                        {
                            // 只要有一种货币不够就返回
                            if (GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(gfbase.CostTypeList[j]) < gfbase.CostMoneyList[j])
                            {
                                break;
                            }
                            // 到达最后一个， 说明都足够， 至此， 只需要有一个阵型可以提升， 就有红点提示， 所以返回true
                            if (j == gfbase.CostTypeList.Count - 1)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
        }
        return false;
    }

}

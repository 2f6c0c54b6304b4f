/*
 * Fills one row of a ranking list from a server rank entry, styling it by position and reading its
 * numeric parameters according to the rank category in RankManager.CacheRankeBaseId. InitItem
 * resolves the sixteen attribute-list references, then stores the entry in m_Data and the reward
 * id in m_ItemId, which ItemBtnOnClick and RankBtnOnClick read later. Rows 0 to 2 get a medal
 * sprite, a reward item and outlined gradient text, while later rows get a plain number,
 * alternating backgrounds and flat text. Clicking the row either requests another player's info or
 * opens the local player's own panel.
 */
using Shark;
using UnityEngine;
using ixlavo.hotfix;

public class RankItem : ComponentBase
{
    private UILabel m_RankNum;
    private UISprite m_RankNumIcon;
    private UILabel m_NameLabel;
    private UISprite m_MenPaiIcon;
    private UILabel m_MenPai;
    private UILabel m_OtherLabel;
    private UIItemCtrl m_Gift;
    private UIWidget m_RankItem;

    private UnityEngine.GameObject m_BgIcon1;
    private UnityEngine.GameObject m_BgIcon2;
    private UISprite m_TitleIcon;
    private UnityEngine.GameObject m_Num1Icon;
    private UnityEngine.GameObject m_Num2Icon;
    private UnityEngine.GameObject m_Num3Icon;
    private UnityEngine.GameObject m_DianFengLvl;
    private UILabel m_VipLvl;

    /// <summary>
    /// The entry shown by this row. It stays null until InitItem runs, and RankBtnOnClick checks
    /// for that before acting.
    /// </summary>
    private Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit m_Data;

    /// <summary>
    /// Indexed by a job id divided by ten, minus one, so ids 10 to 49 map onto the four entries;
    /// for example id 32 gives index 2, "role_03".
    /// </summary>
    private readonly string[] m_professionIcons = new string[4] { "role_01", "role_02", "role_03", "role_04" };
    /// <summary>
    /// Medal sprite per top position: nIndex 0, 1 and 2 select entries 0, 1 and 2.
    /// </summary>
    private readonly string[] m_NumIcons = new string[] { "paiming_01", "paiming_02", "paiming_03" };

    /// <summary>
    /// Reward item id for a top-three row, where -1 hides the gift. It keeps its value between
    /// InitItem calls and is read again by ItemBtnOnClick.
    /// </summary>
    private int m_ItemId;

    /// <summary>
    /// Resolves every widget by fixed position in the attribute list (entries 0 to 15), so the
    /// prefab's list order must match these indices.
    /// </summary>
    private void InitAttrbutes()
    {
        var attrList = GetAttrList();
        m_RankNum = attrList.m_lstGameObj[0].GetComponent<UILabel>();
        m_RankNumIcon = attrList.m_lstGameObj[1].GetComponent<UISprite>();
        m_NameLabel = attrList.m_lstGameObj[2].GetComponent<UILabel>();
        m_MenPaiIcon = attrList.m_lstGameObj[3].GetComponent<UISprite>();
        m_MenPai = attrList.m_lstGameObj[4].GetComponent<UILabel>();
        m_OtherLabel = attrList.m_lstGameObj[5].GetComponent<UILabel>();
        m_Gift = CheckAndAddComp<UIItemCtrl>(attrList.m_lstGameObj[6]);

        m_BgIcon1 = attrList.m_lstGameObj[7];
        m_BgIcon2 = attrList.m_lstGameObj[8];
        m_TitleIcon = attrList.m_lstGameObj[9].GetComponent<UISprite>();
        m_Num1Icon = attrList.m_lstGameObj[10];
        m_Num2Icon = attrList.m_lstGameObj[11];
        m_Num3Icon = attrList.m_lstGameObj[12];
        m_RankItem = attrList.m_lstGameObj[13].GetComponent<UIWidget>();
        // Fields are looked up again on each InitItem; the handler is only added if not already present.
        EventDelegate.Add(m_RankItem.GetComponent<UIButton>().onClick, RankBtnOnClick);
        m_DianFengLvl = attrList.m_lstGameObj[14];
        m_VipLvl = attrList.m_lstGameObj[15].GetComponent<UILabel>();
    }

    /// <summary>
    /// Takes the entry and its zero-based position in the list; the displayed rank is nIndex + 1,
    /// and positions 0 to 2 are treated as the top three.
    /// </summary>
    public void InitItem(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit vData, int nIndex)
    {
        InitAttrbutes();
        //排行数据
        m_Data = vData;

        // For the top three the number label is cleared, because the medal sprite shows the
        // position instead.
        if (nIndex >= 0 && nIndex <= 2)
        {
            //序号 
            m_RankNum.text = string.Empty;

            // Bonus rows are keyed by one-based rank, and each row's RankList holds one reward id
            // per rank category, chosen by CacheRankeBaseId. Example: nIndex 1 reads row 2, and
            // with CacheRankeBaseId 3 and a five-entry RankList the reward is RankList[3].
            Shark.Tab_RankBonus tabData = DataInstance<Shark.Tab_RankBonus>.Instance.GetDataById(nIndex + 1);
            if (tabData != null)
            {
                // The check Count - 1 >= id means id < Count. A category beyond the list sets
                // m_ItemId to -1, so the gift is hidden further down.
                if (tabData.RankList.Count - 1 >= GameManager.gameManager.RankManager.CacheRankeBaseId)
                {
                    m_ItemId = tabData.RankList[GameManager.gameManager.RankManager.CacheRankeBaseId];
                    if (DataInstance<Tab_CommonItem>.Instance.GetDataById(m_ItemId) != null)
                    {
                        Games.Item.CItem item = new Games.Item.CItem();
                        item.ItemId = m_ItemId;
                        m_Gift.ChangeItem(item);
                        // Assigning onClick replaces any earlier handler, so repeated InitItem
                        // calls do not stack item-tip callbacks.
                        UIEventListener.Get(m_Gift.rootObj).onClick = ItemBtnOnClick;
                    }
                }
                else
                {
                    m_ItemId = -1;
                }
            }

            m_RankNumIcon.spriteName = m_NumIcons[nIndex];
            m_RankNumIcon.gameObject.SetActive(true);

            if (m_ItemId == -1)
            {
                m_Gift.rootObj.SetActive(false);
            }
            else
            {
                m_Gift.rootObj.SetActive(true);
            }

            // Top-three text gets an outline and a gradient. The else branch explicitly resets all
            // three labels, so a reused row does not keep this styling.
            m_NameLabel.effectStyle = UILabel.Effect.Outline8;
            m_MenPai.effectStyle = UILabel.Effect.Outline8;
            m_OtherLabel.effectStyle = UILabel.Effect.Outline8;

            m_NameLabel.effectColor = Utils.GetColorByString("181818");
            m_MenPai.effectColor = Utils.GetColorByString("181818");
            m_OtherLabel.effectColor = Utils.GetColorByString("181818");

            m_NameLabel.gradientTop = Utils.GetColorByString("FFFDE1");
            m_NameLabel.gradientBottom = Utils.GetColorByString("B88D00");
            m_MenPai.gradientTop = Utils.GetColorByString("FFFDE1");
            m_MenPai.gradientBottom = Utils.GetColorByString("B88D00");
            m_OtherLabel.gradientTop = Utils.GetColorByString("FFFDE1");
            m_OtherLabel.gradientBottom = Utils.GetColorByString("B88D00");

            m_NameLabel.color = Utils.GetColorByString("FFFFFF");
            m_MenPai.color = Utils.GetColorByString("FFFFFF");
            m_OtherLabel.color = Utils.GetColorByString("FFFFFF");
        }
        else
        {
            //序号 
            m_RankNum.text = (nIndex + 1).ToString();
            // Rows from position 3 onward hide the medal sprite and the gift; the label above
            // shows the one-based rank, so nIndex 5 displays 6.
            m_RankNumIcon.gameObject.SetActive(false);
            m_Gift.rootObj.SetActive(false);

            m_NameLabel.effectStyle = UILabel.Effect.None;
            m_MenPai.effectStyle = UILabel.Effect.None;
            m_OtherLabel.effectStyle = UILabel.Effect.None;

            m_NameLabel.gradientTop = Utils.GetColorByString("FFFFFF");
            m_NameLabel.gradientBottom = Utils.GetColorByString("FFFFFF");
            m_MenPai.gradientTop = Utils.GetColorByString("FFFFFF");
            m_MenPai.gradientBottom = Utils.GetColorByString("FFFFFF");
            m_OtherLabel.gradientTop = Utils.GetColorByString("FFFFFF");
            m_OtherLabel.gradientBottom = Utils.GetColorByString("FFFFFF");

            m_NameLabel.color = Utils.GetColorByString("1c2832");
            m_MenPai.color = Utils.GetColorByString("1c2832");
            m_OtherLabel.color = Utils.GetColorByString("1c2832");
        }

        //境界
        m_TitleIcon.spriteName = UITool.GetJingJieSprite(m_Data.IntParam4);

        // A VIP level of 3 displays "V3"; zero or below clears the label.
        if (m_Data.VipLvl > 0)
        {
            m_VipLvl.text = "V" + m_Data.VipLvl;
        }
        else
        {
            m_VipLvl.text = string.Empty;
        }

        //背景Icon
        if (nIndex > 2)
        {
            // Backgrounds alternate by parity: nIndex 4 shows m_BgIcon1 and nIndex 5 shows
            // m_BgIcon2. All three medal objects are hidden for these rows.
            if ((nIndex % 2) == 0)
            {
                // Each toggle checks activeSelf first, so SetActive is only called when the state
                // actually changes.
                if (!m_BgIcon1.activeSelf)
                {
                    m_BgIcon1.SetActive(true);
                }
                if (m_BgIcon2.activeSelf)
                {
                    m_BgIcon2.SetActive(false);
                }
            }
            else
            {
                if (m_BgIcon1.activeSelf)
                {
                    m_BgIcon1.SetActive(false);
                }
                if (!m_BgIcon2.activeSelf)
                {
                    m_BgIcon2.SetActive(true);
                }
            }
            if (m_Num1Icon.activeSelf)
            {
                m_Num1Icon.SetActive(false);
            }
            if (m_Num2Icon.activeSelf)
            {
                m_Num2Icon.SetActive(false);
            }
            if (m_Num3Icon.activeSelf)
            {
                m_Num3Icon.SetActive(false);
            }
        }
        else
        {
            // For the top three only the matching medal object is shown; the two background
            // objects are left as they were.
            switch (nIndex)
            {
                case 0:
                    {
                        if (!m_Num1Icon.activeSelf)
                        {
                            m_Num1Icon.SetActive(true);
                        }
                        if (m_Num2Icon.activeSelf)
                        {
                            m_Num2Icon.SetActive(false);
                        }
                        if (m_Num3Icon.activeSelf)
                        {
                            m_Num3Icon.SetActive(false);
                        }
                        break;
                    }
                case 1:
                    {
                        if (m_Num1Icon.activeSelf)
                        {
                            m_Num1Icon.SetActive(false);
                        }
                        if (!m_Num2Icon.activeSelf)
                        {
                            m_Num2Icon.SetActive(true);
                        }
                        if (m_Num3Icon.activeSelf)
                        {
                            m_Num3Icon.SetActive(false);
                        }
                        break;
                    }
                case 2:
                    {
                        if (m_Num1Icon.activeSelf)
                        {
                            m_Num1Icon.SetActive(false);
                        }
                        if (m_Num2Icon.activeSelf)
                        {
                            m_Num2Icon.SetActive(false);
                        }
                        if (!m_Num3Icon.activeSelf)
                        {
                            m_Num3Icon.SetActive(true);
                        }
                        break;
                    }
            }
        }

        //等级
        if (m_Data.IntParam1Specified)
        {
            // Hidden first so that only the category-2 branch below can show it. When IntParam1 is
            // absent, this object and m_OtherLabel keep whatever a previous InitItem set.
            m_DianFengLvl.SetActive(false);

            // How IntParam1 is read depends on the category: as a table id, a plain number or a
            // threshold-adjusted value. Categories 20 and 0 show LongParam1 instead.
            if (GameManager.gameManager.RankManager.CacheRankeBaseId == 1)
            {
                Tab_AdvancedBase temp = DataInstance<Tab_AdvancedBase>.Instance.GetDataById(m_Data.IntParam1);
                if (null != temp)
                {
                    m_OtherLabel.text = temp.Name;
                }
            }
            else if (GameManager.gameManager.RankManager.CacheRankeBaseId == 2)
            {
                int data = 370;
                // Values above 370 show the amount past 370 and reveal m_DianFengLvl, so 375
                // displays 5; a value of 370 or less is shown unchanged.
                if (m_Data.IntParam1 > data)
                {
                    m_OtherLabel.text = "" + (m_Data.IntParam1 - data);
                    m_DianFengLvl.SetActive(true);
                }
                else
                {
                    m_OtherLabel.text = m_Data.IntParam1.ToString();
                }
            }
            else if (GameManager.gameManager.RankManager.CacheRankeBaseId == 8)
            {
                // The value 1008 maps to a fixed dictionary string. Other values look up the tower
                // table and join TowerName and Name, falling back to another dictionary string
                // when the row is missing.
                if (m_Data.IntParam1 == 1008)
                {
                    m_OtherLabel.text = StrDictionary.GetSimpleString(1662367);
                }
                else
                {
                    var cs2BaseTemp = DataInstance<Tab_CopySceneTower>.Instance.GetDataById(m_Data.IntParam1);
                    if (null != cs2BaseTemp)
                    {
                        m_OtherLabel.text = cs2BaseTemp.TowerName + cs2BaseTemp.Name;
                    }
                    else
                    {
                        m_OtherLabel.text = StrDictionary.GetSimpleString(1662368);
                    }
                }
            }
            else if (GameManager.gameManager.RankManager.CacheRankeBaseId == 22)
            {
                Tab_PetBase tabData = DataInstance<Tab_PetBase>.Instance.GetDataById(m_Data.IntParam1);

                // Id 157 is displayed with the data of row 156. Any other id uses its own row, or
                // a dictionary string when that row is missing.
                if (m_Data.IntParam1 == 157)
                {
                    tabData = DataInstance<Tab_PetBase>.Instance.GetDataById(156);
                    m_OtherLabel.text = RankManager.GetZuoJiName(tabData);
                }
                else
                {
                    if (null == tabData)
                    {
                        m_OtherLabel.text = StrDictionary.GetSimpleString(1662369);
                    }
                    else
                    {
                        m_OtherLabel.text = RankManager.GetZuoJiName(tabData);
                    }
                }
            }
            else if (GameManager.gameManager.RankManager.CacheRankeBaseId == 20)
            {
                // Category 20 formats the long value with GetBigValueStringByRank, while category
                // 0 prints it in full.
                m_OtherLabel.text = m_Data.LongParam1.GetBigValueStringByRank();
            }
            else if (GameManager.gameManager.RankManager.CacheRankeBaseId == 0)
            {
                m_OtherLabel.text = m_Data.LongParam1.ToString();
            }
            else if (GameManager.gameManager.RankManager.CacheRankeBaseId == 25 || GameManager.gameManager.RankManager.CacheRankeBaseId == 26)
            {
                var julingTabData = DataInstance<Tab_JuLingCSbase>.Instance.GetDataById(m_Data.IntParam1);

                // A missing row leaves m_OtherLabel with its previous text.
                if (null != julingTabData)
                {
                    m_OtherLabel.text = julingTabData.RankDesc;
                }
            }
            else
            {
                // Any other category shows IntParam1 as a plain number.
                m_OtherLabel.text = m_Data.IntParam1.ToString();
            }
        }

        if (m_Data.IntParam2Specified)
        {
            // Category 19 hides the profession icon and writes IntParam2 and IntParam3 as a pair,
            // so 3 and 7 give "3-7".
            if (GameManager.gameManager.RankManager.CacheRankeBaseId == 19)
            {
                if (m_MenPaiIcon.gameObject.activeSelf)
                {
                    m_MenPaiIcon.gameObject.SetActive(false);
                }

                m_MenPai.text = m_Data.IntParam2 + "-" + m_Data.IntParam3;
            }
            else if (GameManager.gameManager.RankManager.CacheRankeBaseId == 23 || m_Data.RankId == 23)
            {
                // Category 23, or an entry whose own RankId is 23, takes the job id from IntParam3
                // instead of IntParam2.
                if (!m_MenPaiIcon.gameObject.activeSelf)
                {
                    m_MenPaiIcon.gameObject.SetActive(true);
                }
                // Ids outside 10..49 would index outside the icon array, so the method returns early.
                // That return also skips the name update below.
                if (m_Data.IntParam3 < 10 || m_Data.IntParam3 / 10 > m_professionIcons.Length)
                {
                    return;
                }
                // Job id 32 gives 32 / 10 - 1 = 2, which selects sprite "role_03"; the same id
                // then looks up the menpai name.
                m_MenPaiIcon.spriteName = m_professionIcons[(int)(m_Data.IntParam3 / 10) - 1];
                //职业门派名称
                Tab_ChangeJobBase jobData = DataInstance<Tab_ChangeJobBase>.Instance.GetDataById(m_Data.IntParam3);
                if (null != jobData)
                {
                    m_MenPai.text = jobData.MenPaiName;
                }
            }
            else
            {
                if (!m_MenPaiIcon.gameObject.activeSelf)
                {
                    m_MenPaiIcon.gameObject.SetActive(true);
                }
                // Other categories read the job id from IntParam2 with the same divide-by-ten
                // mapping, so 15 selects "role_01".
                m_MenPaiIcon.spriteName = m_professionIcons[(int)(m_Data.IntParam2 / 10) - 1];
                //职业门派名称
                Tab_ChangeJobBase jobData = DataInstance<Tab_ChangeJobBase>.Instance.GetDataById(m_Data.IntParam2);
                if (null != jobData)
                {
                    m_MenPai.text = jobData.MenPaiName;
                }
            }
        }

        //姓名
        if (m_Data.StrParam1Specified)
        {
            // The name is only replaced when StrParam1 is present; otherwise the label keeps its
            // earlier text.
            m_NameLabel.text = m_Data.StrParam1;
        }
    }

    /// <summary>
    /// Opens the tips popup for this row's reward, building an item from m_ItemId with ItemGuid -1.
    /// </summary>
    void ItemBtnOnClick(GameObject go)
    {
        Games.Item.CItem oItem = new Games.Item.CItem();
        oItem.ItemId = m_ItemId;
        oItem.ItemGuid = -1;
        //将坐标转化成局部坐标
        Vector3 localpos = UIRoot.list[0].transform.InverseTransformPoint(go.transform.position);
        localpos.x -= go.GetComponent<UISprite>().width / 2;
        localpos.y += go.GetComponent<UISprite>().height / 2;
        PopTip.Instance.ToPopItemTips(oItem, null, localpos);
    }

    /// <summary>
    /// Row click handler registered in InitAttrbutes. It does nothing without data or in category
    /// 19. For the local player's own entry it calls UIManager.ShowUI(16); otherwise it sends a
    /// request for that player's info.
    /// </summary>
    public void RankBtnOnClick()
    {
        if (m_Data == null)
        {
            return;
        }

        if (GameManager.gameManager.RankManager.CacheRankeBaseId == 19)
        {
            return;
        }

        //点击自己的头像，弹出自己的界面
        if (Singleton<ObjManager>.Instance.MainPlayer.GUID == m_Data.Guid)
        {
            UIManager.ShowUI(16);
            return;
        }

        CG_CheckOtherPlayerInfo protocol = new CG_CheckOtherPlayerInfo();
        protocol.Guid = m_Data.Guid;
        NetworkSystem.Instance.SendMessage(protocol);

        //记录下当前的坐标
        Vector3 pos = UIRoot.list[0].transform.InverseTransformPoint(m_RankItem.cachedTransform.TransformPoint(Vector3.zero));
        // The row's origin, converted into the first UIRoot's local space, is stored in
        // ChatUrlPosition after the request is sent.
        GameManager.gameManager.PlayerDataPool.ChatUrlPosition = pos;
    }
}

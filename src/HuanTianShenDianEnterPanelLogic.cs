/*
 * Sets up an entry panel for a copy scene from widgets listed in the root's AttributeList, then
 * shows how many tickets the player owns against the cost. When the join button is pressed, it
 * checks the player's level, the current scene and whether there are enough tickets, and only then
 * sends a request to enter. Awake must run before InitEnterPanel and Btn3OnClick, since both use
 * the fields that Awake binds. InitEnterPanel stores in m_bIsEnougth whether there are enough
 * tickets, and Btn3OnClick reads that flag later instead of counting again.
 */
using Shark;
using System;
using System.Collections.Generic;
using UnityEngine;

public class HuanTianShenDianEnterPanelLogic : EnterModelPanelLogic
{
    int m_CDTime = 0;
    bool m_bIsCD = false;
    /// <summary>
    /// Set by InitEnterPanel and read by Btn3OnClick; it stays false until InitEnterPanel has run
    /// at least once.
    /// </summary>
    bool m_bIsEnougth = false;
    bool m_bCanJoin = false;
    bool m_IsCD = false;
    GameObject m_HelpBtn;
    /// <summary>
    /// Holds the most recent activity row passed to InitEnterPanel.
    /// </summary>
    Tab_ActivityBase vActivityBase;

    /// <summary>
    /// Bound only when the root is named HuanTianShenDianPanel; in every other case these stay null
    /// and InitEnterPanel skips icon switching.
    /// </summary>
    GameObject m_CopySceneIcon_HuanTianShenDian;
    GameObject m_CopySceneIcon_ShenWangYouLeChang;

    /// <summary>
    /// Resets the state flags, then binds widgets by their position in the AttributeList, so the
    /// prefab's list order must match these indices; a list that is too short throws when it is
    /// indexed.
    /// </summary>
    private void InitAttrbutes()
    {
        m_CDTime = 0;
        m_bIsCD = false;
        m_bIsEnougth = false;
        m_bCanJoin = false;
        m_IsCD = false;

        List<GameObject> AttributeList = rootTransform.GetComponent<AttributeList>().m_lstGameObj;
        //副本名字
        m_CopySceneName = AttributeList[0].GetComponent<UILabel>();

        //时间
        m_TimeLimit = AttributeList[1].GetComponent<UILabel>();

        //次数
        m_CountLimit = AttributeList[2].GetComponent<UILabel>();

        //购买
        m_BuyAddBtn = AttributeList[3];
        
        //类型
        m_TypeLimit = AttributeList[4].GetComponent<UILabel>();

        //等级限制 
        m_LevelLimit = AttributeList[5].GetComponent<UILabel>();

        //副本描述
        m_CopySceneDesc = AttributeList[6].GetComponent<UILabel>();

        //门票数量
        m_MenPiaoCtrl = this.CheckAndAddComp<UIItemCtrl>(AttributeList[7]);

        //门票数量
        m_MenPiaoCost = AttributeList[8].GetComponent<UILabel>();
    
        // Indices 9 and 10 hold the cooldown object and label, which JuHunCopyScene does not read.
        m_CDObj = AttributeList[9];

        m_CDLabel = AttributeList[10].GetComponent<UILabel>();

        //副本奖励ScrollView
        m_CopySceneScrollView = AttributeList[11].GetComponent<UIScrollView>();

        //副本奖励Grid
        m_CopySceneGrid = AttributeList[12].GetComponent<UIGrid>();

        //副本奖励Item
        m_CopySceneGiftItemObj = AttributeList[13];

        //扫荡限制ScrollView
        m_LimitScrollView = AttributeList[14].GetComponent<UIScrollView>();
        
        //扫荡限制Grid
        m_LimitGift = AttributeList[15].GetComponent<UIGrid>();

        //扫荡限制Item
        m_MopUpLimitItemObj = AttributeList[16];

        // Only Btn3 is given a click handler here; InitEnterPanel hides Btn1 and Btn2.
        m_Btn1 = AttributeList[17];
        m_Btn2 = AttributeList[18];
        m_Btn3 = AttributeList[19];

        //参战
        m_Btn3.GetComponent<UIButton>().onClick.Add(new EventDelegate(Btn3OnClick));

        // Indices 20 to 22 are read only for this root name, so any other prefab driven by this
        // logic needs just 20 entries.
        if (rootTransform.name == "HuanTianShenDianPanel")
        {
            m_CopySceneIcon_HuanTianShenDian = AttributeList[20];
            m_CopySceneIcon_ShenWangYouLeChang = AttributeList[21];
         
            m_HelpBtn = AttributeList[22];
        }
    }

    public override void Awake()
    {
        InitAttrbutes();
    }

    void OnEnable(string s)
    {

    }

    void OnDisable()
    {

    }

    /// <summary>
    /// Switches the icon by activity and then lets the base class fill the shared widgets.
    /// m_CopySceneData is used right after the base call and is not assigned in this class, so the
    /// base call must come first.
    /// </summary>
    public override void InitEnterPanel(Tab_ActivityBase vData, bool bIsCanBuyCount = false, bool bIsNeedMenPiao = false)
    {
       
        // Activity 61 shows the second icon and the help button. The click list is cleared before
        // OnClickHelp is added, so calling this again leaves only one handler.
        if (vData.ID == 61)
        {
            if (m_CopySceneIcon_ShenWangYouLeChang != null && m_CopySceneIcon_HuanTianShenDian != null)
            {
                m_CopySceneIcon_ShenWangYouLeChang.SetActive(true);
                m_CopySceneIcon_HuanTianShenDian.SetActive(false);
                m_HelpBtn.SetActive(true);
                m_HelpBtn.GetComponent<UIButton>().onClick.Clear();
                m_HelpBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClickHelp));
            }
        }
        else if (m_CopySceneIcon_ShenWangYouLeChang != null && m_CopySceneIcon_HuanTianShenDian != null)
        {
            m_CopySceneIcon_ShenWangYouLeChang.SetActive(false);
            m_CopySceneIcon_HuanTianShenDian.SetActive(true);
        }

        vActivityBase = vData;

        base.InitEnterPanel(vData, bIsCanBuyCount, bIsNeedMenPiao);

        //门票
        Games.Item.CItem vItemData = new Games.Item.CItem();
        vItemData.ItemId = m_CopySceneData.CostItemID;
        m_MenPiaoCtrl.ChangeItem(vItemData);

        // Example: with 2 tickets owned and CostNum 3, the label is the NGUI colour tag wrapping
        // 2, then "/3", and the flag is false; with 3 or more, the text is plain and the flag is
        // true.
        int nCounts = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(m_CopySceneData.CostItemID);

        if (nCounts < m_CopySceneData.CostNum)
        {
            m_bIsEnougth = false;
            m_MenPiaoCost.text = "[ff0a0a]" + nCounts + "[-]/" + m_CopySceneData.CostNum;
        }
        else
        {
            m_bIsEnougth = true;
            m_MenPiaoCost.text = nCounts + "/" + m_CopySceneData.CostNum;
        }

        //按钮
        m_Btn1.SetActive(false);
        m_Btn2.SetActive(false);
        m_Btn3.SetActive(true);
       
        // The button's first child must carry the UILabel that receives this text.
        m_Btn3.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1671007}");
    }

    /// <summary>
    /// Runs its checks in a fixed order: level, whether the scene allows entry, the scene type or
    /// ID, then tickets. The first check that fails shows a tip and returns; the UIs are closed and
    /// the request is sent only after every check passes.
    /// </summary>
    public override void Btn3OnClick()
    {

        GameManager.gameManager.SoundManager.PlaySoundEffect((int)Shark.ESoundEffectId.ButtonClick, 1);

        base.Btn3OnClick();

        // If the running scene has no table row, the click does nothing beyond the sound and the
        // base handler.
        Tab_SceneClass vSceneData = DataInstance<Tab_SceneClass>.Instance.GetDataById(GameManager.gameManager.RunningScene);
        if (vSceneData == null) return;

        if (m_CopySceneData.MinLvl > GameManager.gameManager.PlayerDataPool.AttrData.Level)
        {
            MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{8548}", ""));
            return;
        }

        if (!vSceneData.CanEnterCopyScene)
        {
            MessageTipManager.ShowTips(8562, StrDictionary.GetClientDictionaryString("#{1669012}"));
            return;
        }

        if (vSceneData.Type == (int)ESceneType.EST_CROSS_MAIN_CITY || vSceneData.SceneID == 101)
        {
            MessageTipManager.ShowTips(24021);
            return;
        }

        if (m_CopySceneData != null)
        {
            // Uses the flag cached in InitEnterPanel, so tickets gained while the panel stays open
            // are not counted until InitEnterPanel runs again.
            if (!m_bIsEnougth)
            {
                Tab_CommonItem vItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(m_CopySceneData.CostItemID);

                if (vItem != null)
                {
                    MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{24014}", vItem.Name));
                }

                return;
            }

            UIManager.CloseUI(142);
            UIManager.CloseUI(314);

            // The request carries only the copy scene's ID.
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestGoToCopyScene kMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestGoToCopyScene();
            kMsg.CopySceneId = m_CopySceneData.Id;
            NetworkSystem.Instance.SendMessage(kMsg);

        }

    }

    public void OnClickHelp()
    {
        // Turns the literal backslash-n sequences in the dictionary text into real line breaks
        // before showing it.
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{97407}").Replace("\\n", "\n"), StrDictionary.GetClientDictionaryString("#{97406}"), NGUIText.Alignment.Left);
    }

    public override void Dispose()
    {
        OnDisable();
    }
}

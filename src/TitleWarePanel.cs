/*
 * Shows the player's titles in a scrolling grid, shows the selected title's description,
 * attributes and expiry, and asks the server to let the player wear it. Init reads HonorData,
 * joins two events and builds a filtered list sorted newest first with a "no title" entry at the
 * front. It then fills the grid by reusing, adding or destroying child rows. Selecting a row, by
 * click or because it matches CurrentTitleId, fills the side panels and starts a one-second
 * "UpdateTime" countdown timer. Server events then refresh the worn flags or rebuild the list, and
 * OnDisable leaves the events and stops the timer.
 */
using UnityEngine;
using System.Collections.Generic;
using Shark;
using System.Text;
//穿戴称号面板

public class TitleWarePanel : ComponentBase
{
    public UIScrollView m_scrollView;
    public UIGrid m_grid;
    public GameObject m_prfbWareTitleTableItemBtn;

    //属性和时间面板
    public GameObject m_passivePropertyContainer;       //属性面板
    public GameObject m_passiveNoPropertyContainer;     //无属性面板
    public GameObject m_timeContainer;                  //过期时间显示面板

    public UILabel m_descriptionLabel;      //描述文字
    public UILabel m_expiredLabel;          //过期时间文字

    public GameObject m_wareBtn;            //佩戴按钮

    private WareTitleTableItemBtn m_currentSelectedItem;    //当前选中的称号btn
    private HonorData m_honorData;                          //称号数据

    /// <summary>
    /// Set true by UpdateWareTitle and reset by Init; when the panel closes under a parent, it
    /// makes the panel request the title list again.
    /// </summary>
    bool m_isChangeTitle = false;
    /// <summary>
    /// Seconds left, shown by UpdateTime and lowered by one on each tick.
    /// </summary>
    private long m_seconds;

    TitlePanel m_parentPanel;           //父类面板
    public override void Awake(){
        SetAttributes();
    }

    /// <summary>
    /// Binds fields by fixed index into the attribute list (0 to 9), so reordering that list on the
    /// prefab shifts every field; the close button at index 9 is only wired, not kept.
    /// </summary>
    void SetAttributes(){
        AttributeList attList = GetAttrList();
        m_scrollView = attList.m_lstGameObj[0].GetComponent<UIScrollView>();
        m_grid = attList.m_lstGameObj[1].GetComponent<UIGrid>();
        m_prfbWareTitleTableItemBtn = attList.m_lstGameObj[2];

        m_passivePropertyContainer = attList.m_lstGameObj[3];
        m_passiveNoPropertyContainer = attList.m_lstGameObj[4];
        m_timeContainer = attList.m_lstGameObj[5];

        m_descriptionLabel = attList.m_lstGameObj[6].GetComponent<UILabel>();
        m_expiredLabel = attList.m_lstGameObj[7].GetComponent<UILabel>();

        m_wareBtn = attList.m_lstGameObj[8];

        GameObject closeBtn = attList.m_lstGameObj[9];

        closeBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(CloseBtnOnClick)));
        m_wareBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(WareBtnOnClick)));
    }


    /*
     * 初始化左侧称号scrollview列表
     * @param parent 父面板
    **/
    public void Init(TitlePanel parent)
    {
        // Parent may be null; then closing just hides this panel, and Init also requests a fresh
        // title list.
        m_parentPanel = parent;

        m_isChangeTitle = false;
        m_honorData = GameManager.gameManager.PlayerDataPool.HonorData;
        // Init runs each time the panel is shown, and nothing else calls OnEnable: the list's
        // events are joined here, once the title data is set.
        OnEnable();

        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTitleUnitData> newTitleListByClassId = GetTitleListByClassId();

        FillLeftScrollView(true, newTitleListByClassId);

        //如果新称号也打开 刷新
        if (m_parentPanel == null)
        {
            GameManager.gameManager.PlayerDataPool.HonorData.RequestTitleList();
        }
    }

    /*
     * 获取称号表中存在的称号 按时间排序 并在首位插入无称号项
     * @return List<GC_SearchFriend_Ret.SMDTitleUnitData>
    **/
    private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTitleUnitData> GetTitleListByClassId()
    {
        // Keeps only entries whose Id has a Tab_TitleBase row, sorts them, then inserts the
        // placeholder at index 0 so the sort cannot move it; e.g. three titles with one unknown id
        // give two sorted entries plus the placeholder.
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTitleUnitData> newTitleByClassIdList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTitleUnitData>();
        GC_DispatchEventList.GC_SearchFriend_Ret.SMDTitleUnitData noTitleData = new GC_DispatchEventList.GC_SearchFriend_Ret.SMDTitleUnitData();
        noTitleData.Id = 0;
        noTitleData.ExpireTime = 0;


        //遍历称号列表 保留称号表中存在的称号
        for (int i = 0; i < m_honorData.TitleList.Count; i++)
        {
            if (DataInstance<Tab_TitleBase>.Instance.GetDataById(m_honorData.TitleList[i].Id) != null)
            {
                newTitleByClassIdList.Add(m_honorData.TitleList[i]);
            }
        }

        newTitleByClassIdList.Sort(new SortByDate());

        newTitleByClassIdList.Insert(0, noTitleData);
        return newTitleByClassIdList;
    }


    /*
     * 填充左侧称号列表Scrollview
     * @brief 默认第一个无称号gameObject是active是false起效果，子item只存在active时候的渲染绘制
    **/
    private void FillLeftScrollView(bool isFill, List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTitleUnitData> list)
    {
        if (list == null)
        {
            return;
        }

        // Matches the grid's child count to the list: with 5 entries and 3 children, 2 rows are
        // added; with 3 entries and 5 children, children 3 and 4 are destroyed.
        int rectNumber = list.Count - m_grid.transform.childCount;

        GameObject rectGO = null;

        if (rectNumber > 0)
        {
            for (int i = 0; i < rectNumber; i++)
            {
                rectGO = NGUITools.AddChild(m_grid.gameObject, m_prfbWareTitleTableItemBtn);
            }
        }
        else if (rectNumber < 0)
        {
            // Unity completes Destroy at the end of the frame, so children below list.Count keep
            // their indices for the binding loop below.
            for (int i = list.Count; i < m_grid.transform.childCount; i++)
            {
                GameObject.Destroy(m_grid.transform.GetChild(i).gameObject);
            }
        }

        WareTitleTableItemBtn table;
        Tab_TitleBase titleRecord = null;
        for (int i = 0; i < list.Count; i++)
        {
            //拿到称号Tab
            titleRecord = DataInstance<Tab_TitleBase>.Instance.GetDataById(list[i].Id);
            // Child i is bound to list[i], and every row gets index 0 from Init.
            rectGO = m_grid.transform.GetChild(i).gameObject;
            table = this.CheckAndAddComp<WareTitleTableItemBtn>(rectGO);

            // The same handler is set here and again by Init on the row's own rootObj.
            UIEventListener.Get(table.rootObj).onClick = SubTitleTableItemBtnOnClick;
            table.Init(0, titleRecord, SubTitleTableItemBtnOnClick);   

            //当前称号设为已佩戴
            if (table.m_wareFlag.activeSelf)
            {
                if (m_honorData.m_titleReadFlagDict.ContainsKey(titleRecord.ID))
                {

                    m_honorData.m_titleReadFlagDict[titleRecord.ID] = true;
                }
                table.m_redPoint.SetActive(false);
            }
            else
            {
                // Other titles show a red dot only when the dictionary holds false for them; ids
                // missing from it show none.
                if (m_honorData.m_titleReadFlagDict.ContainsKey(titleRecord.ID))
                {
                    table.m_redPoint.SetActive(!(m_honorData.m_titleReadFlagDict[titleRecord.ID]));
                }
                else
                {
                    table.m_redPoint.SetActive(false);
                }
            }

            //第一次根据服务器当前称号设置选中项目
            if (m_honorData.CurrentTitleId == titleRecord.ID)
            {
                SubTitleTableItemBtnOnClick(table.rootObj);
            }
            else
            {
                table.Selected = false;
            }
        }

        m_grid.Reposition();
        // The scroll position is reset only once the grid holds 6 or more children.
        if (m_grid.transform.childCount >= 6)
        {
            m_scrollView.ResetPosition();
        }
    }

    /*
     * 填充属性side面板信息
    **/
    private void FillProperty(Tab_TitleBase tb, List<int> idList, List<int> valueList, GameObject noPropContainer, GameObject propContainer)
    {
        // An ID of 0 shows the no-property container and hides the time panel; any other ID shows
        // the property container and the time panel.
        if(tb.ID == 0)
        {
            //无属性
            noPropContainer.SetActive(true);
            propContainer.SetActive(false);

            //时间面板组
            m_timeContainer.SetActive(false);
        }
        else
        {
            noPropContainer.SetActive(false);
            propContainer.SetActive(true);

            m_timeContainer.SetActive(true);   

            int num = 0;
            UILabel nameLabel, valueLabel;

            StringBuilder sb = new StringBuilder();

            // Each index i needs a child named "PropLabel_i" (e.g. "PropLabel_0") in
            // propContainer, and valueList is read at the same index; an id of -1 hides that slot.
            for(int i = 0; i < idList.Count; i++)
            {
                num = idList[i];
                sb.Remove(0, sb.Length);
                sb.Append("PropLabel_").Append(i);

                GameObject containerChild = propContainer.transform.Find(sb.ToString()).gameObject;

                nameLabel = containerChild.transform.Find("NameLabel").GetComponent<UILabel>();
                valueLabel = containerChild.transform.Find("ValueLabel").GetComponent<UILabel>();

                containerChild.SetActive(-1 != num);

                if(-1 != num)
                {
                    sb.Remove(0, sb.Length);
                    // The name comes from the dictionary key "#{id}", and the value is "+"
                    // followed by the value formatted for that property type.
                    sb.Append("#{").Append(idList[i]).Append("}");
                    nameLabel.text = StrDictionary.GetClientDictionaryString(sb.ToString());

                    UITool.AdjustLabelXSpace(nameLabel);

                    sb.Remove(0, sb.Length);
                    sb.Append("+").Append(UIManager.GetAttrValueTxt(valueList[i], (EPropertyType)idList[i]));
                    valueLabel.text = sb.ToString();
                }                
            }
            sb = null;
        }
    }
    
    /// <summary>
    /// Order matters: the previous row is deselected, the new row is selected, its red dot is
    /// cleared, then the description, attributes, timer and wear button are filled from its m_tb.
    /// </summary>
    private void SubTitleTableItemBtnOnClick(GameObject go)
    {
        //消除之前选中项目的效果
        if (m_currentSelectedItem != null)
        {
            m_currentSelectedItem.Selected = false;
        }

        //设置当前选中项目的效果
        WareTitleTableItemBtn currentItem = this.CheckAndAddComp<WareTitleTableItemBtn>(go);
        m_currentSelectedItem = currentItem;
        m_currentSelectedItem.Selected = true;

        if (m_currentSelectedItem.m_redPoint.activeSelf)
        {
            m_currentSelectedItem.m_redPoint.SetActive(false);
            
            if (m_honorData.m_titleReadFlagDict.ContainsKey(m_currentSelectedItem.m_tb.ID))
            {
                m_honorData.m_titleReadFlagDict[m_currentSelectedItem.m_tb.ID] = true;
            }

            // Sends whether any new title remains, then clears the second red dot with the
            // arguments false, true.
            CEventManager.Instance.FireEvent<bool>(EEventType.ET_TitleRedDotTip, m_honorData.IsHasNewTitle());
            CEventManager.Instance.FireEvent<bool, bool>(EEventType.ET_ShouJianRedDotTip, false, true);
        }

        //填充称号描述
        StringBuilder sb = new StringBuilder();
        sb.Append("#{").Append(currentItem.m_tb.StrID).Append("}"); ;

        m_descriptionLabel.text = StrDictionary.GetClientDictionaryString(sb.ToString());

        //填充属性面板
        FillProperty(currentItem.m_tb, currentItem.m_tb.OwnAttrIDList, currentItem.m_tb.OwnAttrValueList, m_passiveNoPropertyContainer, m_passivePropertyContainer);        

        GC_DispatchEventList.GC_SearchFriend_Ret.SMDTitleUnitData smdData = m_honorData.GetTitleSMDData(currentItem.m_tb.ID);//得到称号数据

        // A missing entry or a negative ExpireTime only cancels the timer, leaving the time panel
        // as FillProperty set it.
        if (null != smdData && smdData.ExpireTime >= 0)
        {
            if (currentItem.m_tb.IsVip)
            {
                // VipTime is in seconds and server time in milliseconds; e.g. VipTime 1000 with
                // server time 900000 ms leaves 100 seconds.
                long vipSeconds = (long)GameManager.gameManager.PlayerDataPool.VipTime - (ServerTimeHelper.CurServerTime / 1000);
                if (vipSeconds > 0)
                {
                    StartCountDown(vipSeconds);
                }
                else
                {
                    this.CancleUpdateTime();    
                    m_timeContainer.SetActive(false);
                }
            }
            else if (smdData.ExpireTime == 0)// 永久
            {
                    this.CancleUpdateTime();
                    m_timeContainer.SetActive(false);
            }
            else//填充时间和开始倒计时
            {
                // Both values are milliseconds; an ExpireTime 3,600,000 ms ahead of server time
                // gives 3600 seconds.
                m_seconds = (smdData.ExpireTime - ServerTimeHelper.CurServerTime) / 1000;
                this.StartCountDown(m_seconds);
            }
        }
        else
        {
            this.CancleUpdateTime();
        }

        //判断 点击的称号是否与当前佩戴的称号一致 来显示or禁用按钮
        bool flag = !(m_honorData.CurrentTitleId == m_currentSelectedItem.m_tb.ID);
        SetWareBtnState(flag);
        sb = null;
    }

    private void StartCountDown(long nSeconds)
    {
        m_timeContainer.SetActive(true);

        m_seconds = nSeconds;

        // The old timer is removed before adding one under the same "UpdateTime" name, so only one
        // countdown ticks at a time.
        this.CancleUpdateTime(); 
        this.CreateAndAddTimer(0f, 1f, -1, false, "UpdateTime", this.UpdateTime, null, null, null);
    }

    private void SetWareBtnState(bool bEnable)
    {
        // Disabling turns off scale, sound and the UIButton and swaps the "Enable" and "Disable"
        // children, so the button looks off and ignores clicks.
        m_wareBtn.GetComponent<UIButtonScale>().enabled = bEnable;
        m_wareBtn.GetComponent<UIPlaySound>().enabled = bEnable;
        m_wareBtn.transform.Find("Enable").gameObject.SetActive(bEnable);
        m_wareBtn.transform.Find("Disable").gameObject.SetActive(!bEnable);
        m_wareBtn.GetComponent<UIButton>().enabled = bEnable;
    }

    public void CancleUpdateTime()
    {
        RemoveTimer("UpdateTime");
    }

    private void UpdateTime(object o)
    {
        // No update is made while the panel root is hidden.
        if (!rootObj.activeSelf)
        {
            return;
        }
        if (m_timeContainer.activeSelf)
        {

            StringBuilder sb = new StringBuilder();

            // The label is written before m_seconds is lowered, so the first tick shows the full
            // value.
            sb.Append(StrDictionary.GetClientDictionaryString("#{1667029}")).Append(TitleMainRightPanel.MakeLeftTimeStr(m_seconds));

            m_expiredLabel.text = sb.ToString();

            m_seconds--;

            sb = null;
        }   
    }

    /// <summary>
    /// Plays sound 22003 and runs the common close animation; OnCloseFinished runs after it.
    /// </summary>
    public void CloseBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);

        UIAnimationUtil.CommonCloseUI(rootObj, OnCloseFinished);
    }

    void OnCloseFinished()
    {
        if (m_parentPanel != null)
        {
            // Under a parent, the parent switches back to its TOTAL view, and the list is
            // requested again only if the worn title changed while this panel was open.
            m_parentPanel.SetActivePanel(TitlePanel.ePanelType.TOTAL);

            if (m_isChangeTitle)
            {
                GameManager.gameManager.PlayerDataPool.HonorData.RequestTitleList();
            }
        }
        else
        {
            rootObj.SetActive(false);
        }
    }

    /*
     * 点击佩戴
    **/
    public void WareBtnOnClick()
    {
        // Tip 7009 is shown when no row is selected and tip 7004 when the selection is already
        // worn.
        if (m_currentSelectedItem == null)
        {
            MessageTipManager.ShowTips(7009);
            return;
        }

        if (m_honorData.CurrentTitleId == m_currentSelectedItem.m_tb.ID)
        {
            MessageTipManager.ShowTips(7004);
            return;
        }

        //发消息 给服务器
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangeTitle msg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangeTitle();
        // Only the request is sent here; the flags and button change when ET_UpdatePlayerTitle
        // runs UpdateWareTitle.
        msg.Id = m_currentSelectedItem.m_tb.ID;

        NetworkSystem.Instance.SendMessage(msg);
    }

    /*
     * 更新佩戴按钮，清除上一次的佩戴标识
    **/
    void UpdateWareTitle()
    {
        // Every row's flag is cleared first, then set only where the row's ID equals
        // CurrentTitleId; rows with a null m_tb stay cleared.
        m_isChangeTitle = true;
        WareTitleTableItemBtn item = null;
        for (int i = 0; i < m_grid.transform.childCount; i++)
        {
            item = this.CheckAndAddComp<WareTitleTableItemBtn>(m_grid.transform.GetChild(i).gameObject);
            if (item != null)
            {
                item.m_wareFlag.SetActive(false);
                
                if (item.m_tb != null)
                {
                    item.m_wareFlag.SetActive(GameManager.gameManager.PlayerDataPool.HonorData.CurrentTitleId == item.m_tb.ID);
                }
            }
        }

        if (m_currentSelectedItem != null)
        {
           // The wear button state is computed again for the selected row, so it greys out once
           // that title becomes the worn one.
           SetWareBtnState(m_honorData.CurrentTitleId != m_currentSelectedItem.m_tb.ID);
        }
    }

    /*
     * 更新面板 左侧称号遍历列表 更新
    **/
    void UpdatePanelByNewList()
    {
        // Rebuilds the list along the same path as Init, so the worn title's row is selected
        // again.
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTitleUnitData> newTitleByClassIdList = GetTitleListByClassId();
        FillLeftScrollView(false, newTitleByClassIdList);
    }

    /// <summary>
    /// Sorts by GetTime in descending order, newest first; both values are cast to int before the
    /// subtraction.
    /// </summary>
    class SortByDate : Comparer<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTitleUnitData>
    {
        public override int Compare(GC_DispatchEventList.GC_SearchFriend_Ret.SMDTitleUnitData x, GC_DispatchEventList.GC_SearchFriend_Ret.SMDTitleUnitData y)
        {
            return (int)y.GetTime - (int)x.GetTime;
        }
    }

    void OnEnable()
    {
        // Both handlers are joined here and left in OnDisable, which also stops the countdown.
        CEventManager.Instance.RegisterEvent(EEventType.ET_UpdatePlayerTitle, UpdateWareTitle);
        CEventManager.Instance.RegisterEvent(EEventType.ET_UpdateTitlePanel, UpdatePanelByNewList);
    }

    void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_UpdatePlayerTitle, UpdateWareTitle);
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_UpdateTitlePanel,  UpdatePanelByNewList);
        CancleUpdateTime();
    }
}

/// <summary>
/// One grid row: it binds its UI by attribute index and draws a title as a text name, an icon
/// sprite or an effect, with a selected and an unselected look.
/// </summary>
public class WareTitleTableItemBtn : ComponentBase
{
    public GameObject m_wareFlag;

    public int Index
    {
        get;
        set;
    }
    
    public UISprite m_unSelectedBg;
    public UISprite m_selectedBg;

    public UILabel m_unSelectedNameLabel;
    public UILabel m_selectedNameLabel;
    public UISprite m_imageNameSprite;
    public GameObject m_effectPoint;
    public GameObject m_redPoint;
    public Tab_TitleBase m_tb;

    public override void Awake()
    {
        SetAttributes();
    }

    void SetAttributes()
    {
        AttributeList attList = GetAttrList();

        m_wareFlag =  attList.m_lstGameObj[0];
        m_unSelectedBg = attList.m_lstGameObj[1].GetComponent<UISprite>();
        m_selectedBg = attList.m_lstGameObj[2].GetComponent<UISprite>();
        m_unSelectedNameLabel = attList.m_lstGameObj[3].GetComponent<UILabel>();
        m_selectedNameLabel = attList.m_lstGameObj[4].GetComponent<UILabel>();
        m_imageNameSprite = attList.m_lstGameObj[5].GetComponent<UISprite>();
        m_effectPoint = attList.m_lstGameObj[6];
        m_redPoint = attList.m_lstGameObj[7];
    }

    /// <summary>
    /// m_effectPoint's children are destroyed first, so calling Init again on a reused row does not
    /// stack effects.
    /// </summary>
    public void Init(int index, Tab_TitleBase tb, UIEventListener.VoidDelegate onClick)
    {
        Index = index;
        m_tb = tb;

        NGUITools.DestroyChildren(m_effectPoint.transform);

        if (null != tb)
        {
            // For this one ID, the name comes from MakeGuildTitleName with the player's guild name
            // and guild position instead of tb.Name.
            if (130000001 == tb.ID)
            {
                int currentGuildPosition = GameManager.gameManager.PlayerDataPool.GuildPosition;
                m_unSelectedNameLabel.text = GameManager.gameManager.PlayerDataPool.HonorData.MakeGuildTitleName(GameManager.gameManager.PlayerDataPool.GuildName, currentGuildPosition);
            }
            else
            {
                m_unSelectedNameLabel.text = tb.Name;
            }
            
            m_wareFlag.SetActive((GameManager.gameManager.PlayerDataPool.HonorData.CurrentTitleId == tb.ID));

            UIManager.Set1stLevelUILabelColorByQuality(m_unSelectedNameLabel, tb.Quality);
        }
        else
        {
            m_wareFlag.SetActive(false);
            // A null row shows a dictionary text and never a worn flag.
            m_unSelectedNameLabel.text = StrDictionary.GetClientDictionaryString("#{1667028}"); 
        }

        // A null row or a Type of 0 is drawn as text, with the selected label copying the
        // unselected text and color; other types hide both labels and use the Icon sprite.
        if(m_tb == null || m_tb.Type == 0)
        {
            m_selectedNameLabel.text = m_unSelectedNameLabel.text;
            m_selectedNameLabel.color = m_unSelectedNameLabel.color;

            m_selectedNameLabel.gameObject.SetActive(true);
            m_unSelectedNameLabel.gameObject.SetActive(true);
            m_imageNameSprite.gameObject.SetActive(false);
        }
        else
        {
            m_imageNameSprite.spriteName = m_tb.Icon;

            m_selectedNameLabel.gameObject.SetActive(false);
            m_unSelectedNameLabel.gameObject.SetActive(false);

            // When EffectName is set, the effect "UIEffect/"+EffectName is created under
            // m_effectPoint and replaces the sprite.
            if (!string.IsNullOrEmpty(m_tb.EffectName))
            {
                EffectManager.Instance.CreateEffect("UIEffect/" + m_tb.EffectName, m_effectPoint, 0, m_tb.EffectName);
                m_imageNameSprite.gameObject.SetActive(false);
            }
            else
            {
                m_imageNameSprite.gameObject.SetActive(true);
            }
        }

        UIEventListener.Get(rootObj).onClick = onClick;
    }

    /// <summary>
    /// Selection is read from whether the selected background is active; the setter shows one
    /// background and hides the other.
    /// </summary>
    public bool Selected
    {
        get 
        {
            return m_selectedBg.gameObject.activeSelf;
        }
        set 
        {
            m_selectedBg.gameObject.SetActive(value);
            m_unSelectedBg.gameObject.SetActive(!value);
        }
    }
}

/*
 * Runs the accessory panel: it lists head or chat accessories, previews the chosen one on the
 * player's card, and lets the player equip or remove it. InitInspector binds widgets and buttons
 * by index from the root's AttributeList, and the PeiShi event listeners are added and removed as
 * this panel opens and closes. An ET_PeiShi_Init event carrying a category runs InitPeiShiPanel,
 * which fills the header, the card, the two filter dropdowns and the item grid, then clicks the
 * first row. The grid puts the equipped accessory first, then the other activated ones, then the
 * unactivated ones. The category m_Type, the two filter params and the selected m_Data are shared
 * state that later events and button handlers read.
 */
using System;
using UnityEngine;
using Shark;
using System.Collections.Generic;

public class PeiShiUILogic : ComponentBase 
{
    /// <summary>
    /// Category the grid was last built for, as set by InitPeiShiPanel; it keeps its default value
    /// until the first ET_PeiShi_Init arrives.
    /// </summary>
    public EPeiShiType Type
    {
        get
        {
            return m_Type;
        }
    }
    
    private UILabel m_TitleLabel;
    private UILabel m_LeftDesc;
    private UILabel m_RightDesc;

    private UISprite m_HeadPeiShi;
    private UISprite m_ChatPeiShi;

    private UILabel m_VipLabel;
    private UILabel m_PlayerName;
    private UILabel m_LevelLabel;
    private UISprite m_LevelBg;
    private UISprite m_MenPai;

    private UILabel m_BottmDesc;
    private UILabel m_BottomHelp;


    private GameObject m_LeftSiftPanel;
    private UILabel m_LeftSiftName;
    private GameObject m_LeftArrow;
    private UIScrollView m_LeftScrollView;
    private UIGrid m_LeftGrid;

    private GameObject m_RightSiftPanel;
    private UILabel m_RightSiftName;
    private GameObject m_RightArrow;
    private UIScrollView m_RightScrollView;
    private UIGrid m_RightGrid;

    //筛选名目Image
    private GameObject m_PeiShiSiftItemObj;

    //可使用的配饰
    private UIScrollView m_PeiShiScrollView;
    private UIGrid m_PeiShiGrid;
    private GameObject m_PeiShiItemObj;

    private UILabel m_NoDataLabel;


    /// <summary>
    /// Category filter: -1 means no filter, any other value is compared against an accessory's Type
    /// in IsCanShow. Set by OnPeiShiSiftUpdate when nType is 0.
    /// </summary>
    private int m_LeftSfitParam;
    /// <summary>
    /// Quality filter: -1 means no filter, any other value is compared against an accessory's
    /// Quality in IsCanShow. Set by OnPeiShiSiftUpdate for any nType other than 0.
    /// </summary>
    private int m_RightSfitParam;


    //根据Type生成配饰列表
    private EPeiShiType m_Type;

    //selected的配饰
    private Tab_PeiShiCompoundBase m_Data;

    /// <summary>
    /// Binds the widgets first, because the listener handlers registered next touch those widget
    /// fields.
    /// </summary>
    public override void Awake()
    {
        InitInspector();
        // Listeners are registered right away on Awake and again on each GUI open event of this panel.
        // HandleOnDisable removes them on each GUI close event of this panel.
        HandleOnEnabel(rootObj.name);

        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_GUIOpen, HandleOnEnabel);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_GUIClose, HandleOnDisable);
    }


    /// <summary>
    /// Every index below must match the order of m_lstGameObj and m_lstUIButton on the prefab's
    /// AttributeList. Inserting an entry there shifts every later binding. Both filters start at
    /// -1, so no filtering applies until a sift event arrives.
    /// </summary>
    private void InitInspector()
    {
        m_LeftSfitParam = -1;
        m_RightSfitParam = -1;

        AttributeList rootList = rootTransform.GetComponent<AttributeList>();
        List<GameObject> widgetList = rootList.m_lstGameObj;
        List<UIButton> buttonList = rootList.m_lstUIButton;

        m_TitleLabel = widgetList[0].GetComponent<UILabel>();
        m_LeftDesc = widgetList[1].GetComponent<UILabel>();
        m_RightDesc = widgetList[2].GetComponent<UILabel>();

        m_HeadPeiShi = widgetList[3].GetComponent<UISprite>();
        m_ChatPeiShi = widgetList[4].GetComponent<UISprite>();

        m_VipLabel = widgetList[5].GetComponent<UILabel>();
        m_PlayerName = widgetList[6].GetComponent<UILabel>();
        m_LevelLabel = widgetList[7].GetComponent<UILabel>();
        m_LevelBg = widgetList[8].GetComponent<UISprite>();
        // The header sprite is found by a fixed hierarchy path rather than from the AttributeList,
        // so renaming or moving that node in the prefab breaks this lookup.
        m_MenPai = rootTransform.Find("MainPanel/Left/Center/Chatright/BG/head").GetComponent<UISprite>();

        m_BottmDesc = widgetList[9].GetComponent<UILabel>();
        m_BottomHelp = widgetList[10].GetComponent<UILabel>();

        m_LeftSiftPanel = widgetList[11];
        m_LeftSiftName = widgetList[12].GetComponent<UILabel>();
        m_LeftArrow = widgetList[13];

        m_LeftScrollView = widgetList[14].GetComponent<UIScrollView>();
        m_LeftGrid = widgetList[15].GetComponent<UIGrid>();

        m_RightSiftPanel = widgetList[16];
        m_RightSiftName = widgetList[17].GetComponent<UILabel>();
        m_RightArrow = widgetList[18];

        m_RightScrollView = widgetList[19].GetComponent<UIScrollView>();
        m_RightGrid = widgetList[20].GetComponent<UIGrid>();

        
        m_PeiShiSiftItemObj = widgetList[21];

        m_PeiShiScrollView = widgetList[22].GetComponent<UIScrollView>();
        m_PeiShiGrid = widgetList[23].GetComponent<UIGrid>();
        m_PeiShiItemObj = widgetList[24];

        m_NoDataLabel = widgetList[25].GetComponent<UILabel>();

        // Button slots 0 to 6 map to close, remove, equip, open left filter, open right filter,
        // close left filter and close right filter, in that order.
        buttonList[0].onClick.Add(new EventDelegate(CloseUIBtnOnClick));
        buttonList[1].onClick.Add(new EventDelegate(DischargePeiShiBtnOnClick));
        buttonList[2].onClick.Add(new EventDelegate(ChangePeiShiBtnOnClick));
        buttonList[3].onClick.Add(new EventDelegate(ShowLeftSiftPanel));
        buttonList[4].onClick.Add(new EventDelegate(ShowRightSiftPanel));
        buttonList[5].onClick.Add(new EventDelegate(CloseLeftSiftPanel));
        buttonList[6].onClick.Add(new EventDelegate(CloseRightSiftPanel));
    }

    /// <summary>
    /// Subscribes to the PeiShi events and then fires both change events at once, so any rows
    /// already in the grid refresh their equipped state as the panel opens. OnDisable removes the
    /// same six handlers, so the two lists must stay in step.
    /// </summary>
    private void OnEnable()
    {
        CEventManager.Instance.RegisterEvent<EPeiShiType>(EEventType.ET_PeiShi_Init, InitPeiShiPanel);
        CEventManager.Instance.RegisterEvent(EEventType.ET_PeiShi_SetSelectAllFalse, SetSelectAllFalse);
        CEventManager.Instance.RegisterEvent<Tab_PeiShiCompoundBase>(EEventType.ET_PeiShi_SetSelect, SetSelectPeiShi);
        CEventManager.Instance.RegisterEvent<int, int>(EEventType.ET_PeiShi_SiftUpdate, OnPeiShiSiftUpdate);
        CEventManager.Instance.RegisterEvent(EEventType.ET_PeiShi_HeadChange, OnPeiShiHeadChange);
        CEventManager.Instance.RegisterEvent(EEventType.ET_PeiShi_ChatChange, OnPeiShiChatChange);

        CEventManager.Instance.FireEvent(EEventType.ET_PeiShi_HeadChange);
        CEventManager.Instance.FireEvent(EEventType.ET_PeiShi_ChatChange);
    }

    /// <summary>
    /// Runs OnEnable only when the opened GUI's name passes IsEqualObjName against this panel, so
    /// events for other windows are ignored.
    /// </summary>
    private void HandleOnEnabel(string objName)
    {
        if (!IsEqualObjName(objName))
        {
            return;
        }
        OnEnable();
    }

    private void HandleOnDisable(string objName)
    {
        if (!IsEqualObjName(objName))
        {
            return;
        }
        OnDisable();
    }

    private void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent<EPeiShiType>(EEventType.ET_PeiShi_Init, InitPeiShiPanel);
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_PeiShi_SetSelectAllFalse, SetSelectAllFalse);
        CEventManager.Instance.UnRegisterEvent<Tab_PeiShiCompoundBase>(EEventType.ET_PeiShi_SetSelect, SetSelectPeiShi);
        CEventManager.Instance.UnRegisterEvent<int, int>(EEventType.ET_PeiShi_SiftUpdate, OnPeiShiSiftUpdate);
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_PeiShi_HeadChange, OnPeiShiHeadChange);
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_PeiShi_ChatChange, OnPeiShiChatChange);
    }

    /// <summary>
    /// Picks the title string by category. Any other category leaves the title text unchanged.
    /// </summary>
    private void InitTop(EPeiShiType eType)
    {
        switch (eType)
        {
            case EPeiShiType.ET_Head:
                m_TitleLabel.text = StrDictionary.GetClientDictionaryString("#{8102}");
                break;
            case EPeiShiType.ET_Chat:
                m_TitleLabel.text = StrDictionary.GetClientDictionaryString("#{8103}");
                break;
        }
    }

    /// <summary>
    /// Entry point for the ET_PeiShi_Init event. It stores the category first, because the sift
    /// handlers and IsCanShow read m_Type later. The order matters: UpdateRightList must fill the
    /// grid before SetDefaultSelect can click its first row. Filter params are not cleared here,
    /// while InitSiftInfo resets the filter labels to their default text.
    /// </summary>
    private void InitPeiShiPanel(EPeiShiType eType)
    {
        m_Type = eType;

        InitTop(eType);
        InitLeft(eType);
        InitBottom(eType);


        InitSiftInfo(eType);
        UpdateRightList(eType);
        SetDefaultSelect();

        SetHead();
    }

    /// <summary>
    /// Walks occupation to role base to character model, starting from the player's MenPai. It
    /// stops silently if the occupation row is missing, or if either link id is -1, or if the role
    /// base row is missing, leaving the sprite as it was.
    /// </summary>
    private void SetHead()
    {
        Tab_OccupationBase occData = DataInstance<Tab_OccupationBase>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.AttrData.MenPai);
        if (occData != null && occData.RoleBaseId != -1)
        {
            Tab_RoleBaseAttr rolebaseData = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(occData.RoleBaseId);
            if (rolebaseData != null && rolebaseData.CharModelID != -1)
            {
                Tab_CharModel model = DataInstance<Tab_CharModel>.Instance.GetDataById(rolebaseData.CharModelID);
                m_MenPai.spriteName = model.HeadPic;
            }
        }
    }

    /// <summary>
    /// Fills the left preview card: the category captions, the role name, the level and the VIP
    /// badge. It then draws both accessory slots with the currently equipped ids.
    /// </summary>
    private void InitLeft(EPeiShiType eType)
    {
        switch (eType)
        {
            case EPeiShiType.ET_Head:
                m_LeftDesc.text = StrDictionary.GetClientDictionaryString("#{8108}");
                m_RightDesc.text = StrDictionary.GetClientDictionaryString("#{8109}");
                break;
            case EPeiShiType.ET_Chat:
                m_LeftDesc.text = StrDictionary.GetClientDictionaryString("#{8123}");
                m_RightDesc.text = StrDictionary.GetClientDictionaryString("#{8124}");
                break;
        }

        m_PlayerName.text = Singleton<ObjManager>.Instance.MainPlayer.BaseAttr.RoleName.ToString();

        // Levels above dianfeng show only the excess together with the DianFengLvl_00 background.
        // For example, level 375 shows "5", while level 370 shows "370" with DianFengLvl_01.
        int dianfeng = 370;
        if (GameManager.gameManager.PlayerDataPool.AttrData.Level > dianfeng)
        {
            m_LevelLabel.text = (GameManager.gameManager.PlayerDataPool.AttrData.Level- dianfeng).ToString();
            m_LevelBg.spriteName = "DianFengLvl_00";
        }
        else
        {
            m_LevelLabel.text = GameManager.gameManager.PlayerDataPool.AttrData.Level.ToString();
            m_LevelBg.spriteName = "DianFengLvl_01";
        }

        // A VIP level of 0 hides the badge. Otherwise the badge reads "V" followed by the level,
        // for example "V3". Nothing here re-activates a badge that was hidden earlier.
        if (GameManager.gameManager.PlayerDataPool.VipLvl == 0)
        {
            m_VipLabel.gameObject.SetActive(false);
        }
        else
        {
            m_VipLabel.text = "V" + GameManager.gameManager.PlayerDataPool.VipLvl.ToString();
        }

        int dataIdHead = GameManager.gameManager.PlayerDataPool.PeiShiData.CurHeadPeiShiID;
        int dataIdChat = GameManager.gameManager.PlayerDataPool.PeiShiData.CurChatPeiShiID;

        SetPeiShiIcon(dataIdHead, dataIdChat, eType);
    }

    //使用头饰或者聊天框
    private void SetPeiShiIcon(int nHeadId, int nChatId, EPeiShiType eType)
    {
        switch (eType)
        {
            case EPeiShiType.ET_Head:
                PeiShiDatacs.SetPeiShi_Head(m_HeadPeiShi, nHeadId);
                PeiShiDatacs.SetPeiShi_Chat(m_ChatPeiShi, GameManager.gameManager.PlayerDataPool.PeiShiData.CurChatPeiShiID, true);
                break;
            case EPeiShiType.ET_Chat:
                PeiShiDatacs.SetPeiShi_Chat(m_ChatPeiShi, nChatId, true);
                PeiShiDatacs.SetPeiShi_Head(m_HeadPeiShi, GameManager.gameManager.PlayerDataPool.PeiShiData.CurHeadPeiShiID);
                break;
        }
    }

    //选中某个配饰item
    private void SetSelectPeiShi(Tab_PeiShiCompoundBase vData)
    {
        m_Data = vData;
        // The category is the hundreds part of Type, so a Type of 205 gives 2, and that is
        // compared with the enum's integer values. A category matching neither case skips the
        // preview but still stores m_Data and sets the description.
        int eType = (int)vData.Type / 100;
        switch (eType)
        {
            case (int)EPeiShiType.ET_Head:
                SetPeiShiIcon(vData.ID, GameManager.gameManager.PlayerDataPool.PeiShiData.CurChatPeiShiID, (EPeiShiType)eType);
                break;
            case (int)EPeiShiType.ET_Chat:
                SetPeiShiIcon(GameManager.gameManager.PlayerDataPool.PeiShiData.CurHeadPeiShiID, vData.ID, (EPeiShiType)eType);
                break;
        }

        // The dictionary key is built from the row's StrID. For example, StrID 9001 looks up
        // "#{9001}".
        m_BottmDesc.text = StrDictionary.GetClientDictionaryString("#{" + vData.StrID + "}");
    }

    /// <summary>
    /// Builds both filter dropdowns for the category. The category list comes from GetHeadType or
    /// GetChatType. If that list is null or empty, neither dropdown gets any entries, but the
    /// labels and arrows are still reset below.
    /// </summary>
    private void InitSiftInfo(EPeiShiType eType)
    {
        List<Tab_PeiShiCompoundType> siftList = null;
        switch (eType)
        {
            case EPeiShiType.ET_Head:
                siftList = GetHeadType();
                break;
            case EPeiShiType.ET_Chat:
                siftList = GetChatType();
                break;
        }

        if (siftList != null && siftList.Count > 0)
        {
            // The first left entry is created with index 0 and null data, ahead of the real types,
            // which take indices 1 to N in ascending ID order. New entries are added to the grids
            // without clearing any that are already there.
            GameObject leftObj_0 = NGUITools.AddChild(m_LeftGrid.gameObject, m_PeiShiSiftItemObj);
            this.CheckAndAddComp<PeiShiSiftItem>(leftObj_0, true, null).InitItem(0, 0, null);
            for (int i = 0; i < siftList.Count; i++)
            {
                GameObject leftObj = NGUITools.AddChild(m_LeftGrid.gameObject, m_PeiShiSiftItemObj);
                this.CheckAndAddComp<PeiShiSiftItem>(leftObj, true, null).InitItem(0, i+1, siftList[i]);
            }
            m_LeftGrid.Reposition();
            m_LeftScrollView.ResetPosition();

            //筛选品质
            for (int i = 0; i < 6; i++)
            {
                GameObject rightObj = NGUITools.AddChild(m_RightGrid.gameObject, m_PeiShiSiftItemObj);
                this.CheckAndAddComp<PeiShiSiftItem>(rightObj, true, null).InitItem(1, i, null);
            }
            m_RightGrid.Reposition();
            m_RightScrollView.ResetPosition();
        }

        m_LeftSiftName.text = StrDictionary.GetClientDictionaryString("#{8118}");
        m_RightSiftName.text = StrDictionary.GetClientDictionaryString("#{8112}");

        // Both arrows are reset to 0 degrees, the closed pose. The Show methods turn an arrow 180
        // degrees while its panel is open.
        m_LeftArrow.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
        m_RightArrow.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
    }

    /// <summary>
    /// Collects the compound-type rows whose ID has the head category as its hundreds part, sorted
    /// by ascending ID. For example, IDs 103, 101 and 205 give 101 then 103 when the head category
    /// value is 1.
    /// </summary>
    private List<Tab_PeiShiCompoundType> GetHeadType()
    {
        List<Tab_PeiShiCompoundType> siftList = new List<Tab_PeiShiCompoundType>();

        // The struct enumerator is walked by hand and disposed after the loop. This is equivalent
        // to a foreach over the table.
        Dictionary<int, Tab_PeiShiCompoundType>.Enumerator em = DataInstance<Tab_PeiShiCompoundType>.Instance.GetData().GetEnumerator();

        while (em.MoveNext())
        {
            KeyValuePair<int, Tab_PeiShiCompoundType> item = em.Current;
            Tab_PeiShiCompoundType tempdata = item.Value;
            int nFirstType = tempdata.ID / 100;

            if (nFirstType == (int)(EPeiShiType.ET_Head))
            {
                siftList.Add(tempdata);
            }
                
        }
        em.Dispose();

        siftList.Sort(delegate(Tab_PeiShiCompoundType left, Tab_PeiShiCompoundType right)
        {
            return left.ID - right.ID;
        });

        return siftList;
    }

    /// <summary>
    /// Same as GetHeadType but keeps the chat category's rows. The two methods differ only in the
    /// enum value they compare against.
    /// </summary>
    private List<Tab_PeiShiCompoundType> GetChatType()
    {
        List<Tab_PeiShiCompoundType> siftList = new List<Tab_PeiShiCompoundType>();

        Dictionary<int, Tab_PeiShiCompoundType>.Enumerator em = DataInstance<Tab_PeiShiCompoundType>.Instance.GetData().GetEnumerator();

        while (em.MoveNext())
        {
            KeyValuePair<int, Tab_PeiShiCompoundType> item = em.Current;
            Tab_PeiShiCompoundType tempdata = item.Value;
            int nFirstType = tempdata.ID / 100;

            if (nFirstType == (int)(EPeiShiType.ET_Chat))
            {
                siftList.Add(tempdata);
            }

        }
        em.Dispose();

        siftList.Sort(delegate(Tab_PeiShiCompoundType left, Tab_PeiShiCompoundType right)
        {
            return left.ID - right.ID;
        });

        return siftList;
    }




    #region Sift LeftOrRight

    /// <summary>
    /// Opens the category dropdown and flips its arrow 180 degrees. CloseLeftSiftPanel undoes both.
    /// </summary>
    public void ShowLeftSiftPanel()
    {
        m_LeftSiftPanel.SetActive(true);
        m_LeftArrow.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 180f));
    }

    public void CloseLeftSiftPanel()
    {
        m_LeftSiftPanel.SetActive(false);
        m_LeftArrow.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
    }

    public void ShowRightSiftPanel()
    {
        m_RightSiftPanel.SetActive(true);
        m_RightArrow.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 180f));
    }

    public void CloseRightSiftPanel()
    {
        m_RightSiftPanel.SetActive(false);
        m_RightArrow.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
    }


    //筛选回调，在ItemScript调用

    private void SetLeftName(int nParam)
    {
        if (nParam == -1)
        {
            m_LeftSiftName.text = StrDictionary.GetClientDictionaryString("#{8118}");
        }
        else
        {
            Tab_PeiShiCompoundType typeData = DataInstance<Tab_PeiShiCompoundType>.Instance.GetDataById(nParam);
            if (typeData != null)
            {
                m_LeftSiftName.text = typeData.Name;
            }
        }
    }

    /// <summary>
    /// Maps quality values 1 to 5 to their own dictionary strings and -1 to the default text. Any
    /// other value, such as 0, leaves the label unchanged even though the filter param is still
    /// stored.
    /// </summary>
    private void SetRightName(int nParam)
    {
        if (nParam == -1)
        {
            m_RightSiftName.text = StrDictionary.GetClientDictionaryString("#{8112}");
        }
        else
        {
            switch (nParam)
            {
                case 1:
                    m_RightSiftName.text = StrDictionary.GetClientDictionaryString("#{8117}");
                    break;
                case 2:
                    m_RightSiftName.text = StrDictionary.GetClientDictionaryString("#{8116}");
                    break;
                case 3:
                    m_RightSiftName.text = StrDictionary.GetClientDictionaryString("#{8115}");
                    break;
                case 4:
                    m_RightSiftName.text = StrDictionary.GetClientDictionaryString("#{8114}");
                    break;
                case 5:
                    m_RightSiftName.text = StrDictionary.GetClientDictionaryString("#{8113}");
                    break;
            }
        }
    }

    /// <summary>
    /// Handler for ET_PeiShi_SiftUpdate. nType 0 updates the category filter and any other value
    /// updates the quality filter, and both dropdowns close either way. It then rebuilds the grid
    /// with both filters applied, keeping the group order: equipped, then activated, then
    /// unactivated.
    /// </summary>
    private void OnPeiShiSiftUpdate(int nType, int nParam)
    {
        CloseLeftSiftPanel();
        CloseRightSiftPanel();

        if (nType == 0)
        {
            SetLeftName(nParam);
            m_LeftSfitParam = nParam;
        }
        else
        {
            SetRightName(nParam);
            m_RightSfitParam = nParam;
        }

        //激活的竖排
        Tab_PeiShiCompoundBase equipedData = GetActivePeiShiTab(m_Type);
        if (!IsCanShow(equipedData))
        {
            equipedData = null;
        }

        List<Tab_PeiShiCompoundBase> dataList = new List<Tab_PeiShiCompoundBase>();
        if (equipedData != null)
        {
            dataList.Add(equipedData);
        }

        List<Tab_PeiShiCompoundBase> actTempList = new List<Tab_PeiShiCompoundBase>();
        List<Tab_PeiShiCompoundBase> actList = GetActiveList(m_Type, equipedData);
        for (int i = 0; i < actList.Count; i++)
        {
            Tab_PeiShiCompoundBase tempData = actList[i];
            if (IsCanShow(tempData))
            {
                actTempList.Add(tempData);
            }
        }

        if (actTempList.Count > 0)
        {
            PeiShiCompare comparefun = new PeiShiUILogic.PeiShiCompare();
            actTempList.Sort(comparefun);
            dataList.AddRange(actTempList);
        }

        //未激活的
        List<Tab_PeiShiCompoundBase> noActTempList = new List<Tab_PeiShiCompoundBase>();
        // dataList holds only the rows that passed the filter. Activated rows that were filtered
        // out are therefore not excluded from the unactivated list, but they fail IsCanShow again
        // below, so no activated row reappears as unactivated.
        List<Tab_PeiShiCompoundBase> noActList = GetNoActiveList(m_Type, dataList);
        for (int i = 0; i < noActList.Count; i++)
        {
            Tab_PeiShiCompoundBase tempData = noActList[i];

            if (IsCanShow(tempData))
            {
                noActTempList.Add(tempData);
            }
        }

        if (noActTempList.Count > 0)
        {
            PeiShiCompare comparefun = new PeiShiUILogic.PeiShiCompare();
            noActTempList.Sort(comparefun);
        }

        // The equipped row here has already been filtered, so UpdatePeiShiList gets either a shown
        // row or null.
        UpdatePeiShiList(equipedData, actTempList, noActTempList);

        SetDefaultSelect();
    }

    //判断该配饰是否符合筛选条件
    private bool IsCanShow(Tab_PeiShiCompoundBase vData)
    {
        bool bCanShow = true;
        if (vData != null) //是该会话下的所有配饰中的一个
        {
            if (m_LeftSfitParam == -1) //没有做栏目筛选
            {
                if (m_RightSfitParam != -1 && vData.Quality != m_RightSfitParam)//如果设置了右侧的品质，那么品质不同的，都不显示
                {
                    bCanShow = false;
                }
            }
            else
            {
                if (vData.Type != m_LeftSfitParam)
                {
                    bCanShow = false;
                }
                else
                {
                    if (m_RightSfitParam != -1 && vData.Quality != m_RightSfitParam)//如果设置了右侧的品质，那么品质不同的，都不显示
                    {
                        bCanShow = false;
                    }
                }
            }
        }

        return bCanShow;
    }

    #endregion


    #region OnGameEvent Function

    /// <summary>
    /// Refreshes the equipped marker on every row in the grid. Its body is identical to
    /// OnPeiShiChatChange, so either event refreshes all rows, whatever their category.
    /// </summary>
    private void OnPeiShiHeadChange()
    {
        for (int i = 0; i < m_PeiShiGrid.transform.childCount; i++)
        {
            this.CheckAndAddComp<PeiShiItem>(m_PeiShiGrid.GetChild(i).gameObject, true, null).UpdateEquiped();
        }
    }

    private void OnPeiShiChatChange()
    {
        for (int i = 0; i < m_PeiShiGrid.transform.childCount; i++)
        {
            this.CheckAndAddComp<PeiShiItem>(m_PeiShiGrid.GetChild(i).gameObject, true, null).UpdateEquiped();
        }
    }

    /// <summary>
    /// Handler for ET_PeiShi_SetSelectAllFalse. It clears the selected state on every row.
    /// </summary>
    public  void SetSelectAllFalse()
    {
        for (int i = 0; i < m_PeiShiGrid.transform.childCount; i++)
        {
            this.CheckAndAddComp<PeiShiItem>(m_PeiShiGrid.GetChild(i).gameObject, true, null).SetSelectFalse();
        }
    }

    #endregion

    //有可能出现背包为空，头饰激活的情况
    private void SetDefaultSelect()
    {
        if (m_PeiShiGrid.transform.childCount > 0)
        {
            this.CheckAndAddComp<PeiShiItem>(m_PeiShiGrid.transform.GetChild(0).gameObject, true, null).ItemBtnOnClick();
        }
    }

    /// <summary>
    /// Builds the unfiltered grid for a category. dataList gathers the equipped row and all
    /// activated rows only so that GetNoActiveList can leave them out. The activated list passed on
    /// excludes the equipped row, which is shown once in its own slot.
    /// </summary>
    private void UpdateRightList(EPeiShiType eType)
    {
        //激活的竖排
        List<Tab_PeiShiCompoundBase> dataList = new List<Tab_PeiShiCompoundBase>();
        Tab_PeiShiCompoundBase equipedData = GetActivePeiShiTab(eType);
        if (equipedData != null)
        {
            dataList.Add(equipedData);
        }

        List<Tab_PeiShiCompoundBase> actList = GetActiveList(eType, equipedData);
        dataList.AddRange(actList);

        List<Tab_PeiShiCompoundBase> noActList = GetNoActiveList(eType, dataList);

        UpdatePeiShiList(equipedData, actList, noActList);
    }

    //equiped为激活的配饰，actList为背包里除头部的其他激活的配饰，noActList未激活的配饰
    private void UpdatePeiShiList(Tab_PeiShiCompoundBase vEquiped, List<Tab_PeiShiCompoundBase> vActiveList, List<Tab_PeiShiCompoundBase> vNoActiveList)
    {
        NGUITools.DestroyChildren(m_PeiShiGrid.transform);

        if (vEquiped != null)
        {
            GameObject equipObj = NGUITools.AddChild(m_PeiShiGrid.gameObject, m_PeiShiItemObj);
            this.CheckAndAddComp<PeiShiItem>(equipObj, true, null).InitItem(vEquiped, true);
        }

        if (vActiveList.Count > 0)
        {
            for (int i = 0; i < vActiveList.Count; i++)
            {
                GameObject activeObj = NGUITools.AddChild(m_PeiShiGrid.gameObject, m_PeiShiItemObj);
                this.CheckAndAddComp<PeiShiItem>(activeObj, true, null).InitItem(vActiveList[i], true);
            }
        }

        if (vNoActiveList.Count > 0)
        {
            for (int i = 0; i < vNoActiveList.Count; i++)
            {
                GameObject noactiveObj = NGUITools.AddChild(m_PeiShiGrid.gameObject, m_PeiShiItemObj);
                this.CheckAndAddComp<PeiShiItem>(noactiveObj, true, null).InitItem(vNoActiveList[i], false);
            }
        }

        if (m_PeiShiGrid.transform.childCount > 0)
        {
            m_PeiShiGrid.Reposition();
            m_PeiShiScrollView.ResetPosition();

            m_NoDataLabel.gameObject.SetActive(false);
        }
        else
        {
            m_NoDataLabel.gameObject.SetActive(true);
        }
    }

    //过滤出没有激活的配饰id集合
    private List<Tab_PeiShiCompoundBase> GetNoActiveList(EPeiShiType eType, List<Tab_PeiShiCompoundBase> vActiveList)
    {
        List<Tab_PeiShiCompoundBase> dataList = new List<Tab_PeiShiCompoundBase>();
        Dictionary<int, Tab_PeiShiCompoundBase>.Enumerator em = DataInstance<Tab_PeiShiCompoundBase>.Instance.GetData().GetEnumerator();
        while (em.MoveNext())
        {
            KeyValuePair<int, Tab_PeiShiCompoundBase> item = em.Current;
            Tab_PeiShiCompoundBase tempdata = item.Value;
            int nFirstType = tempdata.Type / 100;

            //type匹配
            if (nFirstType == (int)eType)
            {
                //根据 type 和quality匹配
                Tab_PeiShiCompoundType typeData = DataInstance<Tab_PeiShiCompoundType>.Instance.GetDataById((int)tempdata.Type);
                if (typeData != null)
                {
                    //是否属于begin tyep 的品质
                    bool bineed = false;
                    for (int j = 0; j < typeData.CompoundIDList.Count; j++)
                    {
                        int tempid = typeData.CompoundIDList[j];
                        if (tempid != -1)
                        {
                            if (tempdata.ID == tempid)
                            {
                                bineed = true;
                                break;
                            }
                        }
                    }

                    if (bineed)//归属于他的品质
                    {
                        //判断是否已经在激活表中，如果存在，就不添加了
                        bool bfind = true;

                        for (int j = 0; j < vActiveList.Count; j++)
                        {
                            if (vActiveList[j].ID == tempdata.ID)
                            {
                                bfind = false;
                                break;
                            }
                        }

                        if (bfind)
                        {
                            dataList.Add(tempdata);
                        }
                    }
                }
            }
        }

        em.Dispose();

        if (dataList.Count > 0)
        {
            PeiShiCompare comparefun = new PeiShiUILogic.PeiShiCompare();
            dataList.Sort(comparefun);
        }

        return dataList;
    }

    //过滤出激活的配饰id
    private List<Tab_PeiShiCompoundBase> GetActiveList(EPeiShiType eType, Tab_PeiShiCompoundBase vEquiped)
    {
        List<Tab_PeiShiCompoundBase> dataList = new List<Tab_PeiShiCompoundBase>();
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDPeiShiUnitData> source = null;
        switch (eType)
        {
            case EPeiShiType.ET_Head:
                source = GameManager.gameManager.PlayerDataPool.PeiShiData.GetHeadList();
                break;
            case EPeiShiType.ET_Chat:
                source = GameManager.gameManager.PlayerDataPool.PeiShiData.GetChatList();
                break;
        }

        if (source != null && source.Count > 0)
        {
            for (int i = 0; i < source.Count; i++)
            {
                Tab_PeiShiCompoundBase tempData = DataInstance<Tab_PeiShiCompoundBase>.Instance.GetDataById(source[i].Id);

                if (tempData != null)
                {
                    if (vEquiped == null || tempData.ID != vEquiped.ID)
                    {
                        dataList.Add(tempData);
                    }
                }
            }

            PeiShiCompare comparefun = new PeiShiUILogic.PeiShiCompare();
            dataList.Sort(comparefun);
        }

        return dataList;
    }

    /// <summary>
    /// Looks up the row for the equipped id of the category. An unmatched category queries id -1,
    /// and a missing row yields null.
    /// </summary>
    private Tab_PeiShiCompoundBase GetActivePeiShiTab(EPeiShiType eType)
    {
        int id = -1;
        switch (eType)
        {
            case EPeiShiType.ET_Head:
                id = GameManager.gameManager.PlayerDataPool.PeiShiData.CurHeadPeiShiID;
                break;
            case EPeiShiType.ET_Chat:
                id = GameManager.gameManager.PlayerDataPool.PeiShiData.CurChatPeiShiID;
                break;
        }


        Tab_PeiShiCompoundBase data = DataInstance<Tab_PeiShiCompoundBase>.Instance.GetDataById(id);
        if (data != null)
        {
            return data;
        }
        return null;

    }

    private void InitBottom(EPeiShiType eType)
    {
        switch (eType)
        {
            case EPeiShiType.ET_Head:
                m_BottomHelp.text = StrDictionary.GetClientDictionaryString("#{8110}");
                break;
            case EPeiShiType.ET_Chat:
                m_BottomHelp.text = StrDictionary.GetClientDictionaryString("#{8111}");
                break;
        }

        m_NoDataLabel.text = StrDictionary.GetClientDictionaryString("#{8121}");
    }

    /// <summary>
    /// Plays the click sound and closes the UI with the fixed id 427.
    /// </summary>
    public void CloseUIBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        UIManager.CloseUI(427);
    }

    /// <summary>
    /// Equips the selected accessory. Nothing happens without a selection. Tip 8107 is shown if it
    /// is already equipped in its category, and tip 8119 if the player does not hold it (IsContains
    /// is false). Otherwise ChangePeiShiUnit is called; this handler does not redraw the grid
    /// itself.
    /// </summary>
    public void ChangePeiShiBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        if (m_Data == null)
        {
            return;
        }

        bool bExist = false;

        int typeFirst = m_Data.Type / 100;

        switch (typeFirst)
        {
            case (int)EPeiShiType.ET_Head:
                if (GameManager.gameManager.PlayerDataPool.PeiShiData.CurHeadPeiShiID == m_Data.ID)
                {
                    bExist = true;
                }
                break;
            case (int)EPeiShiType.ET_Chat:
                if (GameManager.gameManager.PlayerDataPool.PeiShiData.CurChatPeiShiID == m_Data.ID)
                {
                    bExist = true;
                }
                break;
        }

        if (bExist)
        {
            MessageTipManager.ShowTips(8107);
            return;
        }

        if (!GameManager.gameManager.PlayerDataPool.PeiShiData.IsContains(m_Data.ID))
        {
            MessageTipManager.ShowTips(8119);
            return;
        }

        //切换配饰
        GameManager.gameManager.PlayerDataPool.PeiShiData.ChangePeiShiUnit(m_Data.ID);

    }

    /// <summary>
    /// Removes the selected accessory. Tip 8120 is shown if the player does not hold it. For the
    /// head and chat categories, tip 8122 is shown if it is not the currently equipped one, so only
    /// the equipped accessory reaches DischargePeiShiUnit.
    /// </summary>
    public void DischargePeiShiBtnOnClick()
    {

        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);

        if (m_Data == null)
        {
            return;
        }

        if (!GameManager.gameManager.PlayerDataPool.PeiShiData.IsContains(m_Data.ID))
        {
            MessageTipManager.ShowTips(8120);
            return;
        }

        bool bCanT = false;

        int typeFirst = m_Data.Type/100;

        switch (typeFirst)
        {
            case (int)EPeiShiType.ET_Head:
                if (m_Data.ID != GameManager.gameManager.PlayerDataPool.PeiShiData.CurHeadPeiShiID)
                {
                    bCanT = true;
                }
                break;
            case (int)EPeiShiType.ET_Chat:
                if (m_Data.ID != GameManager.gameManager.PlayerDataPool.PeiShiData.CurChatPeiShiID)
                {
                    bCanT = true;
                }
                break;
        }

        if (bCanT)
        {
            MessageTipManager.ShowTips(8122);
            return;
        }

        GameManager.gameManager.PlayerDataPool.PeiShiData.DischargePeiShiUnit(m_Data.ID);
    }

    /// <summary>
    /// Unhooks the open and close listeners first, then calls HandleOnDisable so the PeiShi event
    /// handlers are removed too. After that it drops widget references and strips the click
    /// handlers that InitInspector added to each button.
    /// </summary>
    public override void Dispose()
    {
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_GUIOpen, HandleOnEnabel);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_GUIClose, HandleOnDisable);
        HandleOnDisable(rootObj.name);

        m_TitleLabel = null;
        m_LeftDesc = null;
        m_RightDesc = null;

        m_HeadPeiShi = null;
        m_ChatPeiShi = null;

        m_VipLabel = null;
        m_PlayerName = null;
        m_LevelLabel = null;
        m_LevelBg = null;

        m_BottmDesc = null;
        m_BottomHelp = null;


        m_LeftSiftPanel = null;
        m_LeftSiftName = null;
        m_LeftArrow = null;

        m_LeftScrollView = null;
        m_LeftGrid = null;

        m_RightSiftPanel = null;
        m_RightSiftName = null;
        m_RightArrow = null;

        m_RightScrollView = null;
        m_RightGrid = null;


        m_PeiShiSiftItemObj = null;

        m_PeiShiScrollView = null;
        m_PeiShiGrid = null;
        m_PeiShiItemObj = null;

        m_NoDataLabel = null;


        List<UIButton> b = rootTransform.GetComponent<AttributeList>().m_lstUIButton;
        for (int i = 0; i < b.Count; i++)
        {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(b[i]);
        }
    }


    /// <summary>
    /// Sorts by Quality descending, then by AvatarExp descending, and equal pairs compare as 0. For
    /// example, a row of quality 5 comes before quality 3, and between two rows of quality 4,
    /// AvatarExp 200 comes before 100.
    /// </summary>
    private class PeiShiCompare : IComparer<Tab_PeiShiCompoundBase>
    {
        public int Compare(Tab_PeiShiCompoundBase x, Tab_PeiShiCompoundBase y)
        {
            if (x.Quality != y.Quality)
            {
                return (y.Quality - x.Quality);
            }
            else
            {
                if (x.AvatarExp != y.AvatarExp)
                {
                    return (y.AvatarExp - x.AvatarExp);
                }
                else
                {
                    return 0;
                }
            }
        }
    }
}

/*
 * Drives the ZhuanJing screen: it shows the nodes for the player's MenPai on two pages, shows the
 * selected node's level, unlock requirements, current and next-level text and cost, and sends
 * level-up and reset requests. Awake binds widgets by index from the AttributeList and then calls
 * HandleOnEnable, which registers event handlers and builds the panel; page show and hide events
 * repeat this whenever the page with this object's name is shown or hidden. SetSelectZhuanJingItem
 * stores the chosen table row in m_Data, and every Update* method that reads m_Data depends on
 * that step. UpdateCost sets m_bIsEnough, which LevelUpBtnOnClick checks before it sends a
 * request.
 */
using System.Collections.Generic;
using UnityEngine;
using Shark;
using ixlavo.hotfix;

public class ZhuanJingLogic : ComponentBase
{
    //转职
    private List<GameObject> m_ZhuanJingRoot;
    /// <summary>
    /// Page tab sprites. LastBtnOnClick and NextBtnOnClick swap their sprite names between two
    /// values to mark which page is active.
    /// </summary>
    private UISprite m_LastBtn;
    private UISprite m_NextBtn;
    private UISprite m_ZhuanJingIcon;
    private UILabel m_ZhuanJingName;
    private UILabel m_ZhuanJingLevel;
    private UILabel m_ZhuanJingLimit;
    private UIScrollView m_MaxScrollView;
    private UILabel m_MaxLvlLabel;
    private UILabel m_MaxLvlLabTitlt;
    private UIScrollView m_NextScrollView;
    private UILabel m_NextLvlLabel;
    private UILabel m_CostLabel;
    private GameObject m_LevelUpBtn;
    private GameObject m_FullLevelObj;
    private GameObject m_FenJieRedPoint;
    private GameObject m_LevelUpRedPoint;
    private GameObject m_FullLvlLabel;

    /// <summary>
    /// Set by InitZhuanJingPanel from the active MenPai root. Each Panel is a page object that gets
    /// toggled, and each Root is that page's "List" child, whose children are the item slots. They
    /// stay null until the panel is built, which is why the tab handlers and SetSelectAllFalse
    /// check for null.
    /// </summary>
    private GameObject m_LastPanel;
    private GameObject m_NextPanel;
    private GameObject m_LastRoot;
    private GameObject m_NextRoot;

    private GameObject m_DownRedPoint;
    /// <summary>
    /// Row of the currently selected node. It is null until the first selection arrives;
    /// LevelUpBtnOnClick returns early while it is null.
    /// </summary>
    private Tab_XingHunZhuanJingBase m_Data;
    /// <summary>
    /// Written only by UpdateCost when the node is below max level. If the cost row is missing or
    /// the node is maxed, it keeps its last value.
    /// </summary>
    private bool m_bIsEnough = false;
    /// <summary>
    /// Holds the last result of UpdateDownRedPoint.
    /// </summary>
    private bool m_bIsDowmRedPoint = false;
    /// <summary>
    /// Kept so that Dispose can reach the same button list whose click handlers InitInspector
    /// registered.
    /// </summary>
    AttributeList attrilist;
    void InitAttr()
    {
        // Capacity four matches the four MenPai roots that InitInspector adds, in order.
        m_ZhuanJingRoot = new List<GameObject>(4);
    }

    void InitInspector()
    {
        // Every widget below is taken by a fixed index, so the order of the AttributeList lists in
        // the prefab must match these indices. If the component is missing, the method logs and
        // returns with nothing bound and no clicks registered.
        AttributeList obj = rootTransform.GetComponent<AttributeList>();
        attrilist = obj;
        if (obj == null)
        {
            Debug.LogError(rootObj.name + "缺失 AttributeList");
            return;
        }

        List<GameObject> objs = obj.m_lstGameObj;
        // Entries 0 to 3 are the per-MenPai roots. InitZhuanJingPanel picks one of them with
        // MenPai / 10 - 1.
        m_ZhuanJingRoot.Add(objs[0]);
        m_ZhuanJingRoot.Add(objs[1]);
        m_ZhuanJingRoot.Add(objs[2]);
        m_ZhuanJingRoot.Add(objs[3]);
        m_MaxScrollView = objs[4].GetComponent<UIScrollView>();
        m_NextScrollView = objs[5].GetComponent<UIScrollView>();
        m_LevelUpBtn = objs[6];
        m_FullLevelObj = objs[7];
        m_FenJieRedPoint = objs[8];
        m_LevelUpRedPoint = objs[9];
        m_FullLvlLabel = objs[10];
        m_DownRedPoint = objs[11];
       
       

        List<UILabel> lbls = obj.m_lstLabel;
        m_ZhuanJingName = lbls[0];
        m_ZhuanJingLevel = lbls[1];
        m_ZhuanJingLimit = lbls[2];
        m_MaxLvlLabel = lbls[3];
        m_NextLvlLabel = lbls[4];
        m_CostLabel = lbls[5];
        m_MaxLvlLabTitlt = lbls[6];

        List<UISprite> sprites = obj.m_lstSprite;
        m_LastBtn = sprites[0];
        m_NextBtn = sprites[1];
        m_ZhuanJingIcon = sprites[2];
     
        List<UIButton> btns = obj.m_lstUIButton;
        // Buttons 0 to 5 are previous page, next page, level up, decompose, help and reset.
        // Dispose removes the handlers from exactly these six.
        Utils.RegistButtonOnClickEnvent(btns[0], LastBtnOnClick);
        Utils.RegistButtonOnClickEnvent(btns[1], NextBtnOnClick);
        Utils.RegistButtonOnClickEnvent(btns[2], LevelUpBtnOnClick);
        Utils.RegistButtonOnClickEnvent(btns[3], FenJieBtnOnClick);
        Utils.RegistButtonOnClickEnvent(btns[4], HelpBtnOnClick);
        Utils.RegistButtonOnClickEnvent(btns[5], ResetBtnOnClick);
        // Runs last because it walks the roots added above.
        InitZhuanJingItem();
    }

    public override void Awake()
    {
        // InitAttr must come first because InitInspector adds to the list it creates.
        // HandleOnEnable is called with this object's own name so the panel is built now, without
        // waiting for a show event.
        InitAttr();
        InitInspector();
        HandleOnEnable(rootObj.name);

        // These events are global and carry a page name; both handlers ignore names that do not
        // match this object.
        CEventManager.Instance.RegisterEvent<string>(EEventType.UIEvent_OnPageShow, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UIEvent_OnPageHide, HandleOnDisable);
    }

    public override void Dispose()
    {
        // Drops the per-page event handlers before the global show and hide handlers are removed.
        HandleOnDisable(rootObj.name);

        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIEvent_OnPageShow, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIEvent_OnPageHide, HandleOnDisable);

        m_ZhuanJingRoot.Clear();
        m_MaxScrollView = null;
        m_NextScrollView = null;
        m_LevelUpBtn = null;
        m_FullLevelObj = null;
        m_FenJieRedPoint = null;
        m_LevelUpRedPoint = null;
        m_FullLvlLabel = null;
        m_DownRedPoint = null;

        m_ZhuanJingName = null;
        m_ZhuanJingLevel = null;
        m_ZhuanJingLimit = null;
        m_MaxLvlLabel = null;
        m_NextLvlLabel = null;
        m_CostLabel = null;
        m_MaxLvlLabTitlt = null;

        m_LastBtn = null;
        m_NextBtn = null;
        m_ZhuanJingIcon = null;

        

        // Loops over the same six buttons that InitInspector registered.
        List<UIButton> btns = attrilist.m_lstUIButton;
        for (int i = 0;i<6;++i)
            Utils.RemoveButtonOnClickEnvent(btns[i]);
    }

    void InitZhuanJingItem()
    {
        // For each root, child 0 is the first page and child 1 is the second; the first child of
        // each page holds the item slots. CheckAndAddComp<ZhuanJingItem> is run on every slot of
        // both pages under all four roots.
        if (m_ZhuanJingRoot.Count <= 0) return;
        for (int i = 0; i < m_ZhuanJingRoot.Count; ++i)
        {
            Transform maxRoot = (m_ZhuanJingRoot[i].transform.GetChild(0)).GetChild(0);
            for (int n = 0; n < maxRoot.childCount; ++n)
            {
                 this.CheckAndAddComp<ZhuanJingItem>(maxRoot.GetChild(n).gameObject);
            }

             Transform nextRoot = (m_ZhuanJingRoot[i].transform.GetChild(1)).GetChild(0);
             for (int n = 0; n < nextRoot.childCount; ++n)
             {
                 this.CheckAndAddComp<ZhuanJingItem>(nextRoot.GetChild(n).gameObject);
             }

        }
    }

    void HandleOnEnable(string str)
    {
        // Registers handlers only while this page is shown, so events raised while it is hidden do
        // not touch its widgets. XingHunLogic_UpdateZhuanJing has two handlers: one refreshes the
        // cost and the other rebuilds the panel.
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.RegisterEvent(EEventType.ZhuanJingLogic_SetZhuanJingItemSelected, SetSelectAllFalse);
        CEventManager.Instance.RegisterEvent<GC_DispatchEventList.GC_SearchFriend_Ret.SMDZhuanJingUnitData>(EEventType.ZhuanJingLogic_UpdateZhuanJing, UpdateZhuanJingItem);
        CEventManager.Instance.RegisterEvent(EEventType.ZhuanJingLogic_ResetZhuanJingList, ResetZhuanJingList);
        CEventManager.Instance.RegisterEvent<Tab_XingHunZhuanJingBase>(EEventType.Event_ZhuanJingLogic_SetZhuanJingItemSelected, SetSelectZhuanJingItem);
        CEventManager.Instance.RegisterEvent(EEventType.XingHunLogic_UpdateZhuanJing, UpdateCost);
        CEventManager.Instance.RegisterEvent(EEventType.XingHunLogic_UpdateZhuanJing, InitZhuanJingPanel);
        CEventManager.Instance.RegisterEvent(EEventType.ZhuanJingLogic_ResetZhuanJingBtnOnClick, ResetBtnOnClick);
        CEventManager.Instance.RegisterEvent(EEventType.UpdatePageRedPoint, UpdateDownRedPoint);
        // Builds the panel and selects a node, then refreshes the decompose red point.
        InitZhuanJingPanel();   
        UpdateFenJieRedPoint();
    }

    void HandleOnDisable(string str)
    {
        // Must remove the same delegate instances that HandleOnEnable added, event by event.
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.UnRegisterEvent(EEventType.ZhuanJingLogic_SetZhuanJingItemSelected, SetSelectAllFalse);
        CEventManager.Instance.UnRegisterEvent<GC_DispatchEventList.GC_SearchFriend_Ret.SMDZhuanJingUnitData>(EEventType.ZhuanJingLogic_UpdateZhuanJing, UpdateZhuanJingItem);
        CEventManager.Instance.UnRegisterEvent(EEventType.ZhuanJingLogic_ResetZhuanJingList, ResetZhuanJingList);
        CEventManager.Instance.UnRegisterEvent<Tab_XingHunZhuanJingBase>(EEventType.Event_ZhuanJingLogic_SetZhuanJingItemSelected, SetSelectZhuanJingItem);
        CEventManager.Instance.UnRegisterEvent(EEventType.XingHunLogic_UpdateZhuanJing, UpdateCost);
        CEventManager.Instance.UnRegisterEvent(EEventType.XingHunLogic_UpdateZhuanJing, InitZhuanJingPanel);
        CEventManager.Instance.UnRegisterEvent(EEventType.ZhuanJingLogic_ResetZhuanJingBtnOnClick, ResetBtnOnClick);
        CEventManager.Instance.UnRegisterEvent(EEventType.UpdatePageRedPoint, UpdateDownRedPoint);
    }

    void ResetZhuanJingList()
    {
        InitZhuanJingPanel();
    }
    void UpdateZhuanJingItem(GC_DispatchEventList.GC_SearchFriend_Ret.SMDZhuanJingUnitData vData)
    {
        // Only the visible page is walked. The item whose ID matches the updated unit is
        // refreshed, plays its effect and is clicked again so it stays selected. Every other item
        // only runs UpdateAdd.
        if (m_LastPanel.activeSelf)
        {
            for (int i = 0; i < m_LastRoot.transform.childCount; ++i)
            {
                ZhuanJingItem item = this.CheckAndAddComp<ZhuanJingItem>(m_LastRoot.transform.GetChild(i).gameObject);
                if (item.ID == vData.Id)
                {
                    item.UpdateZhuanJing();
                    item.PlayerEffect();
                    item.UpdateAdd();
                    item.ItemBtnOnClick();
                }
                else item.UpdateAdd();
                
            }
        }

        if (m_NextPanel.activeSelf)
        {
            for (int i = 0; i < m_NextRoot.transform.childCount; ++i)
            {
                ZhuanJingItem item = this.CheckAndAddComp<ZhuanJingItem>(m_NextRoot.transform.GetChild(i).gameObject);
                if (item.ID == vData.Id)
                {
                    item.UpdateZhuanJing();
                    item.PlayerEffect();
                    item.UpdateAdd();
                    item.ItemBtnOnClick();
                }
                else item.UpdateAdd();
            }
        }
        // Decompose availability can change after any unit update.
        UpdateFenJieRedPoint();
    }

    void InitZhuanJingPanel()
    {
        // Integer division maps the MenPai to a root index; for example, MenPai 20 or 25 both give
        // 20 / 10 - 1 = 1, the second root. Values outside 10 to 49 would fall outside the four
        // roots.
        int sect = GameManager.gameManager.PlayerDataPool.AttrData.MenPai;
        int position = sect / 10 - 1;
        m_ZhuanJingRoot[position].SetActive(true);
        m_LastPanel = m_ZhuanJingRoot[position].transform.Find("ZhuanJing_1").gameObject;
        m_LastRoot = m_ZhuanJingRoot[position].transform.Find("ZhuanJing_1").Find("List").gameObject;
        m_NextPanel = m_ZhuanJingRoot[position].transform.Find("ZhuanJing_2").gameObject;
        m_NextRoot = m_ZhuanJingRoot[position].transform.Find("ZhuanJing_2").Find("List").gameObject;

        Dictionary<int, Tab_XingHunZhuanJingBase> zhuanJingData = DataInstance<Tab_XingHunZhuanJingBase>.Instance.GetData();
        var enumerator = zhuanJingData.GetEnumerator();
        while (enumerator.MoveNext())
        {
            // Rows with MenPai 0 or below are shared by all sects; rows with a positive MenPai are
            // kept only for the player's own sect.
            if (enumerator.Current.Value.MenPai > 0 && enumerator.Current.Value.MenPai != sect) continue;
            // A slot is found by a child named after the row's Position. If both pages have that
            // name, the first page wins; rows with no matching slot are skipped.
            Transform lastTransform = m_LastRoot.transform.Find(enumerator.Current.Value.Position.ToString());
            Transform nextTransform = m_NextRoot.transform.Find(enumerator.Current.Value.Position.ToString());
            if (lastTransform != null)
            {
                ZhuanJingItem item = this.CheckAndAddComp<ZhuanJingItem>(lastTransform.gameObject);
                item.InitItem(enumerator.Current.Value);
            }
            else if (nextTransform != null)
            {
                ZhuanJingItem item = this.CheckAndAddComp<ZhuanJingItem>(nextTransform.gameObject);
                item.InitItem(enumerator.Current.Value);
            }

        }
        enumerator.Dispose();
        // Then picks the page to open. A ShowXingHunZhuanJingId of -1 means no node was requested,
        // so the first page opens. Otherwise id % 100 decides the page; for example, id 1017 gives
        // 17, which is above 15, so the second page opens.
        UpdateDownRedPoint();
        if (GameManager.gameManager.PlayerDataPool.ShowXingHunZhuanJingId != -1)
        {
            if (GameManager.gameManager.PlayerDataPool.ShowXingHunZhuanJingId % 100 <=15) LastBtnOnClick();
            else NextBtnOnClick();
        }
        else LastBtnOnClick();
    }

    void SetSelectAllFalse()
    {
        // Skipped until InitZhuanJingPanel has resolved the roots. Only items on the visible page
        // are deselected.
        if (m_LastRoot != null && m_NextRoot != null)
        {
            if (m_LastPanel.activeSelf)
            {
                for (int i = 0; i < m_LastRoot.transform.childCount; ++i)
                {
                    ZhuanJingItem item = this.CheckAndAddComp<ZhuanJingItem>(m_LastRoot.transform.GetChild(i).gameObject);
                    item.SetSelect(false);
                }
            }

            if (m_NextPanel.activeSelf)
            {
                for (int i = 0; i < m_NextRoot.transform.childCount; ++i)
                {
                    ZhuanJingItem item = this.CheckAndAddComp<ZhuanJingItem>(m_NextRoot.transform.GetChild(i).gameObject);
                    item.SetSelect(false);
                }
            }
        }
    }

    public void SetSelectZhuanJingItem(Tab_XingHunZhuanJingBase vData)
    {
        // m_Data must be set first because every refresh call below reads it. The level label
        // reads current/max, such as "3/10".
        m_Data = vData;
        m_ZhuanJingName.text = m_Data.Name;
        m_ZhuanJingIcon.spriteName = m_Data.Icon;
        int level = GameManager.gameManager.PlayerDataPool.XingHunData.GetZhuanJingLvl(m_Data.ID);
        m_ZhuanJingLevel.text = level + "/" + m_Data.MaxLevel;
        UpdateZhuanJingLimit();
        UpdateMaxLvl();
        UpdateNextLvl();
        UpdateCost();
        UpdateLevelUpRedPoint();
        UpdateDownRedPoint();
    }

    /// <summary>
    /// 更新转职限制
    /// </summary>
    private void UpdateZhuanJingLimit()
    {
        // Builds one line per unlock requirement. UnLockIdList holds positions, and
        // UnLockValueList holds the required level at the same index. Negative positions, and
        // positions with no row for this sect, add nothing. For example, a required level of 5
        // with the current level at 3 gives "Name3/5" in the unmet color tag; at 5 or more it uses
        // the met color tag.
        string tempStr = string.Empty;
        for (int i = 0; i < m_Data.UnLockIdList.Count; i++)
        {
            int id = m_Data.UnLockIdList[i];
            if (id >= 0)
            { 
                Tab_XingHunZhuanJingBase tempData = GetZhuanJingDataByPosition(id);
			    if (null != tempData)
			    {
                   
                    int levelNeed =m_Data.UnLockValueList[i];
                    GC_DispatchEventList.GC_SearchFriend_Ret.SMDZhuanJingUnitData tempUnitData = GameManager.gameManager.PlayerDataPool.XingHunData.GetZhuanJingUnitByPosition(id);
                    // A node with no unit data counts as level 0.
                    int nCurLevel = 0;
                    if (tempUnitData != null)
                    {
                        nCurLevel = tempUnitData.Level;
                    }
                    bool bIsKeep = nCurLevel >= levelNeed;
				    // When UnLockType is 1, every requirement after the first is prefixed with the
				    // eXingHunALl text; other types list the names with no prefix.
				    if(m_Data.UnLockType == 1)
				    {
					    if(i == 0)
					    {
						    tempStr = tempStr + (bIsKeep ? "[399ff6]" : "[ff0000]") + tempData.Name + nCurLevel + "/" + levelNeed;
					    }
					    else
					    {
						    tempStr = tempStr + (bIsKeep ? "[399ff6]" : "[ff0000]") + StrDictionary.GetSimpleString((int)eTextId.eXingHunALl) + tempData.Name + nCurLevel + "/" + levelNeed;
					    }	
				    }
				    else
				    {
					    tempStr = tempStr + (bIsKeep ? "[399ff6]" : "[ff0000]") + tempData.Name + nCurLevel + "/" + levelNeed;
				    }
                    tempStr = tempStr + "\n";
			    }
            }
		}
        // An empty string means no requirement applied, so the whole limit container is hidden,
        // not just the label.
        if (string.IsNullOrEmpty(tempStr))
        {
            m_ZhuanJingLimit.transform.parent.gameObject.SetActive(false);
            return;
        }
        m_ZhuanJingLimit.transform.parent.gameObject.SetActive(true);
        m_ZhuanJingLimit.text = tempStr;
    }

    void UpdateMaxLvl()
    {
        // At level 0 or at max level, the values are shown for MaxLevel and the title changes
        // between the two cases. Between those levels, the values are shown for the current level.
        int level = GameManager.gameManager.PlayerDataPool.XingHunData.GetZhuanJingLvl(m_Data.ID);
        var descParam = new List<float>();
        int attNum;
        if (level <= 0 || level == m_Data.MaxLevel)
        {
            if (level <= 0)
            {
                m_MaxLvlLabTitlt.text = StrDictionary.GetSimpleString((int)eTextId.eXinHunXinBei);
            }
            else
            {
                m_MaxLvlLabTitlt.text = StrDictionary.GetSimpleString((int)eTextId.eXinHunDangQian);
            }
           for (int i=0;i<m_Data.DescParamList.Count;++i)
           {
               // Only positive parameters become format arguments, so a zero entry lowers the
               // number of values passed to the text.
               if (m_Data.DescParamList[i] > 0)
               {
                   // This branch multiplies without the one-decimal rounding used below.
                   descParam.Add(m_Data.MaxLevel * m_Data.DescParamList[i]);
               }
           }
          
        }
        else
        {
            m_MaxLvlLabTitlt.text = StrDictionary.GetSimpleString((int)eTextId.eXinHunDangQian);
            for (int i = 0; i < m_Data.DescParamList.Count; ++i)
            {
                if (m_Data.DescParamList[i] > 0)
                {
                    // The fractional part is rounded to one decimal through "0.#". For example,
                    // level 2 with parameter 1.37 gives 2.74: the whole part is 2 and 0.74 formats
                    // as "0.7", so 2.7 is shown.
                    var param = level * m_Data.DescParamList[i];
                    int temp = (int)param;
                    float endPoint = param - temp;
                    if (endPoint > 0)
                    {
                        endPoint = System.Convert.ToSingle(endPoint.ToString("0.#"));
                        param = temp + endPoint;
                    }
                    descParam.Add(param);

                }
            }
           
        }
        // Picks the sect-specific description id from the row, using the same MenPai / 10 - 1
        // mapping as the root index.
        attNum = GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10 - 1;
        // The branches cover zero to four arguments. With five or more values, none of them runs
        // and the label keeps its earlier text.
        if (descParam.Count == 0)
        {
            
            m_MaxLvlLabel.text = StrDictionary.GetClientDictionaryString("#{" + m_Data.StrDescIdList[attNum] + "}");
        }
        else if (descParam.Count == 1)
        {
           
            m_MaxLvlLabel.text = StrDictionary.GetClientDictionaryString("#{" + m_Data.StrDescIdList[attNum] + "}", descParam[0]);
        }
        else if (descParam.Count == 2) {
           
            m_MaxLvlLabel.text = StrDictionary.GetClientDictionaryString("#{" + m_Data.StrDescIdList[attNum] + "}", descParam[0], descParam[1]);
        }
        else if (descParam.Count == 3)
        {
            
            m_MaxLvlLabel.text = StrDictionary.GetClientDictionaryString("#{" + m_Data.StrDescIdList[attNum] + "}", descParam[0], descParam[1], descParam[2]);
        }
        else if (descParam.Count == 4)
        {
           
            m_MaxLvlLabel.text = StrDictionary.GetClientDictionaryString("#{" + m_Data.StrDescIdList[attNum] + "}", descParam[0], descParam[1], descParam[2], descParam[3]);
        }
        // Resets the scroll view after the text has changed length.
        m_MaxScrollView.ResetPosition();
    }

    void UpdateNextLvl()
    {
        int level = GameManager.gameManager.PlayerDataPool.XingHunData.GetZhuanJingLvl(m_Data.ID);
        // At or above max level, the next-level text is cleared and the full-level marker is
        // shown.
        if (level >= m_Data.MaxLevel)
        {
            m_NextLvlLabel.text = string.Empty;
            m_FullLvlLabel.SetActive(true);
        }
        else
        {
            m_FullLvlLabel.SetActive(false);
            var descParam = new List<float>();
            for (int i = 0; i < m_Data.DescParamList.Count; ++i)
            {
                if (m_Data.DescParamList[i] > 0)
                {
                    // Uses the same rounding as the current-level branch, one level ahead. For
                    // example, level 2 with parameter 1.37 gives 3 × 1.37 = 4.11, shown as 4.1.
                    var param = (level + 1) * m_Data.DescParamList[i];
                    int temp = (int)param;
                    float endPoint = param - temp;
                    if (endPoint > 0)
                    {
                        endPoint =  System.Convert.ToSingle(endPoint.ToString("0.#"));
                        param = temp + endPoint;
                    }
                    descParam.Add(param);
                }
            }
            int attNum = GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10 - 1;
            if (descParam.Count == 0)
            {
                
                m_NextLvlLabel.text = StrDictionary.GetClientDictionaryString("#{" + m_Data.StrDescIdList[attNum] + "}");
            }
            else if (descParam.Count == 1)
            {
              
                m_NextLvlLabel.text = StrDictionary.GetClientDictionaryString("#{" + m_Data.StrDescIdList[attNum] + "}", descParam[0]);
            }
            else if (descParam.Count == 2)
            {
               
                m_NextLvlLabel.text = StrDictionary.GetClientDictionaryString("#{" + m_Data.StrDescIdList[attNum] + "}", descParam[0], descParam[1]);
            }
            else if (descParam.Count == 3)
            {
                
                m_NextLvlLabel.text = StrDictionary.GetClientDictionaryString("#{" + m_Data.StrDescIdList[attNum] + "}", descParam[0], descParam[1], descParam[2]);
            }
            else if (descParam.Count == 4)
            {
               
                m_NextLvlLabel.text = StrDictionary.GetClientDictionaryString("#{" + m_Data.StrDescIdList[attNum] + "}", descParam[0], descParam[1], descParam[2], descParam[3]);
            }
        }
        m_NextScrollView.ResetPosition();
    }

    void UpdateCost()
    {
        // The cost row is looked up by the total level of all nodes, not by this node's level. If
        // no row exists, the method returns before touching the widgets, m_bIsEnough or the
        // decompose red point.
        int level = GameManager.gameManager.PlayerDataPool.XingHunData.GetTotalZhuanJingLevel();
        Tab_XingHunZhuanJingLevelUp leveldata = DataInstance<Tab_XingHunZhuanJingLevelUp>.Instance.GetDataById(level);
        if (leveldata == null) return;
         int lvl = GameManager.gameManager.PlayerDataPool.XingHunData.GetZhuanJingLvl(m_Data.ID);
         // A maxed node hides the level-up button and shows only the point balance.
         if (lvl >= m_Data.MaxLevel)
         {
             m_FullLevelObj.SetActive(true);
             m_LevelUpBtn.SetActive(false);
             m_CostLabel.text = "[399ff6]" + GameManager.gameManager.PlayerDataPool.XingHunData.ZhuanJingPoint;
         }
         else
         {
             m_FullLevelObj.SetActive(false);
             m_LevelUpBtn.SetActive(true);
             // The check is inclusive: for example, 50 points against a cost of 50 counts as
             // enough.
             if (leveldata.MoneyCost <= GameManager.gameManager.PlayerDataPool.XingHunData.ZhuanJingPoint)
             {
                 m_bIsEnough = true;
                 m_CostLabel.text = "[399ff6]" + GameManager.gameManager.PlayerDataPool.XingHunData.ZhuanJingPoint+ "/" + leveldata.MoneyCost;
             }
             else
             {
                 m_bIsEnough = false;
                 m_CostLabel.text = "[ff0000]" + GameManager.gameManager.PlayerDataPool.XingHunData.ZhuanJingPoint
                         + "[399ff6]/" + leveldata.MoneyCost;
             }
         }
         UpdateFenJieRedPoint();
    }

    public void UpdateFenJieRedPoint()
    {
        bool bIsShow = GameManager.gameManager.PlayerDataPool.XingHunData.CheckZhuanJingFenJieRedPoint();
        m_FenJieRedPoint.SetActive(bIsShow);
    }

    public void UpdateLevelUpRedPoint()
    {
        // Shown only when the data-pool check passes and the selected row also passes
        // CheckLastSkillLimit, so m_Data must already be set.
        bool bIsShow = GameManager.gameManager.PlayerDataPool.XingHunData.CheckZhuanJingLevelUpRedPoint();
        //限制
        bool bIslimit = XingHunData.CheckLastSkillLimit(m_Data);
        m_LevelUpRedPoint.SetActive(bIsShow && bIslimit);
    }

    private void UpdateDownRedPoint()
    {
        // Scans the rows for this sect. A row with Position below 16 counts in redCount if it is
        // not maxed. A row with Position 16 or above counts in redCountS if it passes its limit
        // check, is not maxed, has a cost row, and the points are strictly greater than the cost.
        int sect = GameManager.gameManager.PlayerDataPool.AttrData.MenPai;
        Dictionary<int, Tab_XingHunZhuanJingBase> zhuanJingData = DataInstance<Tab_XingHunZhuanJingBase>.Instance.GetData();
        var enumerator = zhuanJingData.GetEnumerator();
        int redCount = 0;//普通未满级
        int redCountS = 0;//天赋可以升级
        while (enumerator.MoveNext())
        {
            if (enumerator.Current.Value.MenPai > 0 && enumerator.Current.Value.MenPai != sect) continue;
            int level = GameManager.gameManager.PlayerDataPool.XingHunData.GetZhuanJingLvl(enumerator.Current.Value.ID);
            if (enumerator.Current.Value.Position < 16)
            {
                if (level < enumerator.Current.Value.MaxLevel)
                {
                    redCount++;
                }
            }
            else
            {
                // The same total-level cost row is used for every high-position row.
                int cost = GameManager.gameManager.PlayerDataPool.XingHunData.GetTotalZhuanJingLevel();
                Tab_XingHunZhuanJingLevelUp costLvl =
                     DataInstance<Tab_XingHunZhuanJingLevelUp>.Instance.GetDataById(cost);
                bool bIsLimit = XingHunData.CheckLastSkillLimit(enumerator.Current.Value);
                if (bIsLimit)
                {
                    // The check is strictly greater, so points equal to the cost are enough for
                    // UpdateCost but do not count here.
                    if (level < enumerator.Current.Value.MaxLevel && costLvl != null && GameManager.gameManager.PlayerDataPool.XingHunData.ZhuanJingPoint > costLvl.MoneyCost)
                    {
                        redCountS++;
                    }
                }
            }
        }
        enumerator.Dispose();
        // The marker is shown only when every low-position row is maxed and at least one
        // high-position row can be upgraded.
        if (redCount == 0 && redCountS > 0)
            m_bIsDowmRedPoint = true;
        else
            m_bIsDowmRedPoint = false;
        m_DownRedPoint.SetActive(m_bIsDowmRedPoint);
    }
    public void LastBtnOnClick()
    {
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        // Highlights this tab and dims the other by swapping both the shown sprite and the
        // button's normal sprite.
        m_LastBtn.spriteName = "StarSoul_30";
        m_LastBtn.GetComponent<UIButton>().normalSprite = "StarSoul_30";
        m_NextBtn.spriteName = "StarSoul_29";
        m_NextBtn.GetComponent<UIButton>().normalSprite = "StarSoul_29";
        if (m_LastRoot != null)
        {
            m_LastPanel.SetActive(true);
            // A pending ShowXingHunZhuanJingId selects the matching item on this page. The id is
            // then reset to -1 so the jump happens only once. With no pending id, the first slot
            // is clicked, which needs the list to have at least one child.
            if (GameManager.gameManager.PlayerDataPool.ShowXingHunZhuanJingId != -1)
            {
                Tab_XingHunZhuanJingBase tempData = DataInstance<Tab_XingHunZhuanJingBase>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.ShowXingHunZhuanJingId);
                for (int i = 0; i < m_LastRoot.transform.childCount; ++i)
                {
                    if (this.CheckAndAddComp<ZhuanJingItem>(m_LastRoot.transform.GetChild(i).gameObject).ID != -1
                        && this.CheckAndAddComp<ZhuanJingItem>(m_LastRoot.transform.GetChild(i).gameObject).ID == GameManager.gameManager.PlayerDataPool.ShowXingHunZhuanJingId)
                    {
                        this.CheckAndAddComp<ZhuanJingItem>(m_LastRoot.transform.GetChild(i).gameObject).ItemBtnOnClick();
                        break;
                    }
                }
                GameManager.gameManager.PlayerDataPool.ShowXingHunZhuanJingId = -1;
            }
            else
            {
                this.CheckAndAddComp<ZhuanJingItem>(m_LastRoot.transform.GetChild(0).gameObject).ItemBtnOnClick();
            }
        }
        // Before the panel is built, both roots are null, and only the tab sprites change.
        if (m_NextRoot != null)
        {
            m_NextPanel.SetActive(false);
        }
    }

    public void NextBtnOnClick()
    {
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        // Mirrors LastBtnOnClick: it highlights this tab, hides the first page, and selects the
        // pending or first item on the second page.
        m_LastBtn.spriteName = "StarSoul_29";
        m_LastBtn.GetComponent<UIButton>().normalSprite = "StarSoul_29";
        m_NextBtn.spriteName = "StarSoul_30";
        m_NextBtn.GetComponent<UIButton>().normalSprite = "StarSoul_30";
        if (m_LastRoot != null)
        {
            m_LastPanel.SetActive(false);
        }

        if (m_NextRoot != null)
        {
            m_NextPanel.SetActive(true);
            // Clears the pending id after the search even when no item matched, so a stale id is
            // not used again.
            if (GameManager.gameManager.PlayerDataPool.ShowXingHunZhuanJingId != -1)
            {
                Tab_XingHunZhuanJingBase tempData = DataInstance<Tab_XingHunZhuanJingBase>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.ShowXingHunZhuanJingId);
                for (int i = 0; i < m_NextRoot.transform.childCount; ++i)
                {
                    if (this.CheckAndAddComp<ZhuanJingItem>(m_NextRoot.transform.GetChild(i).gameObject).ID != -1
                        && this.CheckAndAddComp<ZhuanJingItem>(m_NextRoot.transform.GetChild(i).gameObject).ID == GameManager.gameManager.PlayerDataPool.ShowXingHunZhuanJingId)
                    {
                        this.CheckAndAddComp<ZhuanJingItem>(m_NextRoot.transform.GetChild(i).gameObject).ItemBtnOnClick();
                        break;
                    }
                }
                GameManager.gameManager.PlayerDataPool.ShowXingHunZhuanJingId = -1;
               
            }
            else
            {
                this.CheckAndAddComp<ZhuanJingItem>(m_NextRoot.transform.GetChild(0).gameObject).ItemBtnOnClick();
            }
        }
    }

    /// <summary>
    /// 重置按钮
    /// </summary>

    public void ResetBtnOnClick()
    {
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        // With a total level of 0, only a tip is shown and no reset is offered.
        if (GameManager.gameManager.PlayerDataPool.XingHunData.GetTotalZhuanJingLevel() == 0)
        {
            MessageTipManager.ShowTips((int)eTextId.eXingHunResetNotUnLevel);
            return;
        }

        // If the player owns item 103053010, the reset UI opens. Otherwise a confirm box shows
        // that item's shop price for one unit, and confirming calls ResetZhuanJingRequest.
        if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(103053010) >0)
        {
            UIManager.ShowUI((int)eUIName.ZhuanJingResetUI);
            return;
        }
        int nCost = ShopHelper.GetItemMoneyCost(103053010, 1);
         string nTitle = StrDictionary.GetSimpleString((int)eTextId.eXingHunResetTitle);
         MessageBoxLogic.OpenOKCancelBox(
        StrDictionary.GetClientDictionaryString("#{1662497}", nCost), 
         nTitle,
         ResetZhuanJingRequest);
    }

    void ResetZhuanJingRequest()
    {
        // The reset itself is handled by XingHunData.
        GameManager.gameManager.PlayerDataPool.XingHunData.ResetZhuaning();
    }
    /// <summary>
    /// 分解按钮
    /// </summary>
    public void FenJieBtnOnClick()
    {
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        // Opens the decompose UI; this panel keeps no state for it.
        UIManager.ShowUI((int)eUIName.ZhuanJingFenJieUI);
    }

    /// <summary>
    /// 升级按钮
    /// </summary>
    public void LevelUpBtnOnClick()
    {
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        // Checks run in order: a node must be selected, it must pass CheckLastSkillLimit, and
        // m_bIsEnough from the last UpdateCost must be true. Each failure shows its own tip.
        if (m_Data == null) return;
        if (!XingHunData.CheckLastSkillLimit(m_Data))
        {
            MessageTipManager.ShowTips((int)eTextId.eXingHunSkillLimt);
            return;
        }
        if (!m_bIsEnough)
        {
            MessageTipManager.ShowTips((int)eTextId.eXingHunLvlNotEnough);
            return;
        }

        // Sends the level-up request for the selected row and refreshes the bottom red point right
        // away from the data pool.
        GameManager.gameManager.PlayerDataPool.XingHunData.ZhuanJingLevelUp(m_Data.ID);
        UpdateDownRedPoint();
    }
    /// <summary>
    /// 帮助按钮
    /// </summary>
    public void HelpBtnOnClick()
    {
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        // Opens a help box built from the help title and help content text ids.
        string nTitle = StrDictionary.GetSimpleString((int)eTextId.eXingHunHelpTitle);
        HelpTipsUI.OpenWaitBox(StrDictionary.GetSimpleString((int)eTextId.eXinHunHelpContent), nTitle);
    }

    public void FullLvlBtnOnClick()
    {
        // Shows the full-level tip.
        MessageTipManager.ShowTips((int)eTextId.eXingHunFullLevel);
    }

    private Tab_XingHunZhuanJingBase GetZhuanJingDataByPosition(int nPosition)
    {
        // Scans every row for this sect. If several share the position, the last one found is
        // returned; if none match, the result is null.
        Tab_XingHunZhuanJingBase param = null;
        int sect = GameManager.gameManager.PlayerDataPool.AttrData.MenPai;
        Dictionary<int, Tab_XingHunZhuanJingBase> zhuanJingData = DataInstance<Tab_XingHunZhuanJingBase>.Instance.GetData();
        var enumerator = zhuanJingData.GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (enumerator.Current.Value.MenPai > 0 && enumerator.Current.Value.MenPai != sect) continue;
            if (enumerator.Current.Value.Position == nPosition)
            {
                param = enumerator.Current.Value;
            }
        }
        enumerator.Dispose();
        return param;
    }
}

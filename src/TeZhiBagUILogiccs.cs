/*
 * Shows the player's trait bag as a scrolling grid filtered by category. Awake wires buttons from
 * the AttributeList, builds a wrap-content helper whose render callback reads m_BagList, and
 * either resets the filter or restores the saved one depending on the stored GUID. Every filter
 * change goes through SetTeZhiSift, which saves the choice to PlayerPreferenceData, updates the
 * label and rebuilds m_BagList by filtering, sorting with TeZhiCompare and chunking into rows of
 * BAG_COLUMNS. The UpdateTeZhiBag listener is added and removed by the hide-UI event handlers, and
 * Dispose removes the registrations made in Awake and the button handlers.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Shark;

/// <summary>
/// 特质背包界面
/// </summary>
public class TeZhiBagUILogiccs : ComponentBase
{
    private UIScrollView m_ScrollView;          //滑动面板
    private UICustomWrapContent m_WrapContent;  //包裹面板
    private UILabel m_SiftName;                 //当前分类显示         
    private GameObject m_Arrow;                 //收缩面板按钮/箭头
    private GameObject m_SiftPanel;             //分类面板
   
    /// <summary>
    /// Drives row recycling; it is created in Awake after InitInspector, so m_WrapContent must
    /// already be resolved by then.
    /// </summary>
    private UIWrapContentHelper m_WrapContentHelper;
    /// <summary>
    /// Items per row; OnRenderWrapContent reads this many children from each row object, so every
    /// row prefab needs at least six item children.
    /// </summary>
    private int BAG_COLUMNS;
    /// <summary>
    /// Total slots shown; divided by BAG_COLUMNS it gives the fixed row count (300 / 6 = 50) passed
    /// to the helper, so the grid always has 50 rows however many items exist.
    /// </summary>
    private int BAG_CAPACITY;

    //背包分行数据
    private List<List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem>> m_BagList;
    /// <summary>
    /// Kept so Dispose can walk the same button list to remove the click handlers.
    /// </summary>
    private AttributeList attrLst;

    /// <summary>
    /// 初始化变量
    /// </summary>
    void InitAttr()
    {
        BAG_COLUMNS = 6;
        BAG_CAPACITY = 300;
        m_BagList = new List<List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem>>();
    }


    /// <summary>
    /// 初始化界面上的节点
    /// </summary>
    void InitInspector()
    {
        // The indexes below must match how the prefab's AttributeList is filled: objects 0-3 are
        // scroll view, wrap content, arrow and filter panel, label 0 is the filter name, and
        // buttons 0-6 are close, open filter panel, then four, three, two, one and all.
        AttributeList attrController = rootTransform.GetComponent<AttributeList>();
        attrLst = attrController;
        List<GameObject> lstGameObjs = attrController.m_lstGameObj;
        m_ScrollView = lstGameObjs[0].GetComponent<UIScrollView>();
        m_WrapContent = lstGameObjs[1].GetComponent<UICustomWrapContent>();
        m_Arrow = lstGameObjs[2];
        m_SiftPanel = lstGameObjs[3];
        m_SiftName = attrController.m_lstLabel[0];

        List<UIButton> lstButton = attrController.m_lstUIButton;
        ixlavo.hotfix.Utils.RegistButtonOnClickEnvent(lstButton[0], CloseUIBtnOnClick);
        ixlavo.hotfix.Utils.RegistButtonOnClickEnvent(lstButton[1], ShowSfitPanel);
        ixlavo.hotfix.Utils.RegistButtonOnClickEnvent(lstButton[2], FourBtnOnClick);
        ixlavo.hotfix.Utils.RegistButtonOnClickEnvent(lstButton[3], ThreeBtnOnClick);
        ixlavo.hotfix.Utils.RegistButtonOnClickEnvent(lstButton[4], TwoBtnOnClick);
        ixlavo.hotfix.Utils.RegistButtonOnClickEnvent(lstButton[5], OneBtnOnClick);
        ixlavo.hotfix.Utils.RegistButtonOnClickEnvent(lstButton[6], AllBtnOnClicl);

        // Runs after m_WrapContent is set, since it walks that object's children.
        InitTransform();
    }

    public override void Awake()
    {
        InitAttr();
        InitInspector();

        m_WrapContentHelper = UIWrapContentHelper.Create(m_WrapContent);
        m_WrapContentHelper.OnRenderEvent = OnRenderWrapContent;

        //初始化筛选状态
        if (PlayerPreferenceData.LastGuid != Singleton<ObjManager>.Instance.MainPlayer.GUID)
        {
            PlayerPreferenceData.TeZhiSift = 0;
            SetTeZhiSift(ETeZhiSiftType.Type_All);
        }
        else
        {
            SetTeZhiSift((ETeZhiSiftType)PlayerPreferenceData.TeZhiSift);
        }

        //界面不可见时管理数据，开启背包时需要
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.MsgOP_Beg_Hide_UI, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.MsgOP_End_Hide_UI, HandleOnDisable);
    }
    /// <summary>
    /// 为背包中的Item绑定脚本
    /// </summary>
    void InitTransform()
    {
        //初始化包裹
        if (m_WrapContent != null)
        {
            // Adds TeZhiItemCtrl to every cell ahead of time, two levels deep: rows, then the
            // cells in each row.
            for (int i = 0; i < m_WrapContent.transform.childCount; i++)
            {
                Transform rowTransform = m_WrapContent.transform.GetChild(i);

                for (int j = 0; j < rowTransform.childCount; j++)
                {
                    var itemObj = rowTransform.GetChild(j).gameObject;// 提取物体
                    CheckAndAddComp<TeZhiItemCtrl>(itemObj);
                }
            }
        }
    }


    void HandleOnEnable(string str)
    {   
        // Events carry a UI object name; handling goes on only when IsEqualObjName accepts it, so
        // messages for other panels are ignored.
        if (!IsEqualObjName(str))
        {
            return;
        }

        // Resets the view to the all filter each time, which also closes the filter panel.
        AllBtnOnClicl();
        CEventManager.Instance.RegisterEvent(EEventType.UpdateTeZhiBag, UpdateTeZhiBag);
    }

    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateTeZhiBag, UpdateTeZhiBag);
    }

    public override void Dispose()
    {
        // Runs the disable path with the own name so the UpdateTeZhiBag listener is removed even
        // if no hide event arrived.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.MsgOP_Beg_Hide_UI, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.MsgOP_End_Hide_UI, HandleOnDisable);
        m_ScrollView = null;
        m_WrapContent = null;
        m_Arrow = null;
        m_SiftPanel = null;
        m_SiftName = null;
        // Relies on attrLst set in InitInspector; clears the handler on every listed button.
        for (int i = 0; i < attrLst.m_lstUIButton.Count; i++)
        {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(attrLst.m_lstUIButton[i]);
        }
    }

    /// <summary>
    /// 更新特质背包
    /// </summary>
    void UpdateTeZhiBag()
    {
        // Re-applies the stored filter so the rebuilt grid keeps the current category after the
        // bag data changes.
        SetTeZhiSift((ETeZhiSiftType)PlayerPreferenceData.TeZhiSift);
    }

    /// <summary>
    /// 包裹翻页回调函数
    /// </summary>
    void OnRenderWrapContent(GameObject vObj, int nIndex)
    {
        // nIndex is the data row the helper wants drawn into the recycled row object vObj.
        if(vObj == null)
        {
            return;
        }

        // Rows past the filled data (index 3 when 14 items give rows 0-2) take the else branch and
        // show six empty cells, since the helper asks for all 50 rows.
        if(nIndex < m_BagList.Count)
        {
            vObj.SetActive(true);

            List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem> m_BagRow = m_BagList[nIndex];
            for (int j = 0; j < BAG_COLUMNS; j++)
            {
                var itemObj = vObj.transform.GetChild(j).gameObject;
                itemObj.SetActive(true);

                // The last row may be partial; cells past its count are cleared with null data.
                if (j < m_BagRow.Count)
                {
                    var _Data = m_BagRow[j];
                    if(_Data != null)
                    {
                        CheckAndAddComp<TeZhiItemCtrl>(itemObj).ChangeItem(_Data, true, true);
                        CheckAndAddComp<TeZhiItemCtrl>(itemObj).SetCommonBtn();
                    }
                }
                else
                {
                    CheckAndAddComp<TeZhiItemCtrl>(itemObj).ChangeItem(null, false, false);
                }
            }
        }
        else
        {
            vObj.SetActive(true);

            for (int j = 0; j < BAG_COLUMNS; j++)
            {
                var itemObj = vObj.transform.GetChild(j).gameObject;
                itemObj.SetActive(true);

                CheckAndAddComp<TeZhiItemCtrl>(itemObj).ChangeItem(null, false, false);
            }
        }
    }

    /// <summary>
    /// 根据类型刷新当前背包
    /// </summary>
    void RefreshTeZhiBagBySift(ETeZhiSiftType eType)
    {
        // Collects, from the player's whole trait bag, the items whose table row exists and whose
        // Component matches the filter.
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem> CurTeziList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem>();

        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem> TeZhiBagList = GameManager.gameManager.PlayerDataPool.XingHunData.TeZhiBagList;
        for (int i = 0; i < TeZhiBagList.Count; i++)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem smdData = TeZhiBagList[i];
            Tab_XingHunItemBase TabData = DataInstance<Tab_XingHunItemBase>.Instance.GetDataById(smdData.Id);
            // Items with no Tab_XingHunItemBase row are skipped under every filter, so
            // TeZhiCompare only receives items that have one.
            if (TabData == null)
            {
                continue;
            }

            switch (eType)
            {
                case ETeZhiSiftType.Type_All:
                    {
                        // The all filter still drops Component 0 entries; each other filter keeps
                        // only Component 1, 2, 3 or 4 respectively.
                        if (TabData.Component == 0)
                        {
                            // In C# a continue inside a switch applies to the enclosing for loop,
                            // so it moves on to the next item.
                            continue;
                        }
                        CurTeziList.Add(smdData);
                    }
                    break;
                case ETeZhiSiftType.Type_One:
                    {
                        if (TabData.Component != 1)
                        {
                            continue;
                        }
                        CurTeziList.Add(smdData);
                    }
                    break;
                case ETeZhiSiftType.Type_Two:
                    {
                        if (TabData.Component != 2)
                        {
                            continue;
                        }
                        CurTeziList.Add(smdData);
                    }
                    break;
                case ETeZhiSiftType.Type_Three:
                    {
                        if (TabData.Component != 3)
                        {
                            continue;
                        }
                        CurTeziList.Add(smdData);
                    }
                    break;
                case ETeZhiSiftType.Type_Four:
                    {
                        if (TabData.Component != 4)
                        {
                            continue;
                        }
                        CurTeziList.Add(smdData);
                    }
                    break;

            }
        }
        // Sorts better items first, then by quality, then by component.
        TeZhiCompare compare = new TeZhiCompare();
        CurTeziList.Sort(compare.Compare);

        m_BagList.Clear();
        // Splits into full rows plus a remainder: 14 items give nRow = 2 and nCount = 2, so the
        // rows hold items 0-5, 6-11 and 12-13.
        int nRow = (CurTeziList.Count)/BAG_COLUMNS;
        int nCount = (CurTeziList.Count) % BAG_COLUMNS;
        for (int i = 0; i < nRow; i++)
        {
            List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem> TempList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem>();
            for (int j = 0; j < BAG_COLUMNS; j++)
            {
                TempList.Add(CurTeziList[i * BAG_COLUMNS + j]);
            }
            m_BagList.Add(TempList);
        }

        if (nCount > 0)
        {
            List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem> TempList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem>();
            for (int j = 0; j < nCount; j++)
            {
                TempList.Add(CurTeziList[nRow * BAG_COLUMNS + j]);
            }
            m_BagList.Add(TempList);
        }

        // The scroll returns to the top before the fixed 50-row refresh redraws each row through
        // OnRenderWrapContent.
        m_WrapContentHelper.ResetScroll();
        m_WrapContentHelper.Refresh(BAG_CAPACITY/BAG_COLUMNS);
    }

    /// <summary>
    /// 刷新类型
    /// </summary>
    void SetTeZhiSift(ETeZhiSiftType eType)
    {
        // Saved first so UpdateTeZhiBag and the next Awake reuse the same filter.
        PlayerPreferenceData.TeZhiSift = (int)eType;
        SetSiftName(eType);
        RefreshTeZhiBagBySift(eType);
    }

    /// <summary>
    /// 设置类型文字
    /// </summary>
    void SetSiftName(ETeZhiSiftType eType)
    {
        // Each category shows its own dictionary string; a value outside the enum leaves the label
        // unchanged.
        switch (eType)
        {
            case ETeZhiSiftType.Type_All:
                m_SiftName.text = StrDictionary.GetSimpleString(1662478);
                break;
            case ETeZhiSiftType.Type_One:
                m_SiftName.text = StrDictionary.GetSimpleString(1662479);
                break;
            case ETeZhiSiftType.Type_Two:
                m_SiftName.text = StrDictionary.GetSimpleString(1662480);
                break;
            case ETeZhiSiftType.Type_Three:
                m_SiftName.text = StrDictionary.GetSimpleString(1662481);
                break;
            case ETeZhiSiftType.Type_Four:
                m_SiftName.text = StrDictionary.GetSimpleString(1662482);
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// 收缩面板点击回调函数
    /// </summary>
    public void ShowSfitPanel()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        m_SiftPanel.SetActive(true);
        // Rotation 0 marks the open state; CloseSfitPanel sets 180 on the z axis.
        m_Arrow.transform.localRotation = Quaternion.Euler(0, 0, 0);
    }


    /// <summary>
    /// 关闭分类面板
    /// </summary>
    public void CloseSfitPanel()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        m_SiftPanel.SetActive(false);
        m_Arrow.transform.localRotation = Quaternion.Euler(0, 0, 180);
    }

    /// <summary>
    /// 点击全部按钮回调函数
    /// </summary>
    public void AllBtnOnClicl()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        SetTeZhiSift(ETeZhiSiftType.Type_All);
        CloseSfitPanel();
    }

    /// <summary>
    /// 点击第一个分类按钮回调函数
    /// </summary>
    public void OneBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        SetTeZhiSift(ETeZhiSiftType.Type_One);
        CloseSfitPanel();
    }

    /// <summary>
    /// 点击第二个分类按钮回调函数
    /// </summary>
    public void TwoBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        SetTeZhiSift(ETeZhiSiftType.Type_Two);
        CloseSfitPanel();
    }

    /// <summary>
    /// 点击第三个分类按钮回调函数
    /// </summary>
    public void ThreeBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        SetTeZhiSift(ETeZhiSiftType.Type_Three);
        CloseSfitPanel();
    }

    /// <summary>
    /// 点击第四个分类按钮回调函数
    /// </summary>
    public void FourBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        SetTeZhiSift(ETeZhiSiftType.Type_Four);
        CloseSfitPanel();
    }

    /// <summary>
    /// 点击关闭按钮回调函数
    /// </summary>
    public void CloseUIBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        // Closes the whole bag window by its EUIID.
        UIManager.CloseUI(EUIID.TeZhiBag);
    }
 
    /// <summary>
    /// Orders items so those for which IsBetter is true come first; within each group higher
    /// Quality comes first (qualities 5 for y and 3 for x give 5 - 3 = 2, so y sorts first), then
    /// lower Component; ties return 0, and List.Sort is not stable, so tied items can come out in
    /// any order.
    /// </summary>
    class TeZhiCompare : IComparer<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem>
    {
        public int Compare(GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem x, GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem y)
        {
            Tab_XingHunItemBase xData = DataInstance<Tab_XingHunItemBase>.Instance.GetDataById(x.Id);
            Tab_XingHunItemBase yData = DataInstance<Tab_XingHunItemBase>.Instance.GetDataById(y.Id);

            bool isXBetter = GameManager.gameManager.PlayerDataPool.XingHunData.IsBetter(x.Id);
            bool isYBetter = GameManager.gameManager.PlayerDataPool.XingHunData.IsBetter(y.Id);
            if (isXBetter)
            {
                if (!isYBetter)
                {
                    return -1;
                }
                else
                {
                    if (xData.Quality != yData.Quality)
                    {
                        return yData.Quality - xData.Quality;
                    }
                    else
                    {
                        if (xData.Component != yData.Component)
                        {
                            return xData.Component - yData.Component;
                        }
                        else
                        {
                            return 0;
                        }
                    }
                }
            }
            else
            {
                if (isYBetter)
                {
                    return 1;
                }
                else
                {
                    if (xData.Quality != yData.Quality)
                    {
                        return yData.Quality - xData.Quality;
                    }
                    else
                    {
                        if (xData.Component != yData.Component)
                        {
                            return xData.Component - yData.Component;
                        }
                        else
                        {
                            return 0;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 特质分类
    /// </summary>
    private enum ETeZhiSiftType
    {
        /// <summary>
        /// Stored as an int in PlayerPreferenceData.TeZhiSift and cast back; values 1-4 equal the
        /// Component numbers their filters match.
        /// </summary>
        Type_All = 0,
        Type_One = 1,
        Type_Two = 2,
        Type_Three = 3,
        Type_Four = 4,
    }
}

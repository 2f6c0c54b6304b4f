/*
 * Runs the decompose window for the player's special-skill items: it lists the whole bag and lets
 * the player choose items to break down. Awake restores the saved sift choice, and
 * RefreshTeZhiBagBySift then sorts the shared bag list, splits it into rows for the wrap content
 * and preselects items that match the sift. m_CacheList holds the selection. Item cells change it
 * through the SELECT_TEZHI_FENJIE_ITEM event, which is subscribed only while this UI is enabled,
 * and UpdateFenJiePoint turns it into the total shown and the decompose button state. The
 * decompose button sends the selected Guids to XingHunData and closes the window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Shark;
using ProtoBuf;

using SMDTeZhiItem = Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem;

public class TeZhiFenJieUILogic : ComponentBase
{
    /// <summary>
    /// Sift choices. The value is saved as an int in PlayerPreferenceData.TeZhiFenJieSift and cast
    /// back in Awake, so reordering members changes what a saved choice means.
    /// </summary>
    enum EFenJieSiftType
    {
        Type_All,
        Type_Blue,
        Type_Purple,
        Type_Orange,
        Type_Red,
        Type_Gold
    }

    #region 变量及初始化

    private int BAG_COLUMNS;                                                        // 每行的物品格子数
    private int BAG_CAPACITY;                                                       // 包裹容量

    private UIScrollView m_ScrollView = null;                                       // 滚动窗口
    private UICustomWrapContent m_WrapContent = null;                               // 滚动窗口

    private UILabel m_SiftName;                                                     // 筛选标签
    private GameObject m_Arrow;                                                     // 箭头
    private GameObject m_SiftPanel;                                                 // 筛选面板

    private UILabel m_FenJiePoint;                                                  // 道具数量
    private UIButton m_FenJieBtn;                                                   // 分解按钮

    private UIWrapContentHelper m_WrapContentHelper;
    /// <summary>
    /// The bag split into rows of BAG_COLUMNS items, rebuilt on every sift; wrap content row n
    /// draws m_BagList[n].
    /// </summary>
    private List<List<SMDTeZhiItem>> m_BagList;
    /// <summary>
    /// Filled by the sift rules, then changed one item at a time by SelectTeZhiFenJieItem; its
    /// Guids are what the decompose button sends.
    /// </summary>
    private List<SMDTeZhiItem> m_CacheList;                                         // 分解选择缓存

    private AttributeList attrlist;
    /// <summary>
    /// Must run before anything that refreshes, since RefreshTeZhiBagBySift divides by BAG_COLUMNS
    /// and fills these lists; 300 / 6 gives the 50 rows the wrap content is told to draw.
    /// </summary>
    void InitAttr()
    {
        BAG_COLUMNS = 6;                                                // 每行的物品格子数
        BAG_CAPACITY = 300;                                             // 包裹容量
        m_BagList = new List<List<SMDTeZhiItem>>();
        m_CacheList = new List<SMDTeZhiItem>();
    }

    /// <summary>
    /// Reads widgets by fixed index from the AttributeList on the root. Button order is 0
    /// decompose, 1 close, 2 red, 3 orange, 4 purple, 5 blue, 6 all and 7 open sift panel, so the
    /// prefab's list must keep this order.
    /// </summary>
    void InitInspector()
    {
        attrlist = rootTransform.GetComponent<AttributeList>();
        List<GameObject> gameObjList = attrlist.m_lstGameObj;
        m_ScrollView = gameObjList[0].GetComponent<UIScrollView>();
        m_WrapContent = gameObjList[1].GetComponent<UICustomWrapContent>();
        m_Arrow = gameObjList[2];
        m_SiftPanel = gameObjList[3];
        m_SiftName = attrlist.m_lstLabel[0];
        m_FenJiePoint = attrlist.m_lstLabel[1];
        List<UIButton> btnList = attrlist.m_lstUIButton;
        m_FenJieBtn = btnList[0];
        ixlavo.hotfix.Utils.RegistButtonOnClickEnvent(m_FenJieBtn, new EventDelegate.Callback(FenJieBtnOnClick));
        ixlavo.hotfix.Utils.RegistButtonOnClickEnvent(btnList[1], new EventDelegate.Callback(CloseBtnOnClick));
        ixlavo.hotfix.Utils.RegistButtonOnClickEnvent(btnList[2], new EventDelegate.Callback(RedBtnOnClick));
        ixlavo.hotfix.Utils.RegistButtonOnClickEnvent(btnList[3], new EventDelegate.Callback(OrangeBtnOnClick));
        ixlavo.hotfix.Utils.RegistButtonOnClickEnvent(btnList[4], new EventDelegate.Callback(PurpleBtnOnClick));
        ixlavo.hotfix.Utils.RegistButtonOnClickEnvent(btnList[5], new EventDelegate.Callback(BlueBtnOnClick));
        ixlavo.hotfix.Utils.RegistButtonOnClickEnvent(btnList[6], new EventDelegate.Callback(AllBtnOnClicl));
        ixlavo.hotfix.Utils.RegistButtonOnClickEnvent(btnList[7], new EventDelegate.Callback(ShowSfitPanel));

        InitTransform();
    }

    /// <summary>
    /// InitInspector must run before the wrap helper is created and before SetTeZhiSift, because
    /// the refresh and UpdateFenJiePoint use m_WrapContentHelper, m_SiftName and m_FenJieBtn.
    /// </summary>
    public override void Awake()
    {
        InitAttr();
        InitInspector();

        m_WrapContentHelper = UIWrapContentHelper.Create(m_WrapContent);
        m_WrapContentHelper.OnRenderEvent = OnRenderWrapContent;

        // 上次登陆的玩家不是当前玩家，将筛选类型设置为默认值
        if (PlayerPreferenceData.LastGuid != Singleton<ObjManager>.Instance.MainPlayer.GUID)
        {
            PlayerPreferenceData.TeZhiFenJieSift = (int)EFenJieSiftType.Type_All;
            // Passing true as bIsDefault makes the first fill skip items that IsBetter reports;
            // menu clicks pass false and preselect every matching item.
            SetTeZhiSift(EFenJieSiftType.Type_All, true);
        }
        else 
        {
            SetTeZhiSift((EFenJieSiftType)PlayerPreferenceData.TeZhiFenJieSift, true);
        }

        // Refresh rebuilt m_CacheList, so the point label and button state are recomputed from it
        // here.
        UpdateFenJiePoint();

        // Registers the selection listener at once for this root, and the UIONENABLE and
        // UIONDISABLE listeners then add or remove it as the window is shown or hidden.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UIONENABLE, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UIONDISABLE, HandleOnDisable);
    }

    /// <summary>
    /// Puts a TeZhiItemCtrl on every cell (each child of each row under the wrap content) before
    /// any row is rendered.
    /// </summary>
    private void InitTransform()
    {
        if (m_WrapContent != null)
        {
            for (int i = 0; i < m_WrapContent.transform.childCount; ++i)
            {
                Transform child = m_WrapContent.transform.GetChild(i);
                for (int j = 0; j < child.childCount; ++j)
                {
                    GameObject g = child.GetChild(j).gameObject;
                    CheckAndAddComp<TeZhiItemCtrl>(g, true, null);
                }
            }
        }
    }

    /// <summary>
    /// The events carry a UI object name; only a match with this root's name acts, so other windows
    /// opening do not change the subscription.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (IsEqualObjName(str))
        {
            CEventManager.Instance.RegisterEvent<SMDTeZhiItem, bool>(EEventType.SELECT_TEZHI_FENJIE_ITEM, SelectTeZhiFenJieItem);
        }
    }

    private void HandleOnDisable(string str)
    {
        if (IsEqualObjName(str))
        {
            CEventManager.Instance.UnRegisterEvent<SMDTeZhiItem, bool>(EEventType.SELECT_TEZHI_FENJIE_ITEM, SelectTeZhiFenJieItem);
        }
    }

    /// <summary>
    /// Removes the selection listener the same way a disable would, then the enable and disable
    /// listeners that Awake added.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIONENABLE, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIONDISABLE, HandleOnDisable);

        m_ScrollView = null;
        m_WrapContent = null;
        m_Arrow = null;
        m_SiftPanel = null;

        m_SiftName = null;
        m_FenJiePoint = null;
        m_FenJieBtn = null;

        for (int i = 1; i < attrlist.m_lstUIButton.Count; i++)
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(attrlist.m_lstUIButton[i]);
    }

    #endregion

    /// <summary>
    /// Linear search of the selection by Guid, used to draw each cell's selected mark; for n
    /// selected items this costs n steps per visible cell.
    /// </summary>
    private bool IsContains(long lGuid)
    {
        for (int i = 0; i < m_CacheList.Count; i++)
        {
            if (m_CacheList[i].Guid == lGuid)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Callback from UIWrapContentHelper for each visible row object. Every row object needs at
    /// least BAG_COLUMNS children, since each index up to BAG_COLUMNS - 1 is fetched.
    /// </summary>
    private void OnRenderWrapContent(GameObject vObj, int nIndex)
    {
        if (vObj == null)
        {
            return;
        }

        // Indexes past the last bag row still draw a full row of empty cells, so all BAG_CAPACITY
        // / BAG_COLUMNS rows look like bag slots.
        if (nIndex < m_BagList.Count)
        {
            vObj.SetActive(true);
            // 设置行物品
            List<SMDTeZhiItem> rowBagList = m_BagList[nIndex];
            for (int i = 0; i < BAG_COLUMNS; i++)
            {
                GameObject go = vObj.transform.GetChild(i).gameObject;
                go.SetActive(true);

                // A short last row clears its remaining cells. With 14 items the third row holds
                // 2, and cells 2 to 5 get ChangeItem(null).
                if (i < rowBagList.Count)
                {
                    SMDTeZhiItem item = rowBagList[i];
                    if (item != null)
                    {
						CheckAndAddComp<TeZhiItemCtrl>(go, true, null).ChangeItem(item, true, false);
                        CheckAndAddComp<TeZhiItemCtrl>(go, true, null).SetFenJieBtn();
                        //设置选中状态
                        if (IsContains(item.Guid))
                            CheckAndAddComp<TeZhiItemCtrl>(go, true, null).SetSelect(true);
                        else
                            CheckAndAddComp<TeZhiItemCtrl>(go, true, null).SetSelect(false);
                    }
                }
                else
                {
					CheckAndAddComp<TeZhiItemCtrl>(go, true, null).ChangeItem(null, false, false);
                }
            }
        }
        else
        {
            // 设置空行
            vObj.SetActive(true);
            for (int i = 0; i < BAG_COLUMNS; i++)
            {
                GameObject go =  vObj.transform.GetChild(i).gameObject;
                go.SetActive(true);
				CheckAndAddComp<TeZhiItemCtrl>(go, true, null).ChangeItem(null, false, false);
            }

            
        }
    }

    /// <summary>
    /// Sorts the live TeZhiBagList from XingHunData in place, so its order changes for every other
    /// reader too. The sift decides only which items start selected, while every bag item is still
    /// drawn in the rows.
    /// </summary>
    private void RefreshTeZhiBagBySift(EFenJieSiftType eType, bool bIsDefault)
    {
        List<SMDTeZhiItem> bag = GameManager.gameManager.PlayerDataPool.XingHunData.TeZhiBagList;

        FenJieCompare comparer = new FenJieCompare();
        bag.Sort(comparer);

        //筛选
        m_CacheList.Clear();
        m_BagList.Clear();
        int TotalRow;
        int LastRowNum;

        for (int i = 0; i < bag.Count; i++)
        {
            SMDTeZhiItem item = bag[i];
            Tab_XingHunItemBase data = DataInstance<Tab_XingHunItemBase>.Instance.GetDataById(item.Id);
            // Items with no table row are left out of the selection but still appear in the grid
            // below, which is built from the full bag.
            if (data == null)
            {
                continue;
            }

            // Items with Component 0 are always preselected. Every case below then skips them with
            // continue, so they are added only once.
            if (data.Component == 0)
            {
                m_CacheList.Add(item);
            }

            switch (eType)
            {
                // With bIsDefault, an item is preselected only when IsBetter returns false for its
                // Id; without it, every item that passes the filter is preselected.
                case EFenJieSiftType.Type_All:
                    {
                        if (data.Component == 0)
                        {
                            continue;
                        }

                        if (bIsDefault)
                        {
                            if (!GameManager.gameManager.PlayerDataPool.XingHunData.IsBetter(item.Id))
                            {
                                m_CacheList.Add(item);
                            }
                        }
                        else
                        {
                            m_CacheList.Add(item);
                        }
                        
                        break;
                    }
                // Each colour case keeps items at or below a quality limit: Blue up to 2, Purple
                // 3, Orange 4, Red 5. For example, a quality 4 item is preselected under Orange
                // and Red but not under Purple.
                case EFenJieSiftType.Type_Blue:
                    {
                        if (data.Quality > 2 || data.Component == 0)
                        {
                            continue;
                        }

                        if (bIsDefault)
                        {
                            if (!GameManager.gameManager.PlayerDataPool.XingHunData.IsBetter(item.Id))
                            {
                                m_CacheList.Add(item);
                            }
                        }
                        else
                        {
                            m_CacheList.Add(item);
                        }

                        break;
                    }
                case EFenJieSiftType.Type_Purple:
                    {
                        if (data.Quality > 3 || data.Component == 0)
                        {
                            continue;
                        }

                        if (bIsDefault)
                        {
                            if (!GameManager.gameManager.PlayerDataPool.XingHunData.IsBetter(item.Id))
                            {
                                m_CacheList.Add(item);
                            }
                        }
                        else
                        {
                            m_CacheList.Add(item);
                        }

                        break;
                    }
                case EFenJieSiftType.Type_Orange:
                    {
                        if (data.Quality > 4 || data.Component == 0)
                        {
                            continue;
                        }

                        if (bIsDefault)
                        {
                            if (!GameManager.gameManager.PlayerDataPool.XingHunData.IsBetter(item.Id))
                            {
                                m_CacheList.Add(item);
                            }
                        }
                        else
                        {
                            m_CacheList.Add(item);
                        }

                        break;
                    }
                case EFenJieSiftType.Type_Red:
                    {
                        if (data.Quality > 5 || data.Component == 0)
                        {
                            continue;
                        }

                        if (bIsDefault)
                        {
                            if (!GameManager.gameManager.PlayerDataPool.XingHunData.IsBetter(item.Id))
                            {
                                m_CacheList.Add(item); 
                            }
                            
                        }
                        else
                        {
                            m_CacheList.Add(item);
                        }


                        break;
                    }
            }
        }

        // Row split example: 14 items with 6 columns give TotalRow 2 and LastRowNum 2, so there
        // are two full rows and one row of two.
        TotalRow = bag.Count / BAG_COLUMNS;
        LastRowNum = bag.Count % BAG_COLUMNS;
        for (int i = 0; i < TotalRow; i++)
        {
            List<SMDTeZhiItem> rowList = new List<SMDTeZhiItem>();
            for (int j = 0; j < BAG_COLUMNS; j++)
            {
                rowList.Add(bag[i * BAG_COLUMNS + j]);
            }
            m_BagList.Add(rowList);
        }

        if (LastRowNum > 0)
        {
            List<SMDTeZhiItem> rowList = new List<SMDTeZhiItem>();
            for (int i = 0; i < LastRowNum; i++)
            {
                rowList.Add(bag[TotalRow * BAG_COLUMNS + i]);
            }
            m_BagList.Add(rowList);
        }

        // The scroll is reset before the refresh so a new sift always starts at the top. The
        // refresh asks for 50 rows, not m_BagList.Count, and the extra rows are drawn empty.
        m_WrapContentHelper.ResetScroll();
        m_WrapContentHelper.Refresh(BAG_CAPACITY / BAG_COLUMNS);
    }

    /// <summary>
    /// Called through SELECT_TEZHI_FENJIE_ITEM by item cells. Adding appends with no duplicate
    /// check, and removing drops only the first entry with the same Guid.
    /// </summary>
    private void SelectTeZhiFenJieItem(SMDTeZhiItem vItem, bool bIsAdd)
    {
        if (bIsAdd)
        {
            m_CacheList.Add(vItem);
        }
        else 
        {
            for (int i = 0; i < m_CacheList.Count; i++)
            {
                if (m_CacheList[i].Guid == vItem.Guid)
                {
                    m_CacheList.RemoveAt(i);
                    break;
                }
            }
        }

        UpdateFenJiePoint();
    }

    /// <summary>
    /// Sums the table Exp of every selected item, skipping Ids with no row. A total of 0 or less
    /// disables the decompose button and shows its disabled sprite.
    /// </summary>
    public void UpdateFenJiePoint()
    {
        int nTotal = 0;
        for (int i = 0; i < m_CacheList.Count; i++)
        {
            Tab_XingHunItemBase item = DataInstance<Tab_XingHunItemBase>.Instance.GetDataById(m_CacheList[i].Id);
            if (item != null)
            {
                nTotal += item.Exp;
            }
        }

        if (nTotal <= 0)
        {
            m_FenJieBtn.isEnabled = false;
            m_FenJieBtn.normalSprite = "1_public_btne_0";
            m_FenJieBtn.disabledSprite = "1_public_btne_0";
        }
        else
        {
            m_FenJieBtn.isEnabled = true;

            m_FenJieBtn.normalSprite = "1_public_btne_1";
            m_FenJieBtn.disabledSprite = "1_public_btne_1";
        }

        m_FenJiePoint.text = nTotal.ToString();
    }

    /// <summary>
    /// Saves the choice before refreshing, so the next Awake for the same player restores it.
    /// </summary>
    private void SetTeZhiSift(EFenJieSiftType eType, bool bIsDefault)
    {
        //更新筛选本地数据
        PlayerPreferenceData.TeZhiFenJieSift = (int)eType;
        SetSiftName(eType);
        RefreshTeZhiBagBySift(eType, bIsDefault);
    }

    /// <summary>
    /// Label text comes from StrDictionary ids; an enum value with no case leaves the previous
    /// label in place.
    /// </summary>
    private void SetSiftName(EFenJieSiftType eType)
    {
        switch (eType)
        {
            case EFenJieSiftType.Type_All:
                m_SiftName.text = StrDictionary.GetSimpleString(1662486);
                break;
            case EFenJieSiftType.Type_Blue:
                m_SiftName.text = StrDictionary.GetSimpleString(1662487);
                break;
            case EFenJieSiftType.Type_Purple:
                m_SiftName.text = StrDictionary.GetSimpleString(1662488);
                break;
            case EFenJieSiftType.Type_Orange:
                m_SiftName.text = StrDictionary.GetSimpleString(1662384);
                break;
            case EFenJieSiftType.Type_Red:
                m_SiftName.text = StrDictionary.GetSimpleString(1662383);
                break;
        }
    }

    public void ShowSfitPanel()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);

        m_SiftPanel.SetActive(true);

        // The arrow is rotated to 0 degrees while the panel is open and to 180 degrees when
        // CloseSfitPanel hides it.
        m_Arrow.transform.localRotation = Quaternion.Euler(0, 0, 0);
    }

    public void CloseSfitPanel()
    {
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);

        m_SiftPanel.SetActive(false);

        m_Arrow.transform.localRotation = Quaternion.Euler(0, 0, 180);
    }

    public void AllBtnOnClicl()
    {
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);

        // Every sift button follows the same order: apply the sift, hide the panel, then recompute
        // points from the rebuilt selection.
        SetTeZhiSift(EFenJieSiftType.Type_All, false);
        CloseSfitPanel();

        UpdateFenJiePoint();
    }

    public void BlueBtnOnClick()
    {
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);

        SetTeZhiSift(EFenJieSiftType.Type_Blue, false);
        CloseSfitPanel();

        UpdateFenJiePoint();
    }

    public void PurpleBtnOnClick()
    {
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);

        SetTeZhiSift(EFenJieSiftType.Type_Purple, false);
        CloseSfitPanel();

        UpdateFenJiePoint();
    }

    public void OrangeBtnOnClick()
    {
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);

        SetTeZhiSift(EFenJieSiftType.Type_Orange, false);
        CloseSfitPanel();

        UpdateFenJiePoint();
    }

    public void RedBtnOnClick()
    {
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);

        SetTeZhiSift(EFenJieSiftType.Type_Red, false);
        CloseSfitPanel();

        UpdateFenJiePoint();
    }

    public void HelpBtnOnClick()
    {
        string msg = StrDictionary.GetClientDictionaryString("#{1662489}");
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{1662490}"), msg, NGUIText.Alignment.Left);
    }

    /// <summary>
    /// Sends the Guids of every selected item in one DecomposeTeZhiItem call. The window closes
    /// even when nothing is selected.
    /// </summary>
    public void FenJieBtnOnClick()
    {
        //分解所选
        if (m_CacheList.Count > 0)
        {
            List<long> guidlist = new List<long>();
            for (int i = 0; i < m_CacheList.Count; i++)
            {
                guidlist.Add(m_CacheList[i].Guid);
            }

            GameManager.gameManager.PlayerDataPool.XingHunData.DecomposeTeZhiItem(guidlist);
        }

        CloseBtnOnClick();
    }

    public void CloseBtnOnClick()
    {
        // 关闭整个UI
        UIManager.CloseUI(UIInfo.TeZhiFenJieUI);
    }

    /// <summary>
    /// Sorts the bag for display. When both items have a nonzero Component, higher Quality comes
    /// first, then lower Component. Otherwise higher Component comes first, then higher Quality.
    /// For example, x with Component 0 against y with Component 3 gives 3 - 0 = 3, so x sorts after
    /// y.
    /// </summary>
    class FenJieCompare : IComparer<SMDTeZhiItem>
    {
        public int Compare(SMDTeZhiItem x, SMDTeZhiItem y)
        {
            Tab_XingHunItemBase xData = DataInstance<Tab_XingHunItemBase>.Instance.GetDataById(x.Id);
            Tab_XingHunItemBase yData = DataInstance<Tab_XingHunItemBase>.Instance.GetDataById(y.Id);

            if(xData.Component != 0 && yData.Component != 0)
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
            else
            {
                if (xData.Component != yData.Component)
                {
                    return yData.Component - xData.Component;
                }
                else
                {
                    if (xData.Quality != yData.Quality)
                    {
                        return yData.Quality - xData.Quality;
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

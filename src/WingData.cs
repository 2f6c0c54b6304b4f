/*
 * Keeps the player's wing progress: big and small level, experience, the Tab_WingBase row for that
 * level pair, and the worn wing appearance id. It also keeps the owned appearance units in a list
 * and a dictionary that are kept in step. Server replies arrive through Pratise, Break, WingChange
 * and the unit methods. These update state, refresh the cached row when the level changes, and
 * fire UI events. CheckWingBreakBtnHint and CheckUnLockWingBtnHint work out the hint flags those
 * events carry, from table data and backpack item counts.
 */
using System;
using System.Collections.Generic;
using Shark;

public class WingData
{
    /// <summary>
    /// Same units as m_WingDict, in arrival order; AddWingUnit and RemoveWingUnit update both
    /// together.
    /// </summary>
    private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDWingUnit> m_WingList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDWingUnit>();
    private int m_WingId;
    private Dictionary<int, GC_DispatchEventList.GC_SearchFriend_Ret.SMDWingUnit> m_WingDict = new Dictionary<int, GC_DispatchEventList.GC_SearchFriend_Ret.SMDWingUnit>();

    ///<summary>
    /// 领悟的原始经验
    ///</summary>
    public int Exp { get; set; }
    public eWingBigLevel WingBigLevel { get; set; }
    public eWingSmallLevel WingSmallLevel { get; set; }
    /// <summary>
    /// The row for the current level pair, looked up by GetWingDataByLevel; null until a level is
    /// set or when no row matches.
    /// </summary>
    public Tab_WingBase WinBaseData { get; set; }

    public int WingId
    {
        get { return m_WingId; }
        // Every assignment, including the one in InitData, also passes the id to the
        // FittingManager as the wing appearance.
        set
        {
            m_WingId = value;
            Singleton<FittingManager>.Instance.SetEquipId((EFittingType)ETransmogType.ETransmogType_Wing, m_WingId);
        }
    }

    public int SelectedWingId { get; set; }

    /// <summary>
    /// This getter and the three below return -1 while WinBaseData is null.
    /// </summary>
    public int WingPowerMax
    {
        get
        {
            if (null != WinBaseData)
            {
                return WinBaseData.WingPowerMax;
            }

            return -1;
        }
    }

    public int WingPowerRecover
    {
        get
        {
            if (null != WinBaseData)
            {
                return WinBaseData.WingPowerRecover;
            }

            return -1;
        }
    }

    public float WingFlySpeed
    {
        get
        {
            if (null != WinBaseData)
            {
                return WinBaseData.FlySpeed;
            }

            return -1;
        }
    }

    public float WingQuickenFlySpeed
    {
        get
        {
            if (null != WinBaseData)
            {
                return WinBaseData.QuickenFlySpeed;
            }

            return -1;
        }
    }

    /// <summary>
    /// WingId is not touched here, so the FittingManager keeps its last wing.
    /// </summary>
    public void CleanUp()
    {
        Exp = 0;
        WingBigLevel = default(eWingBigLevel);
        WingSmallLevel = default(eWingSmallLevel);
        WinBaseData = null;
        SelectedWingId = -1;

        m_WingDict?.Clear();
        m_WingList?.Clear();
    }

    /// <summary>
    /// Scans every row and returns the first whose StateLevel and FloorLevel match the two enums as
    /// ints, or null when none matches.
    /// </summary>
    public static Tab_WingBase GetWingDataByLevel(eWingBigLevel bigLevel, eWingSmallLevel smallLevel)
    {
        var iter = DataInstance<Tab_WingBase>.Instance.GetData().Values.GetEnumerator();
        while (iter.MoveNext())
        {
            Tab_WingBase wing = iter.Current;
            if (wing.StateLevel == (int)bigLevel
                    && wing.FloorLevel == (int)smallLevel)
            {
                return wing;
            }
        }

        return null;
    }



    public void InitData(eWingBigLevel bigLevel, eWingSmallLevel smallLevel, int exp, int wingId)
    {
        WingBigLevel = bigLevel;
        WingSmallLevel = smallLevel;
        Exp = exp;
        WingId = wingId;

        WinBaseData = WingData.GetWingDataByLevel(bigLevel, smallLevel);
    }

    /// <summary>
    /// The old levels are kept before they are overwritten, so the steps below can tell whether the
    /// level changed.
    /// </summary>
    public void Pratise(int nType, eWingBigLevel bigLevel, eWingSmallLevel smallLevel, int exp, int addExp)
    {
        eWingBigLevel OldBigState = WingBigLevel;
        eWingSmallLevel OldSmallState = WingSmallLevel;

        WingBigLevel = bigLevel;
        WingSmallLevel = smallLevel;
        Exp = exp;

        // For results other than eEvent_Practise, the level-change tip shows only when the level
        // actually moved.
        if (nType != (int)DispatchEventListDeclare.WING_PRACTISE_RET_TYPE.eEvent_Practise)
        {
            if (OldBigState != WingBigLevel
                || OldSmallState != WingSmallLevel)
            {
                MessageTipManager.ShowTips(1303);
            }
        }

        // Looks up the row again when none is cached or the level changed, then pushes WingId to
        // the main player and refreshes the break hint and red points.
        if (null == WinBaseData
            || OldBigState != WingBigLevel
            || OldSmallState != WingSmallLevel)
        {
            WinBaseData = WingData.GetWingDataByLevel(WingBigLevel, WingSmallLevel);

            if (Singleton<ObjManager>.GetInstance().MainPlayer != null)
            {
                Singleton<ObjManager>.GetInstance().MainPlayer.BaseAttr.WingId = WingId;
            }

            //翅膀内部周上面的突破按钮的特效
            CEventManager.Instance.FireEvent(EEventType.AUTO_REFRESH_WINGSTEP_HINT, CheckWingBreakBtnHint());
            GameManager.gameManager.UpAndRedPointManager.CheckWingLevelUp();
        }

        // These two events fire on every reply, even when the level did not change.
        CEventManager.Instance.FireEvent(EEventType.OnUpdateWingPractise, WingBigLevel, WingSmallLevel, addExp);
        CEventManager.Instance.FireEvent(EEventType.OnUpdateWingStep);
    }

    /// <summary>
    /// Breaking needs a loaded row and a small level of 5 or more.
    /// </summary>
    public bool IsCanBreak()
    {
        if (null == WinBaseData)
        {
            return false;
        }

        return (int)WingSmallLevel >= 5;
    }

    public void Break(GC_DispatchEventList.GC_WingPractise_Ret vMsg)
    {
        if (vMsg.result == (int)DispatchEventListDeclare.WING_PRACTISE_RET_RESULT.eEvent_Success)
        {
            WingBigLevel = (eWingBigLevel)vMsg.wingBigLevel;
            WingSmallLevel = (eWingSmallLevel)vMsg.wingSmallLevel;
            Exp = vMsg.exp;
            WinBaseData = WingData.GetWingDataByLevel(WingBigLevel, WingSmallLevel);

            GameManager.gameManager.SoundManager.PlaySoundEffect(22024);
            CEventManager.Instance.FireEvent(EEventType.OnWingBreakAutoClose, WingBigLevel,WingSmallLevel,false);
            CEventManager.Instance.FireEvent(EEventType.OnWingBreak);

            //翅膀内部周上面的突破按钮的特效
            CEventManager.Instance.FireEvent(EEventType.AUTO_REFRESH_WINGSTEP_HINT, CheckWingBreakBtnHint());
            GameManager.gameManager.UpAndRedPointManager.CheckWingLevelUp();
        }
        else
        {
            // The tip id is offset by the failure code: result 1 shows tip 1304 and result 2 shows
            // tip 1305.
            MessageTipManager.ShowTips(1304 + vMsg.result - 1);
        }
    }

    public void WingChange(GC_DispatchEventList.GC_WingChange_Ret vMsg)
    {
        // A successful change sets the worn wing, which also updates the FittingManager, announces
        // it by name and updates the main player.
        if (vMsg.result == (int)DispatchEventListDeclare.WING_CHANGE_RET_RESULT.eEvent_Success)
        {
            if (vMsg.type == (int)DispatchEventListDeclare.WING_CHANGE_RET_TYPE.eEvent_Change)
            {
                WingId = vMsg.wingId;

                CEventManager.Instance.FireEvent(EEventType.OnChangeWingClothes, vMsg.wingId);

                Tab_WingTransmog wingItem = DataInstance<Tab_WingTransmog>.Instance.GetDataById(vMsg.wingId);
                if (null != wingItem)
                {
                    MessageTipManager.ShowTips(1314, wingItem.Name);
                }

                if (Singleton<ObjManager>.GetInstance().MainPlayer != null)
                {
                    Singleton<ObjManager>.GetInstance().MainPlayer.BaseAttr.WingId = WingId;
                }
            }
            else
            {
                //重置上次的选择
                CEventManager.Instance.FireEvent(EEventType.OnChangeWingClothes, WingId);
                CEventManager.Instance.FireEvent(EEventType.ES_UNLOCK_WING_BTN_HINT, vMsg.wingId);
                CEventManager.Instance.FireEvent(EEventType.AUTO_REFRESH_WING_BTN_HINT, CheckUnLockWingBtnHint());
            }
        }
        else
        {
            // Same offset scheme as Break: result 1 shows tip 1315.
            MessageTipManager.ShowTips(1315 + vMsg.result - 1);
        }
    }

    /// <summary>
    /// Full means the big level is at least GetMaxLevel and the small level is at least 5.
    /// </summary>
    public bool IsAllFullLevel()
    {
        if ((int)WingBigLevel >= GetMaxLevel() && (int)WingSmallLevel >= 5)
        {
            return true;
        }

        return false;
    }

    public void OnItemChange()
    {
        CEventManager.Instance.FireEvent(EEventType.OnWingItemChanged);

        // Worked out once and used for both events below. The non-short-circuit | makes sure
        // CheckWingBreakBtnHint still runs when this is true.
        bool hintNewWingClothes = CheckUnLockWingBtnHint();

        CEventManager.Instance.FireEvent(EEventType.AUTO_REFRESH_WINGSTEP_HINT, CheckWingBreakBtnHint() | hintNewWingClothes);
        if (GameManager.gameManager.UpAndRedPointManager != null)
        {
            GameManager.gameManager.UpAndRedPointManager.CheckWingLevelUp();
        }
        CEventManager.Instance.FireEvent(EEventType.AUTO_REFRESH_WING_BTN_HINT, hintNewWingClothes);
    }

    public void UpdateWingUnit(GC_DispatchEventList.GC_SearchFriend_Ret.SMDWingUnit vWingUnit)
    {
        int nId = vWingUnit.Id;

        //在没有关闭上一个翅膀时，重发一个返回消息。先删除
        if (m_WingDict.ContainsKey(nId))
        {
            // AddWingUnit ignores ids that are already present, so the old unit must go first for
            // the new one to replace it.
            RemoveWingUnit(nId);
        }

        AddWingUnit(vWingUnit);

        Tab_WingTransmog wingItem = DataInstance<Tab_WingTransmog>.Instance.GetDataById(nId);
        if (null != wingItem)
        {
            // For UnlockType 1, the wing panel is opened when closed, and the news event fires in
            // its open callback. When the panel is already open, the clothes and unlock-hint
            // events fire directly.
            if (wingItem.UnlockType == 1)
            {
                if (null == UIManager.GetUIByUIInfo(UIInfo.WingPanelUI))
                {
                    UIManager.ShowUI(UIInfo.WingPanelUI, (bool bSync, object[] vParams) =>
                    {
                        CEventManager.Instance.FireEvent(EEventType.OnWingShowThirdNews, nId, true);
                    });
                }
                else
                {
                    CEventManager.Instance.FireEvent(EEventType.OnChangeWingClothes, nId);
                    CEventManager.Instance.FireEvent(EEventType.ES_UNLOCK_WING_BTN_HINT, nId);
                    CEventManager.Instance.FireEvent(EEventType.AUTO_REFRESH_WING_BTN_HINT, CheckUnLockWingBtnHint());
                }
            }
        }
    }

    public void DelWingUnit(int nId)
    {
        // RemoveWingUnit reads the dictionary by key without checking, so a missing id must return
        // here.
        if (!m_WingDict.ContainsKey(nId))
        {
            return;
        }

        RemoveWingUnit(nId);
    }


    private void AddWingUnit(GC_DispatchEventList.GC_SearchFriend_Ret.SMDWingUnit vUnit)
    {
        // A duplicate id is ignored, so the first unit with that id stays in both collections.
        if (!m_WingDict.ContainsKey(vUnit.Id))
        {
            m_WingList.Add(vUnit);
            m_WingDict.Add(vUnit.Id, vUnit);
        }
    }

    public void InitWingUnits(List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDWingUnit> vList)
    {
        // A null or empty list returns before clearing, so the units already held stay.
        if (null == vList || vList.Count <= 0)
        {
            return;
        }

        m_WingList.Clear();
        m_WingDict.Clear();

        GC_DispatchEventList.GC_SearchFriend_Ret.SMDWingUnit group;
        for (int i = 0; i < vList.Count; i++)
        {
            group = vList[i];
            AddWingUnit(group);
        }
    }

    public GC_DispatchEventList.GC_SearchFriend_Ret.SMDWingUnit GetWingUnit(int nId)
    {
        if (m_WingDict.ContainsKey(nId))
        {
            return m_WingDict[nId];
        }

        return null;
    }

    /// <summary>
    /// The caller must make sure nId is present; the indexer would throw otherwise. The list entry
    /// is removed by the object taken from the dictionary.
    /// </summary>
    private void RemoveWingUnit(int nId)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.SMDWingUnit unit = m_WingDict[nId];
        m_WingList.Remove(unit);
        m_WingDict.Remove(nId);
    }

    //
    //-----------------------------------红点显示部分------------------------------
    //

    /// <summary>
    /// 检查翅膀界面中的突破按钮的提示的显示
    /// </summary>
    public bool CheckWingBreakBtnHint()
    {
        //满级就不显示了
        if (IsAllFullLevel())
        {
            // Order matters: full level shows no hint at all, even when items are present.
            return false;
        }

        if (IsCanBreak())
        {
            //说明不需要突破道具
            if (WinBaseData.BreakItemID == 0)
            {
                return true;
            }

            // This looks up the same level pair as WinBaseData. The break hint also needs the
            // player level to reach LevelLimit and the backpack to hold BreakItem copies of
            // BreakItemID.
            Tab_WingBase data = WingData.GetWingDataByLevel(WingBigLevel, WingSmallLevel);
            if (null == data)
            {
                return false;
            }

            //说明有突破道具
            //既有翅膀突破道具也满足等级需求
            return GameManager.gameManager.PlayerDataPool.AttrData.Level >= data.LevelLimit
                    && GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(data.BreakItemID) >= data.BreakItem;
        }
        else if (null != WinBaseData)
        {
            // Below the break point, the hint shows when the backpack holds at least PayItem
            // copies of PayItemID.
            return GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(WinBaseData.PayItemID) >= WinBaseData.PayItem;
        }

        return false;
    }


    /// <summary>
    /// 解锁翅膀皮肤
    /// </summary>
    public bool CheckUnLockWingBtnHint()
    {
        // Returns true at the first UnlockType 1 appearance that is not owned yet and whose unlock
        // item is in the backpack at least once.
        var iter = DataInstance<Tab_WingTransmog>.Instance.GetData().GetEnumerator();

        while (iter.MoveNext())
        {
            if (iter.Current.Value.UnlockType == 1)
            {
                if (null == GetWingUnit(iter.Current.Value.ID))
                {
                    if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(iter.Current.Value.UnLockItemId) >= 1)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }


    /// <summary>
    /// 获取当前翅膀的最大等级数，(根据配置表的总数减去初始状态)
    /// </summary>
    /// <returns></returns>
    public static int GetMaxLevel()
    {
        // Integer division: for example, 31 table rows give (31 - 1) / 5 = 6.
        return (DataInstance<Tab_WingBase>.Instance.GetData().Count - 1) / 5;
    }
}

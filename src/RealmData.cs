/*
 * Tracks the player's realm tier (big and small level) and its cached Tab_AdvancedBase row, and
 * turns server updates into player-attribute, UI and red-point events. UpdateData is the entry
 * point: it stores the new levels, reloads the row when the big level changes, then recomputes
 * whether promotion is possible. IsCanPromote reads that cached row together with combat value and
 * backpack counts, and OnItemChange reruns it when items change.
 */
using Shark;

public class RealmData
{
    public eBigLevel BigLevel { get; set; }		//大阶
    public eSmallLevel SmallLevel { get; set; }		//小阶

    /// <summary>
    /// Mirrors the big level's enum value; the small level does not affect it.
    /// </summary>
    public int Level { get { return (int)BigLevel; } }		//全局等级. 从1级开始
    public Tab_AdvancedBase AdvancedData { get; set; }		//阶级信息

    public void CleanUp()
    {
        BigLevel = eBigLevel.eBigLevel_1;
        SmallLevel = eSmallLevel.eSmallLevel_1;
        AdvancedData = null;
    }

    /// <summary>
    /// Linear scan over every table row, returning the first whose AdvancedLevel equals the enum's
    /// integer value, or null when none matches.
    /// </summary>
    public static Tab_AdvancedBase GetAdvancedDataByLevel(eBigLevel bigLevel)
    {
        foreach (var advancedData in DataInstance<Tab_AdvancedBase>.Instance.GetData().Values)
        {
            if (advancedData.AdvancedLevel == (int)bigLevel)
                return advancedData;
        }

        return null;
    }

    public static Tab_AdvancedBase GetAdvancedDataByLevel(int bigLevel, int smallLevel)
    {
        foreach (var advancedData in DataInstance<Tab_AdvancedBase>.Instance.GetData().Values)
        {
            if (advancedData.AdvancedLevel == bigLevel)
                return advancedData;
        }

        return null;
    }

    public void UpdateData(bool isInit, eBigLevel bigLevel, eSmallLevel smallLevel, int exp, int addExp)
    {
        // The previous big level is captured before it is overwritten so that a change can be
        // detected; isInit suppresses the tip and sound during the initial sync.
        var oldLevel = BigLevel;
        BigLevel = bigLevel;
        SmallLevel = smallLevel;
        if (!isInit && oldLevel != BigLevel)
        {
            MessageTipManager.ShowTips(11716);
            GameManager.gameManager.SoundManager.PlaySoundEffect(21002);
        }

        // Reloads when nothing is cached yet or the big level moved. Only then do the
        // level-changed event, the main player attribute sync and the head info refresh run, so a
        // change to the small level alone leaves BaseAttr.SmallLevel untouched.
        if (AdvancedData == null || oldLevel != BigLevel)
        {
            AdvancedData = GetAdvancedDataByLevel(BigLevel);
            CEventManager.Instance.FireEvent<eBigLevel>(EEventType.OnRealmBigLevelChanged, BigLevel);
            if (null != ObjManager.GetInstance().MainPlayer)
            {
                ObjManager.GetInstance().MainPlayer.BaseAttr.BigLevel = BigLevel;
                ObjManager.GetInstance().MainPlayer.BaseAttr.SmallLevel = SmallLevel;
                ObjManager.GetInstance().MainPlayer.m_playerHeadInfo.UpdateJingJie(AdvancedData.Name, bigLevel);
            }
            if (!isInit)
            {
                CEventManager.Instance.FireEvent<bool>(EEventType.OnCardGameBtnHint, GameManager.gameManager.PlayerDataPool.CardGameData.CheckCardBtnHint());
            }
        }
        // Runs on every update, changed or not: fires the promote event with false, refreshes the
        // red-point manager, then pushes the same promotability flag to three listeners.
        CEventManager.Instance.FireEvent<bool, eBigLevel, eSmallLevel>(EEventType.OnRealmPromoteSucceed, false, BigLevel, SmallLevel);
        bool isCanPromote = IsCanPromote();
        GameManager.gameManager.UpAndRedPointManager.CheckUpAndRedPointData();
        CEventManager.Instance.FireEvent<bool>(EEventType.OnRealmCanPromote, isCanPromote);
        CEventManager.Instance.FireEvent<bool>(EEventType.OnMainMenuRealmRedPoint, isCanPromote);
        CEventManager.Instance.FireEvent<bool>(EEventType.OnRoleRealmRedPoint, isCanPromote);
    }

    public bool IsCanPromote()
    {
        //没有该状态
        if (AdvancedData == null)
            return false;
        //已经开始满级
        if (IsAllFullLevel())
            return false;
        //未达到战力限制
        long playerPower = GameManager.gameManager.PlayerDataPool.AttrData.CombatValue;
        // An ItemID of -1 means only combat power counts; e.g. PowerLimit 5000 with CombatValue
        // 6000 passes. Otherwise the backpack must also hold at least PayItem of that item.
        if (AdvancedData.ItemID == -1)
        {
            return playerPower >= AdvancedData.PowerLimit;
        }
        else
        {
            //没有所需求的道具
            int itemCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(AdvancedData.ItemID);
            bool isBagItemEnough = (itemCount >= AdvancedData.PayItem);

            return (playerPower >= AdvancedData.PowerLimit) && isBagItemEnough;
        }
    }

    public void Promote(GC_DispatchEventList.GC_RealmPromote_Ret vMsg)
    {
        if (vMsg.result != 0)
        {
            // Nonzero results map onto consecutive tip ids starting at 11711: result 1 shows 11711
            // and result 3 shows 11713. A zero result shows nothing here.
            MessageTipManager.ShowTips(11711 + vMsg.result - 1);
        }
    }

    public bool IsAllFullLevel()
    {
        // Compares the big level's integer value with the table's row count; with 10 rows, big
        // level 10 or higher counts as fully promoted.
        return (int)BigLevel >= DataInstance<Tab_AdvancedBase>.Instance.GetData().Count;
    }

    public void OnItemChange()
    {
        CEventManager.Instance.FireEvent(EEventType.OnRealmDataChanged);
        //判定是否道具足够
        if (AdvancedData != null)
        {
            bool isCanPromote = IsCanPromote();
            CEventManager.Instance.FireEvent<bool>(EEventType.OnRealmCanPromote, isCanPromote);
            CEventManager.Instance.FireEvent<bool>(EEventType.OnMainMenuRealmRedPoint, isCanPromote);
            CEventManager.Instance.FireEvent<bool>(EEventType.OnRoleRealmRedPoint, isCanPromote);
        }
    }
}

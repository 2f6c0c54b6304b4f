/*
 * Shows the guild defence win summary from a GC_GuildDefenceBattleEnd message: kills, experience
 * gained, reward experience, a grade sprite and a grid of reward items. Item slots are children of
 * ItemList reused by index. New slots are cloned from ItemCtrl and extra ones are hidden before
 * the grid is repositioned and the parent's countdown starts. Exit, by click or countdown, goes
 * through the parent's ClosePanelByLose.
 */
using Games.Item;
using Games.LogicObj;
using Shark;
using ixlavo.hotfix;
using UnityEngine;

public class GHFSZWinPanel : CopyEndBasePanel
{
    public UILabel KillCount;
    public UILabel KillExp;
    public UILabel RewardExp;
    public UIGrid ItemList;
    public GameObject ItemCtrl;
    public UISprite PointSp;
    public UILabel ExitLabel;

    public override void Init(PveCopyEndUI vParent, object vObjMsg)
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_GuildDefenceBattleEnd  vMsg = vObjMsg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_GuildDefenceBattleEnd ;
        if (vMsg == null) return;
        m_parent = vParent;
        UIManager.SetLabel(KillCount, vMsg.KillCount.ToString());
        UIManager.SetLabel(KillExp, Utils.GetExpString(vMsg.AddExp));
        UIManager.SetLabel(RewardExp, Utils.GetExpString(vMsg.RewardExp));
        UIManager.SetSprite(PointSp, GetPointSp(vMsg.Point));

        // The template object is shown only when there are items.
        if (vMsg.ItemId.Count == 0) { ItemCtrl.SetActive(false); }
        else { ItemCtrl.SetActive(true); }
        for (int i = 0; i < vMsg.ItemId.Count; i++)
        {
            GameObject mGo = null;
            // Reuses the child at the same index. Past the existing children a clone is added
            // under ItemList, so with 2 children and 3 items only index 2 is instantiated.
            if (i < ItemList.transform.childCount) { mGo = ItemList.transform.GetChild(i).gameObject; }
            if (mGo == null) { mGo = GameObject.Instantiate(ItemCtrl, ItemList.transform); }
            mGo.SetActive(true);
            UIItemCtrl cItem = CheckAndAddComp<UIItemCtrl>(mGo);
            if (cItem == null) continue;
            CItem mItem = cItem.Item;
            // An existing CItem is reused and cleared before the new id and count are written.
            if (mItem == null) { mItem = new CItem(); }
            mItem.CleanUp();
            mItem.ItemId = vMsg.ItemId[i];
            // ItemCount is read at the same index as ItemId, so it must be at least as long.
            mItem.ItemCount = vMsg.ItemCount[i];
            cItem.ChangeItem(mItem);
            cItem.SetShowGetWay(false);
        }

        // Hides slots left over from a longer earlier list: 5 children and 3 items hides indices 3
        // and 4.
        for (int i = vMsg.ItemId.Count; i < ItemList.transform.childCount; i++)
        {
            ItemList.transform.GetChild(i).gameObject.SetActive(false);
        }

        ItemList.Reposition();

        if (m_parent != null) m_parent.StartCountDown();
    }

    public override void UpdateReturnBtnCountDownTxt(int counter)
    {
        UIManager.SetLabel(ExitLabel, StrDictionary.GetClientDictionaryString("#{50403}", counter));
    }
    public override void CountDownEnd()
    {
        MaskOnClck();
    }

    public override void MaskOnClck()
    {
        if (m_parent != null) m_parent.ClosePanelByLose();
    }

    /// <summary>
    /// Same thresholds as the lose panel: 90 and up gives S, and below 60 gives D.
    /// </summary>
    string GetPointSp(int nPoint)
    {
        if (nPoint >= 90) { return "S"; }
        if (nPoint >= 80) { return "A"; }
        if (nPoint >= 70) { return "B"; }
        if (nPoint >= 60) { return "C"; }
        return "D";
    }
}

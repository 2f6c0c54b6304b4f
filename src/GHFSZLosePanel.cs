/*
 * Shows the guild defence loss summary from a GC_GuildDefenceBattleEnd message: kill count,
 * experience gained and a letter-grade sprite, and then starts the parent's countdown. A click on
 * the mask or the end of the countdown closes through the parent's lose path.
 */
using Games.Item;
using Games.LogicObj;
using Shark;
using ixlavo.hotfix;
using UnityEngine;

public class GHFSZLosePanel : CopyEndBasePanel
{
    public UILabel KillCount;
    public UILabel KillExp;
    public UISprite PointSp;
    public UILabel ExitLabel;

    public override void Init(PveCopyEndUI vParent, object vObjMsg)
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_GuildDefenceBattleEnd  vMsg = vObjMsg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_GuildDefenceBattleEnd ;
        // Other message types return before m_parent is set, so no countdown starts.
        if (vMsg == null) return;
        m_parent = vParent;
        UIManager.SetLabel(KillCount, vMsg.KillCount.ToString());
        UIManager.SetLabel(KillExp, Utils.GetBigValueString(vMsg.AddExp));
        UIManager.SetSprite(PointSp, GetPointSp(vMsg.Point));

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
    /// Maps the score to a grade sprite by descending thresholds: 85 gives A, and 59 or less gives
    /// D.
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

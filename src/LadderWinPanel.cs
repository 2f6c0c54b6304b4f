/*
 * Fills the ladder win panel with a fixed honour value, the full ladder reward points and a
 * win-streak bonus. When the countdown ends, it sends the end-of-scene request and closes the
 * window.
 */
using UnityEngine;

public class LadderWinPanel : CopyEndBasePanel
{
    public UILabel m_JiFen;
    public UILabel m_WinJiFen;
    public UILabel m_Honor;
    public UILabel m_ExitTime;

    public override void Init(PveCopyEndUI vParent, object vObjMsg)
    {
        vParent.StartCountDown();
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDLadderData vSelfLadder = GameManager.gameManager.PlayerDataPool.LadderData;

        m_Honor.text = (50).ToString();
        int mRewardJiFen = Shark.LadderUtils.GetLadderTab().JiFenReward;
        m_JiFen.text = (mRewardJiFen).ToString();
        // The streak bonus is 50 per win, with negative counts treated as 0 and a cap of 400.
        // Three wins give 150, eight or more give 400, and 0 leaves the label empty.
        int CurrentLadderLianSheng = System.Math.Min(System.Math.Max(vSelfLadder.WinCount, 0) * 50, 400);
        if (CurrentLadderLianSheng > 0)
        {
            m_WinJiFen.text = StrDictionary.GetSimpleString(1662376) + CurrentLadderLianSheng + "）";
        }
        else
        {
            m_WinJiFen.text = string.Empty;
        }
    }
    public override void MaskOnClck()
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd vMsg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd();
        vMsg.OptRequest = 0;
        Shark.NetworkSystem.Instance.SendMessage(vMsg);
    }

    /// <summary>
    /// 倒计时结束
    /// </summary>
    public override void CountDownEnd()
    {
        MaskOnClck();
        UIManager.CloseUI(179, true, false, null);
    }

    public override void UpdateReturnBtnCountDownTxt(int counter)
    {
        UIManager.SetLabel(m_ExitTime, StrDictionary.GetClientDictionaryString("#{50403}", counter));
    }
}

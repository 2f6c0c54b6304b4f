/*
 * Fills the ladder loss or draw panel from the scene-end message. When the parent's countdown
 * ends, it sends the end-of-scene request and closes the window.
 */
using UnityEngine;

public class LadderLosePanel : CopyEndBasePanel
{
    public UILabel m_JiFen;
    public UILabel m_Honor;
    public UILabel m_ExitTime;
    public UISprite m_BgIcon;

    public override void Init(PveCopyEndUI vParent, object vObjMsg)
    {
        vParent.StartCountDown();

        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_CopySceneEnd vMsg = vObjMsg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_CopySceneEnd;

        // CopySceneParam 0 picks the draw icon, 45 honour and 80% of the ladder reward points. Any
        // other value gives the loss icon, 40 honour and 60%.
        if (vMsg.CopySceneParam == 0)
        {
            m_BgIcon.spriteName = "DrawIcon";
        }
        else
        {
            m_BgIcon.spriteName = "LoseIcon";
        }

        int honor = vMsg.CopySceneParam == 0 ? 45 : 40;
        m_Honor.text = (honor).ToString();
        // Convert.ToInt32 rounds the float to the nearest integer. A reward of 33 gives 26 at 80%
        // and 20 at 60%.
        int mRewardJiFen = System.Convert.ToInt32(Shark.LadderUtils.GetLadderTab().JiFenReward * ((vMsg.CopySceneParam == 0 ? 80 : 60) / 100.0f));
        m_JiFen.text = mRewardJiFen.ToString();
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

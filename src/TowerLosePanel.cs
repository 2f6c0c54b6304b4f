/*
 * Handles the tower failure result. Awake binds the labels and the two button handlers from the
 * attribute list, and Init keeps the parent and starts its countdown, whose text goes on the
 * return button. Returning quits the copy scene, while continuing sends CG_RequestTower and stays
 * in the scene. Both close through the parent's lose path, and a timeout returns.
 */
using Games.GlobeDefine;
using Games.LogicObj;
using Shark;
using System.Text;
using UnityEngine;

public class TowerLosePanel : CopyEndBasePanel
{
    public UILabel m_contentLabel = null;
    public UILabel m_returnBtnLabel = null;
    public UILabel m_continueBtnLabel = null;

    public override void Awake()
    {
        SetAttributes();
    }

    /// <summary>
    /// Binding depends on the attribute list order: entries 0 to 2 are labels, 3 is the return
    /// button and 4 is the continue button.
    /// </summary>
    void SetAttributes()
    {
        AttributeList attrList = GetAttrList();

        m_contentLabel = attrList.m_lstGameObj[0].GetComponent<UILabel>();
        m_returnBtnLabel = attrList.m_lstGameObj[1].GetComponent<UILabel>();
        m_continueBtnLabel = attrList.m_lstGameObj[2].GetComponent<UILabel>();
        attrList.m_lstGameObj[3].GetComponent<UIButton>().onClick.Add(new EventDelegate(ReturnBtnOnClick));
        attrList.m_lstGameObj[4].GetComponent<UIButton>().onClick.Add(new EventDelegate(ContinueChallengeBtnOnClick));
    }

    public override void Init(PveCopyEndUI parent, object vObjMsg)
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_CopySceneEnd vMsg = vObjMsg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_CopySceneEnd;
        if (vMsg == null)
        {
            return;
        }

        m_parent = parent;
        // Pushes the unlock check only when the current tower id differs from the tower number
        // held in mission data.
        if (GameManager.gameManager.PlayerDataPool.CurTowerId != GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_TowerNumber))
        {
            GameManager.gameManager.PlayerDataPool.CopySceneEndData.PushCheckUnLockFuWen();
        }

        if (m_parent != null)
            m_parent.StartCountDown();
    }

    public override void UpdateReturnBtnCountDownTxt(int counter)
    {
        StringBuilder strBuilder = new StringBuilder();
        // E.g. counter 5 gives the dictionary text followed by (5).
        strBuilder.Append(StrDictionary.GetClientDictionaryString("#{1667058}")).Append("(").Append(counter).Append(")");
        m_returnBtnLabel.text = strBuilder.ToString();
        strBuilder = null;
    }

    public void ReturnBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021);
        ObjManager.Instance.MainPlayer.QuitCopyScene();
        ClosePanel();
    }

    /// <summary>
    /// Leaves the player in the copy scene and only sends the request with tower id 9999.
    /// </summary>
    public void ContinueChallengeBtnOnClick()
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestTower vNewMsg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestTower();
        vNewMsg.TowerId = 9999;
        Shark.NetworkSystem.Instance.SendMessage(vNewMsg);
        ClosePanel();
    }

    void ClosePanel()
    {
        if (m_parent != null)
            m_parent.ClosePanelByLose();
    }
    public override void CountDownEnd()
    {
        ReturnBtnOnClick();
    }
}

/*
 * Shows the victory result of an artifact dungeon run. Init takes the end-of-copy message and
 * fills the duration, artifact name and reward text from the Tab_ArtifactBase row, shows the
 * artifact's display model and the first reward item, and then starts the parent's countdown.
 * Update counts the experience label up from zero toward the message's Exp over roughly two
 * seconds. A mask click and the end of the countdown share one handler, which tells the server the
 * copy is over, cancels movement and closes the parent.
 */
using UnityEngine;
using Shark;
using Games.Item;
using Games.LogicObj;
using Games.GlobeDefine;
using Games.FakeObject;

/// <summary>
/// 神器副本胜利
/// </summary>
public class ArtifactWinPanel : CopyEndBasePanel
{
    private UILabel BattleTime;
    private UILabel ArtifactName;
    private UILabel RewardLabel;
    private UILabel ExpLabel;
    private UITexture FakeObjTexture;
    private UIItemCtrl ItemCtrl;
    private UILabel ExitLabel;
    private FakeObject FakeObj;
    private bool IsShowSpeed;//是否展示经验条
    private float expSpeed;//经验跳动速度
    private long Exp;//持有神器能获取的经验
    private long CurExp;//目前所获经验

    private Obj_MainPlayer vMainPlayer { get { return ObjManager.Instance.MainPlayer; } }

    public override void Awake()
    {
        base.Awake();
        InitAttr();
        // Needs InitAttr to have run first, because FakeObjTexture is only assigned there; the
        // texture shows what the fake-object camera renders.
        this.FakeObjTexture.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;
    }

    private void InitAttr()
    {
        FakeObj = new FakeObject();
        this.BattleTime = rootTransform.Find("Time/TimeLabel").GetComponent<UILabel>();
        this.ArtifactName = rootTransform.Find("GetArtifcact/Name").GetComponent<UILabel>();
        this.RewardLabel = rootTransform.Find("RewardDesc").GetComponent<UILabel>();
        this.ExpLabel = rootTransform.Find("GetExp/Exp").GetComponent<UILabel>();
        this.FakeObjTexture = rootTransform.Find("Texture").GetComponent<UITexture>();
        this.ItemCtrl = this.CheckAndAddComp<UIItemCtrl>(rootTransform.Find("Item").gameObject);
        this.ExitLabel = rootTransform.Find("ExitDesc").GetComponent<UILabel>();
    }

    /// <summary>
    /// 经验不停跳动，告知玩家已获取的进度
    /// </summary>
    public override void Update()
    {
        if (FakeObj != null)
        {
            FakeObj.Update();
        }

        if (!IsShowSpeed)
        {
            return;
        }

        // Adds at least 1 per frame, so small totals still move. With Exp = 1000, expSpeed is 500
        // per second, so at 60 fps CurExp grows by about 8 per frame and reaches the target after
        // about two seconds.
        CurExp += (long)Mathf.Max(1f, expSpeed * Time.deltaTime);
        // Clamping keeps the label from overshooting; once CurExp equals Exp, later frames keep it
        // there while IsShowSpeed stays true.
        if (CurExp >= Exp)
        {
            CurExp = Exp;
        }

        UpdateLabel();
    }

    public override void Init(PveCopyEndUI parent, object vObjMsg)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_ArtifactCopySceneEnd vMsg = vObjMsg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_ArtifactCopySceneEnd;
        // A message of another type leaves the panel untouched, including m_parent and the
        // countdown.
        if (vMsg == null)
        {
            return;
        }
        this.m_parent = parent;
        Tab_ArtifactBase vTabDataBase = DataInstance<Tab_ArtifactBase>.Instance.GetDataById(vMsg.ArtifactId);
        // Without a table row the labels stay empty and the countdown is never started.
        if (vTabDataBase == null)
        {
            return;
        }

        UIManager.SetLabel(this.BattleTime, UITool.GetTimeStringBySec(vMsg.Duration));
        UIManager.SetLabel(this.ArtifactName, vTabDataBase.Name);
        UIManager.SetLabel(this.RewardLabel, StrDictionary.GetClientDictionaryString("#{50400}", vTabDataBase.Name));

        this.FakeObj.initFakeObject(vTabDataBase.FakeobjID, GameManager.gameManager.ActiveScene.FakeObjTrans,
            GameDefine_Globe.EFakeObjType.EFOT_Display,-1,-1,-1,-1,-1,-1,-1, EFakeObjActivityAvatarType.ETASC_ManaSoulMusical);

        // Starts the count-up from zero; UpdateLabel then shows 0 at once instead of waiting for
        // the first Update.
        this.ResetSpeed(vMsg.Exp);
        this.UpdateLabel();
        this.ItemCtrl.rootObj.SetActive(vMsg.ItemId.Count > 0);
        // Only the first item id and count are shown; the item object is cleaned and reused when
        // the control already holds one.
        if (vMsg.ItemCount.Count > 0)
        {
            CItem vItem = ItemCtrl.Item;
            if (vItem == null)
            {
                vItem = new CItem();
            }
            vItem.CleanUp();
            vItem.ItemId = vMsg.ItemId[0];
            vItem.ItemCount = vMsg.ItemCount[0];
            this.ItemCtrl.ChangeItem(vItem);
        }

        //开启倒计时
        if (m_parent != null)
        {
            m_parent.StartCountDown();
        }
    }

    /// <summary>
    /// 某些场景下，需要进行不断地逼近数值
    /// </summary>
    /// <param name="lExp"></param>
    private void ResetSpeed(long lExp)
    {
        IsShowSpeed = true;
        expSpeed = lExp / 2f;
        Exp = lExp;
        CurExp = 0;
    }

    private void UpdateLabel()
    {
        UIManager.SetLabel(this.ExpLabel, ixlavo.hotfix.Utils.GetExpString(this.CurExp));
    }

    public override void UpdateReturnBtnCountDownTxt(int counter)
    {
        UIManager.SetLabel(this.ExitLabel, StrDictionary.GetClientDictionaryString("#{50403}", counter));
    }

    public override void CountDownEnd()
    {
        // A timed-out countdown behaves exactly like clicking the mask.
        this.MaskOnClck();
    }

    public override void MaskOnClck()
    {
        //使用神器副本胜利，发送神器副本结束
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd endMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd();
        // The team leader sends request value 3 and every other player sends 0; both then cancel
        // queued movement and close the parent panel.
        if (vMainPlayer.IsTeamLeader())
        {
            endMsg.OptRequest = 3;
            NetworkSystem.Instance.SendMessage(endMsg);
        }
        else
        {
            endMsg.OptRequest = 0;
            NetworkSystem.Instance.SendMessage(endMsg);
        }
        vMainPlayer.CancelAllMoveOpt(false, false);
        if (m_parent != null)
        {
            m_parent.ClosePanel();
        }
    }
}

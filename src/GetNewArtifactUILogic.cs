/*
 * Plays the reveal of a newly obtained artifact. On Awake it reads the pending id from
 * ArtifactData and clears it to -1 so it is consumed once. It then fills the name and the first
 * passive skill description, shows the artifact's display model and aims an icon tween at a corner
 * marker. When the tween finishes, ExistUI fires the hide event and closes this UI, and Dispose
 * hides the display model.
 */
using UnityEngine;
using Shark;
using Games.FakeObject;
using Games.GlobeDefine;

class GetNewArtifactUILogic : ComponentBase
{
    public UITexture ArtifactIcon;
    public UILabel ArtifactName;
    public UILabel ArtifactDesc;
    public Transform EndPosition;
    public TweenPosition IconTween;
    private FakeObject FakeObj;

    private ArtifactData ArtifactData { get { return GameManager.gameManager.PlayerDataPool.ArtifactData; } }
    public override void Awake()
    {
        InitAttr();
        // Start is invoked directly here, so the pending artifact id is read as soon as the
        // references exist.
        Start();
    }

    public override void Dispose() {
        OnDestroy();
    }

    public override void Update()
    {
        if (FakeObj != null)
        {
            FakeObj.Update();
        }
    }

    void InitAttr()
    {
        ArtifactIcon = rootTransform.Find("Panel/Icon").GetComponent<UITexture>();
        ArtifactName = rootTransform.Find("Bg/ArtifactName").GetComponent<UILabel>();
        ArtifactDesc = rootTransform.Find("Bg/ArtifactDesc").GetComponent<UILabel>();
        EndPosition = rootTransform.Find("TopRight/IconEndPosition");
        IconTween = rootTransform.Find("Panel/Icon").GetComponent<TweenPosition>();
        IconTween.AddOnFinished(ExistUI);
        FakeObj = new FakeObject();
    }

    void Start()
    {
        Init(ArtifactData.GetNewArtifactId);
        // Resetting to -1 consumes the id that ShenQiRenZhuPanel.SetPanelStage stores before
        // opening this UI.
        ArtifactData.GetNewArtifactId = -1;
    }

    void OnDestroy()
    {
        if (FakeObj != null)
        {
            FakeObj.HideFakeObj(true);
        }
    }

    /// <summary>
    /// 获取神器界面归位特效关闭，会调用一次
    /// </summary>
    public void ExistUI()
    {
        //隐藏神器相关界面
        CEventManager.Instance.FireEvent(EEventType.Event_HideArtifactUI, true);
        UIManager.CloseUI(UIInforString.GetNewSQName, true);
    }

    /// <summary>
    /// 获取神器初始化
    /// </summary>
    /// <param name="nId">神器Id</param>
    private void Init(int nId)
    {
        Tab_ArtifactBase firstaritafc = DataInstance<Tab_ArtifactBase>.Instance.GetDataById(nId);
        if (firstaritafc == null)
            return;
        UIManager.SetLabel(ArtifactName, firstaritafc.Name);
        // Only the first passive skill of the artifact is described; a missing skill row leaves
        // the description label unchanged.
        Tab_PassiveSkillBase vSkBase = DataInstance<Tab_PassiveSkillBase>.Instance.GetDataById(firstaritafc.PassiveSkillList[0]);
        if (vSkBase != null)
        {
            string passivedesc = UITool.GetPassiveDesc(vSkBase);
            UIManager.SetLabel(ArtifactDesc, ChatTool.SetTextColor(ColorManager.UITextColor[(int)ETextColorType.TCT_Attrorange], passivedesc));
        }

        ArtifactIcon.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;
        FakeObj.initFakeObject(firstaritafc.FakeobjID, GameManager.gameManager.ActiveScene.FakeObjTrans,
            GameDefine_Globe.EFakeObjType.EFOT_Display, -1, -1, -1, -1, -1, -1, -1, EFakeObjActivityAvatarType.ETASC_ManaSoulMusical);
        IconTween.from = ArtifactIcon.transform.localPosition;
        // The marker's world position is converted into rootTransform's local space, so the tween
        // target is expressed in local coordinates like its start point.
        Vector3 endPosition = rootTransform.InverseTransformPoint(EndPosition.position);
        IconTween.to = endPosition;
    }

    public static void OnOpenUI(bool bSuccess, object[] param)
    {
        // The first open parameter is cast to int and forwarded as the artifact id of the show
        // event.
        CEventManager.Instance.FireEvent(EEventType.Event_ShowArtifact, (int)param[0]);
    }
}

/*
 * Drives the artifact secret-realm scene panel: on the first entry it fills the title and passive
 * skill from the artifact table, binds a render texture of a 3D fake model, and plays an intro
 * sequence. The sequence uses a scale tween and a position tween. The scale tween's end hides the
 * model texture and shows a pop effect. The position tween's end docks the texture into a smaller
 * frame and starts auto combat. The isTweenPositionEnd flag keeps the scale callback from undoing
 * the docked state. Later openings only re-show the existing model. Open and hide events are
 * filtered by this panel's root name.
 */
using Games.FakeObject;
using Games.GlobeDefine;
using Shark;
using UnityEngine;

//神器秘境外观UI
class ArtifactCopySceneStateUILogic : ComponentBase
{
    private ArtifactData ArtifactData { get { return GameManager.gameManager.PlayerDataPool.ArtifactData;} }
    //界面名称
    private UILabel Title;
    //技能名称
    private UILabel SkillName;
    //技能图标
    private UISprite SkillIcon;
    //FakeObj根节点
    private Transform FakeObjRoot;
    //FakeObj父节点
    private Transform FakeObjParent;
    //FakeObj
    private UITexture FakeTexture;
    //放大动画
    private TweenScale ScaleTween;
    //移动动画
    private TweenPosition PositionTween;
    //Mask
    private GameObject Mask;
    //特效预制
    private GameObject EffectPrefab;
    //特效根节点
    private Transform EffectRoot;
    //MoveRoot
    private Transform MoveRoot;
    //fakeObj的特效
    private GameObject FakeObjEffect;
    #region 属性
    //神器秘境外观FakeObj
    private FakeObject FakeObj = new FakeObject();
    //fakeObj的特效
    private GameObject EffectGo;
    //位移结束标志
    private bool isTweenPositionEnd = false;
    //神器Id
    int m_Id = -1;
    #endregion
    #region override 方法
    //override 初始化数据
    public override void Awake()
    {
        // InitAttr must run before HandleOnEnable below, which uses the cached widgets. The direct
        // HandleOnEnable call covers the panel already being open when Awake runs.
        InitAttr();
        InitButton();
        CEventManager.Instance.RegisterEvent(EEventType.Spot_HideFakeObj, OnHideFakeObj);
        HandleOnEnable(this.rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.Spot_UIOpen, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.Spot_UIHide, HandleOnDisable);
    }

    //override 释放数据
    public override void Dispose()
    {
        CEventManager.Instance.UnRegisterEvent(EEventType.Spot_HideFakeObj, OnHideFakeObj);
        // HandleOnDisable is called with this panel's own name, so the name check passes and the
        // fake model is cleaned up when IsFirstEnter is set.
        HandleOnDisable(this.rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.Spot_UIOpen, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.Spot_UIHide, HandleOnDisable);

        this.Title = null;
        this.SkillName = null;
        this.SkillIcon = null;
        this.FakeObjRoot = null;
        this.FakeObjParent = null;
        this.FakeTexture = null;
        this.ScaleTween = null;
        this.PositionTween = null;
        this.Mask = null;
        this.EffectPrefab = null;
        this.EffectRoot = null;
        this.MoveRoot = null;
        this.FakeObjEffect = null;
    }
    #endregion
    private void InitAttr()
    {
        // The hierarchy paths must match the prefab. A missing node makes Find return null, and
        // the GetComponent call on it then throws. FakeTexture and ScaleTween sit on the same
        // FakeObj node. PositionTween and MoveRoot are the same node. The effect prefab is the
        // first entry of the AttributeList.
        AttributeList list = this.rootObj.GetComponent<AttributeList>();
        this.Title = rootTransform.Find("Title").GetComponent<UILabel>();
        this.SkillName = rootTransform.Find("BG/SkillDesc/SkillName").GetComponent<UILabel>();
        this.SkillIcon = rootTransform.Find("BG/SkillDesc/SkillIcon").GetComponent<UISprite>();
        this.FakeObjRoot = rootTransform.Find("BG/Panel/Fakeroot");
        this.FakeObjParent = rootTransform.Find("BG/IconBg/Panel/FakeParent");
        this.FakeTexture = rootTransform.Find("BG/Panel/Fakeroot/FakeObj").GetComponent<UITexture>();
        this.ScaleTween = rootTransform.Find("BG/Panel/Fakeroot/FakeObj").GetComponent<TweenScale>();
        this.PositionTween = rootTransform.Find("BG/IconBg/MoveRoot").GetComponent<TweenPosition>();
        this.Mask = rootTransform.Find("BG/Panel/Fakeroot/Mask").gameObject;
        this.EffectPrefab = list.m_lstGameObj[0];
        this.EffectRoot = rootTransform.Find("BG/IconBg/EffectRoot");
        this.MoveRoot = rootTransform.Find("BG/IconBg/MoveRoot");
        this.FakeObjEffect = rootTransform.Find("BG/IconBg/Panel/FakeParent/BG_UI_shenqitishi_01").gameObject;
    }

    private void InitButton()
    {
        // The click handler reads the skill ID back from this icon's GameObject name, which
        // ResetSkill sets.
        UIEventListener.Get(this.SkillIcon.gameObject).onClick = OnSkillBtnClick;
    }

    public void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str)) return;
        // With IsFirstEnter set, the panel is rebuilt and the intro plays once, and the flag is
        // then cleared. Otherwise only ShowFakeObj is called on the model already built.
        if (this.ArtifactData.IsFirstEnter)
        {
            UpdateCopySceneStage();
            this.ArtifactData.IsFirstEnter = false;
        }
        else
        {
            this.FakeObj.ShowFakeObj();
        }
        //特效
        if (EffectGo != null)
        {
            EffectGo.SetActive(false);
        }
    }

    /// <summary>
    ///     卸载界面时调用
    /// </summary>
    /// <param name="str">被调用的界面名称</param>
    public void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str)) return;
        // Cleanup runs only while IsFirstEnter is true. Resetting m_Id to -1 lets the next
        // UpdateCopySceneStage reload from scratch.
        if (this.ArtifactData.IsFirstEnter)
        {
            if (FakeObj != null)
            {
                FakeObj.HideFakeObj();
                FakeObj.CleanUp();
            }
            m_Id = -1;
        }
    }

    #region tween回调
    /// <summary>
    ///    塞进FakeObjParent底下，并显示到最上面,特效
    /// </summary>
    public void OnFirstShowPanelDisappear()
    {
        this.FakeTexture.gameObject.SetActive(true);
        // SetParent resets the scale to one, so the 0.6 docked scale must be set after it.
        SetParent(this.FakeTexture.transform, this.FakeObjParent);
        this.FakeTexture.transform.localScale = new Vector3(0.6f, 0.6f, 1);
        // Disabling PositionTween stops any further position updates on MoveRoot once the intro
        // has landed.
        PositionTween.enabled = false;
        this.FakeObjEffect.SetActive(false);//特效
        this.Mask.SetActive(false);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22009);//播放音效
        Singleton<ObjManager>.Instance.MainPlayer.EnterAutoCombat();
        this.isTweenPositionEnd = true;
    }

    /// <summary>
    ///     fakeobj模型消失回调,特效
    /// </summary>
    public void OnModelDisappear()
    {
        // Once the position tween has finished, a late scale callback would hide the docked
        // texture, so it returns early.
        if (isTweenPositionEnd)
        {
            return;
        }
        if (this.EffectGo != null)
        {
            EffectGo.SetActive(true);
        }
        else
        {
            // The effect is instantiated only once and then reused by toggling it active. Each
            // renderer moves to the TYPE_POP sorting layer so the particles draw in that layer
            // rather than the default one.
            EffectGo = GameObject.Instantiate(EffectPrefab, EffectRoot) as GameObject;
            Renderer[] sortRenderers = EffectGo.GetComponentsInChildren<Renderer>();
            foreach (var render in sortRenderers)
            {
                render.sortingLayerName = "TYPE_POP";
            }
        }
        this.FakeTexture.gameObject.SetActive(false);
    }
    #endregion
    /// <summary>
    ///     技能icon按钮的回调函数,打开气泡界面
    /// </summary>
    public void OnSkillBtnClick(GameObject go)
    {
        int skillNameStr = -1;
        // A non-numeric name means no skill was assigned, so no tip opens.
        if (!int.TryParse(go.name, out skillNameStr))
        {
            return;
        }
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003); //播放音效
        //图片提示
        bool isAlignRight = true;
        // The tip is placed in UIRoot-local space, offset 32 units toward the screen centre and 32
        // units up. Example: an icon at x = 200 gives x = 168 with left alignment. An icon at x =
        // -50 gives x = -18 with right alignment.
        Vector3 localPos = UIRoot.list[0].transform.InverseTransformPoint(go.transform.position);
        if (localPos.x > 0)
        {
            localPos.x -= 32;
            isAlignRight = false;
        }
        else
        {
            localPos.x += 32;
        }
        localPos.y += 32;
        PopTip.Instance.ToPopNormalPassiveSkillTips(skillNameStr, isAlignRight, localPos, go.transform.parent.gameObject);
    }

    /// <summary>
    ///     刷新神器界面信息
    /// </summary>
    private void UpdateCopySceneStage()
    {
        m_Id = -1;
        // The first CopySceneUserParam entry is read as the artifact ID. An empty list, an ID of
        // zero or below, or a missing table row leaves the panel unchanged and skips the intro.
        if (GameManager.gameManager.PlayerDataPool.CopySceneUserParam.Count > 0)
        {
            m_Id = GameManager.gameManager.PlayerDataPool.CopySceneUserParam[0];
        }
        if (m_Id <= 0)
        {
            return;
        }
        Tab_ArtifactBase artifactBase = DataInstance<Tab_ArtifactBase>.Instance.GetDataById(m_Id);
        if (null == artifactBase)
        {
            return;
        }
        UIManager.SetLabel(this.Title, artifactBase.GetpathName);
        ResetSkill(m_Id);
        Tab_SceneGroupPoint SceneGroupPoint = DataInstance<Tab_SceneGroupPoint>.Instance.GetDataById(artifactBase.SceneGroupPointId);
        if (null != SceneGroupPoint)
        {
            // Scene group points are set up from the artifact's SceneGroupPointId before the model
            // and animation are prepared.
            GameManager.gameManager.SceneLogic.GroupPointsManager.InitGroupPoint(SceneGroupPoint.GroupPointID, SceneGroupPoint.Id, 0.0f, 0.0f, -1);
        }
        // The texture shows whatever the active scene's fake-object camera renders into its target
        // texture.
        this.FakeTexture.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;
        // An existing model is kept when its ID matches. Otherwise it is hidden and rebuilt, so
        // repeated entries for the same artifact do not reload it.
        if (FakeObj.FakeObjectById != null)
        {
            if (FakeObj.FakeObjectById.Id != artifactBase.FakeobjID)
            {
                FakeObj.HideFakeObj();
                FakeObj.initFakeObject(artifactBase.FakeobjID, GameManager.gameManager.ActiveScene.FakeObjTrans,GameDefine_Globe.EFakeObjType.EFakeObj_PetDevelop
                    , -1, -1, -1, -1, -1, -1, -1, EFakeObjActivityAvatarType.EFakeObj_AAT_YuanSu);
            }
        }
        else
        {
            FakeObj.initFakeObject(artifactBase.FakeobjID, GameManager.gameManager.ActiveScene.FakeObjTrans,GameDefine_Globe.EFakeObjType.EFakeObj_PetDevelop
                , -1, -1, -1, -1, -1, -1, -1, EFakeObjActivityAvatarType.EFakeObj_AAT_YuanSu);
        }

        //animation
        FakeTexture.gameObject.SetActive(true);
        FakeObjRoot.position = Vector3.zero;
        // Clearing onFinished before adding the callbacks below stops handlers from stacking
        // across repeated calls. ResetToBeginning after PlayForward restarts each tween from its
        // start value.
        ScaleTween.onFinished.Clear();
        ScaleTween.PlayForward();
        ScaleTween.ResetToBeginning();
        SetParent(FakeTexture.transform, FakeObjRoot);
        FakeObjEffect.SetActive(false);
        //设置位置
        FakeTexture.transform.position = Vector3.zero;
        PositionTween.onFinished.Clear();
        // The move starts from the model root's local position, toward the tween's configured
        // target.
        PositionTween.from = FakeObjRoot.localPosition;
        PositionTween.PlayForward();
        PositionTween.ResetToBeginning();
        this.Mask.SetActive(true);//mask
        if (this.EffectGo != null)
        {
            EffectGo.SetActive(false);//特效
        }
        PositionTween.AddOnFinished(this.OnFirstShowPanelDisappear);
        ScaleTween.AddOnFinished(this.OnModelDisappear);
        // The flag is cleared last, so only this new run's position callback can set it again.
        this.isTweenPositionEnd = false;
    }

    /// <summary>
    ///     设置技能名称和图标
    /// </summary>
    /// <param name="nId"></param>
    private void ResetSkill(int nId)
    {
        Tab_ArtifactBase nArtifactData = DataInstance<Tab_ArtifactBase>.Instance.GetDataById(nId);
        if (nArtifactData == null)
        {
            return;
        }
        // Only the first entry of PassiveSkillList is shown. The skill ID is also stored as the
        // icon's name for the click handler.
        Tab_PassiveSkillBase PassiveSkill = DataInstance<Tab_PassiveSkillBase>.Instance.GetDataById(nArtifactData.PassiveSkillList[0]);
        if (null == PassiveSkill)
        {
            return;
        }
        UIManager.SetLabel(this.SkillName, PassiveSkill.Name);
        UIManager.SetSprite(this.SkillIcon, PassiveSkill.Icon);
        this.SkillIcon.name = PassiveSkill.ID.ToString();
    }

    /// <summary>
    ///     改变Transform层级关系,将child放在相对于parent的0,0,0的位置,并根据父节点状态显示
    /// </summary>
    /// <param name="child"></param>
    /// <param name="parent"></param>
    void SetParent(Transform child, Transform parent)
    {
        child.parent = parent;
        child.localPosition = Vector3.zero;
        child.localRotation = Quaternion.identity;
        child.localScale = Vector3.one;
        // Switching the child off and on makes Unity fire OnDisable and OnEnable on its
        // components, so they re-evaluate under the new parent.
        child.gameObject.SetActive(false);
        child.gameObject.SetActive(true);
    }

    /// <summary>
    ///     响应隐藏fakeObj事件,重新显示fakeObj
    /// </summary>
    private void OnHideFakeObj()
    {
        if (FakeObj != null)
        {
            FakeObj.ShowFakeObj();
        }
    }

    public override void Update()
    {
        if (FakeObj != null)
        {
            // The fake model needs this per-frame tick while the panel is alive.
            FakeObj.Update();
        }
    } 
}

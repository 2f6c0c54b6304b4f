/*
 * Shows a pop-up tip for one JieYuan item, built from its table row and, when present, a concrete
 * item instance. Init (single tip) and Init_Compare (one side of a comparison) both load the row
 * into m_Data, fill the header, rebuild the attribute blocks by cloning template objects under
 * their root objects, set the get-path text and symbol, and may reveal the action buttons. The
 * UpdateSize pass runs last because it measures the blocks just created and the button's
 * visibility. Every frame, Update checks new touches and closes the UI when one lands outside the
 * tip. Dispose clears the shared other-player tip flag.
 */
using UnityEngine;
using System.Collections.Generic;
using Shark;
using ixlavo;

public class TipJieYuanEquip : ComponentBase
{
    /// <summary>
    /// Background sprite: UpdateSize sets its height, and CheckToClose keeps the tip open when a
    /// touch ray hits this object's collider.
    /// </summary>
    private GameObject m_BgIcon;

    /// <summary>
    /// Parents that receive fresh clones of the matching templates below; UpdateSize reads their
    /// first child to stack the blocks vertically.
    /// </summary>
    private GameObject m_BaseAttrRoot;
    private GameObject m_FenJieAttrRoot;
    private GameObject m_SuitAttrRoot;

    private GameObject m_BaseAttrTip;
    private GameObject m_FenJieAttrTip;
    private GameObject m_GetPathObj;
    private GameObject m_SuitAttrTip;
    private GameObject m_ButtonObj;

    private UIScrollView m_EquipScrollView;
    private JieYuanItemCtrl m_EquipCtrl;
    private ItemButtonLogic m_ButtonControl;

    private BoxCollider m_CenterBox;

    private UIWidget m_AnchorWidget;

    private UILabel m_ItemName;
    private UILabel m_JieYuanComonent;
    private UILabel m_LevelLimit;
    private UILabel m_JieYuanCombatPower;
    private UILabel m_NoPathLabel;

    private UISprite m_JieYuanSymbol;
    private UISprite m_QuailtyBg;

    /// <summary>
    /// Concrete item shown by the tip; null means only table data is shown and ShowBtn keeps the
    /// buttons hidden.
    /// </summary>
    private GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit m_EquipItem;
    private Tab_JieYuanBase m_Data;
    /// <summary>
    /// Its rootObj becomes m_ButtonGo, a second object that touches may hit without closing the
    /// tip.
    /// </summary>
    private JieYuanItemCtrl m_ItemCtrl;
    private GameObject m_ButtonGo;

    private bool m_IsShowButton;
    /// <summary>
    /// Passed to the base attribute block so it can render in comparison mode.
    /// </summary>
    private bool m_bIsCompare;

    public override void Awake()
    {
        InitInspector();
    }

    /// <summary>
    /// Binds fields by fixed positions in the inspector lists, so those lists must keep their order
    /// and hold at least 13 objects, 5 labels and 2 sprites.
    /// </summary>
    private void InitInspector()
    {
        AttributeList attrList = GetAttrList();
        List<GameObject> gameObjects = attrList.m_lstGameObj;
        List<UISprite> sprites = attrList.m_lstSprite;
        List<UILabel> labels = attrList.m_lstLabel;
        List<UIButton> buttons = attrList.m_lstUIButton;

        m_BgIcon = gameObjects[0];

        m_BaseAttrRoot = gameObjects[1];
        m_FenJieAttrRoot = gameObjects[2];
        m_SuitAttrRoot = gameObjects[3];

        m_BaseAttrTip = gameObjects[4];
        m_FenJieAttrTip = gameObjects[5];
        m_GetPathObj = gameObjects[6];
        m_SuitAttrTip = gameObjects[7];
        m_ButtonObj = gameObjects[8];

        // Index 8 serves as both the button container and the host of the button logic.
        m_ButtonControl = CheckAndAddComp<ItemButtonLogic>(gameObjects[8]);

        m_EquipScrollView = gameObjects[9].GetComponent<UIScrollView>();
        m_EquipCtrl = CheckAndAddComp<JieYuanItemCtrl>(gameObjects[10]);
        m_CenterBox = gameObjects[11].GetComponent<BoxCollider>();
        m_AnchorWidget = gameObjects[12].GetComponent<UIWidget>();

        m_ItemName = labels[0];
        m_JieYuanComonent = labels[1];
        m_LevelLimit = labels[2];
        m_JieYuanCombatPower = labels[3];
        m_NoPathLabel = labels[4];

        m_JieYuanSymbol = sprites[0];
        m_QuailtyBg = sprites[1];
    }

    public override void Update()
    {
        CheckToClose();
    }

    public override void Dispose()
    {
        OnDestroy();
    }

    /// <summary>
    /// Resets the flag that Init checks before showing buttons, so later tips of the player's own
    /// items can show them again.
    /// </summary>
    void OnDestroy()
    {
        GameManager.gameManager.OtherPlayerData.IsOtherTips = false;
    }

    /// <summary>
    /// Sets the pivot toward the side the tip opens on and shifts the children by half the widget
    /// width, e.g. width 400 with bIsRight puts them at x = 200. Then it replays a 0.25 s scale-up
    /// from zero that ignores time scale.
    /// </summary>
    void ScaleEffect(bool bIsRight)
    {
        if (m_AnchorWidget != null)
        {
            if (bIsRight == true)
            {
                m_AnchorWidget.pivot = UIWidget.Pivot.TopLeft;
                for (int i = 0; i < m_AnchorWidget.transform.childCount; i++)
                {
                    m_AnchorWidget.transform.GetChild(i).localPosition = new Vector3(m_AnchorWidget.width / 2, 0, 0);
                }
            }
            else
            {
                m_AnchorWidget.pivot = UIWidget.Pivot.TopRight;
                for (int i = 0; i < m_AnchorWidget.transform.childCount; i++)
                {
                    m_AnchorWidget.transform.GetChild(i).localPosition = new Vector3((-m_AnchorWidget.width / 2), 0, 0);
                }
            }

            TweenScale scale = m_AnchorWidget.gameObject.GetComponent<TweenScale>();
            if (scale == null)
            {
                scale = m_AnchorWidget.gameObject.AddComponent<TweenScale>();
            }
            scale.from = Vector3.zero;
            scale.to = new Vector3(1, 1, 1);
            scale.style = UITweener.Style.Once;
            scale.duration = 0.25f;
            scale.delay = 0;
            scale.ignoreTimeScale = true;
            scale.animationCurve = new AnimationCurve(new Keyframe[]
            {
                new Keyframe(0f, 0.001708984f, 2.513753f, 2.513753f),
                new Keyframe(0.25f, 0.65f, 2.32096f, 1.031073f),
                new Keyframe(1f, 1f, 0.09053117f, 0.09053117f)
            });
        }
    }

    /// <summary>
    /// The item instance comes from PlayerDataPool.TipJieYuanItem, not from a parameter; nItemId
    /// only selects the table row.
    /// </summary>
    public void Init(int nItemId, Vector3 pos, bool bIsRight, bool bIsShowBtn)
    {
        ScaleEffect(bIsRight);

        m_IsShowButton = bIsShowBtn;
        m_bIsCompare = false;
        m_ItemCtrl = GameManager.gameManager.PlayerDataPool.JieYuanItemCtrl;
        m_EquipItem = GameManager.gameManager.PlayerDataPool.TipJieYuanItem;
        if (m_ItemCtrl != null)
        {
            m_ButtonGo = m_ItemCtrl.rootObj;
        }
        else
        {
            m_ButtonGo = null;
        }
        m_Data = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(nItemId);

        // With no row, the scale effect and field setup have already run but content and size keep
        // whatever the previous use left.
        if (m_Data == null)
        {
            return;
        }
        bool isEquiped = false;
        if (m_EquipItem != null)
        {
            isEquiped = (GameManager.gameManager.PlayerDataPool.JieYuanData.GetJieYuanItemInEquipByGuid(m_EquipItem.Guid) != null);
        }
        // With no instance: no comparison and no strength suffix; with an unequipped instance:
        // comparison mode; with an equipped instance: the strength suffix is added below.
        if (m_EquipItem != null && isEquiped == false)
        {
            m_bIsCompare = true;
        }

        InitBaseInfo();
        InitBaseAttr();
        InitFenJieAttr();
        InitSuitAttr();
        InitGetPath();
        InitSpecialSymbol();
        if (m_EquipItem != null && isEquiped == true)
        {
            InitStrengthInfo();
        }
        // Hidden first so that only the checks below can reveal it; this must precede UpdateSize,
        // which reads activeSelf.
        m_ButtonObj.SetActive(false);
        if (GameManager.gameManager.OtherPlayerData.IsOtherTips == false && GameManager.gameManager.PlayerDataPool.IsAuctionTip == false)
        {
            if (bIsShowBtn == true)
            {
                ShowBtn();
            }
        }

        UpdateSize(pos, bIsRight);
    }

    /// <summary>
    /// Here the caller supplies the instance and the comparison flag; the strength suffix depends
    /// only on bIsCompare, not on the equipped state. There is no scale effect here, and the root
    /// is not repositioned.
    /// </summary>
    public void Init_Compare(GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit vItem, bool bIsShowBtn, bool bIsCompare = false)
    {
        m_IsShowButton = bIsShowBtn;
        m_bIsCompare = bIsCompare;

        m_ItemCtrl = GameManager.gameManager.PlayerDataPool.JieYuanItemCtrl;

        m_EquipItem = vItem;
        if (m_ItemCtrl != null)
        {
            m_ButtonGo = m_ItemCtrl.rootObj;
        }
        else
        {
            m_ButtonGo = null;
        }
        m_Data = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(vItem.Id);
        if (m_Data == null)
        {
            return;
        }

        InitBaseInfo();
        InitBaseAttr();
        InitFenJieAttr();
        InitSuitAttr();
        InitGetPath();
        InitSpecialSymbol();
        if (bIsCompare == false)
        {
            InitStrengthInfo();
        }
        m_ButtonObj.SetActive(false);
        if (GameManager.gameManager.OtherPlayerData.IsOtherTips == false && GameManager.gameManager.PlayerDataPool.IsAuctionTip == false)
        {
            if (bIsShowBtn == true)
            {
                ShowBtn();
            }
        }

        UpdateSize_Compare();
    }

    void InitBaseInfo()
    {
        // m_EquipCtrl is null after ClosePopEquipUI, so a reused tip binds all fields again before
        // use.
        if (m_EquipCtrl == null)
        {
            InitInspector();
        }
        m_EquipCtrl.ChangeItem(m_Data.ID);
        m_EquipCtrl.SetLevelLabel(string.Empty);

        Tab_JieYuanSuitInfo vSuitInfo = DataInstance<Tab_JieYuanSuitInfo>.Instance.GetDataById(m_Data.SuitId);
        if (vSuitInfo != null)
        {
            // The name is the suit name prefixed to the item name when the row's suit exists.
            m_ItemName.text = vSuitInfo.Name + m_Data.Name;
        }
        else
        {
            m_ItemName.text = m_Data.Name;
        }

        m_JieYuanComonent.text = JieYuanData.GetJieYuanComponentName((EJieYuanComponent)m_Data.Component);
        m_LevelLimit.text = ixlavo.hotfix.Utils.GetLvlString(m_Data.UnLockLevel);
        // The level requirement turns red while the player is below the unlock level.
        if (GameManager.gameManager.PlayerDataPool.AttrData.Level < m_Data.UnLockLevel)
        {
            m_LevelLimit.color = Color.red;
        }
        else
        {
            m_LevelLimit.color = Color.white;
        }

        if (m_QuailtyBg != null)
        {
            m_QuailtyBg.spriteName = PopTip.GetQualityBg((int)m_Data.Quality);
        }
    }

    /// <summary>
    /// Appends a green "+N" NGUI color tag to the name, with N taken from the strength level of the
    /// item's component slot. It must run after InitBaseInfo, which resets the name text; a level
    /// of 0 leaves the name unchanged.
    /// </summary>
    void InitStrengthInfo()
    {
        int StrengthenLevel = GameManager.gameManager.PlayerDataPool.JieYuanData.GetJieYuanStrengthenLevel(m_Data.Component);
        if (StrengthenLevel > 0)
        {
            m_ItemName.text += "[10FF00FF]+" + StrengthenLevel + "[-]";
        }
    }

    private void UpdateSize(Vector3 pos, bool bIsRight)
    {
        int height = 172;
        int tipHeight = 0;

        // tipHeight stacks the blocks: the decompose block sits at -(base + 20) and the suit block
        // at -(base + 20 + decompose + 20). The suit height is not added because nothing is placed
        // below it.
        if (m_BaseAttrRoot.transform.childCount != 0)
        {
            JieYuanBaseAttrTip baseAttr = CheckAndAddComp<JieYuanBaseAttrTip>(m_BaseAttrRoot.transform.GetChild(0).gameObject);
            tipHeight += baseAttr.BaseAttrHeight;
        }
        if (m_FenJieAttrRoot.transform.childCount != 0)
        {
            tipHeight += 20;
            m_FenJieAttrRoot.transform.localPosition = new Vector3(0, -tipHeight, 0);
            JieYuanFenJieTip baseAttr = CheckAndAddComp<JieYuanFenJieTip>(m_FenJieAttrRoot.transform.GetChild(0).gameObject);
            tipHeight += baseAttr.BaseAttrHeight;
        }
        if (m_SuitAttrRoot.transform.childCount != 0)
        {
            tipHeight += 20;
            m_SuitAttrRoot.transform.localPosition = new Vector3(0, -tipHeight, 0);
            CheckAndAddComp<JieYuanSuitAttrTip>(m_SuitAttrRoot.transform.GetChild(0).gameObject);
        }

        height += (int)m_EquipScrollView.bounds.size.y;

        // height is reset to 360 in both branches, so the result depends only on the scroll
        // bounds. Above 195 the get-path sits at y = -370 and height becomes 475. For example, at
        // 150, tmp = 50, the get-path goes to -360 - 10 + 50 - 15 = -335, height becomes 360 + 115
        // - 50 + 15 = 440, and the box center is y = 25.
        if (m_EquipScrollView.bounds.size.y > 195)
        {
            height = 360;
            m_GetPathObj.transform.localPosition = new Vector3(0, (-height) - 10, 0);
            height += 115;
            m_CenterBox.center = Vector3.zero;
            m_CenterBox.size = new Vector3(m_EquipScrollView.bounds.size.x, 200, m_EquipScrollView.bounds.size.z);
            m_EquipScrollView.disableDragIfFits = false;
        }
        else
        {
            int tmp = 200 - (int)m_EquipScrollView.bounds.size.y;
            height = 360;
            m_GetPathObj.transform.localPosition = new Vector3(0, (-height) - 10 + tmp - 15, 0);
            height += 115 - tmp + 15;
            m_CenterBox.center = new Vector3(0, tmp / 2, 0);
            m_CenterBox.size = m_EquipScrollView.bounds.size;
            m_EquipScrollView.disableDragIfFits = true;
        }

        // The button goes right under the content and adds 90, e.g. 475 puts it at -465 and gives
        // 565; the cap below limits the total to 576.
        if (m_ButtonObj.activeSelf == true)
        {
            m_ButtonObj.transform.localPosition = new Vector3(0, (-height) + 10, 0);
            height += 90;
        }
        if (height > 576)
        {
            height = 576;
        }
        m_BgIcon.GetComponent<UISprite>().height = height;

        float width = m_BgIcon.GetComponent<UISprite>().width;
        float bgHight = height;
        // Shifts the tip half its width toward the side it opens on, e.g. width 400 on the right
        // adds 200 to x.
        if (bIsRight == true)
        {
            pos.x += width / 2;
        }
        else
        {
            pos.x -= width / 2;
        }
        UIRoot root = UIRoot.list[0];
        if (root == null)
        {
            Debug.LogError("UIRoot is null !");
        }
        // If the top at pos.y sits too low for the background to fit, it is raised until the
        // bottom rests at -manualHeight/2. For example, manualHeight 720 gives 360, and pos.y -100
        // with height 400 gives 260 < 400, so pos.y becomes 40.
        float uiHight = root.manualHeight / 2;
        if ((pos.y + uiHight) < bgHight)
        {
            pos.y = bgHight - uiHight;
        }
        rootObj.transform.localPosition = pos;
    }

    /// <summary>
    /// Same vertical layout as UpdateSize, but it leaves the root's position to the comparison
    /// container.
    /// </summary>
    private void UpdateSize_Compare()
    {
        int height = 172;
        int tipHeight = 0;

        if (m_BaseAttrRoot.transform.childCount != 0)
        {
            JieYuanBaseAttrTip baseAttr = CheckAndAddComp<JieYuanBaseAttrTip>(m_BaseAttrRoot.transform.GetChild(0).gameObject);
            tipHeight += baseAttr.BaseAttrHeight;
        }
        if (m_FenJieAttrRoot.transform.childCount != 0)
        {
            tipHeight += 20;
            m_FenJieAttrRoot.transform.localPosition = new Vector3(0, -tipHeight, 0);
            JieYuanFenJieTip baseAttr = CheckAndAddComp<JieYuanFenJieTip>(m_FenJieAttrRoot.transform.GetChild(0).gameObject);
            tipHeight += baseAttr.BaseAttrHeight;
        }
        if (m_SuitAttrRoot.transform.childCount != 0)
        {
            tipHeight += 20;
            m_SuitAttrRoot.transform.localPosition = new Vector3(0, -tipHeight, 0);
            CheckAndAddComp<JieYuanSuitAttrTip>(m_SuitAttrRoot.transform.GetChild(0).gameObject);
        }

        height += (int)m_EquipScrollView.bounds.size.y;

        if (m_EquipScrollView.bounds.size.y > 195)
        {
            height = 360;
            m_GetPathObj.transform.localPosition = new Vector3(0, (-height) - 10, 0);
            height += 115;
            m_CenterBox.center = Vector3.zero;
            m_CenterBox.size = new Vector3(m_EquipScrollView.bounds.size.x, 200, m_EquipScrollView.bounds.size.z);
            m_EquipScrollView.disableDragIfFits = false;
        }
        else
        {
            int tmp = 200 - (int)m_EquipScrollView.bounds.size.y;
            height = 360;
            m_GetPathObj.transform.localPosition = new Vector3(0, (-height) - 10 + tmp - 15, 0);
            height += 115 - tmp + 15;
            m_CenterBox.center = new Vector3(0, tmp / 2, 0);
            m_CenterBox.size = m_EquipScrollView.bounds.size;
            m_EquipScrollView.disableDragIfFits = true;
        }

        if (m_ButtonObj.activeSelf == true)
        {
            m_ButtonObj.transform.localPosition = new Vector3(0, (-height) + 10, 0);
            height += 90;
        }
        if (height > 576)
        {
            height = 576;
        }
        m_BgIcon.GetComponent<UISprite>().height = height;
    }

    private void InitBaseAttr()
    {
        // A reused tooltip drops the previous block first, so the block shows the current item.
        NGUITools.DestroyChildren(m_BaseAttrRoot.transform);
        if (m_BaseAttrTip != null)
        {
            //生成基础属性
            GameObject baseAttrCopy = NGUITools.AddChild(m_BaseAttrRoot, m_BaseAttrTip);
            JieYuanBaseAttrTip baseAttr = CheckAndAddComp<JieYuanBaseAttrTip>(baseAttrCopy);
            // m_EquipItem may be null here, in which case the block gets only the table row and
            // the comparison flag.
            baseAttr.InitJieYuanBaseAttr(m_Data, m_EquipItem, m_bIsCompare);
            // The power label is only set here, when the block is generated.
            m_JieYuanCombatPower.text = ((int)baseAttr.BaseCombatPower).ToString();
        }
    }

    private void InitFenJieAttr()
    {
        NGUITools.DestroyChildren(m_FenJieAttrRoot.transform);
        if (m_FenJieAttrTip != null)
        {
            //生成分解界面
            GameObject fenJieAttrCopy = NGUITools.AddChild(m_FenJieAttrRoot, m_FenJieAttrTip);
            JieYuanFenJieTip baseAttr = CheckAndAddComp<JieYuanFenJieTip>(fenJieAttrCopy);
            baseAttr.InitFenJie(m_Data);
            // Without a suit, InitSuitAttr creates no block below, so the separator line of this
            // block is closed.
            if (m_Data.SuitId == 0)
            {
                baseAttr.CloseLine();
            }
        }
    }

    public void InitSuitAttr()
    {
        NGUITools.DestroyChildren(m_SuitAttrRoot.transform);
        // The suit root stays empty when the item has no suit, and UpdateSize then skips it.
        if (m_SuitAttrTip != null && m_Data.SuitId != 0)
        {
            //生成套装属性
            GameObject suitAttrCopy = NGUITools.AddChild(m_SuitAttrRoot, m_SuitAttrTip);
            JieYuanSuitAttrTip suitAttr = CheckAndAddComp<JieYuanSuitAttrTip>(suitAttrCopy);
            suitAttr.InitSuitAttr(m_Data, false);
        }
    }

    public void ShowBtn()
    {
        // Both the item control and an instance are needed; otherwise the show request is cleared
        // and the button stays hidden.
        if (m_ItemCtrl == null || m_EquipItem == null)
        {
            m_IsShowButton = false;
            return;
        }
        m_ButtonObj.SetActive(true);

        // The button logic gets the equipped state so it can offer actions matching it.
        bool isInEquiped = GameManager.gameManager.PlayerDataPool.JieYuanData.GetJieYuanItemInEquipByGuid(m_EquipItem.Guid) != null;
        m_ButtonControl.InitJieYuanEquipBtn(m_EquipItem, isInEquiped);
    }

    public void InitGetPath()
    {
        Tab_GetPathInfo vGetPathInfo = DataInstance<Tab_GetPathInfo>.Instance.GetDataById(m_Data.GetPathId);

        if (vGetPathInfo != null)
        {
            // The label text comes from the client dictionary key "#{NoPathID}" of the get-path
            // row.
            m_NoPathLabel.text = StrDictionary.GetClientDictionaryString("#{" + vGetPathInfo.NoPathID + "}");
            return;
        }
        // When the row is missing, only an error is logged and the label keeps its previous text.
        Debug.LogError("Tab_GetPathInfo表 ID 为 " + m_Data.GetPathId + " 的数据不存在！");
    }
    void InitSpecialSymbol()
    {
        int special = m_Data.SpecialSymbol;
        m_JieYuanSymbol.gameObject.SetActive(true);
        // Values 0, 1 and 2 each pick a tip sprite; any other value hides the symbol.
        switch (special)
        {
            case 0: m_JieYuanSymbol.spriteName = "JieYuan_Tip_1"; break;
            case 1: m_JieYuanSymbol.spriteName = "JieYuan_Tip_2"; break;
            case 2: m_JieYuanSymbol.spriteName = "JieYuan_Tip_3"; break;
            default: m_JieYuanSymbol.gameObject.SetActive(false); break;
        }
        return;
    }

    /// <summary>
    /// Called every frame from Update. Any touch that is Moved, Ended or Stationary keeps the tip
    /// open. Otherwise each touch's ray is tested against every collider hit, and a hit on exactly
    /// the background object or m_ButtonGo also keeps it open; a child of those objects does not
    /// count. For example, a single finger that has just touched outside both objects closes the
    /// UI.
    /// </summary>
    public void CheckToClose()
    {
        if (Input.touchCount > 0)
        {
            bool needHide = true;
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);
                if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Stationary)
                {
                    needHide = false;
                    break;
                }
                Ray ray = UICamera.mainCamera.ScreenPointToRay(touch.position);
                RaycastHit[] hits = Physics.RaycastAll(ray);
                foreach (RaycastHit hit in hits)
                {
                    if (hit.collider.gameObject == m_BgIcon)
                    {
                        needHide = false;
                        break;
                    }
                    if (m_ButtonGo != null && hit.collider.gameObject == m_ButtonGo)
                    {
                        needHide = false;
                        break;
                    }
                }
                if (needHide == false)
                {
                    break;
                }
            }
            if (needHide == true)
            {
                ClosePopEquipUI();
            }
        }
    }

    /// <summary>
    /// Deselects the item control and drops the reference, which makes the next Init bind the
    /// fields again through InitBaseInfo.
    /// </summary>
    public void ClosePopEquipUI()
    {
        if (m_EquipCtrl != null)
        {
            m_EquipCtrl.SetSelect(false);
        }

        m_EquipCtrl = null;

        UIManager.CloseUI(UIInfo.TipJieYuanEquip, true, false);
    }
}

/*
 * Builds one popup tip for a single XingZhang item and places it on screen. Awake fills the widget
 * fields from the prefab's attribute lists. Init reads the item and its controller from the player
 * data pool, while Init_Compare takes the item as an argument. Either path looks up the item's
 * table row, may show action buttons, and builds each attribute section under its root. A sizing
 * pass then stacks the built sections vertically and sets the background height. Update checks
 * touches every frame and closes the tip when a new touch misses both the background and the
 * controller's root object.
 */
using Shark;
using System.Collections.Generic;
using UnityEngine;

public class TipXingZhangEquip : ComponentBase
{
    private GameObject m_BgIcon = null;
    private GameObject m_BaseAttrRoot = null;
    private GameObject m_MiracleAttrRoot = null;
    private GameObject m_FenJieAttrRoot = null;
    private GameObject m_ExtroInfoRoot = null;
    private GameObject m_BaseAttrTip = null;
    private GameObject m_MiracleOrXiLianAttrTip = null;
    private GameObject m_FenJieAttrTip = null;
    private GameObject m_ExtroInfoTip = null;

    private GameObject m_XingZhangLimitObj = null;
    private GameObject m_ButtonObj = null;
    private GameObject m_StarRoot = null;

    private UIScrollView m_EquipScrollView = null;
    private XingZhangItemCtrl m_EquipCtrl = null;
    private ItemButtonLogic m_ButtonControl = null;
    private BoxCollider m_CenterBox = null;
    private UIWidget m_AnchorWidget = null;

    private UILabel m_ItemName = null;
    private UILabel m_XingZhangCombatPower = null;
    private UILabel m_LeftLimitLabel = null;
    private UILabel m_RightLimitLabel = null;
    private UISprite m_QuailtyBg = null;
    private UISprite m_TopRightTitle = null;

    /// <summary>
    /// Item being shown. A Guid of zero or less selects the table-based paths: the tipicon_14
    /// title, the placeholder combat text and random miracle attributes.
    /// </summary>
    private GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit m_EquipItem = null;
    private Tab_XingZhangItemBase m_Data = null;
    /// <summary>
    /// Controller taken from the player data pool. It is deselected and cleared when the tip
    /// closes, and ShowBtn needs it in order to show buttons.
    /// </summary>
    private XingZhangItemCtrl m_ItemCtrl = null;
    /// <summary>
    /// Root object of m_ItemCtrl. Touches that hit it do not close the tip.
    /// </summary>
    private GameObject m_ButtonGo = null;

    bool m_IsShowButton = false;


    // 初始化
    private void InitInspector()
    {
        // Each index must match the order of the prefab's lists. The game object list needs at
        // least 16 entries, the label list 4 and the sprite list 2.
        AttributeList attr_list = GetAttrList();

        List<GameObject> game_list = attr_list.m_lstGameObj;
        List<UISprite> sprite_list = attr_list.m_lstSprite;
        List<UILabel> label_list = attr_list.m_lstLabel;
        List<UIButton> btn_list = attr_list.m_lstUIButton;

        m_BgIcon = game_list[0];
        m_BaseAttrRoot = game_list[1];
        m_MiracleAttrRoot = game_list[2];
        m_BaseAttrTip = game_list[3];
        m_MiracleOrXiLianAttrTip = game_list[4];
        m_XingZhangLimitObj = game_list[5];
        m_ButtonObj = game_list[6];
        m_ButtonControl = CheckAndAddComp<ItemButtonLogic>(game_list[6]);
        // These use GetComponent and can be null if the object lacks the component. The button
        // logic and item controller above go through CheckAndAddComp instead.
        m_EquipScrollView = game_list[7].GetComponent<UIScrollView>();
        m_EquipCtrl = CheckAndAddComp<XingZhangItemCtrl>(game_list[8]);
        m_CenterBox = game_list[9].GetComponent<BoxCollider>();
        m_AnchorWidget = game_list[10].GetComponent<UIWidget>();
        m_FenJieAttrRoot = game_list[11];
        m_FenJieAttrTip = game_list[12];
        m_ExtroInfoRoot = game_list[13];
        m_ExtroInfoTip = game_list[14];
        m_StarRoot = game_list[15];

        m_ItemName = label_list[0];
        m_XingZhangCombatPower = label_list[1];
        m_LeftLimitLabel = label_list[2];
        m_RightLimitLabel = label_list[3];
        m_QuailtyBg = sprite_list[0];
        m_TopRightTitle = sprite_list[1];
    }

    public override void Awake()
    {
        InitInspector();
    }

    // 每帧检测是否需要关闭
    public override void Update()
    {
        CheckToClose();
    }

    // 缩放
    private void ScaleEffect(bool bIsRight)
    {
        if (m_AnchorWidget != null)
        {
            // The pivot sits on the edge nearest the anchor so the tip grows outward from it. Each
            // child is shifted half a width to match: with width 400 and bIsRight true, the pivot
            // is TopLeft and every child moves to x = 200.
            if (bIsRight)
            {
                m_AnchorWidget.pivot = UIWidget.Pivot.TopLeft;

                for (int i = 0; i < m_AnchorWidget.transform.childCount; ++i)
                {
                    m_AnchorWidget.transform.GetChild(i).localPosition = new Vector3(m_AnchorWidget.width / 2, 0, 0);
                }
            }
            else
            {
                m_AnchorWidget.pivot = UIWidget.Pivot.TopRight;

                for (int i = 0; i < m_AnchorWidget.transform.childCount; ++i)
                {
                    m_AnchorWidget.transform.GetChild(i).localPosition = new Vector3(-m_AnchorWidget.width / 2, 0, 0);
                }
            }

            // An existing TweenScale is reused and reconfigured, so repeated opens do not stack
            // components. It scales from zero to full size in 0.25 s, ignoring time scale.
            TweenScale ts = m_AnchorWidget.gameObject.GetComponent<TweenScale>();
            if (ts == null)
            {
                ts = m_AnchorWidget.gameObject.AddComponent<TweenScale>();
            }
            ts.from = Vector3.zero;
            ts.to = new Vector3(1f, 1f, 1f);
            ts.style = UITweener.Style.Once;
            ts.duration = 0.25f;
            ts.delay = 0f;
            ts.ignoreTimeScale = true;
            ts.animationCurve = new AnimationCurve(new Keyframe[] { 
                new Keyframe(0, 0.001708984f, 2.513753f, 2.513753f), 
                new Keyframe(0.25f, 0.65f, 2.32096f, 1.031073f), 
                new Keyframe(1, 1, 0.09053117f, 0.09053117f)
            });
        }
    }

    /// <summary>
    /// Full path for a standalone tip. The pop-in starts before any data checks. A null item closes
    /// the UI, but a missing table row just returns and leaves the sections unfilled and unsized.
    /// </summary>
    public void Init(Vector3 pos, bool bIsRight, bool bIsShowBtn)
    {
        ScaleEffect(bIsRight);

        m_IsShowButton = bIsShowBtn;

        m_ItemCtrl = GameManager.gameManager.PlayerDataPool.XingZhangItemCtrl;
        m_EquipItem = GameManager.gameManager.PlayerDataPool.TipXingZhangItem;

        if (m_ItemCtrl != null)
        {
            m_ButtonGo = m_ItemCtrl.rootObj;
        }
        else
        {
            m_ButtonGo = null;
        }

        if (m_EquipItem == null)
        {
            ClosePopEquipUI();
            return;
        }

        m_Data = DataInstance<Tab_XingZhangItemBase>.Instance.GetDataById(m_EquipItem.Id);

        if (m_Data == null)
        {
            return;
        }

        //如果是其他玩家  则不能显示按钮
        if (!GameManager.gameManager.OtherPlayerData.IsOtherTips && !GameManager.gameManager.PlayerDataPool.IsAuctionTip)
        {
            if (bIsShowBtn)
            {
                ShowBtn();
            }
        }

        // The sections must be built before CheckLine and UpdateSize, because both read the child
        // counts of the section roots.
        InitBaseInfo();
        InitStarCount();
        InitAddCombatValue();
        InitEquiped();
        InitBaseAttr();
        InitMiracleAttr();
        InitExtraInfo();
        InitFenJieAttr();
        CheckLine();
        UpdateSize(pos,bIsRight);
    }

    /// <summary>
    /// Compare variant. It plays no scale effect, skips stars and extra info, returns without
    /// closing on a null item, and sizes without moving the tip. The pop-in and placement are left
    /// to the caller.
    /// </summary>
    public void Init_Compare(GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit vItem,bool bIsShowBtn, bool bIsCompare = false)
    {
        m_IsShowButton = bIsShowBtn;

        m_ItemCtrl = GameManager.gameManager.PlayerDataPool.XingZhangItemCtrl;
        m_EquipItem = vItem;

        if (m_ItemCtrl != null)
        {
            m_ButtonGo = m_ItemCtrl.rootObj;
        }
        else
        {
            m_ButtonGo = null;
        }

        if (m_EquipItem == null)
        {
            return;
        }

        m_Data = DataInstance<Tab_XingZhangItemBase>.Instance.GetDataById(m_EquipItem.Id);

        if (m_Data == null)
        {
            return;
        }

        //如果是其他玩家  则不能显示按钮
        if (!GameManager.gameManager.OtherPlayerData.IsOtherTips && !GameManager.gameManager.PlayerDataPool.IsAuctionTip)
        {
            if (bIsShowBtn)
            {
                ShowBtn();
            }
        }

        InitBaseInfo();
        InitAddCombatValue();
        InitBaseAttr();
        InitEquiped();
        InitMiracleAttr();
        InitFenJieAttr();
        CheckLine();
        UpdateSize_Compare();
    }

    private void InitBaseInfo()
    {
        if(m_QuailtyBg!=null)
            m_QuailtyBg.spriteName = PopTip.GetQualityBg(m_Data.Quality);

        m_EquipCtrl.ChangeItem(m_EquipItem);
        m_ItemName.text = m_Data.Name;
        // The text starts with the quality's color prefix, then one of two dictionary strings:
        // quality 5 or above uses 1663368, lower quality uses 1663369.
        m_LeftLimitLabel.text = ColorManager.ItemQualityColor[m_Data.Quality];
        if (m_Data.Quality >= 5)
        {
            m_LeftLimitLabel.text += StrDictionary.GetSimpleString(1663368);
        }
        else
        {
            m_LeftLimitLabel.text += StrDictionary.GetSimpleString(1663369);
        }

        m_RightLimitLabel.text = BenYuanData.GetJieLvl2(m_Data.Step);
    }

    private void InitEquiped()
    {
        // There are three outcomes: equipped shows tipicon_15, unequipped with Guid <= 0 shows
        // tipicon_14, and everything else hides the title.
        bool bIsEquiped = GameManager.gameManager.PlayerDataPool.XingZhangData.IsEquiped(m_EquipItem.Guid);
        if (bIsEquiped)
        {
            m_TopRightTitle.gameObject.SetActive(true);
            m_TopRightTitle.spriteName = "tipicon_15";
        }
        else if (m_EquipItem.Guid <= 0)
        {
            m_TopRightTitle.gameObject.SetActive(true);
            m_TopRightTitle.spriteName = "tipicon_14";
        }
        else
        {
            m_TopRightTitle.gameObject.SetActive(false);
        }
    }

    private void InitStarCount()
    {
        // Stars are drawn only when the root has exactly 10 child icons. All icons are hidden
        // first, then the first Level icons are shown: Level 3 turns on children 0, 1 and 2.
        if (m_StarRoot == null || m_StarRoot.transform.childCount != 10)
        {
            return;
        }

        for (int i = 0; i < m_StarRoot.transform.childCount; i++)
        {
            Transform star_icon = m_StarRoot.transform.GetChild(i);
            if (star_icon != null)
            {
                star_icon.gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < m_EquipItem.Level; i++)
        {
            Transform star_icon = m_StarRoot.transform.GetChild(i);
            if (star_icon != null)
            {
                star_icon.gameObject.SetActive(true);
            }
        }
    }

    private void InitAddCombatValue()
    {
        //增加战斗力
        if (m_EquipItem != null)
        {
            // Combat power is computed only for items with a positive Guid. Other items show
            // dictionary string 1662171.
            if (m_EquipItem.Guid > 0)
            {
                m_XingZhangCombatPower.text = GameManager.gameManager.PlayerDataPool.XingZhangData.GetCombatPower(m_EquipItem).ToString();
            }
            else
            {
                m_XingZhangCombatPower.text = StrDictionary.GetSimpleString(1662171);
            }
        }
        else
        {
            m_XingZhangCombatPower.text = string.Empty;
        }
    }

    private void InitFenJieAttr()
    {
        //分解属性
        if (m_FenJieAttrTip != null)
        {
            // The section is built only while its root is empty, so it is created once per tip
            // instance. NGUITools.AddChild instantiates the tip prefab under the root.
            if (m_FenJieAttrRoot.transform.childCount == 0)
            {
                GameObject fen_jie_obj = NGUITools.AddChild(m_FenJieAttrRoot, m_FenJieAttrTip);

                JieYuanFenJieTip fen_jie = CheckAndAddComp<JieYuanFenJieTip>(fen_jie_obj);
                fen_jie.InitFenJie(m_Data);
            }
        }
    }

    private void InitExtraInfo()
    {
        //额外信息
        if (m_ExtroInfoRoot != null)
        {
            if (m_ExtroInfoRoot.transform.childCount == 0)
            {
                GameObject extro_obj = NGUITools.AddChild(m_ExtroInfoRoot, m_ExtroInfoTip);

                TipExtraInfo extroinfo = CheckAndAddComp<TipExtraInfo>(extro_obj);
                // The extra info section is keyed only by the item's SeasonId.
                extroinfo.InitInfo(m_EquipItem.SeasonId);
            }
        }
    }

    private void InitBaseAttr()
    {
        if (m_BaseAttrTip != null)
        {
            if (m_BaseAttrRoot.transform.childCount == 0)
            {
                GameObject base_attr_obj = NGUITools.AddChild(m_BaseAttrRoot, m_BaseAttrTip);

                BaseAttrTip base_attr = CheckAndAddComp<BaseAttrTip>(base_attr_obj);
                // Base attributes come from the item's table Id and its SeasonId.
                base_attr.InitXingZhangBaseAttr(m_EquipItem.Id,m_EquipItem.SeasonId);
            }
        }
    }

    private void InitMiracleAttr()
    {
        if (m_MiracleOrXiLianAttrTip != null)
        {
            if (m_MiracleAttrRoot.transform.childCount == 0)
            {
                // An item with Guid <= 0 gets random miracle attributes from its table row. Any
                // other item gets the attributes carried by the item itself.
                if (m_EquipItem.Guid <= 0)
                {
                    GameObject miracle_obj = NGUITools.AddChild(m_MiracleAttrRoot, m_MiracleOrXiLianAttrTip);

                    MiracleOrXiLianAttrTip miracle_attr = CheckAndAddComp<MiracleOrXiLianAttrTip>(miracle_obj);
                    miracle_attr.InitRandomMiracleAttr(m_Data);
                }
                else
                {
                    GameObject miracle_obj = NGUITools.AddChild(m_MiracleAttrRoot, m_MiracleOrXiLianAttrTip);

                    MiracleOrXiLianAttrTip miracle_attr = CheckAndAddComp<MiracleOrXiLianAttrTip>(miracle_obj);
                    miracle_attr.InitMiracleAttr(m_EquipItem);
                }
            }
        }
    }

    private void CheckLine()
    {
        // CloseLine is called on the first child of the FenJie root, which is the last section in
        // the vertical stack.
        if (m_FenJieAttrRoot.transform.childCount > 0)
        {
            JieYuanFenJieTip fen_jie_tip = CheckAndAddComp<JieYuanFenJieTip>(m_FenJieAttrRoot.transform.GetChild(0).gameObject);
            fen_jie_tip.CloseLine();
        }
    }

    /// <summary>
    /// Section stacking: base attributes stay at the top, and each later section sits 20 units
    /// below the running total. Example: base 100 and miracle 80 put the miracle root at y = -120
    /// and the extra info root at y = -220. attr_height only positions the sections. The background
    /// height comes from the scroll view bounds.
    /// </summary>
    private void UpdateSize_Compare()
    {
        int height = 172;
        int attr_height = 0;

        if (m_BaseAttrRoot.transform.childCount != 0)
        {
            BaseAttrTip base_attr = CheckAndAddComp<BaseAttrTip>(m_BaseAttrRoot.transform.GetChild(0).gameObject);
            attr_height += base_attr.BaseAttrHeight;
        }

        if (m_MiracleAttrRoot.transform.childCount != 0)
        {
            attr_height += 20;

            m_MiracleAttrRoot.transform.localPosition = new Vector3(0, -attr_height, 0);
            MiracleOrXiLianAttrTip miracle_attr = CheckAndAddComp<MiracleOrXiLianAttrTip>(m_MiracleAttrRoot.transform.GetChild(0).gameObject);
            attr_height += miracle_attr.MiracleAttrHeight;
        }

        if (m_ExtroInfoRoot.transform.childCount != 0)
        {
            attr_height += 20;

            m_ExtroInfoRoot.transform.localPosition = new Vector3(0, -attr_height, 0);
            TipExtraInfo extra_info = CheckAndAddComp<TipExtraInfo>(m_ExtroInfoRoot.transform.GetChild(0).gameObject);
            attr_height += extra_info.BaseAttrHeight;
        }

        if (m_FenJieAttrRoot.transform.childCount != 0)
        {
            attr_height += 20;

            m_FenJieAttrRoot.transform.localPosition = new Vector3(0, -attr_height, 0);
            JieYuanFenJieTip fen_jie = CheckAndAddComp<JieYuanFenJieTip>(m_FenJieAttrRoot.transform.GetChild(0).gameObject);
            attr_height += fen_jie.BaseAttrHeight;
        }

        // The height starts at 172 plus the scroll content height. Content taller than 195 fixes
        // the height at 360, moves the limit object to -360, uses a 200-high collider centered on
        // zero and keeps dragging enabled.
        height += (int)m_EquipScrollView.bounds.size.y;

        if (m_EquipScrollView.bounds.size.y > 195)
        {
            height = 360;
            m_XingZhangLimitObj.transform.localPosition = new Vector3(0, -360, 0);
            m_CenterBox.center = Vector3.zero;
            m_CenterBox.size = new Vector3(m_EquipScrollView.bounds.size.x, 200, m_EquipScrollView.bounds.size.z);

            m_EquipScrollView.disableDragIfFits = false;
        }
        else
        {
            // With content that fits, the collider matches the bounds and is raised by half the
            // leftover space. Bounds of 150 give y = 50, a center of (0, 25, 0) and a height of
            // 322.
            int y = 200 - (int)m_EquipScrollView.bounds.size.y;
            m_CenterBox.center = new Vector3(0, y / 2, 0);
            m_CenterBox.size = m_EquipScrollView.bounds.size;
            m_EquipScrollView.disableDragIfFits = true;
        }

        // Continuing the example: 322 + 60 = 382. With the button shown, it sits at y = -372 and
        // the height becomes 472. Any result above 576 is capped.
        height += 60;

        if (m_ButtonObj.activeSelf)
        {
            m_ButtonObj.transform.localPosition = new Vector3(0, -height + 10, 0);
            height += 90;
        }

        if (height > 576)
        {
            height = 576;
        }

        m_BgIcon.GetComponent<UISprite>().height = height;
    }

    /// <summary>
    /// Same sizing and stacking as UpdateSize_Compare. It then shifts the requested position
    /// sideways and upward so the tip stays on screen.
    /// </summary>
    private void UpdateSize(Vector3 pos, bool bIsRight)
    {
        int height = 172;
        int attr_height = 0;

        if (m_BaseAttrRoot.transform.childCount != 0)
        {
            BaseAttrTip base_attr = CheckAndAddComp<BaseAttrTip>(m_BaseAttrRoot.transform.GetChild(0).gameObject);
            attr_height += base_attr.BaseAttrHeight;
        }

        if (m_MiracleAttrRoot.transform.childCount != 0)
        {
            attr_height += 20;

            m_MiracleAttrRoot.transform.localPosition = new Vector3(0, -attr_height, 0);
            MiracleOrXiLianAttrTip miracle_attr = CheckAndAddComp<MiracleOrXiLianAttrTip>(m_MiracleAttrRoot.transform.GetChild(0).gameObject);
            attr_height += miracle_attr.MiracleAttrHeight;
        }

        if (m_ExtroInfoRoot.transform.childCount != 0)
        {
            attr_height += 20;
            m_ExtroInfoRoot.transform.localPosition = new Vector3(0, -attr_height, 0);
            TipExtraInfo extra_info = CheckAndAddComp<TipExtraInfo>(m_ExtroInfoRoot.transform.GetChild(0).gameObject);
            attr_height += extra_info.BaseAttrHeight;
        }

        if (m_FenJieAttrRoot.transform.childCount != 0)
        {
            attr_height += 20;

            m_FenJieAttrRoot.transform.localPosition = new Vector3(0, -attr_height, 0);
            JieYuanFenJieTip fen_jie = CheckAndAddComp<JieYuanFenJieTip>(m_FenJieAttrRoot.transform.GetChild(0).gameObject);
            attr_height += fen_jie.BaseAttrHeight;
        }

        height += (int)m_EquipScrollView.bounds.size.y;

        if (m_EquipScrollView.bounds.size.y > 195)
        {
            height = 360;
            m_XingZhangLimitObj.transform.localPosition = new Vector3(0, -360, 0);
            m_CenterBox.center = Vector3.zero;
            m_CenterBox.size = new Vector3(m_EquipScrollView.bounds.size.x, 200, m_EquipScrollView.bounds.size.z);

            m_EquipScrollView.disableDragIfFits = false;
        }
        else
        {
            int y = 200 - (int)m_EquipScrollView.bounds.size.y;
            m_CenterBox.center = new Vector3(0, y / 2, 0);
            m_CenterBox.size = m_EquipScrollView.bounds.size;
            m_EquipScrollView.disableDragIfFits = true;
        }

        height += 60;

        if (m_ButtonObj.activeSelf)
        {
            m_ButtonObj.transform.localPosition = new Vector3(0, -height + 10, 0);
            height += 90;
        }

        if (height > 576)
        {
            height = 576;
        }

        m_BgIcon.GetComponent<UISprite>().height = height;

        // The x position moves half the background width toward the chosen side. With w = 400 and
        // pos.x = 100, a right-side tip lands at x = 300.
        float w = m_BgIcon.GetComponent<UISprite>().width;
        float h = (float)height;

        if (bIsRight)
        {
            pos.x += (w / 2);
        }
        else
        {
            pos.x -= (w / 2);
        }

        UIRoot ui_root = UIRoot.list[0];
        if (ui_root == null)
        {
            Debug.LogError("UIRoot is null !");
        }

        // The position is raised when the tip's bottom would fall below the root's bottom edge.
        // With manualHeight 720 (half 360), h = 500 and pos.y = -100, 260 < 500, so pos.y becomes
        // 140.
        float ui_root_half_height = ui_root.manualHeight / 2;

        if ((pos.y + ui_root_half_height) < h)
        {
            pos.y = h - ui_root_half_height;
        }

        this.rootObj.transform.localPosition = pos;
    }

    /// <summary>
    /// Without a controller, the flag is cleared and the button stays hidden. Otherwise the
    /// equipped and favourite states are looked up by Guid and passed to the button logic.
    /// </summary>
    private void ShowBtn()
    {
        if (m_ItemCtrl == null)
        {
            m_IsShowButton = false;
            return;
        }

        m_ButtonObj.SetActive(true);

        bool bIsEquiped = GameManager.gameManager.PlayerDataPool.XingZhangData.IsEquiped(m_EquipItem.Guid);

        bool bIsFaved = GameManager.gameManager.PlayerDataPool.XingZhangData.IsFaved(m_EquipItem.Guid);

        m_ButtonControl.InitXingZhangEquipBtn(m_EquipItem, bIsEquiped, bIsFaved);
    }

    //点击关闭
    private void CheckToClose()
    {
        // Only touch input is checked. Any touch in the Moved, Ended or Stationary phase keeps the
        // tip open. Each other touch is raycast through all colliders from the UI camera, and a
        // hit on the background or the controller's root also keeps it open.
        if (Input.touchCount > 0)
        {
            bool bNeedClose = true;

            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);

                if ((touch.phase == TouchPhase.Moved) || (touch.phase == TouchPhase.Ended) || (touch.phase == TouchPhase.Stationary))
                {
                    bNeedClose = false;
                    break;
                }

                RaycastHit[] hits = Physics.RaycastAll(UICamera.mainCamera.ScreenPointToRay(touch.position));

                foreach (RaycastHit hit in hits)
                {
                    if (hit.collider.gameObject == m_BgIcon)
                    {
                        bNeedClose = false;
                        break;
                    }
                    else if (m_ButtonGo != null && hit.collider.gameObject == m_ButtonGo)
                    {
                        bNeedClose = false;
                        break;
                    }
                }

                if (!bNeedClose)
                {
                    break;
                }
            }

            if (bNeedClose)
            {
                ClosePopEquipUI();
            }
        }
    }

    /// <summary>
    /// Deselects the controller before dropping the reference, then closes UI 459. Init also calls
    /// this when there is no item to show.
    /// </summary>
    private void ClosePopEquipUI()
    {
        if (m_ItemCtrl != null)
        {
            m_ItemCtrl.SetSelect(false);
        }
        m_ItemCtrl = null;
        UIManager.CloseUI(459);
    }
}

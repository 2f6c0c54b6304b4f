/*
 * Builds, sizes and places a popup tip for one row of Tab_XingHunItemBase. Awake binds the widgets
 * by list index. Init, or Init_Compare, then loads the row, fills the header, and creates the
 * base-attribute, max-level and FenJie sub-tips from templates under their roots. It can also
 * enable the action buttons. UpdateSize or Update_Compare then stacks those sections and sets the
 * background height. Every frame, Update closes the tip when a fresh touch lands outside the
 * background and outside the item button object.
 */
using Shark;
using UnityEngine;

public class TipTeZhiEquip : ComponentBase
{
    #region 界面变量
    private GameObject m_BgIcon;
    private UISprite m_QuailtyBg;
    private TeZhiItemCtrl m_EquipCtrl;
    private UILabel m_TeZhiName;
    private UILabel m_TeZhiComponent;
    private UILabel m_TeZhiCombat;
    private UIScrollView m_EquipScrollView;
    private GameObject m_BaseAttrRoot;
    private GameObject m_MaxLvlRoot;
    private GameObject m_FenJieRoot;
    private GameObject m_BaseAttrTip;
    private GameObject m_MaxLvlTip;
    private GameObject m_FenJieATip;
    private GameObject m_GetPathObj;
    private UILabel m_NoPathLabel;
    private GameObject m_ButtonObj;
    private ItemButtonLogic m_ButtonControl;
    private BoxCollider m_CenterBox;
    private UIWidget m_AnchorWidget;
    #endregion
    #region 变量
    private GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem m_EquipItem;
    private Tab_XingHunItemBase m_Data = null;
    private TeZhiItemCtrl m_ItemCtrl = null;
    private GameObject m_ButtonGo = null;
    private bool m_IsShowButton = false;
    private bool m_bIsCompare = false;
    #endregion

    #region 初始化
    /// <summary>
    /// The indices must match the prefab's AttributeList order: m_lstGameObj needs at least 14
    /// entries, m_lstLabel 4 and m_lstSprite 1. A shorter list throws ArgumentOutOfRangeException,
    /// and a missing AttributeList throws on the first access.
    /// </summary>
    private void InitInspector()
    {
        //控制器挂到节点上
        var squad = rootTransform.GetComponent<AttributeList>();
        System.Collections.Generic.List<GameObject> lst = squad.m_lstGameObj;
        m_BgIcon = lst[0];
        m_EquipCtrl = CheckAndAddComp<TeZhiItemCtrl>( lst[1]);
        m_EquipScrollView = lst[2].GetComponent<UIScrollView>();
        m_BaseAttrRoot = lst[3];
        m_MaxLvlRoot = lst[4];
        m_FenJieRoot = lst[5];
        m_BaseAttrTip = lst[6];
        m_MaxLvlTip = lst[7];
        m_FenJieATip = lst[8];
        m_GetPathObj = lst[9];
        m_ButtonObj = lst[10];
        m_ButtonControl = CheckAndAddComp<ItemButtonLogic>( lst[11]);
        m_CenterBox = lst[12].GetComponent<BoxCollider>();
        m_AnchorWidget = lst[13].GetComponent<UIWidget>();

        System.Collections.Generic.List<UILabel> lstLabel = squad.m_lstLabel;
        m_TeZhiName = lstLabel[0];
        m_TeZhiComponent = lstLabel[1];
        m_TeZhiCombat = lstLabel[2];
        m_NoPathLabel = lstLabel[3];

        m_QuailtyBg = squad.m_lstSprite[0];
    }

    public override void Awake()
    {
        // Binding runs here so every field is set before any Init call reads it.
        InitInspector();
    }
    #endregion
    #region Update&Dispose
    public override void Update()
    {
        // 点空白处关闭tip
        CheckToClose();
    }

    public override void Dispose()
    {
        // Only the widget references bound in InitInspector are cleared; m_Data, m_EquipItem,
        // m_ItemCtrl and m_ButtonGo keep their values.
        m_BgIcon = null;
        m_EquipCtrl = null;
        m_EquipScrollView = null;
        m_BaseAttrRoot = null;
        m_MaxLvlRoot = null;
        m_FenJieRoot = null;
        m_BaseAttrTip = null;
        m_MaxLvlTip = null;
        m_FenJieATip = null;
        m_GetPathObj = null;
        m_ButtonObj = null;
        m_ButtonControl = null;
        m_CenterBox = null;
        m_AnchorWidget = null;
        //一方面可以检查代码
        //另一方面是 便于判判断 是否被Destroy了   或者是否是Null
        m_TeZhiName = null;
        m_TeZhiComponent = null;
        m_TeZhiCombat = null;
        m_NoPathLabel = null;

        m_QuailtyBg = null;
    } 
    #endregion
    // 弹出动画
    private void ScaleEffect(bool bIsRight)
    {
        // The pivot and child offsets make the tip grow from the side it opens toward. When
        // bIsRight, the pivot is TopLeft and each child moves right by half the width; otherwise
        // the layout is mirrored. For a width of 400, each child sits at x = 200 or x = -200,
        // using integer halving.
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
                    m_AnchorWidget.transform.GetChild(i).localPosition = new Vector3(-m_AnchorWidget.width / 2, 0, 0);
                }
            }

            // An existing TweenScale is reused, so repeated Init calls on one instance reconfigure
            // a single tween instead of adding more. ignoreTimeScale lets it animate from 0 to 1
            // over 0.25 s even when Time.timeScale is 0.
            TweenScale ts = m_AnchorWidget.gameObject.GetComponent<TweenScale>();
            if (ts == null)
            {
                ts = m_AnchorWidget.gameObject.AddComponent<TweenScale>();
            }
            ts.from = new Vector3(0f, 0f, 0f);
            ts.to = new Vector3(1f, 1f, 1f);
            ts.style = UITweener.Style.Once;
            ts.duration = 0.25f;
            ts.delay = 0f;
            ts.ignoreTimeScale = true;
            ts.animationCurve = new AnimationCurve(new Keyframe(0f, 0.001708984f, 2.513753f, 2.513753f)
                                     , new Keyframe(0.25f, 0.65f, 2.32096f, 1.031073f)
                                     , new Keyframe(1f, 1f, 0.09053117f, 0.09053117f));
        }
    }
    #region 初始化
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(int nItemId, Vector3 pos, bool bIsRight,bool bIsShowBtn)
    {
        // 弹出动画
        ScaleEffect(bIsRight);

        // These fields must be set before the section builders run. m_bIsCompare = false makes
        // InitBaseInfo show the player's own level label.
        m_IsShowButton = bIsShowBtn;
        m_bIsCompare = false;
        m_ItemCtrl = GameManager.gameManager.PlayerDataPool.TeZhiItemCtrl;
        m_EquipItem = GameManager.gameManager.PlayerDataPool.TeZhiItem;
        if (m_ItemCtrl != null)
        {
            // CheckToClose treats m_ButtonGo as part of the tip, so touching the item that opened
            // the tip does not close it.
            m_ButtonGo = m_ItemCtrl.rootObj;
        }
        else
        {
            m_ButtonGo = null;
        }
        m_Data = DataInstance<Tab_XingHunItemBase>.Instance.GetDataById(nItemId);
        // An unknown id returns here after the pop-in tween is set up, so no section is filled and
        // rootTransform is not moved.
        if (m_Data == null)
        {
            return;
        }
        // The builders must run before UpdateSize, because UpdateSize measures the children they
        // create and checks whether ShowBtn activated m_ButtonObj.
        InitBaseInfo();
        InitBaseAttr();
        InitMaxLvl();
        InitFenJie();
        InitGetPath();

        // Buttons are only offered for the player's own items, not for another player's tip or an
        // auction tip.
        if (false == GameManager.gameManager.OtherPlayerData.IsOtherTips
            && false == GameManager.gameManager.PlayerDataPool.IsAuctionTip)
        {
            if (bIsShowBtn == true)
            {
                ShowBtn();
            }
        }
        UpdateSize(pos, bIsRight);
    }

    /// <summary>
    /// Lays the sections out vertically and sets the background height. For example, with a scroll
    /// content height of 150, iSpace = 50, GetPath goes to y = -335 and the height becomes 440; an
    /// active button then sits at y = -430 and the height grows to 530.
    /// </summary>
    void UpdateSize(Vector3 pos, bool bIsRight)
    {
        int iBgHeight = 172;//背景的总高度
        int iExtHeight = 0;//扩展属性的高度
        // 基础属性
        if (m_BaseAttrRoot.transform.childCount != 0)
        {
            // The base-attribute tip stays at its root's origin, and its reported height starts
            // the running offset.
            TeZhiBaseAttrTip compoent = CheckAndAddComp<TeZhiBaseAttrTip>(m_BaseAttrRoot.transform.GetChild(0).gameObject);
            iExtHeight += compoent.BaseAttrHeight;
        }
        // 最大等级属性
        if (m_MaxLvlRoot.transform.childCount != 0)
        {
            // Sections are separated by 20 units. With a base height of 80, MaxLvl goes to y =
            // -100; with a MaxLvl height of 60, FenJie then goes to y = -180.
            iExtHeight += 20;
            m_MaxLvlRoot.transform.localPosition = new Vector3(0, -iExtHeight, 0);
            TeZhiMaxLvlTipcs compoent = CheckAndAddComp<TeZhiMaxLvlTipcs>(m_MaxLvlRoot.transform.GetChild(0).gameObject);
            iExtHeight += compoent.BaseAttrHeight;
        }
        // 分解属性
        if (m_FenJieRoot.transform.childCount != 0)
        {
            iExtHeight += 20;
            m_FenJieRoot.transform.localPosition = new Vector3(0, -iExtHeight, 0);
        }

        iBgHeight += (int)m_EquipScrollView.bounds.size.y;
        // Content taller than 195 scrolls inside a fixed 200-unit viewport: GetPath is pinned at y
        // = -370, and the background ends at 475 before the button is added.
        if (m_EquipScrollView.bounds.size.y > 195)// 大于等级行的高度
        {
            iBgHeight = 360;
            m_GetPathObj.transform.localPosition = new Vector3(0, -iBgHeight - 10, 0);
            iBgHeight += 115;

            // When the content overflows, the center collider covers the fixed 200-tall viewport
            // and dragging stays enabled.
            m_CenterBox.center = Vector3.zero;
            m_CenterBox.size = new Vector3(m_EquipScrollView.bounds.size.x, 200, m_EquipScrollView.bounds.size.z);
            m_EquipScrollView.disableDragIfFits = false;
        }
        else
        {
            // Short content shrinks the panel by the unused space iSpace, with 15 units added
            // back. The collider is fitted to the content and raised by iSpace / 2, using integer
            // halving, so it covers the content.
            int iSpace = 200 - (int)m_EquipScrollView.bounds.size.y;
            iBgHeight = 360;
            m_GetPathObj.transform.localPosition = new Vector3(0, -iBgHeight - 10 + iSpace - 15, 0);
            iBgHeight += 115 - iSpace + 15;

            m_CenterBox.center = new Vector3(0, iSpace / 2, 0);
            m_CenterBox.size = m_EquipScrollView.bounds.size;
            m_EquipScrollView.disableDragIfFits = true;
        }

        if (m_ButtonObj.activeSelf)
        {
            // The button row hangs 10 units above the current bottom and adds 90 to the height.
            m_ButtonObj.transform.localPosition = new Vector3(0, -iBgHeight + 10, 0);
            iBgHeight += 90;
        }

        // The background never exceeds 576, even when the sections and buttons add up to more.
        if (iBgHeight > 576)
        {
            iBgHeight = 576;
        }
        m_BgIcon.GetComponent<UISprite>().height = iBgHeight;
        float fX = m_BgIcon.GetComponent<UISprite>().width;
        float fY = iBgHeight;//原来的
        // The anchor point moves by half the background width, so the tip sits beside it on the
        // requested side. With a width of 400 and bIsRight, x goes from 0 to 200.
        if (bIsRight)
        {
            pos.x += fX / 2;
        }
        else
        {
            pos.x -= fX / 2;
        }

        // 如果下方放不下，就改为向上弹出
        UIRoot root = UIRoot.list[0];
        if (root == null)
        {
            Debug.LogError("UIRoot is null !");
        }
        // fZero is half the root's manual height: the distance from the screen center to the
        // bottom edge. The tip hangs fY below pos.y. If that would cross the bottom, pos.y is
        // raised so the bottom edge lands on the screen edge. With manualHeight 720, fY 440 and
        // pos.y -100, -100 + 360 = 260 < 440, so pos.y becomes 80.
        float fZero = root.manualHeight / 2;
        // 改变y
        if ((pos.y + fZero) < fY)
        {
            pos.y = fY - fZero;
        }

        rootTransform.localPosition = pos;
    }

    /// <summary>
    /// 初始化比较界面 只包含基本属性
    /// </summary>
    /// <param name="vItem"></param>
    /// <param name="bIsCompare"></param>
    /// <param name="bIsShowBtn"></param>
    public void Init_Compare(GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem vItem, bool bIsCompare, bool bIsShowBtn = false)
    {
        // Unlike Init, this plays no tween and does not move rootTransform; the comparison
        // container handles both and only the height is set here.
        m_IsShowButton = bIsShowBtn;
        // A true value stops InitBaseInfo from writing the level label and is passed on to the
        // base-attribute tip.
        m_bIsCompare = bIsCompare;
        m_ItemCtrl = GameManager.gameManager.PlayerDataPool.TeZhiItemCtrl;
        m_EquipItem = GameManager.gameManager.PlayerDataPool.TeZhiItem;
        if (m_ItemCtrl != null)
        {
            m_ButtonGo = m_ItemCtrl.rootObj;
        }
        else
        {
            m_ButtonGo = null;
        }
        // Only vItem.Id is read. The button data still comes from PlayerDataPool.TeZhiItem, not
        // from vItem.
        m_Data = DataInstance<Tab_XingHunItemBase>.Instance.GetDataById(vItem.Id);
        if (m_Data == null)
        {
            return;
        }
        InitBaseInfo();
        InitBaseAttr();
        InitMaxLvl();
        InitFenJie();
        InitGetPath();

        if (false == GameManager.gameManager.OtherPlayerData.IsOtherTips
            && false == GameManager.gameManager.PlayerDataPool.IsAuctionTip)
        {
            if (bIsShowBtn == true)
            {
                ShowBtn();
            }
        }
        Update_Compare();
    }

    /// <summary>
    /// Repeats UpdateSize's vertical layout step for step, without the horizontal placement or the
    /// screen-edge check.
    /// </summary>
    public void Update_Compare()
    {
        int iBgHeight = 172;//背景的总高度
        int iExtHeight = 0;//扩展属性的高度
        // 基础属性
        if (m_BaseAttrRoot.transform.childCount != 0)
        {
            TeZhiBaseAttrTip compoent = CheckAndAddComp<TeZhiBaseAttrTip>(m_BaseAttrRoot.transform.GetChild(0).gameObject);
            iExtHeight += compoent.BaseAttrHeight;
        }
        // 最大等级属性
        if (m_MaxLvlRoot.transform.childCount != 0)
        {
            iExtHeight += 20;
            m_MaxLvlRoot.transform.localPosition = new Vector3(0, -iExtHeight, 0);
            TeZhiMaxLvlTipcs compoent = CheckAndAddComp<TeZhiMaxLvlTipcs>(m_MaxLvlRoot.transform.GetChild(0).gameObject);
            iExtHeight += compoent.BaseAttrHeight;
        }
        // 分解属性
        if (m_FenJieRoot.transform.childCount != 0)
        {
            iExtHeight += 20;
            m_FenJieRoot.transform.localPosition = new Vector3(0, -iExtHeight, 0);
        }

        iBgHeight += (int)m_EquipScrollView.bounds.size.y;
        if (m_EquipScrollView.bounds.size.y > 195)// 大于等级行的高度
        {
            iBgHeight = 360;
            m_GetPathObj.transform.localPosition = new Vector3(0, -iBgHeight - 10, 0);
            iBgHeight += 115;

            m_CenterBox.center = Vector3.zero;
            m_CenterBox.size = new Vector3(m_EquipScrollView.bounds.size.x, 200, m_EquipScrollView.bounds.size.z);
            m_EquipScrollView.disableDragIfFits = false;
        }
        else
        {
            int iSpace = 200 - (int)m_EquipScrollView.bounds.size.y;
            iBgHeight = 360;
            m_GetPathObj.transform.localPosition = new Vector3(0, -iBgHeight - 10 + iSpace - 15, 0);
            iBgHeight += 115 - iSpace + 15;

            m_CenterBox.center = new Vector3(0, iSpace / 2, 0);
            m_CenterBox.size = m_EquipScrollView.bounds.size;
            m_EquipScrollView.disableDragIfFits = true;
        }

        if (m_ButtonObj.activeSelf)
        {
            m_ButtonObj.transform.localPosition = new Vector3(0, -iBgHeight + 10, 0);
            iBgHeight += 90;
        }

        if (iBgHeight > 576)
        {
            iBgHeight = 576;
        }
        m_BgIcon.GetComponent<UISprite>().height = iBgHeight;
    }


    /// <summary>
    /// 初始化基础属性
    /// </summary>
    public void InitBaseInfo()
    {
        m_TeZhiName.text = m_Data.Name;
        m_EquipCtrl.ChangeItem(m_Data.Id, false, false);
        // The label is cleared before the level is written, so a previous item's level does not
        // remain. A level of 0 or a missing strengthen entry leaves it empty. In compare and
        // other-player tips the label is not touched here.
        if (false == m_bIsCompare
            && false == GameManager.gameManager.OtherPlayerData.IsOtherTips)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiStrengthenData data = GameManager.gameManager.PlayerDataPool.XingHunData.GetTeZhiStrengthenDataByComponent(m_Data.Component);          
            m_EquipCtrl.SetLevelLabel(string.Empty);
            if (data != null && data.Level > 0)
            {
                m_EquipCtrl.SetLevelLabel("Lv." + data.Level);
            }
        }
        // Component values 1 to 4 each pick a dictionary string; any other value leaves the
        // previous text in place.
        switch (m_Data.Component)
        { 
            case 1:
                m_TeZhiComponent.text = StrDictionary.GetSimpleString(1662479);
                break;
            case 2:
                m_TeZhiComponent.text = StrDictionary.GetSimpleString(1662480);
                break;
            case 3:
                m_TeZhiComponent.text = StrDictionary.GetSimpleString(1662481);
                break;
            case 4:
                m_TeZhiComponent.text = StrDictionary.GetSimpleString(1662482);
                break;
        }

        if (m_QuailtyBg != null)
        {
            m_QuailtyBg.spriteName = PopTip.GetQualityBg(m_Data.Quality);
        }
    }

    /// <summary>
    /// 基础属性
    /// </summary>
    public void InitBaseAttr()
    {
        // A sub-tip is built only while its root is empty. A second Init on the same instance
        // keeps the first sub-tip and its combat text.
        if (m_BaseAttrTip != null && m_BaseAttrRoot.transform.childCount == 0)
        {
            GameObject obj = NGUITools.AddChild(m_BaseAttrRoot, m_BaseAttrTip, true);
            TeZhiBaseAttrTip ctrl = CheckAndAddComp<TeZhiBaseAttrTip>(obj);
            ctrl.InitTeZhiBaseAttr(m_Data, m_bIsCompare);
            // The combat power is cast to int, which truncates toward zero; 123.9 shows as 123.
            m_TeZhiCombat.text = ((int)ctrl.BaseCombatPower).ToString();
        }
    }

    /// <summary>
    /// 最大等级属性
    /// </summary>
    public void InitMaxLvl()
    {
        // Follows the same build-once rule as InitBaseAttr; the template only receives the row's
        // MaxLevel.
        if (m_MaxLvlTip != null && m_MaxLvlRoot.transform.childCount == 0)
        {
            GameObject obj = NGUITools.AddChild(m_MaxLvlRoot, m_MaxLvlTip, true);
            TeZhiMaxLvlTipcs ctrl = CheckAndAddComp<TeZhiMaxLvlTipcs>(obj);
            ctrl.InitMaxLvl(m_Data.MaxLevel);
        }
    }

    public void InitFenJie()
    {
        // Follows the same build-once rule; the template only receives the row's Exp.
        if (m_FenJieATip != null && m_FenJieRoot.transform.childCount == 0)
        {
            GameObject obj = NGUITools.AddChild(m_FenJieRoot, m_FenJieATip, true);
            TeZhiFenJieTip ctrl = CheckAndAddComp<TeZhiFenJieTip>(obj);
            ctrl.InitFenJie(m_Data.Exp);
        }
    }

    /// <summary>
    /// 显示按钮
    /// </summary>
    public void ShowBtn()
    {
        // Without a current item the flag is cleared, but m_ButtonObj keeps whatever active state
        // it already had.
        if (m_EquipItem == null)
        {
            m_IsShowButton = false;
            return;
        }
        else
        {
            m_ButtonObj.SetActive(true);
            // The equipped state, checked by Guid, decides which button set InitTeZhiBtn shows.
            bool bIsEquiped = GameManager.gameManager.PlayerDataPool.XingHunData.IsEquiped(m_EquipItem.Guid);
            m_ButtonControl.InitTeZhiBtn(m_EquipItem, bIsEquiped);
        }
    }

    /// <summary>
    /// 获得途径选项
    /// </summary>
    public void InitGetPath()
    {
        // The row's NoPathID is wrapped as "#{id}" and resolved through the client dictionary. A
        // missing row only logs an error and leaves the label text as it was.
        Tab_GetPathInfo table = DataInstance<Tab_GetPathInfo>.Instance.GetDataById(m_Data.GetPathId);
        if (table != null)
        {
            this.m_NoPathLabel.text = StrDictionary.GetClientDictionaryString(("#{" + table.NoPathID + "}"));
        }
        else
        {
            UnityEngine.Debug.LogError("Tab_GetPathInfo表 ID 为 " + m_Data.GetPathId + " 的数据不存在！");
        }
    }

    #endregion
    #region 判断是否点击除了tip的任何地方 关闭tip
    /// <summary>
    /// 通过监测touch坐标点和物体的碰撞体进行判断
    /// </summary>
    public void CheckToClose()
    {
        // The tip closes only when some touch is new, that is not Moved, Ended or Stationary, and
        // its ray hits neither the background nor m_ButtonGo. Any held or moving touch keeps the
        // tip open for that frame.
        if (Input.touchCount > 0)
        {
            bool bIsClosePop = true;
            {
                for (int i = 0; i < Input.touchCount; i++)
                {
                    Touch touch = Input.GetTouch(i);
                    if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Stationary)
                    {
                        bIsClosePop = false;
                        break;
                    }

                    // RaycastAll uses an unlimited distance on all layers, so the background can
                    // be found behind other colliders.
                    RaycastHit[] hits = Physics.RaycastAll(UICamera.mainCamera.ScreenPointToRay(touch.position));
                    for (int j = 0; j < hits.Length; j++)
                    {
                        if (hits[j].collider.gameObject == m_BgIcon)
                        {
                            bIsClosePop = false;
                            break;
                        }
                        if (m_ButtonGo != null && hits[j].collider.gameObject == m_ButtonGo)
                        {
                            bIsClosePop = false;
                            break;
                        }
                    }

                    // One touch that keeps the tip open is enough to stop checking the rest.
                    if (bIsClosePop == false)
                    {
                        break;
                    }
                }
            }
            if (bIsClosePop)
            {
                //关闭面板
                ClosePopEquipUI();
            }
        }
    }

    public void ClosePopEquipUI()
    {
        // The item display is deselected before the UI closes. The reference is then dropped, so
        // later code on this instance sees m_EquipCtrl as null.
        if (m_EquipCtrl != null)
        {
            m_EquipCtrl.SetSelect(false);
        }
        m_EquipCtrl = null;
        UIManager.CloseUI(UIInfo.TeZhiEquipTipWithEquip);
    }
    #endregion
}

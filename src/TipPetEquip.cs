/*
 * Builds a popup tip for one pet equipment item, either alone through Init or as one side of a
 * comparison through Init_Compare. Awake binds widgets by fixed positions in the attached
 * AttributeList. Either init path then resolves the item and its table row and runs the same fill
 * sequence: name and level, description, base attributes, miracle attributes, combat values,
 * divider, then size. The attribute steps clone sub-tip templates and add their combat power into
 * shared fields that InitAddCombatValue then reads, so that order must hold. Every frame, Update
 * checks touches and closes the tip when a new touch lands off the background and slot.
 */
using System;
using Shark;
using UnityEngine;

public class TipPetEquip : ComponentBase
{
    UILabel m_EquipName;
    UILabel m_QiangHuaLvl;
    ShenShouItemCtrl m_EquipItemCtrl;
    UILabel m_EquipCombatValue;
    UILabel m_EquipCommonValue;
    UILabel m_EquipLimitTitle;
    UILabel m_EquipLimitValue;
    UILabel m_EquipDesc;
    GameObject m_BgIcon;
    UISprite m_QuailtyBg;

    GameObject m_BaseAttrRoot;
    GameObject m_MiracleAttrRoot;
    GameObject m_BaseAttrTip;
    GameObject m_MiracleOrXiLianAttrTip;

    UIScrollView m_EquipScrollView;
    GameObject m_ButtonObj;
    ItemButtonLogic m_ButtonControl;
    private GameObject m_ButtonGo;

    private BoxCollider m_CenterBox;
    private UIWidget m_AnchorWidget;

    private TipQualityEffect m_TipQualityEffect;

    //战力变化箭头
    private GameObject m_CombatUp;
    private GameObject m_CombatDown;
    private AttributeList m_attrlist;

    private ShenShouItemCtrl m_ItemCtrl;
    /// <summary>
    /// Item being shown. When it is null, the tip previews a table row only, which switches
    /// attribute filling to preview variants and the combat labels to a fixed string.
    /// </summary>
    private GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem m_EquipItem;
    private GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem m_OtherEquipItem; //对比的装备
    private int m_nQHLvl;
    private bool m_IsShowButton = false;
    private bool m_bIsEquiped = false;
    /// <summary>
    /// Combat totals built up by InitBaseAttr and InitMiracleAttr. InitAddCombatValue later
    /// overwrites the base total with the item's own combat value before adding the extra power.
    /// </summary>
    private float m_fAddCombatPower = 0;
    private float m_fBaseCombatPower = 0;
    /// <summary>
    /// Passed through to the button logic; it stays -1 until an init call sets it.
    /// </summary>
    private int m_nUnitId = -1;

    private Tab_ShenShouEquipBase m_ShenShouEquipData = null;

    /// <summary>
    /// Resets per-tip state to defaults, then binds widgets. InitBind needs rootTransform to carry
    /// an AttributeList holding at least 22 game objects.
    /// </summary>
    public override void Awake()
    {
        m_ButtonGo = null;
        m_nQHLvl = -1;
        m_IsShowButton = false;
        m_bIsEquiped = false;
        m_fAddCombatPower = 0;
        m_fBaseCombatPower = 0;
        m_nUnitId = -1;
        InitBind();
    }

    /// <summary>
    /// Runs the outside-touch close check on every frame while this component updates.
    /// </summary>
    public override void Update()
    {
        CheckToClose();
    }

    /// <summary>
    /// Only clears references; it does not deactivate or destroy any widget.
    /// </summary>
    public override void Dispose()
    {
        m_EquipName = null;
        m_QiangHuaLvl = null;
        m_EquipItemCtrl = null;
        m_EquipCombatValue = null;
        m_EquipCommonValue = null;
        m_EquipLimitTitle = null;
        m_EquipLimitValue = null;
        m_EquipDesc = null;
        m_BgIcon = null;
        m_QuailtyBg = null;

        m_BaseAttrRoot = null;
        m_MiracleAttrRoot = null;
        m_BaseAttrTip = null;
        m_MiracleOrXiLianAttrTip = null;

        m_EquipScrollView = null;
        m_ButtonObj = null;
        m_ButtonControl = null;
        m_CenterBox = null;
        m_AnchorWidget = null;
        m_TipQualityEffect = null;
        m_CombatUp = null;
        m_CombatDown = null;
        m_attrlist = null;

        m_ItemCtrl = null;
        m_EquipItem = null;
        m_OtherEquipItem = null;
        m_ButtonGo = null;
        m_ShenShouEquipData = null;
    }

    //缩放效果
    private void ScaleEffect(bool bIsRight)
    {
        if (m_AnchorWidget != null)
        {
            // The pivot moves to the edge the tip opens from, and each child is shifted half the
            // widget width the other way, so content keeps its place while scaling grows out of
            // that edge. For example, a width of 400 puts children at x = 200 under TopLeft.
            if (bIsRight)
            {
                m_AnchorWidget.pivot = UIWidget.Pivot.TopLeft;
                for (int i = 0; i < m_AnchorWidget.transform.childCount; i++)
                {
                    m_AnchorWidget.transform.GetChild(i).localPosition = new Vector3(m_AnchorWidget.width / 2, 0f, 0f);
                }
            }
            else
            {
                m_AnchorWidget.pivot = UIWidget.Pivot.TopRight;
                for (int i = 0; i < m_AnchorWidget.transform.childCount; i++)
                {
                    m_AnchorWidget.transform.GetChild(i).localPosition = new Vector3(-m_AnchorWidget.width / 2, 0f, 0f);
                }
            }
            // Reuses an existing TweenScale or adds one, then sets a 0.25 s grow from zero to full
            // scale. The tween ignores time scale, so it plays even when Time.timeScale is 0.
            TweenScale twScale = m_AnchorWidget.gameObject.GetComponent<TweenScale>();
            if (twScale == null)
            {
                twScale = m_AnchorWidget.gameObject.AddComponent<TweenScale>();
            }
            twScale.from = Vector3.zero;
            twScale.to = new Vector3(1f, 1f, 1f);
            twScale.style = UITweener.Style.Once;
            twScale.duration = 0.25f;
            twScale.delay = 0f;
            twScale.ignoreTimeScale = true;
            // The curve reaches 0.65 of full scale a quarter of the way through and settles at 1.
            twScale.animationCurve = new AnimationCurve(new Keyframe(0, 0.001708984f, 2.513753f, 2.513753f),
                new Keyframe(0.25f, 0.65f, 2.32096f, 1.031073f),
                new Keyframe(1, 1, 0.09053117f, 0.09053117f));

        }
    }

    private void InitBind()
    {
        // Each field is tied to a fixed index in the AttributeList: 0-7 are labels and the item
        // slot, 8-9 background, 10-13 attribute roots and templates, 14-18 scroll view, button and
        // layout pieces, 19 the quality effect, and 20-21 the combat arrows. Reordering the list
        // breaks these bindings.
        m_attrlist = rootTransform.GetComponent<AttributeList>();
        CheckAndAddComp<TipQualityEffect>(m_attrlist.m_lstGameObj[19]);
        m_EquipName = m_attrlist.m_lstGameObj[0].GetComponent<UILabel>();
        m_QiangHuaLvl = m_attrlist.m_lstGameObj[1].GetComponent<UILabel>();
        m_EquipItemCtrl = CheckAndAddComp<ShenShouItemCtrl>(m_attrlist.m_lstGameObj[2]);
        m_EquipCombatValue = m_attrlist.m_lstGameObj[3].GetComponent<UILabel>();
        m_EquipCommonValue = m_attrlist.m_lstGameObj[4].GetComponent<UILabel>();
        m_EquipLimitTitle = m_attrlist.m_lstGameObj[5].GetComponent<UILabel>();
        m_EquipLimitValue = m_attrlist.m_lstGameObj[6].GetComponent<UILabel>();
        m_EquipDesc = m_attrlist.m_lstGameObj[7].GetComponent<UILabel>();
        m_BgIcon = m_attrlist.m_lstGameObj[8];
        m_QuailtyBg = m_attrlist.m_lstGameObj[9].GetComponent<UISprite>();

        m_BaseAttrRoot = m_attrlist.m_lstGameObj[10];
        m_MiracleAttrRoot = m_attrlist.m_lstGameObj[11];
        m_BaseAttrTip = m_attrlist.m_lstGameObj[12];
        m_MiracleOrXiLianAttrTip = m_attrlist.m_lstGameObj[13];

        m_EquipScrollView = m_attrlist.m_lstGameObj[14].GetComponent<UIScrollView>();
        m_ButtonObj = m_attrlist.m_lstGameObj[15];
        m_ButtonControl = CheckAndAddComp<ItemButtonLogic>(m_attrlist.m_lstGameObj[16]);
        m_CenterBox = m_attrlist.m_lstGameObj[17].GetComponent<BoxCollider>();
        m_AnchorWidget = m_attrlist.m_lstGameObj[18].GetComponent<UIWidget>();
        m_TipQualityEffect = CheckAndAddComp<TipQualityEffect>(m_attrlist.m_lstGameObj[19]);
        m_CombatUp = m_attrlist.m_lstGameObj[20];
        m_CombatDown = m_attrlist.m_lstGameObj[21];
    }

    /// <summary>
    /// Entry for a single tip. pos is the anchor point, bIsRight picks the side the tip opens
    /// toward, and bIsShowButton requests the action button.
    /// </summary>
    public void Init(Vector3 pos, bool bIsRight, bool bIsShowButton, bool bIsEquiped, int nUnitId)
    {
        ScaleEffect(bIsRight);
        // The item and its slot control are read from the shared player data pool, which must be
        // filled before this call.
        m_EquipItem = GameManager.gameManager.PlayerDataPool.TipShenShouEquipItem;
        m_ItemCtrl = GameManager.gameManager.PlayerDataPool.ShenShouEquipItemCtrl;
        m_IsShowButton = bIsShowButton;
        m_bIsEquiped = bIsEquiped;
        m_nUnitId = nUnitId;
        if (m_ItemCtrl != null)
        {
            // The slot's root object counts as inside the tip in CheckToClose, so touching the
            // slot does not close the tip.
            m_ButtonGo = m_ItemCtrl.rootObj;
        }
        else
        {
            m_ButtonGo = null;
        }

        // With no concrete item, the table row comes from the slot control's data and the tip
        // works as a preview.
        if (null == m_EquipItem)
        {
            m_ShenShouEquipData = m_ItemCtrl.EquipData;
        }
        else
        {
            m_ShenShouEquipData = DataInstance<Tab_ShenShouEquipBase>.Instance.GetDataById(m_EquipItem.Id);
        }
        
        // Without a table row nothing is filled, and the tip keeps its previous content and size.
        if (m_ShenShouEquipData == null) return;

        if (m_QuailtyBg != null)
        {
            m_QuailtyBg.spriteName = PopTip.GetQualityBg(m_ShenShouEquipData.Quality);
        }

        if ((GameManager.gameManager.OtherPlayerData.IsOtherTips == false) && !GameManager.gameManager.PlayerDataPool.IsAuctionTip)//如果是查看别的玩家装备的Tips或拍卖行Tips则不显示按钮
        {
            if (bIsShowButton)
            {
                ShowBtn();
            }
        }

        
        // Order matters. InitBaseAttr and InitMiracleAttr feed the combat fields read by
        // InitAddCombatValue. UpdateSize measures the sub-tips and scroll content that these steps
        // produce, and it reads m_IsShowButton as set by ShowBtn.
        InitBaseInfo();
        InitEquipDesc();
        InitBaseAttr();        
        InitMiracleAttr();
        InitAddCombatValue();
        CheckLine();
        UpdateSize(pos, bIsRight);
    }

    //初始化仙器对比
    public void Init_Compare(GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem vLeft, GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem vRight,
        bool bIsCompare, int nUnitId)
    {
        // bIsCompare marks the right-hand panel, which shows vRight with a button and arrows. The
        // left panel shows vLeft as the equipped item without a button. The item read from the
        // pool is immediately replaced by one of the two arguments.
        m_ItemCtrl = GameManager.gameManager.PlayerDataPool.ShenShouEquipItemCtrl;
        m_EquipItem = GameManager.gameManager.PlayerDataPool.TipShenShouEquipItem;
        m_nUnitId = nUnitId;

        if (bIsCompare)
        {
            m_IsShowButton = true;
            m_bIsEquiped = false;
            m_EquipItem = vRight;
            m_OtherEquipItem = vLeft;
        }
        else
        {
            m_IsShowButton = false;
            m_bIsEquiped = true;
            m_EquipItem = vLeft;
            m_OtherEquipItem = vRight;
        }

        // The chosen argument must be non-null, since its Id is read directly here.
        m_ShenShouEquipData = DataInstance<Tab_ShenShouEquipBase>.Instance.GetDataById(m_EquipItem.Id);

        if (m_QuailtyBg != null)
        {
            Tab_ShenShouEquipBase BSbase = DataInstance<Tab_ShenShouEquipBase>.Instance.GetDataById(m_EquipItem.Id);
            if (null != BSbase)
                m_QuailtyBg.spriteName = PopTip.GetQualityBg(BSbase.Quality);
        }

        InitBaseInfo();
        InitEquipDesc();
        InitBaseAttr();
        InitMiracleAttr();
        InitAddCombatValue();
        CheckLine();
        // Sizing runs before the arrows and button are shown; UpdateSize_Compare already reserves
        // button space from bIsCompare.
        UpdateSize_Compare(bIsCompare);

        if (bIsCompare)
        {
            // 仙器对比显示战力高低箭头
            InitEquipCompare(vLeft, vRight);

            ShowBtn_Compare();
        }
    }

    // 仙器对比显示战力高低箭头
    public void InitEquipCompare(GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem vLeft, GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem vRight)
    {
        // Arrows are relative to the left item. A higher right value shows up, a lower one shows
        // down, and equal values hide both. For example, left 1200 and right 1500 shows the up
        // arrow.
        if (this.m_CombatUp != null && this.m_CombatDown != null)
        {
            int combatLeft = GameManager.gameManager.PlayerDataPool.ShenShouData.GetEquipCombat(vLeft);
            int combatRight = GameManager.gameManager.PlayerDataPool.ShenShouData.GetEquipCombat(vRight);
            if (combatLeft > combatRight)
            {
                m_CombatUp.SetActive(false);
                m_CombatDown.SetActive(true);
            }
            else if (combatLeft < combatRight)
            {
                m_CombatUp.SetActive(true);
                m_CombatDown.SetActive(false);
            }
            else
            {
                m_CombatUp.SetActive(false);
                m_CombatDown.SetActive(false);
            }
        }
    }

    private void CheckLine()
    {
        // Hides the divider of the first miracle sub-tip. Nothing happens until InitMiracleAttr
        // has created one.
        if(m_MiracleAttrRoot.transform.childCount > 0)
        {
            var child = m_MiracleAttrRoot.transform.GetChild(0);
                    var miracleProp = CheckAndAddComp<MiracleOrXiLianAttrTip>(child.gameObject);
                    miracleProp.CloseLine();
        }
    }

    private void UpdateSize_Compare(bool bIsCompare)
    {
        // Same layout as UpdateSize, except that button space depends on bIsCompare, the button
        // adds 84 instead of 90, and the root is not moved.
        int nHeight = 172 ;
        int addh = 0;
        if (m_BaseAttrRoot.transform.childCount != 0)
        {
            BaseAttrTip baseAttrTip = CheckAndAddComp<BaseAttrTip>(m_BaseAttrRoot.transform.GetChild(0).gameObject);
            addh += baseAttrTip.BaseAttrHeight;
        }

        // The miracle block sits 20 below the base block. For example, a base height of 150 places
        // it at y = -170.
        if (m_MiracleAttrRoot.transform.childCount != 0)
        {
            addh += 20;
            m_MiracleAttrRoot.transform.localPosition = new Vector3(0f, -addh, 0f);
            MiracleOrXiLianAttrTip miracleProp = CheckAndAddComp<MiracleOrXiLianAttrTip>(m_MiracleAttrRoot.transform.GetChild(0).gameObject);
            addh += miracleProp.MiracleAttrHeight;
        }

        // Height starts at 172 plus the scroll content height. Content taller than 195 fixes the
        // height at 360 and enables dragging inside a 200-high box. Shorter content gets a box of
        // its own size, centered up by half the leftover space. For example, content of 120 gives
        // center y 40 and height 292, then 422 after the next step.
        nHeight = nHeight + (int)m_EquipScrollView.bounds.size.y;
        if (m_EquipScrollView.bounds.size.y > 195)
        {
            nHeight = 360;
            m_CenterBox.center = Vector3.zero;
            m_CenterBox.size = new Vector3(m_EquipScrollView.bounds.size.x, 200, m_EquipScrollView.bounds.size.z);
            m_EquipScrollView.disableDragIfFits = false;
        }
        else
        {
            int offsetY = 200 - (int)m_EquipScrollView.bounds.size.y;
            m_CenterBox.center = new Vector3(0, offsetY / 2, 0);
            m_CenterBox.size = m_EquipScrollView.bounds.size;
            m_EquipScrollView.disableDragIfFits = true;
        }

        nHeight += 130;

        if (bIsCompare)
        {
            m_ButtonObj.transform.localPosition = new Vector3(0, -nHeight + 24, 0);
            nHeight += 84;
        }

        if (nHeight > 576)//防止穿孔
        {
            nHeight = 576;
        }

        m_BgIcon.GetComponent<UISprite>().height = nHeight;

    }
    // 刷新背景和按钮位置
    void UpdateSize(Vector3 pos, bool bIsRight)
    {
        int nHeight = 172;
        int addh = 0;

        // 神兵Tip本身资源是左上角锚点
        // 修改为中心锚点时需幅移坐标
        if (m_BaseAttrRoot.transform.childCount != 0)
        {
            BaseAttrTip baseAttrTip = CheckAndAddComp<BaseAttrTip>(m_BaseAttrRoot.transform.GetChild(0).gameObject);
            addh += baseAttrTip.BaseAttrHeight;
        }

        if (m_MiracleAttrRoot.transform.childCount != 0)
        {
            addh += 20;
            m_MiracleAttrRoot.transform.localPosition = new Vector3(0f, -addh, 0f);
            MiracleOrXiLianAttrTip miracleProp = CheckAndAddComp<MiracleOrXiLianAttrTip>(m_MiracleAttrRoot.transform.GetChild(0).gameObject);
            addh += miracleProp.MiracleAttrHeight;
        }

        nHeight = nHeight + (int)m_EquipScrollView.bounds.size.y;

        if (m_EquipScrollView.bounds.size.y > 195)
        {
            nHeight = 360;
            m_CenterBox.center = Vector3.zero;
            m_CenterBox.size = new Vector3(m_EquipScrollView.bounds.size.x, 200, m_EquipScrollView.bounds.size.z);
            m_EquipScrollView.disableDragIfFits = false;
        }
        else
        {
            int offsetY = 200 - (int)m_EquipScrollView.bounds.size.y;
            m_CenterBox.center = new Vector3(0, offsetY / 2, 0);
            m_CenterBox.size = m_EquipScrollView.bounds.size;
            m_EquipScrollView.disableDragIfFits = true;
        }

        nHeight += 130;

        // The button sits 24 above the current bottom, and the background grows by 90. For
        // example, a height of 422 puts the button at y = -398 and raises the height to 512.
        if (m_IsShowButton)
        {
            m_ButtonObj.transform.localPosition = new Vector3(0, -nHeight + 24, 0);
            nHeight += 90;
        }

        if (nHeight > 576)//防止穿孔
        {
            nHeight = 576;
        }

        m_BgIcon.GetComponent<UISprite>().height = nHeight;


        // The root shifts half the background width toward the opening side. It is then pushed up
        // if its bottom would fall below the UIRoot's lower edge. For example, a manualHeight of
        // 720 gives yOffset 360, so a 512-high tip at y = 100 moves to y = 152.
        float wight = m_BgIcon.GetComponent<UISprite>().width;
        float height = nHeight;
        UIRoot uiRoot = UIRoot.list[0];
        if(uiRoot == null)
        {
            Debug.LogError("UIRoot is null !");
            return;
        }

        if (bIsRight)
            pos.x += wight / 2;
        else
            pos.x -= wight / 2;

        float yOffset = uiRoot.manualHeight / 2;
        if (pos.y + yOffset < height)
        {
            pos.y = height - yOffset;
        }

        rootTransform.localPosition = pos;

    }

    private void InitAddCombatValue()
    {
        // The combat label shows the item's own combat value, replacing what the attribute steps
        // summed. The second label adds the accumulated extra power, so 800 plus 200 extra shows
        // 1000. Without an item, both labels show a fixed dictionary string.
        if (null != m_EquipItem)
        {
            m_fBaseCombatPower = GameManager.gameManager.PlayerDataPool.ShenShouData.GetEquipCombat(m_EquipItem);
            m_EquipCombatValue.text = ((int)m_fBaseCombatPower).ToString();
            int iTmp = (int)(m_fAddCombatPower + m_fBaseCombatPower);
            m_EquipCommonValue.text = ((int)iTmp).ToString();
        }
        else
        {
            m_EquipCombatValue.text = StrDictionary.GetSimpleString(1662171);
            m_EquipCommonValue.text = StrDictionary.GetSimpleString(1662171);
        }
        
    }
    void InitBaseInfo()
    {
        // A previewed table row is shown at level 0.
        m_nQHLvl = m_EquipItem == null ? 0 : m_EquipItem.Level;
        EquipUtils.InitPetEquipBaseInfo(m_EquipItemCtrl, m_ShenShouEquipData, m_EquipName, m_QiangHuaLvl, m_nQHLvl, -1, m_EquipItem);
    }

    void InitEquipDesc()
    {
        // #r markers in the table text become line breaks; m_ShenShouEquipData must already be
        // set.
        m_EquipDesc.text = m_ShenShouEquipData.Tips.Replace("#r", "\n");
    }

    void InitBaseAttr()
    {
        // The template is cloned only while the root is empty. A repeated init keeps the first
        // sub-tip, refills nothing and adds nothing to the combat totals.
        if (m_BaseAttrTip != null && m_BaseAttrRoot.transform.childCount == 0)
        {
            GameObject baseAttrGo = NGUITools.AddChild(m_BaseAttrRoot, m_BaseAttrTip);
            BaseAttrTip baseAttrTip = CheckAndAddComp<BaseAttrTip>(baseAttrGo);
            if (null != m_EquipItem)
            {
                baseAttrTip.InitPetEquipBaseAttr(m_EquipItem);
            }
            else
            {
                baseAttrTip.InitPetEquipBaseAttr_Preview(m_ShenShouEquipData);
            }
            m_fBaseCombatPower += baseAttrTip.BaseCombatPower;
            m_fAddCombatPower += baseAttrTip.AddCombatPower;
        }
    }

    void InitMiracleAttr()
    {
        // Uses the same one-time cloning. A real item goes through InitMiracleAttr and a preview
        // through InitRandomMiracleAttr on the table row; only base combat power is accumulated.
        if (m_MiracleOrXiLianAttrTip != null && m_MiracleAttrRoot.transform.childCount == 0 )
        {
            GameObject miracleOrXilianAttrGo = NGUITools.AddChild(m_MiracleAttrRoot, m_MiracleOrXiLianAttrTip);
            MiracleOrXiLianAttrTip miracleOrXilianAttrTip = CheckAndAddComp<MiracleOrXiLianAttrTip>(miracleOrXilianAttrGo);
            if (null != m_EquipItem)
            {
                miracleOrXilianAttrTip.InitMiracleAttr(m_EquipItem);
            }
            else
            {
                miracleOrXilianAttrTip.InitRandomMiracleAttr(m_ShenShouEquipData);
            }
            m_fBaseCombatPower += miracleOrXilianAttrTip.BaseCombatPower;
        }
    }
    //神兵装备对比显示按钮
    void ShowBtn_Compare()
    {
        // Unlike ShowBtn, this does not require a slot control, so the compare panel offers a
        // button for any non-null item.
        if (null == m_EquipItem)
        {
            m_IsShowButton = false;
            return;
        }
        m_IsShowButton = true;
        m_ButtonObj.SetActive(true);
        m_ButtonControl.InitPetEquipBtn(m_EquipItem, m_bIsEquiped, m_nUnitId);
    }

    // 神兵装备显示按钮，根据状态进行处理
    void ShowBtn()
    {
        
        // The button needs both a slot control and a concrete item. Otherwise m_IsShowButton is
        // cleared, so UpdateSize reserves no button space.
        if (m_ItemCtrl == null)
        {
            m_IsShowButton = false;
            return;
        }

        if (null == m_EquipItem)
        {
            m_IsShowButton = false;
            return;
        }
    
        m_IsShowButton = true;
        m_ButtonObj.SetActive(true);
        m_ButtonControl.InitPetEquipBtn(m_EquipItem, m_bIsEquiped, m_nUnitId);
    }

    // 检测是否需要关闭神兵弹出框
    public void CheckToClose()
    {
        // Only touches in the Began or Canceled phase can close the tip; any moved, stationary or
        // ended touch keeps it open for this frame.
        if (Input.touchCount > 0)
        {
            bool bIsClose = true;
            for (int i = 0; i < Input.touchCount; ++i)
            {
                Touch touch = Input.GetTouch(i);

                if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Stationary)
                {
                    bIsClose = false;
                    break;
                }

                // Each new touch is raycast through the UI camera. Hitting the background or the
                // slot root keeps the tip open, and hitting neither leaves bIsClose set.
                Ray worldRay = UICamera.mainCamera.ScreenPointToRay(touch.position);
                RaycastHit[] collAll = Physics.RaycastAll(worldRay);
                
                foreach (RaycastHit raycastHit in collAll)
                {
                    if(raycastHit.collider.gameObject == m_BgIcon)
                    {
                        bIsClose = false;
                        break;
                    }
                    else if (m_ButtonGo != null && m_ButtonGo == raycastHit.collider.gameObject)
                    {
                        bIsClose = false;
                        break;
                    }
                }

                if (bIsClose == false)
                {
                    break;
                }
            }

            if (bIsClose)
            {
                ClosePopEquipUI();
            }
        }    
    }

    public void ClosePopEquipUI()
    {
        // Deselects and drops the slot before closing the dialog, then stores the current frame
        // number in GameManager.TipFrameCount.
        if (null != m_ItemCtrl)
            m_ItemCtrl.SetSelect(false);
        m_ItemCtrl = null;
        UIManager.CloseUI(UIInfo.TipPetDlgNew);
        GameManager.TipFrameCount = Time.frameCount;
    }
}

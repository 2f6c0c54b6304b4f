#region

using System.Collections.Generic;
using Games.Item;
using Shark;
using UnityEngine;

#endregion

/// <summary>
/// Tooltip for an equipped star soul: base info, star-soul attributes, trait attributes, skills and
/// an optional equip button, sized to its content and closed by taps outside it.
/// </summary>
public class TipNewStarSoulEquip : ComponentBase
{
    private UnityEngine.GameObject m_BgIcon;
    private UISprite m_QuailtyBg;
    private UIItemCtrl m_EquipCtrl;
    private UILabel m_XingHunName;
    private UILabel m_XingHunJie;
    private UILabel m_XingHunCombat;
    private UIScrollView m_EquipScrollView;
    private UnityEngine.GameObject m_XingHunRoot;
    private UnityEngine.GameObject m_TeZhiRoot;
    private UnityEngine.GameObject m_SkillRoot;
    private UnityEngine.GameObject m_XingHunAttrTip;
    private UnityEngine.GameObject m_TeZhiAttrTip;
    private UnityEngine.GameObject m_SkillTip;

    private UnityEngine.GameObject m_ButtonObj;
    private ItemButtonLogic m_ButtonControl;

    private BoxCollider m_CenterBox;
    private UIWidget m_AnchorWidget;

    private Tab_XingHunUnitBase m_Data;
    private Tab_XingHunLevelUp m_LevelData;

    private CItem m_EquipItem;

    private UIItemCtrl m_ItemCtrl;

    private UnityEngine.GameObject m_ButtonGo;

    private bool m_IsShowButton;

    private float m_fCombatPower;

    private void InitInspector()
    {
        var attrilist = rootTransform.GetComponent<AttributeList>();
        if (attrilist == null)
        {
            UnityEngine.Debug.LogError(rootObj.name + "缺失 AttributeList");
            return;
        }

        // Indices 13 and 14 are the quality effect and title objects for the item icon, set up
        // here along with indices 0 to 12.
        var goList = attrilist.m_lstGameObj;
        var labelList = attrilist.m_lstLabel;

        m_BgIcon = goList[0];
        m_EquipCtrl = this.CheckAndAddComp<UIItemCtrl>(goList[1]);
        m_EquipCtrl.SetQualityEffect(goList[13]);
        m_EquipCtrl.SetItemTitle(goList[14]);
        m_EquipScrollView = goList[2].GetComponent<UIScrollView>();
        m_XingHunRoot = goList[3];
        m_TeZhiRoot = goList[4];
        m_SkillRoot = goList[5];
        m_XingHunAttrTip = goList[6];
        m_TeZhiAttrTip = goList[7];
        m_SkillTip = goList[8];
        m_ButtonObj = goList[9];
        m_ButtonControl = this.CheckAndAddComp<ItemButtonLogic>(goList[10]);
        m_CenterBox = goList[11].GetComponent<BoxCollider>();
        m_AnchorWidget = goList[12].GetComponent<UIWidget>();

        m_QuailtyBg = attrilist.m_lstSprite[0];
        m_XingHunName = labelList[0];
        m_XingHunJie = labelList[1];
        m_XingHunCombat = labelList[2];
    }

    public override void Awake()
    {
        InitInspector();
    }

    public override void Update()
    {
        CheckToClose();
    }

    public override void Dispose()
    {
        m_BgIcon = null;
        m_EquipCtrl = null;
        m_EquipScrollView = null;
        m_XingHunRoot = null;
        m_TeZhiRoot = null;
        m_SkillRoot = null;
        m_XingHunAttrTip = null;
        m_TeZhiAttrTip = null;
        m_SkillTip = null;

        m_ButtonObj = null;
        m_ButtonControl = null;

        m_CenterBox = null;
        m_AnchorWidget = null;

        m_QuailtyBg = null;
        m_XingHunName = null;
        m_XingHunJie = null;
        m_XingHunCombat = null;
    }

    private void ScaleEffect(bool bIsRight)
    {
        if (m_AnchorWidget != null)
        {
            if (bIsRight)
            {
                m_AnchorWidget.pivot = UIWidget.Pivot.TopLeft;
                for (var i = 0; i < m_AnchorWidget.transform.childCount; i++)
                {
                    // Children are moved half the widget width toward the pivot side so the scale
                    // tween grows from the edge nearest the clicked item.
                    m_AnchorWidget.transform.GetChild(i).localPosition = new Vector3(m_AnchorWidget.width/2, 0, 0);
                }
            }
            else
            {
                m_AnchorWidget.pivot = UIWidget.Pivot.TopRight;
                for (var i = 0; i < m_AnchorWidget.transform.childCount; i++)
                {
                    m_AnchorWidget.transform.GetChild(i).localPosition = new Vector3(-m_AnchorWidget.width/2, 0, 0);
                }
            }


            var sm = m_AnchorWidget.gameObject.GetComponent<TweenScale>();
            if (sm == null)
            {
                sm = m_AnchorWidget.gameObject.AddComponent<TweenScale>();
            }
            sm.from = Vector3.zero;
            sm.to = new Vector3(1, 1, 1);
            sm.style = UITweener.Style.Once;
            sm.duration = 0.25f;
            sm.delay = 0.0f;
            sm.ignoreTimeScale = true;
            // The curve rises fast to 0.65 by a quarter of the time, then eases to full size over
            // the 0.25 s tween.
            sm.animationCurve = new AnimationCurve(
                new[]
                {
                    new Keyframe(0.0f, 0.001708984f, 2.513753f, 2.513753f), new Keyframe(0.25f, 0.65f, 2.32096f, 1.031073f),
                    new Keyframe(1f, 1f, 0.09053117f, 0.09053117f)
                });
        }
    }

    /// <summary>
    ///     只有非交易行交易
    ///     因为目前只有homechar界面使用 因此OtherLvl为-1 当当前人的镶魂界面使用
    /// </summary>
    /// <param name="vItem"></param>
    /// <param name="pos"></param>
    /// <param name="bIsRight"></param>
    /// <param name="bIsShowBtn"></param>
    /// <param name="OtherXingHunLvl"></param>
    /// <param name="m_TeZhiAttrList"></param>
    /// <param name="nAllTeZhiStrengthLvl"></param>
    public void Init(CItem vItem, Vector3 pos, bool bIsRight, bool bIsShowBtn, int OtherXingHunLvl,
        List<XingHunData.TeZhiAttr> m_TeZhiAttrList, int nAllTeZhiStrengthLvl)
    {
        ScaleEffect(bIsRight);
        m_IsShowButton = bIsShowBtn;

        m_EquipItem = vItem;
        m_ItemCtrl = GameManager.gameManager.PlayerDataPool.ItemCtrl;
        if (m_ItemCtrl != null)
            m_ButtonGo = m_ItemCtrl.rootObj;
        else
            m_ButtonGo = null;

        // The item's UseParam is the star-soul table id.
        m_Data = DataInstance<Tab_XingHunUnitBase>.Instance.GetDataById(m_EquipItem.GetCommonItemTab.UseParam);

        // A level of 0 or more comes from the caller; a negative value uses the local player's
        // star-soul level.
        if (OtherXingHunLvl >= 0)
            m_LevelData = DataInstance<Tab_XingHunLevelUp>.Instance.GetDataById(OtherXingHunLvl);
        else
            m_LevelData =
                DataInstance<Tab_XingHunLevelUp>.Instance.GetDataById(
                    GameManager.gameManager.PlayerDataPool.XingHunData.XingHunLvl);


        // If either table row is missing, nothing is filled in and the tooltip keeps its position
        // and size.
        if (m_Data != null && m_LevelData != null)
        {
            InitBaseInfo();
            InitXingHunAttr();
            InitTeZhiAttr(m_TeZhiAttrList);
            InitSkill(nAllTeZhiStrengthLvl);

            // Buttons are never shown for another player's tooltip or an auction tooltip, whatever
            // bIsShowBtn says.
            if (!GameManager.gameManager.OtherPlayerData.IsOtherTips && !GameManager.gameManager.PlayerDataPool.IsAuctionTip)
            {
                if (bIsShowBtn)
                    ShowBtn();
            }
            CheckLine();
            UpdateSize(pos, bIsRight);
        }
    }


    private void UpdateSize(Vector3 pos, bool bIsRight)
    {
        // 172 is the fixed height above the scrolling content; each section gap adds 20.
        var offset = 172;

        var offsetY = 0;
        if (m_XingHunRoot.transform.childCount != 0)
        {
            var baseAttr = this.CheckAndAddComp<NewStarSoulBaseAttrTip>(m_XingHunRoot.transform.GetChild(0).gameObject);
            offsetY += baseAttr.BaseAttrHeight;
        }
        if (m_TeZhiRoot.transform.childCount != 0)
        {
            offsetY += 20;
            m_TeZhiRoot.transform.localPosition = new Vector3(0, -offsetY, 0);

            var teZhiAttr = this.CheckAndAddComp<NewTeZhiAttrTip>(m_TeZhiRoot.transform.GetChild(0).gameObject);
            offsetY += teZhiAttr.BaseAttrHeight;
        }
        if (m_SkillRoot.transform.childCount != 0)
        {
            offsetY += 20;
            m_SkillRoot.transform.localPosition = new Vector3(0, -offsetY, 0);
        }

        // Example: 172 plus 300 of content gives 472, which is capped at 458. With buttons that is
        // 458 + 105 = 563, and the total is capped at 576.
        offset += (int)m_EquipScrollView.bounds.size.y;

        m_EquipScrollView.ResetPosition();

        if (offset > 458)
            offset = 458;

        if (m_ButtonObj.activeSelf)
        {
            m_ButtonObj.transform.localPosition = new Vector3(0, -offset - 10, 0);
            offset += 105;
        }
        else
            offset += 20;

        if (offset > 576)
            offset = 576;


        m_BgIcon.GetComponent<UISprite>().height = offset;


        float width = m_BgIcon.GetComponent<UISprite>().width;
        float height = offset;
        if (bIsRight)
        {
            pos.x += width/2f;
        }
        else
        {
            pos.x -= width/2f;
        }


        var root = UIRoot.list[0];
        if (root == null)
        {
            UnityEngine.Debug.LogError("UIRoot is null !");
        }
        float offsetScreen = root.manualHeight/2;
        // Moves the tooltip up so its bottom edge stays on screen; pos.y is measured from the
        // center of the UIRoot's manual height.
        if (pos.y + offsetScreen < height)
        {
            pos.y = height - offsetScreen;
        }

        rootTransform.localPosition = pos;
    }

    private void CheckLine()
    {
        // Hides the divider under the last section shown. This assumes the star-soul section child
        // exists when there is no trait section.
        if (m_TeZhiRoot.transform.childCount == 0)
        {
            var baseAttr = this.CheckAndAddComp<NewStarSoulBaseAttrTip>(m_XingHunRoot.transform.GetChild(0).gameObject);
            baseAttr.CloseLine();
        }

        else if (m_SkillRoot.transform.childCount == 0)
        {
            var teZhiAttr = this.CheckAndAddComp<NewTeZhiAttrTip>(m_TeZhiRoot.transform.GetChild(0).gameObject);
            teZhiAttr.CloseLine();
        }
    }

    private void InitBaseInfo()
    {
        m_XingHunName.text = m_Data.Name; // 镶魂名字
        m_XingHunJie.text = m_LevelData.Step +
                            StrDictionary.GetSimpleString(1662355) +
                            m_LevelData.SubLevel +
                            StrDictionary.GetSimpleString(1662039); //镶魂阶级;
        var xingHuntItem = new CItem();
        xingHuntItem.ItemId = m_Data.ItemId;
        m_EquipCtrl.ChangeItem(xingHuntItem);

        var barData = DataInstance<Tab_CommonItem>.Instance.GetDataById(m_Data.ItemId);
        if (barData == null)
            return;

        if (m_QuailtyBg != null)
            m_QuailtyBg.spriteName = PopTip.GetQualityBg(barData.Quality);
    }

    private void InitXingHunAttr()
    {
        if (m_XingHunAttrTip != null)
            if (m_XingHunRoot.transform.childCount == 0)
            {
                // Sections are built only when their root has no child, so a second Init on the
                // same tooltip does not add them again.
                var comp = NGUITools.AddChild(m_XingHunRoot, m_XingHunAttrTip, true);
                var compCs = this.CheckAndAddComp<NewStarSoulBaseAttrTip>(comp);
                compCs.InitXingHunAttr(m_Data, m_LevelData);

                // Total power adds base and trait power. m_fCombatPower is never reset, so a
                // reused tooltip keeps adding.
                m_fCombatPower += compCs.BaseCombatPower;

                m_XingHunCombat.text = ((int)m_fCombatPower).ToString();
            }
    }

    /// <summary>
    ///     初始化特质
    /// </summary>
    /// <param name="vAttrList">（TeZhiAttr）</param>
    private void InitTeZhiAttr(List<XingHunData.TeZhiAttr> vAttrList)
    {
        var AttrList = new List<XingHunData.TeZhiAttr>();
        // A null or empty list uses the local player's summed trait attributes.
        if (vAttrList != null && vAttrList.Count != 0)
            AttrList = vAttrList;
        else
            AttrList = GameManager.gameManager.PlayerDataPool.XingHunData.GetTeZhiAllAttr();

        if (AttrList.Count > 0)
            if (m_TeZhiAttrTip != null)
                if (m_TeZhiRoot.transform.childCount == 0)
                {
                    var comp = NGUITools.AddChild(m_TeZhiRoot, m_TeZhiAttrTip, true);
                    var compCs = this.CheckAndAddComp<NewTeZhiAttrTip>(comp);
                    compCs.InitTeZhiAttr(AttrList);

                    m_fCombatPower += compCs.BaseCombatPower;

                    m_XingHunCombat.text = ((int)m_fCombatPower).ToString();
                }
    }

    private void InitSkill(int nAllStrengthLvl)
    {
        var vLevel = 0;
        // Zero or less uses the local player's total strength level; a total of 0 shows no skill
        // section.
        if (nAllStrengthLvl > 0)
            vLevel = nAllStrengthLvl;
        else
            vLevel = GameManager.gameManager.PlayerDataPool.XingHunData.GetAllTeZhiStrengthLvl();
        if (vLevel > 0)
            if (m_SkillTip != null)
                if (m_SkillRoot.transform.childCount == 0)
                {
                    var comp = NGUITools.AddChild(m_SkillRoot, m_SkillTip, true);
                    var compCs = this.CheckAndAddComp<TeZhiSkillTip>(comp);
                    compCs.InitTiZhiSkill(vLevel);
                }
    }

    /// <summary>
    ///     显示按钮（装备/卸下）
    /// </summary>
    public void ShowBtn()
    {
        if (m_ItemCtrl == null)
        {
            // Without the player's item controller there is nothing to act on, so buttons stay
            // off.
            m_IsShowButton = false;
            return;
        }

        m_ButtonObj.SetActive(true);
        m_ButtonControl.InitXingHunEquipBtn(m_EquipItem);
    }

    /// <summary>
    ///     检测关闭Tips（点击底层屏幕关闭Tips，点击item关闭Tips）
    /// </summary>
    public void CheckToClose()
    {
        if (Input.touchCount > 0)
        {
            var bIsClose = true;
            for (var i = 0; i < Input.touchCount; ++i)
            {
                var t = Input.GetTouch(i);
                // Any touch that is moving, ended or held keeps the tooltip open; only a touch in
                // another phase such as Began can close it.
                if (t.phase == TouchPhase.Moved || t.phase == TouchPhase.Ended || t.phase == TouchPhase.Stationary)
                {
                    bIsClose = false;
                    break;
                }
                var ray = UICamera.mainCamera.ScreenPointToRay(t.position);

                var hits = Physics.RaycastAll(ray);
                foreach (var hit in hits)
                {
                    // A hit on the background or the item controller's object keeps the tooltip
                    // open; a hit anywhere else closes it.
                    if (hit.collider.gameObject == m_BgIcon)
                    {
                        bIsClose = false;
                        break;
                    }
                    if (m_ButtonGo != null)
                    {
                        if (hit.collider.gameObject == m_ButtonGo)
                        {
                            bIsClose = false;
                            break;
                        }
                    }
                }

                if (!bIsClose) break;
            }

            if (bIsClose)
                ClosePopEquipUI();
        }
    }

    public void ClosePopEquipUI()
    {
        if (m_EquipCtrl != null)
        {
            m_EquipCtrl.SetSelect(false);
        }
        // Clearing it makes a second close skip SetSelect.
        m_EquipCtrl = null;

        UIManager.CloseUI(443, true, false, null);
    }
}

/*
 * Builds a tooltip for a BenYuan item showing its name, level, component, combat power, limit
 * texts, an equipped tag, and base and miracle or XiLian attribute sub-panels. For the player's
 * own items it also shows action buttons. Init takes the item from the player data pool, plays a
 * scale-in tween and places the tip beside a given point; Init_Compare takes the item as an
 * argument, can show a combat arrow and only sizes the tip. Both look up the item's table row, run
 * the Init helpers that fill the panels, and then size the background from what those helpers
 * created. Update checks touches every frame and closes the tip through ClosePopEquipUI when a new
 * touch lands outside it.
 */
using UnityEngine;
using System.Collections.Generic;
using Shark;
using System;
using SMDBenYuanItemUnit = Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit;

public class TipBenYuanEquip : ComponentBase
{
    GameObject m_BgIcon;
    GameObject m_BaseAttrRoot;
    GameObject m_MiracleAttrRoot;
    GameObject m_BaseAttrTip;
    GameObject m_MiracleOrXiLianAttrTip;
    GameObject m_BenYuanLimitObj;
    GameObject m_ButtonObj;
    UIScrollView m_EquipScrollView;
    /// <summary>
    /// Item view inside the tip, built from list entry 8 with the atlas and quality-effect prefabs
    /// from entries 11 and 12.
    /// </summary>
    BenYuanItemCtrl m_EquipCtrl;
    ItemButtonLogic m_ButtonControl;
    BoxCollider m_CenterBox;
    UIWidget m_AnchorWidget;

    UILabel m_ItemName;
    UILabel m_QiangHuaLvl;
    UILabel m_BenYuanComponent;
    UILabel m_BenYuanCombatPower;
    UILabel m_LeftLimitLabel;
    UILabel m_RightLimitLabel;
    UISprite m_QuailtyBg;
    UISprite m_TopRightTitle;

    SMDBenYuanItemUnit m_EquipItem;
    Tab_BenYuanItemBase m_Data;
    /// <summary>
    /// Item control from the player data pool; its root object, kept in m_ButtonGo, counts as
    /// inside the tip when deciding whether a touch closes it.
    /// </summary>
    BenYuanItemCtrl m_ItemCtrl;
    GameObject m_ButtonGo;
    bool m_IsShowButton;

    void InitInspector()
    {
        // Objects 0 to 12, labels 0 to 5 and sprites 0 and 1 are read by fixed index, so the
        // attribute list must keep that order.
        AttributeList attrList = this.GetAttrList();
        List<GameObject> lstGameObjects = attrList.m_lstGameObj;
        List<UISprite> lstSprite = attrList.m_lstSprite;
        List<UILabel> lstLabel = attrList.m_lstLabel;
        List<UIButton> lstButton = attrList.m_lstUIButton;

        m_BgIcon = lstGameObjects[0];
        m_BaseAttrRoot = lstGameObjects[1];
        m_MiracleAttrRoot = lstGameObjects[2];
        m_BaseAttrTip = lstGameObjects[3];
        m_MiracleOrXiLianAttrTip = lstGameObjects[4];
        m_BenYuanLimitObj = lstGameObjects[5];

        m_ButtonObj = lstGameObjects[6];
        m_ButtonControl = CheckAndAddComp<ItemButtonLogic>(lstGameObjects[6]);
        m_EquipScrollView = lstGameObjects[7].GetComponent<UIScrollView>();
        m_EquipCtrl = CheckAndAddComp<BenYuanItemCtrl>(lstGameObjects[8]);
        m_EquipCtrl.SetAtlasPrefab(lstGameObjects[11]);
        m_EquipCtrl.SetQualityEffectPrefab(lstGameObjects[12]);
        m_CenterBox = lstGameObjects[9].GetComponent<BoxCollider>();
        m_AnchorWidget = lstGameObjects[10].GetComponent<UIWidget>();

        m_ItemName = lstLabel[0];
        m_QiangHuaLvl = lstLabel[1];
        m_BenYuanComponent = lstLabel[2];
        m_BenYuanCombatPower = lstLabel[3];
        m_LeftLimitLabel = lstLabel[4];
        m_RightLimitLabel = lstLabel[5];
        m_QuailtyBg = lstSprite[0];
        m_TopRightTitle = lstSprite[1];
    }

    // Use this for initialization
    public override void Awake()
    {
        InitInspector();
    }

    public override void Update()
    {
        CheckToClose();
    }

    /// <summary>
    /// Moves the pivot to the side nearest the anchor point so the tip grows away from it, and
    /// shifts each child by half the widget width to keep its content in place. With width 400,
    /// children go to x 200 on the right and to -200 on the left.
    /// </summary>
    void ScaleEffect(bool bIsRight)
    {
        if (m_AnchorWidget != null)
        {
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

            TweenScale scale = m_AnchorWidget.gameObject.GetComponent<TweenScale>();
            if (scale == null)
            {
                scale = m_AnchorWidget.gameObject.AddComponent<TweenScale>();
            }
            // Scales from zero to full size once over 0.25 seconds regardless of time scale; the
            // curve reaches 65 percent at a quarter of the time and then eases into full size.
            scale.from = Vector3.zero;
            scale.to = new Vector3(1f, 1f, 1f);
            scale.style = UITweener.Style.Once;
            scale.duration = 0.25f;
            scale.delay = 0;
            scale.ignoreTimeScale = true;
            scale.animationCurve = new AnimationCurve(new Keyframe(0f, 0.001708984f, 2.513753f, 2.513753f),
                new Keyframe(0.25f, 0.65f, 2.32096f, 1.031073f),
                new Keyframe(1f, 1f, 0.09053117f, 0.09053117f));
        }
    }


    public void Init_Compare(SMDBenYuanItemUnit vItem, bool bIsShowBtn, bool bIsCompare = false)
    {
        // The item control and button root are set before the null checks, so CheckToClose and
        // ClosePopEquipUI can use them even when filling stops early.
        m_IsShowButton = bIsShowBtn;

        m_ItemCtrl = GameManager.gameManager.PlayerDataPool.BenYuanItemCtrl;

        m_EquipItem = vItem;

        if (m_ItemCtrl != null)
        {
            m_ButtonGo = m_ItemCtrl.rootObj;
        }
        else
        {
            m_ButtonGo = null;
        }

        // A null item is logged and the tip stays open, unlike in Init, which closes it.
        if (m_EquipItem == null)
        {
            Debug.LogError("Error");
            return;
        }


        m_Data = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(m_EquipItem.Id);

        // Without a table row nothing is filled or sized.
        if (m_Data == null)
            return;

        //如果是别人的装备就隐藏按钮
        if (!GameManager.gameManager.OtherPlayerData.IsOtherTips 
            && !GameManager.gameManager.PlayerDataPool.IsAuctionTip)
        {
            // Buttons appear only when the caller asks for them and the tip is neither for another
            // player nor for an auction.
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

        if (bIsCompare)
        {
            // In compare mode, the up arrow next to the combat power is shown when player data
            // allows it for this item.
            if (GameManager.gameManager.PlayerDataPool.BenYuanData.CanShowCombatArrow(vItem))
            {
                m_BenYuanCombatPower.transform.parent.Find("arrowup").gameObject.SetActive(true);
            }
        }

        // CheckLine runs after InitMiracleAttr so the miracle panel already exists when its line
        // is closed.
        CheckLine();

        // Sizing comes last because it reads the sub-panels' heights, the scroll view bounds and
        // whether ShowBtn activated the buttons.
        UpdateSize_Compare();
    }

    public void Init(Vector3 pos, bool bIsRight, bool bIsShowBtn)
    {
        // The tween is set up before any data is read, so it runs even when the item turns out to
        // be missing.
        ScaleEffect(bIsRight);

        m_IsShowButton = bIsShowBtn;

        m_ItemCtrl = GameManager.gameManager.PlayerDataPool.BenYuanItemCtrl;

        m_EquipItem = GameManager.gameManager.PlayerDataPool.TipBenYuanItem;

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
            Debug.LogError("Error");
            // With no item to show, the tip closes itself right away.
            ClosePopEquipUI();
            return;
        }


        m_Data = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(m_EquipItem.Id);

        if ( m_Data == null )
        	return;
       
        //如果是别人的装备就隐藏按钮
        if (!GameManager.gameManager.OtherPlayerData.IsOtherTips
            && !GameManager.gameManager.PlayerDataPool.IsAuctionTip)
        {
            if (bIsShowBtn)
            {
                ShowBtn();
            }
        }

        InitBaseInfo();
        InitAddCombatValue();
        InitEquiped();
        InitBaseAttr();
        InitMiracleAttr();
        CheckLine();

        UpdateSize(pos, bIsRight);
    }

    void InitBaseInfo()
    {
        if (m_QuailtyBg != null)
            m_QuailtyBg.spriteName = PopTip.GetQualityBg(m_Data.Quality);

        m_EquipCtrl.ChangeItem(m_EquipItem);

        m_ItemName.text = m_Data.Name;

        // Level 0 or below shows nothing, a level at or above MaxLevel shows (MAX), and otherwise
        // the level follows a plus sign, e.g. level 3 with MaxLevel 10 gives +3.
        if (m_EquipItem.Level > 0)
        {
            if (m_EquipItem.Level >= m_Data.MaxLevel)
            {
                m_QiangHuaLvl.text = "(MAX)";
            }
            else
            {
                m_QiangHuaLvl.text = "+" + m_EquipItem.Level;
            }
        }
        else
            m_QiangHuaLvl.text = string.Empty;

        m_BenYuanComponent.text = BenYuanData.GetComponentName(m_Data.Component);


        // The left label starts with the quality's entry from ItemQualityColor, indexed by
        // quality, and then takes one of two texts depending on whether the quality is above blue.
        m_LeftLimitLabel.text = ColorManager.ItemQualityColor[m_Data.Quality];
        if (m_Data.Quality > (int)ItemQuality.BLUE)
            m_LeftLimitLabel.text += StrDictionary.GetSimpleString(1662169);
        else
            m_LeftLimitLabel.text += StrDictionary.GetSimpleString(1662170);

        m_RightLimitLabel.text = BenYuanData.GetComponentName(m_Data.Component) + BenYuanData.GetJieLvl2(m_Data.Step);
    }

    void InitEquiped()
    {
        // Equipped items get one corner icon; items with a Guid of 0 or less, which
        // InitMiracleAttr treats as randomly generated, get another; any other item hides the
        // icon.
        if (GameManager.gameManager.PlayerDataPool.BenYuanData.IsEquiped(m_EquipItem.Guid))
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

    /// <summary>
    /// 本源装备加成战力值
    /// </summary>
    void InitAddCombatValue()
    {
        //通过装备的基础属性和随机属性跟战力加成配置表里的系数，得出综合的值
        if (m_EquipItem.Guid > 0)
        {
            // Items with a Guid above 0 get a computed value, and the others a fixed string-table
            // text.
            m_BenYuanCombatPower.text = BenYuanData.GetCombatPower(m_EquipItem).ToString();
        }
        else
        {
            m_BenYuanCombatPower.text = StrDictionary.GetSimpleString(1662171);
        }
    }

    void UpdateSize_Compare()
    {
        int nHeight = 172;

        // base_height only places the miracle panel below the base panel with a 20-unit gap; it is
        // not added to the background height.
        int base_height = 0;
        if (m_BaseAttrRoot.transform.childCount != 0)
        {
            BaseAttrTip baseAttrTip = CheckAndAddComp<BaseAttrTip>(m_BaseAttrRoot.transform.GetChild(0).gameObject);
            base_height += baseAttrTip.BaseAttrHeight;
        }

        if (m_MiracleAttrRoot.transform.childCount != 0)
        {
            base_height += 20;
            m_MiracleAttrRoot.transform.localPosition = new Vector3(0, -base_height, 0);
            MiracleOrXiLianAttrTip miracleAttrTip = CheckAndAddComp<MiracleOrXiLianAttrTip>(m_MiracleAttrRoot.transform.GetChild(0).gameObject);
            base_height += miracleAttrTip.MiracleAttrHeight;
        }

        // Content taller than 195 fixes the height at 360, moves the limit block to y -360 and
        // makes a 200-tall drag box for scrolling. Shorter content gets a box of its own size,
        // centred (200 - height) / 2 higher, with dragging off. E.g. content 150 tall gives a
        // height of 322 and a centre y of 25.
        nHeight += (int)m_EquipScrollView.bounds.size.y;

        if (m_EquipScrollView.bounds.size.y > 195)
        {
            nHeight = 360;
            m_BenYuanLimitObj.transform.localPosition = new Vector3(0, -360, 0);
            m_CenterBox.center = new Vector3(0, 0, 0);
            m_CenterBox.size = new Vector3(m_EquipScrollView.bounds.size.x, 200, m_EquipScrollView.bounds.size.z);
            m_EquipScrollView.disableDragIfFits = false;
        }
        else
        {
            int nOffsetHeight = 200 - (int)m_EquipScrollView.bounds.size.y;
            m_CenterBox.center = new Vector3(0, nOffsetHeight / 2, 0);
            m_CenterBox.size = m_EquipScrollView.bounds.size;
            m_EquipScrollView.disableDragIfFits = true;
        }

        // 60 is added below the content; shown buttons sit 10 above that bottom and add 90, and
        // the total is capped at 576. E.g. 322 becomes 382, the buttons go to y -372 and the
        // height becomes 472.
        nHeight += 60;
        if (m_ButtonObj.activeSelf)
        {
            m_ButtonObj.transform.localPosition = new Vector3(0, -nHeight + 10, 0);
            nHeight += 90;
        }

        if (nHeight > 576)
            nHeight = 576;

        m_BgIcon.GetComponent<UISprite>().height = nHeight;
    }

    void UpdateSize(Vector3 pos, bool bIsRight)
    {
        // The height is worked out exactly as in UpdateSize_Compare; only the positioning after it
        // differs.
        int nHeight = 172;

        int base_height = 0;
        if (m_BaseAttrRoot.transform.childCount != 0)
        {
            BaseAttrTip baseAttrTip = CheckAndAddComp<BaseAttrTip>(m_BaseAttrRoot.transform.GetChild(0).gameObject);
            base_height += baseAttrTip.BaseAttrHeight;
        }

        if (m_MiracleAttrRoot.transform.childCount != 0)
        {
            base_height += 20;
            m_MiracleAttrRoot.transform.localPosition = new Vector3(0, -base_height, 0);
            MiracleOrXiLianAttrTip miracleAttrTip = CheckAndAddComp<MiracleOrXiLianAttrTip>(m_MiracleAttrRoot.transform.GetChild(0).gameObject);
            base_height += miracleAttrTip.MiracleAttrHeight;
        }

        nHeight += (int)m_EquipScrollView.bounds.size.y;

        if (m_EquipScrollView.bounds.size.y > 195)
        {
            nHeight = 360;
            m_BenYuanLimitObj.transform.localPosition = new Vector3(0, -360, 0);
            m_CenterBox.center = new Vector3(0, 0, 0);
            m_CenterBox.size = new Vector3(m_EquipScrollView.bounds.size.x, 200, m_EquipScrollView.bounds.size.z);
            m_EquipScrollView.disableDragIfFits = false;
        }
        else
        {
            int nOffsetHeight = 200 - (int)m_EquipScrollView.bounds.size.y;
            m_CenterBox.center = new Vector3(0, nOffsetHeight / 2, 0);
            m_CenterBox.size = m_EquipScrollView.bounds.size;
            m_EquipScrollView.disableDragIfFits = true;
        }

        nHeight += 60;
        if (m_ButtonObj.activeSelf)
        {
            m_ButtonObj.transform.localPosition = new Vector3(0, -nHeight + 10, 0);
            nHeight += 90;
        }

        if (nHeight > 576)
            nHeight = 576;

        m_BgIcon.GetComponent<UISprite>().height = nHeight;

        float width = m_BgIcon.GetComponent<UISprite>().width;
        float height = nHeight;

        if (bIsRight)
        {
            // The tip is moved half its width off the anchor point toward the side it grows to,
            // e.g. x 100 with width 400 becomes 300 on the right.
            pos.x = pos.x + width / 2f;
        }
        else
        {
            pos.x = pos.x - width / 2f;
        }
       

        UIRoot root1 = UIRoot.list[0];
        if (root1 == null)
        {
            Debug.LogError("UIRoot is null !");
        }
        // pos.y is treated as the tip's top edge and the screen as manualHeight tall around 0, so
        // a tip that would run past the bottom is raised until its bottom meets it. With
        // manualHeight 720, height 500 and y -200, y becomes 140.
        float dis = root1.manualHeight / 2;
        if (pos.y + dis < height)
        {
            pos.y = height - dis;
        }
        rootObj.transform.localPosition = pos;
    }

    void InitBaseAttr()
    {
        // The panel is created only while the root has no child, so a later Init on the same tip
        // keeps the existing panel without refilling it.
        if (m_BaseAttrTip != null && m_BaseAttrRoot.transform.childCount == 0)
        {
            GameObject baseAttrTip = NGUITools.AddChild(m_BaseAttrRoot, m_BaseAttrTip);
            BaseAttrTip baseAttrTipCtrl = CheckAndAddComp<BaseAttrTip>(baseAttrTip);
            baseAttrTipCtrl.InitBenYuanBaseAttr(m_EquipItem.Id, m_EquipItem.Level);
        }
    }

    void CheckLine()
    {
        // Calls CloseLine on the miracle panel when one was created.
        if (m_MiracleAttrRoot.transform.childCount > 0)
        {
            MiracleOrXiLianAttrTip itemTip = CheckAndAddComp<MiracleOrXiLianAttrTip>(m_MiracleAttrRoot.transform.GetChild(0).gameObject);
            itemTip.CloseLine();
        }
    }

    void InitMiracleAttr()
    {
        // Like the base panel, this one is created once; items with a Guid of 0 or less read their
        // attributes from the table row, the others from the item itself.
        if (m_MiracleOrXiLianAttrTip != null && m_MiracleAttrRoot.transform.childCount == 0)
        {
            //如果是随机生成的装备
            if (m_EquipItem.Guid <= 0)
            {
                GameObject miracleOrXiLianAttrTip = NGUITools.AddChild(m_MiracleAttrRoot, m_MiracleOrXiLianAttrTip);
                MiracleOrXiLianAttrTip miracleOrXiLianAttrTipCtrl = CheckAndAddComp<MiracleOrXiLianAttrTip>(miracleOrXiLianAttrTip);
                miracleOrXiLianAttrTipCtrl.InitRandomMiracleAttr(m_Data);
            }
            else
            {
                GameObject miracleOrXiLianAttrTip = NGUITools.AddChild(m_MiracleAttrRoot, m_MiracleOrXiLianAttrTip);
                MiracleOrXiLianAttrTip miracleOrXiLianAttrTipCtrl = CheckAndAddComp<MiracleOrXiLianAttrTip>(miracleOrXiLianAttrTip);
                miracleOrXiLianAttrTipCtrl.InitMiracleAttr(m_EquipItem);
            }
        }
    }

    void ShowBtn()
    {
        // Without an item control no buttons are shown, and the flag is cleared.
        if (m_ItemCtrl == null)
        {
            m_IsShowButton = false;
            return;
        }

        m_ButtonObj.SetActive(true);

        // The button set depends on whether the item is equipped.
        bool isEquiped = GameManager.gameManager.PlayerDataPool.BenYuanData.IsEquiped(m_EquipItem.Guid);
        m_ButtonControl.InitBenYuanEquipBtn(m_EquipItem, isEquiped);
    }

    public void CheckToClose()
    {
        // The tip closes only when every current touch is in the Began or Canceled phase and no
        // ray hit lands on the background or the item control's root. Any moving, held or lifted
        // finger keeps it open, so only a fresh tap outside closes it.
        if (Input.touchCount > 0)
        {
            bool bIsClose = true;

            for (int iTouch = 0; iTouch < Input.touchCount; iTouch++)
            {
                Touch touch = Input.GetTouch(iTouch);

                if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Ended
                    || touch.phase == TouchPhase.Stationary)
                {
                    bIsClose = false;
                    break;
                }

                // RaycastAll returns every collider along the ray, so the background counts even
                // when other colliders lie in front of it.
                RaycastHit[] hit = Physics.RaycastAll(UICamera.mainCamera.ScreenPointToRay(touch.position));

                for (int i = 0; i < hit.Length; i++)
                {
                    if (hit[i].collider.gameObject == m_BgIcon)
                    {
                        bIsClose = false;
                        break;
                    }

                    if (m_ButtonGo != null
                        && hit[i].collider.gameObject == m_ButtonGo)
                    {
                        bIsClose = false;
                        break;
                    }

                }

                if (!bIsClose)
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
        if (m_ItemCtrl != null)
        {
            // The item control is deselected and the reference dropped before the UI is closed.
            m_ItemCtrl.SetSelect(false);
        }

        m_ItemCtrl = null;

        UIManager.CloseUI(368);
    }
}

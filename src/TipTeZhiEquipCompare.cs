/*
 * Shows two TipTeZhiEquip panels side by side to compare two items. Awake binds both panels, their
 * backgrounds and item slots from the AttributeList. InitCompare plays one shared pop-in tween,
 * then fills the left panel as the player's own view and the right panel as the compare view. Each
 * frame, Update closes the whole comparison UI when a fresh touch misses all four background and
 * item objects.
 */
using Shark;
using UnityEngine;

public class TipTeZhiEquipCompare : ComponentBase
{
    #region 界面成员变量
    private TipTeZhiEquip m_MyEquip_Left;
    private TipTeZhiEquip m_MyEquip_Right;
    private UIWidget m_AnchorWidget;
    private GameObject m_BgObj1;
    private GameObject m_BgObj2;

    private GameObject m_BgItem1;
    private GameObject m_BgItem2;


    #endregion

    #region 初始化

    private void InitInspector()
    {
        // A missing AttributeList logs an error and returns, leaving every field null. Otherwise
        // m_lstGameObj needs at least 7 entries in this order.
        AttributeList squad = rootTransform.GetComponent<AttributeList>();
        if (squad == null)
        {
            Debug.LogError(rootObj.name + "缺失 AttributeList");
            return;
        }

        m_MyEquip_Left = CheckAndAddComp<TipTeZhiEquip>(squad.m_lstGameObj[0]);
        m_MyEquip_Right = CheckAndAddComp<TipTeZhiEquip>(squad.m_lstGameObj[1]);
        m_AnchorWidget = squad.m_lstGameObj[2].GetComponent<UIWidget>();
        m_BgObj1 = squad.m_lstGameObj[3];
        m_BgObj2 = squad.m_lstGameObj[4];
        m_BgItem1 = squad.m_lstGameObj[5];
        m_BgItem2 = squad.m_lstGameObj[6];

        InitTransfrom();
    }

    public override void Awake()
    {
        InitInspector();
    }

    private void InitTransfrom()
    {
        // Both item slots get a TeZhiItemCtrl if present; the slots are also hit targets in
        // CheckToClose.
        if (m_BgItem1 != null)
        {
            CheckAndAddComp<TeZhiItemCtrl>(m_BgItem1);
        }

        if (m_BgItem2 != null)
        {
            CheckAndAddComp<TeZhiItemCtrl>(m_BgItem2);
        }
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
        m_MyEquip_Left = null;
        m_MyEquip_Right = null;
        m_AnchorWidget = null;
        m_BgObj1 = null;
        m_BgObj2 = null;
        m_BgItem1 = null;
        m_BgItem2 = null;
    }
    #endregion

    private void ScaleEffect()
    {
        // Uses the same tween settings as TipTeZhiEquip but keeps the current pivot, so both
        // panels scale up together as one block.
        if (m_AnchorWidget != null)
        {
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

    /// <summary>
    /// 显示两个对比tip
    /// </summary>
    public void InitCompare(GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem vLeft
        , GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem vRight, bool bIsShowBtn = true)
    {
        // 整体出场效果
        ScaleEffect();
        // The left panel uses compare = false, so it shows the player's own level, and it never
        // shows buttons. Only the right panel is marked as the compare side and gets bIsShowBtn.
        m_MyEquip_Left.Init_Compare(vLeft, false);
        m_MyEquip_Right.Init_Compare(vRight, true, bIsShowBtn);
    }

    #region 判断是否点击除了tip的任何地方 关闭tip
    public void CloseUIBtnOnClick()
    {
        // Closes the comparison UI itself; the child panels are not closed separately here.
        UIManager.CloseUI(UIInfo.TeZhiEquipTipWithEquipDuiBi);
    }

    /// <summary>
    /// 检测点击的位置 是否是tip元素
    /// </summary>
    public void CheckToClose()
    {
        // Uses the same rule as TipTeZhiEquip: only a fresh touch that misses every target closes
        // the UI. Here the targets are both backgrounds and both item slots, not the child panels'
        // own backgrounds.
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
                    var hits = Physics.RaycastAll(UICamera.mainCamera.ScreenPointToRay(touch.position));
                    for (int j = 0; j < hits.Length; j++)
                    {
                        if (hits[j].collider.gameObject == m_BgObj1 || hits[j].collider.gameObject == m_BgObj2)
                        {
                            bIsClosePop = false;
                            break;
                        }

                        if (hits[j].collider.gameObject == m_BgItem1 || hits[j].collider.gameObject == m_BgItem2)
                        {
                            bIsClosePop = false;
                            break;
                        }
                    }

                    // One touch that lands on a target is enough to keep the comparison open.
                    if (bIsClosePop == false)
                    {
                        break;
                    }
                }
            }
            if (bIsClosePop)
            {
                //关闭面板
                CloseUIBtnOnClick();
            }
        }
    }
    #endregion
}

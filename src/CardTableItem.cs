/*
 * Drives one card cell in a card-breaking list: it shows the card's count, name and quality frame,
 * and lets the player pick how many copies to break. The picked count and the about-to-break flag
 * are stored in the ListCardInfo passed to Init, which also gets a back-reference to this cell, so
 * a cell rebuilt from the same data shows the same choice. Pressing the card image raises the
 * count only while the card is marked about to break, and the minus button lowers it. Each actual
 * change fires a count-change event with the card id and a delta of plus or minus one.
 */
using System;
using UnityEngine;
using Shark;

public class CardTableItem : ComponentBase
{
    public ListCardInfo lci { get; set; }

    /// <summary>
    /// 遮罩物体
    /// </summary>
    public GameObject m_mask;
    /// <summary>
    /// 整体遮罩物体（仅在没有卡牌时使用）
    /// </summary>
    public GameObject m_wholeMask;
    /// <summary>
    /// 点“即将分解物体类型时”边框变为红色
    /// </summary>
    public GameObject m_breakableFrame;
    /// <summary>
    /// 减少分解个数Button
    /// </summary>
    public GameObject m_minusBtn;

    /// <summary>
    /// 即将分解个数
    /// </summary>
    public UILabel m_breakNumLabel;
    /// <summary>
    /// 数量为零的卡遮罩
    /// </summary>
    public GameObject m_countMask;
    /// <summary>
    /// 卡牌获得时出现的闪光特效
    /// </summary>
    public GameObject m_effectPoint;
    /// <summary>
    /// 卡牌Image
    /// </summary>
    public UITexture m_charImg;

    private bool isPressPlus;
    private bool isMinusPressHandled;

    public override void Awake()
    {
        SetAttributes();
    }

    private void SetAttributes()
    {
        // Fields are bound by position in the attribute list, so the prefab's order must match
        // indices 0 to 8.
        AttributeList attrList = GetAttrList();
        m_mask = attrList.m_lstGameObj[0];
        m_wholeMask = attrList.m_lstGameObj[1];
        m_breakableFrame = attrList.m_lstGameObj[2];
        m_minusBtn = attrList.m_lstGameObj[3];
        m_breakNumLabel = attrList.m_lstGameObj[4].GetComponent<UILabel>();
        m_countMask = attrList.m_lstGameObj[5];
        m_effectPoint = attrList.m_lstGameObj[6];
        m_charImg = attrList.m_lstGameObj[7].GetComponent<UITexture>();
        //确保存在，有可能之间添加动画组件时会删除掉该组件
        CheckAndAddComp<CardDetailInfoPanel>(attrList.m_lstGameObj[8]);

        // The card image acts as the plus control: a repeat trigger is added in code and fed by
        // the image's existing UIEventTrigger press and release.
        RepeatPressEventTrigger onPressTrigger = m_charImg.gameObject.AddComponent<RepeatPressEventTrigger>();
        onPressTrigger.onPress.AddListener(PlusBtnOnPress);
        onPressTrigger.onRelease.AddListener(PlusBtnOnRelease);

        UIEventTrigger trigger = m_charImg.GetComponent<UIEventTrigger>();
        trigger.onPress.Add(new EventDelegate(onPressTrigger.OnPointerDown));
        trigger.onRelease.Add(new EventDelegate(onPressTrigger.OnPointerUp));
        // Starting or moving a drag stops the repeat on the card image, so scrolling the list
        // never keeps changing counts.
        trigger.onDragStart.Add(new EventDelegate(DragStart));
        trigger.onDragOver.Add(new EventDelegate(DragMove));

        // The minus button's repeat trigger has only a press listener, and its UIButton click goes
        // separately to MinusBtnOnClick.
        onPressTrigger = m_minusBtn.AddComponent<RepeatPressEventTrigger>();
        onPressTrigger.onPress.AddListener(MinusBtnOnPress);

        m_minusBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(MinusBtnOnClick));

        trigger = m_minusBtn.GetComponent<UIEventTrigger>();
        // MinusBtnOnPointerDown is added ahead of the repeat trigger's pointer-down, so the
        // handled flag is cleared before any step of the new press can set it.
        trigger.onPress.Add(new EventDelegate(MinusBtnOnPointerDown));
        trigger.onPress.Add(new EventDelegate(onPressTrigger.OnPointerDown));
        trigger.onRelease.Add(new EventDelegate(onPressTrigger.OnPointerUp));
    }

    public void Init(ListCardInfo lci)
    {
        this.lci = lci;
        // The back-reference lets code that holds the card info reach this cell.
        this.lci.cti = this;
        SetCardLabelCount(lci.Count);
        Tab_CardBase tCardBase = DataInstance<Tab_CardBase>.Instance.GetDataById(lci.Id);
        SetCardLabelName(tCardBase.CardName);
        SetQualityFrame(lci.Quanlity);

        // A zero count shows the count mask over the card.
        ShowNoneCountCardMask(lci.Count == 0);
        EnableBreakState(lci.IsAboutToBreaking);
        // Assigning through the setter clamps the stored count again and refreshes the mask, minus
        // button and break label, so a cell reused for another card does not keep the previous
        // card's visuals.
        BreakCount = lci.BreakCount;

        //清除特效点下的特效
        NGUITools.DestroyChildren(m_effectPoint.transform);
    }

    /// <summary>
    /// 设置标签显示的卡牌数量
    /// </summary>
    public void SetCardLabelCount(int value)
    {
        // The label is looked up by child name on every call; a count of 5 shows as X5.
        rootTransform.Find("NumLabel").GetComponent<UILabel>().text = "X" + value;
    }

    private void SetCardLabelName(string value)
    {
        rootTransform.Find("NameLabel").GetComponent<UILabel>().text = value;
    }

    /// <summary>
    /// 显示该卡牌的数量为0,是否显示遮罩
    /// </summary>
    public void ShowNoneCountCardMask(bool isShow)
    {
        m_countMask.SetActive(isShow);
    }

    public void SetQualityFrame(CardGameData.eCardQuanlity quality)
    {
        // The enum's integer value indexes the sprite name table, so the enum order must match
        // that table.
        rootTransform.Find("QuanlityFrame").GetComponent<UISprite>().spriteName = CardGameData.m_quanlityResName[(int)quality];
    }

    //两种选中状态
    // 1、整体选中
    // 2、单个选中
    //数量框则是这两个单选时才会显示
    /// <summary>
    /// 单个选中时的选中个数
    /// </summary>
    public int BreakCount
    {
        get { return lci.BreakCount; }
        set
        {
            // The raw value is stored first and then clamped to 0..Count: with Count 3, setting 4
            // stores 3 and setting -1 stores 0. A positive count shows the mask at 0.8 alpha, the
            // minus button and a label such as -2. Zero hides all three and also stops any repeat
            // on the now hidden minus button.
            lci.BreakCount = value;

            if (lci.BreakCount > lci.Count)
                lci.BreakCount = lci.Count;
            if (lci.BreakCount < 0)
                lci.BreakCount = 0;
            if (lci.BreakCount > 0)
            {
                m_mask.SetActive(true);
                m_mask.GetComponent<UISprite>().alpha = 0.8f;
                m_minusBtn.SetActive(true);
                m_breakNumLabel.gameObject.SetActive(true);
                m_breakNumLabel.text = "-" + lci.BreakCount;
            }
            else
            {
                m_mask.SetActive(false);
                m_minusBtn.SetActive(false);
                m_minusBtn.GetComponent<RepeatPressEventTrigger>().OnPointerExit();
                m_breakNumLabel.gameObject.SetActive(false);
            }
        }
    }

    public bool IsAboutToBreaking
    {
        get { return lci.IsAboutToBreaking; }
        set { lci.IsAboutToBreaking = value; }
    }

    public void EnableBreakState(bool enable)
    {
        // The frame is found by child name, and the stored flag decides whether plus presses can
        // raise the count.
        rootTransform.Find("BreakableFrame").gameObject.SetActive(enable);
        IsAboutToBreaking = enable;
    }

    public void MinusBtnOnClick()
    {
        // A click that arrives after a repeat-press step is swallowed once, because that step
        // already took one off.
        if (isMinusPressHandled)
        {
            isMinusPressHandled = false;
            return;
        }
        if (BreakCount > 0)
        {
            int old = BreakCount;
            BreakCount--;
            // The event fires only when the value actually changed, so a clamp at zero sends
            // nothing.
            if (BreakCount < old)
            {
                //触发重新排序
                CEventManager.Instance.FireEvent<int, int>(EEventType.Card_Breakable_Count_Change, this.lci.Id, -1);
            }
        }
    }

    //Plus按钮的长按效果
    public void PlusBtnOnPress()
    {
        isPressPlus = true;
        // Only a card marked about to break can be raised. At the Count cap the setter clamps the
        // value back, so old equals new and no event is fired.
        if (IsAboutToBreaking)
        {
            int old = BreakCount;
            BreakCount++;
            if (BreakCount > old)
            {
                //触发重新排序
                CEventManager.Instance.FireEvent<int, int>(EEventType.Card_Breakable_Count_Change, this.lci.Id, 1);
            }
        }
    }



    public void PlusBtnOnRelease()
    {
        isPressPlus = false;
    }


    /// <summary>
    /// Repeat-press handler for minus. It does the same as a click, so the click that follows it is skipped.
    /// </summary>
    public void MinusBtnOnPress()
    {
        isMinusPressHandled = true;
        if (BreakCount > 0)
        {
            int old = BreakCount;
            BreakCount--;
            if (BreakCount < old)
            {
                //触发重新排序
                CEventManager.Instance.FireEvent<int, int>(EEventType.Card_Breakable_Count_Change, this.lci.Id, -1);
            }
        }
    }

    // A held press may end with no click (the button hides at zero), so each press starts unhandled.
    private void MinusBtnOnPointerDown()
    {
        isMinusPressHandled = false;
    }

    public void DragStart()
    {
        m_charImg.GetComponent<RepeatPressEventTrigger>().OnPointerExit();
    }

    public void DragMove()
    {
        m_charImg.GetComponent<RepeatPressEventTrigger>().OnPointerExit();
    }
}

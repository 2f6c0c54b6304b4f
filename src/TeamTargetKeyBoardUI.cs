/*
 * Numeric keypad popup for entering a level: digit buttons build the number one digit at a time,
 * and the clear button drops the last digit. OK clamps the value into the configured range and
 * hands it to the callback, and close hands back -1. SetMaxMinNum and SetDel are expected before
 * the popup is shown. m_Level and m_Flag carry the typing state between clicks.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// 自定义目标等级绑定的键盘
/// </summary>
public class TeamTargetKeyBoardUI : ComponentBase
{
    public UILabel m_Label;

    //按过数字键的标记
    private bool m_Flag;
    private int m_Level = 1;
    private int m_MaxLevel = 600;
    private int m_MinLevel = 1;

    /// <summary>
    /// Callback set through SetDel; it receives the confirmed level, or -1 when the popup is
    /// closed.
    /// </summary>
    private TeamTargetKeyBoardUI.OnEndDel OnEnd;

    public override void Awake()
    {
        AttributeList list = rootObj.GetComponent<AttributeList>();

        m_Label = list.m_lstGameObj[0].GetComponent<UILabel>();

        // Buttons 0 to 9 are digit keys; the digit comes from each button object's name, not from
        // its index in the list.
        for (int i = 0; i < 10; i++)
        {
            UIEventListener.Get(list.m_lstUIButton[i].gameObject).onClick = OnNumberBtnClick;
        }

        EventDelegate.Add(list.m_lstUIButton[10].onClick, OnClearBtnClick);
        EventDelegate.Add(list.m_lstUIButton[11].onClick, OnOkBtnClicK);
        EventDelegate.Add(list.m_lstUIButton[12].onClick, OnCloseBtnClick);
    }

    public override void Dispose()
    {
        m_Label = null;
    }

    public int Level
    {
        set
        {
            m_Level = value;
            // Only the upper bound is applied while typing, so the minimum is enforced on OK
            // instead. Example with max 600: typing 6, 0, 5 gives 60 * 10 + 5 = 605, stored as
            // 600.
            if (m_Level > m_MaxLevel)
                m_Level = m_MaxLevel;
            UpdateLabel();
        }
        get { return m_Level; }
    }

    private void OnNumberBtnClick(GameObject go)
    {
        int num = -1; ;

        if (!int.TryParse(go.name, out num))
        {
            return;
        }

        GameManager.gameManager.SoundManager.PlaySoundEffect(22021);

        // A negative level means the field was emptied by clear, so the next digit starts a new
        // number.
        if (m_Level < 0)
        {
            m_Flag = false;
        }

        // The first digit after SetMaxMinNum or after emptying replaces the preset level instead
        // of being appended to it.
        if (!m_Flag)
        {
            m_Flag = true;
            Level = num;
        }
        else
        {
            Level = Level * 10 + num;
        }
    }

    public void OnClearBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021);

        //没数字，那么不退格
        if (m_Level < 0)
        {
            return;
        }
        // Integer division drops the last digit: 123 becomes 12, and 5 becomes 0, which the label
        // shows as empty.
        Level = (int)(Level / 10);

        //最后一位是0，那么变为空
        if (m_Level == 0)
        {
            m_Level = -1;
        }
    }

    public void OnCloseBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);

        if (OnEnd != null)
            OnEnd(-1);
        rootObj.SetActive(false);
    }

    public void OnOkBtnClicK()
    {

        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);

        // An emptied field (-1) or any value below the minimum becomes the minimum here.
        if (m_Level < m_MinLevel)
        {
            m_Level = m_MinLevel;
        }

        if (m_Level > m_MaxLevel)
        {
            m_Level = m_MaxLevel;
        }

        if (OnEnd != null)
            OnEnd(m_Level);
        rootObj.SetActive(false);
    }

    public void SetMaxMinNum(int nMinLevel, int nMaxLevel, int nCurLevel)
    {
        m_Level = nCurLevel;
        m_MinLevel = nMinLevel;
        m_MaxLevel = nMaxLevel;
        m_Flag = false;
    }

    public void SetDel(TeamTargetKeyBoardUI.OnEndDel onEndDel)
    {
        OnEnd = onEndDel;
    }

    private void UpdateLabel()
    {
        if (m_Label != null)
        {
            UIManager.SetLabel(m_Label, m_Level <= 0 ? "" : StrDictionary.GetClientDictionaryString("#{1672035}", m_Level));
        }
    }

    public delegate void OnEndDel(int nLevel);
}

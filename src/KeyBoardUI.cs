/*
 * A numeric keypad that builds a bounded integer from number-button presses, shows it on a label
 * and fires OnRevise_Num with each new value. Awake wires the clear and close buttons, and makes
 * every child of BtnParent whose name parses as an integer a number key whose value is read back
 * from that name on click. m_Flag decides whether the next key appends to the current value or
 * replaces it. SetMaxMinNum sets the bounds the Num setter uses; until it is called they are 1 and
 * 99.
 */
using UnityEngine;

public class KeyBoardUI : ComponentBase
{
    const int Invalid_Value = -1;

    public UILabel m_Label = null;
    public Transform BtnParent;

    private int m_Num = 1;
    private int m_MaxNum = 99;
    private int m_MinNum = 1;
    /// <summary>
    /// True while keys append to the value; false makes the next key replace it. It is cleared when
    /// a value falls below the minimum.
    /// </summary>
    private bool m_Flag = false;

    public int Num
    {
        get{ return m_Num; }
        // The value is clamped to [m_MinNum, m_MaxNum] before the label is refreshed. For example,
        // with max 99, appending 3 to 12 gives 123, which becomes 99.
        set{
            m_Num = value;
            if (m_Num < m_MinNum)
            {
                m_Num = m_MinNum;
                m_Flag = false;
            }
            if (m_Num > m_MaxNum)
            {
                m_Num = m_MaxNum;
            }
            UpdateLabel();
        }
    }

    public override void Awake()
    {
        AttributeList attr = rootObj.GetComponent<AttributeList>();

        m_Label = attr.m_lstGameObj[0].GetComponent<UILabel>();
        BtnParent = attr.m_lstGameObj[1].transform;

        for (int i = 0; i < attr.m_lstUIButton.Count; i++)
        {
            attr.m_lstUIButton[i].onClick.Clear();
        }

        EventDelegate.Add(attr.m_lstUIButton[0].onClick, OnClearBtnClick);
        EventDelegate.Add(attr.m_lstUIButton[1].onClick, OnCloseBtnClick);
        EventDelegate.Add(attr.m_lstUIButton[2].onClick, OnCloseBtnClick);

        for (int i = 0; i < BtnParent.childCount; i++)
        {
            GameObject child = BtnParent.GetChild(i).gameObject;
            int result = Invalid_Value;
            // Only children whose names parse as integers become keys; other children keep no
            // click handler from here.
            if (int.TryParse(child.name, out result))
            {
                UIEventListener.Get(child).onClick = OnNumberBtnClicke;
            }
        }

    }


    public override void Dispose()
    {
        m_Label = null;
        BtnParent = null;
    }

    public void OnNumberBtnClicke(GameObject go)
    {
        int result = Invalid_Value;
        if (!int.TryParse(go.name, out result))
        {
            return;
        }

        UIButton.m_fLastClickTime = 0;
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021);
        // When the shown text and Num disagree, input restarts instead of appending to a value
        // that is not on screen.
        if (this.Num != int.Parse(m_Label.text))
        {
            m_Flag = false;
        }

        if (!m_Flag)
        {
            m_Flag = true;
            Num = result;
        }
        else
        {
            // Appending: Num 4 then key 7 gives 4*10+7 = 47, which the setter then clamps.
            Num = Num * 10 + result;
        }
    }

    public void OnClearBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021);
        // Integer division drops the last digit, so 47 becomes 4. A value of 4 becomes 0, which
        // the setter raises to the minimum while resetting m_Flag.
        Num /= 10;
    }

    public void OnCloseBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        rootObj.SetActive(false);
    }

    public void SetMaxMinNum(int max, int min)
    {
        this.m_MaxNum = max;
        this.m_MinNum = min;
    }

    private void UpdateLabel()
    {
        // After Dispose clears m_Label, neither the label write nor the event happens.
        if (null != m_Label)
        {
            UIManager.SetLabel(m_Label, Num.ToString());
            CEventManager.Instance.FireEvent(EEventType.OnRevise_Num, Num);
        }
    }
}

/*
 * Numeric keypad: digit buttons type into Num, the clear button drops the last digit, and every
 * assignment to Num goes through the setter into UpdateLabel, which broadcasts the value. m_Label
 * must be assigned through mLabel before any digit press, because typing compares Num with the
 * label's parsed text.
 */
using Shark;
using UnityEngine;

public class NumBoardUI : ComponentBase
{
    private int m_Num = 1;
    private int m_MaxNum = 99;
    private UILabel m_Label;
    private UILabel m_PageLabel;
    // 最小数字
    private int m_MixNum = 0;

    /// <summary>
    /// True while a number is being typed, so that further digits append instead of replacing it.
    /// </summary>
    private bool m_Flag = false;

    public UILabel mLabel
    {
        get { return m_Label; }
        set { m_Label = value; }
    }


    public int Num
    {
        get { return m_Num; }
        // Values below the minimum are raised to it and end the current typing, so the next digit
        // starts a new number.
        set
        {
            m_Num = value;
            if (m_Num < m_MixNum)
            {
                m_Num = m_MixNum;
                m_Flag = false;
            }
            UpdateLabel();
        }
    }

    public override void Awake()
    {
        var lstButton = rootObj.GetComponent<AttributeList>().m_lstUIButton;
        lstButton[0].onClick.Add(new EventDelegate(OnOneBtnClick));
        lstButton[1].onClick.Add(new EventDelegate(OnTowBtnClick));
        lstButton[2].onClick.Add(new EventDelegate(OnThreeBtnClick));
        lstButton[3].onClick.Add(new EventDelegate(OnFourBtnClick));
        lstButton[4].onClick.Add(new EventDelegate(OnFiveBtnClick));
        lstButton[5].onClick.Add(new EventDelegate(OnSixBtnClick));
        lstButton[6].onClick.Add(new EventDelegate(OnSevenBtnClick));
        lstButton[7].onClick.Add(new EventDelegate(OnEightBtnClick));
        lstButton[8].onClick.Add(new EventDelegate(OnNineBtnClick));
        lstButton[9].onClick.Add(new EventDelegate(OnClearBtnClick));
        lstButton[10].onClick.Add(new EventDelegate(OnZeroBtnClick));
        lstButton[11].onClick.Add(new EventDelegate(OnCloseBtnClick));
        lstButton[12].onClick.Add(new EventDelegate(OnCloseBtnClick));
    }

    public override void Dispose()
    {
        var lstButton = rootObj.GetComponent<AttributeList>().m_lstUIButton;

        for (int i = 0; i < lstButton.Count; ++i)
        {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(lstButton[i]);
        }
    }

    /// <summary>
    /// If the label no longer shows Num, typing restarts. For example, with Num 12 and typing
    /// active, pressing 3 gives 123; with typing inactive, pressing 3 gives 3.
    /// </summary>
    private void OnNumberBtnClick(int num)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021, 1);
        if (Num != int.Parse(m_Label.text))
        {
            m_Flag = false;
        }
        if (!m_Flag)
        {
            m_Flag = true;
            Num = num;
        }
        else
        {
            Num = Num * 10 + num;
        }
    }

    public void OnOneBtnClick()
    {
        OnNumberBtnClick(1);
    }

    public void OnTowBtnClick()
    {
        OnNumberBtnClick(2);
    }

    public void OnThreeBtnClick()
    {
        OnNumberBtnClick(3);
    }

    public void OnFourBtnClick()
    {
        OnNumberBtnClick(4);
    }

    public void OnFiveBtnClick()
    {
        OnNumberBtnClick(5);
    }

    public void OnSixBtnClick()
    {
        OnNumberBtnClick(6);
    }

    public void OnSevenBtnClick()
    {
        OnNumberBtnClick(7);
    }

    public void OnEightBtnClick()
    {
        OnNumberBtnClick(8);
    }

    public void OnNineBtnClick()
    {
        OnNumberBtnClick(9);
    }

    public void OnZeroBtnClick()
    {
        OnNumberBtnClick(0);
    }

    /// <summary>
    /// Drops the last digit by integer division: 123 becomes 12, and 5 becomes 0. The setter then
    /// raises the result to the minimum if it is lower.
    /// </summary>
    public void OnClearBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021, 1);
        Num = Num / 10;
        if (Num == 0)
        {
            Num = 0;
        }
    }

    public void OnCloseBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
        rootObj.SetActive(false);
    }

    public void SetMaxMinNum(int max, int min)
    {
        this.m_MaxNum = max;
        this.m_MixNum = min;
    }

    /// <summary>
    /// With no page label, Num is capped at 999999 and sent as an input count. With a page label,
    /// nonzero values are sent as a page number. The cap assigns through Num, so UpdateLabel
    /// re-runs with the capped value.
    /// </summary>
    private void UpdateLabel()
    {
        if (m_Label != null)
        {
            if (m_PageLabel == null)
            {
                if(Num > 999999)
                {
                    Num = 999999;
                }
                CEventManager.Instance.FireEvent<int>(EEventType.CHANGE_INPUT_NUM, Num);
            }
            else
            {
                if (Num != 0)
                {
                    CEventManager.Instance.FireEvent<int>(EEventType.SETPAGE_PAGE, Num);
                }
            }
        }
    }
}

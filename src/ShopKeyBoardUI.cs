/*
 * Turns taps on a numeric keypad into events. Each digit button reports its label's number, the
 * clear button reports a back step, and the OK button or a tap on the background reports a submit.
 * Awake wires every button by child name under the first attribute-list object. Each handler
 * broadcasts through CEventManager together with the current keyBoardType, so listeners can tell
 * which keypad the input belongs to. After a submit the type is reset to DefaulType.
 */
using System.Collections.Generic;
using UnityEngine;
using Games.GlobeDefine;
using Shark;

class ShopKeyBoardUI : ComponentBase
{
    /// <summary>
    /// Holds the last digit tapped, parsed from the button label; it stays -1 until the first digit
    /// press.
    /// </summary>
    private int OnClickItemNum = -1;
    public EKeyBoardType keyBoardType = EKeyBoardType.DefaulType;
    private GameObject mLastClickedKeyNum;  // 记录上次点击出的数字

    public GameObject m_MySelf;
    public override void Awake()
    {
        // With no attribute list, Awake returns before wiring anything, so none of the keypad
        // buttons respond.
        AttributeList attrList = GetAttrList();
        if (attrList == null)
        {
            return;
        }

        List<GameObject> attrGameObj = attrList.m_lstGameObj;
        m_MySelf = attrGameObj[0];

        UIEventListener.Get(m_MySelf.transform.Find("Btn1").gameObject).onClick = GetBuyKeyBoardNum;
        UIEventListener.Get(m_MySelf.transform.Find("Btn2").gameObject).onClick = GetBuyKeyBoardNum;
        UIEventListener.Get(m_MySelf.transform.Find("Btn3").gameObject).onClick = GetBuyKeyBoardNum;
        UIEventListener.Get(m_MySelf.transform.Find("Btn4").gameObject).onClick = GetBuyKeyBoardNum;
        UIEventListener.Get(m_MySelf.transform.Find("Btn5").gameObject).onClick = GetBuyKeyBoardNum;
        UIEventListener.Get(m_MySelf.transform.Find("Btn6").gameObject).onClick = GetBuyKeyBoardNum;
        UIEventListener.Get(m_MySelf.transform.Find("Btn7").gameObject).onClick = GetBuyKeyBoardNum;
        UIEventListener.Get(m_MySelf.transform.Find("Btn8").gameObject).onClick = GetBuyKeyBoardNum;
        UIEventListener.Get(m_MySelf.transform.Find("Btn9").gameObject).onClick = GetBuyKeyBoardNum;
                     
        UIEventListener.Get(m_MySelf.transform.Find("BtnClear").gameObject).onClick = BuyKeyBoardBack;
        UIEventListener.Get(m_MySelf.transform.Find("Btn0").gameObject).onClick = GetBuyKeyBoardNum;

        UIEventListener.Get(m_MySelf.transform.Find("BtnOK").gameObject).onClick = BuyKeyBoardSubmit;
        UIEventListener.Get(m_MySelf.transform.Find("SpriteBg").gameObject).onClick = BuyKeyBoardMashOnClick;
    }

    public void GetBuyKeyBoardNum(GameObject go)
    {
        // The label text must be a plain integer such as "7". int.Parse throws on anything else,
        // and the click event below is then not fired.
        string str = go.transform.Find("Label").GetComponent<UILabel>().text;
        OnClickItemNum = int.Parse(str);
        mLastClickedKeyNum = go;

        CEventManager.Instance.FireEvent<int, EKeyBoardType>(EEventType.ET_NewShopPlantKeyBoardClick, OnClickItemNum, keyBoardType);
    }

    public void BuyKeyBoardBack(GameObject m_Go)
    {
        CEventManager.Instance.FireEvent<EKeyBoardType>(EEventType.ET_NewShopPlantKeyBoardBack, keyBoardType);
    }

    public void BuyKeyBoardSubmit(GameObject m_Go)
    {
        // The OK path and the background path do the same work: they play the same sound, forget
        // the last key, fire ET_NewShopPlantKeyBoardOK and reset the keyboard type.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        if (mLastClickedKeyNum != null)
        {
            mLastClickedKeyNum = null;
        }

        CEventManager.Instance.FireEvent<EKeyBoardType>(EEventType.ET_NewShopPlantKeyBoardOK, keyBoardType);
        keyBoardType = EKeyBoardType.DefaulType;
    }

    public void BuyKeyBoardMashOnClick(GameObject m_Go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        if (mLastClickedKeyNum != null)
        {
            mLastClickedKeyNum = null;
        }
        // A background tap sends the same OK event as BtnOK, so listeners cannot tell the two
        // apart.
        CEventManager.Instance.FireEvent<EKeyBoardType>(EEventType.ET_NewShopPlantKeyBoardOK, keyBoardType);
        keyBoardType = EKeyBoardType.DefaulType;
    }
}

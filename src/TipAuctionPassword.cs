/*
 * Runs a numeric keypad for a six-digit password used when listing, relisting or buying an auction
 * item. OpenAuctionPasswordUI opens UI 383 with four arguments. On success,
 * OnAuctionPasswordUIOpen parses them and passes them to the single instance that Awake
 * registered. Digit buttons append to Password, whose setter refreshes the label. OK checks the
 * password, then either asks for confirmation before listing or buys directly, and closes the
 * panels.
 */
using UnityEngine;
using System.Collections.Generic;
using Shark;
using Games.Item;
using Games.LogicObj;

public class TipAuctionPassword : ComponentBase
{
	public enum EAuctionPasswordType
	{
		Type_StallOn = 0,
		Type_ReStallOn,
		Type_Buy,
	};

	private UILabel m_PassowordLabel;

	private string m_Password;
	public string Password
	{
		get
		{
			return m_Password;
		}
		set
		{
			m_Password = value;
			UpdateLabel();
		}
	}

	/// <summary>
	/// These values are passed unchanged to AuctionItemOperator; buying uses only m_lParam.
	/// </summary>
	private long m_lParam;
	private int m_nParam0;
	private int m_nParam1;
	private EAuctionPasswordType m_Type;

	/// <summary>
	/// Awake registers the panel here, and OnAuctionPasswordUIOpen relies on it being set.
	/// </summary>
	private static TipAuctionPassword _Instance;
	public static TipAuctionPassword Instance()
	{
		return _Instance;
	}

	public static void SetInstance(TipAuctionPassword instance)
	{
		_Instance = instance;
	}

	/// <summary>
	/// Buttons are bound by index: 0 closes, 1 to 9 and 11 enter digits, 10 deletes one digit and
	/// 12 confirms.
	/// </summary>
	void InitInspector()
	{
		AttributeList _attrList = rootObj.GetComponent<AttributeList>();
		List<UIButton> _uiBtns = _attrList.m_lstUIButton;
		m_PassowordLabel = _attrList.m_lstGameObj[0].GetComponent<UILabel>();

		_uiBtns[0].onClick.Add(new EventDelegate(ClosePanel));
		_uiBtns[1].onClick.Add(new EventDelegate(OnOneBtnClick));
		_uiBtns[2].onClick.Add(new EventDelegate(OnTowBtnClick));
		_uiBtns[3].onClick.Add(new EventDelegate(OnThreeBtnClick));
		_uiBtns[4].onClick.Add(new EventDelegate(OnFourBtnClick));
		_uiBtns[5].onClick.Add(new EventDelegate(OnFiveBtnClick));
		_uiBtns[6].onClick.Add(new EventDelegate(OnSixBtnClick));
		_uiBtns[7].onClick.Add(new EventDelegate(OnSevenBtnClick));
		_uiBtns[8].onClick.Add(new EventDelegate(OnEightBtnClick));
		_uiBtns[9].onClick.Add(new EventDelegate(OnNineBtnClick));
		_uiBtns[10].onClick.Add(new EventDelegate(OnClearBtnClick));
		_uiBtns[11].onClick.Add(new EventDelegate(OnZeroBtnClick));
		_uiBtns[12].onClick.Add(new EventDelegate(OKBtnOnClick));
	}


	public override void Awake()
	{
		InitInspector();

		SetInstance(this);

		// The backing field is set directly, so the label keeps its prefab text until the first
		// digit is entered.
		m_Password = string.Empty;
	}

	public override void Dispose()
	{
		List<UIButton> _uiBtns = rootObj.GetComponent<AttributeList>().m_lstUIButton;

		m_PassowordLabel = null;

		// Removes the click handlers from every listed button.
		for (int i = 0; i < _uiBtns.Count; ++i)
		{
			ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(_uiBtns[i]);
		}
	}

	public void Init(long lParam, int nParam0, int nParam1, EAuctionPasswordType eType)
	{
		m_lParam = lParam;
		m_nParam0 = nParam0;
		m_nParam1 = nParam1;
		m_Type = eType;
	}

	static public void OnAuctionPasswordUIOpen(bool bSuccess, params object[] param)
	{
		if (false == bSuccess)
		{
			return;
		}

		// The numbers arrive as objects and are round-tripped through strings; the type is unboxed
		// directly and must be an EAuctionPasswordType.
		long lParam = long.Parse(param[0].ToString());
		int nParam0 = int.Parse(param[1].ToString());
		int nParam1 = int.Parse(param[2].ToString());
		EAuctionPasswordType eType = (EAuctionPasswordType)param[3];

		Instance().Init(lParam, nParam0, nParam1, eType);
	}

	static public void OpenAuctionPasswordUI(long lParam, int nParam0, int nParam1, EAuctionPasswordType eType)
	{
		UIManager.ShowUI(383, new UIManager.OnOpenUIDelegate(OnAuctionPasswordUIOpen), lParam, nParam0, nParam1, eType);
	}

	void UpdateLabel()
	{
		m_PassowordLabel.text = Password;
	}

	void OnNumberBtnOnClick(int num)
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22021);

		// A label that is not a number, such as the placeholder after clearing, resets Password to
		// empty before the digit is added.
		int nPassword = 0;
		if (false == int.TryParse(m_PassowordLabel.text, out nPassword))
		{
			Password = string.Empty;
		}

		// Six digits is the limit; a seventh press shows a tip and is ignored. For example, 12345
		// followed by 6 gives 123456.
		if (Password.Length >= 6)
		{
			MessageTipManager.ShowTips(1662117);
			return;
		}

		Password += num;
	}

	public void OnOneBtnClick()
	{
		OnNumberBtnOnClick(1);
	}

	public void OnTowBtnClick()
	{
		OnNumberBtnOnClick(2);
	}

	public void OnThreeBtnClick()
	{
		OnNumberBtnOnClick(3);
	}

	public void OnFourBtnClick()
	{
		OnNumberBtnOnClick(4);
	}

	public void OnFiveBtnClick()
	{
		OnNumberBtnOnClick(5);
	}

	public void OnSixBtnClick()
	{
		OnNumberBtnOnClick(6);
	}

	public void OnSevenBtnClick()
	{
		OnNumberBtnOnClick(7);
	}

	public void OnEightBtnClick()
	{
		OnNumberBtnOnClick(8);
	}

	public void OnNineBtnClick()
	{
		OnNumberBtnOnClick(9);
	}

	public void OnZeroBtnClick()
	{
		OnNumberBtnOnClick(0);
	}
	

	public void OnClearBtnClick()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22021);
		int nLength = Password.Length;
		if (nLength > 0)
		{
			// Deleting the last digit shows placeholder text in the label and empties the field
			// without the setter, so the placeholder is not overwritten.
			string newPassword = Password.Remove(nLength - 1);

			if (0 == newPassword.Length)
			{
				m_PassowordLabel.text = StrDictionary.GetSimpleString(1662118);
				m_Password = string.Empty;
			}
			else
			{
				Password = newPassword;
			}
		}
	}

	/// <summary>
	/// A non-numeric password, including an empty one, does nothing; a numeric one must be exactly
	/// six characters, otherwise tip 1662122 is shown.
	/// </summary>
	public void OKBtnOnClick()
	{
		int nPassword;
		if (int.TryParse(Password, out nPassword))
		{		
			if (Password.Length == 6)
			{
				string strTitle = StrDictionary.GetSimpleString(1662119);
				string strMessage = StrDictionary.GetSimpleString(1662120) + Password + StrDictionary.GetSimpleString(1662121);

				AuctionSaleUnit _Unit  = new AuctionSaleUnit();
				_Unit.LongParma = m_lParam;
				_Unit.IntParam0 = m_nParam0;
				_Unit.IntParam1 = m_nParam1;
				_Unit.Password = Password;
				// Listing and relisting open a confirmation box that carries an AuctionSaleUnit,
				// while buying calls BuyItem with a count of 1. The panels close right after,
				// before the box is answered.
				switch (m_Type)
				{
				    case EAuctionPasswordType.Type_StallOn:
						_Unit.Type = 0;
						MessageBoxLogic.OpenOKCancelBox(strMessage, strTitle, PasswordBtnOnClick, null, _Unit as object);
					    break;
				    case EAuctionPasswordType.Type_ReStallOn:
						_Unit.Type = 1;
						MessageBoxLogic.OpenOKCancelBox(strMessage, strTitle, PasswordBtnOnClick, null, _Unit as object);
					    break;
				    case EAuctionPasswordType.Type_Buy:
						AuctionItemOperator.BuyItem(m_lParam, 1, Password);
					    break;
				}

				CloseUIBtnOnClick();
			}
			else
			{
				MessageTipManager.ShowTips(1662122);
			}
		}

	}

	/// <summary>
	/// Callback for the confirmation box: Type 0 lists and Type 1 relists, as set in OKBtnOnClick.
	/// </summary>
	public void PasswordBtnOnClick(object vParam)
	{
		AuctionSaleUnit _Unit = vParam as AuctionSaleUnit;
		switch (_Unit.Type)
		{
			case 0:
				AuctionItemOperator.StallOn(_Unit.LongParma, _Unit.IntParam0, _Unit.IntParam1, _Unit.Password);
				break;
			case 1:
				AuctionItemOperator.ReStallOn(_Unit.LongParma, _Unit.IntParam0, _Unit.IntParam1, _Unit.Password);
				break;
		}
	}

	public void ClosePanel()
	{
		UIManager.CloseUI(383);
	}

	/// <summary>
	/// Closes UI 260 as well as this panel.
	/// </summary>
	public void CloseUIBtnOnClick()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22021);
		UIManager.CloseUI(383);
		UIManager.CloseUI(260);
	}

}

/*
 * Fills four labels with dictionary text on Awake and, when the button is pressed, sends the typed
 * code to the game server as CG_DuiHuanCode_Ask and also passes the same text to
 * ChanConnector.SubmitGiftCode.
 */
using Shark;
using ixlavo.hotfix;
using UnityEngine;

public class DuiHuanLogic : ComponentBase
{
	public UIInput m_Input;
	public UILabel m_label1;
	public UILabel m_label2;
	public UILabel m_label3;
	public UILabel m_Label4;
	public GameObject m_BtnObj;

	public override void Awake()
	{
		this.Init();
	}

	public void Init()
	{
		UIManager.SetLabel(this.m_label1, StrDictionary.GetClientDictionaryString("#{47001}", new object[0]));
		UIManager.SetLabel(this.m_label2, StrDictionary.GetClientDictionaryString("#{47002}", new object[0]));
		UIManager.SetLabel(this.m_label3, StrDictionary.GetClientDictionaryString("#{47003}", new object[0]));
		UIManager.SetLabel(this.m_Label4, StrDictionary.GetClientDictionaryString("#{47004}", new object[0]));
		// Assigning with = replaces any click handler already on the button rather than adding
		// another one.
		UIEventListener.Get(this.m_BtnObj).onClick = new UIEventListener.VoidDelegate(this.DuiHuanBtnOnClick);
	}

	public void CloseBtnOnClick()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22002, 1f);
		UIManager.CloseUI(305, true, false, null, new object[0]);
	}

	public void DuiHuanBtnOnClick(GameObject m_Obj)
	{
		// This check runs before the click sound, so a press in that state shows tip 99115 and
		// returns silently.
		if (ixlavo.hotfix.Utils.IsInOtherWorld(false, 0))
		{
			MessageTipManager.ShowTips(99115, new object[0]);
			return;
		}

		GameManager.gameManager.SoundManager.PlaySoundEffect(22021, 1f);

		// The bounds are inclusive: 7 characters are rejected with the dictionary tip, while 8
		// through 16 are sent; no other validation of the text happens here.
		if (this.m_Input.value.Length < 8 || this.m_Input.value.Length > 16)
		{
			MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{47005}", new object[0]));
			return;
		}
		GC_DispatchEventList.GC_SearchFriend_Ret.CG_DuiHuanCode_Ask cG_DuiHuanCode_Ask = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_DuiHuanCode_Ask();
		cG_DuiHuanCode_Ask.InputValue = this.m_Input.value;
		NetworkSystem.Instance.SendMessage(cG_DuiHuanCode_Ask);
		ChanConnector.SubmitGiftCode(this.m_Input.value);
	}
}

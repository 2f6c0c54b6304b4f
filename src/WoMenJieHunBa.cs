/*
 * Shows a pending marriage proposal: the proposer's name, a title sprite and up to three reward
 * items chosen by the stored proposal type, plus a countdown. Update counts down ten minutes from
 * MemMarryTime and, when the time runs out, takes the same path as the cancel button. Both answer
 * buttons fire WaittingHunLiTime with 15 and send a CG_RequestMarry_Ret, each with its own
 * RetType. Both then clear the proposal fields in PlayerDataPool and close the panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Shark;

public class WoMenJieHunBa : ComponentBase
{
	public UILabel m_Label;
	
	public UILabel m_Time;
	
	public UIGrid m_Grid;
	
	public GameObject m_Item;
	
	public UISprite m_Sprite;
	
	public GameObject m_CloseBtn;
	
	public GameObject m_CancelBtn;
	
	public GameObject m_OKBtn;
	
	public GameObject m_HelpBtn;
	
    public override void Awake()
    {
        List<GameObject> list = GetAttrList().m_lstGameObj;

        m_Label = list[0].GetComponent<UILabel>();
        m_Time = list[1].GetComponent<UILabel>();
        m_Grid = list[2].GetComponent<UIGrid>();
        m_Item = list[3];
        m_Sprite = list[4].GetComponent<UISprite>();

        m_CloseBtn = list[5];
        m_CancelBtn = list[6];
        m_OKBtn = list[7];
		
		m_HelpBtn = list[8];

        UIEventListener.Get(m_CloseBtn).onClick = OnClickClose;
        UIEventListener.Get(m_CancelBtn).onClick = OnClickBtn_1;
        UIEventListener.Get(m_OKBtn).onClick = OnClickBtn_2;
		UIEventListener.Get(m_HelpBtn).onClick = OnClickHelp;

        InitPanel();
    }
	
	public override void Update()
	{
		// Both times are server milliseconds turned into ticks; the deadline is MemMarryTime plus
		// ten minutes.
		DateTime lastMarryTime = new DateTime(GameManager.gameManager.PlayerDataPool.MemMarryTime*10000).AddMinutes(10);
		DateTime nowDate = new DateTime(ServerTimeHelper.CurServerTime*10000);
		// Once the deadline passes, the answer with RetType 17 is sent automatically, the same as
		// pressing cancel.
		if(lastMarryTime<= nowDate)
			OnClickBtn_1(null);
		
		TimeSpan diffSpan = lastMarryTime - nowDate;
		// Only minutes and seconds are shown, e.g. 7 minutes 5 seconds left gives "00:07:05".
		m_Time.text = "00:" + diffSpan.Minutes.ToString("00") + ":" + diffSpan.Seconds.ToString("00");
	}

	//主界面代码
	void InitPanel()
	{
		// The proposal type picks the table row; when there is no row the panel closes at once.
		Tab_MarryBaseInfo vTab = DataInstance<Tab_MarryBaseInfo>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.MemMarryType);
		if(vTab==null)
		{
			OnClickClose(null);
			return;
		}
		
		// Types 1 and 2 each get their own title sprite; every other type shares the third.
		if(GameManager.gameManager.PlayerDataPool.MemMarryType==1)
		{
			m_Sprite.spriteName = "title_36";
		}
		else if(GameManager.gameManager.PlayerDataPool.MemMarryType==2)
		{
			m_Sprite.spriteName = "title_35";
		}
		else
		{
			m_Sprite.spriteName = "title_34";
		}
		
		m_Label.text = StrDictionary.GetClientDictionaryString("#{34508}",GameManager.gameManager.PlayerDataPool.MemMarryName);	
		
		// Each reward slot is added only when its item id is positive and exists in
		// Tab_CommonItem, so the grid can hold zero to three items.
		if(vTab.ItemId>0 && DataInstance<Tab_CommonItem>.Instance.GetDataById(vTab.ItemId)!=null)
		{
			GameObject m_Content = NGUITools.AddChild(m_Grid.gameObject,m_Item,true);
			
			Games.Item.CItem item = new Games.Item.CItem();
			item.ItemId = vTab.ItemId;
			item.ItemCount = vTab.ItemNum;
			m_Content.gameObject.SetActive(true);
			CheckAndAddComp<UIItemCtrl>(m_Content, true, null).ChangeItem(item);
			CheckAndAddComp<UIItemCtrl>(m_Content, true, null).m_ShowGetPath = false;
			
			// Clearing before adding leaves one click handler, which routes to the item control's
			// own BtnOnClick.
			m_Content.GetComponent<UIButton>().onClick.Clear();
			m_Content.GetComponent<UIButton>().onClick.Add(new EventDelegate(CheckAndAddComp<UIItemCtrl>(m_Content, true, null).BtnOnClick));
		}
		
		// MenPai/10-1 picks the per-class entry, e.g. MenPai 30 reads index 2 of
		// FirstMenPaiItemIdList.
		if(vTab.FirstMenPaiItemIdList[GameManager.gameManager.PlayerDataPool.AttrData.MenPai/10-1]>0 && DataInstance<Tab_CommonItem>.Instance.GetDataById(vTab.FirstMenPaiItemIdList[GameManager.gameManager.PlayerDataPool.AttrData.MenPai/10-1])!=null)
		{
			GameObject m_Content = NGUITools.AddChild(m_Grid.gameObject,m_Item,true);
			
			Games.Item.CItem item = new Games.Item.CItem();
			item.ItemId = vTab.FirstMenPaiItemIdList[GameManager.gameManager.PlayerDataPool.AttrData.MenPai/10-1];
			item.ItemCount = vTab.FirstItemNum;
			m_Content.gameObject.SetActive(true);
			CheckAndAddComp<UIItemCtrl>(m_Content, true, null).ChangeItem(item);
			CheckAndAddComp<UIItemCtrl>(m_Content, true, null).m_ShowGetPath = false;
			
			m_Content.GetComponent<UIButton>().onClick.Clear();
			m_Content.GetComponent<UIButton>().onClick.Add(new EventDelegate(CheckAndAddComp<UIItemCtrl>(m_Content, true, null).BtnOnClick));
		}
		
		// Same pattern for the second per-class list, with SecondItemNum as the count.
		if(vTab.SecondMenPaiItemIdList[GameManager.gameManager.PlayerDataPool.AttrData.MenPai/10-1]>0 && DataInstance<Tab_CommonItem>.Instance.GetDataById(vTab.SecondMenPaiItemIdList[GameManager.gameManager.PlayerDataPool.AttrData.MenPai/10-1])!=null)
		{
			GameObject m_Content = NGUITools.AddChild(m_Grid.gameObject,m_Item,true);
			
			Games.Item.CItem item = new Games.Item.CItem();
			item.ItemId = vTab.SecondMenPaiItemIdList[GameManager.gameManager.PlayerDataPool.AttrData.MenPai/10-1];
			item.ItemCount = vTab.SecondItemNum;
			m_Content.gameObject.SetActive(true);
			CheckAndAddComp<UIItemCtrl>(m_Content, true, null).ChangeItem(item);
			CheckAndAddComp<UIItemCtrl>(m_Content, true, null).m_ShowGetPath = false;
			
			m_Content.GetComponent<UIButton>().onClick.Clear();
			m_Content.GetComponent<UIButton>().onClick.Add(new EventDelegate(CheckAndAddComp<UIItemCtrl>(m_Content, true, null).BtnOnClick));
		}
		
		// Reposition lays out whichever children were added above.
		m_Grid.Reposition();
	}
	
	public void OnClickHelp(GameObject m_Go)
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect ( 22003 , 1 );
		 HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{34542}").Replace("\\n", "\n"), StrDictionary.GetClientDictionaryString("#{34541}"), NGUIText.Alignment.Left);
	}

	public void OnClickClose(GameObject m_Go)
	{
		UIManager.CloseUI(UIInfo.WoMenJieHunBa);
	}
	
	public void OnClickBtn_1(GameObject m_Go)
	{
		CEventManager.Instance.FireEvent<int>(EEventType.WaittingHunLiTime, 15);
		
		GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestMarry_Ret Msg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestMarry_Ret();
		// Sent from the cancel button and on timeout; OnClickBtn_2 sends 16 from the OK button.
		Msg.RetType = 17;
		NetworkSystem.Instance.SendMessage(Msg);
		
		// Resets the proposal fields in PlayerDataPool before closing; InitPanel reads these same
		// fields the next time the panel opens.
		GameManager.gameManager.PlayerDataPool.MemMarryType=-1;
		GameManager.gameManager.PlayerDataPool.MemMarryTime=0;
		GameManager.gameManager.PlayerDataPool.MemMarryName="";
		OnClickClose(null);
	}
	
	public void OnClickBtn_2(GameObject m_Go)
	{
		CEventManager.Instance.FireEvent<int>(EEventType.WaittingHunLiTime, 15);
		
		GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestMarry_Ret Msg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestMarry_Ret();
		Msg.RetType = 16;
		NetworkSystem.Instance.SendMessage(Msg);
		
		GameManager.gameManager.PlayerDataPool.MemMarryType=-1;
		GameManager.gameManager.PlayerDataPool.MemMarryTime=0;
		GameManager.gameManager.PlayerDataPool.MemMarryName="";
		OnClickClose(null);
	}
}

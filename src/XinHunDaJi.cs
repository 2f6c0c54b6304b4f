/*
 * Shows a wedding invitation card with the couple's head icons and names, a message, and the date
 * and start time of a wedding slot. Nothing is filled in during Awake: once enabled, the panel
 * waits for the InitXinHunDaJi event. That event's int selects the player's own wedding (1) or
 * another couple's wedding from PlayerDataPool (2), and any other value closes the panel. The join
 * button sends an apply request for the slot, and the teleport button sends a scene change only
 * while the server time is inside the slot's window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Shark;

public class XinHunDaJi : ComponentBase
{
	public UISprite TouXiang_1;
	
	public UISprite TouXiang_2;
	
	public UILabel Name_1;
	
	public UILabel Name_2;
	
	public UILabel m_Label_1;
	
	public UILabel m_Label_Time;
	
	public UILabel m_Label_2;
	
	public GameObject m_Btn_1;
	
	public GameObject m_Btn_2;
	
	public GameObject m_CloseBtn;
	
	/// <summary>
	/// Slot row chosen by InitPanel; both buttons read it.
	/// </summary>
	Tab_MarrySceneInfo vTab;
	
	/// <summary>
	/// Wedding id copied from PlayerDataPool by InitPanel and sent with the teleport request.
	/// </summary>
	int HunLiId = -1;
	
	/// <summary>
	/// Type from the last InitXinHunDaJi event; it stays -1 until one arrives.
	/// </summary>
	int vType = -1;
	
	/// <summary>
	/// Indexed by MenPai/10, e.g. MenPai 23 selects index 2, "touxing-icon-04".
	/// </summary>
	string[] Icons={"","touxing-icon-02","touxing-icon-04","touxing-icon-01","touxing-icon-05"};
	
    public override void Awake()
    {
        List<GameObject> list = GetAttrList().m_lstGameObj;

        TouXiang_1 = list[0].GetComponent<UISprite>();
        TouXiang_2 = list[1].GetComponent<UISprite>();
        Name_1 = list[2].GetComponent<UILabel>();
        Name_2 = list[3].GetComponent<UILabel>();
		m_Label_1 = list[4].GetComponent<UILabel>();
        m_Label_Time = list[5].GetComponent<UILabel>();
		m_Label_2 = list[6].GetComponent<UILabel>();
		
		m_Btn_1 = list[7];
		m_Btn_2 = list[8];
		m_CloseBtn = list[9];

        UIEventListener.Get(m_Btn_1).onClick = OnClickBtn_1;
        UIEventListener.Get(m_Btn_2).onClick = OnClickBtn_2;
        UIEventListener.Get(m_CloseBtn).onClick = OnClickClose;

        HandleOnEnable(rootObj.name);
		CEventManager.Instance.RegisterEvent<string>(EEventType.OnEnable,HandleOnEnable);
		CEventManager.Instance.RegisterEvent<string>(EEventType.OnDisable,HandleOnDisable);
    }
	
	public void HandleOnEnable(string vStr)
	{
		if(!IsEqualObjName(vStr))
			return;
		
		// Clearing vTab on each enable drops the slot from an earlier showing until the next
		// InitXinHunDaJi event arrives.
		vTab = null;
		
		// InitPanel runs on this event only while the panel is enabled; HandleOnDisable removes
		// it.
		CEventManager.Instance.RegisterEvent<int>(EEventType.InitXinHunDaJi,InitPanel);
	}
	
	public void HandleOnDisable(string vStr)
	{
		if(!IsEqualObjName(vStr))
			return;
		
		CEventManager.Instance.UnRegisterEvent<int>(EEventType.InitXinHunDaJi,InitPanel);
	}
	
	public override void Dispose ()
	{
		HandleOnDisable(rootObj.name);
		
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnEnable,HandleOnEnable);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnDisable,HandleOnDisable);
	}
	
	//主界面代码
	public void InitPanel(int nType)
	{
		vType = nType;
		if(nType==1)
		{
			HunLiId = GameManager.gameManager.PlayerDataPool.MyHunLiId;
			
			vTab = DataInstance<Tab_MarrySceneInfo>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.MyHunLiId);
			if(vTab==null)
			{
				OnClickClose(null);
				return;
			}
			
			Tab_RoleBaseAttr vTabRole = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.AttrData.MenPai/10);
			if(vTabRole==null)
			{
				OnClickClose(null);
				return;
			}
			
			// Sex 0 puts the player on side 1 and the partner on side 2; other values swap the
			// sides.
			if(vTabRole.Sex==0)
			{
				TouXiang_1.spriteName=Icons[GameManager.gameManager.PlayerDataPool.AttrData.MenPai/10];
				Name_1.text=GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.RoleName;
				
				// A partner class of -1 leaves the partner's icon and name as they were.
				int nMenPai=GameManager.gameManager.MarryManager.GetParnetMenPai();
				if(nMenPai!=-1)
				{
					TouXiang_2.spriteName=Icons[nMenPai/10];
					Name_2.text=GameManager.gameManager.PlayerDataPool.PartnerName;
				}
			}
			else
			{
				TouXiang_2.spriteName=Icons[GameManager.gameManager.PlayerDataPool.AttrData.MenPai/10];
				Name_2.text=GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.RoleName;
				
				int nMenPai=GameManager.gameManager.MarryManager.GetParnetMenPai();
				if(nMenPai!=-1)
				{
					TouXiang_1.spriteName=Icons[nMenPai/10];
					Name_1.text=GameManager.gameManager.PlayerDataPool.PartnerName;
				}
			}
		}
		else if(nType==2)
		{
			vTab = DataInstance<Tab_MarrySceneInfo>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.HunLiId);
			if(vTab==null)
			{
				OnClickClose(null);
				return;
			}
			
			HunLiId = GameManager.gameManager.PlayerDataPool.HunLiId;
			
			// Type 2 takes both icons and both names from the XinRen_1 and XinRen_2 records rather
			// than from the player.
			TouXiang_1.spriteName=Icons[GameManager.gameManager.PlayerDataPool.XinRen_1.MenPai/10];
			TouXiang_2.spriteName=Icons[GameManager.gameManager.PlayerDataPool.XinRen_2.MenPai/10];
			Name_1.text=GameManager.gameManager.PlayerDataPool.XinRen_1.Name;
			Name_2.text=GameManager.gameManager.PlayerDataPool.XinRen_2.Name;
		}
		else
		{
			OnClickClose(null);
			return;
		}
		
		// The message uses the names as shown, so it follows whichever side each person was placed
		// on.
		m_Label_1.text=StrDictionary.GetClientDictionaryString("#{34526}",Name_1.text,Name_2.text);
		m_Label_2.text=StrDictionary.GetClientDictionaryString("#{34527}");
		
		DateTime nDate = new DateTime(ServerTimeHelper.CurServerTime*10000);
		// The month and day come from the current server time, not from the slot; only the hour
		// and minute come from StartTime, e.g. 193000 shows "19:30".
		m_Label_Time.text= nDate.Month.ToString() + StrDictionary.GetClientDictionaryString("#{1662041}") + nDate.Day.ToString() + 
				StrDictionary.GetClientDictionaryString("#{1663083}") + (vTab.StartTime/10000).ToString("00") + ":" + (vTab.StartTime/100%100).ToString("00");
	}
	
	//关闭
	public void OnClickClose(GameObject m_Go)
	{
		UIManager.CloseUI(UIInfo.XinHunDaJi);
	}
	
	//申请加入
	public void OnClickBtn_1(GameObject m_Go)
	{
		// Joining is refused for the player's own wedding, whether flagged by type 1 or by a
		// matching id.
		if(vType==1 || GameManager.gameManager.PlayerDataPool.HunLiId==GameManager.gameManager.PlayerDataPool.MyHunLiId)
		{
			MessageTipManager.ShowTips(34528);
			return;
		}
		
		if(GameManager.gameManager.PlayerDataPool.AttrData.Level<110)
		{
			MessageTipManager.ShowTips(34582);//你的等级不满足条件，无法参加该婚礼
			return;
		}
		
		Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_ApplyJoinHunLi_Ask Msg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_ApplyJoinHunLi_Ask();
		// Sends vTab.ID, whereas the teleport request sends HunLiId.
		Msg.HunLiId=vTab.ID;
		NetworkSystem.Instance.SendMessage(Msg);
	}
	
	//传送
	public void OnClickBtn_2(GameObject m_Go)
	{
		DateTime nDate = new DateTime(ServerTimeHelper.CurServerTime*10000);
		// Both bounds are strict, so the exact start and end seconds fall outside the window; the
		// times compare as HHMMSS.
		if(vTab.StartTime <nDate.Hour*10000 + nDate.Minute*100 + nDate.Second &&
						vTab.EndTime > nDate.Hour*10000 + nDate.Minute*100 + nDate.Second)
		{
			// When the running scene is 116, tip 34568 is shown instead of sending a request.
			if ( GameManager.gameManager.RunningScene == 116)
			{
				MessageTipManager.ShowTips(34568);
				return;
			}
			
			Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangeMarryScene_Ask Msg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangeMarryScene_Ask();
			Msg.HunLiId=HunLiId;
			NetworkSystem.Instance.SendMessage(Msg);
		}
		else
		{
			MessageTipManager.ShowTips(34531);
		}
	}
}

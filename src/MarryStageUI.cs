/*
 * Drives the marriage-scene status panel, which shows a timed state text, accumulated scene
 * experience, a daily counter, a ceremony state and two item slots with use-or-buy buttons. Awake
 * binds widgets by index and subscribes to global panel enable and disable events. Enabling this
 * panel subscribes five marriage update events and refreshes the items and experience; disabling
 * unsubscribes them, and Dispose undoes both layers. Update polls server time every frame, and a
 * false-to-true ceremony event plays a story chosen from both partners' MenPai values.
 */
using UnityEngine;
using System.Collections.Generic;
using Shark;
using System;
using ixlavo.hotfix;
using Games.Item;

public class MarryStageUI : ComponentBase
{
	public UILabel Label_XiTang;
	public UILabel Label_Exp;
	public UILabel Label_MeiShi;
	public UILabel Label_BaiTang;
	public UILabel Label_CeHua;
	public UIItemCtrl ItemCtrl_1;
	public UIItemCtrl ItemCtrl_2;
	/// <summary>
	/// Starts true, so a true ceremony event arriving first is not treated as a change and plays no
	/// story; only a false followed by a true does.
	/// </summary>
	private bool BaiTang = true;
	public UILabel m_Btn_Label_2;
	public UILabel m_Btn_Label_1;
	/// <summary>
	/// Server time in milliseconds set by UpdateXiTang; while it is still zero, Update sees a
	/// difference of far more than two minutes.
	/// </summary>
	private long XiTangTime;
	/// <summary>
	/// Running total fed by ET_UPDATE_MARRY_EXP; it is never reset, so it carries over when the
	/// same instance is disabled and enabled again.
	/// </summary>
	private long MarrySceneExp = 0;

	private const int ItemId_1 = 103051001;
	private const int ShopId_1 = 32000102;
	private const int ItemId_2 = 103051002;
	private const int ShopId_2  = 32000101;
	/// <summary>
	/// Label indices 0 to 6 and object indices 0 and 1 must match the prefab's attribute order.
	/// Fields are bound before the direct HandleOnEnable call because that call writes Label_CeHua
	/// and the item slots.
	/// </summary>
	public override  void Awake()
	{
		AttributeList mAttrList = GetAttrList();
		List<GameObject> obj = mAttrList.m_lstGameObj;
		List<UILabel> label = mAttrList.m_lstLabel;
		Label_XiTang = label[0];
		Label_Exp = label[1];
		Label_MeiShi = label[2];
		Label_BaiTang = label[3];
		Label_CeHua = label[4];
		m_Btn_Label_2 = label[5];
		m_Btn_Label_1 = label[6];
		ItemCtrl_1 = CheckAndAddComp<UIItemCtrl>(obj[0],true,null);
		ItemCtrl_2 =  CheckAndAddComp<UIItemCtrl>(obj[1], true, null);
		HandleOnEnable(rootObj.name);
		CEventManager.Instance.RegisterEvent<string>(EEventType.ET_ON_PANEL_ENABLE, HandleOnEnable);
		CEventManager.Instance.RegisterEvent<string>(EEventType.ET_ON_PANEL_DISABLE,HandleOnDisable);
	}
	/// <summary>
	/// Only a panel name that matches this panel subscribes the per-scene events and refreshes the
	/// display; UpdateExp(0) redraws the experience label from the stored total without changing
	/// it.
	/// </summary>
	public void  HandleOnEnable(string vStr)
	{
		if(!IsEqualObjName(vStr))
		{
			return;
		}
		CEventManager.Instance.RegisterEvent<long>(EEventType.ET_UPDATE_MARRY_XITANG, UpdateXiTang);
		CEventManager.Instance.RegisterEvent<long>(EEventType.ET_UPDATE_MARRY_EXP, UpdateExp);
		CEventManager.Instance.RegisterEvent<bool>(EEventType.ET_UPDATE_MARRY_BAITANG, UpdateBaiTang);
		CEventManager.Instance.RegisterEvent(EEventType.ET_UPDATE_MARRY_MEISHI, UpdateMeiShi);
		CEventManager.Instance.RegisterEvent(EEventType.ET_MARRY_STAGE_UPDATE_ITEM, UpdateItem);
		Label_CeHua.text = StrDictionary.GetClientDictionaryString("#{34572}");
		UpdateItem();
		UpdateExp(0);
	}

	/// <summary>
	/// Removes exactly the five subscriptions made in HandleOnEnable, so an event added there must
	/// also be removed here.
	/// </summary>
	public void HandleOnDisable(string vStr)
	{
		if(!IsEqualObjName(vStr))
		{
			return;
		}
		CEventManager.Instance.UnRegisterEvent<long>(EEventType.ET_UPDATE_MARRY_XITANG, UpdateXiTang);
		CEventManager.Instance.UnRegisterEvent<long>(EEventType.ET_UPDATE_MARRY_EXP, UpdateExp);
		CEventManager.Instance.UnRegisterEvent<bool>(EEventType.ET_UPDATE_MARRY_BAITANG, UpdateBaiTang);
		CEventManager.Instance.UnRegisterEvent(EEventType.ET_UPDATE_MARRY_MEISHI, UpdateMeiShi);
		CEventManager.Instance.UnRegisterEvent(EEventType.ET_MARRY_STAGE_UPDATE_ITEM, UpdateItem);
	}
	public  override  void Dispose()
	{
		HandleOnDisable(rootObj.name);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_ON_PANEL_ENABLE, HandleOnEnable);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_ON_PANEL_DISABLE,HandleOnDisable);
	}
	/// <summary>
	/// Both times are milliseconds converted to ticks. Example: a server time 150000 ms after
	/// XiTangTime is 2.5 minutes, so the first text shows; at 60000 ms the second shows. The daily
	/// counter is also recomputed every frame.
	/// </summary>
	public  override  void Update()
	{
		DateTime dateTime = new DateTime(ServerTimeHelper.CurServerTime   * TimeSpan.TicksPerMillisecond);
		DateTime dateTime2 = new DateTime(XiTangTime * TimeSpan.TicksPerMillisecond);
		if((dateTime - dateTime2).TotalMinutes >= 2)
		{
			Label_XiTang.text = StrDictionary.GetClientDictionaryString("#{1669110}");
		}
		else
		{
			Label_XiTang.text = StrDictionary.GetClientDictionaryString("#{1669111}");
		}
		UpdateMeiShi();
	}

	public void UpdateXiTang(long XiTang)
	{
		XiTangTime = XiTang;
	}
	void PlayMov(object param)
	{
		// The story depends on the unordered pair of MenPai / 10 (integer division) for both
		// partners: {1,3} plays 9020, {1,4} 9010, {2,3} 9040, {2,4} 9030. Example: 12 and 35 give
		// 1 and 3, so 9020 plays; a pair such as 1 and 2 plays nothing.
		if(GameManager.gameManager.PlayerDataPool.XinRen_1.MenPai / 10 == 1)
		{
			if(GameManager.gameManager.PlayerDataPool.XinRen_2.MenPai / 10 == 3)
			{
				Singleton<StoryManager>.Instance.Play(9020);
			}
			else if(GameManager.gameManager.PlayerDataPool.XinRen_2.MenPai / 10 == 4)
			{
				Singleton<StoryManager>.Instance.Play(9010);
			}
		}
		else if(GameManager.gameManager.PlayerDataPool.XinRen_1.MenPai / 10 == 2)
		{
			if(GameManager.gameManager.PlayerDataPool.XinRen_2.MenPai / 10 == 3)
			{
				Singleton<StoryManager>.Instance.Play(9040);
			}
			else if(GameManager.gameManager.PlayerDataPool.XinRen_2.MenPai / 10 == 4)
			{
				Singleton<StoryManager>.Instance.Play(9030);
			}	
		}
		else if(GameManager.gameManager.PlayerDataPool.XinRen_1.MenPai / 10 == 3)
		{
			if(GameManager.gameManager.PlayerDataPool.XinRen_2.MenPai / 10 == 1)
			{
				Singleton<StoryManager>.Instance.Play(9020);
			}
			else if(GameManager.gameManager.PlayerDataPool.XinRen_2.MenPai / 10 ==2)
			{
				Singleton<StoryManager>.Instance.Play(9040);
			}	
		}
		else if(GameManager.gameManager.PlayerDataPool.XinRen_1.MenPai / 10 == 4)
		{
			if(GameManager.gameManager.PlayerDataPool.XinRen_2.MenPai / 10 == 1)
			{
				Singleton<StoryManager>.Instance.Play(9010);
			}
			else if(GameManager.gameManager.PlayerDataPool.XinRen_2.MenPai / 10 == 2)
			{
				Singleton<StoryManager>.Instance.Play(9030);
			}	
		}
	}
	/// <summary>
	/// If the main player is one of the couple the story plays at once; anyone else gets an
	/// OK/Cancel box naming the partner, with PlayMov passed as its callback. The flag and label
	/// are updated in every case.
	/// </summary>
	public void UpdateBaiTang(bool bFlag)
	{
		if(bFlag && !BaiTang)
		{
			if(GameManager.gameManager.PlayerDataPool.XinRen_1.Guid == Singleton<ObjManager>.Instance.MainPlayer.GUID 
			   || GameManager.gameManager.PlayerDataPool.XinRen_2.Guid == Singleton<ObjManager>.Instance.MainPlayer.GUID)
			{
				PlayMov(null);
			}
			else
			{
				MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{34598}",new object[]{GameManager.gameManager.PlayerDataPool.PartnerName}),null,PlayMov);
			}
		}

		BaiTang = bFlag;
		if(BaiTang == false)
		{
			Label_BaiTang.text = StrDictionary.GetClientDictionaryString("#{1669112}");
		}
		else
		{	
			Label_BaiTang.text = StrDictionary.GetClientDictionaryString("#{1669113}");
		}
	}
	public void UpdateExp(long Exp)
	{
		MarrySceneExp += Exp;
		Label_Exp.text = (MarrySceneExp).GetExpString();
	}
	/// <summary>
	/// The mission value for row 304's LimitIndex packs a count above a six-digit stamp of month,
	/// day and hour. Example: 5 March at 14:00 gives 3*10000+5*100+14 = 30514; a stored 2030514
	/// matches via % 1000000 and yields 2 via / 1000000, showing "2/" plus LimitNum. Any other
	/// stamp shows zero.
	/// </summary>
	public void UpdateMeiShi()
	{
		Tab_GroupPoint vData = DataInstance<Tab_GroupPoint>.Instance.GetDataById(304);
		if(vData == null)
			return;
		DateTime dateTime = new DateTime(ServerTimeHelper.CurServerTime * TimeSpan.TicksPerMillisecond);
		if(dateTime.Month * 10000 + dateTime.Day * 100 + dateTime.Hour ==
			GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)(vData.LimitIndex + (int)(EMissionDataId.MDID_ChangAnHuaHunCount)))%1000000)
		{
			Label_MeiShi.text = (GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)(vData.LimitIndex + (int)(EMissionDataId.MDID_ChangAnHuaHunCount)))/1000000).ToString() + "/" + vData.LimitNum.ToString();
		}
		else
		{
			Label_MeiShi.text = ("0/" + vData.LimitNum.ToString());
		}
	}

	public void UpdateItem()
	{
		// Each slot shows an item built from its id alone; a count of zero or below takes the zero
		// text and button text, otherwise the held count is shown over 1.
		CItem vItem = new CItem();
		vItem.ItemId = ItemId_1;
		ItemCtrl_1.ChangeItem(vItem);
		int count = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(ItemId_1);
		if(count <= 0)
		{
			ItemCtrl_1.rootTransform.Find("ItemCountTxt").GetComponent<UILabel>().text = "[ff0a0aff]0/1";
			m_Btn_Label_1.text = StrDictionary.GetClientDictionaryString("#{1662045}");
		}
		else
		{
			ItemCtrl_1.rootTransform.Find("ItemCountTxt").GetComponent<UILabel>().text = count+ "/1";
			m_Btn_Label_1.text = StrDictionary.GetClientDictionaryString("#{1662147}");
		}

		CItem vItem2 = new CItem();
		vItem2.ItemId = ItemId_2;
		ItemCtrl_2.ChangeItem(vItem2);
		int count2 = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(ItemId_2);
		if(count2 <= 0)
		{
			ItemCtrl_2.rootTransform.Find("ItemCountTxt").GetComponent<UILabel>().text = "[ff0a0aff]0/1";
			m_Btn_Label_2.text = StrDictionary.GetClientDictionaryString("#{1662045}");
		}
		else
		{
			ItemCtrl_2.rootTransform.Find("ItemCountTxt").GetComponent<UILabel>().text = count2+ "/1";
			m_Btn_Label_2.text = StrDictionary.GetClientDictionaryString("#{1662147}");
		}
	}

	/// <summary>
	/// A backpack guid of zero or below means the item is not held, so the shop opens if the
	/// ShopId_1 row exists; otherwise one unit is sent as an unconfirmed use request.
	/// </summary>
	public void OnClick_1()
	{
		long dataid = GameManager.gameManager.PlayerDataPool.BackPack.GetItemGuidByDataID(ItemId_1);
		if(dataid <= 0)
		{
			if(DataInstance<Tab_ShopItem>.Instance.GetDataById(ShopId_1) == null)
			{
				return;
			}
			ShopHelper.OpenShopBuyItemById(ItemId_1);
		}
		else
		{
			CG_USE_ITEM vReq = new CG_USE_ITEM();
		    vReq.ItemGuid = dataid;
		    vReq.ItemNum = 1;
		    vReq.IsConfirmed = false;
		    NetworkSystem.Instance.SendMessage(vReq);
			
		}
	}
	/// <summary>
	/// Same flow as OnClick_1, using ItemId_2 and ShopId_2.
	/// </summary>
	public void OnClick_2()
	{
		long dataid = GameManager.gameManager.PlayerDataPool.BackPack.GetItemGuidByDataID(ItemId_2);
		if(dataid <= 0)
		{
			if(DataInstance<Tab_ShopItem>.Instance.GetDataById(ShopId_2) == null)
			{
				return;
			}
			ShopHelper.OpenShopBuyItemById(ItemId_2);
		}
		else
		{
			CG_USE_ITEM vReq = new CG_USE_ITEM();
		    vReq.ItemGuid = dataid;
		    vReq.ItemNum = 1;
		    vReq.IsConfirmed = false;
		    NetworkSystem.Instance.SendMessage(vReq);
		}
	}
}

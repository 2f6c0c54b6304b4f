/// <summary>
/// UIParams: rootObj,bgObj,headBgObj,headObj,selectObj,bossNameLabel,bossLimitLabel
/// </summary>
using System.Collections.Generic;
using UnityEngine;
using Games.GlobeDefine;


public class ShengLingBossItem : ComponentBase
{
	GrayUISprite m_BgIcon = null;
	GrayUISprite m_HeadBgIcon = null;
	GrayUITexture m_HeadIcon = null;
	GameObject m_SelectObj = null;
	UILabel m_BossName = null;
	UILabel m_BossLimit = null;
	
	Shark.Tab_ShengLingCopyScene m_Data = null;
	
	#region 属性
	[HideInInspector]
	public bool IsSelect = false;
	[HideInInspector]
	public bool IsLock = false;
	
	/// <summary>
	/// Returns -1 until InitItem has set the table row; SetDefaultSelect matches cached boss ids
	/// against this value.
	/// </summary>
	public int ID
	{
		get
		{
			if(null == m_Data)
			{
				return -1;
			}
			
			return m_Data.Id;
		}
	}
	//----------------------------
	#endregion
	
	void InitInspector()
	{
		// The list order is fixed: background, head background, head texture, selection marker,
		// name label, level label.
		List<GameObject> objList = GetAttrList().m_lstGameObj;

		m_BgIcon = objList[0].GetComponent<GrayUISprite>();
		m_HeadBgIcon = objList[1].GetComponent<GrayUISprite>();
		m_HeadIcon = objList[2].GetComponent<GrayUITexture>();
		m_SelectObj = objList[3];
		m_BossName = objList[4].GetComponent<UILabel>();
		m_BossLimit = objList[5].GetComponent<UILabel>();
		
		rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(ItemBtnOnClick));
	}
	
	public override void Dispose()
	{
		ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(this.rootObj.GetComponent<UIButton>());
	}
	
	//初始化,通用函数
	public override void Awake()
	{
		InitInspector();
	}
	
	//初始化
	public void InitItem(Shark.Tab_ShengLingCopyScene vData, int nIndex)
	{
		// Resets selection without firing ShengLingSetTarget; UpdateShengLingBossList clears its
		// own selected list before it refills the items.
		m_Data = vData;
		IsSelect = false;
		m_SelectObj.SetActive(false);
		
		// The caller passes the grid child index, so index 7 is the eighth child, and it alone
		// gets a different background sprite.
		if(nIndex == 7)
		{
			m_BgIcon.spriteName = "shenling_17";
		}
		else
		{
			m_BgIcon.spriteName = "shenling_19";
		}
		
		m_HeadBgIcon.spriteName = this.GetHeadBgIcon();
		
		Shark.Tab_RoleBaseAttr roleBaseAttrData;
		roleBaseAttrData = Shark.DataInstance<Shark.Tab_RoleBaseAttr>.Instance.GetDataById(m_Data.RoleBaseAttrId);
		// If the role or model row is missing the method stops here, leaving the name, level text
		// and IsLock as they were from any earlier call.
		if(null == roleBaseAttrData)
		{
			return;
		}
		
		Shark.Tab_CharModel charModelData;
		charModelData = Shark.DataInstance<Shark.Tab_CharModel>.Instance.GetDataById(roleBaseAttrData.CharModelID);
		if(null == charModelData)
		{
			return;
		}
		
		GameManager.gameManager.ABManager.AddLoadTask(new TexutrueLoadTask().CreateOne("Texture/BossIcon/"+charModelData.HeadPic, m_HeadIcon));
		
		m_BossName.text = roleBaseAttrData.Name;
		m_BossLimit.text = "Lv."+roleBaseAttrData.Level;
		
		// Example: player level 40 with UnLockLevel 45 makes the item locked and grayed; level 45
		// or above unlocks it.
		if(GameManager.gameManager.PlayerDataPool.AttrData.Level >= vData.UnLockLevel)
		{
			//等级符合解锁等级
			IsLock = false;
			
			m_BgIcon.ClearGray();
			m_HeadBgIcon.ClearGray();
			m_HeadIcon.ClearGary();
		}
		else
		{
			//等级不符合解锁等级
			IsLock = true;
			
			m_BgIcon.SetGray();
			m_HeadBgIcon.SetGray();
			m_HeadIcon.SetGray();
		}
	}
	
	string GetHeadBgIcon()
	{
		string headBgIcon = string.Empty;
		
		// Types 1 to 4 each map to their own sprite; any other type returns an empty sprite name.
		switch(m_Data.Type)
		{
			case 1:
				headBgIcon = "shenling_10";
				break;
			case 2:
				headBgIcon = "shenling_11";
				break;
			case 3:
				headBgIcon = "shenling_12";
				break;
			case 4:
				headBgIcon = "shenling_13";
				break;
		}
		
		return headBgIcon;
	}
	
	//设置选中状态
	public void SetSelect(bool bFlag)
	{
		m_SelectObj.SetActive(bFlag);
		IsSelect = bFlag;
	}
	
	//选择按钮
	public void ItemBtnOnClick()
	{
		// Checks run in order: missing data, lock tip, toggle off if already selected, then the
		// count cap. Only a click that passes all of them selects the item and fires
		// ShengLingSetTarget with true, which the copy-scene UI uses to add the id to its list.
		GameManager.gameManager.SoundManager.PlaySoundEffect((int)ESoundIndex.ESound_Button);
		
		if(null == m_Data)
		{
			return;
		}
		
		//Lock状态,提示解锁等级
		if(IsLock)
		{
			MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{16001}", ixlavo.hotfix.Utils.GetLvlString(m_Data.UnLockLevel, true)));
			
			return;
		}
		
		
		//选中状态,取消选中
		if(IsSelect)
		{
			SetSelect(false);
			
			CEventManager.Instance.FireEvent<int, bool>(EEventType.ShengLingSetTarget, m_Data.Id, false);
			
			return;
		}
		
		//选中数量不能超过上限
		if(null != ShengLingCopySceneUILogic.Instance)
		{
			// The cap is enforced only while the copy-scene UI instance exists; for example, with
			// a limit of 2 and two bosses selected, a third click shows a tip and selects nothing.
			int iMaxBoss = Games.Pet.PetData.GetShengLingBossCount();
			
			if(ShengLingCopySceneUILogic.Instance.GetSelectBossCout() >= iMaxBoss)
			{
				MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{16009}", iMaxBoss));
				
				return;
			}
		}
		
		
		//设置选中状态
		SetSelect(true);
		
		CEventManager.Instance.FireEvent<int, bool>(EEventType.ShengLingSetTarget, m_Data.Id, true);
	}
}

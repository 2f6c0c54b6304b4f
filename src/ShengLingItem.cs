/// <summary>
/// UIParams: componentIconObj,letterLevelRootObj,letterLevelLabelObj,noOpenLabel,jieLabel,shengLingIcon,qualityEffectRootObj,starRootObj,redPointObj,selectIconObj
/// 		  残缺Icon,字母Level,字母Level,未开启Label,阶数label,图标,品质特效父,星星父,红点,选中Icon
/// </summary>
using UnityEngine;
using System.Collections.Generic;

using Games.GlobeDefine;
using Shark;

public class ShengLingItem : ComponentBase
{
	GameObject m_ComponentIcon, m_LevelRoot;
	UILabel m_LevelLabel, m_JieLabel;
	UISprite m_ShengLingIcon;
	GameObject m_QualityEffectRoot, m_StarRoot, m_RedPoint, m_SelectIcon;
	UILabel m_NoOpen;
	
	//数据
	private GC_DispatchEventList.GC_SearchFriend_Ret.SMDShengLingUnit m_Item = null;
	/// <summary>
	/// When m_Item is null the unit is not activated, and most Update methods then hide or empty
	/// their widgets, while m_Data still supplies the unlock level and id.
	/// </summary>
	private Shark.Tab_ShengLingBase m_Data;
	
	void InitInspector()
	{
		// Object slots in order: component icon, level root, level label, not-open label, Jie
		// label, icon, quality effect root, star root, red point, select icon.
		List<GameObject> objList = rootTransform.GetComponent<AttributeList>().m_lstGameObj;
		EventDelegate.Add(rootTransform.GetComponent<UIButton>().onClick, ItemBtnOnClick);
		
		m_ComponentIcon = objList[0];
		m_LevelRoot = objList[1];
		m_LevelLabel = objList[2].GetComponent<UILabel>();
		m_NoOpen = objList[3].GetComponent<UILabel>();
		m_JieLabel = objList[4].GetComponent<UILabel>();
		m_ShengLingIcon = objList[5].GetComponent<UISprite>();
		m_QualityEffectRoot = objList[6];
		m_StarRoot = objList[7];
		m_RedPoint = objList[8];
		m_SelectIcon = objList[9];
	}
	
	public override void Dispose()
	{
		ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(rootTransform.GetComponent<UIButton>());
		
		// Unbinds the click handler and drops every widget and data reference.
		m_ComponentIcon = null;
		m_LevelRoot = null;
		m_LevelLabel = null;
		m_NoOpen = null;
		m_JieLabel = null;
		m_ShengLingIcon = null;
		m_QualityEffectRoot = null;
		m_StarRoot = null;
		m_RedPoint = null;
		m_SelectIcon = null;
		
		m_Item = null;
		m_Data = null;
	}
	
	//初始化,通用函数
	public override void Awake()
	{
		InitInspector();
	}
	
	//初始化
	public void InitShengLingItem(GC_DispatchEventList.GC_SearchFriend_Ret.SMDShengLingUnit vItem, Shark.Tab_ShengLingBase vData)
	{
		// Runs the control lookup again before every refresh, then rebuilds each display part from
		// the new unit and table row.
		InitInspector();
		
		m_Item = vItem;
		m_Data = vData;
		
		//图标
		UpdateIcon();
		
		//等级
		UpdateLevel();
		
		//阶数
		UpdateJieLvl();
		
		//星数
		UpdateStar();
		
		//品质
		UpdateEffect();
		
		//红点
		UpdateRedPoint();
	}
	
	void UpdateIcon()
	{
		if(m_Item != null)
		{
			m_ShengLingIcon.gameObject.SetActive(true);
			
			m_ShengLingIcon.spriteName = m_Data.Icon;
		}
		else
		{
			m_ShengLingIcon.gameObject.SetActive(false);
		}
	}
	
	public void UpdateLevel()
	{
		if(m_Item != null)
		{
			m_LevelLabel.text = "Lv." + m_Item.Level;
			m_NoOpen.text = string.Empty;
		}
		else
		{
			m_LevelLabel.text = string.Empty;
			
			// For a unit that is not activated, players below UnlockLevel see the #{16000} text
			// with the unlock level in one colour, and others see string 1662358 in another
			// colour.
			if(GameManager.gameManager.PlayerDataPool.AttrData.Level < m_Data.UnlockLevel)
			{
				m_NoOpen.color = ixlavo.hotfix.Utils.GetColorByString("ff0202");
				m_NoOpen.text = StrDictionary.GetClientDictionaryString("#{16000}", m_Data.UnlockLevel);
			}
			else
			{
				m_NoOpen.color = ixlavo.hotfix.Utils.GetColorByString("00c200");
				m_NoOpen.text = StrDictionary.GetSimpleString(1662358);
			}
		}
	}
	
	public void UpdateJieLvl()
	{
		if(m_Item != null)
		{
			// Step is grouped in fives: steps 0 to 5 show string 1662353, and from 6 up the shown
			// number is Step divided by 5 rounded up, so Step 7 gives 2, Step 10 gives 2 and Step
			// 11 gives 3.
			if((m_Item.Step / 5 > 0) && (m_Item.Step % 5 > 0))
			{
				m_JieLabel.text = (m_Item.Step / 5 + 1) + StrDictionary.GetSimpleString(1662355);
			}
			else if((m_Item.Step / 5 > 0) && (m_Item.Step % 5 == 0))
			{
				if(m_Item.Step / 5 - 1 == 0)
				{
					m_JieLabel.text = StrDictionary.GetSimpleString(1662353);
				}
				else
				{
					m_JieLabel.text = (m_Item.Step / 5) + StrDictionary.GetSimpleString(1662355);
				}
			}
			else
			{
				m_JieLabel.text = StrDictionary.GetSimpleString(1662353);
			}
		}
		else
		{
			m_JieLabel.text = string.Empty;
		}
	}
	
	public void UpdateEffect()
	{
		if(m_Item != null)
		{
			// Row id is 100000 + Id*1000 + Level, so Id 3 at Level 25 reads row 103025; ids stay
			// distinct only while Level is below 1000.
			Shark.Tab_ShengLingLevelUp shengLingLevelUpData = DataInstance<Shark.Tab_ShengLingLevelUp>.Instance.GetDataById(100000 + m_Item.Id * 1000 + m_Item.Level);
			
			if(null != shengLingLevelUpData)
			{
				//0为不添加特效
				int vIndex = shengLingLevelUpData.EffectIndex;
				
				// EffectIndex 0 or below, or a missing row, returns without touching the children,
				// so effects shown earlier stay as they were; otherwise only the child at that
				// index is active, and child 0 is never chosen here.
				if(vIndex <= 0)
				{
					return;
				}
				
				for(int i = 0; i < m_QualityEffectRoot.transform.childCount; i++)
				{
					if(i == vIndex)
					{
						m_QualityEffectRoot.transform.GetChild(i).gameObject.SetActive(true);
					}
					else
					{
						m_QualityEffectRoot.transform.GetChild(i).gameObject.SetActive(false);
					}
				}
			}
		}
		else
		{
			for(int i = 0; i < m_QualityEffectRoot.transform.childCount; i++)
			{
				m_QualityEffectRoot.transform.GetChild(i).gameObject.SetActive(false);
			}
		}
	}
	
	public void UpdateRedPoint()
	{
		// An activated unit gets the red point if CanShengLingQH or CanShengLingJie is true, and
		// an unactivated one only if CanShengLingJH is true; with no m_Data the point is left
		// unchanged.
		if(m_Item != null)
		{
			//如果已经激活,那么判断是否有品质提升和阶数提升
			bool bCanQH = GameManager.gameManager.PlayerDataPool.PetData.CanShengLingQH(m_Data.Id);
			bool bCanJie = GameManager.gameManager.PlayerDataPool.PetData.CanShengLingJie(m_Data.Id);
			
			if(bCanQH || bCanJie)
			{
				m_RedPoint.SetActive(true);
			}
			else
			{
				m_RedPoint.SetActive(false);
			}
		}
		else
		{
			if(null != m_Data)
			{
				//如果未激活,但是可以激活
				if(GameManager.gameManager.PlayerDataPool.PetData.CanShengLingJH(m_Data.Id))
				{
					m_RedPoint.SetActive(true);
				}
				else
				{
					m_RedPoint.SetActive(false);
				}
			}
		}
	}
	
	public void UpdateStar()
	{
		if(m_Item != null)
		{
			// The first vCount star children are shown and the rest hidden, so vCount 3 with five
			// children shows stars 0 to 2.
			int vCount = Games.Pet.PetData.GetShengLingStarCount(m_Item);
			
			for(int i = 0; i < m_StarRoot.transform.childCount; i++)
			{
				if(i < vCount)
				{
					m_StarRoot.transform.GetChild(i).gameObject.SetActive(true);
				}
				else
				{
					m_StarRoot.transform.GetChild(i).gameObject.SetActive(false);
				}
			}
		}
		else
		{
			for(int i = 0; i < m_StarRoot.transform.childCount; i++)
			{
				m_StarRoot.transform.GetChild(i).gameObject.SetActive(false);
			}
		}
	}
	
	public void SetSelect(bool bFlag)
	{
		m_SelectIcon.gameObject.SetActive(bFlag);
	}
	
	/// <summary>
	/// Each Play method does nothing for an unactivated unit and otherwise attaches the named UI
	/// effect to the icon object.
	/// </summary>
	public void PlayJHEffect()
	{
		if(null == m_Item)
		{
			return;
		}
		
		EffectManager.Instance.CreateEffect("UIEffect/BG_ui_zuoqishengling_15", m_ShengLingIcon.gameObject, 0, "BG_ui_zuoqishengling_15", 1500, null);
	}
	
	public void PlayQHEffect()
	{
		if(null == m_Item)
		{
			return;
		}
		
		// Ids above 7 use the _14 effect, and ids up to 7 use the _13 effect.
		if(m_Item.Id > 7)
		{
			EffectManager.Instance.CreateEffect("UIEffect/BG_ui_zuoqishengling_14", m_ShengLingIcon.gameObject, 0, "BG_ui_zuoqishengling_14", 1500, null);
		}
		else
		{
			EffectManager.Instance.CreateEffect("UIEffect/BG_ui_zuoqishengling_13", m_ShengLingIcon.gameObject, 0, "BG_ui_zuoqishengling_13", 1500, null);
		}
	}
	
	public void PlayJieEffect()
	{
		if(null == m_Item)
		{
			return;
		}
		
		EffectManager.Instance.CreateEffect("UIEffect/BG_ui_zuoqishengling_16", m_ShengLingIcon.gameObject, 0, "BG_ui_zuoqishengling_16", 1500, null);
	}
	
	private int GetEffectIndex()
	{
		int effectIdx = 0;
		
		if(m_Item.Level <= 50)
		{
			effectIdx = 0;
		}
		else if(m_Item.Level >= 51 && m_Item.Level <= 100)
		{
			effectIdx = 1;
		}
		else if(m_Item.Level >= 101 && m_Item.Level <= 150)
		{
			effectIdx = 2;
		}
		else if(m_Item.Level >= 151 && m_Item.Level <= 200)
		{
			effectIdx = 3;
		}
		else if(m_Item.Level >= 201)
		{
			effectIdx = 4;
		}
		
		return effectIdx;
	}
	
	public void ItemBtnOnClick2()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect((int)ESoundIndex.ESound_Button);
		
		if(null == m_Data)
		{
			return;
		}
		
		// ShengLingItemClick fires before this item turns its select icon on.
		CEventManager.Instance.FireEvent(EEventType.ShengLingItemClick);
		
		SetSelect(true);
		
		// The panel is chosen by the first check that passes: CanShengLingJH, then CanShengLingQH,
		// then CanShengLingJie, else the default panel.
		if(GameManager.gameManager.PlayerDataPool.PetData.CanShengLingJH(m_Data.Id))
		{
			CEventManager.Instance.FireEvent<EShengLingPanelType, int>(EEventType.ShengLingPanelChanged, EShengLingPanelType.ShengLingPanelJH, m_Data.Id);
		}
		else if(GameManager.gameManager.PlayerDataPool.PetData.CanShengLingQH(m_Data.Id))
		{
			CEventManager.Instance.FireEvent<EShengLingPanelType, int>(EEventType.ShengLingPanelChanged, EShengLingPanelType.ShengLingPanelQH, m_Data.Id);
		}
		else if(GameManager.gameManager.PlayerDataPool.PetData.CanShengLingJie(m_Data.Id))
		{
			CEventManager.Instance.FireEvent<EShengLingPanelType, int>(EEventType.ShengLingPanelChanged, EShengLingPanelType.ShengLingPanelJie, m_Data.Id);
		}
		else
		{
			CEventManager.Instance.FireEvent<EShengLingPanelType, int>(EEventType.ShengLingPanelChanged, EShengLingPanelType.ShengLingPanelDefault, m_Data.Id);
		}
	}
	
	/// <summary>
	/// Bound as the click handler in InitInspector; unlike ItemBtnOnClick2, it always opens the
	/// default panel for this unit's id.
	/// </summary>
	public void ItemBtnOnClick()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect((int)ESoundIndex.ESound_Button);
		
		if(null == m_Data)
		{
			return;
		}
		
		CEventManager.Instance.FireEvent(EEventType.ShengLingItemClick);
		

		SetSelect(true);
		
		CEventManager.Instance.FireEvent<EShengLingPanelType, int>(EEventType.ShengLingPanelChanged, EShengLingPanelType.ShengLingPanelDefault, m_Data.Id);
	}
}

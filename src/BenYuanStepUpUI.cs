/*
 * Shows a BenYuan item's current stats on the left and a preview of the same item one step higher
 * on the right, with the material it needs. An UpdateBenYuanEquipItem event supplies the unit.
 * SetLeftPartInfo looks up its table rows, fills labels and material count, and sets
 * m_CanBtnClick. Below step 12 it then builds the right-hand preview. The step-up button sends the
 * guid of the stored m_Unit. The UpdateBenyuanStepUpItem reply refreshes both sides with the
 * returned unit and plays an effect. The two unit events are registered only while an open or
 * close event carries this window's root name.
 */
using UnityEngine;
using System.Collections.Generic;

public class BenYuanStepUpUI : ComponentBase
{
	#region 数据
	BenYuanItemCtrl m_TargetItemLeft;
	BenYuanItemCtrl m_TargetItemRight;
	UIItemCtrl m_CaiLiaoCtrl;
	GameObject m_InfoGo;
	GameObject m_NormalGo;
	GameObject m_LegendGo;
	GameObject m_AlreadyMaxGo;
	GameObject m_BottomGo;
	GameObject m_StepUpBtn;
	GameObject m_EffectParent;
	
	UILabel m_TipLabel;
	UILabel m_TargetNameLeft;
	UILabel m_TargetScoreLeft;
	UILabel m_TargetNameRight;
	UILabel m_TargetScoreRight;
	/// <summary>
	/// Left arrays hold 3 normal and 4 legend labels, sized in InitVariables before InitInspector
	/// fills them.
	/// </summary>
	UILabel[] m_NormalAttrsLeft;
	UILabel[] m_LegendAttrsLeft;
	
	UILabel[] m_NormalAttrsRight;
	UILabel[] m_LegendAttrsRight;

	UISprite m_QualityBgLeft;
	UISprite m_QualityBgRight;
	
	/// <summary>
	/// Unit currently shown; ConfirmStepUp sends its guid.
	/// </summary>
	Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit m_Unit;
	
	/// <summary>
	/// Set only in SetLeftPartInfo, from owned material versus required count; stays false until a
	/// unit with a material row is shown.
	/// </summary>
	bool m_CanBtnClick;
	/// <summary>
	/// Material item id from the level-up row, set only when that row's ItemId is above zero.
	/// </summary>
	int m_ItemId;
	int m_ItemCountNeed;
	
	private void InitVariables()
	{
		m_NormalAttrsLeft = new UILabel[3];
		m_LegendAttrsLeft = new UILabel[4];
		
		m_NormalAttrsRight = new UILabel[3];
		m_LegendAttrsRight = new UILabel[4];
	}
	#endregion
	
	private void InitInspector()
	{
		AttributeList al = GetAttrList();
		List<GameObject> gs = al.m_lstGameObj;
		List<UILabel> ls = al.m_lstLabel;
		List<UISprite> ss = al.m_lstSprite;
		List<UIButton> bs = al.m_lstUIButton;
		// gs[10] and gs[11] are shared: both item controls use them as prefabs, and gs[11] is also
		// the material's quality effect.
		m_TargetItemLeft = this.CheckAndAddComp<BenYuanItemCtrl>(gs[0]);
		m_TargetItemLeft.SetAtlasPrefab(gs[10]);
        m_TargetItemLeft.SetQualityEffectPrefab(gs[11]);
		m_TargetItemRight = this.CheckAndAddComp<BenYuanItemCtrl>(gs[1]);
		m_TargetItemRight.SetAtlasPrefab(gs[10]);
        m_TargetItemRight.SetQualityEffectPrefab(gs[11]);
		m_CaiLiaoCtrl = this.CheckAndAddComp<UIItemCtrl>(gs[2]);
        m_CaiLiaoCtrl.SetItemTitle(gs[12]);
        m_CaiLiaoCtrl.SetQualityEffect(gs[11]);
        // Clearing before adding leaves only the material control's own click handler on its
        // button.
        m_CaiLiaoCtrl.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_CaiLiaoCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_CaiLiaoCtrl.BtnOnClick));
		m_InfoGo = gs[3];
		m_NormalGo = gs[4];
		m_LegendGo = gs[5];
		m_AlreadyMaxGo = gs[6];
		m_BottomGo = gs[7];
		m_StepUpBtn = gs[8];
		m_EffectParent = gs[9];
		
		m_TipLabel = ls[0];
		m_TargetNameLeft = ls[1];
		m_TargetScoreLeft = ls[2];
		m_TargetNameRight = ls[3];
		m_TargetScoreRight = ls[4];
		
		for(int i = 0;i < m_NormalAttrsLeft.Length;i++)
		{
			// Label layout in ls: 0 tip, 1 to 4 names and scores, 5 to 7 left normal, 8 to 11 left
			// legend, 12 to 14 right normal, 15 to 18 right legend.
			m_NormalAttrsLeft[i] = ls[5 + i];
		}
		for(int i = 0;i < m_LegendAttrsLeft.Length;i ++)
		{
			m_LegendAttrsLeft[i] = ls[5 + m_NormalAttrsLeft.Length + i];
		}
		
		for(int i = 0;i < m_NormalAttrsRight.Length;i ++)
		{
			m_NormalAttrsRight[i] = ls[5 + m_NormalAttrsLeft.Length + m_LegendAttrsLeft.Length + i];
		}
		for(int i = 0;i < m_LegendAttrsRight.Length;i ++)
		{
			m_LegendAttrsRight[i] = ls[5 + m_NormalAttrsLeft.Length + m_LegendAttrsLeft.Length + m_NormalAttrsRight.Length + i];
		}

		m_QualityBgLeft = ss[0];
		m_QualityBgRight = ss[1];
		
		bs[0].onClick.Add(new EventDelegate(this.OnStepUpBtnClick));
		bs[1].onClick.Add(new EventDelegate(this.OnCloseBtnClick));
	}
	
	#region 生命周期
	public override void Awake()
	{
		InitVariables();
		InitInspector();
		Init();

		// Registers the unit events at once for the current root name, as a BenYuanOpen event for
		// it would.
		HandleOnEnable(rootObj.name);
		CEventManager.Instance.RegisterEvent<string>(EEventType.BenYuanOpen, new MyEventHandler<string>(HandleOnEnable));
		CEventManager.Instance.RegisterEvent<string>(EEventType.BenYuanClose, new MyEventHandler<string>(HandleOnDisable));
	}
	
	private void HandleOnEnable(string str)
	{
		// Open and close events carry a window name; events for other windows are ignored.
		if(!IsEqualObjName(str))
			return;

		CEventManager.Instance.RegisterEvent<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit>(EEventType.UpdateBenYuanEquipItem, InitShow);
		CEventManager.Instance.RegisterEvent<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit>(EEventType.UpdateBenyuanStepUpItem, OnStepUpSuccess);
	}
	
	private void HandleOnDisable(string str)
	{
		if (!IsEqualObjName(str))
			return;

		CEventManager.Instance.UnRegisterEvent<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit>(EEventType.UpdateBenYuanEquipItem, InitShow);
		CEventManager.Instance.UnRegisterEvent<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit>(EEventType.UpdateBenyuanStepUpItem, OnStepUpSuccess);
	}
	public override void Dispose()
	{
		HandleOnDisable(rootObj.name);
		// A fresh delegate built from the same instance method compares equal in C#, so it can
		// match the one registered in Awake.
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.BenYuanOpen, new MyEventHandler<string>(HandleOnEnable));
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.BenYuanClose, new MyEventHandler<string>(HandleOnDisable));
	}
	#endregion
	
	#region 逻辑
	private void Init()
	{
        // Hides the left attribute labels; later shows activate only the labels they fill and
        // never hide them again.
        for (int i = 0; i < m_NormalAttrsLeft.Length; i++)
		{
            m_NormalAttrsLeft[i].gameObject.SetActive(false);
		}
        for (int i = 0; i < m_LegendAttrsLeft.Length; i++)
		{
            m_LegendAttrsLeft[i].gameObject.SetActive(false);
		}

        m_TipLabel.gameObject.SetActive(false);

		m_BottomGo.SetActive(true);

		m_InfoGo.SetActive(false);
		m_NormalGo.SetActive(false);
		m_LegendGo.SetActive(false);
		m_AlreadyMaxGo.SetActive(false);
	}
	
	private void InitShow(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit vUnit)
	{
		ShowContent(vUnit);
	}
	
	private void ShowContent(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit vUnit)
	{
		SetLeftPartInfo(vUnit);
	}
	
	private void SetLeftPartInfo(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit vUnit)
	{
		if(vUnit == null)
			return;

		Shark.Tab_BenYuanItemBase tab = Shark.DataInstance<Shark.Tab_BenYuanItemBase>.Instance.GetDataById(vUnit.Id);
		if(tab == null)
			return;
		// Component must be 1 to 7; any other value leaves the window unchanged.
		if(tab.Component < 1 || tab.Component >= 8)
			return;

		m_QualityBgLeft.spriteName = PopTip.GetQualityBg(tab.Quality);
		m_QualityBgRight.spriteName = PopTip.GetQualityBg(tab.Quality);

        // The level-up row depends on component, quality, step and the unit's current level.
        int levelUpId = BenYuanData.GetLevelUpId(tab.Component, tab.Quality, tab.Step, vUnit.Level);
		Shark.Tab_BenYuanItemLevelUp tabMain = Shark.DataInstance<Shark.Tab_BenYuanItemLevelUp>.Instance.GetDataById(levelUpId);
		if(tabMain == null)
			return;
		
		m_Unit = vUnit;
		
		m_TargetItemLeft.rootObj.name = m_Unit.Id.ToString();
		m_TargetItemLeft.ChangeItem(m_Unit);
		m_TargetNameLeft.text = tab.Name;
		
		{
			m_TargetScoreLeft.text = BenYuanData.GetCombatPower(m_Unit).ToString();
		}

		// Entry i of AttrIdList pairs with AttrValueList[i] and label i; a negative id leaves that
		// label as it was.
		for(int i = 0;i < tabMain.AttrIdList.Count;i ++)
		{
			int id = tabMain.AttrIdList[i];
			if(id >= 0)
			{
				var key = "#{" + id + "}";
                m_NormalAttrsLeft[i].gameObject.SetActive(true);
				m_NormalAttrsLeft[i].text = StrDictionary.GetClientDictionaryString(key) + "+" + tabMain.AttrValueList[i];
			}
		}
		int cnt = m_Unit.AttrAndValue.Count;
		if(cnt > 0)
		{
			for(int i = 0;i < m_LegendAttrsLeft.Length;i ++)
			{
				if(i < cnt)
				{
					// Each entry packs the attribute id in its last two digits above which the
					// value sits, so 1503 gives attribute 3. At most 4 entries are shown.
					int id = m_Unit.AttrAndValue[i] % 100;
					if (id >= 0)
					{
						var key = "#{" + id + "}";
                        m_LegendAttrsLeft[i].gameObject.SetActive(true);
						m_LegendAttrsLeft[i].text = StrDictionary.GetClientDictionaryString(key) + "+" + UIManager.GetAttrValueTxtByAttrAndValue(m_Unit.AttrAndValue[i]);
						
						// Colour depends on quality, star count and slot position.
						UIManager.SetLabelColor(m_LegendAttrsLeft[i], GameManager.Instance.ColorManager.GetAttrColor(tab.Quality, m_Unit.StarCount, i));
					}
				}
			}
		}

		if(tabMain.ItemId > 0)
		{
            m_ItemId = tabMain.ItemId;
            m_ItemCountNeed = tabMain.ItemCount;
            // If 2 are owned and 5 needed, the count shows "2/5" in red and the button switches to
            // its inactive look with m_CanBtnClick false.
            int n = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(m_ItemId);
            Games.Item.CItem itemShow = new Games.Item.CItem();
            itemShow.ItemId = m_ItemId;
            m_CaiLiaoCtrl.ChangeItem(itemShow);

            if (n < m_ItemCountNeed)
            {
                // The button needs children named "Active" and "Inactive".
                m_StepUpBtn.transform.Find("Active").gameObject.SetActive(false);
                m_StepUpBtn.transform.Find("Inactive").gameObject.SetActive(true);
                m_CanBtnClick = false;
                m_CaiLiaoCtrl.SetCountLabel(string.Format("[ff0a0a]{0}[-]/{1}", n, m_ItemCountNeed));
            }
            else
            {
                m_StepUpBtn.transform.Find("Active").gameObject.SetActive(true);
                m_StepUpBtn.transform.Find("Inactive").gameObject.SetActive(false);
                m_CanBtnClick = true;
                m_CaiLiaoCtrl.SetCountLabel(string.Format("[ffffff]{0}[-]/{1}", n, m_ItemCountNeed));
            }
		}
		
		// Step 12 or higher counts as the top step: the info panels and bottom bar are hidden, the
		// max marker is shown, and no preview is built.
		if(tab.Step >= 12)
		{
            m_InfoGo.SetActive(false);
            m_NormalGo.SetActive(false);
            m_LegendGo.SetActive(false);

            m_BottomGo.SetActive(false);
            m_AlreadyMaxGo.SetActive(true);
		}
		else
		{
            m_InfoGo.SetActive(true);
            m_NormalGo.SetActive(true);
            m_LegendGo.SetActive(true);
			SetRightPartInfo(vUnit);
		}
	}
	
	private void SetRightPartInfo(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit vUnit)
	{
		Shark.Tab_BenYuanItemBase tab = Shark.DataInstance<Shark.Tab_BenYuanItemBase>.Instance.GetDataById(vUnit.Id);
		if(tab == null)
			return;
		if(tab.Component < 1 || tab.Component >= 8)
			return;

		// Keeps the thousands and above of the current id and replaces the rest with quality plus
		// next step times 10: id 25031, quality 1, step 3 gives 25041.
		int id = vUnit.Id / 1000 * 1000 + tab.Quality + (tab.Step + 1) * 10;
		Shark.Tab_BenYuanItemBase tabStep = Shark.DataInstance<Shark.Tab_BenYuanItemBase>.Instance.GetDataById(id);
		if(tabStep == null)
			return;
		
        // Level-up row for level 0 of the next step: component 2, quality 1, step 4 gives 2104000.
        int levelUpId = tabStep.Component * 1000000 + tabStep.Quality * 100000 + tabStep.Step * 1000;
		Shark.Tab_BenYuanItemLevelUp tabLevel = Shark.DataInstance<Shark.Tab_BenYuanItemLevelUp>.Instance.GetDataById(levelUpId);
		if(tabLevel == null)
			return;
		
		// Preview unit at level 0 with the current stars, bind state, guid and legend entries; it
		// is only displayed.
		Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit item = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit();
		item.Id = id;
		item.Level = 0;
		item.StarCount = vUnit.StarCount;
		item.IsBind = vUnit.IsBind;
		item.Guid = vUnit.Guid;
		item.AttrAndValue.Clear();
		item.AttrAndValue.AddRange(vUnit.AttrAndValue);
		
		//设置传奇属性 
		SetRightLegendAttr(ref item);
		
		// Named after the next-step id, as the left item is named after the current one.
		m_TargetItemRight.rootObj.name = id.ToString();
		m_TargetItemRight.ChangeItem(item);
		m_TargetNameRight.text = tabStep.Name;
		
		{
			m_TargetScoreRight.text = BenYuanData.GetCombatPower(item).ToString();
		}
		
		for(int i = 0;i < tabLevel.AttrIdList.Count;i ++)
		{
			int attrId = tabLevel.AttrIdList[i];
			if(attrId >= 0)
			{
				var key = "#{" + attrId + "}";
                m_NormalAttrsRight[i].gameObject.SetActive(true);
				// Ids come from tabLevel but values come from tabStep, so index i must match in
				// both lists.
				m_NormalAttrsRight[i].text = StrDictionary.GetClientDictionaryString(key) + "+" + tabStep.AttrValueList[i];
			}
		}
		int cnt = item.AttrAndValue.Count;
		if(cnt > 0)
		{
			for(int i = 0;i < m_LegendAttrsRight.Length;i ++)
			{
				if(i < cnt)
				{
					int attrId = item.AttrAndValue[i] % 100;
					if (attrId >= 0)
					{
						var key = "#{" + attrId + "}";
                        m_LegendAttrsRight[i].gameObject.SetActive(true);
                        
						m_LegendAttrsRight[i].text = StrDictionary.GetClientDictionaryString(key) + "+" + UIManager.GetAttrValueTxtByAttrAndValue(item.AttrAndValue[i]);
						
						// The colour uses the current item's quality (tab), not the next step's.
						UIManager.SetLabelColor(m_LegendAttrsRight[i], GameManager.Instance.ColorManager.GetAttrColor(tab.Quality, item.StarCount, i));
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Replaces each legend entry's value with the value for the item's own step, looked up in the
	/// EquipAttrValue row keyed 10000 + component*1000 + quality*100 + step. Component 2, quality
	/// 1, step 4 gives 12104. The rate row 20 + component only has to exist. Called with the
	/// preview unit, so the step is already the next one.
	/// </summary>
	void SetRightLegendAttr(ref Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit vItem)
	{
		Shark.Tab_BenYuanItemBase tab = Shark.DataInstance<Shark.Tab_BenYuanItemBase>.Instance.GetDataById(vItem.Id);
		if(tab == null)
			return;
		if(tab.Component < 1 || tab.Component >= 8)
			return;

		Shark.Tab_EquipAttrRate tabRate = Shark.DataInstance<Shark.Tab_EquipAttrRate>.Instance.GetDataById(20 + tab.Component);
		if(tabRate == null)
			return;
		
		Shark.Tab_EquipAttrValue tabValue = Shark.DataInstance<Shark.Tab_EquipAttrValue>.Instance.GetDataById(10000 + tab.Component * 1000 + tab.Quality * 100 + tab.Step);
		if(tabValue == null)
			return;
		
		if(vItem.AttrAndValue.Count > 0)
		{
			for(int i = 0;i < vItem.AttrAndValue.Count;i ++)
			{
				int id = vItem.AttrAndValue[i] % 100;
				vItem.AttrAndValue[i] = GetEquipAttrAndValue(tabValue, id);
			}
		}
	}
	
	/// <summary>
	/// Packs attribute and value as id + value*100, so id 3 with value 15 gives 1503. The last
	/// matching entry wins, and an id not in the row gives 0.
	/// </summary>
	int GetEquipAttrAndValue(Shark.Tab_EquipAttrValue vInfo, int nAttrId)
	{
		int nResult = 0;
		for(int i = 0; i < vInfo.AttrIdList.Count; ++i)
		{
			if( nAttrId == vInfo.AttrIdList[i] )
			{
				nResult = nAttrId + vInfo.AttrValueList[i] * 100;
			}
		}
		return nResult;
	}
	
	private void ConfirmStepUp()
	{
		Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_BenYuanItemStepUp msg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_BenYuanItemStepUp();
		msg.Guid = m_Unit.Guid;
		Shark.NetworkSystem.Instance.SendMessage(msg);
	}
	
	void OnStepUpSuccess(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit vUnit)
	{
		Shark.Tab_BenYuanItemBase tab = Shark.DataInstance<Shark.Tab_BenYuanItemBase>.Instance.GetDataById(vUnit.Id);
		if(tab == null)
			return;
		
		// Below max level, the bottom bar is hidden and the tip shown. At max level they keep
		// their state, and ShowContent then decides the layout.
		if(vUnit.Level < tab.MaxLevel)
		{
			m_BottomGo.SetActive(false);
			m_TipLabel.gameObject.SetActive(true);
		}
		
		// Stores the returned unit so the next step-up request uses its guid.
		m_Unit = vUnit;
		ShowContent(vUnit);
		EffectManager.Instance.CreateEffect("UIEffect/BG_ui_benyuan_03", m_EffectParent, 0, "UIEffect/BG_ui_benyuan_03");
	}
	#endregion
	
	#region 事件响应
	public void OnStepUpBtnClick()
	{
		if(m_ItemId < 0)
			return;
		// Stays blocked until a shown unit had enough material.
		if(m_CanBtnClick)
		{
			ConfirmStepUp();
		}
	}
	
	public void OnCloseBtnClick()
	{
		UIManager.CloseUI(UIInfo.BenYuanStepUpUI);
	}
	#endregion
}

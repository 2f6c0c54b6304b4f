/*
 * Rename dialog. Awake binds widgets and calls Start itself, which sets the input placeholder and
 * runs Init. A rename is free when the player is below level 300 and the free-rename mission flag
 * is unset, or when the current name ends with '#'; otherwise it needs item 105100020. Init uses
 * that rule to show the free panel or the item panel. UpdateBtn enables OK once a name change was
 * reported and the rule is met. OnOKBtnClick checks everything again before sending
 * CG_ChangeName_Ask.
 */
using UnityEngine;
using Shark;
using Games.Item;
using ixlavo.hotfix;

public class ChangeNameUILogic : ComponentBase
{
	public UILabel	NameLabel;
	public GameObject FreePanel;
	public UILabel	FreeDesc;
	public UIInput	NameInput;
	public GameObject ItemPanel;
	public UIItemCtrl ItemCtrl;
	public UIButton	OKButton;
    public UIButton closeButton;
	
	/// <summary>
	/// Set to true by OnNameChange; until then both UpdateBtn and OnOKBtnClick refuse to proceed.
	/// </summary>
	private bool	m_IsCanUseName = false;

	public override void Awake()
	{
		AttributeList thisAttribute = GetAttrList();
		NameLabel = thisAttribute.m_lstLabel[0];
		FreePanel = thisAttribute.m_lstGameObj[0];
		FreeDesc = thisAttribute.m_lstLabel[1];
		NameInput = thisAttribute.m_lstGameObj[2].GetComponent<UIInput>();
		ItemPanel = thisAttribute.m_lstGameObj[1];
		OKButton = thisAttribute.m_lstUIButton[0];
        closeButton = thisAttribute.m_lstUIButton[1];
        Utils.RegistButtonOnClickEnvent(closeButton, OnCloseBtnClick);
		ItemCtrl = CheckAndAddComp<UIItemCtrl>(thisAttribute.m_lstGameObj[3]);
		
		// Start is called explicitly so the placeholder and panels are ready as soon as Awake
		// finishes.
		Start();
	}
	
	public override void Dispose()
	{
		NameLabel = null;
		FreePanel = null;
		FreeDesc = null;
		NameInput = null;
		ItemPanel = null;
		OKButton = null;
	}
	
	void Start()
	{
		NameInput.defaultText=StrDictionary.GetClientDictionaryString("#{1672057}");
		Init();
	}
	
	public void OnNameChange()
	{
		m_IsCanUseName = true;
		
		UpdateBtn();
	}
	
    public void OnOKBtnClick()
	{
		// The candidate name is read from NameLabel, not from NameInput.
		string newname = NameLabel.text;
		
		if(m_IsCanUseName == false)
		{
			return ;
		}
		
		if(newname == GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.RoleName)
		{
			MessageTipManager.ShowTips(48103);
			return ;
		}

        int allNum = 0;
        // Rejects names that parse as an int. Example: "12345" is refused, while "12345678901"
        // exceeds int range, fails TryParse and passes this check.
        if (int.TryParse(newname, out allNum))
        {
            MessageTipManager.ShowTips(2460);
            return;
        }
		
		if(UITool.CanUseName(newname) == false)
		{
			MessageTipManager.ShowTips(11304);
			return;
		}
		
		string curname = GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.RoleName;
		
		// The free rule is repeated in Init and UpdateBtn, so all three copies must change
		// together.
		bool isdoitfree = (GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level < 300
						&& GameManager.gameManager.MissionManager.Missions.GetMissionFlagById(EMissionFlagId.EMissionFlag_ChangeNameFree) == false);
		
		if(curname.Length > 0)
		{
			if(curname[curname.Length - 1].Equals('#'))
			{
				isdoitfree = true;
			}
		}
		
		if(isdoitfree == false)
		{
			// A paid rename needs at least one item 105100020 in the backpack.
			if(GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(105100020) <= 0)
			{
				MessageTipManager.ShowTips(11718);
				return ;
			}
		}

        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangeName_Ask ask = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangeName_Ask();
        ask.Name = newname;
        NetworkSystem.Instance.SendMessage(ask);
	}
	
    public void OnCloseBtnClick()
	{
		UIManager.CloseUI(351);
	}
	
	void Init()
	{
		string curname = GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.RoleName;
		bool isdoitfree = (GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level < 300
						&& GameManager.gameManager.MissionManager.Missions.GetMissionFlagById(EMissionFlagId.EMissionFlag_ChangeNameFree) == false);
		
		if(curname.Length > 0)
		{
			if(curname[curname.Length - 1].Equals('#'))
			{
				isdoitfree = true;
			}
		}
		
		FreePanel.SetActive(isdoitfree);
		ItemPanel.SetActive(!isdoitfree);
				
		// A trailing '#' gets its own free-rename text (48104), separate from the level-based free
		// text (48102).
		if(curname.Length > 0 && curname[curname.Length - 1].Equals('#'))
		{
			UIManager.SetLabel(FreeDesc,ChatTool.SetTextColor(ColorManager.UITextColor[0],
														StrDictionary.GetClientDictionaryString("#{48104}")));
		}
		else
		{
			if(isdoitfree == true)
			{
				UIManager.SetLabel(FreeDesc,ChatTool.SetTextColor(ColorManager.UITextColor[0],
															StrDictionary.GetClientDictionaryString("#{48102}")));
			}
			else
			{
				int itemCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(105100020);
				
				// Reuses the control's existing item when there is one; CleanUp clears its old
				// fields before the id and count are set.
				CItem item = ItemCtrl.Item;
				if(item == null)
				{
					item = new CItem();	
				}
				item.CleanUp();
				item.ItemId = 105100020;
				item.ItemCount =  itemCount;
						
				ItemCtrl.SetNeedCount(1);
				ItemCtrl.ChangeItem(item);
				string countstr;
				
				if(itemCount > 0)
				{
					countstr = itemCount.ToString();
				}
				else
				{
					// A count of zero is coloured with quality colour 5, so the label reads "0/1"
					// in that colour; any positive count shows uncoloured, for example "3/1".
					countstr = ChatTool.SetTextColor(ColorManager.ItemQualityColor[5],itemCount.ToString());
				}
				ItemCtrl.SetCountLabel(countstr + "/1");
			}
		}
		// Runs last so the OK button matches the panel state just decided.
		UpdateBtn();
	}
	
	void UpdateBtn()
	{
		bool isvalidrename = true;
		
		if(m_IsCanUseName == false)
		{
			isvalidrename = false;
		}
		else
		{
			string curname = GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.RoleName;
			bool isdoitfree = (GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level < 300
						&& GameManager.gameManager.MissionManager.Missions.GetMissionFlagById(EMissionFlagId.EMissionFlag_ChangeNameFree) == false);
		
			if(curname.Length > 0)
			{
				if(curname[curname.Length - 1].Equals('#'))
				{
					isdoitfree = true;
				}
			}
			
			// Free renames stay enabled without the item; paid ones need a count above zero.
			if(isdoitfree == false)
			{
				if(GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(105100020) <= 0)
				{
					isvalidrename = false;
				}
			}
		}
		OKButton.isEnabled = isvalidrename;
	}

}

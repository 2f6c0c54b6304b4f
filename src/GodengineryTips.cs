/*
 * Fills a skill tooltip for one god enginery skill and closes it when its backdrop is clicked.
 * Awake binds the labels and registers Init for ON_PASS_SKILLTIPS_INFO through HandleOnEnable. It
 * also listens for ON_AWAKE and ON_DESTROY broadcasts so that registration is added or removed
 * when an object with this root's name is enabled or destroyed. Dispose undoes all three
 * registrations.
 */
using Shark;
using UnityEngine;

public class GodengineryTips : ComponentBase
{
	public UILabel GodEngineryName;

	public UILabel SkillName;

	public UILabel SkillInfo;

	public UILabel IsSeal;

	public UISprite Icon;

	public override void Awake()
	{
		AttributeList attrList = this.GetAttrList();
		this.GodEngineryName = attrList.m_lstGameObj[0].GetComponent<UILabel>();
		this.SkillName = attrList.m_lstGameObj[1].GetComponent<UILabel>();
		this.SkillInfo = attrList.m_lstGameObj[2].GetComponent<UILabel>();
		this.IsSeal = attrList.m_lstGameObj[3].GetComponent<UILabel>();
		this.Icon = attrList.m_lstGameObj[4].GetComponent<UISprite>();
		// Registers at once for this root's own name, so tooltip data sent after Awake is received
		// without waiting for an ON_AWAKE broadcast.
		this.HandleOnEnable(this.rootObj.name);
		CEventManager.Instance.RegisterEvent<string>(EEventType.ON_AWAKE, new MyEventHandler<string>(this.HandleOnEnable));
		CEventManager.Instance.RegisterEvent<string>(EEventType.ON_DESTROY, new MyEventHandler<string>(this.HandleOnDisable));
		// Clearing first means a repeated Awake leaves exactly one close handler on the box.
		this.rootTransform.Find("Panel/Box").gameObject.GetComponent<UIButton>().onClick.Clear();
		this.rootTransform.Find("Panel/Box").gameObject.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(this.CloseTips)));
	}

	public void HandleOnEnable(string vStr)
	{
		// Broadcasts carry an object name, so only the one matching this root changes the
		// subscription.
		if (!this.IsEqualObjName(vStr))
		{
			return;
		}
		CEventManager.Instance.RegisterEvent<int, int>(EEventType.ON_PASS_SKILLTIPS_INFO, new MyEventHandler<int, int>(this.Init));
	}

	public override void Dispose()
	{
		this.HandleOnDisable(this.rootObj.name);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.ON_AWAKE, new MyEventHandler<string>(this.HandleOnEnable));
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.ON_DESTROY, new MyEventHandler<string>(this.HandleOnDisable));
	}

	public void HandleOnDisable(string vStr)
	{
		if (!this.IsEqualObjName(vStr))
		{
			return;
		}
		CEventManager.Instance.UnRegisterEvent<int, int>(EEventType.ON_PASS_SKILLTIPS_INFO, new MyEventHandler<int, int>(this.Init));
	}

	public void CloseTips()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
		UIManager.CloseUI(239, true, false, null, new object[0]);
	}

	/// <summary>
	/// nIndex is the zero-based enginery index, and SkillIndex selects matching entries in
	/// PassiveSkillIdList and UnlockLevelList. A missing base or skill row leaves the tooltip
	/// unchanged.
	/// </summary>
	public void Init(int nIndex, int SkillIndex)
	{
		Tab_GodWeaponBase dataById = DataInstance<Tab_GodWeaponBase>.Instance.GetDataById(nIndex + 1);
		if (dataById == null)
		{
			return;
		}
		Tab_PassiveSkillBase dataById2 = DataInstance<Tab_PassiveSkillBase>.Instance.GetDataById(dataById.PassiveSkillIdList[SkillIndex]);
		if (dataById2 == null)
		{
			return;
		}
		this.Icon.spriteName = dataById2.Icon;
		this.GodEngineryName.text = dataById.Name;
		this.SkillName.text = dataById2.Name;
		string passiveDesc = UITool.GetPassiveDesc(dataById2);
		this.SkillInfo.text = passiveDesc;
		// Both branches show the same text with the name and unlock level and differ only in the
		// color tag. For example, with unlock level 100, a player at level 120 gets the first tag
		// and a player at level 80 gets the second.
		if (GameManager.gameManager.PlayerDataPool.GodEngineryLvl[nIndex] >= dataById.UnlockLevelList[SkillIndex])
		{
			this.IsSeal.gameObject.SetActive(true);
			this.IsSeal.text = "[00C200FF]" + StrDictionary.GetClientDictionaryString("#{7800}", new object[]
			{
				dataById.Name,
				dataById.UnlockLevelList[SkillIndex]
			});
		}
		else
		{
			this.IsSeal.gameObject.SetActive(true);
			this.IsSeal.text = "[FF0A0AFF]" + StrDictionary.GetClientDictionaryString("#{7800}", new object[]
			{
				dataById.Name,
				dataById.UnlockLevelList[SkillIndex]
			});
		}
	}
}

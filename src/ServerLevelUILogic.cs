/*
 * Shows a bonus-experience button when the player data pool reports an extra rate for the current
 * level, and a details panel when that button is tapped. Awake subscribes the refresh handler for
 * this object at once, then listens for board activate and deactivate events that carry a name.
 * The refresh subscriptions are added or removed only when that name matches this object. Each
 * frame, an open details panel closes on any touch that hits neither the button nor the panel
 * background.
 */
using UnityEngine;
using ixlavo.hotfix;

public class ServerLevelUILogic : ComponentBase
{
	public GameObject PlusExp;

	public GameObject PlusExpInfoPanel;

	public GameObject PanelBg;

	public UILabel Title;

	public UILabel Desc;

	public UILabel Rate;

	public UILabel ServerLevel;

	/// <summary>
	/// True while the details panel is open. CheckToClose does nothing while it is false.
	/// </summary>
	private bool IsShowInfo;

	/// <summary>
	/// Filled through the ref argument of GetExtraExpRate and shown divided by 100 using integer
	/// division: 1500 shows 15 and 150 shows 1.
	/// </summary>
	private int nRate;

	public override void Awake()
	{
		// Passing its own name makes HandleOnEnable subscribe at once; Start then sets the
		// button's first visibility.
		this.HandleOnEnable(this.rootObj.name);
		this.Start();
		CEventManager.Instance.RegisterEvent<string>(EEventType.PlayerInfoBoardActive, new MyEventHandler<string>(this.HandleOnEnable));
		CEventManager.Instance.RegisterEvent<string>(EEventType.PlayerInfoBoardDeactive, new MyEventHandler<string>(this.HandleOnDisable));
	}

	public override void Dispose()
	{
		this.HandleOnDisable(this.rootObj.name);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.PlayerInfoBoardActive, new MyEventHandler<string>(this.HandleOnEnable));
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.PlayerInfoBoardDeactive, new MyEventHandler<string>(this.HandleOnDisable));
	}

	private void Start()
	{
		this.IsShowInfo = false;
		this.UpdateServerLevel();
	}

	private void HandleOnEnable(string str)
	{
		if (!base.IsEqualObjName(str))
		{
			return;
		}
		CEventManager.Instance.RegisterEvent(EEventType.On_Refresh_ServerLevel, new MyEventHandler(this.UpdateServerLevel));
		CEventManager.Instance.RegisterEvent(EEventType.OnLevelChange, new MyEventHandler(this.UpdateServerLevel));
	}

	private void HandleOnDisable(string str)
	{
		if (!base.IsEqualObjName(str))
		{
			return;
		}
		CEventManager.Instance.UnRegisterEvent(EEventType.On_Refresh_ServerLevel, new MyEventHandler(this.UpdateServerLevel));
		CEventManager.Instance.UnRegisterEvent(EEventType.OnLevelChange, new MyEventHandler(this.UpdateServerLevel));
	}

	public override void Update()
	{
		this.CheckToClose();
	}

	public void OnPlusExpBtnClick()
	{
		this.InitPlusExpInfoPanel();
		this.PlusExpInfoPanel.SetActive(true);
		this.IsShowInfo = true;
	}

	/// <summary>
	/// The button's visibility is exactly the bool that GetExtraExpRate returns.
	/// </summary>
	public void UpdateServerLevel()
	{
		int curLevel = GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level;
		bool isShow = GameManager.gameManager.PlayerDataPool.GetExtraExpRate(curLevel, ref this.nRate);
		this.PlusExp.SetActive(isShow);
	}

	/// <summary>
	/// A rate of zero or below closes the panel and leaves the labels unchanged.
	/// </summary>
	private void InitPlusExpInfoPanel()
	{
		if (this.nRate <= 0)
		{
			this.ClosePlusExpInfoPanel();
			return;
		}
		string title = StrDictionary.GetClientDictionaryString("#{50301}", new object[0]);
		string desc = StrDictionary.GetClientDictionaryString("#{50302}", new object[0]);
		string rate = StrDictionary.GetClientDictionaryString("#{50303}", new object[]
		{
			this.nRate / 100
		});
		UIManager.SetLabel(this.Title, title);
		UIManager.SetLabel(this.Desc, desc);
		UIManager.SetLabel(this.Rate, rate);
		UIManager.SetLabel(this.ServerLevel, StrDictionary.GetClientDictionaryString("#{1669254}", new object[0]) + GameManager.gameManager.PlayerDataPool.ServerLevel.ToString());
	}

	private void ClosePlusExpInfoPanel()
	{
		this.IsShowInfo = false;
		this.PlusExpInfoPanel.SetActive(false);
	}

	/// <summary>
	/// Only touches are checked, so with no touches the panel stays open. Every hit along each
	/// touch ray is tested, and one hit on PlusExp or PanelBg by any touch keeps the panel open.
	/// </summary>
	private void CheckToClose()
	{
		if (!this.IsShowInfo)
		{
			return;
		}
		if (Input.touchCount > 0)
		{
			bool isClose = true;
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch touch = Input.GetTouch(i);
				Ray ray = UICamera.mainCamera.ScreenPointToRay(touch.position);
				RaycastHit[] hits = Physics.RaycastAll(ray);
				foreach (RaycastHit hit in hits)
				{
					if (hit.collider.gameObject == this.PlusExp || hit.collider.gameObject == this.PanelBg)
					{
						isClose = false;
						break;
					}
				}
				if (!isClose)
				{
					break;
				}
			}
			if (isClose)
			{
				this.ClosePlusExpInfoPanel();
			}
		}
	}
}

/*
 * Runs the HUD buff button for the local player. It shows the number of active impacts, opens or
 * closes BuffPanelUILogic, and drops timed-out impacts each frame. Every change ends in
 * ResetImpact, which is triggered by four events, by setup, and by CheckImpact when an impact
 * expires. ResetImpact rewrites the count and re-inits the panel when it is open.
 */
using UnityEngine;
using Games.ImpactModle;

public class ImpactUILogic : ComponentBase
{
	// buff unit
	private GameObject m_BuffBtn = null;
	private GameObject m_BuffPanelGo = null;
	private UISprite Num1 = null;
	private UISprite Num2 = null;
	private UILabel m_BuffLabel = null;

	private BuffPanelUILogic BuffPanel = null;

	private string NumSprite = "hud_buff_";


	/// <summary>
	/// Read from the player data pool on every access; the panel's Init receives this same list, so
	/// its removals show up here.
	/// </summary>
	private System.Collections.Generic.List<ClientImpactInfo> ImpactInfo
	{
		get
		{
			return GameManager.gameManager.PlayerDataPool.ClientImpactInfo;
		}

	}



	//------------------------------------------------------
	public override void Awake()
	{
		// Calls OnEnable and Start directly, so event registration and the first count happen
		// during setup.
		InitInspector();
		OnEnable();
		Start();
	}
	//------------------------------------------------------
	public override void Dispose()
	{
		// Unregisters the same four handlers that OnEnable registered.
		OnDisable();

		Num1 = null;
		Num2 = null;
		m_BuffLabel = null;
		m_BuffBtn = null;
		m_BuffPanelGo = null;

		BuffPanel = null;
	}
	//------------------------------------------------------
	private void InitInspector()
	{
		var pAtl = rootObj.GetComponent <AttributeList>();
		var gos = pAtl.m_lstGameObj;
		var btns = pAtl.m_lstUIButton;
		var sprs = pAtl.m_lstSprite;
		var labs = pAtl.m_lstLabel;

		Num1 = sprs[0];
		Num2 = sprs[1];
		m_BuffLabel = labs[0];

		m_BuffBtn = gos[0];
		m_BuffPanelGo = gos[1];

		// Attaches the panel logic to object 1 and keeps it for toggling and refreshing.
		BuffPanel = this.CheckAndAddComp<BuffPanelUILogic>(m_BuffPanelGo);

		btns[0].onClick.Add(new EventDelegate(OnShowImpactBtnClick));

		NumSprite = "hud_buff_";
	}
	//------------------------------------------------------
	private void OnEnable()
	{
		CEventManager.Instance.RegisterEvent(EEventType.UPDATE_IMPACT, ResetImpact);

		CEventManager.Instance.RegisterEvent(EEventType.RESET_IMPACT, ResetImpact);
		CEventManager.Instance.RegisterEvent(EEventType.UPDATE_WORLD_SEAL_IMPACT, ResetImpact);
		CEventManager.Instance.RegisterEvent(EEventType.EVENT_LOADMAPCOMP, ResetImpact);
	}
	//------------------------------------------------------
	private void OnDisable()
	{
		CEventManager.Instance.UnRegisterEvent(EEventType.UPDATE_IMPACT, ResetImpact);

		CEventManager.Instance.UnRegisterEvent(EEventType.RESET_IMPACT, ResetImpact);
		CEventManager.Instance.UnRegisterEvent(EEventType.UPDATE_WORLD_SEAL_IMPACT, ResetImpact);
		CEventManager.Instance.UnRegisterEvent(EEventType.EVENT_LOADMAPCOMP, ResetImpact);
	}
	//------------------------------------------------------
	private void Start()
	{
		ResetImpact();
	}
	//------------------------------------------------------
	public override void Update()
	{
		CheckImpact();
	}

	//------------------------------------------------------
	public void OnShowImpactBtnClick()
	{
		// The click sound plays even when there is nothing to show.
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
		if (ImpactInfo == null)
		{
			return;
		}
		if (ImpactInfo.Count == 0)
		{
			return;
		}
        
		// Toggles the panel; it is filled only when it opens.
		bool bShow = !BuffPanel.rootObj.activeSelf;
		
		BuffPanel.rootObj.SetActive(bShow);
		
		if (bShow)
		{
			BuffPanel.Init(ImpactInfo);
		}
		

	}

	//------------------------------------------------------
	private void ResetImpact()
	{
		int iImpactCount = ImpactInfo.Count;
		int iServerLevel = GameManager.gameManager.PlayerDataPool.ServerLevel;
		int iLv = GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level;
		int iExpRate = -1;
        
		GameManager.gameManager.PlayerDataPool.GetExtraExpRate(iLv, ref iExpRate);
		// Leaves out the row BuffPanelUILogic hides under the same test. Five impacts at server
		// level 140 count as 4 and show "Buffx04"; the floor at 0 covers an empty list.
		if (iServerLevel < 150 || iLv < 110 || iExpRate <= 0)
		{
			iImpactCount--;
		}
        
		iImpactCount = Mathf.Max(0, iImpactCount);

		// The second digit sprite appears only for counts of ten or more.
		Num2.gameObject.SetActive(iImpactCount >= 10);
		if (iImpactCount < 10)
		{
			m_BuffLabel.text = "Buffx0" + iImpactCount;
		}
		else
		{
			m_BuffLabel.text = "Buffx" + iImpactCount;
		}

		if (iImpactCount > 0)
		{
			if (!m_BuffBtn.activeSelf)
			{
				m_BuffBtn.SetActive(true);
			}
		}
		else
		{
			if (m_BuffBtn.activeSelf)
			{
				m_BuffBtn.SetActive(false);
			}
		}

		// Keeps an open panel in step with the new list.
		if (BuffPanel.rootObj.activeSelf)
		{
			BuffPanel.Init(ImpactInfo);
		}

	}

	//------------------------------------------------------
	private void CheckImpact()
	{
		if (ImpactInfo.Count <= 0)
		{
			return;
		}
		bool bReset = false;

		// Walks backwards so RemoveAt does not shift entries that have not been checked yet.
		for(int i=ImpactInfo.Count-1;i >=0;i--)
		{
			if(ImpactInfo[i].IsTimeOut())
			{
				ImpactInfo.RemoveAt(i);
				bReset = true;
			}
		}

		if(bReset)
		{
			ResetImpact();
		}
	}
}

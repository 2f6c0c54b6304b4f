/*
 * Scrolls cached system shouts one at a time from right to left across a clipped panel. Each frame
 * first moves the running label, then, if neither a system nor a player shout is running, takes
 * the next message from ChatManager and restarts the label at the panel's right side.
 * ChatManager.IsSystemShout is the shared flag that gates both steps, and it is cleared once the
 * label has fully passed the left bound.
 */
using System;
using UnityEngine;
using Games.GlobeDefine;

public class SystemShoutChatWindow : ComponentBase
{
	ChatManager ChatManager { get { return GameManager.gameManager.ChatManager; } }

	public GameObject m_Main;
	public UIPanel m_Panel;
	public UILabel m_Label;

	public override void Awake()
	{
		// Expects the main object, the clipping panel and the label at indexes 0, 1 and 2 of the
		// list.
		AttributeList attr = rootObj.GetComponent<AttributeList>();
		m_Main = attr.m_lstGameObj[0];
		m_Panel = attr.m_lstGameObj[1].GetComponent<UIPanel>();
		m_Label = attr.m_lstGameObj[2].GetComponent<UILabel>();
		Speed = 90;

		OnEnable();
		Start();
	}

    public override void Dispose()
    {
		OnDisable();
		m_Main = null;
		m_Panel = null;
		m_Label = null;
    }

	public void ReSetShoutMessage(string msg)
	{
		Clear();
		UIManager.SetLabel(m_Label, msg);
	}

	float GetEmotionPositionX(string text, string system)
	{
		int pos = text.IndexOf(system);
		return NGUIText.CalculatePrintedSize(text.Substring(0, pos)).x;
	}

	void Clear()
	{
		float width = m_Panel.GetViewSize().x;
		float centerXPos = m_Panel.transform.localPosition.x;
		m_LeftPosX = centerXPos - width;
		// Example: a view width of 800 centred at x 0 starts the label at x 400 and sets the left
		// bound to -800.
		m_Label.transform.localPosition = new Vector3(width / 2 + centerXPos, 0, 0);
		m_Label.text = "";
	}

	void Start()
	{
		Clear();
	}

	public override void Update()
	{
		UpdateShoutMoving();
		FixedUpdate();
	}
	void FixedUpdate()
	{
		UpdateShoutMessage();
	}

	void UpdateShoutMessage()
	{
		if(LoadingWindow.IsLoading) return ;
		if(!ChatManager.IsSystemShout)
		{
			if(ChatManager.IsPlayerShout) return;

			ChatInfo info = ChatManager.GetSystemShoutCache();
			if(info == null) return;

			ReSetShoutMessage(info.Contents);
			ChatManager.IsSystemShout = true;
			m_Main.SetActive(ChatManager.IsSystemShout);
			m_isOnShow = m_Main.activeSelf;
		
			info.Recycle();
		}
	}
	
	void UpdateShoutMoving()
	{
		if(!ChatManager.IsSystemShout) return;

		Vector3 pos = m_Label.transform.localPosition;
		pos += Vector3.left * Speed * Time.deltaTime;
		m_Label.transform.localPosition = pos;

		// With those numbers and a 200-wide label at speed 90, this holds once x drops below
		// -1000, about 15.6 seconds after the start.
		if(pos.x + m_Label.width < m_LeftPosX)
		{
			ChatManager.IsSystemShout = false;
			m_Main.SetActive(ChatManager.IsSystemShout);
			m_isOnShow = m_Main.activeSelf;
		}
	}

	public float Speed = 10.0f;
	float m_LeftPosX;// label 的最小位置
	bool m_isOnShow = false;

	void ShowHideGongGao(bool bShow)
	{
		// Skipped when no shout is on show, so a cut-scene event cannot reveal an empty panel.
		if (false == m_isOnShow)
			return;
		m_Main.SetActive(bShow);
	}

	void OnEnable()
	{
		CEventManager.Instance.RegisterEvent<bool>(EEventType.OnCutSceneStatus, new MyEventHandler<bool>(ShowHideGongGao));
	}

	void OnDisable()
	{
		CEventManager.Instance.UnRegisterEvent<bool>(EEventType.OnCutSceneStatus, new MyEventHandler<bool>(ShowHideGongGao));
	}
}

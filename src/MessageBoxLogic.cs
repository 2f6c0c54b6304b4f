/*
 * Drives one shared modal message box through UIManager. Each static Open* method packs its
 * arguments into an OKCancelInfo or WaitBoxInfo and asks UIManager to show MESSAGEBOX_UI_ID. The
 * matching OnOpen* callback then gets the registered instance, clears it with CleanData, copies
 * the packed callbacks and timers onto it, and calls ShowMessageBox. ShowMessageBox places the
 * buttons for the box type, fills the items and the option row, and SetTextAutoAdapt sizes the
 * background around the text. Update runs the reveal delay, the wait timeout and the cancel
 * countdown. The button handlers close the UI and then invoke whichever stored callbacks are set,
 * so each new open replaces the previous box's callbacks.
 */
using System.Collections.Generic;
using UnityEngine;

using Games.GlobeDefine;
using Games.Item;

using ixlavo.hotfix;

public class MessageBoxLogic : UIControllerBase<MessageBoxLogic>
{
	/// <summary>
	/// UI id used by every ShowUI and CloseUI call in this class, so all box types reuse one
	/// window.
	/// </summary>
	private const int MESSAGEBOX_UI_ID = 88;
	/// <summary>
	/// Sound effect id played by the OK, cancel, option and close handlers.
	/// </summary>
	private const int SOUND_CLOSE_ID = 22003;

	/// <summary>
	/// InitAttrbutes finds most of these references under the root's MessageBg child;
	/// m_MessageInfo, m_AutoAcceptCSReq and m_CountTextLabel are not assigned there, so the code
	/// guards each with a null check.
	/// </summary>
	public GameObject m_CloseBtn;
	public UILabel labelTitle;
	public UILabel labelDefaultTitle;
	public UILabel labelText;
	public GameObject m_MessageBoxOKButton;
	public GameObject m_MessageBoxCancelButton;
	public UILabel m_MessageBoxCancelLabel;
	/// <summary>
	/// Set to rootObj, so ShowBox and HideBox activate or deactivate the whole window content.
	/// </summary>
	public GameObject detailBandRoot;
	public UISprite sprBackGround;
	public GameObject m_ItemContainer;
	public UILabel m_ItemDesc;
	public GameObject m_Items;
	public UIFont m_Font;
	public GameObject m_MessageInfo;
	/// <summary>
	/// Shown only for MBT_COPYSCENE_REQUEST boxes; its value is loaded from and written back to
	/// PlayerPreferenceData.
	/// </summary>
	public UIToggle m_AutoAcceptCSReq;

	// 左按钮位置
	public Vector3 btnLelfPos;
	// 中间按钮位置
	public Vector3 btnCenterPos;
	// 右按钮位置
	public Vector3 btnRightPos;
	public UILabel m_CountTextLabel;
	public GameObject m_Option;
	public GameObject m_OptionIcon;
	public UILabel m_OptionLabel;
	//OK实现方法
	public delegate void OnOKClick();
	/// <summary>
	/// Parameterised OK callback; it receives OKButtonParam, or the option checkbox state boxed as
	/// a bool when option text was given.
	/// </summary>
	public delegate void OnOKClickParam(object param);
	//取消实现方法
	public delegate void OnCancelClick();
	/// <summary>
	/// Parameterised cancel callback; it always receives CancleButtonParam.
	/// </summary>
	public delegate void OnCancelClickParam(object param);
	//Esc 实现方法
	public delegate void OnExitlClick();
	//等待实现方法
	public delegate void OnWaitTimeOut();
	/// <summary>
	/// Only one set of callbacks is held at a time; CleanData nulls them all before each open, and
	/// each OnOpen* callback assigns only the ones its box type uses.
	/// </summary>
	private OnOKClick deleOK = null;
	private OnCancelClick deleCancel = null;
	private OnOKClickParam deleOKParam = null;
	private OnCancelClickParam deleCancelParam = null;
	private OnWaitTimeOut delWaitTimeOut = null;
	private OnExitlClick delExit = null;
	/// <summary>
	/// Payloads handed to deleOKParam and deleCancelParam.
	/// </summary>
	private object OKButtonParam = null;
	private object CancleButtonParam = null;
	/// <summary>
	/// Seconds until a wait box closes itself and runs delWaitTimeOut; zero or below means no
	/// timeout.
	/// </summary>
	private float m_waitTimer = 0;
	/// <summary>
	/// Seconds the box stays hidden after opening; while positive, Update only counts this down and
	/// skips the wait and countdown logic.
	/// </summary>
	private float m_delayTimer = 0;
	/// <summary>
	/// Remaining seconds of the cancel countdown; zero or below means no countdown is running.
	/// </summary>
	private float m_fCountDown = -1;
	/// <summary>
	/// Collects frame time before it is subtracted from CountDown; Update resets it to zero after
	/// each subtraction.
	/// </summary>
	private float m_fCountDonwTime = 0;
	/// <summary>
	/// -1 means no countdown label; MBT_COPYSCENE_REQUEST boxes use it to decide whether
	/// m_CountTextLabel is shown.
	/// </summary>
	private int m_nCountDownDicID = -1;
	/// <summary>
	/// Height of one printed space, measured on the first ShowMessageBox; -1 means it has not been
	/// measured yet.
	/// </summary>
	private float TextHeight;
	private string itemStr;
	private List<CItem> lstItem;
	/// <summary>
	/// Requested base panel depth for the next box, or -1 for the default from UIPathData;
	/// InitLayer moves the panel depths toward it.
	/// </summary>
	private int Layer;
	/// <summary>
	/// The Layer value last applied by InitLayer, so the next call shifts depths relative to it
	/// instead of stacking offsets.
	/// </summary>
	private int m_AppliedLayer = -1;
	/// <summary>
	/// Text of the optional checkbox row; null hides the row and makes the OK param callback
	/// receive OKButtonParam instead of the checkbox state.
	/// </summary>
	private string m_strOption;
	/// <summary>
	/// Current checkbox state, flipped by OnMessageBoxOptionClick.
	/// </summary>
	private bool m_OptionEnable;
	/// <summary>
	/// When m_CountTextLabel exists, setting CountDown clears its text; a value of zero or below,
	/// or no countdown id, also resets m_nCountDownDicID to -1, so the order in which callers
	/// assign the id and CountDown matters.
	/// </summary>
	public float CountDown
	{
		get { return m_fCountDown; }
		set
		{
			m_fCountDown = value;
			if (m_CountTextLabel != null)
			{
				if (m_fCountDown > 0 && m_nCountDownDicID>-1)
				{
					m_CountTextLabel.text = "";
				}
				else
				{
					m_nCountDownDicID = -1;
					m_CountTextLabel.text = string.Empty;
				}
			}
		}
	}

	/// <summary>
	/// Fully transparent white, applied to the background by HideBox.
	/// </summary>
	static private Color transColor = new Color(1f,1f,1f,0f);

	/// <summary>
	/// Looks up children by fixed path names; if a child is renamed or missing, Find returns null
	/// and the following member access throws. It also wires the four buttons to their click
	/// handlers.
	/// </summary>
	private void InitAttrbutes()
	{
		Transform bg = rootTransform.Find("MessageBg");
		m_CloseBtn = bg.Find("CloseBtn").gameObject;
		labelTitle = bg.Find("TittleTxt").GetComponent<UILabel>();
		labelDefaultTitle = bg.Find("DefalutTittleTxt").GetComponent<UILabel>();
		labelText = bg.Find("MsgContentTxt").GetComponent<UILabel>();
		m_MessageBoxOKButton = bg.Find("AffirmBtn").gameObject;
		m_MessageBoxCancelButton = bg.Find("CancelBtn").gameObject;
		m_MessageBoxCancelLabel = m_MessageBoxCancelButton.transform.Find("CancelTxt").GetComponent<UILabel>();
		detailBandRoot = rootObj;
		sprBackGround = bg.GetComponent<UISprite>();
		m_ItemContainer = bg.Find("ItemContainer").gameObject;
		m_ItemDesc = m_ItemContainer.transform.Find("ItemLabel").GetComponent<UILabel>();
		m_Items = m_ItemContainer.transform.Find("Scroll View/Grid").gameObject;
		m_Option = bg.Find("Option").gameObject;
		m_OptionLabel = m_Option.transform.Find("OptionLabel").GetComponent<UILabel>();
		m_OptionIcon = m_OptionLabel.transform.Find("OptionBtn/OptionCheck").gameObject;
        Utils.RegistButtonOnClickEnvent(m_CloseBtn.GetComponent<UIButton>(), new EventDelegate.Callback(this.CloseUIBtnOnClick));
        Utils.RegistButtonOnClickEnvent(this.m_MessageBoxOKButton.GetComponent<UIButton>(), new EventDelegate.Callback(this.OnMessageBoxOKClick));
        Utils.RegistButtonOnClickEnvent(this.m_MessageBoxCancelButton.GetComponent<UIButton>(), new EventDelegate.Callback(this.OnMessageBoxCancelClick));
        Utils.RegistButtonOnClickEnvent(m_OptionLabel.transform.Find("OptionBtn").GetComponent<UIButton>(), new EventDelegate.Callback(this.OnMessageBoxOptionClick));
	}

	private Vector3 m_confirmBtnInitPos;		
	private Vector3 m_cancelBtnInitPos;		
	private Vector3 m_timeLabelInitPos;

	// text以及text以下元素能高的偏移
	private int m_TextOffsetY;
	// text和按钮之间的偏移
	private int m_ButtonOffset;
	// 测试按钮的高度
	private int m_TestButtonHeight;
	// 按钮到底部的距离
	private int m_BtnBottom;

	public string DefaultOkText;
	public string DefaultCancelText;

	/// <summary>
	/// Sets the layout constants and default button texts, finds the widgets, registers the
	/// singleton and subscribes to the UI enable and disable events; the OnOpen* callbacks find
	/// nothing until SetInstance has run.
	/// </summary>
	public override void Awake()
	{
		// Initial local positions: cancel on the left at x -80, confirm on the right at x 80, and
		// the time label at (0, -260).
		m_confirmBtnInitPos = new Vector3(80f, -60f, 0);
		m_cancelBtnInitPos = new Vector3(-80f, -60f, 0);
		m_timeLabelInitPos = new Vector3(0, -260f, 0);
		// Layout numbers used by SetTextAutoAdapt; with a 30-unit text the background is 40 + 30 +
		// 38 + 40 + 40 = 188 before it is raised to the 320 minimum.
		m_TextOffsetY = 40;
		m_ButtonOffset = 40;
		m_TestButtonHeight = 38;
		m_BtnBottom = 40;
        Layer = -1;
		DefaultOkText = StrDictionary.GetClientDictionaryString("#{1663016}");
		DefaultCancelText = StrDictionary.GetClientDictionaryString("#{1663017}");

		m_fCountDown = -1;
		m_nCountDownDicID = -1;

		TextHeight = -1;
		InitAttrbutes();
		MessageBoxLogic.SetInstance(this);

		// 初始化保留位置
		btnLelfPos = m_cancelBtnInitPos;
		// The centre slot reuses the time label position (0, -260), the same height
		// SetTextAutoAdapt gives the buttons when it raises the box to 320.
		btnCenterPos = m_timeLabelInitPos;
		btnRightPos = m_confirmBtnInitPos;

		// Subscribes to message-box text updates right away, because the ENABLE_UI handler
		// registered below only reacts to later events.
		OnEnable(rootObj.name);
		CEventManager.Instance.RegisterEvent<string>((EEventType)UIEvent.ENABLE_UI, OnEnable);
		CEventManager.Instance.RegisterEvent<string>((EEventType)UIEvent.DISABLE_UI, OnDisable);
	}
	/// <summary>
	/// Reacts only when the event names this window; it then subscribes UpdateInfo so
	/// E_TIPS_CEVENT_MSGBOX events rewrite the text while the window is enabled.
	/// </summary>
	private void OnEnable(string str)
	{
		if (!IsEqualObjName(str))
			return;
		CEventManager.Instance.RegisterEvent<string>((EEventType)EEventSystem.E_TIPS_CEVENT_MSGBOX, UpdateInfo);
	}
	/// <summary>
	/// Mirror of OnEnable: it unsubscribes UpdateInfo so the events stop reaching a disabled box.
	/// </summary>
	private void OnDisable(string str)
	{
		if (!IsEqualObjName(str))
			return;
		CEventManager.Instance.UnRegisterEvent<string>((EEventType)EEventSystem.E_TIPS_CEVENT_MSGBOX, UpdateInfo);
	}
	/// <summary>
	/// Runs three timers in priority order: the reveal delay, then the wait timeout, then the
	/// cancel countdown.
	/// </summary>
	public override void Update()
	{	
		// Nothing else ticks while the delay runs; when it expires the box is shown, and the other
		// timers resume on the next frame.
		if (m_delayTimer > 0f)
		{
			m_delayTimer -= UnityEngine.Time.deltaTime;
			if (m_delayTimer <= 0f)
			{
				ShowBox();
			}
			return;
		}
		// For a 3 second wait the UI closes on the frame the timer crosses zero and delWaitTimeOut
		// runs once; the timer is not reset, but at or below zero it no longer enters this block.
		if (m_waitTimer > 0)
		{
			m_waitTimer -= UnityEngine.Time.deltaTime;
			if (m_waitTimer <= 0)
			{//等待时间结束关闭提示框
				UIManager.CloseUI(MESSAGEBOX_UI_ID);
				if (delWaitTimeOut != null)
				{//执行进程
					delWaitTimeOut();
				}
			}
		}
		// Each frame the frame time is subtracted from CountDown and the cancel label is rewritten
		// with the truncated seconds left, so 4.98 shows as 4.
		if (CountDown > 0)
		{
			m_fCountDonwTime += UnityEngine.Time.deltaTime;
			if (m_fCountDonwTime >= 0f)
			{
				CountDown -= m_fCountDonwTime;
				SetCancelTxt();
				// On expiry deleCancel and deleCancelParam run; delExit is not called.
				if (CountDown <= 0)
				{
					// Clamped to zero through the setter, which also clears the countdown label
					// and id when m_CountTextLabel exists.
					CountDown = 0f;
					UIManager.CloseUI(MESSAGEBOX_UI_ID);
					if (deleCancel != null)
					{
						deleCancel();
					}
					if (deleCancelParam != null)
					{
						deleCancelParam(CancleButtonParam);
					}
				}
				m_fCountDonwTime = 0f;
			}
		}
	}
	// 更新UI消息
	private void UpdateInfo(string strInfo)
	{
		SetTextAutoAdapt(strInfo, NGUIText.Alignment.Center);
	}

	/// <summary>
	/// Formats the cancel label as m_CanelText followed by the truncated seconds in parentheses, so
	/// 7.6 seconds left gives "(7)".
	/// </summary>
	private void SetCancelTxt()
	{
		//设置CancelText 
		m_MessageBoxCancelLabel.text = m_MessageBoxCancelLabel.text = string.Format("{0}({1})", m_CanelText, (int)CountDown);
	}
	/// <summary>
	/// Closes the window and then runs deleOK and deleOKParam, each only if set; both run when both
	/// are assigned.
	/// </summary>
	public void OnMessageBoxOKClick()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(SOUND_CLOSE_ID);
		UIManager.CloseUI(MESSAGEBOX_UI_ID);
		if (deleOK != null)
		{
			deleOK();
		}
		if (deleOKParam != null)
		{
			// With an option row, the param callback receives the checkbox state, boxed as a bool,
			// in place of OKButtonParam.
			if (m_strOption != null)
				deleOKParam(m_OptionEnable);
			else
				deleOKParam(OKButtonParam);
		}
	}

	/// <summary>
	/// Destroys every UISprite under m_MessageInfo when that object is assigned, closes the window
	/// and runs whichever cancel callbacks are set; unlike the close button it never calls delExit.
	/// </summary>
	public void OnMessageBoxCancelClick()
	{
		if (m_MessageInfo != null)
		{
			var images = m_MessageInfo.GetComponentsInChildren<UISprite>();
			foreach (var img in images)
			{
				Destroy(img.gameObject);
			}
		}
		GameManager.gameManager.SoundManager.PlaySoundEffect(SOUND_CLOSE_ID);
		UIManager.CloseUI(MESSAGEBOX_UI_ID);
		if (deleCancel != null)
		{
			deleCancel();
		}
		if (deleCancelParam != null)
		{
			deleCancelParam(CancleButtonParam);
		}
	}

	/// <summary>
	/// Ignores the click when no option text was given; otherwise flips m_OptionEnable and shows
	/// the check mark to match.
	/// </summary>
	public void OnMessageBoxOptionClick()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(SOUND_CLOSE_ID);
		if (m_strOption != null)
		{
			m_OptionEnable = !m_OptionEnable;
			m_OptionIcon.SetActive(m_OptionEnable);
		}
	}
	/// <summary>
	/// Clears callbacks, timers, Layer, itemStr, lstItem and m_strOption before every open;
	/// OnOpenOkCancelBox then assigns the latter ones.
	/// </summary>
	private void CleanData()
	{
		deleOK = null;
		deleCancel = null;
		deleOKParam = null;
		deleCancelParam = null;
		delExit = null;
		delWaitTimeOut = null;
		Layer = -1;
		itemStr = null;
		lstItem = null;
		m_strOption = null;
		m_OptionEnable = false;
		m_waitTimer = 0;
		m_delayTimer = 0;
		// Assigned through the property, so the countdown label is cleared too; the ShowBox below
		// undoes any HideBox left by an earlier delayed wait box.
		CountDown = 0f;
		ShowBox();
	}

	/// <summary>
	/// Makes the background transparent and deactivates the root while a wait box's delay runs.
	/// </summary>
	private void HideBox()
	{
		this.sprBackGround.color = MessageBoxLogic.transColor;
		this.detailBandRoot.SetActive(false);
	}

	/// <summary>
	/// Restores the opaque background and reactivates the root; Update calls it when the delay
	/// expires.
	/// </summary>
	private void ShowBox()
	{
		this.sprBackGround.color = Color.white;
		this.detailBandRoot.SetActive(true);
	}

	/// <summary>
	/// Paired by index with icons: entry i here lines up with entry i there, and both arrays hold
	/// four entries.
	/// </summary>
	private string[] symbols = new string[]{
		"#q1",
		"#q2",
		"#q3",
		"#q5",
	};

	private string[] icons = new string[]{
		"qian1",
		"qian2",
		"qian3",
		"qian5",
	};

	/// <summary>
	/// Lays out the box for one type: it adjusts panel depth, measures line height once, fills the
	/// items, places the buttons, sets the texts and sizes the background through SetTextAutoAdapt.
	/// It reads CountDown, lstItem, itemStr, m_strOption and Layer, so callers must set them first.
	/// </summary>
	public void ShowMessageBox(string title, string text, NGUIText.Alignment tType, 
		GameDefine_Globe.MESSAGEBOX_TYPE eType, string okText = null, string canelText = null,bool IsEnabel=false)
	{
        InitLayer();

		// Measured only once; later calls reuse the cached height.
		if (TextHeight < 0)
		{
			TextHeight = NGUIText.CalculatePrintedSize(" ").y;
		}
		labelTitle.text = title;

		// The countdown label starts hidden; only the copy-scene branch may show it again.
		if (m_CountTextLabel != null)
		{
			m_CountTextLabel.gameObject.SetActive(false);
		}

		// Items must be set up before SetTextAutoAdapt, which reads m_ItemContainer.activeSelf to
		// add height for them.
		InitItems();

		switch (eType)
		{
			case GameDefine_Globe.MESSAGEBOX_TYPE.MBT_OK:
				m_MessageBoxOKButton.SetActive(true);
				m_MessageBoxCancelButton.SetActive(false);
				// A lone OK button takes the centre slot; SetTextAutoAdapt later overwrites only
				// its y.
				m_MessageBoxOKButton.transform.localPosition = btnCenterPos;
				break;
			case GameDefine_Globe.MESSAGEBOX_TYPE.MBT_OKCANCEL:
				m_MessageBoxOKButton.SetActive(true);
				m_MessageBoxCancelButton.SetActive(true);
				m_MessageBoxOKButton.transform.localPosition = btnRightPos;
				m_MessageBoxCancelButton.transform.localPosition = btnLelfPos;
				//设置CancelText 
				if (CountDown > 0)
					SetCancelTxt();
				break;
			case GameDefine_Globe.MESSAGEBOX_TYPE.MBT_WAIT:
				// A wait box has no buttons; it closes through m_waitTimer, the close button or
				// CloseBox.
				m_MessageBoxOKButton.SetActive(false);
				m_MessageBoxCancelButton.SetActive(false);
				break;
			case GameDefine_Globe.MESSAGEBOX_TYPE.MBT_COPYSCENE_REQUEST:
				m_MessageBoxOKButton.SetActive(true);
				m_MessageBoxCancelButton.SetActive(true);
				m_MessageBoxOKButton.transform.localPosition = btnRightPos;
				m_MessageBoxCancelButton.transform.localPosition = btnLelfPos;
				if (m_AutoAcceptCSReq != null)
				{
					m_AutoAcceptCSReq.value = PlayerPreferenceData.AutoAcceptCopySceneRequest;
				}
				if (m_CountTextLabel != null)
				{
					m_CountTextLabel.transform.localPosition = m_timeLabelInitPos;
				}
				if (m_CountTextLabel != null)
				{
					// The label appears only while a countdown id is still set;
					// OnOpenCopySceneRequestBox assigns the id after CountDown, so the setter
					// cannot reset it.
					m_CountTextLabel.gameObject.SetActive(m_nCountDownDicID >= 0);
				}
				break; 
		}
		// The close button is shown for every box type, wait boxes included.
		m_CloseBtn.SetActive(true);
		SetTextAutoAdapt(text, tType);
		if (m_AutoAcceptCSReq != null)
		{
			m_AutoAcceptCSReq.gameObject.SetActive(eType == GameDefine_Globe.MESSAGEBOX_TYPE.MBT_COPYSCENE_REQUEST);
		}
		// 重置按钮文字
		string otext = okText;
		// Null or empty OK text falls back to the dictionary default.
		if (string.IsNullOrEmpty(otext))
		{
			otext = StrDictionary.GetClientDictionaryString("#{1663016}");
		}
		m_MessageBoxOKButton.GetComponentInChildren<UILabel>().text = otext;

		// m_CanelText is static, so this also sets the text that SetCancelTxt and later boxes use.
		m_CanelText = canelText;
		if (string.IsNullOrEmpty(m_CanelText))
		{
			m_CanelText = StrDictionary.GetClientDictionaryString("#{1663017}");
		}
		// Zero counts here: a CountDown of 0 gives the suffix "(0)", and only a negative CountDown
		// leaves the plain text.
		if (CountDown >= 0)
		{
			m_MessageBoxCancelLabel.text = m_MessageBoxCancelLabel.text = string.Format("{0}({1})", m_CanelText, (int)CountDown);
		}
		else
		{
			m_MessageBoxCancelLabel.text = m_CanelText;
		}
		// The option row shows only when option text exists, and its check mark starts from
		// IsEnabel.
		m_Option.gameObject.SetActive(m_strOption != null);
		if (m_strOption != null)
		{
			m_OptionLabel.text = m_strOption;
			m_OptionIcon.gameObject.SetActive(IsEnabel);
		}
		// IsEnabel can only switch the stored state on; false keeps whatever OnOpenOkCancelBox
		// assigned.
		if (IsEnabel)
			m_OptionEnable = IsEnabel;
	}
    /// <summary>
    /// Shifts every UIPanel depth on the window from the previously applied base to the requested
    /// one and keeps their relative order. With a UIPathData layer of 50, a request of 200 and
    /// nothing applied yet, a panel at 53 becomes 200 + 53 - 50 = 203. The next default open moves
    /// it from 200 back to 50, giving 53 again.
    /// </summary>
    void InitLayer()
    {
        // Skips the work when no custom layer is requested and none is currently applied.
        if (Layer != -1 || m_AppliedLayer != -1)
        {
            List<UIPanel> panels = new List<UIPanel>();
            UIPanel firp = rootObj.GetComponent<UIPanel>();
            if (firp != null)
                panels.Add(firp);
            Utils.GetComponentInChilds(rootTransform, panels);
            var path = UIPathData.GetUIPathData(rootObj.name);
            // Without path data nothing is shifted and m_AppliedLayer keeps its old value.
            if (path != null)
            {
                int border = path.nLayer;
                int target = Layer != -1 ? Layer : border;
                int from = m_AppliedLayer != -1 ? m_AppliedLayer : border;
                for (int i = 0; i < panels.Count; ++i)
                {
                    var p = panels[i];
                    p.depth = target + p.depth - from;
                }
                m_AppliedLayer = Layer;
            }

        }
    }
    /// <summary>
    /// Hides every grid slot, then shows one slot per item up to the number of existing children,
    /// so items beyond that count are not displayed; the container shows only for a non-empty list.
    /// </summary>
    void InitItems()
    {
        m_ItemContainer.SetActive(lstItem != null && lstItem.Count > 0);
        m_ItemDesc.text = itemStr;

        for (int i = 0; i < m_Items.transform.childCount; i++)
        {
            m_Items.transform.GetChild(i).gameObject.SetActive(false);
        }
        if (lstItem != null)
        {
            for (int i = 0; i < lstItem.Count; i++)
            {
                if (i < m_Items.transform.childCount)
                {
                    var child = m_Items.transform.GetChild(i);
                    child.gameObject.SetActive(true);
                    CItem item = lstItem[i];
                    UIItemCtrl ctrl = CheckAndAddComp<UIItemCtrl>(child.gameObject, true);
                    ctrl.ChangeItem(item);
                    ctrl.SetShowGetWay(false);
                }
            }
        }
    }
	//设置文本自适应大小
	public void SetTextAutoAdapt(string text, NGUIText.Alignment tType)
	{
		// Builds the background height from the text height plus fixed offsets, items and option
		// row, removes the button band when both buttons are inactive, and never lets it fall
		// below 320.
		labelTitle.gameObject.SetActive(true);
		// hasTitle is true when the title text is empty, and in that case the default title label
		// is shown in place of labelTitle.
		var hasTitle = labelTitle.text == "";
		// hasBtn is true when neither button is active, as in wait boxes.
		var hasBtn = !m_MessageBoxOKButton.activeSelf && !m_MessageBoxCancelButton.activeSelf;

		// Fixed extra heights: 60 for the item row and 40 for the option row.
		int extraItemH = m_ItemContainer.activeSelf ? 60 : 0;
		int extraOptionH = m_Option.activeSelf ? 40 : 0;
		//设置长文字
		labelText.text = text;
		//设置label高度
		int lineH = labelText.fontSize + labelText.spacingY;
		// A label that fits one line is forced to centre alignment; with fontSize 24 and spacingY
		// 4, lineH is 28, so any height from 28 to 55 counts as one line.
		if ((int)(labelText.height / lineH) == 1)
		{
			tType = NGUIText.Alignment.Center;
		}
		//desc高=偏移+文字高度+距离按钮的高度+按钮高度+距离底部高度
		int backgroundH = m_TextOffsetY + labelText.height + m_TestButtonHeight + m_ButtonOffset + m_BtnBottom;

		Vector3 temp = Vector3.zero;
		//设置文字排列方式
		labelText.alignment = tType;
		if (m_Option.activeSelf)
		{
			temp = m_Option.transform.localPosition;
			// The option row sits below the text's bottom edge: text y minus its height minus 40,
			// then raised by 10.
			temp.y = labelText.transform.localPosition.y - labelText.height - extraOptionH + 10f;
			m_Option.transform.localPosition = temp;
		}
		temp = Vector3.zero;
		backgroundH += extraItemH;
		backgroundH += extraOptionH;
		//计算背景的高度
		if (hasBtn)
		{
			// Without buttons the 78-unit band of button height plus offset is removed.
			backgroundH -= m_ButtonOffset + m_TestButtonHeight;
		}

		//设置标题的排列方式
		if (hasTitle)
		{
			labelDefaultTitle.gameObject.SetActive(true);
			labelTitle.gameObject.SetActive(false);
		}
		else
		{
			labelDefaultTitle.gameObject.SetActive(false);
			labelTitle.gameObject.SetActive(true);
		}

		//设置长文字位置
		temp = labelText.transform.localPosition;
		// The body text is pinned at y -60 from the top of the box.
		temp.y = -m_TextOffsetY - 20;
		labelText.transform.localPosition = temp;
		temp = m_MessageBoxOKButton.transform.localPosition;
		// Buttons are centred 59 units above the bottom edge: -backgroundH + 40 + 19, so a 238 box
		// puts them at -179.
		temp.y = -backgroundH + (m_BtnBottom + (m_TestButtonHeight / 2));
		m_MessageBoxOKButton.transform.localPosition = temp;
		temp = m_MessageBoxCancelButton.transform.localPosition;
		temp.y = -backgroundH + (m_BtnBottom + (m_TestButtonHeight / 2));
		m_MessageBoxCancelButton.transform.localPosition = temp;
		//调整文字位置
		temp = labelText.transform.localPosition;
		temp.x -= labelText.width / 2 + 5;
		temp.y += 10f;
		if (m_ItemContainer.activeSelf)
		{
			temp.x = m_ItemContainer.transform.localPosition.x;
			// The item container goes 60 units below the text's bottom edge.
			temp.y = labelText.transform.localPosition.y - labelText.height - 10f - 50f;
			m_ItemContainer.transform.localPosition = temp;
		}
		//防止整体太小导致文字和按钮重叠
		if (backgroundH < 320)
		{
			backgroundH = 320;
			temp = m_MessageBoxOKButton.transform.localPosition;
			temp.y = -260f;
			m_MessageBoxOKButton.transform.localPosition = temp;
			temp = m_MessageBoxCancelButton.transform.localPosition;
			temp.y = -260f;
			m_MessageBoxCancelButton.transform.localPosition = temp;
		}
		//设置背景高度
		sprBackGround.height = backgroundH;
		// temp keeps the text's z and then gets -500 added; y uses integer division, so a height
		// of 321 gives -160.
		temp.x = 0;
		temp.y = -backgroundH / 2;
		temp = temp + new Vector3(0, 0, -500);
		sprBackGround.transform.localPosition = temp;
	}

	/// <summary>
	/// Clears the live instance before closing, so no stored callback runs; it can be called
	/// whether or not an instance exists.
	/// </summary>
	public static void CloseBox()
	{
		if (Instance() != null)
		{
			Instance().CleanData();
		}
		UIManager.CloseUI(MESSAGEBOX_UI_ID);
	}

	#region 打开OKBox

	// 显示一个只有OK按钮的Box
	public static void OpenOKBox(string text, string title = null, OnOKClick funcOKClicked = null,
		NGUIText.Alignment tType = NGUIText.Alignment.Left, 
		string okText = null, float fWaitTime = -1, OnCancelClick funcCancelClicked = null)
	{
		// fWaitTime goes into the _fCountDown slot, so OnOpenOkBox applies it as CountDown, and on
		// expiry funcCancelClicked runs.
		OKCancelInfo param = new OKCancelInfo(text, title, funcOKClicked, funcCancelClicked, tType, fWaitTime,
			-1, okText);
		UIManager.ShowUI(MESSAGEBOX_UI_ID, OnOpenOkBox, param);
	}

	/// <summary>
	/// Runs after UIManager has loaded the window and does nothing on failure or without an
	/// instance; only the plain OK and cancel callbacks are copied, and the cancel text falls back
	/// to the default.
	/// </summary>
	private static void OnOpenOkBox(bool bSuccess, object[] param)
	{
		if (!bSuccess)
			return;

		MessageBoxLogic instance = MessageBoxLogic.Instance();
		if (instance != null)
		{
			OKCancelInfo okCancelInfo = param[0] as OKCancelInfo;
			MessageBoxLogic.Instance().CleanData();
			MessageBoxLogic.Instance().deleOK = okCancelInfo._delOkClick;
			MessageBoxLogic.Instance().deleCancel = okCancelInfo._delCancelClick;
			MessageBoxLogic.Instance().CountDown = okCancelInfo._fCountDown;
			MessageBoxLogic.Instance().ShowMessageBox(okCancelInfo._title, okCancelInfo._text, okCancelInfo._textType,
				GameDefine_Globe.MESSAGEBOX_TYPE.MBT_OK, okCancelInfo.okText, null);
		}
	}
	#endregion

	#region 打开OKCancelBox
	/// <summary>
	/// Default texts are resolved here and also stored in the static m_OKText and m_CanelText.
	/// </summary>
	public static void OpenOKCancelBox(string text, string title = null, OnOKClick funcOKClicked = null,
		OnCancelClick funcCancelClicked = null, NGUIText.Alignment tType = NGUIText.Alignment.Left, 
		int nCountDown = -1,int nCountDownDicID = -1, string okText = null, string canelText = null,OnExitlClick funcExitlClick=null)
	{
		//默认值为null
		if (okText == null)
		{
			m_OKText = StrDictionary.GetClientDictionaryString("#{1663016}");
			okText = m_OKText;
		}
		if (canelText == null)
		{
			m_CanelText = StrDictionary.GetClientDictionaryString("#{1663017}");
			canelText = m_CanelText;
		}
		OKCancelInfo param = new OKCancelInfo(text, title, funcOKClicked, funcCancelClicked, tType, nCountDown, nCountDownDicID, okText, canelText,funcExitlClick);
		UIManager.ShowUI(MESSAGEBOX_UI_ID, OnOpenOkCancelBox, param);
	}

	/// <summary>
	/// Parameterised overload: the plain callbacks stay null, while the item list, item text and
	/// layer travel through OKCancelInfo to OnOpenOkCancelBox.
	/// </summary>
	public static void OpenOKCancelBox(string text, string title = null, OnOKClickParam funcOKClickedParam = null, OnCancelClickParam funcCancelClickedParam = null
										, object okParam = null, object cancleParam = null
										, NGUIText.Alignment tType = NGUIText.Alignment.Left, int nCountDown = -1
										,int nCountDownDicID=-1, string okText = null, string canelText = null,OnExitlClick funcExitlClick=null,
										string itemStr=null,List<CItem> lstItems=null,int nLayer=-1)
	{
		//默认值为null
		if (okText == null)
		{
			m_OKText = StrDictionary.GetClientDictionaryString("#{1663016}");
			okText = m_OKText;
		}
		if (canelText == null)
		{
			m_CanelText = StrDictionary.GetClientDictionaryString("#{1663017}");
			canelText = m_CanelText;
		}
		OKCancelInfo param = new OKCancelInfo(text, title, null, null, tType, nCountDown, nCountDownDicID, okText, canelText, funcExitlClick,
			funcOKClickedParam, okParam, funcCancelClickedParam, cancleParam
			,itemStr,lstItems,nLayer);
		UIManager.ShowUI(MESSAGEBOX_UI_ID, OnOpenOkCancelBox, param);
	}


	/// <summary>
	/// Adds a checkbox row; when strOption is set, funcOKClickedParam receives the checkbox state
	/// instead of a payload.
	/// </summary>
	public static void OpenOptionOkCancelBox(string text, string title = null, OnOKClickParam funcOKClickedParam = null
										, OnCancelClick funcCancelClicked = null, string strOption=null
										, NGUIText.Alignment tType = NGUIText.Alignment.Left, int nCountDown = -1
										, int nCountDownDicID = -1, string okText = null, string canelText = null,
										bool IsEnabel = false)
	{
		//默认值为null
		if (okText == null)
		{
			m_OKText = StrDictionary.GetClientDictionaryString("#{1663016}");
			okText = m_OKText;
		}
		if (canelText == null)
		{
			m_CanelText = StrDictionary.GetClientDictionaryString("#{1663017}");
			canelText = m_CanelText;
		}
		OKCancelInfo param = new OKCancelInfo(text, title, null, funcCancelClicked, tType, nCountDown, nCountDownDicID, okText, canelText, null,
			funcOKClickedParam, null, null, null,null,null,-1,strOption,IsEnabel);
		UIManager.ShowUI(MESSAGEBOX_UI_ID, OnOpenOkCancelBox, param);
	}

	/// <summary>
	/// Copies every OKCancelInfo field onto the instance after CleanData and opens an MBT_OKCANCEL
	/// box. The id is assigned before CountDown, so a countdown of zero or below clears it again
	/// through the setter when the count label exists.
	/// </summary>
	private static void OnOpenOkCancelBox(bool bSuccess, object[] param)
	{
		if (!bSuccess)
			return;

		MessageBoxLogic instance = MessageBoxLogic.Instance();
		if (instance != null)
		{
			OKCancelInfo okCancelInfo = param[0] as OKCancelInfo;
			MessageBoxLogic.Instance().CleanData();
			MessageBoxLogic.Instance().deleOK = okCancelInfo._delOkClick;
			MessageBoxLogic.Instance().deleCancel = okCancelInfo._delCancelClick;
			MessageBoxLogic.Instance().deleOKParam = okCancelInfo._delOkClickParam;
			MessageBoxLogic.Instance().deleCancelParam = okCancelInfo._delCancelClickParam;
			MessageBoxLogic.Instance().OKButtonParam = okCancelInfo._OkParam;
			MessageBoxLogic.Instance().CancleButtonParam = okCancelInfo._CancleParam;
			MessageBoxLogic.Instance().delExit = okCancelInfo._delExitlClick;
			MessageBoxLogic.Instance().m_nCountDownDicID = okCancelInfo._nCountDownDicID;
			MessageBoxLogic.Instance().CountDown = okCancelInfo._fCountDown;
			MessageBoxLogic.Instance().itemStr = okCancelInfo._itemStr;
			MessageBoxLogic.Instance().lstItem = okCancelInfo._lstItem;
			MessageBoxLogic.Instance().Layer = okCancelInfo._nLayer;
			MessageBoxLogic.Instance().m_strOption = okCancelInfo._strOption;
			MessageBoxLogic.Instance().m_OptionEnable = okCancelInfo._IsEnabel;
			MessageBoxLogic.Instance().ShowMessageBox(okCancelInfo._title, okCancelInfo._text,
				okCancelInfo._textType, GameDefine_Globe.MESSAGEBOX_TYPE.MBT_OKCANCEL, okCancelInfo.okText, okCancelInfo.canelText,okCancelInfo._IsEnabel);
		}
	}
	#endregion

	#region 打开WaitBox
	/// <summary>
	/// Opens a buttonless box that stays hidden for delay seconds, then closes after duration
	/// seconds and runs the timeout callback; zero for either skips that step.
	/// </summary>
	public static void OpenWaitBox(string text, string title, float duration = 0f, float delay = 0f, OnWaitTimeOut delWaitTimeOutFun = null,
		NGUIText.Alignment tType = NGUIText.Alignment.Left)
	{
		WaitBoxInfo param = new WaitBoxInfo(text, title, duration, delay, delWaitTimeOutFun, tType);
		UIManager.ShowUI(MESSAGEBOX_UI_ID, OnOpenWaitBox, param);
	}

	private static void OnOpenWaitBox(bool bSuccess, object[] param)
	{
		if (!bSuccess)
			return;

		MessageBoxLogic instance = MessageBoxLogic.Instance();
		if (instance != null)
		{
			WaitBoxInfo waitBoxInfo = param[0] as WaitBoxInfo;
			MessageBoxLogic.Instance().CleanData();
			MessageBoxLogic.Instance().delWaitTimeOut = waitBoxInfo._delWaitTimeOut;
			MessageBoxLogic.Instance().m_waitTimer = waitBoxInfo._duration;
			MessageBoxLogic.Instance().m_delayTimer = waitBoxInfo._delay;
			MessageBoxLogic.Instance().ShowMessageBox(waitBoxInfo._title, waitBoxInfo._text,
				waitBoxInfo._textType, GameDefine_Globe.MESSAGEBOX_TYPE.MBT_WAIT);
			// Hiding after ShowMessageBox keeps the computed layout; Update calls ShowBox when the
			// delay ends.
			if (waitBoxInfo._delay > 0)
			{
				MessageBoxLogic.Instance().HideBox();
			}
		}
	}
	#endregion

	#region 打开CopySceneRequestBox
	/// <summary>
	/// Opens an OK and cancel box with the auto-accept toggle; no exit callback is passed, so the
	/// close button falls back to the cancel callback.
	/// </summary>
	public static void OpenCopySceneRequestBox(string text, string title = null, OnOKClick funcOKClicked = null,
		OnCancelClick funcCancelClicked = null, NGUIText.Alignment tType = NGUIText.Alignment.Left, int nCountDown = -1)
	{
		OKCancelInfo param = new OKCancelInfo(text, title, funcOKClicked, funcCancelClicked, tType, nCountDown);
		UIManager.ShowUI(MESSAGEBOX_UI_ID, OnOpenCopySceneRequestBox, param);
	}

	private static void OnOpenCopySceneRequestBox(bool bSuccess, object[] param)
	{
		if (!bSuccess)
			return;

		OKCancelInfo okCancelInfo = param[0] as OKCancelInfo;
		if (okCancelInfo == null)
			return;

		MessageBoxLogic instance = MessageBoxLogic.Instance();
		if (instance != null)
		{
			MessageBoxLogic.Instance().CleanData();
			MessageBoxLogic.Instance().deleOK = okCancelInfo._delOkClick;
			MessageBoxLogic.Instance().deleCancel = okCancelInfo._delCancelClick;
			MessageBoxLogic.Instance().delExit = okCancelInfo._delExitlClick;
			MessageBoxLogic.Instance().CountDown = okCancelInfo._fCountDown;
			// Assigned after CountDown so the setter cannot reset it; a value of 0 or more lets
			// ShowMessageBox show m_CountTextLabel.
			MessageBoxLogic.Instance().m_nCountDownDicID = 6205;
			MessageBoxLogic.Instance().ShowMessageBox(okCancelInfo._title, okCancelInfo._text,
				okCancelInfo._textType, GameDefine_Globe.MESSAGEBOX_TYPE.MBT_COPYSCENE_REQUEST);
		}
	}


	/// <summary>
    /// 检测自动接受组队状态
	/// </summary>
    public void OnAutoAcceptCSRequest()
	{
        //设置取自动接受组队状态
		if (m_AutoAcceptCSReq != null)
		{
			// Writes the toggle value back to the preference that ShowMessageBox reads for the
			// next copy-scene box.
			PlayerPreferenceData.AutoAcceptCopySceneRequest = m_AutoAcceptCSReq.value;
		}
	}

	#endregion
	#region 不同参数方式重载
	/// <summary>
	/// The integer overloads pass the ids as decimal strings; a title id of -1 becomes an empty
	/// title, which SetTextAutoAdapt shows through the default title label.
	/// </summary>
	public static void OpenOKBox(int textDicID, int titleDicID = -1, OnOKClick funcOKClicked = null,
		NGUIText.Alignment tType = NGUIText.Alignment.Left)
	{
		OpenOKBox(textDicID.ToString(), titleDicID != -1 ? titleDicID.ToString() : string.Empty,
			funcOKClicked, tType);
	}

	public static void OpenOKCancelBox(int textDicID, int titleDicID = -1, OnOKClick funcOKClicked = null,
	OnCancelClick funcCancelClicked = null, NGUIText.Alignment tType = NGUIText.Alignment.Left)
	{
		OpenOKCancelBox(textDicID.ToString(), titleDicID != -1 ? titleDicID.ToString() : string.Empty,
			funcOKClicked, funcCancelClicked, tType);
	}
	#endregion

	/// <summary>
	/// 打开带倒计时的OKCancel
	/// </summary>
	public static void OpenOKCancelCountDownBox(string text, string title = null, OnOKClick funcOKClicked = null,
	OnCancelClick funcCancelClicked = null, NGUIText.Alignment tType = NGUIText.Alignment.Left, int nCountDown = -1, int nCountDownDicID = -1)
	{
		// Takes the same path as OpenOKCancelBox but leaves the OK and cancel texts null, so
		// ShowMessageBox applies the defaults.
		OKCancelInfo param = new OKCancelInfo(text, title, funcOKClicked, funcCancelClicked, tType, nCountDown, nCountDownDicID);
		UIManager.ShowUI(MESSAGEBOX_UI_ID, OnOpenOkCancelBox, param);
	}

	#region	Event Handler

	/// <summary>
	/// Runs delExit when set and otherwise falls back to deleCancel; deleCancelParam is never
	/// called here.
	/// </summary>
	public void CloseUIBtnOnClick()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(SOUND_CLOSE_ID);
		UIManager.CloseUI(MESSAGEBOX_UI_ID);
		if (delExit != null)
		{
			delExit();
		}
		else
		{
			if (deleCancel != null)
				deleCancel();
		}
	}

	#endregion
	/// <summary>
	/// Undoes the three subscriptions made in Awake and OnEnable.
	/// </summary>
	public override void Dispose()
	{
		OnDisable(rootObj.name);
		CEventManager.Instance.UnRegisterEvent<string>((EEventType)UIEvent.ENABLE_UI, OnEnable);
		CEventManager.Instance.UnRegisterEvent<string>((EEventType)UIEvent.DISABLE_UI, OnDisable);
	}

	/// <summary>
	/// Static defaults shared by all boxes; the Open* methods and ShowMessageBox overwrite them.
	/// </summary>
	public static string m_OKText = StrDictionary.GetClientDictionaryString("#{1663016}");
	public static string m_CanelText = StrDictionary.GetClientDictionaryString("#{1663017}");
	/// <summary>
	/// Bundles one open request's arguments so they travel as the single param object through
	/// UIManager.ShowUI to an OnOpen* callback.
	/// </summary>
	private class OKCancelInfo
	{
		public string _text;
		public string _title;
		public OnOKClick _delOkClick;
		public OnCancelClick _delCancelClick;
		public OnOKClickParam _delOkClickParam;
		public OnCancelClickParam _delCancelClickParam;
		public OnExitlClick _delExitlClick;
		public NGUIText.Alignment _textType;
		/// <summary>
		/// -1 by default, which means no countdown.
		/// </summary>
		public float _fCountDown;
		public int _nCountDownDicID;
		public string okText;
		public string canelText;
		public object _OkParam;
		public object _CancleParam;
		public string _itemStr;
		public List<CItem> _lstItem;
        public int _nLayer;
		public string _strOption;
		public bool _IsEnabel=false;
		public OKCancelInfo(string text, string title = null, OnOKClick funcOKClicked = null,
		OnCancelClick funcCancelClicked = null, 
			NGUIText.Alignment textType = NGUIText.Alignment.Left,
			float fCountDown = -1, int nCountDownDicID = -1, 
			string okText = null, 
			string cancelText = null, 
			OnExitlClick funcExitlClick=null,
			OnOKClickParam funcOKClickedParam=null,
			object OKParam=null,
			OnCancelClickParam funcCancleClickedParam=null,
			object CancleParam=null,
			string itemStr=null,
			List<CItem> lstItems=null,int nLayer=-1,
			string strOption=null,bool IsEnabel=false)
		{
			_text = text;
			_title = title;
			_delOkClick = funcOKClicked;
			_delCancelClick = funcCancelClicked;
			_delExitlClick = funcExitlClick;
			_textType = textType;
			_fCountDown = fCountDown;
			_nCountDownDicID = nCountDownDicID;
			this.okText = okText;
			this.canelText = cancelText;
			_delOkClickParam = funcOKClickedParam;
			_delCancelClickParam = funcCancleClickedParam;
			_OkParam = OKParam;
			_CancleParam = CancleParam;
			_itemStr = itemStr;
			_lstItem = lstItems;
            _nLayer = nLayer;
			_strOption = strOption;
			_IsEnabel=IsEnabel;
		}
	}

	/// <summary>
	/// Carries OpenWaitBox's arguments to OnOpenWaitBox.
	/// </summary>
	private class WaitBoxInfo
	{
		public string _title;
		public string _text;
		public float _duration;
		public float _delay;
		public NGUIText.Alignment _textType;
		public OnWaitTimeOut _delWaitTimeOut;

		public WaitBoxInfo(string text, string title, float duration, float delay, OnWaitTimeOut delWaitTimeOutFun, NGUIText.Alignment textType)
		{
			_text = text;
			_title = title;
			_duration = duration;
			_delay = delay;
			_delWaitTimeOut = delWaitTimeOutFun;
			_textType = textType;
		}
	}
}

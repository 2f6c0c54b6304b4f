/*
 * Shows a timed progress bar driven entirely by events. OnSetProgressBarDelegate stores the init,
 * break and finish callbacks, OnInitProgressBar starts a run and shows the bar, and
 * OnBreakProgressBar or OnFinishProgressBar ends it. While a run is active, Update advances the
 * slider each frame. Either ending clears the main player's IsSkillProgressing flag, calls its
 * matching callback, hides the bar and drops all three callbacks. The callbacks must therefore be
 * set again before each run, and before its init, for ProgressInit to fire.
 */
using UnityEngine;
using ixlavo.hotfix;

public class ProgressBarLogic : ComponentBase
{
	public delegate void ProgressDelegate();

	public GameObject root;

	public UISlider progesSlider;

	public UISprite m_SpriteIcon;

	public UILabel label;

	/// <summary>
	/// -1 means no run is active, and Update does nothing while it holds this value.
	/// </summary>
	private float m_fTotalTime = -1f;

	private ProgressBarLogic.ProgressDelegate m_ProgressInitDelegate;

	private ProgressBarLogic.ProgressDelegate m_ProgressOverDelegate;

	private ProgressBarLogic.ProgressDelegate m_ProgressBreakDelegate;

	/// <summary>
	/// Seconds elapsed in the current run. CleanUp resets it to 0.
	/// </summary>
	private float m_fNowProTime;

	private ProgressBarLogic.ProgressDelegate ProgressOver
	{
		get
		{
			return this.m_ProgressOverDelegate;
		}
		set
		{
			this.m_ProgressOverDelegate = value;
		}
	}

	private ProgressBarLogic.ProgressDelegate ProgressBreak
	{
		get
		{
			return this.m_ProgressBreakDelegate;
		}
		set
		{
			this.m_ProgressBreakDelegate = value;
		}
	}

	private ProgressBarLogic.ProgressDelegate ProgressInit
	{
		get
		{
			return this.m_ProgressInitDelegate;
		}
		set
		{
			this.m_ProgressInitDelegate = value;
		}
	}

	/// <summary>
	/// The bar starts hidden. The four handlers registered here are removed in Dispose.
	/// </summary>
	public override void Awake()
	{
		AttributeList attrList = this.GetAttrList();
		this.root = attrList.m_lstGameObj[0];
		this.progesSlider = attrList.m_lstGameObj[1].GetComponent<UISlider>();
		this.m_SpriteIcon = attrList.m_lstGameObj[2].GetComponent<UISprite>();
		this.label = attrList.m_lstGameObj[3].GetComponent<UILabel>();
		this.root.SetActive(false);
		CEventManager.Instance.RegisterEvent<int, string, string>(EEventType.OnInitProgressBar, new MyEventHandler<int, string, string>(this.InitProgressBar));
		CEventManager.Instance.RegisterEvent(EEventType.OnBreakProgressBar, new MyEventHandler(this.BreakProgressBar));
		CEventManager.Instance.RegisterEvent(EEventType.OnFinishProgressBar, new MyEventHandler(this.FinishProgressBar));
		CEventManager.Instance.RegisterEvent<ProgressBarLogic.ProgressDelegate, ProgressBarLogic.ProgressDelegate, ProgressBarLogic.ProgressDelegate>(EEventType.OnSetProgressBarDelegate, new MyEventHandler<ProgressBarLogic.ProgressDelegate, ProgressBarLogic.ProgressDelegate, ProgressBarLogic.ProgressDelegate>(this.SetProgressBarDelegate));
	}

	public override void Dispose()
	{
		CEventManager.Instance.UnRegisterEvent<int, string, string>(EEventType.OnInitProgressBar, new MyEventHandler<int, string, string>(this.InitProgressBar));
		CEventManager.Instance.UnRegisterEvent(EEventType.OnBreakProgressBar, new MyEventHandler(this.BreakProgressBar));
		CEventManager.Instance.UnRegisterEvent(EEventType.OnFinishProgressBar, new MyEventHandler(this.FinishProgressBar));
		CEventManager.Instance.UnRegisterEvent<ProgressBarLogic.ProgressDelegate, ProgressBarLogic.ProgressDelegate, ProgressBarLogic.ProgressDelegate>(EEventType.OnSetProgressBarDelegate, new MyEventHandler<ProgressBarLogic.ProgressDelegate, ProgressBarLogic.ProgressDelegate, ProgressBarLogic.ProgressDelegate>(this.SetProgressBarDelegate));
	}

	public override void Update()
	{
		// The slider shows elapsed time over total time, capped at 1. With a total of 2 seconds it
		// reads 0.75 after 1.5 seconds and 1 after 3 seconds. Reaching 1 does not end the run;
		// only the break or finish event does.
		if (this.m_fTotalTime != -1f)
		{
			this.m_fNowProTime += Time.deltaTime;
			this.progesSlider.value = ((this.m_fNowProTime / this.m_fTotalTime > 1f) ? 1f : (this.m_fNowProTime / this.m_fTotalTime));
		}
	}

	/// <summary>
	/// delayTime is in milliseconds: 1500 gives 1.5 seconds. CleanUp runs first, so a new init
	/// during a run restarts from zero while keeping the stored callbacks.
	/// </summary>
	private void InitProgressBar(int delayTime, string text, string icon)
	{
		this.CleanUp();
		this.m_fTotalTime = (float)delayTime / 1000f;
		this.label.text = text;
		this.m_SpriteIcon.spriteName = icon;
		this.root.SetActive(true);
		if (this.ProgressInit != null)
		{
			this.ProgressInit();
		}
	}

	private void SetProgressBarDelegate(ProgressBarLogic.ProgressDelegate initDel, ProgressBarLogic.ProgressDelegate breakDel, ProgressBarLogic.ProgressDelegate overDelegate)
	{
		this.ProgressBreak = breakDel;
		this.ProgressOver = overDelegate;
		this.ProgressInit = initDel;
	}

	/// <summary>
	/// The break callback runs before the state is reset. A client dictionary message is then shown
	/// as a single tip.
	/// </summary>
	private void BreakProgressBar()
	{
		Singleton<ObjManager>.Instance.MainPlayer.IsSkillProgressing = false;
		if (this.ProgressBreak != null)
		{
			this.ProgressBreak();
		}
		this.CleanUp();
		this.OnFinish();
		CEventManager.Instance.FireEvent<string>(EEventType.OnSingleMessageTip, Utils.GetClientDictionaryString_WithNameSex("#{11408}", new object[0]));
	}

	private void FinishProgressBar()
	{
		Singleton<ObjManager>.Instance.MainPlayer.IsSkillProgressing = false;
		if (this.ProgressOver != null)
		{
			this.ProgressOver();
		}
		this.CleanUp();
		this.OnFinish();
	}

	private void CleanUp()
	{
		this.m_fTotalTime = -1f;
		this.label.text = "";
		this.m_fNowProTime = 0f;
	}

	/// <summary>
	/// Clears all three callbacks, so a later run without a new OnSetProgressBarDelegate calls none
	/// of them.
	/// </summary>
	private void OnFinish()
	{
		this.root.SetActive(false);
		this.ProgressOver = null;
		this.ProgressBreak = null;
		this.ProgressInit = null;
	}
}

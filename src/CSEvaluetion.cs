/*
 * Shows a copy scene's grade, read as an index 0 to 4 from PlayerDataPool.CopySceneEvaluetion into
 * the S-to-D sprite names, along with a per-second countdown, a reward percentage and stage tips.
 * Awake binds the UI references by list position and registers handlers, and from then on
 * CEventManager events drive the component. ChangeStage starts a tween chain: group 1 runs, then
 * the other groups, and group 2 finishing calls OnPlayPosition. UpdateInfo starts or finalises the
 * countdown, and UpdateTime ticks it through UpdateCountDownTxt until an end event sets IsEnd.
 * Tab_CopySceneLimit.EvaluationLogic values 1, 2 and 3 switch layout and text.
 */
using UnityEngine;
using System.Collections.Generic;
using Shark;
using System;
using System.Collections;

public class CSEvaluetion : ComponentBase
{
	/// <summary>
	/// Last value handed to UpdateInfo, which passes it to StartCountDown.
	/// </summary>
	private int m_nLeftSeconds;

	/// <summary>
	/// Seconds shown by the countdown. Each tick decrements it, and it can go below zero, which
	/// UpdateCountDownTxt treats as time up.
	/// </summary>
	private int m_counter;

	/// <summary>
	/// Set by either end event so UpdateTime stops decrementing. Only ClearCSEvaluetion sets it
	/// back to false.
	/// </summary>
	private bool IsEnd;

	private UISprite m_valueIcon;

	private UISprite m_value2Icon;

	private UISprite m_value3Icon;

	private UISprite m_value4Icon;

	/// <summary>
	/// Shows the grade one step below the current one (index + 1). It is only updated while the
	/// index is 3 or less.
	/// </summary>
	private UISprite m_TypeOneSprite;

	private GameObject m_TimeOver;

	private GameObject m_TweenPanel;

	private GameObject m_Panel1;

	private TweenPosition PositionTween;

	private GameObject m_EndPanel;

	private GameObject m_TypeOnePanel;

	private GameObject m_CopyScenePanel;

	private GameObject m_LeftEffect;

	private GameObject m_BoxEff;

	private GameObject m_BoxReward;

	private UILabel m_TipLabe;

	private UILabel m_Txt4;

	private UILabel m_stageLable;

	private UILabel m_TypeOneLabel;

	private UILabel m_PerReward;

	/// <summary>
	/// Reward percentage per grade index, parallel to Evalue. Index 0 (S) gives "150%" and index 4
	/// (D) gives "70%".
	/// </summary>
	private int[] EvaluePer = new int[]
	{
		150,
		120,
		100,
		80,
		70
	};

	/// <summary>
	/// Sprite names per grade index. Every grade lookup in this class indexes this array with
	/// CopySceneEvaluetion.
	/// </summary>
	private string[] Evalue = new string[]
	{
		"S",
		"A",
		"B",
		"C",
		"D"
	};

	/// <summary>
	/// Dictionary ids for the grade text, used when EvaluationLogic isn't 2.
	/// </summary>
	private int[] EvalueTxt = new int[]
	{
		24024,
		24025,
		24026,
		24027,
		24028
	};

	/// <summary>
	/// Grade text ids used instead of EvalueTxt when EvaluationLogic is 2.
	/// </summary>
	private int[] EvalueTxtLogic = new int[]
	{
		24049,
		24050,
		24050,
		24050,
		24050
	};

	/// <summary>
	/// Indexed by CopySceneStage - 1 in CloseUI. It holds four entries, so stages 1 to 4 map onto
	/// it.
	/// </summary>
	private int[] EvalueTips = new int[]
	{
		97011,
		97011,
		97011,
		97012
	};

	/// <summary>
	/// Effect group names created by this panel, kept without duplicates so they can all be removed
	/// together.
	/// </summary>
	private List<string> effectList = new List<string>();

	/// <summary>
	/// Binds fields by their position in the AttributeList lists on rootTransform, so reordering
	/// those lists in the prefab changes which object each field receives.
	/// </summary>
	public void InitInspector()
	{
		List<GameObject> objList = this.rootTransform.GetComponent<AttributeList>().m_lstGameObj;
		this.m_TimeOver = objList[0];
		this.m_TweenPanel = objList[1];
		this.m_Panel1 = objList[2];
		this.PositionTween = objList[3].GetComponent<TweenPosition>();
		this.m_EndPanel = objList[4];
		this.m_TypeOnePanel = objList[5];
		this.m_CopyScenePanel = objList[6];
		this.m_LeftEffect = objList[7];
		this.m_BoxEff = objList[8];
		this.m_BoxReward = objList[9];
		List<UISprite> sprites = this.rootTransform.GetComponent<AttributeList>().m_lstSprite;
		this.m_valueIcon = sprites[0];
		this.m_value2Icon = sprites[1];
		this.m_value3Icon = sprites[2];
		this.m_value4Icon = sprites[3];
		this.m_TypeOneSprite = sprites[4];
		List<UILabel> labels = this.rootTransform.GetComponent<AttributeList>().m_lstLabel;
		this.m_TipLabe = labels[0];
		this.m_Txt4 = labels[1];
		this.m_stageLable = labels[2];
		this.m_TypeOneLabel = labels[3];
		this.m_PerReward = labels[4];
		List<UIButton> buttons = this.rootTransform.GetComponent<AttributeList>().m_lstUIButton;
		// A group 1 tween finishing calls OnplayPosition1, which plays the other groups, and a
		// group 2 tween finishing calls OnPlayPosition. Every matching tween gets the callback, so
		// each group 1 tween that finishes restarts the others.
		foreach (UITweener uitweener in this.m_TweenPanel.transform.GetComponentsInChildren<UITweener>())
		{
			if (uitweener.tweenGroup == 1)
			{
				uitweener.onFinished.Add(new EventDelegate(new EventDelegate.Callback(this.OnplayPosition1)));
			}
			else if (uitweener.tweenGroup == 2)
			{
				uitweener.onFinished.Add(new EventDelegate(new EventDelegate.Callback(this.OnPlayPosition)));
			}
		}
		this.CheckAndAddComp<ShiLianBoxTips>(this.m_BoxReward, true, null);
	}

	/// <summary>
	/// OnDisable's effect cleanup reads effectList, not these fields, so it still works after they
	/// are nulled. Afterwards the null check on m_BoxReward makes ClearCSEvaluetion return at once.
	/// </summary>
	public override void Dispose()
	{
		this.m_valueIcon = null;
		this.m_value2Icon = null;
		this.m_value3Icon = null;
		this.m_value4Icon = null;
		this.m_TypeOneSprite = null;
		this.m_TimeOver = null;
		this.m_TweenPanel = null;
		this.m_Panel1 = null;
		this.PositionTween = null;
		this.m_EndPanel = null;
		this.m_TypeOnePanel = null;
		this.m_CopyScenePanel = null;
		this.m_LeftEffect = null;
		this.m_BoxEff = null;
		this.m_BoxReward = null;
		this.m_TipLabe = null;
		this.m_Txt4 = null;
		this.m_stageLable = null;
		this.m_TypeOneLabel = null;
		this.m_PerReward = null;
		this.OnDisable();
	}

	public override void Awake()
	{
		this.InitInspector();
		// The 0 to 4 check guards the array lookups. Out of range, only the handlers get
		// registered.
		if (GameManager.gameManager.PlayerDataPool.CopySceneEvaluetion >= 0 && GameManager.gameManager.PlayerDataPool.CopySceneEvaluetion <= 4)
		{
			this.m_value4Icon.spriteName = this.Evalue[GameManager.gameManager.PlayerDataPool.CopySceneEvaluetion];
			int copySceneId = GameManager.gameManager.PlayerDataPool.CopySceneId;
			Tab_CopySceneLimit dataById = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(copySceneId);
			if (dataById == null)
			{
				// A missing table row still registers the handlers before returning, so both paths
				// end with the events wired.
				this.OnEnable();
				return;
			}
			if (dataById.EvaluationLogic == 2)
			{
				this.m_Txt4.text = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{" + this.EvalueTxtLogic[GameManager.gameManager.PlayerDataPool.CopySceneEvaluetion].ToString() + "}");
			}
			else
			{
				this.m_Txt4.text = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{" + this.EvalueTxt[GameManager.gameManager.PlayerDataPool.CopySceneEvaluetion].ToString() + "}");
			}
		}
		this.OnEnable();
	}

	/// <summary>
	/// Each event registered here is unregistered in OnDisable, so a new event handler needs an
	/// entry in both methods.
	/// </summary>
	private void OnEnable()
	{
		CEventManager.Instance.RegisterEvent<int>(EEventType.ET_OnCSEvaluetionChanged, new MyEventHandler<int>(this.UpdateInfo));
		CEventManager.Instance.RegisterEvent(EEventType.ET_OnCSEvaluetionEnd, new MyEventHandler(this.EndEvaluetion));
		CEventManager.Instance.RegisterEvent(EEventType.ET_OnCSEvaluetionEnd2, new MyEventHandler(this.EndForRewardBox));
		CEventManager.Instance.RegisterEvent(EEventType.ET_OnOpenEvaluetionTips, new MyEventHandler(this.EvaluetionTips));
		CEventManager.Instance.RegisterEvent(EEventType.ET_ChangeStage, new MyEventHandler(this.ChangeStage));
		CEventManager.Instance.RegisterEvent(EEventType.ET_OnCSEvaluetionFinish, new MyEventHandler(this.ClearCSEvaluetion));
		CEventManager.Instance.RegisterEvent(EEventType.COPYSCENE_PASS, new MyEventHandler(this.CloseCSevaluetion));
		CEventManager.Instance.RegisterEvent(EEventType.ET_OnCSEvaluetionInfoSimpleUpdate, new MyEventHandler(this.CopySceneFinish));
	}

	private void OnDisable()
	{
		CEventManager.Instance.UnRegisterEvent<int>(EEventType.ET_OnCSEvaluetionChanged, new MyEventHandler<int>(this.UpdateInfo));
		CEventManager.Instance.UnRegisterEvent(EEventType.ET_OnCSEvaluetionEnd, new MyEventHandler(this.EndEvaluetion));
		CEventManager.Instance.UnRegisterEvent(EEventType.ET_OnCSEvaluetionEnd2, new MyEventHandler(this.EndForRewardBox));
		CEventManager.Instance.UnRegisterEvent(EEventType.ET_OnOpenEvaluetionTips, new MyEventHandler(this.EvaluetionTips));
		CEventManager.Instance.UnRegisterEvent(EEventType.ET_ChangeStage, new MyEventHandler(this.ChangeStage));
		CEventManager.Instance.UnRegisterEvent(EEventType.ET_OnCSEvaluetionFinish, new MyEventHandler(this.ClearCSEvaluetion));
		CEventManager.Instance.UnRegisterEvent(EEventType.COPYSCENE_PASS, new MyEventHandler(this.CloseCSevaluetion));
		CEventManager.Instance.UnRegisterEvent(EEventType.ET_OnCSEvaluetionInfoSimpleUpdate, new MyEventHandler(this.CopySceneFinish));
		this.DeleteEffectByGroupName();
	}

	/// <summary>
	/// Runs every frame. It keeps Panel1 off-screen at x = -2000 while the copy-scene panel is
	/// hidden and puts it at (-356, -28) while it is shown, overriding any other position given to
	/// Panel1.
	/// </summary>
	public override void Update()
	{
		if (!this.m_CopyScenePanel.activeSelf)
		{
			this.m_Panel1.transform.localPosition = new Vector3(-2000f, 0f, 0f);
		}
		else
		{
			this.m_Panel1.transform.localPosition = new Vector3(-356f, -28f, 0f);
		}
	}

	/// <summary>
	/// Handles ET_OnCSEvaluetionInfoSimpleUpdate by hiding the reward box and destroying the effect
	/// children under m_BoxEff.
	/// </summary>
	public void CopySceneFinish()
	{
		if (this.m_BoxReward.activeSelf)
		{
			this.m_BoxReward.gameObject.SetActive(false);
			NGUITools.DestroyChildren(this.m_BoxEff.transform);
		}
	}

	/// <summary>
	/// Handles ET_OnCSEvaluetionFinish by returning the panel to its starting layout and showing
	/// the current grade again.
	/// </summary>
	public void ClearCSEvaluetion()
	{
		if (this.m_BoxReward == null)
		{
			return;
		}
		this.IsEnd = false;
		this.m_BoxReward.gameObject.SetActive(false);
		NGUITools.DestroyChildren(this.m_BoxEff.transform);
		// Removing the named timer stops UpdateTime, which otherwise keeps firing after IsEnd is
		// cleared.
		base.RemoveTimer("CSEvaluetionUpdateTime");
		NGUITools.DestroyChildren(this.m_LeftEffect.transform);
		this.DeleteEffectByGroupName();
		this.m_Panel1.SetActive(false);
		this.m_EndPanel.SetActive(false);
		this.m_TimeOver.SetActive(false);
		this.m_TipLabe.gameObject.SetActive(true);
		this.m_TypeOnePanel.gameObject.SetActive(false);
		if (GameManager.gameManager.PlayerDataPool.CopySceneEvaluetion >= 0 && GameManager.gameManager.PlayerDataPool.CopySceneEvaluetion < 5)
		{
			this.m_valueIcon.spriteName = this.Evalue[GameManager.gameManager.PlayerDataPool.CopySceneEvaluetion];
			this.m_PerReward.text = this.EvaluePer[GameManager.gameManager.PlayerDataPool.CopySceneEvaluetion].ToString() + "%" + StrDictionary.GetClientDictionaryString("#{1671027}");
			this.m_value2Icon.spriteName = this.Evalue[GameManager.gameManager.PlayerDataPool.CopySceneEvaluetion];
			this.m_value3Icon.spriteName = this.Evalue[GameManager.gameManager.PlayerDataPool.CopySceneEvaluetion];
			// Index 4 (D) has no lower grade, so the index + 1 lookup only runs for 0 to 3. For
			// example, grade B (2) shows "C".
			if (GameManager.gameManager.PlayerDataPool.CopySceneEvaluetion <= 3)
			{
				this.m_TypeOneSprite.spriteName = this.Evalue[GameManager.gameManager.PlayerDataPool.CopySceneEvaluetion + 1];
			}
		}
	}

	/// <summary>
	/// Handles COPYSCENE_PASS by swapping the grade display for the reward box.
	/// </summary>
	public void CloseCSevaluetion()
	{
		this.m_BoxReward.SetActive(true);
		this.m_TweenPanel.SetActive(false);
		this.m_Panel1.SetActive(false);
	}

	/// <summary>
	/// Removes every recorded group from EffectManager, then empties the list so a later call
	/// removes nothing twice.
	/// </summary>
	public void DeleteEffectByGroupName()
	{
		for (int i = 0; i < this.effectList.Count; i++)
		{
			EffectManager.Instance.RemoveByGroupName(this.effectList[i]);
		}
		this.effectList.Clear();
	}

	public void AddEffectByGroupName(string name)
	{
		if (!this.effectList.Contains(name))
		{
			this.effectList.Add(name);
		}
	}

	/// <summary>
	/// Each call creates another effect under m_LeftEffect. The group name is recorded so OnDisable
	/// and ClearCSEvaluetion can remove it.
	/// </summary>
	public void SetLeftEffect()
	{
		EffectManager.Instance.CreateEffect("UIEffect/BG_UI_fubenpingjia_01", this.m_LeftEffect, 0, "BG_UI_fubenpingjia_01", -1, null);
		this.AddEffectByGroupName("BG_UI_fubenpingjia_01");
	}

	/// <summary>
	/// Last step of the tween chain. It reveals Panel1 with its effect and hides the tween panel.
	/// </summary>
	public void OnPlayPosition()
	{
		this.m_Panel1.SetActive(true);
		this.SetLeftEffect();
		this.m_TweenPanel.SetActive(false);
		// With the copy-scene panel hidden, fires the toggle event with false.
		if (!this.m_CopyScenePanel.activeSelf)
		{
			CEventManager.Instance.FireEvent<bool>(EEventType.ET_OnCopyScenePanelToggle, false);
		}
	}

	/// <summary>
	/// Called when a group 1 tween finishes. It rewinds and replays every tween outside group 1,
	/// including group 2, whose finish calls OnPlayPosition.
	/// </summary>
	public void OnplayPosition1()
	{
		foreach (UITweener uitweener in this.m_TweenPanel.transform.GetComponentsInChildren<UITweener>())
		{
			if (uitweener.tweenGroup != 1)
			{
				uitweener.ResetToBeginning();
				uitweener.PlayForward();
			}
		}
	}

	private void EvaluetionTips()
	{
		// The coroutine runs on StartCoroutineManager rather than on this component.
		StartCoroutineManager.inst.StartCoroutine(this.CloseUI());
	}

	/// <summary>
	/// Shows the stage tip for three seconds. The index is CopySceneStage - 1 and the text argument
	/// is that index + 2: at stage 1 it uses EvalueTips[0] with "2".
	/// </summary>
	public IEnumerator CloseUI()
	{
		int stageIndex = GameManager.gameManager.PlayerDataPool.CopySceneStage - 1;
		this.m_stageLable.text = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{" + this.EvalueTips[stageIndex].ToString() + "}", new object[]
		{
			(stageIndex + 2).ToString()
		});
		this.m_stageLable.gameObject.SetActive(true);
		yield return new WaitForSeconds(3f);
		this.m_stageLable.gameObject.SetActive(false);
	}

	/// <summary>
	/// Refreshes every grade display, then plays the group 1 tweens to start the chain. The grade
	/// index is used directly here, so it must already be 0 to 4.
	/// </summary>
	private void ChangeStage()
	{
		int copySceneId = GameManager.gameManager.PlayerDataPool.CopySceneId;
		Tab_CopySceneLimit dataById = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(copySceneId);
		if (dataById == null)
		{
			return;
		}
		this.m_TweenPanel.SetActive(true);
		this.m_valueIcon.spriteName = this.Evalue[GameManager.gameManager.PlayerDataPool.CopySceneEvaluetion];
		this.m_PerReward.text = this.EvaluePer[GameManager.gameManager.PlayerDataPool.CopySceneEvaluetion].ToString() + "%" + StrDictionary.GetClientDictionaryString("#{1671027}");
		this.m_value2Icon.spriteName = this.Evalue[GameManager.gameManager.PlayerDataPool.CopySceneEvaluetion];
		this.m_value3Icon.spriteName = this.Evalue[GameManager.gameManager.PlayerDataPool.CopySceneEvaluetion];
		if (GameManager.gameManager.PlayerDataPool.CopySceneEvaluetion <= 3)
		{
			this.m_TypeOneSprite.spriteName = this.Evalue[GameManager.gameManager.PlayerDataPool.CopySceneEvaluetion + 1];
		}
		this.m_TweenPanel.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
		if (dataById.EvaluationLogic == 2)
		{
			this.m_Txt4.text = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{" + this.EvalueTxtLogic[GameManager.gameManager.PlayerDataPool.CopySceneEvaluetion].ToString() + "}");
			// Under logic 2 the percentage set above is cleared, so no reward percentage shows.
			this.m_PerReward.text = null;
		}
		else
		{
			this.m_Txt4.text = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{" + this.EvalueTxt[GameManager.gameManager.PlayerDataPool.CopySceneEvaluetion].ToString() + "}");
		}
		this.m_value4Icon.spriteName = this.Evalue[GameManager.gameManager.PlayerDataPool.CopySceneEvaluetion];
		foreach (UITweener uitweener in this.m_TweenPanel.transform.GetComponentsInChildren<UITweener>())
		{
			if (uitweener.tweenGroup == 1)
			{
				uitweener.ResetToBeginning();
				uitweener.PlayForward();
			}
		}
	}

	/// <summary>
	/// Timer callback, with its argument unused. After IsEnd is set the counter freezes, but only
	/// ClearCSEvaluetion or a new StartCountDown removes the timer.
	/// </summary>
	private void UpdateTime(object o)
	{
		if (!this.IsEnd)
		{
			this.m_counter--;
			this.UpdateCountDownTxt(this.m_counter);
		}
	}

	/// <summary>
	/// Freezes the countdown and shows the end panel in place of the tip and TimeOver.
	/// </summary>
	private void EndEvaluetion()
	{
		this.IsEnd = true;
		this.m_EndPanel.SetActive(true);
		this.m_TimeOver.SetActive(false);
		this.m_TipLabe.gameObject.SetActive(false);
		this.m_TypeOnePanel.SetActive(false);
	}

	/// <summary>
	/// Does what EndEvaluetion does but also hides the end panel and Panel1.
	/// </summary>
	private void EndForRewardBox()
	{
		this.IsEnd = true;
		this.m_EndPanel.SetActive(false);
		this.m_Panel1.SetActive(false);
		this.m_TimeOver.SetActive(false);
		this.m_TipLabe.gameObject.SetActive(false);
		this.m_TypeOnePanel.SetActive(false);
	}

	/// <summary>
	/// A leftSeconds of 0 shows the final grade at once without a countdown. Any other value,
	/// negative included, restarts the countdown from it. Logic 1 swaps the tip label for
	/// TypeOnePanel first.
	/// </summary>
	private void UpdateInfo(int leftSeconds)
	{
		int copySceneId = GameManager.gameManager.PlayerDataPool.CopySceneId;
		Tab_CopySceneLimit dataById = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(copySceneId);
		if (dataById == null)
		{
			return;
		}
		if (dataById.EvaluationLogic == 1)
		{
			this.m_TipLabe.gameObject.SetActive(false);
			this.m_TypeOnePanel.SetActive(true);
		}
		this.m_nLeftSeconds = leftSeconds;
		if (leftSeconds == 0)
		{
			this.m_valueIcon.spriteName = this.Evalue[GameManager.gameManager.PlayerDataPool.CopySceneEvaluetion];
			this.m_PerReward.text = this.EvaluePer[GameManager.gameManager.PlayerDataPool.CopySceneEvaluetion].ToString() + "%" + StrDictionary.GetClientDictionaryString("#{1671027}");
			this.m_value2Icon.spriteName = this.Evalue[GameManager.gameManager.PlayerDataPool.CopySceneEvaluetion];
			this.m_value3Icon.spriteName = this.Evalue[GameManager.gameManager.PlayerDataPool.CopySceneEvaluetion];
			if (GameManager.gameManager.PlayerDataPool.CopySceneEvaluetion <= 3)
			{
				this.m_TypeOneSprite.spriteName = this.Evalue[GameManager.gameManager.PlayerDataPool.CopySceneEvaluetion + 1];
			}
			if (dataById.EvaluationLogic == 2)
			{
				this.m_TipLabe.text = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{24031}", new object[]
				{
					"A"
				});
				this.m_PerReward.text = null;
			}
			else
			{
				this.m_TipLabe.text = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{24030}");
			}
		}
		else
		{
			this.StartCountDown(this.m_nLeftSeconds);
		}
	}

	/// <summary>
	/// Removing the named timer first keeps a single ticking timer when a stage restarts the
	/// countdown.
	/// </summary>
	private void StartCountDown(int leftSeconds)
	{
		base.RemoveTimer("CSEvaluetionUpdateTime");
		base.CreateAndAddTimer(0f, 1f, -1, false, "CSEvaluetionUpdateTime", new Timer.ProcessOnceCallBack(this.UpdateTime), null, null, null);
		this.m_counter = leftSeconds;
		// Draws the starting value at once instead of waiting for the first tick.
		this.UpdateCountDownTxt(this.m_counter);
	}

	/// <summary>
	/// Redraws for RemainTime. Grade 4 always ends with TimeOver shown. For other grades it writes
	/// mm:ss while RemainTime is 0 or more, and shows the final grade once it goes negative.
	/// </summary>
	private void UpdateCountDownTxt(int RemainTime)
	{
		// The stage shown to the player is CopySceneStage + 1.
		int copySceneStage = GameManager.gameManager.PlayerDataPool.CopySceneStage + 1;
		int copySceneId = GameManager.gameManager.PlayerDataPool.CopySceneId;
		Tab_CopySceneLimit dataById = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(copySceneId);
		if (dataById == null)
		{
			return;
		}
		int copySceneEvaluetion = GameManager.gameManager.PlayerDataPool.CopySceneEvaluetion;
		// With logic 3, a displayed stage of 5 and grade 4, TimeOver replaces the tip even before
		// time runs out.
		if (dataById.EvaluationLogic == 3 && copySceneStage == 5 && copySceneEvaluetion == 4)
		{
			this.m_TipLabe.gameObject.SetActive(false);
			this.m_TypeOnePanel.SetActive(false);
			this.m_TimeOver.SetActive(true);
			this.m_EndPanel.SetActive(false);
		}
		else if (RemainTime < 0 && copySceneEvaluetion == 4)
		{
			this.m_TipLabe.gameObject.SetActive(false);
			this.m_TypeOnePanel.SetActive(false);
			this.m_TimeOver.SetActive(true);
			this.m_EndPanel.SetActive(false);
		}
		else
		{
			this.m_TimeOver.SetActive(false);
		}
		// Grade 4 always returns here, so the formatting and final-grade branches below only run
		// for grades 0 to 3.
		if (copySceneEvaluetion == 4)
		{
			this.m_TypeOnePanel.SetActive(false);
			this.m_TimeOver.SetActive(true);
			return;
		}
		if (RemainTime >= 0)
		{
			string timeText = null;
			string separator = string.Empty;
			// Minutes and seconds are padded to two digits: 125 gives 2 and 5, hence "02:05",
			// while 754 gives "12:34".
			int minutes = RemainTime / 60;
			if (RemainTime % 60 < 10)
			{
				separator = ":0";
			}
			else
			{
				separator = ":";
			}
			if (minutes >= 10)
			{
				// timeText is still null here, and string.Concat treats a null element as empty.
				timeText = string.Concat(new object[]
				{
					timeText,
					minutes,
					separator,
					RemainTime % 60
				});
			}
			else
			{
				timeText = string.Concat(new object[]
				{
					timeText,
					"0",
					minutes,
					separator,
					RemainTime % 60
				});
			}
			this.m_TipLabe.text = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{24029}", new object[]
			{
				timeText,
				copySceneStage
			});
			// Logic 1 shows the time on TypeOneLabel with the next lower grade sprite, in place of
			// the tip label.
			if (dataById.EvaluationLogic == 1)
			{
				this.m_TipLabe.gameObject.SetActive(false);
				this.m_TypeOneLabel.text = timeText + StrDictionary.GetClientDictionaryString("#{1671028}");
				if (GameManager.gameManager.PlayerDataPool.CopySceneEvaluetion <= 3)
				{
					this.m_TypeOneSprite.spriteName = this.Evalue[GameManager.gameManager.PlayerDataPool.CopySceneEvaluetion + 1];
				}
			}
		}
		else
		{
			// Time is up: the final grade, percentage and tip are shown as in UpdateInfo's zero
			// case.
			this.m_valueIcon.spriteName = this.Evalue[GameManager.gameManager.PlayerDataPool.CopySceneEvaluetion];
			this.m_PerReward.text = this.EvaluePer[GameManager.gameManager.PlayerDataPool.CopySceneEvaluetion].ToString() + "%" + StrDictionary.GetClientDictionaryString("#{1671027}");
			if (GameManager.gameManager.PlayerDataPool.CopySceneEvaluetion <= 3)
			{
				this.m_TypeOneSprite.spriteName = this.Evalue[GameManager.gameManager.PlayerDataPool.CopySceneEvaluetion + 1];
			}
			this.m_value2Icon.spriteName = this.Evalue[GameManager.gameManager.PlayerDataPool.CopySceneEvaluetion];
			this.m_value3Icon.spriteName = this.Evalue[GameManager.gameManager.PlayerDataPool.CopySceneEvaluetion];
			if (dataById.EvaluationLogic == 2)
			{
				this.m_TipLabe.text = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{24031}", new object[]
				{
					"A"
				});
				this.m_PerReward.text = null;
			}
			else
			{
				this.m_TipLabe.text = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{24030}");
			}
		}
	}
}

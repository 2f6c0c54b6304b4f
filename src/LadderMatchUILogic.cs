/*
 * Drives the ladder solo-match panel: the player's own card, the rank bar, the daily attempt
 * counter, the opponent card and the match, buy-attempt, mission, rank and help buttons. Awake
 * binds widgets from the AttributeList, registers name-filtered enable and disable events, and
 * calls Start, which spawns the VS effects and fills the panel. While the panel is shown, events
 * for target data, mission updates, room give-up and match timeout redraw parts of it. InitCount
 * and MatchBtnOnClick decode remaining attempts the same way, from three packed mission values.
 * The matching state is shared through GameManager.IsLadderMatch, and while a match is pending a
 * looping tween cycles sprite names on the search effect.
 */
using System.Collections;
using System.Collections.Generic;
using Shark;
using ixlavo.hotfix;
using UnityEngine;

public class LadderMatchUILogic : ComponentBase
{
	private UISprite m_MyTexture;

	private UILabel m_TotalCount;

	private UILabel m_WinRate;

	private UILabel m_WinCount;

	private UILabel m_MyServerName;

	private UILabel m_MyName;

	private UILabel m_MyLevel;

	private GameObject m_MyDianFenObj;

	private UILabel m_JoinCountLimit;

	private UISprite m_TargetTexture;

	private UILabel m_TargetServerName;

	private UILabel m_TargetName;

	private UILabel m_TargetLevel;

	private GameObject m_TargetDianFenObj;

	private UISprite m_RankBg;

	private UISprite m_RankBg2;

	private UISprite m_BarIcon;

	private UILabel m_RankName;

	private UILabel m_RankJiFen;

	private GameObject m_EffectRoot;

	private UISprite m_EffectTexture;

	private TweenPosition m_TweenPosition;

	private TweenAlpha m_TweenAlpha;

	private GameObject m_EffectRoot1;

	private GameObject m_EffectRoot2;

	private GameObject m_Effect1;

	private GameObject m_Effect2;

	private GameObject m_MatchBtn;

	private GameObject m_MatchingBtn;

	private GameObject m_MissionRedPoint;

	/// <summary>
	/// Position in the search-effect sprite cycle; OnTweenEnd advances it and OnEnable resets it to
	/// 0.
	/// </summary>
	private int m_nTextureIndex;

	/// <summary>
	/// Two parallel four-entry name arrays; the second one is also used for the player's and the
	/// opponent's portraits, indexed from their job ids.
	/// </summary>
	private string[] m_TextureBgNames;

	private string[] m_TargetTextureBgNames;

	private const string LADDER_TEXTURE_PATH = "Texture/Ladder/";

	private float m_FixedTime;

	private GC_DispatchEventList.GC_SearchFriend_Ret.SMDLadderData LadderData => GameManager.gameManager.PlayerDataPool.LadderData;

	private void InitInspector()
	{
		m_nTextureIndex = 0;
		m_TextureBgNames = new string[4] { "Ladder_Role_1_Bg", "Ladder_Role_2_Bg", "Ladder_Role_3_Bg", "Ladder_Role_4_Bg" };
		m_TargetTextureBgNames = new string[4] { "Ladder_Role_1", "Ladder_Role_2", "Ladder_Role_3", "Ladder_Role_4" };
		m_FixedTime = 0f;
		// Widgets are taken by fixed position, so the prefab's AttributeList must keep this order
		// for indexes 0 to 29.
		AttributeList attributeList = rootObj.GetComponent<AttributeList>();
		List<GameObject> lstGameObj = attributeList.m_lstGameObj;
		m_MyTexture = lstGameObj[0].GetComponent<UISprite>();
		m_TotalCount = lstGameObj[1].GetComponent<UILabel>();
		m_WinRate = lstGameObj[2].GetComponent<UILabel>();
		m_WinCount = lstGameObj[3].GetComponent<UILabel>();
		m_MyServerName = lstGameObj[4].GetComponent<UILabel>();
		m_MyName = lstGameObj[5].GetComponent<UILabel>();
		m_MyLevel = lstGameObj[6].GetComponent<UILabel>();
		m_MyDianFenObj = lstGameObj[7];
		m_JoinCountLimit = lstGameObj[8].GetComponent<UILabel>();
		m_TargetTexture = lstGameObj[9].GetComponent<UISprite>();
		m_TargetServerName = lstGameObj[10].GetComponent<UILabel>();
		m_TargetName = lstGameObj[11].GetComponent<UILabel>();
		m_TargetLevel = lstGameObj[12].GetComponent<UILabel>();
		m_TargetDianFenObj = lstGameObj[13];
		m_RankBg = lstGameObj[14].GetComponent<UISprite>();
		m_RankBg2 = lstGameObj[15].GetComponent<UISprite>();
		m_BarIcon = lstGameObj[16].GetComponent<UISprite>();
		m_RankName = lstGameObj[17].GetComponent<UILabel>();
		m_RankJiFen = lstGameObj[18].GetComponent<UILabel>();
		m_EffectRoot = lstGameObj[19];
		m_EffectTexture = lstGameObj[20].GetComponent<UISprite>();
		m_TweenPosition = lstGameObj[21].GetComponent<TweenPosition>();
		// The alpha tween's finish callback, OnTweenEnd, replays both tweens, so once started they
		// keep looping.
		m_TweenAlpha = lstGameObj[22].GetComponent<TweenAlpha>();
		((UITweener)m_TweenAlpha).onFinished.Add(new EventDelegate(OnTweenEnd));
		m_EffectRoot1 = lstGameObj[23];
		m_EffectRoot2 = lstGameObj[24];
		m_Effect1 = lstGameObj[25];
		m_Effect2 = lstGameObj[26];
		m_MatchBtn = lstGameObj[27];
		m_MatchingBtn = lstGameObj[28];
		m_MissionRedPoint = lstGameObj[29];
		List<UIButton> lstUIButton = attributeList.m_lstUIButton;
		lstUIButton[0].onClick.Add(new EventDelegate(HelpBtnOnClick));
		lstUIButton[1].onClick.Add(new EventDelegate(MissionBtnOnClick));
		lstUIButton[2].onClick.Add(new EventDelegate(RankBtnOnClcik));
		// The match button's click is wired through its own GameObject reference, not through the
		// button list.
		m_MatchBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(MatchBtnOnClick));
		lstUIButton[4].onClick.Add(new EventDelegate(BuyCountBtnOnClick));
	}

	public override void Awake()
	{
		InitInspector();
		// Runs the enable handler once with the root's own name, so listeners and effect state are
		// set up before Start.
		OnEnable(((Object)rootObj).name);
		CEventManager.Instance.RegisterEvent<string>(EEventType.ON_ENABLE, OnEnable);
		CEventManager.Instance.RegisterEvent<string>(EEventType.ON_DISABLE, OnDisable);
		Start();
	}

	private void Start()
	{
		// Clones the effect prefabs under their roots; OnEnable has already hidden the roots, and
		// ShowVSEffect reveals them.
		NGUITools.AddChild(m_EffectRoot1, m_Effect1);
		NGUITools.AddChild(m_EffectRoot2, m_Effect2);
		InitMatchPanel();
		UpdateLadderRedPoint();
	}

	private void OnEnable(string str)
	{
		if (IsEqualObjName(str))
		{
			m_nTextureIndex = 0;
			CEventManager.Instance.RegisterEvent(EEventType.UPDATE_LADDER_TARGET_DATA, UpdateLadderTargetInfo);
			CEventManager.Instance.RegisterEvent(EEventType.GIVE_UP_CREAT_ROOM, InitCount);
			CEventManager.Instance.RegisterEvent(EEventType.UPDATE_LADDER_MISSION, UpdateLadderRedPoint);
			CEventManager.Instance.RegisterEvent(EEventType.LADDER_MATCH_TIME_OUT, LadderMatchTimeOut);
			// The effect roots are hidden on every show and revealed by ShowVSEffect 0.2 seconds
			// later, and only during ladder activity time.
			m_EffectRoot1.SetActive(false);
			m_EffectRoot2.SetActive(false);
			if (ActivityUtils.IsLadderActivityTime())
			{
				AddAndProcessCoroutine(ShowVSEffect());
			}
		}
	}

	private void OnDisable(string str)
	{
		if (IsEqualObjName(str))
		{
			CEventManager.Instance.UnRegisterEvent(EEventType.UPDATE_LADDER_TARGET_DATA, UpdateLadderTargetInfo);
			CEventManager.Instance.UnRegisterEvent(EEventType.GIVE_UP_CREAT_ROOM, InitCount);
			CEventManager.Instance.UnRegisterEvent(EEventType.UPDATE_LADDER_MISSION, UpdateLadderRedPoint);
			CEventManager.Instance.UnRegisterEvent(EEventType.LADDER_MATCH_TIME_OUT, LadderMatchTimeOut);
		}
	}

	public override void Dispose()
	{
		OnDisable(((Object)rootObj).name);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.ON_ENABLE, OnEnable);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.ON_DISABLE, OnDisable);
		// Removes the click handlers of every listed button, including the ones added in
		// InitInspector.
		List<UIButton> lstUIButton = rootObj.GetComponent<AttributeList>().m_lstUIButton;
		for (int i = 0; i < lstUIButton.Count; i++)
		{
			Utils.RemoveButtonOnClickEnvent(lstUIButton[i]);
		}
		m_MyTexture = null;
		m_TotalCount = null;
		m_WinRate = null;
		m_WinCount = null;
		m_MyServerName = null;
		m_MyName = null;
		m_MyLevel = null;
		m_MyDianFenObj = null;
		m_JoinCountLimit = null;
		m_TargetTexture = null;
		m_TargetServerName = null;
		m_TargetName = null;
		m_TargetLevel = null;
		m_TargetDianFenObj = null;
		m_RankBg = null;
		m_RankBg2 = null;
		m_BarIcon = null;
		m_RankName = null;
		m_RankJiFen = null;
		m_EffectRoot = null;
		m_EffectTexture = null;
		m_TweenPosition = null;
		m_TweenAlpha = null;
		m_EffectRoot1 = null;
		m_EffectRoot2 = null;
		m_Effect1 = null;
		m_Effect2 = null;
		m_MatchBtn = null;
		m_MatchingBtn = null;
		m_MissionRedPoint = null;
	}

	private IEnumerator ShowVSEffect()
	{
		yield return new WaitForSeconds(0.2f);
		m_EffectRoot1.SetActive(true);
		m_EffectRoot2.SetActive(true);
	}

	public void UpdateLadderRedPoint()
	{
		bool hasRedPoint = GameManager.gameManager.UpAndRedPointManager.CheckLadderMissionRedPoint();
		m_MissionRedPoint.SetActive(hasRedPoint);
	}

	private void InitMatchPanel()
	{
		InitMyInfo();
		InitCount();
		// The searching view is restored while IsLadderMatch is still set, which is up to 50
		// seconds after a match request, until AfterMatch clears it.
		if (GameManager.gameManager.IsLadderMatch)
		{
			((Component)m_TargetTexture).gameObject.SetActive(false);
			m_EffectRoot.SetActive(true);
			m_MatchBtn.SetActive(false);
			m_MatchingBtn.SetActive(true);
		}
		else
		{
			((Component)m_TargetTexture).gameObject.SetActive(true);
			m_EffectRoot.SetActive(false);
			m_MatchBtn.SetActive(true);
			m_MatchingBtn.SetActive(false);
		}
	}

	private void LadderMatchTimeOut()
	{
		((Component)m_TargetTexture).gameObject.SetActive(true);
		// Same view switch as the idle branch of InitMatchPanel; IsLadderMatch itself is not
		// changed here.
		m_EffectRoot.SetActive(false);
		m_MatchBtn.SetActive(true);
		m_MatchingBtn.SetActive(false);
	}

	private void InitMyInfo()
	{
		// Job ids map to portrait indexes by tens: 20 gives 20/10-1 = 1, which is Ladder_Role_2.
		int jobIndex = GameManager.gameManager.PlayerDataPool.ChangeJobId / 10 - 1;
		m_MyTexture.spriteName = m_TargetTextureBgNames[jobIndex];
		m_MyName.text = Singleton<ObjManager>.Instance.MainPlayer.BaseAttr.RoleName;
		m_MyServerName.text = GameManager.gameManager.LoginInfo.AccData.m_strServerName;
		// Levels above 370 show only the excess with m_MyDianFenObj visible, so 380 shows 10;
		// otherwise the label reads Lv. followed by the level.
		if (370 < GameManager.gameManager.PlayerDataPool.AttrData.Level)
		{
			m_MyLevel.text = string.Concat(GameManager.gameManager.PlayerDataPool.AttrData.Level - 370);
			m_MyDianFenObj.SetActive(true);
		}
		else
		{
			m_MyLevel.text = "Lv." + GameManager.gameManager.PlayerDataPool.AttrData.Level;
			m_MyDianFenObj.SetActive(false);
		}
		m_TotalCount.text = LadderData.CombatCount.ToString();
		int winRate = 0;
		// Integer percentage that is zero when there are no fights: 7 wins out of 9 give 700/9 =
		// 77%.
		winRate = ((LadderData.CombatCount == 0) ? 0 : (LadderData.CombatWinCount * 100 / LadderData.CombatCount));
		m_WinRate.text = winRate + "%";
		m_WinCount.text = LadderData.WinCount.ToString();
		Tab_Ladder vNext = null;
		Tab_Ladder curLadder = GetCurLadder(out vNext);
		m_RankBg.spriteName = curLadder.RankBg;
		m_RankBg2.spriteName = curLadder.RankIcon;
		m_RankName.text = curLadder.Name;
		m_RankJiFen.text = LadderData.Score.ToString();
		float progress = 0f;
		// Rank 1 measures from zero and other ranks from their own threshold: with a current JiFen
		// of 100, a next JiFen of 200 and a score of 150, progress is 50/100 = 0.5. Anything below
		// 0.11 is raised to 0.11.
		progress = ((curLadder.ID != 1) ? ((float)(LadderData.Score - curLadder.JiFen) / (float)(vNext.JiFen - curLadder.JiFen)) : ((float)LadderData.Score / (float)vNext.JiFen));
		if (progress < 0.11f)
		{
			progress = 0.11f;
		}
		m_BarIcon.fillAmount = progress;
	}

	private Tab_Ladder GetCurLadder(out Tab_Ladder vNext)
	{
		// Walks the table in dictionary enumeration order, with the first entry as the fallback.
		// The result moves forward while entries have an ID of 30 or less and a JiFen of at most
		// Score. vNext is left on the entry that stopped the walk, or on the last entry if none
		// did. Example: thresholds 0, 100 and 200 with a score of 150 give result 100 and vNext
		// 200.
		vNext = null;
		Tab_Ladder result = null;
		Dictionary<int, Tab_Ladder>.Enumerator enumerator = DataInstance<Tab_Ladder>.Instance.GetData().GetEnumerator();
		while (enumerator.MoveNext())
		{
			vNext = enumerator.Current.Value;
			if (result == null)
			{
				result = vNext;
			}
			if (vNext.ID > 30 || vNext.JiFen > LadderData.Score)
			{
				break;
			}
			result = vNext;
		}
		enumerator.Dispose();
		return result;
	}

	private void UpdateLadderTargetInfo()
	{
		((Component)m_TargetTexture).gameObject.SetActive(true);
		m_EffectRoot.SetActive(false);
		LadderData ladderMatchData = GameManager.gameManager.PlayerDataPool.LadderMatchData;
		// Same tens-to-index mapping as InitMyInfo, applied to the opponent's profession.
		int professionIndex = ladderMatchData.TargetProfession / 10 - 1;
		m_TargetTexture.spriteName = m_TargetTextureBgNames[professionIndex];
		m_TargetServerName.text = ladderMatchData.TargetServerName;
		m_TargetName.text = ladderMatchData.TargetName;
		if (370 < ladderMatchData.TargetLvl)
		{
			m_TargetLevel.text = string.Concat(ladderMatchData.TargetLvl - 370);
			m_TargetDianFenObj.SetActive(true);
		}
		else
		{
			m_TargetLevel.text = "Lv." + ladderMatchData.TargetLvl;
			m_TargetDianFenObj.SetActive(false);
		}
	}

	private void InitCount()
	{
		// Table row 55 supplies the three mission data ids. Each value packs day*100 + count, and
		// a value whose day part differs from the current refresh day counts as 0. Example: 12345
		// with refresh day 123 yields 45.
		Tab_CopySceneLimit dataById = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(55);
		int usedData = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)dataById.MDId);
		int boughtData = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)dataById.BuyAttendTimesMDID);
		int itemAddData = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)dataById.UseItemAddCountID);
		int refreshDay = TimeCheckHelp.CheckRefreshTime(0);
		int boughtCount = 0;
		int usedCount = 0;
		int itemAddCount = 0;
		if (usedData / 100 != refreshDay)
		{
			usedCount = 0;
		}
		else
		{
			usedCount = usedData % 100;
		}
		if (boughtData / 100 != refreshDay)
		{
			boughtCount = 0;
		}
		else
		{
			boughtCount = boughtData % 100;
		}
		if (itemAddData / 100 != refreshDay)
		{
			itemAddCount = 0;
		}
		else
		{
			itemAddCount = itemAddData % 100;
		}
		// A base of 10 plus bought and item attempts, minus used ones: 2 bought, 1 from items and
		// 4 used give 9/13. Zero or less is shown in red.
		int remainCount = 10 + boughtCount + itemAddCount - usedCount;
		if (remainCount > 0)
		{
			m_JoinCountLimit.text = "[FCFFCEFF]" + remainCount + "/" + (10 + boughtCount + itemAddCount);
		}
		else
		{
			m_JoinCountLimit.text = "[ff0a0a]" + remainCount + "[FCFFCEFF]/" + (10 + boughtCount + itemAddCount);
		}
	}

	public void OnTweenEnd()
	{
		// The counter runs 1, 2, 3 and is reset at 3, so each alpha-tween finish shows the next
		// sprite and replays both tweens through OnTextureLoad.
		m_nTextureIndex++;
		int index = m_nTextureIndex % 4;
		switch (index)
		{
		case 0:
			m_EffectTexture.spriteName = m_TextureBgNames[index];
			OnTextureLoad();
			break;
		case 1:
			m_EffectTexture.spriteName = m_TextureBgNames[index];
			OnTextureLoad();
			break;
		case 2:
			m_EffectTexture.spriteName = m_TextureBgNames[index];
			OnTextureLoad();
			break;
		case 3:
			m_EffectTexture.spriteName = m_TextureBgNames[index];
			m_nTextureIndex = 0;
			OnTextureLoad();
			break;
		}
	}

	/// <summary>
	/// Rewinds both tweens before playing them, so a finished tween plays again from its start.
	/// </summary>
	private void OnTextureLoad()
	{
		((UITweener)m_TweenPosition).ResetToBeginning();
		((UITweener)m_TweenAlpha).ResetToBeginning();
		((UITweener)m_TweenPosition).PlayForward();
		((UITweener)m_TweenAlpha).PlayForward();
	}

	public void RankBtnOnClcik()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
		GameManager.gameManager.RankManager.CacheRankeBaseId = 24;
		UIManager.ShowUI(134);
	}

	public void MissionBtnOnClick()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
		UIManager.ShowUI(353);
	}

	public void MatchBtnOnClick()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
		// Checks run in order: activity time, prison scene, then remaining attempts. Each failure
		// shows a tip and sends nothing.
		if (!ActivityUtils.IsLadderActivityTime())
		{
			MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662278));
			return;
		}
		if (Utils.IsPrisonScene())
		{
			MessageTipManager.ShowTips(1410004);
			return;
		}
		Tab_CopySceneLimit dataById = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(55);
		int usedData = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)dataById.MDId);
		int boughtData = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)dataById.BuyAttendTimesMDID);
		int itemAddData = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)dataById.UseItemAddCountID);
		int refreshDay = TimeCheckHelp.CheckRefreshTime(0);
		int boughtCount = 0;
		int usedCount = 0;
		int itemAddCount = 0;
		if (usedData / 100 != refreshDay)
		{
			usedCount = 0;
		}
		else
		{
			usedCount = usedData % 100;
		}
		if (boughtData / 100 != refreshDay)
		{
			boughtCount = 0;
		}
		else
		{
			boughtCount = boughtData % 100;
		}
		if (itemAddData / 100 != refreshDay)
		{
			itemAddCount = 0;
		}
		else
		{
			itemAddCount = itemAddData % 100;
		}
		// Same remaining-attempt formula as InitCount. On success the view switches to searching,
		// CG_ApplySoloMatch is sent and IsLadderMatch is set; otherwise the used count chooses
		// between two tips.
		if (10 + boughtCount + itemAddCount - usedCount > 0)
		{
			((Component)m_TargetTexture).gameObject.SetActive(false);
			m_EffectRoot.SetActive(true);
			m_MatchBtn.SetActive(false);
			m_MatchingBtn.SetActive(true);
			GC_DispatchEventList.GC_SearchFriend_Ret.CG_ApplySoloMatch message = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ApplySoloMatch();
			NetworkSystem.Instance.SendMessage(message);
			((Component)m_TargetTexture).gameObject.SetActive(false);
			m_EffectRoot.SetActive(true);
			m_MatchBtn.SetActive(false);
			m_MatchingBtn.SetActive(true);
			GameManager.gameManager.IsLadderMatch = true;
			// Started on StartCoroutineManager instead of through AddAndProcessCoroutine.
			StartCoroutineManager.inst.StartCoroutine(AfterMatch());
		}
		else if (usedCount >= 15)
		{
			MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662279));
		}
		else
		{
			MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662280));
		}
	}

	private IEnumerator AfterMatch()
	{
		// Clears the shared matching flag after 50 seconds, which lets InitMatchPanel show the
		// idle view again on a later open.
		yield return new WaitForSeconds(50f);
		GameManager.gameManager.IsLadderMatch = false;
	}

	public void BuyCountBtnOnClick()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
		if (Utils.IsInOtherWorld())
		{
			return;
		}
		if (!ActivityUtils.IsLadderActivityTime())
		{
			MessageTipManager.ShowTips(1669193);
			return;
		}
		Tab_CopySceneLimit dataById = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(55);
		if ((object)dataById == null)
		{
			return;
		}
		int boughtCount = 0;
		int boughtData = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)dataById.BuyAttendTimesMDID);
		int refreshDay = TimeCheckHelp.CheckRefreshTime(0);
		// The bought count uses the same day-packed decoding, and the request is refused with a
		// tip at 5 or more purchases.
		if (boughtData / 100 != refreshDay)
		{
			boughtCount = 0;
		}
		else
		{
			boughtCount = boughtData % 100;
		}
		if (boughtCount >= 5)
		{
			MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662281));
		}
		else if ((bool)Singleton<ObjManager>.Instance.MainPlayer)
		{
			// The confirm box keeps appearing until OnOptionOkClick stores a true choice; after
			// that, clicks send the buy request directly.
			if (!GameManager.gameManager.BuyLadderCountCommit)
			{
				string okString = Utils.GetClientDictionaryString_WithNameSex("#{11415}");
				MessageBoxLogic.OpenOptionOkCancelBox(Utils.GetClientDictionaryString_WithNameSex("#{71012}"), null, OnOptionOkClick, null, okString);
			}
			else
			{
				GC_DispatchEventList.GC_SearchFriend_Ret.CG_BuyCopySceneCout_Ask buyAsk = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_BuyCopySceneCout_Ask();
				buyAsk.CopySceneId = 55;
				NetworkSystem.Instance.SendMessage(buyAsk);
			}
		}
	}

	private void OnOptionOkClick(object obj)
	{
		if ((bool)Singleton<ObjManager>.Instance.MainPlayer)
		{
			// obj is converted with Convert.ToBoolean, which gives false for null; true skips the
			// confirm box on later clicks. The buy request is sent either way.
			bool commit = System.Convert.ToBoolean(obj);
			GameManager.gameManager.BuyLadderCountCommit = commit;
			GC_DispatchEventList.GC_SearchFriend_Ret.CG_BuyCopySceneCout_Ask buyAsk = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_BuyCopySceneCout_Ask();
			buyAsk.CopySceneId = 55;
			NetworkSystem.Instance.SendMessage(buyAsk);
		}
	}

	public void HelpBtnOnClick()
	{
		string helpText = StrDictionary.GetSimpleString(1662282);
		HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{71011}"), helpText, NGUIText.Alignment.Left);
	}
}

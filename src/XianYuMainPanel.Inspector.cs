/*
 * Connects the activity panel to its scene objects. It reads the game objects and buttons by
 * position from the attribute list and stores each panel, tab and red-point object in a field. It
 * binds each tab button to its switch method and attaches a logic component to the panels that
 * have one. It then runs the tab-visibility pass and the initial tab choice once. Finally it
 * subscribes to the show-UI event so that the visibility pass runs again later; Dispose removes
 * that subscription.
 */
using UnityEngine;
using Shark;
using Games.Events;
using Games.GlobeDefine;

public partial class XianYuMainPanel
{
	private void InitInspector()
	{
		// Both lists are read by fixed position, so their order must match the order of the
		// entries stored on the object. Inserting or removing an entry shifts every later index
		// and assigns the wrong objects without any error.
		AttributeList data = GetAttrList();
		var objectList = data.m_lstGameObj;
		
		// RightTabBtns holds the tab entries. SetActiveContentTab and RemakeBtn look up its
		// children by tab name.
		RightTabBtns = objectList[0];
		m_RechargePanel = objectList[1];
		m_FireWorkPanel = objectList[2];
		m_AllPeoplePanel = objectList[3];
		m_RankPanel = objectList[4];
		m_panelContainer = objectList[5];
		
		// m_Grid is also the readiness flag. The event handlers and CheckRedPoint return early
		// while it is still null.
		m_Grid = objectList[6].GetComponent<UIGrid>();  

		m_RechargeGiftTag = objectList[7];
		m_FireWorksTag = objectList[8];
		m_AllPeopleTag = objectList[9];
		m_RankTag = objectList[10];
		m_OneRechargeTag = objectList[11];
		m_OneConsumeTag = objectList[12];
		m_TotalRechargeTag = objectList[13];
		m_TotalConsumeTag = objectList[14];
		
		m_TianXingBaoGeTag = objectList[15];

		// Red-point objects are looked up again in CheckRedPoint, which skips any of them that is
		// null or destroyed.
		m_AllPeopleRedPoint = objectList[16];
		m_RechargeGiftRedPoint = objectList[17];
		m_OneRechargeRedPoint = objectList[18];
		m_OneConsumeRedPoint = objectList[19];
		m_TotalRechargeRedPoint = objectList[20];
		m_TotalConsumeRedPoint = objectList[21];

		m_RechargeAndConsumePanel = objectList[22]; 

		m_TianXingBaoGePanel = objectList[23];

		m_XianShiQiangGouTag = objectList[24];
		m_XianShiQiangGouPanel = objectList[25];
		
		m_TreasurePlacePanel = objectList[26];
		m_TreasurePlaceTag = objectList[27];
		m_TreasurePlaceRedPoint = objectList[28];
		//端午panel
		m_FestivalSignInPanel = objectList[29];
		m_FestivalSignInTag = objectList[30];
		m_FestivalSignInRedPoint = objectList[31];
		
		m_FestivalMonsterPanel = (objectList[32]);
		m_FestivalMonsterTag = objectList[33];
		m_FestivalMonsterRedPoint = objectList[34];
		
		m_FestivalDropPanel = (objectList[35]);
		m_FestivalDropTag = objectList[36];
		m_FestivalDropRedPoint = objectList[37];
		
		m_FestivalShopPanel = (objectList[38]);
		m_FestivalShopTag = (objectList[39]);
		m_FestivalShopRedPoint = (objectList[40]);
		//--------------------
		m_RandomShopPanel = (objectList[41]);
		m_RandomShopTag = (objectList[42]);
		m_RandomShopRedPoint = (objectList[43]);
		//--------------------
		m_CarnicalPanel = (objectList[44]);
		m_CarnicalTag = (objectList[45]);
		m_CarnicalRedPoint = (objectList[46]);
		//--------------------
		m_ExpAddActPanel = (objectList[47]);
		m_ExpAddActTag = (objectList[48]);
		m_ExpAddActRedPoint = (objectList[49]);
		//--------------------
		m_FesGroupPointPanel = (objectList[50]);
		m_FesGroupPointTag = (objectList[51]);
		m_FesGroupPointRedPoint = (objectList[52]);
		//--------------------
		m_SnowCarnivalPanel = (objectList[53]);
		m_SnowCarnivalTag = (objectList[54]);
		m_SnowCarnivalRedPoint = (objectList[55]);
		//--------------------
		m_SpringFestivalShopPanel = (objectList[56]);
		m_SpringFestivalShopTag = (objectList[57]);
		m_SpringFestivalRedPoint = (objectList[58]);
		//--------------------
		m_RollMissionPanel = (objectList[59]);
		m_RollMissionTag = (objectList[60]);
		m_RollMissionRedPoint = (objectList[61]);
		//--------------------
		m_LuckyRollPanel = (objectList[62]);
		m_LuckyRollTag = (objectList[63]);
		m_LuckyRollRedPoint = (objectList[64]);
		
		// Button positions follow their own order, separate from the game-object list. Index 18
		// closes the window instead of switching tabs.
		var btnList = data.m_lstUIButton;

		btnList[0].onClick.Add(new EventDelegate(this.SwitchFestivalSignIn));
		btnList[1].onClick.Add(new EventDelegate(this.SwitchOneRecharge));
		btnList[2].onClick.Add(new EventDelegate(this.SwitchOneConsume));
		btnList[3].onClick.Add(new EventDelegate(this.SwitchTotalRecharge));
		btnList[4].onClick.Add(new EventDelegate(this.SwitchTotalConsume));
		btnList[5].onClick.Add(new EventDelegate(this.SwitchRechargeTag));
		btnList[6].onClick.Add(new EventDelegate(SwitchRankTag));
		btnList[7].onClick.Add(new EventDelegate(this.SwitchAllPeopleTag));
		btnList[8].onClick.Add(new EventDelegate(this.SwitchFireWorkTag));
		btnList[9].onClick.Add(new EventDelegate(this.SwitchFestivalMonsterTag));
		btnList[10].onClick.Add(new EventDelegate(this.SwitchFestivalShopTag));
		btnList[11].onClick.Add(new EventDelegate(this.SwitchXianShiQiangGou));
		btnList[12].onClick.Add(new EventDelegate(this.SwitchTianXingBaoGe));
		btnList[13].onClick.Add(new EventDelegate(this.SwitchTreasurePlace));
		btnList[14].onClick.Add(new EventDelegate(this.SwitchFestivalDropTag));
		btnList[15].onClick.Add(new EventDelegate(this.SwicthRandomShopPanel));
		btnList[16].onClick.Add(new EventDelegate(this.SwicthCarnical));
		btnList[17].onClick.Add(new EventDelegate(this.SwitchExpAddAct));
		btnList[18].onClick.Add(new EventDelegate(this.OnClickClose));
		btnList[19].onClick.Add(new EventDelegate(this.SwitchFesGroupPointTag));
		btnList[20].onClick.Add(new EventDelegate(this.SwitchSnowCarnivalTag));
		btnList[21].onClick.Add(new EventDelegate(this.SwitchSpringFestivalShopTag));
		btnList[22].onClick.Add(new EventDelegate(this.SwitchRollMissionTag));
		btnList[23].onClick.Add(new EventDelegate(this.SwitchLuckyRollTag));

		// 初始化面板logic
		m_Rech =  CheckAndAddComp<ReChargeActLogic>(m_RechargePanel);
		// The references returned here are the ones Update ticks each frame and
		// SetActiveContentTab or CloseAllPanel call into. A panel added without a stored reference
		// gets no countdown.
		m_Sign = CheckAndAddComp<FestivalSignInLogic>(m_FestivalSignInPanel);
		m_Mon = CheckAndAddComp<FestivalMonster>(m_FestivalMonsterPanel);
		m_Drop = CheckAndAddComp<FestivalDropLogic>(m_FestivalDropPanel);
		m_Shop = CheckAndAddComp<FestivalShopLogic>(m_FestivalShopPanel);
		m_SFShop = CheckAndAddComp<SpringFestivalShopLogic>(m_SpringFestivalShopPanel);
		m_RollMission = CheckAndAddComp<RollMissionLogic>(m_RollMissionPanel);
		m_Rank = CheckAndAddComp<CostRankActivityLogic>(m_RankPanel);
		m_Carn = CheckAndAddComp<Fescarnical>(m_CarnicalPanel);
		m_GroupPoint = CheckAndAddComp<FesGroupPointPanel>(m_FesGroupPointPanel);
		m_Fire = CheckAndAddComp<FireWorksLogic>(m_FireWorkPanel);
		m_LuckyRoll = CheckAndAddComp<LuckyRollLogic>(m_LuckyRollPanel);

		// The all-people, recharge-and-consume, TianXingBaoGe, XianShiQiangGou, snow carnival and
		// treasure place logic are attached but not kept in fields. This file never calls them
		// directly.
		CheckAndAddComp<ActivityAllPeopleLogic>(m_AllPeoplePanel);
		// The festival shop panel starts hidden. It becomes visible only through
		// SetActiveContentTab.
		m_FestivalShopPanel.SetActive(false);

		m_RandShop = CheckAndAddComp<RandomShopLogic>(m_RandomShopPanel);
		m_ExpAdd = CheckAndAddComp<ExpAddActLogic>(m_ExpAddActPanel);

		// The treasure place logic is attached only after the component factory reports none on
		// that panel.
		if(ComponetFactory.Inst.GetComponent<TreasurePlaceLogic>(m_TreasurePlacePanel) == null)
		{
			CheckAndAddComp<TreasurePlaceLogic>(m_TreasurePlacePanel);
		}
		
		CheckAndAddComp<RechargeAndConsumePanel>(m_RechargeAndConsumePanel);

		CheckAndAddComp<TianXingBaoGe>(m_TianXingBaoGePanel);

		CheckAndAddComp<XianShiQiangGouPanel>(m_XianShiQiangGouPanel);

		CheckAndAddComp<SnowCarnivalLogic>(m_SnowCarnivalPanel);

		// Runs the tag-visibility and red-point pass once, passing the root object's name. The
		// same pass also runs on later OnShowUI events.
		HandleOnEnable(rootObj.name);

		// Start is called directly, after the tags have been kept or destroyed, so that the
		// restored or default tab can be chosen.
		Start();
		
		// This subscription stays active through OnDisable and is removed only in Dispose.
		CEventManager.Instance.RegisterEvent<string>(EEventType.OnShowUI, HandleOnEnable);
	}
}

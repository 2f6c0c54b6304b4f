/*
 * Shows one timed tip panel at a time. The boss and system tip handlers hide every panel, turn one
 * on, fill its labels and set m_FixedTime to a deadline 3 or 6 seconds ahead. Update polls that
 * deadline to close the UI, and it also ticks the fake boss model that a boss tip starts through a
 * coroutine. The tip listeners are added on an enable event that names this root and removed on
 * the matching disable event. That disable also hides the model and sets the deadline to -1.
 */
using UnityEngine;
using System.Collections;
using Shark;
using System.Collections.Generic;
using Games.GlobeDefine;
using Games;

public class BossShutUILogic : ComponentBase
{
	private UITexture m_TexFakeObj;
	private GameObject m_BossPanel;
	private GameObject m_SystemPanel;
	private GameObject m_ZhuQuePanel;
	private GameObject m_GuildBattle;
	
	private UILabel m_BossTips;
    private UILabel m_SystemMessage;
	private UILabel m_RoomName;
	private UILabel m_BossName;
    private UILabel m_GuildBattleLabel;

    private Games.FakeObject.FakeObject mFakeObject;
    private float m_FixedTime = 0;
 
    public override void Awake()
    {
        InitInspector();       

        // The boss model is drawn by the scene's fake-object camera, and this UITexture shows that
        // camera's render texture. Without that root the texture is left unset.
        if (GameManager.gameManager.ActiveScene.FakeObjRoot != null)
        {
            m_TexFakeObj.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;
        }

        // Called once directly so the tip listeners exist from Awake. Later global enable/disable
        // events act only when they carry this root's name.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.HandleOnEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.HandleOnDisable, HandleOnDisable);
    }

    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.HandleOnEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.HandleOnDisable, HandleOnDisable);
    }

    private void InitInspector()
    {
        // Widgets are read by position. The AttributeList must hold 4 objects (boss, system,
        // ZhuQue and guild battle panels), 5 labels in the order assigned below, and at least 1
        // texture.
        var attr = rootTransform.GetComponent<AttributeList>();
        var listGameobj = attr.m_lstGameObj;

        int tempindex = 0;
        m_BossPanel = listGameobj[tempindex++];

        m_SystemPanel = listGameobj[tempindex++];

        m_ZhuQuePanel = listGameobj[tempindex++];

        m_GuildBattle = listGameobj[tempindex++];

        var vListLvelObj = attr.m_lstLabel;

        tempindex = 0;

        m_BossTips = vListLvelObj[tempindex++];

        m_SystemMessage = vListLvelObj[tempindex++];


        m_RoomName = vListLvelObj[tempindex++];

        m_BossName = vListLvelObj[tempindex++];

        m_GuildBattleLabel = vListLvelObj[tempindex++];

		m_TexFakeObj = attr.m_lstTexture[0];
    }

    public override void Update()
    {
        CloseBossTips();
		
		// The fake model needs this per-frame tick from its owner.
		if(mFakeObject != null)
		{
			mFakeObject.Update();
		}
    }

    private void HandleOnEnable(string str)
    {
        if (false == IsEqualObjName(str))
            return;

        CEventManager.Instance.RegisterEvent<int, string>(EEventType.UI_REFRESH_BOSSSHUN, InitBossTips);
        CEventManager.Instance.RegisterEvent<int, string>(EEventType.UI_REFRESH_SYSTEMTIPS, InitSystemTips);
    }
    private void HandleOnDisable(string str)
    {
        if (false == IsEqualObjName(str))
            return;

        CEventManager.Instance.UnRegisterEvent<int, string>(EEventType.UI_REFRESH_BOSSSHUN, InitBossTips);
        CEventManager.Instance.UnRegisterEvent<int, string>(EEventType.UI_REFRESH_SYSTEMTIPS, InitSystemTips);

		if(mFakeObject != null) 
		{
			mFakeObject.HideFakeObj(true);
		}
		// -1 keeps CloseBossTips from closing the UI until a new tip sets a fresh deadline.
		m_FixedTime = -1;
     }
	
    public void InitBossTips(int BossId,string str)
    {
        CloseAll();
        m_BossPanel.SetActive(true);
        // Boss tips stay up for 3 seconds, and CloseBossTips compares this deadline with
        // Time.time.
        m_FixedTime = Time.time + 3;
        if (BossId != -1)
        {
            m_BossTips.text = str;

            // Stored in a field because the coroutine reads it only at end of frame. A second boss
            // tip in the same frame makes both runs use the later id.
            m_nBossId = BossId;
            StartCoroutineManager.inst.StartCoroutine(ShowFakeObj());
        }
        else
        {
            m_BossTips.text = str;
        }

		// The name label is refreshed only when both table rows exist, and BossId -1 is looked up
		// too. Otherwise the label keeps its previous text.
		Tab_FakeObject tab_FakeObject = DataInstance<Tab_FakeObject>.Instance.GetDataById(BossId);
		if(tab_FakeObject != null)
		{
			Tab_CharModel tab_CharModel = DataInstance<Tab_CharModel>.Instance.GetDataById(tab_FakeObject.CharModelId);
			if(tab_CharModel != null)
			{
				m_BossName.text = tab_CharModel.Name;
			}
		}
		
     }
    //系统
    public void InitSystemTips(int nType, string vMsg)
    {
        CloseAll();
        // SystemMsg and ZhuQueMsg have their own panels, shown for 3 and 6 seconds. Every other
        // type, Bomb included, uses the guild battle panel for 3 seconds, with quality color 5 for
        // Bomb and 2 otherwise.
        ETipsType enType = (ETipsType)nType;
        if (ETipsType.SystemMsg == enType)
        {
            m_SystemPanel.SetActive(true);
            m_FixedTime = Time.time + 3;
            m_SystemMessage.text = vMsg;
        }
        else if (ETipsType.ZhuQueMsg == enType)
        {
            m_ZhuQuePanel.SetActive(true);
            m_FixedTime = Time.time + 6;
            m_RoomName.text = vMsg;
        }
        else 
        {

            m_GuildBattle.SetActive(true);
            m_FixedTime = Time.time + 3;
            //{0} 获得《帮战进程》{1} 
            //帮战秘文拿到会显示为绿色，炸弹的信息显示为蓝色，其他颜色规则不变。 
            string strColor = ColorManager.ItemQualityColor[2];
            if (enType == ETipsType.Bomb)
                strColor = ColorManager.ItemQualityColor[5];
            UIManager.SetLabel(m_GuildBattleLabel, ChatTool.SetTextColor(strColor, vMsg));
        }
    }
    public void CloseAll()
    {
        m_BossPanel.SetActive(false);
        m_SystemPanel.SetActive(false);
        m_ZhuQuePanel.SetActive(false);
        m_GuildBattle.SetActive(false);
        m_GuildBattle.SetActive(false);
    }
    int m_nBossId = -1;

    IEnumerator ShowFakeObj()
    {
        yield return new WaitForEndOfFrame();
        // Any earlier model is hidden before a new one replaces it, so only the latest boss model
        // is shown.
        if (mFakeObject != null)
        {
            mFakeObject.HideFakeObj(true);
        }
        mFakeObject = new Games.FakeObject.FakeObject();
        mFakeObject.initFakeObject(m_nBossId, GameManager.gameManager.ActiveScene.FakeObjTrans, GameDefine_Globe.EFakeObjType.BossShun, -1, -1, -1, -1, -1, -1, -1, EFakeObjActivityAvatarType.emNone);
        yield break;
    }

    public void CloseBossTips()
    {
        // Zero and -1 both mean no deadline is pending. Example: a tip at Time.time 10 sets the
        // deadline to 13, and the first Update after 13 closes UI 175 with true.
        if (m_FixedTime > 0 && m_FixedTime < Time.time)
        {
            UIManager.CloseUI(175, true);
        }
    }
}

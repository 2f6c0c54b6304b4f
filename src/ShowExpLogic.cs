/*
 * Adds up the experience reported through the ShowExp event while auto combat is on. About once a
 * minute it shows the total with one of four background sprites, picked by thresholds from the
 * player's level row in the activity bonus table. Update drives this: it shows or hides the
 * auto-combat panel to follow GameManager.IsAutoCombat and uses fTime as the start of the current
 * minute. Event subscriptions follow window focus, and MainChatBtnOpt moves the auto-combat panel
 * by 110 units when the chat buttons change.
 */
using System.Collections.Generic;
using Shark;
using Games.GlobeDefine;
public class ShowExpLogic : ComponentBase
{
    public UnityEngine.GameObject m_ShowExp;
    public UILabel m_ExpLabel;
    public List<UISprite> m_ExpBgList;
    public UnityEngine.GameObject m_AutoCombatPanel;

    private float fTime;
    private long nExp;
    private int nNum;
    private Tab_ActivityBonus vBonus;

    public override void Awake()
    {
        // Widgets are taken by position: two game objects, one label, and a sprite list that must
        // hold at least four entries, indexed 0 to 3 by threshold.
        AttributeList vList = GetAttrList();
        m_ShowExp = vList.m_lstGameObj[0];
        m_AutoCombatPanel = vList.m_lstGameObj[1];
        m_ExpLabel = vList.m_lstLabel[0];
        m_ExpBgList = vList.m_lstSprite;
        
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnWindowFocus, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.LostFocus, HandleOnDisable);
    }

    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnWindowFocus, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.LostFocus, HandleOnDisable);
    }
    //注册事件
    void HandleOnEnable(string str)
    {
        if(!IsEqualObjName(str))
            return;
		CEventManager.Instance.RegisterEvent<long>(EEventType.ShowExp,ShowExpByMinute);
        CEventManager.Instance.RegisterEvent<bool, EMainChatBtnOpt>(EEventType.MainChatBtnOpt, MainChatBtnOpt);
    }
    //取消事件注册
    void HandleOnDisable(string str)
    {
        if(!IsEqualObjName(str))
            return;
        CEventManager.Instance.UnRegisterEvent<long>(EEventType.ShowExp,ShowExpByMinute);
        CEventManager.Instance.UnRegisterEvent<bool, EMainChatBtnOpt>(EEventType.MainChatBtnOpt, MainChatBtnOpt);
    }
    /// <summary>
    /// Both options raise the panel by 110 on open. On close, MinChatBtn always lowers it, but
    /// ShutDown lowers it only when y is not 0, e.g. a panel at 110 returns to 0 and a panel at 0
    /// stays at 0.
    /// </summary>
    void MainChatBtnOpt(bool bIsOpen, EMainChatBtnOpt eType)
    {
        switch (eType)
        {
            case EMainChatBtnOpt.MinChatBtn:
                if (bIsOpen)
                {
                    m_AutoCombatPanel.transform.localPosition += new UnityEngine.Vector3(0, 110, 0);
                }
                else
                {
                    m_AutoCombatPanel.transform.localPosition -= new UnityEngine.Vector3(0, 110, 0);
                }
                break;
            case EMainChatBtnOpt.ShutDown:
                if (bIsOpen)
                {
                    m_AutoCombatPanel.transform.localPosition += new UnityEngine.Vector3(0, 110, 0);
                }
                else
                {
                    if (m_AutoCombatPanel.transform.localPosition.y != 0)
                        m_AutoCombatPanel.transform.localPosition -= new UnityEngine.Vector3(0, 110, 0);
                }
                break;
        }
    }

    /// <summary>
    /// Reports that arrive outside auto combat are dropped, not counted.
    /// </summary>
    public void ShowExpByMinute(long fExp)
    {
        if (GameManager.gameManager.IsAutoCombat)
        {
            nExp += fExp;
        }
    }

    public override void Update()
    {
        if (GameManager.gameManager.IsAutoCombat)
        {
			// An inactive panel marks the switch into auto combat, so AutoCombatTips fires once
			// for each switch.
			if (m_AutoCombatPanel.activeSelf == false)
			{
				m_AutoCombatPanel.SetActive(true);
                CEventManager.Instance.FireEvent(EEventType.AutoCombatTips);

			}
           
			//开关是关闭状态
            vBonus = DataInstance<Tab_ActivityBonus>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.AttrData.Level);
            // A level row with ParamList[33] equal to 0 turns the display off: the sum is thrown
            // away and the minute restarts every frame, so the experience panel never appears.
            if (vBonus != null && vBonus.ParamList[33] == 0)
            {
                nExp = 0;
                CloseShowExpPanel();
                //重置fTime
                fTime = UnityEngine.Time.time;
                return;
            }
			
			// 一分钟显示关闭
			if (UnityEngine.Time.time - fTime >= 60f)
			{
                ShowExpPanel();
                fTime = UnityEngine.Time.time;
				return;
			}
        }
        else
        {
            //重置fTime
            fTime = UnityEngine.Time.time;

			if (m_AutoCombatPanel.activeSelf == true)
			{
                m_AutoCombatPanel.SetActive(false);
                CloseShowExpPanel();
                nExp = 0;
			}
        }
    }
    private void ShowExpPanel()
    {
        // A minute with no gain hides the panel instead of showing zero.
        if (nExp == 0)
        {
            CloseShowExpPanel();
            return;    
        }
        UpdatePanel();
        return;    
    }
    private void CloseShowExpPanel()
    {
        if (m_ShowExp.activeSelf)
        {
            m_ShowExp.SetActive(false);
        }
        ReSetSprite();
    }
    private void ReSetSprite()
    {
        for (int i = 0; i < m_ExpBgList.Count; i++)
        {
            if (m_ExpBgList[i].gameObject.activeSelf)
            {
                m_ExpBgList[i].gameObject.SetActive(false);
            }
        }
        return;    
    }
    /// <summary>
    /// Picks the highest threshold the sum reaches, checking ParamList[33], then [32], then [31].
    /// For example, with 100, 200 and 300 at indices 31 to 33, a sum of 250 shows sprite 2 and a
    /// sum of 50 shows sprite 0. When vBonus is null nothing is shown, and the sum is not reset, so
    /// it grows into the next minute.
    /// </summary>
    private void UpdatePanel()
    {
        if (null != vBonus)
        {
            if (nExp >= vBonus.ParamList[33])
            {
                //这个等级的
                if (!m_ExpBgList[3].gameObject.activeSelf)
                {
                    m_ExpBgList[3].gameObject.SetActive(true);
                }
                nNum = 3;
            }
            else if (nExp >= vBonus.ParamList[32])
            {
                //这个等级的
                if (!m_ExpBgList[2].gameObject.activeSelf)
                {
                    m_ExpBgList[2].gameObject.SetActive(true);
                }
                nNum = 2;
            }
            else if (nExp >= vBonus.ParamList[31])
            {
                //这个等级的
                if (!m_ExpBgList[1].gameObject.activeSelf)
                {
                    m_ExpBgList[1].gameObject.SetActive(true);
                }
                nNum = 1;
            }
            else
            {
                //这个等级的
                if (!m_ExpBgList[0].gameObject.activeSelf)
                {
                    m_ExpBgList[0].gameObject.SetActive(true);
                }
                nNum = 0; 
            }
           
                // Hides every other sprite, so only the one for nNum stays active.
                for (int i = 0; i < m_ExpBgList.Count; i++)
                {
                    if (i != nNum)
                    {
                        if (m_ExpBgList[i].gameObject.activeSelf)
                        {
                            m_ExpBgList[i].gameObject.SetActive(false);
                        }
                    }
                }
             if (!m_ShowExp.activeSelf)
            {
                m_ShowExp.SetActive(true);
            }

			// Wraps the sum in NGUI color markup and adds a dictionary string after it; the sum is
			// then reset so the next minute starts from zero.
			m_ExpLabel.text = "[13FF00]" + ixlavo.hotfix.Utils.GetExpString(nExp) + "[-] " + StrDictionary.GetSimpleString(1662011);
            nExp = 0;
        }

    }
}

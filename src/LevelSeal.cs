/*
 * Builds a level-seal information panel from the world seal level and seal state in the player
 * data pool, then shows one of two layouts by scaling child objects to zero or one. Init wires the
 * three buttons, reads the table row and server settings, and hands off to MainPanel. When sealed,
 * MainPanel starts a once-per-second countdown on the shared StartCoroutineManager rather than on
 * this component, so both button handlers stop it. The countdown clears m_Seal when it reaches
 * zero, which changes what the join button does.
 */
using UnityEngine;
using System.Collections;
using System;
using Shark;

public class LevelSeal : ComponentBase
{
    public override void Awake()
    {
        Init();
    }
    /// <summary>
    /// Removes the handlers from the same three buttons that Init registers, so indices 0 to 2 of
    /// m_lstUIButton must exist.
    /// </summary>
    public override void Dispose()
    {
        for (int i = 0; i < 3; ++i)
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(m_attrlist.m_lstUIButton[i]);
        m_Tips = null;
        m_Btn = null;
        m_Time = null;
        m_TimeText = null;
        m_Btn2 = null;
        m_Name = null;
        m_attrlist = null;
    }
    GameObject m_Tips;
    GameObject m_Btn;
    GameObject m_Time;
    UILabel m_TimeText;
    GameObject m_Btn2;
    bool m_Seal;
    DateTime m_OldTime;
    DateTime m_NowTime;
    TimeSpan m_SealTime;
    int m_WorldSealLevel;
    UILabel m_Name;
    private AttributeList m_attrlist;
    Coroutine m_UpdateTimeCoroutine;

    private void Init()
    {
        m_attrlist = this.rootTransform.GetComponent<AttributeList>();
        m_attrlist.m_lstUIButton[0].onClick.Add(new EventDelegate(OnCloseBtnClick));
        m_attrlist.m_lstUIButton[1].onClick.Add(new EventDelegate(OnJoinBtnClick));
        m_attrlist.m_lstUIButton[2].onClick.Add(new EventDelegate(OnCloseBtnClick));

        m_Name = rootTransform.Find("Scale/Name").GetComponent<UILabel>();

        // If the world seal level has no table row, Init stops here: the buttons are already
        // wired, but m_Tips, m_Btn, m_Time and the rest stay null, no name text is set and
        // MainPanel never runs.
        Tab_LevelSealBase levelSealBase = DataInstance<Tab_LevelSealBase>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.WorldSealLevel);
        if (levelSealBase == null)
            return;
        m_WorldSealLevel = levelSealBase.LevelLimit;
        m_Seal = GameManager.gameManager.PlayerDataPool.Seal;
        m_Tips = rootTransform.Find("Tips").gameObject;
        m_Btn = rootTransform.Find("Btn").gameObject;
        m_Btn2 = rootTransform.Find("close").gameObject;
        m_Time = rootTransform.Find("Time").gameObject;
        m_TimeText = m_Time.transform.Find("SealTime").GetComponent<UILabel>();
        m_Name.text = StrDictionary.GetClientDictionaryString("#{16530}");
        if (m_Seal)
        {
            m_Name.text = StrDictionary.GetClientDictionaryString("#{16531}");
            m_OldTime = GameManager.gameManager.ServerCfg.SealEnd;
            // Multiplying by 10000 turns a millisecond value into DateTime ticks of 100 ns each,
            // so CurServerTime is read as milliseconds.
            m_NowTime = new DateTime((long)(ServerTimeHelper.CurServerTime * 10000));
        }

        MainPanel();
    }

    void MainPanel()
    {
        if (m_Seal)
        {
            // How many levels the player is below the world seal level; Rate turns this into the
            // percentage shown in the tips.
            int lvLimit = m_WorldSealLevel - GameManager.gameManager.PlayerDataPool.AttrData.Level;
            m_Tips.transform.Find("Tips").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{16515}", ixlavo.hotfix.Utils.GetLvlString(m_WorldSealLevel, true), Rate(lvLimit) + "%", ixlavo.hotfix.Utils.GetLvlString(m_WorldSealLevel - 50, true));
            m_Time.transform.Find("Label").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{16514}");
            m_Time.transform.Find("SealTime").localScale = Vector3.one;
            m_Btn.transform.localScale = Vector3.one;
            m_Btn2.transform.localScale = Vector3.zero;

            m_Tips.transform.Find("Tips1").localScale = Vector3.zero;
            m_Tips.transform.Find("Tips2").localScale = Vector3.zero;
            m_Tips.transform.Find("Tips3").localScale = Vector3.zero;
            m_Tips.transform.Find("Tips").localScale = Vector3.one;
            m_Time.transform.Find("Label").localPosition = new Vector3(0, -44, 0);
            // Below level 110 the tips label set above is overwritten with a text that takes only
            // the two level strings, without the rate.
            if (GameManager.gameManager.PlayerDataPool.AttrData.Level < 110)
            {
                m_Tips.transform.Find("Tips").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{16528}", ixlavo.hotfix.Utils.GetLvlString(m_WorldSealLevel, true), ixlavo.hotfix.Utils.GetLvlString(m_WorldSealLevel - 50, true));
            }
            // Started on StartCoroutineManager.inst, so it keeps running after this panel closes
            // unless stopped through m_UpdateTimeCoroutine.
            m_UpdateTimeCoroutine = StartCoroutineManager.inst.StartCoroutine(UpdateTime(m_TimeText));
        }
        else
        {
            Tab_LevelSealBase levelSealBase = DataInstance<Tab_LevelSealBase>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.WorldSealLevel);
            if (levelSealBase == null)
                return;

            m_Tips.transform.Find("Tips1").localScale = Vector3.one;
            m_Tips.transform.Find("Tips2").localScale = Vector3.one;
            m_Tips.transform.Find("Tips3").localScale = Vector3.one;
            m_Tips.transform.Find("Tips").localScale = Vector3.zero;
            m_Tips.transform.Find("Tips1").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{16513}", ixlavo.hotfix.Utils.GetLvlString(levelSealBase.LevelLimit, true));
            m_Tips.transform.Find("Tips2").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{16512}");
            m_Tips.transform.Find("Tips3").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{16529}");
            m_Time.transform.Find("Label").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{16511}");
            m_Time.transform.Find("SealTime").localScale = Vector3.zero;
            m_Time.transform.Find("Label").localPosition = new Vector3(0, -55, 0);
            m_Btn.transform.localScale = Vector3.zero;
            m_Btn2.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Clamps the level gap to at most 70 before using it as a row id: a gap of 50 reads row 50,
    /// and a gap of 100 reads row 70. Negative gaps are not clamped, and any id with no row yields
    /// 0.
    /// </summary>
    int Rate(int id)
    {
        int rank = 0;
        rank = Mathf.Min(id, 70);
        Tab_LevelSealAddExpRate levelSealAddExpRate = DataInstance<Tab_LevelSealAddExpRate>.Instance.GetDataById(rank);
        if (levelSealAddExpRate == null)
            return 0;
        return levelSealAddExpRate.EpxAttr;
    }

    IEnumerator UpdateTime(UILabel label)
    {
        // The remaining time is computed once, and each step subtracts one second from the local
        // tick count instead of rereading server time. With 90061 seconds left, the label first
        // shows 1 day, 1 hour, 1 minute and 1 second. If the end time is already past, the loop is
        // skipped and m_Seal turns false at once.
        m_SealTime = m_OldTime - m_NowTime;
        var ticks = m_SealTime.Ticks;
        while (m_SealTime.Ticks > 0)
        {
            var str = StrDictionary.GetClientDictionaryString("#{1669011}", m_SealTime.Days, m_SealTime.Hours, m_SealTime.Minutes, m_SealTime.Seconds);
            label.text = str;
            yield return new WaitForSeconds(1);
            ticks -= TimeSpan.TicksPerSecond;
            m_SealTime = new TimeSpan(ticks);
        }
        m_Seal = false;
    }

    public void OnCloseBtnClick()
    {
        UIManager.CloseUI(UIInfo.LevelSeal);
        if (m_UpdateTimeCoroutine != null)
            StartCoroutineManager.inst.StopCoroutine(m_UpdateTimeCoroutine);
    }

    /// <summary>
    /// While sealed, opens the enter panel and attaches its logic in the show callback; otherwise
    /// it only closes this panel.
    /// </summary>
    public void OnJoinBtnClick()
    {
        if (m_Seal)
        {
            UIManager.CloseUI(UIInfo.LevelSeal);
            // Looked up before ShowUI, so the callback closes over a row that is already loaded.
            Tab_ActivityBase activity = DataInstance<Tab_ActivityBase>.Instance.GetDataById(1014);
            UIManager.ShowUI(UIInfo.LevelSealEnterUI, (bSync, param) =>
            {
                GameObject go = UIManager.GetUIByUIInfo(UIInfo.LevelSealEnterUI);
                var logic = this.CheckAndAddComp<LevelSealCopySceneEnterPanelLogic>(go);
                logic.InitEnterPanel(activity);
            });
            if (m_UpdateTimeCoroutine != null)
                StartCoroutineManager.inst.StopCoroutine(m_UpdateTimeCoroutine);
        }
        else
        {
            UIManager.CloseUI(UIInfo.LevelSeal);
        }

    }
}

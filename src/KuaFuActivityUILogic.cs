/*
 * Drives the HUD panel for a cross-server activity scene: a score line, scene and gameplay
 * descriptions, a countdown, up to five skill buttons, an exit button and a switch-target button.
 * Awake binds widgets from the root's AttributeList, subscribes to data events, then builds the
 * panel once; the score, skill-list and copy-init events rebuild parts of it later. Skill slots
 * are filled from the player's skill list into m_DicCDData, keyed by skill id, and each slot's
 * GameObject is renamed to that id so a click can find its entry again. Update runs every frame to
 * animate cooldowns, refresh the countdown and hide the max-score tip once its deadline passes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Events;
using Shark;

public class KuaFuActivityUILogic : ComponentBase
{
    //玩家玷污值
    private UILabel KuaFuPoint;
    //活动描述
    private UILabel KuaFuActivityDesc;
    //活动说明
    private UILabel KuaFuDesc;
    //倒数计时panel
    private GameObject KuaFuCountDownPanel;
    //倒数计时
    private UILabel KuaFuCountDown;
    //技能
    private Transform[] SkillList;
    //满分tip
    private GameObject MaxPointTip;
    //满分label
    private UILabel MaxPointLabel;

    //是否立刻退出
    private bool m_bIsQuickExit;
    /// <summary>
    /// One entry per filled skill slot, keyed by SkillExID; it is cleared and rebuilt by
    /// InitBottomRight, and click handling rejects any id not in it.
    /// </summary>
    private Dictionary<int, SkillCDData> m_DicCDData;
    /// <summary>
    /// Score seen on the previous refresh, so the max-score tip fires only on the refresh where the
    /// score first reaches the maximum.
    /// </summary>
    private int m_OldPoint = -1;
    /// <summary>
    /// Time.time at which the max-score tip hides; -1 means no tip is pending.
    /// </summary>
    private float m_TipsTime = -1f;

    private Obj_MainPlayer vMainPlayer
    {
        get { return Singleton<ObjManager>.Instance.MainPlayer; }
    }

    private CCoolDownData CdData
    {
        get { return GameManager.gameManager.PlayerDataPool.CoolDownData; }
    }

    private KuaFuActivityData KuaFuActivityData
    {
        get { return GameManager.gameManager.PlayerDataPool.KuaFuActivityData; }
    }

    // 重载函数 ---------------------
    public override void Awake()
    {
        // Widgets must be bound before HandleOnEnable and Start, because InitPanel writes to them
        // right away.
        InitAttr();
        // Called directly so the data events are subscribed now, not only when an enable event
        // arrives for this root's name.
        HandleOnEnable(this.rootObj.name);
        Start();
        CEventManager.Instance.RegisterEvent<string>(EEventType.ON_ENABLE_GUI_ROOT, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ON_DISABLE_GUI_ROOT, HandleOnDisable);
    }

    // 注销销毁 ---------------------
    public override void Dispose()
    {
        // Mirrors Awake: drops the data-event subscriptions, then the root enable and disable
        // subscriptions.
        HandleOnDisable(this.rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ON_ENABLE_GUI_ROOT, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ON_DISABLE_GUI_ROOT, HandleOnDisable);
    }

    // 初始化属性 ---------------------
    private void InitAttr()
    {
        // Every index below must match the prefab's AttributeList order: objects 0 to 11 and
        // buttons 0 and 1.
        AttributeList tfm = this.rootObj.GetComponent<AttributeList>();
        KuaFuPoint                   = tfm.m_lstGameObj[0].GetComponent<UILabel>();
        KuaFuDesc                    = tfm.m_lstGameObj[1].GetComponent<UILabel>();
        KuaFuCountDown               = tfm.m_lstGameObj[2].GetComponent<UILabel>();
        //技能
        SkillList = new Transform[5];
        SkillList[0]                 = tfm.m_lstGameObj[3].transform;
        // All five skill buttons share one handler; OnUseSkillBtnClick tells them apart by the
        // GameObject name that ResetSkill or SetSkillLock gives them.
        UIEventListener.Get(SkillList[0].gameObject).onClick = OnUseSkillBtnClick;
        SkillList[1]                 = tfm.m_lstGameObj[4].transform;
        UIEventListener.Get(SkillList[1].gameObject).onClick = OnUseSkillBtnClick;
        SkillList[2]                 = tfm.m_lstGameObj[5].transform;
        UIEventListener.Get(SkillList[2].gameObject).onClick = OnUseSkillBtnClick;
        SkillList[3]                 = tfm.m_lstGameObj[6].transform;
        UIEventListener.Get(SkillList[3].gameObject).onClick = OnUseSkillBtnClick;
        SkillList[4]                 = tfm.m_lstGameObj[7].transform;
        UIEventListener.Get(SkillList[4].gameObject).onClick = OnUseSkillBtnClick;
        KuaFuCountDownPanel          = tfm.m_lstGameObj[8];
        KuaFuActivityDesc            = tfm.m_lstGameObj[9].GetComponent<UILabel>();
        MaxPointTip                  = tfm.m_lstGameObj[10];
        MaxPointLabel                = tfm.m_lstGameObj[11].GetComponent<UILabel>();
        //退出
        EventDelegate.Add(tfm.m_lstUIButton[0].onClick, OnExitBtnClick);
        EventDelegate.Add(tfm.m_lstUIButton[1].onClick, OnChangeTargetBtnClick);

        m_bIsQuickExit              = false;
        m_DicCDData                 = new Dictionary<int, SkillCDData>();
        // Seeded with the current score, so the InitLeft run inside Start does not show the
        // max-score tip when the panel opens on an already full score.
        m_OldPoint                  = KuaFuActivityData.KuaFuPoint;
        m_TipsTime                  = -1f;
    }

    private void Start()
    {
        InitPanel();
    }

    private void HandleOnEnable(string str)
    {
        // Runs only when IsEqualObjName accepts the root name from the event, so enable events for
        // other GUI roots are ignored.
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.RegisterEvent(EEventType.ON_INIT_COPY_DATA, InitPanel);
        CEventManager.Instance.RegisterEvent(EEventType.OnRefreshKuaFuScoreInfo, InitLeft);
        CEventManager.Instance.RegisterEvent(EEventType.OnRefreshUseSkill, OnRefreshSkill);
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.UnRegisterEvent(EEventType.ON_INIT_COPY_DATA, InitPanel);
        CEventManager.Instance.UnRegisterEvent(EEventType.OnRefreshKuaFuScoreInfo, InitLeft);
        CEventManager.Instance.UnRegisterEvent(EEventType.OnRefreshUseSkill, OnRefreshSkill);
    }

    public override void Update()
    {
        UpdateSkillCDTime();
        // Called by hand from Update, so the countdown label and tip timeout refresh once per
        // frame.
        FixedUpdate();
    }

    private void FixedUpdate()
    {
        UpdateTimeLabel();
        // A positive deadline that has passed hides the tip once and resets the deadline to -1, so
        // this branch does not run again.
        if(m_TipsTime > 0f && Time.time >= m_TipsTime)
        {
            m_TipsTime = -1f;
            MaxPointTip.SetActive(false);
        }
    }

    public void OnExitBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);

        if (LoadingWindow.IsLoading)
        {
            return;
        }

        Tab_SceneClass sceneClass = DataInstance<Tab_SceneClass>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.CurSceneClassId);
        if (sceneClass == null)
        {
            return;
        }

        // Normally the exit first asks for confirmation in a box with a countdown, with ExitScene
        // as its OK callback; after SetImmediatelyExit the scene is left at once.
        if (!m_bIsQuickExit)
        {
            string vText = StrDictionary.GetClientDictionaryString("#{" + sceneClass.ExitTextID + "}");
            MessageBoxLogic.OpenOKCancelCountDownBox(vText, StrDictionary.GetSimpleString(1672044), ExitScene, null, NGUIText.Alignment.Left, 6);
        }
        else
        {
            ExitScene();
        }
    }

    public void ExitScene()
    {
        if (vMainPlayer != null)
        {
            // Pending movement is cancelled before the end-of-scene request is sent.
            vMainPlayer.CancelAllMoveOpt();
        }
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd vInfo = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd();
        vInfo.OptRequest = 0;
        Shark.NetworkSystem.Instance.SendMessage(vInfo);
    }

    public void OnChangeTargetBtnClick()
    {
        CameraLogicHelper.Instance.BeginShakeCamera();
        if (vMainPlayer != null)
        {
            vMainPlayer.SwitchTarget();
        }
    }

    public void OnUseSkillBtnClick(GameObject go)
    {
        Obj_MainPlayer vMainPlayer = ObjManager.GetInstance().MainPlayer;
        if (vMainPlayer == null)
        {
           return;
        }

        int unSkillID = -1;
        // Slot names are skill ids; a locked slot is named "-1", which parses but is never a key
        // in m_DicCDData, so the next check rejects it.
        if(!Int32.TryParse(go.name, out unSkillID))
        {
            return;
        }
 
        if(!m_DicCDData.ContainsKey(unSkillID))
        {
            return;
        }

        // IsSkillCoolDown is true once the cooldown is over, so this returns while the skill is
        // still cooling down.
        if(!IsSkillCoolDown(unSkillID)) //CD中，需要屏蔽放技能
        {
            return;
        }

        Tab_SkillEx skillEx = DataInstance<Tab_SkillEx>.Instance.GetDataById(unSkillID);
        if(skillEx == null)
        {
            return;
        }

        Tab_SkillBase tabSkillBase = DataInstance<Tab_SkillBase>.Instance.GetDataById(skillEx.BaseId);
        if(tabSkillBase == null)
        {
            return;
        }

        Transform transEffect = go.transform.Find("UseEffect");
        if(transEffect != null)
        {
            // The click effect plays before the charge check, so a skill with no charges still
            // flashes before the tip below is shown.
            PlayEffect(transEffect);
        }

        // A zero charge count blocks use only when the base skill row says the skill consumes
        // charges.
        if(m_DicCDData[unSkillID].SkillCount == 0 && tabSkillBase.IsNeedCount) 
        {
            MessageTipManager.ShowTips(161016);
            return;
        }

        vMainPlayer.UseSkillOpt(unSkillID, go);
    }

    private void OnRefreshSkill()
    {
        InitBottomRight();
    }

    private void InitPanel()
    {
        InitLeft();
        InitTopRight();
        InitBottomRight();
        // A full rebuild also clears any pending quick exit, so the next exit asks for
        // confirmation again.
        m_bIsQuickExit = false;
    }

    private void InitLeft()
    {
        int maxPoint = GetKuaFuMaxPoint();
        // Shown as "current/max"; when the activity row is missing the max is 0.
        UIManager.SetLabel(KuaFuPoint, KuaFuActivityData.KuaFuPoint.ToString()+"/"+ maxPoint.ToString());
        Tab_KuaFuActivityBase kuaFuActivityBase = DataInstance<Tab_KuaFuActivityBase>.Instance.GetDataById(KuaFuActivityData.KuaFuActivityId);
        if (kuaFuActivityBase == null)
        {
            return;
        }
        string desc = StrDictionary.GetClientDictionaryString("#{" + kuaFuActivityBase.CopySceneDesc + "}");
        UIManager.SetLabel(KuaFuActivityDesc, desc);
        desc = StrDictionary.GetClientDictionaryString("#{" + kuaFuActivityBase.GamePlayDesc + "}");
        UIManager.SetLabel(KuaFuDesc, desc);
        // Example: old 9, max 10, new 10 shows the tip; on the next refresh old is 10, so it does
        // not show again.
        if(m_OldPoint < maxPoint && KuaFuActivityData.KuaFuPoint >= maxPoint)
        {
            ShowMaxPointTips();
        }
        m_OldPoint = KuaFuActivityData.KuaFuPoint;
    }

    private void InitTopRight()
    {
        
        UpdateTimeLabel();
    }

    private void UpdateTimeLabel()
    {
        // A negative end time hides the countdown panel; it is shown again as soon as a later
        // frame sees a non-negative time.
        if(KuaFuActivityData.EndTime < 0L)
        {
            KuaFuCountDownPanel.SetActive(false);
        }
        else
        {
            KuaFuCountDownPanel.SetActive(true);
            string vTimeStr = UITool.GetLeftTimeMinAndSec(KuaFuActivityData.EndTime);
            UIManager.SetLabel(KuaFuCountDown, vTimeStr);
        }
    }

    private void InitBottomRight()
    {
        m_DicCDData.Clear();
        List<int> mePAiSkills = GameManager.gameManager.PlayerDataPool.MenPaiSkills;
        // Slot i is tested against the five buttons even when earlier entries were skipped, so
        // only the first five list entries are ever considered.
        for(int i = 0; i < mePAiSkills.Count; ++i)
        {
            int vSkillID = mePAiSkills[i];
            if(vSkillID < 0)
            {
                continue;
            }
            if(i >= SkillList.Length)
            {
                break;
            }
            OwnSkillData ownSkillData = GetSkillData(vSkillID);
            if(ownSkillData.SkillId <= 0)
            {
                continue;
            }
            // Ids 300100 through 300109 never get a slot.
            if(vSkillID >= 300100 && vSkillID < 300110)//目前为特殊技能
            {
                continue;
            }

            Tab_SkillEx skillEx = DataInstance<Tab_SkillEx>.Instance.GetDataById(vSkillID);
            // A missing table row skips only that skill; later skills are still added.
            if(skillEx == null)
            {
                continue;
            }
            SkillCDData vSkillCDData = new SkillCDData(skillEx.CDTimeId);
            vSkillCDData.SkillCount = ownSkillData.SkillCount;
            // Dictionary.Add throws if two entries resolve to the same SkillExID.
            m_DicCDData.Add(skillEx.SkillExID, vSkillCDData);
        }

        int nIndex = 0;
        // Slots are filled in the order the dictionary yields its entries.
        foreach(KeyValuePair<int, SkillCDData> vKV in m_DicCDData)
        {
            if(nIndex >= SkillList.Length)
            {
                break;
            }
            ResetSkill(SkillList[nIndex], vKV.Value, vKV.Key);
            ++nIndex;
        }

        // Any slot left over is reset to the locked look and named "-1", which clears a skill a
        // previous rebuild put there.
        for(int i = nIndex; i < SkillList.Length; ++i)
        {
            SetSkillLock(SkillList[i]);
        }
    }

    private void ResetSkill(Transform trans, SkillCDData vSkillCDData, int nSkillId)
    {
        Tab_SkillEx skillTable = DataInstance<Tab_SkillEx>.Instance.GetDataById(nSkillId);
        if (skillTable == null)
        {
            return;
        }
        vSkillCDData.Parent = trans;
        // The click handler relies on this name to find the skill.
        trans.name = nSkillId.ToString();

        Transform uiTrans = trans.Find("SkillIcon");
        if (uiTrans != null)
        {
            uiTrans.gameObject.SetActive(true);
            UIManager.SetSprite(uiTrans.GetComponent<UISprite>(), skillTable.Icon);
        }

        uiTrans = trans.Find("SkillCount");
        if (uiTrans != null)
        {
            UILabel uILabel = uiTrans.GetComponent<UILabel>();
            if(uILabel != null)
            {
                UIManager.SetLabel(uiTrans.GetComponent<UILabel>(), vSkillCDData.SkillCount.ToString());
                // An empty charge count is shown in red.
                uILabel.color = vSkillCDData.SkillCount == 0 ? Color.red : Color.white;
            }
        }

        uiTrans = trans.Find("CDIcon");
        if (uiTrans != null)
        {
            vSkillCDData.IsCoolDown = IsSkillCoolDown(nSkillId);
            // The CD overlay is shown only while cooling down, with its fill set to the fraction
            // of cooldown still left.
            uiTrans.gameObject.SetActive(!vSkillCDData.IsCoolDown);
            UISprite uISprite = uiTrans.GetComponent<UISprite>();
            if(uISprite != null)
            {
                if(!vSkillCDData.IsCoolDown)
                {
                    // Example: 1500 left of 3000 gives a fill of 0.5.
                    float fillAmount = CdData.GetCdTimeLeft(vSkillCDData.CDTimeId) / (float)CdData.GetCdTime(vSkillCDData.CDTimeId);
                    uISprite.fillAmount = fillAmount;
                }
                // The sprite and label are kept in the entry so UpdateSkillCDTime can animate them
                // each frame.
                vSkillCDData.CDSprite = uISprite;
            }
            uiTrans = uiTrans.Find("CDTimeLabel");
            if(uiTrans != null)
            {
                UILabel uIlabelCD = uiTrans.GetComponent<UILabel>();
                if(uIlabelCD != null)
                {
                    vSkillCDData.CDLabel = uIlabelCD;
                    if(!vSkillCDData.IsCoolDown)
                    {
                        UIManager.SetLabel(uIlabelCD, GetSkillCDTimeBySkilId(nSkillId));
					}
                }
            }
        }

        uiTrans = trans.Find("Lock");
        if (uiTrans != null)
        {
            uiTrans.gameObject.SetActive(false);
        }
    }

    private void SetSkillLock(Transform trans)
    {
        trans.name         = "-1";

        Transform uiTrans = trans.Find("SkillIcon");
        if (uiTrans != null)
        {
            uiTrans.gameObject.SetActive(false);
        }
 
        uiTrans = trans.Find("CDIcon");
        if (uiTrans != null)
        {
            uiTrans.gameObject.SetActive(false);
        }

        uiTrans = trans.Find("Lock");
        if (uiTrans != null)
        {
            uiTrans.gameObject.SetActive(true);
        }
    }

    private void UpdateSkillCDTime()
    {
        // The cooldown state of each entry is checked every frame, and only a change of state
        // shows or hides the overlay.
        foreach (KeyValuePair<int, SkillCDData> vKV in m_DicCDData)
        {
            int nLeftTime = CdData.GetCdTimeLeft(vKV.Value.CDTimeId);
            if (nLeftTime <= 0)
            {
                // When the cooldown just ended, the overlay is hidden and CDEndEffect plays once;
                // the flag stops it replaying on later frames.
                if(!vKV.Value.IsCoolDown)
                {
                    vKV.Value.IsCoolDown = true;
                    if(vKV.Value.CDSprite != null)
                    {
                        vKV.Value.CDSprite.gameObject.SetActive(false);
                    }
                    Transform transEffect = vKV.Value.Parent.Find("CDEndEffect");
                    if(transEffect != null)
                    {
                        PlayEffect(transEffect);
                    }    
                }
            }
            else
            {
                if (vKV.Value.IsCoolDown)
                {
                    vKV.Value.IsCoolDown = false;
                    if (vKV.Value.CDSprite != null)
                    {
                        vKV.Value.CDSprite.gameObject.SetActive(true);
                    }
                }
                // Fill shrinks from 1 toward 0 as the time left drops, while the label shows whole
                // seconds from GetSkillLeftTime.
                float vFillAmount = nLeftTime / (float)CdData.GetCdTime(vKV.Value.CDTimeId);
                if (vKV.Value.CDSprite != null)
                {
                    vKV.Value.CDSprite.fillAmount = vFillAmount;
                }

                UIManager.SetLabel(vKV.Value.CDLabel, GetSkillLeftTime(nLeftTime));
            }
        }
    }

    private void SetImmediatelyExit()
    {
        // Makes the next exit click skip the confirmation box; InitPanel resets it.
        m_bIsQuickExit = true;
    }

    private class SkillCDData
    {
        public readonly int CDTimeId;
        public int SkillCount;
        public UILabel CDLabel;
        public UISprite CDSprite;
        public Transform Parent;

        /// <summary>
        /// True once the cooldown has run out; UpdateSkillCDTime flips it on each change of state.
        /// </summary>
        public bool IsCoolDown;

        public SkillCDData(int nCDTimeId)
        {
            CDTimeId = nCDTimeId;
            CDLabel = null;
            CDSprite = null;
            Parent = null;
            IsCoolDown = false;
            SkillCount = 0;
        }
    }

    private bool IsSkillCoolDown(int nSkillId)
    {
        SkillCDData vSkillCDData = null;
        if(!m_DicCDData.TryGetValue(nSkillId, out vSkillCDData))
        {
            // An id with no entry counts as ready, though click handling has already rejected such
            // ids.
            return true;
        }
        return CdData.WhetherOutCd(vSkillCDData.CDTimeId);
    }

    private string GetSkillCDTimeStr(int nCDTimeId)
    {
        return GetSkillLeftTime(CdData.GetCdTimeLeft(nCDTimeId));
    }

    private string GetSkillLeftTime(int nTime)
    {
        // Rounds up with integer division: 2500 gives 2 + 1 = "3", and exactly 2000 gives "3" as
        // well.
        return ((nTime / 1000) + 1).ToString();
    }
   
    private string GetSkillCDTimeBySkilId(int nSkillId)
    {
        SkillCDData vSkillCDData = null;
        if (!m_DicCDData.TryGetValue(nSkillId, out vSkillCDData))
        {
            // Returns null when the id has no entry.
            return null;
        }
        return GetSkillCDTimeStr(vSkillCDData.CDTimeId);
    }

    private void PlayEffect(Transform t)
    {
        var vParticle = t.GetComponentInChildren<ParticleSystem>();
        // Stop before Play restarts the particle system from its start, even if it is still
        // playing.
        vParticle.GetComponent<ParticleSystem>().Stop();
        vParticle.GetComponent<ParticleSystem>().Play();
    }

    private int GetKuaFuMaxPoint()
    {
        Tab_KuaFuActivityBase kuaFuActivityBase = DataInstance<Tab_KuaFuActivityBase>.Instance.GetDataById(KuaFuActivityData.KuaFuActivityId);
        if(kuaFuActivityBase != null)
        {
            return kuaFuActivityBase.MaxPoint;
        }
        // Returns 0 when the activity row is missing.
        return 0;
    }

    private OwnSkillData GetSkillData(int nSkillId)
    {
        OwnSkillData[] arrSkillData = GameManager.gameManager.PlayerDataPool.OwnSkillInfo;
        // Linear search of the owned skills; when none matches, default(OwnSkillData) is returned
        // and InitBottomRight then tests its SkillId.
        for(int i = 0; i < arrSkillData.Length; ++i)
        {
            if(arrSkillData[i].SkillId == nSkillId)
            {
                return arrSkillData[i];
            }
        }
        return default(OwnSkillData);
    }

    private void ShowMaxPointTips()
    {
        // The tip stays visible for 6 seconds of Time.time, after which FixedUpdate hides it.
        m_TipsTime = Time.time + 6;
        UIManager.SetLabel(MaxPointLabel, StrDictionary.GetClientDictionaryString("#{161015}"));
        MaxPointTip.SetActive(true);
    }
}

/*
 * Drives the ladder match panel that shows the player and the opponent side by side, with their
 * HP, the round score and a countdown. InitInspector binds widgets by position in the root's
 * AttributeList, and OnEnable then subscribes the ladder handlers. LadderInitPanel fills both
 * cards from player data and LadderMatchData, while HPChange and the per-frame UpdateBlood refresh
 * HP. LadderUpdateRoundResult recomputes the score, and the round and timer events arm the
 * countdown that Update advances each frame. The countdown fields are shared state between those
 * event handlers and Update.
 */
using Games.GlobeDefine;
using Shark;
using System.Collections.Generic;
using ixlavo.hotfix;
using UnityEngine;

//对手界面
public class LadderTargetUILogic : ComponentBase
{

    private GameObject m_EffectRoot;
    private GameObject m_LadderRoundEffect;

    private UILabel m_MyName;
    private UISprite m_MyHeadIcon;
    private UILabel m_MyLevel;
    private UISprite m_MyDianFengObj;
    private UISprite m_MyMenPai;
    private UISprite m_MyHpIcon;
    private UILabel m_MyHpLabel;
    private UILabel m_MyCombatPower;

    private UILabel m_TargetName;
    private UISprite m_TargetHeadIcon;
    private UILabel m_TargetLevel;
    private UISprite m_TargetDianFengObj;
    private UISprite m_TargetMenPai;
    private UISprite m_TargetHpIcon;
    private UILabel m_TargetHpLabel;
    private UILabel m_TargetCombatPower;

    private UILabel m_TimeLimit;
    private UILabel m_LeftRound;
    private UILabel m_RightRound;

    private UISprite m_MyHeadPeiShi;
    private UISprite m_TargetHeadPeiShi;

    /// <summary>
    /// bIsCountTime gates RoundCountTime, m_nClientTime is the number written to m_TimeLimit and
    /// counted down from 90, and m_bIsFirst asks the next Update to recompute m_nDeltaTime from
    /// m_RoundEndTime.
    /// </summary>
    private bool bIsCountTime;
    private int m_nClientTime;
    private bool m_bIsFirst;
    /// <summary>
    /// m_EveryTime gathers frame time between ticks and goes back to 0 on each tick; m_nDeltaTime
    /// holds the server end time minus the current server time, divided by 1000, and is consumed in
    /// 0.1 steps.
    /// </summary>
    private float m_EveryTime;
    private float m_nDeltaTime;
    private long m_RoundEndTime;

    public override void Awake()
    {
        // InitInspector has to run first because every handler registered below writes to the
        // widgets it binds.
        InitInspector();
        // Calling OnEnable with the root's own name subscribes the ladder events at creation
        // through the same name check an OnEnableLogic event uses; the two registrations below let
        // later enable and disable events for this object subscribe and unsubscribe again.
        OnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnEnableLogic, OnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnDisableLogic, OnDisable);
        base.Awake();
    }

    private void InitInspector()
    {
        bIsCountTime = false;
        m_nClientTime = 90;
        m_bIsFirst = true;
        m_EveryTime = 0;
        m_nDeltaTime = 0;

        // Widgets are taken by fixed index 0 to 22 from the AttributeList, so the list on the
        // prefab must keep exactly this order; reordering it binds labels to the wrong objects or
        // leaves GetComponent returning null.
        AttributeList tComponent = rootObj.GetComponent<AttributeList>();
        List<GameObject> list = tComponent.m_lstGameObj;

        m_EffectRoot = list[0];
        m_LadderRoundEffect = list[1];

        m_MyName = list[2].GetComponent<UILabel>();
        m_MyHeadIcon = list[3].GetComponent<UISprite>();
        m_MyLevel = list[4].GetComponent<UILabel>();
        m_MyDianFengObj = list[5].GetComponent<UISprite>();
        m_MyMenPai = list[6].GetComponent<UISprite>();
        m_MyHpIcon = list[7].GetComponent<UISprite>();
        m_MyHpLabel = list[8].GetComponent<UILabel>();
        m_MyCombatPower = list[9].GetComponent<UILabel>();

        m_TargetName = list[10].GetComponent<UILabel>();
        m_TargetHeadIcon = list[11].GetComponent<UISprite>();
        m_TargetLevel = list[12].GetComponent<UILabel>();
        m_TargetDianFengObj = list[13].GetComponent<UISprite>();
        m_TargetMenPai = list[14].GetComponent<UISprite>();
        m_TargetHpIcon = list[15].GetComponent<UISprite>();
        m_TargetHpLabel = list[16].GetComponent<UILabel>();
        m_TargetCombatPower = list[17].GetComponent<UILabel>();

        m_TimeLimit = list[18].GetComponent<UILabel>();
        m_LeftRound = list[19].GetComponent<UILabel>();
        m_RightRound = list[20].GetComponent<UILabel>();
        m_MyHeadPeiShi = list[21].GetComponent<UISprite>();
        m_TargetHeadPeiShi = list[22].GetComponent<UISprite>();
    }

    //可在这里注册
    private void OnEnable(string str)
    {
        // Enable events carry an object name, and only the one naming this panel's root goes on to
        // subscribe.
        if (!IsEqualObjName(str))
        {
            return;
        }
        // Each subscription here is matched by an UnRegisterEvent with the same type arguments in
        // OnDisable; keep the two lists in step so a disable removes everything an enable added.
        CEventManager.Instance.RegisterEvent<int, long>(EEventType.LadderRoundChange, ShowLadderRoundEffect);
        CEventManager.Instance.RegisterEvent(EEventType.LadderInitPanel, InitPanel);
        CEventManager.Instance.RegisterEvent<int, long, long>(EEventType.HPChange, UpdateTargetHp);
        CEventManager.Instance.RegisterEvent(EEventType.LadderUpdateRoundResult, UpdateRoundResult);
        CEventManager.Instance.RegisterEvent(EEventType.LadderRestCountTime, RestLadderCountTime);
        CEventManager.Instance.RegisterEvent<long>(EEventType.LadderStartCountTime, StartLadder30CountTime);
    }

    //取消到这里
    private void OnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        CEventManager.Instance.UnRegisterEvent<int,long>(EEventType.LadderRoundChange, ShowLadderRoundEffect);
        CEventManager.Instance.UnRegisterEvent(EEventType.LadderInitPanel, InitPanel);
        CEventManager.Instance.UnRegisterEvent<int, long, long>(EEventType.HPChange, UpdateTargetHp);
        CEventManager.Instance.UnRegisterEvent(EEventType.LadderUpdateRoundResult, UpdateRoundResult);
        CEventManager.Instance.UnRegisterEvent(EEventType.LadderRestCountTime, RestLadderCountTime);
        CEventManager.Instance.UnRegisterEvent<long>(EEventType.LadderStartCountTime, StartLadder30CountTime);
    }

    public override void Dispose()
    {
        // The ladder handlers are dropped under the root's own name before the enable and disable
        // listeners themselves are removed.
        OnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnEnableLogic, OnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnDisableLogic, OnDisable);
    }

    public override void Update()
    {
        // Both run every frame: my HP is polled from player data rather than waiting for HPChange,
        // and the countdown only advances while bIsCountTime is set.
        UpdateBlood();
        RoundCountTime();
    }

    private void InitPanel()
    {
        // The round score goes back to 0 and 0 before both cards are filled.
        m_LeftRound.text = "0";
        m_RightRound.text = "0";
        InitMySelf();
        InitTarget();
       
    }

    //初始化自己的信息
    private void InitMySelf()
    {
        m_MyName.text = Singleton<ObjManager>.Instance.MainPlayer.BaseAttr.RoleName;
        // Levels above 370 are shown minus 370 with the DianFengLvl_00 sprite, so level 385 shows
        // "15"; 370 and below show unchanged with DianFengLvl_01.
        if (GameManager.gameManager.PlayerDataPool.AttrData.Level > 370)
        {
            m_MyLevel.text = "" + (GameManager.gameManager.PlayerDataPool.AttrData.Level - 370);
            m_MyDianFengObj.spriteName = "DianFengLvl_00";
        } 
        else 
        {
            m_MyLevel.text = "" + GameManager.gameManager.PlayerDataPool.AttrData.Level;
            m_MyDianFengObj.spriteName = "DianFengLvl_01";
        }
        //职业头像
        Tab_OccupationBase vTabOccupation = DataInstance<Tab_OccupationBase>.Instance.GetDataById(Singleton<ObjManager>.Instance.MainPlayer.MenPai);
        // The head icon comes through three tables: MenPai to OccupationBase, its RoleBaseId to
        // RoleBaseAttr, then CharModelID to CharModel. A missing row or a -1 id at either step
        // leaves the previous sprite in place.
        if (vTabOccupation != null && vTabOccupation.RoleBaseId != -1)
        {
            Tab_RoleBaseAttr vTabRoleBase = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(vTabOccupation.RoleBaseId);
            if (vTabRoleBase != null && vTabRoleBase.CharModelID != -1)
            {
                Tab_CharModel vTabCharModel = DataInstance<Tab_CharModel>.Instance.GetDataById(vTabRoleBase.CharModelID);
                m_MyHeadIcon.spriteName = vTabCharModel.HeadPic;
            }
        }

        //职业头像
        int nJobId = GameManager.gameManager.PlayerDataPool.ChangeJobId;
        // The badge uses the change-job id, which is separate from the MenPai used for the head
        // icon; MakePixelPerfect resizes the sprite to its new image.
        Tab_ChangeJobBase vChangeJob = DataInstance<Tab_ChangeJobBase>.Instance.GetDataById(nJobId);
        if (vChangeJob != null) {
            m_MyMenPai.spriteName = vChangeJob.HeadPic;
            m_MyMenPai.MakePixelPerfect();
        }

        m_MyCombatPower.text = GameManager.gameManager.PlayerDataPool.AttrData.CombatValue.ToString();

        //头像配饰
        if (m_MyHeadPeiShi != null)
        {
            PeiShiDatacs.SetPeiShi_Head(m_MyHeadPeiShi, GameManager.gameManager.PlayerDataPool.PeiShiData.CurHeadPeiShiID);
        }
      
    }

    private void UpdateBlood()
    {
        if (GameManager.gameManager.PlayerDataPool != null)
        {
            long lHp = GameManager.gameManager.PlayerDataPool.AttrData.CurHp;

            long lHpMax = GameManager.gameManager.PlayerDataPool.AttrData.MaxHP;

            // The label is written before the zero check, so it still refreshes when MaxHP is 0;
            // only the fill bar is skipped in that case.
            m_MyHpLabel.text = ixlavo.hotfix.Utils.GetHpString(lHp, true) + "/" + ixlavo.hotfix.Utils.GetHpString(lHpMax, true);

            if (lHpMax == 0)
                return;

            //进度比
            float f = (float)lHp / (float)lHpMax;

            // A small positive ratio is raised to 0.01 so any positive HP keeps a visible sliver;
            // for example, 4 of 1000 HP gives 0.004, which is drawn as 0.01.
            if (f > 0 && f < 0.01)
            {
                f = 0.01f;
            }

            // Zero or negative ratios draw an empty bar, and ratios above 1 pass through
            // unchanged.
            if (f > 0) 
            {
                m_MyHpIcon.fillAmount = f;
            }
            else {
                m_MyHpIcon.fillAmount = 0;
            }
        }
    }

    //初始化对方信息
    private void InitTarget()
    {
        // The opponent card reads only LadderMatchData, so that data has to be filled before
        // LadderInitPanel is raised.
        LadderData vData = GameManager.gameManager.PlayerDataPool.LadderMatchData;

        m_TargetName.text = vData.TargetName;

        // This follows the same rule as my level: above 370 shows TargetLvl minus 370 with
        // DianFengLvl_00.
        if (vData.TargetLvl > 370)
        {
            m_TargetLevel.text = "" + (vData.TargetLvl - 370);
            m_TargetDianFengObj.spriteName = "DianFengLvl_00";
        }
        else
        {
            m_TargetLevel.text = "" + vData.TargetLvl;
            m_TargetDianFengObj.spriteName = "DianFengLvl_01";
        }

        //职业头像
        int vNewOccupation = ((int)(vData.TargetProfession / 10)) * 10;
        // The head icon looks up the profession rounded down to a multiple of ten, so 23 becomes
        // 20, while the badge below uses the unrounded value; the rest of the lookup chain matches
        // InitMySelf.
        Tab_OccupationBase vTabOccupation = DataInstance<Tab_OccupationBase>.Instance.GetDataById(vNewOccupation);
        if (vTabOccupation != null && vTabOccupation.RoleBaseId != -1)
        {
            Tab_RoleBaseAttr vTabRoleBase = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(vTabOccupation.RoleBaseId);
            if (vTabRoleBase != null && vTabRoleBase.CharModelID != -1)
            {
                Tab_CharModel vTabCharModel = DataInstance<Tab_CharModel>.Instance.GetDataById(vTabRoleBase.CharModelID);
                m_TargetHeadIcon.spriteName = vTabCharModel.HeadPic;
            }
        }

        //职业头像
        int nOccupationId = vData.TargetProfession;
        Tab_ChangeJobBase vChangeJob = DataInstance<Tab_ChangeJobBase>.Instance.GetDataById(nOccupationId);
        if (vChangeJob != null)
        {
            // The opponent badge takes TargetHeadPic from the change-job row, not HeadPic as on my
            // card.
            m_TargetMenPai.spriteName = vChangeJob.TargetHeadPic;
            m_TargetMenPai.MakePixelPerfect();
        }

        m_TargetCombatPower.text = vData.TargetCombatPower.ToString();

        //头像配饰
        if (m_TargetHeadPeiShi != null)
        {
            PeiShiDatacs.SetPeiShi_Head(m_TargetHeadPeiShi, GameManager.gameManager.PlayerDataPool.LadderMatchData.TargetHeadPeiShiId);
        }
    }

    //刷新对方血量
    private void UpdateTargetHp(int nObjId,long lCurHp,long lHpMax)
    {
        // Nothing is updated while MainPlayer is null.
        if (Singleton<ObjManager>.Instance.MainPlayer != null)
        {
            // Any object whose id differs from the main player's ServerID is taken as the
            // opponent, and both its label and its fill bar are set.
            if (Singleton<ObjManager>.Instance.MainPlayer.ServerID != nObjId)
            {
                m_TargetHpLabel.text = ixlavo.hotfix.Utils.GetHpString(lCurHp, true) + "/" + ixlavo.hotfix.Utils.GetHpString(lHpMax, true);
                //对方位置
                m_TargetHpIcon.fillAmount = (float)lCurHp / (float)lHpMax;
            }
            else {
                // For the main player only the label is set; the fill bar is left to UpdateBlood,
                // which also rewrites this label from player data on the next frame.
                m_MyHpLabel.text = ixlavo.hotfix.Utils.GetHpString(lCurHp, true) + "/" + ixlavo.hotfix.Utils.GetHpString(lHpMax, true);
            }
        }
    }

    //开始30秒计时
    private void StartLadder30CountTime(long lEndTime)
    {
        // Only the flag and the end time change here; m_nClientTime and m_bIsFirst keep their
        // values, so m_nDeltaTime is recomputed from this end time only if m_bIsFirst is still
        // true.
        bIsCountTime = true;
        m_RoundEndTime = lEndTime;
    }

    //重置计时时间
    private void RestLadderCountTime()
    {
        // Stopping the count leaves m_nClientTime as it is; only the shown text returns to 90
        // until ShowLadderRoundEffect resets the counter.
        bIsCountTime = false;
        m_TimeLimit.text = "90";
    }

    //循环特效
    private void ShowLadderRoundEffect(int nIndex, long lEndTicks)
    {
        // Starting a round restarts the display at 90 and sets m_bIsFirst, so the next Update
        // recomputes the delta from lEndTicks.
        bIsCountTime = true;
        m_bIsFirst = true;
        m_nClientTime = 90;
        // Each call clones the effect template as a new child of m_EffectRoot and hands it the
        // round index.
        GameObject vEffectObj = NGUITools.AddChild(m_EffectRoot, m_LadderRoundEffect);
        LadderRoundEffect vEffect = CheckAndAddComp<LadderRoundEffect>(vEffectObj);
        vEffect.InitEffect(nIndex);
        m_RoundEndTime = lEndTicks;
    }

    //倒计时处理
    private void RoundCountTime()
    {
        if (!bIsCountTime)
            return;

        if (m_bIsFirst)
        {
            // The remaining time is read from the server clock once per round; later frames work
            // from this cached value.
            m_nDeltaTime = (m_RoundEndTime - ServerTimeHelper.CurServerTime) / 1000;
            m_bIsFirst = false;
        }

        // While at least 0.1 remains in the delta, the display ticks every 0.9 s of frame time and
        // the delta drops by 0.1 per tick. For example, a delta of 5 allows roughly 49 such fast
        // ticks before the one-second branch below takes over.
        if (m_nDeltaTime >= 1 / (float)10)
        {
            // In both branches the count stops at 0 and does not go below it.
            if (m_nClientTime == 0)
                return;


            // The frame's elapsed time is added once per Update call, so tick speed follows real
            // elapsed time.
            m_EveryTime += Time.deltaTime;

            if (m_EveryTime >= 0.9)
            {
                m_nDeltaTime -= 1 / (float)10;
                m_nClientTime--;
                m_TimeLimit.text = m_nClientTime.ToString();
                // Resetting to 0 rather than subtracting the interval drops any overshoot, so each
                // tick takes at least the full interval.
                m_EveryTime = 0;
            }

        }
        else
        {
            if (m_nClientTime == 0)
                return;

            m_EveryTime += Time.deltaTime;

            // Once the server delta is used up, the display falls back to one step per second of
            // frame time.
            if (m_EveryTime >= 1)
            {
                m_nClientTime--;
                m_TimeLimit.text = m_nClientTime.ToString();
                m_EveryTime = 0;
            }
        }
    }

    //每小局胜负处理
    private void UpdateRoundResult()
    {
        // The score is rebuilt from the whole result list on each event, so a repeated event does
        // not count results twice.
        List<int> vRoundResult = GameManager.gameManager.PlayerDataPool.LadderMatchData.RoundResultList;
        float nLeftWin = 0;
        float nRightWin = 0;
        // A win scores 1 for the left side, a loss scores 1 for the right, and a draw gives 0.5 to
        // each; results Win, Draw, Lose, Win show "2.5" and "1.5". Other values add nothing.
        for (int i = 0; i < vRoundResult.Count; ++i)
        {
            switch ((ELadderRoundResult)(vRoundResult[i]))
            {
                case ELadderRoundResult.Draw:
                    nLeftWin += 0.5f;
                    nRightWin += 0.5f;
                    break;
                case ELadderRoundResult.Win:
                    nLeftWin++;
                    break;
                case ELadderRoundResult.Lose:
                    nRightWin++;
                    break;
            }
        }
        m_LeftRound.text = nLeftWin.ToString();
        m_RightRound.text = nRightWin.ToString();
    }


}

/*
 * Plays a skill-obtained tip. A Tab_FunctionBase row and a slot index arrive through
 * ET_UST_GET_SKILL; the icon and name are filled, and half a second later the fly-to target and
 * shrink scale are computed. The icon then tweens towards a widget in another UI, either when the
 * close button is pressed or on its own after five seconds. When the position tween finishes,
 * CallBack fires blood or skill events and closes the tip. Dispose fires the matching events again
 * through OnDestroy and restarts main-line mission path search, while m_SkillIndex drives every
 * switch.
 */
using System.Collections;
using System.Collections.Generic;
using Shark;
using UnityEngine;

public class TipGetSkillLogic : ComponentBase
{
    /// <summary>
    /// These values are the slot indices passed to InitGetSkill: 0 is blood and 1 to 5 are skills.
    /// Each skill's value is also its position in the list that GetSkillId builds.
    /// </summary>
    private enum ESkillType
    {
        Type_Blood,   // 血脉 
        Type_Skill_1, //普通首势
        Type_Skill_2, //E首势
        Type_Skill_3, //门派招式1
        Type_Skill_4, //门派招式2
        Type_Skill_5, //门派招式3
    }

    private GameObject m_FuncObj;
    private GameObject m_EffectRoot;
    private GameObject m_EffectObj;
    private GameObject m_HidePanel;
    private TweenPosition m_TweenPosition;
    private TweenScale m_TweenScale;
    private UISprite m_SkillIcon;
    private UILabel m_SkillName;
    /// <summary>
    /// Stays -1 until InitGetSkill runs. With -1 no switch in this class matches, so no blood or
    /// skill events fire.
    /// </summary>
    private int m_SkillIndex;
    /// <summary>
    /// Seconds added up in Update while m_bIsAuto is true, starting from 0.
    /// </summary>
    private float m_TotalTime;
    /// <summary>
    /// True until the close button is pressed. While it is true, Update starts the fly-out after
    /// five seconds.
    /// </summary>
    private bool m_bIsAuto;
    Tab_FunctionBase m_Data;

    private void InitAttr()
    {
        m_SkillIndex = -1;
        m_bIsAuto = true;
    }

    /// <summary>
    /// Widgets are taken by position from the AttributeList lists, and object 0 must carry both
    /// tweens. The position tween's finish handler is CallBack, which ends the tip.
    /// </summary>
    private void InitInspector()
    {
        AttributeList att = GetAttrList();
        List<GameObject> goList = att.m_lstGameObj;
        List<UISprite> spriteList = att.m_lstSprite;
        List<UILabel> labelList = att.m_lstLabel;
        List<UIButton> btnList = att.m_lstUIButton;
        m_FuncObj = goList[0];
        m_EffectRoot = goList[1];
        m_EffectObj = goList[2];
        m_HidePanel = goList[3];
        m_TweenPosition = goList[0].GetComponent<TweenPosition>();
        m_TweenScale = goList[0].GetComponent<TweenScale>();
        m_TweenPosition.SetOnFinished(new EventDelegate.Callback(CallBack));
        m_SkillIcon = spriteList[0];
        m_SkillName = labelList[0];
        btnList[0].onClick.Add(new EventDelegate(CloseBtnOnClick));
    }

    #region 
    /// <summary>
    /// Auto-combat and auto-search stop while the tip is up. The skill event is subscribed once
    /// directly, then the visibility events keep that subscription in step with the UI being shown
    /// or hidden.
    /// </summary>
    public override void Awake()
    {
        InitAttr();
        InitInspector();
        Singleton<ObjManager>.Instance.MainPlayer.LeaveAutoCombat();
        GameManager.gameManager.AutoSearch.Stop();
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_SET_UI_VISIBLED, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_SET_UI_INVISIBLE, HandleOnDisable);
    }

    /// <summary>
    /// Visibility events carry a UI name, and only names matching this root object toggle the
    /// subscription.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent<Tab_FunctionBase, int>(EEventType.ET_UST_GET_SKILL, InitGetSkill);
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent<Tab_FunctionBase, int>(EEventType.ET_UST_GET_SKILL, InitGetSkill);
    }

    /// <summary>
    /// Unsubscribes in the reverse order of Awake, then runs OnDestroy, which fires the slot events
    /// and restarts main-line path search.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);

        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_SET_UI_VISIBLED, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_SET_UI_INVISIBLE, HandleOnDisable);
        OnDestroy();
    }
    #endregion

    /// <summary>
    /// After five seconds PlayEffect runs on every frame until m_bIsAuto is cleared. Each time, it
    /// hides the effect root and calls PlayForward on both tweens.
    /// </summary>
    public override void Update()
    {
        if (!m_bIsAuto)
        {
            return;
        }

        m_TotalTime += Time.deltaTime;
        if (m_TotalTime > 5f)
        {
            PlayEffect();
        }
    }

    /// <summary>
    /// Blood fires ET_UST_ACTIVE_BLOOD, and skill slots set the player to non-idle. After that,
    /// path search restarts for the first main-line mission in the list, if there is one.
    /// </summary>
    private void OnDestroy()
    {
        switch (m_SkillIndex)
        {
            case (int)ESkillType.Type_Blood:
                CEventManager.Instance.FireEvent(EEventType.ET_UST_ACTIVE_BLOOD);
                break;
            case (int)ESkillType.Type_Skill_1:
            case (int)ESkillType.Type_Skill_2:
            case (int)ESkillType.Type_Skill_3:
            case (int)ESkillType.Type_Skill_4:
            case (int)ESkillType.Type_Skill_5:
                CEventManager.Instance.FireEvent<bool>(EEventType.ET_PLAYER_IDLE, false);
                break;
        }

        List<MissionUnit> inProgressMissionList = GameManager.gameManager.MissionManager.GetMissionsByType(EMission_Type.EMT_MainLine);
        if (inProgressMissionList.Count > 0)
        {
            MissionUnit mainMission = inProgressMissionList[0];
            GameManager.gameManager.MissionManager.OnMissionPathSearch(mainMission, false);
        }
    }

    /// <summary>
    /// Blood uses a fixed sprite at 118 pixels. Skill slots look up icon and name through
    /// GetSkillIcon with the same number as the enum value, at 68 pixels. An index outside 0 to 5
    /// leaves the icon unchanged. The effect prefab is cloned under its root, and InitEffect is
    /// scheduled half a second later.
    /// </summary>
    public void InitGetSkill(Tab_FunctionBase vData, int nSkillnIndex)
    {
        m_Data = vData;
        m_SkillIndex = nSkillnIndex;
        switch (nSkillnIndex)
        {
            case (int)ESkillType.Type_Blood:
                m_SkillIcon.spriteName = "xuemai_Skill_00";
                m_SkillName.text = StrDictionary.GetSimpleString(1662309);
                m_SkillIcon.width = 118;
                m_SkillIcon.height = 118;
                break;
            case (int)ESkillType.Type_Skill_1:
                m_SkillIcon.spriteName = GetSkillIcon(1);
                m_SkillIcon.width = 68;
                m_SkillIcon.height = 68;
                break;
            case (int)ESkillType.Type_Skill_2:
                m_SkillIcon.spriteName = GetSkillIcon(2);
                m_SkillIcon.width = 68;
                m_SkillIcon.height = 68;
                break;
            case (int)ESkillType.Type_Skill_3:
                m_SkillIcon.spriteName = GetSkillIcon(3);
                m_SkillIcon.width = 68;
                m_SkillIcon.height = 68;
                break;
            case (int)ESkillType.Type_Skill_4:
                m_SkillIcon.spriteName = GetSkillIcon(4);
                m_SkillIcon.width = 68;
                m_SkillIcon.height = 68;
                break;
            case (int)ESkillType.Type_Skill_5:
                m_SkillIcon.spriteName = GetSkillIcon(5);
                m_SkillIcon.width = 68;
                m_SkillIcon.height = 68;
                break;
        }
        NGUITools.AddChild(m_EffectRoot, m_EffectObj);
        StartCoroutineManager.inst.ProcessFun(InitSkillEffect());
    }

    /// <summary>
    /// The occupation row is only checked for existence, and the skill id comes from GetSkillId. As
    /// a side effect, this sets the skill name label. When either row is missing, it logs and
    /// returns an empty sprite name.
    /// </summary>
    private string GetSkillIcon(int nSkillIndex)
    {
        Tab_OccupationBase occData = DataInstance<Tab_OccupationBase>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.AttrData.MenPai);
        if (occData != null)
        {
            int skillID = GetSkillId(nSkillIndex);
            Tab_SkillEx skillData = DataInstance<Tab_SkillEx>.Instance.GetDataById(skillID);
            if (skillData == null)
            {
                Debug.LogError("表 Tab_SkillEx ID为 " + skillID + " 的数据不存在");
                return string.Empty;
            }
            m_SkillName.text = skillData.Name;
            return skillData.Icon;
        }
        else
        {
            Debug.LogError("表 Tab_OccupationBase ID为 " + GameManager.gameManager.PlayerDataPool.AttrData.MenPai + " 的数据不存在");
            return string.Empty;
        }
    }

    /// <summary>
    /// Builds one id per sect skill, replacing each sect skill with the first ShenTong id that has
    /// the same value divided by 100. For example, sect skills 10101 and 10201 with ShenTong list
    /// 10205 give 10101 and 10205. The result is indexed directly, so nSkillIndex must be below the
    /// sect skill count.
    /// </summary>
    private int GetSkillId(int nSkillIndex)
    {
        List<int> skillIdList = new List<int>();
        List<int> shenTongList = GameManager.gameManager.PlayerDataPool.GetShenTongList();
        for (int i = 0; i < GameManager.gameManager.PlayerDataPool.MenPaiSkills.Count; i++)
        {
            int j = 0;
            for (; j < shenTongList.Count; j++)
            {
                if (GameManager.gameManager.PlayerDataPool.MenPaiSkills[i] / 100 == shenTongList[j] / 100)
                {
                    skillIdList.Add(shenTongList[j]);
                    break;
                }
            }
            if (j == shenTongList.Count)
            {
                skillIdList.Add(GameManager.gameManager.PlayerDataPool.MenPaiSkills[i]);
            }
        }
        return skillIdList[nSkillIndex];
    }

    /// <summary>
    /// Hides the effect first, then plays both tweens forward together; the position tween's finish
    /// calls CallBack.
    /// </summary>
    private void PlayEffect()
    {
        if (m_EffectRoot.activeSelf)
        {
            m_EffectRoot.SetActive(false);
        }

        m_TweenPosition.PlayForward();
        m_TweenScale.PlayForward();
    }

    #region Btn
    /// <summary>
    /// Stops the auto timer so Update no longer replays the tweens, then starts the fly-out at
    /// once.
    /// </summary>
    public void CloseBtnOnClick()
    {
        m_HidePanel.SetActive(false);
        m_bIsAuto = false;
        PlayEffect();
    }
    #endregion

    /// <summary>
    /// Waits 0.5 seconds before InitEffect reads the target position.
    /// </summary>
    private IEnumerator InitSkillEffect()
    {
        yield return new WaitForSeconds(0.5f);
        InitEffect();
    }

    /// <summary>
    /// Returns with nothing set if no data arrived. The target is m_Data.MovePath under the UI
    /// named m_Data.UIName. A missing UI is logged and the scale and sound still apply, while a
    /// missing path is logged and returns early.
    /// </summary>
    private void InitEffect()
    {
        if (m_Data == null)
        {
            return;
        }
        GameObject uiObj = UIManager.GetUIByName(m_Data.UIName);
        if (uiObj != null)
        {
            Transform targetTransform = uiObj.transform.Find(m_Data.MovePath);
            if (targetTransform == null)
            {
                Debug.LogError("表 Tab_FunctionBase ID 为 " + m_Data.ID + " " + m_Data.FunctionName + " 功能的数据飞行目标 " + m_Data.UIName + "/" + m_Data.MovePath + " 路径配置错误!");
                return;
            }
            GameObject targetObj = targetTransform.gameObject;
            if (targetObj != null)
            {
                // m_FuncObj's local position is taken as a point in the target's space and turned
                // into world space. It is then expressed in m_FuncObj's own space and becomes the
                // tween's end point.
                Vector3 newPos = targetObj.transform.TransformPoint(m_FuncObj.transform.localPosition);
                Vector3 relativePos = m_FuncObj.transform.InverseTransformPoint(newPos);
                m_TweenPosition.to = relativePos;
            }
            else
            {
                Debug.LogError("Tab_FunctionBase MovePath is Error");
            }
        }
        else
        {
            Debug.LogError("Tab_FunctionBase UIName is Error");
        }

        // Scale shrinks from 1 to 0.82 for blood or to 0.63 for skills. Any other index keeps the
        // tween's existing end scale.
        m_TweenScale.from = new Vector3(1f, 1f, 1f);
        switch (m_SkillIndex)
        {
            case (int)ESkillType.Type_Blood:
                m_TweenScale.to = new Vector3(0.82f, 0.82f, 0.82f);
                break;
            case (int)ESkillType.Type_Skill_1:
            case (int)ESkillType.Type_Skill_2:
            case (int)ESkillType.Type_Skill_3:
            case (int)ESkillType.Type_Skill_4:
            case (int)ESkillType.Type_Skill_5:
                m_TweenScale.to = new Vector3(0.63f, 0.63f, 0.63f);
                break;
        }
        GameManager.gameManager.SoundManager.PlaySoundEffect(SoundConst.SOUND_UIGETSKILL);
    }

    /// <summary>
    /// Skill slots report a zero-based index, so slot 1 sends 0 and slot 5 sends 4. The tip closes
    /// in every case.
    /// </summary>
    public void CallBack()
    {
        switch (m_SkillIndex)
        {
            case (int)ESkillType.Type_Blood:
                CEventManager.Instance.FireEvent(EEventType.ET_UST_ACTIVE_BLOOD);
                break;
            case (int)ESkillType.Type_Skill_1:
            case (int)ESkillType.Type_Skill_2:
            case (int)ESkillType.Type_Skill_3:
            case (int)ESkillType.Type_Skill_4:
            case (int)ESkillType.Type_Skill_5:
                CEventManager.Instance.FireEvent<int>(EEventType.ET_UST_USE_SKILL, m_SkillIndex - 1);
                CEventManager.Instance.FireEvent<bool>(EEventType.ET_PLAYER_IDLE, false);
                break;
        }
        UIManager.CloseUI(UINameConst.tip_get_skill);
    }
}

/*
 * Drives a character model shown on a role selection screen. OnReloadModelOver attaches effect and
 * animation components once a model has loaded, reads the model's animation path, and applies the
 * wing and activity avatar from the list entry. Update chains animations by playing each clip's
 * NextAnimId when the current clip ends, and replays the wing effect every WingShowDelay seconds.
 * Awake and OnDisable preset the wing timer so the first replay comes about one second later.
 */
using UnityEngine;
using Games.Animation_Modle;
using Games;
using Shark;

public class Obj_SelectRole : ComponentBase
{
    private bool m_bIsLogin;                                      //是否是登陆场景
    private CharListUnit m_CharListUnit;                          //保存列表项
    private EffectLogic m_EffectLogic;                            //特效组件
    private AnimationLogic m_AnimLogic;                           //动作组件
    private int m_CharModelId;                                    //模型Id
    
    /// <summary>
    /// Seconds counted toward the next wing replay; it is compared against WingShowDelay.
    /// </summary>
    private float m_fWingCurrentDelay = -1;                       //翅膀
    private int m_CurrentWingEffectId = -1;
    private int WingShowDelay = 10;                                
    
    public AnimationLogic AnimLogic { get { return m_AnimLogic; } }
    public EffectLogic EffectLogic { get { return m_EffectLogic; } }

    public override void Awake()
    {
        m_bIsLogin = false;
        // Runs before WingShowDelay is reassigned, so it uses the initializer's 10: starting at 9
        // makes the first wing play about one second in.
        m_fWingCurrentDelay = WingShowDelay - 1;
        m_CurrentWingEffectId = -1;
        WingShowDelay = 10;

        m_EffectLogic = null;
        m_AnimLogic = null;
    }
    public override void Dispose()
    {
        m_CharListUnit = null;
        m_AnimLogic = null;
        m_EffectLogic = null;
        UnityEngine.GameObject.Destroy(rootObj);
    }

    public void OnReloadModelOver(int nCharModelId, CharListUnit vCharListUnit)
    {
        // The components are added once and kept across reloads, so the effect component is set up
        // with the model id of the first load only.
        if (null == m_EffectLogic)
        {
            m_EffectLogic = this.CheckAndAddComp<EffectLogic>(rootObj);
            m_EffectLogic.InitEffect(rootObj, null, nCharModelId);
        }
        if (null == m_AnimLogic)
        {
            m_AnimLogic = this.CheckAndAddComp<AnimationLogic>(rootObj);
        }

        m_CharModelId = nCharModelId;

        Tab_CharModel tData = DataInstance<Tab_CharModel>.Instance.GetDataById(nCharModelId);
        if (null != tData)
        {
            m_AnimLogic.AnimResFilePath = tData.AnimPath;
        }

        m_AnimLogic.CharModelId = nCharModelId;
        // InitState runs only when the root has a child named Model.
        Transform model = rootTransform.Find("Model");
        if (model)
        {
            m_AnimLogic.InitState(model.gameObject);
        }
        m_bIsLogin = vCharListUnit != null;
        m_CharListUnit = vCharListUnit;

        // Wing and outfit come from the unit passed to this call.
        if (m_CharListUnit != null)
        {
            InitWing(m_CharListUnit.WingId);
            InitActivityAvatar(m_CharListUnit.ActivityAvatarId);
        }
    }

    void InitWing(int nWingId)
    {
        Tab_WingTransmog tData = DataInstance<Tab_WingTransmog>.Instance.GetDataById(nWingId);
        if (null != tData)
        {
            m_CurrentWingEffectId = tData.EffectID;
        }
        else
        {
            // An unknown wing id stops the previous wing and clears its effect id.
            StopWingEffect();
            m_CurrentWingEffectId = -1;
        }
    }

    void InitActivityAvatar(int nAvatarId)
    {
        Tab_ActivityShowBase data = DataInstance<Tab_ActivityShowBase>.Instance.GetDataById(nAvatarId);
        if (null != data)
        {
            // Integer division picks the list entry: a CharMenPai of 20 or 25 gives 20/10-1 = 1.
            int index = m_CharListUnit.CharMenPai / 10 - 1;
            m_EffectLogic.PlayEffect(data.EffectIDList[index]);
        }
    }

    public void OnDisable()
    {
        m_fWingCurrentDelay = WingShowDelay - 1;
        // Setting the timer back to 9 makes the wing show again about one second after the object
        // is enabled.
        m_EffectLogic.ClearEffect();
    }

    public override void Update()
    {
        if (false == rootObj || false == rootObj.activeInHierarchy)
        {
            return;
        }
        // Moves on only when no clip is playing and nothing is still loading; a negative
        // NextAnimId falls back to animation 0.
        if (null != m_AnimLogic && null != m_AnimLogic.Animation && !m_AnimLogic.Animation.isPlaying && m_AnimLogic.LoadingCount <= 0)
        {
            Tab_Animation tAnim = DataInstance<Tab_Animation>.Instance.GetDataById(m_AnimLogic.CurAnimId);
            if (null != tAnim)
            {
                int nNextAnimId = tAnim.NextAnimId;
                if (nNextAnimId < 0)
                {
                    nNextAnimId = 0;
                }
                m_AnimLogic.Play(nNextAnimId);
            }
        }
        if (m_CurrentWingEffectId != -1)
        {
            UpdateWingEffect();
        }
    }

    public void UpdateWingEffect()
    {
        m_fWingCurrentDelay += Time.deltaTime;
        if (m_fWingCurrentDelay >= WingShowDelay)
        {
            PlayWingEffect();
            // The timer resets even when PlayWingEffect returned early, so a model without a wing
            // bind point simply waits another full cycle.
            m_fWingCurrentDelay = 0;
        }
    }

    public void PlayWingEffect()
    {
        // A WingPoint bind point is needed; without one, nothing plays.
        if (null == m_EffectLogic || !m_EffectLogic.IsHaveBindPoint("WingPoint"))
        {
            return;
        }

        if (m_CurrentWingEffectId != -1)
        {
            // Stopping first makes each cycle restart the wing effect from its beginning.
            StopWingEffect();
            m_EffectLogic.PlayEffect(m_CurrentWingEffectId);
        }
    }

    public void StopWingEffect()
    {
        if (m_CurrentWingEffectId != -1)
        {
            m_EffectLogic.StopEffect(m_CurrentWingEffectId);
        }
    }

    /// <summary>
    /// Stops the given sound through the global SoundManager and leaves this object's state
    /// unchanged.
    /// </summary>
    public void StopPreSound(int SoundID)
    {
        GameManager.gameManager.SoundManager.StopSoundEffect(SoundID);
    }
}

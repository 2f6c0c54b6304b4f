/*
 * Drives a character model's animation and a repeating wing effect on the component lifecycle.
 * InitAnimation creates the effect and animation logic components once, sets the model's animation
 * path from its table row and binds to the Animation on the child named Model. Update then chains
 * each finished clip to its NextAnimId. InitWing picks the effect to repeat, and Update replays it
 * each time a timer passes WingShowDelay seconds. OnDisable and Dispose stop or drop the effects
 * and preset the timer so the wing shows soon after reuse.
 */
using UnityEngine;
using Shark;


public class ObjAnimModel : ComponentBase
{
    protected Animation m_ObjAnimation;

    public Animation ObjAnimation
    {
        get { return m_ObjAnimation; }
    }

    protected Games.Animation_Modle.AnimationLogic m_AnimLogic;
    public Games.Animation_Modle.AnimationLogic AnimLogic
    {
        get
        {
            return m_AnimLogic;
        }
        set
        {
            this.m_AnimLogic = value;
        }
    }

    public EffectLogic m_EffectLogic;




    private int m_CharModelId = -1;
    public int CharModelId
    {
        get { return m_CharModelId; }
        set { m_CharModelId = value; }
    }


    //翅膀特效
    private float m_fWingCurrentDelay = -1;

    private int m_CurrentWingEffectId = -1;

    /// <summary>
    /// Interval in seconds between wing effect replays.
    /// </summary>
    private int WingShowDelay = 10;


    public int WingId
    {
        get { return m_WingId; }
    }

    private int m_WingId = -1;

    private int m_StarCount = -1;

    public int StarCount
    {
        get { return m_StarCount; }
     
        set { m_StarCount = value; }
    }

    public override void Awake()
    {
        m_CharModelId = -1;        
        m_fWingCurrentDelay = -1;
        m_CurrentWingEffectId = -1;
        WingShowDelay = 10;
        m_WingId = -1;
        m_StarCount = -1;
    }

    public override void Dispose()
    {
        // Presetting the timer to WingShowDelay - 1, which is 9, makes the next wing play come
        // about one second after updates resume.
        m_fWingCurrentDelay = (float)this.WingShowDelay - 1.0f;
        m_ObjAnimation = null;
        m_AnimLogic = null;
        m_EffectLogic = null;
    }

    public void OnDisable()
    {
        m_fWingCurrentDelay = (float)this.WingShowDelay - 1.0f;
        // The wing effect is stopped first, then every effect on the logic is cleared.
        StopWingEffect();

        StopEffect();
    }

    public void InitWing(int nWingId)
    {
        // The id is stored even when no table row exists; in that case the previous effect id
        // stays in use.
        m_WingId = nWingId;

        Tab_WingTransmog tab = DataInstance<Tab_WingTransmog>.Instance.GetDataById(nWingId);
        if (tab != null)
        {
            m_CurrentWingEffectId = tab.EffectID;
        }
    }

    public void StopWingEffect()
    {
        if (m_CurrentWingEffectId != -1 && this.m_EffectLogic != null)
        {
            this.m_EffectLogic.StopEffect(m_CurrentWingEffectId);
        }
    }

    private void UpdateWingEffect()
    {
        // For example, at 60 fps each frame adds about 0.0167. Once the total reaches 10, the wing
        // plays and the timer restarts from 0.
        m_fWingCurrentDelay = m_fWingCurrentDelay + Time.deltaTime;
        if (m_fWingCurrentDelay >= WingShowDelay)
        {
            PlayWingEffect();
            m_fWingCurrentDelay = 0;
        }
    }


    public bool IsHaveBindPoint(string strPoint)
    {
        if (m_EffectLogic != null && m_EffectLogic.rootObj != null)
        {
            return m_EffectLogic.IsHaveBindPoint(strPoint);
        }

        return false;
    }

    public void PlayWingEffect()
    {
        // Nothing plays without a WingPoint bind point, or before InitAnimation has created the
        // effect logic.
        if(!IsHaveBindPoint("WingPoint"))
        {
            return;
        }

	    if (m_CurrentWingEffectId != -1)
	    {
            // The running copy is stopped first so replays do not stack.
            this.StopWingEffect();
		    this.m_EffectLogic.PlayEffect(m_CurrentWingEffectId);
        }
    }

    public void InitAnimation(int nCharModelId)
    {
        // The components are created only on the first call; later calls keep the existing ones.
        if (m_EffectLogic == null)
        {
            m_EffectLogic = CheckAndAddComp<EffectLogic>(rootObj);
            m_EffectLogic.InitEffect(rootObj, null, nCharModelId);
        }

        if (m_AnimLogic == null)
        {
            m_AnimLogic = CheckAndAddComp<Games.Animation_Modle.AnimationLogic>(rootObj);
        }

        m_CharModelId = nCharModelId;

        Tab_CharModel tabModel = DataInstance<Tab_CharModel>.Instance.GetDataById(nCharModelId);

        if (tabModel != null)
        {
            m_AnimLogic.AnimResFilePath = tabModel.AnimPath;
        }

        m_AnimLogic.CharModelId = nCharModelId;

        // The Animation is looked up only on the direct child named Model. Without it, InitState
        // is skipped and a log line is written.
        Transform newObj = this.rootTransform.Find("Model");

        if (newObj != null)
        {
            m_ObjAnimation = newObj.gameObject.GetComponent<Animation>();
        }
        if (m_ObjAnimation != null)
        {
            this.m_AnimLogic.InitState(m_ObjAnimation.gameObject);
        }
        else
        {
            LogModule.DebugLog("The Mount doesn't have animations. Moving her might look weird.");
        }
    }

    private void StopEffect()
    {
        if (m_EffectLogic != null)
        {
            m_EffectLogic.ClearEffect();
        }
    }

    public override void Update()
    {
        if (m_AnimLogic != null && m_AnimLogic.Animation != null)
        {
            // Once the clip has stopped and nothing is loading, the current clip's table row picks
            // the follow-up. A negative NextAnimId falls back to animation 0; for example, -1
            // plays 0.
            if (m_AnimLogic.Animation.isPlaying == false && m_AnimLogic.LoadingCount <= 0)
            {
                Tab_Animation anim = DataInstance<Tab_Animation>.Instance.GetDataById(m_AnimLogic.CurAnimId);

                if (anim != null)
                {
                    int nextID = anim.NextAnimId;
                    if(nextID < 0)
                    {
                        nextID = 0;
                    }

                    m_AnimLogic.Play(nextID);
                }
            }
        }

        // The wing timer runs only after InitWing has found an effect id.
        if(m_CurrentWingEffectId != -1)
        {
            this.UpdateWingEffect();
        }
    }

}

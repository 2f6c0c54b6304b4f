/*
 * Plays Tab_Animation rows on a model's Animation component and chains each row to its next
 * animation. Play records the current row, starts its clip and starts the row's start effects on
 * the EffectLogic of the same object. AnimationUpdate, run every frame through Update, sees when
 * the clip stops and reports the finished id. It then moves to the row's next animation.
 */
using UnityEngine;
using Shark;

namespace Games.Animation_Modle
{
    /// <summary>
    /// Plays Tab_Animation rows on a model's engine Animation component: the row's clip name is
    /// played, and when the clip ends AnimationFinished is told and the row's next animation, if
    /// any, follows.
    /// </summary>
    public class AnimationLogic : ComponentBase
    {
        public delegate void AnimationFinishedDelegate(int nAnimId);

        private Animation m_Animation = null;
        public Animation Animation
        {
            get { return m_Animation; }
        }

        public int CharModelId { get; set; }

        //动作资源目录
        public string AnimResFilePath { get; set; }

        private int m_CurAnimId = -1;
        public int CurAnimId
        {
            get { return m_CurAnimId; }
        }

        private Tab_Animation m_CurAnimData = null;
        public Tab_Animation CurAnimData
        {
            get { return m_CurAnimData; }
        }

        //正在加载的动作数: 动作在模型的 Animation 上, 不另外加载
        public int LoadingCount
        {
            // Always 0, because no clips are loaded here.
            get { return 0; }
        }

        public AnimationFinishedDelegate AnimationFinished { get; set; }

        /// <summary>
        /// True only while a clip that Play started successfully is expected to be running.
        /// AnimationUpdate uses it to report each end once.
        /// </summary>
        private bool m_bPlaying = false;

        public override void Awake()
        {
            m_Animation = null;
            CharModelId = -1;
            AnimResFilePath = string.Empty;
            m_CurAnimId = -1;
            m_CurAnimData = null;
            AnimationFinished = null;
            m_bPlaying = false;
        }

        public override void Dispose()
        {
            m_Animation = null;
            m_CurAnimData = null;
            AnimationFinished = null;
        }

        /// <summary>
        /// Binds to the model's Animation component (added when the model has none).
        /// </summary>
        public void InitState(GameObject objModel, GameObject objParent = null, bool bPlayDefault = true)
        {
            if (null == objModel)
            {
                return;
            }
            m_Animation = objModel.GetComponent<Animation>();
            if (null == m_Animation)
            {
                m_Animation = objModel.AddComponent<Animation>();
            }
            // m_CurAnimId can already be set when Play ran before a model was bound. In that case
            // the recorded animation is started now.
            if (bPlayDefault && m_CurAnimId >= 0)
            {
                Play(m_CurAnimId);
            }
        }

        public void Play(int nAnimId)
        {
            Tab_Animation tabAnim = DataInstance<Tab_Animation>.Instance.GetDataById(nAnimId);
            // The id and row are recorded even when the row or the Animation is missing, so a
            // later InitState can replay them.
            m_CurAnimId = nAnimId;
            m_CurAnimData = tabAnim;
            if (null == tabAnim || null == m_Animation)
            {
                m_bPlaying = false;
                return;
            }
            // Animation.Play returns false when no clip has that name. The clip then counts as not
            // playing, and no finish will ever be reported for it.
            m_bPlaying = m_Animation.Play(tabAnim.AinmName);
            EffectLogic effectLogic = AnimEffectLogic;
            if (null != effectLogic)
            {
                for (int i = 0; i < tabAnim.StartEffectList.Count; i++)
                {
                    // Negative entries in StartEffectList are skipped.
                    if (tabAnim.StartEffectList[i] >= 0)
                    {
                        effectLogic.PlayEffect(tabAnim.StartEffectList[i]);
                    }
                }
            }
        }

        //同一物体上的特效(动作开始时的特效播在上面)
        private EffectLogic AnimEffectLogic
        {
            get { return (null != rootObj) ? ComponetFactory.Inst.GetComponent<EffectLogic>(rootObj) : null; }
        }

        //停止动作带出的特效
        public void StopAnimEffect(Tab_Animation tabAnim)
        {
            EffectLogic effectLogic = AnimEffectLogic;
            if (null == tabAnim || null == effectLogic)
            {
                return;
            }
            for (int i = 0; i < tabAnim.StartEffectList.Count; i++)
            {
                effectLogic.StopEffect(tabAnim.StartEffectList[i]);
            }
        }

        public void StopAnimation(int nAnimId)
        {
            // Only the current animation can be stopped. Clearing m_bPlaying means AnimationUpdate
            // reports no finish and starts no next animation.
            if (nAnimId != m_CurAnimId || null == m_Animation)
            {
                return;
            }
            m_Animation.Stop();
            m_bPlaying = false;
        }

        /// <summary>
        /// Called each frame by the owner: a clip that has ended reports to AnimationFinished and
        /// hands over to its next animation.
        /// </summary>
        public void AnimationUpdate()
        {
            if (!m_bPlaying || null == m_Animation || m_Animation.isPlaying)
            {
                return;
            }
            m_bPlaying = false;
            // The id is kept because the callback may call Play and change m_CurAnimId.
            int nFinishedId = m_CurAnimId;
            if (null != AnimationFinished)
            {
                AnimationFinished(nFinishedId);
            }
            // The next animation starts only if the callback did not switch animations and the row
            // names a next id other than itself. For example, row 5 with NextAnimId 6 moves to 6,
            // while NextAnimId 5 stops.
            if (null != m_CurAnimData && m_CurAnimId == nFinishedId && m_CurAnimData.NextAnimId >= 0 && m_CurAnimData.NextAnimId != nFinishedId)
            {
                Play(m_CurAnimData.NextAnimId);
            }
        }

        public override void Update()
        {
            AnimationUpdate();
        }
    }
}

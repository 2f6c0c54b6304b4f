/*
 * Plays a full-screen skill banner. ActiceEffect queues a load of the skill's big texture into
 * m_SkillIcon. When the load calls back, OnTextureLoad shows m_Effect and plays its alpha and
 * position tweens forward. When the position tween finishes, RecycleItem rewinds every tween and
 * hides the effect, so the next activation starts from the first frame. Awake binds the references
 * before publishing the component through the static Instance.
 */
using UnityEngine;
using System.Collections.Generic;
using Games.Mission;

public class BigSkillEffectLogic : ComponentBase
{
    GameObject m_Effect;
    UITexture  m_SkillIcon;

    /// <summary>
    /// Takes the first entry of each attribute list, so each list must hold at least one item.
    /// RecycleItem is hooked only to the TweenPosition that GetComponent returns first, and that
    /// tween's end closes the banner.
    /// </summary>
    void InitInspector()
    {
        AttributeList attrList = GetAttrList();

        List<GameObject>  lstGameObject = attrList.m_lstGameObj;
        List<UITexture>   lstUiTexture  = attrList.m_lstTexture;

        m_Effect    = lstGameObject[0];
        m_SkillIcon = lstUiTexture[0];
        TweenPosition pos = m_Effect.GetComponent<TweenPosition>();
        pos.onFinished.Add(new EventDelegate(RecycleItem));
    }

    

    static BigSkillEffectLogic m_Singleton;
    public static BigSkillEffectLogic Instance
    {
        get { if (m_Singleton != null) return m_Singleton; return null; }
        set { m_Singleton = value;  }
    }

    public override void Awake()
    {
        InitInspector();
        // The instance is set after binding, so a caller going through Instance gets a component
        // whose references are filled.
        m_Singleton = this;
    }

    /// <summary>
    /// Nothing shows during this call. The effect starts in OnTextureLoad, once the queued texture
    /// has arrived.
    /// </summary>
    public void ActiceEffect(Shark.Tab_SkillEx vSkillTab)
    {
        //加载贴图的时候可能有延迟
        GameManager.gameManager.ABManager.AddLoadTask(
            new TexutrueLoadTask().CreateOne("Texture/Skill/" + vSkillTab.BigSkillTex, m_SkillIcon, OnTextureLoad));
    }

    private void OnTextureLoad()
    {
        m_Effect.SetActive(true);
        TweenAlpha[] alphaTween = m_Effect.GetComponents<TweenAlpha>();
        TweenPosition[] posTween = m_Effect.GetComponents<TweenPosition>();

        for (int i = 0; i < alphaTween.Length; i++)
        {
            alphaTween[i].PlayForward();
        }

        for (int i = 0; i < posTween.Length; i++)
        {
            posTween[i].PlayForward();
        }
    }

    public void RecycleItem()
    {
        TweenAlpha[] alphaTween = m_Effect.GetComponents<TweenAlpha>();
        TweenPosition[] posTween = m_Effect.GetComponents<TweenPosition>();

        for (int i = 0; i < alphaTween.Length; i++)
        {
            alphaTween[i].ResetToBeginning();
        }

        for (int i = 0; i < posTween.Length; i++)
        {
            posTween[i].ResetToBeginning();
        }

        m_Effect.SetActive(false);
    }
}

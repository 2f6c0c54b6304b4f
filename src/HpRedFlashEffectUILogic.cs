/*
 * Drives full-screen flash effects: a low-health glow shown when health falls to a percentage
 * threshold, a poison glow tied to a player-data flag, and a blood-awaken effect toggled by event.
 * Event handlers only compute the flags, and Update applies them each frame, changing active state
 * only when it differs. Health events are registered through name-matched create and destroy
 * events and released in Dispose.
 */
using System;
using UnityEngine;

/// <summary>
/// 低血量界面红光
/// </summary>
public class HpRedFlashEffectUILogic : ComponentBase
{


    #region MemberVariable 
    private GameObject m_EffectRoot;
    private GameObject m_EffectObj;

    /// <summary>
    /// Threshold percent at or below which the low-health glow shows; Start sets 20 when it is
    /// still zero.
    /// </summary>
    private int m_HpPercent;
    double StandardScale;
    bool IsShow;
    GameObject m_Effect;

    private GameObject m_BloodActivePrefab;
    private GameObject m_BloodActiveEffect;

    private GameObject m_ChiJiEffect;
    private GameObject m_ChiJiEffectObj_01;
    private GameObject m_ChiJiEffectObj_02;
    #endregion

    #region Lifecycle
    private void InitAttr()
    {
        StandardScale = 2.0f;
    }


    private void InitInspector()
    {
        var list = GetAttrList().m_lstGameObj;
        m_EffectRoot = list[0];
        m_EffectObj = list[1];
        m_BloodActivePrefab = list[2];
        m_ChiJiEffect = list[3];
        m_ChiJiEffectObj_01 = list[4];
        m_ChiJiEffectObj_02 = list[5];
    }

    public override void Awake()
    {
        InitAttr();
        InitInspector();

        NGUITools.AddChild(m_EffectRoot, m_EffectObj);

        // The children are named so AdaptationEffect can find the second one by name.
        NGUITools.AddChild(m_ChiJiEffect, m_ChiJiEffectObj_01).name = "1";
        NGUITools.AddChild(m_ChiJiEffect, m_ChiJiEffectObj_02).name = "2";

        
        // Registers the health events at once for this root, then runs Start by hand; Start needs
        // the effect child added just above.
        HandleOnEnable(rootObj.name);
        this.Start();
        CEventManager.Instance.RegisterEvent<string>(EEventType.CreateGameObjectEnd, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.DestroyGameObjectEnd, HandleOnDisable);
    }
    void Start()
    {
        if (m_HpPercent == 0)
        {
            m_HpPercent = 20;
        }
        IsShow = false;
        AdaptationEffect();
    }

    public override void Update()
    {
        UpdateEffect();
    }
    

    #endregion

    #region EventHandler
    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        CEventManager.Instance.RegisterEvent(EEventType.CurHpOrMaxHpChanged, OnHpChanged);
        CEventManager.Instance.RegisterEvent(EEventType.CloseHpEffect, CloseHpEffect);
        CEventManager.Instance.RegisterEvent(EEventType.ShowHpEffect, ShowHpEffect);
        CEventManager.Instance.RegisterEvent<bool>(EEventType.PlayBloodAwakenFlag, PlayBloodAwakenEffect);
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent(EEventType.CurHpOrMaxHpChanged, OnHpChanged);
        CEventManager.Instance.UnRegisterEvent(EEventType.CloseHpEffect, CloseHpEffect);
        CEventManager.Instance.UnRegisterEvent(EEventType.ShowHpEffect, ShowHpEffect);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.PlayBloodAwakenFlag, PlayBloodAwakenEffect);
    }

    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.CreateGameObjectEnd, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.DestroyGameObjectEnd, HandleOnDisable);
    }

    #endregion


    #region ProFunc
    private void AdaptationEffect()
    {

        // With StandardScale 2, tSize reduces to 2 * width / height and ySize to 2; for 1920x1080
        // tSize is about 3.56, and the second poison child gets 1.5 times both, about 5.33 by 3.
        float tSize = (float)Math.Sqrt(Screen.width * 1.0 / Screen.height * StandardScale * (2.0 * Screen.width / Screen.height));
        float ySize = (float)Math.Sqrt(StandardScale * 2);
        Vector3 orgScale = new Vector3(tSize, ySize, 0);

        // Child 0 of the effect root is the instance added in Awake; its own first child takes the
        // scale.
        m_Effect = m_EffectRoot.transform.GetChild(0).gameObject;
        m_Effect.transform.GetChild(0).localScale = orgScale;

        m_Effect.SetActive(false);

        m_ChiJiEffect.transform.Find("2").localScale = new Vector3(tSize * 1.5f, ySize * 1.5f, 0);
        m_ChiJiEffect.SetActive(false);

    }
    private void OnHpChanged()
    {
        // While CloseHpEffect has hidden the root, changes are ignored and IsShow keeps its last
        // value; ShowHpEffect recomputes on reopening.
        if (!m_EffectRoot.activeSelf)
        {
            return;
        }

        Int64 currentHp = GameManager.gameManager.PlayerDataPool.AttrData.CurHp;
        Int64 maxHp = GameManager.gameManager.PlayerDataPool.AttrData.MaxHP;
        IsShow = false;
        if (maxHp <= 0)
        {
            return;
        }
        // No glow while the world boss UI is open, since IsShow was already cleared above.
        if (UIManager.GetUIByUIInfo(UIInfo.WorldBossUI) != null)
        {
            return;
        }
        else
        {

            float ffff = currentHp * 1.0f / maxHp;
            // Example with threshold 20: 150 of 1000 gives 15 and shows; 250 gives 25 and hides; 5
            // of 10000 is lifted to 0.01, giving 1; zero health never shows. Convert.ToInt32
            // rounds rather than truncates.
            if (ffff > 0 && ffff < 0.01f)
            {
                ffff = 0.01f;
            }
            if (Convert.ToInt32(ffff * 100) <= m_HpPercent && ffff > 0)
            {
                IsShow = true;
            }
            else
            {
                IsShow = false;
            }
        }


    }
    private void UpdateEffect()
    {
        // During loading or with no main player, only the poison glow is hidden; the low-health
        // glow keeps its state until a frame passes this check.
        if (LoadingWindow.IsLoading || Singleton<ObjManager>.Instance.MainPlayer == null)
        {
            m_ChiJiEffect.SetActive(false);
            return;
        }

        //  低血量
        if (IsShow)
        {

            if (!m_Effect.activeSelf)
            {
                m_Effect.SetActive(IsShow);
            }
        }
        else
        {
            if (m_Effect.activeSelf)
            {
                m_Effect.SetActive(IsShow);
            }
        }



        // 赤炎中毒
        if (GameManager.gameManager.PlayerDataPool.CurSceneClassId != 600)
        {
            GameManager.gameManager.PlayerDataPool.IsChiJiZhongDu = false;
        }

        if (GameManager.gameManager.PlayerDataPool.IsChiJiZhongDu)
        {
            if (!m_ChiJiEffect.activeSelf)
            {
                m_ChiJiEffect.SetActive(GameManager.gameManager.PlayerDataPool.IsChiJiZhongDu);
            }
        }
        else
        {
            if (m_ChiJiEffect.activeSelf)
            {
                m_ChiJiEffect.SetActive(GameManager.gameManager.PlayerDataPool.IsChiJiZhongDu);
            }
        }



    }

    private void CloseHpEffect()
    {
        m_EffectRoot.SetActive(false);
    }
    private void ShowHpEffect()
    {
        m_EffectRoot.SetActive(true);
        OnHpChanged();
    }

    private void PlayBloodAwakenEffect(bool bActive)
    {
        if (bActive)
        {
            // The blood-awaken instance is created once under the effect root and reused; turning
            // it off only hides it.
            if (m_BloodActiveEffect == null)
            {
                m_BloodActiveEffect = NGUITools.AddChild(m_EffectRoot, m_BloodActivePrefab);
            }
            
            m_BloodActiveEffect.SetActive(true);
        }
        else
        {
            if (m_BloodActiveEffect != null)
            {
                m_BloodActiveEffect.SetActive(false);
            }
           
        }
    }

    #endregion
}

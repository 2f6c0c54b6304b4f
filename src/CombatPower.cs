/*
 * Plays the combat power gain effect when the ShowCombatPowerAddAnimation event fires, registering
 * in Awake and unregistering in Dispose. The handler shows the effect, starts a timer that Update
 * uses to hide it, and starts a one-second coroutine that clears the achievement flag and then
 * releases pending achievement effects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 战斗力提升动画
/// </summary>
public class CombatPower : ComponentBase
{
    public UILabel m_labelTotalCombatPower;
    public GameObject m_EffectRoot;
    public Animation m_CombatAnimation;
    private bool m_bIsClose = false;
    private float m_CloseTime = 0;
    public override void Awake()
    {
        m_labelTotalCombatPower = rootTransform.Find("GameObject/CombatPower/CombatPower/TotalLabel").GetComponent<UILabel>();
        m_EffectRoot = rootTransform.Find("GameObject/CombatPower").gameObject;
        m_CombatAnimation = m_EffectRoot.GetComponent<Animation>();
        CEventManager.Instance.RegisterEvent<long, long>(EEventType.ShowCombatPowerAddAnimation, ShowCombatPowerAnimation);
    }

    public override void Dispose()
    {
        CEventManager.Instance.UnRegisterEvent<long, long>(EEventType.ShowCombatPowerAddAnimation, ShowCombatPowerAnimation);
        m_labelTotalCombatPower = null;
        m_EffectRoot = null;
        m_CombatAnimation = null;
    }
    public override void Update()
    {
        if (false == m_bIsClose)
        {
            return;
        }
        else
        {
            // Time accumulates only while the flag is set and resets with each new gain; a gain at
            // t=0 is hidden once the count passes 2 seconds.
            m_CloseTime += Time.deltaTime;
            if (m_CloseTime > 2.0f)
            {
                m_EffectRoot.SetActive(false);
                m_bIsClose = false;
            }
        }

    }

    void ShowCombatPowerAnimation(long nStartValue, long nAddValue)
    {
        if(nStartValue == 0 || nAddValue<=0)
        {
            return;
        }

        // Turning the root off before on re-enables the effect even when it is already showing;
        // the label gets the gain, not the new total.
        m_EffectRoot.SetActive(false);
        m_labelTotalCombatPower.text = nAddValue.ToString();
        m_EffectRoot.SetActive(true);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22005, 1f);
        m_bIsClose = true;
        m_CloseTime = 0;

        //为成就利用
        GameManager.gameManager.PlayerDataPool.HonorData.IsCombatPowerOnShow = true;

        // The coroutine runs on the shared StartCoroutineManager, not on this component; two gains
        // half a second apart start two coroutines, and the first clears IsCombatPowerOnShow while
        // the second effect is still showing.
        StartCoroutineManager.inst.StartCoroutine(MyPlayFinish());
    }


    IEnumerator MyPlayFinish()
    {
        yield return new WaitForSeconds(1);

        var hotData = GameManager.gameManager.PlayerDataPool.HonorData;
        hotData.IsCombatPowerOnShow = false;

        // With no notification in progress and a new achievement due, the New screen opens and
        // fires ShowNewAchvEffect once shown; otherwise the event fires at once.
        if (!hotData.IsOnNotifying && hotData.IsShouldNotifyNewAchv())
        {
            UIManager.ShowUI((int)UIID.New, (p, v) =>
            {
                CEventManager.Instance.FireEvent(EEventType.ShowNewAchvEffect);
            },null);
        }
        else
        {
            CEventManager.Instance.FireEvent(EEventType.ShowNewAchvEffect);
        }

    }
}

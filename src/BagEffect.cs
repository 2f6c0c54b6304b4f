/*
 * Runs one pooled item-fly effect. While its root is active it adds up frame time, and once that
 * passes one second it resets the timer, hides itself and hands itself back to the owning
 * BagEffectLogic pool.
 */
using UnityEngine;
/// <summary>
/// 物品飞动特效
/// </summary>
public class BagEffect : ComponentBase
{
    private float m_fDurationTime;
    public BagEffectLogic BagEffectLogic;
    public override void Awake()
    {
        m_fDurationTime = 0f;
    }

    public override void Dispose()
    {
        BagEffectLogic = null;
    }
    /// <summary>
    /// 初始化特效
    /// </summary>
    public void InitEffect()
    {
        rootObj.SetActive(true);
    }
    public override void Update()
    {
        if (rootObj.activeSelf)
        {
            m_fDurationTime += Time.deltaTime;
            if(m_fDurationTime > 1f)
            {
                m_fDurationTime = 0;
                rootObj.SetActive(false);
                if (BagEffectLogic != null)
                {
                    BagEffectLogic.RecycleItemFly(this);
                }
            }
        }
    }
}

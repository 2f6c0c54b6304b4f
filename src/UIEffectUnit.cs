/*
 * Controls the lifetime of one loaded effect object. It either starts at once, or waits for a
 * delay and then parents itself under a target. All times are stored as absolute Time.time
 * deadlines. EffectManager calls EffectUpdate every frame, and once the deadline passes it removes
 * the unit and destroys its object. An optional clip rectangle is written into the particle
 * renderers' materials, either right away or when the delayed start happens.
 */
using UnityEngine;
using System;

internal class UIEffectUnit
{
    private GameObject m_objEffect;
    private GameObject m_objToAttach;
    private float m_fDelayTime;
    private float m_fDeleteTime;
    /// <summary>
    /// False only while a delayed unit waits to attach. It gates the timeout check, the clip-rect
    /// apply and destruction.
    /// </summary>
    private bool m_bStart;
    private bool m_bInfinityPlayTime;
    public string GroupName;

    private bool    m_bRefixClipRect;
    private float   m_fStartX;
    private float   m_fStartY;
    private float   m_fEndX;
    private float   m_fEndY;

    public void Init(GameObject vEffect, float fDeleteTime = 5)
    {
        m_objEffect = vEffect;
        m_objEffect.SetActive(true);
        m_bStart = true;

        // A negative lifetime switches off the timeout, so the effect stays until removed by group
        // or by hand.
        if (fDeleteTime < 0)
        {
            m_bInfinityPlayTime = true;
        }
        else
        {
            m_bInfinityPlayTime = false;
            m_fDeleteTime = Time.time + fDeleteTime;
        }
    }

    public void Init(GameObject vEffect, GameObject vToAttach, float fDelayTime, float fDeleteTime = 5f)
    {
        m_objEffect = vEffect;
        m_objToAttach = vToAttach;
        // Both deadlines are measured from this call. With Time.time 10, delay 2 and delete 5, the
        // effect attaches after 12 and is removed after 15, so it shows for about 3 seconds.
        m_fDelayTime = Time.time + fDelayTime;
        m_fDeleteTime = Time.time + fDeleteTime;
    }

    public void EffectUpdate(EffectManager vManager, float fTimeNow)
    {
        if (m_bStart)
        {
            if (!m_bInfinityPlayTime && fTimeNow > m_fDeleteTime)
            {
                vManager.RemoveEffect(this);
                return;
            }
        }
        else if (fTimeNow > m_fDelayTime && null != m_objToAttach)
        {
            m_objEffect.transform.parent = m_objToAttach.transform;
            m_objEffect.transform.localScale = Vector3.one;
            m_objEffect.transform.localPosition = Vector3.zero;
            m_objEffect.transform.localRotation = Quaternion.identity;
            m_objEffect.SetActive(true);
            // Applies a clip rect that was set during the delay, once the particles exist in the
            // hierarchy.
            RefixClipRect();


            m_bStart = true;
        }
    }


    /// <summary>
    /// 设置裁剪区域(UI粒子特效用)
    /// 注意,该方法要在粒子加载到场景后调用
    /// </summary>
    public void SetClipRect(float fStartX, float fStartY, float fEndX, float fEndY)
    {
        m_fStartX = fStartX;
        m_fStartY = fStartY;
        m_fEndX = fEndX;
        m_fEndY = fEndY;

        m_bRefixClipRect = true;

        // Before the start, the values are only stored; EffectUpdate applies them when the delay
        // ends.
        if (m_bStart)
        {
            RefixClipRect();
        }
    }

    private void RefixClipRect()
    {
        if (m_bRefixClipRect)
        {
            ParticleSystem[] vParticles = m_objEffect.GetComponentsInChildren<ParticleSystem>();
            foreach (ParticleSystem c in vParticles)
            {
                Renderer vRender = c.GetComponent<Renderer>();
                if (vRender != null)
                {
                    // Renderer.material gives each renderer its own material instance, so other
                    // objects sharing the material keep their bounds.
                    vRender.material.SetFloat("_MinX", m_fStartX);
                    vRender.material.SetFloat("_MinY", m_fStartY);
                    vRender.material.SetFloat("_MaxX", m_fEndX);
                    vRender.material.SetFloat("_MaxY", m_fEndY);
                }
            }
        }
    }

    public void OnDestroy()
    {
        // The object is destroyed only if the unit has started; an object still waiting on its
        // delay is left alone.
        if (m_bStart)
        {
            UnityEngine.Object.DestroyImmediate(m_objEffect);
        }
    }
}

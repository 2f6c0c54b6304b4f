/*
 * Moves one effect object either around a circle or along the edges of a closed polygon, once it
 * has been activated. Awake sets defaults and a 190 by 40 rectangle of corners. EffectActive
 * builds the path state through InitPolygonEffect or InitCircleEffect and sets m_bIsActive. After
 * that, Update calls DoPolygonEffect or DoCircleEffect each frame, depending on m_bIsCircle.
 * EffectInactive hides the effect and stops the per-frame motion. On the polygon path, the corner
 * list, the edge flags and the progress value m_fPerent are shared between initialisation and
 * stepping.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CommonEffect : ComponentBase
{
    /// <summary>
    /// One flag per corner, marking the corner whose outgoing edge is being walked.
    /// InitPolygonEffect sets only index 0, and every later change clears one flag as it sets the
    /// next.
    /// </summary>
    private List<bool> m_bList = new List<bool>();
    private List<Vector3> m_PosList = new List<Vector3>();

    public float m_fPolygonSpeed;
    public float m_fCircleSpeed;
    public bool m_bIsCircle;
    public float m_fRadius;

    public GameObject m_Dots;
    public GameObject m_Effect;

    public List<float> m_XList;
    public List<float> m_YList;

    public bool m_bIsActive;

    /// <summary>
    /// Length of the first edge. Each edge's step is scaled by it, so the effect keeps the same
    /// linear speed on edges of any length.
    /// </summary>
    private float m_fStandard = 0.0f;
    private float m_fCurDistance = 0.0f;

    /// <summary>
    /// Progress along the current edge, used as the Lerp factor. It is reset to 0 each time an edge
    /// is finished.
    /// </summary>
    private float m_fPerent = 0.0f;

    // Use this for initialization
    public override void Awake()
    {
        // Awake overwrites these public fields, so values set on the component beforehand are
        // replaced.
        m_fPolygonSpeed = 0.7f;
        m_fCircleSpeed = 100.0f;

        m_bIsCircle = true;
        m_fRadius = 100.0f;

        m_bList = new List<bool>();
        m_PosList = new List<Vector3>();

        m_Dots = rootTransform.Find("Dots").gameObject;
        m_Effect = rootTransform.Find("EffectRoot").gameObject;
        m_XList = new List<float>();
        // Default corners are (-95,20), (95,20), (95,-20) and (-95,-20), walked in that order.
        m_XList.Add(-95);
        m_XList.Add(95);
        m_XList.Add(95);
        m_XList.Add(-95);
        m_YList = new List<float>();
        m_YList.Add(20);
        m_YList.Add(20);
        m_YList.Add(-20);
        m_YList.Add(-20);

        m_bIsActive = false;
        Start();
    }

    public override void Dispose()
    {
        
    }

    void Start()
    {
    }

    // Update is called once per frame
    public override void Update()
    {

        if(m_bIsActive)
        {
            if(m_bIsCircle)
            {
                DoCircleEffect();
            }
            else
            {
                DoPolygonEffect();
            }
        }
    }

    //传入想要显示的尺寸
    public void EffectActive(int nWidth, int nHeight)
    {
        if(m_bIsActive)
        {
            return;
        }
        if (m_XList != null)
        {
            m_XList.Clear();
            // Corners go top-left, top-right, bottom-right, bottom-left around the origin. Because
            // the division is by 2f, a 201 by 50 request gives x values of -100.5 and 100.5 and y
            // values of 25 and -25.
            m_XList.Add(-nWidth / 2f);
            m_XList.Add(nWidth / 2f);
            m_XList.Add(nWidth / 2f);
            m_XList.Add(-nWidth / 2f);
        }

        if (m_YList != null)
        {
            m_YList.Clear();
            m_YList.Add(nHeight / 2f);
            m_YList.Add(nHeight / 2f);
            m_YList.Add(-nHeight / 2f);
            m_YList.Add(-nHeight / 2f);
        }

        // This overload always uses the polygon path and switches m_bIsCircle off so Update
        // follows it.
        m_bIsCircle = false;
        InitPolygonEffect();
        m_bIsActive = true;
    }
    public void EffectActive()
    {
        if (m_bIsActive)
        {
            return;
        }

        if (m_bIsCircle)
        {
            InitCircleEffect();
        }
        else
        {
            InitPolygonEffect();
        }

        m_bIsActive = true;
    }

    public void EffectInactive()
    {
        if (!m_bIsActive)
        {
            return;
        }

        // Only hides the effect. The polygon flags, the progress and the position are kept.
        m_Effect.gameObject.SetActive(false);

        m_bIsActive = false;
    }

    void InitPolygonEffect()
    {
        // Needs non-null coordinate lists of equal length with at least two entries. If any check
        // fails, it logs and returns without showing the effect.
        if(m_XList == null || m_YList == null)
        {
            Debug.LogError("m_XList or m_YList is Null!");
            return;
        }
        if(m_XList.Count != m_YList.Count)
        {
            Debug.LogError("m_XList.Count != m_YList.Count");
            return;
        }
        if(m_XList.Count < 2)
        {
            Debug.LogError("请至少创建3个点!");
            return;
        }

        m_bList.Clear();
        m_PosList.Clear();

            for (int i = 0; i < m_XList.Count; i++)
        {
            if(i==0)
            {
                m_bList.Add(true);
            }
            else
            {
                m_bList.Add(false);
            }

            Vector3 temp = new Vector3(m_XList[i], m_YList[i], 0);
            m_PosList.Add(temp);
        }

        // With the default rectangle this is 190. A 40-unit edge then advances at 190/40*0.7 =
        // 3.325 per second and takes about 0.3 s, the same 133 units per second as the long edges.
        m_fStandard = Vector3.Distance(m_PosList[0], m_PosList[1]);

        m_Effect.SetActive(true);
    }

    void DoPolygonEffect()
    {
        // Only the edge whose start flag is set advances. Finishing an edge passes the flag to the
        // next index, which this loop then also advances in the same frame. The last corner wraps
        // back to corner 0.
        for (int i = 0; i < m_PosList.Count; i++)
        {
            if(m_bList[i])
            {
                if (i == m_PosList.Count - 1)
                {
                    m_fCurDistance = Vector3.Distance(m_PosList[i], m_PosList[0]);

                    m_fPerent += m_fStandard / m_fCurDistance * m_fPolygonSpeed * Time.deltaTime;

                    // Vector3.Lerp clamps the factor to 0..1, so a step past 1 leaves the effect
                    // exactly on the end corner.
                    m_Effect.transform.localPosition = Vector3.Lerp(m_PosList[i], m_PosList[0], m_fPerent);

                    if (m_fPerent >= 1.0f)
                    {
                        m_fPerent = 0.0f;
                        m_bList[i] = false;
                        m_bList[0] = true;
                    }
                }
                else
                {
                    m_fCurDistance = Vector3.Distance(m_PosList[i], m_PosList[i + 1]);

                    m_fPerent += m_fStandard / m_fCurDistance * m_fPolygonSpeed * Time.deltaTime;

                    m_Effect.transform.localPosition = Vector3.Lerp(m_PosList[i], m_PosList[i + 1], m_fPerent);

                    if (m_fPerent >= 1.0f)
                    {
                        m_fPerent = 0.0f;
                        m_bList[i] = false;
                        m_bList[i+ 1] = true;
                    }

                }
            }
        }
}

    //旋转UI
    void InitCircleEffect()
    {
        if(m_fRadius <= 0)
        {
            Debug.LogError("Plese Input > 0 Number!");
            return;
        }
        m_Effect.transform.localPosition = new Vector3(0, m_fRadius, 0);
        m_Effect.SetActive(true);
    }
    void DoCircleEffect()
    {
        // Turns the effect about the Dots position at m_fCircleSpeed degrees per second, so the
        // default of 100 gives one lap every 3.6 seconds. RotateAround also turns the effect's own
        // orientation.
        m_Effect.transform.RotateAround(m_Dots.transform.position, Vector3.back, m_fCircleSpeed * Time.deltaTime);
    }
}

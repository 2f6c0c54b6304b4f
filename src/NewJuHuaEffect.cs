/*
 * Runs a loading spinner: m_ZhuanIcon turns continuously while four arrow groups step through
 * their children together, one visible child per group at a time. Awake binds the five objects
 * from fixed AttributeList slots, overwrites the step interval and speed with 0.1 seconds and 250,
 * and starts the animation through OnEnable; Dispose stops it and drops the references. OnEnable
 * and OnDisable are plain methods here, reached only through Awake and Dispose.
 */
using UnityEngine;

public class NewJuHuaEffect : ComponentBase
{
    public GameObject m_ZhuanIcon;
    public GameObject m_Arrow0;
    public GameObject m_Arrow1;
    public GameObject m_Arrow2;
    public GameObject m_Arrow3;

    /// <summary>
    /// Seconds between arrow steps.
    /// </summary>
    public float m_DeltaTime = 0.1f;

    /// <summary>
    /// Degrees per second applied to m_ZhuanIcon; Update negates it before rotating.
    /// </summary>
    public float m_Speed = 250.0f;

    private bool m_bIsRun;
    private float m_TotalTime;
    private int m_Index;
    

    public override void Awake()
    {
        AttributeList thisAttrList = this.rootObj.GetComponent<AttributeList>();
        this.m_ZhuanIcon = thisAttrList.m_lstGameObj[0];
        this.m_Arrow0 = thisAttrList.m_lstGameObj[1];
        this.m_Arrow1 = thisAttrList.m_lstGameObj[2];
        this.m_Arrow2 = thisAttrList.m_lstGameObj[3];
        this.m_Arrow3 = thisAttrList.m_lstGameObj[4];
        this.m_DeltaTime = 0.1f;
        this.m_Speed = 250.0f;
        this.OnEnable();
    }

    public override void Dispose()
    {
        // Stops Update from using the objects before the references are cleared.
        this.OnDisable();
        this.m_ZhuanIcon = null;
        this.m_Arrow0 = null;
        this.m_Arrow1 = null;
        this.m_Arrow2 = null;
        this.m_Arrow3 = null;
    }

    public override void Update()
    {
        if (m_bIsRun)
        {
            // The accumulator is reset to 0 rather than reduced, so leftover time is dropped and
            // each step lasts a little over 0.1 seconds depending on frame times.
            m_TotalTime += Time.deltaTime;
            if (m_TotalTime > m_DeltaTime)
            {             
                PlayEffect(m_Index);                            
                // The index cycles 0 to 7; in a group with only 6 children, steps 6 and 7 match no
                // child, so that group shows nothing for those two steps.
                m_Index++;
                if (m_Index == 8)
                {
                    m_Index = 0;
                }
                m_TotalTime = 0;
                
            }
            // Turns the icon by -m_Speed degrees per second about the forward axis, for example
            // -25 degrees over a 0.1 second frame.
            m_ZhuanIcon.transform.Rotate(Vector3.forward, Time.deltaTime * (-1) * m_Speed);//转圈
        }
    }

    /// <summary>
    /// Restarts from step 0 with child 0 of each group visible; the first PlayEffect call also uses
    /// index 0, so child 0 stays up for two intervals before child 1 appears.
    /// </summary>
    void OnEnable()
    {
        m_TotalTime = 0;
        m_Index = 0;
        ResetEffect();
        m_bIsRun = true;
    }

    void OnDisable()
    {
        m_bIsRun = false;
    }

    //播放特效
    void PlayEffect(int nIndex)
    {
        // Shows child nIndex in each of the four groups and hides the rest; the activeSelf checks
        // skip SetActive calls that would change nothing.
        for (int i = 0; i < m_Arrow0.transform.childCount; i++)
        {
            GameObject temp = m_Arrow0.transform.GetChild(i).gameObject;
            if (i != nIndex)
            {
                if (temp.activeSelf)
                {
                    temp.SetActive(false);
                }
            }
            else
            {
                if (!temp.activeSelf)
                {
                    temp.SetActive(true);
                }
            }
        }

        for (int i = 0; i < m_Arrow1.transform.childCount; i++)
        {
            GameObject temp = m_Arrow1.transform.GetChild(i).gameObject;
            if (i != nIndex)
            {
                if (temp.activeSelf)
                {
                    temp.SetActive(false);
                }
            }
            else
            {
                if (!temp.activeSelf)
                {
                    temp.SetActive(true);
                }
            }
        }

        for (int i = 0; i < m_Arrow2.transform.childCount; i++)
        {
            GameObject temp = m_Arrow2.transform.GetChild(i).gameObject;
            if (i != nIndex)
            {
                if (temp.activeSelf)
                {
                    temp.SetActive(false);
                }
            }
            else
            {
                if (!temp.activeSelf)
                {
                    temp.SetActive(true);
                }
            }
        }

        for (int i = 0; i < m_Arrow3.transform.childCount; i++)
        {
            GameObject temp = m_Arrow3.transform.GetChild(i).gameObject;
            if (i != nIndex)
            {
                if (temp.activeSelf)
                {
                    temp.SetActive(false);
                }
            }
            else
            {
                if (!temp.activeSelf)
                {
                    temp.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Same pattern as PlayEffect for index 0, except that child 0 is activated without checking
    /// its current state.
    /// </summary>
    void ResetEffect()
    {
        for (int i = 0; i < m_Arrow0.transform.childCount; i++)
        {
            if (i != 0)
            {
                if (m_Arrow0.transform.GetChild(i).gameObject.activeSelf)
                {
                    m_Arrow0.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
            else
            {
                m_Arrow0.transform.GetChild(i).gameObject.SetActive(true);
            }
        }

        for (int i = 0; i < m_Arrow1.transform.childCount; i++)
        {
            if (i != 0)
            {
                if (m_Arrow1.transform.GetChild(i).gameObject.activeSelf)
                {
                    m_Arrow1.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
            else
            {
                m_Arrow1.transform.GetChild(i).gameObject.SetActive(true);
            }
        }

        for (int i = 0; i < m_Arrow2.transform.childCount; i++)
        {
            if (i != 0)
            {
                if (m_Arrow2.transform.GetChild(i).gameObject.activeSelf)
                {
                    m_Arrow2.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
            else
            {
                m_Arrow2.transform.GetChild(i).gameObject.SetActive(true);
            }
        }

        for (int i = 0; i < m_Arrow3.transform.childCount; i++)
        {
            if (i != 0)
            {
                if (m_Arrow3.transform.GetChild(i).gameObject.activeSelf)
                {
                    m_Arrow3.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
            else
            {
                m_Arrow3.transform.GetChild(i).gameObject.SetActive(true);
            }
        }
    }
}

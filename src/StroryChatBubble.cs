/*
 * Keeps a screen-space speech bubble over a world object. Each Update projects the bound object's
 * position plus an offset through the scene camera into the NGUI camera's world space, and hides
 * the first child when that point leaves the view. InitChatBubble sets the text, camera and
 * binding, and records MyDepth, the camera distance that StroyPaoPaoLogic sorts bubbles by. A
 * lifetime counter deactivates the root when it runs out.
 */
using UnityEngine;
using System.Collections.Generic;
using Games.GlobeDefine;

public class StroryChatBubble : ComponentBase
{
    private UILabel chatLabel;
    private UISprite m_BgIcon;
    private Camera m_TargetCamera;
    private GameObject m_BindObj;
    private Transform m_BillBoardTransform;
    private Transform m_BindObjTrans;
    private Transform m_MainCameraTransform;
    private Vector3 m_Position;
    private float m_fDeltaHeight;
    private float m_DefaultScale;
    private float m_DefaultDistance;
    private float m_AutoScaleDistance;
    private float m_fLifeTime;

    void InitAttr()
    {
        m_DefaultScale = 1f;
        m_DefaultDistance = 50f;
        m_AutoScaleDistance = 50f;
        // The default lifetime is 999 seconds; InitChatBubble raises it further.
        m_fLifeTime = 999f;
    }

    public GameObject BindObj
    {
        get
        {
            return m_BindObj;
        }
        set
        {
            m_BindObj = value;
        }
    }

    public float fDeltaHeight
    {
        get
        {
            return m_fDeltaHeight;
        }
        set
        {
            // Setting a new value rebuilds m_Position as a pure vertical offset, which drops any x
            // or z taken from InitChatBubble.
            if (value != m_fDeltaHeight)
            {
                m_fDeltaHeight = value;
                m_Position = new Vector3(0, m_fDeltaHeight, 0);
            }
        }
    }

    public float MyDepth
    {
        get;
        set;
    }

    public override void Awake()
    {
        InitAttr();

        InitInspector();
    }

    public override void Dispose()
    {
        if (rootObj != null)
        {
            GameObject.Destroy(rootObj);
        }
    }

    void InitInspector()
    {
        // Entries 0 and 1 of the attribute list must hold the label and the background sprite;
        // fewer entries throw.
        List<GameObject> lstGameObj = GetAttrList().m_lstGameObj;
        chatLabel = lstGameObj[0].GetComponent<UILabel>();
        m_BgIcon =  lstGameObj[1].GetComponent<UISprite>();
    }

    // 初始化显示信息
    public void InitChatBubble(string text, Camera vTargetCamera, GameObject bindObj, Vector3 position)
    {
        InitInspector();
        chatLabel.text = text;
        this.m_TargetCamera = vTargetCamera;
        this.m_BindObj = bindObj;
        // Without a camera, the text and binding are kept but nothing is positioned or measured.
        if (null == m_TargetCamera)
        {
            return;
        }
        m_MainCameraTransform = m_TargetCamera.transform;

        m_DefaultScale = rootObj.transform.localScale.x;

        if (null == m_BillBoardTransform)
        {
            m_BillBoardTransform = rootObj.transform;
        }
        m_BillBoardTransform.rotation = Quaternion.identity;
        if (null == m_MainCameraTransform)
        {
            return;
        }

        // MyDepth is measured once, from the bubble's position at this moment, and is not updated
        // as the bubble moves.
        MyDepth = Vector3.Distance(m_BillBoardTransform.position, m_MainCameraTransform.position);

        if (m_BindObj != null)
        {
            m_Position = position;
            m_BindObjTrans = m_BindObj.transform;
        }
        m_BillBoardTransform = rootObj.transform;

        // Written to the field directly, so m_Position keeps the full vector passed in rather than
        // the pure vertical offset the property would build.
        m_fDeltaHeight = position.y;

        //默认显示一次,　解决策划隐藏不了的问题!
        m_fLifeTime = 99999f;
        // The label stays hidden until the first Update has placed the bubble.
        chatLabel.gameObject.SetActive(false);    //防止出现单靠一帧的显示出来的问题
    }

    public void SetLifeTime(float fLifeTime)
    {
        m_fLifeTime = fLifeTime;
    }


    public override void Update()
    {
        //只有当该UI处于显示状态时才继续
        if (!rootObj.activeSelf) //NGUI的关闭用SetActive
        {
            return;
        }

        // After SetLifeTime(3), the root is deactivated after about 180 frames at 60 fps, and
        // Update then returns early for good.
        m_fLifeTime -= Time.deltaTime;
        if (m_fLifeTime < 0)
        {
            rootObj.SetActive(false);
            return;
        }

        ResetPos();

        //单靠一帧的显示出来（防止模型都还没加载出来，先刷新一次出来）
        if (!chatLabel.gameObject.activeSelf)
        {
            // Revealed only after ResetPos, so the label first appears already at its projected
            // spot.
            chatLabel.gameObject.SetActive(true);
        }
        LateUpdate();
    }

    void ResetPos()
    {
        if (m_BindObj != null && m_BillBoardTransform != null)
        {
            if (m_BindObjTrans == null)
            {
                m_BindObjTrans = m_BindObj.transform;
            }

            if (null != m_BindObjTrans)
            {
                if (UICamera.mainCamera == null)
                {
                    return;
                }

                // The offset scales with the bound object's x scale: height 2 on a model scaled
                // 1.5 puts the point 3 units up.
                Vector3 pos = m_BindObjTrans.position + m_Position * m_BindObjTrans.transform.localScale.x;
                Vector3 screenPos = Camera.main.WorldToScreenPoint(pos);
                Vector3 uiPos = UICamera.mainCamera.ScreenToWorldPoint(screenPos);
                Vector3 cameraPos = Camera.main.WorldToViewportPoint(pos);
                 //需要判断对象是否在摄像机画面之外，如果在摄像机画面之外，则隐藏。如果在摄像机画面之内则显示
                if ((Camera.main.orthographic || (cameraPos.z > 0))
                  && (cameraPos.x > 0 && cameraPos.x < 1 && cameraPos.y > 0 && cameraPos.y < 1))
                {
                    // z is set to 0 to keep the bubble on the UI plane.
                    uiPos.z = 0;
                    m_BillBoardTransform.position = uiPos;

                    if (rootObj.transform.GetChild(0).gameObject.activeSelf != true)
                    {
                        rootObj.transform.GetChild(0).gameObject.SetActive(true);
                    }
                }
                else
                {
                    if (rootObj.transform.GetChild(0).gameObject.activeSelf != false)
                    {
                        rootObj.transform.GetChild(0).gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    void LateUpdate()
    {
        if (m_MainCameraTransform != null && m_BillBoardTransform != null)
        {
            // Resets the scale to 1 on every Update call, after positioning.
            m_BillBoardTransform.localScale = new Vector3(1, 1, 1);
        }
    }
}

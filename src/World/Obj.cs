/*
 * Base component for a scene object tied to a server object. It keeps the server id, model id and
 * type. It reads its transform and model node lazily from the root it is attached to. Effect calls
 * are forwarded to an optional EffectLogic, and do nothing when none is set. Awake resets the ids
 * and cached references; Dispose clears effects before dropping them. The bool conversion lets
 * callers treat an object whose root is gone as absent.
 */
using UnityEngine;
using Shark;
using Games.GlobeDefine;

/// <summary>
/// A scene object made for a server object: its root and transform, server id, type, model and the
/// effects played on it. ObjManager creates it and drives Update/LateUpdate each frame.
/// </summary>
public class Obj : ComponentBase
{
    //GameDefine_Globe.OBJ_TYPE, -1 未设置
    protected int m_ObjType = -1;
    public int ObjType
    {
        get { return m_ObjType; }
    }

    protected int m_ServerID = -1;
    public int ServerID
    {
        get { return m_ServerID; }
        set { m_ServerID = value; }
    }

    protected Transform m_ObjTransform = null;
    public Transform ObjTransform
    {
        get
        {
            if (null == m_ObjTransform)
            {
                // Cached from rootTransform on first read. Position and Rotation go through this,
                // so they need a root.
                m_ObjTransform = rootTransform;
            }
            return m_ObjTransform;
        }
    }

    public Vector3 Position
    {
        get { return ObjTransform.position; }
        set { ObjTransform.position = value; }
    }

    public Quaternion Rotation
    {
        get { return ObjTransform.rotation; }
        set { ObjTransform.rotation = value; }
    }

    protected int m_ModelID = -1;
    public int ModelID
    {
        get { return m_ModelID; }
        set { m_ModelID = value; }
    }

    //加载出来的模型(根节点下名为Model的子物体)
    protected GameObject m_ModelNode = null;
    public GameObject ModelNode
    {
        get
        {
            // Searched only while nothing is cached and a root exists. A missing Model child
            // leaves it null, and the search repeats on the next read.
            if (null == m_ModelNode && null != rootTransform)
            {
                Transform modelTrans = rootTransform.Find("Model");
                if (null != modelTrans)
                {
                    m_ModelNode = modelTrans.gameObject;
                }
            }
            return m_ModelNode;
        }
        set { m_ModelNode = value; }
    }

    private EffectLogic m_ObjEffectLogic = null;
    public EffectLogic ObjEffectLogic
    {
        get { return m_ObjEffectLogic; }
        set { m_ObjEffectLogic = value; }
    }

    public override void Awake()
    {
        // -1 marks an unset server or model id, the same value the fields start with.
        m_ServerID = -1;
        m_ModelID = -1;
        m_ObjTransform = null;
        m_ModelNode = null;
        m_ObjEffectLogic = null;
    }

    public override void Dispose()
    {
        // Effects are cleared while the EffectLogic is still set; nulling it first would skip the
        // clear.
        ClearEffect();
        m_ObjEffectLogic = null;
        m_ObjTransform = null;
        m_ModelNode = null;
    }

    public virtual void LateUpdate()
    {
    }

    //按当前显示设置刷新模型和特效
    public virtual void ResetVisibal()
    {
    }

    //与引擎物体一样, 已回收(没有根物体)的对象当作false
    public static implicit operator bool(Obj obj)
    {
        // ObjManager.ClearSceneObj relies on this to keep a main player without a root out of the
        // pool.
        return null != obj && null != obj.rootObj;
    }

    #region 特效
    //特效挂在根节点上,绑定点从模型中查找
    public void InitEffect()
    {
        if (null != m_ObjEffectLogic)
        {
            // ModelNode is read here, so the model must already sit under the root for its bind
            // points to be found.
            m_ObjEffectLogic.InitEffect(rootObj, ModelNode, m_ModelID);
        }
    }

    public void PlayEffect(int nEffectID, EffectLogic.PlayEffectDelegate delPlayEffect = null, object param = null, object scaleParam = null)
    {
        if (null != m_ObjEffectLogic)
        {
            m_ObjEffectLogic.PlayEffect(nEffectID, delPlayEffect, param, scaleParam);
        }
    }

    public void StopEffect(int nEffectID, bool bStopAll = true, bool bDestroy = false)
    {
        if (null != m_ObjEffectLogic)
        {
            m_ObjEffectLogic.StopEffect(nEffectID, bStopAll, bDestroy);
        }
    }

    public void ClearEffect()
    {
        if (null != m_ObjEffectLogic)
        {
            m_ObjEffectLogic.ClearEffect();
        }
    }
    #endregion
}

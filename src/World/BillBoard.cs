using UnityEngine;
using Games.LogicObj;

/// <summary>
/// Keeps a head board above the object it is bound to, turned to the main camera (a board bound
/// to itself, like a damage number, is only turned). Its owner calls LateUpdate after the frame's
/// movement.
/// </summary>
public class BillBoard : ComponentBase
{
    //头顶信息默认高度
    private const float DEFAULT_HEIGHT = 2f;

    private GameObject m_BindObj = null;
    public GameObject BindObj
    {
        get { return m_BindObj; }
        set
        {
            m_BindObj = value;
            RecoverHeight();
        }
    }

    private float m_fHeight = DEFAULT_HEIGHT;

    public override void Awake()
    {
        m_BindObj = null;
        m_fHeight = DEFAULT_HEIGHT;
    }

    public override void Dispose()
    {
        m_BindObj = null;
    }

    /// <summary>
    /// The height comes again from the bound character (its model's head info height), after a
    /// model change.
    /// </summary>
    public void RecoverHeight()
    {
        m_fHeight = DEFAULT_HEIGHT;
        if (null == m_BindObj)
        {
            return;
        }
        Obj_Character character = FindCharacter(m_BindObj);
        if (null != character && character.DeltaHeight > 0)
        {
            m_fHeight = character.DeltaHeight;
        }
    }

    private static Obj_Character FindCharacter(GameObject obj)
    {
        System.Collections.Generic.Dictionary<string, ComponentBase> comps;
        if (!ComponetFactory.allShowComponents.TryGetValue(obj.GetInstanceID() + "_" + obj.name, out comps))
        {
            return null;
        }
        foreach (ComponentBase comp in comps.Values)
        {
            Obj_Character character = comp as Obj_Character;
            if (null != character)
            {
                return character;
            }
        }
        return null;
    }

    public void ResetBillBoardPosition()
    {
        LateUpdate();
    }

    public void LateUpdate()
    {
        if (null == rootTransform || null == m_BindObj)
        {
            return;
        }
        //绑在自己身上的(伤害数字)只朝向相机
        if (m_BindObj != rootObj)
        {
            rootTransform.position = m_BindObj.transform.position + Vector3.up * m_fHeight;
        }
        if (null != Camera.main)
        {
            rootTransform.rotation = Camera.main.transform.rotation;
        }
    }
}

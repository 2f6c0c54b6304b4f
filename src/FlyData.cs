/*
 * Stores a player's flight state for the client: whether they are flying, their position,
 * directions, speed, animation and facing. Init copies these from a GC_CREATE_PLAYER message. The
 * accessor properties let other code read and overwrite each value directly.
 */
using UnityEngine;
using Shark;

public class FlyData
{
    private bool        m_bIsFlying;                //是否在飞-> 0:不再飞行状态 1:飞行状态
    private Vector3     m_HorDir;                   //飞行时，角色的水平方向
    private Vector3     m_VertDir;                  //飞行时，上下方向
    private int         m_nFlyAnimId;               //飞行动画ID
    private float       m_fFlySpeed;                //飞行速度
    private bool        m_bNeedFaceTo;              //是否需要朝向
    /// <summary>
    /// X, Y and Z are only written by Init when the create message says the player is flying.
    /// </summary>
    private float       m_fY;                       //屏障角色时恢复用的位置数据
    private float       m_fX;
    private float       m_fZ;

    public bool IsFlying
    {
        get { return m_bIsFlying; }
        set { m_bIsFlying = value; }
    }

    public Vector3 HorDir
    {
        get { return m_HorDir; }
        set { m_HorDir = value; }
    }

    public Vector3 VertDir
    {
        get { return m_VertDir; }
        set { m_VertDir = value; }
    }

    public int FlyAnimId
    {
        get { return m_nFlyAnimId; }
        set { m_nFlyAnimId = value; }
    }

    public float FlySpeed
    {
        get { return m_fFlySpeed; }
        set { m_fFlySpeed = value; }
    }

    public bool NeedFaceTo
    {
        get { return m_bNeedFaceTo; }
        set { m_bNeedFaceTo = value; }
    }

    public float Y
    {
        get { return m_fY; }
        set { m_fY = value; }
    }

    public float X
    {
        get { return m_fX; }
        set { m_fX = value; }
    }

    public float Z
    {
        get { return m_fZ; }
        set { m_fZ = value; }
    }

    //------------------------------------------------------------------------
    public void Init(GC_CREATE_PLAYER vMsg)
    {
        // Init never clears fields. A non-flying message updates only IsFlying, so position and
        // motion values from an earlier call remain.
        m_bIsFlying  = vMsg.isFlying;
        
        //飞行才有以下数据,地面行走则没有以下数据
        if (vMsg.isFlying)
        {
            m_fY = vMsg.posY;
            m_fX = vMsg.posX;
            m_fZ = vMsg.posZ;

            //飞行速度不为0时，才表示真正的在飞行,否则还是停在空中
            if (vMsg.flySpeed != 0)
            {
                m_HorDir = new Vector3(vMsg.horDirX, vMsg.horDirY, vMsg.horDirZ);
                m_VertDir = new Vector3(vMsg.vertDirX, vMsg.vertDirY, vMsg.vertDirZ);
                m_fFlySpeed = vMsg.flySpeed;

                m_nFlyAnimId = vMsg.animId;
                m_bNeedFaceTo = vMsg.needFaceTo;
            }
        }
    }
}

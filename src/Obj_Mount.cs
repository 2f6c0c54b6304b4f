/*
 * Mount component that forwards each frame to its animation logic, plays the animations requested
 * for the ride, and reports finished animations back to the owning player object.
 */
using UnityEngine;
using Games.Animation_Modle;
using Games.GlobeDefine;
using Games.LogicObj;

public class Obj_Mount : ComponentBase
{
    private AnimationLogic m_AnimationLogic = null;

    public AnimationLogic AnimLogic
    {
        get { return m_AnimationLogic; }
        set { m_AnimationLogic = value; }
    }

    private Obj_OtherPlayer m_PlayerObj = null;

    public Obj_OtherPlayer PlayerObj
    {
        get { return m_PlayerObj; }
        set { m_PlayerObj = value; }
    }

    private int m_MountID = -1;

    public int MountID
    {
        get { return m_MountID; }
        set { m_MountID = value; }
    }

    /// <summary>
    /// When set, the next RIDE_FLY request plays RIDE_FLY1 instead and clears the flag, so only
    /// that first request is swapped.
    /// </summary>
    private bool m_FirstRide = false;

    public bool FirstRide
    {
        get { return m_FirstRide; }
        set { m_FirstRide = value; }
    }

    public override void Awake()
    {
        // Only the mount id is reset here; the other fields keep their values.
        m_MountID = -1;
    }

    public override void Dispose()
    {
        m_AnimationLogic = null;
        m_PlayerObj = null;
    }

    public override void Update()
    {
        if (AnimLogic != null)
        {
            AnimLogic.AnimationUpdate();
        }
    }

    public void PlayMountPlayerAnima(Games.GlobeDefine.CharacterDefine.CharacterAnimId nAnimaID)
    {
        if(m_FirstRide && this.m_AnimationLogic != null  && nAnimaID == Games.GlobeDefine.CharacterDefine.CharacterAnimId.RIDE_FLY)
        {
            this.m_AnimationLogic.Play((int)CharacterDefine.CharacterAnimId.RIDE_FLY1);

            m_FirstRide = false;
        }
        else if (this.m_AnimationLogic != null)
            this.m_AnimationLogic.Play((int)nAnimaID);
    }

    public void OnAnimationFinished(int nAnimId)
    {
        // Without a player object, the notification is dropped.
        if (m_PlayerObj != null)
            m_PlayerObj.OnFlyAnimationFinish(nAnimId);
    }
}

/*
 * Sends queued scene-buff activation requests to the server, at most one every half second.
 * AddTarget queues an id unless it is already waiting. Update dequeues one id once accumulated
 * frame time passes 0.5 s, plays camera effect 3 when the id's group point row has subtype 1, and
 * sends CG_ActiveSceneBuff.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GroupPointMessage : ComponentBase
{
    private Queue<int> m_TargetQueue = new Queue<int>();
    /// <summary>
    /// Set in Awake, so GetInstance is null until a component wakes, and the last one to wake
    /// replaces any earlier one.
    /// </summary>
    private static GroupPointMessage m_Instance;
    float m_fDelay;
    public static GroupPointMessage GetInstance
    {
        get { return m_Instance; }
    }

    public override void Awake()
    {
        m_Instance = this;
    }

    public override void Update()
    {
        m_fDelay += Time.deltaTime;
        if (m_fDelay > 0.5f)
        {
            if (m_TargetQueue.Count > 0)
            {
                // The id leaves the queue before the main-player check, so without a main player
                // it is dropped rather than retried.
                int sceneBuffId = m_TargetQueue.Dequeue();
                if (ObjManager.Instance.MainPlayer != null)
                {
                    Shark.Tab_GroupPoint pointData = Shark.DataInstance<Shark.Tab_GroupPoint>.Instance.GetDataById(sceneBuffId);
                    if (pointData != null && pointData.subtype == 1)
                    {
                        GameManager.gameManager.CameraEffectManager.Show(3);
                    }
                    Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_ActiveSceneBuff msgResPoint = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_ActiveSceneBuff();
                    msgResPoint.SceneBuffId = sceneBuffId;
                    Shark.NetworkSystem.Instance.SendMessage(msgResPoint);
                }
            }
            // Reset even when the queue was empty, so a newly added target waits up to about half
            // a second.
            m_fDelay = 0;
        }
    }

	public void AddTarget(int nTargetID)
	{
	    if(!m_TargetQueue.Contains(nTargetID))
	    {
	        m_TargetQueue.Enqueue(nTargetID);
	    }
	}
}

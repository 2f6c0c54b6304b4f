/*
 * Orders NPC chat bubbles under one root so that nearer ones draw on top. Every half second, when
 * the root has more than one child, the children are sorted by their StroryChatBubble MyDepth,
 * farthest first, and given increasing UIPanel sortingOrder. The whole root also follows
 * CloseOrOpenNpcPaoPao. It listens for that event only while NpcOnEnable and NpcOnDisable report
 * this object's name as enabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StroyPaoPaoLogic : ComponentBase
{
    private GameObject m_PaoPaoRoot;

    private float m_CheckTime;

    void InitInspector()
    {
        List<GameObject> lstObj = rootObj.GetComponent<AttributeList>().m_lstGameObj;
        m_PaoPaoRoot = lstObj[0];
    }

    public override void Awake()
    {
        InitInspector();
        // Awake treats the object as already enabled, so it listens for the toggle event at once.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.NpcOnEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.NpcOnDisable, HandleOnDisable);
    }

    public override void Update()
    {
        
        if (m_PaoPaoRoot.transform.childCount > 1)
        {
            // The timer only advances while there are two or more bubbles, and it is reset after
            // each sort.
            m_CheckTime += Time.deltaTime;
            if (m_CheckTime > 0.5f)
            {
                List<GameObject> objList = new List<GameObject>();
                for(int i=0; i<m_PaoPaoRoot.transform.childCount; i++)
                {
                    objList.Add(m_PaoPaoRoot.transform.GetChild(i).gameObject);
                }
                objList.Sort(Compare);

                for (int i = 0; i < objList.Count; i++ )
                {
                    objList[i].GetComponent<UIPanel>().sortingOrder = i;
                }
                m_CheckTime = 0;
            }
        }
    }

    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent<bool>(EEventType.CloseOrOpenNpcPaoPao, CloseOrOpenNpcPaoPaoRoot);
    }

    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.CloseOrOpenNpcPaoPao, CloseOrOpenNpcPaoPaoRoot);
    }

    void CloseOrOpenNpcPaoPaoRoot(bool bOpt)
    {
        m_PaoPaoRoot.SetActive(bOpt);
    }

    public int Compare(GameObject x, GameObject y)
    {
        // Returns y minus x, so the larger depth sorts first. Depths 30 and 10 give the farther
        // bubble sortingOrder 0 and the nearer one 1. The int cast truncates, so depths less than
        // 1 apart compare as equal.
        StroryChatBubble logicy = this.CheckAndAddComp<StroryChatBubble>(y);
        StroryChatBubble logicx = this.CheckAndAddComp<StroryChatBubble>(x);

        float yDepth = logicy.MyDepth;
        float xDepth = logicx.MyDepth;

        return (int)(yDepth - xDepth);
    }

    public override void Dispose()
    {
        // Removes the toggle subscription as well as both name listeners.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<String>(EEventType.NpcOnEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<String>(EEventType.NpcOnDisable, HandleOnDisable);
    }
}

/*
 * Flies a flower or bomb effect from a start point to a target along an arc. When the object is
 * destroyed, it shows a matching damage board on the character with the given object id. Awake
 * reads the effect root and the two effect templates, so InitEffect must come after it. InitEffect
 * attaches the chosen effect, places the object and starts PlayEffect, which steers it each frame
 * until it is within 0.1 of the target and destroys it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using Games.LogicObj;

public class MoBaiEffectItem : ComponentBase
{
    public GameObject m_EffectRoot = null;
    public GameObject m_FlowerEffect = null;
    public GameObject m_BombEffect = null;

    public float m_Speed = 10;
    private float m_DistanceToTarget;
    private Vector3 vTargetPos;

    private int m_KingOjbId;
    Shark.EKingMoBaiType m_eType;

    public override void Awake()
    {
        // Expects at least three entries, in this order: root, flower template, bomb template.
        AttributeList attrList = GetAttrList();
        m_EffectRoot = attrList.m_lstGameObj[0];
        m_FlowerEffect = attrList.m_lstGameObj[1];
        m_BombEffect = attrList.m_lstGameObj[2];
    }

    public override void Dispose()
    {
        m_EffectRoot = null;
        m_FlowerEffect = null;
        m_BombEffect = null;
    }
    void OnDestroy()
    {
        // Shows value 0. Nothing appears if the character is no longer in the scene or the type is
        // neither flower nor bomb.
        Obj_Character objCharacter = Singleton<ObjManager>.Instance.FindObjCharacterInScene(m_KingOjbId);
        if (objCharacter != null)
        {
            if (m_eType == Shark.EKingMoBaiType.EKingType_Flower)
            {
                objCharacter.ShowDamageBoard(Games.GlobeDefine.GameDefine_Globe.DAMAGEBOARD_TYPE.DMG_MOBAISONGHUA_KING, 0);
            }
            else if ( m_eType == Shark.EKingMoBaiType.EKingType_Bomb)
            {
                objCharacter.ShowDamageBoard(Games.GlobeDefine.GameDefine_Globe.DAMAGEBOARD_TYPE.DMG_MOBAI_KING, 0);
            }
        }
    }
    private bool m_bIsMove = true;

    public void InitEffect(Vector3 vStartPos, Vector3 vEndPos, int nKingObjId, Shark.EKingMoBaiType eType)
    {
        if (eType == Shark.EKingMoBaiType.EKingType_Flower)
        {
            NGUITools.AddChild(m_EffectRoot, m_FlowerEffect, true);
        }
        else if (eType == Shark.EKingMoBaiType.EKingType_Bomb)
        {
            NGUITools.AddChild(m_EffectRoot, m_BombEffect, true);
        }
        m_eType = eType;
        m_KingOjbId = nKingObjId;
        rootTransform.position = vStartPos;
        vTargetPos = vEndPos;
        m_DistanceToTarget = Vector3.Distance(vStartPos, vEndPos);

        AddAndProcessCoroutine(PlayEffect());
    }

    IEnumerator PlayEffect()
    {
        while (m_bIsMove)
        {
            rootTransform.LookAt(vTargetPos);
            // Tilt shrinks with the share of distance left. Starting 20 away with 10 left gives
            // 0.5 × 45 = 22.5 degrees, so the arc flattens on arrival.
            float vOffsetAngle = Mathf.Min(1f, Vector3.Distance(rootTransform.position, vTargetPos) / m_DistanceToTarget) * 45f;
            rootTransform.rotation = rootTransform.rotation * Quaternion.Euler(Mathf.Clamp(-vOffsetAngle, -60f, 60f), 0, 0f);
            float vDistanceToPos = Vector3.Distance(rootTransform.position, vTargetPos);
            if (vDistanceToPos < 0.1f)
            {
                m_bIsMove = false;
                UnityEngine.Object.DestroyObject(rootObj);
            }
            // The step is capped at the remaining distance so the effect stops on the target
            // instead of passing it.
            rootTransform.Translate(Vector3.forward * Mathf.Min(m_Speed * Time.deltaTime, vDistanceToPos));
            yield return null;
        }
    }
}

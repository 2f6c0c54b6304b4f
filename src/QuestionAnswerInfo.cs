/*
 * Shows one answer text: each InitAnswer call fetches the AttributeList on the root transform,
 * binds its first label and writes the string into it.
 */
using System.Collections.Generic;
using UnityEngine;
using ixlavo.hotfix;

public class QuestionAnswerInfo : ComponentBase
{
    UILabel m_AnswerLabel;

    void InitInspector()
    {
        AttributeList attrList = ((Component)this.rootTransform).GetComponent<AttributeList>();
        List<GameObject> lstGameObj = attrList.m_lstGameObj;
        List<UILabel> lstLabel = attrList.m_lstLabel;
        m_AnswerLabel = lstLabel[0];
    }

    public void InitAnswer(string Info)
    {
        InitInspector();
        m_AnswerLabel.text = Info;
    }
}

/*
 * Confirms skipping the rest of a job change. It shows the skip cost and the final phase's
 * attribute bonuses, and on confirm sends a CG_SkipChangeJob_Ask request. Awake binds widgets and
 * wires cancel and close to hide the dialog; Init must follow to fill in the text and attributes.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Games.GlobeDefine;
using Shark;
using ixlavo.hotfix;

public class ChangeJobSkipDialog : ComponentBase
{
    public UILabel m_Text;
    public GameObject m_AttrConatiner;
    public GameObject m_CancelBtn;
    public GameObject m_SureBtn;
    public GameObject m_CloseBtn;

    public override void Awake()
    {
        List<GameObject> vList = GetAttrList().m_lstGameObj;
        m_Text = vList[0].GetComponent<UILabel>();
        m_AttrConatiner = vList[1];
        m_CancelBtn = vList[2];
        m_SureBtn = vList[3];
        m_CloseBtn = vList[4];

        UIEventListener.Get(m_CancelBtn).onClick = OnCloseClick;
        UIEventListener.Get(m_SureBtn).onClick = OnSkipClick;
        UIEventListener.Get(m_CloseBtn).onClick = OnCloseClick;

        // Each attribute child gets its ChangeJobAttrItem up front; the result is not kept, and
        // Init fetches it again per child.
        for (int i = 0; i < m_AttrConatiner.transform.childCount; i++)
        {
            ChangeJobAttrItem m_AttrItem= CheckAndAddComp<ChangeJobAttrItem>(m_AttrConatiner.transform.GetChild(i).gameObject);
        }
    }
    public int ChangeJobId { get; set; }
    public void Init(Shark.Tab_ChangeJobBase vChangeJobBase)
    {
        ChangeJobId = vChangeJobBase.ID;
        // The dictionary text #{19009} is formatted with the row's SkipMoney.
        m_Text.text = Utils.GetClientDictionaryString_WithNameSex("#{19009}", vChangeJobBase.SkipMoney);
        Shark.Tab_ChangeJobPhase vFinalStage = Shark.DataInstance<Shark.Tab_ChangeJobPhase>.Instance.GetDataById(vChangeJobBase.FinalPhase);
        if (vFinalStage != null)
        {
            for (int i = 0; i < m_AttrConatiner.transform.childCount; i++)
            {
                Transform vTrans = m_AttrConatiner.transform.GetChild(i);
                if(vTrans)
                {
                    // A child stays visible only if the final phase has an attribute id at its
                    // index that is not -1; every other child is hidden. If the final phase row is
                    // missing, all children keep their previous state.
                    if (i < vFinalStage.AttrIDList.Count && vFinalStage.AttrIDList[i] !=-1)
                    {
                        // If an id exists but its value is missing, the child is shown without
                        // being re-initialised and keeps its earlier contents.
                        if (i < vFinalStage.AttrValueList.Count)
                        {
                            int nAttrId = vFinalStage.AttrIDList[i];
                            int nAttrValue = vFinalStage.AttrValueList[i];
                            ChangeJobAttrItem vChangeJobAttrItem = CheckAndAddComp<ChangeJobAttrItem>(vTrans.gameObject);
                            vChangeJobAttrItem.Init(nAttrId, Convert.ToString(nAttrValue));
                        }
                        vTrans.gameObject.SetActive(true);
                    }
                    else
                    {
                        vTrans.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    public void OnCloseClick(GameObject m_Go)
    {
        rootObj.SetActive(false);
    }

    public void OnSkipClick(GameObject m_Go)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_SkipChangeJob_Ask vMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_SkipChangeJob_Ask();
        // The request carries the player's ProcessingChangeJobLevel, not the ChangeJobId stored by
        // Init.
        vMsg.ChangeJobLevel = GameManager.gameManager.PlayerDataPool.ProcessingChangeJobLevel;
        NetworkSystem.Instance.SendMessage(vMsg);
        rootObj.SetActive(false);
    }
}

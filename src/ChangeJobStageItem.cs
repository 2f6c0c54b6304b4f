/*
 * Displays one phase entry in the job-change stage list: its 1-based position and name, a selected
 * or unselected state, and a marker for the stage the player is on. StageId is the value
 * ChangeJobStageDialog compares with its selection.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Shark;

public class ChangeJobStageItem : ComponentBase
{
    public UILabel m_IndexLabel;
    public UILabel m_SelectNameLabel;
    public UILabel m_UnSelectNameLabel;
    public GameObject m_SelectObj;
    public GameObject m_UnSelectObj;
    public GameObject m_CurrentObj;

    public override void Awake()
    {
        // Widgets are read by position: index label, the two name labels, the selected and
        // unselected objects, and the current-stage marker.
        List<GameObject> vList = GetAttrList().m_lstGameObj;
        m_IndexLabel = vList[0].GetComponent<UILabel>();
        m_SelectNameLabel = vList[1].GetComponent<UILabel>();
        m_UnSelectNameLabel = vList[2].GetComponent<UILabel>();
        m_SelectObj = vList[3];
        m_UnSelectObj = vList[4];
        m_CurrentObj = vList[5];
    }

    public int StageId { get; set; }
    public void Init(int nIndex, Shark.Tab_ChangeJobPhase vChangeJobPhase )
    {
        // A null phase changes nothing, so StageId keeps the value from any earlier Init.
        if(vChangeJobPhase !=null)
        {
            StageId = vChangeJobPhase.ID;
            m_IndexLabel.text =Convert.ToString( nIndex + 1);
            m_SelectNameLabel.text = vChangeJobPhase.Name;
            m_UnSelectNameLabel.text = vChangeJobPhase.Name;
            // The item starts selected when it is the player's stage in progress, which matches
            // the dialog's initial selection.
            SetSelect(vChangeJobPhase.ID == GameManager.gameManager.PlayerDataPool.ProcessingChangeJobStage);
            m_CurrentObj.SetActive(StageId == GameManager.gameManager.PlayerDataPool.ProcessingChangeJobStage);
        }
    }
    
    public void SetSelect(bool bSelect)
    {
        // The two objects are always set to opposite states, so exactly one of them is active.
        m_SelectObj.SetActive(bSelect);
        m_UnSelectObj.SetActive(!bSelect);
    }
}

/*
 * Lists the phases of one job change and shows details for the selected one. Init binds widgets,
 * builds a ChangeJobStageItem for each PhaseList entry, selects the player's stage in progress and
 * calls InitSelect. Clicking a phase stores its StageId in m_SelectStageId and calls InitSelect
 * again. InitSelect updates the highlight, the name and description labels and the reward item,
 * all from m_SelectStageId.
 */
using UnityEngine;
using System.Collections.Generic;
using Games.GlobeDefine;
using Shark;
using Games.Item;
using ixlavo.hotfix;

public class ChangeJobStageDialog : ComponentBase
{
    public GameObject m_StageContainer;
    public UILabel m_StageDesc;

    public UILabel m_StageNameLabel;
    public UIItemCtrl m_StageItem;
    public UILabel m_ItemNameLabel;
    public GameObject m_CloseBtn;
    public GameObject m_Grid;

    /// <summary>
    /// Holds the phase id whose details are shown; it stays -1 until Init sets it from the player's
    /// stage in progress.
    /// </summary>
    int m_SelectStageId = -1;
    public void Init(int nChangeJobId)
    {
        // Widgets are bound on each Init call, and the list needs at least seven entries.
        List<GameObject> vList = GetAttrList().m_lstGameObj;
        m_StageContainer = vList[0];
        m_StageDesc = vList[1].GetComponent<UILabel>();
        m_StageNameLabel = vList[2].GetComponent<UILabel>();
        m_StageItem = CheckAndAddComp<UIItemCtrl>(vList[3]);
        m_ItemNameLabel = vList[4].GetComponent<UILabel>();
        m_CloseBtn = vList[5];
        m_Grid = vList[6];

        UIEventListener.Get(m_CloseBtn).onClick = OnCloseClick;
        // Children of m_Grid get a ChangeJobStageItem but are not initialised here.
        for (int i = 0; i < m_Grid.transform.childCount; i++)
        {
            CheckAndAddComp<ChangeJobStageItem>(m_Grid.transform.GetChild(i).gameObject);
        }

        int vChangeJobId = nChangeJobId;

        m_SelectStageId = GameManager.gameManager.PlayerDataPool.ProcessingChangeJobStage;

        Shark.Tab_ChangeJobBase vChangeJobBase = Shark.DataInstance<Shark.Tab_ChangeJobBase>.Instance.GetDataById(vChangeJobId);

        Shark.Tab_ChangeJobPhase vChangeJobStage = Shark.DataInstance<Shark.Tab_ChangeJobPhase>.Instance.GetDataById(m_SelectStageId);

        // Both lookups run before these checks; if either row is missing, the phase list is left
        // unchanged and InitSelect is not called.
        if (vChangeJobBase == null)
            return;
        if (vChangeJobStage == null)
            return;
        
        for (int i = 0; i < m_StageContainer.transform.childCount; i++)
        {
            Transform vTrans = m_StageContainer.transform.GetChild(i);
            // Stops at the first null or destroyed child, leaving later children untouched.
            if (!vTrans)
                break;
            // Child i shows PhaseList[i], and an index past the list, a -1 entry or a missing
            // phase row hides it. With PhaseList {101, 102, -1} and four children, only the first
            // two are shown.
            if (i < vChangeJobBase.PhaseList.Count && vChangeJobBase.PhaseList[i] != -1)
            {

                int vStageId = vChangeJobBase.PhaseList[i];
                Shark.Tab_ChangeJobPhase vStageConfig = Shark.DataInstance<Shark.Tab_ChangeJobPhase>.Instance.GetDataById(vStageId);
                if (vStageConfig != null)
                {
                    vTrans.gameObject.SetActive(true);
                    ChangeJobStageItem vStageItem = CheckAndAddComp<ChangeJobStageItem>(vTrans.gameObject);
                    if (vStageItem != null)
                    {
                        // The item receives its position i, which it displays as i + 1. The click
                        // handler is set by assignment, so repeated Init calls do not stack
                        // handlers.
                        vStageItem.Init(i, vStageConfig);
                        UIEventListener.Get(vTrans.gameObject).onClick = OnStageClick;
                    }

                }
                else
                {
                    vTrans.gameObject.SetActive(false);
                }
            }
            else
            {
                vTrans.gameObject.SetActive(false);
            }
        } 
        InitSelect();
    }

    private void InitSelect()
    {
        for (int i = 0; i < m_StageContainer.transform.childCount; i++)
        {
            Transform vTrans = m_StageContainer.transform.GetChild(i);
            if (vTrans)
            {

                ChangeJobStageItem vStageItem = CheckAndAddComp<ChangeJobStageItem>(vTrans.gameObject);
                if (vStageItem != null)
                {
                    // Every child is tested, hidden ones included, and only those whose StageId
                    // equals the selection are highlighted.
                    vStageItem.SetSelect(vStageItem.StageId == m_SelectStageId);
                }
            } 
        } 
        Shark.Tab_ChangeJobPhase vStage = Shark.DataInstance<Shark.Tab_ChangeJobPhase>.Instance.GetDataById(m_SelectStageId);
        // If the selected phase row is missing, the labels and the item keep what the previous
        // selection showed.
        if (vStage != null)
        {
            m_StageNameLabel.text = vStage.Name;

            string szDictId = Utils.GetClientDictionaryString_WithNameSex(string.Format("#{{{0}}}", vStage.DictID));
            m_StageDesc.text = szDictId;

            Shark.Tab_CommonItem vCommonItem = Shark.DataInstance<Shark.Tab_CommonItem>.Instance.GetDataById(vStage.ItemID);
            if (vCommonItem != null)
            {
                m_ItemNameLabel.gameObject.SetActive(true);
                m_StageItem.rootObj.SetActive(true);
                m_ItemNameLabel.text = vCommonItem.Name;
                // A CItem carrying only the phase's ItemId is passed to the item widget.
                CItem  vItem = new CItem();
                vItem.ItemId = vStage.ItemID;
                m_StageItem.ChangeItem(vItem);
                m_StageItem.SetShowGetWay(false);
                // The button's click list is cleared before BtnOnClick is added, so each
                // reselection leaves exactly one handler on it.
                m_StageItem.rootTransform.gameObject.GetComponent<UIButton>().onClick.Clear();
                m_StageItem.rootTransform.gameObject.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_StageItem.BtnOnClick));
            }
            else
            {
                m_ItemNameLabel.gameObject.SetActive(false);
                m_StageItem.rootObj.SetActive(false);
            }
        }
    }

    public void OnCloseClick(GameObject m_Go)
    {
        rootObj.SetActive(false);
    }

    public void OnStageClick(GameObject go)
    {

        ChangeJobStageItem vStageItem = CheckAndAddComp<ChangeJobStageItem>(go);
        if(vStageItem != null)
        {
            m_SelectStageId = vStageItem.StageId;
            InitSelect();

        }
    }
}

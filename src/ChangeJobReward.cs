/*
 * Fills the reward panels of a job-change entry from its Tab_ChangeJobBase row, with one subclass
 * per reward layout. Each subclass takes its widgets by position from GetAttrList().m_lstGameObj,
 * so the order of that list in the prefab must match the indexes read here. ChangeJobReward1 and
 * ChangeJobReward2 show skill icons. On a click they build a name, description, condition and
 * icon, and open UI 315 with them. Their UpdateSkillPanel callback then re-fires those values as
 * the ChangeJobSkillTip_Init event. ChangeJobReward3 shows attribute rows for the next stage and
 * for the final phase.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Games.GlobeDefine;
using Shark;
using DataCenter;
using ixlavo.hotfix;

/// <summary>
/// Init does nothing at this level; each subclass overrides it to fill its own widgets from the
/// row.
/// </summary>
public class ChangeJobReward : ComponentBase
{
    public virtual void Init(Shark.Tab_ChangeJobBase vChangeJobBase)
    {
    }
}

/// <summary>
/// Shows a before-and-after pair of skills: ParamList[0] is the old skill id and ParamList[1] the
/// new one, both looked up in Tab_SkillEx.
/// </summary>
public class ChangeJobReward1 : ChangeJobReward
{
    public UISprite m_OldSkill;
    public UISprite m_NewSkill;
    public UILabel m_Desc;
    public GameObject m_Button_1;
    public GameObject m_Button_2;

    public override void Awake()
    {
        // Widgets are taken by fixed position: 0 old icon, 1 new icon, 2 description label, 3 and
        // 4 the click targets, so the list needs at least five entries.
        List<GameObject> vList = GetAttrList().m_lstGameObj;
        m_OldSkill = vList[0].GetComponent<UISprite>();
        m_NewSkill = vList[1].GetComponent<UISprite>();
        m_Desc = vList[2].GetComponent<UILabel>();
        m_Button_1 = vList[3];
        m_Button_2 = vList[4];

        // Assigning onClick replaces any earlier handler on these objects rather than adding
        // another.
        UIEventListener.Get(m_Button_1).onClick = OnBeforeSkillClick;
        UIEventListener.Get(m_Button_2).onClick = OnAfterSkillClick;
    }

    /// <summary>
    /// Kept so the click handlers can re-read ParamList and ID later; Init must therefore run
    /// before any click reaches them.
    /// </summary>
    private Shark.Tab_ChangeJobBase m_ChangeJobBase;
    public override void Init(Shark.Tab_ChangeJobBase vChangeJobBase)
    {
        base.Init(vChangeJobBase);
        m_ChangeJobBase = vChangeJobBase;

        // The doubled braces are escapes, so a DictID of 1234 yields the lookup key #{1234}.
        string szDictText = Utils.GetClientDictionaryString_WithNameSex(string.Format("#{{{0}}}", vChangeJobBase.DictID));
        m_Desc.text = szDictText;

        Shark.Tab_SkillEx vBeforeSkill = Shark.DataInstance<Shark.Tab_SkillEx>.Instance.GetDataById(vChangeJobBase.ParamList[0]);
        Shark.Tab_SkillEx vAfterSkill = Shark.DataInstance<Shark.Tab_SkillEx>.Instance.GetDataById(vChangeJobBase.ParamList[1]);
        // If either skill row is missing, neither icon is set, and both sprites keep their earlier
        // names.
        if (vBeforeSkill != null && vAfterSkill != null)
        {
            m_OldSkill.spriteName = vBeforeSkill.Icon;
            m_NewSkill.spriteName = vAfterSkill.Icon;
        }
    }

    public void OnBeforeSkillClick(GameObject m_Go)
    {
        // The skill row is looked up again on each click, and the click does nothing if the row is
        // missing.
        Shark.Tab_SkillEx vBeforeSkill = Shark.DataInstance<Shark.Tab_SkillEx>.Instance.GetDataById(m_ChangeJobBase.ParamList[0]);
        if (vBeforeSkill == null)
            return;
        // TheurgyReplaceIDList must hold at least three entries; each id picks a
        // Tab_SkillCalculate row whose BaseValue fills one placeholder of TheurgyDesc.
        Shark.Tab_SkillCalculate pSkill1  =  Shark.DataInstance<Shark.Tab_SkillCalculate>.Instance.GetDataById(vBeforeSkill.TheurgyReplaceIDList[0]);
        Shark.Tab_SkillCalculate pSkill2 = Shark.DataInstance<Shark.Tab_SkillCalculate>.Instance.GetDataById(vBeforeSkill.TheurgyReplaceIDList[1]);
        Shark.Tab_SkillCalculate pSkill3 = Shark.DataInstance<Shark.Tab_SkillCalculate>.Instance.GetDataById(vBeforeSkill.TheurgyReplaceIDList[2]);
        // Without a first value row there is nothing to format, so no tip opens.
        if (pSkill1 == null)
            return;
       string szSkill = "";
       // The number of format arguments follows which value rows exist, and a third row is ignored
       // when the second is missing. With rows 1 and 2 but no row 3, only two BaseValues are
       // passed, so TheurgyDesc must not use {2} for such a skill. After formatting, each
       // occurrence of the text 43596b becomes ffffff.
       if(pSkill2 == null)
        {
            szSkill = string.Format(vBeforeSkill.TheurgyDesc, pSkill1.BaseValue).Replace("43596b", "ffffff");
        }
        else if(pSkill3 == null)
        {
            szSkill = string.Format(vBeforeSkill.TheurgyDesc, pSkill1.BaseValue, pSkill2.BaseValue).Replace("43596b", "ffffff");
        }
        else
        {
            szSkill = string.Format(vBeforeSkill.TheurgyDesc, pSkill1.BaseValue, pSkill2.BaseValue, pSkill3.BaseValue).Replace("43596b", "ffffff");
        }
        string szName = vBeforeSkill.Name;
        // The old skill's condition line always gets the first of the two NGUI color prefixes used
        // in this class, with no check against the player.
        string szCond = "[00C200FF]" + Utils.GetClientDictionaryString_WithNameSex("#{98104}");
        string szIcon = vBeforeSkill.Icon;
        // The icon's world position is passed on so the tip can be placed at it.
        Vector3 vPos = m_OldSkill.transform.position;

        // UI 315 opens with UpdateSkillPanel as its callback and five values in the order name,
        // description, condition, icon, position; UpdateSkillPanel reads them back by these same
        // indexes.
        UIManager.ShowUI(315, this.UpdateSkillPanel,
            new object[] { szName, szSkill, szCond, szIcon, vPos });
    }

    public void OnAfterSkillClick(GameObject m_Go)
    {
        Shark.Tab_SkillEx vAfterSkill = Shark.DataInstance<Shark.Tab_SkillEx>.Instance.GetDataById(m_ChangeJobBase.ParamList[1]);
        if (vAfterSkill == null)
            return;
        Shark.Tab_SkillCalculate pSkill1 = Shark.DataInstance<Shark.Tab_SkillCalculate>.Instance.GetDataById(vAfterSkill.TheurgyReplaceIDList[0]);
        Shark.Tab_SkillCalculate pSkill2 = Shark.DataInstance<Shark.Tab_SkillCalculate>.Instance.GetDataById(vAfterSkill.TheurgyReplaceIDList[1]);
        Shark.Tab_SkillCalculate pSkill3 = Shark.DataInstance<Shark.Tab_SkillCalculate>.Instance.GetDataById(vAfterSkill.TheurgyReplaceIDList[2]);
        if (pSkill1 == null)
            return;
        string szSkill = "";
        if (pSkill2 == null)
        {
            szSkill = string.Format(vAfterSkill.TheurgyDesc, pSkill1.BaseValue).Replace("43596b", "ffffff");
        }
        else if (pSkill3 == null)
        {
            szSkill = string.Format(vAfterSkill.TheurgyDesc, pSkill1.BaseValue, pSkill2.BaseValue).Replace("43596b", "ffffff");
        }
        else
        {
            szSkill = string.Format(vAfterSkill.TheurgyDesc, pSkill1.BaseValue, pSkill2.BaseValue, pSkill3.BaseValue).Replace("43596b", "ffffff");
        }
        string szName = vAfterSkill.Name;
        // The condition text is formatted with the last decimal digit of this entry's ID.
        string szCond = Utils.GetClientDictionaryString_WithNameSex("#{98105}", m_ChangeJobBase.ID % 10);
        string szIcon = vAfterSkill.Icon;
        Vector3 vPos = m_NewSkill.transform.position;

        // The check compares last digits: a player ChangeJobId of 23 against an ID of 12 compares
        // 3 with 2 and takes the first prefix. Against an ID of 15 it compares 3 with 5 and takes
        // the second.
        if (GameManager.gameManager.PlayerDataPool.ChangeJobId % 10 >= m_ChangeJobBase.ID % 10)
        {
            szCond = "[00C200FF]" + szCond;

        }
        else
        {
            szCond = "[FF0A0AFF]" + szCond;
        }

        UIManager.ShowUI(315, this.UpdateSkillPanel,
            new object[] { szName, szSkill, szCond, szIcon, vPos });
    }

    /// <summary>
    /// Turns the object array back into typed values and re-broadcasts them as
    /// ChangeJobSkillTip_Init, which ChangeJobSkillTip listens for. A fifth entry that is not a
    /// Vector3 becomes the zero vector, and a non-string entry becomes null.
    /// </summary>
    private void UpdateSkillPanel(bool bSuccess, params System.Object[] param)
    {
        string szName = param[0] as string;
        string szDesc = param[1] as string;
        string szCond = param[2] as string;
        string szIcon = param[3] as string;
        Vector3 vPos = param[4] is Vector3? (Vector3)param[4] : default(Vector3);

        CEventManager.Instance.FireEvent<string, string, string, string, Vector3>(EEventType.ChangeJobSkillTip_Init,
            szName, szDesc, szCond, szIcon, vPos);
    }
}

/// <summary>
/// Shows a single passive skill from Tab_PassiveSkillBase, with id ParamList[0], using the same tip
/// flow as ChangeJobReward1.
/// </summary>
public class ChangeJobReward2 : ChangeJobReward
{
    public UILabel m_DescLabel;
    public UISprite m_NewSkill;
    public GameObject m_Btn;

    private Shark.Tab_ChangeJobBase m_ChangeJobBase;
    public override void Init(Shark.Tab_ChangeJobBase vChangeJobBase)
    {
        // Unlike ChangeJobReward1, widgets are bound here in Init rather than in Awake, so each
        // Init re-reads them and reassigns the handler; the list needs at least three entries.
        List<GameObject> vList = GetAttrList().m_lstGameObj;
        m_DescLabel = vList[0].GetComponent<UILabel>();
        m_NewSkill = vList[1].GetComponent<UISprite>();
        m_Btn = vList[2];

        UIEventListener.Get(m_Btn).onClick = OnSkillClick;

        base.Init(vChangeJobBase);
        m_ChangeJobBase = vChangeJobBase;

        string szDictText = Utils.GetClientDictionaryString_WithNameSex(string.Format("#{{{0}}}", vChangeJobBase.DictID));
        m_DescLabel.text = szDictText;

        Shark.Tab_PassiveSkillBase vNewSkill = Shark.DataInstance<Shark.Tab_PassiveSkillBase>.Instance.GetDataById(vChangeJobBase.ParamList[0]);
        if (vNewSkill != null)
        {
            m_NewSkill.spriteName = vNewSkill.Icon;
        }
    }


    public void OnSkillClick(GameObject m_Go)
    {
        Shark.Tab_PassiveSkillBase vNewSkill = Shark.DataInstance<Shark.Tab_PassiveSkillBase>.Instance.GetDataById(m_ChangeJobBase.ParamList[0]);
        if (vNewSkill == null)
            return;
        string szName = vNewSkill.Name;
        // The description comes from UITool.GetPassiveDesc instead of from formatting TheurgyDesc.
        string szDesc = UITool.GetPassiveDesc(vNewSkill);
        string szCond = Utils.GetClientDictionaryString_WithNameSex("#{98105}",m_ChangeJobBase.ID%10);
        string szIcon = vNewSkill.Icon;
        Vector3 vPos = m_NewSkill.transform.position;

        if (GameManager.gameManager.PlayerDataPool.ChangeJobId % 10 >= m_ChangeJobBase.ID%10)
        {
            szCond = "[00C200FF]" + szCond;

        }
        else
        {
            szCond = "[FF0A0AFF]" + szCond;
        }

        UIManager.ShowUI(315, this.UpdateSkillPanel,
            new object[] { szName, szDesc, szCond, szIcon, vPos });
    }

    /// <summary>
    /// Unpacks and re-broadcasts the values exactly as ChangeJobReward1 does, with the same index
    /// order.
    /// </summary>
    private void UpdateSkillPanel(bool bSuccess, params System.Object[] param)
    {
        string szName = param[0] as string;
        string szDesc = param[1] as string;
        string szCond = param[2] as string;
        string szIcon = param[3] as string;
        Vector3 vPos = param[4] is Vector3? (Vector3)param[4] : default(Vector3);

        CEventManager.Instance.FireEvent<string, string, string, string, Vector3>(EEventType.ChangeJobSkillTip_Init,
            szName, szDesc, szCond, szIcon, vPos);
    }
}

/// <summary>
/// Shows attribute bonuses: next-stage values beside current ones until the player passes the final
/// phase, and the final phase's values in every case.
/// </summary>
public class ChangeJobReward3 : ChangeJobReward
{
    public GameObject m_NextAttrsContainer;
    public GameObject m_FinalAttrsContainer;
    public GameObject m_FinalObj;

    public override void Init(Shark.Tab_ChangeJobBase vChangeJobBase)
    {
        // The list needs at least three entries: the next-stage container, the final-stage
        // container and the object shown once all stages are done.
        List<GameObject> vList = GetAttrList().m_lstGameObj;
        m_NextAttrsContainer = vList[0];
        m_FinalAttrsContainer = vList[1];
        m_FinalObj = vList[2];


        base.Init(vChangeJobBase);
        int nStagaeID = GameManager.gameManager.PlayerDataPool.ProcessingChangeJobStage;
        // Stage ids are compared as numbers, so a stage id greater than FinalPhase counts as past
        // the last stage.
        if (nStagaeID > vChangeJobBase.FinalPhase)//已完成
        {
            m_NextAttrsContainer.gameObject.SetActive(false);
            m_FinalObj.gameObject.SetActive(true);
        }
        else
        {
            m_NextAttrsContainer.gameObject.SetActive(true);
            m_FinalObj.gameObject.SetActive(false);

            // The stage in progress is treated as the next one, and the id just below it as the
            // current one. With stage 5 in progress, row 5 gives the target values and row 4 the
            // current values.
            int nNetxID = nStagaeID  ;
            int nCurrentID = nStagaeID-1;
            Shark.Tab_ChangeJobPhase vNextStage = Shark.DataInstance<Shark.Tab_ChangeJobPhase>.Instance.GetDataById(nNetxID);
            Shark.Tab_ChangeJobPhase vCurrentStage = Shark.DataInstance<Shark.Tab_ChangeJobPhase>.Instance.GetDataById(nCurrentID);


            if (vNextStage != null)
            {
                for (int i = 0; i < vNextStage.AttrIDList.Count; i++)
                {
                    // Attributes are paired by index, and an id with no matching value is skipped.
                    if (i < vNextStage.AttrValueList.Count)
                    {
                        int nAttrID = vNextStage.AttrIDList[i];
                        int nAttrValue = vNextStage.AttrValueList[i];
                        int nAttrCurrentValue = 0;
                        // A missing current row, or a -1 value in it, shows the current value as
                        // 0.
                        if (vCurrentStage != null && vCurrentStage.AttrValueList[i] != -1)
                        {
                            nAttrCurrentValue = vCurrentStage.AttrValueList[i];
                        }
                        // Attributes beyond the container's child count are not displayed, and
                        // surplus children keep whatever they showed before.
                        if (i < m_NextAttrsContainer.transform.childCount)
                        {
                            GameObject vObj = m_NextAttrsContainer.transform.GetChild(i).gameObject;
                            if (vObj)
                            {
                                ChangeJobAttrItem vAttrItem = CheckAndAddComp<ChangeJobAttrItem>(vObj);
                                if (vAttrItem != null)
                                {
                                    // The attribute id is passed with the current and target
                                    // values converted to strings.
                                    vAttrItem.Init(nAttrID, Convert.ToString(nAttrCurrentValue), Convert.ToString(nAttrValue));
                                }
                            }
                        }
                    }
                } 

            }
        }


        //最终属性加成显示

        Shark.Tab_ChangeJobPhase vFinalStage = Shark.DataInstance<Shark.Tab_ChangeJobPhase>.Instance.GetDataById(vChangeJobBase.FinalPhase);
        // The final phase is shown whether or not the player has finished, with one value per
        // attribute and no current value.
        if (vFinalStage != null)
        {
            for (int i = 0; i < vFinalStage.AttrIDList.Count; i++)
            {
                if (i < vFinalStage.AttrValueList.Count)
                {
                    int nAttrID = vFinalStage.AttrIDList[i];
                    int nAttrValue = vFinalStage.AttrValueList[i];

                    if (i < m_FinalAttrsContainer.transform.childCount)
                    {
                        GameObject vObj = m_FinalAttrsContainer.transform.GetChild(i).gameObject;
                        if (vObj)
                        {
                            ChangeJobAttrItem vAttrItem = CheckAndAddComp<ChangeJobAttrItem>(vObj);
                            if (vAttrItem != null)
                            {
                                vAttrItem.Init(nAttrID, Convert.ToString(nAttrValue));
                            }
                        }
                    }
                } 
            }
        }


    }
 
}

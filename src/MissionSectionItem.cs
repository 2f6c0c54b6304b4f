/*
 * Shows one section tile: Awake binds its icon and name label, Init stores the section id and grid
 * position, sets the name, queues the icon texture load and grays the icon unless the player's
 * section progress has reached this section. Progress packs id times 1000 plus a percent, so 3045
 * reaches sections 1 to 3. SetSelect switches between full scale and the 1/1.3 rest scale that
 * Init also applies.
 */
using UnityEngine;
using System;
using ixlavo.hotfix;
using Shark;

public class MissionSectionItem : ComponentBase
{
    public GrayUITexture m_Icon;
    public UILabel m_nameLabel;
    public int SectionId
    {
        get;
        set;
    }

    public int Index
    {
        get;
        set;
    }
    public override void Awake()
    {
        var attrList = rootTransform.gameObject.GetComponent<AttributeList>().m_lstGameObj;
        m_Icon = attrList[0].GetComponent<GrayUITexture>();
        m_nameLabel = attrList[1].GetComponent<UILabel>();
    }

    /// <summary>
    /// 每个item 填充数据
    /// </summary>
    public void Init(int nSectionId, int nIndex)
    {
        SectionId = nSectionId;
        Index = nIndex;
        Tab_MissionSectionReward missionSectionReward = DataInstance<Tab_MissionSectionReward>.Instance.GetDataById(nSectionId);
        if (missionSectionReward != null)
        {
            m_nameLabel.text = missionSectionReward.SectionOrder;
            GameManager.gameManager.ABManager.AddLoadTask(new TexutrueLoadTask().CreateOne(string.Concat("Texture/Section/", missionSectionReward.Icon), m_Icon));
   
        }
        
        this.rootTransform.localScale = Vector3.one / 1.3f;
        if (GameManager.gameManager.PlayerDataPool.MissionSectionData.MissionSectionProc / 1000 >= nSectionId)
        {
            // already has this section, clear grayness;
            m_Icon.ClearGary();
        }
        else
        {
            m_Icon.SetGray();
        }
    }

    public void SetSelect(bool bSelect)
    {
        rootTransform.localScale = bSelect? Vector3.one : Vector3.one / 1.3f;
    }
}

/*
 * Displays a maximum level number, and InitMaxLvl also sets BaseAttrHeight to a fixed 60 for
 * callers that lay out the tip.
 */
using Shark;
using UnityEngine;

public class TeZhiMaxLvlTipcs : ComponentBase
{
    private UILabel m_LevelLabel;
    public int BaseAttrHeight
    {
        get;
        set;
    }

    public override void Awake()
    {
        AttributeList list = rootTransform.GetComponent<AttributeList>();
        if (list == null)
        {
            Debug.LogError(rootObj.name + "缺失 AttributeList");
            return;
        }
        m_LevelLabel = list.m_lstLabel[0];
    }

	public override void Dispose()
	{
        m_LevelLabel = null;
	}

    public void InitMaxLvl(int nLevel)
    {
        BaseAttrHeight = 60;
        m_LevelLabel.text = nLevel.ToString();
    }
}

/*
 * Head-info for a dropped item: Awake looks up the name label and billboard object by fixed child
 * paths under the root, SetName fills the label and colours it by quality, and Dispose hands the
 * root back to ResourceManager.
 */
using UnityEngine;
using Shark;

public class DropItemHeadInfo : ComponentBase
{
    public UILabel m_NameBoard;//大范围拾取物品名字
    public GameObject m_BillBoardObj;
    public BillBoard m_BillBoard;
    public long EndTime = -1;
    
	public override void Awake()
	{
        m_NameBoard = rootTransform.Find("Offset/Scale/BillBoard/NameLabel").GetComponent<UILabel>();
        m_BillBoardObj = rootTransform.Find("Offset/Scale/BillBoard").gameObject;        
	}

	public override void Dispose()
	{
        ResourceManager.UnLoadHeadInfoPrefab(rootObj);
        m_NameBoard = null;
        m_BillBoardObj = null;
        m_BillBoard = null;
	}

    public void SetName(string strName, int nQuality)
    {
        UIManager.SetLabel(m_NameBoard, strName);
        UIManager.SetLabelColorByQuality(m_NameBoard, nQuality);
    }    
}

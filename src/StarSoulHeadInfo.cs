/*
 * Shows the name plate over a star soul: it finds the name and owner labels by child path and
 * formats the owner text with one of two dictionary strings chosen by isXingHun. Dispose returns
 * the plate through ResourceManager.
 */
using Games.LogicObj;
using Shark;
using UnityEngine;

public class StarSoulHeadInfo : ComponentBase
{
    public UILabel m_LabelName;
    public UILabel m_OnwerName;
    public BillBoard m_BillBoard;
    public override void Awake()
    {
        // Both paths must exist under the root, or Find returns null and GetComponent throws.
        m_LabelName = rootTransform.Find("Offset/HeadInfo/NameLable").GetComponent<UILabel>();
        m_OnwerName = rootTransform.Find("Offset/HeadInfo/OwnerName").GetComponent<UILabel>();
    }

    public override void Dispose()
    {
        ResourceManager.UnLoadHeadInfoPrefab(rootObj);
        m_LabelName = null;
        m_OnwerName = null;
        m_BillBoard = null;
    }

    public void InitHeadInfo(string strName, string strOwner,bool isXingHun)
    {
        UIManager.SetLabel(m_LabelName, strName);
        int id = isXingHun == true ? 4322:11815;
        // The owner name fills the placeholder of the chosen dictionary string.
        UIManager.SetLabel(m_OnwerName, StrDictionary.GetClientDictionaryString("#{" + id + "}", strOwner));
    }
}

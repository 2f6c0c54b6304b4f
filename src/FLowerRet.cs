/*
 * Shows the return-gift prompt after a flower exchange. ShowTips fills the label from the item
 * table and stores the other player and the flower. The send button fires OnFlowerUI with those
 * stored values, which switches the parent panel to the gift form. The close button shuts UI 399.
 */
using UnityEngine;
using Shark;

/// <summary>
/// 鲜花回赠
/// </summary>
public class FLowerRet : ComponentBase
{
    private UILabel Tips;
    private long m_OtherId;
    private string m_OtherName;
    private int m_FlowerId;
    AttributeList m_UIList;
    public override void Awake()
    {
        base.Awake();
        m_UIList = rootTransform.GetComponent<AttributeList>();
        Tips = m_UIList.m_lstLabel[0];
        m_UIList.m_lstUIButton[0].onClick.Add(new EventDelegate(CloseBtn));
        m_UIList.m_lstUIButton[1].onClick.Add(new EventDelegate(SendFlowerBtn));
    }
    public override void Dispose()
    {
        Tips = null;
        // The bound of 2 matches the two buttons wired in Awake, indices 0 and 1.
        for (int i = 0; i < 2; i++)
        {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(m_UIList.m_lstUIButton[i]);
        }
        m_UIList = null;
    }
    //关闭界面
    public void CloseBtn()
    {
        UIManager.CloseUI(399);
    }
    public void ShowTips(string OtherName, int count, int flowerId, long OtherId)
    {
        Shark.Tab_CommonItem item = Tab_CommonItem.Instance.GetDataById(flowerId);
        Tips.text = StrDictionary.GetClientDictionaryString("#{34559}", OtherName, count.ToString(), item.Name, item.UseParam);
        this.m_OtherId = OtherId;
        this.m_OtherName = OtherName;
        this.m_FlowerId = flowerId;
    }
    public void SendFlowerBtn()
    {
        // These fields are set only by ShowTips; before it runs they hold their defaults: a null
        // name, id 0 and flower 0.
        CEventManager.Instance.FireEvent(EEventType.OnFlowerUI, m_OtherName, m_OtherId, m_FlowerId);
    }
}

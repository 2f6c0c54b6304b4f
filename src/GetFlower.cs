/*
 * Shows the notice for a received flower and offers a return gift or a kiss. ShowTips stores the
 * sender's name, id and anonymity and fills the text. When the sender is anonymous, a dictionary
 * placeholder replaces the name. The return button fires OnFlowerUI so the parent switches to the
 * gift form preset to the sender. The kiss button sends a CG_SendKiss_Ask and closes UI 399. Both
 * buttons refuse anonymous senders with tip 1669001.
 */
using UnityEngine;
using Shark;

/// <summary>
/// 收到鲜花提示回赠
/// </summary>
public class GetFlower : ComponentBase
{
    private UILabel Tips;
    private UILabel Close;
    private string m_PlayerName;
    private bool m_isAnonymous;
    private long m_PlayerId;
    AttributeList m_UIList;
    public override void Awake()
    {
        base.Awake();
        m_UIList = rootTransform.GetComponent<AttributeList>();
        Tips = m_UIList.m_lstLabel[0];
        Close = m_UIList.m_lstLabel[1];

        m_UIList.m_lstUIButton[0].onClick.Add(new EventDelegate(CloseBtn));
        m_UIList.m_lstUIButton[1].onClick.Add(new EventDelegate(InReturnBtn));
        m_UIList.m_lstUIButton[2].onClick.Add(new EventDelegate(KissBtn));
        // Buttons 0 and 3 both close the UI.
        m_UIList.m_lstUIButton[3].onClick.Add(new EventDelegate(CloseBtn));
    }
	public override void Dispose()
	{
		Tips = null;
		Close = null;
		// Four buttons, matching those wired in Awake.
		for(int i = 0;i<4;i++)
		{
			ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(m_UIList.m_lstUIButton[i]);
		}
		m_UIList = null;
	}
    #region 可赠送类型
    //接收鲜花
    public void ShowTips(string SendName, int count, int flowerId, bool isAnonymous, long SendId)
    {
        this.m_PlayerName = SendName;
        this.m_isAnonymous = isAnonymous;
        this.m_PlayerId = SendId;
        Shark.Tab_CommonItem item = Tab_CommonItem.Instance.GetDataById(flowerId);
        // Anonymous notices substitute a dictionary string for the sender's name. The count and
        // flower name are filled in either way.
        if (isAnonymous)
            Tips.text = StrDictionary.GetClientDictionaryString("#{34560}", StrDictionary.GetClientDictionaryString("#{1669002}"), count.ToString(), item.Name);
        else
            Tips.text = StrDictionary.GetClientDictionaryString("#{34560}", SendName, count.ToString(), item.Name);

        Close.text = StrDictionary.GetClientDictionaryString("#{34581}");
    }
    //回赠
    public void InReturnBtn()
    {
        // This flag and the stored id come from the latest ShowTips call.
        if (m_isAnonymous)
        {
            MessageTipManager.ShowTips(1669001);
            return;
        }
            
        
        // The flower id is fixed at 103050001, not the id that was received. The cast keeps the
        // third argument an int, matching the string, long and int registration in FlowerMainUI.
        CEventManager.Instance.FireEvent(EEventType.OnFlowerUI, m_PlayerName, m_PlayerId, (int)103050001);
    }
    //亲吻
    public void KissBtn()
    {
        if (m_isAnonymous)
        {
            MessageTipManager.ShowTips(1669001);
            return;
        }
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_SendKiss_Ask askMessage = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_SendKiss_Ask();
        askMessage.MainPlayerName = Singleton<ObjManager>.Instance.MainPlayer.BaseAttr.RoleName;
        askMessage.OtherPlayerId = m_PlayerId;
        NetworkSystem.Instance.SendMessage(askMessage);
        MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{34561}"));
        // UI 399 is closed after the kiss is sent and the confirmation tip is shown.
        UIManager.CloseUI(399);
    }
    #endregion
    //关闭
    public void CloseBtn()
    {
        UIManager.CloseUI(399);
    }
    //赠送鲜花时，通过消息赋值名字
    private void InitName(bool success, object[] m_parm)
    {
        string name = (string)m_parm[0];
        GameObject go = UIManager.GetUIByUIInfo(399);
        if (go == null)
        {
            return;
        }
        else
            go.GetComponent<FlowerUI>().InitName(name, m_PlayerId);
    }
}

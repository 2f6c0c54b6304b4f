/*
 * Hosts three child panels (the gift form, the return-gift prompt and the received-flower prompt)
 * and switches among them in response to three events. Awake takes the panels from object slots
 * 0–2, attaches their components, then registers a handler per event. Dispose unregisters with the
 * same generic signatures, which must match the registration for removal to find the handlers.
 * Each handler shows one panel, hides the other two and forwards its arguments to that panel's
 * component, so exactly one panel is visible after any event.
 */
using UnityEngine;
using Shark;

/// <summary>
/// 鲜花系统
/// </summary>
public class FlowerMainUI : ComponentBase
{

    private GameObject m_FlwoerUI;
    private GameObject m_FlowerRet;
    private GameObject m_GetFlower;
    AttributeList m_attrlist;
    public override void Awake()
    {
        base.Awake();
        m_attrlist = rootTransform.GetComponent<AttributeList>();
        this.m_FlwoerUI = this.m_attrlist.m_lstGameObj[0];
        this.m_FlowerRet = this.m_attrlist.m_lstGameObj[1];
        this.m_GetFlower = this.m_attrlist.m_lstGameObj[2];
        CheckAndAddComp<FlowerUI>(m_FlwoerUI, true);
        CheckAndAddComp<FLowerRet>(m_FlowerRet, true);
        CheckAndAddComp<GetFlower>(m_GetFlower, true);

        // The type arguments must match what firers pass: FLowerRet and GetFlower fire OnFlowerUI
        // with a string, a long and an int.
        CEventManager.Instance.RegisterEvent<string, long, int>(EEventType.OnFlowerUI, this.OnFlowerUI);
        CEventManager.Instance.RegisterEvent<string, int, int, long>(EEventType.OnFlowerRet, this.OnFlowerRet);
        CEventManager.Instance.RegisterEvent<string, int, int, bool, long>(EEventType.GetFlower, this.OnGetFlower);
	}

    public override void Dispose()
    {
        base.Dispose();
        CEventManager.Instance.UnRegisterEvent<string, long, int>(EEventType.OnFlowerUI, this.OnFlowerUI);
        CEventManager.Instance.UnRegisterEvent<string, int, int, long>(EEventType.OnFlowerRet, this.OnFlowerRet);
        CEventManager.Instance.UnRegisterEvent<string, int, int, bool, long>(EEventType.GetFlower, this.OnGetFlower);
        this.m_FlwoerUI = null;
        this.m_FlowerRet = null;
        this.m_GetFlower = null;
        this.m_attrlist = null;
    }

    /// <summary>
    /// The defaults give an empty form: SendAgain replaces a null name with a dictionary
    /// placeholder, and id 0 makes OnClickGiveBtn refuse to send.
    /// </summary>
    public void OnFlowerUI(string Name = null, long PlayerId = 0, int ItemId = 103050001)
    {
        this.m_FlwoerUI.SetActive(true);
        this.m_FlowerRet.SetActive(false);
        this.m_GetFlower.SetActive(false);
        this.CheckAndAddComp<FlowerUI>(m_FlwoerUI, true).SendAgain(Name, PlayerId, ItemId);
    }

    /// <summary>
    /// Same pattern as OnFlowerUI: show this panel, hide the others, then fill it.
    /// </summary>
    public void OnFlowerRet(string OtherName, int count, int flowerId, long OtherId)
    {
        this.m_FlowerRet.SetActive(true);
        this.m_FlwoerUI.SetActive(false);
        this.m_GetFlower.SetActive(false);
        this.CheckAndAddComp<FLowerRet>(m_FlowerRet, true).ShowTips(OtherName, count, flowerId, OtherId);
    }

    /// <summary>
    /// isAnonymous is passed through so GetFlower can hide the sender's name and block replies.
    /// </summary>
    public void OnGetFlower(string SendName, int count, int flowerId, bool isAnonymous, long SendId)
    {
        this.m_GetFlower.SetActive(true);
        this.m_FlowerRet.SetActive(false);
        this.m_FlwoerUI.SetActive(false);
        this.CheckAndAddComp<GetFlower>(m_GetFlower, true).ShowTips(SendName, count, flowerId, isAnonymous, SendId);
    }
}

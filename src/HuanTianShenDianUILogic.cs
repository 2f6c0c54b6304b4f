/*
 * Drives a three-label panel component. Awake binds the labels by position, then listens for
 * component enable and disable events, acting only on those naming this root object. While the
 * panel is enabled, stage events rewrite the second label. Dispose unregisters the stage handler
 * and both component listeners.
 */
using Games.Item;
using Shark;
using UnityEngine;

public class HuanTianShenDianUILogic : ComponentBase
{
    public UILabel Title;

    public UILabel Label_1;

    public UILabel Label_2;

    public override void Awake()
    {
        // Expects at least three labels, in the order title, first label, second label.
        var lbList = GetAttrList().m_lstLabel;
        Title   = lbList[0];
        Label_1 = lbList[1];
        Label_2 = lbList[2];

        // Runs the enable path once before the listeners exist, so an already active panel still
        // gets its text and stage subscription.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UIEvent_ComponentOnEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UIEvent_ComponentOnDisable, HandleOnDisable);
    }

    private void HandleOnEnable(string str)
    {
        // The event argument is a component name, and events for any other component are ignored.
        if (!IsEqualObjName(str))
        {
            return;
        }
        // Stage updates are only received while the panel is enabled. Init resets the stage text
        // to 1 each time it is enabled.
        CEventManager.Instance.RegisterEvent<int>(EEventType.HuanTian_ReceiveInfo, UpdateStage);
        Init();
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.HuanTian_ReceiveInfo, UpdateStage);
    }

    public override void Dispose()
    {
	    // Removes the stage subscription first, mirroring what the enable path added.
	    HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIEvent_ComponentOnEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIEvent_ComponentOnDisable, HandleOnDisable);
    }

    public void Init()
    {
        Title.text   = StrDictionary.GetClientDictionaryString("#{1669221}");
        Label_1.text = StrDictionary.GetClientDictionaryString("#{100000}");
        Label_2.text = StrDictionary.GetClientDictionaryString("#{100001}", 1);
    }

    public void UpdateStage(int nStage)
    {
        // Stages above 4 are clamped to 4. Values of zero or below pass through unchanged.
        if (nStage > 4)
            nStage = 4;
        // For example, a stage of 7 is shown as 4, while 0 is shown as 0.
        Label_2.text = StrDictionary.GetClientDictionaryString("#{100001}", nStage);
    }
}

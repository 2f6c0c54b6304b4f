/*
 * Shows a title and two text labels for a stage display. While its root object is enabled, it
 * listens for stage-change events and rewrites the second label with the new stage number.
 * Enabling the root resets the labels to stage 1.
 */
using UnityEngine;
using System.Collections.Generic;
using Shark;

public class MoNengFeixuStageUILogic : ComponentBase
{

    public UILabel Title = null;
    public UILabel Label_1 = null;
    public UILabel Label_2 = null;


    public override void Awake()
    {
        // Labels come from the attribute list in a fixed order: title, first label, second label.
        List<UILabel> vLabelList = GetAttrList().m_lstLabel;
        Title = vLabelList[0];
        Label_1 = vLabelList[1];
        Label_2 = vLabelList[2];
        // Called once directly because the object may already be enabled before the enable event
        // is registered.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnUIObjEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnUIObjDisable, HandleOnDisable);
    }

    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        CEventManager.Instance.RegisterEvent<int>(EEventType.OnMoNengFeixuStageChange, UpdateStage);
        Init();
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.OnMoNengFeixuStageChange, UpdateStage);
    }

    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnUIObjEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnUIObjDisable, HandleOnDisable);
    }

    public void Init()
    {
        Title.text = StrDictionary.GetClientDictionaryString("#{1669223}");
        Label_1.text = StrDictionary.GetClientDictionaryString("#{100000}");
        Label_2.text = StrDictionary.GetClientDictionaryString("#{100001}", 1);
    }

    /// <summary>
    /// Stages above 5 are shown as 5; for example, 7 shows 5, while values of 5 or below, including
    /// 0 or negatives, pass through unchanged.
    /// </summary>
    public void UpdateStage(int nStage)
    {
        if (nStage > 5)
        {
            nStage = 5;
        }

        Label_2.text = StrDictionary.GetClientDictionaryString("#{100001}", nStage);
    }
}

/*
 * Shows a stage count out of 1500 alongside fixed tip texts. The object subscribes to
 * OnChangeXiLianStage only while enabled. HandleOnEnable and HandleOnDisable act only when
 * IsEqualObjName accepts the name passed by the scale-object events, and Awake and Dispose call
 * them directly with the root's own name.
 */
using System.Collections.Generic;
using UnityEngine;
using Shark;

public class XiLianFuBenStageUILogic : ComponentBase
{

    public UILabel TipLabel;
    public UILabel Label1;
    public UILabel Label2;
    public UILabel LabelStage;

    int nStage;

    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.RegisterEvent<int>(EEventType.OnChangeXiLianStage, UpdateStage);
        // Enabling always restarts the display at stage 0 until the next stage event arrives.
        nStage = 0;
        Init();
    }

    public override void Awake()
    {
        List<UILabel> label = GetAttrList().m_lstLabel;

        TipLabel = label[0];
        Label1 = label[1];
        Label2 = label[2];
        LabelStage = label[3];
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnEnableControllScaleObject, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnDisableControllScaleObject, HandleOnDisable);
    }

    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnEnableControllScaleObject, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnDisableControllScaleObject, HandleOnDisable);
    }

    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.OnChangeXiLianStage, UpdateStage);
    }

    public void Init()
    {
        TipLabel.text = StrDictionary.GetClientDictionaryString("#{1669233}");
        Label1.text = StrDictionary.GetClientDictionaryString("#{120000}");
        Label2.text = StrDictionary.GetClientDictionaryString("#{120001}");
        // At exactly 1500 the whole text takes one colour; below it, the count and the /1500 part
        // are tinted separately with NGUI colour tags.
        if (nStage != 1500)
        {
            LabelStage.text = "[FF0A0AFF]" + nStage + "[-]/[00C200FF]1500";
        }
        else
        {
            LabelStage.text = "[00C200FF]" + nStage + "/1500";
        }            
    }

    public void UpdateStage(int Stage)
    {
        nStage = Stage;
        // Values above 1500 are clamped, so 1620 shows as 1500/1500; below the cap, 320 gives
        // [FF0A0AFF]320[-]/[00C200FF]1500.
        if (nStage > 1500)
        {
            nStage = 1500;
        }
        if (nStage != 1500)
        {
            LabelStage.text = "[FF0A0AFF]" + nStage + "[-]/[00C200FF]1500";
        }
        else
        {
            LabelStage.text = "[00C200FF]" + nStage + "/1500";
        }
    }
}

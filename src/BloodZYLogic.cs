/*
 * Shows a bonus panel with a fixed text, registers its close event and mask, and closes the panel
 * three seconds later through a coroutine. Dispose undoes the registration.
 */
using System.Collections.Generic;
using UnityEngine;
using Shark;
using Games.GlobeDefine;
using Games.Mission;
using System.Collections;

public class BloodZYLogic : ComponentBase
{
    private GameObject m_panel;
    private UILabel m_Dic;

    public override void Awake()
    {
        // InitInspector must run first because it fills m_panel and m_Dic from the AttributeList,
        // and it calls OnEnable to register the close event and the mask.
        InitInspector();
        m_Dic.text = StrDictionary.GetClientDictionaryString("#{1400003}");
        m_panel.transform.localPosition = new Vector3(186, -100, 0);
        // The timer runs on the shared StartCoroutineManager instance.
        AutoCloseUI();
    }

    public override void Dispose()
    {
        // Removes the event handler and mask added during Awake before the references are cleared.
        OnDisable();
        m_panel = null;
        m_Dic = null;
    }

    private void InitInspector()
    {
        AttributeList mList = ((Component)rootTransform).GetComponent<AttributeList>();
        List<GameObject> goArr = mList.m_lstGameObj;
        m_panel = goArr[0];
        List<UILabel> lArr = mList.m_lstLabel;
        m_Dic = lArr[0];
        List<UIButton> btnArr = mList.m_lstUIButton;

        OnEnable();
    }

    private void OnEnable()
    {
        CEventManager.Instance.RegisterEvent(EEventType.CloseUI_Copy_ResultPanel, CloseUI2);
        UIManager.AddMask(UIPathData.GetUIPathData(UIInfo.BloodCopyBonusPanel));
    }
    private void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent(EEventType.CloseUI_Copy_ResultPanel, CloseUI2);
        UIManager.RemoveMask(UIPathData.GetUIPathData(UIInfo.BloodCopyBonusPanel));
    }

    public void CloseUI2()
    {
        UIManager.CloseUI(UIInfo.BloodCopyBonusPanel, true);
    }

    void AutoCloseUI()
    {
        StartCoroutineManager.inst.StartCoroutine(CloseUI());
    }

    public IEnumerator CloseUI()
    {
        // Waits three seconds of scaled game time, then closes the same panel that CloseUI2 closes
        // on the event.
        yield return new WaitForSeconds(3);
        UIManager.CloseUI(UIInfo.BloodCopyBonusPanel, true);
    }

}

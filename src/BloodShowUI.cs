/*
 * Shows the player's character model for a limited time, then hands off to a follow-up screen.
 * Awake binds the widgets, routes the close button to OnClickClose and calls Init. Init builds a
 * fake object from the player's MenPai, shows the fake-object camera's render texture, and starts
 * a 10-second countdown that ends in OnClickClose. Update advances the fake object each frame.
 * Enable and disable events are broadcast for any object and filtered by name. Enable closes tip
 * UIs and stops auto search; disable hides the model. Closing opens UI 292 and fires the bag-scene
 * action event for function 60.
 */
using System.Collections;
using System.Collections.Generic;
using Shark;
using UnityEngine;
using ixlavo;
using Games.FakeObject;
using Games.GlobeDefine;

public class BloodShowUI : ComponentBase
{
    public FakeObject m_BigIcon;
    public UITexture m_TexFakeObj;
    public GameObject EffectPoint;
    public UILabel m_TimeLabel;
    public UILabel m_DesLabel;
    public override void Awake()
    {
        AttributeList mainRootAttr = GetAttrList();

        m_TexFakeObj = mainRootAttr.m_lstGameObj[0].GetComponent<UITexture>();
        EffectPoint = mainRootAttr.m_lstGameObj[1];
        m_TimeLabel = mainRootAttr.m_lstLabel[0];
        m_DesLabel = mainRootAttr.m_lstLabel[1];
        // The close button and the countdown's end share the same exit path.
        ixlavo.hotfix.Utils.RegistButtonOnClickEnvent(mainRootAttr.m_lstGameObj[2].GetComponent<UIButton>(), OnClickClose);

        Init();
        // These events fire for every object, so both handlers compare names before acting.
        CEventManager.Instance.RegisterEvent<string>(EEventType.eEvent_OnEnableObject, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.eEvent_OnDisableObject, HandleOnDisable);
    }

    public void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        UIManager.CloseAllTipUI();
        // Auto search is halted while this screen is shown.
        GameManager.gameManager.AutoSearch.Stop();
    }
    public void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        if (m_BigIcon != null)
        {
            // Dispose calls this too, so the model is hidden even when no disable event arrives.
            m_BigIcon.HideFakeObj(true);
        }
    }
    public override void Dispose()
    {
        // Passes the root's own name so the name filter in HandleOnDisable accepts it.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.eEvent_OnEnableObject, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.eEvent_OnDisableObject, HandleOnDisable);
    }

    public void Init()
    {
        // Reuses an existing fake object, so calling Init again does not build a second one.
        if (m_BigIcon == null)
            m_BigIcon = new FakeObject();

        m_DesLabel.text = StrDictionary.GetClientDictionaryString("#{14523}");
        // The model id comes from integer division: a MenPai of 23 gives 23 / 10 + 599999 =
        // 600001.
        m_BigIcon.initFakeObject(GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10 + 599999, GameManager.gameManager.ActiveScene.FakeObjTrans, GameDefine_Globe.EFakeObjType.eEquip_None, -1, -1, -1, -1, -1, -1, -1, EFakeObjActivityAvatarType.eShowUI);
        m_BigIcon.HideWeapons();
        // The texture shows whatever the fake-object scene camera renders, which is the model set
        // up above.
        m_TexFakeObj.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;
        m_TexFakeObj.gameObject.SetActive(true);
        EffectManager.Instance.CreateEffect("UIEffect/BG_UI_anniutishi_01", EffectPoint, 0, "BG_FirstEffect");

        AddAndProcessCoroutine(AutoClickAfterWait(10));
    }

    public override void Update()
    {
        if (m_BigIcon != null)
            m_BigIcon.Update();
    }

    private IEnumerator AutoClickAfterWait(int WaitTime)
    {
        string desc = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{11173}", WaitTime);
        m_TimeLabel.text = desc;
        int LeftTime = WaitTime;
        // The label reads 10, then 9 down to 0 at one-second steps. After the last step,
        // OnClickClose runs automatically.
        for (int i = 0; i < WaitTime; i++)
        {
            yield return new WaitForSeconds(1f);
            LeftTime--;
            desc = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{11173}", LeftTime);
            m_TimeLabel.text = desc;
        }

        OnClickClose();
    }

    public void OnClickClose()
    {
        UIManager.CloseUI(259,true);
        
        MissionUnit MyUnit = GameManager.gameManager.MissionManager.GetMissionUnit((int)EMissionDataId.eMDI_EquipSkill);
        // The mission path search is resumed only when the unit for eMDI_EquipSkill exists.
        if (MyUnit != null)
        {
            GameManager.gameManager.MissionManager.OnMissionPathSearch(MyUnit,false,false);
        }

        Tab_FunctionBase FuncInfo = DataInstance<Tab_FunctionBase>.Instance.GetDataById(60);
        if (FuncInfo != null)
        {
            //点击动作打开UI
            UIManager.ShowUI(292, delegate(bool bSync, object[] vParam)
                        {
                            CEventManager.Instance.FireEvent<Tab_FunctionBase,int>(EEventType.eEvent_BagScene_OnClickAction, FuncInfo,0);
                        });
        }
    }
}

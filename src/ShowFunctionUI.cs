/*
 * A function-unlock announcement window. It renders a 3D preview of a fake object into a texture,
 * shows a name and a description, and closes itself after a ten-second countdown. Content arrives
 * through the RefreshFunction or OpenStarSoulFunction events, which are subscribed only while the
 * window has focus; gaining focus also closes all tip windows and stops AutoSearch. Both init
 * paths create the FakeObject lazily, start the countdown coroutine and store the function row
 * that OnClickClose reads to decide whether to open FunctionTips.
 */
using Games.FakeObject;
using Shark;
using System.Collections;
using UnityEngine;
using Games.GlobeDefine;


public class ShowFunctionUI : ComponentBase
{
    public FakeObject m_BigIcon;
    public UITexture m_TexFakeObj;
    public GameObject EffectPoint;
    public UILabel m_TimeLabel;

    private Tab_FunctionBase vData;

    public UILabel m_Label;
    public UILabel m_SpriteLabel;

    public override void Awake()
    {
        // Widgets are taken by position from the texture, game object, label and button lists; the
        // label list must hold at least three entries.
        AttributeList vList = GetAttrList();
        m_TexFakeObj = vList.m_lstTexture[0];
        EffectPoint = vList.m_lstGameObj[0];
        m_TimeLabel = vList.m_lstLabel[0];
        m_Label = vList.m_lstLabel[1];
        m_SpriteLabel = vList.m_lstLabel[2];
        // The close button runs the same close step that the countdown runs when it ends.
        ixlavo.hotfix.Utils.RegistButtonOnClickEnvent(vList.m_lstUIButton[0], OnClickClose);

		
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnWindowFocus, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.LostFocus, HandleOnDisable);
    }

    public override void Dispose()
    {
		HandleOnDisable(rootObj.name);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnWindowFocus, HandleOnEnable);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.LostFocus, HandleOnDisable);
    }
	
	public void HandleOnEnable(string str)
	{
		if(!IsEqualObjName(str))
			return;
        UIManager.CloseAllTipUI();
        //打开活动面板的时候关闭副本扫荡
        GameManager.gameManager.AutoSearch.Stop();
        CEventManager.Instance.RegisterEvent<Tab_FunctionBase>(EEventType.RefreshFunction, Init);
        CEventManager.Instance.RegisterEvent<Tab_FunctionBase, int>(EEventType.OpenStarSoulFunction, Init_OpenStarSoul);
    }
	public void HandleOnDisable(string str)
	{
		if(!IsEqualObjName(str))
			return;
		//在关闭UI界面中检测
		if (m_BigIcon != null)
		{
			m_BigIcon.HideFakeObj(true);
		}
		CEventManager.Instance.UnRegisterEvent<Tab_FunctionBase>(EEventType.RefreshFunction, Init);
        CEventManager.Instance.UnRegisterEvent<Tab_FunctionBase, int>(EEventType.OpenStarSoulFunction, Init_OpenStarSoul);
    }

    public void OnDestroy()
    {
        if (m_BigIcon != null)
        {
            m_BigIcon.HideFakeObj(true);
        }
    }

    public override void Update()
    {
        // The fake object is created with new, so this Update advances it each frame.
        if (m_BigIcon != null)
        {
            m_BigIcon.Update();
        }
    }

    /// <summary>
    /// Star-soul variant: the name, description and model come from the star-soul unit row, and
    /// vTab is kept only for the close step. An unknown star-soul id returns after vData is set but
    /// before any widget changes.
    /// </summary>
    public void Init_OpenStarSoul(Tab_FunctionBase vTab, int nStarSoulId)
    {
        vData = vTab;
        Tab_StarSoulUnitBase vTabBase = DataInstance<Tab_StarSoulUnitBase>.Instance.GetDataById(nStarSoulId);
        if (vTabBase == null)
            return;
        if (m_BigIcon == null)
        {
            m_BigIcon = new FakeObject();
        }
        m_SpriteLabel.text = vTabBase.Name;
        // The id is wrapped as #{id} before it is looked up in the client dictionary.
        m_Label.text = StrDictionary.GetClientDictionaryString("#{" + vTabBase.unlockDescStrId + "}");
        m_BigIcon.initFakeObject(vTabBase.FuncOpenFakeObjId, GameManager.gameManager.ActiveScene.FakeObjTrans, GameDefine_Globe.EFakeObjType.FakeObjType_Normal, -1, -1, -1, -1, -1, -1, -1, EFakeObjActivityAvatarType.eFAA_LocalPlayer);
        m_BigIcon.HideWeapons();
        // The preview shows whatever the scene's fake-object camera renders into its target
        // texture.
        m_TexFakeObj.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;
        m_TexFakeObj.gameObject.SetActive(true);
        EffectManager.Instance.CreateEffect("UIEffect/BG_UI_anniutishi_01", EffectPoint, 0, "BG_FirstEffect");
        AddAndProcessCoroutine(AutoClickAfterWait(10));

    }

    /// <summary>
    /// Regular variant: the name, description id and model id all come from the function row
    /// itself.
    /// </summary>
    public void Init(Tab_FunctionBase vTab)
    {
        vData = vTab;
    
        if (m_BigIcon == null)
        {
            m_BigIcon = new FakeObject();
        }
        m_SpriteLabel.text = vData.SpriteName;
        m_Label.text = StrDictionary.GetClientDictionaryString("#{" + vData.StrId + "}");
        m_BigIcon.initFakeObject(vData.FakeObjId, GameManager.gameManager.ActiveScene.FakeObjTrans, GameDefine_Globe.EFakeObjType.FakeObjType_Normal, -1, -1, -1, -1, -1, -1, -1, EFakeObjActivityAvatarType.eFAA_LocalPlayer);
        m_BigIcon.HideWeapons();
        m_TexFakeObj.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;
        m_TexFakeObj.gameObject.SetActive(true);
        EffectManager.Instance.CreateEffect("UIEffect/BG_UI_anniutishi_01", EffectPoint, 0, "BG_FirstEffect");
        AddAndProcessCoroutine(AutoClickAfterWait(10));
    }

    /// <summary>
    /// Updates the label once per second, e.g. with WaitTime 10 it shows 10, then 9 and so on down
    /// to 0, and then closes the window as if the button had been clicked.
    /// </summary>
    private IEnumerator AutoClickAfterWait(int WaitTime)
    {
        m_TimeLabel.text = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{11173}", WaitTime);
        int LeftTime = WaitTime;
        for (int i = 0; i < WaitTime; i++)
        {
            yield return new WaitForSeconds(1f);
            LeftTime--;
            m_TimeLabel.text = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{11173}", LeftTime);
        }
        OnClickClose();
    }
    /// <summary>
    /// When vData.IsShowTips is set, FunctionTips opens after this window closes, and its callback
    /// fires OnLockMain_Continue with the same row.
    /// </summary>
    public void OnClickClose()
    {
        UIManager.CloseUI(UIInfo.ShowFunctionUI);
        if (vData.IsShowTips)
        {        
            UIManager.ShowUI(UIInfo.FunctionTips, delegate
            {
                CEventManager.Instance.FireEvent(EEventType.OnLockMain_Continue, vData);
            });
        }
    }
}

/*
 * Shows a tip about an upcoming function. It waits for an ETP_FUNCTIONPER_TIP event that carries a
 * Tab_FunctionPrepare row, then fills the icon, description, unlock-requirement text and optional
 * extra descriptions from that row. Awake binds the widgets from the root's AttributeList before
 * it registers the event, so the handler can use them. The preview area shows either a character
 * model or a loaded texture, chosen by the player's job. Dispose unregisters the event and
 * detaches the close button.
 */
using System.Collections.Generic;
using Shark;
using UnityEngine;

public class TipFuncPer : ComponentBase
{
    private UISprite m_FuncIcon;
    private UILabel m_FuncDesc;
    private UIModel m_UIModel;
    private UILabel m_LimitLabel;
    private UITexture m_FuncTex;
    private UITexture m_FakeObjTex;
    private UILabel m_Desc2;
    private UILabel m_Desc3;
    private Tab_FunctionPrepare m_Data;

    /// <summary>
    /// Order matters here: InitInspector must fill the widget fields before OnEnable subscribes
    /// InitFuncPerTip, because the handler uses those fields at once.
    /// </summary>
    public override void Awake()
    {
        InitInspector();
        OnEnable();
    }
    private void Start() { }
    private void OnDestroy() { }
    private void OnEnable() 
    {
        CEventManager.Instance.RegisterEvent<Tab_FunctionPrepare>(EEventType.ETP_FUNCTIONPER_TIP, InitFuncPerTip);
    }
    private void OnDisable() 
    {
        CEventManager.Instance.UnRegisterEvent<Tab_FunctionPrepare>(EEventType.ETP_FUNCTIONPER_TIP, InitFuncPerTip);
    }
    /// <summary>
    /// Widgets are taken by position from the AttributeList game-object list, so the prefab needs
    /// at least eight entries in this order. Entry 2 gets its UIModel through CheckAndAddComp.
    /// </summary>
    private void InitInspector() 
    {
        AttributeList att = rootTransform.GetComponent<AttributeList>();
        List<GameObject> goList = att.m_lstGameObj;
        m_FuncIcon = goList[0].GetComponent<UISprite>();
        m_FuncDesc = goList[1].GetComponent<UILabel>();
        m_UIModel = CheckAndAddComp<UIModel>(goList[2]);
        m_LimitLabel = goList[3].GetComponent<UILabel>();
        m_FuncTex = goList[4].GetComponent<UITexture>();
        m_FakeObjTex = goList[5].GetComponent<UITexture>();
        m_Desc2 = goList[6].GetComponent<UILabel>();
        m_Desc3 = goList[7].GetComponent<UILabel>();
        // The first button in the list closes the tip, and Dispose removes this handler again.
        att.m_lstUIButton[0].onClick.Add(new EventDelegate(CloseUiBtnOnClick));
    }
    private void InitFuncPerTip(Tab_FunctionPrepare vData)
    {
        m_Data = vData;
        m_FuncIcon.spriteName = m_Data.FuncName;
        // FuncIntroduce is wrapped into a dictionary key, so a value of 1234 becomes the string
        // #{1234}.
        m_FuncDesc.text = StrDictionary.GetClientDictionaryString(string.Format("#{{{0}}}", vData.FuncIntroduce));
        m_LimitLabel.gameObject.SetActive(true);
        // The limit text is built by appending parts: the level string, a fixed dictionary phrase,
        // then either a mission-based unlock clause or a fallback phrase.
        string strlimit = string.Format("{0}", ixlavo.hotfix.Utils.GetLvlString(vData.FuncClass, true));
        strlimit += StrDictionary.GetSimpleString(1662039);
        // A MissionID of -1 means there is no mission requirement. Otherwise UnlockType 1 picks
        // one wording and any other value picks the other, and the mission name follows.
        if (vData.MissionID != -1)
        {
            if (vData.UnlockType == 1)
            {
                strlimit += StrDictionary.GetSimpleString(1662306);
            }
            else
            {
                strlimit += StrDictionary.GetSimpleString(1662307);
            }
            // The mission row is used without a null check, so MissionID must exist in
            // Tab_MissionDictionary.
            Tab_MissionDictionary data = DataInstance<Tab_MissionDictionary>.Instance.GetDataById(vData.MissionID);
            // [00c200] is an NGUI colour tag that applies to the mission name and the phrase after
            // it.
            strlimit += "[00c200]" + data.MissionName + StrDictionary.GetSimpleString(1662308);
        }
        else
        {
            strlimit += StrDictionary.GetSimpleString(1662022);
        }
        m_LimitLabel.text = strlimit;

        // An extra description shows only when it is non-empty and has no Nil anywhere in it, so
        // values such as Nil or xNilx hide the label.
        if (!string.IsNullOrEmpty(m_Data.Desc2Func) && !m_Data.Desc2Func.Contains("Nil"))
        {
            m_Desc2.gameObject.SetActive(true);
            m_Desc2.text = m_Data.Desc2Func;
        }
        else
        {
            m_Desc2.gameObject.SetActive(false);
        }
        if (!string.IsNullOrEmpty(m_Data.Desc3Func) && !m_Data.Desc3Func.Contains("Nil"))
        {
            m_Desc3.gameObject.SetActive(true);
            m_Desc3.text = m_Data.Desc3Func;
        }
        else
        {
            m_Desc3.gameObject.SetActive(false);
        }

        // The job id divided by ten selects the preview slot: ChangeJobId 23 gives nIndex 2 and
        // reads FakeObjIDList[1]. So ChangeJobId must be at least 10, and the list must be long
        // enough for that slot.
        int nIndex = GameManager.gameManager.PlayerDataPool.ChangeJobId / 10;
        // A slot value of -1 means no model, so the texture named by FuncSpeaker is loaded
        // instead. Otherwise the model is shown and the texture hidden. If the model row is
        // missing, the model root stays active but shows nothing new.
        if (m_Data.FakeObjIDList[nIndex - 1] != -1)
        {
            m_FuncTex.gameObject.SetActive(false);
            m_UIModel.rootObj.SetActive(true);
            Tab_CharModel charModel = DataInstance<Tab_CharModel>.Instance.GetDataById(m_Data.FakeObjIDList[nIndex - 1]);
            if (charModel != null)
            {
                m_UIModel.ShowUIModel("Prefab/Model/" + charModel.ResPath, charModel.Id);
            }
        }
        else
        {
            m_FuncTex.gameObject.SetActive(true);
            m_UIModel.rootObj.SetActive(false);
            GameManager.gameManager.ABManager.AddLoadTask(
               (LoadTask)new TexutrueLoadTask().CreateOne(string.Format("Texture/FuncPer/{0}", m_Data.FuncSpeaker), m_FuncTex, null));
        }
    }
    #region Btn
    public void CloseUiBtnOnClick()
    {
        UIManager.CloseUI(UINameConst.tip_func_Per);
    }
    #endregion

    /// <summary>
    /// Unregisters before nulling the widgets, so no later tip event reaches InitFuncPerTip with
    /// null fields. It then removes the close-button handler that InitInspector added.
    /// </summary>
    public override void Dispose()
    {
        OnDisable();
        m_FuncIcon = null;
        m_FuncDesc = null;
        m_UIModel = null;
        m_LimitLabel = null;
        m_FuncTex = null;
        m_FakeObjTex = null;
        m_Desc2 = null;
        m_Desc3 = null;
        ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(rootTransform.GetComponent<AttributeList>().m_lstUIButton[0]);
        OnDestroy();
    }
}

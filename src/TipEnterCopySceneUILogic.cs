/*
 * Popup that compares the player's attack, defence and combat power with a Tab_AttributeLess row
 * before entering a copy scene. The static OnOpenUI fires the TipAttributeLessUI event. InitPanel,
 * registered in Awake and removed in Dispose, receives it, stores the type and target, and colours
 * each value. The enter button sends an artifact copy scene request only for the Artifact type,
 * and both buttons close UI 249.
 */
using UnityEngine;
using Shark;
using Games.LogicObj;
using Games.GlobeDefine;
using System;

public class TipEnterCopySceneUILogic : ComponentBase
{
    public UILabel Desc;
    public UILabel AttackLabel;
    public UILabel DefenceLabel;
    public UILabel CombatPowerLabel;

    /// <summary>
    /// Set by InitPanel and read when the enter button is clicked.
    /// </summary>
    GameDefine_Globe.AttrLessCopySceneType Type;
    int TargetId;
    int Id;

    public override void Awake()
    {
        // The list needs labels at slots 0 to 3 and buttons at 0 and 1; existing onClick delegates
        // are cleared first so each button ends up with only the handler added here.
        AttributeList _AttributeList = rootObj.GetComponent<AttributeList>();
		Desc = _AttributeList.m_lstGameObj[0].GetComponent<UILabel>();
		AttackLabel = _AttributeList.m_lstGameObj[1].GetComponent<UILabel>();
		DefenceLabel = _AttributeList.m_lstGameObj[2].GetComponent<UILabel>();
		CombatPowerLabel = _AttributeList.m_lstGameObj[3].GetComponent<UILabel>();
		for(int i=0; i<_AttributeList.m_lstUIButton.Count;++i){
			_AttributeList.m_lstUIButton[i].onClick.Clear();
		}

		EventDelegate.Add(_AttributeList.m_lstUIButton[0].onClick, OnEnterCopySceneBtnClick);
    	EventDelegate.Add(_AttributeList.m_lstUIButton[1].onClick, OnCloseBtnClick);

        // Called directly so the event handler is registered as soon as the component wakes;
        // Dispose undoes it through OnDisable.
        OnEnable();
    } 

    public override void Dispose()
    {
        OnDisable();

        Desc = null;
		AttackLabel = null;
		DefenceLabel = null;
        CombatPowerLabel = null;

        AttributeList _AttributeList = rootObj.GetComponent<AttributeList>();
		for(int i=0; i<_AttributeList.m_lstUIButton.Count;++i){
			_AttributeList.m_lstUIButton[i].onClick.Clear();
		}
    }

    void OnEnable()
    {
        CEventManager.Instance.RegisterEvent<GameDefine_Globe.AttrLessCopySceneType, int, int>(EEventType.TipAttributeLessUI, InitPanel);
    }

    void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent<GameDefine_Globe.AttrLessCopySceneType, int, int>(EEventType.TipAttributeLessUI, InitPanel);
    }

    //界面关闭
    public void OnCloseBtnClick()
    {
        UIManager.CloseUI(249);
    }

    //进入副本界面
    public void OnEnterCopySceneBtnClick()
    {
        // For any other type the panel only closes, without sending a request.
        if (Type == GameDefine_Globe.AttrLessCopySceneType.Artifact)
        {
            Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestArtifactCopyScene vMsg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestArtifactCopyScene();
            vMsg.ArtifactId = TargetId;
            NetworkSystem.Instance.SendMessage(vMsg);
        }

        OnCloseBtnClick();
    }

    //设置信息
    void InitPanel(GameDefine_Globe.AttrLessCopySceneType nType, int nTargetId, int nId)
    {
        // Stored before the table lookup, so even when no row exists the enter button still uses
        // this type and target.
        Type = nType;
        TargetId = nTargetId;
        Id = nId;

        Tab_AttributeLess vTab = DataInstance<Tab_AttributeLess>.Instance.GetDataById(nId);
        if (vTab == null)
        {
            return;
        }

        UIManager.SetLabel(Desc, StrDictionary.GetClientDictionaryString("#{50401}"));
        RoleAttrData vAttr = GameManager.gameManager.PlayerDataPool.AttrData;

        int vPAttack = vAttr.PAttack; //人物力量
        int vMDefence = vAttr.PMDefence;

        Tab_OccupationBase vOccTab = DataInstance<Tab_OccupationBase>.Instance.GetDataById(vAttr.MenPai);
        if (vOccTab != null)
        {
            Tab_RoleBaseAttr vRoleBaseTab = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(vOccTab.RoleBaseId);
            if (vRoleBaseTab != null)
            {
                // For a role base with AttackType 1, magic attack replaces physical attack in the
                // comparison.
                if (vRoleBaseTab.AttackType == 1)
                {
                    vPAttack = vAttr.MAttack;
                }
            }
        }

        long vCombatValue = vAttr.CombatValue;     //战斗力

        // Comparisons are strict: an attack of 500 against a required 500 counts as not enough and
        // uses colour slot 5, while 501 uses slot 0.
        SetLabelColor(AttackLabel, vPAttack > vTab.Attack);
        SetValueLabel(AttackLabel.transform.GetChild(0).GetComponent<UILabel>(), vTab.Attack, vPAttack > vTab.Attack);

        SetLabelColor(DefenceLabel, vMDefence > vTab.Defence);
		SetValueLabel(DefenceLabel.transform.GetChild(0).GetComponent<UILabel>(), vTab.Defence, vMDefence > vTab.Defence);

        SetLabelColor(CombatPowerLabel, vCombatValue > vTab.CombatPower);
        SetValueLabel(CombatPowerLabel.transform.GetChild(0).GetComponent<UILabel>(), vTab.CombatPower, vCombatValue > vTab.CombatPower);
    }

    void SetLabelColor(UILabel label, bool bEnough)
    {
        // This strips any earlier colour from the label's current text and wraps it in the new
        // colour, so repeated calls do not nest colours.
        string vLabelStr = ChatTool.SetTextColor(bEnough ? ColorManager.ItemQualityColor[0] : ColorManager.ItemQualityColor[5], NGUIText.StripSymbols(label.text.ToString())); ;
        UIManager.SetLabel(label, vLabelStr);
    }

    /// <summary>
    /// Shows the required value, not the player's, in the same colour as its caption.
    /// </summary>
    void SetValueLabel(UILabel label, int nValue, bool bEnough)
    {
        string vLabelStr = ChatTool.SetTextColor(bEnough ? ColorManager.ItemQualityColor[0] : ColorManager.ItemQualityColor[5], nValue.ToString());
        UIManager.SetLabel(label, vLabelStr);
    }

    /// <summary>
    /// param must hold the copy scene type and two boxed ints in that order, or the casts throw;
    /// only instances that have already woken receive the event.
    /// </summary>
    public static void OnOpenUI(bool bSucc, object[] param)
    {
        CEventManager.Instance.FireEvent<GameDefine_Globe.AttrLessCopySceneType, int, int>(EEventType.TipAttributeLessUI, (GameDefine_Globe.AttrLessCopySceneType)param[0], (int)param[1], (int)param[2]);
    }
}

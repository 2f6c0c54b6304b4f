/*
 * Wires a ride button, gated by a FunctionOpen check on the button itself, that asks the main
 * player to mount; under a combat limit it shows a tip instead and sends no request.
 */
using System.Collections.Generic;
using UnityEngine;

public class RideUILogic : ComponentBase
{
    public override void Awake()
    {
        GetAttrList().m_lstUIButton[0].onClick.Add(new EventDelegate(OnClickRide));
        FunctionOpen funOpen = this.CheckAndAddComp<FunctionOpen>(GetAttrList().m_lstUIButton[0].gameObject);
        funOpen.m_HideObjList = new List<GameObject>();
        funOpen.m_HideObjList.Add(GetAttrList().m_lstUIButton[0].gameObject);
        funOpen.CheckFunctionOpen();
    }

    Games.LogicObj.Obj_MainPlayer vMainPlayer
    {
        get
        {
            return ObjManager.Instance.MainPlayer;
        }
    }

    public void OnClickRide()
    {
        if (vMainPlayer.IsCombatLimit)
        {
            MessageTipManager.ShowTips(2426);
            return;
        }

        vMainPlayer.AskRideMount();
    }
}

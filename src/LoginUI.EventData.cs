/*
 * Declares LoginUI state used across the partial class: the owned-character list, click-throttle
 * timestamps and delay, the AttributeList holding widget references, and the two effect names.
 */
using System;
using UnityEngine;
using LitJson;
using System.Collections.Generic;
using Shark;

public partial class LoginUI : ComponentBase
{
    private List<OwnedAccountData> m_lstOwnedAccount;
    float fLastClickTime;
    float fLastClickTime2 = 0;
    float NEXT_PRESS_TIME_DELAY;
    private AttributeList attrLst = null;
    bool m_bSendLogin = false;
    String EFFECT_NAME_LOGIN_BTN;
    String EFFECT_NAME_GAME_NAME;

    //创建角色按钮
    GameObject m_CreateRoleButton;
}

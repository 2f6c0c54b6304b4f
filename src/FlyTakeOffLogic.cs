/*
 * Runs the take-off button. Clicking it asks the main player to switch flight mode and fires
 * RefreshSkyBtn. A FunctionOpen component is attached to the button with it as the only object to
 * hide. While the root is enabled, events can show or hide the button or fire the flight-related
 * UI close events.
 */
using UnityEngine;
using System.Collections.Generic;
using Shark;
/// <summary>
/// 坐骑飞行起飞界面逻辑脚本
/// </summary>
public class FlyTakeOffLogic : ComponentBase
{
    private GameObject m_FlyBtn;


    /// <summary>
    /// 初始化
    /// </summary>
    public override void Awake()
    {
        AttributeList attr = GetAttrList();
        m_FlyBtn = attr.m_lstGameObj[0];

        m_FlyBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(OnBtnClick));
        // FunctionOpen gets the button as its only hide target and checks straight away, so its
        // check covers just this button.
        FunctionOpen vFunctionOpen = this.CheckAndAddComp<FunctionOpen>(m_FlyBtn, true);
        vFunctionOpen.m_HideObjList = new List<GameObject>();
        vFunctionOpen.m_HideObjList.Add(m_FlyBtn);
        vFunctionOpen.CheckFunctionOpen();

        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.HandleOnEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.HandleOnDisable, HandleOnDisable);
    }

    private void HandleOnEnable(string str)
    {
        if (false == IsEqualObjName(str))
            return;

        CEventManager.Instance.RegisterEvent<bool>(EEventType.IsCloseFlyBtn, IsCloseFlyBtn);
        CEventManager.Instance.RegisterEvent(EEventType.ShowSkyUI2, ShowLandUI);

        ShowLandUI();
    }
    private void HandleOnDisable(string str)
    {
        if (false == IsEqualObjName(str))
            return;

        CEventManager.Instance.UnRegisterEvent(EEventType.ShowSkyUI2, ShowLandUI);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.IsCloseFlyBtn, IsCloseFlyBtn);
    }

    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.HandleOnEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.HandleOnDisable, HandleOnDisable);
    }

    /// <summary>
    /// 显示降落相关界面，降落按钮界面相关
    /// </summary>
    private void ShowLandUI()
    {
        CEventManager.Instance.FireEvent(EEventType.CloseAllMovieUI2);
        CEventManager.Instance.FireEvent(EEventType.SkyUIOFF);
    }
    //是否关闭飞行按钮
    public void IsCloseFlyBtn(bool IsOpen)
    {
        int vBitIndex = 39;
        // Changes the button only when bit 39 of the player's FunctionOpen flags is set. When that
        // flag is clear, this event leaves the button as it is.
        if (BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, vBitIndex))
        {
            m_FlyBtn.SetActive(IsOpen);
        }
    }

    /// <summary>
    /// 起飞
    /// </summary>
    public void OnBtnClick()
    {
        // 设置主人状态
        Games.LogicObj.Obj_MainPlayer main = Singleton<ObjManager>.GetInstance().MainPlayer;
        if (main)
        {
            main.ChangeFlyModelClick();
        }
        // RefreshSkyBtn is fired even when there is no main player.
        CEventManager.Instance.FireEvent(EEventType.RefreshSkyBtn);
    }
}

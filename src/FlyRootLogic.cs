/*
 * Drives the mount-flight HUD. Its buttons toggle speed-up, land the mount, or are held to climb
 * or descend, and a slider with a label shows wing power. Presses only set the isUpPressing and
 * isDownPressing flags; each Update turns them into a FlyUpDown call on the main player until
 * release, then refreshes the power bar. Events registered while the root is enabled resync the
 * buttons or hide the slider. The bar redraws only when the power ratio changes, and below 20%
 * power its sprites swap to a red set.
 */
using System;
using UnityEngine;
using Shark;
using Games.LogicObj;
/// <summary>
/// 坐骑飞行界面逻辑脚本
/// </summary>
public class FlyRootLogic : ComponentBase
{
    private String DICTSTR_CANNOT_FLY_INCOMBAT;// 战斗中不能起飞
    private String DICTSTR_CANNOT_LAND;//不能降落
    private String DICTSTR_CANNOT_FLY_INSCENE;//当前场景不能飞行
    private float BLUR_SPEED;//疲劳加速度
    private Transform land;//降落按钮
    private UISlider ProgresSlider;
    private UILabel pointLabel;//体力值
    private UIButton speedUpButton;
    private UIButton speedDownButton;
    private UIButton landButton;
    private UIButton upButton;
    private UIButton downButton;

    private UISprite bodySprite;//体力条主体
    private UISprite trailSprite;//体力条滑轨
    private UISprite m_BodySpriteLow;//体力条主体(红色)
    private UISprite m_TrailSpriteLow;//体力条滑轨(红色)
    private UISprite m_UpSprite;
    private UISprite m_DownSprite;
    private UISprite m_SpeedupDescSprite;
    private bool isSelect;

    bool isUpPressing;////是否上升中
    bool isDownPressing;//是否下降中

    float m_CachedProgressValue = 0;//缓存上次体力值

   /// <summary>
   /// Limits the sprite swap to one per crossing of the 20% line. SetPowerColor clears this flag
   /// only when the ratio is back at 0.2 or more.
   /// </summary>
   bool m_bPowerIsLow = false;     //表示上一个越界处理时候是否体力值已经在低值以下

    /// <summary>
    /// 初始化常量
    /// </summary>
    private void InitAttr()
    {
        DICTSTR_CANNOT_FLY_INCOMBAT = "#{11203}";// 战斗中不能起飞
        DICTSTR_CANNOT_LAND = "#{11204}";//不能降落
        DICTSTR_CANNOT_FLY_INSCENE = "#{11206}";//当前场景不能飞行
        BLUR_SPEED = 10;//疲劳消耗速度
    }
    /// <summary>
    /// 初始化控件
    /// </summary>
    private void InitInspector()
    {
        // Controls are taken by position from the AttributeList. The prefab must list 2 objects
        // (land, slider), 1 label, 5 buttons (speed up, speed down, land, up, down) and 7 sprites
        // in exactly this order, or the wrong widgets get wired.
        var attr = GetAttrList();
        var listObj = attr.m_lstGameObj;
        var listLvel = attr.m_lstLabel;
        var listSprite = attr.m_lstSprite;//Image
        var listBtn = attr.m_lstUIButton;
        int tempindex = 0;
        land = listObj[tempindex++].transform;
        ProgresSlider = listObj[tempindex++].GetComponent<UISlider>();

        tempindex = 0;
        pointLabel = listLvel[tempindex++];     //体力

        tempindex = 0;
        speedUpButton = listBtn[tempindex++];
        speedDownButton = listBtn[tempindex++];
        landButton = listBtn[tempindex++];
        upButton = listBtn[tempindex++];
        downButton = listBtn[tempindex++];

        tempindex = 0;
        bodySprite = listSprite[tempindex++];   //体力条主体
        trailSprite = listSprite[tempindex++];  //体力条滑轨
        m_BodySpriteLow = listSprite[tempindex++];
        m_TrailSpriteLow = listSprite[tempindex++];
        m_UpSprite = listSprite[tempindex++];
        m_DownSprite = listSprite[tempindex++];
        m_SpeedupDescSprite = listSprite[tempindex++];
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public override void Awake()
    {
        InitAttr();
        InitInspector();

        // Speed up and speed down share one handler because it toggles the current state.
        // UpdateSpeedUp keeps only one of the two buttons visible.
        EventDelegate.Add(speedUpButton.onClick, OnFlySpeedupClick);
        EventDelegate.Add(speedDownButton.onClick, OnFlySpeedupClick);
        EventDelegate.Add(landButton.onClick, OnFlyClick);//降落
        // Both the climb and descend buttons report press and release through OnPress, which tells
        // them apart by GameObject.
        UIEventListener.Get(upButton.gameObject).onPress += this.OnPress;
        UIEventListener.Get(downButton.gameObject).onPress += this.OnPress;
        // The power slider starts hidden. UpdateProgressBar shows it once power drops below full
        // while flying.
        ProgresSlider.gameObject.SetActive(false);

        // Called once directly so the flight listeners exist from Awake. Later global
        // enable/disable events act only when they carry this root's name.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.HandleOnEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.HandleOnDisable, HandleOnDisable);
    }

    private void HandleOnEnable(string str)
    {
        if (false == IsEqualObjName(str))
            return;

        CEventManager.Instance.RegisterEvent(EEventType.ShowSkyUI, ShowSkyUI);
        CEventManager.Instance.RegisterEvent<bool>(EEventType.UpdateSpeedUp, UpdateSpeedUp);
        CEventManager.Instance.RegisterEvent(EEventType.UI_FREESH_POWER_SLIDER, CloseProgresSlider);

        // Resyncs the buttons each time the HUD is enabled, because speed-up events sent while it
        // was disabled had no listener here.
        ShowSkyUI();
    }
    private void HandleOnDisable(string str)
    {
        if (false == IsEqualObjName(str))
            return;

        CEventManager.Instance.UnRegisterEvent(EEventType.ShowSkyUI, ShowSkyUI);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.UpdateSpeedUp, UpdateSpeedUp);
        CEventManager.Instance.UnRegisterEvent(EEventType.UI_FREESH_POWER_SLIDER, CloseProgresSlider);
    }

    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.HandleOnEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.HandleOnDisable, HandleOnDisable);
    }
    /// <summary>
    /// 根据当前状态,控制时空界面按钮显示
    /// </summary>
    private void ShowSkyUI()
    {
        // Fires the movie-UI control event first and the close event second, then syncs the
        // speed-up buttons. ClearPress at the end drops any held climb or descend, so a press held
        // across the refresh stops driving the player.
        CEventManager.Instance.FireEvent(EEventType.OpenAllMovieUICtrlBtn);
        CEventManager.Instance.FireEvent(EEventType.CloseAllMovieUI);
        // Skips the speed-up refresh while there is no main player yet, as the other handlers do.
        Obj_MainPlayer main = Singleton<ObjManager>.GetInstance().MainPlayer;
        if (main != null)
        {
            UpdateSpeedUp(main.IsSpeedup);
        }
        ClearPress();
    }

    /// <summary>
    /// 点击加速减速按钮(统一一个UI点击调用)
    /// </summary>
    private void OnFlySpeedupClick()
    {
		// 判定玩家是否在飞行状态中
		if (!Singleton<ObjManager>.GetInstance().MainPlayer.IsFlyMoving)
			return;


        Obj_MainPlayer main = Singleton<ObjManager>.GetInstance().MainPlayer;
        if (main == null)
        {
            return;
        }
        if (!main.IsFlying)
        {
            return;
        }
        if (!main.IsCanFlyOperate)
        {
            return;
        }
        if (main.IsInTeamShipCanNotMove())
        {
            return;
        }
        if (main.IsInBind)
        {
            return;
        }
        // Flips the player's current speed-up state, so either visible button does the same thing.
        Singleton<ObjManager>.GetInstance().MainPlayer.SetSpeedUp(!Singleton<ObjManager>.GetInstance().MainPlayer.IsSpeedup);
    }

    /// <summary>
    /// 加速界面
    /// </summary>
    /// <param name="isSpeedUp"></param>
    public void UpdateSpeedUp(bool isSpeedUp)
    {
        // With speed-up on, the slow-down button and the speed-up description are shown. With it
        // off, the speed-up button is shown and the sound effect of animation row 216 is also
        // stopped.
        if (isSpeedUp)
        {
            speedUpButton.gameObject.SetActive(false);
            speedDownButton.gameObject.SetActive(true);

            m_SpeedupDescSprite.gameObject.SetActive(true);
        }
        else
        {
            speedUpButton.gameObject.SetActive(true);
            speedDownButton.gameObject.SetActive(false);

            m_SpeedupDescSprite.gameObject.SetActive(false);

            //注销加速音效
            Tab_Animation TabAnima = DataInstance<Tab_Animation>.Instance.GetDataById(216);
            if (TabAnima != null)
            {
                GameManager.gameManager.SoundManager.StopSoundEffect(TabAnima.SoundID);
            }
        }
    }

    /// <summary>
    /// 是否降落
    /// </summary>
    private void OnFlyClick()
    {
        // 设置主人状态
        Obj_MainPlayer main = Singleton<ObjManager>.GetInstance().MainPlayer;
        if (main)
        {
            main.ChangeFlyModelClick();
            CEventManager.Instance.FireEvent(EEventType.RefreshSkyBtn);
        }
    }
    /// <summary>
    /// 取消按下
    /// </summary>
    private void ClearPress()
    {
        // Each flag is cleared only when its sprite reference is set, since the Unity bool check
        // is false for a missing widget.
        if (m_UpSprite)
        {
            isUpPressing = false;
            m_UpSprite.gameObject.SetActive(false);
        }
        if (m_DownSprite)
        {
            isDownPressing = false;
            m_DownSprite.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 上升下降
    /// </summary>
    /// <param name="go"></param>
    /// <param name="flag"></param>
    private void OnPress(GameObject go, bool flag)
    {
        Obj_MainPlayer main = Singleton<ObjManager>.GetInstance().MainPlayer;
        if (!main.IsFlying)
        {
            return;
        }
        if (!main.IsCanFlyOperate)
        {
            return;
        }
        if (main.IsInTeamShipCanNotMove())
        {
            return;
        }
        if (main.IsInBind)
        {
            return;
        }
        // Any sender other than the up button is treated as the down button, because only those
        // two buttons are hooked to this handler.
        if (go.Equals(upButton.gameObject))
        {
            isUpPressing = flag;
            m_UpSprite.gameObject.SetActive(flag);
        }
        else
        {
            isDownPressing = flag;
            m_DownSprite.gameObject.SetActive(flag);
        }
        // On release the vertical movement stops at once. While the button is held,
        // UpdatePressUpDown keeps driving it every frame.
        if (!flag)
        {
            main.StopFlyUpDown();
        }
    }
    public override void Update()
    {
        UpdatePressUpDown();
        // In running scene 100, SkyUIOFF is fired every frame for as long as this root's local x
        // is not exactly 350.
        if ((GameManager.gameManager.RunningScene == 100))
        {
			if(rootObj.transform.localPosition.x != 350f)
	            CEventManager.Instance.FireEvent(EEventType.SkyUIOFF);
        }
        FixedUpdate();
    }
    /// <summary>
    /// 上下级
    /// </summary>
    private void UpdatePressUpDown()
    {
        // Up wins when both flags are set. FlyUpDown(true) climbs and false descends.
        if (isUpPressing)
        {
            Singleton<ObjManager>.GetInstance().MainPlayer.FlyUpDown(true);
        }
        else if (isDownPressing)
        {
            Singleton<ObjManager>.GetInstance().MainPlayer.FlyUpDown(false);
        }
    }
    private void FixedUpdate()
    {
        UpdateProgressBar();
    }
    private void UpdateProgressBar()
    {
        Obj_MainPlayer main = Singleton<ObjManager>.GetInstance().MainPlayer;
        if (main == null)
        {
            return;
        }
        float maxWing = main.MaxWingPower;
        float curWing = main.CurWingPower;

        // When the player is not flying or flight control is not allowed, the slider is hidden and
        // the cached ratio is left as it is.
        if (!main.IsFlying || !main.IsCanFlyOperate)
        {
            if (ProgresSlider.gameObject.activeSelf)
            {
                ProgresSlider.gameObject.SetActive(false);
            }
            return;
        }
		// Redraws only when the power ratio changes. Example with max 100: cur 15 gives ratio
		// 0.15, the slider at 0.15, the label "15" and the red sprites. cur 12.3 shows "13"
		// because the label rounds up, and any cur under 0.3 shows "0".
		if (m_CachedProgressValue != curWing / maxWing)
        {
			m_CachedProgressValue = curWing / maxWing;
            ProgresSlider.value = curWing / maxWing;
            
            if (curWing < 0.3)
            {
                pointLabel.text = "0";
            }
            else
            {
                pointLabel.text = System.Math.Ceiling(curWing).ToString();
            }

            // A full bar (ratio 1 or more) is hidden. Otherwise the bar is shown only while
            // NewMianUIControlLogic.Instance.m_bIsClose is false.
            if (ProgresSlider.value >= 1)
            {
                ProgresSlider.gameObject.SetActive(false);
            }
            else if (!ProgresSlider.gameObject.activeSelf 
                && !NewMianUIControlLogic.Instance.m_bIsClose)
            {
                ProgresSlider.gameObject.SetActive(true);
            }

            SetPowerColor();
        }
    }

    /// <summary>
    /// Hides the slider on UI_FREESH_POWER_SLIDER. The next ratio change in UpdateProgressBar can
    /// show it again.
    /// </summary>
    private void CloseProgresSlider()
    {
        if (ProgresSlider.gameObject.activeSelf)
        {
            ProgresSlider.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 小于20%改变颜色
    /// </summary>
    private void SetPowerColor()
    {
        float fCurPower = Singleton<ObjManager>.GetInstance().MainPlayer.CurWingPower;
        float fMaxPower = Singleton<ObjManager>.GetInstance().MainPlayer.MaxWingPower;

		// Example with max 100: power 19 (0.19) swaps to the red body and trail and makes the red
		// body the slider foreground, and power 20 (0.2) swaps back. The flag stops either swap
		// from repeating every frame.
		if(fCurPower / fMaxPower < 0.2f && !m_bPowerIsLow)
		{
			bodySprite.gameObject.SetActive(false);
			 trailSprite.gameObject.SetActive(false);
			
			m_BodySpriteLow.gameObject.SetActive(true);
			m_TrailSpriteLow.gameObject.SetActive(true);

			ProgresSlider.foregroundWidget = m_BodySpriteLow;

			m_bPowerIsLow = true;

		}
		if (fCurPower / fMaxPower >= 0.2f && m_bPowerIsLow)
		{
			bodySprite.gameObject.SetActive(true);
			 trailSprite.gameObject.SetActive(true);
			m_BodySpriteLow.gameObject.SetActive(false);
			m_TrailSpriteLow.gameObject.SetActive(false);
			ProgresSlider.foregroundWidget = bodySprite;
			m_bPowerIsLow = false;
		}
    }
}

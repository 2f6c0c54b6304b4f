/*
 * Awake installs a handler on Game.Hotfix.OnPowerModel that sends tag 1 to entering power-saving
 * mode, 0 to leaving it and 2 to a temporary-leave check; other tags do nothing. Entering and
 * leaving share state through the PowerSavingModel from GameManager. The brightness saved on entry
 * is restored on exit, so exit only brings back the right value after an entry. The tag 2 path
 * restarts auto combat only inside a five-second window after the scene's wait time.
 */
using Games;
using Games.GlobeDefine;
using Games.LogicObj;
using Shark;
using UnityEngine;
using ixlavo.main;


public class PowerSavingModelHelper : ComponentBase
{
    public override void Awake()
    {
        // Plain assignment replaces any handler already set instead of adding to it.
        Game.Hotfix.OnPowerModel = (tag, startTime) =>
        {
            // 进入
            if (tag == 1)
            {
                EnterPowerSavingModel();
                return;
            }
            // 退出
            if (tag == 0)
            {
                ExitPowerSavingModel();
                return;
            }
            // 【特殊情况】离开，以便下次恢复
            if (tag == 2)
            {
                EnterAutoCombatTempLeave(startTime);
            }
        };
    }
    /// <summary>
    /// 进入省电模式（切一级界面）→ 1.设置为已经进入省电模式 2.调整屏幕亮度降低并记录原始亮度值 3.相机省电
    /// </summary>
    private void EnterPowerSavingModel()
    {
        PowerSavingModel powerSavingModel = GameManager.gameManager.GetPowerSavingModel();
        powerSavingModel.IsInPowerSavingModel = true;//进入省电模式

        // The brightness has to be read before it is set to 0, or exit would restore 0.
        powerSavingModel.Brightness = powerSavingModel.GetScreenBrightness();//保存进入省电状态的前的屏幕亮度

        powerSavingModel.SetScreenBrightness(0);//降低屏幕亮度

        //调整相机
        
        Obj_MainPlayer player = ObjManager.Instance.MainPlayer;
        // Camera power saving is turned on only for a flying player; with no player it is turned
        // off.
        if (player != null && player.IsFlying)
        {
            powerSavingModel.SetCameraPowerSaving(true);
        }
        else
        {
            powerSavingModel.SetCameraPowerSaving(false);
        }
        // The tip only shows once a main player exists.
        if (player!=null)
        {
            MessageTipManager.ShowTips(11155);  
        }

    }

    /// <summary>
    /// 退出省电模式
    /// </summary>
    private void ExitPowerSavingModel()
    {
        PowerSavingModel powerSavingModel = GameManager.gameManager.GetPowerSavingModel();
        powerSavingModel.IsInPowerSavingModel = false;//退出省电模式
        // Restores the value saved by EnterPowerSavingModel.
        powerSavingModel.SetScreenBrightness(powerSavingModel.Brightness);//恢复屏幕亮度

        //恢复相机为省电之前的
        powerSavingModel.ResetCamera();

        //提示退出省电模式
        if (ObjManager.Instance.MainPlayer != null)//过滤掉在登录界面时退出省电模式显示提示的问题
        {
            MessageTipManager.ShowTips(11156);  
        }
    }

    /// <summary>
    /// 情况1：进入遇怪状态立即进入省电模式，但跳出遇怪状态不会立刻退出省电，这时点击屏幕怪物移动到进入省电模式后
    /// 开始挂机的位置之后挂机失效导致玩家会觉得省电模式中角色有问题。
    /// 情况2：在遇怪前进入省电挂机，此时挂机是有效。因为进入正常挂机间隔内需要进入省电（30——120s），当进入省电之后
    /// 玩家立刻遇怪了，进入省电模式（角色停止移动），这时玩家点击唤醒退出省电，由于还在战斗状态，正常挂机需等待5s
    /// 不会立刻挂机，此时玩家点击屏幕，角色会移动到进入省电挂机的点，一段时间角色不会自动攻击导致玩家觉得角色移
    /// 动后角色不像在自动战斗，角色有问题
    ///  处理方法：当进入省电时，判断当前是否处于遇怪状态，如果是，先记住进入省电的时间，恢复屏幕亮度和相机参数，进入
    /// 遇怪状态立即进入省电模式，此时挂机并不会真正开启（但屏幕不会亮），正常挂机倒计时需等待5s。当记住的进入省电
    /// 一段时间之后退出省电，使挂机倒计时加5s保持6s的间隔，保持玩家在战斗的状态并马上点击屏幕也不会跳转位置。
    /// 情况3：当进入省电时，进入省电时遇怪，等过最小休息时间再进入挂机，进入遇怪状态，屏幕白屏，当前为002001003区域，
    /// 玩家转移到新场景中，没有移动到主角（玩家在白屏时看不到前一个场景切换到新的场景不连贯），挂机需重新开始测试。
    /// 进入挂机由原来的5s战斗静止5s改为新场景4s战斗静止0.5s
    /// </summary>
    /// <param name="StartTime"></param>
    private void EnterAutoCombatTempLeave(float StartTime)
    {
        
        ObjManager objManager = Singleton<ObjManager>.GetInstance();
        // Nothing happens without a main player or when auto combat is already on.
        if (objManager == null||objManager.MainPlayer==null)
            return;
        if (GameManager.gameManager.IsAutoCombat)//过滤实际遇怪挂机
            return;
        
        Tab_SceneClass tabScene = DataInstance<Tab_SceneClass>.Instance.GetDataById(GameManager.gameManager.RunningScene);
        if (tabScene == null)
            return;
        int WaitMoment = (int)tabScene.WaitMoment;//过滤场景转换攻击（固定点和随机点）
        // A WaitMoment of -1 turns the check off for this scene.
        if (WaitMoment == -1)
            return;
        //最多让挂机延时10s（5+5）
        if (Time.time - StartTime >= WaitMoment && Time.time - StartTime < WaitMoment + 5)
        {
            // Reached only inside the window, e.g. WaitMoment 5 and StartTime 100 allow times from
            // 105 up to just under 110; an open UI found by id 428 still stops it.
            if (UIManager.GetUIByUIInfo(428) != null)//过滤剧情对话省电偏移
                return;
            PowerSavingModel powerSavingModel = GameManager.gameManager.GetPowerSavingModel();
            // IsAnyInput takes whatever BeginAutoCombat returns.
            powerSavingModel.IsAnyInput = objManager.MainPlayer.BeginAutoCombat(); 
        }
    }
}

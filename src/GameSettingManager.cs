/*
 * Applies and persists client display, sound, auto-combat, push-notification and object-hiding
 * settings, keeping each choice in PlayerPreferenceData and pushing it to the engine or the
 * managers that own it. Init sets the frame rate and fixed QualitySettings, then runs
 * UpdateQuality, which loads a Tab_OptionType row whose OptionList slots feed one Init* method per
 * category. Those methods fall back to the stored preference when no row is found. Most setters
 * compare against the stored or current value first and return early, so side effects run only on
 * a real change. Push settings live in the nested PushSetData, which exists only after Init.
 */
using System;
using UnityEngine;
using Shark;
using Games.LogicObj;
using System.Collections.Generic;
using Games;
using Games.GlobeDefine;

/// <summary>
/// 游戏设置管理类
/// 此类,总管配置游戏设置的各个模块：
/// 1、图像品质
/// 2、各种效果开关
/// 3、自动战斗区域范围大小
/// 4、音效开闭
/// 5、敌方玩家，BOSS,怪物等之间特效是否显示
/// </summary>
public class GameSettingManager
{
    /// <summary>
    /// Table row for the active graphics preset; null when UpdateQuality finds no row for the id,
    /// which makes every Init* method read the separate stored preference instead of an OptionList
    /// slot.
    /// </summary>
    Tab_OptionType m_GameFrameData;
    public GameObject GroupPointRoot;
    
    /// <summary>
    /// 特效上限配置
    /// </summary>
    public int EffectCountLimit { get; set; }

    /// <summary>
    /// 当前已有特效数量
    /// </summary>
    public int CurrentEffectCount { get; set; }
    
    public int GameFrameQuality
    {
        get
        {
            // With no preset row loaded (before UpdateQuality, or for an unknown id) this reports
            // 0 rather than the stored preference.
            if (m_GameFrameData != null)
            {
                return m_GameFrameData.Id;
            }
            return 0;
        }
    }
    
    /// <summary>
    /// Holds the live role-count level 0..3 set by the SetRoleNum_* methods; it starts at 0, and
    /// their early-return guards test this value, not PlayerPreferenceData.RoleNumSet.
    /// </summary>
    public int RoleNum { get; set; }

    /// <summary>
    /// Null until Init has run, because the backing field is only created there.
    /// </summary>
    public PushSetData PushData
    {
        get { return m_PushSetData; }
    }
    
    private PushSetData m_PushSetData;
    
    #region public方法

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        //set default fps
        SetFps();

        //初始化图形质量
        //垂直同步设 0，则实际的帧率被 Target Frame Rate 所限制。Vsync为1时，实际帧率受上面设定帧率与屏幕刷新频率中较小的限制，
        //2,4分别为1/2/1/6，1/2/1/4屏幕刷新率， 为0时，则最高为你上面设定的帧率，与屏幕刷新率无关。
        QualitySettings.vSyncCount = 0;
        // Turns off multisample anti-aliasing; SetShaderQuality_Low writes the same value again.
        QualitySettings.antiAliasing = 0;
        // 0 keeps full-resolution mipmaps, so texture detail is left to SetTextureQuality_*
        // instead.
        QualitySettings.masterTextureLimit = 0;
        // Limits skinned meshes to two bone influences per vertex.
        QualitySettings.blendWeights = BlendWeights.TwoBones;

        // Runs before the push data is created, so nothing in the quality path may touch
        // m_PushSetData.
        InitGameFrameQuality();

        //推送设置
        m_PushSetData = new PushSetData();
    }

    /// <summary>
    /// 获取默认推荐设置
    /// </summary>
    /// <returns>默认游戏设置</returns>
    public static EGameQualitySetting GetDefaultGameQualitySetting()
    {
        // Fixed recommendation; it is not derived from the device or from the stored preset.
        return EGameQualitySetting.VeryHigh;
    }
    #endregion
    
    #region private function
    /// <summary>
    /// Stored value 0 gives 30 fps, 1 gives 60, 2 gives -1, which lets Unity use the platform
    /// default. Any other value leaves the current target frame rate unchanged.
    /// </summary>
    private void SetFps()
    {
        switch (PlayerPreferenceData.SettingFps)
        {
            case 0:
                Application.targetFrameRate = 30;
                break;
            case 1:
                Application.targetFrameRate = 60;
                break;
            case 2:
                Application.targetFrameRate = -1;
                break;
        }
    }
    #endregion

    #region  不做帧率处理以及表现处理，不配置表
    /// <summary>
    /// Needs ObjManager to have a main player; the combat-area and auto-combat setters call this so
    /// the new values reach the running auto combat.
    /// </summary>
    private void MainPlayerReset()
    {
        ObjManager.GetInstance().MainPlayer.ResetAutoCombat();
    }
    #endregion


    #region  画质设置

    /// <summary>
    /// Goes straight to UpdateQuality and skips the equality guard in SetGameFrameQuality, so it
    /// reapplies the preset even when the id has not changed.
    /// </summary>
    public void InitGameFrameQuality()
    {
        int gameFrameQuality = PlayerPreferenceData.GameFrameQuality;
        UpdateQuality(gameFrameQuality);
    }

    /// <summary>
    /// Loads the preset row once and then lets every category read its own slot: 0 effects, 1
    /// bloom, 3 shadow, 4 texture, 6 scene, 7 effect count, 2 role count, 5 shader. For each
    /// category a value with no matching case leaves that category untouched.
    /// </summary>
    public void UpdateQuality(int nGameFrameQuality)
    {
        m_GameFrameData = DataInstance<Tab_OptionType>.Instance.GetDataById(nGameFrameQuality);

        InitEffectQuality();
        InitCameraBloom();
        InitShadowQuality();
        InitTextureQuality();
        InitSceneQuality();

        InitEffectNum();
        InitRoleNum();
        InitShaderQuality();
    }

    //特效
    private void InitEffectQuality()
    {
        // -1 matches no case, so the switch does nothing unless a real value is read.
        int nValue = -1;
        if(m_GameFrameData == null)
        {
            nValue = PlayerPreferenceData.EffectMode;
        }else
        {
            nValue = m_GameFrameData.OptionList[0];
        }
      
        switch (nValue)
        {
            case 0:
                SetEffectQuality_Low();
                break;
            case 1:
                SetEffectQuality_Middle();
                break;
            case 2:
                SetEffectQuality_Hight();
                break;
        }
    }

    /// <summary>
    /// The guard checks EffectSettingManager's live mode, not the stored preference, so a stored
    /// value that disagrees with the live mode is still applied.
    /// </summary>
    public void SetEffectQuality_Hight()
    {
        if (EffectSettingManager.Instance.CurrentSetting == EffectMode.High)
        {
            return;
        }

        PlayerPreferenceData.EffectMode = (int)EffectMode.High;
        EffectSettingManager.Instance.CurrentSetting = EffectMode.High;
    }

    public void SetEffectQuality_Middle()
    {
        if (EffectSettingManager.Instance.CurrentSetting == EffectMode.Mid)
        {
            return;
        }

        PlayerPreferenceData.EffectMode = (int)EffectMode.Mid;
        EffectSettingManager.Instance.CurrentSetting = EffectMode.Mid;
    }

    public void SetEffectQuality_Low()
    {
        if (EffectSettingManager.Instance.CurrentSetting == EffectMode.Low)
        {
            return;
        }

        PlayerPreferenceData.EffectMode = (int)EffectMode.Low;
        EffectSettingManager.Instance.CurrentSetting = EffectMode.Low;
    }
    
    //camera bloom
    private void InitCameraBloom()
    {
        // Slot 1 or SettingBloom: 0 closes bloom and 1 opens it.
        int nValue = -1;
        if(m_GameFrameData == null)
        {
            nValue = PlayerPreferenceData.SettingBloom;
        }else
        {
            nValue = m_GameFrameData.OptionList[1];
        }
        switch (nValue)
        {
            case 0:
                SetCameraBloom_Close();
                break;
            case 1:
                SetCameraBloom_Open();
                break;
        }
    }

    /// <summary>
    /// The guard uses the stored flag, so when InitCameraBloom falls back to SettingBloom the value
    /// already matches and the camera component is not touched. The preference is written even if
    /// the main camera has no bloom component.
    /// </summary>
    public void SetCameraBloom_Open()
    {
        if (PlayerPreferenceData.SettingBloom == 1)
        {
            return;
        }
        ImageEffect_MoblieBloom script = Camera.main.GetComponent<ImageEffect_MoblieBloom>();
        if (script)
        {
            script.enabled = true;
        }
        PlayerPreferenceData.SettingBloom = 1;
    }

    public void SetCameraBloom_Close()
    {
        if (PlayerPreferenceData.SettingBloom == 0)
        {
            return;
        }
        ImageEffect_MoblieBloom script = Camera.main.GetComponent<ImageEffect_MoblieBloom>();
        if (script)
        {
            script.enabled = false;
        }
        PlayerPreferenceData.SettingBloom = 0;
    }
    
    //shadow
    private void InitShadowQuality()
    {
        // Slot 3 or SettingShadow: 0 low and 1 high; projector level follows the same 0/1 value.
        int nValue = -1;

        if(m_GameFrameData == null)
        {
            nValue = PlayerPreferenceData.SettingShadow;
        }else
        {
            nValue = m_GameFrameData.OptionList[3];
        }
        switch (nValue)
        {
            case 0:
                SetShadowQuality_Low();
                break;
            case 1:
                SetShadowQuality_Hight();
                break;
        }
    }

    /// <summary>
    /// After raising the projector level, existing characters are told to refresh their shadow
    /// effect; without that only newly created characters would change.
    /// </summary>
    public void SetShadowQuality_Hight()
    {
        if (PlayerPreferenceData.SettingShadow == 1)
        {
            return;
        }

        PlayerPreferenceData.SettingShadow = 1;
        GameManager.gameManager.ProjectorManager.Level = 1;
        ObjManager.Instance.UpdateCharactorShadowEffect();
    }

    public void SetShadowQuality_Low()
    {
        if (PlayerPreferenceData.SettingShadow == 0)
        {
            return;
        }

        PlayerPreferenceData.SettingShadow = 0;
        GameManager.gameManager.ProjectorManager.Level = 0;
        ObjManager.Instance.UpdateCharactorShadowEffect();
    }

    //texture
    private void InitTextureQuality()
    {
        // Texture levels run the other way from the method names: 0 is high, 1 middle and 2 low.
        int nValue = -1;
        if(m_GameFrameData == null)
        {
            nValue = PlayerPreferenceData.SettingTexture;
        }else
        {
            nValue = m_GameFrameData.OptionList[4];
        }
       
        switch (nValue)
        {
            // Goes through the global GameManager instance instead of this object, so it only has
            // an effect if that instance is this manager.
            case 0:
                //质量 高
                GameManager.gameManager.GameSettingManager.SetTextureQuality_Hight();
                break;
            case 1:
                //质量 中
                GameManager.gameManager.GameSettingManager.SetTextureQuality_Middle();
                break;
            case 2:
                //质量 低
                GameManager.gameManager.GameSettingManager.SetTextureQuality_Low();
                break;
        }
    }

    /// <summary>
    /// Writes the preference first and then passes that same level, 0 here, to ResetRenderTexture.
    /// </summary>
    public void SetTextureQuality_Hight()
    {
        if (PlayerPreferenceData.SettingTexture == 0)
        {
            return;
        }

        PlayerPreferenceData.SettingTexture = 0;
        GameManager.gameManager.ResetRenderTexture(PlayerPreferenceData.SettingTexture);
    }

    public void SetTextureQuality_Middle()
    {
        if (PlayerPreferenceData.SettingTexture == 1)
        {
            return;
        }

        PlayerPreferenceData.SettingTexture = 1;
        GameManager.gameManager.ResetRenderTexture(PlayerPreferenceData.SettingTexture);
    }

    public void SetTextureQuality_Low()
    {
        if (PlayerPreferenceData.SettingTexture == 2)
        {
            return;
        }

        PlayerPreferenceData.SettingTexture = 2;
        GameManager.gameManager.ResetRenderTexture(PlayerPreferenceData.SettingTexture);
    }

    //shader
    private void InitShaderQuality()
    {
        // Slot 5 or SettingShader: 0 low, 1 high.
        int nValue = -1;

        if(m_GameFrameData == null)
        {
            nValue = PlayerPreferenceData.SettingShader;
        }else
        {
            nValue = m_GameFrameData.OptionList[5];
        }
        switch (nValue)
        {
            case 0:
                SetShaderQuality_Low();
                break;
            case 1:
                SetShaderQuality_Hight();
                break;
        }
    }

    /// <summary>
    /// Unity skips subshaders whose LOD is above globalMaximumLOD, so 1000 allows heavier shader
    /// variants than the 600 cap used for low.
    /// </summary>
    public void SetShaderQuality_Hight()
    {
        if (PlayerPreferenceData.SettingShader == 1)
        {
            return;
        }

        Shader.globalMaximumLOD = 1000;
        PlayerPreferenceData.SettingShader = 1;
    }

    /// <summary>
    /// Low also checks the actual LOD, so it reapplies the 600 cap and the anti-aliasing reset
    /// whenever the LOD differs, even if the stored flag already says low.
    /// </summary>
    public void SetShaderQuality_Low()
    {
        if (PlayerPreferenceData.SettingShader == 0 && Shader.globalMaximumLOD == 600)
        {
            return;
        }

        Shader.globalMaximumLOD = 600;
        QualitySettings.antiAliasing = 0;
        PlayerPreferenceData.SettingShader = 0;
    }

    //scene
    private void InitSceneQuality()
    {
        // Scene levels start at 1: 1 low, 2 middle, 3 high; 0 or -1 leave the scene setting alone.
        int nValue = -1;

        if(m_GameFrameData == null)
        {
            nValue = PlayerPreferenceData.SettingScene;
        }else
        {
            nValue = m_GameFrameData.OptionList[6];
        }
        switch (nValue)
        {
            case 1:
                SetSceneQuality_Low();
                break;
            case 2:
                SetSceneQuality_Middle();
                break;
            case 3:
                SetSceneQuality_Hight();
                break;
        }

    }

    /// <summary>
    /// The preference is stored before the camera's LayerCulling recomputes its distances; the
    /// preference is updated even if the main camera has no LayerCulling.
    /// </summary>
    public void SetSceneQuality_Hight()
    {
        if (PlayerPreferenceData.SettingScene == 3)
        {
            return;
        }

        PlayerPreferenceData.SettingScene = 3;

        //同步更新脚本
        LayerCulling script = Camera.main.GetComponent<LayerCulling>();
        if (script)
        {
            script.UpdateCullDistances();
        }
    }

    public void SetSceneQuality_Middle()
    {
        if (PlayerPreferenceData.SettingScene == 2)
        {
            return;
        }

        PlayerPreferenceData.SettingScene = 2;

        //同步更新脚本
        LayerCulling script = Camera.main.GetComponent<LayerCulling>();
        if (script)
        {
            script.UpdateCullDistances();
        }
    }

    public void SetSceneQuality_Low()
    {
        if (PlayerPreferenceData.SettingScene == 1)
        {
            return;
        }

        PlayerPreferenceData.SettingScene = 1;

        //同步更新脚本
        LayerCulling script = Camera.main.GetComponent<LayerCulling>();
        if (script)
        {
            script.UpdateCullDistances();
        }
    }


    /// <summary>
    /// 设置游戏画质
    /// </summary>
    /// <param name="nGameQuality">画质配置Id</param>
	public void SetGameFrameQuality(int nGameQuality)
	{
        // Returns early for the stored id; when it differs, the id is stored and the full preset
        // is reapplied.
        if(PlayerPreferenceData.GameFrameQuality == nGameQuality)
        {
            return;
        }

        PlayerPreferenceData.GameFrameQuality = nGameQuality;
        UpdateQuality(nGameQuality);
	}
    
    //NameBoard
    public void SetNameBoardSet(int nIndex, bool bSet)
    {
    }

    #endregion

    #region  特效数量设置

    /// <summary>
    /// Slot 7 or EffectNumSet holds an EClientConfig value; the three accepted values take the same
    /// path, and any other value leaves EffectCountLimit unchanged.
    /// </summary>
    void InitEffectNum()
    {
        int nValue = -1;

        if(m_GameFrameData == null)
        {
            nValue = PlayerPreferenceData.EffectNumSet;
        }else
        {
            nValue = m_GameFrameData.OptionList[7];
        }

        switch ((EClientConfig)nValue)
        {
            case EClientConfig.EClientConfig_EffectCountSet_Low:
                SetEffectNumConfig((EClientConfig)nValue);
                break;
            case EClientConfig.EClientConfig_EffectCountSet_Middle:
                SetEffectNumConfig((EClientConfig)nValue);
                break;
            case EClientConfig.EClientConfig_EffectCountSet_Hight:
                SetEffectNumConfig((EClientConfig)nValue);
                break;
        }
    }

    /// <summary>
    /// The enum value doubles as both the stored preference and the Tab_ClientConfig row id.
    /// </summary>
    public void SetEffectNumConfig(EClientConfig eClientConfig)
    {
        int nConfigId = (int)eClientConfig;
        PlayerPreferenceData.EffectNumSet = nConfigId;
        SetEffectNum(nConfigId);
    }

    /// <summary>
    /// The row's Param becomes the effect cap; a missing row gives a cap of 10.
    /// </summary>
    private void SetEffectNum(int nConfigId)
    {
        var tab_client_config = DataInstance<Tab_ClientConfig>.Instance.GetDataById(nConfigId);
        if (tab_client_config != null)
        {
            EffectCountLimit = tab_client_config.Param;
        }
        else
        {
            EffectCountLimit = 10;
        }
    }

    /// <summary>
    /// 特效数量是否被限制
    /// </summary>  
    public bool IsEffectNumLimit()
    {
        // A count equal to the cap already counts as limited: with cap 10, a count of 10 returns
        // true. A cap of 0 is limited even at count 0.
        return CurrentEffectCount >= EffectCountLimit;
    }

    /// <summary>
    /// 重置特效数量
    /// </summary>
    public void ResetEffectNum()
    {
        // Sets the counter to 0; nothing in this class increments it.
        CurrentEffectCount = 0;
    }
    #endregion

    #region 人物渲染数量配置（玩家，怪物，通用NPC & NPC Drama）

    /// <summary>
    /// Slot 2 uses 0..2 directly, while the stored fallback is shifted down by one, so stored 1, 2,
    /// 3 map to low, middle, high and stored 0 gives -1, which matches no case.
    /// </summary>
    private void InitRoleNum()
    {
        int nValue = -1;

        if(m_GameFrameData == null)
        {
            nValue = PlayerPreferenceData.RoleNumSet - 1;   
        }else
        {
            nValue = m_GameFrameData.OptionList[2];
        }

        //Fix bug#9995 人物数量不再受画质影响
        if(PlayerPreferenceData.RoleNumSet == 1)
        {
            // A stored level of 1 forces the low case whatever the preset slot says, so a preset
            // never raises the role count above a stored low choice.
            nValue = 0; 
        }

        switch (nValue)
        {
            case 0:
                SetRoleNum_Low();
                break;
            case 1: //少
                SetRoleNum_Middle();
                break;
            case 2: //多
                SetRoleNum_Hight();
                break;
        }
    }

    public void SetRoleNum_Hight()
    {
        if (RoleNum == 3)
        {
            return;
        }

        //5.2版本暂时隐藏 其他人物按钮，将最大数量设为 30。
        PlayerPreferenceData.RoleNumSet = 3;
        // High keeps up to 30 other players; middle uses 10, low 5 and none 0. Each level ends by
        // asking ObjManager to update which players are hidden.
        RoleNum = 3;
        PlayerPreferenceData.SystemShowOtherPlayerCount = 30;
        ObjManager.Instance.UpdateHidePlayers();
    }

    /// <summary>
    /// Writes the stored level, the live RoleNum and the visible player count together so they stay
    /// in step.
    /// </summary>
    public void SetRoleNum_Middle()
    {
        if (RoleNum == 2)
        {
            return;
        }

        PlayerPreferenceData.RoleNumSet = 2;
        RoleNum = 2;
        PlayerPreferenceData.SystemShowOtherPlayerCount = 10;
        ObjManager.Instance.UpdateHidePlayers();
    }

    public void SetRoleNum_Low()
    {
        if (RoleNum == 1)
        {
            return;
        }

        PlayerPreferenceData.RoleNumSet = 1;
        RoleNum = 1;
        PlayerPreferenceData.SystemShowOtherPlayerCount = 5;
        ObjManager.Instance.UpdateHidePlayers();
    }

    /// <summary>
    /// Level 0 is never reached from InitRoleNum; the shielding methods use it directly.
    /// </summary>
    public void SetRoleNum_None()
    {
        if (RoleNum == 0)
        {
            return;
        }

        PlayerPreferenceData.RoleNumSet = 0;
        RoleNum = 0;
        PlayerPreferenceData.SystemShowOtherPlayerCount = 0;
        ObjManager.Instance.UpdateHidePlayers();
    }

    //通用显示设置
    public void SetMusic_Open()
    {
        // Compared with 1 for on and 0 for off, like the other stored switches here.
        if (PlayerPreferenceData.SystemMusic == 1)
        {
            return;
        }
        PlayerPreferenceData.SystemMusic = 1;
        GameManager.gameManager.SoundManager.EnableBGM = true;
        // Looks up the running scene's row and starts its background music; BGM is enabled first
        // so playback is not blocked.
        ixlavo.hotfix.Utils.PlaySceneMusic(DataInstance<Tab_SceneClass>.Instance.GetDataById(GameManager.gameManager.RunningScene).BGMusic);

    }

    /// <summary>
    /// Music is stopped before BGM is disabled, the reverse of the order in SetMusic_Open.
    /// </summary>
    public void SetMusic_Close()
    {
        if (PlayerPreferenceData.SystemMusic == 0)
        {
            return;
        }
        PlayerPreferenceData.SystemMusic = 0;
        ixlavo.hotfix.Utils.StopSceneMusic();
        GameManager.gameManager.SoundManager.EnableBGM = false;

    }

    /// <summary>
    /// Only the SFX switch changes; sounds that are already playing are not stopped here.
    /// </summary>
    public void SetSoundEffect_Open()
    {
        if (PlayerPreferenceData.SystemSoundEffect == 1)
        {
            return;
        }
        PlayerPreferenceData.SystemSoundEffect = 1;
        GameManager.gameManager.SoundManager.EnableSFX = true;

    }

    public void SetSountEffect_Close()
    {
        if (PlayerPreferenceData.SystemSoundEffect == 0)
        {
            return;
        }
        PlayerPreferenceData.SystemSoundEffect = 0;
        GameManager.gameManager.SoundManager.EnableSFX = false;

    }

    /// <summary>
    /// The equality guard means setting the same flag twice writes nothing.
    /// </summary>
    public void SetTeamInvite(bool bFlag)
    {
        if(PlayerPreferenceData.AutoAcceptTeamInvite == bFlag)
        {
            return;
        }

        PlayerPreferenceData.AutoAcceptTeamInvite = bFlag;
    }

    /// <summary>
    /// Only stored; no message is sent.
    /// </summary>
    public void SetTeamApplicant(bool bFlag)
    {
        if (PlayerPreferenceData.AutoAcceptTeamApplicant == bFlag)
        {
            return;
        }

        PlayerPreferenceData.AutoAcceptTeamApplicant = bFlag;
    }

    /// <summary>
    /// Same pattern as the other auto-accept flags.
    /// </summary>
    public void SetTeamShip(bool bFlag)
    {
        if (PlayerPreferenceData.AutoAcceptTeamShip == bFlag)
        {
            return;
        }

        PlayerPreferenceData.AutoAcceptTeamShip = bFlag;
    }

    //战斗界面-手柄设置界面

    public void SetJoyStick_Show()
    {
        // The show event fires only when the stored value changes, so UI listeners are not told
        // again about a state they already have.
        if (PlayerPreferenceData.JoyStickSet == 1)
        {
            return;
        }
        PlayerPreferenceData.JoyStickSet = 1;
        CEventManager.Instance.FireEvent(EEventType.SetJoyStickShow);
    }

    /// <summary>
    /// Stored 0 means hidden; listeners learn of it through SetJoyStickHide.
    /// </summary>
    public void SetJoyStick_Hide()
    {
        if (PlayerPreferenceData.JoyStickSet == 0)
        {
            return;
        }
        PlayerPreferenceData.JoyStickSet = 0;
        CEventManager.Instance.FireEvent(EEventType.SetJoyStickHide);
    }
    #endregion

    #region 游戏设置：挂机设置
   
    /// <summary>
    /// Auto-combat range levels are stored as raw ranges: 20 high, 15 middle, 10 low.
    /// </summary>
    public void SetCombatArea_Hight() 
    {
        if (PlayerPreferenceData.AutoCombatRange == 20)
        {
            return;
        }

        PlayerPreferenceData.AutoCombatRange = 20;
        MainPlayerReset();
    }

    /// <summary>
    /// Resets the main player's auto combat only when the range really changes.
    /// </summary>
    public void SetCombatArea_Middle()
    {
        if (PlayerPreferenceData.AutoCombatRange == 15)
        {
            return;
        }

        PlayerPreferenceData.AutoCombatRange = 15;
        MainPlayerReset();
    }

    /// <summary>
    /// Same as the other range levels, with 10.
    /// </summary>
    public void SetCombatArea_Low()
    {
        if (PlayerPreferenceData.AutoCombatRange == 10)
        {
            return;
        }

        PlayerPreferenceData.AutoCombatRange = 10;
        MainPlayerReset();
    }

    /// <summary>
    /// No equality guard, so every call also resets the main player's auto combat.
    /// </summary>
    public void SetHupUsedPercent(int nPercent)
    {
        PlayerPreferenceData.AutoCombatHpUseDrug = nPercent;
        MainPlayerReset();
    }

    /// <summary>
    /// The stored value is a bit field; bit nIndex is set or cleared and the result is written back
    /// before auto combat is reset.
    /// </summary>
    public void SetAutoCombatSet(int nIndex, bool bSet)
    {
        int value = PlayerPreferenceData.AutoCombatSkillUseDrug;
        if (BitOperator.GetBitFlag(value, 0))          //如果是 0（角色战斗动作）
        {
            value = BitOperator.SetBitFlag(value, 0, true);
        }
        PlayerPreferenceData.AutoCombatSkillUseDrug = BitOperator.SetBitFlag(value, nIndex, bSet);
        MainPlayerReset();
    }

    /// <summary>
    /// Sends the choice to the server as a type id and flag; nothing is stored locally.
    /// </summary>
    public void SetGuaJiParam(EGuaJiGameSetType eType, bool bSet)
    {
        var tp = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_GuaJiSet_Ask();
        tp.Type = (int)eType;
        tp.GuaJiSet = bSet;
        NetworkSystem.Instance.SendMessage(tp);
    }

#endregion

    #region 推送设置
    /// <summary>
    /// Requires Init to have created m_PushSetData. The tag list is taken from the reply, then each
    /// id is turned into text for the push service: tags 3 and 7 become "3" and "7".
    /// </summary>
    public void InitPushSetData(GC_DispatchEventList.GC_SearchFriend_Ret.GC_PushSet_Ret vMsg)
    {
        m_PushSetData.IsNoPush = vMsg.IsNoPush;
        m_PushSetData.StartTime = vMsg.StartTime;
        m_PushSetData.EndTime = vMsg.EndTime;
        m_PushSetData.CommonPushList = vMsg.CommonTags;

        List<string> list = new List<string>();
        for (int i = 0; i < m_PushSetData.CommonPushList.Count; i++)
        {
            list.Add(m_PushSetData.CommonPushList[i].ToString());
        }
        PushNotificationConnector.SetTags(list);
    }

    /// <summary>
    /// Only updates local data; SendPushSet must be called to send it to the server.
    /// </summary>
    public void SetNoPush(bool bSet, int nStarTime, int nEndTime)
    {
        m_PushSetData.IsNoPush = bSet;
        m_PushSetData.StartTime = nStarTime;
        m_PushSetData.EndTime = nEndTime;
    }

    /// <summary>
    /// Keeps the tag list free of duplicates: adding an id that is present or removing one that is
    /// absent changes nothing.
    /// </summary>
    public void SetCommonPushSet(int nPushID, bool bSet)
    {
        if (bSet)
        {
            if (!m_PushSetData.CommonPushList.Contains(nPushID))
            {
                m_PushSetData.CommonPushList.Add(nPushID);
            }
        }
        else
        {
            if (m_PushSetData.CommonPushList.Contains(nPushID))
            {
                m_PushSetData.CommonPushList.Remove(nPushID);
            }
        }
    }

    /// <summary>
    /// True only for ids in the local tag list; the no-push flag and time window are not checked.
    /// </summary>
    public bool IsPush(int nPushID)
    {
        return m_PushSetData.CommonPushList.Contains(nPushID);
    }

    /// <summary>
    /// Reports just the stored flag; StartTime and EndTime are not compared with the current time.
    /// </summary>
    public bool IsNoPush()
    {
        return m_PushSetData.IsNoPush;
    }

    /// <summary>
    /// Type 0 asks the server for the current settings; the reply is expected to reach
    /// InitPushSetData.
    /// </summary>
    public void GetPushSet()
    {
        var vMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_PushSet_Ask();
        vMsg.Type = 0;
        NetworkSystem.Instance.SendMessage(vMsg);
    }

    /// <summary>
    /// Type 1 uploads the local settings, then the same tags are registered with the push service
    /// so both sides match.
    /// </summary>
    public void SendPushSet()
    {
        var vMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_PushSet_Ask();
        vMsg.Type = 1;
        vMsg.IsNoPush = m_PushSetData.IsNoPush;
        vMsg.StartTime = m_PushSetData.StartTime;
        vMsg.EndTime = m_PushSetData.EndTime;
        vMsg.CommonTags.AddRange(m_PushSetData.CommonPushList);
        NetworkSystem.Instance.SendMessage(vMsg);
        SetTags();
    }

    /// <summary>
    /// A null tag list means no server data has arrived yet, so nothing is registered.
    /// </summary>
    public void SetTags()
    {
        if (m_PushSetData.CommonPushList == null)
        {
            return;
        }

        List<string> list = new List<string>();
        for (int i = 0; i < m_PushSetData.CommonPushList.Count; i++)
        {
            list.Add(m_PushSetData.CommonPushList[i].ToString());
        }
        PushNotificationConnector.SetTags(list);
    }

    /// <summary>
    /// Each activity's push choice is one bit of ActivityTuiSong, chosen by nIndex.
    /// </summary>
    public void SetActivityTuiSong(int nIndex, bool bSet)
    {
        PlayerPreferenceData.ActivityTuiSong = BitOperator.SetBitFlag(PlayerPreferenceData.ActivityTuiSong, nIndex, bSet);
    }
    #endregion

    #region 隐藏模型和特效
    /// <summary>
    /// Calls ResetVisibal on every pooled object of the OBJ_TERRANIN type; the enumerator is
    /// disposed after the loop.
    /// </summary>
    public void HideBossEffect()
    {
        var selPool = ObjManager.Instance.ObjPools.GetEnumerator();
        while (selPool.MoveNext())
        {
            if (selPool.Current.Value.ObjType == GameDefine_Globe.OBJ_TYPE.OBJ_TERRANIN)
            {
                selPool.Current.Value.ResetVisibal();
            }
        }
        selPool.Dispose();
    }

    /// <summary>
    /// Same walk as HideBossEffect, but for OBJ_PLAYERROLE objects.
    /// </summary>
    public void HidePlayerEffect()
    {
        var selPool = ObjManager.Instance.ObjPools.GetEnumerator();
        while (selPool.MoveNext())
        {
            if (selPool.Current.Value.ObjType == GameDefine_Globe.OBJ_TYPE.OBJ_PLAYERROLE)
            {
                selPool.Current.Value.ResetVisibal();
            }
        }
        selPool.Dispose();
    }

    /// <summary>
    /// Characters and group points each get ShowNameBoard; one object can match both casts, and
    /// other objects are skipped.
    /// </summary>
    public void HideNameBoard()
    {
        var selPool = ObjManager.Instance.ObjPools.GetEnumerator();
        while (selPool.MoveNext())
        {
            var objCharactor = selPool.Current.Value as Obj_Character;
            if (objCharactor != null)
            {
                objCharactor.ShowNameBoard();
            }

            var objGroupPoint = selPool.Current.Value as Obj_GroupPoint;
            if (objGroupPoint != null)
            {
                objGroupPoint.ShowNameBoard();
            }
        }
        selPool.Dispose();
    }

    /// <summary>
    /// Refreshes visibility of every OBJ_PLAYERROLE object.
    /// </summary>
    public void HideOtherPlayerModel()
    {
        var selPool = ObjManager.Instance.ObjPools.GetEnumerator();
        while (selPool.MoveNext())
        {
            if (selPool.Current.Value.ObjType == GameDefine_Globe.OBJ_TYPE.OBJ_PLAYERROLE)
            {
                selPool.Current.Value.ResetVisibal();
            }
        }
        selPool.Dispose();
    }

    /// <summary>
    /// Refreshes visibility of every OBJ_TERRANIN object.
    /// </summary>
    public void HideBossModel()
    {
        var selPool = ObjManager.Instance.ObjPools.GetEnumerator();
        while (selPool.MoveNext())
        {
            if (selPool.Current.Value.ObjType == GameDefine_Globe.OBJ_TYPE.OBJ_TERRANIN)
            {
                selPool.Current.Value.ResetVisibal();
            }
        }
        selPool.Dispose();
    }
    #endregion

    #region 高级并发屏蔽设置
    /// <summary>
    /// 高级并发屏蔽设置
    /// </summary>
    /// <param name="IsEnabel">真为屏蔽，否为取消</param>
    public void GojiPingBiSetting(bool IsEnabel)
    {
        // The preset id is written directly and then loaded, bypassing the guard in
        // SetGameFrameQuality.
        PlayerPreferenceData.GameFrameQuality = 1;
        //桌面-设置-游戏画质，改为中（原为高）；
        InitGameFrameQuality();
        //桌面-设置-显示设置-人物列表数量，改为无（原为少）；
        SetRoleNum_None();
        // All role-count and quality selection flags are cleared first, so afterwards only the
        // low-quality and no-role flags set below are true.
        SetRoleNumState();
        SetQualityState();
        PlayerPreferenceData.SelectGameFrameQualityLow = true;
        PlayerPreferenceData.SelectRoleNumNone = true;
        //桌面-设置-显示设置-屏幕大小设置（全屏/适中/最小），改为最小（原为适中）
        GameManager.gameManager.setDesignContentScale();

        //所有模型特效： 屏蔽玩家自身受/不受击等特效、BOSS受击等特效、其他玩家自身受/不受击等特效；
        //    普通怪物生成/死亡等特效
        PlayerPreferenceData.SystemBossEffect = IsEnabel;
        PlayerPreferenceData.SystemPlayerEffect = IsEnabel;

        //所有头像显示
        PlayerPreferenceData.SystemNameBoard = IsEnabel;
        PlayerPreferenceData.SystemTitle = IsEnabel;

        //其他玩家模型显示
        PlayerPreferenceData.SystemHidePlayerModel = IsEnabel;

        HideBossEffect();
        HideOtherPlayerModel();
        HideNameBoard();
    }
#endregion

    #region 选中状态
    /// <summary>
    /// Treats child 0 as the selection marker, so the object must have at least one child.
    /// </summary>
    public void SetSelectFalse(GameObject vObj)
    {
        GameObject selectObj = vObj.transform.GetChild(0).gameObject;
        if (selectObj.activeSelf)
        {
            selectObj.SetActive(false);
        }
    }

    /// <summary>
    /// Activates child 0 only when it is inactive.
    /// </summary>
    public void SetSelectTrue(GameObject vObj)
    {
        GameObject selectObj = vObj.transform.GetChild(0).gameObject;
        if (!selectObj.activeSelf)
        {
            selectObj.SetActive(true);
        }
    }

    /// <summary>
    /// Looks for a direct child named "Sprite" and does nothing if none is found.
    /// </summary>
    public void SetSelectActive(GameObject vObj, bool bActive)
    {
        Transform spriteTrans = vObj.transform.Find("Sprite");
        if (spriteTrans != null)
        {
            spriteTrans.gameObject.SetActive(bActive);
        }
    }

    /// <summary>
    /// Reports only whether child 0 is active itself, not whether it is visible in the hierarchy.
    /// </summary>
    public bool IsActive(GameObject vObj)
    {
        if (vObj.transform.GetChild(0).gameObject.activeSelf)
        {
            return true;
        }
        return false;
    }
    #endregion

    #region  游戏设置后台配置：中级屏蔽设置
    /// <summary>
    /// 玩家、怪物、NPC特效隐藏
    /// </summary>
    public void ChujiPingBiSetting()
    {
        // Marks that this shielding level has been applied before the preset and role count are
        // changed.
        PlayerPreferenceData.SystemChuJiPingBi = true;

        // Preset id 2 is stored and loaded directly, bypassing the guard in SetGameFrameQuality.
        PlayerPreferenceData.GameFrameQuality = 2;
        //桌面-设置-游戏画质，改为初级（原为中级）；
        InitGameFrameQuality();
        // SetRoleNum_Low guards on the live RoleNum, not on this stored value, so it still applies
        // the 5-player limit unless RoleNum is already 1.
        PlayerPreferenceData.RoleNumSet = 1;
        //桌面-设置-显示设置-人物列表数量，改为少（原为无）；
        SetRoleNum_Low();
        // Clearing every selection flag first leaves only the middle-quality and low-role flags
        // set below.
        SetRoleNumState();
        SetQualityState();
        PlayerPreferenceData.SelectGameFrameQualityMiddle = true;
        PlayerPreferenceData.SelectRoleNumLow = true;

		//所有模型特效： 屏蔽玩家自身受/不受击等特效、BOSS受击等特效、
		//	其他玩家自身受/不受击等特效；    
		//	普通怪物生成/死亡等特效
        SetHideEffect(true);
    }

    /// <summary>
    /// 重置人物数量选择状态
    /// </summary>
    public void SetRoleNumState()
    {
        // Clears all four role-count selection flags, leaving the caller to set the one it wants.
        PlayerPreferenceData.SelectRoleNumNone = false;
        PlayerPreferenceData.SelectRoleNumLow = false;
        PlayerPreferenceData.SelectRoleNumMiddle = false;
        PlayerPreferenceData.SelectRoleNumHight = false;
    }

    /// <summary>
    /// 重置画质选择状态
    /// </summary>
    public void SetQualityState()
    {
        // Clears all four quality selection flags, leaving the caller to set the one it wants.
        PlayerPreferenceData.SelectGameFrameQualityVeryHigh = false;
        PlayerPreferenceData.SelectGameFrameQualityHigh = false;
        PlayerPreferenceData.SelectGameFrameQualityMiddle = false;
        PlayerPreferenceData.SelectGameFrameQualityLow = false;
    }

    /// <summary>
    /// 设置隐藏效果
    /// </summary>
    /// <param name="IsEnabel">真为屏蔽，否为取消</param>
    public void SetHideEffect(bool IsEnabel)
    {
        //屏蔽BOSS等特效
        PlayerPreferenceData.SystemBossEffect = IsEnabel;
        // Each pair stores the setting and the matching selection flag before the refresh call, so
        // the objects already in the scene are updated too.
        PlayerPreferenceData.SelectHideBossEffect = IsEnabel;
        //将现有已经召唤出的特效隐藏
        GameManager.gameManager.GameSettingManager.HideBossEffect();

        //屏蔽玩家自身受击等特效
        PlayerPreferenceData.SystemPlayerEffect = IsEnabel;
        PlayerPreferenceData.SelectHidePlayerEffect = IsEnabel;
        // Refreshes player objects after the player-effect flags are written.
        GameManager.gameManager.GameSettingManager.HidePlayerEffect();

        //其他玩家头顶文字显示：选是，即屏蔽头顶文字；
        PlayerPreferenceData.SystemNameBoard = IsEnabel;
        PlayerPreferenceData.SelectHideNameBoard = IsEnabel;
        // Refreshes name boards after the name-board flags are written.
        GameManager.gameManager.GameSettingManager.HideNameBoard();

        //称号显示
        PlayerPreferenceData.SystemTitle = IsEnabel;
        PlayerPreferenceData.SelectHideTitle = IsEnabel;
        // Titles use the same name-board refresh, so it runs a second time after the title flags
        // change.
        GameManager.gameManager.GameSettingManager.HideNameBoard();

        //其他玩家模型显示
        PlayerPreferenceData.SystemHidePlayerModel = IsEnabel;
        PlayerPreferenceData.SelectHidePlayer = IsEnabel;
        // Applies the stored player-model flag to existing player objects.
        GameManager.gameManager.GameSettingManager.HideOtherPlayerModel();
    }
#endregion

    /// <summary>
    /// 推送设置数据
    /// </summary>
    public class PushSetData
    {
        /// <summary>
        /// When true, push notifications are turned off; StartTime and EndTime are kept with it and
        /// sent to the server.
        /// </summary>
        public bool IsNoPush { get; set; }

        public int StartTime { get; set; }

        public int EndTime { get; set; }

        /// <summary>
        /// Null until InitPushSetData assigns the server's list, so SetCommonPushSet and IsPush
        /// need that reply first.
        /// </summary>
        public List<int> CommonPushList { get; set; }
    }

}

/*
 * Connects a settings panel's widgets to stored player preferences and to the game's setting and
 * sound managers. Awake takes the widgets by fixed position from the root's AttributeList, wires
 * their handlers, then makes each checkmark and slider match PlayerPreferenceData. Music and sound
 * effects each keep a live volume plus a "Close" backup level, so switching off and on again
 * restores the earlier level. A checkmark is the first child of its widget and is shown or hidden
 * directly. Dispose drops the references and clears the handlers on every listed button and
 * slider.
 */
using System.Collections.Generic;
using Shark;
using ixlavo.hotfix;
using UnityEngine;

public class BaseSetLogic : ComponentBase
{
    /// <summary>
    /// InitInspector has to run first, because every later Init method uses the fields it assigns
    /// and would fail on null references.
    /// </summary>
    public override void Awake()
    {
        InitInspector();
        InitMusiceSet();
        InitSoundEffect();
        InitTeamSetting();
        InitJoyStick();
        InitNameBoardSet();
    }
    public override void Dispose()
    {
        m_Music_Open = null;
        m_BGMMusicVolume = null;
        m_SoundEffect_Open = null;
        m_SFXMusicVolume = null;
        m_TeamInvite = null;
        m_TeamApplicant = null;
        m_JoyStickSet_Show = null;
        m_JoyStickSet_Hide = null;
        m_NameBoard_Self = null;
        m_NameBoard_Team = null;
        m_NameBoard_Monster = null;
        m_NameBoard_Guild = null;
        m_NameBoard_All = null;
        m_DefaultBtn = null;
        // Dispose reads the list again instead of using the fields, which are already null by this
        // point. That is also how the flee button at index 14, which has no field, gets its
        // handler removed.
        System.Collections.Generic.List<UnityEngine.GameObject> objs = rootObj.GetComponent<AttributeList>().m_lstGameObj;
        for (int i = 0; i < objs.Count; i++)
        {
            UIButton btn = objs[i].GetComponent<UIButton>();
            if (btn != null)
            {
                Utils.RemoveButtonOnClickEnvent(btn);
            }

            UISlider slider = objs[i].GetComponent<UISlider>();
            if (slider != null)
            {
                slider.onChange.Clear();
            }
        }
    }
    private  void InitInspector()
    {
        // The positions are fixed, so the list must hold at least 15 entries in this order.
        // Entries 8 to 12 only get references here, with no click handlers.
        List<GameObject> objs = rootObj.GetComponent<AttributeList>().m_lstGameObj;
        m_Music_Open = objs[0];
        m_Music_Open.GetComponent<UIButton>().onClick.Add(new EventDelegate(BGMMusicBtnOnClick));

        m_BGMMusicVolume = objs[1].GetComponent<UISlider>();
        m_BGMMusicVolume.GetComponent<UISlider>().onChange.Add(new EventDelegate(OnChaneVolume_BGM));

        m_SoundEffect_Open = objs[2];
        m_SoundEffect_Open.GetComponent<UIButton>().onClick.Add(new EventDelegate(EffectMusicBtnOnClick));
        m_SFXMusicVolume = objs[3].GetComponent<UISlider>();
        m_SFXMusicVolume.GetComponent<UISlider>().onChange.Add(new EventDelegate(OnChangeVolume_SFX));

        m_TeamInvite = objs[4];
        m_TeamInvite.GetComponent<UIButton>().onClick.Add(new EventDelegate(SetTeamInvite));
        m_TeamApplicant = objs[5];
        m_TeamApplicant.GetComponent<UIButton>().onClick.Add(new EventDelegate(SetTeamApplicant));

        m_JoyStickSet_Show = objs[6];
        m_JoyStickSet_Show.GetComponent<UIButton>().onClick.Add(new EventDelegate(SetJoyStick_Show));
        m_JoyStickSet_Hide = objs[7];
        m_JoyStickSet_Hide.GetComponent<UIButton>().onClick.Add(new EventDelegate(SetJoyStick_Hide));

        m_NameBoard_Self = objs[8];
        m_NameBoard_Team = objs[9];
        m_NameBoard_Monster = objs[10];
        m_NameBoard_Guild = objs[11];
        m_NameBoard_All = objs[12];

        m_DefaultBtn = objs[13];
        m_DefaultBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(DefalutBtnOnClick));

        // The flee button is kept only in this local variable, and Dispose reaches it again
        // through the list.
        UIButton fleeBtn = objs[14].GetComponent<UIButton>();
        fleeBtn.onClick.Add(new EventDelegate(FleeBtnOnClick));

    }
    //----------------------------设置声音相关-------------------------------------
    //初始化声音设置
    public  void InitMusiceSet()
    {
        // Stored values other than 0 or 1 match neither case, and the music widgets are then left
        // as they are.
        switch (PlayerPreferenceData.SystemMusic)
        {
            case 1:
                SetSelectTrue(m_Music_Open);
                GameManager.gameManager.GameSettingManager.SetMusic_Open();
                m_BGMMusicVolume.value = PlayerPreferenceData.BGMVolume;
                break;
            case 0:
                SetSelectFalse(m_Music_Open);
                GameManager.gameManager.GameSettingManager.SetMusic_Close();
                // When music is stored as off, the slider shows 0 and the last non-zero level goes
                // into BGMVolumeClose. For example, BGMVolume 0.6 becomes 0 with a backup of 0.6.
                // If BGMVolume is already 0, the earlier backup is kept.
                float value = PlayerPreferenceData.BGMVolume > 0 ? PlayerPreferenceData.BGMVolume : PlayerPreferenceData.BGMVolumeClose;
                PlayerPreferenceData.BGMVolume = 0;
                m_BGMMusicVolume.value = PlayerPreferenceData.BGMVolume;
                PlayerPreferenceData.BGMVolumeClose = value;
                break;
        }
       
    }

    public  void BGMMusicBtnOnClick()
    {
        // Acts as a toggle driven by the stored flag rather than by the checkmark; any other flag
        // value makes the click do nothing.
        switch (PlayerPreferenceData.SystemMusic)
        {
            case 0:
                SetMusic_Open();
                break;
            case 1:
                SetMusic_Close();
                break;
        }
    }

    public  void OnChaneVolume_BGM()
    {
        // A slider at 0 counts as music off, and it also wipes the backup level. Trace: drag to 0,
        // so SystemMusic, BGMVolumeClose and BGMVolume are all 0; the next toggle then opens music
        // at 0.01 rather than at an old level.
        if (m_BGMMusicVolume.value <= 0)
        {
            PlayerPreferenceData.SystemMusic = 0;
            PlayerPreferenceData.BGMVolumeClose = 0;
            SetSelectFalse(m_Music_Open);

        }
        else
        {
            PlayerPreferenceData.SystemMusic = 1;
            SetSelectTrue(m_Music_Open);

            // Dragging above zero turns BGM back on in the sound manager, even after it was
            // switched off with the toggle.
            if (!GameManager.gameManager.SoundManager.EnableBGM)
            {
                GameManager.gameManager.SoundManager.EnableBGM = true;
            }
        }
        // Both branches end here, so the stored volume and the sound manager always follow the
        // slider.
        PlayerPreferenceData.BGMVolume = m_BGMMusicVolume.value;
        GameManager.gameManager.SoundManager.OnChaneVolume_BGM(m_BGMMusicVolume.value);

    }



    public void SetMusic_Open()
    {
        SetSelectTrue(m_Music_Open);
        GameManager.gameManager.GameSettingManager.SetMusic_Open();

        // Restores the level saved when the music was closed, if there is one.
        if (PlayerPreferenceData.BGMVolumeClose > 0)
        {
            PlayerPreferenceData.BGMVolume = PlayerPreferenceData.BGMVolumeClose;
        }
        // Keeps the slider above zero while marked open. Example: with backup 0 and volume 0, the
        // level becomes 0.01.
        if (PlayerPreferenceData.BGMVolume == 0)
        {
            PlayerPreferenceData.BGMVolume = 0.01f;
        }

        m_BGMMusicVolume.value = PlayerPreferenceData.BGMVolume;

    }

    public void SetMusic_Close()
    {
        SetSelectFalse(m_Music_Open);
        GameManager.gameManager.GameSettingManager.SetMusic_Close();

        // The current level is read before it is zeroed and is written to the backup only
        // afterwards. Reversing these steps would save 0 and lose the level to restore.
        float value = PlayerPreferenceData.BGMVolume;
        PlayerPreferenceData.BGMVolume = 0;
        m_BGMMusicVolume.value = PlayerPreferenceData.BGMVolume;

        PlayerPreferenceData.BGMVolumeClose = value;
    }

    //--------------------------------- 音效设置----------------------------
    public void EffectMusicBtnOnClick()
    {
        // Works like the music toggle and switches on the stored sound-effect flag.
        switch (PlayerPreferenceData.SystemSoundEffect)
        {
            case 0:
                SetSoundEffect_Open();
                break;
            case 1:
                SetSountEffect_Close();
                break;
        }
    }

    private void InitSoundEffect()
    {
        // Mirrors InitMusiceSet for sound effects, including the backup into SFXVolumeClose when
        // the flag is 0 and the pass-through for other values.
        switch (PlayerPreferenceData.SystemSoundEffect)
        {
            case 1:
                SetSelectTrue(m_SoundEffect_Open);
                GameManager.gameManager.GameSettingManager.SetSoundEffect_Open();
                m_SFXMusicVolume.value = PlayerPreferenceData.SFXVolume;
                break;
            case 0:
                SetSelectFalse(m_SoundEffect_Open);
                GameManager.gameManager.GameSettingManager.SetSountEffect_Close();
                float value = PlayerPreferenceData.SFXVolume > 0 ? PlayerPreferenceData.SFXVolume : PlayerPreferenceData.SFXVolumeClose;
                PlayerPreferenceData.SFXVolume = 0;
                m_SFXMusicVolume.value = PlayerPreferenceData.SFXVolume;
                PlayerPreferenceData.SFXVolumeClose = value;
                break;
        }
       
    }

    public void OnChangeVolume_SFX()
    {
        // As in the BGM handler, SFXVolume and the sound manager volume follow the slider, also
        // when it reaches 0.
        if (m_SFXMusicVolume.value <= 0)
        {
            PlayerPreferenceData.SystemSoundEffect = 0;
            PlayerPreferenceData.SFXVolumeClose = 0;
            SetSelectFalse(m_SoundEffect_Open);
        }
        else
        {
            // Moving the slider above zero marks effects on and re-enables SFX in the sound
            // manager.
            PlayerPreferenceData.SystemSoundEffect = 1;
            SetSelectTrue(m_SoundEffect_Open);

            if (!GameManager.gameManager.SoundManager.EnableSFX)
            {
                GameManager.gameManager.SoundManager.EnableSFX = true;
            }
        }
        PlayerPreferenceData.SFXVolume = m_SFXMusicVolume.value;
        GameManager.gameManager.SoundManager.OnChangeVolume_SFX(m_SFXMusicVolume.value);
    }

    public void SetSoundEffect_Open()
    {
        SetSelectTrue(m_SoundEffect_Open);
        GameManager.gameManager.GameSettingManager.SetSoundEffect_Open();

        // As with music, a saved backup wins, and a zero level becomes 0.01 so an opened slider is
        // never empty.
        if (PlayerPreferenceData.SFXVolumeClose > 0)
        {
            PlayerPreferenceData.SFXVolume = PlayerPreferenceData.SFXVolumeClose;
        }
        if (PlayerPreferenceData.SFXVolume == 0)
        {
            PlayerPreferenceData.SFXVolume = 0.01f;
        }

        m_SFXMusicVolume.value = PlayerPreferenceData.SFXVolume;


    }

    public void SetSountEffect_Close()
    {
        SetSelectFalse(m_SoundEffect_Open);
        GameManager.gameManager.GameSettingManager.SetSountEffect_Close();

        // Saves the level before zeroing it, so that SetSoundEffect_Open can bring it back.
        float value = PlayerPreferenceData.SFXVolume;
        PlayerPreferenceData.SFXVolume = 0;
        m_SFXMusicVolume.value = PlayerPreferenceData.SFXVolume;

        PlayerPreferenceData.SFXVolumeClose = value;
    }

    //----------------------队伍相关设置-------------------------
    private void InitTeamSetting()
    {
        // The checkmark and GameSettingManager get the same stored value for each of the two team
        // options.
        if (PlayerPreferenceData.AutoAcceptTeamInvite)
        {
            SetSelectTrue(m_TeamInvite);
            GameManager.gameManager.GameSettingManager.SetTeamInvite(true);
        }
        else
        {
            SetSelectFalse(m_TeamInvite);
            GameManager.gameManager.GameSettingManager.SetTeamInvite(false);
        }
        if (PlayerPreferenceData.AutoAcceptTeamApplicant)
        {
            SetSelectTrue(m_TeamApplicant);
            GameManager.gameManager.GameSettingManager.SetTeamApplicant(true);
        }
        else
        {
            SetSelectFalse(m_TeamApplicant);
            GameManager.gameManager.GameSettingManager.SetTeamApplicant(false);
        }
    }

    public void SetTeamInvite()
    {
        // The invite toggle plays a sound effect first; the applicant toggle plays none.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);

        // The next click flips back only if AutoAcceptTeamInvite reflects the value last passed to
        // SetTeamInvite.
        if (PlayerPreferenceData.AutoAcceptTeamInvite)
        {
            SetSelectFalse(m_TeamInvite);
            GameManager.gameManager.GameSettingManager.SetTeamInvite(false);
        }
        else
        {
            SetSelectTrue(m_TeamInvite);
            GameManager.gameManager.GameSettingManager.SetTeamInvite(true);
        }
    }
    public void SetTeamApplicant()
    {
        // Same toggle pattern as invites, reading AutoAcceptTeamApplicant.
        if (PlayerPreferenceData.AutoAcceptTeamApplicant)
        {
            SetSelectFalse(m_TeamApplicant);
            GameManager.gameManager.GameSettingManager.SetTeamApplicant(false);
        }
        else
        {
            SetSelectTrue(m_TeamApplicant);
            GameManager.gameManager.GameSettingManager.SetTeamApplicant(true);
        }
    }
    private void ResetTeamShip()
    {
        // Turns both team options off whatever their current state.
        SetSelectFalse(m_TeamInvite);
        GameManager.gameManager.GameSettingManager.SetTeamInvite(false);

        SetSelectFalse(m_TeamApplicant);
        GameManager.gameManager.GameSettingManager.SetTeamApplicant(false);
    }
    //-------------------------摇杆设置---------------------------
    private void InitJoyStick()
    {
        // Show and Hide act as a pair in which exactly one is checked. Stored values other than 0
        // or 1 leave both checkmarks unchanged.
        switch (PlayerPreferenceData.JoyStickSet)
        {
            case 0:
                SetSelectTrue(m_JoyStickSet_Hide);
                SetSelectFalse(m_JoyStickSet_Show);
                GameManager.gameManager.GameSettingManager.SetJoyStick_Hide();
                break;
            case 1:
                SetSelectTrue(m_JoyStickSet_Show);
                SetSelectFalse(m_JoyStickSet_Hide);
                GameManager.gameManager.GameSettingManager.SetJoyStick_Show();
                break;
        }
    }

    public void SetJoyStick_Show()
    {
        // Sets both checkmarks explicitly, so the pair stays exclusive even when Show is clicked
        // again.
        SetSelectTrue(m_JoyStickSet_Show);
        SetSelectFalse(m_JoyStickSet_Hide);
        GameManager.gameManager.GameSettingManager.SetJoyStick_Show();
    }

    public void SetJoyStick_Hide()
    {
        SetSelectTrue(m_JoyStickSet_Hide);
        SetSelectFalse(m_JoyStickSet_Show);
        GameManager.gameManager.GameSettingManager.SetJoyStick_Hide();
    }
    //---------------------------名字设置------------------------
    private void InitNameBoardSet()
    {
        // Bits 0 to 4 of the mask map to self, team, monster, guild and all. Example: 11 (binary
        // 01011) checks self, team and guild and clears monster and all. Only checkmarks are
        // updated here; GameSettingManager is not called.
        int nameset = PlayerPreferenceData.NameBoardSet;
        if(BitOperator.GetBitFlag(nameset, 0))
        {
            SetSelectTrue(m_NameBoard_Self);
        }
        else
        {
            SetSelectFalse(m_NameBoard_Self);
        }

        if (BitOperator.GetBitFlag(nameset, 1))
        {
            SetSelectTrue(m_NameBoard_Team);
        }
        else
        {
            SetSelectFalse(m_NameBoard_Team);
        }

        if (BitOperator.GetBitFlag(nameset, 2))
        {
            SetSelectTrue(m_NameBoard_Monster);
        }
        else
        {
            SetSelectFalse(m_NameBoard_Monster);
        }

        if (BitOperator.GetBitFlag(nameset, 3))
        {
            SetSelectTrue(m_NameBoard_Guild);
        }
        else
        {
            SetSelectFalse(m_NameBoard_Guild);
        }

        if (BitOperator.GetBitFlag(nameset, 4))
        {
            SetSelectTrue(m_NameBoard_All);
        }
        else
        {
            SetSelectFalse(m_NameBoard_All);
        }

    }
    //检测所有按键是否开启犹判断是否开启全体按键
    private void CheckNameBoard()
    {
        // The "all" entry (bit 4) is turned on only when bits 0 to 3 are all set. The first
        // missing bit clears "all" in both the checkmark and the manager, then returns. Example:
        // 15 turns "all" on, while 13 (bit 1 missing) stops at the second test.
        bool isOpen = false;
        int nameset = PlayerPreferenceData.NameBoardSet;
        if (BitOperator.GetBitFlag(nameset, 0))
        {
            isOpen = true;
        }
        else
        {
            isOpen = false;
            SetSelectFalse(m_NameBoard_All);
            GameManager.gameManager.GameSettingManager.SetNameBoardSet(4, false);
            return;
        }

        if (BitOperator.GetBitFlag(nameset, 1))
        {
            isOpen = true;
        }
        else
        {
            isOpen = false;
            SetSelectFalse(m_NameBoard_All);
            GameManager.gameManager.GameSettingManager.SetNameBoardSet(4, false);
            return;
        }
        if (BitOperator.GetBitFlag(nameset, 2))
        {
            isOpen = true;
        }
        else
        {
            isOpen = false;
            SetSelectFalse(m_NameBoard_All);
            GameManager.gameManager.GameSettingManager.SetNameBoardSet(4, false);
            return;
        }

        if (BitOperator.GetBitFlag(nameset, 3))
        {
            isOpen = true;
        }
        else
        {
            isOpen = false;
            SetSelectFalse(m_NameBoard_All);
            GameManager.gameManager.GameSettingManager.SetNameBoardSet(4, false);
            return;
        }
        // When control reaches this point, isOpen is always true, since every earlier miss
        // returns.
        if (isOpen)
        {
            SetSelectTrue(m_NameBoard_All);
            GameManager.gameManager.GameSettingManager.SetNameBoardSet(4, true);
        }
    }

    //--------------------------------------勾选相关-------------------------------------------------------
    private void SetSelectFalse(GameObject vObj)
    {
        // Each widget needs at least one child, because child 0 is its checkmark. The activeSelf
        // test skips redundant SetActive calls.
        GameObject goHide = vObj.transform.GetChild(0).gameObject;
        if (goHide.activeSelf)
        {
            goHide.SetActive(false);
        }
    }

    private void SetSelectTrue(GameObject vObj)
    {
        // Same child-0 rule as SetSelectFalse, with the opposite state.
        GameObject goHide = vObj.transform.GetChild(0).gameObject;
        if (!goHide.activeSelf)
        {
            goHide.SetActive(true);
        }
    }
    //--------------------------------退出副本--------------------------------
    public  void FleeBtnOnClick()
    {
        // While the player is in a team, only a tip is shown: no sound and no confirmation box.
        if (ObjManager.Instance.MainPlayer.IsInTeamShip())
        {
            MessageTipManager.ShowTips(60007);

            return;
        }
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);

        // ConfigTransform is not called here; it is passed to the box as its callback.
        MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{60006}"), StrDictionary.GetSimpleString(1662261), ConfigTransform);
    }

    private void ConfigTransform()
    {
        // The message is sent with no fields set, so its type alone carries the request.
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_FleeBugPostition vMsg = new  GC_DispatchEventList.GC_SearchFriend_Ret.CG_FleeBugPostition();
        NetworkSystem.Instance.SendMessage(vMsg);
    }

    public void DefalutBtnOnClick()
    {
        // Music and effects reopen at their backup levels, so "default" restores earlier volumes
        // rather than fixed ones. Team options go off and the joystick is shown, while name-board
        // settings are not touched.
        SetMusic_Open();
        SetSoundEffect_Open();
        ResetTeamShip();
        SetJoyStick_Show();
    }
    /////////////////////binding////////////////////////////
    private GameObject m_Music_Open;
    /// <summary>
    /// Slider value is the volume level, where 0 means off. Stored changes go through
    /// OnChaneVolume_BGM.
    /// </summary>
    private UISlider m_BGMMusicVolume;
    private GameObject m_SoundEffect_Open;
    private UISlider m_SFXMusicVolume;
    private GameObject m_TeamInvite;
    private GameObject m_TeamApplicant;
    private GameObject m_JoyStickSet_Show;
    private GameObject m_JoyStickSet_Hide;
    private GameObject m_NameBoard_Self;
    private GameObject m_NameBoard_Team;
    private GameObject m_NameBoard_Monster;
    private GameObject m_NameBoard_Guild;
    /// <summary>
    /// This checkmark mirrors bit 4 of NameBoardSet.
    /// </summary>
    private GameObject m_NameBoard_All;
    private GameObject m_DefaultBtn;
}

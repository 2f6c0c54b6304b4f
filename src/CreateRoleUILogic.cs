/*
 * Drives the character-creation screen: choosing one of four class buttons, generating a random
 * name, toggling the blood-awaken look and sending the create request to the server. Awake runs
 * InitAttr to find the scene objects and wire the click handlers, and the owner must call
 * InitScript before any handler runs, because nearly every path calls into m_SelectRoleUILogic.
 * SetCreatePlayer opens the panel: the first time it runs FirstInit, and after that it picks a
 * random class and replays the entry tweens. Shared state is kept in CurIndex (the button slot)
 * and CurCreatePlayerId (the id parsed from that button's name), and every sound, background and
 * name call reads these two fields. The Tab_RoleName table supplies the name parts, and row 0 of
 * that table holds the count for each kind of part.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Shark;

// 创建角色UI
public class CreateRoleUILogic : ComponentBase
{
    public SelectRoleUILogic m_SelectRoleUILogic;

    public GameObject[] m_LeftBtnList; // 左边门派按钮
    public GameObject[] m_RoleDesc; // 右边门派描述按钮
    public GameObject[] m_RoleEffectPrefab; // 完美模式的角色特效

    public UIToggle m_InsetSymbol; // 是否添加符号
    public UIInput m_NameInput; // 角色名输入框
    /// <summary>
    /// Set by FirstInit. Until it is true, SetCreatePlayer runs the full first-time setup instead
    /// of only re-randomising the class.
    /// </summary>
    bool IsInit = false; // 是否已经初始化
    public GameObject Left;
    public TweenPosition LeftBottomTween;
    public TweenPosition RightTween;
    public Font m_NameFont;

    /// <summary>
    /// Holds the numeric name of the selected left button and is used as the Tab_CreatePlayer key.
    /// It is -1 until the first click.
    /// </summary>
    int CurCreatePlayerId; // 当前创角门派ID
    private int CurIndex;
    bool m_IsInsetSymbol;

    /// <summary>
    /// Earliest Time.time at which either blood-awaken toggle reacts again. The two handlers share
    /// this value, so one click blocks both of them for 0.5 s.
    /// </summary>
    private float m_ClickTime;

    public bool isInitCharModel = false;
    public override void Awake()
    {
        isInitCharModel = false;
        InitAttr();
    }

    /// <summary>
    /// Only the first call stores the script. Later calls return early, so the first owner that is
    /// passed in stays in place.
    /// </summary>
    public void InitScript(SelectRoleUILogic script)
    {
        if (isInitCharModel)
        {
            return;
        }

        isInitCharModel = true;
        m_SelectRoleUILogic = script;
    }

    /// <summary>
    /// Runs once. It adds each class effect under its description panel, picks the starting class,
    /// wires the highlight and name through OnRoleBtnClick, and then turns the symbol toggle on.
    /// </summary>
    public void FirstInit()
    {
        ixlavo.hotfix.GameStatics.DeviceActivationMonitor(500);
        for (int i = 0; i < m_RoleDesc.Length; ++i)
        {
            // Effect prefab i is added under the "MenPai" child of description i, so both arrays
            // must use the same order and have the same length.
            GameObject.Instantiate(m_RoleEffectPrefab[i], m_RoleDesc[i].transform.Find("MenPai") as Transform);
        }

        // A stored id of 3 gives index 2. A stored value of 0 or -1 gives a negative index, so a
        // random class is used instead.
        int nDefaultIndex = GameManager.gameManager.PlayerDataPool.CreatePlayerRandomId - 1;
        if(nDefaultIndex < 0)
        {
            nDefaultIndex = GetRandomIndex();
        }

        CurIndex = nDefaultIndex;
        Init();
        // The id is reset before the click below so that StopPreSound looks up -1 and not an id
        // left over from an earlier session.
        CurCreatePlayerId = -1;
        GameManager.gameManager.PreLoadMgr.ResetPreloadCharSelect();
        OnRoleBtnClick(m_LeftBtnList[CurIndex]);
        IsInit = true;

        //默认嵌套谐音
        m_InsetSymbol.value = true;
        // The stored id is consumed here, so it only affects the first time the screen opens.
        GameManager.gameManager.PlayerDataPool.CreatePlayerRandomId = -1;
    }

    /// <summary>
    /// Only drops the references. It does not remove the listeners that InitAttr registered.
    /// </summary>
    public override void Dispose()
    {
        m_SelectRoleUILogic = null;
        m_LeftBtnList = null;
        m_RoleDesc = null;
        m_RoleEffectPrefab = null;
        m_InsetSymbol = null;
        m_NameInput = null;
        Left = null;
        LeftBottomTween = null;
        RightTween = null;
        m_NameFont = null;
    }

    /// <summary>
    /// Looks up fixed hierarchy paths under rootTransform. A renamed node makes Find return null,
    /// and the .gameObject or GetComponent access that follows would then fail. The left buttons'
    /// leaf nodes are named "1" to "4" because OnRoleBtnClick parses the name as an id.
    /// </summary>
    private void InitAttr()
    {
        AttributeList Attr = rootObj.GetComponent<AttributeList>();

        m_LeftBtnList = new GameObject[4];
        m_LeftBtnList[0] = rootTransform.Find("Create/Left/AnchorLeft/LeftBtn0/1").gameObject;
        UIEventListener.Get(m_LeftBtnList[0]).onClick = OnRoleBtnClick;
        m_LeftBtnList[1] = rootTransform.Find("Create/Left/AnchorLeft/LeftBtn1/2").gameObject;
        UIEventListener.Get(m_LeftBtnList[1]).onClick = OnRoleBtnClick;
        m_LeftBtnList[2] = rootTransform.Find("Create/Left/AnchorLeft/LeftBtn2/3").gameObject;
        UIEventListener.Get(m_LeftBtnList[2]).onClick = OnRoleBtnClick;
        m_LeftBtnList[3] = rootTransform.Find("Create/Left/AnchorLeft/LeftBtn3/4").gameObject;
        UIEventListener.Get(m_LeftBtnList[3]).onClick = OnRoleBtnClick;


        m_RoleDesc = new GameObject[4];
        m_RoleDesc[0] = rootTransform.Find("Create/AnchorTopRight/Tween/Role_01").gameObject;
        m_RoleDesc[1] = rootTransform.Find("Create/AnchorTopRight/Tween/Role_02").gameObject;
        m_RoleDesc[2] = rootTransform.Find("Create/AnchorTopRight/Tween/Role_03").gameObject;
        m_RoleDesc[3] = rootTransform.Find("Create/AnchorTopRight/Tween/Role_04").gameObject;

        m_RoleEffectPrefab = new GameObject[4];
        // The first four entries of AttributeList.m_lstGameObj must be the class effects, in the
        // same order as m_RoleDesc.
        m_RoleEffectPrefab[0] = Attr.m_lstGameObj[0];
        m_RoleEffectPrefab[1] = Attr.m_lstGameObj[1];
        m_RoleEffectPrefab[2] = Attr.m_lstGameObj[2];
        m_RoleEffectPrefab[3] = Attr.m_lstGameObj[3];

        m_InsetSymbol = rootTransform.Find("Create/AnchorRightBottom/Tween/Name/Choice").GetComponent<UIToggle>();
        // 移除了自动生成的Event
        m_InsetSymbol.onChange.Clear();
        EventDelegate.Add(m_InsetSymbol.onChange, OnInsetSymbolBtnClick);

        m_NameInput = rootTransform.Find("Create/AnchorRightBottom/Tween/Name/NameBg").GetComponent<UIInput>();
        IsInit = false;
        // The first OnInsetSymbolBtnClick call after setup plays no UI sound. The flag is declared
        // at the bottom of the class.
        IsFirst = true;

        Left = rootTransform.Find("Create/Left/AnchorLeft").gameObject;
        LeftBottomTween = rootTransform.Find("Create/AnchorRightBottom/Tween").GetComponent<TweenPosition>();
        RightTween = rootTransform.Find("Create/AnchorTopRight/Tween").GetComponent<TweenPosition>();

        m_NameFont = Attr.m_lstFont[0];

        EventDelegate.Add(Attr.m_lstUIButton[0].onClick, OnCreateRoleBtnClick);
        EventDelegate.Add(Attr.m_lstUIButton[1].onClick, OnRoleNameButtonClick);

        // Index i runs 2, 4, 6, 8, which gives four pairs of m_lstUIButton: each even entry is a
        // blood-awaken button and the odd entry after it is a normal button. The list therefore
        // needs at least ten entries.
        for (int i = 2; i < 10; i += 2)
        {
            UIEventListener.Get(Attr.m_lstUIButton[i].gameObject).onClick = OnBloodAwakenBtnClick;
            UIEventListener.Get(Attr.m_lstUIButton[i + 1].gameObject).onClick = OnNormalBtnClick;
        }
    }

    /// <summary>
    /// Shows the root object before doing anything else. On reopening, the previous class is
    /// discarded and a random one is clicked, which also regenerates the name.
    /// </summary>
    public void SetCreatePlayer()
    {
        rootObj.SetActive(true);
        if (!IsInit)
        {
            FirstInit();
            return;
        }
        CurIndex = GetRandomIndex();
        OnRoleBtnClick(m_LeftBtnList[CurIndex]);
        ResetTween();
    }

    #region 随机门派
    /// <summary>
    /// Scales the range up a million times and divides back down. With 4 buttons, a draw of
    /// 2,750,000 becomes 2750000 / 1000000 = 2. The clamp keeps the result between 0 and Length.
    /// </summary>
    int GetRandomIndex()
    {
        //所有门派随机
        int nIndex = RandomHelper.Instance.Range(0, m_LeftBtnList.Length * 1000000) / 1000000;
        nIndex = Mathf.Max(0, Mathf.Min(nIndex, m_LeftBtnList.Length));
        return nIndex;
    }

    /// <summary>
    /// Maps a class id back to its button slot by parsing each button name. Names that are not
    /// numbers are skipped, and an id that matches no button returns slot 0.
    /// </summary>
    int GetIndexById(int nIndex)
    {
        int nId = -1;
        for (int i = 0; i < m_LeftBtnList.Length; ++i)
        {
            if (int.TryParse(m_LeftBtnList[i].name, out nId))
            {
                if (nId == nIndex)
                {
                    return i;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// 初始化下脚本
    /// </summary>
    /// <returns></returns>
    bool Init()
    {
        // Walks the Tab_CreatePlayer rows in dictionary order. A row is handled only when the
        // counter j equals CurIndex: that row is preloaded, its key is written into the name of
        // button j, and it is drawn as the background. The counter moves forward only on such a
        // match.
        int j = 0;
        Dictionary<int, Tab_CreatePlayer>.Enumerator _enumerator = DataInstance<Tab_CreatePlayer>.Instance.GetData().GetEnumerator();
        while (_enumerator.MoveNext())
        {
            if (j == CurIndex)
            {
                GameManager.gameManager.PreLoadMgr.PreloadCharSelect(_enumerator.Current.Key);
                m_LeftBtnList[j].transform.name = _enumerator.Current.Key.ToString();
                m_SelectRoleUILogic.SetRoleBackground(j, _enumerator.Current.Key, null, j == CurIndex, false);
                ++j;
            }
        }
        // The dictionary enumerator is a struct, so Dispose is called explicitly after the manual
        // MoveNext loop.
        _enumerator.Dispose();

        return true;
    }

    /// <summary>
    /// 按钮点击
    /// </summary>
    /// <param name="go"></param>
    public void OnRoleBtnClick(GameObject go)
    {
        // 切换职业时流血觉醒状态初始化为false，对应的界面切换为白天状态
        m_SelectRoleUILogic.IsBloodAwaken = false;
        int nId = -1;
        // The button's GameObject name is its class id. A button whose name is not a number is
        // ignored, and the blood-awaken flag above stays cleared.
        if (!int.TryParse(go.name, out nId))
        {
            return;
        }


        // Must run before CurCreatePlayerId changes, because StopPreSound uses the current id to
        // find the sound that is still playing.
        StopPreSound();
        CurCreatePlayerId = nId;
        for (int i = 0; i < m_LeftBtnList.Length; ++i)
        {
            // Compares by reference to find the clicked slot. If go is not one of m_LeftBtnList,
            // CurIndex keeps its previous value.
            if (m_LeftBtnList[i].Equals(go))
            {
                CurIndex = i;
                break;
            }
        }

        // The old name is cleared before the table lookup, so an unknown id still leaves the input
        // empty. OnRoleNameBtnClick at the end fills it again.
        m_NameInput.value = "";

        Tab_CreatePlayer data = DataInstance<Tab_CreatePlayer>.Instance.GetDataById(CurCreatePlayerId);
        if (data == null)
        {
            return;
        }

        #region 播放职业声音
        // A SoundID of -1 means the class has no voice line. StopPreSound uses the same check.
        if (data.SoundID != -1)
        {
            GameManager.gameManager.SoundManager.PlaySoundEffect(data.SoundID, 1f);
        }

        #endregion

        ClearHeighLight();
        // 设置点击按钮反馈
        SetHeighLight(go);

        // The final false argument selects the normal look, which matches IsBloodAwaken having
        // been reset at the top of this method.
        m_SelectRoleUILogic.SetRoleBackground(CurIndex, CurCreatePlayerId, null, true, false);

        // 修改角色
        UpdateRoleChara(CurIndex);

        OnRoleNameBtnClick();
    }

    /// <summary>
    /// Does nothing when the current id has no table row, for example when the id is still -1 from
    /// FirstInit.
    /// </summary>
    public void StopPreSound()
    {
        Tab_CreatePlayer data = DataInstance<Tab_CreatePlayer>.Instance.GetDataById(CurCreatePlayerId);
        if (data != null && data.SoundID != -1)
        {
            GameManager.gameManager.SoundManager.StopSoundEffect(data.SoundID);
        }
    }
    /// <summary>
    /// Stores the toggle state and then generates a new name at once, so the symbol setting takes
    /// effect immediately.
    /// </summary>
    public void OnInsetSymbolBtnClick()
    {
        if (!IsFirst)
        {
            GameManager.ChangeUIPanelSoundEffect();
        }
        m_IsInsetSymbol = m_InsetSymbol.value;
        OnRoleNameBtnClick();
        IsFirst = false;
    }

    // 获取Mac地址
    public static string GetMacAddress()
    {
        return GameManager.gameManager.MacAddr;
    }
    /// <summary>
    ///  "创建"按钮点击, 名字为空时随机生成，校验名字后向服务器发送创建角色请求
    /// </summary>
    public void OnCreateRoleBtnClick()
    {
        // The lock is set at the end of a successful send, so repeated clicks cannot send a second
        // request.
        if (SelectRoleUILogic.ButtonLocked) return;

        if (string.IsNullOrEmpty(m_NameInput.value))
        {
            // An empty input is filled with a generated name, and that name is what gets validated
            // and sent.
            OnRoleNameBtnClick();
        }

        string name = m_NameInput.value; 
        int tempint = 0;
        // A name that int.TryParse accepts, such as "123", is rejected with tip 2460.
        if (int.TryParse(name, out tempint))
        {
            MessageTipManager.ShowTips(2460);
            return;
        }
        bool bIsCanUse = true;

        // Glyphs are requested first so that GetCharacterInfo can report on every character. A
        // character whose bounds come back as exactly -1..1 on both axes makes the name unusable,
        // unless it is an ASCII space or the ideographic space U+3000.
        m_NameFont.RequestCharactersInTexture(name);
        CharacterInfo info;
        char[] nameChars = name.ToCharArray();
        for (int i = 0; i < nameChars.Length; ++i)
        {
            m_NameFont.GetCharacterInfo(nameChars[i], out info);
            if(info.maxX == 1 && info.maxY == 1 && info.minX == -1 && info.minY == -1 && nameChars[i] != ' ' && nameChars[i] != (char)0x3000)
            {
                bIsCanUse = false;
                break;
            }
        }
        if (!bIsCanUse)
        {
            MessageTipManager.ShowTips(11304);
            return;
        }

        // The character check above and UITool.CanUseName both lead to tip 11304, so the player
        // sees the same message for either rejection.
        if (false == UITool.CanUseName(name))
        {
            MessageTipManager.ShowTips(11304);
            return;
        }

        // 向服务器发送数据
        CG_CreateChar _msg = new CG_CreateChar();
        _msg.CreateId = CurCreatePlayerId;
        _msg.CharName = name;
        _msg.platformId = ChanConnector.GetPlatformEnName();
        _msg.platformName = ChanConnector.GetPlatformCnName();
        _msg.channelId = ChanConnector.GetChannelId();
        _msg.channelName = ChanConnector.GetChannelName();

        // Each platform branch below replaces these SystemInfo values with fixed codes: Android
        // gives "3", iOS gives "4" and everything else gives "5".
        _msg.deviceId = SystemInfo.deviceUniqueIdentifier;
        _msg.deviceName = SystemInfo.deviceModel;

        _msg.MacAddress = GetMacAddress();
        if (Application.platform == RuntimePlatform.Android)
        {
            _msg.deviceId = "3";
            _msg.deviceName = "android device";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _msg.deviceId = "4";
            _msg.deviceName = "iOS device";
        }
        else
        {
            _msg.deviceId = "5";
            _msg.deviceName = "other device";
        }

        NetworkSystem.Instance.SendMessage(_msg);

        // 重置登录列表拉取时间
        PlayerPreferenceData.LastDateRequestCharList = 0;
        // The request has already been sent, so a missing row or a failed lookup below only skips
        // the local class and model setup. It also skips the button lock and the sound stop at the
        // end.
        Tab_CreatePlayer _Data = DataInstance<Tab_CreatePlayer>.Instance.GetDataById(CurCreatePlayerId);
        if (_Data == null)
        {
            UnityEngine.Debug.LogError("Data null");
            return;
        }

        GameManager.Instance.PlayerDataPool.AttrData.MenPai = _Data.MenPai;

        // Derives the vehicle row from the class value: a MenPai of 23 gives 23 / 10 + 5 = 7 with
        // integer division.
        Tab_Vehicle tabVehicle = DataInstance<Tab_Vehicle>.Instance.GetDataById(_Data.MenPai / 10 + 5);
        if(tabVehicle == null)
        {
            UnityEngine.Debug.LogError("Vehicle null");
            return;
        }

        Tab_RoleBaseAttr roleBaseAttr = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(tabVehicle.RoleBaseId);
        if (roleBaseAttr == null)
        {
            UnityEngine.Debug.LogError("RoleBase null");
            return;
        }
        Tab_CharModel charModel = DataInstance<Tab_CharModel>.Instance.GetDataById(roleBaseAttr.CharModelID);
        if (charModel == null)
        {
            // A missing model is only logged here. Unlike the lookups above it does not return, so
            // the lock still runs and only the preload is skipped.
            UnityEngine.Debug.LogError("CharModel null");
        }

        if (GameManager.gameManager.ABManager.MIsAbMob && charModel != null)
        {
            // On the asset-bundle path, the class model is queued for loading under Prefab/Model/.
            // The meaning of the second argument, 30, is defined in PreloadRsTask.
            PreloadRsTask _preloadRsTask = new PreloadRsTask().CreateOne("Prefab/Model/" + charModel.ResPath, 30);
            GameManager.gameManager.ABManager.AddLoadTask(_preloadRsTask);
        }
        SelectRoleUILogic.LockButton();
        StopPreSound();
    }

    /// <summary>
    /// "名字"按钮点击 
    /// </summary>
    public void OnRoleNameBtnClick()
    {
        // Checks up to 100 names in the loop. If all 100 are refused, the 101st generated name
        // goes into the input without being checked.
        string name = RandomName();

        for (int i = 0; i < 100; ++i)
        {
            if (true == UITool.CanUseName(name))
            {
                break;
            }
            name = RandomName();
        }
        m_NameInput.value = name;
    }

    /// <summary>
    /// "名字"按钮点击 UI交互回调
    /// </summary>
    public void OnRoleNameButtonClick()
    {
        GameManager.ChangeUIPanelSoundEffect();
        OnRoleNameBtnClick();
    }

    /// <summary>
    /// 红瞳瞬回
    /// </summary>
    public void OnBloodAwakenBtnClick(GameObject go)
    {
        // This button sits two levels below the class container, while the normal button sits one
        // level below it. Both handlers climb to the same container to switch its Blood and
        // UnBlood children.
        go = go.transform.parent.parent.gameObject;
        // Clicks within 0.5 s of the last switch are ignored, and so is a click that would not
        // change the state.
        if (Time.time < m_ClickTime)
        {
            return;
        }
        if (m_SelectRoleUILogic.IsBloodAwaken)
        {
            return;
        }
        m_SelectRoleUILogic.SetRoleBackground(CurIndex, CurCreatePlayerId, null, true, true);
        m_SelectRoleUILogic.IsBloodAwaken = true;
        m_ClickTime = Time.time + 0.5f;

        // Switching to the awakened look stops the class voice line. The normal handler leaves any
        // playing sound alone.
        StopPreSound();

        Transform obj = go.transform.Find("Blood");
        if (obj != null)
        {
            obj.gameObject.SetActive(false);
        }

        obj = go.transform.Find("UnBlood");
        if (obj != null)
        {
            obj.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 红瞳普通
    /// </summary>
    public void OnNormalBtnClick(GameObject go)
    {
        go = go.transform.parent.gameObject;
        if (Time.time < m_ClickTime)
        {
            return;
        }
        if (!m_SelectRoleUILogic.IsBloodAwaken)
        {
            return;
        }
        m_SelectRoleUILogic.SetRoleBackground(CurIndex, CurCreatePlayerId, null, true, false);
        m_SelectRoleUILogic.IsBloodAwaken = false;
        m_ClickTime = Time.time + 0.5f;

        Transform obj = go.transform.Find("Blood");
        if (obj != null)
        {
            obj.gameObject.SetActive(true);
        }

        obj = go.transform.Find("UnBlood");
        if (obj != null)
        {
            obj.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 清除门派选中高亮效果
    /// </summary>
    private void ClearHeighLight()
    {
        // Resets all four buttons to the unselected look: enabled, HeighLight and both blood
        // markers hidden, and the MenPai icon shown. SetHeighLight then marks one button.
        Transform heighLight = null;
        UIButton uibtn = null;
        for (int i = 0; i < m_LeftBtnList.Length; ++i)
        {
            Transform btnTran = m_LeftBtnList[i].transform;

            uibtn = btnTran.GetComponent<UIButton>();
            if (uibtn != null)
            {
                uibtn.isEnabled = true;
            }

            heighLight = btnTran.Find("HeighLight");
            if (heighLight != null)
            {
                heighLight.gameObject.SetActive(false);
            }

            heighLight = btnTran.Find("MenPai");
            if (heighLight != null)
            {
                heighLight.gameObject.SetActive(true);
            }

            heighLight = btnTran.Find("Blood");
            if (heighLight != null)
            {
                heighLight.gameObject.SetActive(false);
            }

            heighLight = btnTran.Find("UnBlood");
            if (heighLight != null)
            {
                heighLight.gameObject.SetActive(false);
            }
        }// for
    }

    /// <summary>
    /// 设置门派按钮为点击反馈
    /// </summary>
    private void SetHeighLight(GameObject go)
    {
        UIButton uibtn = go.GetComponent<UIButton>();
        if(uibtn != null)
        {
            // Disabling the selected button stops it from being clicked again while it is active.
            uibtn.isEnabled = false; 
        }

        Transform heighLight = go.transform.Find("HeighLight");
        if (heighLight != null)
        {
            heighLight.gameObject.SetActive(true);
        }

        heighLight = go.transform.Find("MenPai");
        if (heighLight != null)
        {
            heighLight.gameObject.SetActive(false);
        }

        heighLight = go.transform.Find("Blood");
        if (heighLight != null)
        {
            heighLight.gameObject.SetActive(true);
            
            TweenAlpha tweenAlpha = heighLight.GetComponent<TweenAlpha>();
            if(tweenAlpha != null)
            {
                // PlayForward followed by ResetToBeginning restarts the tween from its first
                // frame, so the marker animates every time a class is selected.
                tweenAlpha.PlayForward();
                tweenAlpha.ResetToBeginning();
            }

            TweenPosition tweenPos = heighLight.GetComponent<TweenPosition>();
            if (tweenPos != null)
            {
                tweenPos.PlayForward();
                tweenPos.ResetToBeginning();
            }
        }

        heighLight = go.transform.Find("UnBlood");
        if (heighLight != null)
        {
            heighLight.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 更换角色显示
    /// </summary>
    /// <param name="nIndex"></param>
    private void UpdateRoleChara(int nIndex)
    {
        // Shows only the description panel at nIndex. An index outside 0..3 hides all of them.
        for (int i = 0; i < m_RoleDesc.Length; ++i)
        {
            m_RoleDesc[i].SetActive(i == nIndex);
        }
    }

    /// <summary>
    /// 随机姓氏
    /// </summary>
    /// <returns></returns>
    private string RandomSurnname()
    {
        string randomSurnname = "";

        // Row 0 holds the counts. With a SurnnameNum of 50, the integer overload of Range picks a
        // row from 0 to 49, and that row's Surnname is used. A missing row gives an empty string.
        Tab_RoleName _Data = DataInstance<Tab_RoleName>.Instance.GetDataById(0);
        if (_Data == null)
        {
            UnityEngine.Debug.LogError("The NO.0 Data in Table RoleName is null !");
            return randomSurnname;
        }

        int _nTotal = _Data.SurnnameNum;
        int _nIndex = UnityEngine.Random.Range(0, _nTotal);
        _Data = DataInstance<Tab_RoleName>.Instance.GetDataById(_nIndex);

        if (_Data != null)
        {
            randomSurnname = _Data.Surnname;
        }

        return randomSurnname;
    }

    /// <summary>
    /// 随机男性姓名
    /// </summary>
    /// <returns></returns>
    private string RandomMaleName()
    {
        string randomname = "";

        // Works the same way as RandomSurnname, but uses MaleNameNum and the MaleName column.
        Tab_RoleName _Data = DataInstance<Tab_RoleName>.Instance.GetDataById(0);
        if (_Data == null)
        {
            UnityEngine.Debug.LogError("The NO.0 Data in Table RoleName is null !");
            return randomname;
        }

        int _nTotal = _Data.MaleNameNum;
        int _nIndex = UnityEngine.Random.Range(0, _nTotal);
        _Data = DataInstance<Tab_RoleName>.Instance.GetDataById(_nIndex);

        if (null != _Data)
        {
            randomname = _Data.MaleName;
        }

        return randomname;
    }

    /// <summary>
    /// 随机女性姓名
    /// </summary>
    /// <returns></returns>
    private string RandomFamaleName()
    {
        string randomname = "";
        // Works the same way as RandomSurnname, but uses FemaleNameNum and the FemaleName column.
        Tab_RoleName _Data = DataInstance<Tab_RoleName>.Instance.GetDataById(0);
        if (_Data == null)
        {
            UnityEngine.Debug.LogError("The NO.0 Data in Table RoleName is null !");
            return randomname;
        }

        int _nTotal = _Data.FemaleNameNum;
        int _nIndex = UnityEngine.Random.Range(0, _nTotal);
        _Data = DataInstance<Tab_RoleName>.Instance.GetDataById(_nIndex);

        if (_Data != null)
        {
            randomname = _Data.FemaleName;
        }

        return randomname;
    }

    /// <summary>
    /// 随机前嵌谐音
    /// 随机产生创建角色时名字前嵌的谐音
    /// </summary>
    /// <returns></returns>
    private string RandomPreSymbol()
    {
        string randomSymbol = "";
        // Works the same way as RandomSurnname, but uses PreSymbolNum and the PreSymbol column.
        Tab_RoleName _Data = DataInstance<Tab_RoleName>.Instance.GetDataById(0);
        if (_Data == null)
        {
            UnityEngine.Debug.LogError("The NO.0 Data in Table RoleName is null !");
            return randomSymbol;
        }

        int _nTotal = _Data.PreSymbolNum;
        int _nIndex = UnityEngine.Random.Range(0, _nTotal);
        _Data = DataInstance<Tab_RoleName>.Instance.GetDataById(_nIndex);

        if (_Data != null)
        {
            randomSymbol = _Data.PreSymbol;
        }

        return randomSymbol;
    }

    /// <summary>
    /// 随机中嵌谐音
    /// 随机产生创建角色时名字中嵌的谐音
    /// </summary>
    /// <returns></returns>
    private string RandomMidSymbol()
    {
        string randomSymbol = "";
        // Works the same way as RandomSurnname, but uses MidSymbolNum and the MidSymbol column.
        Tab_RoleName _Data = DataInstance<Tab_RoleName>.Instance.GetDataById(0);
        if (_Data == null)
        {
            UnityEngine.Debug.LogError("The NO.0 Data in Table RoleName is null !");
            return randomSymbol;
        }

        int _nTotal = _Data.MidSymbolNum;
        int _nIndex = UnityEngine.Random.Range(0, _nTotal);
        _Data = DataInstance<Tab_RoleName>.Instance.GetDataById(_nIndex);

        if (_Data != null)
        {
            randomSymbol = _Data.MidSymbol;
        }

        return randomSymbol;
    }

    /// <summary>
    /// 随机后嵌谐音
    /// 随机产生创建角色时名字后嵌的谐音
    /// </summary>
    /// <returns></returns>
    private string RandomPostSymbol()
    {
        string randomSymbol = "";
        // Works the same way as RandomSurnname, but uses PostSymbolNum and the PostSymbol column.
        Tab_RoleName _Data = DataInstance<Tab_RoleName>.Instance.GetDataById(0);
        if (_Data == null)
        {
            UnityEngine.Debug.LogError("The NO.0 Data in Table RoleName is null !");
            return randomSymbol;
        }

        int _nTotal = _Data.PostSymbolNum;
        int _nIndex = UnityEngine.Random.Range(0, _nTotal);
        _Data = DataInstance<Tab_RoleName>.Instance.GetDataById(_nIndex);

        if (_Data != null)
        {
            randomSymbol = _Data.PostSymbol;
        }

        return randomSymbol;
    }

    /// <summary>
    /// 随机姓名
    /// </summary>
    /// <returns></returns>
    private string RandomName()
    {
        // Builds the name as surname + given name, with one optional symbol placed before, between
        // or after them, following the toggle. A Sex value of 2 picks a female given name; any
        // other value, or an unknown class, picks a male one.
        string randomname = "";
        string surname, name, symbol; // 姓 名 谐音

        int isSymbol = -1; // 是否嵌入谐音 -1 不嵌入 0嵌入前 1嵌入中 2嵌入后
        surname = RandomSurnname();

        Tab_CreatePlayer _Data = DataInstance<Tab_CreatePlayer>.Instance.GetDataById(CurCreatePlayerId);
        if (_Data != null && _Data.Sex == 2)
        {
            name = RandomFamaleName();
        }
        else
        {
            name = RandomMaleName();
        }

        if (m_IsInsetSymbol)
        {
            // The integer Range excludes its upper bound, so isSymbol is 0, 1 or 2. For example,
            // case 1 produces surname + symbol + given name.
            isSymbol = UnityEngine.Random.Range(0, 3);        // 3个谐音 前中后

            switch (isSymbol)
            {
                case 0:
                    {
                        symbol = RandomPreSymbol();
                        randomname = symbol + surname + name;
                        break;
                    }
                case 1:
                    {
                        symbol = RandomMidSymbol();
                        randomname = surname + symbol + name;
                        break;
                    }
                case 2:
                    {
                        symbol = RandomPostSymbol();
                        randomname = surname + name + symbol;
                        break;
                    }
                default:
                    {
                        randomname = surname + name;
                        break;
                    }
            }
        }
        else
        {
            randomname = surname + name;
        }
        return randomname;
    }

    /// <summary>
    /// 每次出现界面后播放一次的动画
    /// </summary>
    private void ResetTween()
    {
        // Turning Left off and back on re-runs its children's enable handlers. The two tweens are
        // then restarted from their first frame.
        Left.SetActive(false);
        Left.SetActive(true);

        LeftBottomTween.PlayForward();
        LeftBottomTween.ResetToBeginning();

        RightTween.PlayForward();
        RightTween.ResetToBeginning();
    }

    #region 窗口背景设置
    /// <summary>
    /// Checked and cleared by OnInsetSymbolBtnClick, and set back to true by InitAttr.
    /// </summary>
    bool IsFirst = true;
    #endregion

}
#endregion

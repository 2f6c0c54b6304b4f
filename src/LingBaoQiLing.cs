/*
 * Shows one LingBao's prayer panel: its background and name sprites, level, combat power, up to
 * four attribute rows, and the prayer item cost, and sends a prayer request to the server. Awake
 * fills the arrays, binds controls, then listens for UI open and close so the panel's show and
 * success events are only hooked while the panel is open. The ShowLingBaoPanel event runs
 * InitShow, which records CurId and fills the panel from the player's LingBao data and the config
 * tables. The ShowLingBaoSuccess event repaints the panel the same way and also plays the upgrade
 * effects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Games.Item;
using Shark;
using Games.Events;
using Games.LogicObj;

//灵宝祈灵
public class LingBaoQiLing : ComponentBase
{
    UIItemCtrl m_ItemCtrl;            //道具
    GameObject m_QiLingGo;            //祈灵界面
    GameObject m_MaxLevelSprite;      //进阶图片
    GameObject m_EffectParent;        //UI特效
    GameObject m_FakeObjEffectParent; //灵宝特效

    /// <summary>
    /// One effect anchor per attribute slot; SetEffect indexes it by the same position as the
    /// unit's AttrList.
    /// </summary>
    GameObject[] m_EffectPoints; //恒显特效容器

    UILabel m_LingBaoLevel; //灵宝等级
    UILabel m_LingBaoCombat; //灵宝战斗力
    UILabel m_InfoLabel; //信息

    UILabel[] m_QiLingAttrNames; //属性名称
    UILabel[] m_QiLingAttrValues; //属性具体数值
    UILabel[] m_QiLingAttrRates; //属性万分比

    UISprite m_Bg; //背景
    UISprite m_LingBaoName; //灵宝名称
    UITexture m_TexFakeObj; //灵宝大图
    UIButton m_QiLingBtn; //祈灵按钮

    /// <summary>
    /// Set only by InitShow; OnQiLingBtnClick sends this Id in the request.
    /// </summary>
    int CurId; //当前灵宝Id

    /// <summary>
    /// Cost cached by InitLingBaoPanel and OnQiLingSuccess so the button handler can recheck the
    /// backpack without reading the tables again.
    /// </summary>
    int m_ItemId = 0; //祈灵道具Id
    int m_ItemCount = 0; //祈灵道具数量

    /// <summary>
    /// Per slot, true once that attribute's rate has reached 10000; set only in SetEffect, so the
    /// one-time max effect plays just once per slot for this component's life.
    /// </summary>
    bool[] m_MaxRate;

    string m_LockColor; //未解锁属性文字颜色
    string m_BaseNameColor; //默认属性的名称颜色
    string m_BaseAttrColor; //默认属性加成的颜色

    string m_UnLockColor_White;  //属性为灰白色
    string m_UnLockColor_Blue;   //属性为蓝色
    string m_UnLockColor_Purple; //属性为紫色
    string m_UnLockColor_Orange; //属性为橙色
    string m_UnLockColor_Red;    //属性为红色

    string EFFECT_NAME_ZhanDouli;  //战斗力增加特效名称
    string EFFECT_NAME_HENGXIAN;   //恒显特效名称
    string EFFECT_NAME_ITEM;       //提升后灵宝特效名称

    /// <summary>
    /// Always reads the current pool, so each call sees the latest unit data the server has pushed.
    /// </summary>
    LingBaoData LingBaoData
    {
        get { return GameManager.gameManager.PlayerDataPool.LingBaoData; }
    }

    /// <summary>
    /// InitVariables must run first because InitInspector fills the arrays it creates, and Init
    /// hides sections using controls InitInspector binds.
    /// </summary>
    public override void Awake()
    {
        InitVariables();

        InitInspector();

        Init();

        // Registers the panel events right away so they work from creation, without waiting for an
        // open event for this window.
        HandleOnEnable(rootObj.name);

        CEventManager.Instance.RegisterEvent<string>(EEventType.UIEvent_UIOpen, new MyEventHandler<string>(HandleOnEnable));
        CEventManager.Instance.RegisterEvent<string>(EEventType.UIEvent_UIClose, new MyEventHandler<string>(HandleOnDisable));
    }

    //初始化变量
    void InitVariables()
    {
        // Four slots per array; InitInspector uses these lengths to work out label indices, so
        // changing a size shifts every later label.
        m_EffectPoints = new GameObject[4];

        m_QiLingAttrNames = new UILabel[4];
        m_QiLingAttrValues = new UILabel[4];
        m_QiLingAttrRates = new UILabel[4];

        m_MaxRate = new bool[4];

        m_LockColor = "7C7C7C"; //灰色
        m_BaseNameColor = "A7B4CE"; //浅灰色
        m_BaseAttrColor = "399FF6";

        m_UnLockColor_White = "FFFFFF";  //白色
        m_UnLockColor_Blue = "399FF6";   //蓝色
        m_UnLockColor_Purple = "D300FF"; //紫色
        m_UnLockColor_Orange = "FFA500"; //橙色
        m_UnLockColor_Red = "FF0000";    //红色

        EFFECT_NAME_ZhanDouli = "BG_ui_zhandouli_01_tip";
        EFFECT_NAME_HENGXIAN = "BG_ui_benyuan_shuxingtisheng_01";
        EFFECT_NAME_ITEM = "BG_UI_lingbao_02";
    }

    //获取控件
    void InitInspector()
    {
        // The AttributeList order is fixed: objects 0 item, 1 prayer section, 2 max-level sprite,
        // 3 and 4 effect parents, 5 to 8 effect points, 9 and 10 item extras; labels 0 to 3 names,
        // 4 to 7 values, 8 to 11 rates, 12 level, 13 combat, 14 info; buttons 0 prayer, 1 close, 2
        // help.
        AttributeList attrList = rootTransform.GetComponent<AttributeList>();
        List<GameObject> lstGo = attrList.m_lstGameObj;
        List<UILabel> lstLab = attrList.m_lstLabel;
        List<UISprite> lstSp = attrList.m_lstSprite;
        List<UITexture> lstTex = attrList.m_lstTexture;
        List<UIButton> lstButton = attrList.m_lstUIButton;

        m_ItemCtrl = CheckAndAddComp<UIItemCtrl>(lstGo[0]);
        m_ItemCtrl.SetQualityEffect(lstGo[9]);
        m_ItemCtrl.SetItemTitle(lstGo[10]);
        // Clears the prefab's click handlers so clicking the item icon only runs the item
        // control's own handler.
        m_ItemCtrl.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_ItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_ItemCtrl.BtnOnClick));

        m_QiLingGo = lstGo[1];
        m_MaxLevelSprite = lstGo[2];
        m_EffectParent = lstGo[3];
        m_FakeObjEffectParent = lstGo[4];
        
        for (int i = 0; i < m_EffectPoints.Length; ++i)
        {
            m_EffectPoints[i] = lstGo[5 + i];
        }

        for (int i = 0; i < m_QiLingAttrNames.Length; ++i)
        {
            m_QiLingAttrNames[i] = lstLab[i];
        }

        for (int i = 0; i < m_QiLingAttrValues.Length; ++i)
        {
            m_QiLingAttrValues[i] = lstLab[m_QiLingAttrNames.Length + i];
        }

        for (int i = 0; i < m_QiLingAttrRates.Length; ++i)
        {
            m_QiLingAttrRates[i] = lstLab[m_QiLingAttrNames.Length + m_QiLingAttrValues.Length + i];
        }

        // With three arrays of four, these resolve to labels 12, 13 and 14.
        m_LingBaoLevel = lstLab[m_QiLingAttrNames.Length + m_QiLingAttrValues.Length + m_QiLingAttrRates.Length + 0];
        m_LingBaoCombat = lstLab[m_QiLingAttrNames.Length + m_QiLingAttrValues.Length + m_QiLingAttrRates.Length + 1];
        m_InfoLabel = lstLab[m_QiLingAttrNames.Length + m_QiLingAttrValues.Length + m_QiLingAttrRates.Length + 2];

        m_Bg = lstSp[0];
        m_LingBaoName = lstSp[1];

        m_TexFakeObj = lstTex[0];

        m_QiLingBtn = lstButton[0];
        lstButton[0].onClick.Add(new EventDelegate(OnQiLingBtnClick));
        lstButton[1].onClick.Add(new EventDelegate(OnCloseBtnClick));
        lstButton[2].onClick.Add(new EventDelegate(OnHelpBtnClick));
    }

    void HandleOnEnable(string str)
    {
        // Open and close events name a window; only events naming this component's root object are
        // handled.
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.RegisterEvent<int>(EEventType.UIEvent_ShowLingBaoPanel, InitShow); //显示灵宝界面
        CEventManager.Instance.RegisterEvent<int>(EEventType.UIEvent_ShowLingBaoSuccess, OnQiLingSuccess); //灵宝祈灵成功
    }

    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.UIEvent_ShowLingBaoPanel, InitShow); //显示灵宝界面
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.UIEvent_ShowLingBaoSuccess, OnQiLingSuccess); //灵宝祈灵成功
    }

    //初始化信息
    void Init()
    {
        m_QiLingGo.SetActive(false);
        m_MaxLevelSprite.SetActive(false);

        m_InfoLabel.text = StrDictionary.GetClientDictionaryString("#{25224}");
    }

    //初始化显示
    void InitShow(int nId)
    {
        EffectManager.Instance.CreateEffect("UIEffect/" + EFFECT_NAME_ZhanDouli, m_EffectParent, 0, EFFECT_NAME_ZhanDouli, -1);  //创建战斗力提升特效

        CurId = nId;

        InitLingBaoPanel(nId);
    }

    //初始化灵宝界面
    void InitLingBaoPanel(int nId)
    {
        // Four lookups must all succeed before anything is drawn; if any is missing the panel
        // keeps its previous contents.
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDLingBaoUnit vLingBaoUnit = LingBaoData.GetLingBaoUnitById(nId);

        if (vLingBaoUnit == null)
            return;

        Tab_LingBaoBase vLingBaoBase = DataInstance<Tab_LingBaoBase>.Instance.GetDataById(vLingBaoUnit.Id);

        if (vLingBaoBase == null)
            return;

        // The type row is keyed by the unit Id divided by ten, so Id 1023 reads type row 102.
        Tab_LingBaoType vLingBaoType = DataInstance<Tab_LingBaoType>.Instance.GetDataById(vLingBaoUnit.Id / 10);

        if (vLingBaoType == null)
            return;

        // Prayer data is keyed by the base row's Type, not by the unit Id.
        Tab_LingBaoQiLing vLingBaoQiLing = DataInstance<Tab_LingBaoQiLing>.Instance.GetDataById(vLingBaoBase.Type);

        if (vLingBaoQiLing == null)
            return;

        m_Bg.spriteName = vLingBaoType.BgSpriteName; //背景
        m_LingBaoName.spriteName = vLingBaoBase.NameSprite; //灵宝名称

        m_ItemId = vLingBaoQiLing.ItemId;
        m_ItemCount = vLingBaoQiLing.ItemCount;

        // Each setter reads only its own argument, so the order here only matters for which
        // controls are visible when a later step returns early.
        SetQiLingGo(vLingBaoUnit);

        SetCombatPower(vLingBaoUnit.Id); //设置战斗力

        SetQiLingBtn(vLingBaoQiLing.ItemId, vLingBaoQiLing.ItemCount); //设置祈灵按钮图标,文字

        SetLingBaoLevel(vLingBaoUnit.Level); //设置灵宝等级

        SetQiLingAttr(vLingBaoUnit.Id);//设置祈灵属性加成

        SetBigIcon(vLingBaoBase.Type); //设置3D大图
    }

    //设置战斗力
    void SetCombatPower(int nId)
    {
        m_LingBaoCombat.text = LingBaoData.GetQiLingCombatPower(nId, false).ToString();
    }

    //设置祈灵按钮图标,文字
    void SetQiLingBtn(int nItemId, int nItemCount)
    {
        CItem vItem = new CItem();
        vItem.ItemId = nItemId;
        m_ItemCtrl.ChangeItem(vItem);

        // The button state is computed once per refresh; OnQiLingBtnClick checks again in case the
        // backpack changed.
        int nHaveItemCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(nItemId);

        // With 3 owned and 5 needed, the label reads 3/5 with the 3 in red and the button is
        // disabled.
        if (nHaveItemCount < nItemCount)
        {
            m_QiLingBtn.isEnabled = false;  //禁用按钮
            m_ItemCtrl.SetCountLabel(string.Format("[ff0a0a]{0}[-]/{1}", nHaveItemCount, nItemCount));
        }
        else
        {
            m_QiLingBtn.isEnabled = true;  //打开按钮
            m_ItemCtrl.SetCountLabel(string.Format("[ffffff]{0}[-]/{1}", nHaveItemCount, nItemCount));
        }
    }

    /// <summary>
    /// 设置灵宝界面是什么界面(祈灵界面,进阶界面)
    /// </summary>
    void SetQiLingGo(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDLingBaoUnit vUnit)
    {
        Tab_LingBaoBase vLingBaoBase = DataInstance<Tab_LingBaoBase>.Instance.GetDataById(vUnit.Id);

        //查找灵宝基础数据
        if (vLingBaoBase == null)
            return;

        // Max level only when the unit has unlocked as many attributes as the base table lists and
        // every one sits at 10000; for example 4 of 4 attributes with rates 10000, 10000, 10000
        // and 9000 still shows the prayer section.
        if (vLingBaoBase.AttrIdList.Count == vUnit.AttrList.Count)
        {
            int nCounter = 0;

            for (int i = 0; i < vUnit.AttrList.Count; ++i)
            {
                if (vUnit.AttrList[i].Rate == 10000)
                {
                    nCounter += 1;
                }
            }

            if (nCounter == vUnit.AttrList.Count)
            {
                m_QiLingGo.SetActive(false);
                m_MaxLevelSprite.SetActive(true);
            }
            else
            {
                m_QiLingGo.SetActive(true);
                m_MaxLevelSprite.SetActive(false);
            }
        }
        else
        {
            m_QiLingGo.SetActive(true);
            m_MaxLevelSprite.SetActive(false);
        }
    }

    //设置灵宝等级
    void SetLingBaoLevel(int nLevel)
    {
        m_LingBaoLevel.text = "Lv." + nLevel;
    }

    //设置3D大图
    void SetBigIcon(int nId)
    {
        m_TexFakeObj.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;
    }

    //设置祈灵属性加成
    void SetQiLingAttr(int nId)
    {
        // Reads the unit again by Id rather than taking it from the caller, so it always draws the
        // data now in the pool.
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDLingBaoUnit vUnit = LingBaoData.GetLingBaoUnitById(nId);
        if (vUnit == null)
            return;

        //查找灵宝基础数据
        Tab_LingBaoBase vLingBaoBase = DataInstance<Tab_LingBaoBase>.Instance.GetDataById(vUnit.Id);
        if (vLingBaoBase == null)
            return;

        //查找灵宝升级数据
        Tab_LingBaoLevelUp vLingBaoLevelUpBase = DataInstance<Tab_LingBaoLevelUp>.Instance.GetDataById(vUnit.Id * 1000 + vUnit.Level);
        // The level-up row is keyed as Id times 1000 plus level, so Id 1023 at level 5 reads row
        // 1023005; it is only checked for presence, and if missing no attribute rows are redrawn.
        if (vLingBaoLevelUpBase == null)
            return;

        //查找灵宝祈灵数据
        Tab_LingBaoQiLing vLingBaoQiLing = DataInstance<Tab_LingBaoQiLing>.Instance.GetDataById(vLingBaoBase.Type);
        if (vLingBaoQiLing == null)
            return;

        //定义属性加成字典 key-属性Id,value-属性值
        Dictionary<int, int> vAttrDict = new Dictionary<int, int>();

        // Maps each base attribute Id to its full value; if an Id repeats, the first value is
        // kept.
        for (int i = 0; i < vLingBaoBase.AttrIdList.Count; ++i)
        {
            int nAttrId = vLingBaoBase.AttrIdList[i];

            int nAttrValue = vLingBaoBase.AttrValueList[i];
            if (vAttrDict.ContainsKey(nAttrId))
            {
                continue;
            }

            vAttrDict.Add(nAttrId, nAttrValue);
        }

        int nCurIndex = 0;

        List<int> lstAttrId = new List<int>();

        // Collects, in table order, the base attributes the unit has not yet unlocked; these fill
        // the slots after the unlocked ones.
        for (int i = 0; i < vLingBaoBase.AttrIdList.Count; ++i)
        {
            int nConstAttrId = vLingBaoBase.AttrIdList[i];

            bool isExisted = false;

            for (int j = 0; j < vUnit.AttrList.Count; ++j)
            {
                if (vUnit.AttrList[j].AttrId == nConstAttrId)
                {
                    isExisted = true;

                    break;
                }
            }

            if (!isExisted)
            {
                lstAttrId.Add(nConstAttrId);
            }
        }

        // Slots below the unit's attribute count show unlocked attributes; the rest show locked
        // ones in grey.
        for (int i = 0; i < m_QiLingAttrNames.Length; ++i)
        {
            if (i < vUnit.AttrList.Count)
            {
                int nAttrId = vUnit.AttrList[i].AttrId;
                int nRate = vUnit.AttrList[i].Rate;

                // A negative Id or rate stops the whole method, leaving this slot and all later
                // ones as they were.
                if (nAttrId < 0 || nRate < 0)
                    return;

                m_QiLingAttrNames[i].text = StrDictionary.GetClientDictionaryString(string.Format("\"#{0}\"", nAttrId)) + ":";  //属性名字
                // The shown value scales the full value by the rate out of 10000; full value 200
                // at rate 3500 gives 200 times 3500 divided by 10000, which is 70. Each unit
                // attribute Id must appear in the base table, or the dictionary lookup throws.
                m_QiLingAttrValues[i].text = "+" + UIManager.GetAttrValueTxt(vAttrDict[nAttrId] * nRate / 10000, (EPropertyType)nAttrId);   //属性数值
                m_QiLingAttrRates[i].text = string.Format("({0}%)", nRate / 100);  //属性万分比 

                // Integer division turns the rate into a whole percent, so 3550 becomes 35, which
                // falls in the blue band.
                nRate = nRate / 100;

                // A rate under 100 gives 0 percent and matches no band, so the labels keep the
                // color they had before.
                if (nRate > 0 && nRate <= 20) //0%< x <=20% 灰白
                {
                    SetLabelColor(m_QiLingAttrNames[i], m_UnLockColor_White);
                    SetLabelColor(m_QiLingAttrValues[i], m_UnLockColor_White);
                    SetLabelColor(m_QiLingAttrRates[i], m_UnLockColor_White);
                }
                else if (nRate > 20 && nRate <= 40) //20%< x <=40% 蓝色
                {
                    SetLabelColor(m_QiLingAttrNames[i], m_UnLockColor_Blue);
                    SetLabelColor(m_QiLingAttrValues[i], m_UnLockColor_Blue);
                    SetLabelColor(m_QiLingAttrRates[i], m_UnLockColor_Blue);
                }
                else if (nRate > 40 && nRate <= 60) //40%< x <=60% 紫色
                {
                    SetLabelColor(m_QiLingAttrNames[i], m_UnLockColor_Purple);
                    SetLabelColor(m_QiLingAttrValues[i], m_UnLockColor_Purple);
                    SetLabelColor(m_QiLingAttrRates[i], m_UnLockColor_Purple);
                }
                else if (nRate > 60 && nRate <= 80) //60%< x <= 80% 橙色
                {
                    SetLabelColor(m_QiLingAttrNames[i], m_UnLockColor_Orange);
                    SetLabelColor(m_QiLingAttrValues[i], m_UnLockColor_Orange);
                    SetLabelColor(m_QiLingAttrRates[i], m_UnLockColor_Orange);
                }
                else if (nRate > 80 && nRate <= 100) //80%< x<=100% 红色
                {
                    SetLabelColor(m_QiLingAttrNames[i], m_UnLockColor_Red);
                    SetLabelColor(m_QiLingAttrValues[i], m_UnLockColor_Red);
                    SetLabelColor(m_QiLingAttrRates[i], m_UnLockColor_Red);
                }
            }
            else
            {
                // nCurIndex moves forward one entry per filled slot, so each locked slot shows the
                // next unlisted attribute; if the list runs out, the slot keeps its old text.
                for (int j = nCurIndex; j < lstAttrId.Count; ++j)
                {
                    //默认属性Id
                    int nDefaultAttrid = lstAttrId[j];

                    if (nDefaultAttrid >= 0)
                    {
                        //默认属性值
                        int nDefaultAttrValue = vLingBaoQiLing.DefaultAttrValue;

                        m_QiLingAttrNames[i].text = StrDictionary.GetClientDictionaryString(string.Format("\"#{0}\"", nDefaultAttrid)) + ":";  //属性名字
                        // Locked rows preview the value at the table's default rate instead of a
                        // rolled rate.
                        m_QiLingAttrValues[i].text = "+" + UIManager.GetAttrValueTxt(vAttrDict[nDefaultAttrid] * nDefaultAttrValue / 10000, (EPropertyType)nDefaultAttrid);   //属性数值
                        m_QiLingAttrRates[i].text = StrDictionary.GetClientDictionaryString("#{1663019}");  //属性万分比 

                        SetLabelColor(m_QiLingAttrNames[i], m_LockColor);
                        SetLabelColor(m_QiLingAttrValues[i], m_LockColor);
                        SetLabelColor(m_QiLingAttrRates[i], m_LockColor);

                        nCurIndex++;

                        break;
                    }
                }
            }
        }
    }

    //设置Label的颜色
    void SetLabelColor(UILabel nLabel, string nColor)
    {
        nLabel.color = ixlavo.hotfix.Utils.GetColorByString(nColor);
    }

    //设置灵宝特效
    void SetEffect(int nId)
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDLingBaoUnit vUnit = LingBaoData.GetLingBaoUnitById(nId);
        if (vUnit != null)
        {
            // AttrList is indexed into four-slot arrays, so it must have at most four entries.
            for (int i = 0; i < vUnit.AttrList.Count; ++i)
            {
                int nRate = vUnit.AttrList[i].Rate;
                if (nRate >= 0)
                {
                    // On the first success where a rate reaches 10000, the slot is flagged and the
                    // effect plays once.
                    if (nRate == 10000 && !m_MaxRate[i]) //恒线添加(1次)
                    {
                        m_MaxRate[i] = true;
                        EffectManager.Instance.CreateEffect("UIEffect/" + EFFECT_NAME_HENGXIAN, m_EffectPoints[i], 0, EFFECT_NAME_HENGXIAN, 2000);
                    }

                    // Slots below the maximum play the effect on every success; flagged slots no
                    // longer do.
                    if (!m_MaxRate[i])
                    {
                        EffectManager.Instance.CreateEffect("UIEffect/" + EFFECT_NAME_HENGXIAN, m_EffectPoints[i], 0, EFFECT_NAME_HENGXIAN, 2000);
                    }
                }
            }
            
            // The effect on the large model plays on every successful prayer, whatever the
            // attribute rates are.
            EffectManager.Instance.CreateEffect("UIEffect/" + EFFECT_NAME_ITEM, m_FakeObjEffectParent, 0, EFFECT_NAME_ITEM, 5000);
        }
    }

    //祈灵成功设置界面
    void OnQiLingSuccess(int nId)
    {
        // Repeats the InitLingBaoPanel refresh for the Id carried by the event and then adds the
        // effects; CurId is not changed here.
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDLingBaoUnit vUnit = LingBaoData.GetLingBaoUnitById(nId);
        if (vUnit == null)
            return;

        Tab_LingBaoBase vLingBaoBase = DataInstance<Tab_LingBaoBase>.Instance.GetDataById(vUnit.Id);
        if (vLingBaoBase == null)
            return;

        Tab_LingBaoType vLingBaoType = DataInstance<Tab_LingBaoType>.Instance.GetDataById(vUnit.Id / 10);
        if (vLingBaoType == null)
            return;

        Tab_LingBaoQiLing vLingBaoQiLing = DataInstance<Tab_LingBaoQiLing>.Instance.GetDataById(vLingBaoBase.Type);

        if (vLingBaoQiLing == null)
            return;

        // Refreshes the cached cost so the next click checks against the current table values.
        m_ItemId = vLingBaoQiLing.ItemId;
        m_ItemCount = vLingBaoQiLing.ItemCount;

        SetQiLingGo(vUnit);

        SetCombatPower(vUnit.Id); //设置战斗力

        SetQiLingBtn(vLingBaoQiLing.ItemId, vLingBaoQiLing.ItemCount); //设置祈灵按钮图标,文字

        SetLingBaoLevel(vUnit.Level); //设置灵宝等级

        SetQiLingAttr(vUnit.Id); //设置祈灵属性加成

        SetBigIcon(vLingBaoBase.Type); //设置3D大图

        SetEffect(vUnit.Id); //设置灵宝特效
    }

    //关闭按钮点击
    public void OnCloseBtnClick()
    {
        m_EffectParent.SetActive(false);
        // Hides the effect parent so the combat-power effect created in InitShow does not show
        // after closing.
        UIManager.CloseUI(380, true, false, null);
    }

    //帮助按钮点击
    public void OnHelpBtnClick()
    {
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{25223}").Replace("\\n", "\n"),
            StrDictionary.GetClientDictionaryString("#{25222}"), NGUIText.Alignment.Left);
    }

    //祈灵按钮点击
    public void OnQiLingBtnClick()
    {
        // Returns without a message when the backpack now holds too few items, even if the button
        // was still enabled.
        int nHaveItemCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(m_ItemId);
        if (nHaveItemCount < m_ItemCount)
        {
            return;
        }

        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_LingBaoQiLing_Ask vLingBaoQiLingAsk = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_LingBaoQiLing_Ask();

        vLingBaoQiLingAsk.Id = CurId;

        NetworkSystem.Instance.SendMessage(vLingBaoQiLingAsk);
    }

    public override void Update()
    {

    }

    /// <summary>
    /// Runs the close handler for its own window first, so the panel events are removed even if no
    /// close event arrives.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);

        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIEvent_UIOpen, new MyEventHandler<string>(HandleOnEnable));
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIEvent_UIClose, new MyEventHandler<string>(HandleOnDisable));
    }
}

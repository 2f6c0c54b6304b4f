/*
 * Drives three related popups that steer the player toward recharging: a first-recharge reward
 * window, a short teaser tip that leads into it, and a generic recharge dialog that can switch to
 * a VIP prompt. Each component finds its widgets by position in its attribute list in Awake. It
 * sets itself up once directly, then again on every ET_OnUIObjActiveTrue broadcast whose object
 * name matches its own root. Event handlers registered while the window is open are removed in
 * HandleOnDisable, and Dispose removes the rest. Button handlers close the current window and open
 * XianliRecommendPanel or FirstRecharge, firing an event in the show callback to pick the panel's
 * tab.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Shark;
using ixlavo.hotfix;
using Games.Item;

//充值的界面 

//触发逻辑如下：
//2 满级打截教，会弹领取界面，否则弹充值界面，预留出 满级打截教 但是VIP未完成的界面
//3 更换坐骑 仅弹出充值界面
//4 技能升级已达到当前限制，弹出充值界面
//5 快捷钜惠购买绑定元宝不足，弹出充值界面
//6 进阶成功 预留 满级打截教 但是VIP未完成的界面
//7 更改装备主属性，弹出充值界面
//8 天地劫报名失败 没钱 手机or电脑 弹充值界面
//9 卡屋统一处理 财运符等活动入口  入口时向服务器获取内容
public class FirstRecharge : ComponentBase
{
    public UITexture m_Texture1;
    public UIModel m_Model;
    /// <summary>
    /// Fake object rendered off-screen. Init points m_Texture1 at the scene's FakeObjRoot camera
    /// target texture to display it, Update ticks it every frame, and OnDestroy hides it.
    /// </summary>
    public Games.FakeObject.FakeObject m_FakeObj1 = null;
    public UILabel m_Label1;
    public UILabel m_Label2;
    public GameObject m_ItemCtrl;
    public GameObject m_ItemList;
    public GameObject m_Effect1;
    public GameObject m_Effect2;
    public GameObject m_Effect_Btn;
    public GameObject m_Panel;
    public UILabel m_ButtonLabel;
    /// <summary>
    /// Effect passed to every reward slot's SetQualityEffect.
    /// </summary>
    private GameObject m_Effect;
    /// <summary>
    /// Row ids looked up in Tab_ClientConfig; only the two power ids feed visible labels.
    /// </summary>
    const int PetModelId = 2100;
    const int WeaponModelId = 2101;
    const int PetPowerNum = 2102;
    const int WeaponPowerNum = 2103;

    public override void Awake()
    {
        // Widgets are bound by index, so the attribute list must hold at least 12 entries in this
        // exact order; a shorter list throws ArgumentOutOfRangeException here.
        List<GameObject> _list = GetAttrList().m_lstGameObj;
        m_Texture1 = _list[0].GetComponent<UITexture>();
        m_Model = CheckAndAddComp<UIModel>(_list[1], true, null);
        m_Label1 = _list[2].GetComponent<UILabel>();
        m_Label2 = _list[3].GetComponent<UILabel>();
        m_ItemCtrl = _list[4];
        m_ItemList = _list[5];
        m_Effect1 = _list[6];
        m_Effect2 = _list[7];
        m_Effect_Btn = _list[8];
        m_Panel = _list[9];
        m_ButtonLabel = _list[10].GetComponent<UILabel>();
        m_Effect = _list[11];

        // The recharge click target is the "Bg" child of the button label's parent, not the label
        // itself.
        UIEventListener.Get(m_ButtonLabel.transform.parent.Find("Bg").gameObject).onClick = OnClickRecharge;
        UIEventListener.Get(m_Panel.transform.Find("Panel/CloseButton").gameObject).onClick = OnClickClose;

        // Enable broadcasts carry any UI object's name, so every handler below first filters with
        // IsEqualObjName. Calling HandleOnEnable directly sets up this first showing; the
        // registrations that follow cover later re-enables.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_OnUIObjActiveTrue, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_OnUIObjActiveFalse, HandleOnDisable);
    }

    public void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        // 注册界面动画结束事件
        CEventManager.Instance.RegisterEvent(EEventType.ET_OnOpenUIAnimFinished, ClosePanel);
        Init();

        // Uses the same condition as OnClickRecharge, so the button caption matches what a click
        // will do: the claim caption when the flag is unset and the day count is positive,
        // otherwise the recharge caption.
        if (!GameManager.gameManager.MissionManager.Missions.GetMissionFlagById(EMissionFlagId.ERMFID_YeKaReward)
            && GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.ERMDID_YueKaDayNum) > 0)
        {
            m_ButtonLabel.text = StrDictionary.GetClientDictionaryString("#{1662473}");
        }
        else
        {
            m_ButtonLabel.text = StrDictionary.GetClientDictionaryString("#{1669255}");
        }
    }

    public void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        //注销 界面动画结束事件
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_OnOpenUIAnimFinished, ClosePanel);
    }

    /// <summary>
    /// Runs when an open animation finishes: hides m_Panel, which holds the close button, and
    /// ShowPanel brings it back 3 seconds later, so the window cannot be dismissed during that
    /// delay.
    /// </summary>
    public void ClosePanel()
    {
        if (m_Panel == null)
        {
            return;
        }
        m_Panel.SetActive(false);
        AddAndProcessCoroutine(ShowPanel());
    }

    IEnumerator ShowPanel()
    {
        yield return new WaitForSeconds(3);
        m_Panel.SetActive(true);
    }

    /// <summary>
    /// Rebuilds everything shown on each enable: the fake object, the class model, the two power
    /// labels, the reward grid and the background effects.
    /// </summary>
    public void Init()
    {
        if (m_FakeObj1 ==null)
        {
            // Created lazily and kept across enables, so later calls re-initialise the same
            // instance.
            m_FakeObj1 = new Games.FakeObject.FakeObject();
        }
        
        Tab_ClientConfig _data = DataInstance<Tab_ClientConfig>.Instance.GetDataById(WeaponModelId);
        m_FakeObj1.initFakeObject(210000, GameManager.gameManager.ActiveScene.FakeObjTrans,
          Games.GlobeDefine.GameDefine_Globe.EFakeObjType.EFakeObjType_NotSet, -1, -1, -1, -1, -1, -1, -1, Games.GlobeDefine.EFakeObjActivityAvatarType.EFakeObjActivityAvatarType_Weapon);
        // The fake object is drawn by a scene camera into a render texture, and this UITexture
        // displays that texture.
        m_Texture1.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;
        m_Texture1.gameObject.SetActive(true);

        _data = DataInstance<Tab_ClientConfig>.Instance.GetDataById(PetModelId);
        // MenPai is mapped with integer division; for example 20 or 25 both give 20/10 - 1 = 1, so
        // row 510001. MenPai must be at least 10, or the offset becomes negative.
        Tab_CharModel _Char = DataInstance<Tab_CharModel>.Instance.GetDataById(510000
                          + GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10 - 1);

        //设置模型
        if (_Char != null)
        {
            m_Model.ShowUIModel("Prefab/Model/" + _Char.ResPath, _Char.Id);
        }

        //设置强度
        _data = DataInstance<Tab_ClientConfig>.Instance.GetDataById(WeaponPowerNum);
        // Labels keep their previous text when a config row is missing.
        if (_data != null)
        {
            m_Label1.text = _data.Param.ToString();
        }

        _data = DataInstance<Tab_ClientConfig>.Instance.GetDataById(PetPowerNum);
        if (_data != null)
        {
            m_Label2.text = _data.Param.ToString();
        }
        UpdateItemList();
        InitEffect();
    }

    public void OnDestroy()
    {
        if (m_FakeObj1 != null)
        {
            m_FakeObj1.HideFakeObj(true);
        }
    }

    public void InitEffect()
    {
        EffectManager.Instance.CreateEffect("UIEffect/BG_ui_shouchong_01", m_Effect1, 0, "BG_FirstEffect");
        EffectManager.Instance.CreateEffect("UIEffect/BG_ui_shouchong_02", m_Effect2, 0, "BG_FirstEffect");
        EffectManager.Instance.CreateEffect("UIEffect/BG_UI_chongdianxiaoqian_anniu_01", m_Effect_Btn, 0, "BG_FirstEffect");
    }

    public void UpdateItemList()
    {
        // Iterates backwards because setting parent to null removes the child from the list at
        // once, which would shift forward indices. The template m_ItemCtrl stays as a child and is
        // skipped.
        for (int c = m_ItemList.transform.childCount - 1; c >= 0; c--)
        {
            Transform _child = m_ItemList.transform.GetChild(c);
            if (_child.gameObject != m_ItemCtrl)
            {
                _child.parent = null;
                DeleteChildObj(_child.gameObject, false);
            }
        }
        Tab_OperationActivityGift _data = DataInstance<Tab_OperationActivityGift>.Instance.GetDataById(600);
        if (_data != null)
        {
            {    //第一个道具1 是门派的装备 不是0是1
                CItem item = new CItem();
                // Same MenPai/10 - 1 index as the model lookup, e.g. MenPai 30 picks element 2;
                // the list must have an entry for every class or this throws.
                int id = _data.GiftJobIDList[GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10 - 1];
                item.ItemId = id;
                // Children are added on every Init. The old ones are removed at the start of
                // UpdateItemList, so each enable rebuilds the grid.
                GameObject _goB = NGUITools.AddChild(m_ItemList.gameObject, m_ItemCtrl, true);
                // Named "0" because OnClickItem parses the name as an int; both class-specific
                // slots share this name.
                _goB.name = "0";
                UIItemCtrl _item = CheckAndAddComp<UIItemCtrl>(_goB, true, null);

                _item.SetQualityEffect(m_Effect);
                _item.ChangeItem(item);
                _item.rootObj.SetActive(true);
                UIEventListener.Get(_goB).onClick = OnClickItem;
                // The count label only appears for stacks above 1; a count of 0 or 1 hides it.
                if (_data.GiftJobNum > 1)
                {
                    _item.rootTransform.Find("ItemNum").GetComponent<UILabel>().text = _data.GiftJobNum.ToString();
                    _item.rootTransform.Find("ItemNum").gameObject.SetActive(true);
                }
                else
                {
                    _item.rootTransform.Find("ItemNum").gameObject.SetActive(false);
                }

                Tab_EquipAttr attr = DataInstance<Tab_EquipAttr>.Instance.GetDataById(id);

                if (attr != null)
                {
                    // Activates children "Star/1" through "Star/StarCount"; the template must have
                    // that many star children or Find returns null and this throws.
                    for (int i = 1; i <= attr.StarCount; i++)
                    {
                        _item.rootTransform.Find("Star/" + i.ToString()).gameObject.SetActive(true);
                    }
                }
            }
            {  
                //第二个道具1 是门派的装备 不是0是1
                CItem item = new CItem();
                int id = _data.TwoGiftJobIdList[GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10 - 1];
                item.ItemId = id;
                GameObject _goB = NGUITools.AddChild(m_ItemList.gameObject, m_ItemCtrl, true);
                _goB.name = "0";
                UIItemCtrl _item = CheckAndAddComp<UIItemCtrl>(_goB, true, null);

                _item.SetQualityEffect(m_Effect);
                _item.ChangeItem(item);
                _item.rootObj.SetActive(true);
                UIEventListener.Get(_goB).onClick = OnClickItem;
                if (_data.TwoGiftJobNum > 1)
                {
                    _item.rootTransform.Find("ItemNum").GetComponent<UILabel>().text = _data.TwoGiftJobNum.ToString();
                    _item.rootTransform.Find("ItemNum").gameObject.SetActive(true);
                }
                else
                {
                    _item.rootTransform.Find("ItemNum").gameObject.SetActive(false);
                }

                Tab_EquipAttr attr = DataInstance<Tab_EquipAttr>.Instance.GetDataById(id);

                if (attr != null)
                {
                    for (int i = 1; i <= attr.StarCount; i++)
                    {
                        _item.rootTransform.Find("Star/" + i.ToString()).gameObject.SetActive(true);
                    }
                }
            }

            // Zero or negative ids are skipped, but slot names still use i + 1, so names keep
            // their list positions, e.g. ids {5,0,7} give children "1" and "3". GiftNumList must
            // be at least as long as GiftIDList.
            for (int i = 0; i < _data.GiftIDList.Count; i++)
            {
                if (_data.GiftIDList[i] > 0)
                {
                    CItem item = new CItem();
                    item.ItemId = _data.GiftIDList[i];
                    GameObject _goB = NGUITools.AddChild(m_ItemList.gameObject, m_ItemCtrl, true);
                    _goB.name = (i + 1).ToString();
                    UIItemCtrl _item = CheckAndAddComp<UIItemCtrl>(_goB, true, null);

                    _item.SetQualityEffect(m_Effect);
                    _item.ChangeItem(item);
                    _item.rootObj.SetActive(true);
                    UIEventListener.Get(_goB).onClick = OnClickItem;
                    if (_data.GiftNumList[i] > 1)
                    {
                        _item.rootTransform.Find("ItemNum").GetComponent<UILabel>().text = _data.GiftNumList[i].ToString();
                        _item.rootTransform.Find("ItemNum").gameObject.SetActive(true);
                    }
                    else
                    {
                        _item.rootTransform.Find("ItemNum").gameObject.SetActive(false);
                    }
                }
            }
        }
        // After the grid lays out its children, each one, template included, is pushed to z =
        // -500; OnClickItem places the tip at the same depth.
        m_ItemList.GetComponent<UIGrid>().Reposition();
        for (int i = 0; i < m_ItemList.transform.childCount; i++)
        {
            m_ItemList.transform.GetChild(i).localPosition = new Vector3(m_ItemList.transform.GetChild(i).localPosition.x,
                m_ItemList.transform.GetChild(i).localPosition.y, -500);
        }
    }

    /// <summary>
    /// Claims the reward when the flag is unset and the day count is positive. It sends reward type
    /// 6, sets the red-point flag and returns, leaving this window open. Otherwise it hides the
    /// model and effects, closes the window and opens XianliRecommendPanel; the show callback fires
    /// ET_XianGouCoin to select the coin tab.
    /// </summary>
    public void OnClickRecharge(GameObject vObj)
    {
        //月卡领取
        if (!GameManager.gameManager.MissionManager.Missions.GetMissionFlagById(EMissionFlagId.ERMFID_YeKaReward)
            && GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.ERMDID_YueKaDayNum) > 0)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_RewardType _reward = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RewardType();
            _reward.Type = 6;
            Shark.NetworkSystem.Instance.SendMessage(_reward);
            GameManager.gameManager.PlayerDataPool.IsYueKaRedPoint = true;
            return;
        }
        m_Effect1.SetActive(false);
        m_Effect2.SetActive(false);
        m_Effect_Btn.SetActive(false);
        m_Model.rootObj.SetActive(false);
        m_Texture1.gameObject.SetActive(false);
        UIManager.CloseUI(UIInfo.FirstRecharge, false);
        UIManager.ShowUI(UIInfo.XianliRecommendPanel, delegate (bool bSync, object[] vParam)
        {
            CEventManager.Instance.FireEvent<int>(EEventType.ET_XianGouCoin, (int)EFunctionTp.EFT_Coin);
        });
    }

    public void OnClickClose(GameObject vObj)
    {
        m_Effect1.SetActive(false);
        m_Effect2.SetActive(false);
        m_Effect_Btn.SetActive(false);
        m_Model.rootObj.SetActive(false);
        m_Texture1.gameObject.SetActive(false);


        UIManager.CloseUI(UIInfo.FirstRecharge, true);
    }

    public void OnClickItem(GameObject Go)
    {
        // Throws FormatException if the clicked object's name is not numeric; all slots built by
        // UpdateItemList are named with digits.
        int itemNumber = int.Parse(Go.name);
        int width = 0;
        const float height = 3.5f;

        CItem pCItem = new CItem();
        pCItem = CheckAndAddComp<UIItemCtrl>(Go, true, null).Item;
        
        // The tip anchor is the slot centre in UIRoot local space, moved up-right by half the
        // widget size. The halving is integer division, e.g. width 85 gives 42, and y gains an
        // extra 3.5 units.
        Vector3 v3 = UIRoot.list[0].transform.InverseTransformPoint(Go.transform.position);
        v3.x += Go.GetComponent<UIWidget>().width / 2 - width;
        v3.y += Go.GetComponent<UIWidget>().height / 2 + height;
        v3.z = -500;
        PopTip.Instance.ToPopItemTips(pCItem, CheckAndAddComp<UIItemCtrl>(Go, true, null), v3);
    }

    public override void Dispose()
    {
        // Runs the disable path first so the animation-finished handler is removed, then drops
        // both broadcast handlers and hides the fake object.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_OnUIObjActiveTrue, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_OnUIObjActiveFalse, HandleOnDisable);
        OnDestroy();
    }

    public override void Update()
    {
        if (m_FakeObj1 != null)
        {
            m_FakeObj1.Update();
        }
    }
}


//和FirstRecharge一起打包
public class FirstRechargeTip :ComponentBase
{
    public UITexture m_Texture1;
    public Games.FakeObject.FakeObject m_FakeObj = null;
    public UILabel m_PowerLabel;
    public GameObject m_Panel;
    public UIModel m_Model;
    public GameObject m_Effect;
    /// <summary>
    /// m_PowerId is the same config row as FirstRecharge's WeaponPowerNum, so both windows show the
    /// same power number.
    /// </summary>
    const int m_ModelId = 2107;
    const int m_PowerId = 2103;

    public override void Awake()
    {
        List<GameObject> _list = GetAttrList().m_lstGameObj;
        m_Texture1 = _list[0].GetComponent<UITexture>();
        m_PowerLabel = _list[1].GetComponent<UILabel>();
        m_Panel = _list[2];
        m_Effect = _list[3];
        m_Model = CheckAndAddComp<UIModel>(_list[4], true, null);

        List<UIButton> _listBtn = GetAttrList().m_lstUIButton;

        // Clearing first means a repeated Awake replaces the click handlers instead of stacking
        // them.
        _listBtn[0].onClick.Clear();
        _listBtn[1].onClick.Clear();
        _listBtn[0].onClick.Add(new EventDelegate(OnClickRecharge));
        _listBtn[1].onClick.Add(new EventDelegate(OnClickClose));

        HandleOnEnable(rootObj.name);
        // Only the enable broadcast is registered; this tip has no disable handler, and Dispose
        // removes this one registration.
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_OnUIObjActiveTrue, HandleOnEnable);
    }

    /// <summary>
    /// Runs on every showing: refreshes the model and power label, starts a 6-second auto-close and
    /// a 3-second panel reveal, and creates the tip effect.
    /// </summary>
    public void HandleOnEnable(string vStr)
    {
        if (!IsEqualObjName(vStr))
        {
            return;
        }
        if (m_FakeObj == null)
        {
            m_FakeObj = new Games.FakeObject.FakeObject();
        }

        Tab_ClientConfig _data = DataInstance<Tab_ClientConfig>.Instance.GetDataById(m_ModelId);
        Tab_CharModel _Char = DataInstance<Tab_CharModel>.Instance.GetDataById(510000
                          + GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10 - 1);
        //设置模型
        if (_Char != null)
        {
            m_Model.ShowUIModel("Prefab/Model/" + _Char.ResPath, _Char.Id);
        }

        _data = DataInstance<Tab_ClientConfig>.Instance.GetDataById(m_PowerId);
        // Unlike FirstRecharge, there is no null check here, so config row 2103 must exist or this
        // throws.
        m_PowerLabel.text = _data.Param.ToString();

        // Both coroutines run on StartCoroutineManager rather than this component, and each
        // showing starts a fresh pair.
        StartCoroutineManager.inst.ProcessFun(CloseUI());
        StartCoroutineManager.inst.ProcessFun(ShowPanel());
        EffectManager.Instance.CreateEffect("UIEffect/BG_UI_zhangjielingqu_01_TIP", m_Effect, 0, "BG_FirstEffect");
    }

    //在控件被销毁时将其回收
    public override void Dispose()
    {
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_OnUIObjActiveTrue, HandleOnEnable);
    }

    IEnumerator ShowPanel()
    {
        yield return new WaitForSeconds(3);
        // The panel may have been destroyed during the 3-second wait.
        if (m_Panel != null)
        {
            m_Panel.SetActive(true);
        }
    }

    IEnumerator CloseUI()
    {  
        yield return new WaitForSeconds(6);
        // Closes the tip 6 seconds after it was shown unless the player closed it first.
        OnClickClose();
    }

    public void OnDestroy()
    {
    }

    public void OnClickClose()
    {
        UIManager.CloseUI(UIInfo.FirstRechargeTip, true);
    }

    /// <summary>
    /// Hands off from the teaser to the full first-recharge window.
    /// </summary>
    public void OnClickRecharge()
    {
        UIManager.CloseUI(UIInfo.FirstRechargeTip, true);
        UIManager.ShowUI(UIInfo.FirstRecharge);
    }
}

/// <summary>
///充值的界面 
///
///
///触发逻辑如下：
///2 满级打截教，会弹领取界面，否则弹充值界面，预留出 满级打截教 但是VIP未完成的界面
///3 更换坐骑 仅弹出充值界面
///4 技能升级已达到当前限制，弹出充值界面
///5 快捷钜惠购买绑定元宝不足，弹出充值界面
///6 进阶成功 预留 满级打截教 但是VIP未完成的界面
///7 更改装备主属性，弹出充值界面
///8 天地劫报名失败 没钱 手机or电脑 弹充值界面
///9 卡屋统一处理 财运符等活动入口  入口时向服务器获取内容
/// </summary>
public class TipRecharge : ComponentBase
{
    /// <summary>
    /// The dialog has two mutually exclusive views: the recharge prompt and the VIP prompt.
    /// </summary>
    GameObject RechargePanel = null;
    GameObject VipPanel = null;
    UILabel VipDesc = null;
    UILabel VipLabel = null;

    /// <summary>
    /// Reads at least two game objects, two labels and three buttons from the attribute list in
    /// this order. Handlers are added without clearing, so this must run only once.
    /// </summary>
    void InitInspector()
    {
        AttributeList _attrlist = GetAttrList();

        List<GameObject> gameObjs = _attrlist.m_lstGameObj;
        List<UILabel> labels = _attrlist.m_lstLabel;
        List<UIButton> buttons = _attrlist.m_lstUIButton;
        RechargePanel = gameObjs[0];
        VipPanel = gameObjs[1];

        VipDesc = labels[0];
        VipLabel = labels[1];

        buttons[0].onClick.Add(new EventDelegate(OnRechargeBtnClick));
        buttons[1].onClick.Add(new EventDelegate(OnGoToVIPBtnClick));
        buttons[2].onClick.Add(new EventDelegate(OnCloseBtnClick));
    }

    public override void Awake()
    {
        InitInspector();

        HandleOnEnable(rootObj.name);

        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_OnUIObjActiveTrue, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_OnUIObjActiveFalse, HandleOnDisable);
    }

    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        InitRecharge();
        // ET_ShowVip is only received while the dialog is enabled, because HandleOnDisable removes
        // this registration.
        CEventManager.Instance.RegisterEvent<string, int>(EEventType.ET_ShowVip, InitVip);
    }

    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent<string, int>(EEventType.ET_ShowVip, InitVip);
    }

    //在控件被销毁时将其回收
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_OnUIObjActiveTrue, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_OnUIObjActiveFalse, HandleOnDisable);
    }

    /// <summary>
    /// Does nothing while Utils.IsInOtherWorld() is true. Otherwise it closes the dialog and any
    /// open skill-upgrade tip. If XianliRecommendPanel is not open yet, it opens it on the coin
    /// tab; if it is already open, it fires ET_ObtainXianGouCoin with a null object instead. Any
    /// gold-not-enough tip is closed last.
    /// </summary>
    public void OnRechargeBtnClick()
    {
        if (Utils.IsInOtherWorld())
        {
            return;
        }
        UIManager.CloseUI(UIInfo.TipsCommonDialog);
        if (UIManager.GetUIByUIInfo(UIInfo.TipsSkillUpgrade))
        {
            UIManager.CloseUI(UIInfo.TipsSkillUpgrade);
        }
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        if (UIManager.GetUIByUIInfo(UIInfo.XianliRecommendPanel) == null)
        {
            UIManager.ShowUI(UIInfo.XianliRecommendPanel, delegate (bool bSync, object[] vParam)
            {
                CEventManager.Instance.FireEvent<int>(EEventType.ET_XianGouCoin, (int)EFunctionTp.EFT_Coin);
            });
        }
        else
        {
            CEventManager.Instance.FireEvent<GameObject>(EEventType.ET_ObtainXianGouCoin, null);
        }


        if (UIManager.GetUIByUIInfo(UIInfo.TipsRechargeGoldNotEnough) != null)
        {
            UIManager.CloseUI(UIInfo.TipsRechargeGoldNotEnough);
        }
    }

    /// <summary>
    /// Always requests XianliRecommendPanel, selecting the EFT_LvLiBao tab through the show
    /// callback, without checking whether it is already open.
    /// </summary>
    public void OnGoToVIPBtnClick()
    {
        UIManager.CloseUI(UIInfo.TipsCommonDialog);
        UIManager.ShowUI(UIInfo.XianliRecommendPanel, delegate (bool bSync, object[] vParam)
        {
            CEventManager.Instance.FireEvent<int>(EEventType.ET_XianGouCoin, (int)EFunctionTp.EFT_LvLiBao);
        });
    }

    public void OnCloseBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        UIManager.CloseUI(UIInfo.TipsCommonDialog);
    }

    /// <summary>
    /// Default view, reset on each enable so a VIP view from the last showing does not persist.
    /// </summary>
    void InitRecharge()
    {
        VipPanel.SetActive(false);
        RechargePanel.SetActive(true);
    }

    /// <summary>
    /// Switches to the VIP view, coloring the description with the main UI content text color and
    /// showing nVip as plain text.
    /// </summary>
    void InitVip(string strDesc, int nVip)
    {
        VipPanel.SetActive(true);
        RechargePanel.SetActive(false);

        UIManager.SetLabel(VipDesc, ChatTool.SetTextColor(ColorManager.UITextColor[(int)ETextColorTp.ETCS_MainUIContent], strDesc));
        UIManager.SetLabel(VipLabel, nVip.ToString());
    }

    /// <summary>
    /// Show callback for this dialog. Any non-empty param array must hold a string at 0 and an int
    /// at 1; one element throws IndexOutOfRangeException, and wrong types throw
    /// InvalidCastException. An empty array leaves the recharge view.
    /// </summary>
    public static void OnOpenUI(bool bSucc, object[] param)
    {
        if (param.Length > 0)
        {
            CEventManager.Instance.FireEvent<string, int>(EEventType.ET_ShowVip, (string)param[0], (int)param[1]);
        }
    }
}

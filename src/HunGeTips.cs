/*
 * Drives a tips window for one HunGe entry. It lists the entry's attributes, shows whether the
 * player's experience and backpack item count meet its needs, and lets the player ask the server
 * to open it. Awake wires the buttons and the resource-loaded and disable listeners, which add or
 * drop the open-tips listener that calls Init with an id. Init stores the id and table row that
 * OnClickOpen later checks, so Init must run before the open button works. The opened state is
 * read from bit id-1 of the HuaJinMai mission data.
 */
using Shark;
using UnityEngine;

using ixlavo.hotfix;

public class HunGeTips : ComponentBase
{
    public GameObject m_AttrList;         //属性列表
    public GameObject m_Btn;              //操作按钮
    public UILabel m_NeedItem;            //所需物品
    public UILabel m_NeedExp;             //所需经验
    public UILabel m_Label;               //界面抬头
    public GameObject m_NeedInfo;         //需求信息
    public UILabel m_NameLabel;           //提示名称
    public GameObject m_MyPanel;          //UI界面
    public GameObject m_MyPanel2;         //开启状态

    private int nId;
    public UIItemCtrl vItemCtrl;
    #region 开关字段
    /// <summary>
    /// NGUI colour tags in [RRGGBBAA] form, placed before label text; a later [-] ends the colour.
    /// </summary>
    private const string Red = "[FF0A0AFF]";
    private const string Green = "[00C200FF]";
    #endregion


    private const int nMustItemId = 105101009;

    private Tab_HunGeBase vCurTab;

    public GameObject m_CloseBtn;     //关闭按钮

    public override void Awake()
    {
        // The list must hold eleven objects in this order, and slot 9 goes through CheckAndAddComp
        // to get its UIItemCtrl.
        var vAL = rootObj.GetComponent<AttributeList>().m_lstGameObj;

        m_AttrList = vAL[0];
        m_Btn = vAL[1];
        m_NeedItem = vAL[2].GetComponent<UILabel>();
        m_NeedExp = vAL[3].GetComponent<UILabel>();
        m_Label = vAL[4].GetComponent<UILabel>();
        m_NeedInfo = vAL[5];
        m_NameLabel = vAL[6].GetComponent<UILabel>();
        m_MyPanel = vAL[7];
        m_MyPanel2 = vAL[8];


        vItemCtrl = CheckAndAddComp<UIItemCtrl>(vAL[9]);

        m_CloseBtn = vAL[10];

        UIEventListener.Get(m_Btn).onClick = OnClickOpen;

        UIEventListener.Get(m_CloseBtn).onClick = OnClickClose;
        // Called directly so the open listener is registered now, not only on a later
        // resource-loaded event.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.EVENT_RES_LOADOVER, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.EVENT_DISABLE, HandleOnDisable);
    }



    public void HandleOnEnable(string str)
    {
        // Acts only when IsEqualObjName accepts the name, as with rootObj.name passed from Awake
        // and Dispose.
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent<int, Vector3>(EEventType.EVENT_OPEN_HUNGE_TIPS, Init);
    }

    public void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent<int, Vector3>(EEventType.EVENT_OPEN_HUNGE_TIPS, Init);
    }
    public void Init(int nHunGeId, Vector3 Pos)
    {
        EffectManager.Instance.CreateEffect("UIEffect/BG_UI_lingqu_tip_01", m_Btn, 0, "BG_FirstEffect");
        m_Label.text = StrDictionary.GetClientDictionaryString("#{98110}");

        nId = nHunGeId;

        // A set bit nHunGeId-1 marks the entry as opened, so the opened state replaces the button
        // and the requirement info. For id 1 this reads bit 0.
        if (BitOperator.GetBitFlag(GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MissionDataId_HuaJinMai), nHunGeId - 1) == true)
        {
            m_MyPanel.transform.localPosition = new Vector3(-25,-17);
            m_MyPanel2.SetActive(true);
            m_Btn.SetActive(false);
            m_NeedInfo.SetActive(false);
        }
        else
        {
            m_MyPanel2.SetActive(false);
            m_Btn.SetActive(true);
            m_NeedInfo.SetActive(true);
        }

        var Item = DataInstance<Tab_HunGeBase>.Instance.GetDataById(nId);

        vCurTab = Item;

        // An unknown id fires the show event and closes the window, leaving vCurTab null.
        if (Item == null)
        {
            CEventManager.Instance.FireEvent(EEventType.EVENT_SHOW_HUNGE_TIPS);
            UIManager.CloseUI(EUIType.EUIType_HunGeTips, true);
            return;
        }

        // Child i gets attribute i's name and value, so the list needs a child for each AttrIdList
        // entry, with AttrValueList in the same order.
        for (int i = 0; i < Item.AttrIdList.Count; i++)
        {
            string s = UIManager.GetAttrValueTxt(Item.AttrValueList[i], (EPropertyType)Item.AttrIdList[i]);

            string f = StrDictionary.GetClientDictionaryString("#{" + Item.AttrIdList[i] + "}");

            m_AttrList.transform.GetChild(i).Find("Name").GetComponent<UILabel>().text = f;
            m_AttrList.transform.GetChild(i).Find("Value").GetComponent<UILabel>().text = s;
        }

        if (GameManager.gameManager.PlayerDataPool.AttrData.CurExp >= Item.NeedExp)
        {
            m_NeedExp.text = Green + StrDictionary.GetClientDictionaryString("#{98117}", ixlavo.hotfix.Utils.GetExpString(GameManager.gameManager.PlayerDataPool.AttrData.CurExp), ixlavo.hotfix.Utils.GetExpString(Item.NeedExp));
        }
        else
        {
            m_NeedExp.text = Red + StrDictionary.GetClientDictionaryString("#{98117}", ixlavo.hotfix.Utils.GetExpString(GameManager.gameManager.PlayerDataPool.AttrData.CurExp), ixlavo.hotfix.Utils.GetExpString(Item.NeedExp));
        }

        int count = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(Item.NeedItemId);

        if (count >= Item.NeedItemCount)
        {
            m_NeedItem.text = Green + StrDictionary.GetClientDictionaryString("#{98116}", count.ToString(),Item.NeedItemCount.ToString());

            vItemCtrl.rootTransform.Find("NumLabel").GetComponent<UILabel>().text = count + "/" + Item.NeedItemCount.ToString();

            vItemCtrl.rootTransform.Find("Add1").gameObject.SetActive(false);
            
        }
        else
        {
            m_NeedItem.text = Red + StrDictionary.GetClientDictionaryString("#{98116}", count.ToString(), Item.NeedItemCount.ToString()); ;

            // Only the count is red here: holding 2 of 5 gives [FF0A0AFF]2[-]/5. The Add1 marker
            // shows only while the player is short.
            vItemCtrl.rootTransform.Find("NumLabel").GetComponent<UILabel>().text = Red + count + "[-]/" + Item.NeedItemCount.ToString();

            vItemCtrl.rootTransform.Find("Add1").gameObject.SetActive(true);
        }
        m_NameLabel.text = Item.Name;
        Games.Item.CItem vItem = new Games.Item.CItem();
        vItem.ItemId = Item.NeedItemId;
        vItem.ItemShowGetPath = true;
        vItemCtrl.ChangeItem(vItem);
        //默认是无点击事件，解决方法是让点击呼出提示界面前先删除UI绑定事件，后绑定事件
        vItemCtrl.rootTransform.gameObject.GetComponent<UIButton>().onClick.Clear();
        vItemCtrl.rootTransform.gameObject.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(vItemCtrl.BtnOnClick)));
    }

    public void OnClickOpen(GameObject m_Go)
    {

        // Opening needs the previous entry to be opened already, shown by bit nId-2; id 1 has no
        // previous entry. For nId 3 this tests bit 1, which is entry 2.
        if (nId == 1 || BitOperator.GetBitFlag(GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MissionDataId_HuaJinMai), nId - 2) == true)
        {

            // With enough items the request goes out at once. With too few items but enough
            // experience, a confirm box calls SrueOpen to send the same request; otherwise a tip
            // is shown.
            if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(vCurTab.NeedItemId) >= vCurTab.NeedItemCount)
            {

                var data = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenHunGe_Ask();

                data.Type = 1;

                NetworkSystem.Instance.SendMessage(data);

                OnClickClose(null);
            }
            else if(GameManager.gameManager.PlayerDataPool.AttrData.CurExp >= vCurTab.NeedExp)
            {
                MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{98118}"),
                    null, SrueOpen, null, null, null, NGUIText.Alignment.Left,-1,-1,StrDictionary.GetClientDictionaryString("#{1669104}"),
                    StrDictionary.GetClientDictionaryString("#{1669105}"));
            }
            else
            {
                MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{98112}"));
            }
        }
        else
        {
            // Finds the first unopened entry: if bits 0 and 1 are set, i stops at 2 and entry 3 is
            // named. With all twelve set, row 13 is looked up, and a missing row shows nothing.
            int i = 0;
            for (; i < 12; i++)
            {
                if (BitOperator.GetBitFlag(GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MissionDataId_HuaJinMai), i) == false)
                {
                    break;
                }
            }
            var tabHunGe = DataInstance<Tab_HunGeBase>.Instance.GetDataById(i+1);
            if (tabHunGe == null)
            {
                return;
            }

            MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{98111}", tabHunGe.Name));
        }
    }

    void SrueOpen(object param)
    {
        var data = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenHunGe_Ask();

        data.Type = 1;

        NetworkSystem.Instance.SendMessage(data);

        OnClickClose(null);
    }

    public void OnClickClose(GameObject m_Go)
    {
        CEventManager.Instance.FireEvent(EEventType.EVENT_SHOW_HUNGE_TIPS);
        // The close event carries the id, after the show event and before the window closes.
        CEventManager.Instance.FireEvent<int>(EEventType.EVENT_CLOSE_HUNGE_TIPS, nId);
        m_Btn.SetActive(false);
        UIManager.CloseUI(EUIType.EUIType_HunGeTips, true);
    }

    public override void Dispose()
    {
        // Drops the open-tips listener through the same name check, then removes the two
        // name-based listeners added in Awake.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.EVENT_RES_LOADOVER, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.EVENT_DISABLE, HandleOnDisable);
    }
}

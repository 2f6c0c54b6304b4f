/*
 * Drives a tips window for one MingGe entry. It lists the entry's attributes, shows the owned and
 * needed count of its required item, and lets the player ask the server to open it. Awake wires
 * the buttons and the resource-loaded and disable listeners, which add or drop the open-tips
 * listener that calls Init. Init stores the id and table row that OnClickOpen checks, so it must
 * run first. The opened state comes from bit id-1 of the MinTiEOu mission data.
 */
using UnityEngine;
using Shark;


public class MingGeTips : ComponentBase
{
    public GameObject m_AttrList;         //属性列表
    public GameObject m_Btn;              //操作按钮
    public UILabel m_NeedItem;            //所需物品
    public GameObject m_NeedInfo;         //需求信息
    public UILabel m_NameLabel;           //提示名称
    public GameObject m_MyPanel;          //UI界面
    public GameObject m_MyPanel2;         //开启状态

    private int nId;
    public UIItemCtrl vItemCtrl;
    #region 开关字段
    private const string Red = "[FF0A0AFF]";
    private const string Green = "[00C200FF]";
    #endregion


    private const int nMustItemId = 105101009;

    private Tab_MingGeBase vCurTab;

    public GameObject m_CloseBtn;     //关闭按钮

    public override void Awake()
    {
        // Nine objects in this order; slot 7 goes through CheckAndAddComp to get its UIItemCtrl.
        var vAL = GetAttrList().m_lstGameObj;

        m_AttrList = vAL[0];
        m_Btn = vAL[1];
        m_NeedItem = vAL[2].GetComponent<UILabel>();
        m_NeedInfo = vAL[3];
        m_NameLabel = vAL[4].GetComponent<UILabel>();
        m_MyPanel = vAL[5];
        m_MyPanel2 = vAL[6];


        vItemCtrl = CheckAndAddComp<UIItemCtrl>(vAL[7]);

        m_CloseBtn = vAL[8];

        UIEventListener.Get(m_Btn).onClick = OnClickOpen;

        UIEventListener.Get(m_CloseBtn).onClick = OnClickClose;
        // Registers the open listener at once, instead of waiting for a resource-loaded event with
        // this window's name.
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
        CEventManager.Instance.RegisterEvent<int, Vector3>(EEventType.EVENT_OPEN_MINGGE_TIPS, Init);
    }

    public void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent<int, Vector3>(EEventType.EVENT_OPEN_MINGGE_TIPS, Init);
    }
    public void Init(int nMingGeId, Vector3 Pos)
    {
        EffectManager.Instance.CreateEffect("UIEffect/BG_UI_lingqu_tip_01", m_Btn, 0, "BG_FirstEffect");

        nId = nMingGeId;

        // A set bit nMingGeId-1 marks the entry as opened, so the opened state replaces the button
        // and the item need. Id 1 reads bit 0.
        if (BitOperator.GetBitFlag(GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MissionDataId_MinTiEOu), nMingGeId - 1) == true)
        {
            m_MyPanel.transform.localPosition = new Vector3(-25, -17);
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

        var Item = DataInstance<Tab_MingGeBase>.Instance.GetDataById(nId);

        vCurTab = Item;
        // An unknown id fires the show event and closes the window, and vCurTab stays null.
        if (Item == null)
        {
            CEventManager.Instance.FireEvent(EEventType.EVENT_SHOW_MINGGE_TIPS);
            UIManager.CloseUI(EUIType.EUIType_MingGeTips, true);
            return;
        }


        // Fills child i with attribute i, so the list needs a child for each AttrIdList entry,
        // with AttrValueList in the same order.
        for (int i = 0; i < Item.AttrIdList.Count; i++)
        {
            string s = UIManager.GetAttrValueTxt(Item.AttrValueList[i], (EPropertyType)Item.AttrIdList[i]);

            string f = StrDictionary.GetClientDictionaryString("#{" + Item.AttrIdList[i] + "}");

            m_AttrList.transform.GetChild(i).Find("Name").GetComponent<UILabel>().text = f;
            m_AttrList.transform.GetChild(i).Find("Value").GetComponent<UILabel>().text = s;
        }

        int count = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(Item.NeedItemId);

        if (count >= Item.NeedItemCount)
        {
            m_NeedItem.text = Green + StrDictionary.GetClientDictionaryString("#{98208}", count.ToString(), Item.NeedItemCount.ToString());

            vItemCtrl.rootTransform.Find("NumLabel").GetComponent<UILabel>().text = count + "/" + Item.NeedItemCount.ToString();

            vItemCtrl.rootTransform.Find("Add1").gameObject.SetActive(false);
        }
        else
        {
            m_NeedItem.text = Red + StrDictionary.GetClientDictionaryString("#{98208}", count.ToString(), Item.NeedItemCount.ToString()); ;

            // Only the count is red: holding 1 of 4 gives [FF0A0AFF]1[-]/4, and Add1 appears while
            // the player is short.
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
        // After the clear, BtnOnClick is the only handler, however often Init runs.
        vItemCtrl.rootTransform.gameObject.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(vItemCtrl.BtnOnClick)));
    }

    public void OnClickOpen(GameObject m_Go)
    {

        // Unless nId is 1, the previous entry must be opened (bit nId-2). Enough items then sends
        // the request with Type 1 and closes the window; otherwise a tip is shown.
        if (nId == 1 || BitOperator.GetBitFlag(GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MissionDataId_MinTiEOu), nId - 2) == true)
        {

            if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(vCurTab.NeedItemId) >= vCurTab.NeedItemCount)
            {
                var data = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenMingGe_Ask();

                data.Type = 1;

                NetworkSystem.Instance.SendMessage(data);

                OnClickClose(null);
            }
            else
            {
                MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{98209}"));
            }
        }
        else
        {
            // Names entry i+1 for the first unset bit among 0 to 11. With all twelve set, row 13
            // is looked up, and a missing row shows nothing.
            int i = 0;
            for (; i < 12; i++)
            {
                if (BitOperator.GetBitFlag(GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MissionDataId_MinTiEOu), i) == false)
                {
                    break;
                }
            }
            var tabHunGe = DataInstance<Tab_MingGeBase>.Instance.GetDataById(i + 1);
            if (tabHunGe == null)
            {
                return;
            }

            MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{98207}", tabHunGe.Name));
        }
    }

    void SrueOpen(object param)
    {
        var data = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenMingGe_Ask();

        data.Type = 1;

        NetworkSystem.Instance.SendMessage(data);

        OnClickClose(null);
    }

    public void OnClickClose(GameObject m_Go)
    {
        // Fires the MingGe show event, so whatever listens to that event reacts here as well.
        CEventManager.Instance.FireEvent(EEventType.EVENT_SHOW_MINGGE_TIPS);
        // The close event carries the id, so its listeners know which entry's window closed.
        CEventManager.Instance.FireEvent<int>(EEventType.EVENT_CLOSE_MINGGE_TIPS, nId);
        m_Btn.SetActive(false);
        UIManager.CloseUI(EUIType.EUIType_MingGeTips, true);
    }


    public override void Dispose()
    {
        // Drops the open-tips listener through the name check, then removes the listeners added in
        // Awake.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.EVENT_RES_LOADOVER, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.EVENT_DISABLE, HandleOnDisable);
    }
}

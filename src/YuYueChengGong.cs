/*
 * Panel that shows the player's and partner's icons, a fixed reward item, and text built with a
 * scene start time. Awake binds its widgets from the attribute list by fixed index, wires the
 * three buttons and fills the icons and item. It also registers InitLabelInfo for MSG_MarrayEnter,
 * both directly and through events 1311 and 1312, which register and unregister it for the panel
 * whose object name matches. Dispose removes these registrations. The first button and the close
 * button just close the panel; the second closes it and opens the MarryWenJuan UI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Games.Item;
using Games.GlobeDefine;

public class YuYueChengGong : ComponentBase
{
    public UISprite m_Sprite_1;

    public UISprite m_Sprite_2;

    public UILabel m_Label_1;

    public UILabel m_Label_2;

    public UILabel m_Label_3;

    public UIItemCtrl m_ItemCtrl;

    public GameObject m_Btn_1;

    public GameObject m_Btn_2;

    public GameObject m_CloseBtn;

    /// <summary>
    /// Indexed by a MenPai value divided by 10; for example, MenPai 23 selects index 2.
    /// </summary>
    private string[] Icons = new string[] { "", "touxing-icon-02", "touxing-icon-04", "touxing-icon-01", "touxing-icon-05" };

    public override void Awake()
    {
        // The list order is fixed: two sprites, three labels, the item slot, then two buttons and
        // the close button at indices 6 to 8.
        List<GameObject> lst = GetAttrList().m_lstGameObj;

        m_Sprite_1 = lst[0].GetComponent<UISprite>();
        m_Sprite_2 = lst[1].GetComponent<UISprite>();
        m_Label_1 = lst[2].GetComponent<UILabel>();
        m_Label_2 = lst[3].GetComponent<UILabel>();
        m_Label_3 = lst[4].GetComponent<UILabel>();

        m_ItemCtrl = CheckAndAddComp<UIItemCtrl>(lst[5]);

        m_Btn_1 = lst[6];
        m_Btn_2 = lst[7];
        m_CloseBtn = lst[8];


        UIEventListener.Get(m_Btn_1).onClick = OnClickClose;
        UIEventListener.Get(m_Btn_2).onClick = OnClickBtn;
        UIEventListener.Get(m_CloseBtn).onClick = OnClickClose;

        InitPanel();

        // Called directly with the panel's own name so the label handler is registered without
        // waiting for event 1311.
        HandleOnEnable(base.rootObj.name);

        CEventManager.Instance.RegisterEvent<string>((EEventType)1311, new MyEventHandler<string>(HandleOnEnable));
        CEventManager.Instance.RegisterEvent<string>((EEventType)1312, new MyEventHandler<string>(HandleOnDisable));
    }

    public void HandleOnEnable(string vStr)
    {
        // Events carry an object name, and only the panel with that name reacts.
        if (!base.IsEqualObjName(vStr))
        {
            return;
        }

        CEventManager.Instance.RegisterEvent<int>(EEventType.MSG_MarrayEnter, InitLabelInfo);
    }

    public void HandleOnDisable(string vStr)
    {
        if (!base.IsEqualObjName(vStr))
        {
            return;
        }

        CEventManager.Instance.UnRegisterEvent<int>(EEventType.MSG_MarrayEnter, InitLabelInfo);
    }

    public override void Dispose()
    {
        HandleOnDisable(base.rootObj.name);

        // Fresh delegate instances are passed to unregister; C# delegates compare equal when they
        // wrap the same method on the same object.
        CEventManager.Instance.UnRegisterEvent<string>((EEventType)1311, new MyEventHandler<string>(HandleOnEnable));
        CEventManager.Instance.UnRegisterEvent<string>((EEventType)1312, new MyEventHandler<string>(HandleOnDisable));
    }


    private void InitPanel()
    { 
        CItem item = new CItem();
        item.ItemId = 103051001;
        item.ItemCount = 1;

        m_ItemCtrl.ChangeItem(item);
        m_ItemCtrl.m_ShowGetPath = false;

        // Existing click handlers are cleared first so only the item's own BtnOnClick runs.
        m_ItemCtrl.rootTransform.gameObject.GetComponent<UIButton>().onClick.Clear();
        m_ItemCtrl.rootTransform.gameObject.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_ItemCtrl.BtnOnClick));

        Shark.Tab_RoleBaseAttr tab = Shark.DataInstance<Shark.Tab_RoleBaseAttr>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10);

        // A missing role row closes the panel before any icon is set.
        if (tab == null)
        {
            OnClickClose(null);
            return;
        }

        //宝宝性别0时      情侣性别1
        if (tab.Sex == 0)
        {
            // Here the player's icon goes in the first sprite and the partner's in the second; the
            // else branch reverses them. A partner MenPai of -1 leaves the partner sprite
            // unchanged.
            m_Sprite_1.spriteName = Icons[GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10];
            int jobId = GameManager.gameManager.MarryManager.GetParnetMenPai();
            if (jobId != -1)
                m_Sprite_2.spriteName = Icons[jobId / 10];
        }
        else
        {
            m_Sprite_2.spriteName = Icons[GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10];
            int jobId = GameManager.gameManager.MarryManager.GetParnetMenPai();
            if (jobId != -1)
                m_Sprite_1.spriteName = Icons[jobId / 10];
        }
    }

    private void InitLabelInfo(int HunLiId)
    {
        // The scene row is read at HunLiId + 1, so id 0 reads row 1. A missing row leaves the
        // labels as they were.
        Shark.Tab_MarrySceneInfo tab = Shark.DataInstance<Shark.Tab_MarrySceneInfo>.Instance.GetDataById(HunLiId + 1);

        if (tab == null)
            return;

        // Multiplying by 10000 turns the server time into DateTime ticks (100 ns each, counted
        // from year 1), so the value is read as milliseconds on that scale.
        DateTime now = new DateTime(ServerTimeHelper.CurServerTime * 10000);

        // StartTime / 10000 gives the first two digits and (StartTime / 100) % 100 the next two,
        // each padded to two places; for example, 193000 becomes 19:30 and 90500 becomes 09:05.
        string strTime = now.Month + StrDictionary.GetClientDictionaryString("#{1662041}") + //"月"
                         now.Day + StrDictionary.GetClientDictionaryString("#{1663083}") + //"号"
                         (tab.StartTime / 10000).ToString("00") + ":" +
                         ((tab.StartTime / 100) % 100).ToString("00");

        m_Label_1.text = StrDictionary.GetClientDictionaryString("#{34553}", GameManager.gameManager.PlayerDataPool.PartnerName, strTime);

        m_Label_2.text = StrDictionary.GetClientDictionaryString("#{34554}");

        m_Label_3.text = StrDictionary.GetClientDictionaryString("#{34555}");
    }

    public void OnClickClose(GameObject m_Go)
    {
        UIManager.CloseUI(UIInfo.YuYueChengGong, true, false, null);
    }

    public void OnClickBtn(GameObject m_Go)
    {
        // The panel closes before the next UI is opened.
        OnClickClose(null);

        UIManager.ShowUI(UIInfo.MarryWenJuan, null);
    }
}

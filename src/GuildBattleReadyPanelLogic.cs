/*
 * Fills a guild battle ready panel with up to sixteen guild names from the battle data and colours
 * the week label by whether today is the configured first-round weekday. Awake binds the widgets,
 * sets the fixed title and time labels, redraws once, then subscribes to panel-open events so each
 * later opening of this panel redraws it; Dispose drops that subscription.
 */
using UnityEngine;
using System.Collections.Generic;
using Shark;
using System;

class GuildBattleReadyPanelLogic : ComponentBase
{
    GameObject Tips;

    UIButton EnterSceneBtn;
    GuildBattleData GuildBattleInfo { get { return GameManager.gameManager.GuildManager.GuildBattle; } }

    /// <summary>
    /// One label per guild slot, bound to labels 5 through 20 of the attribute list, so that list
    /// needs at least 21 labels.
    /// </summary>
    UILabel[] GuildList = new UILabel[16];

    UILabel Title;
    UILabel Time;

    UILabel WeekLabel;
    UILabel OneRoundLabel;
    UILabel TwoRoundLabel;


    public override void Awake()
    {
        //初始化
        InitInspector();

        UIManager.SetLabel(Title, ChatTool.SetTextColor("[A7B4CEFF]", StrDictionary.GetClientDictionaryString("#{14002}")));

        UIManager.SetLabel(Time, ChatTool.SetTextColor("[A7B4CEFF]", StrDictionary.GetClientDictionaryString("#{14003}", UITool.GetTimeString(GameManager.gameManager.ServerCfg.GuildBattleReadyTime))));

        //更新显示信息
        HandleOnEnable(rootObj.name);
        //事件注册
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_Event_OpenPanel, new MyEventHandler<string>(HandleOnEnable));

    }


    void InitInspector()
    {
        //List
        List<GameObject> gameobjs = GetAttrList().m_lstGameObj;
        List<UILabel> lstLabel = GetAttrList().m_lstLabel;
        List<UISprite> lstSprite = GetAttrList().m_lstSprite;
        List<UITexture> lstTexture = GetAttrList().m_lstTexture;
        List<UIButton> uiButton = GetAttrList().m_lstUIButton;

        Tips = gameobjs[0];
        EnterSceneBtn = uiButton[0];

        Title = lstLabel[0];
        Time = lstLabel[1];
        WeekLabel = lstLabel[2];
        OneRoundLabel = lstLabel[3];
        TwoRoundLabel = lstLabel[4];

        for (int i = 0; i < GuildList.Length; i++)
        {
            GuildList[i] = lstLabel[i + 5];
        }
    }

    /// <summary>
    /// Awake passes the panel's own name, while the open-panel event passes the name of whichever
    /// panel opened, so the redraw runs only when that name matches this panel.
    /// </summary>
    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str)) { return; }

         Init();

    }

    void Init()
    {

        int id = 0;
        // Names are placed in dictionary enumeration order; with 5 entries labels 0 to 4 are shown
        // and the loop below hides labels 5 to 15.
        foreach (var item in GuildBattleInfo.GuildBattleGuidDic)
        {
            if (id >= GuildList.Length) { break; }

            GuildList[id].gameObject.SetActive(true);
            UIManager.SetLabel(GuildList[id], item.Value);
            id++;
        }

        for (int i = id; i < GuildList.Length; i++)
        {
            GuildList[i].gameObject.SetActive(false);
        }

        Tips.SetActive(GuildBattleInfo.GuildBattleGuidDic.Count >= 16);

        // One DateTime tick is 100 ns, so multiplying by 10000 treats the server time as a count
        // of milliseconds.
        DateTime DatatrTime = new DateTime(ServerTimeHelper.CurServerTime*10000);

        // Sunday is mapped to 7 so days run 1 to 7, and the config value is integer-divided by
        // 10000; a value of 53000 gives 5 and matches only on Friday.
        bool IsCurWeek = (DatatrTime.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)DatatrTime.DayOfWeek) == GameManager.gameManager.ServerCfg.GuildBattleOneRoundTime / 10000;

        UIManager.SetLabelColor(WeekLabel, IsCurWeek ? ColorManager.ItemQualityColor[0] : ColorManager.UITextColor[3]);
        UIManager.SetLabelColor(OneRoundLabel, ColorManager.UITextColor[3]);
        UIManager.SetLabelColor(TwoRoundLabel, ColorManager.UITextColor[3]);
        EnterSceneBtn.isEnabled = false;

    }

    public override void Dispose()
    {
        //资源销毁
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_Event_OpenPanel, new MyEventHandler<string>(HandleOnEnable));
    }
}

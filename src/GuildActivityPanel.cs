/*
 * Builds the guild activity list from Tab_GuildActiveBase and runs each row's join button. Awake
 * reads the two icon atlases, the grid and the row template, then creates one row per table entry.
 * Each row is named after its activity id so that click handlers can read the id back from the
 * button's parent. The transmit button checks guild membership, the unlock level and the open time
 * in that order, then closes UI 100 and starts auto-pathing toward an NPC.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Shark;
using Games.LogicObj;

public class GuildActivityPanel : ComponentBase
{

    enum EActivityShowType
    {
        Type_Level,
        /// <summary>
        /// These values must match the numbers stored in Tab_ActivityBase.ShowType that
        /// IsReachLevel switches on.
        /// </summary>
        Type_Realm
    }

    GameObject m_Grid;
    GameObject m_ActivityUnit;
    bool mHaveEnoughLevel;
    bool mHaveEnoughRealm;
    bool mHaveRightTime;
    GameObject mLastClickedActivity;
    int mClickedActivityId;
    /// <summary>
    /// Two icon atlases, chosen by an item's IconAtlasName, where 1 means slot 0 and 2 means slot
    /// 1.
    /// </summary>
    UIAtlas[] m_Atlas = new UIAtlas[2];


    public override void Awake()
    {
        InitInspector();
        Start();
    }

    private void InitInspector()
    {
        AttributeList _l = GetAttrList();
        List<GameObject> _goList = _l.m_lstGameObj;
        List<UILabel> _uiLabelList = _l.m_lstLabel;
        List<UISprite> _uiSpriteList = _l.m_lstSprite;
        List<UITexture> _uiTextureList = _l.m_lstTexture;
        List<UIButton> _uiBtnlst = _l.m_lstUIButton;
        for (int i = 0; i < m_Atlas.Length; i++)
        {
            // The first two game-object slots hold the atlases, so the grid and template are read
            // from slots 2 and 3.
            m_Atlas[i] = _goList[i].GetComponent<UIAtlas>();
        }
        m_Grid = _goList[2];
        m_ActivityUnit = _goList[3];
    }

    private void Start()
    {
        InitActivity();

    }

    private void InitActivity()
    {
        int lenth = DataInstance<Tab_GuildActiveBase>.Instance.GetData().Count;
        for (int i = 0; i < lenth; i++)
        {
            // Rows are looked up by id i + 1, so the table is expected to use ids 1 to Count with
            // no gaps.
            Tab_GuildActiveBase tempData = DataInstance<Tab_GuildActiveBase>.Instance.GetDataById(i + 1);
            GameObject temp = NGUITools.AddChild(m_Grid, m_ActivityUnit);
            // The row's name is its activity id. OnClickTransmitBtn and OnClickOpenBtn parse it
            // back from the button's parent with int.Parse.
            temp.name = (i + 1).ToString();
            Tab_CommonItem tempItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(tempData.IconItemId);
            if (tempItem != null)
            {
                // With IconAtlasName 2 this picks m_Atlas[1]. The icon is set only when the item
                // row exists.
                temp.transform.Find("ActivityItemIcon/Sprite/Icon").GetComponent<UISprite>().atlas = m_Atlas[tempItem.IconAtlasName - 1];
                temp.transform.Find("ActivityItemIcon/Sprite/Icon").GetComponent<UISprite>().spriteName = tempItem.Icon;
            }
            temp.transform.Find("ActivityItemIcon/LabelName").GetComponent<UILabel>().text = tempData.Name;
            temp.transform.Find("ActivityItemIcon/LabelValue").GetComponent<UILabel>().text = tempData.UnlockType;


            temp.transform.Find("Time").GetComponent<UILabel>().text = tempData.OpenType;
            temp.transform.Find("Detail").GetComponent<UILabel>().text = tempData.Descript;
            // GetBtnName returns null for target types it does not list, which leaves that label
            // empty.
            temp.transform.Find("JoinBtn/Name").GetComponent<UILabel>().text = GetBtnName(tempData.TargetType);
            GameObject go = temp.transform.Find("JoinBtn").gameObject;
            // Only change-map and build targets get a click handler here. Rows with any other
            // target type have a button that does nothing.
            if (tempData.TargetType == (int)Games.LogicObj.COND_TYPE.COND_CHANGEMAP)
            {
                UIEventListener.Get(go).onClick = OnClickTransmitBtn;
            }
            else if (tempData.TargetType == (int)Games.LogicObj.COND_TYPE.COND_BUILD)
            {
                UIEventListener.Get(go).onClick = OnClickGuildMissionBtn;
            }
        }
        m_Grid.GetComponent<UIGrid>().Reposition();

    }

    string GetBtnName(int type)
    {
        string name = null;
        switch (type)
        {
            case (int)Games.LogicObj.COND_TYPE.COND_UIEVENT:
            case (int)Games.LogicObj.COND_TYPE.COND_ITEM:
            case (int)Games.LogicObj.COND_TYPE.COND_BUILD:
                name = StrDictionary.GetClientDictionaryString("#{1663059}");
                break;
            case (int)Games.LogicObj.COND_TYPE.COND_CHANGEMAP:
                name = StrDictionary.GetClientDictionaryString("#{1663060}");
                break;
        }
        return name;
    }

    public void OnClickGuildMissionBtn(GameObject go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        GameManager.gameManager.MissionManager.ShowGuildRoundReward();
    }

    public void OnClickOpenBtn(GameObject go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        // Reads the activity id from the row name and opens the UI whose id is the first target
        // parameter.
        Tab_GuildActiveBase tempTab = DataInstance<Tab_GuildActiveBase>.Instance.GetDataById((int.Parse(go.transform.parent.name)));
        if (tempTab == null)
        {
            Debug.LogError("Can not Get The GuildActiveBase Tabel");
            return;
        }

        UIManager.ShowUI((int)tempTab.TargetParamList[0], null);
    }

    public void OnClickTransmitBtn(GameObject go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021);
        int tempId = int.Parse(go.transform.parent.name);
        // A GuildId of -1 means the player has no guild: it shows tip 3212 and does nothing more.
        if(GameManager.gameManager.PlayerDataPool.GuildId == -1)
        {
            MessageTipManager.ShowTips(3212);
            return;
        }
        // IsReachLevel shows its own tip when it fails, so there is nothing to show here.
        if (!IsReachLevel(tempId))
        {
            return;
        }

        if (!IsOpenRightTime(tempId))
        {
            CEventManager.Instance.FireEvent(EEventType.ET_CLIENT_SHOWTIP, StrDictionary.GetClientDictionaryString("#{3266}"));
            return;
        }
        // The panel closes before the path is built, and only after every check has passed.
        UIManager.CloseUI(100, false, false, null);
        Tab_GuildActiveBase tempTab = DataInstance<Tab_GuildActiveBase>.Instance.GetDataById(tempId);
        if (tempTab != null)
        {
            // Target parameters 0, 2 and 3 set the destination. Parameter 1 is passed to BuildPath
            // together with OnSelectNPC.
            AutoSearchPoint searchPoint = new AutoSearchPoint((int)tempTab.TargetParamList[0],
                tempTab.TargetParamList[2], tempTab.TargetParamList[3], -1);
            searchPoint.ChangeSenceType = (int)ChangeSenceType.GuildActiveTransmit;
            GameManager.gameManager.AutoSearch.BuildPath(searchPoint, true, true, 2f, OnSelectNPC, tempTab.TargetParamList[1]);

        }
    }

    void OnClickGuildBoss(GameObject go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
            Shark.GC_DispatchEventList.CG_GetGuildBossData _messageCG_GetGuildBossData = new Shark.GC_DispatchEventList.CG_GetGuildBossData();
            NetworkSystem.Instance.SendMessage(_messageCG_GetGuildBossData);
    }

    void OnSelectNPC(params object[] vParams)
    {
        // The first callback argument is read as an NPC role base id. If no character with that id
        // is in the scene, nothing is selected.
        int npcId = Convert.ToInt32(vParams[0]);
        Obj_Character findTarget = Singleton<ObjManager>.Instance.FindObjCharacterInSceneByRoleBaseId(npcId);
        if (findTarget != null)
        {
            Singleton<ObjManager>.Instance.MainPlayer.OnSelectTarget(findTarget);
        }
    }

    /// <summary>
    /// 判断帮派副本是否到达开启等级
    /// </summary>
    bool IsReachLevel(int activeId)
    {
        // Starts as true, so a ShowType that is neither level nor realm lets the player in.
        bool bCanAccess = true;
        Tab_GuildActiveBase tempTab = DataInstance<Tab_GuildActiveBase>.Instance.GetDataById(activeId);
        if (tempTab == null)
        {
            Debug.LogError("Can not Get The GuildActiveBase Tabel");
            return false;
        }
        Tab_ActivityBase tempActTab = DataInstance<Tab_ActivityBase>.Instance.GetDataById(tempTab.ActivityID);
        if (tempActTab == null)
        {
            Debug.LogError("Can not Get The ActivityBase Tabel");
            return false;
        }
        switch (tempActTab.ShowType)
        {
            case (int)EActivityShowType.Type_Level:
                // For example, a player at level 29 against a ShowLevel of 30 gets tip 8516 and is
                // refused. Level 30 passes.
                if (GameManager.gameManager.PlayerDataPool.AttrData.Level < tempActTab.ShowLevel)
                {
                    CEventManager.Instance.FireEvent(EEventType.ET_CLIENT_SHOWTIP, StrDictionary.GetClientDictionaryString("#{8516}"));
                    bCanAccess = false;
                }
                break;
            case (int)EActivityShowType.Type_Realm:
                // For realm activities the same ShowLevel field is compared with the player's
                // realm advanced ID instead of the level.
                if (GameManager.gameManager.PlayerDataPool.RealmData.AdvancedData.ID < tempActTab.ShowLevel)
                {
                    CEventManager.Instance.FireEvent(EEventType.ET_CLIENT_SHOWTIP, StrDictionary.GetClientDictionaryString("#{8517}"));
                    bCanAccess = false;
                }
                break;
        }
        return bCanAccess;
    }

    /// <summary>
    /// 判断帮派副本是否到开启时间
    /// </summary>
    bool IsOpenRightTime(int activeId)
    {
        // Starts as false, so a missing row, an empty time list, or no matching window all mean
        // closed.
        bool result = false;
        Tab_GuildActiveBase tempTab = DataInstance<Tab_GuildActiveBase>.Instance.GetDataById(activeId);
        if (tempTab == null)
        {
            Debug.LogError("Can not Get The GuildActiveBase Tabel");
            return result;
        }
        Tab_ActivityBase tempActTab = DataInstance<Tab_ActivityBase>.Instance.GetDataById(tempTab.ActivityID);
        if (tempActTab == null)
        {
            Debug.LogError("Can not Get The ActivityBase Tabel");
            return result;
        }
        for (int i = 0; i < tempActTab.OpenTimeList.Count; i++)
        {
            // A -1 in either list ends the scan, so later pairs are never checked.
            if (tempActTab.OpenTimeList[i] == -1 || tempActTab.EndTimeList[i] == -1)
            {
                break;
            }
            // An open time and an end time at the same index form one window. The first window
            // whose begin and end checks both pass makes the activity open.
            if (Shark.TimeCheckHelp.Instance.IsTrigger_BeginTime((ETimeType)(tempActTab.OpenTimeType), tempActTab.OpenTimeList[i])
            && Shark.TimeCheckHelp.Instance.IsTrigger_EndTime((ETimeType)tempActTab.OpenTimeType, tempActTab.EndTimeList[i]))
            {
                result = true;
                break;
            }
        }

        return result;
    }
}

/*
 * Lists the stages of this play mode as tags, one per table row, each marked done or not done from
 * the player's per-stage list. Clicking a tag highlights it with an effect, pathfinds to the
 * stage's position in the current scene, and on arrival selects one of two candidate monsters and
 * starts auto combat. A game event flags a stage done and updates its tag. The panel builds itself
 * and subscribes to that event when its root is enabled, and unsubscribes when it is disabled or
 * disposed; a separate help panel slides in and out on a button and a mask.
 */
using Shark;
using Games;
using Games.LogicObj;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShenWangYouLeChangStagePanel : ComponentBase
{
    //UI变量
    public GameObject m_HowToPlayBtn;
    public GameObject m_HowToPlayPanel;
    public UIGrid m_Grid;
    public UIScrollView m_ScrollView;
    public GameObject m_Tag;
    public GameObject m_Effect;

    /// <summary>
    /// Runs for every enable broadcast but acts only when the name matches this panel's root; each
    /// enable rebuilds the whole tag list.
    /// </summary>
    void HandleOnEnable(string str)
    {
        if (IsEqualObjName(str) == false)
            return;
        CEventManager.Instance.RegisterEvent<int>(EEventType.PveGameManagerTag, UpdateTagStage);
        m_HowToPlayPanel.transform.Find("Label").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{97303}");

        InitPanel();
    }

    void HandleOnDisable(string str)
    {
        if (IsEqualObjName(str) == false)
            return;
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.PveGameManagerTag, UpdateTagStage);
    }

    #region Unity回调

    public override void Awake()
    {
        // Slots 0 to 5 of the attribute list fill the six UI fields in the order they are
        // declared.
        List<GameObject> m_Objects = GetAttrList().m_lstGameObj;

        m_HowToPlayBtn = m_Objects[0];
        m_HowToPlayPanel = m_Objects[1];
        m_Grid = m_Objects[2].GetComponent<UIGrid>();
        m_ScrollView = m_Objects[3].GetComponent<UIScrollView>();
        m_Tag = m_Objects[4];
        m_Effect = m_Objects[5];

        // Clearing before adding keeps exactly one handler even if Awake runs on an object that
        // already has listeners.
        m_HowToPlayBtn.GetComponent<UIButton>().onClick.Clear();
        m_HowToPlayBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClickHowToPlay));
        m_HowToPlayPanel.transform.Find("Mask").GetComponent<UIButton>().onClick.Clear();
        m_HowToPlayPanel.transform.Find("Mask").GetComponent<UIButton>().onClick.Add(new EventDelegate(CloseHowToPlayPanel));

        // Called directly because the panel may already be enabled before the enable broadcast is
        // subscribed.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnDisable, HandleOnDisable);
    }

    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnDisable, HandleOnDisable);
    }
    #endregion

    #region UI函数

    //初始化界面
    public void InitPanel()
    {
        // Old tags are removed first so rebuilding never duplicates them.
        NGUITools.DestroyChildren(m_Grid.transform);

        foreach (var current_data in DataInstance<Tab_ShenWangYouLeChang>.Instance.GetData())
        {
            Tab_ShenWangYouLeChang data = current_data.Value;
            if (data != null)
            {
                GameObject obj = NGUITools.AddChild(m_Grid.gameObject, m_Tag);
                // The tag's name carries the table id, which OnClickTag parses back and
                // UpdateTagStage finds by path.
                obj.name = data.Id.ToString();
                obj.transform.Find("Name").GetComponent<UILabel>().text = data.MonsterName;

                // The done list is indexed by Id - 1; a row whose Id exceeds the list's count
                // appends one false, so with count 2 and Id 3 slot 2 then exists.
                if (GameManager.gameManager.PlayerDataPool.ShenWangYouLeChangList.Count < data.Id)
                {
                    GameManager.gameManager.PlayerDataPool.ShenWangYouLeChangList.Add(false);
                }

                if (GameManager.gameManager.PlayerDataPool.ShenWangYouLeChangList[data.Id - 1])
                {
                    obj.transform.Find("Stage").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1669231}");
                }
                else
                {
                    obj.transform.Find("Stage").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1669232}");
                }
                obj.gameObject.SetActive(true);
                // The click listener sits on the Container child, so OnClickTag climbs to the
                // parent to reach the named tag.
                UIEventListener.Get(obj.transform.Find("Container").gameObject).onClick = OnClickTag;
            }
        }
        m_Grid.Reposition();
    }

    //点击了一个标签，自动开始游戏
    public void OnClickTag(GameObject m_go)
    {
        m_go = m_go.transform.parent.gameObject;
        int TagId = int.Parse(m_go.name);
        Tab_ShenWangYouLeChang TagData = DataInstance<Tab_ShenWangYouLeChang>.Instance.GetDataById(TagId);
        if (TagData == null)
        {
            return;
        }

        // The highlight effect lives under each tag's Container, so clearing every Container
        // removes the previous selection before this one is marked.
        for (int i = 0; i < m_Grid.transform.childCount; i++)
        {
            NGUITools.DestroyChildren(m_Grid.GetChild(i).Find("Container"));
        }
        GameObject.Instantiate(m_Effect, m_go.transform.Find("Container"));
        m_go.transform.Find("Container").GetChild(0).transform.localScale = new Vector3(0.82f, 0.5f, 1);
        m_go.transform.Find("Container").GetChild(0).transform.localPosition = new Vector3(0, 12, 0);
        // The target is in the current scene at the row's PosX and PosZ; the two RoleBaseIDList
        // entries are passed to BuildPath along with AutoCombat as the arrival callback.
        AutoSearchPoint point = new AutoSearchPoint(GameManager.gameManager.PlayerDataPool.CurSceneClassId, TagData.PosX, TagData.PosZ, -1);
        point.ChangeSenceType = 2;
        GameManager.gameManager.AutoSearch.BuildPath(point, false, false, 2, AutoCombat, TagData.RoleBaseIDList[0], TagData.RoleBaseIDList[1]);
    }

    //进入游戏
    void AutoCombat(object[] param)
    {
        // Both params are cast to int as role base ids, each shifted by player level divided by 20
        // with integer division: base 5000 at level 45 gives 5002. The first id is tried, then the
        // second.
        int monsterId = (int)param[0];
        Obj_Character obj_char = Singleton<ObjManager>.Instance.FindObjCharacterInSceneByRoleBaseId(monsterId + GameManager.gameManager.PlayerDataPool.AttrData.Level / 20);
        if (obj_char != null)
        {
            Singleton<ObjManager>.Instance.MainPlayer.OnSelectTarget(obj_char, true);
        }
        else
        {
            monsterId = (int)param[1];
            obj_char = Singleton<ObjManager>.Instance.FindObjCharacterInSceneByRoleBaseId(monsterId + GameManager.gameManager.PlayerDataPool.AttrData.Level / 20);
            if (obj_char != null)
            {
                Singleton<ObjManager>.Instance.MainPlayer.OnSelectTarget(obj_char, true);
            }
        }
        // Auto combat starts even when neither monster is found, just without a selected target.
        Singleton<ObjManager>.GetInstance().MainPlayer.EnterAutoCombat();
    }

    //更新标签
    void UpdateTagStage(int nTagId)
    {
        // Expects the done list to already hold slot nTagId - 1, as InitPanel ensures for the rows
        // it built.
        GameManager.gameManager.PlayerDataPool.ShenWangYouLeChangList[nTagId - 1] = true;
        m_Grid.transform.Find(nTagId.ToString() + "/Stage").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1669231}");
    }

    //点击打开玩法说明
    public void OnClickHowToPlay()
    {
        // Each click swaps the from and to values of both tweens and replays them from the start,
        // so successive clicks alternate the direction of the slide and color change.
        Color color = m_HowToPlayPanel.GetComponent<TweenColor>().from;
        m_HowToPlayPanel.GetComponent<TweenColor>().from = m_HowToPlayPanel.GetComponent<TweenColor>().to;
        m_HowToPlayPanel.GetComponent<TweenColor>().to = color;
        Vector3 pos = m_HowToPlayPanel.GetComponent<TweenPosition>().from;
        m_HowToPlayPanel.GetComponent<TweenPosition>().from = m_HowToPlayPanel.GetComponent<TweenPosition>().to;
        m_HowToPlayPanel.GetComponent<TweenPosition>().to = pos;

        m_HowToPlayPanel.GetComponent<TweenPosition>().ResetToBeginning();
        m_HowToPlayPanel.GetComponent<TweenColor>().ResetToBeginning();
        m_HowToPlayPanel.GetComponent<TweenColor>().enabled = true;
        m_HowToPlayPanel.GetComponent<TweenPosition>().enabled = true;

        m_HowToPlayPanel.gameObject.SetActive(true);
    }

    //关闭玩法说明
    public void CloseHowToPlayPanel()
    {
        // The panel is hidden only when the position tween's current target equals this exact
        // vector, so the mask closes it only after a click whose swap left that target.
        if (m_HowToPlayPanel.GetComponent<TweenPosition>().to == new Vector3(378f, -12f, 0f))
        {
            m_HowToPlayPanel.gameObject.SetActive(false);
        }
    }
    #endregion
}

/*
 * Builds and maintains the festival sign-in panel. Awake binds prefab references and sets the
 * activity icon. Only while server time lies inside the configured start/end window does it fill
 * the scroll grid with one FestivalSignInItem per award row and scroll to the first claimable row.
 * While the panel is shown it listens for UI_UpdateCastScore and then asks every row to recompute
 * its state. Update refreshes the remaining-time label every frame, and claim state comes from the
 * login count and per-row bits in MD_FestivalSignin.
 */
using System;
using System.Collections.Generic;

using Shark;
using UnityEngine;
using Games.Item;

public class FestivalSignInLogic : ComponentBase
{
    private UIScrollView m_RewardList;
    private UIGrid m_RewardGrid;
    private GameObject m_RewardObj;
    private UILabel m_DayInfo;
    private UILabel m_Dic;
    private UILabel m_TimeInfo;
    private UILabel m_TimeLable;
    private UISprite m_Icon;

    public override void Awake()
    {
        InitInspector();
        
        InitPanel();

        // Called directly with the panel's own name, so the score listener is set up at creation
        // and not only on a later ShowPrefabComplete event.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_ShowPrefabComplete, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_OnCloseWindow, HandleOnDisable);
    }

    private void InitInspector()
    {
        AttributeList vPrefabInspectorVariable = rootTransform.GetComponent<AttributeList>();

        var vGameObjectList = vPrefabInspectorVariable.m_lstGameObj;
        m_RewardList = vGameObjectList[0].GetComponent<UIScrollView>();
        m_RewardGrid = vGameObjectList[1].GetComponent<UIGrid>();
        m_RewardObj = vGameObjectList[2];


        var vSpriteList = vPrefabInspectorVariable.m_lstSprite;
        m_Icon = vSpriteList[0];

        var vLabelList = vPrefabInspectorVariable.m_lstLabel;
        m_DayInfo = vLabelList[0];
        m_Dic = vLabelList[1];
        m_TimeInfo = vLabelList[2];
        m_TimeLable = vLabelList[3];

        var uiBtnList = vPrefabInspectorVariable.m_lstUIButton;
    }

    public override void Dispose()
    {
        // Drops the score listener first, mirroring the set-up order in Awake.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_ShowPrefabComplete, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_OnCloseWindow, HandleOnDisable);
        AttributeList vPrefabInspectorVariable = rootObj.GetComponent<AttributeList>();

        m_RewardList = null;
        m_RewardGrid = null;
        m_RewardObj = null;
        m_Icon = null;
        m_DayInfo = null;
        m_Dic = null;
        m_TimeInfo = null;
        m_TimeLable = null;
    }

    /// <summary>
    /// Both handlers receive the name of any window; IsEqualObjName limits them to this panel.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent(EEventType.UI_UpdateCastScore, UpdateShopInfo);
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent(EEventType.UI_UpdateCastScore, UpdateShopInfo);
    }

    public override void Update()
    {
        CountDown();
    }

    /// <summary>
    /// Server time in milliseconds is turned into DateTime ticks (10,000 per millisecond) to
    /// compare with the configured end. Days are printed only when nonzero: a gap of 1 d 2 h 3 m 4
    /// s prints four parts, while 2 h 3 m 4 s prints three. At or past the end, a fixed dictionary
    /// text is shown.
    /// </summary>
    public void CountDown()
    {
        if (m_TimeLable == null)
        {
            return;
        }
        DateTime vEndTime = GameManager.gameManager.ServerCfg.FestivalSignInEnd;
        DateTime vCurTime = new DateTime(ServerTimeHelper.CurServerTime * TimeSpan.TicksPerMillisecond);
        if (vCurTime < vEndTime)
        {
            TimeSpan timeSpan = vEndTime - vCurTime;
            if (timeSpan.Days != 0)
            {
                m_TimeLable.text = timeSpan.Days + StrDictionary.GetClientDictionaryString("#{1671002}") + timeSpan.Hours + StrDictionary.GetClientDictionaryString("#{1667025}") + timeSpan.Minutes + StrDictionary.GetClientDictionaryString("#{1667026}") + timeSpan.Seconds + StrDictionary.GetClientDictionaryString("#{1667105}");
            }
            else
            {
                m_TimeLable.text = timeSpan.Hours + StrDictionary.GetClientDictionaryString("#{1667025}") + timeSpan.Minutes + StrDictionary.GetClientDictionaryString("#{1667026}") + timeSpan.Seconds + StrDictionary.GetClientDictionaryString("#{1667105}");
            }
        }
        else
        {
            m_TimeLable.text = StrDictionary.GetClientDictionaryString("#{1671001}");
        }
    }

    /// <summary>
    /// The start is inclusive and the end exclusive, so the panel is open from exactly
    /// FestivalSignInStart up to, but not at, FestivalSignInEnd.
    /// </summary>
    public bool IsOpenActivitySignIn()
    {
        ServerConfig serverCfg = GameManager.gameManager.ServerCfg;
        DateTime vCurTime = new DateTime(ServerTimeHelper.CurServerTime * TimeSpan.TicksPerMillisecond);
        if (vCurTime >= serverCfg.FestivalSignInStart && vCurTime < serverCfg.FestivalSignInEnd)
        {
            return true;
        }

        return false;
    }
    public void InitPanel()
    {
        ServerConfig serverCfg = GameManager.gameManager.ServerCfg;
        // The icon is hidden when the table has no row for ActivityIdSign or that row has no icon
        // name.
        Tab_FestivalDic vTabData = DataInstance<Tab_FestivalDic>.Instance.GetDataById(serverCfg.ActivityIdSign);
        if (vTabData == null)
        {
            m_Icon.gameObject.SetActive(false);
        }
        else
        {
            if (vTabData.ActivityIcon != null)
            {
                m_Icon.spriteName = vTabData.ActivityIcon;
                m_Icon.gameObject.SetActive(true);
            }
            else
            {
                m_Icon.gameObject.SetActive(false);
            }
        }

        // Outside the window the reward list is left unbuilt, but the icon is still set.
        if (IsOpenActivitySignIn() == false)
        {
            return;
        }

        InitRightPanel();
    }
    
    public void InitRightPanel()
    {
        // Row 5 matches the activity id sent by FestivalSignInItem.OnClickEchange.
        Tab_XianYuShengHuiBase vActBean = DataInstance<Tab_XianYuShengHuiBase>.Instance.GetDataById(5);
        if (vActBean == null)
        {
            return;
        }

        m_Dic.text = StrDictionary.GetClientDictionaryString("#{" + vActBean.DicId.ToString() + "}");
        // The last day shown is one day before FestivalSignInEnd, in line with the exclusive end
        // used by IsOpenActivitySignIn.
        DateTime endTime = GameManager.gameManager.ServerCfg.FestivalSignInEnd.AddDays(-1);
        DateTime startTime = GameManager.gameManager.ServerCfg.FestivalSignInStart;

        //时间
        m_DayInfo.text = StrDictionary.GetClientDictionaryString("#{170041}", startTime.Month, startTime.Day, endTime.Month, endTime.Day);

        int StartId = vActBean.StartId;
        int showIndex = -1;
        //奖励
        NGUITools.DestroyChildren(m_RewardGrid.transform);
        // Award ids run from StartId+1 to EndId, so row positions (id minus StartId) start at 1. A
        // missing id is skipped and its position stays unused.
        for (int id = vActBean.StartId + 1; id <= vActBean.EndId; ++id)
        {
            Tab_XianYuShengHuiAward vReward = DataInstance<Tab_XianYuShengHuiAward>.Instance.GetDataById(id);
            if (vReward == null)
            {
                continue;
            }
            GameObject vChildObj = NGUITools.AddChild(m_RewardGrid.gameObject, m_RewardObj);
            FestivalSignInItem vboss = CheckAndAddComp<FestivalSignInItem>(vChildObj);
            vboss.InitReward(vReward, id - StartId);

            // showIndex keeps the first claimable position in id order.
            if (showIndex == -1 && IsLingQu(id - StartId))
            {
                showIndex = id - StartId;
            }
        }

        // Rows are 90 units apart and lists of three or fewer are not scrolled. The scroll limit
        // is (count-3)*90 and the target is (showIndex-1)*90, clamped to that limit. Example:
        // StartId 100 and EndId 107 give count 7 and limit 360; showIndex 6 asks for 450 and is
        // clamped to 360. Clip offset and local position move in opposite directions, so the
        // content shifts while staying visible.
        int count = vActBean.EndId - vActBean.StartId;
        if (count > 3 && showIndex != -1)
        {
            count = (count - 3) * 90;
            int y = (showIndex-1) * 90;
            if (y >= count)
            {
                y = count;
            }
            m_RewardList.GetComponent<UIPanel>().clipOffset = new Vector2(0f, -y);
            m_RewardList.gameObject.transform.localPosition = new Vector3(0f, y);
        }

        m_RewardGrid.Reposition();
    }

    /// <summary>
    /// True only when the position is within the login count and its MD_FestivalSignin bit is
    /// clear. This is the same test SetLingQu uses to show the claim button.
    /// </summary>
    public bool IsLingQu(int Index)
    {

        int recordNum = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)(int)EMissionDataId.MD_NewLoginNum);
        if (Index > recordNum)
        {
            return false;
        }
        else if (!GetTreasureRecord(Index))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// The same bit test as GetTreasureRecord, but against MD_Tencent_NoviceGift.
    /// </summary>
    public bool GetTreasureRecord1(int Index)
    {

        if ((GameManager.gameManager.MissionManager.Missions.GetMissionDataById(
            (EMissionDataId)EMissionDataId.MD_Tencent_NoviceGift) & ((int)1 << Index)) == 0)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// Each grid child's FestivalSignInItem, when found, recomputes its state from current mission
    /// data.
    /// </summary>
    public void UpdateShopInfo()
    {
        if (m_RewardGrid == null)
        {
            return;
        }
        for (int i = 0; i < m_RewardGrid.GetChildList().Count; ++i)
        {
            FestivalSignInItem vItem = ComponetFactory.Inst.GetComponent<FestivalSignInItem>(m_RewardGrid.GetChildList()[i].gameObject);
            if (vItem != null)
            {
                vItem.SetLingQu();
            }
        }

    }

    public static bool GetTreasureRecord(int Index)
    {
        if ((GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)(int)EMissionDataId.MD_FestivalSignin) & ((int)1 << Index)) == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Collects every Tab_XianYuQmlh row into a new list.
    /// </summary>
    public static List<Tab_XianYuQmlh> GetRewardList()
    {
        List<Tab_XianYuQmlh> vLingquList = new List<Tab_XianYuQmlh>();
        foreach (var kv in DataInstance<Tab_XianYuQmlh>.Instance.GetData())
        {
            var vLingqu = kv.Value;
            vLingquList.Add(vLingqu);
        }
        return vLingquList;
    }
}

/*
 * Shows a seven-day gift panel in which each of seven tags is one day's reward. The claimed days
 * are bits 0–6 of one mission value, and the unlocked day count is decoded from a second mission
 * value by GetMaxDays. Init picks the first unclaimed day and marks every tag. UpdatePanel then
 * sets the claim state, item grid, per-day label and a rendered full-body model for the selected
 * day. Init is registered on EventDaYingJia_GiftRedPoint, so each time it fires the selection
 * jumps back to the first unclaimed day. OnEnable and OnDisable must stay paired so the listener
 * is removed.
 */
using UnityEngine;
using System.Collections.Generic;
using ixlavo.hotfix;
using System;
using Games.FakeObject;
using Shark;
using Games.GlobeDefine;
using Games.Item;

class SevenGiftPanel : ComponentBase
{
    /// <summary>
    /// Seven entries, one per day tag; UpdateLabe1List indexes this list directly with nTagId, so
    /// it must hold exactly seven entries.
    /// </summary>
    public List<GameObject> LabelList;                  //对应每个物品Label
    public GameObject m_ItemCtrl;                   //物品模板
    public GameObject m_ItemList;                       //物品列表
    public GameObject m_TagList;                        //标签列表
    public GameObject m_Opened;                         //已领取Tag
    public GameObject m_CanOpen;                        //未领取Tag
    public GameObject m_NoOpen;                        //未开放Tag

    public UILabel m_FakeObjNameLabel;                    //物体名字

    public FakeObject m_BigIcon;                          //全身图物体
    public UITexture m_TexFakeObj;	                //用于显示渲染贴图

    /// <summary>
    /// Selected day index, 0–6; it is shared by every Update* method and by the reward request.
    /// </summary>
    int nTagId;

    /// <summary>
    /// Wires fields from fixed AttributeList slots: 0–6 are the day labels and 7–14 the other
    /// widgets, while slot 15 is read later as the quality effect. Changing the prefab order breaks
    /// every lookup.
    /// </summary>
    public override void Awake()
    {
        LabelList = new List<GameObject>();
        AttributeList m_AttributeList = rootTransform.GetComponent<AttributeList>();
        LabelList.Add(m_AttributeList.m_lstGameObj[0]);
        LabelList.Add(m_AttributeList.m_lstGameObj[1]);
        LabelList.Add(m_AttributeList.m_lstGameObj[2]);
        LabelList.Add(m_AttributeList.m_lstGameObj[3]);
        LabelList.Add(m_AttributeList.m_lstGameObj[4]);
        LabelList.Add(m_AttributeList.m_lstGameObj[5]);
        LabelList.Add(m_AttributeList.m_lstGameObj[6]);
        m_ItemCtrl = m_AttributeList.m_lstGameObj[7];
        m_ItemList = m_AttributeList.m_lstGameObj[8];
        m_TagList = m_AttributeList.m_lstGameObj[9];
        m_Opened = m_AttributeList.m_lstGameObj[10];
        m_CanOpen = m_AttributeList.m_lstGameObj[11];
        m_NoOpen = m_AttributeList.m_lstGameObj[12];
        m_FakeObjNameLabel = m_AttributeList.m_lstGameObj[13].GetComponent<UILabel>();
        m_TexFakeObj = m_AttributeList.m_lstGameObj[14].GetComponent<UITexture>();

        // Each tag child is named by its index, and its clickable background sits at
        // "<index>/UnActive/Bg".
        for (int i = 0; i < 7; i++)
        {
            UIEventListener.Get(m_TagList.transform.Find(i.ToString() + "/UnActive/Bg").gameObject).onClick = OnClickTag;

        }
        UIEventListener.Get(m_CanOpen.transform.Find("Bg").gameObject).onClick = OnClickOpen;
        UIEventListener.Get(m_TagList.transform.parent.Find("Panel/Close").gameObject).onClick = OnClickClose;
        // Awake calls OnEnable itself so the panel is filled and the event listener is added as
        // soon as it is built.
        OnEnable();
    }

    public override void Dispose()
    {
        // Detaches button handlers from the generated item cells before references are dropped.
        for (int i = 0; i < m_ItemList.transform.childCount; i++)
        {
            Utils.RemoveButtonOnClickEnvent(m_ItemList.transform.GetChild(i).GetComponent<UIButton>());
        }

        OnDisable();
        LabelList = null;
        m_ItemCtrl = null;
        m_ItemList = null;
        m_TagList = null;
        m_Opened = null;
        m_CanOpen = null;
        m_NoOpen = null;
        m_FakeObjNameLabel = null;
        m_BigIcon = null;
        m_TexFakeObj = null;
    }

    /// <summary>
    /// Forwards the frame update to the model object, which exists only after the first
    /// UpdateFakeObj.
    /// </summary>
    public override void Update()
    {
        if (m_BigIcon != null)
        {
            m_BigIcon.Update();
        }
    }

    public void OnEnable()
    {
        CEventManager.Instance.RegisterEvent(EEventType.EventDaYingJia_GiftRedPoint, Init);
        Init();
    }

    public void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent(EEventType.EventDaYingJia_GiftRedPoint, Init);
        if (m_BigIcon != null)
        {
            m_BigIcon.HideFakeObj(true);
        }
    }

    /// <summary>
    /// Selects the first unclaimed day, highlights only that tag, then refreshes markers, which
    /// also runs UpdatePanel.
    /// </summary>
    public void Init()
    {
        nTagId = GetTagId();
        CloseAllTag();
        m_TagList.transform.GetChild(nTagId).Find("Active").gameObject.SetActive(true);
        m_TagList.transform.GetChild(nTagId).Find("UnActive").gameObject.SetActive(false);
        UpdateTagList();
    }

    /// <summary>
    /// The click arrives on "&lt;index&gt;/UnActive/Bg", so two parents up is the tag root whose
    /// name parses as the day index, e.g. "3" gives 3. A non-numeric name makes int.Parse throw.
    /// </summary>
    public void OnClickTag(GameObject go)
    {
        go = go.transform.parent.parent.gameObject;
        nTagId = int.Parse(go.name);
        CloseAllTag();
        go.transform.Find("Active").gameObject.SetActive(true);
        go.transform.Find("UnActive").gameObject.SetActive(false);
        UpdatePanel();
    }

    /// <summary>
    /// Returns the lowest day whose claim bit is clear, e.g. a flag of 7 (bits 0–2 set) gives 3. If
    /// all seven bits are set, it falls back to 0.
    /// </summary>
    public int GetTagId()
    {
        int nFlag = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.MDI_7TheGift);
        int i = 0;
        for (i = 0; i < 7; i++)
        {
            if (BitOperator.GetBitFlag(nFlag, i) == false)
            {
                break;
            }
        }

        if (i >= 7)
        {
            i = 0;
        }

        return i;
    }

    /// <summary>
    /// A claimed day shows "Opened" and no red point. An unclaimed day shows a red point only if
    /// its index is below the unlocked day count.
    /// </summary>
    public void UpdateTagList()
    {
        int nFlag = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.MDI_7TheGift);
        for (int i = 0; i < 7; i++)
        {
            if (BitOperator.GetBitFlag(nFlag, i) == true)
            {
                m_TagList.transform.GetChild(i).transform.Find("Opened").gameObject.SetActive(true);
                m_TagList.transform.GetChild(i).transform.Find("RedPoint").gameObject.SetActive(false);
            }
            else
            {
                m_TagList.transform.GetChild(i).transform.Find("Opened").gameObject.SetActive(false);
                if (i >= GetMaxDays())
                {
                    m_TagList.transform.GetChild(i).transform.Find("RedPoint").gameObject.SetActive(false);
                }
                else
                {
                    m_TagList.transform.GetChild(i).transform.Find("RedPoint").gameObject.SetActive(true);
                }
            }
        }
        UpdatePanel();
    }

    /// <summary>
    /// Picks exactly one of three states: not yet unlocked, already claimed, or claimable. Unlocked
    /// takes priority, so a day beyond GetMaxDays shows NoOpen even if its bit is set.
    /// </summary>
    public void UpdatePanel()
    {
        // The claim effect is created only while m_CanOpen has exactly two children.
        if (m_CanOpen.transform.childCount == 2)
        {
            EffectManager.Instance.CreateEffect("UIEffect/BG_UI_lingqu_huodong_pop_01", m_CanOpen, LayerEnum.UI2D, "BG_FirstEffect");
        }
        if (nTagId >= GetMaxDays())
        {
            //未开放
            m_NoOpen.SetActive(true);
            m_CanOpen.SetActive(false);
            m_Opened.SetActive(false);
        }
        else if (BitOperator.GetBitFlag(GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.MDI_7TheGift), nTagId) == true)
        {
            //已领取
            m_NoOpen.SetActive(false);
            m_CanOpen.SetActive(false);
            m_Opened.SetActive(true);
        }
        else
        {
            //可领取
            m_NoOpen.SetActive(false);
            m_CanOpen.SetActive(true);
            m_Opened.SetActive(false);
        }
        UpdateItemList();
        UpdateLabe1List();

        UpdateFakeObj();
    }

    /// <summary>
    /// Rebuilds the reward grid for the selected day. Cell components are removed from the factory
    /// before the children are destroyed, then recreated from Tab_OperationActivityGift.
    /// </summary>
    void UpdateItemList()
    {
        AttributeList m_AttributeList = rootTransform.GetComponent<AttributeList>();
        for (int i = 0; i < m_ItemList.transform.childCount; i++)
        {
            UIItemCtrl uiItemCtrl = this.CheckAndAddComp<UIItemCtrl>(m_ItemList.transform.GetChild(i).gameObject);
            ComponetFactory.Inst.RemoveComponent(uiItemCtrl);
        }

        NGUITools.DestroyChildren(m_ItemList.transform);

        Tab_OperationActivityGift data = DataInstance<Tab_OperationActivityGift>.Instance.GetDataById(nTagId);
        // With no table row for the day, the grid is left empty and Reposition is skipped.
        if (null == data)
            return;

        //每翻牌都會顯示的
        if (data.GiftJobIDList[GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10 - 1] > 0)
        {
            int nStarCount = 0;
            // The class-specific item is chosen by MenPai / 10 - 1, e.g. MenPai 20 uses index 1.
            // It is shown first, without a count label, and only when its id is positive.
            Tab_EquipAttr data2 = DataInstance<Tab_EquipAttr>.Instance.GetDataById(data.GiftJobIDList[GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10 - 1]);
            if (null != data2)
                nStarCount = data2.StarCount;

            CItem item = new CItem();
            item.ItemId = data.GiftJobIDList[GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10 - 1];

            GameObject go = NGUITools.AddChild(m_ItemList.gameObject, m_ItemCtrl);
            UIItemCtrl uiItemCtrl = this.CheckAndAddComp<UIItemCtrl>(go);
            uiItemCtrl.ChangeItem(item);
            uiItemCtrl.rootObj.SetActive(true);
            go.GetComponent<UIButton>().onClick.Add(new EventDelegate(uiItemCtrl.BtnOnClick));
            uiItemCtrl.SetQualityEffect(m_AttributeList.m_lstGameObj[15]);
            uiItemCtrl.m_ShowGetPath = false;
            // Star children are named "Star/1" upward; only the first StarCount are switched on,
            // and 0 stars when the item has no Tab_EquipAttr row.
            for (int k = 1; k <= nStarCount; k++)
            {
                uiItemCtrl.rootTransform.Find("Star/" + k.ToString()).gameObject.SetActive(true);
            }
        }

        for (int i = 0; i < data.GiftIDList.Count; i++)
        {
            int nStarCount = 0;
            Tab_EquipAttr data2 = DataInstance<Tab_EquipAttr>.Instance.GetDataById(data.GiftIDList[i]);
            if (null != data2)
                nStarCount = data2.StarCount;

            // Negative ids in GiftIDList are skipped, but GiftNumList is still read at the same
            // index i, so the two lists stay aligned.
            if (data.GiftIDList[i] >= 0)
            {
                CItem item = new CItem();
                item.ItemId = data.GiftIDList[i];

                GameObject go = NGUITools.AddChild(m_ItemList.gameObject, m_ItemCtrl);
                UIItemCtrl uiItemCtrl = this.CheckAndAddComp<UIItemCtrl>(go);
                uiItemCtrl.ChangeItem(item);
                go.GetComponent<UIButton>().onClick.Add(new EventDelegate(uiItemCtrl.BtnOnClick));
                uiItemCtrl.SetQualityEffect(m_AttributeList.m_lstGameObj[15]);
                uiItemCtrl.m_ShowGetPath = false;
                if (data.GiftNumList[i] > 1)
                {
                    uiItemCtrl.rootTransform.Find("LabelNum").gameObject.SetActive(true);
                    int nNum = data.GiftNumList[i];
                    string sNum = nNum.ToString();
                    // Large counts are shortened by integer division with a dictionary suffix. For
                    // example, 250000 becomes "25" plus one suffix, 300000000 becomes "3" plus the
                    // other, and 15999 truncates to "1".
                    if (nNum / 10000 / 10000 > 0)
                    {
                        nNum = nNum / 10000 / 10000; 
                        sNum = nNum.ToString() + StrDictionary.GetClientDictionaryString("#{1669006}");
                    }
                    else if (nNum / 10000 > 0)
                    {
                        nNum = nNum / 10000;
                        sNum = nNum.ToString() + StrDictionary.GetClientDictionaryString("#{1669005}");
                    }
                    uiItemCtrl.rootTransform.Find("LabelNum").GetComponent<UILabel>().text = sNum;
                }
                else
                {
                    uiItemCtrl.rootTransform.Find("LabelNum").gameObject.SetActive(false);
                }
                uiItemCtrl.rootObj.SetActive(true);
                for (int j = 1; j <= nStarCount; j++)
                {
                    uiItemCtrl.rootTransform.Find("Star/" + j.ToString()).gameObject.SetActive(true);
                }
            }
        }


        m_ItemList.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Hides all day labels, then shows the one for the selected day.
    /// </summary>
    void UpdateLabe1List()
    {
        for (int i = 0; i < LabelList.Count; i++)
        {
            LabelList[i].SetActive(false);
        }

        LabelList[nTagId].SetActive(true);
    }

    /// <summary>
    /// Creates the model once and reuses it. Each call reinitialises it with id nTagId + 8000, e.g.
    /// day 2 uses 8002. The panel texture shows the scene camera's render target, and the name key
    /// is 63001 + nTagId.
    /// </summary>
    void UpdateFakeObj()
    {
        if (m_BigIcon == null)
        {
            m_BigIcon = new FakeObject();
        }
        int nFakeId = nTagId + 8000;
        m_BigIcon.initFakeObject(nFakeId, GameManager.gameManager.ActiveScene.FakeObjTrans, GameDefine_Globe.EFakeObjType.PLAYER);
        m_BigIcon.HideWeapons();
        m_TexFakeObj.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;
        m_FakeObjNameLabel.text = StrDictionary.GetClientDictionaryString("#{" + (63001 + nTagId) + "}");

    }

    /// <summary>
    /// Resets every tag to its unselected look before the caller highlights one.
    /// </summary>
    public void CloseAllTag()
    {
        for (int i = 0; i < m_TagList.transform.childCount; i++)
        {
            m_TagList.transform.GetChild(i).Find("Active").gameObject.SetActive(false);
            m_TagList.transform.GetChild(i).Find("UnActive").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// The login value packs a day count in its last two digits and a reset stamp above them, e.g.
    /// 12345604 gives a count of 4 and a stamp of 123456. Today is packed as
    /// year*10000+month*100+day, keeping six digits; if today is later than a non-zero stamp, the
    /// count grows by one. The result is capped at 7.
    /// </summary>
    public int GetMaxDays()
    {
        int nMaxDays = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.MDI_7TheGiftLogin) % 100;
        DateTime dtCurrentTime = new DateTime(ServerTimeHelper.CurServerTime * TimeSpan.TicksPerMillisecond);
        int nNowDay = (dtCurrentTime.Year * 10000 + dtCurrentTime.Month * 100 + dtCurrentTime.Day) % 1000000;
        int nResetDay = (GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.MDI_7TheGiftLogin) - nMaxDays) / 100;
        if (nNowDay > nResetDay && nResetDay > 0)
        {
            nMaxDays++;
        }

        if (nMaxDays > 7)
        {
            nMaxDays = 7;
        }
        return nMaxDays;
    }

    /// <summary>
    /// Requests the reward for the selected day; the panel is not changed here.
    /// </summary>
    public void OnClickOpen(GameObject vObj)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_RewardType msg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RewardType();
        msg.Type = (int)GC_DispatchEventList.GC_SearchFriend_Ret.CG_RewardType.ERewardType.ERT_7TheGift;
        msg.nParam1 = nTagId;
        NetworkSystem.Instance.SendMessage(msg);
    }

    /// <summary>
    /// Hides the render texture before the UI is closed.
    /// </summary>
    public void OnClickClose(GameObject vObj)
    {
        m_TexFakeObj.gameObject.SetActive(false);
        UIManager.CloseUI(UIInfo.ActivityFormSatnd);
    }
}

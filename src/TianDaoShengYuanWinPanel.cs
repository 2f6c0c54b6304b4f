/*
 * Shows the result screen for a TianDaoShengYuan run, built from a GC_TianDaoShengYuanEnd message.
 * Init picks the S or A grade child, sets the elapsed time and the rank sprite, and clears the
 * reward grid. It then starts two animations that run side by side. Update counts the Exp value up
 * on m_ExpNum frame by frame, while the InitBoxInfo coroutine adds one reward cell every 0.2
 * seconds from four lists in a fixed order. When the parent's countdown ends, CountDownEnd calls
 * MaskOnClck, which sends CG_OptOnCSEnd, cancels movement and closes the parent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Mission;
using Games.Item;
using Shark;
public class TianDaoShengYuanWinPanel : CopyEndBasePanel
{
    public UILabel m_TimeLabel = null;
    public UIGrid m_Grid = null;
    public UILabel m_ExitTime = null;
    public GameObject m_ItemCtrl = null;
    public UILabel m_ExpNum = null;
    public GameObject m_CSEvaluation = null;
    public UIScrollView m_ScrollView = null;
    public GameObject m_IndexPanel = null;
    public UISprite m_Sprite = null;

    /// <summary>
    /// Target of the count-up, set from the message's Exp in StartShowJingHuaCount.
    /// </summary>
    private long m_jingHuaSum;
    /// <summary>
    /// True while Update is still advancing the count; cleared once the label shows the total.
    /// </summary>
    private bool m_bIsOnShowJingHuaCount;
    /// <summary>
    /// Value currently shown; starts at 0 and is capped at m_jingHuaSum.
    /// </summary>
    private long m_jingHuaCouter;

    //经验和精华的道具ID
    private const int ExpItemId = 150000003;

    /// <summary>
    /// Looked up on each access, so it gives whatever main player the ObjManager holds at that
    /// moment.
    /// </summary>
    private Games.LogicObj.Obj_MainPlayer vMainPlayer
    {
        get { return ObjManager.Instance.MainPlayer; }
    }

    /// <summary>
    /// Returns without touching the panel if the message is of another type, so m_parent stays
    /// unset and no countdown starts.
    /// </summary>
    public override void Init(PveCopyEndUI parent, object vObjMsg)
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_TianDaoShengYuanEnd vMsg = vObjMsg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_TianDaoShengYuanEnd;
        if (vMsg == null)
        {
            return;
        }
        // A CSEvaluation of 0 shows the S child and any other value shows A; neither child is
        // switched off here, so the prefab's default state decides the other one.
        if (vMsg.CSEvaluation == 0)
        {
            m_CSEvaluation.transform.Find("S").gameObject.SetActive(true);
        }
        else
        {
            m_CSEvaluation.transform.Find("A").gameObject.SetActive(true);
        }

        m_parent = parent;
        UIManager.SetLabel(m_TimeLabel, UITool.GetTimeStringBySec(vMsg.Time));

        // Clears cells left from an earlier result before InitBoxInfo adds new ones.
        NGUITools.DestroyChildren(m_Grid.transform);
        // Index 6 and above hides the rank sprite; a lower value picks the sprite by suffix, e.g.
        // Index 3 selects TianDaoShengYuanEnd_3.
        if (vMsg.Index >= 6)
        {
            m_IndexPanel.gameObject.SetActive(false);
        }
        else
        {
            m_IndexPanel.gameObject.SetActive(true);
            m_Sprite.spriteName = "TianDaoShengYuanEnd_" + vMsg.Index;
        }


        // The count-up and the reward coroutine start together, and the countdown starts at once
        // instead of waiting for either of them.
        StartShowJingHuaCount(vMsg.Exp);
        AddAndProcessCoroutine(InitBoxInfo(vMsg));
        if (m_parent != null)
            m_parent.StartCountDown();

    }

    public override void MaskOnClck()
    {
        // Team leaders send OptRequest 3 and everyone else sends 0; either way, movement is
        // cancelled and the parent is closed in this same call, without waiting for a reply.
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd vNewMsg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd();
        if (vMainPlayer.IsTeamLeader())
        {
            vNewMsg.OptRequest = 3;
            Shark.NetworkSystem.Instance.SendMessage(vNewMsg);

        }
        else
        {
     
            vNewMsg.OptRequest = 0;
            Shark.NetworkSystem.Instance.SendMessage(vNewMsg);

        }
        vMainPlayer.CancelAllMoveOpt(false, false);
        if (m_parent != null)
            m_parent.ClosePanel();
    }

    public override void UpdateReturnBtnCountDownTxt(int counter)
    {
        // Formats the remaining seconds into dictionary string #{50403}, with counter as its
        // parameter.
        UIManager.SetLabel(m_ExitTime, StrDictionary.GetClientDictionaryString("#{50403}", counter));
    }
    /// <summary>
    /// A timeout takes the same path as tapping the mask.
    /// </summary>
    public override void CountDownEnd()
    {
        MaskOnClck();
    }

    /// <summary>
    /// Each frame adds 3% of the total, so the count reaches the total in about 34 frames. For a
    /// total of 1000 that is 30 per frame, and the counter is held at the total, so the label ends
    /// on the total. A total of 33 or less adds 1 per frame.
    /// </summary>
    void Update()
    {
        if (m_bIsOnShowJingHuaCount)
        {
            if (m_jingHuaCouter < m_jingHuaSum)
            {
                // Math.Min clamps the last step, so the counter never goes past the total.
                m_jingHuaCouter = Math.Min(m_jingHuaSum, m_jingHuaCouter + Math.Max(1L, (long)(m_jingHuaSum  * 0.03f)));
                m_ExpNum.text = ixlavo.hotfix.Utils.GetExpString(m_jingHuaCouter);
            }
            else
            {
                // Also reached on the first frame when Exp is 0 or negative, so the label shows
                // that value directly and the count stops.
                m_ExpNum.text = ixlavo.hotfix.Utils.GetExpString(m_jingHuaSum);
                m_bIsOnShowJingHuaCount = false;
            }
        }
    }


    /// <summary>
    /// Calling this again restarts the count from 0 with a new total; Update does the stepping.
    /// </summary>
    void StartShowJingHuaCount(long nSum)
    {
        m_jingHuaSum = nSum;
        m_jingHuaCouter = 0;
        m_bIsOnShowJingHuaCount = true;
    }

    /// <summary>
    /// Each cell waits 0.2 seconds before the next, so 12 rewards take about 2.4 seconds.
    /// ItemNumList_1 and ItemNumList_2 are read at the same index as their id lists, so each count
    /// list must be at least as long as its id list.
    /// </summary>
    IEnumerator InitBoxInfo(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_TianDaoShengYuanEnd vMsg)
    {
        // Holds the highest row reached so far, at five cells per row. It is shared by all four
        // loops while i restarts at 0 in each, so a later loop scrolls only once its own i/5
        // passes that row. For example, after 12 cells in the first list (row 2), the second list
        // first scrolls at i = 15.
        int nMarkId = 0;    //记录下，保证每五个顺序出现

        for (int i = 0; i < vMsg.ItemIdList_1.Count; i++)
        {
            GameObject item_go = NGUITools.AddChild(m_Grid.gameObject, m_ItemCtrl, true);
            // Only ids whose quotient by 100000000 is 1 (100000000 to 199999999) get an item, a
            // count and activation; other ids still get a cell and the backing effect.
            if (vMsg.ItemIdList_1[i] / 100000000 == 1)
            {
                CItem citem = new CItem();
                citem.ItemId = vMsg.ItemIdList_1[i];
                this.CheckAndAddComp<UIItemCtrl>(item_go, true, null).ChangeItem(citem);
                item_go.SetActive(true);
                // A count of 1 leaves the count label blank.
                if (vMsg.ItemNumList_1[i] == 1 )
                {
                    item_go.transform.Find("ItemCountTxt").GetComponent<UILabel>().text = "";
                }
                else
                {
                    item_go.transform.Find("ItemCountTxt").GetComponent<UILabel>().text = vMsg.ItemNumList_1[i] + "";
                }
                this.CheckAndAddComp<UIItemCtrl>(item_go, true, null).m_ShowGetPath = false;
               
            }
            EffectManager.Instance.CreateEffect("UIEffect/BG_UI_baoxiang_01", item_go, 0, "BG_UI_baoxiang_01", 5000, null);
            // The row check runs only when i reaches a new multiple of 5, and rows 0 and 1 never
            // scroll.
            if (i / 5 > nMarkId)
            {
                nMarkId = i / 5;
                if (nMarkId >= 2)
                {
                    Vector2 panelClipOffset = new Vector2();
                    Vector2 panelLocalPosition = new Vector2();
                    // Rows are taken as 80 units tall. If the visible height minus the current
                    // clip offset can't reach the bottom of row nMarkId, the clip offset and the
                    // panel position move by opposite amounts until that row's bottom meets the
                    // view's bottom. E.g. for row 2 with view height 200 and offset 0, 200 < 240,
                    // so offset.y becomes -40 and position.y becomes 40.
                    if (m_ScrollView.GetComponent<UIPanel>() != null && m_ScrollView.GetComponent<UIPanel>().GetViewSize().y - m_ScrollView.GetComponent<UIPanel>().clipOffset.y < (nMarkId + 1) * 80)
                    {
                        panelClipOffset = new Vector2(0, (-(nMarkId + 1) * 80) + m_ScrollView.GetComponent<UIPanel>().GetViewSize().y );
                        panelLocalPosition = new Vector2(0, ((nMarkId + 1) * 80) - m_ScrollView.GetComponent<UIPanel>().GetViewSize().y);
                        m_ScrollView.GetComponent<UIPanel>().clipOffset = panelClipOffset;
                        m_ScrollView.transform.localPosition = panelLocalPosition;
                    }
                }
            }
            // Only the first and third loops switch this child on.
            item_go.transform.Find("TianDaoShengYuan").gameObject.SetActive(true);
            // Repositions after each add so the grid lays out the new cell before the wait.
            m_Grid.Reposition();
            yield return new WaitForSeconds(0.2f);
        }
        // The second id list follows the first with the same per-cell rules, except that the
        // marker child is left alone.
        for (int i = 0; i < vMsg.ItemIdList_2.Count; i++)
        {
            GameObject item_go = NGUITools.AddChild(m_Grid.gameObject, m_ItemCtrl, true);
            if (vMsg.ItemIdList_2[i] / 100000000 == 1)
            {
                CItem citem = new CItem();
                citem.ItemId = vMsg.ItemIdList_2[i];
                this.CheckAndAddComp<UIItemCtrl>(item_go, true, null).ChangeItem(citem);
                item_go.SetActive(true);
                if (vMsg.ItemNumList_2[i] == 1)
                {
                    item_go.transform.Find("ItemCountTxt").GetComponent<UILabel>().text = "";
                }
                else
                {
                    item_go.transform.Find("ItemCountTxt").GetComponent<UILabel>().text = vMsg.ItemNumList_2[i] + "";
                }
                this.CheckAndAddComp<UIItemCtrl>(item_go, true, null).m_ShowGetPath = false;
            }
            EffectManager.Instance.CreateEffect("UIEffect/BG_UI_baoxiang_01", item_go, 0, "BG_UI_baoxiang_01", 5000, null);
            if (i / 5 > nMarkId)
            {
                nMarkId = i / 5;
                if (nMarkId >= 2)
                {
                    Vector2 panelClipOffset = new Vector2();
                    Vector2 panelLocalPosition = new Vector2();
                    if (m_ScrollView.GetComponent<UIPanel>() != null && m_ScrollView.GetComponent<UIPanel>().GetViewSize().y - m_ScrollView.GetComponent<UIPanel>().clipOffset.y < (nMarkId + 1) * 80)
                    {
                        panelClipOffset = new Vector2(0, (-(nMarkId + 1) * 80) + m_ScrollView.GetComponent<UIPanel>().GetViewSize().y);
                        panelLocalPosition = new Vector2(0, ((nMarkId + 1) * 80) - m_ScrollView.GetComponent<UIPanel>().GetViewSize().y);
                        m_ScrollView.GetComponent<UIPanel>().clipOffset = panelClipOffset;
                        m_ScrollView.transform.localPosition = panelLocalPosition;
                    }
                }
            }
            m_Grid.Reposition();
            yield return new WaitForSeconds(0.2f);
        }
        // These entries go through BenYuanItemCtrl, with the count text blanked and the buttons
        // and get path turned off; no id range check applies here.
        for (int i = 0; i < vMsg.BenYuanList1.Count; i++)
        {
            GameObject item_go = NGUITools.AddChild(m_Grid.gameObject, m_ItemCtrl, true);
            BenYuanItemCtrl BYctrl = this.CheckAndAddComp<BenYuanItemCtrl>(item_go, true, null);
            BYctrl.rootObj.SetActive(true);
            BYctrl.IsShowBtn(false);
            BYctrl.ChangeItem(vMsg.BenYuanList1[i]);
            BYctrl.IsShowBtn(false);
            BYctrl.rootTransform.Find("ItemCountTxt").GetComponent<UILabel>().text = "";
            BYctrl.SetGetPath(false);
            EffectManager.Instance.CreateEffect("UIEffect/BG_UI_baoxiang_01", item_go, 0, "BG_UI_baoxiang_01", 5000, null);
            if (i / 5 > nMarkId)
            {
                nMarkId = i / 5;
                if (nMarkId >= 2)
                {
                    Vector2 panelClipOffset = new Vector2();
                    Vector2 panelLocalPosition = new Vector2();
                    if (m_ScrollView.GetComponent<UIPanel>() != null && m_ScrollView.GetComponent<UIPanel>().GetViewSize().y - m_ScrollView.GetComponent<UIPanel>().clipOffset.y < (nMarkId + 1) * 80)
                    {
                        panelClipOffset = new Vector2(0, (-(nMarkId + 1) * 80) + m_ScrollView.GetComponent<UIPanel>().GetViewSize().y);
                        panelLocalPosition = new Vector2(0, ((nMarkId + 1) * 80) - m_ScrollView.GetComponent<UIPanel>().GetViewSize().y);
                        m_ScrollView.GetComponent<UIPanel>().clipOffset = panelClipOffset;
                        m_ScrollView.transform.localPosition = panelLocalPosition;
                    }
                }
            }
            item_go.transform.Find("TianDaoShengYuan").gameObject.SetActive(true);
            m_Grid.Reposition();
            yield return new WaitForSeconds(0.2f);
        }
        // The fourth list matches the third but leaves the marker child alone.
        for (int i = 0; i < vMsg.BenYuanList2.Count; i++)
        {
            GameObject item_go = NGUITools.AddChild(m_Grid.gameObject, m_ItemCtrl, true);
            BenYuanItemCtrl BYctrl = this.CheckAndAddComp<BenYuanItemCtrl>(item_go, true, null);
            BYctrl.rootObj.SetActive(true);
            BYctrl.IsShowBtn(false);
            BYctrl.ChangeItem(vMsg.BenYuanList2[i]);
            BYctrl.IsShowBtn(false);
            BYctrl.rootTransform.Find("ItemCountTxt").GetComponent<UILabel>().text = "";
            BYctrl.SetGetPath(false);
            EffectManager.Instance.CreateEffect("UIEffect/BG_UI_baoxiang_01", item_go, 0, "BG_UI_baoxiang_01", 5000, null);
            if (i / 5 > nMarkId)
            {
                nMarkId = i / 5;
                if (nMarkId >= 2)
                {
                    Vector2 panelClipOffset = new Vector2();
                    Vector2 panelLocalPosition = new Vector2();
                    if (m_ScrollView.GetComponent<UIPanel>() != null && m_ScrollView.GetComponent<UIPanel>().GetViewSize().y - m_ScrollView.GetComponent<UIPanel>().clipOffset.y < (nMarkId + 1) * 80)
                    {
                        panelClipOffset = new Vector2(0, (-(nMarkId + 1) * 80) + m_ScrollView.GetComponent<UIPanel>().GetViewSize().y);
                        panelLocalPosition = new Vector2(0, ((nMarkId + 1) * 80) - m_ScrollView.GetComponent<UIPanel>().GetViewSize().y);
                        m_ScrollView.GetComponent<UIPanel>().clipOffset = panelClipOffset;
                        m_ScrollView.transform.localPosition = panelLocalPosition;
                    }
                }
            }
            m_Grid.Reposition();
            yield return new WaitForSeconds(0.2f);
        }

    }
}

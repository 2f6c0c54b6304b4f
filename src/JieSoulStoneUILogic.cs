/*
 * Shows one row per soul-stone table entry with its item, owned count, level progress, per-level
 * attributes and a level-up button. Rows are reused by position under the grid and renamed to the
 * table key, and that name is how InitBtn and OnUseBtnClick recover the id. InitList redraws
 * everything and then calls InitBtn, and it runs again whenever the subscribed bag-count or
 * mission events fire while the panel is enabled. ShowPanel runs once at startup to build the list
 * and scroll it, and clicking a row's button only sends a level-up request.
 */
using System.Collections.Generic;
using UnityEngine;
using Shark;
using Games.Item;

/// <summary>
/// 解魂石UI逻辑
/// </summary>
public class JieSoulStoneUILogic : ComponentBase
{
    /// <summary>
    /// 解魂石条目Prefab
    /// </summary>
    private GameObject JieSoulStoneUnit;

    /// <summary>
    /// 解魂石条目列表
    /// </summary>
    private UIGrid JieSoulStoneList;

    /// <summary>
    /// ScrollView
    /// </summary>
    private UIScrollView ScrollView;

    /// <summary>
    /// 特效Prefab
    /// </summary>
    private GameObject EffectPrefab;

    /// <summary>
    /// 品质特效
    /// </summary>
    private GameObject QualityEffect;

    /// <summary>
    /// 当前选择ID
    /// </summary>
    int Id;

    /// <summary>
    /// 解魂石数据
    /// </summary>
    private JieSoulStoneData JieSoulStoneData
    {
        // Read through on every access rather than cached, so each redraw sees the player's
        // current levels.
        get { return GameManager.gameManager.PlayerDataPool.JieSoulStoneData; }
    }

    #region 自有方法

    #region MonoBehaviour

    /// <summary>
    /// Listeners are subscribed right away for this panel, and the enable/disable dispatches are
    /// registered for later toggles; Dispose undoes both.
    /// </summary>
    public override void Awake()
    {
        InitInspector();
        // Passes its own root name, so the name filter in HandleOnEnable always matches here.
        HandleOnEnable(rootObj.name);
        Start();
        CEventManager.Instance.RegisterEvent<string>(EEventType.DispatchOnEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.DispatchOnDisable, HandleOnDisable);
    }

    private void Start()
    {
        // With -1, Id becomes 0 and the row search matches no numeric row name, so only a pending
        // JieSoulSelectIndex can move the scroll.
        ShowPanel(-1);
    }

    public override void Dispose()
    {
        // Unsubscribes the refresh events the same way Awake subscribed them, so no handler
        // outlives the panel.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.DispatchOnEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.DispatchOnDisable, HandleOnDisable);
    }
    #endregion

    /// <summary>
    /// 初始化
    /// </summary>
    private void InitInspector()
    {
        // Indexes are fixed by the prefab's attribute list: 0 row prefab, 1 grid, 2 scroll view, 3
        // progress effect, 4 quality effect, and button 0 closes.
        AttributeList attrList = GetAttrList();
        List<GameObject> listObj = attrList.m_lstGameObj;
        List<UIButton> listBtn = attrList.m_lstUIButton;

        JieSoulStoneUnit = listObj[0];
        JieSoulStoneList = listObj[1].GetComponent<UIGrid>();
        ScrollView = listObj[2].GetComponent<UIScrollView>();
        EffectPrefab = listObj[3];
        QualityEffect = listObj[4];

        listBtn[0].onClick.Add(new EventDelegate(OnCloseBtnClick));
    }

    private void HandleOnEnable(string str)
    {
        // Enable/disable events are broadcast for every panel, so only the one naming this root
        // object is handled.
        if (!IsEqualObjName(str))
            return;

        // Both events redraw the whole list, which keeps owned counts and button states current
        // while the panel is open.
        CEventManager.Instance.RegisterEvent(EEventType.PackColumnItemCountChange, InitList);
        CEventManager.Instance.RegisterEvent(EEventType.MissionEvent, InitList);
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        CEventManager.Instance.UnRegisterEvent(EEventType.PackColumnItemCountChange, InitList);
        CEventManager.Instance.UnRegisterEvent(EEventType.MissionEvent, InitList);
    }

    /// <summary>
    /// 显示面板
    /// </summary>
    private void ShowPanel(int nId = -1)
    {
        // Any non-positive argument is stored as 0.
        Id = nId > 0 ? nId : 0;

        // The list must be built and repositioned before scrolling, because the offset is found
        // from the children's order.
        InitList();
        JieSoulStoneList.Reposition();
        ScrollView.ResetPosition();
        for (int i = 0; i < JieSoulStoneList.transform.childCount; i++)
        {
            int chatPopID = -1;
            if (!int.TryParse(JieSoulStoneList.transform.GetChild(i).name, out chatPopID))
                continue;
            if (chatPopID == nId)
            {
                // Scrolls by the matched row's index times 94, so the third row (i = 2) gives an
                // offset of 188.
                UIManager.SetScrollViewOffset(ScrollView, i * 94);
                ScrollView.RestrictWithinBounds(true);
                break;
            }
        }
        // A pending index stored in the shared data takes priority after the id search and is
        // reset to -1, so it scrolls only once.
        if (JieSoulStoneData.JieSoulSelectIndex != -1)
        {
            UIManager.SetScrollViewOffset(ScrollView, JieSoulStoneData.JieSoulSelectIndex * 94);
            ScrollView.RestrictWithinBounds(true);
            JieSoulStoneData.JieSoulSelectIndex = -1;
        }

        // Particle effects under the scroll view are clipped after scrolling so they follow the
        // view's new bounds.
        UIParticleClip[] particleClipArr = ScrollView.transform.GetComponentsInChildren<UIParticleClip>();
        foreach (UIParticleClip item in particleClipArr)
        {
            item.Clip();
        }
    }

    /// <summary>
    /// 初始化列表
    /// </summary>
    private void InitList()
    {
        // index walks the grid's children in step with the table, so row N is always reused for
        // the N-th table entry.
        int index = 0;
        var tabEnumerator = DataInstance<Tab_JieSoulStone>.Instance.GetData().GetEnumerator();
        while (tabEnumerator.MoveNext())
        {
            GameObject go = null;
            if (index < JieSoulStoneList.transform.childCount)
            {
                go = JieSoulStoneList.GetChild(index).gameObject;
                go.SetActive(true);
            }
            // Only when the table has more entries than existing children is a new row created;
            // surplus children are left as they are.
            if (go == null)
            {
                go = GameObject.Instantiate(JieSoulStoneUnit);
                go.transform.parent = JieSoulStoneList.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
            }
            // Reassigning the click handler each pass replaces it rather than stacking it.
            if (go.transform.Find("UseBtn") != null && go.transform.Find("UseBtn").GetComponent<UIButton>() != null)
                UIEventListener.Get(go.transform.Find("UseBtn").gameObject).onClick = OnUseBtnClick;

            // The table key becomes the row name, which InitBtn and OnUseBtnClick parse back to an
            // int.
            go.name = tabEnumerator.Current.Key.ToString();
            index++;
            int nLevel = JieSoulStoneData.GetJieSoulStoneLevel(tabEnumerator.Current.Key);   //等级
            Transform trans = null;
            trans = go.transform.Find("Item");
            if (trans != null)
            {
                var uiItemCtrl = CheckAndAddComp<UIItemCtrl>(trans.gameObject, true);
                uiItemCtrl.SetQualityEffect(QualityEffect);
                // The handler list is cleared before the item's own click is added so redraws
                // don't attach it more than once.
                uiItemCtrl.rootObj.GetComponent<UIButton>().onClick.Clear();
                uiItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(uiItemCtrl.BtnOnClick));
                if (uiItemCtrl != null)
                {
                    CItem item = uiItemCtrl.Item;
                    if (item == null)
                        item = new CItem();
                    item.CleanUp();
                    item.ItemId = tabEnumerator.Current.Value.ItemID;
                    // Count is zeroed on the shown item; the owned amount goes into the label
                    // instead.
                    item.ItemCount = 0;
                    uiItemCtrl.ChangeItem(item);
                    int nCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(tabEnumerator.Current.Value.ItemID);
                    // Owned count against one needed: 0 becomes a colored "0/1" using the fifth
                    // item-quality color, while 2 shows as plain "2/1".
                    var strLabel = (nCount > 0 ? nCount.ToString() : ChatTool.SetTextColor(ColorManager.ItemQualityColor[5],nCount.ToString())) + "/1";
                    uiItemCtrl.SetCountLabel(strLabel);
                    uiItemCtrl.SetShowGetWay(true);
                }
            }
            trans = go.transform.Find("ExpBg");
            if (trans != null)
            {
                // Fraction of the maximum level: level 3 of 10 gives 0.3.
                float nProgress = nLevel * 1.0f / tabEnumerator.Current.Value.Level;
                UIProgressBar uiProgress = trans.GetComponent<UIProgressBar>();
                if (uiProgress != null)
                {
                    uiProgress.Set(nProgress);
                }
                Transform levelTrans = trans.Find("Level");
                if (levelTrans != null)
                {
                    UILabel label = levelTrans.GetComponent<UILabel>();
                    if (label != null)
                    {
                        UIManager.SetLabel(label, nLevel + "/" + tabEnumerator.Current.Value.Level);
                    }
                }
                Transform trans1 = trans.Find("Exp");
                if (trans1 != null)
                {
                    UISprite uiExp = trans1.GetComponent<UISprite>();
                    if (uiExp != null)
                    {
                        Transform effectRoot = trans1.Find("EffectRoot");
                        if (effectRoot != null)
                        {
                            // The effect shows only while partly filled, so it is hidden at level
                            // 0 and at max level.
                            effectRoot.gameObject.SetActive(nLevel > 0 && nLevel < tabEnumerator.Current.Value.Level ? true : false);
                            // Places the effect at the fill's end: with minWidth 10, width 210 and
                            // progress 0.3 it sits at x = 10 + 200 × 0.3 = 70.
                            effectRoot.localPosition = new Vector3(uiExp.minWidth + (uiExp.width - uiExp.minWidth) * nProgress, 0f, 0f);
                            // The effect prefab is instantiated once per row and then kept across
                            // redraws.
                            if (effectRoot.childCount <= 0)
                                GameObject.Instantiate(EffectPrefab, effectRoot);
                        }
                    }
                }
            }
            // Counts non-negative attribute ids so the loop below can hide the unused label slots.
            int validIndex = 0;
            for (int i = 0; i < tabEnumerator.Current.Value.AttrIDList.Count; i++)
            {
                if (tabEnumerator.Current.Value.AttrIDList[i] >= 0)
                {
                    trans = go.transform.Find(i.ToString());
                    if (trans != null)
                    {
                        trans.gameObject.SetActive(true);
                        // Value shown is the per-level amount times the current level, so 5 per
                        // level at level 3 shows +15 formatted for that property type.
                        string str = ChatTool.SetTextColor(ColorManager.UITextColor[0], StrDictionary.GetClientDictionaryString("#{" + tabEnumerator.Current.Value.AttrIDList[i] + "}")) +
                            ChatTool.SetTextColor(ColorManager.UITextColor[1], "+" + UIManager.GetAttrValueTxt(tabEnumerator.Current.Value.AttrList[i] * nLevel, (EPropertyType)tabEnumerator.Current.Value.AttrIDList[i]));
                        UIManager.SetLabel(trans.GetComponent<UILabel>(), str);
                    }
                    validIndex++;
                }
            }
            // With AttrIDList [5, 7, -1], slots "0" and "1" are filled and slot "2" is hidden
            // here.
            for (int i = validIndex; i < tabEnumerator.Current.Value.AttrIDList.Count; i++)
            {
                trans = go.transform.Find(i.ToString());
                if (trans != null)
                {
                    trans.gameObject.SetActive(false);
                }
            }
            trans = go.transform.Find("MaxLevel");
            if (trans != null)
            {
                // The max-level mark shows once the level reaches the table's Level.
                trans.gameObject.SetActive(JieSoulStoneData.GetJieSoulStoneLevel(tabEnumerator.Current.Key) >= tabEnumerator.Current.Value.Level);
            }
        }
        tabEnumerator.Dispose();

        // Buttons are refreshed after every row has its final name, since InitBtn finds ids by
        // parsing those names.
        InitBtn();
    }

    /// <summary>
    /// 初始化按钮
    /// </summary>
    private void InitBtn()
    {
        for (int i = 0; i < JieSoulStoneList.transform.childCount; i++)
        {
            var trans = JieSoulStoneList.GetChild(i);
            int nId = -1;
            // Children whose name is not an id are skipped.
            if (!int.TryParse(trans.name, out nId))
                continue;
            Tab_JieSoulStone tabJieSoulStone = DataInstance<Tab_JieSoulStone>.Instance.GetDataById(nId);
            if (tabJieSoulStone == null)
                continue;
            trans = trans.Find("UseBtn");
            if (trans != null)
            {
                bool outBool = JieSoulStoneData.CanLevelUp(nId);
                // The button stays visible but disabled when the stone is below max level and
                // can't level up yet; it is hidden entirely at max level.
                trans.gameObject.SetActive(JieSoulStoneData.GetJieSoulStoneLevel(nId) < tabJieSoulStone.Level);
                var uiBtn = trans.GetComponent<UIButton>();
                if (uiBtn != null)
                {
                    uiBtn.isEnabled = outBool;
                }
                Transform redPoint = trans.Find("RedPoint");
                if (redPoint != null)
                {
                    redPoint.gameObject.SetActive(outBool);
                }
            }
        }
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    public void OnCloseBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        UIManager.CloseUI(415);
    }

    /// <summary>
    /// 使用按钮点击
    /// </summary>
    /// <param name="go"></param>
    public void OnUseBtnClick(GameObject go)
    {
        int id = -1;
        // The button's parent is the row, whose name is the table key set in InitList.
        if (!int.TryParse(go.transform.parent.name, out id))
            return;
        // Checked again before sending so a stale enabled button can't send a request the local
        // data rejects.
        if (!JieSoulStoneData.CanLevelUp(id))
            return;
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_AddJieSoulStone_Ask pack = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_AddJieSoulStone_Ask();
        pack.Id = id;
        // The list is not redrawn here; it updates when the subscribed events fire.
        NetworkSystem.Instance.SendMessage(pack);
    }
    #endregion
}

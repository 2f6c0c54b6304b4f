/*
 * Shows the rewards from opening a box and lets the player open the next one. While the dialog
 * named by rootObj is enabled, an AccountBox message fills the money panel, the box icon and
 * count, and a grid of award slots. The slots are then revealed one at a time by a coroutine, 0.2
 * seconds apart. Each new message stops any reveal still running, and Dispose stops it and removes
 * every listener. Grid children are reused, or created from a template, and each slot shows
 * exactly one of its NormalItem, BenYuanItem or ShenShouItem views. Quality effects are pooled by
 * quality number so they can be reused across reveals.
 */
using System.Collections;
using System.Collections.Generic;
using Shark;
using UnityEngine;

public class baoxiang : ComponentBase
{
    public override void Awake()
    {
        InitInspector();

        // Calling the handler with the dialog's own name passes the name check, so the AccountBox
        // listener is registered at Awake without waiting for an OnDlgEnable event.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnDlgEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnDlgDisable, HandleOnDisable);

        // The title effect is instantiated once per component under m_Effect, not once per
        // message.
        Object.Instantiate(TitleEffectPrefab, m_Effect);
    }

    public override void Dispose()
    {
        // The AccountBox listener is removed through the same name-checked handler. The running
        // reveal is then stopped so it no longer writes to this panel after disposal.
        HandleOnDisable(rootObj.name);
        if (m_enum != null)
        {
            StartCoroutineManager.inst.StopFun(m_enum);
            m_enum = null;
        }

        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnDlgEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnDlgDisable, HandleOnDisable);
    }

    #region 控制事件处理回调

    /// <summary>
    /// 消息: 对话框打开了
    /// </summary>
    private void HandleOnEnable(string str)
    {
        // Returns unless IsEqualObjName accepts the name, so enable events for other dialogs leave
        // this listener alone.
        if (!IsEqualObjName(str))
        {
            return;
        }
        // Registered on every matching enable and removed on the matching disable, so messages are
        // handled only while this dialog is enabled.
        CEventManager.Instance.RegisterEvent<GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenBoxInfo>(EEventType.AccountBox,
            InitBaoXiang);
    }
    /// <summary>
    /// 消息: 对话框关闭了
    /// </summary>
    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        // Mirrors the registration in HandleOnEnable with the same delegate, so the listener can
        // be removed again.
        CEventManager.Instance.UnRegisterEvent<GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenBoxInfo>(EEventType.AccountBox,
            InitBaoXiang);
    }
    #endregion
    //特效UI
    private UIScrollView m_AwardScrollView;
    private UIGrid m_AwardGrid;
    private GameObject m_AwardTypeObj;
    private UIItemCtrl m_BaoXiangItemCtrl;
    private Transform m_Effect;
    private GameObject m_MoneyPanel;

    private GameObject TitleEffectPrefab;
    private GameObject ItemEffectPrefab;
    private GameObject[] QualityEffectPrefab;

    /// <summary>
    /// A pool of inactive quality effects, keyed by quality number. RecycleEffect fills it,
    /// SetQuality empties it, and unused objects wait under QualityEffectParent.
    /// </summary>
    private Dictionary<int, List<GameObject>> m_QualityEffectDic = new Dictionary<int, List<GameObject>>();

    private Transform QualityEffectParent; 
    //特效UI
    private void InitInspector()
    {
        // Every reference comes from fixed positions in the AttributeList lists: at least 15
        // objects, 3 labels and 2 buttons. Reordering those lists in the prefab changes which
        // object each field gets.
        AttributeList vAttri = rootTransform.GetComponent<AttributeList>();
        List<GameObject> vecGameObject = vAttri.m_lstGameObj;
        // The array has 7 entries for qualities 0 to 6, but only 3 to 6 are filled below.
        // Qualities 0 to 2 stay null, so SetQuality shows no effect for them.
        QualityEffectPrefab = new GameObject[7];

        m_BaoXiangItemCtrl = CheckAndAddComp<UIItemCtrl>(vecGameObject[3], true);
        m_BaoXiangItemCtrl.SetQualityEffect(vecGameObject[13]);
        m_BaoXiangItemCtrl.SetItemTitle(vecGameObject[14]);
        // The box item's existing click handlers are cleared before its own BtnOnClick is added,
        // so that handler is the only one left.
        m_BaoXiangItemCtrl.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_BaoXiangItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_BaoXiangItemCtrl.BtnOnClick));
        
        m_AwardScrollView = vecGameObject[0].GetComponent<UIScrollView>();
        m_AwardGrid = vecGameObject[1].GetComponent<UIGrid>();
        m_AwardTypeObj = vecGameObject[2];

        m_Effect = vecGameObject[4].transform;
        m_MoneyPanel = vecGameObject[5];
        TitleEffectPrefab = vecGameObject[6];
        ItemEffectPrefab = vecGameObject[7];
        QualityEffectPrefab[3] = vecGameObject[8];
        QualityEffectPrefab[4] = vecGameObject[9];
        QualityEffectPrefab[5] = vecGameObject[10];
        QualityEffectPrefab[6] = vecGameObject[11];
        QualityEffectParent = vecGameObject[12].transform;

        List<UILabel> vecLabel = vAttri.m_lstLabel;
        m_LingQubtn = vecLabel[0];
        m_MoneyNum = vecLabel[1];
        m_BaoXiangNum = vecLabel[2];

        List<UIButton> vecUIButton = vAttri.m_lstUIButton;
        // Button 0 opens the next box or closes the UI; button 1 always closes it.
        vecUIButton[0].onClick.Add(new EventDelegate(LingquBtn));
        vecUIButton[1].onClick.Add(new EventDelegate(closeBtn));
    }

    private void InitBaoXiang(GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenBoxInfo vMsg)
    {
        // Skips the message when the grid reference is not set.
        if (m_AwardGrid == null)
        {
            return;
        }

        // All slots are hidden first and the coroutine turns them back on one by one. Slots left
        // over from a larger earlier reward stay hidden.
        for (int i = 0; i < m_AwardGrid.transform.childCount; i++)
        {
            m_AwardGrid.transform.GetChild(i).gameObject.SetActive(false);
        }

       // The award count comes from the guid list when it has entries, and from the count list
       // otherwise. InitBoxInfo uses the same rule.
       int vAwardCount = vMsg.AwardItemCount.Count;
        if (vMsg.AwardItemGuid.Count > 0)
        {
            vAwardCount = vMsg.AwardItemGuid.Count;
        }
        // Short lists are shifted right to sit centred: 3 awards give x = 450 - 150 = 300, and 8
        // give 50. Nine or more start at 0 and rely on scrolling.
        if (vAwardCount <= 8)
        {
            m_AwardScrollView.transform.localPosition = new Vector3(450 - (vAwardCount * 50), 0, 0);
        }
        else
        {
            m_AwardScrollView.transform.localPosition = Vector3.zero;
        }
        // The clip offset is reset and the scroll view repositioned so a new list starts at its
        // beginning instead of the previous scroll position.
        m_AwardScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0, 0);
        m_AwardScrollView.ResetPosition();

        // The money panel is shown only when the message has a money value; otherwise it is
        // hidden.
        if (vMsg.MoneyNumSpecified)
        {
            m_MoneyNum.text = vMsg.MoneyNum.ToString();
            m_MoneyPanel.SetActive(true);
            
        }
        else
        {
            m_MoneyPanel.SetActive(false);
        }

        if (m_enum != null)
        {
            StartCoroutineManager.inst.StopFun(m_enum);
        }
        m_enum = InitBoxInfo(vMsg);

        // The enumerator stored in m_enum is the one started below, so the next reward message
        // stops this reveal before starting its own.
        StartCoroutineManager.inst.StartCoroutine(m_enum);
    }

    private IEnumerator m_enum;
    /// <summary>
    /// Sets up the box item, its backpack count and the button label straight away. It then yields
    /// after each revealed slot, so the grid fills over time.
    /// </summary>
    private IEnumerator InitBoxInfo(GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenBoxInfo vMsg)
    {
        int vAwardCount = vMsg.AwardItemCount.Count;
        if (vMsg.AwardItemGuid.Count > 0)
        {
            vAwardCount = vMsg.AwardItemGuid.Count;
        }

        // The count is read from the player's backpack, not from the message. When it is zero the
        // box icon is hidden and the button text changes, and LingquBtn will then close the UI.
        int vCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId((int)vMsg.BoxId);
        if (vCount == 0)
        {
            m_BaoXiangItemCtrl.rootObj.SetActive(false);
        }
        else
        {
            m_BaoXiangItemCtrl.rootObj.SetActive(true);
        }
        // Stored so LingquBtn knows which item to use.
        BoxId = (int)vMsg.BoxId;
        // The controller's existing item object is reused when present, and only its id and
        // display flag are changed.
        Games.Item.CItem vItem = m_BaoXiangItemCtrl.Item;
        if (vItem == null)
        {
            vItem = new Games.Item.CItem();
        }
        vItem.ItemId = (int)vMsg.BoxId;
        vItem.ItemShowGetPath = false;
        m_BaoXiangItemCtrl.ChangeItem(vItem);
        m_BaoXiangItemCtrl.SetShowGetWay(false);
        m_BaoXiangNum.text = vCount.ToString();

        if (vCount > 0)
        {
            m_LingQubtn.text = StrDictionary.GetClientDictionaryString("#{1669281}");
        }
        else
        {
            m_LingQubtn.text = StrDictionary.GetClientDictionaryString("#{1663016}");
        }

        // A message without a Type is treated as AwardItemList, which goes to the quality-sorted
        // branch below.
        EItemBoxType vType = vMsg.TypeSpecified ? (EItemBoxType)vMsg.Type : EItemBoxType.AwardItemList;
        if (vType == EItemBoxType.EquipList || vType == EItemBoxType.ShenShouList)
        {
            // In this branch slot i shows AwardItemGuid[i] in message order, looked up in the
            // player's BenYuan or ShenShou data.
            for (int i = 0; i < vAwardCount; i++)
            {
                GameObject vGo = null;
                // Grid child i is reused if it exists; otherwise a copy of the award template is
                // added to the grid.
                if (i < m_AwardGrid.transform.childCount)
                {
                    vGo = m_AwardGrid.transform.GetChild(i).gameObject;
                }

                if (vGo == null)
                {
                    vGo = Object.Instantiate(m_AwardTypeObj, m_AwardGrid.transform) as GameObject;
                }
                vGo.name = i.ToString();
                vGo.SetActive(true);

                if (vType == EItemBoxType.ShenShouList)
                {
                    ResetShenShouItem(vGo.transform, vMsg.AwardItemGuid[i]);
                }
                else if (vType == EItemBoxType.EquipList)
                {
                    ResetBenYuanItem(vGo.transform, vMsg.AwardItemGuid[i]);
                }
                else
                {
                    ResetNormalItem(vGo.transform, vMsg.AwardItemId[i], vMsg.AwardItemCount[i]);
                }

                // The reveal pauses 0.2 seconds after each slot, so 5 awards take about one second
                // to appear.
                yield return new WaitForSeconds(0.2f);
            }
        }
        else
        {
            int i = 0;
            int k = 0;
            // The outer loop walks qualities 6 down to 1 and the inner loop scans every award, so
            // higher qualities appear first. For qualities [2,5,5] the order is award 1, award 2,
            // then award 0. An award with no table row, or a quality outside 1 to 6, is never
            // shown.
            for (int j = 6; j >= 1; j--)
            {
                for (k = 0; k < vAwardCount; k++)
                {
                    Tab_CommonItem vDataNormal =
                        DataInstance<Tab_CommonItem>.Instance.GetDataById(vMsg.AwardItemId[k]);
                    if (vDataNormal == null)
                    {
                        continue;
                    }
                    if (vDataNormal.Quality != j)
                    {
                        continue;
                    }

                    GameObject vGo = null;
                    // i counts filled slots separately from k, so slots are packed in display
                    // order with no gaps for skipped awards.
                    if (i < m_AwardGrid.transform.childCount)
                    {
                        vGo = m_AwardGrid.transform.GetChild(i).gameObject;
                    }
                    ++i;
                    if (vGo == null)
                    {
                        vGo = Object.Instantiate(m_AwardTypeObj, m_AwardGrid.transform) as GameObject;
                    }
                    // The slot is named after the award's index in the message (k), not its
                    // position in the grid.
                    vGo.name = k.ToString();
                    vGo.SetActive(true);

                    ResetNormalItem(vGo.transform, vMsg.AwardItemId[k], vMsg.AwardItemCount[k]);

                    yield return new WaitForSeconds(0.2f);
                }
            }
        }
    }

    private void ResetBenYuanItem(Transform trans, long lGuid)
    {
        // The item is looked up by guid in the player's BenYuan data, not in the message.
        GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit vItem = GameManager.gameManager.
                    PlayerDataPool.BenYuanData.GetBenYuanItemInBagByGuid(lGuid);
        // When the template has no BenYuanItem child the slot is left as it is.
        Transform vTrans = trans.Find("BenYuanItem");
        if (vTrans == null)
        {
            return;
        }
        vTrans.gameObject.SetActive(true);
        Transform vTransNormal = trans.Find("NormalItem");
        if (vTransNormal != null)
        {
            vTransNormal.gameObject.SetActive(false);
        }
        Transform vTransShenShou = trans.Find("ShenShouItem");
        if (vTransShenShou != null)
        {
            vTransShenShou.gameObject.SetActive(false);
        }
        
        BenYuanItemCtrl vCtrl = CheckAndAddComp<BenYuanItemCtrl>(vTrans.gameObject, true);
        if (vCtrl == null)
        {
            return;
        }
        vCtrl.ChangeItem(vItem);
        vCtrl.IsShowBtn(false);

        Transform vEffectPoint = vTrans.Find("EffectPoint");
        // The item effect is added only when EffectPoint is empty, so reused slots do not stack
        // copies.
        if (vEffectPoint != null && vEffectPoint.childCount <= 0)
        {
            Object.Instantiate(ItemEffectPrefab, vEffectPoint);
        }
        // The grid is repositioned after each slot so the layout updates as the reveal goes on.
        m_AwardGrid.Reposition();

        GameManager.gameManager.SoundManager.PlaySoundEffect(21043);
    }

    private void ResetShenShouItem(Transform trans, long lGuid)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem vItem = GameManager.gameManager.
                        PlayerDataPool.ShenShouData.GetShenShouItemByGuid(lGuid);
            // Works like ResetBenYuanItem, but reads the ShenShou data and shows the ShenShouItem
            // view.
            Transform vTrans = trans.Find("ShenShouItem");
            if (vTrans == null)
            {
                return;
            }
            vTrans.gameObject.SetActive(true);

            Transform vTransNormal = trans.Find("NormalItem");
            if (vTransNormal != null)
            {
                vTransNormal.gameObject.SetActive(false);
            }
            Transform vTransBenYuan = trans.Find("BenYuanItem");
            if (vTransBenYuan != null)
            {
                vTransBenYuan.gameObject.SetActive(false);
            }

            ShenShouItemCtrl vShenShouItemCtrl = CheckAndAddComp<ShenShouItemCtrl>(vTrans.gameObject, true);

            vShenShouItemCtrl.SetItem(vItem, -1, -1, null);
            vShenShouItemCtrl.IsShowBtn(false);
            vShenShouItemCtrl.IsEquiped(true);

            Transform vEffectPoint = vTrans.Find("EffectPoint");
            if (vEffectPoint != null && vEffectPoint.childCount <= 0)
            {
                Object.Instantiate(ItemEffectPrefab, vEffectPoint);
            }

            m_AwardGrid.Reposition();

            GameManager.gameManager.SoundManager.PlaySoundEffect(21043);
        }

        private void ResetNormalItem(Transform trans, int nItemId, int nItemCount)
        {
            // Without a table row the method returns before touching the slot's sub-views.
            Tab_CommonItem vDataNormal = DataInstance<Tab_CommonItem>.Instance.GetDataById(nItemId);
            if (vDataNormal == null)
            {
                return;
            }
            Transform vTrans = trans.Find("NormalItem");
            if (vTrans == null)
            {
                return;
            }
            vTrans.gameObject.SetActive(true);

            Transform vTransShenShou = trans.Find("ShenShouItem");
            if (vTransShenShou != null)
            {
                vTransShenShou.gameObject.SetActive(false);
            }
            Transform vTransBenYuan = trans.Find("BenYuanItem");
            if (vTransBenYuan != null)
            {
                vTransBenYuan.gameObject.SetActive(false);
            }

            // The controller's item object is reused, and CleanUp runs on it before the new id and
            // count are set.
            UIItemCtrl vItemCtrl = CheckAndAddComp<UIItemCtrl>(vTrans.gameObject, true);
            Games.Item.CItem vItem = vItemCtrl.Item;
            if (vItem == null)
            {
                vItem = new Games.Item.CItem();
            }
            vItem.CleanUp();
            vItem.ItemId = nItemId;
            vItem.ItemShowGetPath = false;
            vItem.ItemCount = nItemCount;
            vItemCtrl.ChangeItem(vItem);
            vItemCtrl.SetShowGetWay(false);
            
            Transform vEffectPoint = vTrans.Find("EffectPoint");
            if (vEffectPoint != null && vEffectPoint.childCount <= 0)
            {
                Object.Instantiate(ItemEffectPrefab, vEffectPoint);
            }

            // For PetDebrisJade items the quality icon is hidden and a pooled quality effect is
            // shown under NormalEff instead.
            EItemClass vClass = Games.Item.ItemTool.GetItemClass(nItemId);
            if (vClass == EItemClass.PetDebrisJade)
            {
                vItemCtrl.m_QualityIcon.gameObject.SetActive(false);
            }
            m_AwardGrid.Reposition();

            Transform vTransQualityEffectPoint = vTrans.Find("NormalEff");
            GameManager.gameManager.SoundManager.PlaySoundEffect(21043);

            // NormalEff is switched off for every normal item, so a reused slot does not keep an
            // effect from an earlier jade item.
            vTransQualityEffectPoint.gameObject.SetActive(false);

            if (vClass == EItemClass.PetDebrisJade)
            {
                vTransQualityEffectPoint.gameObject.SetActive(true);
                // Effects already under NormalEff go back to the pool before a new one is
                // attached.
                for (int i = 0; i < vTransQualityEffectPoint.childCount; i++)
                {
                    RecycleEffect(vTransQualityEffectPoint.GetChild(i).gameObject);
                }

                SetQuality(vTransQualityEffectPoint, vDataNormal.Quality);
            }
        }

        /// <summary>
        /// Reads the quality back from the object's name, which SetQuality sets. Objects whose
        /// names are not numbers are left where they are.
        /// </summary>
        private void RecycleEffect(GameObject go)
        {
            int nQuality = -1;
            if(!int.TryParse(go.name, out nQuality))
            {
                return;
            }
            
            if (!m_QualityEffectDic.ContainsKey(nQuality))
            {
                m_QualityEffectDic[nQuality] = new List<GameObject>();
            }
            // The effect is moved under QualityEffectParent and deactivated before it is added to
            // its quality's list.
            go.transform.parent = QualityEffectParent;
            go.SetActive(false);
            m_QualityEffectDic[nQuality].Add(go);
        }

        private void SetQuality(Transform t, int nQuality)
        {
            // Qualities outside 0 to 6 are ignored, and null prefabs (qualities 0 to 2) are
            // skipped as well.
            if (nQuality < 0 || nQuality >= QualityEffectPrefab.Length)
            {
                return;
            }

            if (QualityEffectPrefab[nQuality] == null)
            {
                return;
            }
            
            GameObject go = null;
            // The first pooled object of this quality is taken and removed from the list; a new
            // one is instantiated only when the list is empty.
            if (m_QualityEffectDic.ContainsKey(nQuality))
            {
                List<GameObject> list = m_QualityEffectDic[nQuality];
                if (list != null && list.Count > 0)
                {
                    go = list[0]; 
                    list.RemoveAt(0);
                }
            }
            if (go == null)
            {
                go = Object.Instantiate(QualityEffectPrefab[nQuality], t) as GameObject;
            }
            // The name is set to the quality, for example "5", so RecycleEffect can find the right
            // pool list later.
            go.name = nQuality.ToString();
            go.SetActive(true);
            // The object is reparented and its local transform reset, because a pooled object
            // arrives from QualityEffectParent with that parent's placement.
            go.transform.parent = t;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.transform.localRotation = Quaternion.identity;
        }

    #region 面板按钮回调

    /// <summary>
    /// If the box is still in the backpack, one is used, provided its cooldown has run out.
    /// Otherwise the reward UI closes. The sound plays in either case.
    /// </summary>
    public void LingquBtn()
    {
        if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(BoxId) > 0)
        {
            Games.Item.CItem vItem = GameManager.gameManager.PlayerDataPool.BackPack.GetItemByItemId(BoxId);
            if (vItem != null && vItem.GetItemCDTimeLeft() <= 0)
            {
                Singleton<ObjManager>.Instance.MainPlayer.UseItem(vItem, 1);
            }
        }
        else
        {
            UIManager.CloseUI(UIInfo.GongXiHuoDeUI);
        }
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021);
    }

    public void closeBtn()
    {
        UIManager.CloseUI(UIInfo.GongXiHuoDeUI);
    }

    /// <summary>
    /// Set by InitBoxInfo; until the first message it is 0.
    /// </summary>
    private int BoxId;

    private UILabel m_LingQubtn;
    private UILabel m_MoneyNum;
    private UILabel m_BaoXiangNum;

    #endregion
}

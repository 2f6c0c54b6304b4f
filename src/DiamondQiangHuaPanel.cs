/*
 * Runs a gem-strengthening panel for the player's equipped pieces, with a list of pieces on the
 * left and the selected piece's gems and next-level stats on the right. Awake binds widgets from
 * the prefab's AttributeList by index, takes a sorted snapshot of the equip pack, and listens for
 * show and hide events that carry a panel name. Each showing rebuilds the left grid, then selects
 * the first tag; selecting a tag runs UpdateEquipInfo, which fills nCurStoneNum and nCurEquipPoint
 * before InitStrengthenInfo draws costs and stats from them. The strengthen button sends
 * nCurEquipPoint to the server, and the success event redraws both sides.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Shark;

public class DiamondQiangHuaPanel : ComponentBase
{
    public UIGrid m_Grid;
    public GameObject m_EquipTag;

    public GameObject m_StoneInfo;
    public GameObject m_CenterItem;

    public GameObject m_HaveStoneAttr;
    public GameObject m_NoStoneAttr;
    public GameObject m_HaveStoneItem;
    public GameObject m_NoStoneItem;
    public GameObject m_HelpBtn;
    public GameObject m_JiaChengBtn;
    public GameObject m_StrengthenBtn;

    public UILabel m_LabelDic;
    public UILabel m_LabelLvl;
    public UILabel m_Label_2;

    /// <summary>
    /// Equip pack snapshot, taken once in Awake and sorted by component; InfoLeft,
    /// UpdateLeftRedPoint and UpdateEquipInfo all walk this same list, so later pack changes are
    /// not seen until a new panel instance runs Awake.
    /// </summary>
    List<Games.Item.CItem> vEquipList = null;
    /// <summary>
    /// Count of slots on the selected piece that are unlocked and hold an id found in
    /// Tab_DiamondBase; UpdateEquipInfo writes it and InitStrengthenInfo reads it to pick panels
    /// and multiply per-gem values.
    /// </summary>
    int nCurStoneNum = 0;
    /// <summary>
    /// Equip point of the selected tag, set at the end of UpdateEquipInfo; the strengthen request
    /// and the success refresh both use it.
    /// </summary>
    int nCurEquipPoint = 0;
    /// <summary>
    /// NGUI colour prefixes put before the "owned/needed" count text; RedColor is used when the
    /// backpack holds fewer than the cost.
    /// </summary>
    private const string RedColor = "[FF0A0AFF]";
    private const string GreenColor = "[FFFFFFFF]";
    /// <summary>
    /// Widget binding relies on the order of m_lstGameObj and m_lstLabel in the prefab's
    /// AttributeList, so reordering those lists rebinds every field to the wrong object.
    /// </summary>
    public override void Awake()
    {
        var FuncRoot = rootObj.GetComponent<AttributeList>();
        var lstgameObj = FuncRoot.m_lstGameObj;
        m_Grid = lstgameObj[0].GetComponent<UIGrid>();
        m_EquipTag = lstgameObj[1];
        m_StoneInfo = lstgameObj[2];
        m_CenterItem = lstgameObj[3];
        m_HaveStoneAttr = lstgameObj[4];
        m_NoStoneAttr = lstgameObj[5];
        m_HaveStoneItem = lstgameObj[6];
        m_NoStoneItem = lstgameObj[7];
        m_HelpBtn = lstgameObj[8];
        m_JiaChengBtn = lstgameObj[9];
        m_StrengthenBtn = lstgameObj[10];

        var lstLabel = FuncRoot.m_lstLabel;
        m_LabelDic = lstLabel[0];
        m_LabelLvl = lstLabel[1];
        m_Label_2 = lstLabel[2];

        m_LabelDic.text = StrDictionary.GetClientDictionaryString("#{4657}");
        // OrderBy is stable, so pieces with the same component keep their pack order; the grid
        // tags are created in this order.
        vEquipList = GameManager.gameManager.PlayerDataPool.EquipPack.ItemList.OrderBy(item => item.GetEquipAttrTab.Component).ToList();

        // Called directly once so the first showing is drawn without waiting for a show event,
        // then the same handler is registered for later showings.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_ShowDiamondQiangHua, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_HideDiamondQiangHua, HandleOnDisable);
    }

    void HandleOnEnable(string str)
    {
        // Show events are broadcast with a panel name; only a call carrying this root object's
        // name goes on.
        if (!IsEqualObjName(str))
            return;
        // InfoLeft must run first, because the selection below reads grid child 0, which only
        // exists once InfoLeft has created at least one tag.
        InfoLeft();
        // The UnSelectBg child is passed because OnClickTag expects the clicked background and
        // climbs to its parent tag.
        OnClickTag(m_Grid.transform.GetChild(0).Find("UnSelectBg").gameObject);

        // A fresh CItem carrying only the fixed item id feeds the centre icon through a UIItemCtrl
        // that CheckAndAddComp adds on demand.
        Games.Item.CItem oItem = new Games.Item.CItem();
        oItem.ItemId = 103055005;
        this.CheckAndAddComp<UIItemCtrl>(m_CenterItem.transform.Find("Item").gameObject, true, null).ChangeItem(oItem);

        // Handlers are assigned with "=", so showing the panel again replaces them instead of
        // adding another copy.
        UIEventListener.Get(m_HelpBtn).onClick = OnClickHelp;
        UIEventListener.Get(m_JiaChengBtn).onClick = OnClickJiaCheng;
        UIEventListener.Get(m_StrengthenBtn).onClick = OnClickQiangHua;
        // The success listener is active only between a show and a hide; HandleOnDisable removes
        // it again.
        CEventManager.Instance.RegisterEvent(EEventType.UI_DiamondStrengthenSuccess,StrengthenSuccess);
        // InfoLeft sets each RedPoint from IsHaveRedPoint; this pass then recomputes them from
        // strengthen costs and backpack counts.
        UpdateLeftRedPoint();
    }

    void HandleOnDisable(string str)
    {
        // Only the success listener is dropped here; the show and hide listeners stay registered
        // until Dispose.
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.UnRegisterEvent(EEventType.UI_DiamondStrengthenSuccess, StrengthenSuccess);
    }

    /// <summary>
    /// Plays the effect on the centre item and a sound, then redraws whichever piece nCurEquipPoint
    /// names at that moment, followed by the level text and red points on the left.
    /// </summary>
    void StrengthenSuccess()
    {
        EffectManager.Instance.CreateEffect("UIEffect/BG_UI_shenqi_NEW_03", m_CenterItem, 0, "BG_UI_QHTop", 1000, null);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22022, 1f);
        UpdateEquipInfo(nCurEquipPoint);
        UpdateLeftLvlAndRedPoint();
    }

    void UpdateLeftLvlAndRedPoint()
    {
        UpdateLeftLvl();
        UpdateLeftRedPoint();
    }

    /// <summary>
    /// Each tag's GameObject name holds its equip point, written by InfoLeft, and is parsed back
    /// here; names that fall outside InlayData.m_Data are skipped.
    /// </summary>
    void UpdateLeftLvl()
    {
        for (int i = 0; i < m_Grid.transform.childCount; i++)
        {
            GameObject go = m_Grid.transform.GetChild(i).gameObject;
            int nEquipPoint = int.Parse(go.name);
            if (nEquipPoint < GameManager.gameManager.PlayerDataPool.InlayData.m_Data.Count
                && nEquipPoint >= 0)
            {
                // A level not marked as specified is shown as 0.
                int nStrengthenLvl = GameManager.gameManager.PlayerDataPool.InlayData.m_Data[nEquipPoint].StrengthenLvlSpecified?
                    GameManager.gameManager.PlayerDataPool.InlayData.m_Data[nEquipPoint].StrengthenLvl : 0;
                go.transform.Find("NumLabel").GetComponent<UILabel>().text = 
                    StrDictionary.GetClientDictionaryString("#{4653}", nStrengthenLvl);
            }
        }
    }
    /// 当前plist中未强化到最大且有足够材料强化一次的装备
    void UpdateLeftRedPoint()
    {
        for (int i = 0; i < m_Grid.transform.childCount; i++)
        {
            GameObject go = m_Grid.transform.GetChild(i).gameObject;
            // Cleared before any check, so a tag that fails a condition below ends with its red
            // point hidden.
            go.transform.Find("RedPoint").gameObject.SetActive(false);
            int nEquipPoint = int.Parse(go.name);
            if (nEquipPoint < GameManager.gameManager.PlayerDataPool.InlayData.m_Data.Count
                && nEquipPoint >= 0)
            {
                int nStrengthenLvl = GameManager.gameManager.PlayerDataPool.InlayData.m_Data[nEquipPoint].StrengthenLvlSpecified ?
                    GameManager.gameManager.PlayerDataPool.InlayData.m_Data[nEquipPoint].StrengthenLvl : 0;
                // 强化
                var e = DataInstance<Tab_DiamondSet>.Instance.GetDataById(nEquipPoint);
                // Needs a Tab_DiamondSet row for the point and at least one counted gem; pieces
                // with no gems never get a red point.
                if (e != null && GetSlotArrayNum(nEquipPoint, vEquipList[i]) != 0)
                {
                    // Strengthen rows are keyed by the first slot type times 10000 plus the level;
                    // for slot type 3 at level 7 this reads row 30007, and row 30008 must also
                    // exist, otherwise the piece is at max and no red point is shown.
                    var c = DataInstance<Tab_DiamondStrengthen>.Instance.GetDataById(e.SlotTypeList[0] * 10000 + nStrengthenLvl);
                    if (c != null && DataInstance<Tab_DiamondStrengthen>.Instance.GetDataById(e.SlotTypeList[0] * 10000 + nStrengthenLvl + 1) != null)
                    {
                        // Shown when the backpack holds at least NeedItemNum of NeedItemId, for
                        // example 5 owned against a cost of 5.
                        go.transform.Find("RedPoint").gameObject.SetActive(
                            GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(c.NeedItemId) >= c.NeedItemNum);
                    }
                }
            }
        }
    }

    void InfoLeft()
    {
        // The grid is rebuilt from scratch on every showing, so tags never pile up across shows.
        NGUITools.DestroyChildren(m_Grid.transform);
        
        for (int i = 0; i < vEquipList.Count; i++)
        {
            // Only pieces whose equip attribute row exists and whose Component is below 10 get a
            // tag.
            if (vEquipList[i] != null && vEquipList[i].GetEquipAttrTab != null &&
                vEquipList[i].GetEquipAttrTab.Component < 10)
            {
                // AdjustEquipPoint gives the index that this panel uses both for InlayData.m_Data
                // and as the Tab_DiamondSet id.
                int nEquipPoint = GameManager.gameManager.PlayerDataPool.InlayData.AdjustEquipPoint(vEquipList[i]);
                int nStoneNum = GetSlotArrayNum(nEquipPoint, vEquipList[i]);
                GameObject go = NGUITools.AddChild(m_Grid.gameObject, m_EquipTag, true);
                go.transform.Find("NameLabel").GetComponent<UILabel>().text = vEquipList[i].GetCommonItemTab.Name;
                // With no counted gem the tag shows the fixed no-gem text instead of a level.
                if (nStoneNum == 0)
                {
                    go.transform.Find("NumLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{4652}");
                }
                else if (GameManager.gameManager.PlayerDataPool.InlayData.m_Data[nEquipPoint].StrengthenLvlSpecified)
                {
                    go.transform.Find("NumLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{4653}",
                        GameManager.gameManager.PlayerDataPool.InlayData.m_Data[nEquipPoint].StrengthenLvl);
                }
                else
                {
                    go.transform.Find("NumLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{4653}", 0);
                }

                Games.Item.CItem oItem = new Games.Item.CItem();
                oItem.ItemId = 103055005;
                // SmallItem always shows the fixed item id, while BigItem shows the equipped piece
                // itself.
                this.CheckAndAddComp<UIItemCtrl>(go.transform.Find("SmallItem").gameObject, true, null).ChangeItem(oItem);
                this.CheckAndAddComp<UIItemCtrl>(go.transform.Find("BigItem").gameObject, true, null).ChangeItem(vEquipList[i]);
                // Clearing before adding leaves NoneBtnOnClick as the only handler on the big
                // icon, even when the tag is reused from the prefab with handlers already set.
                go.transform.Find("BigItem").gameObject.GetComponent<UIButton>().onClick.Clear();
                go.transform.Find("BigItem").gameObject.GetComponent<UIButton>().onClick.
                    Add(new EventDelegate(this.CheckAndAddComp<UIItemCtrl>(go.transform.Find("BigItem").gameObject, true, null).NoneBtnOnClick));

                go.transform.Find("RedPoint").gameObject.SetActive(IsHaveRedPoint(nEquipPoint));
                go.SetActive(true);
                // The name must stay the numeric equip point: OnClickTag, UpdateLeftLvl and
                // UpdateLeftRedPoint read it back with int.Parse.
                go.transform.name = nEquipPoint.ToString();
                UIEventListener.Get(go.transform.Find("UnSelectBg").gameObject).onClick = OnClickTag; 
            }
        }
        // Reposition runs once after all tags exist so the grid lays them out together.
        m_Grid.Reposition();
    }

    bool IsHaveRedPoint(int nEquipPoint)
    {
        return false;
    }

    /// <summary>
    /// Counts slots whose stored id has a Tab_DiamondBase row and that IsSlotUnLock reports as
    /// unlocked; a null SlotArray counts 0. For slots [gem, no row, gem, gem] with slot 3 locked
    /// the result is 2, which matches the count UpdateEquipInfo builds.
    /// </summary>
    int GetSlotArrayNum(int nEquipPoint, Games.Item.CItem vTCurEquipItem)
    {
        int nResult = 0;
        // m_Data is indexed without a range check, so nEquipPoint must be a valid index.
        var SlotArray = GameManager.gameManager.PlayerDataPool.InlayData.m_Data[nEquipPoint].SlotArray;
        if (SlotArray != null)
        {
            for (int i = 0; i < SlotArray.Count; i++)
            {
                int nTempId = SlotArray[i];
                bool bIsLock = !InlayData.IsSlotUnLock(vTCurEquipItem, nEquipPoint, i);
                if (DataInstance<Tab_DiamondBase>.Instance.GetDataById(nTempId) != null && bIsLock == false)
                {
                    nResult++;
                }
            }
        }
        return nResult;
    }

    /// <summary>
    /// The click arrives on the UnSelectBg child; the parent tag carries the equip point in its
    /// name, and every other tag's SelectBg is hidden before this one is shown.
    /// </summary>
    void OnClickTag(GameObject m_Go)
    {
        m_Go = m_Go.transform.parent.gameObject;
        InitTagSelect();
        m_Go.transform.Find("SelectBg").gameObject.SetActive(true);
        UpdateEquipInfo(int.Parse(m_Go.name));
    }

    void InitTagSelect()
    {
        for (int i = 0; i < m_Grid.transform.childCount; i++)
        {
            m_Grid.transform.GetChild(i).transform.Find("SelectBg").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Expects nCurStoneNum to be set for this point already, since it picks which panels show and
    /// scales every total.
    /// </summary>
    void InitStrengthenInfo(int nEquipPoint)
    {
        m_HaveStoneAttr.SetActive(nCurStoneNum != 0);
        m_NoStoneAttr.SetActive(nCurStoneNum == 0);
        m_HaveStoneItem.SetActive(nCurStoneNum != 0);
        m_NoStoneItem.SetActive(nCurStoneNum == 0);
        if (nCurStoneNum != 0)
        {
            // A level not marked as specified counts as 0 here too.
            int nStrengthenLvl = GameManager.gameManager.PlayerDataPool.InlayData.m_Data[nEquipPoint].StrengthenLvlSpecified? 
                GameManager.gameManager.PlayerDataPool.InlayData.m_Data[nEquipPoint].StrengthenLvl : 0;
            m_LabelLvl.text = "Lv." + nStrengthenLvl.ToString();

            var e = DataInstance<Tab_DiamondSet>.Instance.GetDataById(nEquipPoint);
            // When either table lookup fails, the method returns after the panel toggles and the
            // level text, so the stat rows keep what an earlier piece put there.
            if (e == null)
            {
                return;
            }
            // Same key as in UpdateLeftRedPoint: slot type times 10000 plus level, and cNext is
            // the row for one level higher.
            var c = DataInstance<Tab_DiamondStrengthen>.Instance.GetDataById(nStrengthenLvl + e.SlotTypeList[0] * 10000);
            var cNext = DataInstance<Tab_DiamondStrengthen>.Instance.GetDataById(nStrengthenLvl + 1 + e.SlotTypeList[0] * 10000);
            if (c == null)
                return;
            // No next row means the piece is at max level: the Max marker shows, the cost count
            // text is blanked, and the stats show only current values without the Old column or
            // arrow.
            if (cNext == null)
            {
                m_HaveStoneItem.transform.Find("Max").gameObject.SetActive(true);
                Games.Item.CItem oItem = new Games.Item.CItem();
                oItem.ItemId = c.NeedItemId;
                oItem.ItemShowGetPath = true;
                this.CheckAndAddComp<UIItemCtrl>(m_HaveStoneItem.transform.Find("Item").gameObject, true, null).ChangeItem(oItem);
                m_HaveStoneItem.transform.Find("Item/ItemCountTxt").GetComponent<UILabel>().text = "";
                this.CheckAndAddComp<UIItemCtrl>(m_HaveStoneItem.transform.Find("Item").gameObject, true, null).SetShowGetWay(false);
                this.CheckAndAddComp<UIItemCtrl>(m_HaveStoneItem.transform.Find("Item").gameObject, true, null).m_ShowGetPath = false;
                m_HaveStoneItem.transform.Find("Item").gameObject.GetComponent<UIButton>().onClick.Clear();
                m_HaveStoneItem.transform.Find("Item").gameObject.GetComponent<UIButton>().onClick.
                    Add(new EventDelegate(this.CheckAndAddComp<UIItemCtrl>(m_HaveStoneItem.transform.Find("Item").gameObject, true, null).BtnOnClick));
                m_HaveStoneAttr.transform.Find("Level/Name").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{4650}");
                m_HaveStoneAttr.transform.Find("Level/New").GetComponent<UILabel>().text = nStrengthenLvl.ToString();
                m_HaveStoneAttr.transform.Find("Level/Sprite").gameObject.SetActive(false);
                m_HaveStoneAttr.transform.Find("Level/Old").gameObject.SetActive(false);

                // Row i of the table fills the grid children named i + 1; an attribute id of -1 or
                // lower, or one with no Tab_StrDictionary row, hides both rows for that index.
                for (int i = 0; i < c.AttrIdList.Count; i++)
                {
                    if (c.AttrIdList[i] <= -1)
                    {
                        m_HaveStoneAttr.transform.Find("Attr1Grid/" + (i + 1).ToString()).gameObject.SetActive(false);
                        m_HaveStoneAttr.transform.Find("Attr2Grid/" + (i + 1).ToString()).gameObject.SetActive(false);
                        continue;
                    }
                    var cTabTemp = DataInstance<Tab_StrDictionary>.Instance.GetDataById(c.AttrIdList[i]);
                    if (cTabTemp == null)
                    {
                        m_HaveStoneAttr.transform.Find("Attr1Grid/" + (i + 1).ToString()).gameObject.SetActive(false);
                        m_HaveStoneAttr.transform.Find("Attr2Grid/" + (i + 1).ToString()).gameObject.SetActive(false);
                        continue;
                    }
                    else
                    {
                        m_HaveStoneAttr.transform.Find("Attr1Grid/" + (i + 1).ToString()).gameObject.SetActive(true);
                        m_HaveStoneAttr.transform.Find("Attr2Grid/" + (i + 1).ToString()).gameObject.SetActive(true);
                    }
                    m_HaveStoneAttr.transform.Find("Attr1Grid/" + (i + 1).ToString() + "/Name").GetComponent<UILabel>().text = cTabTemp.StrDictionary;
                    m_HaveStoneAttr.transform.Find("Attr1Grid/" + (i + 1).ToString() + "/Old").GetComponent<UILabel>().text = "";
                    m_HaveStoneAttr.transform.Find("Attr1Grid/" + (i + 1).ToString() + "/New").GetComponent<UILabel>().text = c.AttrNumList[i].ToString();
                    m_HaveStoneAttr.transform.Find("Attr1Grid/" + (i + 1).ToString() + "/Sprite").gameObject.SetActive(false);
                    m_HaveStoneAttr.transform.Find("Attr1Grid/" + (i + 1).ToString() + "/Old").gameObject.SetActive(false);
                    
                    m_HaveStoneAttr.transform.Find("Attr2Grid/" + (i + 1).ToString() + "/Name").GetComponent<UILabel>().text =
                        StrDictionary.GetClientDictionaryString("#{4661}") + cTabTemp.StrDictionary;
                    m_HaveStoneAttr.transform.Find("Attr2Grid/" + (i + 1).ToString() + "/Old").GetComponent<UILabel>().text =  "";
                    // The second grid shows totals across all counted gems; 50 per gem with 3 gems
                    // gives 150.
                    m_HaveStoneAttr.transform.Find("Attr2Grid/" + (i + 1).ToString() + "/New").GetComponent<UILabel>().text = (c.AttrNumList[i] * nCurStoneNum).ToString();
                    m_HaveStoneAttr.transform.Find("Attr2Grid/" + (i + 1).ToString() + "/Sprite").gameObject.SetActive(false);
                    m_HaveStoneAttr.transform.Find("Attr2Grid/" + (i + 1).ToString() + "/Old").gameObject.SetActive(false);
                    // The footer label shows the gem count through a formatted dictionary string.
                    m_HaveStoneAttr.transform.Find("Label").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{4651}", nCurStoneNum);
                }
            }
            else
            {
                // Below max, the cost icon shows the material of the current level's row together
                // with an owned/needed count.
                m_HaveStoneItem.transform.Find("Max").gameObject.SetActive(false);
                Games.Item.CItem oItem = new Games.Item.CItem();
                oItem.ItemId = c.NeedItemId;
                this.CheckAndAddComp<UIItemCtrl>(m_HaveStoneItem.transform.Find("Item").gameObject, true, null).ChangeItem(oItem);
                this.CheckAndAddComp<UIItemCtrl>(m_HaveStoneItem.transform.Find("Item").gameObject, true, null).SetShowGetWay(false);
                this.CheckAndAddComp<UIItemCtrl>(m_HaveStoneItem.transform.Find("Item").gameObject, true, null).m_ShowGetPath = false;
                m_HaveStoneItem.transform.Find("Item").gameObject.GetComponent<UIButton>().onClick.Clear();
                m_HaveStoneItem.transform.Find("Item").gameObject.GetComponent<UIButton>().onClick.
                    Add(new EventDelegate(this.CheckAndAddComp<UIItemCtrl>(m_HaveStoneItem.transform.Find("Item").gameObject, true, null).BtnOnClick));
                int nNeedItemCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(oItem.ItemId);
                string strColor = RedColor;
                // With 4 owned and 5 needed the text stays RedColor and reads "4/5"; with 5 or
                // more it takes GreenColor.
                if (nNeedItemCount >= c.NeedItemNum)
                {
                    strColor = GreenColor;
                }
                m_HaveStoneItem.transform.Find("Item/ItemCountTxt").GetComponent<UILabel>().text =
                    strColor +nNeedItemCount.ToString() + "/" + c.NeedItemNum.ToString();

                // The level row shows the current level as Old and the level plus one as New, with
                // the arrow sprite visible.
                m_HaveStoneAttr.transform.Find("Level/Name").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{4650}");
                m_HaveStoneAttr.transform.Find("Level/Old").GetComponent<UILabel>().text = nStrengthenLvl.ToString();
                m_HaveStoneAttr.transform.Find("Level/New").GetComponent<UILabel>().text = (nStrengthenLvl + 1).ToString();
                m_HaveStoneAttr.transform.Find("Level/Sprite").gameObject.SetActive(true);
                m_HaveStoneAttr.transform.Find("Level/Old").gameObject.SetActive(true);

                for (int i = 0; i < c.AttrIdList.Count; i++)
                {
                    if (c.AttrIdList[i] <= -1)
                    {
                        m_HaveStoneAttr.transform.Find("Attr1Grid/" + (i + 1).ToString()).gameObject.SetActive(false);
                        m_HaveStoneAttr.transform.Find("Attr2Grid/" + (i + 1).ToString()).gameObject.SetActive(false);
                        continue;
                    }
                    var cTabTemp = DataInstance<Tab_StrDictionary>.Instance.GetDataById(c.AttrIdList[i]);
                    if (cTabTemp == null)
                    {
                        m_HaveStoneAttr.transform.Find("Attr1Grid/" + (i + 1).ToString()).gameObject.SetActive(false);
                        m_HaveStoneAttr.transform.Find("Attr2Grid/" + (i + 1).ToString()).gameObject.SetActive(false);
                        continue;
                    }
                    else
                    {
                        m_HaveStoneAttr.transform.Find("Attr1Grid/" + (i + 1).ToString()).gameObject.SetActive(true);
                        m_HaveStoneAttr.transform.Find("Attr2Grid/" + (i + 1).ToString()).gameObject.SetActive(true);
                    }
                    m_HaveStoneAttr.transform.Find("Attr1Grid/" + (i + 1).ToString() + "/Name").GetComponent<UILabel>().text = cTabTemp.StrDictionary;
                    m_HaveStoneAttr.transform.Find("Attr1Grid/" + (i + 1).ToString() + "/Old").GetComponent<UILabel>().text = c.AttrNumList[i].ToString();
                    // New shows the gain from the next level; if the current row gives 120 and the
                    // next gives 150, the text reads "+30".
                    m_HaveStoneAttr.transform.Find("Attr1Grid/" + (i + 1).ToString() + "/New").GetComponent<UILabel>().text = "+" + 
                        (cNext.AttrNumList[i] - c.AttrNumList[i]).ToString();
                    m_HaveStoneAttr.transform.Find("Attr1Grid/" + (i + 1).ToString() + "/Sprite").gameObject.SetActive(true);
                    m_HaveStoneAttr.transform.Find("Attr1Grid/" + (i + 1).ToString() + "/Old").gameObject.SetActive(true);

                    m_HaveStoneAttr.transform.Find("Attr2Grid/" + (i + 1).ToString() + "/Name").GetComponent<UILabel>().text =
                        StrDictionary.GetClientDictionaryString("#{4661}") + cTabTemp.StrDictionary;
                    // Per-gem values are multiplied by nCurStoneNum before the difference, so with
                    // 2 gems the same rows show 240 and "+60".
                    m_HaveStoneAttr.transform.Find("Attr2Grid/" + (i + 1).ToString() + "/Old").GetComponent<UILabel>().text = (c.AttrNumList[i] * nCurStoneNum).ToString();
                    m_HaveStoneAttr.transform.Find("Attr2Grid/" + (i + 1).ToString() + "/New").GetComponent<UILabel>().text = "+" + 
                        (cNext.AttrNumList[i] * nCurStoneNum - c.AttrNumList[i] * nCurStoneNum).ToString();
                    m_HaveStoneAttr.transform.Find("Attr2Grid/" + (i + 1).ToString() + "/Sprite").gameObject.SetActive(true);
                    m_HaveStoneAttr.transform.Find("Attr2Grid/" + (i + 1).ToString() + "/Old").gameObject.SetActive(true);
                    m_HaveStoneAttr.transform.Find("Label").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{4651}", nCurStoneNum);
                }
            }
            // Repositioning runs after rows are hidden so the visible ones close up.
            m_HaveStoneAttr.transform.Find("Attr1Grid").GetComponent<UIGrid>().Reposition();
            m_HaveStoneAttr.transform.Find("Attr2Grid").GetComponent<UIGrid>().Reposition();
        }
        else
        {
            // No counted gem: the level label and the second label switch to fixed dictionary text
            // instead.
            m_LabelLvl.text = StrDictionary.GetClientDictionaryString("#{4652}");
            m_Label_2.text = StrDictionary.GetClientDictionaryString("#{4659}");
        }
    }

    /// <summary>
    /// Finds the equipped piece whose component equals nEquipPoint; if more than one matches, the
    /// last one in vEquipList wins.
    /// </summary>
    void UpdateEquipInfo(int nEquipPoint)
    {
        var vSlot = GameManager.gameManager.PlayerDataPool.InlayData.m_Data[nEquipPoint].SlotArray;
        Games.Item.CItem vTCurEquipItem = null;
        for (int i = 0; i < vEquipList.Count; i++)
        {
            if (GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipComponetByGuId(vEquipList[i].ItemGuid) == nEquipPoint)
            {
                vTCurEquipItem = vEquipList[i];
            }
        }
        // Without an equip item or a slot array, the piece is shown with no gems set and becomes
        // the current piece. The slot icons keep their previous state.
        if (vTCurEquipItem == null || vSlot == null)
        {
            nCurStoneNum = 0;
            // The centre shows four fixed dots, all hidden here because no gem is counted.
            for (int i = 0; i < 4; i++)
            {
                m_CenterItem.transform.Find("DianList/" + i.ToString()).gameObject.SetActive(false);
            }
            InitStrengthenInfo(nEquipPoint);
            nCurEquipPoint = nEquipPoint;
            return;
        }
        // The count is rebuilt from zero on each call; InitStrengthenInfo reads it right after.
        nCurStoneNum = 0;
        // Each slot ends in one of three states, locked, empty or inlayed, and only inlayed slots
        // add to nCurStoneNum; m_StoneInfo children are named by slot index from "0".
        for (int i = 0; i < vSlot.Count; i++)
        {
            int nItemDataID = vSlot[i];
            // Lock is checked before the gem row, so a locked slot never counts even when it holds
            // a valid id.
            bool bIsLock = !InlayData.IsSlotUnLock(vTCurEquipItem, nEquipPoint, i);
            var cTabTemp = DataInstance<Tab_DiamondBase>.Instance.GetDataById(nItemDataID);
            if (bIsLock)
            {
                m_StoneInfo.transform.Find(i.ToString() + "/Lock").gameObject.SetActive(true);
                m_StoneInfo.transform.Find(i.ToString() + "/Inlayed").gameObject.SetActive(false);
                m_StoneInfo.transform.Find(i.ToString() + "/Empty").gameObject.SetActive(false);
                m_CenterItem.transform.Find("SpriteList/Sprite" + i.ToString()).gameObject.SetActive(false);
            }
            else if (cTabTemp == null)
            {
                m_StoneInfo.transform.Find(i.ToString() + "/Lock").gameObject.SetActive(false);
                m_StoneInfo.transform.Find(i.ToString() + "/Inlayed").gameObject.SetActive(false);
                m_StoneInfo.transform.Find(i.ToString() + "/Empty").gameObject.SetActive(true);
                // Tapping an empty slot's sprite shows a tip message.
                UIEventListener.Get(m_StoneInfo.transform.Find(i.ToString() + "/Empty/Sprite").gameObject).onClick = OnClickTips;
                m_CenterItem.transform.Find("SpriteList/Sprite" + i.ToString()).gameObject.SetActive(false);
            }
            else
            {
                nCurStoneNum++;
                m_StoneInfo.transform.Find(i.ToString() + "/Lock").gameObject.SetActive(false);
                m_StoneInfo.transform.Find(i.ToString() + "/Inlayed").gameObject.SetActive(true);
                m_StoneInfo.transform.Find(i.ToString() + "/Empty").gameObject.SetActive(false);
                m_CenterItem.transform.Find("SpriteList/Sprite" + i.ToString()).gameObject.SetActive(true);
                // The icon and name are filled only when the id also has a Tab_CommonItem row; the
                // slot still counts as inlayed without one.
                if (DataInstance<Tab_CommonItem>.Instance.GetDataById(nItemDataID) != null)
                {
                    Games.Item.CItem oItem = new Games.Item.CItem();
                    oItem.ItemId = nItemDataID;
                    this.CheckAndAddComp<UIItemCtrl>(m_StoneInfo.transform.Find(i.ToString() + "/Inlayed/Item").gameObject, true, null).ChangeItem(oItem);
                    this.CheckAndAddComp<UIItemCtrl>(m_StoneInfo.transform.Find(i.ToString() + "/Inlayed/Item").gameObject, true, null).SetShowGetWay(false);
                    this.CheckAndAddComp<UIItemCtrl>(m_StoneInfo.transform.Find(i.ToString() + "/Inlayed/Item").gameObject, true, null).m_ShowGetPath = false;
                    m_StoneInfo.transform.Find(i.ToString() + "/Inlayed/Item").gameObject.GetComponent<UIButton>().onClick.Clear();
                    m_StoneInfo.transform.Find(i.ToString() + "/Inlayed/Item").gameObject.GetComponent<UIButton>().onClick.
                        Add(new EventDelegate(this.CheckAndAddComp<UIItemCtrl>(m_StoneInfo.transform.Find(i.ToString() + "/Inlayed/Item").gameObject, true, null).BtnOnClick));
                    m_StoneInfo.transform.Find(i.ToString() + "/Inlayed" + "/" + "NameLabel").GetComponent<UILabel>().text = oItem.GetCommonItemTab.Name;
                }
            }
        }

        // The first nCurStoneNum of the four dots are shown; with 2 gems, dots 0 and 1 are on.
        for (int i = 0; i < 4; i++)
        {
            m_CenterItem.transform.Find("DianList/" + i.ToString()).gameObject.SetActive(i < nCurStoneNum);
        }
        // Stats are drawn after the count is final, and the current point is recorded only after
        // that.
        InitStrengthenInfo(nEquipPoint);
        nCurEquipPoint = nEquipPoint;
    }

    public void OnClickHelp(GameObject m_Go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        // The dictionary text holds literal backslash-n pairs, turned into real line breaks before
        // the box opens.
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{4658}").Replace("\\n", "\n"),
            StrDictionary.GetClientDictionaryString("#{9115}"), NGUIText.Alignment.Left);
    }

    public void OnClickJiaCheng(GameObject m_Go)
    {
        UIManager.ShowUI(454, null);
    }

    /// <summary>
    /// Sends only the current equip point and checks no materials beforehand; when
    /// UI_DiamondStrengthenSuccess fires, StrengthenSuccess redraws the panel.
    /// </summary>
    public void OnClickQiangHua(GameObject m_Go)
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_StrengthenDiamond_Ask oCG_StrengthenDiamond_Ask = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_StrengthenDiamond_Ask();
        oCG_StrengthenDiamond_Ask.EquipPoint = nCurEquipPoint;
        NetworkSystem.Instance.SendMessage(oCG_StrengthenDiamond_Ask);
    }

    public void OnClickTips(GameObject m_go)
    {
        MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{4660}"));
    }

    /// <summary>
    /// Calls HandleOnDisable with its own name so the success listener is removed, then drops the
    /// show and hide listeners registered in Awake.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_ShowDiamondQiangHua, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_HideDiamondQiangHua, HandleOnDisable);
    }
}

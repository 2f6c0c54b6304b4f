/*
 * Totals the player's equipped JieYuan attributes from four sources and lists them as label rows
 * in a scrolling grid. Awake resolves the inspector references and then runs Init once. Init calls
 * CalcJieYuanAttr, CalcSuitAttr, CalcSlotResonanceAttr and CalcJieSoulAttr, and each adds into the
 * shared nAttrDic keyed by attribute id, so an id that appears in several sources ends up as one
 * summed value. The totals are then reordered with ids 0, 30 and 31 first and the rest ascending,
 * and one label row is filled per id. The close button only asks UIManager to close the window by
 * its id.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

using Shark;


/// <summary>
/// Reads player data through GameManager and table rows through the DataInstance singletons; its
/// only own state is nAttrDic and the inspector references.
/// </summary>
public class JieYuanAttrSource : ComponentBase
{
    #region LifeCycle

    /// <summary>
    /// Order matters here. nAttrDic must exist, and the grid, scroll view and row template must be
    /// resolved, before Start runs Init, which writes into all of them.
    /// </summary>
    public override void Awake()
    {
        InitVariables();
        InitInspector();
        Start();
    }

    void Start()
    {
        Init();
    }
    #endregion

    #region Variables
    private const int JieYuanAttrSourceUIId = 420;

    /// <summary>
    /// Read through the global GameManager on every access, so each calculation sees the current
    /// player data.
    /// </summary>
    private JieYuanData JieYuanData { get { return GameManager.gameManager.PlayerDataPool.JieYuanData; } }

    // Inspector
    private GameObject m_AttrLabelGo;

    private UIScrollView m_ScrollView;
    private UIGrid m_Grid;

    /// <summary>
    /// Maps attribute id to its summed value across all sources. It is created once in
    /// InitVariables and only ever added to.
    /// </summary>
    private Dictionary<int, int> nAttrDic;
    #endregion

    #region Methods
    protected void InitVariables()
    {
        nAttrDic = new Dictionary<int, int>();
    }

    /// <summary>
    /// Wiring is by position in the attribute lists: game object 0 holds the scroll view, 1 the
    /// grid, and 2 the label row template that is cloned for every row after the first; button 0
    /// closes the window.
    /// </summary>
    protected void InitInspector()
    {
        var mAttr = GetAttrList();
        var mGameObjs = mAttr.m_lstGameObj;
        var mBtns = mAttr.m_lstUIButton;

        m_ScrollView = mGameObjs[0].GetComponent<UIScrollView>();
        m_Grid = mGameObjs[1].GetComponent<UIGrid>();

        m_AttrLabelGo = mGameObjs[2];

        mBtns[0].onClick.Add(new EventDelegate(CloseUI));
    }

    /// <summary>
    /// For each equipped item, adds three groups of attributes: the base list and the special list
    /// from its Tab_JieYuanBase row, and the list from the Tab_JieYuanLevelUp row for its
    /// component's strengthen level. A null item, or an item whose base or level-up row is missing,
    /// contributes nothing, not even its base attributes.
    /// </summary>
    void CalcJieYuanAttr()
    {
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit> equipList = JieYuanData.EquipList;
        for (int i = 0, imax = equipList.Count; i < imax; i++)
        {
            var jieYuanItem = equipList[i];
            if (jieYuanItem == null)
                continue;
            var jieYuanBase = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(jieYuanItem.Id);
            if (jieYuanBase == null)
                continue;
            int nStrengthenLevel = JieYuanData.GetJieYuanStrengthenLevel(jieYuanBase.Component);
            // Level-up rows are keyed by component times 1000 plus strengthen level, so component
            // 3 at level 12 reads row 3012.
            var jieYuanLevelUp = DataInstance<Tab_JieYuanLevelUp>.Instance.GetDataById((jieYuanBase.Component) * 1000 + nStrengthenLevel);
            if (jieYuanLevelUp == null)
                continue;

            // Id and value lists are read in parallel by the same index, so each value list must
            // be at least as long as its id list. A negative id or value is skipped. Otherwise a
            // new id is added and an existing one is summed.
            for (int j = 0; j < jieYuanBase.BaseAttrIdList.Count; j++)
            {
                int iattrGroupId = jieYuanBase.BaseAttrIdList[j];
                int iattrGroupValue = jieYuanBase.BaseAttrValueList[j];
                if (iattrGroupId < 0 || iattrGroupValue < 0)
                {
                    continue;
                }
                if (!nAttrDic.ContainsKey(iattrGroupId))
                {
                    nAttrDic.Add(iattrGroupId, iattrGroupValue);
                }
                else
                {
                    nAttrDic[iattrGroupId] += iattrGroupValue;
                }
            }

            for (int j = 0; j < jieYuanBase.SpecialAttrIdList.Count; j++)
            {
                int iattrGroupId = jieYuanBase.SpecialAttrIdList[j];
                int iattrGroupValue = jieYuanBase.SpecialAttrValueList[j];
                if (iattrGroupId < 0 || iattrGroupValue < 0)
                {
                    continue;
                }
                if (!nAttrDic.ContainsKey(iattrGroupId))
                {
                    nAttrDic.Add(iattrGroupId, iattrGroupValue);
                }
                else
                {
                    nAttrDic[iattrGroupId] += iattrGroupValue;
                }
            }

            // Level-up bonuses stack on top of the base and special values for the same attribute
            // id.
            for (int j = 0; j < jieYuanLevelUp.AttrIdList.Count; j++)
            {
                int iattrGroupId = jieYuanLevelUp.AttrIdList[j];
                int iattrGroupValue = jieYuanLevelUp.AttrValueList[j];
                if (iattrGroupId < 0 || iattrGroupValue < 0)
                {
                    continue;
                }
                if (!nAttrDic.ContainsKey(iattrGroupId))
                {
                    nAttrDic.Add(iattrGroupId, iattrGroupValue);
                }
                else
                {
                    nAttrDic[iattrGroupId] += iattrGroupValue;
                }
            }
        }
    }

    /// <summary>
    /// Each JieYuanSuitDict entry maps a suit id to a collection whose Count is taken as the piece
    /// count. Bonuses unlock in pairs: 2–3 pieces apply the first SuitIDList entry, 4–5 the first
    /// two, 6–7 three, 8–9 four, and exactly 10 all five. Fewer than 2 pieces or more than 10 add
    /// nothing.
    /// </summary>
    void CalcSuitAttr()
    {
        var jieYuanSuitDict = JieYuanData.JieYuanSuitDict;
        foreach (var kv in jieYuanSuitDict)
        {
            int nSuitId = kv.Key;
            var jieYuanSuit = DataInstance<Tab_JieYuanSuitInfo>.Instance.GetDataById(nSuitId);
            if (jieYuanSuit == null)
                continue;
            // For example, 5 pieces fall in the 4–5 band, so SuitIDList[0] and SuitIDList[1] are
            // applied. SuitIDList needs as many entries as the highest band reached.
            int nCount = kv.Value.Count;
            if(nCount >= 2 && nCount < 4)
            {
                int nSuitAttrId = jieYuanSuit.SuitIDList[0];
                AddSuitAttr(nSuitAttrId, nAttrDic);
            }
            else if(nCount >= 4 && nCount < 6)
            {
                int nSuitAttrId1 = jieYuanSuit.SuitIDList[0];
                int nSuitAttrId2 = jieYuanSuit.SuitIDList[1];
                AddSuitAttr(nSuitAttrId1, nAttrDic);
                AddSuitAttr(nSuitAttrId2, nAttrDic);
            }
            else if(nCount >= 6 && nCount < 8)
            {
                int nSuitAttrId1 = jieYuanSuit.SuitIDList[0];
                int nSuitAttrId2 = jieYuanSuit.SuitIDList[1];
                int nSuitAttrId3 = jieYuanSuit.SuitIDList[2];
                AddSuitAttr(nSuitAttrId1, nAttrDic);
                AddSuitAttr(nSuitAttrId2, nAttrDic);
                AddSuitAttr(nSuitAttrId3, nAttrDic);
            }
            else if(nCount >= 8 && nCount < 10)
            {
                int nSuitAttrId1 = jieYuanSuit.SuitIDList[0];
                int nSuitAttrId2 = jieYuanSuit.SuitIDList[1];
                int nSuitAttrId3 = jieYuanSuit.SuitIDList[2];
                int nSuitAttrId4 = jieYuanSuit.SuitIDList[3];
                AddSuitAttr(nSuitAttrId1, nAttrDic);
                AddSuitAttr(nSuitAttrId2, nAttrDic);
                AddSuitAttr(nSuitAttrId3, nAttrDic);
                AddSuitAttr(nSuitAttrId4, nAttrDic);
            }
            else if (nCount == 10)
            {
                int nSuitAttrId1 = jieYuanSuit.SuitIDList[0];
                int nSuitAttrId2 = jieYuanSuit.SuitIDList[1];
                int nSuitAttrId3 = jieYuanSuit.SuitIDList[2];
                int nSuitAttrId4 = jieYuanSuit.SuitIDList[3];
                int nSuitAttrId5 = jieYuanSuit.SuitIDList[4];
                AddSuitAttr(nSuitAttrId1, nAttrDic);
                AddSuitAttr(nSuitAttrId2, nAttrDic);
                AddSuitAttr(nSuitAttrId3, nAttrDic);
                AddSuitAttr(nSuitAttrId4, nAttrDic);
                AddSuitAttr(nSuitAttrId5, nAttrDic);
            }
        }
    }

    /// <summary>
    /// The parameter has the same name as the field, and every caller passes the field itself, so
    /// the totals land in nAttrDic. A missing Tab_JieYuanSuit row is ignored, and negative ids or
    /// values are skipped as in the other sources.
    /// </summary>
    void AddSuitAttr(int nSuitAttrId, Dictionary<int,int> nAttrDic)
    {
        var jieYuanSuit = DataInstance<Tab_JieYuanSuit>.Instance.GetDataById(nSuitAttrId);
        if (jieYuanSuit == null)
            return;
        for (int i = 0; i < jieYuanSuit.AttrIdList.Count; i++)
        {
            int iattrGroupId = jieYuanSuit.AttrIdList[i];
            int iattrGroupValue = jieYuanSuit.AttrValueList[i];
            if (iattrGroupId < 0 || iattrGroupValue < 0)
            {
                continue;
            }
            if (!nAttrDic.ContainsKey(iattrGroupId))
            {
                nAttrDic.Add(iattrGroupId, iattrGroupValue);
            }
            else
            {
                nAttrDic[iattrGroupId] += iattrGroupValue;
            }
        }
    }

    /// <summary>
    /// Picks one resonance tier from the sum of strengthen levels and adds that tier's attributes
    /// once. For every equipped item with a base row, the counter adds the strengthen level stored
    /// at index Component - 1, so components count from 1.
    /// </summary>
    void CalcSlotResonanceAttr()
    {
        int nCounter = 0;
        for(int i = 0, imax = JieYuanData.EquipList.Count; i < imax; i++)
        {
            var jieYuan = JieYuanData.EquipList[i];
            if(jieYuan != null)
            {
                var jieYuanBase = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(jieYuan.Id);
                if (jieYuanBase != null)
                {
                    nCounter += JieYuanData.StrengthenLevel[(int)jieYuanBase.Component-1];
                }
            }
        }

        // Walks the table in its enumeration order and stops at the first row whose MinLevel is
        // above the counter; if no row is, resonance ends as the last row. The chosen tier is the
        // row before it by ID, or the row itself when its MinLevel is met. Take rows ID 1, 2 and 3
        // at MinLevel 10, 20 and 30. A counter of 25 stops at ID 3 and uses ID 2. A counter of 35
        // never stops and uses ID 3. A counter of 5 stops at ID 1 and looks up ID 0. This relies
        // on rows enumerating in ascending MinLevel with consecutive IDs.
        var slotResonanceMap = DataInstance<Tab_JieYuanSlotResonance>.Instance.GetData();
        Tab_JieYuanSlotResonance resonance = null;
        if (slotResonanceMap != null)
        {
            foreach(var kv in slotResonanceMap)
            {
                resonance = kv.Value as Tab_JieYuanSlotResonance;
                if (resonance != null && nCounter < resonance.MinLevel)
                    break;
            }

            // An empty table leaves resonance null, so nothing is added.
            if (resonance == null)
                return;

            Tab_JieYuanSlotResonance curResonance = DataInstance<Tab_JieYuanSlotResonance>.Instance.GetDataById(resonance.ID - 1);
            if (nCounter >= resonance.MinLevel)
                curResonance = resonance;

            if (curResonance != null)
            {
                for (int i = 0; i < curResonance.AttrIDList.Count; i++)
                {
                    int attrId = curResonance.AttrIDList[i];
                    int attrValue = curResonance.AttrValueList[i];
                    // Unlike the other sources, only the id is checked here, so a negative value
                    // is still added.
                    if (attrId >= 0)
                    {
                        if (!nAttrDic.ContainsKey(attrId))
                        {
                            nAttrDic.Add(attrId, attrValue);
                        }
                        else
                        {
                            nAttrDic[attrId] += attrValue;
                        }
                    }
                }
            }
        }

    }

    /// <summary>
    /// Soul stone table values are per level: the amount added is value times unit.Level, so a
    /// value of 15 on a level 4 stone adds 60. Stones whose table row is missing are skipped.
    /// </summary>
    void CalcJieSoulAttr()
    {
        Tab_JieSoulStone jieSoulStone = null;
        var jieSoulStoneList = GameManager.gameManager.PlayerDataPool.JieSoulStoneData.JieSoulStoneList;
        for(int i = 0, imax = jieSoulStoneList.Count; i < imax;i++)
        {
            var unit = jieSoulStoneList[i];
            jieSoulStone = DataInstance<Tab_JieSoulStone>.Instance.GetDataById(unit.Id);
            if (jieSoulStone == null)
                continue;
            for(int j = 0, jmax = jieSoulStone.AttrIDList.Count; j < jmax; j++)
            {
                int attrId = jieSoulStone.AttrIDList[j];
                int attrValue = jieSoulStone.AttrList[j];
                if (attrId < 0 || attrValue < 0)
                {
                    continue;
                }
                if (!nAttrDic.ContainsKey(attrId))
                {
                    nAttrDic.Add(attrId, attrValue * unit.Level);
                }
                else
                {
                    nAttrDic[attrId] += attrValue * unit.Level;
                }
            }
        }
    }

    /// <summary>
    /// All four sources must run before the display pass, because rows are built once from the
    /// finished totals.
    /// </summary>
    void Init()
    {
        CalcJieYuanAttr();
        CalcSuitAttr();
        CalcSlotResonanceAttr();
        CalcJieSoulAttr();

        var enumer = nAttrDic.GetEnumerator();
        Dictionary<int, int> nTempAttrDic = new Dictionary<int, int>();
        List<int> otherAttrList = new List<int>();
        // Ids 0, 30 and 31 are held out of the sort so they can lead the list in that fixed order.
        // Every other key goes into otherAttrList and is then sorted ascending.
        while (enumer.MoveNext())
        {
            int key = enumer.Current.Key;
            switch (key)
            {
                case 0:
                case 30:
                case 31:
                    continue;
                default:
                    otherAttrList.Add(key);
                    break;
            }
        }

        otherAttrList.Sort(new Comparison<int>(CompareTo));

        // nTempAttrDic is filled in display order: the three fixed ids, only those present, then
        // the sorted rest. It is then enumerated in that order to build the rows.
        if(nAttrDic.ContainsKey(0))
        {
            nTempAttrDic.Add(0, nAttrDic[0]);
        }
        if (nAttrDic.ContainsKey(30))
        {
            nTempAttrDic.Add(30, nAttrDic[30]);
        }
        if (nAttrDic.ContainsKey(31))
        {
            nTempAttrDic.Add(31, nAttrDic[31]);
        }

        for (int i = 0, imax = otherAttrList.Count; i < imax; i++)
        {
            int key = otherAttrList[i];
            nTempAttrDic.Add(key, nAttrDic[key]);
        }

        enumer.Dispose();

        int nCount = 0;
        var tempEnumer = nTempAttrDic.GetEnumerator();
        while(tempEnumer.MoveNext())
        {
            // The attribute name comes from the client string table, using a key built from the
            // attribute id. The value text is formatted by treating the same id as an
            // EPropertyType.
            string attrName = StrDictionary.GetClientDictionaryString(String.Format("\"#{0}\"", tempEnumer.Current.Key));
            string attrValue = UIManager.GetAttrValueTxt(tempEnumer.Current.Value, (EPropertyType)tempEnumer.Current.Key);

            GameObject subGo;
            // The first row reuses the grid's existing first child, and each later row clones
            // m_AttrLabelGo under the grid. With no attributes at all, that existing child keeps
            // whatever text it already had.
            if(nCount == 0)
            {
                subGo = m_Grid.GetChild(0).gameObject;
            }
            else
            {
                subGo = NGUITools.AddChild(m_Grid.gameObject,m_AttrLabelGo);
            }

            // The value follows a color tag and a plus sign, so every total reads as a bonus.
            subGo.GetComponent<UILabel>().text = string.Format("{0} [00c200ff]+{1}", attrName, attrValue);

            ++nCount;
        }
        tempEnumer.Dispose();

        // The new children need a re-layout so the grid positions them, and the scroll view is
        // reset to its start position for the new content.
        m_Grid.Reposition();
        m_ScrollView.ResetPosition();
    }

    /// <summary>
    /// Plain ascending comparison for the sort of the non-fixed ids. It returns 0 for equal ids.
    /// </summary>
    int CompareTo(int nId1, int nId2)
    {
        if (nId1 == nId2)
            return 0;
        return nId1 < nId2 ? -1 : 1;
    }

    /// <summary>
    /// Hooked to button 0 in InitInspector. It closes through UIManager using the
    /// JieYuanAttrSourceUIId constant.
    /// </summary>
    public void CloseUI()
    {
        UIManager.CloseUI(JieYuanAttrSourceUIId);
    }
    #endregion
}

/*
 * Fills the base-attribute rows of an item tooltip for several item kinds: regular equipment,
 * artifacts, pet equipment, BenYuan items and XingZhang items. Awake must run first, because it
 * builds the row lists from the attribute list that every Init method then uses. Each public Init
 * method resets the running totals, picks one value per row from a data table and passes it to a
 * matching private Set method. That Set method fills or hides the row, adds 25 to BaseAttrHeight
 * and adds to the combat-power totals. The Init method then moves the divider line to
 * -BaseAttrHeight.
 */
using UnityEngine;
using System.Collections.Generic;
using Games.GlobeDefine;
using Shark;
using Games.LogicObj;
using Games.Item;
using System;

public class BaseAttrTip : ComponentBase
{

    /// <summary>
    /// Running pixel height of the attribute block. Init methods set it to 40 and each shown row
    /// adds 25. With three shown rows it reaches 40 + 75 = 115, so the divider line sits at y =
    /// -115.
    /// </summary>
    public int BaseAttrHeight { get; set; }

    // 基础属性战力
    public float BaseCombatPower { get; set; }
    // 追加属性战力
    public float AddCombatPower { get; set; }



    /// <summary>
    /// Up to four row objects, one per base attribute, in table order. Entries 0-3 of the attribute
    /// list.
    /// </summary>
    private List<GameObject> m_BaseAttrList;

    /// <summary>
    /// Marker objects that SetCompare switches on per row. Entries 4-7 for up and 8-11 for down.
    /// </summary>
    private List<GameObject> m_UpList;
    private List<GameObject> m_DownList;
    private GameObject m_Line;

    /// <summary>
    /// Must run before InitInspector, which appends to these lists.
    /// </summary>
    private void InitAttr()
    {
        m_BaseAttrList = new List<GameObject>();
        m_UpList = new List<GameObject>();
        m_DownList = new List<GameObject>();
    }

    /// <summary>
    /// Depends on the fixed layout of the list from GetAttrList. It needs at least 13 objects: four
    /// base rows, four up markers, four down markers, then the line at index 12. A shorter list
    /// throws here.
    /// </summary>
    private void InitInspector()
    {
        AttributeList AttrList = GetAttrList();
        List<GameObject> LisObj = AttrList.m_lstGameObj;
        List<UISprite> LisSprite = AttrList.m_lstSprite;
        List<UILabel> LisLabel = AttrList.m_lstLabel;
        for (int i = 0; i < 4; i++)
        {
            m_BaseAttrList.Add(LisObj[i]);
        }
        for (int i = 0; i < 4; i++)
        {
            m_UpList.Add(LisObj[i + 4]);
        }
        for (int i = 0; i < 4; i++)
        {
            m_DownList.Add(LisObj[i + 8]);
        }
        m_Line = LisObj[12];
    }

    /// <summary>
    /// The lists are only built here, so any Init, SetCompare or CloseLine call needs Awake to have
    /// run already.
    /// </summary>
    public override void Awake()
    {
        InitAttr();
        InitInspector();
    }

    /// <param name="bIsCompare">是否在筛选使用的地方</param>
    /// <param name="bIsOther">是否是对方</param>
    public void InitEquipBaseAttr(CItem vEquipItem, bool bIsNextStrengthenLevel,
        ShowItem vShowEquip = null, int nOtherQHLvl = 0, bool bIsCompare = false, bool bIsOther = false)
    {
        // Totals and height are reset on each call, because the Set methods only add to them.
        this.BaseCombatPower = 0;
        AddCombatPower = 0;
        BaseAttrHeight = 40;
        int nEquipHQLvl = -1;
        // For the local player, the strengthen level comes from the slot that holds this item. An
        // item found in no slot (-1) counts as level 0. With bIsNextStrengthenLevel, an unequipped
        // item therefore shows level 1.
        if (!GameManager.gameManager.OtherPlayerData.IsOtherTips)
        {
			int nIndex = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipComponetByGuId(vEquipItem.ItemGuid);
			if (nIndex == -1)
			{
				nEquipHQLvl = 0;
			}
			else
			{
				nEquipHQLvl = GameManager.gameManager.PlayerDataPool.EquipStrengthenLvl[nIndex];
			}

            if (bIsNextStrengthenLevel)
            {
                nEquipHQLvl++;
            }
        }
        else
        {


            // For another player's tips, the level comes from the shown equipment if one is given,
            // otherwise from nOtherQHLvl.
            if (vShowEquip != null)
            {
                nEquipHQLvl = vShowEquip.EquipQHLevel;
            }
            else
            {
                nEquipHQLvl = nOtherQHLvl;
            }
        }
        if (m_BaseAttrList != null && m_BaseAttrList.Count > 0)
        {
            for (int i = 0; i < m_BaseAttrList.Count; i++)
            {
                int nAttrId = -1;
                int nAttrValue = -1;
                // Each row index reads the matching fixed column pair of the equipment attribute
                // table. A row whose ID stays below 0 is hidden by SetEquipBaseAttr.
                switch (i)
                {
                    case 0:
                        nAttrId = vEquipItem.GetEquipAttrTab.Attribute0ID;
                        nAttrValue = vEquipItem.GetEquipAttrTab.Attribute0Value;
                        break;
                    case 1:
                        nAttrId = vEquipItem.GetEquipAttrTab.Attribute1ID;
                        nAttrValue = vEquipItem.GetEquipAttrTab.Attribute1Value;
                        break;
                    case 2:
                        nAttrId = vEquipItem.GetEquipAttrTab.Attribute2ID;
                        nAttrValue = vEquipItem.GetEquipAttrTab.Attribute2Value;
                        break;
                    case 3:
                        nAttrId = vEquipItem.GetEquipAttrTab.Attribute3ID;
                        nAttrValue = vEquipItem.GetEquipAttrTab.Attribute3Value;
                        break;
                }
                SetEquipBaseAttr(m_BaseAttrList[i], nAttrId, nAttrValue, vEquipItem.GetEquipAttrTab.Component,
                    nEquipHQLvl, i, bIsCompare, bIsOther);
            }
        }
        m_Line.transform.localPosition = new Vector3(0, -BaseAttrHeight, 0);
    }

    /// <summary>
    /// 神器基础属性
    /// </summary>
    /// <param name="nShenQiId"></param>
    /// <param name="nShenQiLvl"></param>
    public void InitShenQiBaseAttr(int nShenQiId, int nShenQiLvl)
    {
        this.BaseCombatPower = 0;
        AddCombatPower = 0;
        BaseAttrHeight = 40;

        // Row ID packs artifact ID and level, so artifact 12 at level 3 looks up 12003.
        int nDataId = nShenQiId * 1000 + nShenQiLvl;
        Tab_ArtifactBaseLevelUp _Tab_ArtifactBaseLevelUp = DataInstance<Tab_ArtifactBaseLevelUp>.Instance.GetDataById(nDataId);

        if (_Tab_ArtifactBaseLevelUp != null && m_BaseAttrList != null && m_BaseAttrList.Count > 0)
        {
            for (int i = 0; i < m_BaseAttrList.Count; i++)
            {
                int nAttrId = -1;
                int nAttrValue = -1;
                // Only three cases exist. The fourth row keeps ID -1 and is hidden. Passing -1 as
                // component and level also skips all the strengthen-bonus handling.
                switch (i)
                {
                    case 0:
                        nAttrId = _Tab_ArtifactBaseLevelUp.AttrIdList[0];
                        nAttrValue = _Tab_ArtifactBaseLevelUp.AttrValueList[0];
                        break;
                    case 1:
                        nAttrId = _Tab_ArtifactBaseLevelUp.AttrIdList[1];
                        nAttrValue = _Tab_ArtifactBaseLevelUp.AttrValueList[1];
                        break;
                    case 2:
                        nAttrId = _Tab_ArtifactBaseLevelUp.AttrIdList[2];
                        nAttrValue = _Tab_ArtifactBaseLevelUp.AttrValueList[2];
                        break;
                }
                SetEquipBaseAttr(m_BaseAttrList[i], nAttrId, nAttrValue, -1,
                    -1, i);
            }
        }
        m_Line.transform.localPosition = new Vector3(0, -BaseAttrHeight, 0);
    }

    private void SetEquipBaseAttr(GameObject vBaseObj, int nAttrId, int nAttrValue, int nComponent,
        int nEquipHQLvl, int nIndex, bool bIsCompare = false, bool bIsOther = false)
    {
        // A negative ID hides the row and adds nothing to height or power.
        if (nAttrId < 0)
        {
            vBaseObj.SetActive(false);
            return;
        }

        BaseAttrHeight += 25;
        // In compare mode each shown value is appended to the EquipUtils list for its side. This
        // class never clears those lists.
        if (bIsCompare)
        {
            if (bIsOther)
            {
                EquipUtils.OtherBaseAttrList.Add(nAttrValue);
            }
            else
            {
                EquipUtils.MyBaseAttrList.Add(nAttrValue);
            }
        }

        UILabel mAttrName = vBaseObj.transform.Find("AttrName").GetComponent<UILabel>();
        UILabel mAttrValue = vBaseObj.transform.Find("AttrValue").GetComponent<UILabel>();
        UILabel mAddValue = vBaseObj.transform.Find("AddValue").GetComponent<UILabel>();

        if (nComponent == 10) //10代表披风
        {
            if (nAttrId == 53 || nAttrId == 39)//物理、魔力伤害
            {
                mAttrName.color = ixlavo.hotfix.Utils.GetColorByString("ff4f00");
                mAttrValue.color = ixlavo.hotfix.Utils.GetColorByString("ff4f00");
            }
        }

        if (nComponent == 8 || nComponent == 9)//8是腰带，9是手镯
        {
            if (nAttrId == 47) //物理穿透
            {
                mAttrName.color = ixlavo.hotfix.Utils.GetColorByString("ff4f00");
                mAttrValue.color = ixlavo.hotfix.Utils.GetColorByString("ff4f00");
            }
        }

        string sAttrNameDic = "#{" + nAttrId + "}";

        // Attribute 78 shows only its name, with no colon and an empty value label. All other IDs
        // show "name：" and a "+" formatted value.
        if (nAttrId == 78)
        {
            UIManager.SetLabel(mAttrName, StrDictionary.GetClientDictionaryString(sAttrNameDic));
            mAttrValue.text = string.Empty;
        }
        else
        {
            UIManager.SetLabel(mAttrName, StrDictionary.GetClientDictionaryString(sAttrNameDic) + "：");
            UIManager.SetLabel(mAttrValue, "+" + UIManager.GetAttrValueTxt(nAttrValue, (EPropertyType)nAttrId, 0));
        }
        // Base power adds up over every shown row, whether or not a strengthen bonus exists.
        BaseCombatPower += Shark.MyUtility.CalcCombatPowerByAdd(nAttrValue, nAttrId);



        if (nComponent == 10) //披风没有强化
        {
            mAddValue.text = string.Empty;
            return;
        }

        // No bonus at level 0 or below. This includes the -1 used by the artifact path.
        if (nEquipHQLvl <= 0)
        {
            mAddValue.text = string.Empty;
            return;
        }

        if (GameManager.gameManager.PlayerDataPool.IsAuctionTip &&
            !GameManager.gameManager.PlayerDataPool.IsComareSelf)//拍卖行 拍卖物品和其他人 显示基础属性包括强化 否则不显示
        {
            return;
        }


        // Strengthen row ID is component * 1000 + level, for example component 8 at level 5 gives
        // 8005.
        Tab_EquipSlotStrengthen _Tab_EquipSlotStrengthenAttr =
          DataInstance<Tab_EquipSlotStrengthen>.Instance.GetDataById(nComponent * 1000 + nEquipHQLvl);
        if (_Tab_EquipSlotStrengthenAttr != null)
        {
            for (int i = 0; i < _Tab_EquipSlotStrengthenAttr.AttrIDList.Count; i++)
            {
                string sValue = _Tab_EquipSlotStrengthenAttr.AttrValueList[i].ToString();
                int StrengthenAttrId = _Tab_EquipSlotStrengthenAttr.AttrIDList[i];
                // An ID of -1 reuses the entry before it, but only if that entry is generic
                // attack. It is then treated as ID 2 with that earlier value. Otherwise the add
                // label is cleared and the scan moves on.
                if (StrengthenAttrId == -1) //把强化的攻击转成物攻和魔攻
                {
                    if (_Tab_EquipSlotStrengthenAttr.AttrIDList[i - 1] == (int) (EPropertyType.ePropertyType_Atk))
                    {
                        StrengthenAttrId = 2;
                        sValue = _Tab_EquipSlotStrengthenAttr.AttrValueList[i - 1].ToString();
                    }
                    else
                    {
                        mAddValue.text = string.Empty;
                        continue;
                    }
                }

                // A generic attack bonus is turned into magic or physical attack, whichever the
                // row shows, so that it can match below.
                if (StrengthenAttrId == (int) (EPropertyType.ePropertyType_Atk))
                {
                    if (nAttrId == (int) (EPropertyType.ePropertyType_AtkMagic))
                    {
                        StrengthenAttrId = (int) (EPropertyType.ePropertyType_AtkMagic);
                    }
                    else if (nAttrId == (int) (EPropertyType.ePropertyType_AtkPhysics))
                    {
                        StrengthenAttrId = (int) (EPropertyType.ePropertyType_AtkPhysics);
                    }
                }

                // Remaps some row IDs before the comparison. The change is made to nAttrId itself,
                // so it stays for later loop passes.
                switch (nAttrId)
                {
                    case 81:
                        nAttrId = 31;
                        break;
                    case 80:
                        nAttrId = 0;
                        break;
                    case 87:
                        nAttrId = 5;
                        break;
                    case 84:
                        nAttrId = 6;
                        break;
                }

                // The first matching entry sets the add label and ends the method. If no entry
                // matches, the method returns and leaves the add label as it was.
                if (nAttrId == StrengthenAttrId)
                {
                    AddCombatPower += Shark.MyUtility.CalcCombatPowerByAdd(_Tab_EquipSlotStrengthenAttr.AttrValueList[i], nAttrId);
                    // Label format: "[" + the first six characters of dictionary entry 3737 + "]"
                    // + simple string 1662179 + value + ")". Entry 3737 must hold at least six
                    // characters, or Substring throws.
                    UIManager.SetLabel(mAddValue, "[" +
                            DataInstance<Tab_StrDictionary>.Instance.GetDataById(3737).StrDictionary.Substring(0, 6) + "]" +
                            StrDictionary.GetSimpleString(1662179) + sValue + ")");
                    return;
                }
            }
            return;
        }

        mAddValue.text = string.Empty;
    }



    /// <summary>
    /// Preview path: it passes level 0, so no level-up bonus is shown, and it does not reset the
    /// power totals. Rows past the table's ID list are hidden.
    /// </summary>
    public void InitPetEquipBaseAttr_Preview(Tab_ShenShouEquipBase vShenShouTab)
    {
        if (vShenShouTab == null)
            return;

        BaseAttrHeight = 40;
        for (int i = 0; i < m_BaseAttrList.Count; i++)
        {
            int nAttrId = -1;
            int nAttrValue = -1;
            if (i < vShenShouTab.AttrIdList.Count)
            {
                nAttrId = vShenShouTab.AttrIdList[i];
                nAttrValue = vShenShouTab.AttrValueList[i];
                SetPetEquipBaseAttr(m_BaseAttrList[i], nAttrId, nAttrValue, vShenShouTab.Component, 0);
            }
            else
            {
                m_BaseAttrList[i].SetActive(false);
            }
        }
        m_Line.transform.localPosition = new Vector3(0, -BaseAttrHeight, 0);
    }

    /// <summary>
    /// Pet equipment from another player's data. The item's Level is the bonus level, and the base
    /// row comes from the item's Id. A null item or a missing table row returns before the rows or
    /// the line are touched.
    /// </summary>
    public void InitPetEquipBaseAttr(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem vEquipItem)
    {
        this.BaseCombatPower = 0;
        AddCombatPower = 0;
        BaseAttrHeight = 40;
        int _nEquipHQLvl = -1;
        if (vEquipItem == null)
            return;

        _nEquipHQLvl = vEquipItem.Level;

        Shark.Tab_ShenShouEquipBase _Tab_ShenShouEquipBase = DataInstance<Shark.Tab_ShenShouEquipBase>.Instance.GetDataById(vEquipItem.Id);
        if (_Tab_ShenShouEquipBase == null)
            return;

        for (int i = 0; i < m_BaseAttrList.Count; i++)
        {
            int _nAttrId = -1;
            int _nAttrValue = -1;
            if (i < _Tab_ShenShouEquipBase.AttrIdList.Count)
            {
                _nAttrId = _Tab_ShenShouEquipBase.AttrIdList[i];
                _nAttrValue = _Tab_ShenShouEquipBase.AttrValueList[i];
                SetPetEquipBaseAttr(m_BaseAttrList[i], _nAttrId, _nAttrValue, _Tab_ShenShouEquipBase.Component, _nEquipHQLvl);
            }
            else
            {
                m_BaseAttrList[i].SetActive(false);
            }
        }
        m_Line.transform.localPosition = new Vector3(0, -BaseAttrHeight, 0);
    }


    /// <summary>
    /// Unlike SetEquipBaseAttr, this never hides the row on a negative ID. Callers only pass table
    /// entries that exist.
    /// </summary>
    private void SetPetEquipBaseAttr(GameObject vBaseObj, int nAttrId, int nAttrValue, int nComponent, int nEquipHQLvl)
    {
        BaseAttrHeight += 25;

        UILabel mAttrName = vBaseObj.transform.Find("AttrName").GetComponent<UILabel>();
        UILabel mAttrValue = vBaseObj.transform.Find("AttrValue").GetComponent<UILabel>();
        UILabel mAddValue = vBaseObj.transform.Find("AddValue").GetComponent<UILabel>();

        string sAttrNameDic = "#{" + nAttrId + "}";
        if (nAttrId == 78)
        {
            UIManager.SetLabel(mAttrName, StrDictionary.GetClientDictionaryString(sAttrNameDic));
            mAttrValue.text = string.Empty;
        }
        else
        {
            UIManager.SetLabel(mAttrName, StrDictionary.GetClientDictionaryString(sAttrNameDic) + "：");
            UIManager.SetLabel(mAttrValue, "+" + UIManager.GetAttrValueTxt(nAttrValue, (EPropertyType)nAttrId, 0));
        }
        BaseCombatPower += Shark.MyUtility.CalcCombatPowerByAdd(nAttrValue, nAttrId);

        if (nEquipHQLvl <= 0)
        {
            mAddValue.text = string.Empty;
            return;
        }

        // Same packing as equipment strengthening: component * 1000 + level. Only the first entry
        // of the level-up row is compared with this row's attribute.
        Tab_ShenShouEquipLevelUp _Tab_EquipSlotStrengthenAttr =
          DataInstance<Tab_ShenShouEquipLevelUp>.Instance.GetDataById(nComponent * 1000 + nEquipHQLvl);
        if (_Tab_EquipSlotStrengthenAttr != null)
        {
            if (nAttrId == _Tab_EquipSlotStrengthenAttr.AttrIdList[0])
            {
                string sValue = _Tab_EquipSlotStrengthenAttr.AttrValueList[0].ToString();
                AddCombatPower += Shark.MyUtility.CalcCombatPowerByAdd(_Tab_EquipSlotStrengthenAttr.AttrValueList[0], nAttrId);
                UIManager.SetLabel(mAddValue, "[" + DataInstance<Tab_StrDictionary>.Instance.GetDataById(3737).StrDictionary.Substring(0, 6) + "]" + StrDictionary.GetSimpleString(1662179) + sValue + ")");
            }
            else
                mAddValue.text = string.Empty;
        }
        else
            mAddValue.text = string.Empty;
    }


    /// <summary>
    /// 本源预览属性
    /// </summary>
    /// <param name="nItemId"></param>
    /// <param name="nLevel"></param>
    public void InitBenYuanBaseAttr(int nItemId, int nLevel = 0)
    {
        this.BaseCombatPower = 0;
        AddCombatPower = 0;
        BaseAttrHeight = 40;

        // A missing item row returns early, so the rows and line keep their previous state.
        Tab_BenYuanItemBase _Tab_Equip = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(nItemId);
        if (_Tab_Equip == null)
        {
            return;
        }

        for (int i = 0; i < m_BaseAttrList.Count; i++)
        {
            if (i < _Tab_Equip.AttrIdList.Count)
            {
                SetBenYuanBaseAttr(m_BaseAttrList[i], i, _Tab_Equip.AttrIdList[i], _Tab_Equip.AttrValueList[i],
                    _Tab_Equip.Component, _Tab_Equip.Quality, nLevel, _Tab_Equip.Step);
            }
            else
            {
                m_BaseAttrList[i].SetActive(false);
            }
        }
        m_Line.transform.localPosition = new Vector3(0, -BaseAttrHeight, 0);
    }

    private void SetBenYuanBaseAttr(GameObject vBaseObj, int nIndex, int nAttrId, int nAttrValue, int nComponent, int nQuality, int nEquipHQLvl, int nJie)
    {
        if (nAttrId < 0)
        {
            vBaseObj.SetActive(false);
            return;
        }
        BaseAttrHeight += 25;

        UILabel mAttrName = vBaseObj.transform.Find("AttrName").GetComponent<UILabel>();
        UILabel mAttrValue = vBaseObj.transform.Find("AttrValue").GetComponent<UILabel>();
        UILabel mAddValue = vBaseObj.transform.Find("AddValue").GetComponent<UILabel>();

        mAddValue.text = string.Empty;
        // The level-up row is found through BenYuanData from component, quality, step and level.
        // If it exists, its value at the same index replaces the base value. If not, the base
        // table value is shown.
        int nDataId = BenYuanData.GetLevelUpId(nComponent, nQuality, nJie, nEquipHQLvl);
        Tab_BenYuanItemLevelUp _Tab_BenYuanItemLevelUp = DataInstance<Tab_BenYuanItemLevelUp>.Instance.GetDataById(nDataId);
        if (_Tab_BenYuanItemLevelUp != null)
        {
            nAttrValue = _Tab_BenYuanItemLevelUp.AttrValueList[nIndex];
        }
        // BenYuan rows never show a bonus, so the add label is always cleared.
        mAddValue.text = string.Empty;

        string sAttrNameDic = "#{" + nAttrId + "}";
        UIManager.SetLabel(mAttrName, StrDictionary.GetClientDictionaryString(sAttrNameDic) + "：");
        UIManager.SetLabel(mAttrValue, "+" + UIManager.GetAttrValueTxt(nAttrValue, (EPropertyType)nAttrId, 0));
        BaseCombatPower += Shark.MyUtility.CalcCombatPowerByAdd(nAttrValue, nAttrId);
    }

    /// <summary>
    /// 星座章左边基础属性
    /// </summary>
    /// <param name="nItemId"></param>
    /// <param name="nSeasonId"></param>
    public void InitXingZhangBaseAttr(int nItemId, int nSeasonId = 0)
    {
        this.BaseCombatPower = 0;
        AddCombatPower = 0;
        BaseAttrHeight = 40;

        Tab_XingZhangItemBase _XingZhangItem = DataInstance<Tab_XingZhangItemBase>.Instance.GetDataById(nItemId);
        if (_XingZhangItem == null)
        {
            return;
        }

        // Both the item row and the season row must exist. The season's ratio list is read at the
        // same index as the item's attribute list, so it needs at least as many entries.
        Tab_XingZhangSeasonBase _Tab_XingZhangSeasonBase = DataInstance<Tab_XingZhangSeasonBase>.Instance.GetDataById(nSeasonId);
        if (_Tab_XingZhangSeasonBase == null)
        {
            return;
        }

        for (int i = 0; i < m_BaseAttrList.Count; i++)
        {
            if (i < _XingZhangItem.BaseAttrIdList.Count)
            {
                SetXingZhangBaseAttr(m_BaseAttrList[i], i, _Tab_XingZhangSeasonBase.AttrRatioList[i], _XingZhangItem);
            }
            else
            {
                m_BaseAttrList[i].SetActive(false);
            }
        }
        m_Line.transform.localPosition = new Vector3(0, -BaseAttrHeight, 0);
    }

    private void SetXingZhangBaseAttr(GameObject vBaseObj, int nIndex, int nRatio, Tab_XingZhangItemBase vData)
    {
        // Hidden first and shown again only when the ID is 0 or more and the ratio is positive. So
        // reusing a row object cannot leave old content visible.
        vBaseObj.SetActive(false);
        if (vData == null)
        {
            return;
        }
        int nAttrId = vData.BaseAttrIdList[nIndex];
        int nAttrValue = vData.BaseAttrValueList[nIndex];
        if (nAttrId < 0)
        {
            return;
        }
        if (nRatio <= 0)
        {
            return;
        }
        vBaseObj.SetActive(true);

        BaseAttrHeight += 25;

        UILabel mAttrName = vBaseObj.transform.Find("AttrName").GetComponent<UILabel>();
        UILabel mAttrValue = vBaseObj.transform.Find("AttrValue").GetComponent<UILabel>();
        UILabel mAddValue = vBaseObj.transform.Find("AddValue").GetComponent<UILabel>();

        mAddValue.text = string.Empty;

        string sAttrNameDic = "#{" + nAttrId + "}";
        UIManager.SetLabel(mAttrName, StrDictionary.GetClientDictionaryString(sAttrNameDic) + "：");
        // The ratio scales the value by ten-thousandths with integer division. For example 500 *
        // 5000 / 10000 = 250, and 3 * 3000 / 10000 = 0. The same scaled value feeds the
        // combat-power total.
        UIManager.SetLabel(mAttrValue, "+" + UIManager.GetAttrValueTxt(nAttrValue * nRatio / 10000, (EPropertyType)nAttrId, 0));
        BaseCombatPower += Shark.MyUtility.CalcCombatPowerByAdd(nAttrValue * nRatio / 10000, nAttrId);
    }

    /// <summary>
    /// 设置升级比较
    /// </summary>
    /// <param name="nIndex"></param>
    /// <param name="bIsUp"></param>
    public void SetCompare(int nIndex, bool bIsUp)
    {
        // Only turns a marker on and never turns one off. nIndex must be 0-3 to match the four
        // markers on each side.
        if (bIsUp == true)
        {
            m_UpList[nIndex].SetActive(true);
        }
        else
        {
            m_DownList[nIndex].SetActive(true);
        }
    }

    /// <summary>
    /// Hides the divider. The Init methods move the line but never make it visible again.
    /// </summary>
    public void CloseLine()
    {
        m_Line.SetActive(false);
    }


}

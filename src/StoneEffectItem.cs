/*
 * Fills one stone-set entry in a panel: the stone's name, a count label comparing stones held
 * against the highest set threshold, and up to three tier panels that list each tier's attribute
 * rows. InitStoneEffect reads the stones from the manager's dictionary by id, while
 * InitStoneEffect_Other takes a ready list. Both sort stones by level in descending order and then
 * walk the thresholds in SetNumList in order. Each tier passes its rows to SetSuitStoneAttr_0, _1
 * or _2, which grow Height and SuiHeight by 25 per row and call SetLabelValue, and SetLabelValue
 * adds to AddCombatPower for reached tiers. Awake must run first so the labels and panels exist.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StoneEffectItem : ComponentBase
{
    /// <summary>
    /// Name label and count label, taken from slots 0 and 1 of the attribute list in Awake.
    /// </summary>
    private UILabel m_StoneEffectName;
    private UILabel m_StoneNum;
    /// <summary>
    /// The three tier panels from attribute slots 2 to 4. Panel i pairs with SetNumList[i] and with
    /// SetSuitStoneAttr_i, so the slot order in the prefab matters.
    /// </summary>
    private List<GameObject> m_SuitEffectObj;

    /// <summary>
    /// Estimated pixel height of this entry. Each init method resets it to 30, and every attribute
    /// row counted adds 25, so a tier with three rows adds 75. TipStoneEffect reads it after
    /// InitStoneEffect to stack entries.
    /// </summary>
    public int Height { get; set; }

    /// <summary>
    /// Running vertical offset for tier panels. It starts at 0 and grows together with Height, so
    /// tiers 1 and 2 sit below every row counted so far; if tier 0 counts two rows, tier 1 is
    /// placed at y -50.
    /// </summary>
    public int SuiHeight { get; set; }

    /// <summary>
    /// Sum of combat power from attribute rows, added inside SetLabelValue only when the level
    /// passed is above 0.
    /// </summary>
    public float AddCombatPower { get; set; }

    public override void Awake()
    {
        // Slot order is fixed: 0 is the name label, 1 the count label, and 2 to 4 the tier panels.
        // A list with fewer than five entries throws when indexed here.
        List<GameObject> tmpList = GetAttrList().m_lstGameObj;
        m_StoneEffectName = tmpList[0].GetComponent<UILabel>();
        m_StoneNum = tmpList[1].GetComponent<UILabel>();
        m_SuitEffectObj = new List<GameObject>() { tmpList[2], tmpList[3], tmpList[4] };
    }

    /// <summary>
    /// tip
    /// </summary>
    /// <param name="vStoneList"></param>
    public void InitStoneEffect_Other(List<Games.Item.EquipSetStone> vStoneList)
    {
        // Resets the three accumulators before rows are counted again, so repeated calls on the
        // same item do not pile up height or power.
        AddCombatPower = 0f;
        Height = 30;
        SuiHeight = 0;
        // The id is read from the first element before sorting, and every lookup below uses only
        // this id. An empty list throws here.
        int nStoneId = vStoneList[0].Id;
        // Sorts by Level in descending order, so index k holds the (k+1)-th highest level. For
        // example, levels 2, 5, 3 become 5, 3, 2.
        vStoneList.Sort((holeLeft, holeRight) =>
        {
            return holeRight.Level - holeLeft.Level;
        });

        // Missing set data or item data ends the call early, leaving the name, count and panels as
        // they were.
        Shark.Tab_EquipSlotSetAttr tmpSoundAttr = GameManager.gameManager.EquipSetStoneManager.GetEquipSlotSetAttrData(nStoneId);
        if (tmpSoundAttr == null)
        {
            return;
        }

        Shark.Tab_CommonItem tmpStoneItem = Shark.DataInstance<Shark.Tab_CommonItem>.Instance.GetDataById(nStoneId);
        if (tmpStoneItem == null)
        {
            return;
        }
        m_StoneEffectName.text = tmpStoneItem.Name;

        // SetNumList needs at least three entries, with -1 marking an unused threshold. The count
        // label shows the stones held over the last defined threshold: with thresholds 2, 4, -1
        // and three stones it reads (3/4), and with 2, -1, -1 it reads (3/2).
        int tmpThirdNum = tmpSoundAttr.SetNumList[2];
        int tmpSecNum = tmpSoundAttr.SetNumList[1];
        int tmpFirstNum = tmpSoundAttr.SetNumList[0];
        if (tmpSecNum == -1)
        {
            m_StoneNum.text = "(" + vStoneList.Count + "/" + tmpFirstNum + ")";
        }
        else if (tmpThirdNum == -1)
        {
            m_StoneNum.text = "(" + vStoneList.Count + "/" + tmpSecNum + ")";
        }
        else
        {
            m_StoneNum.text = "(" + vStoneList.Count + "/" + tmpThirdNum + ")";
        }

        // Each threshold drives panel i: a defined threshold shows the panel as either reached or
        // not reached, and -1 hides it.
        for (int i = 0; i < tmpSoundAttr.SetNumList.Count; i++)
        {
            int nIndex = tmpSoundAttr.SetNumList[i];
            if (nIndex != -1)
            {
                // A tier is reached when at least nIndex stones are present. The stone at position
                // nIndex-1 in the sorted list supplies the tier's level, which is the lowest level
                // among the top nIndex stones; with levels 5, 3, 2 and threshold 2, the tier uses
                // level 3.
                if (vStoneList.Count >= nIndex)
                {
                    Games.Item.EquipSetStone tmpHoleData = vStoneList[nIndex - 1];
                    GameObject tmpSuitEffect = m_SuitEffectObj[i];
                    tmpSuitEffect.SetActive(true);
                    // The title joins a prefix, the threshold number and a dictionary text. In
                    // this variant a reached tier always uses the fixed prefix rather than one
                    // based on level.
                    tmpSuitEffect.transform.Find("Title").GetComponent<UILabel>().text = "[10FF00FF]【" + nIndex + StrDictionary.GetSimpleString(1662216);
                    GameObject tmpEffectAttrList = tmpSuitEffect.transform.Find("AttrList").gameObject;

                    // Tier 0 sits at the origin. Tiers 1 and 2 are placed at -SuiHeight, which at
                    // this point counts only the rows of earlier tiers, so tiers must be filled in
                    // index order.
                    switch (i)
                    {
                        case 0:
                            // Setting Vector3.zero also clears any position left over from an
                            // earlier call.
                            tmpSuitEffect.transform.localPosition = Vector3.zero;
                            for (int j = 0; j < tmpEffectAttrList.transform.childCount; j++)
                            {
                                UILabel tmpEffectAttr = tmpEffectAttrList.transform.GetChild(j).transform.Find("AttrValue").GetComponent<UILabel>();
                                // Each child row j of AttrList is filled from the j-th attribute
                                // of this tier, using the tier's level and the tip flag. Because
                                // the level is above 0 here, values come from the level table and
                                // combat power is added.
                                SetSuitStoneAttr_0(tmpEffectAttr, tmpSoundAttr, j, tmpHoleData.Level, true);
                            }
                            break;
                        case 1:
                            tmpSuitEffect.transform.localPosition = new Vector3(0, -SuiHeight);
                            for (int j = 0; j < tmpEffectAttrList.transform.childCount; j++)
                            {
                                UILabel tmpEffectAttr = tmpEffectAttrList.transform.GetChild(j).transform.Find("AttrValue").GetComponent<UILabel>();
                                SetSuitStoneAttr_1(tmpEffectAttr, tmpSoundAttr, j, tmpHoleData.Level, true);
                            }
                            break;
                        case 2:
                            tmpSuitEffect.transform.localPosition = new Vector3(0, -SuiHeight);
                            for (int j = 0; j < tmpEffectAttrList.transform.childCount; j++)
                            {
                                UILabel tmpEffectAttr = tmpEffectAttrList.transform.GetChild(j).transform.Find("AttrValue").GetComponent<UILabel>();
                                SetSuitStoneAttr_2(tmpEffectAttr, tmpSoundAttr, j, tmpHoleData.Level, true);
                            }
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // Not reached: the panel is still shown, and its title prefix comes from
                    // GetQualityColor(0).
                    GameObject tmpSuitNoEffect = m_SuitEffectObj[i];
                    tmpSuitNoEffect.SetActive(true);
                    tmpSuitNoEffect.transform.Find("Title").GetComponent<UILabel>().text = GameManager.gameManager.EquipSetStoneManager.GetQualityColor(0) + "【" + nIndex
                        + StrDictionary.GetSimpleString(1662216);
                    GameObject tmpNoEffectAttrList = tmpSuitNoEffect.transform.Find("AttrList").gameObject;

                    switch (i)
                    {
                        case 0:
                            tmpSuitNoEffect.transform.localPosition = Vector3.zero;
                            for (int j = 0; j < tmpNoEffectAttrList.transform.childCount; j++)
                            {
                                UILabel tmpSuitNoEffectAttr = tmpNoEffectAttrList.transform.GetChild(j).transform.Find("AttrValue").GetComponent<UILabel>();
                                // Rows are filled with level 0, so they show a min~max range and
                                // add no combat power. They still add 25 each to Height and
                                // SuiHeight, since SetSuitStoneAttr counts them the same way.
                                SetSuitStoneAttr_0(tmpSuitNoEffectAttr, tmpSoundAttr, j, 0, false);
                            }
                            break;
                        case 1:
                            tmpSuitNoEffect.transform.localPosition = new Vector3(0, -SuiHeight);
                            for (int j = 0; j < tmpNoEffectAttrList.transform.childCount; j++)
                            {
                                UILabel tmpSuitNoEffectAttr = tmpNoEffectAttrList.transform.GetChild(j).transform.Find("AttrValue").GetComponent<UILabel>();
                                SetSuitStoneAttr_1(tmpSuitNoEffectAttr, tmpSoundAttr, j, 0, false);
                            }
                            break;
                        case 2:
                            tmpSuitNoEffect.transform.localPosition = new Vector3(0, -SuiHeight);
                            for (int j = 0; j < tmpNoEffectAttrList.transform.childCount; j++)
                            {
                                UILabel tmpSuitNoEffectAttr = tmpNoEffectAttrList.transform.GetChild(j).transform.Find("AttrValue").GetComponent<UILabel>();
                                SetSuitStoneAttr_2(tmpSuitNoEffectAttr, tmpSoundAttr, j, 0, false);
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            else
            {
                // Threshold -1 hides the panel, and a hidden panel adds nothing to Height or
                // SuiHeight.
                m_SuitEffectObj[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Same flow as InitStoneEffect_Other, but the stones come from the manager's dictionary keyed
    /// by stone id. bIsTip chooses between the fixed title prefix and a prefix from GetQualityColor
    /// based on the tier's level.
    /// </summary>
    public void InitStoneEffect(int nStoneId, bool bIsTip = false)
    {
        // AddCombatPower is not reset here, so any power added below sums onto whatever the item
        // already held.
        Height = 30;
        SuiHeight = 0;

        Dictionary<int, List<Games.Item.EquipSetStone>> tmpStoneList = GameManager.gameManager.EquipSetStoneManager.GetStoneDict();
        // An id absent from the dictionary returns before any label changes.
        if (!tmpStoneList.ContainsKey(nStoneId))
        {
            return;
        }
        List<Games.Item.EquipSetStone> tmpHoleList = tmpStoneList[nStoneId];
        // Same descending level sort as in InitStoneEffect_Other, applied to the list taken from
        // the dictionary.
        tmpHoleList.Sort((holeLeft, holeRight) =>
        {
            return holeRight.Level - holeLeft.Level;
        });

        Shark.Tab_EquipSlotSetAttr tmpSoundAttr = GameManager.gameManager.EquipSetStoneManager.GetEquipSlotSetAttrData(nStoneId);
        if (tmpSoundAttr == null)
        {
            return;
        }

        Shark.Tab_CommonItem tmpStoneItem = Shark.DataInstance<Shark.Tab_CommonItem>.Instance.GetDataById(nStoneId);
        if (tmpStoneItem == null)
        {
            return;
        }
        m_StoneEffectName.text = tmpStoneItem.Name;

        int tmpThirdNum = tmpSoundAttr.SetNumList[2];
        int tmpSecNum = tmpSoundAttr.SetNumList[1];
        int tmpFirstNum = tmpSoundAttr.SetNumList[0];
        if (tmpSecNum == -1)
        {
            m_StoneNum.text = "(" + tmpHoleList.Count + "/" + tmpFirstNum + ")";
        }
        else if (tmpThirdNum == -1)
        {
            m_StoneNum.text = "(" + tmpHoleList.Count + "/" + tmpSecNum + ")";
        }
        else
        {
            m_StoneNum.text = "(" + tmpHoleList.Count + "/" + tmpThirdNum + ")";
        }

        for (int i = 0; i < tmpSoundAttr.SetNumList.Count; i++)
        {
            int nIndex = tmpSoundAttr.SetNumList[i];
            if (nIndex != -1)
            {
                // The reached test and the level choice match InitStoneEffect_Other. For example,
                // four stones with levels 6, 4, 4, 1 and threshold 3 give level 4.
                if (tmpHoleList.Count >= nIndex)
                {
                    Games.Item.EquipSetStone tmpHoleData = tmpHoleList[nIndex - 1];
                    GameObject tmpSuitEffect = m_SuitEffectObj[i];
                    tmpSuitEffect.SetActive(true);

                    UILabel tmpTitle = tmpSuitEffect.transform.Find("Title").GetComponent<UILabel>();
                    // With bIsTip the title uses the fixed prefix. Otherwise GetQualityColor
                    // receives the tier's level, so the title's prefix follows the weakest stone
                    // counted in the tier.
                    if (bIsTip)
                    {
                        tmpTitle.text = "[10FF00FF]【" + nIndex + StrDictionary.GetSimpleString(1662216);
                    }
                    else
                    {
                        tmpTitle.text = GameManager.gameManager.EquipSetStoneManager.GetQualityColor(tmpHoleData.Level) +
                            "【" + nIndex + StrDictionary.GetSimpleString(1662216);
                    }

                    GameObject tmpEffectAttrList = tmpSuitEffect.transform.Find("AttrList").gameObject;
                    switch (i)
                    {
                        case 0:
                            tmpSuitEffect.transform.localPosition = Vector3.zero;
                            for (int j = 0; j < tmpEffectAttrList.transform.childCount; j++)
                            {
                                UILabel tmpEffectAttr = tmpEffectAttrList.transform.GetChild(j).transform.Find("AttrValue").GetComponent<UILabel>();
                                // bIsTip is passed on, so each row's prefix follows the same
                                // choice as the title.
                                SetSuitStoneAttr_0(tmpEffectAttr, tmpSoundAttr, j, tmpHoleData.Level, bIsTip);
                            }
                            break;
                        case 1:
                            tmpSuitEffect.transform.localPosition = new Vector3(0, -SuiHeight);
                            for (int j = 0; j < tmpEffectAttrList.transform.childCount; j++)
                            {
                                UILabel tmpEffectAttr = tmpEffectAttrList.transform.GetChild(j).transform.Find("AttrValue").GetComponent<UILabel>();
                                SetSuitStoneAttr_1(tmpEffectAttr, tmpSoundAttr, j, tmpHoleData.Level, bIsTip);
                            }
                            break;
                        case 2:
                            tmpSuitEffect.transform.localPosition = new Vector3(0, -SuiHeight);
                            for (int j = 0; j < tmpEffectAttrList.transform.childCount; j++)
                            {
                                UILabel tmpEffectAttr = tmpEffectAttrList.transform.GetChild(j).transform.Find("AttrValue").GetComponent<UILabel>();
                                SetSuitStoneAttr_2(tmpEffectAttr, tmpSoundAttr, j, tmpHoleData.Level, bIsTip);
                            }
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // Unreached tiers ignore bIsTip and always pass level 0, so their rows show
                    // ranges and add no combat power.
                    GameObject tmpSuitNoEffect = m_SuitEffectObj[i];
                    tmpSuitNoEffect.SetActive(true);
                    tmpSuitNoEffect.transform.Find("Title").GetComponent<UILabel>().text = GameManager.gameManager.EquipSetStoneManager.GetQualityColor(0) + "【" + nIndex
                        + StrDictionary.GetSimpleString(1662216);
                    GameObject tmpNoEffectAttrList = tmpSuitNoEffect.transform.Find("AttrList").gameObject;

                    switch (i)
                    {
                        case 0:
                            tmpSuitNoEffect.transform.localPosition = Vector3.zero;
                            for (int j = 0; j < tmpNoEffectAttrList.transform.childCount; j++)
                            {
                                UILabel tmpSuitNoEffectAttr = tmpNoEffectAttrList.transform.GetChild(j).transform.Find("AttrValue").GetComponent<UILabel>();
                                SetSuitStoneAttr_0(tmpSuitNoEffectAttr, tmpSoundAttr, j, 0, false);
                            }
                            break;
                        case 1:
                            tmpSuitNoEffect.transform.localPosition = new Vector3(0, -SuiHeight);
                            for (int j = 0; j < tmpNoEffectAttrList.transform.childCount; j++)
                            {
                                UILabel tmpSuitNoEffectAttr = tmpNoEffectAttrList.transform.GetChild(j).transform.Find("AttrValue").GetComponent<UILabel>();
                                SetSuitStoneAttr_1(tmpSuitNoEffectAttr, tmpSoundAttr, j, 0, false);
                            }
                            break;
                        case 2:
                            tmpSuitNoEffect.transform.localPosition = new Vector3(0, -SuiHeight);
                            for (int j = 0; j < tmpNoEffectAttrList.transform.childCount; j++)
                            {
                                UILabel tmpSuitNoEffectAttr = tmpNoEffectAttrList.transform.GetChild(j).transform.Find("AttrValue").GetComponent<UILabel>();
                                SetSuitStoneAttr_2(tmpSuitNoEffectAttr, tmpSoundAttr, j, 0, false);
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            else
            {
                m_SuitEffectObj[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Fills row nIndex (0 to 3) of the first tier from Set1AttrID0 to Set1AttrID3. A -1 id hides
    /// the row and adds no height. Otherwise the attribute record is fetched, and when its AttrID
    /// is not -1 the label becomes prefix, attribute name, "+" and the value from SetLabelValue.
    /// Row indices above 3 fall to default and change nothing.
    /// </summary>
    private void SetSuitStoneAttr_0(UILabel vLabel, Shark.Tab_EquipSlotSetAttr vSuitData, int nIndex, int nLevel, bool bIsTip = false)
    {
        Shark.Tab_EquipSetStoneAttr tmpStoneAttr = null;
        switch (nIndex)
        {
            case 0:
                if (vSuitData.Set1AttrID0 != -1)
                {
                    tmpStoneAttr = Shark.DataInstance<Shark.Tab_EquipSetStoneAttr>.Instance.GetDataById(vSuitData.Set1AttrID0);
                    // The 25-pixel height step below runs whenever the id is not -1, even when
                    // AttrID is -1 and the label text is left unchanged.
                    if (tmpStoneAttr.AttrID != -1)
                    {
                        if (bIsTip)
                        {
                            // The name comes from the client dictionary under the key #{AttrID}.
                            // SetLabelValue is evaluated while the string is built, so it may add
                            // to AddCombatPower as a side effect.
                            vLabel.text = "[10FF00FF]" + StrDictionary.GetClientDictionaryString("#{" + tmpStoneAttr.AttrID + "}") + "+" + SetLabelValue(vLabel, tmpStoneAttr, nLevel);
                        }
                        else
                        {
                            // Without the tip flag, the prefix comes from GetQualityColor with the
                            // tier's level.
                            vLabel.text = GameManager.gameManager.EquipSetStoneManager.GetQualityColor(nLevel) + StrDictionary.GetClientDictionaryString("#{" +
                                tmpStoneAttr.AttrID + "}") + "+" + SetLabelValue(vLabel, tmpStoneAttr, nLevel);
                        }
                    }
                    // Each counted row moves both Height and SuiHeight by 25, which keeps later
                    // tiers and the outer list aligned.
                    Height += 25;
                    SuiHeight += 25;
                }
                else
                {
                    vLabel.gameObject.SetActive(false);
                }
                break;
            case 1:
                if (vSuitData.Set1AttrID1 != -1)
                {
                    tmpStoneAttr = Shark.DataInstance<Shark.Tab_EquipSetStoneAttr>.Instance.GetDataById(vSuitData.Set1AttrID1);
                    if (tmpStoneAttr.AttrID != -1)
                    {
                        if (bIsTip)
                        {
                            vLabel.text = "[10FF00FF]" + StrDictionary.GetClientDictionaryString("#{" + tmpStoneAttr.AttrID + "}") + "+" + SetLabelValue(vLabel, tmpStoneAttr, nLevel);
                        }
                        else
                        {
                            vLabel.text = GameManager.gameManager.EquipSetStoneManager.GetQualityColor(nLevel) + StrDictionary.GetClientDictionaryString("#{" +
                                tmpStoneAttr.AttrID + "}") + "+" + SetLabelValue(vLabel, tmpStoneAttr, nLevel);
                        }
                    }
                    Height += 25;
                    SuiHeight += 25;
                }
                else
                {
                    vLabel.gameObject.SetActive(false);
                }
                break;
            case 2:
                if (vSuitData.Set1AttrID2 != -1)
                {
                    tmpStoneAttr = Shark.DataInstance<Shark.Tab_EquipSetStoneAttr>.Instance.GetDataById(vSuitData.Set1AttrID2);
                    if (tmpStoneAttr.AttrID != -1)
                    {
                        if (bIsTip)
                        {
                            vLabel.text = "[10FF00FF]" + StrDictionary.GetClientDictionaryString("#{" + tmpStoneAttr.AttrID + "}") + "+" + SetLabelValue(vLabel, tmpStoneAttr, nLevel);
                        }
                        else
                        {
                            vLabel.text = GameManager.gameManager.EquipSetStoneManager.GetQualityColor(nLevel) + StrDictionary.GetClientDictionaryString("#{" +
                                tmpStoneAttr.AttrID + "}") + "+" + SetLabelValue(vLabel, tmpStoneAttr, nLevel);
                        }
                    }
                    Height += 25;
                    SuiHeight += 25;
                }
                else
                {
                    vLabel.gameObject.SetActive(false);
                }
                break;
            case 3:
                if (vSuitData.Set1AttrID3 != -1)
                {
                    tmpStoneAttr = Shark.DataInstance<Shark.Tab_EquipSetStoneAttr>.Instance.GetDataById(vSuitData.Set1AttrID3);
                    if (tmpStoneAttr.AttrID != -1)
                    {
                        if (bIsTip)
                        {
                            vLabel.text = "[10FF00FF]" + StrDictionary.GetClientDictionaryString("#{" + tmpStoneAttr.AttrID + "}") + "+" + SetLabelValue(vLabel, tmpStoneAttr, nLevel);
                        }
                        else
                        {
                            vLabel.text = GameManager.gameManager.EquipSetStoneManager.GetQualityColor(nLevel) + StrDictionary.GetClientDictionaryString("#{" +
                                tmpStoneAttr.AttrID + "}") + "+" + SetLabelValue(vLabel, tmpStoneAttr, nLevel);
                        }
                    }
                    Height += 25;
                    SuiHeight += 25;
                }
                else
                {
                    vLabel.gameObject.SetActive(false);
                }
                break;
            // Rows past index 3 neither change text nor add height.
            default:
                break;
        }
    }

    /// <summary>
    /// Same row logic as SetSuitStoneAttr_0, reading Set2AttrID0 to Set2AttrID3 for the second tier
    /// panel.
    /// </summary>
    private void SetSuitStoneAttr_1(UILabel vLabel, Shark.Tab_EquipSlotSetAttr vSuitData, int nIndex, int nLevel, bool bIsTip = false)
    {
        Shark.Tab_EquipSetStoneAttr tmpStoneAttr = null;
        switch (nIndex)
        {
            case 0:
                if (vSuitData.Set2AttrID0 != -1)
                {
                    tmpStoneAttr = Shark.DataInstance<Shark.Tab_EquipSetStoneAttr>.Instance.GetDataById(vSuitData.Set2AttrID0);
                    if (tmpStoneAttr.AttrID != -1)
                    {
                        if (bIsTip)
                        {
                            vLabel.text = "[10FF00FF]" + StrDictionary.GetClientDictionaryString("#{" + tmpStoneAttr.AttrID + "}") + "+" + SetLabelValue(vLabel, tmpStoneAttr, nLevel);
                        }
                        else
                        {
                            vLabel.text = GameManager.gameManager.EquipSetStoneManager.GetQualityColor(nLevel) + StrDictionary.GetClientDictionaryString("#{" +
                                tmpStoneAttr.AttrID + "}") + "+" + SetLabelValue(vLabel, tmpStoneAttr, nLevel);
                        }
                    }
                    Height += 25;
                    SuiHeight += 25;
                }
                else
                {
                    vLabel.gameObject.SetActive(false);
                }
                break;
            case 1:
                if (vSuitData.Set2AttrID1 != -1)
                {
                    tmpStoneAttr = Shark.DataInstance<Shark.Tab_EquipSetStoneAttr>.Instance.GetDataById(vSuitData.Set2AttrID1);
                    if (tmpStoneAttr.AttrID != -1)
                    {
                        if (bIsTip)
                        {
                            vLabel.text = "[10FF00FF]" + StrDictionary.GetClientDictionaryString("#{" + tmpStoneAttr.AttrID + "}") + "+" + SetLabelValue(vLabel, tmpStoneAttr, nLevel);
                        }
                        else
                        {
                            vLabel.text = GameManager.gameManager.EquipSetStoneManager.GetQualityColor(nLevel) + StrDictionary.GetClientDictionaryString("#{" +
                                tmpStoneAttr.AttrID + "}") + "+" + SetLabelValue(vLabel, tmpStoneAttr, nLevel);
                        }
                    }
                    Height += 25;
                    SuiHeight += 25;
                }
                else
                {
                    vLabel.gameObject.SetActive(false);
                }
                break;
            case 2:
                if (vSuitData.Set2AttrID2 != -1)
                {
                    tmpStoneAttr = Shark.DataInstance<Shark.Tab_EquipSetStoneAttr>.Instance.GetDataById(vSuitData.Set2AttrID2);
                    if (tmpStoneAttr.AttrID != -1)
                    {
                        if (bIsTip)
                        {
                            vLabel.text = "[10FF00FF]" + StrDictionary.GetClientDictionaryString("#{" + tmpStoneAttr.AttrID + "}") + "+" + SetLabelValue(vLabel, tmpStoneAttr, nLevel);
                        }
                        else
                        {
                            vLabel.text = GameManager.gameManager.EquipSetStoneManager.GetQualityColor(nLevel) + StrDictionary.GetClientDictionaryString("#{" +
                                tmpStoneAttr.AttrID + "}") + "+" + SetLabelValue(vLabel, tmpStoneAttr, nLevel);
                        }
                    }
                    Height += 25;
                    SuiHeight += 25;
                }
                else
                {
                    vLabel.gameObject.SetActive(false);
                }
                break;
            case 3:
                if (vSuitData.Set2AttrID3 != -1)
                {
                    tmpStoneAttr = Shark.DataInstance<Shark.Tab_EquipSetStoneAttr>.Instance.GetDataById(vSuitData.Set2AttrID3);
                    if (tmpStoneAttr.AttrID != -1)
                    {
                        if (bIsTip)
                        {
                            vLabel.text = "[10FF00FF]" + StrDictionary.GetClientDictionaryString("#{" + tmpStoneAttr.AttrID + "}") + "+" + SetLabelValue(vLabel, tmpStoneAttr, nLevel);
                        }
                        else
                        {
                            vLabel.text = GameManager.gameManager.EquipSetStoneManager.GetQualityColor(nLevel) + StrDictionary.GetClientDictionaryString("#{" +
                                tmpStoneAttr.AttrID + "}") + "+" + SetLabelValue(vLabel, tmpStoneAttr, nLevel);
                        }
                    }
                    Height += 25;
                    SuiHeight += 25;
                }
                else
                {
                    vLabel.gameObject.SetActive(false);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Same row logic for the third tier panel, reading Set3AttrID0 to Set3AttrID3.
    /// </summary>
    private void SetSuitStoneAttr_2(UILabel vLabel, Shark.Tab_EquipSlotSetAttr vSuitData, int nIndex, int nLevel, bool bIsTip = false)
    {
        Shark.Tab_EquipSetStoneAttr tmpStoneAttr = null;
        switch (nIndex)
        {
            case 0:
                if (vSuitData.Set3AttrID0 != -1)
                {
                    tmpStoneAttr = Shark.DataInstance<Shark.Tab_EquipSetStoneAttr>.Instance.GetDataById(vSuitData.Set3AttrID0);
                    if (tmpStoneAttr.AttrID != -1)
                    {
                        if (bIsTip)
                        {
                            vLabel.text = "[10FF00FF]" + StrDictionary.GetClientDictionaryString("#{" + tmpStoneAttr.AttrID + "}") + "+" + SetLabelValue(vLabel, tmpStoneAttr, nLevel);
                        }
                        else
                        {
                            vLabel.text = GameManager.gameManager.EquipSetStoneManager.GetQualityColor(nLevel) + StrDictionary.GetClientDictionaryString("#{" +
                                tmpStoneAttr.AttrID + "}") + "+" + SetLabelValue(vLabel, tmpStoneAttr, nLevel);
                        }
                    }
                    Height += 25;
                    SuiHeight += 25;
                }
                else
                {
                    vLabel.gameObject.SetActive(false);
                }
                break;
            case 1:
                if (vSuitData.Set3AttrID1 != -1)
                {
                    tmpStoneAttr = Shark.DataInstance<Shark.Tab_EquipSetStoneAttr>.Instance.GetDataById(vSuitData.Set3AttrID1);
                    if (tmpStoneAttr.AttrID != -1)
                    {
                        if (bIsTip)
                        {
                            vLabel.text = "[10FF00FF]" + StrDictionary.GetClientDictionaryString("#{" + tmpStoneAttr.AttrID + "}") + "+" + SetLabelValue(vLabel, tmpStoneAttr, nLevel);
                        }
                        else
                        {
                            vLabel.text = GameManager.gameManager.EquipSetStoneManager.GetQualityColor(nLevel) + StrDictionary.GetClientDictionaryString("#{" +
                                tmpStoneAttr.AttrID + "}") + "+" + SetLabelValue(vLabel, tmpStoneAttr, nLevel);
                        }
                    }
                    Height += 25;
                    SuiHeight += 25;
                }
                else
                {
                    vLabel.gameObject.SetActive(false);
                }
                break;
            case 2:
                if (vSuitData.Set3AttrID2 != -1)
                {
                    tmpStoneAttr = Shark.DataInstance<Shark.Tab_EquipSetStoneAttr>.Instance.GetDataById(vSuitData.Set3AttrID2);
                    if (tmpStoneAttr.AttrID != -1)
                    {
                        if (bIsTip)
                        {
                            vLabel.text = "[10FF00FF]" + StrDictionary.GetClientDictionaryString("#{" + tmpStoneAttr.AttrID + "}") + "+" + SetLabelValue(vLabel, tmpStoneAttr, nLevel);
                        }
                        else
                        {
                            vLabel.text = GameManager.gameManager.EquipSetStoneManager.GetQualityColor(nLevel) + StrDictionary.GetClientDictionaryString("#{" +
                                tmpStoneAttr.AttrID + "}") + "+" + SetLabelValue(vLabel, tmpStoneAttr, nLevel);
                        }
                    }
                    Height += 25;
                    SuiHeight += 25;
                }
                else
                {
                    vLabel.gameObject.SetActive(false);
                }
                break;
            case 3:
                if (vSuitData.Set3AttrID3 != -1)
                {
                    tmpStoneAttr = Shark.DataInstance<Shark.Tab_EquipSetStoneAttr>.Instance.GetDataById(vSuitData.Set3AttrID3);
                    if (tmpStoneAttr.AttrID != -1)
                    {
                        if (bIsTip)
                        {
                            vLabel.text = "[10FF00FF]" + StrDictionary.GetClientDictionaryString("#{" + tmpStoneAttr.AttrID + "}") + "+" + SetLabelValue(vLabel, tmpStoneAttr, nLevel);
                        }
                        else
                        {
                            vLabel.text = GameManager.gameManager.EquipSetStoneManager.GetQualityColor(nLevel) + StrDictionary.GetClientDictionaryString("#{" +
                                tmpStoneAttr.AttrID + "}") + "+" + SetLabelValue(vLabel, tmpStoneAttr, nLevel);
                        }
                    }
                    Height += 25;
                    SuiHeight += 25;
                }
                else
                {
                    vLabel.gameObject.SetActive(false);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Returns the value part of a row and, for reached tiers, adds that row's combat power. Levels
    /// are 1-based: level 3 reads entry 2 of LevelAttrList and asks GetAttrValue for index 2.
    /// </summary>
    private string SetLabelValue(UILabel vLabel, Shark.Tab_EquipSetStoneAttr vAttrData, int nLevel)
    {
        // Only a level above 0 counts as reached. Level 0 from unreached tiers, or any negative
        // value, falls through to the range text.
        if (nLevel > 0)
        {
            //额外加上属性
            AddCombatPower += Shark.MyUtility.CalcCombatPowerByAdd(vAttrData.LevelAttrList[nLevel - 1], vAttrData.AttrID);
            // The displayed value comes from GetAttrValue using the same 0-based level index that
            // was used for the power.
            return GameManager.gameManager.EquipSetStoneManager.GetAttrValue(vAttrData, nLevel - 1);
        }

        // For these attribute ids, min and max are divided by 100 and shown with a percent sign:
        // MinAttr 150 and MaxAttr 300 give (1.5%~3%).
        switch (vAttrData.AttrID)
        {
            case 22:
            case 23:
            case 24:
            case 25:
            case 26:
            case 27:
            case 28:
            case 29:
            case 32:
            case 33:
            case 15:
                float fMinAttr = vAttrData.MinAttr / 100.0f;
                float fMaxAttr = vAttrData.MaxAttr / 100.0f;
                return "(" + fMinAttr + "%~" + fMaxAttr + "%)";
        }
        // Every other id shows the raw bounds, for example (150~300).
        return "(" + vAttrData.MinAttr + "~" + vAttrData.MaxAttr + ")";
    }

    /// <summary>
    /// Drops the label and panel references taken in Awake. Height, SuiHeight and AddCombatPower
    /// keep their last values.
    /// </summary>
    public override void Dispose()
    {
        m_StoneEffectName = null;
        m_StoneNum = null;
        m_SuitEffectObj = null;
    }
}

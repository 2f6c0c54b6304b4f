/*
 * Builds a tooltip block that lists the tiers of a JieYuan suit, the attribute bonuses each tier
 * grants, and whether the player has unlocked each tier yet. Awake caches the root object and the
 * suit name label. After that, either InitSuitAttr overload looks up the suit row and the player's
 * active and equipped counts, and then takes one of two paths. The plain path (SetNoPowerAttr with
 * SetSuitAttr) shows the suit name and lays out the attribute lines. The power path (SetPowerAttr
 * with SetPowerSuitAttr) hides the name, adds a summed combat-power line to each tier and places a
 * separator. Both paths share SuiHeight as a running vertical offset, which each shown line grows,
 * so the tiers stack downward.
 */
using UnityEngine;
using Shark;

public class JieYuanSuitAttrTip : ComponentBase
{
    /// <summary>
    /// NGUI color tags used by SetPowerSuitAttr. The tag "[-]" that closes a colored span ends each
    /// line that uses them.
    /// </summary>
    private string m_GrayColor = "[6b748b]";
    private string m_GreenColor = "[0D7E1FFF]";
    /// <summary>
    /// Selects the color and format of a line. Type_Actice and Type_NoOpen are attribute lines for
    /// unlocked and locked tiers. Type_Power and Type_PowerNoOpen are the summed combat-power line
    /// for the same two states.
    /// </summary>
    private enum ESuitAttrType : int { Type_Actice, Type_NoOpen, Type_Power, Type_PowerNoOpen }

    /// <summary>
    ///  Inspector上的变量区
    /// </summary>
    GameObject m_AttrRoot;
    /// <summary>
    /// Shows the suit name with the equipped-out-of-total count, only on the plain path.
    /// </summary>
    UILabel m_SuitName;

    //高度
    private int SuiHeight { get; set; }
    //分割线的高度偏移
    private int CutHeight { get; set; }
    /// <summary>
    /// 初始化组件
    /// </summary>
    void InitInspector()
    {
        // The first GameObject in the list becomes m_AttrRoot, whose children are the tier rows in
        // order. The first label becomes the suit name label. Both are null until Awake runs, so
        // InitSuitAttr must come after it.
        var list = GetAttrList();

        m_AttrRoot = list.m_lstGameObj[0];
        m_SuitName = list.m_lstLabel[0];
    }

    public override void Awake()
    {
        InitInspector();
    }
    /// <summary>
    /// Variant keyed by a JieYuan item row; it reads the suit id from vData.SuitId. Unlike the int
    /// overload, it leaves CutHeight as it was, although SetPowerAttr resets that value per tier
    /// anyway.
    /// </summary>
    public void InitSuitAttr(Tab_JieYuanBase vData, bool bIsPower) 
    {
        var suitInfo = Shark.DataInstance<Tab_JieYuanSuitInfo>.Instance.GetDataById(vData.SuitId);
        if(suitInfo == null) return;

        // Resetting the offset is required: the tooltip can be filled again, and SuiHeight only
        // ever grows inside the layout methods.
        SuiHeight = 0;
        int ActiveCount = GameManager.gameManager.PlayerDataPool.JieYuanData.GetActiveSuitCount(vData.SuitId);
        int haveCount = GameManager.gameManager.PlayerDataPool.JieYuanData.GetSuitEquipCount(vData.SuitId);
        if (!bIsPower) 
        {
            m_SuitName.gameObject.SetActive(true);
            // Each tier counts as two pieces, so the total is ActiveCount*2. For example, 3 tiers
            // and 4 pieces worn give "Name 4/6".
            m_SuitName.text = suitInfo.Name + " " + haveCount + "/" + suitInfo.ActiveCount*2;
            SetNoPowerAttr(suitInfo, ActiveCount);
            return;
        }

        // On the power path the name row is hidden, and the tiers carry their own combat-power
        // lines instead.
        m_SuitName.gameObject.SetActive(false);
        SetPowerAttr(suitInfo, ActiveCount);
    }
    /// <summary>
    /// Same flow as the other overload, but it takes the suit id directly and wraps the name in 【】
    /// brackets.
    /// </summary>
    public void InitSuitAttr(int nSuitId, bool bIsPower) 
    {
        var suitInfo = Shark.DataInstance<Tab_JieYuanSuitInfo>.Instance.GetDataById(nSuitId);
        if(suitInfo == null) return;

        SuiHeight = 0;
        CutHeight = 0;
        int ActiveCount = GameManager.gameManager.PlayerDataPool.JieYuanData.GetActiveSuitCount(nSuitId);
        int haveCount = GameManager.gameManager.PlayerDataPool.JieYuanData.GetSuitEquipCount(nSuitId);
        if (!bIsPower) 
        {
            m_SuitName.gameObject.SetActive(true);
            // Example: a suit with 2 tiers and 3 pieces worn reads "【Name】3/4".
            m_SuitName.text = "【" + suitInfo.Name + "】" + haveCount + "/" + suitInfo.ActiveCount*2;
            SetNoPowerAttr(suitInfo, ActiveCount);
            return;
        }

        m_SuitName.gameObject.SetActive(false);
        SetPowerAttr(suitInfo, ActiveCount);
    }

    //这部分是专门用于有战斗力的套装提示
    void SetPowerAttr(Tab_JieYuanSuitInfo vInfo, int nActiveCount) {
        // Walks every child row under the root. Rows past the suit's tier count are hidden, so one
        // prefab can serve suits with fewer tiers.
        for(int i = 0; i < m_AttrRoot.transform.childCount; i++) {
            GameObject child = m_AttrRoot.transform.GetChild(i).gameObject;
            // Tier i needs (i+1)*2 pieces and uses the Tab_JieYuanSuit row at SuitIDList[i].
            if(i < vInfo.ActiveCount) {
                Tab_JieYuanSuit suitAttr = Shark.DataInstance<Tab_JieYuanSuit>.Instance.GetDataById(vInfo.SuitIDList[i]);
                // If the tier row is missing, the child is skipped with its previous active state
                // and layout unchanged. SuiHeight does not grow for it either.
                if(suitAttr == null) continue;
                child.SetActive(true);
                // Re-enables every attribute entry first, because an earlier fill may have hidden
                // surplus entries for a suit with more rows.
                foreach (Transform entry in child.transform.Find("AttrList")) entry.gameObject.SetActive(true);
                // Places the tier below everything laid out so far. SuiHeight includes each
                // earlier tier's lines plus the 50 added per tier.
                child.transform.localPosition = new Vector3(0, -SuiHeight, 0);
                // CutHeight measures only this tier's lines, so the separator is positioned
                // relative to its own row.
                CutHeight = 0;
                if(i < nActiveCount) {//已激活
                    // A tier is unlocked when its index is below the player's active tier count.
                    // With 2 active tiers, tiers 0 and 1 take this branch and the title shows "【2"
                    // or "【4" followed by dictionary string 1662216.
                    child.transform.Find("Title").GetComponent<UILabel>().text = "[0D7E1FFF]【" + (i+1)*2 + StrDictionary.GetSimpleString(1662216);
                    GameObject AttrList = child.transform.Find("AttrList").gameObject;
                    //获取攻击力 用于计算战斗力
                    float fAttackAttr = 0f;
                    // Entry 0 of AttrList is kept for the combat-power line. Entries 1 and up show
                    // attributes, so entry j maps to AttrIdList[j-1], and entries with no
                    // attribute are hidden.
                    for(int j = 1; j < AttrList.transform.childCount; j++) {
                        Transform tempChile = AttrList.transform.GetChild(j);
                        int nIndex = j - 1;
                        if(nIndex < suitAttr.AttrIdList.Count) {
                            UILabel AttrLabel = ((Transform)tempChile.transform.Find("AttrValue")).GetComponent<UILabel>();
                            SetPowerSuitAttr(AttrLabel, suitAttr.AttrIdList[nIndex], suitAttr.AttrValueList[nIndex], ESuitAttrType.Type_Actice);
                            // Adds up each attribute's combat-power contribution. The sum is cut
                            // to int when it is shown, so a total of 152.7 displays as 152.
                            fAttackAttr += MyUtility.CalcCombatPowerByAdd(suitAttr.AttrValueList[nIndex], suitAttr.AttrIdList[nIndex]);
                        }
                        else {
                            tempChile.gameObject.SetActive(false);
                        }
                    }
                    UILabel powerLabel = ((Transform)AttrList.transform.GetChild(0).Find("AttrValue")).GetComponent<UILabel>();
                    // Passing -1 as the id with Type_Power picks the summary format, and the guard
                    // in SetPowerSuitAttr lets the negative id through. This call also adds 25 to
                    // both heights.
                    SetPowerSuitAttr(powerLabel, -1, (int)fAttackAttr, ESuitAttrType.Type_Power);
                    // The separator sits at x 84, below this tier's lines. For example, two
                    // attributes plus the power line give CutHeight 75, so it lands at y -75.
                    child.transform.Find("Cut").localPosition = new Vector3(84, -CutHeight, 0);
                }
                else {//并不满足
                    // Locked tiers use the same layout and still sum combat power, but every line
                    // uses the gray types.
                    child.transform.Find("Title").GetComponent<UILabel>().text = "[43596BFF]【" + (i+1)*2 + StrDictionary.GetSimpleString(1662216);
                    GameObject AttrList = child.transform.Find("AttrList").gameObject;
                    //获取攻击力 用于计算战斗力
                    float fAttackAttr = 0f;
                    for(int j = 1; j < AttrList.transform.childCount; j++) 
                    {
                        Transform tempChile = AttrList.transform.GetChild(j);
                        int nIndex = j - 1;
                        if(nIndex < suitAttr.AttrIdList.Count) 
                        {
                            UILabel AttrLabel = ((Transform)tempChile.transform.Find("AttrValue")).GetComponent<UILabel>();
                            SetPowerSuitAttr(AttrLabel, suitAttr.AttrIdList[nIndex], suitAttr.AttrValueList[nIndex], ESuitAttrType.Type_NoOpen);
                            fAttackAttr += MyUtility.CalcCombatPowerByAdd(suitAttr.AttrValueList[nIndex], suitAttr.AttrIdList[nIndex]);
                        }
                        else 
                        {
                            tempChile.gameObject.SetActive(false);
                        }
                    }
                    UILabel powerLabel = ((Transform)AttrList.transform.GetChild(0).Find("AttrValue")).GetComponent<UILabel>();
                    SetPowerSuitAttr(powerLabel, -1, (int)fAttackAttr, ESuitAttrType.Type_PowerNoOpen);
                    child.transform.Find("Cut").localPosition = new Vector3(84, -CutHeight, 0);
                }
                // Extra gap after each tier. A first tier with two attributes ends at SuiHeight
                // 25*3+50 = 125, so the next tier starts at y -125.
                SuiHeight += 50;
            }
            else {
                // Surplus rows are switched off, including rows that were active from an earlier,
                // larger suit.
                child.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Plain layout: attribute lines only, with no combat-power line and no separator, and no extra
    /// gap between tiers. Here AttrList entry j maps directly to AttrIdList[j].
    /// </summary>
    void SetNoPowerAttr(Tab_JieYuanSuitInfo vInfo, int nActiveCount) 
    {
        for (int i = 0; i < m_AttrRoot.transform.childCount; i++) 
        {
            GameObject child = m_AttrRoot.transform.GetChild(i).gameObject;
            if(i < vInfo.ActiveCount) 
            {
                Tab_JieYuanSuit suitAttr = DataInstance<Tab_JieYuanSuit>.Instance.GetDataById(vInfo.SuitIDList[i]);
                // A missing tier row leaves the child untouched and adds no height, as on the
                // power path.
                if (suitAttr == null) continue;
                child.SetActive(true);
                // Restores entries hidden by an earlier fill before surplus entries are hidden
                // again below.
                foreach (Transform entry in child.transform.Find("AttrList")) entry.gameObject.SetActive(true);
                if(i < nActiveCount) 
                {
                    // The title color shows whether the player has reached this tier. The number
                    // is the piece count (i+1)*2.
                    child.transform.Find("Title").GetComponent<UILabel>().text = "[10FF00FF]【" + (i+1)*2 + StrDictionary.GetSimpleString(1662216);
                    GameObject AttrList = child.transform.Find("AttrList").gameObject;
                    // Only indices 0 to 4 are positioned and filled. A tier at index 5 or above
                    // gets its title but keeps the position and attribute text it had.
                    switch (i) 
                    {
                        case 0:
                        // The first tier always sits at the root origin, whatever SuiHeight holds.
                        child.transform.localPosition = Vector3.zero;
                        for (int j = 0; j < AttrList.transform.childCount; j++)
                        {
                            Transform tempChile = AttrList.transform.GetChild(j);
                            // Entries beyond the attribute count are hidden. For example, with 4
                            // entries and 2 attributes, entries 2 and 3 are switched off and add
                            // no height.
                            if(j < suitAttr.AttrIdList.Count) 
                            {
                                UILabel AttrLabel = tempChile.transform.Find("AttrValue").GetComponent<UILabel>();
                                SetSuitAttr(AttrLabel, suitAttr.AttrIdList[j], suitAttr.AttrValueList[j], ESuitAttrType.Type_Actice);
                            }
                            else 
                            {
                                tempChile.gameObject.SetActive(false);
                            }

                        }
                        break;
                        case 1:
                        // The offset at this point is 25 times the number of lines shown so far.
                        // After a first tier with 3 attributes this tier is placed at y -75.
                        child.transform.localPosition = new Vector3(0, -SuiHeight, 0);
                        for (int k = 0; k < AttrList.transform.childCount; k++)
                        {
                            Transform tempChile = AttrList.transform.GetChild(k);
                            if(k < suitAttr.AttrIdList.Count) 
                            {
                                UILabel AttrLabel = tempChile.transform.Find("AttrValue").GetComponent<UILabel>();
                                SetSuitAttr(AttrLabel, suitAttr.AttrIdList[k], suitAttr.AttrValueList[k], ESuitAttrType.Type_Actice);
                            }
                            else {
                                tempChile.gameObject.SetActive(false);
                            }

                        }
                        break;
                        case 2:
                        child.transform.localPosition = new Vector3(0, -SuiHeight, 0);
                        for (int k = 0; k < AttrList.transform.childCount; k++)
                        {
                            Transform tempChile = AttrList.transform.GetChild(k);
                            if(k < suitAttr.AttrIdList.Count) 
                            {
                                UILabel AttrLabel = tempChile.transform.Find("AttrValue").GetComponent<UILabel>();
                                SetSuitAttr(AttrLabel, suitAttr.AttrIdList[k], suitAttr.AttrValueList[k], ESuitAttrType.Type_Actice);
                            }
                            else {
                                tempChile.gameObject.SetActive(false);
                            }

                        }
                        break;
                        case 3:
                        child.transform.localPosition = new Vector3(0, -SuiHeight, 0);
                        for (int k = 0; k < AttrList.transform.childCount; k++)
                        {
                            Transform tempChile = AttrList.transform.GetChild(k);
                            if(k < suitAttr.AttrIdList.Count) 
                            {
                                UILabel AttrLabel = tempChile.transform.Find("AttrValue").GetComponent<UILabel>();
                                SetSuitAttr(AttrLabel, suitAttr.AttrIdList[k], suitAttr.AttrValueList[k], ESuitAttrType.Type_Actice);
                            }
                            else 
                            {
                                tempChile.gameObject.SetActive(false);
                            }

                        }
                        break;
                        case 4:
                        child.transform.localPosition = new Vector3(0, -SuiHeight, 0);
                        for (int k = 0; k < AttrList.transform.childCount; k++)
                        {
                            Transform tempChile = AttrList.transform.GetChild(k);
                            if(k < suitAttr.AttrIdList.Count) 
                            {
                                UILabel AttrLabel = tempChile.transform.Find("AttrValue").GetComponent<UILabel>();
                                SetSuitAttr(AttrLabel, suitAttr.AttrIdList[k], suitAttr.AttrValueList[k], ESuitAttrType.Type_Actice);
                            }
                            else {
                                tempChile.gameObject.SetActive(false);
                            }

                        }
                        break;
                    }
                }
                else {
                    // Locked-tier branch: same positions as the unlocked branch, but the title and
                    // every attribute line use the gray tag.
                    child.transform.Find("Title").GetComponent<UILabel>().text = "[c4c4c4ff]【" + (i+1)*2 + StrDictionary.GetSimpleString(1662216);
                    GameObject AttrList = child.transform.Find("AttrList").gameObject;
                    // Same index limit as the unlocked branch: only indices 0 to 4 are laid out.
                    switch (i) 
                    {
                        case 0:
                        child.transform.localPosition = Vector3.zero;
                        for (int j = 0; j < AttrList.transform.childCount; j++)
                        {
                            Transform tempChile = AttrList.transform.GetChild(j);
                            if(j < suitAttr.AttrIdList.Count) 
                            {
                                UILabel AttrLabel = tempChile.transform.Find("AttrValue").GetComponent<UILabel>();
                                SetSuitAttr(AttrLabel, suitAttr.AttrIdList[j], suitAttr.AttrValueList[j], ESuitAttrType.Type_NoOpen);
                            }
                            else 
                            {
                                tempChile.gameObject.SetActive(false);
                            }

                        }
                        break;
                        case 1:
                        child.transform.localPosition = new Vector3(0, -SuiHeight, 0);
                        for (int k = 0; k < AttrList.transform.childCount; k++)
                        {
                            Transform tempChile = AttrList.transform.GetChild(k);
                            if(k < suitAttr.AttrIdList.Count) 
                            {
                                UILabel AttrLabel = tempChile.transform.Find("AttrValue").GetComponent<UILabel>();
                                SetSuitAttr(AttrLabel, suitAttr.AttrIdList[k], suitAttr.AttrValueList[k], ESuitAttrType.Type_NoOpen);
                            }
                            else 
                            {
                                tempChile.gameObject.SetActive(false);
                            }

                        }
                        break;
                        case 2:
                        child.transform.localPosition = new Vector3(0, -SuiHeight, 0);
                        for (int k = 0; k < AttrList.transform.childCount; k++)
                        {
                            Transform tempChile = AttrList.transform.GetChild(k);
                            if(k < suitAttr.AttrIdList.Count) 
                            {
                                UILabel AttrLabel = tempChile.transform.Find("AttrValue").GetComponent<UILabel>();
                                SetSuitAttr(AttrLabel, suitAttr.AttrIdList[k], suitAttr.AttrValueList[k], ESuitAttrType.Type_NoOpen);
                            }
                            else 
                            {
                                tempChile.gameObject.SetActive(false);
                            }

                        }
                        break;
                        case 3:
                        child.transform.localPosition = new Vector3(0, -SuiHeight, 0);
                        for (int k = 0; k < AttrList.transform.childCount; k++)
                        {
                            Transform tempChile = AttrList.transform.GetChild(k);
                            if(k < suitAttr.AttrIdList.Count) 
                            {
                                UILabel AttrLabel = tempChile.transform.Find("AttrValue").GetComponent<UILabel>();
                                SetSuitAttr(AttrLabel, suitAttr.AttrIdList[k], suitAttr.AttrValueList[k], ESuitAttrType.Type_NoOpen);
                            }
                            else {
                                tempChile.gameObject.SetActive(false);
                            }
                        }
                        break;
                        case 4:
                        child.transform.localPosition = new Vector3(0, -SuiHeight, 0);
                        for (int k = 0; k < AttrList.transform.childCount; k++)
                        {
                            Transform tempChile = AttrList.transform.GetChild(k);
                            if(k < suitAttr.AttrIdList.Count) 
                            {
                                UILabel AttrLabel = tempChile.transform.Find("AttrValue").GetComponent<UILabel>();
                                SetSuitAttr(AttrLabel, suitAttr.AttrIdList[k], suitAttr.AttrValueList[k], ESuitAttrType.Type_NoOpen);
                            }
                            else 
                            {
                                tempChile.gameObject.SetActive(false);
                            }

                        }
                        break;
                    }
                }
            }
            else 
            {
                // Rows past the suit's tier count stay hidden.
                child.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Writes one attribute line for the plain layout and grows SuiHeight by 25. The text is the
    /// color tag, the client dictionary entry "#{id}", a plus sign, and the value formatted by
    /// UIManager.GetAttrValueTxt for that id cast to EPropertyType. An id of 5 uses the key "#{5}".
    /// </summary>
    void SetSuitAttr(UILabel vLabel, int nAttrId, int nAttrValue, ESuitAttrType eType) 
    {
        // A negative id means there is no attribute. The label is hidden and no height is added,
        // so the next tier is not pushed down. The Type_Power case is exempt so its summary line
        // can use -1.
        if (nAttrId < 0 && eType != ESuitAttrType.Type_Power) 
        {
            vLabel.gameObject.SetActive(false);
            return;
        }
        // Each visible line takes 25 units of height. The tier positions in SetNoPowerAttr depend
        // entirely on this count.
        SuiHeight += 25;

        switch (eType) 
        {
            case ESuitAttrType.Type_Actice:
            vLabel.text = "[10FF00FF]" + StrDictionary.GetClientDictionaryString("#{" + nAttrId + "}") + "+" + UIManager.GetAttrValueTxt(nAttrValue, (EPropertyType)nAttrId);
            break;
            case ESuitAttrType.Type_NoOpen:
            vLabel.text = "[c4c4c4ff]" + StrDictionary.GetClientDictionaryString("#{" + nAttrId + "}") + "+" + UIManager.GetAttrValueTxt(nAttrValue, (EPropertyType)nAttrId);
            break;
            // The id -1 selects the combat-power text: dictionary string 1662217 followed by the
            // raw value. Any other id is formatted like an ordinary attribute, with no color tag.
            case ESuitAttrType.Type_Power:
            if (nAttrId == -1) 
            {
                vLabel.text = StrDictionary.GetSimpleString(1662217) + nAttrValue;
            }
            else 
            {
                vLabel.text = StrDictionary.GetClientDictionaryString("#{" + nAttrId + "}") + "+" + UIManager.GetAttrValueTxt(nAttrValue, (EPropertyType)nAttrId);
            }
            break;
        }
    }
    /// <summary>
    /// The power-path version of SetSuitAttr. It also grows CutHeight, so SetPowerAttr can place
    /// each tier's separator. It colors lines through the two color fields and closes the summary
    /// lines with "[-]".
    /// </summary>
    void SetPowerSuitAttr(UILabel vLabel, int nAttrId, int nAttrValue, ESuitAttrType eType) 
    {
        // The guard lets both power types keep the -1 id used for the summary line. Only attribute
        // types with a negative id are hidden, and they add no height.
        if (nAttrId < 0 && eType != ESuitAttrType.Type_Power && eType != ESuitAttrType.Type_PowerNoOpen) 
        {
            vLabel.gameObject.SetActive(false);
            return;
        }
        // The label is switched on explicitly here, so a label hidden by an earlier fill shows
        // again.
        vLabel.gameObject.SetActive(true);
        SuiHeight += 25;
        // CutHeight grows with SuiHeight but was set to zero at the start of the tier. It ends up
        // as the height of this tier's lines only.
        CutHeight += 25;
        switch (eType) 
        {
            case ESuitAttrType.Type_Actice:
            vLabel.text = m_GreenColor + StrDictionary.GetClientDictionaryString("#{" + nAttrId + "}") + "+" + UIManager.GetAttrValueTxt(nAttrValue, (EPropertyType)nAttrId);
            break;
            case ESuitAttrType.Type_NoOpen:
            vLabel.text = m_GrayColor + StrDictionary.GetClientDictionaryString("#{" + nAttrId + "}") + "+" + UIManager.GetAttrValueTxt(nAttrValue, (EPropertyType)nAttrId);
            break;
            case ESuitAttrType.Type_Power:
            if (nAttrId == -1) 
            {
                // Combat-power summary for an unlocked tier: green tag, dictionary string 1662217,
                // then the truncated sum.
                vLabel.text = m_GreenColor + StrDictionary.GetSimpleString(1662217) + nAttrValue + "[-]";
            }
            else {
                vLabel.text = m_GreenColor + StrDictionary.GetClientDictionaryString("#{" + nAttrId + "}") + "+" + UIManager.GetAttrValueTxt(nAttrValue, (EPropertyType)nAttrId) + "[-]";
            }
            break;
            // Locked-tier version of the two power formats: the same text in gray, so a locked
            // tier still shows what it would add.
            case ESuitAttrType.Type_PowerNoOpen:
            if (nAttrId == -1) {
                vLabel.text = m_GrayColor + StrDictionary.GetSimpleString(1662217) + nAttrValue + "[-]";
            }
            else {
                vLabel.text = m_GrayColor + StrDictionary.GetClientDictionaryString("#{" + nAttrId + "}") + "+" + UIManager.GetAttrValueTxt(nAttrValue, (EPropertyType)nAttrId) + "[-]";
            }
            break;
        }
    }
}

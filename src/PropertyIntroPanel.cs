/*
 * Shows a tabbed list of attribute descriptions for either the local player or an inspected
 * player. Init takes both data sources, splits the property intro table into Type 0 and Type 1
 * lists, and calls InitTabBtns, which wires each left-grid child as a PropTypeBtn and fires a
 * click on the first. Each click highlights that tab, destroys the right grid's rows and clones
 * the row prefab once per entry of the matching list. Each row's name, value and description are
 * filled from the matching list entry. IsOtherPlayer picks the data source when rows are built, so
 * it must be set before Init or before a tab click.
 */
using UnityEngine;
using Shark;
using System.Collections.Generic;
using System.Text;

public class PropertyIntroPanel : ComponentBase
{
    /// <summary>
    /// Row template cloned into the right grid by TabBtnOnClick, once for each listed property.
    /// </summary>
    public GameObject m_prfbPropDetailItem;
    public UIGrid m_leftGrid;
    public UIGrid m_rightGrid;
    public UIScrollView m_rightScrollView;

    /// <summary>
    /// When true, row values come from OtherPlayerData instead of the local player's attribute
    /// data. It is read for every row, so changing it takes effect on the next tab click.
    /// </summary>
    public bool IsOtherPlayer = false;
    /// <summary>
    /// Both data references are taken again on each Init call, whatever IsOtherPlayer says.
    /// </summary>
    RoleAttrData m_roleAttrData;
    OtherPlayerData m_OtherRoleAttrData;

    /// <summary>
    /// Type 0 rows feed tab index 0, and Type 1 rows feed every other tab index.
    /// </summary>
    List<Tab_PropertyIntro> m_lstBaseProperty;
    List<Tab_PropertyIntro> m_lstAdvanceProperty;
    /// <summary>
    /// Init only scans the table while this is false. When it is true, Init reuses the lists it
    /// already built.
    /// </summary>
    bool m_bInited = false;

    public override void Awake()
    {
        SetAttributes();
    }

    /// <summary>
    /// Binds widgets by fixed position in the attribute list: 0 is the row prefab, 1 the left tab
    /// grid, 2 the right row grid, 3 the right scroll view. This order must match the prefab's
    /// list. CheckAndAddComp is run on the row template and on every current tab child.
    /// </summary>
    private void SetAttributes()
    {
        AttributeList attrList = GetAttrList();
        m_prfbPropDetailItem = attrList.m_lstGameObj[0];
        m_leftGrid = attrList.m_lstGameObj[1].GetComponent<UIGrid>();
        m_rightGrid = attrList.m_lstGameObj[2].GetComponent<UIGrid>();
        m_rightScrollView = attrList.m_lstGameObj[3].GetComponent<UIScrollView>();

        CheckAndAddComp<PropertyDetailInfo>(m_prfbPropDetailItem);

        for (int i = 0; i < m_leftGrid.transform.childCount; i++)
        {
            CheckAndAddComp<PropTypeBtn>(m_leftGrid.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Must run after Awake, because it uses the grids bound there. It ends by rebuilding the tabs,
    /// which also renders tab 0, so calling Init again redraws the panel from fresh data.
    /// </summary>
    public void Init()
    {
        m_roleAttrData = GameManager.gameManager.PlayerDataPool.AttrData;
        m_OtherRoleAttrData = GameManager.gameManager.OtherPlayerData;

        if (!m_bInited)
        {
            // Both lists are rebuilt together, so a table with no Type 1 rows leaves the other
            // tabs with an empty right grid.
            m_lstBaseProperty = GetPropertyListByType(0);
            m_lstAdvanceProperty = GetPropertyListByType(1);
        }

        InitTabBtns();
    }

    /// <summary>
    /// Scans the whole PropertyIntro table and keeps every row whose Type equals nType, in the
    /// order the table's dictionary enumerates them. If no row matches, it returns an empty list
    /// rather than null, so the click loops simply add no rows.
    /// </summary>
    List<Tab_PropertyIntro> GetPropertyListByType(int nType)
    {
        List<Tab_PropertyIntro> lstProperty = new List<Tab_PropertyIntro>();

        Dictionary<int, Tab_PropertyIntro>.Enumerator iter = DataInstance<Tab_PropertyIntro>.Instance.GetData().GetEnumerator();
        while(iter.MoveNext())
        {
            if(iter.Current.Value.Type == nType)
            {
                lstProperty.Add(iter.Current.Value);
            }
        }

        return lstProperty;
    }

    /// <summary>
    /// Index comes from child position, so a grid with three children gets indices 0, 1 and 2, and
    /// only index 0 shows the base list. The onClick handler is assigned rather than added, so
    /// repeated Init calls leave one handler per button.
    /// </summary>
    void InitTabBtns()
    {
        int nChildCount = m_leftGrid.transform.childCount;

        for (int i = 0; i < nChildCount; i++)
        {
            PropTypeBtn t = CheckAndAddComp<PropTypeBtn>(m_leftGrid.transform.GetChild(i).gameObject);
            UIEventListener.Get(t.rootObj).onClick = TabBtnOnClick;
            t.Index = i;

            // A click is fired on tab 0 so the panel opens showing the base properties. Its Index
            // is already set at this point, and later children are not read by the click, so their
            // indices can still be unset.
            if (i == 0)
            {
                TabBtnOnClick(t.rootObj);
            }
        }
    }

    /// <summary>
    /// The tab currently shown as selected. It is turned off before the next tab is turned on, so
    /// switching tabs leaves only the new one highlighted.
    /// </summary>
    PropTypeBtn m_currentSelectBtn;
    void TabBtnOnClick(GameObject vGo)
    {
        // The sound plays before the null check, so it also plays for the click that InitTabBtns
        // fires on opening.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
        if (vGo == null)
        {
            return;
        }

        if (m_currentSelectBtn != null)
        {
            m_currentSelectBtn.Selected = false;
        }

        // The clicked object is turned back into its PropTypeBtn, so the Index stored by
        // InitTabBtns decides which list is shown.
        m_currentSelectBtn = CheckAndAddComp<PropTypeBtn>(vGo);
        m_currentSelectBtn.Selected = true;

        // Old rows are destroyed first. Without this, each tab switch would add its rows after the
        // previous tab's rows.
        NGUITools.DestroyChildren(m_rightGrid.transform);

        if (m_currentSelectBtn.Index == 0)
        {
            for (int i = 0; i < m_lstBaseProperty.Count; i++)
            {
                // Each clone is activated explicitly, so the template's own active state does not
                // hide the new rows.
                GameObject obj = NGUITools.AddChild(m_rightGrid.gameObject, m_prfbPropDetailItem, true);
                obj.SetActive(true);
                PropertyDetailInfo tmp = CheckAndAddComp<PropertyDetailInfo>(obj);
                InitPropertyDetailInfo(tmp, m_lstBaseProperty[i]);
            }
        }
        else
        {
            for (int i = 0; i < m_lstAdvanceProperty.Count; i++)
            {
                GameObject obj = NGUITools.AddChild(m_rightGrid.gameObject, m_prfbPropDetailItem, true);
                obj.SetActive(true);
                PropertyDetailInfo tmp = CheckAndAddComp<PropertyDetailInfo>(obj);
                InitPropertyDetailInfo(tmp, m_lstAdvanceProperty[i]);
            }
        }

        // Runs once after all rows exist. The grid lays out the new children, and the scroll view
        // goes back to its starting position for the fresh content.
        m_rightGrid.Reposition();
        m_rightScrollView.ResetPosition();
    }

    /// <summary>
    /// The value text comes from the helper for the current data source, and that helper also sets
    /// the row's name label. The description is the table row's Intro text, so it is the same for
    /// both players.
    /// </summary>
    void InitPropertyDetailInfo(PropertyDetailInfo vDetailInfo, Tab_PropertyIntro vPropertyInfo)
    {
        string strValue = string.Empty;
        if (!IsOtherPlayer)
        {
            strValue = GetMainPlayerValueTxt(vDetailInfo, vPropertyInfo);
        }
        else
        {
            strValue = GetOtherPlayerValueTxt(vDetailInfo, vPropertyInfo);
        }

        vDetailInfo.m_valueLabel.text = strValue;
        vDetailInfo.m_descLabel.text = vPropertyInfo.Intro;
    }

    /// <summary>
    /// Casts the row's ID to EPropertyType, picks one value from the local player's attribute data
    /// and formats it with GetAttrValueTxt. The name label comes from the client string dictionary
    /// with key "#{id}", so an ID of 12 gives the key "#{12}". An ID with no case returns an empty
    /// string, and its row shows a blank value.
    /// </summary>
    string GetMainPlayerValueTxt(PropertyDetailInfo vDetailInfo,  Tab_PropertyIntro vPropertyInfo)
    {
        StringBuilder tmpSb = new StringBuilder();
        EPropertyType type = (EPropertyType) vPropertyInfo.ID;

        // Attack and MagicAttack pick their label inside the switch, so the generic label is
        // skipped for them here.
        if (EPropertyType.Attack != type && EPropertyType.MagicAttack != type)
        {
            tmpSb.Append("#{").Append((int)type).Append("}");
            vDetailInfo.m_nameLabel.text = StrDictionary.GetClientDictionaryString(tmpSb.ToString());
        }

        string strValue = string.Empty;
        switch (type)
        {
            case EPropertyType.HpMax:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.MaxHP, EPropertyType.HpMax, 0);
                break;
            case EPropertyType.Attack:
                // The role row is looked up from the local main player's RoleBaseID, even when
                // this panel is filled from the local attribute data pool.
                Tab_RoleBaseAttr tmpRoleBaseData = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(ObjManager.GetInstance().MainPlayer.BaseAttr.RoleBaseID);
                // Both branches show PMAttack, and only the label and format type differ.
                // AttackType 0 uses Attack, while any other value, or a missing role row, uses
                // MagicAttack.
                if (tmpRoleBaseData != null && tmpRoleBaseData.AttackType == 0)
                {
                    strValue = UIManager.GetAttrValueTxt(m_roleAttrData.PMAttack, EPropertyType.Attack, 0);

                    tmpSb.Remove(0, tmpSb.Length);
                    tmpSb.Append("#{").Append((int)type).Append("}");
                    vDetailInfo.m_nameLabel.text = StrDictionary.GetClientDictionaryString(tmpSb.ToString());
                }
                else
                {
                    strValue = UIManager.GetAttrValueTxt(m_roleAttrData.PMAttack, EPropertyType.MagicAttack, 0);

                    tmpSb.Remove(0, tmpSb.Length);
                    tmpSb.Append("#{").Append((int)EPropertyType.MagicAttack).Append("}");
                    vDetailInfo.m_nameLabel.text = StrDictionary.GetClientDictionaryString(tmpSb.ToString());
                }
                break;
            // A MagicAttack row also shows PMAttack and always uses the MagicAttack label,
            // whatever the role's AttackType.
            case EPropertyType.MagicAttack:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.PMAttack, EPropertyType.MagicAttack, 0);

                tmpSb.Remove(0, tmpSb.Length);
                tmpSb.Append("#{").Append((int)EPropertyType.MagicAttack).Append("}");
                vDetailInfo.m_nameLabel.text = StrDictionary.GetClientDictionaryString(tmpSb.ToString());
                break;
            case EPropertyType.Hit:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.Hit, EPropertyType.Hit, 0);
                break;
            case EPropertyType.Miss:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.Miss, EPropertyType.Miss, 0);
                break;
            case EPropertyType.Critical:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.Critical, EPropertyType.Critical, 0);
                break;
            case EPropertyType.Penetrate:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.Penetrate, EPropertyType.Penetrate, 0);
                break;
            case EPropertyType.Tenacity:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.Tenacity, EPropertyType.Tenacity, 0);
                break;
            case EPropertyType.CrittDamageIncrease:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.CritDamInc, type, 0);
                break;
            case EPropertyType.CrittDamageDecrease:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.CritDamDec, type, 0);
                break;
            case EPropertyType.WalkSpeed:
                // Move speed comes from the base attributes, is multiplied by 20 and is then cut
                // to a long, so 3.5 becomes 70 and 3.52 becomes 70 as well.
                strValue = UIManager.GetAttrValueTxt((long)(GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.MoveSpeed * 20f), type, 0);
                break;
            case EPropertyType.HpMaxPercent:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.HpMaxPercent, type, 0);
                break;
            case EPropertyType.PAttackPercent:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.PAttackPercent, type, 0);
                break;
            case EPropertyType.MAttackPercent:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.MAttackPercent, type, 0);
                break;
            case EPropertyType.DamageIncPercent:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.GetDamageIncPercent(), type, 0);
                break;
            case EPropertyType.PMAttack:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.PMAttack, type, 0);
                break;
            case EPropertyType.PMDefence:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.PMDefence, type, 0);
                break;
            case EPropertyType.PMAttackPercent:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.PMAttackPercent, type, 0);
                break;
            case EPropertyType.PMDefencePercent:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.PMDefencePercent, type, 0);
                break;            
            case EPropertyType.PvpDamageIncPercent:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.PVPDamageIncPercent, type, 0);
                break;
            case EPropertyType.PvpDamageDecPercent:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.PVPDamageDecPercent, type, 0);
                break;
            case EPropertyType.BattleHealing:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.NormalBattleHealing, type, 0); 
                break;
            case EPropertyType.PMDamageDecPercent:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.GetPMDamageDecPercent(), type, 0);
                break;
            case EPropertyType.MissIncPercent:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.MissIncPercent, type, 0);
                break;
            case EPropertyType.AttackSpeed:
                // The cast to long drops any fractional part before formatting.
                strValue = UIManager.GetAttrValueTxt((long)m_roleAttrData.AttackSpeed, type, 0);
                break;
            case EPropertyType.StarSoul:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.StarSoulAttack, type, 0); 
                break;
            case EPropertyType.MoneyDropPercent:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.MoneyDropPercent, type, 0);
                break;
            case EPropertyType.EquipDropPercent:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.EquipDropPercent, type, 0);
                break;
            case EPropertyType.ElemFireAttack:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.ElemAttack, type, 0);
                break;
            case EPropertyType.ElemFireDefence:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.ElemDefence, type, 0);
                break;
            case EPropertyType.HuiXinHitRate:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.HuiXinHitRate, type, 0);
                break;
            case EPropertyType.HXDamageIncPercent:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.HXDamageIncPercent, type, 0);
                break;
            case EPropertyType.FixedDamageInc:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.DamageDec, type, 0);
                break;
            case EPropertyType.FixedDamageDec:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.DamageInc, type, 0);
                break;
            case EPropertyType.ShanbiLv:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.ShanBiLv, type, 0);
                break;
            case EPropertyType.DamageIncPercent7:
                // For the local player, these two values come from getter methods. The inspected
                // player's matching values are stored fields.
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.GetDamageUpPercent(), type, 0);
                break;
            case EPropertyType.PMDamageDecPercent6:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.GetPMDamageDownPercent(), type, 0);
                break;
            case EPropertyType.BlockPercent:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.BlockPercent, type, 0);
                break;
            case EPropertyType.BlockIncPercent:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.BlockIncPercent, type, 0);
                break;
            case EPropertyType.BlockDecPercent:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.BlockDecPercent, type, 0);
                break;
            case EPropertyType.PenetrationPercent:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.PenetrationPercent, type, 0);
                break;
            case EPropertyType.SkillDamageDelPercent:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.SkillDamageDelPercent, type, 0);
                break;
            case EPropertyType.DeCritical:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.DeCritical, type, 0); ;
                break;
            case EPropertyType.AttackRecoverHp:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.AttackRecoverHp, type, 0);
                break;
            case EPropertyType.SkillDamageIncPercent:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.SkillDamageIncPercent, type, 0);
                break;
            case EPropertyType.NewXuanMingAttack:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.XuanMingAttack, type, 0);
                break;
            case EPropertyType.NewXuanMingDefence:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.XuanMingDefence, type, 0);
                break;
            case EPropertyType.NewChunYangAttack:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.ChunYangAttack, type, 0);
                break;
            case EPropertyType.NewChunYangDefence:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.ChunYangDefence, type, 0);
                break;
            case EPropertyType.NewWuJiAttack:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.WuJiAttack, type, 0);
                break;
            case EPropertyType.NewWuJiDefence:
                strValue = UIManager.GetAttrValueTxt(m_roleAttrData.WuJiDefence, type, 0);
                break;
        }

        return strValue;
    }

    /// <summary>
    /// Follows the same mapping over OtherPlayerData, with the same "#{id}" name rule. It has no
    /// case for HpMaxPercent, PAttackPercent, MAttackPercent, PMAttackPercent, PMDefencePercent,
    /// the two Pvp percents, MissIncPercent, StarSoul, MoneyDropPercent or EquipDropPercent. Those
    /// rows keep their name and description but show a blank value for an inspected player.
    /// </summary>
    string GetOtherPlayerValueTxt(PropertyDetailInfo vDetailInfo, Tab_PropertyIntro vPropertyInfo)
    {
        StringBuilder tmpSb = new StringBuilder();
        EPropertyType type = (EPropertyType)vPropertyInfo.ID;

        if (EPropertyType.Attack != type && EPropertyType.MagicAttack != type)
        {
            tmpSb.Append("#{").Append((int)type).Append("}");
            vDetailInfo.m_nameLabel.text = StrDictionary.GetClientDictionaryString(tmpSb.ToString());
        }

        string strValue = string.Empty;
        switch (type)
        {
            case EPropertyType.HpMax:
                strValue = UIManager.GetAttrValueTxt(m_OtherRoleAttrData.HpMax, EPropertyType.HpMax, 0);
                break;
            case EPropertyType.Attack:
                // The attack label choice reads the inspected player's role row, through the
                // occupation row of his school (MenPai / 10 * 10), as the details window does.
                Tab_OccupationBase tmpOccupationData = DataInstance<Tab_OccupationBase>.Instance.GetDataById(m_OtherRoleAttrData.MenPai / 10 * 10);
                // Integer division drops the last digit, so MenPai 23 gives occupation id 20. If
                // the occupation row is missing, the role row is taken as null, and the Attack row
                // then uses the MagicAttack label and format.
                Tab_RoleBaseAttr tmpRoleBaseData = tmpOccupationData == null ? null : DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(tmpOccupationData.RoleBaseId);
                if (tmpRoleBaseData != null && tmpRoleBaseData.AttackType == 0)
                {
                    strValue = UIManager.GetAttrValueTxt(m_OtherRoleAttrData.PMAttack, EPropertyType.Attack, 0);

                    tmpSb.Remove(0, tmpSb.Length);
                    tmpSb.Append("#{").Append((int)type).Append("}");
                    vDetailInfo.m_nameLabel.text = StrDictionary.GetClientDictionaryString(tmpSb.ToString());
                }
                else
                {
                    strValue = UIManager.GetAttrValueTxt(m_OtherRoleAttrData.PMAttack, EPropertyType.MagicAttack, 0);
                    tmpSb.Remove(0, tmpSb.Length);
                    tmpSb.Append("#{").Append((int)EPropertyType.MagicAttack).Append("}");
                    vDetailInfo.m_nameLabel.text = StrDictionary.GetClientDictionaryString(tmpSb.ToString());
                }
                break;
            case EPropertyType.MagicAttack:
                strValue = UIManager.GetAttrValueTxt(m_OtherRoleAttrData.PMAttack, EPropertyType.MagicAttack, 0);

                tmpSb.Remove(0, tmpSb.Length);
                tmpSb.Append("#{").Append((int)EPropertyType.MagicAttack).Append("}");
                vDetailInfo.m_nameLabel.text = StrDictionary.GetClientDictionaryString(tmpSb.ToString());
                break;
            case EPropertyType.Hit:
                strValue = UIManager.GetAttrValueTxt(m_OtherRoleAttrData.Hit, EPropertyType.Hit, 0);
                break;
            case EPropertyType.Miss:
                strValue = UIManager.GetAttrValueTxt(m_OtherRoleAttrData.Miss, EPropertyType.Miss, 0);
                break;
            case EPropertyType.Critical:
                strValue = UIManager.GetAttrValueTxt(m_OtherRoleAttrData.Critical, EPropertyType.Critical, 0);
                break;
            case EPropertyType.Penetrate:
                strValue = UIManager.GetAttrValueTxt(m_OtherRoleAttrData.Penetrate, EPropertyType.Penetrate, 0);
                break;
            case EPropertyType.Tenacity:
                strValue = UIManager.GetAttrValueTxt(m_OtherRoleAttrData.Tenacity, EPropertyType.Tenacity, 0);
                break;
            case EPropertyType.CrittDamageIncrease:
                strValue = UIManager.GetAttrValueTxt(m_OtherRoleAttrData.CritDamInc, type, 0);
                break;
            case EPropertyType.BattleHealing:
                strValue = UIManager.GetAttrValueTxt(m_OtherRoleAttrData.NormalBattleHealing, type, 0);
                break;
            case EPropertyType.CrittDamageDecrease:
                strValue = UIManager.GetAttrValueTxt(m_OtherRoleAttrData.CritDamDec, type, 0);
                break;
            case EPropertyType.WalkSpeed:
                // Uses the same times-20 scaling and cut to long as the local player's move speed,
                // so both panels show speed on one scale.
                strValue = UIManager.GetAttrValueTxt((long)(m_OtherRoleAttrData.MoveSpeed * 20f), type, 0);
                break;
            case EPropertyType.DamageIncPercent:
                // DamageIncPercent and PMDamageDecPercent are getter methods on OtherPlayerData,
                // as they are on the local data.
                strValue = UIManager.GetAttrValueTxt(m_OtherRoleAttrData.GetDamageIncPercent(), type, 0);
                break;
            case EPropertyType.PMAttack:
                strValue = UIManager.GetAttrValueTxt(m_OtherRoleAttrData.PMAttack, type, 0);
                break;
            case EPropertyType.PMDefence:
                strValue = UIManager.GetAttrValueTxt(m_OtherRoleAttrData.PMDefence, type, 0);
                break;
            case EPropertyType.PMDamageDecPercent:
                strValue = UIManager.GetAttrValueTxt(m_OtherRoleAttrData.GetPMDamageDecPercent(), type, 0);
                break;
            case EPropertyType.AttackSpeed:
                strValue = UIManager.GetAttrValueTxt((long)m_OtherRoleAttrData.AttackSpeed, type, 0);
                break;
            case EPropertyType.ElemFireAttack:
                strValue = UIManager.GetAttrValueTxt(m_OtherRoleAttrData.ElemAttack, type, 0);
                break;
            case EPropertyType.ElemFireDefence:
                strValue = UIManager.GetAttrValueTxt(m_OtherRoleAttrData.ElemDefence, type, 0);
                break;
            case EPropertyType.HuiXinHitRate:
                strValue = UIManager.GetAttrValueTxt(m_OtherRoleAttrData.HuiXinHitRate, type, 0);
                break;
            case EPropertyType.HXDamageIncPercent:
                strValue = UIManager.GetAttrValueTxt(m_OtherRoleAttrData.HXDamageIncPercent, type, 0);
                break;
            case EPropertyType.FixedDamageInc:
                strValue = UIManager.GetAttrValueTxt(m_OtherRoleAttrData.DamageDec, type, 0);
                break;
            case EPropertyType.FixedDamageDec:
                strValue = UIManager.GetAttrValueTxt(m_OtherRoleAttrData.DamageInc, type, 0);
                break;
            case EPropertyType.ShanbiLv:
                strValue = UIManager.GetAttrValueTxt(m_OtherRoleAttrData.ShanBiLv, type, 0);
                break;
            case EPropertyType.DamageIncPercent7:
                // For an inspected player, these values are stored fields on OtherPlayerData
                // rather than getters.
                strValue = UIManager.GetAttrValueTxt(m_OtherRoleAttrData.DamageIncPercent7, type, 0);
                break;
            case EPropertyType.PMDamageDecPercent6:
                strValue = UIManager.GetAttrValueTxt(m_OtherRoleAttrData.PMDamageDecPercent6, type, 0);
                break;
            case EPropertyType.BlockPercent:
                strValue = UIManager.GetAttrValueTxt(m_OtherRoleAttrData.BlockPercent, type, 0);
                break;
            case EPropertyType.BlockIncPercent:
                strValue = UIManager.GetAttrValueTxt(m_OtherRoleAttrData.BlockIncPerent, type, 0);
                break;
            case EPropertyType.BlockDecPercent:
                strValue = UIManager.GetAttrValueTxt(m_OtherRoleAttrData.BlockDecPercent, type, 0);
                break;
            case EPropertyType.PenetrationPercent:
                strValue = UIManager.GetAttrValueTxt(m_OtherRoleAttrData.PenetrationPercent, type, 0);
                break;
            case EPropertyType.SkillDamageDelPercent:
                strValue = UIManager.GetAttrValueTxt(m_OtherRoleAttrData.SkillDamageDelPercent, type, 0);
                break;
            case EPropertyType.DeCritical:
                strValue = UIManager.GetAttrValueTxt(m_OtherRoleAttrData.DeCritical, type, 0); ;
                break;
            case EPropertyType.AttackRecoverHp:
                strValue = UIManager.GetAttrValueTxt(m_OtherRoleAttrData.AttackRecoverHp, type, 0);
                break;
            case EPropertyType.SkillDamageIncPercent:
                strValue = UIManager.GetAttrValueTxt(m_OtherRoleAttrData.SkillDamageIncPercent, type, 0);
                break;
            case EPropertyType.NewXuanMingAttack:
                strValue = UIManager.GetAttrValueTxt(m_OtherRoleAttrData.XuanMingAttack, type, 0);
                break;
            case EPropertyType.NewXuanMingDefence:
                strValue = UIManager.GetAttrValueTxt(m_OtherRoleAttrData.XuanMingDefence, type, 0);
                break;
            case EPropertyType.NewChunYangAttack:
                strValue = UIManager.GetAttrValueTxt(m_OtherRoleAttrData.ChunYangAttack, type, 0);
                break;
            case EPropertyType.NewChunYangDefence:
                strValue = UIManager.GetAttrValueTxt(m_OtherRoleAttrData.ChunYangDefence, type, 0);
                break;
            case EPropertyType.NewWuJiAttack:
                strValue = UIManager.GetAttrValueTxt(m_OtherRoleAttrData.WuJiAttack, type, 0);
                break;
            case EPropertyType.NewWuJiDefence:
                strValue = UIManager.GetAttrValueTxt(m_OtherRoleAttrData.WuJiDefence, type, 0);
                break;
        }

        return strValue;
    }
}

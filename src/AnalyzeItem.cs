/*
 * Shows one analysis row for an AnalyzeLogic object and opens the screen that raises that stat.
 * Awake reads the row's widgets from the AttributeList by fixed index and hooks the single button,
 * so it must run before InitItem or any click. InitItem copies name, icon, current power and rate
 * from the logic and toggles the recommended value and the full-level marker. The click plays a
 * sound and picks screens by the logic's runtime type; until InitItem runs the logic is null, so
 * no type check matches and only the sound plays.
 */
using UnityEngine;

public class AnalyzeItem : ComponentBase
{
    UISprite m_ItemIcon;
    UILabel m_ItemName;
    UILabel m_CurCombatPower;
    UILabel m_CurRate;
    GameObject m_RecommendObj;
    UILabel m_RecommendCombatPower;
    GameObject m_BeStrongBtn;
    GameObject m_FullLevel;
    AnalyzeLogic m_AnalyzeLogic;

    public AnalyzeLogic AnalyzeLogic
    {
        get { return m_AnalyzeLogic; }
    }

    public override void Awake()
    {
        InitInspector();
    }

    void InitInspector()
    {
        // The slots are positional: list entries 0 to 7 must be icon, name, power label, rate
        // label, recommend group, recommend label, button object and full-level marker, and button
        // 0 must be the strengthen button.
        var item = this.rootObj.GetComponent<AttributeList>();
        var list = item.m_lstGameObj;
        m_ItemIcon = list[0].GetComponent<UISprite>();
        m_ItemName = list[1].GetComponent<UILabel>();
        m_CurCombatPower = list[2].GetComponent<UILabel>();
        m_CurRate = list[3].GetComponent<UILabel>();
        m_RecommendObj = list[4];
        m_RecommendCombatPower = list[5].GetComponent<UILabel>();
        m_BeStrongBtn = list[6];
        m_FullLevel = list[7];
        item.m_lstUIButton[0].onClick.Add(new EventDelegate(BeStrongBtnOnClick));
    }

    public void InitItem(AnalyzeLogic vAnalyzeLogice)
    {
        m_AnalyzeLogic = vAnalyzeLogice;
        m_CurRate.text = m_AnalyzeLogic.GetCurRate();
        m_ItemIcon.spriteName = m_AnalyzeLogic.Icon;
        m_ItemName.text = m_AnalyzeLogic.Name;
        m_CurCombatPower.text = m_AnalyzeLogic.GetCombatPower().ToString();

        // The recommended power is shown only when strengthen data exists and its Recommend is not
        // -1; for example 5000 shows "5000", while -1 or missing data hides the whole group.
        if (m_AnalyzeLogic.CurStrengthenBaseData != null &&

            (m_AnalyzeLogic.CurStrengthenBaseData.Recommend != -1))
        {
            m_RecommendObj.SetActive(true);
            m_RecommendCombatPower.text = m_AnalyzeLogic.CurStrengthenBaseData.Recommend.ToString();
        }
        else
        {
            m_RecommendObj.SetActive(false);
        }
        // The strengthen button and the full-level marker are always set opposite, so exactly one
        // of them is visible.
        if (m_AnalyzeLogic.IsFull)
        {
            m_BeStrongBtn.SetActive(false);
            m_FullLevel.SetActive(true);
        }
        else
        {
            m_BeStrongBtn.SetActive(true);
            m_FullLevel.SetActive(false);
        }
    }

    public void BeStrongBtnOnClick()
    {       
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        // Each type test is a separate if rather than an else-if, so a logic object that is an
        // instance of several of these types opens every matching screen.
        if (m_AnalyzeLogic is AnalyzeLogicEquip)
        {
            UIManager.ShowUI((int)UIConfig.UIID.UI_Equip_Select, null);
        }
    

        if (m_AnalyzeLogic is AnalyzeLogicSortcs)
        {
            // The callback caches a function code with UIManager once the screen is shown; the
            // same main screen is opened below with other codes.
            UIManager.ShowUI((int)UIConfig.UIID.UI_Equip_MainInterface, (p, v) =>
            {
                UIManager.AddCacheUIInfo((int)EquipFunc.God);
            });
        }

        if (m_AnalyzeLogic is AnalyzeLogicXiLian)
        {
            UIManager.ShowUI((int)UIConfig.UIID.UI_Equip_MainInterface, (p, v) =>
            {
                UIManager.AddCacheUIInfo((int)EquipFunc.XiLian);
            });
        }
        if (m_AnalyzeLogic is AnalyzeLogicQiangHua)
        {
            UIManager.ShowUI((int)UIConfig.UIID.UI_Equip_MainInterface, (p,v) =>
            {
                UIManager.AddCacheUIInfo((int)EquipFunc.QiangHua);
            });
        }
        if (m_AnalyzeLogic is AnalyzeLogicTitle)
        {
            // Closing first means the title screen goes through a close and a show even when it is
            // already open.
            UIManager.CloseUI((int)UIConfig.UIID.UI_Dress_Activity);
            UIManager.ShowUI((int)UIConfig.UIID.UI_Dress_Activity);
        }
        if (m_AnalyzeLogic is AnalyzeLogicChiBang)
        {
            UIManager.ShowUI((int)UIID.UI_Wings);
        }

        if (m_AnalyzeLogic is AnalyzeLogicSuiCong)
        {
            UIManager.ShowUI((int)UIID.UI_Escort);
        }

        if (m_AnalyzeLogic is AnalyzeLogicZuoJi)
        {
            UIManager.ShowUI((int)UIID.UI_MountHome);
        }

        if (m_AnalyzeLogic is AnalyzeLogicShenBing ||
            m_AnalyzeLogic is AnalyzeLogicBaoJiSB)
        {
            // Both god-weapon types open the same screen with the BaoJiSB code.
            UIManager.ShowUI((int)UIID.UI_God, (p, v) =>
            {
                UIManager.AddCacheUIInfo((int)EquipFunc.BaoJiSB);
            });
        }

        if (m_AnalyzeLogic is AnalyzeLogicBaoShi)
        {
            // Bit 201 of the player's function-open flags picks the screen: clear opens the
            // equipment main screen, set opens the god-equipment screen, and both cache the BaoShi
            // code.
            if (!Shark.BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, 201))
            {
                UIManager.ShowUI((int)UIConfig.UIID.UI_Equip_MainInterface, (p, v) =>
                {
                    UIManager.AddCacheUIInfo((int)EquipFunc.BaoShi);
                });
            }
            else
            {
                UIManager.ShowUI((int)UIConfig.UIID.UI_GodEquip, (p, v) =>
                {
                    UIManager.AddCacheUIInfo((int)EquipFunc.BaoShi);
                });
            }
        }


        if (m_AnalyzeLogic is AnalyzeLogicShenWen)
        {
            UIManager.ShowUI((int)UIConfig.UIID.UI_Talisman);
        }
        if (m_AnalyzeLogic is AnalyzeLogicShenQi0 ||
            m_AnalyzeLogic is AnalyzeLogicShenQi1 ||
            m_AnalyzeLogic is AnalyzeLogicShenQi2)
        {
            UIManager.ShowUI((int)UIID.UI_Artifact);
        }

        if (m_AnalyzeLogic is AnalyzeLogicSkill)
        {
           UIManager.ShowUI((int)UIID.UI_Skill, (p, v) => UIManager.AddCacheUIInfo((int) SkillOpenReason.Normal));
        }

        if (m_AnalyzeLogic is AnalyzeLogicCommonShenQi)
        {
            UIManager.ShowUI((int)UIConfig.UIID.UI_Artifact);
        }
    }

    public override void Dispose()
    {
        m_ItemIcon = null;
        m_ItemName = null;
        m_CurCombatPower = null;
        m_CurRate = null;
        m_RecommendObj = null;
        m_RecommendCombatPower = null;
        m_BeStrongBtn = null;
        m_FullLevel = null;
    }


}

/*
 * Drives one selectable entry in a grid built from table rows: it shows the row's icon, level and
 * max level, an "Add" marker when an upgrade is affordable, and the connector lines leading out of
 * it. Awake caches the widgets, and InitItem must then bind a row, because UpdateZhuanJing,
 * UpdateAdd, UpdateLine and the click handler read that row. Level, points and lock checks come
 * from the player's XingHun data. Selection and tip changes go out through CEventManager events.
 */
using System.Collections.Generic;
using UnityEngine;
using ixlavo.hotfix;

public class ZhuanJingItem : ComponentBase
{
    private UISprite m_BgIcon = null;
    private GrayUISprite m_Icon = null;
    private UISprite m_Select = null;
    private UILabel m_Limit = null;
    private GameObject m_LineRoot = null;

    private Shark.Tab_XingHunZhuanJingBase m_Data = null;
    private GameObject m_Add;

    public int ID
    {
        // Returns -1 until InitItem has bound a row.
        get { return m_Data != null ? m_Data.ID : -1; }
    }

    public override void Awake()
    {
        InitInspector();
    }

    public override void Dispose()
    {
        // Needs m_BgIcon, so Awake must have run. m_Data and m_Add are not cleared here.
        Utils.RemoveButtonOnClickEnvent(m_BgIcon.transform.GetComponent<UIButton>());
        m_BgIcon = null;
        m_Icon = null;
        m_Select = null;
        m_Limit = null;
        m_LineRoot = null;
    }

    private void InitInspector()
    {
        // The guard stops the widgets from being read twice. Slots are taken by index (sprites 0
        // and 1, label 0, objects 0 and 1), so the AttributeList order on the prefab must match.
        if (m_BgIcon != null)
            return;
        AttributeList attrList = rootTransform.GetComponent<AttributeList>();
        m_BgIcon = attrList.m_lstSprite[0];
        m_Icon = attrList.m_lstGameObj[0].GetComponent<GrayUISprite>();
        m_Select = attrList.m_lstSprite[1];
        m_Limit = attrList.m_lstLabel[0];
        m_LineRoot = attrList.m_lstGameObj[1];
    }

    public void InitItem(Shark.Tab_XingHunZhuanJingBase vData)
    {
        m_Data = vData;
        UIButton butt = m_BgIcon.transform.GetComponent<UIButton>();
        // Removing before registering means calling InitItem again on a reused item still leaves
        // exactly one click handler.
        Utils.RemoveButtonOnClickEnvent(butt);
        Utils.RegistButtonOnClickEnvent(butt, ItemBtnOnClick);
        // Throws if the background has no child named "Add", because .gameObject is read without a
        // null check.
        m_Add = m_BgIcon.transform.Find("Add").gameObject;
        m_Icon.spriteName = m_Data.Icon;
        m_Select.gameObject.SetActive(false);
        // SkillType 0 picks one sprite pair, and any other value picks the other.
        if(m_Data.SkillType == 0)
        {
            m_BgIcon.spriteName = "StarSoul_21";
            m_Select.spriteName = "StarSoul_32";
        }
        else
        {
            m_BgIcon.spriteName = "StarSoul_22";
            m_Select.spriteName = "StarSoul_33";
        }
        UpdateZhuanJing();
        UpdateAdd();
    }

    public void UpdateZhuanJing()
    {
        if (m_Data != null)
        {
            int Level = 0;
            Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDZhuanJingUnitData zhuanJingUnitData = GameManager.gameManager.PlayerDataPool.XingHunData.GetZhuanJingUnit(m_Data.ID);
            // With no unit data the level counts as 0 and the icon is grayed, so MaxLevel 5 shows
            // "0/5".
            if (zhuanJingUnitData == null)
            {
                Level = 0;
                m_Icon.SetGray();
            }
            else
            {
                Level = zhuanJingUnitData.Level;
                m_Icon.ClearGray();
            }
            m_Limit.text = Level + "/" + m_Data.MaxLevel;
            UpdateLine();
        }
    }

    public void UpdateAdd()
    {
        if (m_Data != null && m_Add != null)
        {
            int zhuanJing = GameManager.gameManager.PlayerDataPool.XingHunData.GetZhuanJingLvl(m_Data.ID);
            int zhuanJingTotalLevel = GameManager.gameManager.PlayerDataPool.XingHunData.GetTotalZhuanJingLevel();
            Shark.Tab_XingHunZhuanJingLevelUp LevelUpData = Shark.DataInstance<Shark.Tab_XingHunZhuanJingLevelUp>.Instance.GetDataById(zhuanJingTotalLevel);
            bool isCanAdd = XingHunData.CheckLastSkillLimit(m_Data);
            // The marker shows only if the previous-skill limit passes, the level is below max,
            // and a level-up row exists for the current total level. For example, a total level of
            // 3 looks up row 3; with a cost of 10 and 8 points, the marker stays hidden.
            if (isCanAdd && zhuanJing < m_Data.MaxLevel && LevelUpData != null)
            {
                if (LevelUpData.MoneyCost <= GameManager.gameManager.PlayerDataPool.XingHunData.ZhuanJingPoint)
                {
                    m_Add.SetActive(true);
                }
                else
                {
                    m_Add.SetActive(false);
                }
            }
            else
            {
                m_Add.SetActive(false);
            }

        }
        // Fires even when nothing is bound, so listeners can recount the tip after every call.
        CEventManager.Instance.FireEvent(EEventType.XingHunSkillPanelNew_ZhuanJingAddTip);
    }

    public void PlayerEffect()
    {
        // Needs a bound row; m_Data is not null-checked here.
        if(m_Data.SkillType == 1 || m_Data.Position == 1)
        {
            EffectManager.Instance.CreateEffect("UIEffect/BG_UI_yaoshoujinengshengji_01", m_Icon.gameObject, 0, "BG_UI_yaoshoujinengshengji_01",  1000, null);
        }
        else
        {
            EffectManager.Instance.CreateEffect("UIEffect/BG_UI_yaoshoujinengshengji_02", m_Icon.gameObject, 0, "BG_UI_yaoshoujinengshengji_02",  1000, null);
        }
    }

    private void UpdateLine()
    {
        if (m_LineRoot == null)
            return;
        // Goes through every table row that is shared (MenPai 0 or less) or matches the player's
        // MenPai. Each unlock id equal to this item's Position takes the next line child, in
        // enumeration order, and switches it on per CheckNextSkillLimit. Matches beyond the child
        // count are skipped.
        if (m_LineRoot.transform.childCount > 0)
        {
            int roleMenPai = GameManager.gameManager.PlayerDataPool.AttrData.MenPai;
            int lineIndex = 0;
            Dictionary<int, Shark.Tab_XingHunZhuanJingBase>.Enumerator enumerator =
                Shark.DataInstance<Shark.Tab_XingHunZhuanJingBase>.Instance.GetData().GetEnumerator();
            while (enumerator.MoveNext())
            {
                if (enumerator.Current.Value.MenPai > 0
                    && enumerator.Current.Value.MenPai != roleMenPai)
                    continue;
                for (int index = 0; index < enumerator.Current.Value.UnLockIdList.Count; ++index)
                {
                    int unlockId = enumerator.Current.Value.UnLockIdList[index];
                    if (unlockId >= 0
                        && lineIndex < m_LineRoot.transform.childCount
                        && unlockId == m_Data.Position)
                    {
                        Transform parent = m_LineRoot.transform.GetChild(lineIndex);
                        bool isOn = XingHunData.CheckNextSkillLimit(m_Data.Position, enumerator.Current.Key);
                        parent.GetChild(0).gameObject.SetActive(isOn);
                        lineIndex++;
                    }
                }
            }
            // Disposed by hand because a while loop is used instead of foreach.
            enumerator.Dispose();
        }
    }

    public void SetSelect(bool bIsSelect)
    {
        m_Select.gameObject.SetActive(bIsSelect);
    }

    public void ItemBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        // The sound plays before this check, so an unbound item still gives click feedback.
        if (m_Data == null)
            return;
        // Fired before SetSelect(true), so any handler that clears selections runs before this
        // item marks itself selected.
        CEventManager.Instance.FireEvent(EEventType.XingHunSkillPanelNew_UnSelect);
	    SetSelect(true);
        CEventManager.Instance.FireEvent<Shark.Tab_XingHunZhuanJingBase>(EEventType.XingHunSkillPanelNew_ZhuanJingSelect, m_Data);
    }
}

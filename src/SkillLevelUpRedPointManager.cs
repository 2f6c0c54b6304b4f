/*
 * Works out whether any ShenTong (or ordinary skill) upgrade can be afforded right now, to drive
 * red-dot notifications. OnItemChange calls InitSkillRedPoint, which rebuilds shenTongRetPointList
 * from PlayerDataPool.MenPaiSkills and reports whether any entry is true. Each ShenTong check
 * looks at three consecutive skill ids. Each of those compares the backpack book count and the
 * role level against the Tab_SkillLevel row for the skill's current level. A parallel path,
 * GetSkillItemListRedPoint, fills skillRetPointList by checking money, role level and the
 * function-open flag. Both lists are exposed through public properties and are cleared and
 * refilled on every rebuild.
 */
using System.Collections.Generic;
using Games.Item;
using Shark;
using UnityEngine;

public class SkillLevelUpRedPointManager
{
    #region 神通有红点的图标列表

    private List<bool> skillRetPointList = new List<bool>();

    public List<bool> SkillRetPointList
    {
        get { return skillRetPointList; }
        set { skillRetPointList = value; }
    }

    private List<bool> shenTongRetPointList = new List<bool>();

    public List<bool> ShenTOngRetPointList
    {
        get { return shenTongRetPointList; }
        set { shenTongRetPointList = value; }
    }

    #endregion

    public void OnItemChange()
    {
        // The list is rebuilt before either event fires, so both events carry the same fresh
        // result.
        var hasRedPoint = InitSkillRedPoint();
        //发刷新角色力量值红点的 界面消息 hasRedPoint
        CEventManager.Instance.FireEvent(EEventType.eRedPoint_ShowNotification_CharacterPower, hasRedPoint);
        CEventManager.Instance.FireEvent(EEventType.Character_BottomMenu_Panel_Button_StarSkyMenu_Topbutton_Notification_ChangeVisible, hasRedPoint);
    }

    #region 获得技能，神通列表的技能红点

    public bool InitSkillRedPoint()
    {
        var retPoint = false;
        GetShenTongItemListRedPoint();
        // True as soon as any slot qualifies. An empty list, for example when the occupation row
        // is missing, yields false.
        for (var i = 0; i < shenTongRetPointList.Count; i++)
        {
            if (shenTongRetPointList[i])
            {
                retPoint = true;
                break;
            }
        }

        return retPoint;
    }

    public void GetSkillItemListRedPoint()
    {
        // If there is no occupation row the list is left as it was, so it keeps its previous
        // contents.
        if (DataInstance<Tab_OccupationBase>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.AttrData.MenPai) !=
            null)
        {
            if (skillRetPointList.Count != 0)
                skillRetPointList.Clear();
            // Slots holding -1 are skipped, so list positions do not line up with MenPaiSkills
            // indices.
            for (var i = 0; i < GameManager.gameManager.PlayerDataPool.MenPaiSkills.Count; i++)
            {
                if (GameManager.gameManager.PlayerDataPool.MenPaiSkills[i] != -1)
                {
                    skillRetPointList.Add(
                        SkillIconHaveRedPoint(GameManager.gameManager.PlayerDataPool.MenPaiSkills[i]));
                }
            }
        }
    }

    public void GetShenTongItemListRedPoint()
    {
        if (DataInstance<Tab_OccupationBase>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.AttrData.MenPai) !=
            null)
        {
            if (shenTongRetPointList.Count != 0)
                shenTongRetPointList.Clear();
            // The loop skips the first and last MenPaiSkills slots. For example, Count 5 visits
            // indices 1, 2 and 3.
            for (var i = 1; i < GameManager.gameManager.PlayerDataPool.MenPaiSkills.Count - 1; i++)
            {
                if (GameManager.gameManager.PlayerDataPool.MenPaiSkills[i] != -1)
                {
                    shenTongRetPointList.Add(
                        ShenTongPanelHaveRedPoint(GameManager.gameManager.PlayerDataPool.MenPaiSkills[i]));
                }
            }
        }
    }


    #endregion

    #region 判断图标是否有红点

    //普通技能红点
    public bool SkillIconHaveRedPoint(int skillId)
    {
        return SkillBtnHaveRedPoint(skillId) && SkillFunOpen(skillId);
    }

    //神通升级红点
    public bool ShenTongPanelHaveRedPoint(int skillId)
    {
        return ShenTongBtnHaveRedPoint(skillId);
    }

    //判断神通和被动技能是否开放
    private bool SkillFunOpen(int skillId)
    {
        var retBool = true;
        //普通技能、神通、被动技能 生活技能：478 
        var skillType = (skillId%1000)/100;
        if (skillType == 2)
            retBool = GameManager.gameManager.PlayerDataPool.FunctionOpen.GetBitFlag((int) FunctionOpenType.ShenTong);
        else if (skillType == 3)
            retBool = GameManager.gameManager.PlayerDataPool.FunctionOpen.GetBitFlag((int) FunctionOpenType.ChangeShenTong);
        else if (skillType == 4)
            retBool = GameManager.gameManager.PlayerDataPool.FunctionOpen.GetBitFlag((int) FunctionOpenType.PassiveSkill);
        else if (skillType == 5)
            retBool = GameManager.gameManager.PlayerDataPool.FunctionOpen.GetBitFlag((int) FunctionOpenType.StartSky);

        return retBool;
    }

    //神通红点
    public bool ShenTongBtnHaveRedPoint(int skillId)
    {
        var redPoint = false;
        for (var i = 0; i < 3; i++)
        {
            // The last digit is replaced by 1, 2 and 3. For example, 20347 checks 20341, 20342 and
            // 20343; || stops calling once one of them is true.
            var id = skillId/10*10 + i + 1;
            redPoint = redPoint || ShenTongIconHaveRedPoint(id);
        }
        return redPoint;
    }

    //图标神通升级红点
    public bool ShenTongIconHaveRedPoint(int skillDataID)
    {
        var redPoint = false;
        var lev = GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level;
        var isEnoughBook = false;
        var isLimit = false;
        var skillEx = DataInstance<Tab_SkillEx>.Instance.GetDataById(skillDataID);
        if (skillEx == null)
        {
            return false;
        }
        var skillLevel = GetSkillLevel(skillDataID);

        // The row id is TheurgyUpID plus the current level, with level 0 when the skill is not
        // owned.
        var levelInfo = DataInstance<Tab_SkillLevel>.Instance.GetDataById(skillEx.TheurgyUpID + skillLevel);

        if (levelInfo == null)
        {
            return false;
        }
        var havenum = GetBookNum(levelInfo.ItemID);

        // A NextLevel of -1 marks the top level, which never shows a red point.
        if (levelInfo.NextLevel != -1)
        {
            if (havenum >= levelInfo.PayItem)
                isEnoughBook = true;
            if (lev >= levelInfo.LevelLimit)
                isLimit = true;
        }
        if (isEnoughBook && isLimit)
        {
            redPoint = true;
        }
        return redPoint;
    }

    //计算角色背包里面有没有这本秘笈
    private int GetBookNum(int needItemID)
    {
        // Counts from every grid holding the item are summed, so stacks split across slots add up.
        var haveGrid = GameManager.gameManager.PlayerDataPool.BackPack.GetList();

        var count = 0;
        for (var i = 0; i < haveGrid.Count; i++)
        {
            if (haveGrid[i].ItemId == needItemID)
            {
                count += haveGrid[i].ItemCount;
            }
        }

        return count;
    }

    //图标技能升级红点
    public bool SkillBtnHaveRedPoint(int skillId)
    {
        var retPoint = false;

        var skillEx = DataInstance<Tab_SkillEx>.Instance.GetDataById(skillId);
        var skillBaseInfo = DataInstance<Tab_SkillBase>.Instance.GetDataById(skillEx.BaseId);

        // The level is looked up under the id with its last two digits zeroed. For example, 12345
        // is looked up as 12300.
        var skillLevel = GetSkillLevel((skillId/100)*100);
        var levelInfo = DataInstance<Tab_SkillLevel>.Instance.GetDataById(skillBaseInfo.LevelUpID + skillLevel);
        var roleLevel = GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level;

        // The dot needs both enough currency of the row's type and a role level at or above
        // LevelLimit.
        if (levelInfo != null && levelInfo.NextLevel != -1)
        {
            //判断金钱是否足够
            if (GetMoney(levelInfo.GoldType) >= levelInfo.PayGold)
            {
                //判断等级是否可以带材料升级了
                if (roleLevel >= levelInfo.LevelLimit)
                {
                    retPoint = true;
                }
            }
        }
        return retPoint;
    }

    //获得一个技能的等阶
    private int GetSkillLevel(int skillid)
    {
        var iSkillLevel = 0;
        // The first entry with a non-negative matching id wins. A skill that is not found gives
        // level 0.
        for (var i = 0; i < GameManager.gameManager.PlayerDataPool.OwnSkillInfo.Length; i++)
        {
            if (GameManager.gameManager.PlayerDataPool.OwnSkillInfo[i].SkillId >= 0 &&
                GameManager.gameManager.PlayerDataPool.OwnSkillInfo[i].SkillId == skillid)
            {
                iSkillLevel = GameManager.gameManager.PlayerDataPool.OwnSkillInfo[i].SkillLevel;
                break;
            }
        }
        return iSkillLevel;
    }

    //获取玩家金钱
    private long GetMoney(int goldType)
    {
        long haveMoney = 0;
        // goldType 0, 1 and 2 select three balances. Any other type reads 0, so any positive
        // PayGold fails.
        if (goldType == 0)
        {
            haveMoney = GameManager.gameManager.PlayerDataPool.m_Money.GetMoney_Money();
        }
        else if (goldType == 1)
        {
            haveMoney = GameManager.gameManager.PlayerDataPool.m_Money.GetMoney_YuanBao();
        }
        else if (goldType == 2)
        {
            haveMoney = GameManager.gameManager.PlayerDataPool.m_Money.GetMoney_BindMoney();
        }
        return haveMoney;
    }

    #endregion
}

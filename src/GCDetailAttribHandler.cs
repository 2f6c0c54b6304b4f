/// <summary>
/// Applies a server message that lists the main player's attributes to the locally cached stats,
/// and tells the UI about each change. Execute checks every optional field through its Specified
/// flag. For each field that is present, it reads the old cached value, computes a signed change,
/// stores the new value and, for many fields, fires a panel-update event. FlyProperty turns each
/// non-zero change into a floating attribute pop-up. The locals diff, fdiff and id are shared by
/// all the blocks, but each block assigns them before it reads them. After the last field, the
/// property board is shown on the main player if pop-ups are enabled.
/// </summary>
public class GCDetailAttribHandler
{
    /// <summary>
    /// Handles one message. msg must be a GC_DetailAttribute, or nothing happens, and conn is never
    /// read. A field whose Specified flag is false leaves its cached value alone, so one message
    /// can carry any subset of the attributes. Blocks run in the fixed order written here, and each
    /// block reads the cache only after every earlier block has written to it.
    /// </summary>
    public static void Execute(object msg, Lidgren.Network.NetConnection conn)
    {
        // The as cast yields null both for a null msg and for a message of another type.
        Shark.GC_DispatchEventList.GC_DetailAttribute p = msg as Shark.GC_DispatchEventList.GC_DetailAttribute;
        // The early return comes before any cached value or UI state is touched.
        if (null == p)
        {
            return;
        }
        // Empties the damage board's attribute list before this message's changes are applied. The
        // step is skipped when the active scene has no DamageBoardManager.
        if (null != GameManager.gameManager.ActiveScene.DamageBoardManager)
        {
            GameManager.gameManager.ActiveScene.DamageBoardManager.ClearAttrList();
        }
        // Pop-ups are on by default. The bare presence of ShowAttrChange in the message, whatever
        // value it carries, turns them off for the whole message. That also stops the
        // ShowPropertyBoard call at the end.
        bool bIsShowAttrBoard = true;
        if (p.ShowAttrChangeSpecified)
        {
            bIsShowAttrBoard = false;
        }
        // Read once here and used only at the very end. It may be null, and the final check allows
        // for that.
        Games.LogicObj.Obj_Character player = Singleton<ObjManager>.Instance.MainPlayer;

        // Scratch values shared by all the blocks. diff is the whole-number change handed to
        // FlyProperty. fdiff holds the fractional change of float-valued fields before it is
        // truncated. id is the pop-up property id. Every block sets its own values before it uses
        // them.
        long diff = 0;
        float fdiff = 0;
        int id = 0;
        // Blocks whose pop-up value is a total from a getter, not a single field, go through
        // attrData. Those blocks call the getter once before and once after the field is set.
        RoleAttrData attrData = GameManager.gameManager.PlayerDataPool.AttrData;

        // CurHp is applied before HpMax, so the clamp in the next block compares against the HP
        // from this same message. Example: cached CurHp is 800, and the message has CurHp 900 and
        // HpMax 850. CurHp first becomes 900, then the clamp cuts it to 850.
        if (p.CurHpSpecified)
        {
            GameManager.gameManager.PlayerDataPool.AttrData.CurHp = p.CurHp;
            CEventManager.Instance.FireEvent(EEventType.ON_HP_CHANGE);
        }
        if (p.HpMaxSpecified)
        {
            // Id 0 is the pop-up id for max HP.
            id = 0;
            // The change is taken against the old cached maximum before that value is overwritten.
            // With the order reversed, diff would always be 0 and no pop-up would appear. Example:
            // old 1000, new 1200 gives diff 200.
            diff = p.HpMax - GameManager.gameManager.PlayerDataPool.AttrData.MaxHP;
            FlyProperty(bIsShowAttrBoard, diff, id);
            GameManager.gameManager.PlayerDataPool.AttrData.MaxHP = p.HpMax;
            // Keeps current HP within the new maximum when the maximum shrinks. The second
            // ON_HP_CHANGE below then reports the clamped HP.
            if (GameManager.gameManager.PlayerDataPool.AttrData.CurHp > p.HpMax)
            {
                GameManager.gameManager.PlayerDataPool.AttrData.CurHp = p.HpMax;
            }
            // The normal panel gets the stored maximum, boxed as object, under NP_HpMax. HP
            // listeners are then told again, so anything drawn from HP and max HP matches the new
            // maximum.
            CEventManager.Instance.FireEvent
                <MainPlayerPropertyPanel.eNormalPropIndex, object>(EEventType.ON_NORMAL_PROPERTY_UPDATED, MainPlayerPropertyPanel.eNormalPropIndex.NP_HpMax, GameManager.gameManager.PlayerDataPool.AttrData.MaxHP);
            CEventManager.Instance.FireEvent(EEventType.ON_HP_CHANGE);
        }
        if (p.PAttackSpecified)
        {
            diff = p.PAttack - GameManager.gameManager.PlayerDataPool.AttrData.PAttack;
            id = 1;
            GameManager.gameManager.PlayerDataPool.AttrData.PAttack = p.PAttack;
        }
        // MAttack is only stored. It gets no pop-up and no panel event.
        if (p.MAttackSpecified)
        {
            GameManager.gameManager.PlayerDataPool.AttrData.MAttack = p.MAttack;
        }
        // Hit, Miss and Critical follow one pattern: take the change from the old value, pop it
        // up, store the new value, then send the stored value to the normal panel. Example: Hit
        // going from 300 to 320 pops up +20 under id 5.
        if (p.HitSpecified)
        {
            diff = p.Hit - GameManager.gameManager.PlayerDataPool.AttrData.Hit;
            id = 5;
            FlyProperty(bIsShowAttrBoard, diff, id);
            GameManager.gameManager.PlayerDataPool.AttrData.Hit = p.Hit;
            CEventManager.Instance.FireEvent
                <MainPlayerPropertyPanel.eNormalPropIndex, int>(EEventType.ON_NORMAL_PROPERTY_UPDATED, MainPlayerPropertyPanel.eNormalPropIndex.NP_Hit, GameManager.gameManager.PlayerDataPool.AttrData.Hit);
        }
        // Miss uses id 6 and NP_Miss. A drop, such as 150 to 140, pops up as -10, because
        // FlyProperty passes negative changes through.
        if (p.MissSpecified)
        {
            diff = p.Miss - GameManager.gameManager.PlayerDataPool.AttrData.Miss;
            id = 6;
            FlyProperty(bIsShowAttrBoard, diff, id);
            GameManager.gameManager.PlayerDataPool.AttrData.Miss = p.Miss;
            CEventManager.Instance.FireEvent
                <MainPlayerPropertyPanel.eNormalPropIndex, int>(EEventType.ON_NORMAL_PROPERTY_UPDATED, MainPlayerPropertyPanel.eNormalPropIndex.NP_Miss, GameManager.gameManager.PlayerDataPool.AttrData.Miss);
        }
        // Critical uses id 7 and NP_Critical. An unchanged value still sends the panel event but
        // gives no pop-up.
        if (p.CriticalSpecified)
        {
            diff = p.Critical - GameManager.gameManager.PlayerDataPool.AttrData.Critical;
            id = 7;
            FlyProperty(bIsShowAttrBoard, diff, id);
            GameManager.gameManager.PlayerDataPool.AttrData.Critical = p.Critical;
            CEventManager.Instance.FireEvent
                <MainPlayerPropertyPanel.eNormalPropIndex, int>(EEventType.ON_NORMAL_PROPERTY_UPDATED, MainPlayerPropertyPanel.eNormalPropIndex.NP_Critical, GameManager.gameManager.PlayerDataPool.AttrData.Critical);
        }
        // DeCritical, Penetrate and Tenacity (ids 8, 9, 10) only pop up their change. None of them
        // fires a panel event, so panels that show them are not refreshed from here.
        if (p.DeCriticalSpecified)
        {
            diff = p.DeCritical - GameManager.gameManager.PlayerDataPool.AttrData.DeCritical;
            id = 8;
            FlyProperty(bIsShowAttrBoard, diff, id);
            GameManager.gameManager.PlayerDataPool.AttrData.DeCritical = p.DeCritical;
        }
        if (p.PenetrateSpecified)
        {
            diff = p.Penetrate - GameManager.gameManager.PlayerDataPool.AttrData.Penetrate;
            id = 9;
            FlyProperty(bIsShowAttrBoard, diff, id);
            GameManager.gameManager.PlayerDataPool.AttrData.Penetrate = p.Penetrate;
        }
        if (p.TenacitySpecified)
        {
            diff = p.Tenacity - GameManager.gameManager.PlayerDataPool.AttrData.Tenacity;
            id = 10;
            FlyProperty(bIsShowAttrBoard, diff, id);
            GameManager.gameManager.PlayerDataPool.AttrData.Tenacity = p.Tenacity;
        }
        // The two critical-damage fields report to the advanced panel (ADP_ indices), not the
        // normal one. Each sends its newly stored value.
        if (p.CritDamIncSpecified)
        {
            diff = p.CritDamInc - GameManager.gameManager.PlayerDataPool.AttrData.CritDamInc;
            id = 11;
            FlyProperty(bIsShowAttrBoard, diff, id);
            GameManager.gameManager.PlayerDataPool.AttrData.CritDamInc = p.CritDamInc;
            CEventManager.Instance.FireEvent
                <MainPlayerPropertyPanel.eAdvancedPropIndex, int>(EEventType.ON_ADVANCED_PROPERTY_UPDATED, MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_CritDamInc, GameManager.gameManager.PlayerDataPool.AttrData.CritDamInc);
        }
        // Same pattern as CritDamInc, with id 12 and ADP_CritDamDec.
        if (p.CritDamDecSpecified)
        {
            diff = p.CritDamDec - GameManager.gameManager.PlayerDataPool.AttrData.CritDamDec;
            id = 12;
            FlyProperty(bIsShowAttrBoard, diff, id);
            GameManager.gameManager.PlayerDataPool.AttrData.CritDamDec = p.CritDamDec;
            CEventManager.Instance.FireEvent
                <MainPlayerPropertyPanel.eAdvancedPropIndex, int>(EEventType.ON_ADVANCED_PROPERTY_UPDATED, MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_CritDamDec, GameManager.gameManager.PlayerDataPool.AttrData.CritDamDec);
        }
        // Move speed is cached in MainPlayerBaseAttr, not AttrData. Its change is multiplied by 20
        // and then truncated toward zero. Example: 5.0 to 5.5 gives (int)(0.5 * 20) = 10. A change
        // smaller than 0.05 truncates to 0 and gives no pop-up.
        if (p.MoveSpeedSpecified)
        {
            diff = (int)((p.MoveSpeed - GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.MoveSpeed) * 20);
            GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.MoveSpeed = p.MoveSpeed;
            // The live character gets the new speed only if a main player exists right now. The
            // cached value above is updated either way.
            if (Singleton<ObjManager>.GetInstance().MainPlayer != null)
            {
                Singleton<ObjManager>.GetInstance().MainPlayer.OnMoveSpeedChange(p.MoveSpeed);
            }
            // The panel shows speed in the same x20 units as the pop-up. Example: a stored 5.5 is
            // sent as 110.
            int temp = (int)(GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.MoveSpeed * 20);
            id = 13;
            FlyProperty(bIsShowAttrBoard, diff, id);
            CEventManager.Instance.FireEvent
                <MainPlayerPropertyPanel.eAdvancedPropIndex, int>(EEventType.ON_ADVANCED_PROPERTY_UPDATED, MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_MoveSpeed, temp);
        }
        // The percent fields from here to PMDefencePercent compare raw field values one to one.
        // The pop-up shows exactly the field's change, and the new value is stored after it.
        if (p.HpMaxPercentSpecified)
        {
            diff = p.HpMaxPercent - (GameManager.gameManager.PlayerDataPool.AttrData.HpMaxPercent);
            id = 22;
            FlyProperty(bIsShowAttrBoard, diff, id);
            GameManager.gameManager.PlayerDataPool.AttrData.HpMaxPercent = p.HpMaxPercent;

        }
        // Id 23. It gets a pop-up only, and no panel event.
        if (p.PAttackPercentSpecified)
        {
            diff = p.PAttackPercent - (GameManager.gameManager.PlayerDataPool.AttrData.PAttackPercent);
            id = 23;
            FlyProperty(bIsShowAttrBoard, diff, id);
            GameManager.gameManager.PlayerDataPool.AttrData.PAttackPercent = p.PAttackPercent;
        }
        // Id 25. It gets a pop-up only. Ids in this method are not consecutive, so check this list
        // of assignments before reusing a number.
        if (p.MAttackPercentSpecified)
        {
            diff = p.MAttackPercent - (GameManager.gameManager.PlayerDataPool.AttrData.MAttackPercent);
            id = 25;
            FlyProperty(bIsShowAttrBoard, diff, id);
            GameManager.gameManager.PlayerDataPool.AttrData.MAttackPercent = p.MAttackPercent;
        }
        // The change is measured on the total returned by GetDamageIncPercent, before and after
        // the field is set. The pop-up therefore shows how the total moved, not how the raw field
        // moved. Example: a total of 12 before and 15 after pops up +3 under id 27.
        if (p.DamageIncPercentSpecified)
        {
            diff = attrData.GetDamageIncPercent();
            id = 27;
            attrData.DamageIncPercent = p.DamageIncPercent;
            diff = attrData.GetDamageIncPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);
            // The panel event is sent only when the total actually moved, and it carries the new
            // total, not the raw field.
            if (diff != 0)
            {
                CEventManager.Instance.FireEvent
                    <MainPlayerPropertyPanel.eAdvancedPropIndex, int>(EEventType.ON_ADVANCED_PROPERTY_UPDATED, MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_DamageIncPercent, attrData.GetDamageIncPercent());
            }
        }
        // PMAttack and PMDefence update NP_Attack and NP_Defence on the normal panel with the
        // newly stored values.
        if (p.PMAttackSpecified)
        {
            diff = p.PMAttack - (GameManager.gameManager.PlayerDataPool.AttrData.PMAttack);
            id = 30;
            FlyProperty(bIsShowAttrBoard, diff, id);
            GameManager.gameManager.PlayerDataPool.AttrData.PMAttack = p.PMAttack;
            CEventManager.Instance.FireEvent
                <MainPlayerPropertyPanel.eNormalPropIndex, int>(EEventType.ON_NORMAL_PROPERTY_UPDATED, MainPlayerPropertyPanel.eNormalPropIndex.NP_Attack, GameManager.gameManager.PlayerDataPool.AttrData.PMAttack);
        }
        // RealPMDefence is only stored. It gets no pop-up and no event, so it never affects the
        // board.
        if (p.RealPMDefenceSpecified)
        {
            GameManager.gameManager.PlayerDataPool.AttrData.RealPMDefence = p.RealPMDefence;
        }
        if (p.PMDefenceSpecified)
        {
            diff = p.PMDefence - (GameManager.gameManager.PlayerDataPool.AttrData.PMDefence);
            id = 31;
            FlyProperty(bIsShowAttrBoard, diff, id);
            GameManager.gameManager.PlayerDataPool.AttrData.PMDefence = p.PMDefence;
            CEventManager.Instance.FireEvent
                <MainPlayerPropertyPanel.eNormalPropIndex, int>(EEventType.ON_NORMAL_PROPERTY_UPDATED, MainPlayerPropertyPanel.eNormalPropIndex.NP_Defence, GameManager.gameManager.PlayerDataPool.AttrData.PMDefence);
        }
        // Ids 32 and 33. These get pop-ups only.
        if (p.PMAttackPercentSpecified)
        {
            diff = p.PMAttackPercent - (GameManager.gameManager.PlayerDataPool.AttrData.PMAttackPercent);
            id = 32;
            FlyProperty(bIsShowAttrBoard, diff, id);
            GameManager.gameManager.PlayerDataPool.AttrData.PMAttackPercent = p.PMAttackPercent;
        }
        if (p.PMDefencePercentSpecified)
        {
            diff = p.PMDefencePercent - (GameManager.gameManager.PlayerDataPool.AttrData.PMDefencePercent);
            id = 33;
            FlyProperty(bIsShowAttrBoard, diff, id);
            GameManager.gameManager.PlayerDataPool.AttrData.PMDefencePercent = p.PMDefencePercent;
        }
        // Healing in normal battle uses id 44 and gets a pop-up only.
        if (p.NormalBattleHealingSpecified)
        {
            diff = p.NormalBattleHealing - (GameManager.gameManager.PlayerDataPool.AttrData.NormalBattleHealing);
            id = 44;
            FlyProperty(bIsShowAttrBoard, diff, id);
            GameManager.gameManager.PlayerDataPool.AttrData.NormalBattleHealing = p.NormalBattleHealing;
        }
        // Uses the same before-and-after pattern as DamageIncPercent, this time with the total
        // from GetPMDamageDecPercent. Both getter calls must bracket the assignment, or the
        // measured change would be 0.
        if (p.PMDamageDecPercentSpecified)
        {
            diff = attrData.GetPMDamageDecPercent();
            id = 45;
            attrData.PMDamageDecPercent = p.PMDamageDecPercent;

            diff = attrData.GetPMDamageDecPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);
            if (diff != 0)
            {
                CEventManager.Instance.FireEvent
                    <MainPlayerPropertyPanel.eAdvancedPropIndex, int>(EEventType.ON_ADVANCED_PROPERTY_UPDATED, MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_PMDamageDecPercent, attrData.GetPMDamageDecPercent());
            }
        }
        // Here the value is stored before the pop-up. That is harmless, because diff was already
        // taken from the old value on the line above.
        if (p.MissIncPercentSpecified)
        {
            diff = p.MissIncPercent - (GameManager.gameManager.PlayerDataPool.AttrData.MissIncPercent);
            GameManager.gameManager.PlayerDataPool.AttrData.MissIncPercent = p.MissIncPercent;
            id = 46;
            FlyProperty(bIsShowAttrBoard, diff, id);
        }
        // Attack speed is a float. Its change is truncated for the pop-up, but the event check
        // uses the untruncated change. Example: 1.0 to 1.6 gives fdiff 0.6. The pop-up sees
        // (int)0.6 = 0 and shows nothing, while the panel event still fires with (int)1.6 = 1.
        if (p.AttackSpeedSpecified)
        {
            fdiff = p.AttackSpeed - (GameManager.gameManager.PlayerDataPool.AttrData.AttackSpeed);
            GameManager.gameManager.PlayerDataPool.AttrData.AttackSpeed = p.AttackSpeed;
            id = 47;
            FlyProperty(bIsShowAttrBoard, (int)fdiff, id);
            if (fdiff != 0)
            {
                CEventManager.Instance.FireEvent
                    <MainPlayerPropertyPanel.eAdvancedPropIndex, int>(EEventType.ON_ADVANCED_PROPERTY_UPDATED, MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_AttackSpeed, (int)GameManager.gameManager.PlayerDataPool.AttrData.AttackSpeed);
            }
        }
        // The money and equipment drop percents (ids 49, 50) get pop-ups only.
        if (p.MoneyDropPercentSpecified)
        {
            diff = p.MoneyDropPercent - (GameManager.gameManager.PlayerDataPool.AttrData.MoneyDropPercent);
            GameManager.gameManager.PlayerDataPool.AttrData.MoneyDropPercent = p.MoneyDropPercent;
            id = 49;
            FlyProperty(bIsShowAttrBoard, diff, id);
        }

        if (p.EquipDropPercentSpecified)
        {
            diff = p.EquipDropPercent - (GameManager.gameManager.PlayerDataPool.AttrData.EquipDropPercent);
            GameManager.gameManager.PlayerDataPool.AttrData.EquipDropPercent = p.EquipDropPercent;
            id = 50;
            FlyProperty(bIsShowAttrBoard, diff, id);
        }
        // Elemental attack fires its advanced-panel event only when the value changed. It passes
        // the message value, which matches what was just stored.
        if (p.ElemAttackSpecified)
        {
            diff = p.ElemAttack - (GameManager.gameManager.PlayerDataPool.AttrData.ElemAttack);
            GameManager.gameManager.PlayerDataPool.AttrData.ElemAttack = p.ElemAttack;
            id = 60;
            FlyProperty(bIsShowAttrBoard, diff, id);
            if (diff != 0)
                CEventManager.Instance.FireEvent
                    <MainPlayerPropertyPanel.eAdvancedPropIndex, int>(EEventType.ON_ADVANCED_PROPERTY_UPDATED, MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_ElemAttack, p.ElemAttack);

        }
        // Same as ElemAttack, with id 61 and ADP_ElemDefence.
        if (p.ElemDefenceSpecified)
        {
            diff = p.ElemDefence - (GameManager.gameManager.PlayerDataPool.AttrData.ElemDefence);
            GameManager.gameManager.PlayerDataPool.AttrData.ElemDefence = p.ElemDefence;
            id = 61;
            FlyProperty(bIsShowAttrBoard, diff, id);
            if (diff != 0)
                CEventManager.Instance.FireEvent
                    <MainPlayerPropertyPanel.eAdvancedPropIndex, int>(EEventType.ON_ADVANCED_PROPERTY_UPDATED, MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_ElemDefence, p.ElemDefence);

        }
        // The fields from here through WuJiDefence (ids 62, 64, 101 to 106) follow the plain
        // pattern: change, store, pop-up, and no panel event.
        if (p.HuiXinHitRateSpecified)
        {
            diff = p.HuiXinHitRate - (GameManager.gameManager.PlayerDataPool.AttrData.HuiXinHitRate);
            GameManager.gameManager.PlayerDataPool.AttrData.HuiXinHitRate = p.HuiXinHitRate;
            id = 62;
            FlyProperty(bIsShowAttrBoard, diff, id);
        }
        if (p.HXDamageIncPercentSpecified)
        {
            diff = p.HXDamageIncPercent - (GameManager.gameManager.PlayerDataPool.AttrData.HXDamageIncPercent);
            GameManager.gameManager.PlayerDataPool.AttrData.HXDamageIncPercent = p.HXDamageIncPercent;
            id = 64;
            FlyProperty(bIsShowAttrBoard, diff, id);
        }
        // Ids 101 to 106 come in attack/defence pairs of three fields, each with its own id.
        if (p.XuanMingAttackSpecified)
        {
            diff = p.XuanMingAttack - (GameManager.gameManager.PlayerDataPool.AttrData.XuanMingAttack);
            GameManager.gameManager.PlayerDataPool.AttrData.XuanMingAttack = p.XuanMingAttack;
            id = 101;
            FlyProperty(bIsShowAttrBoard, diff, id);
        }
        if (p.XuanMingDefenceSpecified)
        {
            diff = p.XuanMingDefence - (GameManager.gameManager.PlayerDataPool.AttrData.XuanMingDefence);
            GameManager.gameManager.PlayerDataPool.AttrData.XuanMingDefence = p.XuanMingDefence;
            id = 102;
            FlyProperty(bIsShowAttrBoard, diff, id);
        }
        if (p.ChunYangAttackSpecified)
        {
            diff = p.ChunYangAttack - (GameManager.gameManager.PlayerDataPool.AttrData.ChunYangAttack);
            GameManager.gameManager.PlayerDataPool.AttrData.ChunYangAttack = p.ChunYangAttack;
            id = 103;
            FlyProperty(bIsShowAttrBoard, diff, id);
        }
        if (p.ChunYangDefenceSpecified)
        {
            diff = p.ChunYangDefence - (GameManager.gameManager.PlayerDataPool.AttrData.ChunYangDefence);
            GameManager.gameManager.PlayerDataPool.AttrData.ChunYangDefence = p.ChunYangDefence;
            id = 104;
            FlyProperty(bIsShowAttrBoard, diff, id);
        }
        if (p.WuJiAttackSpecified)
        {
            diff = p.WuJiAttack - (GameManager.gameManager.PlayerDataPool.AttrData.WuJiAttack);
            GameManager.gameManager.PlayerDataPool.AttrData.WuJiAttack = p.WuJiAttack;
            id = 105;
            FlyProperty(bIsShowAttrBoard, diff, id);
        }
        if (p.WuJiDefenceSpecified)
        {
            diff = p.WuJiDefence - (GameManager.gameManager.PlayerDataPool.AttrData.WuJiDefence);
            GameManager.gameManager.PlayerDataPool.AttrData.WuJiDefence = p.WuJiDefence;
            id = 106;
            FlyProperty(bIsShowAttrBoard, diff, id);
        }
        // The previous combat value is kept in lastVal before it is overwritten. Both the channel
        // report and the event below need the old value.
        if (p.CombatPowerSpecified)
        {
            long lastVal = GameManager.gameManager.PlayerDataPool.AttrData.CombatValue;
            GameManager.gameManager.PlayerDataPool.AttrData.CombatValue = p.CombatPower;
            // The channel report runs only when the value really changed and the channel id string
            // equals the literal tested here. Otherwise it is skipped.
            if (lastVal != p.CombatPower && ChanConnector.GetChannelId().Equals("19"))
            {
                Games.LogicObj.Obj_MainPlayer mainPlayer = Singleton<ObjManager>.Instance.MainPlayer;
                if (mainPlayer != null)
                {
                    LoginData.AccountData accountData = GameManager.gameManager.LoginInfo.AccData;
                    // CurServerTime is multiplied by 10000 to make DateTime ticks, which are 100
                    // ns each. The value is therefore read as milliseconds. Example: 1 ms becomes
                    // 10000 ticks. ServerTimeHelper then turns that DateTime into a number, and
                    // Convert.ToInt64 makes it a long.
                    long curTime = System.Convert.ToInt64(ServerTimeHelper.ConvertDateTimeInt(new System.DateTime(ServerTimeHelper.CurServerTime * 10000)));
                    // Passes the player's GUID, role name and current level as strings, together
                    // with the computed time.
                    ChanConnector.onLevelUp(mainPlayer.GUID.ToString(), mainPlayer.BaseAttr.RoleName,
                        GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level.ToString(), curTime);
                }
            }
            // Both branches fire the same event with the same arguments. So
            // ON_EQUIP_STRENGTHEN_ATTR_CHANGE goes out for every specified CombatPower, with the
            // old value and the signed change. Example: 5000 to 5400 sends (5000, 400), and 5000
            // to 4800 sends (5000, -200). A first value after 0 sends (0, new value).
            if (lastVal != 0 && p.CombatPower - lastVal > 0)
            {
                CEventManager.Instance.FireEvent
                <long, long>(EEventType.ON_EQUIP_STRENGTHEN_ATTR_CHANGE, lastVal, p.CombatPower - lastVal);
            }
            else
                CEventManager.Instance.FireEvent
                <long, long>(EEventType.ON_EQUIP_STRENGTHEN_ATTR_CHANGE, lastVal, p.CombatPower - lastVal);
        }
        // The minutes are stored through GameManager.Instance, and the payload-free event then
        // tells listeners to re-read them.
        if (p.OCMinutesSpecified)
        {
            GameManager.Instance.PlayerDataPool.OCMinutes = p.OCMinutes;
            CEventManager.Instance.FireEvent(EEventType.ON_OC_MINUTES_UPDATE);
        }
        // The rate change is rounded to two decimals and scaled by 10000 for the pop-up. Example:
        // 1.5 to 1.75 gives fdiff 0.25. That becomes the string "0.25", then 0.25 * 10000 = 2500
        // under id 53.
        if (p.ExpRateSpecified)
        {
            fdiff = p.ExpRate - GameManager.gameManager.PlayerDataPool.ExpRate;
            // ToString("0.00") and double.Parse both use the current culture, so the round trip is
            // consistent. It also rounds: a change of 0.004 becomes "0.00", which gives 0, so no
            // pop-up appears.
            diff = (int)(double.Parse(fdiff.ToString("0.00")) * 10000);
            id = 53;
            FlyProperty(bIsShowAttrBoard, diff, id);
            // The new rate is stored only after the change is taken. Storing it earlier would make
            // fdiff 0.
            GameManager.Instance.PlayerDataPool.ExpRate = p.ExpRate;
        }
        // AutoPickUp is a stored flag only. It has no pop-up and no event.
        if (p.AutoPickUpSpecified)
        {
            GameManager.gameManager.PlayerDataPool.AttrData.AutoPickUp = p.AutoPickUp;
        }
        // The fields from here through PMAttackIncPercentByWeapon (ids 48, 55, 54, 56, 57, 59)
        // follow the plain change, store and pop-up pattern, with no panel event.
        if (p.StarSoulAttackSpecified)
        {
            diff = p.StarSoulAttack - (GameManager.gameManager.PlayerDataPool.AttrData.StarSoulAttack);
            GameManager.gameManager.PlayerDataPool.AttrData.StarSoulAttack = p.StarSoulAttack;
            id = 48;
            FlyProperty(bIsShowAttrBoard, diff, id);
        }
        if (p.DamageDecSpecified)
        {
            diff = p.DamageDec - (GameManager.gameManager.PlayerDataPool.AttrData.DamageDec);
            GameManager.gameManager.PlayerDataPool.AttrData.DamageDec = p.DamageDec;
            id = 55;
            FlyProperty(bIsShowAttrBoard, diff, id);
        }
        if (p.DamageIncSpecified)
        {
            diff = p.DamageInc - (GameManager.gameManager.PlayerDataPool.AttrData.DamageInc);
            GameManager.gameManager.PlayerDataPool.AttrData.DamageInc = p.DamageInc;
            id = 54;
            FlyProperty(bIsShowAttrBoard, diff, id);
        }
        // The two ByArmor fields use ids 56 and 57. The weapon field below uses 59.
        if (p.PMDefenceIncPercentByArmorSpecified)
        {
            diff = p.PMDefenceIncPercentByArmor - (GameManager.gameManager.PlayerDataPool.AttrData.PMDefenceIncPercentByArmor);
            GameManager.gameManager.PlayerDataPool.AttrData.PMDefenceIncPercentByArmor = p.PMDefenceIncPercentByArmor;
            id = 56;
            FlyProperty(bIsShowAttrBoard, diff, id);
        }
        if (p.HpMaxIncPercentByArmorSpecified)
        {
            diff = p.HpMaxIncPercentByArmor - (GameManager.gameManager.PlayerDataPool.AttrData.HpMaxIncPercentByArmor);
            GameManager.gameManager.PlayerDataPool.AttrData.HpMaxIncPercentByArmor = p.HpMaxIncPercentByArmor;
            id = 57;
            FlyProperty(bIsShowAttrBoard, diff, id);
        }

        if (p.PMAttackIncPercentByWeaponSpecified)
        {
            diff = p.PMAttackIncPercentByWeapon - (GameManager.gameManager.PlayerDataPool.AttrData.PMAttackIncPercentByWeapon);
            GameManager.gameManager.PlayerDataPool.AttrData.PMAttackIncPercentByWeapon = p.PMAttackIncPercentByWeapon;
            id = 59;
            FlyProperty(bIsShowAttrBoard, diff, id);
        }

        // DamageIncPercent1 to 6 and 9 to 13 all feed the GetDamageIncPercent total. Their ids are
        // 34 to 37, 15, 16 and 121 to 125, not in field order. Any new field of this kind has to
        // read the total before and after its own assignment.
        if (p.DamageIncPercent1Specified)
        {
            diff = attrData.GetDamageIncPercent();

            attrData.DamageIncPercent1 = p.DamageIncPercent1;
            id = 34;
            diff = attrData.GetDamageIncPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);
            if (diff != 0)
            {
                CEventManager.Instance.FireEvent
                    <MainPlayerPropertyPanel.eAdvancedPropIndex, int>(EEventType.ON_ADVANCED_PROPERTY_UPDATED, MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_DamageIncPercent, attrData.GetDamageIncPercent());
            }
        }
        // If several parts arrive in one message, each block measures only its own step. Example:
        // a total going 10 to 12 for part 1, then 12 to 13 for part 2, pops up +2 and then +1.
        if (p.DamageIncPercent2Specified)
        {
            diff = attrData.GetDamageIncPercent();
            attrData.DamageIncPercent2 = p.DamageIncPercent2;
            id = 35;
            diff = attrData.GetDamageIncPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);
            if (diff != 0)
            {
                CEventManager.Instance.FireEvent
                    <MainPlayerPropertyPanel.eAdvancedPropIndex, int>(EEventType.ON_ADVANCED_PROPERTY_UPDATED, MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_DamageIncPercent, attrData.GetDamageIncPercent());
            }
        }
        if (p.DamageIncPercent3Specified)
        {
            diff = attrData.GetDamageIncPercent();
            attrData.DamageIncPercent3 = p.DamageIncPercent3;
            id = 36;
            diff = attrData.GetDamageIncPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);
            if (diff != 0)
            {
                CEventManager.Instance.FireEvent
                    <MainPlayerPropertyPanel.eAdvancedPropIndex, int>(EEventType.ON_ADVANCED_PROPERTY_UPDATED, MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_DamageIncPercent, attrData.GetDamageIncPercent());
            }
        }
        if (p.DamageIncPercent4Specified)
        {
            diff = attrData.GetDamageIncPercent();
            attrData.DamageIncPercent4 = p.DamageIncPercent4;
            id = 37;
            diff = attrData.GetDamageIncPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);
            if (diff != 0)
            {
                CEventManager.Instance.FireEvent
                    <MainPlayerPropertyPanel.eAdvancedPropIndex, int>(EEventType.ON_ADVANCED_PROPERTY_UPDATED, MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_DamageIncPercent, attrData.GetDamageIncPercent());
            }
        }
        // Parts 5 and 6 reuse the same total and event as parts 1 to 4, but with ids 15 and 16.
        if (p.DamageIncPercent5Specified)
        {
            diff = attrData.GetDamageIncPercent();
            attrData.DamageIncPercent5 = p.DamageIncPercent5;
            id = 15;
            diff = attrData.GetDamageIncPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);
            if (diff != 0)
            {
                CEventManager.Instance.FireEvent
                    <MainPlayerPropertyPanel.eAdvancedPropIndex, int>(EEventType.ON_ADVANCED_PROPERTY_UPDATED, MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_DamageIncPercent, attrData.GetDamageIncPercent());
            }
        }
        if (p.DamageIncPercent6Specified)
        {
            diff = attrData.GetDamageIncPercent();
            attrData.DamageIncPercent6 = p.DamageIncPercent6;
            id = 16;
            diff = attrData.GetDamageIncPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);
            if (diff != 0)
            {
                CEventManager.Instance.FireEvent
                    <MainPlayerPropertyPanel.eAdvancedPropIndex, int>(EEventType.ON_ADVANCED_PROPERTY_UPDATED, MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_DamageIncPercent, attrData.GetDamageIncPercent());
            }
        }
        // Parts 7, 8 and 14 to 18 are measured on GetDamageUpPercent instead. Their event is still
        // sent under ADP_DamageIncPercent, carrying GetDamageUpPercent's value.
        if (p.DamageIncPercent7Specified)
        {
            diff = attrData.GetDamageUpPercent();
            attrData.DamageIncPercent7 = p.DamageIncPercent7;
            id = 17;
            diff = attrData.GetDamageUpPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);
            if (diff != 0)
            {
                CEventManager.Instance.FireEvent
                    <MainPlayerPropertyPanel.eAdvancedPropIndex, int>(EEventType.ON_ADVANCED_PROPERTY_UPDATED, MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_DamageIncPercent, attrData.GetDamageUpPercent());
            }
        }
        if (p.DamageIncPercent8Specified)
        {
            diff = attrData.GetDamageUpPercent();
            attrData.DamageIncPercent8 = p.DamageIncPercent8;
            id = 18;
            diff = attrData.GetDamageUpPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);
            if (diff != 0)
            {
                CEventManager.Instance.FireEvent
                    <MainPlayerPropertyPanel.eAdvancedPropIndex, int>(EEventType.ON_ADVANCED_PROPERTY_UPDATED, MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_DamageIncPercent, attrData.GetDamageUpPercent());
            }
        }
        // PMDamageDecPercent1 to 4 and 8 to 12 are measured on the GetPMDamageDecPercent total,
        // with ids 38 to 41 and 126 to 130. Each fires ADP_PMDamageDecPercent only when that total
        // moved.
        if (p.PMDamageDecPercent1Specified)
        {
            diff = attrData.GetPMDamageDecPercent();
            attrData.PMDamageDecPercent1 = p.PMDamageDecPercent1;
            id = 38;
            diff = attrData.GetPMDamageDecPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);
            if (diff != 0)
            {
                CEventManager.Instance.FireEvent
                    <MainPlayerPropertyPanel.eAdvancedPropIndex, int>(EEventType.ON_ADVANCED_PROPERTY_UPDATED, MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_PMDamageDecPercent, attrData.GetPMDamageDecPercent());
            }
        }
        if (p.PMDamageDecPercent2Specified)
        {
            diff = attrData.GetPMDamageDecPercent();
            attrData.PMDamageDecPercent2 = p.PMDamageDecPercent2;
            id = 39;
            diff = attrData.GetPMDamageDecPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);
            if (diff != 0)
            {
                CEventManager.Instance.FireEvent
                    <MainPlayerPropertyPanel.eAdvancedPropIndex, int>(EEventType.ON_ADVANCED_PROPERTY_UPDATED, MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_PMDamageDecPercent, attrData.GetPMDamageDecPercent());
            }
        }
        if (p.PMDamageDecPercent3Specified)
        {
            diff = attrData.GetPMDamageDecPercent();
            attrData.PMDamageDecPercent3 = p.PMDamageDecPercent3;
            id = 40;
            diff = attrData.GetPMDamageDecPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);
            if (diff != 0)
            {
                CEventManager.Instance.FireEvent
                    <MainPlayerPropertyPanel.eAdvancedPropIndex, int>(EEventType.ON_ADVANCED_PROPERTY_UPDATED, MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_PMDamageDecPercent, attrData.GetPMDamageDecPercent());
            }
        }
        if (p.PMDamageDecPercent4Specified)
        {
            diff = attrData.GetPMDamageDecPercent();
            attrData.PMDamageDecPercent4 = p.PMDamageDecPercent4;
            id = 41;
            diff = attrData.GetPMDamageDecPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);
            if (diff != 0)
            {
                CEventManager.Instance.FireEvent
                    <MainPlayerPropertyPanel.eAdvancedPropIndex, int>(EEventType.ON_ADVANCED_PROPERTY_UPDATED, MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_PMDamageDecPercent, attrData.GetPMDamageDecPercent());
            }
        }
        // Parts 5 to 7 take their change from GetPMDamageDownPercent. A change that leaves that
        // getter's result the same gives neither a pop-up nor an event. Ids are 19, 20 and 21.
        if (p.PMDamageDecPercent5Specified)
        {
            diff = attrData.GetPMDamageDownPercent();
            attrData.PMDamageDecPercent5 = p.PMDamageDecPercent5;
            id = 19;
            diff = attrData.GetPMDamageDownPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);
            if (diff != 0)
            {
                CEventManager.Instance.FireEvent
                    <MainPlayerPropertyPanel.eAdvancedPropIndex, int>(EEventType.ON_ADVANCED_PROPERTY_UPDATED, MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_PMDamageDecPercent, attrData.GetPMDamageDecPercent());
            }
        }
        if (p.PMDamageDecPercent6Specified)
        {
            diff = attrData.GetPMDamageDownPercent();
            attrData.PMDamageDecPercent6 = p.PMDamageDecPercent6;
            id = 20;
            diff = attrData.GetPMDamageDownPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);
            if (diff != 0)
            {
                CEventManager.Instance.FireEvent
                    <MainPlayerPropertyPanel.eAdvancedPropIndex, int>(EEventType.ON_ADVANCED_PROPERTY_UPDATED, MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_PMDamageDecPercent, attrData.GetPMDamageDecPercent());
            }
        }
        if (p.PMDamageDecPercent7Specified)
        {
            diff = attrData.GetPMDamageDownPercent();
            attrData.PMDamageDecPercent7 = p.PMDamageDecPercent7;
            id = 21;
            diff = attrData.GetPMDamageDownPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);
            if (diff != 0)
            {
                CEventManager.Instance.FireEvent
                    <MainPlayerPropertyPanel.eAdvancedPropIndex, int>(EEventType.ON_ADVANCED_PROPERTY_UPDATED, MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_PMDamageDecPercent, attrData.GetPMDamageDecPercent());
            }
        }
        // ShanBiLv through SkillDamageDelPercent (ids 14, 93 to 97) use the plain field change,
        // with no panel event.
        if (p.ShanBiLvSpecified)
        {
            diff = p.ShanBiLv - (GameManager.gameManager.PlayerDataPool.AttrData.ShanBiLv);
            GameManager.gameManager.PlayerDataPool.AttrData.ShanBiLv = p.ShanBiLv;
            id = 14;
            FlyProperty(bIsShowAttrBoard, diff, id);
        }
        if (p.BlockPercentSpecified)
        {
            diff = p.BlockPercent - (GameManager.gameManager.PlayerDataPool.AttrData.BlockPercent);
            GameManager.gameManager.PlayerDataPool.AttrData.BlockPercent = p.BlockPercent;
            id = 93;
            FlyProperty(bIsShowAttrBoard, diff, id);
        }
        if (p.BlockIncPercentSpecified)
        {
            diff = p.BlockIncPercent - (GameManager.gameManager.PlayerDataPool.AttrData.BlockIncPercent);
            GameManager.gameManager.PlayerDataPool.AttrData.BlockIncPercent = p.BlockIncPercent;
            id = 94;
            FlyProperty(bIsShowAttrBoard, diff, id);
        }
        if (p.BlockDecPercentSpecified)
        {
            diff = p.BlockDecPercent - (GameManager.gameManager.PlayerDataPool.AttrData.BlockDecPercent);
            GameManager.gameManager.PlayerDataPool.AttrData.BlockDecPercent = p.BlockDecPercent;
            id = 95;
            FlyProperty(bIsShowAttrBoard, diff, id);
        }
        if (p.PenetrationPercentSpecified)
        {
            diff = p.PenetrationPercent - (GameManager.gameManager.PlayerDataPool.AttrData.PenetrationPercent);
            GameManager.gameManager.PlayerDataPool.AttrData.PenetrationPercent = p.PenetrationPercent;
            id = 96;
            FlyProperty(bIsShowAttrBoard, diff, id);
        }
        if (p.SkillDamageDelPercentSpecified)
        {
            diff = p.SkillDamageDelPercent - (GameManager.gameManager.PlayerDataPool.AttrData.SkillDamageDelPercent);
            GameManager.gameManager.PlayerDataPool.AttrData.SkillDamageDelPercent = p.SkillDamageDelPercent;
            id = 97;
            FlyProperty(bIsShowAttrBoard, diff, id);
        }
        // The two PVP percents use ids 42 and 43 and get pop-ups only.
        if (p.PVPDamageIncPercentSpecified)
        {
            diff = p.PVPDamageIncPercent - (GameManager.gameManager.PlayerDataPool.AttrData.PVPDamageIncPercent);
            GameManager.gameManager.PlayerDataPool.AttrData.PVPDamageIncPercent = p.PVPDamageIncPercent;
            id = 42;
            FlyProperty(bIsShowAttrBoard, diff, id);
        }
        if (p.PVPDamageDecPercentSpecified)
        {
            diff = p.PVPDamageDecPercent - (GameManager.gameManager.PlayerDataPool.AttrData.PVPDamageDecPercent);
            GameManager.gameManager.PlayerDataPool.AttrData.PVPDamageDecPercent = p.PVPDamageDecPercent;
            id = 43;
            FlyProperty(bIsShowAttrBoard, diff, id);
        }

        // The two BaoShi percents use ids 99 and 98, in that order, and get pop-ups only.
        if (p.BaoShiPMAttackIncPercentSpecified)
        {
            diff = p.BaoShiPMAttackIncPercent - (GameManager.gameManager.PlayerDataPool.AttrData.BaoShiPMAttackIncPercent);
            GameManager.gameManager.PlayerDataPool.AttrData.BaoShiPMAttackIncPercent = p.BaoShiPMAttackIncPercent;
            id = 99;
            FlyProperty(bIsShowAttrBoard, diff, id);

        }

        if (p.BaoShiHpMaxIncPercentSpecified)
        {
            diff = p.BaoShiHpMaxIncPercent - (GameManager.gameManager.PlayerDataPool.AttrData.BaoShiHpMaxIncPercent);
            GameManager.gameManager.PlayerDataPool.AttrData.BaoShiHpMaxIncPercent = p.BaoShiHpMaxIncPercent;
            id = 98;
            FlyProperty(bIsShowAttrBoard, diff, id);

        }

        // Skill damage increase uses id 4, and attack HP recovery below uses id 66. Both get
        // pop-ups only.
        if (p.SkillDamageIncPercentSpecified)
        {
            diff = p.SkillDamageIncPercent - (GameManager.gameManager.PlayerDataPool.AttrData.SkillDamageIncPercent);
            GameManager.gameManager.PlayerDataPool.AttrData.SkillDamageIncPercent = p.SkillDamageIncPercent;
            id = 4;
            FlyProperty(bIsShowAttrBoard, diff, id);
        }


        if (p.AttackRecoverHpSpecified)
        {
            diff = p.AttackRecoverHp - (GameManager.gameManager.PlayerDataPool.AttrData.AttackRecoverHp);
            GameManager.gameManager.PlayerDataPool.AttrData.AttackRecoverHp = p.AttackRecoverHp;
            id = 66;
            FlyProperty(bIsShowAttrBoard, diff, id);

        }

        // Parts 9 to 13 join the GetDamageIncPercent total with ids 121 to 125. They follow the
        // same before-and-after rule as parts 1 to 6.
        if (p.DamageIncPercent9Specified)
        {
            diff = attrData.GetDamageIncPercent();

            attrData.DamageIncPercent9 = p.DamageIncPercent9;
            id = 121;
            diff = attrData.GetDamageIncPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);
            if (diff != 0)
            {
                CEventManager.Instance.FireEvent
                    <MainPlayerPropertyPanel.eAdvancedPropIndex, int>(EEventType.ON_ADVANCED_PROPERTY_UPDATED, MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_DamageIncPercent, attrData.GetDamageIncPercent());
            }
        }

        if (p.DamageIncPercent10Specified)
        {
            diff = attrData.GetDamageIncPercent();

            attrData.DamageIncPercent10 = p.DamageIncPercent10;
            id = 122;
            diff = attrData.GetDamageIncPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);
            if (diff != 0)
            {
                CEventManager.Instance.FireEvent
                    <MainPlayerPropertyPanel.eAdvancedPropIndex, int>(EEventType.ON_ADVANCED_PROPERTY_UPDATED, MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_DamageIncPercent, attrData.GetDamageIncPercent());
            }
        }
        if (p.DamageIncPercent11Specified)
        {
            diff = attrData.GetDamageIncPercent();

            attrData.DamageIncPercent11 = p.DamageIncPercent11;
            id = 123;
            diff = attrData.GetDamageIncPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);
            if (diff != 0)
            {
                CEventManager.Instance.FireEvent
                    <MainPlayerPropertyPanel.eAdvancedPropIndex, int>(EEventType.ON_ADVANCED_PROPERTY_UPDATED, MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_DamageIncPercent, attrData.GetDamageIncPercent());
            }
        }
        if (p.DamageIncPercent12Specified)
        {
            diff = attrData.GetDamageIncPercent();

            attrData.DamageIncPercent12 = p.DamageIncPercent12;
            id = 124;
            diff = attrData.GetDamageIncPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);
            if (diff != 0)
            {
                CEventManager.Instance.FireEvent
                    <MainPlayerPropertyPanel.eAdvancedPropIndex, int>(EEventType.ON_ADVANCED_PROPERTY_UPDATED, MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_DamageIncPercent, attrData.GetDamageIncPercent());
            }
        }
        if (p.DamageIncPercent13Specified)
        {
            diff = attrData.GetDamageIncPercent();

            attrData.DamageIncPercent13 = p.DamageIncPercent13;
            id = 125;
            diff = attrData.GetDamageIncPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);
            if (diff != 0)
            {
                CEventManager.Instance.FireEvent
                    <MainPlayerPropertyPanel.eAdvancedPropIndex, int>(EEventType.ON_ADVANCED_PROPERTY_UPDATED, MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_DamageIncPercent, attrData.GetDamageIncPercent());
            }
        }
        // Parts 14 to 18 join parts 7 and 8 on GetDamageUpPercent, with ids 131 to 135.
        if (p.DamageIncPercent14Specified)
        {
            diff = attrData.GetDamageUpPercent();
            attrData.DamageIncPercent14 = p.DamageIncPercent14;
            id = 131;
            diff = attrData.GetDamageUpPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);
            if (diff != 0)
            {
                CEventManager.Instance.FireEvent
                    <MainPlayerPropertyPanel.eAdvancedPropIndex, int>(EEventType.ON_ADVANCED_PROPERTY_UPDATED, MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_DamageIncPercent, attrData.GetDamageUpPercent());
            }
        }
        if (p.DamageIncPercent15Specified)
        {
            diff = attrData.GetDamageUpPercent();
            attrData.DamageIncPercent15 = p.DamageIncPercent15;
            id = 132;
            diff = attrData.GetDamageUpPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);
            if (diff != 0)
            {
                CEventManager.Instance.FireEvent
                    <MainPlayerPropertyPanel.eAdvancedPropIndex, int>(EEventType.ON_ADVANCED_PROPERTY_UPDATED, MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_DamageIncPercent, attrData.GetDamageUpPercent());
            }
        }
        if (p.DamageIncPercent16Specified)
        {
            diff = attrData.GetDamageUpPercent();
            attrData.DamageIncPercent16 = p.DamageIncPercent16;
            id = 133;
            diff = attrData.GetDamageUpPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);
            if (diff != 0)
            {
                CEventManager.Instance.FireEvent
                    <MainPlayerPropertyPanel.eAdvancedPropIndex, int>(EEventType.ON_ADVANCED_PROPERTY_UPDATED, MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_DamageIncPercent, attrData.GetDamageUpPercent());
            }
        }
        if (p.DamageIncPercent17Specified)
        {
            diff = attrData.GetDamageUpPercent();
            attrData.DamageIncPercent17 = p.DamageIncPercent17;
            id = 134;
            diff = attrData.GetDamageUpPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);
            if (diff != 0)
            {
                CEventManager.Instance.FireEvent
                    <MainPlayerPropertyPanel.eAdvancedPropIndex, int>(EEventType.ON_ADVANCED_PROPERTY_UPDATED, MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_DamageIncPercent, attrData.GetDamageUpPercent());
            }
        }
        if (p.DamageIncPercent18Specified)
        {
            diff = attrData.GetDamageUpPercent();
            attrData.DamageIncPercent18 = p.DamageIncPercent18;
            id = 135;
            diff = attrData.GetDamageUpPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);
            if (diff != 0)
            {
                CEventManager.Instance.FireEvent
                    <MainPlayerPropertyPanel.eAdvancedPropIndex, int>(EEventType.ON_ADVANCED_PROPERTY_UPDATED, MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_DamageIncPercent, attrData.GetDamageUpPercent());
            }
        }
        // Parts 8 to 12 go back to the GetPMDamageDecPercent total, with ids 126 to 130.
        if (p.PMDamageDecPercent8Specified)
        {
            diff = attrData.GetPMDamageDecPercent();
            attrData.PMDamageDecPercent8 = p.PMDamageDecPercent8;
            id = 126;
            diff = attrData.GetPMDamageDecPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);
            if (diff != 0)
            {
                CEventManager.Instance.FireEvent
                    <MainPlayerPropertyPanel.eAdvancedPropIndex, int>(EEventType.ON_ADVANCED_PROPERTY_UPDATED, MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_PMDamageDecPercent, attrData.GetPMDamageDecPercent());
            }
        }
        if (p.PMDamageDecPercent9Specified)
        {
            diff = attrData.GetPMDamageDecPercent();
            attrData.PMDamageDecPercent9 = p.PMDamageDecPercent9;
            id = 127;
            diff = attrData.GetPMDamageDecPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);
            if (diff != 0)
            {
                CEventManager.Instance.FireEvent
                    <MainPlayerPropertyPanel.eAdvancedPropIndex, int>(EEventType.ON_ADVANCED_PROPERTY_UPDATED, MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_PMDamageDecPercent, attrData.GetPMDamageDecPercent());
            }
        }
        if (p.PMDamageDecPercent10Specified)
        {
            diff = attrData.GetPMDamageDecPercent();
            attrData.PMDamageDecPercent10 = p.PMDamageDecPercent10;
            id = 128;
            diff = attrData.GetPMDamageDecPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);
            if (diff != 0)
            {
                CEventManager.Instance.FireEvent
                    <MainPlayerPropertyPanel.eAdvancedPropIndex, int>(EEventType.ON_ADVANCED_PROPERTY_UPDATED, MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_PMDamageDecPercent, attrData.GetPMDamageDecPercent());
            }
        }
        if (p.PMDamageDecPercent11Specified)
        {
            diff = attrData.GetPMDamageDecPercent();
            attrData.PMDamageDecPercent11 = p.PMDamageDecPercent11;
            id = 129;
            diff = attrData.GetPMDamageDecPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);
            if (diff != 0)
            {
                CEventManager.Instance.FireEvent
                    <MainPlayerPropertyPanel.eAdvancedPropIndex, int>(EEventType.ON_ADVANCED_PROPERTY_UPDATED, MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_PMDamageDecPercent, attrData.GetPMDamageDecPercent());
            }
        }
        if (p.PMDamageDecPercent12Specified)
        {
            diff = attrData.GetPMDamageDecPercent();
            attrData.PMDamageDecPercent12 = p.PMDamageDecPercent12;
            id = 130;
            diff = attrData.GetPMDamageDecPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);
            if (diff != 0)
            {
                CEventManager.Instance.FireEvent
                    <MainPlayerPropertyPanel.eAdvancedPropIndex, int>(EEventType.ON_ADVANCED_PROPERTY_UPDATED, MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_PMDamageDecPercent, attrData.GetPMDamageDecPercent());
            }
        }
        // Parts 13 to 18 use GetPMDamageDownPercent for both the change and the event value, with
        // ids 136 to 141.
        if (p.PMDamageDecPercent13Specified)
        {
            diff = attrData.GetPMDamageDownPercent();
            attrData.PMDamageDecPercent13 = p.PMDamageDecPercent13;
            id = 136;
            diff = attrData.GetPMDamageDownPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);
            if (diff != 0)
            {
                CEventManager.Instance.FireEvent
                    <MainPlayerPropertyPanel.eAdvancedPropIndex, int>(EEventType.ON_ADVANCED_PROPERTY_UPDATED, MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_PMDamageDecPercent, attrData.GetPMDamageDownPercent());
            }
        }
        if (p.PMDamageDecPercent14Specified)
        {
            diff = attrData.GetPMDamageDownPercent();
            attrData.PMDamageDecPercent14 = p.PMDamageDecPercent14;
            id = 137;
            diff = attrData.GetPMDamageDownPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);
            if (diff != 0)
            {
                CEventManager.Instance.FireEvent
                    <MainPlayerPropertyPanel.eAdvancedPropIndex, int>(EEventType.ON_ADVANCED_PROPERTY_UPDATED, MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_PMDamageDecPercent, attrData.GetPMDamageDownPercent());
            }
        }
        if (p.PMDamageDecPercent15Specified)
        {
            diff = attrData.GetPMDamageDownPercent();
            attrData.PMDamageDecPercent15 = p.PMDamageDecPercent15;
            id = 138;
            diff = attrData.GetPMDamageDownPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);
            if (diff != 0)
            {
                CEventManager.Instance.FireEvent
                    <MainPlayerPropertyPanel.eAdvancedPropIndex, int>(EEventType.ON_ADVANCED_PROPERTY_UPDATED, MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_PMDamageDecPercent, attrData.GetPMDamageDownPercent());
            }
        }
        if (p.PMDamageDecPercent16Specified)
        {
            diff = attrData.GetPMDamageDownPercent();
            attrData.PMDamageDecPercent16 = p.PMDamageDecPercent16;
            id = 139;
            diff = attrData.GetPMDamageDownPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);
            if (diff != 0)
            {
                CEventManager.Instance.FireEvent
                    <MainPlayerPropertyPanel.eAdvancedPropIndex, int>(EEventType.ON_ADVANCED_PROPERTY_UPDATED, MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_PMDamageDecPercent, attrData.GetPMDamageDownPercent());
            }
        }
        if (p.PMDamageDecPercent17Specified)
        {
            diff = attrData.GetPMDamageDownPercent();
            attrData.PMDamageDecPercent17 = p.PMDamageDecPercent17;
            id = 140;
            diff = attrData.GetPMDamageDownPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);
            if (diff != 0)
            {
                CEventManager.Instance.FireEvent
                    <MainPlayerPropertyPanel.eAdvancedPropIndex, int>(EEventType.ON_ADVANCED_PROPERTY_UPDATED, MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_PMDamageDecPercent, attrData.GetPMDamageDownPercent());
            }
        }
        if (p.PMDamageDecPercent18Specified)
        {
            diff = attrData.GetPMDamageDownPercent();
            attrData.PMDamageDecPercent18 = p.PMDamageDecPercent18;
            id = 141;
            diff = attrData.GetPMDamageDownPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);
            if (diff != 0)
            {
                CEventManager.Instance.FireEvent
                    <MainPlayerPropertyPanel.eAdvancedPropIndex, int>(EEventType.ON_ADVANCED_PROPERTY_UPDATED, MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_PMDamageDecPercent, attrData.GetPMDamageDownPercent());
            }
        }

        // The five healing-increase parts are measured on the GetHealingUpPercent total, with ids
        // 150 to 154. They pop up only and fire no panel event.
        if (p.HealingIncPercent1Specified)
        {
            diff = attrData.GetHealingUpPercent();

            attrData.HealingIncPercent1 = p.HealingIncPercent1;
            id = 150;
            diff = attrData.GetHealingUpPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);

        }
        if (p.HealingIncPercent2Specified)
        {
            diff = attrData.GetHealingUpPercent();
            attrData.HealingIncPercent2 = p.HealingIncPercent2;
            id = 151;
            diff = attrData.GetHealingUpPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);

        }
        if (p.HealingIncPercent3Specified)
        {
            diff = attrData.GetHealingUpPercent();
            attrData.HealingIncPercent3 = p.HealingIncPercent3;
            id = 152;
            diff = attrData.GetHealingUpPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);

        }
        if (p.HealingIncPercent4Specified)
        {
            diff = attrData.GetHealingUpPercent();
            attrData.HealingIncPercent4 = p.HealingIncPercent4;
            id = 153;
            diff = attrData.GetHealingUpPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);

        }
        if (p.HealingIncPercent5Specified)
        {
            diff = attrData.GetHealingUpPercent();
            attrData.HealingIncPercent5 = p.HealingIncPercent5;
            id = 154;
            diff = attrData.GetHealingUpPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);

        }
        // The five healing-decrease parts use GetHealingDownPercent the same way, with ids 155 to
        // 159.
        if (p.HealingDecPercent1Specified)
        {
            diff = attrData.GetHealingDownPercent();
            attrData.HealingDecPercent1 = p.HealingDecPercent1;
            id = 155;
            diff = attrData.GetHealingDownPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);

        }
        if (p.HealingDecPercent2Specified)
        {
            diff = attrData.GetHealingDownPercent();
            attrData.HealingDecPercent2 = p.HealingDecPercent2;
            id = 156;
            diff = attrData.GetHealingDownPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);

        }
        if (p.HealingDecPercent3Specified)
        {
            diff = attrData.GetHealingDownPercent();
            attrData.HealingDecPercent3 = p.HealingDecPercent3;
            id = 157;
            diff = attrData.GetHealingDownPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);

        }
        if (p.HealingDecPercent4Specified)
        {
            diff = attrData.GetHealingDownPercent();
            attrData.HealingDecPercent4 = p.HealingDecPercent4;
            id = 158;
            diff = attrData.GetHealingDownPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);

        }
        if (p.HealingDecPercent5Specified)
        {
            diff = attrData.GetHealingDownPercent();
            attrData.HealingDecPercent5 = p.HealingDecPercent5;
            id = 159;
            diff = attrData.GetHealingDownPercent() - diff;
            FlyProperty(bIsShowAttrBoard, diff, id);

        }

        // BaseHit and BaseMiss are plain whole-number fields read and written through attrData,
        // with ids 87 and 84.
        if (p.BaseHitSpecified)
        {
            diff = p.BaseHit - attrData.BaseHit;
            attrData.BaseHit = p.BaseHit;
            id = 87;
            FlyProperty(bIsShowAttrBoard, diff, id);
        }
        if (p.BaseMissSpecified)
        {
            diff = p.BaseMiss - attrData.BaseMiss;
            attrData.BaseMiss = p.BaseMiss;
            id = 84;
            FlyProperty(bIsShowAttrBoard, diff, id);

        }
        // The base percents are fractional. (int) truncates their change toward zero, so any
        // change smaller than 1 is dropped. Example: 2.5 to 3.4 gives (int)0.9 = 0 and no pop-up,
        // while the new value is still stored.
        if (p.BaseMaxHpPercentSpecified)
        {
            fdiff = p.BaseMaxHpPercent - attrData.BaseMaxHpPercent;
            id = 82;
            FlyProperty(bIsShowAttrBoard, (int)fdiff, id);
            attrData.BaseMaxHpPercent = p.BaseMaxHpPercent;
        }
        // Same as above, with id 86. The value is stored after the pop-up, and that is safe
        // because fdiff was already computed.
        if (p.BasePMAttackPercentSpecified)
        {
            fdiff = p.BasePMAttackPercent - attrData.BasePMAttackPercent;
            id = 86;
            FlyProperty(bIsShowAttrBoard, (int)fdiff, id);
            attrData.BasePMAttackPercent = p.BasePMAttackPercent;
        }

        // This field and the two elemental damage percents below (ids 165, 170, 175) use the same
        // truncated float pattern, with no panel event.
        if (p.DecAddHpDecPercentSpecified)
        {
            fdiff = p.DecAddHpDecPercent - attrData.DecAddHpDecPercent;
            id = 165;
            FlyProperty(bIsShowAttrBoard, (int)fdiff, id);
            attrData.DecAddHpDecPercent = p.DecAddHpDecPercent;
        }


        if (p.ElemDamageIncPercentSpecified)
        {
            fdiff = p.ElemDamageIncPercent - attrData.ElemDamageIncPercent;
            id = 170;
            FlyProperty(bIsShowAttrBoard, (int)fdiff, id);
            attrData.ElemDamageIncPercent = p.ElemDamageIncPercent;
        }

        if (p.ElemDamageDecPercentSpecified)
        {
            fdiff = p.ElemDamageDecPercent - attrData.ElemDamageDecPercent;
            id = 175;
            FlyProperty(bIsShowAttrBoard, (int)fdiff, id);
            attrData.ElemDamageDecPercent = p.ElemDamageDecPercent;
        }

        // The board is shown once, after every field is applied, and only when pop-ups are enabled
        // and the main player existed when Execute began.
        if (bIsShowAttrBoard && player != null)
            player.ShowPropertyBoard();
    }

    /// <summary>
    /// Turns one attribute change into a fly-board event carrying the property id and the signed
    /// change. Negative changes pass through, so drops pop up as well as gains.
    /// </summary>
    private static void FlyProperty(bool bIsShowAttrBoard, long nDiffValue, int nPropertyId)
    {
        // A zero change is filtered out, so unchanged fields stay quiet. Every id passed from
        // Execute is 0 or more, so the id check never filters anything in this class.
        if (bIsShowAttrBoard && nDiffValue != 0 && nPropertyId >= 0)
        {
            CEventManager.Instance.FireEvent(EEventType.ON_SHOW_ATTR_FLY_BOARD, nPropertyId, nDiffValue);
        }
    }
}

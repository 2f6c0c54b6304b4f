/*
 * One tip panel describes a skill from five sources: star soul skills, blood-mix skills, plain
 * passive skills, skill-ex entries with no passive, and exclusive beast skills. Each source has a
 * static opener that unpacks an object array and fires an event. The matching Init method,
 * subscribed while enabled, looks up table rows, fills the icon, name and text, and shows or hides
 * the CD, level, replace and unlock labels. It then calls UpdatePosition, which stacks the visible
 * labels, sizes the background and places the panel beside the tapped button. That button is
 * stored so that Update's touch check ignores taps on it.
 */
using Games.Blood;
using Shark;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;


/// <summary>
/// 技能说明面板
/// </summary>
public class TipStarSoulSkill : ComponentBase
{
    /// <summary>
    /// UpdatePosition recomputes this background's height, and a touch that hits its collider keeps
    /// the panel open.
    /// </summary>
    UIWidget Bg;
    //图标
    UISprite Icon;
    //技能名 
    UILabel Name;
    //CD
    UILabel CDTime;
    //等级
    UILabel Level;
    //描述
    UILabel SkillDesc;
    //替换描述
    UILabel ReplaceDesc;
    //解锁描述
    UILabel UnLockDesc;

    AttributeList m_attrlist;
    /// <summary>
    /// This is the object that opened the tip, stored at the end of each Init method; a touch that
    /// hits its collider does not close the panel.
    /// </summary>
    private GameObject m_ButtonGo;

    /// <summary>
    /// Read from the player data pool on each access, not cached.
    /// </summary>
    private BloodData bloodData
    {
        get { return GameManager.gameManager.PlayerDataPool.BloodData; }
    }

    private StarSoulData StarSoulData
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool.StarSoulData;
        }
    }

    /// <summary>
    /// Widgets are bound before subscribing, so an event never arrives while the labels are null.
    /// BloodSkill carries an extra int, the passive skill id.
    /// </summary>
    void OnEnable()
    {
        //初始化
        InitBind();
        //绑定事件
        CEventManager.Instance.RegisterEvent<int, bool, UnityEngine.Vector3, UnityEngine.GameObject>(EEventType.StarSoul, InitStarSoulSkill);   //星魂
        CEventManager.Instance.RegisterEvent<int, bool, UnityEngine.Vector3, UnityEngine.GameObject>(EEventType.PasSkill, InitNormalPassiveSkill);    //普通被动技能
        CEventManager.Instance.RegisterEvent<int, bool, UnityEngine.Vector3, UnityEngine.GameObject>(EEventType.BloodNoSkill, InitNormalBloodSkill);   //魔神无技能
        CEventManager.Instance.RegisterEvent<int, int, bool, UnityEngine.Vector3, UnityEngine.GameObject>(EEventType.BloodSkill, InitBloodSkill);   //魔神
        CEventManager.Instance.RegisterEvent<int, bool, UnityEngine.Vector3, UnityEngine.GameObject>(EEventType.GShenShou, InitShenShouSkill);   //专属神兽
    }

    void OnDisable()
    {
        //注销事件
        CEventManager.Instance.UnRegisterEvent<int, bool, UnityEngine.Vector3, UnityEngine.GameObject>(EEventType.StarSoul, InitStarSoulSkill);
        CEventManager.Instance.UnRegisterEvent<int, bool, UnityEngine.Vector3, UnityEngine.GameObject>(EEventType.PasSkill, InitNormalPassiveSkill);
        CEventManager.Instance.UnRegisterEvent<int, int, bool, UnityEngine.Vector3, UnityEngine.GameObject>(EEventType.BloodSkill, InitBloodSkill);
        CEventManager.Instance.UnRegisterEvent<int, bool, UnityEngine.Vector3, UnityEngine.GameObject>(EEventType.BloodNoSkill, InitNormalBloodSkill);
        CEventManager.Instance.UnRegisterEvent<int, bool, UnityEngine.Vector3, UnityEngine.GameObject>(EEventType.GShenShou, InitShenShouSkill);
    }

    /// <summary>
    /// Awake and Dispose reuse the enable and disable handlers, the first to bind and subscribe,
    /// the second to unsubscribe.
    /// </summary>
    public override void Awake()
    {
        OnEnable();
    }
    public override void Dispose()
    {
        OnDisable();
        Bg = null;
        Icon = null;
        Name = null;
        CDTime = null;
        Level = null;
        SkillDesc = null;
        ReplaceDesc = null;
        UnLockDesc = null;
        m_attrlist = null;
    }

    /// <summary>
    /// Polled every frame; only touches can close the panel.
    /// </summary>
    public override void Update()
    {
        CheckToClose();
    }

    /// <summary>
    /// 初始化绑定组件
    /// </summary>
    void InitBind()
    {
        m_attrlist = rootTransform.GetComponent<AttributeList>();

        // Slots by index: 0 background, 1 icon, 2 name, 3 CD, 4 level, 5 description, 6 replace
        // text, 7 unlock text.
        Bg = m_attrlist.m_lstGameObj[0].GetComponent<UIWidget>();
        Icon = m_attrlist.m_lstGameObj[1].GetComponent<UISprite>();
        Name = m_attrlist.m_lstGameObj[2].GetComponent<UILabel>();
        CDTime = m_attrlist.m_lstGameObj[3].GetComponent<UILabel>();
        Level = m_attrlist.m_lstGameObj[4].GetComponent<UILabel>();
        SkillDesc = m_attrlist.m_lstGameObj[5].GetComponent<UILabel>();
        ReplaceDesc = m_attrlist.m_lstGameObj[6].GetComponent<UILabel>();
        UnLockDesc = m_attrlist.m_lstGameObj[7].GetComponent<UILabel>();
    }

    /// <summary>
    /// 初始化星魂技能面板
    /// </summary>
    void InitStarSoulSkill(int nId, bool bIsRight, Vector3 pos, GameObject go)
    {
        //技能Id
        Tab_StarSoulSkill entry = DataInstance<Tab_StarSoulSkill>.Instance.GetDataById(nId);
        if (entry == null)
        {
            return;
        }
        // The star soul row only points to a passive skill. The icon, name, cooldown and
        // description come from that passive row, and a missing row leaves the panel as it was.
        Tab_PassiveSkillBase passiveSkillBase = DataInstance<Tab_PassiveSkillBase>.Instance.GetDataById(entry.PassiveSkillId);
        if (passiveSkillBase == null)
        {
            return;
        }
        //普通替换被动
        Tab_PassiveSkillBase replaceSkillBase = DataInstance<Tab_PassiveSkillBase>.Instance.GetDataById(entry.ReplacePassiveSkillId);
        //飞升替换被动
        Tab_PassiveSkillBase invalidSkillBase = DataInstance<Tab_PassiveSkillBase>.Instance.GetDataById(entry.InvalidPassiveSkillId);
        
        UIManager.SetSprite(Icon, passiveSkillBase.Icon);
        UIManager.SetLabel(Name, passiveSkillBase.Name);
        CDTime.gameObject.SetActive(true);
        Level.gameObject.SetActive(false);
        // Cooldown is shown in seconds, floored at 0, followed by a dictionary suffix string.
        UIManager.SetLabel(CDTime, (Mathf.Max(0, GetCoolDownTime(passiveSkillBase.CoolDownTime))) + StrDictionary.GetSimpleString(1662058));
        UIManager.SetLabel(SkillDesc, StrDictionary.GetClientDictionaryString("#{" + passiveSkillBase.SkillDescId + "}"));

        string replace = null;
        //可能存在替换或者失效的技能
        ReplaceDesc.gameObject.SetActive(true);
        // The replace text depends on which of the two extra passive rows exist. Only the flight
        // one uses #{11805}, only the normal one #{11806}, and both use #{11807} with both names.
        // With neither, the label is hidden and replace stays null, so no text is set.
        if (replaceSkillBase == null && invalidSkillBase != null)
        {
            replace = StrDictionary.GetClientDictionaryString("#{11805}", invalidSkillBase.Name);
        }
        else if (replaceSkillBase != null && invalidSkillBase == null)
        {
            replace = StrDictionary.GetClientDictionaryString("#{11806}", replaceSkillBase.Name);
        }
        else if (replaceSkillBase != null && invalidSkillBase != null)
        {
            replace = StrDictionary.GetClientDictionaryString("#{11807}", replaceSkillBase.Name, invalidSkillBase.Name);
        }
        else
        {
            ReplaceDesc.gameObject.SetActive(false);
        }

        if (!string.IsNullOrEmpty(replace))
        {
            UIManager.SetLabel(ReplaceDesc, replace);
        }

        UnLockDesc.gameObject.SetActive(false);
        bool isFly = false;
        //解锁等级
        int startSoulId = this.StarSoulData.GetStarSoulIdBySkillId(nId);
        if (startSoulId < 0)
        {
            startSoulId = this.StarSoulData.GetStarSoulIdByFlySkillId(nId);
            isFly = true;
        }

        Tab_StarSoulUnitBase starSoulUnitEntry = DataInstance<Tab_StarSoulUnitBase>.Instance.GetDataById(startSoulId);
        if (starSoulUnitEntry != null)
        {
            UnLockDesc.gameObject.SetActive(true);
            bool bIsActive = (this.StarSoulData.GetStarSoulLevel(startSoulId)) >= entry.UnLockLevel;
            string className = entry.UnLockLevel.ToString();

            //飞升的检查 
            if (isFly)
            {
                // Flight rows are keyed by star soul id times 10000 plus the unlock level, so id
                // 12 and level 3 look up 120003. If that row is found, its ClassName replaces the
                // plain level number in the text.
                Tab_StarSoulFlyBase flyEntry = DataInstance<Tab_StarSoulFlyBase>.Instance.GetDataById(startSoulId * 10000 + entry.UnLockLevel);
                if (flyEntry != null)
                {
                    className = flyEntry.ClassName;
                }
                bIsActive = this.StarSoulData.GetStarSoulFlyLevel(startSoulId) >= entry.UnLockLevel;
            }

            string unLock = StrDictionary.GetClientDictionaryString(isFly?"#{11816}":"#{11808}", starSoulUnitEntry.Name, className);
            // Quality colour 0 is used when the unlock level is reached and colour 5 when it is
            // not; InitBloodSkill makes the same choice.
            UIManager.SetLabel(UnLockDesc, ChatTool.SetTextColor(bIsActive ? ColorManager.ItemQualityColor[0] : ColorManager.ItemQualityColor[5], unLock));
        }

        //更新坐标
        UpdatePosition(bIsRight, pos);
        m_ButtonGo = go;
    }

    /// <summary>
    /// 初始化魔神技能面板
    /// </summary>
    void InitBloodSkill(int nId, int PassiveSkillId, bool bIsRight, Vector3 pos, GameObject go)
    {
        //技能Id
        Tab_BloodMix entry = DataInstance<Tab_BloodMix>.Instance.GetDataById(nId);
        if (entry == null)
        {
            return;
        }
        // The passive id comes from the event, not from the Tab_BloodMix row; the row only
        // supplies the name used in the unlock text.
        Tab_PassiveSkillBase passiveSkillBase =
            DataInstance<Tab_PassiveSkillBase>.Instance.GetDataById(PassiveSkillId);
        if (passiveSkillBase == null)
        {
            return;
        }

        UIManager.SetSprite(Icon, passiveSkillBase.Icon);
        UIManager.SetLabel(Name, passiveSkillBase.Name);
        UIManager.SetLabel(CDTime, (Mathf.Max(0, GetCoolDownTime(passiveSkillBase.CoolDownTime))) + StrDictionary.GetSimpleString(1662058));
        UIManager.SetLabel(SkillDesc, StrDictionary.GetClientDictionaryString("#{" + passiveSkillBase.SkillDescId + "}"));

        ReplaceDesc.gameObject.SetActive(false);

        CDTime.gameObject.SetActive(true);
        Level.gameObject.SetActive(false);
        UnLockDesc.gameObject.SetActive(true);
        // 是否未激活
        bool bIsActive = true;
        // The skill counts as active when the player's blood data holds a mix with this id. The
        // unlock text always passes #{1672062} as its second argument.
        if (bloodData.GetBloodMixById(nId) == null)
        {
            bIsActive = false;
        }
        string unLock = StrDictionary.GetClientDictionaryString("#{11808}", entry.Name, StrDictionary.GetClientDictionaryString("#{1672062}"));
        UIManager.SetLabel(UnLockDesc, ChatTool.SetTextColor(bIsActive ? ColorManager.ItemQualityColor[0] : ColorManager.ItemQualityColor[5], unLock));
        //更新坐标
        UpdatePosition(bIsRight, pos);
        m_ButtonGo = go;
    }

    /// <summary>
    /// 初始化普通被动技能面板
    /// </summary>
    void InitNormalPassiveSkill(int nId, bool bIsRight, Vector3 pos, GameObject go)
    {
        Tab_PassiveSkillBase passiveSkillBase =
            DataInstance<Tab_PassiveSkillBase>.Instance.GetDataById(nId);
        if (passiveSkillBase == null)
        {
            return;
        }

        UIManager.SetSprite(Icon, passiveSkillBase.Icon);
        UIManager.SetLabel(Name, passiveSkillBase.Name);
        UIManager.SetLabel(CDTime, (Mathf.Max(0, GetCoolDownTime(passiveSkillBase.CoolDownTime))) + StrDictionary.GetSimpleString(1662058));
        UIManager.SetLabel(SkillDesc, StrDictionary.GetClientDictionaryString("#{" + passiveSkillBase.SkillDescId + "}"));

        ReplaceDesc.gameObject.SetActive(false);

        UnLockDesc.gameObject.SetActive(false);
        CDTime.gameObject.SetActive(true);
        Level.gameObject.SetActive(false);
        //更新坐标
        UpdatePosition(bIsRight, pos);
        m_ButtonGo = go;
    }

    /// <summary>
    /// 初始化无技能无被动的魔神技能面板
    /// </summary>
    void InitNormalBloodSkill(int nId, bool bIsRight, Vector3 pos, GameObject go)
    {
        // Uses the Tab_SkillEx row directly, with no passive row behind it.
        Tab_SkillEx entry = DataInstance<Tab_SkillEx>.Instance.GetDataById(nId);
        if (entry == null)
        {
            return;
        }

        // Ids ending in digit 1 use the icon name with "_00" appended: 30011 shows Icon + "_00",
        // while 30012 shows Icon.
        if (nId % 10 == 1)
        {
            UIManager.SetSprite(Icon, entry.Icon + "_00");
        }
        else
        {
            UIManager.SetSprite(Icon, entry.Icon);
        }
        
        UIManager.SetLabel(Name, entry.Name);
        // The text comes from GetSkillHurt at level 0, with two fixed substrings replaced.
        string desc = GetSkillHurt(nId,0).Replace("43596b","ffffff").Replace("1851a6","399ff6");
        UIManager.SetLabel(SkillDesc, desc);

        ReplaceDesc.gameObject.SetActive(false);

        UnLockDesc.gameObject.SetActive(false);
        // The CD label is hidden here. The star soul, blood and normal passive paths set its text
        // and turn it back on, so it shows again on a reused panel.
        CDTime.gameObject.SetActive(false);
        Level.gameObject.SetActive(false);
        //更新坐标
        UpdatePosition(bIsRight, pos);
        m_ButtonGo = go;
    }

    /// <summary>
    /// 专属神兽技能描述面板
    /// </summary>
    void InitShenShouSkill(int nId,bool bIsRight, Vector3 pos, GameObject go)
    {
        // Shows the beast row's Level in the level label and hides the cooldown and unlock lines.
        var entry = DataInstance<Tab_ShenShouSkill>.Instance.GetDataById(nId);
        if (null == entry)
        {
            return;
        }


        Tab_PassiveSkillBase passiveSkillBase =
            DataInstance<Tab_PassiveSkillBase>.Instance.GetDataById(entry.PassiveSkillId);
        if (passiveSkillBase == null)
        {
            return;
        }

        UIManager.SetSprite(Icon, passiveSkillBase.Icon);
        UIManager.SetLabel(Name, passiveSkillBase.Name);
        CDTime.gameObject.SetActive(false);
        // This path reuses the replace label for the beast skill's own description and shows it.
        ReplaceDesc.gameObject.SetActive(true);
        Level.gameObject.SetActive(true);
        UIManager.SetLabel(Level, entry.Level.ToString());
        UIManager.SetLabel(SkillDesc, StrDictionary.GetClientDictionaryString("#{" + passiveSkillBase.SkillDescId + "}"));
        UIManager.SetLabel(ReplaceDesc, StrDictionary.GetClientDictionaryString("#{" + entry.SkillDescId + "}"));

        UnLockDesc.gameObject.SetActive(false);

        //更新坐标
        UpdatePosition(bIsRight, pos);
        m_ButtonGo = go;
    }

    /// <summary>
    /// 计算变身技能伤害
    /// </summary>
    private string GetSkillHurt(int skillid, int skilllevel)
    {
        string str = null;
        Tab_SkillEx table = DataInstance<Tab_SkillEx>.Instance.GetDataById(skillid);
        // Reads the first three ids of TheurgyReplaceIDList, so the list needs at least three
        // entries. Each found row gives BaseValue + SkillLevelValue + skilllevel *
        // TheurgyLevelValue; for example 100 + 20 + 0 * 5 = 120 at level 0.
        Tab_SkillCalculate skillCalculate = DataInstance<Tab_SkillCalculate>.Instance.GetDataById(table.TheurgyReplaceIDList[0]);
        Tab_SkillCalculate skillCalculate1 = DataInstance<Tab_SkillCalculate>.Instance.GetDataById(table.TheurgyReplaceIDList[1]);
        Tab_SkillCalculate skillCalculate2 = DataInstance<Tab_SkillCalculate>.Instance.GetDataById(table.TheurgyReplaceIDList[2]);

        // The number of format arguments follows the first missing row: an empty string if row 0
        // is missing, one if row 1 is missing, two if row 2 is missing, else three. A missing row
        // 1 means row 2 is ignored.
        if (skillCalculate == null)
        {
            return "";
        }
        else if (skillCalculate1 == null)
        {
            str = string.Format(table.TheurgyDesc, (skillCalculate.BaseValue + skillCalculate.SkillLevelValue + skilllevel * skillCalculate.TheurgyLevelValue));
        }
        else if (skillCalculate2 == null)
        {
            str = string.Format(table.TheurgyDesc, (skillCalculate.BaseValue + skillCalculate.SkillLevelValue + skilllevel * skillCalculate.TheurgyLevelValue), (skillCalculate1.BaseValue + skillCalculate1.SkillLevelValue + skilllevel * skillCalculate1.TheurgyLevelValue));
        }
        else
        {
            str = string.Format(table.TheurgyDesc, (skillCalculate.BaseValue + skillCalculate.SkillLevelValue + skilllevel * skillCalculate.TheurgyLevelValue), (skillCalculate1.BaseValue + skillCalculate1.SkillLevelValue + skilllevel * skillCalculate1.TheurgyLevelValue), (skillCalculate2.BaseValue + skillCalculate2.SkillLevelValue + skilllevel * skillCalculate2.TheurgyLevelValue));
        }
        return str;
    }

    /// <summary>
    /// 更新坐标
    /// </summary>
    void UpdatePosition(bool bIsRight, Vector3 pos)
    {
        // Must run after the labels have their text and visibility, because it reads their heights
        // and activeSelf. Each following label is moved down by the previous label's height plus
        // 14; hidden labels are placed but take no space.
        UnityEngine.Vector3 vTransform = SkillDesc.transform.localPosition;
        vTransform.y -= SkillDesc.height + 14;

        ReplaceDesc.transform.localPosition = vTransform;
        if (ReplaceDesc.gameObject.activeSelf)
        {
            vTransform.y -= ReplaceDesc.height + 14;
        }

        UnLockDesc.transform.localPosition = vTransform;
        if (UnLockDesc.gameObject.activeSelf)
        {
            vTransform.y -= UnLockDesc.height;
        }

        // Example: a description at y -40 with height 60 puts the replace label at -114. A replace
        // height of 30 puts the unlock label at -158, and an unlock height of 24 ends at -182, so
        // the background height becomes 192.
        Bg.height = (int)Mathf.Abs(vTransform.y) + 10;
        int width = Bg.width;
        // The panel is offset by half its width to the right or the left of the given position,
        // depending on bIsRight.
        if (bIsRight)
        {
            pos.x += width / 2f;
        }
        else
        {
            pos.x -= width / 2f;
        }
        // If pos.y plus half the first UIRoot's manual height is below the background height,
        // pos.y is raised to the background height minus that half. With manual height 720 and
        // background 192, pos.y -300 gives 60 < 192, so pos.y becomes -168.
        var _height = UIRoot.list[0].manualHeight / 2f;
        if (pos.y + (_height) < Bg.height)
        {
            pos.y = Bg.height - _height;
        }
        rootTransform.localPosition = pos;
    }

    void CheckToClose()
    {
        // 移动端
        if (Input.touchCount > 0)
        {
            // Starts as a close request. Any touch that is moving, cancelled or held still, or
            // whose ray hits the background or the opening button, cancels it.
            bool bClickBtn = true;

            // 遍历全部触碰对象
            for (int i = 0; i < Input.touchCount; ++i)
            {
                Touch touch = Input.GetTouch(i);
                // 如果存在按住不放的情况，则不关闭界面
                if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Stationary)
                {
                    bClickBtn = false;
                    break;
                }

                // Every collider on the ray is checked, not only the nearest, so a hit on the
                // panel behind another collider still counts.
                RaycastHit[] vhits = Physics.RaycastAll(UICamera.mainCamera.ScreenPointToRay(touch.position));
                foreach (RaycastHit vhit in vhits)
                {
                    if (vhit.collider.gameObject == Bg.gameObject)
                    {
                        bClickBtn = false;
                        break;
                    }
                    if (vhit.collider.gameObject == m_ButtonGo)
                    {
                        bClickBtn = false;
                        break;
                    }
                }

                if (!bClickBtn)
                {
                    break;
                }
            }

            // With no touches nothing happens; a close needs every touch to be in Began or Ended
            // phase and off the panel and the button.
            if (bClickBtn)
            {
                OnCloseBtnClick();
            }
        }
    }

    float GetCoolDownTime(int nId)
    {
        float Cd = 0;
        Tab_CoolDownTime entry = DataInstance<Tab_CoolDownTime>.Instance.GetDataById(nId);
        {
            if (entry != null)
            {
                // CDTime is in milliseconds, so 1500 becomes 1.5; an unknown id gives 0.
                Cd = entry.CDTime / 1000.0f;
            }
        }
        return Cd;
    }

    public void OnCloseBtnClick()
    {
        // Closes UI 266; the star soul result tip closes UI 245 instead.
        UIManager.CloseUI(266);
    }

    /// <summary>
    /// The param array holds the event arguments in order: id, side flag, position and button. The
    /// blood variant has the passive id second and shifts the rest by one.
    /// </summary>
    public static void OnOpenStarSoulSkillTip(bool bSucc, object[] param)
    {
        CEventManager.Instance.FireEvent<int, bool, UnityEngine.Vector3, UnityEngine.GameObject>(EEventType.StarSoul, (int)param[0], (bool)param[1], (UnityEngine.Vector3)param[2], (GameObject)param[3]);
    }

    public static void OnOpenBloodSkillTip(bool bSucc, object[] param)
    {
        CEventManager.Instance.FireEvent<int, int, bool, Vector3, GameObject>(EEventType.BloodSkill, (int)param[0], (int)param[1], (bool)param[2], (UnityEngine.Vector3)param[3], (GameObject)param[4]);
    }

    public static void OnOpenBloodNoSkillTip(bool bSucc, object[] param)
    {
        CEventManager.Instance.FireEvent<int, bool, UnityEngine.Vector3, UnityEngine.GameObject>(EEventType.BloodNoSkill, (int)param[0], (bool)param[1], (UnityEngine.Vector3)param[2], (GameObject)param[3]);
    }

    public static void OnOpenNormalPassiceSkill(bool bSucc, object[] param)
    {
        CEventManager.Instance.FireEvent<int, bool, UnityEngine.Vector3, UnityEngine.GameObject>(EEventType.PasSkill, (int)param[0], (bool)param[1], (UnityEngine.Vector3)param[2], (GameObject)param[3]);
    }

    public static void OnOpenShenShouSkill(bool bSucc, object[] param)
    {
        CEventManager.Instance.FireEvent<int, bool, UnityEngine.Vector3, UnityEngine.GameObject>(EEventType.GShenShou, (int)param[0], (bool)param[1], (UnityEngine.Vector3)param[2], (GameObject)param[3]); 
    }
}

/*
 * Drives the star-sky cultivation page, which shows two skill grids, two attribute panels and two
 * upgrade progress bars, one of each for the Yang side and one for the Yin side. Everywhere in the
 * page, index 1 means Yang and index 2 means Yin, and a level-up table row id is built as index *
 * 10000 + current level. Init must run first, because it caches the widgets that the refresh
 * methods read. The ON_SUITABLEOBJ_ENABLE event redraws the whole page, and the STAR_SKY_LEVEL
 * event redraws one side with an animated bar. Level-up clicks only send a request packet, and the
 * redraw happens when the level event arrives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Shark;
using Games.Item;
using ixlavo.hotfix;

public class StarSkyWu : ComponentBase
{
    private StarSkyData StarSkyData { get { return GameManager.gameManager.PlayerDataPool.StarSkyData; } }
    // 左侧的父物体(阴星宿，阳星宿)
    private UIScrollView m_YangView;
    private UIGrid m_YangGrid;
    private UIScrollView m_YinView;
    private UIGrid m_YinGrid;
    // 属性父物体
    private GameObject[] Attr;
    // 阴经验条
    private UILabel YinCost;
    private UILabel YinLevel;
    // 阳经验条
    private UILabel YangCost;
    private UILabel YangLevel;
    
    // 阴阳图标
    private UISprite YinSprite;
    private UISprite YangSprite;
    // 星宿石界面
    private PetSoulStoneUILogic StonePanel;
    // 升级经验条父物体
    private GameObject[] Exp;

    private GameObject m_FenJie;
    private GameObject YangBtn;
    private GameObject YinBtn;

    /// <summary>
    /// Init runs before the first HandleOnEnable call because every refresh step reads the fields
    /// that Init caches. The handlers are registered only after that initial draw.
    /// </summary>
    public override void Awake()
    {
        Init();
        HandleOnEnable(rootObj.name);

        CEventManager.Instance.RegisterEvent<string>(EEventType.ON_SUITABLEOBJ_ENABLE, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<int>(EEventType.STAR_SKY_LEVEL, LevelUp);
    }

    /// <summary>
    /// The events and the three onClick lists filled in Init are unregistered here before the
    /// cached references are cleared.
    /// </summary>
    public override void Dispose()
    {
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ON_SUITABLEOBJ_ENABLE, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.STAR_SKY_LEVEL, LevelUp);
        var att = rootTransform.GetComponent<AttributeList>();
        for (int i = 0; i < 3; i ++)
        {
            Utils.RemoveButtonOnClickEnvent(att.m_lstUIButton[i]);
        }

        m_YangView = null;
        m_YangGrid = null;
        m_YinView = null;
        m_YinGrid = null;
        Attr = null;
        YinCost = null;
        YinLevel = null;
        YangCost = null;
        YangLevel = null;
        YinSprite = null;
        YangSprite = null;
        StonePanel = null;
        m_FenJie = null;
        YangBtn = null;
        YinBtn = null;
    }


    /// <summary>
    /// The slot numbers are fixed by the prefab's AttributeList. Attr and Exp are stored in reverse
    /// slot order so that Attr[0] and Exp[0] belong to Yang (index 1). Object 6 is the Yin level-up
    /// button and object 7 is the Yang one.
    /// </summary>
    private void Init()
    {
        Attr = new GameObject[2];
        Exp = new GameObject[2];
        var att = GetAttrList();
        m_YangView = att.m_lstGameObj[0].GetComponent<UIScrollView>();
        m_YangGrid = att.m_lstGameObj[1].GetComponent<UIGrid>();
        m_YinView = att.m_lstGameObj[2].GetComponent<UIScrollView>();
        m_YinGrid = att.m_lstGameObj[3].GetComponent<UIGrid>();
        Attr[1] = att.m_lstGameObj[4];
        Attr[0] = att.m_lstGameObj[5];
        Exp[0] = att.m_lstGameObj[9];
        Exp[1] = att.m_lstGameObj[10];
        YinCost = att.m_lstLabel[0];
        YinLevel = att.m_lstLabel[1];
        YangCost = att.m_lstLabel[2];
        YangLevel = att.m_lstLabel[3];
        YinSprite = att.m_lstSprite[0];
        YangSprite = att.m_lstSprite[1];
        att.m_lstUIButton[0].onClick.Add(new EventDelegate(OnStoneBtnClick));
        att.m_lstUIButton[1].onClick.Add(new EventDelegate(OnGetBtnClick));
        att.m_lstUIButton[2].onClick.Add(new EventDelegate(OnTunShiBtnClick));
        // Both level-up buttons share one handler, which tells them apart by parsing the
        // GameObject name. The buttons must therefore be named "1" or "2".
        UIEventListener.Get(att.m_lstGameObj[6]).onClick = OnLevelUpBtnClick;
        UIEventListener.Get(att.m_lstGameObj[7]).onClick = OnLevelUpBtnClick;
        StonePanel = CheckAndAddComp<PetSoulStoneUILogic>(att.m_lstGameObj[8], true);
        m_FenJie = att.m_lstUIButton[2].gameObject;
        YangBtn = att.m_lstGameObj[7];
        YinBtn = att.m_lstGameObj[6];
    }

    /// <summary>
    /// The event fires for many objects, so it only redraws when the name matches this component's
    /// root.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
            return;
        UpdateSkill();
        UpdateAttr(1, false);
        UpdateAttr(2, false);
        SetLevel(1, false);
        SetLevel(2, false);
    }

    // 更新技能   阴星宿是被动技能  阳星宿是主动技能
    private void UpdateSkill()
    {
        // 阴星宿

        int i = 0;
        // At most 9 entries are shown. Existing grid children are reused in order, and child 0 is
        // cloned when more slots are needed, so each grid needs at least one template child.
        foreach (var data in DataInstance<Tab_StarSkyPassiveSkill>.Instance.GetData())
        {
            if (i >= 9)
                break;
            GameObject skill = null;
            if (i < m_YinGrid.transform.childCount)
            {
                skill = m_YinGrid.transform.GetChild(i).gameObject;
            }
            else
            {
                skill = GameObject.Instantiate(m_YinGrid.transform.GetChild(0).gameObject, m_YinGrid.transform);
            }
            // The row is named by the table key before the skill lookup. If the lookup fails,
            // `continue` skips `i++`, so the next entry overwrites this same slot, including its
            // name.
            skill.name = data.Key.ToString();
            UIEventListener.Get(skill).onClick = OnSkillYinBtnClick;
            
            var skillinfo = DataInstance<Tab_PassiveSkillBase>.Instance.GetDataById(data.Value.PassiveSkillId);

            if (skillinfo == null)
                continue;

            UIManager.SetSprite(skill.transform.Find("Icon").GetComponent<UISprite>(), skillinfo.Icon);

            // The Lock overlay is hidden on the first owned-skill match. Each non-matching entry
            // checked before that match sets it active, so it ends active only when nothing
            // matches. If OwnSkillInfo is empty, the overlay keeps its previous state.
            for (int j = 0; j < GameManager.gameManager.PlayerDataPool.OwnSkillInfo.Length; j ++)
            {
                if (GameManager.gameManager.PlayerDataPool.OwnSkillInfo[j].SkillId == data.Value.PassiveSkillId)
                {
                    skill.transform.Find("Lock").gameObject.SetActive(false);
                    break;
                }
                skill.transform.Find("Lock").gameObject.SetActive(true);
            }
            i++;
        }
        m_YinGrid.Reposition();
        m_YinView.ResetPosition();
        // 阳星宿
        i = 0;
        foreach (var data in DataInstance<Tab_StarSkySkillBase>.Instance.GetData())
        {
            if (i >= 9)
                break;
            GameObject skill = null;
            if (i < m_YangGrid.transform.childCount)
            {
                skill = m_YangGrid.transform.GetChild(i).gameObject;
            }
            else
            {
                skill = GameObject.Instantiate(m_YangGrid.transform.GetChild(0).gameObject, m_YangGrid.transform);
            }

            // Unlike the Yin loop, the name and click handler are set only after the skill lookup
            // succeeds. A failed lookup leaves the reused slot exactly as it was.
            var skillinfo = DataInstance<Tab_SkillEx>.Instance.GetDataById(data.Value.SkllExId);
            
            if (skillinfo == null)
            {
                continue;
            }
            skill.name = data.Key.ToString();
            UIEventListener.Get(skill).onClick = OnSkillYangBtnClick;

            UIManager.SetSprite(skill.transform.Find("Icon").GetComponent<UISprite>(), skillinfo.Icon);
            
            for (int j = 0; j < GameManager.gameManager.PlayerDataPool.OwnSkillInfo.Length; j ++)
            {
                if (GameManager.gameManager.PlayerDataPool.OwnSkillInfo[j].SkillId == data.Value.SkllExId)
                {
                    skill.transform.Find("Lock").gameObject.SetActive(false);
                    break;
                }
                skill.transform.Find("Lock").gameObject.SetActive(true);
            }
            i++;
        }
        m_YangGrid.Reposition();
        m_YangView.ResetPosition();
    }
    // 更新属性值
    private void UpdateAttr(int Attrid,bool isLevel)
    {
        // Attrid is 1 for Yang or 2 for Yin. For example, Yang at level 7 reads row 10007 for the
        // current values and row 10008 for the preview.
        GameObject go = Attr[Attrid - 1];
        int lv = -1;
        // 阳星宿
        if (Attrid == 1)
        {
            lv = StarSkyData.YangLevel;
        }
        // 阴星宿
        if (Attrid == 2)
        {
            lv = StarSkyData.YinLevel;
        }
        // Any Attrid other than 1 or 2 leaves lv at -1 and draws nothing.
        if (lv == -1)
        {
            return;
        }
        int id = Attrid * 10000 + lv;
        // 当前等级显示的属性
        var data = DataInstance<Tab_StarSkyLevelUp>.Instance.GetDataById(id);
        if (data == null)
            return;
        // 下一级 
        var nextData = Shark.DataInstance<Tab_StarSkyLevelUp>.Instance.GetDataById(id + 1);
        // 总属性
        int allattr = 0;
        // Row i + 1 of the panel shows attribute i, so the panel needs one more child than
        // AttrIdList has entries.
        for (int i = 0; i < data.AttrIdList.Count; i++)
        {
            var attr = DataInstance<Tab_AttrPowerBase>.Instance.GetDataById(data.AttrIdList[i]);
            if (attr == null)
            {
                // A missing power entry stops the redraw here, so earlier rows stay updated while
                // the header and total keep their old text.
                return;
            }
            // Each term is truncated separately before it is summed. For example, a ratio of 1.5
            // with a value of 3 adds 4, not 4.5.
            allattr += (int)(attr.Ratio * data.AttrValueList[i]);
            // Child i+1 is the row for attribute i, and child 0 is the level header. The name
            // label is built from the attribute id.
            go.transform.GetChild(i + 1).GetChild(0).GetComponent<UILabel>().text = UITool.GetFormatAttrName(data.AttrIdList[i]);
            go.transform.GetChild(i + 1).GetChild(1).GetComponent<UILabel>().text = data.AttrValueList[i].ToString();
            // When no next-level row exists, the preview column (child 3) is hidden, which marks
            // the maximum level.
            if (nextData != null)
            {
                go.transform.GetChild(i + 1).GetChild(2).GetComponent<UILabel>().text = nextData.AttrValueList[i].ToString();
                go.transform.GetChild(i + 1).GetChild(3).gameObject.SetActive(true);
            }
            else
            {
                go.transform.GetChild(i + 1).GetChild(3).gameObject.SetActive(false);
            }
            if (isLevel)
            {
                EffectManager.Instance.CreateEffect("UIEffect/BG_ui_huoyuedu_shuxingtisheng_01", go.transform.GetChild(i + 1).Find("Effect").gameObject, 0, "BG_ui_huoyuedu_shuxingtisheng_01", 1000);
            }
        }
        go.transform.GetChild(0).GetChild(1).GetComponent<UILabel>().text = lv.ToString();
        if (nextData != null)
        {
            go.transform.GetChild(0).GetChild(2).GetComponent<UILabel>().text = (lv + 1).ToString();
            go.transform.GetChild(0).GetChild(3).gameObject.SetActive(true);
        }
        else
        {
            go.transform.GetChild(0).GetChild(3).gameObject.SetActive(false);
        }
        // The panel's own label shows the weighted total computed above.
        go.GetComponent<UILabel>().text = allattr.ToString();

        // 升级播放特效
        if (isLevel)
        {
            EffectManager.Instance.CreateEffect("UIEffect/BG_ui_huoyuedu_shuxingtisheng_01", go.transform.GetChild(0).Find("Effect").gameObject, 0, "BG_ui_huoyuedu_shuxingtisheng_01", 1000);
        }
    }

    // 设置等级
    private void SetLevel(int i, bool isLevel)
    {
        // SetLevel uses the same index meaning as UpdateAttr: 1 reads the Yang level and Yang
        // money, and 2 reads the Yin ones.
        GameObject go = Exp[i - 1];
        int lv = -1;
        long nowMoney = 0;
        // 阳星宿
        if (i == 1)
        {
            lv = StarSkyData.YangLevel;
               nowMoney = StarSkyData.YangNowMoney;
        }
        // 阴星宿
        if (i == 2)
        {
            lv = StarSkyData.YinLevel;
            nowMoney = StarSkyData.YinNowMoney;
        }
        if (lv < 0)
        {
            return;
        }
        int id = i * 10000 + lv;
        // 当前等级显示的属性
        var data = DataInstance<Tab_StarSkyLevelUp>.Instance.GetDataById(id);
        if (data == null)
            return;
        
        // The bar measures the owned amount of the level's currency against its cost, not
        // accumulated experience. For example, owning 150 against a cost of 100 gives a fill of
        // 1.5.
        var have = GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(data.MoneyType);
        // 升级消费的金额
        go.transform.Find("cost").GetComponent<UILabel>().text = have + "/" + data.MoneyCost;
        UISprite exp = go.transform.GetChild(0).GetComponent<UISprite>();
        if (isLevel)
        {
            //  播放更新经验动画
            AddAndProcessCoroutine(UpdateExp(isLevel, exp.fillAmount, (have / (float)data.MoneyCost), exp));
        }
        // The fill is set immediately as well. On a level-up, the coroutine replaces this value
        // again after its first wait.
        exp.fillAmount = have / (float)data.MoneyCost;
    }

    /// <summary>
    /// The first pass raises the fill from oldexp to full in 0.1 steps, one every 0.02 s. For
    /// example, from 0.35 it shows 0.35, 0.45, and so on up to 0.95, which is 7 steps.
    /// </summary>
    IEnumerator UpdateExp(bool isLevel, float oldexp, float nowexp, UISprite go)
    {
        if (isLevel)
        {
            for (float j = oldexp; j < 1 ; j += 0.1f)
            {
                yield return new WaitForSeconds(0.02f);
                go.fillAmount = j;
            }
            // The side index is recovered from the name of the bar sprite's parent, so the Exp
            // objects must be named "1" and "2".
            UpdateAttr(int.Parse(go.parent.name), isLevel);
        }

        // Second pass: the bar climbs again from 0 up to the new fill.
        for (float j = 0; j < Mathf.Min(nowexp, 1f); j += 0.1f)
        {
            yield return new WaitForSeconds(0.02f);
            go.fillAmount = j;
        }
        // The loop stops short of the target in 0.1 steps, so the exact value is set last. A value
        // above 1 is kept as is.
        go.fillAmount = nowexp;
    }

    // 更新红点
    private void UpDateRedPoint()
    {
        // The decomposition red dot and the two level-up red dots each mirror a StarSkyData check,
        // using the same 1 = Yang and 2 = Yin indexing.
        bool flag = false;
        // 分解
        flag = StarSkyData.CanFenJie();
        m_FenJie.transform.Find("Red").gameObject.SetActive(flag);
        flag = StarSkyData.CanLevelUp(1);
        YangBtn.transform.Find("Red").gameObject.SetActive(flag);
        flag = StarSkyData.CanLevelUp(2);
        YinBtn.transform.Find("Red").gameObject.SetActive(flag);
    }
    // 升级之后
    private void LevelUp(int i)
    {
        // The side is animated first. The skill grids are then redrawn so that their lock overlays
        // reflect the current owned-skill list.
        SetLevel(i, true);
        UpdateSkill();
    }

    // 星宿石
    private void OnStoneBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        StonePanel.ShowPanel(3, -1);
    }

    // 升级
    private void OnLevelUpBtnClick(GameObject go)
    {
        int type = -1;
        if (!int.TryParse(go.name, out type))
            return;
        if (type > 2 && type < 1)
            return;
        // Any parsed value other than 1 falls through to the Yin level.
        int lv = 0;
        if (type == 1)
        {
            lv = StarSkyData.YangLevel;
        }
        else
        {
            lv = StarSkyData.YinLevel;
        }

        // After this line, type holds the combined row id, for example 20004 for Yin at level 4,
        // and that id is what the packet carries.
        type = type * 10000 + lv;
        var data = DataInstance<Tab_StarSkyLevelUp>.Instance.GetDataById(type);
        // The request is sent only when the owned currency covers the cost shown on the progress
        // bar.
        if (GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(data.MoneyType) < data.MoneyCost)
        {
            return;
        }
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_StarSkyLevelUp_Ask packet = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_StarSkyLevelUp_Ask();
        packet.Type = type;
        NetworkSystem.Instance.SendMessage(packet);
    }

    // 被动技能点击
    public void OnSkillYinBtnClick(GameObject go)
    {
        int id;
        if (!int.TryParse(go.name, out id))
            return;
        var skill = DataInstance<Tab_StarSkyPassiveSkill>.Instance.GetDataById(id);
        if (skill == null)
            return;

        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);

        bool isright = true;
        // The icon position is converted into UI-root space. An icon on the right half, for
        // example at x = 100, gets its tip anchored at x = 68 and shown to the left (isright
        // false). An icon on the left half shifts 32 to the right.
        Vector3 offset = UIRoot.list[0].transform.InverseTransformPoint(go.transform.position);
        if (offset.x > 0)
        {
            offset.x -=32;
            isright = false;
        }
        else
        {
            offset.x += 32;
        }

        offset.y += 32;

        // The row name is a Tab_StarSkyPassiveSkill key, and the tip is given the passive skill id
        // that the key maps to.
        PopTip.Instance.ToPopNormalPassiveSkillTips(skill.PassiveSkillId, isright, offset, go);
    }

    // 阳星宿
    private void OnSkillYangBtnClick(GameObject go)
    {
        int id = -1;
        if (!int.TryParse(go.name, out id))
            return;
        var skill = DataInstance<Tab_StarSkySkillBase>.Instance.GetDataById(id);
        if (skill == null)
            return;
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);

        bool isright = true;
        Vector3 offset = UIRoot.list[0].transform.InverseTransformPoint(go.transform.position);
        if (offset.x > 0)
        {
            offset.x -= 32;
            isright = false;
        }
        else
        {
            offset.x += 32;
        }

        offset.y += 32;

        // The row name is a Tab_StarSkySkillBase key, and its SkllExId is what goes to the tip,
        // through the same tip call the passive grid uses.
        PopTip.Instance.ToPopNormalPassiveSkillTips(skill.SkllExId, isright, offset, go);
    }

    private void OnGetBtnClick()
    {
        UIManager.ShowUI(463, null, new object[0]);
    }

    private void OnTunShiBtnClick()
    {
        UIManager.ShowUI(464, null, new object[0]);
    }
}

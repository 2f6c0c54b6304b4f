/*
 * Drives one skill icon slot and its tooltip, lock overlay and effects. There are two entry
 * points. InitSkillItem loads a passive skill from Tab_PassiveSkillBase and sets the lock.
 * InitBloodSkill loads a Tab_SkillEx skill, picks its icon variant and keeps the lock off. Both
 * call InitInspector to bind child objects and the click handler. OnSkillBtnClick positions a
 * tooltip beside the icon and uses m_MixId to choose between the replacement tooltip and the plain
 * one. OpenReEff and InitSkillReEff control the replacement marker by comparing mix ids.
 * PlaySkillEffect flashes a "Lock" child under m_ActEff while an unlock effect plays.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Shark;
using ixlavo;
using Games;

public class BloodSkillItem : ComponentBase
{
    private UISprite m_Icon;
    private GameObject m_Lock;
    private int m_SkillId;
    private int m_MixId;
    private GameObject m_ActEff;
    private GameObject m_ReEff;

    private GameObject m_Skill;

    private void InitInspector()
    {
        AttributeList mainRootAttr = rootTransform.GetComponent<AttributeList>();
        List<GameObject> lists = mainRootAttr.m_lstGameObj;
        m_Lock = lists[0];
        m_ActEff = lists[1];
        m_ReEff = lists[2];
        // Depends on the prefab list order: lock, activation effect, replacement effect and skill
        // anchor.
        m_Skill = lists[3];

        List<UISprite> lissprite = mainRootAttr.m_lstSprite;
        m_Icon = lissprite[0];

        mainRootAttr.m_lstUIButton[0].onClick.Add(new EventDelegate(new EventDelegate.Callback(OnSkillBtnClick)));
    }
    public override void Dispose()
    {
        AttributeList mainRootAttr = rootObj.GetComponent<AttributeList>();
        // Only one button is wired in InitInspector, so only index 0 is unhooked.
        for (int i = 0; i < 1; i++)
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(mainRootAttr.m_lstUIButton[i]);

        m_Lock = null;
        m_ActEff = null;
        m_ReEff = null;
        m_Skill = null;
        m_Icon = null;
    }
    public void InitSkillItem(int SkillId, bool IsLock, int MixId) //初始化被动技能
    {
        InitInspector();
        Tab_PassiveSkillBase SkillInfo = DataInstance<Tab_PassiveSkillBase>.Instance.GetDataById(SkillId);
        if (SkillInfo != null)
        {
            // A missing row leaves the previous sprite, but the id, mix id and lock are still set
            // below.
            m_Icon.spriteName = SkillInfo.Icon;
        }
        m_SkillId = SkillId;
        m_MixId = MixId;
        m_Lock.SetActive(IsLock);
    }
    public void OpenReEff(int MixId)
    {
        // The marker shows when this slot's mix id is at or below the given one. With m_MixId 3, a
        // MixId of 5 shows it and a MixId of 2 hides it.
        if (m_MixId <= MixId)
        {
            m_ReEff.SetActive(true);
        }
        else
        {
            m_ReEff.SetActive(false);
        }
    }

    public void InitSkillReEff()
    {
        // The effect is created only when exactly one child is present. With zero or two or more
        // children, nothing is added.
        if (m_ReEff.transform.childCount == 1)
        {
            EffectManager.Instance.CreateEffect("UIEffect/BG_ui_xuemaironghe_10", m_ReEff, 0, "BG_FirstEffect");
        }
    }

    public void OnActEff(int MixId)
    {
        // The MixId argument is not used; the effect is the same for any id.
        PlaySkillEffect();
    }

    public void PlaySkillEffect()
    {
        // Needs a child named "Lock" under m_ActEff, or Find returns null and this throws.
        m_ActEff.transform.Find("Lock").gameObject.SetActive(true);
        EffectManager.Instance.CreateEffect("UIEffect/BG_UI_SB_jinengjiesuo_01", m_ActEff, 0, "BG_FirstEffect", 5000);
        // Runs on StartCoroutineManager rather than this component, so the 0.2-second hide runs
        // independently of it.
        StartCoroutineManager.inst.StartCoroutine(CloseLock(m_ActEff));
    }

    //延迟关闭 0.2s
    IEnumerator CloseLock(GameObject vObj)
    {
        yield return new WaitForSeconds(0.2f);
        vObj.transform.Find("Lock").gameObject.SetActive(false);
    }
//武学页签
    public void InitBloodSkill(int SkillId, int MixId = -1) //初始化武学技能
    {
        InitInspector();
        Tab_SkillEx SkillInfo = DataInstance<Tab_SkillEx>.Instance.GetDataById(SkillId);
        if (SkillInfo != null)
        {
            // The fields are updated only when the row exists. Otherwise m_MixId keeps its old
            // value.
            m_SkillId = SkillId;
            m_Lock.SetActive(false);
            m_MixId = MixId;
            //根据职业判断图标
            if (SkillId % 10 == 1)
            {
                m_Icon.spriteName = SkillInfo.Icon + "_00";//修仙
            }
            else
            {
                m_Icon.spriteName = SkillInfo.Icon;//佛武
            }
        }
    }

    public void OnSkillBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        GameObject SkillPos = m_Skill;
        bool IsLeft = true;
        // The anchor is converted to UIRoot-local space. A positive x means the right half, so the
        // tip moves 32 units left and opens to the left. Otherwise it moves 32 right. The y value
        // is always raised by 32.
        Vector3 TipPos = UIRoot.list[0].transform.InverseTransformPoint(SkillPos.transform.position);
        if (TipPos.x > 0)
        {
            TipPos.x = TipPos.x - 64 / 2;
            IsLeft = false;
        }
        else
        {
            TipPos.x = TipPos.x + 64 / 2;
        }
        TipPos.y = TipPos.y + 64 / 2;

        // InitBloodSkill defaults to -1, which picks the plain tooltip. Any other mix id shows the
        // replacement tooltip.
        if (m_MixId != -1)
        {
            //点击武学，有替换的武学技能
            PopTip.Instance.ToPopBloddSkillTips(m_MixId, m_SkillId, IsLeft, TipPos, SkillPos);
        }
        else
        {
            //点击武学，没有替换的武学技能
            PopTip.Instance.ToPopNormalBloodSkilLTips(m_SkillId, IsLeft, TipPos, SkillPos);
        }
    }
}

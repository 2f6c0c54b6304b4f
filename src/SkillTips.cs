/*
 * Shows a skill tooltip at a given position with the skill's name, icon and a level-scaled
 * description. Awake binds the labels and sprite from the attribute list and listens for
 * root-object enable and disable broadcasts. Those broadcasts add or remove the SkillTips_Init
 * subscription when the name matches this root, so Init responds only while the matching root is
 * enabled. Init finds the owned level and fills in the text, and GetSkillHurt formats up to three
 * computed values into the description.
 */
using UnityEngine;
using Shark;

public class SkillTips : ComponentBase
{
    public GameObject m_MyPanel;
    public UILabel m_SkillName;
    public UISprite m_SkillIcon;
    public UILabel m_SkillDes;

    public override void Awake()
    {
        var attrList = GetAttrList();
        m_MyPanel = attrList.m_lstGameObj[0];

        m_SkillName = attrList.m_lstGameObj[1].GetComponent<UILabel>();
        m_SkillIcon = attrList.m_lstGameObj[2].GetComponent<UISprite>();
        m_SkillDes = attrList.m_lstGameObj[3].GetComponent<UILabel>();

        // Called once directly so a root that is already enabled at Awake is subscribed without
        // waiting for a broadcast.
        HandleOnEnable(rootObj.name);

        CEventManager.Instance.RegisterEvent<string>(EEventType.UIObject_RootObj_OnEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UIObject_RootObj_OnDisable, HandleOnDisable);
    }

    public void HandleOnEnable(string vStr)
    {
        // Enable broadcasts carry a root name, and only the one that IsEqualObjName matches to
        // this component's root acts.
        if (!IsEqualObjName(vStr))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent<Vector3, int>(EEventType.SkillTips_Init, Init);
    }
    
    public override void Dispose()
    {
        // Removes the Init subscription for this root, then drops both broadcast listeners.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIObject_RootObj_OnEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIObject_RootObj_OnDisable, HandleOnDisable);
    }

    public void HandleOnDisable(string vStr)
    {
        if (!IsEqualObjName(vStr))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent<Vector3, int>(EEventType.SkillTips_Init, Init);
    }

    public void Init(Vector3 vPos, int nSkillId)
    {
        m_MyPanel.transform.localPosition = vPos;

        var skilllevl = -1;
        // There is no break, so the last matching entry wins. An unowned skill keeps -1 and is
        // then shown at level 0.
        for (int i = 0; i < GameManager.gameManager.PlayerDataPool.OwnSkillInfo.Length; i++)
        {
            if (GameManager.gameManager.PlayerDataPool.OwnSkillInfo[i].SkillId == nSkillId)
            {
                skilllevl = GameManager.gameManager.PlayerDataPool.OwnSkillInfo[i].SkillLevel;
            }
        }
        if (skilllevl == -1)
        {
            skilllevl = 0;
        }
        var skillinfo = DataInstance<Tab_SkillEx>.Instance.GetDataById(nSkillId);

        m_SkillName.text = skillinfo.Name;
        // Two fixed substrings of the formatted description are rewritten into two others before
        // display.
        m_SkillDes.text = GetSkillHurt(nSkillId, skilllevl).Replace("43596b", "ffffff").Replace("1851a6", "399ff6");
        m_SkillIcon.spriteName = skillinfo.Icon;
    }


    private string GetSkillHurt(int skillid, int skilllevel)
    {
        string s;

        var skillinfo = DataInstance<Tab_SkillEx>.Instance.GetDataById(skillid);
        // Reading index 2 requires TheurgyReplaceIDList to have at least three entries.
        var skillvalueinfo1 = DataInstance<Tab_SkillCalculate>.Instance.GetDataById(skillinfo.TheurgyReplaceIDList[0]);
        var skillvalueinfo2 = DataInstance<Tab_SkillCalculate>.Instance.GetDataById(skillinfo.TheurgyReplaceIDList[1]);
        var skillvalueinfo3 = DataInstance<Tab_SkillCalculate>.Instance.GetDataById(skillinfo.TheurgyReplaceIDList[2]);

        // Missing rows set how many values are formatted: a missing first row gives an empty
        // string, a missing second gives one value, and a missing third gives two.
        if (skillvalueinfo1 == null)
        {
            return "";
        }
        if (skillvalueinfo2 == null)
        {
            // Each value is BaseValue + SkillLevelValue + level*TheurgyLevelValue. For example,
            // 100 + 20 + 3*15 = 165.
            s = string.Format(skillinfo.TheurgyDesc,
                (skillvalueinfo1.BaseValue + skillvalueinfo1.SkillLevelValue +
                 skilllevel*skillvalueinfo1.TheurgyLevelValue));
        }
        else if (skillvalueinfo3 == null)
        {
            s = string.Format(skillinfo.TheurgyDesc,
                (skillvalueinfo1.BaseValue + skillvalueinfo1.SkillLevelValue +
                 skilllevel*skillvalueinfo1.TheurgyLevelValue),
                (skillvalueinfo2.BaseValue + skillvalueinfo2.SkillLevelValue +
                 skilllevel*skillvalueinfo2.TheurgyLevelValue));
        }
        else
        {
            s = string.Format(skillinfo.TheurgyDesc,
                (skillvalueinfo1.BaseValue + skillvalueinfo1.SkillLevelValue +
                 skilllevel*skillvalueinfo1.TheurgyLevelValue),
                (skillvalueinfo2.BaseValue + skillvalueinfo2.SkillLevelValue +
                 skilllevel*skillvalueinfo2.TheurgyLevelValue),
                (skillvalueinfo3.BaseValue + skillvalueinfo3.SkillLevelValue +
                 skilllevel*skillvalueinfo3.TheurgyLevelValue));
        }
        return s;
    }
}

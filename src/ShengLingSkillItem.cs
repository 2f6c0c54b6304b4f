/*
 * Shows one passive-skill slot of a level-up row. InitShengLingSkill resolves the skill at an
 * index through two tables to fill the icon, level text and a requirement or level-up line. It
 * marks the slot locked when the row's active flag at that index is not positive. A click works
 * out a point beside the slot in UIRoot space and asks PopTip to open the skill tip with the
 * stored skill and lock state. If the skill row is missing, the slot stays partly filled and
 * clicks only play a sound.
 */
using System;
using UnityEngine;
using ixlavo.hotfix;

public class ShengLingSkillItem : ComponentBase
{
    private UISprite m_SKillIcon;

    private GameObject m_LockObj;

    private GameObject m_SelectIcon;

    private UILabel m_LevelLabel;

    private UILabel m_JieLimit;

    private Shark.Tab_ShengLingLevelUp m_Data;

    private Shark.Tab_ShengLingSkill m_SkillData;

    private int m_Index;

    /// <summary>
    /// Starts false in Awake; InitShengLingSkill changes it only after both table lookups succeed.
    /// </summary>
    private bool m_IsLock;

    private void InitInspector()
    {
        // The attribute list must hold icon, lock object, select icon, level label and limit label
        // in slots 0 to 4.
        var itemAttr = rootTransform.GetComponent<AttributeList>();
        var infoList = itemAttr.m_lstGameObj;

        EventDelegate.Add(rootTransform.GetComponent<UIButton>().onClick, ItemBtnOnClick);

        m_SKillIcon = infoList[0].GetComponent<UISprite>();
        m_LockObj = infoList[1];
        m_SelectIcon = infoList[2];
        m_LevelLabel = infoList[3].GetComponent<UILabel>();
        m_JieLimit = infoList[4].GetComponent<UILabel>();
    }

    public override void Dispose()
    {
        Utils.RemoveButtonOnClickEnvent(rootTransform.GetComponent<UIButton>());
        m_SKillIcon = null;
        m_LockObj = null;
        m_SelectIcon = null;
        m_LevelLabel = null;
        m_JieLimit = null;
        m_Data = null;
        m_SkillData = null;
    }

    public override void Awake()
    {
        m_IsLock = false;
        InitInspector();
    }

    #region 1.初始化技能

    public void InitShengLingSkill(Shark.Tab_ShengLingLevelUp vData, int nIndex)
    {
        InitInspector();
        m_Data = vData;
        m_Index = nIndex;
        // PassiveSkillList[nIndex] is the skill row id; nIndex must be valid for both
        // PassiveSkillList and IsActiveList.
        var mShengLingSkill = Shark.DataInstance<Shark.Tab_ShengLingSkill>.Instance.GetDataById(vData.PassiveSkillList[nIndex]);
        if (mShengLingSkill == null)
        {
            return;
        }
        // Stored before the passive-skill lookup, so a click can still open the tip when the
        // passive row is missing.
        m_SkillData = mShengLingSkill;
        var mPassiveSkill = Shark.DataInstance<Shark.Tab_PassiveSkillBase>.Instance.GetDataById(mShengLingSkill.PassiveSkillId);
        if (mPassiveSkill == null)
        {
            return;
        }
        m_SKillIcon.spriteName = mPassiveSkill.Icon;
        // Empty and "Nil" both mean no text. When the slot is active, the lock description set
        // here is replaced below.
        if (string.IsNullOrEmpty(mShengLingSkill.LockDesc) || mShengLingSkill.LockDesc.Equals("Nil"))
        {
            m_JieLimit.text = string.Empty;
        }
        else
        {
            m_JieLimit.text = mShengLingSkill.LockDesc;
        }


        // Active slots show the level plus a suffix string and the level-up description instead of
        // the lock description.
        if (m_Data.IsActiveList[nIndex] > 0)
        {
            m_IsLock = false;
            m_LockObj.SetActive(false);
            m_LevelLabel.text = mShengLingSkill.SkillLevel + StrDictionary.GetSimpleString(1662039);
            if (string.IsNullOrEmpty(mShengLingSkill.LevelUpDesc) || mShengLingSkill.LevelUpDesc.Equals("Nil"))
            {
                m_JieLimit.text = string.Empty;
            }
            else
            {
                m_JieLimit.text = mShengLingSkill.LevelUpDesc;
            }
        }
        else
        {
            m_IsLock = true;
            m_LockObj.SetActive(true);
            m_LevelLabel.text = StrDictionary.GetSimpleString(1662359);
        }
        // The unlock effect is created only when the pet data reports it for this row and index.
        if (GameManager.gameManager.PlayerDataPool.PetData.CanPlaySkillEffect(m_Data,nIndex))
            EffectManager.Instance.CreateEffect("UIEffect/BG_UI_SB_jinengjiesuo_01", m_SKillIcon.gameObject, 0,
                "BG_UI_SB_jinengjiesuo_01"); 
     
    }
    #endregion


    #region 2.事件处理

    public void ItemBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);

        if (m_SkillData == null)
        {
            return;
        }

        var isRight = true;
        // The point is in UIRoot local space. A slot right of centre (x > 0) opens the tip from
        // its left edge; otherwise the tip opens from its right edge. y moves up to the top edge.
        // E.g. a 100-wide slot at x = 200 gives x = 150 and isRight false.
        var pos = UIRoot.list[0].transform.InverseTransformPoint(rootTransform.position);
        var vItemSprite = rootTransform.GetComponent<UIWidget>();
        if (pos.x > 0)
        {
            pos.x -= vItemSprite.width / 2.0f;
            isRight = false;
        }
        else
        {
            pos.x += vItemSprite.width / 2.0f;
        }
        pos.y += vItemSprite.height / 2.0f;
        PopTip.Instance.ToPopShengLingSkillItemTip(pos, isRight, m_IsLock, m_SkillData);
    }

    #endregion
}

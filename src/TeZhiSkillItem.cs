/*
 * Shows one passive skill icon with a lock overlay. InitItem binds the widgets, takes the icon
 * from the passive skill table and shows the lock while the total strengthen level is below the
 * skill's UnLockLevel. A click opens UI 435 and fires an event carrying the skill row and the
 * anchor position.
 */
using Shark;
using UnityEngine;

public class TeZhiSkillItem : ComponentBase
{
    private UISprite m_SkillIcon;
    private GameObject m_LockObj;

    Tab_XingHunTeZhiPassiveSkill m_Data;
    private AttributeList attrlist;

    /// <summary>
    /// Runs on every InitItem rather than in Awake. The lock object is optional, and the click
    /// handler is removed before it is registered again.
    /// </summary>
    private void InitInspector()
    {
        attrlist = rootTransform.GetComponent<AttributeList>();
        m_SkillIcon = attrlist.m_lstSprite[0];
        if(attrlist.m_lstGameObj.Count > 0)
        {
            m_LockObj = attrlist.m_lstGameObj[0];
        }
        
        ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(attrlist.m_lstUIButton[0]);
        ixlavo.hotfix.Utils.RegistButtonOnClickEnvent(attrlist.m_lstUIButton[0], new EventDelegate.Callback(ItemBtnOnClick));
    }

    public override void Dispose()
    {
        m_SkillIcon = null;
        m_LockObj = null;
        if (null != attrlist)
        {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(attrlist.m_lstUIButton[0]);
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void InitItem(Tab_XingHunTeZhiPassiveSkill vData)
    {
        InitInspector();
        m_Data = vData;
        Tab_PassiveSkillBase passiveSkill = DataInstance<Tab_PassiveSkillBase>.Instance.GetDataById(m_Data.PassiveSkillId);
        // An unknown passive skill id leaves the icon and lock as they were.
        if (null == passiveSkill)
        {
            return;
        }
        m_SkillIcon.spriteName = passiveSkill.Icon;
        if (null != m_LockObj)
        {
            // For example, a total of 12 unlocks a skill with UnLockLevel 10 and keeps one at 15
            // locked.
            if (GameManager.gameManager.PlayerDataPool.XingHunData.GetAllTeZhiStrengthLvl() >= vData.UnLockLevel)
            {
                m_LockObj.SetActive(false);
            }
            else
            {
                m_LockObj.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Anchors at the icon's top-left corner in UIRoot space. The event is fired from the ShowUI
    /// callback, after window 435 is shown.
    /// </summary>
    public void ItemBtnOnClick()
    {
        Vector3 pos = UIRoot.list[0].transform.InverseTransformPoint(rootTransform.position);
        pos.x -= m_SkillIcon.width / 2f;
        pos.y += m_SkillIcon.height / 2f;
        UIManager.ShowUI(435, (bSync, param) =>
        {
            CEventManager.Instance.FireEvent(EEventType.EFTEN_XINGHUN_NOTIFY_SETSKILLINFO, m_Data, pos);
        });

    }
}

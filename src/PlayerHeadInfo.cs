/*
 * Extends the NPC name plate for players, binding AttributeList slots 13 to 23 after the base
 * class's 0 to 12, all without null checks. Most members show or hide one badge. The layout
 * methods move the guild line, partner line, title label, title sprite and effect anchor to fixed
 * heights, and these placements interact. Guild name, partner and realm icon each rewrite
 * positions that UpdateTitle also sets. Several paths end in ResetPlayerHeadInfo, which toggles
 * the root object off and on.
 */
using Shark;
using Games.LogicObj;
using UnityEngine;

public class PlayerHeadInfo : NPCHeadInfo
{
    public UISprite m_SprVip;
    public UISprite m_jingJieSprite;
    public GameObject m_AwakeGo;
    public GameObject m_ObjOriginalHeadInfo;
    public UILabel m_GuildNameLabel;
    public GameObject m_TitleGo;
    public GameObject m_BetterLvl;
    public UILabel m_PartnerLabel;
    public GameObject m_ZhanLingSp;
    public GameObject m_IsRuMo;
    public UISprite m_ChiJiRankId;

    public override void Awake()
    {
        base.Awake();

        AttributeList attributeList = rootObj.GetComponent<AttributeList>();
        // These slots are required: unlike the base class, a missing entry here throws.
        m_SprVip = attributeList.m_lstGameObj[13].GetComponent<UISprite>();
        m_jingJieSprite = attributeList.m_lstGameObj[14].GetComponent<UISprite>();
        m_AwakeGo = attributeList.m_lstGameObj[15];
        m_ObjOriginalHeadInfo = attributeList.m_lstGameObj[16];
        m_GuildNameLabel = attributeList.m_lstGameObj[17].GetComponent<UILabel>();
        m_TitleGo = attributeList.m_lstGameObj[18];
        m_BetterLvl = attributeList.m_lstGameObj[19];
        m_PartnerLabel = attributeList.m_lstGameObj[20].GetComponent<UILabel>();
        m_ZhanLingSp = attributeList.m_lstGameObj[21];
        m_IsRuMo = attributeList.m_lstGameObj[22];
        m_ChiJiRankId = attributeList.m_lstGameObj[23].GetComponent<UISprite>();
    }

    public override void Dispose()
    {
        base.Dispose();

        m_SprVip = null;
        m_jingJieSprite = null;
        m_AwakeGo = null;
        m_ObjOriginalHeadInfo = null;
        m_GuildNameLabel = null;
        m_TitleGo = null;
        m_BetterLvl = null;
        m_PartnerLabel = null;
        m_ZhanLingSp = null;
        m_IsRuMo = null;
        m_ChiJiRankId = null;

        // Already cleared by base.Dispose; repeated here.
        m_BillBoard = null;
    }

    public void ClearPartner()
    {
        m_PartnerLabel.gameObject.SetActive(false);
    }

    public void UpdatePartner(string vStr, bool bGuildFlag)
    {
        // With a guild line the partner label takes the second row (100) and the title sprite
        // moves to 180; without one they drop to 50 and 130.
        if (bGuildFlag)
        {
            m_spriteTitle.transform.localPosition = new Vector3(0, 180, 0);
            m_PartnerLabel.transform.localPosition = new Vector3(0, 100, 0);
            // Keeps the effect anchor 25 units right of the moved sprite, as UpdateTitle does.
            m_titleEffectPoint.transform.localPosition = m_spriteTitle.transform.localPosition + new Vector3(25, 0);
            m_PartnerLabel.text = vStr;
            m_PartnerLabel.gameObject.SetActive(true);
        }
        else
        {
            m_spriteTitle.transform.localPosition = new Vector3(0, 130, 0);
            m_PartnerLabel.transform.localPosition = new Vector3(0, 50, 0);
            m_titleEffectPoint.transform.localPosition = m_spriteTitle.transform.localPosition + new Vector3(25, 0);
            m_PartnerLabel.text = vStr;
            m_PartnerLabel.gameObject.SetActive(true);
        }
    }

    public bool UpdateGuildName(string strGuildName, int position, string strServerName, bool isInOtherWorld)
    {
        // An empty guild name takes this branch; in another world the line still shows, holding
        // only the bracketed server name.
        if (m_GuildNameLabel == null || string.IsNullOrEmpty(strGuildName))
        {
            if (isInOtherWorld)
            {
                m_GuildNameLabel.gameObject.SetActive(true);
                m_GuildNameLabel.text = "[" + strServerName + "] ";
                m_GuildNameLabel.transform.localPosition = new Vector3(0, 50, 0);
                m_labelTitle.transform.localPosition = new Vector3(0, 100, 0);
                m_spriteTitle.transform.localPosition = new Vector3(0, 130, 0);
                m_titleEffectPoint.transform.localPosition = m_spriteTitle.transform.localPosition + new Vector3(25, 0);
                return true;
            }
            // No guild and not in another world: the line is hidden and the title moves down into
            // its row (label 50, sprite 80).
            m_GuildNameLabel.gameObject.SetActive(false);
            m_labelTitle.transform.localPosition = new Vector3(0, 50, 0);
            m_spriteTitle.transform.localPosition = new Vector3(0, 80, 0);
            m_titleEffectPoint.transform.localPosition = m_spriteTitle.transform.localPosition + new Vector3(25, 0);

            ResetPlayerHeadInfo();

            // False tells the caller no guild line is shown.
            return false;
        }

        // Fallback position text used when the permission id has no table row.
        string strPostion = StrDictionary.GetClientDictionaryString("#{1672066}");
        var data = DataInstance<Tab_GuildPermission>.Instance.GetDataById(position);
        if (data != null)
            strPostion = data.Name;

        m_GuildNameLabel.gameObject.SetActive(true);

        //跨服场景那边要加上服务器的名字
        Tab_SceneClass SceneData = DataInstance<Tab_SceneClass>.Instance.GetDataById(GameManager.gameManager.RunningScene);
        if (SceneData != null)
        {
            if (SceneData.Type == (int)SceneKindType.SKT_WORLD_ALKSITONE
                || SceneData.SceneID == (int)SceneLogicType.eSLT_WORLD_BOSS)
            {
                m_GuildNameLabel.text = "[" + strServerName + "] " + strGuildName + "\u2022" + strPostion;
            }
            else
            {
                m_GuildNameLabel.text = strGuildName + "\u2022" + strPostion;
            }
            m_GuildNameLabel.transform.localPosition = new Vector3(0, 50, 0);
            m_labelTitle.transform.localPosition = new Vector3(0, 100, 0);
            m_spriteTitle.transform.localPosition = new Vector3(0, 130, 0);
            m_titleEffectPoint.transform.localPosition = m_spriteTitle.transform.localPosition + new Vector3(25, 0);

            ResetPlayerHeadInfo();

            return true;
        }

        // With no row for the running scene, the label is active but its text and layout are left
        // unchanged.
        return false;
    }

    public void UpdateBetterLvl(bool bIsShow)
    {
        if (m_BetterLvl != null)
            m_BetterLvl.SetActive(bIsShow);
    }

    public void UpdateVipInfo(int nVipCost)
    {
        if (m_SprVip != null && m_LabelName != null)
        {
            if (nVipCost > 0)
            {
                m_SprVip.gameObject.SetActive(true);
                // Centres the VIP icon just left of the name: name width 120 and icon width 40
                // give x = -(60 + 20) = -80; its height is kept.
                float width = m_LabelName.GetComponent<UIWidget>().localSize.x / 2;
                width += m_SprVip.GetComponent<UIWidget>().localSize.x / 2;
                float vipHight = m_SprVip.transform.localPosition.y;
                m_SprVip.transform.localPosition = new Vector3(-width, vipHight, 0);
            }
            else
            {
                m_SprVip.gameObject.SetActive(false);
            }
        }
    }

    public void ShowIsChiJiRuMo(bool IsRuMo)
    {
        if (m_IsRuMo == null)
        {
            return;
        }
        // Placed 80 units above the guild line wherever that line currently sits.
        m_IsRuMo.transform.localPosition = m_GuildNameLabel.transform.localPosition + new Vector3(0, 80, 0);
        m_IsRuMo.SetActive(IsRuMo);
    }

    public void UpdateChiJiRankId(int nId)
    {
        if (m_ChiJiRankId == null)
        {
            return;
        }

        // Only the world-boss scene class shows a rank badge; elsewhere the sprite keeps its
        // current state.
        if (GameManager.gameManager.PlayerDataPool.CurSceneClassId != (int)SceneLogicType.eSLT_WORLD_BOSS)
        {
            return;
        }
        // The rank badge takes the realm icon's spot, so the realm icon is hidden.
        m_jingJieSprite.gameObject.SetActive(false);
        var namewidth = m_LabelName.GetComponent<UIWidget>().localSize.x;
        m_ChiJiRankId.transform.localPosition = new Vector3(-200, -5 + 1, 0);
        m_ChiJiRankId.gameObject.SetActive(true);
        // For example, id 3 selects sprite "Chiji_Icon3".
        m_ChiJiRankId.spriteName = "Chiji_Icon" + nId.ToString();

    }

    public void UpdateJingJie(string strName, eBigLevel RealmLevel = eBigLevel.Normal)
    {
        if (m_jingJieSprite == null)
        {
            return;
        }
        // Stays 0 when no realm is shown, which shifts the name to x = -30.
        float widthjingjie = 0;
        if (!string.IsNullOrEmpty(strName))
        {
            if (!m_jingJieSprite.gameObject.activeSelf)
            {
                m_jingJieSprite.gameObject.SetActive(true);
            }
            int nTitle = (int)RealmLevel;
            m_jingJieSprite.spriteName = UITool.GetJingJieSprite(nTitle);
            widthjingjie = m_jingJieSprite.width;
        }
        else
        {
            if (m_jingJieSprite.gameObject.activeSelf)
            {
                m_jingJieSprite.gameObject.SetActive(false);
            }
        }

        var namewidth = m_LabelName.GetComponent<UIWidget>().localSize.x;
        // Example: a realm sprite 60 wide puts the name at 30 - 30 = 0; with no realm it sits at
        // -30.
        m_LabelName.transform.localPosition = new Vector3((widthjingjie / 2) - 30, 0, 0);

        if (m_jingJieSprite.gameObject.activeSelf)
        {
            // Uses the name width read before the shift and places the icon at the left edge of a
            // centred name.
            m_jingJieSprite.transform.localPosition = new Vector3(-namewidth / 2, 2, 0);
        }
    }

    public void ShowVipIcon(bool bShow)
    {
        if (null != m_SprVip && null != m_SprVip.gameObject)
        {
            m_SprVip.gameObject.SetActive(bShow);
        }
    }

    public void ShowOriginalHeadInfo(bool bShow)
    {
        if (null != m_ObjOriginalHeadInfo)
        {
            m_ObjOriginalHeadInfo.SetActive(bShow);
        }
    }

    public void ShowTitle(bool bShow)
    {
        if (m_TitleGo != null)
        {
            m_TitleGo.SetActive(bShow);
        }
    }

    public void ShowAwakeIcon(bool bShow)
    {
        if (m_AwakeGo != null)
        {
            m_AwakeGo.SetActive(bShow);
        }
    }

    public void ShowChiJiIcon(bool bShow)
    {
        if (m_IsRuMo != null)
        {
            // Toggles the same object as ShowIsChiJiRuMo but does not reposition it.
            m_IsRuMo.SetActive(bShow);
        }
    }

    public void ShowZhanLingIcon(bool bShow)
    {
        if (m_ZhanLingSp != null)
        {
            m_ZhanLingSp.SetActive(bShow);
        }
    }

    public void ResetPlayerHeadInfo()
    {
        // Toggling an active root makes Unity send disable and enable callbacks to everything
        // under it; an inactive root is left inactive.
        if (rootObj.activeSelf)
        {
            rootObj.SetActive(false);
            rootObj.SetActive(true);
        }
    }
}

/*
 * Head-info for a ranked title holder. Awake takes its rank sprite and four labels from
 * AttributeList slots 0 to 4 in that order, Init fills them, and Dispose returns the root to
 * ResourceManager.
 */
using UnityEngine;
using Shark;

public class KingHeadInfo : ComponentBase
{
    public UISprite m_RankSpirte;
    public UILabel m_TitleName;
    public UILabel m_GuildName;  
    public UILabel m_PlayerName;
    public UILabel m_GuildDesc;
    public BillBoard m_BillBoard;

    public override void Awake()
    {
        AttributeList attrList = rootObj.GetComponent<AttributeList>();
        m_RankSpirte = attrList.m_lstGameObj[0].GetComponent<UISprite>();
        m_TitleName = attrList.m_lstGameObj[1].GetComponent<UILabel>();
        m_GuildName = attrList.m_lstGameObj[2].GetComponent<UILabel>();
        m_PlayerName = attrList.m_lstGameObj[3].GetComponent<UILabel>();
        m_GuildDesc = attrList.m_lstGameObj[4].GetComponent<UILabel>();  
    }

    public override void Dispose()
    {
        // Unity's bool conversion is false for a destroyed object, so the prefab is unloaded only
        // while the root still exists.
        if (rootObj)
        {
            ResourceManager.UnLoadHeadInfoPrefab(rootObj);
        }
        m_RankSpirte = null;
        m_TitleName = null;
        m_GuildName = null;
        m_PlayerName = null;
        m_GuildDesc = null;
        m_BillBoard = null;
    }

    public void Init(string titleName, int nRank, string guildName, string playerName, string guildDesc)
    {
        // Rank is zero-based: rank 0 selects sprite paiming_01, and rank 2 selects paiming_03.
        m_RankSpirte.spriteName = string.Format("paiming_0{0}", nRank + 1);
        m_TitleName.text = titleName;
        m_GuildName.text = guildName;
        m_PlayerName.text = playerName;
        m_GuildDesc.text = string.Empty;
    }
}

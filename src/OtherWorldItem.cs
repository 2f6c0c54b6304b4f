/*
 * Drives one entry in a world-server list. Awake binds the widgets from the root's AttributeList
 * by fixed slot order. IniteItem then shows either a filled entry or a grayed empty one and stores
 * the server info that ItemBtnOnClick later passes to a tip panel placed beside the icon.
 * SetNullData clears that info, so clicks on an empty entry do nothing. IniteItem needs Awake to
 * have run first, because only the binding step sets the widget fields.
 */
using System.Collections.Generic;
using UnityEngine;
using Games.GlobeDefine;
using Games.LogicObj;
using Shark;
using DataCenter;
using Games.Item;
using ixlavo.hotfix;

public class OtherWorldItem : ComponentBase
{
    private GrayUISprite m_ServerIcon;
    private GameObject m_RankNum;
    private UILabel m_ServerName;
    private GameObject m_ServerStateRoot;
    private GameObject m_RuQinObj;
    private UILabel m_OtherState;
    private UISprite m_BgIcon;

    private GC_DispatchEventList.GC_SearchFriend_Ret.WorldServerInfo m_Data;
    /// <summary>
    /// Rank badge sprites for rank values 0 to 2. m_BgIcons uses the same index, and its fourth
    /// entry is the background for every other rank and for empty slots.
    /// </summary>
    private string[] m_RanIcons;
    private string[] m_BgIcons;

    public override void Awake()
    {
        InitAttrbuteList();
    }

    void InitAttrbuteList()
    {
        m_RanIcons = new string[] { "WorldServer_17", "WorldServer_18", "WorldServer_19" };
        m_BgIcons = new string[] { "WorldServer_10", "WorldServer_11", "WorldServer_12" , "WorldServer_13" };

        List<GameObject> m_lstGameObj = rootTransform.GetComponent<AttributeList>().m_lstGameObj;
        m_ServerIcon = m_lstGameObj[0].GetComponent<GrayUISprite>();
        m_RankNum = m_lstGameObj[1];
        m_ServerName = m_lstGameObj[2].GetComponent<UILabel>();
        m_ServerStateRoot = m_lstGameObj[3];
        m_RuQinObj = m_lstGameObj[4];
        m_OtherState = m_lstGameObj[5].GetComponent<UILabel>();
        m_BgIcon = m_lstGameObj[6].GetComponent<UISprite>();
        // Roots named "NoRank" or "Rank" get no click handler. Dispose repeats this test, so it
        // only removes a handler that was added here.
        if (rootTransform.name != "NoRank" && rootTransform.name != "Rank")
        {
            m_lstGameObj[7].GetComponent<UIButton>().onClick.Add(new EventDelegate(ItemBtnOnClick));
        }
    }

    public void IniteItem(GC_DispatchEventList.GC_SearchFriend_Ret.WorldServerInfo vInfo,string strIcon)
    {
        // The icon is set before the null check, so an empty slot still shows it, grayed by
        // SetNullData.
        m_ServerIcon.spriteName = strIcon;
        if (vInfo == null)
        {
            SetNullData();
            return;
        }
        m_Data = vInfo;
        m_ServerIcon.SetNormal();
        m_ServerName.text = m_Data.ServerName;
        m_ServerStateRoot.SetActive(false);
        // Example: RankNum 1 shows the badge "WorldServer_18" on background "WorldServer_11".
        // RankNum 5 hides the badge and uses "WorldServer_13".
        if (vInfo.RankNum < 3)
        {
            m_RankNum.SetActive(true);
            m_RankNum.GetComponent<UISprite>().spriteName = m_RanIcons[vInfo.RankNum];
            m_BgIcon.spriteName = m_BgIcons[vInfo.RankNum];
        }
        else
        {
            m_RankNum.SetActive(false);
            m_BgIcon.spriteName = m_BgIcons[3];
        }
        m_ServerStateRoot.SetActive(true);
        m_RuQinObj.SetActive(false);
        m_OtherState.gameObject.SetActive(false);
        if (vInfo.InternalIp == GameManager.gameManager.ServerCfg.InternalServerIp)
        {
            m_OtherState.gameObject.SetActive(true);
            m_OtherState.text = StrDictionary.GetSimpleString(1662470);
        }
    }

    public void SetNullData()
    {
        m_Data = null;

        m_ServerIcon.SetGray();
        m_ServerName.text = string.Empty;
        m_RankNum.SetActive(false);
        m_ServerStateRoot.SetActive(false);
        m_BgIcon.spriteName = m_BgIcons[3];
    }

    public void ItemBtnOnClick()
    {
        // The sound plays before the guards, so clicks on an inactive or empty entry still make
        // it.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);

        if (!rootObj.activeSelf)
            return;

        if (m_Data == null)
        {
            return;
        }
        bool bIsRight = false;
        int iWidth = m_ServerIcon.width;
        int iHeight = m_ServerIcon.height;
        // Converts the icon's world position into the first UIRoot's local space, where x is zero
        // at the root's center.
        Vector3 vPos = UIRoot.list[0].transform.InverseTransformPoint(m_ServerIcon.transform.position);
        // An icon right of center is moved left by half its width and the tip opens leftward;
        // otherwise the tip opens rightward. Example: width 100 at x 200 gives x 150 and bIsRight
        // false.
        if (vPos.x > 0)
        {
            vPos.x -= iWidth / 2;
            bIsRight = false;
        }
        else
        {
            vPos.x += iWidth / 2;
            bIsRight = true;
        }
        vPos.y -= iHeight / 2;
        // The tip panel is filled in the show callback. The lambda reads m_Data when it runs,
        // while vPos and bIsRight keep the values computed here.
        UIManager.ShowUI(386, (bool bSuccess, object[] param)=>
            {
                GameObject ui = UIManager.GetUIByUIInfo(386);
                if (ui != null)
                {
                    TipWorldServer script = CheckAndAddComp<TipWorldServer>(ui, true);
                    if (script != null)
                    {
                        script.InitPanel(vPos, bIsRight, m_Data);
                    }
                }
            });
    }

    public override void Dispose()
    {
        base.Dispose();
        m_ServerIcon = null;
        m_RankNum = null;
        m_ServerName = null;
        m_ServerStateRoot = null;
        m_RuQinObj = null;
        m_OtherState = null;
        m_BgIcon = null;
        List<GameObject> m_lstGameObj = rootTransform.GetComponent<AttributeList>().m_lstGameObj;
        if (rootTransform.name != "NoRank" && rootTransform.name != "Rank")
        {
            Utils.RemoveButtonOnClickEnvent(m_lstGameObj[7].GetComponent<UIButton>());
        }
    }
}

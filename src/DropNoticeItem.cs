/*
 * Renders one row of a drop-notice list and handles taps on the links inside it. InitNotice or
 * InitNotice_Other builds a rich-text line from the notice: time, player link, scene name, monster
 * name, count and item link. The link markup is kept in m_Url1 and m_Url2. NoticeBtnOnClick reads
 * the tapped link's numeric prefix and either opens the main info UI, pops an item tip, or sends a
 * network request. InitNotice writes prefixes 0–2 and InitNotice_Other writes 3–5, so the same
 * click handler routes the two kinds of notice to different messages. Awake must run first so the
 * label, background and top marker exist.
 */
using UnityEngine;
using Shark;
using System;
using Games.Item;

public class DropNoticeItem : ComponentBase
{
    /// <summary>
    /// Sprite on the root object; its sprite name alternates by row index.
    /// </summary>
    private UISprite m_BgIcon;

    private UILabel m_NoticeLabel;

    /// <summary>
    /// Child object shown only for rows flagged as top.
    /// </summary>
    private GameObject m_Top;

    /// <summary>
    /// Player link markup from the last init call; the click handler searches the label for it to
    /// find where the link sits.
    /// </summary>
    private string m_Url1;

    /// <summary>
    /// Item link markup from the last init call, searched the same way. It stays empty when
    /// DropType is not 0, 1 or 2.
    /// </summary>
    private string m_Url2;

    public override void Awake()
    {
        InitAttribute();
    }

    void InitAttribute()
    {
        m_BgIcon = rootObj.GetComponent<UISprite>();
        m_NoticeLabel = rootTransform.Find("Label").GetComponent<UILabel>();
        m_Top = rootTransform.Find("Top").gameObject;

        // Clicks on the label's UIButton all go to one handler, which works out which link was hit
        // from the last touch position.
        EventDelegate.Add(m_NoticeLabel.gameObject.GetComponent<UIButton>().onClick, NoticeBtnOnClick);
    }

    public void InitNotice(GC_DispatchEventList.GC_SearchFriend_Ret.DropItemNotice vNotice, bool bIsTop,int nIndex)
    {
        //单数取6 双数取4
        if ((nIndex % 2) == 0)
        {
            // Even indexes (0, 2, …) get BossUI_06, odd ones get BossUI_04. A negative odd index
            // gives a remainder of -1, so it also takes the else branch.
            m_BgIcon.spriteName = "BossUI_06";
        }
        else 
        {
            m_BgIcon.spriteName = "BossUI_04";
        }

        m_Top.SetActive(bIsTop);

        // Time is read as a tick count; a value outside DateTime's range makes this constructor
        // throw.
        DateTime dTime = new DateTime(vNotice.Time);
        string fDate = "[e3d589]"+dTime.ToString("yyyy-MM-dd HH:mm:ss");
        // The url body is "prefix_value". For example, guid 123 gives "[url=0_123][Name][/url]",
        // and a click on it returns "0_123".
        string key = "[url=0_" + vNotice.UserGuid + "][" + vNotice.UserName + "][/url]";

        m_Url1 = key;

        string sName = "";
        // If the scene id has no table row, the scene name stays empty.
        Tab_SceneClass sTab = DataInstance<Tab_SceneClass>.Instance.GetDataById(vNotice.SceneId);
        if (sTab != null)
        {
            sName = sTab.Name;
        }

        string mName = vNotice.MonsterName;

        string sCount = vNotice.ItemCount.ToString();
        string itemStr = "";
        int itemQuality = -1;
        string itemName;
        ItemTool.GetItemNameAndQuality(vNotice.ItemId, out itemName, out itemQuality);

        // Without a valid quality or name, the method stops here and the label text is not
        // updated. The background, top marker and m_Url1 were already set above.
        if (itemQuality < 0 || string.IsNullOrEmpty(itemName))
        {
            return;
        }

        // Type 0 links the item id, so clicks show a template tip. Types 1 and 2 link FindID, so
        // clicks ask the server. Type 2 also wraps the link in a text color.
        if (vNotice.DropType == 0)
        {
            itemStr = "[url=1_"+vNotice.ItemId+"]" + ColorManager.ItemQualityColor[itemQuality] + "[" + itemName + "][/url][43596b]";
        }
        else if (vNotice.DropType == 1)
        {
            itemStr = "[url=2_" + vNotice.FindID + "]" + ColorManager.ItemQualityColor[itemQuality] + "[" + itemName + "][/url][43596b]";
        }
        else if (vNotice.DropType == 2)
        {
            itemStr = ChatTool.SetTextColor(ColorManager.UITextColor[0], "[url=2_" + vNotice.FindID + "]" + ColorManager.ItemQualityColor[itemQuality] + "[" + itemName + "][/url]");
        }

        m_Url2 = itemStr;

        string content = "";
        // Items of class EIC_JieYuan use a different dictionary template; both templates get the
        // same five arguments.
        if (ItemTool.GetItemClass(vNotice.ItemId) == EItemClass.EIC_JieYuan)
        {
            content = StrDictionary.GetClientDictionaryString("#{35060}", key, sName, mName, sCount, itemStr);
        }
        else
        {
            content = StrDictionary.GetClientDictionaryString("#{35030}", key, sName, mName, sCount, itemStr);
        }

        // The timestamp is joined to the template text with a single space.
        m_NoticeLabel.text = fDate +" "+ content;
    }

    /// <summary>
    /// Same layout as InitNotice, but the links use prefixes 3, 4 and 5. This sends clicks to the
    /// other-world player lookup and the world drop query.
    /// </summary>
    public void InitNotice_Other(GC_DispatchEventList.GC_SearchFriend_Ret.DropItemNotice vNotice, bool bIsTop, int nIndex)
    {
        //单数取6 双数取4
        if ((nIndex % 2) == 0)
        {
            m_BgIcon.spriteName = "BossUI_06";
        }
        else
        {
            m_BgIcon.spriteName = "BossUI_04";
        }

        m_Top.SetActive(bIsTop);

        DateTime dTime = new DateTime(vNotice.Time);
        string fDate = "[e3d589]" + dTime.ToString("yyyy-MM-dd HH:mm:ss");
        string key = "[url=3_" + vNotice.UserGuid + "][" + vNotice.UserName + "][/url]";

        m_Url1 = key;

        string sName = "";
        Tab_SceneClass sTab = DataInstance<Tab_SceneClass>.Instance.GetDataById(vNotice.SceneId);
        if (sTab != null)
        {
            sName = sTab.Name;
        }

        string mName = vNotice.MonsterName;

        string sCount = vNotice.ItemCount.ToString();
        string itemStr = "";
        int itemQuality = -1;
        string itemName;
        ItemTool.GetItemNameAndQuality(vNotice.ItemId, out itemName, out itemQuality);

        if (itemQuality < 0 || string.IsNullOrEmpty(itemName))
        {
            return;
        }

        if (vNotice.DropType == 0)
        {
            itemStr = "[url=4_" + vNotice.ItemId + "]" + ColorManager.ItemQualityColor[itemQuality] + "[" + itemName + "][/url][43596b]";
        }
        else if (vNotice.DropType == 1)
        {
            itemStr = "[url=5_" + vNotice.FindID + "]" + ColorManager.ItemQualityColor[itemQuality] + "[" + itemName + "][/url][43596b]";
        }
        else if (vNotice.DropType == 2)
        {
            itemStr = ChatTool.SetTextColor(ColorManager.UITextColor[0], "[url=5_" + vNotice.FindID + "]" + ColorManager.ItemQualityColor[itemQuality] + "[" + itemName + "][/url]");
        }

        m_Url2 = itemStr;

        string content = "";
        if (ItemTool.GetItemClass(vNotice.ItemId) == EItemClass.EIC_JieYuan)
        {
            content = StrDictionary.GetClientDictionaryString("#{35060}", key, sName, mName, sCount, itemStr);
        }
        else
        {
            content = StrDictionary.GetClientDictionaryString("#{35030}", key, sName, mName, sCount, itemStr);
        }

        m_NoticeLabel.text = fDate + " " + content;
    }


    /// <summary>
    /// The sound plays on every click, even when the touch hits no link.
    /// </summary>
    public void NoticeBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);

        Vector3 lastPosition = UICamera.lastWorldPosition;

        // Returns the body of the url tag under the last touch, such as "1_5001", or empty when
        // the touch missed every link.
        string Url = m_NoticeLabel.GetUrlAtPosition(lastPosition);
        Vector3 position = Vector3.zero;

        if (string.IsNullOrEmpty(Url))
        {
            return;
        }

        // Only the part before the first underscore picks the case. int.Parse and long.Parse throw
        // if a part is not numeric.
        string[] Urls = Url.Split('_');

        int type = int.Parse(Urls[0]);

        switch (type)
        {
            case 0:
                {
                    // Tapping your own name opens the main info UI instead of sending a lookup.
                    if (ObjManager.Instance.MainPlayer.GUID == long.Parse(Urls[1]))
                    {
                        UIManager.ShowUI(UIInfo.MainInfo);
                        return;
                    }

                    ChatTool.GetUrlPositionInLabel(m_NoticeLabel, m_Url1, out position);
                    // The link position is moved from label-local space to world space, then into
                    // the local space of the first UIRoot.
                    position = UIRoot.list[0].transform.InverseTransformPoint(m_NoticeLabel.cachedTransform.TransformPoint(position));

                    CG_CheckOtherPlayerInfo vMsg = new CG_CheckOtherPlayerInfo();
                    vMsg.Guid = long.Parse(Urls[1]);
                    NetworkSystem.Instance.SendMessage(vMsg);
                    // The converted link position is stored in the shared player data pool.
                    GameManager.gameManager.PlayerDataPool.ChatUrlPosition = position;
                }
                break;
            case 1:
                ChatTool.GetUrlPositionInLabel(m_NoticeLabel, m_Url2, out position);
                position = UIRoot.list[0].transform.InverseTransformPoint(m_NoticeLabel.cachedTransform.TransformPoint(position));
                int id = int.Parse(Urls[1]);

                // EIC_JieYuan items get their own tip; all other items get the generic tip built
                // from a fresh CItem.
                if (ItemTool.GetItemClass(id) == EItemClass.EIC_JieYuan)
                {
                    PopTip.Instance.ToPopJieYuanEquipTip(id, position);
                }
                else
                {
                    CItem vItem = new CItem();
                    vItem.ItemId = id;
                    vItem.ItemShowGetPath = false;
                    PopTip.Instance.ToPopItemTips(vItem, null, position);
                }
                break;
            case 2:
                ChatTool.GetUrlPositionInLabel(m_NoticeLabel, m_Url2, out position);
                position = UIRoot.list[0].transform.InverseTransformPoint(m_NoticeLabel.cachedTransform.TransformPoint(position));
                GameManager.gameManager.PlayerDataPool.ChatUrlPosition = position;
                // AskType 1 with the equipment guid from the link. The position is stored before
                // the message is sent.
                GC_DispatchEventList.GC_SearchFriend_Ret.CG_DropNotice_Ask vMessage = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_DropNotice_Ask();
                vMessage.AskType = 1;
                vMessage.EquipGuid = long.Parse(Urls[1]);
                NetworkSystem.Instance.SendMessage(vMessage);
                break;
            case 3:
                {
                    // Mirrors case 0 for prefix-3 links, but sends CG_LookOtherWorldPlayer.
                    if (ObjManager.Instance.MainPlayer.GUID == long.Parse(Urls[1]))
                    {
                        UIManager.ShowUI(UIInfo.MainInfo);
                        return;
                    }

                    ChatTool.GetUrlPositionInLabel(m_NoticeLabel, m_Url1, out position);
                    position = UIRoot.list[0].transform.InverseTransformPoint(m_NoticeLabel.cachedTransform.TransformPoint(position));

                    GC_DispatchEventList.GC_SearchFriend_Ret.CG_LookOtherWorldPlayer vMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_LookOtherWorldPlayer();
                    vMsg.Guid = long.Parse(Urls[1]);
                    NetworkSystem.Instance.SendMessage(vMsg);
                    GameManager.gameManager.PlayerDataPool.ChatUrlPosition = position;
                }
                break;
            case 4:
                // Mirrors case 1 for prefix-4 links.
                ChatTool.GetUrlPositionInLabel(m_NoticeLabel, m_Url2, out position);
                position = UIRoot.list[0].transform.InverseTransformPoint(m_NoticeLabel.cachedTransform.TransformPoint(position));
                int id1 = int.Parse(Urls[1]);

                if (ItemTool.GetItemClass(id1) == EItemClass.EIC_JieYuan)
                {
                    PopTip.Instance.ToPopJieYuanEquipTip(id1, position);
                }
                else
                {
                    CItem vItem = new CItem();
                    vItem.ItemId = id1;
                    vItem.ItemShowGetPath = false;
                    PopTip.Instance.ToPopItemTips(vItem, null, position);
                }
                break;
            case 5:
                ChatTool.GetUrlPositionInLabel(m_NoticeLabel, m_Url2, out position);
                position = UIRoot.list[0].transform.InverseTransformPoint(m_NoticeLabel.cachedTransform.TransformPoint(position));
                GameManager.gameManager.PlayerDataPool.ChatUrlPosition = position;
                // Mirrors case 2 for prefix-5 links, but sends CG_WorldDropNotice_Ask.
                GC_DispatchEventList.GC_SearchFriend_Ret.CG_WorldDropNotice_Ask vWMessage = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_WorldDropNotice_Ask();
                vWMessage.AskType = 1;
                vWMessage.EquipGuid = long.Parse(Urls[1]);
                NetworkSystem.Instance.SendMessage(vWMessage);
                break;
        }
    }

    /// <summary>
    /// Converts the last raycast hit into the widget's local space.
    /// </summary>
    private Vector2 GetTouchPoint(UIWidget vWidget)
    { 
        var localCoord = vWidget.transform.worldToLocalMatrix.MultiplyPoint(UICamera.lastHit.point);
        // The result adds the widget's world x and y to those local coordinates; z is dropped.
        return new Vector2(localCoord.x + vWidget.gameObject.transform.position.x, localCoord.y + vWidget.gameObject.transform.position.y);
    }
}

/*
 * Holds an icon path, an item object and an item id, set together in the constructor and readable
 * or replaceable through properties. GiftItem.SetGiftInfo reads its ItemId and Item.
 */
using UnityEngine;
using Games;
using Games.GlobeDefine;
using Games.Item;
using Shark;
using DataCenter;

public class GiftBase
{
    private string m_IconPath;
    private CItem m_Item;
    private int m_ItemId;

    public GiftBase(string path, CItem item,int id)
    {
        m_IconPath = path;
        m_Item = item;
        m_ItemId = id;
    }

    public int ItemId
    {
        get { return m_ItemId; }
        set { m_ItemId = value; }
    }

    public string IconPath
    {
        get { return m_IconPath; }
        set { m_IconPath = value; }
    }

    public CItem Item
    {
        get { return m_Item; }
        set { m_Item = value; }
    }
}

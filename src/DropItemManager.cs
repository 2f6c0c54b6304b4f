/*
 * Keeps the pickable drop items of the current scene, keyed by server id, and drives one-key
 * pickup. BeginPickDropItem copies them into PickingItems, sorted by 2D distance to the main
 * player. FindDropItemToPick then sends the player toward the first sub item that is neither
 * picked nor already requested. IsPicking stays true while that move is under way.
 * PickNextDropItem repeats the search over the same list, and when no target is left StopPick
 * clears the flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Shark;
using Games.LogicObj;
using Games.GlobeDefine;
public class DropItemManager : Singleton<DropItemManager>
{
    /// <summary>
    /// Orders items nearest first. The distance difference is truncated toward zero, so distances
    /// 5.9 and 3.2 give 2, while 3.7 and 3.2 give 0 and count as equal. Without a main player, or
    /// with a null item, every pair compares equal.
    /// </summary>
    private class DropComparer : IComparer<Obj_DropItem>
    {
        public int Compare(Obj_DropItem x, Obj_DropItem y)
        {
            Obj_MainPlayer main = Singleton<ObjManager>.Instance.MainPlayer;
            if(main != null && x != null && y != null)
            {
                float d1 = MyUtility.GetDistance2D(x.Position,main.Position);
                float d2 = MyUtility.GetDistance2D(y.Position,main.Position);
                return (int)(d1 - d2);
            }
            return 0;
        }
    }
    private DropComparer m_DropComparer = new DropComparer();
    // 所有当前场景的掉落物品
    public Dictionary<int, Obj_DropItem> DropItemsCanPickup = new Dictionary<int, Obj_DropItem>();
    public List<Obj_DropItem> PickingItems = new List<Obj_DropItem>(); //拾取时排序的
    public bool IsPicking { get;set;}
    /// <summary>
    /// Only items flagged IsCanPick enter the table. An item whose ServerID is already present is
    /// ignored, so the first one registered stays.
    /// </summary>
    public void AddDropItemCanPickup(Obj_DropItem vObjDropItem)
    {
        if ((vObjDropItem != null) && vObjDropItem.IsCanPick &&
            !DropItemsCanPickup.ContainsKey(vObjDropItem.ServerID))
        {
            DropItemsCanPickup.Add(vObjDropItem.ServerID, vObjDropItem);
        }
    }

    public void RemoveDropItem(int nServerId)
    {
        if (DropItemsCanPickup.ContainsKey(nServerId))
        {
            DropItemsCanPickup.Remove(nServerId);
        }
    }
    //------------------新的一键拾取方案
    //开始拾取
    public bool BeginPickDropItem()
    {
        PickingItems.Clear();
        var it = DropItemsCanPickup.GetEnumerator();
        while(it.MoveNext())
        {
            Obj_DropItem item = it.Current.Value;
            if(item != null)
            {   
                PickingItems.Add(item);
            }          
        }
        PickingItems.Sort(m_DropComparer);
        return FindDropItemToPick();
    }

    private bool FindDropItemToPick()
    {
        bool bFind =  false;
        if(PickingItems != null && PickingItems.Count > 0)
        {
            for(int i=0;i<PickingItems.Count;i++)
            {
                if(FindSubDropItemToPick(PickingItems[i]))
                {                    
                    bFind = true;
                    break;
                }
            }
        }
        if(!bFind)
        {
            StopPick();
        }
        return bFind;
    }

    /// <summary>
    /// Returns true at the first live sub item that is not picked and has no pickup message sent,
    /// but only if RequestMoveTo left the player moving. Otherwise it tries the next sub item.
    /// Handled items are skipped later through their flags, not by removal from PickingItems.
    /// </summary>
    private bool FindSubDropItemToPick(Obj_DropItem vDropItem)
    {       
        if(vDropItem != null && vDropItem.rootObj != null && vDropItem.SubDropItems != null)
        {
            for(int j=0;j<vDropItem.SubDropItems.Length;j++)
            {
                Obj_SubDropItem sub_item = vDropItem.SubDropItems[j];
                if(sub_item != null && sub_item.rootObj != null && 
                   !sub_item.IsPicked && !sub_item.IsSendMsg)
                {
                    Obj_MainPlayer main = Singleton<ObjManager>.Instance.MainPlayer;
                    if(main != null && main.rootObj != null)
                    {
                        main.RequestMoveTo(sub_item.rootTransform.position,0f,true);
                        if(main.IsMoving)
                        {
                            IsPicking = true;
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Rescans from the nearest end without re-sorting, so the order stays the one taken at
    /// BeginPickDropItem even after the player has moved.
    /// </summary>
    public void PickNextDropItem()
    {
        FindDropItemToPick();
    }

    public void StopPick()
    {
        IsPicking = false;
    }
}

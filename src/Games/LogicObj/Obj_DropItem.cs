/*
 * Represents a server-spawned loot pile on the client. Init places it on the terrain, lays its
 * items out cell by cell in a square spiral around the pile, and registers it with DropItemManager
 * as pickable. Ownership decides whether the main player may pick it up. While auto pickup is on,
 * Update periodically sends one pick-up-all request and re-arms only once items remain and the
 * backpack has room. Server removals arrive through UpdateDropItemDel, which sends items to the
 * bag or hides them and lowers the remaining count. Delete later removes the pile through
 * ObjManager once no sub item with a real id reports IsPicked.
 */
using System.Collections.Generic;
using Games;
using Games.GlobeDefine;
using Shark;
using UnityEngine;

namespace Games.LogicObj
{
    public class Obj_DropItem : Obj
    {
        private EffectLogic m_EffectLogic = null;

        /// <summary>
        /// Player GUIDs allowed to pick this pile; an empty list lets anyone pick it, see
        /// IsCanPick.
        /// </summary>
        public List<long> OwnerGuid { get; set; }
        /// <summary>
        /// Absolute local time at which the pile expires, set in Init as the server's remaining
        /// time plus ServerTimeHelper.CurLocalTime.
        /// </summary>
        public long LifeEndTime { get; set; }

        /// <summary>
        /// Main player GUID captured in Init; it stays -1 until then, so before Init IsCanPick
        /// passes only on an empty owner list.
        /// </summary>
        private long m_fMainPlayerGuid = -1;

        /// <summary>
        /// Spacing between neighbouring spiral cells; a cell offset of (1, -1) lands 1.5 units
        /// along x and -1.5 along z from the pile.
        /// </summary>
        private const float Range = 1.5f;

        //物体旋转
        private float m_fRotation;

        /// <summary>
        /// One slot per item id from Init, indexed like the server's item list so UpdateDropItemDel
        /// can address them; slots stay null for -1 ids or for items that found no spot.
        /// </summary>
        public Obj_SubDropItem[] SubDropItems { get; set; }

        /// <summary>
        /// Delete does nothing until this is set.
        /// </summary>
        public bool CanDelete { get; set; }

        public override void Awake()
        {
            base.Awake();
            m_ObjType = GameDefine_Globe.OBJ_TYPE.OBJ_DROPITEM;
            OwnerGuid = new List<long>();
        }

        /// <summary>
        /// Unregisters the pile from DropItemManager by its server id.
        /// </summary>
        public override void Dispose()
        {
            Singleton<DropItemManager>.Instance.RemoveDropItem(m_ServerID);
        }

        /// <summary>
        /// Seconds accumulated since the last auto pickup check.
        /// </summary>
        private float m_fAutoPickUpCheckDelay = 0;
        /// <summary>
        /// Items not yet removed by the server; it starts at the number of item ids, -1 ids
        /// included, and drops in UpdateDropItemDel.
        /// </summary>
        private int m_nLeftCount = 0;
        /// <summary>
        /// True once a pick-up request is out, so Update sends no other request until it sees items
        /// left and room in the bag.
        /// </summary>
        private bool m_bIsSendMsg = false;

        /// <summary>
        /// Auto pickup runs only for piles the player may pick and only while the AutoPickUp
        /// attribute is positive.
        /// </summary>
        public override void Update()
        {
            if (IsCanPick)
            {
                if (GameManager.gameManager.PlayerDataPool.AttrData.AutoPickUp > 0)
                {
                    m_fAutoPickUpCheckDelay += Time.deltaTime;
                    // The check interval depends on AutoPickUp: 50 or more checks after just over
                    // 1 second, 1 to 49 after just over 5; for example, AutoPickUp 30 waits until
                    // the accumulated delta passes 5.
                    if (m_fAutoPickUpCheckDelay > ((GameManager.gameManager.PlayerDataPool.AttrData.AutoPickUp >= 50)
                        ? 1 : 5))
                    {
                        m_fAutoPickUpCheckDelay = 0;
                        Obj_MainPlayer player = Singleton<ObjManager>.Instance.MainPlayer;
                        if (player != null)
                        {
                            // Bag room is tested against the first non-null sub item only, or
                            // against -1 when none exists.
                            int nItemId = GetSubDropItemId();
                            if (!m_bIsSendMsg)
                            {
                                if (!player.BackPackIsFull(nItemId, true))
                                {
                                    // The request is sent once; later checks take the else branch
                                    // until the flag is cleared.
                                    SendPickUpMsg();
                                }
                            }
                            else
                            {
                                //成功了.
                                if (!player.BackPackIsFull(nItemId, false) && (m_nLeftCount > 0))
                                {
                                    // Clearing the flag lets the next check send another request
                                    // for what is left.
                                    m_bIsSendMsg = false;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 发送拾取数据包
        /// </summary>
        private void SendPickUpMsg()
        {
            CG_ASK_PICKUP_ITEM msg = new CG_ASK_PICKUP_ITEM();
            // Asks the server for the whole pile, not a single item.
            msg.pickupAll = true;
            msg.objId = ServerID;
            // Marks the request as pending so Update stops sending.
            m_bIsSendMsg = true;
            NetworkSystem.Instance.SendMessage(msg);
        }

        public int GetSubDropItemId()
        {
            int nItemId = -1;
            // Gives -1 if SubDropItems was never allocated, which happens when Init got no item ids.
            for (int nIndex = 0; SubDropItems != null && nIndex < SubDropItems.Length; ++nIndex)
            {
                Obj_SubDropItem item = SubDropItems[nIndex];
                if (null != item)
                {
                    nItemId = item.ItemId;
                    break;
                }
            }
            return nItemId;
        }

        /// <summary>
        /// Returns false without registering when the main player or its root object is missing;
        /// the transform has already been reparented by then, but ServerID and owners stay unset.
        /// </summary>
        public virtual bool Init(Obj_DropItemData initData)
        {
            // Falls back to the root transform when no object transform was assigned.
            if (null == m_ObjTransform)
            {
                m_ObjTransform = rootTransform;
            }
            if (GameManager.gameManager.ActiveScene != null && null != GameManager.gameManager.ActiveScene.DropItemBoardRoot)
            {
                m_ObjTransform.parent = GameManager.gameManager.ActiveScene.DropItemBoardRoot.transform;
            }
            else
            {
                LogModule.ErrorLog("GameManager.gameManager.ActiveScene.DropItemBoardRoot is null");
            }

            Obj_MainPlayer vMainPlayer = Singleton<ObjManager>.Instance.MainPlayer;

            if (vMainPlayer == null || !vMainPlayer.rootObj)
            {
                return false;
            }

            m_fMainPlayerGuid = vMainPlayer.GUID;
            ServerID = initData.m_nServerID;
            OwnerGuid.Clear();
            OwnerGuid.AddRange(initData.m_OwnerGuidList);

            // For example, 30 left arriving at local time 1000 gives LifeEndTime 1030, in whatever
            // unit both values share.
            LifeEndTime = initData.m_nLeftTime + ServerTimeHelper.CurLocalTime;
            Vector3 tempPos = new Vector3(initData.m_fX, 0, initData.m_fZ);
            // The server sends only x and z; the height comes from the terrain, raised by 0.2.
            Vector3 position = Scene.ActiveScene.GetTerrainPosition(tempPos);
            position.y += 0.2f;
            m_ObjTransform.position = position;
            m_ObjTransform.Rotate(Vector3.up * m_fRotation);
            // With no item ids, SubDropItems stays null and m_nLeftCount stays 0, so the pile has
            // no sub items.
            if (null != initData.m_nItemIds)
            {
                SubDropItems = new Obj_SubDropItem[initData.m_nItemIds.Length];
                m_nLeftCount = initData.m_nItemIds.Length;
            }
            InitSubDropItems(initData);
            // Registers the pile as pickable; UpdateOwner registers it again when owners change.
            Singleton<DropItemManager>.Instance.AddDropItemCanPickup(this);
            return true;
        }

        /// <summary>
        /// True when the owner list is empty or holds the main player GUID captured in Init.
        /// </summary>
        public bool IsCanPick
        {
            get
            {
                return OwnerGuid.Contains(m_fMainPlayerGuid) || OwnerGuid.Count <= 0;
            }
        }

        /// <summary>
        /// Walks a square spiral of grid cells outward from the pile's centre. Each item gets the
        /// next cell whose downward ray hits layer 9 and whose terrain point lies within 0.1 of the
        /// sample point horizontally.
        /// </summary>
        private void InitSubDropItems(Obj_DropItemData vData)
        {
            //暂时变形螺旋
            if (null != vData.m_nItemIds)
            {
                // Rounds the count down to even and adds one: 3 items give 3 and 4 items give 5; i
                // and k both start at divide / 2, the centre cell.
                int divide = vData.m_nItemIds.Length / 2 * 2 + 1;//一定是个奇数
                int i = divide / 2;
                int k = divide / 2;
                int tag = 0;
                // Piles of more than five items ask the dropping monster, if it is found and
                // allowed, to play effect 2600.
                if (vData.m_nItemIds.Length > 5)
                {
                    Obj_Character mon = Singleton<ObjManager>.GetInstance().FindObjCharacterInScene(vData.m_MonObjId);
                    if (mon != null)
                    {
                        if (mon.CanPlayDropEffect())
                        {
                            mon.PlayEffect(2600);
                        }
                    }
                }
                // index advances only when a cell is accepted, so a rejected cell is skipped and
                // the same item tries the next cell.
                for (int index = 0; index < vData.m_nItemIds.Length;)
                {
                    int nHorizontalIndex = int.MaxValue;
                    int nVerticalIndex = int.MaxValue;

                    // The four branches step along +x, +z, -x and -z in turn. With 3 items,
                    // starting at i = k = 1, the first cells are offsets (0,0), (1,0) and (1,1)
                    // after subtracting divide / 2, each scaled by Range.
                    if (k <= divide - i - 1 && k >= i)
                    {
                        nHorizontalIndex = k;
                        nVerticalIndex = i;
                        k++;
                    }
                    else if (k > divide - i - 1 && k > i)
                    {
                        nHorizontalIndex = k;
                        nVerticalIndex = i;
                        i++;
                    }
                    else if (k > divide - i - 1 && k <= i)
                    {
                        nHorizontalIndex = k;
                        nVerticalIndex = i;
                        k--;
                    }
                    else if (k <= divide - i - 1 && k < i)
                    {
                        nHorizontalIndex = k;
                        nVerticalIndex = i;
                        i--;
                    }
                    if (nHorizontalIndex != int.MaxValue && nVerticalIndex != int.MaxValue)
                    {
                        // Recentres the cell so that the starting cell maps to offset 0.
                        nHorizontalIndex -= divide / 2;
                        nVerticalIndex -= divide / 2;

                        float nX = nHorizontalIndex * Range;
                        float nZ = nVerticalIndex * Range;

                        // The ray starts 200 units up and reaches 500 units down, so ground as low
                        // as -300 is found.
                        Vector3 left = new Vector3(nX + m_ObjTransform.position.x, 200.0f, nZ + m_ObjTransform.position.z);
                        RaycastHit hit;
                        if (Physics.Raycast(new Ray(left, -Vector3.up), out hit, 500, 1 << 9))
                        {
                            //计算高度 修改 .
                            Vector3 vpos = Scene.ActiveScene.GetTerrainPosition(left);
                            if (MyUtility.GetDistance2D(vpos, left) < 0.1f)
                            {
                                // A -1 id still uses up a cell but creates no sub item.
                                if (vData.m_nItemIds[index] != -1)
                                {
                                    InitSubDropItem(vData, index, vpos);
                                }
                                ++index;
                            }
                        }
                    }
                    ++tag;
                    // Caps the walk at 201 cells; items still unplaced by then keep a null slot.
                    if (tag > 200)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Creates a child object named after the index under the pile's root, attaches the sub
        /// item component and stores it in the slot with the same index; indexes outside
        /// SubDropItems are ignored.
        /// </summary>
        private void InitSubDropItem(Obj_DropItemData vData, int nIndex, Vector3 vPosition)
        {
            if (nIndex < 0 || nIndex >= SubDropItems.Length)
            {
                return;
            }

            GameObject obj = new GameObject(nIndex.ToString());
            obj.transform.parent = rootTransform;
            obj.transform.localScale = Vector3.one;

            Obj_SubDropItem dropItem = CheckAndAddComp<Obj_SubDropItem>(obj);
            dropItem.Init(vData.m_nItemIds[nIndex], ServerID, nIndex, vPosition, this);
            SubDropItems[nIndex] = dropItem;
        }

        /// <summary>
        /// Replaces the owner list and registers the pile with DropItemManager again, as Init does.
        /// </summary>
        public void UpdateOwner(List<long> lGuid)
        {
            OwnerGuid.Clear();
            OwnerGuid.AddRange(lGuid);
            Singleton<DropItemManager>.Instance.AddDropItemCanPickup(this);
        }

        /// <summary>
        /// Handles the server's removal of item slots: if the main player picked them they go
        /// through EnterBag, otherwise they are only hidden; each existing slot lowers
        /// m_nLeftCount.
        /// </summary>
        public void UpdateDropItemDel(List<int> vDelIndexs, long lPickUpGuid)
        {
            int nEnterBagIndex = 0;
            // Tips are requested only when several items go at once.
            bool bShowTips = vDelIndexs.Count > 1;
            for (int i = 0; i < vDelIndexs.Count; ++i)
            {
                int nIndex = vDelIndexs[i];
                if (nIndex >= 0 && nIndex < SubDropItems.Length)
                {
                    Obj_SubDropItem subItem = SubDropItems[nIndex];
                    if (null != subItem)
                    {
                        long lMainPlayerGuid = Singleton<ObjManager>.Instance.MainPlayer.GUID;
                        if (lPickUpGuid == lMainPlayerGuid)
                        {
                            // nEnterBagIndex counts only the items sent to the bag, giving 0, 1, 2
                            // for three of them even when invalid indexes lie between.
                            subItem.EnterBag(bShowTips, nEnterBagIndex);
                            nEnterBagIndex++;
                        }
                        else
                        {
                            subItem.rootObj.SetActive(false);
                        }
                        // The slot keeps its sub item, so the same index arriving again is counted
                        // a second time.
                        m_nLeftCount--;
                    }
                }
            }
        }

        //删除.
        public void Delete()
        {
            // Removes the pile through ObjManager only when CanDelete is set and no sub item with
            // a real id reports IsPicked; otherwise the call does nothing and can be repeated
            // later.
            if (CanDelete)
            {
                bool canDelete = true;
                for (int i = 0; i < SubDropItems.Length; ++i)
                {
                    Obj_SubDropItem item = SubDropItems[i];
                    if (null != item)
                    {
                        if (item.IsPicked && item.ItemId != -1)
                        {
                            canDelete = false;
                        }
                    }
                }
                if (canDelete)
                {
                    Singleton<ObjManager>.GetInstance().RemoveObj(ServerID);
                }
            }
        }
        /// <summary>
        /// Drives each non-null sub item's LateUpdate from the pile's own, after the base update.
        /// </summary>
        public override void LateUpdate()
        {
            base.LateUpdate();
            for (int i = 0; SubDropItems != null && i < SubDropItems.Length; i++)
            {
                Obj_SubDropItem item = SubDropItems[i];
                if (null != item)
                {
                    item.LateUpdate();
                }
            }
        }
    }
}

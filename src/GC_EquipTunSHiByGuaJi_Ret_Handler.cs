/*
 * Applies a star-soul level and experience result from auto-equipping during idle play, then
 * queues a popup event for it. The data is always updated first. Popup handling depends on the
 * FuncEventManager queue and on the EventQueueUILogic singleton.
 */
using Shark;
using Lidgren.Network;
using UnityEngine;
using GC_SearchFriend_Ret = Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

/// <summary>
/// 挂机自动装备噬魂兽.
/// </summary>
class GC_EquipTunSHiByGuaJi_Ret_Handler
{
    /// <summary>
    /// Queue event type used for this popup, shared with FuncEventManager and EventQueueUILogic.
    /// </summary>
    private const int StarSoulEquipmentEventType = 7;

    public static void Execute(object msg, NetConnection conn)
    {
        GC_SearchFriend_Ret.GC_EquipTunSHiByGuaJi_Ret vResponse = msg as GC_SearchFriend_Ret.GC_EquipTunSHiByGuaJi_Ret;
        if (vResponse == null)
            return;
        StarSoulData vStarSoulData = GameManager.gameManager.PlayerDataPool.StarSoulData;
        if (vStarSoulData == null)
            return;

        // Level and experience are saved before any queue decision, so they stay current even when
        // no popup is queued.
        vStarSoulData.SetLevelAnExp(vResponse.CurLvl, vResponse.CurExp);

        // An entry of this type already waiting is refreshed with the newest response rather than
        // duplicated.
        if (GameManager.gameManager.FuncEventManager.IsContainsNewQueue(StarSoulEquipmentEventType))
        {
            GameManager.gameManager.FuncEventManager.UpdateNewQueue(StarSoulEquipmentEventType, new object[] { vResponse});
        }
        else if (EventQueueUILogic.Instance != null)
        {
            EventUnit eventUnit = new EventUnit();
            eventUnit.EventType = StarSoulEquipmentEventType;
            eventUnit.GuaJiTunShiData = vResponse;
            // With nothing on screen, the new event goes straight into the queue.
            if (EventQueueUILogic.Instance.m_EventData == null)
            {
                GameManager.gameManager.FuncEventManager.AddNewEventQueue(eventUnit);
            }
            else
            {
                // If the popup of this type is already displayed, its data is swapped in place so
                // it shows the latest result.
                if (EventQueueUILogic.Instance.m_EventData.EventType == StarSoulEquipmentEventType)
                {
                    EventQueueUILogic.Instance.m_EventData = eventUnit;
                }
                else
                {
                    // Another event type is on screen, so this one is queued only when the cache
                    // is empty. Otherwise it is dropped, as it also is when
                    // EventQueueUILogic.Instance is null.
                    if (GameManager.gameManager.FuncEventManager.NewCacheEventQueue.Count == 0)
                    {
                        GameManager.gameManager.FuncEventManager.AddNewEventQueue(eventUnit);
                    }
                }
            }
        }
    }
}

/*
 * Stores the XingZhang items from the message, rechecks the red point, then shows a tip and a chat
 * line for each item.
 */
using Shark;
using Lidgren.Network;

/// <summary>
/// 添加星阵物品
/// </summary>
class GC_AddXingZhangItem_Handler
{
    public static void Execute(object msg, NetConnection conn)
    {
        if (!(msg is Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_AddXingZhangItem info))
        {
            return;
        }
        GameManager.gameManager.PlayerDataPool.XingZhangData.AddXingZhangItem(info);
        GameManager.gameManager.UpAndRedPointManager.CheckXingZhangRedPoint();

        // Each entry is reported with a quantity of 1; an empty ItemList shows nothing.
        for (int i = 0; i < info.ItemList.Count; i++)
        {
            int itemId = info.ItemList[i].Id;
            MessageTipManager.ShowItemTips(itemId, 1);
            GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.ObtainItem, itemId, 1);
        }
    }
}

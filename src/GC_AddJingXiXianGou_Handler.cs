/*
 * Merges one server-pushed entry into the player's cached list, matched by Id, then notifies
 * listeners through two events. If an entry with the same Id already exists, only its DelTime is
 * overwritten. Otherwise a new unit with that Id and DelTime is appended, so this path never adds
 * a second unit for an Id it has already found.
 */
using Shark;


public class GC_AddJingXiXianGou_Handler
{
    public static void Execute(object msg, Lidgren.Network.NetConnection conn)
	{
	    Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_AddJingXiXianGou gC_AddJingXiXianGou;
		if ((gC_AddJingXiXianGou = (msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_AddJingXiXianGou)) == null)
			return;

		var list = GameManager.gameManager.PlayerDataPool.JingXiXianGouData;
		Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJingXiXianGouUnit searchFriend_Ret = null;
		// The linear search stops at the first match. If nothing matches, searchFriend_Ret stays
		// null and the append branch runs.
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].Id == gC_AddJingXiXianGou.Id)
			{
				searchFriend_Ret = list[i];
				break;
			}

		}

		if (searchFriend_Ret != null)
		{
			searchFriend_Ret.DelTime = gC_AddJingXiXianGou.DelTime;
		}
		else
		{
			Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJingXiXianGouUnit searchFriend_Ret2 = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJingXiXianGouUnit();
			searchFriend_Ret2.Id = gC_AddJingXiXianGou.Id;
			searchFriend_Ret2.DelTime = gC_AddJingXiXianGou.DelTime;
			GameManager.gameManager.PlayerDataPool.JingXiXianGouData.Add(searchFriend_Ret2);
        }
		CEventManager.Instance.FireEvent(EEventType.TimeliTequanginIcon, true);
        CEventManager.Instance.FireEvent(EEventType.UpdateBorderalTime, true);
	}
}

/*
 * Marks a newly granted title as unread when it exists in the title table and is not the title
 * currently shown. It then fires EvtNewTitleGot and TitleSwitchResult(false, true). Unknown Ids
 * and the current title leave everything unchanged.
 */
using Shark;


public class GC_NewTitle_Handler
{
    public static void Execute(object msg, Lidgren.Network.NetConnection conn)
	{
	    Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_NewTitle gC_NewTitle;
	    if ((gC_NewTitle = (msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_NewTitle)) == null)
			return;

		var tmplt = DataInstance<Tab_TitleBase>.Instance.GetDataById(gC_NewTitle.Id);
		if (tmplt != null)
		{
			// 不是正在显示的称号
			var holder = GameManager.gameManager.PlayerDataPool.HonorData;
			if (tmplt.ID != holder.CurrentTitleId)
			{
				// 将称号阅读状态重置为未读状态
				if (!holder.m_titleReadFlagDict.ContainsKey(tmplt.ID))
				{
					holder.m_titleReadFlagDict.Add(tmplt.ID, false);
				}
				else
				{
					holder.m_titleReadFlagDict[tmplt.ID] = false;
				}

		        CEventManager.Instance.FireEvent(EEventType.EvtNewTitleGot, true);
				CEventManager.Instance.FireEvent<bool, bool>(EEventType.TitleSwitchResult, false, true);
			}
		}
    }

}

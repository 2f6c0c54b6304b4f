/*
 * Routes a newly completed achievement Id to the honor data, or returns without storing it while
 * the player is in scene 600 or a cross-server activity scene. While UI 90 exists, the Id is
 * queued through PushNewAchvBeforeLogin. Otherwise it is handled at once by HandleOneNewAchv.
 */
using Shark;


public class GC_NewAchievement_Handler
{
    public static void Execute(object msg, Lidgren.Network.NetConnection conn)
	{
	    Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_NewAchievement gC_NewAchievement;
	    if ((gC_NewAchievement = (msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_NewAchievement)) == null)
			return;


		// 在封神榜场景中推迟弹出完成成就提示。
	    int sceneClassId = GameManager.gameManager.PlayerDataPool.CurSceneClassId;
	    if (sceneClassId == 600)
	    {
	        return;
	    }

		// 在跨服副本场景中推迟弹出完成成就提示
        if (ixlavo.hotfix.Utils.IsInKuaFuActivityScene(sceneClassId))
        {
            return;
        }

		// 登录界面存在的情况下，进入场景前弹出成就完成提示的话，
		// 会有“暴框”情况。所以这里等进入场景后再弹出这种情形下的提示。
		if (UIManager.GetUIByUIInfo(90) != null)
		{
		    GameManager.gameManager.PlayerDataPool.HonorData.PushNewAchvBeforeLogin(gC_NewAchievement.Id);
		}
		else
		{
		    GameManager.gameManager.PlayerDataPool.HonorData.HandleOneNewAchv(gC_NewAchievement.Id);
		}
	}

}

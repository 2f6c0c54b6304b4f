/*
 * Starts automatic pathing toward a point sent by the server. A SceneId of -1 only shows a tip.
 * Otherwise a search-type tip may be shown, and a path is built to (Posx, Posz) in that scene. The
 * path is given ShowGoldServerBox from the scene's group points manager as its delegate, with
 * ServerId as the argument.
 */
using Shark;
using Lidgren.Network;
using UnityEngine;
using Games.Scene;
using Games.GlobeDefine;
using Games.LogicObj;

public class GC_TellAutoSearchHandler
{
    static public void Execute(object msg, NetConnection conn)
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_TellAutoSearch rec = msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_TellAutoSearch;

        if( rec == null )
            return;

        if (rec.SceneId == -1)
        {
            CEventManager.Instance.FireEvent<string>(EEventType.ShowTips_Message,
                StrDictionary.GetClientDictionaryString("#{3612}"));
            return;
        }

        // Types other than 1 and 2 show no tip but still build the path.
        if (rec.SearchObjType == 1)
        {
            CEventManager.Instance.FireEvent<string>(EEventType.ShowTips_Message,
                StrDictionary.GetClientDictionaryString("#{3609}"));
        }
        else if (rec.SearchObjType == 2)
        {
            CEventManager.Instance.FireEvent<string>(EEventType.ShowTips_Message,
                StrDictionary.GetClientDictionaryString("#{3610}"));
        }

        Obj_MainPlayer MainPlayer = Singleton<ObjManager>.Instance.MainPlayer;

        AutoSearchPoint point = new AutoSearchPoint(
            rec.SceneId, rec.Posx, rec.Posz);
        point.ChangeSenceType = 2;

        GameManager.gameManager.AutoSearch.BuildPath(point, true, true, 2.0f
            , new AutoSearch.PathSearchDelegate(
                GameManager.gameManager.SceneLogic.GroupPointsManager.ShowGoldServerBox),
                new object[] { rec.ServerId });
    }
}

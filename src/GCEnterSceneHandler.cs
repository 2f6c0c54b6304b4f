/*
 * On GC_ENTER_SCENE, stores the target scene, entry position and main-player server id in
 * EnterSceneCache. GCCreatePlayerHandler later compares those values to recognise the main player.
 * The handler then clears per-scene state, pauses network message processing and stops the current
 * player's movement. Finally it either plays the fly transition effect or starts loading the new
 * scene.
 */
using System.Collections.Generic;
using Shark;
using Lidgren.Network;
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Events;
using UnityEngine;

public class GCEnterSceneHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_ENTER_SCENE gc = msg as GC_ENTER_SCENE;
        if (gc == null)
        {
            return;
        }

        GameManager.Instance.PlayerDataPool.SetSceneId(gc.sceneclass, gc.sceneinst);
        float x = gc.posX;
        float z = gc.posZ;
        float y = gc.posY;
        GameManager.gameManager.PlayerDataPool.EnterSceneCache.EnterScenePos = new Vector3(x, y, z);
        GameManager.gameManager.PlayerDataPool.EnterSceneCache.EnterSceneServerID = gc.mainplayerserverid;
        GameManager.gameManager.PlayerDataPool.EnterSceneCache.EnterSceneSceneID = gc.sceneclass;
        GameManager.gameManager.PlayerDataPool.EnterSceneCache.PkModelId = gc.defaultpkmode;
        // The load-begin event fires once the cache holds the new scene, position and server id.
        CEventManager.Instance.FireEvent(EEventType.ET_UIEvent_BeginLoadScene);

        // Reset before the optional assignment, so the copy-scene id from a previous scene never
        // carries over when the message leaves it unset.
        GameManager.gameManager.PlayerDataPool.CopySceneId = -1;
        GameManager.gameManager.PlayerDataPool.EnterSceneCache.IsFlying = gc.isFlying;
        GameManager.gameManager.PlayerDataPool.ArtifactData.IsFirstEnter = true;
        if (gc.CopySceneIdSpecified)
        {
            GameManager.gameManager.PlayerDataPool.CopySceneId = gc.CopySceneId;
            CEventManager.Instance.FireEvent<int>(EEventType.ET_IsThisCopyScene, gc.CopySceneId);
        }
        // The stored parameters are replaced only when the message brings some; an empty list
        // leaves the previous values in place.
        if (gc.CopySceneParam.Count > 0)
        {
            GameManager.gameManager.PlayerDataPool.CopySceneUserParam.Clear();
            GameManager.gameManager.PlayerDataPool.CopySceneUserParam.AddRange(gc.CopySceneParam);
        }
        GameManager.gameManager.PlayerDataPool.ShenWangYouLeChangList.Clear();
        GameManager.gameManager.GuildManager.GuildDefenceBattle.OnEnd();

        NetworkSystem.Instance.CanProcessMsg = false;//进行切换场景时，暂停其它的通信

        Obj_MainPlayer player = Singleton<ObjManager>.Instance.MainPlayer;
        if (player != null)
        {
            // Whether a cached auto-search scene is pending decides the first argument passed to
            // CancelAllMoveOpt.
            bool isAutoSearching = !GameManager.gameManager.AutoSearch.SceneCached.IsEmpty();
            player.CancelAllMoveOpt(isAutoSearching, true);
            player.UpdatePlayerTeamInfo();
        }

        Tab_SceneClass nextSceneClass = DataInstance<Tab_SceneClass>.Instance.GetDataById(gc.sceneclass);
        if (nextSceneClass != null)
        {
            // The fly effect needs three things: the scene table flag, the ESCT_FlyMove effect
            // type and an existing player. Without all three, the UI is told about the change and
            // the scene load starts. If the scene class has no table row, neither happens.
            if (nextSceneClass.ChangeSceneFlyEffect && gc.sceneeffecttype == (int)EEnterSceneType.ESCT_FlyMove &&
                player != null)
            {
                player.ChangeSceneEffect();
            }
            else
            {
                UIManager.Instance().OnChangeScene();
                LoadingWindow.LoadScene((GameDefine_Globe.SCENE_DEFINE)gc.sceneclass);
            }
        }
        // The HP update is applied after the load or effect has been started.
        if (gc.HpSpecified)
        {
            GameManager.Instance.PlayerDataPool.AttrData.CurHp = gc.Hp;
        }
    }
}

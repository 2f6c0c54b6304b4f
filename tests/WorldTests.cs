using System;
using Games.LogicObj;
using Shark;
using UnityEngine;
using Xunit;
using GC_SearchFriend_Ret = Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

// The game keeps its world in static singletons (GameManager.gameManager, ObjManager, the engine's
// scene), so the test classes that run it in this process share one collection and run one at a
// time. A class whose tests run the game in processes of their own (JobRun) names a collection of
// its own and runs beside the others.
[assembly: CollectionBehavior(CollectionBehavior.CollectionPerAssembly)]

/// <summary>
/// GameManager and the world under it, as the server's messages reach them through their handlers.
/// </summary>
public class WorldTests
{
    internal static GameManager NewGameManager()
    {
        GameObject obj = new GameObject("GameManagerObject");
        GameManager gameManager = ComponetFactory.Inst.CheckAndCreateComponent<GameManager>(obj);
        gameManager.ABManager = obj.AddComponent<ABManagerConvert>();
        Singleton<ObjManager>.Instance.ClearSceneObj();
        return gameManager;
    }

    // The server's configuration handler fills the config that GameManager hands out.
    [Fact]
    public void HandlersFillWhatGameManagerHandsOut()
    {
        NewGameManager();

        GC_SearchFriend_Ret.GC_ServerConfig msg = new GC_SearchFriend_Ret.GC_ServerConfig();
        msg.DataServerOpen = 240315;
        msg.RankActivityBaseId = 77;
        GCServerConfigHandler.Execute(msg, null);

        Assert.Equal(new DateTime(2024, 3, 15), GameManager.Instance.ServerCfg.ServerOpenDate);
        Assert.Equal(77, GameManager.gameManager.ServerCfg.RankActivityBaseId);
    }

    // An NPC the server creates waits for the scene to show it, is then found by its server id,
    // and walks to the target of the server's move message over the following frames.
    [Fact]
    public void CreatedNpcIsFoundByIdAndWalksToItsTarget()
    {
        GameManager gameManager = NewGameManager();
        PlayerLoop.Paced = false;

        GC_CREATE_NPC create = new GC_CREATE_NPC();
        create.serverId = 4242;
        create.dataId = -1;
        create.posX = 10f;
        create.posZ = 20f;
        create.MoveTargetPosX = 10f;
        create.MoveTargetPosZ = 20f;
        create.movespeed = 5f;
        create.name = "Guard";
        GCCreateMonster.Execute(create, null);

        ObjManager objManager = Singleton<ObjManager>.Instance;
        Assert.Null(objManager.FindObjCharacterInScene(4242));
        objManager.ShowNPC();
        Obj_NPC npc = objManager.FindObjCharacterInScene(4242) as Obj_NPC;
        Assert.NotNull(npc);
        Assert.Equal("Guard", npc.BaseAttr.RoleName);
        Assert.Equal(10f, npc.Position.x, 3);

        GC_MOVE move = new GC_MOVE();
        move.serverid = 4242;
        move.posx = 14f;
        move.posz = 20f;
        GCMove.Execute(move, null);
        Assert.True(npc.IsMoving);

        float fHalfWay = 0f;
        for (int i = 0; i < 90 && npc.IsMoving; i++)
        {
            PlayerLoop.RunFrame();
            gameManager.Update();
            if (i == 10)
            {
                fHalfWay = npc.Position.x;
            }
        }

        Assert.InRange(fHalfWay, 10.5f, 13.5f);
        Assert.False(npc.IsMoving);
        Assert.Equal(14f, npc.Position.x, 2);
        Assert.Equal(20f, npc.Position.z, 2);
    }

    // A move for an NPC the scene has not shown yet is kept with its create data, and the NPC
    // sets off toward that target as soon as it is shown.
    [Fact]
    public void MoveBeforeShowIsAppliedWhenTheNpcIsShown()
    {
        NewGameManager();
        GC_CREATE_NPC create = new GC_CREATE_NPC();
        create.serverId = 4343;
        create.dataId = -1;
        create.posX = 1f;
        create.posZ = 1f;
        create.MoveTargetPosX = 1f;
        create.MoveTargetPosZ = 1f;
        create.movespeed = 5f;
        GCCreateMonster.Execute(create, null);

        GC_MOVE move = new GC_MOVE();
        move.serverid = 4343;
        move.posx = 6f;
        move.posz = 1f;
        GCMove.Execute(move, null);

        Singleton<ObjManager>.Instance.ShowNPC();
        Obj_Character npc = Singleton<ObjManager>.Instance.FindObjCharacterInScene(4343);
        Assert.True(npc.IsMoving);
        Assert.Equal(6f, npc.VecTargetPos.x, 3);
    }
}

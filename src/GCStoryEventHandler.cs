/*
 * Plays each part of a server story event that is marked as specified: a client dialogue, a scene
 * effect, NPC animations, NPC speech bubbles and a story cut scene. The parts run in that order,
 * and none depends on another. The dialogue and the cut scene report their end back to the server
 * with CG_StoryEventEnd, carrying ClientStoryId or StoryAnimationId respectively. Their ids pass
 * through the UI and story callbacks as boxed objects and are turned back into int in the
 * completion handlers.
 */
using System;
using Shark;
using DataCenter;

public class GCStoryEventHandler
{
    public static void Execute(object msg, Lidgren.Network.NetConnection conn)
    {
        GC_DispatchEventList.GC_StoryEvent domainMsg = msg as GC_DispatchEventList.GC_StoryEvent;

        #region Speical Story
        if (domainMsg.ClientStoryIdSpecified)
        {
            // Any dialogue panel that is already open is closed before ShowUI is called with the
            // new story id, which later arrives in OnLoadDialogueUI as param[0].
            if (UIManager.GetUIByUIInfo(UIInfo.DialoguePanel))
            {
                UIManager.CloseUI(UIInfo.DialoguePanel, false);
            }

            UIManager.ShowUI(UIInfo.DialoguePanel, OnLoadDialogueUI, domainMsg.ClientStoryId);
        }
        #endregion

        #region 播放特效
        if (domainMsg.EffectIdSpecified)
        {
            // Only X and Z come from the server; Y starts at 0 and is replaced by the terrain
            // position lookup.
            UnityEngine.Vector3 pos = new UnityEngine.Vector3(domainMsg.EffectPosX, 0, domainMsg.EffectPosZ);
            pos = Games.Scene.ActiveScene.GetTerrainPosition(pos);

            // The effect is played through the main player, and the position goes along as the
            // callback parameter so OnLoadSceneEffect can move the loaded effect there.
            Singleton<ObjManager>.Instance.MainPlayer.PlayEffect(domainMsg.EffectId, OnLoadSceneEffect, pos);
        }
        #endregion

        #region 播放NPC动作
        if (domainMsg.NpcAnimationIdSpecified)
        {
            // ObjId takes precedence, so ObjRoleBaseId is ignored whenever ObjId is specified; an
            // object that is missing or is not an NPC plays nothing.
            if (domainMsg.ObjIdSpecified)
            {
                Games.LogicObj.Obj_NPC npc = Singleton<ObjManager>.Instance.FindObjCharacterInScene(domainMsg.ObjId) as Games.LogicObj.Obj_NPC;
                if (npc != null)
                {
                    npc.AnimLogic.Play(domainMsg.NpcAnimationId);
                }
            }
            else if(domainMsg.ObjRoleBaseIdSpecified)
            {
                // Every NPC in the scene with this role base id plays the animation.
                System.Collections.Generic.List<Games.LogicObj.Obj_NPC> list = Singleton<ObjManager>.Instance.FindNpcLstInSceneByRoleBaseId(domainMsg.ObjRoleBaseId);
                for (int i = 0; i < list.Count; ++i)
                {
                    list[i].AnimLogic.Play(domainMsg.NpcAnimationId);
                }
            }
        }
        #endregion

        #region 播放NPC泡泡属性
        if (domainMsg.NpcPaoPaoIdSpecified)
        {
            if (domainMsg.ObjIdSpecified)
            {
                // This lookup uses FindObjInScene, whereas the animation branch uses
                // FindObjCharacterInScene; the bubble call passes a fixed 1.5f as its second
                // argument.
                Games.LogicObj.Obj_NPC npc = Singleton<ObjManager>.Instance.FindObjInScene(domainMsg.ObjId) as Games.LogicObj.Obj_NPC;
                if (npc != null)
                {
                    npc.ShowPaoPao(domainMsg.NpcPaoPaoId, 1.5f);
                }
            }
            else if (domainMsg.ObjRoleBaseIdSpecified)
            {
                System.Collections.Generic.List<Games.LogicObj.Obj_NPC> list = Singleton<ObjManager>.Instance.FindNpcLstInSceneByRoleBaseId(domainMsg.ObjRoleBaseId);
                for (int i = 0; i < list.Count; ++i)
                {
                    list[i].ShowPaoPao(domainMsg.NpcPaoPaoId, 1.5f);
                }
            }
        }
        #endregion

        #region Story Cut Scene
        if (domainMsg.StoryAnimationIdSpecified)
        {
            // The animation id is also the callback parameter, so OnStoryAnimationFinish can
            // report which cut scene ended.
            Singleton<StoryManager>.Instance.Play(domainMsg.StoryAnimationId, OnStoryAnimationFinish, domainMsg.StoryAnimationId);
        }
        #endregion
    }

    static void OnStoryAnimationFinish(object nId)
    {
        GC_DispatchEventList.CG_StoryEventEnd msg = new GC_DispatchEventList.CG_StoryEventEnd();

        // The unboxing cast needs the parameter to be a boxed int, which Execute supplies.
        msg.StoryAnimationId = (int)nId;

        NetworkSystem.Instance.SendMessage(msg);
    }

    static void OnLoadSceneEffect(UnityEngine.GameObject effectObject, object param)
    {
        if (effectObject != null)
        {
            UnityEngine.Vector3 pos = (UnityEngine.Vector3)param;

            effectObject.transform.position = pos;
        }
    }

    static void OnLoadDialogueUI(bool bSucc, object[] param)
    {
        // When the panel fails to load, the story is reported as ended at once, so
        // CG_StoryEventEnd is still sent.
        if (bSucc)
        {
            // Convert.ToInt32 reads the boxed story id, and OnClientStoryEnd is passed along with
            // it as the Action<object> argument of the event.
            CEventManager.Instance.FireEvent<int, System.Action<object>>( EEventType.ET_StartPlayDialogue, Convert.ToInt32(param[0]), OnClientStoryEnd);
        }
        else
        {
            OnClientStoryEnd(param[0]);
        }
    }

    static void OnClientStoryEnd(object param)
    {
        GC_DispatchEventList.CG_StoryEventEnd msg = new GC_DispatchEventList.CG_StoryEventEnd();

        // The cast needs a boxed int; on the failure path, param[0] comes straight from ShowUI.
        msg.ClientStoryId = (int)param;

        NetworkSystem.Instance.SendMessage(msg);
    }
}

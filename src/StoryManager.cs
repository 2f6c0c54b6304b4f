/*
 * Runs one story cutscene at a time. Play looks up a Tab_StoryAnimation row, asks the server to
 * dismount if needed, waits until the player is off the mount and any configured delay has passed,
 * then queues the Sequence prefab for loading. OnStoryLoad takes the loaded prefab, parents it
 * under a new "Story" root, starts it and mutes the scene and UI cameras. OnStoryEnd stops it, and
 * RecycleStory restores the cameras and runs the stop callback at the end of that frame.
 * m_StoryAnimation doubles as the busy flag: Play sets it, and RecycleStory clears it, as does
 * losing the player while waiting.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Shark;
using Games.GlobeDefine;
using Games.LogicObj;

public class StoryManager : Singleton<StoryManager>
{
    // 子剧情节点.
    private GameObject m_CurrentStoryGo;

    // 隐藏的摄像机和需要还原的Mask
    private Camera m_MainCamera;
    private Camera m_UICamera;
    /// <summary>
    /// Main camera culling mask saved in OnStoryBegin and written back in RecycleStory; it is only
    /// set when a main camera existed at story start.
    /// </summary>
    private int m_nBackupMask;
    /// <summary>
    /// UI camera depth saved in OnStoryBegin and restored in RecycleStory when the UI camera still
    /// exists.
    /// </summary>
    private float m_UICameraDepth;

    // 剧情结束回调
    public delegate void StoryStopDelegate(System.Object obj);
    /// <summary>
    /// Replaced on each accepted Play and invoked with m_Param by RecycleStory; neither is cleared
    /// afterwards.
    /// </summary>
    private StoryStopDelegate m_StoryStopDelegate;
    // 参数: m_StoryStopDelegate(m_Param)回调使用
    private System.Object m_Param;
    /// <summary>
    /// Row of the story that is playing or pending. While it is non-null, further Play calls are
    /// rejected, and IsCanSkip reads its flag.
    /// </summary>
    private Tab_StoryAnimation m_StoryAnimation;

    public StoryManager()
    {
        // Registers handlers once, when the singleton is created. Each event carries either the
        // sequencer component that fired it or an int id for transmits and skips.
        CEventManager.Instance.RegisterEvent<USUIShowDialog>(EEventType.UIDialog, HandleUIShowDialog);
        CEventManager.Instance.RegisterEvent<USGameSetWing>(EEventType.SetWing, HandleSetWing);
        CEventManager.Instance.RegisterEvent<USGameSetMainPlayer>(EEventType.SetMainPlayer, HandleGameSetMainPlayer);
        CEventManager.Instance.RegisterEvent<USChatBubble>(EEventType.ChatBubble, HandleChatBubble);
    
        CEventManager.Instance.RegisterEvent(EEventType.USStoryEnd, HandleEventStoryEnd);
        CEventManager.Instance.RegisterEvent<int>(EEventType.StoryGameTransmit, HandleGameTransmit);
        CEventManager.Instance.RegisterEvent<int, GameObject>(EEventType.StorySkip, HandleSorySkip);
    }

    /// <summary>
    /// typeval 1 ends the story as a skip, logged as eStopStory; typeval 2 only activates obj. Both
    /// are ignored when the current row forbids skipping, and with no story IsCanSkip returns true.
    /// Any other value does nothing.
    /// </summary>
    public void HandleSorySkip(int typeval,GameObject obj=null)
    {
        if (typeval == 1)
        {
            if (!Singleton<StoryManager>.Instance.IsCanSkip())
            {
                return;
            }
            Singleton<StoryManager>.Instance.OnStoryEnd(EPrintBehaviorLogID.eStopStory);
        }
        else if (typeval ==2)
        {
            if (!Singleton<StoryManager>.Instance.IsCanSkip())
            {
                return;
            }
            if (obj)
            {
                obj.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Sends a transmit request for the given id; it does nothing when there is no main player or
    /// no network system.
    /// </summary>
    public void HandleGameTransmit(int transmitId)
    {
        if (Singleton<ObjManager>.Instance.MainPlayer == null || NetworkSystem.Instance == null)
        {
            return;
        }
        GC_DispatchEventList.CG_TRANSMIT msgTransmit = new GC_DispatchEventList.CG_TRANSMIT();
        msgTransmit.transmitId = transmitId;
        NetworkSystem.Instance.SendMessage(msgTransmit);
    }

    public void HandleEventStoryEnd()
    {
        // The sequencer reached its own end, which is logged as eNormalEnd.
        OnStoryEnd(EPrintBehaviorLogID.eNormalEnd);
    }

    public void HandleUIShowDialog(USUIShowDialog com)
    {
        // ------------强制加载对话-----------------
        GameManager.gameManager.ABManager.AddLoadTask(
            new PrefabLoadTask().CreateOne("UI/NpcDialogUI", delegate( GameObject obj, System.Object param1, System.Object param2, System.Object param3)
                {
                    // Runs when the NPC dialog prefab has loaded. The prefab gets a
                    // MissionDialogue component, is moved to the action UI layer and is attached
                    // under the affected object with an identity local transform. Only then does
                    // the sequencer component receive it.
                    GameObject dialog = obj;
                    com.SetDialogGameObject(obj);
                    ComponetFactory.Inst.CheckAndCreateComponent<MissionDialogue>(obj);
                    USGameSetMainPlayer.ChangeLayers(dialog, Games.GlobeDefine.GameLayer.LayerActionUIBase);
                    Transform trans = dialog.transform;
                    trans.parent = com.AffectedObject.transform;
                    trans.localPosition = Vector3.zero;
                    trans.localRotation = Quaternion.identity;
                    trans.localScale = Vector3.one;
                    com.OnDialogLoad(obj, param1, param2, param3);
                }, com.AffectedObject));

    }

    // 播放剧本, 参数(剧本ID, 停止回调, 回调参数)
    public void Play(int id, StoryStopDelegate storyStopDelegate = null, System.Object param = null)
    {

        
        // Without a main player nothing happens. The dismount request below is sent even when a
        // story is already running and this call is then rejected.
        if (Singleton<ObjManager>.Instance.MainPlayer)
        {
            if (Singleton<ObjManager>.Instance.MainPlayer.IsOnMount())
            {
                // 如果玩家在骑马,先下马
                GC_DispatchEventList.CG_PetRideMount_Ask vRideMountMsg = new GC_DispatchEventList.CG_PetRideMount_Ask();
                NetworkSystem.Instance.SendMessage(vRideMountMsg);
            }

            // 如果已经有剧情在播放，返回
            if (m_StoryAnimation != null)
            {
                return;
            }

            // An unknown id leaves m_StoryAnimation null, so the manager stays free for the next
            // Play.
            m_StoryAnimation = DataInstance<Tab_StoryAnimation>.Instance.GetDataById(id);
            if (m_StoryAnimation == null)
            {
                return;
            }

            m_StoryStopDelegate = storyStopDelegate;
            m_Param = param;

            // The coroutine, not Play, starts the load, so returning from Play does not mean the
            // story is on screen.
            StartCoroutineManager.inst.StartCoroutine(WaitUnMountToPlay());

            // Story 5001 also sends a behavior log with LogId 0 and the story id. OnStoryEnd sends
            // the matching log with the end reason as LogId.
            if (id == 5001)// 强制同伴
            {
                GC_DispatchEventList.GC_SearchFriend_Ret.CG_PrintBehaviorLog vMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_PrintBehaviorLog();
                vMsg.LogId = 0;
                vMsg.Param = m_StoryAnimation.Id;
                NetworkSystem.Instance.SendMessage(vMsg);
            }
        }
    }

    private IEnumerator WaitUnMountToPlay()
    {
        // Polls once per frame until the main player is off the mount. If the player disappears
        // meanwhile, the pending story is dropped by clearing m_StoryAnimation. A positive Delay
        // adds a second wait; zero or a negative value plays at once.
        while (Singleton<ObjManager>.Instance.MainPlayer != null && Singleton<ObjManager>.Instance.MainPlayer.IsOnMount())
        {
            yield return new WaitForEndOfFrame();
        }
        if (Singleton<ObjManager>.Instance.MainPlayer == null)
        {
            m_StoryAnimation = null;
            yield break;
        }
        float delay = m_StoryAnimation.Delay;
        bool isOccupationDiff = m_StoryAnimation.IsOccupationDiff;
        if (delay > 0)
        {
            StartCoroutineManager.inst.StartCoroutine(WaitDelayToPlayStory(m_StoryAnimation.Id, isOccupationDiff, delay));
        }
        else
        {
            PlayAtOnce(m_StoryAnimation.Id, isOccupationDiff);
        }
    }

    private IEnumerator WaitDelayToPlayStory(int id, bool isOccupationDiff, float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        PlayAtOnce(id, isOccupationDiff);
    }

    private void PlayAtOnce(int id, bool isOccupationDiff)
    {
        // For per-class stories the path also includes MenPai: id 3001 with MenPai 20 gives
        // Prefab/Story/3001_20/Sequence.
        string path;
        if (!isOccupationDiff)
        {
            path = "Prefab/Story/" + id + "/Sequence";
        }
        else
        {
            path = "Prefab/Story/" + id + "_" + Singleton<ObjManager>.Instance.MainPlayer.MenPai + "/Sequence";
        }

        // Any running auto-search is stopped before the story is queued for loading.
        if (GameManager.gameManager.AutoSearch != null && GameManager.gameManager.AutoSearch.IsAutoSearching)
        {
            GameManager.gameManager.AutoSearch.Stop();
        }
        // 加载剧情
        GameManager.gameManager.ABManager.AddLoadTask(new StoryAnimationLoadTask().CreateOne(path));
    }

    public void OnStoryLoad(GameObject obj)
    {
        // 设置剧情物体名称
        obj.name = "Sequence";


        // 动态创建一个剧情根节点
        m_CurrentStoryGo = new GameObject("Story");
        obj.transform.parent = m_CurrentStoryGo.transform;

        // 关闭剧情中的AudioListener
        AudioListener[] audioListeners = obj.GetComponentsInChildren<AudioListener>();
        // Listeners inside the prefab are disabled before Play, so they do not join the scene's
        // own listener.
        for (int i = 0; i < audioListeners.Length; i++)
        {
            audioListeners[i].enabled = false;
        }

        // 开始播放剧情
        obj.GetComponent<USSequencer>().Play();

        OnStoryBegin();
    }

    public void OnStoryBegin()
    {
        // 禁止场景主摄影机渲染
        m_MainCamera = Camera.main;
        // Culling mask 0 makes the main camera render nothing while the story's cameras draw.
        if (Camera.main)
        {
            m_nBackupMask = Camera.main.cullingMask;
            Camera.main.cullingMask = 0;
        }

        //禁止UI渲染
        m_UICamera = GameObject.Find("UI Root").GetComponentInChildren<Camera>();
        if (m_UICamera)
        {
            m_UICameraDepth = m_UICamera.depth;
            m_UICamera.depth = -10f;
        }

        // Fired after both cameras are switched.
        CEventManager.Instance.FireEvent(EEventType.EnterStoryView);
    }

    public bool IsCanSkip()
    {
        if (m_StoryAnimation == null)
        {
            return true;
        }else{
            return m_StoryAnimation.IsCanSkip;
        }
    }

    public void OnStoryEnd(EPrintBehaviorLogID eId)
    {
        // 恢复游戏时间
        Time.timeScale = 1f;
        if (m_CurrentStoryGo)
        {
            // m_StoryAnimation is read here without a null check.
            if (m_StoryAnimation.Id == 5001)// 强制同伴
            {
                GC_DispatchEventList.GC_SearchFriend_Ret.CG_PrintBehaviorLog vMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_PrintBehaviorLog();
                vMsg.LogId = (int)eId;
                vMsg.Param = m_StoryAnimation.Id;
                NetworkSystem.Instance.SendMessage(vMsg);
            }

            // 停止剧情
            m_CurrentStoryGo.transform.GetChild(0).GetComponent<USSequencer>().Stop();

            // 回收在下一帧执行
            StartCoroutineManager.inst.StartCoroutine(RecycleStory());
        }
    }

    private IEnumerator RecycleStory()
    {
        // 这个等待等剧情完全停下
        yield return new WaitForEndOfFrame();

        // 回收剧情
        GameManager.gameManager.ABManager.Recycle(m_CurrentStoryGo.transform.GetChild(0).gameObject);
        GameObject.Destroy(m_CurrentStoryGo);

        if (m_MainCamera)
        {
            // The saved mask is written to whatever Camera.main is at this point, which may not be
            // the camera that was muted.
            Camera.main.cullingMask = m_nBackupMask;
        }
        if (m_UICamera)
        {
             m_UICamera.depth = m_UICameraDepth;
        }

        // 剧情结束回调
        if (m_StoryStopDelegate != null)
        {
            // The callback runs before m_StoryAnimation is cleared, so a Play call made from
            // inside the callback is rejected as busy.
            m_StoryStopDelegate(m_Param);
        }

        m_StoryAnimation = null;

        // Runs after the callback, so listeners it enabled on these three cameras are switched off
        // again.
        CloseAudioListner(m_UICamera);
        CloseAudioListner(Camera.main);
        CloseAudioListner(ProjectorManager.Instance.m_Camera);
    }

    private void CloseAudioListner(Camera vCamera)
    {
        if (vCamera)
        {
            AudioListener vLister = vCamera.GetComponent<AudioListener>();
            if (vLister)
            {
                vLister.enabled = false;
            }
        }
    }

    public void HandleGameSetMainPlayer(USGameSetMainPlayer comp)
    {
        // Replaces the children of the sequencer's placeholder with a copy of the player's current
        // Model hierarchy. The clone's children are moved under the placeholder and the empty
        // clone is destroyed. Next, each animation clip already on the placeholder is reloaded
        // from the player's CharModel AnimPath. If the component has a dummy object, the equipped
        // wing is attached as well.
        if (Singleton<ObjManager>.Instance.MainPlayer != null)
        {
            // 场景中存在主角才设置
            Obj_MainPlayer _player = Singleton<ObjManager>.Instance.MainPlayer;
            Transform oldTransform = _player.rootTransform.Find("Model");
            if (oldTransform)
            {
                foreach (Transform st in comp.AffectedObject.transform)
                {
                    GameObject.Destroy(st.gameObject);
                }
                // 将原来的主角换掉
                GameObject module = comp.AffectedObject;

                GameObject go = GameObject.Instantiate(oldTransform.gameObject) as GameObject;

               // 复制本体模型  避免state line丢失的问题
                go.transform.localPosition = module.transform.localPosition;
                go.transform.localRotation = module.transform.localRotation;
                go.transform.localScale = module.transform.localScale;
                
                module.layer = GameLayer.LayerActionEffect;
                // Reparenting removes child 0 of the clone on every pass, so the loop ends when
                // the clone is empty.
                while (go.transform.childCount > 0)
                {
                    go.transform.GetChild(0).parent = module.transform;
                }

                //修改NPC对话层
                USGameSetMainPlayer.ChangeLayers(module, GameLayer.LayerActionEffect);
                GameObject.Destroy(go);

                Tab_RoleBaseAttr baseAttr = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(_player.BaseAttr.RoleBaseID);
                if (baseAttr != null)
                {
                    Tab_CharModel model = DataInstance<Tab_CharModel>.Instance.GetDataById(baseAttr.CharModelID);
                    if (model != null)
                    {
                        Animation anim = module.GetComponent<Animation>();
                        // Clip names are collected first and the load tasks queued afterwards. A
                        // clip "run" with AnimPath "Anim/Role1" requests "Anim/Role1/run".
                        string[] clipNameArray = new string[anim.GetClipCount()];
                        int index = 0;
                        foreach (AnimationState itor in anim)
                        {
                            clipNameArray[index++] = itor.name;
                        }
                        foreach (string item in clipNameArray)
                        {
                            string path = model.AnimPath + "/" + item;
                            GameManager.gameManager.ABManager.AddLoadTask(new AnimationLoadTask().CreateOne(path, comp.OnLoadAnimation, item, (int)RoleActionType.Defualt, comp.gameObject));
                        }

                        if (comp.dummyObj != null)
                        {
                            // Same wing lookup as HandleSetWing. Each early return here only skips
                            // the wing, because the model and the clip loads are already done.
                            int wingId = 0;
                            if (GameManager.gameManager == null)
                            {
                                return;
                            }
                            wingId = GameManager.gameManager.PlayerDataPool.WingData.WingId;
                            Tab_WingTransmog wintTransmog = DataInstance<Tab_WingTransmog>.Instance.GetDataById(wingId);
                            if (wintTransmog == null)
                            {
                                return;
                            }

                            if (Singleton<ObjManager>.Instance.MainPlayer == null)
                            {
                                return;
                            }
                            // MenPai 10, 20 and 30 give list index 0, 1 and 2.
                            int menpai = Singleton<ObjManager>.Instance.MainPlayer.MenPai / 10 - 1;

                            if (wintTransmog.WingModelIDList.Count <= menpai)
                            {
                                return;
                            }
                            Tab_CharWing tabCharWing = DataInstance<Tab_CharWing>.Instance.GetDataById(wintTransmog.WingModelIDList[menpai]);
                            if (tabCharWing == null)
                            {
                                return;
                            }
                            comp.SetWing(tabCharWing);
                        }
                    }
                }
            }
        }
    }

    public void HandleSetWing(USGameSetWing scomp)
    {
        // Resolves the wing model from the equipped wing and the player's MenPai, then fires the
        // sequencer's "Wing" event with the CharWing bind point, dummy and animation path. A
        // missing row or an index past the list makes the call a no-op.
        int wingId = 0;
        if (GameManager.gameManager == null)
        {
            return;
        }
        wingId = GameManager.gameManager.PlayerDataPool.WingData.WingId;
        Tab_WingTransmog wintTransmog = DataInstance<Tab_WingTransmog>.Instance.GetDataById(wingId);
        if (wintTransmog == null)
        {
            return;
        }

        if (Singleton<ObjManager>.Instance.MainPlayer == null)
        {
            return;
        }
        int menpai = Singleton<ObjManager>.Instance.MainPlayer.MenPai / 10 - 1;

        if (wintTransmog.WingModelIDList.Count <= menpai)
        {
            return;
        }
        Tab_CharWing tabCharWing = DataInstance<Tab_CharWing>.Instance.GetDataById(wintTransmog.WingModelIDList[menpai]);
        if (tabCharWing == null)
        {
            return;
        }

        string key = "Wing";
        string playEventWing = tabCharWing.BindPoint;
        string playBindPoint = tabCharWing.Dummy;
        scomp.ProcessFireEvent(key, playEventWing, playBindPoint, tabCharWing.AnimPath);
    }

    public void HandleChatBubble(USChatBubble comp)
    {
        // Loads the chat bubble prefab, adds StroryChatBubble to it if needed and passes it to the
        // sequencer component.
        GameManager.gameManager.ABManager.AddLoadTask(
          new PrefabLoadTask().CreateOne("UI/Story/ChatBubble", delegate(GameObject obj, System.Object param1, System.Object param2, System.Object param3)
          {
              GameObject bubble = obj;
              ComponetFactory.Inst.CheckAndCreateComponent<StroryChatBubble>(bubble);
              comp.OnBubbleLoad(obj, param1, param2, param3);
          }, comp.AffectedObject));
    }
}

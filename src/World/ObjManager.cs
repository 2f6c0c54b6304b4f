/*
 * Keeps every object of the current scene in a pool keyed by server id, beside the main player, a
 * queue of waiting NPC data and a cache of deactivated NPC roots. Creation first removes any
 * object with the same id. It then builds a root from the NPCRoot prefab or a cached NPC root,
 * adds the component and runs Init, removing it again on failure. Model, weapon, mount and similar
 * loads are queued on the bundle manager under Prefab/Model/. Their completion callbacks attach
 * the model, or destroy it when its owner is gone.
 */
using System.Collections.Generic;
using UnityEngine;
using Shark;
using Games.GlobeDefine;
using Games.LogicObj;
using Games.FakeObject;

/// <summary>
/// Every object of the current scene by server id, the main player, and the loading of the models
/// that go on them. NPCs the server creates wait in a showing list and are made a few at a time
/// (ShowNPC, from the scene logic); other objects are made at once. GameManager drives the objects'
/// Update and LateUpdate each frame.
/// </summary>
public class ObjManager : Singleton<ObjManager>
{
    //场景对象根节点预设
    private const string OBJ_ROOT_PATH = "Prefab/Logic/NPCRoot";
    //每次最多显示的NPC数量
    private const int SHOW_NPC_PER_TIME = 5;

    private Obj_MainPlayer m_MainPlayer = null;
    public Obj_MainPlayer MainPlayer
    {
        get { return m_MainPlayer; }
        set { m_MainPlayer = value; }
    }

    //场景中的对象
    private Dictionary<int, Obj> m_ObjPools = new Dictionary<int, Obj>();
    public Dictionary<int, Obj> ObjPools
    {
        get { return m_ObjPools; }
    }

    //等待显示的NPC
    private Dictionary<int, Obj_Init_Data> m_ShowingNpcList = new Dictionary<int, Obj_Init_Data>();

    //删除后缓存的NPC根节点,可被同模型的NPC复用
    private class CachedNpcObj
    {
        public GameObject Root;
        public int ModelId;
        /// <summary>
        /// Time.time when the root was cached; DeleteNPCGameObject measures age from it.
        /// </summary>
        public float CacheTime;
    }
    private List<CachedNpcObj> m_NpcObjCache = new List<CachedNpcObj>();

    //屏蔽标记(GameDefine_Globe.HideMask 位)
    private int m_nHideMask = 0;

    /// <summary>
    /// Reusable snapshot of the pool values. Update and LateUpdate iterate it, so objects removed
    /// during their update do not break the dictionary enumeration.
    /// </summary>
    private List<Obj> m_UpdateList = new List<Obj>();

    #region 帧更新
    public void Update()
    {
        m_UpdateList.Clear();
        m_UpdateList.AddRange(m_ObjPools.Values);
        for (int i = 0; i < m_UpdateList.Count; i++)
        {
            Obj obj = m_UpdateList[i];
            // Objects whose root is gone are skipped but stay in the pool.
            if (null != obj && null != obj.rootObj)
            {
                obj.ProcessUpdate();
            }
        }
        // The main player is ticked here only when it is not in the pool, so it never updates
        // twice in one frame. ContainsValue scans every pooled object.
        if (null != m_MainPlayer && null != m_MainPlayer.rootObj && !m_ObjPools.ContainsValue(m_MainPlayer))
        {
            m_MainPlayer.ProcessUpdate();
        }
    }

    public void LateUpdate()
    {
        m_UpdateList.Clear();
        // Unlike Update, a main player outside the pool gets no LateUpdate.
        m_UpdateList.AddRange(m_ObjPools.Values);
        for (int i = 0; i < m_UpdateList.Count; i++)
        {
            Obj obj = m_UpdateList[i];
            if (null != obj && null != obj.rootObj)
            {
                obj.LateUpdate();
            }
        }
    }
    #endregion

    #region 创建与删除
    private static GameObject NewObjRoot(string strName)
    {
        // Falls back to an empty object of that name when the prefab cannot be instantiated.
        GameObject objRoot = ResourceManager.InstantiateResource(OBJ_ROOT_PATH, strName) as GameObject;
        if (null == objRoot)
        {
            objRoot = new GameObject(strName);
        }
        return objRoot;
    }

    private T NewObj<T>(GameObject objRoot, int nServerId) where T : Obj
    {
        T obj = ComponetFactory.Inst.CheckAndCreateComponent<T>(objRoot);
        obj.ServerID = nServerId;
        // Indexer assignment: an existing entry for the id is overwritten, not rejected.
        m_ObjPools[nServerId] = obj;
        return obj;
    }

    /// <summary>
    /// A character the server created: NPCs wait in the showing list, players are made at once.
    /// </summary>
    public Obj_Character NewCharacterObj(int nType, Obj_Init_Data initData)
    {
        // Negative server ids are refused before anything is queued or created.
        if (null == initData || initData.m_ServerID < 0)
        {
            return null;
        }
        if (nType == GameDefine_Globe.OBJ_TYPE.OBJ_NPC)
        {
            // Keyed by server id, so a second create for an NPC still waiting replaces its data.
            // Null comes back because the object is only made later by ShowNPC.
            m_ShowingNpcList[initData.m_ServerID] = initData;
            return null;
        }
        if (nType == GameDefine_Globe.OBJ_TYPE.OBJ_OTHERPLAYER)
        {
            Obj_OtherPlayer player = CreateCharacter<Obj_OtherPlayer>(initData, null);
            if (null != player)
            {
                LoadPlayerModel(player);
            }
            return player;
        }
        // Any other type is not created here and gives null.
        return null;
    }

    //玩家模型, 加载完成后挂武器
    private void LoadPlayerModel(Obj_OtherPlayer player)
    {
        Tab_CharModel charModel = DataInstance<Tab_CharModel>.Instance.GetDataById(player.ShowModelID);
        if (null == charModel)
        {
            return;
        }
        // Uniform scale from the model row, e.g. Scale 1.2 makes the root (1.2, 1.2, 1.2).
        player.ObjTransform.localScale = new Vector3(charModel.Scale, charModel.Scale, charModel.Scale);
        player.DeltaHeight = charModel.HeadInfoHeight;
        List<object> lstParam = new List<object>();
        lstParam.Add(player);
        // The player goes both into the list that AsyncChangeModelOver reads and in as the
        // character that takes the model in ReloadModelOver.
        ReloadModel(player.rootObj, charModel.ResPath, lstParam, player, charModel.Id, AsyncChangeModelOver);
    }

    private T CreateCharacter<T>(Obj_Init_Data initData, GameObject objRoot) where T : Obj_Character
    {
        // Any object already under this id is removed first; an NPC removed this way has its root
        // cached.
        RemoveObj(initData.m_ServerID);
        if (null == objRoot)
        {
            // A new root is made only when no cached root is given, e.g. Obj_NPC_42 for server id
            // 42.
            objRoot = NewObjRoot(typeof(T).Name + "_" + initData.m_ServerID);
        }
        T obj = NewObj<T>(objRoot, initData.m_ServerID);
        if (!obj.Init(initData))
        {
            // A failed Init removes the new object again, so nothing half-made stays in the pool.
            RemoveObj(initData.m_ServerID);
            return null;
        }
        if (!CanShowObj(obj))
        {
            // Created hidden when a hide mask covers it.
            obj.SetVisible(false, false);
        }
        return obj;
    }

    /// <summary>
    /// Makes some of the waiting NPCs (the scene logic calls this a few times a second).
    /// </summary>
    public void ShowNPC()
    {
        if (m_ShowingNpcList.Count == 0)
        {
            return;
        }
        // Keys are gathered first and removed afterwards, since the dictionary cannot change
        // inside foreach. At most five go per call, so 12 waiting NPCs take three calls (5, 5, 2),
        // picked in dictionary order.
        List<int> lstShow = new List<int>();
        foreach (KeyValuePair<int, Obj_Init_Data> pair in m_ShowingNpcList)
        {
            lstShow.Add(pair.Key);
            if (lstShow.Count >= SHOW_NPC_PER_TIME)
            {
                break;
            }
        }
        for (int i = 0; i < lstShow.Count; i++)
        {
            Obj_Init_Data initData = m_ShowingNpcList[lstShow[i]];
            m_ShowingNpcList.Remove(lstShow[i]);
            // A cached root with the same model id is reused when there is one; otherwise
            // CreateCharacter makes a new root.
            CreateCharacter<Obj_NPC>(initData, TakeCachedNpcRoot(initData.m_CharModelID));
        }
    }

    private GameObject TakeCachedNpcRoot(int nModelId)
    {
        // A negative model id is never looked up; RemoveObj only caches roots with model id 0 or
        // above.
        if (nModelId < 0)
        {
            return null;
        }
        for (int i = 0; i < m_NpcObjCache.Count; i++)
        {
            // First match wins. Entries whose root has been destroyed are passed over and left in
            // the list.
            if (m_NpcObjCache[i].ModelId == nModelId && null != m_NpcObjCache[i].Root)
            {
                GameObject objRoot = m_NpcObjCache[i].Root;
                m_NpcObjCache.RemoveAt(i);
                objRoot.SetActive(true);
                return objRoot;
            }
        }
        return null;
    }

    //缓存超过时间的NPC物体销毁
    public void DeleteNPCGameObject(float fCacheTime)
    {
        // Walks backward so RemoveAt does not skip the next entry. A root cached at 10 s with
        // fCacheTime 30 is destroyed on the first call after Time.time passes 40.
        for (int i = m_NpcObjCache.Count - 1; i >= 0; --i)
        {
            if (Time.time - m_NpcObjCache[i].CacheTime > fCacheTime)
            {
                if (null != m_NpcObjCache[i].Root)
                {
                    Object.Destroy(m_NpcObjCache[i].Root);
                }
                m_NpcObjCache.RemoveAt(i);
            }
        }
    }

    public Obj_Init_Data GetInitDataFromShowingNpc(int nServerId)
    {
        Obj_Init_Data initData;
        // Null when the id is not waiting.
        m_ShowingNpcList.TryGetValue(nServerId, out initData);
        return initData;
    }

    public void RemoveObjInShowingList(int nServerId)
    {
        // Drops the pending data, so ShowNPC never makes this NPC.
        m_ShowingNpcList.Remove(nServerId);
    }

    /// <summary>
    /// The main player, from the enter-scene cache and the main player data the create-player
    /// message filled.
    /// </summary>
    public Obj_MainPlayer CreateMainPlayer()
    {
        // A second call replaces the earlier main player and destroys its root.
        if (null != m_MainPlayer)
        {
            RemoveMainPlayer();
        }
        int nServerId = GameManager.gameManager.PlayerDataPool.EnterSceneCache.EnterSceneServerID;
        GameObject objRoot = NewObjRoot("MainPlayer");
        // Removes any scene object already pooled under the server id from the enter-scene cache.
        RemoveObj(nServerId);
        Obj_MainPlayer player = ComponetFactory.Inst.CheckAndCreateComponent<Obj_MainPlayer>(objRoot);
        m_MainPlayer = player;
        player.OnPlayerEnterScene();
        // He enters standing on foot, the state in which he may pose (IsCanPlayPose).
        player.SetObjAnimState(GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_NORMAL);
        // Pooled under the ServerID the player holds after OnPlayerEnterScene.
        m_ObjPools[player.ServerID] = player;

        // Obj_MainPlayer is passed as an Obj_OtherPlayer. The load is queued, not finished, so the
        // fields below are set before the model arrives.
        LoadPlayerModel(player);
        // The guid, level and change-job level of the create-player message, then the class skills that
        // follow from them (the skill bar of the main screens reads them).
        player.GUID = GameManager.gameManager.PlayerDataPool.EnterSceneCache.Guid;
        player.BaseAttr.Level = GameManager.gameManager.PlayerDataPool.EnterSceneCache.Level;
        player.BaseAttr.ChangeJobLevel = GameManager.gameManager.PlayerDataPool.EnterSceneCache.ChangeJobLevel;
        GameManager.gameManager.PlayerDataPool.UpdateMenPaiSkills();
        // Start (the main screens, name board and attribute refreshes) runs once the player is made.
        player.Start();
        return player;
    }

    private void RemoveMainPlayer()
    {
        Obj_MainPlayer player = m_MainPlayer;
        m_MainPlayer = null;
        // Only a pool entry that is this very player is removed, so another object pooled under
        // the same id stays.
        if (m_ObjPools.ContainsKey(player.ServerID) && m_ObjPools[player.ServerID] == player)
        {
            m_ObjPools.Remove(player.ServerID);
        }
        // Root read before the component is removed, then destroyed.
        GameObject objRoot = player.rootObj;
        ComponetFactory.Inst.RemoveComponent(player);
        if (null != objRoot)
        {
            Object.Destroy(objRoot);
        }
    }

    public Obj_DropItem NewDropObj(int nType, Obj_DropItemData initData)
    {
        if (null == initData || nType != GameDefine_Globe.OBJ_TYPE.OBJ_TYPE_DROPITEM)
        {
            return null;
        }
        // Same pattern as CreateCharacter: remove the old id, make root and component, and remove
        // again on a failed Init.
        RemoveObj(initData.m_nServerID);
        Obj_DropItem obj = NewObj<Obj_DropItem>(NewObjRoot("DropItem_" + initData.m_nServerID), initData.m_nServerID);
        if (!obj.Init(initData))
        {
            RemoveObj(initData.m_nServerID);
            return null;
        }
        return obj;
    }

    public Obj_Trap CreateTrapObj(Obj_Trap_Init_Data initData)
    {
        if (null == initData)
        {
            return null;
        }
        RemoveObj(initData.m_ServerID);
        Obj_Trap obj = NewObj<Obj_Trap>(NewObjRoot("Trap_" + initData.m_ServerID), initData.m_ServerID);
        if (!obj.Init(initData))
        {
            RemoveObj(initData.m_ServerID);
            return null;
        }
        Tab_CharModel charModel = DataInstance<Tab_CharModel>.Instance.GetDataById(obj.ModelID);
        if (null != charModel)
        {
            // No callback and no character, so ReloadModelOver puts the model under the trap root
            // in place of any older Model child.
            ReloadModel(obj.rootObj, charModel.ResPath, null, null, charModel.Id, null);
        }
        if (initData.EffectId >= 0)
        {
            // A negative effect id plays nothing.
            obj.PlayEffect(initData.EffectId);
        }
        return obj;
    }

    public Obj_GroupPoint CreateGroupPointObj(Obj_Group_InitData initData)
    {
        if (null == initData)
        {
            return null;
        }
        RemoveObj(initData.m_nServerId);
        Obj_GroupPoint obj = NewObj<Obj_GroupPoint>(NewObjRoot("GroupPoint_" + initData.m_nServerId), initData.m_nServerId);
        if (!obj.Init(initData))
        {
            RemoveObj(initData.m_nServerId);
            return null;
        }
        // Model loading is left to the group point itself.
        obj.ReloadModel(initData.m_nModelId);
        return obj;
    }

    //任务场景特效(客户端对象,不进对象池)
    public Obj_MissionSceneEffectClient CreateMissionSceneEffectObj(int nMissionSceneEffectId)
    {
        // Not pooled: RemoveObj and the clears never reach this object; the caller keeps it.
        GameObject objRoot = new GameObject("MissionSceneEffect_" + nMissionSceneEffectId);
        Obj_MissionSceneEffectClient obj = ComponetFactory.Inst.CheckAndCreateComponent<Obj_MissionSceneEffectClient>(objRoot);
        obj.Init(nMissionSceneEffectId);
        return obj;
    }

    public bool IsObjExist(int nServerId)
    {
        return m_ObjPools.ContainsKey(nServerId);
    }

    /// <summary>
    /// Removes the object with its root; an NPC's root is kept a while for reuse by the next NPC
    /// with the same model.
    /// </summary>
    public void RemoveObj(int nServerId)
    {
        Obj obj;
        if (!m_ObjPools.TryGetValue(nServerId, out obj))
        {
            return;
        }
        // Removed from the pool before any teardown, so lookups already miss it.
        m_ObjPools.Remove(nServerId);
        if (obj == m_MainPlayer)
        {
            // The main player loses only its pool entry; its root and component stay.
            return;
        }
        // Root, model id and type are read before the component is removed.
        GameObject objRoot = obj.rootObj;
        int nModelId = obj.ModelID;
        bool bIsNpc = obj is Obj_NPC;
        ComponetFactory.Inst.RemoveComponent(obj);
        if (null == objRoot)
        {
            return;
        }
        // NPC roots with a model id are deactivated and cached for TakeCachedNpcRoot. All other
        // roots are destroyed.
        if (bIsNpc && nModelId >= 0)
        {
            objRoot.SetActive(false);
            m_NpcObjCache.Add(new CachedNpcObj { Root = objRoot, ModelId = nModelId, CacheTime = Time.time });
        }
        else
        {
            Object.Destroy(objRoot);
        }
    }

    //切场景时清除场景里的对象(主角保留, 进入新场景时重新创建)
    public void ClearSceneObj()
    {
        // Ids copied first because RemoveObj changes the pool.
        List<int> lstIds = new List<int>(m_ObjPools.Keys);
        for (int i = 0; i < lstIds.Count; i++)
        {
            RemoveObj(lstIds[i]);
        }
        m_ObjPools.Clear();
        // The implicit bool keeps a main player without a root out of the pool.
        if (null != m_MainPlayer && m_MainPlayer)
        {
            m_ObjPools[m_MainPlayer.ServerID] = m_MainPlayer;
        }
        m_ShowingNpcList.Clear();
        // Cached roots are destroyed too, including the NPC roots this clear has just cached.
        for (int i = 0; i < m_NpcObjCache.Count; i++)
        {
            if (null != m_NpcObjCache[i].Root)
            {
                Object.Destroy(m_NpcObjCache[i].Root);
            }
        }
        m_NpcObjCache.Clear();
    }

    //回到登录时主角也删除
    public void ClearAllObj()
    {
        ClearSceneObj();
        if (null != m_MainPlayer)
        {
            // ClearSceneObj has put the main player back into the pool; RemoveMainPlayer takes it
            // out again and destroys its root.
            RemoveMainPlayer();
        }
    }
    #endregion

    #region 查找
    public Obj FindObjInScene(int nServerId)
    {
        Obj obj;
        m_ObjPools.TryGetValue(nServerId, out obj);
        return obj;
    }

    public Obj_Character FindObjCharacterInScene(int nServerId)
    {
        return FindObjInScene(nServerId) as Obj_Character;
    }

    /// <summary>
    /// The character with the role base id nearest the main player (only living ones when asked).
    /// </summary>
    public Obj_Character FindObjCharacterInSceneByRoleBaseId(int nRoleBaseId, bool bAlive = false)
    {
        // With bAlive false, dead characters match too.
        return FindNearest(obj => obj.BaseAttr.RoleBaseID == nRoleBaseId && (!bAlive || !obj.IsDie()));
    }

    //最近的敌对怪物
    public Obj_Character FindMonsterInScene(bool bAlive)
    {
        return FindNearest(obj => obj is Obj_NPC && Reputation.IsEnemy(obj) && (!bAlive || !obj.IsDie()));
    }

    public Obj_Character FindMonsterInSceneByRoleBaseId(int nRoleBaseId, bool bAlive)
    {
        return FindNearest(obj => obj is Obj_NPC && obj.BaseAttr.RoleBaseID == nRoleBaseId && (!bAlive || !obj.IsDie()));
    }

    private Obj_Character FindNearest(System.Predicate<Obj_Character> match)
    {
        Obj_Character found = null;
        float fMinDis = float.MaxValue;
        foreach (KeyValuePair<int, Obj> pair in m_ObjPools)
        {
            Obj_Character obj = pair.Value as Obj_Character;
            // The main player and objects without a root are never returned.
            if (null == obj || obj == m_MainPlayer || null == obj.rootObj || !match(obj))
            {
                continue;
            }
            // Distance to the main player. With no main player every match scores 0; only a
            // strictly smaller distance replaces the best, so the first match in dictionary order
            // wins.
            float fDis = (null != m_MainPlayer) ? Vector3.Distance(obj.Position, m_MainPlayer.Position) : 0f;
            if (fDis < fMinDis)
            {
                fMinDis = fDis;
                found = obj;
            }
        }
        return found;
    }

    public List<Obj_NPC> FindNpcLstByType(NPCType eType)
    {
        List<Obj_NPC> lstNpc = new List<Obj_NPC>();
        foreach (KeyValuePair<int, Obj> pair in m_ObjPools)
        {
            Obj_NPC npc = pair.Value as Obj_NPC;
            // Only the type is checked, so NPCs whose root is gone are included.
            if (null != npc && npc.NPCType == eType)
            {
                lstNpc.Add(npc);
            }
        }
        return lstNpc;
    }

    public List<Obj_NPC> FindNpcLstInSceneByRoleBaseId(int nRoleBaseId)
    {
        List<Obj_NPC> lstNpc = new List<Obj_NPC>();
        foreach (KeyValuePair<int, Obj> pair in m_ObjPools)
        {
            Obj_NPC npc = pair.Value as Obj_NPC;
            if (null != npc && npc.RoleBaseId == nRoleBaseId)
            {
                lstNpc.Add(npc);
            }
        }
        return lstNpc;
    }
    #endregion

    #region 显示设置
    public void SetHideMask(int nMask, bool bHide)
    {
        if (bHide)
        {
            // nMask is a bit index: hiding with nMask 3 sets bit value 8, and showing clears it
            // again. Other bits are kept.
            m_nHideMask |= (1 << nMask);
        }
        else
        {
            m_nHideMask &= ~(1 << nMask);
        }
        foreach (KeyValuePair<int, Obj> pair in m_ObjPools)
        {
            Obj_Character obj = pair.Value as Obj_Character;
            if (null != obj && obj != m_MainPlayer)
            {
                // Every character but the main player has its visibility reapplied and its name
                // board refreshed.
                obj.SetVisible(CanShowObj(obj), CanShowObj(obj));
                obj.ResetNameBoard();
            }
        }
    }

    public bool GetHideMask(int nMask)
    {
        return (m_nHideMask & (1 << nMask)) != 0;
    }

    /// <summary>
    /// Whether a character is shown under the hide masks: all entities, NPCs or other players.
    /// </summary>
    public bool CanShowObj(Obj_Character obj)
    {
        if (null == obj)
        {
            return false;
        }
        if (obj == m_MainPlayer)
        {
            // The main player depends only on its own bit; the all-entity mask does not hide it.
            return !GetHideMask(GameDefine_Globe.HideMask.HIDE_SELF_VISIABLE);
        }
        if (GetHideMask(GameDefine_Globe.HideMask.HMask_AllEntity))
        {
            return false;
        }
        if (obj is Obj_NPC)
        {
            return !GetHideMask(GameDefine_Globe.HideMask.HMask_Npc);
        }
        // Every other character, other players included, is hidden by either of these two bits.
        return !GetHideMask(GameDefine_Globe.HideMask.HMask_AnotherPlayer) && !GetHideMask(GameDefine_Globe.HideMask.HIDE_OTHER_CHARATOR);
    }

    /// <summary>
    /// Only the nearest other players up to the saved count are shown.
    /// </summary>
    public void UpdateHidePlayers()
    {
        List<Obj_OtherPlayer> lstPlayer = new List<Obj_OtherPlayer>();
        foreach (KeyValuePair<int, Obj> pair in m_ObjPools)
        {
            Obj_OtherPlayer player = pair.Value as Obj_OtherPlayer;
            // Obj_MainPlayer is an Obj_OtherPlayer, so it is excluded by comparison.
            if (null != player && player != m_MainPlayer && null != player.rootObj)
            {
                lstPlayer.Add(player);
            }
        }
        if (null != m_MainPlayer)
        {
            Vector3 vMainPos = m_MainPlayer.Position;
            // Nearest first. Without a main player, the list stays in dictionary order.
            lstPlayer.Sort((a, b) => Vector3.Distance(a.Position, vMainPos).CompareTo(Vector3.Distance(b.Position, vMainPos)));
        }
        int nShowCount = PlayerPreferenceData.SystemShowOtherPlayerCount;
        for (int i = 0; i < lstPlayer.Count; i++)
        {
            // With a saved count of 10 and 15 players, the nearest 10 are shown where CanShowObj
            // allows and the other 5 hidden. A count of 0 or less hides them all.
            bool bShow = i < nShowCount && CanShowObj(lstPlayer[i]);
            lstPlayer[i].SetVisible(bShow, bShow);
        }
    }

    public void UpdateCharactorShadowEffect()
    {
        foreach (KeyValuePair<int, Obj> pair in m_ObjPools)
        {
            Obj_Character obj = pair.Value as Obj_Character;
            if (null != obj && null != obj.rootObj)
            {
                obj.UpdateShoadowEffect();
            }
        }
    }

    public void UpdateNpcMissionBoard()
    {
        foreach (KeyValuePair<int, Obj> pair in m_ObjPools)
        {
            Obj_NPC npc = pair.Value as Obj_NPC;
            if (null != npc)
            {
                npc.UpdateMissionBoard();
            }
        }
    }

    //暂停(恢复)动作, 可以包括主角
    public void PauseAllObjAnim(bool bPause, bool bIncludeMainPlayer)
    {
        foreach (KeyValuePair<int, Obj> pair in m_ObjPools)
        {
            Obj_Character obj = pair.Value as Obj_Character;
            if (null == obj || (obj == m_MainPlayer && !bIncludeMainPlayer))
            {
                continue;
            }
            if (null != obj.AnimLogic && null != obj.AnimLogic.Animation)
            {
                // Pausing disables the Animation component and resuming enables it again;
                // characters without one are skipped.
                obj.AnimLogic.Animation.enabled = !bPause;
            }
        }
    }

    //NPC到主角的距离
    public void CheckNPCDestance()
    {
        if (null == m_MainPlayer)
        {
            return;
        }
        foreach (KeyValuePair<int, Obj> pair in m_ObjPools)
        {
            Obj_NPC npc = pair.Value as Obj_NPC;
            if (null != npc && null != npc.rootObj)
            {
                // Stored on each NPC; nothing changes while there is no main player.
                npc.DisToPlayer = Vector3.Distance(npc.Position, m_MainPlayer.Position);
            }
        }
    }

    //占领据点的玩家头顶显示占领图标
    public bool CanShowZhanLingIcon(int nServerId)
    {
        foreach (KeyValuePair<int, Obj> pair in m_ObjPools)
        {
            Obj_GroupPoint point = pair.Value as Obj_GroupPoint;
            // True when any group point's owner list holds the id.
            if (null != point && null != point.Owner && point.Owner.Contains(nServerId))
            {
                return true;
            }
        }
        return false;
    }

    public void CheckPlayerZhanLingIcon()
    {
        foreach (KeyValuePair<int, Obj> pair in m_ObjPools)
        {
            Obj_OtherPlayer player = pair.Value as Obj_OtherPlayer;
            if (null != player)
            {
                // Each player rescans the whole pool, so the cost grows with players times pooled
                // objects.
                player.SetHeadZhanLingIcon(CanShowZhanLingIcon(player.ServerID));
            }
        }
    }
    #endregion

    #region 模型加载
    /// <summary>
    /// Loads a character model under objParent; when it arrives ReloadModelOver hands it to the
    /// character (param2), then delFun gets param1, param2 and the model id.
    /// </summary>
    public static void ReloadModel(GameObject objParent, string strPath, object param1, object param2, int nCharModelId, BundleManager.LoadSingleFinish delFun)
    {
        if (null == objParent)
        {
            return;
        }
        // Queued, not loaded here; param1, param2 and the model id travel with the task to the
        // callbacks.
        GameManager.gameManager.ABManager.AddLoadTask(new CharModelLoadTask().CreateOne("Prefab/Model/" + strPath,
            CharModelLoadTask.EModelType.ECharModel, objParent, delFun, param1, param2, nCharModelId));
    }

    public static void ReloadModelOver(GameObject objParent, GameObject objModel, Obj_Character character, int nCharModelId)
    {
        if (null == objModel)
        {
            return;
        }
        // A live character takes the model itself, and nothing else happens here.
        if (null != character && null != character.rootObj)
        {
            character.OnReloadModelOver(objModel, nCharModelId);
            return;
        }
        if (null == objParent)
        {
            // The parent is gone, so the model is destroyed rather than left loose in the scene.
            Object.Destroy(objModel);
            return;
        }
        Transform oldModel = objParent.transform.Find("Model");
        // An older Model child is destroyed, unless it is the model just loaded.
        if (null != oldModel && oldModel.gameObject != objModel)
        {
            Object.Destroy(oldModel.gameObject);
        }
        // Placed at the parent's origin with no rotation; the scale is not touched.
        objModel.transform.parent = objParent.transform;
        objModel.transform.localPosition = Vector3.zero;
        objModel.transform.localRotation = Quaternion.identity;
    }

    //据点模型加载完成: 初始化动画
    public static void AsycReloadGroupPointModelOver(string strPath, GameObject objModel, object param1, object param2, object param3)
    {
        Obj_GroupPoint point = param1 as Obj_GroupPoint;
        // param3 carries the model id; without it, or without a live point, no animation is set
        // up.
        if (null == point || null == point.rootObj || null == param3)
        {
            return;
        }
        Tab_CharModel charModel = DataInstance<Tab_CharModel>.Instance.GetDataById((int)param3);
        if (null != charModel)
        {
            point.InitAnimation(charModel);
        }
    }

    //换模型完成后重新挂武器 param1: [角色, 武器id, 之前的觉醒id]
    public void AsyncChangeModelOver(string strPath, GameObject objModel, object param1, object param2, object param3)
    {
        List<object> lstParam = param1 as List<object>;
        if (null == lstParam || lstParam.Count < 1)
        {
            return;
        }
        Obj_OtherPlayer player = lstParam[0] as Obj_OtherPlayer;
        if (null == player || null == player.rootObj)
        {
            return;
        }
        // Only the first entry of the list is used.
        player.ChangePlayerWeaponModel();
    }

    /// <summary>
    /// Loads a weapon model onto objRoot; param1 lists bind point, scale, sound, weapon id and
    /// colours (as the character's weapon loading builds it).
    /// </summary>
    public void ReloadWeapon(GameObject objRoot, string strPath, BundleManager.LoadSingleFinish delFun, object param1, object param2 = null)
    {
        if (null == objRoot)
        {
            return;
        }
        GameManager.gameManager.ABManager.AddLoadTask(new CharModelLoadTask().CreateOne("Prefab/Model/" + strPath,
            CharModelLoadTask.EModelType.EWeaponModel, objRoot, delFun, param1, param2));
    }

    public static void ReloadWeaponOver(GameObject objOld, GameObject objWeapon, GameObject objParent, object param1, object param2)
    {
        if (null == objWeapon)
        {
            return;
        }
        if (null == objParent)
        {
            Object.Destroy(objWeapon);
            return;
        }
        List<object> lstParam = param1 as List<object>;
        Transform bindPoint = null;
        float fScale = 1f;
        // Both values need at least two entries; with fewer, the weapon goes straight on objParent
        // at scale 1.
        if (null != lstParam && lstParam.Count > 1)
        {
            string strBindPoint = lstParam[0] as string;
            if (!string.IsNullOrEmpty(strBindPoint))
            {
                // Transform.Find takes a path from objParent. A bind point that is not found
                // leaves the weapon on objParent itself.
                bindPoint = objParent.transform.Find(strBindPoint);
            }
            if (lstParam[1] is float)
            {
                fScale = (float)lstParam[1];
            }
        }
        objWeapon.name = "Weapon";
        objWeapon.transform.parent = (null != bindPoint) ? bindPoint : objParent.transform;
        objWeapon.transform.localPosition = Vector3.zero;
        objWeapon.transform.localRotation = Quaternion.identity;
        // A scale of 2 gives local scale (2, 2, 2).
        objWeapon.transform.localScale = Vector3.one * fScale;
    }

    public void ReloadMountModel(GameObject objRoot, string strPath, BundleManager.LoadSingleFinish delFun, Obj_OtherPlayer player, Tab_CharMount mountTab)
    {
        if (null == objRoot)
        {
            return;
        }
        GameManager.gameManager.ABManager.AddLoadTask(new CharModelLoadTask().CreateOne("Prefab/Model/" + strPath,
            CharModelLoadTask.EModelType.EMountModel, objRoot, delFun, player, mountTab));
    }

    /// <summary>
    /// The mount model goes under the rider's mount object, which follows the rider; its animation
    /// reports back to the mount.
    /// </summary>
    public void OnAsycLoadMount(string strPath, GameObject objMount, object objParent, object param1, object param2)
    {
        Obj_OtherPlayer player = param1 as Obj_OtherPlayer;
        if (null == objMount)
        {
            return;
        }
        // The model is destroyed when the rider or its mount object is gone.
        if (null == player || null == player.rootObj || null == player.MountObj || null == player.MountObj.rootObj)
        {
            Object.Destroy(objMount);
            return;
        }
        Obj_Mount mount = player.MountObj;
        mount.PlayerObj = player;
        // The mount root goes under the rider root at zero offset, so it moves with the rider.
        mount.rootTransform.parent = player.rootTransform;
        mount.rootTransform.localPosition = Vector3.zero;
        mount.rootTransform.localRotation = Quaternion.identity;
        objMount.transform.parent = mount.rootTransform;
        objMount.transform.localPosition = Vector3.zero;
        objMount.transform.localRotation = Quaternion.identity;
        if (null == mount.AnimLogic)
        {
            // AnimationLogic is added once and reused on later loads.
            mount.AnimLogic = mount.CheckAndAddComp<Games.Animation_Modle.AnimationLogic>(mount.rootObj, true);
        }
        Tab_CharMount mountTab = param2 as Tab_CharMount;
        if (null != mountTab)
        {
            mount.MountID = player.MountID;
            mount.AnimLogic.CharModelId = mountTab.ModelId;
        }
        // The finish callback is set before InitState runs.
        mount.AnimLogic.AnimationFinished = mount.OnAnimationFinished;
        mount.AnimLogic.InitState(objMount);
    }

    public static void ReloadStarSoulModelOver(GameObject objParent, GameObject objModel, Tab_StarSoulUnitBase tabStarSoul, Obj_Character character, int nStepLevel)
    {
        if (null == objModel)
        {
            return;
        }
        // Without a parent or a live character, both the model and its holder object are
        // destroyed.
        if (null == objParent || null == character || null == character.rootObj)
        {
            Object.Destroy(objModel);
            if (null != objParent)
            {
                Object.Destroy(objParent);
            }
            return;
        }
        objModel.transform.parent = objParent.transform;
        objModel.transform.localPosition = Vector3.zero;
        objModel.transform.localRotation = Quaternion.identity;
        Obj_StarSoul starSoul = character.CheckAndAddComp<Obj_StarSoul>(objParent, true);
        starSoul.StarSoulModel = objModel;
        // The last argument is true when the character cannot activate star souls.
        starSoul.Init(objParent, character, tabStarSoul, nStepLevel, !character.CanActiveStarSoul());
        character.OnStarSoulLoaded(starSoul);
    }

    public static void ReloadXingHunModel(GameObject objRoot, string strPath, Tab_CharXingHun tabXingHun, object param, Obj_OtherPlayer player)
    {
        if (null == objRoot)
        {
            return;
        }
        GameManager.gameManager.ABManager.AddLoadTask(new CharModelLoadTask().CreateOne("Prefab/Model/" + strPath,
            CharModelLoadTask.EModelType.EXingHun, objRoot, null, tabXingHun, player, param));
    }

    public static void ReloadXingHunModelOver(GameObject objParent, GameObject objModel, Tab_CharXingHun tabXingHun, Obj_OtherPlayer player)
    {
        if (null == objModel)
        {
            return;
        }
        if (null == objParent || null == player || null == player.rootObj || null == player.XingHunObj)
        {
            Object.Destroy(objModel);
            return;
        }
        // A previous model is destroyed before the new one takes its place.
        if (null != player.XingHunObj.XingHunModel && player.XingHunObj.XingHunModel != objModel)
        {
            Object.Destroy(player.XingHunObj.XingHunModel);
        }
        objModel.transform.parent = objParent.transform;
        objModel.transform.localPosition = Vector3.zero;
        objModel.transform.localRotation = Quaternion.identity;
        player.XingHunObj.XingHunModel = objModel;
        player.XingHunObj.Init(objParent, player, tabXingHun, !player.CanActiveXingHun());
    }

    public static void ReloadArtifactModel(GameObject objParent, string strPath, Tab_ArtifactBase tabArtifact, ArtifactUICameraLogic cameraLogic)
    {
        if (null == objParent)
        {
            return;
        }
        GameManager.gameManager.ABManager.AddLoadTask(new CharModelLoadTask().CreateOne("Prefab/Model/" + strPath,
            CharModelLoadTask.EModelType.EArtifact, objParent, null, tabArtifact, cameraLogic));
    }

    public static void AsycLoadArtifactModelOver(GameObject objParent, GameObject objModel, Tab_ArtifactBase tabArtifact, ArtifactUICameraLogic cameraLogic)
    {
        if (null == objModel)
        {
            return;
        }
        if (null == objParent)
        {
            Object.Destroy(objModel);
            return;
        }
        objModel.transform.parent = objParent.transform;
        objModel.transform.localPosition = Vector3.zero;
        objModel.transform.localRotation = Quaternion.identity;
        objModel.transform.localScale = Vector3.one;
        objModel.layer = objParent.layer;
        // The layer is copied to the model and all its children, matching the parent.
        NGUITools.SetChildLayer(objModel.transform, objParent.layer);
    }

    /// <summary>
    /// A team member's model for the team view slot nPos; paramList holds the member and its
    /// model row.
    /// </summary>
    public static void ReloadTeamFakeModel(int nPos, string strPath, TeamFakeObject teamFakeObj, List<object> paramList)
    {
        // nPos must be a valid slot index of FakeObjModel.
        if (null == teamFakeObj || null == teamFakeObj.FakeObjModel[nPos])
        {
            return;
        }
        GameManager.gameManager.ABManager.AddLoadTask(new CharModelLoadTask().CreateOne("Prefab/Model/" + strPath,
            CharModelLoadTask.EModelType.ETeamFakeObjModel, teamFakeObj.FakeObjModel[nPos], null, nPos, teamFakeObj, paramList));
    }

    public static void LoadTeamFakeObjOver(GameObject objModel, object param1, object param2, object param3)
    {
        TeamFakeObject teamFakeObj = param2 as TeamFakeObject;
        if (null == objModel)
        {
            return;
        }
        // param1 must be the slot number as an int.
        if (null == teamFakeObj || !(param1 is int))
        {
            Object.Destroy(objModel);
            return;
        }
        int nPos = (int)param1;
        GameObject objRoot = teamFakeObj.FakeObjModel[nPos];
        if (null == objRoot)
        {
            Object.Destroy(objModel);
            return;
        }
        objModel.transform.parent = objRoot.transform;
        objModel.transform.localPosition = Vector3.zero;
        objModel.transform.localRotation = Quaternion.identity;
        objModel.layer = objRoot.layer;
        NGUITools.SetChildLayer(objModel.transform, objRoot.layer);

        List<object> lstParam = param3 as List<object>;
        // paramList layout: [0] the member, [1] its model row; either may be missing.
        TeamMemberUnit vUnit = (null != lstParam && lstParam.Count > 0) ? lstParam[0] as TeamMemberUnit : null;
        Tab_CharModel charModel = (null != lstParam && lstParam.Count > 1) ? lstParam[1] as Tab_CharModel : null;
        ObjAnimModel objAnim = ComponetFactory.Inst.CheckAndCreateComponent<ObjAnimModel>(objRoot);
        // The slot's ObjAnimModel is recorded even when neither the row nor the member is given.
        teamFakeObj.ObjAnim[nPos] = objAnim;
        if (null != charModel)
        {
            objAnim.InitAnimation(charModel.Id);
        }
        if (null != vUnit)
        {
            objAnim.InitWing(vUnit.WingId);
            objAnim.StarCount = vUnit.StarCount;
            teamFakeObj.InitTeamMemberWeaponModel(objModel, vUnit, nPos);
        }
    }

    public static void LoadFakeObjOver(FakeObject fakeObj, GameObject objModel, object param1, object param2)
    {
        if (null == objModel)
        {
            return;
        }
        if (null == fakeObj)
        {
            Object.Destroy(objModel);
            return;
        }
        // The fake object places the model itself.
        fakeObj.OnLoadModel(objModel, param1, param2);
    }
    #endregion

    #region 创建角色界面
    /// <summary>
    /// The select/create view's model for slot nIndex (kept in tTempPersons): its model and weapon
    /// are loaded, and once the model is there the view takes it as the selected role.
    /// </summary>
    public void InitCreateRoleModel(GameObject objShowRoot, Dictionary<int, Obj_SelectRole> tTempPersons, int nIndex, Tab_CreatePlayer vCreatePlayer,
        int nShowModel, int nShowWeapon, bool bSelect, CharListUnit vCharUnit, bool bBloodAwaken, SelectRoleUILogic vLogic)
    {
        Tab_CharModel charModel = DataInstance<Tab_CharModel>.Instance.GetDataById(nShowModel);
        if (null == charModel || null == vCreatePlayer)
        {
            return;
        }
        GameObject objRoot = new GameObject("SelectRole_" + nIndex);
        objRoot.transform.parent = (null != objShowRoot) ? objShowRoot.transform : null;
        objRoot.transform.localPosition = Vector3.zero;
        // Turned by CharRotateY and scaled by the model row, e.g. Scale 0.9 gives (0.9, 0.9, 0.9).
        objRoot.transform.localRotation = Quaternion.Euler(0f, vCreatePlayer.CharRotateY, 0f);
        objRoot.transform.localScale = Vector3.one * charModel.Scale;
        Obj_SelectRole vRole = ComponetFactory.Inst.CheckAndCreateComponent<Obj_SelectRole>(objRoot);
        // Stored under nIndex at once, before its model arrives, replacing any earlier role in
        // that slot.
        tTempPersons[nIndex] = vRole;
        // Existing characters use the login idle, new ones the create idle.
        int nIdleAnimId = (null != vCharUnit) ? vCreatePlayer.LoginIdleAnimID : vCreatePlayer.IdleAniID;

        GameManager.gameManager.ABManager.AddLoadTask(new CharModelLoadTask().CreateOne("Prefab/Model/" + charModel.ResPath,
            CharModelLoadTask.EModelType.ECharCreateModel, objRoot,
            (string strPath, GameObject objModel, object param1, object param2, object param3) =>
            {
                // The role is already gone when the load finishes, so nothing more is done.
                if (null == vRole.rootObj)
                {
                    return;
                }
                vRole.OnReloadModelOver(nShowModel, vCharUnit);
                if (null != vRole.AnimLogic)
                {
                    vRole.AnimLogic.Play(nIdleAnimId);
                }
                Tab_WeaponModel weaponModel = DataInstance<Tab_WeaponModel>.Instance.GetDataById(nShowWeapon);
                if (null != weaponModel)
                {
                    for (int i = 0; i < weaponModel.ResPathList.Count; i++)
                    {
                        // Weapon paths containing nil or Nil are skipped. BindPointList is read at
                        // the same index, so the two lists must line up.
                        if (weaponModel.ResPathList[i].Contains("nil") || weaponModel.ResPathList[i].Contains("Nil"))
                        {
                            continue;
                        }
                        List<object> lstParam = new List<object>();
                        lstParam.Add(weaponModel.BindPointList[i]);
                        lstParam.Add(weaponModel.Scale);
                        // Weapons go onto the loaded model, not onto objRoot.
                        ReloadWeapon(objModel, weaponModel.ResPathList[i], null, lstParam);
                    }
                }
                if (bSelect && null != vLogic)
                {
                    // Only the selected slot becomes the view's role; the flag says whether it is
                    // an existing character.
                    vLogic.SetSelectRole(vRole, null != vCharUnit);
                }
            }, null, null, charModel.Id));
        // Runs right after queuing, before the model arrives; only the selected slot's root is
        // active.
        objRoot.SetActive(bSelect);
    }

    //每个门派的创建场景, 只显示选中门派的; 没有单独场景的门派用公共场景(-1)
    public void InitCreateRoleSceneModel(GameObject objShowRoot, Tab_CreatePlayer vCreatePlayer, Dictionary<int, GameObject> menpaiScene)
    {
        if (null == vCreatePlayer)
        {
            return;
        }
        // The own scene counts only when the entry for this ID exists and is not null.
        bool bHasOwn = menpaiScene.ContainsKey(vCreatePlayer.ID) && null != menpaiScene[vCreatePlayer.ID];
        foreach (KeyValuePair<int, GameObject> pair in menpaiScene)
        {
            if (null != pair.Value)
            {
                // ID 2 with scenes {-1, 1, 2} shows only 2; ID 3 with no entry shows only -1.
                pair.Value.SetActive(bHasOwn ? pair.Key == vCreatePlayer.ID : pair.Key == -1);
            }
        }
    }
    #endregion
}

/*
 * Keeps at most one scene effect object per mission scene effect id. AddEffect creates the object
 * on first use, parents it under the active scene's MissionSceneEffect node, and calls Play on
 * every call. RemoveEffect by id stops and destroys that one object and drops its id. ClearEffect
 * does the same for every stored object, then empties the map. IdAndCount is a separate pair of an
 * int id and a long count defined alongside.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Shark
{
    public struct IdAndCount
    {
        public int m_Id;
        public long m_Count;

        public IdAndCount(int id, long count)
        {
            m_Id = id;
            m_Count = count;
        }
    };

    public class MissionSceneEffectManager
    {
        /// <summary>
        /// Maps each effect id to its live object; entries leave the map only after their object
        /// has been passed through RemoveEffect(obj).
        /// </summary>
        Dictionary<int, Obj_MissionSceneEffectClient> m_EffectDict = new Dictionary<int, Obj_MissionSceneEffectClient>();

        public void AddEffect(int nMissionSceneEffectId)
        {
            Obj_MissionSceneEffectClient oEffectObj = null;
            if (!m_EffectDict.ContainsKey(nMissionSceneEffectId))
            {
                oEffectObj = Singleton<ObjManager>.Instance.CreateMissionSceneEffectObj(nMissionSceneEffectId);

                // With no active scene, the new object keeps whatever parent it was created with,
                // but it is still stored and played.
                if (GameManager.gameManager.ActiveScene != null)
                    oEffectObj.rootTransform.parent = GameManager.gameManager.ActiveScene.MissionSceneEffect.transform;
                m_EffectDict.Add(nMissionSceneEffectId, oEffectObj);
            }
            else
            {
                oEffectObj = m_EffectDict[nMissionSceneEffectId];
            }

            // Reached for both new and existing entries, so a repeated AddEffect for an id calls
            // Play again on the same object rather than creating a second one.
            oEffectObj.Play();
        }

        public void RemoveEffect(int nMissionSceneEffectId)
        {
            if (m_EffectDict.ContainsKey(nMissionSceneEffectId))
            {
                Obj_MissionSceneEffectClient oEffectObj = m_EffectDict[nMissionSceneEffectId];
                RemoveEffect(oEffectObj);
                m_EffectDict.Remove(nMissionSceneEffectId);
            }
        }

        /// <summary>
        /// Stops the object, captures its root GameObject, removes the component, and destroys the
        /// GameObject last. This overload leaves m_EffectDict untouched, so callers must drop the
        /// entry themselves, as both callers here do.
        /// </summary>
        public void RemoveEffect(Obj_MissionSceneEffectClient obj)
        {
            obj.Stop();
            GameObject go = obj.rootObj;
            ComponetFactory.Inst.RemoveComponent(obj);
            GameObject.Destroy(go);
        }

        public void ClearEffect()
        {
            // Entries are not removed while enumerating, because changing a Dictionary during
            // enumeration throws; the map is cleared once afterwards.
            Dictionary<int, Obj_MissionSceneEffectClient>.Enumerator enumerator = m_EffectDict.GetEnumerator();
            while (enumerator.MoveNext())
            {
                RemoveEffect(enumerator.Current.Value);
            }
            // The explicit Dispose closes the struct enumerator that foreach would otherwise have
            // disposed.
            enumerator.Dispose();
            m_EffectDict.Clear();
        }
    }
}

/*
 * Holds the current scene's shared roots and runs its per-scene pieces. Init looks up each root
 * for UI models, team models, drop and name boards, area items, mission effects and damage boards
 * by name, and makes any that are missing. It also wraps each numbered child of DymaticSceneEffect
 * that has a table row. Update then ticks the damage boards and those effects each frame. Terrain
 * queries are static raycasts against the Terrain layer and need no Init. RelaseActiveSceneData
 * drops the effect list, sound root, damage boards and artifact camera logic; the root references
 * stay until the next Init replaces them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using Shark;

namespace Games.Scene
{
    /// <summary>
    /// The loaded scene: the roots that scene objects, boards and UI models hang under, the terrain
    /// (heights by ray from above), the scene's dynamic effects and its damage boards. Init runs when
    /// a scene's SceneLogic object starts; RelaseActiveSceneData when it goes.
    /// </summary>
    public class ActiveScene
    {
        //地形所在层
        private const string TERRAIN_LAYER = "Terrain";
        /// <summary>
        /// Ray start height and half its length: the ray starts at y=1000 and runs 2000 down, so
        /// terrain anywhere between y=1000 and y=-1000 is found, whatever pos.y is.
        /// </summary>
        private const float TERRAIN_RAY_HEIGHT = 1000f;

        private GameObject m_FakeObjRoot = null;
        public GameObject FakeObjRoot
        {
            get { return m_FakeObjRoot; }
        }

        private Transform m_FakeObjTrans = null;
        public Transform FakeObjTrans
        {
            get { return m_FakeObjTrans; }
        }

        private GameObject m_TeamFakeObjRoot = null;
        public GameObject TeamFakeObjRoot
        {
            get { return m_TeamFakeObjRoot; }
        }

        private Transform m_TeamFakeObjTrans = null;
        public Transform TeamFakeObjTrans
        {
            get { return m_TeamFakeObjTrans; }
        }

        private GameObject m_DropItemBoardRoot = null;
        public GameObject DropItemBoardRoot
        {
            get { return m_DropItemBoardRoot; }
        }

        private GameObject m_NameBoardRoot = null;
        public GameObject NameBoardRoot
        {
            get { return m_NameBoardRoot; }
        }

        private GameObject m_AreaItem = null;
        public GameObject AreaItem
        {
            get { return m_AreaItem; }
        }

        private GameObject m_MissionSceneEffect = null;
        public GameObject MissionSceneEffect
        {
            get { return m_MissionSceneEffect; }
        }

        private ArtifactUICameraLogic m_ArtifactCameraLogic = null;
        public ArtifactUICameraLogic ArtifactCameraLogic
        {
            get
            {
                // Built and initialised on first read. After RelaseActiveSceneData nulls it, the
                // next read builds a fresh one.
                if (null == m_ArtifactCameraLogic)
                {
                    m_ArtifactCameraLogic = new ArtifactUICameraLogic();
                    m_ArtifactCameraLogic.Init();
                }
                return m_ArtifactCameraLogic;
            }
        }

        private DamageBoardManager m_DamageBoardManager = null;
        public DamageBoardManager DamageBoardManager
        {
            get { return m_DamageBoardManager; }
        }

        //场景中的动态特效(场景里 DymaticSceneEffect 下的子物体, 名字为表格id)
        private List<DymaticSceneEffect> m_DymaticSceneEffects = new List<DymaticSceneEffect>();

        //场景音效物体(场景里 SceneSound 下的子物体)
        private GameObject m_SceneSoundRoot = null;

        /// <summary>
        /// Finds the scene's roots (or makes them) and its dynamic effects.
        /// </summary>
        public void Init()
        {
            // GameObject.Find only sees active objects, so an inactive root of the same name is
            // not reused and a new one is made. Only the two fake-object roots get a Camera.
            m_FakeObjRoot = FindOrCreateRoot("FakeObjRoot", true);
            // TransformOff is looked up under the root just found, so each root must be set before
            // its child.
            m_FakeObjTrans = FindOrCreateChild(m_FakeObjRoot, "TransformOff");
            m_TeamFakeObjRoot = FindOrCreateRoot("TeamFakeObjRoot", true);
            m_TeamFakeObjTrans = FindOrCreateChild(m_TeamFakeObjRoot, "TransformOff");
            m_DropItemBoardRoot = FindOrCreateRoot("DropItemBoardRoot", false);
            m_NameBoardRoot = FindOrCreateRoot("NameBoardRoot", false);
            m_AreaItem = FindOrCreateRoot("AreaItem", false);
            m_MissionSceneEffect = FindOrCreateRoot("MissionSceneEffect", false);
            // Each Init makes a new DamageBoardManager on the DamageBoardRoot object; the previous
            // one is only cleared in RelaseActiveSceneData.
            m_DamageBoardManager = new DamageBoardManager(FindOrCreateRoot("DamageBoardRoot", false));

            // Cleared first so a repeated Init does not keep the effects of an earlier scene.
            m_DymaticSceneEffects.Clear();
            GameObject objEffectRoot = GameObject.Find("DymaticSceneEffect");
            if (null != objEffectRoot)
            {
                for (int i = 0; i < objEffectRoot.transform.childCount; i++)
                {
                    GameObject objEffect = objEffectRoot.transform.GetChild(i).gameObject;
                    int nId;
                    // Child names are table ids: a child named "12" is looked up as row 12. A name
                    // that is not an integer, or an id with no row, leaves that child unwrapped
                    // and out of the list.
                    if (!int.TryParse(objEffect.name, out nId))
                    {
                        continue;
                    }
                    Tab_DymaticSceneEffect tabEffect = DataInstance<Tab_DymaticSceneEffect>.Instance.GetDataById(nId);
                    if (null == tabEffect)
                    {
                        continue;
                    }
                    DymaticSceneEffect vEffect = ComponetFactory.Inst.CheckAndCreateComponent<DymaticSceneEffect>(objEffect);
                    vEffect.Init(tabEffect);
                    m_DymaticSceneEffects.Add(vEffect);
                }
            }

            // Stays null when the scene has no active SceneSound object; SetSceneSoundEffect then
            // does nothing.
            m_SceneSoundRoot = GameObject.Find("SceneSound");
        }

        private static GameObject FindOrCreateRoot(string strName, bool bWithCamera)
        {
            GameObject obj = GameObject.Find(strName);
            if (null == obj)
            {
                obj = new GameObject(strName);
            }
            // An existing Camera is kept, so repeated Init calls do not stack cameras on the same
            // root.
            if (bWithCamera && null == obj.GetComponent<Camera>())
            {
                obj.AddComponent<Camera>();
            }
            return obj;
        }

        private static Transform FindOrCreateChild(GameObject objParent, string strName)
        {
            // Transform.Find takes a path relative to the parent, so only a direct child named
            // TransformOff matches.
            Transform trans = objParent.transform.Find(strName);
            if (null == trans)
            {
                GameObject obj = new GameObject(strName);
                obj.transform.parent = objParent.transform;
                trans = obj.transform;
            }
            return trans;
        }

        public void RelaseActiveSceneData()
        {
            // Only the per-scene state is dropped; the root objects and their references stay
            // until the next Init.
            m_DymaticSceneEffects.Clear();
            m_SceneSoundRoot = null;
            if (null != m_DamageBoardManager)
            {
                m_DamageBoardManager.Clear();
            }
            m_ArtifactCameraLogic = null;
        }

        public void Update()
        {
            if (null != m_DamageBoardManager)
            {
                m_DamageBoardManager.Update();
            }
            // Effects update in the order Init found them, after the damage boards.
            for (int i = 0; i < m_DymaticSceneEffects.Count; i++)
            {
                m_DymaticSceneEffects[i].ProcessUpdate();
            }
        }

        #region 地形
        /// <summary>
        /// The point on the terrain below (or above) pos: a ray straight down onto the terrain layer.
        /// Where there is no terrain the position is kept.
        /// </summary>
        public static Vector3 GetTerrainPosition(Vector3 pos)
        {
            bool bOnTerrain;
            return GetTerrainPosition(pos, out bOnTerrain);
        }

        public static Vector3 GetTerrainPosition(Vector3 pos, out bool bOnTerrain)
        {
            RaycastHit hit;
            Vector3 vFrom = new Vector3(pos.x, TERRAIN_RAY_HEIGHT, pos.z);
            // Layer bit built from the layer name; only colliders on the Terrain layer stop the
            // ray.
            int nMask = 1 << LayerMask.NameToLayer(TERRAIN_LAYER);
            if (Physics.Raycast(vFrom, Vector3.down, out hit, TERRAIN_RAY_HEIGHT * 2, nMask))
            {
                bOnTerrain = true;
                return hit.point;
            }
            bOnTerrain = false;
            // No hit: pos comes back unchanged, y included, and bOnTerrain is false.
            return pos;
        }

        public float GetTerrainHeight(Vector3 pos)
        {
            // Where no terrain lies below, this is pos.y itself.
            return GetTerrainPosition(pos).y;
        }

        //寻路网格上最近的点: 地形上的点
        public Vector3 GetNavSamplePosition(Vector3 pos)
        {
            // Same result as GetTerrainPosition: the terrain point under pos, or pos itself when
            // there is none.
            return GetTerrainPosition(pos);
        }

        /// <summary>
        /// The fly bus route nIndex: the children of the scene's FlyBus{nIndex} object, in order.
        /// </summary>
        public List<Vector3> GetFlyBusPath(int nIndex)
        {
            List<Vector3> lstPath = new List<Vector3>();
            // Index 2 looks for an active object named FlyBus2. When none exists, the path comes
            // back empty rather than null.
            GameObject objBus = GameObject.Find("FlyBus" + nIndex);
            if (null == objBus)
            {
                return lstPath;
            }
            for (int i = 0; i < objBus.transform.childCount; i++)
            {
                // World positions of the direct children in sibling order; grandchildren are not
                // included.
                lstPath.Add(objBus.transform.GetChild(i).position);
            }
            return lstPath;
        }
        #endregion

        #region UI模型
        public void HideFakeObj()
        {
            if (null != m_FakeObjTrans)
            {
                // Only the children of TransformOff are hidden; the root and its Camera keep their
                // state.
                for (int i = 0; i < m_FakeObjTrans.childCount; i++)
                {
                    m_FakeObjTrans.GetChild(i).gameObject.SetActive(false);
                }
            }
        }

        public void ShowTeamFakeObj()
        {
            if (null != m_TeamFakeObjRoot)
            {
                m_TeamFakeObjRoot.SetActive(true);
            }
        }

        public void HideTeamFakeObj()
        {
            if (null != m_TeamFakeObjRoot)
            {
                m_TeamFakeObjRoot.SetActive(false);
            }
        }
        #endregion

        #region 场景特效
        public void SetSceneSoundEffect(bool bShow)
        {
            if (null == m_SceneSoundRoot)
            {
                return;
            }
            for (int i = 0; i < m_SceneSoundRoot.transform.childCount; i++)
            {
                // Every direct child gets the same active state; the root itself is left as it is.
                m_SceneSoundRoot.transform.GetChild(i).gameObject.SetActive(bShow);
            }
        }

        //服务器通知显示的场景引导特效
        public void ShowDymaticSceneEffect(List<int> lstEffectIds)
        {
            for (int i = 0; i < m_DymaticSceneEffects.Count; i++)
            {
                // Listed effects are switched on; unlisted ones keep whatever state they had, so
                // this call never hides an effect.
                if (lstEffectIds.Contains(m_DymaticSceneEffects[i].GetTabId()))
                {
                    m_DymaticSceneEffects[i].SetDefaultShow(true);
                }
            }
        }

        //赤鸡 安全区法阵刷新
        public void UpdateChiJiSceneEffect()
        {
            for (int i = 0; i < m_DymaticSceneEffects.Count; i++)
            {
                // Every wrapped effect gets the call, whatever its table row.
                m_DymaticSceneEffects[i].UpdateChiJiEffectAnQuanQu();
            }
        }
        #endregion
    }
}

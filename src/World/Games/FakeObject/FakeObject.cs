/*
 * Shows a Tab_FakeObject row's character model under a UI root as a display model, not a scene
 * object. initFakeObject creates a root object, named after the model id, at the row's offset and
 * queues an asynchronous model load. OnLoadModel attaches the model, builds ObjAnim on the root
 * and then applies any requests made while it was loading: a pending animation, a star soul effect
 * or hidden weapons. Other methods change the model, weapons, star count and effects. CleanUp
 * destroys everything and is also run before every new init.
 */
using System.Collections.Generic;
using UnityEngine;
using Shark;
using Games.GlobeDefine;
using Games.LogicObj;

namespace Games.FakeObject
{
    /// <summary>
    /// A model shown in a UI view (not a scene object): a Tab_FakeObject row's model made under the
    /// fake object root, whose camera renders it into the view's texture. ObjAnim drives its
    /// animation and effects; the view calls Update each frame.
    /// </summary>
    public class FakeObject
    {
        private Tab_FakeObject m_FakeObjectById = null;
        public Tab_FakeObject FakeObjectById
        {
            get { return m_FakeObjectById; }
        }

        //模型根节点(名字为模型id)
        private GameObject m_FakeObjModel = null;
        public GameObject FakeObjModel
        {
            get { return m_FakeObjModel; }
        }

        private ObjAnimModel m_ObjAnim = null;
        public ObjAnimModel ObjAnim
        {
            get { return m_ObjAnim; }
        }

        public int OldActivityAvatarId { get; set; }

        private int m_nCharModelId = -1;
        private int m_nMenPai = -1;
        private int m_nWingId = -1;
        private int m_nStarCount = -1;
        private int m_nStarSoulId = -1;
        private int m_nStarSoulLevel = 0;
        /// <summary>
        /// An animation asked for before ObjAnim exists; OnLoadModel plays it and then clears it.
        /// </summary>
        private int m_nPendingAnimId = -1;
        /// <summary>
        /// Remembered so that a model reloaded later hides its weapons again.
        /// </summary>
        private bool m_bHideWeapon = false;
        private Vector3 m_InitPosition = Vector3.zero;

        public FakeObject()
        {
            OldActivityAvatarId = -1;
        }

        /// <summary>
        /// Makes the model of Tab_FakeObject row nFakeObjId under parent (the scene's fake object
        /// root); a player's look (wing, job, stars, activity avatar) is applied when given.
        /// </summary>
        public bool initFakeObject(int nFakeObjId, Transform parent, int nFakeObjType = GameDefine_Globe.EFakeObjType.Default,
            int nWeaponId = -1, int nWingId = -1, int nMenPai = -1, int nStarCount = -1, int nOldStarCount = -1,
            int nOldActivityAvatarId = -1, int nActivityAvatarId = -1, int activityAvatarType = EFakeObjActivityAvatarType.MountActivityAvatarType_NULL)
        {
            // A missing row returns false before CleanUp, so the current model is kept.
            Tab_FakeObject tabFake = DataInstance<Tab_FakeObject>.Instance.GetDataById(nFakeObjId);
            if (null == tabFake)
            {
                return false;
            }
            // Clears any earlier model before building the new one.
            CleanUp();
            m_FakeObjectById = tabFake;
            m_nCharModelId = tabFake.CharModelId;
            m_nWingId = nWingId;
            m_nMenPai = nMenPai;
            m_nStarCount = nStarCount;
            m_nStarSoulId = -1;
            m_nStarSoulLevel = 0;
            // The old id is used when it is given, otherwise the new one. For example, -1 and 5
            // give 5.
            OldActivityAvatarId = (nOldActivityAvatarId >= 0) ? nOldActivityAvatarId : nActivityAvatarId;

            m_InitPosition = new Vector3(tabFake.XOffSet, 0, tabFake.ZOffset);
            m_FakeObjModel = new GameObject(m_nCharModelId.ToString());
            if (null != parent)
            {
                m_FakeObjModel.transform.parent = parent;
                // The root takes the parent's layer, which OnLoadModel later copies to every child
                // of the model.
                m_FakeObjModel.layer = parent.gameObject.layer;
            }
            ResetPosition();
            m_FakeObjModel.transform.localScale = Vector3.one;
            // True means the load was queued, not that the model is already shown.
            return LoadModel(m_nCharModelId);
        }

        /// <summary>
        /// A star soul shown at its fly level.
        /// </summary>
        public bool InitStarSoulFakeObj(int nFakeObjId, Transform parent, int nStarSoulId, int nLevel)
        {
            if (!initFakeObject(nFakeObjId, parent, GameDefine_Globe.EFakeObjType.EFOTP_XingHun))
            {
                return false;
            }
            // ObjAnim does not exist yet at this point, so this call only records the star soul;
            // OnLoadModel applies it once the model arrives.
            SetStarSoulEffect(nStarSoulId, nLevel);
            return true;
        }

        private bool LoadModel(int nCharModelId)
        {
            Tab_CharModel charModel = DataInstance<Tab_CharModel>.Instance.GetDataById(nCharModelId);
            if (null == charModel || null == m_FakeObjModel)
            {
                return false;
            }
            // Loading is asynchronous; this object is passed to the task along with the model id
            // and row.
            GameManager.gameManager.ABManager.AddLoadTask(new CharModelLoadTask().CreateOne("Prefab/Model/" + charModel.ResPath,
                CharModelLoadTask.EModelType.EFakeObjModel, m_FakeObjModel, null, nCharModelId, charModel, this));
            return true;
        }

        /// <summary>
        /// The loaded model (named Model) goes under the root; animation and effects are set up on it.
        /// </summary>
        public void OnLoadModel(GameObject objModel, object param1, object param2)
        {
            if (null == m_FakeObjModel)
            {
                // The root is gone when CleanUp ran while the load was in flight, so the model
                // that arrives is destroyed.
                Object.Destroy(objModel);
                return;
            }
            Transform oldModel = m_FakeObjModel.transform.Find("Model");
            if (null != oldModel && oldModel.gameObject != objModel)
            {
                // A previous model is replaced, for example after ChangeModel reloads a cloth.
                Object.Destroy(oldModel.gameObject);
            }
            objModel.transform.parent = m_FakeObjModel.transform;
            objModel.transform.localPosition = Vector3.zero;
            objModel.transform.localRotation = Quaternion.identity;
            objModel.layer = m_FakeObjModel.layer;
            // Every child gets the root's layer, so the camera that renders this layer sees the
            // whole model.
            NGUITools.SetChildLayer(objModel.transform, m_FakeObjModel.layer);

            // Falls back to the stored id when param1 is not an int.
            int nCharModelId = (param1 is int) ? (int)param1 : m_nCharModelId;
            Tab_CharModel charModel = param2 as Tab_CharModel;
            if (null != charModel)
            {
                objModel.transform.localScale = Vector3.one * charModel.Scale;
            }
            if (null == m_ObjAnim)
            {
                // Created once and reused; later loads only re-initialise it for the new model.
                m_ObjAnim = ComponetFactory.Inst.CheckAndCreateComponent<ObjAnimModel>(m_FakeObjModel);
            }
            m_ObjAnim.InitAnimation(nCharModelId);
            m_ObjAnim.InitWing(m_nWingId);
            m_ObjAnim.StarCount = m_nStarCount;
            // Requests made while loading are applied now, in order: the animation first, then the
            // star soul effect, then hidden weapons.
            if (m_nPendingAnimId >= 0)
            {
                PlayAnim(m_nPendingAnimId);
            }
            if (m_nStarSoulId >= 0)
            {
                SetStarSoulEffect(m_nStarSoulId, m_nStarSoulLevel);
            }
            if (m_bHideWeapon)
            {
                HideWeapons();
            }
        }

        public void ShowFakeObj()
        {
            if (null != m_FakeObjModel)
            {
                m_FakeObjModel.SetActive(true);
            }
        }

        //关闭界面时隐藏, 销毁界面时删除
        public void HideFakeObj(bool bDestroy = false)
        {
            if (null == m_FakeObjModel)
            {
                return;
            }
            if (bDestroy)
            {
                // Destroying runs CleanUp, so the object must be set up again with initFakeObject
                // before it can be shown.
                CleanUp();
            }
            else
            {
                m_FakeObjModel.SetActive(false);
            }
        }

        public void Update()
        {
            // ObjAnim is not updated while the model or any of its parents is inactive.
            if (null != m_ObjAnim && null != m_FakeObjModel && m_FakeObjModel.activeInHierarchy)
            {
                m_ObjAnim.ProcessUpdate();
            }
        }

        public void PlayAnim(int nAnimId)
        {
            // Without a loaded model the id is stored and replaced by any later request, so only
            // the last one plays.
            if (null == m_ObjAnim || null == m_ObjAnim.AnimLogic)
            {
                m_nPendingAnimId = nAnimId;
                return;
            }
            m_nPendingAnimId = -1;
            m_ObjAnim.AnimLogic.Play(nAnimId);
        }

        public void ResetPosition()
        {
            if (null == m_FakeObjModel)
            {
                return;
            }
            m_FakeObjModel.transform.localPosition = m_InitPosition;
            m_FakeObjModel.transform.localRotation = Quaternion.identity;
        }

        /// <summary>
        /// Shows the main player's current cloth or weapon on the model.
        /// </summary>
        public void ChangeModel(EEquipPoint ePoint)
        {
            Obj_MainPlayer mainPlayer = Singleton<ObjManager>.Instance.MainPlayer;
            if (null == mainPlayer || null == m_FakeObjModel)
            {
                return;
            }
            if (ePoint == EEquipPoint.MainWeapon)
            {
                Transform model = m_FakeObjModel.transform.Find("Model");
                Tab_WeaponModel weaponModel = DataInstance<Tab_WeaponModel>.Instance.GetDataById(mainPlayer.ShowWeaponModelId);
                if (null == model || null == weaponModel)
                {
                    return;
                }
                // The weapons on the model are hidden before the main player's weapon loads, and
                // the flag is reset so a later model reload leaves weapons visible.
                HideWeapons();
                m_bHideWeapon = false;
                for (int i = 0; i < weaponModel.ResPathList.Count; i++)
                {
                    // Paths containing "nil" or "Nil" are skipped, and so are their bind points.
                    if (weaponModel.ResPathList[i].Contains("nil") || weaponModel.ResPathList[i].Contains("Nil"))
                    {
                        continue;
                    }
                    List<object> lstParam = new List<object>();
                    // Each weapon part is loaded with its bind point and the weapon row's scale.
                    lstParam.Add(weaponModel.BindPointList[i]);
                    lstParam.Add(weaponModel.Scale);
                    Singleton<ObjManager>.Instance.ReloadWeapon(model.gameObject, weaponModel.ResPathList[i], null, lstParam);
                }
            }
            else
            {
                // Any other equip point reloads the whole model with the player's shown model id.
                // The root is renamed to match it.
                m_nCharModelId = mainPlayer.ShowModelID;
                m_FakeObjModel.name = m_nCharModelId.ToString();
                LoadModel(m_nCharModelId);
            }
        }

        //升星特效从旧星数变为新星数
        public void ChangeStarCount(int nOldStarCount, int nNewStarCount)
        {
            m_nStarCount = nNewStarCount;
            if (null != m_ObjAnim)
            {
                m_ObjAnim.StarCount = nNewStarCount;
            }
            // The visual star change runs only when a MenPai above or equal to 0 was given at
            // init.
            if (null != m_FakeObjModel && m_nMenPai >= 0)
            {
                ixlavo.hotfix.Utils.OnEquipStarCountChange(m_FakeObjModel, nOldStarCount, nNewStarCount, m_nMenPai);
            }
        }

        public void HideWeapons()
        {
            // The flag is set even when there is no model yet, so OnLoadModel can hide the weapons
            // later.
            m_bHideWeapon = true;
            if (null == m_FakeObjModel)
            {
                return;
            }
            Transform model = m_FakeObjModel.transform.Find("Model");
            if (null == model)
            {
                return;
            }
            HideNamed(model, "Weapon");
        }

        private static void HideNamed(Transform parent, string strName)
        {
            // Depth first. A matching child is hidden and its own children are not searched; other
            // children are searched in turn.
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                if (child.name == strName)
                {
                    child.gameObject.SetActive(false);
                }
                else
                {
                    HideNamed(child, strName);
                }
            }
        }

        //星魂特效: 每一级一个特效
        public void SetStarSoulEffect(int nStarSoulId, int nLevel)
        {
            m_nStarSoulId = nStarSoulId;
            m_nStarSoulLevel = nLevel;
            // The values are stored first, so a call made before the model loads is applied by
            // OnLoadModel.
            if (null == m_ObjAnim || null == m_ObjAnim.m_EffectLogic)
            {
                return;
            }
            Tab_StarSoulUnitBase tabStarSoul = DataInstance<Tab_StarSoulUnitBase>.Instance.GetDataById(nStarSoulId);
            if (null == tabStarSoul)
            {
                return;
            }
            Tab_CharSoul charSoul = DataInstance<Tab_CharSoul>.Instance.GetDataById(tabStarSoul.CharSoulId);
            if (null != charSoul && charSoul.AppearEffectId >= 0)
            {
                m_ObjAnim.m_EffectLogic.StopEffect(charSoul.AppearEffectId);
                // The old effect is always stopped. Level 0 leaves it off, and any higher level
                // plays it once.
                if (nLevel > 0)
                {
                    m_ObjAnim.m_EffectLogic.PlayEffect(charSoul.AppearEffectId);
                }
            }
        }

        /// <summary>
        /// Swaps the activity avatar effect: the old one's effect stops and the new one's plays.
        /// </summary>
        public void ChangeFakeObjActivityAvator(int nOldId, int nNewId)
        {
            OldActivityAvatarId = nNewId;
            // OldActivityAvatarId is updated even when nothing is shown. A MenPai below 10 has no
            // effect index.
            if (null == m_ObjAnim || null == m_ObjAnim.m_EffectLogic || m_nMenPai < 10)
            {
                return;
            }
            // One effect per ten MenPai values: 10 to 19 use index 0, and 23 uses index 1.
            int nIndex = m_nMenPai / 10 - 1;
            Tab_ActivityShowBase oldData = DataInstance<Tab_ActivityShowBase>.Instance.GetDataById(nOldId);
            // An avatar row with too few effects for this index is skipped, and so is a missing
            // row.
            if (null != oldData && nIndex < oldData.EffectIDList.Count)
            {
                m_ObjAnim.m_EffectLogic.StopEffect(oldData.EffectIDList[nIndex]);
            }
            Tab_ActivityShowBase newData = DataInstance<Tab_ActivityShowBase>.Instance.GetDataById(nNewId);
            if (null != newData && nIndex < newData.EffectIDList.Count)
            {
                m_ObjAnim.m_EffectLogic.PlayEffect(newData.EffectIDList[nIndex]);
            }
        }

        public void CleanUp()
        {
            if (null != m_ObjAnim)
            {
                // ObjAnim is removed through the factory that created it, before its root object
                // is destroyed.
                ComponetFactory.Inst.RemoveComponent(m_ObjAnim);
                m_ObjAnim = null;
            }
            if (null != m_FakeObjModel)
            {
                Object.Destroy(m_FakeObjModel);
                m_FakeObjModel = null;
            }
            m_FakeObjectById = null;
            // The pending animation and weapon flag are reset so they cannot reach the next model.
            m_nPendingAnimId = -1;
            m_bHideWeapon = false;
        }
    }
}

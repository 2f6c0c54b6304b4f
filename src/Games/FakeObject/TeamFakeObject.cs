/*
 * Keeps the placeholder models for three team seats, each with a seat node, a model instance and
 * an animation component stored at the same index 0-2. InitTeamFakeObject finds or builds the seat
 * nodes under a parent transform and then clears any models. InitTeamMemberModel picks a model id
 * for one seat and keeps the current model when nothing has changed. Otherwise it places a new
 * root under that seat's node and hands loading to ObjManager. Weapons load once per resource
 * path, and OnReloadWeapon then applies the member's star count to the model of the seat it was
 * given.
 */
using UnityEngine;
using System.Collections.Generic;
using Shark;

namespace Games.FakeObject
{
    public class TeamFakeObject
    {
        /// <summary>
        /// Slot ii matches the child transform named ii+1 and the Tab_TeamPostion row with id ii+1.
        /// </summary>
        private GameObject[] m_FakeObjNode = new GameObject[3]; // 角色(模型父物体)对象
        private GameObject[] m_FakeObjModel = new GameObject[3]; // 角色模型对象
        /// <summary>
        /// Cleared together with the model in DeleteTeamMemberModel; its WingId and StarCount
        /// decide whether a reload can be skipped.
        /// </summary>
        private ObjAnimModel[] m_ObjAnim = new ObjAnimModel[3];

        public GameObject[] FakeObjNode
        {
            get { return m_FakeObjNode; }
            set { m_FakeObjNode = value; }
        }

        public GameObject[] FakeObjModel
        {
            set { m_FakeObjModel = value; }
            get { return m_FakeObjModel; }
        }

        public ObjAnimModel[] ObjAnim
        {
            set { m_ObjAnim = value; }
            get { return m_ObjAnim; }
        }

        //初始化组队假模型父对象;
        public void InitTeamFakeObject(Transform nTrans)
        {
            if( nTrans == null )
            {
                return;
            }

            Transform FakePosTrans = null;
            Tab_TeamPostion vData = null;

            // Example: for ii=1 it looks for child "2"; if that child is missing, it creates an
            // object named after row id 2 with that row's local position and euler rotation. If
            // the row is also missing, the slot keeps whatever node it held before.
            for (int ii=0;ii<3;ii++)
            {
                FakePosTrans = GetTeamFakePos(nTrans,ii );
                if( FakePosTrans == null )
                {
                    vData = DataInstance<Tab_TeamPostion>.Instance.GetDataById(ii+1);
                    if( vData == null )
                    {
                        continue;
                    }

                    GameObject pObject = new UnityEngine.GameObject(vData.Id.ToString());
                    FakePosTrans = pObject.transform;
                    FakePosTrans.parent = nTrans;
                    FakePosTrans.localPosition = new Vector3 (vData.PosX,vData.PosY,vData.PosZ);
                    FakePosTrans.localRotation = Quaternion.Euler (vData.XRotation, vData.YRotation, vData.ZRotation);
                    FakePosTrans.localScale = Vector3.one;
                }
                m_FakeObjNode[ii] = FakePosTrans.gameObject;  
            }

            // The nodes are kept while any earlier models are destroyed, which also fires
            // RefleshTeamBG.
            DeleteAllModel();
        }


        //初始化指定坐次上的假模型（由于Show了一个界面，再取消隐藏该界面后，将恢复该界面的模型显示）
        public void InitTeamMemberModel(int nPos,TeamMemberUnit vData)
        {
            if (nPos < 0 || nPos >= 3)
            {
                return;
            }

            int ModelId = TeamManager.GetModelId(vData);
            // A negative id falls back to the occupation's DefaultModel; if there is no occupation
            // row, the negative id is looked up as it is.
            if (ModelId < 0)
            {
                Tab_OccupationBase occupationBase = DataInstance<Tab_OccupationBase>.Instance.GetDataById(vData.MenPai);
                if (null != occupationBase)
                {
                    ModelId = occupationBase.DefaultModel;
                }
            }

            Tab_CharModel tabData = DataInstance<Tab_CharModel>.Instance.GetDataById(ModelId);
            if (tabData == null)
            {
                return;
            }

            // The model object's name holds the model id, so the same id, wing and star count mean
            // the current model is left in place.
            if (null != m_FakeObjModel[nPos] && m_FakeObjModel[nPos].name == ModelId.ToString() &&
                null != m_ObjAnim[nPos] && m_ObjAnim[nPos].WingId == vData.WingId && m_ObjAnim[nPos].StarCount == vData.StarCount)
                return;

            DeleteTeamMemberModel(nPos);
            m_FakeObjModel[nPos] = ResourceManager.InstantiateResource("Prefab/Logic/NPCRoot") as GameObject ;
            if (m_FakeObjModel[nPos] == null)
            {
                return;
            }

            m_FakeObjModel[nPos].name = ModelId.ToString();
            // Relies on InitTeamFakeObject having filled this seat's node.
            m_FakeObjModel[nPos].transform.parent = m_FakeObjNode[nPos].transform;
            m_FakeObjModel[nPos].transform.localPosition = Vector3.zero;
            m_FakeObjModel[nPos].transform.localRotation = Quaternion.identity;
            m_FakeObjModel[nPos].transform.localScale = Vector3.one;

            // The member unit comes first and the model row second; ObjManager receives them along
            // with the seat index and this object.
            List<object> paramList = new List<object>();
            paramList.Add(vData);
            paramList.Add(tabData);

            ObjManager.ReloadTeamFakeModel (nPos,tabData.ResPath,this,paramList);
        }

        //加载装备模型
        public void InitTeamMemberWeaponModel(GameObject objRoot,TeamMemberUnit vUnit,int nIndex)
        {
            // An unknown weapon id falls back to the occupation's DefaultWeapon; if no row is
            // found, no weapon is loaded.
            Tab_WeaponModel vTabData = DataInstance<Tab_WeaponModel>.Instance.GetDataById(vUnit.WeaponId);
            if( vTabData == null )
            {
                Tab_OccupationBase tabData = DataInstance<Tab_OccupationBase>.Instance.GetDataById(vUnit.MenPai);
                if (null != tabData)
                {
                    vTabData = DataInstance<Tab_WeaponModel>.Instance.GetDataById(tabData.DefaultWeapon);
                }

                if( vTabData == null )
                {
                    return;
                }
            }

            for( int ii=0;ii<vTabData.ResPathList.Count;ii++)
            {
                // Paths marked nil or Nil are skipped, but BindPointList is still read at the same
                // index ii, so bind points stay paired with their paths.
                if (vTabData.ResPathList[ii].Contains("nil") || vTabData.ResPathList[ii].Contains("Nil"))
                    continue;
                // The order is fixed: OnReloadWeapon reads the unit at index 5 and the seat index
                // at index 6.
                List<object> paramList = new List<object>();
                paramList.Add(vTabData.BindPointList[ii]);
                paramList.Add(vTabData.Scale);
                paramList.Add(vTabData.SoundId);
                paramList.Add(vUnit.WeaponId);
                paramList.Add(vUnit.AvatarColorInfo);
                paramList.Add(vUnit);
                paramList.Add(nIndex);
                Singleton<ObjManager>.GetInstance().ReloadWeapon(objRoot, vTabData.ResPathList[ii], OnReloadWeapon, paramList);
            }
        }

        public void OnReloadWeapon(string modelName, GameObject resObj,object param1, object param2, object param3 = null)
        {
            List<object> param = param1 as List<object>;
            if (null == param)
            {
                return;
            }
            TeamMemberUnit vUnit = param[5] as TeamMemberUnit;
            if (null == vUnit)
            {
                return;
            }
            // The seat index chooses which seat's model gets the star-count change, from 0 up to
            // vUnit.StarCount.
            int vIndex = (int)param[6];
            ixlavo.hotfix.Utils.OnEquipStarCountChange(FakeObjModel[vIndex], 0, vUnit.StarCount, vUnit.MenPai);
        }


        //删角色模型
        public void DeleteTeamMemberModel( int nPos )
        {
            // Uses Unity's GameObject truth test, so a model that has already been destroyed also
            // counts as absent.
            if( m_FakeObjModel[nPos] )
            {
                ObjAnimModel vAnim = m_ObjAnim[nPos];
                if( vAnim != null )
                {
                    // The animation component is detached before its model is destroyed.
                    ComponetFactory.Inst.RemoveComponent( vAnim );
                }
                MonoBehaviour.Destroy( m_FakeObjModel[nPos] );
                m_FakeObjModel[nPos] = null;
                m_ObjAnim[nPos] = null;
            }
        }


        //销毁所有的假模型对象
        public void DeleteAllModel()
        {
            for( int ii=0;ii<3;ii++ )
            {
                DeleteTeamMemberModel( ii );
            }
            // Fired once, after all three seats are cleared.
            CEventManager.Instance.FireEvent(EEventType.RefleshTeamBG);
        }

        //设置所有的假模型对象是否显示
        public void SetAllModel(bool bActive)
        {
            for (int i = 0; i < m_FakeObjModel.Length; i++)
            {
                if (m_FakeObjModel[i] != null)
                {
                    m_FakeObjModel[i].SetActive(bActive);
                }
            }
        }



        private Transform GetTeamFakePos(Transform nTrans,int nPos)
        {
            if( nTrans == null )
            {
                return null;
            }
            // Seat index 0 maps to the child named "1".
            return nTrans.Find( (nPos+1).ToString() );
        }

    }
}

/*
 * Lists the mirror instances of the current scene as buttons and, after confirmation, moves the
 * player to the chosen one. Awake binds the widgets and builds one button per mirror, each named
 * by its zero-based index. A click parses that name back, stores it in m_nInstSelect and opens an
 * OK/Cancel box. OK stops movement and flight and sends a scene change request with that index,
 * unless it is already the current instance.
 */
using UnityEngine;
using Shark;
using Get = Shark.GC_DispatchEventList.GC_SearchFriend_Ret;
using ixlavo.hotfix;
using Games;
using Games.LogicObj;

namespace Files.UI
{
    public class UISelectSceneMirror : ComponentBase
    {
        private int m_nInstSelect = -1;//选中的副本id
        private GameObject m_ItemSceneMirror = null;
        private UIGrid m_Grid = null;
        private UISprite m_BGSprite = null;

        public override void Awake()
        {
            AttributeList mAttr = GetAttrList();
            m_ItemSceneMirror = mAttr.m_lstGameObj[0];
            m_Grid = mAttr.m_lstGameObj[1].GetComponent<UIGrid>();
            m_BGSprite = mAttr.m_lstGameObj[2].GetComponent<UISprite>();
            mAttr.m_lstGameObj[3].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClickClose));
            Start();
        }

        private void Start()
        {
            ShowSceneMirrorLst();
        }

        private void ShowSceneMirrorLst()
        {
            // Nothing is built when the server reports no mirrors or the running scene has no
            // table row.
            int brushCount = GameManager.Instance.ServerCfg.GetCurSceneMirrorCount();
            if (brushCount <= 0)
            {
                return;
            }

            Tab_SceneClass tabScene = DataInstance<Tab_SceneClass>.Instance.GetDataById(GameManager.Instance.m_RunningScene);
            if (tabScene == null)
            {
                return;
            }

            GameObject obj = null;
            for (int i = 0; i < brushCount; ++i )
            {
                obj = NGUITools.AddChild(m_Grid.gameObject, m_ItemSceneMirror);
                // Labels count from 1, while the object name keeps the zero-based index that
                // OnSelectMirror reads back.
                obj.GetComponentInChildren<UILabel>().text = tabScene.Name + (i + 1) + StrDictionary.GetClientDictionaryString("#{1667115}");

                obj.name = i.ToString();//记录镜像的索引、也是id

                UIEventListener.Get(obj).onClick = OnSelectMirror;
            }

            m_Grid.Reposition();
            // The background grows by 60 per row of two items, e.g. 5 mirrors give (5+1)/2 = 3
            // rows and a height of 60 + 180 = 240.
            m_BGSprite.height = 60 + (brushCount + 1) / 2 * 60; //向上取整（+1之后/2）
        }

        private void OnSelectMirror(GameObject vGo)
        {
            int index = -1;

            // Names that are not numbers, or indices outside the current mirror count, are
            // ignored.
            if (!int.TryParse(vGo.name, out index))
            {
                return;
            }

            if (index < 0 || index >= GameManager.Instance.ServerCfg.GetCurSceneMirrorCount())
            {
                return;
            }

            m_nInstSelect = index;

            MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{30624}", index + 1), "",
                             new MessageBoxLogic.OnOKClick(OnClickOk), null);

            // Closes the background UI while the confirmation box stays open; m_nInstSelect
            // carries the choice to OnClickOk.
            OnClickClose();
        }

        public void OnClickOk()
        {
            GameManager.gameManager.SoundManager.
               PlaySoundEffect(22003);

            // Choosing the current instance shows a tip and returns, so no change is requested and
            // the panel is not closed.
            if (m_nInstSelect == GameManager.Instance.PlayerDataPool.CurSceneInstId)
            {
                MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{30623}"));
                return;
            }

            Singleton<ObjManager>.Instance.MainPlayer.StopMove(false);
            Singleton<ObjManager>.Instance.MainPlayer.StopFly();

            Get.CG_ChangeSceneMirror tab = new Get.CG_ChangeSceneMirror();
            tab.SceneInstId = m_nInstSelect;
            Singleton<ObjManager>.Instance.MainPlayer.ChangeScene(tab);

            UIManager.CloseUI(UIInfo.UISelectSceneMirror);
        }

        public void OnClickClose()
        {
            UIManager.CloseUI(UIInfo.UISelectSceneMirrorBg);
            GameManager.gameManager.SoundManager.
                PlaySoundEffect(22003);
        }
    }
}

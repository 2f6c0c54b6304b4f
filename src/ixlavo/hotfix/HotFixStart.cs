/*
 * Runs the hot-fix startup sequence. It stops the intro video, then either checks resource
 * versions or builds the game manager, the asset bundle loader and the UI, and shows progress on
 * labels borrowed from the existing update UI logic. RunHotFix.Start creates HotFixStart1 and
 * calls Awake, which calls OnSkipVedio; that branches on m_bOpenUpdate into BeginUpdate or
 * BeginLoadResource. BeginLoadResource passes OnABInitFinish to the asset bundle init, and
 * OnABInitFinish starts the StartGame coroutine. StartGame waits for loading, initialises the
 * game, applies downloaded server and notice lists, and opens the login UI. RunHotFix also
 * registers message types and routes the host's per-frame and quit callbacks into the game
 * manager.
 */
using Shark;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;
using ixlavo.main;
using ixlavo;

namespace ixlavo.hotfix {
/// <summary>
/// 改了这个类名必须改 HotFixStart
/// </summary>
    public class HotFixStart1
    {
        /// <summary>
        /// Created and started with 100 and the current local time when the video is skipped.
        /// </summary>
        MyTimer m_TimerMS100;
     
        VideoPlayer mPlayerVedio;
        /// <summary>
        /// Read in OnSkipVedio: true runs the resource-version check, false goes straight to
        /// loading resources.
        /// </summary>
        public bool m_bOpenUpdate = true;
        public UILabel m_LblTips;
        float time;
        /// <summary>
        /// Set before any other work in OnSkipVedio, so the stop-and-branch step runs at most once
        /// even if skip is called again.
        /// </summary>
        bool m_bVideoFinished = false;
        private string m_strTips = "";
        UpdateUILogic curLogicUpdate;
        GameObject gameManagerObj;
        /// <summary>
        /// Assigned in Awake, so it refers to the most recently awakened instance.
        /// </summary>
        public static HotFixStart1 instance = null;
        public void Awake()
        {
            // Must run before OnSkipVedio, because the player, the update logic and the labels are
            // copied from Game.NewUpdateuiLogic here, and the progress and tip methods dereference
            // them.
            instance = this;
            Debug.Log("!! SomeIComponentBase.Awake");
           
            mPlayerVedio = Game.NewUpdateuiLogic.mPlayer;
            curLogicUpdate = Game.NewUpdateuiLogic;
            m_LblTips = curLogicUpdate.m_LblTips;
            m_LblProgress = curLogicUpdate.m_LblProgress;
            // Skips the video at once, so startup does not wait for playback; with no video
            // player, nothing further starts from here.
            OnSkipVedio();
}
public void OnSkipVedio(){
            if (mPlayerVedio != null&&!m_bVideoFinished)
            {
                curLogicUpdate.m_HideGo.SetActive(true);
                m_bVideoFinished = true;
                mPlayerVedio.Stop();
                m_TimerMS100 = new MyTimer();
                m_TimerMS100.BeginTimer(100, ServerTimeHelper.CurLocalTime);
                if (m_bOpenUpdate)
                {
                    BeginUpdate();
                }
                else
                {
                    BeginLoadResource();
                }
            }
        }
        /// <summary>
        /// Gives the update UI logic to a new ResDownload and runs its CheckResVersion as a
        /// coroutine, after URLConfig.Instance.RefixURL has been called.
        /// </summary>
        private void BeginUpdate()
        {
            m_ResDownload = new ResDownload(curLogicUpdate);
            URLConfig.Instance.RefixURL();
            Debug.LogError(" hrere  in beginUpdate checkResVersion");

            StartCoroutineManager.inst.StartCoroutine(m_ResDownload.CheckResVersion());
        }      
        /// <summary>
        /// Order matters here: GameManager is created and awakened before its ABManager is taken
        /// from the same object and before ABManagerConvert.inst.Init, whose callback
        /// OnABInitFinish uses GameManager.gameManager.
        /// </summary>
        private void BeginLoadResource()
        {
            SetProgress(0.1f);
            SetProgressTips(UpdateTips.GetTipByID(23));
            

            gameManagerObj = curLogicUpdate.GetGameManagerObj();
            // The static GameManager.gameManager set here is what StartGame and RunHotFix.Update
            // read; until it is set, the per-frame hooks do nothing.
            GameManager.gameManager = ComponetFactory.Inst.CheckAndCreateComponent<GameManager>(gameManagerObj).ProcessInit(gameManagerObj) as GameManager;

            GameManager.gameManager.Awake();

            GameManager.gameManager.ABManager = gameManagerObj.GetComponent<ABManagerConvert>();
            GameObject uiRootObj = GameObject.Find("UI Root");
            // The UIManager instance is replaced only when an object named "UI Root" exists.
            if (null != uiRootObj)
            {
                UIManager.SetInstance(ComponetFactory.Inst.CheckAndCreateComponent<UIManager>(
                    uiRootObj).ProcessInit(uiRootObj) as UIManager);
            }

            Utils.AddComponent<CameraLogic>(gameManagerObj);
            ComponetFactory.Inst.CheckAndCreateComponent<CameraLogicHelper>(gameManagerObj);

            // Bundles are read from the persistent path joined with the resource folder path.
            string streamingAssets = PathConfig.Instance.PersistenPath + PathConfig.Instance.ResFolderPath;

            // Encrypted bundles are assumed everywhere except in the Unity editor.
            bool bEncrypt = true;
            if (EnvHelper.instance.IsUnity_Editor())
                bEncrypt = false;
            ABManagerConvert.inst.Init(streamingAssets, OnABInitFinish, bEncrypt);
            // When MIsAbMob is false, assets are loaded through the editor asset database
            // function; otherwise UpdateLoadProcess is registered for load progress.
            if (!ABManagerConvert.inst.MIsAbMob)
            {
                ABManagerConvert.inst.abManager.EditorNoneABLoadFun = UnityEditor.AssetDatabase.LoadAssetAtPath;
            }
            else
            {
                GameManager.gameManager.ABManager.RegistProcess(UpdateLoadProcess);
            }
        }

        public float m_fTimeReTryDownload = 0f;

        /// <summary>
        /// Keeps the last tip in m_strTips and shows it on m_LblTips.
        /// </summary>
        public void SetProgressTips(string strTips)
        {
            m_strTips = strTips;
            m_LblTips.text = strTips;
        }
        public UILabel m_LblProgress;
        public UILabel m_lblMessageTips;
        public GameObject m_MessageBox;
        private Action m_MBOnclickOK;
        private GameManager gameManager;
        private ResDownload m_ResDownload;
        float m_fCurProgress = 0f;
        float m_fToProgress = 0f;
        float m_fProgressSpeed = 0f;


        void UpdateLoadProcess(AssetBundleLoadProgress progress)
        {
        }

        #region 获取最新服务器列表

        public void BeginRequestServerLst()
        {
            StartCoroutineManager.inst.StartCoroutine(RequestServerList());
        }

        /// <summary>
        /// Has three download stages, each tried up to three times: `nTryCount3-- &gt; 0` runs the
        /// body with counts 3, 2 and 1, then stops.
        /// </summary>
        IEnumerator RequestServerList()
        {
            SetProgress(0f);
            SetProgressTips(UpdateTips.GetTipByID(20));

            int nTryCount3 = 3;
            bool bSvrLstSucc = false;
            bool bNoticeSucc = false;
            WWW www1 = null;
            string strSvrLst = null;
            SetUpdateTargetPorgress(0f, 0.5f);
            while (nTryCount3-- > 0)
            {
                // The nested coroutine hands its WWW back through the callback into www1, and the
                // yield waits for it to finish before the error is checked.
                yield return StartCoroutineManager.inst.StartCoroutine(DownloadHelper.GetCDNWWW(URLConfig.Instance.SvrLstURL, (WWW value) =>
                    {
                        www1 = value;
                    }));
                if (string.IsNullOrEmpty(www1.error))
                {
                    bSvrLstSucc = true;
                    strSvrLst = www1.text;
                    break;
                }
                else
                {
                    Debug.LogError(www1.error);
                }
            }
            nTryCount3 = 3;
            www1 = null;
            SetUpdateTargetPorgress(0.3f, 1f);

            // The secondary server list is fetched only on Android, and its failure does not
            // affect the success flags checked at the end.
            if (EnvHelper.instance.IsUNITY_ANDROID())
            {
                while (nTryCount3-- > 0)
                {
                    var apkWWW = new WWW(URLConfig.Instance.GetSecServerListURL());
                    yield return apkWWW;
                    if (string.IsNullOrEmpty(apkWWW.error))
                    {
                        GameManager.Instance.LoginInfo.TxtSecServerList = apkWWW.text;
                        break;
                    }
                    else
                    {
                        Debug.LogError(apkWWW.error);
                    }
                }
            }



            nTryCount3 = 3;
            www1 = null;
            SetUpdateTargetPorgress(0.5f, 1f);
            while (nTryCount3-- > 0)
            {
                yield return StartCoroutineManager.inst.StartCoroutine(DownloadHelper.GetCDNWWW(URLConfig.Instance.NoticesURL, (WWW value) =>
                {
                    www1 = value;
                }));
                if (string.IsNullOrEmpty(www1.error))
                {
                    bNoticeSucc = true;
                    break;
                }
                else
                {
                    Debug.LogError(www1.error);
                }
            }

            SetProgress(1f);
            // If either the server list or the notices failed, progress ends at 1 with tip 22, and
            // resource loading is not started.
            if(!bSvrLstSucc || !bNoticeSucc )
            {
                SetProgressTips(UpdateTips.GetTipByID(22));
            }
            else
            {
                BeginLoadResource();
                GameManager.Instance.LoginInfo.TxtServerList = strSvrLst;
                // www1 still holds the notice response here, because the loop breaks right after a
                // success.
                GameManager.Instance.LoginInfo.TxtNoticeList = www1.text;
            }
        }
        #endregion

        /// <summary>
        /// Called once the login UI is shown. It drops the update logic and destroys its object at
        /// once, so the progress and tip methods must not be called after this.
        /// </summary>
        private void OpenUIOnCall_UILoginInfo(bool bSync, params object[] vParam)
        {
            curLogicUpdate = null;
            UnityEngine.Object.DestroyImmediate(Game.NewUpdateuiLogic.gameObject);

        }

        /// <summary>
        /// AB资源初始化完毕， 做本地资源初始化
        /// </summary>
        void OnABInitFinish()
        {
            // Clears IsFinishReadTables so that StartGame's first wait holds until it becomes true
            // again.
            Debug.LogError("ab load over");

            SetProgress(0.15f);

            DataProvider.Instance.logHandler = Debug.LogFormat;
            GameManager.gameManager.IsFinishReadTables = false;
            ResourceManager.LoadBaseResource();
            StartCoroutineManager.inst.StartCoroutine(StartGame());
        }
        #region 加载进度条部分

        /// <summary>
        /// Sets a range and a step of one fiftieth of it, but shows only the start value; for
        /// example 0.18 to 0.6 gives a step of 0.0084.
        /// </summary>
        void SetUpdateTargetPorgress(float fCur, float fTo)
        {
            m_fCurProgress = fCur;
            m_fToProgress = fTo;
            m_fProgressSpeed = (fTo - fCur) / 50f;
            SetProgressTxt(m_fCurProgress);
        }

        public void SetProgressTxt(float fProgress)
        {
            // Truncates to a whole percent; 0.999 shows 99%, and anything above 1 shows 100%.
            int nprocess = (int)((fProgress) * 100);
            if (nprocess > 100)
                nprocess = 100;
            curLogicUpdate.m_LblProgress.text = nprocess + "%";
        }
        /// <summary>
        /// Jumps straight to the value: current equals target and the speed is zero.
        /// </summary>
        public void SetProgress(float fProgress)
        {
            SetProgressTxt(fProgress);
            m_fCurProgress = m_fToProgress = fProgress;
            m_fProgressSpeed = 0f;
        }

        #endregion

        /// <summary>
        /// Waits twice: first until the bundle manager is idle and the tables are read, then, after
        /// PreLoadRes, until the preload finishes.
        /// </summary>
        IEnumerator StartGame()
        {
        
            SetUpdateTargetPorgress(0.18f, 0.6f);

            if (GameManager.gameManager.ABManager == null)
            {
                Debug.LogError(" gamemanager is null here");
                yield return null;
            }
            while (GameManager.gameManager.ABManager.IsCurrentLoading ||
                !GameManager.gameManager.IsFinishReadTables)
            {
                yield return new WaitForEndOfFrame();

            }
            GameManager.gameManager.PreLoadMgr.PreLoadRes();
            SetUpdateTargetPorgress(0.6f, 0.9f);
            while (GameManager.gameManager.ABManager.IsCurrentLoading)
            {
                yield return new WaitForEndOfFrame();

            }
            Debug.LogError(" to initGame here");

            GameManager.gameManager.InitGame();
            float toProgress = 1f;
            float curProgress = 0.9f;
            // Random.Range(0,10) with ints returns 0 to 9, so each frame adds 0 to 0.09. For
            // example 0.9 + 0.05 + 0.09 = 1.04 ends the loop, and the display is capped at 100%.
            while (curProgress < toProgress)
            {
                curProgress += 0.01f * UnityEngine.Random.Range(0,10);
                SetProgress(curProgress);
                yield return new WaitForEndOfFrame();

            }
        

            // The downloaded lists are applied before the login UI opens.
            OverWriteServerLst();
            UIManager.ShowUI(UIInfo.UILoginInfo, OpenUIOnCall_UILoginInfo);
            // The UIFrame prefab is loaded only in development builds and in the editor, and is
            // placed 40 units below half the root's active height; a height of 720 gives y = 320.
            if (EnvHelper.instance.IsDEVELOPMENT_BUILD() || (EnvHelper.instance.IsUnity_Editor()))
            {

                ABManagerConvert.inst.AddLoadTask(new PrefabLoadTask().CreateOne("UI/MainUIControl/Top/UIFrame", (GameObject instGo, object p1, object p2, object p3) =>
                {
                    instGo.transform.parent = UIManager.Instance().BaseUIRoot;
                    instGo.transform.localPosition = new Vector3(0, (UIRoot.list[0].activeHeight) * 0.5f - 40f);
                    instGo.transform.localScale = Vector3.one;
                }
                , UIManager.Instance().BaseUIRoot.gameObject));
            }
        }

        /// <summary>
        /// 用热更新的服务器列表覆盖默认服务器列表
        /// </summary>
        void OverWriteServerLst()
        {
            // Runs only when a downloaded server list was stored; both texts are set to null after
            // use, so a second call changes nothing.
            if (!string.IsNullOrEmpty(GameManager.Instance.LoginInfo.TxtServerList))
            {
                // The secondary list is parsed through the same table instance and copied into
                // SecServerList before the table is cleared again for the main list.
                if (!string.IsNullOrEmpty(GameManager.Instance.LoginInfo.TxtSecServerList))
                {
                    DataInstance<Tab_ServerList>.Instance.GetData().Clear();
                    DataInstance<Tab_ServerList>.Instance.Load(GameManager.Instance.LoginInfo.TxtSecServerList);

                    Dictionary<int, Tab_ServerList>.Enumerator iter = DataInstance<Tab_ServerList>.Instance.GetData().GetEnumerator();
                    while (iter.MoveNext())
                    {
                        GameManager.Instance.LoginInfo.SecServerList.Add(iter.Current.Key, iter.Current.Value);
                    }
                    GameManager.Instance.LoginInfo.TxtSecServerList = null;
                }
                DataInstance<Tab_ServerList>.Instance.GetData().Clear();
                DataInstance<Tab_ServerList>.Instance.Load(GameManager.Instance.LoginInfo.TxtServerList);

                // If entry 9000008 exists, the table is reduced to that one entry, rebuilt from a
                // tab-separated line whose first field is 0, and stored under key 0; otherwise
                // every key above 9000000 is removed.
                Tab_ServerList tab = DataInstance<Tab_ServerList>.Instance.GetDataById(9000008);
                if (null != tab)
                {
                    var strServerInfo = string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}", 0, tab.ServerName, tab.Ip, tab.Port, tab.ServerStartTime, tab.WorldId, tab.ServerState, tab.IsTuiJian);
                    DataInstance<Tab_ServerList>.Instance.GetData().Clear();
                    tab.Load(strServerInfo);
                    DataInstance<Tab_ServerList>.Instance.GetData().Add(0, tab);
                }
                else
                {
                    Dictionary<int, Tab_ServerList>.Enumerator iter = DataInstance<Tab_ServerList>.Instance.GetData().GetEnumerator();
                    // Keys are collected first, because removing from a Dictionary while
                    // enumerating it invalidates the enumerator.
                    var keyRemove = new List<int>();
                    while (iter.MoveNext())
                    {
                        if (iter.Current.Key > 9000000)
                        {
                            keyRemove.Add(iter.Current.Key);
                        }
                    }
                    for (int i = 0; i < keyRemove.Count; i++)
                    {
                        DataInstance<Tab_ServerList>.Instance.GetData().Remove(keyRemove[i]);
                    }
                }
                GameManager.Instance.LoginInfo.TxtServerList = null;

            }

            // A downloaded notice list replaces the placard table's contents.
            if (!string.IsNullOrEmpty(GameManager.Instance.LoginInfo.TxtNoticeList))
            {
                DataInstance<Tab_PlacardInfo>.Instance.GetData().Clear();
                DataInstance<Tab_PlacardInfo>.Instance.Load(GameManager.Instance.LoginInfo.TxtNoticeList);
                GameManager.Instance.LoginInfo.TxtNoticeList = null;
            }
        }

        private void Update()
        {
            // Resets time whenever more than a second has passed since the last reset.
            if (Time.time - time > 1f)
            {

                time = Time.time;
            }
        }
    }

    public static class RunHotFix
    {
        /// <summary>
        /// Entry point: builds the startup object, whose Awake starts the sequence. It then
        /// installs a MessageInit as the network messages, builds its tables, and hooks the host's
        /// Update, LateUpdate and quit delegates to the methods below.
        /// </summary>
        public static void Start(object i)
        {
            var instance = new HotFixStart1();
            instance.Awake();

            NetworkSystem.Instance.Messages = new MessageInit();
            NetworkSystem.Instance.Messages.Awake();
            #region
            Game.Hotfix.Update = () =>
            {
                Update();
            };
            Game.Hotfix.LateUpdate = () =>
            {
                LateUpdate();
            };
            Game.Hotfix.OnApplicationQuit = () =>
            {
                OnApplicationQuit();
            };
#endregion
        }

        /// <summary>
        /// Update is called once per frame
        /// </summary>
        public static void Update()
        {
            // Does nothing each frame until BeginLoadResource has assigned
            // GameManager.gameManager; exceptions from its Update are caught here.
            try
            {
                /************************C# 明文热更新*****************************/
                if (GameManager.gameManager != null)
                {
                    GameManager.gameManager.Update();
                }
            }
            catch (Exception)
            {
            }

        }

        public static void LateUpdate()
        {
            // Uses the same guard as Update, but caught exceptions are logged.
            try
            {
                /************************C# 明文热更新*****************************/
                if (GameManager.gameManager != null)
                {
                    GameManager.gameManager.LateUpdate();
                }
            }
            catch (Exception err)
            {
                Debug.LogError(err);
            }

        }

        public static void OnApplicationQuit()
        {
            Game.Close();
        }

    }
}

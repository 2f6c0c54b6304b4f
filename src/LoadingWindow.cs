/*
 * Drives a scene change through a loading screen. The static LoadScene records the target scene in
 * static fields, then either finishes at once when the same non-login scene is requested again, or
 * closes scene UI and opens the loading window. The window's Awake reads that recorded scene info
 * to queue its background and pick a tip, then runs a coroutine that waits for pending bundle
 * loads, switches to the "Loading" scene and queues a scene bundle task. That task's callback
 * starts a second coroutine that loads the target scene, fires completion events, closes the
 * window and clears IsLoading. Awake depends on LoadScene having run first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Shark;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using Games.GlobeDefine;

public class LoadingWindow : ComponentBase
{
    //总的加载进度
    public UISlider m_progressSlider;
    public UITexture m_backGround;
    //加载窗口的帮助提示
    public UILabel m_HelpTip;
    public UISlider m_AnimSlider;
    /// <summary>
    /// Set true by the static LoadScene once the loading window is requested, and cleared only at
    /// the end of LoadSceneFromBundle.
    /// </summary>
    public static bool IsLoading = false;
    private List<Tab_StrLoading> m_LoadTips = new List<Tab_StrLoading>();

    /// <summary>
    /// Kept static so the next LoadScene call can compare against it and detect a repeat request
    /// for the same scene.
    /// </summary>
    private static GameDefine_Globe.SCENE_DEFINE m_nextSceneID;        //要跳转的下一个场景
    private static string m_nextSceneName;      //要跳转的下一个场景

    private const int m_dotOffSet = 50;
    private const int m_dotNum = 6;
    private const int m_displayNumOffSet = 27;

    /// <summary>
    /// Written by the static LoadScene and read once by Awake, which then clears it, so each window
    /// needs a fresh LoadScene call before it.
    /// </summary>
    private static Tab_SceneClass m_SceneInfo;
    /// <summary>
    /// Kept across loads so the next load can release this task's bundle loader before it queues a
    /// new task.
    /// </summary>
    private static SceneLoadTask m_SceneLoadTask;
    //===========================================================
    public override void Awake()
    {
        // Entries 0 to 3 of the attribute list must be, in order, the progress slider, the
        // background texture, the tip label and the animated slider.
        AttributeList attribute = GetAttrList();

        m_progressSlider = attribute.m_lstGameObj[0].GetComponent<UISlider>();
        m_backGround = attribute.m_lstGameObj[1].GetComponent<UITexture>();
        m_HelpTip = attribute.m_lstGameObj[2].GetComponent<UILabel>();
        m_AnimSlider = attribute.m_lstGameObj[3].GetComponent<UISlider>();
        // Queues the same background path that LoadScene already preloaded.
        GameManager.gameManager.ABManager.AddLoadTask(new TexutrueLoadTask().CreateOne("Texture/LoadingMap/" + m_SceneInfo.LoadingPath, m_backGround));
        m_SceneInfo = null;
        ShowLoadHelpTips();
        Start();
        CEventManager.Instance.FireEvent(EEventType.ON_LOADING_FINISED);
        CEventManager.Instance.FireEvent(EEventType.ON_RESET_MIDAS_CURRENCY);      
    }

    private void ShowLoadHelpTips()
    {
        PlayerData playerData = GameManager.gameManager.PlayerDataPool;
        // Tips are drawn by weight only for a player with experience above zero; a player at level
        // 0 gets a fixed table entry instead.
        if (playerData != null && playerData.AttrData.CurExp > 0)
        {
            // The realm level is checked against AdvanceMin inclusive and AdvanceMax exclusive,
            // while the level and VIP ranges include both ends.
            int data = GameManager.gameManager.PlayerDataPool.RealmData.Level;
            int listCount = 0;
            int weightSum = 0;
            Dictionary<int, int> weight = new Dictionary<int, int>();

            Dictionary<int, Tab_StrLoading> dic = DataInstance<Tab_StrLoading>.Instance.GetData();
            if (dic == null)
                return;
            var itr = dic.GetEnumerator();
            while (itr.MoveNext())
            {
                m_LoadTips.Add(itr.Current.Value);
            }

            Dictionary<int, Tab_StrLoading> tipConditionList = new Dictionary<int, Tab_StrLoading>();
            for (int i = 0; i < m_LoadTips.Count; ++i)
            {
                Tab_StrLoading tableItem = m_LoadTips[i];
                if ( (tableItem.SceneID == -1 ||  (GameDefine_Globe.SCENE_DEFINE)tableItem.SceneID == m_nextSceneID)
                    &&
                    playerData.AttrData.Level >= tableItem.LvlMin
                    &&
                    playerData.AttrData.Level <= tableItem.LvlMax 
                    && data >= tableItem.AdvanceMin 
                    && data < tableItem.AdvanceMax
                     && playerData.VipLvl >= tableItem.VIPMin
                    && playerData.VipLvl <= tableItem.VIPMax)
                {
                    // Keys run 1, 2, 3 in the order entries matched, so the weight dictionary and
                    // the tip dictionary share the same keys.
                    listCount++;
                    tipConditionList.Add(listCount, tableItem);
                    weight.Add(listCount,tableItem.Weight);
                    weightSum += tableItem.Weight;
                }
            }

            // The roll is taken from 0 up to weightSum + 1 as passed to the helper.
            int RandomWeight = RandomHelper.Instance.Range(0, weightSum + 1);
            List<int> keyList = new List<int>(weight.Keys);

            var dicItr = tipConditionList.GetEnumerator();
            // For each tip, Split1 is the sum of the weights with smaller keys and Split2 adds the
            // tip's own weight. With weights 3, 5 and 2 the ranges are [0,3], [3,8] and [8,10]. A
            // roll of 3 falls in both of the first two ranges, and the first tip enumerated wins.
            while (dicItr.MoveNext())
            {
                Tab_StrLoading item = dicItr.Current.Value as Tab_StrLoading;
                int Split1 = 0;
                int Split2 = 0;
                for (int i = 0; i < keyList.Count; ++i)
                {
                    if (dicItr.Current.Key > keyList[i])
                    {
                        Split1 += weight[keyList[i]];
                    }
                    else
                    {
                        Split2 = Split1 + weight[keyList[i]];
                        break;
                    }
                }

                if (RandomWeight >= Split1
                    && RandomWeight <= Split2)
                {
                    m_HelpTip.text = item.Text;
                    break;
                }
            }
        }
        else if (playerData != null && playerData.AttrData.Level == 0)
        {
            // Fixed tip for a player at level 0.
            m_HelpTip.text = DataInstance<Tab_StrLoading>.Instance.GetDataById(206).Text;
        }
       
    }

    public static void LoadScene(GameDefine_Globe.SCENE_DEFINE secenID)
    {
        // Ids with no table row, and the loading scene itself, are rejected before any state
        // changes.
        Tab_SceneClass sceneInfo = DataInstance<Tab_SceneClass>.Instance.GetDataById((int)secenID);
        if (sceneInfo == null)
        {
            LogModule.ErrorLog("next scene not defined:" + secenID.ToString());
            return;
        }

        if (secenID == GameDefine_Globe.SCENE_DEFINE.LOADING)
        {
            LogModule.WarningLog("loading scene can not be loaded");        //强制程序，禁止加载自己
            return;
        }

        // The old id is captured before it is overwritten, for the repeat-request check below.
        var oldSceneID = m_nextSceneID;
        GameManager.gameManager.RunningScene = (int)GameDefine_Globe.SCENE_DEFINE.LOADING;     //记录正在加载的场景

        m_nextSceneID = secenID;
        m_nextSceneName = sceneInfo.ResName;
        m_SceneInfo = sceneInfo;

        // Scene objects are cleared on both paths, including when the same scene is requested
        // again.
        ObjManager.Instance.ClearSceneObj();

        // When the same non-login scene is requested again, no loading window opens. The running
        // scene is set back from LOADING, network messages are re-enabled and the finish events
        // are fired directly.
        if (m_nextSceneID != GameDefine_Globe.SCENE_DEFINE.LOGIN && oldSceneID == secenID)
        {

            GameManager.gameManager.RunningScene = (int)m_nextSceneID;
            Shark.NetworkSystem.Instance.CanProcessMsg = true;
            UIManager.ShowMainUI();
            GameManager.gameManager.CameraEffectManager.Show(3);
            CEventManager.Instance.FireEvent<bool>(EEventType.ON_SCENE_LOAD_FINISED, GameManager.gameManager.CheckIsSceneCopyMap());
            CEventManager.Instance.FireEvent(EEventType.ON_LOAD_NORMAL_SCENE);
            ObjManager.Instance.MainPlayer.GoToBossOnEnterScene();
            return;
        }

        UIManager.CloseUI(ERROR_INFO.SCENE_LOG);
        UIManager.CloseUI(EUIID.ID_SCENE_CLICK);

        if (UIManager.GetUIByUIInfo(SceneLogin.Instance.UIID) != null)
        {
            UIManager.CloseUI(SceneLogin.Instance.UIID);
        }
        GameManager.Instance.PreLoadMgr.PreloadLoadingBGTex("Texture/LoadingMap/"+ m_SceneInfo.LoadingPath);
        CEventManager.Instance.FireEvent(EEventType.ON_BEFORE_LOADING);
        GameManager.gameManager.BeforeChangeScene();
        UIManager.ShowUI(EUIID.ID_LOADING);
        // A login target also preloads the login UI while the window is up.
        if (m_nextSceneID == GameDefine_Globe.SCENE_DEFINE.LOGIN)
        {
            GameManager.gameManager.PreLoadMgr.PreLoadLoginUI();
        }

        IsLoading = true;
        GameManager.gameManager.SoundManager.StopAllSoundEffect();
    }


    //===========================================================
    // Use this for initialization
    void Start()
    {
        // Starts the bar at 0 before the loading coroutine sets its first range.
        SetLoadingProgress(0f);
        AddAndProcessCoroutine(LoadScene());
    }

    IEnumerator LoadScene()
    {
        //进度统计：等待前置更新统计完 2% - 50%
        //开始加载场景    50%-90%
        //加载完场景100% 
        SetUpdateProgress(2f, 50f);

        //去掉panel的内容，省得给bindframe那边处理 减少bindframe的处理时间
        rootTransform.GetChild(0).gameObject.SetActive(false);

        {
            // Caps this wait at 60 frames; after that the load goes on even if bundles are still
            // loading.
            int nCount = 60;  //大概是10s超时，大多数手机开机慢原因是下载前置更新卡
            while (GameManager.gameManager.ABManager.IsCurrentLoading && nCount-- > 0)
            {
                yield return new WaitForEndOfFrame();
            }

        }

        UIManager.Instance().CloseAllPopUI();

        rootTransform.GetChild(0).gameObject.SetActive(true);

        yield return new WaitForEndOfFrame();
        // The build index is read before switching to "Loading", so the check below can tell
        // whether the player is leaving login.
        int nLastId = SceneManager.GetActiveScene().buildIndex;
        SceneManager.LoadScene("Loading");     //如果是LoginToSelectRole，这里加载Loading的是没有串行调用的，会跟前面的Normal冲突，或者SelectRole去掉串行调用

        yield return new WaitForEndOfFrame();
        /*--------预更新资源--------------*/
        if (nLastId == (int)GameDefine_Globe.SCENE_DEFINE.LOGIN && (int)m_nextSceneID > (int)GameDefine_Globe.SCENE_DEFINE.LOADING)
        {
            GameManager.Instance.PreLoadMgr.PreloadAllSkillResouce();
            if (GameManager.Instance.PreLoadMgr.IsNewBorn)
            {
                GameManager.Instance.PreLoadMgr.IsNewBorn = false;
                GameManager.Instance.PreLoadMgr.PreloadNewbornRes();
            }        
        }
        yield return new WaitForEndOfFrame();
        // Unlike the earlier wait, this loop has no frame limit.
        while (GameManager.Instance.ABManager.IsCurrentLoading)
        {
            yield return new WaitForEndOfFrame();
        }     
        /*--------预更新资源--------------*/
        yield return new WaitForEndOfFrame();
        if (m_SceneLoadTask != null && m_SceneLoadTask.m_ABLoader != null)
        {
            m_SceneLoadTask.m_ABLoader.Release();   //由于下面的代码先AssetBundle.Unload（false），再AssetBundle.LoadFromFile，会有crash，所以暂时强制去掉缓存
        }

        yield return new WaitForEndOfFrame();
        //创建自己的接口，主要为了传入secen的位置，这里策划有些地方会分拆目录
        string scenePath = "";
        // The path is the table's Path plus "/" plus the scene name. For example, "Scenes/City"
        // and "City01" give "Scenes/City/City01". It stays empty if the row is missing.
        Tab_SceneClass tss = DataInstance<Tab_SceneClass>.Instance.GetDataById((int)m_nextSceneID);
        if (tss != null)
        {
            scenePath = tss.Path + "/" + m_nextSceneName;
        }

        //预加载场景
        m_SceneLoadTask = new SceneLoadTask().CreateOne(scenePath, OnSceneLoad, m_nextSceneName);    //这个ab name必须跟Scene一致
        GameManager.gameManager.ABManager.AddLoadTask(m_SceneLoadTask);
    }

    /// <summary>
    /// The scene name passed in is ignored; the stored target fields drive the load.
    /// </summary>
    void OnSceneLoad(string sceneName)
    {
        {
            AddAndProcessCoroutine(LoadSceneFromBundle());
        }
    }

    IEnumerator LoadSceneFromBundle()
    {
        // The running scene becomes the target before it is activated, so the login check near the
        // end sees the new id.
        GameManager.gameManager.RunningScene = (int)m_nextSceneID;

        SetUpdateProgress(50f, 90f);
        AsyncOperation ao = SceneManager.LoadSceneAsync(m_nextSceneName);   

        yield return ao;


        ao.allowSceneActivation = false;

        int nFails = 0;
        float fLastProgress = 0;
        // The first load creates the scene logic helper; later loads reinitialise the existing
        // helper on the new object.
        GameObject objLogic = GameObject.Find("SceneLogic");
        if (objLogic != null)
        {
            if (GameManager.gameManager.SceneLogic == null)
            {
                GameManager.gameManager.SceneLogic = ComponetFactory.Inst.CheckAndCreateComponent<SceneLogicHelper>(objLogic, true, null);
            }
            else
            {
                GameManager.gameManager.SceneLogic.ForceProcessInit(objLogic);
            }
        }
        // Waits until the operation reports 0.9, or until the stall counter passes 30 frames.
        while (ao.progress < 0.9f)
        {
            if (fLastProgress < ao.progress)
            {
                nFails = 0;
            }
            else if (++nFails > 30)
            {
                break;
            }

            yield return new WaitForEndOfFrame();
        }


        //只有资源完全加载完成，才会跳转
        ao.allowSceneActivation = true;



        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        // Allows up to about 3 seconds of frame time for pending bundle loads while the bar moves
        // from 90 to 95.
        float fWaitSec = 3f;
        SetUpdateProgress(90f, 95f);
        while (GameManager.gameManager.ABManager.IsCurrentLoading)
        {
            fWaitSec -= Time.deltaTime;
            if (fWaitSec < 0)
            {
                break;
            }
            yield return new WaitForEndOfFrame();
        }

        // Then waits for the scene operation to finish, with no time limit.
        while (!ao.isDone)
        {
            yield return new WaitForEndOfFrame();
        }


        SetLoadingProgress(100f);
        yield return new WaitForEndOfFrame();
        CEventManager.Instance.FireEvent<bool>(EEventType.ON_SCENE_LOAD_FINISED, GameManager.gameManager.CheckIsSceneCopyMap());
        CEventManager.Instance.FireEvent(EEventType.ON_CLOSE_UI);

        CEventManager.Instance.FireEvent(EEventType.ON_LOAD_NORMAL_SCENE);
        CEventManager.Instance.FireEvent(EEventType.ON_SCENE_LOAD_COMPLETE);

        // Clearing the switch-user flag here keeps OnDestroy from sending the player back to login
        // again.
        if (GameManager.gameManager.RunningScene == (int)GameDefine_Globe.SCENE_DEFINE.LOGIN)
        {
            GameManager.gameManager.IsSDKOnSwitchUserWhileLoading = false;
            UIManager.ShowUI(EUIID.ID_SCENE_LOGIN);
        }

        System.GC.Collect();
        // Closing the window, clearing IsLoading and re-enabling network messages together end the
        // loading state.
        UIManager.CloseUI(EUIID.ID_LOADING);
        IsLoading = false;
        Shark.NetworkSystem.Instance.CanProcessMsg = true;
        GameManager.gameManager.GameSettingManager.ResetEffectNum();
        GameManager.gameManager.GuideManager.OnUIChange();

        if (GameManager.gameManager.PlayerDataPool.ArtifactData.GetNewArtifactId > 0)
            UIManager.ShowUI(EUIID.ID_ArtifactDrawShow);

        yield return Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// The step is a thirtieth of the range, and Update applies one step every 0.1 s, so a range
    /// takes about 3 s. For example, 2 to 50 moves 1.6 per step.
    /// </summary>
    void SetUpdateProgress(float fFrom, float fTo) //更新进度
    {
        m_fCurProgress = fFrom;
        m_fToProgress = fTo;
        m_fDeltaUpdate = 0;
        m_fProgressSpeed = (fTo - fFrom) / 30;
    }

    private float m_fCurProgress = 0;
    private float m_fToProgress = 0;
    float m_fDeltaUpdate = 0;
    float m_fProgressSpeed = 0;
    /// <summary>
    /// The last value shown; Update stops advancing once the target is no longer above it.
    /// </summary>
    private float displayProgress;
    public override void Update()   //更新进度条
    {
        if (m_fCurProgress < m_fToProgress && m_fToProgress > displayProgress)
        {
            m_fDeltaUpdate += Time.deltaTime;
            if (m_fDeltaUpdate > 0.1f)
            {
                // Subtracting 0.1 keeps the leftover time, yet a long frame still advances only
                // one step.
                m_fDeltaUpdate -= 0.1f;
                m_fCurProgress += m_fProgressSpeed;
                if (m_fCurProgress < m_fToProgress)
                {
                    displayProgress = m_fCurProgress;
                    SetLoadingProgress(m_fCurProgress);
                }
                else
                {
                    // Clamps to the target so the bar never overshoots the current range.
                    SetLoadingProgress(m_fToProgress);
                    m_fCurProgress = m_fToProgress;
                }
            }
        }
    }

    /// <summary>
    /// Fires the PVP preload event after a 0.1 s delay.
    /// </summary>
    IEnumerator WarmPvpScene()
    {
        yield return new WaitForSeconds(0.1f);
        CEventManager.Instance.FireEvent(EEventType.ON_PRELOAD_PVP_SCENE);
    }

    private void SetLoadingProgress(float displayProgress)
    {
        // The cast truncates before dividing, so 49.6 shows as 0.49; the progress event gets the
        // same truncated 49.
        m_progressSlider.value = (int)displayProgress / 100f;
        m_AnimSlider.value = (int)displayProgress / 100f;
        CEventManager.Instance.FireEvent(EEventType.ON_LOAD_SCENE_PROGRESS,(int)displayProgress);
    }

    void OnDestroy()
    {
        // If the player switched user while loading, the game returns to login once the window is
        // destroyed.
        if (GameManager.gameManager.IsSDKOnSwitchUserWhileLoading)
        {
            GameManager.gameManager.IsSDKOnSwitchUserWhileLoading = false;
            GameManager.gameManager.BackToLogin();
        }
    }

    public override void Dispose()
    {
    }
}

/*
 * Queues asset-bundle preload tasks for UI, character select, skills, newborn content and mount
 * animations, each built from table rows into a resource path. Every task goes through
 * AddPreloadTask, which creates one only when the bundle manager's MIsAbMob flag is set and
 * returns null otherwise. Lifetimes passed are 5 by default, 10 for loading screens and mounts,
 * 600 for character select and newborn content, and -1 for shared and skill resources. Only the
 * public list task is tracked for LoadFinished. Character-select tasks are kept so
 * ResetPreloadCharSelect can lower them later.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Games.GlobeDefine;
using Games.LogicObj;
using Shark;

public class PreLoadManager
{    
    /// <summary>
    /// Tasks LoadFinished waits on; only PreloadPublicRs adds to this list.
    /// </summary>
    private List<PreloadRsTask> m_lstTask;
    private List<PreloadRsTask> m_lstCharSelectTsk;
    public bool IsNewBorn = false;

    public PreLoadManager()
    {
        m_lstTask = new List<PreloadRsTask>();
        m_lstCharSelectTsk = new List<PreloadRsTask>();
    }

    public void PreloadPublicRs()
    {
        PreloadRsTask loadTask = AddPreloadTask("UI/PreloadLst", -1);
        if (loadTask != null)
        {
            m_lstTask.Add(loadTask);
        }
    }

    public void PreLoadRes()
    {
        PreloadPublicRs();

        // The random id is stored in the player data pool before that character row is preloaded,
        // so both refer to the same row.
        int nRandom = RandomHelper.Instance.Range(1,5);
        GameManager.gameManager.PlayerDataPool.CreatePlayerRandomId = nRandom;
        PreloadCharSelect(nRandom);

        PreLoadLoginUI();
        PreLoadMainUI();
        GameManager.Instance.LoadAtlasRef();
    }

    /// <summary>
    /// An empty list, as when no task was created outside bundle mode, counts as finished.
    /// </summary>
    public bool LoadFinished()
    {
        bool bRet = true;
        for (int i = 0; i < m_lstTask.Count; i++)
        {
            if (!m_lstTask[i].Finished)
            {
                bRet = false;
                break;
            }
        }
        return bRet;
    }

    private PreloadRsTask AddPreloadTask(string strPath, int nLifeTime = 5)
    {
        PreloadRsTask preloadRsTask = null;
        // Outside bundle mode nothing is queued and null is returned, which callers that keep
        // tasks check before adding them.
        if (GameManager.gameManager.ABManager.MIsAbMob)
        {
            preloadRsTask = new PreloadRsTask().CreateOne(strPath, nLifeTime);
            GameManager.gameManager.ABManager.AddLoadTask(preloadRsTask);
        }

        return preloadRsTask;
    }

    /// <summary>
    /// Preloads the start effects of one animation row; these tasks are not kept in either list.
    /// </summary>
    public void PreloadEffectForAnim(int nAnimId, int nLifeTime = 5)
    {
        Tab_Animation animInfo = DataInstance<Tab_Animation>.Instance.GetDataById(nAnimId);
        if (animInfo != null)
        {
            for (int i = 0; i < animInfo.StartEffectList.Count; i++)
            {
                Tab_Effect df = DataInstance<Tab_Effect>.Instance.GetDataById(animInfo.StartEffectList[i]);
                if (df != null)
                {
                    AddPreloadTask(df.Path, nLifeTime);
                }
            }            
        }
    }

    public void PreloadCharSelect(int nId)
    {
        // Devices reporting 1300 MB of system memory or less skip the character-select preload.
        if (SystemInfo.systemMemorySize <= 1300)
            return;
        
        Tab_CreatePlayer createPlayItem = DataInstance<Tab_CreatePlayer>.Instance.GetDataById(nId);
        if (createPlayItem == null)
            return;

        PreloadRsTask loadTask = null;

        Tab_CharModel modelItem = DataInstance<Tab_CharModel>.Instance.GetDataById(createPlayItem.CharModelID);
        if (modelItem != null)
        {
            // The 600 lifetime holds until ResetPreloadCharSelect sets the bundle's minLifeTime to
            // 5.
            loadTask = AddPreloadTask("Prefab/Model/" + modelItem.ResPath, 600);
            if (loadTask != null)
            {
                m_lstCharSelectTsk.Add(loadTask);
            }
        }

        Tab_Animation animInfo = DataInstance<Tab_Animation>.Instance.GetDataById(createPlayItem.ShowAniID);
        if (animInfo != null)
        {
            for (int i = 0; i < animInfo.StartEffectList.Count; i++)
            {
                Tab_Effect df = DataInstance<Tab_Effect>.Instance.GetDataById(animInfo.StartEffectList[i]);
                if (df != null)
                {
                    loadTask = AddPreloadTask(df.Path, 600);
                    if (loadTask != null)
                    {
                        m_lstCharSelectTsk.Add(loadTask);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Preloads the model, the animation's start effects and sound, and the start and end effects.
    /// Every skill is preloaded too, but only when the model row exists.
    /// </summary>
    void PreloadBloodProcess(int nId, int nLiftTime)
    {
        Tab_BloodPossessedModel bloodModelInfo = DataInstance<Tab_BloodPossessedModel>.Instance.GetDataById(nId);
        Tab_CharModel bloodModel = null;
        Tab_Animation bloodAnim = null;
        if (bloodModelInfo != null)
        {
            bloodModel = DataInstance<Tab_CharModel>.Instance.GetDataById(bloodModelInfo.CharModelID);
            if (bloodModel != null)
            {
                AddPreloadTask("Prefab/Model/" + bloodModel.ResPath, nLiftTime);
            }
            //家族动画
            Tab_Effect df = null;
            bloodAnim = DataInstance<Tab_Animation>.Instance.GetDataById(bloodModelInfo.AnimID);
            if (bloodAnim != null)
            {
                for (int i = 0; i < bloodAnim.StartEffectList.Count; i++)
                {
                    df = DataInstance<Tab_Effect>.Instance.GetDataById(bloodAnim.StartEffectList[i]);
                    if (df != null)
                    {
                        AddPreloadTask(df.Path, nLiftTime);
                    }
                }
                Tab_Sounds snd = DataInstance<Tab_Sounds>.Instance.GetDataById(bloodAnim.SoundID);
                if (snd != null)
                {
                    AddPreloadTask(snd.FullPathName, nLiftTime);
                }
            }

            //家族特效
            df = DataInstance<Tab_Effect>.Instance.GetDataById(bloodModelInfo.EffectID);
            if (df != null)
            {
                AddPreloadTask(df.Path, nLiftTime);
            }
            df = DataInstance<Tab_Effect>.Instance.GetDataById(bloodModelInfo.EndEffectID);
            if (df != null)
            {
                AddPreloadTask(df.Path, nLiftTime);
            }

            // Skill clips are found under the model's AnimPath, so they are skipped without a
            // model row.
            if (bloodModel != null)
            {
                for (int i = 0; i < bloodModelInfo.SkillIDList.Count; i ++ )
                {
                    PreloadSkillRelate(bloodModelInfo.SkillIDList[i], bloodModel.AnimPath);
                }
            }
        }
    }

    public void PreLoadLoginUI()
    {
        // The login UI takes the default lifetime 5, while the small map UI below gets -1.
        Tab_UIInfo uiInfo = DataInstance<Tab_UIInfo>.Instance.GetDataById((int)GameDefine_Globe.UIID_NUM.UIID_MAINPLAYER_LOGIN);
        if (uiInfo != null)
        {
            AddPreloadTask("UI/" + uiInfo.Path);
        }
    }

    public void PreLoadMainUI()
    {
        Tab_UIInfo uiInfo = DataInstance<Tab_UIInfo>.Instance.GetDataById((int)GameDefine_Globe.UIID_NUM.UIID_MAINPLAYER_SMALLMAP);
        if (uiInfo != null)
        {
            AddPreloadTask("UI/" + uiInfo.Path, -1);
        }
    }

    public void ResetPreloadCharSelect()
    {
        // Tasks with no loader or bundle info keep their lifetime but are still dropped from the
        // list by Clear.
        for (int i = 0; i < m_lstCharSelectTsk.Count; i++)
        {
            if (m_lstCharSelectTsk[i].ABLoader != null && m_lstCharSelectTsk[i].ABLoader.bundleInfo != null)
            {
                m_lstCharSelectTsk[i].ABLoader.bundleInfo.minLifeTime = 5;
            }
        }
        m_lstCharSelectTsk.Clear();        
    }

    public void PreloadLoadingBGTex(string path)
    {
        AddPreloadTask(path, 10);
    }

    public void PreLoadLoadingEffectUI()
    {
        Tab_UIInfo uiInfo = DataInstance<Tab_UIInfo>.Instance.GetDataById((int)GameDefine_Globe.UIID_NUM.UIID_MAINPLAYER_LOADEFFECT);
        if (uiInfo != null)
        {
            AddPreloadTask("UI/" + uiInfo.Path, 10);
        }
    }

    public void PreloadAllSkillResouce()
    {
        // A missing occupation, role base or character model row stops the whole method, including
        // the blood preload at the end.
        Tab_OccupationBase occuInfo = DataInstance<Tab_OccupationBase>.Instance.GetDataById(GameManager.Instance.PlayerDataPool.AttrData.MenPai);
        if (occuInfo == null)
            return;

        Tab_RoleBaseAttr baseItem = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(occuInfo.RoleBaseId);
        if (baseItem == null)
            return;

        Tab_CharModel bloodModel = DataInstance<Tab_CharModel>.Instance.GetDataById(baseItem.CharModelID);
        if (bloodModel == null)
            return;

        for(int i = 0; i < occuInfo.SkillList.Count; i ++)
        {
            PreloadSkillRelate(occuInfo.SkillList[i], bloodModel.AnimPath);
        }

        // Integer division picks the blood model row, so MenPai 31 looks up row 3.
        PreloadBloodProcess(GameManager.Instance.PlayerDataPool.AttrData.MenPai / 10, -1);
    }

    void PreloadSkillRelate(int nId, string strAnimPath)
    {
        Tab_SkillEx skillInfo = DataInstance<Tab_SkillEx>.Instance.GetDataById(nId);
        if (skillInfo == null)
            return;

        Tab_Animation skillAnim = DataInstance<Tab_Animation>.Instance.GetDataById(skillInfo.SatrtMotionId);
        if (skillAnim == null)
            return;

        // The clip path is the model's animation folder, a slash, then the animation name.
        AddPreloadTask(strAnimPath + "/" + skillAnim.AinmName, -1);

        for (int i = 0; i < skillAnim.StartEffectList.Count; i++)
        {
            Tab_Effect df = DataInstance<Tab_Effect>.Instance.GetDataById(skillAnim.StartEffectList[i]);
            if (df != null)
            {
                AddPreloadTask(df.Path, -1);
            }
        }

        Tab_Sounds snd = DataInstance<Tab_Sounds>.Instance.GetDataById(skillAnim.SoundID);
        if (snd != null)
        {
            AddPreloadTask(snd.FullPathName, -1);
        }
    }

    public void PreloadNewbornRes()
    {
        int nMenpai = GameManager.Instance.PlayerDataPool.AttrData.MenPai;
        var it = DataInstance<Tab_Preload>.Instance.GetData().GetEnumerator();
        Tab_Preload preItem = null;
        while (it.MoveNext())
        {
            preItem = it.Current.Value;
            if (preItem.IsNewborn)
            {
                // Rows with MenPaiId -1 apply to every MenPai; the others only to the player's
                // own.
                if (preItem.MenPaiId == -1 || preItem.MenPaiId == nMenpai)
                {
                    AddPreloadTask(preItem.Path, 600);
                }
            }
        }
    }

    public void PreloadMountAnim(Tab_CharMount vMountInfo)
    {
        Tab_CharModel modelInfo = DataInstance<Tab_CharModel>.Instance.GetDataById(vMountInfo.ModelId);
        // Animation row 1 is loaded from the mount model's AnimPath folder; a missing model or
        // animation row skips the preload.
        Tab_Animation flyAni = DataInstance<Tab_Animation>.Instance.GetDataById(1);
        if (modelInfo == null || flyAni == null)
            return;

        AddPreloadTask(modelInfo.AnimPath + "/" + flyAni.AinmName, 10);
    }
}

/*
 * Shows one model under the root for UI use. ShowUIModel swaps the model when the path changes and
 * queues a load that finishes later. OnLoadOver keeps only the result for the latest path, tints
 * it and starts the animation named in Tab_UIModel.
 */
using UnityEngine;
using Shark;

public class UIModel : ComponentBase
{
    private ObjAnimModel m_Anim;
    private GameObject m_ModelObj;
    private string m_strPath = "";
    private int m_nIdUIModel = -1;
    private int m_nIdCharModel = -1;

    /// <summary>
    /// m_strPath starts as null, not empty, so the first ShowUIModel call always loads.
    /// </summary>
    public override void Awake()
    {
        m_strPath = null;
        m_nIdCharModel = -1;
        m_nIdUIModel = -1;
    }

    public override void Dispose()
    {
        m_Anim = null;
        m_ModelObj = null;
    }

    /// <summary>
    /// Does nothing when the Tab_UIModel row is missing. For the path already shown, only the
    /// animation replays. Otherwise the first child is destroyed and a new load is queued, and
    /// nIdCharModel -1 makes the UI model id serve as the char model id. strPath must not be null.
    /// </summary>
    public void ShowUIModel(string strPath, int nIdUIModel = -1, int nIdCharModel = -1)
    {
        Tab_UIModel tab = DataInstance<Tab_UIModel>.Instance.GetDataById(nIdUIModel);
        if (tab == null)
            return;
        if (strPath.Equals(m_strPath))
        {
            if (m_ModelObj != null)
            {
                PlayAnim(tab);
            }
        }
        else
        {
            m_ModelObj = null;
            if (rootTransform.childCount > 0)
            {
                GameObject.Destroy(rootTransform.GetChild(0).gameObject);
            }
            m_strPath = strPath;
            m_nIdUIModel = nIdUIModel;
            if (nIdCharModel == -1)
                m_nIdCharModel = m_nIdUIModel;
            else
                m_nIdCharModel = nIdCharModel;

            GameManager.gameManager.ABManager.AddLoadTask(new CharModelLoadTask().CreateOne(
                strPath, CharModelLoadTask.EModelType.EUIModel, rootObj, OnLoadOver, tab
                ));
        }
    }

    /// <summary>
    /// A result for a path that was replaced while loading is destroyed and dropped. The animation
    /// needs both table rows and an AnimaId other than -1.
    /// </summary>
    public void OnLoadOver(string strPath, GameObject instRes, object param1 = null, object param2 = null, object param3 = null)
    {
        if (!strPath.Equals(m_strPath))
        {
            if (instRes != null)
                GameObject.Destroy(instRes);
            return;
        }
        m_ModelObj = instRes;
        FittingTool.ChangeNpcModelColor(instRes, m_nIdCharModel);
        Tab_CharModel charModel = DataInstance<Tab_CharModel>.Instance.GetDataById(m_nIdCharModel);
        Tab_UIModel uiModel = DataInstance<Tab_UIModel>.Instance.GetDataById(m_nIdUIModel);
        if (charModel == null || uiModel == null || uiModel.AnimaId == -1)
            return;
        PlayAnim(uiModel);
    }

    /// <summary>
    /// Adds ObjAnimModel on first use. Stopping before playing restarts the clip when it is already
    /// running.
    /// </summary>
    public void PlayAnim(Tab_UIModel vUIModel)
    {
        if (vUIModel.AnimaId != -1)
        {
            if (m_Anim == null)
            {
                m_Anim = this.CheckAndAddComp<ObjAnimModel>(rootObj, true);
            }
            if (m_Anim != null)
            {
                m_Anim.InitAnimation(m_nIdCharModel);
                if (m_Anim.AnimLogic != null)
                {
                    m_Anim.AnimLogic.StopAnimation(vUIModel.AnimaId);
                    m_Anim.AnimLogic.Play(vUIModel.AnimaId);
                }
            }
        }
    }
}

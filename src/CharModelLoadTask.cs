/*
 * Once a model asset has been instantiated, Execute names it and uses the model kind picked in
 * CreateOne to send it to the matching ObjManager finishing routine, the caller's callback, or
 * both. CreateOne must run first, because it stores the parent, kind, callback and three untyped
 * parameters that Execute later casts per kind. Each kind fixes what the parameters hold; for
 * example ECharModel wants Param2 to be an Obj_Character and Param3 a boxed int. The callback's
 * arguments also change with the kind, and mount models are the only kind given a LifeTime of 300.
 */
using Games;
using UnityEngine;
using Games.LogicObj;
using Games.GlobeDefine;
using Games.Events;
using Shark;
using Games.FakeObject;

/// <summary>
/// 角色模型加载任务（包括上层方法回调）
/// </summary>
class CharModelLoadTask : LoadTask
{
    /// <summary>
    /// 角色模型类型
    /// </summary>
    public enum EModelType
    {
        ECharModel,
        ECharCreateModel,
        ECharCreateOtherModel,
        EFakeObjModel,
        EFakeObjBackGround,
        ETeamFakeObjModel,
        EMountModel,
        EWeaponModel,
        EPetSkillModel,
        EStarSoulModel,
        ECharWing,
        EUIModel,
        EShouHu,
        EArtifact,
        EXingHun,
    }

    /// <summary>
    /// Chosen in CreateOne; it selects the single branch Execute runs.
    /// </summary>
    EModelType m_eModelType;
    /// <summary>
    /// Passed to ObjManager routines and used as the transform parent for pet skill and UI models;
    /// CreateOne also makes it the task Owner.
    /// </summary>
    GameObject m_objParent;

    /// <summary>
    /// Untyped payloads whose types depend on the kind, e.g. Param1 is cast to Tab_UIModel for
    /// EUIModel and to Tab_StarSoulUnitBase for EStarSoulModel.
    /// </summary>
    object m_Param1;
    object m_Param2;
    object m_Param3;

    /// <summary>
    /// Caller callback with five arguments; mount, pet skill and char-create-other kinds put the
    /// parent in the third slot, which pushes Param3 out of the call.
    /// </summary>
    BundleManager.LoadSingleFinish m_delFun = null;

    public override LoadTask.TaskType GetTaskType()
    {
        return TaskType.ChairLoader;
    }

    /// <summary>
    /// Fills in the task and returns it, so creation and queuing can be chained in one expression.
    /// </summary>
    public CharModelLoadTask CreateOne(string path, EModelType eType, GameObject objParent, BundleManager.LoadSingleFinish delFinish,
          object param1 = null, object param2 = null, object param3 = null)
    {
        base.createOne(path, objParent);
        Path = path;
        Owner = objParent;
        m_eModelType = eType;
        m_objParent = objParent;
        m_delFun = delFinish;

        m_Param1 = param1;
        m_Param2 = param2;
        m_Param3 = param3;
        // Other kinds keep whatever LifeTime base.createOne sets.
        if (eType == EModelType.EMountModel)
        {
            LifeTime = 300;
        }
        return this;
    }

    public override void Execute()
    {
        // With no instance, nothing is renamed and no callback fires.
        if (InstGO == null)
            return;
        // Star soul and XingHun models overwrite this default name in their own branches.
        InstGO.name = "Model";
        switch (m_eModelType)
        {
            case EModelType.ECharModel:
                {
                    // ObjManager finishes the model before the callback runs, so the callback sees
                    // the reloaded model; Param3 must be a boxed int for the unboxing cast.
                    ObjManager.ReloadModelOver(m_objParent, InstGO, m_Param2 as Obj_Character, (int)m_Param3);
                    if (null != m_delFun)
                        m_delFun("", InstGO, m_Param1, m_Param2, m_Param3);
                }
                break;
            case EModelType.EFakeObjModel:
                {
                    // Here the FakeObject travels in Param3, while Param1 and Param2 are forwarded
                    // as extra data.
                    ObjManager.LoadFakeObjOver(m_Param3 as FakeObject, InstGO, m_Param1, m_Param2);
                }
                break;
            // Background models get no post-processing beyond the rename.
            case EModelType.EFakeObjBackGround:
                {
                }
                break;
            case EModelType.ETeamFakeObjModel:
                {
                    ObjManager.LoadTeamFakeObjOver(InstGO, m_Param1, m_Param2, m_Param3);
                }
                break;
            case EModelType.EMountModel:
                {
                    // The callback gets the parent in place of Param1, and Param3 is not passed.
                    m_delFun("", InstGO, m_objParent, m_Param1, m_Param2);
                }
                break;
            case EModelType.EWeaponModel:
                {
                    // The weapon routine gets null as its first argument and the parent as its
                    // third.
                    ObjManager.ReloadWeaponOver(null, InstGO, m_objParent, m_Param1, m_Param2);
                    if (null != m_delFun)
                        m_delFun("", InstGO, m_Param1, m_Param2, m_Param3);
                }
                break;
            case EModelType.EPetSkillModel:
                {
                    // The pet skill model is reparented under the parent before the callback sees
                    // it.
                    Transform ptr = InstGO.transform;
                    ptr.parent = m_objParent.transform;
                    if (null != m_delFun)
                        m_delFun("", InstGO, m_objParent, m_Param1, m_Param2);
                }
                break;
            case EModelType.EStarSoulModel:
                {
                    InstGO.name = "StarSoul";
                    // Param3 must be a boxed int here as well.
                    ObjManager.ReloadStarSoulModelOver(m_objParent, InstGO, m_Param1 as Tab_StarSoulUnitBase
                        , m_Param2 as Obj_Character, (int)m_Param3);

                }
                break;
            case EModelType.ECharCreateModel:
                {
                    // Same finishing steps as ECharModel.
                    ObjManager.ReloadModelOver(m_objParent, InstGO, m_Param2 as Obj_Character, (int)m_Param3);
                    m_delFun("", InstGO, m_Param1, m_Param2, m_Param3);
                }
                break;
            case EModelType.ECharCreateOtherModel:
                {
                    m_delFun("", InstGO, m_objParent, m_Param1, m_Param2);
                }
                break;
            case EModelType.ECharWing:
                {
                    m_delFun("", InstGO, m_Param1, m_Param2, m_Param3);
                }
                break;
            case EModelType.EUIModel:
                {
                    // Attaches the model at the parent's origin with a base scale of 200, then
                    // puts the whole hierarchy on the parent's layer.
                    Transform tr = InstGO.transform;
                    tr.parent = m_objParent.transform;
                    tr.localPosition = Vector3.zero;
                    tr.localScale = Vector3.one * 200;
                    InstGO.layer = m_objParent.layer;
                    NGUITools.SetChildLayer(tr, m_objParent.layer);

                    // Reading .material gives each renderer its own material instance, so these
                    // shader changes leave the shared asset alone; each property is set only when
                    // that material has it.
                    Renderer[] renders = tr.GetComponentsInChildren<Renderer>();
                    for (int i = 0; i < renders.Length; ++i)
                    {
                        renders[i].sortingLayerID = SortingLayer.layers[10].id;
                        if (renders[i].material)
                        {
                            if (renders[i].material.HasProperty("_FixedViewDir"))
                            {
                                renders[i].material.SetFloat("_FixedViewDir", 1.0f);
                            }
                            if (renders[i].material.HasProperty("_TeamFixedViewDir"))
                            {
                                renders[i].material.SetFloat("_TeamFixedViewDir", 0f);
                            }
                            if (renders[i].material.HasProperty("_UIDir"))
                            {
                                renders[i].material.SetVector("_UIDir", new Vector4(0, 0, -1, 0));
                            }
                        }
                    }

                    // An optional table row overrides position and rotation and multiplies the
                    // scale, e.g. Scale 1.5 turns the base 200 into 300 on every axis.
                    Tab_UIModel tab = (Tab_UIModel)m_Param1;
                    if (tab != null)
                    {
                        tr.localPosition = new Vector3(tab.XOffSet, tab.YOffSet, tab.ZOffset);
                        tr.localRotation = Quaternion.Euler(tab.XRotation, tab.YRotation, tab.ZRotation);
                        tr.localScale = tab.Scale * tr.localScale;
                    }

                    // UI callbacks get the real Path and no parameters.
                    if (null != m_delFun)
                        m_delFun(Path, InstGO, null, null, null);
                }
                break;
            case EModelType.EArtifact:
                {
                    // The artifact routine receives Param1 as a Tab_ArtifactBase and Param2 as an
                    // ArtifactUICameraLogic.
                    ObjManager.AsycLoadArtifactModelOver(m_objParent, InstGO, m_Param1 as Tab_ArtifactBase, m_Param2 as ArtifactUICameraLogic);
                }
                break;
            case EModelType.EXingHun:
                {
                    InstGO.name = "XingHun";
                    ObjManager.ReloadXingHunModelOver(m_objParent, InstGO, m_Param1 as Tab_CharXingHun, m_Param2 as Obj_OtherPlayer);
                }

                break;
            case EModelType.EShouHu:
                {
                    // Unlike most branches, the callback gets the real Path instead of an empty
                    // string.
                    if (null != m_delFun)
                        m_delFun(Path, InstGO, m_Param1, m_Param2, m_Param3);
                }
                break;
            default:
                {
                }
                break;
        }
    }
}

/*
 * Keeps per-slot try-on ids and equipped ids for the fitting panel, indexed by EFittingType cast
 * to int, with -1 meaning empty, and applies them to the main player's model. Comparing a slot's
 * try id with its equip id decides what must be reloaded or reported as changed.
 * ReloadFittingModel dispatches to per-slot loaders. The cloth load is asynchronous, and its
 * callback then loads weapon and wing so they attach to the new body. Mount and team ship try ids
 * are kept mutually exclusive and feed m_TryMountModelId, which the camera partial also reads.
 * RefreshTryIds, Reset with Revert, and CleanTryId with CleanUp move the state between the tried
 * look, the equipped look and empty.
 */
using System;
using System.Collections.Generic;
using Games.GlobeDefine;
using UnityEngine;
using Games.LogicObj;
using Shark;
using UnityEditor;

public partial class FittingManager : Singleton<FittingManager>
{
    /// <summary>
    /// 记录各部位当前的试着id
    /// </summary>
    int[] m_nTryIds = new int[5];

    /// <summary>
    /// 记录各部位当前的装备id
    /// </summary>
    int[] m_nEquipIds = new int[5];

    /// <summary>
    /// 缓存当前的坐骑ID
    /// </summary>
    int m_CachedMountId = -1;

    /// <summary>
    /// 记录试穿状态时的坐骑的ID
    /// </summary>
    int m_TryMountModelId = -1;
    /// <summary>
    /// Written directly by the camera and UI code as well as by the mount and team ship loaders
    /// below; -1 means the tried look has no mount.
    /// </summary>
    public int TryMountModelId
    {
        get { return m_TryMountModelId; }
        set { m_TryMountModelId = value; }
    }

    /// <summary>
    /// 是否走过幻化界面
    /// </summary>
    public bool IsFitting { get; set; }

    /// <summary>
    /// 是否重置幻化
    /// </summary>
    public bool IsNeedReset { get; set; }

    /// <summary>
    /// 当前人物染色界所带的枚举
    /// </summary>
    public FittingNode CurrentFittingNode { get; set; }

    /// <summary>
    /// 当前左边标签选择的类型
    /// </summary>
    public EPaletteStatus CurrentPaletteStatus;

    /// <summary>
    /// 当前右边视图类型 染色/幻化
    /// </summary>
    public EFittingViewStatus CurrentFittingViewStatus;


    /// <summary>
    /// Rebuilt from the avatar data on every read; this is the same pending dye list that
    /// ChangeClothColor and ChangeWeaponColor apply when not reverting.
    /// </summary>
    public List<GC_DispatchEventList.GC_SearchFriend_Ret.AvatarColorInfo> FittingDyeInfos 
    {
        get { return GameManager.gameManager.PlayerDataPool.AvatarData.GetUIAvatarInfo(); }
    }

    /// <summary>
    /// 当前染色界面染色分类
    /// </summary>
    public EDyeType CurrentDyeType;

    /// <summary>
    /// 当前各页签显示装备类型
    /// </summary>
    public Shark.EFittingType CurrentFittingType;

    /// <summary>
    /// CleanUp fills the try ids with -1; the equip ids keep the array default of 0 until
    /// SetEquipId writes them.
    /// </summary>
    public FittingManager()
    {
        CleanUp();
    }

    /// <summary>
    /// 将试穿列表根据数据服的内容刷新
    /// </summary>
    public void RefreshTryIds()
    {
        // Snapshot of the server-side mount; Reset and Revert later ride this id again, and
        // HasChanged compares the try mount model against it.
        m_CachedMountId = GameManager.gameManager.PlayerDataPool.m_MountId;

        // Copies every equipped id into the try slots. Because SetTryId clears the other slot of
        // the mount/team ship pair, a non -1 id in whichever of the two is copied later wipes the
        // one copied earlier.
        for (EFittingType type = EFittingType.EFT_FITTING_CLOTH;
        type <= EFittingType.EFT_FITTING_TEAM_SHIP; type++)
        {
            SetTryId(type, GetEquipId(type));
        }

        m_TryMountModelId = m_CachedMountId;

        // 顺序：时装，武器，翅膀
        if (!IsTryEqualWithEquip(EFittingType.EFT_FITTING_CLOTH))
        {
            Singleton<ObjManager>.Instance.MainPlayer.MountID = m_TryMountModelId;
            ReloadFittingModel(EFittingType.EFT_FITTING_CLOTH, GetTryId(EFittingType.EFT_FITTING_CLOTH));
        }
        else
        {
            // Same cloth: reapply its dye, then handle weapon and wing individually, and finally
            // ride or dismount to match the try mount model.
            ChangeClothColor();

            if (!IsTryEqualWithEquip(EFittingType.EFT_FITTING_WEAPON))
            {
                ReloadFittingModel(EFittingType.EFT_FITTING_WEAPON, GetTryId(EFittingType.EFT_FITTING_WEAPON));
            }
            else
            {
                ChangeWeaponColor();
            }

            if (!IsTryEqualWithEquip(EFittingType.EFT_FITTING_WING))
            {
                ReloadFittingModel(EFittingType.EFT_FITTING_WING, GetTryId(EFittingType.EFT_FITTING_WING));
            }

            Singleton<ObjManager>.Instance.MainPlayer.RideOrUnMount(m_TryMountModelId);
        }
    }


    /// <summary>
    /// Both getters return -1 for an out-of-range type, so such a type counts as equal.
    /// </summary>
    private bool IsTryEqualWithEquip(EFittingType eFittingType)
    {
        return GetTryId(eFittingType) == GetEquipId(eFittingType);
    }



    /// <summary>
    ///  判断当前试穿的时装是否改变
    /// </summary>
    public bool HasChanged(AvatarPartUnit vPartUnit)
    {
        // Wing and team ship compare ids only; cloth and weapon also report a pending dye change
        // through vPartUnit; mount also compares the cached mount with the try mount model.
        // Example: same cloth id but vPartUnit.IsChanged() true gives true. Any other type gives
        // false.
        switch (CurrentFittingType)
        {
            case EFittingType.EFT_FITTING_WING:
            case EFittingType.EFT_FITTING_TEAM_SHIP:
                if (GetTryId(CurrentFittingType) != GetEquipId(CurrentFittingType))
                {
                    return true;
                }
                break;
            case EFittingType.EFT_FITTING_CLOTH:
            case EFittingType.EFT_FITTING_WEAPON:
                {
                    if (GetTryId(CurrentFittingType) != GetEquipId(CurrentFittingType))
                    {
                        return true;
                    }

                    // 是否有染色改变
                    if (vPartUnit != null)
                    {
                        return vPartUnit.IsChanged();
                    }
                }
                break;
            case EFittingType.EFT_FITTING_MOUNT:
                if (m_CachedMountId != m_TryMountModelId)
                {
                    return true;
                }
                if (GetTryId(CurrentFittingType) != GetEquipId(CurrentFittingType))
                {
                    return true;
                }
                break;
        }
        return false;
    }

    /// <summary>
    /// 设置装备的 幻化 id
    /// </summary>
    /// <param name="eFittingType"></param>
    /// <param name="nCurrentId"></param>
    public void SetEquipId(EFittingType eFittingType, int nCurrentId)
    {
        // Out-of-range types are ignored silently, as in the other accessors below.
        int nType = (int)eFittingType;
        if (nType >= 0 && nType < m_nEquipIds.Length)
        {
            m_nEquipIds[nType] = nCurrentId;
        }
    }

    public int GetEquipId(EFittingType eFittingType)
    {
        int nEquipId = -1;
        int nType = (int)eFittingType;
        if (nType >= 0 && nType < m_nEquipIds.Length)
        {
            nEquipId = m_nEquipIds[nType];
        }

        return nEquipId;
    }

    public int GetTryId(EFittingType eFittingType)
    {
        int nId = -1;
        int nType = (int)eFittingType;
        if (nType >= 0 && nType < m_nTryIds.Length)
        {
            nId = m_nTryIds[nType];
        }

        return nId;
    }

    public void SetTryId(EFittingType eFittingType, int nTryId)
    {
        int nType = (int)eFittingType;
        // Writes only when the value actually changes. A non -1 team ship clears the mount slot,
        // and a non -1 mount clears the team ship slot, e.g. SetTryId(MOUNT, 7) sets the team ship
        // slot to -1. Since all try-id writes go through here or CleanUp, at most one of the two
        // holds a non -1 id after any write here.
        if (nType >= 0 && nType < m_nEquipIds.Length
            && nTryId != this.m_nTryIds[nType])
        {
            this.m_nTryIds[nType] = nTryId;
            if (eFittingType == EFittingType.EFT_FITTING_TEAM_SHIP
                && nTryId != -1)
            {
                m_nTryIds[(int)EFittingType.EFT_FITTING_MOUNT] = -1;
            }
            else if (eFittingType == EFittingType.EFT_FITTING_MOUNT
                && nTryId != -1)
            {
                m_nTryIds[(int)EFittingType.EFT_FITTING_TEAM_SHIP] = -1;
            }
        }
    }

    /// <summary>
    /// 重载角色模型
    /// </summary>
    /// <param name="eFittingType"></param>
    public void ReloadFittingModel(EFittingType eFittingType, int nMotifyId, bool bRevert = false)
    {
        Obj_MainPlayer _objMainPlayer = Singleton<ObjManager>.Instance.MainPlayer;
        if (null != _objMainPlayer)
        {
            switch (eFittingType)
            {
                case EFittingType.EFT_FITTING_CLOTH:           //时装
                    {
                        // 优先加载装备
                        ReloadCloth(_objMainPlayer, nMotifyId, bRevert);
                        break;
                    }
                case EFittingType.EFT_FITTING_MOUNT:           //坐骑 
                    {
                        ReloadMount(_objMainPlayer, nMotifyId);
                        break;
                    }
                case EFittingType.EFT_FITTING_TEAM_SHIP:       //战船
                    {
                        ReloadTeamShip(_objMainPlayer, nMotifyId);
                        break;
                    }
                case EFittingType.EFT_FITTING_WEAPON:          //武器
                    {
                        ReloadWeapon(_objMainPlayer, nMotifyId, bRevert);
                        break;
                    }
                case EFittingType.EFT_FITTING_WING:            //翅膀
                    {
                        ReloadWing(_objMainPlayer, nMotifyId, bRevert);
                        break;
                    }
            }
        }
    }
    /// <summary>
    /// A missing skin or model row requests nothing, so the completion callback that would load
    /// weapon and wing does not run either.
    /// </summary>
    private void ReloadCloth(Obj_MainPlayer vObjMainPlayer, int nFittingClothId, bool bRevert)
    {
        Tab_PlayerSkinBase _clothBase = DataInstance<Tab_PlayerSkinBase>.Instance.GetDataById(nFittingClothId);
        if (null != _clothBase)
        {
            Tab_CharModel _charMode = DataInstance<Tab_CharModel>.Instance.GetDataById(_clothBase.ModelID);
            if (null != _charMode)
            {
                // AsyncLoadFittingClothOver reads param1 as the revert flag passed here.
                ObjManager.ReloadModel(vObjMainPlayer.rootObj, _charMode.ResPath, bRevert, vObjMainPlayer, _charMode.Id, AsyncLoadFittingClothOver);
            }
        }
    }
    /// <summary>
    ///  异步加载完模型后的一些操作
    /// </summary>
    private void AsyncLoadFittingClothOver(string name, GameObject obj, object param1, object param2, object param3)
    {
        // Convert.ToBoolean turns a null param1 into false, which selects the try-on path.
        bool _bRevert = Convert.ToBoolean(param1);
        ChangeClothColor(_bRevert);

        Obj_MainPlayer _vObjMainPlayer = Singleton<ObjManager>.Instance.MainPlayer;
        if (null != _vObjMainPlayer)
        {
            if (_vObjMainPlayer.IsFlying == true)
            {
                _vObjMainPlayer.AsycFittingReloadOverFlying();
            }

            //  武器在上衣之后加载，翅膀需要在最后加载
            if (!_bRevert)
            {
                ReloadWeapon(_vObjMainPlayer, GetTryId(EFittingType.EFT_FITTING_WEAPON), false);
                ReloadWing(_vObjMainPlayer, GetTryId(EFittingType.EFT_FITTING_WING), false);
            }
            else
            {
                ReloadWeapon(_vObjMainPlayer, GetEquipId(EFittingType.EFT_FITTING_WEAPON), true);
                ReloadWing(_vObjMainPlayer, GetEquipId(EFittingType.EFT_FITTING_WING), true);
            }
        }
    }


    /// <summary>
    /// 异步加载武器
    /// </summary>
    /// <param name="vObjMainPlayer"></param>
    /// <param name="nFittingWeaponId"></param>
    private void ReloadWeapon(Obj_MainPlayer vObjMainPlayer, int nFittingWeaponId, bool bRevert = false)
    {
        // The skin row's ModelID indexes Tab_WeaponModel; a missing row at either step loads
        // nothing.
        Tab_PlayerSkinBase _WeaponBase = DataInstance<Tab_PlayerSkinBase>.Instance.GetDataById(nFittingWeaponId);
        if (null != _WeaponBase)
        {
            Tab_WeaponModel _weaponBase = DataInstance<Tab_WeaponModel>.Instance.GetDataById(_WeaponBase.ModelID);
            if (null == _weaponBase)
            {
                return;
            }

            // Issues one load per resource path, pairing ResPathList with BindPointList by index,
            // so both lists must be at least as long as ResPathList.
            for (int i = 0; i < _weaponBase.ResPathList.Count; i++)
            {
                if (_weaponBase.ResPathList[i].Contains("nil") || _weaponBase.ResPathList[i].Contains("Nil"))
                {
                    continue;// 绑点资源路径为nil，则认为这个武器不存在，将跳过加载操作。
                }

                // AsyncLoadFittingWeaponOver reads index 5 as the revert flag, so the order and
                // count of these six entries must stay as they are.
                List<object> vWeaponParams = new List<object>();
                vWeaponParams.Add(_weaponBase.BindPointList[i]);
                vWeaponParams.Add(_weaponBase.Scale);
                vWeaponParams.Add(_weaponBase.SoundId);
                vWeaponParams.Add(_weaponBase.Id);
                vWeaponParams.Add(null);
                vWeaponParams.Add(bRevert);
                Singleton<ObjManager>.Instance.ReloadWeapon(vObjMainPlayer.rootObj, _weaponBase.ResPathList[i], AsyncLoadFittingWeaponOver, vWeaponParams, vObjMainPlayer);
            }
        }
    }


    /// <summary>
    /// 异步加载武器回调
    /// </summary>
    /// <param name="name"></param>
    /// <param name="obj"></param>
    /// <param name="param1"></param>
    /// <param name="param2"></param>
    /// <param name="param3"></param>
    private void AsyncLoadFittingWeaponOver(string name, GameObject obj, object param1, object param2, object param3)
    {
        // Runs once per loaded weapon piece, so the dye is reapplied after each piece arrives; a
        // shorter or missing list skips the dye step.
        List<object> vWeaponParams = param1 as List<object>;
        if (null != vWeaponParams && vWeaponParams.Count >= 6)
        {
            bool _bRevert = Convert.ToBoolean(vWeaponParams[5]);
            ChangeWeaponColor(_bRevert);
        }

        // Refreshes the star-count display on the main player with the current equip star count
        // and the player's MenPai.
        ixlavo.hotfix.Utils.OnEquipStarCountChange(Singleton<ObjManager>.Instance.MainPlayer, GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipStarCount(), GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipStarCount(), GameManager.gameManager.PlayerDataPool.AttrData.MenPai);
    }


    /// <summary>
    /// 重载坐骑
    /// </summary>
    /// <param name="vObjMainPlayer"></param>
    /// <param name="nFittingMountId"></param>
    private void ReloadMount(Obj_MainPlayer vObjMainPlayer, int nFittingMountId)
    {
        // nFittingMountId is a Tab_PetMount id, and the rider uses its ModelID; -1 or an unknown
        // id dismounts and clears the try mount model.
        Tab_PetMount _Mounts = DataInstance<Tab_PetMount>.Instance.GetDataById(nFittingMountId);
        if (_Mounts != null)
        {
            vObjMainPlayer.RideOrUnMount(_Mounts.ModelID);
            m_TryMountModelId = _Mounts.ModelID;
        }
        else// 取消使用坐骑，或不在坐骑身上
        {
            vObjMainPlayer.UnMount();
            m_TryMountModelId = -1;
        }
    }

    /// <summary>
    /// 重载战船
    /// </summary>
    /// <param name="vObjMainPlayer"></param>
    /// <param name="nFittingTeamShipId"></param>
    private void ReloadTeamShip(Obj_MainPlayer vObjMainPlayer, int nFittingTeamShipId)
    {
        // Same pattern as ReloadMount, but the rider uses the team ship's CharMountID.
        Tab_TeamShip _Ships = DataInstance<Tab_TeamShip>.Instance.GetDataById(nFittingTeamShipId);
        if (null != _Ships)
        {
            vObjMainPlayer.RideOrUnMount(_Ships.CharMountID);
            m_TryMountModelId = _Ships.CharMountID;
        }
        else
        {
            vObjMainPlayer.UnMount();
            m_TryMountModelId = -1;
        }
    }

    /// <summary>
    /// 重载翅膀
    /// </summary>
    /// <param name="vObjMainPlayer"></param>
    /// <param name="nFittingWingId"></param>
    private void ReloadWing(Obj_MainPlayer vObjMainPlayer, int nFittingWingId, bool bRevert = false)
    {
        // -1 stops the wing effect and sets a 15-second delay.
        if (nFittingWingId != -1)
        {
            Tab_WingTransmog _wing = DataInstance<Tab_WingTransmog>.Instance.GetDataById(nFittingWingId);
            if (null != _wing)
            {
                // A flying, unmounted player gets the wing loaded directly; otherwise the wing's
                // effect is played instead.
                if (vObjMainPlayer.IsFlying == true && vObjMainPlayer.IsOnMount() == false)
                {
                    vObjMainPlayer.LoadWing(_wing.ID);
                }
                else
                {
                    Tab_Effect _effect = DataInstance<Tab_Effect>.Instance.GetDataById(_wing.EffectID);
                    if (_effect != null)
                    {
                        vObjMainPlayer.ChangeWingEffect(nFittingWingId);
                        if (bRevert == false)
                        {
                            // A try-on waits the effect's duration plus 3 seconds, e.g. a 2-second
                            // effect gives 5; a revert always uses 15. No effect row means nothing
                            // is changed.
                            vObjMainPlayer.SetWingEffectDelay(_effect.Duration + 3f);
                        }
                        else
                        {
                            vObjMainPlayer.SetWingEffectDelay(15f);
                        }
                    }
                }
            }
        }
        else
        {
            vObjMainPlayer.StopWingEffect();
            vObjMainPlayer.SetWingEffectDelay(15f);
        }
    }
	
 public void Reset()
    {
        // Revert must run before the loop below, since it decides what to reload by comparing try
        // ids with equip ids that the loop then makes equal.
        GameManager.gameManager.PlayerDataPool.AvatarData.Reset();
        m_TryMountModelId = m_CachedMountId;
        Revert();

        // This range copies equipped ids only from CLOTH through WING in enum order; mount and
        // team ship are chosen afterwards.
        for (EFittingType type = EFittingType.EFT_FITTING_CLOTH; type <= (EFittingType.EFT_FITTING_WING); type++)
        {
            SetTryId(type, GetEquipId(type));
        }

        // A team ship leader gets the equipped team ship back; otherwise the equipped mount is
        // restored only if a mount was cached, else both mount slots are cleared.
        if (Singleton<ObjManager>.Instance.MainPlayer.IsInTeamShip()
            && Singleton<ObjManager>.Instance.MainPlayer.IsTeamLeader())
        {
            SetTryId(EFittingType.EFT_FITTING_TEAM_SHIP, GetEquipId(EFittingType.EFT_FITTING_TEAM_SHIP));
        }
        else
        {
            if (m_CachedMountId != -1)
            {
                SetTryId(EFittingType.EFT_FITTING_MOUNT, GetEquipId(EFittingType.EFT_FITTING_MOUNT));
            }
            else
            {
                SetTryId(EFittingType.EFT_FITTING_MOUNT, -1);
                SetTryId(EFittingType.EFT_FITTING_TEAM_SHIP, -1);
            }
        }
    }


    /// <summary>
    /// 返回到装备状态
    /// </summary>
    public void Revert()
    {
        //顺序：时装，武器，翅膀
        if (!IsTryEqualWithEquip(EFittingType.EFT_FITTING_CLOTH))
        {
            // The cached mount id is set before the cloth reload; the cloth callback then reloads
            // weapon and wing from equip ids.
            Singleton<ObjManager>.Instance.MainPlayer.MountID = m_CachedMountId;
            ReloadFittingModel(EFittingType.EFT_FITTING_CLOTH, GetEquipId(EFittingType.EFT_FITTING_CLOTH), true);
        }
        else
        {
            // Cloth unchanged: reapply the equipped dye, ride the cached mount, then restore
            // weapon and wing individually.
            ChangeClothColor(true);

            Singleton<ObjManager>.Instance.MainPlayer.RideOrUnMount(m_CachedMountId);

            if (!IsTryEqualWithEquip(EFittingType.EFT_FITTING_WEAPON))
            {
                ReloadFittingModel(EFittingType.EFT_FITTING_WEAPON, GetEquipId(EFittingType.EFT_FITTING_WEAPON), true);
            }
            else
            {
                ChangeWeaponColor(true);
            }
            
            if (!IsTryEqualWithEquip(EFittingType.EFT_FITTING_WING))
            {
                ReloadFittingModel(EFittingType.EFT_FITTING_WING, GetEquipId(EFittingType.EFT_FITTING_WING), true);
            }
            else
            {
                // An unchanged wing only gets its effect delay reset to 15 seconds.
                Singleton<ObjManager>.Instance.MainPlayer.SetWingEffectDelay(15f);
            }
        }
    }

    /// <summary>
    /// 清除试穿时装Id
    /// </summary>
    public void CleanTryId()
    {
        // Writing -1 never triggers the mount/team ship cross-clearing in SetTryId.
        for (EFittingType type = EFittingType.EFT_FITTING_CLOTH; type <= EFittingType.EFT_FITTING_TEAM_SHIP; type++)
        {
            SetTryId(type, -1);
        }
        TryMountModelId = -1;
    }

    /// <summary>
    /// 换染色
    /// </summary>
    public void ChangeClothColor(bool bRevert = false)
    {
        Obj_MainPlayer _obj = Singleton<ObjManager>.Instance.MainPlayer;
        if (_obj != null)
        {
            AvatarData _avatarData = GameManager.gameManager.PlayerDataPool.AvatarData;
            int clothe = -1;
            List<GC_DispatchEventList.GC_SearchFriend_Ret.AvatarColorInfo> avatarColorInfo = null;
            // A try-on applies the tried cloth with the pending UI dye list; a revert applies the
            // equipped cloth with the player's current colours. An id with no skin row changes
            // nothing.
            if (!bRevert)
            {
                clothe = GetTryId(EFittingType.EFT_FITTING_CLOTH);
                avatarColorInfo = _avatarData.GetUIAvatarInfo();
            }
            else
            {
                clothe = GetEquipId(EFittingType.EFT_FITTING_CLOTH);
                avatarColorInfo = _obj.AvatarColorInfos;
            }

            Tab_PlayerSkinBase _sb = DataInstance<Tab_PlayerSkinBase>.Instance.GetDataById(clothe);
            if (_sb != null)
            {
                FittingTool.ChangePlayerColor(_obj, _sb.ModelID, avatarColorInfo);
            }
        }
    }

    /// <summary>
    /// 换染色
    /// </summary>
    public void ChangeWeaponColor(bool bRevert = false)
    {
        Obj_MainPlayer _obj = Singleton<ObjManager>.Instance.MainPlayer;
        if (_obj != null)
        {
            AvatarData _avatarData = GameManager.gameManager.PlayerDataPool.AvatarData;
            int weapon = -1;
            List<GC_DispatchEventList.GC_SearchFriend_Ret.AvatarColorInfo> avatarColorInfo = null;
            // Same choice as in ChangeClothColor, applied to the weapon slot.
            if (!bRevert)
            {
                weapon = GetTryId(EFittingType.EFT_FITTING_WEAPON);
                avatarColorInfo = _avatarData.GetUIAvatarInfo();
            }
            else
            {
                weapon = GetEquipId(EFittingType.EFT_FITTING_WEAPON);
                avatarColorInfo = _obj.AvatarColorInfos;
            }

            Tab_PlayerSkinBase _sb = DataInstance<Tab_PlayerSkinBase>.Instance.GetDataById(weapon);
            if (_sb != null)
            {
                FittingTool.ChangePlayerWeaponColor(_obj, _sb.ModelID, avatarColorInfo);
            }
        }
    }


    /// <summary>
    /// Applies weapon dye first, then cloth dye, with the same revert flag.
    /// </summary>
    public void ChangeColor(bool bRevert = false)
    {
        ChangeWeaponColor(bRevert);
        ChangeClothColor(bRevert);
    }

    /// <summary>
    /// 更新试穿、坐骑Id
    /// </summary>
    /// <param name="eFittingType"></param>
    /// <param name="nFittingId"></param>
    public void UpdateFittingId(EFittingType eFittingType, int nFittingId)
    {
        // For a mount, both mount ids are re-snapshotted from the main player's current MountID,
        // so HasChanged no longer reports a mount change.
        SetTryId(eFittingType, nFittingId);
        // 坐骑特殊处理
        if (eFittingType == EFittingType.EFT_FITTING_MOUNT)
        {
            m_CachedMountId = Singleton<ObjManager>.Instance.MainPlayer.MountID;
            m_TryMountModelId = m_CachedMountId;
        }
    }

    /// <summary>
    /// 获取当前坐骑上的时装/战船id
    /// </summary>
    public int GetFittingIdByMount()
    {
        // With a try mount model set, the tried mount id wins; otherwise the team ship id is
        // returned, which may itself be -1.
        if (TryMountModelId != -1)
        {
            if (GetTryId(EFittingType.EFT_FITTING_MOUNT) != -1)
            {
                return GetTryId(EFittingType.EFT_FITTING_MOUNT);
            }
            else
            {
                return GetTryId(EFittingType.EFT_FITTING_TEAM_SHIP);
            }
        }
        return -1;
    }

    /// <summary>
    /// 获取fitting表换乘坐骑id
    /// </summary>
    private int GetTryMountModelId(int nFittingId, EFittingType eFittingType)
    {
        // Maps a table id to the rider model: CharMountID for a team ship, ModelID for a mount;
        // other types or missing rows give -1.
        if (eFittingType == EFittingType.EFT_FITTING_TEAM_SHIP)
        {
            Tab_TeamShip _teamShip = DataInstance<Tab_TeamShip>.Instance.GetDataById(nFittingId);
            if (_teamShip != null)
            {
                return _teamShip.CharMountID;
            }
        }
        else if (eFittingType == EFittingType.EFT_FITTING_MOUNT)
        {
            Tab_PetMount _petMount = DataInstance<Tab_PetMount>.Instance.GetDataById(nFittingId);
            if (_petMount != null)
            {
                return _petMount.ModelID;
            }
        }

        return -1;
    }

    /// <summary>
    /// 提示玩家去分解
    /// </summary>
    public void ShowGoToFittindDecomposeUI()
    {
        // Only the OK button acts, by opening the decompose panel; cancel passes no handler.
        MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{8830}"),
                                        null,
                                        ShowFittingDecomposePanel);
    }

    /// <summary>
    /// 开启幻化分解界面
    /// </summary>
    public void ShowFittingDecomposePanel()
    { 
        // Opens the fitting panel with nothing preselected, and fires ET_FittingChangedPage from
        // the open callback.
        ShowFittingUI(-1, (bool bSucc, object[] param)=>{ CEventManager.Instance.FireEvent(EEventType.ET_FittingChangedPage); });
    }

    /// <summary>
    /// 外部按钮调用接口
    ///  打开幻化装备界面
    /// </summary>
    /// <param name="nFittingId">-1: 不选中任何幻化</param>
    public void ShowFittingUI(int nFittingId = -1, UIManager.OnOpenUIDelegate del = null)
    {
        
        // The panel refuses to open without a live main player, during a pending world transfer,
        // in a team ship while in a team (tip 8816), or in combat or mid-skill (tip 8817).
        Obj_MainPlayer mainPlayer = Singleton<ObjManager>.Instance.MainPlayer;

        if (null == mainPlayer)
        {
            return;
        }

        if (mainPlayer.IsDie() == true)
        {
            return;
        }

 

        if (GameManager.gameManager.PlayerDataPool.MiniMapData.m_isRequestWorldTrans == true)
        {
            return;
        }

        if (mainPlayer.IsInTeam() && mainPlayer.IsInTeamShip())
        {
            MessageTipManager.ShowTips(8816);
            return;
        }

        if (mainPlayer.CombatState != Shark.ECombatState.CS_NONCOMBAT
            || mainPlayer.SkillCore.IsUsingSkill)
        {
            MessageTipManager.ShowTips(8817);
            return;
        }

        // Movement is halted and auto search stopped before the panel opens, so the player stands
        // still while trying items.
        if (mainPlayer.IsFlying)
        {
            mainPlayer.ResetToFlyIdle(true);
        }
        else
        {
            mainPlayer.RequestStopMove(true);
        }

        if (GameManager.gameManager.AutoSearch.IsAutoSearching)
        {
            GameManager.gameManager.AutoSearch.Stop();
        }

        // A valid id is tried at once and the tabs are set to show it; for a mount or team ship
        // the rider model id comes from its table. An id with no Tab_FittingBase row just opens
        // the panel.
        if (nFittingId != -1)
        {
            //  打开界面选择相对应的model
            Tab_FittingBase _fittingBase = DataInstance<Tab_FittingBase>.Instance.GetDataById(nFittingId);
            if (_fittingBase != null)
            {
                EFittingType type = (EFittingType)_fittingBase.Type;
                SetTryId(type, nFittingId);

                // 对坐骑特殊处理
                if (type == EFittingType.EFT_FITTING_TEAM_SHIP || type == EFittingType.EFT_FITTING_MOUNT)
                {
                    // 根据fitting表换乘坐骑id
                    m_TryMountModelId = GetTryMountModelId(nFittingId, type);
                }
                CurrentPaletteStatus = EPaletteStatus.Status_Recommend;
                CurrentFittingViewStatus = EFittingViewStatus.Fitting;
                CurrentDyeType = EDyeType.Cloth;

                CurrentFittingType = type;
            }
            
        }
        UIManager.ShowUI(UIInfo.FittingPanelDemo, del);
         
    }


    public void HideFittingUI()
    {
        // Sets IsNeedReset before closing so the panel state is marked for reset.
        IsNeedReset = true;
        UIManager.CloseUI(UIInfo.FittingPanelDemo);
    }

    /// <summary>
    /// 重置页签状态，默认 左上角推荐页签，右页签右页签幻化
    /// </summary>
    public void ResetTabSelect()
    {
        CurrentPaletteStatus = EPaletteStatus.Status_Recommend;
        CurrentFittingViewStatus = EFittingViewStatus.Fitting;
        CurrentDyeType = EDyeType.Cloth;
        CurrentFittingType = EFittingType.EFT_FITTING_CLOTH;
    }
    /// <summary>
    /// Only the try ids, mount ids, tab selection and current node are reset; equip ids, IsFitting
    /// and IsNeedReset keep their values.
    /// </summary>
    public void CleanUp()
    {
        for (int i = 0; i < m_nTryIds.Length; i++)
        {
            m_nTryIds[i] = -1;
        }
        m_CachedMountId = -1;
        m_TryMountModelId = -1;

        CurrentPaletteStatus = EPaletteStatus.Status_Recommend;
        CurrentFittingViewStatus = EFittingViewStatus.Fitting;
        CurrentDyeType = EDyeType.Cloth;
        CurrentFittingType = EFittingType.EFT_FITTING_CLOTH;
        CurrentFittingNode = null;
    }
}

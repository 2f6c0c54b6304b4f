/*
 * Static helpers for fitting items and for coloring character models. CreateFittingNode,
 * IsOccupationLimit, IsHaveDyePart and CheckColorUnLocked read config tables through DataInstance
 * and the local player's data pool. Together they report ownership, remaining time, equipped
 * state, restriction and color unlock state. The coloring methods first collect body or weapon
 * materials from a GameObject's renderers. They then write packed 0xRRGGBB ints, converted by
 * ConvetIntToColor, into shader properties such as _Dey1, _Dey2 and _RimbColor. Server color data
 * arrives as AvatarColorInfo lists matched by model id, and Tab_CharModel colors serve as the
 * fallback.
 */
using UnityEngine;
using System.Collections.Generic;
using Games.LogicObj;
using Shark;
using GC_SearchFriend_Ret = Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

public class FittingTool
{
    /// <summary>
    /// Builds a FittingNode whose local id is the fitting id itself. Remaining time and the in-use
    /// flag depend on the table row's Type. Body and weapon read the avatar unit's ExpireTime and
    /// compare the id with the equipped cloth or weapon id; wings do the same with the wing unit.
    /// Active mounts get -1, and ships take TeamShipData.GetLeftTime. A missing row, an item the
    /// player doesn't hold, or a type with no case leaves time 0 and not in use.
    /// </summary>
    public static FittingNode CreateFittingNode(int nFittingId)
    {
        Tab_FittingBase TabGoods = DataInstance<Tab_FittingBase>.Instance.GetDataById(nFittingId);
        int nLocalID = nFittingId;
        long nRestTime = 0;
        bool bInUse = false;
        if (null != TabGoods)
        {
            EFittingType eType = (EFittingType)TabGoods.Type;
            switch (eType)
            {
                case EFittingType.Body:
                    {
                        AvatarUnit vAvatarUnit = GameManager.gameManager.PlayerDataPool.AvatarData.GetAvatarUnit(nFittingId);
                        if (vAvatarUnit != null)
                        {
                            nRestTime = vAvatarUnit.ExpireTime;
                            bInUse = GameManager.gameManager.PlayerDataPool.AvatarData.EquipClothId == nFittingId;
                        }
                    }
                    break;
                case EFittingType.Weapon:
                    {
                        AvatarUnit vAvatarUnit = GameManager.gameManager.PlayerDataPool.AvatarData.GetAvatarUnit(nFittingId);
                        if (vAvatarUnit != null)
                        {
                            nRestTime = vAvatarUnit.ExpireTime;
                            bInUse = GameManager.gameManager.PlayerDataPool.AvatarData.EquipWeaponId == nFittingId;
                        }
                    }
                    break;
                case EFittingType.Wing:
                    {
                        GC_SearchFriend_Ret.SMDWingUnit vSMDWingUnit = GameManager.gameManager.PlayerDataPool.WingData.GetWingUnit(nFittingId);
                        if (vSMDWingUnit != null)
                        {
                            nRestTime = vSMDWingUnit.ExpireTime;
                            bInUse = GameManager.gameManager.PlayerDataPool.WingData.WingId == nFittingId;
                        }
                    }
                    break;
                case EFittingType.TeamPet_Riding:
                    {
                        if (GameManager.gameManager.PlayerDataPool.PetData.IsActiveMount(nFittingId))
                        {
                            // Active mounts have no expiry read here, so -1 is stored as their
                            // remaining time.
                            nRestTime = -1;
                            bInUse = GameManager.gameManager.PlayerDataPool.PetData.SelMountIdx == nFittingId;
                        }
                    }
                    break;
                case EFittingType.TeamShip:
                    {
                        // Unlike the other cases, ships set time and the in-use flag without a
                        // prior ownership check; the time comes straight from GetLeftTime.
                        nRestTime = GameManager.gameManager.PlayerDataPool.TeamShipData.GetLeftTime(nFittingId);
                        bInUse = GameManager.gameManager.PlayerDataPool.TeamShipData.SelectedId == nFittingId;
                    }
                    break;
                default:
                    break;
            }
        }

        return new FittingNode(nLocalID, nRestTime, bInUse);
    }

    /// <summary>
    /// Returns true when a fitting counts as restricted for the local player. That covers a wing
    /// flagged IsShowAfterGetting that the player doesn't hold, a mount flagged IsActiveShow that
    /// isn't active, and a body or weapon skin whose OccupationLimit differs from the player's
    /// MenPai. Null input, missing table rows and other types give false.
    /// </summary>
    public static bool IsOccupationLimit(Tab_FittingBase vFittingBase)
    {
        if (null != vFittingBase)
        {
            if (vFittingBase.Type == (int)EFittingType.Wing)
            {
                Tab_WingTransmog tab_WingTransmog = DataInstance<Tab_WingTransmog>.Instance.GetDataById(vFittingBase.Id);
                if (null != tab_WingTransmog && tab_WingTransmog.IsShowAfterGetting)
                {
                    //查找玩家是否拥有
                    GC_SearchFriend_Ret.SMDWingUnit wingUnit = GameManager.gameManager.PlayerDataPool.WingData.GetWingUnit(vFittingBase.Id);
                    if (wingUnit == null)
                        return true;
                }
            }
            else if (vFittingBase.Type == (int)EFittingType.TeamPet_Riding)
            {
                Tab_PetMount tab_PetMount = DataInstance<Tab_PetMount>.Instance.GetDataById(vFittingBase.Id);
                if (null != tab_PetMount && tab_PetMount.IsActiveShow)
                {
                    //查找玩家是否拥有
                    bool bActive = GameManager.gameManager.PlayerDataPool.PetData.IsActiveMount(vFittingBase.Id);
                    if (!bActive)
                        return true;
                }
            }
            else if (vFittingBase.Type == (int)EFittingType.Body || vFittingBase.Type == (int)EFittingType.Weapon)
            {
                // Skin rows are looked up by TypeID, while the wing and mount tables above are
                // keyed by the fitting's own Id.
                Tab_PlayerSkinBase tab_PlayerSkinBase = DataInstance<Tab_PlayerSkinBase>.Instance.GetDataById(vFittingBase.TypeID);
                if (null != tab_PlayerSkinBase && tab_PlayerSkinBase.OccupationLimit != GameManager.gameManager.PlayerDataPool.AttrData.MenPai)
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Reports whether a body or weapon fitting's skin has a dyeable part for the given dye type.
    /// The enum value is used directly as an index into PartColorIDList, where -1 marks no part.
    /// Other types and missing rows give false.
    /// </summary>
    public static bool IsHaveDyePart(int nId, EDyeType eDyeType)
    {
        Tab_FittingBase vFittingBase = DataInstance<Tab_FittingBase>.Instance.GetDataById(nId);
        if (null != vFittingBase)
        {
            if (vFittingBase.Type == (int)EFittingType.Body || vFittingBase.Type == (int)EFittingType.Weapon)
            {
                Tab_PlayerSkinBase tab_PlayerSkinBase = DataInstance<Tab_PlayerSkinBase>.Instance.GetDataById(vFittingBase.TypeID);
                if (null != tab_PlayerSkinBase)
                    return tab_PlayerSkinBase.PartColorIDList[(int)eDyeType] != -1;
            }
        }
        return false;
    }

    /// <summary>
    /// Checks a skin color's unlock condition by LimitType: the player's level or realm level must
    /// be at least LimitValue, or the mission whose id is LimitValue must be done. The Lock type
    /// returns true here, while unknown types and a missing row return false. Example: LimitType
    /// Level with LimitValue 30 and a level 29 player gives false.
    /// </summary>
    public static bool CheckColorUnLocked(int nColorId)
    {
        Tab_PlayerSkinColor tab_PlayerSkinColor = DataInstance<Tab_PlayerSkinColor>.Instance.GetDataById(nColorId);
        if (null != tab_PlayerSkinColor)
        {
            switch ((EAvatarColorOpenType)tab_PlayerSkinColor.LimitType)
            {
                case EAvatarColorOpenType.Level:
                    {
                        return GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level >= tab_PlayerSkinColor.LimitValue;
                    }
                case EAvatarColorOpenType.Realm:
                    {
                        return GameManager.gameManager.PlayerDataPool.RealmData.Level >= tab_PlayerSkinColor.LimitValue;
                    }
                case EAvatarColorOpenType.Task:
                    {
                        return GameManager.gameManager.MissionManager.IsMissionHaveDone(tab_PlayerSkinColor.LimitValue);
                    }
                case EAvatarColorOpenType.Lock:
                    {
                        return true;
                    }
                default:
                    break;
            }
        }
        return false;
    }

    /// <summary>
    /// Applies table-defined colors to body materials: DeyColorList entries 0 and 1 go to _Dey1 and
    /// _Dey2, and entry 2 goes to _RimbColor. Nothing changes when the first entry is -1 or the
    /// list has fewer than three entries. Materials lacking a property are skipped.
    /// ChangePlayerModelColor also uses this method as its fallback.
    /// </summary>
    public static void ChangeNpcModelColor(GameObject vGameObject, int nModelId)
    {
        Tab_CharModel vTab_CharModel = DataInstance<Tab_CharModel>.Instance.GetDataById(nModelId);
        if (null != vTab_CharModel)
        {
            if(vTab_CharModel.DeyColorList[0] == -1 || vTab_CharModel.DeyColorList.Count < 3)
                return;

            List<Material> vBodyMaterialList = new List<Material>();
            GetBodyMaterialList(vGameObject, vBodyMaterialList);

            // 上色
            for (int i = 0; i < 2; i++)
            {
                int nColor = vTab_CharModel.DeyColorList[i];
                Color color = ConvetIntToColor(nColor);
                // i = 0 gives _Dey1 and i = 1 gives _Dey2.
                string strParam = string.Format("_Dey{0}", (i + 1));
                for (int j = 0; j < vBodyMaterialList.Count; j++)
                {
                    if (null != vBodyMaterialList[j] && vBodyMaterialList[j].HasProperty(strParam))
                    {
                        vBodyMaterialList[j].SetColor(strParam, color);
                    }
                }
            }

            Color rimbcolor = ConvetIntToColor(vTab_CharModel.DeyColorList[2]);
            for (int j = 0; j < vBodyMaterialList.Count; j++)
            {
                if (null != vBodyMaterialList[j] && vBodyMaterialList[j].HasProperty("_RimbColor"))
                {
                    vBodyMaterialList[j].SetColor("_RimbColor", rimbcolor);
                }
            }
        }
    }

    /// <summary>
    /// Sets only _RimbColor on body materials from DeyColorList entry 2, leaving the dye properties
    /// as they are.
    /// </summary>
    public static void ChangePlayerBloodAwakenColor(GameObject obj, int nModelId)
    {
        Tab_CharModel vTab_CharModel = DataInstance<Tab_CharModel>.Instance.GetDataById(nModelId);
        if (null != vTab_CharModel)
        {
            List<Material> vBodyMaterialList = new List<Material>();
            GetBodyMaterialList(obj, vBodyMaterialList);
            Color color = ConvetIntToColor(vTab_CharModel.DeyColorList[2]);
            for (int j = 0; j < vBodyMaterialList.Count; j++)
            {
                if (null != vBodyMaterialList[j] && vBodyMaterialList[j].HasProperty("_RimbColor"))
                {
                    vBodyMaterialList[j].SetColor("_RimbColor", color);
                }
            }
        }
    }

    /// <summary>
    /// Picks the hierarchy to color: the mount object's root when a mount with a live root exists,
    /// otherwise the player's own root.
    /// </summary>
    public static void ChangePlayerWeaponColor(Obj_OtherPlayer vOtherPlayer, int nWeaponId, List<GC_SearchFriend_Ret.AvatarColorInfo> vAvatarColorInfos)
    {
        if (vOtherPlayer.MountObj != null && vOtherPlayer.MountObj.rootObj)
            ChangePlayerWeaponModelColor(vOtherPlayer.MountObj.rootObj, nWeaponId, vAvatarColorInfos);
        else
        ChangePlayerWeaponModelColor(vOtherPlayer.rootObj, nWeaponId, vAvatarColorInfos);
    }

    /// <summary>
    /// Collects weapon materials once, then applies each color info whose ModelId equals nWeaponId.
    /// When several entries match, later ones overwrite earlier colors on the same properties. A
    /// null or empty list changes nothing, and this path has no table fallback.
    /// </summary>
    public static void ChangePlayerWeaponModelColor(GameObject vGameObject, int nWeaponId, List<GC_SearchFriend_Ret.AvatarColorInfo> vAvatarColorInfos)
    {
        if (null != vAvatarColorInfos && vAvatarColorInfos.Count > 0)
        {
            List<Material> vWeaponMaterialList = new List<Material>();
            GetWeaponMaterialList(vGameObject, vWeaponMaterialList);
            for (int i = 0; i < vAvatarColorInfos.Count; i++)
            {
                GC_SearchFriend_Ret.AvatarColorInfo vInfo = vAvatarColorInfos[i];
                if (vInfo.ModelId == nWeaponId)
                {
                    SetMaterialColor(vInfo, vWeaponMaterialList);
                }
            }
        }
    }

    /// <summary>
    /// Writes one float shader property on every body and weapon material that has it; materials
    /// without the property are skipped.
    /// </summary>
    public static void FixedPlayerParam(GameObject vGameObject,string paramName, float paramValue)
    {
        List<Material> vBodyMaterialList = new List<Material>();
        GetBodyMaterialList(vGameObject, vBodyMaterialList);
        for (int j = 0; j < vBodyMaterialList.Count; j++)
        {
            if (null != vBodyMaterialList[j] && vBodyMaterialList[j].HasProperty(paramName))
            {
                vBodyMaterialList[j].SetFloat(paramName, paramValue);
            }
        }
        
        List<Material> vWeaponMaterialList = new List<Material>();
        GetWeaponMaterialList(vGameObject, vWeaponMaterialList);
        for (int i = 0; i < vWeaponMaterialList.Count; i++)
        {
            if (null != vWeaponMaterialList[i] && vWeaponMaterialList[i].HasProperty(paramName))
            {
                vWeaponMaterialList[i].SetFloat(paramName, paramValue);
            }
        }
    }

    /// <summary>
    /// Color variant of the float overload above, with the same material selection.
    /// </summary>
    public static void FixedPlayerParam(GameObject vGameObject, string paramName, Color paramValue)
    {
        List<Material> vBodyMaterialList = new List<Material>();
        GetBodyMaterialList(vGameObject, vBodyMaterialList);
        for (int j = 0; j < vBodyMaterialList.Count; j++)
        {
            if (null != vBodyMaterialList[j] && vBodyMaterialList[j].HasProperty(paramName))
            {
                vBodyMaterialList[j].SetColor(paramName, paramValue);
            }
        }

        List<Material> vWeaponMaterialList = new List<Material>();
        GetWeaponMaterialList(vGameObject, vWeaponMaterialList);
        for (int i = 0; i < vWeaponMaterialList.Count; i++)
        {
            if (null != vWeaponMaterialList[i] && vWeaponMaterialList[i].HasProperty(paramName))
            {
                vWeaponMaterialList[i].SetColor(paramName, paramValue);
            }
        }
    }

    //解决人物初始化时方向错乱的问题
    public static void FixedPlayerViewDir(GameObject vGameObject)
    {
        // The int literal 1 binds to the float overload, so _FixedViewDir becomes 1.0 on body and
        // weapon materials.
        FixedPlayerParam(vGameObject, "_FixedViewDir", 1);
    }
    
    public static void FixedTeamPlayerViewDir(GameObject vGameObject)
    {
        // Same as FixedPlayerViewDir, but for the _TeamFixedViewDir property.
        FixedPlayerParam(vGameObject, "_TeamFixedViewDir", 1);
    }

    /// <summary>
    /// Uses the same root choice as ChangePlayerWeaponColor, then colors the body.
    /// </summary>
    public static void ChangePlayerColor(Obj_OtherPlayer vOtherPlayer, int nModelId, List<GC_SearchFriend_Ret.AvatarColorInfo> vAvatarColorInfos)
    {
        if (vOtherPlayer.MountObj != null && vOtherPlayer.MountObj.rootObj)
            ChangePlayerModelColor(vOtherPlayer.MountObj.rootObj, nModelId, vAvatarColorInfos);
        else
        ChangePlayerModelColor(vOtherPlayer.rootObj, nModelId, vAvatarColorInfos);
    }

    /// <summary>
    /// Applies every color info whose ModelId matches nModelId to the body materials. If the list
    /// is null or empty, or nothing matches, bIsFound stays false and ChangeNpcModelColor applies
    /// the table colors instead.
    /// </summary>
    public static void ChangePlayerModelColor(GameObject vGameObject, int nModelId, List<GC_SearchFriend_Ret.AvatarColorInfo> vAvatarColorInfos)
    {
        bool bIsFound = false;

        if (null != vAvatarColorInfos && vAvatarColorInfos.Count > 0)
        {
            List<Material> vBodyMaterialList = new List<Material>();
            GetBodyMaterialList(vGameObject, vBodyMaterialList);
            for (int i = 0; i < vAvatarColorInfos.Count; i++)
            {
                GC_SearchFriend_Ret.AvatarColorInfo vInfo = vAvatarColorInfos[i];
                if (vInfo.ModelId == nModelId)
                {
                    SetMaterialColor(vInfo, vBodyMaterialList);
                    bIsFound = true;
                }
            }
        }

        if (!bIsFound)
        {
            ChangeNpcModelColor(vGameObject, nModelId);
        }
    }

    /// <summary>
    /// Appends distinct materials from active renderers under the object, itself included, that
    /// pass IsWeaponRenderer and have no EffectSetting component. The Contains check keeps a shared
    /// material from being listed twice, and the list is never cleared here.
    /// </summary>
    private static void GetWeaponMaterialList(GameObject vGameObject, List<Material> vWeaponMaterialList)
    {
        Renderer[] vRenderers = vGameObject.GetComponentsInChildren<Renderer>();
        if (null != vRenderers)
        {
            for (int i = 0; i < vRenderers.Length; i++)
            {
                if (null != vRenderers[i] && !vRenderers[i].GetComponent<EffectSetting>()
                    && null != vRenderers[i].material && IsWeaponRenderer(vRenderers[i]))
                {
                    if (!vWeaponMaterialList.Contains(vRenderers[i].material))
                    {
                        vWeaponMaterialList.Add(vRenderers[i].material);
                    }
                }
            }
        }
    }

    // 通过模型节点链结构确定此对象是 Body 对象还是 Weapon 对象，不同对象，记录相应的材质--非特效挂载模型控制等有相同的命名节点的挂载点
    private static void GetBodyMaterialList(GameObject vGameObject, List<Material> vBodyMaterialList)
    {
        // Uses the same filter as GetWeaponMaterialList, but keeps renderers that pass
        // IsBodyRenderer.
        Renderer[] vRenderers = vGameObject.GetComponentsInChildren<Renderer>();
        if (null != vRenderers)
        {
            for (int i = 0; i < vRenderers.Length; i++)
            {
                if (null != vRenderers[i] && !vRenderers[i].GetComponent<EffectSetting>()
                    && null != vRenderers[i].material && IsBodyRenderer(vRenderers[i]))
                {
                    if (!vBodyMaterialList.Contains(vRenderers[i].material))
                    {
                        vBodyMaterialList.Add(vRenderers[i].material);
                    }
                }
            }
        }
    }

    //上色：将节点对应的材质上对应的颜色--非特效挂载模型控制等有相同的命名节点的挂载点
    private static void SetMaterialColor(GC_SearchFriend_Ret.AvatarColorInfo vInfo, List<Material> vMaterials)
    {
        // Part position i maps to the shader property _Dey{i+1}, so the order of Part matters. The
        // third part writes _Dey3 even when earlier parts were skipped. Parts with PartId -1 or
        // color 0 leave the materials unchanged.
        for (int i = 0; i < vInfo.Part.Count; i++)
        {
            GC_SearchFriend_Ret.AvatarPart vPart = vInfo.Part[i];
            if (vPart.PartId != -1)
            {
                int nColor = vPart.Color;
                if (nColor != 0)
                {
                    Color color = ConvetIntToColor(nColor);
                    string strParam = string.Format("_Dey{0}", (i + 1));
                    for (int j = 0; j < vMaterials.Count; j++)
                    {
                        if (null != vMaterials[j] && vMaterials[j].HasProperty(strParam))
                        {
                            vMaterials[j].SetColor(strParam, color);
                        }
                    }
                }
            }
        }
    }

    /*
     * 目前已知颜色来源有类型：
     * 1、保存上次更换颜色时存储的服务端发过来的颜色值
     * 2、服务器没有发颜色值（默认颜色）过来时，自行查表获取，表格读取 -- 逻辑类的临时量
     */
    private static int GetPartColor(GC_SearchFriend_Ret.AvatarPart vPart)
    {
        // Picks a part's color. It uses the server value when IsColorUsed sees a top byte of 255.
        // Otherwise it takes the RGB of the part's DefaultColor row in the skin color table.
        // Missing rows give 0.
        int nColor = 0;
        if (IsColorUsed(vPart.Color))
        {
            nColor = vPart.Color;
        }
        else
        {
            Tab_PlayerSkinPart tab_PlayerSkinPart = DataInstance<Tab_PlayerSkinPart>.Instance.GetDataById(vPart.PartId);
            if (null != tab_PlayerSkinPart)
            {
                Tab_PlayerSkinColor tab_PlayerSkinColor = DataInstance<Tab_PlayerSkinColor>.Instance.GetDataById(tab_PlayerSkinPart.DefaultColor);
                if (null != tab_PlayerSkinColor)
                {
                    nColor = tab_PlayerSkinColor.RGB;
                }
                else
                {
                    nColor = 0;
                }
            }
        }

        return nColor;
    }

    private static bool IsBodyRenderer(Renderer _Renderer)
    {
        // A body renderer is one whose direct parent object is named Model.
        return _Renderer && _Renderer.transform.parent
        && _Renderer.transform.parent.name == "Model";
    }

    private static bool IsWeaponRenderer(Renderer _Renderer)
    {
        // A weapon renderer needs a parent, and its own object must be named Weapon.
        return _Renderer && _Renderer.transform.parent
            && _Renderer.transform.name == "Weapon";
    }

    /**
    * 判断颜色是否已经被使用
    */
    public static bool IsColorUsed(int nColor)
    {
        // True when bits 24 to 31 of the value are all set. Example: a value with top byte 0xFF,
        // such as 0xFF336699, yields 255 and true, while 0x00336699 yields 0 and false. Output of
        // ConvertColorToInt never has those bits set.
        return ((nColor & 0xff000000) >> 24 & 0xff) == 255;
    }

    /**
     * 将int类型的数值转换为颜色
     */
    public static Color ConvetIntToColor(int nColor)
    {
        // Reads bits 0 to 7 as blue, 8 to 15 as green and 16 to 23 as red, and ignores the top
        // byte; alpha comes out as 1. Example: 0x336699 gives r 51, g 102, b 153, about (0.2, 0.4,
        // 0.6).
        int b = nColor & 0x0000ff;//蓝色
        int g = (nColor & 0x00ff00) >> 8;//绿色
        int r = (nColor & 0xff0000) >> 16;//红色
        return new Color((float)r / 255, (float)g / 255, (float)b / 255);
    }

    public static int ConvertColorToInt(Color vColor)
    {
        // Scales each channel by 255 and truncates rather than rounds, then packs the result as
        // 0xRRGGBB with alpha dropped. Example: (1, 0.5, 0) gives 255, 127 and 0, which packs to
        // 0xFF7F00.
        int b = (int)(vColor.b * 255) & 0xff;
        int g = ((int)(vColor.g * 255) & 0xff) << 8;
        int r = ((int)(vColor.r * 255) & 0xff) << 16;
        return r + g + b;
    }

    //获取模型服装染色信息
    public static GC_SearchFriend_Ret.AvatarColorInfo GetAvatarColorInfo(GC_SearchFriend_Ret.SMDAvatarUnit vAvatarUnit)
    {
        // ModelId comes from the skin table row keyed by the unit's Id. The info gets one
        // AvatarPart per part unit, kept in order so that positions line up with the _Dey
        // properties in SetMaterialColor. A null unit or a missing row returns null.
        if (null != vAvatarUnit)
        {
            Tab_PlayerSkinBase tab_PlayerSkinBase = DataInstance<Tab_PlayerSkinBase>.Instance.GetDataById(vAvatarUnit.Id);
            if (null != tab_PlayerSkinBase)
            {
                GC_SearchFriend_Ret.AvatarColorInfo vInfo = new GC_SearchFriend_Ret.AvatarColorInfo();
                vInfo.ModelId = tab_PlayerSkinBase.ModelID;
                for (int i = 0; i < vAvatarUnit.AvatarPartUnit.Count; i++)
                {
                    GC_SearchFriend_Ret.SMDAvatarPartUnit vSMDAvatarPartUnit = vAvatarUnit.AvatarPartUnit[i];
                    GC_SearchFriend_Ret.AvatarPart vPart = new GC_SearchFriend_Ret.AvatarPart();
                    vPart.PartId = vSMDAvatarPartUnit.PartId;
                    // A part takes the color of its selected slot only when a slot is selected and
                    // that slot's ColorId isn't -1. Otherwise the color is 0, which
                    // SetMaterialColor treats as no change.
                    if (vSMDAvatarPartUnit.SelectIndex != -1
                        && vSMDAvatarPartUnit.Colors[vSMDAvatarPartUnit.SelectIndex].ColorId != -1)
                    {
                        vPart.Color = vSMDAvatarPartUnit.Colors[vSMDAvatarPartUnit.SelectIndex].Color;
                    }
                    else
                    {
                        vPart.Color = 0;
                    }
                    vInfo.Part.Add(vPart);
                }
                return vInfo;
            }
        }
        return null;
    }
}

using System.Collections.Generic;
using UnityEngine;
using Shark;

/// <summary>
/// What the server said about the main player on entering a scene (the enter-scene message) and
/// when creating it there (the create-player message); the main player is made from it once the
/// scene is loaded.
/// </summary>
public class PlayerEnterSceneCache
{
    //进入场景消息
    public Vector3 EnterScenePos = Vector3.zero;
    public int EnterSceneServerID = -1;
    public int EnterSceneSceneID = -1;
    public int PkModelId = -1;
    public bool IsFlying = false;

    //创建主角消息
    public int EnterSceneRoleBaseID = -1;
    public int EnterSceneCharModelID = -1;
    public int WeaponModelID = -1;
    public long Guid = -1;
    public int Level = 0;
    public float FaceDir = 0;
    public int ChangeJobLevel = 0;
    public int ActiveBloodAwakeId = -1;
    public int ShowStarSoul = -1;
    public int StarSoulStepLevel = 0;
    public int ShouHuId = -1;
    public int XingHunId = -1;
    public int MainBindParent = -1;
    public EObjBindType MainBindType = EObjBindType.EOBT_None;
    public List<int> MainBindChildren = new List<int>();
    public List<GC_DispatchEventList.GC_SearchFriend_Ret.AvatarColorInfo> AvatarColorList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.AvatarColorInfo>();
}

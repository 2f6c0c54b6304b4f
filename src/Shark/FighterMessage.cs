/*
 * Defines the protobuf-net contracts for object spawn and removal, ground and flight movement, and
 * skill-use messages. Classes prefixed CG_ and GC_ travel in opposite directions, as the divider
 * comments mark. Each class pairs a Message id with ProtoContract, and every wire field carries a
 * ProtoMember tag. The tag number, not the C# name, maps a field on the wire, so a rename is
 * harmless but a renumbering breaks agreement with the peer. Beside each scalar field sits a
 * read-only XSpecified property, the protobuf-net pattern that decides whether the member is
 * written. The classes hold data only; nothing here sends, receives or validates them.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoBuf;

namespace Shark
{
    /// <summary>
    /// Describes one spawned object in full: ids, position, stats, ownership, binding, skill and
    /// world-boss data. Tag 9 is not used in this contract, so the tags jump from 8 to 10. Tags
    /// must stay unique because protobuf-net matches fields by tag alone.
    /// </summary>
    [Message((ushort)18)]
    [ProtoContract]
    public class GC_CREATE_NPC
    {
        [ProtoMember(1, IsRequired = true)]
        public int serverId;

        [ProtoMember(2, IsRequired = true)]
        public int sceneInst;

        [ProtoMember(3, IsRequired = true)]
        public int sceneClass;

        [ProtoMember(4, IsRequired = true)]
        public int dataId;

        [ProtoMember(5, IsRequired = true)]
        public float posX;

        [ProtoMember(6, IsRequired = true)]
        public float posZ;

        [ProtoMember(7, IsRequired = true)]
        public int curforce;

        [ProtoMember(8, IsRequired = true)]
        public string name;

        [ProtoMember(10, IsRequired = true)]
        public float facedir;

        [ProtoMember(11, IsRequired = true)]
        public float movespeed;

        [ProtoMember(12, IsRequired = false)]
        public int ModelVisualID;

        [ProtoMember(13, IsRequired = false)]
        public int WeaponModelID;

        [ProtoMember(14, IsRequired = false)]
        public int Profession;

        [ProtoMember(15, IsRequired = false)]
        public int stealthLeve;

        [ProtoMember(16, IsRequired = true)]
        public int bindparent;

        /// <summary>
        /// Starts as an empty list, so it is never null after construction. It has no Specified
        /// property, and an empty repeated field puts nothing on the wire. On decode, protobuf-net
        /// adds items into this existing list.
        /// </summary>
        [ProtoMember(17)]
        public List<int> bindchildren = new List<int> { };

        [ProtoMember(18, IsRequired = false)]
        public int CombatState;

        [ProtoMember(19, IsRequired = false)]
        public bool isDie;

        [ProtoMember(20, IsRequired = false)]
        public long BornEndTime;

        /// <summary>
        /// The vertical coordinate uses tag 21, far from posX and posZ at tags 5 and 6. A peer
        /// decodes it by that tag, so its place among the fields here does not matter.
        /// </summary>
        [ProtoMember(21, IsRequired = true)]
        public float posY;

        [ProtoMember(22, IsRequired = false)]
        public float MoveTargetPosX { get { return _MoveTargetPosX ?? 0; } set { _MoveTargetPosX = value; } }
        /// <summary>
        /// The nullable backing store lets the message tell "never set" from "set to 0". On a fresh
        /// instance, MoveTargetPosX reads 0 and MoveTargetPosXSpecified reads false, so the field
        /// is left off the wire. After MoveTargetPosX = 0f, the getter still returns 0, but
        /// Specified becomes true and the value is sent.
        /// </summary>
        private float? _MoveTargetPosX;

        /// <summary>
        /// Uses the same nullable pattern as MoveTargetPosX, but the two are independent. If only X
        /// is set, only X is written, and when decoded into this class, Z then reads as 0.
        /// </summary>
        [ProtoMember(23, IsRequired = false)]
        public float MoveTargetPosZ { get { return _MoveTargetPosZ ?? 0; } set { _MoveTargetPosZ = value; } }
        private float? _MoveTargetPosZ;

        [ProtoMember(24, IsRequired = false)]
        public string OwnerName;

        [ProtoMember(25, IsRequired = false)]
        public long OwnerId;

        [ProtoMember(26, IsRequired = false)]
        public int OwnerTeamId;

        [ProtoMember(27, IsRequired = false)]
        public int SkillExId;

        [ProtoMember(28, IsRequired = false)]
        public int SkillTargetId;

        [ProtoMember(29)]
        public List<int> ImpactId = new List<int>();

        [ProtoMember(30, IsRequired = false)]
        public int StartAnimaId;

        [ProtoMember(31, IsRequired = true)]
        public int bindType;

        [ProtoMember(32, IsRequired = true)]
        public int Level;

        [ProtoMember(33, IsRequired = false)]
        public long LifeEndTime;

        [ProtoMember(34, IsRequired = true)]
        public long HpMax;

        [ProtoMember(35, IsRequired = true)]
        public long CurHp;

        [ProtoMember(36, IsRequired = true)]
        public int WorldBossAwardObjId;

        [ProtoMember(37, IsRequired = false)]
        public int ParentRolebaseId;

        /// <summary>
        /// An optional nested message whose KingDataSpecified is true only when it is non-null, so
        /// leaving it null keeps it off the wire.
        /// </summary>
        [ProtoMember(38, IsRequired = false)]
        public GC_DispatchEventList.GC_SearchFriend_Ret.SMDKingAvatarData KingData;

        /// <summary>
        /// Like the other lists, it starts empty and has no Specified property, so only its element
        /// count decides what is sent.
        /// </summary>
        [ProtoMember(39)]
        public List<GC_DispatchEventList.GC_SearchFriend_Ret.WorldBossDamageUnit> DamageList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.WorldBossDamageUnit>();

        /// <summary>
        /// A constant-true Specified property means its field is always written, even when it holds
        /// its type's default (0, 0f, false). Only the null-checking ones in this class can drop a
        /// field.
        /// </summary>
        public bool serverIdSpecified { get { return true; } }

        public bool sceneInstSpecified { get { return true; } }

        public bool sceneClassSpecified { get { return true; } }

        public bool dataIdSpecified { get { return true; } }

        public bool posXSpecified { get { return true; } }

        public bool posZSpecified { get { return true; } }

        public bool curforceSpecified { get { return true; } }

        /// <summary>
        /// Written only when name is non-null. An empty string is non-null and still goes out.
        /// </summary>
        public bool nameSpecified { get { return name != null; } }

        public bool facedirSpecified { get { return true; } }

        public bool movespeedSpecified { get { return true; } }

        public bool ModelVisualIDSpecified { get { return true; } }

        public bool WeaponModelIDSpecified { get { return true; } }

        public bool ProfessionSpecified { get { return true; } }

        public bool stealthLeveSpecified { get { return true; } }

        public bool bindparentSpecified { get { return true; } }

        public bool CombatStateSpecified { get { return true; } }

        public bool isDieSpecified { get { return true; } }

        public bool BornEndTimeSpecified { get { return true; } }

        public bool posYSpecified { get { return true; } }

        /// <summary>
        /// Reads the nullable backing field rather than the property, because the property never
        /// returns null.
        /// </summary>
        public bool MoveTargetPosXSpecified { get { return _MoveTargetPosX != null; } }

        public bool MoveTargetPosZSpecified { get { return _MoveTargetPosZ != null; } }

        /// <summary>
        /// Like name, OwnerName is skipped when null, while the numeric owner fields next to it are
        /// always sent.
        /// </summary>
        public bool OwnerNameSpecified { get { return OwnerName != null; } }

        public bool OwnerIdSpecified { get { return true; } }

        public bool OwnerTeamIdSpecified { get { return true; } }

        public bool SkillExIdSpecified { get { return true; } }

        public bool SkillTargetIdSpecified { get { return true; } }

        public bool StartAnimaIdSpecified { get { return true; } }

        public bool bindTypeSpecified { get { return true; } }

        public bool LevelSpecified { get { return true; } }

        public bool LifeEndTimeSpecified { get { return true; } }

        public bool HpMaxSpecified { get { return true; } }

        public bool CurHpSpecified { get { return true; } }

        public bool WorldBossAwardObjIdSpecified { get { return true; } }

        public bool ParentRolebaseIdSpecified { get { return true; } }

        public bool KingDataSpecified { get { return KingData != null; } }

    }


    [Message((ushort)19)]
    [ProtoContract]
    public class GC_DELETE_OBJ
    {
        /// <summary>
        /// Carries a single always-written int, serverId, under the same tag and name as in
        /// GC_CREATE_NPC.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public int serverId;

        public bool serverIdSpecified { get { return true; } }

    }
    //-------------------------C-2-S------------------------
    [Message((ushort)20)]
    [ProtoContract]
    public class CG_SYNC_POS
    {
        [ProtoMember(1, IsRequired = true)]
        public float posX;

        [ProtoMember(2, IsRequired = true)]
        public float posZ;

        /// <summary>
        /// Sent as an int rather than a bool, and this class puts no limit on its values.
        /// </summary>
        [ProtoMember(3, IsRequired = true)]
        public int ismoviong;

        public bool posXSpecified { get { return true; } }

        public bool posZSpecified { get { return true; } }

        public bool ismoviongSpecified { get { return true; } }

    }


    //-------------------------S-2-C------------------------
    [Message((ushort)21)]
    [ProtoContract]
    public class GC_SYNC_POS
    {
        /// <summary>
        /// Carries the same X/Z pair as CG_SYNC_POS, with serverId added at tag 1. That moves posX
        /// and posZ to tags 2 and 3, and this message has no moving flag.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public int serverId;

        [ProtoMember(2, IsRequired = true)]
        public float posX;

        [ProtoMember(3, IsRequired = true)]
        public float posZ;

        public bool serverIdSpecified { get { return true; } }

        public bool posXSpecified { get { return true; } }

        public bool posZSpecified { get { return true; } }

    }

    //-------------------------C-2-S------------------------
    [Message((ushort)22)]
    [ProtoContract]
    public class CG_MOVE
    {
        /// <summary>
        /// posx and posz are parallel lists, with entry i of each forming one point. poscount is a
        /// separate required int that nothing in this class ties to the list lengths, so the sender
        /// sets all three together. For example, two waypoints mean poscount 2 and two entries in
        /// each list.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public int poscount;

        [ProtoMember(2)]
        public List<float> posx = new List<float>();

        [ProtoMember(3)]
        public List<float> posz = new List<float>();

        [ProtoMember(4, IsRequired = true)]
        public int SceneId;

        [ProtoMember(5, IsRequired = true)]
        public int SceneInstId;

        [ProtoMember(6, IsRequired = true)]
        public float stoprange;

        public bool poscountSpecified { get { return true; } }

        public bool SceneIdSpecified { get { return true; } }

        public bool SceneInstIdSpecified { get { return true; } }

        public bool stoprangeSpecified { get { return true; } }

    }

    //-------------------------C-2-S------------------------
    [Message((ushort)23)]
    [ProtoContract]
    public class CG_StopMove
    {
        /// <summary>
        /// Only the stop position is sent; unlike GC_STOP, this message has no facing value.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public float posx;

        [ProtoMember(2, IsRequired = true)]
        public float posz;

        public bool posxSpecified { get { return true; } }

        public bool poszSpecified { get { return true; } }

    }



    //-------------------------S-2-C------------------------
    [Message((ushort)24)]
    [ProtoContract]
    public class GC_MOVE
    {
        /// <summary>
        /// Unlike CG_MOVE, this carries a single target point rather than lists, plus a second X/Z
        /// pair, curx/curz, at tags 4 and 5.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public int serverid;

        [ProtoMember(2, IsRequired = true)]
        public float posx;

        [ProtoMember(3, IsRequired = true)]
        public float posz;

        [ProtoMember(4, IsRequired = true)]
        public float curx;

        [ProtoMember(5, IsRequired = true)]
        public float curz;

        [ProtoMember(6, IsRequired = true)]
        public float stoprange;

        public bool serveridSpecified { get { return true; } }

        public bool posxSpecified { get { return true; } }

        public bool poszSpecified { get { return true; } }

        public bool curxSpecified { get { return true; } }

        public bool curzSpecified { get { return true; } }

        public bool stoprangeSpecified { get { return true; } }

    }

    [Message((ushort)25)]
    [ProtoContract]
    public class GC_TELEMOVE
    {
        /// <summary>
        /// Identifies the object by objId rather than serverid. Tags 5 to 7 are optional in the
        /// contract, but their Specified properties return true, so animaId, angle and resetCamera
        /// are written even when they are 0 or false.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public int objId;

        [ProtoMember(2, IsRequired = true)]
        public float targetPosX;

        [ProtoMember(3, IsRequired = true)]
        public float targetPosZ;

        /// <summary>
        /// A plain int, not a bool; this class does not restrict it to 0 and 1.
        /// </summary>
        [ProtoMember(4, IsRequired = true)]
        public int needChangeFaceto;

        [ProtoMember(5, IsRequired = false)]
        public int animaId;

        [ProtoMember(6, IsRequired = false)]
        public float angle;

        [ProtoMember(7, IsRequired = false)]
        public bool resetCamera;

        public bool objIdSpecified { get { return true; } }

        public bool targetPosXSpecified { get { return true; } }

        public bool targetPosZSpecified { get { return true; } }

        public bool needChangeFacetoSpecified { get { return true; } }

        public bool animaIdSpecified { get { return true; } }

        public bool angleSpecified { get { return true; } }

        public bool resetCameraSpecified { get { return true; } }

    }

    //----------场景飞行-----------------
    [Message((ushort)26)]
    [ProtoContract]
    public class  CG_FLYSTATE
    {
        /// <summary>
        /// Both position (tags 2 to 4) and facing (tags 5 to 7) are ordered X, Z, Y. A peer must
        /// decode them by these tags, not by the usual X, Y, Z order.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public bool isFly;

        [ProtoMember(2, IsRequired = true)]
        public float posX;

        [ProtoMember(3, IsRequired = true)]
        public float posZ;

        [ProtoMember(4, IsRequired = true)]
        public float posY;

        [ProtoMember(5, IsRequired = true)]
        public float faceX;

        [ProtoMember(6, IsRequired = true)]
        public float faceZ;

        [ProtoMember(7, IsRequired = true)]
        public float faceY;

        /// <summary>
        /// Only this direction carries targetY; GC_FLYSTATE ends at faceY.
        /// </summary>
        [ProtoMember(8, IsRequired = true)]
        public float targetY;

        public bool isFlySpecified { get { return true; } }

        public bool posXSpecified { get { return true; } }

        public bool posZSpecified { get { return true; } }

        public bool posYSpecified { get { return true; } }

        public bool faceXSpecified { get { return true; } }

        public bool faceZSpecified { get { return true; } }

        public bool faceYSpecified { get { return true; } }

        public bool targetYSpecified { get { return true; } }

    }

    [Message((ushort)27)]
    [ProtoContract]
    public class CG_FLYMOVE
    {
        /// <summary>
        /// Required tags 1 to 10 give position, vertical direction, speed, animation, facing flag
        /// and a long serverTime. The horizontal direction and target point (tags 11 to 16) are
        /// optional in the contract, yet they are always written because their Specified properties
        /// return true.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public float posX;

        [ProtoMember(2, IsRequired = true)]
        public float posZ;

        [ProtoMember(3, IsRequired = true)]
        public float posY;

        [ProtoMember(4, IsRequired = true)]
        public float vertDirX;

        [ProtoMember(5, IsRequired = true)]
        public float vertDirY;

        [ProtoMember(6, IsRequired = true)]
        public float vertDirZ;

        [ProtoMember(7, IsRequired = true)]
        public float speed;

        [ProtoMember(8, IsRequired = true)]
        public int animId;

        [ProtoMember(9, IsRequired = true)]
        public bool isFaceTo;

        [ProtoMember(10, IsRequired = true)]
        public long serverTime;

        [ProtoMember(11, IsRequired = false)]
        public float horDirX;

        [ProtoMember(12, IsRequired = false)]
        public float horDirY;

        [ProtoMember(13, IsRequired = false)]
        public float horDirZ;

        /// <summary>
        /// The target point exists only in this message; GC_FLYMOVE has no target fields.
        /// </summary>
        [ProtoMember(14, IsRequired = false)]
        public float targetX;

        [ProtoMember(15, IsRequired = false)]
        public float targetY;

        [ProtoMember(16, IsRequired = false)]
        public float targetZ;

        public bool posXSpecified { get { return true; } }

        public bool posZSpecified { get { return true; } }

        public bool posYSpecified { get { return true; } }

        public bool vertDirXSpecified { get { return true; } }

        public bool vertDirYSpecified { get { return true; } }

        public bool vertDirZSpecified { get { return true; } }

        public bool speedSpecified { get { return true; } }

        public bool animIdSpecified { get { return true; } }

        public bool isFaceToSpecified { get { return true; } }

        public bool serverTimeSpecified { get { return true; } }

        public bool horDirXSpecified { get { return true; } }

        public bool horDirYSpecified { get { return true; } }

        public bool horDirZSpecified { get { return true; } }

        public bool targetXSpecified { get { return true; } }

        public bool targetYSpecified { get { return true; } }

        public bool targetZSpecified { get { return true; } }

    }

    /// <summary>
    /// 需要： 位置，朝向
    /// </summary>
    [Message((ushort)28)]
    [ProtoContract]
    public class CG_FLYSTOPMOVE
    {
        /// <summary>
        /// Uses the same X, Z, Y ordering as CG_FLYSTATE, with position at tags 1 to 3 and facing
        /// at tags 4 to 6.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public float posX;

        [ProtoMember(2, IsRequired = true)]
        public float posZ;

        [ProtoMember(3, IsRequired = true)]
        public float posY;

        [ProtoMember(4, IsRequired = true)]
        public float faceX;

        [ProtoMember(5, IsRequired = true)]
        public float faceZ;

        [ProtoMember(6, IsRequired = true)]
        public float faceY;

        public bool posXSpecified { get { return true; } }

        public bool posZSpecified { get { return true; } }

        public bool posYSpecified { get { return true; } }

        public bool faceXSpecified { get { return true; } }

        public bool faceZSpecified { get { return true; } }

        public bool faceYSpecified { get { return true; } }

    }

    /// <summary>
    /// 飞行动画state
    /// </summary>
    [Message((ushort)29)]
    [ProtoContract]
    public class CG_FLYANIMSTATE
    {
        /// <summary>
        /// The only field, required and always written, so an animId of 0 is still sent.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public int animId;

        public bool animIdSpecified { get { return true; } }

    }

    [Message((ushort)30)]
    [ProtoContract]
    public class GC_FLYSTATE
    {
        /// <summary>
        /// Mirrors CG_FLYSTATE with serverid inserted at tag 1, which shifts every other field up
        /// by one. For example, isFly moves from tag 1 to tag 2 and posY from 4 to 5. This message
        /// has no targetY.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public int serverid;

        [ProtoMember(2, IsRequired = true)]
        public bool isFly;

        [ProtoMember(3, IsRequired = true)]
        public float posX;

        [ProtoMember(4, IsRequired = true)]
        public float posZ;

        [ProtoMember(5, IsRequired = true)]
        public float posY;

        [ProtoMember(6, IsRequired = true)]
        public float faceX;

        [ProtoMember(7, IsRequired = true)]
        public float faceZ;

        [ProtoMember(8, IsRequired = true)]
        public float faceY;

        public bool serveridSpecified { get { return true; } }

        public bool isFlySpecified { get { return true; } }

        public bool posXSpecified { get { return true; } }

        public bool posZSpecified { get { return true; } }

        public bool posYSpecified { get { return true; } }

        public bool faceXSpecified { get { return true; } }

        public bool faceZSpecified { get { return true; } }

        public bool faceYSpecified { get { return true; } }

    }

    [Message((ushort)31)]
    [ProtoContract]
    public class GC_FLYMOVE
    {
        /// <summary>
        /// Mirrors CG_FLYMOVE, shifted by one tag for serverid: posx goes from 1 to 2, serverTime
        /// from 10 to 11 and horDirZ from 13 to 14. The position names here are lower-case, but
        /// only the tags travel on the wire.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public int serverid;

        [ProtoMember(2, IsRequired = true)]
        public float posx;

        [ProtoMember(3, IsRequired = true)]
        public float posz;

        [ProtoMember(4, IsRequired = true)]
        public float posy;

        [ProtoMember(5, IsRequired = true)]
        public float vertDirX;

        [ProtoMember(6, IsRequired = true)]
        public float vertDirY;

        [ProtoMember(7, IsRequired = true)]
        public float vertDirZ;

        [ProtoMember(8, IsRequired = true)]
        public float speed;

        [ProtoMember(9, IsRequired = true)]
        public int animId;

        [ProtoMember(10, IsRequired = true)]
        public bool isFaceTo;

        [ProtoMember(11, IsRequired = true)]
        public long serverTime;

        [ProtoMember(12, IsRequired = false)]
        public float horDirX;

        [ProtoMember(13, IsRequired = false)]
        public float horDirY;

        [ProtoMember(14, IsRequired = false)]
        public float horDirZ;

        public bool serveridSpecified { get { return true; } }

        public bool posxSpecified { get { return true; } }

        public bool poszSpecified { get { return true; } }

        public bool posySpecified { get { return true; } }

        public bool vertDirXSpecified { get { return true; } }

        public bool vertDirYSpecified { get { return true; } }

        public bool vertDirZSpecified { get { return true; } }

        public bool speedSpecified { get { return true; } }

        public bool animIdSpecified { get { return true; } }

        public bool isFaceToSpecified { get { return true; } }

        public bool serverTimeSpecified { get { return true; } }

        public bool horDirXSpecified { get { return true; } }

        public bool horDirYSpecified { get { return true; } }

        public bool horDirZSpecified { get { return true; } }

    }

    [Message((ushort)32)]
    [ProtoContract]
    public class GC_FLYSTOPMOVE
    {
        /// <summary>
        /// Equals CG_FLYSTOPMOVE plus serverid at tag 1, with every other tag one higher.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public int serverid;

        [ProtoMember(2, IsRequired = true)]
        public float posX;

        [ProtoMember(3, IsRequired = true)]
        public float posZ;

        [ProtoMember(4, IsRequired = true)]
        public float posY;

        [ProtoMember(5, IsRequired = true)]
        public float faceX;

        [ProtoMember(6, IsRequired = true)]
        public float faceZ;

        [ProtoMember(7, IsRequired = true)]
        public float faceY;

        public bool serveridSpecified { get { return true; } }

        public bool posXSpecified { get { return true; } }

        public bool posZSpecified { get { return true; } }

        public bool posYSpecified { get { return true; } }

        public bool faceXSpecified { get { return true; } }

        public bool faceZSpecified { get { return true; } }

        public bool faceYSpecified { get { return true; } }

    }

    [Message((ushort)33)]
    [ProtoContract]
    public class GC_FLYANIMSTATE
    {
        /// <summary>
        /// CG_FLYANIMSTATE's animId moves to tag 2, behind serverid.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public int serverid;

        [ProtoMember(2, IsRequired = true)]
        public int animId;

        public bool serveridSpecified { get { return true; } }

        public bool animIdSpecified { get { return true; } }

    }

    [Message((ushort)34)]
    [ProtoContract]
    public class GC_STOP
    {
        /// <summary>
        /// A ground stop that uses a single float faceDir, unlike the three-component facing in the
        /// flight messages.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public int serverid;

        [ProtoMember(2, IsRequired = true)]
        public float posx;

        [ProtoMember(3, IsRequired = true)]
        public float posz;

        [ProtoMember(4, IsRequired = true)]
        public float faceDir;

        public bool serveridSpecified { get { return true; } }

        public bool posxSpecified { get { return true; } }

        public bool poszSpecified { get { return true; } }

        public bool faceDirSpecified { get { return true; } }

    }

    [Message((ushort)35)]
    [ProtoContract]
    public class CG_SKILL_USE
    {
        /// <summary>
        /// Both ids are required and always written, so a targetId of 0 is still sent.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public int skillId;

        [ProtoMember(2, IsRequired = true)]
        public int targetId;

        public bool skillIdSpecified { get { return true; } }

        public bool targetIdSpecified { get { return true; } }

    }

    [Message((ushort)36)]
    [ProtoContract]
    public class GC_CDTIME_UPDATE
    {
        [ProtoMember(1, IsRequired = true)]
        public int CDTimeId;

        [ProtoMember(2, IsRequired = true)]
        public int CDTime;

        public bool CDTimeIdSpecified { get { return true; } }

        public bool CDTimeSpecified { get { return true; } }

    }

    [Message((ushort)37)]
    [ProtoContract]
    public class GC_RET_USE_SKILL
    {
        [ProtoMember(1, IsRequired = true)]
        public int skillId;

        [ProtoMember(2, IsRequired = true)]
        public int senderId;

        [ProtoMember(3, IsRequired = true)]
        public int TargetId;

        /// <summary>
        /// Optional in the contract but always written, so a default of 0 goes out. skillname is
        /// the only member here that can be left off, when it is null.
        /// </summary>
        [ProtoMember(4, IsRequired = false)]
        public int skillfailType;

        [ProtoMember(5, IsRequired = false)]
        public string skillname;

        public bool skillIdSpecified { get { return true; } }

        public bool senderIdSpecified { get { return true; } }

        public bool TargetIdSpecified { get { return true; } }

        public bool skillfailTypeSpecified { get { return true; } }

        public bool skillnameSpecified { get { return skillname != null; } }

    }
}

/*
 * Defines protobuf-net contracts, all nested in GC_DispatchEventList.GC_SearchFriend_Ret, for
 * boss, treasure, rune, JuHun, artifact, suit, VIP, king, talent, rank, recharge and ShenShou
 * records. Each class carries a ushort Message id and numbered ProtoMember tags. Container classes
 * point to unit classes through lists or single references, so one decode fills a whole tree:
 * SMDBossData reaches SMDBossKillInfo, SMDBossAttention and SMDBossAttentionUser, and
 * SMDShenShouData reaches SMDShenShouUnit and SMDShenShouItem. On write, protobuf-net asks each
 * XSpecified getter whether to emit a member. Value-type getters always answer true, while
 * reference-type getters answer true only when the value is non-null. The classes share no state
 * and need no call order, because each is a plain holder created through a parameterless
 * constructor.
 */
namespace Shark
{
    public partial class GC_DispatchEventList
    {
        //好友查询
        public partial class GC_SearchFriend_Ret
        {
            public partial class SMDYunGouPlayerData
            {
                /// <summary>
                /// The explicit empty constructor is the one protobuf-net calls. The field
                /// initializers run inside it, so the three lists already exist before any decoded
                /// items are added to them.
                /// </summary>
                public SMDYunGouPlayerData() { }
                /// <summary>
                /// protobuf-net reads a member's Specified property to decide whether to write it.
                /// Each getter here always returns true, so its member is written even when it
                /// holds zero. The value read into obj does not affect the result.
                /// </summary>
                public bool IsGetSpecified
                {
                    get
                    {
                        var obj = IsGet;
                        return true;
                    }
                }
                /// <summary>
                /// MenPaiSpecified returns true whatever MenPai holds, so a zero MenPai is written
                /// rather than dropped.
                /// </summary>
                public bool MenPaiSpecified
                {
                    get
                    {
                        var obj = MenPai;
                        return true;
                    }
                }
                public bool BigGiftItemIdSpecified
                {
                    get
                    {
                        var obj = BigGiftItemId;
                        return true;
                    }
                }
                /// <summary>
                /// Tags 3, 4 and 5 are the wire numbers. The field names can change freely, but
                /// renumbering a tag breaks decoding against data written with the old number.
                /// </summary>
                [ProtoBuf.ProtoMember(3)]
                public System.Collections.Generic.List<int> BuyIndex = new System.Collections.Generic.List<int>();
                /// <summary>
                /// CurItemId and CurItemCount are separate repeated fields. Nothing here ties their
                /// lengths together, so code that pairs them by index has to check both counts.
                /// </summary>
                [ProtoBuf.ProtoMember(4)]
                public System.Collections.Generic.List<int> CurItemId = new System.Collections.Generic.List<int>();
                /// <summary>
                /// protobuf-net writes an int list unpacked unless IsPacked is set, so each entry
                /// gets its own key. For tag 5 that key is (5&lt;&lt;3)|0 = 40, which is 0x28, so
                /// counts [2, 1] go out as 28 02 28 01.
                /// </summary>
                [ProtoBuf.ProtoMember(5)]
                public System.Collections.Generic.List<int> CurItemCount = new System.Collections.Generic.List<int>();
            }
            
            /// <summary>
            /// The ushort cast limits the message id to 0..65535. The ids in this file run from
            /// 1278 to 1307 with one per class, so each value must stay unique.
            /// </summary>
            [Message((ushort)1278)]
            [ProtoBuf.ProtoContract]
            public class SMDClearPushData
            {
                /// <summary>
                /// Each contract class below keeps a public parameterless constructor. Removing it,
                /// or adding a constructor that takes arguments, would leave protobuf-net without a
                /// plain way to create the instance.
                /// </summary>
                public SMDClearPushData() { }
                /// <summary>
                /// IsRequired marks the member as always present on the wire. A long default of
                /// zero is still sent, because UserGuidSpecified always returns true.
                /// </summary>
                [ProtoBuf.ProtoMember(1, IsRequired = true)]
                public long UserGuid = default(long);
                /// <summary>
                /// With UserGuid at 0, tag 1 goes out as the two bytes 08 00. A reader therefore
                /// sees the field as present and zero, not as absent.
                /// </summary>
                public bool UserGuidSpecified
                {
                    get
                    {
                        var obj = UserGuid;
                        return true;
                    }
                }
                /// <summary>
                /// ScheduleId uses tag 2 with the length-delimited wire type, so its key is 0x12.
                /// An empty string is written as 12 00, and a three-character ASCII string as 12 03
                /// followed by its three bytes.
                /// </summary>
                [ProtoBuf.ProtoMember(2, IsRequired = true)]
                public string ScheduleId = default(string);
                /// <summary>
                /// For reference types the Specified getter returns false when the value is null,
                /// so a null ScheduleId is left out of the output instead of being written as an
                /// empty string.
                /// </summary>
                public bool ScheduleIdSpecified
                {
                    get
                    {
                        var obj = ScheduleId;
                        // An empty string is non-null, so it is still written. Only null is
                        // skipped.
                        return obj!=null;
                    }
                }
            }
            
            /// <summary>
            /// The Message id belongs to the class, while the ProtoMember tags restart at 1 in
            /// every class. A tag only has to be unique within its own class, so the same tag 1
            /// here and in SMDBossAttention causes no clash.
            /// </summary>
            [Message((ushort)1279)]
            [ProtoBuf.ProtoContract]
            public class SMDBossData
            {
                public SMDBossData() { }
                /// <summary>
                /// BossId is a plain int varint. A negative value such as -1 is sign-extended to a
                /// ten-byte varint, so with its key it costs eleven bytes, while small positive ids
                /// cost two.
                /// </summary>
                [ProtoBuf.ProtoMember(1, IsRequired = true)]
                public int BossId = default(int);
                public bool BossIdSpecified
                {
                    get
                    {
                        var obj = BossId;
                        return true;
                    }
                }
                /// <summary>
                /// RespawnTime is a long, while SMDBossKillInfo.KillTime is an int. The two times
                /// are not interchangeable without a conversion.
                /// </summary>
                [ProtoBuf.ProtoMember(2, IsRequired = true)]
                public long RespawnTime = default(long);
                public bool RespawnTimeSpecified
                {
                    get
                    {
                        var obj = RespawnTime;
                        return true;
                    }
                }
                /// <summary>
                /// Data is an untyped int whose meaning nothing in this class states. It is always
                /// written, zero included.
                /// </summary>
                [ProtoBuf.ProtoMember(3, IsRequired = true)]
                public int Data = default(int);
                public bool DataSpecified
                {
                    get
                    {
                        var obj = Data;
                        return true;
                    }
                }
                /// <summary>
                /// Each kill record is written as its own length-delimited entry with key
                /// (4&lt;&lt;3)|2 = 34, which is 0x22. List order becomes wire order, so the
                /// decoded list keeps the order in which the records were added.
                /// </summary>
                [ProtoBuf.ProtoMember(4)]
                public System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDBossKillInfo> KillInfo = new System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDBossKillInfo>();
                /// <summary>
                /// Although AttentionInfo is marked IsRequired, AttentionInfoSpecified turns false
                /// while it is null, so a null value is left off the wire. Code reading a decoded
                /// SMDBossData should check AttentionInfo for null before it touches BossId or
                /// AttentionUser inside it.
                /// </summary>
                [ProtoBuf.ProtoMember(5, IsRequired = true)]
                public Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDBossAttention AttentionInfo = default(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDBossAttention);
                public bool AttentionInfoSpecified
                {
                    get
                    {
                        var obj = AttentionInfo;
                        return obj!=null;
                    }
                }
            }
            
            /// <summary>
            /// SMDBossAttention carries its own BossId next to the follower list. Nothing ties this
            /// BossId to the BossId of the SMDBossData that holds it, so the two can disagree.
            /// </summary>
            [Message((ushort)1280)]
            [ProtoBuf.ProtoContract]
            public class SMDBossAttention
            {
                public SMDBossAttention() { }
                [ProtoBuf.ProtoMember(1, IsRequired = true)]
                public int BossId = default(int);
                public bool BossIdSpecified
                {
                    get
                    {
                        var obj = BossId;
                        return true;
                    }
                }
                /// <summary>
                /// AttentionUser starts as an empty list and accepts repeated entries as they
                /// arrive. Two users with the same Guid are both kept.
                /// </summary>
                [ProtoBuf.ProtoMember(2)]
                public System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDBossAttentionUser> AttentionUser = new System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDBossAttentionUser>();
            }
            
            /// <summary>
            /// One follower is identified by a long Guid and named by UserName. Only UserName can
            /// be missing after a round trip, since it is skipped when null.
            /// </summary>
            [Message((ushort)1281)]
            [ProtoBuf.ProtoContract]
            public class SMDBossAttentionUser
            {
                public SMDBossAttentionUser() { }
                /// <summary>
                /// A long guid is a varint. Zero costs one payload byte, while a guid near
                /// long.MaxValue needs nine, so message size grows with the guid's magnitude.
                /// </summary>
                [ProtoBuf.ProtoMember(1, IsRequired = true)]
                public long Guid = default(long);
                public bool GuidSpecified
                {
                    get
                    {
                        var obj = Guid;
                        return true;
                    }
                }
                [ProtoBuf.ProtoMember(2, IsRequired = true)]
                public string UserName = default(string);
                public bool UserNameSpecified
                {
                    get
                    {
                        var obj = UserName;
                        return obj!=null;
                    }
                }
            }
            
            /// <summary>
            /// A kill record pairs an int time with a killer name. Neither member is checked
            /// against the other.
            /// </summary>
            [Message((ushort)1282)]
            [ProtoBuf.ProtoContract]
            public class SMDBossKillInfo
            {
                public SMDBossKillInfo() { }
                /// <summary>
                /// KillTime holds at most 2147483647. Casting a larger long into it in an unchecked
                /// context wraps to a negative number, which is then sent as a ten-byte varint.
                /// </summary>
                [ProtoBuf.ProtoMember(1, IsRequired = true)]
                public int KillTime = default(int);
                public bool KillTimeSpecified
                {
                    get
                    {
                        var obj = KillTime;
                        return true;
                    }
                }
                /// <summary>
                /// KillerName is skipped when null. A blank name is still sent as 12 00.
                /// </summary>
                [ProtoBuf.ProtoMember(2, IsRequired = true)]
                public string KillerName = default(string);
                public bool KillerNameSpecified
                {
                    get
                    {
                        var obj = KillerName;
                        return obj!=null;
                    }
                }
            }
            
            /// <summary>
            /// SMDTreasureRecord mixes scalar members with two repeated ones. Tags 2 and 4
            /// interleave with tags 1 and 3, so every member keeps a fixed number however the
            /// fields are reordered in the source.
            /// </summary>
            [Message((ushort)1283)]
            [ProtoBuf.ProtoContract]
            public class SMDTreasureRecord
            {
                public SMDTreasureRecord() { }
                /// <summary>
                /// RecordTpye is spelled this way in the source. Only tag 1 reaches the wire, so
                /// renaming the field leaves encoded data unchanged.
                /// </summary>
                [ProtoBuf.ProtoMember(1, IsRequired = true)]
                public int RecordTpye = default(int);
                public bool RecordTpyeSpecified
                {
                    get
                    {
                        var obj = RecordTpye;
                        return true;
                    }
                }
                /// <summary>
                /// ItemId and EquipItem are independent repeated fields. Either one can be empty
                /// when the other is not.
                /// </summary>
                [ProtoBuf.ProtoMember(2)]
                public System.Collections.Generic.List<int> ItemId = new System.Collections.Generic.List<int>();
                /// <summary>
                /// OptTime is a long and is always written. A zero time is sent explicitly as tag
                /// 3, key 0x18, followed by 00.
                /// </summary>
                [ProtoBuf.ProtoMember(3, IsRequired = true)]
                public long OptTime = default(long);
                public bool OptTimeSpecified
                {
                    get
                    {
                        var obj = OptTime;
                        return true;
                    }
                }
                /// <summary>
                /// Each SMDEquipItem goes out as a nested message under key 0x22. The list is never
                /// null on a fresh instance, so it can be enumerated without a check.
                /// </summary>
                [ProtoBuf.ProtoMember(4)]
                public System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem> EquipItem = new System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem>();
            }
            
            /// <summary>
            /// SMDTreasureWarehouse holds two optional references. Nothing makes them exclusive, so
            /// a decoded instance can carry a ComItem, an EquipItem, both or neither, and readers
            /// must test each one.
            /// </summary>
            [Message((ushort)1284)]
            [ProtoBuf.ProtoContract]
            public class SMDTreasureWarehouse
            {
                public SMDTreasureWarehouse() { }
                /// <summary>
                /// With IsRequired false and a null check in ComItemSpecified, a missing ComItem
                /// costs no bytes. A present one is wrapped under key 0x0A.
                /// </summary>
                [ProtoBuf.ProtoMember(1, IsRequired = false)]
                public Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDComItem ComItem = default(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDComItem);
                public bool ComItemSpecified
                {
                    get
                    {
                        var obj = ComItem;
                        return obj!=null;
                    }
                }
                /// <summary>
                /// EquipItem follows the same null rule under tag 2, with key 0x12.
                /// </summary>
                [ProtoBuf.ProtoMember(2, IsRequired = false)]
                public Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem EquipItem = default(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem);
                public bool EquipItemSpecified
                {
                    get
                    {
                        var obj = EquipItem;
                        return obj!=null;
                    }
                }
            }
            
            /// <summary>
            /// EquipedRuneList and RuneBagList hold the same SMDRuneDataUnit type. Only tags 1 and
            /// 2 decide which list a decoded unit lands in, so swapping the tags would move
            /// equipped runes into the bag list when old data is read.
            /// </summary>
            [Message((ushort)1285)]
            [ProtoBuf.ProtoContract]
            public class SMDRuneData
            {
                public SMDRuneData() { }
                [ProtoBuf.ProtoMember(1)]
                public System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDRuneDataUnit> EquipedRuneList = new System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDRuneDataUnit>();
                [ProtoBuf.ProtoMember(2)]
                public System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDRuneDataUnit> RuneBagList = new System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDRuneDataUnit>();
                /// <summary>
                /// RuneExp and RuneSpar are ints that are always written. Their zero values appear
                /// on the wire as 18 00 and 20 00.
                /// </summary>
                [ProtoBuf.ProtoMember(3, IsRequired = true)]
                public int RuneExp = default(int);
                public bool RuneExpSpecified
                {
                    get
                    {
                        var obj = RuneExp;
                        return true;
                    }
                }
                [ProtoBuf.ProtoMember(4, IsRequired = true)]
                public int RuneSpar = default(int);
                public bool RuneSparSpecified
                {
                    get
                    {
                        var obj = RuneSpar;
                        return true;
                    }
                }
                /// <summary>
                /// RuneGuid is a single long kept apart from the per-unit Guid values in the lists.
                /// </summary>
                [ProtoBuf.ProtoMember(5, IsRequired = true)]
                public long RuneGuid = default(long);
                /// <summary>
                /// RuneGuidSpecified always returns true, so RuneGuid is sent even when it is zero.
                /// </summary>
                public bool RuneGuidSpecified
                {
                    get
                    {
                        var obj = RuneGuid;
                        return true;
                    }
                }
            }
            
            /// <summary>
            /// SMDRuneDataUnit has the same tags and field types as SMDJuHunDataUnit: a long Guid
            /// at 1, an int Id at 2 and an int Level at 3. Their bytes are therefore identical, yet
            /// the C# types are distinct and cannot be assigned to each other.
            /// </summary>
            [Message((ushort)1286)]
            [ProtoBuf.ProtoContract]
            public class SMDRuneDataUnit
            {
                public SMDRuneDataUnit() { }
                /// <summary>
                /// Guid gives each rune unit its own identity. A unit in the bag and a unit in the
                /// equipped list may still share an Id with different Guids.
                /// </summary>
                [ProtoBuf.ProtoMember(1, IsRequired = true)]
                public long Guid = default(long);
                public bool GuidSpecified
                {
                    get
                    {
                        var obj = Guid;
                        return true;
                    }
                }
                [ProtoBuf.ProtoMember(2, IsRequired = true)]
                public int Id = default(int);
                public bool IdSpecified
                {
                    get
                    {
                        var obj = Id;
                        return true;
                    }
                }
                [ProtoBuf.ProtoMember(3, IsRequired = true)]
                public int Level = default(int);
                public bool LevelSpecified
                {
                    get
                    {
                        var obj = Level;
                        return true;
                    }
                }
            }
            
            /// <summary>
            /// SMDJuHunData mixes two lists with one nested reference. The order of tags 1, 2 and 3
            /// only fixes wire numbers, not which member must be filled first.
            /// </summary>
            [Message((ushort)1287)]
            [ProtoBuf.ProtoContract]
            public class SMDJuHunData
            {
                public SMDJuHunData() { }
                /// <summary>
                /// EquipList and JuHunBagList both hold SMDJuHunDataUnit, so tags 1 and 3 are the
                /// only thing that separates equipped units from bagged ones on decode.
                /// </summary>
                [ProtoBuf.ProtoMember(1)]
                public System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit> EquipList = new System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit>();
                /// <summary>
                /// EquipCore is a single nested unit that may be null. It is skipped on write when
                /// it is null, unlike the always-empty-not-null lists on either side of it.
                /// </summary>
                [ProtoBuf.ProtoMember(2, IsRequired = true)]
                public Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit EquipCore = default(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit);
                public bool EquipCoreSpecified
                {
                    get
                    {
                        var obj = EquipCore;
                        return obj!=null;
                    }
                }
                /// <summary>
                /// JuHunBagList sits at tag 3, between the EquipCore reference at 2 and the
                /// counters at 4 to 7. Inserting a new member needs a fresh, unused tag rather than
                /// a renumbering.
                /// </summary>
                [ProtoBuf.ProtoMember(3)]
                public System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit> JuHunBagList = new System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit>();
                /// <summary>
                /// The three int counters and the JuHunGuid long are always written, including zero
                /// values.
                /// </summary>
                [ProtoBuf.ProtoMember(4, IsRequired = true)]
                public int JuHunExp = default(int);
                public bool JuHunExpSpecified
                {
                    get
                    {
                        var obj = JuHunExp;
                        return true;
                    }
                }
                /// <summary>
                /// JuHunStone and JuHunSpar are independent ints. Nothing here converts one into
                /// the other or limits either one.
                /// </summary>
                [ProtoBuf.ProtoMember(5, IsRequired = true)]
                public int JuHunStone = default(int);
                public bool JuHunStoneSpecified
                {
                    get
                    {
                        var obj = JuHunStone;
                        return true;
                    }
                }
                [ProtoBuf.ProtoMember(6, IsRequired = true)]
                public int JuHunSpar = default(int);
                public bool JuHunSparSpecified
                {
                    get
                    {
                        var obj = JuHunSpar;
                        return true;
                    }
                }
                [ProtoBuf.ProtoMember(7, IsRequired = true)]
                public long JuHunGuid = default(long);
                public bool JuHunGuidSpecified
                {
                    get
                    {
                        var obj = JuHunGuid;
                        return true;
                    }
                }
            }
            
            /// <summary>
            /// SMDJuHunDataUnit appears both as the single EquipCore and as list entries, so
            /// changing its members changes all three places at once.
            /// </summary>
            [Message((ushort)1288)]
            [ProtoBuf.ProtoContract]
            public class SMDJuHunDataUnit
            {
                public SMDJuHunDataUnit() { }
                [ProtoBuf.ProtoMember(1, IsRequired = true)]
                public long Guid = default(long);
                public bool GuidSpecified
                {
                    get
                    {
                        var obj = Guid;
                        return true;
                    }
                }
                [ProtoBuf.ProtoMember(2, IsRequired = true)]
                public int Id = default(int);
                public bool IdSpecified
                {
                    get
                    {
                        var obj = Id;
                        return true;
                    }
                }
                [ProtoBuf.ProtoMember(3, IsRequired = true)]
                public int Level = default(int);
                public bool LevelSpecified
                {
                    get
                    {
                        var obj = Level;
                        return true;
                    }
                }
            }
            
            /// <summary>
            /// SelectList is a plain int list. Nothing checks that its values match Id values in
            /// ArtifactList, so a select entry of 7 is kept even when no artifact has Id 7.
            /// </summary>
            [Message((ushort)1289)]
            [ProtoBuf.ProtoContract]
            public class SMDArtifactData
            {
                public SMDArtifactData() { }
                [ProtoBuf.ProtoMember(1)]
                public System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDArtifactUnit> ArtifactList = new System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDArtifactUnit>();
                [ProtoBuf.ProtoMember(2)]
                public System.Collections.Generic.List<int> SelectList = new System.Collections.Generic.List<int>();
            }
            
            /// <summary>
            /// SMDArtifactUnit describes one artifact. Its first two members are required, and the
            /// last three members are marked optional.
            /// </summary>
            [Message((ushort)1290)]
            [ProtoBuf.ProtoContract]
            public class SMDArtifactUnit
            {
                public SMDArtifactUnit() { }
                /// <summary>
                /// Id and Level are always written. An artifact with Id 3 and Level 0 goes out as
                /// 08 03 10 00.
                /// </summary>
                [ProtoBuf.ProtoMember(1, IsRequired = true)]
                public int Id = default(int);
                public bool IdSpecified
                {
                    get
                    {
                        var obj = Id;
                        return true;
                    }
                }
                [ProtoBuf.ProtoMember(2, IsRequired = true)]
                public int Level = default(int);
                public bool LevelSpecified
                {
                    get
                    {
                        var obj = Level;
                        return true;
                    }
                }
                /// <summary>
                /// Score, Rank and Exp are marked not required. Because their Specified getters
                /// return true, they are still written every time, including when they are zero.
                /// </summary>
                [ProtoBuf.ProtoMember(3, IsRequired = false)]
                public int Score = default(int);
                public bool ScoreSpecified
                {
                    get
                    {
                        var obj = Score;
                        return true;
                    }
                }
                [ProtoBuf.ProtoMember(4, IsRequired = false)]
                public int Rank = default(int);
                public bool RankSpecified
                {
                    get
                    {
                        var obj = Rank;
                        return true;
                    }
                }
                /// <summary>
                /// Exp is a long here, while the other counters in this class are int.
                /// </summary>
                [ProtoBuf.ProtoMember(5, IsRequired = false)]
                public long Exp = default(long);
                public bool ExpSpecified
                {
                    get
                    {
                        var obj = Exp;
                        return true;
                    }
                }
            }
            
            /// <summary>
            /// SMDSuitData only wraps a list. An empty instance encodes to zero bytes, because an
            /// empty list writes nothing.
            /// </summary>
            [Message((ushort)1291)]
            [ProtoBuf.ProtoContract]
            public class SMDSuitData
            {
                public SMDSuitData() { }
                [ProtoBuf.ProtoMember(1)]
                public System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDSuitStone> SuitStoneList = new System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDSuitStone>();
            }
            
            /// <summary>
            /// A suit stone is an ItemId and a Level. Two stones with the same ItemId are both kept
            /// in the list.
            /// </summary>
            [Message((ushort)1292)]
            [ProtoBuf.ProtoContract]
            public class SMDSuitStone
            {
                public SMDSuitStone() { }
                [ProtoBuf.ProtoMember(1, IsRequired = true)]
                public int ItemId = default(int);
                public bool ItemIdSpecified
                {
                    get
                    {
                        var obj = ItemId;
                        return true;
                    }
                }
                [ProtoBuf.ProtoMember(2, IsRequired = true)]
                public int Level = default(int);
                public bool LevelSpecified
                {
                    get
                    {
                        var obj = Level;
                        return true;
                    }
                }
            }
            
            /// <summary>
            /// SMDVIPInfo stores times at two widths: VIPTime is a long and VIPInvestStartTime an
            /// int. Mixing them in arithmetic needs an explicit conversion to keep the long range.
            /// </summary>
            [Message((ushort)1293)]
            [ProtoBuf.ProtoContract]
            public class SMDVIPInfo
            {
                public SMDVIPInfo() { }
                [ProtoBuf.ProtoMember(1, IsRequired = true)]
                public int VIPLvl = default(int);
                public bool VIPLvlSpecified
                {
                    get
                    {
                        var obj = VIPLvl;
                        return true;
                    }
                }
                [ProtoBuf.ProtoMember(2, IsRequired = true)]
                public int VIPExp = default(int);
                public bool VIPExpSpecified
                {
                    get
                    {
                        var obj = VIPExp;
                        return true;
                    }
                }
                /// <summary>
                /// VIPTime is always written, even when it is zero.
                /// </summary>
                [ProtoBuf.ProtoMember(3, IsRequired = true)]
                public long VIPTime = default(long);
                public bool VIPTimeSpecified
                {
                    get
                    {
                        var obj = VIPTime;
                        return true;
                    }
                }
                /// <summary>
                /// An int time such as VIPInvestStartTime cannot hold values above 2147483647.
                /// </summary>
                [ProtoBuf.ProtoMember(4, IsRequired = true)]
                public int VIPInvestStartTime = default(int);
                public bool VIPInvestStartTimeSpecified
                {
                    get
                    {
                        var obj = VIPInvestStartTime;
                        return true;
                    }
                }
                /// <summary>
                /// VIPInvestType is the only member in this class not marked required. Since its
                /// Specified getter returns true, it is written anyway.
                /// </summary>
                [ProtoBuf.ProtoMember(5, IsRequired = false)]
                public int VIPInvestType = default(int);
                public bool VIPInvestTypeSpecified
                {
                    get
                    {
                        var obj = VIPInvestType;
                        return true;
                    }
                }
                /// <summary>
                /// InvestTags is a plain int. Nothing in this class defines how its value is split
                /// up.
                /// </summary>
                [ProtoBuf.ProtoMember(6, IsRequired = true)]
                public int InvestTags = default(int);
                public bool InvestTagsSpecified
                {
                    get
                    {
                        var obj = InvestTags;
                        return true;
                    }
                }
                /// <summary>
                /// ResidueInvestDays is sent as received. Nothing here clamps it at zero, so a
                /// negative count would pass through as a ten-byte varint.
                /// </summary>
                [ProtoBuf.ProtoMember(7, IsRequired = true)]
                public int ResidueInvestDays = default(int);
                public bool ResidueInvestDaysSpecified
                {
                    get
                    {
                        var obj = ResidueInvestDays;
                        return true;
                    }
                }
                /// <summary>
                /// RefreshType is an int code that nothing in this class interprets.
                /// </summary>
                [ProtoBuf.ProtoMember(8, IsRequired = true)]
                public int RefreshType = default(int);
                public bool RefreshTypeSpecified
                {
                    get
                    {
                        var obj = RefreshType;
                        return true;
                    }
                }
            }
            
            /// <summary>
            /// SMDKingData groups avatar records and message records. Both lists start empty and
            /// fill independently on decode.
            /// </summary>
            [Message((ushort)1294)]
            [ProtoBuf.ProtoContract]
            public class SMDKingData
            {
                public SMDKingData() { }
                [ProtoBuf.ProtoMember(1)]
                public System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDKingAvatarData> KingAvatars = new System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDKingAvatarData>();
                [ProtoBuf.ProtoMember(2)]
                public System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDKingMsgData> Msgs = new System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDKingMsgData>();
            }
            
            /// <summary>
            /// SMDKingAvatarData has the highest tags in this document, 1 to 11. Tags up to 15 keep
            /// a one-byte key, so tag 11 with wire type 0 uses key 0x58.
            /// </summary>
            [Message((ushort)1295)]
            [ProtoBuf.ProtoContract]
            public class SMDKingAvatarData
            {
                public SMDKingAvatarData() { }
                [ProtoBuf.ProtoMember(1, IsRequired = true)]
                public long Guid = default(long);
                public bool GuidSpecified
                {
                    get
                    {
                        var obj = Guid;
                        return true;
                    }
                }
                /// <summary>
                /// Name, GuildName and GuildDesc are each skipped when null. An avatar with no
                /// guild can therefore decode with GuildId 0 and null guild strings.
                /// </summary>
                [ProtoBuf.ProtoMember(2, IsRequired = true)]
                public string Name = default(string);
                public bool NameSpecified
                {
                    get
                    {
                        var obj = Name;
                        return obj!=null;
                    }
                }
                [ProtoBuf.ProtoMember(3, IsRequired = true)]
                public long GuildId = default(long);
                public bool GuildIdSpecified
                {
                    get
                    {
                        var obj = GuildId;
                        return true;
                    }
                }
                [ProtoBuf.ProtoMember(4, IsRequired = true)]
                public string GuildName = default(string);
                public bool GuildNameSpecified
                {
                    get
                    {
                        var obj = GuildName;
                        return obj!=null;
                    }
                }
                [ProtoBuf.ProtoMember(5, IsRequired = true)]
                public string GuildDesc = default(string);
                public bool GuildDescSpecified
                {
                    get
                    {
                        var obj = GuildDesc;
                        return obj!=null;
                    }
                }
                /// <summary>
                /// WingId is always written. A zero WingId is sent explicitly as 30 00.
                /// </summary>
                [ProtoBuf.ProtoMember(6, IsRequired = true)]
                public int WingId = default(int);
                public bool WingIdSpecified
                {
                    get
                    {
                        var obj = WingId;
                        return true;
                    }
                }
                /// <summary>
                /// ClothAvatarUnit and WeaponAvatarUnit are nested messages that default to null.
                /// Each is omitted on write while null, so readers must test for null before using
                /// them.
                /// </summary>
                [ProtoBuf.ProtoMember(7, IsRequired = true)]
                public Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDAvatarUnit ClothAvatarUnit = default(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDAvatarUnit);
                public bool ClothAvatarUnitSpecified
                {
                    get
                    {
                        var obj = ClothAvatarUnit;
                        return obj!=null;
                    }
                }
                [ProtoBuf.ProtoMember(8, IsRequired = true)]
                public Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDAvatarUnit WeaponAvatarUnit = default(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDAvatarUnit);
                public bool WeaponAvatarUnitSpecified
                {
                    get
                    {
                        var obj = WeaponAvatarUnit;
                        return obj!=null;
                    }
                }
                /// <summary>
                /// MenPai here belongs to the avatar record and is separate from
                /// SMDYunGouPlayerData.MenPai, even though the names match.
                /// </summary>
                [ProtoBuf.ProtoMember(9, IsRequired = true)]
                public int MenPai = default(int);
                public bool MenPaiSpecified
                {
                    get
                    {
                        var obj = MenPai;
                        return true;
                    }
                }
                /// <summary>
                /// RealmLvl is an int that is always sent.
                /// </summary>
                [ProtoBuf.ProtoMember(10, IsRequired = true)]
                public int RealmLvl = default(int);
                public bool RealmLvlSpecified
                {
                    get
                    {
                        var obj = RealmLvl;
                        return true;
                    }
                }
                /// <summary>
                /// StartNum is spelled this way in the field name. Only tag 11 reaches the wire.
                /// </summary>
                [ProtoBuf.ProtoMember(11, IsRequired = true)]
                public int StartNum = default(int);
                public bool StartNumSpecified
                {
                    get
                    {
                        var obj = StartNum;
                        return true;
                    }
                }
            }
            
            /// <summary>
            /// SMDKingMsgData keys a group of messages by Guid and carries both a single string and
            /// a list of SMDKingMsgUnit.
            /// </summary>
            [Message((ushort)1296)]
            [ProtoBuf.ProtoContract]
            public class SMDKingMsgData
            {
                public SMDKingMsgData() { }
                [ProtoBuf.ProtoMember(1, IsRequired = true)]
                public long Guid = default(long);
                public bool GuidSpecified
                {
                    get
                    {
                        var obj = Guid;
                        return true;
                    }
                }
                /// <summary>
                /// The string Msgs and the list KingMsgs are separate members with similar names.
                /// Msgs is a single string written only when it is non-null.
                /// </summary>
                [ProtoBuf.ProtoMember(2, IsRequired = true)]
                public string Msgs = default(string);
                public bool MsgsSpecified
                {
                    get
                    {
                        var obj = Msgs;
                        return obj!=null;
                    }
                }
                /// <summary>
                /// KingMsgs starts empty. Decoded units keep their wire order, so the order in
                /// which they were added is kept.
                /// </summary>
                [ProtoBuf.ProtoMember(3)]
                public System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDKingMsgUnit> KingMsgs = new System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDKingMsgUnit>();
            }
            
            /// <summary>
            /// Each message unit stands alone with its sender's VIP level and name, so one unit can
            /// be shown without its parent.
            /// </summary>
            [Message((ushort)1297)]
            [ProtoBuf.ProtoContract]
            public class SMDKingMsgUnit
            {
                public SMDKingMsgUnit() { }
                /// <summary>
                /// This VIPLvl is a copy carried with the message. Nothing keeps it in step with
                /// SMDVIPInfo.VIPLvl.
                /// </summary>
                [ProtoBuf.ProtoMember(1, IsRequired = true)]
                public int VIPLvl = default(int);
                public bool VIPLvlSpecified
                {
                    get
                    {
                        var obj = VIPLvl;
                        return true;
                    }
                }
                [ProtoBuf.ProtoMember(2, IsRequired = true)]
                public string UserName = default(string);
                public bool UserNameSpecified
                {
                    get
                    {
                        var obj = UserName;
                        return obj!=null;
                    }
                }
                /// <summary>
                /// The member name Message matches the Message attribute's name. Inside this class
                /// the attribute usage still resolves, because attribute syntax looks up the
                /// MessageAttribute type.
                /// </summary>
                [ProtoBuf.ProtoMember(3, IsRequired = true)]
                public string Message = default(string);
                public bool MessageSpecified
                {
                    get
                    {
                        var obj = Message;
                        return obj!=null;
                    }
                }
            }
            
            /// <summary>
            /// SMDMoBaiData counts two opposite reactions for one user, and both counters are
            /// always sent.
            /// </summary>
            [Message((ushort)1298)]
            [ProtoBuf.ProtoContract]
            public class SMDMoBaiData
            {
                public SMDMoBaiData() { }
                [ProtoBuf.ProtoMember(1, IsRequired = true)]
                public long UserGuid = default(long);
                public bool UserGuidSpecified
                {
                    get
                    {
                        var obj = UserGuid;
                        return true;
                    }
                }
                /// <summary>
                /// FlowerCount and BombCount are unbounded ints. Nothing here stops either one from
                /// going negative.
                /// </summary>
                [ProtoBuf.ProtoMember(2, IsRequired = true)]
                public int FlowerCount = default(int);
                public bool FlowerCountSpecified
                {
                    get
                    {
                        var obj = FlowerCount;
                        return true;
                    }
                }
                [ProtoBuf.ProtoMember(3, IsRequired = true)]
                public int BombCount = default(int);
                public bool BombCountSpecified
                {
                    get
                    {
                        var obj = BombCount;
                        return true;
                    }
                }
            }
            
            /// <summary>
            /// SMDKingActivityData links a king guid and name to a list of guids from the MoBai
            /// records.
            /// </summary>
            [Message((ushort)1299)]
            [ProtoBuf.ProtoContract]
            public class SMDKingActivityData
            {
                public SMDKingActivityData() { }
                /// <summary>
                /// KingGuid is a long like UserGuid in SMDMoBaiData, so guids from the two classes
                /// can be compared directly.
                /// </summary>
                [ProtoBuf.ProtoMember(1, IsRequired = true)]
                public long KingGuid = default(long);
                public bool KingGuidSpecified
                {
                    get
                    {
                        var obj = KingGuid;
                        return true;
                    }
                }
                [ProtoBuf.ProtoMember(2, IsRequired = true)]
                public int GradePoint = default(int);
                public bool GradePointSpecified
                {
                    get
                    {
                        var obj = GradePoint;
                        return true;
                    }
                }
                /// <summary>
                /// This list holds long guids. Duplicates are kept as they arrive, because a List
                /// does no de-duplication.
                /// </summary>
                [ProtoBuf.ProtoMember(3)]
                public System.Collections.Generic.List<long> MoBaiGuidList = new System.Collections.Generic.List<long>();
                /// <summary>
                /// KingName has tag 4, after the list at tag 3. Readers accept fields in any order,
                /// so the tag numbers matter while their order in the source does not.
                /// </summary>
                [ProtoBuf.ProtoMember(4, IsRequired = true)]
                public string KingName = default(string);
                public bool KingNameSpecified
                {
                    get
                    {
                        var obj = KingName;
                        return obj!=null;
                    }
                }
            }
            
            /// <summary>
            /// TotlePoint and UnUsePoint are unrelated as far as this class goes. A value pair of
            /// 10 and 12 is accepted even though the unused points exceed the total.
            /// </summary>
            [Message((ushort)1300)]
            [ProtoBuf.ProtoContract]
            public class SMDTianFuData
            {
                public SMDTianFuData() { }
                [ProtoBuf.ProtoMember(1, IsRequired = true)]
                public int TotlePoint = default(int);
                public bool TotlePointSpecified
                {
                    get
                    {
                        var obj = TotlePoint;
                        return true;
                    }
                }
                [ProtoBuf.ProtoMember(2, IsRequired = true)]
                public int UnUsePoint = default(int);
                public bool UnUsePointSpecified
                {
                    get
                    {
                        var obj = UnUsePoint;
                        return true;
                    }
                }
                /// <summary>
                /// Each talent entry is an SMDTianFuUnit. Duplicates by Id are kept, so lookups by
                /// Id should decide which copy wins.
                /// </summary>
                [ProtoBuf.ProtoMember(3)]
                public System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDTianFuUnit> TianFuUnitList = new System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDTianFuUnit>();
            }
            
            /// <summary>
            /// A talent unit is only an Id and a Level, both always written.
            /// </summary>
            [Message((ushort)1301)]
            [ProtoBuf.ProtoContract]
            public class SMDTianFuUnit
            {
                public SMDTianFuUnit() { }
                [ProtoBuf.ProtoMember(1, IsRequired = true)]
                public int Id = default(int);
                public bool IdSpecified
                {
                    get
                    {
                        var obj = Id;
                        return true;
                    }
                }
                [ProtoBuf.ProtoMember(2, IsRequired = true)]
                public int Level = default(int);
                public bool LevelSpecified
                {
                    get
                    {
                        var obj = Level;
                        return true;
                    }
                }
            }
            
            /// <summary>
            /// SMDKaiFuPaiHangRankData pairs a ranking list with the receiver's own rank.
            /// </summary>
            [Message((ushort)1302)]
            [ProtoBuf.ProtoContract]
            public class SMDKaiFuPaiHangRankData
            {
                public SMDKaiFuPaiHangRankData() { }
                /// <summary>
                /// RankList keeps its wire order. Nothing here sorts the entries, so display order
                /// is the order in which they were added.
                /// </summary>
                [ProtoBuf.ProtoMember(1)]
                public System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit> RankList = new System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit>();
                /// <summary>
                /// MyRank is always written, so a zero rank is sent explicitly rather than being
                /// left out.
                /// </summary>
                [ProtoBuf.ProtoMember(2, IsRequired = true)]
                public int MyRank = default(int);
                public bool MyRankSpecified
                {
                    get
                    {
                        var obj = MyRank;
                        return true;
                    }
                }
            }
            
            /// <summary>
            /// SMDChangeShenTongInfo carries a name and a list of skill ids.
            /// </summary>
            [Message((ushort)1303)]
            [ProtoBuf.ProtoContract]
            public class SMDChangeShenTongInfo
            {
                public SMDChangeShenTongInfo() { }
                /// <summary>
                /// Name is skipped when null. After decoding, a missing name stays at its default
                /// of null.
                /// </summary>
                [ProtoBuf.ProtoMember(1, IsRequired = true)]
                public string Name = default(string);
                public bool NameSpecified
                {
                    get
                    {
                        var obj = Name;
                        return obj!=null;
                    }
                }
                /// <summary>
                /// An empty ActiveSkill list decodes as an empty list, not null.
                /// </summary>
                [ProtoBuf.ProtoMember(2)]
                public System.Collections.Generic.List<int> ActiveSkill = new System.Collections.Generic.List<int>();
            }
            
            /// <summary>
            /// SMDRechargeTask carries required numbers alongside optional strings. Charguid and
            /// Price are always sent, while Account and ChannelId are sent only when set.
            /// </summary>
            [Message((ushort)1304)]
            [ProtoBuf.ProtoContract]
            public class SMDRechargeTask
            {
                public SMDRechargeTask() { }
                /// <summary>
                /// Charguid is a long, always written.
                /// </summary>
                [ProtoBuf.ProtoMember(1, IsRequired = true)]
                public long Charguid = default(long);
                public bool CharguidSpecified
                {
                    get
                    {
                        var obj = Charguid;
                        return true;
                    }
                }
                /// <summary>
                /// Price is an int with no unit stated here. A negative price would pass through
                /// unchanged as a ten-byte varint.
                /// </summary>
                [ProtoBuf.ProtoMember(2, IsRequired = true)]
                public int Price = default(int);
                public bool PriceSpecified
                {
                    get
                    {
                        var obj = Price;
                        return true;
                    }
                }
                /// <summary>
                /// Account and ChannelId are optional strings. Each is omitted when null, so after
                /// decoding they may be null while Charguid and Price are always present.
                /// </summary>
                [ProtoBuf.ProtoMember(3, IsRequired = false)]
                public string Account = default(string);
                public bool AccountSpecified
                {
                    get
                    {
                        var obj = Account;
                        return obj!=null;
                    }
                }
                [ProtoBuf.ProtoMember(4, IsRequired = false)]
                public string ChannelId = default(string);
                public bool ChannelIdSpecified
                {
                    get
                    {
                        var obj = ChannelId;
                        return obj!=null;
                    }
                }
            }
            
            /// <summary>
            /// ShenShou items appear at two depths: directly in BagList, and inside each
            /// SMDShenShouUnit of EquipedList through its Equipment list.
            /// </summary>
            [Message((ushort)1305)]
            [ProtoBuf.ProtoContract]
            public class SMDShenShouData
            {
                public SMDShenShouData() { }
                [ProtoBuf.ProtoMember(1)]
                public System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem> BagList = new System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem>();
                [ProtoBuf.ProtoMember(2)]
                public System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouUnit> EquipedList = new System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouUnit>();
                /// <summary>
                /// MaxSelectCount is an int sent alongside SelectList. The list length is not
                /// checked against it here.
                /// </summary>
                [ProtoBuf.ProtoMember(3, IsRequired = true)]
                public int MaxSelectCount = default(int);
                public bool MaxSelectCountSpecified
                {
                    get
                    {
                        var obj = MaxSelectCount;
                        return true;
                    }
                }
                /// <summary>
                /// SelectList holds ints in arrival order, duplicates included.
                /// </summary>
                [ProtoBuf.ProtoMember(4)]
                public System.Collections.Generic.List<int> SelectList = new System.Collections.Generic.List<int>();
                /// <summary>
                /// ShenShouGuid is a long that is always written, next to the list-based members.
                /// </summary>
                [ProtoBuf.ProtoMember(5, IsRequired = true)]
                public long ShenShouGuid = default(long);
                public bool ShenShouGuidSpecified
                {
                    get
                    {
                        var obj = ShenShouGuid;
                        return true;
                    }
                }
            }
            
            /// <summary>
            /// SMDShenShouUnit ties an Id to the items it carries.
            /// </summary>
            [Message((ushort)1306)]
            [ProtoBuf.ProtoContract]
            public class SMDShenShouUnit
            {
                public SMDShenShouUnit() { }
                [ProtoBuf.ProtoMember(1, IsRequired = true)]
                public int Id = default(int);
                public bool IdSpecified
                {
                    get
                    {
                        var obj = Id;
                        return true;
                    }
                }
                /// <summary>
                /// Each equipped unit carries its own item list. An empty list is an empty
                /// collection, not null.
                /// </summary>
                [ProtoBuf.ProtoMember(2)]
                public System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem> Equipment = new System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem>();
            }
            
            [Message((ushort)1307)]
            [ProtoBuf.ProtoContract]
            public partial class SMDShenShouItem
            {
                /// <summary>
                /// This class relies on the implicit parameterless constructor that protobuf-net
                /// needs to create instances.
                /// </summary>
                [ProtoBuf.ProtoMember(1, IsRequired = true)]
                public int Id = default(int);
                /// <summary>
                /// SMDShenShouItem is partial, so its other members can sit in another part of the
                /// same class under distinct tags. Reusing tag 1 to 5 there would collide with
                /// these.
                /// </summary>
                public bool IdSpecified
                {
                    get
                    {
                        var obj = Id;
                        return true;
                    }
                }
                /// <summary>
                /// Guid tells two items with the same Id apart, for example two copies of Id 5 with
                /// different guids.
                /// </summary>
                [ProtoBuf.ProtoMember(2, IsRequired = true)]
                public long Guid = default(long);
                public bool GuidSpecified
                {
                    get
                    {
                        var obj = Guid;
                        return true;
                    }
                }
                /// <summary>
                /// StarCount is always written. Nothing limits its range.
                /// </summary>
                [ProtoBuf.ProtoMember(3, IsRequired = true)]
                public int StarCount = default(int);
                public bool StarCountSpecified
                {
                    get
                    {
                        var obj = StarCount;
                        return true;
                    }
                }
                /// <summary>
                /// Level sits at tag 4 here, but at tag 3 in SMDRuneDataUnit and SMDJuHunDataUnit.
                /// Code that copies between these types must match members by name, not by tag.
                /// </summary>
                [ProtoBuf.ProtoMember(4, IsRequired = true)]
                public int Level = default(int);
                /// <summary>
                /// Level and Exp have no Specified getters, so protobuf-net decides whether to
                /// write them from IsRequired alone. Because both are required, zeros are still
                /// sent.
                /// </summary>
                [ProtoBuf.ProtoMember(5, IsRequired = true)]
                public int Exp = default(int);
            }
        }
    }
}

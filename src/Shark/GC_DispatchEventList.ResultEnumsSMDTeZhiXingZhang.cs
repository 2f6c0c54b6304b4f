/*
 * Declares protobuf-net wire contracts nested under GC_DispatchEventList.GC_SearchFriend_Ret:
 * seven enums of result, type and status codes, and plain data-carrier classes whose public fields
 * map to numbered protobuf fields. The code holds no methods or behavior; protobuf-net reads the
 * attributes to turn instances into bytes and back. Container classes hold lists of the smaller
 * unit classes, such as SMDTeZhiData holding SMDTeZhiItem and SMDTeZhiStrengthenData,
 * SMDXingZhangData holding SMDXingZhangItemUnit and SMDXingZhangSeasonEquipData, and
 * SMDStarSkyData holding SMDStarSkyYinSkillData. Every scalar is required and has an always-true
 * Specified property, so it is written on each serialize, and every list is created inline, so it
 * is never null after construction. Field numbers, not names or declaration order, decide what
 * older and newer payloads mean.
 */
namespace Shark {
    using ProtoBuf;
    using global::System;
    using global::System.Collections.Generic;
    
    public partial class GC_DispatchEventList {
        public partial class GC_SearchFriend_Ret {
            
            /// <summary>
            /// protobuf-net maps each member to its numeric value on the wire, not to
            /// its position. Numbering here starts at 1, so a received 0 matches no member of this
            /// enum.
            /// </summary>
            [global::ProtoBuf.ProtoContractAttribute()]
            public enum LOGINRESULT {            
                /// <summary>
                /// default(LOGINRESULT) is 0, and 0 names no member here, so a newly created field
                /// of this type holds an unnamed value until something assigns it; a switch over it
                /// falls through to its default branch in that state.
                /// </summary>
                [global::ProtoBuf.ProtoEnumAttribute()]
                SUCCESS = 1,
                            
                [global::ProtoBuf.ProtoEnumAttribute()]
                ACCOUNTVERIFYFAIL = 2,
                            
                [global::ProtoBuf.ProtoEnumAttribute()]
                READROLELISTFAIL = 3,
                            
                [global::ProtoBuf.ProtoEnumAttribute()]
                ALREADYLOGIN = 4,
                            
                [global::ProtoBuf.ProtoEnumAttribute()]
                QUEUEFULL = 5,
                            
                [global::ProtoBuf.ProtoEnumAttribute()]
                NEEDFORCEENTER = 6,
                            
                [global::ProtoBuf.ProtoEnumAttribute()]
                PACKETNOTMATCH = 7,
                            
                [global::ProtoBuf.ProtoEnumAttribute()]
                VERSIONNOTMATCH = 8,
                            
                /// <summary>
                /// QUEUEING (9) is a login result and is separate from QUEUESTATUS.QUEUING (1). The
                /// two enums are distinct types whose numbers do not line up, so casting one to the
                /// other would change the meaning.
                /// </summary>
                [global::ProtoBuf.ProtoEnumAttribute()]
                QUEUEING = 9,
            }
            
            /// <summary>
            /// protobuf-net writes an enum member as its integer in varint form, so TEAMFOLLOW
            /// travels as the single byte 0x04 after the field key. Any value up to 127 fits in one
            /// byte.
            /// </summary>
            [global::ProtoBuf.ProtoContractAttribute()]
            public enum CHANGETYPE {            
                /// <summary>
                /// Numbering starts at 0, so a message that omits this field reads back as
                /// TELEPORT. Keep 0 bound to TELEPORT, or old payloads will change meaning.
                /// </summary>
                [global::ProtoBuf.ProtoEnumAttribute()]
                TELEPORT = 0,
                            
                [global::ProtoBuf.ProtoEnumAttribute()]
                WORLDMAP = 1,
                            
                [global::ProtoBuf.ProtoEnumAttribute()]
                TRAIL = 2,
                            
                [global::ProtoBuf.ProtoEnumAttribute()]
                POINT = 3,
                            
                [global::ProtoBuf.ProtoEnumAttribute()]
                TEAMFOLLOW = 4,
            }
            
            /// <summary>
            /// Values run 0, 1, 2 in the same order the names read. A new state needs an unused
            /// number such as 3 rather than a shift of the existing ones, because each number is
            /// what the other side decodes.
            /// </summary>
            [global::ProtoBuf.ProtoContractAttribute()]
            public enum QUEUESTATUS {            
                /// <summary>
                /// BEGINQUEUE is 0, so it is also the value an unset field reads back as.
                /// </summary>
                [global::ProtoBuf.ProtoEnumAttribute()]
                BEGINQUEUE = 0,
                            
                [global::ProtoBuf.ProtoEnumAttribute()]
                QUEUING = 1,
                            
                [global::ProtoBuf.ProtoEnumAttribute()]
                ENDQUEUE = 2,
            }
            
            [global::ProtoBuf.ProtoContractAttribute()]
            public enum VALIDATERESULT {            
                /// <summary>
                /// OK is 0, so a field that was never set reads back as success. Any new failure
                /// code needs a new, unused number.
                /// </summary>
                [global::ProtoBuf.ProtoEnumAttribute()]
                OK = 0,
                            
                /// <summary>
                /// Failures run from 1 to 8 with no gaps, and only 0 is named OK. A comparison
                /// against OK therefore separates success from every listed failure code.
                /// </summary>
                [global::ProtoBuf.ProtoEnumAttribute()]
                FAIL_VALIDATETYPEERROR = 1,
                            
                [global::ProtoBuf.ProtoEnumAttribute()]
                FAIL_PERFORM = 2,
                            
                [global::ProtoBuf.ProtoEnumAttribute()]
                FAIL_OPCODE = 3,
                            
                [global::ProtoBuf.ProtoEnumAttribute()]
                FAIL_TAG = 4,
                            
                [global::ProtoBuf.ProtoEnumAttribute()]
                FAIL_STATE = 5,
                            
                [global::ProtoBuf.ProtoEnumAttribute()]
                FAIL_DATA_STATUS = 6,
                            
                [global::ProtoBuf.ProtoEnumAttribute()]
                FAIL_CHANNELID = 7,
                            
                [global::ProtoBuf.ProtoEnumAttribute()]
                FAIL_BLOCKED = 8,
            }
            
            /// <summary>
            /// Result, OprResult and LOGINRESULT each have a member named SUCCESS, but they are
            /// separate types. Code must qualify the name, as in Result.SUCCESS versus
            /// OprResult.SUCCESS. LOGINRESULT.SUCCESS is 1, not 0, so the raw numbers cannot be
            /// compared across these enums.
            /// </summary>
            [global::ProtoBuf.ProtoContractAttribute()]
            public enum Result {            
                /// <summary>
                /// SUCCESS is 0 and UNKNOW_ERROR is 7. Add new codes after 7 and never renumber the
                /// existing ones, since both ends compare these raw numbers.
                /// </summary>
                [global::ProtoBuf.ProtoEnumAttribute()]
                SUCCESS = 0,
                            
                [global::ProtoBuf.ProtoEnumAttribute()]
                MONEY_SHORTAGE = 1,
                            
                [global::ProtoBuf.ProtoEnumAttribute()]
                PROMOTE_PROP_SHORTAGE = 2,
                            
                [global::ProtoBuf.ProtoEnumAttribute()]
                EXP_NOT_FULL = 3,
                            
                [global::ProtoBuf.ProtoEnumAttribute()]
                LEVEL_NOT_ENOUGH = 4,
                            
                [global::ProtoBuf.ProtoEnumAttribute()]
                ALL_MAX_LEVEL = 5,
                            
                [global::ProtoBuf.ProtoEnumAttribute()]
                BREAK_PROP_SHORTAGE = 6,
                            
                [global::ProtoBuf.ProtoEnumAttribute()]
                UNKNOW_ERROR = 7,
            }
            
            [global::ProtoBuf.ProtoContractAttribute()]
            public enum OprResult {            
                /// <summary>
                /// SUCCESS is 0, so an omitted result field reads as success.
                /// </summary>
                [global::ProtoBuf.ProtoEnumAttribute()]
                SUCCESS = 0,
                            
                /// <summary>
                /// Failure codes in this enum run from 1 to 4 without gaps. ALREADY_LIGHTENED, at
                /// 4, is the highest.
                /// </summary>
                [global::ProtoBuf.ProtoEnumAttribute()]
                INVALID_STAR_PICTURE_ID = 1,
                            
                [global::ProtoBuf.ProtoEnumAttribute()]
                SOME_CARD_NOT_ENOUGH = 2,
                            
                [global::ProtoBuf.ProtoEnumAttribute()]
                CHALLENGE_COUNT_USE_UP = 3,
                            
                [global::ProtoBuf.ProtoEnumAttribute()]
                ALREADY_LIGHTENED = 4,
            }
            
            /// <summary>
            /// Unlike the result enums, 0 here is a real action, ONCE_PRATISE. An omitted OprType
            /// field therefore reads back as that action rather than as "no action".
            /// </summary>
            [global::ProtoBuf.ProtoContractAttribute()]
            public enum OprType {            
                /// <summary>
                /// The numeric values are what travel on the wire. Reordering members is harmless
                /// as long as each numeric value stays the same.
                /// </summary>
                [global::ProtoBuf.ProtoEnumAttribute()]
                ONCE_PRATISE = 0,
                            
                [global::ProtoBuf.ProtoEnumAttribute()]
                TEN_TIMES_PRATISE = 1,
                            
                [global::ProtoBuf.ProtoEnumAttribute()]
                USE_PROP = 2,
                            
                [global::ProtoBuf.ProtoEnumAttribute()]
                BREAK = 3,
                            
                [global::ProtoBuf.ProtoEnumAttribute()]
                ACTIVATE = 4,
            }
            
            public partial class SMDJieYuanData {
                /// <summary>
                /// The list starts empty, so readers never see null. An empty list writes nothing
                /// to the stream and reads back as empty.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(1)]
                public global::System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit> BagList = new global::System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit>();
                
                /// <summary>
                /// Same element type as BagList, but carried under tag 2. An entry's placement is
                /// known only from which tag carried it. This part of the partial class carries no
                /// contract attribute of its own, so only the members shown here are marked for
                /// serialization in it.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(2)]
                public global::System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit> EquipList = new global::System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit>();
                
                /// <summary>
                /// Field number 3 is skipped here. Do not reuse it for a new member, because older
                /// payloads that carry tag 3 would then be read into that member.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(4)]
                public global::System.Collections.Generic.List<int> JieYuanStrengthenLevel = new global::System.Collections.Generic.List<int>();
                
                /// <summary>
                /// Nothing in this type links this list to JieYuanStrengthenLevel. Pairing them by
                /// index relies only on the sender writing both in the same order.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(5)]
                public global::System.Collections.Generic.List<int> JieYuanStrengthenExp = new global::System.Collections.Generic.List<int>();
            }
            
            /// <summary>
            /// The number in MessageAttribute identifies this type as a message. It must stay
            /// unique, because the types in this file use consecutive numbers from 1339 upward.
            /// </summary>
            [global::MessageAttribute(1339)]
            [global::ProtoBuf.ProtoContractAttribute()]
            public class SMDJieSoulStoneUnit {
                /// <summary>
                /// IsRequired=true makes protobuf-net write this field even when it holds 0. The
                /// value is therefore always present on the wire.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=true)]
                public int Id;
                /// <summary>
                /// protobuf-net checks a *Specified member to decide whether to serialize its
                /// field. Returning a constant true means the field is written every time.
                /// </summary>
                public bool IdSpecified {
                    // The getter ignores Id's value. Even Id = 0 is reported as specified and
                    // written as key 0x08 followed by the byte 0x00.
                    get {
                        // There is no setter, so protobuf-net has nowhere to record that a field
                        // was absent on read. After deserializing, this property still returns
                        // true whether or not tag 1 arrived.
                        return true;
                    }
                }
                
                /// <summary>
                /// Tag 2 is a varint. Level = 300 encodes as key 0x10 and then bytes 0xAC 0x02,
                /// because 300 is 100101100 in binary and splits into the 7-bit groups 0101100
                /// (sent first, with the continuation bit) and 0000010.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=true)]
                public int Level;
                /// <summary>
                /// This is the same always-true pattern as IdSpecified. Every required scalar in
                /// these types has such a property, so none of them can be left off the wire.
                /// </summary>
                public bool LevelSpecified {
                    get {
                        return true;
                    }
                }
            }
            
            /// <summary>
            /// Tags 1 and 2 match the Id and Level of SMDJieSoulStoneUnit. Step adds tag 3, so a
            /// payload of this type decoded as that type would skip Step as an unknown field.
            /// </summary>
            [global::MessageAttribute(1340)]
            [global::ProtoBuf.ProtoContractAttribute()]
            public class SMDShengLingUnit {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=true)]
                public int Id;
                public bool IdSpecified {
                    get {
                        return true;
                    }
                }
                
                [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=true)]
                public int Level;
                public bool LevelSpecified {
                    get {
                        return true;
                    }
                }
                
                /// <summary>
                /// A negative Step still encodes, but an int below zero takes ten bytes as a varint
                /// because protobuf sign-extends it to 64 bits. For example, -1 costs eleven bytes
                /// with its key.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=true)]
                public int Step;
                public bool StepSpecified {
                    get {
                        return true;
                    }
                }
            }
            
            /// <summary>
            /// Scalars and the list share one tag space from 1 to 6. GroupPointList takes tag 5,
            /// between the required longs at tags 4 and 6, so a new field here would need tag 7 or
            /// higher.
            /// </summary>
            [global::MessageAttribute(1341)]
            [global::ProtoBuf.ProtoContractAttribute()]
            public class SMDGuildDuoMaoMaoData {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=true)]
                public int HighGroupPointNum;
                public bool HighGroupPointNumSpecified {
                    get {
                        return true;
                    }
                }
                
                /// <summary>
                /// HighGroupPointNum and LowGroupPointNum are separate counts. Nothing in this type
                /// ties either of them to GroupPointList.Count.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=true)]
                public int LowGroupPointNum;
                public bool LowGroupPointNumSpecified {
                    get {
                        return true;
                    }
                }
                
                /// <summary>
                /// The list is initialized inline, so deserializing a message with no tag 5 leaves
                /// it empty rather than null.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(5)]
                public global::System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDDuoMaoMaoInfo> GroupPointList = new global::System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDDuoMaoMaoInfo>();
                
                /// <summary>
                /// Point is declared after the list but carried as tag 3. protobuf-net writes
                /// members in tag order, so it goes out before tags 4, 5 and 6.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=true)]
                public int Point;
                public bool PointSpecified {
                    get {
                        return true;
                    }
                }
                
                /// <summary>
                /// This is a long (64-bit) field. Narrowing it to int would truncate any value
                /// above 2,147,483,647.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired=true)]
                public long LowFreshenTime;
                public bool LowFreshenTimeSpecified {
                    get {
                        return true;
                    }
                }
                
                /// <summary>
                /// Tag 6 is the highest tag in this type. The long is written as a varint, so a
                /// value of 1 costs one byte while a value near long.MaxValue takes nine.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired=true)]
                public long HighFreshenTime;
                public bool HighFreshenTimeSpecified {
                    get {
                        return true;
                    }
                }
            }
            
            /// <summary>
            /// This is the element type of SMDGuildDuoMaoMaoData.GroupPointList. Each list entry is
            /// written as its own length-delimited record under key 0x2A (tag 5, wire type 2) and
            /// holds these three fields.
            /// </summary>
            [global::MessageAttribute(1342)]
            [global::ProtoBuf.ProtoContractAttribute()]
            public class SMDDuoMaoMaoInfo {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=true)]
                public int GroupPointId;
                public bool GroupPointIdSpecified {
                    get {
                        return true;
                    }
                }
                
                [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=true)]
                public int GroupPointObjId;
                public bool GroupPointObjIdSpecified {
                    get {
                        return true;
                    }
                }
                
                /// <summary>
                /// IndexId is stored exactly as given. The list order is not checked against it, so
                /// an entry's position in GroupPointList and its IndexId can differ.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=true)]
                public int IndexId;
                public bool IndexIdSpecified {
                    get {
                        return true;
                    }
                }
            }
            
            [global::MessageAttribute(1343)]
            [global::ProtoBuf.ProtoContractAttribute()]
            public class SMDGlobalLevelSealData {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=true)]
                public int Id;
                public bool IdSpecified {
                    get {
                        return true;
                    }
                }
                
                /// <summary>
                /// EndTime is a long, unlike the int RecordDate fields below. Keep the two types
                /// distinct when copying values between them.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=true)]
                public long EndTime;
                public bool EndTimeSpecified {
                    get {
                        return true;
                    }
                }
                
                /// <summary>
                /// State is a raw int, not one of the enums declared above. Any value, including
                /// ones no enum names, is accepted on read.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=true)]
                public int State;
                public bool StateSpecified {
                    get {
                        return true;
                    }
                }
            }
            
            [global::MessageAttribute(1344)]
            [global::ProtoBuf.ProtoContractAttribute()]
            public class SMDLevelSealData {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=true)]
                public int Level;
                public bool LevelSpecified {
                    get {
                        return true;
                    }
                }
                
                /// <summary>
                /// Exp and StoreExp are longs, while SMDXingHunData.Exp is an int. Do not assign
                /// one to the other without a range check.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=true)]
                public long Exp;
                public bool ExpSpecified {
                    get {
                        return true;
                    }
                }
                
                /// <summary>
                /// StoreExp is kept separately from Exp at tag 3. This type keeps no sum or cap
                /// linking the two.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=true)]
                public long StoreExp;
                public bool StoreExpSpecified {
                    get {
                        return true;
                    }
                }
            }
            
            [global::MessageAttribute(1345)]
            [global::ProtoBuf.ProtoContractAttribute()]
            public class SMDXingHunData {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=true)]
                public int Level;
                public bool LevelSpecified {
                    get {
                        return true;
                    }
                }
                
                [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=true)]
                public int Exp;
                public bool ExpSpecified {
                    get {
                        return true;
                    }
                }
                
                /// <summary>
                /// This is a plain list of ints. Duplicates and ordering are kept exactly as they
                /// arrive.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(3)]
                public global::System.Collections.Generic.List<int> XingHunUnitList = new global::System.Collections.Generic.List<int>();
                
                /// <summary>
                /// SelectId is tag 4, after the list at tag 3. Nothing here requires SelectId to
                /// appear in XingHunUnitList.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired=true)]
                public int SelectId;
                public bool SelectIdSpecified {
                    get {
                        return true;
                    }
                }
            }
            
            [global::MessageAttribute(1346)]
            [global::ProtoBuf.ProtoContractAttribute()]
            public class SMDZhuanJingData {
                /// <summary>
                /// An empty UnitList is valid and reads back as an empty list, not null.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(1)]
                public global::System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDZhuanJingUnitData> UnitList = new global::System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDZhuanJingUnitData>();
                
                /// <summary>
                /// Because the field is required, a value of 0 is still sent as key 0x10 and byte
                /// 0x00. When a payload is merged into an existing instance, that zero overwrites
                /// the old value instead of leaving it.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=true)]
                public int ZhuanJingPoint;
                public bool ZhuanJingPointSpecified {
                    get {
                        return true;
                    }
                }
            }
            
            /// <summary>
            /// This is the element type of SMDZhuanJingData.UnitList. Id and Level make up the
            /// whole record, and duplicate Ids in the list stay as separate entries.
            /// </summary>
            [global::MessageAttribute(1347)]
            [global::ProtoBuf.ProtoContractAttribute()]
            public class SMDZhuanJingUnitData {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=true)]
                public int Id;
                public bool IdSpecified {
                    get {
                        return true;
                    }
                }
                
                [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=true)]
                public int Level;
                public bool LevelSpecified {
                    get {
                        return true;
                    }
                }
            }
            
            [global::MessageAttribute(1348)]
            [global::ProtoBuf.ProtoContractAttribute()]
            public class SMDTeZhiData {
                /// <summary>
                /// The bag and equip lists hold the same item type, so an item is told apart only
                /// by which list carries it.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(1)]
                public global::System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem> TeZhiBagList = new global::System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem>();
                
                /// <summary>
                /// Moving an item between bag and equip means removing it from one list and adding
                /// it to the other. Nothing here prevents the same Guid from sitting in both lists.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(2)]
                public global::System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem> TeZhiEquipList = new global::System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem>();
                
                /// <summary>
                /// Each entry pairs a Component with a Level. Nothing here prevents duplicate
                /// Component values.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(3)]
                public global::System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiStrengthenData> StrengthenData = new global::System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiStrengthenData>();
                
                [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired=true)]
                public int TeZhiPoint;
                public bool TeZhiPointSpecified {
                    get {
                        return true;
                    }
                }
            }
            
            [global::MessageAttribute(1349)]
            [global::ProtoBuf.ProtoContractAttribute()]
            public class SMDTeZhiStrengthenData {
                /// <summary>
                /// Component is a plain int. Which component it names depends on values defined
                /// outside this type.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=true)]
                public int Component;
                public bool ComponentSpecified {
                    get {
                        return true;
                    }
                }
                
                [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=true)]
                public int Level;
                public bool LevelSpecified {
                    get {
                        return true;
                    }
                }
            }
            
            [global::MessageAttribute(1350)]
            [global::ProtoBuf.ProtoContractAttribute()]
            public class SMDTeZhiItem {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=true)]
                public int Id;
                public bool IdSpecified {
                    get {
                        return true;
                    }
                }
                
                /// <summary>
                /// Guid is a 64-bit long. It should not be passed through int-typed code.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=true)]
                public long Guid;
                public bool GuidSpecified {
                    get {
                        return true;
                    }
                }
                
                /// <summary>
                /// A bool is encoded as the varint 0 or 1. With IsRequired set it always costs two
                /// bytes: key 0x18 and the value.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=true)]
                public bool IsBind;
                public bool IsBindSpecified {
                    get {
                        return true;
                    }
                }
            }
            
            [global::MessageAttribute(1351)]
            [global::ProtoBuf.ProtoContractAttribute()]
            public class SMDChiJiRankData {
                /// <summary>
                /// PlayerGuid is a long, but Rank is an int.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=true)]
                public long PlayerGuid;
                public bool PlayerGuidSpecified {
                    get {
                        return true;
                    }
                }
                
                /// <summary>
                /// Rank is tag 2 and follows PlayerGuid. Each message carries a single player and
                /// rank pair, so a full ranking would be a list of these built elsewhere.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=true)]
                public int Rank;
                public bool RankSpecified {
                    get {
                        return true;
                    }
                }
            }
            
            [global::MessageAttribute(1352)]
            [global::ProtoBuf.ProtoContractAttribute()]
            public class SMDLotteryGrnt {
                /// <summary>
                /// Every field is marked required, so all five are always written, including zeros.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=true)]
                public int MutexId;
                public bool MutexIdSpecified {
                    get {
                        return true;
                    }
                }
                
                [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=true)]
                public int TriggerItemId;
                public bool TriggerItemIdSpecified {
                    get {
                        return true;
                    }
                }
                
                /// <summary>
                /// RecordDate is stored as an int, not a long like the EndTime fields.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=true)]
                public int RecordDate;
                public bool RecordDateSpecified {
                    get {
                        return true;
                    }
                }
                
                /// <summary>
                /// CurCount and DropBoxId have counterparts in SMDDropBoxRefix (CurCount and
                /// IdDropBox) but sit at different tags there. DropBoxId is tag 5 here while
                /// IdDropBox is tag 1 there, so values must be copied between the types by name,
                /// not by tag.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired=true)]
                public int CurCount;
                public bool CurCountSpecified {
                    get {
                        return true;
                    }
                }
                
                [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired=true)]
                public int DropBoxId;
                public bool DropBoxIdSpecified {
                    get {
                        return true;
                    }
                }
            }
            
            [global::MessageAttribute(1353)]
            [global::ProtoBuf.ProtoContractAttribute()]
            public class SMDDropBoxRefix {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=true)]
                public int IdDropBox;
                public bool IdDropBoxSpecified {
                    get {
                        return true;
                    }
                }
                
                [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=true)]
                public int CurCount;
                public bool CurCountSpecified {
                    get {
                        return true;
                    }
                }
                
                /// <summary>
                /// RecordDate uses tag 3 here, the same tag and int type as RecordDate in
                /// SMDLotteryGrnt.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=true)]
                public int RecordDate;
                public bool RecordDateSpecified {
                    get {
                        return true;
                    }
                }
            }
            
            /// <summary>
            /// SMDEmotionData has one list field and no required scalars, so an instance with an
            /// empty EmotionList serializes to zero bytes.
            /// </summary>
            [global::MessageAttribute(1354)]
            [global::ProtoBuf.ProtoContractAttribute()]
            public class SMDEmotionData {
                /// <summary>
                /// An empty list and an absent field look the same once deserialized.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(1)]
                public global::System.Collections.Generic.List<int> EmotionList = new global::System.Collections.Generic.List<int>();
            }
            
            [global::MessageAttribute(1355)]
            [global::ProtoBuf.ProtoContractAttribute()]
            public class SMDKuaFuActivityData {
                /// <summary>
                /// Guid at tag 1 and Point at tag 2 follow the layout of SMDChiJiRankData: a long
                /// first, then an int.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=true)]
                public long Guid;
                public bool GuidSpecified {
                    get {
                        return true;
                    }
                }
                
                [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=true)]
                public int Point;
                public bool PointSpecified {
                    get {
                        return true;
                    }
                }
            }
            
            [global::MessageAttribute(1356)]
            [global::ProtoBuf.ProtoContractAttribute()]
            public class SMDStarSkyData {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=true)]
                public int YangLevel;
                public bool YangLevelSpecified {
                    get {
                        return true;
                    }
                }
                
                /// <summary>
                /// The Yang and Yin halves use tags 1–2 and 3–4 in matching order, level first and
                /// points second.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=true)]
                public int YangPoint;
                public bool YangPointSpecified {
                    get {
                        return true;
                    }
                }
                
                [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=true)]
                public int YinLevel;
                public bool YinLevelSpecified {
                    get {
                        return true;
                    }
                }
                
                [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired=true)]
                public int YinPoint;
                public bool YinPointSpecified {
                    get {
                        return true;
                    }
                }
                
                /// <summary>
                /// The list is not marked IsPacked, so each id is written as its own tag-5 entry;
                /// three ids cost three keys plus three varints. OverwriteList is not set either,
                /// so merging a payload into an existing instance appends the decoded ids to those
                /// already held.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(5)]
                public global::System.Collections.Generic.List<int> YangSkillList = new global::System.Collections.Generic.List<int>();
                
                /// <summary>
                /// YinSkillList holds id/level pairs, while YangSkillList above holds only ints.
                /// YinSkillCount is sent separately and is not derived from the list's length here.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(6)]
                public global::System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDStarSkyYinSkillData> YinSkillList = new global::System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDStarSkyYinSkillData>();
                
                [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired=true)]
                public int YinSkillCount;
                public bool YinSkillCountSpecified {
                    get {
                        return true;
                    }
                }
                
                /// <summary>
                /// EquipedYinSkillList is an independent list of ints. This type does not check
                /// that its entries appear in YinSkillList.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(8)]
                public global::System.Collections.Generic.List<int> EquipedYinSkillList = new global::System.Collections.Generic.List<int>();
                
                /// <summary>
                /// The selected id is held separately from the list. Nothing here checks that it
                /// appears in YangSkillList.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired=true)]
                public int SelectYangSkillId;
                public bool SelectYangSkillIdSpecified {
                    get {
                        return true;
                    }
                }
                
                /// <summary>
                /// Warpath has the highest tag, 10, and its key still fits in one byte because tags
                /// up to 15 do. A tag of 16 or more would need a two-byte key.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired=true)]
                public int Warpath;
                public bool WarpathSpecified {
                    get {
                        return true;
                    }
                }
            }
            
            /// <summary>
            /// This is the element type of SMDStarSkyData.YinSkillList. It has the same Id and
            /// Level layout as SMDZhuanJingUnitData, but the two are declared as separate types.
            /// </summary>
            [global::MessageAttribute(1357)]
            [global::ProtoBuf.ProtoContractAttribute()]
            public class SMDStarSkyYinSkillData {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=true)]
                public int Id;
                public bool IdSpecified {
                    get {
                        return true;
                    }
                }
                
                [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=true)]
                public int Level;
                public bool LevelSpecified {
                    get {
                        return true;
                    }
                }
            }
            
            /// <summary>
            /// This is the widest unit here, with seven required fields at tags 1 to 7. Even with
            /// every value zero or false it serializes to fourteen bytes: one key byte and one
            /// value byte per field.
            /// </summary>
            [global::MessageAttribute(1358)]
            [global::ProtoBuf.ProtoContractAttribute()]
            public class SMDXingZhangItemUnit {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=true)]
                public int Id;
                public bool IdSpecified {
                    get {
                        return true;
                    }
                }
                
                [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=true)]
                public long Guid;
                public bool GuidSpecified {
                    get {
                        return true;
                    }
                }
                
                /// <summary>
                /// An item's SeasonId can be compared with SMDXingZhangSeasonEquipData.SeasonId.
                /// Neither type enforces that the two match for items placed in a season's
                /// EquipList.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired=true)]
                public int SeasonId;
                public bool SeasonIdSpecified {
                    get {
                        return true;
                    }
                }
                
                [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired=true)]
                public int Step;
                public bool StepSpecified {
                    get {
                        return true;
                    }
                }
                
                [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired=true)]
                public int Level;
                public bool LevelSpecified {
                    get {
                        return true;
                    }
                }
                
                [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired=true)]
                public int Exp;
                public bool ExpSpecified {
                    get {
                        return true;
                    }
                }
                
                /// <summary>
                /// IsNew is a required bool, so false is sent as an explicit 0 rather than left
                /// out.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired=true)]
                public bool IsNew;
                public bool IsNewSpecified {
                    get {
                        return true;
                    }
                }
            }
            
            /// <summary>
            /// Tag 3 is declared before tag 2. The wire layout follows the numbers, not the
            /// declaration order.
            /// </summary>
            [global::MessageAttribute(1359)]
            [global::ProtoBuf.ProtoContractAttribute()]
            public class SMDXingZhangSeasonEquipData {
                [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired=true)]
                public int SeasonId;
                public bool SeasonIdSpecified {
                    get {
                        return true;
                    }
                }
                
                /// <summary>
                /// This list reuses SMDXingZhangItemUnit, the same element type as the bag and
                /// equip lists in SMDXingZhangData.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(3)]
                public global::System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit> EquipList = new global::System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit>();
                
                /// <summary>
                /// AttrType is a raw int and is not tied to any enum in this document.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired=true)]
                public int AttrType;
                public bool AttrTypeSpecified {
                    get {
                        return true;
                    }
                }
            }
            
            [global::MessageAttribute(1360)]
            [global::ProtoBuf.ProtoContractAttribute()]
            public class SMDXingZhangData {
                /// <summary>
                /// The bag, equip and per-season equip lists all hold SMDXingZhangItemUnit. Nothing
                /// here prevents the same Guid from appearing in more than one of them.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(1)]
                public global::System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit> BagList = new global::System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit>();
                
                [global::ProtoBuf.ProtoMemberAttribute(2)]
                public global::System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit> EquipList = new global::System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit>();
                
                /// <summary>
                /// Each entry carries its own SeasonId. This class does not enforce one entry per
                /// season.
                /// </summary>
                [global::ProtoBuf.ProtoMemberAttribute(3)]
                public global::System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangSeasonEquipData> SeasonEquipData = new global::System.Collections.Generic.List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangSeasonEquipData>();
            }
        }
    }
}

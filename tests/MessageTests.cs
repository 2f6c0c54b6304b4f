using System;
using System.IO;
using ixlavo.hotfix;
using ProtoBuf;
using Shark;
using Xunit;

/// <summary>
/// The message classes of src/Shark on the wire (protobuf-net, with the tags of their
/// [ProtoMember] attributes) and MessageInit's opcode map built from their [Message] attributes.
/// </summary>
public class MessageTests
{
    // GC_TianDaoShengYuanRank, as the server would send it: tag 1 OpenType = true, tag 2 one
    // SMDTianDaoShengYuanRank { tag 1 PlayerGuid = 300, tag 2 PlayerName = "Zhao" }.
    private static readonly byte[] s_RankBytes =
    {
        0x08, 0x01,
        0x12, 0x09,
            0x08, 0xAC, 0x02,
            0x12, 0x04, 0x5A, 0x68, 0x61, 0x6F,
    };

    [Fact]
    public void ServerMessageDecodesByItsTagsAndEncodesBack()
    {
        // OpenType and vRank are declared in two parts of the partial class (Tower.cs and
        // GC_DispatchEventList.LadderRankWorldCup.cs): both must land in the one message.
        var msg = Serializer.Deserialize<GC_DispatchEventList.GC_SearchFriend_Ret.GC_TianDaoShengYuanRank>(
            new MemoryStream(s_RankBytes));

        Assert.True(msg.OpenType);
        Assert.Single(msg.vRank);
        Assert.Equal(300L, Assert.Single(msg.vRank[0].PlayerGuid));
        Assert.Equal("Zhao", Assert.Single(msg.vRank[0].PlayerName));

        var output = new MemoryStream();
        Serializer.Serialize(output, msg);
        Assert.Equal(s_RankBytes, output.ToArray());
    }

    [Fact]
    public void OpcodeMapGivesTypeForMessageOpcodeAndBack()
    {
        var init = new MessageInit();
        init.Awake();

        Type rank = typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_TianDaoShengYuanRank);
        Assert.Equal(rank, init.GetType((ushort)934));
        Assert.Equal((ushort)934, init.GetOpcode(rank));
    }

    [Fact]
    public void NoTwoMessageClassesShareAnOpcode()
    {
        var init = new MessageInit();
        init.Awake();

        int count = 0;
        foreach (Type type in typeof(GC_DispatchEventList).Assembly.GetTypes())
        {
            object[] attrs = type.GetCustomAttributes(typeof(MessageAttribute), false);
            if (attrs.Length == 0)
            {
                continue;
            }
            ushort opcode = ((MessageAttribute)attrs[0]).Opcode;
            Assert.True(init.GetType(opcode) == type, type.FullName + " shares opcode " + opcode + " with " + init.GetType(opcode));
            count++;
        }
        Assert.True(count > 1000);
    }

    [Fact]
    public void ZeroFieldsAreWrittenAndNullStringLeftOut()
    {
        // Every "x == x" Specified property is true, so zeros go out; strStringSpecified is false
        // while the string is null, so tag 4 is left out although it is marked required.
        var item = new GC_DispatchEventList.Struct_ScriptEventItem();

        var output = new MemoryStream();
        Serializer.Serialize(output, item);

        Assert.Equal(new byte[] { 0x08, 0, 0x10, 0, 0x18, 0, 0x28, 0, 0x30, 0, 0x38, 0 }, output.ToArray());
    }
}

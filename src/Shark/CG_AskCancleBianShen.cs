/*
 * A protobuf contract with Message number 13 and no fields, so its serialized body is empty.
 */
using ProtoBuf;

namespace Shark
{
    [MessageAttribute(13)]
    [ProtoContract()]
    public class CG_AskCancleBianShen
    {
    }
}

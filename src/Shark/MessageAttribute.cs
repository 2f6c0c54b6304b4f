using System;

/// <summary>
/// Gives a message class its opcode, the number that goes before the protobuf body on the wire.
/// MessageInit reads it back to build the opcode/type map. It sits in the global namespace because
/// the message files name it as global::MessageAttribute.
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
public class MessageAttribute : Attribute
{
    public ushort Opcode { get; private set; }

    public MessageAttribute(ushort opcode)
    {
        Opcode = opcode;
    }
}

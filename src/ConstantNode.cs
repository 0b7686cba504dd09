/// <summary>
/// An expression node holding an unsigned 32-bit Value and an int Size. Emit writes the number
/// through SessionState.WriteNumber, then KnownNames.NoneValue, then an IndexedTextSegment built
/// from Size. Serialization writes Value then Size, and DeserializeBody reads them in that order.
/// </summary>
class ConstantNode : DataType
{
    internal uint Value;
    internal int Size;
    internal ConstantNode()
    {
    }
    internal ConstantNode(uint value, int size)
    {
        Value = value;
        Size = size;
    }
    internal override NodeKind Type
    {
        get
        {
            return (NodeKind)53;
        }
    }
    internal override void Emit(CodeWriter writer)
    {
        SessionState.WriteNumber(writer, Value);
        writer.Write(KnownNames.NoneValue);
        writer.Write(new IndexedTextSegment(Size));
    }
    internal override void SerializeBody(Writer writer)
    {
        writer.Write(Value);
        writer.Write(Size);
    }
    internal override void DeserializeBody(ByteReader reader)
    {
        Value = reader.ReadUInt32();
        Size = reader.ReadInt32();
    }
}

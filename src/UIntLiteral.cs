/// <summary>
/// Expression node of kind StaticMemberReference holding a uint that
/// SessionState.WriteStaticFieldName turns into a static field name on emit; serialization writes
/// and reads just that value.
/// </summary>
class UIntLiteral : DataType
{
    internal uint Value;

    internal UIntLiteral()
    {
    }

    internal UIntLiteral(uint value)
    {
        this.Value = value;
    }

    internal override NodeKind Type { get  { return NodeKind.StaticMemberReference; } }
    internal override bool IsReference { get  { return true; } }

    internal override void Emit(CodeWriter writer)
    {
        SessionState.WriteStaticFieldName(writer, Value);
    }

    internal override void SerializeBody(Writer writer)
    {
        writer.Write(Value);
    }

    internal override void DeserializeBody(ByteReader reader)
    {
        Value = reader.ReadUInt32();
    }
}

/// <summary>
/// Expression node that wraps an operand and, when IsChecked is set, emits a parenthesized keyword
/// before it. Code holds what Converter.Resolve returns for the code passed in. Serialization
/// writes the operand, then Code, then IsChecked, and reading follows the same order. Normalize
/// runs the operand through DecodeState.Simplify and then its own Normalize, keeps the result and
/// returns this node itself.
/// </summary>
class WrappedExpression : DataType
{
    internal DataType Operand;
    internal uint Code;
    internal bool IsChecked;

    internal WrappedExpression()
    {
    }

    internal WrappedExpression(DataType operand, uint code)
    {
        this.Operand = operand;
        // Code is stored already resolved; DeserializeBody reads it back as stored without calling
        // Converter again.
        Code = Converter.Resolve(code);
    }

    internal override NodeKind Type { get  { return NodeKind.WrappedExpression; } }
    internal override bool IsReference { get  { return true; } }

    internal override void Emit(CodeWriter writer)
    {
        if (IsChecked)
        {
            writer.Add(SyntaxTokens.ParenOpen);
            writer.Add(Keywords._78);
            writer.Add(SyntaxTokens.ParenClose);
        }
        Operand.Emit(writer);
    }

    internal override void SerializeBody(Writer writer)
    {
        Operand.Serialize(writer);
        writer.Write(Code);
        writer.Write(IsChecked);
    }

    internal override void DeserializeBody(ByteReader reader)
    {
        Operand = NodeFactory.ReadExpressionNode(reader);
        Code = reader.ReadUInt32();
        IsChecked = reader.ReadBool();
    }

    internal override DataType Normalize()
    {
        Operand = DecodeState.Simplify(Operand);
        Operand = Operand.Normalize();
        return this;
    }
}

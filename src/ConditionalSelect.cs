/// <summary>
/// Holds a condition and two branch expressions, and gives them the same order everywhere: Emit
/// writes the condition and then the two branches inside a bracket pair with a list separator
/// between them, serialization writes and reads the three parts in turn, and Normalize rewrites
/// each part in place before returning the same node.
/// </summary>
class ConditionalSelect : DataType
{
    internal DataType Condition;
    internal DataType WhenTrue;
    internal DataType WhenFalse;

    internal ConditionalSelect()
    {
    }

    internal ConditionalSelect(DataType condition, DataType whenTrue, DataType whenFalse)
    {
        this.Condition = condition;
        this.WhenTrue = whenTrue;
        this.WhenFalse = whenFalse;
    }

    internal override NodeKind Type { get  { return NodeKind.ConditionalSelect; } }
    /// <summary>
    /// Reports true for every instance, whatever the three parts hold.
    /// </summary>
    internal override bool IsReference { get  { return true; } }

    /// <summary>
    /// Output order is condition, token, true branch, token, false branch, token.
    /// </summary>
    internal override void Emit(CodeWriter writer)
    {
        Condition.Emit(writer);
        writer.Add(SyntaxTokens.BracketOpen);
        WhenTrue.Emit(writer);
        writer.Add(SyntaxTokens.ListSeparatorTrailingSpace);
        WhenFalse.Emit(writer);
        writer.Add(SyntaxTokens.BracketClose);
    }

    /// <summary>
    /// The order must match DeserializeBody: condition, true branch, false branch.
    /// </summary>
    internal override void SerializeBody(Writer writer)
    {
        Condition.Serialize(writer);
        WhenTrue.Serialize(writer);
        WhenFalse.Serialize(writer);
    }

    internal override void DeserializeBody(ByteReader reader)
    {
        // Each ReadExpressionNode call consumes one whole serialized expression, so reading in any
        // other order would put the parts in the wrong fields.
        Condition = NodeFactory.ReadExpressionNode(reader);
        WhenTrue = NodeFactory.ReadExpressionNode(reader);
        WhenFalse = NodeFactory.ReadExpressionNode(reader);
    }

    internal override DataType Normalize()
    {
        // Both branches pass through DecodeState.Simplify before they are normalized.
        WhenTrue = DecodeState.Simplify(WhenTrue);
        WhenFalse = DecodeState.Simplify(WhenFalse);
        // Unlike the branches, the condition takes neither Simplify nor NormalizeFinal, only
        // Normalize.
        Condition = Condition.Normalize();
        WhenTrue = WhenTrue.NormalizeFinal();
        WhenFalse = WhenFalse.NormalizeFinal();
        return this;
    }
}

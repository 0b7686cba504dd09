/// <summary>
/// An expression node for a conditional choice between two values on a condition. It prints in
/// parentheses unless NormalizeFinal has marked it inline, and it serializes its three parts
/// followed by that inline flag. When it is rebound to a boolean or condition token and its two
/// values are the constants 0 and 1, it is replaced by its condition or the negation of it.
/// </summary>
internal class ConditionalExpression : DataType
{
    internal DataType condition;
    internal DataType whenFalse;
    internal DataType whenTrue;
    private bool inline;

    internal ConditionalExpression()
    {
    }

    internal ConditionalExpression(DataType test, DataType second, DataType first)
    {
        condition = test;
        // The third constructor argument becomes whenFalse and the second becomes whenTrue; Emit
        // prints whenFalse straight after the conditional operator token.
        whenFalse = first;
        whenTrue = second;
    }

    internal override NodeKind Type
    {
        get
        {
            return NodeKind.Conditional;
        }
    }

    internal override bool IsReference
    {
        get
        {
            return true;
        }
    }

    internal override void Emit(CodeWriter writer)
    {
        if (!inline)
        {
            writer.Append(SyntaxTokens.ParenOpen);
        }
        this.condition.Emit(writer);
        writer.Append(SyntaxTokens.ConditionalOperatorPadded);
        whenFalse.Emit(writer);
        writer.Append(SyntaxTokens.SyntaxToken18);
        this.whenTrue.Emit(writer);
        if (!inline)
        {
            writer.Append(SyntaxTokens.ParenClose);
        }
    }

    internal override void SerializeBody(Writer writer)
    {
        this.condition.Serialize(writer);
        whenFalse.Serialize(writer);
        whenTrue.Serialize(writer);
        writer.Write(inline);
    }

    internal override void DeserializeBody(ByteReader reader)
    {
        this.condition = NodeFactory.ReadDataType(reader);
        whenFalse = NodeFactory.ReadDataType(reader);
        whenTrue = NodeFactory.ReadDataType(reader);
        inline = reader.ReadBool();
    }

    /// <summary>
    /// Used as a boolean, a choice between the constants 1 and 0 is its condition (or the
    /// negation).
    /// </summary>
    internal override DataType Rebind(Token token)
    {
        IntLiteral first = whenFalse as IntLiteral;
        IntLiteral second = whenTrue as IntLiteral;
        // A sum of 1 and a product of 0 hold only for the pair 0 and 1 in either order. For
        // whenFalse 0 and whenTrue 1 the call passes true, and for 1 and 0 it passes false.
        if ((token == Token.Bool || token == Token.Condition) && first != null && second != null && first.Value + second.Value == 1 && first.Value * second.Value == 0)
        {
            return TreeNavigator.Negate(condition, first.Value == 0);
        }
        return this;
    }

    internal override DataType Normalize()
    {
        // All three parts are simplified before any of them is normalized.
        condition = DecodeState.Simplify(condition);
        whenFalse = DecodeState.Simplify(whenFalse);
        whenTrue = DecodeState.Simplify(whenTrue);
        condition = condition.Normalize();
        whenFalse = whenFalse.Normalize();
        whenTrue = whenTrue.Normalize();
        return this;
    }

    internal override DataType NormalizeFinal()
    {
        // Only the final pass sets inline, so Emit drops the parentheses; a plain Normalize keeps
        // them.
        inline = true;
        return Normalize();
    }
}

/// <summary>
/// An expression that prints a keyword followed by a type reference in parentheses. It stores its
/// token, resolved once at construction, and serializes it as a single 32-bit value.
/// </summary>
internal class TokenExpression : DataType
{
    internal uint valueToken;

    internal TokenExpression()
    {
    }

    internal TokenExpression(uint token)
    {
        this.valueToken = Converter.Resolve(token);
    }

    internal override NodeKind Type
    {
        get
        {
            return NodeKind.Token;
        }
    }

    internal override void Emit(CodeWriter writer)
    {
        writer.Append(Keywords.Keyword124);
        writer.Append(SyntaxTokens.ParenOpen);
        SessionState.EmitTypeReference(writer, this.valueToken);
        writer.Append(SyntaxTokens.ParenClose);
    }

    internal override void SerializeBody(Writer writer)
    {
        writer.Write(this.valueToken);
    }

    internal override void DeserializeBody(ByteReader reader)
    {
        // The stored token is already resolved, so it is read back as is.
        this.valueToken = reader.ReadUInt32();
    }
}

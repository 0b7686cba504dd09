/// <summary>
/// A statement node that writes the Return keyword on a new line, followed by the statement end,
/// with no value.
/// </summary>
class EmptyNode : CodeNode
{
    internal EmptyNode()
    {
    }
    internal override ElementKind Type
    {
        get
        {
            return (ElementKind)26;
        }
    }
    internal override void EmitBody(CodeWriter writer)
    {
        writer.WriteOnNewLine(Keywords.Return);
        writer.Write(SyntaxTokens.StatementEnd);
    }
}

/// <summary>
/// A code node whose body is one statement: a line begun with Keywords.Break and closed by the
/// statement terminator.
/// </summary>
internal class ResourceEmitter : CodeNode
{
    internal ResourceEmitter()
    {
    }

    internal override ElementKind Type
    {
        get
        {
            return ElementKind.Resource;
        }
    }

    internal override void EmitBody(CodeWriter writer)
    {
        writer.BeginLine(Keywords.Break);
        writer.Add(SyntaxTokens.StatementEnd);
    }
}

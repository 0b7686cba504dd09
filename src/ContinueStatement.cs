/// <summary>
/// A statement node with no operands that emits the continue keyword and a statement terminator on
/// its own line.
/// </summary>
internal class ContinueStatement : CodeNode {
    internal ContinueStatement() {
    }

    internal override ElementKind Type
    {
        get{ return ElementKind.KeywordStatement;}
    }

    internal override void EmitBody(CodeWriter writer) {
        writer.BeginLine(Keywords.Continue);
        writer.Add(SyntaxTokens.StatementEnd);
    }
}

/// <summary>
/// Emits a single keyword followed by a terminating token.
/// </summary>
internal class ContinueStatement : CodeNode {
    internal ContinueStatement() {
    }

    internal override ElementKind Type
    {
        get{ return ElementKind.KeywordStatement;}
    }

    internal override void EmitBody(CodeWriter writer) {
        writer._2(Keywords.Continue);
        writer._1(SyntaxTokens.StatementEnd);
    }
}

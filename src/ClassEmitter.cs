internal class ClassEmitter {
    internal static void Emit(PooledNameSymbol symbol, CodeWriter writer) {
        writer._1(new ResourceName(AppGlobals.so._1(symbol.NameIndex)));
        writer._1(SyntaxTokens.SyntaxToken18);
        IlWriter._1(writer, symbol.chf, symbol.Flags, (int)symbol.Modifier);
    }

    private static void EmitEntry(PooledNameSymbol symbol, CodeWriter writer, EntryTable.EntryRecord entry) {
        writer._3();
        if (!(symbol.Parent is NullNode) && entry.Category == 0) Guard._1(writer, entry);
        LabelScope.Begin(writer, entry);
        IlWriter._1(writer, symbol.chf, symbol.Flags, (int)symbol.Modifier);
        if (!(symbol.Parent is NullNode) && entry.Category > 0) OperandWriter._1(writer, entry.Category, symbol.Parent as DefinitionNode);
        writer._1(new FieldNameSegment(symbol));
    }
}

internal class ClassEmitter {
    internal static void Emit(PooledNameSymbol symbol, CodeWriter writer) {
        writer.Add(new ResourceName(AppGlobals.NamePool.GetAt(symbol.NameIndex)));
        writer.Add(SyntaxTokens.SyntaxToken18);
        IlWriter.WriteDeclarationType(writer, symbol.Attributes, symbol.Flags, (int)symbol.Modifier);
    }

    private static void EmitEntry(PooledNameSymbol symbol, CodeWriter writer, EntryTable.EntryRecord entry) {
        writer.LineBreak();
        if (!(symbol.Parent is NullNode) && entry.Category == 0) Guard.WriteEntryModifiers(writer, entry);
        LabelScope.Begin(writer, entry);
        IlWriter.WriteDeclarationType(writer, symbol.Attributes, symbol.Flags, (int)symbol.Modifier);
        if (!(symbol.Parent is NullNode) && entry.Category > 0) OperandWriter.WriteExplicitInterface(writer, entry.Category, symbol.Parent as DefinitionNode);
        writer.Add(new FieldNameSegment(symbol));
    }

    /// <summary>
    /// Class view: the attributes, the declaration, then the accessors.
    /// </summary>
    internal static void EmitEntry(PooledNameSymbol symbol, CodeWriter writer) {
        if (symbol.Offset > 0) ArgumentEmitter.Emit(writer, symbol, 0);
        EmitMember(symbol, writer, 0);
    }

    internal static void EmitBody(PooledNameSymbol symbol, CodeWriter writer) {
        EmitMember(symbol, writer, 1);
    }

    /// <summary>
    /// Member view: the item is registered with the command hub before any text is written.
    /// </summary>
    internal static void EmitExit(PooledNameSymbol symbol, CodeWriter writer) {
        if (writer.MarkerList != null) CommandHub.AddItem(symbol, writer);
        EmitMember(symbol, writer, 2);
    }

    /// <summary>
    /// The modifiers come from the first accessor. The label scope is closed before the accessors,
    /// which open their own.
    /// </summary>
    private static void EmitMember(PooledNameSymbol symbol, CodeWriter writer, int how) {
        EntryTable.EntryRecord entry = MethodCompiler.FirstAccessor(symbol);
        if (entry == null) return;
        EmitEntry(symbol, writer, entry);
        LabelScope.End();
        MethodCompiler.EmitAccessors(symbol, writer, how);
    }
}

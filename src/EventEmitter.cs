/// <summary>
/// Writes a ValueItem (an event: its type is the kind byte Flags with the row Offset, its
/// accessors are its children) for the tree, a class view and the member views.
/// </summary>
internal class EventEmitter
{
    /// <summary>
    /// Tree text: the name, then the type.
    /// </summary>
    internal static void Emit(ValueItem item, CodeWriter writer)
    {
        writer.Write(new ResourceName(item.Name));
        writer.Write(SyntaxTokens.SyntaxToken18);
        IlWriter.WriteType(writer, (Token)item.Flags, item.Offset);
    }

    /// <summary>
    /// Class view: the attributes (SortOrder of them from row Size), the declaration, then the
    /// accessors.
    /// </summary>
    internal static void EmitEntry(ValueItem item, CodeWriter writer)
    {
        if (item.SortOrder > 0)
            ArgumentEmitter.Emit(writer, item, 0);
        EventEmitter.EmitMember(item, writer, 0);
    }

    internal static void EmitBody(ValueItem item, CodeWriter writer)
    {
        EventEmitter.EmitMember(item, writer, 1);
    }

    /// <summary>
    /// Member view: the item is registered with the command hub before any text is written.
    /// </summary>
    internal static void EmitExit(ValueItem item, CodeWriter writer)
    {
        if (writer.MarkerList != null)
            CommandHub.AddItem(item, writer);
        EventEmitter.EmitMember(item, writer, 2);
    }

    /// <summary>
    /// The modifiers come from the first accessor, as for a property (ClassEmitter).
    /// </summary>
    private static void EmitMember(ValueItem item, CodeWriter writer, int how)
    {
        EntryTable.EntryRecord entry = MethodCompiler.FirstAccessor(item);
        if (entry == null)
            return;
        writer.NewLine();
        if (!(item.Parent is NullNode) && entry.Category == 0)
            Guard.WriteEntryModifiers(writer, entry);
        LabelScope.Begin(writer, entry);
        writer.Write(Keywords.Event);
        IlWriter.WriteDeclarationType(writer, (Token)item.Flags, item.Offset, 0);
        if (!(item.Parent is NullNode) && entry.Category > 0)
            OperandWriter.WriteExplicitInterface(writer, entry.Category, item.Parent as DefinitionNode);
        writer.Write(new FieldNameSegment(item));
        LabelScope.End();
        MethodCompiler.EmitAccessors(item, writer, how);
    }
}

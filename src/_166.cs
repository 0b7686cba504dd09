/// <summary>
/// Writes a ValueItem (an event: its type is the kind byte Flags with the row Offset, its
/// accessors are its children) for the tree, a class view and the member views.
/// </summary>
internal class _166
{
    /// <summary>
    /// Tree text: the name, then the type.
    /// </summary>
    internal static void _1(ValueItem x, CodeWriter y)
    {
        y.Write(new ResourceName(x.Name));
        y.Write(SyntaxTokens.SyntaxToken18);
        IlWriter._1(y, (Token)x.Flags, x.Offset);
    }

    /// <summary>
    /// Class view: the attributes (SortOrder of them from row Size), the declaration, then the
    /// accessors.
    /// </summary>
    internal static void _2(ValueItem x, CodeWriter y)
    {
        if (x.SortOrder > 0)
            ArgumentEmitter.Emit(y, x, 0);
        _166.EmitMember(x, y, 0);
    }

    internal static void _3(ValueItem x, CodeWriter y)
    {
        _166.EmitMember(x, y, 1);
    }

    /// <summary>
    /// Member view: the item is registered with the command hub before any text is written.
    /// </summary>
    internal static void _4(ValueItem x, CodeWriter y)
    {
        if (y.sl != null)
            CommandHub.AddItem(x, y);
        _166.EmitMember(x, y, 2);
    }

    /// <summary>
    /// The modifiers come from the first accessor, as for a property (ClassEmitter).
    /// </summary>
    private static void EmitMember(ValueItem x, CodeWriter y, int how)
    {
        EntryTable.EntryRecord entry = MethodCompiler.FirstAccessor(x);
        if (entry == null)
            return;
        y.NewLine();
        if (!(x.Parent is NullNode) && entry.Category == 0)
            Guard.WriteEntryModifiers(y, entry);
        LabelScope.Begin(y, entry);
        y.Write(Keywords.Event);
        IlWriter._1(y, (Token)x.Flags, x.Offset, 0);
        if (!(x.Parent is NullNode) && entry.Category > 0)
            OperandWriter._1(y, entry.Category, x.Parent as DefinitionNode);
        y.Write(new FieldNameSegment(x));
        LabelScope.End();
        MethodCompiler.EmitAccessors(x, y, how);
    }
}

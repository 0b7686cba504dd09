/// <summary>
/// Writes the declaration of a delegate (ContentBlock) on one line: attributes, modifiers, the
/// keyword, then the signature of its invoke method (the child whose index the node keeps in
/// Modifiers): return type, name, parameters.
/// </summary>
internal class FieldEmitter
{
    internal static void Emit(ContentBlock x, CodeWriter y, TableBuilder.MethodEntry z)
    {
        if (z.SmallTag > 0)
            ArgumentEmitter.Emit(y, z, 0);
        y.NewLine();
        // Nested delegates (HeadingBlock) get the full access set.
        if (x is HeadingBlock)
            Guard.WriteMemberModifiers(y, z);
        else
            Guard.WriteFieldModifiers(y, z);
        y.Write(Keywords.Delegate);
        ModelNode invoke = null;
        if (x.Modifiers < x.Children.Count())
            invoke = x.Children.GetItem(x.Modifiers) as ModelNode;
        if (invoke == null)
        {
            y.Write(new ClassNameSegment(x));
            y.Write(SyntaxTokens.StatementEnd);
            return;
        }
        EntryTable.EntryRecord entry = invoke.Definition;
        IlWriter.WriteDeclarationType(y, entry.ReturnKind, entry.Size, (int) entry.Priority);
        y.Write(new ClassNameSegment(x));
        y.Write(SyntaxTokens.ParenOpen);
        System.Collections.ArrayList records = ResourceTable.ParamsTable.entries;
        for (int i = 0; i < entry.Layer; i++)
        {
            FlagRecordCollection.FlagRecord parameter = records[entry.Start + i] as FlagRecordCollection.FlagRecord;
            if (i > 0)
                y.Write(SyntaxTokens.ListSeparatorTrailingSpace);
            if (parameter.Priority > 0)
                ArgumentEmitter.Emit(y, parameter, DefinitionStyle.Parameter);
            if (parameter.HasFirstFlag())
                y.Write(parameter.HasSecondFlag() ? Keywords._83 : Keywords._97);
            IlWriter.WriteDeclarationType(y, parameter.Category, parameter.Length, (int) parameter.Mode);
            y.Write(new ControlNameSegment(parameter));
        }
        y.Write(SyntaxTokens.ParenClose);
        y.Write(SyntaxTokens.StatementEnd);
    }
}

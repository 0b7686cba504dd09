/// <summary>
/// Writes the declaration of a delegate (ContentBlock) on one line: attributes, modifiers, the
/// keyword, then the signature of its invoke method (the child whose index the node keeps in
/// Modifiers): return type, name, parameters.
/// </summary>
internal class FieldEmitter
{
    internal static void Emit(ContentBlock block, CodeWriter writer, TableBuilder.MethodEntry type)
    {
        if (type.SmallTag > 0)
            ArgumentEmitter.Emit(writer, type, 0);
        writer.NewLine();
        // Nested delegates (HeadingBlock) get the full access set.
        if (block is HeadingBlock)
            Guard.WriteMemberModifiers(writer, type);
        else
            Guard.WriteFieldModifiers(writer, type);
        writer.Write(Keywords.Delegate);
        ModelNode invoke = null;
        if (block.Modifiers < block.Children.Count())
            invoke = block.Children.GetItem(block.Modifiers) as ModelNode;
        if (invoke == null)
        {
            writer.Write(new ClassNameSegment(block));
            writer.Write(SyntaxTokens.StatementEnd);
            return;
        }
        EntryTable.EntryRecord entry = invoke.Definition;
        IlWriter.WriteDeclarationType(writer, entry.ReturnKind, entry.Size, (int) entry.Priority);
        writer.Write(new ClassNameSegment(block));
        writer.Write(SyntaxTokens.ParenOpen);
        System.Collections.ArrayList records = ResourceTable.ParamsTable.entries;
        for (int i = 0; i < entry.Layer; i++)
        {
            FlagRecordCollection.FlagRecord parameter = records[entry.Start + i] as FlagRecordCollection.FlagRecord;
            if (i > 0)
                writer.Write(SyntaxTokens.ListSeparatorTrailingSpace);
            if (parameter.Priority > 0)
                ArgumentEmitter.Emit(writer, parameter, DefinitionStyle.Parameter);
            if (parameter.HasFirstFlag())
                writer.Write(parameter.HasSecondFlag() ? Keywords._83 : Keywords._97);
            IlWriter.WriteDeclarationType(writer, parameter.Category, parameter.Length, (int) parameter.Mode);
            writer.Write(new ControlNameSegment(parameter));
        }
        writer.Write(SyntaxTokens.ParenClose);
        writer.Write(SyntaxTokens.StatementEnd);
    }
}

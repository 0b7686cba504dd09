/// <summary>
/// Base for items backed by a TypeDefsTable entry. Saves the table index and a modifier byte.
/// </summary>
abstract class DefinitionNode : TreeItem
{
    internal TableBuilder.MethodEntry Definition;
    internal byte Modifiers;

    internal override string Name { get  { return AppGlobals.NamePool.GetAt(Definition.NameIndex); } set  { AppGlobals.NamePool.SetAt(Definition.NameIndex, value); } }

    internal override void Save(Writer writer)
    {
        writer.Write(Definition.Number);
        writer.Write(Modifiers);
    }

    internal override void Load(InputStream input)
    {
        int index = input.ReadInt32();
        // TypeDefsTable must already be loaded. The record is then linked back to this node.
        Definition = ResourceTable.TypeDefsTable.entries[index] as TableBuilder.MethodEntry;
        Definition.Node = this;
        Modifiers = input.ReadByte();
    }

    internal override bool IsPersistent { get  { return true; } }
    internal override bool IsReference { get  { return true; } }
    internal override bool IsModifiable { get  { return true; } }
}

internal class SymbolElement : TreeItem
{
    internal Layout.FieldRow Element;

    /// <summary>
    /// The name is not kept on this item. It is read from and written to AppGlobals.NamePool keyed
    /// by Element.NameIndex.
    /// </summary>
    internal override string Name
    {
        get
        {
            return AppGlobals.NamePool.GetAt(Element.NameIndex);
        }
        set
        {
            AppGlobals.NamePool.SetAt(Element.NameIndex, value);
        }
    }

    internal override TreeItemKind Kind { get { return TreeItemKind.Symbol; } }

    internal override int ImageIndex { get { return Icons.ImageIndex10; } }

    /// <summary>
    /// Load treats the saved number as a FieldsTable index and links that element back to this item,
    /// so the number must be the element's index there.
    /// </summary>
    internal override void Save(Writer writer)
    {
        writer.Write(Element.Number);
    }

    internal override void Load(InputStream reader)
    {
        int index = reader.ReadInt32();
        Element = ResourceTable.FieldsTable.entries[index] as Layout.FieldRow;
        ((RecordItem)Element).Node = this;
    }

    internal override bool IsPersistent { get { return true; } }

    internal override bool Activate()
    {
        FontEmitter.EmitTreeText(this, TreeItem.Context, Element);

        return true;
    }

    internal override void EmitEntry(CodeWriter writer)
    {
        FontEmitter.EmitDeclaration(this, writer, Element);
    }
}

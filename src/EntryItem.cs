/// <summary>
/// A tree item backed by a method definition record. Its name lives in the shared name pool under
/// the record's resource id, and its three emit methods pass the record to InstructionEmitter in
/// different forms. Save writes only the record's entry index and a state byte. Load reads them in
/// the same order, finds the record in the MethodDefs table and links the record back to this node.
/// </summary>
internal class EntryItem : TreeItem
{
    internal EntryTable.EntryRecord symbol;
    internal byte state;

    internal override string Name
    {
        get
        {
            return AppGlobals.NamePool.GetAt(this.symbol.ResourceId);
        }
        set
        {
            AppGlobals.NamePool.SetAt(this.symbol.ResourceId, value);
        }
    }

    internal override TreeItemKind Kind
    {
        get
        {
            return TreeItemKind.Entry;
        }
    }

    internal override void Save(Writer writer)
    {
        writer.Write(this.symbol.EntryIndex);
        writer.Write(state);
    }

    internal override void Load(InputStream reader)
    {
        int entryIndex = reader.ReadInt32();
        // The index must lie within the MethodDefs table, so Load must run after that table is
        // filled.
        this.symbol = ResourceTable.MethodDefsTable.entries[entryIndex] as EntryTable.EntryRecord;
        // The back-link lets code that holds the record find this tree node.
        this.symbol.Node = this;
        state = reader.ReadByte();
    }

    internal override bool IsPersistent
    {
        get
        {
            return true;
        }
    }

    internal override bool IsBound
    {
        get
        {
            return true;
        }
    }

    internal override bool IsRelevant
    {
        get
        {
            return true;
        }
    }

    internal override bool IsModifiable
    {
        get
        {
            return true;
        }
    }

    internal override bool Activate()
    {
        InstructionEmitter.Activate(this, TreeItem.Context, this.symbol);
        return true;
    }

    internal override void EmitEntry(CodeWriter writer)
    {
        InstructionEmitter.EmitWithPrologue(this, writer, this.symbol);
    }

    internal override void EmitBody(CodeWriter writer)
    {
        InstructionEmitter.EmitPlain(this, writer, this.symbol);
    }

    internal override void EmitExit(CodeWriter writer)
    {
        InstructionEmitter.EmitWithSync(this, writer, this.symbol);
    }
}

partial class ValueItem : TreeItem
{
    internal int NameId;
    internal byte Flags;
    internal int Offset;
    internal bool IsLocked;
    internal bool IsHidden;
    internal short SortOrder;
    internal int Size;

    /// <summary>
    /// The name comes from NamePool by NameId; setting it goes through ControlHelper.Rename instead
    /// of writing the pool directly.
    /// </summary>
    internal override string Name
    {
        get
        {
            return AppGlobals.NamePool.GetAt(NameId);
        }

        set
        {
            ControlHelper.Rename(this, value);
        }
    }

    internal override TreeItemKind Kind { get  { return TreeItemKind.ed; } }
    internal override int ImageIndex { get  { return Icons.ImageIndex7; } }
    internal override bool IsExpandable { get  { return false; } }
    internal override bool HasChildren { get  { return true; } }

    /// <summary>
    /// Writes seven fields in a fixed order and width, and Load must read them in the same
    /// sequence.
    /// </summary>
    internal override void Save(Writer writer)
    {
        writer.Write(NameId);
        writer.Write(Flags);
        writer.Write(Offset);
        writer.Write(IsLocked);
        writer.Write(IsHidden);
        writer.Write(SortOrder);
        writer.Write(Size);
    }

    internal override void Load(InputStream input)
    {
        NameId = input.ReadInt32();
        Flags = input.ReadByte();
        Offset = input.ReadInt32();
        IsLocked = input.ReadBoolean();
        IsHidden = input.ReadBoolean();
        SortOrder = input.ReadInt16();
        Size = input.ReadInt32();
    }

    internal override bool IsPersistent { get  { return true; } }
    /// <summary>
    /// True only when the parent is not a NullNode and the item is locked or hidden: for example, a
    /// hidden, unlocked item under any other parent gives true.
    /// </summary>
    internal override bool IsBound { get  { return !(Parent is NullNode) && (IsLocked || IsHidden); } }
    internal override bool IsRelevant { get  { return IsBound; } }
    internal override bool IsModifiable { get  { return false; } }

    /// <summary>
    /// Writes into the shared Context and returns true, so GetDisplayName uses the emitted text
    /// instead of Name.
    /// </summary>
    internal override bool Activate()
    {
        EventEmitter.Emit(this, Context);
        return true;
    }

    internal override void EmitEntry(CodeWriter writer)
    {
        EventEmitter.EmitEntry(this, writer);
    }

    internal override void EmitBody(CodeWriter writer)
    {
        EventEmitter.EmitBody(this, writer);
    }

    internal override void EmitExit(CodeWriter writer)
    {
        EventEmitter.EmitExit(this, writer);
    }
}

partial class SavedItem : TreeItem
{
    /// <summary>
    /// The first byte written by Save and read by Load.
    /// </summary>
    internal byte Access;
    // The return type's kind; Flags is its row and Level its modifiers.
    internal byte Modifier;
    internal int Flags;
    internal byte Level;
    /// <summary>
    /// Each entry is stored as a Tag byte, a Value int and a Size byte, preceded by an int count.
    /// </summary>
    internal ItemEntry[] Items;
    internal short Code;
    internal int Extra;
    /// <summary>
    /// Every instance reports the shared itemName, and the setter ignores assignments.
    /// </summary>
    internal override string Name
    {
        get
        {
            return itemName;
        }
        set
        {
        }
    }
    internal override TreeItemKind Kind
    {
        get
        {
            return (TreeItemKind)19;
        }
    }
    internal override bool IsRoot
    {
        get
        {
            return true;
        }
    }
    internal override int ImageIndex
    {
        get
        {
            return Icons.ImageIndex16;
        }
    }
    internal override bool IsExpandable
    {
        get
        {
            return false;
        }
    }
    /// <summary>
    /// Reports children even though IsExpandable is false and IsRoot is true.
    /// </summary>
    internal override bool HasChildren
    {
        get
        {
            return true;
        }
    }
    /// <summary>
    /// The field order here must match Load exactly: Access, Modifier, Flags, Level, the item count
    /// and entries, Code, Extra.
    /// </summary>
    internal override void Save(Writer writer)
    {
        writer.Write(Access);
        writer.Write(Modifier);
        writer.Write(Flags);
        writer.Write(Level);
        if (Items != null)
        {
            writer.Write(Items.Length);
            for (int i = 0; i < Items.Length; i++)
            {
                writer.Write(Items[i].Tag);
                writer.Write(Items[i].Value);
                writer.Write(Items[i].Size);
            }
        }
        else
        {
            // A null Items is written as count 0. Load does not assign Items for a zero count, so
            // null and an empty array read back the same way.
            writer.Write(0);
        }
        writer.Write(Code);
        writer.Write(Extra);
    }
    internal override void Load(InputStream reader)
    {
        Access = reader.ReadByte();
        Modifier = reader.ReadByte();
        Flags = reader.ReadInt32();
        Level = reader.ReadByte();
        int count = reader.ReadInt32();
        // A zero or negative count leaves Items as it was.
        if (count > 0)
        {
            Items = new ItemEntry[count];
            for (int i = 0; i < count; i++)
            {
                Items[i].Tag = reader.ReadByte();
                Items[i].Value = reader.ReadInt32();
                Items[i].Size = reader.ReadByte();
            }
        }
        Code = reader.ReadInt16();
        Extra = reader.ReadInt32();
    }
    internal override bool IsPersistent
    {
        get
        {
            return true;
        }
    }
    /// <summary>
    /// False only when Parent is a NullNode. Any other parent, including null, counts as bound.
    /// </summary>
    internal override bool IsBound
    {
        get
        {
            if (Parent is NullNode)
            {
                return false;
            }
            return true;
        }
    }
    internal override bool IsRelevant
    {
        get
        {
            // ToggleRunAction emits the exit code only when this is true.
            return IsBound;
        }
    }
    internal override bool IsModifiable
    {
        get
        {
            return true;
        }
    }
    /// <summary>
    /// Writes the signature through IndexerWriter using the shared TreeItem.Context, and always
    /// reports success.
    /// </summary>
    internal override bool Activate()
    {
        IndexerWriter.WriteSignature(this, TreeItem.Context);
        return true;
    }
    internal override void EmitEntry(CodeWriter writer)
    {
        IndexerWriter.WriteEntry(this, writer);
    }
    internal override void EmitBody(CodeWriter writer)
    {
        IndexerWriter.WriteBody(this, writer);
    }
    internal override void EmitExit(CodeWriter writer)
    {
        IndexerWriter.WriteExit(this, writer);
    }
    /// <summary>
    /// Read once from Strings when the type is initialized and shared by all instances.
    /// </summary>
    private static string itemName = Strings.MethodItemName();
}

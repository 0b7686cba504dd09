partial class ModifierTable : ResourceTable
{
    internal ModifierTable(RecordContext context) : base(context) {}

    internal override void WriteTable(Writer writer)
    {
        // The count leaves out entry 0, which is not written; rows 1 onward follow in list order.
        writer.Write(this.entries.Count - 1);
        for (int i = 1; i < this.entries.Count; ++i)
        {
            ModifierTable.ModifierEntry entry = this.entries[i] as ModifierTable.ModifierEntry;
            writer.Write(entry.Flags);
            writer.Write(entry.SubFlags);
            writer.Write(entry.DefinitionIndex);
            writer.Write(entry.NameIndex);
            // ValueKind goes out as one byte and Kind as its own byte. ReadTable reads all nine
            // fields back in exactly this order and width, so the two methods must change
            // together.
            writer.Write((byte)entry.ValueKind);
            writer.Write(entry.Offset);
            writer.Write(entry.Kind);
            writer.Write(entry.Rank);
            writer.Write(entry.Size);
        }
    }

    internal override void ReadTable(InputStream input)
    {
        // Each row read is appended after the entries already present.
        int count = input.ReadInt32();
        for (int i = 0; i < count; ++i)
        {
            ModifierTable.ModifierEntry entry = new ModifierTable.ModifierEntry();
            entry.Flags = input.ReadByte();
            entry.SubFlags = input.ReadByte();
            entry.DefinitionIndex = input.ReadInt32();
            entry.NameIndex = input.ReadInt32();
            entry.ValueKind = (Token)input.ReadByte();
            entry.Offset = input.ReadInt32();
            entry.Kind = input.ReadByte();
            entry.Rank = input.ReadInt16();
            entry.Size = input.ReadInt32();
            entries.Add(entry);
        }
    }

    internal partial class ModifierEntry
    {
        internal byte Flags;
        internal byte SubFlags;
        internal int DefinitionIndex;
        internal int NameIndex;
        // The type: its kind, its row (Offset) and its modifiers (Kind).
        internal Token ValueKind;
        internal int Offset;
        internal byte Kind;
        internal short Rank;
        internal int Size;

        [System.Runtime.CompilerServices.SpecialName]
        internal bool IsPublic()
        {
            // Flags bit 0 is public, bit 1 static and bit 2 sealed; for example, Flags 6 is static
            // and sealed but not public.
            return (Flags & 1) != 0;
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal bool IsStatic()
        {
            return (Flags & 2) != 0;
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal bool IsSealed()
        {
            return (Flags & 4) != 0;
        }

        /// <summary>
        /// Sets only bit 0 and leaves the static and sealed bits as they were.
        /// </summary>
        internal void MarkPublic()
        {
            Flags |= 1;
        }

        /// <summary>
        /// Pushes this entry's own name, then lets the TypeRefsTable row at DefinitionIndex push
        /// its parts into the same builder. NameBuilder.ToString joins parts with the last pushed
        /// first, so this name ends up after whatever that row pushes.
        /// </summary>
        internal void EmitDefinition(NameBuilder builder, bool fullNames)
        {
            builder.Push(AppGlobals.NamePool.GetAt(NameIndex));
            (ResourceTable.TypeRefsTable.entries[DefinitionIndex] as TypeRefTable.TypeRefRow).WriteName(builder, fullNames);
        }
    }
}

/// <summary>
/// Reads rows made of a UInt16 flags value, a name index and a signature index. In ReadEntries,
/// each index is 2 or 4 bytes as chosen by the header's string and blob index sizes. Build rereads
/// the rows from Offset with widths passed from UseLongOffset and UseLongSize. It stores the flags
/// at 1-based slots of tables.Flags, leaving slot 0 unused, and adds field rows numbered from 1.
/// ComputeSize adds 2 bytes of flags to the sizes of both indexes.
/// </summary>
internal class PairTableSection : RecordBase {
    internal PairTableSection(ModuleContext context) : base(context) {
    }

    internal override BlockKind RecordType
    {
        get{ return BlockKind.Field;}
    }

    internal override void ReadEntries(ByteReader reader) {
        bool smallName = Options.HeaderInfo.SmallStringIndexes();
        bool smallSignature = Options.HeaderInfo.SmallBlobIndexes();
        for (int i = 0; i < Count; i++) {
            PairEntry entry = new PairEntry();
            entry.Flags = reader.ReadUInt16();
            entry.NameIndex = reader.ReadCount(smallName);
            entry.SignatureIndex = reader.ReadCount(smallSignature);
            Entries.Add(entry);
        }
    }

    internal override void ComputeSize() {
        ComputedSize = 2 + GetIndexSize(UseLongOffset) + GetIndexSize(UseLongSize);
    }

    internal void Build(Layout layout, ByteReader reader, LookupTables tables) {
        reader.SetPosition(Offset);
        tables.Flags = new ushort[Count + 1];
        for (int i = 0; i < Count; i++) {
            Layout.FieldRow field = new Layout.FieldRow();
            field.Number = i + 1;
            tables.Flags[i + 1] = reader.ReadUInt16();
            field.NameIndex = reader.ReadCount(UseLongOffset);
            field.Signature = reader.ReadCount(UseLongSize);
            layout.entries.Add(field);
        }
    }

    internal class PairEntry {
        internal ushort Flags;
        internal int NameIndex;
        internal int SignatureIndex;
    }
}

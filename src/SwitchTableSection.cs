/// <summary>
/// The association index carries a tag in its low bit. Tag 0 yields code 20 and tag 1 yields code
/// 23. The rest of the bits are the row.
/// </summary>
internal class SwitchTableSection : RecordBase {
    private bool useLongMethod;
    private bool useLongAssociation;

    internal SwitchTableSection(ModuleContext context) : base(context) {
    }

    internal override BlockKind RecordType
    {
        get{ return BlockKind.MethodSemantics;}
    }

    internal override void ReadEntries(ByteReader reader) {
        bool longMethod = Options.MethodTable.FitsIn16Bits();
        // The association index is narrow (true) only when both referenced tables fit in 15 bits,
        // one bit holding the tag.
        bool longAssociation = Options.Events.FitsIn15Bits() && Options.ListTable.FitsIn15Bits();
        for (int i = 0; i < Count; i++) {
            SwitchEntry entry = new SwitchEntry();
            entry.Key = reader.ReadUInt16();
            entry.Flag = reader.ReadCount(longMethod);
            int raw = reader.ReadCount(longAssociation);
            int tag = raw & 1;
            int kind = tag;
            switch (kind) {
                case 0: entry.Code = 20; break;
                case 1: entry.Code = 23; break;
                default: entry.Code = 255; break;
            }
            // Example: raw 7 gives tag 1, so code 23 and Extra 3.
            entry.Extra = (int)((uint)raw >> 1);
            Entries.Add(entry);
        }
    }

    internal override void ComputeSize() {
        this.useLongMethod = Options.MethodTable.FitsIn16Bits();
        this.useLongAssociation = Options.Events.FitsIn15Bits() && Options.ListTable.FitsIn15Bits();
        ComputedSize = 2 + GetIndexSize(this.useLongMethod) + GetIndexSize(this.useLongAssociation);
    }

    internal class SwitchEntry {
        internal ushort Key;
        internal int Flag;
        internal int Extra;
        internal byte Code;
    }
}

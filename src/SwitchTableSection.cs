/// <summary>
/// The association index carries a tag in its low bit. Tag 0 yields table 20 (Event) and tag 1
/// table 23 (Property). The rest of the bits are the row.
/// </summary>
internal class SwitchTableSection : RecordBase {
    private bool smallMethodIndex;
    private bool smallAssociationIndex;

    internal SwitchTableSection(ModuleContext context) : base(context) {
    }

    internal override BlockKind RecordType
    {
        get{ return BlockKind.MethodSemantics;}
    }

    internal override void ReadEntries(ByteReader reader) {
        bool smallMethod = Options.MethodTable.FitsIn16Bits();
        // The association index is narrow (true) only when both referenced tables fit in 15 bits,
        // one bit holding the tag.
        bool smallAssociation = Options.Events.FitsIn15Bits() && Options.PropertyTable.FitsIn15Bits();
        for (int i = 0; i < Count; i++) {
            SwitchEntry entry = new SwitchEntry();
            entry.Semantics = reader.ReadUInt16();
            entry.Method = reader.ReadCount(smallMethod);
            int raw = reader.ReadCount(smallAssociation);
            int tag = raw & 1;
            switch (tag) {
                case 0: entry.AssociationTable = (byte)BlockKind.Event; break;
                case 1: entry.AssociationTable = (byte)BlockKind.Property; break;
                default: entry.AssociationTable = (byte)BlockKind.Invalid; break;
            }
            // Example: raw 7 gives tag 1, so table 23 and AssociationIndex 3.
            entry.AssociationIndex = (int)((uint)raw >> 1);
            Entries.Add(entry);
        }
    }

    internal override void ComputeSize() {
        this.smallMethodIndex = Options.MethodTable.FitsIn16Bits();
        this.smallAssociationIndex = Options.Events.FitsIn15Bits() && Options.PropertyTable.FitsIn15Bits();
        ComputedSize = 2 + GetIndexSize(this.smallMethodIndex) + GetIndexSize(this.smallAssociationIndex);
    }

    internal class SwitchEntry {
        internal ushort Semantics;
        internal int Method;
        internal int AssociationIndex;
        internal byte AssociationTable;
    }
}

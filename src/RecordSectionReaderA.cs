/// <summary>
/// Reads the TypeDef table rows.
/// </summary>
internal class RecordSectionReaderA : RecordBase
{
    private bool smallExtends;
    private bool smallFields;
    private bool smallMethods;

    internal RecordSectionReaderA(ModuleContext data)
        : base(data)
    {
    }

    internal override BlockKind RecordType
    {
        get
        {
            return BlockKind.TypeDef;
        }
    }

    internal override void ReadEntries(ByteReader reader)
    {
        // Each flag picks the short or long form of one column, based on the size of the heap or
        // table it refers to.
        bool flag = Options.HeaderInfo._3();
        // This column is a coded index. Its 2-bit tag leaves 14 bits for the row, so every target
        // table must fit in 14 bits for the short form.
        bool flag2 = ((Options.TypeDefTable.FitsIn14Bits() && Options.TypeRefTable.FitsIn14Bits()) && Options.TypeSpecTable.FitsIn14Bits());
        bool flag3 = Options.FieldTable.FitsIn16Bits();
        bool flag4 = Options.MethodTable.FitsIn16Bits();

        for (int i = 0; i < Count; i++)
        {
            RecordSectionReaderA.Entry item = new RecordSectionReaderA.Entry();
            item.Id = reader.ReadUInt32();
            item.Flags = reader.ReadCount(flag);
            item.Extra = reader.ReadCount(flag);

            int val = reader.ReadCount(flag2);

            // The low two bits hold the tag and the rest hold the row number. For example, val=9
            // gives tag 1 and row 2.
            int opt1 = val & 3;

            switch (opt1)
            {
                case 0:
                    item.ByteSize = 2;
                    break;

                case 1:
                    item.ByteSize = 1;
                    break;

                case 2:
                    item.ByteSize = 27;
                    break;

                default:
                    item.ByteSize = 255;
                    break;
            }

            item.Position = val >> 2;
            item.Length = reader.ReadCount(flag3);
            item.Count = reader.ReadCount(flag4);

            Entries.Add(item);
        }
    }

    internal override void ComputeSize()
    {
        this.smallExtends = ((Options.TypeDefTable.FitsIn14Bits() && Options.TypeRefTable.FitsIn14Bits()) && Options.TypeSpecTable.FitsIn14Bits());
        this.smallFields = Options.FieldTable.FitsIn16Bits();
        this.smallMethods = Options.MethodTable.FitsIn16Bits();

        // Row width is a 4-byte flags field, two heap indexes, the coded extends index, the field
        // list and the method list. ComputeSize must run before ReadTable because ReadTable uses
        // the cached flags.
        ComputedSize = 4 + (this.GetIndexSize(UseLongOffset) * 2) + this.GetIndexSize(this.smallExtends) + this.GetIndexSize(this.smallFields) + this.GetIndexSize(this.smallMethods);
    }

    internal void ReadTable(TableBuilder builder, ByteReader reader, LookupTables tables)
    {
        reader.SetPosition(Offset);
        // Rows are numbered from 1, so slot 0 of Checksums stays unused and the array holds
        // Count+1 entries.
        tables.Checksums = new uint[Count + 1];

        for (int i = 0; i < Count; i++)
        {
            TableBuilder.MethodEntry wgroup = new TableBuilder.MethodEntry();
            wgroup.Number = i + 1;
            tables.Checksums[i + 1] = reader.ReadUInt32();
            wgroup.NameIndex = reader.ReadCount(UseLongOffset);
            wgroup.Slot = reader.ReadCount(UseLongOffset);

            // Same coded-index split as in ReadEntries: a 2-bit tag, then the row in the remaining
            // bits.
            int val = reader.ReadCount(this.smallExtends);

            int opt1 = val & 3;

            switch (opt1)
            {
                case 0:
                    wgroup.bws = 2;
                    break;

                case 1:
                    wgroup.bws = 1;
                    break;

                case 2:
                    wgroup.bws = 27;
                    break;

                default:
                    wgroup.bws = 255;
                    break;
            }

            wgroup.Token = val >> 2;
            wgroup.ExtraB = reader.ReadCount(this.smallFields);
            wgroup.ExtraC = reader.ReadCount(this.smallMethods);

            builder.entries.Add(wgroup);
        }
    }

    internal class Entry
    {
        internal uint Id;
        internal int Flags;
        internal int Extra;
        internal int Position;
        internal int Length;
        internal int Count;
        internal int ByteSize;
    }
}

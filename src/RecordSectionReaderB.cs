/// <summary>
/// Reads the Constant table rows.
/// </summary>
internal class RecordSectionReaderB : RecordBase
{
    private bool smallParent;

    internal RecordSectionReaderB(ModuleContext data)
        : base(data)
    {
    }

    internal override BlockKind RecordType
    {
        get
        {
            return BlockKind.Constant;
        }
    }

    internal override void ReadEntries(ByteReader reader)
    {
        // A coded parent index with a 2-bit tag. All three target tables must fit in 14 bits for
        // the 2-byte form.
        bool flag = (Options.ParamTable.FitsIn14Bits() && Options.FieldTable.FitsIn14Bits()) && Options.ListTable.FitsIn14Bits();
        bool flag2 = Options.HeaderInfo._5();

        for (int i = 0; i < Count; i++)
        {
            RecordSectionReaderB.Slot item = new RecordSectionReaderB.Slot();
            item.Tag = reader.ReadByte();
            // Skips the padding byte that follows the type byte. ComputedSize counts these two
            // bytes as the 2.
            reader.ReadByte();

            int val = reader.ReadCount(flag);

            // The low two bits choose the tag and the rest hold the row. For example, val=6 gives
            // tag 2 and row 1.
            int opt1 = val & 3;

            switch (opt1)
            {
                case 0:
                    item.Size2 = 4;
                    break;

                case 1:
                    item.Size2 = 8;
                    break;

                case 2:
                    item.Size2 = 23;
                    break;

                default:
                    item.Size2 = 255;
                    break;
            }

            item.Offset = val >> 2;
            item.Extra = reader.ReadCount(flag2);

            Entries.Add(item);
        }
    }

    internal override void ComputeSize()
    {
        this.smallParent = ((Options.ParamTable.FitsIn14Bits() && Options.FieldTable.FitsIn14Bits()) && Options.ListTable.FitsIn14Bits());
        ComputedSize = 2 + this.GetIndexSize(this.smallParent) + this.GetIndexSize(UseLongSize);
    }

    internal class Slot
    {
        internal byte Tag;
        internal int Offset;
        internal int Extra;
        internal int Size2;
    }
}

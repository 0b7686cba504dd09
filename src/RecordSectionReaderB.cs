/// <summary>
/// Reads Count rows into Slot objects: a one-byte type, one byte that is read and dropped, a coded
/// parent index and a value index. The parent index is short only when the Param, Field and
/// Property tables all fit in 14 bits, leaving room for two tag bits. Its low two bits select
/// Field, Param or Property, with 3 giving Invalid, and the remaining bits give the row; 13 gives
/// Param row 3. ComputeSize uses the same parent check and sizes a row as 2 bytes plus the parent
/// and UseLongSize index widths.
/// </summary>
internal class RecordSectionReaderB : RecordBase
{
    private bool smallParent;

    internal RecordSectionReaderB(ModuleContext context)
        : base(context)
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
        bool smallParentIndex = (Options.ParamTable.FitsIn14Bits() && Options.FieldTable.FitsIn14Bits()) && Options.PropertyTable.FitsIn14Bits();
        bool smallBlob = Options.HeaderInfo.SmallBlobIndexes();

        for (int i = 0; i < Count; i++)
        {
            RecordSectionReaderB.Slot item = new RecordSectionReaderB.Slot();
            item.Type = reader.ReadByte();
            reader.ReadByte();

            int coded = reader.ReadCount(smallParentIndex);

            // The low two bits choose the tag and the rest hold the row. For example, coded=6 gives
            // tag 2 and row 1.
            int tag = coded & 3;

            switch (tag)
            {
                case 0:
                    item.ParentTable = (int)BlockKind.Field;
                    break;

                case 1:
                    item.ParentTable = (int)BlockKind.Param;
                    break;

                case 2:
                    item.ParentTable = (int)BlockKind.Property;
                    break;

                default:
                    item.ParentTable = (int)BlockKind.Invalid;
                    break;
            }

            item.ParentIndex = coded >> 2;
            item.ValueIndex = reader.ReadCount(smallBlob);

            Entries.Add(item);
        }
    }

    internal override void ComputeSize()
    {
        this.smallParent = ((Options.ParamTable.FitsIn14Bits() && Options.FieldTable.FitsIn14Bits()) && Options.PropertyTable.FitsIn14Bits());
        ComputedSize = 2 + this.GetIndexSize(this.smallParent) + this.GetIndexSize(UseLongSize);
    }

    internal class Slot
    {
        internal byte Type;
        internal int ParentIndex;
        internal int ValueIndex;
        internal int ParentTable;
    }
}

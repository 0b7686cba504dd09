/// <summary>
/// Rows of a 32-bit value and an index whose width follows the Field table.
/// </summary>
internal class PairTable : RecordBase
{
    private bool shortFields;

    internal PairTable(ModuleContext context) : base(context)
    {
    }

    internal override BlockKind RecordType => BlockKind.FieldLayout;

    internal override void ReadEntries(ByteReader reader)
    {
        // The index is narrow when the Field table fits in 16 bits; ComputeSize uses the same check.
        bool narrow = Options.FieldTable.FitsIn16Bits();
        for (int i = 0; i < Count; i++)
        {
            PairTable.Pair pair = new PairTable.Pair();
            pair.offset = reader.ReadInt32();
            pair.field = reader.ReadCount(narrow);
            Entries.Add(pair);
        }
    }

    internal override void ComputeSize()
    {
        this.shortFields = Options.FieldTable.FitsIn16Bits();
        ComputedSize = 4 + this.GetIndexSize(this.shortFields);
    }

    internal class Pair
    {
        internal int offset;
        internal int field;

        public Pair()
        {
        }
    }
}

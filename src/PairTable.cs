/// <summary>
/// Rows of a 32-bit value and an index whose width follows the Field table.
/// </summary>
internal class PairTable : RecordBase
{
    private bool shortValues;

    internal PairTable(ModuleContext context) : base(context)
    {
    }

    internal override BlockKind RecordType => BlockKind.Pairs;

    internal override void ReadEntries(ByteReader reader)
    {
        // The index is narrow when the Field table fits in 16 bits; ComputeSize uses the same check.
        bool narrow = Options.FieldTable.FitsIn16Bits();
        for (int i = 0; i < Count; i++)
        {
            PairTable.Pair pair = new PairTable.Pair();
            pair.firstValue = reader.ReadInt32();
            pair.secondValue = reader.ReadCount(narrow);
            Entries.Add(pair);
        }
    }

    internal override void ComputeSize()
    {
        this.shortValues = Options.FieldTable.FitsIn16Bits();
        ComputedSize = 4 + this.GetIndexSize(this.shortValues);
    }

    internal class Pair
    {
        internal int firstValue;
        internal int secondValue;

        public Pair()
        {
        }
    }
}

/// <summary>
/// Reads fixed-width rows of a table section in two ways. ReadEntries reads Count rows of a
/// four-byte flags value, name and namespace indexes, a coded extends index, and field and method
/// list indexes into Entry objects. ReadTable seeks to Offset and fills TableBuilder.MethodEntry
/// rows plus tables.Checksums, sized Count+1 so row numbers start at 1. In the coded index the low
/// two bits pick TypeDef, TypeRef or TypeSpec, with 3 giving Invalid, and the rest is the row; 14
/// gives TypeSpec row 3. ReadTable uses the widths cached by ComputeSize, so ComputeSize must run
/// first.
/// </summary>
internal class RecordSectionReaderA : RecordBase
{
    private bool smallExtends;
    private bool smallFields;
    private bool smallMethods;

    internal RecordSectionReaderA(ModuleContext context)
        : base(context)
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
        bool smallStrings = Options.HeaderInfo.SmallStringIndexes();
        bool smallExtendsIndex = ((Options.TypeDefTable.FitsIn14Bits() && Options.TypeRefTable.FitsIn14Bits()) && Options.TypeSpecTable.FitsIn14Bits());
        bool smallFieldList = Options.FieldTable.FitsIn16Bits();
        bool smallMethodList = Options.MethodTable.FitsIn16Bits();

        for (int i = 0; i < Count; i++)
        {
            RecordSectionReaderA.Entry item = new RecordSectionReaderA.Entry();
            item.Flags = reader.ReadUInt32();
            item.NameIndex = reader.ReadCount(smallStrings);
            item.NamespaceIndex = reader.ReadCount(smallStrings);

            int coded = reader.ReadCount(smallExtendsIndex);

            // The low two bits hold the tag and the rest hold the row number. For example, coded=9
            // gives tag 1 and row 2.
            int tag = coded & 3;

            switch (tag)
            {
                case 0:
                    item.ExtendsTable = (int)BlockKind.TypeDef;
                    break;

                case 1:
                    item.ExtendsTable = (int)BlockKind.TypeRef;
                    break;

                case 2:
                    item.ExtendsTable = (int)BlockKind.TypeSpec;
                    break;

                default:
                    item.ExtendsTable = (int)BlockKind.Invalid;
                    break;
            }

            item.ExtendsIndex = coded >> 2;
            item.FieldList = reader.ReadCount(smallFieldList);
            item.MethodList = reader.ReadCount(smallMethodList);

            Entries.Add(item);
        }
    }

    internal override void ComputeSize()
    {
        this.smallExtends = ((Options.TypeDefTable.FitsIn14Bits() && Options.TypeRefTable.FitsIn14Bits()) && Options.TypeSpecTable.FitsIn14Bits());
        this.smallFields = Options.FieldTable.FitsIn16Bits();
        this.smallMethods = Options.MethodTable.FitsIn16Bits();

        ComputedSize = 4 + (this.GetIndexSize(UseLongOffset) * 2) + this.GetIndexSize(this.smallExtends) + this.GetIndexSize(this.smallFields) + this.GetIndexSize(this.smallMethods);
    }

    internal void ReadTable(TableBuilder builder, ByteReader reader, LookupTables tables)
    {
        reader.SetPosition(Offset);
        tables.Checksums = new uint[Count + 1];

        for (int i = 0; i < Count; i++)
        {
            TableBuilder.MethodEntry row = new TableBuilder.MethodEntry();
            row.Number = i + 1;
            tables.Checksums[i + 1] = reader.ReadUInt32();
            row.NameIndex = reader.ReadCount(UseLongOffset);
            row.NamespaceIndex = reader.ReadCount(UseLongOffset);

            int coded = reader.ReadCount(this.smallExtends);

            int tag = coded & 3;

            switch (tag)
            {
                case 0:
                    row.ExtendsTable = (byte)BlockKind.TypeDef;
                    break;

                case 1:
                    row.ExtendsTable = (byte)BlockKind.TypeRef;
                    break;

                case 2:
                    row.ExtendsTable = (byte)BlockKind.TypeSpec;
                    break;

                default:
                    row.ExtendsTable = (byte)BlockKind.Invalid;
                    break;
            }

            row.ExtendsIndex = coded >> 2;
            row.ExtraB = reader.ReadCount(this.smallFields);
            row.ExtraC = reader.ReadCount(this.smallMethods);

            builder.entries.Add(row);
        }
    }

    internal class Entry
    {
        internal uint Flags;
        internal int NameIndex;
        internal int NamespaceIndex;
        internal int ExtendsIndex;
        internal int FieldList;
        internal int MethodList;
        internal int ExtendsTable;
    }
}

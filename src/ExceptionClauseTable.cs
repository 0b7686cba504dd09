internal class ExceptionClauseTable : RecordBase
{
    private bool smallParent;
    internal ExceptionClauseTable(ModuleContext context) : 
            base(context)
    {
    }

    internal override BlockKind RecordType
    {
        get
        {
            return BlockKind.DeclSecurity;
        }
    }

    internal override void ReadEntries(ByteReader reader)
    {
        // The parent index is short only if the TypeDef, MethodDef and Assembly tables all fit in
        // 14 bits, because 2 bits go to the tag.
        bool smallParentIndex = Options.TypeDefReader.FitsIn14Bits() && Options.MethodReader.FitsIn14Bits() && Options.AssemblyReader.FitsIn14Bits();
        bool smallBlob = Options.HeaderInfo.SmallBlobIndexes();
        for (int i = 0; i < base.Count; i++)
        {
            ExceptionClauseTable.ExceptionClauseEntry row = new ExceptionClauseTable.ExceptionClauseEntry();
            row.Action = reader.ReadUInt16();
            int coded = reader.ReadCount(smallParentIndex);
            int tag = coded & 3;
            // The low 2 bits map 0 to 2, 1 to 6, 2 to 32 and 3 to 255.
            switch (tag)
            {
                case 0:
                    row.ParentTable = (int)BlockKind.TypeDef;
                    break;
                case 1:
                    row.ParentTable = (int)BlockKind.MethodDef;
                    break;
                case 2:
                    row.ParentTable = (int)BlockKind.Assembly;
                    break;
                default:
                    row.ParentTable = (int)BlockKind.Invalid;
                    break;
            }
            // The unsigned shift avoids sign extension. Value 9 gives tag 1, so table 6, and
            // ParentIndex 2.
            row.ParentIndex = (int)((uint)coded >> 2);
            row.PermissionSetIndex = reader.ReadCount(smallBlob);
            base.Entries.Add(row);
        }
    }

    internal override void ComputeSize()
    {
        this.smallParent = (Options.TypeDefReader.FitsIn14Bits() && Options.MethodReader.FitsIn14Bits() && Options.AssemblyReader.FitsIn14Bits());
        // 2 bytes for Action plus the widths of the two index fields.
        base.ComputedSize = 2 + this.GetIndexSize(this.smallParent) + this.GetIndexSize(base.UseLongSize);
    }
    internal class ExceptionClauseEntry
    {
        internal ushort Action;
        internal int ParentTable;
        internal int ParentIndex;
        internal int PermissionSetIndex;
    }
}
